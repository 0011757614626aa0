using System;
using System.IO;
using System.Net;

namespace BRADEDEX.Utils.HttpUtils
{
	/// <summary>
	/// Downloads a file over HTTP and reports its progress
	/// </summary>
	public class FileDownloader
	{
		public event DownloadProgressHandler ProgressChanged;

		/// <summary>
		/// Fetches url and writes it to file. A failed request throws its WebException.
		/// </summary>
		/// <param name="url">Address of the file</param>
		/// <param name="file">Local file to write</param>
		public void Download(string url, string file)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
			using (Stream input = response.GetResponseStream())
			using (FileStream output = new FileStream(file, FileMode.Create, FileAccess.Write))
			{
				byte[] buffer = new byte[8192];
				long written = 0;
				int read;
				while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
				{
					output.Write(buffer, 0, read);
					written += read;
					if (this.ProgressChanged != null) ProgressChanged(this, new DownloadEventArgs(written, response.ContentLength));
				}
			}
		}
	}
}
