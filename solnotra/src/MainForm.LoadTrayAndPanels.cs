using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using solnotra.Properties;
using solnotra.RightPanel;
using solnotra.Tool;

namespace solnotra
{
    // MainForm's start-up, left bar, tray helper, slide windows and right panels.
    public partial class MainForm : CCWin.SkinMain
    {
        #region 启动
        private void MainForm_Load(object sender, EventArgs e)
        {
            try
            {
                LoadLocalData();
                InitRightPanelForm();

                //左侧通知窗口，默认显示在主窗口左边
                leftnotice = new LeftNoticeForm();
                leftnotice.Name = "Leftnotice";
                leftnotice.ClickNewMessage += new LeftNoticeForm.ClickVScrollHandler(HandelClickNewMessage);
                leftnotice.StartPosition = FormStartPosition.Manual;
                leftnotice.Owner = this;
                leftnotice.Size = new Size(leftnotice.Width, this.Height);
                leftnotice.Location = new Point(this.Location.X - leftnotice.Width - 10, this.Location.Y);
                leftnotice.Show();
                LeftNoticeFormVisible = true;

                form.SetWeiDu(FriendWeiDuList, YeWuQuanWeiDuList, GetWeiDuName);

                //后台任务线程
                Thread querythread = new Thread(QueryThread);
                querythread.IsBackground = true;
                querythread.Start();
                Thread tcpthread = new Thread(ThreadTcpMessage);
                tcpthread.IsBackground = true;
                tcpthread.Start();

                //登录后的数据加载链：远程桌面服务器、IP、关注的企业、个人信息、好友、群、模块、特别关注
                QueryPara par = new QueryPara(null, 1, null, null, SearchQueryType.LoginRemotedesktopServer);
                new QueryBackGroundHandler(BackGroundQuery.QueryResult).BeginInvoke(par, new AsyncCallback(CallBackGroundUpdateUI), par);

                Initialize();

                //默认显示消息
                pictureBoxxiaoxi_MouseClick(pictureBoxxiaoxi, null);

                ReceiveLiveTime = DateTime.Now;
                LastKeepLiveTime = DateTime.Now;
                timer2.Start();

                //未读消息
                GetWeiDuMessage("getUnreadMsgs");
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   MainForm_Load:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 托盘消息窗口显示的名称：好友、群、企业以及“企业id|模块id”的模块名
        /// </summary>
        private string GetWeiDuName(string id)
        {
            if (id.Contains("|"))
            {
                string[] ids = id.Split('|');
                Func.MyConcerdEnterPriseInfo company = MyConcerd.Where(item => item.pubActId == ids[0]).FirstOrDefault();
                if (company != null && company.Module != null)
                {
                    Func.ModuleResult module = company.Module.Where(item => item.id == ids[1]).FirstOrDefault();
                    if (module != null)
                    {
                        return module.text;
                    }
                }
                return "";
            }
            XmlHelper.CommonlyFriend friend = CommonlyFriend.Where(item => item.id == id).FirstOrDefault();
            if (friend != null)
            {
                return friend.name;
            }
            XmlHelper.CommonlyCompany commonly = Commonly.Where(item => item.pubActId == id).FirstOrDefault();
            if (commonly != null)
            {
                return commonly.pubActName;
            }
            return "";
        }

        ///<summary>
        /// 设置界面的字体
        /// </summary>
        private void SetUIFont()
        {
            System.Drawing.Font font = new System.Drawing.Font("微软雅黑", 10);
            labelcommonly.Font = font;
            labelcloud.Font = font;
            labelconcerd.Font = font;
            labelnetwork.Font = new System.Drawing.Font("微软雅黑", 9);
            textBoxsearch.Font = new System.Drawing.Font("微软雅黑", 9);
            myMenu.Font = new System.Drawing.Font("微软雅黑", 9);
            MenuStripdelete.Font = new System.Drawing.Font("微软雅黑", 9);
        }
        #endregion

        #region 左侧按钮

        /// <summary>
        /// 消息
        /// </summary>
        private void pictureBoxxiaoxi_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                int index = panelleft.Controls.IndexOf((Control)sender);
                if (index != SelectedIndex)
                {
                    if (Func.YuanChengInIndex != -1)
                    {
                        Func.ShowYuanChengTime = DateTime.Now;
                    }
                    splitContainer1.Panel1.Controls.Clear();
                    UpdateLeftButton(index);
                    UpdateUITopNavigationBar(index, -1);
                    lock (MainForm.chatlistboxobject)
                    {
                        InitPanelSearch();
                        chatListBox1.Items.Clear();
                        chatListBox1.Init();
                        InitCommonlyFriend(CommonlyFriend);
                        if (!splitContainer1.Panel1.Controls.Contains(chatListBox1))
                        {
                            splitContainer1.Panel1.Controls.Add(chatListBox1);
                        }
                        chatListBox1.BackColor = Color.White;
                        chatListBox1.Location = new Point(0, panelsearch.Height);
                        chatListBox1.Anchor = ((AnchorStyles.Left | AnchorStyles.Right) | AnchorStyles.Top | AnchorStyles.Bottom);
                        chatListBox1.Size = new System.Drawing.Size(splitContainer1.Panel1.Width, splitContainer1.Panel1.Height - panelsearch.Height);
                    }

                    // The chat last open on this tab comes back; with none the logo page shows.
                    Control chat = RightPanelForm[PanelName.CompanyLogo];
                    if (!string.IsNullOrEmpty(LastChoice.SelectedMemid))
                    {
                        chatListBox1.SetSelectedItem(LastChoice.SelectedMemid);
                        chat = RightPanelForm[PanelName.FriendChat];
                    }
                    splitContainer1.Panel2.Controls.Clear();
                    splitContainer1.Panel2.Controls.Add(chat);
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   pictureBoxxiaoxi_MouseClick:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 通讯录
        /// </summary>
        private void pictureBoxtongxunlu_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                int index = panelleft.Controls.IndexOf((Control)sender);
                if (index != SelectedIndex)
                {
                    if (Func.YuanChengInIndex != -1)
                    {
                        Func.ShowYuanChengTime = DateTime.Now;
                    }
                    splitContainer1.Panel1.Controls.Clear();
                    UpdateLeftButton(index);
                    UpdateUITopNavigationBar(index, -1);
                    lock (MainForm.chatlistboxobject)
                    {
                        InitPanelSearch();
                        chatListBox1.Init();
                        InitTongXunLu("");
                        if (!splitContainer1.Panel1.Controls.Contains(chatListBox1))
                        {
                            splitContainer1.Panel1.Controls.Add(chatListBox1);
                        }
                        chatListBox1.BackColor = Color.FromArgb(Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16));
                        chatListBox1.Location = new Point(0, panelsearch.Height);
                        chatListBox1.Anchor = ((AnchorStyles.Left | AnchorStyles.Right) | AnchorStyles.Top | AnchorStyles.Bottom);
                        chatListBox1.Size = new System.Drawing.Size(splitContainer1.Panel1.Width, splitContainer1.Panel1.Height - panelsearch.Height);
                    }

                    // The friend list opens first; the other entries are chosen in the list.
                    Control friendpage = RightPanelForm[PanelName.MyFriend];
                    splitContainer1.Panel2.Controls.Clear();
                    splitContainer1.Panel2.Controls.Add(friendpage);
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   pictureBoxtongxunlu_MouseClick:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 设置
        /// </summary>
        private void pictureBoxMore_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                More more = new More();
                more.ClickFormMore += new More.ClickEventHandler(HandelClickMore);
                more.StartPosition = FormStartPosition.Manual;
                more.Location = this.PointToScreen(new Point((this.Width - more.Width) / 2, (this.Height - more.Height) / 2));
                more.Owner = this;
                more.Show();
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   pictureBoxMore_MouseClick:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 选中左侧按钮，并按未读更新各按钮图片
        /// </summary>
        private void UpdateLeftButton(int index)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate { UpdateLeftButton(index); }));
                return;
            }
            SelectedIndex = index;
            bool friendweidu = FriendWeiDuList.Values.Any(count => count > 0);
            bool newfriend = NewFriendWeiDu.Count > 0;
            bool wode = index == panelleft.Controls.IndexOf(pictureBoxwode);
            bool changyong = index == panelleft.Controls.IndexOf(pictureBoxchangyong);
            bool xiaoxi = index == panelleft.Controls.IndexOf(pictureBoxxiaoxi);
            bool tongxunlu = index == panelleft.Controls.IndexOf(pictureBoxtongxunlu);
            pictureBoxwode.Image = wode ? Resources.wo_de_qi_ye_3 : Resources.wo_de_qi_ye_1;
            pictureBoxchangyong.Image = changyong ? Resources.ye_wu_quan_3 : Resources.ye_wu_quan_1;
            if (friendweidu)
            {
                pictureBoxxiaoxi.Image = xiaoxi ? Resources.xiao_xi_wei_du_3 : Resources.xiao_xi_wei_du_1;
            }
            else
            {
                pictureBoxxiaoxi.Image = xiaoxi ? Resources.xiao_xi_3 : Resources.xiao_xi_1;
            }
            if (newfriend)
            {
                pictureBoxtongxunlu.Image = tongxunlu ? Resources.tong_xun_lu_wei_du_3 : Resources.tong_xun_lu_wei_du_1;
            }
            else
            {
                pictureBoxtongxunlu.Image = tongxunlu ? Resources.tong_xun_lu_3 : Resources.tong_xun_lu_1;
            }
        }

        /// <summary>
        /// 业务圈显示顶部导航（常用、云企业库、我的关注），其他页只有搜索框
        /// </summary>
        private void UpdateUITopNavigationBar(int index, int navigationindex)
        {
            if (index == panelleft.Controls.IndexOf(pictureBoxchangyong))
            {
                if (navigationindex != -1)
                {
                    // 换到另一页（常用、云企业库、我的关注）时先清空列表，由调用处填入该页的行
                    if (navigationindex != NavigationIndex)
                    {
                        chatListBox1.Items.Clear();
                    }
                    NavigationIndex = navigationindex;
                }
                panelnavigation.Size = new Size(splitContainer1.Panel1.Width, 36);
                panelnavigation.Location = new Point(0, 0);
                if (!splitContainer1.Panel1.Controls.Contains(panelnavigation))
                {
                    splitContainer1.Panel1.Controls.Add(panelnavigation);
                }
                Color normal = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
                Color selected = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                labelcommonly.ForeColor = NavigationIndex == panelnavigation.Controls.IndexOf(labelcommonly) ? selected : normal;
                labelcloud.ForeColor = NavigationIndex == panelnavigation.Controls.IndexOf(labelcloud) ? selected : normal;
                labelconcerd.ForeColor = NavigationIndex == panelnavigation.Controls.IndexOf(labelconcerd) ? selected : normal;
                InitPanelSearch();
                panelsearch.Location = new Point(0, panelnavigation.Height);
            }
            else
            {
                if (splitContainer1.Panel1.Controls.Contains(panelnavigation))
                {
                    splitContainer1.Panel1.Controls.Remove(panelnavigation);
                }
                if (!splitContainer1.Panel1.Controls.Contains(panelsearch))
                {
                    splitContainer1.Panel1.Controls.Add(panelsearch);
                }
                panelsearch.Location = new Point(0, 0);
            }
            panelsearch.Size = new Size(splitContainer1.Panel1.Width, 36);
            splitContainer1_Panel1_Resize(splitContainer1.Panel1, EventArgs.Empty);
        }

        private void LeftSecondRow1_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void LeftSecondRow1_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// “云企业库”链接：切到业务圈的云企业库
        /// </summary>
        private void LeftSecondRow1_MouseClick(object sender, MouseEventArgs e)
        {
            if (SelectedIndex != panelleft.Controls.IndexOf(pictureBoxchangyong))
            {
                pictureBoxchangyong_MouseClick(pictureBoxchangyong, e);
            }
            labelcloud_MouseClick(labelcloud, e);
        }

        /// <summary>
        /// 业务圈“我的关注”：先显示已有的关注企业，再在后台重新获取（CallBackGroundUpdateUI 按此页显示结果）
        /// </summary>
        private void labelconcerd_MouseClick(object sender, MouseEventArgs e)
        {
            int MouseIndex = panelnavigation.Controls.IndexOf(labelconcerd);
            if (MouseIndex != NavigationIndex)
            {
                UpdateUITopNavigationBar(panelleft.Controls.IndexOf(pictureBoxchangyong), MouseIndex);
                UpdateUILeftMyConcerd(MyConcerd.Count > 0 ? 1 : 0, "");
                splitContainer1.Panel2.Controls.Clear();
                splitContainer1.Panel2.Controls.Add(RightPanelForm[PanelName.CompanyLogo]);
                QueryPara para = new QueryPara("", 1, "", "", SearchQueryType.GetMyConcerd);
                new QueryBackGroundHandler(BackGroundQuery.QueryResult).BeginInvoke(para, new AsyncCallback(CallBackGroundUpdateUI), para);
            }
        }

        /// <summary>
        /// 列表发出的事件与其他控件的一样，交给HandelClickMore
        /// </summary>
        private void HandelchatListBoxClickMore(object sender, About.ClickMoreItemEventArgs e)
        {
            HandelClickMore(sender, e);
        }
        #endregion

        #region 托盘
        /// <summary>
        /// 托盘图标闪烁
        /// </summary>
        private void icontimer_Tick(object sender, EventArgs e)
        {
            if (myIcon.Tag == null)
            {
                myIcon.Icon = Resources.dzrnewnobackcolor_hui;
                myIcon.Tag = "hui";
            }
            else
            {
                myIcon.Icon = Resources.dzrnewnobackcolor;
                myIcon.Tag = null;
            }
        }

        /// <summary>
        /// 托盘图标的鼠标帮助：图标闪烁时鼠标移到图标上显示未读消息窗口，移开后隐藏；
        /// 程序内的鼠标点击交给mouse_OnMouseClick，双击交给mouse_OnMouseActivity
        /// </summary>
        private void CreateNotifyMouseHelper()
        {
            System.Windows.Forms.Timer hidetimer = new System.Windows.Forms.Timer(this.components);
            hidetimer.Interval = 500;
            hidetimer.Tick += new EventHandler(delegate
            {
                if (!form.Bounds.Contains(Control.MousePosition) && (Control.MousePosition.X < form.Left - 20 || Control.MousePosition.X > form.Right + 20 || Control.MousePosition.Y < form.Top - 40 || Control.MousePosition.Y > form.Bottom + 40))
                {
                    hidetimer.Stop();
                    form.Hide();
                }
            });
            myIcon.MouseMove += new MouseEventHandler(delegate
            {
                if (icontimer.Enabled && !form.Visible)
                {
                    form.UpdateItemView();
                    Point p = Control.MousePosition;
                    Rectangle area = Screen.GetWorkingArea(p);
                    int x = Math.Min(Math.Max(p.X - form.Width / 2, area.Left), area.Right - form.Width);
                    int y = p.Y - form.Height - 10 < area.Top ? p.Y + 10 : p.Y - form.Height - 10;
                    form.Location = new Point(x, y);
                    form.Show();
                    hidetimer.Start();
                }
            });
            Application.AddMessageFilter(new NotifyMouseHelper(this));
        }

        private class NotifyMouseHelper : IMessageFilter
        {
            private const int WM_LBUTTONDOWN = 0x0201;
            private const int WM_LBUTTONDBLCLK = 0x0203;
            private MainForm owner;

            public NotifyMouseHelper(MainForm owner1)
            {
                owner = owner1;
            }

            public bool PreFilterMessage(ref Message m)
            {
                if (m.Msg == WM_LBUTTONDOWN || m.Msg == WM_LBUTTONDBLCLK)
                {
                    Point p = Control.MousePosition;
                    MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, m.Msg == WM_LBUTTONDBLCLK ? 2 : 1, p.X, p.Y, 0);
                    if (m.Msg == WM_LBUTTONDBLCLK)
                    {
                        owner.mouse_OnMouseActivity(owner, e);
                    }
                    else if (owner.Visible)
                    {
                        owner.mouse_OnMouseClick(owner, e);
                    }
                }
                return false;
            }
        }
        #endregion

        #region 登录状态
        private static bool BackToLogin = false;

        /// <summary>
        /// token失效：清除自动登录，重新启动程序回到登录界面
        /// </summary>
        private void FormBackToLogin()
        {
            lock (LockListSendTcpRequest)
            {
                if (BackToLogin)
                {
                    return;
                }
                BackToLogin = true;
            }
            HandelClickMore(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.ExitLogin));
        }

        /// <summary>
        /// 请求未读消息，opname为回复的标识
        /// </summary>
        private void GetWeiDuMessage(string opname)
        {
            string data = JsonConvert.SerializeObject(new Dictionary<string, string>
            {
                {"device", Func.LoginType},
                {"token", Func.PersonInfo.token }
            });
            Service.RegisterAckCallBackFun(opname, new Service.CenterCallbackHandle(KeepOnLineCallBack));
            Service.Request(4, "MessageApp.getUnreadMsgs", Encoding.UTF8.GetBytes(opname), Func.PersonInfo.token, Encoding.UTF8.GetBytes(data));
        }

        /// <summary>
        /// 心跳、未读消息和历史消息的回复
        /// </summary>
        private void KeepOnLineCallBack(string back, string content)
        {
            try
            {
                ReceiveLiveTime = DateTime.Now;
                if (back != "getUnreadMsgs")
                {
                    Service.CancelAckCallBackFun(back);
                }
                if (string.IsNullOrEmpty(content))
                {
                    return;
                }
                if (content.Contains(ErrorInfo))
                {
                    FormBackToLogin();
                    return;
                }
                if (back == "keepOnline")
                {
                    return;
                }
                if (back == "getUnreadMsgs" || back == "offlinegetUnreadMsgs")
                {
                    // Each unread message takes the path of a pushed one: {state, params: {msgs: message}}.
                    foreach (JObject message in ReplyMessages(content))
                    {
                        string text = new JObject { ["state"] = "0", ["params"] = new JObject { ["msgs"] = message } }.ToString(Formatting.None);
                        UpdateNewMessage("NewMessage", string.Join(",", Encoding.UTF8.GetBytes(text)));
                    }
                    return;
                }
                // History keys are "kind:type:id2:id3..."; the records go to the chat or the history window.
                string[] keys = back.Split(':');
                List<XmlHelper4.ChatRecord> records = InitHistoryRecord(content);
                if (keys[0] == "GetPersonHistoryFromChat")
                {
                    ((FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateFriendHistoryRecord(keys[2], records, "");
                }
                else if (keys[0] == "GetRobotHistoryFromChat")
                {
                    ((RobotChat)RightPanelForm[PanelName.RobotChat]).UpdateRobotHistoryRecord(keys[2], keys[3], records);
                }
                else if (keys[0] == "QueryPersonHistoryFormHistory")
                {
                    UpdateHistoryUI(false, keys[1] == ((int)HistoryMessage.TypeEnum.Group).ToString(), "", keys[2], records);
                }
                else if (keys[0] == "QueryRobotHistoryFormHistory")
                {
                    UpdateHistoryUI(true, false, keys[2], keys[3], records);
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   KeepOnLineCallBack:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 历史消息回复：params中每条消息按推送消息解析，内容按收到的消息转换，转为聊天记录（自己发的为1，收到的为0）
        /// </summary>
        private List<XmlHelper4.ChatRecord> InitHistoryRecord(string content)
        {
            List<XmlHelper4.ChatRecord> records = new List<XmlHelper4.ChatRecord>();
            foreach (JObject message in ReplyMessages(content))
            {
                string text = new JObject { ["state"] = "0", ["params"] = new JObject { ["msgs"] = message } }.ToString(Formatting.None);
                Func.SendNewMessage info = new Func.SendNewMessage();
                Func.OnMessageHandle(text, ref info, Encoding.UTF8.GetBytes(text));
                MessagePersonConvertSub(info.content, out info.commonlycontent, out info.contmsg, out QueryTcpParaType gettype, out string fileurl, out string filename, out string downfilename, out int soundtime, info.msgId, out bool isimage, out Image image);
                records.Add(new XmlHelper4.ChatRecord(info.sender == Func.PersonInfo.memId ? 1 : 0, info.msgId, info.contmsg, "", info.sender, info.name, info.msgId, 1, info.msgId, "", "", ""));
            }
            return records;
        }

        /// <summary>
        /// 未读和历史消息的回复：{state, info, params: {list: [消息...], total}}
        /// </summary>
        private static List<JObject> ReplyMessages(string content)
        {
            JToken list = JObject.Parse(content)["params"];
            if (list != null && list.Type == JTokenType.Object)
            {
                list = list["list"];
            }
            if (list == null || list.Type != JTokenType.Array)
            {
                return new List<JObject>();
            }
            return list.OfType<JObject>().ToList();
        }
        #endregion

        #region 右侧面板与滑动窗口
        /// <summary>
        /// 右侧面板发来的企业点击交给ClickItem处理它的那一支：切换企业为“点击切换企业”，关注企业为“树形公司表头”，
        /// 查看企业为“个人信息表头”，企业资料的进入企业应用为“取消置顶”，
        /// 分享企业名片为“邀请同事”（选好友发送企业名片）
        /// </summary>
        private void HandelPanelClickItem(object sender, _CUSTOM_CONTROLS._ChatListBox.ClickItemEventArgs e)
        {
            switch (e?.Type)
            {
                case _CUSTOM_CONTROLS._ChatListBox.ClickType.CompanyCheck:
                    e.Type = _CUSTOM_CONTROLS._ChatListBox.ClickType.点击切换企业;
                    break;
                case _CUSTOM_CONTROLS._ChatListBox.ClickType.Concerd:
                case _CUSTOM_CONTROLS._ChatListBox.ClickType.AddVip:
                case _CUSTOM_CONTROLS._ChatListBox.ClickType.HaveConcerd:
                    e.Type = _CUSTOM_CONTROLS._ChatListBox.ClickType.树形公司表头;
                    break;
                case _CUSTOM_CONTROLS._ChatListBox.ClickType.Remove:
                case _CUSTOM_CONTROLS._ChatListBox.ClickType.ClickHead:
                case _CUSTOM_CONTROLS._ChatListBox.ClickType.NoConcered:
                    e.Type = _CUSTOM_CONTROLS._ChatListBox.ClickType.个人信息表头;
                    break;
                case _CUSTOM_CONTROLS._ChatListBox.ClickType.进入企业应用:
                    e.Type = _CUSTOM_CONTROLS._ChatListBox.ClickType.取消置顶;
                    break;
                case _CUSTOM_CONTROLS._ChatListBox.ClickType.分享企业名片:
                    e.Type = _CUSTOM_CONTROLS._ChatListBox.ClickType.邀请同事;
                    break;
            }
            ClickItem(sender, e);
        }

        /// <summary>
        /// 建立右侧面板，para为该面板的初始化参数
        /// </summary>
        private void ConstructRightPanelControl(PanelName name, object para)
        {
            Control control = null;
            switch (name)
            {
                case PanelName.QuickEntry:
                    QuickEntry quick = new QuickEntry((XmlHelper.MyCommpany)para);
                    quick.ClickSend += HandelClickMore;
                    control = quick;
                    break;
                case PanelName.CompanyLogo:
                    control = new CompanyLogo();
                    break;
                case PanelName.CompanyStructure:
                    CompanyStructure structure = new CompanyStructure(Func.Mylistitem.pubActId, Func.Mylistitem.pubActName);
                    structure.ClickSend += HandelClickMore;
                    control = structure;
                    break;
                case PanelName.SearchByIndustry:
                case PanelName.SearchByArea:
                case PanelName.SearchByProduct:
                case PanelName.SearchByAdvance:
                    ConstructPara.SearchPara search = (ConstructPara.SearchPara)para;
                    SearchBy searchby = new SearchBy(search.MainName, search.SubName, search.AddName1, search.AddName2, search.searchtype);
                    searchby.ClickConcerd += new SearchBy.ClickEventHandler(HandelPanelClickItem);
                    searchby.ShowTiShiKuang += new SearchBy.ShowTiShiEventHandler(ShowTiShiKuang);
                    control = searchby;
                    break;
                case PanelName.RobotChat:
                    ConstructPara.ChatInitPara chat = (ConstructPara.ChatInitPara)para;
                    RobotChat robot = new RobotChat(chat.RobotImage, chat.companyname, chat.companyid, chat.robotid, chat.isnewconcerd, chat.robotname, chat.moduleimage, chat.defaultimage, chat.moduleurl, chat.modulename, chat.moduleExit, chat.chatcache, chat.classfiy);
                    robot.ClickSend += HandelClickMore;
                    control = robot;
                    break;
                case PanelName.SwitchMyCompany:
                    SwitchMyCompany switchcompany = new SwitchMyCompany(MyConcerd, (int)para);
                    switchcompany.ClickSwitch += new SwitchMyCompany.ClickEventHandler(HandelPanelClickItem);
                    switchcompany.ClickSend += HandelClickMore;
                    control = switchcompany;
                    break;
                case PanelName.EnterpriseProfile:
                    EnterpriseProfile profile = new EnterpriseProfile((Func.EnterpriseCard)para);
                    profile.ClickDetail += new EnterpriseProfile.ClickEventHandler(HandelPanelClickItem);
                    control = profile;
                    break;
                case PanelName.FriendChat:
                    FriendChat friendchat = new FriendChat("", "", "", false, "", false, "");
                    friendchat.ClickSend += HandelClickMore;
                    // 收到的消息等按这个名字判断右侧打开的是好友聊天
                    friendchat.Name = "好友聊天窗口";
                    control = friendchat;
                    break;
                case PanelName.MyFriend:
                    RightPanel.MyFriend myfriend = new RightPanel.MyFriend(MyFriend, (int)para);
                    myfriend.ClickSend += HandelClickMore;
                    control = myfriend;
                    break;
                case PanelName.MyGroup:
                    MyGroup mygroup = new MyGroup(MyGroupInfo, (int)para);
                    mygroup.ClickSend += HandelClickMore;
                    control = mygroup;
                    break;
                case PanelName.SpecialConcerd:
                    MySpecialConcerd special = new MySpecialConcerd(ListConcerd, (int)para);
                    special.ClickSend += HandelClickMore;
                    control = special;
                    break;
                case PanelName.NewFriend:
                    NewFriend2 newfriend = new NewFriend2(NewFriendInfo);
                    newfriend.ClickSend += HandelClickMore;
                    // It lays its list out at its own width when Init runs, before it is docked: it keeps the right-hand area's size while not shown too.
                    newfriend.Size = splitContainer1.Panel2.Size;
                    splitContainer1.Panel2.SizeChanged += delegate { newfriend.Size = splitContainer1.Panel2.Size; };
                    control = newfriend;
                    break;
                case PanelName.ProductClassifySearch:
                    // The constructor with arguments wires the list's and the class tiles' clicks; an empty type loads nothing until Init.
                    ProductClassifySearch product = new ProductClassifySearch("", "", "", Size.Empty);
                    product.ClickConcerd += new ProductClassifySearch.ClickEventHandler(HandelPanelClickItem);
                    control = product;
                    break;
                case PanelName.NearBy:
                    NearCloudOrGuessInterset nearby = new NearCloudOrGuessInterset("附近云企业");
                    nearby.ClickConcerd += new NearCloudOrGuessInterset.ClickEventHandler(HandelPanelClickItem);
                    nearby.ShowTiShiKuang += new NearCloudOrGuessInterset.ShowTiShiEventHandler(ShowTiShiKuang);
                    control = nearby;
                    break;
                case PanelName.Interest:
                    NearCloudOrGuessInterset interest = new NearCloudOrGuessInterset("猜你喜欢");
                    interest.ClickConcerd += new NearCloudOrGuessInterset.ClickEventHandler(HandelPanelClickItem);
                    interest.ShowTiShiKuang += new NearCloudOrGuessInterset.ShowTiShiEventHandler(ShowTiShiKuang);
                    control = interest;
                    break;
            }
            if (control == null)
            {
                return;
            }
            control.Dock = DockStyle.Fill;
            // A name built a second time replaces the first.
            RightPanelForm[name] = control;
        }

        /// <summary>
        /// 打开右侧滑动窗口：群公告、聊天设置、群详情
        /// </summary>
        private void OpenRightSlide(string name, object para, string companyid, string url, string submitcontent, object para2)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate { OpenRightSlide(name, para, companyid, url, submitcontent, para2); }));
                return;
            }
            HideLoadingForm();
            Form slide = null;
            if (name == RightShowPanelName.GroupNoticeSlide.ToString())
            {
                if (GroupNoticeForm != null && !GroupNoticeForm.IsDisposed)
                {
                    GroupNoticeForm.Close();
                }
                // companyid carries the group creator, who may edit the notice; url is the
                // "updated by" line and submitcontent the notice text.
                GroupNoticeForm = new GroupNoticeSlide(companyid == Func.PersonInfo.memId, url, submitcontent, Convert.ToString(para2), "");
                GroupNoticeForm.ClickSend += HandelClickMore;
                GroupNoticeForm.Name = "GroupNoticeSlide";
                GroupNoticeForm.ShowState = ShowUI.Opening;
                slide = GroupNoticeForm;
            }
            else if (name == RightShowPanelName.ChatSetForm.ToString())
            {
                if (ChatSetForm != null && !ChatSetForm.IsDisposed)
                {
                    ChatSetForm.Close();
                }
                ChatSetForm = new ChatSetForm((Func.SingleChatSet)para, Convert.ToString(para2));
                ChatSetForm.ClickSend += HandelClickMore;
                ChatSetForm.Name = "ChatSetForm";
                ChatSetForm.ShowState = ShowUI.Opening;
                slide = ChatSetForm;
            }
            else if (name == RightShowPanelName.GroupDetailRight.ToString())
            {
                if (GroupInfo != null && !GroupInfo.IsDisposed)
                {
                    GroupInfo.Close();
                }
                GroupInfo = new GroupDetailRight(false, "", (Func.GroupCardInfo)para, (Func.GroupChatSet)para2);
                GroupInfo.ClickSend += HandelClickMore;
                GroupInfo.Name = "GroupDetailRight";
                GroupInfo.ShowState = ShowUI.Opening;
                slide = GroupInfo;
            }
            if (slide == null)
            {
                return;
            }
            slide.StartPosition = FormStartPosition.Manual;
            slide.Size = new Size(358, splitContainer1.Height);
            slide.Location = this.PointToScreen(new Point(splitContainer1.Width - slide.Width + splitContainer1.Location.X, splitContainer1.Location.Y));
            slide.Owner = this;
            ShowControl(slide, true, AnchorStyles.Left);
        }

        /// <summary>
        /// 滑动显示（Left，从右边滑入）或隐藏（Right，向右滑出）右侧窗口
        /// </summary>
        private void ShowControl(Control control, bool show, AnchorStyles direction)
        {
            if (control == null || control.IsDisposed)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate { ShowControl(control, show, direction); }));
                return;
            }
            control11 = control;
            direction11 = direction;
            destSize = control.Size;
            right = this.PointToScreen(new Point(splitContainer1.Location.X + splitContainer1.Width, 0)).X;
            left = right - control.Width;
            if (direction == AnchorStyles.Left)
            {
                control.Left = right;
                control.Region = new Region(new Rectangle(0, 0, 0, control.Height));
                if (show && !control.Visible)
                {
                    control.Show();
                }
            }
            InitTimer();
        }
        #endregion
    }
}
