using System;
using System.Xml.Serialization;
using System.Net;
using System.Net.Sockets;
using System.IO;
using BRADEDEX.Utils.FileHasher;
using System.Threading;

using BRADEDEX.Utils.HttpUtils;

namespace BRADEDEX.Deployment
{
	#region delegates
	/// <summary>
	/// Depending on the event, handlers read Files, FileName or PercentDone from the args.
	/// </summary>
	public delegate void DeploymentProgressHandler(object sender, DeploymentClientEventArgs e);
	#endregion

    /// <summary>
    /// Deployment class for GUI
    /// </summary>
	class DeploymentClient
	{
		#region enums
		#region returnvalues
        /// <summary>
        /// Return values for Check_for_Updates function
        /// </summary>
		public enum returnvalues : int
        {
            /// <summary>
            /// There are updates avaliable
            /// </summary>
            UPDATE_AVAILABLE,
            /// <summary>
            /// There are no updates avaliable
            /// </summary>
            NO_UPDATE_AVAILABLE,
            /// <summary>
            /// Error connecting to deployment-Server, possibly no connection to remote host
            /// </summary>
            CONNECTION_ERROR,
            /// <summary>
            /// deployment.xml file not found, or incorrect
            /// </summary>
            FILE_NOT_FOUND,
            /// <summary>
            /// A general error has ocurred.
            /// </summary>
            GENERAL_ERROR
        }
		#endregion
		#endregion

		#region privates
		private string _s_Productname;
		private string _s_ReleaseServer;
		private string _s_ApplicationRootDirectory;
		/// <summary>
		/// Set by Check_Updates and null until it has run once.
		/// </summary>
		private string _s_downloadlink;
		/// <summary>
		/// This flag is only ever raised, never cleared, so it stays true for the lifetime of the
		/// object.
		/// </summary>
		private bool _b_restart_application = false;
		private DeploymentInfo _di_RequiredFiles;
		#endregion

        #region public
        /// <summary>
        /// Meaningful only after Check_Updates has run.
        /// </summary>
        public bool restart_application { get { return _b_restart_application; } }
		#endregion

		#region events
		public event DeploymentProgressHandler StartUpdate;
		public event DeploymentProgressHandler StartDownloadFile;
		public event DeploymentProgressHandler DownloadStateChanged;
		public event EventHandler UpdateComplete;
		/// <summary>
		/// Raised for any exception thrown by an asynchronous Update, not only for network
		/// failures.
		/// </summary>
		public event EventHandler ConnectionError;
		#endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="s_ProductName">Productname defined in deployent.xml</param>
        /// <param name="s_ReleaseServer">Release-Server URL</param>
        /// <param name="s_ApplicationRootDirectory">Directory where the application is installed (usualy Directory.GetCurrentDirectory())</param>
		public DeploymentClient(string s_ProductName, string s_ReleaseServer, string s_ApplicationRootDirectory)
		{
			this._s_Productname = s_ProductName;
			this._s_ReleaseServer = s_ReleaseServer;
			this._s_ApplicationRootDirectory = s_ApplicationRootDirectory;
		}

        #region privates
        /// <summary>
        /// download and deserialize the deployment.xml
        /// </summary>
        /// <returns>An DeploymentInfo object representing deployment.xml</returns>
		private DeploymentInfo Get_DeploymentInfo()
		{
			// Both deployment.xml and every downloaded file are staged in the tmp folder, so it
			// must exist first.
			if (!Directory.Exists(this._s_ApplicationRootDirectory + "\\tmp"))
			{
				Directory.CreateDirectory(this._s_ApplicationRootDirectory + "\\tmp");
				Console.WriteLine("Directory " + this._s_ApplicationRootDirectory + "\\tmp created!");
			}
			
			FileDownloader fd = new FileDownloader();
            TextReader tx_reader;
            DeploymentInfo deploymentinfo;
            try
            {
                // Deleting the old copy first ensures the parsed file comes from this download.
                if (File.Exists(_s_ApplicationRootDirectory + "\\tmp\\deployment.xml")) File.Delete(_s_ApplicationRootDirectory + "\\tmp\\deployment.xml");
                // For example, server "<server>/rel" and product "App" give
                // "<server>/rel/App/deployment.xml".
                fd.Download(_s_ReleaseServer + "/" + _s_Productname + "/deployment.xml", _s_ApplicationRootDirectory + "\\tmp\\deployment.xml");
            }
            catch (Exception e)
            {
                Console.WriteLine("Could not download file -> " + e.Message);
                throw e;
            }
			XmlSerializer serializer = new XmlSerializer(typeof(DeploymentInfo));
            tx_reader = new StreamReader(this._s_ApplicationRootDirectory + "\\tmp\\deployment.xml");
			try
			{
				// If deserialization throws, the exception propagates and the downloaded file
				// stays in tmp.
				deploymentinfo = (DeploymentInfo)serializer.Deserialize(tx_reader);
			}
			finally
			{
				// The reader is closed before the delete below so that an open handle cannot block
				// it.
				tx_reader.Close();
			}
			this._di_RequiredFiles = deploymentinfo;

			File.Delete(_s_ApplicationRootDirectory + "\\tmp\\deployment.xml");

			return deploymentinfo;
		}
        /// <summary>
        /// Checks the md5 hash of a file and returns true if up to date or false otherwise
        /// </summary>
        /// <param name="s_FileName">FileName of the file to check</param>
        /// <param name="s_Md5">Md5 hash to check against</param>
        /// <returns>true if file is up to date or false if not up to date or error</returns>
		private bool CheckFileVersion(string s_FileName, string s_Md5)
		{
			try
			{
				// Only the computed hash is uppercased, so the Md5 in deployment.xml must be
				// uppercase hex to match.
				string s_FileHash = FileHasher.GetMD5Hash(s_FileName).ToUpper();
                Console.WriteLine("Md5 of " + s_FileName + " is: " + s_FileHash);
				if (s_FileHash == s_Md5)
				{
					Console.WriteLine("File is up to date!");
					return true;
				}
				Console.WriteLine("File is not up to date!");
				return false;
			}
			catch (Exception e)
			{
                // A missing or unreadable file also ends up here, so it counts as outdated and is
                // downloaded.
                Console.WriteLine("Could not calculade md5 -> " + e.Message);
				return false;
			}
		}

        /// <summary>
        /// Checks that the install path and the tmp path of a required file stay inside the application root directory
        /// </summary>
        /// <param name="rf">Required file from deployment.xml</param>
        /// <returns>true if both paths stay inside the application root directory</returns>
		private bool IsInstallPathValid(RequiredFiles rf)
		{
			try
			{
				string sep = Path.DirectorySeparatorChar.ToString();
				// The trailing separator stops a sibling such as "C:\app2" from passing the prefix
				// test for "C:\app".
				string s_Root = Path.GetFullPath(_s_ApplicationRootDirectory + "\\");
				if (!s_Root.EndsWith(sep)) s_Root += sep;
				// GetFullPath resolves ".." segments; for example, root "C:\app" with location
				// "\..\x\" gives "C:\x\a.dll", which fails.
				string s_Target = Path.GetFullPath(_s_ApplicationRootDirectory + rf.s_location + rf.s_name);
				string s_Tmp = Path.GetFullPath(_s_ApplicationRootDirectory + "\\tmp\\" + rf.s_name);
				return s_Target.StartsWith(s_Root, StringComparison.OrdinalIgnoreCase)
					&& s_Tmp.StartsWith(s_Root + "tmp" + sep, StringComparison.OrdinalIgnoreCase);
			}
			catch (Exception)
			{
				// Invalid path characters or null parts throw, and the file is then treated as not
				// installable.
				return false;
			}
		}
        #endregion

        #region publics
        /// <summary>
        /// Check for updates
        /// </summary>
        /// <returns>An enum as seen in returnvalues</returns>
		public returnvalues Check_Updates()
		{
			bool update_found = false;
			DeploymentInfo di = null;
			try
			{
				di = this.Get_DeploymentInfo();
			}
			catch (WebException e)
			{
                // Only a DNS failure counts as a connection error; every other web failure is
                // reported as FILE_NOT_FOUND.
                if (e.Status == WebExceptionStatus.NameResolutionFailure) return returnvalues.CONNECTION_ERROR;
				else return returnvalues.FILE_NOT_FOUND;
			}
			catch (Exception)
			{
				return returnvalues.FILE_NOT_FOUND;
			}

			// The link is kept even when the product name does not match.
			this._s_downloadlink = di.s_downloadlink;

			// A manifest for another product checks no files and reports NO_UPDATE_AVAILABLE.
			if (di.s_productname == this._s_Productname)
			{
				for (int i = 0; i < di.requiredfiles.Length; i++)
				{
					RequiredFiles rf = di.requiredfiles[i];
					// Location is concatenated directly, so it must start and end with a
					// backslash: "\bin\" plus "a.dll" gives root\bin\a.dll.
					if (!CheckFileVersion(_s_ApplicationRootDirectory + rf.s_location + rf.s_name, rf.s_md5))
					{
						update_found = true;
                        // Restart must be "true" or "false" in any case, or absent; any other text
                        // throws a FormatException out of this method.
                        if (Convert.ToBoolean(rf.s_restart)) _b_restart_application = true;
					}
				}
			}
			if (update_found) return returnvalues.UPDATE_AVAILABLE;
			return returnvalues.NO_UPDATE_AVAILABLE;
		}

        /// <summary>
        /// Read deployentinfo.xml link
        /// </summary>
        /// <returns>Value of DownloadLink element in deploymentinfo</returns>
        public string GetDownloadLink()
		{
			return _s_downloadlink;
		}

        /// <summary>
        /// Update Asynchronously
        /// </summary>
        /// <param name="b_self_update">
        /// true to update itself
        /// false to update assemblies
        /// </param>
        public void UpdateAsync(bool b_self_update)
		{
			// Update runs on a thread-pool thread, so GUI handlers of every event must marshal to
			// the UI thread themselves.
			ThreadPool.QueueUserWorkItem(new WaitCallback(WaitCallbackMethod), b_self_update);
		}
        #endregion

        /// <summary>
        /// Update
        /// </summary>
        /// <param name="data">
        /// true to update itself
        /// false to update assemblies
        /// </param>
		private void WaitCallbackMethod(Object data)
		{
			bool b_self_update = Convert.ToBoolean(data);
			try
			{
				this.Update(b_self_update);
			}
			catch (Exception e)
			{
				Console.WriteLine("Could not update -> " + e.Message);
				// The failure is only logged and signalled here; UpdateComplete is not raised.
				if (this.ConnectionError != null) ConnectionError(this, new EventArgs());
			}
		}

        /// <summary>
        /// Update
        /// </summary>
        /// <param name="b_self_update">
        /// true to update itself
        /// false to update assemblies
        /// </param>
		public void Update(bool b_self_update)
		{
			DeploymentInfo di = this.Get_DeploymentInfo();
			Exception ex_failed = null;
			// An unknown file version or a foreign product downloads nothing but still raises
			// UpdateComplete.
			if (di.s_fileversion == "0.1")
			{    // Known file format ?
				if (di.s_productname == this._s_Productname)
				{  // Is file for mine ?

					string[] reqF = new string[0];
					long lng_totalsize = 0;

                    for (int i = 0; i < di.requiredfiles.Length; i++)
                    { // analyze files to get updates
                        RequiredFiles rf = di.requiredfiles[i];
                        // Entries whose paths leave the application root are skipped in both
                        // passes.
                        if (!this.IsInstallPathValid(rf))
                        {
                            Console.WriteLine("Invalid location for file " + rf.s_name);
                            continue;
                        }
                        if (!this.CheckFileVersion(_s_ApplicationRootDirectory + rf.s_location + rf.s_name, rf.s_md5))
                        {
                            // The array grows by one per outdated file, giving the list of names
                            // passed to StartUpdate.
                            Array.Resize(ref reqF, reqF.Length + 1);
                            reqF[reqF.Length - 1] = rf.s_name;
                            // Size must be numeric or absent; null becomes 0, and other text
                            // throws before any download starts.
                            lng_totalsize += Convert.ToInt64(rf.s_size);
                            // Target directories are created before any download so that the later
                            // File.Move has somewhere to go.
                            if (!Directory.Exists(_s_ApplicationRootDirectory + rf.s_location))
                            {
                                Directory.CreateDirectory(_s_ApplicationRootDirectory + rf.s_location);
                            }
                        }
                    }
                    if (this.StartUpdate != null) StartUpdate(this, new DeploymentClientEventArgs(reqF));

					for (int i = 0; i < di.requiredfiles.Length; i++)
					{   // download files
						RequiredFiles rf = di.requiredfiles[i];
						if (!this.IsInstallPathValid(rf))
						{
							Console.WriteLine("Invalid location for file " + rf.s_name);
							continue;
						}
						// The hash is computed again, so a file that became current between the
						// two passes is not downloaded.
						if (!this.CheckFileVersion(_s_ApplicationRootDirectory + rf.s_location + rf.s_name, rf.s_md5))
						{   // Is file outdated ?
							FileDownloader fd = new FileDownloader();
							fd.ProgressChanged += new DownloadProgressHandler(fd_ProgressChanged);
							try
							{
								if (this.StartDownloadFile != null) StartDownloadFile(this, new DeploymentClientEventArgs(rf.s_name));
								// Download file to tmp folder
                                if (File.Exists(_s_ApplicationRootDirectory + "\\tmp\\" + rf.s_name)) File.Delete(_s_ApplicationRootDirectory + "\\tmp\\" + rf.s_name);
                                fd.Download(_s_ReleaseServer + "/" + _s_Productname + "/" + di.s_releaseversion + "/" + rf.s_name, _s_ApplicationRootDirectory + "\\tmp\\" + rf.s_name);
                                // The download is verified before the installed file is touched,
                                // so a bad download leaves the old file in place.
                                if (!this.CheckFileVersion(_s_ApplicationRootDirectory + "\\tmp\\" + rf.s_name, rf.s_md5)) throw new IOException("Md5 of the downloaded file does not match deployment.xml");
								if (!b_self_update)
								{   // move file to installation folder
                                    // File.Move fails if the destination exists, so the old file
                                    // is deleted first.
                                    File.Delete(_s_ApplicationRootDirectory + rf.s_location + rf.s_name);
                                    File.Move(_s_ApplicationRootDirectory + "\\tmp\\" + rf.s_name, _s_ApplicationRootDirectory + rf.s_location + rf.s_name);
								}
								else
								{
                                    // Renaming the current file to name_ instead of deleting it
                                    // lets a file in use be replaced; the previous name_ is
                                    // removed on the next self update.
                                    File.Delete(_s_ApplicationRootDirectory + rf.s_location + rf.s_name + "_");
                                    if (File.Exists(_s_ApplicationRootDirectory + rf.s_location + rf.s_name)) File.Move(_s_ApplicationRootDirectory + rf.s_location + rf.s_name, _s_ApplicationRootDirectory + rf.s_location + rf.s_name + "_");
                                    File.Move(_s_ApplicationRootDirectory + "\\tmp\\" + rf.s_name, _s_ApplicationRootDirectory + rf.s_location + rf.s_name);
								}
							}
							catch (Exception e)
							{
                                Console.WriteLine("Could not download file " + rf.s_name + " ->" + e.Message);
                                // A failure does not stop the loop; only the last failure is kept
                                // and rethrown after all files are tried.
                                ex_failed = e;
							}
						}
                        else
                        {
                            Console.WriteLine("File " + rf.s_name + " is up to date!");
                        }
					}
				}
				else
				{
					Console.WriteLine("This file was not made for " + di.s_productname);
				}
			}
			else
			{
				Console.WriteLine("Could not handle file version " + di.s_fileversion);
			}

			// When any file failed, UpdateComplete is not raised.
			if (ex_failed != null) throw ex_failed;
			if (this.UpdateComplete != null) UpdateComplete(this, new EventArgs());
		}

		private void fd_ProgressChanged(object Sender, DownloadEventArgs e)
		{
			if (this.DownloadStateChanged != null)
			{
				// The cast to double keeps the fraction; for example, 512 of 2048 bytes gives 25,
				// and 99.9 truncates to 99.
				double perc = ((double)e.CurrentFileSize / e.TotalFileSize) * 100;
				this.DownloadStateChanged(this, new DeploymentClientEventArgs((int)perc));
			}
		}
	}

    /// <summary>
    /// Event args for GUI deployment
    /// </summary>
	public class DeploymentClientEventArgs : EventArgs
	{
		private string[] files;
		private int percent_done;
		private string filename;

        /// <summary>
        /// Construct
        /// </summary>
        /// <param name="files">Array of strings containing the files</param>
		public DeploymentClientEventArgs(string[] files)
		{
			// Each constructor sets a single field, and the other two keep their defaults of null
			// or 0.
			this.files = files;
		}

        /// <summary>
        /// Construct
        /// </summary>
        /// <param name="percent_done">Prozent done for progressbars</param>
		public DeploymentClientEventArgs(int percent_done)
		{
			this.percent_done = percent_done;
		}

        /// <summary>
        /// Construct
        /// </summary>
		public DeploymentClientEventArgs(string filename)
		{
			this.filename = filename;
		}

        #region getters/setters
        public string[] Files
		{
			get { return this.files; }
			set { this.files = value; }
		}
		public string FileName
		{
			get { return this.filename; }
			set { this.filename = value; }
		}
		public int PercentDone
		{
			get { return this.percent_done; }
			set { this.percent_done = value; }
		}
        #endregion
	}
}
