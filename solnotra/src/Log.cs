/*
 * Appends date-prefixed error lines to Error.log, first beside the executable and after
 * UpdateErrorFile in the chosen directory. Both methods take one lock, so a directory change never
 * interleaves with a write, and every I/O exception is swallowed.
 */
using System;
using System.IO;
using System.Text;

namespace solnotra
{
    /// <summary>
    /// 错误日志:追加写入程序数据目录下的Error.log
    /// </summary>
    public static class Log
    {
        private static readonly object m_Lock = new object();
        private static string ErrorFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Error.log");

        /// <summary>
        /// 日志文件改到path目录下;文件超过2M时清空重写
        /// </summary>
        public static void UpdateErrorFile(string path)
        {
            lock (m_Lock)
            {
                try
                {
                    Directory.CreateDirectory(path);
                    ErrorFile = Path.Combine(path, "Error.log");
                    // 2 * 1024 * 1024 is 2,097,152 bytes. A larger file is deleted so the next
                    // ErrorWrite starts a new one. Size is checked only here, when the directory
                    // is set, never on each write.
                    if (File.Exists(ErrorFile) && new FileInfo(ErrorFile).Length > 2 * 1024 * 1024)
                    {
                        File.Delete(ErrorFile);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// 写一行错误信息
        /// </summary>
        public static void ErrorWrite(string content)
        {
            lock (m_Lock)
            {
                try
                {
                    File.AppendAllText(ErrorFile, DateTime.Now.ToString("yyyy-MM-dd") + " " + content + "\r\n", Encoding.UTF8);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
