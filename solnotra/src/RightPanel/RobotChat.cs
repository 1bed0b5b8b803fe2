/*
 * Implements a chat panel control in which the user talks to a company's knowledge robot. The
 * constructor sets up images, controls and event handlers and restores the cached input text. It
 * then starts two asynchronous queries, one for the first-level menu and one for the common
 * questions, and both report back through CallBackUpdateUI. HandleClickMenu handles menu click
 * arguments: a first-level click resizes the menu strip and queries that menu's second-level items
 * if they are not loaded yet. A second-level click posts the mapped question into the chat, stores
 * it in the local XML database, sends it to the server and raises ClickSend. Dictionaries keyed by
 * first-level menu name carry load state, parent ids and fetched questions between these steps.
 */
using static solnotra.About;
using solnotra;
using _ChatPanel.RelatedIssues;
using solnotra.CustomControl;
using solnotra.Tool;
using mibeDex;
using ESBasic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using OMCS.Packets;
using OMCS.Passive;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace solnotra.RightPanel
{
    public partial class RobotChat : UserControl
    {
        #region Field
        private int ReleatedIssueWidth = 225;//相关问题宽度
        /// <summary>
        /// Page size, read once at construction from Func.GetWeiDuPagesize.
        /// </summary>
        private int OnceNum = Func.GetWeiDuPagesize;
        private int maxshowpage = 5;
        /// <summary>
        /// Reply shown, stored and sent for the robot when a clicked second-level menu item has no
        /// usable question id.
        /// </summary>
        private string DefaultAnswer = "sorry我暂时不知道怎么回答您,不过随着您的使用我会越来越聪明的哦";
        public event ClickEventHandler ClickSend;//点击了发送按钮
        /// <summary>
        /// The constructor sets this to the position of pictureBoxshuru inside
        /// panelhistory.Controls, so it is a child-control index.
        /// </summary>
        private int SelectedIndex;//导航栏中当前显示的图标的索引
        private string CurrentShowMsgid = ""; 
        private string deleteRecordTime = "";
        private string MooduleName = "";//所属模块名称
        private string companyname = "";//公司名称
        private string robotname;//知识机器人
        private string m_ModuleUrl = "";//模块链接
        private int classfiy = 1;

        private string fName = "";
        private DateTime QueryDateTime = DateTime.Now;
        private DateTime LastChatTime = DateTime.Now;
        /// <summary>
        /// Time of the last timestamp separator in the chat. A new separator is added only when at
        /// least 60 seconds have passed since then: with a separator at 10:00:00, a message at
        /// 10:00:59 gets none and one at 10:01:00 gets one.
        /// </summary>
        private DateTime LatestRecord = DateTime.Now;
        private bool isnewconcerd;
        private bool QueryFinish = false;
        /// <summary>
        /// Gray with each channel parsed from hex 99, which is 153.
        /// </summary>
        private Color ColorDateTime = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
        private Font FontDateTime = new System.Drawing.Font("微软雅黑", 9);//时间字体样式
        private List<_ChatPanel.Chatpanel11.ChatListItem11> Chatitem = new List<_ChatPanel.Chatpanel11.ChatListItem11>();//聊天框显示的信息列表
        private List<string> Releatedquestion = new List<string>();//显示的关联问题
        
        private ShowType ShowType1 = ShowType.ShowShuru;//被加载完成的显示项，默认显示输入栏
        /// <summary>
        /// Keyed by first-level menu name. A click on a first menu that is not yet loaded clears
        /// its list or adds a null entry, and second-level clicks look up their question here.
        /// </summary>
        private Dictionary<string, List<MenuQuestion>> Menu = new Dictionary<string, List<MenuQuestion>>();//菜单下的问题列表
        /// <summary>
        /// Init or GetFailed makes a first-level click query again, NoResult shows the empty state,
        /// and Normal shows the 108-pixel menu.
        /// </summary>
        private Dictionary<string, MenuStatus> SecondMenuStatus = new Dictionary<string, MenuStatus>();//该二级菜单是否已经加载
        /// <summary>
        /// The id stored here is passed as the parent id of the GetMenuSecond query.
        /// </summary>
        private Dictionary<string, string> MenuRelation = new Dictionary<string, string>();//一级菜单与softmenu_id的对应关系
        private Dictionary<string, string> MenuReleatedQuestion = new Dictionary<string, string>();//一级菜单与相关问题的对应关系
        /// <summary>
        /// Passed as the first argument to ShowMenuStatus, together with the second-level state.
        /// </summary>
        private MenuStatus FirstMenuStatus = MenuStatus.Init;//一级菜单是否加载
        private System.Windows.Forms.ToolTip tooltip1 = new System.Windows.Forms.ToolTip();//图标鼠标放上去的提示
        private System.Windows.Forms.ToolTip tooltipmain = new System.Windows.Forms.ToolTip();
        private Image robotimage;//公司默认机器人图片
        private Image moduleimage;//当前模块的图标
        private Image personimage;//自己头像
        private bool defaultnimage;//该公司是否设置了机器人头像

        private _CustomChatPanel.MenuClassify MenuClassify1;
        private solnotra.CustomControl.Record record;
        /// <summary>
        /// Created in the constructor with an 800 ms auto-reset interval but left disabled.
        /// </summary>
        private System.Timers.Timer timer2;
        private AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer1;
        private ExpressionPackageForm expressionform;
        private solnotra.ScreenCapture.FrmCapture m_frmCapture;
        private System.Windows.Forms.Label labeltitle;
        private System.Windows.Forms.PictureBox pictureBoxHistorylInfor;
        private System.Windows.Forms.PictureBox pictureBoxsend;
        private _CustomChatPanel._ChatPanel11 _ChatPanel1;
        private System.Windows.Forms.PictureBox pictureBoxshu;
        private System.Windows.Forms.PictureBox pictureBoxheng;
        private System.Windows.Forms.Panel panelhistory;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Panel panelinput;
        private System.Windows.Forms.PictureBox pictureBoxhengyou;
        private System.Windows.Forms.PictureBox pictureBoxmodule;
        private System.Windows.Forms.PictureBox pictureBoxhengshang;
        private _ChatPanel.RelatedIssues.RelatedIssues relatedIssues1;
        private _ChatPanel.RelatedIssues.RelatedIssues relatedIssues2;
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
        #endregion
        #region Event
        /// <summary>
        /// 处理菜单点击
        /// </summary>
        private void HandleClickMenu(object sender, _CustomChatPanel.MenuClassify.MenuClickArgs Args)
        {
            try
            {
                #region
                // First-level click: only menu names already present in SecondMenuStatus are
                // handled; any other name does nothing.
                if (Args.type == _CustomChatPanel.MenuClassify.MenuType.ClickFirst)
                {
                    if (SecondMenuStatus.ContainsKey(Args.FirstMenuName))
                    {
                        if (SecondMenuStatus[Args.FirstMenuName] == MenuStatus.Normal)
                        {
                            // A loaded second-level menu gets the tall 108-pixel strip. The Y
                            // position is computed after the size so that the strip's bottom edge
                            // sits at this.Height.
                            MenuClassify1.Size = new Size(this._ChatPanel1.Width, 108);
                            MenuClassify1.Location = new System.Drawing.Point(0, this.Height - MenuClassify1.Height);

                            panelNoMenu.Visible = false;
                            string menustr = MenuReleatedQuestion[Args.FirstMenuName];
                        }
                        else if (SecondMenuStatus[Args.FirstMenuName] == MenuStatus.NoResult)
                        {
                            // No second-level items: the strip collapses to 40 pixels and the
                            // no-result state is shown.
                            MenuClassify1.Size = new Size(this._ChatPanel1.Width, 40);
                            MenuClassify1.Location = new System.Drawing.Point(0, this.Height - MenuClassify1.Height);

                            ShowMenuStatus(FirstMenuStatus, MenuStatus.NoResult);
                            string menustr = MenuReleatedQuestion[Args.FirstMenuName];
                        }
                        else if (SecondMenuStatus[Args.FirstMenuName] == MenuStatus.Init || SecondMenuStatus[Args.FirstMenuName] == MenuStatus.GetFailed)
                        {
                            // Not loaded yet, or the last load failed: collapse to 40 pixels, show
                            // the loading state and fetch again.
                            MenuClassify1.Size = new Size(this._ChatPanel1.Width, 40);
                            MenuClassify1.Location = new System.Drawing.Point(0, this.Height - MenuClassify1.Height);

                            // The indexer throws KeyNotFoundException if the name has no parent
                            // id, and that exception ends in the catch below.
                            string firstparentid = MenuRelation[Args.FirstMenuName];
                            ShowMenuStatus(FirstMenuStatus, MenuStatus.Init);
                            // The query runs on a thread-pool thread through the delegate's
                            // BeginInvoke. When it finishes, CallBackUpdateUI receives the same
                            // task as AsyncState.
                            Task t4 = new Task(TaskType.GetMenuSecond, Args.FirstMenuName, firstparentid);
                            QueryHandler handler = new QueryHandler(Query.QueryResult);
                            handler.BeginInvoke(t4, new AsyncCallback(CallBackUpdateUI), t4);

                            string menustr = MenuReleatedQuestion[Args.FirstMenuName];
                            // Any cached questions for this menu are emptied, so the earlier
                            // second-level items are not looked up while the new query is
                            // outstanding.
                            if (Menu.ContainsKey(Args.FirstMenuName) && Menu[Args.FirstMenuName] != null)
                            {
                                Menu[Args.FirstMenuName].Clear();
                            }
                            else
                            {
                                Menu.Add(Args.FirstMenuName, null);
                            }
                        }
                    }
                    #endregion
                }
                else if (Args.type == _CustomChatPanel.MenuClassify.MenuType.ClickSecond)
                {
                    #region 第二个菜单按钮
                    // Second-level click: find the question bound to the clicked item within its
                    // first-level menu.
                    string firstname = Args.FirstMenuName;
                    string secondname = Args.SecondMenuName;
                    string SendQuestionName = "";
                    string questionid = ""; ;
                    if (!string.IsNullOrEmpty(firstname))
                    {
                        // FirstOrDefault yields a default KeyValuePair when no key matches, and
                        // its Value is null, so a missing menu skips the search.
                        List<MenuQuestion> secondquestionlist = Menu.Where((item1) => { return item1.Key == firstname; }).FirstOrDefault().Value;
                        // The list is searched only if its first entry carries at least one
                        // question id.
                        if (secondquestionlist != null && secondquestionlist.Count > 0 && secondquestionlist[0].QuestionID.Count > 0)
                        {
                            for (int i = 0; i < secondquestionlist.Count; i++)
                            {
                                // Entries are matched by display name. The first match with a
                                // non-blank id starts a GetQuestionID query and ends the loop. A
                                // blank id clears questionid and the search goes on, so the name
                                // of the last blank match stays in SendQuestionName.
                                if (secondquestionlist[i].menuname == secondname)
                                {
                                    SendQuestionName = secondquestionlist[i].questionname;
                                    questionid = secondquestionlist[i].QuestionID[0];
                                    if (!string.IsNullOrEmpty(secondquestionlist[i].QuestionID[0]) && !string.IsNullOrEmpty(secondquestionlist[i].QuestionID[0].Trim()))
                                    {
                                        Task t5 = new Task(TaskType.GetQuestionID, secondquestionlist[i].QuestionID[0], secondquestionlist[i].questionname);
                                        QueryHandler handler1 = new QueryHandler(Query.QueryResult);
                                        handler1.BeginInvoke(t5, new AsyncCallback(CallBackUpdateUI), t5);
                                        break;
                                    }
                                    else
                                    {
                                        questionid = "";
                                    }
                                }
                            }
                        }
                    }

                    // A question text was found, so it is echoed as the user's message whether or
                    // not an id was found.
                    if (!string.IsNullOrEmpty(SendQuestionName) && !string.IsNullOrEmpty(SendQuestionName.Trim()))
                    {
                        // One timestamp string is shared by the separator, the chat item, the
                        // company list node and the ClickSend event for the question.
                        string nowdatetime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        if (DateTime.Now.Subtract(LatestRecord).TotalSeconds >= 60)
                        {
                            _ChatPanel.Chatpanel11.ChatListItem11 item = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.time, nowdatetime);
                            this._ChatPanel1.Items.Add(item);
                            LatestRecord = DateTime.Now;
                        }
                        // Direction flag 1 marks the user's own message, matching the stored
                        // record and the server payload below.
                        _ChatPanel.Chatpanel11.ChatListItem11 item1 = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.MineMsg, SendQuestionName, personimage, Func.PersonInfo.memId,
                                                     robotname, nowdatetime, 1);
                        List<string> linklist1 = new List<string>();
                        item1.Nickname = "";
                        this._ChatPanel1.RealVScrollPos = "1";
                        this._ChatPanel1.Items.Add(item1);

                        // Newlines are stripped only for the one-line summary written to the
                        // company list node. The chat item, the stored record and the server
                        // message keep the original text.
                        string sendcontent = SendQuestionName;
                        if (!string.IsNullOrEmpty(SendQuestionName))
                        {
                            sendcontent = SendQuestionName.Replace("\n", "");
                        }

                        XmlHelper4.UpdateCommlyCompanyNode(Func.database, Func.MyConcerdCompanyTabelName, companyid, labeltitle.Text + ":" + sendcontent, nowdatetime);

                        // The stored record is stamped with millisecond precision.
                        string ThunderInsertTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        XmlHelper4.RobotChatRecord record4 = new XmlHelper4.RobotChatRecord(companyid, robotid, SendQuestionName, ThunderInsertTime, 1, "", "");
                        XmlHelper4.AddNewRecordToRobot(Func.robottabelname, record4, Func.database);
                        if (!string.IsNullOrEmpty(companyid))
                        {
                            // Milliseconds since 1970-01-01 08:00 local time, which equals Unix
                            // epoch milliseconds when the local zone is UTC+8. Convert.ToInt32
                            // throws for a non-numeric companyid, and the catch then skips the
                            // rest of the handler, including ClickSend.
                            DateTime stratTime = new DateTime(1970, 1, 1, 8, 0, 0);
                            long w = Convert.ToInt64((DateTime.Now - stratTime).TotalMilliseconds);

                            string sendstr = Newtonsoft.Json.JsonConvert.SerializeObject(new RobotMessageSend(SendQuestionName, Convert.ToInt32(companyid), robotid, w, 1, companyname,
                                                Func.PersonInfo.token, MooduleName));

                            byte[] BS = System.Text.Encoding.UTF8.GetBytes(sendstr);
                            byte[] B_Data = System.Text.Encoding.UTF8.GetBytes("sendRobotMsg");
                            // The JSON payload goes as UTF-8 bytes to MessageApp.notifyComMsg,
                            // with the command name sendRobotMsg passed as separate data.
                            bool RequestResult1 = Service.Request(11, "MessageApp.notifyComMsg", B_Data, Func.PersonInfo.token, BS);
                        }
                        // ClickSend carries the title-prefixed text, the company, the robot and
                        // the time of the message.
                        if (ClickSend != null)
                        {
                            ClickSend(null, new ClickMoreItemEventArgs(ClickMoreType.sendchat, labeltitle.Text + ":" + SendQuestionName, companyid, nowdatetime, companyname, robotid, robotname));
                        }

                        // No usable question id means no server query was started. The robot's
                        // default answer is therefore produced locally and goes through the same
                        // display, storage, list-update, event and send steps, with direction 0.
                        if (string.IsNullOrEmpty(questionid))
                        {
                            nowdatetime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            _ChatPanel.Chatpanel11.ChatListItem11 item2 = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.YouMsg, DefaultAnswer, robotimage, robotid,
                                                      robotname, nowdatetime, 1);
                            item2.Nickname = robotname;
                            this._ChatPanel1.RealVScrollPos = "1";
                            this._ChatPanel1.Items.Add(item2);

                            XmlHelper4.UpdateCommlyCompanyNode(Func.database, Func.MyConcerdCompanyTabelName, companyid, labeltitle.Text + ":" + DefaultAnswer, nowdatetime);
                            // Adding two milliseconds to the current time keeps this record's
                            // timestamp strictly after the question's.
                            ThunderInsertTime = DateTime.Now.AddMilliseconds(2).ToString("yyyy-MM-dd HH:mm:ss.fff");

                            XmlHelper4.RobotChatRecord record5 = new XmlHelper4.RobotChatRecord(companyid, robotid, DefaultAnswer, ThunderInsertTime, 0, "", "");
                            XmlHelper4.AddNewRecordToRobot(Func.robottabelname, record5, Func.database);
                            if (ClickSend != null)
                            {
                                ClickSend(null, new ClickMoreItemEventArgs(ClickMoreType.sendchat, labeltitle.Text + ":" + DefaultAnswer, companyid, nowdatetime, companyname, robotid, robotname));
                            }
                            // Unlike the question, the answer is sent only when robotid is also
                            // non-empty.
                            if (!string.IsNullOrEmpty(companyid) && !string.IsNullOrEmpty(robotid))
                            {
                                DateTime stratTime = new DateTime(1970, 1, 1, 8, 0, 0);
                                long w = Convert.ToInt64((DateTime.Now - stratTime).TotalMilliseconds);

                                string sendstr = Newtonsoft.Json.JsonConvert.SerializeObject(new RobotMessageSend(DefaultAnswer, Convert.ToInt32(companyid), robotid, w, 0, companyname,
                                                    Func.PersonInfo.token, MooduleName));
                                byte[] BS = System.Text.Encoding.UTF8.GetBytes(sendstr);
                                byte[] B_Data = System.Text.Encoding.UTF8.GetBytes("sendRobotMsg");
                                bool RequestResult = Service.Request(11, "MessageApp.notifyComMsg", B_Data, Func.PersonInfo.token, BS);
                            }
                        }
                    }
                    else
                    {
                        // No question text is mapped to the clicked item, so the host is asked
                        // through ClickSend with ShowTiShiContent to show a notice that the
                        // administrator has not set up answers.
                        if (ClickSend != null)
                        {
                            ClickMoreItemEventArgs Arg = new ClickMoreItemEventArgs(ClickMoreType.ShowTiShiContent, false);
                            Arg.submitcontent = "管理员尚未设置问答";
                            ClickSend(this, Arg);
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Any exception from either branch is swallowed here and written to the log only
                // when Func.LogErrorWrite is on.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   pictureBoxguanzhu_MouseClick:" + ex.Message);
                }
            }
        }
        #endregion

        /// <param name="RobotImage1">机器人头像图片</param>
        /// <param name="companyname1">公司的名称</param>
        /// <param name="companyid1">该公司的id</param>
        /// <param name="robotid1">公司的非默认机器人,默认值为""</param>
        /// <param name="isnewconcerd1">公司是否是首次关注,默认值为false</param>
        public RobotChat(Image RobotImage1, string companyname1, string companyid1, string robotid1, bool isnewconcerd1, string robotname1, Image moduleimage1, bool defaultnimage1, string moduleurl1, string modulename, bool moduleExit, string chatcache
            , int classfiy1)
        {
            // The designer controls must exist before the rest of the constructor touches them.
            InitializeComponent();
            ConstructMediaPlayer();
            SetUIFont();
            // A System.Timers.Timer without a SynchronizingObject raises Elapsed on a thread-pool
            // thread, here every 800 ms once enabled.
            timer2 = new System.Timers.Timer();
            timer2.Enabled = false;
            timer2.Interval = 800;
            timer2.Elapsed += new ElapsedEventHandler(timer2_Tick);
            timer2.AutoReset = true;
            
            // ResizeRedraw repaints the whole control whenever it is resized.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);//双缓冲
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);//禁止擦除背景.
            this.SetStyle(ControlStyles.UserPaint, true);//自行处理绘制   
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            CurrentShowPage = 0;
            robotimage = RobotImage1;

            bool defaultimage1 = false;
            // When GetUserImage reports the default image through the ref flag, that image is
            // passed through a 38x38, 32-bit ImageList, which returns a copy at that size.
            personimage = Func.GetUserImage(Func.PersonInfo.memId, Properties.Resources.yong_hu_tou_xiang_xiao, ref defaultimage1);
            if (defaultimage1)
            {
                ImageList imagelist2 = new ImageList();
                imagelist2.ColorDepth = ColorDepth.Depth32Bit;
                imagelist2.ImageSize = new System.Drawing.Size(38, 38);
                imagelist2.TransparentColor = System.Drawing.Color.Transparent;
                if (imagelist2.Images.Keys.Contains(Func.PersonInfo.memId))
                {
                    imagelist2.Images.RemoveByKey(Func.PersonInfo.memId);
                }
                imagelist2.Images.Add(Func.PersonInfo.memId, personimage);
                personimage = imagelist2.Images[Func.PersonInfo.memId];
            }

            // Both related-question lists share the same selection handler.
            this.screenShotControl2.ClickDropUp += new solnotra.CustomControl.ScreenShotControl.ClickEventHandler(OpenScreenShot);
            this.relatedIssues1.ClickQuestionItem += new _ChatPanel.RelatedIssues.RelatedIssues.ClickEventHandler(HandelSlectQuestion);
            this.relatedIssues2.ClickQuestionItem += new _ChatPanel.RelatedIssues.RelatedIssues.ClickEventHandler(HandelSlectQuestion);

            moduleimage = moduleimage1;
            labelnomenu.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
            panelNoMenu.Visible = false;

            // Without a module, the icon box is hidden but still holds the raw image. With one,
            // the image is scaled to 30x30 and passed to HandleImage with white.
            if (!moduleExit)
            {
                pictureBoxmodule.Visible = false;
                pictureBoxmodule.Image = moduleimage1;
            }
            else
            {
                ImageList imagelist1 = new ImageList();
                imagelist1.ImageSize = new System.Drawing.Size(30, 30);
                imagelist1.ColorDepth = ColorDepth.Depth32Bit;
                imagelist1.Images.Add("0", moduleimage);
                Image m = imagelist1.Images["0"];
                m = HandleImage(m, Color.White);
                pictureBoxmodule.Visible = true;
                pictureBoxmodule.Image = m;
            }

            // Restores the text that was left in the input box, taken from chatcache.
            this.richTextBox1.Text = chatcache;
            companyname = companyname1;
            companyid = companyid1;
            isnewconcerd = isnewconcerd1;
            robotid = robotid1;
            robotname = "知识机器人";
            m_ModuleUrl = moduleurl1;
            classfiy = classfiy1;
            this.SelectedIndex = this.panelhistory.Controls.IndexOf(this.pictureBoxshuru);
            this.FirstMenuStatus = MenuStatus.Init;
            this.pictureBoxshuru.Image = Properties.Resources.shu_ru_3;

            this._ChatPanel1.ScrollSliderDefaultColor = System.Drawing.Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            this._ChatPanel1.ScrollSliderInColor = System.Drawing.Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16));
            this._ChatPanel1.ScrollSliderDownColor = System.Drawing.Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
            this._ChatPanel1.ShowNickName = true;
            this._ChatPanel1.DianZanImage = Properties.Resources.dian_zan;
            this._ChatPanel1.ContextMenuStrip = this.contextMenuStrip1;
            this._ChatPanel1.Items.Clear();
            this._ChatPanel1.EnterFocus = true;

            this._ChatPanel1.ReceiveYuYinImage1 = Properties.Resources.dui_fang_yu_yin_1;
            this._ChatPanel1.ReceiveYuYinImage2 = Properties.Resources.dui_fang_yu_yin_2;
            this._ChatPanel1.ReceiveYuYinImage3 = Properties.Resources.dui_fang_yu_yin_3;
            this._ChatPanel1.SendYuYinImage1 = Properties.Resources.wo_fang_yu_yin_1;
            this._ChatPanel1.SendYuYinImage2 = Properties.Resources.wo_fang_yu_yin_2;
            this._ChatPanel1.SendYuYinImage3 = Properties.Resources.wo_fang_yu_yin_3;

            // For a first-time follow, ConstructNewConcerd runs and LatestRecord is reset, so a
            // message within the next 60 seconds adds no timestamp separator.
            if (isnewconcerd)
            {
                ConstructNewConcerd();
                LatestRecord = DateTime.Now;
            }

            this._ChatPanel1.ClickVScroll += new _CustomChatPanel._ChatPanel11.ClickVScrollHandler(ClickVScroll11);

            // Each related-issues list starts with a header item: common questions in the first,
            // related questions in the second.
            _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem releatedmenu = new ChatListReleatedIssuesItem("常用问题");
            this.relatedIssues1.Items.Add(releatedmenu);
            _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem releatedissues = new ChatListReleatedIssuesItem("相关问题");
            this.relatedIssues2.Items.Add(releatedissues);

            // Two independent asynchronous queries load the first-level menu and the common
            // questions. They may finish in either order, and each reports through
            // CallBackUpdateUI.
            Task t = new Task(TaskType.GetMenuFirst, "");
            QueryHandler handler = new QueryHandler(Query.QueryResult);
            handler.BeginInvoke(t, new AsyncCallback(CallBackUpdateUI), t);

            Task t2 = new Task(TaskType.GetCommonlyQuestion, "");
            QueryHandler handler2 = new QueryHandler(Query.QueryResult);
            handler2.BeginInvoke(t2, new AsyncCallback(CallBackUpdateUI), t2);

            tooltipmain.AutoPopDelay = 10000;
            tooltipmain.IsBalloon = false;
            tooltipmain.SetToolTip(this.pictureBoxshuru, "文本编辑");
            tooltipmain.SetToolTip(this.pictureBoxfenlei, "选择机器人菜单");
            tooltipmain.SetToolTip(this.pictureBoxyuyin, "发送语音消息");
            tooltipmain.SetToolTip(this.pictureBoxpaishe, "拍照");
            tooltipmain.SetToolTip(this.pictureBoxzhaopian, "发送图片");
            tooltipmain.SetToolTip(this.pictureBoxHistorylInfor, "查看历史消息记录");

            tooltip1.AutoPopDelay = 10000;
            tooltip1.IsBalloon = false;
            // The all-apps module and an empty module name both map to the enterprise robot title.
            // Any other name gets the robot suffix: a module named X gives the title X机器人 and
            // MooduleName X.
            if (modulename == "全部应用")
            {
                labeltitle.Text = "企业智能机器人";
                MooduleName = "企业智能机器人";
            }
            else
            if (string.IsNullOrEmpty(modulename))
            {
                labeltitle.Text = "企业智能机器人";
                MooduleName = "企业智能机器人";
            }
            else
            {
                labeltitle.Text = modulename + "机器人";
                MooduleName = modulename;
            }

            // The tooltip uses modulename as given, including the all-apps and empty cases.
            tooltip1.SetToolTip(this.pictureBoxmodule, "进入" + modulename);
            this._ChatPanel1.LinkImage = Properties.Resources.cha_kan_xiang_qing_jian_tou;
        }


    }
}
