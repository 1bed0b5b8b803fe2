/*
 * Responds to the company drop-down and to clicks in the path-expand control of the group-building
 * form. Choosing a tab shows friends, group chats or followed people; choosing a company resets
 * the path control to that company's ppId and shows its first level. A click reads the last path
 * element. Unless that element's data already has a finished flag of 2, it starts
 * Query.QueryResult asynchronously through a QueryHandler, passing the form's shared lookup tables
 * by ref, with CallBackQuery as the completion callback. The two helpers scan infolist for one
 * company by department path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CCWin;
using _ChatPanel;
using _CUSTOM_CONTROLS;
using _CUSTOM_CONTROLS._ChatListBox;
using solnotra.CustomControl;
using static solnotra.Func;

namespace solnotra
{
    /// <summary>
    /// 构建群组
    /// </summary>
    public partial class BuildGroup : SkinMain
    {
        #region 切换公司

        #region 切換公司事件
        public void ClickChatlistboxVScroll(object sender, ClickItemEventArgs e)
        {
            string CompanyName = companyCombox1.Content;
            // The three fixed tabs have no department path, so clicks are ignored while one of
            // them is selected.
            switch (CompanyName)
            {
                case "我的好友":
                    return;
                case "群聊":
                    return;
                case "特别关注":
                    return;
                default:
                    break;
            }

            string lastName = "", lastParentId = "", lastId;
            // GetLastDepartment returns the last element's id and fills lastName and lastParentId
            // by ref; the branches below decide what to fetch from these three values.
            lastId = pathExpandControl1.GetLastDepartment(ref lastName, ref lastParentId); //文件路径中最后的元素
            string Id = pathExpandControl1.Companyid;

            // An element whose id equals its parent id is treated as a person rather than a
            // department and needs no query, except the root named "组织架构".
            if (lastId == lastParentId && lastName != "组织架构") //判断是部门还是个人
            {
                return;
            }
            else if (lastName == "组织架构")
            {
                // The root is resolved through CompanyPPIDAndDepIDInfo to the company's top
                // department id; a company without an entry is skipped.
                if (CompanyPPIDAndDepIDInfo.ContainsKey(Id))
                {
                    string OID = CompanyPPIDAndDepIDInfo[Id];

                    // Only a flag other than 2 starts a query, so a department whose members
                    // already reached 2 is not fetched again.
                    if (infolist[Id][OID].GetMemberFinished != 2)
                    {
                        TaskData data = new TaskData(QueryType.GetDepartmentPersonDropDown, ClickType.ShowDetail, Id, OID);
                        data.ParentId = lastParentId;
                        QueryHandler _ManualInvoker = new QueryHandler(Query.QueryResult);
                        // The delegate's BeginInvoke returns immediately; CallBackQuery runs when
                        // the query completes and receives data as its state object.
                        _ManualInvoker.BeginInvoke(ref data, ref CompanyConcerdInfo, ref ExternalContactInfo, ref infolist, ref AllMemidInDepartment, ref MyFriendInfoList, ref  listconcerd11, ref ListGroupInfo1, CallBackQuery, data);
                    }
                }
            }
            else if (lastName == "关注用户")
            {
                // Followed users and external contacts are keyed by company id alone, so the
                // company id is also passed in the department slot of TaskData.
                if (CompanyConcerdInfo[Id].QueryFinished != 2)
                {
                    TaskData data = new TaskData(QueryType.GetCompanyConcerdPerson, ClickType.ShowDetail, Id, Id);
                    data.clicktype = ClickType.ShowDetail;
                    QueryHandler _ManualInvoker = new QueryHandler(Query.QueryResult);
                    _ManualInvoker.BeginInvoke(ref data, ref CompanyConcerdInfo, ref ExternalContactInfo, ref infolist, ref AllMemidInDepartment, ref MyFriendInfoList, ref  listconcerd11, ref ListGroupInfo1, CallBackQuery, data);
                }
            }
            else if (lastName == "外部联系人")
            {
                if (ExternalContactInfo[Id].QueryFinished != 2)
                {
                    TaskData data = new TaskData(QueryType.GetCompanyExternalContact, ClickType.ShowDetail, Id, Id);
                    QueryHandler _ManualInvoker = new QueryHandler(Query.QueryResult);
                    _ManualInvoker.BeginInvoke(ref data, ref CompanyConcerdInfo, ref ExternalContactInfo, ref infolist, ref AllMemidInDepartment, ref MyFriendInfoList, ref  listconcerd11, ref ListGroupInfo1, CallBackQuery, data);
                }
            }
            else
            {
                // Any other element is a department; both the finished check and the query use
                // lastParentId as the department key.
                if (infolist[Id][lastParentId].GetMemberFinished != 2)
                {
                    TaskData data = new TaskData(QueryType.GetDepartmentPersonDropDown, ClickType.ShowDetail, Id,
                                                 lastParentId);
                    data.ParentId = lastParentId;
                    QueryHandler _ManualInvoker = new QueryHandler(Query.QueryResult);
                    _ManualInvoker.BeginInvoke(ref data, ref CompanyConcerdInfo, ref ExternalContactInfo, ref infolist, ref AllMemidInDepartment, ref MyFriendInfoList, ref  listconcerd11, ref ListGroupInfo1, CallBackQuery, data);
                }
            }
            return;
        }
        #endregion

        /// <summary>
        /// Returns the id of the first department in dictionary order whose deptIdPath does not end
        /// with parentdepartmentid and that still lacks subdepartments (getdepartment true) or
        /// finished members (false). For example, with parent "12", a department with path "1/12"
        /// is skipped and one with path "1/5" is returned. If no department qualifies, the result
        /// is an empty string.
        /// </summary>
        private string GetDepartmentOrMemberInfo(bool getdepartment, string companyid, string parentdepartmentid)
        {
            string data = string.Empty;
            if (getdepartment)
            {
                foreach (string key in infolist[companyid].Keys)
                {
                    if (infolist[companyid][key].deptIdPath.EndsWith(parentdepartmentid)
                         || infolist[companyid][key].GetSubdepartment == true) continue;
                    data = infolist[companyid][key].id;//条件
                    break;
                }
                return data;
            }
            else
            {
                foreach (string key in infolist[companyid].Keys)
                {
                    if (infolist[companyid][key].deptIdPath.EndsWith(parentdepartmentid)
                        || infolist[companyid][key].GetMemberFinished == 2) continue;
                    data = infolist[companyid][key].id;
                    break;
                }
            }
            return data;
        }


        /// <summary>
        /// 切换公司下拉框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="DropDown">是否下拉</param>
        public void ClickComboxHandler1(object sender, bool DropDown)
        {
            // The content is either one of the fixed tab labels or a company name.
            string tag = companyCombox1.Content;
            imageList1.Images.Clear();
            switch (tag)
            {
                case "我的好友":     // 显示我的好友
                    ShowMyFriendInfo();
                    break;
                case "群聊":         // 显示群聊
                    ShowMyGroupInfo();
                    break;
                case "特别关注":     // 特别关注人员
                    ShowMyConcerd();
                    break;
                default:             // 显示公司级结构
                    // Names are compared ordinally; if two companies share a name, the first match
                    // wins.
                    var info =
                        AllCompanyInfo.Where(
                            item =>
                            string.CompareOrdinal(item.companyName, tag) == 0).FirstOrDefault();
                    // 构建展开节点
                    if (info != null) pathExpandControl1.Companyid = info.ppId;
                    // An unknown name leaves the path control unchanged, but the search panel is
                    // still reset below.
                    if (info == null) break;
                    pathExpandControl1.Items.Clear();
                    // The path is cleared and then reseeded with the company alone, using its ppId
                    // as both the id and the parent id.
                    ShowExpand(info.ppId,
                               info.companyName, info.ppId);
                    ShowFirstGroup(info.ppId);
                    break;
            }
            // Runs after every branch, so search always reflects the newly shown view.
            InitPanelSearch();
        }

        /// <summary>
        /// 获取组织结构人员信息
        /// </summary>
        /// <param name="companyid"></param>
        /// <param name="parentdepartmentid"></param>
        /// <returns></returns>
        private List<string> GetAllPersonInfo(string companyid, string parentdepartmentid)
        {
            // Gathers the memIds of every department whose path does not end with
            // parentdepartmentid and that has a non-empty MemberList. A member listed in two
            // departments appears twice.
            var data = new List<string>();
            // Any exception, such as an unknown companyid, is swallowed, and the ids gathered so
            // far are returned, possibly none.
            try
            {
                foreach (string key in infolist[companyid].Keys)
                {
                    if (infolist[companyid][key].deptIdPath.EndsWith(parentdepartmentid)
                         || infolist[companyid][key].MemberList == null || infolist[companyid][key].MemberList.Count == 0) continue;
                    for (int i = 0; i < infolist[companyid][key].MemberList.Count; i++)
                    {
                        data.Add(infolist[companyid][key].MemberList[i].memId);
                    }
                }
            }
            catch
            {
            }

            return data;
        }

        #endregion
    }
}
