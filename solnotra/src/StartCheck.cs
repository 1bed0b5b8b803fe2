/*
 * Runs the startup checks and decides whether an update should be offered. CheckIfUpdate first
 * records the running assembly version in a new Func.AutoLoginPara1 and repairs an existing
 * autostart entry in the machine Run key. It then runs the XmlHelper setup steps, loads settings,
 * removes leftover update packages and asks InternetCheck for the server status. Only when the
 * server reports status 1 does it download the version XML and compare versions. It returns true
 * only for a strictly newer version that isn't suppressed by the stored reminder state, with
 * results flowing out through ref parameters and static fields on Func.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Net;

namespace solnotra
{
    public static class StartCheck
    {
        #region 检查升级
        /// <summary>
        /// 启动检查是否有地更新
        /// </summary>
        /// <returns></returns>
        public static bool CheckIfUpdate(ref string latestversion, ref string[] updateitem,  string path)
        {
            string currentversion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            // A fresh object replaces any earlier one, so every call starts from default settings.
            // Later XmlHelper calls fill it, and the version comparison reads it.
            Func.AutoLoginPara1 = new XmlHelper.AutoLoginPara();
            Func.AutoLoginPara1.CurrentVersion = currentversion;

            #region 检查配置的开机启动路径
            Microsoft.Win32.RegistryKey localMachine = null;
            Microsoft.Win32.RegistryKey localMachine1 = null;
            string validRegistryPath1 = @"SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Run";
            string validRegistryPath = @"SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run";

            object objResult = null;
            Func.SOLNOTRAExePath = Application.StartupPath;
            try
            {
            // On 64-bit Windows the Wow6432Node Run key is read first. The native Run key is read
            // only if the first key opened but had no entry. If the Wow6432Node key can't be
            // opened, objResult stays null and nothing is repaired.
            if (Environment.Is64BitOperatingSystem)
            {
                localMachine = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(validRegistryPath1, true);
                if (localMachine != null)
                {
                    objResult = localMachine.GetValue("电子人");
                    // 当前结果不存在时，再查32位系统下的软件注册表
                    if (objResult == null)
                    {
                        localMachine1 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(validRegistryPath, true);
                        if (localMachine1 != null)
                            objResult = localMachine1.GetValue("电子人");
                    }
                }
            }
            else
            {
                localMachine1 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(validRegistryPath, true);
                if (localMachine1 != null)
                    objResult = localMachine1.GetValue("电子人");
            }
            
            //"C:\\Program Files\\SOLNOTRA\\SOLNOTRA.exe" -autostart
            string validValue = Path.Combine(Func.SOLNOTRAExePath, Path.GetFileName(Application.ExecutablePath))+" -autostart";
            // Only an existing entry is repaired; when none is found, no autostart value is
            // created.
            if (objResult != null)
            {
                string settingValue = "";
                string objValue = objResult.ToString();
                // An entry is rewritten when it lacks "autostart", or when the path before "
                // -autostart" no longer exists. For example, "D:\Old\SOLNOTRA.exe -autostart" with
                // that file gone is replaced by the current startup folder path plus "
                // -autostart".
                if (!objValue.Contains("autostart"))
                {
                    settingValue = objValue + " -autostart";
                }
                int pos = objValue.IndexOf(" -autostart");
                if (pos != -1)
                {
                    // 当前结果存在时，进一步判断当前结果是否可用
                    if (!File.Exists(objValue.Substring(0, pos)))
                    {
                        settingValue = validValue;
                    }
                }

                
                // Whichever reason applies, validValue is what gets written. On 64-bit systems it
                // goes to the Wow6432Node key, even if the entry was found in the native key.
                if (!string.IsNullOrEmpty(settingValue))
                {
                    if (Environment.Is64BitOperatingSystem)
                    {
                        if (localMachine != null)
                        {
                            localMachine.DeleteValue("电子人", false);
                            localMachine.SetValue("电子人", validValue);
                            localMachine.Close();
                        } 
                    }
                    else
                    {
                        if (localMachine1 != null)
                        {
                            localMachine1.DeleteValue("电子人", false);
                            localMachine1.SetValue("电子人", validValue);
                            localMachine1.Close();
                        }
                    }
                }
            }
            }
            catch (System.Security.SecurityException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            #endregion

            try
            {
                bool isXp = Func.IsXp;
            }
            catch (Exception ex)
            { 
            }
          
            #region 检查本地版本
            //是否获取升级文件
            bool GetVersionFlag = false;
            //获取更新文件的路径
            string DownLoadSgfPath = Func.DowloadVersion;
            // Takes the text after the last '/', so a URL ending in "/version.xml" gives
            // "version.xml". With no '/', LastIndexOf returns -1 and the whole string is kept.
            string versionName = Func.DowloadVersion.Substring(Func.DowloadVersion.LastIndexOf('/') + 1);

            string DownLoadexePath = Func.DowindUrl;
            string exePackage = Func.DowindUrl.Substring(Func.DowindUrl.LastIndexOf('/') + 1);


            // GetVersionFlag is set by OperationTotalXml1 and consumed by OperationTotalXml2, so
            // these two calls must stay in this order.
            XmlHelper.OperationTotalXml1(Func.SOLNOTRAExePath, ref GetVersionFlag, versionName, exePackage);

            // Personal resolves to the user's Documents folder.
            string filepath=System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

            XmlHelper.OperationTotalXml2(Func.SOLNOTRAExePath, filepath, GetVersionFlag);

            bool isFind = false;

            //读关闭升级的标志
            XmlHelper.GetAutoLoginFlag(Func.SettingTablename, Func.databasecfg,ref Func.AutoLoginPara1, ref isFind);
            // GetAutoLoginFlag sets isFind through the ref argument and also fills
            // Func.AutoLoginPara1. UpdateAutoLogin runs only when it reports a match.
            if (isFind)
            {
                XmlHelper.UpdateAutoLogin(Func.SettingTablename, Func.databasecfg);
            }



            string fullname0 = Path.Combine(Func.SOLNOTRAExePath, "VCRestributeVersion.txt");
            // Reads VCRestributeVersion.txt from beside the executable into
            // Func.VCRestributeVersion.
            XmlHelper.GetVCRestributeVersion(Func.VCRestribute, Func.databasecfg, fullname0, ref Func.VCRestributeVersion);

            Log.UpdateErrorFile(Func.SOLNOTRAExePath);

            #endregion

            #region 检查升级
            
            string DownloadCheckUpdateApth = Func.VersionPath;
            List<string> DeleteFilepath = new List<string>();
            // The leftover packages depend on the platform: on XP only the downloaded exe package
            // name, otherwise five fixed zip names. Each is passed to XmlHelper.DeleteUpdateFile
            // relative to the executable folder.
            if (Func.IsXp)
            {
                DeleteFilepath.Add(exePackage);
            }
            else
            {
                DeleteFilepath.Add(@"win7updatefile.zip");
                DeleteFilepath.Add(@"win7updatefile1.zip");
                DeleteFilepath.Add(@"win7updatefilepart.zip");
                DeleteFilepath.Add(@"win7updatewholefile.zip");
                DeleteFilepath.Add(@"win7updatewholefile1.zip");
            }

            for (int i = 0; i < DeleteFilepath.Count; i++)
            {
                XmlHelper.DeleteUpdateFile(Func.SOLNOTRAExePath, versionName, DeleteFilepath[i]);
            }
            int serveStatus=-1;
            // serveStatus starts at -1, and any value other than 1 ends the check with false. The
            // registry, XML and cleanup steps above have already run by then.
            InternetCheck.CheckServeStatus(ref serveStatus);
            if (serveStatus!=1)
            {
                return false;
            }
            #region 获取远程服务器文件
            // A failed download leaves updateitem and latestversion as the caller passed them.
            if (DownloadCheckUpdateXml(DownloadCheckUpdateApth) == true)
            {
                // Fills updateitem and latestversion from the downloaded XML and hands them back
                // to the caller through ref.
                XmlHelper.GetUpdatePara(DownloadCheckUpdateApth, ref updateitem, ref latestversion);
                Func.AutoLoginPara1.latestversion = latestversion;
                string currentver = Func.AutoLoginPara1.CurrentVersion;

                // Versions are compared component by component when both parse, else as strings.
                // Only a result of exactly 1 offers an update.
                Version latestVer, currentVer;
                int result = (Version.TryParse(latestversion, out latestVer) && Version.TryParse(currentver, out currentVer))
                    ? latestVer.CompareTo(currentVer)
                    : (latestversion.CompareTo(currentver));


                if (result == 0)
                {

                    return false;

                }
                else if (result == 1)
                {
                    //不可忽略并且刚被提醒升级过就不提示了
                    if ((Func.AutoLoginPara1.UpdateFlag == "4")
                        && (Func.AutoLoginPara1.CompareVersion == latestversion))
                    {
                        // Both fields come from Func.AutoLoginPara1 as loaded by GetAutoLoginFlag
                        // earlier. An UpdateFlag of "4" together with a CompareVersion equal to
                        // the new version suppresses the offer.
                        return false;
                    }

                    return true;

                }
                else
                {

                    return false;

                }
            }
            #endregion
            else
            {
                // Records on the shared settings that the version XML was not fetched.
                Func.AutoLoginPara1.GetVersion = false;
                return false;
            }


            #endregion
        }
        /// <summary>
        /// Joins the major and minor version, so 5.1 gives "5.1". The 5.x cases give true; any
        /// other value, listed or not (such as "6.3"), leaves false.
        /// </summary>
        public static bool GetIsXPOSystem()
        {
            bool IsXP = false;
            switch (Environment.OSVersion.Version.Major.ToString() + "." + Environment.OSVersion.Version.Minor.ToString())
            {
                case "5.0":
                    {
                        IsXP = true;
                        break;
                    }
                case "5.1":
                    {
                        IsXP = true;
                        break;
                    }
                case "5.2":
                    {
                        IsXP = true;
                        break;
                    }
                case "6.0":
                    {
                        IsXP = false;
                        break;
                    }
                case "6.1":
                    {
                        IsXP = false;
                        break;
                    }
                case "6.2":
                    {
                        IsXP = false;
                        break;
                    }
                case "10.0":
                    {
                        IsXP = false;
                        break;
                    }
            }
            return IsXP;
        }

        /// <summary>
        /// Downloads from the fixed Func.DowloadVersion URL; path is only the destination. Any
        /// exception, including a network failure, gives false.
        /// </summary>
        private static bool DownloadCheckUpdateXml(string path)
        {
            try
            {
                //获得更新文件的xml
                WebClient wc = new WebClient();
                // A stale copy is removed first, so the file's existence afterwards shows that
                // this download succeeded.
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }
                //下载之
                wc.DownloadFile(Func.DowloadVersion, path);
                //断定是否下载成功
                if (System.IO.File.Exists(path))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

        }
        #endregion
    }
}
