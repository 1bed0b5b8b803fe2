/*
 * Reads and rewrites contact-list rows stored in a SQLite table reached through databasetool,
 * turning them into the list and view objects the UI layer consumes. The ChatType column splits
 * the table into kinds of entry, and each reader filters on the codes it needs. Every public
 * method takes the table name and a databasetool and holds the shared XmlHelper.m_Object lock
 * while it runs its queries, so these reads and the delete-then-insert in UpdateMyGroup never
 * interleave with one another. On a query error most methods log it when Func.LogErrorWrite is on
 * and then return what they have built so far. UpdateMyGroup uses the two private
 * ConstructGroupAndPerson overloads to build replacement rows and their insert statement.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace solnotra.Tool
{
    public static partial class XmlHelper4
    {
        /// <summary>
        /// Returns one CommonlyCompany per row of tabelname that has a usable ChatTime, in the
        /// order the query yields them. On a query error or an exception the list built so far is
        /// returned, which may be empty, so callers never see an exception from here. Unlike the
        /// other methods, the lock wraps the try here; either way it is released on every return
        /// path.
        /// </summary>
        public static List<XmlHelper.CommonlyCompany> GetCommonly(string tabelname, string imagepath, databasetool database)
        {
            List<XmlHelper.CommonlyCompany> _list = new List<XmlHelper.CommonlyCompany>();

            lock (XmlHelper.m_Object)
            {
                try
                {
                    // tabelname is spliced straight into the SQL text, so it must be the exact
                    // name of an existing table. ltrim strips leading spaces, so a ChatTime of
                    // only spaces counts as blank and the row is skipped.
                    string sql = @"select* from " + tabelname + " where  ChatTime is not NULL and ltrim(ChatTime) != ''";
                    System.Data.DataTable dt = new System.Data.DataTable();
                    // ExecuteQuery reports failure as error text rather than by throwing; an empty
                    // or null string means dt holds the result.
                    string error = database.ExecuteQuery(sql, null, out dt);
                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetCommonly:" + error);
                        }
                        return _list;
                    }
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // A NULL column comes back as DBNull, whose ToString() is an empty string,
                        // so none of these fields is ever null.
                        string pubActId = dt.Rows[i]["pubActId"].ToString();
                        string pubActName = dt.Rows[i]["pubActName"].ToString();

                        string imageName = Path.Combine(imagepath, pubActId + ".jpg");


                        string ChatContent = dt.Rows[i]["ChatContent"].ToString();
                        string ChatTime = dt.Rows[i]["ChatTime"].ToString();
                        string FullAmount = dt.Rows[i]["FullAmount"].ToString();
                        XmlHelper.CommonlyCompany item = new XmlHelper.CommonlyCompany(pubActId, pubActName, ChatContent, ChatTime,FullAmount);
                        _list.Add(item);
                    }
                }
                catch (Exception ex)
                {
                    if (Func.LogErrorWrite)
                    {
                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetCommonly:" + ex.Message);
                    }
                }
                return _list;
            }
        }
        /// <summary>
        /// Fills the caller's CloudSearch from the first row whose IsConcerd is '0' or '1'; any
        /// later rows are ignored. The method returns early and leaves item untouched when the
        /// query fails, when no row matches, or when pubActId or pubActName is empty.
        /// </summary>
        public static void GetMyCommapny(string tabelname, databasetool database, ref Func.CloudSearch item)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    string sql = @"Select * from " + tabelname + " where IsConcerd='0' or IsConcerd='1' ";
                    System.Data.DataTable dt = new System.Data.DataTable();
                    string error = database.ExecuteQuery(sql, null, out dt);
                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetMyCommapny:" + error);
                        }
                        return;
                    }
                    if (dt.Rows.Count == 0)
                    {
                        return;
                    }
                    // All values come from row 0 only, so the table is expected to hold a single
                    // matching row.
                    string modulecout = dt.Rows[0]["ModuleCout"].ToString();
                    string pubActId = dt.Rows[0]["pubActId"].ToString();
                    string pubActName = dt.Rows[0]["pubActName"].ToString();
                    string EnableRemote = dt.Rows[0]["EnableRemote"].ToString();
                    string FirstShortCode = dt.Rows[0]["FirstShortCode"].ToString();

                    if (string.IsNullOrEmpty(pubActId) || string.IsNullOrEmpty(pubActName))
                    {
                        return;
                    }
                    item.pubActId = pubActId;
                    item.pubActName = pubActName;
                    // EnableRemote is a comma-separated value in which only the first field
                    // matters. For example, "1,0" sets the flag and copies FirstShortCode. "0,1"
                    // leaves the flag as the caller had it, because only the empty case clears it.
                    if (string.IsNullOrEmpty(EnableRemote))
                    {
                        item.EnableYuanChengTioshi = false;
                    }
                    else
                    {
                        string[] Remote = EnableRemote.Split(',');
                        if (Remote != null && Remote.Length > 0)
                        {
                            if (Remote[0] == "1")
                            {
                                item.EnableYuanChengTioshi = true;
                                item.FirstShortCode = FirstShortCode;
                            }
                        }
                    }
                    // An empty ModuleCout becomes -1. A non-numeric value such as "2a" makes
                    // Convert.ToInt32 throw, and the outer catch logs it. In that case item keeps
                    // the id, name and remote fields already set, but Module is not replaced.
                    if (string.IsNullOrEmpty(modulecout))
                    {
                        item.ModuleStatus = -1;
                    }
                    else
                    {
                        item.ModuleStatus = Convert.ToInt32(modulecout.ToString());
                    }
                    item.Module = new List<Func.ModuleResult>();


                    // Module entries are built only when ModuleCout is exactly "2". For any other
                    // value Module stays as the empty list created just above.
                    if (modulecout == "2")
                    {
                        item.ModuleStatus = 2;
                        item.Module = new List<Func.ModuleResult>();
                        string ModuleName = dt.Rows[0]["ModuleName"].ToString();
                        string ModuleCode = dt.Rows[0]["ModuleCode"].ToString();
                        string ModuleUrl = dt.Rows[0]["ModuleUrl"].ToString();
                        string Classfiy = dt.Rows[0]["Classfiy"].ToString();
                        // The four columns are parallel comma-separated lists, and the loop is
                        // driven by the count of names. For example, with ModuleName "A,B" and
                        // ModuleCode "c1", the second module gets code "" and looks for an image
                        // file named ".jpg".
                        string[] ModuleNames = ModuleName.Split(',');
                        string[] ModuleCodes = ModuleCode.Split(',');
                        string[] ModuleUrls = ModuleUrl.Split(',');
                        string[] Classfiys = Classfiy.Split(',');
                        Image m_img = global::solnotra.Properties.Resources.mo_reng_mo_kuai_1_icon;
                        Bitmap img = new Bitmap(m_img);
                        bool ShowDefault = true;
                        for (int n = 0; n < ModuleNames.Length; n++)
                        {
                            // Each module starts from a fresh copy of the fallback resource image,
                            // with ShowDefault true until a file image loads.
                            img = new Bitmap(global::solnotra.Properties.Resources.mo_reng_mo_kuai_1_icon);
                            ShowDefault = true;
                            string imgName = (ModuleCodes.Length > n ? ModuleCodes[n] : "") + ".jpg";
                            string tempImagePath = Path.Combine(Func.imagetemppath, imgName);
                            bool exists = false;

                            string mainImagePath = Path.Combine(Func.imgpath, imgName);
                            string use = tempImagePath;
                            // The temp image folder is checked before Func.imgpath, so a file in
                            // the temp folder takes precedence when both exist.
                            if (File.Exists(tempImagePath))
                            {
                                exists = true;
                            }
                            else
                          if (File.Exists(mainImagePath))
                            {
                                exists = true;
                                use = mainImagePath;
                            }
                            if (exists)
                            {

                                try
                                {
                                    // Image.FromStream needs its stream for the image's lifetime,
                                    // so the image is copied into a new Bitmap before the source
                                    // image is disposed and the stream is closed. If loading
                                    // fails, the catch keeps the fallback bitmap and ShowDefault
                                    // stays true.
                                    FileStream fs = File.Open(use, FileMode.Open);
                                    m_img = Image.FromStream(fs);
                                    img = new Bitmap(m_img);
                                    m_img.Dispose();
                                    fs.Close();
                                    ShowDefault = false;
                                }
                                catch
                                {
                                    ShowDefault = true;
                                }
                            }

                            string ModuleNameStr = "";
                            // Each field falls back to "" when its list is shorter than the name
                            // list, so mismatched column lengths never index out of range.
                            if (ModuleNames != null && ModuleNames.Length > n)
                            {
                                ModuleNameStr = ModuleNames[n];
                            }

                            string ModuleCodesStr = "";
                            if (ModuleCodes != null && ModuleCodes.Length > n)
                            {
                                ModuleCodesStr = ModuleCodes[n];
                            }

                            string ModuleUrlsStr = "";
                            if (ModuleUrls != null && ModuleUrls.Length > n)
                            {
                                ModuleUrlsStr = ModuleUrls[n];
                            }

                            string ClassfiysStr = "";
                            if (Classfiys != null && Classfiys.Length > n)
                            {
                                ClassfiysStr = Classfiys[n];
                            }
                            Func.ModuleResult moumodel = new Func.ModuleResult(ModuleNameStr, ModuleCodesStr, img, ShowDefault, ModuleUrlsStr, ClassfiysStr);
                            item.Module.Add(moumodel);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetMyCommapny:" + ex.Message);
                }
            }

        }
        /// <summary>
        /// Builds the friend list from rows whose ChatType is '0' and marks any friend whose
        /// MemidOrGroupID also appears in a ChatType '1' row. When there are no '0' rows, the
        /// second query is never run and an empty list is returned.
        /// </summary>
        public static List<XmlHelper.MyFriend> GetMyFriend(string tabelname, databasetool database)
        {
            List<XmlHelper.MyFriend> _list = new List<XmlHelper.MyFriend>();
            try
            {
                lock (XmlHelper.m_Object)
                {
                    string sql = @"Select * from " + tabelname + " where ChatType='0'";
                    System.Data.DataTable dt = new System.Data.DataTable();
                    string error = database.ExecuteQuery(sql, null, out dt);
                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetMyFriend:" + error);
                        }
                        return _list;
                    }
                    if (dt.Rows.Count > 0)
                    {

                        List<GroupPersonInfo> myfriend = new List<GroupPersonInfo>();
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            GroupPersonInfo p = new GroupPersonInfo(dt.Rows[i]);
                            myfriend.Add(p);
                        }

                        // The ChatType '1' rows are read only to decide which friends get special
                        // = "1"; they are not added to the result themselves.
                        sql = @"Select * from " + tabelname + " where ChatType='1'";
                        List<GroupPersonInfo> Concerd = new List<GroupPersonInfo>();
                        dt = new System.Data.DataTable();
                        error = database.ExecuteQuery(sql, null, out dt);
                        if (!string.IsNullOrEmpty(error))
                        {
                            if (Func.LogErrorWrite)
                            {
                                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetMyFriend:" + error);
                            }
                            // If this second query fails, the friends already read are discarded
                            // and an empty list is returned.
                            return _list;
                        }
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            GroupPersonInfo p = new GroupPersonInfo(dt.Rows[i]);
                            Concerd.Add(p);
                        }
                        // Each friend is matched by a linear search of the '1' rows, so the cost
                        // grows with friends times '1' rows. For example, friend "42" gets special
                        // "1" when a '1' row has MemidOrGroupID "42"; otherwise special keeps
                        // whatever the MyFriend constructor set.
                        for (int i = 0; i < myfriend.Count; i++)
                        {
                            XmlHelper.MyFriend item = new XmlHelper.MyFriend(myfriend[i].MemidOrGroupID, myfriend[i].NickName, myfriend[i].NoteName,false);
                            GroupPersonInfo sp = Concerd.Where(item1 => item1.MemidOrGroupID == myfriend[i].MemidOrGroupID).FirstOrDefault();
                            if (sp != null)
                            {
                                item.special = "1";
                            }
                            _list.Add(item);
                        }
                    }
                    return _list;
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetMyFriend:" + ex.Message);
                }
                return _list;
            }

        }
        /// <summary>
        /// Returns one GroupInfo per ChatType '2' row, built from the row's MemidOrGroupID and
        /// NickName only. NoteName and the other columns are read into GroupPersonInfo but not
        /// passed on.
        /// </summary>
        public static List<Func.GroupInfo> GetMyGroup(string tabelname, databasetool database)
        {

            List<Func.GroupInfo> _list = new List<Func.GroupInfo>();
            try
            {
                lock (XmlHelper.m_Object)
                {
                    string sql = @"Select * from " + tabelname + " where ChatType='2'";
                    System.Data.DataTable dt = new System.Data.DataTable();
                    string error = database.ExecuteQuery(sql, null, out dt);
                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetMyGroup:" + error);
                        }
                        return _list;
                    }
                    if (dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            GroupPersonInfo p = new GroupPersonInfo(dt.Rows[i]);
                            Func.GroupInfo groupinfo = new Func.GroupInfo(p.MemidOrGroupID, p.NickName);
                            _list.Add(groupinfo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetMyGroup:" + ex.Message);
                }
            }
            return _list;
        }
        /// <summary>
        /// Maps every ChatType '1' row to a SpecialConcerd holding its id, nick name and note name.
        /// </summary>
        public static List<Func.SpecialConcerd> GetSpecialConcerd(string tabelname, databasetool database)
        {
            List<Func.SpecialConcerd> _list = new List<Func.SpecialConcerd>();
            try
            {
                lock (XmlHelper.m_Object)
                {
                    string sql = @"Select * from " + tabelname + " where ChatType='1'";
                    System.Data.DataTable dt = new System.Data.DataTable();
                    string error = database.ExecuteQuery(sql, null, out dt);
                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetSpecialConcerd:" + error);
                        }
                        return _list;
                    }
                    if (dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            GroupPersonInfo p = new GroupPersonInfo(dt.Rows[i]);
                            Image img = GetUserImage(p.MemidOrGroupID, global::solnotra.Properties.Resources.qun_mo_ren_38X38 as Image);

                            Func.SpecialConcerd sp = new Func.SpecialConcerd();
                            sp.memId = p.MemidOrGroupID;
                            // An id that contains both "-1" and a comma is treated as a pair. For
                            // example, "-1,123" gives memId "-1" and phone "123". Contains matches
                            // "-1" anywhere in the string, and only the second comma-separated
                            // field becomes the phone.
                            if (p.MemidOrGroupID.Contains("-1") && p.MemidOrGroupID.Contains(","))
                            {
                                string[] memIdList = p.MemidOrGroupID.Split(',');
                                if (memIdList.Length > 1)
                                {
                                    sp.memId = "-1";
                                    sp.phone = memIdList[1];
                                }
                            }
                            sp.name = p.NickName;
                            sp.note = p.NoteName;
                            _list.Add(sp);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetSpecialConcerd:" + ex.Message);
                }
            }
            return _list;
        }
        /// <summary>
        /// Builds the new-friend history from ChatType '3' and '5' rows. '5' rows become Received
        /// entries; '3' rows become Added or Sent entries depending on TopTime.
        /// </summary>
        public static List<Func.NewFriendInfo> GetNewFriendHistory(string tabelname, databasetool database)
        {
            List<Func.NewFriendInfo> _list = new List<Func.NewFriendInfo>();

            try
            {
                lock (XmlHelper.m_Object)
                {
                    // SQLite accepts == as equality, so this selects rows with ChatType '3' or
                    // '5'.
                    string sql = @"select *from " + tabelname + " where ChatType=='3' or ChatType='5'";
                    System.Data.DataTable dt = new System.Data.DataTable();
                    string error = database.ExecuteQuery(sql, null, out dt);

                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetSpecialConcerd:" + error);
                        }

                    }
                    if (dt.Rows.Count == 0)
                    {
                        return _list;
                    }
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string ChatType = dt.Rows[i]["ChatType"].ToString();
                        string NickName = dt.Rows[i]["NickName"].ToString();
                        string ChatContent = dt.Rows[i]["ChatContent"].ToString();
                        string ChatTime = dt.Rows[i]["ChatTime"].ToString();
                        string MemidOrGroupID = dt.Rows[i]["MemidOrGroupID"].ToString();
                        string TopTime = dt.Rows[i]["TopTime"].ToString();

                        #region

                        // Sent is the default for '3' rows, so any TopTime that matches neither
                        // literal below also yields Sent.
                        _CUSTOM_CONTROLS._ChatListBox.ChatListItem.NewFriendStatus status = _CUSTOM_CONTROLS._ChatListBox.ChatListItem.NewFriendStatus.Sent;
                        Func.NewFriendInfo _newfriednsinfo = null;
                        if (ChatType == "5")
                        {
                            // Received entries carry ChatTime in both of the last two arguments,
                            // while '3' entries pass empty strings there.
                            _newfriednsinfo = new Func.NewFriendInfo(_CUSTOM_CONTROLS._ChatListBox.ChatListItem.NewFriendStatus.Received, NickName, MemidOrGroupID, ChatContent, ChatTime, ChatTime);
                        }
                        else
                        {
                            // TopTime is reused here to hold a status text, and it must equal one
                            // of these two literals exactly to be recognised.
                            if (TopTime == "已添加")
                            {
                                status = _CUSTOM_CONTROLS._ChatListBox.ChatListItem.NewFriendStatus.Added;
                            }
                            if (TopTime == "已发送")
                            {
                                status = _CUSTOM_CONTROLS._ChatListBox.ChatListItem.NewFriendStatus.Sent;
                            }
                            _newfriednsinfo = new Func.NewFriendInfo(status, NickName, MemidOrGroupID, ChatContent, "", "");
                        }
                        if (_newfriednsinfo != null)
                        {
                            _list.Add(_newfriednsinfo);
                        }
                        #endregion
                    }
                }
            }
            catch
            {

            }
            // The catch above swallows exceptions without logging, so the returned list may be
            // partial or empty.
            return _list;
        }
        /// <summary>
        /// Builds the recent-chat list from rows with a non-blank ChatTime, excluding ChatType '3'
        /// and '1'. Friend-like rows ('0', '4', '5') and group rows ('2') are turned into
        /// CommonlyFriend items. Rows of any other type are dropped because item stays null for
        /// them.
        /// </summary>
        public static List<XmlHelper.CommonlyFriend> GetFriendCommonly(string tabelname, databasetool database)
        {
            List<XmlHelper.CommonlyFriend> _list = new List<XmlHelper.CommonlyFriend>();
            try
            {
                lock (XmlHelper.m_Object)
                {
                    string sql = @"select* from " + tabelname + " where ChatType!='3' and ChatType!='1' and ChatTime is not NULL and ltrim(ChatTime) != ''";
                    System.Data.DataTable dt = new System.Data.DataTable();
                    string error = database.ExecuteQuery(sql, null, out dt);
                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetFriendCommonly:" + error);
                        }
                        return _list;
                    }

                    // The ChatType '1' rows only supply the concern flag. If this query fails, the
                    // error is logged and every item is built with iscencerd false instead of
                    // returning early.
                    sql = @"select* from " + tabelname + " where ChatType='1'";
                    System.Data.DataTable dtConcerd = new System.Data.DataTable();
                    error = database.ExecuteQuery(sql, null, out dtConcerd);
                    List<GroupPersonInfo> spConcerd = new List<GroupPersonInfo>();
                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetFriendCommonly:" + error);
                        }
                    }
                    else if (dtConcerd.Rows.Count > 0)
                    {

                        for (int i = 0; i < dtConcerd.Rows.Count; i++)
                        {
                            GroupPersonInfo p = new GroupPersonInfo(dtConcerd.Rows[i]);
                            spConcerd.Add(p);
                        }

                    }

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string memid = dt.Rows[i]["MemidOrGroupID"].ToString();
                        string ChatType = dt.Rows[i]["ChatType"].ToString();
                        string NickName = dt.Rows[i]["NickName"].ToString();
                        string NoteName = dt.Rows[i]["NoteName"].ToString();
                        string ChatTime = dt.Rows[i]["ChatTime"].ToString();
                        string ChatContent = dt.Rows[i]["ChatContent"].ToString();
                        string NotDisturb = dt.Rows[i]["NotDisturb"].ToString();
                        string TopTime = dt.Rows[i]["TopTime"].ToString();
                        string IsDepartment = dt.Rows[i]["IsDepartment"].ToString();
                        // A non-empty NoteName replaces NickName as the display name. For example,
                        // NickName "Sam" with NoteName "Boss" shows "Boss".
                        string nickname = NickName;
                        if (!string.IsNullOrEmpty(NoteName))
                        {
                            nickname = NoteName;
                        }
                        bool iscencerd = false;


                        bool notdisturb = false;
                        if (NotDisturb == "1")
                        {
                            notdisturb = true;
                        }

                        bool isdepartment = false;
                        if (IsDepartment == "1")
                        {
                            isdepartment = true;
                        }
                        XmlHelper.CommonlyFriend item = null;
                        // For friend-like rows the concern flag is set by a linear search of the
                        // '1' rows on MemidOrGroupID, and ChatTime is passed twice to the
                        // constructor.
                        if (ChatType == "0" || ChatType == "4" || ChatType == "5")
                        {
                            GroupPersonInfo sp = spConcerd.Where(item1 => item1.MemidOrGroupID == memid).FirstOrDefault();
                            if (sp != null)
                            {
                                iscencerd = true;
                            }
                            item = new XmlHelper.CommonlyFriend(memid, nickname, ChatContent, ChatTime, iscencerd, notdisturb, false, false, "", ChatTime, TopTime);
                            if (ChatType == "4")
                            {
                                // '4' marks the item as temporary, and '5' stores ChatTime as the
                                // add-friend message id.
                                item.istemp = true;
                            }
                            if (ChatType == "5")
                            {
                                item.addfriendmsgid = ChatTime;
                            }

                        }
                        if (ChatType == "2")
                        {
                            // Group rows never carry the concern flag, and they are the only rows
                            // whose IsDepartment value is passed on.
                            item = new XmlHelper.CommonlyFriend(memid, nickname, ChatContent, ChatTime, false, notdisturb, isdepartment, true, "", ChatTime, TopTime);
                            item.istemp = false;
                        }
                        if (item != null)
                        {
                            _list.Add(item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetFriendCommonly:" + ex.Message);
                }
            }
            return _list;
        }
        /// <summary>
        /// Looks up the nick name and note name for one MemidOrGroupID among rows with a non-blank
        /// ChatTime, using the first match. When there is no match, a query error or an exception,
        /// nickname and note keep the values the caller passed in, so callers should preset them.
        /// </summary>
        public static void GetCommonlyFriendNickAndNote(string tabelname, databasetool database, string memid, ref string nickname, ref string note)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    string sql = @"select* from " + tabelname + " where MemidOrGroupID=@MemidOrGroupID and ChatTime is not NULL and ltrim(ChatTime) != ''";
                    // The id is bound as a parameter rather than spliced into the text, and a null
                    // memid is sent as "", which then matches only rows with an empty id.
                    System.Data.SQLite.SQLiteParameter[] parameters = new System.Data.SQLite.SQLiteParameter[] { new System.Data.SQLite.SQLiteParameter("@MemidOrGroupID", memid ?? "") };
                    System.Data.DataTable dt = new System.Data.DataTable();
                    string error = database.ExecuteQuery(sql, parameters, out dt);
                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetCommonlyFriendNickAndNote:" + error);
                        }
                        return;
                    }
                    if (dt.Rows.Count > 0)
                    {

                        nickname = dt.Rows[0]["NickName"].ToString();
                        note = dt.Rows[0]["NoteName"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetCommonlyFriendNickAndNote:" + ex.Message);
                }
            }

        }
        /// <summary>
        /// Builds a one-table DataSet whose nine columns match the insert statement from the other
        /// overload. Each row comes from newlist and is tagged with ChatType. The chat state is
        /// carried over from the oldlist entry with the same MemidOrGroupID.
        /// </summary>
        private static void ConstructGroupAndPerson(ref System.Data.DataSet DT, List<GroupPersonInfo> oldlist, List<GroupPersonInfo> newlist, string ChatType)
        {
            DT = new System.Data.DataSet();
            System.Data.DataTable dt = new System.Data.DataTable();
            dt.Columns.Add("MemidOrGroupID");
            dt.Columns.Add("NickName");
            dt.Columns.Add("NoteName");
            dt.Columns.Add("ChatTime");
            dt.Columns.Add("ChatContent");
            dt.Columns.Add("ChatType");
            dt.Columns.Add("NotDisturb");
            dt.Columns.Add("TopTime");
            dt.Columns.Add("IsDepartment");

            // Identity comes from the new entry, and chat fields default to "". For example, a
            // group renamed from "A" to "B" keeps its old ChatTime and TopTime but gets NickName
            // "B". An id not found in oldlist gets blank chat fields.
            for (int i = 0; i < newlist.Count; i++)
            {
                System.Data.DataRow r = dt.NewRow();
                r["MemidOrGroupID"] = newlist[i].MemidOrGroupID;
                r["NickName"] = newlist[i].NickName;
                r["NoteName"] = newlist[i].NoteName;
                r["ChatTime"] = "";
                r["ChatContent"] = "";
                r["ChatType"] = ChatType;
                r["TopTime"] = "";
                r["NotDisturb"] = "";
                // IsDepartment is not copied from the old entry, so rebuilt rows always have it
                // blank.
                r["IsDepartment"] = "";

                // When oldlist holds duplicate ids, FirstOrDefault takes the first one.
                GroupPersonInfo p1 = oldlist.Where(item => item.MemidOrGroupID == newlist[i].MemidOrGroupID).FirstOrDefault();
                if (p1 != null)
                {
                    r["ChatTime"] = p1.ChatTime;
                    r["ChatContent"] = p1.ChatContent;
                    r["NotDisturb"] = p1.NotDisturb;
                    r["TopTime"] = p1.TopTime;
                }

                dt.Rows.Add(r);
            }
            DT.Tables.Add(dt);
        }
        /// <summary>
        /// Produces the insert statement and its nine named parameters, with names ending in 1. The
        /// column list has the same names and order as the DataTable built by the other overload.
        /// </summary>
        private static void ConstructGroupAndPerson(string tabelname, ref string sql, ref System.Data.SQLite.SQLiteParameter[] parameters, string[] paravalue = null)
        {
            sql = "Insert into " + tabelname + "(MemidOrGroupID,NickName,NoteName,ChatTime,ChatContent,ChatType,NotDisturb,TopTime,IsDepartment)" +
                                        "VALUES(@MemidOrGroupID1, @NickName1,@NoteName1,@ChatTime1,@ChatContent1,@ChatType1,@NotDisturb1,@TopTime1,@IsDepartment1)";
            parameters = new System.Data.SQLite.SQLiteParameter[9];

            // Without at least nine values, every parameter is set to "". Values beyond the ninth
            // are ignored.
            if (paravalue == null || paravalue.Length < 9)
            {
                parameters[0] = new System.Data.SQLite.SQLiteParameter("@MemidOrGroupID1", "");
                parameters[1] = new System.Data.SQLite.SQLiteParameter("@NickName1", "");
                parameters[2] = new System.Data.SQLite.SQLiteParameter("@NoteName1", "");
                parameters[3] = new System.Data.SQLite.SQLiteParameter("@ChatTime1", "");
                parameters[4] = new System.Data.SQLite.SQLiteParameter("@ChatContent1", "");
                parameters[5] = new System.Data.SQLite.SQLiteParameter("@ChatType1", "");
                parameters[6] = new System.Data.SQLite.SQLiteParameter("@NotDisturb1", "");
                parameters[7] = new System.Data.SQLite.SQLiteParameter("@TopTime1", "");
                parameters[8] = new System.Data.SQLite.SQLiteParameter("@IsDepartment1", "");
            }
            else
            {
                parameters[0] = new System.Data.SQLite.SQLiteParameter("@MemidOrGroupID1", paravalue[0]);
                parameters[1] = new System.Data.SQLite.SQLiteParameter("@NickName1", paravalue[1]);
                parameters[2] = new System.Data.SQLite.SQLiteParameter("@NoteName1", paravalue[2]);
                parameters[3] = new System.Data.SQLite.SQLiteParameter("@ChatTime1", paravalue[3]);
                parameters[4] = new System.Data.SQLite.SQLiteParameter("@ChatContent1", paravalue[4]);
                parameters[5] = new System.Data.SQLite.SQLiteParameter("@ChatType1", paravalue[5]);
                parameters[6] = new System.Data.SQLite.SQLiteParameter("@NotDisturb1", paravalue[6]);
                parameters[7] = new System.Data.SQLite.SQLiteParameter("@TopTime1", paravalue[7]);
                parameters[8] = new System.Data.SQLite.SQLiteParameter("@IsDepartment1", paravalue[8]);
            }
        }
        /// <summary>
        /// Replaces all ChatType '2' rows with the groups in itemlist. It reads the old rows first,
        /// builds replacements that keep each group's chat state, deletes the old rows, and inserts
        /// the new ones. Everything happens under one lock, so the other methods here never see the
        /// table between the delete and the insert.
        /// </summary>
        public static void UpdateMyGroup(string tabelname, databasetool database, List<Func.GroupInfo> itemlist)
        {
            try
            {
                lock (XmlHelper.m_Object)
                {
                    string sql = @"Select * from " + tabelname + " where ChatType='2'";
                    List<GroupPersonInfo> oldlist = new List<GroupPersonInfo>();
                    System.Data.DataTable dt = new System.Data.DataTable();
                    string error = database.ExecuteQuery(sql, null, out dt);
                    // A failed read is only logged, and the update continues, so matching groups
                    // cannot carry over their old chat state.
                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateMyGroup:" + error);
                        }
                    }
                    if (dt.Rows.Count > 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            GroupPersonInfo p = new GroupPersonInfo(dt.Rows[i]);
                            oldlist.Add(p);
                        }
                    }
                    List<GroupPersonInfo> newlist = new List<GroupPersonInfo>();

                    for (int i = 0; i < itemlist.Count; i++)
                    {
                        // Each incoming group becomes a ChatType "2" entry with its id and name
                        // and an empty note name.
                        GroupPersonInfo p = new GroupPersonInfo(itemlist[i].groupId, itemlist[i].groupName,"", "2");
                        newlist.Add(p);
                    }

                    System.Data.DataSet DT = null;
                    // The replacement rows must be built before the delete below, because they
                    // take their chat fields from the rows about to be removed.
                    ConstructGroupAndPerson(ref DT, oldlist, newlist, "2");


                    sql = "delete  from " + tabelname + " where ChatType='2'";
                    error = database.ExecuteNonQuery(sql, null);
                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateAllMyGroupData:" + error);
                        }
                        // If the delete fails, nothing is inserted, and the old group rows remain
                        // as they were.
                        return;
                    }


                    System.Data.SQLite.SQLiteParameter[] parameters = null;
                    ConstructGroupAndPerson(tabelname, ref sql, ref parameters);
                    // The statement's parameters are built with empty values and passed with DT,
                    // which holds the actual rows. If the insert fails, the old rows are already
                    // deleted at that point, and the error is only logged.
                    error = database.InsertMultipleData(sql, parameters, DT);
                    if (!string.IsNullOrEmpty(error))
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateAllMyGroupData:" + error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateAllMyGroupData:" + ex.Message);
                }
            }

        }
    }
}
