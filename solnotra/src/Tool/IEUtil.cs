/*
 * Kills every running iexplore process and deletes every file in the current user's Cookies
 * special folder. Each item that fails is skipped, so one process that has already exited or one
 * locked file does not stop the rest. The two methods share no state and can be called in either
 * order.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace solnotra.Tool
{
    /// <summary>
    /// 内置IE网页引擎的进程与缓存
    /// </summary>
    public static class IEUtil
    {
        /// <summary>
        /// 关闭已经启动的IE进程
        /// </summary>
        public static void closeAllIEProcess()
        {
            // If no iexplore process is running, GetProcessesByName returns an empty array and the
            // method does nothing.
            foreach (Process process in Process.GetProcessesByName("iexplore"))
            {
                try
                {
                    process.Kill();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// 清除IE的Cookie文件
        /// </summary>
        public static void CleanCookie()
        {
            string cookies = Environment.GetFolderPath(Environment.SpecialFolder.Cookies);
            // Some accounts or platforms report no Cookies folder, or the folder does not exist
            // yet; both cases end the method quietly.
            if (string.IsNullOrEmpty(cookies) || !Directory.Exists(cookies))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(cookies))
            {
                try
                {
                    File.Delete(file);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
