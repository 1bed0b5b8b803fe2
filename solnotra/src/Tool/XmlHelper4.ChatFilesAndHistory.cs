/*
 * Sets up a signed-in user's local chat storage, then reads and writes that user's chat database.
 * CreatChatFile first calls CreatPersonalDirectionary, which builds the per-user folders from
 * Func.PersonInfo.memId, stores their paths in Func fields, and moves any chat database and images
 * left in the program's temp/user folder into place. CreatChatFile then opens the memId.db file
 * beside those folders and calls CreatTabel. The other methods run SQL through the databasetool
 * inside a lock on XmlHelper.m_Object: three readers page through person, group and robot messages
 * by MsgId, two helpers return a conversation's earliest MsgId, and delete times are kept as rows
 * keyed by IsRobot code and id, upserted by the UpdateDelete methods and read back by GetEarliest.
 * Failures are logged when Func.LogErrorWrite is on and are not rethrown, so callers get empty
 * strings or lists instead.
 */
using System;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace solnotra.Tool
{
    public static partial class XmlHelper4
    {
        /// <summary>
        /// Creates or reuses the per-user folders and points Func.VoicePath,
        /// Func.ChatRobotImagePath and Func.ChatPersonImagePath at them, plus Func.FileRecv in the
        /// documents branch. dzrexepath is the program folder whose temp/user subfolder holds files
        /// written before a user folder existed. Every exception ends in the outer catch and is
        /// only logged, so a failure part way through leaves some Func paths newly set and others
        /// holding whatever they held before.
        /// </summary>
        public static void CreatPersonalDirectionary(string dzrexepath, string Documentfilespath)
        {
            try
            {
                // With a documents path, the user's data goes under
                // Documentfilespath/SOLNOTRANewFiles/memId. Without one, everything stays under
                // the program's temp/user/memId. Func.PersonInfo.memId must be set before this
                // call, because every path is built from it.
                if (!string.IsNullOrEmpty(Documentfilespath))
                {
                    //先删除老用户聊天目录  voicefile
                    string delfile = Path.Combine(Documentfilespath,"SOLNOTRANewFiles","voicefile");
                    // The voicefile folder sits directly under SOLNOTRANewFiles, not under a
                    // memId, so it is removed whenever it exists, whoever logs in. Its own try
                    // keeps a failed delete from stopping the folder setup below.
                    if (Directory.Exists(delfile))
                    {
                        try
                        {
                            DelectDir(delfile);//删除子目录和文件
                            // Directory.Delete without the recursive flag throws on a folder that
                            // still has entries, which is why DelectDir runs first.
                            Directory.Delete(delfile);//删除目录
                        }
                        catch (Exception e)
                        {
                            if (Func.LogErrorWrite)
                            {
                                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   CreatPersonalDirectionary:" + e.Message);
                            }
                        }
                    }

                        // Resulting path is Documentfilespath/SOLNOTRANewFiles/memId/voice;
                        // creating it also creates the memId folder that the chat database is
                        // moved into further down.
                        Func.VoicePath = Path.Combine(Documentfilespath, "SOLNOTRANewFiles", Func.PersonInfo.memId, "voice");
                    if (!Directory.Exists(Func.VoicePath))
                    {
                        Directory.CreateDirectory(Func.VoicePath);
                    }
                    // Robot and person chat images go in separate image/robot and image/person
                    // folders; CreatChatFile later climbs two levels up from image/person to find
                    // the memId folder.
                    Func.ChatRobotImagePath = Path.Combine(Documentfilespath, "SOLNOTRANewFiles", Func.PersonInfo.memId, "image", "robot");
                    if (!Directory.Exists(Func.ChatRobotImagePath))
                    {
                        Directory.CreateDirectory(Func.ChatRobotImagePath);
                    }
                    Func.ChatPersonImagePath = Path.Combine(Documentfilespath, "SOLNOTRANewFiles", Func.PersonInfo.memId, "image", "person");
                    if (!Directory.Exists(Func.ChatPersonImagePath))
                    {
                        Directory.CreateDirectory(Func.ChatPersonImagePath);
                    }
                    // Only this branch assigns Func.FileRecv; the temp branch creates its FileRecv
                    // folder but leaves the field unchanged.
                    Func.FileRecv = Path.Combine(Documentfilespath, "SOLNOTRANewFiles", Func.PersonInfo.memId, "FileRecv");
                    if (!Directory.Exists(Func.FileRecv))
                    {
                        Directory.CreateDirectory(Func.FileRecv);
                    }
                    //文件接收目录
                    string FileRecv = Path.Combine(Documentfilespath, "SOLNOTRANewFiles", Func.PersonInfo.memId, "FileRecv");
                    if (!Directory.Exists(FileRecv))
                    {
                        Directory.CreateDirectory(FileRecv);
                    }
                    //语音录制目录
                    string voicetemp = Path.Combine(Documentfilespath, "SOLNOTRANewFiles", Func.PersonInfo.memId, "voicetemp");
                    // Either way a voicetemp folder is left in place: an existing one keeps the
                    // folder and has its contents removed by DelectDir, a missing one is created
                    // empty.
                    if (Directory.Exists(voicetemp))
                    {
                        DelectDir(voicetemp);//删除子目录和文件
                    }
                    else
                    {
                        Directory.CreateDirectory(voicetemp);
                    }
                    //转移聊天记录
                    string chatname = Func.PersonInfo.memId + ".db";
                    // Earlier data sat at temp/user/chatrecord/memId/memId.db. It is moved only
                    // when the user folder has no database yet, so an existing memId.db is never
                    // overwritten. File.Move needs the target folder to exist, which the
                    // CreateDirectory calls above ensure.
                    string temprecord = Path.Combine(dzrexepath, "temp", "user", "chatrecord", Func.PersonInfo.memId, chatname);
                    string chatrecord = Path.Combine(Documentfilespath, "SOLNOTRANewFiles", Func.PersonInfo.memId, chatname);
                    if (File.Exists(temprecord) && !File.Exists(chatrecord))
                    {
                        // A failed move is logged here and not passed on, so the image copy and
                        // cleanup below still run.
                        try
                        {
                            File.Move(temprecord, chatrecord);
                        }
                        catch (Exception e)
                        {
                            if (Func.LogErrorWrite)
                            {
                                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   CreatPersonalDirectionary:" + e.Message);
                            }
                        }
                    }
                    //转移聊天图片
                    //1.转person图片
                    string Tempchatimage = Path.Combine(dzrexepath, "temp", "user", "chatimage", "person");
                    // Person images from the temp folder are copied into the user's image/person
                    // folder, then the whole temp/user tree is removed, including the chatrecord
                    // folder the database came from.
                    if (Directory.Exists(Tempchatimage))
                    {
                        CopDirectionary(Tempchatimage, Func.ChatPersonImagePath);
                        //删除备份文件
                        string delpath = Path.Combine(dzrexepath, "temp", "user");
                        DelectDir(delpath);
                        Directory.Delete(delpath);
                    }

                    //自动把残余零碎文件删除
                    string delpath1 = Path.Combine(dzrexepath, "temp", "user");
                    // This second check removes temp/user even when there was no chatimage/person
                    // folder to copy; when the block above already deleted it, Directory.Exists is
                    // false and nothing happens. An exception from DelectDir here is not caught
                    // locally and ends the method in the outer catch.
                    if (Directory.Exists(delpath1))
                    {
                        DelectDir(delpath1);
                        Directory.Delete(delpath1);
                    }
                }
                else
                {

                    // Without a documents path the user folders live under
                    // dzrexepath/temp/user/memId, for example temp/user/memId/image/person for
                    // Func.ChatPersonImagePath.
                    Func.VoicePath = Path.Combine(dzrexepath, "temp", "user", Func.PersonInfo.memId, "voice");
                    if (!Directory.Exists(Func.VoicePath))
                    {
                        Directory.CreateDirectory(Func.VoicePath);
                    }
                    Func.ChatRobotImagePath = Path.Combine(dzrexepath, "temp", "user", Func.PersonInfo.memId, "image", "robot");
                    if (!Directory.Exists(Func.ChatRobotImagePath))
                    {
                        Directory.CreateDirectory(Func.ChatRobotImagePath);
                    }
                    Func.ChatPersonImagePath = Path.Combine(dzrexepath, "temp", "user", Func.PersonInfo.memId, "image", "person");
                    if (!Directory.Exists(Func.ChatPersonImagePath))
                    {
                        Directory.CreateDirectory(Func.ChatPersonImagePath);
                    }
                    string FileRecv = Path.Combine(dzrexepath, "temp", "user", Func.PersonInfo.memId, "FileRecv");
                    if (!Directory.Exists(FileRecv))
                    {
                        Directory.CreateDirectory(FileRecv);
                    }

                    //语音录制目录
                    string voicetemp = Path.Combine(dzrexepath, "temp", "user", Func.PersonInfo.memId, "voicetemp");
                    // Same clearing rule as the documents branch, applied under temp/user/memId.
                    if (Directory.Exists(voicetemp))
                    {
                        DelectDir(voicetemp);//删除子目录和文件
                    }
                    else
                    {
                        Directory.CreateDirectory(voicetemp);
                    }
                    //转移聊天记录
                    string chatname = Func.PersonInfo.memId + ".db";
                    string temprecord = Path.Combine(dzrexepath, "temp", "user", "chatrecord", Func.PersonInfo.memId, chatname);
                    // Two GetDirectoryName calls strip image/person, so for memId 42 the target is
                    // temp/user/42/42.db, the same file CreatChatFile opens.
                    string parpath = Path.GetDirectoryName(Func.ChatPersonImagePath);
                    parpath = Path.GetDirectoryName(parpath);
                    string chatrecord = Path.Combine(parpath, Func.PersonInfo.memId + ".db");
                    if (File.Exists(temprecord) && !File.Exists(chatrecord))
                    {
                        try
                        {
                            File.Move(temprecord, chatrecord);
                        }
                        catch (Exception e)
                        {
                            if (Func.LogErrorWrite)
                            {
                                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   CreatPersonalDirectionary:" + e.Message);
                            }
                        }
                    }
                    //转移聊天图片
                    //1.转person图片
                    string Tempchatimage = Path.Combine(dzrexepath, "temp", "user", "chatimage");                    
                    // Here the whole temp/user/chatimage folder is copied into image/person and
                    // then deleted on its own; temp/user itself is kept because it now holds this
                    // user's memId folder.
                    if (Directory.Exists(Tempchatimage))
                    {                     
                        CopDirectionary(Tempchatimage, Func.ChatPersonImagePath);                       
                        //删除备份文件
                        DelectDir(Tempchatimage);
                        Directory.Delete(Tempchatimage);
                    }
                    // The variable is reused for the old chatrecord folder, which is removed after
                    // the database move above.
                    Tempchatimage = Path.Combine(dzrexepath, "temp", "user", "chatrecord");
                    if (Directory.Exists(Tempchatimage))
                    {
                        DelectDir(Tempchatimage);
                        Directory.Delete(Tempchatimage);
                    }
                }
            }
            catch (Exception e)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   CreatPersonalDirectionary:" + e.Message);
                }
            }
        }

        /// <summary>
        /// Prepares what a chat session needs, in order: folders, ffmpeg.exe in the voice folder,
        /// the memId.db connection, then tables. databasetool is passed by ref and replaced only
        /// when null, so a caller's existing object is kept and the new path is used only for a
        /// fresh one. listtabelname is handed unchanged to CreatTabel.
        /// </summary>
        public static void CreatChatFile(string dzrexepath, string Documentfilespath, ref databasetool databasetool, Dictionary<string, string> listtabelname, string LastVersion)
        {
            try
            {
                // CreatPersonalDirectionary logs its own errors and returns normally, so the lines
                // below run with whatever Func.VoicePath and Func.ChatPersonImagePath hold after
                // it.
                CreatPersonalDirectionary(dzrexepath, Documentfilespath);
                //复制ffmpeg
                string ffmpegpath = Path.Combine(Func.VoicePath, "ffmpeg.exe");
                // ffmpeg.exe is copied from the program folder into the voice folder once; if the
                // source is missing, File.Copy throws and the outer catch skips opening the
                // database and creating tables.
                if (!File.Exists(ffmpegpath))
                {
                    File.Copy(Path.Combine(dzrexepath, "ffmpeg.exe"), ffmpegpath);
                }
                // memId/image/person up two levels is the memId folder, giving memId/memId.db in
                // either storage layout.
                string Parpath = Path.GetDirectoryName(Func.ChatPersonImagePath);
                Parpath = Path.GetDirectoryName(Parpath);
                string chatrecord = Path.Combine(Parpath, Func.PersonInfo.memId + ".db");
                if (databasetool == null)
                {
                    databasetool = new databasetool(chatrecord);
                }
                // CreatTabel runs on every call, with the same file path the connection was built
                // from.
                CreatTabel(listtabelname, databasetool, chatrecord);
            }
            catch (Exception e)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   CreatChatFile:" + e.Message);
                }
            }
          
        }
       /// <summary>
       /// 查询删除会话记录的时间
       /// </summary>
      public static void GetEarliest(string deletetabelname,  databasetool database,string ppid, string robotid,ref string deletetime, bool isqun)
        {
            try
            {

                // Every database method here takes this same lock, so statements issued through
                // these helpers from different threads run one at a time.
                lock (XmlHelper.m_Object)
                {
                    // deletetime is cleared first, so it stays empty when the first query fails,
                    // when the code throws before the final assignment, and when no matching rows
                    // exist.
                    deletetime = "";
                    // With a ppid the candidates are the IsRobot '1' row (all public-account
                    // sessions, as UpdateDeleteAllHuiHua writes it), the IsRobot '4' row for this
                    // PPID written by UpdateDeleteHuiHua with iscompany set, and the IsRobot '5'
                    // row for this PPID and robotid written by UpdateDeleteRobotHuiHua.
                    if (!string.IsNullOrEmpty(ppid))
                    {
                        string robotstr = "";
                        string comstr = "";
                        string peronstr = "";
                        string strsql = "select* from " + deletetabelname + " where IsRobot = '1'";
                        DataTable dt = new DataTable();
                        string strerr = database.ExecuteQuery(strsql, null, out dt);
                        if (!string.IsNullOrEmpty(strerr))
                        {
                            // Only an error from this first query aborts; errors from the later
                            // queries just leave their string empty.
                            return;
                        }
                        if (dt.Rows.Count > 0)
                        {
                            // Only the first row's DeleteTime is read; the Update methods change
                            // an existing row rather than adding another when the key already
                            // exists.
                            robotstr = dt.Rows[0]["DeleteTime"].ToString();
                        }
                        strsql = "select* from " + deletetabelname + " where IsRobot = '4' and PPID = @PPID";
                        dt = new DataTable();
                        strerr = database.ExecuteQuery(strsql, new SQLiteParameter[] { new SQLiteParameter("@PPID", ppid) }, out dt);
                        if (string.IsNullOrEmpty(strerr))
                        {
                            if (dt.Rows.Count > 0)
                            {
                                comstr = dt.Rows[0]["DeleteTime"].ToString();
                            }
                        }
                        strsql = "select* from " + deletetabelname + " where IsRobot = '5' and PPID=@PPID and RobotID=@RobotID";
                        dt = new DataTable();
                        strerr = database.ExecuteQuery(strsql, new SQLiteParameter[] { new SQLiteParameter("@PPID", ppid), new SQLiteParameter("@RobotID", robotid) }, out dt);
                        if (string.IsNullOrEmpty(strerr))
                        {
                            if (dt.Rows.Count > 0)
                            {
                                peronstr = dt.Rows[0]["DeleteTime"].ToString();
                            }
                        }
                        //取出最近一次
                        string latest = robotstr.CompareTo(comstr) > 0 ? robotstr : comstr;
                        deletetime = latest.CompareTo(peronstr) > 0 ? latest : peronstr;
                    }
                    else
                    {
                        // Without a ppid the candidates are the IsRobot '0' row (all robot
                        // sessions) and either the '3' row (isqun) or the '2' row for this
                        // robotid, matching how UpdateDeleteHuiHua files group and non-group ids.
                        string robotstr = "";
                        string comstr = "";
                        string strsql = "select* from " + deletetabelname + " where IsRobot = '0'";
                        DataTable dt = new DataTable();
                        string strerr = database.ExecuteQuery(strsql, null, out dt);
                        if (!string.IsNullOrEmpty(strerr))
                        {
                            return;
                        }
                        if (dt.Rows.Count > 0)
                        {
                            robotstr = dt.Rows[0]["DeleteTime"].ToString();
                        }
                        if (isqun)
                        {
                            strsql = "select* from " + deletetabelname + " where IsRobot = '3' and RobotID=@RobotID";
                        }
                        else
                        {
                            strsql = "select* from " + deletetabelname + " where IsRobot = '2' and RobotID=@RobotID";
                        }    
                        dt = new DataTable();
                        strerr = database.ExecuteQuery(strsql, new SQLiteParameter[] { new SQLiteParameter("@RobotID", robotid) }, out dt);
                        // An error here leaves comstr empty, so the '0' row's time, or an empty
                        // string, is returned alone.
                        if (string.IsNullOrEmpty(strerr))
                        {
                            if (dt.Rows.Count > 0)
                            {
                                comstr = dt.Rows[0]["DeleteTime"].ToString();
                            }
                        }
                        //取出最近一次
                        deletetime = robotstr.CompareTo(comstr) > 0 ? robotstr : comstr;
                    }
                }
            }
            catch (Exception eee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "  GetEarliest:" + eee.Message);
                }
            }
        }

        /// <summary>
        /// 修改删除会话的时间
        /// </summary>
        public static void UpdateDeleteHuiHua(string deletetabelname, databasetool database, string id, bool iscompany,bool isqun,string deletetime)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // Upserts one delete-time row: the select checks for the key, then UPDATE sets
                    // its DeleteTime or INSERT adds it. iscompany gives IsRobot 4 keyed by PPID =
                    // id; otherwise isqun gives 3 and a plain chat gives 2, both keyed by RobotID
                    // = id. iscompany takes precedence when both flags are set.
                    string strsql = "";
                    string updateSql = "";
                    string insertSql = "Insert into " + deletetabelname + "(IsRobot,DeleteTime,PPID,RobotID)" + "VALUES(@IsRobot1, @DeleteTime1,@PPID1,@RobotID1)";
                    // The insert parameters are filled in two steps: index 1, the time, here, and
                    // indexes 0, 2 and 3 in the branch below; the id column the key does not use
                    // is written as an empty string.
                    SQLiteParameter[] sQLitePara = new SQLiteParameter[4];
                    sQLitePara[1] = new SQLiteParameter("@DeleteTime1", deletetime);
                    if (iscompany)
                    {
                        strsql = "select* from " + deletetabelname + " where IsRobot = '4' and PPID = @ID";
                        updateSql = "UPDATE " + deletetabelname + " SET DeleteTime = @DeleteTime where IsRobot = '4' and PPID = @ID";                      
                        sQLitePara[0] = new SQLiteParameter("@IsRobot1", 4);
                        sQLitePara[2] = new SQLiteParameter("@PPID1", id);
                        sQLitePara[3] = new SQLiteParameter("@RobotID1", "");

                    }
                    else
                    {

                        if (isqun)
                        {
                            strsql = "select* from " + deletetabelname + " where IsRobot = '3' and RobotID = @ID";
                            updateSql = "UPDATE " + deletetabelname + " SET DeleteTime = @DeleteTime where IsRobot = '3' and RobotID = @ID";
                            sQLitePara[0] = new SQLiteParameter("@IsRobot1", 3);
                            sQLitePara[2] = new SQLiteParameter("@PPID1", "");
                            sQLitePara[3] = new SQLiteParameter("@RobotID1", id);

                        }
                        else
                        {
                            strsql = "select* from " + deletetabelname + " where IsRobot = '2' and RobotID = @ID";
                            updateSql = "UPDATE " + deletetabelname + " SET DeleteTime = @DeleteTime where IsRobot = '2' and RobotID = @ID";
                            sQLitePara[0] = new SQLiteParameter("@IsRobot1", 2);
                            sQLitePara[2] = new SQLiteParameter("@PPID1", "");
                            sQLitePara[3] = new SQLiteParameter("@RobotID1", id);

                        }

                        
                    }
                    DataTable dt = new DataTable();
                    // The same @ID parameter feeds the select and the update, whose WHERE clauses
                    // use the key column chosen above.
                    string strerr = database.ExecuteQuery(strsql, new SQLiteParameter[] { new SQLiteParameter("@ID", id) }, out dt);
                    // On a failed select nothing is written, so no row is inserted when its
                    // existence could not be checked.
                    if (!string.IsNullOrEmpty(strerr))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "  UpdateDeleteHuiHua失败");
                        }
                        return;
                    }
                    if (dt.Rows.Count > 0)
                    {
                        dt = new DataTable();
                        // The UPDATE goes through ExecuteQuery with a throwaway DataTable; only
                        // the returned error string is checked.
                        strerr = database.ExecuteQuery(updateSql, new SQLiteParameter[] { new SQLiteParameter("@DeleteTime", deletetime), new SQLiteParameter("@ID", id) }, out dt);
                        if (!string.IsNullOrEmpty(strerr))
                        {
                            if (Func.LogErrorWrite)
                            {
                                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateDeleteHuiHua失败:");
                            }
                        }
                    }
                    else
                    {
                        // No row matched the key, so the prepared sQLitePara insert adds the first
                        // row for it.
                        strerr = database.ExecuteNonQuery(insertSql, sQLitePara);
                        if (!string.IsNullOrEmpty(strerr))
                        {
                            if (Func.LogErrorWrite)
                            {
                                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "  UpdateDeleteHuiHua失败");
                            }
                        }

                    }
                }

            }
            catch (Exception e)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "  UpdateDeleteHuiHua:" + e.Message);
                }
            }
        }


        /// <summary>
        /// 修改删除robot会话的时间
        /// </summary>
        public static void UpdateDeleteRobotHuiHua(string deletetabelname, databasetool database,string ppid,string robotid,string deletetime)
        {
            // Upserts the IsRobot 5 row for one ppid and robotid pair, the per-robot time
            // GetEarliest reads when a ppid is given. A failed select writes nothing and, unlike
            // UpdateDeleteHuiHua, is not logged.
            try
            {
                lock (XmlHelper.m_Object)
                {
                    //机器人
                    string strsql = "select* from " + deletetabelname + " where IsRobot = '5' and PPID = @PPID and RobotID = @RobotID";
                    DataTable dt = new DataTable();
                    string strerr = database.ExecuteQuery(strsql, new SQLiteParameter[] { new SQLiteParameter("@PPID", ppid), new SQLiteParameter("@RobotID", robotid) }, out dt);
                    if (string.IsNullOrEmpty(strerr))
                    {
                        if (dt.Rows.Count > 0)
                        {
                            dt = new DataTable();
                            string updateSql = "UPDATE " + deletetabelname + " SET DeleteTime = @DeleteTime where IsRobot = '5' and PPID = @PPID and RobotID = @RobotID";
                            strerr = database.ExecuteQuery(updateSql, new SQLiteParameter[] { new SQLiteParameter("@DeleteTime", deletetime), new SQLiteParameter("@PPID", ppid), new SQLiteParameter("@RobotID", robotid) }, out dt);
                            if (!string.IsNullOrEmpty(strerr))
                            {
                                if (Func.LogErrorWrite)
                                {
                                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateDeleteRobotHuiHua失败:");
                                }
                            }
                        }
                        else
                        {
                            // Inserting only when no row for the pair exists means repeated calls
                            // update that row instead of adding more.
                            string insertSql = "Insert into " + deletetabelname + "(IsRobot,DeleteTime,PPID,RobotID)" + "VALUES(@IsRobot1, @DeleteTime1,@PPID1,@RobotID1)";
                            SQLiteParameter[] sQLitePara = new SQLiteParameter[]{ new SQLiteParameter("@IsRobot1", 5),
                                                        new SQLiteParameter("@DeleteTime1", deletetime),
                                                        new SQLiteParameter("@PPID1", ppid),
                                                        new SQLiteParameter("@RobotID1", robotid) };
                            strerr = database.ExecuteNonQuery(insertSql, sQLitePara);
                            if (!string.IsNullOrEmpty(strerr))
                            {
                                if (Func.LogErrorWrite)
                                {
                                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "  UpdateDeleteRobotHuiHua失败");
                                }
                            }

                        }
                    }

                }

            }
            catch (Exception e)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "  UpdateDeleteRobotHuiHua:" + e.Message);
                }
            }
        }

        /// <summary>
        /// 修改删除机器人全部会话的时间
        /// isdevice为false标识是机器人会话，为true标识是公众号会话
        /// </summary>
        public static void UpdateDeleteAllHuiHua(string deletetabelname, databasetool database, bool isdevice, string deletetime)
        {
            // isdevice picks the IsRobot code: false gives '0', true gives '1'. These rows carry
            // empty PPID and RobotID and hold one time for every session of that kind.
            try
            {
                lock (XmlHelper.m_Object)
                {
                    string type = "0";
                    if (isdevice)
                    {
                        type = "1";
                    }

                    //机器人删除所有会话
                    string strsql = "select* from " + deletetabelname + " where IsRobot = '"+type+"'";
                    DataTable dt = new DataTable();
                    string strerr = database.ExecuteQuery(strsql, null, out dt);
                    if (string.IsNullOrEmpty(strerr))
                    {
                        if (dt.Rows.Count > 0)
                        {
                            dt = new DataTable();
                            // The UPDATE matches every row with that code, so any duplicates all
                            // receive the new time.
                            string updateSql = "UPDATE " + deletetabelname + " SET DeleteTime = @DeleteTime where IsRobot = '" + type + "'";
                            strerr = database.ExecuteQuery(updateSql, new SQLiteParameter[] { new SQLiteParameter("@DeleteTime", deletetime) }, out dt);
                            if (!string.IsNullOrEmpty(strerr))
                            {
                                if (Func.LogErrorWrite)
                                {
                                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateDeleteAllHuiHua失败:");
                                }
                            }
                        }
                        else
                        {
                            string insertSql = "Insert into " + deletetabelname + "(IsRobot,DeleteTime,PPID,RobotID)" + "VALUES(@IsRobot1, @DeleteTime1,@PPID1,@RobotID1)";
                            SQLiteParameter[] sQLitePara = new SQLiteParameter[]{ new SQLiteParameter("@IsRobot1", type),
                                                        new SQLiteParameter("@DeleteTime1", deletetime),
                                                        new SQLiteParameter("@PPID1", ""),
                                                        new SQLiteParameter("@RobotID1", "") };
                            strerr = database.ExecuteNonQuery(insertSql, sQLitePara);
                            if (!string.IsNullOrEmpty(strerr))
                            {
                                if (Func.LogErrorWrite)
                                {
                                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "  UpdateDeleteAllHuiHua失败");
                                }
                            }

                        }
                    }

                }

            }
            catch (Exception e)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "  UpdateDeleteAllHuiHua:" + e.Message);
                }
            }

        }

        /// <summary>
        /// Reads up to cout messages of one person chat, rows whose Memid equals memid, and builds
        /// ChatRecord objects. MsgId holds a date-time string and is compared as text, so paging
        /// passes the MsgId of a message already shown as msgid1. On a query error or exception the
        /// list built so far is returned, which is empty unless a row conversion threw.
        /// </summary>
        public static List<ChatRecord> GetPersonRecord(String tabelname, String memid, databasetool database, String msgid1, int cout, bool backview)
        {
            List<ChatRecord> info = new List<ChatRecord>();
            try
            {
                lock (XmlHelper.m_Object)
                {
                    String strsql = "";
                    SQLiteParameter[] sqlparams = null;
                    // backview pages backwards: the newest cout messages older than msgid1.
                    // Otherwise it reads the oldest cout messages newer than msgid1, or the oldest
                    // cout overall when msgid1 is empty. cout is written into the LIMIT clause as
                    // text; limit 0,n skips none and takes n.
                    if (backview)
                    {
                        strsql = "select* from " + tabelname + " where Memid =@Memid and  MsgId <@MsgId order by MsgId desc limit 0," + cout + "";
                        sqlparams = new SQLiteParameter[] { new SQLiteParameter("@Memid", memid), new SQLiteParameter("@MsgId", msgid1) };
                    }
                    else
                    {
                       
                        if (!String.IsNullOrEmpty(msgid1))
                        {
                            strsql = "select* from " + tabelname + " where Memid =@Memid and  MsgId>@MsgId order by MsgId limit 0," + cout + "";
                            sqlparams = new SQLiteParameter[] { new SQLiteParameter("@Memid", memid), new SQLiteParameter("@MsgId", msgid1) };
                        }
                        else
                        {
                            strsql = "select* from " + tabelname + " where Memid =@Memid order by MsgId limit 0," + cout + "";
                            sqlparams = new SQLiteParameter[] { new SQLiteParameter("@Memid", memid) };
                        }
                    }

                    DataTable dt = new DataTable();
                    string strerr = database.ExecuteQuery(strsql, sqlparams, out dt);
                    if (!string.IsNullOrEmpty(strerr))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetPersonRecord:" + strerr);
                        }
                        return info;
                    }


                    // Rows are walked from last to first, so the list is in the reverse of the
                    // query order; for backview the descending result comes out oldest first.
                    for (int i = dt.Rows.Count - 1; i >= 0; i--)
                    {
                        string recordstr = dt.Rows[i]["Record"].ToString();
                        string msgid = dt.Rows[i]["MsgId"].ToString();
                        string sendtype = dt.Rows[i]["SendType"].ToString();
                        string success = dt.Rows[i]["Success"].ToString();
                        string newmsgid = dt.Rows[i]["NewMsgId"].ToString();
                        int sendtypeint = 0;
                        // The send time defaults to now and is replaced by MsgId parsed as a date;
                        // a MsgId that is not a date throws into the outer catch, which returns
                        // the rows already added.
                        string sendtimestr = System.DateTime.Now.ToString( "yyyy-MM-dd HH:mm:ss");
                        if (!string.IsNullOrEmpty(msgid))
                        {
                            DateTime sendtime = Convert.ToDateTime(msgid);
                            sendtimestr = sendtime.ToString( "yyyy-MM-dd HH:mm:ss");
                        }
                        // An empty SendType stays 0; a non-numeric one makes Convert.ToInt32 throw
                        // and also ends the read through the outer catch.
                        if (!string.IsNullOrEmpty(sendtype))
                        {
                            sendtypeint = Convert.ToInt32(sendtype);
                        }
                        //发送失败
                        int sucessint = 1;
                        // Only rows with SendType '1' can be marked failed, when Success is
                        // anything but '1'; every other row counts as delivered.
                        if (sendtype == "1" && success != "1")
                        {
                            sucessint = 0;
                        }
                        ChatRecord chatrecord = new ChatRecord(sendtypeint, sendtimestr, recordstr, "", msgid, sucessint, newmsgid);
                        info.Add(chatrecord);
                    }
                    return info;
                }
            }
            catch (Exception eee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetPersonRecord:" + eee.Message);
                }
                return info;
            }
        }

        /// <summary>
        /// 查询用户的最早聊天时间MsgId
        /// </summary>
        public static string GetPersonFirstRecord(String tabelname, String memid, databasetool database)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // Ascending MsgId with limit 1 gives the earliest message. An empty string
                    // comes back both when the chat has no rows and on any error, so callers
                    // cannot tell the two apart.
                    String strsql = "select * from " + tabelname + "  where Memid =@Memid order by MsgId asc limit 0,1 ";
                    DataTable dt = new DataTable();
                    string strerr = database.ExecuteQuery(strsql, new SQLiteParameter[] { new SQLiteParameter("@Memid", memid) }, out dt);

                    if (!string.IsNullOrEmpty(strerr))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetPersonFirstRecord:" + strerr);
                        }
                        return "";
                    }
                    string temmsgid = "";

                    if (dt.Rows.Count > 0)
                    {
                        temmsgid = dt.Rows[0]["MsgId"].ToString();
                    }

                    return temmsgid;
                }
            }
            catch (Exception e)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetPersonFirstRecord:" + e.Message);
                }

                return "";
            }
        }

        /// <summary>
        /// Group version of GetPersonRecord: rows match GroupId against the memid argument, and
        /// sender, sender name and the AtItem, AtItemMemid and AtMySelf columns are also read.
        /// isatmsgid only matters on the forward path with a non-empty msgid1, where it turns the
        /// comparison into &gt;= so the message at msgid1 itself is included.
        /// </summary>
        public static List<ChatRecord> GetGroupRecord(String tabelname, String memid, databasetool database, String msgid1, int cout, bool backview,bool isatmsgid=false)
        {
            List<ChatRecord> info = new List<ChatRecord>();
            try
            {
                lock (XmlHelper.m_Object)
                {
                    String strsql = "";
                    SQLiteParameter[] sqlparams = null;
                    if (backview)
                    {
                        strsql = "select* from " + tabelname + " where GroupId = @GroupId and  MsgId <@MsgId order by MsgId desc limit 0," + cout + "";
                        sqlparams = new SQLiteParameter[] { new SQLiteParameter("@GroupId", memid), new SQLiteParameter("@MsgId", msgid1) };
                    }
                    else
                    {
                       
                        if (!String.IsNullOrEmpty(msgid1))
                        {
                            if (isatmsgid)
                            {
                                strsql = "select* from " + tabelname + " where GroupId = @GroupId and  MsgId >=@MsgId order by MsgId limit 0," + cout + "";
                            }
                            else
                            {
                                strsql = "select* from " + tabelname + " where GroupId = @GroupId and  MsgId >@MsgId order by MsgId limit 0," + cout + "";
                            }                         
                            sqlparams = new SQLiteParameter[] { new SQLiteParameter("@GroupId", memid), new SQLiteParameter("@MsgId", msgid1) };
                        }
                        else
                        {
                            strsql = "select* from " + tabelname + " where GroupId = @GroupId order by MsgId limit 0," + cout + "";
                            sqlparams = new SQLiteParameter[] { new SQLiteParameter("@GroupId", memid) };
                        }
                    }

                    DataTable dt = new DataTable();
                    string strerr = database.ExecuteQuery(strsql, sqlparams, out dt);
                    if (!string.IsNullOrEmpty(strerr))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetGroupRecord:" + strerr);
                        }
                        return info;
                    }


                    // Unlike the person and robot readers, this loop keeps the query order, so
                    // backview results stay newest first.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string recordstr = dt.Rows[i]["Record"].ToString();
                        string msgid = dt.Rows[i]["MsgId"].ToString();
                        string userid = dt.Rows[i]["Sender"].ToString();
                        string username = dt.Rows[i]["SenderName"].ToString();
                        string success = dt.Rows[i]["Success"].ToString();
                        string newmsgid = dt.Rows[i]["NewMsgId"].ToString();
                        string atitem = dt.Rows[i]["AtItem"].ToString();
                        string atitemmemid = dt.Rows[i]["AtItemMemid"].ToString();
                        string atmyself = dt.Rows[i]["AtMySelf"].ToString();
                        string sender = dt.Rows[i]["Sender"].ToString();
                        int sendtypeint = 0;
                        // Sender decides the side: '-1' gives -2, the signed-in user's memId gives
                        // 1, anyone else gives 0. Only type 1 rows can be marked failed below.
                        if (userid== "-1")//公司公告发送用户idusreid=-1
                        {
                            sendtypeint = -2;
                        }else if (Func.PersonInfo.memId == userid)
                        {
                            sendtypeint = 1;
                        }
                       
                       
                        string sendtimestr = System.DateTime.Now.ToString( "yyyy-MM-dd HH:mm:ss");
                        if (!string.IsNullOrEmpty(msgid))
                        {
                            DateTime sendtime = Convert.ToDateTime(msgid);
                            sendtimestr = sendtime.ToString( "yyyy-MM-dd HH:mm:ss");
                        }
                        //发送失败
                        int sucessint = 1;
                        if (sendtypeint == 1 && success != "1")
                        {
                            sucessint = 0;
                        }
                        // userid and sender both come from the Sender column; the value is passed
                        // to the constructor and also set on the record's sender field.
                        ChatRecord chatrecord = new ChatRecord(sendtypeint, sendtimestr, recordstr, "", userid, username, msgid, sucessint, newmsgid, atitem, atitemmemid, atmyself);
                        chatrecord.sender = sender;
                        info.Add(chatrecord);
                    }
                    return info;
                }
            }
            catch (Exception eee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetPerSonRecord:" + eee.Message);
                }
                return info;
            }
        }

        /// <summary>
        /// 查询群的最早聊天时间MsgId
        /// </summary>
        public static string GetGroupFirstRecord(String tabelname, String memid, databasetool database)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // Same as GetPersonFirstRecord but keyed by GroupId; order by MsgId defaults
                    // to ascending.
                    String strsql = "select * from " + tabelname + " where GroupId=@GroupId order by MsgId limit 0,1 ";
                    DataTable dt = new DataTable();
                    string strerr = database.ExecuteQuery(strsql, new SQLiteParameter[] { new SQLiteParameter("@GroupId", memid) }, out dt);
                    if (!string.IsNullOrEmpty(strerr))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetGroupFirstRecord:" + strerr);
                        }
                        return "";
                    }
                    string temmsgid = "";

                    if (dt.Rows.Count > 0)
                    {
                        temmsgid = dt.Rows[0]["MsgId"].ToString();
                    }

                    return temmsgid;
                }
            }
            catch (Exception e)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetGroupFirstRecord:" + e.Message);
                }

                return "";
            }
        }

        /// <summary>
        /// Reads a robot conversation identified by both pubActId and robotbid, with the same
        /// paging rules as GetPersonRecord. Rows with a non-empty flowApplicationFormId are left
        /// out, and a row whose flowApplicationFormId is NULL also fails the = '' test.
        /// </summary>
        public static List<ChatRecord> GetRobotRecord(String tabelname, String pubActId, String robotbid, databasetool database, String msgid1, int cout, bool backview)
        {
            List<ChatRecord> info = new List<ChatRecord>();
            try
            {
                lock (XmlHelper.m_Object)
                {
                    String strsql = "";
                    SQLiteParameter[] sqlparams = null;
                    if (backview)
                    {
                        strsql = "select * from " + tabelname + " WHERE pubActId =@PubActId AND RobotID=@RobotID AND flowApplicationFormId='' and  MsgId <@MsgId order by MsgId desc limit 0," + cout + "";
                        sqlparams = new SQLiteParameter[] { new SQLiteParameter("@PubActId", pubActId), new SQLiteParameter("@RobotID", robotbid), new SQLiteParameter("@MsgId", msgid1) };
                    }
                    else
                    {
                      
                        if (!String.IsNullOrEmpty(msgid1))
                        {
                            strsql = "select * from " + tabelname + " WHERE pubActId =@PubActId AND RobotID=@RobotID AND flowApplicationFormId='' and  MsgId>@MsgId order by MsgId  limit 0," + cout + "";
                            sqlparams = new SQLiteParameter[] { new SQLiteParameter("@PubActId", pubActId), new SQLiteParameter("@RobotID", robotbid), new SQLiteParameter("@MsgId", msgid1) };
                        }
                        else
                        {
                            strsql = "select * from " + tabelname + " WHERE pubActId =@PubActId AND RobotID=@RobotID AND flowApplicationFormId='' order by MsgId  limit 0," + cout + "";
                            sqlparams = new SQLiteParameter[] { new SQLiteParameter("@PubActId", pubActId), new SQLiteParameter("@RobotID", robotbid) };
                        }
                    }
                    DataTable dt = new DataTable();
                    string strerr = database.ExecuteQuery(strsql, sqlparams, out dt);
                    if (!string.IsNullOrEmpty(strerr))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetRobotRecord:" + strerr);
                        }
                        return info;
                    }

                    // Walked last to first, like GetPersonRecord, so the list reverses the query
                    // order.
                    for (int i = dt.Rows.Count - 1; i >= 0; i--)
                    {
                        string robotid = dt.Rows[i]["RobotID"].ToString();
                        string recordstr = dt.Rows[i]["Record"].ToString();
                        string msgid = dt.Rows[i]["MsgId"].ToString();
                        string output = dt.Rows[i]["OutUrl"].ToString();
                        string sendtype = dt.Rows[i]["SendType"].ToString();
                        string newmsgid = dt.Rows[i]["NewMsgId"].ToString();
                        string sendtimestr = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        string answerurl = dt.Rows[i]["AnswerUrl"].ToString();
                        string robotname = dt.Rows[i]["RobotName"].ToString();
                        if (!string.IsNullOrEmpty(msgid))
                        {
                            // Here a MsgId that does not parse as a date keeps the current time
                            // instead of ending the read; a non-numeric SendType below still
                            // throws to the outer catch.
                            try
                            {
                                DateTime sendtime = Convert.ToDateTime(msgid);
                                sendtimestr = sendtime.ToString("yyyy-MM-dd HH:mm:ss");
                            }
                            catch
                            {
                            }
                        }
                        int sendtypeint = 0;
                        if (!string.IsNullOrEmpty(sendtype))
                        {
                            sendtypeint = Convert.ToInt32(sendtype);
                        }
                        // Robot records are always marked successful and carry OutUrl; the robot
                        // name is attached only to SendType 2 rows, the answer URL to every row.
                        ChatRecord chatrecord = new ChatRecord(sendtypeint, sendtimestr, recordstr, output, msgid, 1, newmsgid);
                        if (sendtypeint == 2)
                        {
                            chatrecord.Robotname = robotname;
                        }
                        chatrecord.Answerurl = answerurl;
                        info.Add(chatrecord);
                    }

                    return info;
                }
            }
            catch (Exception eee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetRobotRecord:" + eee.Message);
                }
                return info;
            }
        }
        
    }
}
