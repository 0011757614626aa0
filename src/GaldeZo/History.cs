using System;
using System.Linq;
using System.Data;
using System.Globalization;
using System.IO;

namespace GaldeZo
{
    public class History
    {
        private DataSet _ds_History;
        private DataTable _dt_fancier;
        private DataTable _dt_race;
        private DataTable _dt_arrival;

        public DataSet HistoryDataSet { get { return _ds_History; } }

        public History()
        {
            _dt_fancier = new DataTable("fancier");
            _dt_fancier.Columns.Add("FancierName");
            _dt_fancier.Columns.Add("FancierNumber");
            _dt_fancier.Columns.Add("ClubNumber");
            _dt_fancier.Columns.Add("FancierShort");
            _dt_fancier.Columns.Add("LoftLatitude");
            _dt_fancier.Columns.Add("LoftLongitude");
            _dt_fancier.Columns.Add("Serialnumber");
            _dt_race = new DataTable("race");
            _dt_race.Columns.Add("Racename");
            _dt_race.Columns.Add("ReleaseDate");
            _dt_race.Columns.Add("ReleaseTime");
            _dt_race.Columns.Add("ReleasePoint");
            _dt_race.Columns.Add("ReleaseLatitude");
            _dt_race.Columns.Add("ReleaseLongitude");
            _dt_race.Columns.Add("Distance");
            _dt_race.Columns.Add("Racenumber");
            _dt_race.Columns.Add("RaceID");
            _dt_race.Columns.Add("FancierShort");
            _dt_arrival = new DataTable("arrival");
            _dt_arrival.Columns.Add("Clocking", typeof(int));
            _dt_arrival.Columns.Add("PigeonRingNumber");
            _dt_arrival.Columns.Add("PigeonArrivalDateTime",typeof(DateTime));
            _dt_arrival.Columns.Add("PigeonColor");
            _dt_arrival.Columns.Add("PigeonSex");
            _dt_arrival.Columns.Add("Racenumber");
            _dt_arrival.Columns.Add("FancierShort");
            _dt_arrival.Columns.Add("RaceID");
            _ds_History = new DataSet("HistoryData");
            _ds_History.Tables.Add(_dt_fancier);
            _ds_History.Tables.Add(_dt_race);
            _ds_History.Tables.Add(_dt_arrival);
            DataColumn _cParent = _ds_History.Tables["fancier"].Columns["FancierShort"];
            DataColumn _cChild = _ds_History.Tables["arrival"].Columns["FancierShort"];
            // Adding this relation gives fancier.FancierShort a unique constraint, so a second
            // fancier with the same short name fails on Rows.Add and every arrival's FancierShort
            // must match an existing fancier row.
            DataRelation _relation= new DataRelation("FancierArrival", _cParent, _cChild);
            _ds_History.Relations.Add(_relation);
        }

        /// <summary>
        /// Always reports success; malformed input surfaces as an exception from ProcessContent
        /// instead.
        /// </summary>
        public bool LoadFromString(string Content)
        {
            // Only CRLF separates lines here; empty entries are dropped, so blank lines never
            // reach the record switch.
            String[] content = Content.Split(new String[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            ProcessContent(content);
            return true;
        }

        public bool LoadFromFile(string Filename)
        {
            // ReadLine splits on CR, LF or CRLF, but blank lines are kept and will throw in
            // ProcessContent when their first character is read.
            StreamReader sr = File.OpenText(Filename);
            string currline=null;
            string[] content = new String[0];
            while((currline=sr.ReadLine())!=null)
            {
                Array.Resize(ref content, content.Length + 1);
                content[content.Length - 1] = currline;
            }
            sr.Close();
            return ProcessContent(content);
        }


        /// <summary>
        /// Fills the three tables in file order, so race lines must come before the arrivals and
        /// check-ins that belong to them.
        /// </summary>
        private bool ProcessContent(string[] Lines)
        {
            bool FirmwareTooOld = false;
            int raceid = 0;
            int lastRacenumber = 0;
            int currentClocking = 1;
            for (int iLine = 0; iLine < Lines.Length; iLine++)
            {
                string currline = Lines[iLine];
                // The first character of each line selects the record kind; an empty line throws
                // here, and kinds other than 0, 1, 2, 6, 7 and 8 are skipped.
                switch (currline[0])
                {
                    case '0':
                        //Firmwareversion
                        break;
                    case '1':
                        //Fancier
                        string[] sFields = currline.Split('\t');
                        DataRow fancier = _dt_fancier.NewRow();
                        fancier["FancierName"] = sFields[1];
                        fancier["FancierNumber"] = sFields[2];
                        fancier["ClubNumber"] = sFields[3];
                        fancier["FancierShort"] = sFields[4];
                        fancier["LoftLatitude"] = sFields[5];
                        fancier["LoftLongitude"] = sFields[6];
                        fancier["Serialnumber"] = sFields[7];
                        try
                        {
                            _dt_fancier.Rows.Add(fancier);
                        }
                        catch   // <-Needed to protect in case of PKEY Error while two or more Fancier have same shortname (would make Input abort)
                        {
                            // Only the first fancier with that shortname is kept
                        }
                        break;
                    case '2':
                        //Firmware-Version-Check
                        string[] sFieldsVersionCheck = currline.Split('\t');
                        // Any version other than exactly "1.0" switches all later arrival lines to
                        // the shorter layout without a race number; the flag is never reset within
                        // one load.
                        if (sFieldsVersionCheck[1] != "1.0")
                            FirmwareTooOld = true;
                        break;
                    case '6':
                        //Race
                        string[] sRaceFields = currline.Split('\t');
                        DataRow race = _dt_race.NewRow();
                        race["Racename"] = sRaceFields[1].Trim();
                        race["ReleaseDate"] = sRaceFields[2];
                        race["ReleaseTime"] = sRaceFields[3];
                        race["ReleasePoint"] = sRaceFields[4].Trim();
                        race["ReleaseLatitude"] = sRaceFields[5];
                        race["ReleaseLongitude"] = sRaceFields[6];
                        race["Distance"] = sRaceFields[7].Trim();
                        race["Racenumber"] = sRaceFields[8];
                        // RaceID is the position of the race in the file, starting at 0, not the
                        // race number the clock wrote.
                        race["RaceID"] = raceid++;
                        _dt_race.Rows.Add(race);
                        // Resets the clocking counter so arrivals of this race are numbered from 1
                        // again.
                        currentClocking = 1;
                        break;
                    case '7':
                        //Arrival
                        string[] sArrivalFields = currline.Split('\t');
                        DataRow arrival = _dt_arrival.NewRow();
                        if (!FirmwareTooOld)
                        {
                            // Ring number is assembled from four separate fields with no
                            // separator, e.g. "DV", "0123", "22" and "456" become "DV012322456".
                            arrival["PigeonRingNumber"] = sArrivalFields[1] + sArrivalFields[2] + sArrivalFields[3] + sArrivalFields[4];
                            string[] sdate = sArrivalFields[5].Split('.');
                            DateTime _dateTimeArrival;
                            if (sdate[2] == "0000" && sdate[1] == "00" && sdate[0] == "00")  // handles variations of "00.00.0000"
                            {
                                _dateTimeArrival = new DateTime(); // means error!
                            }
                            else
                            {
                                // Date fields are day.month.year, so "05.06.2023" gives year 2023,
                                // month 6, day 5; an out-of-range value throws.
                                _dateTimeArrival = new DateTime(Convert.ToInt32(sdate[2]), Convert.ToInt32(sdate[1]), Convert.ToInt32(sdate[0]), 0, 0, 0);
                            }

                            string[] stime = sArrivalFields[6].Split(':');
                            _dateTimeArrival = _dateTimeArrival.AddHours(Convert.ToDouble(stime[0]));
                            _dateTimeArrival = _dateTimeArrival.AddMinutes(Convert.ToDouble(stime[1]));

                            // Commas are replaced and the seconds are read with a decimal point whatever
                            // the current culture, so "12,951" and "12.951" both give 12.951 seconds.
                            stime[2] = stime[2].Replace(',', '.');                                              //Quickfix, cause of false conversion of seconds. Could also be set by setting the OS to a double countryculture.

                            stime[2] = stime[2].Replace('?', '0');                                                  // handles M1 output 00:00:0?.951 
                            // Fractional seconds are kept, e.g. "0?.951" becomes "00.951" and adds
                            // 0.951 seconds.
                            _dateTimeArrival = _dateTimeArrival.AddSeconds(Convert.ToDouble(stime[2], CultureInfo.InvariantCulture));


                            arrival["PigeonArrivalDateTime"] = _dateTimeArrival;
                            arrival["PigeonColor"] = sArrivalFields[7];
                            arrival["PigeonSex"] = sArrivalFields[8];
                            if (sArrivalFields[9] == "0")        //Workaround for ES3. If unmatched, those pigeons get FancierShort = 0, which would normaly pointed to the system fancier. 
                                sArrivalFields[9] = "1";           //....to avoid overwriting from system-fancier, set them to user-fancier

                            arrival["FancierShort"] = sArrivalFields[9];

                            int buf;
                            // A race number that is not an integer is replaced by lastRacenumber,
                            // so the row always carries a numeric Racenumber; one that is becomes
                            // the last used one.
                            if (!int.TryParse(sArrivalFields[10], out buf))    //Workaround for ES3. If unmatched, those pigeons would get racenumber/raceid set to 0, which can also result to a used race. 
                                sArrivalFields[10] = lastRacenumber.ToString(); //....to avoid overwriting, set them to last used racenumber. 
                            else
                                lastRacenumber = buf;

                            arrival["Racenumber"] = sArrivalFields[10];
                        }
                        else
                        {
                            //Handle the pre-1.0-Firmware without racenumber
                            arrival["PigeonRingNumber"] = sArrivalFields[1];
                            string[] sdate = sArrivalFields[2].Split('.');
                            DateTime _dateTimeArrival;

                            if (sdate[2] == "0000" && sdate[1] == "00" && sdate[0] == "00")  // handles variations of "00.00.0000"
                            {
                                _dateTimeArrival = new DateTime(); // means error!
                            }
                            else
                            {
                                _dateTimeArrival = new DateTime(Convert.ToInt32(sdate[2]), Convert.ToInt32(sdate[1]), Convert.ToInt32(sdate[0]), 0, 0, 0);
                            }

                            string[] stime = sArrivalFields[3].Split(':');
                            _dateTimeArrival = _dateTimeArrival.AddHours(Convert.ToDouble(stime[0]));
                            _dateTimeArrival = _dateTimeArrival.AddMinutes(Convert.ToDouble(stime[1]));
                            stime[2] = stime[2].Replace(',', '.');                                //Quickfix, cause of false conversion of seconds. Could also be set by setting the OS to a double countryculture.

                            stime[2] = stime[2].Replace('?', '0');                                    // handles M1 output 00:00:0?.951 
                            _dateTimeArrival = _dateTimeArrival.AddSeconds(Convert.ToDouble(stime[2], CultureInfo.InvariantCulture));


                            arrival["PigeonArrivalDateTime"] = _dateTimeArrival;
                            arrival["PigeonColor"] = sArrivalFields[4];
                            arrival["PigeonSex"] = sArrivalFields[5];

                            if (sArrivalFields[6] == "0")        //Workaround for ES3. If unmatched, those pigeons get FancierShort = 0, which would normaly pointed to the system fancier. 
                                sArrivalFields[6] = "1";           //....to avoid overwriting from system-fancier, set them to user-fancier

                            arrival["FancierShort"] = sArrivalFields[6];

                            int buf;
                            if (!int.TryParse(sArrivalFields[7], out buf)) //Workaround for ES3. If unmatched, those pigeons would get racenumber/raceid set to 0, which can also result to a used race. 
                                sArrivalFields[7] = lastRacenumber.ToString(); //....to avoid overwriting, set them to last used racenumber. 
                            else
                                lastRacenumber = buf;

                            // This RaceID taken from the file is overwritten after the branch by
                            // the position-based RaceID.
                            arrival["RaceID"] = sArrivalFields[7];

                            arrival["Racenumber"] = sArrivalFields[7];
                        }
                        // Arrivals and check-ins attach to the most recently read race record;
                        // before any race line raceid is 0, so this stores -1.
                        arrival["RaceID"] = raceid - 1;
                        // Clocking numbers arrivals and check-ins within the current race starting
                        // at 1, since each race record resets the counter.
                        arrival["Clocking"] = currentClocking++;
                        _dt_arrival.Rows.Add(arrival);
                        break;
                    case '8':
                        //Checkin
                        string[] sCheckinFields =  currline.Split('\t');
                        DataRow checkin = _dt_arrival.NewRow();
                        checkin["PigeonRingNumber"] = sCheckinFields[1];
                        string[] sCheckinDate = sCheckinFields[2].Split('.');
                        // Check-in dates have no all-zero guard, so "00.00.0000" throws here
                        // unlike in arrival lines.
                        DateTime _dateTimeCheckin = new DateTime(Convert.ToInt32(sCheckinDate[2]), Convert.ToInt32(sCheckinDate[1]), Convert.ToInt32(sCheckinDate[0]));
                        string[] sCheckinTime = sCheckinFields[3].Split(':');
                        _dateTimeCheckin = _dateTimeCheckin.AddHours(Convert.ToDouble(sCheckinTime[0]));
                        _dateTimeCheckin = _dateTimeCheckin.AddMinutes(Convert.ToDouble(sCheckinTime[1]));
                        // Check-in seconds get no comma replacement; they are read with a decimal
                        // point whatever the current culture.
                        sCheckinTime[2] = sCheckinTime[2].Replace('?', '0');                                    // handles M1 output 00:00:0?.951 
                        _dateTimeCheckin = _dateTimeCheckin.AddSeconds(Convert.ToDouble(sCheckinTime[2], CultureInfo.InvariantCulture));
                        checkin["PigeonArrivalDateTime"] = _dateTimeCheckin;
                        // Check-ins always belong to fancier short name 1, the same value
                        // unmatched arrivals are moved to.
                        checkin["FancierShort"] = 1;
                        // The check-in's Racenumber is the position-based race index, not a race
                        // number read from the file.
                        checkin["Racenumber"] = raceid - 1;
                        checkin["RaceID"] = raceid - 1;
                        checkin["Clocking"] = currentClocking++;
                        _dt_arrival.Rows.Add(checkin);
                        break;
                }
            }
            return true;
        }
    }
}
