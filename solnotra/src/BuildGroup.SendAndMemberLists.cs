/*
 * Hosts the send button's handler and the list and state screens of the BuildGroup member picker.
 * On mouse-up the selected IDs and names are joined into '|'-separated strings on one
 * ClickMoreItemEventArgs, and the ClickSend event is raised with it. Which request type and fields
 * are filled depends on State. ShowMyFriendInfo and ShowMyConcerd rebuild chatListBox1 from the
 * cached MyFriendInfoList or listconcerd11, or start an async Query.QueryResult call that ends in
 * CallBackQuery. ShowLoading and ShowGetFailed swap which of the shared controls (label1,
 * pictureBox1, pathExpandControl1, chatListBox1, Loading) is on the form, so each screen shows one
 * state at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using CCWin;
using CCWin.SkinControl;
using CCWin.SkinClass;
using System.Runtime.Serialization.Json;
using System.Data.SQLite;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Drawing.Drawing2D;
using System.Net.NetworkInformation;
using System.Web;


using static solnotra.About;



using _CUSTOM_CONTROLS;
using _ChatListBox = _CUSTOM_CONTROLS._ChatListBox;

using solnotra.CustomControl;

using OMCS.Packets;


using _ChatPanel;

namespace solnotra
{
    public partial class BuildGroup : SkinMain
    {
        /// <summary>
        /// Releasing the send panel builds one request from FinalSelectID, FinalSelectName and
        /// HaveSelected, raises ClickSend, then hides the form. With no ClickSend subscriber,
        /// nothing is sent and the form is simply hidden. Any exception is swallowed by the empty
        /// catch, and because it skips this.Hide() the form stays open. A FinalSelectName lookup
        /// for an ID it lacks would throw in exactly this way.
        /// </summary>
        private void panelsend_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                // Restores the normal panel image first, so the button's look is reset even when a
                // later check returns early or throws.
                this.panelsend.BackgroundImage = global::solnotra.Properties.Resources.fa_song_ti_jiao_1;
                Dictionary<string, List<string>> SubCompanyEnter = new Dictionary<string, List<string>>();
                if (this.ClickSend != null)
                {
                    if (this.FinalSelectID.Count > 0)
                    {
                        // Acts as the default request. When State has no matching branch below
                        // (for example State 2 with a non-empty selection), ClickSend is raised
                        // with CreateGroupChat and an empty submitcontent.
                        ClickMoreItemEventArgs _Args = new ClickMoreItemEventArgs(ClickMoreType.CreateGroupChat, "");
                        // Joins every selected ID in selection order. For example, ["a","b","c"]
                        // becomes "a|b|c". The string goes into submitcontent, and the group is
                        // identified through memid.
                        if (this.State == 1)
                        {
                            string EnterString = FinalSelectID[0];
                            string MemberId = FinalSelectID[0];
                            string Contacts = FinalSelectName[MemberId];

                            for (int j = 1; j < FinalSelectID.Count; j++)
                            {
                                EnterString = EnterString + "|" + FinalSelectID[j];
                            }

                            _Args.submitcontent = EnterString;
                            _Args.ClickType = ClickMoreType.AddNewMemberToGroupRequest;

                            _Args.memid = this.Groupid;
                        }
                        // Splits the selection in two. An ID equal to a groupid in ListGroupInfo1
                        // goes to the company fields, and every other ID goes to the robot fields.
                        // Each side keeps its own '|'-joined ID and name lists in matching order.
                        if (this.State == 4 || this.State == 5)
                        {
                            string GainMemberID = "";
                            string MemberId = "";
                            string EnterRobotName = "";
                            string EnterCompanyid = "";
                            string EnterCompanyname = "";


                            for (int i = 0; i < FinalSelectID.Count; i++)
                            {
                                if (ListGroupInfo1.Where(item => item.groupid == FinalSelectID[i]).FirstOrDefault() != null)
                                {
                                    // An empty accumulator marks the first entry on this side, so
                                    // no leading '|' is written. For example, selecting
                                    // ["g1","u1","u2"] with only g1 a known group gives companyid
                                    // "g1" and robotid "u1|u2", with names joined the same way.
                                    if (!string.IsNullOrEmpty(EnterCompanyid))
                                    {
                                        EnterCompanyid = EnterCompanyid + "|" + FinalSelectID[i];

                                        MemberId = FinalSelectID[i];
                                        EnterCompanyname = EnterCompanyname + "|" + FinalSelectName[MemberId];
                                    }
                                    else
                                    {
                                        EnterCompanyid = FinalSelectID[i];

                                        MemberId = FinalSelectID[i];
                                        EnterCompanyname = FinalSelectName[MemberId];
                                    }
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(GainMemberID))
                                    {
                                        GainMemberID = GainMemberID + "|" + FinalSelectID[i];

                                        MemberId = FinalSelectID[i];
                                        EnterRobotName = EnterRobotName + "|" + FinalSelectName[MemberId];
                                    }
                                    else
                                    {
                                        GainMemberID = FinalSelectID[i];

                                        MemberId = FinalSelectID[i];
                                        EnterRobotName = FinalSelectName[MemberId];
                                    }
                                }
                            }
                            // State 4 sends SendBussinessCardRequest and State 5 overrides it with
                            // SendCompanyCardRequest. The remaining fields are filled identically
                            // for both, from the form's card fields (CardMemberid, CardNickName,
                            // SendCardPhone, avatr).
                            _Args.ClickType = ClickMoreType.SendBussinessCardRequest;
                            if (this.State == 5)
                            {
                                _Args.ClickType = ClickMoreType.SendCompanyCardRequest;
                            }
                            _Args.memid = this.CardMemberid;
                            _Args.url = this.CardNickName;
                            _Args.robotid = GainMemberID;
                            _Args.robotname = EnterRobotName;
                            _Args.companyid = EnterCompanyid;
                            _Args.companyname = EnterCompanyname;
                            _Args.notename = this.SendCardPhone;
                            _Args.time = this.avatr;
                        }
                        // Builds the same '|'-joined string of selected IDs as State 1, then
                        // appends every HaveSelected entry. For example, selected ["a","b"] with
                        // HaveSelected ["x"] gives "a|b|x".
                        if (this.State == 3)
                        {
                            if (FinalSelectID.Count < 1)
                            {
                                ShowTiShiKuang("建群人数不能少于3人");
                                return;
                            }

                            string EnterString = FinalSelectID[0];
                            string MemberId = FinalSelectID[0];
                            string Contacts = FinalSelectName[MemberId];

                            for (int j = 1; j < FinalSelectID.Count; j++)
                            {
                                EnterString = EnterString + "|" + FinalSelectID[j];
                            }

                            _Args.submitcontent = EnterString;

                            // EnterString is empty only when the first selected ID is itself an
                            // empty string. In that case the HaveSelected entries are joined on
                            // their own, without a leading separator.
                            if (!string.IsNullOrEmpty(EnterString))
                            {
                                for (int i = 0; i < HaveSelected.Count; i++)
                                {
                                    _Args.submitcontent = _Args.submitcontent + "|" + HaveSelected[i];
                                }
                            }
                            else
                            {
                                for (int i = 0; i < HaveSelected.Count; i++)
                                {
                                    if (i == 0)
                                    {
                                        _Args.submitcontent = HaveSelected[i];
                                    }
                                    else
                                    {
                                        _Args.submitcontent = _Args.submitcontent + "|" + HaveSelected[i];
                                    }
                                }

                            }
                        }
                        // State 0 needs at least two selected IDs before it joins them into
                        // submitcontent. With fewer, it shows the prompt and returns without
                        // raising ClickSend or hiding the form.
                        if (this.State == 0)
                        {
                            if (FinalSelectID.Count < 2)
                            {
                                ShowTiShiKuang("建群人数不能少于3人");
                                return;
                            }

                            string EnterString = FinalSelectID[0];
                            string MemberId = FinalSelectID[0];
                            string Contacts = FinalSelectName[MemberId];

                            for (int j = 1; j < FinalSelectID.Count; j++)
                            {
                                EnterString = EnterString + "|" + FinalSelectID[j];
                            }

                            _Args.submitcontent = EnterString;
                        }
                        // Raised synchronously on the calling thread with the args filled by
                        // whichever State branch matched above.
                        this.ClickSend(this, _Args);
                    }
                    else
                    {
                        // With an empty selection, each known State shows its own prompt and
                        // returns, so the form stays open. States 0 and 3 share one message, and
                        // states 1, 4 and 5 share another. Any other State value falls through to
                        // Hide.
                        if (this.State == 0)
                        {
                            ShowTiShiKuang("建群人数不能少于3人");
                            return;
                        }
                        if (this.State == 3)
                        {
                            ShowTiShiKuang("建群人数不能少于3人");
                            return;
                        }
                        if (this.State == 1)
                        {
                            ShowTiShiKuang("选择的人员列表不能为空");
                            return;
                        }
                        if (this.State == 4 || this.State == 5)
                        {
                            ShowTiShiKuang("选择的人员列表不能为空");
                            return;
                        }
                        if (this.State == 2)
                        {
                            ShowTiShiKuang("转让的成员列表不能为空");
                            return;
                        }
                    }
                }
                this.Hide();
            }
            catch
            {

            }
        }
        
        #region 显示各种状态 
        /// <summary>
        /// Switches the form to its loading look. It removes the label, picture, path control and
        /// list if present, then adds Loading and starts its animation.
        /// </summary>
        private void ShowLoading()
        {
            if (this.Controls.Contains(this.label1))
            {
                this.Controls.Remove(this.label1);
            }
            if (this.Controls.Contains(pictureBox1))
            {
                this.Controls.Remove(this.pictureBox1);
            }
            if (this.Controls.Contains(this.pathExpandControl1))
            {
                this.Controls.Remove(this.pathExpandControl1);
            }
            if (this.Controls.Contains(this.chatListBox1))
            {
                this.Controls.Remove(this.chatListBox1);
            }
            if (!this.Controls.Contains(Loading))
            {
                this.Controls.Add(Loading);
            }
            Loading.Active = true;
            // Centres Loading horizontally in the 334-pixel column that starts at x=13. It is
            // centred vertically in the band from y=115 down to 52 pixels above the bottom. For
            // example, a 34×34 Loading on a 600-high form lands at x = 13 + 150 = 163 and y = 115
            // + (600 − 115 − 52 − 34) / 2 = 115 + 199 = 314.
            this.Loading.Location = new System.Drawing.Point(13 + (334 - this.Loading.Width) / 2, 115 + (this.Height - 115 - 52 - Loading.Height) / 2);
        }
        
        /// <summary>
        /// Replaces the list area with the "failed to get list" picture and stops the loading
        /// animation. Both branches do the same work, and the first only marshals it onto the UI
        /// thread with Invoke when called from another thread.
        /// </summary>
        private void ShowGetFailed()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    if (this.Controls.Contains(this.label1))
                    {
                        this.Controls.Remove(this.label1);
                    }
                    if (this.Controls.Contains(this.pathExpandControl1))
                    {
                        this.Controls.Remove(this.pathExpandControl1);
                    }
                    if (this.Controls.Contains(this.chatListBox1))
                    {
                        this.Controls.Remove(this.chatListBox1);
                    }
                    if (this.Controls.Contains(Loading))
                    {
                        this.Controls.Remove(Loading);
                    }
                    this.Loading.Active = false;
                    // The picture is sized before its location is computed because the centring
                    // formula reads its Width and Height. At 98×110 on a 600-high form it sits at
                    // x = 13 + 118 = 131 and y = 115 + 323 / 2 = 276, using integer division.
                    this.pictureBox1.Size = new Size(98, 110);
                    this.pictureBox1.Image = global::solnotra.Properties.Resources.huo_qu_lie_biao_shi_bai;
                    pictureBox1.Location = new System.Drawing.Point(13 + (334 - pictureBox1.Width) / 2, 115 + (this.Height - pictureBox1.Height - 52 - 115) / 2);
                    if (!this.Controls.Contains(pictureBox1))
                    {
                        // Added only if absent, so repeated failure calls never put pictureBox1 on
                        // the form twice.
                        this.Controls.Add(pictureBox1);
                    }
                }));
            }
            else
            {
                if (this.Controls.Contains(this.label1))
                {
                    this.Controls.Remove(this.label1);
                }
                if (this.Controls.Contains(this.pathExpandControl1))
                {
                    this.Controls.Remove(this.pathExpandControl1);
                }
                if (this.Controls.Contains(this.chatListBox1))
                {
                    this.Controls.Remove(this.chatListBox1);
                }
                if (this.Controls.Contains(Loading))
                {
                    this.Controls.Remove(Loading);
                }
                // Mirrors the marshalled branch above for calls already on the UI thread.
                this.Loading.Active = false;
                this.pictureBox1.Size = new Size(98, 110);
                this.pictureBox1.Image = global::solnotra.Properties.Resources.huo_qu_lie_biao_shi_bai;
                pictureBox1.Location = new System.Drawing.Point(13 + (334 - pictureBox1.Width) / 2, 115 + (this.Height - pictureBox1.Height - 52 - 115) / 2);
                if (!this.Controls.Contains(pictureBox1))
                {
                    this.Controls.Add(pictureBox1);
                }
            }
        }
        #endregion

        #region 成员属性UI界面
        /// <summary>
        /// Shows the friend list for picking. When GetMyFriendFlag is 2, chatListBox1 is rebuilt
        /// from MyFriendInfoList right away. Otherwise a GetMyFriend query is started and the
        /// loading screen is shown. Any exception is logged with the time only when
        /// Func.LogErrorWrite is set, and is otherwise dropped.
        /// </summary>
        private void ShowMyFriendInfo()
        {
            try
            {
                // The item lookups are emptied before either path. The friend loop then adds only
                // entries not already in HaveSelected, so after a rebuild they hold exactly the
                // selectable rows. The image list is cleared so avatars from an earlier list do
                // not build up.
                CurrentItemId.Clear();
                CurrentItemName.Clear();
                imageList1.Images.Clear();
                if (InvokeRequired)
                {
                    Invoke(new EventHandler(delegate
                    {
                        // Only the value 2 takes the build-from-cache path. Any other flag value
                        // starts a new query.
                        if (GetMyFriendFlag == 2)
                        {
                            // Every state control, the list included, is taken off the form first.
                            // The list is added back only if at least one row is built, so an
                            // empty result leaves just the no-result screen.
                            if (this.Controls.Contains(this.label1))
                            {
                                this.Controls.Remove(this.label1);
                            }
                            if (this.Controls.Contains(this.pictureBox1))
                            {
                                this.Controls.Remove(this.pictureBox1);
                            }
                            if (this.Controls.Contains(Loading))
                            {
                                this.Controls.Remove(Loading);
                            }
                            if (this.Controls.Contains(this.pathExpandControl1))
                            {
                                this.Controls.Remove(this.pathExpandControl1);
                            }
                            if (this.Controls.Contains(this.chatListBox1))
                            {
                                this.Controls.Remove(this.chatListBox1);
                            }

                            // Init is called after clearing so the list starts fresh before the
                            // rows are added.
                            this.chatListBox1.Items.Clear();
                            this.chatListBox1.Init();
                            int k = 0;

                            // The first row is a "全选" entry with an empty ID and no avatar. It is
                            // not counted in k, so a list with only this row counts as empty.
                            _ChatListBox.ChatListItem itemx = new _ChatListBox.ChatListItem("全选", null, global::solnotra.Properties.Resources.dan_xuan_kuang_1, _ChatListBox.ListItemState.支持双击 | _ChatListBox.ListItemState.本组成员 | _ChatListBox.ListItemState.已选中, "", 1, false);
                            chatListBox1.Items.Add(itemx);

                            for (int i = 0; i < MyFriendInfoList.Count; i++)
                            {
                                // A non-empty note takes the place of the nickname as the shown
                                // name. CurrentItemName below still stores NickName.
                                string name = MyFriendInfoList[i].NickName;
                                if (!string.IsNullOrEmpty(MyFriendInfoList[i].note))
                                {
                                    name = MyFriendInfoList[i].note;
                                }
                                #region 获取图片
                                // GetUserImage returns the default avatar unless it reports
                                // through isdownload that it loaded the user's own image. Only
                                // then is the image stored in imageList1 under memId, after
                                // removing any older entry with that key, and read back from the
                                // list for the row.
                                bool isdownload = false;
                                Image img = Func.GetUserImage(MyFriendInfoList[i].memId, global::solnotra.Properties.Resources.tou_xiang_te_xiao, ref isdownload);
                                if (isdownload)
                                {
                                    if (imageList1.Images.ContainsKey(MyFriendInfoList[i].memId))
                                    {
                                        imageList1.Images.RemoveByKey(MyFriendInfoList[i].memId);
                                    }
                                    imageList1.Images.Add(MyFriendInfoList[i].memId, img);
                                    img = imageList1.Images[MyFriendInfoList[i].memId];

                                }
                                #endregion####
                                itemx = new _ChatListBox.ChatListItem(name, img, global::solnotra.Properties.Resources.dan_xuan_kuang_1, _ChatListBox.ListItemState.支持双击 | _ChatListBox.ListItemState.本组成员 | _ChatListBox.ListItemState.已选中, MyFriendInfoList[i].memId, 1, false);
                                // Members already in HaveSelected get Selectedstate 7 and the
                                // matching checkbox image, and are left out of CurrentItemName and
                                // CurrentItemId.
                                if (HaveSelected.Contains(MyFriendInfoList[i].memId))
                                {
                                    itemx.Selectedstate = 7;
                                    itemx.ImageClick = global::solnotra.Properties.Resources.dan_xuan_kuang_7;
                                }
                                else
                                {
                                    // A friend in FinalSelectID starts at state 4. It drops to
                                    // state 7 when selectedListBox1 holds at least one item and
                                    // this memId is not among them. An empty or null result from
                                    // GetAllItem leaves it at 4.
                                    if (FinalSelectID.Contains(MyFriendInfoList[i].memId))
                                    {
                                        itemx.Selectedstate = 4;
                                        itemx.ImageClick = global::solnotra.Properties.Resources.dan_xuan_kuang_4;

                                        List<string> AllSelect1 = new List<string>();
                                        selectedListBox1.GetAllItem(ref AllSelect1);
                                        if (AllSelect1 != null && AllSelect1.Count > 0)
                                        {
                                            if (!AllSelect1.Contains(MyFriendInfoList[i].memId))
                                            {
                                                itemx.Selectedstate = 7;
                                                itemx.ImageClick = global::solnotra.Properties.Resources.dan_xuan_kuang_7;
                                            }
                                        }
                                    }
                                    // The ContainsKey checks keep a duplicate memId in
                                    // MyFriendInfoList from throwing on Dictionary.Add. The first
                                    // occurrence's values win, and CurrentItemId starts every
                                    // entry at false.
                                    if (!CurrentItemName.ContainsKey(MyFriendInfoList[i].memId))
                                    {
                                        CurrentItemName.Add(MyFriendInfoList[i].memId, MyFriendInfoList[i].NickName);
                                    }
                                    if (!CurrentItemId.ContainsKey(MyFriendInfoList[i].memId))
                                    {
                                        CurrentItemId.Add(MyFriendInfoList[i].memId, false);
                                    }
                                }
                                chatListBox1.Items.Add(itemx);
                                k++;
                            }
                            // With no friend rows, the no-result state is shown through UpdateUI
                            // with the "暂无好友信息" message, and the method returns without adding
                            // chatListBox1 back.
                            if (k == 0)
                            {
                                UpdateUI(ShowUIState.ShowNoResult, null, null, "", "", "", "暂无好友信息");
                                imageList1.Images.Clear();
                                return;
                            }

                            this.Controls.Add(chatListBox1);
                            // The list fills the 334-wide column from y=108 down to 52 pixels
                            // above the bottom. For example, a 600-high form gives a 334×440 list
                            // at (13,108).
                            chatListBox1.Size = new System.Drawing.Size(334, this.Height - 108 - 52);
                            this.chatListBox1.Location = new System.Drawing.Point(13, 108);

                            imageList1.Images.Clear();
                            return;
                        }
                        // The GetMyFriend query runs asynchronously through the delegate's
                        // BeginInvoke, receiving the form's cached lists by ref, and CallBackQuery
                        // is called on completion with task as the async state. In this marshalled
                        // branch the query is started before ShowLoading runs, while the direct
                        // branch below shows loading first.
                        TaskData task = new TaskData(QueryType.GetMyFriend, ClickType.ShowDetail, "", null, null, null);
                        QueryHandler t = new QueryHandler(Query.QueryResult);
                        AsyncCallback cb = new AsyncCallback(CallBackQuery);
                        t.BeginInvoke(ref task, ref CompanyConcerdInfo, ref ExternalContactInfo, ref infolist, ref AllMemidInDepartment, ref MyFriendInfoList, ref listconcerd11, ref ListGroupInfo1, cb, task);
                        ShowLoading();

                    }));

                }
                else
                {
                    // Same cache-or-query logic as the marshalled branch, run directly because the
                    // caller is already on the UI thread.
                    if (GetMyFriendFlag == 2)
                    {
                        if (this.Controls.Contains(this.label1))
                        {
                            this.Controls.Remove(this.label1);
                        }
                        if (this.Controls.Contains(this.pictureBox1))
                        {
                            this.Controls.Remove(this.pictureBox1);
                        }
                        if (this.Controls.Contains(Loading))
                        {
                            this.Controls.Remove(Loading);
                        }
                        if (this.Controls.Contains(this.pathExpandControl1))
                        {
                            this.Controls.Remove(this.pathExpandControl1);
                        }
                        if (this.Controls.Contains(this.chatListBox1))
                        {
                            this.Controls.Remove(this.chatListBox1);
                        }

                        this.chatListBox1.Items.Clear();
                        this.chatListBox1.Init();
                        int k = 0;

                        // As above, the unnumbered select-all row comes first and is excluded from
                        // k.
                        _ChatListBox.ChatListItem itemx = new _ChatListBox.ChatListItem("全选", null, global::solnotra.Properties.Resources.dan_xuan_kuang_1, _ChatListBox.ListItemState.支持双击 | _ChatListBox.ListItemState.本组成员 | _ChatListBox.ListItemState.已选中, "", 1, false);
                        chatListBox1.Items.Add(itemx);

                        for (int i = 0; i < MyFriendInfoList.Count; i++)
                        {
                            string name = MyFriendInfoList[i].NickName;
                            if (!string.IsNullOrEmpty(MyFriendInfoList[i].note))
                            {
                                name = MyFriendInfoList[i].note;
                            }
                            #region 获取图片
                            bool isdownload = false;
                            // Only images GetUserImage reports as loaded are routed through
                            // imageList1 under the memId key. The fallback avatar is used
                            // directly.
                            Image img = Func.GetUserImage(MyFriendInfoList[i].memId, global::solnotra.Properties.Resources.tou_xiang_te_xiao, ref isdownload);
                            if (isdownload)
                            {
                                if (imageList1.Images.ContainsKey(MyFriendInfoList[i].memId))
                                {
                                    imageList1.Images.RemoveByKey(MyFriendInfoList[i].memId);
                                }
                                imageList1.Images.Add(MyFriendInfoList[i].memId, img);
                                img = imageList1.Images[MyFriendInfoList[i].memId];

                            }
                            #endregion####
                            itemx = new _ChatListBox.ChatListItem(name, img, global::solnotra.Properties.Resources.dan_xuan_kuang_1, _ChatListBox.ListItemState.支持双击 | _ChatListBox.ListItemState.本组成员 | _ChatListBox.ListItemState.已选中, MyFriendInfoList[i].memId, 1, false);
                            if (HaveSelected.Contains(MyFriendInfoList[i].memId))
                            {
                                itemx.Selectedstate = 7;
                                itemx.ImageClick = global::solnotra.Properties.Resources.dan_xuan_kuang_7;
                            }
                            else
                            {
                                // Same 4-or-7 rule as the marshalled branch. A FinalSelectID
                                // member missing from a non-empty selectedListBox1 is shown with
                                // state 7.
                                if (FinalSelectID.Contains(MyFriendInfoList[i].memId))
                                {
                                    itemx.Selectedstate = 4;
                                    itemx.ImageClick = global::solnotra.Properties.Resources.dan_xuan_kuang_4;
                                    List<string> AllSelect1 = new List<string>();
                                    selectedListBox1.GetAllItem(ref AllSelect1);
                                    if (AllSelect1 != null && AllSelect1.Count > 0)
                                    {
                                        if (!AllSelect1.Contains(MyFriendInfoList[i].memId))
                                        {
                                            itemx.Selectedstate = 7;
                                            itemx.ImageClick = global::solnotra.Properties.Resources.dan_xuan_kuang_7;
                                        }
                                    }
                                }
                                if (!CurrentItemName.ContainsKey(MyFriendInfoList[i].memId))
                                {
                                    CurrentItemName.Add(MyFriendInfoList[i].memId, MyFriendInfoList[i].NickName);
                                }
                                if (!CurrentItemId.ContainsKey(MyFriendInfoList[i].memId))
                                {
                                    CurrentItemId.Add(MyFriendInfoList[i].memId, false);
                                }
                            }
                            chatListBox1.Items.Add(itemx);
                            k++;

                        }
                        // No rows means the no-friends screen through UpdateUI, and chatListBox1
                        // stays off the form.
                        if (k == 0)
                        {
                            UpdateUI(ShowUIState.ShowNoResult, null, null, "", "", "", "暂无好友信息");
                            imageList1.Images.Clear();
                            return;
                        }

                        this.Controls.Add(chatListBox1);
                        chatListBox1.Size = new System.Drawing.Size(334, this.Height - 108 - 52);
                        this.chatListBox1.Location = new System.Drawing.Point(13, 108);
                        imageList1.Images.Clear();
                        return;
                    }
                    // Here the loading screen is shown before the query starts. Until
                    // CallBackQuery handles the result, the form shows only Loading.
                    ShowLoading();

                    TaskData task = new TaskData(QueryType.GetMyFriend, ClickType.ShowDetail, "", null, null, null);
                    QueryHandler t = new QueryHandler(Query.QueryResult);
                    AsyncCallback cb = new AsyncCallback(CallBackQuery);
                    t.BeginInvoke(ref task, ref CompanyConcerdInfo, ref ExternalContactInfo, ref infolist, ref AllMemidInDepartment, ref MyFriendInfoList, ref listconcerd11, ref ListGroupInfo1, cb, task);
                }
                // Reached only on the query paths, because every cache path returns earlier. The
                // image list is emptied again after the query is started.
                imageList1.Images.Clear();
            }
            catch (Exception ex)
            {
                // The log line is the time, the method name and the exception message. Nothing is
                // shown to the user, so the form keeps whatever controls it had when the exception
                // occurred.
                if (Func.LogErrorWrite) { Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   " + "ShowMyFriendInfo:" + ex.Message); }
            }
        }

        /// <summary>
        /// Special-attention version of ShowMyFriendInfo. When GetMySpecialConcerdFlag is 2,
        /// chatListBox1 is rebuilt from listconcerd11. Otherwise a GetMySpecialFriend query is
        /// started. Unlike the friend list, entries whose memId is "-1" are skipped, and the stored
        /// name prefers the note.
        /// </summary>
        private void ShowMyConcerd()
        {
            try
            {
                // Emptied up front for the same reason as in ShowMyFriendInfo, so the lookups only
                // describe rows added by this rebuild.
                CurrentItemId.Clear();
                CurrentItemName.Clear();
                imageList1.Images.Clear();
                if (InvokeRequired)
                {
                    Invoke(new EventHandler(delegate
                    {
                        if (GetMySpecialConcerdFlag == 2)
                        {
                            if (this.Controls.Contains(this.label1))
                            {
                                this.Controls.Remove(this.label1);
                            }
                            if (this.Controls.Contains(this.pictureBox1))
                            {
                                this.Controls.Remove(this.pictureBox1);
                            }
                            if (this.Controls.Contains(Loading))
                            {
                                this.Controls.Remove(Loading);
                            }
                            if (this.Controls.Contains(this.pathExpandControl1))
                            {
                                this.Controls.Remove(this.pathExpandControl1);
                            }
                            if (this.Controls.Contains(this.chatListBox1))
                            {
                                this.Controls.Remove(this.chatListBox1);
                            }

                            this.chatListBox1.Items.Clear();
                            this.chatListBox1.Init();
                            int k = 0;

                            // The select-all row again has an empty ID and is not counted in k.
                            _ChatListBox.ChatListItem itemx = new _ChatListBox.ChatListItem("全选", null, global::solnotra.Properties.Resources.dan_xuan_kuang_1, _ChatListBox.ListItemState.支持双击 | _ChatListBox.ListItemState.本组成员 | _ChatListBox.ListItemState.已选中, "", 1, false);
                            chatListBox1.Items.Add(itemx);
                            // The default avatar is read from resources once, before the loop, and
                            // reused as the fallback for every entry.
                            Image defaultAvatar = solnotra.Properties.Resources.tou_xiang_te_xiao;
                            for (int i = 0; i < listconcerd11.Count; i++)
                            {
                                // Entries with memId "-1" get no row and do not raise k, so a list
                                // holding only such entries ends in the no-result screen.
                                if (listconcerd11[i].memId != "-1")
                                {
                                    string name = listconcerd11[i].name;
                                    if (!string.IsNullOrEmpty(listconcerd11[i].note))
                                    {
                                        name = listconcerd11[i].note;
                                    }
                                    #region 获取图片
                                    bool isdownload = false;
                                    Image img = Func.GetUserImage(listconcerd11[i].memId, defaultAvatar, ref isdownload);
                                    if (isdownload)
                                    {
                                        if (imageList1.Images.ContainsKey(listconcerd11[i].memId))
                                        {
                                            imageList1.Images.RemoveByKey(listconcerd11[i].memId);
                                        }
                                        imageList1.Images.Add(listconcerd11[i].memId, img);
                                        img = imageList1.Images[listconcerd11[i].memId];

                                    }
                                    #endregion####
                                    itemx = new _ChatListBox.ChatListItem(name, img, global::solnotra.Properties.Resources.dan_xuan_kuang_1, _ChatListBox.ListItemState.支持双击 | _ChatListBox.ListItemState.本组成员 | _ChatListBox.ListItemState.已选中, listconcerd11[i].memId, 1, false);
                                    // Uses the same selection rule as the friend list:
                                    // HaveSelected gives state 7, a FinalSelectID member gives
                                    // state 4, and it drops to 7 when missing from a non-empty
                                    // selectedListBox1.
                                    if (HaveSelected.Contains(listconcerd11[i].memId))
                                    {
                                        itemx.Selectedstate = 7;
                                        itemx.ImageClick = global::solnotra.Properties.Resources.dan_xuan_kuang_7;
                                    }
                                    else
                                    {
                                        if (FinalSelectID.Contains(listconcerd11[i].memId))
                                        {
                                            itemx.Selectedstate = 4;
                                            itemx.ImageClick = global::solnotra.Properties.Resources.dan_xuan_kuang_4;
                                            List<string> AllSelect1 = new List<string>();
                                            selectedListBox1.GetAllItem(ref AllSelect1);
                                            if (AllSelect1 != null && AllSelect1.Count > 0)
                                            {
                                                if (!AllSelect1.Contains(listconcerd11[i].memId))
                                                {
                                                    itemx.Selectedstate = 7;
                                                    itemx.ImageClick = global::solnotra.Properties.Resources.dan_xuan_kuang_7;
                                                }
                                            }
                                        }
                                        // Unlike the friend list, CurrentItemName here stores the
                                        // shown name, which is the note when one exists and the
                                        // name otherwise.
                                        if (!CurrentItemName.ContainsKey(listconcerd11[i].memId))
                                        {
                                            CurrentItemName.Add(listconcerd11[i].memId, name);
                                        }
                                        if (!CurrentItemId.ContainsKey(listconcerd11[i].memId))
                                        {
                                            CurrentItemId.Add(listconcerd11[i].memId, false);
                                        }
                                    }
                                    chatListBox1.Items.Add(itemx);
                                    k++;
                                }
                            }
                            // The image list is cleared before UpdateUI shows the "暂无特别关注人员信息"
                            // message. The friend list does these two steps the other way round.
                            if (k == 0)
                            {
                                imageList1.Images.Clear();
                                UpdateUI(ShowUIState.ShowNoResult, null, null, "", "", "", "暂无特别关注人员信息");
                                return;
                            }

                            this.Controls.Add(chatListBox1);
                            chatListBox1.Size = new System.Drawing.Size(334, this.Height - 108 - 52);
                            this.chatListBox1.Location = new System.Drawing.Point(13, 108);

                            imageList1.Images.Clear();
                            return;
                        }

                        // In this method ShowLoading runs before the async GetMySpecialFriend
                        // query in both branches. CallBackQuery gets task as its async state, as
                        // in the friend list.
                        ShowLoading();
                        TaskData task = new TaskData(QueryType.GetMySpecialFriend, ClickType.ShowDetail, "", null, null, null);
                        QueryHandler t = new QueryHandler(Query.QueryResult);
                        AsyncCallback cb = new AsyncCallback(CallBackQuery);
                        t.BeginInvoke(ref task, ref CompanyConcerdInfo, ref ExternalContactInfo, ref infolist, ref AllMemidInDepartment, ref MyFriendInfoList, ref listconcerd11, ref ListGroupInfo1, cb, task);

                    }));

                }
                else
                {
                    // Direct UI-thread copy of the marshalled branch, with the same "-1" skip and
                    // note-first naming.
                    if (GetMySpecialConcerdFlag == 2)
                    {
                        if (this.Controls.Contains(this.label1))
                        {
                            this.Controls.Remove(this.label1);
                        }
                        if (this.Controls.Contains(this.pictureBox1))
                        {
                            this.Controls.Remove(this.pictureBox1);
                        }
                        if (this.Controls.Contains(Loading))
                        {
                            this.Controls.Remove(Loading);
                        }
                        if (this.Controls.Contains(this.pathExpandControl1))
                        {
                            this.Controls.Remove(this.pathExpandControl1);
                        }
                        if (this.Controls.Contains(this.chatListBox1))
                        {
                            this.Controls.Remove(this.chatListBox1);
                        }

                        this.chatListBox1.Items.Clear();
                        this.chatListBox1.Init();
                        int k = 0;

                        _ChatListBox.ChatListItem itemx = new _ChatListBox.ChatListItem("全选", null, global::solnotra.Properties.Resources.dan_xuan_kuang_1, _ChatListBox.ListItemState.支持双击 | _ChatListBox.ListItemState.本组成员 | _ChatListBox.ListItemState.已选中, "", 1, false);
                        chatListBox1.Items.Add(itemx);
                        Image defaultAvatar = solnotra.Properties.Resources.tou_xiang_te_xiao;
                        for (int i = 0; i < listconcerd11.Count; i++)
                        {
                            // Skips "-1" entries as above, so they never reach the lookups or the
                            // row count.
                            if (listconcerd11[i].memId != "-1")
                            {
                                string name = listconcerd11[i].name;
                                if (!string.IsNullOrEmpty(listconcerd11[i].note))
                                {
                                    name = listconcerd11[i].note;
                                }
                                #region 获取图片
                                bool isdownload = false;
                                Image img = Func.GetUserImage(listconcerd11[i].memId, defaultAvatar, ref isdownload);
                                if (isdownload)
                                {
                                    if (imageList1.Images.ContainsKey(listconcerd11[i].memId))
                                    {
                                        imageList1.Images.RemoveByKey(listconcerd11[i].memId);
                                    }
                                    imageList1.Images.Add(listconcerd11[i].memId, img);
                                    img = imageList1.Images[listconcerd11[i].memId];

                                }
                                #endregion####
                                itemx = new _ChatListBox.ChatListItem(name, img, global::solnotra.Properties.Resources.dan_xuan_kuang_1, _ChatListBox.ListItemState.支持双击 | _ChatListBox.ListItemState.本组成员 | _ChatListBox.ListItemState.已选中, listconcerd11[i].memId, 1, false);
                                if (HaveSelected.Contains(listconcerd11[i].memId))
                                {
                                    itemx.Selectedstate = 7;
                                    itemx.ImageClick = global::solnotra.Properties.Resources.dan_xuan_kuang_7;
                                }
                                else
                                {
                                    // Same 4-or-7 rule, checked against the current contents of
                                    // selectedListBox1 for each entry.
                                    if (FinalSelectID.Contains(listconcerd11[i].memId))
                                    {
                                        itemx.Selectedstate = 4;
                                        itemx.ImageClick = global::solnotra.Properties.Resources.dan_xuan_kuang_4;
                                        List<string> AllSelect1 = new List<string>();
                                        selectedListBox1.GetAllItem(ref AllSelect1);
                                        if (AllSelect1 != null && AllSelect1.Count > 0)
                                        {
                                            if (!AllSelect1.Contains(listconcerd11[i].memId))
                                            {
                                                itemx.Selectedstate = 7;
                                                itemx.ImageClick = global::solnotra.Properties.Resources.dan_xuan_kuang_7;
                                            }
                                        }
                                    }
                                    if (!CurrentItemName.ContainsKey(listconcerd11[i].memId))
                                    {
                                        CurrentItemName.Add(listconcerd11[i].memId, name);
                                    }
                                    if (!CurrentItemId.ContainsKey(listconcerd11[i].memId))
                                    {
                                        CurrentItemId.Add(listconcerd11[i].memId, false);
                                    }
                                }
                                chatListBox1.Items.Add(itemx);
                                k++;
                            }
                        }
                        // No valid entries means the special-attention empty screen, and
                        // chatListBox1 is left off the form.
                        if (k == 0)
                        {
                            imageList1.Images.Clear();
                            UpdateUI(ShowUIState.ShowNoResult, null, null, "", "", "", "暂无特别关注人员信息");
                            return;
                        }

                        this.Controls.Add(chatListBox1);
                        // Gives the same 334 × (Height − 160) list at (13,108) as the friend list,
                        // so both lists fill the same area.
                        chatListBox1.Size = new System.Drawing.Size(334, this.Height - 108 - 52);
                        this.chatListBox1.Location = new System.Drawing.Point(13, 108);

                        imageList1.Images.Clear();
                        return;
                    }

                    // Starts the GetMySpecialFriend query after the loading screen is shown,
                    // passing the same shared ref fields as ShowMyFriendInfo.
                    ShowLoading();
                    TaskData task = new TaskData(QueryType.GetMySpecialFriend, ClickType.ShowDetail, "", null, null, null);
                    QueryHandler t = new QueryHandler(Query.QueryResult);
                    AsyncCallback cb = new AsyncCallback(CallBackQuery);
                    t.BeginInvoke(ref task, ref CompanyConcerdInfo, ref ExternalContactInfo, ref infolist, ref AllMemidInDepartment, ref MyFriendInfoList, ref listconcerd11, ref ListGroupInfo1, cb, task);
                }
                imageList1.Images.Clear();
            }
            catch (Exception ex)
            {
                // Logged under the ShowMyConcerd name only when Func.LogErrorWrite is set. The
                // exception otherwise ends the call silently.
                if (Func.LogErrorWrite) { Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   " + "ShowMyConcerd:" + ex.Message); }
            }
        }
        #endregion
    }
}
