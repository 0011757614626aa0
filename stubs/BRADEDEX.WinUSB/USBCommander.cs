// Stand-in for the BRADEDEX M1 clock and its USB driver, which cannot be had here. The clock's
// memory is the folder that the environment variable M1_CLOCK_DIR names: the clock counts as
// attached while that folder exists, and a read returns one of its files.
using System;
using System.IO;
using System.Windows.Forms;

namespace BRADEDEX.WinUSB
{
	public class CommanderEventArgs : EventArgs
	{
	}

	public class USBCommander
	{
		private readonly string _clockDir = Environment.GetEnvironmentVariable("M1_CLOCK_DIR");
		private readonly Timer _poll = new Timer();
		private bool _connected;

		public event EventHandler<CommanderEventArgs> DeviceAttached;
		public event EventHandler<CommanderEventArgs> DeviceDetached;

		public USBCommander()
		{
			_connected = IsPresent();
			// Looks at the folder once a second on the UI thread, as the driver's plug
			// notifications would arrive.
			_poll.Interval = 1000;
			_poll.Tick += Poll_Tick;
			_poll.Start();
		}

		public bool DeviceConnected { get { return _connected; } }

		public string Read_File_String(string name)
		{
			return File.ReadAllText(Path.Combine(_clockDir, name));
		}

		public byte[] Read_File_Binary(string name)
		{
			return File.ReadAllBytes(Path.Combine(_clockDir, name));
		}

		private bool IsPresent()
		{
			return !string.IsNullOrEmpty(_clockDir) && Directory.Exists(_clockDir);
		}

		private void Poll_Tick(object sender, EventArgs e)
		{
			bool present = IsPresent();
			if (present == _connected)
				return;
			_connected = present;
			EventHandler<CommanderEventArgs> handler = present ? DeviceAttached : DeviceDetached;
			if (handler != null)
				handler(this, new CommanderEventArgs());
		}
	}
}
