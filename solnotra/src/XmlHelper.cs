/*
 * Keeps the client's local working folders and its SQLite settings table in order.
 * OperationTotalXml1 only stores paths on Func. OperationTotalXml2 then creates and migrates the
 * image folders and calls XmlHelper4.CreatSetting to build the settings database, while
 * DeleteUpdateFile and the private copy and delete helpers clear files left by an update.
 * GetAutoLoginFlag inserts a default row with ID '0' when the table is empty and maps that row
 * into an AutoLoginPara, and most Set, Update and Get methods read or rewrite columns of that same
 * row through solnotra.Tool.databasetool. Most methods catch their own exceptions and log only
 * when Func.LogErrorWrite is true; three of them share the lock m_Object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Xml;

namespace solnotra
{
    /// <summary>
    /// Has no instance state; apart from m_Object, values shared between calls live in static
    /// fields of Func, such as LogErrorWrite, the image paths and databasecfg.
    /// </summary>
    public static class XmlHelper
    {
        /// <summary>
        /// Within this class only InsertVCRestributeVersion, UpdateAutoLogin and GetIpPara take
        /// this lock, so those three run one at a time; the other database methods here do not take
        /// it.
        /// </summary>
        public static object m_Object = new object();

        /// <summary>
        /// 删除文件夹里面的所有文件
        /// </summary>
        /// <param name="srcPath"></param>
        public static void DelectDir(string srcPath)
        {
            // One try surrounds the whole loop, so the first entry that cannot be removed ends the
            // call and leaves every later entry in place; only the message is logged.
            try
            {
                DirectoryInfo dir = new DirectoryInfo(srcPath);
                // Lists only the top level. Nested content is not walked here because a
                // subdirectory is removed with everything in it by Delete(true). The folder
                // srcPath itself is never deleted, so a caller that wants it gone deletes it
                // afterwards.
                FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();  //返回目录中所有文件和子目录
                foreach (FileSystemInfo i in fileinfo)
                {
                    if (i is DirectoryInfo)            //判断是否文件夹
                    {
                        DirectoryInfo subdir = new DirectoryInfo(i.FullName);
                        subdir.Delete(true);          //删除子目录和文件
                    }
                    else
                    {
                        // The test is a case-sensitive substring match on the file name, so
                        // "ffmpeg.exe" and "libffmpeg.dll" are both kept while "FFmpeg.exe" would
                        // be deleted. Directories are removed whatever their name.
                        if (!i.Name.Contains("ffmpeg"))   //ffmpeg文件在这里是被占用的
                        {
                            File.Delete(i.FullName);      //删除指定文件
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   DelectDir:" + ee.Message);
                }
            }
        }

        /// <summary>
        /// 删除更新文件
        /// </summary>
        /// <param name="dzrexepath"></param>
        public static void DeleteUpdateFile(string dzrexepath, string xmlupdatename, string filezipname)
        {
            // Each step below has its own empty catch, so a locked or absent file only skips that
            // step and the later steps still run.
            try
            {
                string filename = Path.Combine(dzrexepath, xmlupdatename);
                if (File.Exists(filename))  //在C:\Program Files (x86)\SOLNOTRANewFiles路径下判断是否存在文件：如 dzrautoupdate.xml
                {
                    try
                    {
                        File.Delete(filename);
                    }
                    catch
                    {

                    }
                }

                filename = Path.Combine(dzrexepath, filezipname);         //生成的压缩包
                if (File.Exists(filename))       //在C:\Program Files (x86)\SOLNOTRANewFiles路径下判断是否存在文件：如 SOLNOTRA.zip
                {
                    try
                    {
                        File.Delete(filename);
                    }
                    catch
                    {

                    }
                }

                // The extracted folder carries the zip's name without its extension:
                // "SOLNOTRA.zip" gives "SOLNOTRA". A name with no '.' makes LastIndexOf return -1,
                // so Substring throws, and the outer catch then skips every later step.
                string filedefaultname = filezipname.Substring(0, filezipname.LastIndexOf('.'));
                filename = Path.Combine(dzrexepath, filedefaultname);     //解压后的文件名
                if (Directory.Exists(filename))               //在C:\Program Files (x86)\SOLNOTRANewFiles路径下判断是否存在文件夹：如 SOLNOTRA
                {
                    try
                    {
                        // With true, DeleteFile empties the extracted folder recursively and
                        // removes each emptied folder, this one included. It logs its own
                        // failures, so the catch around it is rarely reached.
                        DeleteFile(filename, true);
                    }
                    catch
                    {

                    }
                }

                filename = Path.Combine(dzrexepath, filezipname + ".old");   //  SOLNOTRA.zip.old
                if (File.Exists(filename))       //在C:\Program Files (x86)\SOLNOTRANewFiles路径下判断是否存在文件：如 SOLNOTRA.zip.old
                {
                    try
                    {
                        File.Delete(filename);
                    }
                    catch
                    {

                    }
                }

                // A staged UpdateFile1.exe replaces UpdateFile.exe. The old file is deleted first
                // because File.Move throws when the target already exists; if that delete fails,
                // Move is never reached and the staged copy stays for a later call.
                string filetemp = Path.Combine(dzrexepath, "UpdateFile1.exe");
                if (File.Exists(filetemp))
                {
                    try
                    {
                        string strfile = filetemp;
                        filename = Path.Combine(dzrexepath, "UpdateFile.exe");
                        if (File.Exists(filename))       //在C:\Program Files (x86)\SOLNOTRANewFiles路径下判断是否存在文件：UpdateFile.exe
                        {
                            File.Delete(filename);  //删除
                        }
                        File.Move(strfile, filename);   //改名
                    }
                    catch
                    {
                    }
                }


                string chrometemp = Path.Combine(dzrexepath, "ChromeSetup.exe");
                if (File.Exists(chrometemp))
                {
                    try
                    {
                        File.Delete(chrometemp);
                    }
                    catch
                    {

                    }
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   DeleteUpdateFile:" + ee.Message);
                }
            }
        }

        //拷贝文件夹(两个文件存在多个递归)
        private static void CopDirectionary(string sourcefile, string destionfile)
        {
            // Copies every file under sourcefile into the one folder destionfile, because the
            // recursion passes the same destination and so flattens the tree. For source\a.png and
            // source\sub\a.png both targets are destionfile\a.png, and the copy made last remains.
            // destionfile is not created here; if it is absent, each File.Copy fails and the inner
            // catch swallows it.
            try
            {
                // Clears the attributes of the source folder before reading it. If sourcefile does
                // not exist these lines throw and the outer catch logs the error, so a missing
                // source never reaches the caller as an exception.
                DirectoryInfo targetDir = new DirectoryInfo(sourcefile);
                targetDir.Attributes = 0;
                File.SetAttributes(sourcefile, FileAttributes.Normal);

                string filedestion = "";
                if (Directory.Exists(sourcefile))
                {
                    foreach (string folderName in Directory.GetFileSystemEntries(sourcefile))
                    {
                        try
                        {
                            // An entry that is not an existing file is treated as a directory and
                            // recursed into. The inner catch keeps one failing entry from stopping
                            // the rest.
                            if (File.Exists(folderName))
                            {
                                try
                                {
                                    filedestion = Path.GetFileName(folderName);
                                    filedestion = Path.Combine(destionfile, filedestion);
                                    // Deleting an existing target and then copying without
                                    // overwrite ends the same way as File.Copy with overwrite on.
                                    // A read-only target makes the delete throw, and that file is
                                    // skipped.
                                    if (File.Exists(filedestion))
                                    {
                                        File.Delete(filedestion);
                                    }
                                    File.Copy(folderName, filedestion);
                                }
                                catch
                                {

                                }
                            }
                            else
                            {
                                CopDirectionary(folderName, destionfile);
                            }
                        }
                        catch
                        {

                        }
                    }
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   CopDirectionary:" + ee.Message);
                }
            }
        }
        //删除文件原件
        private static void DeleteFile(string file, bool flag)
        {
            // Empties the folder named by file. With flag true each emptied folder, the top one
            // included, is also removed; with flag false every folder is kept. For x holding a.txt
            // and sub\b.txt, flag false leaves x and x\sub in place but empty.
            try
            {
                // Same attribute reset as in CopDirectionary: a path that does not exist throws
                // here and is only logged.
                DirectoryInfo targetDir = new DirectoryInfo(file);
                targetDir.Attributes = 0;
                File.SetAttributes(file, FileAttributes.Normal);
                if (Directory.Exists(file))
                {
                    foreach (string folderName in Directory.GetFileSystemEntries(file))
                    {
                        try
                        {
                            if (File.Exists(folderName))
                            {
                                // Files keep their attributes, so a read-only file makes
                                // File.Delete throw and stays behind, silently, through the inner
                                // catch.
                                File.Delete(folderName);
                            }
                            else
                            {
                                // The recursive call has its own try. A subfolder that cannot be
                                // removed is therefore logged there, and the loop here continues.
                                DeleteFile(folderName, flag);
                            }
                        }
                        catch
                        {
                        }
                    }

                    // Directory.Delete without recursion throws when anything survived the loop
                    // above, such as a locked file. The error is then logged and the folder stays.
                    if (flag)
                    {
                        Directory.Delete(file);
                    }
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   DeleteFile:" + ee.Message);
                }
            }
        }

        /// <summary>
        /// Moves files from srcPath into destination, keeping each file's path relative to the
        /// first occurrence of TempDirectoryName in its full path. Every copied file is then
        /// deleted from the source, while the source folders stay.
        /// </summary>
        private static void CopyDirectory(string srcPath, string destination, string TempDirectoryName)
        {
            try
            {
                // The destination root is created first so that the first File.Copy has a folder
                // to write into.
                if (!Directory.Exists(destination))             //如果目标不存在则创建目标
                {
                    Directory.CreateDirectory(destination);
                }
                if (Directory.Exists(srcPath))
                {
                    DirectoryInfo x = new DirectoryInfo(srcPath);
                    FileSystemInfo[] fileinfo = x.GetFileSystemInfos();  //返回目录中所有文件和子目录

                    foreach (FileSystemInfo i in fileinfo)
                    {
                        if (i is DirectoryInfo)            //判断是否文件夹
                        {
                            DirectoryInfo subdir = new DirectoryInfo(i.FullName);


                            // Relative path of a subfolder: the index of TempDirectoryName plus
                            // its length plus one skips the name and the separator after it. With
                            // TempDirectoryName "Pkg" and the folder "C:\x\Pkg\bin", substr is
                            // "bin" and destination\bin is created.
                            int nstart12 = i.FullName.IndexOf(TempDirectoryName);
                            string substr = i.FullName.Substring(nstart12 + TempDirectoryName.Length + 1);
                            string dest = Path.Combine(destination, substr);//生成新的文件位置（只要文件名，其余部分换成先要复制到的文件位置）
                            if (!Directory.Exists(dest))
                            {
                                Directory.CreateDirectory(dest);//创建新文件
                            }
                            // Recurses with the same destination and TempDirectoryName rather than
                            // the subfolder, because the relative path is worked out again from
                            // each full name. Each subfolder exists before its files are copied
                            // into it.
                            CopyDirectory(i.FullName, destination, TempDirectoryName);     //带递归的复制子目录和其中文件
                        }
                        else
                        {
                            string path = i.FullName;//生成源文件的全路径
                            int nstart12 = path.IndexOf(TempDirectoryName);
                            // A file is skipped unless TempDirectoryName occurs in its path and
                            // something follows the separator after it, so the Substring below
                            // always gets a valid start index.
                            if (nstart12 != -1 && nstart12 + TempDirectoryName.Length + 1 < path.Length)
                            {
                                // Matching uses the first occurrence anywhere in the full path, so
                                // an ancestor folder whose name contains TempDirectoryName decides
                                // where the relative path starts.
                                string substr = path.Substring(nstart12 + TempDirectoryName.Length + 1);
                                string dirname = Path.GetDirectoryName(substr);
                                string filename = Path.Combine(destination, dirname);
                                string dest = Path.Combine(destination, substr);//生成新的文件位置（只要文件名，其余部分换成先要复制到的文件位置）
                                // Overwrites an existing target. A copy failure is not caught
                                // here: it ends the loop at this level and the outer catch logs
                                // it, while a parent level keeps going because its recursive call
                                // caught the failure.
                                File.Copy(i.FullName, dest, true);     //生成目标文件
                                try
                                {
                                    // The source is deleted only after a successful copy. If the
                                    // delete fails, the file stays in both places and the loop
                                    // continues.
                                    File.Delete(i.FullName);           //删除原文件
                                }
                                catch (Exception ee)
                                {
                                    if (Func.LogErrorWrite)
                                    {
                                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   CopyDirectory1:" + ee.Message);
                                    }
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   CopyDirectory:" + ee.Message);
                }
            }
        }
        /// <summary>
        /// 第一阶段参数获取
        /// </summary>
        /// <param name="dzrexepath"></param>
        public static void OperationTotalXml1(string dzrexepath, ref bool deletecfg, string updatexmlname, string updatezipname)
        {
            // Only builds paths under dzrexepath and stores them on Func; nothing is checked for
            // existence or created. With dzrexepath "D:\App", OpenMapPath becomes
            // "D:\App\BMap\OpenMap.exe".
            Func.ChromeExePath = Path.Combine(Path.Combine(dzrexepath, "CustomChrome"), "CustomChrome.exe");
            Func.VLCMediaPlayerPath = Path.Combine(Path.Combine(dzrexepath, "VLCMediaPlayer"), "VLCMediaPlayer.exe");
            Func.OpenMapPath = Path.Combine(Path.Combine(dzrexepath, "BMap"), "OpenMap.exe");
            Func.VersionPath = Path.Combine(dzrexepath, updatexmlname);
            Func.SetUppath = Path.Combine(dzrexepath, updatezipname);

        }
        /// <summary>
        /// 第二阶段：文件移动、删除
        /// </summary>
        /// <param name="dzrexepath"></param>
        public static void OperationTotalXml2(string dzrexepath, string Documentfilespath, bool deletecfg)
        {
            // Any exception the helpers do not catch ends the remaining steps and is logged once.
            // CopDirectionary, DeleteFile and DelectDir catch their own errors, so the steps that
            // can end the call early are directory creation, CreatSetting and the direct File and
            // Directory deletes.
            try
            {
                // A null or empty Documentfilespath keeps all working data under dzrexepath\temp.
                // Otherwise the data goes under Documentfilespath\SOLNOTRANewFiles, and older data
                // in dzrexepath\temp is moved there.
                if (string.IsNullOrEmpty(Documentfilespath))  //未更改目录
                {
                    // With dzrexepath "D:\App", imagetemppath is "D:\App\temp\tempimage" and
                    // imgpath is "D:\App\temp\image".
                    Func.imagetemppath = Path.Combine(dzrexepath, "temp", "tempimage");
                    Func.imgpath = Path.Combine(dzrexepath, "temp", "image");

                    // Seeding happens only when the folder is newly created; an existing image
                    // folder is left as it is.
                    if (!Directory.Exists(Func.imgpath))
                    {
                        Directory.CreateDirectory(Func.imgpath);
                        // A newly created image folder is seeded from the matching "SOLNOTRAFiles"
                        // path. When the path does not contain "SOLNOTRANewFiles", Replace returns
                        // it unchanged, and the folder is copied onto itself.
                        string tempimage2 = Func.imgpath.Replace("SOLNOTRANewFiles", "SOLNOTRAFiles");
                        try
                        {
                            CopDirectionary(tempimage2, Func.imgpath);
                        }
                        catch
                        {

                        }
                    }

                    // tempimage is handled the other way round from image. A new one is seeded
                    // from the old location. An existing one is merged into imgpath and then
                    // emptied, and DeleteFile with false keeps the folder itself.
                    if (!Directory.Exists(Func.imagetemppath))
                    {
                        Directory.CreateDirectory(Func.imagetemppath);
                        string tempimagepath1 = Func.imagetemppath.Replace("SOLNOTRANewFiles", "SOLNOTRAFiles");
                        try
                        {
                            CopDirectionary(tempimagepath1, Func.imagetemppath);
                        }
                        catch
                        {

                        }
                    }
                    else
                    {
                        // The merge is flat: files from any depth of tempimage land directly in
                        // imgpath and replace same-named files there.
                        CopDirectionary(Func.imagetemppath, Func.imgpath);
                        DeleteFile(Func.imagetemppath, false);
                    }

                    // The settings database is named after the settings table. A SettingTablename
                    // of "Setting" gives temp\Setting.db.
                    string databasepath1 = Path.Combine(dzrexepath, "temp", Func.SettingTablename + ".db");          //database generate work path.

                    // Both calls use the same database file and pass Func.databasecfg by
                    // reference, so the second call sees whatever the first left in it; only the
                    // table name differs.
                    solnotra.Tool.XmlHelper4.CreatSetting(databasepath1, ref Func.databasecfg, Func.SettingTablename);     //Creat tablename database,generate sqlite tablename.

                    solnotra.Tool.XmlHelper4.CreatSetting(databasepath1, ref Func.databasecfg, Func.VCRestribute);       //Creat tablename database,generate sqlite tablename.


                    // Settings.cfg is removed only after the database has been created, and only
                    // in this branch.
                    string settingpath = Path.Combine(dzrexepath, "temp", "Settings.cfg");          // .cfg path.
                    if (File.Exists(settingpath))
                    {
                        File.Delete(settingpath);//Delete cfg
                    }
                }
                else   //更改目录
                {
                    // Here both image folders sit directly in Documentfilespath\SOLNOTRANewFiles,
                    // without a temp level.
                    Func.imagetemppath = Path.Combine(Documentfilespath, "SOLNOTRANewFiles", "tempimage");
                    Func.imgpath = Path.Combine(Documentfilespath, "SOLNOTRANewFiles", "image");

                    if (!Directory.Exists(Func.imgpath))
                    {
                        Directory.CreateDirectory(Func.imgpath);
                        // Unlike the temp layout, this path always contains SOLNOTRANewFiles, so
                        // the seed source is the sibling SOLNOTRAFiles folder.
                        // "E:\Docs\SOLNOTRANewFiles\image" is seeded from
                        // "E:\Docs\SOLNOTRAFiles\image".
                        string tempimage2 = Func.imgpath.Replace("SOLNOTRANewFiles", "SOLNOTRAFiles");
                        try
                        {
                            CopDirectionary(tempimage2, Func.imgpath);
                        }
                        catch
                        {

                        }
                    }

                    if (!Directory.Exists(Func.imagetemppath))
                    {
                        Directory.CreateDirectory(Func.imagetemppath);
                        string tempimagepath1 = Func.imagetemppath.Replace("SOLNOTRANewFiles", "SOLNOTRAFiles");
                        try
                        {
                            CopDirectionary(tempimagepath1, Func.imagetemppath);
                        }
                        catch
                        {

                        }
                    }
                    else
                    {
                        try
                        {
                            CopDirectionary(Func.imagetemppath, Func.imgpath);
                            DeleteFile(Func.imagetemppath, false);
                        }
                        catch
                        {

                        }
                    }

                    // The database moves with the data: in this branch it is created in
                    // Documentfilespath\SOLNOTRANewFiles, not in dzrexepath\temp.
                    string databasepath1 = Path.Combine(Documentfilespath, "SOLNOTRANewFiles", Func.SettingTablename + ".db");          //database generate work path.

                    solnotra.Tool.XmlHelper4.CreatSetting(databasepath1, ref Func.databasecfg, Func.SettingTablename);     //Creat tablename database,generate sqlite tablename.

                    solnotra.Tool.XmlHelper4.CreatSetting(databasepath1, ref Func.databasecfg, Func.VCRestribute);       //Creat tablename database,generate sqlite tablename.

                    // Images left in the old dzrexepath\temp layout are merged into the new
                    // imgpath, and the old folders are emptied. Both tempimage and image flow into
                    // imgpath.
                    string source1 = Path.Combine(dzrexepath, "temp", "tempimage");
                    if (Directory.Exists(source1))
                    {
                        CopDirectionary(source1, Func.imgpath);
                        DeleteFile(source1, false);
                    }

                    source1 = Path.Combine(dzrexepath, "temp", "image");
                    if (Directory.Exists(source1))
                    {
                        CopDirectionary(source1, Func.imgpath);
                        DeleteFile(source1, false);
                    }

                    // DeleteFile with false keeps temp\image, so this test normally holds, and the
                    // whole dzrexepath\temp folder is then emptied and removed. DelectDir keeps
                    // files whose names contain "ffmpeg". If any remain, the non-recursive
                    // Directory.Delete throws and the outer catch skips the tempfile step below.
                    if (Directory.Exists(source1))
                    {
                        source1 = Path.Combine(dzrexepath, "temp");
                        DelectDir(source1);//先删除该文件夹里面的文件，再删除该文件夹
                        Directory.Delete(source1);
                    }

                    // GetDirectoryName of imagetemppath is Documentfilespath\SOLNOTRANewFiles, so
                    // this targets the tempfile folder beside the image folders. The folder is
                    // emptied but kept, since DelectDir never removes its root.
                    source1 = Path.Combine(Path.GetDirectoryName(Func.imagetemppath), "tempfile");
                    if (Directory.Exists(source1))
                    {
                        DelectDir(source1);//先删除该文件夹里面的文件，再删除该文件夹
                    }
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   OperationTotalXml2:" + ee.Message);
                }
            }

        }

        /// <summary>
        /// Prepares the INSERT for the default row without running it. Through its ref parameters
        /// it reports whether the Run key holds the value and which assembly version was used.
        /// </summary>
        private static void ConstructSetting(ref string sql, string tabelname, ref SQLiteParameter[] parameters, ref bool autorunflag, ref string nowervison)
        {
            autorunflag = false;
            string autorunflagstr = "0";
            Microsoft.Win32.RegistryKey key = null;
            object value = null;
            // On a 64-bit system the Wow6432Node view of the Run key is read. A missing key leaves
            // value null and the flag false.
            if (Environment.Is64BitOperatingSystem)
            {
                // The key is opened read-only, which is enough for the GetValue call made here.
                key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Run", false);
                if (key != null)
                {
                    value = key.GetValue("电子人");
                }
            }
            else
            {
                key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", false);
                if (key != null)
                {
                    value = key.GetValue("电子人");
                }
            }

            // Any value under that name counts, whatever its data. Its presence alone sets the
            // flag to true and the stored text to "1".
            if (value != null)
            {
                autorunflag = true;
                autorunflagstr = "1";
            }

            nowervison = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // The 25 listed columns must stay in step with the 25 parameters below, in the same
            // order. IconVersion and RemberMyChoice are not set by this insert.
            sql = "Insert into '" + tabelname + "' (ID,UserName,Password,LastLoginTime,AutoRunFlag,AutoLoginFlag,HaveInstalled,Width,Height,Version,CompareVersion,UpdateFlag,Area,LoginMemid,LoginPhone,ShowNotice,OpenVoice,Token,TokenTime,Lat,Lng,ShootHideCurrent,LastVersion,ChatFont,ChatColor) VALUES (@ID1, @UserName1,@Password1,@LastLoginTime1,@AutoRunFlag1,@AutoLoginFlag1,@HaveInstalled1,@Width1,@Height1,@Version1,@CompareVersion1,@UpdateFlag1,@Area1,@LoginMemid1,@LoginPhone1,@ShowNotice1,@OpenVoice1,@Token1,@TokenTime1,@Lat1,@Lng1,@ShootHideCurrent1,@LastVersion1,@ChatFont1,@ChatColor1)";
            // ID "0" is the row that every where ID='0' update in this class targets.
            // HaveInstalled starts at "-1", a value SetHaveInstall never writes, since it stores
            // only "0" or "1". The size starts at 963 by 603.
            parameters = new SQLiteParameter[]
            {
                new SQLiteParameter("@ID1","0"), new SQLiteParameter("@UserName1",""),new SQLiteParameter("@Password1",""),new SQLiteParameter("@LastLoginTime1",""),new SQLiteParameter("@AutoRunFlag1",autorunflagstr),new SQLiteParameter("@AutoLoginFlag1","0"),new SQLiteParameter("@HaveInstalled1","-1")  ,
                    new SQLiteParameter("@Width1","963"),new SQLiteParameter("@Height1","603") ,new SQLiteParameter("@Version1",nowervison),new SQLiteParameter("@CompareVersion1",nowervison),new SQLiteParameter("@UpdateFlag1","4"),new SQLiteParameter("@Area1","重庆")
                    ,new SQLiteParameter("@LoginMemid1",""),new SQLiteParameter("@LoginPhone1",""),new SQLiteParameter("@ShowNotice1","1")   ,new SQLiteParameter("@OpenVoice1","1") ,new SQLiteParameter("@Token1","VOICE_TOKEN_PLACEHOLDER"),
                    new SQLiteParameter("@TokenTime1","2018-04-04"),new SQLiteParameter("@Lat1",""),new SQLiteParameter("@Lng1","") ,new SQLiteParameter("@ShootHideCurrent1","0")  ,new SQLiteParameter("@LastVersion1","1.1.1"),new SQLiteParameter("@ChatFont1","")    ,new SQLiteParameter("@ChatColor1","")            };
        }

        /// <summary>
        /// Writes version and registry-value rows into tabelname as one batch. The rows come from
        /// the file when it exists, which also rebuilds the dictionary, and from the dictionary
        /// otherwise.
        /// </summary>
        private static void InsertVCRestributeVersion(string tabelname, string filename, solnotra.Tool.databasetool databasetool, ref Dictionary<string, string> VCRestributeVersion1)
        {
            try
            {
                lock (m_Object)
                {
                    string ID1 = "123";
                    string sql = "Insert into " + tabelname + "(ID,Version,RegeditValue)VALUES(@ID1, @Version1,@RegeditValue1)";
                    SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@ID1", ID1), new SQLiteParameter("@Version1", ID1), new SQLiteParameter("@RegeditValue1", ID1) };

                    // The columns are named exactly like the SQL parameters and are filled in the
                    // order ID, Version, RegeditValue. databasetool.InsertMultipleData receives
                    // the sql, the parameters and these rows together.
                    DataSet ds1 = new DataSet();
                    ds1.Tables.Add(new DataTable());
                    ds1.Tables[0].Columns.Add("@ID1");
                    ds1.Tables[0].Columns.Add("@Version1");
                    ds1.Tables[0].Columns.Add("@RegeditValue1");

                    if (File.Exists(filename))
                    {
                        // When the file exists, the caller's dictionary is emptied first, so its
                        // previous entries, built-in defaults included, are replaced by the file's
                        // contents.
                        VCRestributeVersion1.Clear();
                        using (System.IO.StreamReader sr = new System.IO.StreamReader(filename))
                        {
                            string sline = null;
                            while ((sline = sr.ReadLine()) != null)
                            {
                                // Each line is split on commas. Fields 0 to 2 are ID, version and
                                // registry value, and any further fields are ignored. The line
                                // "3,1.0,abc" becomes the row (3, 1.0, abc) and maps "1.0" to
                                // "abc".
                                string[] aa1 = sline.Split(',');
                                // Lines with fewer than three fields, blank lines included, are
                                // skipped.
                                if (aa1.Length > 2)
                                {
                                    DataRow dr = ds1.Tables[0].NewRow();

                                    dr["@ID1"] = aa1[0];
                                    dr["@Version1"] = aa1[1];
                                    dr["@RegeditValue1"] = aa1[2];
                                    ds1.Tables[0].Rows.Add(dr);

                                    // A version seen again is still written to the table, but the
                                    // dictionary keeps the value from the first line that had it.
                                    if (!VCRestributeVersion1.ContainsKey(aa1[1]))
                                    {
                                        VCRestributeVersion1.Add(aa1[1], aa1[2]);//注册表对应key值，用于卸载时删除注册表信息
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without the file, rows are numbered 0, 1, 2 and so on, in the order the
                        // dictionary enumerates its keys.
                        int varid = 0;

                        foreach (string key in VCRestributeVersion1.Keys)
                        {
                            DataRow dr = ds1.Tables[0].NewRow();

                            dr["@ID1"] = varid.ToString();
                            dr["@Version1"] = key;
                            dr["@RegeditValue1"] = VCRestributeVersion1[key];
                            ds1.Tables[0].Rows.Add(dr);

                            varid++;
                        }
                    }

                    // Errors come back as a string rather than as an exception; a null or empty
                    // result counts as success.
                    string error1 = databasetool.InsertMultipleData(sql, parameters, ds1);
                    if (!string.IsNullOrEmpty(error1) && Func.LogErrorWrite)
                    {
                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ImsertVCRestributeVersion:" + error1);
                    }
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "  ImsertVCRestributeVersion" + ee.Message);
                }
            }
        }

        /// <summary>
        /// 获取VC运行库版本及对应的注册表值
        /// </summary>
        /// <param name="tabelname"></param>
        /// <param name="database"></param>
        /// <param name="filename"></param>
        /// <param name="VCRestributeVersion1"></param>
        public static void GetVCRestributeVersion(string tabelname, solnotra.Tool.databasetool database, string filename, ref Dictionary<string, string> VCRestributeVersion1)
        {
            // A fresh dictionary replaces the caller's at once, so when the query fails the caller
            // is left with an empty one. This method has no catch of its own, so exceptions from
            // its database calls reach the caller.
            VCRestributeVersion1 = new Dictionary<string, string>();
            string sql = "select *from " + tabelname;
            DataTable dt1 = new DataTable();
            string result = database.ExecuteQuery(sql, null, out dt1);
            if (!string.IsNullOrEmpty(result))
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetVCRestributeVersion:" + result);
                }
            }
            else
            {
                // These seven version and value pairs are what gets written when filename does not
                // exist. When it does exist, InsertVCRestributeVersion replaces them with the
                // file's lines.
                VCRestributeVersion1.Add("14.0.23026", "{A2563E55-3BEC-3828-8D67-E5E8B9E8B675}");
                VCRestributeVersion1.Add("14.10.20058", "{C6CDA568-CD91-3CA0-9EDE-DAD98A13D6E1}");
                VCRestributeVersion1.Add("14.26.28720", "{31C9EB3A-5F0C-49E7-8E6C-D404E48F433D}");
                VCRestributeVersion1.Add("14.27.29016", "{E2C131AD-D30F-4D67-ACE9-B3D485E84DA8}");
                VCRestributeVersion1.Add("14.28.29301", "{D93BFF14-9D9E-4765-9FC8-FC723FDC4FDE}");
                VCRestributeVersion1.Add("14.27.29112", "{42163859-095F-469B-A0B0-7748500570D1}");
                VCRestributeVersion1.Add("14.28.29325", "{EE2E15BB-54C8-4DB0-B1F3-026E3C166991}");


                // Existing rows are deleted on every successful call, so the table is rebuilt each
                // time rather than merged.
                if (dt1.Rows.Count > 0)
                {
                    sql = "delete from " + tabelname;
                    result = database.ExecuteNonQuery(sql, null);
                    if (!string.IsNullOrEmpty(result) && Func.LogErrorWrite)
                    {
                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetVCRestributeVersion:" + result);
                    }
                }

                // Runs even when the delete reported an error; that error is only logged.
                InsertVCRestributeVersion(tabelname, filename, database, ref VCRestributeVersion1);
            }
        }

        /// <summary>
        /// Data holder. Its constructor fills the id, name, chat text and message id, and every
        /// other field keeps its initializer, so ChatCache stays null until it is assigned.
        /// </summary>
        public class CommonlyCompany
        {
            public string pubActId = "";
            public string pubActName = "";

            public bool FullAmount = true;
            public string Msgid = "";
            public string chatcontent = "";
            public Dictionary<string, string> ChatCache = null;//会话缓存

            public bool RefreshFinished = false;

            public CommonlyCompany(string pubActId1, string name1, string chatcontent1, string chattime1, string FullAmont1)
            {
                pubActId = pubActId1;
                pubActName = name1;
                chatcontent = chatcontent1;
                // The chattime1 argument is stored in Msgid.
                Msgid = chattime1;
                // Only the exact string "0" clears FullAmount; null, empty or any other value
                // leaves it true.
                if (FullAmont1 == "0")
                {
                    FullAmount = false;
                }
            }
        }

        public class CommonlyFriend
        {
            public string id;
            public string name;
            public string chatcontent;

            public string Msgid;
            public string addfriendmsgid = "";

            public bool IsSpecial;
            public bool NotDisturb;
            public bool IsDepartment;
            public bool IsQun;
            public bool istemp;

            public string ChatCache;//添加

            public string atsender;
            public string atsendername = "";
            public string atchatcontent = "";

            public string AtItem = "";//是否未被at，为1表示谁at了他，为2表示有人@了全体
            public string ChatTopTime = "";
            public Dictionary<string, string> ListAtItemCache;//会话缓存

            /// <summary>
            /// Copies each field listed but not ChatCache or ListAtItemCache, so a copy starts with
            /// both caches null and shares no dictionary with its source.
            /// </summary>
            public CommonlyFriend(CommonlyFriend tt)
            {
                id = tt.id;
                name = tt.name;
                chatcontent = tt.chatcontent;
                Msgid = tt.Msgid;
                addfriendmsgid = tt.addfriendmsgid;
                IsSpecial = tt.IsSpecial;
                NotDisturb = tt.NotDisturb;
                IsDepartment = tt.IsDepartment;
                IsQun = tt.IsQun;
                istemp = tt.istemp;
                ChatTopTime = tt.ChatTopTime;
                AtItem = tt.AtItem;
                atsendername = tt.atsendername;
                atchatcontent = tt.atchatcontent;
                atsender = tt.atsender;
            }

            /// <summary>
            /// Msgid comes from messagemsgid1 and addfriendmsgid from addmsgid1. AtItem and the
            /// at-sender fields keep their initial values, with atsender left null.
            /// </summary>
            public CommonlyFriend(string pubActId1, string name1, string chatcontent1, string chattime1, bool IsSpecial1, bool NotDisturb1, bool IsDepartment1, bool IsQun1, string addmsgid1, string messagemsgid1, string ChatTopTime1)
            {
                id = pubActId1;
                name = name1;
                chatcontent = chatcontent1;
                IsSpecial = IsSpecial1;
                NotDisturb = NotDisturb1;
                IsDepartment = IsDepartment1;
                IsQun = IsQun1;
                addfriendmsgid = addmsgid1;
                Msgid = messagemsgid1;
                ChatTopTime = ChatTopTime1;
            }


            /// <summary>
            /// Sets only id, name, chat text and Msgid, which takes chattime1; the flags stay false
            /// and atsender stays null.
            /// </summary>
            public CommonlyFriend(string pubActId1, string name1, string chatcontent1, string chattime1)
            {
                id = pubActId1;
                name = name1;
                chatcontent = chatcontent1;
                Msgid = chattime1;
                AtItem = "";
            }

        }

        public class Commonly
        {
            public string chatcontent;
            public string chattime;

            public bool IsSpecial;
            public bool NotDisturb;
            public bool IsDepartment;
            public bool IsQun;
            public bool istemp;
            public string pubActId = "";
            public string name = "";
            public string addfriendmsgid = "";
            public string messagemsgid = "";
            public string ChatTopTime = "";
            public int QueryCout;
            public Dictionary<string, string> ChatCache;//会话缓存
            public Dictionary<string, string> ListAtItemCache;//会话缓存

            public bool RefreshFinished = false;

            //是否全部缓存在本地WCF服务端sqlite数据库中
            public bool FullAmount = true;

            public string AtItem = "";//是否未被at，为1表示谁at了他，为2表示有人@了全体

            public string atsendername = "";
            public string atchatcontent = "";
            public string atsender = "";
            public Commonly(string pubActId1, string name1, string chatcontent1, string chattime1, string FullAmont1)
            {
                pubActId = pubActId1;
                name = name1;
                chatcontent = chatcontent1;
                chattime = chattime1;
                AtItem = "";
                // Same rule as in CommonlyCompany: only "0" makes FullAmount false.
                if (FullAmont1 == "0")
                {
                    FullAmount = false;
                }
            }

            /// <summary>
            /// The copy leaves out FullAmount, RefreshFinished, QueryCout, both caches and the
            /// three at-sender fields. In the copy FullAmount is therefore true and RefreshFinished
            /// false, whatever the source holds.
            /// </summary>
            public Commonly(Commonly tt)
            {
                pubActId = tt.pubActId;
                name = tt.name;
                chatcontent = tt.chatcontent;
                chattime = tt.chattime;
                IsSpecial = tt.IsSpecial;
                NotDisturb = tt.NotDisturb;
                IsDepartment = tt.IsDepartment;
                IsQun = tt.IsQun;
                addfriendmsgid = tt.addfriendmsgid;
                messagemsgid = tt.messagemsgid;
                istemp = tt.istemp;
                ChatTopTime = tt.ChatTopTime;
                AtItem = tt.AtItem;
            }

            /// <summary>
            /// Keeps chattime1 in chattime and messagemsgid1 in messagemsgid; FullAmount keeps its
            /// default of true.
            /// </summary>
            public Commonly(string pubActId1, string name1, string chatcontent1, string chattime1, bool IsSpecial1, bool NotDisturb1, bool IsDepartment1, bool IsQun1, string addmsgid1, string messagemsgid1, string ChatTopTime1)
            {
                pubActId = pubActId1;
                name = name1;
                chatcontent = chatcontent1;
                chattime = chattime1;
                IsSpecial = IsSpecial1;
                NotDisturb = NotDisturb1;
                IsDepartment = IsDepartment1;
                IsQun = IsQun1;
                addfriendmsgid = addmsgid1;
                messagemsgid = messagemsgid1;
                ChatTopTime = ChatTopTime1;
            }
        }

        /// <summary>
        /// 我加入的企业
        /// </summary>
        public class MyCommpany
        {
            public string pubActId = "";
            public string name = "";
            //模块信息
            public List<Func.ModuleResult> Module;
            public bool EnabledGuanliyuan;
            public bool EnableYuanCheng;
            public int state;

            public string FirstShortCode = "";
            public MyCommpany(string pubActId1, string name1, List<Func.ModuleResult> Module1, bool enableguanliyuan1, bool EnableYuanCheng1, string FirstShortCode1)
            {
                FirstShortCode = FirstShortCode1;
                pubActId = pubActId1;
                name = name1;
                EnabledGuanliyuan = enableguanliyuan1;
                EnableYuanCheng = EnableYuanCheng1;
                // Module stays null for a null or empty Module1. Otherwise it is a new list with
                // the same elements, so adding to or removing from Module1 later does not change
                // it. state is not set here and starts at 0.
                if (Module1 != null && Module1.Count > 0)
                {
                    Module = new List<Func.ModuleResult>();
                    for (int i = 0; i < Module1.Count; i++)
                    {
                        Module.Add(Module1[i]);
                    }
                }
            }
        }

        /// <summary>
        /// 我的好友
        /// </summary>
        public class MyFriend
        {
            public string MemId = "";
            public string NickName = "";
            public string NoteName = "";
            public string special = "0";
            public MyFriend(string MemId1, string Nickname1, string NoteName1, bool special1)
            {
                MemId = MemId1;
                NickName = Nickname1;
                NoteName = NoteName1;
                // special is kept as the text "1" or "0" rather than as a bool.
                if (special1)
                {
                    special = "1";
                }
                else
                {
                    special = "0";
                }
            }

            public MyFriend()
            {

            }
        }
        /// <summary>
        /// 自动登录及本地设置参数
        /// </summary>
        public class AutoLoginPara
        {
            public string AutoLoginFlag = "";
            public bool AutoRunFlag = false;
            public string username = "";
            public string password = "";
            public string LastLoginTime = "";
            public bool GetVersion = false;
            public int QueryAreaCout = 0;
            public bool openvoice = false;
            public bool ShootHide = false;
            /// <summary>
            /// Widh and Height default to 900 by 600, the same fallbacks GetAutoLoginFlag uses when
            /// the stored size is missing or is not a number.
            /// </summary>
            public int Widh = 900;
            public int Height = 600;
            public string UpdateFlag = "-1";
            public string CurrentVersion = "";
            public string latestversion = "";
            public string CompareVersion = "";
            public string Area = "";
            public bool shownotice = true;
            public string Voicetoken = "";
            public string VoiceTokenGeneratetime = "";
            /// <summary>
            /// Lat and Lng keep -1 unless assigned elsewhere; the constructor does not set them.
            /// </summary>
            public double Lat = -1;//logitude
            public double Lng = -1;
            public string LastVersion = "";
            public string ChatFont = "";
            public string ChatColor = "";
            public string IconVersion = "";
            /// <summary>
            /// Width comes before height in the parameter list, and latestversion comes before
            /// CompareVersion and CurrentVersion. GetAutoLoginFlag passes the stored Version as
            /// latestversion.
            /// </summary>
            public AutoLoginPara(string AutoLoginFlag1, bool AutoRunFlag1, string username1, string password1, string LastLoginTime1, int width1, int Height1, string UpdateFlag1, string latestversion1, string CompareVersion1, string CurrentVersion1, string Area1, string shownotice1, string voicetoken1, string voicetokengeneratetime1, string openvoice1, string ShootHide1, string LastVersion1, string ChatFont1, string ChatColor1,string IconVersion1)
            {
                AutoLoginFlag = AutoLoginFlag1;
                AutoRunFlag = AutoRunFlag1;
                username = username1;
                password = password1;
                LastLoginTime = LastLoginTime1;
                Height = Height1;
                Widh = width1;
                UpdateFlag = UpdateFlag1;
                latestversion = latestversion1;
                CompareVersion = CompareVersion1;
                CurrentVersion = CurrentVersion1;
                Area = Area1;
                // shownotice, openvoice and ShootHide are true only for the exact string "1"; "0",
                // empty or null give false.
                if (shownotice1 == "1")
                {
                    shownotice = true;
                }
                else
                {
                    shownotice = false;
                }
                if (openvoice1 == "1")
                {
                    openvoice = true;
                }
                else
                {
                    openvoice = false;
                }

                if (ShootHide1 == "1")
                {
                    ShootHide = true;
                }
                else
                {
                    ShootHide = false;
                }

                Voicetoken = voicetoken1;
                VoiceTokenGeneratetime = voicetokengeneratetime1;
                LastVersion = LastVersion1;
                ChatFont = ChatFont1;
                ChatColor = ChatColor1;

                IconVersion = IconVersion1;
            }

            /// <summary>
            /// Leaves every field at its initializer, such as UpdateFlag "-1" and shownotice true.
            /// </summary>
            public AutoLoginPara()
            {

            }
        }

        /// <summary>
        /// 获取自动登录及本地设置参数
        /// </summary>
        /// <param name="tabelname"></param>
        /// <param name="database"></param>
        /// <param name="AutoLoginPara1"></param>
        /// <param name="updateautologin"></param>
        public static void GetAutoLoginFlag(string tabelname, solnotra.Tool.databasetool database, ref XmlHelper.AutoLoginPara AutoLoginPara1, ref bool updateautologin)
        {
            // Any exception, such as an unparseable LastLoginTime or a column missing from the
            // table, ends the call with only a log entry and leaves AutoLoginPara1 as it was
            // passed in.
            try
            {
                string sql = "select *from " + tabelname;
                // updateautologin is reset first, so it ends true only when this call reads a
                // stored flag of "2".
                updateautologin = false;
                DataTable dt1 = new DataTable();
                string result = database.ExecuteQuery(sql, null, out dt1);
                if (!string.IsNullOrEmpty(result))
                {
                    if (Func.LogErrorWrite)
                    {
                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetAutoLoginFlag:" + result);
                    }
                }
                else
                {
                    // An empty table gets its default row inserted. dt1 was read before the insert
                    // and stays empty, so the block below is skipped and the caller gets the
                    // literal defaults; the stored row is read on the next call.
                    if (dt1.Rows.Count == 0)
                    {
                        SQLiteParameter[] parameters = null;
                        bool autorunflag = false;
                        string nowverison = "";
                        ConstructSetting(ref sql, tabelname, ref parameters, ref autorunflag, ref nowverison);
                        result = database.ExecuteNonQuery(sql, parameters);
                        if (!string.IsNullOrEmpty(result) && Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetAutoLoginFlag:" + result);
                        }
                        // Uses width 963, height 603, UpdateFlag "4" and the assembly version for
                        // all three version fields.
                        AutoLoginPara1 = new AutoLoginPara("0", autorunflag, "", "", "", 963, 603, "4", nowverison, nowverison, nowverison, "重庆", "1", "VOICE_TOKEN_PLACEHOLDER", "", "1", "1", "1.1.1", "", "","2");
                    }

                    {
                        // Only the first row is read; any further rows are ignored.
                        if (dt1.Rows.Count > 0)
                        {
                            var AutoLoginFlag = dt1.Rows[0]["AutoLoginFlag"].ToString();
                            var Height = dt1.Rows[0]["Height"].ToString();
                            var Widh = dt1.Rows[0]["Width"].ToString();
                            var Version = dt1.Rows[0]["Version"].ToString();
                            var UpdateFlag = dt1.Rows[0]["UpdateFlag"].ToString();
                            var CompareVersion = dt1.Rows[0]["CompareVersion"].ToString();
                            var ShowNotice = dt1.Rows[0]["ShowNotice"].ToString();
                            var area = dt1.Rows[0]["Area"].ToString();
                            var openvoice = dt1.Rows[0]["OpenVoice"].ToString();
                            var autorunflag = dt1.Rows[0]["AutoRunFlag"].ToString();
                            // Of the values that do not enable auto-login, only "2" raises
                            // updateautologin. UpdateAutoLogin is what switches the stored flag
                            // between "1" and "2".
                            if (string.IsNullOrEmpty(AutoLoginFlag) || AutoLoginFlag == "0" || AutoLoginFlag == "2")
                            {
                                if (AutoLoginFlag == "2")
                                {
                                    updateautologin = true;
                                }
                            }

                            bool autorunflag1 = true;
                            string username11 = "";
                            string password11 = "";
                            // AutoRunFlag is false only for empty or "0"; any other stored text
                            // counts as true.
                            if (string.IsNullOrEmpty(autorunflag) || autorunflag == "0")
                            {
                                autorunflag1 = false;
                            }
                            var lastlogintime = dt1.Rows[0]["LastLoginTime"].ToString();
                            // Saved credentials are returned only when the flag is exactly "1" and
                            // the last login is at most 15 days old. A login saved 10 days ago
                            // gives TotalDays of about 10 and loads them. One saved 16 days ago
                            // leaves both empty, though the flag itself is still passed on.
                            if (AutoLoginFlag == "1")
                            {
                                if (!string.IsNullOrEmpty(lastlogintime))
                                {
                                    // Convert.ToDateTime uses the current culture, and it parses
                                    // the "yyyy-MM-dd" text that SetAutoLoginFlag stores. A value
                                    // it cannot parse throws and ends the whole call through the
                                    // outer catch.
                                    DateTime dt11 = Convert.ToDateTime(lastlogintime);
                                    if (DateTime.Now.Subtract(dt11).TotalDays <= 15)
                                    {
                                        username11 = dt1.Rows[0]["UserName"].ToString();
                                        password11 = dt1.Rows[0]["Password"].ToString();
                                        if (!string.IsNullOrEmpty(password11))
                                        {
                                            // The password is decrypted with
                                            // Tool.MD5.DecryptString and the same key literal that
                                            // SetAutoLoginFlag encrypts with. The two literals
                                            // must stay equal for saved passwords to read back.
                                            Tool.MD5 tempmd51 = new Tool.MD5();
                                            string passkey1 = "PASSKEY_PLACEHOLDER";
                                            password11 = tempmd51.DecryptString(password11, passkey1);
                                        }
                                    }
                                }
                            }

                            // Unparseable sizes fall back to 900 wide by 600 high, while zero or
                            // negative numbers parse and pass unchanged. A Height of "abc" becomes
                            // 600; a Width of "-5" stays -5.
                            int aa1 = 900;
                            int aa2 = 600;

                            if (!string.IsNullOrEmpty(Height))
                            {
                                try
                                {
                                    aa2 = Convert.ToInt32(Height);
                                }
                                catch
                                {
                                    aa2 = 600;
                                }
                            }

                            if (!string.IsNullOrEmpty(Widh))
                            {
                                try
                                {
                                    aa1 = Convert.ToInt32(Widh);
                                }
                                catch
                                {
                                    aa1 = 900;
                                }
                            }


                            string voicetoken = dt1.Rows[0]["Token"].ToString();
                            string tokentime = dt1.Rows[0]["TokenTime"].ToString();
                            string shoothideflag = dt1.Rows[0]["ShootHideCurrent"].ToString();
                            // CurrentVersion is carried over from the AutoLoginPara1 passed in,
                            // not read from the table. The caller must therefore pass a non-null
                            // instance, or the call ends in the outer catch.
                            string CurrentVersion = AutoLoginPara1.CurrentVersion;
                            string LastVersion = dt1.Rows[0]["LastVersion"].ToString();

                            string ChatFont = dt1.Rows[0]["ChatFont"].ToString();
                            string ChatColor = dt1.Rows[0]["ChatColor"].ToString();

                            string IconVersion = "";
                            // IconVersion is read only when the column exists; otherwise it stays
                            // empty.
                            if(dt1.Columns.Contains("IconVersion"))
                            {
                                IconVersion = dt1.Rows[0]["IconVersion"].ToString();
                            }

                            // Arguments follow the constructor's order: width aa1 before height
                            // aa2, then UpdateFlag, the stored Version as latestversion,
                            // CompareVersion and the carried-over CurrentVersion.
                            AutoLoginPara1 = new AutoLoginPara(AutoLoginFlag, autorunflag1, username11, password11, lastlogintime, aa1, aa2, UpdateFlag, Version, CompareVersion, CurrentVersion, area, ShowNotice, voicetoken, tokentime, openvoice, shoothideflag, LastVersion, ChatFont, ChatColor,IconVersion);
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetAutoLoginFlag:" + ee.Message);
                }
            }
        }

        /// <summary>
        /// 设置登录信息
        /// </summary>
        /// <param name="tabelname"></param>
        /// <param name="database"></param>
        /// <param name="AutoLoginPara1"></param>
        public static void SetAutoLoginFlag(string tabelname, solnotra.Tool.databasetool database, XmlHelper.AutoLoginPara AutoLoginPara1, string nowversion)
        {
            try
            {
                string sql = "";
                SQLiteParameter[] parameters = null;
                // The login date is saved as "yyyy-MM-dd" so that GetAutoLoginFlag can parse it
                // for its 15-day check.
                string nowlogintime = DateTime.Now.ToString("yyyy-MM-dd");

                // Both "1" and "2" save the credentials and store the flag as "1", so a toggled
                // "2" returns to "1" here.
                if (AutoLoginPara1.AutoLoginFlag == "1" || AutoLoginPara1.AutoLoginFlag == "2")
                {
                    Tool.MD5 tempmd51 = new Tool.MD5();
                    string passkey1 = "PASSKEY_PLACEHOLDER";
                    // Encrypted with the key literal that GetAutoLoginFlag decrypts with; the user
                    // name is stored as plain text.
                    string passwordencry = tempmd51.EncryptString(AutoLoginPara1.password, passkey1);

                    sql = "update " + tabelname + " set AutoLoginFlag='1',UserName=@UserName,Password=@Password,LastLoginTime=@LastLoginTime,LastVersion=@LastVersion where ID='0'";
                    parameters = new SQLiteParameter[] { new SQLiteParameter("@UserName", AutoLoginPara1.username ?? ""), new SQLiteParameter("@Password", passwordencry ?? ""), new SQLiteParameter("@LastLoginTime", nowlogintime), new SQLiteParameter("@LastVersion", nowversion ?? "") };
                }
                else
                {
                    // Any other flag clears the saved name, password and login date. LastVersion
                    // is set to nowversion on both paths.
                    sql = "update " + tabelname + " set AutoLoginFlag='0',UserName='',Password='',LastLoginTime='',LastVersion=@LastVersion where ID='0'";
                    parameters = new SQLiteParameter[] { new SQLiteParameter("@LastVersion", nowversion ?? "") };
                }

                string error1 = database.ExecuteNonQuery(sql, parameters);
                if (!string.IsNullOrEmpty(error1) && Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SetAutoLoginFlag:" + error1);
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SetAutoLoginFlag:" + ee.Message);
                }
            }
        }


        public static void SetCreatShortCut(string tabelname, solnotra.Tool.databasetool database, string IconVersion)
        {
            try
            {
                // Writes only IconVersion of the row with ID '0'. A null value is stored as an
                // empty string, which GetAutoLoginFlag reads back as empty.
                string sql = "update " + tabelname + " set IconVersion=@IconVersion where ID='0'";
                SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@IconVersion", IconVersion ?? "") };

                string error1 = database.ExecuteNonQuery(sql, parameters);
                if (!string.IsNullOrEmpty(error1) && Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SetCreatShortCut:" + error1);
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SetCreatShortCut:" + ee.Message);
                }
            }
        }

        /// <summary>
        /// 设置自动登录标志
        /// </summary>
        /// <param name="tabelname"></param>
        /// <param name="database"></param>
        /// <param name="AutoLoginFlag"></param>
        public static void SetAutoLoginFlag2(string tabelname, solnotra.Tool.databasetool database, string AutoLoginFlag)
        {
            try
            {
                string sql = "";
                SQLiteParameter[] parameters = null;
                // For values other than "1", the flag is written as given, with null becoming an
                // empty string.
                if (AutoLoginFlag != "1")
                {
                    sql = "update " + tabelname + " set AutoLoginFlag=@AutoLoginFlag where ID='0'";
                    parameters = new SQLiteParameter[] { new SQLiteParameter("@AutoLoginFlag", AutoLoginFlag ?? "") };
                }

                string error1 = database.ExecuteNonQuery(sql, parameters);
                if (!string.IsNullOrEmpty(error1) && Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SetAutoLoginFlag:" + error1);
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SetAutoLoginFlag:" + ee.Message);
                }
            }
        }
        /// <summary>
        /// 设置是否显示通知
        /// </summary>
        /// <param name="tabelname"></param>
        /// <param name="database"></param>
        /// <param name="shownotice"></param>
        public static void SetShowNotice(string tabelname, solnotra.Tool.databasetool database, string shownotice)
        {
            try
            {
                // The value is stored as given. GetAutoLoginFlag turns only "1" into shownotice
                // true, so any other text hides notices.
                string sql = "update " + tabelname + " set ShowNotice=@ShowNotice where ID='0'";
                SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@ShowNotice", shownotice ?? "") };
                string error1 = database.ExecuteNonQuery(sql, parameters);
                if (!string.IsNullOrEmpty(error1) && Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SetShowNotice:" + error1);
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SetShowNotice:" + ee.Message);
                }
            }
        }


        public static void SetShowShootHideCurrent(string tabelname, solnotra.Tool.databasetool database, bool shownotice)
        {
            try
            {
                // The bool becomes "1" or "0". Since only these two literals are possible, they go
                // into the SQL text directly instead of as a parameter; GetAutoLoginFlag reads
                // only "1" as ShootHide true.
                string showflag1 = "1";
                if (!shownotice)
                {
                    showflag1 = "0";
                }

                string sql = "update " + tabelname + " set ShootHideCurrent='" + showflag1 + "' where ID='0'";
                string error1 = database.ExecuteNonQuery(sql, null);
                if (!string.IsNullOrEmpty(error1) && Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SetShowShootHideCurrent:" + error1);
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SetShowShootHideCurrent:" + ee.Message);
                }
            }
        }

        /// <summary>
        /// 设置是否开启语音
        /// </summary>
        /// <param name="tabelname"></param>
        /// <param name="database"></param>
        /// <param name="openvoice"></param>
        public static void SetOpenVoice(string tabelname, solnotra.Tool.databasetool database, string openvoice)
        {
            try
            {
                // As with ShowNotice, only a stored "1" turns voice on when GetAutoLoginFlag reads
                // the row back.
                string sql = "update " + tabelname + " set OpenVoice=@OpenVoice where ID='0'";
                SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@OpenVoice", openvoice ?? "") };
                string error1 = database.ExecuteNonQuery(sql, parameters);
                if (!string.IsNullOrEmpty(error1) && Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SetOpenVoice:" + error1);
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SetOpenVoice:" + ee.Message);
                }
            }
        }

        /// <summary>
        /// 记录百度语音合成的token及生成的日期
        /// </summary>
        /// <param name="tabelname"></param>
        /// <param name="database"></param>
        /// <param name="token"></param>
        /// <param name="tokentime"></param>
        public static void SetVoiceToken(string tabelname, solnotra.Tool.databasetool database, string token, string tokentime)
        {
            try
            {
                // Token and TokenTime are written in one statement, so both change together; null
                // values are stored as empty strings.
                string sql = "update " + tabelname + " set Token=@Token,TokenTime=@TokenTime where ID='0'";
                SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@Token", token ?? ""), new SQLiteParameter("@TokenTime", tokentime ?? "") };
                string error1 = database.ExecuteNonQuery(sql, parameters);
                if (!string.IsNullOrEmpty(error1) && Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SetVoiceToken:" + error1);
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SetVoiceToken:" + ee.Message);
                }
            }
        }
        /// <summary>
        /// 清除登录信息
        /// </summary>
        /// <param name="tabelname"></param>
        /// <param name="database"></param>
        public static void ClearLoginAccountInfo(string tabelname, solnotra.Tool.databasetool database)
        {
            try
            {
                // Blanks the comma-separated lists that SetHaveLogin builds and DeleteLogin trims.
                string sql = "update " + tabelname + " set LoginMemid='',LoginPhone='' where ID='0'";
                string error1 = database.ExecuteNonQuery(sql, null);
                if (!string.IsNullOrEmpty(error1) && Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ClearLoginAccountInfo:" + error1);
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ClearLoginAccountInfo:" + ee.Message);
                }
            }
        }

        /// <summary>
        /// 获取待更新文件项
        /// </summary>
        /// <param name="path"></param>
        /// <param name="subitem"></param>
        /// <param name="version"></param>
        public static void GetUpdatePara(string path, ref string[] subitem, ref string version)
        {
            try
            {
                XmlDocument xd = new XmlDocument();
                // With no resolver, the loader does not fetch external DTDs or entities that the
                // file refers to.
                xd.XmlResolver = null;
                xd.Load(path);

                // Only the first Application/Node element is read. When there is none, the cast
                // yields null, GetAttribute throws, and version and subitem keep their old values.
                XmlNode xn = xd.SelectSingleNode("Application/Node");
                // GetAttribute returns an empty string for an absent attribute, so version can
                // become "" without any error.
                version = ((XmlElement)xn).GetAttribute("Version");
                string updateitem = ((XmlElement)xn).GetAttribute("UpdateItem");
                string startup = ((XmlElement)xn).GetAttribute("StartUp");
                // subitem is replaced only when UpdateItem is non-empty. "a.dll;b.exe" gives two
                // items, while "a.dll;" gives "a.dll" and an empty last item.
                if (!string.IsNullOrEmpty(updateitem))
                {
                    subitem = updateitem.Split(';');
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetUpdatePara:" + ee.Message);
                }
            }
        }

        /// <summary>
        /// 获取本地保存的登陆信息(Memid，phonenum)
        /// </summary>
        /// <param name="tabelname"></param>
        /// <param name="database"></param>
        /// <param name="memid"></param>
        /// <param name="phonenum"></param>
        public static void GetHaveLogin(string tabelname, solnotra.Tool.databasetool database, ref string memid, ref string phonenum)
        {
            try
            {
                // memid and phonenum receive the stored comma-separated lists as they are, such as
                // "a,b,c". On an error or an empty table, both keep their incoming values.
                string sql = "select *from " + tabelname;
                DataTable dt1 = new DataTable();
                string result = database.ExecuteQuery(sql, null, out dt1);
                if (!string.IsNullOrEmpty(result))
                {
                    if (Func.LogErrorWrite)
                    {
                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SetUpdateFlag:" + result);
                    }
                }
                else
                {
                    if (dt1.Rows.Count > 0)
                    {
                        memid = dt1.Rows[0]["LoginMemid"].ToString();
                        phonenum = dt1.Rows[0]["LoginPhone"].ToString();
                    }
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetHaveLogin:" + ee.Message);
                }
            }
        }
        public static string GetRemberMyChoiceFlag(string tableName, solnotra.Tool.databasetool databasetool1, ref string rembermychoice)
        {
            // Returns the query's error text, which is empty on success. rembermychoice is set to
            // "0" on a failed query, an empty table or an empty stored value.
            string result = "";
            try
            {
                string tempsql = "select *from " + tableName;
                DataTable dt1 = new DataTable();
                result = databasetool1.ExecuteQuery(tempsql, null, out dt1);
                if (string.IsNullOrEmpty(result))
                {
                    if (dt1.Rows.Count > 0)
                    {
                        // A table without a RemberMyChoice column makes this indexer throw. The
                        // catch then returns the empty result, and rembermychoice keeps its
                        // incoming value.
                        rembermychoice = dt1.Rows[0]["RemberMyChoice"].ToString();
                        if (string.IsNullOrEmpty(rembermychoice))
                        {
                            rembermychoice = "0";
                        }
                        return result;
                    }
                    else
                    {
                        rembermychoice = "0";
                        return result;
                    }
                }
                else
                {
                    rembermychoice = "0";
                    return result;
                }
            }
            catch (Exception)
            {
                return result;
            }
        }
        public static string SetRemberMyChoiceFlag(string tableName, solnotra.Tool.databasetool databasetool1, string rembermychoice)
        {
            string result = "";
            try
            {
                string tempsql = "select *from " + tableName;
                DataTable dt1 = new DataTable();
                result = databasetool1.ExecuteQuery(tempsql, null, out dt1);
                // An existing row is updated; an empty table, or a failed first query, leads to an
                // insert instead.
                if (string.IsNullOrEmpty(result) && dt1.Rows.Count > 0)
                {
                    // The UPDATE has no WHERE clause, so every row of the table gets the value.
                    string sql = "UPDATE " + tableName + " SET RemberMyChoice = @RemberMyChoice";
                    SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@RemberMyChoice", rembermychoice ?? "") };
                    result = databasetool1.ExecuteQuery(sql, parameters, out dt1);
                }
                else
                {
                    string sql = "Insert into " + tableName + "(RemberMyChoice)VALUES(1)";
                    result = databasetool1.ExecuteQuery(sql, null, out dt1);
                }
            }
            catch (Exception)
            {
                // On an exception, the text from the last completed query is returned, not the
                // exception message.
                return result;
            }
            return result;
        }
        /// <summary>
        /// 设置 更新信息
        /// </summary>
        /// <param name="tabelname"></param>
        /// <param name="database"></param>
        /// <param name="CompareVersion"></param>
        /// <param name="updateflag"></param>
        public static void SetUpdateFlag(string tabelname, solnotra.Tool.databasetool database, string CompareVersion, string updateflag)
        {
            try
            {
                // CompareVersion and UpdateFlag are set together, with null stored as empty.
                // GetAutoLoginFlag hands both back unchanged.
                string sql = "update " + tabelname + " Set CompareVersion=@CompareVersion,UpdateFlag=@UpdateFlag where ID='0'";
                SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@CompareVersion", CompareVersion ?? ""), new SQLiteParameter("@UpdateFlag", updateflag ?? "") };

                string error1 = database.ExecuteNonQuery(sql, parameters);
                if (!string.IsNullOrEmpty(error1) && Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SetUpdateFlag:" + error1);
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SetUpdateFlag:" + ee.Message);
                }
            }
        }
        /// <summary>
        /// 设置开机自启动标志
        /// </summary>
        /// <param name="tabelname"></param>
        /// <param name="database"></param>
        /// <param name="autorunflag"></param>
        public static void SetAutoRunFlag(string tabelname, solnotra.Tool.databasetool database, bool autorunflag)
        {
            // Only the flag in the table changes; the Run registry value that ConstructSetting
            // checks is not touched here. GetAutoLoginFlag reads any value other than empty or "0"
            // as on.
            string runflag = "0";
            if (autorunflag)
            {
                runflag = "1";
            }
            try
            {
                string sql = "update " + tabelname + " Set AutoRunFlag='" + runflag + "' where ID='0'";

                string error1 = database.ExecuteNonQuery(sql, null);
                if (!string.IsNullOrEmpty(error1) && Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SetAutoRunFlag:" + error1);
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SetAutoRunFlag:" + ee.Message);
                }
            }
        }

        /// <summary>
        /// 修改自动登录记录标志
        /// </summary>
        /// <param name="tabelname"></param>
        /// <param name="database"></param>
        public static void UpdateAutoLogin(string tabelname, solnotra.Tool.databasetool database)
        {
            try
            {
                // Runs under m_Object, so the read and the write below form one step with respect
                // to the other methods that take the same lock.
                lock (m_Object)
                {
                    string sql = "select *from " + tabelname;
                    DataTable dt1 = new DataTable();
                    string result = database.ExecuteQuery(sql, null, out dt1);
                    if (!string.IsNullOrEmpty(result))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateAutoLogin:" + result);
                        }
                    }
                    else
                    {
                        if (dt1.Rows.Count > 0)
                        {
                            string AutoLoginFlag = dt1.Rows[0]["AutoLoginFlag"].ToString();
                            // Swaps "1" and "2"; any other value, such as "0", is written back
                            // unchanged.
                            if (AutoLoginFlag == "1")
                            {
                                AutoLoginFlag = "2";
                            }
                            else if (AutoLoginFlag == "2")
                            {
                                AutoLoginFlag = "1";
                            }

                            sql = "update " + tabelname + " Set AutoLoginFlag=@AutoLoginFlag where ID='0'";
                            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@AutoLoginFlag", AutoLoginFlag) };
                            result = database.ExecuteNonQuery(sql, parameters);
                            if (!string.IsNullOrEmpty(result) && Func.LogErrorWrite)
                            {
                                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateAutoLogin:" + result);
                            }
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateAutoLogin:" + ee.Message);
                }
            }
        }

        public static void UpdateChatFont(string tabelname, solnotra.Tool.databasetool database, string chatfont, string chatcolr)
        {
            try
            {
                // Font and colour text are stored as given, with null stored as empty.
                // GetAutoLoginFlag reads them back into ChatFont and ChatColor.
                string sql = "update " + tabelname + " Set ChatFont=@ChatFont,ChatColor=@ChatColor where ID='0'";
                SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@ChatFont", chatfont ?? ""), new SQLiteParameter("@ChatColor", chatcolr ?? "") };

                string error1 = database.ExecuteNonQuery(sql, parameters);
                if (!string.IsNullOrEmpty(error1) && Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateChatFont:" + error1);
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateChatFont:" + ee.Message);
                }
            }
        }
        /// <summary>
        /// 更新 winform的大小
        /// </summary>
        /// <param name="tabelname"></param>
        /// <param name="database"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public static void SetWinformSize(string tabelname, solnotra.Tool.databasetool database, int width, int height)
        {
            try
            {
                // The ints go into the SQL as quoted text, so width 1024 and height 768 produce
                // Height='768',Width='1024'. GetAutoLoginFlag converts them back with
                // Convert.ToInt32.
                string sql = "update " + tabelname + " Set Height='" + height + "',Width='" + width + "' where ID='0'";

                string error1 = database.ExecuteNonQuery(sql, null);
                if (!string.IsNullOrEmpty(error1) && Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SetWinformSize:" + error1);
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SetWinformSize:" + ee.Message);
                }
            }
        }
        /// <summary>
        /// 设置 已安装
        /// </summary>
        /// <param name="tabelname"></param>
        /// <param name="database"></param>
        /// <param name="installed"></param>
        public static void SetHaveInstall(string tabelname, solnotra.Tool.databasetool database, bool installed)
        {
            try
            {
                // Stores "1" or "0", replacing the "-1" that the default row starts with.
                string haveinstallflag = "0";
                if (installed)
                {
                    haveinstallflag = "1";
                }
                string sql = "update " + tabelname + " Set HaveInstalled='" + haveinstallflag + "' where ID='0'";

                string error1 = database.ExecuteNonQuery(sql, null);
                if (!string.IsNullOrEmpty(error1) && Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SetHaveInstall:" + error1);
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SetHaveInstall:" + ee.Message);
                }
            }
        }

        /// <summary>
        /// 设置登录信息
        /// </summary>
        /// <param name="tabelname"></param>
        /// <param name="database"></param>
        /// <param name="memid"></param>
        /// <param name="phone"></param>
        public static void SetHaveLogin(string tabelname, solnotra.Tool.databasetool database, string memid, string phone)
        {
            try
            {
                string sql = "select *from " + tabelname;
                DataTable dt1 = new DataTable();
                string result = database.ExecuteQuery(sql, null, out dt1);
                if (!string.IsNullOrEmpty(result))
                {
                    if (Func.LogErrorWrite)
                    {
                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SetHaveLogin:" + result);
                    }
                }
                else
                {
                    // Nothing is written when the table has no row yet.
                    if (dt1.Rows.Count > 0)
                    {
                        string _loginmemid1 = dt1.Rows[0]["LoginMemid"].ToString();
                        string _loginphone1 = dt1.Rows[0]["LoginPhone"].ToString();

                        // Empty pieces are dropped and the new entry is appended without a
                        // trailing comma. A stored "a,b," with memid "c" becomes "a,b,c", and an
                        // empty column becomes just "c". Duplicates are not checked, so adding "a"
                        // again gives "a,b,c,a".
                        string[] LoginMemidArray1 = _loginmemid1.Split(',');
                        string LoginMemid1 = "";
                        for (int i = 0; i < LoginMemidArray1.Length; i++)
                        {
                            if (!string.IsNullOrEmpty(LoginMemidArray1[i]))
                                LoginMemid1 = LoginMemid1 + LoginMemidArray1[i] + ",";
                        }
                        LoginMemid1 = LoginMemid1 + memid;


                        string loginphone1 = "";

                        // The phone list is rebuilt the same way but separately. Its entries line
                        // up with the member ids by position only as long as both lists are always
                        // changed together.
                        string[] LoginPhoneArray1 = _loginphone1.Split(',');
                        for (int i = 0; i < LoginPhoneArray1.Length; i++)
                        {
                            if (!string.IsNullOrEmpty(LoginPhoneArray1[i]))
                                loginphone1 = loginphone1 + LoginPhoneArray1[i] + ",";
                        }
                        loginphone1 = loginphone1 + phone;

                        sql = "update " + tabelname + " set LoginMemid=@LoginMemid,LoginPhone=@LoginPhone where ID='0'";
                        SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@LoginMemid", LoginMemid1), new SQLiteParameter("@LoginPhone", loginphone1) };
                        result = database.ExecuteNonQuery(sql, parameters);
                        if (!string.IsNullOrEmpty(result) && Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SetHaveLogin:" + result);
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SetHaveLogin:" + ee.Message);
                }
            }
        }

        /// <summary>
        /// 删除登录信息
        /// </summary>
        /// <param name="tabelname"></param>
        /// <param name="database"></param>
        /// <param name="memid1"></param>
        /// <param name="phone1"></param>
        public static void DeleteLogin(string tabelname, solnotra.Tool.databasetool database, string memid1, string phone1)
        {
            try
            {
                string sql = "select *from " + tabelname;
                DataTable dt1 = new DataTable();
                string result = database.ExecuteQuery(sql, null, out dt1);
                if (!string.IsNullOrEmpty(result))
                {
                    if (Func.LogErrorWrite)
                    {
                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   DeleteLogin:" + result);
                    }
                }
                else
                {
                    if (dt1.Rows.Count > 0)
                    {
                        string _loginmemid1 = dt1.Rows[0]["LoginMemid"].ToString();
                        string _loginphone1 = dt1.Rows[0]["LoginPhone"].ToString();

                        string[] LoginMemidArray1 = _loginmemid1.Split(',');
                        string[] LoginMemphoneArray1 = _loginphone1.Split(',');

                        string LoginMemid1 = "";
                        string Loginphone1 = "";
                        // Every entry exactly equal to memid1 (case-sensitive) is removed, and
                        // each kept entry is followed by a comma: "a,b,c" without "b" becomes
                        // "a,c,". The trailing comma does no harm because SetHaveLogin and this
                        // method both skip empty pieces.
                        for (int i = 0; i < LoginMemidArray1.Length; i++)
                        {
                            if (!string.IsNullOrEmpty(LoginMemidArray1[i]) && LoginMemidArray1[i] != memid1)
                                LoginMemid1 = LoginMemid1 + LoginMemidArray1[i] + ",";
                        }
                        // Phones are filtered by phone1 on their own, so removing a member id does
                        // not remove the phone at the same position unless phone1 matches it.
                        for (int i = 0; i < LoginMemphoneArray1.Length; i++)
                        {
                            if (!string.IsNullOrEmpty(LoginMemphoneArray1[i]) && LoginMemphoneArray1[i] != phone1)
                                Loginphone1 = Loginphone1 + LoginMemphoneArray1[i] + ",";
                        }

                        sql = "update " + tabelname + " set LoginMemid=@LoginMemid,LoginPhone=@LoginPhone where ID='0'";
                        SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@LoginMemid", LoginMemid1), new SQLiteParameter("@LoginPhone", Loginphone1) };
                        result = database.ExecuteNonQuery(sql, parameters);
                        if (!string.IsNullOrEmpty(result) && Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   DeleteLogin:" + result);
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   DeleteLogin:" + ee.Message);
                }
            }
        }

        /// <summary>
        /// 更新经纬度
        /// </summary>
        /// <param name="tabelname"></param>
        /// <param name="database"></param>
        /// <param name="lat"></param>
        /// <param name="lng"></param>
        public static void UpdateIpPara(string tabelname, solnotra.Tool.databasetool database, string lat, string lng)
        {
            try
            {
                // Latitude and longitude are stored as text, with null stored as empty; GetIpPara
                // returns them as the same strings.
                string sql = "update " + tabelname + " set Lat=@Lat,Lng=@Lng where ID='0'";
                SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@Lat", lat ?? ""), new SQLiteParameter("@Lng", lng ?? "") };

                string error1 = database.ExecuteNonQuery(sql, parameters);
                if (!string.IsNullOrEmpty(error1) && Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateIpPara:" + error1);
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateIpPara:" + ee.Message);
                }
            }
        }
        /// <summary>
        /// 获取经纬度
        /// </summary>
        /// <param name="tabelname"></param>
        /// <param name="database"></param>
        /// <param name="lat"></param>
        /// <param name="lng"></param>
        public static void GetIpPara(string tabelname, solnotra.Tool.databasetool database, ref string lat, ref string lng)
        {
            try
            {
                // Reads under m_Object. On an error or an empty table, lat and lng keep their
                // incoming values.
                lock (m_Object)
                {
                    string sql = "select *from " + tabelname;
                    DataTable dt1 = new DataTable();
                    string result = database.ExecuteQuery(sql, null, out dt1);
                    if (!string.IsNullOrEmpty(result))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetIpPara:" + result);
                        }
                    }
                    else
                    {
                        if (dt1.Rows.Count > 0)
                        {
                            // The values are returned as text; this method does not convert them
                            // to the double Lat and Lng of AutoLoginPara.
                            lat = dt1.Rows[0]["Lat"].ToString();
                            lng = dt1.Rows[0]["Lng"].ToString();
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetIpPara:" + ee.Message);
                }
            }
        }
    }
}
