/*
 * Shows one company's module tiles under a header with a refresh button and an optional admin
 * link, and switches the body between a loading spinner, the QianFei header-only view, a
 * fetch-failed notice, an empty notice and the tile grid. The constructor or Init turns the
 * company's numeric state into UIState, sorts the modules when each has an order_id, and calls
 * ShowUI, which sets what is visible and fills quickEntryControl1. The Paint handler then lays out
 * the header and the centred parts again on every repaint. Tile clicks come back through
 * HandleQuickEntryClick: URL tiles pick a browser, fetch an auth code on a worker thread through
 * Query.QueryResult and start the browser from CallBackUpdateUI, while the other tile types raise
 * ClickSend or start a program. UpdateHeadImage later swaps in icons for the matching company
 * only.
 */
using AForge.Video.DirectShow;
using solnotra.CustomControl;
using solnotra.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Runtime.Remoting.Messaging;
using _ChatPanel;


namespace solnotra.RightPanel
{
    public partial class QuickEntry : UserControl
    {
        /// <summary>
        /// The Paint handler subtracts this from the width when it places labelguanliyuan; at the
        /// int default of 0, a 600-wide control puts the label at 600 − 0 − 50 − 8 = 542.
        /// </summary>
        private int RightMargin;
        /// <summary>
        /// ClickSend is raised for refresh, for the SHowNewForm tile and for the download offers in
        /// JudgeInstalledBrowerRequired. The sender is this control for the download offers but
        /// null for refresh and for the login request, so handlers must not rely on sender.
        /// </summary>
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);
        public event ClickEventHandler ClickSend;
        /// <summary>
        /// Passed on unchanged in the click args of SHowNewForm tiles.
        /// </summary>
        private String Firstshortcode = "";
        /// <summary>
        /// Created on the first Loading state and after that only deactivated and hidden, so one
        /// spinner instance is reused for the control's lifetime.
        /// </summary>
        private  LoadingCircle Loading;
        /// <summary>
        /// Picks which view ShowUI builds and which parts Paint centres again; until a state is
        /// mapped it holds the default value 0, which is Normal.
        /// </summary>
        private ShowState UIState;
        /// <summary>
        /// Sent together with companyid in the refresh request raised from
        /// pictureBoxrefresh_MouseUp.
        /// </summary>
        private String  companyname="";
        
        /// <summary>
        /// Shows or hides the admin icon and label in each non-loading state, and gates all four
        /// admin mouse handlers.
        /// </summary>
        private Boolean  EnableGuanLiYuan = true;
        /// <summary>
        /// Side length in pixels of the square spinner; in the 600×542 designer size ShowUI places
        /// it at ((600−25)/2, (542−25)/2) = (287, 258).
        /// </summary>
        private int LoadingSize = 25;
        /// <summary>
        /// Held per QuickEntry. The constructor or Init sets it, GetCompanyID reads it, and
        /// Query reads the copy carried in each Task.
        /// </summary>
        private string companyid = "";
        /// <summary>
        /// Builds the control from one company record: styles, scrollbar colours and default icons
        /// first, then the fields, the state mapping and a final ShowUI. Any exception is
        /// swallowed, and logged with the time only when Func.LogErrorWrite is set, so the control
        /// stays as far as it got.
        /// </summary>
        public QuickEntry(XmlHelper.MyCommpany Commpany)
        {
            InitializeComponent();
            try
            {
                // Double-buffered user painting with redraw on resize makes each resize raise
                // Paint, and Paint is where the layout is worked out again.
                SetStyle(ControlStyles.ResizeRedraw, true);
                SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                SetStyle(ControlStyles.UserPaint, true);
                SetStyle(ControlStyles.SupportsTransparentBackColor, true);

                this.quickEntryControl1.BackColor = Color.White;
                this.quickEntryControl1.ClickSend += HandleQuickEntryClick;
                // The hex text "EE" parses to 238, so the idle slider is RGB(238,238,238); hover
                // uses DD = 221 and press uses CC = 204, each a step darker.
                this.quickEntryControl1.ScrollSliderDefaultColor = Color.FromArgb(Convert.ToInt32("EE", 16), Convert.ToInt32("EE", 16), Convert.ToInt32("EE", 16));
                this.quickEntryControl1.ScrollSliderInColor = Color.FromArgb(Convert.ToInt32("DD", 16), Convert.ToInt32("DD", 16), Convert.ToInt32("DD", 16));
                this.quickEntryControl1.ScrollSliderDownColor = Color.FromArgb(Convert.ToInt32("CC", 16), Convert.ToInt32("CC", 16), Convert.ToInt32("CC", 16));

                // Fallback images for the tile control, used for tiles that are flagged as having
                // the default image.
                this.quickEntryControl1.DefaultImageState1 = Resources.mo_reng_mo_kuai_1_icon;
                this.quickEntryControl1.DefaultImageState2 = Resources.mo_reng_mo_kuai_2_icon;
                this.quickEntryControl1.DefaultImageState3 = Resources.mo_reng_mo_kuai_3_icon;
                // Runs before any sizing, so the designer's pixel sizes are not rescaled by font
                // auto-scaling.
                SetUIFont();
                labelrefresh.ForeColor= Color.FromArgb(Convert.ToInt32("CC", 16), Convert.ToInt32("CC", 16), Convert.ToInt32("CC", 16));
                labelnomodule.ForeColor = Color.FromArgb(Convert.ToInt32("BB", 16), Convert.ToInt32("BB", 16), Convert.ToInt32("BB", 16));


                companyid = Commpany.pubActId;
                companyname=Commpany.name;
                Firstshortcode = Commpany.FirstShortCode;
                // When the company id equals this fixed value and Func.Dingzhi is set, one OpenExe
                // tile is appended before the state mapping, so in the Normal state it is sorted
                // and shown like the others. The append changes the caller's own list.
                if (Commpany.pubActId == "900000011" && Func.Dingzhi)
                {
                    Func.ModuleResult item = new Func.ModuleResult("BIM中心", "", Resources.jijian, false, "", "1");
                    item.ModleTypeClick = QuickEntryControl.ModuleClickType.OpenExe;
                    Commpany.Module.Add(item);
                }
                 
                // The state codes map −2 to QianFei, −1 to Loading, 0 to GetFailed, 1 to
                // NoVisibleModule and 2 to Normal; any other code leaves UIState at its default,
                // Normal.
                if (Commpany.state==-2)
                {
                    this.UIState = ShowState.QianFei;
                }
                else if (Commpany.state==-1)
                {
                    this.UIState = ShowState.Loading;

                }
                else if(Commpany.state==0)
                {
                    this.UIState = ShowState.GetFailed;
                }
                else if (Commpany.state == 1)
                {

                    this.UIState = ShowState.NoVisibleModule;
                }
                else if (Commpany.state == 2)
                {
                    this.UIState = ShowState.Normal;
                    if (Commpany.Module != null && Commpany.Module.Count > 0)
                    {
                        // The modules are sorted only when none has a null or empty order_id; one
                        // missing value keeps the incoming order for all of them. orderby compares
                        // strings, so "10" comes before "9".
                        if(Commpany.Module.Where(module => string.IsNullOrEmpty(module.order_id)).FirstOrDefault()==null)
                        {
                            var template = Commpany.Module;
                            // The sorted copy replaces Module on the caller's object, so the
                            // caller sees the new order as well.
                            Commpany.Module = (from module in template
                                               orderby module.order_id
                                               select module).ToList();
                        }
                    }
                }

                this.BackColor = Color.White;
                this.label1.BackColor = Color.FromArgb(Convert.ToInt32("FF", 16), Convert.ToInt32("FF", 16), Convert.ToInt32("FF", 16));
                this.label1.ForeColor = Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));
                this.label1.Text = Commpany.name;
                // This must be set before ShowUI, which reads it to show or hide the admin icon
                // and label.
                EnableGuanLiYuan = Commpany.EnabledGuanliyuan;
                labelguanliyuan.ForeColor = Color.FromArgb(Convert.ToInt32("CC", 16), Convert.ToInt32("CC", 16), Convert.ToInt32("CC", 16));

                // At this point the split line still has its designer place (Y 61, height 25), so
                // the first centring uses those numbers; the first Paint moves the line to Y 51,
                // height 1 and centres again.
                ShowUI(Commpany);
            }
            catch (Exception ME)
            {
                if(Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   QuickEntry:" + ME.Message);
                }
            }
        }
        /// <summary>
        /// Sets visibility for the current UIState. Only the Normal branch reads Commpany, and it
        /// checks for null, so a null argument is accepted. Exceptions are swallowed and logged in
        /// the same way as in the constructor.
        /// </summary>
        public void ShowUI(XmlHelper.MyCommpany Commpany)
        {
            try
            {
                // QianFei keeps only the header (refresh, company name and, when enabled, admin)
                // and shows no body content.
                if (UIState == ShowState.QianFei)
                {
                    quickEntryControl1.Visible = false;
                    pictureBoxfailed.Visible = false;
                    pictureBoxnomodule.Visible = false;
                    labelnomodule.Visible = false;
                    pictureBoxrefresh.Visible = true;
                    labelrefresh.Visible = true;
                    label1.Visible = true;
                    pictureBoxsplitheng.Visible = false;
                    if (EnableGuanLiYuan)
                    {
                        pictureBox1.Visible = true;
                        labelguanliyuan.Visible = true;
                    }
                    else
                    {
                        pictureBox1.Visible = false;
                        labelguanliyuan.Visible =false;
                    }
                    if (Loading != null)
                    {
                        Loading.Active = false;
                        Loading.Visible = false;
                    }
                }
                else if (UIState == ShowState.Loading)
                {
                    // Loading hides everything else, header included, and centres the spinner in
                    // the whole control.
                    if (Loading == null)
                    {
                        Loading = new LoadingCircle();
                        Loading.Size = new Size(LoadingSize, LoadingSize);
                        Loading.StylePreset = LoadingCircle.StylePresets.IE7;
                        Loading.OuterCircleRadius = 10;
                        Loading.NumberSpoke = 10;
                        Loading.InnerCircleRadius = 8;
                        this.Controls.Add(Loading);
                    }
                    Loading.Active = true;
                    Loading.Visible = true;
                    Loading.Location = new Point((this.Width - Loading.Width) / 2, (this.Height - Loading.Height) / 2);
                    quickEntryControl1.Visible = false;
                    pictureBoxfailed.Visible = false;
                    pictureBoxnomodule.Visible = false;
                    labelnomodule.Visible = false;
                    pictureBoxrefresh.Visible = false;
                    labelrefresh.Visible = false;
                    label1.Visible = false;
                    pictureBox1.Visible = false;
                    labelguanliyuan.Visible = false;
                    pictureBoxsplitheng.Visible =false;
                }
                else if (UIState == ShowState.GetFailed)
                {
                    if (Loading != null)
                    {
                        Loading.Active = false;
                        Loading.Visible = false;
                    }
                    quickEntryControl1.Visible = false;
                    pictureBoxrefresh.Visible = true;
                    labelrefresh.Visible = true;
                    label1.Visible = true;
                    pictureBoxsplitheng.Visible = false;
                    pictureBoxnomodule.Visible = false;
                    labelnomodule.Visible = true;
                    pictureBoxfailed.Visible = true;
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
                    // GetFailed reuses labelnomodule with its own text under pictureBoxfailed,
                    // while pictureBoxnomodule stays hidden.
                    labelnomodule.Text = "获取模块失败";
                    // Icon, a 6-pixel gap and the label are stacked as one block and centred in
                    // the space below the split line. After Paint (line at Y 51, height 1), with
                    // an 88-pixel icon and a 20-pixel label in a 542-high control, the block is
                    // 114 high, its top is (542 − 1 − 51 − 114)/2 + 51 = 239, and the label sits
                    // at 239 + 88 + 6 = 333.
                    int pictureBoxnomodulelocation = pictureBoxfailed.Height + 6 + labelnomodule.Height;
                    pictureBoxfailed.Location = new Point((this.Width - pictureBoxfailed.Width) / 2, (this.Height - pictureBoxsplitheng.Height - pictureBoxsplitheng.Location.Y - pictureBoxnomodulelocation) / 2 + pictureBoxsplitheng.Location.Y);
                    labelnomodule.Location = new Point((this.Width - labelnomodule.Width) / 2, pictureBoxfailed.Location.Y + pictureBoxfailed.Height + 6);
                }
                else if (UIState == ShowState.NoVisibleModule)
                {
                    if (Loading != null)
                    {
                        Loading.Active = false;
                        Loading.Visible = false;
                    }
                    quickEntryControl1.Visible = false;
                    pictureBoxrefresh.Visible = true;
                    labelrefresh.Visible = true;
                    label1.Visible = true;
                    pictureBoxsplitheng.Visible =false;
                    pictureBoxfailed.Visible = false;
                    pictureBoxnomodule.Visible = true;
                    labelnomodule.Visible = true;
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
                    // The text is set again here because the GetFailed view writes its own text
                    // into the same label.
                    labelnomodule.Text = "无可见应用，请联系企业管理员授权";
                    // Same centring as the failed view, with pictureBoxnomodule as the icon.
                    int pictureBoxnomodulelocation = pictureBoxnomodule.Height + 6 + labelnomodule.Height;
                    pictureBoxnomodule.Location = new Point((this.Width - pictureBoxnomodule.Width) / 2, (this.Height - pictureBoxsplitheng.Height - pictureBoxsplitheng.Location.Y - pictureBoxnomodulelocation) / 2 + pictureBoxsplitheng.Location.Y);
                    labelnomodule.Location = new Point((this.Width - labelnomodule.Width) / 2, pictureBoxnomodule.Location.Y + pictureBoxnomodule.Height + 6);
                }
                else if (UIState == ShowState.Normal)
                {
                    if (Loading != null)
                    {
                        Loading.Active = false;
                        Loading.Visible = false;
                    }
                    pictureBoxrefresh.Visible = true;
                   labelrefresh.Visible = true;
                    label1.Visible = true;
                    pictureBoxsplitheng.Visible =false;
                    quickEntryControl1.Visible = true;
                    pictureBoxnomodule.Visible = false;
                    labelnomodule.Visible = false;
                    pictureBoxfailed.Visible = false;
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
                    
                    // Both lists are emptied before filling, so a repeated ShowUI does not keep
                    // tiles or images from the last call. With no modules the tile control is
                    // shown empty and keeps its size.
                    quickEntryControl1.Items.Clear();
                    imageList1.Images.Clear();
                    if (Commpany != null && Commpany.Module!=null && Commpany.Module.Count > 0)
                    {
                        for (int index = 0; index < Commpany.Module.Count; index++)
                        {
                            Image headimage = Resources.mo_reng_mo_kuai_icon;
                            Boolean isdefaultimage = false;
                            // A null image field selects the built-in icon. A non-null field pulls
                            // the module's Headimage through imageList1 under the loop index as
                            // key, and an empty string still flags the tile as a default image.
                            if (Commpany.Module[index].image == null)
                            {
                                isdefaultimage = true;
                            }
                            else
                            {
                                if (!imageList1.Images.ContainsKey(index.ToString()))
                                {
                                    // ImageList keeps images at its ImageSize of 52×52 and hands
                                    // back that copy, so each tile gets a 52×52 picture.
                                    imageList1.Images.Add(index.ToString(), Commpany.Module[index].Headimage);
                                }
                                headimage = imageList1.Images[index.ToString()];
                                if (string.IsNullOrEmpty(Commpany.Module[index].image))
                                {
                                    isdefaultimage = true;
                                }
                                else
                                {
                                    isdefaultimage = false;
                                }
                            }
                            //Default = 0,Broswer = 1,weimap = 2
                            int Modelclicktype = 1;
                            // SHowNewForm maps to 0, OpenExe maps to 2, and every other click
                            // type, OpenUrl included, maps to 1.
                            if (Commpany.Module[index].ModleTypeClick == QuickEntryControl.ModuleClickType.SHowNewForm)
                            {
                                Modelclicktype = 0;
                            }
                            else if (Commpany.Module[index].ModleTypeClick == QuickEntryControl.ModuleClickType.OpenExe)
                            {
                                Modelclicktype = 2;
                            }


                            // Each item keeps the id, url and classfiy, so a click can return them
                            // in QuickEntryClickArgs.
                            QuickEntryItem item = new QuickEntryItem(headimage , Commpany.Module[index].text, isdefaultimage, Commpany.Module[index].id, Commpany.Module[index].url, Modelclicktype , Commpany.Module[index].classfiy);
                            this.quickEntryControl1.Items.Add(item);
                        }
                        // The body fills the area under the 52-pixel header; Paint repeats this
                        // size and place on every repaint.
                        quickEntryControl1.Size = new Size(this.Width, this.Height-52);
                        quickEntryControl1.Location = new Point(0, 52);
                    }
                }
                // This runs for every state, so imageList1 is empty whenever ShowUI returns.
                imageList1.Images.Clear();
            }
            catch (Exception ME)
            {
                if(Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   QuickEntryInit:" + ME.Message);
                }
            }
        }
        /// <summary>
        /// Loads a new record into an existing instance with the same state mapping as the
        /// constructor. It has no try/catch, so exceptions reach the caller, and an unknown state
        /// code keeps the previous UIState instead of falling back to Normal.
        /// </summary>
        public void Init(XmlHelper.MyCommpany MyCommpanypara)
        {
            
            // Each call appends to the list passed in, so calling Init twice with the same record
            // adds this tile twice.
            if (MyCommpanypara.pubActId == "900000011" && Func.Dingzhi)
            {
                Func.ModuleResult item = new Func.ModuleResult("BIM中心", "", Resources.jijian, false, "", "1");
                item.ModleTypeClick = QuickEntryControl.ModuleClickType.OpenExe;
                MyCommpanypara.Module.Add(item);
            }
             
            Firstshortcode = MyCommpanypara.FirstShortCode;
            companyid = MyCommpanypara.pubActId;
            companyname = MyCommpanypara.name;
            EnableGuanLiYuan = MyCommpanypara.EnabledGuanliyuan;
          
            label1.Text = MyCommpanypara.name;
            if (MyCommpanypara.state==-2)
            {
                this.UIState = ShowState.QianFei;
            }
            else if (MyCommpanypara.state == -1)
            {
                this.UIState = ShowState.Loading;

            }
            else if (MyCommpanypara.state == 0)
            {
                this.UIState = ShowState.GetFailed;
            }
            else if (MyCommpanypara.state == 1)
            {
                this.UIState = ShowState.NoVisibleModule;
            }
            else if (MyCommpanypara.state == 2)
            {
                this.UIState = ShowState.Normal;
            }


            // Unlike the constructor, this applies the same all-or-nothing sort only in the Normal
            // state.
            if (this.UIState == ShowState.Normal && MyCommpanypara.Module != null && MyCommpanypara.Module.Count > 0)//排序
            {
                if (MyCommpanypara.Module.Where(module => string.IsNullOrEmpty(module.order_id)).FirstOrDefault() == null)
                {
                    var template = MyCommpanypara.Module;
                    MyCommpanypara.Module = (from module in template
                                             orderby module.order_id
                                             select module).ToList();
                }
            }

            // ShowUI is skipped only when UIState is None.
            if (UIState!= ShowState.None)
            {
                ShowUI(MyCommpanypara);
            }
        }
        public string GetCompanyID()
        {
            return companyid;
        }
        /// <summary>
        /// Ignores updates for any other company and empty or null lists. Images are keyed by
        /// module id, replacing an older image under the same key, and the resulting map goes to
        /// the tile control on the UI thread.
        /// </summary>
        public void UpdateHeadImage(string companyid1,List<Func.ModuleResult> item)
        {
            if (companyid1!= companyid)
            {
                return;
            }
            if (item == null || item.Count == 0)
            {
                return;
            }
            // A module id that appears twice in item makes Dictionary.Add throw ArgumentException
            // on the second occurrence.
            Dictionary<string, Image> ListHeadImage = new Dictionary<string, Image>();
            for (int i = 0; i < item.Count; i++)
            {
                if (this.imageList1.Images.ContainsKey(item[i].id))
                {
                    this.imageList1.Images.RemoveByKey(item[i].id);
                }
                imageList1.Images.Add(item[i].id, item[i].Headimage) ;
                Image image = imageList1.Images[item[i].id];
                ListHeadImage.Add(item[i].id, image);
            }
            // This may be called from a worker thread; Invoke runs the update on the UI thread and
            // waits for it to finish.
            if (this.InvokeRequired)
            { this.Invoke(new EventHandler(delegate
                 {
                     this.quickEntryControl1.UpdateHeadImage(ListHeadImage);
                 }));
            }
            else
            {
                this.quickEntryControl1.UpdateHeadImage(ListHeadImage);
            }
        }
        /// <summary>
        /// Fonts given in GraphicsUnit.Pixel keep their pixel height whatever the screen DPI, and
        /// AutoScaleMode.None stops the designer sizes being rescaled.
        /// </summary>
        private void SetUIFont()
        {
            this.AutoScaleMode = AutoScaleMode.None;
            pictureBoxrefresh.Size = new Size(14, 14);
            label1.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (((byte)(134))));
            labelrefresh.Font= new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel, (((byte)(134))));
            labelguanliyuan.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel, (((byte)(134))));
            labelnomodule.Font= new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (((byte)(134))));
            pictureBox1.Size = new Size(25, 25);
        }
        /// <summary>
        /// Returns a browser path through chrompath, or an empty string when none can be used; the
        /// caller then opens nothing. If something is missing it shows a modal offer and, when the
        /// offer is accepted, raises ClickSend so the host can handle the download.
        /// </summary>
        private void JudgeInstalledBrowerRequired(ref string chrompath)
        {
          
            chrompath = "";
            // On XP it tries "chrome" and then "TSBrowser" through Func.CheckChrome, and accepts a
            // path only if that file exists.
            if (Func.IsXp)
            {
                chrompath = Func.CheckChrome("chrome");
                if (string.IsNullOrEmpty(chrompath) || !File.Exists(chrompath))
                {
                    chrompath = Func.CheckChrome("TSBrowser");
                    if (string.IsNullOrEmpty(chrompath) || !File.Exists(chrompath))
                    {
                        chrompath = "";
                        // The dialog has to run on the UI thread; Invoke runs it there and blocks
                        // this thread until it closes.
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new EventHandler(delegate
                            {
                                CommonTiShiKuang f = new CommonTiShiKuang("检测到您的系统未安装Google Chrome浏览器,是否需要安装？", 6, "", "");
                                f.StartPosition = FormStartPosition.Manual;
                                // The dialog is centred over the third ancestor: with Left 100,
                                // Width 800 and a 400-wide dialog, X = 100 + (800 − 400)/2 = 300.
                                f.Location = new Point(this.Parent.Parent.Parent.Left+ (this.Parent.Parent.Parent.Width - f.Width) / 2, this.Parent.Parent.Parent.Top + (this.Parent.Parent.Parent.Height - f.Height) / 2);

                                // This assumes the control sits exactly three levels inside a
                                // MainForm; if that ancestor is another type the cast throws
                                // InvalidCastException.
                                f.Owner =(MainForm) ( this.Parent.Parent.Parent);
                                if (f.ShowDialog() == DialogResult.OK)
                                {
                                    if (ClickSend != null)
                                    {
                                        ClickSend(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.DownGooleChrome, false));
                                    }
                                }
                            
                            }));
                        }
                        else
                        {

                            CommonTiShiKuang f = new CommonTiShiKuang("检测到您的系统未安装Google Chrome浏览器,是否需要安装？", 6, "", "");
                            f.StartPosition = FormStartPosition.Manual;
                            f.Location = new Point(this.Parent.Parent.Parent.Left + (this.Parent.Parent.Parent.Width - f.Width) / 2, this.Parent.Parent.Parent.Top + (this.Parent.Parent.Parent.Height - f.Height) / 2);

                            f.Owner = (MainForm)(this.Parent.Parent.Parent);
                            if (f.ShowDialog() == DialogResult.OK)
                            {
                                if (ClickSend != null)
                                {
                                    ClickSend(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.DownGooleChrome, false));
                                }
                            }
                        }
                    }
                    
                }
            }
            else
            {
                // On other systems, when Func.InstallVCRunTime returns false the runtime offer is
                // shown and chrompath stays empty; otherwise the path is Func.ChromeExePath.
                if (!Func.InstallVCRunTime())
                {
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new EventHandler(delegate
                        {
                            CommonTiShiKuang f = new CommonTiShiKuang("检测到您的系统未安装VC2015及以上运行库,是否需要安装？", 6, "", "");
                            f.StartPosition = FormStartPosition.Manual;
                            f.Location = new Point(this.Parent.Parent.Parent.Left + (this.Parent.Parent.Parent.Width - f.Width) / 2, this.Parent.Parent.Parent.Top + (this.Parent.Parent.Parent.Height - f.Height) / 2);

                            f.Owner = (MainForm)(this.Parent.Parent.Parent);
                            if (ClickSend != null)
                            {
                                ClickSend(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.DownVCRestribute, false));
                            }
                        })); 
                    }
                    else
                    {
                        CommonTiShiKuang f = new CommonTiShiKuang("检测到您的系统未安装VC2015及以上运行库,是否需要安装？", 6, "", "");
                        f.StartPosition = FormStartPosition.Manual;
                        f.Location = new Point(this.Parent.Parent.Parent.Left + (this.Parent.Parent.Parent.Width - f.Width) / 2, this.Parent.Parent.Parent.Top + (this.Parent.Parent.Parent.Height - f.Height) / 2);

                        f.Owner = (MainForm)(this.Parent.Parent.Parent);
                        if (f.ShowDialog() == DialogResult.OK)
                        {
                            if (ClickSend != null)
                            {
                                ClickSend(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.DownVCRestribute, false));
                            }
                        }
                    }
                }
                else
                {
                    chrompath = Func.ChromeExePath;
                }

            }
        }
        /// <summary>
        /// Carries everything the background query and its callback need, so the worker thread
        /// reads no fields of the control. urltemp starts empty and QueryResult fills it.
        /// </summary>
        private class Task
        {
            public string rawurl = "";
            public string urltemp = "";
            public string companyid = "";
            public string BrowserPath = "";
            public int classfiy=1;
            public string moduleurl = "";
            public string moduleid = "";
            public string modelename = "";
            public Task(string rawurl1, string urltemp1,string companyid1,string BrowserPath1,int classfiy1, string moduleurl1, string moduleid1, string modelename1)
            {
                this.rawurl = rawurl1;
                this.urltemp = urltemp1;
                companyid = companyid1;
                this.BrowserPath = BrowserPath1;
                this.classfiy = classfiy1;
                this.moduleurl = moduleurl1;
                this.moduleid = moduleid1;
                this.modelename = modelename1;

            }
        }
        private class Query
        {
            /// <summary>
            /// Posts a JSON body with memId, ppId and token to the auth-code endpoint and writes
            /// the final address into task.urltemp. An empty reply, a reply without "authCode" or
            /// any exception leaves urltemp empty, and CallBackUpdateUI then starts nothing.
            /// </summary>
            public static void QueryResult(QuickEntry.Task task)
            {
                String authUrl = "";
               
                try
                {
                    //权限服务地址
                    string url = Func.Search + ("/webPP/api/getAuthCode");
                    // Convert.ToInt32 throws for a memId that is not numeric text, and the empty
                    // catch turns that into an empty result.
                    string pm = JsonConvert.SerializeObject(new Dictionary<object, object>
                    {
                        { "memId",Convert.ToInt32( Func.PersonInfo.memId)},// 用户id
                        { "ppId",task.companyid},   // 企业ID
                        { "token",Func.PersonInfo.token}  //密钥  
                    });
                    string reply = http.HttpPost(url, pm);
                    if (!String.IsNullOrEmpty(reply))
                    {
                        if (reply.Contains("authCode"))
                        {
                            // The "params" value is turned back into text and parsed again: for a
                            // reply {"params":{"authCode":"A"}}, authCode becomes "A".
                            reply = JObject.Parse(reply)["params"].ToString();
                            string authCode = JObject.Parse(reply)["authCode"].ToString();
                            // The address shape depends on moduleurl. An http-prefixed address
                            // gets the code appended as a query string, a "/flow" path is joined
                            // to a prefix of Func.OpenUrl, and anything else goes through
                            // Func.OpenUrl with a redirect.
                            if (task.moduleurl.StartsWith("http"))
                            {
                                authUrl = task.rawurl + "?authcode=" + authCode;
                            }
                            else if(task.moduleurl.StartsWith("/flow"))
                            {
                                // This keeps the first AddUrl.Length − 8 characters of OpenUrl
                                // before the flow path; a length outside OpenUrl's range throws,
                                // and the result is then empty.
                                authUrl = Func.OpenUrl.Substring(0,Func.AddUrl.Length - 8) + task.moduleurl + "?authcode=" + authCode;
                            }
                            else
                            {
                                // The redirect carries rawurl plus the module id and name;
                                // CallBackUpdateUI later strips every space, including the one
                                // before %3F.
                                authUrl = Func.OpenUrl + "authcode=" + authCode + "&redirecturl=" + task.rawurl + " %3Fid=" + task.moduleid + "&&name=" + task.modelename + "&&isPreviewTemp=0";
                            }
                        }

                    }
                    task.urltemp = authUrl;
                }
                catch
                { }
                task.urltemp = authUrl;
            }
        }
        /// <summary>
        /// Delegate type that exists so QueryResult can run on a thread-pool thread through
        /// BeginInvoke.
        /// </summary>
        private delegate void QueryHandler(QuickEntry.Task task);
        /// <summary>
        /// Runs as the completion callback of BeginInvoke, so it is on a thread-pool thread rather
        /// than the UI thread. It only starts a process and touches no controls.
        /// </summary>
        private void CallBackUpdateUI(IAsyncResult result)
        {
            try
            {
                QuickEntry.QueryHandler queryhandler = (QuickEntry.QueryHandler)((AsyncResult)result).AsyncDelegate;
                QuickEntry.Task task = (QuickEntry.Task)result.AsyncState;

                if (!String.IsNullOrEmpty(task.urltemp))
                {
                    // Every space is removed and each double quote becomes %22, so the whole
                    // address stays one quoted argument: a"b c is passed as "a%22bc".
                    string url = task.urltemp.Replace(" ","");
                    Process.Start(task.BrowserPath, "\"" + url.Replace("\"", "%22") + "\"");
                }
            }
            catch (Exception ME)
            {
                if(Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   CallBackUpdateUIQuickEntry:" + ME.Message);
                }
            }

        }
        /// <summary>
        /// Handles tile clicks by ModuleClickType; click types not listed here do nothing.
        /// </summary>
        private void HandleQuickEntryClick(object sender, QuickEntryControl.QuickEntryClickArgs e)
        {
            if (e.clicktype == QuickEntryControl.ModuleClickType.OpenUrl)
            {
               
                    string browserpath = "";
                    // This can show a modal dialog; click events arrive on the UI thread, so the
                    // direct branch of that method is the one taken.
                    JudgeInstalledBrowerRequired(ref browserpath);
                    if (!String.IsNullOrEmpty(browserpath))
                    {
                        string url = "app/sample-cloud-system/dist/index.html#/cloud_service";
                        // Addresses that contain "http" are used as given, "/flow" paths get the
                        // fixed portal host, and other paths are appended to Func.AddUrl.
                        if (e.moduleur.Contains("http") || e.moduleur.Contains("https"))
                        {
                            url = e.moduleur;
                        }
                        else if (e.moduleur.StartsWith("/flow"))
                        {
                            url = "http://www.portal.example" + e.moduleur;
                        }
                        else
                        {
                           url = Func.AddUrl + e.moduleur;
                        }
                        // companyid is copied into the task at click time. BeginInvoke returns at
                        // once, the query runs on a worker thread, and the callback starts the
                        // browser.
                        Task task = new Task(url, "",companyid, browserpath, e.classfiy,e.moduleur, e.mouduleid, e.modulename);
                        QueryHandler queryhaDandler = new QueryHandler(Query.QueryResult);
                        queryhaDandler.BeginInvoke(task, new AsyncCallback(CallBackUpdateUI), task);

                    }
               
            }
            else if (e.clicktype == QuickEntryControl.ModuleClickType.SHowNewForm)
            {
                if (ClickSend != null)
                {
                    //打开云服务
                    About.ClickMoreItemEventArgs eclick = new About.ClickMoreItemEventArgs(About.ClickMoreType.OpenYuanChengLogin);
                    // The company id and short code tell the host which company the login request
                    // is for; the sender is null.
                    eclick.companyid = companyid;
                    eclick.Firstshortcode = Firstshortcode;
                    this.ClickSend(null, eclick);
                }
            }
            else if (e.clicktype == QuickEntryControl.ModuleClickType.OpenExe)
            {
                // Starts a fixed local executable with no arguments.
                Process.Start("D:\\jiumian\\BLLogin.exe");
            }

        }

        /// <summary>
        /// Lays out the header and the active body view again on every paint, so size changes,
        /// which ResizeRedraw turns into repaints, keep everything centred.
        /// </summary>
        private void QuickEntry3_Paint(object sender, PaintEventArgs e)
        {
            //计算name长度
            int labelwidth = (int)e.Graphics.MeasureString(this.label1.Text, new Font("微软雅黑", 10F)).Width;
            label1.Size = new Size(labelwidth + 10, 50);

            int lblabelx = Convert.ToInt32((this.Width - label1.Width) / 2);
            label1.Location = new Point(lblabelx, 0);
            // The refresh label sits just right of the refresh icon and is centred in the 50-pixel
            // header.
            labelrefresh.Location = new Point(pictureBoxrefresh.Location.X+pictureBoxrefresh.Width, (50 - labelrefresh.Height) / 2);
            labelguanliyuan.Size = new Size(50, 50);
            labelguanliyuan.Location = new Point(this.Width- RightMargin - labelguanliyuan.Width- 8, 0);
            pictureBox1.Size = new Size(25,25);
            // In a 600-wide control the admin icon lands at X = 600 − 50 − 25 − 10 = 515, beside
            // the admin label.
            pictureBox1.Location = new Point(this.Width - labelguanliyuan.Width - pictureBox1.Width - 10,13);
            pictureBox1.SizeMode =PictureBoxSizeMode.StretchImage;

            // The split line becomes one pixel high at Y 51, and ShowUI's centring for the empty
            // and failed views uses these values after the first paint.
            pictureBoxsplitheng.Size = new Size(this.Width , 1);
            pictureBoxsplitheng.Location = new Point(0, 51);
            pictureBoxrefresh.Size = new Size(14, 14);
            pictureBoxrefresh.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBoxrefresh.Location = new Point(16, (50 - pictureBoxrefresh.Height) / 2);

            // Only the body of the active state is resized or moved; hidden views keep their last
            // place.
            if (UIState == ShowState.Normal)
            {
                quickEntryControl1.Size = new Size(this.Width, this.Height - 52);
                quickEntryControl1.Location = new Point(0, 52);
            }
            if (UIState == ShowState.GetFailed)
            {
                pictureBoxfailed.Size = new Size(88, 88);
                int pictureBoxnomodulelocation = pictureBoxfailed.Height + 6 + labelnomodule.Height;
                pictureBoxfailed.Location = new Point((this.Width - pictureBoxfailed.Width) / 2, (this.Height - pictureBoxsplitheng.Height-pictureBoxsplitheng.Location.Y - pictureBoxnomodulelocation) / 2+ pictureBoxsplitheng.Location.Y);
                labelnomodule.Location = new Point((this.Width - labelnomodule.Width) / 2, pictureBoxfailed.Location.Y + pictureBoxfailed.Height + 6);
            }
            if (UIState == ShowState.NoVisibleModule)
            {
                pictureBoxnomodule.Size = new Size(88, 88);
                int pictureBoxnomodulelocation = pictureBoxnomodule.Height + 6 + labelnomodule.Height;
                pictureBoxnomodule.Location = new Point((this.Width - pictureBoxnomodule.Width) / 2, (this.Height - pictureBoxsplitheng.Height - pictureBoxsplitheng.Location.Y - pictureBoxnomodulelocation) / 2 + pictureBoxsplitheng.Location.Y);
                labelnomodule.Location = new Point((this.Width - labelnomodule.Width) / 2, pictureBoxnomodule.Location.Y + pictureBoxnomodule.Height + 6);
            }
        }
        

        /// <summary>
        /// pictureBox1 and labelguanliyuan share these four handlers, so hovering or pressing
        /// either one changes both; when the admin link is disabled they do nothing.
        /// </summary>
        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            if (EnableGuanLiYuan)
            {
                this.Cursor = Cursors.Hand;
                pictureBox1.Image = Resources.guan_li_yuan_2;
                // BB parses to 187, so the hover text is RGB(187,187,187), against 204 (CC) when
                // idle and 221 (DD) when pressed.
                labelguanliyuan.ForeColor = Color.FromArgb(Convert.ToInt32("BB", 16), Convert.ToInt32("BB", 16), Convert.ToInt32("BB", 16));
            }
        }
        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            if (EnableGuanLiYuan)
            {
                this.Cursor = Cursors.Arrow;
                pictureBox1.Image = Resources.guan_li_yuan_1;
                labelguanliyuan.ForeColor = Color.FromArgb(Convert.ToInt32("CC", 16), Convert.ToInt32("CC", 16), Convert.ToInt32("CC", 16));
            }

        }
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            if (EnableGuanLiYuan)
            {
                pictureBox1.Image = Resources.guan_li_yuan_3;
                labelguanliyuan.ForeColor = Color.FromArgb(Convert.ToInt32("DD", 16), Convert.ToInt32("DD", 16), Convert.ToInt32("DD", 16));
            }
        }
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            if (EnableGuanLiYuan)
            {
                pictureBox1.Image = Resources.guan_li_yuan_1;
                labelguanliyuan.ForeColor = Color.FromArgb(Convert.ToInt32("CC", 16), Convert.ToInt32("CC", 16), Convert.ToInt32("CC", 16));
                try
                {
                    // Opens the login page in the default browser through the shell; any failure
                    // is swallowed.
                    System.Diagnostics.Process.Start("http://www.portal.example/web/login.html");
                }
                catch {

               
                }
            }
        }

      

        /// <summary>
        /// On release the refresh icon and label go back to the idle look and a ModuleRefresh
        /// request is raised with the company id and name. Unlike the admin handlers, no enable
        /// flag is checked, and the icon and label share these handlers.
        /// </summary>
        private void pictureBoxrefresh_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBoxrefresh.Image = Resources.ying_yong_shua_xin_11;
            labelrefresh.ForeColor = Color.FromArgb(Convert.ToInt32("CC", 16), Convert.ToInt32("CC", 16), Convert.ToInt32("CC", 16));
            if (ClickSend != null)
            {
                ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.ModuleRefresh,"", companyid, "", companyname, "",""));
            }
        }
        private void pictureBoxrefresh_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxrefresh.Image = Resources.ying_yong_shua_xin_31;
            labelrefresh.ForeColor = Color.FromArgb(Convert.ToInt32("B7", 16), Convert.ToInt32("B7", 16), Convert.ToInt32("B7", 16));
        }
        private void pictureBoxrefresh_MouseEnter(object sender, EventArgs e)
        {
            pictureBoxrefresh.Image = Resources.ying_yong_shua_xin_21;
            labelrefresh.ForeColor = Color.FromArgb(Convert.ToInt32("BB", 16), Convert.ToInt32("BB", 16), Convert.ToInt32("BB", 16));
            this.Cursor = Cursors.Hand;
        }
        private void pictureBoxrefresh_MouseLeave(object sender, EventArgs e)
        {
            pictureBoxrefresh.Image = Resources.ying_yong_shua_xin_11;
            // On leave the label colour is 9D = 157, darker than the CC = 204 set on release and
            // in the constructor.
            labelrefresh.ForeColor = Color.FromArgb(Convert.ToInt32("9D", 16), Convert.ToInt32("9D", 16), Convert.ToInt32("9D", 16));
            this.Cursor = Cursors.Arrow;
        }
        /// <summary>
        /// Only the names matter in this class; the numbers differ from the company state codes
        /// mapped in the constructor and Init, for example state 2 becomes Normal, whose value is
        /// 0.
        /// </summary>
        private enum ShowState
        {
            Normal=0 ,GetFailed =1 ,NoVisibleModule =2, QianFei=3 , Loading = 4,None=5
        }
    }
}
