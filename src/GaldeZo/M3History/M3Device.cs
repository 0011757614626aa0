using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Windows.Forms;

namespace GaldeZo.M3History
{
    /// <summary>
    /// Watches the drive that a BRADEDEX M3 shows up as (appSettings key M3Drive): System.txt and
    /// one or more History*.txt files in its root.
    /// </summary>
    public class M3Device
    {
        private readonly string _drive = ConfigurationManager.AppSettings["M3Drive"];
        private readonly Timer _timer = new Timer();
        private SystemData _systemData;

        /// <summary>
        /// The history files of the connected M3 in name order; null while none is connected.
        /// </summary>
        public List<HistoryFile> histories;

        public event EventHandler<EventMessage> DeviceConnected;
        public event EventHandler<EventMessage> DeviceRemoved;

        public M3Device()
        {
            // The first look is at the first tick, after the caller has subscribed to the events.
            _timer.Interval = 1000;
            _timer.Tick += Timer_Tick;
            _timer.Start();
        }

        public string SerialNumber { get { return Connected().Serialnumber; } }
        public string Country { get { return Connected().Country; } }
        public string FirmwareVersion { get { return Connected().Softwareversion; } }

        private SystemData Connected()
        {
            if (_systemData == null)
                throw new InvalidOperationException("No BRADEDEX M3 connected");
            return _systemData;
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            bool present = !string.IsNullOrEmpty(_drive) && File.Exists(Path.Combine(_drive, "System.txt"));
            if (present && _systemData == null)
            {
                SystemData systemData = new SystemData();
                systemData.LoadFromString(File.ReadAllText(Path.Combine(_drive, "System.txt")));
                string[] files = Directory.GetFiles(_drive, "History*.txt");
                Array.Sort(files, StringComparer.OrdinalIgnoreCase);
                histories = new List<HistoryFile>();
                foreach (string file in files)
                    histories.Add(new HistoryFile(File.ReadAllText(file)));
                _systemData = systemData;
                if (DeviceConnected != null)
                    DeviceConnected(this, new EventMessage());
            }
            else if (!present && _systemData != null)
            {
                _systemData = null;
                histories = null;
                if (DeviceRemoved != null)
                    DeviceRemoved(this, new EventMessage());
            }
        }
    }
}
