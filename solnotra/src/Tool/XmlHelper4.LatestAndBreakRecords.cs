/*
 * Reads and writes several SQLite tables in the local message store. These are a latest-message
 * table keyed by MsgId, a favourite-emoticon table keyed by FileName, a table of individually
 * deleted chat records, and a per-conversation breakpoint table that decides whether history must
 * be fetched from the server. Every method takes the table name and a databasetool, and holds
 * XmlHelper.m_Object for the whole operation, so it is serialised with all other code using that
 * lock. A non-empty error string from databasetool, or an exception, is logged when
 * Func.LogErrorWrite is set and never reaches the caller. Failures leave ref outputs unchanged,
 * return false, or return an empty list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using Newtonsoft.Json;

namespace solnotra.Tool
{
    public static partial class XmlHelper4
    {
        #region 最新消息表(LatestNews):MsgId为主键

        /// <summary>
        /// 取最新的cout条消息,新的在前
        /// </summary>
        public static void GetLatestNews(string tabelname, databasetool database, int cout, ref DataTable dt)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // LIMIT is bound as a parameter; SQLite treats a negative value as no limit,
                    // so a negative cout returns every row.
                    string sql = "select * from " + tabelname + " order by MsgId desc limit @Cout";
                    SQLiteParameter[] pars = { new SQLiteParameter("@Cout", cout) };
                    DataTable table = new DataTable();
                    // databasetool reports failure through the returned string rather than by
                    // throwing; an empty string means success.
                    string error = database.ExecuteQuery(sql, pars, out table);
                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetLatestNews:" + error);
                        }
                        return;
                    }
                    // The caller's table is replaced only on success, so after an error dt still
                    // holds whatever was passed in.
                    dt = table;
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetLatestNews:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 添加一条最新消息;同一MsgId的旧记录被替换
        /// </summary>
        public static void AddNewRecordToLatset(string tabelname, databasetool database, LatestRecord record)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // Because MsgId is the primary key, "insert or replace" deletes any row with
                    // the same MsgId and inserts this one, so every column comes from the new
                    // record. Null fields are stored as "0" for Type and "" for everything else.
                    string sql = "insert or replace into " + tabelname + "(Type,Parentid,ParentName,SonId,SonName,Record,Standby1Type,Additional,MsgId)" +
                                 "values(@Type,@Parentid,@ParentName,@SonId,@SonName,@Record,@Standby1Type,@Additional,@MsgId)";
                    SQLiteParameter[] pars =
                    {
                        new SQLiteParameter("@Type", record.Type ?? "0"),
                        new SQLiteParameter("@Parentid", record.Parentid ?? ""),
                        new SQLiteParameter("@ParentName", record.ParentName ?? ""),
                        new SQLiteParameter("@SonId", record.SonId ?? ""),
                        new SQLiteParameter("@SonName", record.SonName ?? ""),
                        new SQLiteParameter("@Record", record.Record ?? ""),
                        new SQLiteParameter("@Standby1Type", record.Standby1Type ?? ""),
                        new SQLiteParameter("@Additional", record.Additional ?? ""),
                        new SQLiteParameter("@MsgId", record.MsgId ?? ""),
                    };
                    string error = database.ExecuteNonQuery(sql, pars);
                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   AddNewRecordToLatset:" + error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   AddNewRecordToLatset:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 取某条消息的内容(Record)
        /// </summary>
        public static void GetOneMessage(string tabelname, databasetool database, string msgid, ref string content)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    string sql = "select Record from " + tabelname + " where MsgId=@MsgId";
                    SQLiteParameter[] pars = { new SQLiteParameter("@MsgId", msgid ?? "") };
                    DataTable dt = new DataTable();
                    string error = database.ExecuteQuery(sql, pars, out dt);
                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetOneMessage:" + error);
                        }
                    }
                    else if (dt.Rows.Count > 0)
                    {
                        // MsgId is the primary key, so at most one row comes back; if there is
                        // none, or the query fails, content keeps its incoming value.
                        content = dt.Rows[0]["Record"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetOneMessage:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 好友申请的处理结果("已同意"/"已拒绝")写入Additional
        /// </summary>
        public static void UpdateAddFriendStateRecord(string tabelname, databasetool database, string type, string memid, string state, string msgid)
        {
            // A row is updated only when Type, SonId and MsgId all match; a null argument becomes
            // "" and then matches only rows stored with an empty value.
            UpdateLatestColumn(tabelname, database, "Additional", state, "Type=@Type and SonId=@SonId and MsgId=@MsgId",
                new SQLiteParameter[] { new SQLiteParameter("@Type", type ?? ""), new SQLiteParameter("@SonId", memid ?? ""), new SQLiteParameter("@MsgId", msgid ?? "") }, "UpdateAddFriendStateRecord");
        }

        /// <summary>
        /// 办公消息已处理后的新内容
        /// </summary>
        public static void UpdateLatestOfficeRead(string tabelname, databasetool database, string robotid, string companyid, string msgid, string contentnew)
        {
            // Replaces the whole Record text of the row with this MsgId.
            UpdateLatestColumn(tabelname, database, "Record", contentnew, "MsgId=@MsgId",
                new SQLiteParameter[] { new SQLiteParameter("@MsgId", msgid ?? "") }, "UpdateLatestOfficeRead");
        }

        private static void UpdateLatestColumn(string tabelname, databasetool database, string column, string value, string where, SQLiteParameter[] wherepars, string name)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // For column "Additional" and where "MsgId=@MsgId", the text becomes "UPDATE t
                    // SET Additional=@Value WHERE MsgId=@MsgId".
                    string sql = "UPDATE " + tabelname + " SET " + column + "=@Value WHERE " + where;
                    // The caller's where parameters are copied into a new list so @Value can be
                    // added without changing the array passed in.
                    List<SQLiteParameter> pars = new List<SQLiteParameter>(wherepars);
                    pars.Add(new SQLiteParameter("@Value", value ?? ""));
                    string error = database.ExecuteNonQuery(sql, pars.ToArray());
                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   " + name + ":" + error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   " + name + ":" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 文件消息的传输状态及保存路径(savepath为空时保留原路径)
        /// </summary>
        public static void UpdateLatestTransferFileState(string tabelname, string groupid, string memid, string msgid, string state, string savepath, databasetool database)
        {
            // Passing null for the length keeps the stored TotalLength.
            UpdateLatestFileRecord(tabelname, msgid, database, state, savepath, null, "UpdateLatestTransferFileState");
        }

        /// <summary>
        /// 文件消息的文件总长度
        /// </summary>
        public static void UpdateLatestTransferFileLength(string tabelname, string groupid, string memid, string msgid, string totallength, databasetool database)
        {
            // Passing null for state and savepath keeps their stored values.
            UpdateLatestFileRecord(tabelname, msgid, database, null, null, totallength, "UpdateLatestTransferFileLength");
        }

        /// <summary>
        /// 改写"[文件"+JSON+"]"形式的记录,只改给出的项(键与UpdateTransferFileState相同)
        /// </summary>
        private static void UpdateLatestFileRecord(string tabelname, string msgid, databasetool database, string state, string savepath, string totallength, string name)
        {
            // The read and the rewrite both happen inside one lock, so no other writer using
            // m_Object can change the record between them.
            try
            {
                lock (XmlHelper.m_Object)
                {
                    string sql = "select Record from " + tabelname + " where MsgId=@MsgId";
                    DataTable dt = new DataTable();
                    string error = database.ExecuteQuery(sql, new SQLiteParameter[] { new SQLiteParameter("@MsgId", msgid ?? "") }, out dt);
                    // A missing row ends the method silently; only a query error is logged.
                    if (!string.IsNullOrEmpty(error) || dt.Rows.Count == 0)
                    {
                        if (!string.IsNullOrEmpty(error) && Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   " + name + ":" + error);
                        }
                        return;
                    }
                    string old = dt.Rows[0]["Record"].ToString();
                    // Record is stored as "[文件" followed by JSON and then "]". The code skips the
                    // three leading characters and drops the closing bracket; a 50-character
                    // record yields Substring(3, 46). A record of any other shape throws and is
                    // logged by the catch below.
                    _ChatPanel.ResourceTool.RecordFileInfo rinfo = JsonConvert.DeserializeObject<_ChatPanel.ResourceTool.RecordFileInfo>(old.Substring(3, old.Length - 4));
                    Dictionary<object, object> recordinfodic = new Dictionary<object, object>();
                    // The JSON is rebuilt with a fixed key set, and FileName is reduced to its
                    // bare file name.
                    recordinfodic.Add("FileName", System.IO.Path.GetFileName(rinfo.FileName));
                    recordinfodic.Add("FileType", rinfo.FileType);
                    // SavePath keeps the old value when the new one is null or empty. State and
                    // TotalLength below are replaced whenever they are non-null, so an empty
                    // string clears them.
                    recordinfodic.Add("SavePath", string.IsNullOrEmpty(savepath) ? rinfo.SavePath : savepath);
                    recordinfodic.Add("PcSend", rinfo.PcSend);
                    recordinfodic.Add("ImageName", rinfo.ImageName);
                    recordinfodic.Add("FilePath", rinfo.FilePath);
                    recordinfodic.Add("FileSize", rinfo.FileSize);
                    recordinfodic.Add("State", state ?? rinfo.State);
                    // The key is written as "UploadID"; Json.NET matches property names
                    // case-insensitively on read, so it maps back to uploadid on the next update.
                    recordinfodic.Add("UploadID", rinfo.uploadid);
                    recordinfodic.Add("TotalLength", totallength ?? rinfo.TotalLength);
                    // The same prefix and bracket are written back, so later updates can strip
                    // them the same way.
                    string record = "[文件" + JsonConvert.SerializeObject(recordinfodic) + "]";
                    sql = "UPDATE " + tabelname + " SET Record=@Record WHERE MsgId=@MsgId";
                    error = database.ExecuteNonQuery(sql, new SQLiteParameter[] { new SQLiteParameter("@Record", record), new SQLiteParameter("@MsgId", msgid ?? "") });
                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   " + name + ":" + error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   " + name + ":" + ex.Message);
                }
            }
        }

        #endregion

        #region 收藏的表情(FavoriteExpression)

        /// <summary>
        /// 收藏一个表情;已收藏的只更新收藏时间(isexit为true)
        /// </summary>
        /// <returns>写库成功返回true</returns>
        public static bool AddEmotion(string tabelname, databasetool database, string filename, string time, ref bool isexit)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // A lookup by FileName decides between updating the existing row and inserting
                    // a new one.
                    string sql = "select * from " + tabelname + " where FileName=@FileName";
                    DataTable dt = new DataTable();
                    string error = database.ExecuteQuery(sql, new SQLiteParameter[] { new SQLiteParameter("@FileName", filename ?? "") }, out dt);
                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   AddEmotion:" + error);
                        }
                        return false;
                    }
                    // isexit is set only after the lookup succeeds; if the lookup fails, the
                    // caller's value is left unchanged.
                    isexit = dt.Rows.Count > 0;
                    if (isexit)
                    {
                        // For a row that already exists, only CollectionTime changes.
                        sql = "UPDATE " + tabelname + " SET CollectionTime=@CollectionTime WHERE FileName=@FileName";
                    }
                    else
                    {
                        sql = "insert into " + tabelname + "(CollectionTime,FileName)values(@CollectionTime,@FileName)";
                    }
                    SQLiteParameter[] pars = { new SQLiteParameter("@CollectionTime", time ?? ""), new SQLiteParameter("@FileName", filename ?? "") };
                    error = database.ExecuteNonQuery(sql, pars);
                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   AddEmotion:" + error);
                        }
                        return false;
                    }
                    // true means the update or insert reported no error.
                    return true;
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   AddEmotion:" + ex.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// 删除一个收藏的表情
        /// </summary>
        /// <returns>写库成功返回true</returns>
        public static bool DeleteEmotion(string tabelname, databasetool database, string filename)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // Deleting a FileName that is not stored is not an error, so the method still
                    // returns true.
                    string sql = "delete from " + tabelname + " where FileName=@FileName";
                    string error = database.ExecuteNonQuery(sql, new SQLiteParameter[] { new SQLiteParameter("@FileName", filename ?? "") });
                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   DeleteEmotion:" + error);
                        }
                        return false;
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   DeleteEmotion:" + ex.Message);
                }
                return false;
            }
        }

        #endregion

        #region 逐条删除的记录(DeleteOneRecord):群为Type 1与Parentid,好友为Type 0与SonId

        /// <summary>
        /// 记下被删除的一条聊天记录
        /// </summary>
        public static void AddNewRecordToDelete(string tabelname, databasetool database, string type, string groupid, string memid, string msgid)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // "insert or replace" means that a row colliding with a uniqueness constraint
                    // of the table is overwritten instead of failing. Per the region rule, a group
                    // deletion passes Type "1" with the group in Parentid, and a friend deletion
                    // passes Type "0" with the member in SonId.
                    string sql = "insert or replace into " + tabelname + "(Type,Parentid,SonId,MsgId)values(@Type,@Parentid,@SonId,@MsgId)";
                    SQLiteParameter[] pars =
                    {
                        new SQLiteParameter("@Type", type ?? "0"),
                        new SQLiteParameter("@Parentid", groupid ?? ""),
                        new SQLiteParameter("@SonId", memid ?? ""),
                        new SQLiteParameter("@MsgId", msgid ?? ""),
                    };
                    string error = database.ExecuteNonQuery(sql, pars);
                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   AddNewRecordToDelete:" + error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   AddNewRecordToDelete:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 某个会话在(mintime, maxtime)之间被删除的记录的MsgId
        /// </summary>
        public static List<string> GetDeleteAllRecord(string tabelname, databasetool database, string type, string groupid, string memid, string mintime, string maxtime)
        {
            List<string> list = new List<string>();
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // Both bounds are exclusive, so a MsgId equal to mintime or maxtime is not
                    // returned. A conversation matches only when Type, Parentid and SonId are all
                    // equal to the stored values.
                    string sql = "select MsgId from " + tabelname + " where Type=@Type and Parentid=@Parentid and SonId=@SonId and MsgId>@MinTime and MsgId<@MaxTime";
                    SQLiteParameter[] pars =
                    {
                        new SQLiteParameter("@Type", type ?? "0"),
                        new SQLiteParameter("@Parentid", groupid ?? ""),
                        new SQLiteParameter("@SonId", memid ?? ""),
                        new SQLiteParameter("@MinTime", mintime ?? ""),
                        new SQLiteParameter("@MaxTime", maxtime ?? ""),
                    };
                    DataTable dt = new DataTable();
                    string error = database.ExecuteQuery(sql, pars, out dt);
                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetDeleteAllRecord:" + error);
                        }
                        // On a query error or an exception the list comes back empty, never null.
                        return list;
                    }
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        list.Add(dt.Rows[i]["MsgId"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetDeleteAllRecord:" + ex.Message);
                }
            }
            return list;
        }

        #endregion

        #region 历史记录的断点(LoginTableName)
        // 每个会话(MemidOrGroupID, ChatType)一行:LoginTime为断点,从断点到最新的本地记录是连续的;
        // RemainCout为"0"时断点之前服务器上已没有记录(已取完或已删除),否则断点之前可能还有记录。

        /// <summary>
        /// 断点之前已没有记录:服务器返回不足一页(断点为最早的一条),或会话记录已删除(isdelete,断点为删除时间)
        /// </summary>
        public static void UpdateBreakRecord(string tabelname, databasetool database, string id, string type, string msgid, bool isdelete)
        {
            // This overload always stores TotalCout "0" and RemainCout "0", which marks that
            // nothing earlier is left on the server.
            SetBreakRecord(tabelname, database, id, type, msgid, "0", "0");
        }

        /// <summary>
        /// 服务器返回了多于一页的记录:断点为其中最早的一条,之前可能还有记录
        /// </summary>
        public static void UpdateBreakRecord(string tabelname, databasetool database, string id, string type, List<ChatRecord> list)
        {
            // A null or empty list leaves the stored breakpoint unchanged.
            if (list == null || list.Count == 0)
            {
                return;
            }
            // list[0] is taken as the earliest record. For a page of 20, this stores LoginTime as
            // list[0].MsgID, TotalCout "20" and RemainCout "1".
            SetBreakRecord(tabelname, database, id, type, list[0].MsgID, list.Count.ToString(), "1");
        }

        /// <summary>
        /// Replaces the conversation's breakpoint row, keeping one row per MemidOrGroupID and
        /// ChatType pair. NewMsgid is written with the same value as LoginTime, and RobotID is left
        /// empty.
        /// </summary>
        private static void SetBreakRecord(string tabelname, databasetool database, string id, string type, string msgid, string totalcout, string remaincout)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    SQLiteParameter[] pars =
                    {
                        new SQLiteParameter("@LoginTime", msgid ?? ""),
                        new SQLiteParameter("@MemidOrGroupID", id ?? ""),
                        new SQLiteParameter("@ChatType", type ?? "0"),
                        new SQLiteParameter("@TotalCout", totalcout),
                        new SQLiteParameter("@RemainCout", remaincout),
                    };
                    // The delete and the insert are sent as a single command text with shared
                    // parameters, so the old row is gone before the new one is added.
                    string sql = "delete from " + tabelname + " where MemidOrGroupID=@MemidOrGroupID and ChatType=@ChatType;" +
                                 "insert into " + tabelname + "(LoginTime,MemidOrGroupID,RobotID,ChatType,TotalCout,NewMsgid,RemainCout)values(@LoginTime,@MemidOrGroupID,'',@ChatType,@TotalCout,@LoginTime,@RemainCout)";
                    string error = database.ExecuteNonQuery(sql, pars);
                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateBreakRecord:" + error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateBreakRecord:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 本地的一页记录(first到last,按NewMsgId)能否直接显示;ifbreak为true时要向服务器取。
        /// 没有断点记录,或断点之前还有记录而这一页不满(isfullpage为false)、为空或越过断点时,ifbreak为true。
        /// </summary>
        public static void GetIfBreak(string tabelname, databasetool database, string first, string last, string firstshowmsgid, string id, string type, bool isfullpage, ref bool ifbreak)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    string sql = "select * from " + tabelname + " where MemidOrGroupID=@MemidOrGroupID and ChatType=@ChatType";
                    SQLiteParameter[] pars = { new SQLiteParameter("@MemidOrGroupID", id ?? ""), new SQLiteParameter("@ChatType", type ?? "0") };
                    DataTable dt = new DataTable();
                    string error = database.ExecuteQuery(sql, pars, out dt);
                    // When there is no breakpoint row, or the lookup fails, the page is always
                    // fetched from the server; a lookup error here is not logged.
                    if (!string.IsNullOrEmpty(error) || dt.Rows.Count == 0)
                    {
                        ifbreak = true;
                        return;
                    }
                    string breakmsgid = dt.Rows[0]["LoginTime"].ToString();
                    bool remain = dt.Rows[0]["RemainCout"].ToString() != "0";
                    // A RemainCout of "0" makes ifbreak false whatever the page holds. With
                    // breakpoint "100": a full page whose first is "120" gives false, so local
                    // records are shown; first "090" gives true. The comparison is ordinal and
                    // character by character, so "99" counts as greater than "100".
                    ifbreak = remain && (string.IsNullOrEmpty(first) || !isfullpage || string.CompareOrdinal(first, breakmsgid) < 0);
                }
            }
            catch (Exception ex)
            {
                // Any exception is treated as a break, so the caller falls back to the server.
                ifbreak = true;
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetIfBreak:" + ex.Message);
                }
            }
        }

        #endregion
    }
}
