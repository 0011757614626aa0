/*
 * Opens the main window on a new folder path that NewDir does not create, then works its menu
 * items: the start state, JP and EN labels, the About box, the device manager and Exit. Every test
 * but Exit disposes the window through using.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace GaldeZo.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void Start_OpensTheMainWindowWithNoClockConnected()
        {
            using (frm_main form = Ui.Open(Ui.NewDir()))
            {
                Assert.Equal("GaldeZo 1.0.0.0", form.Text);
                Assert.Equal("No Clock connected", Ui.Status(form));
                Assert.False(Ui.Get<Button>(form, "btn_crystal_report").Enabled);
            }
        }

        [Fact]
        public void Language_JpRelabelsTheWindowAndEnSwitchesBack()
        {
            using (frm_main form = Ui.Open(Ui.NewDir()))
            {
                Ui.Click(form, "jPToolStripMenuItem");
                Assert.Equal("更新", Ui.Get<Button>(form, "btn_refresh").Text);
                Assert.Equal("鳩舎", Ui.Get<Label>(form, "lbl_fancier").Text);
                // The column is looked up by name, so the check holds whatever order the grid's
                // columns are in.
                Assert.Equal("帰還時刻", Ui.Get<DataGridView>(form, "dataGridView3").Columns["PigeonArrivalDatetime"].HeaderText);

                Ui.Click(form, "eNToolStripMenuItem");
                Assert.Equal("GaldeZo 1.0.0.0", form.Text);
                Assert.Equal("Refresh", Ui.Get<Button>(form, "btn_refresh").Text);
                Assert.Equal("Arrival", Ui.Get<DataGridView>(form, "dataGridView3").Columns["PigeonArrivalDatetime"].HeaderText);
            }
        }

        [Fact]
        public void About_ShowsProductNameAndVersionAndClosesOnOk()
        {
            using (frm_main form = Ui.Open(Ui.NewDir()))
            {
                // Starting from null is fine, because += on a null string concatenates as empty;
                // shown becomes each control's Text followed by "|".
                string shown = null;
                // The answer is armed before the click, and the asserts after Click expect shown
                // to be filled by the time Click returns.
                Ui.Answer("About GaldeZo", about =>
                {
                    foreach (Control control in about.Controls)
                        shown += control.Text + "|";
                    Ui.Press(about, "&OK");
                });
                Ui.Click(form, "aboutToolStripMenuItem");
                // The leading "|" lets the first control's text match "|GaldeZo|" as a whole
                // entry, so a text such as "About GaldeZo" does not count.
                Assert.Contains("|GaldeZo|", "|" + shown);
                Assert.Contains("Version 1.0.0.0|", shown);
                Assert.Contains("Copyright", shown);
            }
        }

        [Fact]
        public void DeviceManager_StartsTheDeviceManager()
        {
            // The stubs folder, five levels above the test binaries, goes first on PATH, so a
            // program started by name is found there before anywhere else. The test passes if the
            // click does not throw.
            string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs"));
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + path);
            try
            {
                using (frm_main form = Ui.Open(Ui.NewDir()))
                    Ui.Click(form, "deviceManagerToolStripMenuItem");
            }
            finally
            {
                // PATH is restored in finally so later tests see the original value even if
                // opening or clicking throws.
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void Exit_ClosesTheWindow()
        {
            // There is no using here, because the window may already be disposed when the test
            // ends. The condition accepts either disposed or merely hidden.
            frm_main form = Ui.Open(Ui.NewDir());
            Ui.Click(form, "exitToolStripMenuItem");
            Assert.True(Ui.PumpUntil(() => form.IsDisposed || !form.Visible));
        }
    }
}
