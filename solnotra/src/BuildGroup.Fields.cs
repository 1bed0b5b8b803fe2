/*
 * Backs a member-picker dialog. The constructor wires the list, combo, path and selected-list
 * events before loading data through SetData, which Init reuses when the dialog is opened again.
 * Background queries receive the picker's caches by ref and give them back in CallBackQuery. That
 * callback either keeps paging through a department or switches to the UI thread to redraw
 * whichever list the combo box still shows. Department ticks are applied in
 * SelectDepartmentMembers, which keeps the chosen ids, their names, the selected list and the
 * counter label in step.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;
using solnotra.Tool;
using static solnotra.About;

namespace solnotra
{
    // The constructor, Init, fields and query callback of BuildGroup that its other parts use and
    // no part declares.
    public partial class BuildGroup : CCWin.SkinMain
    {
        #region 系统函数
        /// <summary>
        /// Win32 lookup of a top-level window by class name or title.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        /// <summary>
        /// Win32 call that gives a window handle a new parent window.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
        #endregion

        /// <summary>
        /// 点击确定（或关闭）时通知主窗体
        /// </summary>
        public event ClickEventHandler ClickSend;

        #region 名片参数（发送名片时由主窗体设置）
        /// <summary>
        /// These start as empty strings, so they are never null before the main form sets them.
        /// </summary>
        public string SendCardPhone = "";
        public string avatr = "";
        public string CardMemberid = "";
        public string CardNickName = "";
        #endregion

        /// <summary>
        /// 0 创建群聊，1 添加新成员，2 转让，3 创建多人聊天，4 发送名片，5 发送企业名片
        /// </summary>
        private int State = 0;
        /// <summary>
        /// Replaced on every SetData call, together with State.
        /// </summary>
        private string Groupid = "";
        /// <summary>
        /// 已在群中（不可再选）的人员
        /// </summary>
        private List<string> HaveSelected = new List<string>();
        /// <summary>
        /// FinalSelectID keeps the order in which ids were chosen, and FinalSelectName maps each id
        /// to its display name. SelectDepartmentMembers always adds or removes an id in both at
        /// once.
        /// </summary>
        private List<string> FinalSelectID = new List<string>();
        private Dictionary<string, string> FinalSelectName = new Dictionary<string, string>();
        /// <summary>
        /// 当前列表中的条目：id → 是否为部门
        /// </summary>
        private Dictionary<string, bool> CurrentItemId = new Dictionary<string, bool>();
        private Dictionary<string, string> CurrentItemName = new Dictionary<string, string>();

        /// <summary>
        /// These lists are passed by ref to the background query, and EndInvoke writes back
        /// whatever instance the query produced.
        /// </summary>
        private List<Func.MyFriendInfo> MyFriendInfoList = new List<Func.MyFriendInfo>();
        private List<Func.SpecialConcerd> listconcerd11 = new List<Func.SpecialConcerd>();
        private List<GroupInfo1> ListGroupInfo1 = new List<GroupInfo1>();
        /// <summary>
        /// 公司id → (部门id → 部门及其成员)
        /// </summary>
        private Dictionary<string, Dictionary<string, Func.SubCompanyStructure>> infolist = new Dictionary<string, Dictionary<string, Func.SubCompanyStructure>>();
        /// <summary>
        /// Filled by ref from the background query. AllMemidInDepartment is keyed by department id
        /// and holds a QueryFinished flag and a MemberInfo map from id to name.
        /// </summary>
        private Dictionary<string, ConcerdPersonInfo> CompanyConcerdInfo = new Dictionary<string, ConcerdPersonInfo>();
        private Dictionary<string, ConcerdPersonInfo> ExternalContactInfo = new Dictionary<string, ConcerdPersonInfo>();
        private Dictionary<string, DepartmentMemberInfo> AllMemidInDepartment = new Dictionary<string, DepartmentMemberInfo>();
        private Dictionary<string, string> CompanyPPIDAndDepIDInfo = new Dictionary<string, string>();

        private jiazaikuang jiazai;
        private PictureBox qingchu;
        private bool Click1 = false;
        private int margin = 8;

        /// <summary>
        /// InitializeComponent must run first, because the event hookups and SetData below
        /// dereference the designer controls.
        /// </summary>
        public BuildGroup(string title, List<Func.PersonInAllCompany> allcompany, List<Func.MyFriendInfo> myfriend, List<Func.GroupInfo> mygroup, int state, List<string> havecheck, string groupid, List<Func.SpecialConcerd> concerd)
        {
            InitializeComponent();
            chatListBox1.ClickImage += new _CUSTOM_CONTROLS.ChatListBox.ClickEventHandler(ClickItem);
            chatListBox1.ClickVScroll += new _CUSTOM_CONTROLS.ChatListBox.ClickVScrollHandler(ClickChatlistboxVScroll);
            companyCombox1.ClickDropUp += new CustomControl.CompanyCombox.ClickEventHandler(ClickComboxHandler1);
            pathExpandControl1.ImageNext = Properties.Resources.lu_jing_jian_tou;
            selectedListBox1.QingchuStatus1 = Properties.Resources.qing_chu_1;
            selectedListBox1.QingchuStatus2 = Properties.Resources.qing_chu_2;
            selectedListBox1.QingchuStatus3 = Properties.Resources.qing_chu_3;
            chatListBox1.SlectedStatus1 = Properties.Resources.dan_xuan_kuang_1;
            chatListBox1.SlectedStatus2 = Properties.Resources.dan_xuan_kuang_2;
            chatListBox1.SlectedStatus3 = Properties.Resources.dan_xuan_kuang_3;
            chatListBox1.SlectedStatus4 = Properties.Resources.dan_xuan_kuang_4;
            chatListBox1.SlectedStatus5 = Properties.Resources.dan_xuan_kuang_5;
            chatListBox1.SlectedStatus6 = Properties.Resources.dan_xuan_kuang_6;
            pathExpandControl1.ClickVScroll += new _ChatPanel.PathExpand.PathExpandControl.ClickVScrollHandler(ClickPathExpandHandler);
            selectedListBox1.ClickImage += new _ChatPanel.HaveSelectedItem.SelectedListBox.ClickEventHandler(SelectedItemClick);
            SetData(title, allcompany, myfriend, mygroup, state, havecheck, groupid, concerd);
        }

        /// <summary>
        /// Casts the enum to int so it lands in the same State numbering as the other constructor.
        /// </summary>
        public BuildGroup(string title, List<Func.PersonInAllCompany> allcompany, List<Func.MyFriendInfo> myfriend, List<Func.GroupInfo> mygroup, MainForm.CreateComponentType type, List<string> havecheck, string groupid, List<Func.SpecialConcerd> concerd)
            : this(title, allcompany, myfriend, mygroup, (int)type, havecheck, groupid, concerd)
        {
        }

        /// <summary>
        /// 再次打开时重新设置并显示好友列表（首次打开由Load显示）
        /// </summary>
        public void Init(string title, List<Func.PersonInAllCompany> allcompany, List<Func.MyFriendInfo> myfriend, List<Func.GroupInfo> mygroup, int state, List<string> havecheck, string groupid, List<Func.SpecialConcerd> concerd)
        {
            // SetData runs first so the search panel and friend list are rebuilt from the new data
            // and an emptied selection.
            SetData(title, allcompany, myfriend, mygroup, state, havecheck, groupid, concerd);
            InitPanelSearch();
            ShowMyFriendInfo();
        }

        public void Init(string title, List<Func.PersonInAllCompany> allcompany, List<Func.MyFriendInfo> myfriend, List<Func.GroupInfo> mygroup, MainForm.CreateComponentType type, List<string> havecheck, string groupid, List<Func.SpecialConcerd> concerd)
        {
            Init(title, allcompany, myfriend, mygroup, (int)type, havecheck, groupid, concerd);
        }

        /// <summary>
        /// Null arguments become empty lists, so later loops never see null. infolist only gains
        /// company keys and is never cleared here, so department structures loaded before survive a
        /// reopen.
        /// </summary>
        private void SetData(string title, List<Func.PersonInAllCompany> allcompany, List<Func.MyFriendInfo> myfriend, List<Func.GroupInfo> mygroup, int state, List<string> havecheck, string groupid, List<Func.SpecialConcerd> concerd)
        {
            labeltitle.Text = title;
            State = state;
            Groupid = groupid;
            HaveSelected = havecheck ?? new List<string>();
            AllCompanyInfo = allcompany ?? new List<Func.PersonInAllCompany>();
            MyFriendInfoList = myfriend ?? new List<Func.MyFriendInfo>();
            listconcerd11 = concerd ?? new List<Func.SpecialConcerd>();
            // Keeps only each group's id and name.
            ListGroupInfo1 = new List<GroupInfo1>();
            if (mygroup != null)
            {
                for (int i = 0; i < mygroup.Count; i++)
                {
                    ListGroupInfo1.Add(new GroupInfo1(mygroup[i].groupId, mygroup[i].groupName));
                }
            }
            FinalSelectID.Clear();
            FinalSelectName.Clear();
            selectedListBox1.Items.Clear();
            // Matches the FinalSelectID and FinalSelectName that were just cleared.
            labelselect.Text = "已选择:0/1000";
            // 下拉框：好友、群聊、特别关注，然后是所在的各公司
            List<string> items = new List<string>() { "我的好友", "群聊", "特别关注" };
            // With two companies, for example, the combo holds five entries: the three fixed
            // lists, then the company names in AllCompanyInfo order.
            for (int i = 0; i < AllCompanyInfo.Count; i++)
            {
                items.Add(AllCompanyInfo[i].companyName);
                if (!infolist.ContainsKey(AllCompanyInfo[i].ppId))
                {
                    infolist.Add(AllCompanyInfo[i].ppId, new Dictionary<string, Func.SubCompanyStructure>());
                }
            }
            companyCombox1.Items = items;
            // The dialog always starts on the friend list.
            companyCombox1.Content = "我的好友";
        }

        /// <summary>
        /// 显示群成员（路径的最后一级已是该群）
        /// </summary>
        private void ShowUI(string groupid)
        {
            BackToRaw();
        }

        /// <summary>
        /// 后台查询结束：取回按引用填好的数据，再按查询类型刷新界面
        /// </summary>
        private void CallBackQuery(IAsyncResult ar)
        {
            try
            {
                // AsyncState is the TaskData passed as the last BeginInvoke argument. EndInvoke
                // then copies the query's ref results back into these fields.
                TaskData task = (TaskData)ar.AsyncState;
                QueryHandler handler = (QueryHandler)((AsyncResult)ar).AsyncDelegate;
                string result = handler.EndInvoke(ref task, ref CompanyConcerdInfo, ref ExternalContactInfo, ref infolist, ref AllMemidInDepartment, ref MyFriendInfoList, ref listconcerd11, ref ListGroupInfo1, ar);
                // A reply counts as failed when it is empty or contains the login-required text.
                bool failed = string.IsNullOrEmpty(result) || result.Contains("需要登录");
                // Department tallies are handled before the failure check, so a failed page still
                // ends with the selection applied from the members gathered so far.
                if (task.clicktype == ClickType.NumberOfStatistics)
                {
                    // 部门人员未取完时继续翻页，取完后再选中或取消整个部门
                    if (!failed && AllMemidInDepartment.ContainsKey(task.rightid) && !AllMemidInDepartment[task.rightid].QueryFinished)
                    {
                        // Sends the same task again with this same callback. Pages keep being
                        // fetched on pool threads until the department's QueryFinished is set.
                        new QueryHandler(Query.QueryResult).BeginInvoke(ref task, ref CompanyConcerdInfo, ref ExternalContactInfo, ref infolist, ref AllMemidInDepartment, ref MyFriendInfoList, ref listconcerd11, ref ListGroupInfo1, new AsyncCallback(CallBackQuery), task);
                        return;
                    }
                    // The callback runs off the UI thread, so control updates are marshalled
                    // through Invoke. The loading box is hidden only after the selection has been
                    // applied.
                    Invoke(new EventHandler(delegate { SelectDepartmentMembers(task); }));
                    HideCommonJiaZaiKuang();
                    return;
                }
                if (failed)
                {
                    ShowGetFailed();
                    return;
                }
                Invoke(new EventHandler(delegate
                {
                    // Each list case redraws only if the combo box still shows that list, so a
                    // late reply does not replace the view the user has switched to.
                    switch (task.QueryType11)
                    {
                        case QueryType.GetMyFriend:
                            if (companyCombox1.Content == "我的好友") ShowMyFriendInfo();
                            break;
                        case QueryType.GetMySpecialFriend:
                            if (companyCombox1.Content == "特别关注") ShowMyConcerd();
                            break;
                        case QueryType.GetMyGroup:
                            if (companyCombox1.Content == "群聊") ShowMyGroupInfo();
                            break;
                        case QueryType.GetGroupDetail:
                            ShowUI(task.showdepartmentid);
                            break;
                        case QueryType.GetDepartmentDetail:
                        case QueryType.GetDepartmentPersonDropDown:
                            if (!string.IsNullOrEmpty(task.showdepartmentid)) ShowCompanyInfoUI(task.showdepartmentid, task.companyid);
                            break;
                        case QueryType.GetCompanyConcerdPerson:
                            // This indexer throws if the query added no entry for companyid.
                            // Invoke rethrows that exception here, and the catch below handles it.
                            UpdateUI(CompanyConcerdInfo[task.companyid].PersonInfo);
                            break;
                        case QueryType.GetCompanyExternalContact:
                            UpdateUI(ExternalContactInfo[task.companyid].PersonInfo);
                            break;
                    }
                }));
            }
            catch (Exception ex)
            {
                // Exceptions are written to the log only when Func.LogErrorWrite is set; otherwise
                // they are dropped.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   BuildGroupCallBackQuery:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 部门人员取完后选中（或取消）整个部门
        /// </summary>
        private void SelectDepartmentMembers(TaskData task)
        {
            // Nothing happens if no member data came back for this department.
            if (!AllMemidInDepartment.ContainsKey(task.rightid))
            {
                return;
            }
            // Collects only the members whose state actually changes. For a department with A, B
            // and C, where A is already in the group and B is already chosen, selecting adds only
            // C, and deselecting removes only B.
            List<string> members = new List<string>();
            foreach (string memberId in AllMemidInDepartment[task.rightid].MemberInfo.Keys)
            {
                // People already in the group cannot be chosen, so the department's state never
                // touches them.
                if (HaveSelected.Contains(memberId))
                {
                    continue;
                }
                if (task.select && !FinalSelectID.Contains(memberId))
                {
                    FinalSelectID.Add(memberId);
                    FinalSelectName[memberId] = AllMemidInDepartment[task.rightid].MemberInfo[memberId];
                    members.Add(memberId);
                }
                if (!task.select && FinalSelectID.Contains(memberId))
                {
                    FinalSelectID.Remove(memberId);
                    FinalSelectName.Remove(memberId);
                    members.Add(memberId);
                }
            }
            if (task.select)
            {
                // Selecting adds one department entry that carries the newly added member ids.
                // Deselecting asks the list to drop exactly those ids under the department.
                selectedListBox1.Items.Add(new _ChatPanel.HaveSelectedItem.SelectedItem(task.rightid, task.name, true, members));
            }
            else
            {
                selectedListBox1.DeleteMember(task.rightid, members);
            }
            // The counter shows the current count against 1000.
            labelselect.Text = "已选择:" + FinalSelectID.Count.ToString() + "/1000";
        }

        /// <summary>
        /// 保存群组列表到本地
        /// </summary>
        private static void SaveMyGroupToXml(List<Func.GroupInfo> mygrouplist)
        {
            // Writes the group list to the local store named by Func's table name and database
            // settings.
            XmlHelper4.UpdateMyGroup(Func.GroupAndPersonInfoTabelName, Func.database, mygrouplist);
        }

        /// <summary>
        /// 保存好友列表到本地
        /// </summary>
        private static void SaveMyFriendToMyXml(List<Func.MyFriendInfo> myfriendlist)
        {
            // Copies only memId, NickName, note and Special into the XmlHelper form before it is
            // written.
            List<XmlHelper.MyFriend> list = new List<XmlHelper.MyFriend>();
            for (int i = 0; i < myfriendlist.Count; i++)
            {
                list.Add(new XmlHelper.MyFriend(myfriendlist[i].memId, myfriendlist[i].NickName, myfriendlist[i].note, myfriendlist[i].Special));
            }
            XmlHelper4.UpdateMyFriend(Func.GroupAndPersonInfoTabelName, Func.database, list);
        }
    }
}
