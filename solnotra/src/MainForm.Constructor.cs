/*
 * Builds and runs the main chat window, which is written in Chinese. The constructor styles the
 * chat list, header and left-panel labels, sets tooltips and the user's avatar, and registers
 * server callbacks for new messages, unread-message polling and friend-add results. It then starts
 * an asynchronous address-book query whose completion goes to CallBackAdressBookUpdateUI.
 * UpdateNewMessage decodes a pushed message that arrives as comma-separated decimal byte values,
 * dispatches it by message type and sends a receipt back to the server. The remote-control part
 * swaps the left panel for a header and three fixed entries, starts the serial driver services and
 * hosts child forms in the right panel through LoadContentFrm.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Net.Sockets;
using System.Collections.Generic;
using Newtonsoft.Json;
using Aliyun.OSS;
using solnotra;
using solnotra.Login;
using Point = System.Drawing.Point;
using _CUSTOM_CONTROLS;
using ESBasic;
using OMCS.Passive;
using ThoughtWorks.QRCode.Codec;
using solnotra.Model;
using _ChatListBox = _CUSTOM_CONTROLS._ChatListBox;
namespace solnotra
{
    public partial class MainForm : CCWin.SkinMain
    {
        /// <summary>
        /// Reads Func.PersonInfo for the avatar and the tray text, so the logged-in user's info
        /// must be set before this form is built. InitializeComponent must run first because every
        /// control configured below is created there.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            SetUIFont();
            imageList1.Images.Clear();
            //默认窗口居中显示
            base.StartPosition = FormStartPosition.CenterScreen;
            //尽量模拟UI中的样式
            this.chatListBox1.Font = new System.Drawing.Font("微软雅黑", 8);
            chatListBox1.EnterFocus = true;
            // Each channel is a hex string parsed with base 16, so "ee" gives 238 and the slider
            // is the gray RGB(238,238,238); "dd" and "cc" give 221 and 204 for the hover and
            // pressed states.
            chatListBox1.ScrollSliderDefaultColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            chatListBox1.ScrollSliderInColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16));
            chatListBox1.ScrollSliderDownColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
            chatListBox1.ClickChatListbox += new _CUSTOM_CONTROLS.ChatListBox.ClickEmptytHandler(HandelchatListBoxClickMore);
            this.chatListBox1.EnablePressDown = true;
            chatListBox1.ClickVScroll += new ChatListBox.ClickVScrollHandler(this.ClickVScroll);
            // "1e", "c9" and "d5" parse to 30, 201 and 213, so the top panel is RGB(30,201,213),
            // the same accent later used for the LeftSecondRow1 link text.
            this.paneltop.BackColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16)); ;
            this.splitContainer1.BackColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            this.InitPanelSearch();
            //编写控件的ToolTip属性－设置鼠标在控件上的浮动提示信息
            tooltip1.AutoPopDelay = 10000;
            tooltip1.IsBalloon = false;
            tooltip1.SetToolTip(this.pictureBoxwode, "我的企业");
            tooltip1.SetToolTip(this.pictureBoxchangyong, "业务圈");
            tooltip1.SetToolTip(this.pictureBoxxiaoxi, "消息");
            tooltip1.SetToolTip(this.pictureBoxtongxunlu, "通讯录");
            tooltip1.SetToolTip(this.pictureBoxMore, "设置");
            tooltip1.SetToolTip(this.pictureBoxMin, "最小化");
            tooltip1.SetToolTip(this.pictureBoxMax, "最大化");
            tooltip1.SetToolTip(this.pictureBoxClose, "关闭");
            bool bDefaultHead = false;
            // GetUserImage reports through the ref flag whether it fell back to the default head
            // image. Only in that case is the image stored in imageList2 under the member id and
            // read back from the list before it is shown.
            Image img = Func.GetUserImage(Func.PersonInfo.memId, solnotra.Properties.Resources.tou_xiang, ref bDefaultHead);
            imageList2.Images.Clear();
            if (bDefaultHead)
            {
                imageList2.Images.Add(Func.PersonInfo.memId, img);
                img = imageList2.Images[Func.PersonInfo.memId];
            }
            this.LeftpictureBoxtouxiang.Image = img;
            LeftFirstRow.Text = "获取列表失败";
            LeftFirstRow.AutoSize = false;
            // Width is taken from the left panel, so the centered text spans that panel's full
            // width at construction time.
            LeftFirstRow.Size = new System.Drawing.Size(this.splitContainer1.Panel1.Width, 20);
            LeftFirstRow.Font = new System.Drawing.Font("微软雅黑", 10);
            LeftFirstRow.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            LeftFirstRow.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
            LeftFirstRow.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            LeftSecondRow1.Text = "云企业库";
            LeftSecondRow1.AutoSize = false;
            LeftSecondRow1.Size = new System.Drawing.Size(65, 20);
            LeftSecondRow1.Font = new System.Drawing.Font("微软雅黑", 10);
            LeftSecondRow1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            LeftSecondRow1.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16)); ;
            LeftSecondRow1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            LeftSecondRow1.MouseEnter += new EventHandler(LeftSecondRow1_MouseEnter);
            LeftSecondRow1.MouseLeave += new EventHandler(LeftSecondRow1_MouseLeave);
            LeftSecondRow1.MouseClick += new MouseEventHandler(LeftSecondRow1_MouseClick);
            LeftSecondRow2.Text = "里也许有您感兴趣的企业哦";
            LeftSecondRow2.AutoSize = false;
            LeftSecondRow2.Size = new System.Drawing.Size(180, 20);
            LeftSecondRow2.Font = new System.Drawing.Font("微软雅黑", 10);
            LeftSecondRow2.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            LeftSecondRow2.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
            LeftSecondRow2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            chatListBox1.ColorLineetter = System.Drawing.Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            chatListBox1.ColorLetterFore = System.Drawing.Color.FromArgb(Convert.ToInt32("8c", 16), Convert.ToInt32("8c", 16), Convert.ToInt32("8c", 16));
            chatListBox1.BackColor = System.Drawing.Color.White;
            chatListBox1.ImageChatTop = solnotra.Properties.Resources.xiao_xi_zhi_ding;
            //委托，-注册请求
            Service.RegisterAckCallBackFun("NewMessage", new Service.CenterCallbackHandle(UpdateNewMessage));
            Service.RegisterAckCallBackFun("getUnreadMsgs", new Service.CenterCallbackHandle(KeepOnLineCallBack));
            Service.RegisterAckCallBackFun("AgreeAddFriend", new Service.CenterCallbackHandle(HandleResultManage));
            Service.MessageBack += new Service.SendMessageBack(UpdateSendMessageBack);
            // Limits the maximized size to the primary screen's working area, which excludes the
            // taskbar.
            this.MaximumSize = new System.Drawing.Size(System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width, System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height);
            chatListBox1.ContextMenuStrip = this.MenuStripdelete;

            //初始化请求通讯录
            MainForm.QueryCompanyAdressBookPara para = new MainForm.QueryCompanyAdressBookPara(MainForm.QueryCompanyAdressBookType.GetALLCompany, "", "", 1);
            // BeginInvoke runs QueryResult on a thread-pool thread, so the constructor returns
            // without waiting. CallBackAdressBookUpdateUI receives para back as the async state,
            // and it is invoked off the UI thread.
            MainForm.QueryAdressBookHandler asycHandler = new MainForm.QueryAdressBookHandler(MainForm.QueryAdressBook.QueryResult);
            asycHandler.BeginInvoke(para, new AsyncCallback(this.CallBackAdressBookUpdateUI), para);

            CompanyInfolist = new Dictionary<string, Dictionary<string, Func.SubCompanyStructure>>();

            //托盘菜单项加载 个人信息
            myIcon.Text = Func.PersonInfo.name + "(" + Func.PersonInfo.memId + ")";
            CreateNotifyMouseHelper();
            form = new solnotra.TrayIconForm(Func.PersonInfo.name);
            form.ClickSend += this.HandelClickMore;
            // formDeviceMapping must already exist at this point, because its ClickMore event is
            // subscribed here.
            formDeviceMapping.ClickMore += this.HandelClickMore;//远程控制
            // Every new MainForm replaces the shared OSS file task list with an empty one.
            Func.ListOssFileTask = new List<Func.OssFileTask>();
        }

        #region 消息处理、基础数据操作

        //处理消息回复
        public void UpdateNewMessage(string back, string contentback)
        {
            try
            {
                // A payload containing ErrorInfo is dropped without sending a receipt.
                if (contentback.Contains(ErrorInfo))
                {
                    return;
                }
                if (back == "NewMessage")
                {
                    Func.SendNewMessage messageInfo = new Func.SendNewMessage();
                    // The payload is text such as "104,105", which becomes the bytes 104 and 105
                    // and then decodes as UTF-8 "hi". A non-numeric item or a value outside 0–255
                    // makes Convert.ToByte throw, and the catch below handles it.
                    string[] datastart = contentback.Split(new char[] { ',' });
                    byte[] data = null;
                    data = new byte[datastart.Length];
                    for (int i = 0; i < datastart.Length; i++)
                    {
                        data[i] = Convert.ToByte(datastart[i]);
                    }
                    // OnMessageHandle fills messageInfo through its ref parameter, using both the
                    // decoded text and the raw bytes.
                    Func.OnMessageHandle(Encoding.UTF8.GetString(data), ref messageInfo, data);
                    string ppId = "";
                    string serveMemid = "";
                    // Only the robot case fills ppId and serveMemid; other types send them as
                    // empty strings. An unrecognized type runs no handler but still gets a
                    // receipt.
                    switch (messageInfo.msgType)
                    {
                        case (int)Func.MessageType.个人:
                            HandleFriendMessage(messageInfo);
                            break;
                        case (int)Func.MessageType.群组:
                            // The verbatim pattern is the four literal characters backslash, r,
                            // backslash, n. They are collapsed into the two characters backslash
                            // and n before the group handler sees the content.
                            if (messageInfo.content.Contains(@"\r\n"))
                            {
                                messageInfo.content = messageInfo.content.Replace(@"\r\n", "\\n");
                            }
                            HandleGroupMessage(messageInfo);
                            // The fallback to recver runs after HandleGroupMessage, so the handler
                            // sees the original groupId and only the receipt uses recver.
                            if (string.IsNullOrEmpty(messageInfo.groupId) || messageInfo.groupId == "null")
                            {
                                messageInfo.groupId = messageInfo.recver;
                            }
                            break;
                        case (int)Func.MessageType.机器人:
                            HandleCompanyMessage(messageInfo, ref ppId, ref serveMemid);
                            break;
                    }
                    // The receipt echoes the message id, type, sender and group, plus the robot
                    // fields and the login device type.
                    string MessageJson = JsonConvert.SerializeObject(new Dictionary<object, object> { { "msgId", messageInfo.msgId }, { "msgType", messageInfo.msgType }, { "sender", messageInfo.sender }, { "groupId", messageInfo.groupId }, { "ppId", ppId }, { "mId", serveMemid }, { "device", Func.LoginType } });
                    byte[] byteContent = Encoding.UTF8.GetBytes(MessageJson);
                    byte[] recall_of_message = Encoding.UTF8.GetBytes("MessageHuiZhi");
                    Service.Request(11, " MessageApp.recverMsgResp2", recall_of_message, Func.PersonInfo.token, byteContent);
                }
            }
            catch (Exception ex)
            {
                // Any failure in decoding, handling or sending is swallowed, so no receipt goes
                // out. It is logged only when LogErrorWrite is on.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateNewMessage:" + ex.Message);
                }
            }
        }
        #endregion




        #region 远程控制
        /// <summary>
        /// 得到远程控制
        /// </summary>
        private void LoadRemoteControlForm()
        {
            //远程控制
            try
            {
                // Removes everything from the left panel, including chatListBox1, which is added
                // back at the end of this block.
                this.splitContainer1.Panel1.Controls.Clear();
                // The header is created once and reused, so its ClickClose handler is subscribed
                // only once.
                if (this.remoteHeader == null)
                {
                    remoteHeader = new solnotra.Login.RemoteHeader();
                    remoteHeader.ClickClose += new RemoteHeader.ClickEventHandler(HandleYuanChengLoginOpenOrExit);
                }
                if (!this.splitContainer1.Panel1.Controls.Contains(remoteHeader))
                {
                    this.splitContainer1.Panel1.Controls.Add(remoteHeader);
                }
                remoteHeader.Size = new Size(splitContainer1.Panel1.Width, 36);
                remoteHeader.Location = new Point(0, 0);

                chatListBox1.Items.Clear();
                chatListBox1.Init();
                string[] sNameList = new string[] { "VPN配置", "设备映射", "日志" };
                string[] sCountList = new string[] { "", "", "" };
                Image[] imgIconList = new Image[] { solnotra.Properties.Resources.vpn_pei_zhi, solnotra.Properties.Resources.she_bei_ying_she, solnotra.Properties.Resources.ri_zhi };
                // The loop count matches the three parallel arrays of names, counts and icons.
                for (int i = 0; i < 3; i++)
                {
                    _ChatListBox.ChatListItem item = new _ChatListBox.ChatListItem(sNameList[i], sCountList[i], imgIconList[i], _ChatListBox.ListItemState.Normal, null, false);
                    item.IsOpen = item.IsOpen;
                    item.HaveRead = item.HaveRead;
                    // Every entry combines the Big, Editing and Online flags.
                    item.ItemState = _ChatListBox.ListItemState.Big |
                _ChatListBox.ListItemState.Editing |
                _ChatListBox.ListItemState.Online;
                    chatListBox1.Items.Add(item);
                }
                chatListBox1.Dock = DockStyle.None;
                chatListBox1.BackColor = Color.FromArgb(Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16));
                // The list fills the panel below the search panel and is anchored on all sides, so
                // it resizes with the panel.
                chatListBox1.Size = new Size(this.splitContainer1.Panel1.Width, this.splitContainer1.Panel1.Height - this.panelsearch.Height);
                chatListBox1.Location = new Point(0, panelsearch.Height);
                chatListBox1.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
                if (!this.splitContainer1.Panel1.Controls.Contains(chatListBox1))
                {
                    this.splitContainer1.Panel1.Controls.Add(chatListBox1);
                }
            }
            catch (Exception ex)
            {
            }
            // These service steps sit outside the try, so their exceptions reach the caller. After
            // the pause the device-mapping form is opened in the right panel.
            TryInstallDriver();
            DriverInstaller.StartSeriService();
            Thread.Sleep(100);
            VirtualSerialPort.StartService();
            LoadDeviceMapingForm();
        }
        /// <summary>
        /// 退出远程控制
        /// </summary>
        private bool ExitRemoteApp()
        {
            try
            {
                // Only gateways still marked connected are disconnected, and each flag is cleared
                // afterwards. The one-second sleep happens only when at least one gateway exists.
                if (remoteManager != null && remoteManager.Gateways != null && remoteManager.Gateways.Count > 0)
                {
                    foreach (string key in remoteManager.Gateways.Keys)
                    {
                        if (remoteManager.Gateways[key].IsConnected)
                        {
                            formDeviceMapping.DisConnect(remoteManager.Gateways[key]);
                            remoteManager.Gateways[key].IsConnected = false;
                        }
                    }
                    Thread.Sleep(1000);
                }
                N2NEdge.GetInstance().Close();
                VirtualSerialPort.StopService();
                // Saves the remote configuration to "Remote.cfg". If remoteManager is null, this
                // line throws, and the catch returns.
                remoteManager.StoreConfig("Remote.cfg");
                return true;
            }
            catch (Exception ex)
            {
                // Both paths return true, so callers cannot tell a failed shutdown from a clean
                // one.
                return true;
            }
        }


        /// <summary>
        /// Does less than ExitRemoteApp: it stops the virtual serial port and saves the
        /// configuration, but it does not disconnect gateways or close the N2N edge. Errors are
        /// logged rather than rethrown.
        /// </summary>
        private void ExitRemoteControlForm()
        {
            try
            {
                VirtualSerialPort.StopService();
                remoteManager.StoreConfig("Remote.cfg");
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ExitRemoteControlForm:" + ex.Message);
                }
            }
        }

        #region remoteControl

        /// <summary>
        /// 加载frm
        /// </summary>
        public void LoadContentFrm(Form frm)
        {
            frm.FormBorderStyle = FormBorderStyle.None;
            frm.ShowIcon = false;
            frm.ShowInTaskbar = false;
            // A Form can only be added as a child control once TopLevel is false; adding a
            // top-level form throws.
            frm.TopLevel = false;
            frm.Dock = DockStyle.Fill;
            // Earlier forms are not removed from Panel2. BringToFront puts the newly loaded form
            // on top of them.
            this.splitContainer1.Panel2.Controls.Add(frm);
            frm.Show();
            frm.BringToFront();
            frm.Focus();
        }

        private void LoadDeviceMapingForm()
        {
            LoadContentFrm(formDeviceMapping);
            // Device info is refreshed after the form is placed and shown.
            formDeviceMapping.RefreshDeviceInfo();
        }

        private void LoadVpnForm()
        {
            LoadContentFrm(formVPN);
        }
        private void LoadLoginForm()
        {
            LoadContentFrm(formLog);
            // The log grid is refreshed each time the log form is loaded.
            formLog.RefreshGrid();
        }

        #endregion

        #endregion

    }
}
