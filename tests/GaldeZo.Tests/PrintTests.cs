/*
 * Prints the race report and the clock printout through the real print path and checks the page
 * text that pdftotext extracts. Print arms an OK answer for the Print dialog and clicks the
 * button. It then polls the PDF folder until a file written after the click parses whole, and
 * splits the text on form feeds.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace GaldeZo.Tests
{
    /// <summary>
    /// Prints as a user does, confirming the print dialog, on the default printer: the PDF printer
    /// that .ci/run sets up, which writes each job to ~/PDF. Returns the text of each page.
    /// </summary>
    public class PrintTests
    {
        static string[] Print(frm_main form, string button)
        {
            string folder = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            Directory.CreateDirectory(folder);
            // Taking start before the click means only files written by this job count; older PDFs
            // left in the folder are ignored.
            DateTime start = DateTime.UtcNow;
            Ui.Answer("Print", dialog => Ui.Press(dialog, "OK"));
            Ui.Click(form, button);

            string text = null;
            Assert.True(Ui.PumpUntil(() =>
            {
                // The newer file may still be half written; if pdftotext fails or the text is
                // incomplete, the poll simply tries again.
                string pdf = Directory.GetFiles(folder).FirstOrDefault(file => File.GetLastWriteTimeUtc(file) > start);
                if (pdf == null)
                    return false;
                Process pdftotext = Process.Start(new ProcessStartInfo("pdftotext", "-layout \"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
                text = pdftotext.StandardOutput.ReadToEnd();
                pdftotext.WaitForExit();
                // pdftotext ends every page with a form feed. Requiring the trailing \f rejects
                // output that stopped partway through the file.
                return pdftotext.ExitCode == 0 && text.EndsWith("\f");
            }, 60000));
            // The final \f is dropped before splitting so no empty last page appears; "p1\fp2\f"
            // gives ["p1", "p2"].
            return text.Substring(0, text.Length - 1).Split('\f');
        }

        static string Ring(int i)
        {
            // Ring(7) gives "DE000126007", the country, number, year and index fields of a
            // generated arrival line run together.
            return "DE0001260" + i.ToString("00");
        }

        [Fact]
        public void RaceReport_Of45ArrivalsPrintsAsTwoPagesOfWholeRows()
        {
            // Keeps the history up to and including the newline before the first arrival line,
            // which is the fanciers, the version and the Alpha race. It then adds 45 Alpha
            // arrivals, one minute apart.
            StringBuilder history = new StringBuilder(Ui.History_txt.Substring(0, Ui.History_txt.IndexOf("\n7\t") + 1));
            for (int i = 1; i <= 45; i++)
                history.Append("7\tDE\t0001\t26\t0" + i.ToString("00") + "\t01.05.2026\t09:" + i.ToString("00") + ":00.000\tblue\tM\t1\t11\r\n");
            using (frm_main form = Ui.Open(Ui.Clock("System.txt", Ui.System_txt, "History.txt", history.ToString())))
            {
                string[] pages = Print(form, "btn_crystal_report");

                Assert.Equal(2, pages.Length);
                Assert.Contains("Fancier:   Anna", pages[0]);
                // Rings 1 to 40 must be on page one and 41 to 45 on page two. Together with the
                // next line, this shows each row is printed whole on exactly one page.
                Assert.All(Enumerable.Range(1, 45), i => Assert.Contains(Ring(i), pages[i > 40 ? 1 : 0]));
                Assert.All(Enumerable.Range(1, 45), i => Assert.DoesNotContain(Ring(i), pages[i > 40 ? 0 : 1]));
                // The table's column layout must carry on to the second page.
                Assert.Contains("|blue      |M     |", pages[1]);
                Assert.Equal("", Ui.Get<System.Windows.Forms.RichTextBox>(form, "rtb_printout").Text);
            }
        }

        [Fact]
        public void Printout_LongerThanAPageGoesOnToASecondPage()
        {
            string printout = string.Concat(Enumerable.Range(1, 70).Select(i => "line " + i.ToString("00") + "\r\n"));
            using (frm_main form = Ui.Open(Ui.Clock("System.txt", Ui.System_txt, "History.txt", Ui.History_txt, "print.txt", printout)))
            {
                Ui.Get<System.Windows.Forms.TabControl>(form, "tabControl1").SelectedIndex = 1;
                Ui.Click(form, "btn_get_printout");
                string[] pages = Print(form, "btn_print_printout");

                Assert.Equal(2, pages.Length);
                // Page lines are trimmed and blank ones dropped, so all 70 lines must appear once
                // and in order across both pages, with none lost or repeated at the break.
                string[] printed = pages.SelectMany(page => page.Split('\n')).Select(line => line.Trim()).Where(line => line != "").ToArray();
                Assert.Equal(Enumerable.Range(1, 70).Select(i => "line " + i.ToString("00")), printed);
                Assert.StartsWith("line 01", pages[0].Trim());
            }
        }
    }
}
