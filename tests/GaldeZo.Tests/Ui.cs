using System;
using System.Collections;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GaldeZo.Tests
{
    /// <summary>
    /// Opens frm_main as Program.Main does, on an M1 clock folder and an M3 drive folder of the
    /// test's own, and works its controls as a user would.
    /// </summary>
    static class Ui
    {
        public const string System_txt = "Type\tBRADEDEX M1\r\nSerialnumber\t4711\r\nCountry\tDE\r\nSoftwareversion\t1.0\r\nTestversion\tb\r\n";
        public const string History_txt =
            "1\tAnna\t100\t7\t1\t52.1\t13.2\t4711\r\n" +
            "1\tBert\t200\t7\t2\t52.2\t13.3\t4711\r\n" +
            "2\t1.0\r\n" +
            "6\tAlpha\t01.05.2026\t07:00\tBerlin\t52.5\t13.4\t100.5\t11\r\n" +
            "7\tDE\t0001\t26\t001\t01.05.2026\t09:00:01.500\tblue\tM\t1\t11\r\n" +
            "7\tDE\t0002\t26\t002\t01.05.2026\t09:05:00.000\tred\tF\t2\t11\r\n" +
            "6\tBeta\t08.05.2026\t07:00\tHamburg\t53.5\t10.0\t250.0\t12\r\n" +
            "7\tDE\t0001\t26\t001\t08.05.2026\t11:00:00.000\tblue\tM\t1\t12\r\n" +
            "7\tDE\t0002\t26\t002\t08.05.2026\t11:10:00.000\tred\tF\t2\t12\r\n";

        static readonly string Root = Path.Combine(Path.GetTempPath(), "galdezo-tests-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The drive of the M3, the same for every window: the program reads M3Drive once.
        /// </summary>
        public static readonly string M3Drive = Path.Combine(Root, "M3");

        static Ui()
        {
            Directory.CreateDirectory(M3Drive);
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings["M3Drive"].Value = M3Drive;
            config.Save();
            ConfigurationManager.RefreshSection("appSettings");
            AppDomain.CurrentDomain.DomainUnload += (sender, e) => Directory.Delete(Root, true);
        }

        public static string NewDir()
        {
            return Path.Combine(Root, Guid.NewGuid().ToString("N"));
        }

        /// <summary>Makes a clock's folder with the given files, name and content in turn.</summary>
        public static string Clock(params string[] files)
        {
            string dir = NewDir();
            Directory.CreateDirectory(dir);
            for (int i = 0; i < files.Length; i += 2)
                File.WriteAllText(Path.Combine(dir, files[i]), files[i + 1]);
            return dir;
        }

        /// <summary>
        /// Opens the main window; closing it stops the clocks' timers, which outlive a window.
        /// </summary>
        public static frm_main Open(string m1Dir)
        {
            Environment.SetEnvironmentVariable("M1_CLOCK_DIR", m1Dir);
            frm_main form = new frm_main();
            form.Show();
            Application.DoEvents();
            System.Windows.Forms.Timer m1 = Get<System.Windows.Forms.Timer>(Get<object>(form, "_commander"), "_poll");
            System.Windows.Forms.Timer m3 = Get<System.Windows.Forms.Timer>(Get<object>(form, "m3"), "_timer");
            form.Disposed += (sender, e) => { m1.Dispose(); m3.Dispose(); };
            return form;
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static string Status(frm_main form)
        {
            return Get<ToolStripStatusLabel>(form, "toolStripStatusLabel_m1").Text;
        }

        public static System.Data.DataSet Data(frm_main form)
        {
            return Get<History>(form, "_history").HistoryDataSet;
        }

        public static void Click(frm_main form, string field)
        {
            object control = Get<object>(form, field);
            if (control is ToolStripItem)
                ((ToolStripItem)control).PerformClick();
            else
                ((Button)control).PerformClick();
        }

        /// <summary>Handles the window events until the condition holds, for at most ten seconds.</summary>
        public static bool PumpUntil(Func<bool> condition, int milliseconds = 10000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                    return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        public static void Pump(int milliseconds)
        {
            PumpUntil(() => false, milliseconds);
        }

        /// <summary>Answers the next window titled title, once it is shown, with answer.</summary>
        public static void Answer(string title, Action<Form> answer)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form open in new ArrayList(Application.OpenForms))
                    if (open.Text == title && open.Visible)
                    {
                        timer.Dispose();
                        answer(open);
                        return;
                    }
            };
            timer.Start();
        }

        /// <summary>Types path into a file dialog and confirms it with the button named button.</summary>
        public static void AnswerFileDialog(string title, string button, string path)
        {
            Answer(title, dialog =>
            {
                foreach (Control control in dialog.Controls)
                    if (control is ComboBox && control.Text == "")
                        control.Text = path;
                Press(dialog, button);
            });
        }

        public static void Press(Control window, string text)
        {
            foreach (Control control in window.Controls)
                if (control is Button && control.Text == text)
                    ((Button)control).PerformClick();
        }
    }
}
