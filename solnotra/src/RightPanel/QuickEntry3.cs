/*
 * Shows a company's modules as a grid of icon-and-caption tiles and turns a tile click into an
 * Internet Explorer launch or a ClickOpenYuanChengLogin event. The constructor or Init fills
 * parallel per-tile arrays from the module list. Paint lays the tiles out and records their
 * rectangles in ItemBounds, and the mouse handlers find a tile from those rectangles or from the
 * index ending each control's Name. For URL modules, UrlJudge builds the address, blocking on
 * QueryUrl when an auth code is needed. IE then starts, and timer1 polls for a window at
 * Func.LoginUrl to fill in and submit its login form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using solnotra.Properties;
using File = System.IO.File;
using Resources = solnotra.Properties.Resources;
using System.Diagnostics;

using Newtonsoft.Json.Linq;
using SHDocVw;
using solnotra.Tool;

namespace solnotra.RightPanel
{
    public   class QuickEntry3 : UserControl
    {
        /// <summary>
        /// Set from Commpany.pubActId by the constructor and by Init. It is passed as UrlJudge's
        /// ppId, written into the hidecod form field and copied into the ClickOpenYuanChengLogin
        /// event arguments.
        /// </summary>
        string companyid = "";
        /// <summary>
        /// This is the only condition that ends Updateiexplorer's outer loop. Clearing it lets the
        /// loop finish its current pass and return.
        /// </summary>
        private bool ThreadEnabled = true;
        private System.Threading.Thread newThread = null;
        /// <summary>
        /// Holds one entry per tile, in tile order. On release, OpenUrl starts IE with the tile's
        /// address and SHowNewForm raises ClickOpenYuanChengLogin. Any other value makes the
        /// release do nothing beyond restoring the tile's look.
        /// </summary>
        private _ChatPanel.QuickEntryControl.ModuleClickType[] ModuleClickType = null;
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);
        /// <summary>
        /// Raised on the UI thread from both release handlers with a null sender. The arguments
        /// carry OpenYuanChengLogin and the current companyid. With no subscriber, the click does
        /// nothing more.
        /// </summary>
        public event QuickEntry3.ClickEventHandler ClickOpenYuanChengLogin;
        /// <summary>
        /// Used only by the admin button to open Func.LoginUrl in iexplore.exe. An hwnd of 0 means
        /// no owner window, and the returned handle is ignored.
        /// </summary>
        [DllImport("shell32.dll")]
        public static extern IntPtr ShellExecute(int hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);
        /// <summary>
        /// ShowWindow values passed to ShellExecute. SW_NORMAL, SW_MAXIMIZE and SW_MAX are aliases
        /// sharing a value with another member.
        /// </summary>
        enum ShowWindowCommands
        {           /// <summary>
                    /// Hides the window and activates another window.
                    /// </summary>
            SW_HIDE = 0,
            /// <summary>
            /// 激活并显示一个窗口。如果窗口被最小化或最大化， 系统将其恢复到原来的尺寸和大小。 应用程序在第一次显示窗口的时候应该指定此标志
            /// </summary>
            SW_SHOWNORMAL = 1,
            SW_NORMAL = 1,
            /// <summary>
            /// 激活窗口并将其最小化
            /// </summary>
            SW_SHOWMINIMIZED = 2,
            /// <summary>
            /// 激活窗口并将其最大化
            /// </summary>
            SW_SHOWMAXIMIZED = 3,
            SW_MAXIMIZE = 3,
            /// <summary>
            /// 以窗口最近一次的大小和状态显示窗口。激活窗口仍然维持*激活状态
            /// </summary>
            SW_SHOWNOACTIVATE = 4,
            /// <summary>
            /// 在窗口原来的位置以原来的尺寸激活和显示窗口
            /// </summary>
            SW_SHOW = 5,
            /// <summary>
            /// 最小化指定的窗口并且激活在Z序中的下一个顶层窗口
            /// </summary>
            SW_MINIMIZE = 6,
            /// <summary>
            /// 窗口以最小化的形式显示。激活窗口仍然维持激活状态
            /// </summary>
            SW_SHOWMINNOACTIVE = 7,
            /// <summary>
            /// 以窗口原来的状态显示窗口。激活窗口仍然维持激活状态
            /// </summary>
            SW_SHOWNA = 8,
            /// <summary>
            /// 激活并显示窗口。如果窗口最小化或最大化，则系统将窗口恢复到原来的尺寸和位置。在恢复最小化窗口时，应用程序 应该指定这个标志
            /// </summary>
            SW_RESTORE = 9,
            /// <summary>
            /// 依据在STARTUPINFO结构中指定的SW_FLAG标志设定显示状态，STARTUPINFO 结构是由启动应用程序的程序传递给CreateProcess函数的
            /// </summary>
            SW_SHOWDEFAULT = 10,
            /// <summary>
            /// 最大值
            /// </summary>
            SW_MAX = 10
        }

        /// <summary>
        /// 线程状态
        /// </summary>
        public class Task
        {
            /// <summary>
            /// Address the task navigates to while its Openstate is 0.
            /// </summary>
            public string url = "";
            /// <summary>
            /// 0 means not navigated, 1 means navigating and 2 means loaded.
            /// </summary>
            public int Openstate = 0;
            /// <summary>
            /// Created in the constructor, so building a Task already starts an IE instance through
            /// COM. It stays hidden until Updateiexplorer sets Visible and navigates.
            /// </summary>
            public InternetExplorer oBrowser = null;
            /// <summary>
            /// Stamped once at construction and not refreshed afterwards, so the time limit that
            /// reads it measures the task's whole life.
            /// </summary>
            public DateTime LastLoginTime = DateTime.Now;
            /// <summary>
            /// Starts the task in state 0, with the given address and its own browser object.
            /// </summary>
            public Task(string url1)
            {
                url = url1;
                Openstate = 0;
                oBrowser = new InternetExplorer();
                LastLoginTime = DateTime.Now;
            }
        }

        /// <summary>
        /// Carries one auth-code request to QueryUrl and back. SearchResult is -1 on failure and 2
        /// once code holds the service's "code".
        /// </summary>
        public class UrlQueryPara
        {
            public string url = "";
            /// <summary>
            /// Signalled by QueryUrl once its result fields are final. UrlJudge blocks on it.
            /// </summary>
            public System.Threading.ManualResetEvent ManualResetEvent1=null;
            public int SearchResult = -1;
            /// <summary>
            /// Query string without the leading '?'. QueryUrl joins it to url with '?' unless it is
            /// empty.
            /// </summary>
            public string para = "";
            public string code = "";
            /// <summary>
            /// Leaves SearchResult at -1 and code empty, so a request that ends without parsing a
            /// reply reads as a failure.
            /// </summary>
            public UrlQueryPara(string url1, ManualResetEvent ManualResetEvent11, string para1)
            {
                url = url1;
                this.ManualResetEvent1 = ManualResetEvent11;
                para = para1;
            }

        }


        /// <summary>
        /// 任务列表操作锁
        /// </summary>
        private static object TaskLock = new Object();

        /// <summary>
        /// Work list walked by Updateiexplorer. Entries move through Openstate 0, 1 and 2. They are
        /// removed once the form is submitted, the window is gone or the time limit passes. Init
        /// clears the list under TaskLock.
        /// </summary>
        List<Task> TaskQueue = null;


        /// <summary>
        /// Title label showing the company name. Paint resizes it to fit the text and centres it on
        /// every paint.
        /// </summary>
        private Label label1;
        private PictureBox pictureBox1;
        /// <summary>
        /// Caption of the admin button. It shares pictureBox1's four mouse handlers.
        /// </summary>
        private Label labelguanliyuan;
        private System.Windows.Forms.Timer timer1;
        private PictureBox pictureBoxsplitheng;
        /// <summary>
        /// Extra gap kept free at the right edge when Paint places the admin label. The code here
        /// only reads it.
        /// </summary>
        int RightMargin = 0;

        /// <summary>
        /// Controls whether the admin icon and label are visible and whether their mouse handlers
        /// do anything.
        /// </summary>
        private bool EnableGuanLiYuan = true;

        /// <summary>
        /// Caption height used when tiles are built. Paint recomputes it from the font height
        /// before placing captions, so the first paint replaces the build-time value.
        /// </summary>
        int  textboxheight = 10;

        /// <summary>
        /// Unaltered image for each tile. The hover and press views are brightened copies of it,
        /// and each restore puts this image back.
        /// </summary>
        private Image[] img = null;
        /// <summary>
        /// True only for tiles built with both an image and an imageurl. Those tiles get brightened
        /// copies on hover and press, and the rest get fixed default icons.
        /// </summary>
        private bool[] ImageState = null;
        /// <summary>
        /// Icon for each tile. Its Name ends with the tile index.
        /// </summary>
        private PictureBox[] pictureBox = null;
        private TextBox[] textBox1 = null;
        /// <summary>
        /// Caption Label for each tile, parallel to pictureBox and named with the same index.
        /// </summary>
        private Label[] textBox = null;
        private Dictionary<string, string> ItemRelation = null;
        /// <summary>
        /// Module addresses and ids in tile order. The constructor and Init rebuild them from
        /// scratch, and they are read at release time.
        /// </summary>
        private List<string> ModuleUrl = null;
        private List<string> ModuleID = null;
        /// <summary>
        /// Number of tiles. It is 0 when the company has no modules, and then Paint places nothing
        /// and ItemBounds is empty.
        /// </summary>
        private int ItemCout = 0;
        /// <summary>
        /// Tile pressed on the bare panel, or -1. QuickEntry_MouseDown sets it and
        /// QuickEntry_MouseUp acts on it.
        /// </summary>
        private int ClickIndex = -1;
        private int MouseOnIndex = 0;
        /// <summary>
        /// Starts at 0 rather than -1, so the first move onto any other tile also resets tile 0 to
        /// its stored image.
        /// </summary>
        private int LastMouseOnIndex = 0;
        /// <summary>
        /// Hit rectangle of each tile in panel coordinates, 84 by 94, filled by Paint. The
        /// panel-level mouse handlers search it in index order and use the first match.
        /// </summary>
        private Rectangle[] ItemBounds = null;
        private int LeftMargin = 0;
        /// <summary>
        /// Last address UrlJudge returned for each tile. It is kept so it can be passed to
        /// iexplore.exe straight after.
        /// </summary>
        private string[] urltemp = null;
        /// <summary>
        /// Element ids on the portal login page: user id, password, code, submit button and the
        /// field that receives companyid. Each form fill-in here looks fields up by these ids, plus
        /// the literal id hiddenCode for the page's own code.
        /// </summary>
        private string userid = "username";
        private string passwordid = "password";
        private string username = "user0001";
        private string password = "<password>";
        private string codeid = "code";
        private string loginid = "loginBtn";
        private string hidecod = "hidecode";
        /// <summary>
        /// Records which entry started the current login: a tile index from Item_MouseUp, or -1
        /// from the admin button.
        /// </summary>
        private int currentindex = 0;
        private int cout = 0;
        /// <summary>
        /// This field shares its name with its type, so Thread.Sleep in the methods below still
        /// binds to the static System.Threading.Thread.Sleep.
        /// </summary>
        private System.Threading.Thread Thread = null;
        /// <summary>
        /// Set whenever IE is started for a login. timer1_Tick gives up 30 seconds after this time
        /// if no window at Func.LoginUrl shows up.
        /// </summary>
        private DateTime LastLoginTime = DateTime.Now;

        /// <summary>
        /// Does not call InitializeComponent, so with this constructor label1, timer1 and the other
        /// designer fields stay null.
        /// </summary>
        public QuickEntry3()
        {
        }
        /// <summary>
        /// Builds the designer controls, then one icon and one caption per module with the same
        /// per-tile setup as Init, and also calls InitModule. Unlike Init, it neither clears
        /// Controls nor touches the task list.
        /// </summary>
        public QuickEntry3(XmlHelper.MyCommpany Commpany, bool EnableGuanLiYuan1)
        {
            InitializeComponent();
            try
            {
                // Layout happens only in Paint. Repainting on every resize is what keeps the tiles
                // in place when the panel changes size.
                this.SetStyle(ControlStyles.ResizeRedraw, true);//调整大小时重绘

                // Double buffering, with all painting done in WM_PAINT and user painting, reduces
                // flicker while Paint moves many child controls.
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                this.SetStyle(ControlStyles.UserPaint, true);
                this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

                //加载模块

                ModuleUrl = new List<string>();
                // ModuleUrl and ModuleID are filled in step with the arrays below, so list index i
                // and array index i refer to the same tile.
                ModuleID = new List<string>();
                companyid = Commpany.pubActId;
                InitModule();
                // With a null company, a null module list or no modules, the per-tile arrays stay
                // null and ItemCout stays 0.
                if (Commpany != null && Commpany.Module != null && Commpany.Module.Count > 0)
                {
                    // urltemp gets one slot per module. A slot is written only when its tile
                    // opens.
                    urltemp = new string[Commpany.Module.Count];
                    this.ItemCout = Commpany.Module.Count;
                    img = new Image[this.ItemCout];
                    pictureBox = new PictureBox[this.ItemCout];
                    this.textBox = new Label[this.ItemCout];
                    ImageState = new bool[this.ItemCout];

                    ModuleClickType = new _ChatPanel.QuickEntryControl.ModuleClickType[this.ItemCout];
                    for (int i = 0; i < Commpany.Module.Count; i++)
                    {
                        
                        ModuleUrl.Add(Commpany.Module[i].url);
                        ModuleID.Add(Commpany.Module[i].id);
                        ModuleClickType[i] = Commpany.Module[i].ModleTypeClick;
                        //创建PictureBox
                        pictureBox[i] = new PictureBox();
                        // The number after "PictureBox" is the tile index that the Item_* handlers
                        // parse back. The name format and the array index must stay in step.
                        pictureBox[i].Name = "PictureBox" + i.ToString();
                        // Icons get enter, leave, down and up handlers. The captions below get all
                        // of these except leave.
                        pictureBox[i].MouseEnter += new System.EventHandler(this.Item_MouseEnter);
                        pictureBox[i].MouseLeave += new System.EventHandler(this.Item_MouseLeave);
                        pictureBox[i].MouseDown += new System.Windows.Forms.MouseEventHandler(this.Item_MouseDown);
                        pictureBox[i].MouseUp += new System.Windows.Forms.MouseEventHandler(this.Item_MouseUp);
                        // A module without an image shows the built-in default icon. It uses the
                        // fixed hover and press icons instead of brightened copies.
                        if (Commpany.Module[i].image == null)
                        {
                            pictureBox[i].Image = Resources.mo_reng_mo_kuai_icon;
                            img[i] = Resources.mo_reng_mo_kuai_icon;
                            ImageState[i] = false;
                        }
                        else
                        {
                            pictureBox[i].Image = Commpany.Module[i].image;
                            img[i] = Commpany.Module[i].image;
                            if (string.IsNullOrEmpty(Commpany.Module[i].imageurl))//设置变灰状态
                            {
                                ImageState[i] = false;
                            }
                            else
                            {
                                ImageState[i] = true;

                            }

                        }

                        pictureBox[i].SizeMode = PictureBoxSizeMode.StretchImage;

                        // 52 by 52 matches the size Paint assigns. In the 84-pixel tile this
                        // leaves a 16-pixel inset on each side.
                        pictureBox[i].Size = new System.Drawing.Size(52, 52);


                        //创建Label
                        textBox[i] = new Label();
                        textBox[i].Name = "TextBox" + i.ToString();
                        // Captions have no MouseLeave handler. A highlight entered through a
                        // caption is cleared once QuickEntry_MouseMove sees the pointer over bare
                        // panel.
                        textBox[i].MouseEnter += new System.EventHandler(this.Item_MouseEnter);
                        textBox[i].Enabled = false;//屏蔽label自动重绘
                        textBox[i].MouseDown += new System.Windows.Forms.MouseEventHandler(this.Item_MouseDown);
                        textBox[i].MouseUp += new System.Windows.Forms.MouseEventHandler(this.Item_MouseUp);
                        textBox[i].Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
                        // Same font and size that Paint measures to work out textboxheight.
                        textBox[i].Font = new System.Drawing.Font("微软雅黑", 9F);
                        textBox[i].BorderStyle = System.Windows.Forms.BorderStyle.None;
                        textBox[i].BackColor = System.Drawing.Color.White;
                        // 84 pixels wide, the same as a tile's hit rectangle, so the centred text
                        // spans the whole tile.
                        textBox[i].Size = new System.Drawing.Size(84, this.textboxheight);
                        textBox[i].TextAlign = System.Drawing.ContentAlignment.TopCenter;


                        textBox[i].Text = Commpany.Module[i].name;
                       
                        if (textBox[i].Text.Length>12)
                        {
                            string strtemp = textBox[i].Text.Substring(0, 10);
                            textBox[i].Text = strtemp + "...";
                        }

                        
                        this.Controls.Add(textBox[i]);
                        this.Controls.Add(pictureBox[i]);
                    }
                }
                //加载结束

                this.BackColor = System.Drawing.Color.White;

                // Converts the hex pairs to 255, so the title gets a white background and black
                // text (00).
                this.label1.BackColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("ff", 16), System.Convert.ToInt32("ff", 16), System.Convert.ToInt32("ff", 16));
                this.label1.ForeColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("00", 16), System.Convert.ToInt32("00", 16), System.Convert.ToInt32("00", 16));

                // Every rectangle starts empty, so no panel mouse position matches a tile until
                // the first Paint.
                this.ItemBounds = new Rectangle[this.ItemCout];

                // Paint measures this text to size the title.
                this.label1.Text = Commpany.name;

                this.EnableGuanLiYuan = EnableGuanLiYuan1;
                // Converts the hex pairs to 204, a light grey for the admin label at rest.
                this.labelguanliyuan.ForeColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("cc", 16), System.Convert.ToInt32("cc", 16), System.Convert.ToInt32("cc", 16));
                // Hides both admin controls together when the entry is disabled. The admin
                // handlers check the same flag.
                if (this.EnableGuanLiYuan)
                {
                    this.pictureBox1.Visible = true;
                    this.labelguanliyuan.Visible = true;

                }
                else
                {
                    this.pictureBox1.Visible = false;
                    this.labelguanliyuan.Visible = false;

                }



            }
            catch (Exception ee)
            {
                // Any exception during the build is only logged, with the time of day. Controls
                // added before the exception stay on the panel.
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   QuickEntry:" + ee.Message);
            }
        }

        /// <summary>
        /// Opens URL in a new visible IE instance through COM and runs the whole login on the
        /// calling thread. It waits for the page, waits for a hiddenCode value, fills in the login
        /// form and clicks login. Its steps match OpenUrl.
        /// </summary>
        private  void OpenUrl1(string URL)
        {
            try
            {
                InternetExplorer myie = new InternetExplorer();

                // Navigate's second argument is the flags argument. Despite its name, this object
                // is not the address, which goes in as the first argument.
                object Url = 2;

                // "_self" loads the page into the window's own frame.
                object TargetFrameName = "_self";

                object PostData = "";

                object Headers = "";

                myie.Visible = true;

                myie.Navigate(URL, ref Url, ref TargetFrameName, ref PostData, ref Headers);

                DateTime st = DateTime.Now;
                while (true)
                {
                    Thread.Sleep(1 * 1000);
                    if (myie.ReadyState == tagREADYSTATE.READYSTATE_COMPLETE)
                    {
                        break;
                    }
                    // Same wait rule as in OpenUrl: the ten-second limit applies only while no
                    // window at Func.LoginUrl is found.
                    InternetExplorer ie1 = getWindowObject(Func.LoginUrl);
                    if (ie1 == null)
                    {
                        if ((DateTime.Now - st).TotalSeconds > 10)
                        {
                            break;
                        }
                    }
                };

                // IHTMLDocument3 provides getElementById for the look-ups below.
                mshtml.IHTMLDocument3 htmlDoc = (mshtml.IHTMLDocument3)myie.Document;

                string hiddencode1 = "";
                mshtml.IHTMLInputElement IHTMLInputText1 = null;



                //循环判断直到密码出现
                st = DateTime.Now;
                while (true)
                {
                    // If the page has no hiddenCode element, the look-up yields null and reading
                    // value throws, which ends the method in its catch.
                    IHTMLInputText1 = (mshtml.IHTMLInputElement)htmlDoc.getElementById("hiddenCode");
                    if (!string.IsNullOrEmpty(IHTMLInputText1.value))
                    {
                        hiddencode1 = IHTMLInputText1.value;
                        break;
                    }
                    InternetExplorer ie1 = getWindowObject(Func.LoginUrl);
                    if (ie1 == null)
                    {
                        if ((DateTime.Now - st).TotalSeconds > 10)
                        {
                            break;
                        }
                    }

                }


                // The form fields take the current user's id and password from Func.PersonInfo.
                mshtml.IHTMLInputElement IHTMLInputText = (mshtml.IHTMLInputElement)htmlDoc.getElementById(userid);
                IHTMLInputText.value = Func.PersonInfo.memId;

                IHTMLInputText = (mshtml.IHTMLInputElement)htmlDoc.getElementById(passwordid);
                IHTMLInputText.value = Func.PersonInfo.password;

                IHTMLInputText = (mshtml.IHTMLInputElement)htmlDoc.getElementById(passwordid);
                IHTMLInputText.value = Func.PersonInfo.password;

                // The code field gets the value read from hiddenCode, and hidecod gets companyid.
                IHTMLInputText = (mshtml.IHTMLInputElement)htmlDoc.getElementById(codeid);

                IHTMLInputText.value = hiddencode1;

                IHTMLInputText = (mshtml.IHTMLInputElement)htmlDoc.getElementById(hidecod);
                IHTMLInputText.value = companyid;

                // Clicking the loginid element submits the form the page built.
                htmlDoc.getElementById(loginid).click();
            }
            catch (Exception ee)
            {
                if (Func.LogErrorWrite)
                { 

                }
            }
        }

        /// <summary>
        /// 后台启动Ie任务
        /// </summary>
        private void Updateiexplorer()
        {
            // Polls the task list until ThreadEnabled is cleared. Each task moves from 0
            // (navigate) to 1 (loading) to 2 (loaded). A loaded task is filled in and removed once
            // hiddenCode has a value. A failure inside one task removes that task, and a failure
            // outside is ignored before the next pass.
            while (ThreadEnabled)
            {
                try
                {
                    // TaskQueue is read here without TaskLock. Only removals and Clear take the
                    // lock.
                    if (TaskQueue.Count > 0)
                    {

                        // After a removal, i is set to 0 and the for loop's increment then resumes
                        // at index 1. Index 0 is therefore only looked at again on a later pass.
                        for (int i = 0; i < TaskQueue.Count; i++)
                        {
                            try
                            {

                                // State 0: start loading the task's address in its own window and
                                // move to state 1.
                                if (TaskQueue[i].Openstate == 0)
                                {
                                    object Url = 2;

                                    object TargetFrameName = "_self";

                                    object PostData = "";

                                    object Headers = "";
                                    // The task's window is shown before navigating.
                                    TaskQueue[i].oBrowser.Visible = true;
                                    TaskQueue[i].oBrowser.Navigate(TaskQueue[i].url, ref Url, ref TargetFrameName, ref PostData, ref Headers);
                                    TaskQueue[i].Openstate = 1;
                                }
                                else if (TaskQueue[i].Openstate == 1)//正在加载
                                {
                                    try
                                    {
                                        // Moves to state 2 when loading completes. The state-2
                                        // check below is a plain if, so a task that reaches 2 is
                                        // handled in the same pass.
                                        if (TaskQueue[i].oBrowser.ReadyState == tagREADYSTATE.READYSTATE_COMPLETE)
                                        {
                                            // Gives the page's script a moment after
                                            // READYSTATE_COMPLETE before the form is searched.
                                            Thread.Sleep(500);
                                            TaskQueue[i].Openstate = 2;
                                        }
                                    }
                                    catch
                                    {


                                        // ReadyState throws once the user has closed that IE
                                        // window, so the task is dropped.
                                        lock (TaskLock)
                                        {

                                            TaskQueue[i].oBrowser = null; //关闭窗口
                                            TaskQueue.RemoveAt(i);

                                            //重新判断
                                            i = 0;
                                        }
                                        continue;
                                    }
                                }
                                if (TaskQueue[i].Openstate == 2)
                                {


                                    // Loaded page: hiddenCode is read. Once it has a value, the
                                    // form is filled in as in OpenUrl and the task is removed.
                                    mshtml.IHTMLDocument3 htmlDoc = (mshtml.IHTMLDocument3)TaskQueue[i].oBrowser.Document;

                                    string hiddencode1 = "";
                                    mshtml.IHTMLInputElement IHTMLInputText1 = null;



                                    DateTime st = DateTime.Now;


                                    IHTMLInputText1 = (mshtml.IHTMLInputElement)htmlDoc.getElementById("hiddenCode");
                                    // The page has not built the form yet. This task is retried on
                                    // the next pass.
                                    if (IHTMLInputText1 == null)
                                    {
                                        continue;
                                    }
                                    // An empty hiddenCode leaves the task in state 2, to be
                                    // checked on later passes within the limits below.
                                    if (!string.IsNullOrEmpty(IHTMLInputText1.value))
                                    {
                                        hiddencode1 = IHTMLInputText1.value;

                                        mshtml.IHTMLInputElement IHTMLInputText = (mshtml.IHTMLInputElement)htmlDoc.getElementById(userid);
                                        IHTMLInputText.value = Func.PersonInfo.memId;

                                        IHTMLInputText = (mshtml.IHTMLInputElement)htmlDoc.getElementById(passwordid);
                                        IHTMLInputText.value = Func.PersonInfo.password;

                                        IHTMLInputText = (mshtml.IHTMLInputElement)htmlDoc.getElementById(passwordid);
                                        IHTMLInputText.value = Func.PersonInfo.password;

                                        // The code field receives the value the page itself placed
                                        // in "hiddenCode", and hidecod receives the company id.
                                        IHTMLInputText = (mshtml.IHTMLInputElement)htmlDoc.getElementById(codeid);

                                        IHTMLInputText.value = hiddencode1;

                                        IHTMLInputText = (mshtml.IHTMLInputElement)htmlDoc.getElementById(hidecod);
                                        IHTMLInputText.value = companyid;

                                        // The form is submitted before the task leaves the list.
                                        htmlDoc.getElementById(loginid).click();


                                        //关闭窗口
                                        lock (TaskLock)
                                        {

                                            TaskQueue[i].oBrowser = null; //关闭窗口
                                            TaskQueue.RemoveAt(i);

                                            //重新判断
                                            i = 0;
                                            continue;
                                        }

                                    }

                                    // While hiddenCode is still empty, the task is kept only if a
                                    // window at Func.LoginUrl exists and the time limit has not
                                    // passed. Otherwise it is removed.
                                    InternetExplorer ie1 = getWindowObject(Func.LoginUrl);
                                    // The time limit counts from Task creation, not from when
                                    // loading finished.
                                    if (ie1 == null || (DateTime.Now - TaskQueue[i].LastLoginTime).TotalSeconds > 10)
                                    {
                                        //关闭窗口

                                        lock (TaskLock)
                                        {

                                            TaskQueue[i].oBrowser = null; //关闭窗口
                                            TaskQueue.RemoveAt(i);

                                            //重新判断
                                            i = 0;
                                        }

                                    }
                                }
                            }
                            catch
                            {
                                //出现异常跳过
                                //关闭窗口

                                lock (TaskLock)
                                {

                                    // Any exception while handling this task removes it, so one
                                    // broken window does not stall the rest of the list.
                                    TaskQueue[i].oBrowser = null; //关闭窗口
                                    TaskQueue.RemoveAt(i);

                                    //重新判断
                                    i = 0;
                                }


                            }
                        }
                    }
                }
                catch
                {
                    //出现异常继续
                }

            }
        }



        //xml配置中心项，初始化控件
        public void Init(XmlHelper.MyCommpany Commpany, bool EnableGuanLiYuan1)
        {

            // Rebuilds the panel for another company. Old tiles are removed, new parallel arrays
            // and controls are made, the title and admin visibility are reset, and the task list
            // is cleared. Both branches below do the same work, one through Invoke when called off
            // the UI thread. Unlike the constructor, Init does not call InitModule.
            try
            {
                //加载模块

                ModuleUrl = new List<string>();
                ModuleID = new List<string>();
                companyid = Commpany.pubActId;
                // Controls must be created and changed on the thread that owns the panel, so a
                // call from another thread is marshalled.
                if (this.InvokeRequired)
                {

                    // Invoke waits for the delegate to finish on the UI thread. An exception
                    // inside it is rethrown on this thread and reaches the outer catch.
                    this.Invoke(new EventHandler(delegate 
                    {

                        // Clear also drops the designer's splitter picture box, and only the three
                        // header controls are added back.
                        this.Controls.Clear();
                        // Only the title, the admin icon and the admin label are put back before
                        // the new tiles.
                        this.Controls.Add(this.label1);
                        this.Controls.Add(this.pictureBox1);
                        this.Controls.Add(this.labelguanliyuan);

                        // Reset first, so a company without modules leaves no tiles and an empty
                        // ItemBounds.
                        ItemCout = 0;
                        if (Commpany != null && Commpany.Module != null && Commpany.Module.Count > 0)
                        {
                            // New arrays replace the old ones, so from here on every tile index
                            // refers to the new module list.
                            urltemp = new string[Commpany.Module.Count];
                            ItemCout = Commpany.Module.Count;

                            img = new Image[ItemCout];
                            pictureBox = new PictureBox[ItemCout];
                            this.textBox = new Label[ItemCout];
                            ImageState = new bool[ItemCout];
                            ModuleClickType = new _ChatPanel.QuickEntryControl.ModuleClickType[ItemCout];

                            for (int i = 0; i < Commpany.Module.Count; i++)
                            {
                                ModuleUrl.Add(Commpany.Module[i].url);
                                // ModuleUrl, ModuleID, ModuleClickType, img, ImageState,
                                // pictureBox and textBox are all indexed by the same tile index.
                                // The tile index is also the number at the end of each control's
                                // Name.
                                ModuleID.Add(Commpany.Module[i].id);
                                ModuleClickType[i] = Commpany.Module[i].ModleTypeClick;

                                //创建PictureBox
                                pictureBox[i] = new PictureBox();
                                pictureBox[i].Name = "PictureBox" + i.ToString();
                                pictureBox[i].MouseEnter += new System.EventHandler(this.Item_MouseEnter);
                                pictureBox[i].MouseLeave += new System.EventHandler(this.Item_MouseLeave);
                                pictureBox[i].MouseDown += new System.Windows.Forms.MouseEventHandler(this.Item_MouseDown);
                                pictureBox[i].MouseUp += new System.Windows.Forms.MouseEventHandler(this.Item_MouseUp);

                                if (Commpany.Module[i].image == null)
                                {
                                    pictureBox[i].Image = Resources.mo_reng_mo_kuai_icon;
                                    img[i] = Resources.mo_reng_mo_kuai_icon;
                                    ImageState[i] = false;
                                }
                                else
                                {
                                    pictureBox[i].Image = Commpany.Module[i].image;
                                    img[i] = Commpany.Module[i].image;
                                    // A tile is drawn brighter or darker on hover or press only
                                    // when it has both an image and an imageurl. Otherwise the
                                    // fixed default icons stand in.
                                    if (string.IsNullOrEmpty(Commpany.Module[i].imageurl))//如果图片本身没有网址就不变灰
                                    {
                                        ImageState[i] = false;
                                    }
                                    else
                                    {
                                        ImageState[i] = true;

                                    }

                                }

                                pictureBox[i].SizeMode = PictureBoxSizeMode.StretchImage;
                                pictureBox[i].Size = new System.Drawing.Size(52, 52);


                                //创建Label
                                textBox[i] = new Label();
                                textBox[i].Name = "TextBox" + i.ToString();
                                textBox[i].MouseEnter += new System.EventHandler(this.Item_MouseEnter);
                                // A disabled Label does not take focus or repaint on hover. The
                                // tile handlers below still react to its mouse events.
                                textBox[i].Enabled = false;
                                textBox[i].MouseDown += new System.Windows.Forms.MouseEventHandler(this.Item_MouseDown);
                                textBox[i].MouseUp += new System.Windows.Forms.MouseEventHandler(this.Item_MouseUp);
                                textBox[i].Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
                                textBox[i].Font = new System.Drawing.Font("微软雅黑", 9F);
                                textBox[i].BorderStyle = System.Windows.Forms.BorderStyle.None;
                                textBox[i].BackColor = System.Drawing.Color.White;


                                // Uses the caption height from the last Paint. The next Paint sets
                                // it again.
                                textBox[i].Size = new System.Drawing.Size(84, textboxheight);
                                textBox[i].TextAlign = System.Drawing.ContentAlignment.TopCenter;
                                textBox[i].Text = Commpany.Module[i].name;
                                // Names over 12 characters keep their first 10 characters plus
                                // "...". For example, a 15-character name shows as 13 characters,
                                // and a 12-character name shows in full.
                                if (textBox[i].Text.Length > 12)
                                {
                                    string strtemp = textBox[i].Text.Substring(0, 10);
                                    textBox[i].Text = strtemp + "...";
                                }
                                // Tiles added here have no position until Paint runs.
                                this.Controls.Add(textBox[i]);
                                this.Controls.Add(pictureBox[i]);
                            }
                        }
                        this.BackColor = System.Drawing.Color.White;

                        this.label1.BackColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("ff", 16), System.Convert.ToInt32("ff", 16), System.Convert.ToInt32("ff", 16));
                        this.label1.ForeColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("00", 16), System.Convert.ToInt32("00", 16), System.Convert.ToInt32("00", 16));

                        // Bounds stay empty until the next Paint lays the tiles out. Until then,
                        // hit tests on the panel match nothing.
                        this.ItemBounds = new Rectangle[this.ItemCout];
                        //加载结束
                        this.label1.Text = Commpany.name;

                        // Stored before the visibility switch, so the admin handlers follow the
                        // same flag as the controls' visibility.
                        this.EnableGuanLiYuan = EnableGuanLiYuan1;
                        this.labelguanliyuan.ForeColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("cc", 16), System.Convert.ToInt32("cc", 16), System.Convert.ToInt32("cc", 16));
                        if (this.EnableGuanLiYuan)
                        {

                            this.pictureBox1.Visible = true;
                            this.labelguanliyuan.Visible = true;
                        }
                        else
                        {
                            this.pictureBox1.Visible = false;
                            this.labelguanliyuan.Visible = false;
                        }

                    }));
                    // Runs after the synchronous Invoke returns, so the queue is cleared after the
                    // new tiles exist.
                    lock (TaskLock)
                    {

                        TaskQueue.Clear(); //清空任务
                    }
                    

                }
                else
                {
                    // Same steps as the Invoke body above. A change to tile building has to be
                    // made here, in the Invoke body and in the constructor.
                    this.Controls.Clear();
                    this.Controls.Add(this.label1);
                    this.Controls.Add(this.pictureBox1);
                    this.Controls.Add(this.labelguanliyuan);

                    ItemCout = 0;
                    if (Commpany != null && Commpany.Module != null && Commpany.Module.Count > 0)
                    {
                        urltemp = new string[Commpany.Module.Count];
                        ItemCout = Commpany.Module.Count;

                        img = new Image[ItemCout];
                        pictureBox = new PictureBox[ItemCout];
                        this.textBox = new Label[ItemCout];
                        ImageState = new bool[ItemCout];
                        ModuleClickType = new _ChatPanel.QuickEntryControl.ModuleClickType[ItemCout];

                        for (int i = 0; i < Commpany.Module.Count; i++)
                        {
                            ModuleUrl.Add(Commpany.Module[i].url);
                            ModuleID.Add(Commpany.Module[i].id);
                            ModuleClickType[i] = Commpany.Module[i].ModleTypeClick;

                            //创建PictureBox
                            pictureBox[i] = new PictureBox();
                            pictureBox[i].Name = "PictureBox" + i.ToString();
                            pictureBox[i].MouseEnter += new System.EventHandler(this.Item_MouseEnter);
                            pictureBox[i].MouseLeave += new System.EventHandler(this.Item_MouseLeave);
                            pictureBox[i].MouseDown += new System.Windows.Forms.MouseEventHandler(this.Item_MouseDown);
                            pictureBox[i].MouseUp += new System.Windows.Forms.MouseEventHandler(this.Item_MouseUp);

                            if (Commpany.Module[i].image == null)
                            {
                                pictureBox[i].Image = Resources.mo_reng_mo_kuai_icon;
                                img[i] = Resources.mo_reng_mo_kuai_icon;
                                ImageState[i] = false;
                            }
                            else
                            {
                                pictureBox[i].Image = Commpany.Module[i].image;
                                img[i] = Commpany.Module[i].image;
                                if (string.IsNullOrEmpty(Commpany.Module[i].imageurl))//如果图片本身没有网址就不变灰
                                {
                                    ImageState[i] = false;
                                }
                                else
                                {
                                    ImageState[i] = true;

                                }

                            }

                            pictureBox[i].SizeMode = PictureBoxSizeMode.StretchImage;
                            pictureBox[i].Size = new System.Drawing.Size(52, 52);


                            //创建Label
                            textBox[i] = new Label();
                            textBox[i].Name = "TextBox" + i.ToString();
                            textBox[i].MouseEnter += new System.EventHandler(this.Item_MouseEnter);
                            textBox[i].Enabled = false;
                            textBox[i].MouseDown += new System.Windows.Forms.MouseEventHandler(this.Item_MouseDown);
                            textBox[i].MouseUp += new System.Windows.Forms.MouseEventHandler(this.Item_MouseUp);
                            textBox[i].Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
                            textBox[i].Font = new System.Drawing.Font("微软雅黑", 9F);
                            textBox[i].BorderStyle = System.Windows.Forms.BorderStyle.None;
                            textBox[i].BackColor = System.Drawing.Color.White;


                            textBox[i].Size = new System.Drawing.Size(84, textboxheight);
                            textBox[i].TextAlign = System.Drawing.ContentAlignment.TopCenter;
                            textBox[i].Text = Commpany.Module[i].name;
                            if (textBox[i].Text.Length > 12)
                            {
                                string strtemp = textBox[i].Text.Substring(0, 10);
                                textBox[i].Text = strtemp + "...";
                            }
                            this.Controls.Add(textBox[i]);
                            this.Controls.Add(pictureBox[i]);
                        }
                    }
                    this.BackColor = System.Drawing.Color.White;

                    this.label1.BackColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("ff", 16), System.Convert.ToInt32("ff", 16), System.Convert.ToInt32("ff", 16));
                    this.label1.ForeColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("00", 16), System.Convert.ToInt32("00", 16), System.Convert.ToInt32("00", 16));

                    this.ItemBounds = new Rectangle[this.ItemCout];
                    //加载结束
                    this.label1.Text = Commpany.name;

                    this.EnableGuanLiYuan = EnableGuanLiYuan1;
                    this.labelguanliyuan.ForeColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("cc", 16), System.Convert.ToInt32("cc", 16), System.Convert.ToInt32("cc", 16));
                    if (this.EnableGuanLiYuan)
                    {

                        this.pictureBox1.Visible = true;
                        this.labelguanliyuan.Visible = true;
                    }
                    else
                    {
                        this.pictureBox1.Visible = false;
                        this.labelguanliyuan.Visible = false;
                    }
                    lock (TaskLock)
                    {

                        // Tasks made for the previous company are dropped under TaskLock.
                        TaskQueue.Clear(); //清空任务
                    }


                }


            }
            catch (Exception ee)
            {
                // Only logs. Whatever the rebuild finished before the exception stays in place.
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   QuickEntryInit:" + ee.Message);
            }
        }


        private string IncerptString(string ss,int width)
        {
             string str = "";

            return str;
        }

        //初始化模块
        private void InitModule()
        {
            // Dictionary.Add throws on a duplicate key. A second call on the same instance would
            // therefore throw, and the constructor's catch would swallow it.
            if (ItemRelation == null)
            {
                ItemRelation = new Dictionary<string, string>();
            }

            // Adds 13 fixed pairs with distinct keys, so the first call on an instance succeeds.
            ItemRelation.Add("首页驾驶舱", "全部应用");
            ItemRelation.Add("账号管理", "企业机器人知识库");
            ItemRelation.Add("企业通讯录", "企业开发中心");
            ItemRelation.Add("云服务中心", "关注用户");
            ItemRelation.Add("工业服务管理", "云市场商铺后台");
            ItemRelation.Add("工业服务云监控", "账号管理");
            ItemRelation.Add("设备资产管理", "员工通讯录");
            ItemRelation.Add("工业过程云监控", "产品管理");
            ItemRelation.Add("销售管理", "设备远程监测");
            // Adds v to every colour byte of a 24bpp bitmap in place and clamps to 0..255, e.g.
            // 250 + 20 gives 255 and 10 - 20 gives 0. The same bitmap is returned.
            ItemRelation.Add("账号管理2", "电机监测");
            ItemRelation.Add("企业通讯录2", "项目信息库");
            ItemRelation.Add("云服务中心云服务中心", "设备管理");
            ItemRelation.Add("工业服务管理2工业服务管理", "计量管理");


        }
        //增加或者减少亮度
        private static System.Drawing.Bitmap BrightnessP1(System.Drawing.Bitmap a, int v)
        {
            // The pixels are locked as 24-bit, three bytes per pixel. The loop changes all three
            // colour bytes by the same amount, so their order in memory does not matter.
            System.Drawing.Imaging.BitmapData srcData = a.LockBits(new System.Drawing.Rectangle(0, 0, a.Width, a.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            // This is the pixel byte count without row padding. The loop below does not read it.
            int offset = a.Width * a.Height * 3;
            IntPtr scan0 = srcData.Scan0;
            // Stride is the byte length of one row in the locked buffer, at least Width * 3.
            int stride = srcData.Stride;
            // Pointer access requires the project to allow unsafe code.
            unsafe
            {
                byte* p = (byte*)(void*)scan0;

                for (int y = 0; y < a.Height; ++y)
                {
                    // x counts bytes, not pixels: there are Width * 3 of them per row.
                    for (int x = 0; x < a.Width * 3; ++x, ++p)
                    {
                        int val = (int)(*p) + v;
                        val = val > 255 ? 255 : val < 0 ? 0 : val;
                        *p = (byte)val;

                    }
                    // Rows are padded to Stride bytes, so the pointer skips the padding. For
                    // example, a width of 51 gives 153 data bytes and a stride of 156, so 3 bytes
                    // are skipped.
                    p += stride - a.Width * 3;
                }
            }
            // Unlocking writes the changed bytes back into the bitmap.
            a.UnlockBits(srcData);
            // Returns the same object it was given, already changed.
            return a;
        }

        //增加或减少亮度
        private void BrightnessP2(Bitmap tempImage, double ceff)
        {
            // The rebuilt colour has no alpha argument, so every pixel becomes fully opaque.
            for (int x = 0; x < tempImage.Width; x++)
            {
                for (int y = 0; y < tempImage.Height; y++)
                {
                    Color pixelColor = tempImage.GetPixel(x, y);
                    // Each channel is divided by ceff and rounded by Convert.ToInt32, which rounds
                    // halves to even: with ceff 2, 201 gives 100.5 and then 100. A ceff below 1
                    // brightens, and any result above 255 makes FromArgb throw.
                    int r = Convert.ToInt32(pixelColor.R / ceff);
                    int g = Convert.ToInt32(pixelColor.G / ceff);
                    int b = Convert.ToInt32(pixelColor.B / ceff);
                    tempImage.SetPixel(x, y,
                    Color.FromArgb(r, g, b));
                }
            }
        }

        //增加减少亮度
        private void BrightnessP(Bitmap bitmap, int valBrightness)
        {
            // Hover and press pass the copies made with new Bitmap(img[i]) to this method, so the
            // stored image is never changed.
            for (int j = 0; j < bitmap.Height; j++)
            {
                for (int i = 0; i < bitmap.Width; i++)
                {
                    Color col = bitmap.GetPixel(i, j);
                    // Each channel is clamped to 0..255 after adding: 240 + 20 gives 255, and 15 -
                    // 20 gives 0.
                    int nRed = (col.R + valBrightness > 255 ? 255 : col.R + valBrightness) < 0 ? 0 : col.R + valBrightness > 255 ? 255 : col.R + valBrightness;
                    int nBlue = (col.B + valBrightness > 255 ? 255 : col.B + valBrightness) < 0 ? 0 : col.B + valBrightness > 255 ? 255 : col.B + valBrightness;
                    int nGreen = (col.G + valBrightness > 255 ? 255 : col.G + valBrightness) < 0 ? 0 : col.G + valBrightness > 255 ? 255 : col.G + valBrightness;
                    // Alpha is carried over, so transparent areas stay transparent.
                    Color newColor = Color.FromArgb(col.A, nRed, nGreen, nBlue);
                    bitmap.SetPixel(i, j, newColor);
                }
            }
        }

        /// <summary>
        /// Makes pure black pixels transparent in the top-left square (x 0..9, y 0..9) and the
        /// top-right square (x 42..51, y 0..9). The bitmap must be at least 52 wide and 10 high, or
        /// GetPixel throws.
        /// </summary>
        private void set(System.Drawing.Bitmap bitmap)
        {
            // i is the row and j the column, so GetPixel(j, i) reads x = j, y = i.
            for (int i = 0; i < 10; i++)
                for (int j = 0; j < 10; j++)
                {
                    if (bitmap.GetPixel(j, i) == System.Drawing.Color.Black)
                    {
                        bitmap.SetPixel(j, i, System.Drawing.Color.FromArgb(0, 255, 255, 255));
                    }
                }
            for (int i = 0; i < 10; i++)
                for (int j = 42; j < 52; j++)
                {
                    if (bitmap.GetPixel(j, i) == System.Drawing.Color.Black)
                    {
                        bitmap.SetPixel(j, i, System.Drawing.Color.FromArgb(0, 255, 255, 255));
                    }
                }




        }

        /// <summary>
        /// 控件绘图过程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void  QuickEntry3_Paint(object sender, PaintEventArgs e)

        {
            // MeasureString of one character returns a full line height in the caption font.
            int  iHeight = (int)e.Graphics.MeasureString("我", new System.Drawing.Font("微软雅黑", 9F)).Height;
            // Label height allows two text lines plus 1 px each. For example, a 17 px line height
            // gives 36.
            textboxheight = (iHeight + 1) * 2;
            //绘制label
            int ww = (int)e.Graphics.MeasureString(this.label1.Text, new System.Drawing.Font("微软雅黑", 10F)).Width;
            // Title width is the measured text plus 10 pixels. Its height of 50 fills the header
            // above the divider at y 51.
            this.label1.Size = new System.Drawing.Size(ww + 10, 50);
            //重新计算ＬＡＢＥＬ的位置
            int left = System.Convert.ToInt32((this.Width - label1.Width) / 2);
            this.label1.Location = new System.Drawing.Point(left, 0);




            //每行显示几个模块
            int ItewidthCount = (this.Width - 600) / 109 + 5;


            labelguanliyuan.Size = new System.Drawing.Size(50, 50);
            // Right-aligned with an 8-pixel gap. At width 600, the 50-wide label sits at x = 600 -
            // 0 - 50 - 8 = 542.
            labelguanliyuan.Location = new System.Drawing.Point(this.Width - RightMargin - this.labelguanliyuan.Width - 8, 0);
            pictureBox1.Size = new System.Drawing.Size(25, 25);

            // The icon sits left of the label, at 600 - 50 - 25 - 10 = 515 when the width is 600.
            // A y of 13 roughly centres the 25-pixel icon in the 50-pixel header.
            pictureBox1.Location = new System.Drawing.Point(this.Width - this.labelguanliyuan.Width - pictureBox1.Width-10, 13);
            pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;

            // A one-pixel line across the full width at y 51, just under the 50-pixel header.
            pictureBoxsplitheng.Size = new System.Drawing.Size(this.Width , 1);
            pictureBoxsplitheng.Location = new System.Drawing.Point(0, 51);


            int heightCount;//行数

            // Rows are rounded up. For example, 7 tiles at 5 per row gives 7 / 5 = 1, then 2.
            if (ItemCout < ItewidthCount && ItemCout > 0)//模块数小于每行显示的数量
            {
                // Fewer tiles than fit in one row make one row.
                heightCount = 1;
            }
            else
            {
                // Otherwise the quotient is raised by one when it is not a multiple of the row
                // width. 10 tiles at 5 per row give 2 and then 3, and the index checks below find
                // no tile for the third row. Zero tiles give 0 rows.
                heightCount = ItemCout / ItewidthCount;
                if (heightCount % ItewidthCount != 0)
                    heightCount++;

            }

            int top = 0;
            //计算距离左边的间距
            int leftoffset = (Width - 30 - 84 * ItewidthCount) % (ItewidthCount + 1);

            //计算每行字间距
            int eachitemoffset = (Width - 30 - 84 * ItewidthCount) / (ItewidthCount + 1);

            for (int j = 0; j < heightCount; j++)//行
            {
                // Row tops are 69, 181 and 293, 112 apart: a 94-pixel tile plus 18 pixels. Every
                // row from the third on uses 293.
                if (j == 0)
                {
                    top = 69;
                }
                else if (j == 1)
                {
                    top = 181;
                }
                else
                {
                    top = 293;
                }


                // Each of the first leftoffset tiles gets one extra pixel of gap, which spreads
                // the remainder.
                if (leftoffset != 0)//如果有左边距
                {

                    // The first leftoffset tiles of the row each get a gap of gap + 1.
                    for (int i = 0; i < leftoffset; i++)//不足一行也好正常行也好，必须先设置间距，以免影响其他微件
                    {
                        if (j * ItewidthCount + i < ItemCout)
                        {
                            int tt = i + j * ItewidthCount;
                            if (i + j * ItewidthCount > ItemCout)//不足一行，
                                break;

                            // At width 610 (gap 26, leftoffset 4), tile 0 starts at 16 + 27 = 43
                            // and tile 3 at 16 + 27 * 4 + 252 = 376.
                            Point p1 = new Point(16 + (eachitemoffset + 1) * (i + 1) + i * 84, top);

                            // The panel handlers hit-test this rectangle. The icon and the caption
                            // both fall inside it.
                            this.ItemBounds[j * ItewidthCount + i] = new Rectangle(p1, new Size(84, 94));

                            // Adding 16 centres the 52-pixel icon in the 84-pixel tile.
                            pictureBox[i + j * ItewidthCount].Location = new Point(p1.X + 16, p1.Y);
                            pictureBox[i + j * ItewidthCount].Size = new System.Drawing.Size(52, 52);
                            textBox[i + j * ItewidthCount].Size = new System.Drawing.Size(84, textboxheight);
                            // The caption's bottom lines up with the tile's bottom edge. With
                            // textboxheight 36 and top 69, it starts at 69 + 94 - 36 = 127.
                            textBox[i + j * ItewidthCount].Location = new Point(p1.X, 94 - textboxheight + p1.Y);

                            int left3 = 16 + (eachitemoffset + 1) * (i + 1) + i * 84;
                        }
                    }
                    // The remaining tiles of the row use the plain gap.
                    for (int i = leftoffset; i < ItemCout && i < ItewidthCount; i++)
                    {
                        if (j * ItewidthCount + i < ItemCout)
                        {
                            int icount = i + j * ItewidthCount;
                            if (i + j * ItewidthCount > ItemCout)//不足一行，
                                break;

                            // Tiles after the first leftoffset tiles keep the offset already
                            // gained and then use the plain gap.
                            Point p1 = new Point(16 + (eachitemoffset + 1) * leftoffset + eachitemoffset * (i + 1 - leftoffset) + i * 84, top);

                            // At width 610, tile 4 starts at 16 + 27 * 4 + 26 + 336 = 486, which
                            // is 84 + 26 past tile 3 at 376.
                            this.ItemBounds[j * ItewidthCount + i] = new Rectangle(p1, new Size(84, 94));

                            pictureBox[i + j * ItewidthCount].Location = new Point(p1.X + 16, p1.Y);
                            pictureBox[i + j * ItewidthCount].Size = new System.Drawing.Size(52, 52);
                            textBox[i + j * ItewidthCount].Size = new System.Drawing.Size(84, textboxheight);
                            textBox[i + j * ItewidthCount].Location = new Point(p1.X, 94 - textboxheight + p1.Y);
                        }
                    }

                }
                else//设置有几行微件
                {
                    // With no remainder, leftoffset is 0, so this loop places every tile of the
                    // row.
                    for (int i = leftoffset; i < ItewidthCount; i++)//不足一行也好正常行也好，必须先设置间距，以免影响其他微件
                    {
                        if (j * ItewidthCount + i < ItemCout)
                        {
                            if (i + j * ItewidthCount > ItemCout)//不足一行，
                                break;

                            // With no remainder, tile i sits at x = 16 + (gap + 1) * (i + 1) +
                            // 84i. For example, a gap of 25 gives 42 and 152 for the first two
                            // tiles.
                            Point p1 = new Point(16 + (eachitemoffset + 1) * (i + 1) + i * 84, top);

                            this.ItemBounds[j * ItewidthCount + i] = new Rectangle(p1, new Size(84, 94));

                            pictureBox[i + j * ItewidthCount].Location = new Point(p1.X + 16, p1.Y);
                            pictureBox[i + j * ItewidthCount].Size = new System.Drawing.Size(52, 52);
                            textBox[i + j * ItewidthCount].Size = new System.Drawing.Size(84, textboxheight);
                            textBox[i + j * ItewidthCount].Location = new Point(p1.X, 94 - textboxheight + p1.Y);
                            int left3 = 16 + (eachitemoffset + 1) * (i + 1) + i * 84;
                        }
                    }


                }

            }

        }

        private void QuickEntry3_Load(object sender, EventArgs e)
        {

        }

        private void QuickEntry3_SizeChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Mouse over the bare panel between tile controls. LastMouseOnIndex is the tile currently
        /// drawn highlighted, and -1 means none.
        /// </summary>
        private void QuickEntry_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                Point p = e.Location;


                // Tiles are tested in index order, and the first rectangle containing the pointer
                // wins.
                for (int i = 0; i < this.ItemBounds.Length; i++)
                {
                    // The panel gets MouseMove only where no child control covers it. Inside a
                    // tile this fires over the gaps around the icon and caption, and over those
                    // controls Item_MouseEnter does the highlighting.
                    if (this.ItemBounds[i].Contains(p))
                    {
                        // This is the same tile as before. Returning early avoids rebuilding the
                        // brightened bitmap on every move.
                        if (this.LastMouseOnIndex == i)
                        {

                            LastMouseOnIndex = i;
                            return;

                        }
                        if (ImageState[i])
                        {
                            Bitmap NewImage1 = new Bitmap(img[i]);

                            int cof = 20;

                            // Hover is +20 brightness on a copy, so img[i] keeps the original for
                            // restoring.
                            this.BrightnessP(NewImage1, cof);
                            this.pictureBox[i].Image = NewImage1;
                        }
                        else
                        {
                            // Fixed hover icon for tiles whose ImageState is false.
                            this.pictureBox[i].Image = Resources.mo_reng_mo_kuai_2_icon;

                        }
                        // Converts the hex pairs to 85, the hover text grey.
                        textBox[i].ForeColor = Color.FromArgb(Convert.ToInt32("55", 16), Convert.ToInt32("55", 16), Convert.ToInt32("55", 16));

                        // Reached only when the pointer has moved to a different tile, so the
                        // previously highlighted tile goes back to its stored image and black
                        // text.
                        if (LastMouseOnIndex != -1)
                        {
                            pictureBox[LastMouseOnIndex].Image = img[LastMouseOnIndex];
                            textBox[LastMouseOnIndex].ForeColor = Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));
                        }

                        LastMouseOnIndex = i;
                        return;
                    }
                    else//点击事件发生，判断是否将子空间样式恢复
                    {
                        // Tiles before the matching one also reach this branch, so the old
                        // highlight is cleared here first when the new tile's index is above 0.
                        // Moving from tile 1 to tile 3 restores tile 1 while testing tiles 0, 1
                        // and 2.
                        if (LastMouseOnIndex != -1)
                        {
                            pictureBox[LastMouseOnIndex].Image = img[LastMouseOnIndex];
                            textBox[LastMouseOnIndex].ForeColor = Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));
                        }

                    }
                }
                // The pointer is outside every tile, so no tile stays highlighted.
                MouseOnIndex = -1;
                LastMouseOnIndex = -1;



            }
            catch (Exception ee)
            {
                // Failures are logged with the time of day when Func.LogErrorWrite is set.
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   QuickEntry_MouseMove:" + ee.Message);
            }
        }


        /// <summary>
        /// Only records the pressed tile and shows the pressed look (-20 brightness, grey text).
        /// The action runs on mouse-up.
        /// </summary>
        private void QuickEntry_MouseDown(object sender, MouseEventArgs e)
        {

            Point p = e.Location;

            for (int i = 0; i < this.ItemBounds.Length; i++)
            {

                if (this.ItemBounds[i].Contains(p))
                {
                    // Remembered for QuickEntry_MouseUp, which restores this tile and runs its
                    // action.
                    this.ClickIndex = i;
                    if (ImageState[i])
                    {
                        Bitmap NewImage1 = new Bitmap(img[i]);

                        int cof = -20;

                        this.BrightnessP(NewImage1, cof);
                        this.pictureBox[i].Image = NewImage1;
                    }
                    else
                    {
                        // Fixed pressed icon for tiles whose ImageState is false.
                        this.pictureBox[i].Image = Resources.mo_reng_mo_kuai_3_icon;

                    }
                    // Converts the hex pairs to 119, the pressed text grey.
                    textBox[i].ForeColor = Color.FromArgb(Convert.ToInt32("77", 16), Convert.ToInt32("77", 16), Convert.ToInt32("77", 16));
                    return;
                }
            }

            // A press outside every tile clears the pending click.
            ClickIndex = -1;

        }


       //自定义值得URL跳转处理
        public string UrlJudge1(string url,string ppId,string mid,string mokuaiid)
        {
            // Variant of UrlJudge with two address rules. Addresses containing generaeteAuthCode
            // get their code from a synchronous http.HttpGet1 call, and any other address gets
            // ppId and mid appended. Null or empty input gives null.
            if (!string.IsNullOrEmpty(url))
            {
                if (url.Contains("generaeteAuthCode"))
                {
                    string urltemp = url;
                    string[] aaa = urltemp.Split('?');
                    // Same split as UrlJudge: the endpoint is before '?', and the return address
                    // follows the first '='.
                    string[] bbb = aaa[1].Split('=');
                    string url1 = aaa[0];

                    string returnurl = bbb[1];
                    // The auth request names the user through userId.
                    string para = "scope=snsapi_base&ppId=" + ppId + "&userId=" + Func.PersonInfo.memId;

                    // HttpGet1 is called directly, so this method waits on the calling thread for
                    // the reply.
                    string sss = http.HttpGet1(url1, para);


                    string authCode = "";
                    if (!string.IsNullOrEmpty(sss))
                    {

                        JObject oo = JObject.Parse(sss);
                        // Throws when the reply is not JSON or has no "code", and the caller's
                        // catch then swallows the click.
                        authCode = oo["code"].ToString();
                    }


                    // When the service returns nothing, authCode stays empty and the address still goes
                    // out with "authCode=".
                    string parameter = "authCode=" + authCode + "&mid=" + mokuaiid;

                    // parameter always starts with "authCode=", so the '?' is always added.
                    string urlresult = returnurl + (parameter == "" ? "" : "?") + parameter;

                    return urlresult;
                }
                else
                {
                    // A '?' after the first character means a query exists, so the new pairs join
                    // with '&'. For example, "page?a=1" becomes "page?a=1&ppId=P&mid=M".
                    if (url.IndexOf("?")>0)
                    {
                        url = url + "&ppId=" + ppId + "&mid=" + mid;
                    }    
                    else
                    {
                        url = url + "?ppId=" + ppId + "&mid=" + mid;
                    }

                      return url;
                }
            }
            return null;

        }  
      
        
        /// <summary>
        /// Builds the address a tile opens.
        /// </summary>
        public string UrlJudge(string url, string ppId, string mid, string mokuaiid)
        {
            //authcode获取
            if (!string.IsNullOrEmpty(url))
            {
                // In the callers here, ppId is companyid, mid is the user's memId and mokuaiid is
                // the module id. Only this auth-code branch sends the module id.
                if (url.Contains("generaeteAuthCode"))
                {
                    string urltemp = url;
                    // The url must contain '?' and an '=' after it, or indexing throws. For
                    // "host/generaeteAuthCode?ret=page", the endpoint is "host/generaeteAuthCode"
                    // and the return url is "page". The return url ends at the next '=', and
                    // everything after a second '?' is dropped.
                    string[] aaa = urltemp.Split('?');
                    string[] bbb = aaa[1].Split('=');
                    string url1 = aaa[0];

                    string returnurl = bbb[1];
                    // The auth request identifies the user by memId.
                    string para = "scope=snsapi_base&ppId=" + ppId + "&userId=" + Func.PersonInfo.memId;


                    // Handle 1 is set up front, and the wait is on handle 0 alone, which QueryUrl
                    // sets. The caller blocks until then, with
                    // no timeout.
                    System.Threading.ManualResetEvent[] manualEvents = new System.Threading.ManualResetEvent[2];
                    // Both events start unset. Only handle 0 is handed to QueryUrl.
                    for (int i = 0; i < 2; i++)
                    {
                        manualEvents[i] = new System.Threading.ManualResetEvent(false);
                    }
                    manualEvents[1].Set();
                    UrlQueryPara paras = new UrlQueryPara(url1, manualEvents[0], para);
                    // QueryUrl runs on a pool thread and writes its result into paras before
                    // setting the event.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(QueryUrl), paras);
                    manualEvents[0].WaitOne();

                    // SearchResult is 2 only after QueryUrl parsed a "code" field. Anything else
                    // means no usable code.
                    if (paras.SearchResult == 2)
                    {
                        // For return address "page", code "abc" and module "7", the result is
                        // "page?authCode=abc&mid=7".
                        string parameter = "authCode=" + paras.code + "&mid=" + mokuaiid;

                        string urlresult = returnurl + (parameter == "" ? "" : "?") + parameter;

                        return urlresult;
                    }
                    else
                    {
                        return null;
                    }
                }
                else if (url.Contains("generaeteCommon"))
                {
                    // The pairs follow a '?' even if url already has a query.
                    // "host/generaeteCommon" with P and M gives
                    // "host/generaeteCommon?scope=snsapi_base&ppId=P&mid=M".
                    string para = "scope=snsapi_base&ppId=" + ppId + "&mid=" + mid;

                    string urlresult = url + (para == "" ? "" : "?") + para;

                    return urlresult;
                }
                else
                {
                    // This is a substring test, so any url with "http" anywhere in it counts as
                    // external. The "https" test is already covered by "http".
                    if (url.Contains("http") || url.Contains("https"))//如果本身是外部地址
                    {
                        // External addresses are opened unchanged, without ppId or mid.
                        return url;
                    }
                    else
                    {
                        // Relative addresses are joined to Func.AddUrl without adding a separator,
                        // so url must fit onto its end as it stands.
                        string  urladd = Func.AddUrl + url;
                        // Exact match only. A leading slash or a query string falls through to the
                        // branch below.
                        if (url== "lg/member/loginindex")//类似用户中心，直接跳转
                        {
                            return urladd;
                        }
                        else
                        {
                            string para = "scope=snsapi_base&ppId=" + ppId + "&mid=" + mid;

                            // For "app/list" the result is Func.AddUrl +
                            // "app/list?scope=snsapi_base&ppId=P&mid=M".
                            string urlresult = urladd + (para == "" ? "" : "?") + para;

                            return urlresult;
                        }


                    }
                }
            }
            // Null or empty input gives null.
            return null;
        }

        /// <summary>
        /// 加异步校验
        /// </summary>
        public void QueryUrl(object ss)
        {

            // Runs on a pool thread for UrlJudge. It must set ManualResetEvent1 on every path it
            // returns through, or UrlJudge waits forever.
            UrlQueryPara para=(UrlQueryPara)ss;

            // This request is built here and handed to http.HttpGet together with the same url and
            // query.
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(para.url +(para.para == "" ? "" : "?")+ para.para);

            // The reply text from http.HttpGet decides which outcome below is taken.
            string result = http.HttpGet(para.url, para.para, req);

            if (string.IsNullOrEmpty(result))
            {
                // The event is set before SearchResult is written. The field already holds -1 from
                // the constructor, so UrlJudge reads -1 either way.
                para.ManualResetEvent1.Set();
                para.SearchResult = -1;
            }

            else
            {

                // A reply containing this text is treated as a failure (-1) without parsing.
                if (result.Contains("需要登录"))
                {
                    para.ManualResetEvent1.Set();
                    para.SearchResult = -1;
                    // Returns right after signalling, leaving code empty.
                    return;
                }

                // If parsing fails, the result stays -1 and the event is still set.
                try
                {
                    // The parse and the "code" look-up both sit inside the try, so a non-JSON
                    // reply, or one without "code", ends as -1.
                    JObject oo = JObject.Parse(result);
                    para.code = oo["code"].ToString();
                    para.SearchResult = 2;
                }
                catch
                {
                    para.SearchResult = -1;
                }
                // Set after the result fields are written, so UrlJudge sees their final values
                // once WaitOne returns.
                para.ManualResetEvent1.Set();


            }


        }

        /// <summary>
        /// Wraps the url in double quotes so Process.Start passes it to iexplore.exe as one
        /// argument even with spaces. Embedded quotes become %22 so they cannot end the argument
        /// early. Null and empty are returned as they are.
        /// </summary>
        private static string QuoteUrlArgument(string url)
        {
            if (string.IsNullOrEmpty(url))
                return url;
            // For a"b the argument becomes "a%22b", outer quotes included.
            return "\"" + url.Replace("\"", "%22") + "\"";
        }

        /// <summary>
        /// Handles a click released on the panel background inside a tile's bounds, using the index
        /// stored by QuickEntry_MouseDown. -1 means the press was outside every tile.
        /// </summary>
        private void QuickEntry_MouseUp(object sender, MouseEventArgs e)
        {

            //判断是否在Icon中
            Point p = e.Location;

            if (this.ClickIndex != -1)//鼠标松开时该事件有发生
            {

                // The pressed look is removed first, whatever the action does next.
                pictureBox[this.ClickIndex].Image = img[this.ClickIndex];
                textBox[ClickIndex].ForeColor = Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));//设置模块为黑色

                // Looked up by the tile index recorded at press time.
                string url = ModuleUrl[this.ClickIndex];
                string  mid = ModuleID[this.ClickIndex];
                // Any exception from building the address or starting IE is swallowed, and the
                // timer is not started for that click.
                try
                {
                    if (ModuleClickType[this.ClickIndex] == _ChatPanel.QuickEntryControl.ModuleClickType.OpenUrl)
                    {
                        // Blocks on the auth-code fetch before IE starts. A null result is quoted
                        // as null, and IE starts without a url.
                        urltemp[ClickIndex] = UrlJudge(url, companyid, Func.PersonInfo.memId, mid);
                        // Existing IE windows are closed first, so the timer's search by
                        // Func.LoginUrl meets only the window started here.
                        IEUtil.closeAllIEProcess();//　关闭已经启动的web引擎

                        System.Diagnostics.Process.Start("iexplore.exe", QuoteUrlArgument(urltemp[ClickIndex]));
                        // The timer then fills in the portal login form once it appears, for at
                        // most 30 s from LastLoginTime when no such window shows up.
                        timer1.Enabled = true;
                        LastLoginTime = DateTime.Now;
                    }
                    else if (ModuleClickType[this.ClickIndex] == _ChatPanel.QuickEntryControl.ModuleClickType.SHowNewForm)
                    {
                        if (ClickOpenYuanChengLogin != null)
                        {
                            solnotra.About.ClickMoreItemEventArgs ee = new solnotra.About.ClickMoreItemEventArgs(About.ClickMoreType.OpenYuanChengLogin);
                            ee.companyid = companyid;
                            // Raised synchronously, so the handler runs before this method
                            // continues.
                            this.ClickOpenYuanChengLogin.Invoke(null, ee);
                        }
                    }

                }
                catch
                {

                }
                MouseOnIndex = -1;
            }

        }

        /// <summary>
        /// 打开网页回调
        /// </summary>
        /// <param name="pDisp"></param>
        /// <param name="URL"></param>
        private void IE_DocumentComplete(object pDisp, ref object URL)
        {
            try
            { 

            }
            catch
            { }
        }



        /// <summary>
        /// The admin button and its label share these four handlers. Every state is ignored while
        /// the admin entry is disabled.
        /// </summary>
        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            if (EnableGuanLiYuan)
            {
                this.pictureBox1.Image = global::solnotra.Properties.Resources.guan_li_yuan_2;
                // Hex bb gives 187, a darker grey than the resting 204.
                this.labelguanliyuan.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
            }
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            if (EnableGuanLiYuan)
            {
                this.pictureBox1.Image = global::solnotra.Properties.Resources.guan_li_yuan_1;
                // Back to the resting icon and grey 204.
                this.labelguanliyuan.ForeColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
            }
        }

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            if (EnableGuanLiYuan)
            {
                this.pictureBox1.Image = global::solnotra.Properties.Resources.guan_li_yuan_3;
                // Hex dd gives 221, a lighter grey while pressed.
                this.labelguanliyuan.ForeColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16));
            }
        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            if (EnableGuanLiYuan)
            {
                this.pictureBox1.Image = global::solnotra.Properties.Resources.guan_li_yuan_1;
                this.labelguanliyuan.ForeColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));

                try
                {
                   // Opens the portal login page in IE. The timer then fills in the credentials
                   // and submits once the page's hidden code is present.
                   ShellExecute(0, "open", "iexplore.exe", Func.LoginUrl, null, (int)ShowWindowCommands.SW_SHOWNORMAL);

                    // Starts the fill-in polling, and its 30-second window counts from now.
                    timer1.Enabled = true;
                    LastLoginTime = DateTime.Now;
                    currentindex = -1;
                }
                catch
                {
                }

            }
        }

        //打开指定网页
        private void OpenUrl(string URL)
        {
            // Same blocking sequence as OpenUrl1, run on the calling thread: open URL in a new
            // visible IE, wait for loading, wait for hiddenCode, fill in the form and click login.
            // A call on the UI thread holds that thread until the waits end.
            try
            {
                InternetExplorer myie = new InternetExplorer();

                object Url = 2;

                object TargetFrameName = "_self";

                object PostData = "";

                object Headers = "";

                myie.Visible = true;

                myie.Navigate(URL, ref Url, ref TargetFrameName, ref PostData, ref Headers);

                DateTime st = DateTime.Now;
                while (true)
                {
                    // Polls once a second. The 10 s limit only applies while no window matching
                    // Func.LoginUrl exists, so with one open this waits until loading completes.
                    Thread.Sleep(1 * 1000);
                    if (myie.ReadyState == tagREADYSTATE.READYSTATE_COMPLETE)
                    {
                        break;
                    }
                    InternetExplorer ie1 = getWindowObject(Func.LoginUrl);
                    if (ie1 == null)
                    {
                        if ((DateTime.Now - st).TotalSeconds > 10)
                        {
                            break;
                        }
                    }
                };
                // Both waits can also end by time limit. In that case the form is filled in with
                // whatever hiddenCode held, possibly an empty value.
                mshtml.IHTMLDocument3 htmlDoc = (mshtml.IHTMLDocument3)myie.Document;
                string hiddencode1 = "";
                mshtml.IHTMLInputElement IHTMLInputText1 = null;



                //循环判断直到密码出现
                st = DateTime.Now;
                // Unlike the load wait, this loop polls without pausing until hiddenCode has a
                // value.
                while (true)
                {
                    // A page without hiddenCode makes reading value throw here, which ends the
                    // method in its catch.
                    IHTMLInputText1 = (mshtml.IHTMLInputElement)htmlDoc.getElementById("hiddenCode");
                    if (!string.IsNullOrEmpty(IHTMLInputText1.value))
                    {
                        hiddencode1 = IHTMLInputText1.value;
                        break;
                    }
                    InternetExplorer ie1 = getWindowObject(Func.LoginUrl);
                    if (ie1 == null)
                    {
                        if ((DateTime.Now - st).TotalSeconds > 10)
                        {
                            break;
                        }
                    }

                }


                // Uses the same ids as the other fill-ins: user id, password, code and company id,
                // then the login click.
                mshtml.IHTMLInputElement IHTMLInputText = (mshtml.IHTMLInputElement)htmlDoc.getElementById(userid);
                IHTMLInputText.value = Func.PersonInfo.memId;

                IHTMLInputText = (mshtml.IHTMLInputElement)htmlDoc.getElementById(passwordid);
                IHTMLInputText.value = Func.PersonInfo.password;

                IHTMLInputText = (mshtml.IHTMLInputElement)htmlDoc.getElementById(passwordid);
                IHTMLInputText.value = Func.PersonInfo.password;

                IHTMLInputText = (mshtml.IHTMLInputElement)htmlDoc.getElementById(codeid);

                IHTMLInputText.value = hiddencode1;

                IHTMLInputText = (mshtml.IHTMLInputElement)htmlDoc.getElementById(hidecod);
                IHTMLInputText.value = companyid;

                htmlDoc.getElementById(loginid).click();
            }
            catch(Exception ee)
            {
                if (Func.LogErrorWrite)
                {
                      
                }
            }

        }



        #region 方式2-JS WebControl 失效
        /// <summary>
        /// Tile controls carry their index in their Name, e.g. "PictureBox3" or "TextBox3" gives 3.
        /// Any other Name leaves -1, and the array access throws into the empty catch.
        /// </summary>
        private void Item_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                string name = ((Control)sender).Name;
                int index = -1;
                if (name.Contains("PictureBox"))
                {
                    // "PictureBox12" gives Substring(10, 2) = "12", so the index is 12. "TextBox3"
                    // gives Substring(7, 1) = "3".
                    index = Convert.ToInt32(name.Substring("PictureBox".Length, name.Length - "PictureBox".Length));
                }
                else if (name.Contains("TextBox"))
                {
                    index = Convert.ToInt32(name.Substring("TextBox".Length, name.Length - "TextBox".Length));
                }
                // Marks this tile as the highlighted one, so QuickEntry_MouseMove and
                // Item_MouseLeave can restore it later.
                this.LastMouseOnIndex = index;
                if (ImageState[index])
                {
                    Bitmap NewImage1 = new Bitmap(img[index]);

                    int cof = 20;

                    this.BrightnessP(NewImage1, cof);
                    this.pictureBox[index].Image = NewImage1;
                }
                else
                {
                    this.pictureBox[index].Image = Resources.mo_reng_mo_kuai_2_icon;

                }

                // Hover text grey 85, the same shade QuickEntry_MouseMove uses.
                textBox[index].ForeColor = Color.FromArgb(Convert.ToInt32("55", 16), Convert.ToInt32("55", 16), Convert.ToInt32("55", 16));

            }
            catch
            {

            }

        }


        private void Item_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                string name = ((Control)sender).Name;
                int index = -1;
                if (name.Contains("PictureBox"))
                {
                    index = Convert.ToInt32(name.Substring("PictureBox".Length, name.Length - "PictureBox".Length));
                }
                else if (name.Contains("TextBox"))
                {
                    index = Convert.ToInt32(name.Substring("TextBox".Length, name.Length - "TextBox".Length));
                }
                // MouseLeave also fires when the pointer moves from the icon onto its own label.
                // The highlight is kept while the pointer is still inside the tile's bounds.
                Point p = this.PointToClient(Control.MousePosition);
                if (!this.ItemBounds[index].Contains(p))
                {

                    // Clearing LastMouseOnIndex here means QuickEntry_MouseMove will not restore
                    // this tile a second time.
                    this.LastMouseOnIndex = -1;
                    pictureBox[index].Image = img[index];
                    textBox[index].ForeColor = Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));

                }
            }
            catch
            {

            }
        }
          
        private void Item_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
              
                // Only changes the look, and no index is stored. Under mouse capture the release
                // goes to the same control, and Item_MouseUp parses the index again from its Name.
                string name = ((Control)sender).Name;
                int index = -1;
                if (name.Contains("PictureBox"))
                {
                    index = Convert.ToInt32(name.Substring("PictureBox".Length, name.Length - "PictureBox".Length));
                }
                else if (name.Contains("TextBox"))
                {
                    index = Convert.ToInt32(name.Substring("TextBox".Length, name.Length - "TextBox".Length));
                }
                
                if (ImageState[index])
                {
                    Bitmap NewImage1 = new Bitmap(img[index]);

                    int cof = -20;

                    this.BrightnessP(NewImage1, cof);
                    this.pictureBox[index].Image = NewImage1;
                }
                else
                {
                    this.pictureBox[index].Image = Resources.mo_reng_mo_kuai_3_icon;

                }
                textBox[index].ForeColor = Color.FromArgb(Convert.ToInt32("77", 16), Convert.ToInt32("77", 16), Convert.ToInt32("77", 16));



            }
            catch
            {

            }


        }

        public  void  SetTimer()
        {
            // Stops a pending login fill-in from outside the panel. A later tile or admin click
            // starts it again.
            this.timer1.Enabled = false;
        }

        /// <summary>
        /// Restores the normal look, then runs the tile's action. OpenUrl modules fetch the
        /// address, close all IE windows and start IE for the login timer. SHowNewForm modules
        /// raise ClickOpenYuanChengLogin.
        /// </summary>
        private void Item_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                string name = ((Control)sender).Name;
                int index = -1;
                if (name.Contains("PictureBox"))
                {
                    index = Convert.ToInt32(name.Substring("PictureBox".Length, name.Length - "PictureBox".Length));
                }
                else if (name.Contains("TextBox"))
                {
                    index = Convert.ToInt32(name.Substring("TextBox".Length, name.Length - "TextBox".Length));
                }

                // The tile returns to its stored image and black text before the action runs.
                pictureBox[index].Image = img[index];
                textBox[index].ForeColor = Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));

                if (ModuleClickType[index] == _ChatPanel.QuickEntryControl.ModuleClickType.OpenUrl)
                {
                    string url = ModuleUrl[index];

                    string mid = ModuleID[index];

                    try
                    {
                        // Any exception from UrlJudge or from starting IE lands in the empty catch
                        // below, so the timer is not started for that click.
                        try
                        {
                        urltemp[index] = UrlJudge(url, companyid, Func.PersonInfo.memId, mid);
                        // Records which tile launched the login.
                        currentindex = index;
                        IEUtil.closeAllIEProcess();//　关闭已经启动的web引擎
                        System.Diagnostics.Process.Start("iexplore.exe", QuoteUrlArgument(urltemp[index]));
                            // The timer starts only after iexplore.exe was launched without an
                            // exception.
                            timer1.Enabled = true;
                            LastLoginTime = DateTime.Now;
                        }
                        catch
                        {

                        }
                    }

                    catch
                    {
                    }
                }
                else if (ModuleClickType[index] == _ChatPanel.QuickEntryControl.ModuleClickType.SHowNewForm)
                {
                    if (ClickOpenYuanChengLogin != null)
                    {
                        solnotra.About.ClickMoreItemEventArgs ee = new solnotra.About.ClickMoreItemEventArgs(About.ClickMoreType.OpenYuanChengLogin);
                        ee.companyid = companyid;
                        // Raised with a null sender, as in QuickEntry_MouseUp.
                        this.ClickOpenYuanChengLogin.Invoke(null, ee);
                    }

                }
            }
            catch
            {
            }
        }
      
        /// <summary>
        /// Returns the last shell window whose address begins with ieWindowName, or null for an empty
        /// name. ShellWindows also lists Explorer folder windows, which are not filtered here.
        /// </summary>
        private InternetExplorer getWindowObject(string ieWindowName)
        {
            if (ieWindowName == string.Empty || ieWindowName.Equals(""))
                return null;
            else
            {
                InternetExplorer ieWindow = null;
                // ShellWindows lists the open shell and browser windows at the moment of the call,
                // so each call sees a fresh list.
                SHDocVw.ShellWindows shellWindows = new ShellWindows();

                foreach (InternetExplorer ie in shellWindows)
                {
                    // Prefix test with ordinal comparison, so case must match. When several
                    // windows match, the last one enumerated is kept.
                    if (ie.LocationURL.StartsWith(ieWindowName, StringComparison.Ordinal))
                        ieWindow = ie;
                }
                return ieWindow;
            }

        }

        /// <summary>
        /// Quits every IE window whose address contains url, compared case-insensitively. Only
        /// windows run by iexplore are touched.
        /// </summary>
        public static void CloseIeByUrl(string url)
        {
            SHDocVw.ShellWindows shellWindows = new ShellWindows();
            string filename;
            foreach (InternetExplorer ie in shellWindows)
            {
                // FullName is the path of the host executable. Only its name without extension is
                // compared.
                filename = Path.GetFileNameWithoutExtension(ie.FullName).ToLower();

                if (filename.ToLower().Equals("iexplore"))
                {
                    // Both sides are lower-cased, so "Login" matches "login". This is a substring
                    // test, not a prefix test as in getWindowObject.
                    if (ie.LocationURL.ToLower().Contains(url.ToLower()))
                    {
                        ie.Quit();
                    }
                }
            }
        }

        /// <summary>
        /// Shows the element when isShow is "true" and hides it for any other value. The element
        /// must be an HTML text input.
        /// </summary>
        private void isShowOrHiddenIEInput(string ieWindowName, string ieInputName, string isShow)
        {

            InternetExplorer ie = getWindowObject(ieWindowName);
            // Does nothing when no window matches ieWindowName.
            if (ie != null)
            {
                mshtml.HTMLDocument doc = (mshtml.HTMLDocument)ie.Document;

                // Exact, case-sensitive comparison, so "True" hides the element.
                if (isShow.Equals("true"))
                {
                    ((mshtml.HTMLInputTextElement)doc.getElementById(ieInputName)).style.display = "block";
                }
                else
                {
                    ((mshtml.HTMLInputTextElement)doc.getElementById(ieInputName)).style.display = "none";
                }
            }
        }


        /// <summary>
        /// Sets the value of a text input on the window matched by ieWindowName. Nothing happens
        /// when no window matches.
        /// </summary>
        private void txtIEInput(string ieWindowName, string ietxtInputName, string txt)
        {
            // Finds the window again on every call, so each of the four calls in timer1_Tick
            // enumerates the shell windows.
            InternetExplorer ie = getWindowObject(ieWindowName);

            if (ie != null)
            {
                // A missing element makes the cast yield null, and the assignment throws to the
                // caller.
                mshtml.HTMLDocument doc = (mshtml.HTMLDocument)ie.Document;
                ((mshtml.HTMLInputTextElement)doc.getElementById(ietxtInputName)).value = txt;
            }
        }


        /// <summary>
        /// Clicks the element with id btntxt on the matched window. The element is cast to a text
        /// input type before clicking.
        /// </summary>
        public void SearchbtnInbaidu(string ieWindowName, string btntxt)
        {
            InternetExplorer ie = getWindowObject(ieWindowName);

            // Like txtIEInput, this does nothing when no window matches.
            if (ie != null)
            {
                mshtml.HTMLDocument doc = (mshtml.HTMLDocument)ie.Document;
                ((mshtml.HTMLInputTextElement)doc.getElementById(btntxt)).click();
            }
        }

        /// <summary>
        /// Runs every 500 ms while enabled.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                // Each tick looks for a window at Func.LoginUrl. The form is filled in only once
                // that window has finished loading and its hiddenCode has a value.
                InternetExplorer ie1 = getWindowObject(Func.LoginUrl);
                if (ie1 != null)
                {
                    if (ie1.ReadyState == tagREADYSTATE.READYSTATE_COMPLETE)
                    {
                        mshtml.HTMLDocument doc1 = (mshtml.HTMLDocument)ie1.Document;
                        string sss = doc1.documentElement.innerHTML;
                        // A page without a hiddenCode element throws here into the empty catch,
                        // and the next tick tries again.
                        string hiddencode1 = ((mshtml.HTMLInputTextElement)doc1.getElementById("hiddenCode")).value;
                        if (string.IsNullOrEmpty(hiddencode1))
                        {
                            // The page has not produced its code yet, so the next tick tries
                            // again.
                            return;
                        }
                        // The four fields and the click each go through a fresh window look-up by
                        // Func.LoginUrl.
                        txtIEInput(Func.LoginUrl, userid, Func.PersonInfo.memId);
                        txtIEInput(Func.LoginUrl, passwordid, Func.PersonInfo.password);
                        txtIEInput(Func.LoginUrl, codeid, hiddencode1);
                        txtIEInput(Func.LoginUrl, hidecod, companyid);
                        SearchbtnInbaidu(Func.LoginUrl, loginid);
                        // Stopping the timer after the click keeps the form from being submitted
                        // again on later ticks.
                        timer1.Enabled = false;
                        // Cookies are cleared only after the click has been sent.
                        IEUtil.CleanCookie();//清楚缓存
                    }
                }
                else
                {
                    DateTime currentTime = DateTime.Now;
                    // At the 500 ms interval this is about 60 ticks without a login window. The
                    // limit is checked only on ticks where no such window is found.
                    if ((currentTime - LastLoginTime).TotalSeconds > 30)
                    {
                        timer1.Enabled = false;

                    }
                }
            }
            catch
            {

            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // components owns timer1, so disposing it also stops and releases the timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// Container for timer1, disposed in Dispose.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Builds the designer layout: the title label, the admin label and icon sharing four mouse
        /// handlers, a 500 ms timer1 and the divider picture box. It also wires the panel's Paint
        /// and mouse handlers and sets the panel's Name to "QuickEntry2".
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.labelguanliyuan = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pictureBoxsplitheng = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplitheng)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.label1.Location = new System.Drawing.Point(0, 8);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(131, 50);
            this.label1.TabIndex = 1;
            this.label1.Text = "百度(中国)有限公司";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelguanliyuan
            // 
            this.labelguanliyuan.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.labelguanliyuan.Location = new System.Drawing.Point(533, 16);
            this.labelguanliyuan.Margin = new System.Windows.Forms.Padding(0);
            this.labelguanliyuan.Name = "labelguanliyuan";
            this.labelguanliyuan.Size = new System.Drawing.Size(44, 17);
            this.labelguanliyuan.TabIndex = 3;
            this.labelguanliyuan.Text = "管理员";
            this.labelguanliyuan.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelguanliyuan.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.labelguanliyuan.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.labelguanliyuan.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            this.labelguanliyuan.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // pictureBoxsplitheng
            // 
            this.pictureBoxsplitheng.Image = global::solnotra.Properties.Resources.biao_ti_lan_fen_ge_xian;
            this.pictureBoxsplitheng.Location = new System.Drawing.Point(15, 61);
            this.pictureBoxsplitheng.Name = "pictureBoxsplitheng";
            this.pictureBoxsplitheng.Size = new System.Drawing.Size(515, 25);
            this.pictureBoxsplitheng.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxsplitheng.TabIndex = 4;
            this.pictureBoxsplitheng.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::solnotra.Properties.Resources.guan_li_yuan_1;
            this.pictureBox1.Location = new System.Drawing.Point(505, 11);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(25, 25);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // QuickEntry3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBoxsplitheng);
            this.Controls.Add(this.labelguanliyuan);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "QuickEntry2";
            this.Size = new System.Drawing.Size(600, 542);
            this.Load += new System.EventHandler(this.QuickEntry3_Load);
            this.SizeChanged += new System.EventHandler(this.QuickEntry3_SizeChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.QuickEntry3_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.QuickEntry_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.QuickEntry_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.QuickEntry_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplitheng)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
