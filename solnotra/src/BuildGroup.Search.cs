/*
 * Rebuilds the member list of the BuildGroup form each time the search box text changes, filtering
 * whichever source is chosen by companyCombox1 and pathExpandControl1: the 特别关注, 我的好友 and 群聊
 * lists, or a company address book with its 关注用户, 外部联系人 and department views. Each match becomes a
 * ChatListItem whose avatar comes from Func.GetUserImage, cached per id in imageList1 during the
 * pass. Its selection state and checkbox image are chosen from HaveSelected, FinalSelectID and the
 * ids currently in selectedListBox1. The same pass refills the CurrentItemId and CurrentItemName
 * fields, keyed by member id, and places chatListBox1 below the search area. Empty text hands
 * control to BackToRaw instead, with the Click1 flag deciding whether that happens.
 */
using CCWin;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using solnotra.Tool;
using _CUSTOM_CONTROLS._ChatListBox;
using Newtonsoft.Json;
using Clipboard = System.Windows.Forms.Clipboard;
using Timer = System.Windows.Forms.Timer;
using System.Drawing.Drawing2D;
using System.Xml.Linq;
using System.Data;
using System.Linq;
using System.Data.SQLite;
using _CUSTOM_CONTROLS;
namespace solnotra
{
    public partial class BuildGroup : SkinMain
    {
        /// <summary>
        /// Runs on every change to textBoxsearch.Text, including changes made by this handler
        /// itself, so each pass must cope with being re-entered while an earlier pass is still
        /// running.
        /// </summary>
        private void textBoxsearch_TextChanged(object sender, EventArgs e)
        {
            // An exception anywhere in the body ends the handler through the empty catch, with no
            // message. Controls detached before the failure, such as chatListBox1, stay detached,
            // and CurrentItemId and CurrentItemName keep whatever was added so far.
            try
            {
                // Empty text and the bare 搜索 text are treated alike. Both go to BackToRaw unless
                // Click1 is set.
                if (string.IsNullOrEmpty(textBoxsearch.Text) || textBoxsearch.Text == "搜索")
                {
                    // When Click1 is true, empty text falls through instead. Click1 is reset just
                    // below, and the search block further down is skipped for empty text, so only
                    // the icon and layout steps run.
                    if (!Click1)
                    {
                        // BackToRaw takes over for empty text. The return skips the clear icon
                        // layout and the whole search below.
                        BackToRaw();
                        Click1 = false;
                        return;
                    }
                }
                // Reset on every pass that gets this far, so a set Click1 lets through only one
                // empty-text change before BackToRaw applies again.
                Click1 = false;
                // The clear icon is built lazily on the first change that gets here and reused
                // afterwards. This first-time path sets the black text colour and narrows the text
                // box whatever the text is, even when it is empty or holds 搜索.
                if (qingchu == null)
                {
                    textBoxsearch.ForeColor = Color.Black;
                    qingchu = new PictureBox();
                    qingchu.Size = new Size(16, 16);
                    qingchu.Image = Properties.Resources.qing_chu_1;
                    qingchu.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
                    panelsearchsub.Controls.Add(qingchu);
                    // Right-aligned with a 13 pixel inset. For a panel 300 pixels wide, the 16 by
                    // 16 icon sits at x 271, y 6.
                    qingchu.Location = new Point(panelsearchsub.Width - 16 - 13, 6);
                    qingchu.Visible = true;
                    // The handlers are attached only when the icon is created. Later passes that
                    // re-add the same PictureBox to the panel do not stack duplicate handlers.
                    qingchu.MouseClick += PictureBoxqingchu_MouseClick;
                    qingchu.MouseEnter += qingchu_MouseEnter;
                    qingchu.MouseLeave += qingchu_MouseLeave;

                    // The width leaves room for the icon. For a 300 pixel panel, 300 - 24 - 16 - 2
                    // - 13 = 245, so a box starting at x 13 ends at 258, left of the icon at 271.
                    textBoxsearch.Size = new Size(panelsearchsub.Width - 24 - 16 - 2 - 13, 18);
                    textBoxsearch.Location = new Point(13, 5);
                }
                else if (!textBoxsearch.Text.Contains("搜索") && !string.IsNullOrEmpty(textBoxsearch.Text))
                {
                    textBoxsearch.ForeColor = Color.Black;
                    // IndexOf returns -1 when the icon is not a child of the panel. It is added
                    // back only then, so a second Add of the same control is avoided.
                    if (panelsearchsub.Controls.IndexOf(qingchu) == -1)
                    {
                        panelsearchsub.Controls.Add(qingchu);
                    }


                    qingchu.Location = new Point(panelsearchsub.Width - 16 - 13, 6);
                    qingchu.Visible = true;
                    textBoxsearch.Size = new Size(panelsearchsub.Width - 24 - 16 - 2 - 13, 18);
                    textBoxsearch.Location = new Point(13, 5);

                }
                // Text typed in front of 搜索 is kept and the 搜索 suffix cut off. For "ab搜索", t is 2
                // and the text becomes "ab". For "搜索ab", t is 0 and nothing changes, so the search
                // below skips that text because it still contains 搜索.
                if (textBoxsearch.Text.Contains("搜索"))
                {
                    int t = textBoxsearch.Text.IndexOf("搜索");
                    if (t != 0)
                    {
                        // Assigning Text raises TextChanged again. This handler re-enters with the
                        // trimmed text before the current call goes on to the search check with
                        // that same text.
                        textBoxsearch.Text = textBoxsearch.Text.Substring(0, t);
                        // Moving the caret to the end and scrolling to it lets typing continue
                        // after the kept text instead of at the start.
                        textBoxsearch.Select(textBoxsearch.TextLength, 0);
                        textBoxsearch.ScrollToCaret();
                    }
                }
                // Only non-empty text without 搜索 reaches the search. Everything else stops after
                // the icon and layout steps above, leaving the current list untouched.
                if (!string.IsNullOrEmpty(textBoxsearch.Text) && !textBoxsearch.Text.Contains("搜索")) //使用搜索功能
                {
                    // Loading, pictureBox1 and label1 are detached so only the result list shows.
                    // Each Contains guard turns a removal into a no-op when that control is
                    // already gone.
                    if (this.Controls.Contains(Loading))
                    {
                        this.Controls.Remove(Loading);
                    }
                    if (this.Controls.Contains(pictureBox1))
                    {
                        this.Controls.Remove(pictureBox1);
                    }
                    if (this.Controls.Contains(label1))
                    {
                        this.Controls.Remove(label1);
                    }
                    // Both values are read once. The branches below dispatch on current and match
                    // every candidate against search.
                    string current = companyCombox1.Content;
                    string search = textBoxsearch.Text;
                    // CurrentItemId and CurrentItemName are rebuilt from scratch on every search.
                    // They stay empty when the jiazai check returns early.
                    CurrentItemId.Clear();
                    CurrentItemName.Clear();
                    // While jiazai is visible, the search is abandoned after the clearing above,
                    // so chatListBox1 keeps its old items and stays where it is.
                    if (jiazai != null)
                        if (jiazai.Visible)
                        {
                            return;
                        }
                    // Loading is deactivated and detached before chatListBox1 is taken out and
                    // emptied. Each branch re-adds the list box only after filling it, except the
                    // 我的好友 branch with no friends.
                    Loading.Active = false;
                    if (this.Controls.Contains(Loading))
                    {
                        this.Controls.Remove(Loading);

                    }
                    if (this.Controls.Contains(chatListBox1))
                    {
                        this.Controls.Remove(chatListBox1);
                    }
                    // The list is emptied and Init is called before any item of this search is
                    // added, so results from earlier keystrokes never mix in.
                    chatListBox1.Items.Clear();
                    chatListBox1.Init();
                    // selectedItem holds the ids currently in selectedListBox1. For an id in
                    // FinalSelectID, the branches below use it to choose between state 4 and state
                    // 7.
                    List<string> selectedItem = new List<string>();
                    // imageList1 serves as an avatar cache keyed by member id for this pass only.
                    // It is emptied here before the ids are read and again once the items are
                    // built.
                    imageList1.Images.Clear();
                    selectedListBox1.GetAllItem(ref selectedItem);
                    imageList1.Images.Clear();
                    // Dispatch is on the exact text of companyCombox1. Any text other than 特别关注,
                    // 我的好友 and 群聊 is taken as a company name and goes to the last branch.
                    if (current == "特别关注")
                    {
                        Image defaultAvatar = solnotra.Properties.Resources.tou_xiang_te_xiao;
                        // Entries whose memId is "-1" are skipped and never listed.
                        for (int i = 0; i < listconcerd11.Count; i++)
                        {
                            if (listconcerd11[i].memId != "-1")
                            {
                                // The id is matched case-sensitively. The note, when present, is
                                // matched ignoring case, and the name is checked only when there
                                // is no note. For example, with note "Ann", name "Bob" and search
                                // "bo", there is no match unless the id contains "bo".
                                bool tag = false;
                                if (listconcerd11[i].memId.Contains(search))
                                {
                                    tag = true;
                                }
                                if (!string.IsNullOrEmpty(listconcerd11[i].note))
                                {
                                    if (listconcerd11[i].note.ToUpper().Contains(search.ToUpper()))
                                    {
                                        tag = true;
                                    }
                                }
                                else
                                {
                                    if (listconcerd11[i].name.ToUpper().Contains(search.ToUpper()))
                                    {
                                        tag = true;
                                    }
                                }
                                if (tag)
                                {
                                    // The shown name follows the matching rule: the note when
                                    // present, otherwise the name.
                                    string nickname = listconcerd11[i].name;
                                    if (!string.IsNullOrEmpty(listconcerd11[i].note))
                                    {
                                        nickname = listconcerd11[i].note;
                                    }
                                    bool changed = false;
                                    // GetUserImage falls back to the given default image. changed
                                    // tells whether an image was loaded for this id; only then is
                                    // it cached.
                                    Image userImage = Func.GetUserImage(listconcerd11[i].memId, defaultAvatar, ref changed);
                                    // A freshly loaded image replaces any cached entry with the
                                    // same key, and the item then uses the image read back from
                                    // imageList1 under that key. When nothing was loaded, the
                                    // default avatar is used directly.
                                    if (changed)
                                    {
                                        if (imageList1.Images.ContainsKey(listconcerd11[i].memId))
                                        {
                                            imageList1.Images.RemoveByKey(listconcerd11[i].memId);
                                        }
                                        imageList1.Images.Add(listconcerd11[i].memId, userImage);
                                        userImage = imageList1.Images[listconcerd11[i].memId];
                                    }
                                    // Every item starts with checkbox image 1 and
                                    // ListItemState.Selected. The branches below override
                                    // Selectedstate and ImageClick, always pairing a state number
                                    // with the dan_xuan_kuang image of the same number.
                                    _CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(nickname, userImage, Properties.Resources.dan_xuan_kuang_1, ListItemState.Selected, listconcerd11[i].memId, 1, false);
                                    // An id in HaveSelected gets state 7. In this branch such an
                                    // id is not recorded in CurrentItemId or CurrentItemName,
                                    // while the other branches record every listed id.
                                    if (HaveSelected.Contains(listconcerd11[i].memId))
                                    {
                                        listItem.Selectedstate = 7;
                                        listItem.ImageClick = Properties.Resources.dan_xuan_kuang_7;
                                    }
                                    else
                                    {
                                        // An id in FinalSelectID gets state 4, which becomes 7
                                        // when selectedListBox1 is non-empty and lacks the id.
                                        // With an empty selected list it stays 4. Ids in neither
                                        // set keep the values the constructor gave them.
                                        if (FinalSelectID.Contains(listconcerd11[i].memId))
                                        {
                                            listItem.Selectedstate = 4;
                                            listItem.ImageClick = Properties.Resources.dan_xuan_kuang_4;
                                            List<string> selectedid = new List<string>();
                                            // Reads the ids of selectedListBox1 into a new list
                                            // for each matching id, instead of reusing
                                            // selectedItem.
                                            selectedListBox1.GetAllItem(ref selectedid);
                                            if (selectedid != null && selectedid.Count > 0 && !selectedid.Contains(listconcerd11[i].memId))
                                            {
                                                listItem.Selectedstate = 7;
                                                listItem.ImageClick = Properties.Resources.dan_xuan_kuang_7;
                                            }
                                        }
                                        // The ContainsKey guards let a memId repeated in
                                        // listconcerd11 pass without throwing. The first name
                                        // recorded for it is kept, although the item is still
                                        // added again.
                                        if (!CurrentItemName.ContainsKey(listconcerd11[i].memId))
                                        {
                                            CurrentItemName.Add(listconcerd11[i].memId, nickname);
                                        }
                                        if (!CurrentItemId.ContainsKey(listconcerd11[i].memId))
                                        {
                                            CurrentItemId.Add(listconcerd11[i].memId, false);
                                        }

                                    }
                                    chatListBox1.Items.Add(listItem);
                                }
                            }
                        }
                        // The list sits at x 13, y 108, with a height of the form height minus
                        // 160. For example, a 600 pixel form gives a 440 pixel tall list.
                        this.Controls.Add(chatListBox1);
                        chatListBox1.Size = new Size(334, this.Height - 108 - 52);
                        chatListBox1.Location = new Point(13, 108);
                        /// 搜索匹配
                    }
                    else if (current == "我的好友")
                    {
                        // With no friends at all, UpdateUI shows the no-result state with its
                        // message text, and chatListBox1 stays detached.
                        if (MyFriendInfoList != null && MyFriendInfoList.Count > 0)
                        {
                            for (int i = 0; i < MyFriendInfoList.Count; i++)
                            {
                                // Same matching rule as for 特别关注, with NickName in place of name:
                                // the id is matched case-sensitively, and the note or nickname
                                // ignoring case.
                                bool tag = false;
                                if (MyFriendInfoList[i].memId.Contains(search))
                                {
                                    tag = true;
                                }
                                if (!string.IsNullOrEmpty(MyFriendInfoList[i].note))
                                {
                                    if (MyFriendInfoList[i].note.ToUpper().Contains(search.ToUpper()))
                                    {
                                        tag = true;
                                    }
                                }
                                else
                                {
                                    if (MyFriendInfoList[i].NickName.ToUpper().Contains(search.ToUpper()))
                                    {
                                        tag = true;
                                    }
                                }
                                if (tag)
                                {
                                    string nickname = MyFriendInfoList[i].NickName;
                                    if (!string.IsNullOrEmpty(MyFriendInfoList[i].note))
                                    {
                                        nickname = MyFriendInfoList[i].note;
                                    }
                                    bool changed = false;
                                    Image userImage = Func.GetUserImage(MyFriendInfoList[i].memId, solnotra.Properties.Resources.tou_xiang_te_xiao, ref changed);
                                    if (changed)
                                    {
                                        if (imageList1.Images.ContainsKey(MyFriendInfoList[i].memId))
                                        {
                                            imageList1.Images.RemoveByKey(MyFriendInfoList[i].memId);
                                        }
                                        imageList1.Images.Add(MyFriendInfoList[i].memId, userImage);
                                        userImage = imageList1.Images[MyFriendInfoList[i].memId];
                                    }
                                    _CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(nickname, userImage, Properties.Resources.dan_xuan_kuang_1, ListItemState.Selected, MyFriendInfoList[i].memId, 1, false);
                                    // HaveSelected gives state 7. FinalSelectID gives 4 when
                                    // selectedListBox1 holds the id and 7 otherwise, so here an
                                    // empty selected list gives 7, not 4. Any other id gets 1.
                                    if (HaveSelected.Contains(MyFriendInfoList[i].memId))
                                    {
                                        listItem.Selectedstate = 7;
                                        listItem.ImageClick = Properties.Resources.dan_xuan_kuang_7;
                                    }
                                    else if (FinalSelectID.Contains(MyFriendInfoList[i].memId))
                                    {
                                        if (!selectedItem.Contains(MyFriendInfoList[i].memId))
                                        {
                                            listItem.Selectedstate = 7;
                                            listItem.ImageClick = Properties.Resources.dan_xuan_kuang_7;
                                        }
                                        else
                                        {
                                            listItem.Selectedstate = 4;
                                            listItem.ImageClick = Properties.Resources.dan_xuan_kuang_4;
                                        }

                                    }
                                    else
                                    {
                                        listItem.Selectedstate = 1;
                                        listItem.ImageClick = Properties.Resources.dan_xuan_kuang_1;
                                    }
                                    // Plain Add is used, so each memId must occur only once in
                                    // MyFriendInfoList; a repeat throws and the outer catch ends
                                    // the rebuild. The stored name is NickName even when a note
                                    // was shown.
                                    CurrentItemId.Add(MyFriendInfoList[i].memId, false);
                                    CurrentItemName.Add(MyFriendInfoList[i].memId, MyFriendInfoList[i].NickName);
                                    chatListBox1.Items.Add(listItem);
                                }
                            }
                            this.Controls.Add(chatListBox1);
                            chatListBox1.Size = new Size(334, this.Height - 108 - 52);
                            chatListBox1.Location = new Point(13, 108);
                        }
                        else
                        {
                            this.UpdateUI(BuildGroup.ShowUIState.ShowNoResult, null, null, "", "", "", "暂无人员信息");
                        }
                    }
                    else if (current == "群聊")
                    {

                        string lastName = "";
                        string lastParentId = "";
                        // GetLastDepartment reports the deepest node of the path control. Its id
                        // tells whether the whole 群聊 list is being browsed or a single group is.
                        string lastId = pathExpandControl1.GetLastDepartment(ref lastName, ref lastParentId);
                        if (lastId == "-1") // "-1"表示群聊列表       "群聊"这种情况
                        {
                            // Each group's members come from GetGroupInfo as id-to-name pairs.
                            // CurrentItemId doubles as a seen set, so a member of several groups
                            // is listed once, under the name from the first group in which it
                            // matched.
                            for (int i = 0; i < ListGroupInfo1.Count; i++)
                            {
                                string groupid = ListGroupInfo1[i].groupid;
                                Image defaultAvatar = solnotra.Properties.Resources.tou_xiang_te_xiao;
                                Dictionary<string, string> dic = solnotra.Tool.XmlHelper4.GetGroupInfo(Func.GroupAndCompanyMemberInfo, Func.database, groupid);
                                if (dic != null && dic.Count > 0)
                                {
                                    foreach (string key in dic.Keys)
                                    {
                                        // The key must contain search exactly, while the name is
                                        // compared ignoring case. For example, search "li" matches
                                        // the name "LI Ming" but not an id containing only "LI".
                                        if (key.Contains(search) || dic[key].ToUpper().Contains(search.ToUpper()))
                                        {
                                            if (!CurrentItemId.ContainsKey(key))
                                            {
                                                CurrentItemId.Add(key, false);
                                                bool changed = false;
                                                Image userImage = Func.GetUserImage(key, defaultAvatar, ref changed);
                                                if (changed)
                                                {
                                                    if (imageList1.Images.ContainsKey(key))
                                                    {
                                                        imageList1.Images.RemoveByKey(key);
                                                    }
                                                    imageList1.Images.Add(key, userImage);
                                                    userImage = imageList1.Images[key];
                                                }
                                                _CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(dic[key], userImage, Properties.Resources.dan_xuan_kuang_1, ListItemState.Selected, key, 1, false);
                                                if (HaveSelected.Contains(key))
                                                {
                                                    listItem.Selectedstate = 7;
                                                    listItem.ImageClick = Properties.Resources.dan_xuan_kuang_7;
                                                }
                                                else if (FinalSelectID.Contains(key))
                                                {
                                                    if (!selectedItem.Contains(key))
                                                    {
                                                        listItem.Selectedstate = 7;
                                                        listItem.ImageClick = Properties.Resources.dan_xuan_kuang_7;
                                                    }
                                                    else
                                                    {
                                                        listItem.Selectedstate = 4;
                                                        listItem.ImageClick = Properties.Resources.dan_xuan_kuang_4;
                                                    }
                                                }
                                                else
                                                {
                                                    listItem.Selectedstate = 1;
                                                    listItem.ImageClick = Properties.Resources.dan_xuan_kuang_1;
                                                }
                                                chatListBox1.Items.Add(listItem);
                                            }
                                            // Runs even for a key already listed, but the guard
                                            // keeps the first name recorded.
                                            if (!CurrentItemName.ContainsKey(key))
                                            {
                                                CurrentItemName.Add(key, dic[key]);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else //  群聊---某个群聊
                        {
                            // FirstOrDefault yields null for a group id that is not in
                            // ListGroupInfo1. The null check then leaves the list empty, though it
                            // is still shown.
                            GroupInfo1 groupinfo = ListGroupInfo1.Where(item => item.groupid == lastId).FirstOrDefault();
                            if (groupinfo != null && groupinfo.MembermMemid != null && groupinfo.MembermMemid.Count > 0)
                            {
                                // MembermMemid and MemberName are parallel lists read by the same
                                // index. MemberName must have at least as many entries, or the
                                // indexer throws into the outer catch.
                                for (int i = 0; i < groupinfo.MembermMemid.Count; i++)
                                {
                                    if (groupinfo.MembermMemid[i].Contains(search) || groupinfo.MemberName[i].ToUpper().Contains(search.ToUpper()))
                                    {
                                        bool changed = false;
                                        Image userImage = Func.GetUserImage(groupinfo.MembermMemid[i], solnotra.Properties.Resources.tou_xiang_te_xiao, ref changed);
                                        if (changed)
                                        {
                                            if (imageList1.Images.ContainsKey(groupinfo.MembermMemid[i]))
                                            {
                                                imageList1.Images.RemoveByKey(groupinfo.MembermMemid[i]);
                                            }
                                            imageList1.Images.Add(groupinfo.MembermMemid[i], userImage);
                                            userImage = imageList1.Images[groupinfo.MembermMemid[i]];
                                        }
                                        _CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(groupinfo.MemberName[i], userImage, Properties.Resources.dan_xuan_kuang_1, ListItemState.Selected, groupinfo.MembermMemid[i], 1, false);
                                        if (HaveSelected.Contains(groupinfo.MembermMemid[i]))
                                        {
                                            listItem.Selectedstate = 7;
                                            listItem.ImageClick = Properties.Resources.dan_xuan_kuang_7;
                                        }
                                        else if (FinalSelectID.Contains(groupinfo.MembermMemid[i]))
                                        {
                                            if (!selectedItem.Contains(groupinfo.MembermMemid[i]))
                                            {
                                                listItem.Selectedstate = 7;
                                                listItem.ImageClick = Properties.Resources.dan_xuan_kuang_7;
                                            }
                                            else
                                            {
                                                listItem.Selectedstate = 4;
                                                listItem.ImageClick = Properties.Resources.dan_xuan_kuang_4;
                                            }

                                        }
                                        else
                                        {
                                            listItem.Selectedstate = 1;
                                            listItem.ImageClick = Properties.Resources.dan_xuan_kuang_1;
                                        }
                                        if (!CurrentItemId.ContainsKey(groupinfo.MembermMemid[i]))
                                        {
                                            CurrentItemId.Add(groupinfo.MembermMemid[i], false);
                                        }
                                        if (!CurrentItemName.ContainsKey(groupinfo.MembermMemid[i]))
                                        {
                                            CurrentItemName.Add(groupinfo.MembermMemid[i], groupinfo.MemberName[i]);
                                        }
                                        chatListBox1.Items.Add(listItem);
                                    }
                                }
                            }
                        }
                        // In both 群聊 cases, the list starts below the path control. With a 30
                        // pixel path control on a 600 pixel form, it is placed at y 138 and is 410
                        // pixels tall.
                        this.Controls.Add(chatListBox1);
                        int t = pathExpandControl1.GetHeight();
                        chatListBox1.Size = new Size(334, this.Height - 108 - 52 - t);
                        chatListBox1.Location = new Point(13, 108 + t);
                    }
                    else
                    {
                        string lastName = "";
                        string lastParentId = "";
                        string customcompanyname = "";
                        // This overload also returns customcompanyname, which selects the company
                        // in every address book query below.
                        string lastId = pathExpandControl1.GetLastDepartment(ref lastName, ref lastParentId, ref customcompanyname);
                        // Cleared again here, after the clearing at the start of the search, so
                        // this branch starts from empty dictionaries whichever path it takes.
                        CurrentItemId.Clear();
                        CurrentItemName.Clear();
                        // When the last node equals lastParentId, the whole company address book is
                        // searched instead of a single department.
                        if (lastId == lastParentId)  //自己企业通讯录位于第一层
                        {
                            Dictionary<string, string> memberinfo = new Dictionary<string, string>();
                            List<string> memberIds = new List<string>();
                            List<string> memberNames = new List<string>();
                            Dictionary<string, string> nodedic = new Dictionary<string, string>();
                            Dictionary<string, string> realNames = new Dictionary<string, string>();
                            // memberIds and memberNames are parallel lists read by the
                            // same index. memberinfo maps ids to notes, and realNames maps ids to
                            // names.
                            XmlHelper4.GetCompanyAdressBook(Func.CompanyAddressMemberInfoTabelName, Func.database, customcompanyname, ref memberinfo, ref memberIds, ref memberNames, ref nodedic, ref realNames);//原企业公开通讯录中的信息
                            Image defaultAvatar = solnotra.Properties.Resources.tou_xiang_te_xiao;
                            // This pass handles public members with no entry in memberinfo. beizhu
                            // stays empty on that path, so only the id and name count, both
                            // compared case-sensitively.
                            if (memberIds != null && memberIds.Count > 0)
                            {
                                for (int i = 0; i < memberIds.Count; i++)
                                {
                                    string beizhu = "";
                                    bool isbeizhu = false;
                                    if (memberinfo.ContainsKey(memberIds[i]))
                                    {
                                        if (memberinfo != null && memberinfo.ContainsKey(memberIds[i]))
                                        {
                                            beizhu = memberinfo[memberIds[i]];
                                            isbeizhu = true;
                                        }
                                    }
                                    if (!isbeizhu)
                                    {
                                        if (memberIds[i].Contains(search) || memberNames[i].Contains(search) || beizhu.Contains(search))
                                        {
                                            if (!CurrentItemId.ContainsKey(memberIds[i]))
                                            {
                                                bool changed = false;
                                                Image userImage = Func.GetUserImage(memberIds[i], defaultAvatar, ref changed);
                                                if (changed)
                                                {
                                                    // Here an id already in the cache keeps its earlier
                                                    // image instead of being replaced, and the item uses
                                                    // whatever image imageList1 holds for that id.
                                                    if (!imageList1.Images.Keys.Contains(memberIds[i]))
                                                    {
                                                        imageList1.Images.Add(memberIds[i], userImage);

                                                    }
                                                    userImage = imageList1.Images[memberIds[i]];
                                                }
                                                _CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(memberNames[i], userImage,
                                                   Properties.Resources.dan_xuan_kuang_1, ListItemState.Selected, memberIds[i], 1, false);
                                                if (HaveSelected.Contains(memberIds[i]))
                                                {
                                                    listItem.Selectedstate = 7;
                                                    listItem.ImageClick = Properties.Resources.dan_xuan_kuang_7;
                                                }
                                                else if (FinalSelectID.Contains(memberIds[i]))
                                                {
                                                    if (!selectedItem.Contains(memberIds[i]))
                                                    {
                                                        listItem.Selectedstate = 7;
                                                        listItem.ImageClick = Properties.Resources.dan_xuan_kuang_7;
                                                    }
                                                    else
                                                    {
                                                        listItem.Selectedstate = 4;
                                                        listItem.ImageClick = Properties.Resources.dan_xuan_kuang_4;
                                                    }
                                                    ///选择图片
                                                }
                                                else
                                                {
                                                    listItem.Selectedstate = 1;
                                                    listItem.ImageClick = Properties.Resources.dan_xuan_kuang_1;
                                                }
                                                chatListBox1.Items.Add(listItem);
                                                // Items are recorded only after the CurrentItemId
                                                // check, so an id repeated in memberIds is listed
                                                // once, under its first name.
                                                CurrentItemId.Add(memberIds[i], false);
                                                CurrentItemName.Add(memberIds[i], memberNames[i]);
                                            }
                                        }
                                    }
                                }
                            }
                            // The second pass covers ids that have a note but are not in the
                            // public member list. realNames must hold every such id, or the indexer
                            // throws.
                            if (memberinfo != null && memberinfo.Count > 0)
                            {
                                foreach (string key in memberinfo.Keys)
                                {
                                    // Skips public members and ids already listed, so each id
                                    // appears at most once across both passes.
                                    if (!memberIds.Contains(key) && !CurrentItemId.ContainsKey(key))
                                    {
                                        // The name from realNames is shown, but the note from
                                        // memberinfo is what goes into CurrentItemName.
                                        if (key.Contains(search) || realNames[key].ToUpper().Contains(search.ToUpper()))
                                        {
                                            bool changed = false;
                                            Image userImage = Func.GetUserImage(key, defaultAvatar, ref changed);
                                            if (changed)
                                            {
                                                if (imageList1.Images.ContainsKey(key))
                                                {
                                                    imageList1.Images.RemoveByKey(key);
                                                }
                                                imageList1.Images.Add(key, userImage);
                                                userImage = imageList1.Images[key];
                                            }
                                            _CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(realNames[key], userImage,
                                           Properties.Resources.dan_xuan_kuang_1, ListItemState.Selected, key, 1, false);
                                            if (HaveSelected.Contains(key))
                                            {
                                                listItem.Selectedstate = 7;
                                                listItem.ImageClick = Properties.Resources.dan_xuan_kuang_7;
                                            }
                                            else if (FinalSelectID.Contains(key))
                                            {
                                                if (!selectedItem.Contains(key))
                                                {
                                                    listItem.Selectedstate = 7;
                                                    listItem.ImageClick = Properties.Resources.dan_xuan_kuang_7;
                                                }
                                                else
                                                {
                                                    listItem.Selectedstate = 4;
                                                    listItem.ImageClick = Properties.Resources.dan_xuan_kuang_4;
                                                }
                                                ///选择图片
                                            }
                                            else
                                            {
                                                listItem.Selectedstate = 1;
                                                listItem.ImageClick = Properties.Resources.dan_xuan_kuang_1;
                                            }
                                            chatListBox1.Items.Add(listItem);
                                            CurrentItemId.Add(key, false);
                                            CurrentItemName.Add(key, memberinfo[key]);
                                        }
                                    }
                                }
                            }

                        }
                        else if (lastName == "关注用户")  //若是外部通讯录的好友，即好友的好友，也同样处理
                        {
                            Dictionary<string, string> followedNames = new Dictionary<string, string>();
                            // followedNames maps ids to names for the company given by
                            // customcompanyname and is the only source for this view.
                            XmlHelper4.GetCompanyConcerdPersonInfo(Func.GroupAndCompanyMemberInfo, Func.database, customcompanyname, ref followedNames);
                            CurrentItemId.Clear();
                            CurrentItemName.Clear();
                            Image defaultAvatar = solnotra.Properties.Resources.tou_xiang_te_xiao;
                            if (followedNames.Count > 0)
                            {
                                foreach (string key in followedNames.Keys)
                                {
                                    if (key.Contains(search) || followedNames[key].ToUpper().Contains(search.ToUpper()))
                                    {
                                        // Keys of a Dictionary are unique and the dictionaries
                                        // were just cleared, so every matching key is listed, with
                                        // followedNames supplying both the shown and the stored
                                        // name.
                                        if (!CurrentItemId.ContainsKey(key))
                                        {
                                            CurrentItemId.Add(key, false);
                                            CurrentItemName.Add(key, followedNames[key]);
                                            bool changed = false;
                                            Image userImage = Func.GetUserImage(key, defaultAvatar, ref changed);

                                            if (changed)
                                            {
                                                if (imageList1.Images.ContainsKey(key))
                                                {
                                                    imageList1.Images.RemoveByKey(key);
                                                }
                                                imageList1.Images.Add(key, userImage);
                                                userImage = imageList1.Images[key];
                                            }
                                            _CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(followedNames[key], userImage, Properties.Resources.dan_xuan_kuang_1, ListItemState.Selected, key, 1, false);
                                            if (HaveSelected.Contains(key))
                                            {
                                                listItem.Selectedstate = 7;
                                                listItem.ImageClick = Properties.Resources.dan_xuan_kuang_7;
                                            }
                                            else if (FinalSelectID.Contains(key))
                                            {
                                                if (!selectedItem.Contains(key))
                                                {
                                                    listItem.Selectedstate = 7;
                                                    listItem.ImageClick = Properties.Resources.dan_xuan_kuang_7;
                                                }
                                                else
                                                {
                                                    listItem.Selectedstate = 4;
                                                    listItem.ImageClick = Properties.Resources.dan_xuan_kuang_4;
                                                }
                                            }
                                            else
                                            {
                                                listItem.Selectedstate = 1;
                                                listItem.ImageClick = Properties.Resources.dan_xuan_kuang_1;
                                            }
                                            chatListBox1.Items.Add(listItem);
                                        }
                                    }
                                }
                            }
                        }
                        else if (lastName == "外部联系人")  //若是外部通讯录的好友，即好友的好友，也同样处理
                        {
                            Dictionary<string, string> followedNames = new Dictionary<string, string>();
                            // Same flow as the 关注用户 branch, reading this company's external
                            // contacts into followedNames instead. Matching is again
                            // case-sensitive on the id and case-insensitive on the name.
                            XmlHelper4.GetCompanyExternalContactPersonInfo(Func.GroupAndCompanyMemberInfo, Func.database, customcompanyname, ref followedNames);
                            CurrentItemId.Clear();
                            CurrentItemName.Clear();
                            Image defaultAvatar = solnotra.Properties.Resources.tou_xiang_te_xiao;
                            if (followedNames.Count > 0)
                            {
                                foreach (string key in followedNames.Keys)
                                {
                                    if (key.Contains(search) || followedNames[key].ToUpper().Contains(search.ToUpper()))
                                    {
                                        if (!CurrentItemId.ContainsKey(key))
                                        {
                                            CurrentItemId.Add(key, false);
                                            CurrentItemName.Add(key, followedNames[key]);
                                            bool changed = false;

                                            Image userImage = Func.GetUserImage(key, defaultAvatar, ref changed);
                                            if (changed)
                                            {
                                                if (imageList1.Images.ContainsKey(key))
                                                {
                                                    imageList1.Images.RemoveByKey(key);
                                                }
                                                imageList1.Images.Add(key, userImage);
                                                userImage = imageList1.Images[key];
                                            }
                                            _CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(followedNames[key], userImage, Properties.Resources.dan_xuan_kuang_1, ListItemState.Selected, key, 1, false);
                                            if (HaveSelected.Contains(key))
                                            {
                                                listItem.Selectedstate = 7;
                                                listItem.ImageClick = Properties.Resources.dan_xuan_kuang_7;
                                            }
                                            else if (FinalSelectID.Contains(key))
                                            {
                                                if (!selectedItem.Contains(key))
                                                {
                                                    listItem.Selectedstate = 7;
                                                    listItem.ImageClick = Properties.Resources.dan_xuan_kuang_7;
                                                }
                                                else
                                                {
                                                    listItem.Selectedstate = 4;
                                                    listItem.ImageClick = Properties.Resources.dan_xuan_kuang_4;
                                                }
                                            }
                                            else
                                            {
                                                listItem.Selectedstate = 1;
                                                listItem.ImageClick = Properties.Resources.dan_xuan_kuang_1;
                                            }
                                            chatListBox1.Items.Add(listItem);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            Dictionary<string, string> memberinfo = new Dictionary<string, string>();
                            string customcompanyid1 = "";
                            string customcompanyname1 = "";
                            Dictionary<string, string> phones = new Dictionary<string, string>();
                            Dictionary<string, string> realNames = new Dictionary<string, string>();
                            // Reads one department, lastId, of the company. memberinfo maps member
                            // ids to the names used for matching and storing, realNames supplies
                            // the shown names, and customcompanyid1 with customcompanyname1 come
                            // back as a separate entry handled first.
                            XmlHelper4.GetCompanyAdressBookInOneDeaprtment(Func.CompanyAddressMemberInfoTabelName, Func.database, customcompanyname, lastId, ref memberinfo, ref customcompanyid1, ref customcompanyname1, ref phones, ref realNames);//原企业公开通讯录中的信息
                            Image defaultAvatar = solnotra.Properties.Resources.tou_xiang_te_xiao;
                            //管理员
                            if (customcompanyid1.Contains(search) || customcompanyname1.Contains(search))
                            {
                                // The separate entry is matched case-sensitively on id and name.
                                // When it matches, it is listed ahead of the department members.
                                if (!CurrentItemId.ContainsKey(customcompanyid1))
                                {
                                    bool changed = false;
                                    Image userImage = Func.GetUserImage(customcompanyid1, defaultAvatar, ref changed);
                                    if (changed)
                                    {
                                        if (imageList1.Images.ContainsKey(customcompanyid1))
                                        {
                                            imageList1.Images.RemoveByKey(customcompanyid1);
                                        }
                                        imageList1.Images.Add(customcompanyid1, userImage);
                                        userImage = imageList1.Images[customcompanyid1];
                                    }
                                    _CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(customcompanyname1, userImage, Properties.Resources.dan_xuan_kuang_1, ListItemState.Selected, customcompanyid1, 1, false);
                                    if (HaveSelected.Contains(customcompanyid1))
                                    {
                                        listItem.Selectedstate = 7;
                                        listItem.ImageClick = Properties.Resources.dan_xuan_kuang_7;
                                    }
                                    else if (FinalSelectID.Contains(customcompanyid1))
                                    {
                                        if (!selectedItem.Contains(customcompanyid1))
                                        {
                                            listItem.Selectedstate = 7;
                                            listItem.ImageClick = Properties.Resources.dan_xuan_kuang_7;
                                        }
                                        else
                                        {
                                            listItem.Selectedstate = 4;
                                            listItem.ImageClick = Properties.Resources.dan_xuan_kuang_4;
                                        }
                                        ///选择图片
                                    }
                                    else
                                    {
                                        listItem.Selectedstate = 1;
                                        listItem.ImageClick = Properties.Resources.dan_xuan_kuang_1;
                                    }
                                    chatListBox1.Items.Add(listItem);
                                    CurrentItemId.Add(customcompanyid1, false);
                                    CurrentItemName.Add(customcompanyid1, customcompanyname1);
                                }
                            }
                            if (memberinfo != null && memberinfo.Count > 0)
                            {
                                foreach (string key in memberinfo.Keys)
                                {
                                    if (key.Contains(search) || memberinfo[key].ToUpper().Contains(search.ToUpper()))
                                    {
                                        // Skipping customcompanyid1 leaves that id to the check
                                        // above. If it did not match there, it is not listed from
                                        // memberinfo either, even when its memberinfo name matches
                                        // ignoring case.
                                        if (key != customcompanyid1)
                                        {
                                            if (!CurrentItemId.ContainsKey(key))
                                            {
                                                bool changed = false;
                                                Image userImage = Func.GetUserImage(key, defaultAvatar, ref changed);

                                                if (changed)
                                                {
                                                    if (imageList1.Images.ContainsKey(key))
                                                    {
                                                        imageList1.Images.RemoveByKey(key);
                                                    }
                                                    imageList1.Images.Add(key, userImage);
                                                    userImage = imageList1.Images[key];
                                                }
                                                // The display name comes from realNames, and the match
                                                // and the stored name come from memberinfo. realNames
                                                // must contain every key in memberinfo.
                                                _CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(realNames[key], userImage, Properties.Resources.dan_xuan_kuang_1, ListItemState.Selected, key, 1, false);
                                                if (HaveSelected.Contains(key))
                                                {
                                                    listItem.Selectedstate = 7;
                                                    listItem.ImageClick = Properties.Resources.dan_xuan_kuang_7;
                                                }
                                                else if (FinalSelectID.Contains(key))
                                                {
                                                    if (!selectedItem.Contains(key))
                                                    {
                                                        listItem.Selectedstate = 7;
                                                        listItem.ImageClick = Properties.Resources.dan_xuan_kuang_7;
                                                    }
                                                    else
                                                    {
                                                        listItem.Selectedstate = 4;
                                                        listItem.ImageClick = Properties.Resources.dan_xuan_kuang_4;
                                                    }
                                                }
                                                else
                                                {
                                                    listItem.Selectedstate = 1;
                                                    listItem.ImageClick = Properties.Resources.dan_xuan_kuang_1;
                                                }
                                                chatListBox1.Items.Add(listItem);
                                                CurrentItemId.Add(key, false);
                                                CurrentItemName.Add(key, memberinfo[key]);
                                            }
                                        }
                                    }
                                }
                            }

                        }
                        // Same placement as in 群聊: below the path control, with its height taken
                        // off the list. For example, a 40 pixel path control on a 600 pixel form
                        // gives y 148 and a height of 400.
                        this.Controls.Add(chatListBox1);
                        int t = pathExpandControl1.GetHeight();
                        chatListBox1.Size = new Size(334, this.Height - 108 - 52 - t);
                        chatListBox1.Location = new Point(13, 108 + t);
                    }
                }
                // The avatar cache is emptied once all items are built, so each search starts with
                // no cached images and reloads them through GetUserImage.
                imageList1.Images.Clear();
            }
            catch
            {

            }
        }
    }
}
