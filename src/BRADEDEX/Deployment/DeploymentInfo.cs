/*
 * Maps the XML deployment document onto classes for XmlSerializer: a DownloadInfo root holding
 * format version, product name, release version and download link, plus repeated RequiredFiles
 * entries, each with name, location, version, description, restart flag, size and MD5. All values
 * stay strings, so callers convert them themselves.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Collections;

namespace BRADEDEX.Deployment
{
    /// <summary>
    /// Deployment
    /// </summary>
	[XmlRoot("DownloadInfo")]
	public class DeploymentInfo
	{
		private ArrayList listData;

		[XmlElement("FileVersion")]
		public string s_fileversion;

		[XmlElement("ProductName")]
		public string s_productname;

		[XmlElement("ReleaseVersion")]
		public string s_releaseversion;

		[XmlElement("DownloadLink")]
		public string s_downloadlink;

		public DeploymentInfo()
		{
			listData = new ArrayList();
		}

		[XmlElement("RequiredFiles")]
		public RequiredFiles[] requiredfiles
		{
			get
			{
				// Each read copies the list into a new array, so changes to the returned array do
				// not reach the stored list.
				RequiredFiles[] elems = new RequiredFiles[listData.Count];
				listData.CopyTo(elems);
				return elems;
			}
			set
			{
				// Assigning null keeps the current entries; any other array replaces all of them.
				if (value == null) return;
				listData.Clear();
				foreach (RequiredFiles elm in value)
					listData.Add(elm);
			}
		}

		public int AddRequiredFile(RequiredFiles reqf)
		{
			return listData.Add(reqf);
		}
	}

    /// <summary>
    /// Required files
    /// </summary>
	public class RequiredFiles
	{
		private ArrayList listData;

		[XmlElement("Name")]
		public string s_name;

		[XmlElement("Location")]
		public string s_location;

		[XmlElement("Version")]
		public string s_version;

		[XmlElement("Description")]
		public string s_description;

		[XmlElement("Restart")]
		public string s_restart;

		[XmlElement("Size")]
		public string s_size;

		[XmlElement("Md5")]
		public string s_md5;

		public RequiredFiles()
		{
			this.listData = new ArrayList();
		}

		public RequiredFiles(string Name)
		{
			this.listData = new ArrayList();
			this.s_name = Name;
		}
	}
}
