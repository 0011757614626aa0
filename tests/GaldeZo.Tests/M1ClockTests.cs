/*
 * Drives the main form through clock sessions in which a folder holding System.txt, History.txt
 * and sometimes print.txt stands for the attached clock, and deleting the folder for a detach.
 * Each test opens the form on such a folder and checks its status text, data set, grid and buttons
 * once pending messages and timer ticks have been processed. The cases are attach, a refused
 * attach, detach, refresh, printout polling, Shift-JIS decoding, save and reopen, and a failed
 * save.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace GaldeZo.Tests
{
    public class M1ClockTests
    {
        static string[] Grid(frm_main form)
        {
            // DoEvents lets the grid apply a pending selection change before its rows are read as
            // ring number plus formatted arrival time.
            Application.DoEvents();
            return Ui.Get<DataGridView>(form, "dataGridView3").Rows.Cast<DataGridViewRow>()
                .Select(row => row.Cells["PigeonRingNumber"].Value + " " + row.Cells["PigeonArrivalDatetime"].FormattedValue).ToArray();
        }

        [Fact]
        public void Attach_FillsStatusAndShowsTheChosenFanciersArrivalsOfTheChosenRace()
        {
            string dir = Ui.NewDir();
            using (frm_main form = Ui.Open(dir))
            {
                // The folder appears only after the form is open, so the attach happens while the
                // form runs.
                Directory.CreateDirectory(dir);
                File.WriteAllText(Path.Combine(dir, "System.txt"), Ui.System_txt);
                File.WriteAllText(Path.Combine(dir, "History.txt"), Ui.History_txt);
                Assert.True(Ui.PumpUntil(() => Ui.Status(form) != "No Clock connected"));

                // Four arrivals over two races are loaded; with the first fancier and race
                // selected, one arrival shows, formatted with a comma decimal.
                Assert.Equal("BRADEDEX M1 Serialnumber 4711, Version DE - 1.0b connected - Races: 2  Arrivals: 4", Ui.Status(form));
                Assert.True(Ui.Get<Button>(form, "btn_crystal_report").Enabled);

                Assert.Equal("Anna", Ui.Get<ComboBox>(form, "cb_fancier").Text);
                Assert.Equal(new[] { "DE000126001 01.05.2026 09:00:01,5" }, Grid(form));

                // Changing the race refills the release point and the grid, and changing the
                // fancier filters that race's arrivals again.
                Ui.Get<ComboBox>(form, "cb_race").SelectedIndex = 1;
                Assert.Equal("Hamburg", Ui.Get<TextBox>(form, "tb_ReleasePoint").Text);
                Assert.Equal(new[] { "DE000126001 08.05.2026 11:00:00,0" }, Grid(form));
                Ui.Get<ComboBox>(form, "cb_fancier").SelectedIndex = 1;
                Assert.Equal(new[] { "DE000226002 08.05.2026 11:10:00,0" }, Grid(form));
            }
        }

        [Fact]
        public void Attach_WithTenCharactersOfSystemDataLeavesTheStatus()
        {
            // A System.txt of ten characters is refused: the status keeps its no-clock text and no
            // race is loaded.
            using (frm_main form = Ui.Open(Ui.Clock("System.txt", "Type\tM12\r\n", "History.txt", Ui.History_txt)))
            {
                Assert.Equal("No Clock connected", Ui.Status(form));
                Assert.Equal(0, Ui.Data(form).Tables["race"].Rows.Count);
            }
        }

        [Fact]
        public void Detach_ClearsDataAndDisablesExportAndPrint()
        {
            string dir = Ui.Clock("System.txt", Ui.System_txt, "History.txt", Ui.History_txt);
            using (frm_main form = Ui.Open(dir))
            {
                Assert.Equal(4, Ui.Data(form).Tables["arrival"].Rows.Count);
                // After the detach every table must be empty, and export, report and printout
                // polling must be off.
                Directory.Delete(dir, true);
                Assert.True(Ui.PumpUntil(() => Ui.Status(form) == "No Clock connected"));

                Assert.All(Ui.Data(form).Tables.Cast<DataTable>(), table => Assert.Equal(0, table.Rows.Count));
                Assert.False(Ui.Get<Button>(form, "btn_export_to_excel").Enabled);
                Assert.False(Ui.Get<Button>(form, "btn_crystal_report").Enabled);
                Assert.False(Ui.Get<Timer>(form, "tmr_get_printout").Enabled);
            }
        }

        [Fact]
        public void Refresh_ReadsTheClockAgain()
        {
            string dir = Ui.Clock("System.txt", Ui.System_txt, "History.txt", Ui.History_txt);
            using (frm_main form = Ui.Open(dir))
            {
                // The appended race counts only after refresh; the arrival count stays at four.
                File.AppendAllText(Path.Combine(dir, "History.txt"), "6\tGamma\t15.05.2026\t07:00\tBremen\t53.1\t8.8\t300.0\t13\r\n");
                Ui.Click(form, "btn_refresh");
                Assert.EndsWith("Races: 3  Arrivals: 4", Ui.Status(form));
            }
        }

        [Fact]
        public void ReadPrintout_FillsTheBoxOnlyWhileThePrintTabIsShown()
        {
            string dir = Ui.Clock("System.txt", Ui.System_txt, "History.txt", Ui.History_txt, "print.txt", "printout 1");
            using (frm_main form = Ui.Open(dir))
            {
                TabControl tabs = Ui.Get<TabControl>(form, "tabControl1");
                RichTextBox box = Ui.Get<RichTextBox>(form, "rtb_printout");
                // With the print tab shown a click reads print.txt at once, and polling must pick
                // up a change within three seconds.
                tabs.SelectedTab = Ui.Get<TabPage>(form, "tP_print");
                Ui.Click(form, "btn_get_printout");
                Assert.Equal("printout 1", box.Text);

                File.WriteAllText(Path.Combine(dir, "print.txt"), "printout 2");
                Assert.True(Ui.PumpUntil(() => box.Text == "printout 2", 3000));

                // Once the history tab is shown, polling stops and the box keeps the old printout.
                tabs.SelectedTab = Ui.Get<TabPage>(form, "tP_history");
                File.WriteAllText(Path.Combine(dir, "print.txt"), "printout 3");
                Ui.Pump(2000);
                Assert.Equal("printout 2", box.Text);
            }
        }

        [Fact]
        public void Japanese_DecodesTheClockFilesAsShiftJis()
        {
            Encoding shiftJis = Encoding.GetEncoding("shift_jis");
            string dir = Ui.Clock();
            File.WriteAllBytes(Path.Combine(dir, "System.txt"), shiftJis.GetBytes(Ui.System_txt.Replace("BRADEDEX M1", "時計")));
            File.WriteAllBytes(Path.Combine(dir, "History.txt"), shiftJis.GetBytes(Ui.History_txt.Replace("Anna", "佐藤")));
            using (frm_main form = Ui.Open(dir))
            {
                // The Japanese menu entry plus a refresh must decode both files as Shift-JIS, with
                // the status in Japanese wording.
                Ui.Click(form, "jPToolStripMenuItem");
                Ui.Click(form, "btn_refresh");
                Assert.StartsWith("時計 シリアルナンバー 4711", Ui.Status(form));
                Assert.Equal("佐藤", Ui.Data(form).Tables["fancier"].Rows[0]["FancierName"]);
            }

            // On a Japanese system a clock attached at the start is read the same way. Mono keeps
            // the system's culture, InstalledUICulture, in this field.
            FieldInfo installed = typeof(CultureInfo).GetField("default_current_culture", BindingFlags.NonPublic | BindingFlags.Static);
            // Reflection sets a Japanese system culture for a form opened now; finally restores
            // the saved value.
            object system = installed.GetValue(null);
            installed.SetValue(null, new CultureInfo("ja-JP"));
            try
            {
                using (frm_main form = Ui.Open(dir))
                {
                    Assert.StartsWith("時計 シリアルナンバー 4711", Ui.Status(form));
                    Assert.Equal("佐藤", Ui.Data(form).Tables["fancier"].Rows[0]["FancierName"]);
                }
            }
            finally
            {
                installed.SetValue(null, system);
            }
        }

        [Fact]
        public void SaveAndOpen_GiveBackTheSameFanciersRacesAndArrivals()
        {
            string dir = Ui.Clock("System.txt", Ui.System_txt, "History.txt", Ui.History_txt);
            string file = Path.Combine(Ui.Clock(), "history.xml");
            using (frm_main form = Ui.Open(dir))
            {
                // This XML is the reference that reopening the saved file must reproduce exactly.
                string saved = Ui.Data(form).GetXml();
                Ui.AnswerFileDialog("Save As", "Save", file);
                Ui.Click(form, "btn_save_file");
                Assert.True(File.Exists(file));

                Directory.Delete(dir, true);
                // With the tables emptied by the detach, opening the file must restore the same
                // XML and enable the report button again.
                Assert.True(Ui.PumpUntil(() => Ui.Data(form).Tables["fancier"].Rows.Count == 0));
                Ui.AnswerFileDialog("Open", "Open", file);
                Ui.Click(form, "btn_open_file");
                Assert.Equal(saved, Ui.Data(form).GetXml());
                Assert.True(Ui.Get<Button>(form, "btn_crystal_report").Enabled);
            }
        }

        [Fact]
        public void Save_ToAPlaceThatCannotBeWrittenSaysSo()
        {
            using (frm_main form = Ui.Open(Ui.Clock("System.txt", Ui.System_txt, "History.txt", Ui.History_txt)))
            {
                bool told = false;
                Ui.Answer("GaldeZo", box => { told = true; Ui.Press(box, "OK"); });
                // Saving under /proc must fail and be reported in a message box titled GaldeZo.
                Ui.AnswerFileDialog("Save As", "Save", "/proc/history.xml");
                Ui.Click(form, "btn_save_file");
                Assert.True(told);
            }
        }
    }
}
