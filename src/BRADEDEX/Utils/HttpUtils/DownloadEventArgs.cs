using System;

namespace BRADEDEX.Utils.HttpUtils
{
	/// <summary>
	/// Progress of a running download
	/// </summary>
	public class DownloadEventArgs : EventArgs
	{
		private long current_file_size;
		private long total_file_size;

		public DownloadEventArgs(long current_file_size, long total_file_size)
		{
			this.current_file_size = current_file_size;
			this.total_file_size = total_file_size;
		}

		/// <summary>
		/// Bytes written so far
		/// </summary>
		public long CurrentFileSize
		{
			get { return this.current_file_size; }
		}

		/// <summary>
		/// Size of the whole file, as the server announced it
		/// </summary>
		public long TotalFileSize
		{
			get { return this.total_file_size; }
		}
	}
}
