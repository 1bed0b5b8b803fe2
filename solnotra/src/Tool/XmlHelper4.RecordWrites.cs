/*
 * Reads and writes chat history rows for robot, person and group conversations in SQLite tables
 * whose names the caller passes in. Each method builds its SQL with the table name spliced into
 * the text and the values bound as SQLiteParameter, then runs it through the supplied databasetool
 * while holding the shared XmlHelper.m_Object lock, so a read followed by a write cannot
 * interleave with other code that takes the same lock. A databasetool call reports failure by
 * returning a non-empty string. Such failures and any thrown exceptions are caught and logged only
 * when Func.LogErrorWrite is on; string getters return "" instead. The Update and Modif methods
 * read first and then either change the found row or fall back to AddNewRecordToRobot, and the
 * batch methods drop messages already stored before inserting.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Management;
using System.Security.Cryptography;

namespace solnotra.Tool
{
    public static partial class XmlHelper4
    {
        /// <summary>
        /// 获取机器人聊天记录
        /// </summary>
        public static void GetRobotRecord(string tabelname, string pubActId, string robotbid, databasetool database, string flowApplicationFormId, ref string content)
        {
            // content is cleared before anything else, so a query error, a missing row or an
            // exception all leave the caller with "" rather than whatever the ref variable held
            // before the call.
            content = "";
            try
            {

                lock (XmlHelper.m_Object)
                {
                    // Matches on all three keys together: pubActId, RobotID and
                    // flowApplicationFormId. AddNewOfficeOperationRecordToRobot uses the same
                    // three-key lookup as its duplicate check, so in rows written that way at most
                    // one row matches.
                    string sql = "select * FROM " + tabelname + " WHERE pubActId =@pubActId AND RobotID=@RobotID and flowApplicationFormId=@flowApplicationFormId";
                    SQLiteParameter[] parameters = {
                        new SQLiteParameter("@pubActId", pubActId),
                        new SQLiteParameter("@RobotID", robotbid),
                        new SQLiteParameter("@flowApplicationFormId", flowApplicationFormId),
                    };
                    DataTable dt = new DataTable();
                    string str = database.ExecuteQuery(sql, parameters, out dt);
                    // ExecuteQuery's returned string is the error text; when it is non-empty the
                    // method logs it (if logging is on) and returns with content still "".
                    if (!string.IsNullOrEmpty(str))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   GetRobotRecord1:" + str);
                        }
                        return;
                    }
                    // Only the Record column of the first returned row is used. Any later rows
                    // with the same three keys are ignored, and the query has no ORDER BY to pick
                    // among them.
                    if(dt!=null&&dt.Rows.Count>0)
                    {
                        content = dt.Rows[0]["Record"].ToString();
                    }
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   GetRobotRecord:" + ee.Message);
                }
            }
        }

        /// <summary>
        /// 获取机器人聊天记录第一条的msgid
        /// </summary>
        public static string GetRobotFirstRecord(string tabelname, string companyid, string robotid, databasetool database)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // Selects only rows whose pubActId is the empty string for the given robot,
                    // sorts them by MsgId and keeps one ("limit 0,1" means offset 0, count 1), so
                    // the result is the row with the lowest MsgId under SQLite's comparison of the
                    // stored values.
                    string sql = "select * from " + tabelname + " where pubActId=''and RobotID=@RobotID order by MsgId limit 0,1 ";
                    SQLiteParameter[] parameters = {
                        new SQLiteParameter("@RobotID", robotid),
                    };
                    DataTable dt = new DataTable();

                    string str = database.ExecuteQuery(sql, parameters, out dt);
                    // On a query error the method logs it and returns "", the same value it
                    // returns for "no rows" and for an exception, so callers cannot tell these
                    // cases apart from the result.
                    if (!string.IsNullOrEmpty(str))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   GetRobotFirstRecord:" + str);
                        }
                        return "";
                    }
                    string cc = "";
                    if (dt.Rows.Count>0)
                    {
                        // Returns the MsgId text of that single row. A NULL MsgId would come back
                        // as "" because DBNull.ToString() is empty.
                        cc = dt.Rows[0]["MsgId"].ToString();
                    }
                    return cc;
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   GetRobotFirstRecord:" + ee.Message);
                }
                return "";
            }
        }

        /// <summary>
        /// 增加新的聊天内容到机器人聊天记录
        /// </summary>
        public static void AddNewRecordToRobot(string tabelname, RobotChatRecord ss1, databasetool databasetool)
        {            
            try
            {
                // The lock is held only around this one insert. Callers such as ModifRobotDianZan
                // and UpdateRobotOfficeRead reach here while already holding the same lock, which
                // works because a C# lock can be re-entered by the thread that owns it.
                lock (XmlHelper.m_Object)
                {
                    //插入一条记录到机器人聊天记录中
                    string sql = "Insert into " + tabelname + "(pubActId,RobotID,Record,MsgId,SendType,OutUrl,NewMsgId,RobotName,AnswerUrl,flowApplicationFormId)" +
                      "VALUES(@pubActId1, @RobotID1,@Record1,@MsgId1,@SendType1,@OutUrl1,@NewMsgId1,@RobotName1,@AnswerUrl1,@flowApplicationFormId1)";

                    // Ten values are bound to the ten named columns. NewMsgId is filled from
                    // ss1.MsgId, so the new row carries the same value in MsgId and NewMsgId. That
                    // is the value the batch methods below compare against.
                    SQLiteParameter[] parameters = {
                        new SQLiteParameter("@pubActId1",ss1.pubActId),
                         new SQLiteParameter("@RobotID1",ss1.RobotID),
                         new SQLiteParameter("@Record1",ss1.Record),
                         new SQLiteParameter("@MsgId1",ss1.MsgId),
                         new SQLiteParameter("@SendType1",ss1.SendType),
                         new SQLiteParameter("@OutUrl1",ss1.OutUrl),
                         new SQLiteParameter("@NewMsgId1",ss1.MsgId),
                          new SQLiteParameter("@RobotName1",ss1.Robotname),
                           new SQLiteParameter("@AnswerUrl1",ss1.answerurl),
                            new SQLiteParameter("@flowApplicationFormId1",ss1.flowApplicationFormId),
                    };

                    // A failed insert logs only a fixed message without the returned error text,
                    // and nothing is reported back to the caller.
                    string str = databasetool.ExecuteNonQuery(sql, parameters);
                    if (!string.IsNullOrEmpty(str))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "  AddNewRecordToRobot失败");
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   AddNewRecordToRobot:" + ee.Message);
                }

            }
        }


        /// <summary>
        /// Inserts each record of ss1 that has a flowApplicationFormId and whose pubActId, RobotID
        /// and flowApplicationFormId combination is not yet in the table. A second call with the
        /// same list therefore adds nothing.
        /// </summary>
        public static void AddNewOfficeOperationRecordToRobot(string tabelname, List<RobotChatRecord> ss1, databasetool database)
        {

            try
            {
                // A null or empty list returns at once, before the lock is taken and before any
                // query runs.
                if(ss1==null || ss1.Count==0)
                {
                    return;
                }

                // One lock hold covers the whole loop, so each item's existence check and its
                // insert happen without other lock users writing in between.
                lock (XmlHelper.m_Object)
                {
                    //插入一条记录到机器人聊天记录中
                    for (int i = 0; i < ss1.Count; i++)
                    {
                        // Items with a null or empty flowApplicationFormId are skipped entirely,
                        // not inserted. The duplicate check below needs that key to identify a
                        // row.
                        if (!string.IsNullOrEmpty(ss1[i].flowApplicationFormId))
                        {

                            string checkSql = "select * FROM " + tabelname + " WHERE pubActId =@pubActId AND RobotID=@RobotID and flowApplicationFormId=@flowApplicationFormId";
                            SQLiteParameter[] checkParameters = {
                                new SQLiteParameter("@pubActId", ss1[i].pubActId),
                                new SQLiteParameter("@RobotID", ss1[i].RobotID),
                                new SQLiteParameter("@flowApplicationFormId", ss1[i].flowApplicationFormId),
                            };
                            DataTable dt = new DataTable();
                            string checkError = database.ExecuteQuery(checkSql, checkParameters, out dt);
                            if (!string.IsNullOrEmpty(checkError))
                            {
                                if (Func.LogErrorWrite)
                                {
                                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "  AddNewRecordToRobot失败");
                                }
                            }

                            // An insert happens only when the check returned a non-null, empty
                            // table. Example: the table is empty and the list holds A and B with
                            // the same pubActId, RobotID and form id "f1". A's check finds
                            // nothing, so A is inserted. B's check then finds A's row, so B is
                            // skipped, and only the first of several same-key items is stored.
                            if (dt != null && dt.Rows.Count == 0)
                            {
                                string sql = "Insert into " + tabelname + "(pubActId,RobotID,Record,MsgId,SendType,OutUrl,NewMsgId,RobotName,AnswerUrl,flowApplicationFormId)" +
                             "VALUES(@pubActId1, @RobotID1,@Record1,@MsgId1,@SendType1,@OutUrl1,@NewMsgId1,@RobotName1,@AnswerUrl1,@flowApplicationFormId1)";

                                SQLiteParameter[] parameters = {
                        new SQLiteParameter("@pubActId1",ss1[i].pubActId),
                         new SQLiteParameter("@RobotID1",ss1[i].RobotID),
                         new SQLiteParameter("@Record1",ss1[i].Record),
                         new SQLiteParameter("@MsgId1",ss1[i].MsgId),
                         new SQLiteParameter("@SendType1",ss1[i].SendType),
                         new SQLiteParameter("@OutUrl1",ss1[i].OutUrl),
                         new SQLiteParameter("@NewMsgId1",ss1[i].MsgId),
                          new SQLiteParameter("@RobotName1",ss1[i].Robotname),
                           new SQLiteParameter("@AnswerUrl1",ss1[i].answerurl),
                            new SQLiteParameter("@flowApplicationFormId1",ss1[i].flowApplicationFormId),
                    };

                                // Insert failures are logged per item, and the loop carries on
                                // with the next record instead of stopping.
                                string str = database.ExecuteNonQuery(sql, parameters);
                                if (!string.IsNullOrEmpty(str))
                                {
                                    if (Func.LogErrorWrite)
                                    {
                                        Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "  AddNewRecordToRobot失败");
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
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   AddNewRecordToRobot:" + ee.Message);
                }
            }
        }

        /// <summary>
        /// 增加新的聊天内容到与人聊天记录
        /// </summary>
        public static void AddNewRecordToPerson(string tabelname, databasetool databasetool, PersonChatRecord ss)
        {
          

            try
            {
                lock (XmlHelper.m_Object)
                {
                    //插入一条记录到人员聊天记录中
                    string sql = "Insert into " + tabelname + "(Memid,Record,MsgId,SendType,Success,NewMsgId)" +
                     "VALUES(@Memid1, @Record1,@MsgId1,@SendType1,@Success1,@NewMsgId1)";

                    // Success comes from ss.success, and NewMsgId is again bound to ss.MsgId, so
                    // both id columns start out equal.
                    SQLiteParameter[] parameters = {
                        new SQLiteParameter("@Memid1",ss.Memid),
                         new SQLiteParameter("@Record1",ss.Record),
                         new SQLiteParameter("@MsgId1",ss.MsgId),
                         new SQLiteParameter("@SendType1",ss.SendType),
                         new SQLiteParameter("@Success1",ss.success),
                         new SQLiteParameter("@NewMsgId1",ss.MsgId),
                    };

                    
                    // Failure is logged with a fixed message. The caller gets no indication,
                    // because the method returns void either way.
                    string str = databasetool.ExecuteNonQuery(sql, parameters);
                    if (!string.IsNullOrEmpty(str))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "  AddNewRecordToPerson失败");
                        }
                    }


                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   AddNewRecordToPerson:" + ee.Message);
                }
            }
        }

        /// <summary>
        /// 增加新的聊天内容到与人聊天记录
        /// </summary>
        public static void UpdateNewRecrdToPerson(string tabelname, databasetool databasetool, string groupid, List<ChatRecord> ss)
        {
     

            try
            {               
                // The per-message checks and the final batch insert all run under one lock hold.
                // Between the checks and the insert, no other lock user can add a row that would
                // make a queued message a duplicate.
                lock (XmlHelper.m_Object)
                {
                        //插入一条记录到人员聊天记录中
                        string sql = "Insert into " + tabelname + "(Memid,Record,MsgId,SendType,Success,NewMsgId)" +
                         "VALUES(@Memid1, @Record1,@MsgId1,@SendType1,@Success1,@NewMsgId1)";

                        // The parameter list names the six placeholders of sql with empty values.
                        // The actual per-row values are carried in ds below, which is passed to
                        // InsertMultipleData together with this list.
                        SQLiteParameter[] parameters = {
                            new SQLiteParameter("@Memid1",""),
                             new SQLiteParameter("@Record1",""),
                             new SQLiteParameter("@MsgId1",""),
                             new SQLiteParameter("@SendType1",""),
                             new SQLiteParameter("@Success1",""),
                             new SQLiteParameter("@NewMsgId1",""),
                        };

                        // In-memory table whose column names are exactly the placeholder names
                        // used in sql, "@" sign included. Every row added to it is one message to
                        // insert.
                        DataSet ds = new DataSet();
                        ds.Tables.Add(new DataTable());
                        ds.Tables[0].Columns.Add("@Memid1");
                        ds.Tables[0].Columns.Add("@Record1");
                        ds.Tables[0].Columns.Add("@MsgId1");
                        ds.Tables[0].Columns.Add("@SendType1");
                        ds.Tables[0].Columns.Add("@Success1");
                        ds.Tables[0].Columns.Add("@NewMsgId1");
                        // Every ChatRecord is checked against the table before it is queued.
                        // Example: ss holds MsgIDs "a", "b", "c" and the table already has "a" for
                        // this groupid, so only "b" and "c" are queued. Items are not compared
                        // with each other: two items with the same MsgID that are both absent from
                        // the table are both queued. A null ss throws on ss.Count, and the outer
                        // catch logs it.
                        for (int i = 0; i < ss.Count; i++)
                        {
                        // The groupid argument is matched against the Memid column here and is
                        // also written into Memid below, so in this method it stands for the
                        // person key.
                        string checkSql = "select NewMsgId FROM " + tabelname + " where NewMsgId=@NewMsgId and Memid=@Memid";
                        SQLiteParameter[] checkParameters = {
                            new SQLiteParameter("@NewMsgId", ss[i].MsgID),
                            new SQLiteParameter("@Memid", groupid),
                        };
                        DataTable dt = new DataTable();
                        string checkError = databasetool.ExecuteQuery(checkSql, checkParameters, out dt);
                        // When the lookup fails, the error is logged and this message is skipped
                        // with continue. An uncertain message is therefore not inserted, and the
                        // rest of the list is still processed.
                        if (!string.IsNullOrEmpty(checkError))
                        {
                            if (Func.LogErrorWrite)
                            {
                                if (Func.LogErrorWrite)
                                {
                                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   UpdateNewRecrdToPerson:" + checkError);
                                }
                            }
                            continue;
                        }
                        // No stored row with this NewMsgId for this person means the message is
                        // new, so a row is built from it.
                        if (dt.Rows.Count == 0)
                        {
                            DataRow dr = ds.Tables[0].NewRow();
                            dr["@Memid1"] = groupid;
                            dr["@Record1"] = ss[i].chatrecord;
                            dr["@MsgId1"] = ss[i].MsgID;
                            dr["@SendType1"] = ss[i].RecordType1;
                            // Every queued row gets Success "1" regardless of the incoming record.
                            // SendType comes from RecordType1, and MsgId and NewMsgId both get
                            // MsgID.
                            dr["@Success1"] = "1";
                            dr["@NewMsgId1"] = ss[i].MsgID;
                            ds.Tables[0].Rows.Add(dr);
                        }
                    }
                        // InsertMultipleData is called only when at least one row was queued. An
                        // empty list, or one whose messages are all already stored, causes no
                        // write.
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            string str = databasetool.InsertMultipleData(sql, parameters, ds);
                            if (!string.IsNullOrEmpty(str))
                            {
                                if (Func.LogErrorWrite)
                                {
                                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   UpdateNewRecrdToPerson失败");
                                }
                            }
                        }


                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   UpdateNewRecrdToPerson:" + ee.Message);
                }
            }
        }

        /// <summary>
        /// 增加新的聊天内容到群组聊天记录
        /// </summary>
        /// <param name="ss">聊天实体</param>
        public static void AddNewRecrdToGroup(string tabelname,databasetool databasetool,  GroupChatRecord ss)
        {

            try
            {
                lock (XmlHelper.m_Object)
                {
                    // Group rows add sender identity and three mention-related columns (AtItem,
                    // AtItemMemid, AtMySelf) on top of record, ids and Success.
                    string sql = "Insert into " + tabelname + "(GroupId,Sender,SenderName,Record,MsgId,Success,NewMsgId,AtItem,AtItemMemid,AtMySelf)" +
                               "VALUES(@GroupId1,@Sender1,@SenderName1, @Record1,@MsgId1,@Success1,@NewMsgId1,@AtItem1,@AtItemMemid1,@AtMySelf1)";

                    // As in the other single inserts, NewMsgId is bound to ss.MsgId, and the ten
                    // values map one-to-one onto the ten listed columns.
                    SQLiteParameter[] parameters = {
                            new SQLiteParameter("@GroupId1",ss.GroupId),
                             new SQLiteParameter("@Sender1",ss.sender),
                             new SQLiteParameter("@SenderName1",ss.SenderName),
                             new SQLiteParameter("@Record1",ss.Record),
                             new SQLiteParameter("@MsgId1",ss.MsgId),
                             new SQLiteParameter("@Success1",ss.success),
                             new SQLiteParameter("@NewMsgId1",ss.MsgId),
                             new SQLiteParameter("@AtItem1",ss.AtItem),
                             new SQLiteParameter("@AtItemMemid1",ss.AtItemMemid),
                             new SQLiteParameter("@AtMySelf1",ss.AtMySelf),
                    };
                    // An insert failure is logged with a fixed message and the returned error text
                    // is discarded.
                    string str = databasetool.ExecuteNonQuery(sql, parameters);
                    if (!string.IsNullOrEmpty(str))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   AddNewRecrdToGroup失败");
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   AddNewRecrdToGroup:" + ee.Message);
                }

            }
        }


        /// <summary>
        /// 增加新的聊天内容到群组聊天记录
        /// </summary>
        public static void UpdateNewRecrdToGroup(string tabelname, databasetool databasetool, string groupid, List<ChatRecord> ss)
        {


            try
            {
                lock (XmlHelper.m_Object)
                {
                    // Same ten-column insert as AddNewRecrdToGroup, but run once per queued row
                    // through InsertMultipleData.
                    string sql = "Insert into " + tabelname + "(GroupId,Sender,SenderName,Record,MsgId,Success,NewMsgId,AtItem,AtItemMemid,AtMySelf)" +
                    "VALUES(@GroupId1,@Sender1,@SenderName1, @Record1,@MsgId1,@Success1,@NewMsgId1,@AtItem1,@AtItemMemid1,@AtMySelf1)";

                    // The ds columns repeat the ten placeholder names of sql exactly. The
                    // parameters array below carries the same names with empty values, and each
                    // row of ds holds one message's real values.
                    DataSet ds = new DataSet();
                    ds.Tables.Add(new DataTable());
                    ds.Tables[0].Columns.Add("@GroupId1");
                    ds.Tables[0].Columns.Add("@Sender1");
                    ds.Tables[0].Columns.Add("@SenderName1");
                    ds.Tables[0].Columns.Add("@Record1");
                    ds.Tables[0].Columns.Add("@MsgId1");
                    ds.Tables[0].Columns.Add("@Success1");
                    ds.Tables[0].Columns.Add("@NewMsgId1");
                    ds.Tables[0].Columns.Add("@AtItem1");
                    ds.Tables[0].Columns.Add("@AtItemMemid1");
                    ds.Tables[0].Columns.Add("@AtMySelf1");
                    SQLiteParameter[] parameters = {
                              new SQLiteParameter("@GroupId1",""),
                             new SQLiteParameter("@Sender1",""),
                             new SQLiteParameter("@SenderName1",""),
                             new SQLiteParameter("@Record1",""),
                             new SQLiteParameter("@MsgId1",""),
                             new SQLiteParameter("@Success1",""),
                             new SQLiteParameter("@NewMsgId1",""),
                             new SQLiteParameter("@AtItem1",""),
                             new SQLiteParameter("@AtItemMemid1",""),
                             new SQLiteParameter("@AtMySelf1",""),

                    };


                    // Each incoming message is checked for an existing row with the same NewMsgId
                    // in this group. Messages already stored are dropped, so repeating the same
                    // list adds nothing. As in the person version, two new items with the same
                    // MsgID are both queued, because only the table is consulted.
                    for (int i = 0; i < ss.Count; i++)
                    {
                        string checkSql = "select NewMsgId FROM " + tabelname + " where NewMsgId=@NewMsgId and GroupId=@GroupId";
                        SQLiteParameter[] checkParameters = {
                            new SQLiteParameter("@NewMsgId", ss[i].MsgID),
                            new SQLiteParameter("@GroupId", groupid),
                        };
                        DataTable dt = new DataTable();
                        string checkError = databasetool.ExecuteQuery(checkSql, checkParameters, out dt);
                        // A failed lookup is logged and that message is skipped, not inserted. The
                        // loop then moves on to the next one.
                        if (!string.IsNullOrEmpty(checkError))
                        {
                            if (Func.LogErrorWrite)
                            {
                                if (Func.LogErrorWrite)
                                {
                                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   UpdateNewRecrdToGroup:" + checkError);
                                }
                            }
                            continue;
                        }
                            if (dt.Rows.Count == 0)
                        {
                            DataRow dr = ds.Tables[0].NewRow();
                            dr["@GroupId1"] = groupid;
                            dr["@Sender1"] = ss[i].sender;
                            dr["@SenderName1"] = ss[i].SenderName;
                            dr["@Record1"] = ss[i].chatrecord;
                            dr["@MsgId1"] = ss[i].MsgID;
                            // Success is always written as "1" for these rows. Sender, SenderName
                            // and the three mention fields are copied straight from the
                            // ChatRecord.
                            dr["@Success1"] = "1";
                            dr["@NewMsgId1"] = ss[i].MsgID;
                            dr["@AtItem1"] = ss[i].AtItem;
                            dr["@AtItemMemid1"] = ss[i].AtItemMemid;
                            dr["@AtMySelf1"] = ss[i].AtMySelf;
                            ds.Tables[0].Rows.Add(dr);
                        }


                    }
                    // The batch insert runs only if at least one message survived the duplicate
                    // check.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        string str = databasetool.InsertMultipleData(sql, parameters, ds);
                        if (!string.IsNullOrEmpty(str))
                        {
                            if (Func.LogErrorWrite)
                            {
                                Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   UpdateNewRecrdToGroup失败");
                            }
                        }
                    }

                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   UpdateNewRecrdToGroup:" + ee.Message);
                }
            }
        }



        /// <summary>
        /// 获取发送错误的信息
        /// </summary>
        public static string GetFailedRecord(string tabelname, databasetool database, string msgid1)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // Looks the message up by MsgId alone, with no conversation key. The same
                    // MsgId stored under several conversations in this table returns several rows,
                    // and only the first is used.
                    string sql = "select* FROM " + tabelname + " where MsgId = @MsgId";
                    SQLiteParameter[] parameters = {
                        new SQLiteParameter("@MsgId", msgid1),
                    };

                    //查询传来的条件数据
                    DataTable dt = new DataTable();
                    string str = database.ExecuteQuery(sql, parameters, out dt);
                    if (!string.IsNullOrEmpty(str))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   GetFailedRecord:" + str);
                        }
                        return "";

                    }
                    else
                    {
                        // Returns the first row's Record, or "" when nothing matched. A table
                        // without a Record column throws here, and the catch turns that into ""
                        // too.
                        if (dt.Rows.Count >0)
                        {
                            return dt.Rows[0]["Record"].ToString();
                        }
                        return "";
                    }
                    
                }

            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   GetFailedRecord:" + ee.Message);
                }
                return "";
            }
        }


        /// <summary>
        /// 获取发送错误的信息
        /// </summary>
        public static string GetFailedRecord(string tabelname, databasetool database, string msgid1,ref string firstsenderid,ref string secondid)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // Same MsgId lookup as the overload above, but this one also reports who the
                    // message belongs to through the two ref arguments.
                    string sql = "select* FROM " + tabelname + " where MsgId = @MsgId";
                    SQLiteParameter[] parameters = {
                        new SQLiteParameter("@MsgId", msgid1),
                    };

                    DataTable dt = new DataTable();
                    string str = database.ExecuteQuery(sql, parameters, out dt);
                    // On a query error, no row or an exception, the method returns "" and leaves
                    // firstsenderid and secondid exactly as the caller passed them in.
                    if (!string.IsNullOrEmpty(str))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   GetFailedRecord:" + str);
                        }
                        return "";

                    }
                    else
                    {
                        if (dt.Rows.Count > 0)
                        {
                            string msg = dt.Rows[0]["Record"].ToString();
                            // The presence of a GroupId column tells group tables apart from
                            // person tables. Example: a group row with GroupId "g1" and Sender
                            // "u2" yields firstsenderid "g1" and secondid "u2". A person row with
                            // Memid "u3" yields firstsenderid "" and secondid "u3".
                            if (dt.Columns.Contains("GroupId"))
                            {
                                firstsenderid = dt.Rows[0]["GroupId"].ToString();
                                secondid = dt.Rows[0]["Sender"].ToString();
                            }
                            else
                            {
                                firstsenderid ="";
                                secondid = dt.Rows[0]["Memid"].ToString();
                            }
                            return msg;
                        }
                        return "";
                    }

                }

            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   GetFailedRecord:" + ee.Message);
                }
                return "";
            }
        }


        /// <summary>
        /// Deletes robot chat rows for one pubActId, either all of them or only those of one robot,
        /// depending on whether robotbid is empty.
        /// </summary>
        public static void DeleteRecordToCompany(string tabelname, string pubActId, string robotbid, databasetool database)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    string sql = "";
                    SQLiteParameter[] parameters;
                    //删除聊天记录
                    if (!string.IsNullOrEmpty(pubActId))
                    {
                        // An empty robotbid widens the delete to every robot under this pubActId.
                        // A non-empty one limits it to that single RobotID.
                        if (string.IsNullOrEmpty(robotbid))//不删除单个机器人聊天记录
                        {
                            sql = "DELETE FROM " + tabelname + " where pubActId =@pubActId";
                            parameters = new SQLiteParameter[] {
                                new SQLiteParameter("@pubActId", pubActId),
                            };
                        }
                        else//删除单个机器人聊天记录
                        {
                            sql = "DELETE FROM " + tabelname + " where pubActId =@pubActId AND RobotID=@RobotID";
                            parameters = new SQLiteParameter[] {
                                new SQLiteParameter("@pubActId", pubActId),
                                new SQLiteParameter("@RobotID", robotbid),
                            };
                        }

                        DataTable dt = new DataTable();

                        // The DELETE statement is sent through ExecuteQuery, the same call the
                        // reads use, and only its returned error string is checked.
                        string str = database.ExecuteQuery(sql, parameters, out dt);
                        if (!string.IsNullOrEmpty(str))
                        {
                            if (Func.LogErrorWrite)
                            {
                                Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "  DeleteRecordToCompany失败");
                            }
                        }

                    }

                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   DeleteRecordToCompany:" + ee.Message);
                }

            }
        }


        /// <summary>
        /// 修改语音消息已读状态
        /// </summary>
        public static void ModifRobotVoiceRead(string tabelname, string pubActId, string robotbid, string msgid, databasetool database)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // Fetches the robot chat row for this pubActId, RobotID and MsgId so that its
                    // voice-message Record can be parsed for the read flag.
                    string sql = "SELECT *FROM " + tabelname + " where pubActId =@pubActId AND RobotID=@RobotID AND MsgId=@MsgId";
                    SQLiteParameter[] parameters = {
                        new SQLiteParameter("@pubActId", pubActId),
                        new SQLiteParameter("@RobotID", robotbid),
                        new SQLiteParameter("@MsgId", msgid),
                    };

                    DataTable dt = new DataTable();

                    string str;
                    str = database.ExecuteQuery(sql, parameters, out dt);
                    List<RobotChatRecord> ss = new List<RobotChatRecord>();
                    // Rows are examined only when the query succeeded. On a query error ss stays
                    // empty, so the update step below is skipped as well.
                    if (string.IsNullOrEmpty(str))
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string content = dt.Rows[i]["Record"].ToString();

                            // The Record is expected in the form built at the update below: "[", a
                            // four-character label, then name;flag;position, then "]". Example:
                            // "[语音消息abc;0;12]" gives Substring(5, 17 - 5) = "abc;0;12", which
                            // splits into "abc", "0", "12". A Record without "]" makes the length
                            // negative, Substring throws, and the catch logs it.
                            string[] voiceinto = content.Substring(5, content.IndexOf("]") - 5).Split(';');

                            // Records with fewer than three fields are passed over without being
                            // queued, so they are never rewritten.
                            if (voiceinto.Length > 2)
                            {
                                // A flag other than "1" marks the message as unread, and the row
                                // is queued for the update. A flag of "1" returns immediately,
                                // leaving the row untouched.
                                if (voiceinto[1] != "1")
                                {
                                    RobotChatRecord record = new RobotChatRecord(pubActId, robotbid, content, msgid, 0);
                                    //3个参数已读状态为“0”未读
                                    ss.Add(record);
                                }
                                else
                                {
                                    //此条消息已经听过
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   ModifyVoiceRead更新数据库失败:");
                        }
                    }


                    // Only the first queued record is rewritten, even if several rows matched.
                    if (ss.Count > 0)
                    {
                        //修改为已读状态

                        string content = ss[0].Record;
                        // The stored Record is parsed again to pull out the name and position. The
                        // whole content is then rebuilt rather than patched in place.
                        string[] voiceinto = content.Substring(5, content.IndexOf("]") - 5).Split(';');
                        if (voiceinto.Length > 2)
                        {
                            string voicename = voiceinto[0];
                            string voicePosition = voiceinto[2];

                            // Keeps name and position and forces the flag to 1. Example:
                            // "[语音消息abc;0;12]" becomes "[语音消息abc;1;12]". Any fields after the
                            // third are dropped, so "abc;0;12;x" also becomes "[语音消息abc;1;12]".
                            content = "[" + "语音消息" + voicename + ";1;" + voicePosition + "]";


                            // The UPDATE is keyed on MsgId only. Every row in the table with this
                            // MsgId gets the new Record, whatever its pubActId or RobotID.
                            sql = "UPDATE " + tabelname + " SET Record = @Record WHERE MsgId =@MsgId";
                            SQLiteParameter[] updateParameters = {
                                new SQLiteParameter("@Record", content),
                                new SQLiteParameter("@MsgId", msgid),
                            };

                            dt = new DataTable();

                            str = database.ExecuteQuery(sql, updateParameters, out dt);
                            if (!string.IsNullOrEmpty(str))
                            {
                                if (Func.LogErrorWrite)
                                {
                                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   ModifyVoiceRead更新数据库失败:");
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
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   ModifyVoiceRead:" + ee.Message);
                }
            }
        }

        /// <summary>
        /// 修改点赞记录
        /// </summary>
        public static void ModifRobotDianZan(string tabelname, string pubActId, string robotbid, string msgid, databasetool database, string contmsg,string robotname)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // Fetches the robot chat rows for this pubActId, RobotID and MsgId. Their
                    // AnswerUrl decides whether the existing row is cleared or a new row is added.
                    string sql = "SELECT *FROM " + tabelname + " where pubActId =@pubActId AND RobotID=@RobotID AND MsgId=@MsgId";
                    SQLiteParameter[] parameters = {
                        new SQLiteParameter("@pubActId", pubActId),
                        new SQLiteParameter("@RobotID", robotbid),
                        new SQLiteParameter("@MsgId", msgid),
                    };

                    DataTable dt = new DataTable();

                    string str;
                    str = database.ExecuteQuery(sql, parameters, out dt);
                    List<RobotChatRecord> ss = new List<RobotChatRecord>();
                    if (string.IsNullOrEmpty(str))
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string content = dt.Rows[i]["Record"].ToString();
                            string answerurl = dt.Rows[i]["AnswerUrl"].ToString();
                            // SendType is parsed with Convert.ToInt32. A NULL or non-numeric value
                            // throws FormatException, which the outer catch logs, and nothing is
                            // changed.
                            int sendtype = Convert.ToInt32(dt.Rows[i]["SendType"].ToString());
                            // A row with a non-empty AnswerUrl is queued for clearing. If any
                            // matching row already has an empty AnswerUrl, the method returns at
                            // once with no update and no insert.
                            if (!string.IsNullOrEmpty(answerurl))
                            {
                                RobotChatRecord record = new RobotChatRecord(pubActId, robotbid, content, msgid, sendtype);
                                ss.Add(record);
                            }
                            else
                            {
                                return;
                            }

                        }
                    }
                    else
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   ModifRobotDianZan更新数据库失败:");
                        }
                    }



                    // Example: a matching row with AnswerUrl "u" has it cleared to ''. A second
                    // call then finds an empty AnswerUrl and returns early. The UPDATE matches on
                    // MsgId alone, so every row with that MsgId is cleared.
                    if (ss.Count > 0)
                    {
                        sql = "UPDATE " + tabelname + " SET AnswerUrl = '" + "" + "' WHERE MsgId =@MsgId";
                        SQLiteParameter[] updateParameters = {
                            new SQLiteParameter("@MsgId", msgid),
                        };

                        dt = new DataTable();

                        str = database.ExecuteQuery(sql, updateParameters, out dt);
                        if (!string.IsNullOrEmpty(str))
                        {
                            if (Func.LogErrorWrite)
                            {
                                Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   ModifyVoiceRead更新数据库失败:");
                            }
                        }

                    }
                    else
                    {
                            // Reached when no row matched or when the lookup failed: a new row is
                            // built from contmsg with SendType forced to 2 and the given robot
                            // name. It is inserted through AddNewRecordToRobot, which takes the
                            // same lock again on this thread.
                            RobotChatRecord record = new RobotChatRecord(pubActId, robotbid, contmsg, msgid, 0);
                            record.SendType = 2;
                            record.Robotname = robotname;
                            
                            AddNewRecordToRobot(tabelname, record, database);
                    }

                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   ModifyVoiceRead:" + ee.Message);
                }
            }
        }

       

        /// <summary>
        /// Replaces the Record of an existing robot chat row with contentnew, or inserts contentnew
        /// as a new row when no row with non-empty Record is found for these keys.
        /// </summary>
        public static void UpdateRobotOfficeRead(string tabelname, string pubActId, string robotbid, string msgid, databasetool database, string contentnew)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // The lookup uses all three keys: pubActId, RobotID and MsgId. Only the first
                    // row's Record decides between update and insert.
                    string sql = "SELECT *FROM " + tabelname + " where pubActId =@pubActId AND RobotID=@RobotID AND MsgId=@MsgId";
                    SQLiteParameter[] parameters = {
                        new SQLiteParameter("@pubActId", pubActId),
                        new SQLiteParameter("@RobotID", robotbid),
                        new SQLiteParameter("@MsgId", msgid),
                    };

                    DataTable dt = new DataTable();
                    string str;
                    str = database.ExecuteQuery(sql, parameters, out dt);
                    string content = "";
                    if (!string.IsNullOrEmpty(str))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   UpdateRobotOfficeRead更新数据库失败:");
                            return;
                        }
                    }
                    if (dt.Rows.Count > 0)
                    {
                        content = dt.Rows[0]["Record"].ToString();
                    }


                    // Example: a stored row with Record "old" leads to an UPDATE that sets Record
                    // to contentnew for every row with this MsgId. A missing row, or one whose
                    // Record is empty, leads to the insert branch instead.
                    if (!string.IsNullOrEmpty(content))
                    {
                        //修改记录
                        sql = "UPDATE " + tabelname + " SET Record = @Record WHERE MsgId =@MsgId";
                        SQLiteParameter[] updateParameters = {
                            new SQLiteParameter("@Record", contentnew),
                            new SQLiteParameter("@MsgId", msgid),
                        };
                        dt = new DataTable();
                        // The UPDATE also goes through ExecuteQuery, and only a non-empty error
                        // string is logged.
                        if (!string.IsNullOrEmpty(database.ExecuteQuery(sql, updateParameters, out dt)))
                        {
                            if (Func.LogErrorWrite)
                            {
                                Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   UpdateRobotOfficeRead更新数据库失败:");
                            }
                        }

                    }
                    else
                    {
                        //插入数据
                        RobotChatRecord record = new RobotChatRecord(pubActId, robotbid, contentnew, msgid, 0);                       
                        // The new row is built from pubActId, robotbid, contentnew and msgid, then
                        // written by AddNewRecordToRobot while this method still holds the lock.
                        AddNewRecordToRobot(tabelname, record, database);
                    }

                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   UpdateRobotOfficeRead:" + ee.Message);
                }
            }
        }



        /// <summary>
        /// 删除人员聊天记录
        /// </summary>
        public static void DeleteRecordToPerson(string tabelname, string memid, databasetool database)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // Removes every row with this Memid from the given person table. Because the
                    // value is bound as a parameter, an empty memid matches only rows whose Memid
                    // is the empty string.
                    string sql = "DELETE FROM " + tabelname + " where Memid =@Memid";
                    SQLiteParameter[] parameters = {
                        new SQLiteParameter("@Memid", memid),
                    };

                    DataTable dt = new DataTable();

                    // The DELETE is run through ExecuteQuery, and a failure is logged with a fixed
                    // message only.
                    string str = database.ExecuteQuery(sql, parameters, out dt);
                    if (!string.IsNullOrEmpty(str))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   DeleteRecordToPerson失败");
                        }
                    }

                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   DeleteRecordToPerson:" + ee.Message);
                }

            }
        }


        /// <summary>
        /// 删除群聊天记录
        /// </summary>
        /// <param name="groupid"></param>
        public static void DeleteRecordToGroup(string tabelname,string groupid, databasetool database)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // Removes every row of this group from the given group table, matched on
                    // GroupId alone.
                    string sql = "DELETE FROM " + tabelname + " where GroupId =@GroupId";
                    SQLiteParameter[] parameters = {
                        new SQLiteParameter("@GroupId", groupid),
                    };

                    DataTable dt = new DataTable();

                    // As with the other deletes, the statement is sent through ExecuteQuery, and
                    // only the returned error string is checked.
                    string str = database.ExecuteQuery(sql, parameters, out dt);
                    if (!string.IsNullOrEmpty(str))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "  DeleteRecordToGroup失败");
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   DeleteRecordToGroup:" + ee.Message);
                }
            }
        }
    }
}
