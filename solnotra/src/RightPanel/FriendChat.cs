/*
 * Hosts a single WinForms chat conversation, either one-to-one or group, and loads its older
 * messages page by page. The constructor picks which toolbar icons show from the chat kind and
 * whose chat it is, applies the saved chat font, and builds a remote-desktop banner when the
 * shared remote session involves this member. GetLocalHistory reads one page of older records from
 * the local store, using CurrentFirstShowMsgid as its cursor. When XmlHelper4.GetIfBreak reports a
 * break, it marks the panel as failed and raises ClickSend with a history query, starting timer2.
 * Otherwise it moves the cursor back and renders the page through Contrust.
 */
#define Debug
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using Newtonsoft.Json.Linq;
using System.Management;
using _ChatPanel;
using _CustomChatPanel;
using _ChatPanel.Chatpanel11;
using AxWMPLib;
using WMPLib;
using System.Security.Cryptography;
using solnotra.Tool;
using System.Linq;
using solnotra.CustomControl;
using Aliyun.OSS;
using System.Timers;


namespace solnotra.RightPanel
{
    public partial class FriendChat : UserControl
    {

        #region 字段和属性

        private bool Test = false;
        private int cout = 0;

        //窗体标题
        private string TitleName = "";
        //发征集开始时间
        private DateTime QueryDateTime = DateTime.Now;

        private ToolTip tooltipmain = new ToolTip();
        /// <summary>
        /// Created in the constructor to fire every 800 ms repeatedly. It starts only in
        /// GetLocalHistory, just before the history query is raised. Without a SynchronizingObject,
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so timer2_Tick runs off the
        /// UI thread.
        /// </summary>
        private System.Timers.Timer timer2;

        //聊天内容第一条数据的ID
        string msgid = "";

        #region 用来接收在聊天记录中点击回复消息存储的值

        string AtMsgid = "";
        string AtSender = "";
        string AtSenderName = "";
        string AtChatContent = "";
        /// <summary>
        /// Page size for one local history read, taken from Func.GetWeiDuPagesize. A read that
        /// returns any other count is treated as an incomplete page when XmlHelper4.GetIfBreak is
        /// asked whether there is a break.
        /// </summary>
        int OnceNum = Func.GetWeiDuPagesize;
        Dictionary<string, string> ListAtem = new Dictionary<string, string>();

        #endregion 用来接收在聊天记录中点击回复消息存储的值

        ShowType ShowType1;

        /// <summary>
        /// 是否是群聊
        /// </summary>
        bool IsQun = false;

        /// <summary>
        /// 是否是单聊
        /// </summary>
        bool IsTemp = false;

        int CurrentReleatedIssueWidth = 0;

        //是否显示远程协助
        bool ShowYuanCheng = false;


        int SelectedIndex = 0;

        int maxshowpage = 5;

        /// <summary>
        /// Set to false both at construction and each time GetLocalHistory raises a remote history
        /// query.
        /// </summary>
        bool QueryFinish;

        bool QunGonGaoWeiDu;

        /// <summary>
        /// GetLocalHistory resets this to 0 when the local store reports a break but nobody is
        /// subscribed to ClickSend.
        /// </summary>
        int CurrentShowPage;


        string nickname = "";

        string fName = "";

        //当前的开始的聊天消息ID
        string CurrentFirstShowMsgid = "";

        //当前的最后聊天消息ID
        string CurrentLastShowMsgid = "";



        string deleteRecordTime = "";

        private string m_MyCompanyID = "";


        private solnotra.CustomControl.Record record;
        string m_GroupName = "";

        String memid = "";

        string m_LastMsgID = "";

        private string Selectmsgid = "";

        ///用户头像
        private Image personimage;

        /// <summary>
        /// 群头像
        /// </summary>
        Image friendimage;

        private List<ChatListItem11> Chatitem = new List<ChatListItem11>();

        /// <summary>
        /// 锁同步机制
        /// </summary>
        Object obj = new Object();

        DateTime LastChatTime = DateTime.Now;
        DateTime LatestRecord = System.DateTime.Now;
        /// <summary>
        /// Convert.ToInt32("99", 16) is 153, so message timestamps are drawn in RGB(153,153,153)
        /// with FontDateTime.
        /// </summary>
        Color ColorDateTime = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
        Font FontDateTime = new Font("微软雅黑", 9);

        solnotra.CustomControl.AgreeOrIngore ControlAgreeOrIngore;

        ListGroupMember form1;

        ExpressionPackageForm expressionform;

        AtTiShiForm AtForm;

        solnotra.CustomControl.FormSetControl fontset;

        int MaxLabelLength;

        #endregion

        #region 控件

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureBoxHistorylInfor;
        private System.Windows.Forms.PictureBox pictureBoxsend;
        private _CustomChatPanel._ChatPanel11 _ChatPanel1;
        private System.Windows.Forms.PictureBox pictureBoxshu;
        private System.Windows.Forms.PictureBox pictureBoxheng;
        private System.Windows.Forms.Panel panelhistory;
        private System.Windows.Forms.Panel panelinput;
        private System.Windows.Forms.PictureBox pictureBoxhengshang;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.PictureBox pictureBoxshuru;
        private System.Windows.Forms.PictureBox pictureBoxbiaoqing;
        private System.Windows.Forms.PictureBox pictureBoxyuyin;
        private System.Windows.Forms.PictureBox pictureBoxzhaopian;
        private System.Windows.Forms.PictureBox pictureBoxpaishe;
        private System.Windows.Forms.PictureBox pictureBoxmingpian;
        private System.Windows.Forms.PictureBox pictureBoxzhuomian;
        private System.Windows.Forms.Panel panelcancel;
        private System.Windows.Forms.Label labelcancel;
        private System.Windows.Forms.Panel panellabel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBoxshezhi;
        private System.Windows.Forms.PictureBox pictureBoxduoren;
        private System.Windows.Forms.PictureBox pictureBoxqunxiangqing;
        private System.Windows.Forms.PictureBox pictureBoxqungonggao;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.Panel panelremote;
        private System.Windows.Forms.Panel paneldeny;
        private System.Windows.Forms.Label labeldeny;
        private System.Windows.Forms.Panel panelaccept;
        private System.Windows.Forms.Label labelaccept;
        private System.Windows.Forms.Panel paneldisconnect;
        private System.Windows.Forms.Label labeldisconnect;
        private System.Windows.Forms.Timer timer1;
        private AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer1;
        private solnotra.CustomControl.RemoteDeskControl pictureBoxyuancheng;
        private solnotra.CustomControl.ScreenShotControl screenShotControl1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSaveImg;
        private System.Windows.Forms.ToolStripMenuItem 清屏ToolStripMenuItem;
        private System.Windows.Forms.TextBox textBox1;
        private JustLib.Controls.ChatBox chatBox1;
        private System.Windows.Forms.ToolStripMenuItem 清空内容ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem AddEmotionToolStripMenuItem;
        private System.Windows.Forms.PictureBox pictureBoxfontset;
        private System.Windows.Forms.Label labelshuoming;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private solnotra.CustomControl.SendFileControl sendFile1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem opendirectoryToolStripMenuItem;

        #endregion 控件


        #region 构造函数
        /// <summary>
        /// Order matters here: InitializeComponent must run first because every later step touches
        /// designer-created controls. memid1 identifies the friend or group, and a non-empty msgid1
        /// switches a non-group chat with someone else into the agree/ignore layout. chattext
        /// pre-fills the input box. Parse errors in the saved font or colour settings are not
        /// caught here and leave the constructor as exceptions.
        /// </summary>
        public FriendChat(String memid1, String NickName1, String msgid1, bool IsQun1, string groupname1,bool istemp,string chattext)
        {

            InitializeComponent();

            // Adds the hidden media player to this control's Controls collection. It is at the
            // default position because nothing has been laid out yet.
            ConstructMediaPlayer();

            QueryFinish = false;

            // Wires UpdateControl to UpdateUIPack and prepares timer2 disabled. Nothing starts the
            // timer until GetLocalHistory raises a remote query.
            UpdateControl += new UpdateControlEventHandler(UpdateUIPack);
            timer2 = new System.Timers.Timer();
            timer2.Enabled = false;
            timer2.Interval = 800;
            timer2.Elapsed += new System.Timers.ElapsedEventHandler(timer2_Tick);
            timer2.AutoReset = true;

            // Hex "66" is 102, so the three remote-banner text labels become RGB(102,102,102). The
            // accept and cancel labels below get 0x1e,0xc9,0xd5 and the disconnect and deny labels
            // 0xfc,0x30,0x30.
            label1.ForeColor = Color.FromArgb(Convert.ToInt32("66", 16), Convert.ToInt32("66", 16), Convert.ToInt32("66", 16));
            label2.ForeColor = Color.FromArgb(Convert.ToInt32("66", 16), Convert.ToInt32("66", 16), Convert.ToInt32("66", 16));
            label3.ForeColor = Color.FromArgb(Convert.ToInt32("66", 16), Convert.ToInt32("66", 16), Convert.ToInt32("66", 16));

            labelaccept.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            labelcancel.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            labeldisconnect.ForeColor = Color.FromArgb(Convert.ToInt32("fc", 16), Convert.ToInt32("30", 16), Convert.ToInt32("30", 16));
            labeldeny.ForeColor = Color.FromArgb(Convert.ToInt32("fc", 16), Convert.ToInt32("30", 16), Convert.ToInt32("30", 16));

            SetUIFont();


            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            
            // A group chat is never temporary: IsTemp keeps istemp only when IsQun1 is false.
            IsTemp = istemp;
            if (IsQun1)
            {
                IsTemp = false;

            }
            

            nickname = NickName1;
            memid = memid1;

            // Any draft text passed in is restored into the input box before the font is applied.
            // Setting Font later does not clear it.
            chatBox1.Text = chattext;
           

            msgid = msgid1;


            m_GroupName = groupname1;

            chatBox1.AllowDrop = false;

            chatBox1.Multiline = true;

            screenShotControl1.ClickDropUp += OpenScreenShot;

            imageList1.Images.Clear();

            // Built for every chat and sized to the current width and 144 pixels high. It is only
            // added to Controls further down, for a non-group chat with someone else when msgid1
            // is non-empty.
            ControlAgreeOrIngore = new solnotra.CustomControl.AgreeOrIngore(NickName1);
            ControlAgreeOrIngore.ClickSend += new solnotra.CustomControl.AgreeOrIngore.ClickEventHandler(HandelClickMore);
            ControlAgreeOrIngore.Size = new Size(this.Width, 144);
            ControlAgreeOrIngore.Visible = false;

            // IndexOf returns -1 if pictureBoxshuru is not a direct child of panelhistory, so
            // SelectedIndex starts at that control's position or -1.
            SelectedIndex = panelhistory.Controls.IndexOf(this.pictureBoxshuru);
            pictureBoxshuru.Image = solnotra.Properties.Resources.shu_ru_3;


            _ChatPanel1.ScrollSliderDefaultColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            _ChatPanel1.ScrollSliderInColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16));
            _ChatPanel1.ScrollSliderDownColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
            _ChatPanel1.ContextMenuStrip = contextMenuStrip1;
            _ChatPanel1.ImageFaile = Properties.Resources.xiaoxishibai;
            _ChatPanel1.EnterFocus = true;

            _ChatPanel1.Items.Clear();

            _ChatPanel1.ReceiveYuYinImage1 = solnotra.Properties.Resources.dui_fang_yu_yin_1;
            _ChatPanel1.ReceiveYuYinImage2 = solnotra.Properties.Resources.dui_fang_yu_yin_2;
            _ChatPanel1.ReceiveYuYinImage3 = solnotra.Properties.Resources.dui_fang_yu_yin_3;

            _ChatPanel1.SendYuYinImage1 = solnotra.Properties.Resources.wo_fang_yu_yin_1;
            _ChatPanel1.SendYuYinImage2 = solnotra.Properties.Resources.wo_fang_yu_yin_2;
            _ChatPanel1.SendYuYinImage3 = solnotra.Properties.Resources.wo_fang_yu_yin_3;


            IsQun = IsQun1;


            // ChatFont is expected as "name,size,bold", for example "微软雅黑,16,1", giving a 16-pixel
            // bold font. Fewer than three parts leaves the default font from SetUIFont. Any bold
            // flag other than "1" gives a regular font.
            if (!string.IsNullOrEmpty(Func.AutoLoginPara1.ChatFont))
            {
                string fontname1 = Func.AutoLoginPara1.ChatFont;
                string color = Func.AutoLoginPara1.ChatColor;
                
                string[] strs = fontname1.Split(',');
                if (strs.Length > 2)
                {
                    int fontSize = Convert.ToInt32(strs[1]);

                    FontStyle fs = FontStyle.Regular;
                    if (strs[2] == "1")
                    {
                        fs = FontStyle.Bold;
                    }

                    Font ff = new Font(strs[0], fontSize,fs, GraphicsUnit.Pixel,Convert.ToByte(134));
                  

                    chatBox1.Font = ff;
                    Color c1 = System.Drawing.Color.Black;
                    // ChatColor is expected as decimal "r,g,b", for example "51,51,51" →
                    // RGB(51,51,51). Only a colour with at least three parts also pushes the font
                    // and colour into _ChatPanel1. Without one, the input box alone gets the new
                    // font and black text.
                    if (!string.IsNullOrEmpty(color))
                    {
                        strs = color.Split(',');
                        if (strs.Length > 2)
                        {
                            c1 = System.Drawing.Color.FromArgb(Convert.ToInt32(strs[0], 10), Convert.ToInt32(strs[1], 10), Convert.ToInt32(strs[2], 10));

                            _ChatPanel1.SetFont(ff, c1);
                        }
                    }
                    chatBox1.ForeColor = c1;

                }

            }


            pictureBoxyuancheng.ClickDropUp += new RemoteDeskControl.ClickEventHandler(OpenRemote);

            _ChatPanel1.ClickVScroll += new _ChatPanel11.ClickVScrollHandler(ClickVScroll11);

            // Tooltips stay up for 10 seconds. pictureBoxmingpian is given three texts in turn,
            // and each SetToolTip call for the same control replaces the earlier one, so the last
            // text is the one shown.
            tooltipmain.AutoPopDelay = 10000;
            tooltipmain.IsBalloon = false;
            tooltipmain.SetToolTip(pictureBoxshuru,"文本编辑");
            tooltipmain.SetToolTip(pictureBoxyuyin, "发送语音消息");
            tooltipmain.SetToolTip(pictureBoxbiaoqing,"选择表情");
            tooltipmain.SetToolTip(pictureBoxpaishe,"拍照");
            tooltipmain.SetToolTip(pictureBoxzhaopian, "发送图片");
            tooltipmain.SetToolTip(pictureBoxfontset, "字体设置");
            tooltipmain.SetToolTip(pictureBoxHistorylInfor, "查看历史消息记录");
            tooltipmain.SetToolTip(pictureBoxmingpian, "远程桌面");
            tooltipmain.SetToolTip(pictureBoxmingpian, "设置");
            tooltipmain.SetToolTip(pictureBoxqunxiangqing, "群详情");
            tooltipmain.SetToolTip(pictureBoxqungonggao,"群公告");
            tooltipmain.SetToolTip(pictureBoxshezhi,"聊天设置");
            tooltipmain.SetToolTip(pictureBoxduoren,"创建多人聊天");
            tooltipmain.SetToolTip(pictureBoxyuancheng,"远程协助");
            tooltipmain.SetToolTip(pictureBoxmingpian,"查看好友名片");


            if (!string.IsNullOrEmpty(nickname))
            {
                TitleName = nickname;
            }
            else
            {
                TitleName = "";
            }

            _ChatPanel1.LinkImage = Properties.Resources.cha_kan_xiang_qing_jian_tou;

            // A group shows notice and group-detail icons and hides the per-person tools. A
            // one-to-one chat shows the contact card instead.
            if (IsQun)
            {
                pictureBoxqungonggao.Visible = true;
                pictureBoxqunxiangqing.Visible = true;
                this.pictureBoxmingpian.Visible = false;
                this.pictureBoxyuancheng.Visible = false;
                this.pictureBoxduoren.Visible = false;
                this.pictureBoxshezhi.Visible = false;

            }
            else
            {

                pictureBoxqungonggao.Visible = false;
                pictureBoxqunxiangqing.Visible = false;
                this.pictureBoxmingpian.Visible = true;

                // Chatting with one's own member id hides the multi-person, settings and
                // remote-assist icons.
                if (memid == Func.PersonInfo.memId)
                {
                    this.pictureBoxduoren.Visible = false;
                    this.pictureBoxshezhi.Visible = false;
                    this.pictureBoxyuancheng.Visible = false;
                }
                else 
                {
                    this.pictureBoxduoren.Visible = true;
                    this.pictureBoxshezhi.Visible = true;
                    this.pictureBoxyuancheng.Visible = true;

                    this.pictureBoxmingpian.Visible = true;
                    // A non-empty msgid1 shows the agree/ignore panel docked at the bottom edge,
                    // using the control's height at construction time. It also disables the
                    // multi-person, settings and remote icons. Both branches set the same images,
                    // so only Enabled differs.
                    if (!string.IsNullOrEmpty(msgid1))
                    {
                        this.Controls.Add(ControlAgreeOrIngore);
                        ControlAgreeOrIngore.Location = new Point(0, this.Height - ControlAgreeOrIngore.Height);
                        ControlAgreeOrIngore.Visible = true;

                        this.pictureBoxduoren.Image = solnotra.Properties.Resources.duo_ren_liao_tian_3;
                        this.pictureBoxduoren.Enabled = false;

                        this.pictureBoxshezhi.Image = solnotra.Properties.Resources.liao_tian_she_zhi_3;
                        this.pictureBoxshezhi.Enabled = false;

                        this.pictureBoxyuancheng.Enabled = false;

                    }
                    else
                    {
                        this.pictureBoxduoren.Image = solnotra.Properties.Resources.duo_ren_liao_tian_3;
                        this.pictureBoxduoren.Enabled = true;

                        this.pictureBoxshezhi.Image = solnotra.Properties.Resources.liao_tian_she_zhi_3;
                        this.pictureBoxshezhi.Enabled = true;


                        this.pictureBoxyuancheng.Enabled = true;
                    }
                }
            }

            // This runs after all the branches above, so the remote-assist control ends up
            // disabled whichever branch ran.
            pictureBoxyuancheng.Enabled = false;
            {
                // The banner is built only when the global remote session's peer is this chat's
                // member and that id is non-empty. timer1 is enabled in that case only.
                if (Func.RemoteID == memid && !string.IsNullOrEmpty(Func.RemoteID))
                {

                    timer1.Enabled = true;
                    string label1Text = "";
                    string label2Text = "";
                    string label3Text = "";
                    string ResBtn1 = "";
                    string ResBtn2 = "";
                    string ResBtn3 = "";
                    string ResBtn4 = "";
                    // RemoteState picks the wording. 0 and 1 are outgoing requests with a cancel
                    // button, 2 and 3 are incoming requests with accept and deny, and 4 and 5 are
                    // active sessions with a disconnect button. Any other value leaves every text
                    // empty.
                    switch (Func.RemoteState)
                    {
                        case 0:
                            {
                                label1Text = "您正在请求远程控制";
                                label2Text = nickname + "的电脑";
                                // Names longer than 10 characters are cut to their first 10 plus
                                // "...". A 12-character name keeps 10 characters and shows
                                // "...的电脑".
                                if (nickname.Length>10)
                                {
                                    label2Text = nickname.Substring(0, 10) +"...的电脑";
                                }

                                label3Text = "请等待对方回应";
                                ResBtn4 = "取  消";
                            }; break;
                        case 1:
                            {
                                label1Text = "您正在请求";
                                label2Text = nickname;
                                if (nickname.Length > 10)
                                {
                                    label2Text = nickname.Substring(0, 10) + "...";
                                }
                                label3Text = "控制您的电脑";
                                ResBtn4 = "取  消";
                            }; break;
                        case 2:
                            {
                                label1Text = nickname;
                                if (nickname.Length > 10)
                                {
                                    label1Text = nickname.Substring(0, 10) + "...";
                                }

                                label2Text = "请求控制您的电脑";
                                label3Text = "请选择接受或者拒绝该请求";
                                ResBtn1 = "接 受";
                                ResBtn3 = "拒  绝";
                            }; break;
                        case 3:
                            {
                                label1Text = nickname;
                                if (nickname.Length > 10)
                                {
                                    label1Text = nickname.Substring(0, 10) + "...";
                                }
                                label2Text = "请求您远程控制他的电脑";
                                label3Text = "请选择接受或者拒绝该请求";
                                ResBtn1 = "接 受";
                                ResBtn3 = "拒  绝";
                            }; break;
                        case 4:
                            {
                                label1Text = "您正在控制";
                                label2Text = nickname;

                                
                                // label3Text is built from the full name first and replaced by the
                                // shortened form only when the name exceeds 10 characters.
                                label3Text = nickname +"的电脑";


                                if (nickname.Length > 10)
                                {
                                    label2Text = nickname.Substring(0, 10) + "...";
                                    label3Text = nickname.Substring(0, 10) + "...的电脑";

                                }
                               

                                ResBtn2 = "断  开";
                            }; break;
                        case 5:
                            {
                                label1Text = nickname;
                                if (nickname.Length > 10)
                                {
                                    label1Text = nickname.Substring(0, 10) + "...";
                                }

                                label2Text = "正在控制您的电脑";
                                label3Text = "";
                                ResBtn2 = "断  开";
                            }; break;
                    }


                    ShowYuanCheng = true;
                    // The arguments are passed in the order ResBtn1, ResBtn3, ResBtn2, ResBtn4,
                    // which is not their numbering order. The texts are accept, deny, disconnect
                    // and cancel, so keep this order when editing the call.
                    UpdateRemoteDesk(label1Text, label2Text, label3Text, ResBtn1, ResBtn3, ResBtn2, ResBtn4);
                    
                }
                else
                {
                    ShowYuanCheng = false;
                }
            }




        }

        
        #endregion 构造函数

        #region 定义方法

        /// <summary>
        /// 设置相关控件的字体和颜色
        /// </summary>
        private void SetUIFont()
        {
            // Turning off auto scaling keeps the pixel-sized fonts below from being rescaled,
            // since each is given with GraphicsUnit.Pixel rather than points.
            this.AutoScaleMode = AutoScaleMode.None;
            chatBox1.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, Convert.ToByte(134));
            labelcancel.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, Convert.ToByte(134));

            labelshuoming.Font = new Font("微软雅黑", 12, FontStyle.Regular, GraphicsUnit.Pixel, Convert.ToByte(134));
            // Hex "99" is 153, so the hint label uses the same grey as ColorDateTime.
            labelshuoming.ForeColor = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
        }

        /// <summary>
        /// 构造视频播放器
        /// </summary>
        private void ConstructMediaPlayer()
        {
            // BeginInit and EndInit bracket adding the ActiveX player to Controls so it is set up
            // once it has a parent. Any exception is swallowed, so the chat still builds when the
            // player cannot be created, and axWindowsMediaPlayer1 may then be null or not fully
            // set up.
            try
            {
                axWindowsMediaPlayer1 = new AxWindowsMediaPlayer();
                axWindowsMediaPlayer1.Visible = false;
                ((System.ComponentModel.ISupportInitialize)axWindowsMediaPlayer1).BeginInit();
                this.Controls.Add(axWindowsMediaPlayer1);
                ((System.ComponentModel.ISupportInitialize)axWindowsMediaPlayer1).EndInit();
                axWindowsMediaPlayer1.Enabled = true;
                axWindowsMediaPlayer1.Location = new System.Drawing.Point(210,6);
                axWindowsMediaPlayer1.Name = "axWindowsMediaPlayer1";
                axWindowsMediaPlayer1.Size = new System.Drawing.Size(75, 23);
                axWindowsMediaPlayer1.TabIndex = 13;
                axWindowsMediaPlayer1.Visible = false;
            }
            catch { }

        }




        /// <summary>
        /// 取得本地缓存的聊天记录
        /// </summary>
        public void GetLocalHistory()
        {
            try
            {

                // When nothing has been shown yet, the cursor becomes the current time plus one
                // minute as "yyyy-MM-dd HH:mm:ss". The local read then starts just past the
                // present.
                string msg_id = CurrentFirstShowMsgid;

                if (string.IsNullOrEmpty(CurrentFirstShowMsgid) || CurrentFirstShowMsgid == "0")
                {
                    DateTime dt1 = System.DateTime.Now;
                    dt1 = dt1.AddMinutes(1);
                    msg_id = dt1.ToString("yyyy-MM-dd HH:mm:ss");
                }

                // Group and personal records come from different tables. Both reads ask for
                // OnceNum records before msg_id, and the flag string sent to GetIfBreak is "1" for
                // groups and "0" otherwise.
                List<XmlHelper4.ChatRecord> cr = new List<XmlHelper4.ChatRecord>();

                string IsQunString = "0";
                if (IsQun)
                {
                    IsQunString = "1";
                    cr = XmlHelper4.GetGroupRecord(Func.grouptabelname, memid, Func.database, msg_id, OnceNum, true, false);
                }
                else
                {

                    cr = XmlHelper4.GetPersonRecord(Func.persontabelname, memid, Func.database, msg_id, OnceNum, true);
                }


                bool IsAllDownLoad = true;

                String first = "";
                String last = "";
                // A short or empty page sets IsAllDownLoad to false. With OnceNum 20, a read of 7
                // records is flagged incomplete.
                if (cr.Count != OnceNum)
                {
                    IsAllDownLoad = false;
                }


                if (cr.Count == 0)
                {

                    first = "";
                    last = "";
                }
                else
                {
                    // Records are ordered by MsgID ascending. first and last are therefore the
                    // NewMsgId of the oldest and newest record in the page, and stay empty when
                    // nothing was read.
                    cr = cr.OrderBy(item => item.MsgID).ToList<XmlHelper4.ChatRecord>();
                    first = cr[0].NewMsgId;
                    last = cr[cr.Count - 1].NewMsgId;
                }





                bool Ifbreak = false;

                // GetIfBreak compares this page's bounds and the current cursor against the login
                // table and reports through the ref flag whether local history has a break. That
                // decides between asking remotely and rendering locally.
                XmlHelper4.GetIfBreak(Func.LoginTableName, Func.database, first, last, CurrentFirstShowMsgid,  memid, IsQunString, IsAllDownLoad, ref Ifbreak);

                if (Ifbreak)
                {


                    // The loading strip shows the "no record" failure state when the panel is
                    // empty, and the plain loading-failed state when messages are already
                    // displayed.
                    if (_ChatPanel1.Items == null || _ChatPanel1.Items.Count == 0)
                    {
                        _ChatPanel1.ShowLoadingOrMore = _ChatPanel11.ShowLoadingOrMoreType.LoadFailToNoRecord;
                    }
                    else
                    {
                        _ChatPanel1.ShowLoadingOrMore = _ChatPanel11.ShowLoadingOrMoreType.LodingFail;
                    }

                    if (ClickSend != null)
                    {
                        About.ClickMoreItemEventArgs e1 = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryChatHistory, false);
                        QueryFinish = false;
                        e1.IsQun = IsQun;

                        {
                            e1.companyid = "";
                        }

                        // Both companyid and robotid are sent empty. submitcontent carries the
                        // paging point.
                        e1.robotid = "";//现在使用团队树来控制聊天历史记录的查询

                        if (string.IsNullOrEmpty(CurrentFirstShowMsgid) || CurrentFirstShowMsgid == "0")
                        {
                            e1.submitcontent = "0";
                        }
                        else
                        {
                            // The cursor is turned into milliseconds since 1970-01-01 08:00 plus
                            // one. For example, a cursor of "1970-01-01 08:00:01" gives 1000 + 1 =
                            // 1001, sent as "1001". "0" is sent when nothing has been shown.
                            DateTime s = new DateTime(1970, 1, 1, 8, 0, 0);

                            long ticks = Convert.ToInt64((Convert.ToDateTime(CurrentFirstShowMsgid) - s).TotalMilliseconds + 1.0);

                            e1.submitcontent = Convert.ToString(ticks);
                        }

                        e1.memid = memid;

                        // QueryDateTime and timer2 are set before ClickSend is raised, so the
                        // timer is already running while the subscriber handles the query.
                        QueryDateTime = DateTime.Now;

                        timer2.Start();

                        ClickSend(this, e1);

                    }
                    else
                    {
                        CurrentShowPage = 0;
                    }
                }
                else
                {

                    // Only the local path moves the cursor back, to the oldest record of this
                    // page, before Contrust renders it. An empty page leaves the cursor unchanged.
                    if (cr.Count > 0)
                    {
                        CurrentFirstShowMsgid = cr[0].NewMsgId;
                    }

                    Contrust(cr);
                }

            }
            catch (Exception ex)
            {
                // Failures are written only when Func.LogErrorWrite is on, stamped HH:mm:ss and
                // tagged "FriendInitFinished". Otherwise they are dropped and the panel keeps
                // whatever state it had.
                if (Func.LogErrorWrite)
                {
                    DateTime dt1 = System.DateTime.Now;
                    Log.ErrorWrite(dt1.ToString("HH:mm:ss") + "   FriendInitFinished:" + ex.Message);
                }
            }
        }
        #endregion 定义方法

    }
}
