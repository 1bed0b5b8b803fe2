/*
 * Keeps one SQLite conversation table in step with contact-list, star-list, chat, group-notice and
 * friend-request events, using the ChatType column to separate kinds of row: '0' rows are rebuilt
 * from the contact list, '1' from the star list, '2' is what the group-notice lookup checks, '3'
 * holds sent or accepted requests, '4' temporary chats and '5' received requests. Each method
 * takes the table name and a databasetool, builds SQL (table name concatenated, values mostly as
 * SQLite parameters) and runs it while holding the shared XmlHelper.m_Object lock.
 * SendAddFriendRequest runs its first delete before taking that lock. Errors come back as strings
 * from databasetool and, like most caught exceptions, are written with Log.ErrorWrite only when
 * Func.LogErrorWrite is set. No method returns a result, so callers cannot tell whether a change
 * was applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using System.Data;
using System.Windows.Forms;
using System.Management;
using solnotra.Tool;

namespace solnotra.Tool
{
    public static partial class XmlHelper4
    {
        //用户联系人列表变化时更新
        public static void UpdateMyFriend(string tabelname, databasetool database, List<XmlHelper.MyFriend> itemlist)
        {
            // Rebuilds the ChatType '0' rows from the new contact list: it reads the old '0' rows
            // and the '4' rows, hands both sets plus the new list to ConstructGroupAndPerson to
            // build a DataSet, deletes every '0' row and bulk-inserts the DataSet. It then drops
            // '4' rows for members now in the list and refreshes NickName on their '5' rows.
            try
            {
                // The lock is held from the first read to the last update, so the other methods
                // here, which take the same lock, cannot change the table between the delete of
                // the '0' rows and their re-insert.
                lock (XmlHelper.m_Object)
                {
                    string Sql = "Select * from " + tabelname + " where ChatType='0'";
                    List<GroupPersonInfo> listold = new List<GroupPersonInfo>();
                    DataTable dagrid = new DataTable();
                    // A failed read returns here before anything is deleted, so the table is left
                    // as it was.
                    string errorstr = database.ExecuteQuery(Sql, null, out dagrid);
                    if (!string.IsNullOrEmpty(errorstr))
                    {
                        if (Func.LogErrorWrite)
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateMyFriend:" + errorstr);
                        return;
                    }
                    if (dagrid.Rows.Count > 0)
                    {
                        for (int i = 0; i < dagrid.Rows.Count; i++)
                        {
                            GroupPersonInfo item = new GroupPersonInfo(dagrid.Rows[i]);
                            listold.Add(item);
                        }

                    }
                    List<GroupPersonInfo> listnew = new List<GroupPersonInfo>();
                    for (int i = 0; i < itemlist.Count; i++)
                    {
                        // Every entry from the incoming list is tagged ChatType "0", whatever kind
                        // of row it came from.
                        GroupPersonInfo newitem = new GroupPersonInfo(itemlist[i].MemId, itemlist[i].NickName, itemlist[i].NoteName, "0");

                        listnew.Add(newitem);

                    }

                    // The temporary-chat rows are read so their members can be merged into the old
                    // list below.
                    Sql = "Select * from " + tabelname + " where ChatType='4'";
                    dagrid = new DataTable();
                    List<GroupPersonInfo> listtemp = new List<GroupPersonInfo>();
                    errorstr = database.ExecuteQuery(Sql, null, out dagrid);
                    if (!string.IsNullOrEmpty(errorstr))
                    {
                        if (Func.LogErrorWrite)
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateMyFriend:" + errorstr);
                        return;
                    }
                    if (dagrid.Rows.Count > 0)
                    {
                        for (int i = 0; i < dagrid.Rows.Count; i++)
                        {
                            GroupPersonInfo newitem = new GroupPersonInfo(dagrid.Rows[i]);
                            listtemp.Add(newitem);
                            // listtemp grows by one row per pass, so listtemp[i] is always the row
                            // just added. The predicate runs at once inside FirstOrDefault and
                            // sees the current i. Example: old '0' rows A,B and '4' rows B,C give
                            // listold A,B,C, because B is already present and is not added twice.
                            if (
                                listold.Where(item1 => { return item1.MemidOrGroupID == listtemp[i].MemidOrGroupID; })
                                    .FirstOrDefault() == null)
                            {
                                GroupPersonInfo newitem1 = new GroupPersonInfo(dagrid.Rows[i]);
                                listold.Add(newitem1);
                            }
                        }
                    }
                    DataSet ds = null;
                    // ds is built before the delete, from the old rows, the merged temp rows and
                    // the new list. How they are combined is up to this ConstructGroupAndPerson
                    // overload.
                    ConstructGroupAndPerson(ref ds, listold, listnew, "0");
                    // Every '0' row goes, so the insert below is the only source of contact rows
                    // afterwards.
                    Sql = "delete  from " + tabelname + " where ChatType='0'";
                    errorstr = database.ExecuteNonQuery(Sql, null);

                    // The insert runs only when the delete succeeded. If the delete fails, the old
                    // '0' rows stay and the built DataSet is dropped after logging.
                    if (string.IsNullOrEmpty(errorstr))
                    {
                        SQLiteParameter[] managePara = null;
                        // This overload writes the insert statement and its parameter array into
                        // Sql and managePara, replacing the delete text held in Sql.
                        ConstructGroupAndPerson(tabelname, ref Sql, ref managePara);
                        errorstr = database.InsertMultipleData(Sql, managePara, ds);
                        if (!string.IsNullOrEmpty(errorstr))
                        {
                            if (Func.LogErrorWrite)
                                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateMyFriend:" + errorstr);
                        }
                    }
                    else
                    {
                        if (Func.LogErrorWrite)
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateMyFriend:" + errorstr);
                    }



                    // Continuing the example, with new list A,C the '4' row for C is deleted
                    // because C is now a contact. B's '4' row stays because B is not in the new
                    // list.
                    for (int i = 0; i < listtemp.Count; i++)
                    {
                        // The predicate runs at once inside FirstOrDefault, so the loop's current
                        // i is the one compared.
                        var friend = itemlist.Where(item =>
                        {
                            return item.MemId == listtemp[i].MemidOrGroupID;
                        }).FirstOrDefault();

                        if (friend != null)
                        {
                            int index = itemlist.IndexOf(friend);
                            Sql = "delete  from " + tabelname + " where ChatType='4' and MemidOrGroupID=@MemidOrGroupID";
                            SQLiteParameter[] deletePara = new SQLiteParameter[] { new SQLiteParameter("@MemidOrGroupID", listtemp[i].MemidOrGroupID) };
                            errorstr = database.ExecuteNonQuery(Sql, deletePara);
                            if (!string.IsNullOrEmpty(errorstr))
                            {
                                if (Func.LogErrorWrite)
                                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateMyFriend:" + errorstr);

                            }
                        }
                    }

                    // One statement per contact. Received-request rows ('5') for members who are
                    // now contacts get their nickname refreshed and the fixed TopTime marker that
                    // AgreeAddFriend also writes.
                    string[] updateCommands = new string[itemlist.Count];
                    for (int i = 0; i < itemlist.Count; i++)
                    {
                        // These values are built into the SQL text rather than bound. Single
                        // quotes are doubled so a name such as O'Neil stays inside the literal,
                        // and a null name or id becomes an empty string.
                        updateCommands[i] = "UPDATE " + tabelname + " SET NickName='" + (itemlist[i].NickName ?? "").Replace("'", "''") + "',TopTime='已添加' where MemidOrGroupID='" + (itemlist[i].MemId ?? "").Replace("'", "''") + "' and ChatType='5'";


                    }
                    // A single call runs the whole batch. Rows whose member has no '5' row are
                    // simply not matched.
                    errorstr = database.UpdateMultipleData(updateCommands);
                    if (!string.IsNullOrEmpty(errorstr))
                    {
                        if (Func.LogErrorWrite)
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateMyFriend:" + errorstr);
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception from the steps above ends the method here. The lock is released by
                // the lock statement, and work already done is not undone.
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateMyFriend:" + ex.Message);
            }
          

        }

        //用户星标好友列表变化时更新
        public static void UpdateSpecialConcerd(string tabelname, databasetool database, List<Func.SpecialConcerd> itemlist)
        {
            // Rebuilds the star-list rows (ChatType '1') from the new list: it reads the old ones,
            // builds a DataSet from old and new, deletes all '1' rows and bulk-inserts the
            // DataSet.
            try
            {
                lock (XmlHelper.m_Object)
                {
                    string Sql = "Select * from " + tabelname + " where ChatType='1'";
                    List<GroupPersonInfo> listold = new List<GroupPersonInfo>();
                    DataTable dagrid = new DataTable();
                    // Unlike UpdateMyFriend, a read error is only logged. The method goes on with
                    // an empty old list and still deletes and re-inserts.
                    string errorstr = database.ExecuteQuery(Sql, null, out dagrid);
                    if (!string.IsNullOrEmpty(errorstr))
                    {
                        if (Func.LogErrorWrite)
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateSpecialConcerd:" + errorstr);
                    }
                    else if (dagrid.Rows.Count > 0)
                    {
                        for (int i = 0; i < dagrid.Rows.Count; i++)
                        {
                            GroupPersonInfo item = new GroupPersonInfo(dagrid.Rows[i]);
                            listold.Add(item);
                        }

                    }
                    List<GroupPersonInfo> listnew = new List<GroupPersonInfo>();
                    for (int i = 0; i < itemlist.Count; i++)
                    {
                        GroupPersonInfo newitem = new GroupPersonInfo(itemlist[i].memId, itemlist[i].name, itemlist[i].note, "1");
                        // An entry with no usable id is keyed by its phone instead. Example: memId
                        // "-1" and phone "13800000000" give MemidOrGroupID "-1,13800000000", so
                        // such entries still differ from each other.
                        if (newitem.MemidOrGroupID == "-1" || string.IsNullOrEmpty(newitem.MemidOrGroupID))
                        {
                            newitem.MemidOrGroupID = "-1," + itemlist[i].phone;
                        }
                        listnew.Add(newitem);

                    }
                    DataSet ds = null;
                    // The same DataSet builder as UpdateMyFriend, here with type "1".
                    ConstructGroupAndPerson(ref ds, listold, listnew, "1");
                    Sql = "delete  from " + tabelname + " where ChatType='1'";
                    errorstr = database.ExecuteNonQuery(Sql, null);

                    // The insert runs only when the delete of the old '1' rows succeeded.
                    // Otherwise only the error is logged.
                    if (string.IsNullOrEmpty(errorstr))
                    {
                        SQLiteParameter[] managePara = null;
                        ConstructGroupAndPerson(tabelname, ref Sql, ref managePara);
                        errorstr = database.InsertMultipleData(Sql, managePara, ds);
                        if (!string.IsNullOrEmpty(errorstr))
                        {
                            if (Func.LogErrorWrite)
                                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateSpecialConcerd:" + errorstr);
                        }
                    }
                    else
                    {
                        if (Func.LogErrorWrite)
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateSpecialConcerd:" + errorstr);
                    }





                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateSpecialConcerd:" + ex.Message);
            }
        }

        //用户星标好友变化时更新
        public static void UpdateOneSpecialConcerd(string tabelname, databasetool database, string memid, string nickname, string note, string specialconcerd)
        {
            // Adds or removes one member's star-list row. It queries the '1' row for memid, then
            // inserts it only if missing or deletes it only if present, so repeating the same call
            // changes nothing.
            try
            {
                lock (XmlHelper.m_Object)
                {

                    DataTable dt = new DataTable();
                    string Sql = "select  *from " + tabelname + " where ChatType='1' and MemidOrGroupID=@MemidOrGroupID";
                    SQLiteParameter[] queryPara = new SQLiteParameter[] { new SQLiteParameter("@MemidOrGroupID", memid) };
                    // A query error is logged but does not stop the method, which goes on to the
                    // branch below.
                    string errorstr = database.ExecuteQuery(Sql, queryPara, out dt);
                    if (!string.IsNullOrEmpty(errorstr))
                    {
                        if (Func.LogErrorWrite)
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateContactSpecialConcerd:" + errorstr);
                    }

                    // Only the exact string "1" means add. Any other value, including null, means
                    // remove.
                    if (specialconcerd == "1")
                    {
                        if (dt.Rows.Count == 0)
                        {
                            // The new row gets ChatType '1' with empty ChatTime, ChatContent and
                            // NotDisturb. Only id, nickname and note come from the caller.
                            Sql = "Insert into " + tabelname + "(MemidOrGroupID,NickName,NoteName,ChatTime,ChatContent,ChatType,NotDisturb)VALUES(@MemidOrGroupID,@NickName,@NoteName,'','','1','')";
                            SQLiteParameter[] insertPara = new SQLiteParameter[] {
                                new SQLiteParameter("@MemidOrGroupID", memid),
                                new SQLiteParameter("@NickName", nickname),
                                new SQLiteParameter("@NoteName", note) };
                            errorstr = database.ExecuteNonQuery(Sql, insertPara);
                            if (!string.IsNullOrEmpty(errorstr))
                            {
                                if (Func.LogErrorWrite)
                                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateOneSpecialConcerd:" + errorstr);
                            }
                        }
                    }
                    else
                    {
                        if (dt.Rows.Count > 0)
                        {
                            Sql = "delete  from " + tabelname + " where ChatType='1' and MemidOrGroupID=@MemidOrGroupID";
                            SQLiteParameter[] deletePara = new SQLiteParameter[] { new SQLiteParameter("@MemidOrGroupID", memid) };
                            errorstr = database.ExecuteNonQuery(Sql, deletePara);
                            if (!string.IsNullOrEmpty(errorstr))
                            {
                                if (Func.LogErrorWrite)
                                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateOneSpecialConcerd:" + errorstr);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from the query and from this catch are logged under the tag
                // UpdateContactSpecialConcerd, while insert and delete errors use
                // UpdateOneSpecialConcerd.
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateContactSpecialConcerd:" + ex.Message);
            }
        }

        //最近聊天变化时更新
        public static void UpdateChatTop(string tabelname, databasetool database, string memid, string top, string time)
        {
            // Pins or unpins a conversation through TopTime. Every row with this MemidOrGroupID is
            // updated, whatever its ChatType.
            try
            {
                lock (XmlHelper.m_Object)
                {
                    string strcol = "";
                    SQLiteParameter[] updatePara = null;
                    // top "1" stores the given time. Any other value writes an empty TopTime.
                    if (top == "1")
                    {
                        strcol = "UPDATE " + tabelname + " SET TopTime=@TopTime where MemidOrGroupID=@MemidOrGroupID";
                        updatePara = new SQLiteParameter[] {
                            new SQLiteParameter("@TopTime", time),
                            new SQLiteParameter("@MemidOrGroupID", memid) };
                    }
                    else
                    {
                        strcol = "UPDATE " + tabelname + " SET TopTime='' where MemidOrGroupID=@MemidOrGroupID";
                        updatePara = new SQLiteParameter[] { new SQLiteParameter("@MemidOrGroupID", memid) };
                    }
                    string errorstr = database.ExecuteNonQuery(strcol, updatePara);
                    if (!string.IsNullOrEmpty(errorstr))
                    {
                        if (Func.LogErrorWrite)
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateChatTop:" + errorstr);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateChatTop:" + ex.Message);
            }
        }

        //最近聊天变化时更新
        public static void UpdateNotDisturb(string tabelname, databasetool database, string memid, string notdisturb)
        {
            // Stores the caller's NotDisturb value on every row with this MemidOrGroupID, of any
            // ChatType, without checking the value.
            try
            {
                lock (XmlHelper.m_Object)
                {
                    string strcol = "UPDATE " + tabelname + " SET NotDisturb=@NotDisturb where MemidOrGroupID=@MemidOrGroupID";
                    SQLiteParameter[] updatePara = new SQLiteParameter[] {
                        new SQLiteParameter("@NotDisturb", notdisturb),
                        new SQLiteParameter("@MemidOrGroupID", memid) };
                    string errorstr = database.ExecuteNonQuery(strcol, updatePara);
                    if (!string.IsNullOrEmpty(errorstr))
                    {
                        if (Func.LogErrorWrite)
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateNotDisturb:" + errorstr);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateNotDisturb:" + ex.Message);
            }
        }

        /// <summary>
        /// Refreshes the last message, nickname and note on the chat rows of one member or group.
        /// The caller may also set NotDisturb.
        /// </summary>
        public static void UpdateCommonyFriend(string tabelname, databasetool database, string memid, string nickanme, string note, string chatcontent, string chattime, string notdisturb)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // Star-list ('1'), request ('3') and received-request ('5') rows are left
                    // alone. Only '0', '2', '4' and any other types are changed.
                    string strcol = "UPDATE " + tabelname + " SET ChatTime=@ChatTime,ChatContent=@ChatContent, NickName=@NickName,NoteName=@NoteName where MemidOrGroupID=@MemidOrGroupID and ChatType!='1' and ChatType!='3' and ChatType!='5'";
                    List<SQLiteParameter> updatePara = new List<SQLiteParameter> {
                        new SQLiteParameter("@ChatTime", chattime),
                        new SQLiteParameter("@ChatContent", chatcontent),
                        new SQLiteParameter("@NickName", nickanme),
                        new SQLiteParameter("@NoteName", note),
                        new SQLiteParameter("@MemidOrGroupID", memid) };
                    // A null or empty notdisturb keeps the stored NotDisturb. Otherwise the
                    // statement is swapped for one that also sets it, and a parameter is appended,
                    // which is why the parameters sit in a List.
                    if (!string.IsNullOrEmpty(notdisturb))
                    {
                        strcol = "UPDATE " + tabelname + " SET ChatTime=@ChatTime,ChatContent=@ChatContent, NickName=@NickName,NoteName=@NoteName,NotDisturb=@NotDisturb where MemidOrGroupID=@MemidOrGroupID and ChatType!='1' and ChatType!='3' and ChatType!='5'";
                        updatePara.Add(new SQLiteParameter("@NotDisturb", notdisturb));
                    }
                    string errorstr = database.ExecuteNonQuery(strcol, updatePara.ToArray());

                    if (!string.IsNullOrEmpty(errorstr))
                    {
                        if (Func.LogErrorWrite)
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateCommonyFriend:" + errorstr);
                    }

                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateCommonyFriend:" + ex.Message);
            }
        }


        /// <summary>
        /// Adds a group's chat row when none exists, or else refreshes its last message. Group name
        /// and NotDisturb are written only on the first insert.
        /// </summary>
        public static void InsertGroupNotice(string tabelname, databasetool database, string groupid, string groupname, string chatcontent, string chattime, string disturb)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {

                    // Taking the same lock twice on one thread does not block, because Monitor
                    // locks are re-entrant. The inner lock only nests inside the outer one.
                    lock (XmlHelper.m_Object)
                    {
                        string strSql = "select *from " + tabelname + " where MemidOrGroupID=@MemidOrGroupID and ChatType=='2'";
                        SQLiteParameter[] queryPara = new SQLiteParameter[] { new SQLiteParameter("@MemidOrGroupID", groupid) };
                        DataTable dt = new DataTable();
                        string errorstr = database.ExecuteQuery(strSql, queryPara, out dt);
                        // On a query error neither the insert nor the update runs.
                        if (!string.IsNullOrEmpty(errorstr))
                        {
                            if (Func.LogErrorWrite)
                                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   InsertGroupNotice:" + errorstr);
                        }
                        else if (dt.Rows.Count == 0)
                        {
                            DataSet ds = new DataSet();
                            SQLiteParameter[] managePara = null;
                            List<XmlHelper.Commonly> list = new List<XmlHelper.Commonly>();
                            XmlHelper.Commonly item = new XmlHelper.Commonly(groupid, groupname, chatcontent, chattime, "");
                            // The item is marked as a group. NotDisturb is true only when disturb
                            // is exactly "1", otherwise false.
                            item.IsQun = true;
                            item.NotDisturb = false;
                            if (disturb == "1")
                                item.NotDisturb = true;
                            list.Add(item);
                            // ConstructGroupAndPersonPara fills in the insert text (replacing the
                            // query in strSql), the DataSet and its parameters from the one-item
                            // list.
                            ConstructGroupAndPersonPara(tabelname, ref strSql, ref ds, ref managePara, list);
                            errorstr = database.InsertMultipleData(strSql, managePara, ds);
                            if (!string.IsNullOrEmpty(errorstr))
                            {
                                // Insert failures are logged under the tag
                                // CopySettingsInfoToDatabase, not InsertGroupNotice.
                                if (Func.LogErrorWrite)
                                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   CopySettingsInfoToDatabase:" + errorstr);
                                return;
                            }
                        }
                        else
                        {
                            // The five-argument overload takes the lock again on this thread,
                            // which is allowed. It changes only ChatTime and ChatContent, so a new
                            // groupname or disturb value is ignored here.
                            UpdateCommonyFriend(tabelname, database, groupid, chatcontent, chattime);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   InsertGroupNotice:" + ex.Message);
            }
        }


        /// <summary>
        /// Sets only ChatTime and ChatContent, skipping the same ChatTypes '1', '3' and '5' as the
        /// eight-argument overload.
        /// </summary>
        public static void UpdateCommonyFriend(string tabelname, databasetool database, string memid, string chatcontent, string chattime)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {

                    string strcol = "UPDATE " + tabelname + " SET ChatTime=@ChatTime,ChatContent=@ChatContent where MemidOrGroupID=@MemidOrGroupID and ChatType!='1' and ChatType!='3' and ChatType!='5'";
                    SQLiteParameter[] updatePara = new SQLiteParameter[] {
                        new SQLiteParameter("@ChatTime", chattime),
                        new SQLiteParameter("@ChatContent", chatcontent),
                        new SQLiteParameter("@MemidOrGroupID", memid) };
                    string errorstr = database.ExecuteNonQuery(strcol, updatePara);

                    if (!string.IsNullOrEmpty(errorstr))
                    {
                        if (Func.LogErrorWrite)
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateCommonyFriend:" + errorstr);
                    }


                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateCommonyFriend:" + ex.Message);
            }
        }

        /// <summary>
        /// Clears chat history in two steps: contact ('0') and '2' rows keep existing but get empty
        /// ChatTime and ChatContent, then all '3', '4' and '5' rows are deleted.
        /// </summary>
        public static void ClearPersonCommonly(string tabelname, databasetool database)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {



                    string strcol = "update " + tabelname + " set ChatTime='',ChatContent='' where ChatType='0' or ChatType='2'";
                    string errorstr = database.ExecuteNonQuery(strcol, null);
                    if (!string.IsNullOrEmpty(errorstr))
                    {
                        if (Func.LogErrorWrite)
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ClearPersoCommonly:" + errorstr);
                    }

                    // The delete runs even if the blanking step failed. Exceptions are caught and
                    // dropped without any log entry.
                    strcol = "delete from " + tabelname + " where ChatType='4' or ChatType='5' or  ChatType='3'";
                    errorstr = database.ExecuteNonQuery(strcol, null);
                    if (!string.IsNullOrEmpty(errorstr))
                    {
                        if (Func.LogErrorWrite)
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ClearPersoCommonly:" + errorstr);
                    }

                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Records a message from someone on a temporary chat. With no '0' or '4' row for memid, it
        /// inserts a new '4' row with the caller's nickname and note. With such a row, it updates
        /// time and content on it.
        /// </summary>
        public static void UpdateTempCommonlyFriend(string tabelname, databasetool database, string memid, string nickanme, string note, string chatcontent, string chattime)
        {

            try
            {
                lock (XmlHelper.m_Object)
                {

                    string strcol = "select *from " + tabelname + " where MemidOrGroupID=@MemidOrGroupID and (ChatType='4' or ChatType='0')";
                    SQLiteParameter[] queryPara = new SQLiteParameter[] { new SQLiteParameter("@MemidOrGroupID", memid) };
                    DataTable dt = new DataTable();
                    // On a query error the method returns before changing anything.
                    string errorstr = database.ExecuteQuery(strcol, queryPara, out dt);
                    if (!string.IsNullOrEmpty(errorstr))
                    {
                        if (Func.LogErrorWrite)
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateTempCommonlyFriend:" + errorstr);
                        return;
                    }

                    if (dt.Rows.Count == 0)
                    {

                        // This delete of '4' rows for memid runs before the insert, so the insert
                        // below always leaves a single new '4' row.
                        strcol = "delete from " + tabelname + " where MemidOrGroupID=@MemidOrGroupID and ChatType='4'";
                        SQLiteParameter[] deletePara = new SQLiteParameter[] { new SQLiteParameter("@MemidOrGroupID", memid) };
                        errorstr = database.ExecuteNonQuery(strcol, deletePara);
                        if (!string.IsNullOrEmpty(errorstr))
                        {
                            if (Func.LogErrorWrite)
                                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateCommonyFriend:" + errorstr);
                            return;
                        }

                        SQLiteParameter[] managePara = null;
                        // Values follow the order id, nickname, note, chat time, content, ChatType
                        // "4", and the last three slots are empty. ConstructGroupAndPerson turns
                        // them into the insert text and parameters in strcol and managePara.
                        string[] columnValues = new string[] {   memid,
                                                            nickanme,
                                                            note,
                                                            chattime,
                                                            chatcontent,
                                                            "4","","","" };
                        ConstructGroupAndPerson(tabelname, ref strcol, ref managePara, columnValues);

                        database.ExecuteNonQuery(strcol, managePara);
                        if (!string.IsNullOrEmpty(errorstr))
                        {
                            if (Func.LogErrorWrite)
                                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateTempCommonyFriend:" + errorstr);
                        }

                    }
                    else
                    {
                        // A matching contact row ('0') is switched to ChatType '4' here, besides
                        // getting the new time and content. After that UpdateMyFriend treats it as
                        // a temporary row.
                        strcol = "Update " + tabelname + " Set ChatTime=@ChatTime,ChatType='4',ChatContent=@ChatContent where MemidOrGroupID=@MemidOrGroupID  and (ChatType ='0' or ChatType='4')";
                        SQLiteParameter[] updatePara = new SQLiteParameter[] {
                            new SQLiteParameter("@ChatTime", chattime),
                            new SQLiteParameter("@ChatContent", chatcontent),
                            new SQLiteParameter("@MemidOrGroupID", memid) };
                        errorstr = database.ExecuteNonQuery(strcol, updatePara);
                        if (!string.IsNullOrEmpty(errorstr))
                        {
                            if (Func.LogErrorWrite)
                                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateTempCommonlyFriend:" + errorstr);
                        }

                    }


                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateCommonyFriend:" + ex.Message);
            }
        }

        /// <summary>
        /// Does the same as the seven-argument overload, but a newly inserted row has empty
        /// nickname and note. There is no try/catch, so database exceptions reach the caller,
        /// though the lock is still released.
        /// </summary>
        public static void UpdateTempCommonlyFriend(string tabelname, databasetool database, string memid, string chatcontent, string chattime)
        {
            lock (XmlHelper.m_Object)
            {

                string strcol = "select *from " + tabelname + " where MemidOrGroupID=@MemidOrGroupID and (ChatType='4' or ChatType='0')";
                SQLiteParameter[] queryPara = new SQLiteParameter[] { new SQLiteParameter("@MemidOrGroupID", memid) };
                DataTable dt = new DataTable();
                string errorstr = database.ExecuteQuery(strcol, queryPara, out dt);
                if (!string.IsNullOrEmpty(errorstr))
                {
                    if (Func.LogErrorWrite)
                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateTempCommonlyFriend:" + errorstr);
                    return;
                }

                if (dt.Rows.Count == 0)
                {

                    strcol = "delete from " + tabelname + " where MemidOrGroupID=@MemidOrGroupID and ChatType='4'";
                    SQLiteParameter[] deletePara = new SQLiteParameter[] { new SQLiteParameter("@MemidOrGroupID", memid) };

                    errorstr = database.ExecuteNonQuery(strcol, deletePara);
                    if (!string.IsNullOrEmpty(errorstr))
                    {
                        if (Func.LogErrorWrite)
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateTempCommonlyFriend:" + errorstr);
                        return;
                    }

                    SQLiteParameter[] managePara = null;
                    // Same slot order as the other overload: slots 1 and 2 (nickname, note) are
                    // left empty because this overload is not given them.
                    string[] columnValues = new string[] {   memid,
                                                         "",
                                                         "",
                                                        chattime,
                                                         chatcontent,
                                                         "4","","","" };
                    ConstructGroupAndPerson(tabelname, ref strcol, ref managePara, columnValues);

                    errorstr=database.ExecuteNonQuery(strcol, managePara);
                    if (!string.IsNullOrEmpty(errorstr))
                    {
                        if (Func.LogErrorWrite)
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateTempCommonlyFriend:" + errorstr);
                        return;
                    }

                }
                else
                {
                    // As in the other overload, a '0' row found here is switched to ChatType '4'.
                    strcol = "Update " + tabelname + " Set ChatTime=@ChatTime,ChatType='4',ChatContent=@ChatContent where MemidOrGroupID = @MemidOrGroupID and (ChatType='0' or ChatType='4')";
                    SQLiteParameter[] updatePara = new SQLiteParameter[] {
                        new SQLiteParameter("@ChatTime", chattime),
                        new SQLiteParameter("@ChatContent", chatcontent),
                        new SQLiteParameter("@MemidOrGroupID", memid) };

                    errorstr = database.ExecuteNonQuery(strcol, updatePara);

                    if (!string.IsNullOrEmpty(errorstr))
                    {
                        if (Func.LogErrorWrite)
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateTempCommonlyFriend:" + errorstr);
                    }

                }


            }

        }

        //群帐户备注变化时更新
        public static void UpdateNoteName(string tabelname, databasetool database, string memid, string notename)
        {
            // Sets the note on every row with this MemidOrGroupID, of any ChatType, so star and
            // request rows change too.
            try
            {
                lock (XmlHelper.m_Object)
                {
                    string strcol = "UPDATE " + tabelname + " SET NoteName=@NoteName where MemidOrGroupID=@MemidOrGroupID";
                    SQLiteParameter[] updatePara = new SQLiteParameter[] {
                        new SQLiteParameter("@NoteName", notename),
                        new SQLiteParameter("@MemidOrGroupID", memid) };
                    string errorstr = database.ExecuteNonQuery(strcol, updatePara);
                    if (!string.IsNullOrEmpty(errorstr))
                    {
                        if (Func.LogErrorWrite)
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateNoteName:" + errorstr);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateNoteName:" + ex.Message);
            }
        }

        //好友昵称变化时更新
        public static void UpdateNickName(string tabelname, databasetool database, string memid, string NickName)
        {
            // Sets the nickname on every row with this MemidOrGroupID, of any ChatType.
            try
            {
                lock (XmlHelper.m_Object)
                {
                    string strcol = "UPDATE " + tabelname + " SET NickName=@NickName where MemidOrGroupID=@MemidOrGroupID";
                    SQLiteParameter[] updatePara = new SQLiteParameter[] {
                        new SQLiteParameter("@NickName", NickName),
                        new SQLiteParameter("@MemidOrGroupID", memid) };
                    string errorstr = database.ExecuteNonQuery(strcol, updatePara);
                    if (!string.IsNullOrEmpty(errorstr))
                    {
                        if (Func.LogErrorWrite)
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateNickName:" + errorstr);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateNickName:" + ex.Message);
            }
        }


        //删除请求添加好友消息后更新
        public static void IngoreAddFriend(string tabelname, databasetool database, string memid)
        {
            // Removes only the received-request row ('5') for memid. Chat, star and sent-request
            // rows stay.
            try
            {
                lock (XmlHelper.m_Object)
                {
                    string strcol = "Delete from " + tabelname + " where MemidOrGroupID=@MemidOrGroupID and ChatType='5'";
                    SQLiteParameter[] deletePara = new SQLiteParameter[] { new SQLiteParameter("@MemidOrGroupID", memid) };
                    string errorstr = database.ExecuteNonQuery(strcol, deletePara);
                    if (!string.IsNullOrEmpty(errorstr))
                    {
                        if (Func.LogErrorWrite)
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   IngoreAddFriend:" + errorstr);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   IngoreAddFriend:" + ex.Message);
            }
        }

        //接收到添加朋友时更新
        public static void ReceiveAddFriendRequest(string tabelname, databasetool database, string memid, string chatcontent, string msgid, string nickname)
        {

            // Records a received friend request. Every row for memid except the star-list row is
            // deleted, then one '5' row is inserted, so a member ends up with at most one non-star
            // row from this path.
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // If this delete fails, the method returns before inserting, so no '5' row is
                    // added beside the old rows.
                    string strcol = "delete from " + tabelname + " where ChatType!='1' and   MemidOrGroupID = @MemidOrGroupID";
                    SQLiteParameter[] deletePara = new SQLiteParameter[] { new SQLiteParameter("@MemidOrGroupID", memid) };
                    string errorstr = database.ExecuteNonQuery(strcol, deletePara);
                    if (!string.IsNullOrEmpty(errorstr))
                    {
                        if (Func.LogErrorWrite)
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ReceiveAddFriendRequest:" + errorstr);
                        return;
                    }

                    SQLiteParameter[] managePara = null;
                    // msgid goes in slot 3, where other callers put the chat time. Slot 5 gives
                    // ChatType "5".
                    string[] columnValues = new string[] {   memid,
                                                        nickname,
                                                        "",
                                                         msgid,
                                                        chatcontent,
                                                        "5","","","" };
                    ConstructGroupAndPerson(tabelname, ref strcol, ref managePara, columnValues);
                    errorstr = database.ExecuteNonQuery(strcol, managePara);
                    if (!string.IsNullOrEmpty(errorstr))
                    {
                        if (Func.LogErrorWrite)
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ReceiveAddFriendRequest:" + errorstr);
                    }



                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ReceiveAddFriendRequest:" + ex.Message);
            }
        }

        //发出添加朋友请求时更新
        public static void SendAddFriendRequest(string tabelname, databasetool database, string memid, string nickname, string chatcontent)
        {
            // Records an outgoing friend request as a '3' row carrying the fixed marker in slot 7.
            // Any earlier '3' row for memid is deleted first.
            try
            {

                // This delete runs before the lock is taken. A failure here is logged but does not
                // stop the insert, unlike in ReceiveAddFriendRequest.
                string strcol = "delete from " + tabelname + " where ChatType='3' and MemidOrGroupID=@MemidOrGroupID";
                SQLiteParameter[] deletePara = new SQLiteParameter[] { new SQLiteParameter("@MemidOrGroupID", memid) };
                string errorstr = database.ExecuteNonQuery(strcol, deletePara);
                if (!string.IsNullOrEmpty(errorstr))
                {
                    if (Func.LogErrorWrite)
                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SendAddFriendRequest:" + errorstr);
                }

                lock (XmlHelper.m_Object)
                {
                    SQLiteParameter[] managePara = null;
                    strcol = "";
                    string[] columnValues = new string[] {   memid,
                                                        nickname,
                                                        "",
                                                        "",
                                                        "",
                                                        "3","","已发送","" };

                    // strcol was set to empty above. ConstructGroupAndPerson fills it with the
                    // insert statement built from columnValues.
                    ConstructGroupAndPerson(tabelname, ref strcol, ref managePara, columnValues);
                    errorstr = database.ExecuteNonQuery(strcol, managePara);
                    if (!string.IsNullOrEmpty(errorstr))
                    {
                        if (Func.LogErrorWrite)
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SendAddFriendRequest:" + errorstr);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SendAddFriendRequest:" + ex.Message);
            }
        }

        public static void AgreeAddFriend(string tabelname, databasetool database, string memid, string nickname, string chattime, string commonlychatcontent)
        {
            // Accepting a request replaces every non-star row for memid with two new rows: a '3'
            // row carrying the accepted marker, and a contact row ('0') with the chat time and
            // last message. Errors are logged at each step without stopping the next one.
            try
            {
                lock (XmlHelper.m_Object)
                {
                    // Deleting everything but the '1' row removes the '5' request row along with
                    // any '0', '3' or '4' rows, so the two inserts below do not add duplicates.
                    string strcol = "delete from " + tabelname + " where ChatType !='1' and MemidOrGroupID=@MemidOrGroupID";
                    SQLiteParameter[] deletePara = new SQLiteParameter[] { new SQLiteParameter("@MemidOrGroupID", memid) };
                    string errorstr = database.ExecuteNonQuery(strcol, deletePara);
                    if (!string.IsNullOrEmpty(errorstr))
                    {
                        if (Func.LogErrorWrite)
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   AgreeAddFriend:" + errorstr);
                    }
                    SQLiteParameter[] managePara = null;
                    // First insert: ChatType "3" with empty note and time, the message as content
                    // and the accepted marker in slot 7.
                    string[] columnValues = new string[] {   memid,
                                                        nickname,
                                                        "",
                                                        "",
                                                        commonlychatcontent,
                                                        "3","","已添加","" };

                    ConstructGroupAndPerson(tabelname, ref strcol, ref managePara, columnValues);
                    errorstr = database.ExecuteNonQuery(strcol, managePara);
                    if (!string.IsNullOrEmpty(errorstr))
                    {
                        if (Func.LogErrorWrite)
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   AgreeAddFriend:" + errorstr);
                    }

                    // The same array is reused for the contact row. Slots 0, 1 and 8 (id,
                    // nickname, trailing empty) stay as they are, and the others become empty
                    // note, chat time, content, type "0" and empty slots 6 and 7.
                    columnValues[2] = "";
                    columnValues[3] = chattime;
                    columnValues[4] = commonlychatcontent;
                    columnValues[5] = "0";
                    columnValues[6] = "";
                    columnValues[7] = "";

                    // The builder is called again because strcol and managePara still hold the
                    // first insert, which was built from the earlier values.
                    ConstructGroupAndPerson(tabelname, ref strcol, ref managePara, columnValues);
                    errorstr = database.ExecuteNonQuery(strcol, managePara);
                    if (!string.IsNullOrEmpty(errorstr))
                    {
                        if (Func.LogErrorWrite)
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   AgreeAddFriend:" + errorstr);
                    }
 
                }
            }
            catch (Exception ex)
            {
                // Exceptions from this method are logged under the tag UpdateNickName.
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateNickName:" + ex.Message);
            }
        }

        //删除好友时更新
        public static void DeleteMyFriend(string tabelname, databasetool database, string memid)
        {
            // Removes a deleted friend's rows of every ChatType except '1', so any star-list row
            // for the member is kept.
            try
            {
                lock (XmlHelper.m_Object)
                {
                    string strcol = "Delete from " + tabelname + " where MemidOrGroupID=@MemidOrGroupID and ChatType!='1'";
                    SQLiteParameter[] deletePara = new SQLiteParameter[] { new SQLiteParameter("@MemidOrGroupID", memid) };
                    string errorstr = database.ExecuteNonQuery(strcol, deletePara);
                    if (!string.IsNullOrEmpty(errorstr))
                    {
                        if (Func.LogErrorWrite)
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   DeleteMyFriend:" + errorstr);
                    }
                  
                
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   DeleteMyFriend:" + ex.Message);
            }
        }




    }
}
