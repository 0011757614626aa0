/*
 * Declares the callback signature used to report file download progress.
 */
namespace BRADEDEX.Utils.HttpUtils
{
	public delegate void DownloadProgressHandler(object sender, DownloadEventArgs e);
}
