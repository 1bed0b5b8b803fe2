/*
 * Fills the member picker list (chatListBox1) on the group-building form and keeps it laid out
 * beneath a path breadcrumb control (pathExpandControl1). UpdateUI shows a flat list of people,
 * and ShowCompanyInfoUI shows a company department's sub-departments, then its manager, then its
 * members. Each builder detaches the loading, empty-state and list controls, then rebuilds every
 * row with a checkbox image and a state number. That state comes from HaveSelected, FinalSelectID
 * and the items currently in selectedListBox1. Each builder records every row in CurrentItemId and
 * CurrentItemName, puts a select-all row first, and re-adds the list. ClickPathExpandHandler picks
 * a builder from the clicked path entry's parent id code, ShowExpand appends a path entry, and the
 * Paint handler draws the background and borders.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using _ChatPanel;
using _ChatPanel.PathExpand;
using solnotra.CustomControl;
using Newtonsoft.Json;
using _CUSTOM_CONTROLS._ChatListBox;
using _ChatPanel.HaveSelectedItem;

namespace solnotra
{
    /// <summary>
    /// 建群
    /// </summary>
    public partial class BuildGroup : CCWin.SkinMain
    {
        /// <summary>
        /// 显示人员列表（专家、外部联系人等），并在首行加入全选项
        /// </summary>
        /// <param name="listitem">要显示的人员</param>
        private void UpdateUI(List<Func.PersonInDepartment> listitem)
        {
            // The two maps are rebuilt here for this list. Each person is recorded with false in
            // CurrentItemId, while ShowCompanyInfoUI records department rows with true, so the map
            // tells person rows from department rows.
            CurrentItemId.Clear();
            CurrentItemName.Clear();

            // imageList1 holds avatars only while the rows are being built; it is cleared again
            // once the list is filled.
            this.imageList1.Images.Clear();
            Image img = solnotra.Properties.Resources.dan_xuan_kuang_1;
            // img and state are overwritten for every row and are reused last for the select-all
            // row.
            int state = 1;
            try
            {
                // Off the UI thread, the whole body runs inside a synchronous Invoke and the
                // method then returns. The delegate repeats the same steps as the direct path
                // below, so any change must be made in both copies.
                if (InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate(object sender, EventArgs e)
                    {
                        #region

                        // With no people, only label1's text is set and the ShowUIState overload
                        // is called with the no-result state. The list control is neither cleared
                        // nor detached in this branch.
                        if (listitem.Count == 0)
                        {
                            label1.Text = "暂无人员";
                            UpdateUI(ShowUIState.ShowNoResult, null, null, "", "", "", "暂无人员信息");
                        }
                        else
                        {
                            // Stops the loading animation and detaches the loading, picture, label
                            // and list controls, so that only the rebuilt list is on the form
                            // afterwards.
                            Loading.Active = false;
                            if (this.Controls.Contains(this.Loading))
                            {
                                this.Controls.Remove(Loading);
                            }
                            if (this.Controls.Contains(this.pictureBox1))
                            {
                                this.Controls.Remove(pictureBox1);
                            }
                            if (this.Controls.Contains(this.label1))
                            {
                                this.Controls.Remove(label1);
                            }
                            if (this.Controls.Contains(this.chatListBox1))
                            {
                                this.Controls.Remove(chatListBox1);
                            }
                            chatListBox1.Items.Clear();
                            chatListBox1.Init();
                            // Stays true only while every person is marked (state 7 or 4). One
                            // unmarked person (state 1) makes it false, and this decides the
                            // select-all row's state.
                            bool CanBeThree = true;
                            for (int i = 0; i < listitem.Count; i++)
                            {
                                // Status rule per person: in HaveSelected gives state 7. In
                                // FinalSelectID but not currently in selectedListBox1 also gives
                                // 7. In FinalSelectID and also in selectedListBox1 gives 4.
                                // Anything else gives 1.
                                if (HaveSelected.Contains(listitem[i].memId))
                                {
                                    img = solnotra.Properties.Resources.dan_xuan_kuang_7;
                                    state = 7;
                                }
                                else if (FinalSelectID.Contains(listitem[i].memId))
                                {
                                    List<string> ss = new List<string>();
                                    // selectedListBox1 is read again for every person found in
                                    // FinalSelectID, not once per list.
                                    selectedListBox1.GetAllItem(ref ss);
                                    if (!ss.Contains(listitem[i].memId))
                                    {
                                        img = solnotra.Properties.Resources.dan_xuan_kuang_7;
                                        state = 7;
                                    }
                                    else
                                    {
                                        img = solnotra.Properties.Resources.dan_xuan_kuang_4;
                                        state = 4;
                                    }
                                }
                                else
                                {
                                    CanBeThree = false;
                                    img = solnotra.Properties.Resources.dan_xuan_kuang_1;
                                    state = 1;
                                }

                                bool changed = false;
                                // changed reports whether GetUserImage produced an image to cache.
                                // Only then is it stored in imageList1 under memId, replacing any
                                // entry with that key, and the row uses the image read back from
                                // the list.
                                Image userImage = Func.GetUserImage(listitem[i].memId, solnotra.Properties.Resources.tou_xiang_te_xiao, ref changed);
                                if (changed)
                                {
                                    if (this.imageList1.Images.ContainsKey(listitem[i].memId))
                                    {
                                        imageList1.Images.RemoveByKey(listitem[i].memId);
                                    }
                                    imageList1.Images.Add(listitem[i].memId, userImage);
                                    userImage = this.imageList1.Images[listitem[i].memId];
                                }
                                // Person rows carry the bare memId as item id and false as the
                                // last argument; department rows in ShowCompanyInfoUI pass true
                                // there.
                                ChatListItem item = new ChatListItem(listitem[i].name, userImage, img, ListItemState.CanChange, listitem[i].memId, state, false);
                                chatListBox1.Items.Add(item);

                                // Duplicate memIds in the input still produce duplicate rows, but
                                // only the first id and name are kept in these maps.
                                if (!CurrentItemId.ContainsKey(listitem[i].memId))
                                {
                                    CurrentItemId.Add(listitem[i].memId, false);
                                }
                                if (!CurrentItemName.ContainsKey(listitem[i].memId))
                                {
                                    CurrentItemName.Add(listitem[i].memId, listitem[i].name);
                                }
                            }
                            // Example: person states 7, 4, 4 give the select-all row state 4;
                            // states 7, 1 give it state 1.
                            if (CanBeThree)
                            {
                                img = solnotra.Properties.Resources.dan_xuan_kuang_4;
                                state = 4;
                            }
                            else
                            {
                                img = solnotra.Properties.Resources.dan_xuan_kuang_1;
                                state = 1;
                            }
                            // The select-all row has an empty id and no avatar and is inserted at
                            // index 0, so person rows start at index 1.
                            ChatListItem itemall = new ChatListItem("全选", null, img, ListItemState.CanChange, "", state, false);
                            chatListBox1.Items.Insert(0, itemall);
                            // The list starts 108 px plus the path height from the top and leaves
                            // 52 px at the bottom. For example, with Height 560 and a path height
                            // of 30, the list is 334×370 at (13,138).
                            int pheight = pathExpandControl1.GetHeight();
                            chatListBox1.Size = new System.Drawing.Size(334, this.Height - 108 - 52 - pheight);
                            chatListBox1.Location = new Point(13, 108 + pheight);
                            if (!this.Controls.Contains(chatListBox1))
                            {
                                this.Controls.Add(chatListBox1);
                            }
                            imageList1.Images.Clear();
                        }
                        #endregion
                    }
                ));
                    // Invoke blocks until the delegate has finished, so the list is already built
                    // when this returns.
                    return;
                }


                #region
                // Same steps as the delegate above, run directly when already on the UI thread.
                if (listitem.Count == 0)
                {
                    label1.Text = "暂无人员";
                    UpdateUI(ShowUIState.ShowNoResult, null, null, "", "", "", "暂无人员信息");
                }
                else
                {
                    Loading.Active = false;
                    if (this.Controls.Contains(this.Loading))
                    {
                        this.Controls.Remove(Loading);
                    }
                    if (this.Controls.Contains(this.pictureBox1))
                    {
                        this.Controls.Remove(pictureBox1);
                    }
                    if (this.Controls.Contains(this.label1))
                    {
                        this.Controls.Remove(label1);
                    }
                    if (this.Controls.Contains(this.chatListBox1))
                    {
                        this.Controls.Remove(chatListBox1);
                    }
                    chatListBox1.Items.Clear();
                    chatListBox1.Init();
                    // Same select-all rule as above: true only while no person falls to state 1.
                    bool CanBeThree = true;
                    for (int i = 0; i < listitem.Count; i++)
                    {
                        if (HaveSelected.Contains(listitem[i].memId))
                        {
                            img = solnotra.Properties.Resources.dan_xuan_kuang_7;
                            state = 7;
                        }
                        else if (FinalSelectID.Contains(listitem[i].memId))
                        {
                            List<string> ss = new List<string>();
                            selectedListBox1.GetAllItem(ref ss);
                            if (!ss.Contains(listitem[i].memId))
                            {
                                img = solnotra.Properties.Resources.dan_xuan_kuang_7;
                                state = 7;
                            }
                            else
                            {
                                img = solnotra.Properties.Resources.dan_xuan_kuang_4;
                                state = 4;
                            }
                        }
                        else
                        {
                            CanBeThree = false;
                            img = solnotra.Properties.Resources.dan_xuan_kuang_1;
                            state = 1;
                        }

                        bool changed = false;
                        Image userImage = Func.GetUserImage(listitem[i].memId, solnotra.Properties.Resources.tou_xiang_te_xiao, ref changed);
                        if (changed)
                        {
                            if (this.imageList1.Images.ContainsKey(listitem[i].memId))
                            {
                                imageList1.Images.RemoveByKey(listitem[i].memId);
                            }
                            imageList1.Images.Add(listitem[i].memId, userImage);
                            userImage = this.imageList1.Images[listitem[i].memId];
                        }
                        ChatListItem item = new ChatListItem(listitem[i].name, userImage, img, ListItemState.CanChange, listitem[i].memId, state, false);
                        chatListBox1.Items.Add(item);

                        if (!CurrentItemId.ContainsKey(listitem[i].memId))
                        {
                            CurrentItemId.Add(listitem[i].memId, false);
                        }
                        if (!CurrentItemName.ContainsKey(listitem[i].memId))
                        {
                            CurrentItemName.Add(listitem[i].memId, listitem[i].name);
                        }
                    }
                    if (CanBeThree)
                    {
                        img = solnotra.Properties.Resources.dan_xuan_kuang_4;
                        state = 4;
                    }
                    else
                    {
                        img = solnotra.Properties.Resources.dan_xuan_kuang_1;
                        state = 1;
                    }
                    ChatListItem itemall = new ChatListItem("全选", null, img, ListItemState.CanChange, "", state, false);
                    chatListBox1.Items.Insert(0, itemall);
                    // The path height is read after the rows are built, so the list sits under the
                    // path as it is at this moment.
                    int pheight = pathExpandControl1.GetHeight();
                    chatListBox1.Size = new System.Drawing.Size(334, this.Height - 108 - 52 - pheight);

                    chatListBox1.Location = new Point(13, 108 + pheight);
                    if (!this.Controls.Contains(chatListBox1))
                    {
                        this.Controls.Add(chatListBox1);
                    }
                    // The avatars are dropped from imageList1 once every row holds its image.
                    imageList1.Images.Clear();
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Any exception is only written to the log, with the time and the
                // UpdateCompanyStructureList tag, when Func.LogErrorWrite is true. The form stays
                // however far the steps got, for example with the list detached.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateCompanyStructureList:" + ex.Message);
                }
            }
        }
        /// <summary>
        ///  动态添加点击路径列表按钮
        /// </summary>
        /// <param name="departmentid"></param>
        /// <param name="name"></param>
        /// <param name="parentid"></param>
        private void ShowExpand(string departmentid, string name, string parentid)
        {

            try
            {
                // The path control is detached first and re-added at the end of this method.
                // Because of that, each call re-adds it with width 321 at (13,102).
                if (this.Controls.Contains(pathExpandControl1))
                {
                    this.Controls.Remove(pathExpandControl1);
                }
                PathExpandItem item = new PathExpandItem(departmentid, name, parentid);
                // Entries are only appended, so the path grows by one entry per call; nothing here
                // removes earlier entries.
                this.pathExpandControl1.Items.Add(item);
                // Only a list already on the form is moved. It uses the new path height with the
                // same 108 px top and 52 px bottom margins as the builders.
                if (this.Controls.Contains(chatListBox1))
                {
                    int pheight = pathExpandControl1.GetHeight();
                    chatListBox1.Size = new System.Drawing.Size(334, this.Height - 108 - pheight - 52);
                    chatListBox1.Location = new Point(13, 108 + pheight);
                }


                // FirstFlag is set to false on every call; what it changes lives inside
                // PathExpandControl.
                pathExpandControl1.FirstFlag = false;
                if (!this.Controls.Contains(pathExpandControl1))
                {
                    pathExpandControl1.Width = 321;
                    this.Controls.Add(pathExpandControl1);

                    pathExpandControl1.Location = new Point(13, 102);
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    // Failures are only logged, under the ShowExpand tag, and only when
                    // Func.LogErrorWrite is true.
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ShowExpand:" + ex.Message);
                }
            }
        }
        /// <summary>
        /// 在这儿遍历字典值，读取信息，找到并显示
        /// </summary>
        /// <param name="departmentid">要显示的部门ID</param>
        /// <param name="companyid">公司Id</param>
        private void ShowCompanyInfoUI(string departmentid, string companyid)
        {
            try
            {
                // Off the UI thread, the method calls itself again through a synchronous Invoke
                // and returns, so the body below always runs on the UI thread.
                if (InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate(object sender, EventArgs e)
                    {
                        ShowCompanyInfoUI(departmentid, companyid);
                    }));
                    return;
                }
                // FinalSelect is read once and used only for department rows. Person rows use
                // HaveSelected and FinalSelectID and read selectedListBox1 again.
                List<string> FinalSelect = new List<string>();
                this.selectedListBox1.GetAllItem(ref FinalSelect);

                Image img = solnotra.Properties.Resources.dan_xuan_kuang_1;
                int state = 1;
                this.imageList1.Images.Clear();
                #region
                // Detaches the loading, empty-state and list controls before rebuilding, as
                // UpdateUI does.
                Loading.Active = false;
                if (this.Controls.Contains(this.Loading))
                {
                    this.Controls.Remove(Loading);
                }
                if (this.Controls.Contains(this.pictureBox1))
                {
                    this.Controls.Remove(pictureBox1);
                }
                if (this.Controls.Contains(this.label1))
                {
                    this.Controls.Remove(label1);
                }
                if (this.Controls.Contains(this.chatListBox1))
                {
                    this.Controls.Remove(chatListBox1);
                }
                chatListBox1.Items.Clear();
                chatListBox1.Init();
                // Counts every row added (sub-departments, manager, members), so an empty
                // department switches to the no-result view instead of showing only a select-all
                // row.
                int row = 0;//是否有有效数据
                // Same role as CanBeThree in UpdateUI: any unmarked department, manager or member
                // turns it false.
                bool CanBeIng = true;

                #region 添加子部门




                // Every department of the company is scanned, and a department is kept only when
                // its parentId equals departmentid. With "-1", passed from a "-2" path click,
                // these are the departments whose parentId is "-1". If infolist has no entry for
                // companyid, the indexer throws and the catch below only logs it.
                foreach (string deptId in this.infolist[companyid].Keys)
                {
                    if (this.infolist[companyid][deptId].parentId == departmentid)
                    {
                        // Departments get state 4 only when their id is in selectedListBox1,
                        // otherwise 1; they never get state 7.
                        if (FinalSelect.Contains(deptId))
                        {
                            img = solnotra.Properties.Resources.dan_xuan_kuang_4;
                            state = 4;
                        }
                        else
                        {
                            img = solnotra.Properties.Resources.dan_xuan_kuang_1;
                            state = 1;
                            CanBeIng = false;
                        }

                        if (!CurrentItemId.ContainsKey(deptId))
                        {
                            // Department ids are recorded as true, unlike the false used for
                            // people.
                            CurrentItemId.Add(deptId, true);
                        }
                        if (!CurrentItemName.ContainsKey(deptId))
                        {
                            CurrentItemName.Add(deptId, infolist[companyid][deptId].deptName);
                        }
                        // A department row's item id is companyid + "|" + id, so company "c1" and
                        // department "d5" give "c1|d5". That differs from the bare deptId used as
                        // the key in CurrentItemId and checked in FinalSelect.
                        ChatListItem item = new ChatListItem(this.infolist[companyid][deptId].deptName, null, img, ListItemState.CanChange, companyid + "|" + this.infolist[companyid][deptId].id, state, true);
                        item.ParentID = this.infolist[companyid][deptId].parentId;
                        chatListBox1.Items.Add(item);
                        row++;
                    }
                }
                #endregion
                #region  添加负责人




                // ManagerId is filled only when the shown department exists and names a manager.
                // It is also used below to skip the manager among the members.
                string ManagerId = "";
                string ManagerName = "";
                // When departmentid is not a key of the company's departments, no manager or
                // members are listed, only matching sub-departments.
                if (this.infolist[companyid].ContainsKey(departmentid))
                {
                    if (!string.IsNullOrEmpty(this.infolist[companyid][departmentid].managerId))
                    {
                        ManagerId = this.infolist[companyid][departmentid].managerId;
                        ManagerName = this.infolist[companyid][departmentid].managerName;
                        // Same three-way status rule as for members: 7, 7 or 4 by
                        // selectedListBox1, otherwise 1.
                        if (HaveSelected.Contains(ManagerId))
                        {
                            img = solnotra.Properties.Resources.dan_xuan_kuang_7;
                            state = 7;
                        }
                        else if (FinalSelectID.Contains(ManagerId))
                        {
                            List<string> ss = new List<string>();
                            selectedListBox1.GetAllItem(ref ss);
                            if (!ss.Contains(ManagerId))
                            {
                                img = solnotra.Properties.Resources.dan_xuan_kuang_7;
                                state = 7;
                            }
                            else
                            {
                                img = solnotra.Properties.Resources.dan_xuan_kuang_4;
                                state = 4;
                            }
                        }
                        else
                        {
                            img = solnotra.Properties.Resources.dan_xuan_kuang_1;
                            state = 1;
                            CanBeIng = false;
                        }

                        if (!CurrentItemId.ContainsKey(ManagerId))
                        {
                            CurrentItemId.Add(ManagerId, false);
                        }
                        if (!CurrentItemName.ContainsKey(ManagerId))
                        {
                            CurrentItemName.Add(ManagerId, ManagerName);
                        }
                        bool changed = false;
                        Image userImage = Func.GetUserImage(ManagerId, solnotra.Properties.Resources.tou_xiang_te_xiao, ref changed);
                        if (changed)
                        {
                            if (this.imageList1.Images.ContainsKey(ManagerId))
                            {
                                imageList1.Images.RemoveByKey(ManagerId);
                            }
                            imageList1.Images.Add(ManagerId, userImage);
                            userImage = this.imageList1.Images[ManagerId];
                        }
                        // The manager row comes after all sub-departments and before the members.
                        ChatListItem item = new ChatListItem(ManagerName, userImage, img, ListItemState.CanChange, ManagerId, state, false);
                        chatListBox1.Items.Add(item);
                        row++;
                    }
                }
                #endregion
                //显示可显示的成员信息     
                if (this.infolist[companyid].ContainsKey(departmentid))
                {
                    if (this.infolist[companyid][departmentid].MemberList.Count > 0)
                    {
                        #region
                        // Members are listed in MemberList order. The one whose memId equals
                        // ManagerId is skipped, so the manager appears only once.
                        for (int workid = 0; workid < this.infolist[companyid][departmentid].MemberList.Count; workid++)
                        {
                            //过滤负责人
                            if (this.infolist[companyid][departmentid].MemberList[workid].memId == ManagerId)
                            {
                            }
                            else
                            {
                                if (HaveSelected.Contains(this.infolist[companyid][departmentid].MemberList[workid].memId))
                                {
                                    img = solnotra.Properties.Resources.dan_xuan_kuang_7;
                                    state = 7;
                                }
                                else if (FinalSelectID.Contains(this.infolist[companyid][departmentid].MemberList[workid].memId))
                                {
                                    List<string> ss = new List<string>();
                                    selectedListBox1.GetAllItem(ref ss);
                                    if (!ss.Contains(this.infolist[companyid][departmentid].MemberList[workid].memId))
                                    {
                                        img = solnotra.Properties.Resources.dan_xuan_kuang_7;
                                        state = 7;
                                    }
                                    else
                                    {
                                        img = solnotra.Properties.Resources.dan_xuan_kuang_4;
                                        state = 4;
                                    }
                                }
                                else
                                {
                                    img = solnotra.Properties.Resources.dan_xuan_kuang_1;
                                    state = 1;
                                    CanBeIng = false;
                                }

                                if (!CurrentItemId.ContainsKey(this.infolist[companyid][departmentid].MemberList[workid].memId))
                                {
                                    CurrentItemId.Add(this.infolist[companyid][departmentid].MemberList[workid].memId, false);
                                }
                                if (!CurrentItemName.ContainsKey(this.infolist[companyid][departmentid].MemberList[workid].memId))
                                {
                                    CurrentItemName.Add(this.infolist[companyid][departmentid].MemberList[workid].memId, infolist[companyid][departmentid].MemberList[workid].name);
                                }

                                bool changed = false;
                                Image userImage = Func.GetUserImage(this.infolist[companyid][departmentid].MemberList[workid].memId, solnotra.Properties.Resources.tou_xiang_te_xiao, ref changed);
                                if (changed)
                                {
                                    if (this.imageList1.Images.ContainsKey(this.infolist[companyid][departmentid].MemberList[workid].memId))
                                    {
                                        imageList1.Images.RemoveByKey(this.infolist[companyid][departmentid].MemberList[workid].memId);
                                    }
                                    imageList1.Images.Add(this.infolist[companyid][departmentid].MemberList[workid].memId, userImage);
                                    userImage = this.imageList1.Images[this.infolist[companyid][departmentid].MemberList[workid].memId];
                                }
                                ChatListItem item = new ChatListItem(this.infolist[companyid][departmentid].MemberList[workid].name, userImage, img, ListItemState.CanChange, this.infolist[companyid][departmentid].MemberList[workid].memId, state, false);
                                chatListBox1.Items.Add(item);
                                row++;
                            }
                        }
                        #endregion
                    }
                }
                // With no rows, the ShowUIState overload is called. The list, already detached and
                // cleared above, stays off the form and no select-all row is added.
                if (row == 0)
                {
                    this.UpdateUI(ShowUIState.ShowNoResult, null, null, "", "", "", "暂无子部门或人员信息");
                }
                else
                {
                    //全选键                 
                    if (CanBeIng)
                    {
                        // The select-all row gets state 4 only when no department, manager or
                        // member row ended at state 1.
                        img = solnotra.Properties.Resources.dan_xuan_kuang_4;
                        state = 4;
                    }
                    else
                    {
                        img = solnotra.Properties.Resources.dan_xuan_kuang_1;
                        state = 1;
                    }
                    ChatListItem itemall = new ChatListItem("全选", null, img, ListItemState.CanChange, "", state, false);
                    // Inserted at index 0, so the listed rows begin at index 1.
                    chatListBox1.Items.Insert(0, itemall);

                    // The list is re-added before it is sized and placed.
                    if (!this.Controls.Contains(chatListBox1))
                    {
                        this.Controls.Add(chatListBox1);
                    }
                    int pheight = pathExpandControl1.GetHeight();
                    chatListBox1.Size = new System.Drawing.Size(334, this.Height - pheight - 108 - 52 - pheight);

                    // The top edge sits 108 px plus the path height from the top, as in the other
                    // builders.
                    chatListBox1.Location = new Point(13, 108 + pheight);
                    // The avatars are dropped from imageList1 once every row holds its image.
                    imageList1.Images.Clear();
                }

                #endregion
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    // Failures are only logged, under the CompanyStructure2ShowUI tag, and only
                    // when Func.LogErrorWrite is true.
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   CompanyStructure2ShowUI:" + ex.Message);
                }
            }
        }
        private void BuildGroup_Paint(object sender, PaintEventArgs e)
        {
            // On every paint, fills a fixed 334×460 area at (13,30) with RGB 247,247,247.
            Rectangle rect = new Rectangle(13, 30, 334, 460);
            SolidBrush brush = new SolidBrush(Color.FromArgb(Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16)));
            e.Graphics.FillRectangle(brush, rect);
            // The rectangle starts one pixel up and left and is one pixel wider and taller. With a
            // 1 px pen the right and bottom edges land at X+Width and Y+Height, so the RGB
            // 238,238,238 border sits just outside companyCombox1 on all four sides.
            rect = new Rectangle(companyCombox1.Location.X - 1, companyCombox1.Location.Y - 1, companyCombox1.Width + 1, companyCombox1.Height + 1);
            int PenWidth = 1;
            Pen pen = new Pen(Color.FromArgb(Convert.ToInt32("EE", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16)), PenWidth);
            e.Graphics.DrawRectangle(pen, rect);
            // Same one-pixel outside border around panelsearch.
            rect = new Rectangle(panelsearch.Location.X - 1, panelsearch.Location.Y - 1, panelsearch.Width + 1, panelsearch.Height + 1);
            pen = new Pen(Color.FromArgb(Convert.ToInt32("EE", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16)), PenWidth);
            e.Graphics.DrawRectangle(pen, rect);
        }
        /// <summary>
        /// 当点击地址的时候返回的结果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClickPathExpandHandler(object sender, PathExpandControl.PathExpandClickEventArgs e)
        {
            try
            {
                // Null event args mean relayout only: the list or placeholder is moved to fit the
                // current path height, which is 0 when the path control is not on the form.
                if (e == null)
                {
                    int pheight = 0;
                    if (this.Controls.Contains(pathExpandControl1))
                    {
                        pheight = pathExpandControl1.GetHeight();
                    }
                    if (this.Controls.Contains(chatListBox1))
                    {
                        chatListBox1.Size = new System.Drawing.Size(334, this.Height - 108 - pheight - 52);
                        chatListBox1.Location = new Point(13, 108 + pheight);
                    }
                    else
                    {
                        if (this.Controls.Contains(this.Loading))
                        {
                            // Centers Loading in the 334 px column between 115 plus the path
                            // height and 52 px above the bottom. For example, with Height 560,
                            // path 0 and a 40×40 Loading, X is 13+(334-40)/2 = 160 and Y is
                            // 115+(560-115-52-40)/2 = 291.
                            Loading.Location = new Point(13 + (334 - Loading.Width) / 2, 115 + pheight + (this.Height - 115 - pheight - 52 - Loading.Height) / 2);
                        }
                        else if (this.Controls.Contains(this.pictureBox1))
                        {
                            if (this.Controls.Contains(this.label1))
                            {
                                // The picture and the label are centered together as one block,
                                // with margin between them, and the label is placed directly under
                                // the picture.
                                pictureBox1.Location = new Point(13 + (334 - pictureBox1.Width) / 2, 108 + pheight + 7 + (this.Height - 108 - 7 - 52 - pheight - pictureBox1.Height - margin - label1.Height) / 2);
                                label1.Location = new Point(13 + (334 - label1.Width) / 2, pictureBox1.Location.Y + pictureBox1.Height + margin);
                            }
                            else
                            {
                                // Without the label, the picture alone is centered the same way as
                                // Loading.
                                pictureBox1.Location = new Point(13 + (334 - pictureBox1.Width) / 2, 115 + pheight + (this.Height - 115 - 52 - pheight - pictureBox1.Height) / 2);
                            }
                        }
                    }
                }
                else
                {
                    //根据当前点击的不同位置
                    string deptid = e.DepartmentId;
                    string deptname = e.DepartmentName;
                    string parentid = e.ParentId;
                    string thisCompanyId = e.companyid;
                    // The path control is refreshed before its height is read, so the list is
                    // placed under the path as it now stands.
                    pathExpandControl1.Refresh();
                    int pathHeight = pathExpandControl1.GetHeight();//显示地址导航的高度 

                    chatListBox1.Size = new System.Drawing.Size(334, this.Height - 108 - 52 - pathHeight);
                    chatListBox1.Location = new Point(13, 108 + pathHeight);
                    // The maps are cleared here because ShowCompanyInfoUI only adds missing keys
                    // and never clears them itself.
                    CurrentItemId.Clear();
                    CurrentItemName.Clear();

                    // Parent id codes: "-2" shows the company's departments whose parentId is
                    // "-1", but only if GetDepartment has the company. "-3" and "-4" pass a
                    // prepared person list to UpdateUI, "-5" calls ShowMyGroupInfo, and "-6" only
                    // does the relayout above.
                    if (parentid == "-2")
                    {
                        if (GetDepartment.ContainsKey(thisCompanyId))
                        {
                            ShowCompanyInfoUI("-1", thisCompanyId);
                        }
                    }
                    else if (parentid == "-3")
                    {
                        //这个是专家
                        UpdateUI(CompanyConcerdInfo[thisCompanyId].PersonInfo);
                    }
                    else if (parentid == "-4")
                    {
                        //这个是外部联系人
                        UpdateUI(ExternalContactInfo[thisCompanyId].PersonInfo);
                    }
                    else if (parentid == "-5")
                    {
                        //这个是我的群聊结果
                        ShowMyGroupInfo();

                    }
                    else if (parentid == "-6")
                    {
                    }
                    else
                    {
                        //结构列表的情况
                        if (deptid == parentid)
                        {
                            //这个是第一个公司
                            if (deptname == "群聊")
                            {
                                // An entry whose id equals its parent id counts as a first-level
                                // entry. The name 群聊 leads to ShowMyGroupInfo, and any other name
                                // leads to ShowFirstGroup for the company.
                                ShowMyGroupInfo();
                            }
                            else
                            {
                                ShowFirstGroup(thisCompanyId);
                            }
                        }
                        else
                        {
                            // Any other entry opens that department's sub-departments, manager and
                            // members.
                            ShowCompanyInfoUI(deptid, thisCompanyId);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    // Failures are only logged, under the ClickPathExpandHandler tag, and only
                    // when Func.LogErrorWrite is true.
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ClickPathExpandHandler:" + ex.Message);
                }
            }
        }
    }
}
