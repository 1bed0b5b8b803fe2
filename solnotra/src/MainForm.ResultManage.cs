/*
 * Handles the result of one queued request: `content` is a pipe-delimited key whose first part
 * names the operation, and `message` is JSON text carrying a "state" field. The code picks a
 * branch by which operation name the key contains. Most branches first find the pending entry in
 * ListSendTcpRequest whose RequestTime equals a time field of the key and blank its ShowContent.
 * On state "0" a branch then applies the change to the in-memory lists (CommonlyFriend, MyFriend,
 * MyGroupInfo, ListConcerd, NewFriendInfo), to the local store through XmlHelper4, and to
 * whichever left tab and right panel are showing. One prompt text is gathered along the way and
 * shown once at the end, while any exception is logged and swallowed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using solnotra.Tool;
using static solnotra.Func;
using static solnotra.MainForm;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.ToolTip;
using _CUSTOM_CONTROLS;
using static _CUSTOM_CONTROLS._ChatListBox.ChatListItem;
using System.Collections.Concurrent;
using solnotra;
using solnotra.RightPanel;
using WebSocketSharp;
using static solnotra.Tool.XmlHelper4;
using System.Media;
using Aliyun.OSS;
using static System.Net.Mime.MediaTypeNames;
using mibeDex;
using AForge.Video.DirectShow;
using System.Runtime.Remoting.Messaging;
using Microsoft.Win32;
using System.Management;
using Newtonsoft.Json.Linq;
using DevComponents.DotNetBar;
using System.Diagnostics.Eventing;
using System.Reflection.Emit;

namespace solnotra
{
    public partial class MainForm
    {
        /// <summary>
        /// The position of each field in `content` differs per operation, and so does where the
        /// request time sits, so each branch splits the key itself. A result is treated as
        /// successful only when json["state"] is the text "0", apart from the AgreeAddFriend
        /// branch, which also acts on "9".
        /// </summary>
        private void HandleResultManage(string content, string message)
        {
            try
            {
                // These two steps run before parsing, so the loading form is hidden and the
                // callback registered for this key is cancelled even when the JSON is malformed or
                // the result carries ErrorInfo.
                HideLoadingForm();
                Service.CancelAckCallBackFun(content);
                Point SplitPanle2Loaction = new Point(30, splitContainer1.Panel2.Height - 60);
                // Parsing comes before the ErrorInfo check, so text that is not a JSON object
                // throws here. The catch below only logs it, and no prompt appears.
                JObject json = JObject.Parse(message);

                // Stays empty unless a branch assigns it; an empty value means nothing is shown at
                // the end.
                string ShowContent = "";

                // A result containing ErrorInfo ends processing silently: pending request entries
                // keep their ShowContent and no prompt is displayed.
                if (message.Contains(ErrorInfo))
                {
                    return;
                }

                // The group-owner transfer check stands apart from the chains below. A key
                // matching it and a later operation name runs both parts, and the later assignment
                // to ShowContent wins.
                if (!(content == "keepOnline"))
                {
                    if (content.Contains("QunZhuZhuanRang"))
                    {
                        // Field 2 of this key is the request time. For example
                        // "QunZhuZhuanRang|g|t" splits into three fields; Length 3 is greater than
                        // 2, so "t" is looked up.
                        var keyFields = content.Split('|');
                        if (keyFields.Length > 2)
                        {
                            string datitime = keyFields[2];
                            // Matching is exact string equality on RequestTime, so the time text
                            // in the key must be formatted exactly as the one stored when the
                            // request was queued. FirstOrDefault takes the first of any
                            // duplicates.
                            var item = ListSendTcpRequest.Where(item => item.RequestTime == datitime).FirstOrDefault();
                            if (item != null)
                            {
                                // IndexOf locates the same object found above; the n > -1 guard
                                // covers the entry having been removed in between.
                                int n = ListSendTcpRequest.IndexOf(item);
                                if (n > -1)
                                {
                                    // Only the entry's ShowContent is blanked; the entry itself
                                    // stays in the list.
                                    ListSendTcpRequest[n].ShowContent = "";
                                }
                            }
                        }

                        // A missing "state" key makes json["state"] null and ToString throws,
                        // which ends in the catch with no prompt.
                        if (json["state"].ToString() == "0")
                        {
                            ShowContent = "群主转让成功";
                        }
                        else
                        {
                            ShowContent = "群主转让失败";
                        }
                    }


                }

                // First else-if chain. Names are tested by substring, so the order of the tests
                // decides which branch a key reaches when one name contains another.
                if (content.Contains("AddSpecial"))
                {
                    string state = json["state"].ToString();

                    // AddSpecial key layout: field 2 name, 3 note, 4 phone, 5 member id, 6 request
                    // time. Seven fields are needed before the time lookup runs.
                    var strneirong = content.Split('|');
                    if (strneirong.Length > 6)
                    {
                        string datetime = strneirong[6];

                        // Serialises access only against other code that locks the same
                        // LockListSendTcpRequest object.
                        lock (LockListSendTcpRequest)
                        {
                            var item = ListSendTcpRequest.Where(item => item.RequestTime == datetime).FirstOrDefault();
                            if (item != null)
                            {
                                int n = ListSendTcpRequest.IndexOf(item);
                                if (n > -1)
                                {
                                    ListSendTcpRequest[n].ShowContent = "";
                                }
                            }
                        }

                    }


                    // The field reads below are not covered by the length check above. A key with
                    // fewer than six fields throws IndexOutOfRangeException here and ends in the
                    // catch, so no prompt appears even though the success text was just set.
                    if (state == "0")
                    {
                        ShowContent = "设置关注成功";
                        var strs = content.Split('|');
                        string phone = strs[4];
                        string memid = strs[5];
                        string name = strs[2];
                        string note = strs[3];

                        // The text "-1" in the member-id field means there is no member id, and
                        // the phone number becomes the record key. For
                        // "AddSpecial|x|n|note|p1|-1|t" the store is written under "p1" with flag
                        // "1".
                        if (memid != "-1")
                        {

                            XmlHelper4.UpdateOneSpecialConcerd(GroupAndPersonInfoTabelName, database, memid, name, note, "1");
                        }
                        else
                        {
                            XmlHelper4.UpdateOneSpecialConcerd(GroupAndPersonInfoTabelName, database, phone, name, note, "1");
                        }

                        // ListConcerd is created on demand, so the lookup and Add below never see
                        // null.
                        if (ListConcerd == null) { ListConcerd = new List<SpecialConcerd>() { }; }

                        // The match key follows the same rule: member id when present, otherwise
                        // phone. A repeated AddSpecial for the same key updates the store but adds
                        // no second entry.
                        var itemf = ListConcerd.Where(item => memid != "-1" ? item.memId == memid : item.phone == phone).FirstOrDefault();
                        if (itemf == null)
                        {
                            // The new entry copies name and note straight from key fields 2 and 3,
                            // and keeps memId as "-1" for phone-only entries.
                            SpecialConcerd Special = new SpecialConcerd();
                            Special.memId = memid;
                            Special.name = strs[2];
                            Special.note = strs[3];
                            Special.phone = phone;

                            // In the new-entry path the store is written again under the phone key
                            // in both branches, in addition to the write made above.
                            if (memid != "-1")
                            {
                                XmlHelper4.UpdateOneSpecialConcerd(GroupAndPersonInfoTabelName, database, phone, Special.name, Special.note, "1");
                            }
                            else
                            {

                                XmlHelper4.UpdateOneSpecialConcerd(GroupAndPersonInfoTabelName, database, phone, Special.name, Special.note, "1");
                            }

                            ListConcerd.Add(Special);
                        }

                        // CommonlyFriend and MyFriend are keyed by member id only, so a phone-only
                        // entry stops after ListConcerd and the store are updated.
                        if (memid != "-1")
                        {
                            var itemc = CommonlyFriend.Where(item1 => item1.id == memid).FirstOrDefault();
                            if (itemc != null)
                            {
                                // The lock covers only the index lookup and flag write; the Where
                                // search above runs outside it.
                                lock (CommonlyFriend)
                                {
                                    int n = CommonlyFriend.IndexOf(itemc);
                                    if (n > -1)
                                    {
                                        CommonlyFriend[n].IsSpecial = true;
                                    }
                                }
                                // SelectedIndex holds the position of the active left button
                                // within panelleft.Controls. The list box is updated only while
                                // the messages tab is active, since on other tabs it holds
                                // different entries.
                                if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi))
                                {
                                    chatListBox1.SetSpecialConcerd(memid, true);
                                }
                            }
                            // Here MyFriend is the friend list field; further down the same name
                            // is also used as the panel type in casts.
                            var itemz = MyFriend.Where(item1 => item1.memId == memid).FirstOrDefault();
                            if (itemz != null)
                            {
                                int n = MyFriend.IndexOf(itemz);
                                if (n > -1)
                                {
                                    MyFriend[n].Special = true;
                                }
                            }

                            //关注界面处理
                            if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxtongxunlu))
                            {
                                // On the address-book tab GetSelectedItem returns a section key.
                                // In this method "0" refreshes the friend panel, "1" the group
                                // panel, "2" the special-concern panel and "3" the new-friend
                                // panel.
                                var itemss = chatListBox1.GetSelectedItem();
                                if (!string.IsNullOrEmpty(itemss))
                                {
                                    if (itemss == "2")
                                    {
                                        // Invoke runs the delegate synchronously on the UI thread
                                        // when called from another thread; the else path does the
                                        // same work directly. The cast assumes Panel2's first
                                        // control is the MySpecialConcerd panel while section "2"
                                        // is selected; anything else throws into the catch.
                                        if (this.InvokeRequired)
                                            this.Invoke(new EventHandler(delegate
                                            {
                                                ((MySpecialConcerd)(splitContainer1.Panel2.Controls[0])).Init(ListConcerd, 1);
                                            }));
                                        else
                                            ((MySpecialConcerd)(splitContainer1.Panel2.Controls[0])).Init(ListConcerd, 1);
                                    }
                                }
                                // The friend panel is rebuilt on the address-book tab whatever
                                // section is selected, so its Special flags follow MyFriend.
                                if (this.InvokeRequired)
                                    this.Invoke(new EventHandler(delegate
                                    {
                                        ((MyFriend)(RightPanelForm[PanelName.MyFriend])).Init(MyFriend, 1);
                                    }));
                                else
                                    ((MyFriend)(RightPanelForm[PanelName.MyFriend])).Init(MyFriend, 1);
                            }
                        }
                    }
                    else
                    {
                        // Any state other than "0" only sets the failure prompt; no list or store
                        // changes are made.
                        ShowContent = "设置关注失败";
                    }
                }
                else if (content.Contains("CancelSpecial"))
                {
                    string state = json["state"].ToString();

                    // CancelSpecial key layout: field 1 member id, 2 phone, 4 request time. Five
                    // fields are needed before the time lookup runs.
                    var strneirong = content.Split('|');
                    if (strneirong.Length > 4)
                    {
                        string datetime = strneirong[4];

                        lock (LockListSendTcpRequest)
                        {
                            var item = ListSendTcpRequest.Where(item => item.RequestTime == datetime).FirstOrDefault();
                            if (item != null)
                            {
                                int n = ListSendTcpRequest.IndexOf(item);
                                if (n > -1)
                                {
                                    ListSendTcpRequest[n].ShowContent = "";
                                }
                            }
                        }

                    }


                    if (state == "0")
                    {
                        ShowContent = "取消关注成功";
                        // Fields 1 and 2 are read without a length check; a shorter key throws
                        // into the catch.
                        var strs = content.Split('|');
                        string phone = strs[2];
                        string memid = strs[1];

                        // The store record is cleared under the member id when there is one, and
                        // then always under the phone, with empty name and note and flag "0".
                        if (memid != "-1")
                        {

                            XmlHelper4.UpdateOneSpecialConcerd(GroupAndPersonInfoTabelName, database, memid, "", "", "0");
                        }

                        XmlHelper4.UpdateOneSpecialConcerd(GroupAndPersonInfoTabelName, database, phone, "", "", "0");

                        if (ListConcerd == null) { ListConcerd = new List<SpecialConcerd>() { }; }

                        // Removal from ListConcerd matches on phone only and removes only the
                        // first matching entry.
                        var SpecialConcerddel = ListConcerd.Where(item => item.phone == phone).FirstOrDefault();
                        if (SpecialConcerddel != null)
                        {
                            int m = ListConcerd.IndexOf(SpecialConcerddel);
                            ListConcerd.Remove(SpecialConcerddel);
                        }

                        // As in AddSpecial, friend flags change only when a member id is present,
                        // and the list box only while the messages tab is active.
                        if (memid != "-1")
                        {
                            var itemc = CommonlyFriend.Where(item1 => item1.id == memid).FirstOrDefault();
                            if (itemc != null)
                            {
                                lock (CommonlyFriend)
                                {
                                    int n = CommonlyFriend.IndexOf(itemc);
                                    if (n > -1)
                                    {
                                        CommonlyFriend[n].IsSpecial = false;
                                    }
                                }
                                if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi))
                                {
                                    chatListBox1.SetSpecialConcerd(memid, false);
                                }
                            }

                            var itemz = MyFriend.Where(item1 => item1.memId == memid).FirstOrDefault();
                            if (itemz != null)
                            {
                                int n = MyFriend.IndexOf(itemz);
                                if (n > -1)
                                {
                                    MyFriend[n].Special = false;
                                }
                            }
                        }
                        // Unlike AddSpecial, both panels are rebuilt regardless of the active tab.
                        // The instances come from RightPanelForm rather than from whatever Panel2
                        // currently holds.
                        if (this.InvokeRequired)
                            this.Invoke(new EventHandler(delegate
                            {
                                ((MySpecialConcerd)(RightPanelForm[PanelName.SpecialConcerd])).Init(ListConcerd, 1);
                            }));
                        else
                            ((MySpecialConcerd)(RightPanelForm[PanelName.SpecialConcerd])).Init(ListConcerd, 1);


                        if (this.InvokeRequired)
                            this.Invoke(new EventHandler(delegate
                            {
                                ((MyFriend)(RightPanelForm[PanelName.MyFriend])).Init(MyFriend, 1);
                            }));
                        else
                            ((MyFriend)(RightPanelForm[PanelName.MyFriend])).Init(MyFriend, 1);

                    }
                    else
                    {
                        ShowContent = "取消关注失败";
                    }
                }
                else if (content.Contains("FriendSetPhone"))
                {
                    string state = json["state"].ToString();


                    // FriendSetPhone key layout: request time in field 2.
                    var strneirong = content.Split('|');
                    if (strneirong.Length > 2)
                    {
                        string datetime = strneirong[2];
                        lock (LockListSendTcpRequest)
                        {
                            var item = ListSendTcpRequest.Where(item => item.RequestTime == datetime).FirstOrDefault();
                            if (item != null)
                            {
                                int n = ListSendTcpRequest.IndexOf(item);
                                if (n > -1)
                                {
                                    ListSendTcpRequest[n].ShowContent = "";
                                }
                            }
                        }
                    }


                    // On success only the prompt is set; no list, store or panel is changed in
                    // this branch.
                    if (state == "0")
                    {
                        ShowContent = "设置成功";
                        var strs = content.Split('|');
                        if (strs.Length > 1)
                        {
                            string phone = strs[1];
                        }
                    }
                    else
                    {
                        ShowContent = "设置失败";
                    }
                }

                // A second, independent if chain starts here. A key already handled in the first
                // chain is tested again, and a match here overwrites ShowContent.
                if (content.Contains("GroupSetNotDisturb"))
                {
                    string state = json["state"].ToString();

                    // GroupSetNotDisturb key layout: field 1 id, 2 flag, 3 request time.
                    var strneirong = content.Split('|');
                    if (strneirong.Length > 3)
                    {
                        string datetime = strneirong[3];

                        lock (LockListSendTcpRequest)
                        {
                            var item = ListSendTcpRequest.Where(item => item.RequestTime == datetime).FirstOrDefault();
                            if (item != null)
                            {
                                int n = ListSendTcpRequest.IndexOf(item);
                                if (n > -1)
                                {
                                    ListSendTcpRequest[n].ShowContent = "";
                                }
                            }
                        }
                    }

                    if (state == "0")
                    {
                        ShowContent = "设置成功";
                        var strs = content.Split('|');
                        if (strs.Length > 2)
                        {
                            string memid = strs[1];
                            string notdis = strs[2];
                            // The store receives the flag as raw text before it is converted.
                            XmlHelper4.UpdateNotDisturb(GroupAndPersonInfoTabelName, database, memid, notdis);

                            bool notdist = false;

                            // Only the text "1" gives true; "0", an empty string or any other
                            // value gives false.
                            if (notdis == "1")
                            {
                                notdist = true;
                            }

                            var item1 = CommonlyFriend.Where(item => item.id == memid).FirstOrDefault();
                            if (item1 != null)
                            {
                                lock (CommonlyFriend)
                                {
                                    int n = CommonlyFriend.IndexOf(item1);
                                    if (n > -1)
                                    {
                                        CommonlyFriend[n].NotDisturb = notdist;
                                    }
                                }

                            }
                            // SetNotDisturb is passed the raw text rather than the bool, and it is
                            // called whatever tab is active.
                            chatListBox1.SetNotDisturb(memid, notdis);
                        }
                    }
                    else
                    {
                        ShowContent = "设置失败";
                    }
                }
                else if (content.Contains("FriendSetNotDisturb"))
                {
                    string state = json["state"].ToString();

                    // FriendSetNotDisturb uses the same key layout and the same steps as the group
                    // case; both look the id up in CommonlyFriend.
                    var strneirong = content.Split('|');
                    if (strneirong.Length > 3)
                    {
                        string datetime = strneirong[3];

                        lock (LockListSendTcpRequest)
                        {
                            var item = ListSendTcpRequest.Where(item => item.RequestTime == datetime).FirstOrDefault();
                            if (item != null)
                            {
                                int n = ListSendTcpRequest.IndexOf(item);
                                if (n > -1)
                                {
                                    ListSendTcpRequest[n].ShowContent = "";
                                }
                            }
                        }
                    }

                    if (state == "0")
                    {
                        ShowContent = "设置成功";
                        var strs = content.Split('|');
                        if (strs.Length > 2)
                        {
                            string memid = strs[1];
                            string notdis = strs[2];
                            XmlHelper4.UpdateNotDisturb(GroupAndPersonInfoTabelName, database, memid, notdis);

                            bool notdist = false;

                            if (notdis == "1")
                            {
                                notdist = true;
                            }

                            var item1 = CommonlyFriend.Where(item => item.id == memid).FirstOrDefault();
                            if (item1 != null)
                            {
                                lock (CommonlyFriend)
                                {
                                    int n = CommonlyFriend.IndexOf(item1);
                                    if (n > -1)
                                    {
                                        CommonlyFriend[n].NotDisturb = notdist;
                                    }
                                }

                            }
                            chatListBox1.SetNotDisturb(memid, notdis);
                        }
                    }
                    else
                    {
                        ShowContent = "设置失败";
                    }

                }
                else if (content.Contains("FriendSetPPID"))
                {
                    string state = json["state"].ToString();
                    // FriendSetPPID key layout: field 1 id, 2 request time. Success only sets the
                    // prompt.
                    var strneirong = content.Split('|');
                    if (strneirong.Length > 2)
                    {
                        string datetime = strneirong[2];
                        lock (LockListSendTcpRequest)
                        {
                            var item = ListSendTcpRequest.Where(item => item.RequestTime == datetime).FirstOrDefault();
                            if (item != null)
                            {
                                int n = ListSendTcpRequest.IndexOf(item);
                                if (n > -1)
                                {
                                    ListSendTcpRequest[n].ShowContent = "";
                                }
                            }
                        }
                    }


                    if (state == "0")
                    {
                        ShowContent = "设置成功";
                        var strs = content.Split('|');
                        if (strs.Length > 1)
                        {
                            string eid = strs[1];
                        }
                    }
                    else
                    {
                        ShowContent = "设置失败";
                    }
                }
                else if (content.Contains("SetNickNameInGroup"))
                {

                    // SetNickNameInGroup key layout: request time in field 1. Only the prompt
                    // depends on the state.
                    var strneirong = content.Split('|');
                    if (strneirong.Length > 1)
                    {
                        string datetime = strneirong[1];
                        lock (LockListSendTcpRequest)
                        {
                            var item = ListSendTcpRequest.Where(item => item.RequestTime == datetime).FirstOrDefault();
                            if (item != null)
                            {
                                int n = ListSendTcpRequest.IndexOf(item);
                                if (n > -1)
                                {
                                    ListSendTcpRequest[n].ShowContent = "";
                                }
                            }
                        }
                    }


                    if (json["state"].ToString() == "0")
                    {
                        ShowContent = "修改昵称成功";
                    }
                    else
                    {
                        ShowContent = "修改昵称失败";
                    }
                }
                else if (content.Contains("SetFriendNote"))
                {

                    // SetFriendNote key layout: field 1 member id, 2 note, 3 request time.
                    var strneirong = content.Split('|');
                    if (strneirong.Length > 3)
                    {
                        string datetime = strneirong[3];
                        lock (LockListSendTcpRequest)
                        {
                            var item = ListSendTcpRequest.Where(item => item.RequestTime == datetime).FirstOrDefault();
                            if (item != null)
                            {
                                int n = ListSendTcpRequest.IndexOf(item);
                                if (n > -1)
                                {
                                    ListSendTcpRequest[n].ShowContent = "";
                                }
                            }
                        }
                    }

                    // Both conditions must hold. State "0" with a key such as "SetFriendNote|m"
                    // (Length 2) still shows the failure text.
                    if (json["state"].ToString() == "0" && strneirong.Length > 2)
                    {
                        ShowContent = "修改备注成功";

                        string note = strneirong[2];
                        string memId = strneirong[1];

                        // The member id and new note are handed to ModifyFriendNote; this branch
                        // makes no store call of its own.
                        ModifyFriendNote(memId, note);

                    }
                    else
                    {
                        ShowContent = "修改备注失败";
                    }
                }
                else if (content.Contains("AddMemberToGroup"))
                {

                    // AddMemberToGroup key layout: request time in field 1.
                    var strneirong = content.Split('|');
                    if (strneirong.Length > 1)
                    {
                        string datetime = strneirong[1];
                        lock (LockListSendTcpRequest)
                        {
                            var item = ListSendTcpRequest.Where(item => item.RequestTime == datetime).FirstOrDefault();
                            if (item != null)
                            {
                                int n = ListSendTcpRequest.IndexOf(item);
                                if (n > -1)
                                {
                                    ListSendTcpRequest[n].ShowContent = "";
                                }
                            }
                        }
                    }

                    if (json["state"].ToString() == "0")
                    {
                        ShowContent = "添加新成员成功";

                        // "params" holds JSON as text, so it is parsed a second time and json now
                        // refers to the inner object. A missing avatar, id or name key throws into
                        // the catch.
                        json = JObject.Parse(json["params"].ToString());
                        string Piconid = json["avatar"].ToString();
                        string id = json["id"].ToString();
                        string name = json["name"].ToString();

                    }
                    else
                    {
                        ShowContent = "添加新成员失败";
                    }
                }
                else if (content.Contains("DeleteGroupMember"))
                {

                    string state = json["state"].ToString();

                    // DeleteGroupMember key layout: request time in field 1. On success the nested
                    // params are read the same way as for AddMemberToGroup.
                    var strneirong = content.Split('|');
                    if (strneirong.Length > 1)
                    {
                        string datetime = strneirong[1];
                        lock (LockListSendTcpRequest)
                        {
                            var item = ListSendTcpRequest.Where(item => item.RequestTime == datetime).FirstOrDefault();
                            if (item != null)
                            {
                                int n = ListSendTcpRequest.IndexOf(item);
                                if (n > -1)
                                {
                                    ListSendTcpRequest[n].ShowContent = "";
                                }
                            }
                        }
                    }

                    if (state == "0")
                    {
                        ShowContent = "删除群成员成功";
                        json = JObject.Parse(json["params"].ToString());
                        string Piconid = json["avatar"].ToString();
                        string id = json["id"].ToString();
                        string name = json["name"].ToString();
                    }
                    else
                    {
                        ShowContent = "删除群成员失败";
                    }
                }
                else if (content.Contains("CommonExitGroup"))
                {
                    // CommonExitGroup does not touch ListSendTcpRequest, and it takes the group id
                    // from params.id rather than from the key.
                    string state = json["state"].ToString();
                    if (state == "0")
                    {
                        ShowContent = "退群成功";
                        json = JObject.Parse(json["params"].ToString());
                        string groupid = json["id"].ToString();
                        // The group is dropped from both MyGroupInfo and CommonlyFriend; in each
                        // list only the first match is removed.
                        var itme = MyGroupInfo.Where(item => item.groupId == groupid).FirstOrDefault();
                        if (itme != null)
                        {
                            MyGroupInfo.Remove(itme);
                        }
                        var item = CommonlyFriend.Where(item1 => item1.id == groupid).FirstOrDefault();
                        if (item != null)
                        {
                            CommonlyFriend.Remove(item);
                        }

                        // UpdateWeiDuFriendList is called with true for the departed group, and
                        // the left buttons are then redrawn for the tab that stays selected.
                        UpdateWeiDuFriendList(groupid, true);
                        UpdateLeftButton(SelectedIndex);

                        // On the messages tab the list is rebuilt without the group, and the right
                        // panel is switched to the company logo panel whatever it was showing.
                        if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi))
                        {
                            InitCommonlyFriend(CommonlyFriend);

                            var panel = RightPanelForm[PanelName.CompanyLogo];
                            UpdateRightPanel(false, panel);
                        }


                        // On the address-book tab the group panel is refreshed only while section
                        // "1" is selected.
                        if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxtongxunlu))
                        {
                            var itemss = chatListBox1.GetSelectedItem();
                            if (itemss != null && itemss == "1")
                            {
                                UpdateUIRightTongXunLu(PanelName.MyGroup);
                            }
                        }

                        // The store is updated in four steps: membership, stored messages for the
                        // group, the session record, and the break record with flag "1".
                        XmlHelper4.ExitGroup(GroupAndPersonInfoTabelName, database, groupid);
                        XmlHelper4.DeleteRecordToGroup(grouptabelname, groupid, database);
                        // One timestamp in "yyyy-MM-dd HH:mm:ss.fff" form, at millisecond
                        // precision, is shared by both following calls so their records carry the
                        // same time.
                        string Addtime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        XmlHelper4.UpdateDeleteHuiHua(Deletetabelname, database, groupid, false, true, Addtime);
                        XmlHelper4.UpdateBreakRecord(LoginTableName, database, groupid, "1", Addtime, true);
                        // leftnotice may be null or already closed, so it is only updated while it
                        // is alive.
                        if (leftnotice != null && !leftnotice.IsDisposed)
                            leftnotice.DeleteGroupItem(groupid);
                    }
                    else
                    {
                        ShowContent = "退群失败";
                    }
                }
                else if (content.Contains("ManagerExitGroup"))
                {
                    // ManagerExitGroup key layout: field 1 group id, 2 request time.
                    var strneirong = content.Split('|');
                    if (strneirong.Length > 2)
                    {
                        string datetime = strneirong[2];
                        lock (LockListSendTcpRequest)
                        {
                            var item = ListSendTcpRequest.Where(item => item.RequestTime == datetime).FirstOrDefault();
                            if (item != null)
                            {
                                int n = ListSendTcpRequest.IndexOf(item);
                                if (n > -1)
                                {
                                    ListSendTcpRequest[n].ShowContent = "";
                                }
                            }
                        }
                    }


                    if (json["state"].ToString() == "0")
                    {
                        // The group id is read by splitting the key again; a key without a pipe
                        // throws here into the catch.
                        string groupid = content.Split('|')[1];
                        var itme = MyGroupInfo.Where(item => item.groupId == groupid).FirstOrDefault();
                        if (itme != null)
                        {
                            MyGroupInfo.Remove(itme);
                        }
                        var item = CommonlyFriend.Where(item1 => item1.id == groupid).FirstOrDefault();
                        if (item != null)
                        {
                            CommonlyFriend.Remove(item);
                        }

                        UpdateWeiDuFriendList(groupid, true);
                        UpdateLeftButton(SelectedIndex);


                        if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi))
                        {
                            InitCommonlyFriend(CommonlyFriend);
                            // The right panel is reset only when it shows the chat window for this
                            // same group. Controls[0] throws if Panel2 is empty, which ends in the
                            // catch before the store updates run.
                            if (splitContainer1.Panel2.Controls[0].Name == "好友聊天窗口" && ((FriendChat)(RightPanelForm[PanelName.FriendChat])).MemID == groupid)
                            {
                                var panel = RightPanelForm[PanelName.CompanyLogo];
                                UpdateRightPanel(false, panel);
                            }

                        }

                        if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxtongxunlu))
                        {
                            var itemss = chatListBox1.GetSelectedItem();
                            if (!string.IsNullOrEmpty(itemss))
                            {
                                if (itemss == "1")
                                {
                                    UpdateUIRightTongXunLu(PanelName.MyGroup);
                                }
                            }
                        }

                        XmlHelper4.ExitGroup(GroupAndPersonInfoTabelName, database, groupid);
                        XmlHelper4.DeleteRecordToGroup(grouptabelname, groupid, database);
                        string Addtime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        XmlHelper4.UpdateDeleteHuiHua(Deletetabelname, database, groupid, false, true, Addtime);
                        XmlHelper4.UpdateBreakRecord(LoginTableName, database, groupid, "1", Addtime, true);
                        if (leftnotice != null && !leftnotice.IsDisposed)
                            leftnotice.DeleteGroupItem(groupid);
                        // The prompt is set last, so an exception in any step above leaves it
                        // unshown.
                        ShowContent = "退群成功";
                    }
                    else
                    {
                        ShowContent = "退群失败";
                    }
                }
                else if (content.Contains("CreateGroup"))
                {

                    // CreateGroup key layout: request time in field 1. The new group's id, name
                    // and avatar come from the result params.
                    var strneirong = content.Split('|');
                    if (strneirong.Length > 1)
                    {
                        string datetime = strneirong[1];
                        lock (LockListSendTcpRequest)
                        {
                            var item = ListSendTcpRequest.Where(item => item.RequestTime == datetime).FirstOrDefault();
                            if (item != null)
                            {
                                int n = ListSendTcpRequest.IndexOf(item);
                                if (n > -1)
                                {
                                    ListSendTcpRequest[n].ShowContent = "";
                                }
                            }
                        }
                    }

                    string state = json["state"].ToString();

                    if (state == "0")
                    {
                        ShowContent = "建群成功";
                    }
                    else
                    {
                        ShowContent = "建群失败";
                    }
                    // The same state is tested again; the group is built and shown only on
                    // success.
                    if (state == "0")
                    {
                        json = JObject.Parse(json["params"].ToString());
                        string Piconid = json["avatar"].ToString();
                        string id = json["id"].ToString();
                        string name = json["name"].ToString();

                        // The current time text serves as the message id for both the list entry
                        // and the chat panel opened below.
                        string msgId = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        GroupInfo item = new GroupInfo(id, name);

                        // When MyGroupInfo is null the group is not recorded there, but it is
                        // still added to the list and opened.
                        if (MyGroupInfo != null)
                            MyGroupInfo.Add(item);

                        // nclick is the position of the messages button, so the left highlight
                        // moves to the messages tab even when another tab was active.
                        int nclick = panelleft.Controls.IndexOf(pictureBoxxiaoxi);
                        UpdateLeftButton(nclick);
                        UpDateCommonlyFrinend3(name, id, "", false, msgId, true, false, "", false, "", "", "");

                        // The rebuild clears and re-adds controls, so it is marshalled to the UI
                        // thread. The else branch repeats the same steps for a caller already on
                        // it; the two copies must stay in step.
                        if (this.InvokeRequired)
                            this.Invoke(new EventHandler(delegate
                            {
                                // Clearing Panel1 removes both the search panel and the list box,
                                // so both have to be added back. The Contains check keeps
                                // panelsearch from being added twice.
                                splitContainer1.Panel1.Controls.Clear();
                                LeftLoading.Active = false;
                                chatListBox1.Init();
                                InitCommonlyFriend(CommonlyFriend);
                                // Each hex pair is converted separately: b9, cd and cf give the
                                // colour (185, 205, 207) for a pressed item.
                                chatListBox1.ItemMouseDownColor = Color.FromArgb(Convert.ToInt32("b9", 16), Convert.ToInt32("cd", 16), Convert.ToInt32("cf", 16));

                                if (!splitContainer1.Panel1.Controls.Contains(panelsearch))
                                    splitContainer1.Panel1.Controls.Add(panelsearch);

                                InitPanelSearch();
                                panelsearch.Location = new Point(0, 0);

                                splitContainer1.Panel1.Controls.Add(chatListBox1);
                                // f7 is 247, so the list background is (247, 247, 247).
                                chatListBox1.BackColor = Color.FromArgb(Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16));
                                chatListBox1.Location = new Point(0, panelsearch.Height);
                                chatListBox1.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom);
                                // The list fills the height below the search panel. With Panel1
                                // 600 high and panelsearch 60 high, the list sits at y 60 and is
                                // 540 high; the anchors keep it sized when Panel1 is resized.
                                chatListBox1.Size = new Size(splitContainer1.Panel1.Width, splitContainer1.Panel1.Height - panelsearch.Height);

                                // The new group is selected so the highlighted entry matches the
                                // chat opened next.
                                chatListBox1.SetSelectedItem(id);

                                // Panel2 is emptied first so the chat panel becomes its only
                                // control; other branches read Panel2.Controls[0] and compare its
                                // Name.
                                splitContainer1.Panel2.Controls.Clear();

                                ((FriendChat)(RightPanelForm[PanelName.FriendChat])).Init(id, name, msgId, true, name, false, "", null, "", "", "", "");
                                splitContainer1.Panel2.Controls.Add(RightPanelForm[PanelName.FriendChat]);

                            }));
                        else
                        {
                            // Same steps as the marshalled delegate above, for a caller already on
                            // the UI thread.
                            splitContainer1.Panel1.Controls.Clear();
                            LeftLoading.Active = false;
                            chatListBox1.Init();
                            InitCommonlyFriend(CommonlyFriend);
                            chatListBox1.ItemMouseDownColor = Color.FromArgb(Convert.ToInt32("b9", 16), Convert.ToInt32("cd", 16), Convert.ToInt32("cf", 16));

                            if (!splitContainer1.Panel1.Controls.Contains(panelsearch))
                                splitContainer1.Panel1.Controls.Add(panelsearch);

                            InitPanelSearch();
                            panelsearch.Location = new Point(0, 0);

                            splitContainer1.Panel1.Controls.Add(chatListBox1);
                            chatListBox1.BackColor = Color.FromArgb(Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16));
                            chatListBox1.Location = new Point(0, panelsearch.Height);
                            chatListBox1.Anchor = (AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom);
                            chatListBox1.Size = new Size(splitContainer1.Panel1.Width, splitContainer1.Panel1.Height - panelsearch.Height);

                            chatListBox1.SetSelectedItem(id);

                            splitContainer1.Panel2.Controls.Clear();

                            ((FriendChat)(RightPanelForm[PanelName.FriendChat])).Init(id, name, msgId, true, name, false, "", null, "", "", "", "");
                            splitContainer1.Panel2.Controls.Add(RightPanelForm[PanelName.FriendChat]);
                        }

                        // The avatar is fetched in the background: a request of type
                        // UpdateFriendImage is queued on TcpTask. An empty avatar id skips this
                        // and the list keeps its current image.
                        if (!string.IsNullOrEmpty(Piconid))
                        {
                            QueryTcpPara pa = new QueryTcpPara(id, Piconid, name, QueryTcpParaType.UpdateFriendImage);
                            TcpTask.Enqueue(pa);
                        }
                    }
                }
                else if (content.Contains("SetGroupName"))
                {
                    string state = json["state"].ToString();

                    // SetGroupName key layout: field 1 group id, 2 request time. With fewer fields
                    // groupid stays empty, and no entry matches below.
                    var strneirong = content.Split('|');
                    string groupid = "";
                    if (strneirong.Length > 2)
                    {
                        string datetime = strneirong[2];
                        groupid = strneirong[1];
                        lock (LockListSendTcpRequest)
                        {
                            var item = ListSendTcpRequest.Where(item => item.RequestTime == datetime).FirstOrDefault();
                            if (item != null)
                            {
                                int n = ListSendTcpRequest.IndexOf(item);
                                if (n > -1)
                                {
                                    ListSendTcpRequest[n].ShowContent = "";
                                }
                            }
                        }
                    }

                    if (state == "0")
                    {
                        // The new name comes from the result params, not from the key.
                        json = JObject.Parse(json["params"].ToString());
                        string Name = json["name"].ToString();
                        ShowContent = "修改群名称成功";
                        // True for any key containing a pipe, including one that was too short to
                        // set groupid.
                        if (content.IndexOf("|") != -1)
                        {
                            var item = CommonlyFriend.Where(item1 => item1.id == groupid).FirstOrDefault();
                            if (item != null)
                            {
                                int n = CommonlyFriend.IndexOf(item);
                                CommonlyFriend[n].name = Name;
                                bool replace = false;
                                // GetUserImage returns the group's image or the default group
                                // resource, and sets `replace` when imageList1 should take the
                                // returned image.
                                System.Drawing.Image image = GetUserImage(groupid, solnotra.Properties.Resources.qun_mo_ren_38X38, ref replace);
                                if (replace)
                                {
                                    // Removing the old entry first leaves one image under the key,
                                    // so the lookup by key below returns the new one.
                                    if (imageList1.Images.ContainsKey(groupid))
                                    {
                                        imageList1.Images.RemoveByKey(groupid);
                                    }
                                    imageList1.Images.Add(groupid, image);
                                    image = imageList1.Images[groupid];
                                }
                                // item.id equals groupid here, so the list row for this group gets
                                // the new name and image.
                                UpdateSetGroupName(item.id, image, Name, true);
                            }
                            var item1 = MyGroupInfo.Where(item => item.groupId == groupid).FirstOrDefault();
                            if (item1 != null)
                            {
                                int n = MyGroupInfo.IndexOf(item1);
                                MyGroupInfo[n].groupName = Name;
                                // MyGroupInfo is changed only when the group is found there; the
                                // store update below runs either way.
                                MyGroupInfo[n].groupName = Name;
                            }

                            // The store keeps the group name through UpdateNickName, keyed by the
                            // group id.
                            XmlHelper4.UpdateNickName(GroupAndPersonInfoTabelName, database, groupid, Name);
                        }

                        // The group info window is updated only if it exists, is not disposed and
                        // is currently visible.
                        if (GroupInfo != null && !GroupInfo.IsDisposed && GroupInfo.Visible)
                        {
                            GroupInfo.SetGroupName(Name);
                        }
                    }
                    else
                    {
                        ShowContent = "修改群名称失败";
                    }
                }
                else if (content.Contains("AgreeAddFriend"))
                {

                    // AgreeAddFriend key layout: field 1 request time, 2 sender id, 3 add-friend
                    // message id. The time lookup needs four fields.
                    var strneirong = content.Split('|');
                    if (strneirong.Length > 3)
                    {
                        string datetime = strneirong[1];

                        lock (LockListSendTcpRequest)
                        {
                            var item = ListSendTcpRequest.Where(item => item.RequestTime == datetime).FirstOrDefault();
                            if (item != null)
                            {
                                int n = ListSendTcpRequest.IndexOf(item);
                                if (n > -1)
                                {
                                    ListSendTcpRequest[n].ShowContent = "";
                                }
                            }
                        }
                    }



                    string state = json["state"].ToString();


                    // Field 2 is read outside the length check; a key with fewer than three fields
                    // throws into the catch before any state handling.
                    string sender1 = strneirong[2];
                    // Both "0" and "9" mark the stored add-friend record and the notice entry as
                    // agreed. Each state then takes its own path below.
                    if (state == "0" || state == "9")
                    {
                        XmlHelper4.UpdateAddFriendStateRecord(LatestNews, database, "0", sender1, "已同意", strneirong[3]);

                        if (leftnotice != null && !leftnotice.IsDisposed)
                            leftnotice.UpdateAddFriendState(sender1, strneirong[3],"已同意");
                    }

                    // In state "9" the display name comes from NewFriendInfo; it stays empty when
                    // the sender is not found there.
                    if (state == "9")
                    {



                        ShowContent = "添加好友成功";

                        string neirong = "您已经添加对方为好友,现在可以开始聊天了";

                        string datetime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        string name = "";


                        var itemfind = NewFriendInfo.Where(item => item.memid == sender1).FirstOrDefault();
                        if (itemfind != null)
                        {
                            name = itemfind.Name;
                            int n = NewFriendInfo.IndexOf(itemfind);
                            // The request is marked as added; the new-friend panel is refreshed
                            // only while the address-book tab shows section "3".
                            NewFriendInfo[n].state = NewFriendStatus.已添加;

                            if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxtongxunlu))
                            {
                                var itemss = chatListBox1.GetSelectedItem();
                                if (!string.IsNullOrEmpty(itemss))
                                {
                                    if (itemss == "3")
                                    {
                                        UpdateUIRightTongXunLu(PanelName.NewFriend);
                                    }
                                }
                            }
                        }
                        // Clearing addfriendmsgid on the sender's list entry detaches it from the
                        // pending add-friend message.
                        var item = CommonlyFriend.Where(item => item.id == sender1).FirstOrDefault();
                        if (item != null)
                        {
                            int n = CommonlyFriend.IndexOf(item);
                            CommonlyFriend[n].addfriendmsgid = "";
                        }
                        if (leftnotice != null && !leftnotice.IsDisposed)
                        {
                            leftnotice.UpdateAddFriendState(sender1, strneirong[3], "已同意");
                        }


                        // The selection is read before the list is updated, so it can be restored
                        // afterwards.
                        var memid = chatListBox1.GetSelectedItem();
                        if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi))
                        {
                            // If the sender's chat is selected, the open chat panel is told
                            // directly; otherwise the sender gets an unread marker and the left
                            // buttons are redrawn.
                            if (!string.IsNullOrEmpty(memid) && memid == sender1)
                            {
                                ((FriendChat)((RightPanelForm[PanelName.FriendChat]))).AddFriendSuccess(sender1);
                            }
                            else
                            {
                                UpdateWeiDuFriendList(sender1, false);
                                UpdateLeftButton(SelectedIndex);
                            }
                            // The special flag is "1" when ListConcerd holds an entry with this
                            // member id. Entries kept by phone alone do not count.
                            string special = "0";
                            if (ListConcerd != null && ListConcerd.Where(concerd => concerd.memId == sender1).FirstOrDefault() != null)
                            {
                                special = "1";
                            }
                            UpDateCommonlyFrinend(name, sender1, neirong, false, datetime, false, false, "", special);
                            // The saved selection is put back whenever it differs from the sender,
                            // so the list update does not move the user's current choice.
                            if (memid != sender1)
                            {
                                if (this.InvokeRequired)
                                    this.Invoke(new EventHandler(delegate
                                    {
                                        chatListBox1.SetSelectedItem(memid);
                                    }));
                                else
                                    chatListBox1.SetSelectedItem(memid);
                            }
                        }
                        else
                        {
                            // Off the messages tab the sender is marked unread and the list data
                            // is updated through the variant that takes the longer argument list.
                            UpdateWeiDuFriendList(sender1, false);
                            UpdateLeftButton(SelectedIndex);
                            UpDateCommonlyFrinend3(name, sender1, neirong, false, datetime, false, false, "", false, "", "", "");
                        }

                        // After the list is updated, the sender joins the friend list and the
                        // store records the new friend with the same time and text.
                        AddFriendToMyFriend(name, sender1);

                        XmlHelper4.AgreeAddFriend(GroupAndPersonInfoTabelName, database, sender1, name, datetime, neirong);

                    }
                    else if (state == "0")
                    {
                        ShowContent = "添加好友成功";

                        // In state "0" the details are nested three levels deep: params, then
                        // model, then field2Value, and each holds JSON as text. The sender id read
                        // here replaces the one taken from the key.
                        json = JObject.Parse(json["params"].ToString());
                        string model = json["model"].ToString();
                        json = JObject.Parse(model);
                        model = json["field2Value"].ToString();
                        json = JObject.Parse(model);
                        string note = json["note"].ToString();
                        sender1 = json["sender"].ToString();
                        string datetime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        string name = json["name"].ToString();
                        string neirong = "您已经添加对方为好友,现在可以开始聊天了";

                        // A non-empty note takes precedence over the name. With name "A" and note
                        // "B" the entry is shown as "B".
                        if (!string.IsNullOrEmpty(note))
                        {
                            name = note;
                        }


                        var itemfind = NewFriendInfo.Where(item => item.memid == sender1).FirstOrDefault();
                        if (itemfind != null)
                        {
                            int n = NewFriendInfo.IndexOf(itemfind);
                            NewFriendInfo[n].state = NewFriendStatus.已添加;

                            if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxtongxunlu))
                            {
                                var itemss = chatListBox1.GetSelectedItem();
                                if (!string.IsNullOrEmpty(itemss))
                                {
                                    if (itemss == "3")
                                    {
                                        UpdateUIRightTongXunLu(PanelName.NewFriend);
                                    }
                                }
                            }
                        }

                        var item = CommonlyFriend.Where(item => item.id == sender1).FirstOrDefault();
                        if (item != null)
                        {
                            int n = CommonlyFriend.IndexOf(item);
                            CommonlyFriend[n].addfriendmsgid = "";
                            if (leftnotice != null && !leftnotice.IsDisposed)
                            {
                                leftnotice.UpdateAddFriendState(sender1, item.addfriendmsgid, "已同意");
                            }
                        }


                        if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi))
                        {
                            var memid = chatListBox1.GetSelectedItem();
                            if (!string.IsNullOrEmpty(memid) && memid == sender1)
                            {
                                // Reading Panel2.Controls[0] can throw when the panel is empty.
                                // The inner catch logs it under its own tag, so the list update
                                // below still runs.
                                try
                                {

                                    if (splitContainer1.Panel2.Controls[0].Name == "好友聊天窗口" && memid == sender1)
                                    {
                                        ((FriendChat)((RightPanelForm[PanelName.FriendChat]))).AddFriendSuccess(sender1);
                                    }
                                }
                                catch (Exception exp)
                                {
                                    if (LogErrorWrite)
                                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   AgreeAddFriendSub:" + exp.Message);
                                }
                            }
                            else
                            {
                                UpdateWeiDuFriendList(sender1, false);
                                UpdateLeftButton(SelectedIndex);
                            }

                            string special = "0";
                            if (ListConcerd != null && ListConcerd.Where(concerd => concerd.memId == sender1).FirstOrDefault() != null)
                            {
                                special = "1";
                            }
                            UpDateCommonlyFrinend(name, sender1, neirong, false, datetime, false, false, "", special);
                            if (memid != sender1)
                            {
                                if (this.InvokeRequired)
                                    this.Invoke(new EventHandler(delegate
                                    {
                                        chatListBox1.SetSelectedItem(memid);
                                    }));
                                else
                                    chatListBox1.SetSelectedItem(memid);
                            }

                        }
                        else
                        {
                            UpdateWeiDuFriendList(sender1, false);
                            UpdateLeftButton(SelectedIndex);
                            UpDateCommonlyFrinend3(name, sender1, neirong, false, datetime, false, false, "", false, "", "", "");
                        }

                        AddFriendToMyFriend(name, sender1);

                        XmlHelper4.AgreeAddFriend(GroupAndPersonInfoTabelName, database, sender1, name, datetime, neirong);

                    }
                    else
                    {
                        // For other states the server's "info" text is shown. When it equals the
                        // already-friends text and the chat window is open on the messages tab,
                        // the chat panel is still told about the sender from key field 2.
                        ShowContent = json["info"].ToString();

                        if (ShowContent == "你们已经是好友")
                        {
                            if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi) && splitContainer1.Panel2.Controls[0].Name == "好友聊天窗口")
                            {
                                ((FriendChat)((RightPanelForm[PanelName.FriendChat]))).AddFriendSuccess(sender1);
                            }
                        }
                    }

                }
                else if (content.Contains("DeleteFriend"))
                {

                    // DeleteFriend key layout: request time in field 1. The removed friend's id
                    // comes from the nested result params.
                    var strneirong = content.Split('|');
                    if (strneirong.Length > 1)
                    {
                        string datetime = strneirong[1];
                        lock (LockListSendTcpRequest)
                        {
                            var item = ListSendTcpRequest.Where(item => item.RequestTime == datetime).FirstOrDefault();
                            if (item != null)
                            {
                                int n = ListSendTcpRequest.IndexOf(item);
                                if (n > -1)
                                {
                                    ListSendTcpRequest[n].ShowContent = "";
                                }
                            }
                        }
                    }


                    if (json["state"].ToString() == "0")
                    {
                        ShowContent = "删除好友成功";

                        // Same three-level nesting as AgreeAddFriend: params, model, field2Value,
                        // each parsed from text.
                        json = JObject.Parse(json["params"].ToString());
                        json = JObject.Parse(json["model"].ToString());
                        json = JObject.Parse(json["field2Value"].ToString());
                        string recver = json["recver"].ToString();

                        MyFriendInfo myFriend = null;
                        // The store is cleared first, then the in-memory lists. MyFriend is
                        // changed under LockMyFriend.
                        XmlHelper4.DeleteMyFriend(GroupAndPersonInfoTabelName, database, recver);
                        XmlHelper4.DeleteRecordToPerson(persontabelname, recver, database);
                        myFriend = MyFriend.Where(item1 => item1.memId == recver).FirstOrDefault();
                        if (myFriend != null)
                        {
                            lock (LockMyFriend)
                            {
                                MyFriend.Remove(myFriend);
                            }
                        }

                        // The loop removes every NewFriendInfo entry for this friend, searching
                        // again after each removal.
                        var item1 = NewFriendInfo.Where(item => item.memid == recver).FirstOrDefault();
                        while (item1 != null)
                        {
                            NewFriendInfo.Remove(item1);
                            item1 = NewFriendInfo.Where(item => item.memid == recver).FirstOrDefault();
                        }

                        var item = CommonlyFriend.Where(item1 => item1.id == recver).FirstOrDefault();
                        if (item != null)
                        {
                            CommonlyFriend.Remove(item);
                        }

                        UpdateWeiDuFriendList(recver, true);
                        UpdateLeftButton(SelectedIndex);

                        // On the messages tab the list is rebuilt, the right panel is switched to
                        // the logo panel, and any unread marker for the friend is dropped.
                        if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi))
                        {
                            InitCommonlyFriend(CommonlyFriend);
                            var panel = RightPanelForm[PanelName.CompanyLogo];
                            UpdateRightPanel(false, panel);
                            if (NewFriendWeiDu != null && NewFriendWeiDu.Contains(recver))
                            {
                                NewFriendWeiDu.Remove(recver);
                            }
                        }
                        if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxtongxunlu))
                        {
                            var itemss = chatListBox1.GetSelectedItem();
                            if (!string.IsNullOrEmpty(itemss))
                            {
                                if (itemss == "3")
                                {
                                    if (NewFriendInfo != null && NewFriendInfo.Count > 0)
                                    {
                                        // OrderByDescending builds a new list, newest addtime
                                        // first, and it replaces NewFriendInfo before the panel is
                                        // redrawn.
                                        NewFriendInfo = NewFriendInfo.OrderByDescending(item14 => item14.addtime).ToList();
                                    }
                                    UpdateUIRightTongXunLu(PanelName.NewFriend);
                                    // Viewing the new-friend section clears every new-friend
                                    // unread marker, not just the deleted friend's.
                                    this.NewFriendWeiDu.Clear();

                                }
                                if (itemss != null && itemss == "0")
                                {
                                    UpdateUIRightTongXunLu(PanelName.MyFriend);
                                    if (this.NewFriendWeiDu.Contains(recver))
                                    {
                                        this.NewFriendWeiDu.Remove(recver);
                                        // Once the last marker is gone, the address-book list is
                                        // re-initialised and the tab icon returns to its plain
                                        // image.
                                        if (this.NewFriendWeiDu.Count == 0)
                                        {
                                            InitTongXunLu(itemss);
                                            pictureBoxtongxunlu.Image = solnotra.Properties.Resources.tong_xun_lu_3;
                                        }
                                    }
                                }
                            }
                        }
                        // The notice window drops the friend's item only if it is still open.
                        if (leftnotice != null && !leftnotice.IsDisposed)
                            leftnotice.DeleteFriendItem(recver);
                    }
                    else
                    {
                        ShowContent = "删除好友失败";
                    }
                }
                else if (content.Contains("AddFriend"))
                {

                    // AddFriend is tested last because "AgreeAddFriend" also contains "AddFriend";
                    // testing it earlier would route agree results here. Its request time is in
                    // field 1.
                    var strneirong = content.Split('|');
                    if (strneirong.Length > 1)
                    {
                        string datetime = strneirong[1];
                        lock (LockListSendTcpRequest)
                        {
                            var item = ListSendTcpRequest.Where(item => item.RequestTime == datetime).FirstOrDefault();
                            if (item != null)
                            {
                                int n = ListSendTcpRequest.IndexOf(item);
                                if (n > -1)
                                {
                                    ListSendTcpRequest[n].ShowContent = "";
                                }
                            }
                        }
                    }




                    // The "info" text is shown for every state; a missing key throws into the
                    // catch.
                    ShowContent = json["info"].ToString();

                }

                // The prompt is shown once, after all branch work has finished.
                if (!string.IsNullOrEmpty(ShowContent))
                {
                    ShowTiShiContent(ShowContent, true);
                }

            }
            catch (Exception exp)
            {
                // Exceptions are swallowed after an optional log line tagged with the time and
                // "FriendManage". Any prompt already set is not shown.
                if (LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   FriendManage:" + exp.Message);
            }
        }

    }


}
