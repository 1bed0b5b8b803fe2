/*
 * Builds the rows of chatListBox1 for three views: the direct sub-departments and members of one
 * department, the group list, and three fixed root categories. Each builder first detaches the
 * loading indicator, placeholder picture, label and list box, then clears and reinitialises
 * chatListBox1. It adds rows whose check image and state come from the caller's selection lists,
 * then re-adds the list and sizes it below pathExpandControl1. The department and group builders
 * also record every shown id in CurrentItemId and CurrentItemName. When they add no rows, they
 * call UpdateUI with ShowNoResult and a message instead.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using _CUSTOM_CONTROLS;
using _ChatPanel;
using System.Drawing;
using Aliyun.OSS;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace solnotra
{
    public partial class BuildGroup : CCWin.SkinMain
    {
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);

        private enum ClickType
        {
            ShowDetail = 0,
            NumberOfStatistics = 1,
        }

        /// <summary>
        /// Every collection is passed by ref, so a handler can read or reassign the company,
        /// contact, department, member, friend, special-follow and group collections it is given.
        /// </summary>
        private delegate string QueryHandler(ref TaskData task, ref Dictionary<string, ConcerdPersonInfo> CompanyConcerdInfo1, ref Dictionary<string, ConcerdPersonInfo> ExternalContactInfo1, ref Dictionary<string, Dictionary<string, Func.SubCompanyStructure>> infolist1, ref Dictionary<string, DepartmentMemberInfo> AllMemidInDepartment1, ref List<Func.MyFriendInfo> MyFriendInfoList1, ref List<Func.SpecialConcerd> listconcerd11, ref List<GroupInfo1> ListGroupInfo1);

        private enum QueryType
        {
            GetMyCompany = 0,
            GetMyFriend = 1,
            GetMyGroup = 2,
            GetMySpecialFriend = 3,
            GetGroupDetail = 4,
            GetDepartmentDetail = 5,
            GetDepartmentPersonDropDown = 6,
            GetCompanyConcerdPerson = 7,
            GetCompanyExternalContact = 8,
            GetNumInDeaprtment = 9,
            QueryPersonInfo = 10,
        }

        /// <summary>
        /// Selects which of the loading, failure, result or empty views UpdateUI shows; the list
        /// builders here pass only ShowNoResult.
        /// </summary>
        private enum ShowUIState
        {
            ShowLoading = 0,
            ShowGetFailed = 1,
            ShowResult = 2,
            ShowNoResult = 3,
        }

        //显示部门下的子部门和人员
        private void ShowDepartmentItems(string companyid, string departmentid, List<string> FinalSelect11)
        {
            // img and state are always assigned together, so each row's check image matches its
            // numeric state of 1, 4 or 7.
            Image img;
            int state;
            // The placeholder controls and the list itself are detached first so that only the
            // rebuilt list is added back at the end; on the empty path the list stays detached.
            Loading.Active = false;
            if (this.Controls.Contains(Loading))
                this.Controls.Remove(Loading);
            if (this.Controls.Contains(pictureBox1))
                this.Controls.Remove(pictureBox1);
            if (this.Controls.Contains(label1))
                this.Controls.Remove(label1);
            if (this.Controls.Contains(chatListBox1))
                this.Controls.Remove(chatListBox1);
            // The list is cleared and reset before any row is added, so rows from the previous
            // view never mix with these.
            chatListBox1.Items.Clear();
            chatListBox1.Init();

            // One company's departments are keyed by id; children are found by scanning every
            // entry for a matching parentId, so the cost grows with the company's department
            // count.
            var departments = infolist[companyid];
            int count = 0;
            bool allSelected = true;
            foreach (string key in departments.Keys)
            {
                if (departments[key].parentId != departmentid)
                    continue;
                // A department counts as selected only when its id is in FinalSelect11; any
                // unselected child clears allSelected.
                if (FinalSelect11.Contains(key))
                {
                    img = global::solnotra.Properties.Resources.dan_xuan_kuang_4;
                    state = 4;
                }
                else
                {
                    img = global::solnotra.Properties.Resources.dan_xuan_kuang_1;
                    state = 1;
                    allSelected = false;
                }
                // CurrentItemId maps ids to true for departments and false for members; an id
                // already present keeps its first flag and name.
                if (!CurrentItemId.ContainsKey(key))
                    CurrentItemId.Add(key, true);
                if (!CurrentItemName.ContainsKey(key))
                    CurrentItemName.Add(key, departments[key].deptName);
                // Department rows are tagged companyid|deptId (company c1 and department d7 give
                // c1|d7), while member rows carry the bare memId; the final argument is true for
                // departments and false for members.
                _CUSTOM_CONTROLS._ChatListBox.ChatListItem deptItem = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(departments[key].deptName, null, img,
                    _CUSTOM_CONTROLS._ChatListBox.ListItemState.CheckBox, companyid + "|" + departments[key].id, state, true);
                deptItem.ParentID = departments[key].parentId;
                chatListBox1.Items.Add(deptItem);
                count++;
            }

            // Members are listed only when departmentid is itself a key of departments and has at
            // least one member.
            if (departments.ContainsKey(departmentid) && departments[departmentid].MemberList.Count > 0)
            {
                var members = departments[departmentid].MemberList;
                for (int n = 0; n < members.Count; n++)
                {
                    string memId = members[n].memId;
                    // Precedence: an id in HaveSelected gets state 7; an id in FinalSelectID gets
                    // 4 if selectedListBox1 also lists it, otherwise 7; anything else gets 1. Only
                    // state 1 clears allSelected, so rows in states 4 and 7 both leave the
                    // select-all row checked.
                    if (HaveSelected.Contains(memId))
                    {
                        img = global::solnotra.Properties.Resources.dan_xuan_kuang_7;
                        state = 7;
                    }
                    else if (FinalSelectID.Contains(memId))
                    {
                        // The selected ids are re-read from selectedListBox1 for each such member,
                        // so the check reflects the box's current contents.
                        List<string> selectedIds = new List<string>();
                        selectedListBox1.GetAllItem(ref selectedIds);
                        if (!selectedIds.Contains(memId))
                        {
                            img = global::solnotra.Properties.Resources.dan_xuan_kuang_7;
                            state = 7;
                        }
                        else
                        {
                            img = global::solnotra.Properties.Resources.dan_xuan_kuang_4;
                            state = 4;
                        }
                    }
                    else
                    {
                        img = global::solnotra.Properties.Resources.dan_xuan_kuang_1;
                        state = 1;
                        allSelected = false;
                    }
                    if (!CurrentItemId.ContainsKey(memId))
                        CurrentItemId.Add(memId, false);
                    if (!CurrentItemName.ContainsKey(memId))
                        CurrentItemName.Add(memId, members[n].name);

                    bool changed = false;
                    // When GetUserImage reports a change, the image is stored in imageList1 under
                    // memId, replacing any older entry, and the row uses the image read back from
                    // the list.
                    Image head = Func.GetUserImage(memId, global::solnotra.Properties.Resources.tou_xiang_te_xiao, ref changed);
                    if (changed)
                    {
                        if (imageList1.Images.ContainsKey(memId))
                            imageList1.Images.RemoveByKey(memId);
                        imageList1.Images.Add(memId, head);
                        head = imageList1.Images[memId];
                    }
                    _CUSTOM_CONTROLS._ChatListBox.ChatListItem memberItem = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(members[n].name, head, img,
                        _CUSTOM_CONTROLS._ChatListBox.ListItemState.CheckBox, memId, state, false);
                    chatListBox1.Items.Add(memberItem);
                    count++;
                }
            }

            // count covers departments and members but not the select-all row; with zero rows the
            // empty message is shown and no select-all row is inserted.
            if (count == 0)
            {
                UpdateUI(ShowUIState.ShowNoResult, null, null, "", "", "", "暂无子部门或人员信息");
                return;
            }

            // Example: two selected departments and one member in HaveSelected leave allSelected
            // true, so the row at index 0 gets state 4; a single unselected member would give it
            // state 1.
            if (allSelected)
            {
                img = global::solnotra.Properties.Resources.dan_xuan_kuang_4;
                state = 4;
            }
            else
            {
                img = global::solnotra.Properties.Resources.dan_xuan_kuang_1;
                state = 1;
            }
            // The select-all row has an empty tag and a false flag, which set it apart from
            // department and member rows.
            _CUSTOM_CONTROLS._ChatListBox.ChatListItem selectAll = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem("全选", null, img,
                _CUSTOM_CONTROLS._ChatListBox.ListItemState.CheckBox, "", state, false);
            chatListBox1.Items.Insert(0, selectAll);
            if (!this.Controls.Contains(chatListBox1))
                this.Controls.Add(chatListBox1);
            // Here pathHeight is subtracted twice: with Height 600 and pathHeight 30, the list is
            // 600 - 30 - 108 - 52 - 30 = 380 high and starts at y = 138.
            int pathHeight = pathExpandControl1.GetHeight();
            chatListBox1.Size = new Size(334, this.Height - pathHeight - 108 - 52 - pathHeight);
            chatListBox1.Location = new Point(13, 108 + pathHeight);
            // imageList1 is emptied once the rows are built, so no entries from this view remain
            // in it.
            imageList1.Images.Clear();
        }

        //显示群组列表
        private void ShowGroupItems(List<string> FinalSelectCombination)
        {
            // Besides the placeholders and the list, the path bar is detached and reset to a
            // single root entry, so the group view starts from that root.
            if (this.Controls.Contains(label1))
                this.Controls.Remove(label1);
            if (this.Controls.Contains(pictureBox1))
                this.Controls.Remove(pictureBox1);
            if (this.Controls.Contains(Loading))
                this.Controls.Remove(Loading);
            if (this.Controls.Contains(chatListBox1))
                this.Controls.Remove(chatListBox1);
            if (this.Controls.Contains(pathExpandControl1))
                this.Controls.Remove(pathExpandControl1);

            pathExpandControl1.Items.Clear();
            _ChatPanel.PathExpand.PathExpandItem rootPath = new _ChatPanel.PathExpand.PathExpandItem("-1", "群聊", "-5");
            pathExpandControl1.Items.Add(rootPath);
            pathExpandControl1.FirstFlag = false;
            this.Controls.Add(pathExpandControl1);

            chatListBox1.Items.Clear();
            chatListBox1.Init();
            Image img = global::solnotra.Properties.Resources.dan_xuan_kuang_1;
            int state = 1;
            bool allSelected = true;
            int count = 0;
            for (int n = 0; n < ListGroupInfo1.Count; n++)
            {
                string groupid = ListGroupInfo1[n].groupid;
                // A group is selected when its id is in FinalSelectCombination; each unselected
                // group clears allSelected, and every group is recorded in CurrentItemId as true.
                if (FinalSelectCombination.Contains(groupid))
                {
                    img = global::solnotra.Properties.Resources.dan_xuan_kuang_4;
                    state = 4;
                }
                else
                {
                    allSelected = false;
                    img = global::solnotra.Properties.Resources.dan_xuan_kuang_1;
                    state = 1;
                }
                if (!CurrentItemId.ContainsKey(groupid))
                    CurrentItemId.Add(groupid, true);
                if (!CurrentItemName.ContainsKey(groupid))
                    CurrentItemName.Add(groupid, ListGroupInfo1[n].GroupNmae);

                bool changed = false;
                // Groups use the default group image unless GetUserImage reports a change; a
                // changed image is stored in imageList1 under the group id, and the row receives a
                // new Bitmap made from it.
                Image head = Func.GetUserImage(groupid, global::solnotra.Properties.Resources.qun_mo_ren_30X30, ref changed);
                if (changed)
                {
                    if (imageList1.Images.Keys.Contains(groupid))
                        imageList1.Images.RemoveByKey(groupid);
                    imageList1.Images.Add(groupid, head);
                    head = new Bitmap(imageList1.Images[groupid]);
                }
                _CUSTOM_CONTROLS._ChatListBox.ChatListItem groupItem = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(ListGroupInfo1[n].GroupNmae, head, img,
                    _CUSTOM_CONTROLS._ChatListBox.ListItemState.CheckBox, groupid, state, true);
                chatListBox1.Items.Add(groupItem);
                count++;
            }

            // The select-all row is added only when State is 4 or 5; it is inserted before the
            // empty check, and count never includes it.
            if (State == 4 || State == 5)
            {
                if (allSelected)
                {
                    img = global::solnotra.Properties.Resources.dan_xuan_kuang_4;
                    state = 4;
                }
                else
                {
                    img = global::solnotra.Properties.Resources.dan_xuan_kuang_1;
                    state = 1;
                }
                _CUSTOM_CONTROLS._ChatListBox.ChatListItem selectAll = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem("全选", null, img,
                    _CUSTOM_CONTROLS._ChatListBox.ListItemState.CheckBox, "", state, false);
                chatListBox1.Items.Insert(0, selectAll);
            }

            // With no groups, the image list is cleared and the empty message is shown; the path
            // bar stays attached and the list stays detached.
            if (count == 0)
            {
                imageList1.Images.Clear();
                UpdateUI(ShowUIState.ShowNoResult, null, null, "", "", "", "暂无群组信息");
                return;
            }

            // Example: Height 600 and pathHeight 30 give a list 600 - 108 - 52 - 30 = 410 high at
            // y = 138.
            this.Controls.Add(chatListBox1);
            int pathHeight = pathExpandControl1.GetHeight();
            chatListBox1.Size = new Size(334, this.Height - 108 - 52 - pathHeight);
            chatListBox1.Location = new Point(13, 108 + pathHeight);
            imageList1.Images.Clear();
        }

        //显示组织架构、关注用户、外部联系人
        private void ShowRootItems(Image img1, string t1, int state1, Image img2, string t2, int state2, Image img3, string t3, int state3)
        {
            // Shows three fixed category rows whose images, tags and states all come from the
            // caller; it adds no select-all row and does not touch CurrentItemId, CurrentItemName
            // or imageList1.
            if (this.Controls.Contains(label1))
                this.Controls.Remove(label1);
            if (this.Controls.Contains(pictureBox1))
                this.Controls.Remove(pictureBox1);
            if (this.Controls.Contains(Loading))
                this.Controls.Remove(Loading);
            if (this.Controls.Contains(chatListBox1))
                this.Controls.Remove(chatListBox1);

            chatListBox1.Items.Clear();
            chatListBox1.Init();
            _CUSTOM_CONTROLS._ChatListBox.ChatListItem item = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem("组织架构", null, img1,
                _CUSTOM_CONTROLS._ChatListBox.ListItemState.CheckBox, t1, state1, true);
            chatListBox1.Items.Add(item);
            item = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem("关注用户", null, img2,
                _CUSTOM_CONTROLS._ChatListBox.ListItemState.CheckBox, t2, state2, true);
            chatListBox1.Items.Add(item);
            item = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem("外部联系人", null, img3,
                _CUSTOM_CONTROLS._ChatListBox.ListItemState.CheckBox, t3, state3, true);
            chatListBox1.Items.Add(item);

            // The list is re-added and sized the same way as in the group view, using the path
            // bar's current height.
            this.Controls.Add(chatListBox1);
            int pathHeight = pathExpandControl1.GetHeight();
            chatListBox1.Size = new Size(334, this.Height - 108 - 52 - pathHeight);
            chatListBox1.Location = new Point(13, 108 + pathHeight);
        }
    }
}
