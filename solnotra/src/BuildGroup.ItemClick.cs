/*
 * Keeps the member selection in step as the user ticks, unticks or opens entries in chatListBox1
 * or removes them from the selected panel. The selection lives in FinalSelectID (ids) and
 * FinalSelectName (id to name), in entries of selectedListBox1, and in the "已选择:n/1000" label.
 * ClickItem branches on the click type. When the needed member data is already cached in
 * AllMemidInDepartment, CompanyConcerdInfo, ExternalContactInfo, ListGroupInfo1 or infolist, it
 * changes the selection at once. Otherwise it builds a TaskData and starts Query.QueryResult
 * asynchronously with CallBackQuery as the callback, passing those caches by ref.
 * SelectedItemClick drops ids removed in the selected panel and unticks the matching rows in the
 * chat list.
 */
#pragma warning disable 1591

namespace solnotra
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// BuildGroup 的摘要说明
    /// </summary>
    public partial class BuildGroup : CCWin.SkinMain
    {
        /// <summary>
        /// 选择或取消一篮时
        /// </summary>
        private void ClickItem(object sender, _CUSTOM_CONTROLS._ChatListBox.ClickItemEventArgs e)
        {
            // submit1 means different things in different branches: in FullCheck true means the
            // view is a department, so the members are grouped under one department key; in
            // EnterItem and UserItem true means a background query must be started. Each branch
            // returns on its own, so each one updates the label itself.
            bool submit1 = false;
            _CUSTOM_CONTROLS._ChatListBox.ClickType clickType = e.Type;
            switch (clickType)
            {
                // FullCheck selects everything in the current view. Outside a department view each
                // visible id becomes its own entry. In a department view with no sub-department
                // rows, the visible ids are grouped into one entry at once. If the view has
                // sub-departments, the department's full cached member list is used, or a count
                // query is started.
                case _CUSTOM_CONTROLS._ChatListBox.ClickType.FullCheck:
                {
                    string selectName = "";
                    string parentId = "";
                    string lastDepartment = "";
                    // In the views whose combo text is "我的好友" or "特别关注", no path is read, so
                    // submit1 stays false and every visible id is added as a single entry.
                    if (this.companyCombox1.Content != "我的好友" && this.companyCombox1.Content != "特别关注")
                    {
                        // GetLastDepartment returns the id of the deepest node on the path and
                        // fills selectName and parentId by ref. EnterItem sets parentId "-2" when
                        // "组织架构" is opened, and in that case the entry is labelled with the
                        // company name.
                        lastDepartment = this.pathExpandControl1.GetLastDepartment(ref selectName, ref parentId);
                        if (parentId == "-2")
                        {
                            submit1 = true;
                            selectName = this.companyCombox1.Content;
                        }
                        // Parents "-3" to "-6" leave submit1 false, so those views take the
                        // single-entry path. Any other parent, including "-2", uses the department
                        // key.
                        if (parentId != "-3" && parentId != "-4" && parentId != "-5" && parentId != "-6")
                        {
                            submit1 = true;
                        }
                    }
                    if (!submit1)
                    {
                        // Each new id gets a SelectedItem whose member list holds only itself; the
                        // department flag in CurrentItemId is ignored here. For example, if the
                        // view shows A and B and A is in HaveSelected, only B is added, and the
                        // label reads "已选择:1/1000" when nothing else was selected.
                        foreach (string memberId in this.CurrentItemId.Keys)
                        {
                            if (!this.FinalSelectID.Contains(memberId) && !this.HaveSelected.Contains(memberId))
                            {
                                this.FinalSelectID.Add(memberId);
                                List<string> single = new List<string>();
                                single.Add(memberId);
                                _ChatPanel.HaveSelectedItem.SelectedItem singleItem = new
                                      _ChatPanel.HaveSelectedItem.SelectedItem(memberId, this.CurrentItemName[memberId], false, single);
                                this.selectedListBox1.Items.Add(singleItem);
                            }
                            // The name map is filled under its own test, so an id whose name is
                            // already recorded is not added a second time.
                            if (!this.FinalSelectName.ContainsKey(memberId) && !this.HaveSelected.Contains(memberId))
                            {
                                this.FinalSelectName.Add(memberId, this.CurrentItemName[memberId]);
                            }
                        }
                        // The label always shows FinalSelectID.Count over a fixed 1000; for
                        // example 3 selected ids give "已选择:3/1000".
                        this.labelselect.Text = "已选择:" + this.FinalSelectID.Count.ToString() + "/1000";
                        return;
                    }
                    // At the organisation root the key is the last department followed by "|-1";
                    // deeper in the tree it is companyId|departmentId. For example, company C7
                    // viewing department D3 gives "C7|D3".
                    string selectKey = "";
                    string companyId = this.pathExpandControl1.Companyid;
                    if (parentId == "-2")
                    {
                        selectKey = lastDepartment + "|-1";
                    }
                    else
                    {
                        selectKey = companyId + "|" + lastDepartment;
                    }
                    // The bool values in CurrentItemId mark department rows, the same flag that
                    // UserItem reads as isDepartment. FirstOrDefault on pairs yields a default
                    // pair whose Key is null, so an empty checkedId means no department row is
                    // visible.
                    string checkedId = this.CurrentItemId.Where((KeyValuePair<string, bool> pair) => pair.Value).FirstOrDefault().Key;
                    List<string> members = new List<string>();
                    // With no sub-department rows, the visible ids are the whole membership, so
                    // they are grouped immediately without a query.
                    if (string.IsNullOrEmpty(checkedId))
                    {
                        foreach (string memberId in this.CurrentItemId.Keys)
                        {
                            if (!this.FinalSelectID.Contains(memberId) && !this.HaveSelected.Contains(memberId))
                            {
                                this.FinalSelectID.Add(memberId);
                                this.FinalSelectName.Add(memberId, this.CurrentItemName[memberId]);
                                members.Add(memberId);
                            }
                            if (!this.FinalSelectName.ContainsKey(memberId) && !this.HaveSelected.Contains(memberId))
                            {
                                this.FinalSelectName.Add(memberId, this.CurrentItemName[memberId]);
                            }
                        }
                        // The grouped entry uses selectKey as its id and true as its department
                        // flag. Its member list holds only the ids added in this click, not ids
                        // that were already selected.
                        _ChatPanel.HaveSelectedItem.SelectedItem allItem = new
                              _ChatPanel.HaveSelectedItem.SelectedItem(selectKey, selectName, true, members);
                        this.selectedListBox1.Items.Add(allItem);
                        this.labelselect.Text = "已选择:" + this.FinalSelectID.Count.ToString() + "/1000";
                        return;
                    }
                    // A cached, finished MemberInfo (id to name) for the department key is used
                    // instead of the visible rows, so members of the sub-departments are included
                    // without a query.
                    if (this.AllMemidInDepartment.ContainsKey(selectKey) && this.AllMemidInDepartment[selectKey].QueryFinished)
                    {
                        foreach (string memberId in this.AllMemidInDepartment[selectKey].MemberInfo.Keys)
                        {
                            if (!this.FinalSelectID.Contains(memberId) && !this.HaveSelected.Contains(memberId))
                            {
                                this.FinalSelectID.Add(memberId);
                                this.FinalSelectName.Add(memberId, this.AllMemidInDepartment[selectKey].MemberInfo[memberId]);
                                members.Add(memberId);
                            }
                            if (!this.FinalSelectName.ContainsKey(memberId) && !this.HaveSelected.Contains(memberId))
                            {
                                this.FinalSelectName.Add(memberId, this.CurrentItemName[memberId]);
                            }
                        }
                        // This scans the top-level keys of the selected list for a composite key
                        // ("|") that names a department on the current path. When several match,
                        // the last one in list order wins; a match means an ancestor department is
                        // already selected.
                        bool inCurrentSelect = false;
                        string currentSelect = "";
                        List<string> lastDepartments = this.pathExpandControl1.GetAllLastDepartment();
                        List<string> allItems = new List<string>();
                        this.selectedListBox1.GetAllItem(ref allItems);
                        for (int i = 0; i < allItems.Count; i++)
                        {
                            if (allItems[i].Contains("|") && lastDepartments.Contains(allItems[i]))
                            {
                                inCurrentSelect = true;
                                currentSelect = allItems[i];
                            }
                        }
                        // If no ancestor entry exists, a new department entry is created;
                        // otherwise the new ids are merged into the ancestor's entry so no
                        // duplicate grouping appears.
                        if (!inCurrentSelect)
                        {
                            _ChatPanel.HaveSelectedItem.SelectedItem departmentItem = new
                                  _ChatPanel.HaveSelectedItem.SelectedItem(selectKey, selectName, true, members);
                            this.selectedListBox1.Items.Add(departmentItem);
                        }
                        else
                        {
                            this.selectedListBox1.AddNewMemberToCurrentSelect(currentSelect, members);
                        }
                        this.labelselect.Text = "已选择:" + this.FinalSelectID.Count.ToString() + "/1000";
                        return;
                    }
                    // A cache miss leads to a count query. At the organisation root queryId is
                    // empty; elsewhere it is the department id.
                    string queryId = "";
                    if (parentId == "-2")
                    {
                        queryId = "";
                    }
                    else
                    {
                        queryId = lastDepartment;
                    }
                    // ShowCommonJiaZaiKuang runs before the query. The task holds selectKey and
                    // selectName so that CallBackQuery can build the entry once the members
                    // arrive.
                    this.ShowCommonJiaZaiKuang();
                    TaskData taskData = new TaskData(QueryType.GetNumInDeaprtment, ClickType.NumberOfStatistics,
                        companyId, queryId, selectKey, selectName);
                    // Delegate BeginInvoke runs Query.QueryResult off the UI thread and passes
                    // taskData as the async state. The caches go by ref so the query can fill the
                    // shared dictionaries.
                    new QueryHandler(Query.QueryResult).BeginInvoke(ref taskData, ref this.CompanyConcerdInfo,
                        ref this.ExternalContactInfo, ref this.infolist, ref this.AllMemidInDepartment, ref this.MyFriendInfoList,
                        ref this.listconcerd11, ref this.ListGroupInfo1, new AsyncCallback(this.CallBackQuery), taskData);
                    return;
                }
                // CancelFullCheck undoes a full check. Outside department views it removes visible
                // ids that are stored as their own entries; in a department view it removes the
                // grouped entry companyId|departmentLevel together with all its members.
                case _CUSTOM_CONTROLS._ChatListBox.ClickType.CancelFullCheck:
                {
                    string departmentLevel = "";
                    string companyId = "";
                    string selectKey = "";
                    if (this.companyCombox1.Content != "我的好友" && this.companyCombox1.Content != "特别关注")
                    {
                        string departmentName = "";
                        string parentId = "";
                        // This overload also returns the path's company id, which is used to build
                        // the key below.
                        string lastDepartment = this.pathExpandControl1.GetLastDepartment(ref departmentName, ref parentId, ref companyId);
                        if (parentId == "-2")
                        {
                            departmentLevel = "-1";
                        }
                        else if (parentId != "-3" && parentId != "-4" && parentId != "-5" && parentId != "-6")
                        {
                            departmentLevel = lastDepartment;
                        }
                    }
                    // An empty departmentLevel covers the "我的好友" and "特别关注" views and the parents
                    // "-3" to "-6". The organisation root gets "-1", so its key is companyId|-1.
                    if (string.IsNullOrEmpty(departmentLevel))
                    {
                        // An id is dropped only if it is also a top-level key in the selected
                        // list. Ids held inside a grouped department entry therefore stay
                        // selected. The item list is read again for each visible id.
                        foreach (string memberId in this.CurrentItemId.Keys)
                        {
                            List<string> allItems = new List<string>();
                            this.selectedListBox1.GetAllItem(ref allItems);
                            if (this.FinalSelectID.Contains(memberId) && allItems.Contains(memberId))
                            {
                                this.FinalSelectID.Remove(memberId);
                            }
                            if (this.FinalSelectName.ContainsKey(memberId) && allItems.Contains(memberId))
                            {
                                this.FinalSelectName.Remove(memberId);
                            }
                        }
                        // This RemoveItem overload takes the whole CurrentItemId map rather than a
                        // single key.
                        this.selectedListBox1.RemoveItem(this.CurrentItemId);
                    }
                    else
                    {
                        selectKey = companyId + "|" + departmentLevel;
                        List<string> selectedMembers = new List<string>();
                        // GetSelectedItem fills in the member ids stored under the grouped entry.
                        // All of them leave the final sets, with no HaveSelected check.
                        this.selectedListBox1.GetSelectedItem(selectKey, ref selectedMembers);
                        for (int i = 0; i < selectedMembers.Count; i++)
                        {
                            if (this.FinalSelectID.Contains(selectedMembers[i]))
                            {
                                this.FinalSelectID.Remove(selectedMembers[i]);
                            }
                            if (this.FinalSelectName.ContainsKey(selectedMembers[i]))
                            {
                                this.FinalSelectName.Remove(selectedMembers[i]);
                            }
                        }
                        this.selectedListBox1.RemoveItem(selectKey);
                    }
                    // The remaining FinalSelectID is passed to the chat list's CancelSelectAll
                    // after the final sets are updated.
                    this.chatListBox1.CancelSelectAll(this.FinalSelectID);
                    this.labelselect.Text = "已选择:" + this.FinalSelectID.Count.ToString() + "/1000";
                    return;
                }
                // EnterItem opens a row. The current-view maps are cleared first because the view
                // is about to be filled again from cache or from a query result.
                case _CUSTOM_CONTROLS._ChatListBox.ClickType.EnterItem:
                {
                    this.CurrentItemId.Clear();
                    this.CurrentItemName.Clear();
                    this.pathExpandControl1.FirstFlag = false;
                    string departmentName = "";
                    string parentId = "";
                    string companyId = "";
                    // Only parentId and companyId are used from this call; they decide whether the
                    // path is still at company level.
                    this.pathExpandControl1.GetLastDepartment(ref departmentName, ref parentId, ref companyId);
                    // When parentId equals companyId the path is at company level, where the rows
                    // are the root categories. Their display names map to the parent codes "-2",
                    // "-3" and "-4" that are passed to ShowExpand.
                    if (parentId == companyId)
                    {
                        if (e.EnterInfo.pubActName == "组织架构")
                        {
                            parentId = "-2";
                        }
                        else if (e.EnterInfo.pubActName == "关注用户")
                        {
                            parentId = "-3";
                        }
                        else if (e.EnterInfo.pubActName == "外部联系人")
                        {
                            parentId = "-4";
                        }
                        this.ShowExpand(companyId, e.EnterInfo.pubActName, parentId);
                        TaskData rootTask = null;
                        bool showLoading = false;
                        // For "组织架构", if GetDepartment has no entry for the company, a
                        // GetDepartmentDetail query with ParentId "-2" is set up and loading is
                        // shown; otherwise the cached tree is drawn with "-1".
                        if (e.EnterInfo.pubActName == "组织架构")
                        {
                            if (!GetDepartment.ContainsKey(companyId))
                            {
                                showLoading = true;
                                rootTask = new TaskData(QueryType.GetDepartmentDetail, ClickType.ShowDetail, companyId, companyId, null, null);
                                rootTask.ParentId = "-2";
                            }
                            else
                            {
                                this.ShowCompanyInfoUI("-1", companyId);
                            }
                        }
                        else if (e.EnterInfo.pubActName == "关注用户")
                        {
                            // QueryFinished is numeric here: above 0 means cached PersonInfo can
                            // be shown, and any value other than 2 starts another query. For
                            // example, 1 shows the cached list and also queries; 0 shows loading
                            // and queries; a missing entry does the same as 0.
                            if (this.CompanyConcerdInfo.ContainsKey(companyId))
                            {
                                if (this.CompanyConcerdInfo[companyId].QueryFinished > 0)
                                {
                                    this.UpdateUI(this.CompanyConcerdInfo[companyId].PersonInfo);
                                }
                                else
                                {
                                    showLoading = true;
                                }
                                if (this.CompanyConcerdInfo[companyId].QueryFinished != 2)
                                {
                                    submit1 = true;
                                }
                            }
                            else
                            {
                                showLoading = true;
                                submit1 = true;
                            }
                            if (submit1)
                            {
                                rootTask = new TaskData(QueryType.GetCompanyConcerdPerson, ClickType.ShowDetail, companyId, companyId, null, null);
                            }
                        }
                        else if (e.EnterInfo.pubActName == "外部联系人")
                        {
                            // External contacts follow the same rules as the followed-users cache,
                            // with GetCompanyExternalContact as the query type.
                            if (this.ExternalContactInfo.ContainsKey(companyId))
                            {
                                if (this.ExternalContactInfo[companyId].QueryFinished > 0)
                                {
                                    this.UpdateUI(this.ExternalContactInfo[companyId].PersonInfo);
                                }
                                else
                                {
                                    showLoading = true;
                                }
                                if (this.ExternalContactInfo[companyId].QueryFinished != 2)
                                {
                                    submit1 = true;
                                }
                            }
                            else
                            {
                                submit1 = true;
                                showLoading = true;
                            }
                            if (submit1)
                            {
                                rootTask = new TaskData(QueryType.GetCompanyExternalContact, ClickType.ShowDetail, companyId, companyId, null, null);
                            }
                        }
                        // At most one query is started per click at this level, and it is started
                        // before the loading state is drawn.
                        if (rootTask != null)
                        {
                            new QueryHandler(Query.QueryResult).BeginInvoke(ref rootTask, ref this.CompanyConcerdInfo,
                                ref this.ExternalContactInfo, ref this.infolist, ref this.AllMemidInDepartment, ref this.MyFriendInfoList,
                                ref this.listconcerd11, ref this.ListGroupInfo1, new AsyncCallback(this.CallBackQuery), rootTask);
                        }
                        // showLoading is set only when there is no data to show yet, so a view
                        // that is already drawn is not replaced by the loading state.
                        if (showLoading)
                        {
                            this.UpdateUI(ShowUIState.ShowLoading, (List<Func.CompanyStructureInfo>)null,
                                (List<Func.PersonInDepartment>)null, "", "", "", "");
                        }
                        return;
                    }
                    // Below company level the parent comes from the event. A row id that matches a
                    // group in ListGroupInfo1 is treated as a group with parent "-6".
                    parentId = e.parentid;
                    string departmentid = e.EnterInfo.pubActId;
                    GroupInfo1 groupInfo = this.ListGroupInfo1.Where((GroupInfo1 group) => group.groupid == departmentid).FirstOrDefault();
                    if (groupInfo != null)
                    {
                        parentId = "-6";
                    }
                    else
                    {
                        // Other ids may be composite, and only the last segment is the department
                        // id; for example "C7|D3" becomes "D3".
                        string[] parts = e.EnterInfo.pubActId.Split(new char[]
                        {
                            '|'
                        });
                        departmentid = parts[parts.Length - 1];
                    }
                    // ShowExpand receives the normalised id, so the path stores bare department
                    // ids.
                    this.ShowExpand(departmentid, e.EnterInfo.pubActName, parentId);
                    submit1 = false;
                    // Three cases: an unfinished group shows loading and queries; a finished group
                    // is drawn from cache; a department is drawn from infolist only if
                    // GetMemberFinished is above 0 and its sub-departments are loaded, otherwise
                    // loading is shown and a query starts.
                    if (groupInfo != null)
                    {
                        if (!groupInfo.QueryFinished)
                        {
                            this.UpdateUI(ShowUIState.ShowLoading, (List<Func.CompanyStructureInfo>)null,
                                (List<Func.PersonInDepartment>)null, "", "", "", "");
                            submit1 = true;
                        }
                        else
                        {
                            this.ShowUI(groupInfo.groupid);
                        }
                    }
                    else if (this.infolist[companyId].ContainsKey(departmentid) && this.infolist[companyId][departmentid].GetMemberFinished > 0
                        && this.infolist[companyId][departmentid].GetSubdepartment)
                    {
                        this.ShowCompanyInfoUI(departmentid, companyId);
                    }
                    else
                    {
                        this.UpdateUI(ShowUIState.ShowLoading, (List<Func.CompanyStructureInfo>)null,
                            (List<Func.PersonInDepartment>)null, "", "", "", "");
                        submit1 = true;
                    }
                    // A cache hit ends here without starting a task.
                    if (!submit1)
                    {
                        return;
                    }
                    // The detail query defaults to GetDepartmentDetail and is switched to
                    // GetGroupDetail through QueryType11 for groups. ParentId carries the parent
                    // code with the task.
                    TaskData detailTask = new TaskData(QueryType.GetDepartmentDetail, ClickType.ShowDetail, companyId, departmentid, null, null);
                    if (parentId == "-6")
                    {
                        detailTask.QueryType11 = QueryType.GetGroupDetail;
                    }
                    detailTask.ParentId = parentId;
                    new QueryHandler(Query.QueryResult).BeginInvoke(ref detailTask, ref this.CompanyConcerdInfo,
                        ref this.ExternalContactInfo, ref this.infolist, ref this.AllMemidInDepartment, ref this.MyFriendInfoList,
                        ref this.listconcerd11, ref this.ListGroupInfo1, new AsyncCallback(this.CallBackQuery), detailTask);
                    return;
                }
                // UserItem ticks one row. A plain member is added on its own or merged into a
                // selected ancestor department. A department-type row gathers all its members from
                // cache or through a query.
                case _CUSTOM_CONTROLS._ChatListBox.ClickType.UserItem:
                {
                    bool isDepartment = false;
                    string itemId = e.EnterInfo.pubActId;
                    string companyId = this.pathExpandControl1.Companyid;
                    // Composite ids are cut down to their last segment so they match the keys of
                    // CurrentItemId and CurrentItemName.
                    if (itemId.Contains("|"))
                    {
                        string[] parts = itemId.Split(new char[]
                        {
                            '|'
                        });
                        itemId = parts[parts.Length - 1];
                    }
                    if (this.CurrentItemId.ContainsKey(itemId))
                    {
                        isDepartment = this.CurrentItemId[itemId];
                    }
                    // isDepartment stays false for ids missing from CurrentItemId, so those are
                    // handled as single members.
                    if (!isDepartment)
                    {
                        List<string> list = new List<string>();
                        // Only a newly added id creates or extends an entry. An id that is already
                        // selected, or in HaveSelected, only gets the name check and the label
                        // refresh.
                        if (!this.FinalSelectID.Contains(itemId) && !this.HaveSelected.Contains(itemId))
                        {
                            this.FinalSelectID.Add(itemId);
                            list.Add(itemId);
                            bool inCurrentSelect = false;
                            string currentSelect = "";
                            // In the "特别关注" view the member always gets its own entry. In other
                            // views it joins an enclosing department entry on the current path if
                            // one is selected.
                            if (this.companyCombox1.Content == "我的好友" && this.companyCombox1.Content == "群聊" || this.companyCombox1.Content == "特别关注")
                            {
                                inCurrentSelect = false;
                            }
                            else
                            {
                                List<string> lastDepartments = this.pathExpandControl1.GetAllLastDepartment();
                                List<string> allItems = new List<string>();
                                this.selectedListBox1.GetAllItem(ref allItems);
                                for (int i = 0; i < allItems.Count; i++)
                                {
                                    if (allItems[i].Contains("|") && lastDepartments.Contains(allItems[i]))
                                    {
                                        inCurrentSelect = true;
                                        currentSelect = allItems[i];
                                    }
                                }
                            }
                            // The single-member entry is keyed by the bare id, with the department
                            // flag false and a one-id list.
                            if (!inCurrentSelect)
                            {
                                _ChatPanel.HaveSelectedItem.SelectedItem item = new
                                      _ChatPanel.HaveSelectedItem.SelectedItem(itemId, e.EnterInfo.pubActName, isDepartment, list);
                                this.selectedListBox1.Items.Add(item);
                            }
                            else
                            {
                                this.selectedListBox1.AddNewMemberToCurrentSelect(currentSelect, list);
                            }
                        }
                        // The name comes from CurrentItemName, which the view filled under the
                        // same normalised id.
                        if (!this.FinalSelectName.ContainsKey(itemId) && !this.HaveSelected.Contains(itemId))
                        {
                            this.FinalSelectName.Add(itemId, this.CurrentItemName[itemId]);
                        }
                        this.labelselect.Text = "已选择:" + this.FinalSelectID.Count.ToString() + "/1000";
                        return;
                    }
                    // From here on the row is a department-type item. The defaults are a count
                    // query with queryId set to the company id, and submit1 stays true until a
                    // cache hit clears it.
                    string selectKey = "";
                    QueryType queryType = QueryType.GetNumInDeaprtment;
                    string departmentName = "";
                    string parentId = "";
                    string lastDepartment = this.pathExpandControl1.GetLastDepartment(ref departmentName, ref parentId, ref companyId);
                    string selectName = e.EnterInfo.pubActName;
                    List<string> members = new List<string>();
                    submit1 = true;
                    string queryId = companyId;
                    string queryParentId = "";
                    // At company level the ticked row is a root category. Its key becomes
                    // companyId|-1, companyId|-3 or companyId|-4, and its label is the company
                    // name alone or the company name plus the category name.
                    if (parentId == companyId)
                    {
                        if (selectName == "组织架构")
                        {
                            selectName = this.companyCombox1.Content;
                            selectKey = companyId + "|-1";
                            // A finished cache for the whole organisation key is expanded directly
                            // into the final sets, skipping ids already present or in
                            // HaveSelected.
                            if (this.AllMemidInDepartment.ContainsKey(selectKey) && this.AllMemidInDepartment[selectKey].QueryFinished)
                            {
                                submit1 = false;
                                foreach (string memberId in this.AllMemidInDepartment[selectKey].MemberInfo.Keys)
                                {
                                    if (!this.FinalSelectID.Contains(memberId) && !this.HaveSelected.Contains(memberId))
                                    {
                                        this.FinalSelectID.Add(memberId);
                                        members.Add(memberId);
                                    }
                                    if (!this.FinalSelectName.ContainsKey(memberId) && !this.HaveSelected.Contains(memberId))
                                    {
                                        this.FinalSelectName.Add(memberId, this.AllMemidInDepartment[selectKey].MemberInfo[memberId]);
                                    }
                                }
                            }
                            else
                            {
                                queryType = QueryType.GetNumInDeaprtment;
                            }
                            // For the organisation root queryId is emptied, as in FullCheck,
                            // whichever way the cache check went.
                            queryId = "";
                        }
                        else if (selectName == "关注用户")
                        {
                            selectName = this.companyCombox1.Content + "关注用户";
                            selectKey = companyId + "|-3";
                            // The followed-users list is used only when QueryFinished is 2; a
                            // partial list (for example 1) leads to a GetCompanyConcerdPerson
                            // query instead. Names come from called.
                            if (this.CompanyConcerdInfo.ContainsKey(companyId) && this.CompanyConcerdInfo[companyId].QueryFinished == 2)
                            {
                                submit1 = false;
                                for (int j = 0; j < this.CompanyConcerdInfo[companyId].PersonInfo.Count; j++)
                                {
                                    string memId = this.CompanyConcerdInfo[companyId].PersonInfo[j].memId;
                                    if (!this.FinalSelectID.Contains(memId) && !this.HaveSelected.Contains(memId))
                                    {
                                        this.FinalSelectID.Add(memId);
                                        members.Add(memId);
                                    }
                                    if (!this.FinalSelectName.ContainsKey(memId) && !this.HaveSelected.Contains(memId))
                                    {
                                        this.FinalSelectName.Add(memId, this.CompanyConcerdInfo[companyId].PersonInfo[j].called);
                                    }
                                }
                            }
                            else
                            {
                                queryType = QueryType.GetCompanyConcerdPerson;
                            }
                        }
                        else if (selectName == "外部联系人")
                        {
                            selectName = this.companyCombox1.Content + "外部联系人";
                            selectKey = companyId + "|-4";
                            // External contacts use the same rule as followed users: only a
                            // QueryFinished value of 2 avoids the query.
                            if (this.ExternalContactInfo.ContainsKey(companyId) && this.ExternalContactInfo[companyId].QueryFinished == 2)
                            {
                                submit1 = false;
                                for (int k = 0; k < this.ExternalContactInfo[companyId].PersonInfo.Count; k++)
                                {
                                    string memId = this.ExternalContactInfo[companyId].PersonInfo[k].memId;
                                    if (!this.FinalSelectID.Contains(memId) && !this.HaveSelected.Contains(memId))
                                    {
                                        this.FinalSelectID.Add(memId);
                                        members.Add(memId);
                                    }
                                    if (!this.FinalSelectName.ContainsKey(memId) && !this.HaveSelected.Contains(memId))
                                    {
                                        this.FinalSelectName.Add(memId, this.ExternalContactInfo[companyId].PersonInfo[k].called);
                                    }
                                }
                            }
                            else
                            {
                                queryType = QueryType.GetCompanyExternalContact;
                            }
                        }
                    }
                    else if (parentId != "-3" && parentId != "-4")
                    {
                        // Parent "-5" has two modes. When State is 4 or 5 the row itself is
                        // selected as one member keyed by its full pubActId, with no query.
                        // Otherwise the row is looked up as a group in ListGroupInfo1.
                        if (parentId == "-5")
                        {
                            if (this.State == 4 || this.State == 5)
                            {
                                if (!this.FinalSelectID.Contains(e.EnterInfo.pubActId) && !this.HaveSelected.Contains(e.EnterInfo.pubActId))
                                {
                                    this.FinalSelectID.Add(e.EnterInfo.pubActId);
                                }
                                if (!this.FinalSelectName.ContainsKey(e.EnterInfo.pubActId) && !this.HaveSelected.Contains(e.EnterInfo.pubActId))
                                {
                                    this.FinalSelectName.Add(e.EnterInfo.pubActId, e.EnterInfo.pubActName);
                                }
                                selectKey = e.EnterInfo.pubActId;
                                selectName = e.EnterInfo.pubActName;
                                submit1 = false;
                                members.Add(selectKey);
                            }
                            else
                            {
                                // A group counts as cached only when it is in ListGroupInfo1 and
                                // QueryFinished is true; otherwise a GetGroupDetail query is set
                                // up, keyed by the group id.
                                GroupInfo1 groupInfo = this.ListGroupInfo1.Where((GroupInfo1 group) => group.groupid == e.EnterInfo.pubActId).FirstOrDefault();
                                if (groupInfo != null && groupInfo.QueryFinished)
                                {
                                    submit1 = false;
                                    // MembermMemid and MemberName are read as parallel lists, so
                                    // index l pairs each id with its name.
                                    for (int l = 0; l < groupInfo.MembermMemid.Count; l++)
                                    {
                                        string groupMemberId = groupInfo.MembermMemid[l];
                                        if (!this.FinalSelectID.Contains(groupMemberId) && !this.HaveSelected.Contains(groupMemberId))
                                        {
                                            this.FinalSelectID.Add(groupMemberId);
                                            members.Add(groupMemberId);
                                        }
                                        if (!this.FinalSelectName.ContainsKey(groupMemberId) && !this.HaveSelected.Contains(groupMemberId))
                                        {
                                            this.FinalSelectName.Add(groupMemberId, groupInfo.MemberName[l]);
                                        }
                                    }
                                }
                                else
                                {
                                    queryType = QueryType.GetGroupDetail;
                                }
                                queryId = e.EnterInfo.pubActId;
                                selectKey = e.EnterInfo.pubActId;
                            }
                        }
                        else if (parentId != "-6")
                        {
                            // For department views the key is companyId|itemId and queryParentId
                            // is the enclosing department's key, companyId|-1 at the root. For
                            // example, company C7 at department D3 ticking D9 gives "C7|D9" and
                            // "C7|D3".
                            selectKey = companyId + "|" + itemId;
                            queryId = e.EnterInfo.pubActId;
                            string[] idParts = queryId.Split(new char[]
                            {
                                '|'
                            });
                            queryId = idParts[idParts.Length - 1];
                            if (parentId == "-2")
                            {
                                queryParentId = companyId + "|-1";
                            }
                            else
                            {
                                queryParentId = companyId + "|" + lastDepartment;
                            }
                            // If the department's member list is cached and finished, it is
                            // expanded directly; otherwise the count query runs.
                            if (this.AllMemidInDepartment.ContainsKey(selectKey) && this.AllMemidInDepartment[selectKey].QueryFinished)
                            {
                                submit1 = false;
                                foreach (string memberId in this.AllMemidInDepartment[selectKey].MemberInfo.Keys)
                                {
                                    if (!this.FinalSelectID.Contains(memberId) && !this.HaveSelected.Contains(memberId))
                                    {
                                        this.FinalSelectID.Add(memberId);
                                        members.Add(memberId);
                                    }
                                    if (!this.FinalSelectName.ContainsKey(memberId) && !this.HaveSelected.Contains(memberId))
                                    {
                                        this.FinalSelectName.Add(memberId, this.AllMemidInDepartment[selectKey].MemberInfo[memberId]);
                                    }
                                }
                            }
                            else
                            {
                                queryType = QueryType.GetNumInDeaprtment;
                            }
                        }
                    }
                    // On a cache hit the same ancestor search as in FullCheck decides between a
                    // new entry and a merge. isDepartment is always true here because plain
                    // members returned earlier.
                    if (!submit1)
                    {
                        bool inCurrentSelect = false;
                        string currentSelect = "";
                        List<string> allLastDepartment = this.pathExpandControl1.GetAllLastDepartment();
                        List<string> allItems = new List<string>();
                        this.selectedListBox1.GetAllItem(ref allItems);
                        for (int m = 0; m < allItems.Count; m++)
                        {
                            if (allItems[m].Contains("|") && allLastDepartment.Contains(allItems[m]))
                            {
                                inCurrentSelect = true;
                                currentSelect = allItems[m];
                            }
                        }
                        if (!inCurrentSelect)
                        {
                            _ChatPanel.HaveSelectedItem.SelectedItem selectedEntry = new
                                  _ChatPanel.HaveSelectedItem.SelectedItem(selectKey, selectName, isDepartment, members);
                            this.selectedListBox1.Items.Add(selectedEntry);
                        }
                        else
                        {
                            this.selectedListBox1.AddNewMemberToCurrentSelect(currentSelect, members);
                        }
                        this.labelselect.Text = "已选择:" + this.FinalSelectID.Count.ToString() + "/1000";
                        return;
                    }
                    // On a cache miss the loading indicator is shown and a NumberOfStatistics task
                    // carries the key and label for the callback.
                    this.ShowCommonJiaZaiKuang();
                    TaskData taskData = new TaskData(queryType, ClickType.NumberOfStatistics,
                        companyId, queryId, selectKey, selectName);
                    QueryHandler queryHandler = new QueryHandler(Query.QueryResult);
                    // ParentId is set after construction to pass queryParentId with the task; it
                    // stays empty for category and group selections.
                    taskData.ParentId = queryParentId;
                    queryHandler.BeginInvoke(ref taskData, ref this.CompanyConcerdInfo, ref this.ExternalContactInfo,
                        ref this.infolist, ref this.AllMemidInDepartment, ref this.MyFriendInfoList, ref this.listconcerd11,
                        ref this.ListGroupInfo1, new AsyncCallback(this.CallBackQuery), taskData);
                    return;
                }
                // CancelCheck unticks one row. It uses the same key rules as UserItem so that it
                // can find the matching entry.
                case _CUSTOM_CONTROLS._ChatListBox.ClickType.CancelCheck:
                {
                    bool isDepartment = false;
                    string itemId = e.EnterInfo.pubActId;
                    if (itemId.Contains("|"))
                    {
                        string[] parts = itemId.Split(new char[]
                        {
                            '|'
                        });
                        itemId = parts[parts.Length - 1];
                    }
                    if (this.CurrentItemId.ContainsKey(itemId))
                    {
                        isDepartment = this.CurrentItemId[itemId];
                    }
                    string selectKey = "";
                    string departmentName = "";
                    string companyId = "";
                    string parentId = "";
                    string lastDepartment = this.pathExpandControl1.GetLastDepartment(ref departmentName, ref parentId, ref companyId);
                    // For a department row the key is rebuilt: companyId|-1, -3 or -4 at company
                    // level, the bare item id under parent "-5", and companyId|itemId elsewhere.
                    if (isDepartment)
                    {
                        if (parentId == companyId)
                        {
                            if (e.EnterInfo.pubActName == "组织架构")
                            {
                                selectKey = companyId + "|-1";
                            }
                            else if (e.EnterInfo.pubActName == "关注用户")
                            {
                                selectKey = companyId + "|-3";
                            }
                            else if (e.EnterInfo.pubActName == "外部联系人")
                            {
                                selectKey = companyId + "|-4";
                            }
                        }
                        else if (parentId != "-3" && parentId != "-4")
                        {
                            if (parentId == "-5")
                            {
                                selectKey = itemId;
                            }
                            else
                            {
                                selectKey = companyId + "|" + itemId;
                            }
                        }
                        List<string> currentMembers = new List<string>();
                        bool found = false;
                        // GetCurrentSelect reports through found whether an entry with this key
                        // exists, and returns its members.
                        this.selectedListBox1.GetCurrentSelect(selectKey, ref currentMembers, ref found);
                        // If the department has its own entry, all of its members leave the final
                        // sets and the row is removed from both lists.
                        if (found)
                        {
                            for (int n = 0; n < currentMembers.Count; n++)
                            {
                                if (this.FinalSelectID.Contains(currentMembers[n]))
                                {
                                    this.FinalSelectID.Remove(currentMembers[n]);
                                }
                                if (this.FinalSelectName.ContainsKey(currentMembers[n]))
                                {
                                    this.FinalSelectName.Remove(currentMembers[n]);
                                }
                            }
                            this.selectedListBox1.RemoveItem(selectKey);
                            this.chatListBox1.RemoveItem(e.EnterInfo.pubActId);
                            this.labelselect.Text = "已选择:" + this.FinalSelectID.Count.ToString() + "/1000";
                        }
                        else if (this.AllMemidInDepartment.ContainsKey(selectKey))
                        {
                            // Without its own entry the department was merged into an ancestor
                            // entry. Its cached member ids are copied to a list that drives both
                            // the set removal and DeleteMember; ids in HaveSelected are left in
                            // place.
                            List<string> departmentMembers = new List<string>();
                            foreach (string memberid in this.AllMemidInDepartment[selectKey].MemberInfo.Keys)
                            {
                                departmentMembers.Add(memberid);
                            }
                            for (int memberIndex = 0; memberIndex < departmentMembers.Count; memberIndex++)
                            {
                                if (this.FinalSelectID.Contains(departmentMembers[memberIndex]) && !this.HaveSelected.Contains(departmentMembers[memberIndex]))
                                {
                                    this.FinalSelectID.Remove(departmentMembers[memberIndex]);
                                }
                                if (this.FinalSelectName.ContainsKey(departmentMembers[memberIndex]) && !this.HaveSelected.Contains(departmentMembers[memberIndex]))
                                {
                                    this.FinalSelectName.Remove(departmentMembers[memberIndex]);
                                }
                            }
                            // The enclosing entry defaults to selectKey itself. It is replaced by
                            // the last selected key that names a department on the current path.
                            string enclosingKey = selectKey;
                            List<string> lastDepartments = this.pathExpandControl1.GetAllLastDepartment();
                            List<string> allItems = new List<string>();
                            this.selectedListBox1.GetAllItem(ref allItems);
                            for (int i = 0; i < allItems.Count; i++)
                            {
                                if (allItems[i].Contains("|") && lastDepartments.Contains(allItems[i]))
                                {
                                    enclosingKey = allItems[i];
                                }
                            }
                            this.selectedListBox1.DeleteMember(enclosingKey, departmentMembers);
                            this.labelselect.Text = "已选择:" + this.FinalSelectID.Count.ToString() + "/1000";
                        }
                        else
                        {
                            // Without a cache a count query is started for the department id under
                            // the rebuilt key.
                            this.ShowCommonJiaZaiKuang();
                            TaskData taskData = new TaskData(QueryType.GetNumInDeaprtment, ClickType.NumberOfStatistics,
                                companyId, itemId, selectKey, e.EnterInfo.pubActName);
                            // select is set false only here in this file, which marks this task as
                            // a deselection, unlike the selection tasks above.
                            taskData.select = false;
                            new QueryHandler(Query.QueryResult).BeginInvoke(ref taskData, ref this.CompanyConcerdInfo,
                                ref this.ExternalContactInfo, ref this.infolist, ref this.AllMemidInDepartment, ref this.MyFriendInfoList,
                                ref this.listconcerd11, ref this.ListGroupInfo1, new AsyncCallback(this.CallBackQuery), taskData);
                        }
                    }
                    else
                    {
                        // A plain member's parent key is computed the same way as queryParentId in
                        // UserItem: companyId|-1 at the root, otherwise companyId|lastDepartment.
                        string parentKey = "";
                        if (parentId == "-2")
                        {
                            parentKey = companyId + "|-1";
                        }
                        else
                        {
                            parentKey = companyId + "|" + lastDepartment;
                        }
                        selectKey = itemId;
                        if (this.FinalSelectID.Contains(selectKey))
                        {
                            this.FinalSelectID.Remove(selectKey);
                        }
                        if (this.FinalSelectName.ContainsKey(selectKey))
                        {
                            this.FinalSelectName.Remove(selectKey);
                        }
                        // The member may be stored as its own entry or inside the parent
                        // department's entry, so both removals are attempted.
                        this.selectedListBox1.RemoveItem(selectKey);
                        List<string> removed = new List<string>();
                        removed.Add(selectKey);
                        this.selectedListBox1.DeleteMember(parentKey, removed);
                        this.chatListBox1.RemoveItem(e.EnterInfo.pubActId);
                        this.labelselect.Text = "已选择:" + this.FinalSelectID.Count.ToString() + "/1000";
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Handles clicks in the selected panel. Only the 亲密按钮选择 type does anything: the ids in
        /// Removeid leave the final sets, and the matching row in chatListBox1 is unticked.
        /// </summary>
        private void SelectedItemClick(object sender, _CustomChatPanel.ClickItemEventArgs e)
        {
            try
            {
                _CustomChatPanel.ClickType type = e.Type;
                if (type == _CustomChatPanel.ClickType.亲密按钮选择)
                {
                    string pubActId = e.EnterInfo.pubActId;
                    // Removeid lists every member id behind the removed entry: a single id or a
                    // grouped department's members.
                    List<string> removeid = e.Removeid;
                    for (int i = 0; i < removeid.Count; i++)
                    {
                        if (this.FinalSelectID.Contains(removeid[i]))
                        {
                            this.FinalSelectID.Remove(removeid[i]);
                        }
                        if (this.FinalSelectName.ContainsKey(removeid[i]))
                        {
                            this.FinalSelectName.Remove(removeid[i]);
                        }
                    }
                    // A combined entry with a composite key affects the chat list only when its
                    // company matches the company on the current path. Entries of other companies
                    // just leave the sets.
                    if (e.IsCombination)
                    {
                        if (pubActId.Contains("|"))
                        {
                            string[] parts = pubActId.Split(new char[]
                            {
                                '|'
                            });
                            string lastPart = parts[parts.Length - 1];
                            string firstPart = parts[0];
                            string departmentName = "";
                            string parentId = "";
                            string companyId = "";
                            string lastDepartment = this.pathExpandControl1.GetLastDepartment(ref departmentName, ref parentId, ref companyId);
                            // For the organisation entry (last part "-1"), the category row is
                            // unticked at company level, or every row is unticked when viewing the
                            // organisation root.
                            if (companyId == firstPart)
                            {
                                if (lastPart == "-1")
                                {
                                    if (parentId == companyId)
                                    {
                                        this.chatListBox1.RemoveItem(pubActId);
                                    }
                                    else if (parentId == "-2")
                                    {
                                        this.chatListBox1.CancelSelectAll(this.FinalSelectID);
                                    }
                                }
                                else if (this.chatListBox1.FindItem(pubActId) == null)
                                {
                                    // If the key is not a visible row but equals the key of the
                                    // department being viewed, for example "C7|D3" while inside
                                    // D3, every row is unticked; a visible row is simply removed.
                                    if (companyId + "|" + lastDepartment == pubActId)
                                    {
                                        this.chatListBox1.CancelSelectAll(this.FinalSelectID);
                                    }
                                }
                                else
                                {
                                    this.chatListBox1.RemoveItem(pubActId);
                                }
                            }
                        }
                        else
                        {
                            // Combined keys without "|" and single-member entries remove only
                            // their own row.
                            this.chatListBox1.RemoveItem(pubActId);
                        }
                    }
                    else
                    {
                        this.chatListBox1.RemoveItem(pubActId);
                    }
                    this.labelselect.Text = "已选择:" + this.FinalSelectID.Count.ToString() + "/1000";
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the handler, so the label may stay stale. It is logged with
                // the time only when Func.LogErrorWrite is set, and otherwise ignored.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SelectedItemClick:" + ex.Message);
                }
            }
        }
    }
}
