/*
 * Stores a string DES-encrypted in a file and reads it back, using one static key as both key and
 * IV. Encrypt and Decrypt are the public entry points and pass that key to the private workers.
 * Every failure is swallowed.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace solnotra.Tool
{
	public class FileEncryptDecrypt
	{
		/// <summary>
		/// Serves as both the DES key and the IV, so its ASCII bytes must number exactly eight.
		/// Otherwise setting Key throws and the callers fail silently.
		/// </summary>
		private static string key = "CHANGEME";

		private static void EncryptFile(string sInputFilename, string sOutputFilename, string sKey)
		{
			try
			{
				FileStream fileStream = new FileStream(sOutputFilename, FileMode.Create, FileAccess.Write);
				DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
				dESCryptoServiceProvider.Key = Encoding.ASCII.GetBytes(sKey);
				dESCryptoServiceProvider.IV = Encoding.ASCII.GetBytes(sKey);
				ICryptoTransform transform = dESCryptoServiceProvider.CreateEncryptor();
				CryptoStream cryptoStream = new CryptoStream(fileStream, transform, CryptoStreamMode.Write);
				// The first parameter is written as text rather than opened as a path. Decrypt
				// reads it back with the same Encoding.Default.
				byte[] bytes = Encoding.Default.GetBytes(sInputFilename);
				cryptoStream.Write(bytes, 0, bytes.Length);
				// Closing the crypto stream first flushes the final padded block into fileStream
				// before that stream is closed.
				cryptoStream.Close();
				fileStream.Close();
			}
			catch
			{
			}
		}

		private static string DecryptFile(string sInputFilename, string sKey)
		{
			try
			{
				DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
				dESCryptoServiceProvider.Key = Encoding.ASCII.GetBytes(sKey);
				dESCryptoServiceProvider.IV = Encoding.ASCII.GetBytes(sKey);
				FileStream fileStream = new FileStream(sInputFilename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				ICryptoTransform transform = dESCryptoServiceProvider.CreateDecryptor();
				CryptoStream stream = new CryptoStream(fileStream, transform, CryptoStreamMode.Read);
				string result = new StreamReader(stream, Encoding.Default).ReadToEnd();
				fileStream.Flush();
				fileStream.Close();
				return result;
			}
			catch
			{
				// Any failure, such as a missing file, wrong key or bad padding, yields null
				// instead of an exception.
				return null;
			}
		}

		public static void Encrypt(string filename, string soce)
		{
			try
			{
				// The arguments swap roles here: soce is the text to encrypt, and filename is the
				// output file.
				EncryptFile(soce, filename, key);
			}
			catch
			{
			}
		}

		public static string Decrypt(string filename)
		{
			try
			{
				return DecryptFile(filename, key);
			}
			catch
			{
				return null;
			}
		}
	}
}
