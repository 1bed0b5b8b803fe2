/*
 * Stores and reads chat-related data in SQLite tables: it deletes or clears rows, marks a voice
 * record read, reads favourite emotion file names, loads robot, group and personal chat history
 * between two MsgId bounds into ChatRecord lists, bulk-inserts robot records, and moves settings
 * lists from an encrypted XML file into tables. Every method except AddMultipleRecordToRobot holds
 * the shared XmlHelper.m_Object lock while it touches the database or the XML, so these helpers
 * and other code that takes that lock run one at a time. Failures are caught rather than thrown,
 * so callers see no effect or an empty or partial list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace solnotra.Tool
{
    public static partial class XmlHelper4
    {
        /// <summary>
        /// 删除某条记录
        /// </summary>
        /// <param name="tabelname">表名</param>
        /// <param name="databasetool">数据库</param>
        /// <param name="messagetype">信息类型，对方发来的还是我发给别人</param>
        /// <param name="msgid">信息序号</param>
        public static void DeleteOneRecordOfLatest(string tabelname, databasetool databasetool, int messagetype, string msgid)
        {
            // Removes the rows that match both the message direction type and the message id. The
            // type is bound as its decimal text, so messagetype 1 matches "1".
            try
            {
                // Taking the shared lock stops this delete from interleaving with other readers
                // and writers that also lock XmlHelper.m_Object.
                lock (XmlHelper.m_Object)
                {

                    // Table names cannot be bound as SQLite parameters, so tabelname is spliced
                    // into the text while the values go through @Type and @MsgId. A null msgid is
                    // bound as an empty string, which matches only rows whose MsgId is empty.
                    string sql = "delete from " + tabelname + " where Type=@Type and MsgId=@MsgId";
                    SQLiteParameter[] pars =
                    {
                        new SQLiteParameter("@Type", messagetype.ToString()),
                        new SQLiteParameter("@MsgId", msgid ?? ""),
                    };
                    DataTable dt = new DataTable();
                    // ExecuteQuery is used even for this delete. Its return value is treated as an
                    // error text, with empty meaning success, and the output table is never read.
                    string error = databasetool.ExecuteQuery(sql, pars, out dt);
                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            // A failed delete is only logged, with a time-of-day stamp and the
                            // method name; the caller gets no signal.
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   DeleteOneRecordOfLatest:" + error);
                        }
                    }





                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   DeleteOneRecordOfLatest:" + ex.Message);
                }
            }
        }
        /// <summary>
        /// 删除某类记录
        /// </summary>
        /// <param name="tabelname">表名</param>
        /// <param name="databasetool">数据库</param>
        /// <param name="type">类型</param>
        /// <param name="id">ID</param>
        public static void DeleteOneTypeRecord(string tabelname, databasetool databasetool, string type, string id)
        {
            // Deletes by either child id or parent id, depending on type. Both statements also
            // filter on Type, so only rows of that kind are removed.
            try
            {
                lock (XmlHelper.m_Object)
                {
                    string sql = "";
                    // Type "0" matches the id against SonId and "1" matches it against Parentid.
                    // For any other value, null included, sql stays empty and that empty text is
                    // what reaches ExecuteQuery.
                    if (type == "0")
                    {
                        sql = "delete from " + tabelname + " where Type=@Type and SonId=@Id";
                    }
                    else if (type == "1")
                    {
                        sql = "delete from " + tabelname + " where Type=@Type and Parentid=@Id";
                    }
                    // The Type parameter repeats the branch value. For example, type "1" with id
                    // "42" deletes the rows where Type is "1" and Parentid is "42".
                    SQLiteParameter[] pars =
                    {
                        new SQLiteParameter("@Type", type ?? ""),
                        new SQLiteParameter("@Id", id ?? ""),
                    };
                    DataTable dt = new DataTable();
                    string error = databasetool.ExecuteQuery(sql, pars, out dt);
                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   DeleteOneTypeRecord:" + error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   DeleteOneTypeRecord:" + ex.Message);
                }
            }
        }
        /// <summary>
        /// 排空所有
        /// </summary>
        public static void ClearAllRecordOfLatest(string tabelname, databasetool databasetool)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // There is no WHERE clause and no parameters, so every row of tabelname is
                    // removed; that is why null is passed as the parameter array.
                    string sql = "delete from " + tabelname;
                    DataTable dt = new DataTable();
                    string error = databasetool.ExecuteQuery(sql, null, out dt);
                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ClearAllRecordOfLatest:" + error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ClearAllRecordOfLatest:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 修改某条语音信息为已读
        /// </summary>
        /// <param name="tabelname">表名</param>
        /// <param name="type">信息类型，对方发来的还是我发给别人</param>
        /// <param name="msgid">信息序号</param>
        /// <param name="database">数据库</param>
        public static void ModifyLatestVoiceRead(string tabelname,  string type, string msgid, databasetool database)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // The message is looked up first because the new Record text is rebuilt from
                    // the stored one. An error from this lookup is not inspected; only the null
                    // and row-count check below decides whether to go on.
                    string sql = "SELECT *FROM " + tabelname + " where Type=@Type And MsgId=@MsgId";
                    DataTable table = new DataTable();
                    SQLiteParameter[] pars =
                    {
                        new SQLiteParameter("@Type", type ?? ""),
                        new SQLiteParameter("@MsgId", msgid ?? ""),
                    };
                    database.ExecuteQuery(sql, pars, out table);
                    if (table != null && table.Rows.Count > 0)
                    {
                        // Only the first matching row is read. If Type and MsgId match several
                        // rows, the update below still rewrites all of them with this row's
                        // values.
                        string record = table.Rows[0]["Record"].ToString();


                        // Skips the first five characters and takes everything up to the first
                        // ']'. A Record with no ']', or with a ']' before position five, makes
                        // Substring throw; control then ends in the catch and nothing is updated.
                        string fieldText = record.Substring(5, record.IndexOf("]") - 5);
                        // The bracketed body is separated by semicolons. For example, a body of
                        // "12;0;3456" splits into duration "12", a middle field "0" and size
                        // "3456".
                        string[] fields = fieldText.Split(new char[] { ';' });

                        // At least three fields are needed; with fewer, the stored record is left
                        // unchanged.
                        if (fields.Length > 2)
                        {
                            string duration = fields[0];//时长
                            string fileSize = fields[2];//文件大小
                            // The record is rebuilt from a fixed five-character prefix, the
                            // duration, a middle field of 1 and the size. The example body
                            // therefore becomes "12;1;3456", and any fields after the third are
                            // dropped.
                            record = "[语音消息" + duration + ";1;" + fileSize + "]";
                            // The update matches on Type and MsgId, the same as the lookup above.
                            sql = "UPDATE " + tabelname + " SET Record = @Record WHERE Type = @Type AND MsgId = @MsgId";
                            SQLiteParameter[] updatepars =
                            {
                                new SQLiteParameter("@Record", record),
                                new SQLiteParameter("@Type", type ?? ""),
                                new SQLiteParameter("@MsgId", msgid ?? ""),
                            };
                            // The UPDATE also goes through ExecuteQuery, and only its error text
                            // is used.
                            table = new DataTable();
                            var updateError = database.ExecuteQuery(sql, updatepars, out table);
                            if (!string.IsNullOrEmpty(updateError))
                            {
                                if (Func.LogErrorWrite)
                                {
                                    // This failure entry does not include the returned error text,
                                    // only the method name.
                                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ModifyLatestVoiceRead失败:");
                                }
                            }
                        }



                    }




                }
            }
            catch (Exception ex)
            {

                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ModifyLatestVoiceRead:" + ex.Message);
                }

            }
        }

   

        public static void GetFavouriteEmotion(string tabelname,databasetool databasetool,ref List<string> listfilename)
        {


            // The ref list is replaced with a new empty list before anything else. Whatever the
            // caller passed in is discarded, and a failure leaves the caller holding an empty
            // list.
            listfilename = new List<string>();
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // Rows come back sorted by CollectionTime ascending, so names are added
                    // starting from the lowest CollectionTime.
                    string sql = "select *from " + tabelname + " order by CollectionTime";
                    DataTable dt = new DataTable();
                    string error = databasetool.ExecuteQuery(sql, null, out dt);
                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "  GetFavouriteEmotion失败");
                        }
                    }
                    else
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string filename = dt.Rows[i]["FileName"].ToString();
                            // Empty names are skipped, and a name already in the list is not added
                            // again, so the first row of each file name fixes its position. For
                            // example, rows a, b, a give [a, b]. Contains scans the list, so the
                            // cost grows quadratically with the row count.
                            if (!String.IsNullOrEmpty(filename) && !listfilename.Contains(filename))
                            {
                                listfilename.Add(filename);
                            }
                        }
                    }




                }
            }
            catch (Exception ex)
            {

                // Unlike the other catch blocks here, this one logs without checking
                // Func.LogErrorWrite.
                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetFavouriteEmotion:" + ex.Message);
            }

        }


      

        public static List<ChatRecord> GetRobotRecord(string tabelname, string pubActId, string robotbid, databasetool database, string startmsgid1, string endmsgid1)
        {
            // The list is created before the try, so every exit, the catch included, returns a
            // non-null list.
            List<ChatRecord> chatlist = new List<ChatRecord>();
            try
            {

                lock (XmlHelper.m_Object)
                {
                    // Selects one robot's messages under one pubActId whose MsgId lies from
                    // startmsgid1 (included) up to endmsgid1 (excluded), ascending by MsgId. Both
                    // bounds are bound as text, and null becomes an empty string.
                    string sql = "select * from " + tabelname + " WHERE pubActId =@pubActId AND RobotID=@RobotID and  MsgId <@EndMsgId and  MsgId>=@StartMsgId order by MsgId";
                    SQLiteParameter[] pars =
                    {
                        new SQLiteParameter("@pubActId", pubActId ?? ""),
                        new SQLiteParameter("@RobotID", robotbid ?? ""),
                        new SQLiteParameter("@EndMsgId", endmsgid1 ?? ""),
                        new SQLiteParameter("@StartMsgId", startmsgid1 ?? ""),
                    };
                    DataTable table = new DataTable();
                    string error = database.ExecuteQuery(sql, pars, out table);

                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetRobotRecord:" + error);
                        }
                        // On a query error the empty list is returned rather than null, so callers
                        // can always iterate the result.
                        return chatlist;
                    }
                    else
                    {

                        // Walks the ascending rows backwards, so the returned list runs from the
                        // largest MsgId down. Rows with MsgIds A < B < C come out as C, B, A.
                        for (int j = (table.Rows.Count - 1); j >= 0; j--)
                        {
                            string rid = table.Rows[j]["RobotID"].ToString();
                            string msgcontent = table.Rows[j]["Record"].ToString();
                            string msgidid = table.Rows[j]["MsgId"].ToString();
                            string outurl = table.Rows[j]["OutUrl"].ToString();
                            string sendtype = table.Rows[j]["SendType"].ToString();
                            string newmsgid = table.Rows[j]["NewMsgId"].ToString();

                            // The current time is the fallback display time for a row whose MsgId
                            // is empty or does not parse as a date.
                            string time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); ;
                            string answerurl = table.Rows[j]["AnswerUrl"].ToString();
                            string robotname = table.Rows[j]["RobotName"].ToString();
                            if (!string.IsNullOrEmpty(msgidid))
                            {
                                try
                                {
                                    // MsgId is parsed as a date-time string. Convert.ToDateTime
                                    // follows the current culture, and a parse failure is
                                    // swallowed here so that only this row falls back to the
                                    // current time.
                                    DateTime dt = Convert.ToDateTime(msgidid);
                                    time = dt.ToString("yyyy-MM-dd HH:mm:ss");
                                }
                                catch
                                { }

                            }

                            int sendTypeNumber = 0;
                            if (!string.IsNullOrEmpty(sendtype))
                            {
                                // A non-numeric SendType throws here, outside the inner try. The
                                // outer catch then returns only the records built so far, not the
                                // whole range.
                                sendTypeNumber = Convert.ToInt32(sendtype);
                            }

                            ChatRecord chatRecord = new ChatRecord(sendTypeNumber, time, msgcontent, outurl, msgidid, 1, newmsgid);
                            // Only rows with SendType 2 carry the robot name, while Answerurl is
                            // set on every record.
                            if (sendTypeNumber == 2)
                            {
                                chatRecord.Robotname = robotname;
                            }
                            chatRecord.Answerurl = answerurl;
                            chatlist.Add(chatRecord);

                        }

                        return chatlist;

                    }

                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetRobotRecord:" + ex.Message);
                }
                return chatlist;
            }


        }

        public static List<ChatRecord> GetGroupRecord(string tabelname,  string memid, databasetool database, string startmsgid1, string endmsgid1)
        {
            List<ChatRecord> chatlist = new List<ChatRecord>();
            try
            {

                lock (XmlHelper.m_Object)
                {
                    // Uses the same half-open MsgId range as the robot query, filtered by GroupId;
                    // memid is passed in as the group id.
                    string sql = "select* from " + tabelname + " where GroupId = @GroupId and  MsgId <@EndMsgId and  MsgId>=@StartMsgId order by MsgId";
                    SQLiteParameter[] pars =
                    {
                        new SQLiteParameter("@GroupId", memid ?? ""),
                        new SQLiteParameter("@EndMsgId", endmsgid1 ?? ""),
                        new SQLiteParameter("@StartMsgId", startmsgid1 ?? ""),
                    };
                    DataTable table = new DataTable();
                    string error = database.ExecuteQuery(sql, pars, out table);

                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetGroupRecord:" + error);
                        }
                        return chatlist;
                    }
                    else
                    {

                        // Unlike the robot and personal readers, this loop keeps the ascending
                        // order, so the list runs from the smallest MsgId up.
                        for (int j = 0; j < table.Rows.Count; j++)
                        {
                            string msgcontent = table.Rows[j]["Record"].ToString();
                            string msgidid = table.Rows[j]["MsgId"].ToString();
                            //发生者ID
                            string sendid = table.Rows[j]["Sender"].ToString();
                            string sendname = table.Rows[j]["SenderName"].ToString();
                            string success = table.Rows[j]["Success"].ToString();
                            string newmsgid = table.Rows[j]["NewMsgId"].ToString();


                            string atitem = table.Rows[j]["AtItem"].ToString();
                            string atitemmemid = table.Rows[j]["AtItemMemid"].ToString();
                            string atmyself = table.Rows[j]["AtMySelf"].ToString();

                            // A sender of "-1" yields -2, and a sender equal to the signed-in
                            // member's Func.PersonInfo.memId yields 1. Every other sender yields
                            // 0.
                            int sendTypeNumber = 0;
                            if (sendid == "-1")
                            {
                                sendTypeNumber = -2;
                            }
                            else if (Func.PersonInfo.memId == sendid)
                            {
                                sendTypeNumber = 1;
                            }

                            string time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            if (!string.IsNullOrEmpty(msgidid))
                            {

                                // There is no inner try here. An unparseable MsgId throws into the
                                // outer catch, which returns the records added before that row.
                                DateTime dt = Convert.ToDateTime(msgidid);
                                time = dt.ToString("yyyy-MM-dd HH:mm:ss");
                            }


                            // Only the user's own messages (type 1) can get state 0. For example,
                            // a row sent by memId with Success "0" or empty gives 0, while
                            // messages from other senders always get 1.
                            int successState = 1;
                            if (sendTypeNumber == 1 && success != "1")
                            {
                                successState = 0;
                            }

                            // This ChatRecord overload also receives the sender id and name and
                            // the three At fields read above.
                            ChatRecord chatRecord = new ChatRecord(sendTypeNumber, time, msgcontent, "", sendid, sendname, msgidid, successState, newmsgid, atitem, atitemmemid, atmyself);
                            chatlist.Add(chatRecord);


                        }


                        return chatlist;
                    }
                }
            }

            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetPerSonRecord:" + ex.Message);
                }
                return chatlist;
            }

        }



        public static List<ChatRecord> GetPersonRecord(string tabelname, string memid, databasetool database, string startmsgid1, string endmsgid1)
        {


            List<ChatRecord> chatlist = new List<ChatRecord>();
            try
            {

                lock (XmlHelper.m_Object)
                {
                    // Reads one member's conversation over the same half-open MsgId range. SQLite
                    // returns it ascending, and the loop below reverses it.
                    string sql = "select* from " + tabelname + " where Memid =@Memid and  MsgId <@EndMsgId and  MsgId>=@StartMsgId order by MsgId";
                    SQLiteParameter[] pars =
                    {
                        new SQLiteParameter("@Memid", memid ?? ""),
                        new SQLiteParameter("@EndMsgId", endmsgid1 ?? ""),
                        new SQLiteParameter("@StartMsgId", startmsgid1 ?? ""),
                    };
                    DataTable table = new DataTable();
                    string error = database.ExecuteQuery(sql, pars, out table);

                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetPersonRecord:" + error);
                        }
                        return chatlist;
                    }
                    else
                    {

                        // As in GetRobotRecord, iterating from the last row puts the largest MsgId
                        // first in the result.
                        for (int j = (table.Rows.Count - 1); j >= 0; j--)
                        {
                            string msgcontent = table.Rows[j]["Record"].ToString();
                            string msgidid = table.Rows[j]["MsgId"].ToString();
                            //发生者ID
                            string sendtype = table.Rows[j]["SendType"].ToString();
                            string success = table.Rows[j]["Success"].ToString();
                            string newmsgid = table.Rows[j]["NewMsgId"].ToString();


                            int sendTypeNumber = 0;

                            string time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            if (!string.IsNullOrEmpty(msgidid))
                            {

                                // There is no inner try. A MsgId that Convert.ToDateTime rejects
                                // sends control to the outer catch, which returns the partial
                                // list.
                                DateTime dt = Convert.ToDateTime(msgidid);
                                time = dt.ToString("yyyy-MM-dd HH:mm:ss");

                            }
                            if (!string.IsNullOrEmpty(sendtype))
                            {
                                // A non-numeric SendType also throws to the outer catch. An empty
                                // SendType leaves the type at 0.
                                sendTypeNumber = Convert.ToInt32(sendtype);
                            }


                            int successState = 1;
                            // Compares the raw text, not sendTypeNumber. Only a SendType of
                            // exactly "1" with Success other than "1" gives 0; for example,
                            // SendType "1" with Success "" marks the message as failed.
                            if (sendtype == "1" && success != "1")
                            {
                                successState = 0;
                            }

                            ChatRecord chatRecord = new ChatRecord(sendTypeNumber, time, msgcontent, "", msgidid, successState, newmsgid);
                            chatlist.Add(chatRecord);


                        }


                        return chatlist;
                    }

                }
            }

            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetPersonRecord:" + ex.Message);
                }
                return chatlist;
            }

        }



        public static void AddMultipleRecordToRobot(string tabelname, databasetool databasetool,List<RobotChatRecord> ss1)
        { 
            try
            {

                // Returns early on null or empty input, which also guards the ss1[0] reads below.
                if (ss1 == null || ss1.Count <= 0)
                {
                    return;
                }
                // One parameterised insert is shared by all rows. The table name is spliced in
                // because SQLite cannot bind identifiers.
                string sql = "Insert into " + tabelname + "(pubActId,RobotID,Record,MsgId,SendType,OutUrl)VALUES(@pubActId1, @RobotID1,@Record1,@MsgId1,@SendType1,@OutUrl1)";


                // This array is filled from the first item only and names the six parameters of
                // the statement. The values of every item, the first included, are also placed in
                // the DataSet built next.
                SQLiteParameter[] pars =
                {
                    new SQLiteParameter("@pubActId1", ss1[0].pubActId),
                    new SQLiteParameter("@RobotID1", ss1[0].RobotID),
                    new SQLiteParameter("@Record1", ss1[0].Record),
                   new SQLiteParameter("@MsgId1", ss1[0].MsgId),
                   new SQLiteParameter("@SendType1", ss1[0].SendType),
                    new SQLiteParameter("@OutUrl1", ss1[0].OutUrl),
                };


                List<SQLiteParameter[]> listp = new List<SQLiteParameter[]>();

                DataSet ds = new DataSet();
                ds.Tables.Add(new DataTable());
                // Each column is named exactly like one parameter of the insert, including the '@'
                // and the trailing 1.
                ds.Tables[0].Columns.Add("@pubActId1");
                ds.Tables[0].Columns.Add("@RobotID1");
                ds.Tables[0].Columns.Add("@Record1");
                ds.Tables[0].Columns.Add("@MsgId1");
                ds.Tables[0].Columns.Add("@SendType1");
                ds.Tables[0].Columns.Add("@OutUrl1");
                // Adds one DataRow per RobotChatRecord, in list order, holding the six fields of
                // the insert.
                for (int i = 0; i < ss1.Count; i++)
                {

                    DataRow row = ds.Tables[0].NewRow();
                    row["@pubActId1"] = ss1[i].pubActId;
                    row["@RobotID1"] = ss1[i].RobotID;
                    row["@Record1"] = ss1[i].Record;
                    row["@MsgId1"] = ss1[i].MsgId;
                    row["@SendType1"] = ss1[i].SendType;
                    row["@OutUrl1"] = ss1[i].OutUrl;
                    ds.Tables[0].Rows.Add(row);
   

 

                }

                // The statement, the parameter array and the row table go to InsertMultipleData in
                // one call. A non-empty return counts as failure and is logged without its text.
                string result = databasetool.InsertMultipleData(sql, pars, ds);
                if (!string.IsNullOrEmpty(result))
                {
                    if (Func.LogErrorWrite)
                    {
                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "  AddMultipleRecordToRobot失败");
                    }
                }
 

            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   AddMultipleRecordToRobot:" + ex.Message);
                }

            }

        }
        /// <summary>  
        /// 将XML配置文件常用公司列表信息转移到数据库
        /// </summary>
        /// <param name="database"></param>
        /// <param name="concerdtabelname"></param>
        /// <param name="persontabelname"></param>
        /// <param name="xmlpath"></param>
        public static void CopySettingsInfoToDatabase(databasetool database, string concerdtabelname,string persontabelname, string xmlpath)
        {

            try
            {
                // GetSettingsCommonly and GetSettingsFriendCommonly take this same lock again. C#
                // Monitor locks are re-entrant for the thread that holds them, so this nesting
                // does not block.
                lock (XmlHelper.m_Object)
                {
                    #region 导入常用公司数据到表中
                    //判断常用公司是否已经导入成功，不然无法重试
                    string sql = "select count  (*)from    " + concerdtabelname;
                    DataTable table = new DataTable();
                    // Counts the rows already in the company table before importing. A failed
                    // count aborts the whole migration, including the person table.
                    string cecode = database.ExecuteQuery(sql, null, out table);
                    if (!string.IsNullOrEmpty(cecode))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   CopySettingsInfoToDatabase:" + cecode);
                         }
                        return;
                    }
                    if (table.Rows.Count > 0)
                    {

                      
                      
                      
                        string count = table.Rows[0][0].ToString();
                        // The import runs only when the count is empty, "0" or "1". With 2 or more
                        // rows, neither the company list nor the friend list below is copied.
                        if (string.IsNullOrEmpty(count) || count == "1" || count == "0")
                        {
                            //从XML获取关联列表
                            List<XmlHelper.Commonly> listcommnoly = GetSettingsCommonly(xmlpath);



                            // An empty company list skips that insert but still goes on to the
                            // friend import below.
                            if (listcommnoly.Count > 0)
                            {
                                DataSet da = new DataSet();
                                SQLiteParameter[] pars1 = null;
                                // ConstructConcerdCompanyPara fills sql, the DataSet and the
                                // parameter array by ref, and those three are passed straight on
                                // to InsertMultipleData.
                                ConstructConcerdCompanyPara(concerdtabelname, ref sql, ref da, ref pars1, listcommnoly);
                                cecode = database.InsertMultipleData(sql, pars1, da);
                                if (!string.IsNullOrEmpty(cecode))
                                {
                                    if (Func.LogErrorWrite)
                                    {
                                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   CopySettingsInfoToDatabase:" + cecode);
                                    }
                                    // A failed company insert returns before the friend list is
                                    // read, so the person table is left untouched.
                                    return;
                                }




                            }

                            #endregion

                            #region 导入群数据到表中


                            //从XML获取关联列表
                            listcommnoly = new List<XmlHelper.Commonly>();
                            // Both friend and group entries come from the CommonlyFriend node, and
                            // all of them go to persontabelname. The returned list is never null.
                            listcommnoly = GetSettingsFriendCommonly(xmlpath);



                            if (listcommnoly.Count > 0)
                            {
                                DataSet da = new DataSet();
                                SQLiteParameter[] pars1 = null;
                                // sql is overwritten here with the person-table statement,
                                // replacing the company statement from the step before.
                                ConstructGroupAndPersonPara(persontabelname, ref sql, ref da, 
                                    ref pars1, listcommnoly);
                                cecode = database.InsertMultipleData(sql, pars1, da);

                                if (!string.IsNullOrEmpty(cecode))
                                {
                                    if (Func.LogErrorWrite)
                                    {
                                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   CopySettingsInfoToDatabase:" + cecode);
                                    }
                                    return;
                                }
                            }
                            #endregion
                        }


                    }
                }

            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   CopySettingsInfoToDatabase:" + ex.Message);
                }
            }

        }


        private static List<XmlHelper.Commonly> GetSettingsFriendCommonly(string xmlpath)
        {

            List<XmlHelper.Commonly> list = new List<XmlHelper.Commonly>();
            try
            {

                lock (XmlHelper.m_Object)
                {
                    // The settings file is stored encrypted, and FileEncryptDecrypt.Decrypt
                    // returns its XML text. A decrypt or LoadXml failure lands in the catch and
                    // returns an empty list.
                    string xml = FileEncryptDecrypt.Decrypt(xmlpath);


                    XmlDocument document = new XmlDocument();
                    document.LoadXml(xml);

                    // A missing CommonlyFriend node is not treated as an error; an empty list is
                    // returned.
                    if (document.SelectSingleNode("Application/CommonlyFriend") == null)
                    {
                        return list;
                    }
                    XmlNodeList childNodes = document.SelectSingleNode("Application/CommonlyFriend").ChildNodes;

                    Dictionary<string, string> dictionary = new Dictionary<string, string>();
                    foreach (XmlNode node in childNodes)
                    {
                        // Each child is cast to XmlElement. A comment or text node among the
                        // children throws InvalidCastException, and the catch returns the entries
                        // collected up to that point.
                        XmlElement element = (XmlElement)node;
                        //公司ID
                        string pubActId = element.GetAttribute("MemID");

                        // Entries are unique by MemID, and the first occurrence wins. An element
                        // without MemID gets an empty id, so only the first such element is kept.
                        // The Where scan makes this quadratic in the number of children.
                        if (list.Where(item => item.pubActId == pubActId).FirstOrDefault() == null)
                        {
                            //NickName名字
                            string pubactname = element.GetAttribute("NickName");
                            //最近访问时间
                            string time = element.GetAttribute("chattime");
                            //对应的信息
                            string chatContent = element.GetAttribute("chatcontent");


                            //是否明星标签
                            string specical = element.GetAttribute("specical");

                            //是否免打扰

                            string nodisturb = element.GetAttribute("notdisturb");


                            string msgid1 = element.GetAttribute("msgid");

                            string addmsgid1 = element.GetAttribute("addmsgid");

                            string pergroupflag = element.GetAttribute("group");


                            //备注名
                            string noteName = element.GetAttribute("NoteName");


                            string istemplist = element.GetAttribute("istemp");


                            string chattoptime = element.GetAttribute("ChatTopTime");
                            // All flag attributes follow one rule: empty or "0" means false, and
                            // any other text, even "false", means true.
                            bool nodisturb1 = true;
                            if (string.IsNullOrEmpty(nodisturb) || nodisturb == "0")
                            {
                                nodisturb1 = false;
                            }
                            bool specicalflag = true;
                            if (string.IsNullOrEmpty(specical) || specical == "0")
                            {
                                specicalflag = false;
                            }

                            bool pergroup1 = true;

                            // For entries that are not groups, a non-empty NoteName replaces the
                            // NickName. For example, group="0", NickName "A" and NoteName "B" give
                            // "B", while group="1" keeps "A".
                            if (string.IsNullOrEmpty(pergroupflag) || pergroupflag == "0")
                            {
                                pergroup1 = false;
                                if (!String.IsNullOrEmpty(noteName))
                                {

                                    pubactname = noteName;
                                }
                            }


                            // The entry is built from the parsed flags and the raw msgid, addmsgid
                            // and ChatTopTime strings. istemp is set after construction using the
                            // same flag rule.
                            XmlHelper.Commonly comm = new XmlHelper.Commonly(pubActId, pubactname, chatContent, time, specicalflag, nodisturb1, false, pergroup1, addmsgid1, msgid1, chattoptime);


                            comm.istemp = true;
                            if (string.IsNullOrEmpty(istemplist) || istemplist == "0")
                            {
                                comm.istemp = false;
                            }










                            list.Add(comm);
                        }
                    }
                    return list;

                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetFriendCommonly:" + ex.Message);
                }

                return list;
            }


        }
        private static List<XmlHelper.Commonly> GetSettingsCommonly(string xmlpath)
        {
            List<XmlHelper.Commonly> list = new List<XmlHelper.Commonly>();
            try
            {

                lock (XmlHelper.m_Object)
                {
                    // Follows the same decrypt-and-parse path as GetSettingsFriendCommonly,
                    // reading the Commonly node instead.
                    string xml = FileEncryptDecrypt.Decrypt(xmlpath);


                    XmlDocument document = new XmlDocument();
                    document.LoadXml(xml);

                    if (document.SelectSingleNode("Application/Commonly") == null)
                    {
                        return list;
                    }
                    XmlNodeList childNodes = document.SelectSingleNode("Application/Commonly").ChildNodes;

                    Dictionary<string, string> dictionary = new Dictionary<string, string>();
                    foreach (XmlNode node in childNodes)
                    {
                        // The same cast rule applies: a non-element child ends the scan in the
                        // catch with a partial list.
                        XmlElement element = (XmlElement)node;
                        //公司ID
                        string pubActId = element.GetAttribute("pubActId");

                        //这个判断在这儿，确保不会有重复的插入，尤其是最近列表
                        if (list.Where(item => item.pubActId == pubActId).FirstOrDefault() == null)
                        {
                            //公司名字
                            string pubactname = element.GetAttribute("name");
                            //最近访问时间
                            string time = element.GetAttribute("chattime");
                            //对应的信息
                            string chatContent = element.GetAttribute("chatcontent");
                            //公司类型
                            string FullAmount = element.GetAttribute("FullAmount");


                            // Keeps the id, name, chat content, chat time and FullAmount text
                            // exactly as read, with no flag parsing in this reader.
                            XmlHelper.Commonly comm = new XmlHelper.Commonly(pubActId, pubactname, chatContent, time, FullAmount);




                            list.Add(comm);

                        }
                    }
                    return list;

                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetSettingsCommonly:" + ex.Message);
                }

                return list;
            }

        }



        /// <summary>  
        /// 常用公司
        /// </summary>
        /// <param name="database"></param>
        /// <param name="itemlist"></param>
        /// <param name="tabelname"></param>
        /// <param name="mycompanyid"></param>
        public static void UpdateMyConcerdCompany(databasetool database,Dictionary<string, string> itemlist, string tabelname, string mycompanyid)
        {

            try
            {
                lock (XmlHelper.m_Object)
                {
                    // The DataTable built here has the same thirteen columns as the insert
                    // statement further down, with one row per company to store.
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();
                    dt.Columns.Add("pubActId"); //账户  R2公司用户
                    dt.Columns.Add("pubActName");  //账户名字  R2公司名称
                    dt.Columns.Add("ModuleCout");  //插件个数   类型字段
                    dt.Columns.Add("ModuleName");  //插件内容   业务字段
                    dt.Columns.Add("ModuleCode");  //插件编码   业务编码
                    dt.Columns.Add("ModuleUrl");   //插件链接    
                    dt.Columns.Add("Classfiy");    //分类   官方帐号  公众号
                    dt.Columns.Add("EnableRemote");
                    dt.Columns.Add("FirstShortCode"); //拼音 首字母缩写  sf  顺丰  
                    dt.Columns.Add("FullAmount");    //  2手机  3全拼  1无拼音
 
                     //消息列表中的 专属部分
                    dt.Columns.Add("ChatContent");
                    dt.Columns.Add("ChatTime");

                    dt.Columns.Add("IsConcerd");//是否是常用公司
                    string sql = "";
                    SQLiteParameter[] pars1 = null;





                    List<DatsbaseConcerdInfo> geshu = new List<DatsbaseConcerdInfo>();
                    // Reads the rows currently stored so their module, short-code and chat fields
                    // can be carried over. geshu also decides whether the table must be emptied
                    // before the rewrite.
                    GetaAllMyConcerdCompany(database, tabelname, false, ref geshu);


                    // Every key of itemlist becomes a row, named by its dictionary value rather
                    // than by any name stored before.
                    foreach (string key in itemlist.Keys)
                    { 



                        DataRow team = dt.NewRow();

                        team["pubActId"] = key;
                        team["pubActName"] = itemlist[key];


                        DatsbaseConcerdInfo concerdInfo = geshu.Where(item => item.pubActId == key).FirstOrDefault();
                        // A company not yet stored gets empty module and chat fields, with
                        // FullAmount "1".
                        if (concerdInfo == null)
                        {


                            team["ModuleCout"] = "";
                            team["ModuleName"] = "";
                            team["ModuleCode"] = "";
                            team["ModuleUrl"] = "";
                            team["Classfiy"] = "";
                            team["EnableRemote"] = "";
                            team["FirstShortCode"] = "";
                            team["FullAmount"] = "1";
                            team["ChatContent"] ="";
                            team["ChatTime"] = "";

                            // IsConcerd is "1" for the key equal to mycompanyid and "2" for every
                            // other itemlist key. For example, keys X and Y with mycompanyid Y
                            // give X "2" and Y "1".
                            if (key == mycompanyid)
                            {
                                team["IsConcerd"] = "1";
                            }
                            else
                            {
                                team["IsConcerd"] = "2";
                            }

                        }
                        else
                        {


                            team["ModuleCout"] = concerdInfo.ModuleCout;
                            team["ModuleName"] = concerdInfo.ModuleName;
                            team["ModuleCode"] = concerdInfo.ModuleCode;
                            team["ModuleUrl"] = concerdInfo.ModuleUrl;
                            team["Classfiy"] = concerdInfo.classfiy;
                            team["EnableRemote"] = concerdInfo.EnableRemote;
                            team["FirstShortCode"] = concerdInfo.FirstShortCode;
                            team["FullAmount"] = concerdInfo.FullAmount;
                            team["ChatContent"] = concerdInfo.ChatContent;
                            team["ChatTime"] = concerdInfo.ChatTime; 

                            if (key == mycompanyid)
                            {
                                team["IsConcerd"] = "1";
                            }
                            else
                            {
                                team["IsConcerd"] = "2";
                            }

                        }
                        dt.Rows.Add(team);
                    }



                    // A mycompanyid that is not in itemlist is kept, with IsConcerd "0" and its
                    // stored name, only if it is already in the table. Otherwise no row is written
                    // for it.
                    if (!String.IsNullOrEmpty(mycompanyid) && !itemlist.ContainsKey(mycompanyid))
                    {
                       

                        DataRow team = dt.NewRow();

                        team["pubActId"] = mycompanyid;

                        DatsbaseConcerdInfo concerdInfo = geshu.Where(item => item.pubActId == mycompanyid).FirstOrDefault();
                        if (concerdInfo != null)
                        {
                            team["pubActName"] = concerdInfo.pubActName;
                            team["ModuleCout"] = concerdInfo.ModuleCout;
                            team["ModuleName"] = concerdInfo.ModuleName;
                            team["ModuleCode"] = concerdInfo.ModuleCode;
                            team["ModuleUrl"] = concerdInfo.ModuleUrl;
                            team["Classfiy"] = concerdInfo.classfiy;
                            team["EnableRemote"] = concerdInfo.EnableRemote;
                            team["FirstShortCode"] = concerdInfo.FirstShortCode;
                            team["FullAmount"] = concerdInfo.FullAmount;
                            team["ChatContent"] = concerdInfo.ChatContent;
                            team["ChatTime"] = concerdInfo.ChatTime;
                            team["IsConcerd"] = "0";
                            dt.Rows.Add(team);
                        }


                    }

                    ds.Tables.Add(dt);

                    // cid first supplies the value of every parameter in pars, and it is later
                    // reused to hold the insert's error text.
                    string cid = "123";

                    sql = "Insert into " + tabelname + "(pubActId,pubActName,ModuleCout,ModuleName,ModuleCode,ModuleUrl,Classfiy,EnableRemote,FirstShortCode,FullAmount,ChatContent,ChatTime,IsConcerd)VALUES(@pubActId1, @pubActName1,@ModuleCout1,@ModuleName1,@ModuleCode1,@ModuleUrl1,@Classfiy1,@EnableRemote1,@FirstShortCode1,@FullAmount1,@ChatContent1,@ChatTime1,@IsConcerd1)";
                    SQLiteParameter[] pars = {
                            new SQLiteParameter("@pubActId1", cid),
                            new SQLiteParameter("@pubActName1", cid),
                            new SQLiteParameter("@ModuleCout1", cid),
                            new SQLiteParameter("@ModuleName1", cid),
                            new SQLiteParameter("@ModuleCode1", cid),
                            new SQLiteParameter("@ModuleUrl1", cid),
                            new SQLiteParameter("@Classfiy1", cid),
                            new SQLiteParameter("@EnableRemote1", cid),
                            new SQLiteParameter("@FirstShortCode1", cid),
                            new SQLiteParameter("@FullAmount1", cid),
                             new SQLiteParameter("@ChatContent1", cid),
                              new SQLiteParameter("@ChatTime1", cid),
                            new SQLiteParameter("@IsConcerd1", cid)
                        };
                    List<SQLiteParameter[]> listp = new List<SQLiteParameter[]>();

                    string deleteerror = "";
                    // The table is emptied only when it already had rows, so the insert below
                    // replaces the whole content rather than merging into it. If
                    // GetaAllMyConcerdCompany returned nothing, no delete is issued.
                    if (geshu.Count > 0)
                    {
                        string deletesql = "delete from " + tabelname ;
                        deleteerror = database.ExecuteNonQuery(deletesql);
                    }

                    // The insert runs only if the delete succeeded or was skipped. A failed delete
                    // is not logged and leaves the old rows in place, and the delete is not undone
                    // if the insert then fails.
                    if (string.IsNullOrEmpty(deleteerror))
                    {

                        cid = database.InsertMultipleData(sql, pars, ds);
                        if (!string.IsNullOrEmpty(cid))
                        {
                            if (Func.LogErrorWrite)
                            {
                                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateMyConcerdCompany:" + cid);
                            }
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateMyConcerdCompany:" + ex.Message);
                }

            }


        }


    }


}
