/*
 * Feeds hand-built clock history text through History.LoadFromString and checks the fancier, race
 * and arrival tables it fills, plus the SystemData parser. As the tests use them, each line starts
 * with a record type: 1 a fancier, 2 a firmware version, 6 a race, 7 an arrival and 8 a check-in.
 * Load asserts that parsing succeeds and returns the data set; Arrival picks one arrival row from
 * it.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using Xunit;

namespace GaldeZo.Tests
{
    public class HistoryTests
    {
        /// <summary>
        /// The fifth field of each fancier line, 1 and 2 here, is the short number that arrivals
        /// use to refer to their fancier.
        /// </summary>
        const string Fanciers = "1\tAnna\t100\t7\t1\t52.1\t13.2\t4711\r\n1\tBert\t200\t7\t2\t52.2\t13.3\t4711\r\n";
        /// <summary>
        /// Name, release point and distance carry spaces that the parser is expected to trim.
        /// </summary>
        const string Race = "6\t Alpha \t01.05.2026\t07:00\t Berlin \t52.5\t13.4\t 100.5 \t11\r\n";

        static DataSet Load(string content)
        {
            History history = new History();
            Assert.True(history.LoadFromString(content));
            return history.HistoryDataSet;
        }

        static DataRow Arrival(string content, int index = 0)
        {
            return Load(content).Tables["arrival"].Rows[index];
        }

        [Fact]
        public void Fanciers_AreReadAndASecondFancierWithTheSameShortNameIsDropped()
        {
            // A third fancier reusing short number 1 is dropped, leaving two rows whose columns
            // are the line's fields after the record type.
            DataTable fanciers = Load(Fanciers + "1\tCarl\t300\t7\t1\t0\t0\t4711\r\n").Tables["fancier"];
            Assert.Equal(2, fanciers.Rows.Count);
            Assert.Equal(new object[] { "Anna", "100", "7", "1", "52.1", "13.2", "4711" }, fanciers.Rows[0].ItemArray);
            Assert.Equal("Bert", fanciers.Rows[1]["FancierName"]);
        }

        [Fact]
        public void Races_AreTrimmedNumberedByPositionAndRestartTheClocking()
        {
            string arrival = "7\tDE\t0001\t26\t001\t01.05.2026\t09:00:00.0\tblue\tM\t1\t11\r\n";
            // Two arrivals follow the first race and one the second, so Clocking restarts at 1 and
            // RaceID is the race's zero-based position: 1/0, 2/0, 1/1.
            DataSet data = Load(Fanciers + "2\t1.0\r\n" + Race + arrival + arrival + Race.Replace("Alpha", "Beta") + arrival);
            DataRow race = data.Tables["race"].Rows[1];
            Assert.Equal(new object[] { "Beta", "01.05.2026", "07:00", "Berlin", "52.5", "13.4", "100.5", "11", "1", DBNull.Value }, race.ItemArray);
            DataTable arrivals = data.Tables["arrival"];
            Assert.Equal(new[] { "1/0", "2/0", "1/1" }, new[] { 0, 1, 2 }.Select(i => arrivals.Rows[i]["Clocking"] + "/" + arrivals.Rows[i]["RaceID"]).ToArray());
        }

        [Fact]
        public void Arrival_InFirmware10Layout()
        {
            // The ring number comes in three fields and is expected joined; 3? must read as 30
            // seconds and .951 as 951 milliseconds.
            DataRow arrival = Arrival(Fanciers + "2\t1.0\r\n" + Race + "7\tDE\t0123\t22\t456\t05.06.2023\t09:12:3?.951\tblue\tM\t2\t11\r\n");
            Assert.Equal("DE012322456", arrival["PigeonRingNumber"]);
            Assert.Equal(new DateTime(2023, 6, 5, 9, 12, 30, 951), arrival["PigeonArrivalDateTime"]);
            Assert.Equal(new object[] { "blue", "M", "11", "2", "0" }, new[] { "PigeonColor", "PigeonSex", "Racenumber", "FancierShort", "RaceID" }.Select(c => arrival[c]).ToArray());
        }

        [Fact]
        public void Arrival_InOlderFirmwareLayoutWithoutRaceNumber()
        {
            // Here the ring number is one field, and .5 must read as 500 milliseconds.
            DataRow arrival = Arrival(Fanciers + "2\t0.9\r\n" + Race + "7\tDE012322456\t05.06.2023\t09:12:30.5\tred\tF\t2\t3\r\n");
            Assert.Equal("DE012322456", arrival["PigeonRingNumber"]);
            Assert.Equal(new DateTime(2023, 6, 5, 9, 12, 30, 500), arrival["PigeonArrivalDateTime"]);
            Assert.Equal(new object[] { "red", "F", "3", "2", "0" }, new[] { "PigeonColor", "PigeonSex", "Racenumber", "FancierShort", "RaceID" }.Select(c => arrival[c]).ToArray());
        }

        [Fact]
        public void Seconds_WithAPointAreReadAsSuchUnderACommaCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // A comma-decimal culture must not change how the dotted seconds are read, for both
            // arrival layouts and for a check-in.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(new DateTime(2023, 6, 5, 9, 12, 30, 951), Arrival(Fanciers + "2\t1.0\r\n" + Race + "7\tDE\t0123\t22\t456\t05.06.2023\t09:12:3?.951\tblue\tM\t2\t11\r\n")["PigeonArrivalDateTime"]);
                Assert.Equal(new DateTime(2023, 6, 5, 9, 12, 30, 500), Arrival(Fanciers + "2\t0.9\r\n" + Race + "7\tDE012322456\t05.06.2023\t09:12:30.5\tred\tF\t2\t3\r\n")["PigeonArrivalDateTime"]);
                Assert.Equal(new DateTime(2023, 6, 5, 6, 30, 10, 500), Arrival(Fanciers + Race + "8\tDE012322456\t05.06.2023\t06:30:10.5\r\n")["PigeonArrivalDateTime"]);
            }
            finally
            {
                // Restoring in finally keeps later tests on this thread unaffected even when an
                // assertion fails.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void Arrival_WithAllZeroDateKeepsOnlyTheTime()
        {
            // Only the time is kept, on DateTime's minimum date.
            DataRow arrival = Arrival(Fanciers + "2\t1.0\r\n" + Race + "7\tDE\t0123\t22\t456\t00.00.0000\t01:02:03.0\tblue\tM\t1\t11\r\n");
            Assert.Equal(new DateTime(1, 1, 1, 1, 2, 3), arrival["PigeonArrivalDateTime"]);
        }

        [Fact]
        public void Arrival_OfEs3FancierZeroGoesToFancierOneAndAnUnreadableRaceNumberToZero()
        {
            // Fancier 0 is expected as fancier 1 and a race number of ? as 0.
            DataRow arrival = Arrival(Fanciers + "2\t1.0\r\n" + Race + "7\tDE\t0123\t22\t456\t05.06.2023\t09:12:30.0\tblue\tM\t0\t?\r\n");
            Assert.Equal("1", arrival["FancierShort"]);
            Assert.Equal("0", arrival["Racenumber"]);
        }

        [Fact]
        public void Arrival_OfAnUnknownFancierIsRefused()
        {
            // Short number 9 matches no fancier line, so loading must throw.
            Assert.ThrowsAny<Exception>(() => Load(Fanciers + "2\t1.0\r\n" + Race + "7\tDE\t0123\t22\t456\t05.06.2023\t09:12:30.0\tblue\tM\t9\t11\r\n"));
        }

        [Fact]
        public void CheckIn_BelongsToFancierOneAndTheCurrentRace()
        {
            DataRow checkin = Arrival(Fanciers + Race + Race + "8\tDE012322456\t05.06.2023\t06:30:1?\r\n");
            // The check-in goes to fancier 1 and the latest race, with 1? read as 10 seconds;
            // unlike an arrival, an all-zero date must make loading throw.
            Assert.Equal(new object[] { 1, "DE012322456", new DateTime(2023, 6, 5, 6, 30, 10), DBNull.Value, DBNull.Value, "1", "1", "1" }, checkin.ItemArray);
            Assert.ThrowsAny<Exception>(() => Load(Fanciers + Race + "8\tDE012322456\t00.00.0000\t06:30:10\r\n"));
        }

        [Fact]
        public void SystemData_ReadsItsFiveValuesAndIgnoresOtherLines()
        {
            SystemData system = new SystemData();
            // The line without a tab and the unknown name Other are skipped.
            system.LoadFromString("Type\tBRADEDEX M1\r\nSerialnumber\t4711\r\nnoise\r\nCountry\tDE\r\nOther\tx\r\nSoftwareversion\t1.0\r\nTestversion\tb\r\n");
            Assert.Equal(new[] { "BRADEDEX M1", "4711", "DE", "1.0", "b" }, new[] { system.Type, system.Serialnumber, system.Country, system.Softwareversion, system.Testversion });
        }
    }
}
