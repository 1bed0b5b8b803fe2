/*
 * Encrypts and decrypts strings with DES, deriving both the key and the IV from the MD5 hash of a
 * passphrase, and carries the ciphertext as Base64. EncryptString and DecryptString both call
 * GetKey, so text only round-trips when both sides use exactly the same key string. The class is
 * itself named MD5, which hides System.Security.Cryptography.MD5, so the hash type is written
 * fully qualified.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace solnotra.Tool
{
    /// <summary>
    /// 字符串加密/解密:密钥取其MD5值,DES加密,结果为Base64
    /// </summary>
    public class MD5
    {
        /// <summary>
        /// An MD5 hash is 16 bytes: bytes 0-7 become the 8-byte DES key and bytes 8-15 the 8-byte
        /// IV, so the same passphrase always yields the same key and IV.
        /// </summary>
        private static void GetKey(string key, out byte[] rgbKey, out byte[] rgbIV)
        {
            byte[] hash;
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                hash = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
            rgbKey = new byte[8];
            rgbIV = new byte[8];
            Array.Copy(hash, 0, rgbKey, 0, 8);
            Array.Copy(hash, 8, rgbIV, 0, 8);
        }

        public string EncryptString(string text, string key)
        {
            byte[] rgbKey, rgbIV;
            GetKey(key, out rgbKey, out rgbIV);
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            using (MemoryStream ms = new MemoryStream())
            {
                // The CryptoStream must be disposed before ms.ToArray is read, because disposal
                // writes the final padded block. For example, 5 UTF-8 bytes pad to one 8-byte
                // block, which becomes a 12-character Base64 string.
                using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write))
                {
                    byte[] data = Encoding.UTF8.GetBytes(text);
                    cs.Write(data, 0, data.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public string DecryptString(string text, string key)
        {
            byte[] rgbKey, rgbIV;
            GetKey(key, out rgbKey, out rgbIV);
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            using (MemoryStream ms = new MemoryStream())
            {
                // With a different key or altered ciphertext, the padding check usually fails when
                // this stream is disposed, and the resulting CryptographicException is not caught
                // here.
                using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write))
                {
                    // Input that is not valid Base64 throws FormatException before any decryption
                    // starts.
                    byte[] data = Convert.FromBase64String(text);
                    cs.Write(data, 0, data.Length);
                }
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }
    }
}
