/*
 * Runs the main window's periodic housekeeping and handles the left-panel tabs and the title-bar
 * buttons. Each timer tick can restart the service connection after a long silence, send a
 * keep-alive, expire pending request notices and pending sent messages, and update the tray icon
 * and network banner. The tab handlers rebuild the left list (chatListBox1) and swap the right
 * panel (splitContainer1.Panel2) with panels taken from RightPanelForm. They share SelectedIndex,
 * LastChoice, Func.YuanChengInIndex and Func.ShowYuanChengTime, so a remote-control view left less
 * than three minutes earlier is shown again instead of a rebuilt list. The locks
 * chatlistboxobject, LockImageList and Func.Locksendinfo guard the shared list, images and send
 * records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using solnotra.CustomControl;
using static solnotra.XmlHelper;
using solnotra.Properties;
using CCWin;
using System.Drawing;
using System.IO.Pipes;

using solnotra.RightPanel;
using System.Collections.Concurrent;
using System.Diagnostics;
using solnotra.Tool;
using System.Text;
using Newtonsoft.Json;
using _CUSTOM_CONTROLS;

using System.Reflection;
namespace solnotra
{
    public partial class MainForm : CCWin.SkinMain
    {
        #region 定时
        /// <summary>
        /// All work runs inside one try block. An exception is logged when Func.LogErrorWrite is
        /// set, and it ends the tick early, so the remaining steps wait for the next tick.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            try
            {
                // Reconnecting and keep-alive happen only while Func.CurrentNetworkStatus reports
                // a connection.
                if (Func.CurrentNetworkStatus)
                {

                    // Set once a restart is attempted, so the keep-alive below is skipped on the
                    // same tick.
                    bool havereconnect = false;
                    // A restart needs two conditions: nothing received for at least 180 s
                    // (ReceiveLiveTime), and the service started at least 300 s ago. Example: last
                    // data 200 s ago and service started 400 s ago, so both tests pass and the
                    // lookup request is sent.
                    if ((System.DateTime.Now - ReceiveLiveTime).TotalSeconds >= 180)
                    {
                        if ((System.DateTime.Now - Func.TimeStartService).TotalSeconds >= 300)
                        {
                            // Before restarting, the member id, key and token are posted to the
                            // member lookup endpoint. The reply decides between returning to login
                            // and restarting the service.
                            string url = Func.Search + "/memberProxy/zb/api/friend/getMemberByKey";
                            Dictionary<object, object> temp = new Dictionary<object, object>
                            {
                                {"memId", System.Convert.ToInt32(Func.PersonInfo.memId)},
                                {"key", Func.PersonInfo.memId},
                                {"token",Func.PersonInfo.token }
                            };
                            var data = Newtonsoft.Json.JsonConvert.SerializeObject(temp);
                            string s = http.HttpPost(url, data);
                            // A reply containing MainForm.ErrorInfo sends the user back to login.
                            // An empty reply does neither, so the same check runs again on the
                            // next tick.
                            if (s.Contains(MainForm.ErrorInfo))
                            {
                                FormBackToLogin();
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(s))
                                {
                                    havereconnect = true;
                                    // The service is restarted with the shared Func callbacks,
                                    // Func.ServiceUrl and port 1976, and the result is stored in
                                    // StartServiceFlag.
                                    Func.StartServiceFlag = Service.Startup(Func.connected, Func.authedcallback, Func.messaggecallback, Func.ack, true, Func.ServiceUrl, 1976);
                                    if (Func.StartServiceFlag)
                                    {
                                        // Resetting the start time reopens the 300-second window,
                                        // so another restart cannot happen within five minutes
                                        // even if no data arrives.
                                        Func.TimeStartService = System.DateTime.Now;
                                        // Pauses 800 ms after a successful start, then requests
                                        // the messages that arrived while offline.
                                        Thread.Sleep(800);
                                        string opname = "offlinegetUnreadMsgs";
                                        GetWeiDuMessage(opname);
                                    }
                                }
                            }
                        }
                    }
                    
                    if (!havereconnect)
                    {
                        // A keep-alive goes out at most once every 80 s. The timestamp is set
                        // before sending, so a request that gets no answer still waits the full
                        // interval.
                        if ((System.DateTime.Now - LastKeepLiveTime).TotalSeconds >= 80)
                        {
                            LastKeepLiveTime = System.DateTime.Now;
                            // The payload carries the login type, empty lat/lng and the token. It
                            // is serialized to JSON and sent as UTF-8 bytes, while the operation
                            // name bytes serve as the acknowledgment key.
                            var data = JsonConvert.SerializeObject(new Dictionary<string, string>
                            {
                                {"type",  Func.LoginType},
                                {"lat", ""},
                                {"lng", ""},
                                {"token", Func.PersonInfo.token }
                            });

                            byte[] content = System.Text.Encoding.UTF8.GetBytes(data);

                            string opname = "keepOnline";
                            byte[] opd = System.Text.Encoding.UTF8.GetBytes(opname);
                            // KeepOnLineCallBack is registered under "keepOnline" before the
                            // request, so a handler exists when the acknowledgment comes back.
                            Service.RegisterAckCallBackFun(opname, KeepOnLineCallBack);
                            Service.Request(4, "RegisterApp.keepOnline", opd, Func.PersonInfo.token, content);
                        }
                    }
                
                }

                int TheardCount = System.Diagnostics.Process.GetCurrentProcess().Threads.Count;

                // Pending request notices: an entry with empty ShowContent is dropped, and an
                // entry at least 5 s old has its text shown as a tip and is dropped. After each
                // RemoveAt, i-- makes the loop look again at the item that moved into slot i.
                // Example: removing index 2 of 4 shifts the old index 3 to 2, which is checked
                // next.
                for (int i = 0; i < ListSendTcpRequest.Count; i++)
                {
                    string content = ListSendTcpRequest[i].ShowContent;

                    if (string.IsNullOrEmpty(content))
                    {
                        ListSendTcpRequest.RemoveAt(i);
                        i--;
                        continue;
                    }

                    // RequestTime is parsed with Convert.ToDateTime, so it must be in a format the
                    // current culture accepts. A parse failure reaches the outer catch and skips
                    // the rest of the tick.
                    DateTime oldtime = System.Convert.ToDateTime(ListSendTcpRequest[i].RequestTime);

                    if ((System.DateTime.Now - oldtime).TotalSeconds >= 5)
                    {
                        ShowTiShiContent(content, true);
                        ListSendTcpRequest.RemoveAt(i);
                        i--;
                    }
                }

                // The send records are scanned under Func.Locksendinfo, so other code taking the
                // same lock cannot change the list during the removals and appends below.
                lock (Func.Locksendinfo)
                {
                    for (int i = 0; i < Func.SendMessageInfo.Count; i++)
                    {
                        string callvalue = Func.SendMessageInfo[i];
                        // Each record is a semicolon-separated string, and records with four or
                        // fewer fields are skipped. Field 1 is the tag and field 2 the type. Field
                        // 3 is kept as "multiple" and is also parsed as the start time.
                        string[] splite = callvalue.Split(';');

                        if (splite.Length > 3)
                        {
                            string tag = splite[1];
                            string typer = splite[2];
                            string multiple = splite[3];
                            DateTime starttime = System.Convert.ToDateTime(splite[3]);

                            // Tag "-1" marks a record already reported as failed by the branch
                            // below. More than 15 s after its start, and only if it has a fifth
                            // field, the ack key is rebuilt with the original tag from that field,
                            // cancelled, and the record removed.
                            if (tag == "-1")
                            {
                                if (System.DateTime.Now.Subtract(starttime).TotalSeconds > 15)
                                {
                                    if (splite.Length > 4)
                                    {
                                        // Example: the record "sendMsg;-1;abc;T;1" rebuilds the
                                        // key "sendMsg;1;abc;T", which is the string the record
                                        // had before it was marked failed.
                                        callvalue = "sendMsg;" + splite[4] + ";" + typer + ";" + multiple;
                                        Service.CancelAckCallBackFun(callvalue);
                                        Func.SendMessageInfo.RemoveAt(i);
                                    }
                                }
                            }
                            else
                            {
                                // Any other tag older than 10 s is treated as a failed send. The
                                // record is replaced by a "-1" copy appended at the end, holding
                                // the original tag in field 4, so the branch above cancels its
                                // callback after 15 s. Example: "sendMsg;1;abc;T" becomes
                                // "sendMsg;-1;abc;T;1".
                                if (System.DateTime.Now.Subtract(starttime).TotalSeconds > 10)
                                {
                                    Func.SendMessageInfo.RemoveAt(i);  //移除老数据
                                    callvalue = "sendMsg;-1;" + typer + ";" + multiple + ";" + tag;
                                    Func.SendMessageInfo.Add(callvalue);  //添加新数据
                                    string tablename = "";
                                    bool isgroup = false;

                                    // Tags "0" and "3" use the person message table, and tag "1"
                                    // uses the group table with isgroup set. Any other tag leaves
                                    // the table name empty.
                                    if (tag == "0" || tag == "3")
                                    {
                                        tablename = Func.persontabelname;
                                    }
                                    else if (tag == "1")
                                    {
                                        tablename = Func.grouptabelname;
                                        isgroup = true;
                                    }

                                    // The stored message is updated with an empty value, and the
                                    // open friend chat sets status 0 for the message found by type
                                    // and "multiple".
                                    XmlHelper4.UpdateSendMessageSuccess(tablename, isgroup, typer, "", multiple, Func.database);

                                    ((FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateSendMessageStatue(typer, 0, multiple, "");

                                    // Compensates for the RemoveAt above, so the record that
                                    // shifted into slot i is examined next. The appended "-1" copy
                                    // is also reached later in this same pass.
                                    i--;
                                }
                                else
                                {
                                    // The scan stops at the first non-"-1" record that is still
                                    // under 10 s old. Records after it wait for a later tick,
                                    // whatever their age.
                                    break;
                                }
                            }
                        }
                    }
                }

                // When connected, the tray shows the normal icon. When disconnected five or more
                // times, the banner is shown, the icon turns grey, and the tick returns so the
                // banner-hiding step below does not run.
                if (Func.CurrentNetworkStatus)
                {
                    myIcon.Icon = solnotra.Properties.Resources.dzrnewnobackcolor;
                    TaskBarUtil.RefreshNotificationArea();
                }
                else
                {
                    if (Func.DisconnectCout >= 5)
                    {
                        panelnetwork.Visible = true;
                        labelnetwork.Text = "当前网络异常   正在重连...";
                        myIcon.Icon = solnotra.Properties.Resources.dzrnewnobackcolor_hui;
                        TaskBarUtil.RefreshNotificationArea();
                        return;
                    }
                }

                // The banner is hidden only while connected, with the left panel visible, and more
                // than 5 s after LastShowNetWork. This gives a fresh status message at least five
                // seconds on screen.
                if (Func.CurrentNetworkStatus && panelleft.Visible)
                {
                    if ((System.DateTime.Now - LastShowNetWork).TotalSeconds > 5)
                    {
                        panelnetwork.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // The log line holds only the time of day, the handler name and the exception
                // message.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   timer2_Tick:" + ex.Message);
                }
            }
        }
        #endregion

        #region 左侧面板

        /// <summary>
        /// Search tab: it acts only when the clicked control's index in panelleft differs from
        /// SelectedIndex. It rebuilds the left side with the search bar and five fixed search
        /// entries, and puts the Interest panel on the right.
        /// </summary>
        private void pictureBoxyun_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                int index = panelleft.Controls.IndexOf((Control)sender);

                if (index != SelectedIndex)
                {
                    // While a remote-control view is tracked, leaving for this tab stamps
                    // ShowYuanChengTime. That starts the three-minute window the other tab
                    // handlers check before showing it again.
                    if (Func.YuanChengInIndex != -1)
                    {
                        Func.ShowYuanChengTime = DateTime.Now;
                    }

                    // Panel1 is emptied before the tab state is updated, so the search bar is
                    // added back at the top below.
                    splitContainer1.Panel1.Controls.Clear();

                    UpdateLeftButton(index);

                    if (!splitContainer1.Panel1.Controls.Contains(panelsearch))
                    {
                        splitContainer1.Panel1.Controls.Add(panelsearch);
                        panelsearch.Location = new Point(0, 0);
                    }

                    // The loading indicator is deactivated as well as taken out of the panel.
                    LeftLoading.Active = false;
                    if (splitContainer1.Panel1.Controls.Contains(LeftLoading))
                    {
                        splitContainer1.Panel1.Controls.Remove(LeftLoading);
                    }
                    if (splitContainer1.Panel1.Controls.Contains(LeftPic))
                    {
                        splitContainer1.Panel1.Controls.Remove(LeftPic);
                    }
                    if (splitContainer1.Panel1.Controls.Contains(LeftFirstRow))
                    {
                        splitContainer1.Panel1.Controls.Remove(LeftFirstRow);
                    }
                    if (splitContainer1.Panel1.Controls.Contains(LeftSecondRow1))
                    {
                        splitContainer1.Panel1.Controls.Remove(LeftSecondRow1);
                    }
                    if (splitContainer1.Panel1.Controls.Contains(LeftSecondRow2))
                    {
                        splitContainer1.Panel1.Controls.Remove(LeftSecondRow2);
                    }

                    // The list is cleared, refilled and re-added under chatlistboxobject, so other
                    // code taking this lock never sees a half-built list.
                    lock (MainForm.chatlistboxobject)
                    {
                        if (splitContainer1.Panel1.Controls.Contains(chatListBox1))
                        {
                            splitContainer1.Panel1.Controls.Remove(chatListBox1);
                        }
                        InitPanelSearch();
                        this.chatListBox1.Items.Clear();
                        this.chatListBox1.Init();
                        // The labels line up by index with the images chosen in the switch. The
                        // fifth entry has a null label and only its image. Each item gets ParentID
                        // "2".
                        var content = new string[] { "按产品", "按行业", "按地区", "高级搜索", null };

                        for (int i = 0; i < 5; i++)
                        {
                            Image imagetemp = null;
                            switch (i)
                            {
                                case 0:
                                    imagetemp = Resources.an_chan_ping_sou_suo;
                                    break;
                                case 1:
                                    imagetemp = Resources.an_hang_ye_sou_suo;
                                    break;
                                case 2:
                                    imagetemp = Resources.an_di_qu_sou_suo;
                                    break;
                                case 3:
                                    imagetemp = Resources.gao_ji_sou_suo;
                                    break;
                                case 4:
                                    imagetemp = Resources.fu_jin_yun_qi_ye;
                                    break;
                            }

                            var itemshow = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(content[i], "", imagetemp, _CUSTOM_CONTROLS._ChatListBox.ListItemState.Guess, null, false);
                            itemshow.ParentID = "2";
                            this.chatListBox1.Items.Add(itemshow);
                        }

                        splitContainer1.Panel1.Controls.Add(chatListBox1);
                        // Each hex pair is parsed in base 16, so "f7" gives 247 for red, green and
                        // blue, a light grey background.
                        chatListBox1.BackColor = Color.FromArgb(Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16));
                        // The list sits directly under the search bar, fills the rest of Panel1,
                        // and is anchored on all four sides so it resizes with the splitter panel.
                        chatListBox1.Location = new Point(0, panelsearch.Height);
                        chatListBox1.Anchor = ((AnchorStyles.Left | AnchorStyles.Right) | AnchorStyles.Top | AnchorStyles.Bottom);
                        chatListBox1.Size = new System.Drawing.Size(splitContainer1.Panel1.Width, splitContainer1.Panel1.Height - panelsearch.Height);
                    }

                    ((NearCloudOrGuessInterset)RightPanelForm[PanelName.Interest]).Init("猜你喜欢");
                    // The Interest panel is re-initialized with its title first, then replaces
                    // whatever Panel2 held.
                    Control searchpage = RightPanelForm[PanelName.Interest];
                    splitContainer1.Panel2.Controls.Clear();
                    splitContainer1.Panel2.Controls.Add(searchpage);
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   pictureBoxyun_MouseClick:" + ex.Message);
                }
            }
        }
        #endregion

        #region 按钮

        /// <summary>
        /// "My enterprise" tab. It also handles the close control, recognized by the sender name
        /// "pictureBoxclose". Cached images and OpenCommpany are cleared before any checks, so they
        /// are cleared even when nothing else changes.
        /// </summary>
        private void pictureBoxwode_MouseClick(object sender, MouseEventArgs e)
        {
            lock (MainForm.LockImageList)
            {
                imageList1.Images.Clear();
                imageList2.Images.Clear();
            }

            if (OpenCommpany != null)
            {
                OpenCommpany.Clear();
            }

            try
            {
                // The admin flag on Func.Mylistitem is set on every call, before the tab checks.
                Func.Mylistitem.EnableGuanliyuan = true;
                int index = panelleft.Controls.IndexOf((Control)sender);
                string sendername = ((Control)sender).Name;

                // If the remote-control view was last shown from this tab and was left less than 3
                // minutes ago, it is reloaded and the handler returns without rebuilding. After 3
                // minutes the marker is cleared and the normal view is built. Example: returning 2
                // minutes later reshows it, returning 4 minutes later rebuilds the list.
                if (sendername != "pictureBoxclose" && index != SelectedIndex)
                {
                    DateTime nowtime = System.DateTime.Now;

                    if (Func.YuanChengInIndex == panelleft.Controls.IndexOf(pictureBoxwode))
                    {
                        if (nowtime.Subtract(Func.ShowYuanChengTime).TotalMinutes < 3)
                        {
                            LoadRemoteControlForm();
                            pictureBoxwode.Image = Resources.wo_de_qi_ye_3;
                            UpdateLeftButton(index);
                            return;
                        }
                        else
                        {
                            Func.YuanChengInIndex = -1;
                        }
                    }
                }

                // Whenever a remote-control view is still tracked, clicking here restarts its
                // three-minute window.
                if (Func.YuanChengInIndex != -1)
                {
                    Func.ShowYuanChengTime = System.DateTime.Now;
                }

                // The rebuild runs for the close control or for a changed wode tab, and the inner
                // index test applies to both. The index is then replaced with the wode tab's own
                // index, so the navigation bar always reflects that tab. The close sender skips
                // UpdateLeftButton.
                if (sendername == "pictureBoxclose" || (sendername == "pictureBoxwode" && index != SelectedIndex))
                {
                    if (index != SelectedIndex)
                    {
                        index = panelleft.Controls.IndexOf(pictureBoxwode);
                        lock (MainForm.chatlistboxobject)
                        {
                            LeftLoading.Active = false;
                            if (sendername != "pictureBoxclose")
                            {
                                UpdateLeftButton(index);
                            }
                            UpdateUITopNavigationBar(index, -1);
                        }

                        bool ishead = false;
                        // GetUserImage sets ishead when a real head image was found. In that case
                        // the image is cached in imageList1 under pubActId and read back from the
                        // list.
                        Image itemimage = Func.GetUserImage(Func.Mylistitem.pubActId, Resources.qi_ye_icon, ref ishead);
                        if (ishead)
                        {
                            imageList1.Images.Clear();
                            imageList1.Images.Add(Func.Mylistitem.pubActId, itemimage);
                            itemimage = imageList1.Images[Func.Mylistitem.pubActId];
                        }
                        var itemshow = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(Func.Mylistitem.pubActName, itemimage, Resources.qie_huan_qi_ye_1, _CUSTOM_CONTROLS._ChatListBox.ListItemState.EnterPrice, Func.Mylistitem.pubActId, ishead);
                        MyCommpany mytemp = new MyCommpany(Func.Mylistitem.pubActId, Func.Mylistitem.pubActName, Func.Mylistitem.Module, true, Func.Mylistitem.EnableYuanChengTioshi, Func.Mylistitem.FirstShortCode);
                        // FullAmount false: the item is shown with state -2 and a modal notice is
                        // centered over this window. ShowDialog blocks the handler until the
                        // notice is closed.
                        if (Func.Mylistitem.FullAmount == false)
                        {
                            chatListBox1.Items.Add(itemshow);
                            mytemp.state = -2;
                            QianFeiTiShiKuang ts = new QianFeiTiShiKuang();
                            ts.StartPosition = FormStartPosition.Manual;
                            var ssss = new System.Drawing.Point((this.Width - ts.Width) / 2, (this.Height - ts.Height) / 2);
                            ts.Location = this.PointToScreen(ssss);
                            ts.ShowDialog();
                        }
                        else
                        {
                            // Otherwise the list is rebuilt. ModuleStatus 2 or 0 builds the
                            // modules now with state 1. ModuleStatus -1 with a company id queues a
                            // GetCommonlyModule lookup on Task with state -1.
                            InitMyCompany("");
                            if (Func.Mylistitem.ModuleStatus == 2 || Func.Mylistitem.ModuleStatus == 0)
                            {
                                mytemp.state = 1;
                                ConstructModule(ref mytemp);
                            }
                            if (Func.Mylistitem.ModuleStatus == -1 && !string.IsNullOrEmpty(Func.Mylistitem.pubActId))
                            {
                                mytemp.state = -1;
                                QueryPara taskitem = new QueryPara(null, 1, Func.Mylistitem.pubActId, Func.Mylistitem.pubActName, SearchQueryType.GetCommonlyModule);
                                Task.Enqueue(taskitem);
                            }
                        }

                        // Right panel: with a company id and ready modules, it shows either the
                        // remembered robot chat or QuickEntry initialized with mytemp. Any other
                        // ModuleStatus leaves Panel2 empty.
                        splitContainer1.Panel2.Controls.Clear();

                        if (!string.IsNullOrEmpty(Func.Mylistitem.pubActId))
                        {
                            if (Func.Mylistitem.ModuleStatus == 2 || Func.Mylistitem.ModuleStatus == 0)
                            {
                                Control chat = null;
                                if (!string.IsNullOrEmpty(LastChoice.SelectMyRobotID))
                                {
                                    // The robot chat is rebuilt only when the "companyId|robotId"
                                    // key changes. Example: company "A" and robot "7" give "A|7",
                                    // and if RobotChatID already equals "A|7" the existing chat is
                                    // reused.
                                    if (LastChoice.RobotChatID != Func.Mylistitem.pubActId + "|" + LastChoice.SelectMyRobotID)
                                    {
                                        ConstructCommanyRobotChat(Func.Mylistitem.pubActId, LastChoice.SelectMyRobotID);
                                        LastChoice.RobotChatID = Func.Mylistitem.pubActId + "|" + LastChoice.SelectMyRobotID;
                                    }
                                    chatListBox1.SetSelectedItem(Func.Mylistitem.pubActId, LastChoice.SelectMyRobotID);
                                    chat = RightPanelForm[PanelName.RobotChat];
                                }
                                else
                                {
                                    ((QuickEntry)RightPanelForm[PanelName.QuickEntry]).Init(mytemp);
                                    chat = RightPanelForm[PanelName.QuickEntry];
                                }
                                splitContainer1.Panel2.Controls.Add(chat);
                            }
                        }
                        else
                        {
                            // Without a company id, a non-modal topmost tip asks the user to
                            // switch enterprise, centered over this window. The company logo page
                            // is then shown on the right.
                            TiShikuag loadingAlert = new TiShikuag();
                            loadingAlert.Size = new Size(155 + 31, 34);
                            loadingAlert.SetTitle("请切换我的企业");
                            loadingAlert.StartPosition = FormStartPosition.Manual;
                            loadingAlert.Location = this.PointToScreen(new System.Drawing.Point((this.Width - loadingAlert.Width) / 2, (this.Height - loadingAlert.Height) / 2));
                            loadingAlert.TopMost = true;
                            loadingAlert.Show();

                            Control chatlogopage = RightPanelForm[PanelName.CompanyLogo];
                            splitContainer1.Panel2.Controls.Add(chatlogopage);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   pictureBoxwode_MouseClick:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 获取某个企业机器人的聊天界面
        /// </summary>
        private void ConstructCommanyRobotChat(string companyid, string robotid)
        {
            // Robot id "0" keeps the enterprise robot image, and any other id uses the small robot
            // image.
            Image mainheadimage = Resources.qi_ye_zhi_neng_ji_qi_ren;

            if (robotid != "0")
            {
                mainheadimage = Resources.xiao_ji_qi_ren;
            }
            Image childheadimage = Resources.mo_reng_mo_kuai_1_icon;
            bool childheadcanload = false;
            string cururl = "";
            bool refreshbackground = false;
            string relativemouldtitle = "";
            int classy = 1;
            form.UpdateItemView();
            // The company is looked up in MyConcerd by id. If it is not found, the method returns
            // before Init, so the RobotChat panel keeps its previous content.
            Func.MyConcerdEnterPriseInfo tempinfo = MyConcerd.Where(item => item.pubActId == companyid).FirstOrDefault();
            if (tempinfo == null)
            {
                return;
            }
            string alltext = "";
            string modulename = "";

            if (tempinfo != null)
            {
                // Robot id "0" is the "all applications" entry. A company without modules leaves
                // the URL and title empty. With modules it loads the login index page with
                // background refresh.
                if (robotid == "0")
                {
                    childheadimage = Resources.quan_bu_ying_yong;
                    if (tempinfo.Module == null || tempinfo.Module.Count <= 0)
                    {
                        cururl = "";
                        refreshbackground = false;
                        relativemouldtitle = "";
                        classy = 1;
                    }
                    else
                    {
                        childheadcanload = false;
                        cururl = "lg/member/loginindex";
                        refreshbackground = true;
                        relativemouldtitle = "全部应用";
                        classy = 1;
                    }
                }
                else
                {
                    // Other ids are matched against the company's modules. If no module matches,
                    // the defaults stay (empty URL, classy 1) and Init still runs. A null image
                    // uses the default icon, and a null or empty image sets childheadcanload.
                    Func.ModuleResult tempmodul = tempinfo.Module.Where(item => item.id == robotid).FirstOrDefault();
                    if (tempmodul != null)
                    {
                        if (tempmodul.image == null)
                        {
                            childheadimage = Resources.mo_reng_mo_kuai_1_icon;
                        }
                        else
                        {
                            childheadimage = tempmodul.Headimage;
                        }
                        cururl = tempmodul.url;
                        classy = tempmodul.classfiy;
                        refreshbackground = true;
                        relativemouldtitle = tempmodul.text;
                        if (string.IsNullOrEmpty(tempmodul.image))
                        {
                            childheadcanload = true;
                        }
                        alltext = tempmodul.text;
                    }
                }
            }

            // The cached module name comes from the list the current tab shows: the Commonly entry
            // for the common tab, or Func.Mylistitem for the wode tab. Both are keyed by robot id,
            // and other tabs leave it empty.
            if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxchangyong))
            {
                CommonlyCompany tem = Commonly.Where(item => item.pubActId == companyid).FirstOrDefault();
                if (tem != null)
                {
                    if (tem.ChatCache != null && tem.ChatCache.ContainsKey(robotid))
                    {
                        modulename = tem.ChatCache[robotid];
                    }
                }
            }
            else if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxwode))
            {
                if (Func.Mylistitem.ChatCache != null)
                {
                    if (Func.Mylistitem.ChatCache.ContainsKey(robotid))
                    {
                        modulename = Func.Mylistitem.ChatCache[robotid];
                    }
                }
            }

            ((RobotChat)RightPanelForm[PanelName.RobotChat]).Init(mainheadimage, tempinfo.pubActName, companyid, robotid, false, alltext, childheadimage, childheadcanload, cururl, relativemouldtitle, refreshbackground, modulename, classy);
        }


        /// <summary>
        /// 切换到常用机构
        /// </summary>
        private void pictureBoxchangyong_MouseClick(object sender, MouseEventArgs e)
        {
            // Common-institutions tab. Unlike the other tab handlers it does not compare the index
            // with SelectedIndex, so clicking it again rebuilds the list and right panel.
            lock (MainForm.LockImageList)
            {
                imageList1.Images.Clear();
                imageList2.Images.Clear();
            }

            if (OpenCommpany != null)
            {
                OpenCommpany.Clear();
            }

            DateTime now = System.DateTime.Now;
            // Hex pairs b9, cd and cf give the pressed-item color 185, 205, 207.
            this.chatListBox1.ItemMouseDownColor = Color.FromArgb(Convert.ToInt32("b9", 16), Convert.ToInt32("cd", 16), Convert.ToInt32("cf", 16));

            // Same three-minute rule as the wode tab. The remote-control view is reshown when it
            // was left from this tab less than 3 minutes ago, and the marker is cleared otherwise.
            if (Func.YuanChengInIndex == panelleft.Controls.IndexOf(pictureBoxchangyong))
            {
                if (now.Subtract(Func.ShowYuanChengTime).TotalMinutes < 3)
                {
                    LoadRemoteControlForm();
                    int index = panelleft.Controls.IndexOf(pictureBoxchangyong);
                    UpdateLeftButton(index);
                    return;
                }
                else
                {
                    Func.YuanChengInIndex = -1;
                }
            }

            if (Func.YuanChengInIndex != -1)
            {
                Func.ShowYuanChengTime = System.DateTime.Now;
            }

            try
            {

                int index = panelleft.Controls.IndexOf((Control)sender);
                UpdateLeftButton(index);

                // The navigation bar is updated with both the tab index and the position of
                // labelcommonly in panelnavigation.
                int navigationindex = panelnavigation.Controls.IndexOf(labelcommonly);

                LeftLoading.Active = false;

                UpdateUITopNavigationBar(index, navigationindex);

                // The left list is rebuilt from Commonly before the last selection is restored on
                // it.
                InitCommonly(Commonly);

                Control chatorrobot = null;
                // Restores the last choice. A remembered robot is selected and its chat rebuilt
                // only if the key changed. A company alone is selected, expanded if it was open,
                // and paired with QuickEntry. With no choice, the company logo page is shown.
                if (!string.IsNullOrEmpty(LastChoice.SelectCommonlyCompanyID))
                {
                    if (!string.IsNullOrEmpty(LastChoice.SelectCommonlyRobotID))
                    {
                        chatListBox1.SetSelectedItem(LastChoice.SelectCommonlyCompanyID, LastChoice.SelectCommonlyRobotID);
                        if (LastChoice.RobotChatID != LastChoice.SelectCommonlyCompanyID + "|" + LastChoice.SelectCommonlyRobotID)
                        {
                            ConstructCommanyRobotChat(LastChoice.SelectCommonlyCompanyID, LastChoice.SelectCommonlyRobotID);
                            LastChoice.RobotChatID = LastChoice.SelectCommonlyCompanyID + "|" + LastChoice.SelectCommonlyRobotID;
                        }
                        chatorrobot = RightPanelForm[PanelName.RobotChat];
                    }
                    else
                    {
                        chatListBox1.SetSelectedItem(LastChoice.SelectCommonlyCompanyID);
                        if (LastChoice.CommonlyCompanyIDOpen)
                        {
                            chatListBox1.SetCompanyExpand(LastChoice.SelectCommonlyCompanyID);
                        }
                        chatorrobot = RightPanelForm[PanelName.QuickEntry];
                    }
                }
                else
                {
                    chatorrobot = RightPanelForm[PanelName.CompanyLogo];
                }
                splitContainer1.Panel2.Controls.Clear();
                splitContainer1.Panel2.Controls.Add(chatorrobot);
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   pictureBoxchangyong_MouseClick:" + ex.Message);
                }
            }
        }
        #endregion


        #region 最小化


        /// <summary>
        /// Minimizing keeps a taskbar entry. The _1, _2 and _3 images used by these handlers are
        /// the normal, hover and pressed states.
        /// </summary>
        private void pictureBoxMin_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBoxMin.Image = solnotra.Properties.Resources.zui_xiao_hua_1;
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.ShowInTaskbar = true;
        }

        private void pictureBoxMin_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxMin.Image = solnotra.Properties.Resources.zui_xiao_hua_3;
        }

        private void pictureBoxMin_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            pictureBoxMin.Image = solnotra.Properties.Resources.zui_xiao_hua_1;
        }

        private void pictureBoxMin_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            pictureBoxMin.Image = solnotra.Properties.Resources.zui_xiao_hua_2;
        }
        #endregion

        #region 最大化

        private void pictureBoxMax_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            pictureBoxMax.Image = solnotra.Properties.Resources.zui_da_hua_2;
        }

        private void pictureBoxMax_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            pictureBoxMax.Image = solnotra.Properties.Resources.zui_da_hua_1;
        }

        private void pictureBoxMax_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxMax.Image = solnotra.Properties.Resources.zui_da_hua_3;
        }

        /// <summary>
        /// Toggles between normal and maximized. The tooltip names the action the next click
        /// performs: restore while maximized, maximize while normal.
        /// </summary>
        private void pictureBoxMax_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.WindowState == FormWindowState.Normal)
            {
                this.WindowState = FormWindowState.Maximized;
                int rightControlWidth = this.splitContainer1.Panel2.Width;
                this.tooltip1.SetToolTip(this.pictureBoxMax, "还原");
            }
            else
            {
                this.WindowState = FormWindowState.Normal;
                tooltip1.SetToolTip(pictureBoxMax, "最大化");
            }
            pictureBoxMax.Image = solnotra.Properties.Resources.zui_da_hua_1;
        }
        #endregion

        #region 关闭

        private void pictureBoxClose_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxClose.Image = solnotra.Properties.Resources.guan_bi_3;
        }

        /// <summary>
        /// The close button hides the window rather than closing it. It records whether the left
        /// notice was visible in LeftNoticeFormVisible, then hides the notice.
        /// </summary>
        private void pictureBoxClose_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (leftnotice.Visible)
                {
                    LeftNoticeFormVisible = true;
                    leftnotice.Visible = false;
                }
                else
                {
                    LeftNoticeFormVisible = false;
                }

                // On the common, wode and message tabs, each visible history, chat settings, group
                // info and group notice window is closed and its field nulled. Hidden ones are
                // left as they are.
                if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxchangyong) ||
                    SelectedIndex == panelleft.Controls.IndexOf(pictureBoxwode) ||
                    SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi))
                {
                    if (history != null && history.Visible)
                    {
                        history.Close();
                        history = null;
                    }
                    if (ChatSetForm != null && ChatSetForm.Visible)
                    {
                        ChatSetForm.Close();
                        ChatSetForm = null;
                    }

                    if (GroupInfo != null && GroupInfo.Visible)
                    {
                        GroupInfo.Close();
                        GroupInfo = null;
                    }

                    if (GroupNoticeForm != null && GroupNoticeForm.Visible)
                    {
                        GroupNoticeForm.Close();
                        GroupNoticeForm = null;
                    }
                }
            }
            catch { }

            // Errors in the closing steps above are swallowed, so the loading form and the main
            // window are hidden either way.
            HideLoadingForm();
            pictureBoxClose.Image = solnotra.Properties.Resources.guan_bi_1;
            this.Hide();
        }

        private void pictureBoxClose_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            pictureBoxClose.Image = solnotra.Properties.Resources.guan_bi_2;
        }

        private void pictureBoxClose_MouseLeave(object sender, EventArgs e)
        {
            pictureBoxClose.Image = solnotra.Properties.Resources.guan_bi_1;
            this.Cursor = Cursors.Arrow;
        }
        #endregion

        #region 切换窗体大小
        /// <summary>
        /// Toggles maximized and normal when the point lies inside paneltop's bounds, and records
        /// the time in LastDoubleClick. e.Location is converted with PointToClient, so it is taken
        /// as screen coordinates. paneltop's Location is measured in its parent's coordinates.
        /// </summary>
        private void mouse_OnMouseActivity(object sender, MouseEventArgs e)
        {
            try
            {
                System.Drawing.Point tmpPoint = this.PointToClient(e.Location);
                Rectangle rec = new Rectangle(paneltop.Location.X, paneltop.Location.Y, paneltop.Width, paneltop.Height);
                if (rec.Contains(tmpPoint))
                {
                    this.LastDoubleClick = System.DateTime.Now;
                    if (this.WindowState == FormWindowState.Maximized)
                    {
                        this.WindowState = FormWindowState.Normal;
                        tooltip1.SetToolTip(pictureBoxMax, "最大化");
                    }
                    else
                    {
                        this.WindowState = FormWindowState.Maximized;
                        tooltip1.SetToolTip(pictureBoxMax, "还原");
                    }
                }
            }
            catch { }
        }
        #endregion
    }
}
