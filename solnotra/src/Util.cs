using System;
using System.Data.SQLite;
using System.Security.Cryptography;
using System.Text;

namespace solnotra
{
	/// <summary>
	/// Summary description for Util.
	/// </summary>
	public class Util
	{
		/// <summary>
		/// Returns 32 uppercase hex characters. ASCII encoding turns every non-ASCII character into
		/// '?', so texts differing only there hash the same.
		/// </summary>
		public static string GetMD5(string input)
		{
			MD5 md5 = System.Security.Cryptography.MD5.Create();
			byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
			byte[] hash = md5.ComputeHash(inputBytes);
			
			// Create a new Stringbuilder to collect the bytes
			// and create a string.
			StringBuilder sBuilder = new StringBuilder();
			
			// Loop through each byte of the hashed data 
			// and format each one as a hexadecimal string.
			for (int i = 0; i < hash.Length; i++)
			{
				sBuilder.Append(hash[i].ToString("X2"));
			}
			
			// Return the hexadecimal string.
			return sBuilder.ToString();
		}


		/// <summary>
		/// 获取全球唯一的标识符
		/// </summary>
		/// <returns></returns>
		public static string GetGuidString()
		{
			// The product of the 16 bytes plus one wraps silently in a long. Subtracting the
			// current ticks can make it negative, which "x" prints as 16 hex digits.
			long i = 1;
			foreach (byte b in Guid.NewGuid().ToByteArray())
				i *= ((int)b + 1);
			return string.Format("{0:x}", i - DateTime.Now.Ticks);
		}
	}
}
