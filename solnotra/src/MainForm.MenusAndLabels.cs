/*
 * Handles the main window's chat-list context menu and the navigation labels above the list. When
 * the menu opens, MenuStripdelete_Opening reads the item under the mouse from chatListBox1 into
 * the shared fields CurrentMemId, CurrentParentID and isrobot. It then shows or cancels menu
 * entries according to the active left button (SelectedIndex) and navigation label
 * (NavigationIndex). The click handlers read those fields afterwards, so Opening must run first.
 * ToolStripMenuItem2_Click deletes that chat's stored history through Tool.XmlHelper4, clears
 * unread counts and cached list text, and records a deletion time. The label handlers recolour
 * labels on hover and, on click, rebuild the list and right panel.
 */
using CCWin;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace solnotra
{
    public partial class MainForm : CCWin.SkinMain
    {
        #region 导航条事件


        /// <summary>
        /// Deletes the stored history of the chat captured by MenuStripdelete_Opening. The branch
        /// depends on which left button is selected, and whether the item is a robot under a
        /// company. maxtime starts as the current time. When a last record exists, maxtime becomes
        /// that record's time plus 1 ms, so a last record ending 12:00:05.999 gives 12:00:06.000.
        /// That value is written as the deletion mark.
        /// </summary>
        private void ToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            #region 参数
            // Deletion mark handed to UpdateDeleteHuiHua or UpdateDeleteRobotHuiHua, always in the
            // "yyyy-MM-dd HH:mm:ss.fff" form so milliseconds survive.
            string maxtime;
            DateTime dt;
            #endregion
            try
            {
                // Turns back on what MenuStripdelete_Opening switched off when the menu opened.
                this.chatListBox1.LeaveEnabled = true;
                dt = System.DateTime.Now;
                maxtime = dt.ToString("yyyy-MM-dd HH:mm:ss.fff");

                // Each branch compares SelectedIndex with a picture box's position in
                // panelleft.Controls. An index matching none of the three buttons makes the
                // handler do nothing.
                if (this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxwode))
                {
                    #region 删除选中项我的企业聊天
                    // isrobot was filled by GeMouseOn. For a robot, CurrentParentID holds the
                    // company and CurrentMemId the robot.
                    if (isrobot)
                    {
                        #region 机器人聊天 删除记录
                        string time = "";
                        // time comes back by ref. If it stays empty, maxtime keeps the current
                        // time taken above.
                        Tool.XmlHelper4.GetLastRecordForCompany(Func.database, Func.robottabelname, this.CurrentParentID, this.CurrentMemId, ref time);
                        if (!string.IsNullOrEmpty(time))
                        {
                            // Convert.ToDateTime throws on a string it cannot parse. The outer
                            // catch then ends the handler, and any steps already done stay done.
                            dt = Convert.ToDateTime(time).AddMilliseconds(1);
                            maxtime = dt.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        }
                        Tool.XmlHelper4.DeleteRecordToCompany(Func.robottabelname, Func.Mylistitem.pubActId, this.CurrentMemId, Func.database);
                        // The open robot chat view is cleared only when the list's selected sub
                        // item is this robot and Panel2's first control is named "聊天窗口".
                        if (this.chatListBox1.GetSelectedSubItem() == this.CurrentMemId && this.splitContainer1.Panel2.Controls[0].Name == "聊天窗口")
                        {
                            (RightPanelForm[MainForm.PanelName.RobotChat] as RightPanel.RobotChat).DeleteRecord();
                        }

                        // Rebuilds the company's unread map without this robot and pushes it to
                        // both the stored list and the list box. For example, {a:2, b:5} with
                        // CurrentMemId b becomes {a:2}.
                        if (this.YeWuQuanWeiDuList.ContainsKey(this.CurrentParentID))
                        {
                            // A fresh dictionary is filled, so the original is not changed while
                            // its Keys are being enumerated.
                            Dictionary<string, int> dic = new Dictionary<string, int>();
                            foreach (string memId in this.YeWuQuanWeiDuList[this.CurrentParentID].Keys)
                            {
                                if (memId != this.CurrentMemId)
                                {
                                    dic.Add(memId, this.YeWuQuanWeiDuList[this.CurrentParentID][memId]);
                                }
                            }
                            this.UpdateQiYeWeiDuList(this.CurrentParentID, dic);
                            this.chatListBox1.UpdateWeiDuInfo(this.CurrentParentID, dic);
                        }
                        // Refreshes the selected left button after its unread counts changed.
                        this.UpdateLeftButton(this.SelectedIndex);
                        // Stores the robot chat's deletion mark under the company and robot ids.
                        Tool.XmlHelper4.UpdateDeleteRobotHuiHua(Func.Deletetabelname, Func.database, this.CurrentParentID, this.CurrentMemId, maxtime);
                        #endregion
                    }
                    else
                    {
                        #region 企业聊天 删除项
                        // tableMaxtime is always "now". It stamps the commonly-used company node
                        // and the list's shown time, while maxtime (last record plus 1 ms, or now)
                        // becomes the deletion mark.
                        dt = System.DateTime.Now;
                        string tableMaxtime = dt.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        string time = "";
                        // A company chat is looked up with the company id and an empty member id.
                        Tool.XmlHelper4.GetLastRecordForCompany(Func.database, Func.robottabelname, this.CurrentMemId, "", ref time);
                        if (!string.IsNullOrEmpty(time))
                        {
                            dt = Convert.ToDateTime(time).AddMilliseconds(1);
                            maxtime = dt.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        }
                        // The last record time was read above, before DeleteRecordToCompany runs.
                        Tool.XmlHelper4.UpdateCommlyCompanyNode(Func.database, Func.MyConcerdCompanyTabelName, this.CurrentMemId, "", tableMaxtime);
                        Tool.XmlHelper4.DeleteRecordToCompany(Func.robottabelname, this.CurrentMemId, "", Func.database);//删除聊天记录
                        dt = Convert.ToDateTime(tableMaxtime);
                        // The list item shows only hours and minutes of the deletion time, with
                        // empty message text.
                        string shijian = dt.ToString("HH:mm");
                        this.chatListBox1.UpdateChatRecord(this.CurrentMemId, "", shijian, true, "", "", false);
                        #region 删除聊天记录
                        if (this.splitContainer1.Panel2.Controls[0].Name == "聊天窗口")
                        {
                            (MainForm.RightPanelForm[MainForm.PanelName.RobotChat] as RightPanel.RobotChat).DeleteRecord();
                        }
                        #endregion

                        #region 修改企业常用列表 消息内容为空  时间为删除时间
                        // The in-memory Commonly entry is found by pubActId. Its index is taken
                        // again inside LockCommonly, and the write is skipped if the entry is gone
                        // by then.
                        XmlHelper.CommonlyCompany temp = this.Commonly.Where(item => item.pubActId == this.CurrentMemId).FirstOrDefault();
                        if (temp != null)
                        {
                            lock (LockCommonly)
                            {
                                int indx = this.Commonly.IndexOf(temp);
                                if (indx > -1)
                                {
                                    this.Commonly[indx].chatcontent = "";
                                }
                            }
                        }
                        #endregion

                        // A company chat drops all of its unread counts by pushing an empty map.
                        if (this.YeWuQuanWeiDuList.ContainsKey(this.CurrentMemId))
                        {
                            this.UpdateQiYeWeiDuList(this.CurrentMemId, new Dictionary<string, int>());
                            this.chatListBox1.UpdateWeiDuInfo(this.CurrentMemId, new Dictionary<string, int>());
                        }
                        this.UpdateLeftButton(this.SelectedIndex);
                        // The company branches pass true, false. The 消息 branch passes false and
                        // the group flag.
                        Tool.XmlHelper4.UpdateDeleteHuiHua(Func.Deletetabelname, Func.database, this.CurrentMemId, true, false, maxtime);
                        #endregion
                    }
                    #endregion
                }
                else if (this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxchangyong))
                {
                    #region 删除选中项我常用列表中的企业聊天
                    // Same flow as the 我的 robot branch, but it checks the ids and also matches the
                    // parent company before clearing the open view.
                    if (isrobot)
                    {
                        #region 机器人聊天 删除记录
                        string time = "";
                        Tool.XmlHelper4.GetLastRecordForCompany(Func.database, Func.robottabelname, this.CurrentParentID, this.CurrentMemId, ref time);
                        if (!string.IsNullOrEmpty(time))
                        {
                            dt = Convert.ToDateTime(time).AddMilliseconds(1);
                            maxtime = dt.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        }
                        // With either id empty, no records are deleted, but the deletion mark is
                        // still written below.
                        if (!string.IsNullOrEmpty(this.CurrentParentID) && !string.IsNullOrEmpty(this.CurrentMemId))
                        {
                            Tool.XmlHelper4.DeleteRecordToCompany(Func.robottabelname, this.CurrentParentID, this.CurrentMemId, Func.database);
                        }
                        string mouseOnID = this.chatListBox1.GetSelectedItem();
                        // Unlike the 我的 branch, the selected item must also be the parent company,
                        // not just the sub item the robot.
                        if (this.chatListBox1.GetSelectedSubItem() == this.CurrentMemId && mouseOnID == this.CurrentParentID && this.splitContainer1.Panel2.Controls[0].Name == "聊天窗口")
                        {
                            (RightPanelForm[MainForm.PanelName.RobotChat] as RightPanel.RobotChat).DeleteRecord();
                        }

                        if (this.YeWuQuanWeiDuList.ContainsKey(this.CurrentParentID))
                        {
                            Dictionary<string, int> dic = new Dictionary<string, int>();
                            foreach (string memId in this.YeWuQuanWeiDuList[this.CurrentParentID].Keys)
                            {
                                if (memId != this.CurrentMemId)
                                {
                                    dic.Add(memId, this.YeWuQuanWeiDuList[this.CurrentParentID][memId]);
                                }
                            }
                            this.UpdateQiYeWeiDuList(this.CurrentParentID, dic);
                            this.chatListBox1.UpdateWeiDuInfo(this.CurrentParentID, dic);
                        }
                        this.UpdateLeftButton(this.SelectedIndex);
                        Tool.XmlHelper4.UpdateDeleteRobotHuiHua(Func.Deletetabelname, Func.database, this.CurrentParentID, this.CurrentMemId, maxtime);
                        #endregion
                    }
                    else
                    {
                        #region 企业聊天  删除项

                        dt = System.DateTime.Now;
                        string tableMaxtime = dt.ToString("yyyy-MM-dd HH:mm:ss.fff");

                        string time = "";
                        // The last record time is read before the records are deleted below.
                        Tool.XmlHelper4.GetLastRecordForCompany(Func.database, Func.robottabelname, this.CurrentMemId, "", ref time);
                        if (!string.IsNullOrEmpty(time))
                        {
                            dt = Convert.ToDateTime(time).AddMilliseconds(1);
                            maxtime = dt.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        }
                        Tool.XmlHelper4.UpdateCommlyCompanyNode(Func.database, Func.MyConcerdCompanyTabelName, this.CurrentMemId, "", tableMaxtime);
                        Tool.XmlHelper4.DeleteRecordToCompany(Func.robottabelname, this.CurrentMemId, "", Func.database);
                        dt = Convert.ToDateTime(tableMaxtime);
                        string shijian = dt.ToString("HH:mm");
                        this.chatListBox1.UpdateChatRecord(this.CurrentMemId, "", shijian, true, "", "", false);
                        #region 删除聊天记录
                        string mouseOnID = this.chatListBox1.GetSelectedItem();
                        string mouseOnSubID = this.chatListBox1.GetSelectedSubItem();
                        // Here the selected item, not the sub item, is compared with the company
                        // id.
                        if (mouseOnID == this.CurrentMemId && this.splitContainer1.Panel2.Controls[0].Name == "聊天窗口")
                        {
                            (MainForm.RightPanelForm[MainForm.PanelName.RobotChat] as RightPanel.RobotChat).DeleteRecord();
                        }
                        #endregion
                        #region 修改企业常用列表 消息内容为空  时间为删除时间
                        XmlHelper.CommonlyCompany temp = this.Commonly.Where(item => item.pubActId == this.CurrentMemId).FirstOrDefault();
                        if (temp != null)
                        {
                            lock (LockCommonly)
                            {
                                int indx = this.Commonly.IndexOf(temp);
                                if (indx > -1)
                                {
                                    Commonly[indx].chatcontent = "";
                                }
                            }
                            // In this branch unread counts are reset only when the company is
                            // found in Commonly. A company missing from Commonly keeps its counts.
                            if (this.YeWuQuanWeiDuList.ContainsKey(temp.pubActId))
                            {
                                this.UpdateQiYeWeiDuList(temp.pubActId, new Dictionary<string, int>());
                                this.chatListBox1.UpdateWeiDuInfo(CurrentMemId, new Dictionary<string, int>());
                            }
                        }
                        #endregion
                        this.UpdateLeftButton(this.SelectedIndex);
                        Tool.XmlHelper4.UpdateDeleteHuiHua(Func.Deletetabelname, Func.database, this.CurrentMemId, true, false, maxtime);
                        #endregion
                    }

                    #endregion
                }
                else if (this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxxiaoxi))
                {
                    #region 删除选中项我的个人聊天
                    // Personal or group chat in the 消息 view. tableMaxtime marks the friend's
                    // commonly-used node and list time.
                    dt = System.DateTime.Now;
                    string tableMaxtime = dt.ToString("yyyy-MM-dd HH:mm:ss.fff");
                    //修改好友特别关注列表
                    Tool.XmlHelper4.UpdateCommonyFriend(Func.GroupAndPersonInfoTabelName, Func.database, this.CurrentMemId, "", tableMaxtime);
                    // The CommonlyFriend entry decides group or person through IsQun. If no entry
                    // matches, isgrouphu stays false and the chat is handled as a person.
                    XmlHelper.CommonlyFriend temp = this.CommonlyFriend.Where(item => item.id == CurrentMemId).FirstOrDefault();
                    bool isgrouphu = false;
                    dt = Convert.ToDateTime(tableMaxtime);
                    string shijian = dt.ToString("HH:mm");
                    this.chatListBox1.UpdateChatRecord(this.CurrentMemId, "", shijian, true, "", "", false);
                    // Unread state for the friend is cleared in the list box and the stored list
                    // only if it has an entry.
                    if (this.FriendWeiDuList.ContainsKey(this.CurrentMemId))
                    {
                        this.chatListBox1.UpdateWeiDu(this.CurrentMemId, true);
                        this.UpdateWeiDuFriendList(this.CurrentMemId, true);
                    }
                    this.UpdateLeftButton(this.SelectedIndex);
                    if (temp != null)
                    {
                        isgrouphu = temp.IsQun;

                        #region 修改好友特别关注列表 消息内容为空  时间为删除时间
                        if (temp != null)
                        {
                            int indx = this.CommonlyFriend.IndexOf(temp);
                            if (indx > -1)
                            {
                                // Besides emptying the text, Msgid is overwritten with the
                                // deletion time.
                                CommonlyFriend[indx].chatcontent = "";
                                CommonlyFriend[indx].Msgid = tableMaxtime;
                            }
                        }
                        #endregion
                    }
                    // String form of the group flag, "1" for a group and "0" otherwise, as
                    // UpdateBreakRecord takes it.
                    string isqun = "0";
                    if (isgrouphu)
                    {
                        isqun = "1";
                        string time = "";
                        // Group history has its own table and lookup. maxtime follows the same
                        // last-record-plus-1-ms rule.
                        Tool.XmlHelper4.GetLastRecordForGroup(Func.database, Func.grouptabelname, this.CurrentMemId, ref time);
                        if (!string.IsNullOrEmpty(time))
                        {
                            dt = Convert.ToDateTime(time).AddMilliseconds(1);
                            maxtime = dt.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        }
                        Tool.XmlHelper4.DeleteRecordToGroup(Func.grouptabelname, this.CurrentMemId, Func.database);//删除聊天记录
                    }
                    else
                    {
                        string time = "";
                        Tool.XmlHelper4.GetLastRecordForPerson(Func.database, Func.persontabelname, this.CurrentMemId, ref time);
                        if (!string.IsNullOrEmpty(time))
                        {
                            dt = Convert.ToDateTime(time).AddMilliseconds(1);
                            maxtime = dt.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        }
                        Tool.XmlHelper4.DeleteRecordToPerson(Func.persontabelname, this.CurrentMemId, Func.database);//删除聊天记录
                    }
                    #region 删除聊天记录
                    string sss = this.chatListBox1.GetSelectedItem();
                    // The friend chat view is cleared only when the list's selected item is this
                    // chat and Panel2's first control is named "好友聊天窗口".
                    if (sss == this.CurrentMemId && this.splitContainer1.Panel2.Controls[0].Name == "好友聊天窗口")
                    {
                        (RightPanelForm[MainForm.PanelName.FriendChat] as RightPanel.FriendChat).DeleteRecord();
                    }
                    #endregion
                    // The deletion mark is written to two places: the delete table and the login
                    // table's break record.
                    Tool.XmlHelper4.UpdateDeleteHuiHua(Func.Deletetabelname, Func.database, this.CurrentMemId, false, isgrouphu, maxtime);
                    Tool.XmlHelper4.UpdateBreakRecord(Func.LoginTableName, Func.database, CurrentMemId, isqun, maxtime, true);
                    #endregion
                }
            }
            catch (Exception Error)
            {
                // Any exception stops the remaining steps. It is only written to the log when
                // Func.LogErrorWrite is set; otherwise it is dropped silently.
                if (Func.LogErrorWrite)
                {
                    dt = System.DateTime.Now;
                    Log.ErrorWrite(dt.ToString("HH:mm:ss") + "   清除历史聊天记录出错:" + Error.Message);
                }
            }

        }

        /// <summary>
        /// Runs before the menu shows. It captures the item under the mouse into shared fields that
        /// every click handler here uses, then decides which entries are visible. Setting e.Cancel
        /// keeps the menu from appearing.
        /// </summary>
        private void MenuStripdelete_Opening(object sender, CancelEventArgs e)
        {
            string ishuihuatop = "";

            string headpic = "";
            string ismiannotdisturb = "";
            // Fills isrobot and CurrentParentID directly, plus the pin, special-follow and
            // do-not-disturb states used below. An empty returned id cancels the menu in the 常用
            // and 消息 branches, but not in the 我的 branch.
            this.CurrentMemId = this.chatListBox1.GeMouseOn(ref this.isrobot, ref this.CurrentParentID, ref ishuihuatop, ref headpic, ref ismiannotdisturb);
            if (this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxwode))
            {
                // In the 我的 view only ToolStripdeleterecord is offered.
                this.toolStrichattop.Visible = false;
                this.ToolStripspecialconcerd.Visible = false;
                this.ToolStripMenunotdisturb.Visible = false;
                this.toolStripdeletechat.Visible = false;
                this.ToolStripdeleterecord.Visible = true;
                // Switched off while the menu is open; the click handlers set it back to true.
                this.chatListBox1.LeaveEnabled = false;
            }
            else if (this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxchangyong))
            {
                this.toolStrichattop.Visible = false;
                this.ToolStripspecialconcerd.Visible = false;
                this.ToolStripMenunotdisturb.Visible = false;
                // In the 常用 view the menu opens only while labelcommonly is the active navigation
                // label. Any other label cancels it.
                if (this.NavigationIndex == this.panelnavigation.Controls.IndexOf(this.labelcommonly))
                {
                    if (string.IsNullOrEmpty(this.CurrentMemId))
                    {
                        e.Cancel = true;
                        return;
                    }
                    // Robot items do not get toolStripdeletechat.
                    if (this.isrobot)
                    {
                        this.toolStripdeletechat.Visible = false;

                    }
                    else
                    {
                        this.toolStripdeletechat.Visible = true;
                    }
                    this.chatListBox1.LeaveEnabled = false;
                }
                else
                {
                    e.Cancel = true;
                }
            }
            else if (SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxxiaoxi))
            {
                this.toolStrichattop.Visible = true;
                // An empty pin state shows "聊天置顶", anything else shows "取消置顶".
                // toolStrichattop_Click later reads this text back to choose its request.
                if (string.IsNullOrEmpty(ishuihuatop))
                {
                    this.toolStrichattop.Text = "聊天置顶";
                }
                else
                {
                    this.toolStrichattop.Text = "取消置顶";
                }
                // Any headpic value other than "0", including an empty string, shows "取消特别关注". For
                // "0", "特别关注" is offered unless CurrentMemId is a group in MyGroupInfo, in which
                // case the entry is hidden.
                if (headpic != "0")
                {
                    this.ToolStripspecialconcerd.Visible = true;
                    this.ToolStripspecialconcerd.Text = "取消特别关注";
                }
                else
                {
                    if (this.MyGroupInfo.Where(item => item.groupId == this.CurrentMemId).FirstOrDefault() == null)
                    {
                        this.ToolStripspecialconcerd.Visible = true;
                        this.ToolStripspecialconcerd.Text = "特别关注";
                    }
                    else
                    {
                        this.ToolStripspecialconcerd.Visible = false;
                    }
                }
                // Only "0" gives "免打扰设置". Every other value, including an empty string, gives
                // "开启新消息提醒". The entry is visible in both cases.
                if (ismiannotdisturb == "0")
                {
                    this.ToolStripMenunotdisturb.Visible = true;
                    this.ToolStripMenunotdisturb.Text = "免打扰设置";
                }
                else
                {
                    this.ToolStripMenunotdisturb.Visible = true;
                    this.ToolStripMenunotdisturb.Text = "开启新消息提醒";
                }
                this.toolStripdeletechat.Visible = true;
                this.chatListBox1.LeaveEnabled = false;
                // The menu items are set up first; an empty id still cancels the menu afterwards.
                if (string.IsNullOrEmpty(this.CurrentMemId))
                {
                    e.Cancel = true;
                }
            }
            else
            {
                // Any other left button never shows the menu.
                e.Cancel = true;
            }
        }

        // The 消息 list's menu items hand the chat under the mouse on as the chat settings and the person card do.
        private void toolStrichattop_Click(object sender, EventArgs e)
        {
            // Passes the chat captured at menu opening on to HandelClickMore.
            this.chatListBox1.LeaveEnabled = true;
            About.ClickMoreItemEventArgs args = new About.ClickMoreItemEventArgs(About.ClickMoreType.ChatChatTopper, this.CurrentMemId);
            // companyid is "1" when the entry reads "聊天置顶" and "0" when it reads "取消置顶".
            args.companyid = this.toolStrichattop.Text == "聊天置顶" ? "1" : "0";
            HandelClickMore(this, args);
        }

        private void ToolStripMenunotdisturb_Click(object sender, EventArgs e)
        {
            this.chatListBox1.LeaveEnabled = true;
            // A chat whose id matches a groupId in MyGroupInfo gets the group do-not-disturb type.
            bool isqun = this.MyGroupInfo.Where(item => item.groupId == this.CurrentMemId).FirstOrDefault() != null;
            About.ClickMoreItemEventArgs args = new About.ClickMoreItemEventArgs(isqun ? About.ClickMoreType.ChatGroupNotDisturb : About.ClickMoreType.ChatNotDisturb, this.CurrentMemId);
            // companyid is "1" for "免打扰设置" and "0" for "开启新消息提醒", following the text chosen at
            // menu opening.
            args.companyid = this.ToolStripMenunotdisturb.Text == "免打扰设置" ? "1" : "0";
            HandelClickMore(this, args);
        }

        private void ToolStripspecialconcerd_Click(object sender, EventArgs e)
        {
            this.chatListBox1.LeaveEnabled = true;
            // When CurrentMemId is not in MyFriend, a new MyFriendInfo stands in, so nickname,
            // note and phone come from its defaults.
            Func.MyFriendInfo friend = this.MyFriend.Where(item => item.memId == this.CurrentMemId).FirstOrDefault() ?? new Func.MyFriendInfo();
            // The entry text chosen at menu opening picks AddSpecial or CancelSpecial.
            About.ClickMoreItemEventArgs args = new About.ClickMoreItemEventArgs(this.ToolStripspecialconcerd.Text == "特别关注" ? About.ClickMoreType.AddSpecial : About.ClickMoreType.CancelSpecial, this.CurrentMemId, friend.NickName);
            args.memid = this.CurrentMemId;
            // The fields named robotname and robotid carry the friend's note and phone, and
            // Imagename carries the chat id.
            args.robotname = friend.note;
            args.robotid = friend.phone;
            args.Imagename = this.CurrentMemId;
            HandelClickMore(this, args);
        }

        private void MenuStripdelete_Opened(object sender, EventArgs e)
        {
            // Marks the list item matching the ids captured in MenuStripdelete_Opening, after the
            // menu has appeared.
            this.chatListBox1.SetMouseOnItem(this.CurrentParentID, this.CurrentMemId, this.isrobot);
        }

        private void labelcommonly_MouseEnter(object sender, EventArgs e)
        {
            // The label's position in panelnavigation.Controls is compared with NavigationIndex,
            // so the active label keeps its colour.
            int mouseindex = this.panelnavigation.Controls.IndexOf((System.Windows.Forms.Label)sender);
            if (mouseindex != this.NavigationIndex)
            {
                (sender as System.Windows.Forms.Label).ForeColor = Color.FromArgb(System.Convert.ToInt32("66", HTBOTTOMLEFT), System.Convert.ToInt32("66", HTBOTTOMLEFT), System.Convert.ToInt32("66", HTBOTTOMLEFT));
            }
            this.Cursor = System.Windows.Forms.Cursors.Hand;
        }

        /// <summary>
        /// Restores the arrow cursor and gives an inactive label a grey that differs from the hover
        /// grey. Each channel is parsed from a string using HTBOTTOMLEFT as the number base, and
        /// equal channels make a grey.
        /// </summary>
        private void labelcommonly_MouseLeave(object sender, EventArgs e)
        {
            int mouseindex = this.panelnavigation.Controls.IndexOf((System.Windows.Forms.Label)sender);
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            if (mouseindex != this.NavigationIndex)
            {
                (sender as System.Windows.Forms.Label).ForeColor = Color.FromArgb(System.Convert.ToInt32("88", HTBOTTOMLEFT), System.Convert.ToInt32("88", HTBOTTOMLEFT), System.Convert.ToInt32("88", HTBOTTOMLEFT));
            }
        }

        /// <summary>
        /// Highlights labelcommonly and greys the other two labels. Only when the clicked label is
        /// not already active does it rebuild the list and put the CompanyLogo panel on the right.
        /// </summary>
        private void labelcommonly_MouseClick(object sender, MouseEventArgs e)
        {
            #region 参数
            int mouseindex = this.panelnavigation.Controls.IndexOf((System.Windows.Forms.Label)sender);
            this.labelcommonly.ForeColor = Color.FromArgb(System.Convert.ToInt32("1e", HTBOTTOMLEFT), System.Convert.ToInt32("c9", HTBOTTOMLEFT), System.Convert.ToInt32("d5", HTBOTTOMLEFT));
            this.labelcloud.ForeColor = Color.FromArgb(System.Convert.ToInt32("88", HTBOTTOMLEFT), System.Convert.ToInt32("88", HTBOTTOMLEFT), System.Convert.ToInt32("88", HTBOTTOMLEFT));
            this.labelconcerd.ForeColor = Color.FromArgb(System.Convert.ToInt32("88", HTBOTTOMLEFT), System.Convert.ToInt32("88", HTBOTTOMLEFT), System.Convert.ToInt32("88", HTBOTTOMLEFT));

            #endregion

            // The image cache is emptied on every click, even when the active label is clicked
            // again.
            this.imageList1.Images.Clear();
            if (mouseindex != this.NavigationIndex)
            {
                // OpenCommpany is cleared only when it exists; a null value is left as is.
                if (this.OpenCommpany != null)
                {
                    this.OpenCommpany.Clear();
                }

                #region 切换界面左边按钮 在的话更新上次时间
                DateTime dt = System.DateTime.Now;
                // The 常用 left button's index is what UpdateUITopNavigationBar and UpdateLeftButton
                // receive.
                int LeaveIndex = this.panelleft.Controls.IndexOf(this.pictureBoxchangyong);
                // If the remote marker points at the 常用 button and was shown less than 3 minutes
                // ago, the remote form is loaded and the rebuild is skipped. For example, after
                // 2.5 minutes it returns early; after 4 minutes the marker resets to -1 and the
                // rebuild continues.
                if (Func.YuanChengInIndex == this.panelleft.Controls.IndexOf(this.pictureBoxchangyong))
                {
                    #region  备注 远程
                    if (dt.Subtract(Func.ShowYuanChengTime).TotalMinutes < 3)
                    {
                        LoadRemoteControlForm();
                        UpdateLeftButton(LeaveIndex);
                        return;
                    }
                    else
                    {
                        Func.YuanChengInIndex = -1; ;
                    }
                    #endregion
                }
                // A marker still set, pointing at another button, has its shown time refreshed to
                // now.
                if (Func.YuanChengInIndex != -1)
                {
                    Func.ShowYuanChengTime = System.DateTime.Now;
                }
                #endregion
                try
                {
                    int MouseIndex = this.panelnavigation.Controls.IndexOf(this.labelcommonly);
                    UpdateUITopNavigationBar(LeaveIndex, MouseIndex);
                    this.InitCommonly(this.Commonly);
                    Control forUse = RightPanelForm[PanelName.CompanyLogo];
                    // Panel2 is cleared before the panel is added, so it holds one control. The
                    // delete handler's Controls[0] name checks look at that control.
                    this.splitContainer1.Panel2.Controls.Clear();
                    this.splitContainer1.Panel2.Controls.Add(forUse);

                }
                catch (Exception Error)
                {
                    // Errors are written only when Func.LogErrorWrite is set.
                    if (Func.LogErrorWrite)
                    {
                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   pictureBoxchangyong_MouseClick:" + Error.Message);
                    }
                }

            }
        }

        /// <summary>
        /// Rebuilds the cloud view when the label is not active or the 常用 left button is not
        /// selected, so clicking it again from another button still reloads.
        /// </summary>
        private void labelcloud_MouseClick(object sender, MouseEventArgs e)
        {
            int signindex = this.panelnavigation.Width;
            int mouseindex = this.panelnavigation.Controls.IndexOf((System.Windows.Forms.Label)sender);
            if (mouseindex != this.NavigationIndex || this.SelectedIndex != this.panelleft.Controls.IndexOf(this.pictureBoxchangyong))
            {
                try
                {
                    #region 还原
                    if (Func.YuanChengInIndex != -1)
                    {
                        Func.ShowYuanChengTime = System.DateTime.Now;
                    }

                    // Stops the left loading indicator before the list is filled.
                    this.LeftLoading.Active = false;
                    int LeaveIndex = this.panelleft.Controls.IndexOf(this.pictureBoxchangyong);
                    int MouseIndex = this.panelnavigation.Controls.IndexOf(this.labelcloud);
                    UpdateUITopNavigationBar(LeaveIndex,MouseIndex);

                    #endregion

                    #region 更新云企业界面

                    // The list is built as three groups, each headed by a Label item. Buttons
                    // carry ParentID "0", "1" or "2" by group, so ids such as "0" that repeat
                    // across groups are told apart by ParentID.
                    _CUSTOM_CONTROLS._ChatListBox.ChatListItem temp = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem("常用服务", _CUSTOM_CONTROLS._ChatListBox.ListItemState.Label);
                    this.chatListBox1.Items.Add(temp);


                    string[] commonlearr = new string[] { "猜你喜欢", "附近云企业" };
                    // The two fixed entries take their loop index as id, "0" and "1", with a
                    // matching resource image.
                    for (int i = 0; i < 2; i++)
                    {
                        Image tempimage = null;
                        switch (i)
                        {
                            case 0:
                                tempimage = Properties.Resources.cai_ni_xi_huan;
                                break;
                            case 1:
                                tempimage = Properties.Resources.fu_jin_yun_qi_ye;
                                break;
                        }
                        temp = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(commonlearr[i], "", tempimage, _CUSTOM_CONTROLS._ChatListBox.ListItemState.Button, i.ToString(), false);
                        temp.ParentID = "0";
                        this.chatListBox1.Items.Add(temp);
                    }
                    // With no commonly-used menu yet, a single placeholder with id "-1" stands in
                    // its place.
                    if (this.CommonMenuMenu == null || this.CommonMenuMenu.Count == 0)
                    {
                        temp = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem("正在获取常用服务列表...", "", Properties.Resources.yun_qi_ye_ku_jia_zai_icon_hui_di_ban, _CUSTOM_CONTROLS._ChatListBox.ListItemState.Button, "-1", false);
                        temp.ParentID = "0";
                        this.chatListBox1.Items.Add(temp);
                    }
                    else
                    {
                        for (int i = 0; i < this.CommonMenuMenu.Count; i++)
                        {
                            bool altertServerImg = false;
                            // GetUserImage falls back to the given default image and sets
                            // altertServerImg. When set, the image replaces any earlier imageList1
                            // entry under the same id, and the list item uses the stored copy.
                            Image managerimage = Func.GetUserImage(this.CommonMenuMenu[i].id, Properties.Resources.yun_qi_ye_ku_jia_zai_icon_hui_di_ban, ref altertServerImg);
                            if (altertServerImg)
                            {
                                if (this.imageList1.Images.ContainsKey(this.CommonMenuMenu[i].id))
                                {
                                    this.imageList1.Images.RemoveByKey(this.CommonMenuMenu[i].id);
                                }
                                this.imageList1.Images.Add(this.CommonMenuMenu[i].id, managerimage);
                                managerimage = this.imageList1.Images[this.CommonMenuMenu[i].id];
                            }
                            temp = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(this.CommonMenuMenu[i].name, "", managerimage, _CUSTOM_CONTROLS._ChatListBox.ListItemState.Button, this.CommonMenuMenu[i].id, altertServerImg);

                            temp.ParentID = "0";
                            this.chatListBox1.Items.Add(temp);
                        }
                    }


                    temp = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem("为您推荐", _CUSTOM_CONTROLS._ChatListBox.ListItemState.Label);
                    this.chatListBox1.Items.Add(temp);

                    // The recommended group follows the same rule: a "-1" placeholder while
                    // FirstMenuInCloud is null or empty.
                    if (this.FirstMenuInCloud == null || this.FirstMenuInCloud.Count == 0)
                    {
                        temp = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem("正在获取菜单列表...", "", Properties.Resources.yun_qi_ye_ku_jia_zai_icon_hui_di_ban, _CUSTOM_CONTROLS._ChatListBox.ListItemState.Button, "-1", false);
                        temp.ParentID = "1";
                        this.chatListBox1.Items.Add(temp);
                    }
                    else
                    {
                        for (int i = 0; i < this.FirstMenuInCloud.Count; i++)
                        {
                            bool altertServerImg = false;
                            Image managerimage = Func.GetUserImage(this.FirstMenuInCloud[i].id, Properties.Resources.yun_qi_ye_ku_jia_zai_icon_hui_di_ban, ref altertServerImg);
                            if (altertServerImg)
                            {
                                if (this.imageList1.Images.ContainsKey(this.FirstMenuInCloud[i].id))
                                {
                                    this.imageList1.Images.RemoveByKey(this.FirstMenuInCloud[i].id);
                                }
                                this.imageList1.Images.Add(this.FirstMenuInCloud[i].id, managerimage);
                                managerimage = this.imageList1.Images[this.FirstMenuInCloud[i].id];
                            }
                            temp = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(this.FirstMenuInCloud[i].name, "", managerimage, _CUSTOM_CONTROLS._ChatListBox.ListItemState.Button, this.FirstMenuInCloud[i].id, altertServerImg);

                            temp.ParentID = "1";
                            this.chatListBox1.Items.Add(temp);
                        }
                    }


                    temp = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem("综合搜索", _CUSTOM_CONTROLS._ChatListBox.ListItemState.Label);
                    this.chatListBox1.Items.Add(temp);


                    commonlearr = new string[] { "按产品", "按行业", "按地区", "高级搜索" };
                    // The four search entries use ids "0" to "3" under ParentID "2".
                    for (int i = 0; i < 4; i++)
                    {
                        Image tempimage = null;
                        switch (i)
                        {
                            case 0:
                                tempimage = Properties.Resources.an_chan_ping_sou_suo;
                                break;
                            case 1:
                                tempimage = Properties.Resources.an_hang_ye_sou_suo;
                                break;
                            case 2:
                                tempimage = Properties.Resources.an_di_qu_sou_suo;
                                break;
                            case 3:
                                tempimage = Properties.Resources.gao_ji_sou_suo;
                                break;
                        }
                        temp = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(commonlearr[i], "", tempimage, _CUSTOM_CONTROLS._ChatListBox.ListItemState.Button, i.ToString(), false);
                        temp.ParentID = "2";
                        this.chatListBox1.Items.Add(temp);
                    }
                    // Selects id "0" and opens the Interest panel on "猜你喜欢", replacing whatever
                    // Panel2 held.
                    this.chatListBox1.SetSelectedItem("0");
                    (RightPanelForm[PanelName.Interest] as NearCloudOrGuessInterset).Init("猜你喜欢");
                    Control forUse = RightPanelForm[PanelName.Interest];
                    this.splitContainer1.Panel2.Controls.Clear();
                    this.splitContainer1.Panel2.Controls.Add(forUse);
                    // The first cloud menu query is queued unless GetFirstMenuFlag is "2". The
                    // commonly-used menu query is queued on every rebuild.
                    if (UpdateDataFlag.GetFirstMenuFlag != "2")
                    {
                        MainForm.QueryPara querypara = new QueryPara(null, 1, "", "", SearchQueryType.GetFirstMenuInCloud);
                        Task.Enqueue(querypara);
                    }
                    MainForm.QueryPara menuQuery = new QueryPara(null, 1, "", "", SearchQueryType.GetCommonlyMenu);
                    Task.Enqueue(menuQuery);
                    #endregion
                }
                catch (Exception Error)
                {
                    // Errors are written only when Func.LogErrorWrite is set; the list may then be
                    // partly built.
                    if (Func.LogErrorWrite)
                    {
                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   pictureBoxyun_MouseClick:" + Error.Message);
                    }
                }

            }
        }

        #endregion
    }
}
