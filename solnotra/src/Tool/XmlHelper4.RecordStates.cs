/*
 * Keeps per-conversation message rows in SQLite tables in step with chat events. It marks voice
 * messages as played, records whether a send succeeded, patches file-transfer details, and reads
 * history counts, emoji file names, group nicknames and a one-row table of load flags. Every
 * method takes a table name and a databasetool and builds parameterized SQL; all but the two
 * nickname methods run inside a lock on XmlHelper.m_Object, so each select-then-write acts as one
 * step. Voice records are strings shaped "[语音消息name;flag;duration]" and file records are "[文件"
 * plus JSON plus "]"; both are parsed, rebuilt and written back whole. Exceptions are caught and
 * logged inside each method, and results reach callers only through ref parameters.
 */
using System;
using System.Data;
using System.Linq;
using Newtonsoft.Json;
using System.Data.SQLite;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace solnotra.Tool
{
    /// <summary>
    /// 数据库内信息的更新查询删除添加等功能
    /// 数据库封装于databasetool文件中
    /// </summary>
    public static partial class XmlHelper4
    {
        #region 会话内消息的操作 好友消息
        /// <summary>
        /// 更新语音为已播放的状态
        /// </summary>
        public static void ModifyFriendVoiceRead(string tabelname, string memid, string msgid, databasetool database
            , string voicepath11, string time11)
        {
            // The whole body sits in one try, so any failure ends here. That includes a Substring
            // exception from a malformed Record, a query error or an insert error. It produces at
            // most a log line when Func.LogErrorWrite is set, and the caller gets no return value
            // or exception to react to.
            try
            {
                //修改消息的已读未读
                lock (XmlHelper.m_Object)
                {
                    // Table names cannot be bound as SQL parameters, so tabelname is concatenated
                    // into the text while Memid and MsgId go through SQLiteParameter. Because the
                    // lock on XmlHelper.m_Object is held from here to the final write, another
                    // helper using the same lock cannot change the row between this select and the
                    // update or insert below.
                    string str_sql = @"SELECT *FROM " + tabelname + " where Memid =@Memid AND MsgId=@MsgId";
                    SQLiteParameter[] sqlpara = { new SQLiteParameter("@Memid", memid), new SQLiteParameter("@MsgId", msgid) };
                    DataTable dt = new DataTable();
                    string errMsg = database.ExecuteQuery(str_sql, sqlpara, out dt);

                    //获取数据
                    List<PersonChatRecord> personchatrecord = new List<PersonChatRecord>();
                    // When the select fails, this block is skipped and the list stays empty.
                    // Control then falls through to the insert branch, so a read error leads to
                    // adding a new played record rather than updating the existing one.
                    if (string.IsNullOrEmpty(errMsg))
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string record = dt.Rows[i]["Record"].ToString(); //record
                            // The slice skips the five-character "[语音消息" prefix and stops at the
                            // first "]". Example: "[语音消息a.wav;0;5]" has "]" at index 14, so
                            // Substring(5, 9) yields "a.wav;0;5", which splits into name "a.wav",
                            // flag "0" and duration "5". A Record without "]" gives a negative
                            // length, throws, and lands in the catch.
                            string[] fields = record.Substring(5, record.IndexOf("]") - 5).Split(';');
                            // A row with fewer than three fields is neither collected nor treated
                            // as played. If every row looks like that, the list stays empty and a
                            // new record is inserted below.
                            if (fields.Length > 2)
                            {
                                // Flag "1" means the voice is already marked as played. The method
                                // returns at once without writing, so a repeated call for the same
                                // message neither updates nor inserts anything.
                                if (fields[1] != "1")
                                {
                                    //添加到列表
                                    PersonChatRecord pc_Cord = new PersonChatRecord(memid, record, msgid, 0, "1");
                                    // Only not-yet-played rows are collected, each carrying the
                                    // row's original Record text and the caller's msgid.
                                    personchatrecord.Add(pc_Cord);
                                }
                                else
                                {
                                    return;
                                }
                            }
                        }
                    }

                    // Only the first collected row is rewritten, even when the select returned
                    // several unplayed rows.
                    if (personchatrecord.Count > 0)
                    {
                        //修改
                        string record = personchatrecord[0].Record; //record
                        // The same slice-and-split is repeated on the stored copy. The rebuilt
                        // string keeps the name and duration and forces the flag to "1", so
                        // "[语音消息a.wav;0;5]" becomes "[语音消息a.wav;1;5]".
                        string[] fields = record.Substring(5, record.IndexOf("]") - 5).Split(';');
                        if (fields.Length > 2)
                        {
                            string fileName = fields[0];
                            string duration = fields[2];
                            record = "[语音消息" + fileName + ";1;" + duration + "]";

                            // The update matches on MsgId alone, without Memid. Every row in this
                            // table with that message id receives the rewritten Record, not only
                            // the row of this member.
                            str_sql = "UPDATE " + tabelname + " SET Record = @Record WHERE MsgId = @MsgId";
                            sqlpara = new SQLiteParameter[] { new SQLiteParameter("@Record", record), new SQLiteParameter("@MsgId", personchatrecord[0].MsgId) };
                            dt = new DataTable();
                            // The update is sent through ExecuteQuery with a fresh DataTable. Only
                            // the returned error string is checked; an empty string counts as
                            // success.
                            errMsg = database.ExecuteQuery(str_sql, sqlpara, out dt);
                            if (!string.IsNullOrEmpty(errMsg))
                            {
                                if (Func.LogErrorWrite)
                                {
                                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ModifyFriendVoiceRead失败:");
                                }
                            }
                        }
                    }
                    else
                    {
                        //添加
                        string Name11 = System.IO.Path.GetFileNameWithoutExtension(voicepath11);
                        Name11 += ".wav";
                        // No unplayed row was found, so a played record is built from the caller's
                        // values instead. Example: voicepath11 "voice/abc.amr" with time11 "7"
                        // gives "[语音消息abc.wav;1;7]". The original extension is dropped and ".wav"
                        // is always appended.
                        string playedRecord = "[语音消息" + Name11 + ";1;" + time11 + "]";
                        // The new record uses the same memid and msgid as the select above, with
                        // the played flag already set to "1".
                        PersonChatRecord pc_Cord = new PersonChatRecord(memid, playedRecord, msgid, 0, "1");
                        //添加
                        AddNewRecordToPerson(tabelname, database, pc_Cord);
                    }


                }


            }
            catch (Exception ee)
            {
                // The exception message is written only when Func.LogErrorWrite is set; otherwise
                // the failure leaves no trace.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ModifyFriendVoiceRead:" + ee.Message);
                }
            }


        }


        #endregion


        #region 会话内消息的操作 群组消息

        /// <summary>
        /// 更新语音为已播放的状态
        /// </summary>
        public static void ModifyGroupVoiceRead(string tabelname, string groupid, string msgid, databasetool database
             , string voicepath11, string time11, string sender11, string sendername)
        {
            // This is the group counterpart of ModifyFriendVoiceRead, with the same parse, early
            // return and update-or-insert steps. Rows are selected by GroupId and MsgId, and
            // sender11 and sendername are used only when a new row has to be inserted.
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // GroupId and MsgId are bound as parameters; the table name is spliced into
                    // the text because it cannot be a parameter.
                    string str_sql = @"SELECT *FROM " + tabelname + " where GroupId =@GroupId AND MsgId=@MsgId";
                    SQLiteParameter[] sqlpara = { new SQLiteParameter("@GroupId", groupid), new SQLiteParameter("@MsgId", msgid) };
                    DataTable dt = new DataTable();
                    string errMsg = database.ExecuteQuery(str_sql, sqlpara, out dt);


                    //获取数据
                    List<GroupChatRecord> personchatrecord = new List<GroupChatRecord>();
                    if (string.IsNullOrEmpty(errMsg))
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string record = dt.Rows[i]["Record"].ToString(); //record
                            // The slice starts after the five-character "[语音消息" prefix and runs up
                            // to the first "]". For example, "x.wav;0;3" splits into name, played
                            // flag and duration.
                            string[] fields = record.Substring(5, record.IndexOf("]") - 5).Split(';');
                            if (fields.Length > 2)
                            {
                                // A row already flagged "1" ends the method with no write, exactly
                                // as in the friend version.
                                if (fields[1] != "1")
                                {
                                    //添加到列表
                                    GroupChatRecord pc_Cord = new GroupChatRecord(groupid, "", "", record, msgid, "1", "", "", "");
                                    personchatrecord.Add(pc_Cord);
                                }
                                else
                                {
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Unlike the friend version, a failed select is logged here. Execution
                        // still continues with an empty list, so the insert branch below adds a
                        // played record anyway.
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ModifyGroupVoiceRead更新失败:");
                        }
                    }


                    // Only the first unplayed row is rewritten; any others returned by the select
                    // are left as they are.
                    if (personchatrecord.Count > 0)
                    {
                        //修改
                        string record = personchatrecord[0].Record; //record
                        string[] fields = record.Substring(5, record.IndexOf("]") - 5).Split(';');
                        if (fields.Length > 2)
                        {
                            string fileName = fields[0];
                            string duration = fields[2];
                            // The name and duration are kept and the flag is forced to "1";
                            // "[语音消息x.wav;0;3]" becomes "[语音消息x.wav;1;3]".
                            record = "[语音消息" + fileName + ";1;" + duration + "]";

                            // The WHERE clause uses MsgId only, without GroupId, so any row in
                            // this table sharing the message id is rewritten as well.
                            str_sql = "UPDATE " + tabelname + " SET Record = @Record WHERE MsgId =@MsgId";
                            sqlpara = new SQLiteParameter[] { new SQLiteParameter("@Record", record), new SQLiteParameter("@MsgId", personchatrecord[0].MsgId) };
                            dt = new DataTable();
                            errMsg = database.ExecuteQuery(str_sql, sqlpara, out dt);
                            if (!string.IsNullOrEmpty(errMsg))
                            {
                                if (Func.LogErrorWrite)
                                {
                                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ModifyGroupVoiceRead更新数据库失败:");
                                }
                            }
                        }
                    }
                    else
                    {
                        //添加
                        string Name11 = System.IO.Path.GetFileNameWithoutExtension(voicepath11);
                        Name11 += ".wav";
                        // Example: voicepath11 "g/123.amr" and time11 "4" produce
                        // "[语音消息123.wav;1;4]", since the extension is replaced by ".wav".
                        string playedRecord = "[语音消息" + Name11 + ";1;" + time11 + "]";
                        // Unlike the update path, the inserted row carries the real sender11 and
                        // sendername alongside the played record.
                        GroupChatRecord pc_Cord = new GroupChatRecord(groupid, sender11, sendername, playedRecord, msgid, "1", "", "", "");
                        //添加
                        AddNewRecrdToGroup(tabelname, database, pc_Cord);
                    }
                }


            }
            catch (Exception ee)
            {
                // Logged only when Func.LogErrorWrite is set; the caller is not told that marking
                // the voice as played failed.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ModifyGroupVoiceRead:" + ee.Message);
                }
            }

        }


        #endregion


        #region 发送成功后,更新发送信息的状态---------包含文件传输

        /// <summary>
        /// 更新发送消息的状态
        /// </summary>
        /// <param name="tabelname"></param>
        /// <param name="isqun"></param>
        /// <param name="memid"></param>
        /// <param name="mmsgid"></param>
        /// <param name="oldmsgid"></param>
        /// <param name="database"></param>
        public static void UpdateSendMessageSuccess(string tabelname, bool isqun, string memid, string mmsgid, string oldmsgid, databasetool database)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    string str_sql = "";
                    SQLiteParameter[] sqlpara = null;
                    // A non-empty mmsgid counts as success. The row's MsgId is switched from the
                    // local oldmsgid to mmsgid, NewMsgId gets the same value, and Success becomes
                    // '1'. Afterwards the row can only be found by mmsgid. The file-transfer
                    // updates below look rows up by NewMsgId, which this branch sets.
                    if (!string.IsNullOrEmpty(mmsgid))
                    {
                        if (!isqun)
                        {
                            // In a one-to-one table the row is identified by the old message id
                            // together with Memid, so an equal local id in another conversation
                            // stays untouched.
                            str_sql = "UPDATE " + tabelname + " SET NewMsgId = @NewMsgId , Success='1', MsgId =@NewMsgId WHERE MsgId =@OldMsgId AND Memid=@Memid";
                            sqlpara = new SQLiteParameter[] { new SQLiteParameter("@NewMsgId", mmsgid), new SQLiteParameter("@OldMsgId", oldmsgid), new SQLiteParameter("@Memid", memid) };
                        }
                        else
                        {
                            // In a group table memid holds the group id. The row is further
                            // narrowed to messages whose Sender is the logged-in user's
                            // Func.PersonInfo.memId, so another member's message with the same
                            // local id is not changed.
                            str_sql = "UPDATE " + tabelname + " SET NewMsgId = @NewMsgId , Success='1', MsgId =@NewMsgId WHERE MsgId =@OldMsgId AND GroupId=@GroupId AND Sender=@Sender";
                            sqlpara = new SQLiteParameter[] { new SQLiteParameter("@NewMsgId", mmsgid), new SQLiteParameter("@OldMsgId", oldmsgid), new SQLiteParameter("@GroupId", memid), new SQLiteParameter("@Sender", Func.PersonInfo.memId) };
                        }
                    }
                    else
                    {
                        // A null or empty mmsgid marks the send as failed with Success '0'. MsgId
                        // and NewMsgId stay untouched, so a later success call can still match the
                        // row on oldmsgid.
                        if (!isqun)
                        {
                            str_sql = "UPDATE " + tabelname + " SET Success='0' WHERE MsgId =@OldMsgId AND Memid=@Memid";
                            sqlpara = new SQLiteParameter[] { new SQLiteParameter("@OldMsgId", oldmsgid), new SQLiteParameter("@Memid", memid) };
                        }
                        else
                        {
                            str_sql = "UPDATE " + tabelname + " SET Success='0' WHERE MsgId =@OldMsgId AND GroupId=@GroupId AND Sender=@Sender";
                            sqlpara = new SQLiteParameter[] { new SQLiteParameter("@OldMsgId", oldmsgid), new SQLiteParameter("@GroupId", memid), new SQLiteParameter("@Sender", Func.PersonInfo.memId) };
                        }
                    }



                    // All four branches above assign both str_sql and sqlpara, so this single
                    // execution always has a statement and parameters to run.
                    DataTable dt = new DataTable();
                    string errMsg = database.ExecuteQuery(str_sql, sqlpara, out dt);
                    if (!string.IsNullOrEmpty(errMsg))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateSendMessageSuccess更新数据库失败:");
                        }
                    }

                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateSendMessageSuccess:" + ee.Message);
                }
            }
        }

        /// <summary>
        /// 更新机器人发送文本消息的状态
        /// </summary>
        /// <param name="tabelname"></param>
        /// <param name="companyid"></param>
        /// <param name="robotid"></param>
        /// <param name="mmsgid"></param>
        /// <param name="oldmsgid"></param>
        /// <param name="database"></param>
        public static void UpdateRobotSendMessageSuccess(string tabelname, string companyid, string robotid, string mmsgid, string oldmsgid, databasetool database)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    string str_sql = "";
                    SQLiteParameter[] sqlpara = null;
                    // Only the success case builds a statement. The row is matched by the old
                    // MsgId, pubActId filled from companyid, and RobotID. When mmsgid is empty,
                    // str_sql stays "" and sqlpara stays null, and both are passed to ExecuteQuery
                    // as they are.
                    if (!string.IsNullOrEmpty(mmsgid))
                    {
                        str_sql = "UPDATE " + tabelname + " SET NewMsgId = @NewMsgId , Success='1', MsgId =@NewMsgId WHERE MsgId =@OldMsgId AND pubActId=@PubActId and RobotID=@RobotID";
                        sqlpara = new SQLiteParameter[] { new SQLiteParameter("@NewMsgId", mmsgid), new SQLiteParameter("@OldMsgId", oldmsgid), new SQLiteParameter("@PubActId", companyid), new SQLiteParameter("@RobotID", robotid) };
                    }

                    DataTable dt = new DataTable();
                    string errMsg = database.ExecuteQuery(str_sql, sqlpara, out dt);
                    if (!string.IsNullOrEmpty(errMsg))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "  UpdateRobotSendMessageSuccess更新数据库失败:");
                        }
                    }

                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateRobotSendMessageSuccess:" + ee.Message);
                }
            }
        }

        #endregion

        #region  文件接受失败操作


        /// <summary>
        /// 更新数据库中文件传输的状态
        /// </summary>
        /// <param name="tabelname"></param>
        /// <param name="isqun"></param>
        /// <param name="memid"></param>
        /// <param name="mmsgid"></param>
        /// <param name="savepath"></param>
        /// <param name="database"></param>
        /// <param name="state"></param>
        public static void UpdateTransferFileState(string tabelname, bool isqun, string memid, string mmsgid
            , string savepath, databasetool database, string state)
        {
            // Rows are looked up by NewMsgId plus the chat id, so a row is found only once its
            // NewMsgId column holds mmsgid. UpdateSendMessageSuccess is one step that sets it.
            try
            {
                lock (XmlHelper.m_Object)
                {
                    string str_sql = "";
                    SQLiteParameter[] sqlpara = null;
                    // isqun picks GroupId or Memid as the chat column. Both bind to the same
                    // @ChatId parameter, so memid must carry a group id when isqun is true.
                    if (isqun)
                    {
                        str_sql = "select *from " + tabelname + " WHERE GroupId =@ChatId AND NewMsgId=@NewMsgId";
                    }
                    else
                    {
                        str_sql = "select *from " + tabelname + " WHERE Memid =@ChatId AND NewMsgId=@NewMsgId";
                    }
                    sqlpara = new SQLiteParameter[] { new SQLiteParameter("@ChatId", memid), new SQLiteParameter("@NewMsgId", mmsgid) };

                    DataTable dt = new DataTable();
                    string errMsg = database.ExecuteQuery(str_sql, sqlpara, out dt);
                    // Failures in this method are logged with the label
                    // "UpdateDownLoadFileSuccess", so that is the name to search for in the log.
                    if (!string.IsNullOrEmpty(errMsg))
                    {

                        if (!string.IsNullOrEmpty(errMsg))
                        {
                            if (Func.LogErrorWrite)
                            {
                                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateDownLoadFileSuccess更新数据库失败:");
                            }
                        }

                    }
                    else
                    {
                        // Only the first matching row is read and rebuilt, but the update below
                        // writes the result to every row with that NewMsgId and chat id.
                        if (dt.Rows.Count > 0)
                        {
                            //获取文件的传输
                            string JOBJson = dt.Rows[0]["Record"].ToString();
                            // "[文件" is three characters, so the slice starts at index 3 and drops
                            // four characters in all: the prefix and the closing "]". Example:
                            // [文件{"a":1}] has length 11, giving Substring(3, 7) = {"a":1}. A
                            // Record shorter than four characters makes the length negative and
                            // throws into the catch.
                            string sss = JOBJson.Substring(3, JOBJson.Length - 4);
                            // Malformed JSON makes JObject.Parse throw. The exception reaches the
                            // catch before any write, so the stored record is left unchanged.
                            JObject jo_obj = JObject.Parse(sss);
                            _ChatPanel.ResourceTool.RecordFileInfo rinfo = JsonConvert.DeserializeObject<_ChatPanel.ResourceTool.RecordFileInfo>(sss);
                            // The record is rebuilt from a fixed list of ten keys. Any property in
                            // the stored JSON that is not in this list is dropped when the record
                            // is written back.
                            Dictionary<object, object> recordinfodic = new Dictionary<object, object>();
                            // GetFileName strips any directory part, so a stored "docs/a.txt" is
                            // written back as "a.txt".
                            string filename = System.IO.Path.GetFileName(rinfo.FileName);
                            recordinfodic.Add("FileName", filename);
                            recordinfodic.Add("FileType", rinfo.FileType);
                            // An empty savepath keeps the stored SavePath. A caller that only
                            // wants to change the state can pass "".
                            if (!string.IsNullOrEmpty(savepath))
                            {
                                recordinfodic.Add("SavePath", savepath);
                            }
                            else
                            {
                                recordinfodic.Add("SavePath", rinfo.SavePath);
                            }
                            recordinfodic.Add("PcSend", rinfo.PcSend);
                            recordinfodic.Add("ImageName", rinfo.ImageName);
                            recordinfodic.Add("FilePath", rinfo.FilePath);
                            recordinfodic.Add("FileSize", rinfo.FileSize);
                            // The caller's state replaces the stored State. Apart from SavePath
                            // and the trimmed FileName, every other value is copied from the
                            // current record.
                            recordinfodic.Add("State", state);
                            recordinfodic.Add("UploadID", rinfo.uploadid);
                            recordinfodic.Add("TotalLength", rinfo.TotalLength);
                            string returnmeesgae = JsonConvert.SerializeObject(recordinfodic);
                            // The JSON is rewrapped in the same "[文件" ... "]" shape that the slice
                            // above expects, so these methods can read each other's output.
                            string record = "[文件" + returnmeesgae + "]";
                            if (isqun)
                            {
                                str_sql = "UPDATE " + tabelname + " SET Record = @Record WHERE NewMsgId =@NewMsgId AND GroupId=@ChatId";
                            }
                            else
                            {
                                str_sql = "UPDATE " + tabelname + " SET Record = @Record WHERE NewMsgId =@NewMsgId AND Memid=@ChatId";
                            }
                            sqlpara = new SQLiteParameter[] { new SQLiteParameter("@Record", record), new SQLiteParameter("@NewMsgId", mmsgid), new SQLiteParameter("@ChatId", memid) };
                            // The write uses ExecuteNonQuery. Its returned string is treated as an
                            // error message, and an empty or null string counts as success.
                            errMsg = database.ExecuteNonQuery(str_sql, sqlpara);
                            if (!string.IsNullOrEmpty(errMsg))
                            {
                                if (Func.LogErrorWrite)
                                {
                                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateDownLoadFileSuccess更新数据库失败:");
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
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateDownLoadFileSuccess:" + ee.Message);
                }
            }

        }


        /// <summary>
        /// This method follows the same select, slice, rebuild and update steps as
        /// UpdateTransferFileState. The difference is that UploadID comes from the uploadid
        /// argument, while State and SavePath are kept from the stored record.
        /// </summary>
        public static void UpdateSendFileUploadID(string tabelname, bool isqun, string memid, string mmsgid, string uploadid, databasetool database)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    string str_sql = "";
                    SQLiteParameter[] sqlpara = null;
                    if (isqun)
                    {
                        str_sql = "select *from " + tabelname + " WHERE GroupId =@ChatId AND NewMsgId=@NewMsgId";
                    }
                    else
                    {
                        str_sql = "select *from " + tabelname + " WHERE Memid =@ChatId AND NewMsgId=@NewMsgId";
                    }
                    sqlpara = new SQLiteParameter[] { new SQLiteParameter("@ChatId", memid), new SQLiteParameter("@NewMsgId", mmsgid) };

                    DataTable dt = new DataTable();
                    string errMsg = database.ExecuteQuery(str_sql, sqlpara, out dt);
                    // Failures here are logged under this method's own name, unlike the previous
                    // method.
                    if (!string.IsNullOrEmpty(errMsg))
                    {

                        if (!string.IsNullOrEmpty(errMsg))
                        {
                            if (Func.LogErrorWrite)
                            {
                                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateSendFileUploadID更新数据库失败:");
                            }
                        }

                    }
                    else
                    {
                        if (dt.Rows.Count > 0)
                        {
                            //获取文件的传输
                            string JOBJson = dt.Rows[0]["Record"].ToString();
                            // The slice drops the three-character "[文件" prefix and the trailing
                            // "]"; what remains must be valid JSON for the parse below.
                            string sss = JOBJson.Substring(3, JOBJson.Length - 4);
                            JObject jo_obj = JObject.Parse(sss);
                            _ChatPanel.ResourceTool.RecordFileInfo rinfo = JsonConvert.DeserializeObject<_ChatPanel.ResourceTool.RecordFileInfo>(sss);
                            Dictionary<object, object> recordinfodic = new Dictionary<object, object>();
                            string filename = System.IO.Path.GetFileName(rinfo.FileName);
                            recordinfodic.Add("FileName", filename);
                            recordinfodic.Add("FilePath", rinfo.FilePath);
                            recordinfodic.Add("FileSize", rinfo.FileSize);
                            recordinfodic.Add("FileType", rinfo.FileType);
                            recordinfodic.Add("SavePath", rinfo.SavePath);
                            recordinfodic.Add("ImageName", rinfo.ImageName);
                            recordinfodic.Add("PcSend", rinfo.PcSend);
                            recordinfodic.Add("State", rinfo.State);
                            // This is the only value taken from the caller; the other nine keys
                            // repeat what was stored, with FileName reduced to its bare name.
                            recordinfodic.Add("UploadID", uploadid);
                            recordinfodic.Add("TotalLength", rinfo.TotalLength);
                            string returnmeesgae = JsonConvert.SerializeObject(recordinfodic);
                            string record = "[文件" + returnmeesgae + "]";
                            if (isqun)
                            {
                                str_sql = "UPDATE " + tabelname + " SET Record = @Record WHERE NewMsgId =@NewMsgId AND GroupId=@ChatId";
                            }
                            else
                            {
                                str_sql = "UPDATE " + tabelname + " SET Record = @Record WHERE NewMsgId =@NewMsgId AND Memid=@ChatId";
                            }
                            sqlpara = new SQLiteParameter[] { new SQLiteParameter("@Record", record), new SQLiteParameter("@NewMsgId", mmsgid), new SQLiteParameter("@ChatId", memid) };

                            // The new Record is written to every row matching NewMsgId and the
                            // chat id.
                            errMsg = database.ExecuteNonQuery(str_sql, sqlpara);
                            if (!string.IsNullOrEmpty(errMsg))
                            {
                                if (Func.LogErrorWrite)
                                {
                                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateSendFileUploadID更新数据库失败:");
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
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateSendFileUploadID:" + ee.Message);
                }
            }

        }


        /// <summary>
        /// This is the third variant of the same read-modify-write. TotalLength is replaced with
        /// totallength, written as a JSON string exactly as given, and everything else, including
        /// UploadID and State, is carried over. Log lines use the label "UpdateSendFileFileLength".
        /// </summary>
        public static void UpdateTransferFileLength(string tabelname, bool isqun, string memid, string mmsgid, string totallength, databasetool database)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    string str_sql = "";
                    SQLiteParameter[] sqlpara = null;
                    if (isqun)
                    {
                        str_sql = "select *from " + tabelname + " WHERE GroupId =@ChatId AND NewMsgId=@NewMsgId";
                    }
                    else
                    {
                        str_sql = "select *from " + tabelname + " WHERE Memid =@ChatId AND NewMsgId=@NewMsgId";
                    }
                    sqlpara = new SQLiteParameter[] { new SQLiteParameter("@ChatId", memid), new SQLiteParameter("@NewMsgId", mmsgid) };

                    DataTable dt = new DataTable();
                    string errMsg = database.ExecuteQuery(str_sql, sqlpara, out dt);
                    if (!string.IsNullOrEmpty(errMsg))
                    {

                        if (!string.IsNullOrEmpty(errMsg))
                        {
                            if (Func.LogErrorWrite)
                            {
                                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateSendFileFileLength更新数据库失败:");
                            }
                        }

                    }
                    else
                    {
                        if (dt.Rows.Count > 0)
                        {
                            //获取文件的传输
                            string JOBJson = dt.Rows[0]["Record"].ToString();
                            // Same three-character prefix slice as the two methods above; a Record
                            // shorter than four characters throws into the catch.
                            string sss = JOBJson.Substring(3, JOBJson.Length - 4);
                            JObject jo_obj = JObject.Parse(sss);
                            _ChatPanel.ResourceTool.RecordFileInfo rinfo = JsonConvert.DeserializeObject<_ChatPanel.ResourceTool.RecordFileInfo>(sss);
                            Dictionary<object, object> recordinfodic = new Dictionary<object, object>();
                            string filename = System.IO.Path.GetFileName(rinfo.FileName);
                            recordinfodic.Add("FileName", filename);
                            recordinfodic.Add("FilePath", rinfo.FilePath);
                            recordinfodic.Add("FileSize", rinfo.FileSize);
                            recordinfodic.Add("FileType", rinfo.FileType);
                            recordinfodic.Add("SavePath", rinfo.SavePath);
                            recordinfodic.Add("ImageName", rinfo.ImageName);
                            recordinfodic.Add("PcSend", rinfo.PcSend);
                            recordinfodic.Add("State", rinfo.State);
                            recordinfodic.Add("UploadID", rinfo.uploadid);
                            // Only the total length changes, so this call can run between state
                            // and upload-id updates without undoing them, as long as each call
                            // reads the row freshly.
                            recordinfodic.Add("TotalLength", totallength);
                            string returnmeesgae = JsonConvert.SerializeObject(recordinfodic);
                            string record = "[文件" + returnmeesgae + "]";
                            if (isqun)
                            {
                                str_sql = "UPDATE " + tabelname + " SET Record = @Record WHERE NewMsgId =@NewMsgId AND GroupId=@ChatId";
                            }
                            else
                            {
                                str_sql = "UPDATE " + tabelname + " SET Record = @Record WHERE NewMsgId =@NewMsgId AND Memid=@ChatId";
                            }
                            sqlpara = new SQLiteParameter[] { new SQLiteParameter("@Record", record), new SQLiteParameter("@NewMsgId", mmsgid), new SQLiteParameter("@ChatId", memid) };

                            errMsg = database.ExecuteNonQuery(str_sql, sqlpara);
                            if (!string.IsNullOrEmpty(errMsg))
                            {
                                if (Func.LogErrorWrite)
                                {
                                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateSendFileFileLength更新数据库失败:");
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
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateSendFileFileLength:" + ee.Message);
                }
            }

        }

        #endregion


        #region 获取历史信息总条数

        /// <summary>
        /// 获取历史信息总条数
        /// </summary>
        /// <param name="tabelname"></param>
        /// <param name="database"></param>
        /// <param name="totalnum"></param>
        public static void GetHistoryRecordTotal(string tabelname, databasetool database, ref int totalnum)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // count(*) covers the whole table with no filter. The ref-int overload of
                    // ExecuteQuery is expected to write the count into totalnum.
                    string str_sql = @"SELECT count(*) FROM  " + tabelname + "";
                    // totalnum is reset before the query so the caller's earlier value is not
                    // passed in; the catch also sets 0, so an exception yields 0.
                    totalnum = 0;
                    string errMsg = database.ExecuteQuery(str_sql, null, ref totalnum);
                    if (!string.IsNullOrEmpty(errMsg))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetHistoryRecordTotal失败");

                        }
                    }

                }
            }
            catch (Exception ee)
            {
                totalnum = 0;
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetHistoryRecordTotal:" + ee.Message);
                }
            }
        }

        #endregion


        #region 获取表情

        /// <summary>
        /// 获取表情
        /// </summary>
        /// <param name="tabelname"></param>
        /// <param name="database"></param>
        /// <param name="Unicodetext"></param>
        /// <param name="filename"></param>
        public static void GetEmoji(string tabelname, databasetool database, string Unicodetext, ref string filename)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // Emojis are looked up by their Unicodetext column. When several rows match,
                    // only the first row's FileName is returned.
                    string str_sql = @"SELECT * FROM  " + tabelname + " Where Unicodetext=@Unicodetext";
                    SQLiteParameter[] sqlpara = { new SQLiteParameter("@Unicodetext", Unicodetext) };
                    // An empty filename is the result for a miss, a failed query or an exception
                    // thrown after this point.
                    filename = "";
                    DataTable dt = new DataTable();
                    string errMsg = database.ExecuteQuery(str_sql, sqlpara, out dt);
                    if (!string.IsNullOrEmpty(errMsg))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetEmoji失败");
                        }
                    }
                    else
                    {
                        if (dt.Rows.Count > 0)
                        {
                            filename = dt.Rows[0]["FileName"].ToString();
                        }
                    }

                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetEmoji:" + ee.Message);
                }
            }
        }
        #endregion


        #region 清空历史记录
        /// <summary>
        /// 清空历史记录
        /// </summary>
        /// <param name="tabelname"></param>
        /// <param name="database"></param>
        public static void ClearHistoryRecord(string tabelname,
                                                    databasetool database)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // DELETE without WHERE removes every row in the table, while the table itself
                    // remains. It runs through the ref-int overload, and the value written into tn
                    // is ignored.
                    string str_sql = "DELETE FROM  " + tabelname + "";
                    int tn = 0;
                    string errMsg = database.ExecuteQuery(str_sql, null, ref tn);
                    if (!string.IsNullOrEmpty(errMsg))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ClearHistoryRecord失败");
                        }
                    }

                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ClearHistoryRecord:" + ee.Message);
                }
            }
        }
        #endregion

        #region 更新或者查询群组成员名称

        /// <summary>
        /// This method and GetGroupSenderNickName are the two in this file that do not enter the
        /// lock on XmlHelper.m_Object. Every row of this sender in this group gets the new
        /// SenderName, and memmid is matched against the Sender column.
        /// </summary>
        public static void UpdateGroupSenderNickName(string tabelname, databasetool databasetool, string memmid, string GroupID, string sendername)
        {
            try
            {
                string sql = "update " + tabelname + " set SenderName=@SenderName where GroupId=@GroupId and Sender=@Sender";
                SQLiteParameter[] sqlpara = { new SQLiteParameter("@SenderName", sendername), new SQLiteParameter("@GroupId", GroupID), new SQLiteParameter("@Sender", memmid) };
                string errMsg = databasetool.ExecuteNonQuery(sql, sqlpara);
                if (!string.IsNullOrEmpty(errMsg))
                {
                    if (Func.LogErrorWrite)
                    {
                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateNickName失败");
                    }
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateNickName:" + ee.Message);
                }
            }
        }

        public static void GetGroupSenderNickName(string tabelname, databasetool databasetool, string groupid, string sender, ref string nickname)
        {
            try
            {
                // Reset first, so the caller gets "" when no row matches, the query fails or an
                // exception occurs.
                nickname = "";
                // "limit 0,1" returns at most one row. The SenderName of whichever row SQLite
                // yields first becomes the result.
                string sql = "SELECT * FROM " + tabelname + " WHERE GroupId =@GroupId And Sender=@Sender limit 0,1";
                SQLiteParameter[] sqlpara = { new SQLiteParameter("@GroupId", groupid), new SQLiteParameter("@Sender", sender) };
                DataTable dt = new DataTable();
                string errMsg = databasetool.ExecuteQuery(sql, sqlpara, out dt);
                if (!string.IsNullOrEmpty(errMsg))
                {
                    if (Func.LogErrorWrite)
                    {
                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetGroupSenderNickName失败");
                    }
                }
                else
                {
                    if (dt.Rows.Count > 0)
                    {
                        nickname = dt.Rows[0]["SenderName"].ToString();
                    }
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetGroupSenderNickName:" + ee.Message);
                }
            }
        }

        #endregion

        #region 处理是否有获取过数据的记录
        /// <summary>
        /// 获取是否有获取过一些数据的标记
        /// </summary>
        /// <param name="tabelname"></param>
        /// <param name="databasetool"></param>
        /// <param name="getflag"></param>
        public static void GetDataFlag(string tabelname, databasetool databasetool, ref DataFlag getflag)
        {
            try
            {
                // getflag is replaced with a new DataFlag before the query. If the query fails or
                // the table is empty, the caller receives that default object.
                getflag = new DataFlag();
                lock (XmlHelper.m_Object)
                {
                    string sql = "SELECT * FROM " + tabelname + "";
                    DataTable dt = new DataTable();
                    string errMsg = databasetool.ExecuteQuery(sql, null, out dt);
                    if (!string.IsNullOrEmpty(errMsg))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetDataFlag失败");
                        }
                    }
                    else
                    {
                        if (dt.Rows.Count > 0)
                        {
                            // Only the first row is read, and only four flag columns are copied;
                            // GetFirstMenuFlag is not read back.
                            getflag.GetMyFriendFlag = dt.Rows[0]["GetMyFriendFlag"].ToString();
                            getflag.GetSpecialConcerdFlag = dt.Rows[0]["GetSpecialConcerdFlag"].ToString();
                            getflag.GetMyGroupFlag = dt.Rows[0]["GetMyGroupFlag"].ToString();
                            getflag.GetMyConcerdCompanyFlag = dt.Rows[0]["GetMyConcerdCompanyFlag"].ToString();
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                // Unlike most catch blocks in this file, this one logs without checking
                // Func.LogErrorWrite.
                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetDataFlag:" + ee.Message);
            }
        }

        /// <summary>
        /// The flags table is treated as a single-row store: if any row exists it is updated,
        /// otherwise one row is inserted.
        /// </summary>
        public static void UpdateGetDataFlag(string tabelname, databasetool databasetool, DataFlag getflag)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    string sql = "SELECT * FROM " + tabelname + "";
                    DataTable dt = new DataTable();
                    string errMsg = databasetool.ExecuteQuery(sql, null, out dt);
                    if (!string.IsNullOrEmpty(errMsg))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateGetMyFriendFlag失败");
                        }
                    }
                    else
                    {
                        if (dt.Rows.Count > 0)
                        {
                            // There is no WHERE clause, so every row in the table receives the
                            // four flags from getflag. GetFirstMenuFlag is always set to '1',
                            // whatever getflag holds.
                            sql = "update " + tabelname + " set GetMyFriendFlag=@GetMyFriendFlag1,GetSpecialConcerdFlag=@GetSpecialConcerdFlag1,GetMyGroupFlag=@GetMyGroupFlag1,GetMyConcerdCompanyFlag=@GetMyConcerdCompanyFlag1,GetFirstMenuFlag='1'";
                            SQLiteParameter[] updatepara = { new SQLiteParameter("@GetMyFriendFlag1", getflag.GetMyFriendFlag), new SQLiteParameter("@GetSpecialConcerdFlag1", getflag.GetSpecialConcerdFlag), new SQLiteParameter("@GetMyGroupFlag1", getflag.GetMyGroupFlag), new SQLiteParameter("@GetMyConcerdCompanyFlag1", getflag.GetMyConcerdCompanyFlag) };
                            errMsg = databasetool.ExecuteNonQuery(sql, updatepara);
                            if (!string.IsNullOrEmpty(errMsg))
                            {
                                if (Func.LogErrorWrite)
                                {
                                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateGetMyFriendFlag失败");
                                }
                            }
                        }
                        else
                        {
                            // On an empty table the first row is created with ID "0", the four
                            // flags from getflag, and GetFirstMenuFlag "1".
                            string str_sql = @"Insert into " + tabelname + "(ID,GetSpecialConcerdFlag,GetMyFriendFlag,GetMyGroupFlag,GetMyConcerdCompanyFlag,GetFirstMenuFlag)VALUES(@ID1, @GetSpecialConcerdFlag1,@GetMyFriendFlag1,@GetMyGroupFlag1,@GetMyConcerdCompanyFlag1,@GetFirstMenuFlag1)";
                            SQLiteParameter[] sqlpara = { new SQLiteParameter("@ID1", "0"),new SQLiteParameter("@GetSpecialConcerdFlag1", getflag.GetSpecialConcerdFlag), new SQLiteParameter("@GetMyFriendFlag1",getflag.GetMyFriendFlag), new SQLiteParameter("@GetMyGroupFlag1", getflag.GetMyGroupFlag), new
                           SQLiteParameter("@GetMyConcerdCompanyFlag1", getflag.GetMyConcerdCompanyFlag), new SQLiteParameter("@GetFirstMenuFlag1", "1") };
                            errMsg = databasetool.ExecuteNonQuery(str_sql, sqlpara);
                            if (!string.IsNullOrEmpty(errMsg))
                            {
                                if (Func.LogErrorWrite)
                                {
                                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "  UpdateGetMyFriendFlag失败");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                // Logged unconditionally, like GetDataFlag's catch.
                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateGetMyFriendFlag:" + ee.Message);
            }
        }

        /// <summary>
        /// This overload marks a single flag column with '2' and leaves the others as they are. If
        /// the table is empty, it creates the row first.
        /// </summary>
        public static void UpdateGetDataFlag(string tabelname, databasetool databasetool, string columname)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    string sql = "SELECT * FROM " + tabelname + "";
                    DataTable dt = new DataTable();
                    string errMsg = databasetool.ExecuteQuery(sql, null, out dt);
                    if (!string.IsNullOrEmpty(errMsg))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateGetMyFriendFlag失败");
                        }
                    }
                    else
                    {
                        if (dt.Rows.Count > 0)
                        {
                            // The column name is concatenated into the SQL because it cannot be a
                            // parameter. With no WHERE clause, every row gets '2' in that column.
                            sql = "update " + tabelname + " set " + columname + "= '2'";
                            errMsg = databasetool.ExecuteNonQuery(sql, null);
                            if (!string.IsNullOrEmpty(errMsg))
                            {
                                if (Func.LogErrorWrite)
                                {
                                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateGetMyFriendFlag失败");
                                }
                            }
                        }
                        else
                        {
                            // On an empty table the row is inserted with ID "0" and every flag
                            // "0", except the column being marked.
                            string str_sql = @"Insert into " + tabelname + "(ID,GetSpecialConcerdFlag,GetMyFriendFlag,GetMyGroupFlag,GetMyConcerdCompanyFlag,GetFirstMenuFlag)VALUES(@ID1, @GetSpecialConcerdFlag1,@GetMyFriendFlag1,@GetMyGroupFlag1,@GetMyConcerdCompanyFlag1,@GetFirstMenuFlag1)";
                            SQLiteParameter[] sqlpara = { new SQLiteParameter("@ID1", "0"),
                                                        new SQLiteParameter("@GetSpecialConcerdFlag1", "0"),
                                                        new SQLiteParameter("@GetMyFriendFlag1","0"),
                                                        new SQLiteParameter("@GetMyGroupFlag1", "0"),
                                                        new SQLiteParameter("@GetMyConcerdCompanyFlag1", "0"),
                                                        new SQLiteParameter("@GetFirstMenuFlag1", "0") };
                            // Matching is by substring of the parameter name. For example,
                            // columname "GetMyGroupFlag" matches "@GetMyGroupFlag1", which then
                            // gets "2". The first match wins, so a shorter name such as "Flag"
                            // would pick "@GetSpecialConcerdFlag1". When nothing matches, the row
                            // is inserted with all zeros.
                            var para = sqlpara.Where(item => item.ParameterName.Contains(columname)).FirstOrDefault();//获取参数化数据中对应的列
                            if (para != null)
                            {
                                // IndexOf finds the same parameter object that FirstOrDefault
                                // returned, so the new Value lands in the array passed to the
                                // insert below.
                                int index = sqlpara.ToList().IndexOf(para);
                                sqlpara[index].Value = "2";
                            }
                            errMsg = databasetool.ExecuteNonQuery(str_sql, sqlpara);
                            if (!string.IsNullOrEmpty(errMsg))
                            {
                                if (Func.LogErrorWrite)
                                {
                                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "  UpdateGetMyFriendFlag失败");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                // Logged whether or not Func.LogErrorWrite is set; the caller is not told that the
                // flag was not written.
                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateGetMyFriendFlag:" + ee.Message);
            }
        }

        #endregion
    }
}
