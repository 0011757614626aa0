/*
 * Checks that the main window picks up an M3 clock when System.txt appears on the shared M3 drive
 * folder, loads its history from two files, and drops it again when System.txt is deleted. The
 * history files are written before the window opens. The 1.5 s pump then shows that the history
 * files alone do not make the window report a connection.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace GaldeZo.Tests
{
    public class M3ClockTests
    {
        [Fact]
        public void ConnectAndRemove_LoadAllHistoryFilesAndClearThemAgain()
        {
            string drive = Ui.M3Drive;
            // History1 gets everything before the first Beta race line: the Anna and Bert lines,
            // the version line, the Alpha race and its two arrivals. History2 gets Beta onward, so
            // both files must be read to reach two races and four arrivals.
            File.WriteAllText(Path.Combine(drive, "History1.txt"), Ui.History_txt.Substring(0, Ui.History_txt.IndexOf("6\tBeta")));
            File.WriteAllText(Path.Combine(drive, "History2.txt"), Ui.History_txt.Substring(Ui.History_txt.IndexOf("6\tBeta")));
            using (frm_main form = Ui.Open(Ui.NewDir()))
            {
                Ui.Pump(1500);
                Assert.Equal("No Clock connected", Ui.Status(form));

                // The changed serial and version let the status text below prove it came from this
                // file and not from the M1 defaults.
                File.WriteAllText(Path.Combine(drive, "System.txt"), Ui.System_txt.Replace("4711", "300042").Replace("1.0", "2.1"));
                Assert.True(Ui.PumpUntil(() => Ui.Status(form) != "No Clock connected"));
                Assert.Equal("BRADEDEX M3 connected: 300042 - DE 2.1", Ui.Status(form));
                Assert.Equal(2, Ui.Data(form).Tables["race"].Rows.Count);
                Assert.Equal(4, Ui.Data(form).Tables["arrival"].Rows.Count);
                Assert.True(Ui.Get<Button>(form, "btn_export_to_excel").Enabled);

                File.Delete(Path.Combine(drive, "System.txt"));
                Assert.True(Ui.PumpUntil(() => Ui.Status(form) == "No Clock connected"));
                Assert.Equal(0, Ui.Data(form).Tables["arrival"].Rows.Count);
                Assert.False(Ui.Get<Button>(form, "btn_export_to_excel").Enabled);
                Assert.False(Ui.Get<Button>(form, "btn_crystal_report").Enabled);
            }
        }
    }
}
