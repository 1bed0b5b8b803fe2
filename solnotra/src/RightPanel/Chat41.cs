/*
 * Builds a chat pane for talking to a company robot: a _ChatPanel11 message list with
 * related-question lists beside it, an input box, and toolbar picture boxes whose tooltips cover
 * text input, robot menus, voice, photos and history. The constructor builds and styles the UI
 * once. Init reloads the same control for another company, robot or module: it resets state,
 * starts the UpdateChatList thread the first time it runs, and queues the menu and common-question
 * tasks onto Question again. For a newly followed robot (isnewconcerd), ConstructNewConcerd fills
 * the list locally. Otherwise history is requested by raising ClickSend with a QueryChatHistory
 * argument, after QueryFinish is reset, QueryDateTime is stamped and timer2 is started.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Timers;
using _ChatPanel.Chatpanel11;
using _ChatPanel.RelatedIssues;
using solnotra.Tool;
using mibeDex;
using _CustomChatPanel;
using solnotra.CustomControl;
using solnotra.ScreenCapture;
namespace solnotra.RightPanel
{
    public partial class Chat41 : UserControl
    {
        #region 变量
        /// <summary>
        /// System.Timers timer firing every 800 ms on a thread-pool thread, not the UI thread; it
        /// stays stopped until a history query is sent in InitFinished or Init.
        /// </summary>
        private System.Timers.Timer timer2;
        /// <summary>
        /// Background thread running UpdateChatList; Init creates and starts it only while this
        /// field is null, so repeated Init calls reuse one thread.
        /// </summary>
        private Thread newThread;
        private bool ThreadEnabled = false;
        /// <summary>
        /// Position of the currently selected toolbar picture box inside panelhistory.Controls;
        /// Init passes the old value to SetLastSelected before resetting it to the input box's
        /// index.
        /// </summary>
        private int SelectedIndex = 0;
        private bool isnewconcerd = false;
        private int CurrentShowPage = 0;
        /// <summary>
        /// Reset to false each time a history query is raised through ClickSend.
        /// </summary>
        private bool QueryFinish = false;
        private MenuStatus FirstMenuStatus;
        /// <summary>
        /// Gray with all three channels equal to hex 99 (153,153,153), parsed from hex strings.
        /// </summary>
        private Color ColorDateTime = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
        private Font FontDateTime = new Font("微软雅黑", 9.0f);
        /// <summary>
        /// FIFO of pending work items; the constructor and Init each enqueue GetMenuFirst before
        /// GetCommonlyQuestion, and Init clears the queue first so stale tasks from the previous
        /// robot are dropped.
        /// </summary>
        private Queue<Task> Question = new Queue<Task>();
        private string DefaultAnswer = "sorry我暂时不知道怎么回答您,不过随着您的使用我会越来越聪明的哦";
        private int ReleatedIssueWidth = 225;
        private string robotname = "";
        private object obj = new object();
        private string CurrentShowMsgid = "";
        /// <summary>
        /// Filled through the out parameter of XmlHelper4.GetEarliest for the current companyid and
        /// robotid.
        /// </summary>
        private string deleteRecordTime = "";
        private string MooduleName = "";
        private string companyname = "";
        private string companyid = "";
        private string robotid = "";
        private bool defaultnimage = false;
        private Image personimage;
        private Image robotimage;
        private string m_ModuleUrl = "";
        /// <summary>
        /// Stamped with the current time just before each history query is raised.
        /// </summary>
        private DateTime QueryDateTime = DateTime.Now;
        private DateTime LastChatTime = DateTime.Now;
        private DateTime LatestRecord = DateTime.Now;
        private MenuClassify MenuClassify1;
        private solnotra.CustomControl.Record record = null;
        private ShowType ShowType1 = ShowType.ShowShuru;

        /// <summary>
        /// Page size read once from Func.GetWeiDuPagesize when the control is created.
        /// </summary>
        private int OnceNum = Func.GetWeiDuPagesize;
        private int maxshowpage = 5;
        private string fName = "";
        private System.Collections.Generic.List<ChatListItem11> Chatitem = new System.Collections.Generic.List<ChatListItem11>();
        private Dictionary<string, List<MenuQuestion>> Menu = new Dictionary<string, List<MenuQuestion>>();
        private Dictionary<string, MenuStatus> SecondMenuStatus = new Dictionary<string, MenuStatus>();
        private Dictionary<string, string> MenuRelation = new Dictionary<string, string>();
        private List<string> Releatedquestion = new List<string>();
        private Dictionary<string, string> MenuReleatedQuestion = new Dictionary<string, string>();
        private ToolTip tooltip1 = new ToolTip();
        private ToolTip tooltipmain = new ToolTip();

        private ExpressionPackageForm expressionform = null;
        private solnotra.ScreenCapture.FrmCapture m_frmCapture = null;
        private System.Drawing.Image moduleimage = null;

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labeltitle;
        private System.Windows.Forms.PictureBox pictureBoxHistorylInfor;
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
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.PictureBox pictureBoxshuru;
        private System.Windows.Forms.PictureBox pictureBoxbiaoqing;
        private System.Windows.Forms.PictureBox pictureBoxyuyin;
        private System.Windows.Forms.PictureBox pictureBoxzhaopian;
        private System.Windows.Forms.PictureBox pictureBoxpaishe;
        private System.Windows.Forms.PictureBox pictureBoxfenlei;
        private System.Windows.Forms.Panel panelNoMenu;
        private System.Windows.Forms.Label labelnomenu;
        private System.Windows.Forms.PictureBox pictureBoxnomenu;
        private solnotra.CustomControl.ScreenShotControl screenShotControl2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSaveImg;
        private System.Windows.Forms.ToolStripMenuItem 清屏ToolStripMenuItem;
        private System.Windows.Forms.Label labelshuoming;

        /// <summary>
        /// Raised to request chat history; when nothing is subscribed it is null and the history
        /// request is skipped, leaving the list in its Loading state.
        /// </summary>
        public event ClickEventHandler ClickSend;
        /// <summary>
        /// Builds the UI, loads avatar and module images, wires child-control events and queues the
        /// first menu and common-question tasks. It does not start the worker thread or send the
        /// history query; Init and InitFinished do that.
        /// </summary>
        public Chat41(Image RobotImage1, string companyname1, string companyid1, string robotid1, bool isnewconcerd1, string robotname1, Image moduleimage1, bool defaultnimage1, string moduleurl1, string modulename, bool moduleExit, string chatcache)
        {
            this.InitializeComponent();
            ConstructMediaPlayer();
            this.SetUIFont();
            // The Elapsed handler is attached here but the timer is left disabled; AutoReset makes
            // it repeat every 800 ms once started.
            this.timer2 = new System.Timers.Timer();
            this.timer2.Enabled = false;
            this.timer2.Interval = 800;
            this.timer2.Elapsed += new ElapsedEventHandler(this.timer2_Tick);
            this.timer2.AutoReset = true;
            // Double buffering with all painting in WM_PAINT and user painting reduces flicker
            // when the control redraws on resize.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.CurrentShowPage = 0;
            this.robotimage = RobotImage1;
            bool tempisDefault = false;
            // tempisDefault comes back true when Func.GetUserImage falls back to the supplied
            // default avatar resource.
            this.personimage = Func.GetUserImage(Func.PersonInfo.memId, solnotra.Properties.Resources.yong_hu_tou_xiang_xiao, ref tempisDefault);
            if (tempisDefault)
            {
                // Adding the image to a fresh 38x38, 32-bit ImageList and reading it back yields a
                // 38x38 copy of the avatar with alpha kept.
                System.Windows.Forms.ImageList ImgList = new ImageList();
                ImgList.ColorDepth = ColorDepth.Depth32Bit;
                ImgList.ImageSize = new Size(38, 38);
                ImgList.TransparentColor = Color.Transparent;
                if (ImgList.Images.Keys.Contains(Func.PersonInfo.memId))
                {
                     ImgList.Images.RemoveByKey(Func.PersonInfo.memId);
                }
                ImgList.Images.Add(Func.PersonInfo.memId, this.personimage);
                this.personimage = ImgList.Images[Func.PersonInfo.memId];
            }

            this.screenShotControl2.ClickDropUp += new solnotra.CustomControl.ScreenShotControl.ClickEventHandler(OpenScreenShot);

            this.relatedIssues1.ClickQuestionItem += new RelatedIssues.ClickEventHandler(this.HandelSlectQuestion);
            this.relatedIssues2.ClickQuestionItem += new RelatedIssues.ClickEventHandler(this.HandelSlectQuestion);
            
            this.moduleimage = moduleimage1;
            this.labelnomenu.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));

            this.panelNoMenu.Visible = false;
            // Without a module the module button is hidden but still holds the raw image. With a
            // module, the image is scaled to 30x30 through an ImageList, passed through
            // HandleImage with white, and shown.
            if (!moduleExit)
            {
                this.pictureBoxmodule.Visible = false;
                this.pictureBoxmodule.Image = moduleimage1;
            }
            else
            {
                System.Windows.Forms.ImageList imageList = new System.Windows.Forms.ImageList();
                imageList.ImageSize = new Size(30, 30);
                imageList.ColorDepth = ColorDepth.Depth32Bit;
                imageList.Images.Add("0", this.moduleimage);
                Image image = imageList.Images["0"];

                image = HandleImage(image, Color.White);
                this.pictureBoxmodule.Visible = true;
                this.pictureBoxmodule.Image = image;
            }
            this.richTextBox1.Text = chatcache;
            this.companyname = companyname1;
            this.companyid = companyid1;
            this.isnewconcerd = isnewconcerd1;
            this.robotid = robotid1;
            this.robotname = "知识机器人";
            this.m_ModuleUrl = moduleurl1;
            // Starts with the text-input button selected; this index is later used by
            // SetLastSelected in Init.
            this.SelectedIndex = this.panelhistory.Controls.IndexOf(this.pictureBoxshuru);


            this.FirstMenuStatus = MenuStatus.Init;
            this.pictureBoxshuru.Image = solnotra.Properties.Resources.shu_ru_3;
            this._ChatPanel1.ScrollSliderDefaultColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            this._ChatPanel1.ScrollSliderInColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16));
            this._ChatPanel1.ScrollSliderDownColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
            this._ChatPanel1.ShowNickName = true;
            this._ChatPanel1.DianZanImage = solnotra.Properties.Resources.dian_zan;
            this._ChatPanel1.ContextMenuStrip = this.contextMenuStrip1;
            this._ChatPanel1.Items.Clear();
            this._ChatPanel1.EnterFocus = true;
            this._ChatPanel1.ReceiveYuYinImage1 = solnotra.Properties.Resources.dui_fang_yu_yin_1;
            this._ChatPanel1.ReceiveYuYinImage2 = solnotra.Properties.Resources.dui_fang_yu_yin_2;
            this._ChatPanel1.ReceiveYuYinImage3 = solnotra.Properties.Resources.dui_fang_yu_yin_3;
            this._ChatPanel1.SendYuYinImage1 = solnotra.Properties.Resources.wo_fang_yu_yin_1;
            this._ChatPanel1.SendYuYinImage2 = solnotra.Properties.Resources.wo_fang_yu_yin_2;
            this._ChatPanel1.SendYuYinImage3 = solnotra.Properties.Resources.wo_fang_yu_yin_3;
            // A newly followed robot gets a locally built welcome list instead of fetched history,
            // and LatestRecord is set to now.
            if (this.isnewconcerd)
            {
                this.ConstructNewConcerd();
                this.LatestRecord = DateTime.Now;
            }
            this._ChatPanel1.ClickVScroll += new _ChatPanel11.ClickVScrollHandler(this.ClickVScroll11);
            // Set before the worker thread exists; Init starts UpdateChatList later.
            this.ThreadEnabled = true;
            ChatListReleatedIssuesItem item1 = new ChatListReleatedIssuesItem("常用问题");
            this.relatedIssues1.Items.Add(item1);
            ChatListReleatedIssuesItem item2 = new ChatListReleatedIssuesItem("相关问题");
            this.relatedIssues2.Items.Add(item2);


            // Queued in this order so the first-level menu task comes before the common-question
            // task.
            Task Task1 = new Task(TaskType.GetMenuFirst, "");
            Question.Enqueue(Task1);
            Task Task2 = new Task(TaskType.GetCommonlyQuestion, "");
            Question.Enqueue(Task2);

            this.tooltipmain.AutoPopDelay = 10000;
            this.tooltipmain.IsBalloon = false;

            this.tooltipmain.SetToolTip(this.pictureBoxshuru, "文本编辑");
            this.tooltipmain.SetToolTip(this.pictureBoxfenlei, "选择机器人菜单");
            this.tooltipmain.SetToolTip(this.pictureBoxyuyin, "发送语音消息");
            this.tooltipmain.SetToolTip(this.pictureBoxpaishe, "拍照");
            this.tooltipmain.SetToolTip(this.pictureBoxzhaopian, "发送图片");
            this.tooltipmain.SetToolTip(this.pictureBoxHistorylInfor, "查看历史消息记录");


            this.tooltip1.AutoPopDelay = 10000;
            this.tooltip1.IsBalloon = false;
            // "全部应用" and an empty module name both give the generic title; any other name gets the
            // robot suffix, so "销售" shows "销售机器人". The tooltip always uses the raw modulename, so
            // it has no module text when the name is empty.
            if (modulename == "全部应用")
            {
                this.labeltitle.Text = "企业智能机器人";
                MooduleName = "企业智能机器人";
            }
            else if (string.IsNullOrEmpty(modulename))
            {
                this.labeltitle.Text = "企业智能机器人";
                MooduleName = "企业智能机器人";
            }
            else
            {
                this.labeltitle.Text = modulename + "机器人";
                MooduleName = modulename;
            }
            this.tooltip1.SetToolTip(this.pictureBoxmodule, "进入" + modulename);
            this._ChatPanel1.LinkImage = solnotra.Properties.Resources.cha_kan_xiang_qing_jian_tou;
        }

        /// <summary>
        /// Sends the initial history request after construction, for robots that are not newly
        /// followed. Any exception is caught and, when Func.LogErrorWrite is set, logged with a
        /// time prefix instead of being thrown.
        /// </summary>
        public void InitFinished()
        {
            try
            {
                if (!this.isnewconcerd)
                {
                    // Reads the earliest deletion time for this company and robot into
                    // deleteRecordTime before history is requested.
                    solnotra.Tool.XmlHelper4.GetEarliest(Func.Deletetabelname, Func.database, companyid, robotid, out this.deleteRecordTime, false);

                    this._ChatPanel1.ShowLoadingOrMore = _ChatPanel11.ShowLoadingOrMoreType.Loading;
                    // The Loading indicator is shown even when there is no subscriber, in which
                    // case no query is sent and the indicator stays.
                    if(this.ClickSend!=null)
                    {
                        About.ClickMoreItemEventArgs e = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryChatHistory, false);
                        this.QueryFinish = false;
                        e.IsQun = false;
                        e.companyid = this.companyid;
                        e.robotid = this.robotid;
                        // submitcontent "0" goes out with every initial history query built in
                        // this document.
                        e.submitcontent = "0";
                        this.QueryDateTime = DateTime.Now;
                        // The timer is started before the event is raised, so its ticks begin even
                        // if the handler runs synchronously and takes a while.
                        timer2.Start();
                        this.ClickSend(this, e);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Log output only happens when Func.LogErrorWrite is enabled; otherwise the
                // exception is dropped.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   RobotInitFinished:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Reinitializes the pane for a new company, robot or module, reusing the existing
        /// controls. It resets menu and selection state, reloads images and titles, clears both
        /// lists and the task queue, then either seeds a welcome list or requests history, resizes
        /// the panels and queues the menu tasks again.
        /// </summary>
        public void Init(Image RobotImage1, string companyname1, string companyid1, string robotid1, bool isnewconcerd1, string robotname1, Image moduleimage1, bool defaultnimage1, string moduleurl1, string modulename, bool moduleExit, string chatcache)
        {
            // Calls from other threads are re-run synchronously on the UI thread with the same
            // arguments, so everything after this check runs on the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => this.Init(RobotImage1, companyname1, companyid1, robotid1, isnewconcerd1, robotname1, moduleimage1, defaultnimage1, moduleurl1, modulename, moduleExit, chatcache)));
                return;
            }
            this._ChatPanel1.EnterFocus = true;
            this.moduleimage = moduleimage1;
            this.FirstMenuStatus = MenuStatus.Init;
            this.ShowType1 = ShowType.ShowShuru;
            this.ShowPanel();
            this.CurrentShowPage = 0;
            this.CurrentShowMsgid = "";
            this.companyid = companyid1;
            this.robotid = robotid1;

            // The worker thread is created only on the first Init; later calls keep the running
            // thread.
            if (this.newThread == null)
            {
                this.newThread = new System.Threading.Thread(new ThreadStart(this.UpdateChatList));
                this.newThread.Start();
            }
            bool flag = false;
            // Same avatar handling as the constructor: a default avatar is rescaled to 38x38
            // through an ImageList.
            this.personimage = Func.GetUserImage(Func.PersonInfo.memId, solnotra.Properties.Resources.yong_hu_tou_xiang_xiao, ref flag);
            if (flag)
            {
                System.Windows.Forms.ImageList ImgList = new ImageList();
                ImgList.ColorDepth = ColorDepth.Depth32Bit;
                ImgList.ImageSize = new Size(38, 38);
                ImgList.TransparentColor = Color.Transparent;
                if (ImgList.Images.Keys.Contains(Func.PersonInfo.memId))
                {
                    ImgList.Images.RemoveByKey(Func.PersonInfo.memId);
                }
                ImgList.Images.Add(Func.PersonInfo.memId, this.personimage);
                this.personimage = ImgList.Images[Func.PersonInfo.memId];
            }
        
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler((a, e) =>
                {
                    this._ChatPanel1.Init();
                }));
            }
            else
            {
                this._ChatPanel1.Init();
            }
            // The previous selection is passed to SetLastSelected before SelectedIndex is reset to
            // the input box, so the order of these two lines matters.
            this.SetLastSelected(this.SelectedIndex);
            this.SelectedIndex = this.panelhistory.Controls.IndexOf(this.pictureBoxshuru);
            this.pictureBoxshuru.Image = solnotra.Properties.Resources.shu_ru_3;
            // Set to the raw image first; the moduleExit branch below may hide the button or
            // replace the image with a scaled one.
            this.pictureBoxmodule.Image = moduleimage;
            this.defaultnimage = defaultnimage1;
            this.companyname = companyname1;
            this.robotname = "知识机器人";
            this.m_ModuleUrl = moduleurl1;
            if (!moduleExit)
            {
                this.pictureBoxmodule.Visible = false;
            }
            else
            {
                // When defaultnimage1 is set, the image is shown without scaling or HandleImage.
                // Visible is set to true in both branches.
                if (!defaultnimage1)
                {
                    System.Windows.Forms.ImageList imageList = new System.Windows.Forms.ImageList();
                    imageList.ImageSize = new Size(30, 30);
                    imageList.ColorDepth = ColorDepth.Depth32Bit;
                    imageList.Images.Add("0", this.moduleimage);
                    Image image = imageList.Images["0"];

                    image = HandleImage(image, Color.White);
                    this.pictureBoxmodule.Visible = true;
                    this.pictureBoxmodule.Image = image;
                }
                else
                {
                    this.pictureBoxmodule.Visible = true;
                    this.pictureBoxmodule.Image = moduleimage1;
                }
            }
            // Removes any menu classification control left from the previous robot, if it is still
            // attached.
            if (this.MenuClassify1 != null)
            {
                if (this.Controls.Contains(this.MenuClassify1))
                {
                    this.Controls.Remove(this.MenuClassify1);
                }
            }
            this.isnewconcerd = isnewconcerd1;
            this.robotimage = RobotImage1;

            // Pending tasks and both related-question lists are emptied, and each list gets its
            // header item back, before the new robot's tasks are queued.
            this.Question.Clear();
            this.relatedIssues1.Items.Clear();
            this.relatedIssues2.Items.Clear(); 
            ChatListReleatedIssuesItem item1 = new ChatListReleatedIssuesItem("常用问题");
            this.relatedIssues1.Items.Add(item1);
            ChatListReleatedIssuesItem item2 = new ChatListReleatedIssuesItem("相关问题");
            this.relatedIssues2.Items.Add(item2);
            // Refreshes deleteRecordTime for the new companyid and robotid, which were assigned
            // earlier in this method.
            solnotra.Tool.XmlHelper4.GetEarliest(Func.Deletetabelname, Func.database, companyid, robotid, out this.deleteRecordTime, false);
            // Clears the local item cache along with the on-screen list.
            this.Chatitem.Clear();
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler((a, e) =>
                {
                    this._ChatPanel1.Items.Clear();

                    // The input box is restored from chatcache, which holds the draft text passed
                    // in by the caller.
                    this.richTextBox1.Text = chatcache;

                    if (modulename == "全部应用")
                    {
                        this.labeltitle.Text = "企业智能机器人";
                        MooduleName = "企业智能机器人";
                    }
                    else
                    {
                        this.labeltitle.Text = modulename + "机器人";
                        MooduleName = modulename;
                    }
                    this.richTextBox1.Text = chatcache;
                    this.tooltip1.RemoveAll();
                    this.tooltip1.SetToolTip(this.pictureBoxmodule, "进入"+modulename);

                    if (this.isnewconcerd)
                    {
                        this._ChatPanel1.ShowNickName = true;
                        this.ConstructNewConcerd();
                        this.LatestRecord = DateTime.Now;
                    }
                    else
                    {
                            this._ChatPanel1.ShowLoadingOrMore = _ChatPanel11.ShowLoadingOrMoreType.Loading;
                            if (this.ClickSend != null)
                            {
                                About.ClickMoreItemEventArgs e1 = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryChatHistory, false);
                                this.QueryFinish = false;
                                e1.IsQun = false;
                                e1.companyid = this.companyid;
                                e1.robotid = this.robotid;
                                e1.submitcontent = "0";
                                this.QueryDateTime = DateTime.Now;
                                timer2.Start();
                                this.ClickSend(this, e1);
                            }
                        
                    }
                    // Height left for the list is Height minus 180 (36+36+72+36). For a 600x800
                    // control the chat list is 776x420 at (0,36), and the related-issues list is
                    // 223 wide at x=777.
                    int tempheight = this.Height - 36 - 36 - 72 -36;
                    this._ChatPanel1.Size = new System.Drawing.Size(this.Width - 223 - 1, tempheight);
                    this._ChatPanel1.Location = new System.Drawing.Point(0, 36);

                    this.relatedIssues1.Size = new System.Drawing.Size(223, tempheight);
                    this.relatedIssues1.Location = new System.Drawing.Point(this._ChatPanel1.Width + 1, 36);

                    Task Task11 = new Task(TaskType.GetMenuFirst, "");
                    Question.Enqueue(Task11);
                    Task Task12 = new Task(TaskType.GetCommonlyQuestion, "");
                    Question.Enqueue(Task12);

                }));
            }
            else
            {
                // Refresh repaints the emptied list at once, before the new items arrive.
                this._ChatPanel1.Items.Clear();
                _ChatPanel1.Refresh();

                this.richTextBox1.Text = chatcache;

                if (modulename == "全部应用")
                {
                    this.labeltitle.Text = "企业智能机器人";
                    MooduleName = "企业智能机器人";
                }
                else if (string.IsNullOrEmpty(modulename))
                {
                    this.labeltitle.Text = "企业智能机器人";
                    MooduleName = "企业智能机器人";
                    
                }
                else
                {
                    this.labeltitle.Text = modulename + "机器人";
                    MooduleName = modulename;
                }
                this.richTextBox1.Text = chatcache;

                this.tooltip1.RemoveAll();
                this.tooltip1.SetToolTip(this.pictureBoxmodule, "进入" + modulename);
                if (this.isnewconcerd)
                {
                    this._ChatPanel1.ShowNickName = true;

                    this.ConstructNewConcerd();
                    this.LatestRecord = DateTime.Now;
                }
                else
                {
                    this._ChatPanel1.ShowLoadingOrMore = _ChatPanel11.ShowLoadingOrMoreType.Loading;
                    if (this.ClickSend != null)
                    {
                        About.ClickMoreItemEventArgs e1 = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryChatHistory, false);
                        this.QueryFinish = false;
                        e1.IsQun = false;
                        e1.companyid = this.companyid;
                        e1.robotid = this.robotid;
                        e1.submitcontent = "0";
                        this.QueryDateTime = DateTime.Now;
                        timer2.Start();
                        this.ClickSend(this, e1);
                    }
                }
                // Same sizing as above: the chat list takes Width-224 and the related-issues list
                // sits 1 px to its right with a fixed width of 223.
                int tempheight = this.Height - 36 - 36 - 72 - 36;
                this._ChatPanel1.Size = new System.Drawing.Size(this.Width - 223 - 1, tempheight);
                this._ChatPanel1.Location = new System.Drawing.Point(0, 36);

                this.relatedIssues1.Size = new System.Drawing.Size(223, tempheight);
                this.relatedIssues1.Location = new System.Drawing.Point(this._ChatPanel1.Width + 1, 36);

                // Queued again after the earlier Question.Clear, in the same menu-first order as
                // the constructor.
                Task Task1 = new Task(TaskType.GetMenuFirst, "");
                Question.Enqueue(Task1);
                Task Task2 = new Task(TaskType.GetCommonlyQuestion, "");
                Question.Enqueue(Task2);

            }
        }

        /// <summary>
        /// Creates the Windows Media Player ActiveX control hidden and adds it to Controls. Any
        /// failure is ignored, so the pane still loads when the player cannot be created.
        /// </summary>
        private void ConstructMediaPlayer()
        {
            try
            {
                // BeginInit and EndInit bracket the Controls.Add, so the ActiveX control is
                // created only after it has a parent.
                this.axWindowsMediaPlayer1 = new AxWMPLib.AxWindowsMediaPlayer();
                ((System.ComponentModel.ISupportInitialize)this.axWindowsMediaPlayer1).BeginInit();

                this.axWindowsMediaPlayer1.Visible = false;
                this.Controls.Add(this.axWindowsMediaPlayer1);
                ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).EndInit();
                this.axWindowsMediaPlayer1.Enabled = true;
                this.axWindowsMediaPlayer1.Location = new System.Drawing.Point(210, 6);
                this.axWindowsMediaPlayer1.Name = "axWindowsMediaPlayer1";
                this.axWindowsMediaPlayer1.Size = new System.Drawing.Size(75, 23);
                this.axWindowsMediaPlayer1.TabIndex = 13;
                this.axWindowsMediaPlayer1.Visible = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies the fonts from code after InitializeComponent.
        /// </summary>
        private void SetUIFont()
        {
            // Turning off auto-scaling together with pixel-unit fonts keeps text at the same pixel
            // size whatever the system DPI.
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.labeltitle.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.richTextBox1.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.labelnomenu.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.labelshuoming.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.labelshuoming.ForeColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("99", 16), System.Convert.ToInt32("99", 16), System.Convert.ToInt32("99", 16));
        }

        /// <summary>
        /// Replaces the list with a locally built start screen for a newly followed robot: a
        /// loading row, a "show more" row, a timestamp system row, then a robot text message
        /// greeting companyname.
        /// </summary>
        private void ConstructNewConcerd()
        {
            this._ChatPanel1.Items.Clear();
            // The loading and show-more rows are placed before the welcome messages; the last line
            // of this method sets ShowLoadingOrMore to None, so neither indicator is active.
            ChatListItem11 item1 = new ChatListItem11(ChatListItem11.MessageType.Loading, "", null, "", "", "", 1);
            this._ChatPanel1.Items.Add(item1);
            item1 = new ChatListItem11(ChatListItem11.MessageType.ShowMore, "查看更多消息", solnotra.Properties.Resources.cha_kan_geng_duo_xiao_xi, "", "", "", 1);
            this._ChatPanel1.Items.Add(item1);
            string ct = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // The timestamp text ct is also passed as the robot message's time, so both rows carry
            // the same moment in yyyy-MM-dd HH:mm:ss form.
            item1 = new ChatListItem11(ChatListItem11.MessageType.System, ct, null, "", "", "", 1);
            this._ChatPanel1.Items.Add(item1);
            string jsonstr = "欢迎关注"+this.companyname;
            item1 = new ChatListItem11(ChatListItem11.MessageType.Text, jsonstr, this.robotimage, this.robotid, this.robotname, ct, 1);
            this._ChatPanel1.Items.Add(item1);
            // No history is fetched for a new follow, so the panel is told to show neither loading
            // nor "more".
            this._ChatPanel1.ShowLoadingOrMore = _ChatPanel11.ShowLoadingOrMoreType.None;
        }
        
    }
}
