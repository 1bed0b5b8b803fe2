/*
 * Shows one company's module shortcuts as a scrollable grid under a header with the company name,
 * a refresh button and an optional administrator button, and opens the chosen module in an
 * external browser process. The constructor or Init fills the grid from the company's module list
 * and, when modules exist, starts a single worker thread that polls TaskQueue. A grid click
 * replaces whatever is queued with one Task. The worker dequeues it, may prompt for a runtime
 * install, builds the start address with UrlJudge, closes running browser processes and launches
 * the browser with a comma-joined argument string. The paint handler redoes the layout for the
 * current Modulestate, and Dispose ends the worker loop.
 */
using _ChatPanel;
using ESBasic;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using OMCS.Passive;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Net;
using System.Web.Security;

namespace solnotra.RightPanel
{
    /// <summary>
    /// 快捷操作面板
    /// </summary>
    public class QuickEntry1 : System.Windows.Forms.UserControl
    {
        #region 字段
        private Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Label labelguanliyuan;
        /// <summary>
        /// Horizontal divider under the header; every centered placement of the empty-state picture
        /// measures the free area from its bottom edge down.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBoxsplitheng;
        private System.Windows.Forms.PictureBox pictureBoxnomodule;
        private Label labelrefresh;
        private System.Windows.Forms.PictureBox pictureBoxrefresh;
        private Label labelnomodule;
        /// <summary>
        /// Scratch list used only while items are built; it is emptied again once the grid items
        /// hold their images.
        /// </summary>
        private ImageList imageList1;
        private QuickEntryControl quickEntryControl1;
        /// <summary>
        /// pubActId of the current company. It is sent with refresh and "more" events, passed to
        /// UrlJudge as ppId and put into the browser's argument string, and each Init replaces it.
        /// </summary>
        string companyid = "";
        string companyname = "";
        /// <summary>
        /// When false, the admin icon and label are hidden and all four of their mouse handlers do
        /// nothing.
        /// </summary>
        private bool EnableGuanLiYuan = true;
        /// <summary>
        /// Extra gap kept to the right of the admin label during layout; nothing in this class
        /// changes it from 0.
        /// </summary>
        private int RightMargin = 0;
        private System.Windows.Forms.PictureBox pictureBoxfailed;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Held by the worker thread while it takes a task off TaskQueue.
        /// </summary>
        static private object LockTask = new object();
        /// <summary>
        /// One pending request to open a module, copied as strings from a grid click; its four
        /// fields feed UrlJudge's url, mokuaiid, type and ismenu parameters.
        /// </summary>
        public class Task
        {
            public string url = "";
            public string mokuaiid = "";
            public string type = "";
            public string ismenu = "";
            public Task(string url1, string mokuaiid1, string type1, string ismenu1)
            {
                url = url1; mokuaiid = mokuaiid1; type = type1; ismenu = ismenu1;
            }
        }
        //后台线程执行任务
        //线程开关
        private bool ThreadEnabled = true;
        //新建线程用于更新数据
        private Thread newThread = null;
        //任务队列
        private System.Collections.Generic.Queue<Task> TaskQueue = null;
        /// <summary>
        /// Held by the click handler while it clears TaskQueue and enqueues. TaskQueue stays null
        /// until a ModuleExit state starts the worker, and newThread runs Updateiexplorer until
        /// ThreadEnabled turns false.
        /// </summary>
        static private object lockobj = new object();
        #endregion

        /// <summary>
        /// 获取当前企业ID
        /// </summary>
        public string GetCompanyID()
        {
            return companyid;
        }

        #region 构造函数
        /// <summary>
        /// Does not call InitializeComponent, so every child control stays null in an instance
        /// built this way.
        /// </summary>
        public QuickEntry1()
        {
        }

        /// <summary>
        /// Builds the panel for one company. SetUIFont runs after InitializeComponent, so its
        /// AutoScaleMode.None replaces the designer's font scaling. For ModuleExit it fills the
        /// grid and always starts a new worker thread. For the other two states it shows a centered
        /// picture and message instead, starts no worker and leaves TaskQueue null.
        /// </summary>
        public QuickEntry1(XmlHelper.MyCommpany Commpany, bool EnableGuanLiYuan1, Modulestate Modulestate1)
        {
            InitializeComponent();
            try
            {
                // Double buffering with painting only in WM_PAINT avoids flicker. ResizeRedraw
                // makes every resize repaint, which reruns the layout in QuickEntry3_Paint.
                this.SetStyle(ControlStyles.ResizeRedraw, true);
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true); //减少闪烁
                this.SetStyle(ControlStyles.AllPaintingInWmPaint, true); //禁止擦除背景.
                this.SetStyle(ControlStyles.UserPaint, true);
                this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
                quickEntryControl1.BackColor = Color.White;
                // Grid clicks go to HandleQuickEntryClick, which either queues a Task or raises
                // ClickSend.
                quickEntryControl1.ClickSend += new _ChatPanel.QuickEntryControl.ClickVScrollHandler(this.HandleQuickEntryClick); //点击
                // Slider grays per channel: 238 when idle (hex ee), 221 under the mouse (dd), 204
                // while pressed (cc).
                quickEntryControl1.ScrollSliderDefaultColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
                quickEntryControl1.ScrollSliderInColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16));
                quickEntryControl1.ScrollSliderDownColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                this.SetUIFont();

                labelrefresh.ForeColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                labelnomodule.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
                // Commpany is dereferenced here, before the null test further down, so a null
                // company ends in the catch block with nothing filled in.
                companyid = Commpany.pubActId;
                companyname = Commpany.name;
                state1 = Modulestate1;
                this.BackColor = Color.White;
                label1.BackColor = Color.FromArgb(Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16));
                label1.ForeColor = Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));
                label1.Text = Commpany.name;
                EnableGuanLiYuan = EnableGuanLiYuan1;
                labelguanliyuan.ForeColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                // The admin icon and its caption are shown or hidden together.
                if (EnableGuanLiYuan)
                {
                    pictureBox1.Visible = true;
                    labelguanliyuan.Visible = true;
                }
                else
                {
                    pictureBox1.Visible = false;
                    labelguanliyuan.Visible = false;
                }

                if (Modulestate1 == Modulestate.ModuleExit)
                {
                    pictureBoxnomodule.Visible = false;
                    labelnomodule.Visible = false;
                    pictureBoxfailed.Visible = false;
                    //显示模块数据
                    if (Commpany != null && Commpany.Module != null && Commpany.Module.Count > 0)
                    {
                        // Clearing first means the key i.ToString() can only refer to module i of
                        // this list, never to an image left from an earlier fill.
                        imageList1.Images.Clear();
                        for (int i = 0; i < Commpany.Module.Count; i++)
                        {
                            // The built-in icon is kept when the module has no image of its own.
                            Image img = Properties.Resources.mo_reng_mo_kuai_icon;

                            bool ismodle1 = false;
                            //如果为空，显示本地默认图片
                            if (Commpany.Module[i].image == null)
                            {
                                ismodle1 = true;
                            }
                            else
                            {
                                // Module 3's image, for example, is stored under the key "3" and
                                // then read back. The copy read back is at the list's 52x52
                                // ImageSize, so every grid icon has that size.
                                if (!imageList1.Images.ContainsKey(i.ToString()))
                                {
                                    imageList1.Images.Add(i.ToString(), Commpany.Module[i].image);
                                }
                                img = imageList1.Images[i.ToString()];
                                // ismodle1 ends true when the module has no image, or has one but
                                // an empty imageurl; it is false only when both are present.
                                if (string.IsNullOrEmpty(Commpany.Module[i].imageurl))
                                {
                                    ismodle1 = true;
                                }
                                else
                                {
                                    ismodle1 = false;
                                }
                            }
                            // Click type 0 marks modules whose ModleTypeClick is SHowNewForm; all
                            // others get 1.
                            int type = 1;
                            if (Commpany.Module[i].ModleTypeClick == _ChatPanel.QuickEntryControl.ModuleClickType.SHowNewForm)
                            {
                                type = 0;
                            }
                            // Items are added in module-list order, which sets their order in the
                            // grid.
                            QuickEntryItem item = new QuickEntryItem(img, Commpany.Module[i].name, ismodle1, Commpany.Module[i].isMenu, Commpany.Module[i].type, Commpany.Module[i].id, Commpany.Module[i].url, type);
                            quickEntryControl1.Items.Add(item);
                        }
                    }
                    // The worker runs at below-normal priority and lives until Dispose clears
                    // ThreadEnabled.
                    TaskQueue = new Queue<Task>();
                    newThread = new Thread(new System.Threading.ThreadStart(Updateiexplorer));
                    newThread.Name = "mainquery";
                    newThread.Priority = ThreadPriority.BelowNormal;
                    ThreadEnabled = true;
                    newThread.Start();
                }
                // Shows the failure picture and message and hides the "no visible module" picture.
                if (Modulestate1 == Modulestate.GetModuleFailed)
                {
                    pictureBoxnomodule.Visible = false;
                    labelnomodule.Visible = true;
                    labelnomodule.Text = "获取模块失败";
                    pictureBoxfailed.Visible = true;
                    pictureBoxfailed.Image = Properties.Resources.huo_qu_mo_kuai_shi_bai;
                    pictureBoxfailed.Size = new Size(88, 88);
                    pictureBoxfailed.SizeMode = PictureBoxSizeMode.CenterImage;
                    // The picture and caption are centered as one block in the area below the
                    // divider. With the designer values (height 542, divider at Y 61 and 25 high)
                    // and a 20-pixel caption, availheight is 88+6+20 = 114. The picture then goes
                    // to Y (542-25-61-114)/2+61 = 232 and X (600-88)/2 = 256, with the caption 6
                    // pixels below at Y 326.
                    int availheight = 0;
                    availheight = pictureBoxfailed.Height + 6 + labelnomodule.Height;
                    pictureBoxfailed.Location = new Point((this.Width - pictureBoxfailed.Width) / 2, (this.Height - pictureBoxsplitheng.Height - pictureBoxsplitheng.Location.Y - availheight) / 2 + pictureBoxsplitheng.Location.Y);
                    labelnomodule.Location = new Point((this.Width - labelnomodule.Width) / 2, pictureBoxfailed.Location.Y + pictureBoxfailed.Height + 6);
                }
                // Same centered layout as the failure case, but with the "no visible module"
                // picture and message.
                if (Modulestate1 == Modulestate.NoVisibleModule)
                {
                    pictureBoxfailed.Visible = false;
                    pictureBoxnomodule.Visible = true;
                    labelnomodule.Visible = true;
                    labelnomodule.Text = "无可见应用，请联系企业管理员授权";
                    pictureBoxnomodule.Image = Properties.Resources.zan_wu_ke_jian_mo_kuai;
                    pictureBoxnomodule.Size = new Size(88, 88);
                    labelnomodule.Visible = true;
                    pictureBoxnomodule.SizeMode = PictureBoxSizeMode.CenterImage;
                    int availheight = 0;
                    availheight = pictureBoxnomodule.Height + 6 + labelnomodule.Height;
                    pictureBoxnomodule.Location = new Point((this.Width - pictureBoxnomodule.Width) / 2, (this.Height - pictureBoxsplitheng.Height - pictureBoxsplitheng.Location.Y - availheight) / 2 + pictureBoxsplitheng.Location.Y);
                    labelnomodule.Location = new Point((this.Width - labelnomodule.Width) / 2, pictureBoxnomodule.Location.Y + pictureBoxnomodule.Height + 6);
                }
                // The items already hold their images, so the scratch list is no longer needed.
                imageList1.Images.Clear();
            }
            catch (Exception ex)
            {
                // Any exception ends construction quietly and leaves the panel partly set up. It
                // is logged only when Func.LogErrorWrite is set.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   QuickEntry:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Reloads an existing panel for a company, possibly a different one. It repeats the
        /// constructor's work and also toggles the grid's visibility and sizes it below the
        /// 52-pixel header. Unlike the constructor, it starts the worker only if none exists yet.
        /// </summary>
        public void Init(XmlHelper.MyCommpany Commpany, bool EnableGuanLiYuan1, Modulestate Modulestate1)
        {
            try
            {
                // Old items are removed first, so a company with an empty module list leaves an
                // empty grid.
                quickEntryControl1.Items.Clear();
                companyid = Commpany.pubActId;
                companyname = Commpany.name;
                state1 = Modulestate1;
                int count = this.Controls.Count;
                EnableGuanLiYuan = EnableGuanLiYuan1;
                // Off the UI thread, the same work runs through Invoke, and the caller blocks
                // until the UI thread has finished it.
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        label1.Text = Commpany.name;
                        if (EnableGuanLiYuan)
                        {
                            pictureBox1.Visible = true;
                            labelguanliyuan.Visible = true;
                        }
                        else
                        {
                            pictureBox1.Visible = false;
                            labelguanliyuan.Visible = false;
                        }

                        if (Modulestate1 == Modulestate.ModuleExit)
                        {
                            pictureBoxnomodule.Visible = false;
                            labelnomodule.Visible = false;
                            pictureBoxfailed.Visible = false;
                            quickEntryControl1.Visible = true;
                            //显示模块数据
                            if (Commpany != null && Commpany.Module != null && Commpany.Module.Count > 0)
                            {
                                imageList1.Images.Clear();
                                for (int i = 0; i < Commpany.Module.Count; i++)
                                {
                                    Image img = Properties.Resources.mo_reng_mo_kuai_icon;

                                    bool ismodle1 = false;
                                    //如果为空，显示本地默认图片
                                    if (Commpany.Module[i].image == null)
                                    {
                                        ismodle1 = true;
                                    }
                                    else
                                    {
                                        if (!imageList1.Images.ContainsKey(i.ToString()))
                                        {
                                            imageList1.Images.Add(i.ToString(), Commpany.Module[i].image);
                                        }
                                        img = imageList1.Images[i.ToString()];
                                        if (string.IsNullOrEmpty(Commpany.Module[i].imageurl))
                                        {
                                            ismodle1 = true;
                                        }
                                        else
                                        {
                                            ismodle1 = false;
                                        }
                                    }
                                    int type = 1;
                                    if (Commpany.Module[i].ModleTypeClick == _ChatPanel.QuickEntryControl.ModuleClickType.SHowNewForm)
                                    {
                                        type = 0;
                                    }
                                    QuickEntryItem item = new QuickEntryItem(img, Commpany.Module[i].name, ismodle1, Commpany.Module[i].isMenu, Commpany.Module[i].type, Commpany.Module[i].id, Commpany.Module[i].url, type);
                                    quickEntryControl1.Items.Add(item);
                                }
                                // The grid fills everything under the header: Y 52 onward, and
                                // height minus 52.
                                quickEntryControl1.Size = new Size(this.Width, this.Height - 52);
                                quickEntryControl1.Location = new Point(0, 52);
                            }
                            // The worker starts only the first time a ModuleExit state arrives.
                            // Later calls just drop any pending task, so a module clicked for the
                            // previous company is not opened with the new companyid.
                            if (TaskQueue == null)
                            {
                                TaskQueue = new Queue<Task>();
                                newThread = new Thread(new System.Threading.ThreadStart(Updateiexplorer));
                                newThread.Name = "mainquery";
                                newThread.Priority = ThreadPriority.BelowNormal;
                                ThreadEnabled = true;
                                newThread.Start();
                            }
                            else
                            {
                                TaskQueue.Clear();
                            }
                        }
                        // Hides the grid and centers the failure picture and caption below the
                        // divider, using the same arithmetic as the constructor.
                        if (Modulestate1 == Modulestate.GetModuleFailed)
                        {
                            pictureBoxnomodule.Visible = false;
                            labelnomodule.Visible = true;
                            labelnomodule.Text = "获取模块失败";
                            pictureBoxfailed.Visible = true;
                            quickEntryControl1.Visible = false;
                            int availheight = 0;
                            availheight = pictureBoxfailed.Height + 6 + labelnomodule.Height;
                            pictureBoxfailed.Location = new Point((this.Width - pictureBoxfailed.Width) / 2, (this.Height - pictureBoxsplitheng.Height - pictureBoxsplitheng.Location.Y - availheight) / 2 + pictureBoxsplitheng.Location.Y);
                            labelnomodule.Location = new Point((this.Width - labelnomodule.Width) / 2, pictureBoxfailed.Location.Y + pictureBoxfailed.Height + 6);
                        }
                        // Hides the grid and centers the "no visible module" picture and caption
                        // the same way.
                        if (Modulestate1 == Modulestate.NoVisibleModule)
                        {
                            pictureBoxfailed.Visible = false;
                            pictureBoxnomodule.Visible = true;
                            labelnomodule.Visible = true;
                            quickEntryControl1.Visible = false;
                            labelnomodule.Text = "无可见应用，请联系企业管理员授权";
                            int availheight = 0;
                            availheight = pictureBoxnomodule.Height + 6 + labelnomodule.Height;
                            pictureBoxnomodule.Location = new Point((this.Width - pictureBoxnomodule.Width) / 2, (this.Height - pictureBoxsplitheng.Height - pictureBoxsplitheng.Location.Y - availheight) / 2 + pictureBoxsplitheng.Location.Y);
                            labelnomodule.Location = new Point((this.Width - labelnomodule.Width) / 2, pictureBoxnomodule.Location.Y + pictureBoxnomodule.Height + 6);
                        }
                        imageList1.Images.Clear();
                    }
                        ));
                }
                else
                {
                    // UI-thread branch: the same steps as the Invoke branch, run directly.
                    label1.Text = Commpany.name;
                    if (EnableGuanLiYuan)
                    {
                        pictureBox1.Visible = true;
                        labelguanliyuan.Visible = true;
                    }
                    else
                    {
                        pictureBox1.Visible = false;
                        labelguanliyuan.Visible = false;
                    }
                    if (Modulestate1 == Modulestate.ModuleExit)
                    {
                        pictureBoxnomodule.Visible = false;
                        labelnomodule.Visible = false;
                        pictureBoxfailed.Visible = false;
                        quickEntryControl1.Visible = true;
                        //显示模块数据
                        if (Commpany != null && Commpany.Module != null && Commpany.Module.Count > 0)
                        {
                            imageList1.Images.Clear();
                            for (int i = 0; i < Commpany.Module.Count; i++)
                            {
                                Image img = Properties.Resources.mo_reng_mo_kuai_icon;

                                bool ismodle1 = false;
                                //如果为空，显示本地默认图片
                                if (Commpany.Module[i].image == null)
                                {
                                    ismodle1 = true;
                                }
                                else
                                {
                                    if (!imageList1.Images.ContainsKey(i.ToString()))
                                    {
                                        imageList1.Images.Add(i.ToString(), Commpany.Module[i].image);
                                    }
                                    img = imageList1.Images[i.ToString()];
                                    if (string.IsNullOrEmpty(Commpany.Module[i].imageurl))
                                    {
                                        ismodle1 = true;
                                    }
                                    else
                                    {
                                        ismodle1 = false;
                                    }
                                }
                                int type = 1;
                                if (Commpany.Module[i].ModleTypeClick == _ChatPanel.QuickEntryControl.ModuleClickType.SHowNewForm)
                                {
                                    type = 0;
                                }
                                QuickEntryItem item = new QuickEntryItem(img, Commpany.Module[i].name, ismodle1, Commpany.Module[i].isMenu, Commpany.Module[i].type, Commpany.Module[i].id, Commpany.Module[i].url, type);
                                quickEntryControl1.Items.Add(item);
                            }
                            quickEntryControl1.Size = new Size(this.Width, this.Height - 52);
                            quickEntryControl1.Location = new Point(0, 52);
                        }
                        // Same rule as the Invoke branch: one worker per panel, and a pending task
                        // is discarded on reload.
                        if (TaskQueue == null)
                        {
                            TaskQueue = new Queue<Task>();
                            newThread = new Thread(new System.Threading.ThreadStart(Updateiexplorer));
                            newThread.Name = "mainquery";
                            newThread.Priority = ThreadPriority.BelowNormal;
                            ThreadEnabled = true;
                            newThread.Start();
                        }
                        else
                        {
                            TaskQueue.Clear();
                        }
                    }
                    if (Modulestate1 == Modulestate.GetModuleFailed)
                    {
                        pictureBoxnomodule.Visible = false;
                        labelnomodule.Visible = true;
                        labelnomodule.Text = "获取模块失败";
                        pictureBoxfailed.Visible = true;
                        quickEntryControl1.Visible = false;
                        pictureBoxfailed.Image = Properties.Resources.huo_qu_mo_kuai_shi_bai;
                        pictureBoxfailed.Size = new Size(88, 88);
                        pictureBoxfailed.SizeMode = PictureBoxSizeMode.CenterImage;
                        int availheight = 0;
                        availheight = pictureBoxfailed.Height + 6 + labelnomodule.Height;
                        pictureBoxfailed.Location = new Point((this.Width - pictureBoxfailed.Width) / 2, (this.Height - pictureBoxsplitheng.Height - pictureBoxsplitheng.Location.Y - availheight) / 2 + pictureBoxsplitheng.Location.Y);
                        labelnomodule.Location = new Point((this.Width - labelnomodule.Width) / 2, pictureBoxfailed.Location.Y + pictureBoxfailed.Height + 6);
                    }
                    if (Modulestate1 == Modulestate.NoVisibleModule)
                    {
                        pictureBoxfailed.Visible = false;
                        pictureBoxnomodule.Visible = true;
                        labelnomodule.Visible = true;
                        quickEntryControl1.Visible = false;
                        labelnomodule.Text = "无可见应用，请联系企业管理员授权";
                        pictureBoxnomodule.Image = Properties.Resources.zan_wu_ke_jian_mo_kuai;
                        pictureBoxnomodule.Size = new Size(88, 88);
                        labelnomodule.Visible = true;
                        pictureBoxnomodule.SizeMode = PictureBoxSizeMode.CenterImage;
                        int availheight = 0;
                        availheight = pictureBoxnomodule.Height + 6 + labelnomodule.Height;
                        pictureBoxnomodule.Location = new Point((this.Width - pictureBoxnomodule.Width) / 2, (this.Height - pictureBoxsplitheng.Height - pictureBoxsplitheng.Location.Y - availheight) / 2 + pictureBoxsplitheng.Location.Y);
                        labelnomodule.Location = new Point((this.Width - labelnomodule.Width) / 2, pictureBoxnomodule.Location.Y + pictureBoxnomodule.Height + 6);
                    }
                    imageList1.Images.Clear();
                }
            }
            catch (Exception ex)
            {
                // Logged with the tag QuickEntryInit so it can be told apart from the
                // constructor's log entries.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   QuickEntryInit:" + ex.Message);
                }
            }
        }
        #endregion

        #region 事件属性
        /// <summary>
        /// Signature of ClickSend. Handlers receive null as sender and read the requested action
        /// from the ClickMoreItemEventArgs.
        /// </summary>
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);
        /// <summary>
        /// Raised for the grid's "more" entry (OpenYuanChengLogin) and for the refresh button
        /// (ModuleRefresh). Each time it carries the current companyid.
        /// </summary>
        public event ClickEventHandler ClickSend;

        /// <summary>
        /// 设置字体以匹配系统DPI
        /// </summary>
        private void SetUIFont()
        {
            // 禁用自动校正，防止自动校正把后面的设置搅乱
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            // Sizes here are fixed in pixels, so after AutoScaleMode.None they do not grow with
            // the system DPI.
            pictureBoxrefresh.Size = new Size(14, 14);
            // GraphicsUnit.Pixel makes the text exactly 14 or 12 pixels high at any DPI setting.
            label1.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labelrefresh.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labelguanliyuan.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labelnomodule.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            pictureBox1.Size = new Size(25, 25);
        }
        /// <summary>
        /// Turns a grid click into work. A normal module click becomes a queued Task for the
        /// worker. The "more" entry is passed up through ClickSend instead and never touches the
        /// queue.
        /// </summary>
        void HandleQuickEntryClick(object sender, QuickEntryControl.QuickEntryClickArgs e)
        {
            //type "1":click in        "0":click more
            if (e.clicktype == QuickEntryControl.ModuleClickType.ClickSendDefault)
            {
                // Each click argument is converted to a string, so a null value becomes an empty
                // string rather than null.
                Task task1 = new Task(Convert.ToString(e.moduleur), Convert.ToString(e.mouduleid), Convert.ToString(e.muduletype), Convert.ToString(e.ismenu));
                lock (lockobj)
                {

                    // Clearing before Enqueue keeps at most one task pending, so several quick
                    // clicks open only the last module clicked.
                    TaskQueue.Clear();
                    TaskQueue.Enqueue(task1);
                }
            }
            else if (e.clicktype == QuickEntryControl.ModuleClickType.ClickSendMore)
            {
                // With no subscriber, a "more" click does nothing.
                if (ClickSend != null)
                {
                    About.ClickMoreItemEventArgs e2 = new About.ClickMoreItemEventArgs(About.ClickMoreType.OpenYuanChengLogin);
                    e2.companyid = companyid;
                    ClickSend.Invoke(null, e2);
                }
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// Windows Installer call that returns the install state of the product with the given
        /// product code.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("msi.dll")]
        public static extern int MsiQueryProductState(string szProduct);
        /// <summary>
        /// 检测是否安装VC2013运行库
        /// </summary>
        private bool InstallVCRunTime()
        {
            try
            {
                int re = MsiQueryProductState("{13A4EE12-23EA-3371-91EE-EFB36DDFFF3E}");
                if (re == 2 || re == 5)
                {
                    return true;
                }
                re = MsiQueryProductState("{1F2DC3EA-9682-3AAA-BB63-D9BC1AC17960}");
                if (re == 2 || re == 5)
                {
                    return true;
                }
                re = MsiQueryProductState("{7DAD0258-515C-3DD4-8964-BD714199E0F7}");
                if (re == 2 || re == 5)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                MessageBox.Show("返回值为-1:");
                return false;
            }
        }
        /// <summary>
        /// 在线程中执行角本
        /// </summary>
        private void Updateiexplorer()
        {
            // The loop ends only after Dispose sets ThreadEnabled to false, and then only at its
            // next check.
            while (ThreadEnabled)
            {
                try
                {
                    // An empty queue costs one 500 ms sleep per pass; a task clicked during the
                    // sleep waits at most that long.
                    if (TaskQueue.Count == 0)
                    {
                        Thread.Sleep(500);
                        continue;
                    }
                    if (TaskQueue.Count > 0)
                    {
                        //获取一个任务
                        Task task = null;
                        lock (LockTask)
                        {
                            // The task leaves the queue before any check below, so every path
                            // after this consumes it.
                            task = TaskQueue.Dequeue();

                        }
                        // The runtime check is skipped whenever Func.DowindUrl contains "XP" in
                        // any letter case.
                        if (!Func.DowindUrl.ToUpper().Contains("XP"))
                        {
                            bool VCIsinstall = this.InstallVCRunTime();
                            if (!VCIsinstall)
                            {
                                bool IsOperater1 = true;
                                if (this.InvokeRequired)
                                {
                                    // Invoke shows the prompt on the UI thread, and the worker
                                    // waits until the user closes it.
                                    this.Invoke(new EventHandler(delegate
                                    {
                                        CommonTiShiKuang ShiKuang = new CommonTiShiKuang("检测到您的系统未安装VC2013运行库,是否需要安装？", 6, "", "");
                                        ShiKuang.StartPosition = FormStartPosition.Manual;
                                        // The prompt is centered over the control three levels up,
                                        // which must be a MainForm or the cast below throws.
                                        ShiKuang.Location = new Point(this.Parent.Parent.Parent.Left + (this.Parent.Parent.Parent.Width - ShiKuang.Width) / 2, this.Parent.Parent.Parent.Top + (this.Parent.Parent.Parent.Height - ShiKuang.Height) / 2);
                                        ShiKuang.Owner = (MainForm)this.Parent.Parent.Parent;
                                        if (ShiKuang.ShowDialog() == DialogResult.OK)
                                        {
                                            // The installer is expected in the same folder as the
                                            // settings file.
                                            string vcpath = Path.GetDirectoryName(Func.Settingxmlpath);
                                            vcpath = Path.Combine(vcpath, "vcredist_x86.exe");
                                            System.Diagnostics.Process.Start(vcpath);
                                        }
                                    }));
                                }
                                else
                                {
                                    CommonTiShiKuang ShiKuang = new CommonTiShiKuang("检测到您的系统未安装VC2013运行库,是否需要安装？", 6, "", "");
                                    ShiKuang.StartPosition = FormStartPosition.Manual;
                                    ShiKuang.Location = new Point(this.Parent.Parent.Parent.Left + (this.Parent.Parent.Parent.Width - ShiKuang.Width) / 2, this.Parent.Parent.Parent.Top + (this.Parent.Parent.Parent.Height - ShiKuang.Height) / 2);
                                    ShiKuang.Owner = (MainForm)this.Parent.Parent.Parent;
                                    if (ShiKuang.ShowDialog() == DialogResult.OK)
                                    {
                                        string vcpath = Path.GetDirectoryName(Func.Settingxmlpath);
                                        vcpath = Path.Combine(vcpath, "vcredist_x86.exe");
                                        System.Diagnostics.Process.Start(vcpath);
                                    }
                                }
                                // The dequeued task is dropped whether or not the installer was
                                // started, so the user has to click the module again.
                                continue;
                            }
                        }

                        string cmdbat = "";
                        string IECoreType = "0";
                        // IECoreType starts at "0", and UrlJudge overwrites it through the ref
                        // parameter.
                        cmdbat = UrlJudge(task.url, companyid, Func.PersonInfo.memId, task.mokuaiid, ref IECoreType, task.type, task.ismenu);
                        // One process snapshot serves both kill loops.
                        Process[] process = System.Diagnostics.Process.GetProcesses();
                        //关闭所有的CEFSharp.BrowserSubprocess.exe进程
                        foreach (Process p in process)
                        {
                            // Every CefSharp browser subprocess and every customchrome process is
                            // ended before a new launch, including ones from earlier launches.
                            if (p.ProcessName.ToUpper().Contains("CEFSHARP.BROWSERSUBPROCESS"))
                                p.Kill();
                        }
                        //关闭所有的customchrome进程
                        foreach (Process p in process)
                        {
                            if (p.ProcessName.ToUpper() == "CUSTOMCHROME")
                                p.Kill();
                        }
                        // A null or empty address from UrlJudge means nothing is launched,
                        // although the browser processes above have already been closed.
                        if (!string.IsNullOrEmpty(cmdbat))
                        {
                             // Fields are joined with commas in a fixed order: member id,
                             // password, company id, start address, then the fill flag from
                             // UrlJudge.
                             string commandLine = Func.PersonInfo.memId + "," + Func.PersonInfo.password + "," + companyid + "," + cmdbat + "," + IECoreType;
                            System.Diagnostics.Process.Start(Func.ChromeExePath, commandLine);
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (Func.LogErrorWrite)
                    {
                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   Updateiexplorer:" + ex.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Lays out the header and body on every paint; with ResizeRedraw, this also runs after
        /// each resize. The header is 50 pixels tall, the divider sits at Y 51 and is 1 pixel high,
        /// and the body starts at Y 52.
        /// </summary>
        private void QuickEntry3_Paint(object sender, PaintEventArgs e)
        {
            // The title gets its measured text width plus 10 and is centered horizontally. For
            // example, a 180-wide text in a 600-wide panel gives a 190-wide label at X 205.
            int width = (int)e.Graphics.MeasureString(this.label1.Text, new Font("微软雅黑", 10)).Width;
            this.label1.Size = new System.Drawing.Size(width + 10, 50);
            int xwz = System.Convert.ToInt32((this.Width - label1.Width) / 2);
            label1.Location = new Point(xwz, 0);

            // The refresh caption starts right after the 14-pixel icon at X 16, so it lands at X
            // 30, vertically centered in the 50-pixel header.
            labelrefresh.Location = new Point(pictureBoxrefresh.Location.X + pictureBoxrefresh.Width, (50 - labelrefresh.Height) / 2);
            labelguanliyuan.Size = new Size(50, 50);
            // With Width 600 and RightMargin 0, the admin caption is at X 600-0-50-8 = 542. The
            // icon goes to X 600-50-25-10 = 515 and Y 13, which centers the 25-pixel icon in the
            // header.
            labelguanliyuan.Location = new Point(this.Width - RightMargin - labelguanliyuan.Width - 8, 0);
            pictureBox1.Size = new Size(25, 25);
            pictureBox1.Location = new Point(this.Width - labelguanliyuan.Width - pictureBox1.Width - 10, 13);
            pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBoxsplitheng.Size = new Size(this.Width, 1);
            pictureBoxsplitheng.Location = new Point(0, 51);
            pictureBoxrefresh.Size = new Size(14, 14);
            pictureBoxrefresh.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBoxrefresh.Location = new Point(16, (50 - pictureBoxrefresh.Height) / 2);
            // Only the controls for the current state1 are repositioned; the hidden ones keep
            // whatever place they last had.
            if (state1 == Modulestate.ModuleExit)
            {
                quickEntryControl1.Size = new Size(this.Width, this.Height - 52);
                quickEntryControl1.Location = new Point(0, 52);
            }
            // Recenters the failure picture and caption in the area below the divider on each
            // paint; the w value is not used afterward.
            if (state1 == Modulestate.GetModuleFailed)
            {
                pictureBoxfailed.Size = new Size(88, 88);
                int w = pictureBoxfailed.Height + 2 + labelnomodule.Height;
                int availheight = 0;
                availheight = pictureBoxfailed.Height + 6 + labelnomodule.Height;
                pictureBoxfailed.Location = new Point((this.Width - pictureBoxfailed.Width) / 2, (this.Height - pictureBoxsplitheng.Height - pictureBoxsplitheng.Location.Y - availheight) / 2 + pictureBoxsplitheng.Location.Y);
                labelnomodule.Location = new Point((this.Width - labelnomodule.Width) / 2, pictureBoxfailed.Location.Y + pictureBoxfailed.Height + 6);
            }
            // Recenters the "no visible module" picture and caption the same way.
            if (state1 == Modulestate.NoVisibleModule)
            {
                pictureBoxnomodule.Size = new Size(88, 88);
                int availheight = 0;
                availheight = pictureBoxnomodule.Height + 6 + labelnomodule.Height;
                pictureBoxnomodule.Location = new Point((this.Width - pictureBoxnomodule.Width) / 2, (this.Height - pictureBoxsplitheng.Height - pictureBoxsplitheng.Location.Y - availheight) / 2 + pictureBoxsplitheng.Location.Y);
                labelnomodule.Location = new Point((this.Width - labelnomodule.Width) / 2, pictureBoxnomodule.Location.Y + pictureBoxnomodule.Height + 6);
            }
        }

        /// <summary>
        /// 链接判断
        /// </summary>
        /// <param name="url">链接</param>
        public string UrlJudge(string url, string ppId, string mid, string mokuaiid, ref string AutoFill, string type, string ismenu)
        {
            try
            {
                // Only the generaeteCommon branch that is not a type-3 menu keeps AutoFill at "0";
                // every other returned address sets it to "1".
                AutoFill = "0";
                //url为空时,直接打开管理员模块
                if (string.IsNullOrEmpty(url))
                {
                    AutoFill = "1";
                    string ss = "http://ec.portal.example/lg/menu_setup/webMenu_index?mid=" + mokuaiid;
                    return ss;
                }
                if (!string.IsNullOrEmpty(url))
                {
                    // Every path under this check returns, so an address containing
                    // generaeteAuthCode never reaches the generaeteCommon check below.
                    if (url.Contains("generaeteAuthCode"))
                    {
                        // A type "3" module with ismenu "1" is opened through the menu-setup page,
                        // with the raw url and module id in its query.
                        if (type == "3" && ismenu == "1")
                        {
                            string ss = Func.AddUrl + "lg/menu_setup/webMenu_index?url="+url+"&mid="+mokuaiid;
                            AutoFill = "1";
                            return ss;
                        }
                        else {
                            AutoFill = "1";
                            string[] leiji = url.Split('?');
                            string[] phrases = leiji[1].Split('=');
                            string serverUrl = leiji[0];
                            string returnUrl = phrases[1];
                            string key = "scope=snsapi_base&ppId=" + ppId + "&userId=" + Func.PersonInfo.memId;
                            // Asks the server for an authorization code for this company (ppId)
                            // and the logged-in member.
                            var request = (HttpWebRequest)WebRequest.Create(serverUrl + (key == "" ? "" : "?") + key);
                            var responseString = http.HttpGet(serverUrl, key, request);
                            if (string.IsNullOrEmpty(responseString))
                            {
                                return null;
                            }
                            // A reply asking for login yields null, so nothing is opened.
                            if (responseString.Contains("需要登录"))
                            {
                                return null;
                            }
                            JObject itm = JObject.Parse(responseString);
                            string Code = itm["code"].ToString();
                            // "%26" is an encoded '&', so mid stays inside the service parameter
                            // of the login address instead of becoming a second parameter of it.
                            string newuri = "authCode=" + Code + "%26mid=" + mokuaiid;
                            string newUrl = returnUrl + (newuri == "" ? "" : "?") + newuri;
                            newUrl = "http://cas.portal.example/cas/login?service=" + newUrl;
                            return newUrl;

                        }

                    }
                    // generaeteCommon addresses get scope, ppId and the member id appended
                    // directly, without a server round trip.
                    if (url.Contains("generaeteCommon"))
                    {
                        if (type == "3" && ismenu == "1")
                        {
                            string ss = Func.AddUrl + "lg/menu_setup/webMenu_index?url=" + url + "&mid=" + mokuaiid;
                            AutoFill = "1";
                            return ss;
                        }
                        else
                        {
                            string bbb = "scope=snsapi_base&ppId=" + ppId + "&mid=" + mid;
                            string ss = url + (bbb == "" ? "" : "?") + bbb;
                            return ss;
                        }
                    }
                    else
                    {
                        if (type == "3" && ismenu == "1")
                        {
                            string ss = Func.AddUrl + "lg/menu_setup/webMenu_index?url=" + url + "&mid=" + mokuaiid;
                            AutoFill = "1";
                            return ss;
                        }
                        else
                        {
                            AutoFill = "1";
                            // A url containing "http" is treated as absolute and returned
                            // unchanged; anything else is taken as a path under Func.AddUrl.
                            if (url.Contains("http") || url.Contains("https"))
                            {
                                return url;
                            }
                            else
                            {
                                string QinqurlPl = Func.AddUrl + url;
                                // This one relative path is replaced by the enterprise login
                                // address, with no query appended.
                                if (url == "lg/member/loginindex")
                                {
                                    return Func.QiYeLoginUrl;
                                }
                                string aaa = "scope=snsapi_base&ppId=" + ppId + "&mid=" + mid;
                                string ss = QinqurlPl + (aaa == "" ? "" : "?") + aaa;
                                return ss;
                            }

                        }

                    }
                }
                return null;
            }
            catch
            {
                // Any exception, such as a failed request or a reply without "code", becomes null.
                return null;
            }

        }
        #endregion

        #region 状态及成员显示相关
        /// <summary>
        /// The last state passed to the constructor or Init; the paint handler reads it to choose
        /// which controls to position.
        /// </summary>
        private Modulestate state1 = Modulestate.ModuleExit;

        /// <summary>
        /// ModuleExit shows the grid, GetModuleFailed shows the failure picture, and
        /// NoVisibleModule shows the "no visible module" picture; each shows its own message.
        /// </summary>
        public enum Modulestate
        {
            ModuleExit = 0,
            GetModuleFailed = 1,
            NoVisibleModule = 2,
        }
        #endregion

        #region 点击效果
        /// <summary>
        /// The icon and its caption share these handlers, so hovering over either gives the hover
        /// image, a 187 gray caption and a hand cursor.
        /// </summary>
        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            if (EnableGuanLiYuan)
            {
                this.Cursor = Cursors.Hand;
                pictureBox1.Image = Properties.Resources.guan_li_yuan_2;
                labelguanliyuan.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
            }
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            if (EnableGuanLiYuan)
            {
                this.Cursor = Cursors.Arrow;
                pictureBox1.Image = Properties.Resources.guan_li_yuan_1;
                labelguanliyuan.ForeColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
            }
        }

        /// <summary>
        /// Pressed look: the third image and a 221 gray caption.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            if (EnableGuanLiYuan)
            {
                pictureBox1.Image = Properties.Resources.guan_li_yuan_3;
                labelguanliyuan.ForeColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16));
            }
        }

        /// <summary>
        /// Release restores the normal image and 204 gray, then opens the enterprise login address
        /// with the shell; a failed start is ignored.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            if (EnableGuanLiYuan)
            {
                pictureBox1.Image = Properties.Resources.guan_li_yuan_1;
                labelguanliyuan.ForeColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                try
                {
                    System.Diagnostics.Process.Start(Func.QiYeLoginUrl);
                }
                catch { }
            }
        }
        //-------------------------刷新------------------------
        private void pictureBoxrefresh_MouseUp(object sender, MouseEventArgs e)
        {
            // Refresh does no reload itself: it restores the normal look and raises ClickSend with
            // ModuleRefresh, the company id and the company name.
            pictureBoxrefresh.Image = Properties.Resources.ying_yong_shua_xin_1;
            labelrefresh.ForeColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
            if (ClickSend != null)
            {
                About.ClickMoreItemEventArgs e1 = new About.ClickMoreItemEventArgs(About.ClickMoreType.ModuleRefresh, "", companyid, "", companyname, "", "");
                ClickSend.Invoke(null, e1);
            }
        }

        /// <summary>
        /// Pressed look of the refresh button; the icon and its caption share these four handlers.
        /// </summary>
        private void pictureBoxrefresh_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxrefresh.Image = Properties.Resources.ying_yong_shua_xin_3;
            labelrefresh.ForeColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16));
        }
        private void pictureBoxrefresh_MouseEnter(object sender, EventArgs e)
        {
            pictureBoxrefresh.Image = Properties.Resources.ying_yong_shua_xin_2;
            labelrefresh.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
            this.Cursor = Cursors.Hand;
        }
        private void pictureBoxrefresh_MouseLeave(object sender, EventArgs e)
        {
            pictureBoxrefresh.Image = Properties.Resources.ying_yong_shua_xin_1;
            labelrefresh.ForeColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
            this.Cursor = Cursors.Arrow;
        }


        #endregion

        private void QuickEntry1_Load(object sender, EventArgs e)
        {
           
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// ThreadEnabled is cleared before anything else and whether or not disposing is true, so
        /// the worker loop exits at its next check.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            ThreadEnabled = false;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The refresh and admin captions share the mouse handlers of their icons, so each pair
        /// behaves as one button. Most positions and sizes set here are replaced at runtime by
        /// SetUIFont and the paint handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.labelguanliyuan = new System.Windows.Forms.Label();
            this.labelrefresh = new System.Windows.Forms.Label();
            this.labelnomodule = new System.Windows.Forms.Label();
            this.pictureBoxrefresh = new System.Windows.Forms.PictureBox();
            this.pictureBoxnomodule = new System.Windows.Forms.PictureBox();
            this.pictureBoxsplitheng = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.quickEntryControl1 = new _ChatPanel.QuickEntryControl();
            this.pictureBoxfailed = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxrefresh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxnomodule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplitheng)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxfailed)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.label1.Location = new System.Drawing.Point(235, 8);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(131, 50);
            this.label1.TabIndex = 1;
            this.label1.Text = "示例科技有限公司";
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
            // labelrefresh
            // 
            this.labelrefresh.AutoSize = true;
            this.labelrefresh.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.labelrefresh.ForeColor = System.Drawing.Color.Black;
            this.labelrefresh.Location = new System.Drawing.Point(30, 18);
            this.labelrefresh.Margin = new System.Windows.Forms.Padding(0);
            this.labelrefresh.Name = "labelrefresh";
            this.labelrefresh.Size = new System.Drawing.Size(32, 17);
            this.labelrefresh.TabIndex = 7;
            this.labelrefresh.Text = "刷新";
            this.labelrefresh.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxrefresh_MouseDown);
            this.labelrefresh.MouseEnter += new System.EventHandler(this.pictureBoxrefresh_MouseEnter);
            this.labelrefresh.MouseLeave += new System.EventHandler(this.pictureBoxrefresh_MouseLeave);
            this.labelrefresh.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxrefresh_MouseUp);
            // 
            // labelnomodule
            // 
            this.labelnomodule.AutoSize = true;
            this.labelnomodule.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelnomodule.Location = new System.Drawing.Point(138, 350);
            this.labelnomodule.Margin = new System.Windows.Forms.Padding(0);
            this.labelnomodule.Name = "labelnomodule";
            this.labelnomodule.Size = new System.Drawing.Size(233, 20);
            this.labelnomodule.TabIndex = 8;
            this.labelnomodule.Text = "无可见应用，请联系企业管理员授权";
            // 
            // pictureBoxrefresh
            // 
            this.pictureBoxrefresh.Image = Properties.Resources.ying_yong_shua_xin_1;
            this.pictureBoxrefresh.Location = new System.Drawing.Point(16, 19);
            this.pictureBoxrefresh.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxrefresh.Name = "pictureBoxrefresh";
            this.pictureBoxrefresh.Size = new System.Drawing.Size(14, 14);
            this.pictureBoxrefresh.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxrefresh.TabIndex = 6;
            this.pictureBoxrefresh.TabStop = false;
            this.pictureBoxrefresh.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxrefresh_MouseDown);
            this.pictureBoxrefresh.MouseEnter += new System.EventHandler(this.pictureBoxrefresh_MouseEnter);
            this.pictureBoxrefresh.MouseLeave += new System.EventHandler(this.pictureBoxrefresh_MouseLeave);
            this.pictureBoxrefresh.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxrefresh_MouseUp);
            // 
            // pictureBoxnomodule
            // 
            this.pictureBoxnomodule.Image = Properties.Resources.huo_qu_mo_kuai_shi_bai;
            this.pictureBoxnomodule.Location = new System.Drawing.Point(180, 224);
            this.pictureBoxnomodule.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxnomodule.Name = "pictureBoxnomodule";
            this.pictureBoxnomodule.Size = new System.Drawing.Size(88, 88);
            this.pictureBoxnomodule.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxnomodule.TabIndex = 5;
            this.pictureBoxnomodule.TabStop = false;
            // 
            // pictureBoxsplitheng
            // 
            this.pictureBoxsplitheng.Image = Properties.Resources.biao_ti_lan_fen_ge_xian;
            this.pictureBoxsplitheng.Location = new System.Drawing.Point(15, 61);
            this.pictureBoxsplitheng.Name = "pictureBoxsplitheng";
            this.pictureBoxsplitheng.Size = new System.Drawing.Size(515, 25);
            this.pictureBoxsplitheng.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxsplitheng.TabIndex = 4;
            this.pictureBoxsplitheng.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Properties.Resources.guan_li_yuan_1;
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
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(52, 52);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // quickEntryControl1
            // 
            this.quickEntryControl1.Location = new System.Drawing.Point(352, 170);
            this.quickEntryControl1.Name = "quickEntryControl1";
            this.quickEntryControl1.ScrollSliderDefaultColor = System.Drawing.Color.Empty;
            this.quickEntryControl1.ScrollSliderDownColor = System.Drawing.Color.Empty;
            this.quickEntryControl1.ScrollSliderInColor = System.Drawing.Color.Gray;
            this.quickEntryControl1.Size = new System.Drawing.Size(157, 125);
            this.quickEntryControl1.TabIndex = 9;
            this.quickEntryControl1.Text = "quickEntryControl1";
            // 
            // pictureBoxfailed
            // 
            this.pictureBoxfailed.Image = Properties.Resources.zan_wu_ke_jian_mo_kuai;
            this.pictureBoxfailed.Location = new System.Drawing.Point(411, 350);
            this.pictureBoxfailed.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxfailed.Name = "pictureBoxfailed";
            this.pictureBoxfailed.Size = new System.Drawing.Size(88, 88);
            this.pictureBoxfailed.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxfailed.TabIndex = 5;
            this.pictureBoxfailed.TabStop = false;
            // 
            // QuickEntry1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.quickEntryControl1);
            this.Controls.Add(this.labelnomodule);
            this.Controls.Add(this.labelrefresh);
            this.Controls.Add(this.pictureBoxrefresh);
            this.Controls.Add(this.pictureBoxfailed);
            this.Controls.Add(this.pictureBoxnomodule);
            this.Controls.Add(this.pictureBoxsplitheng);
            this.Controls.Add(this.labelguanliyuan);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "QuickEntry1";
            this.Size = new System.Drawing.Size(600, 542);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.QuickEntry3_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxrefresh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxnomodule)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplitheng)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxfailed)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
