/*
 * Handles clicks on rows and headers of the left-hand chat list and decides, from the click type
 * in the event arguments, what appears in the right-hand area splitContainer1.Panel2. It first
 * hides the history, chat-settings, group-info and group-notice windows, then a switch over e.Type
 * runs one branch. Most branches look the clicked company or contact up in cached lists such as
 * Commonly, MyConcerd and CommonlyFriend, initialise a panel taken from RightPanelForm, then clear
 * Panel2 and add that panel. Data that is not cached is requested either by queueing a QueryPara
 * on Task or by running BackGroundQuery.QueryResult asynchronously with CallBackGroundUpdateUI as
 * the callback, so a panel is first drawn from cached data and refreshed when the result arrives.
 * Branches record the user's choice in LastChoice and OpenCommpany, and they tell the active left
 * tab apart by comparing SelectedIndex with the position of a picture box among panelleft's
 * children.
 */
using _CUSTOM_CONTROLS;
using CCWin;
using CCWin.SkinControl;
using solnotra.RightPanel;
using solnotra.Tool;
using static solnotra.Func;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Collections.Concurrent;
using _ChatListBox = _CUSTOM_CONTROLS._ChatListBox;
using MyCommpany = solnotra.XmlHelper.MyCommpany;

namespace solnotra
{
    public partial class MainForm : CCWin.SkinMain
    {
        #region ClickItem--单击企业列表右边触发的事件函数
        //单击企业列表右边触发的事件函数
        private void ClickItem(object sender, _CUSTOM_CONTROLS._ChatListBox.ClickItemEventArgs e)
        {
            // The hiding runs in its own try block with an empty catch. If hiding one window
            // throws, the windows after it stay visible, but the click is still handled by the
            // second try block below.
            try
            {
                //当选其他左边列表,不是通讯录时,将home,群设置和群公告窗口隐藏
                if (history!=null&&history.Visible)
                {
                    // Hide only makes the window invisible and does not dispose it, so the same
                    // instance stays in its field. The null checks cover windows that were never
                    // created.
                    history.Hide();
                }

                if ((this.ChatSetForm != null) && (this.ChatSetForm.Visible))
                {
                    this.ChatSetForm.Hide();
                }

                if ((GroupInfo != null) && (GroupInfo.Visible))
                {
                    GroupInfo.Hide();
                }

                if ((GroupNoticeForm != null) && (GroupNoticeForm.Visible))
                {
                    GroupNoticeForm.Hide();
                }
              
            }
            catch
            {
            }
            // This try block covers the whole dispatch. An exception in any branch ends the
            // handler and goes to the logging catch at the bottom. Whatever that branch had
            // already changed (Panel2 cleared, LastChoice or OpenCommpany updated) stays changed.
            try
            {
                // state becomes true only when a row with an empty company id matched a tool name
                // and the matching tool form was loaded. The company-lookup steps in the 我的企业表头
                // branch read it afterwards.
                bool state = false;
                var type = e.Type;
                // Each case handles one kind of row or header in chatListBox1. A click type with
                // no case here leaves everything unchanged except the windows hidden above.
                switch (type)
                {
                      
                    // Opens an information card instead of a right-hand panel. The active tab
                    // picks the card: under pictureBoxxiaoxi the person card for the id is
                    // requested, under pictureBoxchangyong the company card. Under any other tab
                    // nothing happens apart from EnterFocus being cleared.
                    case _CUSTOM_CONTROLS._ChatListBox.ClickType.左下角头像或名称:
                        {

                            // This branch sets EnterFocus to false. The branches for company
                            // headers, switching company and unpinning set it to true.
                            chatListBox1.EnterFocus = false;
                            // Every branch in this handler tells which left tab is active with
                            // this kind of test: SelectedIndex against the index of a picture box
                            // in panelleft.Controls. Reordering panelleft's children would change
                            // these indexes.
                            if (this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxxiaoxi))//如果上次选择的是消息,上次点击的那一条表头还有效
                            {
                                // ShowCommonJiaZaiKuang runs before the query is queued. Only
                                // pubActId and SearchType11 are set on a QueryPara built with the
                                // parameterless constructor, and the query type tells the consumer
                                // of Task which card to fetch.
                                ShowCommonJiaZaiKuang();
                                QueryPara cardQuery = new QueryPara();
                                cardQuery.pubActId = e.EnterInfo.pubActId;
                                cardQuery.SearchType11 = SearchQueryType.QueryPersonInfoAndShowCard;
                                // Task resolves to a member that has an Enqueue method, not to the
                                // System.Threading.Tasks type, which has none. The query is
                                // handled later, so this handler returns without waiting for the
                                // card.
                                Task.Enqueue(cardQuery);

                            }
                            else if (this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxchangyong))
                            {//如果上次选择的是云企业,上次点击的那一条表头还有效
                                ShowCommonJiaZaiKuang();
                                QueryPara cardQuery = new QueryPara();
                                cardQuery.pubActId = e.EnterInfo.pubActId;
                                // Same request as the message-tab case, keyed by the same
                                // pubActId, but with the company-card query type.
                                cardQuery.SearchType11 = SearchQueryType.QueryCompanyInfoAndShowCard;

                               Task.Enqueue(cardQuery);
                            
                            }
                        }

                        break;
                    // The shape of pubActId picks the sub-case. An empty id or one longer than one
                    // character means the user's own entry or a company. A one-character id means
                    // one of the fixed contact groups, which is then chosen by its name. Example:
                    // "" goes to the CompanyLogo notice, "12345" goes to the company structure,
                    // "0" goes to the group checks.
                    case _CUSTOM_CONTROLS._ChatListBox.ClickType.我的关注表头:
                        {
                            chatListBox1.EnterFocus = false;
                            // IsNullOrEmpty short-circuits the OR, so a null id never reaches
                            // .Length. Note that "0" (length 1) is not a company id here even
                            // though it is not empty.
                            if ((string.IsNullOrEmpty(e.EnterInfo.pubActId)) || (e.EnterInfo.pubActId.Length > 1)) //企业进来,或者本人
                            {
                                // For a non-empty id the CompanyStructure panel is shown for the
                                // user's current company held in Func.Mylistitem, not for the
                                // clicked id. The clicked id is only stored in
                                // LastChoice.selectedconcerd.
                                if (!string.IsNullOrEmpty(e.EnterInfo.pubActId))//费本企业
                                {
                                    // The company id the CompanyStructure panel already holds is
                                    // read first, so Init runs only when that id differs from the
                                    // current company. Clicking again for the same company reuses
                                    // the panel as it is.
                                    string temppubActId = ((RightPanel.CompanyStructure)RightPanelForm[PanelName.CompanyStructure]).GetCompanyID();

                                    // When called from a non-UI thread, the work is marshalled
                                    // with Invoke, which blocks until the UI thread has run it. On
                                    // the UI thread the same steps run directly. Both arms must be
                                    // kept identical when either one is changed.
                                    if (this.InvokeRequired)
                                    {
                                        this.Invoke(new EventHandler((a, c) =>
                                        {
                                            // Panel2 is cleared before a panel is added, so it
                                            // holds a single child. The 快速入口 name checks in other
                                            // branches read Controls[0] and depend on this.
                                            splitContainer1.Panel2.Controls.Clear();

                                            if (temppubActId != Func.Mylistitem.pubActId)
                                            {
                                                ((RightPanel.CompanyStructure)RightPanelForm[PanelName.CompanyStructure]).Init(Func.Mylistitem.pubActId, Func.Mylistitem.pubActName);
                                            }
                                            Control shownPanel = RightPanelForm[PanelName.CompanyStructure];
                                            splitContainer1.Panel2.Controls.Add(shownPanel);
                                        }));
                                    }
                                    else
                                    {
                                        splitContainer1.Panel2.Controls.Clear();
                                        if (temppubActId != Func.Mylistitem.pubActId)
                                        {
                                            ((RightPanel.CompanyStructure)RightPanelForm[PanelName.CompanyStructure]).Init(Func.Mylistitem.pubActId, Func.Mylistitem.pubActName);
                                        }
                                        Control shownPanel = RightPanelForm[PanelName.CompanyStructure];
                                        splitContainer1.Panel2.Controls.Add(shownPanel);
                                    }

                                    // The company id is stored as a string. The fixed groups below
                                    // store "0" to "3" in the same field.
                                    LastChoice.selectedconcerd = e.EnterInfo.pubActId;


                                }
                                else //本人或者机器人
                                {
                                    // Own entry or robot, with an empty id: the CompanyLogo panel
                                    // replaces Panel2 and a small notice asks the user to switch
                                    // to one of their companies.
                                    splitContainer1.Panel2.Controls.Clear();
                                    Control shownPanel = RightPanelForm[PanelName.CompanyLogo];
                                    splitContainer1.Panel2.Controls.Add(shownPanel);
                                    // The notice is shown with Show, not ShowDialog, so the
                                    // handler carries on at once. TopMost keeps it above the main
                                    // window.
                                    TiShikuag a = new TiShikuag();
                                    a.Size = new Size(186, 34);
                                    a.SetTitle("请切换我的企业");
                                    a.StartPosition = FormStartPosition.Manual;
                                    // Centres the notice on the main form: half the size
                                    // difference, converted to screen coordinates. Example: form
                                    // 800×600, notice 186×34 gives client point (307, 283), which
                                    // PointToScreen then converts.
                                    a.Location = this.PointToScreen(new System.Drawing.Point((this.Width - a.Width) / 2, (this.Height - a.Height) / 2));
                                    a.TopMost = true;
                                    a.Show();
                                }

                            }
                            else//好友,哜,特别关注
                            {

                                // temlabelpanel collects the panel to show. The four name checks
                                // are separate ifs, so a name containing several keywords runs
                                // each matching block and the last match decides the panel. If no
                                // keyword matches, Panel2 stays as it was.
                                Control temlabelpanel = null;
                                if (e.EnterInfo.pubActName.Contains("电子人好友"))
                                {
                                    // The parameterless Init runs first, before the query state is
                                    // read, and the cached list is filled in after it.
                                    if (this.InvokeRequired)
                                    {
                                        this.Invoke(new EventHandler((a, c) =>
                                        {
                                            ((MyFriend)RightPanelForm[PanelName.MyFriend]).Init();//相当于出现正在加载
                                        }));
                                    }
                                    else
                                    {
                                        ((MyFriend)RightPanelForm[PanelName.MyFriend]).Init();//相当于出现正在加载
                                    }
                                    // initvalue is passed to MyFriend.Init together with the
                                    // cached list. It starts at 1 and becomes -1 only when
                                    // GetQuerying reports a value of 0 or less. Example:
                                    // GetQuerying 0 gives initvalue -1 and a new GetMyFriend query
                                    // starts. GetQuerying 3 with the flag "2" leaves initvalue at
                                    // 1 and starts no query.
                                    int initvalue = 1;
                                    int qprog = ((MyFriend)RightPanelForm[PanelName.MyFriend]).GetQuerying();
                                    // A new background query starts when none is running, or when
                                    // the friend update flag is not "2". While a query runs with
                                    // the flag at "2", no second query is started and only the
                                    // cached MyFriend is shown.
                                    if ((qprog <= 0) || (UpdateDataFlag.GetMyFriendFlag != "2"))//正在查询时则没查底端数据查询完后才去查底端数据、、正在查询时,不再查，只拿到最新的数据进来
                                    {
                                        if (qprog <= 0)
                                        {
                                            initvalue = -1;
                                        }

                                        //调用后台线程，查询结果
                                        QueryPara para = new QueryPara("", 1, "", "", SearchQueryType.GetMyFriend);
                                        // FirsLoad is cleared for this click-triggered query. The
                                        // friend and group queries here set it, while the
                                        // special-follow query leaves it as the constructor made
                                        // it.
                                        para.FirsLoad = false;
                                        QueryBackGroundHandler back = new QueryBackGroundHandler(BackGroundQuery.QueryResult);
                                        back.BeginInvoke(para, new AsyncCallback(CallBackGroundUpdateUI), para); ;
                                    }
                                    // The cached MyFriend list is pushed into the panel whether or
                                    // not a query was started, so the panel shows what is cached
                                    // now and the callback refreshes it later.
                                    if (this.InvokeRequired)
                                    {
                                        this.Invoke(new EventHandler((a, c) =>
                                        {
                                            ((MyFriend)RightPanelForm[PanelName.MyFriend]).Init(MyFriend, initvalue);//两种情况，1、获取失败，显示失败;2、是获取过了
                                        }));
                                    }
                                    else
                                    {
                                        ((MyFriend)RightPanelForm[PanelName.MyFriend]).Init(MyFriend, initvalue);//两种情况，1、获取失败，显示失败;2、是获取过了
                                    }
                                    temlabelpanel = RightPanelForm[PanelName.MyFriend];



                                    // The fixed groups are recorded in LastChoice.selectedconcerd
                                    // as "0" friends, "1" group chats, "2" special follows and "3"
                                    // new friends.
                                    LastChoice.selectedconcerd = "0";

                                }
                                // Group chats follow the same steps as friends but use
                                // MyGroupInfo, GetMyGroupFlag and the GetGroup query. Here
                                // selectedconcerd is set before the panel is initialised rather
                                // than after.
                                if (e.EnterInfo.pubActName.Contains("群聊"))
                                {

                                    LastChoice.selectedconcerd = "1";
                                    if (this.InvokeRequired)
                                    {
                                        this.Invoke(new EventHandler((a, c) =>
                                        {
                                            ((MyGroup)RightPanelForm[PanelName.MyGroup]).Init();//相当于出现正在加载
                                        }));
                                    }
                                    else
                                    {
                                        ((MyGroup)RightPanelForm[PanelName.MyGroup]).Init();//相当于出现正在加载
                                    }

                                    int initvalue = 1;
                                    int qprog = ((MyGroup)RightPanelForm[PanelName.MyGroup]).GetQuerying();
                                    // Same start rule as for friends: no query is running (0 or
                                    // less) or the group flag is not "2". Example: GetQuerying 2
                                    // with the flag "2" starts no query and shows the cached
                                    // MyGroupInfo with initvalue 1.
                                    if ((qprog <= 0) || (UpdateDataFlag.GetMyGroupFlag != "2"))//正在查询时则没查底端数据查询完后才去查底端数据、、正在查询时,不再查，只拿到最新的数据进来
                                    {
                                        if (qprog <= 0)
                                        {
                                            initvalue = -1;
                                        }

                                        //调用后台线程，查询结果
                                        QueryPara para = new QueryPara("", 1, "", "", SearchQueryType.GetGroup);
                                        para.FirsLoad = false;
                                        QueryBackGroundHandler back = new QueryBackGroundHandler(BackGroundQuery.QueryResult);
                                        back.BeginInvoke(para, new AsyncCallback(CallBackGroundUpdateUI), para); ;
                                    }
                                    if (this.InvokeRequired)
                                    {
                                        this.Invoke(new EventHandler((a, c) =>
                                        {
                                            ((MyGroup)RightPanelForm[PanelName.MyGroup]).Init(MyGroupInfo, initvalue);
                                        }));
                                    }
                                    else
                                    {
                                        ((MyGroup)RightPanelForm[PanelName.MyGroup]).Init(MyGroupInfo, initvalue);
                                    }
                                    temlabelpanel = RightPanelForm[PanelName.MyGroup];
                                }
                                // Special follows: unlike friends and groups, the
                                // GetSpecialConcerd query starts on every click, after the panel
                                // is filled from ListConcerd. No update flag is checked.
                                if (e.EnterInfo.pubActName.Contains("特别关注"))
                                {
                                    LastChoice.selectedconcerd = "2";
                                    if (this.InvokeRequired)
                                    {
                                        this.Invoke(new EventHandler((a, c) =>
                                        {
                                            ((MySpecialConcerd)RightPanelForm[PanelName.SpecialConcerd]).Init();//查询过程中的,相当于出现正在加载

                                        }));
                                    }
                                    else
                                    {
                                        ((MySpecialConcerd)RightPanelForm[PanelName.SpecialConcerd]).Init();//查询过程中的,相当于出现正在加载
                                    }
                                    // The same initvalue rule applies: -1 when GetQuerying returns
                                    // 0 or less, otherwise 1. Here it only affects the Init call
                                    // and never stops the query below.
                                    int qpross = ((MySpecialConcerd)RightPanelForm[PanelName.SpecialConcerd]).GetQuerying();
                                    int initvalue = 1;
                                    if (qpross <= 0)
                                    {
                                        initvalue = -1;
                                    }
                                    if (this.InvokeRequired)
                                    {
                                        this.Invoke(new EventHandler((a, c) =>
                                        {
                                            ((MySpecialConcerd)RightPanelForm[PanelName.SpecialConcerd]).Init(ListConcerd, initvalue);
                                        }));
                                    }
                                    else
                                    {
                                        ((MySpecialConcerd)RightPanelForm[PanelName.SpecialConcerd]).Init(ListConcerd, initvalue);
                                    }
                                    QueryPara para = new QueryPara("", 1, "", "", SearchQueryType.GetSpecialConcerd);
                                    QueryBackGroundHandler back = new QueryBackGroundHandler(BackGroundQuery.QueryResult);
                                    back.BeginInvoke(para, new AsyncCallback(CallBackGroundUpdateUI), para); ;

                                    temlabelpanel = RightPanelForm[PanelName.SpecialConcerd];
                                }
                                // New friends: unread markers are reset before the panel is shown.
                                // The list badge, the left buttons and the contacts icon are all
                                // refreshed first.
                                if (e.EnterInfo.pubActName.Contains("新的好友"))
                                {
                                    LastChoice.selectedconcerd = "3";
                                    // The whole NewFriendWeiDu set is emptied, so opening this
                                    // group counts every pending new friend as seen. The 我的好友
                                    // branch removes single ids instead.
                                    NewFriendWeiDu.Clear();
                                    chatListBox1.UpdateFriendWeiDuInfo(e.EnterInfo.pubActId);

                                    UpdateWeiDuFriendListViewNewFriend();

                                    UpdateLeftButton(SelectedIndex);

                                    // The contacts icon becomes tong_xun_lu_3 here. The 我的好友
                                    // branch sets it to tong_xun_lu_1 when it removes the last id
                                    // from NewFriendWeiDu.
                                    this.pictureBoxtongxunlu.Image = solnotra.Properties.Resources.tong_xun_lu_3;

                                    if (this.InvokeRequired)
                                    {
                                        this.Invoke(new EventHandler((a, c) =>
                                        {
                                            ((NewFriend2)RightPanelForm[PanelName.NewFriend]).Init(NewFriendInfo);//查询过程中的,相当于出现正在加载

                                        }));
                                    }
                                    else
                                    {
                                        ((NewFriend2)RightPanelForm[PanelName.NewFriend]).Init(NewFriendInfo);//查询过程中的,相当于出现正在加载
                                    }

                                    temlabelpanel = RightPanelForm[PanelName.NewFriend];
                                }
                                // Panel2 is replaced only when one of the group names matched. For
                                // an unmatched one-character id the previous panel stays.
                                if (temlabelpanel != null)
                                {
                                    splitContainer1.Panel2.Controls.Clear();
                                    splitContainer1.Panel2.Controls.Add(temlabelpanel);
                                }
                            }
                        }
                        break;
                    case _CUSTOM_CONTROLS._ChatListBox.ClickType.我的企业表头://如果是企业表头，则把企业列表显示出来
                        {
                            // Company headers set EnterFocus to true, in contrast with the
                            // personal and group branches.
                            chatListBox1.EnterFocus = true;
                            // Under pictureBoxchangyong the clicked company becomes the remembered
                            // company, marked as not open, and any remembered robot is cleared.
                            // Under pictureBoxwode only the remembered robot is cleared. Both ifs
                            // are tested, not else-if.
                            if (this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxchangyong))//如果上次选择的是消息,上次点击的那一条表头还有效
                            {
                                LastChoice.SelectCommonlyCompanyID = e.EnterInfo.pubActId;
                                LastChoice.CommonlyCompanyIDOpen = false;
                                LastChoice.SelectCommonlyRobotID = "";//清除选择的机器人ID
                            }
                            if (this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxwode))//如果上次选择的是消息,上次点击的那一条表头还有效
                            {
                                LastChoice.SelectMyRobotID = "";//清除选择的机器人ID
                            }
                            string show = "表头收缩，点击整行公司名称:" + e.EnterInfo.pubActName + "  ID:" + e.EnterInfo.pubActId + "  子选项名称:" + e.RobotID;
                            // An empty company id marks a tool row. The name is matched by
                            // substring in a fixed order (VPN, 映射, 日志), so a name containing two
                            // keywords loads only the first form. Any match sets state.
                            if (string.IsNullOrEmpty(e.EnterInfo.pubActId))//这里表明点击了VPN网络
                            {
                                string pubActName = e.EnterInfo.pubActName;
                                if (pubActName.Contains("VPN"))
                                {
                                    LoadVpnForm();
                                    state = true;
                                }
                                else if (pubActName.Contains("映射"))
                                {
                                    LoadDeviceMapingForm();
                                    state = true;
                                }
                                else if (pubActName.Contains("日志"))
                                {
                                    LoadLoginForm();
                                    state = true;
                                }
                            }
                            // Under pictureBoxchangyong this header click removes the company from
                            // OpenCommpany. The 公司或云企业表头, 树形公司表头 and 取消置顶 branches add ids to it.
                            if (this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxchangyong))
                            {
                                if (OpenCommpany.Contains(e.EnterInfo.pubActId))
                                {
                                    OpenCommpany.Remove(e.EnterInfo.pubActId);
                                }

                            }

                            // This runs for any company id. It also runs for an empty id whose
                            // name matched no tool; such an id will not be found in Commonly,
                            // so the method returns at the next check.
                            if ((!string.IsNullOrEmpty(e.EnterInfo.pubActId)) || (!state))
                            {

                                // temIp ends up holding the company id of the QuickEntry panel
                                // already in Panel2, or "" otherwise. The panel is rebuilt only
                                // when that id differs from the clicked one. Example: QuickEntry
                                // shows "12": clicking "12" does nothing more, clicking "15"
                                // rebuilds.
                                string temIp = ""; ;
                                // FirstOrDefault takes the first match, so if Commonly held
                                // duplicate ids only the first entry's FullAmount would count.
                                XmlHelper.CommonlyCompany temComm1 = Commonly.Where(a => a.pubActId == e.EnterInfo.pubActId).FirstOrDefault();
                                if (temComm1 == null)
                                {
                                    // A company missing from Commonly leaves the right-hand
                                    // panel unchanged.
                                    return;
                                }
                                // Controls[0] is read only after Count > 0 is checked, so an empty
                                // Panel2 leaves temIp at "" and the panel is always rebuilt.
                                if ((splitContainer1.Panel2.Controls.Count > 0) && (splitContainer1.Panel2.Controls[0].Name == "快速入口"))
                                {
                                    temIp = ((RightPanel.QuickEntry)RightPanelForm[PanelName.QuickEntry]).GetCompanyID();
                                }


                                if (temIp != e.EnterInfo.pubActId)
                                {
                                    XmlHelper.MyCommpany quickpara1 = null;

                                    // FullAmount from Commonly picks the path. When false, the
                                    // company's sub-items are cleared and a module-less MyCommpany
                                    // with state -2 is built behind a modal notice. When true, the
                                    // modules come from MyConcerd.
                                    bool FullAmount = temComm1.FullAmount;
                                    bool sleftboldflag = false;
                                    // sleftboldflag is true only when the clicked company is the
                                    // user's current company in Func.Mylistitem. It is passed into
                                    // MyCommpany.
                                    if (Func.Mylistitem.pubActId == e.EnterInfo.pubActId)
                                    {
                                        sleftboldflag = true;
                                    }
                                    if (!FullAmount)
                                    {
                                        chatListBox1.ClearSubItems(e.EnterInfo.pubActId);
                                        quickpara1 = new MyCommpany(temComm1.pubActId, temComm1.pubActName, null, sleftboldflag, false, "");
                                        quickpara1.state = -2;

                                        // ShowDialog blocks until the notice is closed, so the
                                        // QuickEntry panel below is attached only after the user
                                        // dismisses it.
                                        QianFeiTiShiKuang aa = new QianFeiTiShiKuang();
                                        aa.StartPosition = FormStartPosition.Manual;
                                        // Centred the same way as the notice in the 我的关注表头 branch:
                                        // for an 800×600 form and a 300×200 dialog the client
                                        // point is (250, 200) before conversion to screen
                                        // coordinates.
                                        var spdd = new System.Drawing.Point((this.Width - aa.Width) / 2, (this.Height - aa.Height) / 2);
                                        aa.Location = this.PointToScreen(spdd);
                                        aa.ShowDialog();
                                    }
                                    else
                                    {
                                        // The company's module data comes from MyConcerd. If the
                                        // company is not there, quickpara1 stays null.
                                        var tempQ = MyConcerd.Where(a => a.pubActId == e.EnterInfo.pubActId).FirstOrDefault();
                                        if (tempQ != null)
                                        {
                                            quickpara1 = new MyCommpany(e.EnterInfo.pubActId, e.EnterInfo.pubActName, tempQ.Module, sleftboldflag, tempQ.EnableYuanCheng, tempQ.FirstShortCode);
                                            // When ModuleStatus is -1, the panel parameter gets
                                            // state -1 and a GetCommonlyModule query for this
                                            // company is queued, so the panel is shown without
                                            // modules until the query result arrives.
                                            if (tempQ.ModuleStatus == -1)
                                            {//没有缓存，需要在线获取

                                                quickpara1.state = -1;
                                                QueryPara para = new QueryPara(null, 1, e.EnterInfo.pubActId, e.EnterInfo.pubActName, SearchQueryType.GetCommonlyModule);
                                                Task.Enqueue(para);
                                            }
                                            else
                                            {
                                                // ConstructModule takes quickpara1 by ref, so it may
                                                // replace the object rather than only fill it. The
                                                // Init below uses whatever it leaves in the
                                                // variable.
                                                ConstructModule(ref quickpara1);
                                            }
                                        }
                                    }


                                    // This stays null when the company is full-amount but missing
                                    // from MyConcerd, so the panel is not touched.
                                    if (quickpara1 != null)
                                    {
                                        // Init runs before Panel2 is cleared and the panel
                                        // re-added, so the panel already holds the new company
                                        // when it is attached.
                                        if (this.InvokeRequired)
                                        {
                                            this.Invoke(new EventHandler((a, c) =>
                                            {
                                                ((RightPanel.QuickEntry)RightPanelForm[PanelName.QuickEntry]).Init(quickpara1);
                                                splitContainer1.Panel2.Controls.Clear();
                                                Control shownPanel = RightPanelForm[PanelName.QuickEntry];
                                                splitContainer1.Panel2.Controls.Add(shownPanel);
                                            }));
                                        }
                                        else
                                        {
                                            ((RightPanel.QuickEntry)RightPanelForm[PanelName.QuickEntry]).Init(quickpara1);
                                            splitContainer1.Panel2.Controls.Clear();
                                            Control shownPanel = RightPanelForm[PanelName.QuickEntry];
                                            splitContainer1.Panel2.Controls.Add(shownPanel);
                                        }
                                    }

                                }
                            }
                        }
                        break;
                    // Runs like 我的企业表头 with these differences: a null name is tolerated for tool
                    // rows, the paid flag can come from Func.Mylistitem, a full-amount company is
                    // added to OpenCommpany under pictureBoxchangyong, and a company missing from
                    // MyConcerd still gets a panel with state 1.
                    case _CUSTOM_CONTROLS._ChatListBox.ClickType.公司或云企业表头:
                        {
                            chatListBox1.EnterFocus = true;
                            // Here the two tab tests are else-if, so only the first matching tab's
                            // LastChoice fields change.
                            if (this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxchangyong))//如果上次选择的是消息,上次点击的那一条表头还有效
                            {
                                LastChoice.SelectCommonlyCompanyID = e.EnterInfo.pubActId;
                                LastChoice.CommonlyCompanyIDOpen = false;
                                LastChoice.SelectCommonlyRobotID = "";//清除选择的机器人ID
                            }
                            else if (this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxwode))//如果上次选择的是消息,上次点击的那一条表头还有效
                            {
                                LastChoice.SelectMyRobotID = "";//清除选择的机器人ID
                            }
                            string show = "表头收缩，点击整行公司名称:" + e.EnterInfo.pubActName + "  ID:" + e.EnterInfo.pubActId + "  子选项名称:" + e.RobotID;
                            if (string.IsNullOrEmpty(e.EnterInfo.pubActId))//这里表明点击了VPN网络
                            {
                                string pubActName = e.EnterInfo.pubActName;
                                // A null or empty name matches no tool, so state stays false and
                                // nothing else happens for a row with an empty id.
                                if (!(string.IsNullOrEmpty(pubActName)))
                                {
                                    if (pubActName.Contains("VPN"))
                                    {
                                        LoadVpnForm();
                                        state = true;
                                    }
                                    else if (pubActName.Contains("映射"))
                                    {
                                        LoadDeviceMapingForm();
                                        state = true;
                                    }
                                    else if (pubActName.Contains("日志"))
                                    {
                                        LoadLoginForm();
                                        state = true;
                                    }
                                }

                            }
                            else//这里表明点击了非VPN网络
                            {
                                if ((!string.IsNullOrEmpty(e.EnterInfo.pubActId)) || (!state))
                                {

                                    // temIp has the same role as in 我的企业表头: the rebuild is skipped
                                    // when QuickEntry already shows the clicked company.
                                    string temIp = "";

                                    if ((splitContainer1.Panel2.Controls.Count > 0) && (splitContainer1.Panel2.Controls[0].Name == "快速入口"))
                                    {
                                        temIp = ((RightPanel.QuickEntry)RightPanelForm[PanelName.QuickEntry]).GetCompanyID();
                                    }
                                    if (temIp != e.EnterInfo.pubActId)
                                    {
                                        XmlHelper.MyCommpany quickpara1 = null;
                                        bool FullAmount1 = false;
                                        // The paid flag comes from Commonly under the
                                        // pictureBoxchangyong tab and from Func.Mylistitem under
                                        // the pictureBoxwode tab. Under any other tab it stays
                                        // false, which leads to the not-full-amount notice.
                                        if (this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxchangyong))//如果上次选择的是消息,上次点击的那一条表头还有效
                                        {
                                            // Under pictureBoxchangyong a company missing from
                                            // Commonly ends the handler here, leaving Panel2
                                            // unchanged.
                                            XmlHelper.CommonlyCompany temComm1 = Commonly.Where(a => a.pubActId == e.EnterInfo.pubActId).FirstOrDefault();
                                            if (temComm1 == null)
                                            {
                                                return;
                                            }                                            
                                                FullAmount1 = temComm1.FullAmount; ;

                                        }
                                        else if (this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxwode))//如果上次选择的是消息,上次点击的那一条表头还有效
                                        {
                                            // Under pictureBoxwode the paid flag is the current
                                            // company's. If Panel2 already shows QuickEntry, the
                                            // handler returns even though that panel holds a
                                            // different company, because this check comes after
                                            // the id comparison.
                                            FullAmount1 = Func.Mylistitem.FullAmount;
                                            if ((splitContainer1.Panel2.Controls.Count > 0) && (splitContainer1.Panel2.Controls[0].Name == "快速入口"))
                                            {
                                                return;
                                            }
                                        }


                                        // The bold flag compares the clicked id with
                                        // Func.Mylistitem.pubActId, as in 我的企业表头.
                                        bool sleftboldflag = false;
                                        if (e.EnterInfo.pubActId == Func.Mylistitem.pubActId)
                                        {
                                            sleftboldflag = true;
                                        }
                                        // For a company that is not full-amount, this does the
                                        // same as 我的企业表头: sub-items are cleared, state is -2 and a
                                        // modal notice is shown, but the name and id come from the
                                        // click arguments, not from Commonly.
                                        if (!FullAmount1)
                                        {
                                            chatListBox1.ClearSubItems(e.EnterInfo.pubActId);
                                            quickpara1 = new MyCommpany(e.EnterInfo.pubActId, e.EnterInfo.pubActName, null, sleftboldflag, false, "");
                                            quickpara1.state = -2;
                                            QianFeiTiShiKuang aa = new QianFeiTiShiKuang();
                                            aa.StartPosition = FormStartPosition.Manual;
                                            var spdd = new System.Drawing.Point((this.Width - aa.Width) / 2, (this.Height - aa.Height) / 2);
                                            aa.Location = this.PointToScreen(spdd);
                                            aa.ShowDialog();
                                        }
                                        else//普通体验
                                        {
                                            // The Contains check keeps each id at most once in
                                            // OpenCommpany.
                                            if (this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxchangyong)) //我的企业
                                            {
                                                if (!OpenCommpany.Contains(e.EnterInfo.pubActId))
                                                {
                                                    OpenCommpany.Add(e.EnterInfo.pubActId);
                                                }
                                            }
                                            var tempQ = MyConcerd.Where(a => a.pubActId == e.EnterInfo.pubActId).FirstOrDefault();
                                            if (tempQ != null)
                                            {
                                                quickpara1 = new MyCommpany(e.EnterInfo.pubActId, e.EnterInfo.pubActName, tempQ.Module, sleftboldflag, tempQ.EnableYuanCheng, tempQ.FirstShortCode);
                                                // For uncached modules (status -1) the query is
                                                // queued and the parameter gets state -1. Any other
                                                // status lets ConstructModule build the panel from
                                                // the cached Module list.
                                                if (tempQ.ModuleStatus == -1)
                                                {//没有缓存，需要在线获取                                            

                                                    QueryPara para = new QueryPara(null, 1, e.EnterInfo.pubActId, e.EnterInfo.pubActName, SearchQueryType.GetCommonlyModule);
                                                    Task.Enqueue(para);
                                                    quickpara1.state = -1;
                                                }
                                                else
                                                {
                                                    ConstructModule(ref quickpara1);
                                                }
                                            }
                                            else//快速入口中没有，走这里,目前这中情况没有
                                            {
                                                // A company missing from MyConcerd still gets a
                                                // panel: no module list, the remote flag false, an
                                                // empty short code, and state 1.
                                                quickpara1 = new MyCommpany(e.EnterInfo.pubActId, e.EnterInfo.pubActName, null, sleftboldflag, false, "");
                                                quickpara1.state = 1;//这种的话，在主动化的过程中，判断TOKEN、FIRST有无，没有就主动走二维码逻辑，有就主动走登录逻辑
                                            }
                                        }


                                        if (quickpara1 != null)
                                        {
                                            if (this.InvokeRequired)
                                            {
                                                this.Invoke(new EventHandler((a, c) =>
                                                {
                                                    ((RightPanel.QuickEntry)RightPanelForm[PanelName.QuickEntry]).Init(quickpara1);
                                                    splitContainer1.Panel2.Controls.Clear();
                                                    Control shownPanel = RightPanelForm[PanelName.QuickEntry];
                                                    splitContainer1.Panel2.Controls.Add(shownPanel);
                                                }));
                                            }
                                            else
                                            {
                                                ((RightPanel.QuickEntry)RightPanelForm[PanelName.QuickEntry]).Init(quickpara1);
                                                splitContainer1.Panel2.Controls.Clear();
                                                Control shownPanel = RightPanelForm[PanelName.QuickEntry];
                                                splitContainer1.Panel2.Controls.Add(shownPanel);
                                            }
                                        }

                                    }
                                }
                            }
                        }
                        break;


                    // Friend or chat row: restores the cached chat data, clears unread markers,
                    // may send a read receipt to the server, then opens FriendChat in Panel2.
                    case _CUSTOM_CONTROLS._ChatListBox.ClickType.我的好友:
                        {
                            chatListBox1.EnterFocus = false;
                            //点击好友时，如果是当前选择的好友，什么都不走，如果不是，则走下面程序
                            if (LastChoice.SelectedMemid == e.RobotID)
                            {
                                // Clicking the friend already open changes nothing, not even
                                // unread counts. LastChoice.SelectedMemid is set at the end of
                                // this branch, after the chat is shown.
                                return;
                            }

                            // msgid takes the friend's addfriendmsgid. Only when it is empty is a
                            // read receipt sent, and it is also passed into FriendChat.Init.
                            string msgid = "";

                            // The lookup compares e.EnterInfo.RobotID with the friend id. When
                            // nothing matches, every local keeps its empty default and the freshly
                            // created empty AtItemCache dictionary goes to FriendChat.
                            XmlHelper.CommonlyFriend temCommonlyFriend = CommonlyFriend.Where(a => a.id == e.EnterInfo.RobotID).FirstOrDefault();
                            string MsgId = "";
                            bool isquan = false;
                            string name = "";
                            bool singerchat = false;
                            string chatcache = "";
                            string AtItem = "";
                            string atsender = "";
                            string atsendername = "";
                            string atchatcontent = "";
                            Dictionary<string, string> AtItemCache = new Dictionary<string, string>();
                            if (temCommonlyFriend != null)
                            {
                                msgid = temCommonlyFriend.addfriendmsgid;
                                MsgId = temCommonlyFriend.Msgid;
                                isquan = temCommonlyFriend.IsQun;
                                name = temCommonlyFriend.name;
                                singerchat = temCommonlyFriend.istemp;
                                // The four @-mention fields are copied only when AtItem is
                                // non-empty. Otherwise all of them stay "".
                                if (!string.IsNullOrEmpty(temCommonlyFriend.AtItem))
                                {
                                    atsender = temCommonlyFriend.atsender;
                                    atsendername = temCommonlyFriend.atsendername;
                                    atchatcontent = temCommonlyFriend.atchatcontent;
                                    AtItem = temCommonlyFriend.AtItem;
                                }

                                if (!string.IsNullOrEmpty(temCommonlyFriend.ChatCache))
                                {
                                    chatcache = temCommonlyFriend.ChatCache;
                                }
                                // AtItemCache is replaced by whatever the friend's ListAtItemCache
                                // holds, so the dictionary created above is used only when the
                                // friend is not found.
                                AtItemCache = temCommonlyFriend.ListAtItemCache;
                            }

                            if (this.form != null)
                            {
                                this.form.UpdateItemView();
                            }
                            // All unread handling, including the read receipt, is nested in this
                            // check. With an empty or null FriendWeiDuList, nothing is sent to the
                            // server even when msgid is empty.
                            if (FriendWeiDuList != null && FriendWeiDuList.Count > 0)
                            {
                                // The chat list's unread info is updated only if this friend has
                                // an entry. UpdateWeiDuFriendList and UpdateLeftButton run for any
                                // friend once the list is non-empty.
                                if (FriendWeiDuList.ContainsKey(e.RobotID))
                                {
                                    chatListBox1.UpdateFriendWeiDuInfo(e.RobotID);
                                }
                                UpdateWeiDuFriendList(e.RobotID, true);

                                UpdateLeftButton(SelectedIndex);

                                if (string.IsNullOrEmpty(msgid))
                                {
                                    // The receipt type is "0" for a single chat and "1" when the
                                    // friend entry is a group (IsQun).
                                    string readtype = "0";

                                    if (isquan)
                                    {
                                        readtype = "1";
                                    }

                                    //向服务器发送已读通知
                                    string jsonstr = JsonConvert.SerializeObject(new Dictionary<string, string>
                            {
                                {"device",Func.LoginType},
                                {"lasttime",MsgId},
                                {"type",readtype},
                                {"id",e.RobotID},
                                {"token",Func.PersonInfo.token },


                            });

                                    // The body carries device, lasttime (the friend's stored
                                    // Msgid), type, id and token as JSON. The ack callback for the
                                    // key "MessageYiDu" is registered before Request is called,
                                    // and the same key is sent as the request's type bytes.
                                    Service.RegisterAckCallBackFun("MessageYiDu", HandleResultManage);
                                    byte[] byteJson = Encoding.UTF8.GetBytes(jsonstr);
                                    byte[] byteType = Encoding.UTF8.GetBytes("MessageYiDu");
                                    // The request uses code 11 and the method
                                    // "MessageApp.notifyReceived" with the UTF-8 JSON. Its return
                                    // value is not used here, and HandleResultManage is the
                                    // registered callback.
                                    Service.Request(11, "MessageApp.notifyReceived", byteType, Func.PersonInfo.token, byteJson);

                                }
                            }
                            // A new friend is removed from NewFriendWeiDu once their chat is
                            // opened. When that empties the set, the contacts icon goes back to
                            // tong_xun_lu_1.
                            if (NewFriendWeiDu.Contains(e.RobotID))
                            {
                                NewFriendWeiDu.Remove(e.RobotID);
                                if (NewFriendWeiDu.Count == 0)
                                {
                                    // The icon change goes through Invoke when off the UI thread,
                                    // like the panel updates elsewhere in this handler.
                                    if (this.InvokeRequired)
                                    {
                                        this.Invoke(new EventHandler((a, c) =>
                                        {
                                            this.pictureBoxtongxunlu.Image = solnotra.Properties.Resources.tong_xun_lu_1;

                                        }));
                                    }
                                    else
                                    {
                                        this.pictureBoxtongxunlu.Image = solnotra.Properties.Resources.tong_xun_lu_1;
                                    }
                                }
                            }


                            // Panel2 is cleared, FriendChat is initialised with all the cached
                            // values, and only then added. SelectedMemid is recorded last, so the
                            // early return applies to the next click on this friend.
                            splitContainer1.Panel2.Controls.Clear();
                            ((FriendChat)RightPanelForm[PanelName.FriendChat]).Init(e.RobotID, e.RobotName, msgid, isquan, name, singerchat, chatcache, AtItemCache, AtItem, atsender, atsendername, atchatcontent);//查询过程中的,相当于出现正在加载
                            splitContainer1.Panel2.Controls.Add(RightPanelForm[PanelName.FriendChat]);
                            LastChoice.SelectedMemid = e.RobotID;
                        }
                        break;

                    // Following a company from the tree: a synchronous HTTP POST asks the server
                    // to add it. On success the company is added to MyConcerd and OpenCommpany, a
                    // welcome record is stored, RobotChat is opened and its modules are queued. On
                    // failure a notice is shown.
                    case _CUSTOM_CONTROLS._ChatListBox.ClickType.树形公司表头:
                        {
                            // The address is built from Func.Search plus a fixed path.
                            string data = Func.Search + "/contacts/general/tPubActColleague/addPhone";

                            // memId and pubActId are converted with Convert.ToInt32. A non-numeric
                            // or out-of-range value throws, the handler ends in the logging catch,
                            // and nothing is posted. memId is sent twice, under memId and
                            // solnotraId, with type 2.
                            string Jsonstr = JsonConvert.SerializeObject(new Dictionary<object, object> { { "memId",Convert.ToInt32( Func.PersonInfo.memId) }, { "ppId", Convert.ToInt32(e.EnterInfo.pubActId) }, { "token", Func.PersonInfo.token }, { "solnotraId", Convert.ToInt32(Func.PersonInfo.memId) }, { "type", 2 } });
                            // HttpPost blocks the calling thread until the server answers.
                            string dataret = http.HttpPost(data, Jsonstr);

                            bool can = false;

                            // There are three outcomes. An empty reply leaves can false. A reply
                            // containing Func.ErrorInfo calls FormBackToLogin and also leaves can
                            // false, so the failure notice still shows. Otherwise the reply is
                            // parsed and "state" equal to "0" means success. A reply that is not
                            // JSON throws into the catch.
                            if (string.IsNullOrEmpty(dataret))
                            {
                                can = false;
                            }
                            else if (dataret.Contains(Func.ErrorInfo))
                            {
                                FormBackToLogin();
                            }
                            else if (JObject.Parse(dataret)["state"].ToString() == "0")//更多我的关注
                            {
                                can = true;
                            }
                            if (can)
                            {

                                chatListBox1.EnterFocus = false;

                                // The followed company is recorded in OpenCommpany once, guarded
                                // by Contains.
                                if (!OpenCommpany.Contains(e.EnterInfo.pubActId))
                                {
                                    OpenCommpany.Add(e.EnterInfo.pubActId);
                                }


                                string show2 = "表头收缩，点击整行公司名称:" + e.EnterInfo.pubActName + "  ID:" + e.EnterInfo.pubActId + "  子选项名称:" + e.RobotID;

                                ConstructPara.AttentionPara attpara1 = new ConstructPara.AttentionPara(Convert.ToInt32(e.EnterInfo.pubActId), Func.PersonInfo.token);
                                // concerdCompany is built from the click arguments only, with no
                                // module data yet.
                                MyConcerdEnterPriseInfo concerdCompany = new MyConcerdEnterPriseInfo();
                                concerdCompany.addr = e.EnterInfo.addr;
                                concerdCompany.intro = e.EnterInfo.intro;
                                concerdCompany.verified = e.EnterInfo.verified;
                                concerdCompany.pubActName = e.EnterInfo.pubActName;
                                concerdCompany.pubActId = e.EnterInfo.pubActId;
                                // It is added to MyConcerd only if the id is absent. If it is
                                // already there, the existing entry stays in the list, while the
                                // new object is still used for the UI and database steps below.
                                var tempQ = MyConcerd.Where(a => a.pubActId == e.EnterInfo.pubActId).FirstOrDefault();
                                if (tempQ == null)
                                {
                                    MyConcerd.Add(concerdCompany);
                                }




                                // The welcome text and one millisecond timestamp, for example
                                // "2024-01-02 03:04:05.678" in shape, are used together for the
                                // list update, the database row and the robot record.
                                string xinjiaruhuau = "欢迎关注" + concerdCompany.pubActName;
                                string Time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");

                                // SelectedIndex is captured before UpDateUIEnterCommonlyCompany
                                // runs, so the tab test inside the Invoke arm uses the tab that
                                // was active at the click.
                                int index = this.SelectedIndex;
                                // The list is updated with the welcome text as message and "0" as
                                // robot id. It is given both e.EnterInfo.pubActId and
                                // concerdCompany.pubActId, which hold the same value here.
                                UpDateUIEnterCommonlyCompany(concerdCompany.pubActName, e.EnterInfo.pubActId, xinjiaruhuau, Time, concerdCompany.pubActId, "0", "1");


                                // Selects the new company's robot "0" entry in the chat list.
                                chatListBox1.SetSelectedItem(e.EnterInfo.pubActId, "0");

                                // The company goes into the MyConcerdCompanyTabelName table, and
                                // the welcome text is stored as a record for robot "0" in the
                                // robot table of the same database.
                                XmlHelper4.InsertNewConcerd(Func.database, Func.MyConcerdCompanyTabelName, e.EnterInfo.pubActId, concerdCompany.pubActName, xinjiaruhuau, Time);

                                XmlHelper4.RobotChatRecord temrec = new XmlHelper4.RobotChatRecord(e.EnterInfo.pubActId, "0", xinjiaruhuau, Time, 0, "", "");
                                XmlHelper4.AddNewRecordToRobot(Func.robottabelname, temrec, Func.database);
                                // moduleurl is the url handed to RobotChat.Init, together with the
                                // company robot icon, the all-apps icon and the "全部应用" heading.
                                string moduleurl = "lg/member/loginindex";
                                if (this.InvokeRequired)
                                {
                                    this.Invoke(new EventHandler((a, c) =>
                                    {
                                        // When another tab was active, UpdateLeftButton is called
                                        // with the pictureBoxchangyong index before the chat panel
                                        // is shown.
                                        if (index != this.panelleft.Controls.IndexOf(this.pictureBoxchangyong))//如果上次选择的是消息,上次点击的那一条表头还有效
                                        {
                                            //共享机器人聊天 处处理掉
                                            int e22 = this.panelleft.Controls.IndexOf(this.pictureBoxchangyong);
                                            UpdateLeftButton(e22);
                                        }
                                        ((RightPanel.RobotChat)RightPanelForm[PanelName.RobotChat]).Init(solnotra.Properties.Resources.qi_ye_zhi_neng_ji_qi_ren, concerdCompany.pubActName, concerdCompany.pubActId, "0", true, "企业智能机器人", solnotra.Properties.Resources.quan_bu_ying_yong, false, moduleurl, "全部应用", false, "", 1);//查询过程中的,相当于出现正在加载
                                        splitContainer1.Panel2.Controls.Clear();
                                        Control shownPanel = RightPanelForm[PanelName.RobotChat];
                                        splitContainer1.Panel2.Controls.Add(shownPanel);
                                    }));
                                }
                                else
                                {
                                    if (index != this.panelleft.Controls.IndexOf(this.pictureBoxchangyong))//如果上次选择的是消息,上次点击的那一条表头还有效
                                    {
                                        //共享机器人聊天 处处理掉
                                        int e22 = this.panelleft.Controls.IndexOf(this.pictureBoxchangyong);
                                        UpdateLeftButton(e22);
                                    }
                                    ((RightPanel.RobotChat)RightPanelForm[PanelName.RobotChat]).Init(solnotra.Properties.Resources.qi_ye_zhi_neng_ji_qi_ren, concerdCompany.pubActName, concerdCompany.pubActId, "0", true, "企业智能机器人", solnotra.Properties.Resources.quan_bu_ying_yong, false, moduleurl, "全部应用", false, "", 1);//查询过程中的,相当于出现正在加载
                                    splitContainer1.Panel2.Controls.Clear();
                                    Control shownPanel = RightPanelForm[PanelName.RobotChat];
                                    splitContainer1.Panel2.Controls.Add(shownPanel);
                                }

                                // The module query is queued after the panel is shown, so
                                // RobotChat first opens without this company's modules.
                                QueryPara para = new QueryPara("", 1, e.EnterInfo.pubActId, concerdCompany.pubActName, SearchQueryType.GetCommonlyModule);
                                Task.Enqueue(para);

                            }
                            else
                            {
                                // Shown for an empty reply, a non-"0" state, or after the
                                // ErrorInfo path has already called FormBackToLogin.
                                this.ShowTiShiContent("关注云企业失败", true);
                            }

                        }

                        break;
                    case _CUSTOM_CONTROLS._ChatListBox.ClickType.常用服务表头:
                        {
                            // Opens the SwitchMyCompany panel filled from the cached MyConcerd
                            // list, then refreshes that list with a background GetMyConcerd query
                            // on every click.
                            chatListBox1.EnterFocus = true;
                            if (this.InvokeRequired)
                            {
                                this.Invoke(new EventHandler((a, c) =>
                                {
                                    ((RightPanel.SwitchMyCompany)RightPanelForm[PanelName.SwitchMyCompany]).Init();
                                }));
                            }
                            else
                            {
                                ((RightPanel.SwitchMyCompany)RightPanelForm[PanelName.SwitchMyCompany]).Init();
                            }

                            // initvalue becomes -1 when GetQuerying returns 0 or less, otherwise
                            // it stays 1. Unlike the friend branch, it never decides whether the
                            // query below starts.
                            int initvalue = 1;
                            var ttt= ((RightPanel.SwitchMyCompany)RightPanelForm[PanelName.SwitchMyCompany]).GetQuerying();
                            if (ttt<= 0)
                            {
                                initvalue = -1;
                            }
                            
                            if (this.InvokeRequired)
                            {
                                this.Invoke(new EventHandler((a, c) =>
                                {
                                    ((RightPanel.SwitchMyCompany)RightPanelForm[PanelName.SwitchMyCompany]).Init(MyConcerd, initvalue);
                                }));
                            }
                            else
                            {
                                ((RightPanel.SwitchMyCompany)RightPanelForm[PanelName.SwitchMyCompany]).Init(MyConcerd, initvalue);
                            }


                            // The panel is attached to Panel2 before the refresh query starts, so
                            // the cached list is visible at once.
                            splitContainer1.Panel2.Controls.Clear();
                            Control shownPanel = RightPanelForm[PanelName.SwitchMyCompany];
                            splitContainer1.Panel2.Controls.Add(shownPanel);

                            //调用后台线程，查询结果
                            QueryPara para = new QueryPara("", 1, "", "", SearchQueryType.GetMyConcerd);
                            para.FirsLoad = false;
                            QueryBackGroundHandler back = new QueryBackGroundHandler(BackGroundQuery.QueryResult);

                            // The cached MyConcerd is shown first. This background query then
                            // refreshes it, and the result arrives through CallBackGroundUpdateUI.
                            back.BeginInvoke(para, new AsyncCallback(CallBackGroundUpdateUI), para); ;
                        }
                        break;
                    case _CUSTOM_CONTROLS._ChatListBox.ClickType.云企业表头_搜索目录表头:
                        {
                            // Search directory header: parentid "0" is the common-services
                            // directory and "1" the cloud-company directory. Any other parentid
                            // only updates the menu text and queues nothing.
                            chatListBox1.EnterFocus = true;
                            // The placeholder text depends only on whether parentid is "0".
                            string sreach = "";
                            if (e.parentid == "0")
                            {
                                sreach = "正在获取常用服务列表...";
                            }
                            else
                            {
                                sreach = "正在获取菜单列表...";
                            }


                            // The menu placeholder is written before the query is queued, so the
                            // list shows the loading text and the two fixed entries until the
                            // result replaces them.
                            chatListBox1.UpdateMenu(e.parentid, sreach, solnotra.Properties.Resources.yun_qi_ye_ku_jia_zai_icon_hui_di_ban, "猜你喜欢",
                                              "附近云企业", false, false);
                            if (e.parentid == "0")//如果是常用服务目录的二级目录
                            {
                                QueryPara para = new QueryPara(null, 1, "", "", SearchQueryType.GetCommonlyMenu);
                                Task.Enqueue(para);
                            }
                            else if (e.parentid == "1")//点击云企业的二级目录
                            {
                                QueryPara para = new QueryPara(null, 1, "", "", SearchQueryType.GetFirstMenuInCloud);
                                Task.Enqueue(para);
                            }


                        }

                        break;

                    case _CUSTOM_CONTROLS._ChatListBox.ClickType.常用服务内容表头:
                        {

                            // Robot entry under a company: records the selection, returns for
                            // RobotID "-1", picks the icons and chat settings from the company's
                            // modules, restores any draft, clears unread markers and opens
                            // RobotChat.
                            chatListBox1.EnterFocus = false;
                            if (this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxchangyong))//如果上次选择的是消息,上次点击的那一条表头还有效
                            {
                                LastChoice.SelectCommonlyCompanyID = e.EnterInfo.pubActId;
                                LastChoice.SelectCommonlyRobotID = e.RobotID;
                            }
                            else if (this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxwode))//如果上次选择的是消息,
                            {
                                LastChoice.SelectMyRobotID = e.RobotID;
                            }

                            // RobotChatID joins company and robot with "|". Example: company "12"
                            // and robot "0" give "12|0". It is set even when RobotID is "-1" and
                            // the handler returns just after.
                            LastChoice.RobotChatID = e.EnterInfo.pubActId + "|" + e.RobotID;
                            if (e.RobotID == "-1")//机器人未选中
                            {
                                return;
                            }
                            string show = "表头收缩，点击整行公司名称:" + e.EnterInfo.pubActName + "  ID:" + e.EnterInfo.pubActId + "  子选项名称:" + e.RobotID;
                            // Panel2 is cleared here, before the icons are chosen, and again just
                            // before RobotChat is added.
                            splitContainer1.Panel2.Controls.Clear();
                            // Robot "0" keeps the company robot icon. Any other robot id uses the
                            // small robot icon.
                            Image head = solnotra.Properties.Resources.qi_ye_zhi_neng_ji_qi_ren;
                            if (e.RobotID != "0")
                            {//小机器人图标
                                head = solnotra.Properties.Resources.xiao_ji_qi_ren;
                            }

                            // These defaults stay in place when the company is not in MyConcerd or
                            // no module matches, so RobotChat then opens with the default icon, no
                            // url and no menu.
                            Image datatail = solnotra.Properties.Resources.mo_reng_mo_kuai_1_icon;
                            bool showflag = false;
                            string url = "";
                            bool showmenu = false;
                            string headtext = "";
                            int className = 1;
                            //机器入口
                            this.form.UpdateItemView();

                            var tempQ = MyConcerd.Where(a => a.pubActId == e.EnterInfo.pubActId).FirstOrDefault();
                            string chatcachecontent = "";
                            if (tempQ != null)
                            {
                                // For robot "0" only the all-apps icon is certain. The url, menu
                                // and "全部应用" heading are set only when the company has at least
                                // one module.
                                if (e.RobotID == "0")
                                {
                                    datatail = solnotra.Properties.Resources.quan_bu_ying_yong;
                                    if (tempQ.Module != null && tempQ.Module.Count > 0)
                                    {
                                        showflag = false;
                                        url = "lg/member/loginindex";
                                        showmenu = true;
                                        headtext = "全部应用";
                                        className = 1;
                                    }
                                }
                                else
                                {
                                    // For other robots the module whose id matches is used. A null
                                    // image gives the default icon, otherwise Headimage. showflag
                                    // is true when image is null or empty, so an empty image
                                    // string uses Headimage with showflag true.
                                    ModuleResult itemc = tempQ.Module.Where(a => a.id == e.EnterInfo.RobotID).FirstOrDefault();
                                    if (itemc != null)
                                    {
                                        if (itemc.image == null)
                                        {
                                            datatail = solnotra.Properties.Resources.mo_reng_mo_kuai_1_icon;
                                        }
                                        else
                                        {
                                            datatail = itemc.Headimage;
                                        }
                                        url = itemc.url;
                                        className = itemc.classfiy;
                                        showmenu = true;
                                        headtext = itemc.text;
                                        if (string.IsNullOrEmpty(itemc.image))
                                        {
                                            showflag = true;
                                        }
                                    }
                                }
                            }


                            // The chat draft cache comes from Commonly under the
                            // pictureBoxchangyong tab and from Func.Mylistitem under the
                            // pictureBoxwode tab. Under any other tab the chat opens with no
                            // draft.
                            if (this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxchangyong))//如果上次选择的是消息,上次点击的那一条表头还有效
                            {
                                XmlHelper.CommonlyCompany temComm1 = Commonly.Where(a => a.pubActId == e.EnterInfo.pubActId).FirstOrDefault();
                                if (temComm1 != null)
                                {
                                    //更新聊天记录缓存
                                    if (temComm1.ChatCache != null && temComm1.ChatCache.ContainsKey(e.RobotID))
                                    {
                                        chatcachecontent = temComm1.ChatCache[e.RobotID];
                                    }
                                }
                            }
                            else if (this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxwode))//如果上次选择的是消息,
                            {
                                if (Func.Mylistitem.ChatCache != null && Func.Mylistitem.ChatCache.ContainsKey(e.RobotID))
                                {
                                    chatcachecontent = Func.Mylistitem.ChatCache[e.RobotID];
                                }
                            }


                            //还原消息
                            bool issingle = false;
                            // issingle records whether this company had an unread entry for this
                            // robot. After DeleteQiYeWeiDuList, sfff records whether the company's
                            // whole entry is gone. Example: two unread robots, one is cleared, so
                            // sfff is false.
                            bool sfff = false;
                            if (YeWuQuanWeiDuList.ContainsKey(e.EnterInfo.pubActId))
                            {
                                if (YeWuQuanWeiDuList[e.EnterInfo.pubActId].ContainsKey(e.RobotID))
                                {
                                    issingle = true;
                                }

                            }
                            // The order matters. issingle must be read before the delete and sfff
                            // after it, otherwise both would describe the same state.
                            DeleteQiYeWeiDuList(e.EnterInfo.pubActId, e.RobotID);
                            UpdateLeftButton(SelectedIndex);
                            if (!YeWuQuanWeiDuList.ContainsKey(e.EnterInfo.pubActId))
                            {
                                sfff = true;
                            }
                            if (issingle)
                            {
                                // The chat list's unread display changes only if this robot had an
                                // unread entry, and sfff tells it whether the company has none
                                // left.
                                chatListBox1.UpdateWeiDuInfo(e.EnterInfo.pubActId, e.RobotID, sfff);
                            }
                            ((RightPanel.RobotChat)RightPanelForm[PanelName.RobotChat]).Init(head, e.EnterInfo.pubActName, e.EnterInfo.pubActId, e.RobotID, false, e.RobotName, datatail, showflag, url, headtext, showmenu, chatcachecontent, className);
                            splitContainer1.Panel2.Controls.Clear();
                            Control shownPanel = RightPanelForm[PanelName.RobotChat];
                            splitContainer1.Panel2.Controls.Add(shownPanel);

                        }
                        break;

                    case _CUSTOM_CONTROLS._ChatListBox.ClickType.产品或地区或行业选择表头:
                        {
                            // Search panels. parentid "0" covers the two fixed entries or a
                            // product class, "1" covers a cloud-company class, and "2" covers
                            // area, industry, product or advanced search. Panel2 is cleared first,
                            // so the paths that show nothing (id "-1", other parentid) leave it
                            // empty.
                            chatListBox1.EnterFocus = true;
                            splitContainer1.Panel2.Controls.Clear();
                            string show = e.EnterInfo.pubActName;
                            string show1 = "";
                            string show2 = "";
                            int type1 = 1;
                            if (e.parentid == "0")
                            {
                                // "猜你喜欢" and "附近云企业" are compared for exact equality and each has
                                // its own panel. They are the two fixed entries written by
                                // UpdateMenu in 云企业表头_搜索目录表头.
                                if (show == "猜你喜欢")
                                {
                                    ((NearCloudOrGuessInterset)RightPanelForm[PanelName.Interest]).Init("猜你喜欢");
                                    Control shownPanel = RightPanelForm[PanelName.Interest];
                                    splitContainer1.Panel2.Controls.Clear();
                                    splitContainer1.Panel2.Controls.Add(shownPanel);
                                    return;
                                }
                                if (show == "附近云企业")
                                {
                                    ((NearCloudOrGuessInterset)RightPanelForm[PanelName.NearBy]).Init("附近云企业");
                                    Control shownPanel = RightPanelForm[PanelName.NearBy];
                                    splitContainer1.Panel2.Controls.Clear();
                                    splitContainer1.Panel2.Controls.Add(shownPanel);
                                    return;
                                }
                                else
                                {
                                    // A product class id of "-1" shows nothing. Any other id opens
                                    // ProductClassifySearch with "0" as its third argument, while
                                    // the parentid "1" path passes "-1".
                                    string classid = e.EnterInfo.pubActId;
                                    if (classid != "-1")
                                    {
                                        // Panel2's current width and height are read and passed to
                                        // Init before Panel2 is cleared and the panel added.
                                        Size temsize = new Size(splitContainer1.Panel2.Width, splitContainer1.Panel2.Height);
                                        ((RightPanel.ProductClassifySearch)RightPanelForm[PanelName.ProductClassifySearch]).Init(e.EnterInfo.pubActName, classid, "0", temsize);
                                        splitContainer1.Panel2.Controls.Clear();
                                        Control shownPanel = RightPanelForm[PanelName.ProductClassifySearch];
                                        splitContainer1.Panel2.Controls.Add(shownPanel);
                                        return;
                                    }
                                }

                            }
                            else if (e.parentid == "1")
                            {

                                if (e.EnterInfo.pubActId == "-1")
                                {
                                    return;
                                }
                                Size temsize = new Size(splitContainer1.Panel2.Width, splitContainer1.Panel2.Height);
                                ((RightPanel.ProductClassifySearch)RightPanelForm[PanelName.ProductClassifySearch]).Init(e.EnterInfo.pubActName, e.EnterInfo.pubActId, "-1", temsize);
                                splitContainer1.Panel2.Controls.Clear();
                                Control shownPanel = RightPanelForm[PanelName.ProductClassifySearch];
                                splitContainer1.Panel2.Controls.Add(shownPanel);
                                return;

                            }
                            else if (e.parentid == "2")//获取地域列表
                            {
                                // The name picks both panel and type: 按地区 is 1, 按行业 is 2, 按产品 is 4
                                // and 高级搜索 is 3. Any other name falls back to SearchByArea with
                                // empty labels and type 1.
                                PanelName panelname = PanelName.SearchByArea;
                                if (show == "按地区")
                                {
                                    show1 = "全部地区";
                                    show2 = "二级地区";
                                    type1 = 1;
                                    panelname = PanelName.SearchByArea;
                                }
                                else if (show == "按行业")
                                {
                                    show1 = "全部行业";
                                    show2 = "二级行业";
                                    type1 = 2;
                                    panelname = PanelName.SearchByIndustry;
                                }
                                else if (show == "按产品")
                                {
                                    show1 = "全部产品";
                                    show2 = "二级产品";
                                    type1 = 4;
                                    panelname = PanelName.SearchByProduct;
                                }
                                else if (show == "高级搜索")
                                {
                                    show1 = "全部行业";
                                    show2 = "全部地区";
                                    type1 = 3;
                                    panelname = PanelName.SearchByAdvance;
                                }
                                // Each label pair is passed twice to SearchBy.Init. Advanced
                                // search uses the industry and area labels.
                                splitContainer1.Panel2.Controls.Clear();
                                ((SearchBy)RightPanelForm[panelname]).Init(show1, show2, show1, show2, type1);
                                Control shownPanel = RightPanelForm[panelname];
                                splitContainer1.Panel2.Controls.Add(shownPanel);
                                return;
                            }

                        }
                        break;
                    case _CUSTOM_CONTROLS._ChatListBox.ClickType.个人信息表头:
                        {
                            // Requests the company card by PPID, as the avatar click does, but
                            // with its own query type.
                            ShowCommonJiaZaiKuang();
                            QueryPara cardQuery = new QueryPara();
                            cardQuery.pubActId = e.EnterInfo.pubActId;
                            cardQuery.SearchType11 = SearchQueryType.QueryCompanyInfoAndShowCardByPPID;
                            Task.Enqueue(cardQuery);
                        }
                        break;
                    case _CUSTOM_CONTROLS._ChatListBox.ClickType.点击切换企业:
                        {

                            // Switching company: Func.Mylistitem becomes the clicked company. Then
                            // the paid flag from Commonly and the module status from MyConcerd
                            // decide what QuickEntry shows, the choice is saved with
                            // SwitchMyCommapny, and the left side and company view are refreshed
                            // unless the not-full-amount path ran.
                            chatListBox1.EnterFocus = true;
                            Func.Mylistitem.pubActName = e.EnterInfo.pubActName;
                            Func.Mylistitem.pubActId = e.EnterInfo.pubActId;

                            // An existing Module list is cleared in place rather than replaced, so
                            // anything else holding the same list also sees it emptied.
                            if (Func.Mylistitem.Module == null)
                            {
                                Func.Mylistitem.Module = new List<Func.ModuleResult>();
                            }
                            else
                            {
                                Func.Mylistitem.Module.Clear();
                            }
                            Func.Mylistitem.EnableYuanChengTioshi = false;
                            XmlHelper.MyCommpany quickpara1 = null;


                            // When the company is not in Commonly, Func.Mylistitem.FullAmount
                            // keeps its previous value and the MyConcerd path below decides.
                            XmlHelper.CommonlyCompany temComm1 = Commonly.Where(a => a.pubActId == e.EnterInfo.pubActId).FirstOrDefault();
                            bool showtiyangm = false;
                            if (temComm1 != null)
                            {
                                Func.Mylistitem.FullAmount = temComm1.FullAmount;
                                if (!Func.Mylistitem.FullAmount)
                                {
                                    // Not full-amount: chatListBox1 is emptied and refilled with
                                    // one open item for this company, a state -2 parameter is
                                    // built, and a modal notice is shown. The MyConcerd step below
                                    // is then skipped because quickpara1 is already set.
                                    this.chatListBox1.Items.Clear();

                                    bool tupianget1 = false;
                                    Image dataicon = Func.GetUserImage(temComm1.pubActId, solnotra.Properties.Resources.qi_ye_icon, ref tupianget1);
                                    if (tupianget1)
                                    {
                                        // The old image is removed first because
                                        // ImageList.Images.Add with an existing key adds a second
                                        // entry, and lookup by key would still return the older
                                        // one.
                                        if (this.imageList1.Images.ContainsKey(temComm1.pubActId))
                                        {
                                            this.imageList1.Images.RemoveByKey(temComm1.pubActId);
                                        }
                                        this.imageList1.Images.Add(temComm1.pubActId, dataicon);
                                        dataicon = this.imageList1.Images[temComm1.pubActId];
                                    }
                                    showtiyangm = true;
                                    _ChatListBox.ChatListItem companyItem = new _ChatListBox.ChatListItem(temComm1.pubActName, dataicon, solnotra.Properties.Resources.qie_huan_qi_ye_1, (_ChatListBox.ListItemState)0, temComm1.pubActId, tupianget1);
                                    this.chatListBox1.Items.Add(companyItem);
                                    companyItem.IsOpen = true;


                                    quickpara1 = new MyCommpany(temComm1.pubActId, temComm1.pubActName, null, true, false, "");
                                    quickpara1.state = -2;
                                    QianFeiTiShiKuang aa = new QianFeiTiShiKuang();
                                    aa.StartPosition = FormStartPosition.Manual;
                                    var spdd = new System.Drawing.Point((this.Width - aa.Width) / 2, (this.Height - aa.Height) / 2);
                                    aa.Location = this.PointToScreen(spdd);
                                    aa.ShowDialog();
                                }
                            }

                            var tempQ = MyConcerd.Where(a => a.pubActId == e.EnterInfo.pubActId).FirstOrDefault();
                            // FirstShortCode falls back to "" when the company is not in
                            // MyConcerd.
                            Func.Mylistitem.FirstShortCode = tempQ != null ? tempQ.FirstShortCode : "";
                            List<Func.ModuleResult> sdffd = null;
                            // Only ModuleStatus 0, -1 and 2 build a panel. Any other status leaves
                            // quickpara1 null, keeps Panel2 as it is, and saves with a null module
                            // list.
                            if (quickpara1 == null && tempQ != null)
                            {
                                if (tempQ.ModuleStatus == 0)
                                {
                                    // Status 0: Func.Mylistitem gets a new empty Module list and
                                    // an empty list is saved, while the panel still gets
                                    // tempQ.Module through ConstructModule.
                                    Func.Mylistitem.ModuleStatus = 0;
                                    Func.Mylistitem.Module = new List<Func.ModuleResult>();
                                    sdffd = new List<ModuleResult>();

                                    quickpara1 = new MyCommpany(e.EnterInfo.pubActId, e.EnterInfo.pubActName, tempQ.Module, true, tempQ.EnableYuanCheng, tempQ.FirstShortCode);

                                    ConstructModule(ref quickpara1);

                                    Func.Mylistitem.EnableYuanChengTioshi = tempQ.EnableYuanCheng;
                                }
                                else if (tempQ.ModuleStatus == -1)
                                {//没有缓存，需要在线获取
                                    // Status -1: the remote flag stays false, the panel shows
                                    // state -1 with no modules, and the module query is queued for
                                    // this company.
                                    Func.Mylistitem.EnableYuanChengTioshi = false;
                                    Func.Mylistitem.ModuleStatus = -1;

                                    quickpara1 = new MyCommpany(tempQ.pubActId, tempQ.pubActName, null, true, false, "");
                                    quickpara1.state = -1;
                                    QueryPara para = new QueryPara(null, 1, e.EnterInfo.pubActId, e.EnterInfo.pubActName, SearchQueryType.GetCommonlyModule);
                                    Task.Enqueue(para);
                                }
                                else if (tempQ.ModuleStatus == 2)//表示已拿到缓存
                                {
                                    // Status 2: each cached module goes into new
                                    // ModuleResult(tempQ.Module[i]), and that one new object is
                                    // added to both Func.Mylistitem.Module and sdffd. The panel is
                                    // built from tempQ.Module.
                                    Func.Mylistitem.ModuleStatus = 2;
                                    sdffd = new List<ModuleResult>();

                                    for (int i = 0; i < tempQ.Module.Count; i++)
                                    {
                                        Func.ModuleResult temttt = new ModuleResult(tempQ.Module[i]);
                                        Func.Mylistitem.Module.Add(temttt);
                                        sdffd.Add(temttt);
                                    }

                                    Func.Mylistitem.EnableYuanChengTioshi = tempQ.EnableYuanCheng;
                                    quickpara1 = new MyCommpany(e.EnterInfo.pubActId, e.EnterInfo.pubActName, tempQ.Module, true, tempQ.EnableYuanCheng, tempQ.FirstShortCode);
                                    ConstructModule(ref quickpara1);

                                }
                            }

                            if (quickpara1 != null)
                            {
                                if (this.InvokeRequired)
                                {
                                    this.Invoke(new EventHandler((a, c) =>
                                    {
                                        ((RightPanel.QuickEntry)RightPanelForm[PanelName.QuickEntry]).Init(quickpara1);
                                        splitContainer1.Panel2.Controls.Clear();
                                        Control shownPanel = RightPanelForm[PanelName.QuickEntry];
                                        splitContainer1.Panel2.Controls.Add(shownPanel);
                                    }));
                                }
                                else
                                {
                                    ((RightPanel.QuickEntry)RightPanelForm[PanelName.QuickEntry]).Init(quickpara1);
                                    splitContainer1.Panel2.Controls.Clear();
                                    Control shownPanel = RightPanelForm[PanelName.QuickEntry];
                                    splitContainer1.Panel2.Controls.Add(shownPanel);
                                }
                            }

                            // The switch is saved with sdffd, which is null, empty, or the module
                            // list built for status 2, plus the remote flag and short code.
                            solnotra.Tool.XmlHelper4.SwitchMyCommapny(Func.MyConcerdCompanyTabelName, Func.database, Func.Mylistitem.pubActName, Func.Mylistitem.pubActId, sdffd, Func.Mylistitem.EnableYuanChengTioshi, Func.Mylistitem.FirstShortCode);

                            // The left buttons and InitMyCompany run only when the not-full-amount
                            // path did not run. That path already rebuilt chatListBox1 itself.
                            if (!showtiyangm)
                            {
                                //在左右两端更新企业图像
                                UpdateLeftButton(SelectedIndex);
                                InitMyCompany("");
                            }
                        }

                        break;
                    case _CUSTOM_CONTROLS._ChatListBox.ClickType.企业员工:
                        {
                            // Enterprise profile: a company not found in MyConcerd ends the
                            // handler with nothing shown.
                            var temQ = MyConcerd.Where(a => a.pubActId == e.EnterInfo.pubActId).FirstOrDefault();
                            if (temQ == null)
                            {
                                return;
                            }
                            else
                            {

                                EnterpriseCard paraObject1 = new EnterpriseCard(temQ);

                                // imageList2 is cleared before and after, and holds only this one
                                // image in between.
                                imageList2.Images.Clear();
                                Image defaultimage1 = solnotra.Properties.Resources.qi_ye_icon_big;
                                bool firstime1 = false;
                                Image dataicon = Func.GetUserImage(paraObject1.pubActId, defaultimage1, ref firstime1);
                                Image tpimage = dataicon;
                                // Rounding runs only when GetUserImage reports an image was found.
                                // The image is cloned out of imageList2 first, so the later Clear
                                // does not affect it, and then each of the four corners is rounded
                                // in turn with a white border.
                                if (firstime1)
                                {//有缓存

                                    imageList2.Images.Add(paraObject1.pubActId, dataicon);
                                    tpimage = (Image)imageList2.Images[paraObject1.pubActId].Clone();

                                    Color borderColor1 = Color.White;
                                    tpimage = ImageOperation1.CreateRoundedCorner(tpimage, ImageOperation1.RoundRectanglePosition.TopLeft, 1, borderColor1);
                                    tpimage = ImageOperation1.CreateRoundedCorner(tpimage, ImageOperation1.RoundRectanglePosition.TopRight, 1, borderColor1);
                                    tpimage = ImageOperation1.CreateRoundedCorner(tpimage, ImageOperation1.RoundRectanglePosition.BottomLeft, 1, borderColor1);
                                    tpimage = ImageOperation1.CreateRoundedCorner(tpimage, ImageOperation1.RoundRectanglePosition.BottomRight, 1, borderColor1);

                                }

                                paraObject1.img = tpimage;
                                // The profile card gets the chosen image, rounded or default, and
                                // state 1 before it is handed to EnterpriseProfile.Init.
                                paraObject1.state = 1;


                                imageList2.Images.Clear();
                                if (this.InvokeRequired)
                                {
                                    this.Invoke(new EventHandler((a, c) =>
                                    {
                                        ((EnterpriseProfile)RightPanelForm[PanelName.EnterpriseProfile]).Init(paraObject1);
                                    }));
                                }
                                else
                                {
                                    ((EnterpriseProfile)RightPanelForm[PanelName.EnterpriseProfile]).Init(paraObject1);
                                }

                                splitContainer1.Panel2.Controls.Clear();
                                Control shownPanel = RightPanelForm[PanelName.EnterpriseProfile];
                                splitContainer1.Panel2.Controls.Add(shownPanel);
                            }
                        }
                        break;
                    case _CUSTOM_CONTROLS._ChatListBox.ClickType.取消置顶:
                        {
                            // Unpinning: the company's row is updated with an empty value and the
                            // current time, the company is added to OpenCommpany, QuickEntry is
                            // rebuilt from MyConcerd, and the chat list is updated with the same
                            // time.
                            chatListBox1.EnterFocus = true;
                            string timenow = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                            // timenow is used for both the database update and
                            // UpDateUIEnterCommonlyCompany, so both carry the same timestamp.
                            solnotra.Tool.XmlHelper4.UpdateCommlyCompanyNode(Func.database, Func.MyConcerdCompanyTabelName, e.EnterInfo.pubActId, "", timenow);

                            if (!OpenCommpany.Contains(e.EnterInfo.pubActId))
                            {
                                OpenCommpany.Add(e.EnterInfo.pubActId);
                            }
                            Func.MyConcerdEnterPriseInfo concerdCompany = MyConcerd.Where(a => a.pubActId == e.EnterInfo.pubActId).FirstOrDefault();

                            XmlHelper.MyCommpany quickpara1 = null;
                            bool sleftboldflag = false;
                            if (e.EnterInfo.pubActId == Func.Mylistitem.pubActId)
                            {
                                sleftboldflag = true;
                            }
                            // When the company is not in MyConcerd, quickpara1 stays null and
                            // Panel2 is untouched, but the database and list updates still run.
                            if (concerdCompany != null)
                            {
                                if (concerdCompany.ModuleStatus == -1)
                                {//没有缓存，需要在线获取

                                    QueryPara para = new QueryPara(null, 1, e.EnterInfo.pubActId, e.EnterInfo.pubActName, SearchQueryType.GetCommonlyModule);
                                    Task.Enqueue(para);
                                    // Unlike the other uncached cases, this one keeps the
                                    // company's remote flag and short code on the state -1
                                    // parameter.
                                    quickpara1 = new MyCommpany(e.EnterInfo.pubActId, e.EnterInfo.pubActName, null, sleftboldflag, concerdCompany.EnableYuanCheng, concerdCompany.FirstShortCode);
                                    quickpara1.state = -1;
                                }
                                else
                                {
                                    quickpara1 = new MyCommpany(concerdCompany.pubActId, concerdCompany.pubActName, concerdCompany.Module, sleftboldflag, concerdCompany.EnableYuanCheng, concerdCompany.FirstShortCode);
                                    ConstructModule(ref quickpara1);
                                }
                            }



                            if (quickpara1 != null)
                            {
                                if (this.InvokeRequired)
                                {
                                    this.Invoke(new EventHandler((a, c) =>
                                    {
                                        // Here Panel2 is cleared before Init, the reverse of the
                                        // other QuickEntry branches.
                                        splitContainer1.Panel2.Controls.Clear();
                                        ((RightPanel.QuickEntry)RightPanelForm[PanelName.QuickEntry]).Init(quickpara1);
                                        Control shownPanel = RightPanelForm[PanelName.QuickEntry];
                                        splitContainer1.Panel2.Controls.Add(shownPanel);
                                    }));
                                }
                                else
                                {
                                    splitContainer1.Panel2.Controls.Clear();
                                    ((RightPanel.QuickEntry)RightPanelForm[PanelName.QuickEntry]).Init(quickpara1);
                                    Control shownPanel = RightPanelForm[PanelName.QuickEntry];
                                    splitContainer1.Panel2.Controls.Add(shownPanel);
                                }
                            }

                            // The message argument is null here, unlike the welcome text passed
                            // when a company is followed.
                            UpDateUIEnterCommonlyCompany(e.EnterInfo.pubActName, e.EnterInfo.pubActId, null, timenow, e.EnterInfo.pubActId, "", "1");


                            break;
                        }
                    case _CUSTOM_CONTROLS._ChatListBox.ClickType.邀请同事:
                        {
                            // When sender is not a Form, the cast throws and the empty catch
                            // ignores it, so the card dialog still opens.
                            try
                            {
                                ((Form)sender).Close();
                            }
                            catch { }
                            HideAllSlideForm();

                            // The BuildGroup dialog gets a copy of the friend list from
                            // CopyMyFriend.
                            List<Func.MyFriendInfo> copyList = CopyMyFriend();

                            // formvail is created once and reused. Its ClickSend handler is
                            // attached only at creation, so repeated clicks do not subscribe it
                            // again.
                            if (formvail == null)
                            {
                                formvail = new FormVeil();
                                formvail.ClickSend += new FormVeil.ClickEventHandler(HandelClickMore);
                                formvail.StartPosition = FormStartPosition.Manual;
                            }
                            // The veil covers the main window and, when leftnotice is visible,
                            // that window plus HTLEFT as well. It extends 22 pixels above the
                            // form. Example: Height 600 and Y 100 give a veil 622 high at Y 78.
                            if (leftnotice != null && !leftnotice.IsDisposed && leftnotice.Visible)
                            {
                                formvail.Size = new Size(this.Width + leftnotice.Width + HTLEFT, this.Height + 22);
                                formvail.Location = new System.Drawing.Point(leftnotice.Location.X, this.Location.Y - 22);
                            }
                            else
                            {
                                formvail.Size = new Size(this.Width, this.Height + 22);
                                formvail.Location = new System.Drawing.Point(this.Location.X, this.Location.Y - 22);
                            }
                            formvail.Owner = this;
                            formvail.Show();
                            // controlQun is created once. Later clicks call Init with the same
                            // arguments and set the card fields again, and ClickSend is subscribed
                            // only at creation.
                            if (controlQun == null)
                            {
                                controlQun = new BuildGroup("发送企业名片", AllMyCompany, copyList, MyGroupInfo, 5, null, "", ListConcerd);
                                controlQun.SendCardPhone = "";
                                controlQun.avatr = e.avatr;
                                controlQun.CardMemberid = e.EnterInfo.pubActId;
                                controlQun.CardNickName = e.EnterInfo.pubActName;
                                controlQun.ClickSend += new BuildGroup.ClickEventHandler(HandelClickMore);
                                controlQun.StartPosition = FormStartPosition.Manual;
                            }
                            else
                            {
                                controlQun.Init("发送企业名片", AllMyCompany, copyList, MyGroupInfo, 5, null, "", ListConcerd);//查询过程中的,相当于出现正在加载
                                controlQun.SendCardPhone = "";
                                controlQun.avatr = e.avatr;
                                controlQun.CardMemberid = e.EnterInfo.pubActId;
                                controlQun.CardNickName = e.EnterInfo.pubActName;
                            }

                            // Centred on the main form in screen coordinates using Location.
                            // Example: form at X 100, 800 wide, dialog 400 wide gives X 300.
                            controlQun.Location = new System.Drawing.Point(this.Location.X + (this.Width - controlQun.Width) / 2, this.Location.Y + (this.Height - controlQun.Height) / 2);
                            // The dialog is owned by the veil and the veil by the main form, so
                            // the three windows stay stacked together.
                            controlQun.Owner = formvail;
                            controlQun.Show();
                        }
                        break;
                }

            }
            catch(Exception ex)
            {
                // Only the time as HH:mm:ss and the exception message are logged, and only when
                // Func.LogErrorWrite is set. Otherwise the error is dropped silently.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") +"   ClickItem:" + ex.Message);
                }
            }
        }

        #endregion
    }
}
