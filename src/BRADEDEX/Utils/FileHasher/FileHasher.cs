using System;
using System.IO;
using System.Security.Cryptography;

namespace BRADEDEX.Utils.FileHasher
{
	/// <summary>
	/// Hashes of files
	/// </summary>
	public class FileHasher
	{
		/// <summary>
		/// MD5 hash of a file
		/// </summary>
		/// <param name="s_FileName">File to hash</param>
		/// <returns>The hash as hex digits</returns>
		public static string GetMD5Hash(string s_FileName)
		{
			using (MD5 md5 = MD5.Create())
			using (FileStream fs = File.OpenRead(s_FileName))
			{
				return BitConverter.ToString(md5.ComputeHash(fs)).Replace("-", "");
			}
		}
	}
}
