/*
 * Hosts a chat with an enterprise robot. The constructor and Init fill the message list in one of
 * two ways: ConstructNewConcerd for a newly followed robot, or the newest page of stored history
 * read through XmlHelper2. Both then queue a GetMenuFirst task and a GetCommonlyQuestion task on
 * the Question queue. Only the constructor starts the worker thread that runs UpdateChatList. Init
 * instead reuses the control for another robot: it clears the images, the related-question lists,
 * the cached items and any pending tasks, then resizes the chat and related-question panels. The
 * paging fields and LatestRecord are shared by these methods, and DeleteRecord rebuilds the view
 * from them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using solnotra.CustomControl;
using solnotra.ScreenCapture;
using solnotra.Tool;
using _ChatPanel;
using _ChatPanel.Chatpanel11;
using _ChatPanel.RelatedIssues;
using _CustomChatPanel;

namespace solnotra.RightPanel
{
    public partial class Chat4 : UserControl
    {
        #region 控件
        private FrmCapture m_frmCapture;
        private System.Windows.Forms.Label labeltitle;
        private System.Windows.Forms.PictureBox pictureBoxHistorylInfor;
        private WxChartBox2 wxChartBox23;
        private WxChartBox2 wxChartBox22;
        private WxChartBox2 wxChartBox21;
        private System.Windows.Forms.PictureBox pictureBoxsend;
        private _ChatPanel11 _ChatPanel1;
        private System.Windows.Forms.PictureBox pictureBoxshu;
        private System.Windows.Forms.PictureBox pictureBoxheng;
        private System.Windows.Forms.Panel panelhistory;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Panel panelinput;
        private System.Windows.Forms.PictureBox pictureBoxhengyou;
        private System.Windows.Forms.PictureBox pictureBoxmodule;
        private System.Windows.Forms.PictureBox pictureBoxhengshang;
        private RelatedIssues relatedIssues1;
        private RelatedIssues relatedIssues2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 复制ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 粘贴ToolStripMenuItem;
        private System.Windows.Forms.PictureBox pictureBoxshuru;
        private System.Windows.Forms.PictureBox pictureBoxbiaoqing;
        private System.Windows.Forms.PictureBox pictureBoxyuyin;
        private System.Windows.Forms.PictureBox pictureBoxzhaopian;
        private System.Windows.Forms.PictureBox pictureBoxpaishe;
        private System.Windows.Forms.PictureBox pictureBoxfenlei;
        private System.Windows.Forms.Panel panelNoMenu;
        private System.Windows.Forms.Label labelnomenu;
        private System.Windows.Forms.PictureBox pictureBoxnomenu;
        private System.Windows.Forms.PictureBox pictureBoxjietu;
        private System.Windows.Forms.ImageList imageList1;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Funs
        /// <summary>
        /// P/Invoke into the Win32 PlaySound in winmm.dll; all three arguments go straight through
        /// to the native call.
        /// </summary>
        [DllImport("winmm.dll")]
        public static extern Boolean PlaySound(string Filename, Int32 Mod, Int32 Flags);

        ToolTip tooltip1 = new System.Windows.Forms.ToolTip();
        ToolTip tooltipmain = new System.Windows.Forms.ToolTip();
      
        private string ModuleType1 = "";
        private string IsMenu = "";


        #region  配置群二维码 发布应用 菜单  礼品券 一元云购

        /// <summary>
        /// P/Invoke into msi.dll that takes a product code string and returns its install state as
        /// an Int32.
        /// </summary>
        [DllImport("msi.dll")]
        public static extern Int32 MsiQueryProductState(String szProduct);

        /// <summary>
        /// Page of history that is loaded, counted from 1; after history loads it is set to
        /// TotalPage, so the newest page shows first.
        /// </summary>
        private int CurrentPage = 1;
        string robotname = null;
        /// <summary>
        /// Count of stored records for this company and robot, filled by ref from
        /// XmlHelper2.GetRobotHistoryRecordTotal.
        /// </summary>
        int ToatalNum = 0;
        /// <summary>
        /// Page size: every history query asks for pages of this many records.
        /// </summary>
        int OnceNum = 10;
        /// <summary>
        /// Passed by ref to GetRobotHistoryRecord1 on each page load, so that call can update it.
        /// </summary>
        int CurrentIndex = 0;
        private List<ChatListItem11> Chatitem = new List<ChatListItem11>();
        //查看更多回话
        int TotalPage = 0;
        private DateTime LastChatTime = DateTime.Now;

        int maxshowpage = 5;

        #endregion


        #region 私有变量
        bool defaultnimage = false;
        public string ModuleUrl = "";

        private MenuClassify MenuClassify1 = null;

        /// <summary>
        /// Time of the newest loaded message: now for a newly followed robot, the last record's
        /// chattime when history exists, and one day back when the history page is empty.
        /// </summary>
        private DateTime LatestRecord = DateTime.Now;//记录最后刷新时间
        string companyname = "";
        string companyid = "";
         string robotid = "";
        bool isnewconcerd = false;
        Image personimage = null;
        private Image robotimage = null;

        /// <summary>
        /// Convert.ToInt32("99", 16) is 153, so timestamps use gray (153, 153, 153) in a 9 pt font.
        /// </summary>
        private Color ColorDateTime = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
        private Font FontDateTime = new Font("微软雅黑", 9F);

        /// <summary>
        /// FIFO of pending Task objects. The constructor and Init always add GetMenuFirst before
        /// GetCommonlyQuestion, and Init clears the queue first so tasks queued for the previous
        /// robot are dropped.
        /// </summary>
        private Queue<Task> Question = new Queue<Task>();
        private object obj = new object();
        #endregion

        /// <summary>
        /// Starts at ShowShuru; Init resets it to this value and calls ShowPanel.
        /// </summary>
        private ShowType ShowType1 = ShowType.ShowShuru;

        #region 录音


        Record record = null;

        string fName = "";

        #endregion

        #region Thread
        /// <summary>
        /// Thread that runs UpdateChatList. It is created and started only in the constructor; Init
        /// does not start another one.
        /// </summary>
        Thread newThread = null;
        bool ThreadEnabled = false;
        #endregion

        List<string> Releatedquestion = new List<string>();
        
        #region  用菜单按钮来固定相关问题的替代方案
        /// <summary>
        /// Maps a string key to its list of MenuQuestion. FirstMenuStatus tracks the first level
        /// and SecondMenuStatus tracks each key; Init puts FirstMenuStatus back to Init.
        /// </summary>
        private Dictionary<string, List<MenuQuestion>> Menu = new Dictionary<string, List<MenuQuestion>>();
        private MenuStatus FirstMenuStatus = MenuStatus.Init;
        private Dictionary<string, MenuStatus> SecondMenuStatus = new Dictionary<string, MenuStatus>();
        private Dictionary<string, string> MenuRelation = new Dictionary<string, string>();
        private Dictionary<string, string> MenuReleatedQuestion = new Dictionary<string, string>();
        #endregion
        private HttpWebRequest request1 = null;
        string DefaultAnswer = "sorry我暂时不知道怎么回答您,不过随着您的使用我会越来越聪明的哦";
        int ReleatedIssueWidth = 225;
        private Image moduleimage = null;

        /// <summary>
        /// Position of the selected toolbar picture box within panelhistory.Controls, so it depends
        /// on the order of that panel's children; both the constructor and Init point it at
        /// pictureBoxshuru.
        /// </summary>
        private int SelectedIndex = 0;
        private System.Windows.Forms.Label LabelYuYinCout = null;
        private System.Windows.Forms.PictureBox PictureBoxYuYin = null;
        #endregion

        public Chat4(Image RobotImage1, string companyname1, string companyid1, string robotid1, bool isnewconcerd1, string robotname1, Image moduleimage1, bool defaultnimage1, string moduleurl1, string modulename, Boolean moduleExit, string type1, string ismenu1, string chatcache)
        {
            // InitializeComponent must run first so the designer controls exist before SetUIFont,
            // imageList1 and the event wiring use them. History is loaded before the
            // UpdateChatList thread starts and before the two tasks are queued.
            InitializeComponent();

            SetUIFont();

            // ResizeRedraw repaints the whole control on every resize, and
            // SupportsTransparentBackColor allows a BackColor with alpha below 255.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);//双缓冲 
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);//背景不闪烁
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            robotimage = RobotImage1;
            personimage = Func.PersonInfo.img;
            // imageList1 is keyed by the current user's memId and by "0" for the robot; clearing
            // it first keeps only the current pair.
            this.imageList1.Images.Clear();
            this.imageList1.Images.Add(Func.PersonInfo.memId, Func.PersonInfo.img);
            this.imageList1.Images.Add("0", RobotImage1);
            // Clicks on either related-question list go to the same HandelSlectQuestion handler.
            this.relatedIssues1.ClickQuestionItem += new RelatedIssues.ClickEventHandler(this.HandelSlectQuestion);
            this.relatedIssues2.ClickQuestionItem += new RelatedIssues.ClickEventHandler(this.HandelSlectQuestion);
            this.moduleimage = moduleimage1;

            // Hex "bb" is 187, a light gray (187, 187, 187); the no-menu panel starts hidden.
            this.labelnomenu.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
            this.panelNoMenu.Visible = false;

            // Without a module, the icon is hidden but still holds the raw image. With one, the
            // image is added to a 30×30, 32-bit ImageList and read back, which gives a copy scaled
            // to 30×30; that copy is then passed to HandleImage with white.
            if (!moduleExit)
            {
                this.pictureBoxmodule.Visible = false;
                this.pictureBoxmodule.Image = moduleimage1;
            }
            else
            {
                ImageList imgList = new ImageList();
                imgList.ImageSize = new Size(30, 30);
                imgList.ColorDepth = ColorDepth.Depth32Bit;
                imgList.Images.Add("0", moduleimage);
                Image imgtemp = imgList.Images["0"];
                imgtemp = HandleImage(imgtemp, Color.White);
                this.pictureBoxmodule.Visible = true;
                this.pictureBoxmodule.Image = imgtemp;
            }

            // The input box starts with the chatcache text.
            this.richTextBox1.Text = chatcache;


            this.companyname = companyname1;
            this.companyid = companyid1;
            this.isnewconcerd = isnewconcerd1;
            this.robotid = robotid1;
            this.robotname = robotname1;
            this.CurrentPage = 1;
            this.ModuleUrl = moduleurl1;
            this.ModuleType1 = type1;
            this.IsMenu = ismenu1;
            // Must run after InitializeComponent, because IndexOf returns -1 if pictureBoxshuru is
            // not yet a child of panelhistory.
            SelectedIndex = this.panelhistory.Controls.IndexOf(pictureBoxshuru);
            FirstMenuStatus = MenuStatus.Init;
            pictureBoxshuru.Image = Properties.Resources.shu_ru_3;
            // "ee", "dd" and "cc" are 238, 221 and 204, so the slider darkens from its default
            // state to its In state to its Down state.
            this._ChatPanel1.ScrollSliderDefaultColor =Color.FromArgb(Convert.ToInt32("ee", 16),Convert.ToInt32("ee", 16),Convert.ToInt32("ee", 16));
            this._ChatPanel1.ScrollSliderInColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16));
            this._ChatPanel1.ScrollSliderDownColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
            this._ChatPanel1.ContextMenuStrip = contextMenuStrip1;

            
         
            // The panel is emptied before ConstructNewConcerd or Contrust fills it.
            this._ChatPanel1.Items.Clear();

            this._ChatPanel1.ReceiveYuYinImage1 = Properties.Resources.dui_fang_yu_yin_1;
            this._ChatPanel1.ReceiveYuYinImage2 = Properties.Resources.dui_fang_yu_yin_2;
            this._ChatPanel1.ReceiveYuYinImage3 = Properties.Resources.dui_fang_yu_yin_3;
            this._ChatPanel1.SendYuYinImage1 = Properties.Resources.wo_fang_yu_yin_1;
            this._ChatPanel1.SendYuYinImage2 = Properties.Resources.wo_fang_yu_yin_2;
            this._ChatPanel1.SendYuYinImage3 = Properties.Resources.wo_fang_yu_yin_3;

            if (isnewconcerd)
            {
                ConstructNewConcerd();
                LatestRecord = DateTime.Now;
            }
            else
            {
                //调用方法取出数据
                XmlHelper2.GetRobotHistoryRecordTotal(Func.Chatpath, companyid1, robotid, ref ToatalNum);
                // Integer division plus one extra page for any remainder gives the ceiling of
                // ToatalNum / OnceNum.
                TotalPage = ToatalNum / OnceNum;
                if (ToatalNum % OnceNum != 0)
                {
                    TotalPage++;
                }
                // Starting at the last page means the newest records are shown first.
                CurrentPage = TotalPage;


                // Reads one page of up to OnceNum records for this company and robot, and Contrust
                // then adds them to the chat panel.
                List<XmlHelper2.ChatRecord> list = XmlHelper2.GetRobotHistoryRecord1(Func.Chatpath, companyid1, robotid, CurrentPage, OnceNum, TotalPage, ref CurrentIndex);
                Contrust(list);
                if (list.Count > 0)
                {
                    // The last element of the page is taken as the newest message, and its
                    // chattime text is parsed with Convert.ToDateTime.
                    LatestRecord = Convert.ToDateTime(list[list.Count - 1].chattime);
                }
                else
                {
                    // An empty history page sets LatestRecord to one day back instead of now.
                    LatestRecord = DateTime.Now.AddDays(-1);

                }
            }
            // ClickVScroll11 handles clicks on the chat panel's vertical scroll bar.
            this._ChatPanel1.ClickVScroll += new _ChatPanel11.ClickVScrollHandler(ClickVScroll11);
            // The flag is set before Start, so it is already true when UpdateChatList begins on
            // the new thread.
            ThreadEnabled = true;
            newThread = new System.Threading.Thread(new ThreadStart(this.UpdateChatList));
            newThread.Start();
            // Each related-question list gets one header item before any questions are added.
            ChatListReleatedIssuesItem item = new ChatListReleatedIssuesItem("常用问题");
            this.relatedIssues1.Items.Add(item);

            ChatListReleatedIssuesItem item1 = new ChatListReleatedIssuesItem("相关问题");
            this.relatedIssues2.Items.Add(item1);
            // Menu first, then common questions: this order is kept here and in Init.
            Task t = new Task(TaskType.GetMenuFirst, "");
            Question.Enqueue(t);
            Task t1 = new Task(TaskType.GetCommonlyQuestion, "");
            
            Question.Enqueue(t1);
            // AutoPopDelay is in milliseconds, so tips stay visible for 10 seconds.
            tooltipmain.AutoPopDelay = 10000;//提示信息的可见时间
            tooltipmain.IsBalloon = false;


            this.tooltipmain.SetToolTip(this.pictureBoxshuru, "文本编辑");
            this.tooltipmain.SetToolTip(this.pictureBoxfenlei, "选择机器人菜单");
            this.tooltipmain.SetToolTip(this.pictureBoxyuyin, "发送语音消息");
            this.tooltipmain.SetToolTip(this.pictureBoxpaishe, "拍照");
            this.tooltipmain.SetToolTip(this.pictureBoxzhaopian, "发送图片");
            this.tooltipmain.SetToolTip(this.pictureBoxHistorylInfor, "查看历史消息记录");
            this.tooltipmain.SetToolTip(this.pictureBoxjietu, "截图(按下shift键可显示窗口)");

            tooltip1.AutoPopDelay = 10000;//提示信息的可见时间
            tooltip1.IsBalloon = false;

            // A module name of "全部应用", or an empty one, gives the generic title; any other name
            // gets the robot suffix appended, so "X" becomes "X机器人".
            if (modulename == "全部应用")
            {
                this.labeltitle.Text = "企业智能机器人";
            }
            else
            {
                if (string.IsNullOrEmpty(modulename))
                {
                    this.labeltitle.Text = "企业智能机器人";
                }
                else
                {
                    this.labeltitle.Text =  modulename + "机器人";
                }

            }

            // The module tooltip is built from modulename even when it is empty, which leaves only
            // the prefix.
            this.tooltip1.SetToolTip(this.pictureBoxmodule, "进入" + modulename);

            this._ChatPanel1.LinkImage = Properties.Resources.cha_kan_xiang_qing_jian_tou;
        }

        private void SetUIFont()
        {
            // With AutoScaleMode.None the pixel-sized fonts below are not rescaled for DPI.
            // GraphicsUnit.Pixel makes 14 a height in pixels, and 134 is the GDI GB2312 character
            // set.
            this.AutoScaleMode = AutoScaleMode.None;

            this.labeltitle.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            this.richTextBox1.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));

        }

        /// <summary>
        /// 初始化编辑控件
        /// </summary>
        /// <param name="RobotImage1"></param>
        /// <param name="companyname1"></param>
        /// <param name="companyid1"></param>
        /// <param name="robotid1"></param>
        /// <param name="isnewconcerd1"></param>
        /// <param name="robotname1"></param>
        /// <param name="moduleimage1"></param>
        /// <param name="defaultnimage1"></param>
        /// <param name="moduleurl1"></param>
        /// <param name="modulename"></param>
        /// <param name="moduleExit"></param>
        /// <param name="moduletype1"></param>
        /// <param name="ismenu1"></param>
        public void Init(Image RobotImage1, string companyname1, string companyid1, string robotid1, bool isnewconcerd1, string robotname1, Image moduleimage1, bool defaultnimage1, string moduleurl1, string modulename, Boolean moduleExit, string moduletype1, string ismenu1, string chatcache)
        {
            // Switches a live control to another robot. It resets the images, title, tooltips,
            // related lists and queued tasks, then reloads messages on the UI thread.
            this.moduleimage = moduleimage1;
            this.FirstMenuStatus = MenuStatus.Init;
            ShowType1 = ShowType.ShowShuru;
            ShowPanel();
            this.imageList1.Images.Clear();
            this.imageList1.Images.Add(Func.PersonInfo.memId, Func.PersonInfo.img);
            this.imageList1.Images.Add("0", RobotImage1);
            // Runs with the previous SelectedIndex before that index is moved back to the input
            // button.
            this.SetLastSelected(SelectedIndex);
            SelectedIndex = this.panelhistory.Controls.IndexOf(pictureBoxshuru);

            this.pictureBoxshuru.Image = Properties.Resources.shu_ru_3;
            // The raw module image is set here; when moduleExit is true it is replaced below by
            // the scaled, processed copy.
            this.pictureBoxmodule.Image = moduleimage;
           
           
            this.defaultnimage = defaultnimage1;
            this.CurrentPage = 1;
            companyname = companyname1;
            this.companyid = companyid1;
            this.robotname = robotname1;
            this.ModuleUrl = moduleurl1;
            this.ModuleType1 = moduletype1;
            this.IsMenu = ismenu1;
            if (!moduleExit)
            {
                this.pictureBoxmodule.Visible = false;
            }
            else
            {
                ImageList imgList = new ImageList();
                imgList.ImageSize = new Size(30, 30);
                imgList.ColorDepth = ColorDepth.Depth32Bit;
                imgList.Images.Add("0", moduleimage);
                Image imgtemp = imgList.Images["0"];
                imgtemp = HandleImage(imgtemp, Color.White);
                this.pictureBoxmodule.Visible = true;
                this.pictureBoxmodule.Image = imgtemp;
            }

            // Takes a menu popup added earlier off the control; the MenuClassify1 field itself
            // keeps its reference.
            if (MenuClassify1 != null && this.Controls.Contains(MenuClassify1))
            {
                this.Controls.Remove(MenuClassify1);
            }
            this.isnewconcerd = isnewconcerd1;
            this.robotid = robotid1;
            this.robotimage = RobotImage1;
            this.personimage = Func.PersonInfo.img;
            // Clearing the queue before the new tasks are added means nothing for the previous
            // robot is still pending.
            this.Question.Clear();
            this.relatedIssues1.Items.Clear();
            this.relatedIssues2.Items.Clear();
            ChatListReleatedIssuesItem item = new ChatListReleatedIssuesItem("常用问题");
            this.relatedIssues1.Items.Add(item);

            ChatListReleatedIssuesItem item1 = new ChatListReleatedIssuesItem("相关问题");
            this.relatedIssues2.Items.Add(item1);

            this.Chatitem.Clear();


            // Called off the UI thread, Invoke runs the reload on the UI thread and blocks until
            // it finishes. Both branches do the same work, except the direct branch also refreshes
            // the chat panel.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    this._ChatPanel1.Items.Clear();
                    this.richTextBox1.Text = chatcache;
                    if (modulename == "全部应用")
                    {
                        this.labeltitle.Text = "企业智能机器人";
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(modulename))
                        {
                            this.labeltitle.Text = "企业智能机器人";
                        }
                        else
                        {
                            this.labeltitle.Text = modulename + "机器人";
                        }
                    }
                    this.tooltip1.RemoveAll();
                    this.tooltip1.SetToolTip(this.pictureBoxmodule, "进入" + modulename);

                    if (isnewconcerd)
                    {
                        // Unlike the constructor, Init turns on nicknames before building the
                        // newly followed robot's view.
                        _ChatPanel1.ShowNickName = true;
                        ConstructNewConcerd();
                        LatestRecord = DateTime.Now;
                    }
                    else
                    {
                        //调用方法取出数据
                        XmlHelper2.GetRobotHistoryRecordTotal(Func.Chatpath, companyid1, robotid, ref ToatalNum);
                        // Same paging as the constructor: 23 records give 3 pages, and the last
                        // page is loaded.
                        TotalPage = ToatalNum / OnceNum;
                        if (ToatalNum % OnceNum != 0)
                        {
                            TotalPage++;
                        }
                        CurrentPage = TotalPage;

                        List<XmlHelper2.ChatRecord> list = XmlHelper2.GetRobotHistoryRecord1(Func.Chatpath, companyid1, robotid, CurrentPage, OnceNum, TotalPage, ref CurrentIndex);
                        Contrust(list);
                        if (list.Count > 0)
                        {
                            LatestRecord = Convert.ToDateTime(list[list.Count - 1].chattime);
                        }
                        else
                        {
                            LatestRecord = DateTime.Now.AddDays(-1);

                        }

                    }

                    // The chat area height is Height − 180, leaving 36 px at the top for the title
                    // bar. With a 600 × 800 control, the chat panel is 576 wide and 420 high, and
                    // relatedIssues1 sits at x = 577 and is 223 wide, both at y = 36.
                    int heightdis = this.Height - 36 - 72 - 36-36;
                    this._ChatPanel1.Size = new Size(this.Width - 223 - 1, heightdis);
                    this._ChatPanel1.Location = new Point(0, 36);
                    this.relatedIssues1.Size = new Size(223, heightdis);
                    this.relatedIssues1.Location = new Point(this._ChatPanel1.Width + 1, 36);

                    // In this branch the tasks are queued inside the UI-thread delegate, after
                    // history and layout are done.
                    Task t1 = new Task(TaskType.GetMenuFirst, "");
                    Question.Enqueue(t1);
                    Task t11 = new Task(TaskType.GetCommonlyQuestion, "");
                    Question.Enqueue(t11);
                }));
            }
            else
            {
                this._ChatPanel1.Items.Clear();
                // Repaints the emptied panel right away, before the new items are built.
                this._ChatPanel1.Refresh();
                this.richTextBox1.Text = chatcache;
                if (modulename == "全部应用")
                {
                    this.labeltitle.Text = "企业智能机器人";
                }
                else
                {
                    if (string.IsNullOrEmpty(modulename))
                    {
                        this.labeltitle.Text = "企业智能机器人";
                    }
                    else
                    {
                        this.labeltitle.Text = modulename + "机器人";
                    }
                }
                this.tooltip1.RemoveAll();
                this.tooltip1.SetToolTip(this.pictureBoxmodule, "进入" + modulename);
                
                if (isnewconcerd)
                {
                    _ChatPanel1.ShowNickName = true;
                    ConstructNewConcerd();
                    LatestRecord = DateTime.Now;
                }
                else
                {
                    //调用方法取出数据
                    XmlHelper2.GetRobotHistoryRecordTotal(Func.Chatpath, companyid1, robotid, ref ToatalNum);
                    // Integer division plus one extra page for any remainder: 23 records give 3
                    // pages.
                    TotalPage = ToatalNum / OnceNum;
                    if (ToatalNum % OnceNum != 0)
                    {
                        TotalPage++;
                    }
                    CurrentPage = TotalPage;

                    List<XmlHelper2.ChatRecord> list = XmlHelper2.GetRobotHistoryRecord1(Func.Chatpath, companyid1, robotid, CurrentPage, OnceNum, TotalPage, ref CurrentIndex);
                    Contrust(list);
                    if (list.Count > 0)
                    {
                        LatestRecord = Convert.ToDateTime(list[list.Count - 1].chattime);
                    }
                    else
                    {
                        LatestRecord = DateTime.Now.AddDays(-1);

                    }
                }
             

                // Same layout as the invoked branch: chat panel Width − 224 wide, related list 223
                // wide, both Height − 180 high.
                int heightdis = this.Height - 36 - 72 - 36-36;
                this._ChatPanel1.Size = new Size(this.Width - 223 - 1, heightdis);
                this._ChatPanel1.Location = new Point(0, 36);

                this.relatedIssues1.Size = new Size(223, heightdis);
                this.relatedIssues1.Location = new Point(this._ChatPanel1.Width + 1, 36);

                // Queued last, once messages and layout are in place.
                Task t1 = new Task(TaskType.GetMenuFirst, "");
                Question.Enqueue(t1);
                Task t11 = new Task(TaskType.GetCommonlyQuestion, "");
                Question.Enqueue(t11);

            }

        }
        #region 添加消息

        /// <summary>
        /// 对于删除的处理
        /// </summary>
        public void DeleteRecord()
        {
            try
            {
                // Rebuilds the view after records are deleted: it clears cached items, rereads a
                // page of history, resets the counts, and redraws the chat panel with an empty
                // input box.
                this.Chatitem.Clear();

                // The page is read with the CurrentPage and TotalPage values from before the reset
                // below.
                List<XmlHelper2.ChatRecord> list = XmlHelper2.GetRobotHistoryRecord1(Func.Chatpath, companyid, robotid, CurrentPage, OnceNum, TotalPage, ref CurrentIndex);
                ToatalNum = 0;
                // ToatalNum is 0, so 0 / 10 is 0 and the remainder is 0, and TotalPage stays 0;
                // CurrentPage is not changed.
                TotalPage = ToatalNum / OnceNum;
                if (ToatalNum % OnceNum != 0)
                {
                    TotalPage++;
                }
                if (list.Count > 0)
                {
                    // As on load, the newest message time comes from the page's last element, or
                    // is set one day back when the page is empty.
                    LatestRecord = Convert.ToDateTime(list[list.Count - 1].chattime);
                }
                else
                {
                    LatestRecord = DateTime.Now.AddDays(-1);

                }
                // Clearing the panel and input box and rebuilding the items are marshalled to the
                // UI thread when needed.
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        this._ChatPanel1.Items.Clear();
                        this.richTextBox1.Text = "";
                        Contrust(list);
                        this._ChatPanel1.Refresh();
                    }));
                }
                else
                {
                    this._ChatPanel1.Items.Clear();
                    this.richTextBox1.Text = "";
                    Contrust(list);
                    this._ChatPanel1.Refresh();
                }

            }
            catch (Exception ex)
            {
                // Any exception is caught here; it is written to the log, with an HH:mm:ss prefix,
                // only when Func.LogErrorWrite is set, and is otherwise dropped.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   Chat4DeleteRecord:" + ex.Message);
                }

            }
        }
        #endregion

    }



}
