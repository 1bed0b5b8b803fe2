/*
 * Shows a company's contact directory in a Windows Forms panel with three views: a department tree
 * navigated by a breadcrumb, a paged list of followed users and a paged list of external contacts.
 * A combo choice, a row click, a breadcrumb click or scrolling to the end of the list builds a
 * TaskData and runs the nested Query.QueryResult on a pool thread through a delegate BeginInvoke.
 * Query posts JSON over HTTP and adds to caches passed by ref, and CallBackQuery then picks a
 * layout through UpdateUI or ShowUI, marshalled onto the UI thread with Invoke. The department
 * cache, the two people lists and the static page counters, load flags and the Querying flag are
 * shared by the UI thread and the workers. Typing in the search box filters a local store instead
 * of calling the server. Load, Resize and Paint keep a fixed pixel layout: a 36 px header, the
 * breadcrumb under it, and then the list or a status picture.
 */
using solnotra.Tool;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace solnotra.RightPanel
{
    /// <summary>
    /// Panel with three views picked in companyCombox1: the org chart ("组织架构"), followed users
    /// ("关注用户") and external contacts ("外部联系人"). Web requests run on delegate BeginInvoke worker
    /// threads, and CallBackQuery turns the result into one of the ShowUIState layouts. Every UI
    /// change from a worker thread goes through Invoke.
    /// </summary>
    public class CompanyStructure : UserControl
    {
        //公司id
        private static string companyid = "901030803";
        // 名称
        private string companyname = "示例企业";
        //关注用户和外部联系人分页，默认0
        private static int ConcerdPage = 0;
        /// <summary>
        /// Holds the last external-contact page fetched, as ConcerdPage above does for followed
        /// users. Query asks for the stored value plus one and writes the new page back only after
        /// it has parsed a reply. Both counters are static, so every instance shares them, and only
        /// Init sets them back to 0.
        /// </summary>
        private static int ExternalPage = 0;
        //控制重复加载部门数据
        private static bool Querying = false;
        /// <summary>
        /// Load state of the followed-user list: 0 means nothing loaded yet, 1 means the last page
        /// was full so more may follow, and 2 means the last page was short so the list is
        /// complete. The value is static and is reset only by Init.
        /// </summary>
        private static int GetConcerdInfoFlag = 0;
        /// <summary>
        /// Same 0/1/2 load state as GetConcerdInfoFlag, but for the external-contact list.
        /// </summary>
        private static int GetExternalInfoFlag = 0;
        /// <summary>
        /// At top level the scroll handler looks this up as the infolist key. Init sets it back to
        /// "".
        /// </summary>
        private static string companydepartmentid = "";
        /// <summary>
        /// Member ids or phone numbers that get the special mark (BiaoZhuState 1 or 3) in the list.
        /// The list is created lazily through the Special property.
        /// </summary>
        private List<string> m_Special = null;
        //每页数量
        private int pageSize = 50;
        /// <summary>
        /// Width and height of the loading spinner. Resize and Paint subtract it from the list
        /// height while a page is loading under the list.
        /// </summary>
        private int LoadingSize = 25;
        // 间距
        private int margin = 8;

        //下级公司集合
        private Dictionary<string, Func.SubCompanyStructure> infolist = null;
        //关注用户集合
        private List<Func.PersonInDepartment> ConcerdInfo = null;
        //外部联系人集合
        private List<Func.PersonInDepartment> ExternalContactInfo = null;


        /// <summary>
        /// Clear button inside the search box. It exists only while there is search text:
        /// TextChanged creates it, and its own click handler removes it and sets it to null.
        /// </summary>
        PictureBox qingchu = null;
        /// <summary>
        /// Set when a click clears the placeholder text. The TextChanged that follows then sees it
        /// and is not read as the user emptying the box.
        /// </summary>
        bool Click1;

        /// <summary>
        /// Container that owns imageList1 and timer1, which InitializeComponent creates with it.
        /// Dispose releases this container when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Header strip at the top, 36 px high, holding the combo box and the search panel. Load,
        /// Resize and Paint set it back to full width at y 0 each time they run.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// White box to the right of the combo. It hosts the search text box, the magnifier icon
        /// and, while there is search text, the clear button qingchu, which is positioned 29 px in
        /// from this panel's right edge.
        /// </summary>
        private System.Windows.Forms.Panel panelsearchsub;
        /// <summary>
        /// Search input. The text "搜索人员" acts as a placeholder: TextChanged filters only when the
        /// text is non-empty and does not contain it, and MouseClick clears it on the first click.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxsearch;
        /// <summary>
        /// Magnifier icon. Its Visible flag also records state: hidden means the placeholder was
        /// clicked away. Resize and Paint read it to pick the text box geometry when no clear
        /// button exists.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBoxsearch;
        /// <summary>
        /// Breadcrumb under the header. Its last item names the department the list currently
        /// shows, and its height from GetHeight moves the list, spinner and status picture down by
        /// the same amount.
        /// </summary>
        private _ChatPanel.PathExpand.PathExpandControl pathExpandControl1;
        /// <summary>
        /// The list of departments and people. Row clicks arrive in ClickItem through ClickImage,
        /// and reaching the end of the list arrives in ClickChatlistboxVScroll through
        /// ClickVScroll.
        /// </summary>
        private _CUSTOM_CONTROLS.ChatListBox chatListBox1;
        /// <summary>
        /// Spinner. For a first load it is centred under the breadcrumb. During a further page load
        /// it sits at the bottom edge, under a list shortened by its height.
        /// </summary>
        private solnotra.CustomControl.LoadingCircle Loading;
        /// <summary>
        /// Status picture. It is 98x110 with the failure image for a failed load, and 88x88 with
        /// the empty-result image, together with label1, when there is nothing to list.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBox1;
        /// <summary>
        /// View selector. Its Content text, "组织架构", "关注用户" or "外部联系人", is what ClickEventHandler1,
        /// CallBackQuery, the breadcrumb handler, the search and the scroll handler all test to
        /// decide which view they work on.
        /// </summary>
        private solnotra.CustomControl.CompanyCombox companyCombox1;
        /// <summary>
        /// Text shown under pictureBox1 in the no-result layout. UpdateUI sets its text from the
        /// noresulttext argument.
        /// </summary>
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Avatar images keyed by member id, stored at the list's 38x38 image size. The list
        /// builders clear it often, including after each member row, so it holds images only while
        /// a list is being built.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Timer timer1;

        /// <summary>
        /// This constructor builds the UI only. It sends no request and leaves ConcerdInfo and
        /// ExternalContactInfo null, so Init cannot be called on an instance built this way until
        /// those lists exist.
        /// </summary>
        public CompanyStructure()
        {
            // Creates and places the child controls with the designer values. Every line after it
            // overrides some of those values, so it has to run first.
            InitializeComponent();
            // Switches the two fonts to pixel units and turns automatic scaling off. It comes
            // after InitializeComponent, which had set AutoScaleMode to Font.
            SetUIFont();
            // All three of OptimizedDoubleBuffer, AllPaintingInWmPaint and UserPaint must be set
            // together, or the double buffering has no effect.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            //注意：双缓冲需要同时设置下面3个值，否则不起作用。
            //启用双缓冲 
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            //忽略系统消息，重画--否则会被系统强行重画，还是会闪烁。
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            //使自定义重绘区域生效
            this.SetStyle(ControlStyles.UserPaint, true);
            // Lets this control accept a BackColor whose alpha is below 255.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // The three drop-down images here and the Status and FontColor values below are set as
            // sets numbered 1 to 3. How each number is used is decided inside CompanyCombox.
            this.companyCombox1.ImageDropDown1 = Properties.Resources.tong_xun_lu_xia_la_an_niu_1;
            this.companyCombox1.ImageDropDown2 = Properties.Resources.tong_xun_lu_xia_la_an_niu_2;
            this.companyCombox1.ImageDropDown3 = Properties.Resources.tong_xun_lu_xia_la_an_niu_3;
            // Each hex pair "ff" parses to 255, so this is white (255,255,255). The same pattern
            // is used for all the grey shades below, for example "99" gives 153.
            this.companyCombox1.Status1 = Color.FromArgb(Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16));
            this.companyCombox1.Status2 = Color.FromArgb(Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16));
            this.companyCombox1.Status3 = Color.FromArgb(Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16));
            this.companyCombox1.FontColor1 = Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));
            this.companyCombox1.FontColor2 = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
            this.companyCombox1.FontColor3 = Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));
            // Size of the combo's drop-down image. It overrides the designer's 38x38.
            companyCombox1.SizeDropDown = new Size(24, 24);
            // ClickEventHandler1 ignores its arguments and reads the combo's Content, so the view
            // it switches to is whatever Content holds when this event is raised.
            companyCombox1.ClickDropUp += new solnotra.CustomControl.CompanyCombox.ClickEventHandler(ClickEventHandler1);
            //背景
            this.panel1.BackColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            this.pathExpandControl1.ImageNext = Properties.Resources.lu_jing_jian_tou;
            // The breadcrumb raises this one event both for item clicks and, with null args, for
            // height changes. ClickPathExpandHandler tells the two apart.
            this.pathExpandControl1.ClickVScroll += new _ChatPanel.PathExpand.PathExpandControl.ClickVScrollHandler(ClickPathExpandHandler);
            // These override the designer's 22 and 13. The main constructor does not set them, so
            // the two constructors give the breadcrumb different spacing.
            this.pathExpandControl1.ListHeight = 20;
            this.pathExpandControl1.TopMargin = 14;
            // pictureBox1 starts with the failure image and stretches it to whatever size UpdateUI
            // later gives the box.
            this.pictureBox1.Image = Properties.Resources.huo_qu_lie_biao_shi_bai;
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            // The spinner is sized to LoadingSize, 25x25, the same number Resize and Paint
            // subtract from the list height while a page loads under the list.
            this.Loading.Size = new System.Drawing.Size(this.LoadingSize, this.LoadingSize);
            this.Loading.StylePreset = CustomControl.LoadingCircle.StylePresets.IE7;
            // Outer radius 10 gives a 20 px wheel, which fits inside the 25 px box.
            this.Loading.OuterCircleRadius = 10;
            this.Loading.NumberSpoke = 10;
            this.Loading.InnerCircleRadius = 8;
            // The spinner stays stopped until UpdateUI shows the loading layout or the scroll
            // handler starts a page load.
            this.Loading.Active = false;
            // This constructor sets ImageDepartment but not ImageSpecial, which the main
            // constructor also sets.
            this.chatListBox1.ImageDepartment = Properties.Resources._10px_zi_ti_di_kuang;

            this.chatListBox1.ClickVScroll += new _CUSTOM_CONTROLS.ChatListBox.ClickVScrollHandler(ClickChatlistboxVScroll);
            this.chatListBox1.BackColor = Color.White;
            //项背景色
            this.chatListBox1.ItemColor = Color.FromArgb(Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16));
            //鼠标移动项背景色
            this.chatListBox1.ItemMouseOnColor = Color.FromArgb(Convert.ToInt32("f1", 16), Convert.ToInt32("fb", 16), Convert.ToInt32("fd", 16));
            //选择项背景色
            this.chatListBox1.ItemSelectColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f9", 16));
            //点击项背景色
            this.chatListBox1.ItemMouseDownColor = Color.FromArgb(Convert.ToInt32("d6", 16), Convert.ToInt32("e0", 16), Convert.ToInt32("e1", 16));
            //当标注是分组名称的时候，分组下划线颜色
            this.chatListBox1.ColorLineetter = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            //当标注是分组名称的时候，分组文字颜色
            this.chatListBox1.ColorLetterFore = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
            // ClickImage delivers every row click to ClickItem, including clicks on the
            // search-by-number row that the search adds at the top.
            this.chatListBox1.ClickImage += new _CUSTOM_CONTROLS.ChatListBox.ClickEventHandler(ClickItem);
            // The department cache starts empty. Query.QueryResult later adds to this same
            // dictionary object through its ref parameter.
            infolist = new Dictionary<string, Func.SubCompanyStructure>();
            // Content is set before the items are added, so the org chart is the view on screen
            // when the panel opens.
            this.companyCombox1.Content = "组织架构";
            this.companyCombox1.Items.Add("组织架构");
            this.companyCombox1.Items.Add("关注用户");
            this.companyCombox1.Items.Add("外部联系人");
            this.imageList1.Images.Clear();
            // The root breadcrumb item uses the company id as both its id and its parent id. A
            // breadcrumb click with DepartmentId == ParentId is read as "back to company top
            // level".
            _ChatPanel.PathExpand.PathExpandItem item = new _ChatPanel.PathExpand.PathExpandItem(companyid, companyname, companyid);
            this.pathExpandControl1.Items.Add(item);
        }
        /// <summary>
        /// Main constructor. It stores the company, styles the child controls, shows the spinner
        /// and sends the first top-level department query. The result arrives in CallBackQuery on a
        /// worker thread.
        /// </summary>
        public CompanyStructure(string companyid1, string companyname1)
        {
            InitializeComponent();
            SetUIFont();
            //初始化公司id和组织架构UI
            companyid = companyid1;
            // companyname is an instance field, while companyid is static and changes the id for
            // every instance.
            companyname = companyname1;
            // Same combo styling as the parameterless constructor: three drop-down images, white
            // Status colours, and black, grey (153) and black font colours.
            this.companyCombox1.ImageDropDown1 = Properties.Resources.tong_xun_lu_xia_la_an_niu_1;
            this.companyCombox1.ImageDropDown2 = Properties.Resources.tong_xun_lu_xia_la_an_niu_2;
            this.companyCombox1.ImageDropDown3 = Properties.Resources.tong_xun_lu_xia_la_an_niu_3;
            this.companyCombox1.Status1 = Color.FromArgb(Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16));
            this.companyCombox1.Status2 = Color.FromArgb(Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16));
            this.companyCombox1.Status3 = Color.FromArgb(Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16));
            this.companyCombox1.FontColor1 = Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));
            this.companyCombox1.FontColor2 = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
            this.companyCombox1.FontColor3 = Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));
            companyCombox1.SizeDropDown = new Size(24, 24);
            companyCombox1.ClickDropUp += new solnotra.CustomControl.CompanyCombox.ClickEventHandler(ClickEventHandler1);
            this.companyCombox1.Content = "组织架构";
            this.companyCombox1.Items.Add("组织架构");
            this.companyCombox1.Items.Add("关注用户");
            this.companyCombox1.Items.Add("外部联系人");
            // Inner margins of the combo. The designer had set 0 on the right and 10 on the left.
            this.companyCombox1.RightMargin = 6;
            this.companyCombox1.LeftMargin = 5;
            //背景
            this.panel1.BackColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            this.pathExpandControl1.ImageNext = Properties.Resources.lu_jing_jian_tou;
            this.pathExpandControl1.ClickVScroll += new _ChatPanel.PathExpand.PathExpandControl.ClickVScrollHandler(ClickPathExpandHandler);
            this.pictureBox1.Image = Properties.Resources.huo_qu_lie_biao_shi_bai;
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            // Spinner settings match the other constructor: 25x25 box, IE7 preset, radii 10 and 8,
            // and 10 spokes.
            this.Loading.Size = new System.Drawing.Size(this.LoadingSize, this.LoadingSize);
            this.Loading.StylePreset = CustomControl.LoadingCircle.StylePresets.IE7;
            this.Loading.OuterCircleRadius = 10;
            this.Loading.NumberSpoke = 10;
            this.Loading.InnerCircleRadius = 8;
            this.Loading.Active = false;
            //部门图片标注
            this.chatListBox1.ImageDepartment = Properties.Resources._10px_zi_ti_di_kuang;
            this.chatListBox1.ImageSpecial = Properties.Resources.te_bie_guan_zu_icon;
            //背景色
            this.chatListBox1.BackColor = Color.White;
            //项背景色
            this.chatListBox1.ItemColor = Color.FromArgb(Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16));
            //鼠标移动项背景色
            this.chatListBox1.ItemMouseOnColor = Color.FromArgb(Convert.ToInt32("f1", 16), Convert.ToInt32("fb", 16), Convert.ToInt32("fd", 16));
            //选择项背景色
            this.chatListBox1.ItemSelectColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f9", 16));
            //当标注是分组名称的时候，内部项分割线颜色
            this.chatListBox1.ColorLineetter = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            //当标注是分组名称的时候，分组文字颜色
            this.chatListBox1.ColorLetterFore = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
            //事件
            this.chatListBox1.ClickImage += new _CUSTOM_CONTROLS.ChatListBox.ClickEventHandler(this.ClickItem);
            this.chatListBox1.ClickVScroll += new _CUSTOM_CONTROLS.ChatListBox.ClickVScrollHandler(this.ClickChatlistboxVScroll);
            //点击项背景色
            this.chatListBox1.ItemMouseDownColor = Color.FromArgb(Convert.ToInt32("d6", 16), Convert.ToInt32("e0", 16), Convert.ToInt32("e1", 16));
            // Grey (187,187,187) for the no-result text. It is the same shade as the search
            // placeholder set in InitPanelSearch.
            this.label1.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));

            //防止闪烁
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // A fresh cache. The static companyid was already replaced above, so the root
            // breadcrumb item and the first query both use the new company.
            infolist = new Dictionary<string, Func.SubCompanyStructure>();
            // The followed-user and external-contact lists are created here. The worker's
            // QueryResult appends to these same list objects through the ref arguments.
            ConcerdInfo = new List<Func.PersonInDepartment>();
            ExternalContactInfo = new List<Func.PersonInDepartment>();
            // Root breadcrumb item, with the company id as both its id and its parent and the
            // company name as its text.
            _ChatPanel.PathExpand.PathExpandItem item = new _ChatPanel.PathExpand.PathExpandItem(companyid, companyname, companyid);
            this.pathExpandControl1.Items.Add(item);
            // The spinner is shown before the request starts, so the panel is never blank while
            // the first page loads.
            UpdateUI(ShowUIState.ShowLoading, null, null, "", "", "");
            // CallBackQuery reaches UpdateUI on a worker thread, which goes through Invoke only
            // once the handle exists; it is made here, on the UI thread, before the query starts.
            CreateHandle();
            //初始化数据
            TaskData task1 = new TaskData(companyid, companyid, QueryType.QueryDepartmentInfo, companyid, pageSize, ConcerdPage);
            Query query = new Query();
            // QueryResult is static. The delegate wraps it so that BeginInvoke can run it on a
            // pool thread and EndInvoke can collect its string and ref outputs.
            QueryHandler handler = new QueryHandler(Query.QueryResult);
            // CallBackQuery runs on the pool thread as soon as QueryResult returns.
            AsyncCallback callbackPublishTopic = new AsyncCallback(CallBackQuery);
            // BeginInvoke runs Query.QueryResult on a thread-pool thread. task1 is also passed as
            // the async state so CallBackQuery can read which query finished.
            IAsyncResult result = handler.BeginInvoke(ref task1, ref infolist, ref ConcerdInfo, ref ExternalContactInfo, callbackPublishTopic, task1);
        }
        /// <summary>
        /// Returns the static company id, which is shared by all instances and holds the last value
        /// set by a constructor, Init or the CompanyId setter.
        /// </summary>
        public string GetCompanyID()
        {
            return companyid;
        }
        /// <summary>
        /// The fonts use pixel units and AutoScaleMode.None, so the hard-coded pixel layout below
        /// does not scale with system DPI.
        /// </summary>
        private void SetUIFont()
        {
            this.AutoScaleMode = AutoScaleMode.None;

            // 134 is the GB2312 character set, needed for the Chinese font face.
            textBoxsearch.Font = new System.Drawing.Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            // The label font is 14 px, 2 px larger than the 12 px search box font.
            label1.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
        }
        /// <summary>
        /// Switches the panel to another company. All cached data, load flags and page counters are
        /// cleared first, because they are static and would otherwise carry over from the previous
        /// company. Then the top-level departments are requested again.
        /// </summary>
        public void Init(string companyid1, string companyname1)
        {
            // An exception anywhere below is only written to the log, and only when
            // Func.LogErrorWrite is true. The panel keeps whatever state it had reached.
            try
            {
                // The same dictionary and list objects stay in use and are emptied, not replaced,
                // so later requests keep writing into these objects.
                infolist.Clear();
                ConcerdInfo.Clear();
                ExternalContactInfo.Clear();
                companydepartmentid = "";
                // companyid is static, so this also changes the company that every other instance
                // and Query see.
                companyid = companyid1;
                companyname = companyname1;
                // With both flags back at 0, the people views show the centred spinner and fetch
                // page 1 again the next time they are opened.
                GetConcerdInfoFlag = 0;
                GetExternalInfoFlag = 0;
                // With both counters at 0, the next followed-user and external-contact requests
                // ask for page 1.
                ConcerdPage = 0;
                ExternalPage = 0;
                this.imageList1.Images.Clear();
                // Init may be called from a non-UI thread, so the breadcrumb rebuild is marshalled
                // with Invoke. Both branches must stay identical.
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(
                    delegate (object a, EventArgs c)
                    {
                        // The breadcrumb is removed and re-added so it is back on the control
                        // collection after any view that took it off. It is placed under the 36 px
                        // header.
                        if (this.Controls.Contains(pathExpandControl1))
                        {
                            this.Controls.Remove(pathExpandControl1);
                        }
                        // Afterwards the breadcrumb holds only the root item, named after the new
                        // company.
                        this.pathExpandControl1.Items.Clear();
                        _ChatPanel.PathExpand.PathExpandItem item = new _ChatPanel.PathExpand.PathExpandItem(companyid, companyname, companyid);
                        this.pathExpandControl1.Items.Add(item);
                        // Each time the breadcrumb items are replaced, FirstFlag is reset to
                        // false.
                        this.pathExpandControl1.FirstFlag = false;
                        // Content goes back to the org chart view, so CallBackQuery accepts the
                        // top-level department reply that follows instead of dropping it.
                        this.companyCombox1.Content = "组织架构";
                        this.Controls.Add(this.pathExpandControl1);
                        // The breadcrumb takes the panel's width and sits at y 36, just under the
                        // header.
                        this.pathExpandControl1.Width = this.Width;
                        this.pathExpandControl1.Location = new Point(0, 36);
                    }));
                }
                else
                {
                    if (this.Controls.Contains(pathExpandControl1))
                    {
                        this.Controls.Remove(pathExpandControl1);
                    }
                    this.pathExpandControl1.Items.Clear();
                    _ChatPanel.PathExpand.PathExpandItem item = new _ChatPanel.PathExpand.PathExpandItem(companyid, companyname, companyid);
                    this.pathExpandControl1.Items.Add(item);
                    this.pathExpandControl1.FirstFlag = false;
                    this.companyCombox1.Content = "组织架构";
                    this.Controls.Add(this.pathExpandControl1);
                    this.pathExpandControl1.Width = this.Width;
                    this.pathExpandControl1.Location = new Point(0, 36);
                }
                // The spinner is shown before the request, as in the constructor.
                UpdateUI(ShowUIState.ShowLoading, null, null, "", "", "");
                //初始化数据
                TaskData task1 = new TaskData(companyid1, companyid1, QueryType.QueryDepartmentInfo, companyid1, pageSize, ConcerdPage);
                QueryHandler handler = new QueryHandler(Query.QueryResult);
                AsyncCallback callbackPublishTopic = new AsyncCallback(CallBackQuery);
                // Starts the top-level query. The result comes back through CallBackQuery on a
                // pool thread.
                IAsyncResult result = handler.BeginInvoke(ref task1, ref infolist, ref ConcerdInfo, ref ExternalContactInfo, callbackPublishTopic, task1);
            }
            catch (Exception ex)
            {
                // Writes the time and the exception message when Func.LogErrorWrite is true.
                // Otherwise the exception is swallowed with no trace.
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   CompanyStructureInit:" + ex.Message);
            }
        }
        /// <summary>
        /// The getter never returns null. The setter merges: it adds only ids not already present
        /// and never removes any. Assigning null or an empty list changes nothing.
        /// </summary>
        public List<string> Special
        {
            get
            {
                // Lazy creation lets both the getter and the setter work before anyone has
                // assigned a list.
                if (m_Special == null)
                {
                    m_Special = new List<string>();
                }
                return m_Special;
            }
            set
            {
                if (m_Special == null)
                {
                    m_Special = new List<string>();
                }
                // Example: with [a, b] stored and [b, c] assigned, the result is [a, b, c].
                // Assigning [b] changes nothing.
                if (value != null && value.Count > 0)
                {
                    for (int i = 0; i < value.Count; i++)
                    {
                        // Contains scans the list, so merging n ids into m stored ids costs about
                        // n times m comparisons.
                        if (!m_Special.Contains(value[i]))
                        {
                            m_Special.Add(value[i]);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 当前公司名称
        /// </summary>
        public string CompanyName1
        {
            get { return companyname; }
            // Only the instance field changes. The root breadcrumb item keeps its old text until
            // Init or a switch to the org chart view rebuilds it.
            set { this.companyname = value; }
        }
        /// <summary>
        /// 当前公司id
        /// </summary>
        public string CompanyId
        {
            get { return companyid; }
            // The setter changes the static id for all instances but clears no cache and sends no
            // request. Init is the call that does both.
            set { companyid = value; }
        }

        /// <summary>
        /// Runs on the worker thread when a query finishes. A result is used only if the view that
        /// asked for it is still the current one: the combo text must match the query type, and for
        /// departments the breadcrumb's last department must match. Results for a view the user has
        /// already left are dropped.
        /// </summary>
        private void CallBackQuery(IAsyncResult result)
        {
            // EndInvoke needs the same delegate instance that started the call, so it is recovered
            // from the AsyncResult.
            QueryHandler handler = (QueryHandler)((System.Runtime.Remoting.Messaging.AsyncResult)result).AsyncDelegate;
            // AsyncState is the TaskData handed to BeginInvoke. QueryResult only sets fields on it
            // and never assigns a new object, so the show* fields and e1 it filled can be read
            // here.
            TaskData task1 = (TaskData)result.AsyncState;
            // This local only receives the ref output of EndInvoke. The cached departments live in
            // this.infolist, the dictionary object that QueryResult added to.
            Dictionary<string, Func.SubCompanyStructure> infolist = new Dictionary<string, Func.SubCompanyStructure>();
            // QueryResult catches its own exceptions, so EndInvoke returns a string rather than
            // throwing. The ref outputs write this panel's two people-list fields back with the
            // same list objects, because Query never reassigns them.
            string data = handler.EndInvoke(ref task1, ref infolist, ref this.ConcerdInfo, ref this.ExternalContactInfo, result);
            // The view is read when the reply arrives, not when the request was sent. This is what
            // lets a reply for a view the user has left be dropped.
            string combox1 = companyCombox1.Content;
            // Each branch first checks the query type and then whether its view is still on
            // screen.
            if (task1.QueryType11 == QueryType.QueryCompanyConcerdPerson)
            {
                //当前是关注用户列表，并且加载关注用户
                if (combox1 == "关注用户")
                {
                    if (string.IsNullOrEmpty(data))
                    {
                        // An empty result while paging (FlipSearch) only hides the bottom spinner
                        // and keeps the rows already shown. An empty result on a first load shows
                        // the failure picture instead.
                        if (task1.FlipSearch)
                        {
                            HideLoadingQuerying();
                            return;
                        }
                        // The failure layout shows only the failure picture. The text argument is
                        // read only by the no-result layout.
                        UpdateUI(ShowUIState.ShowGetFailed, null, null, "", "", "暂无人员信息");
                        return;
                    }
                    // The server marks an expired session with the text "需要登录". An InvalidToken
                    // event is raised only if ClickSend has a subscriber. With no subscriber,
                    // nothing is shown.
                    if (data.Contains("需要登录"))
                    {
                        if (ClickSend != null)
                        {
                            About.ClickMoreItemEventArgs c = new About.ClickMoreItemEventArgs(About.ClickMoreType.InvalidToken, false);
                            ClickSend(this, c);
                            return;
                        }
                    }
                    else
                    {
                        // The whole accumulated list is redrawn, not just the new page, because
                        // QueryResult appends each page to ConcerdInfo.
                        UpdateUI(this.ConcerdInfo);
                    }
                }
            }
            else if (task1.QueryType11 == QueryType.QueryExternalContact)
            {
                //当前是外部联系人列表，并且加载了外部联系人
                if (combox1 == "外部联系人")
                {
                    // Same handling as the followed-user branch, for the external-contact list.
                    if (string.IsNullOrEmpty(data))
                    {
                        if (task1.FlipSearch)
                        {
                            HideLoadingQuerying();
                            return;
                        }
                        UpdateUI(ShowUIState.ShowGetFailed, null, null, "", "", "暂无人员信息");
                        return;
                    }
                    if (data.Contains("需要登录"))
                    {
                        if (ClickSend != null)
                        {
                            About.ClickMoreItemEventArgs c = new About.ClickMoreItemEventArgs(About.ClickMoreType.InvalidToken, false);
                            ClickSend(this, c);
                            return;
                        }
                    }
                    else
                    {
                        // The whole accumulated external-contact list is redrawn, since
                        // QueryResult appends each page to it.
                        UpdateUI(this.ExternalContactInfo);
                    }
                }
            }
            else if (task1.QueryType11 == QueryType.QueryDepartmentInfo)
            {
                // Both strings are filled by GetLastDepartment, but only its return value, the
                // last breadcrumb id, is compared below.
                string lastmemid = "";
                string lastname = "";
                //当前是部门列表
                string a = this.pathExpandControl1.GetLastDepartment(ref lastmemid, ref lastname);
                // A department reply is dropped when the user has switched to one of the people
                // views in the meantime.
                if (combox1 == "组织架构")
                {
                    // Accepts the result if the breadcrumb still ends at the department that was
                    // asked for. showdepartmentid is "-1" for top-level queries, so a match on
                    // departmentid is also allowed.
                    if (a == task1.showdepartmentid || a == task1.departmentid)
                    {
                        if (string.IsNullOrEmpty(data))
                        {
                            if (task1.FlipSearch)
                            {
                                HideLoadingQuerying();
                                return;
                            }
                            UpdateUI(ShowUIState.ShowGetFailed, null, null, "", "", "");
                            return;
                        }
                        if (data.Contains("需要登录"))
                        {
                            if (ClickSend != null)
                            {
                                About.ClickMoreItemEventArgs c = new About.ClickMoreItemEventArgs(About.ClickMoreType.InvalidToken, false);
                                ClickSend(this, c);
                                return;
                            }
                        }
                        else
                        {
                            //展示全部部门
                            List<Func.PersonInDepartment> FriendMemberList = null;
                            // At top level showdepartmentid is "-1", which is normally not a key,
                            // so only the department rows are drawn.
                            if (this.infolist.ContainsKey(task1.showdepartmentid))
                            {
                                // MemberList holds every member page loaded so far for this
                                // department, so earlier pages are drawn again along with the new
                                // one.
                                FriendMemberList = this.infolist[task1.showdepartmentid].MemberList;
                            }
                            // showdepartment holds the child departments from this reply, and
                            // showmanagerid and showmanagername hold the department's manager. At
                            // top level the manager is "".
                            UpdateUI(ShowUIState.ShowResult, task1.showdepartment, FriendMemberList, task1.showmanagerid, task1.showmanagername, "暂无子部门或人员信息");
                        }
                    }
                }
            }
            else if (task1.QueryType11 == QueryType.UpdateImage)
            {

            }
            else if (task1.QueryType11 == QueryType.QueryPersonInfo)
            {
                // For a profile query, an empty result reports QueryFailed, an expired session
                // reports InvalidToken, and success forwards the event args that QueryResult built
                // in task1.e1.
                if (string.IsNullOrEmpty(data))
                {
                    // ClickItem raised ShowCommonLoading before this request, and every outcome
                    // here raises one more event, as long as a listener is attached.
                    if (ClickSend != null)
                    {
                        About.ClickMoreItemEventArgs e2 = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryFailed, false);
                        ClickSend(this, e2);
                    }
                }
                else
                {
                    if (data.Contains("需要登录"))
                    {
                        if (ClickSend != null)
                        {
                            About.ClickMoreItemEventArgs c = new About.ClickMoreItemEventArgs(About.ClickMoreType.InvalidToken, false);
                            ClickSend(this, c);
                        }
                        return;
                    }
                    // Every branch from here on is already decided by the two checks above, so
                    // control always reaches the final else.
                    if (string.IsNullOrEmpty(data))
                    {
                        if (ClickSend != null)
                        {
                            About.ClickMoreItemEventArgs e2 = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryFailed, false);
                            ClickSend(this, e2);
                        }
                    }
                    else if (data.Contains("需要登录"))
                    {
                        if (ClickSend != null)
                        {
                            About.ClickMoreItemEventArgs c = new About.ClickMoreItemEventArgs(About.ClickMoreType.InvalidToken, false);
                            ClickSend(this, c);
                        }
                    }
                    else if (string.IsNullOrEmpty(data))
                    {
                        if (ClickSend != null)
                        {
                            About.ClickMoreItemEventArgs e2 = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryFailed, false);
                            ClickSend(this, e2);
                        }
                    }
                    else if (data.Contains("需要登录"))
                    {
                        if (ClickSend != null)
                        {
                            About.ClickMoreItemEventArgs c = new About.ClickMoreItemEventArgs(About.ClickMoreType.InvalidToken, false);
                            ClickSend(this, c);
                        }
                    }
                    else
                    {
                        // ClickSend is called here without a null check, unlike the other
                        // branches.
                        this.ClickSend(this, task1.e1);
                    }
                }
            }
        }
        /// <summary>
        /// Draws one of the four panel states. departmentinfo and personinfo are read only for
        /// ShowResult, so other states may pass null. The list area always starts under the 36 px
        /// header plus the breadcrumb height.
        /// </summary>
        private void UpdateUI(ShowUIState showstate, List<Func.CompanyStructureInfo> departmentinfo, List<Func.PersonInDepartment> personinfo, string managerid, string managename, string noresulttext)
        {
            // Exceptions in any layout are written to the log, leaving the controls in whatever
            // state the method had reached.
            try
            {
                // Called from both worker threads and the UI thread. The two branches repeat the
                // same logic and must be kept in step.
                if (this.InvokeRequired)
                {
                    // Invoke blocks the calling worker until the UI thread has run the delegate,
                    // so CallBackQuery returns only after the layout is finished.
                    this.Invoke(new EventHandler(
                    delegate (object a, EventArgs c)
                    {
                        // Loading layout: the list, picture and label come off the control, and
                        // the spinner is added and started.
                        if (showstate == ShowUIState.ShowLoading)
                        {
                            if (this.Controls.Contains(this.chatListBox1))
                            {
                                this.Controls.Remove(this.chatListBox1);
                            }
                            if (this.Controls.Contains(this.pictureBox1))
                            {
                                this.Controls.Remove(this.pictureBox1);
                            }
                            if (this.Controls.Contains(this.label1))
                            {
                                this.Controls.Remove(this.label1);
                            }
                            if (!this.Controls.Contains(this.Loading))
                            {
                                this.Controls.Add(this.Loading);
                            }
                            this.Loading.Active = true;
                            // Stays 0 when the breadcrumb is off the control, and the spinner then
                            // centres in the area under the header alone.
                            int companystructureheight1 = 0;
                            if (this.Controls.Contains(this.pathExpandControl1))
                            {
                                companystructureheight1 = this.pathExpandControl1.GetHeight();
                            }
                            // This centres the spinner in the area below header and breadcrumb.
                            // Example: Height 542 and a 34 px breadcrumb give (542-36-34-25)/2 +
                            // 36 + 34 = 223 + 70 = 293.
                            this.Loading.Location = new System.Drawing.Point((this.Width - this.Loading.Width) / 2, (this.Height - 36 - companystructureheight1 - this.Loading.Height) / 2 + 36 + companystructureheight1);
                        }
                        // Result layout: the spinner and the status picture go, and the list is
                        // taken off, rebuilt from nothing and put back only when it has rows.
                        if (showstate == ShowUIState.ShowResult)
                        {
                            this.Loading.Active = false;
                            if (this.Controls.Contains(this.Loading))
                            {
                                this.Controls.Remove(this.Loading);
                            }
                            if (this.Controls.Contains(this.pictureBox1))
                            {
                                this.Controls.Remove(this.pictureBox1);
                            }
                            if (this.Controls.Contains(this.label1))
                            {
                                this.Controls.Remove(this.label1);
                            }
                            if (this.Controls.Contains(this.chatListBox1))
                            {
                                this.Controls.Remove(this.chatListBox1);
                            }
                            // The list is emptied and re-initialised before any row is added, so
                            // rows from the previous view never mix with this reply.
                            this.chatListBox1.Items.Clear();
                            this.chatListBox1.Init();
                            // count totals the department, manager and member rows. At zero the
                            // method switches to the no-result layout instead of showing an empty
                            // list.
                            int count = 0;
                            // For ShowResult, departmentinfo must not be null. Departments whose
                            // parentId is the company id are skipped, so a department list is only
                            // drawn when the query was not for the company itself.
                            for (int i = 0; i < departmentinfo.Count; i++)
                            {
                                if (departmentinfo[i].parentId != companyid)
                                {
                                    // Department rows use the constructor with the department id,
                                    // name, member count and parent id. They come before the
                                    // people rows.
                                    _CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem1 = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(departmentinfo[i].id, departmentinfo[i].deptName, departmentinfo[i].memberCount, departmentinfo[i].parentId);
                                    this.chatListBox1.Items.Add(listItem1);
                                    count++;
                                }
                            }
                            this.imageList1.Images.Clear();
                            // The department manager comes first with BiaoZhuState 2, or 3 if in
                            // Special, so the list can mark the manager apart from members (0 or
                            // 1).
                            if (!string.IsNullOrEmpty(managerid))
                            {
                                //获取状态
                                Image managerImage = Properties.Resources.yong_hu_tou_xiang_xiao;
                                // Starts with the manager name from the department record. The
                                // lookup below may replace it.
                                string state = managename;
                                // When managerid is set, personinfo must not be null. The display
                                // text becomes "name(called)" only if the manager is among the
                                // loaded members. Otherwise the bare manager name from the
                                // department record is used.
                                Func.PersonInDepartment tmem = personinfo.Where(item => item.memId == managerid).FirstOrDefault();
                                if (tmem != null)
                                {
                                    state = tmem.name + "(" + tmem.called + ")";
                                }
                                bool downloaded = false;
                                // GetUserImage gives the default avatar and downloaded = false
                                // when no picture is cached yet.
                                managerImage = Func.GetUserImage(managerid, Properties.Resources.yong_hu_tou_xiang_xiao, ref downloaded);
                                if (downloaded)
                                {
                                    // When the same id is already in the image list, the first
                                    // image stored for it is used.
                                    if (!this.imageList1.Images.ContainsKey(managerid))
                                    {
                                        // The image is stored under the member id. Reading it back
                                        // through the image list returns it at the list's 38x38
                                        // image size.
                                        this.imageList1.Images.Add(managerid, managerImage);
                                    }
                                    managerImage = this.imageList1.Images[managerid];
                                }
                                else
                                {
                                    // With no cached picture the row gets the default avatar.
                                    managerImage = Properties.Resources.yong_hu_tou_xiang_xiao;
                                }
                                _CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem2 = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(state, managerImage, _CUSTOM_CONTROLS._ChatListBox.ListItemState.State5, managerid, managename, downloaded);
                                if (Special.Contains(managerid))
                                {
                                    listItem2.BiaoZhuState = 3;
                                }
                                else
                                {
                                    listItem2.BiaoZhuState = 2;
                                }
                                this.chatListBox1.Items.Add(listItem2);
                                count++;
                            }
                            // personinfo is null when CallBackQuery found no infolist entry for
                            // the department. The list then shows departments only.
                            if (personinfo != null)
                            {
                                for (int i = 0; i < personinfo.Count; i++)
                                {
                                    //循环
                                    int index1 = (i) % personinfo.Count;
                                    // The manager was already added above, so the manager row is
                                    // skipped here to avoid showing it twice.
                                    if (personinfo[index1].memId != managerid)
                                    {
                                        //获取状态
                                        Image memberImage = Properties.Resources.yong_hu_tou_xiang_xiao;
                                        // The row text is "name(called)". The fifth constructor
                                        // argument carries the plain name.
                                        string state = personinfo[index1].name + "(" + personinfo[index1].called + ")";
                                        bool downloaded = false;
                                        memberImage = Func.GetUserImage(personinfo[index1].memId, Properties.Resources.yong_hu_tou_xiang_xiao, ref downloaded);
                                        if (downloaded)
                                        {
                                            if (!this.imageList1.Images.ContainsKey(personinfo[index1].memId))
                                            {
                                                this.imageList1.Images.Add(personinfo[index1].memId, memberImage);
                                            }
                                            memberImage = this.imageList1.Images[personinfo[index1].memId];
                                        }
                                        _CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem1 = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(state, memberImage, _CUSTOM_CONTROLS._ChatListBox.ListItemState.State5, personinfo[index1].memId, personinfo[index1].name, downloaded);
                                        // A member is marked special by either member id or phone
                                        // number.
                                        if (Special.Contains(personinfo[index1].memId) || Special.Contains(personinfo[index1].phone))
                                        {
                                            listItem1.BiaoZhuState = 1;
                                        }
                                        else
                                        {
                                            listItem1.BiaoZhuState = 0;
                                        }
                                        this.chatListBox1.Items.Add(listItem1);
                                        // The image list is emptied after every member row, so the
                                        // ContainsKey check above finds only an image added in the
                                        // same step.
                                        this.imageList1.Images.Clear();
                                        count++;
                                    }
                                }
                            }
                            // Nothing to list: this falls through to the "no sub-department or
                            // person" picture with its text.
                            if (count == 0)
                            {
                                // This call runs inside the Invoke delegate, on the UI thread, so
                                // the nested UpdateUI finds InvokeRequired false and takes the
                                // direct branch.
                                this.UpdateUI(ShowUIState.ShowNoResult, null, null, "", "", "暂无子部门或人员信息");
                            }
                            else
                            {
                                int companystructureheight = this.pathExpandControl1.GetHeight();
                                // Example: Height 542 and a 34 px breadcrumb give a 472 px list at
                                // y 70.
                                this.chatListBox1.Size = new System.Drawing.Size(this.Width, this.Height - 36 - companystructureheight);
                                this.chatListBox1.Location = new System.Drawing.Point(0, 36 + companystructureheight);
                                if (!this.Controls.Contains(this.chatListBox1))
                                {
                                    // The list is added last, after all its rows, its size and its
                                    // position are set.
                                    this.Controls.Add(this.chatListBox1);
                                }
                            }
                        }
                        // Failure layout: the list, spinner, picture and label are all removed,
                        // and then only the picture is added back, 98x110 with the failure image.
                        if (showstate == ShowUIState.ShowGetFailed)
                        {
                            if (this.Controls.Contains(this.chatListBox1))
                            {
                                this.Controls.Remove(this.chatListBox1);
                            }
                            if (this.Controls.Contains(this.Loading))
                            {
                                this.Controls.Remove(this.Loading);
                            }
                            if (this.Controls.Contains(this.pictureBox1))
                            {
                                this.Controls.Remove(this.pictureBox1);
                            }
                            if (this.Controls.Contains(this.label1))
                            {
                                this.Controls.Remove(this.label1);
                            }
                            this.Loading.Active = false;
                            if (!this.Controls.Contains(this.pictureBox1))
                            {
                                this.Controls.Add(this.pictureBox1);
                            }
                            int companystructureheight = 0;
                            if (this.Controls.Contains(this.pathExpandControl1))
                            {
                                companystructureheight = this.pathExpandControl1.GetHeight();
                            }
                            this.pictureBox1.Size = new System.Drawing.Size(98, 110);
                            this.pictureBox1.Image = Properties.Resources.huo_qu_lie_biao_shi_bai;
                            // Example: Width 647, Height 542 and a 34 px breadcrumb give x =
                            // (647-98)/2 = 274 and y = 70 + (542-70-110)/2 = 251.
                            this.pictureBox1.Location = new System.Drawing.Point((this.Width - this.pictureBox1.Width) / 2, 36 + companystructureheight + (this.Height - 36 - companystructureheight - this.pictureBox1.Height) / 2);
                        }
                        // No-result layout: the picture and the label are centred as one block
                        // under the breadcrumb, and noresulttext becomes the label's text.
                        if (showstate == ShowUIState.ShowNoResult)
                        {
                            if (this.Controls.Contains(this.chatListBox1))
                            {
                                this.Controls.Remove(this.chatListBox1);
                            }
                            if (this.Controls.Contains(this.Loading))
                            {
                                this.Controls.Remove(this.Loading);
                            }
                            this.Loading.Active = false;
                            if (!this.Controls.Contains(this.pictureBox1))
                            {
                                this.Controls.Add(this.pictureBox1);
                            }
                            if (!this.Controls.Contains(this.label1))
                            {
                                this.Controls.Add(this.label1);
                            }
                            // The text is set before the layout maths. label1 has AutoSize on, so
                            // its Width and Height already fit the new text when they are used
                            // below.
                            this.label1.Text = noresulttext;
                            this.pictureBox1.Size = new System.Drawing.Size(88, 88);
                            this.pictureBox1.Image = Properties.Resources.zan_wu_jie_guo_wu_zi;
                            int companystructureheight = 0;
                            if (this.Controls.Contains(this.pathExpandControl1))
                            {
                                companystructureheight = this.pathExpandControl1.GetHeight();
                            }
                            // The picture and label are centred as one block, with margin (8 px)
                            // between them. Example: 542 high, 34 px breadcrumb, 88 px picture, 20
                            // px label: y = 70 + (542-70-88-8-20)/2 = 248, and the label goes at
                            // 248 + 88 + 8 = 344.
                            this.pictureBox1.Location = new System.Drawing.Point((this.Width - this.pictureBox1.Width) / 2, 36 + companystructureheight + (this.Height - 36 - companystructureheight - this.pictureBox1.Height - margin - this.label1.Height) / 2);
                            // Example: a 149 px label on a 647 px panel sits at x = (647-149)/2 =
                            // 249.
                            this.label1.Location = new System.Drawing.Point((this.Width - this.label1.Width) / 2, this.pictureBox1.Location.Y + this.pictureBox1.Height + margin);
                        }
                    }));
                }
                else
                {
                    if (showstate == ShowUIState.ShowLoading)
                    {
                        if (this.Controls.Contains(this.chatListBox1))
                        {
                            this.Controls.Remove(this.chatListBox1);
                        }
                        if (this.Controls.Contains(this.pictureBox1))
                        {
                            this.Controls.Remove(this.pictureBox1);
                        }
                        if (this.Controls.Contains(this.label1))
                        {
                            this.Controls.Remove(this.label1);
                        }
                        if (!this.Controls.Contains(this.Loading))
                        {
                            this.Controls.Add(this.Loading);
                        }
                        this.Loading.Active = true;
                        int companystructureheight = 0;
                        if (this.Controls.Contains(this.pathExpandControl1))
                        {
                            companystructureheight = this.pathExpandControl1.GetHeight();
                        }
                        this.Loading.Location = new System.Drawing.Point((this.Width - this.Loading.Width) / 2, (this.Height - 36 - companystructureheight - this.Loading.Height) / 2 + 36 + companystructureheight);
                    }
                    // In this direct branch the image list is also cleared right after the manager
                    // row and once more before the member loop.
                    if (showstate == ShowUIState.ShowResult)
                    {
                        this.Loading.Active = false;
                        if (this.Controls.Contains(this.Loading))
                        {
                            this.Controls.Remove(this.Loading);
                        }
                        if (this.Controls.Contains(this.pictureBox1))
                        {
                            this.Controls.Remove(this.pictureBox1);
                        }
                        if (this.Controls.Contains(this.label1))
                        {
                            this.Controls.Remove(this.label1);
                        }
                        if (this.Controls.Contains(this.chatListBox1))
                        {
                            this.Controls.Remove(this.chatListBox1);
                        }
                        this.chatListBox1.Items.Clear();
                        this.chatListBox1.Init();
                        int count = 0;
                        // Departments whose parentId equals the company id are left out here too.
                        for (int i = 0; i < departmentinfo.Count; i++)
                        {
                            if (departmentinfo[i].parentId != companyid)
                            {
                                _CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem1 = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(departmentinfo[i].id, departmentinfo[i].deptName, departmentinfo[i].memberCount, departmentinfo[i].parentId);
                                this.chatListBox1.Items.Add(listItem1);
                                count++;
                            }
                        }
                        if (!string.IsNullOrEmpty(managerid))
                        {
                            //获取状态
                            Image managerImage = Properties.Resources.yong_hu_tou_xiang_xiao;
                            string state = managename;
                            Func.PersonInDepartment tmem = personinfo.Where(item => item.memId == managerid).FirstOrDefault();
                            if (tmem != null)
                            {
                                state = tmem.name + "(" + tmem.called + ")";
                            }
                            bool downloaded = false;
                            managerImage = Func.GetUserImage(managerid, Properties.Resources.yong_hu_tou_xiang_xiao, ref downloaded);
                            if (downloaded)
                            {
                                if (!this.imageList1.Images.ContainsKey(managerid))
                                {
                                    this.imageList1.Images.Add(managerid, managerImage);
                                }
                                managerImage = this.imageList1.Images[managerid];
                            }
                            _CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem2 = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(state, managerImage, _CUSTOM_CONTROLS._ChatListBox.ListItemState.State5, managerid, managename, downloaded);
                            if (Special.Contains(managerid))
                            {
                                listItem2.BiaoZhuState = 3;
                            }
                            else
                            {
                                listItem2.BiaoZhuState = 2;
                            }
                            this.chatListBox1.Items.Add(listItem2);
                            // The manager's avatar is dropped from the image list once its row
                            // exists.
                            this.imageList1.Images.Clear();
                            count++;
                        }
                        this.imageList1.Images.Clear();
                        if (personinfo != null)
                        {
                            for (int i = 0; i < personinfo.Count; i++)
                            {
                                //循环
                                int index1 = (i) % personinfo.Count;
                                if (personinfo[index1].memId != managerid)
                                {
                                    //获取状态
                                    string state = personinfo[index1].name + "(" + personinfo[index1].called + ")";
                                    Image memberImage = Properties.Resources.yong_hu_tou_xiang_xiao;
                                    bool downloaded = false;
                                    memberImage = Func.GetUserImage(personinfo[index1].memId, Properties.Resources.yong_hu_tou_xiang_xiao, ref downloaded);
                                    if (downloaded)
                                    {
                                        if (!this.imageList1.Images.ContainsKey(personinfo[index1].memId))
                                        {
                                            this.imageList1.Images.Add(personinfo[index1].memId, memberImage);
                                        }
                                        memberImage = this.imageList1.Images[personinfo[index1].memId];
                                    }
                                    _CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem1 = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(state, memberImage, _CUSTOM_CONTROLS._ChatListBox.ListItemState.State5, personinfo[index1].memId, personinfo[index1].name, downloaded);
                                    if (Special.Contains(personinfo[index1].memId) || Special.Contains(personinfo[index1].phone))
                                    {
                                        listItem1.BiaoZhuState = 1;
                                    }
                                    else
                                    {
                                        listItem1.BiaoZhuState = 0;
                                    }
                                    this.chatListBox1.Items.Add(listItem1);
                                    this.imageList1.Images.Clear();
                                    count++;
                                }
                            }
                        }
                        if (count == 0)
                        {
                            // Already on the UI thread here, so the nested call runs at once, in
                            // the same direct branch.
                            this.UpdateUI(ShowUIState.ShowNoResult, null, null, "", "", "暂无子部门或人员信息");
                        }
                        else
                        {
                            int companystructureheight = this.pathExpandControl1.GetHeight();
                            this.chatListBox1.Size = new System.Drawing.Size(this.Width, this.Height - 36 - companystructureheight);
                            this.chatListBox1.Location = new System.Drawing.Point(0, 36 + companystructureheight);
                            if (!this.Controls.Contains(this.chatListBox1))
                            {
                                this.Controls.Add(this.chatListBox1);
                            }
                        }
                    }
                    // Same failure layout as the Invoke branch, except that pictureBox1 is not
                    // removed first when it is already present.
                    if (showstate == ShowUIState.ShowGetFailed)
                    {
                        if (this.Controls.Contains(this.chatListBox1))
                        {
                            this.Controls.Remove(this.chatListBox1);
                        }
                        if (this.Controls.Contains(this.Loading))
                        {
                            this.Controls.Remove(this.Loading);
                        }
                        if (this.Controls.Contains(this.label1))
                        {
                            this.Controls.Remove(this.label1);
                        }
                        this.Loading.Active = false;
                        if (!this.Controls.Contains(this.pictureBox1))
                        {
                            this.Controls.Add(this.pictureBox1);
                        }
                        int companystructureheight = 0;
                        if (this.Controls.Contains(this.pathExpandControl1))
                        {
                            companystructureheight = this.pathExpandControl1.GetHeight();
                        }
                        this.pictureBox1.Size = new System.Drawing.Size(98, 110);
                        this.pictureBox1.Image = Properties.Resources.huo_qu_lie_biao_shi_bai;
                        this.pictureBox1.Location = new System.Drawing.Point((this.Width - this.pictureBox1.Width) / 2, 36 + companystructureheight + (this.Height - 36 - companystructureheight - this.pictureBox1.Height) / 2);
                    }
                    if (showstate == ShowUIState.ShowNoResult)
                    {
                        if (this.Controls.Contains(this.chatListBox1))
                        {
                            this.Controls.Remove(this.chatListBox1);
                        }
                        if (this.Controls.Contains(this.Loading))
                        {
                            this.Controls.Remove(this.Loading);
                        }
                        // Here the label text is set before the picture and label are added back.
                        // The positions below still use its new size.
                        this.label1.Text = noresulttext;
                        this.Loading.Active = false;
                        if (!this.Controls.Contains(this.pictureBox1))
                        {
                            this.Controls.Add(this.pictureBox1);
                        }
                        if (!this.Controls.Contains(this.label1))
                        {
                            this.Controls.Add(this.label1);
                        }
                        this.pictureBox1.Size = new System.Drawing.Size(88, 88);
                        this.pictureBox1.Image = Properties.Resources.zan_wu_jie_guo_wu_zi;
                        int companystructureheight = 0;
                        if (this.Controls.Contains(this.pathExpandControl1))
                        {
                            companystructureheight = this.pathExpandControl1.GetHeight();
                        }
                        this.pictureBox1.Location = new System.Drawing.Point((this.Width - this.pictureBox1.Width) / 2, 36 + companystructureheight + (this.Height - 36 - companystructureheight - this.pictureBox1.Height - margin - this.label1.Height) / 2);
                        this.label1.Location = new System.Drawing.Point((this.Width - this.label1.Width) / 2, this.pictureBox1.Location.Y + this.pictureBox1.Height + margin);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   CompanyStructure2UpdateUI:" + ex.Message);
            }
        }
        /// <summary>
        /// Redraws one department from the infolist cache without a request. Its children are the
        /// cached departments whose parentId equals departmentid. "-1" selects the top-level
        /// departments, because the server reports that value as their parent.
        /// </summary>
        private void ShowUI(string departmentid)
        {
            try
            {
                //在这里先判断是否已经有数据-->能否展开部门列表界面，从队列里面获取数据
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(
                    delegate (object a, EventArgs c)
                    {
                        // A cached view needs no spinner, so it is stopped and removed before the
                        // list is rebuilt.
                        this.Loading.Active = false;
                        if (this.Controls.Contains(this.Loading))
                        {
                            this.Controls.Remove(this.Loading);
                        }
                        if (this.Controls.Contains(this.pictureBox1))
                        {
                            this.Controls.Remove(this.pictureBox1);
                        }
                        if (this.Controls.Contains(this.label1))
                        {
                            this.Controls.Remove(this.label1);
                        }
                        if (this.Controls.Contains(this.chatListBox1))
                        {
                            this.Controls.Remove(this.chatListBox1);
                        }
                        this.chatListBox1.Items.Clear();
                        this.chatListBox1.Init();
                        // count totals department, manager and member rows. Zero leads to the
                        // no-result layout below.
                        int count = 0;
                        // Iteration order follows the Dictionary's insertion order, so departments
                        // appear in the order first received.
                        foreach (string key in this.infolist.Keys)
                        {
                            // Example: "-1" lists every cached department the server reported as
                            // top level, and a department id lists its cached sub-departments.
                            if (this.infolist[key].parentId == departmentid)
                            {
                                _CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem1 = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(this.infolist[key].id, this.infolist[key].deptName, this.infolist[key].memberCount, this.infolist[key].parentId);
                                this.chatListBox1.Items.Add(listItem1);
                                count++;
                            }
                        }
                        this.imageList1.Images.Clear();
                        // Members come only from the entry for departmentid itself. "-1" is
                        // normally not a key, so the top level shows departments only.
                        if (this.infolist.ContainsKey(departmentid))
                        {
                            // In this branch the manager row is added only when the member list is
                            // not empty. The non-Invoke branch also adds it when there is a
                            // manager but no members yet.
                            if (this.infolist[departmentid].MemberList.Count > 0)
                            {
                                //获取状态
                                if (!string.IsNullOrEmpty(this.infolist[departmentid].managerId))
                                {
                                    Image managerImage = Properties.Resources.yong_hu_tou_xiang_xiao;
                                    bool downloaded = false;
                                    managerImage = Func.GetUserImage(this.infolist[departmentid].managerId, Properties.Resources.yong_hu_tou_xiang_xiao, ref downloaded);
                                    if (downloaded)
                                    {
                                        if (!this.imageList1.Images.Keys.Contains(this.infolist[departmentid].managerId))
                                        {
                                            this.imageList1.Images.Add(this.infolist[departmentid].managerId, managerImage);
                                        }
                                        managerImage = this.imageList1.Images[this.infolist[departmentid].managerId];
                                    }
                                    // The row text starts as the manager name from the department
                                    // record and becomes "name(called)" when the manager is found
                                    // among the loaded members, in which case the plain member
                                    // name also replaces managename.
                                    string state = this.infolist[departmentid].managerName;
                                    string managename = this.infolist[departmentid].managerName;
                                    string managerid = this.infolist[departmentid].managerId;
                                    _CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem;
                                    if (this.infolist[departmentid].MemberList.Count > 0)
                                    {
                                        Func.PersonInDepartment tmem = this.infolist[departmentid].MemberList.Where(item => item.memId == managerid).FirstOrDefault();
                                        if (tmem != null)
                                        {
                                            state = tmem.name + "(" + tmem.called + ")";
                                            managename = tmem.name;
                                        }
                                    }
                                    listItem = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(state, managerImage, _CUSTOM_CONTROLS._ChatListBox.ListItemState.State5, this.infolist[departmentid].managerId, managename, downloaded);
                                    if (Special.Contains(this.infolist[departmentid].managerId))
                                    {
                                        listItem.BiaoZhuState = 3;
                                    }
                                    else
                                    {
                                        listItem.BiaoZhuState = 2;
                                    }
                                    this.chatListBox1.Items.Add(listItem);
                                    count++;
                                }
                                // The image list is cleared once before the member loop as well as
                                // after each member row.
                                this.imageList1.Images.Clear();
                                for (int i = 0; i < this.infolist[departmentid].MemberList.Count; i++)
                                {
                                    //循环
                                    int index1 = (i) % this.infolist[departmentid].MemberList.Count;
                                    // Members whose id equals the manager id are skipped. The
                                    // manager, when set, has its own row above.
                                    if (this.infolist[departmentid].MemberList[index1].memId != this.infolist[departmentid].managerId)
                                    {
                                        //获取状态
                                        string state2 = this.infolist[departmentid].MemberList[index1].name + "(" + this.infolist[departmentid].MemberList[index1].called + ")";
                                        bool downloaded2 = false;
                                        Image memberImage = Properties.Resources.yong_hu_tou_xiang_xiao;
                                        memberImage = Func.GetUserImage(this.infolist[departmentid].MemberList[index1].memId, Properties.Resources.yong_hu_tou_xiang_xiao, ref downloaded2);
                                        if (downloaded2)
                                        {
                                            if (!this.imageList1.Images.ContainsKey(this.infolist[departmentid].MemberList[index1].memId))
                                            {
                                                this.imageList1.Images.Add(this.infolist[departmentid].MemberList[index1].memId, memberImage);
                                            }
                                            memberImage = this.imageList1.Images[this.infolist[departmentid].MemberList[index1].memId];
                                        }
                                        _CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem1 = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(state2, memberImage, _CUSTOM_CONTROLS._ChatListBox.ListItemState.State5, this.infolist[departmentid].MemberList[index1].memId, this.infolist[departmentid].MemberList[index1].name, downloaded2);
                                        // Here the special mark matches by member id or name.
                                        // UpdateUI matches by id or phone.
                                        if (Special.Contains(this.infolist[departmentid].MemberList[index1].memId) || Special.Contains(this.infolist[departmentid].MemberList[index1].name))
                                        {
                                            listItem1.BiaoZhuState = 1;
                                        }
                                        else
                                        {
                                            listItem1.BiaoZhuState = 0;
                                        }
                                        this.chatListBox1.Items.Add(listItem1);
                                        this.imageList1.Images.Clear();
                                        count++;
                                    }
                                }
                            }
                        }
                        // An unknown departmentid with no cached children ends in the no-result
                        // state.
                        if (count == 0)
                        {
                            // Inside the Invoke delegate this call runs on the UI thread and so
                            // takes UpdateUI's direct branch.
                            this.UpdateUI(ShowUIState.ShowNoResult, null, null, "", "", "暂无子部门或人员信息");
                        }
                        else
                        {
                            int companystructureheight = 0;
                            // The breadcrumb height counts only while the breadcrumb is on the
                            // control. Otherwise the list starts right under the header.
                            if (this.Controls.Contains(this.pathExpandControl1))
                            {
                                companystructureheight = this.pathExpandControl1.GetHeight();
                            }
                            this.chatListBox1.Size = new System.Drawing.Size(this.Width, this.Height - 36 - companystructureheight);
                            this.chatListBox1.Location = new System.Drawing.Point(0, 36 + companystructureheight);
                            if (!this.Controls.Contains(this.chatListBox1))
                            {
                                this.Controls.Add(this.chatListBox1);
                            }
                        }
                        this.imageList1.Images.Clear();
                    }));
                }
                else
                {
                    this.Loading.Active = false;
                    if (this.Controls.Contains(this.Loading))
                    {
                        this.Controls.Remove(this.Loading);
                    }
                    if (this.Controls.Contains(this.pictureBox1))
                    {
                        this.Controls.Remove(this.pictureBox1);
                    }
                    if (this.Controls.Contains(this.label1))
                    {
                        this.Controls.Remove(this.label1);
                    }
                    if (this.Controls.Contains(this.chatListBox1))
                    {
                        this.Controls.Remove(this.chatListBox1);
                    }
                    this.chatListBox1.Items.Clear();
                    this.chatListBox1.Init();
                    int count = 0;
                    foreach (string key in this.infolist.Keys)
                    {
                        if (this.infolist[key].parentId == departmentid)
                        {
                            _CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem1 = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(this.infolist[key].id, this.infolist[key].deptName, this.infolist[key].memberCount, this.infolist[key].parentId);
                            this.chatListBox1.Items.Add(listItem1);
                            count++;
                        }
                    }
                    this.imageList1.Images.Clear();
                    if (this.infolist.ContainsKey(departmentid))
                    {
                        // This branch builds manager and member rows when there is a manager or at
                        // least one cached member.
                        if (!string.IsNullOrEmpty(this.infolist[departmentid].managerId) || this.infolist[departmentid].MemberList.Count > 0)
                        {
                            //获取状态
                            if (!string.IsNullOrEmpty(this.infolist[departmentid].managerId))
                            {
                                Image managerImage = Properties.Resources.yong_hu_tou_xiang_xiao;
                                bool downloaded = false;
                                managerImage = Func.GetUserImage(this.infolist[departmentid].managerId, Properties.Resources.yong_hu_tou_xiang_xiao, ref downloaded);
                                if (downloaded)
                                {
                                    if (!this.imageList1.Images.Keys.Contains(this.infolist[departmentid].managerId))
                                    {
                                        this.imageList1.Images.Add(this.infolist[departmentid].managerId, managerImage);
                                    }
                                    managerImage = this.imageList1.Images[this.infolist[departmentid].managerId];
                                }
                                string state = this.infolist[departmentid].managerName;
                                string managename = this.infolist[departmentid].managerName;
                                string managerid = this.infolist[departmentid].managerId;
                                _CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem;
                                if (this.infolist[departmentid].MemberList.Count > 0)
                                {
                                    Func.PersonInDepartment tmem = this.infolist[departmentid].MemberList.Where(item => item.memId == managerid).FirstOrDefault();
                                    if (tmem != null)
                                    {
                                        state = tmem.name + "(" + tmem.called + ")";
                                        managename = tmem.name;
                                    }
                                }
                                listItem = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(state, managerImage, _CUSTOM_CONTROLS._ChatListBox.ListItemState.State5, this.infolist[departmentid].managerId, managename, downloaded);
                                if (Special.Contains(this.infolist[departmentid].managerId))
                                {
                                    listItem.BiaoZhuState = 3;
                                }
                                else
                                {
                                    listItem.BiaoZhuState = 2;
                                }
                                this.chatListBox1.Items.Add(listItem);
                                count++;
                            }
                            // This member loop runs whenever the condition above held, including
                            // when there is no manager.
                            for (int i = 0; i < this.infolist[departmentid].MemberList.Count; i++)
                            {
                                //循环
                                int index1 = (i) % this.infolist[departmentid].MemberList.Count;
                                if (this.infolist[departmentid].MemberList[index1].memId != this.infolist[departmentid].managerId)
                                {
                                    //获取状态
                                    string state = this.infolist[departmentid].MemberList[index1].name + "(" + this.infolist[departmentid].MemberList[index1].called + ")";
                                    bool downloaded = false;
                                    Image memberImage = Properties.Resources.yong_hu_tou_xiang_xiao;
                                    memberImage = Func.GetUserImage(this.infolist[departmentid].MemberList[index1].memId, Properties.Resources.yong_hu_tou_xiang_xiao, ref downloaded);
                                    if (downloaded)
                                    {
                                        if (!this.imageList1.Images.ContainsKey(this.infolist[departmentid].MemberList[index1].memId))
                                        {
                                            this.imageList1.Images.Add(this.infolist[departmentid].MemberList[index1].memId, memberImage);
                                        }
                                        memberImage = this.imageList1.Images[this.infolist[departmentid].MemberList[index1].memId];
                                    }
                                    _CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem1 = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(state, memberImage, _CUSTOM_CONTROLS._ChatListBox.ListItemState.State5, this.infolist[departmentid].MemberList[index1].memId, this.infolist[departmentid].MemberList[index1].name, downloaded);
                                    if (Special.Contains(this.infolist[departmentid].MemberList[index1].memId) || Special.Contains(this.infolist[departmentid].MemberList[index1].name))
                                    {
                                        listItem1.BiaoZhuState = 1;
                                    }
                                    else
                                    {
                                        listItem1.BiaoZhuState = 0;
                                    }
                                    this.chatListBox1.Items.Add(listItem1);
                                    this.imageList1.Images.Clear();
                                    count++;
                                }
                            }
                        }
                    }
                    // An unknown departmentid with no cached children ends here with count 0.
                    if (count == 0)
                    {
                        this.UpdateUI(ShowUIState.ShowNoResult, null, null, "", "", "暂无子部门或人员信息");
                    }
                    else
                    {
                        int companystructureheight = 0;
                        if (this.Controls.Contains(this.pathExpandControl1))
                        {
                            companystructureheight = this.pathExpandControl1.GetHeight();
                        }
                        this.chatListBox1.Size = new System.Drawing.Size(this.Width, this.Height - 36 - companystructureheight);
                        this.chatListBox1.Location = new System.Drawing.Point(0, 36 + companystructureheight);
                        if (!this.Controls.Contains(this.chatListBox1))
                        {
                            this.Controls.Add(this.chatListBox1);
                        }
                    }
                    this.imageList1.Images.Clear();
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "  CompanyStructureUpdateUI:" + ex.Message);
            }
        }
        /// <summary>
        /// Draws a flat list of people (followed users or external contacts). An empty list shows
        /// the no-result state. listitem must not be null.
        /// </summary>
        private void UpdateUI(List<Func.PersonInDepartment> listitem)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(
                    delegate (object a, EventArgs c)
                    {
                        // An empty list shows the no-result layout with the text "暂无人员信息" and
                        // returns before the list is touched.
                        if (listitem.Count == 0)
                        {
                            this.label1.Text = "暂无人员";
                            this.UpdateUI(ShowUIState.ShowNoResult, null, null, "", "", "暂无人员信息");
                            return;
                        }
                        // The spinner, picture and label come off, so only the list remains. A
                        // bottom paging spinner goes too.
                        this.Loading.Active = false;
                        if (this.Controls.Contains(this.Loading))
                        {
                            this.Controls.Remove(this.Loading);
                        }
                        if (this.Controls.Contains(this.pictureBox1))
                        {
                            this.Controls.Remove(this.pictureBox1);
                        }
                        if (this.Controls.Contains(this.label1))
                        {
                            this.Controls.Remove(this.label1);
                        }
                        if (this.Controls.Contains(this.chatListBox1))
                        {
                            this.Controls.Remove(this.chatListBox1);
                        }
                        this.chatListBox1.Items.Clear();
                        this.chatListBox1.Init();
                        this.imageList1.Images.Clear();
                        // People rows here show just the name, without the "(called)" suffix used
                        // in the department views.
                        for (int i = 0; i < listitem.Count; i++)
                        {
                            //获取状态
                            string state = listitem[i].name;
                            string managename = listitem[i].name;
                            bool downloaded = false;
                            Image img = Func.GetUserImage(listitem[i].memId, Properties.Resources.yong_hu_tou_xiang_xiao, ref downloaded);
                            if (downloaded)
                            {
                                if (!this.imageList1.Images.ContainsKey(listitem[i].memId))
                                {
                                    this.imageList1.Images.Add(listitem[i].memId, img);
                                }
                                img = this.imageList1.Images[listitem[i].memId];
                            }
                            _CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem1 = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(state, img, _CUSTOM_CONTROLS._ChatListBox.ListItemState.State5, listitem[i].memId, managename, downloaded);
                            // A row is marked special by member id or phone, as in the department
                            // layouts of UpdateUI.
                            if (Special.Contains(listitem[i].memId) || Special.Contains(listitem[i].phone))
                            {
                                listItem1.BiaoZhuState = 1;
                            }
                            else
                            {
                                listItem1.BiaoZhuState = 0;
                            }
                            this.chatListBox1.Items.Add(listItem1);
                        }
                        // In this branch the list is added before it is sized and placed. The size
                        // follows a few lines below.
                        if (!this.Controls.Contains(this.chatListBox1))
                        {
                            this.Controls.Add(this.chatListBox1);
                        }
                        this.imageList1.Images.Clear();
                        // After a paging load this gives back the full height that the scroll
                        // handler had reduced by the spinner's height.
                        int companystructureheight = this.pathExpandControl1.GetHeight();
                        this.chatListBox1.Size = new System.Drawing.Size(this.Width, this.Height - 36 - companystructureheight);
                        this.chatListBox1.Location = new System.Drawing.Point(0, 36 + companystructureheight);
                    }));
                }
                else
                {
                    if (listitem.Count == 0)
                    {
                        this.label1.Text = "暂无人员";
                        this.UpdateUI(ShowUIState.ShowNoResult, null, null, "", "", "暂无人员信息");
                        return;
                    }
                    this.Loading.Active = false;
                    if (this.Controls.Contains(this.Loading))
                    {
                        this.Controls.Remove(this.Loading);
                    }
                    if (this.Controls.Contains(this.pictureBox1))
                    {
                        this.Controls.Remove(this.pictureBox1);
                    }
                    if (this.Controls.Contains(this.label1))
                    {
                        this.Controls.Remove(this.label1);
                    }
                    if (this.Controls.Contains(this.chatListBox1))
                    {
                        this.Controls.Remove(this.chatListBox1);
                    }
                    this.chatListBox1.Items.Clear();
                    this.chatListBox1.Init();
                    for (int i = 0; i < listitem.Count; i++)
                    {
                        //获取状态
                        string state = listitem[i].name;
                        string managename = listitem[i].name;
                        bool downloaded = false;
                        Image img = Func.GetUserImage(listitem[i].memId, Properties.Resources.yong_hu_tou_xiang_xiao, ref downloaded);
                        if (downloaded)
                        {
                            if (!this.imageList1.Images.ContainsKey(listitem[i].memId))
                            {
                                this.imageList1.Images.Add(listitem[i].memId, img);
                            }
                            img = this.imageList1.Images[listitem[i].memId];
                        }
                        _CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem1 = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(state, img, _CUSTOM_CONTROLS._ChatListBox.ListItemState.State5, listitem[i].memId, managename, downloaded);
                        if (Special.Contains(listitem[i].memId) || Special.Contains(listitem[i].phone))
                        {
                            listItem1.BiaoZhuState = 1;
                        }
                        else
                        {
                            listItem1.BiaoZhuState = 0;
                        }
                        this.chatListBox1.Items.Add(listItem1);
                    }
                    if (!this.Controls.Contains(this.chatListBox1))
                    {
                        this.Controls.Add(this.chatListBox1);
                    }
                    int companystructureheight = this.pathExpandControl1.GetHeight();
                    this.chatListBox1.Size = new System.Drawing.Size(this.Width, this.Height - 36 - companystructureheight);
                    this.chatListBox1.Location = new System.Drawing.Point(0, 36 + companystructureheight);
                    this.imageList1.Images.Clear();
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateUI1CompanyStructureList:" + ex.Message);
            }
        }
        /// <summary>
        /// Runs when the user picks a view in the combo box. The breadcrumb is reset to a single
        /// root item for that view. The org chart is redrawn from cache at top level ("-1"). The
        /// two people views show cached rows at once if any page was loaded, then request the next
        /// page unless the list is already complete (flag 2).
        /// </summary>
        public void ClickEventHandler1(object sender, bool DropDown)
        {
            // sender and DropDown are not read. Only the combo's Content decides which view is
            // built.
            string s = this.companyCombox1.Content;
            if (s == "组织架构")
            {
                // Items are cleared first. The breadcrumb is then removed, filled with one root
                // item and added back at full width under the header.
                this.pathExpandControl1.Items.Clear();
                if (this.Controls.Contains(this.pathExpandControl1))
                {
                    this.Controls.Remove(this.pathExpandControl1);
                }
                _ChatPanel.PathExpand.PathExpandItem item = new _ChatPanel.PathExpand.PathExpandItem(companyid, this.companyname, companyid);
                this.pathExpandControl1.Items.Add(item);
                this.pathExpandControl1.FirstFlag = false;
                // The breadcrumb is also given the company id through its Companyid property.
                this.pathExpandControl1.Companyid = companyid;
                if (!this.Controls.Contains(this.pathExpandControl1))
                {
                    this.pathExpandControl1.Width = this.Width;
                    this.Controls.Add(this.pathExpandControl1);
                    this.pathExpandControl1.Location = new Point(0, 36);
                }
                // Redrawn from cache only, with no new request.
                this.ShowUI("-1");
            }
            else if (s == "关注用户")
            {
                this.pathExpandControl1.Items.Clear();
                if (this.Controls.Contains(this.pathExpandControl1))
                {
                    this.Controls.Remove(this.pathExpandControl1);
                }
                // For the people views the root item carries the view name instead of the company
                // name, still with id equal to parent.
                _ChatPanel.PathExpand.PathExpandItem item = new _ChatPanel.PathExpand.PathExpandItem(companyid, "关注用户", companyid);
                this.pathExpandControl1.Items.Add(item);
                this.pathExpandControl1.FirstFlag = false;
                this.pathExpandControl1.Companyid = companyid;
                if (!this.Controls.Contains(this.pathExpandControl1))
                {
                    this.pathExpandControl1.Width = this.Width;
                    this.Controls.Add(this.pathExpandControl1);
                    this.pathExpandControl1.Location = new Point(0, 36);
                }
                // Flag 1 or 2 means at least one page has arrived, so the cached rows are shown at
                // once. Flag 0 shows the centred spinner until the reply.
                if (GetConcerdInfoFlag != 0)
                {
                    this.UpdateUI(this.ConcerdInfo);
                }
                else
                {
                    this.UpdateUI(ShowUIState.ShowLoading, null, null, "", "", "");
                }
                // This also runs when flag is 1, so returning to the view fetches the page after
                // the last one loaded.
                if (GetConcerdInfoFlag != 2)
                {
                    ////初始化数据
                    TaskData task1 = new TaskData(companyid, companyid, QueryType.QueryCompanyConcerdPerson, companyid, pageSize, ConcerdPage);
                    QueryHandler handler = new QueryHandler(Query.QueryResult);
                    AsyncCallback callbackPublishTopic = new AsyncCallback(CallBackQuery);
                    IAsyncResult result = handler.BeginInvoke(ref task1, ref infolist, ref ConcerdInfo, ref ExternalContactInfo, callbackPublishTopic, task1);
                }
            }
            else if (s == "外部联系人")
            {
                this.pathExpandControl1.Items.Clear();
                if (this.Controls.Contains(this.pathExpandControl1))
                {
                    this.Controls.Remove(this.pathExpandControl1);
                }
                _ChatPanel.PathExpand.PathExpandItem item = new _ChatPanel.PathExpand.PathExpandItem(companyid, "外部联系人", companyid);
                this.pathExpandControl1.Items.Add(item);
                this.pathExpandControl1.FirstFlag = false;
                this.pathExpandControl1.Companyid = companyid;
                if (!this.Controls.Contains(this.pathExpandControl1))
                {
                    this.pathExpandControl1.Width = this.Width;
                    this.Controls.Add(this.pathExpandControl1);
                    this.pathExpandControl1.Location = new Point(0, 36);
                }
                // Same pattern as the followed-user view, using GetExternalInfoFlag and
                // ExternalContactInfo.
                if (GetExternalInfoFlag != 0)
                {
                    this.UpdateUI(this.ExternalContactInfo);
                }
                else
                {
                    this.UpdateUI(ShowUIState.ShowLoading, null, null, "", "", "");
                }
                if (GetExternalInfoFlag != 2)
                {
                    ////初始化数据
                    TaskData task1 = new TaskData(companyid, companyid, QueryType.QueryExternalContact, companyid, pageSize, ConcerdPage);
                    QueryHandler handler = new QueryHandler(Query.QueryResult);
                    AsyncCallback callbackPublishTopic = new AsyncCallback(CallBackQuery);
                    IAsyncResult result = handler.BeginInvoke(ref task1, ref infolist, ref ConcerdInfo, ref ExternalContactInfo, callbackPublishTopic, task1);
                }
            }
        }
        /// <summary>
        /// Raised with InvalidToken, QueryFailed, ShowCommonLoading, QueryPersonInfoAndShowCard or
        /// the built profile args. CallBackQuery raises it on a pool thread, so a handler that
        /// touches controls has to marshal onto the UI thread itself.
        /// </summary>
        public event ClickEventHandler ClickSend;
        /// <summary>
        /// Handles a list row click. AddNew opens the profile card for the searched id. A row with
        /// an empty parentid is a person and triggers a profile query. Any other row is a
        /// department: it goes onto the breadcrumb and its members are loaded.
        /// </summary>
        private void ClickItem(object sender, _CUSTOM_CONTROLS._ChatListBox.ClickItemEventArgs e)
        {
            try
            {
                if (e.Type == _CUSTOM_CONTROLS._ChatListBox.ClickType.AddNew)
                {
                    if (ClickSend != null)
                    {
                        // The row's pubActId, the typed search text, goes out as memid. The second
                        // constructor argument is an empty string.
                        About.ClickMoreItemEventArgs ec = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryPersonInfoAndShowCard, "");
                        ec.memid = e.EnterInfo.pubActId;
                        ClickSend(this, ec);
                    }
                }
                else
                {
                    // pubActId serves as the member id for a person row and as the department id
                    // for a department row. pubActName is used only as the breadcrumb text.
                    string memid = e.EnterInfo.pubActId;
                    string parentid = e.parentid;
                    string depname = e.EnterInfo.pubActName;
                    if (string.IsNullOrEmpty(parentid))
                    {
                        if (ClickSend != null)
                        {
                            // Raised on the UI thread before the profile request starts.
                            ClickSend(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.ShowCommonLoading, false));
                        }
                        // Both department arguments carry the member id. Query reads memid, set
                        // below, and fromstructure for this query type.
                        TaskData task1 = new TaskData(e.EnterInfo.pubActId, e.EnterInfo.pubActId, QueryType.QueryPersonInfo, companyid, pageSize, ConcerdPage);
                        task1.memid = memid;
                        // Marks a profile opened from the org chart, so Query also fetches the
                        // person's company-specific details.
                        if (companyCombox1.Content.Contains("组织架构"))
                        {
                            task1.fromstructure = true;
                        }
                        Query query = new Query();
                        QueryHandler handler = new QueryHandler(Query.QueryResult);
                        AsyncCallback callbackPublishTopic = new AsyncCallback(CallBackQuery);
                        IAsyncResult result = handler.BeginInvoke(ref task1, ref infolist, ref ConcerdInfo, ref ExternalContactInfo, callbackPublishTopic, task1);
                    }
                    else
                    {
                        // Top-level departments report parent "-1". The breadcrumb needs the real
                        // company id instead, so the root can be recognised by id == parent.
                        if (parentid == "-1")
                        {
                            parentid = companyid;
                        }
                        // The clicked department becomes the last breadcrumb item, so
                        // CallBackQuery accepts the reply that is about to be requested for it.
                        _ChatPanel.PathExpand.PathExpandItem item = new _ChatPanel.PathExpand.PathExpandItem(memid, depname, parentid);
                        this.pathExpandControl1.Items.Add(item);
                        this.pathExpandControl1.FirstFlag = false;
                        // Both paths below end with the same department shown. The cache check
                        // only decides whether an earlier member page lets ShowUI draw it at once.
                        if (infolist.ContainsKey(memid))
                        {
                            // Page > 0 means at least one member page is already cached, so the
                            // department is drawn from cache without another request.
                            if (infolist[memid].Page > 0)
                            {
                                this.ShowUI(memid);
                            }
                            else
                            {
                                this.UpdateUI(ShowUIState.ShowLoading, null, null, "", "", "");
                                //初始化数据
                                TaskData task1 = new TaskData(memid, parentid, QueryType.QueryDepartmentInfo, companyid, pageSize, ConcerdPage);
                                Query query = new Query();
                                QueryHandler handler = new QueryHandler(Query.QueryResult);
                                AsyncCallback callbackPublishTopic = new AsyncCallback(CallBackQuery);
                                IAsyncResult result = handler.BeginInvoke(ref task1, ref infolist, ref ConcerdInfo, ref ExternalContactInfo, callbackPublishTopic, task1);
                            }
                        }
                        else
                        {
                            UpdateUI(ShowUIState.ShowLoading, null, null, "", "", "");
                            //初始化数据
                            TaskData task1 = new TaskData(memid, parentid, QueryType.QueryDepartmentInfo, companyid, pageSize, ConcerdPage);
                            Query query = new Query();
                            QueryHandler handler = new QueryHandler(Query.QueryResult);
                            AsyncCallback callbackPublishTopic = new AsyncCallback(CallBackQuery);
                            IAsyncResult result = handler.BeginInvoke(ref task1, ref infolist, ref ConcerdInfo, ref ExternalContactInfo, callbackPublishTopic, task1);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   CompanyStructureClickItem:" + ex.Message);
            }
        }
        //查询对象类型
        private enum QueryType
        {
            /// <summary>
            /// These values are only compared inside this class. The numbers sent to the server are
            /// separate literals in Query.
            /// </summary>
            QueryPersonInfo = 0,
            UpdateImage = 1,
            QueryDepartmentInfo = 2,
            QueryCompanyConcerdPerson = 3,
            QueryExternalContact = 4
        }
        /// <summary>
        /// Panel layouts drawn by UpdateUI.
        /// </summary>
        private enum ShowUIState
        {
            ShowLoading = 0,
            ShowGetFailed = 1,
            ShowResult = 2,
            /// <summary>
            /// ShowNoResult is also reached from ShowResult and from ShowUI when no row was added.
            /// </summary>
            ShowNoResult = 3
        }

        /// <summary>
        /// Runs on a thread-pool thread through QueryHandler. It does the HTTP calls and fills the
        /// shared caches passed by ref. It returns the raw response, "" on failure, or text
        /// containing "需要登录" when the session has expired. Any exception also becomes "".
        /// </summary>
        private class Query
        {
            /// <summary>
            /// Signature matches QueryHandler. The caches arrive by ref but are only added to, so
            /// the caller's fields keep pointing at the same objects after EndInvoke.
            /// </summary>
            public static string QueryResult(ref TaskData task, ref Dictionary<string, Func.SubCompanyStructure> infolist1, ref List<Func.PersonInDepartment> ConcerdInfo1, ref List<Func.PersonInDepartment> ExternalContactInfo1)
            {
                try
                {
                    if (task.QueryType11 == QueryType.QueryCompanyConcerdPerson)
                    {
                        string url = Func.Search + "/contacts/general/tPubActColleague/queryListByApp";
                        int page = 1;
                        // Asks for the page after the last loaded one: 1 on the first call, then
                        // 2, 3 and so on.
                        page = ConcerdPage + 1;
                        //获取关注状态类型参数
                        Querying = true;
                        // The same endpoint serves both lists. type 2 selects followed users and
                        // type 3 selects external contacts. memId and ppId must be numeric
                        // strings, or Convert.ToInt32 throws and the method returns "".
                        string postData = JsonConvert.SerializeObject(new Dictionary<object, object> { { "token", Func.PersonInfo.token }, { "memId", Convert.ToInt32(Func.PersonInfo.memId) }, { "ppId", Convert.ToInt32(task.companyid) }, { "current", page }, { "size", task.pageSize }, { "type", 2 } });
                        // The post is synchronous: this pool thread waits for the reply text,
                        // which is then checked and parsed.
                        string resultJson = http.HttpPost(url, postData);
                        // If HttpPost throws, the catch returns and this line is skipped, so
                        // Querying stays true and the scroll handler starts no more page loads.
                        Querying = false;
                        if (string.IsNullOrEmpty(resultJson))
                        {
                            return resultJson;
                        }
                        else if (resultJson.Contains("需要登录"))
                        {
                            return resultJson;
                        }
                        // Parses the reply into member records. Its Count is read straight away,
                        // so a null result would throw and end in the catch.
                        List<Func.PersonInDepartment> listitem = Func.InitDepartmentPersonInfo(resultJson);
                        // Example with pageSize 50: 50 rows sets flag 1 (more may follow) and 37
                        // rows sets flag 2 (done). An empty page also sets flag 2.
                        if (listitem.Count < task.pageSize)
                        {
                            GetConcerdInfoFlag = 2;
                        }
                        else
                        {
                            GetConcerdInfoFlag = 1;
                        }
                        if (listitem.Count > 0)
                        {
                            for (int i = 0; i < listitem.Count; i++)
                            {
                                // Each record is copied through the PersonInDepartment copy
                                // constructor before it is stored.
                                Func.PersonInDepartment mem = new Func.PersonInDepartment(listitem[i]);
                                // Rows already in the list by memId are skipped, so re-requesting
                                // a page adds no duplicates.
                                if (ConcerdInfo1.Where(item => item.memId == mem.memId).FirstOrDefault() == null)
                                {
                                    ConcerdInfo1.Add(mem);
                                }
                                // An avatar download is started for every row with an image,
                                // including rows skipped as duplicates.
                                if (!string.IsNullOrEmpty(listitem[i].image))
                                {
                                    //异步下载头像
                                    Func.GetUserImage(listitem[i].memId, listitem[i].image, false);
                                }
                            }
                        }
                        // The page counter moves forward only after a successful parse. A failed
                        // or expired request retries the same page next time.
                        ConcerdPage = page;
                        // The raw reply goes back to CallBackQuery, which only tests it for empty
                        // text and for the login marker.
                        return resultJson;
                    }
                    else if (task.QueryType11 == QueryType.QueryExternalContact)
                    {
                        string url = Func.Search + "/contacts/general/tPubActColleague/queryListByApp";
                        int page = 1;
                        // Same paging as for followed users, counted in ExternalPage.
                        page = ExternalPage + 1;
                        //获取关注状态类型参数
                        Querying = true;
                        string postData = JsonConvert.SerializeObject(new Dictionary<object, object> { { "token", Func.PersonInfo.token }, { "memId", Convert.ToInt32(Func.PersonInfo.memId) }, { "ppId", Convert.ToInt32(task.companyid) }, { "current", page }, { "size", task.pageSize }, { "type", 3 } });
                        string resultJson = http.HttpPost(url, postData);
                        Querying = false;
                        if (string.IsNullOrEmpty(resultJson))
                        {
                            return resultJson;
                        }
                        else if (resultJson.Contains("需要登录"))
                        {
                            return resultJson;
                        }
                        List<Func.PersonInDepartment> listitem = Func.InitDepartmentPersonInfo(resultJson);
                        // Example with pageSize 50: 12 rows set flag 2, so the scroll handler
                        // stops asking for more. 50 rows set flag 1 and the next scroll asks for
                        // the following page.
                        if (listitem.Count < task.pageSize)
                        {
                            GetExternalInfoFlag = 2;
                        }
                        else
                        {
                            GetExternalInfoFlag = 1;
                        }
                        if (listitem.Count > 0)
                        {
                            for (int i = 0; i < listitem.Count; i++)
                            {
                                Func.PersonInDepartment mem = new Func.PersonInDepartment(listitem[i]);
                                if (ExternalContactInfo1.Where(item => item.memId == mem.memId).FirstOrDefault() == null)
                                {
                                    ExternalContactInfo1.Add(mem);
                                }
                                if (!string.IsNullOrEmpty(listitem[i].image))
                                {
                                    //异步下载头像
                                    Func.GetUserImage(listitem[i].memId, listitem[i].image, false);
                                }
                            }
                        }
                        // Advanced only after a parsed reply, as for followed users. A failed or
                        // expired request asks for the same page again next time.
                        ExternalPage = page;
                        return resultJson;
                    }
                    else if (task.QueryType11 == QueryType.QueryDepartmentInfo)
                    {
                        //开始查询部门数据接口，传入member id
                        string departmentid = task.departmentid;
                        // The company itself is queried as parent "-1", the server's id for the
                        // top level. For the top level no member request is sent below.
                        if (departmentid == CompanyStructure.companyid)
                        {
                            departmentid = "-1";
                        }
                        string url = Func.Search + "/contacts/general/tDept/queryDeptByApp";
                        Querying = true;
                        // deptType 1 is sent unchanged. Both ids must be numeric, or
                        // Convert.ToInt32 throws and the method returns "".
                        string postData = JsonConvert.SerializeObject(new Dictionary<object, object> { { "memId", Convert.ToInt32(Func.PersonInfo.memId) }, { "ppId", Convert.ToInt32(task.companyid) }, { "token", Func.PersonInfo.token }, { "parentId", Convert.ToInt32(departmentid) }, { "deptType", 1 } });
                        string resultJson = http.HttpPost(url, postData);
                        if (string.IsNullOrEmpty(resultJson))
                        {
                            return resultJson;
                        }
                        else if (resultJson.Contains("需要登录"))
                        {
                            return resultJson;
                        }
                        //获取人员信息，更新第一级部门数据
                        List<Func.CompanyStructureInfo> departmentinfo = Func.InitCompanyStructure(resultJson);
                        // departmentid2 keeps the original id, which is the infolist key of the
                        // department being opened.
                        string departmentid2 = task.departmentid;
                        string managerid1 = "";
                        string managername1 = "";

                        for (int i = 0; i < departmentinfo.Count; i++)
                        {
                            // Each child is wrapped in a SubCompanyStructure, the cache entry type
                            // that also holds the member pages and load state.
                            Func.SubCompanyStructure item = new Func.SubCompanyStructure(departmentinfo[i]);


                            // The first record seen for a department id is kept, so later
                            // responses never replace its Page, MemberList or GetMemberFinished.
                            if (!infolist1.ContainsKey(departmentinfo[i].id))
                            {
                                infolist1.Add(departmentinfo[i].id, item);
                            }
                        }
                        //获取负责人信息
                        task.showdepartmentid = departmentid;
                        if (departmentid != "-1")
                        {
                            // The department being opened must already be in infolist from an
                            // earlier query of its parent. Otherwise this throws and the query
                            // returns "".
                            managerid1 = infolist1[departmentid2].managerId;
                            managername1 = infolist1[departmentid2].managerName;
                            List<Func.PersonInDepartment> partnerList = new List<Func.PersonInDepartment>();

                            // Members come 10 per page. Page holds the last page fetched, so the
                            // first call asks for page 1.
                            int page = infolist1[departmentid2].Page + 1;//第几页

                            url = Func.Search + "/contacts/general/tPubActColleague/queryListBySqlPageNoChildByRight";
                            postData = JsonConvert.SerializeObject(new Dictionary<object, object> { { "token", Func.PersonInfo.token }, { "memId", Convert.ToInt32(Func.PersonInfo.memId) }, { "ppId", Convert.ToInt32(task.companyid) }, { "current", page }, { "size", 10 }, { "deptId", Convert.ToInt32(task.departmentid) }, { "isJob", "1" }, { "type", 1 } });
                            resultJson = http.HttpPost(url, postData);

                            Querying = false;
                            if (string.IsNullOrEmpty(resultJson))
                            {
                                return resultJson;
                            }
                            else if (resultJson.Contains("需要登录"))
                            {
                                return resultJson;
                            }
                            // Up to 10 members from this page.
                            partnerList = Func.InitDepartmentPersonInfo(resultJson);
                            // Page is advanced only after a non-empty, non-expired response.
                            infolist1[departmentid2].Page = page;
                            for (int i = 0; i < partnerList.Count; i++)
                            {
                                // deptId is set to the queried department before the check, so the
                                // check always passes.
                                partnerList[i].deptId = task.departmentid;
                                if (partnerList[i].deptId == task.departmentid)
                                {
                                    Func.PersonInDepartment mem = new Func.PersonInDepartment(partnerList[i]);
                                    // Members already cached by memId are not added again.
                                    if (infolist1.ContainsKey(departmentid2) && infolist1[departmentid2].MemberList.Where(item => item.memId == mem.memId).FirstOrDefault() == null)
                                    {
                                        // Members are appended, so MemberList grows page by page.
                                        // Example: a 23-member department holds 10 after page 1,
                                        // 20 after page 2 and 23 after page 3.
                                        infolist1[departmentid2].MemberList.Add(mem);
                                    }
                                }
                                if (!string.IsNullOrEmpty(partnerList[i].image))
                                {
                                    //异步下载头像
                                    Func.GetUserImage(partnerList[i].memId, partnerList[i].image, false);
                                }
                            }
                            //当请求的人数小于10，不再请求，
                            if (partnerList.Count < 10)
                            {
                                // GetMemberFinished 2 stops the scroll handler from asking for
                                // this department again. Example: a page of 7 sets it, and a page
                                // of 10 leaves it as it was.
                                infolist1[departmentid2].GetMemberFinished = 2;
                            }
                        }
                        // Manager and department list go back on the task for CallBackQuery to
                        // draw. At top level the manager stays "".
                        task.showmanagerid = managerid1;
                        task.showdepartment = departmentinfo;
                        task.showmanagername = managername1;
                        return resultJson;
                    }
                    else if (task.QueryType11 == QueryType.UpdateImage)
                    {
                        // UpdateImage sends nothing and returns empty text, and CallBackQuery's
                        // branch for this type is empty.
                        return "";
                    }
                    else if (task.QueryType11 == QueryType.QueryPersonInfo)
                    {
                        //开始查询成员信息接口，传入member id
                        string url = Func.Search + "/memberProxy/zb/api/friend/getMemberByKey";

                        // key is the clicked member id. The response is parsed into MemberInfo.
                        string postData = JsonConvert.SerializeObject(new Dictionary<object, object> { { "memId", Convert.ToInt32(Func.PersonInfo.memId) }, { "key", task.memid }, { "token", Func.PersonInfo.token } });
                        Querying = true;
                        string resultJson = http.HttpPost(url, postData);
                        Querying = false;
                        if (string.IsNullOrEmpty(resultJson))
                        {
                            return resultJson;
                        }
                        else if (resultJson.Contains("需要登录"))
                        {
                            return resultJson;
                        }
                        // MemberInfo parses the reply text itself. Its fields feed the profile
                        // args below.
                        DataType.MemberInfo memberinforesult = new DataType.MemberInfo(resultJson);
                        // Starts the avatar download for the profile's member id and avatar value.
                        Func.GetUserImage(memberinforesult.memId, memberinforesult.avatar, false);
                        bool Concerd = false;
                        // Any isFriend value other than "0" counts as followed.
                        if (memberinforesult.isFriend != "0")
                        {
                            Concerd = true;
                        }
                        // A local that hides the static field of the same name. Whether it is
                        // empty decides below whether the company request runs.
                        string companyid = "";

                        // Args for the profile view, in constructor order: address, e-mail, id,
                        // name, phone, sex, the follow state, two false flags, an empty string,
                        // note and sp.
                        About.ClickMoreItemEventArgs e1 = new About.ClickMoreItemEventArgs(About.ClickMoreType.ViewPersonalInfo, memberinforesult.addr, memberinforesult.email, memberinforesult.memId, memberinforesult.name, memberinforesult.phone, memberinforesult.sex, Concerd, false, false, "", memberinforesult.note, memberinforesult.sp);
                        // Only profiles opened from the org chart get a company id, and only those
                        // trigger the second, company-specific request below.
                        if (task.fromstructure)
                        {
                            companyid = CompanyStructure.companyid;
                        }
                        else
                        {
                            // When p is "1", the profile shows the pname value through ShowPPID.
                            if (memberinforesult.p == "1")
                            {
                                e1.personinfo.ShowPPID = true;
                                e1.personinfo.showppid = memberinforesult.pname;
                            }
                            else
                            {
                                companyid = "";
                            }
                        }
                        e1.personinfo.ShowPhone = false;
                        // The phone is shown only when s is "1".
                        if (memberinforesult.s == "1")
                        {
                            e1.personinfo.ShowPhone = true;
                        }

                        // IsTemp is set only for profiles opened from the org chart.
                        if (task.fromstructure)
                        {
                            e1.IsTemp = true;
                        }
                        if (!string.IsNullOrEmpty(companyid))
                        {
                            #region 获取公司企业的信息
                            url = Func.Search + "/webPP/api/cloud/colleagePhone/FindByMemId";
                            // ppId goes out as the company id string here, where the other
                            // requests convert ids to numbers.
                            postData = JsonConvert.SerializeObject(new Dictionary<object, object> { { "memId", Convert.ToInt32(Func.PersonInfo.memId) }, { "ppId", companyid }, { "solnotraId", task.memid }, { "token", Func.PersonInfo.token } });
                            resultJson = http.HttpPost(url, postData);
                            // If the company request fails or the session expired, the profile
                            // built so far is still attached, but the returned text decides what
                            // CallBackQuery does.
                            if (!(!string.IsNullOrEmpty(resultJson) && !resultJson.Contains("需要登录")))
                            {
                                task.e1 = e1;
                                return resultJson;
                            }
                            // Only the first returned record is used, and it is tagged with the
                            // company id it was asked for.
                            List<Func.PersonInOneCompany> ss = Func.InitPersonInOneCompany(resultJson);
                            if (ss.Count > 0)
                            {
                                e1.PersonInEnterpriseInfo = ss[0];
                                // The record is tagged with the company id of this panel, read
                                // from the static field above.
                                e1.PersonInEnterpriseInfo.companyid = companyid;
                            }
                            #endregion
                        }
                        task.e1 = e1;
                        return resultJson;
                    }
                    // UpdateUI and unknown query types return "", which CallBackQuery treats as
                    // nothing to show.
                    return "";
                }
                catch
                {
                    // Empty text makes CallBackQuery show the failure layout, or just hide the
                    // spinner for a paging request, or raise QueryFailed for a profile.
                    return "";
                }
            }
        }
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);
        /// <summary>
        /// Mirrors QueryResult's signature. BeginInvoke on it takes the same four ref arguments
        /// plus the callback and a state object, and EndInvoke takes the four refs plus the
        /// IAsyncResult.
        /// </summary>
        private delegate string QueryHandler(ref TaskData task, ref Dictionary<string, Func.SubCompanyStructure> infolist1, ref List<Func.PersonInDepartment> ConcerdInfo1, ref List<Func.PersonInDepartment> ExternalContactInfo1);
        /// <summary>
        /// One request and its result. The worker fills the show* fields and e1, and CallBackQuery
        /// reads them.
        /// </summary>
        private class TaskData
        {
            /// <summary>
            /// True for scroll-triggered next-page loads. An empty result then keeps the current
            /// list instead of showing the error state.
            /// </summary>
            public bool FlipSearch = false;
            /// <summary>
            /// The department to open. For the people queries it holds the company id or the
            /// breadcrumb's last id, which Query does not read for those types.
            /// </summary>
            public string departmentid = "";
            public string parentid = "";
            /// <summary>
            /// Defaults to QueryDepartmentInfo. Every TaskData built in this class sets it through
            /// the constructor.
            /// </summary>
            public QueryType QueryType11 = QueryType.QueryDepartmentInfo;
            //memid作为单独人员查询使用
            public string memid = "";
            // 当前电子人所在公司id
            public string companyid = "";
            //结果集接收
            public string result2 = "";
            /// <summary>
            /// Page size for the people queries, 50 from the panel. Department member pages use a
            /// fixed 10 instead.
            /// </summary>
            public int pageSize = 0;
            /// <summary>
            /// Stored only. Query reads the static page counters instead.
            /// </summary>
            public int ConcerdPage = 0;
            /// <summary>
            /// True only when a profile is opened while the org chart view is active. Query then
            /// also fetches the person's company record.
            /// </summary>
            public bool fromstructure = false;
            /// <summary>
            /// Set by Query: "-1" for the top level or the department id.
            /// </summary>
            public string showdepartmentid = "";
            public string showmanagerid = "";
            public string showmanagername = "";
            /// <summary>
            /// Child departments from the department reply. CallBackQuery passes them to UpdateUI
            /// for the result layout.
            /// </summary>
            public List<Func.CompanyStructureInfo> showdepartment = null;
            /// <summary>
            /// Profile event args built by Query for a person query. CallBackQuery raises ClickSend
            /// with them.
            /// </summary>
            public About.ClickMoreItemEventArgs e1 = null;
            /// <summary>
            /// 构造函数
            /// </summary>
            /// <param name="departmentid1">当前部门详情信息id</param>
            /// <param name="parentid1">当前部门详情信息父部门id</param>
            /// <param name="QueryType12">查询类型</param>
            /// <param name="companyid1">公司或者重组id</param>
            public TaskData(string departmentid1, string parentid1, QueryType QueryType12, string companyid1, int pageSize1, int ConcerdPage1)
            {
                this.departmentid = departmentid1;
                this.parentid = parentid1;
                this.QueryType11 = QueryType12;
                this.companyid = companyid1;
                this.pageSize = pageSize1;
                this.ConcerdPage = ConcerdPage1;
            }

        }
        /// <summary>
        /// Breadcrumb event. A null e means only the breadcrumb height changed, so the visible
        /// element is moved under it. Otherwise a breadcrumb item was clicked and that level is
        /// shown again. Clicking the root (id == parent) redraws the company top level from cache.
        /// </summary>
        private void ClickPathExpandHandler(object sender, _ChatPanel.PathExpand.PathExpandControl.PathExpandClickEventArgs e)
        {
            // Navigating resets the search box to its placeholder.
            InitPanelSearch();
            if (e == null)
            {
                int companystructureheight = 0;
                if (this.Controls.Contains(this.pathExpandControl1))
                {
                    companystructureheight = this.pathExpandControl1.GetHeight();
                }
                // Only the element that is on the control moves: the list first, otherwise the
                // spinner, otherwise the picture, with or without its label.
                if (this.Controls.Contains(this.chatListBox1))
                {
                    this.chatListBox1.Size = new System.Drawing.Size(this.Width, this.Height - 36 - companystructureheight);
                    this.chatListBox1.Location = new System.Drawing.Point(0, 36 + companystructureheight);
                }
                else if (this.Controls.Contains(this.Loading))
                {
                    this.Loading.Location = new System.Drawing.Point((this.Width - this.Loading.Width) / 2, 36 + companystructureheight + (this.Height - 36 - companystructureheight - this.Loading.Height) / 2);
                }
                else if (this.Controls.Contains(this.pictureBox1))
                {
                    if (this.Controls.Contains(this.label1))
                    {
                        this.pictureBox1.Location = new System.Drawing.Point((this.Width - this.pictureBox1.Width) / 2, 36 + companystructureheight + (this.Height - 36 - companystructureheight - this.margin - this.pictureBox1.Height - this.label1.Height) / 2);
                        this.label1.Location = new System.Drawing.Point((this.Width - this.label1.Width) / 2, this.pictureBox1.Location.Y + this.pictureBox1.Height + this.margin);
                    }
                    else
                    {
                        this.pictureBox1.Location = new System.Drawing.Point((this.Width - this.pictureBox1.Width) / 2, 36 + companystructureheight + (this.Height - 36 - companystructureheight - this.pictureBox1.Height) / 2);
                    }
                }
            }
            else
            {
                string departmentid = e.DepartmentId;
                string parentid = e.ParentId;
                // Refresh before GetHeight, so the list is sized from the breadcrumb's height
                // after the click.
                this.pathExpandControl1.Refresh();
                int companystructureheight = this.pathExpandControl1.GetHeight();
                this.chatListBox1.Size = new System.Drawing.Size(this.Width, this.Height - 36 - companystructureheight);
                this.chatListBox1.Location = new System.Drawing.Point(0, 36 + companystructureheight);
                if (companyCombox1.Content == "组织架构")
                {
                    if (departmentid == parentid)
                    {
                        //展示公司下面所有部门
                        if (companyCombox1.Content == "组织架构")
                        {

                            // The top level is drawn from cache, because top-level departments are
                            // cached under parent "-1".
                            departmentid = "-1";
                            ShowUI(departmentid);
                        }
                    }
                    else
                    {
                        // Going back to a department always sends a new query, which also fetches
                        // its next member page.
                        this.UpdateUI(ShowUIState.ShowLoading, null, null, "", "", "暂无子部门或人员信息");
                        // parentid is the breadcrumb parent. Query reads infolist[departmentid],
                        // which was filled when that department was listed under its own parent.
                        TaskData task1 = new TaskData(departmentid, parentid, QueryType.QueryDepartmentInfo, companyid, pageSize, ConcerdPage);
                        Query query = new Query();
                        QueryHandler handler = new QueryHandler(Query.QueryResult);
                        AsyncCallback callbackPublishTopic = new AsyncCallback(CallBackQuery);
                        IAsyncResult result = handler.BeginInvoke(ref task1, ref infolist, ref ConcerdInfo, ref ExternalContactInfo, callbackPublishTopic, task1);
                    }
                }
                else if (companyCombox1.Content == "关注用户")
                {
                    // The people views reload the same way as when they are picked in the combo:
                    // cached rows or the spinner first, then the next page unless the list is
                    // complete.
                    if (GetConcerdInfoFlag != 0)
                    {
                        this.UpdateUI(this.ConcerdInfo);
                    }
                    else
                    {
                        this.UpdateUI(ShowUIState.ShowLoading, null, null, "", "", "");
                    }
                    if (GetConcerdInfoFlag != 2)
                    {
                        ////初始化数据
                        TaskData task1 = new TaskData(companyid, companyid, QueryType.QueryCompanyConcerdPerson, companyid, pageSize, ConcerdPage);
                        Query query = new Query();
                        QueryHandler handler = new QueryHandler(Query.QueryResult);
                        AsyncCallback callbackPublishTopic = new AsyncCallback(CallBackQuery);
                        IAsyncResult result = handler.BeginInvoke(ref task1, ref infolist, ref ConcerdInfo, ref ExternalContactInfo, callbackPublishTopic, task1);
                    }
                }
                else if (companyCombox1.Content == "外部联系人")
                {
                    if (GetExternalInfoFlag != 0)
                    {
                        this.UpdateUI(this.ExternalContactInfo);
                    }
                    else
                    {
                        this.UpdateUI(ShowUIState.ShowLoading, null, null, "", "", "");
                    }
                    if (GetExternalInfoFlag != 2)
                    {
                        ////初始化数据
                        TaskData task1 = new TaskData(companyid, companyid, QueryType.QueryExternalContact, companyid, pageSize, ConcerdPage);
                        Query query = new Query();
                        QueryHandler handler = new QueryHandler(Query.QueryResult);
                        AsyncCallback callbackPublishTopic = new AsyncCallback(CallBackQuery);
                        IAsyncResult result = handler.BeginInvoke(ref task1, ref infolist, ref ConcerdInfo, ref ExternalContactInfo, callbackPublishTopic, task1);
                    }
                }
            }
        }
        /// <summary>
        /// Ends a paging load that returned nothing: it removes the bottom spinner and gives the
        /// list back its full height, leaving the rows as they are.
        /// </summary>
        private void HideLoadingQuerying()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(
                    delegate (object a, EventArgs c)
                    {
                        // The list keeps its rows. Only the spinner goes and the list's full
                        // height comes back.
                        if (this.Controls.Contains(this.Loading))
                        {
                            this.Controls.Remove(this.Loading);
                        }
                        this.Loading.Active = false;
                        int companystructureheight = this.pathExpandControl1.GetHeight();
                        // Example: 542 high with a 34 px breadcrumb gives 472 px again, up from
                        // 447 while the spinner showed under the list.
                        this.chatListBox1.Size = new System.Drawing.Size(this.Width, this.Height - 36 - companystructureheight);
                        this.chatListBox1.Location = new System.Drawing.Point(0, 36 + companystructureheight);
                    }));
            }
            else
            {
                if (this.Controls.Contains(this.Loading))
                {
                    this.Controls.Remove(this.Loading);
                }
                this.Loading.Active = false;
                int companystructureheight = this.pathExpandControl1.GetHeight();
                this.chatListBox1.Size = new System.Drawing.Size(this.Width, this.Height - 36 - companystructureheight);
                this.chatListBox1.Location = new System.Drawing.Point(0, 36 + companystructureheight);
            }
        }

        /// <summary>
        /// Puts the search box back to its placeholder state. The box fills the header to the right
        /// of the combo box, with 7 px between them and 13 px at each edge. Example: width 647 and
        /// a 307 px combo give 647-26-307-7 = 307 px at x 13+307+7 = 327.
        /// </summary>
        private void InitPanelSearch()
        {
            // Header geometry is recomputed here because the combo's width depends on the panel
            // width.
            this.panelsearchsub.BackColor = Color.White;
            this.panelsearchsub.Size = new System.Drawing.Size(this.Width - 13 - 13 - companyCombox1.Width - 7, 24);
            this.panelsearchsub.Location = new System.Drawing.Point(companyCombox1.Location.X + companyCombox1.Width + 7, 6);
            this.textBoxsearch.BackColor = Color.FromArgb(Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16));
            // Setting the placeholder raises TextChanged. That handler treats text containing
            // "搜索人员" as no search.
            this.textBoxsearch.Text = "搜索人员";
            textBoxsearch.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
            // The caret goes to the start, so typed text lands before the placeholder, and
            // TextChanged then cuts the placeholder off.
            textBoxsearch.Select(0, 0);
            // Example: a 307 px panel gives a 276 px box at x 31, which leaves room for the
            // magnifier at x 13.
            this.textBoxsearch.Size = new System.Drawing.Size(this.panelsearchsub.Width - 31, 18);
            this.textBoxsearch.Location = new System.Drawing.Point(31, 3);
            // The magnifier shows again, which Resize and Paint read as the placeholder state.
            this.pictureBoxsearch.Visible = true;
            this.pictureBoxsearch.Location = new System.Drawing.Point(13, 5);
        }

        private void textBoxsearch_MouseClick(object sender, MouseEventArgs e)
        {
            // The first click clears the placeholder and hides the magnifier. Click1 is set first
            // so the TextChanged raised by the clear does not reset the list.
            if (this.textBoxsearch.Text == "搜索人员")
            {
                pictureBoxsearch.Visible = false;
                Click1 = true;
                this.textBoxsearch.Text = "";
                // Without the magnifier the box starts at x 13: a 307 px panel gives a 294 px box.
                this.textBoxsearch.Size = new System.Drawing.Size(this.panelsearchsub.Width - 13, 18);
                this.textBoxsearch.Location = new System.Drawing.Point(13, 3);
            }
        }

        private void textBoxsearch_MouseEnter(object sender, EventArgs e)
        {
            // The IBeam cursor is set on the whole panel while the mouse is over the box. The
            // clear button, if present, gets its hover image.
            this.Cursor = Cursors.IBeam;
            if (this.qingchu != null)
            {
                this.qingchu.Image = Properties.Resources.qing_chu_2;
            }
        }

        private void textBoxsearch_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (this.qingchu != null)
            {
                this.qingchu.Image = Properties.Resources.qing_chu_1;
            }
        }

        private void qingchu_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void qingchu_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }
        /// <summary>
        /// Clear-button click: it resets the placeholder, takes focus off the box, removes the
        /// button and rebuilds the list for the current view from cache.
        /// </summary>
        private void PictureBoxqingchu_MouseClick(object sender, MouseEventArgs e)
        {
            // Setting the placeholder raises TextChanged while qingchu still exists. Because the
            // text contains the placeholder, that handler neither filters nor resets the list.
            this.InitPanelSearch();
            // Focus moves to the combo, so the search box no longer holds the caret.
            this.companyCombox1.Focus();
            if (qingchu != null && this.panelsearchsub.Controls.IndexOf(this.qingchu) != -1)
            {
                // The handlers are detached before the control is removed, so the removed
                // PictureBox keeps no delegates pointing back at this panel.
                qingchu.MouseClick -= new System.Windows.Forms.MouseEventHandler(this.PictureBoxqingchu_MouseClick);
                qingchu.MouseEnter -= new System.EventHandler(this.qingchu_MouseEnter);
                qingchu.MouseLeave -= new System.EventHandler(this.qingchu_MouseLeave);
                this.panelsearchsub.Controls.Remove(this.qingchu);
                qingchu = null;
            }
            // The list is taken off while it is refilled and put back at the end, so the rows are
            // not shown half-built.
            this.Controls.Remove(this.chatListBox1);
            this.chatListBox1.Items.Clear();
            this.chatListBox1.Init();
            string lastid = "";
            string lastparentid = "";
            string lastreqparentid = "";
            string combox1 = this.companyCombox1.Content;
            if (combox1 == "关注用户")
            {
                this.UpdateUI(this.ConcerdInfo);
            }
            else if (combox1 == "外部联系人")
            {
                this.UpdateUI(this.ExternalContactInfo);
            }
            else
            {
                //组织架构
                string lastdepartment = this.pathExpandControl1.GetLastDepartment(ref lastid, ref lastparentid, ref lastreqparentid);
                // When the last breadcrumb item is the root, with id equal to its parent, the
                // cached top level is shown.
                if (lastdepartment == lastparentid)
                {
                    this.ShowUI("-1");
                }
                else
                {
                    if (lastid == "关注用户")
                    {
                        this.UpdateUI(this.ConcerdInfo);
                    }
                    else if (lastid == "外部联系人")
                    {
                        this.UpdateUI(this.ExternalContactInfo);
                    }
                    else
                    {
                        // Otherwise the department named by the last breadcrumb item is redrawn
                        // from cache.
                        this.ShowUI(lastdepartment);
                    }
                }
            }
            this.Controls.Add(this.chatListBox1);
        }
        /// <summary>
        /// Shows the unfiltered list again when the user empties the search box. Uses the same view
        /// logic as the clear button.
        /// </summary>
        private void BackToRaw()
        {
            // Same steps as the clear-button path from the list reset onward, without touching the
            // search box.
            this.Controls.Remove(this.chatListBox1);
            this.chatListBox1.Items.Clear();
            this.chatListBox1.Init();
            string lastmemid = "";
            string laparentid = "";
            string lastparentid = "";
            string combox1 = this.companyCombox1.Content;
            if (combox1 == "关注用户")
            {
                this.UpdateUI(this.ConcerdInfo);
            }
            else if (combox1 == "外部联系人")
            {
                this.UpdateUI(this.ExternalContactInfo);
            }
            else
            {
                //组织架构
                string lastdepartment = this.pathExpandControl1.GetLastDepartment(ref lastmemid, ref laparentid, ref lastparentid);
                // The root check matches the clear-button path: id equal to parent means the
                // company top level.
                if (lastdepartment == laparentid)
                {
                    this.ShowUI("-1");
                }
                else
                {
                    if (lastmemid == "关注用户")
                    {
                        this.UpdateUI(this.ConcerdInfo);
                    }
                    else if (lastmemid == "外部联系人")
                    {
                        this.UpdateUI(this.ExternalContactInfo);
                    }
                    else
                    {
                        this.ShowUI(lastdepartment);
                    }
                }
            }
            this.Controls.Add(this.chatListBox1);
        }
        /// <summary>
        /// Filters people locally as the user types. No request is sent; data comes from the local
        /// store through XmlHelper4. A search-by-number row is added at the top first. Matching is
        /// a case-sensitive substring test on id or name.
        /// </summary>
        private void textBoxsearch_TextChanged(object sender, EventArgs e)
        {
            // An empty box that was not emptied by the placeholder click means the user deleted
            // the text, so the full list comes back.
            if (string.IsNullOrEmpty(this.textBoxsearch.Text) && !Click1)
            {
                Click1 = false;
                this.BackToRaw();
                return;
            }
            // Click1 works once: any later change to the text is handled normally.
            Click1 = false;
            if (this.qingchu == null)
            {
                this.textBoxsearch.ForeColor = Color.Black;
                // The clear button is made on the first real text. It lives inside the search
                // panel, 29 px in from its right edge.
                this.qingchu = new PictureBox();
                this.qingchu.Size = new System.Drawing.Size(16, 16);
                this.qingchu.Image = Properties.Resources.qing_chu_1;
                this.qingchu.Margin = new Padding(0, 0, 0, 0);
                this.panelsearchsub.Controls.Add(this.qingchu);
                this.qingchu.Location = new System.Drawing.Point(this.panelsearchsub.Width - 29, 4);
                this.qingchu.Visible = true;
                this.qingchu.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PictureBoxqingchu_MouseClick);
                this.qingchu.MouseEnter += new System.EventHandler(this.qingchu_MouseEnter);
                this.qingchu.MouseLeave += new System.EventHandler(this.qingchu_MouseLeave);
                // The box loses 55 px on the right to make room for the clear button.
                this.textBoxsearch.Size = new System.Drawing.Size(this.panelsearchsub.Width - 55, 18);
                this.textBoxsearch.Location = new System.Drawing.Point(13, 3);
            }
            else if (this.textBoxsearch.Text.Contains("搜索人员") == false && !string.IsNullOrEmpty(this.textBoxsearch.Text))
            {
                this.textBoxsearch.ForeColor = Color.Black;
                if (this.panelsearchsub.Controls.IndexOf(this.qingchu) == -1)
                {
                    this.panelsearchsub.Controls.Add(this.qingchu);
                }
                this.qingchu.Location = new System.Drawing.Point(this.panelsearchsub.Width - 29, 4);
                this.qingchu.Visible = true;
                this.textBoxsearch.Size = new System.Drawing.Size(this.panelsearchsub.Width - 55, 18);
                this.textBoxsearch.Location = new System.Drawing.Point(13, 3);
            }
            // Typing before the placeholder leaves text like "abc搜索人员". This cuts it back to
            // "abc", and the text set raises TextChanged again.
            if (this.textBoxsearch.Text.Contains("搜索人员") == true)
            {
                // When p is 0 the text starts with the placeholder and is left as is, and the
                // block below does not filter.
                int p = this.textBoxsearch.Text.IndexOf("搜索人员");
                if (p != 0)
                {
                    this.textBoxsearch.Text = this.textBoxsearch.Text.Substring(0, p);
                    this.textBoxsearch.Select(this.textBoxsearch.TextLength, 0);
                    this.textBoxsearch.ScrollToCaret();
                }
            }
            // search is read after any trimming, so it holds the typed text without the
            // placeholder.
            string search = this.textBoxsearch.Text;
            // Search rows use their own default avatar, not the one used by the list views.
            Image defaultAvatar = Properties.Resources.tou_xiang_te_xiao;
            if (this.textBoxsearch.Text.Contains("搜索人员") == false && !string.IsNullOrEmpty(this.textBoxsearch.Text))
            {
                // The spinner and status picture are taken off, because the search results replace
                // whatever the view showed.
                if (this.Controls.Contains(this.Loading))
                {
                    this.Controls.Remove(this.Loading);
                }
                if (this.Controls.Contains(this.pictureBox1))
                {
                    this.Controls.Remove(this.pictureBox1);
                }
                if (this.Controls.Contains(this.label1))
                {
                    this.Controls.Remove(this.label1);
                }
                string combox1 = this.companyCombox1.Content;
                if (combox1 == "关注用户")
                {
                    // The list is emptied and taken off while its rows are added. It goes back on
                    // at the end of the method.
                    this.chatListBox1.Items.Clear();
                    this.chatListBox1.Init();
                    if (this.Controls.Contains(this.chatListBox1))
                    {
                        this.Controls.Remove(this.chatListBox1);
                    }
                    string dzrid = this.textBoxsearch.Text;
                    // This top row lets the user search the typed text as a number. Its click
                    // arrives as ClickType.AddNew and opens a profile.
                    _CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem1 = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem("搜索电子人号/手机号：" + dzrid, Properties.Resources.search, _CUSTOM_CONTROLS._ChatListBox.ListItemState.State7, dzrid);
                    this.chatListBox1.Items.Add(listItem1);
                    //从结果集中获取数据
                    Dictionary<string, string> concerds = new Dictionary<string, string>();
                    // Fills concerds with id → name from the local store for this company.
                    XmlHelper4.GetCompanyConcerdPersonInfo(Func.GroupAndCompanyMemberInfo, Func.database, companyid, ref concerds);
                    this.imageList1.Images.Clear();
                    if (concerds.Count > 0)
                    {
                        foreach (string key in concerds.Keys)
                        {
                            // Example: the search "13" matches id "913024" or any name containing
                            // "13". string.Contains compares ordinally, so letter case must match.
                            if (key.Contains(search) || concerds[key].Contains(search))
                            {
                                bool downloaded = false;
                                Image img = Func.GetUserImage(key, defaultAvatar, ref downloaded);
                                if (downloaded)
                                {
                                    if (!this.imageList1.Images.Keys.Contains(key))
                                    {
                                        this.imageList1.Images.Add(key, img);
                                    }
                                    img = this.imageList1.Images[key];
                                }
                                string name1 = concerds[key];
                                // The stored name is both the row text and the name field.
                                listItem1 = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(name1, img, _CUSTOM_CONTROLS._ChatListBox.ListItemState.State5, key, name1, downloaded);
                                if (Special.Contains(key) || Special.Contains(key))
                                {
                                    listItem1.BiaoZhuState = 1;
                                }
                                else
                                {
                                    listItem1.BiaoZhuState = 0;
                                }
                                this.chatListBox1.Items.Add(listItem1);
                            }
                        }
                        this.imageList1.Images.Clear();
                    }
                }
                else if (combox1 == "外部联系人")
                {
                    this.chatListBox1.Items.Clear();
                    this.chatListBox1.Init();
                    if (this.Controls.Contains(this.chatListBox1))
                    {
                        this.Controls.Remove(this.chatListBox1);
                    }
                    string dzrid = this.textBoxsearch.Text;
                    _CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem1 = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem("搜索电子人号/手机号：" + dzrid, Properties.Resources.search, _CUSTOM_CONTROLS._ChatListBox.ListItemState.State7, dzrid);
                    this.chatListBox1.Items.Add(listItem1);
                    //从结果集中获取数据
                    Dictionary<string, string> concerds = new Dictionary<string, string>();
                    // Same as the followed-user search, reading the external-contact table of the
                    // local store.
                    XmlHelper4.GetCompanyExternalContactPersonInfo(Func.GroupAndCompanyMemberInfo, Func.database, companyid, ref concerds);
                    this.imageList1.Images.Clear();
                    if (concerds.Count > 0)
                    {
                        foreach (string key in concerds.Keys)
                        {
                            if (key.Contains(search) || concerds[key].Contains(search))
                            {
                                bool downloaded = false;
                                Image img = Func.GetUserImage(key, defaultAvatar, ref downloaded);
                                if (downloaded)
                                {
                                    if (!this.imageList1.Images.Keys.Contains(key))
                                    {
                                        this.imageList1.Images.Add(key, img);
                                    }
                                    img = this.imageList1.Images[key];
                                }
                                string name1 = concerds[key];
                                listItem1 = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(name1, img, _CUSTOM_CONTROLS._ChatListBox.ListItemState.State5, key, name1, downloaded);
                                if (Special.Contains(key) || Special.Contains(key))
                                {
                                    listItem1.BiaoZhuState = 1;
                                }
                                else
                                {
                                    listItem1.BiaoZhuState = 0;
                                }
                                this.chatListBox1.Items.Add(listItem1);
                            }
                        }
                        this.imageList1.Images.Clear();
                    }
                }
                else
                {
                    //部门人员
                    this.chatListBox1.Items.Clear();
                    this.chatListBox1.Init();
                    if (this.Controls.Contains(this.chatListBox1))
                    {
                        this.Controls.Remove(this.chatListBox1);
                    }
                    string dzrid = this.textBoxsearch.Text;
                    _CUSTOM_CONTROLS._ChatListBox.ChatListItem listItem1 = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem("搜索电子人号/手机号：" + dzrid, Properties.Resources.search, _CUSTOM_CONTROLS._ChatListBox.ListItemState.State7, dzrid);
                    this.chatListBox1.Items.Add(listItem1);
                    string lastmemid = "";
                    string laparentid = "";
                    string lastparentid = "";
                    // The company id under another name, passed to the top-level store lookup.
                    string dzrcompanyid = companyid;
                    //公司id
                    List<string> downlodedset = new List<string>();
                    string lastdepartment = this.pathExpandControl1.GetLastDepartment(ref lastmemid, ref laparentid, ref lastparentid);
                    //搜索的结果部分：(电子人号-名称-关注状态-备注用名)
                    Dictionary<string, string> memnames = new Dictionary<string, string>();
                    Dictionary<string, string> memnamesother = new Dictionary<string, string>();
                    Dictionary<string, string> memmemnames = new Dictionary<string, string>();
                    this.imageList1.Images.Clear();
                    // At company top level all the company's contacts are searched. Inside a
                    // department, only that department and its manager are searched.
                    if (lastdepartment == laparentid)
                    {
                        //请求全部部门通讯录
                        List<string> dzrids1 = new List<string>();
                        List<string> deptIds1 = new List<string>();
                        // Fills the memnames, memmemnames and memnamesother dictionaries keyed by
                        // id, plus the lists dzrids1 and deptIds1.
                        XmlHelper4.GetCompanyAdressBook(Func.CompanyAddressMemberInfoTabelName, Func.database, dzrcompanyid, ref memnames, ref dzrids1, ref deptIds1, ref memmemnames, ref memnamesother);
                        if (dzrids1 != null && dzrids1.Count > 0)
                        {
                            for (int i = 0; i < dzrids1.Count; i++)
                            {
                                string name1 = "";
                                bool notbyname = false;
                                // Ids found in memnames are handled by the second loop, which
                                // shows them as "memmemnames(memnames)".
                                if (memnames != null && memnames.ContainsKey(dzrids1[i]))
                                {
                                    name1 = memnames[dzrids1[i]];
                                    notbyname = true;
                                }
                                // Ids that have an entry in memnames are skipped here. They are
                                // handled by the memnames loop below.
                                if (notbyname == false)
                                {

                                    // The deptIds1 list must run parallel to dzrids1 (same length
                                    // and order), because both are read by index i.
                                    if (dzrids1[i].Contains(search) || deptIds1[i].Contains(search) || name1.Contains(search))
                                    {
                                        // downlodedset stops an id from being listed twice across
                                        // the loops.
                                        if (!downlodedset.Contains(dzrids1[i]))
                                        {
                                            _CUSTOM_CONTROLS._ChatListBox.ChatListItem l1 = null;
                                            bool downloaded = false;
                                            Image img = Func.GetUserImage(dzrids1[i], defaultAvatar, ref downloaded);
                                            if (downloaded)
                                            {
                                                if (!this.imageList1.Images.Keys.Contains(dzrids1[i]))
                                                {
                                                    this.imageList1.Images.Add(dzrids1[i], img);
                                                }
                                                img = this.imageList1.Images[dzrids1[i]];
                                            }
                                            // deptIds1[i] becomes the row text and the name field
                                            // unless both dictionaries hold the id.
                                            string name = deptIds1[i];
                                            if (memmemnames.ContainsKey(dzrids1[i]) && memnames.ContainsKey(dzrids1[i]))
                                            {
                                                name = memmemnames[dzrids1[i]] + "(" + memnames[dzrids1[i]] + ")";
                                            }
                                            l1 = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(name, img, _CUSTOM_CONTROLS._ChatListBox.ListItemState.State5, dzrids1[i], deptIds1[i], downloaded);

                                            // Rows from this loop get BiaoZhuState 3 or 2. The
                                            // memnames loop below uses 1 or 0.
                                            if (Special.Contains(dzrids1[i]))
                                            {
                                                l1.BiaoZhuState = 3;
                                            }
                                            else
                                            {
                                                l1.BiaoZhuState = 2;
                                            }
                                            this.chatListBox1.Items.Add(l1);
                                            downlodedset.Add(dzrids1[i]);
                                        }
                                    }
                                }
                            }
                        }
                        if (memnames != null && memnames.Count > 0)
                        {
                            //搜索部分结果中备注用名部分
                            foreach (string key in memnames.Keys)
                            {
                                if (!dzrids1.Contains(key))
                                {
                                    // This indexes memmemnames[key] directly, so every id in
                                    // memnames must also be in memmemnames or the lookup throws.
                                    if (key.Contains(search) || memnames[key].Contains(search) || memmemnames[key].Contains(search))
                                    {
                                        if (!downlodedset.Contains(key))
                                        {
                                            _CUSTOM_CONTROLS._ChatListBox.ChatListItem l = null;
                                            bool downloaded = false;
                                            Image img = Func.GetUserImage(key, defaultAvatar, ref downloaded);
                                            if (downloaded)
                                            {
                                                if (!this.imageList1.Images.Keys.Contains(key))
                                                {
                                                    this.imageList1.Images.Add(key, img);
                                                }
                                                img = this.imageList1.Images[key];
                                            }
                                            l = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(memmemnames[key] + "(" + memnames[key] + ")", img, _CUSTOM_CONTROLS._ChatListBox.ListItemState.State5, key, memmemnames[key], downloaded);
                                            // Special is matched by id, or by the memnamesother
                                            // value stored for the id.
                                            if (Special.Contains(key) || (memnamesother.ContainsKey(key) && Special.Contains(memnamesother[key])))
                                            {
                                                l.BiaoZhuState = 1;
                                            }
                                            else
                                            {
                                                l.BiaoZhuState = 0;
                                            }
                                            this.chatListBox1.Items.Add(l);
                                            downlodedset.Add(key);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        //展示部门通讯录
                        string managerid = "";
                        string managername = "";
                        // Fills the member dictionaries for one department, plus its manager's id
                        // and name.
                        XmlHelper4.GetCompanyAdressBookInOneDeaprtment(Func.CompanyAddressMemberInfoTabelName, Func.database, companyid, lastdepartment, ref memnames, ref managerid, ref managername, ref memnamesother, ref memmemnames);
                        this.imageList1.Images.Clear();
                        //搜索请求结果
                        //负责人部分
                        if (managerid.Contains(search) || managername.Contains(search))
                        {
                            if (!downlodedset.Contains(managerid))
                            {
                                bool downloaded = false;
                                Image img = Func.GetUserImage(managerid, defaultAvatar, ref downloaded);
                                if (downloaded)
                                {
                                    if (!this.imageList1.Images.Keys.Contains(managerid))
                                    {
                                        this.imageList1.Images.Add(managerid, img);
                                    }
                                    img = this.imageList1.Images[managerid];
                                }
                                _CUSTOM_CONTROLS._ChatListBox.ChatListItem l1 = null;
                                string state = managername;
                                string managename = managername;
                                // The row text becomes "memmemnames(memnames)" when both
                                // dictionaries know the manager. Otherwise the manager name from
                                // the store is kept.
                                if (memmemnames.ContainsKey(managerid) && memnames.ContainsKey(managerid))
                                {
                                    state = memmemnames[managerid] + "(" + memnames[managerid] + ")";
                                    managename = memmemnames[managerid];
                                }
                                l1 = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(state, img, _CUSTOM_CONTROLS._ChatListBox.ListItemState.State5, managerid, managename, downloaded);
                                if (Special.Contains(managerid))
                                {
                                    l1.BiaoZhuState = 3;
                                }
                                else
                                {
                                    l1.BiaoZhuState = 2;
                                }
                                this.chatListBox1.Items.Add(l1);
                                downlodedset.Add(managerid);
                            }
                        }
                        //隐私部分
                        if (memnames != null && memnames.Count > 0)
                        {
                            foreach (string key in memnames.Keys)
                            {
                                //当不是负责人的时候
                                if (key != managerid)
                                {
                                    if (key.Contains(search) || memnames[key].Contains(search) || memmemnames[key].Contains(search))
                                    {
                                        if (!downlodedset.Contains(key))
                                        {
                                            bool downloaded = false;
                                            Image img = Func.GetUserImage(key, defaultAvatar, ref downloaded);
                                            if (downloaded)
                                            {
                                                if (!this.imageList1.Images.Keys.Contains(key))
                                                {
                                                    this.imageList1.Images.Add(key, img);
                                                }
                                                img = this.imageList1.Images[key];
                                            }
                                            _CUSTOM_CONTROLS._ChatListBox.ChatListItem l1 = null;
                                            l1 = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(memmemnames[key] + "(" + memnames[key] + ")", img, _CUSTOM_CONTROLS._ChatListBox.ListItemState.State5, key, memmemnames[key], downloaded);
                                            if (Special.Contains(key) || (memnamesother.ContainsKey(key) && Special.Contains(memnamesother[key])))
                                            {
                                                l1.BiaoZhuState = 1;
                                            }
                                            else
                                            {
                                                l1.BiaoZhuState = 0;
                                            }
                                            this.chatListBox1.Items.Add(l1);
                                            downlodedset.Add(key);
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
                // Avatars are dropped from the image list once all rows are built.
                this.imageList1.Images.Clear();
                // The list goes back on the control and is then sized to fill the area under the
                // breadcrumb.
                this.Controls.Add(this.chatListBox1);
                int companystructureheight = this.pathExpandControl1.GetHeight();
                this.chatListBox1.Size = new System.Drawing.Size(this.Width, this.Height - 36 - companystructureheight);
                this.chatListBox1.Location = new System.Drawing.Point(0, 36 + companystructureheight);
            }
        }

        private void panelsearch_Resize(object sender, EventArgs e)
        {
            if (this.qingchu != null)
            {
                // Keeps the clear button 29 px in from the right edge, for example at x 278 in a
                // 307 px panel.
                this.qingchu.Location = new System.Drawing.Point(this.panelsearchsub.Width - 29, 4);
            }
        }

        /// <summary>
        /// First layout: a 36 px header holds the combo box (left half of the usable width) and the
        /// search box. The breadcrumb sits under the header, and the list fills the rest. Example:
        /// width 647 gives a combo of (647-33)/2 = 307 px.
        /// </summary>
        private void CompanyStructure_Load(object sender, EventArgs e)
        {
            this.panel1.Size = new System.Drawing.Size(this.Width, 36);
            this.panel1.Location = new Point(0, 0);
            // Example: width 647 gives (647-13-13-7)/2 = 307 px at x 13, and the search panel
            // fills the rest.
            this.companyCombox1.Size = new System.Drawing.Size((this.Width - 13 - 13 - 7) / 2, 24);
            this.companyCombox1.Location = new Point(13, 6);
            // InitPanelSearch needs the combo's final width and position, so the combo is sized
            // first.
            InitPanelSearch();
            this.pathExpandControl1.Width = this.Width;
            this.pathExpandControl1.Location = new Point(0, 36);
            this.pathExpandControl1.Refresh();
            int companystructureheight = this.pathExpandControl1.GetHeight();
            this.chatListBox1.Size = new System.Drawing.Size(this.Width, this.Height - 36 - companystructureheight);
            this.chatListBox1.Location = new System.Drawing.Point(0, 36 + companystructureheight);
        }
        /// <summary>
        /// The list scrolled to its end, so the next page for the current view is requested. This
        /// does nothing offline. A spinner goes under the list, or in the centre if nothing is
        /// loaded yet.
        /// </summary>
        public void ClickChatlistboxVScroll(object sender, _CUSTOM_CONTROLS._ChatListBox.ClickItemEventArgs e)
        {
            if (!Func.CurrentNetworkStatus)
            {
                return;
            }
            //屏幕向下滑动，获取部门人员列表最后那个部门的id和父部门，将其用于部门人员数据更新
            string lastmemid = "";
            string lastparentid = "";
            string combox1 = this.companyCombox1.Content;
            // last is the id of the last breadcrumb item, and lastparentid is that item's parent.
            string last = this.pathExpandControl1.GetLastDepartment(ref lastmemid, ref lastparentid);
            if (combox1 == "组织架构")
            {
                if (!string.IsNullOrEmpty(last))
                {
                    string memid = last;
                    // At the root the breadcrumb id equals its parent, so the id in
                    // companydepartmentid is used as the infolist key instead.
                    if (last == lastparentid)
                    {
                        memid = companydepartmentid;
                    }
                    //组织架构数据有待请求
                    if (infolist.ContainsKey(memid) && infolist[memid].GetMemberFinished != 2)
                    {
                        if (!this.Controls.Contains(this.Loading))
                        {
                            this.Controls.Add(this.Loading);
                        }
                        int companystructureheight = this.pathExpandControl1.GetHeight();
                        // GetMemberFinished 0 centres the spinner, and 1 puts it at the bottom
                        // edge. Any other value keeps its current position.
                        if (infolist[memid].GetMemberFinished == 0)
                        {
                            this.Loading.Location = new System.Drawing.Point((this.Width - this.Loading.Width) / 2, (this.Height - this.Loading.Height - 36 - companystructureheight) / 2 + 36 + companystructureheight);
                        }
                        else if (infolist[memid].GetMemberFinished == 1)
                        {
                            // Example: 542 high with a 25 px spinner puts it at y 517, just under
                            // the shortened list, which ends at 70 + 447 = 517.
                            this.Loading.Location = new System.Drawing.Point((this.Width - this.Loading.Width) / 2, this.Height - this.Loading.Height);
                        }
                        this.Loading.Active = true;
                        // The list is shortened by the spinner's height so the spinner below it
                        // stays visible.
                        this.chatListBox1.Size = new System.Drawing.Size(this.Width, this.Height - 36 - companystructureheight - this.Loading.Height);
                        this.chatListBox1.Location = new System.Drawing.Point(0, 36 + companystructureheight);
                        //加载更多下级人员
                        if (!Querying)
                        {
                            // Without FlipSearch set, an empty reply would replace the list with
                            // the error picture.
                            TaskData task1 = new TaskData(last, "", QueryType.QueryDepartmentInfo, companyid, pageSize, ConcerdPage);
                            task1.FlipSearch = true;
                            Query query = new Query();
                            QueryHandler handler = new QueryHandler(Query.QueryResult);
                            AsyncCallback callbackPublishTopic = new AsyncCallback(CallBackQuery);
                            IAsyncResult result = handler.BeginInvoke(ref task1, ref infolist, ref ConcerdInfo, ref ExternalContactInfo, callbackPublishTopic, task1);
                        }
                    }
                }
            }
            //关注用户数据已经请求，更新ConcerdInfo，直接UpdateUI
            if (combox1 == "关注用户")
            {
                // For the people views both checks come before the spinner, so a complete list or
                // a request in flight changes nothing on screen.
                if (GetConcerdInfoFlag != 2 && !Querying)
                {
                    if (!this.Controls.Contains(this.Loading))
                    {
                        this.Controls.Add(this.Loading);
                    }
                    this.Loading.Active = true;
                    int companystructureheight = this.pathExpandControl1.GetHeight();
                    if (GetConcerdInfoFlag == 0)
                    {
                        this.Loading.Location = new System.Drawing.Point((this.Width - this.Loading.Width) / 2, (this.Height - this.Loading.Height - 36 - companystructureheight) / 2 + 36 + companystructureheight);
                    }
                    else
                    {
                        this.Loading.Location = new System.Drawing.Point((this.Width - this.Loading.Width) / 2, this.Height - this.Loading.Height);
                    }
                    this.chatListBox1.Size = new System.Drawing.Size(this.Width, this.Height - 36 - companystructureheight - this.Loading.Height);
                    this.chatListBox1.Location = new System.Drawing.Point(0, 36 + companystructureheight);

                    //加载更多下级人员
                    TaskData task1 = new TaskData(last, last, QueryType.QueryCompanyConcerdPerson, companyid, pageSize, ConcerdPage);
                    task1.FlipSearch = true;
                    Query query = new Query();
                    QueryHandler handler = new QueryHandler(Query.QueryResult);
                    AsyncCallback callbackPublishTopic = new AsyncCallback(CallBackQuery);
                    IAsyncResult result = handler.BeginInvoke(ref task1, ref infolist, ref ConcerdInfo, ref ExternalContactInfo, callbackPublishTopic, task1);
                }
            }
            //external数据已经请求，更新ExternalContactInfo，直接UpdateUI
            if (combox1 == "外部联系人")
            {
                if (GetExternalInfoFlag != 2 && !Querying)
                {
                    if (!this.Controls.Contains(this.Loading))
                    {
                        this.Controls.Add(this.Loading);
                    }
                    this.Loading.Active = true;
                    int companystructureheight = this.pathExpandControl1.GetHeight();
                    if (GetExternalInfoFlag == 0)
                    {
                        this.Loading.Location = new System.Drawing.Point((this.Width - this.Loading.Width) / 2, (this.Height - this.Loading.Height - 36 - companystructureheight) / 2 + 36 + companystructureheight);
                    }
                    else
                    {
                        this.Loading.Location = new System.Drawing.Point((this.Width - this.Loading.Width) / 2, this.Height - this.Loading.Height);
                    }
                    this.chatListBox1.Size = new System.Drawing.Size(this.Width, this.Height - 36 - companystructureheight - this.Loading.Height);
                    this.chatListBox1.Location = new System.Drawing.Point(0, 36 + companystructureheight);

                    //加载更多下级人员
                    TaskData task1 = new TaskData(last, last, QueryType.QueryExternalContact, companyid, pageSize, ConcerdPage);
                    task1.FlipSearch = true;
                    Query query = new Query();
                    QueryHandler handler = new QueryHandler(Query.QueryResult);
                    AsyncCallback callbackPublishTopic = new AsyncCallback(CallBackQuery);
                    IAsyncResult result = handler.BeginInvoke(ref task1, ref infolist, ref ConcerdInfo, ref ExternalContactInfo, callbackPublishTopic, task1);
                }
            }
        }
        /// <summary>
        /// Recomputes the whole pixel layout for the new size. The clear button, the
        /// placeholder-cleared state and the default state each need their own search box geometry.
        /// Example: a 307 px search panel puts the clear button at x 278 and gives a 252 px text
        /// box.
        /// </summary>
        private void CompanyStructure_Resize(object sender, EventArgs e)
        {
            this.panel1.Size = new System.Drawing.Size(this.Width, 36);
            this.panel1.Location = new Point(0, 0);
            this.companyCombox1.Size = new System.Drawing.Size((this.Width - 13 - 13 - 7) / 2, 24);
            this.companyCombox1.Location = new Point(13, 6);
            this.panelsearchsub.Size = new System.Drawing.Size(this.Width - 13 - 13 - companyCombox1.Width - 7, 24);
            this.panelsearchsub.Location = new System.Drawing.Point(companyCombox1.Location.X + companyCombox1.Width + 7, 6);
            if (this.qingchu != null)
            {
                this.qingchu.Size = new System.Drawing.Size(16, 16);
                this.qingchu.Margin = new Padding(0, 0, 0, 0);
                this.qingchu.Location = new System.Drawing.Point(this.panelsearchsub.Width - 29, 4);
                this.textBoxsearch.Size = new System.Drawing.Size(this.panelsearchsub.Width - 55, 18);
                this.textBoxsearch.Location = new System.Drawing.Point(13, 3);
            }
            else if (!this.pictureBoxsearch.Visible)
            {
                // Box at x 13 using all but 13 px of the panel, with no magnifier and no clear
                // button.
                this.textBoxsearch.Size = new System.Drawing.Size(this.panelsearchsub.Width - 13, 18);
                this.textBoxsearch.Location = new System.Drawing.Point(13, 3);
                // Empty text with no clear button and the magnifier hidden means the placeholder
                // was clicked away but nothing was typed.
                this.textBoxsearch.Text = "";
            }
            else
            {
                this.textBoxsearch.Size = new System.Drawing.Size(this.panelsearchsub.Width - 31, 18);
                this.textBoxsearch.Location = new System.Drawing.Point(31, 3);
                this.pictureBoxsearch.Location = new System.Drawing.Point(13, 5);
            }
            // Stays 0 when the breadcrumb is off the control, so the content then starts right
            // under the header.
            int companystructureheight = 0;
            if (this.Controls.Contains(this.pathExpandControl1))
            {
                companystructureheight = this.pathExpandControl1.GetHeight();
                this.pathExpandControl1.Width = this.Width;
                this.pathExpandControl1.Location = new Point(0, 36);
            }
            if (this.Controls.Contains(this.Loading))
            {
                if (this.Controls.Contains(this.chatListBox1))
                {
                    // When the spinner and the list are shown together, the spinner is a paging
                    // indicator at the bottom, so the list gives up LoadingSize (25 px).
                    this.chatListBox1.Size = new System.Drawing.Size(this.Width, this.Height - 36 - companystructureheight - this.LoadingSize);
                    this.chatListBox1.Location = new System.Drawing.Point(0, 36 + companystructureheight);
                    // The bottom paging spinner sits on the panel's bottom edge, centred across
                    // its width.
                    this.Loading.Location = new System.Drawing.Point((this.Width - this.Loading.Width) / 2, this.Height - this.Loading.Height);
                }
                else
                {
                    this.Loading.Location = new System.Drawing.Point((this.Width - this.Loading.Width) / 2, 36 + companystructureheight + (this.Height - 36 - companystructureheight - this.Loading.Height) / 2);
                }
            }
            else if (this.Controls.Contains(this.chatListBox1))
            {
                this.chatListBox1.Size = new System.Drawing.Size(this.Width, this.Height - 36 - companystructureheight);
                this.chatListBox1.Location = new System.Drawing.Point(0, 36 + companystructureheight);
            }
            if (this.Controls.Contains(this.pictureBox1))
            {
                if (this.Controls.Contains(this.label1))
                {
                    this.pictureBox1.Location = new System.Drawing.Point((this.Width - this.pictureBox1.Width) / 2, 36 + companystructureheight + (this.Height - 36 - companystructureheight - this.margin - this.pictureBox1.Height - this.label1.Height) / 2);
                    this.label1.Location = new System.Drawing.Point((this.Width - this.label1.Width) / 2, this.pictureBox1.Location.Y + this.pictureBox1.Height + this.margin);
                }
                else
                {
                    this.pictureBox1.Location = new System.Drawing.Point((this.Width - this.pictureBox1.Width) / 2, 36 + companystructureheight + (this.Height - 36 - companystructureheight - this.pictureBox1.Height) / 2);
                }
            }
        }
        /// <summary>
        /// Same layout as CompanyStructure_Resize, run again on every paint so child positions
        /// follow any size or breadcrumb change.
        /// </summary>
        private void CompanyStructure_Paint(object sender, PaintEventArgs e)
        {
            this.panel1.Size = new System.Drawing.Size(this.Width, 36);
            this.panel1.Location = new Point(0, 0);
            this.companyCombox1.Size = new System.Drawing.Size((this.Width - 13 - 13 - 7) / 2, 24);
            this.companyCombox1.Location = new Point(13, 6);
            this.panelsearchsub.Size = new System.Drawing.Size(this.Width - 13 - 13 - companyCombox1.Width - 7, 24);
            this.panelsearchsub.Location = new System.Drawing.Point(companyCombox1.Location.X + companyCombox1.Width + 7, 6);
            if (this.qingchu != null)
            {
                this.qingchu.Size = new System.Drawing.Size(16, 16);
                this.qingchu.Margin = new Padding(0, 0, 0, 0);
                this.qingchu.Location = new System.Drawing.Point(this.panelsearchsub.Width - 29, 4);
                this.textBoxsearch.Size = new System.Drawing.Size(this.panelsearchsub.Width - 55, 18);
                this.textBoxsearch.Location = new System.Drawing.Point(13, 3);
            }
            else if (!this.pictureBoxsearch.Visible)
            {
                this.textBoxsearch.Size = new System.Drawing.Size(this.panelsearchsub.Width - 13, 18);
                this.textBoxsearch.Location = new System.Drawing.Point(13, 3);
                // This runs on every paint, so while the magnifier is hidden and no clear button
                // exists the text is set to "" each time.
                this.textBoxsearch.Text = "";
            }
            else
            {
                this.textBoxsearch.Size = new System.Drawing.Size(this.panelsearchsub.Width - 31, 18);
                this.textBoxsearch.Location = new System.Drawing.Point(31, 3);
                this.pictureBoxsearch.Location = new System.Drawing.Point(13, 5);
            }
            int companystructureheight = 0;
            if (this.Controls.Contains(this.pathExpandControl1))
            {
                companystructureheight = this.pathExpandControl1.GetHeight();
                this.pathExpandControl1.Width = this.Width;
                this.pathExpandControl1.Location = new Point(0, 36);
            }
            if (this.Controls.Contains(this.Loading))
            {
                if (this.Controls.Contains(this.chatListBox1))
                {
                    this.chatListBox1.Size = new System.Drawing.Size(this.Width, this.Height - 36 - companystructureheight - this.LoadingSize);
                    this.chatListBox1.Location = new System.Drawing.Point(0, 36 + companystructureheight);
                    this.Loading.Location = new System.Drawing.Point((this.Width - this.Loading.Width) / 2, this.Height - this.Loading.Height);
                }
                else
                {
                    this.Loading.Location = new System.Drawing.Point((this.Width - this.Loading.Width) / 2, 36 + companystructureheight + (this.Height - 36 - companystructureheight - this.Loading.Height) / 2);
                }
            }
            else if (this.Controls.Contains(this.chatListBox1))
            {
                this.chatListBox1.Size = new System.Drawing.Size(this.Width, this.Height - 36 - companystructureheight);
                this.chatListBox1.Location = new System.Drawing.Point(0, 36 + companystructureheight);
            }
            if (this.Controls.Contains(this.pictureBox1))
            {
                if (this.Controls.Contains(this.label1))
                {
                    this.pictureBox1.Location = new System.Drawing.Point((this.Width - this.pictureBox1.Width) / 2, 36 + companystructureheight + (this.Height - 36 - companystructureheight - this.margin - this.pictureBox1.Height - this.label1.Height) / 2);
                    this.label1.Location = new System.Drawing.Point((this.Width - this.label1.Width) / 2, this.pictureBox1.Location.Y + this.pictureBox1.Height + this.margin);
                }
                else
                {
                    this.pictureBox1.Location = new System.Drawing.Point((this.Width - this.pictureBox1.Width) / 2, 36 + companystructureheight + (this.Height - 36 - companystructureheight - this.pictureBox1.Height) / 2);
                }
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// components holds imageList1 and timer1. base.Dispose disposes the controls in the
        /// Controls collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout for a 647x542 panel. The constructors and the Load, Resize and Paint
        /// handlers replace most of these sizes, colours and positions afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompanyStructure));
            this.panel1 = new System.Windows.Forms.Panel();
            this.companyCombox1 = new solnotra.CustomControl.CompanyCombox();
            this.panelsearchsub = new System.Windows.Forms.Panel();
            this.textBoxsearch = new System.Windows.Forms.TextBox();
            this.pictureBoxsearch = new System.Windows.Forms.PictureBox();
            this.chatListBox1 = new _CUSTOM_CONTROLS.ChatListBox();
            this.pathExpandControl1 = new _ChatPanel.PathExpand.PathExpandControl();
            this.Loading = new solnotra.CustomControl.LoadingCircle();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.panelsearchsub.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.companyCombox1);
            this.panel1.Controls.Add(this.panelsearchsub);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(647, 36);
            this.panel1.TabIndex = 5;
            // 
            // companyCombox1
            // 
            this.companyCombox1.BackColor = System.Drawing.Color.White;
            this.companyCombox1.Content = "演示企业";
            this.companyCombox1.ImageDropDown1 = ((System.Drawing.Image)(resources.GetObject("companyCombox1.ImageDropDown1")));
            this.companyCombox1.ImageDropDown2 = ((System.Drawing.Image)(resources.GetObject("companyCombox1.ImageDropDown2")));
            this.companyCombox1.ImageDropDown3 = ((System.Drawing.Image)(resources.GetObject("companyCombox1.ImageDropDown3")));
            this.companyCombox1.Items = ((System.Collections.Generic.List<string>)(resources.GetObject("companyCombox1.Items")));
            this.companyCombox1.LeftMargin = 10;
            this.companyCombox1.Location = new System.Drawing.Point(3, 6);
            this.companyCombox1.Margin = new System.Windows.Forms.Padding(0);
            this.companyCombox1.Name = "companyCombox1";
            this.companyCombox1.RightMargin = 0;
            this.companyCombox1.Size = new System.Drawing.Size(284, 24);
            this.companyCombox1.SizeDropDown = new System.Drawing.Size(38, 38);
            this.companyCombox1.TabIndex = 10;
            // 
            // panelsearchsub
            // 
            this.panelsearchsub.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panelsearchsub.BackColor = System.Drawing.Color.White;
            this.panelsearchsub.Controls.Add(this.textBoxsearch);
            this.panelsearchsub.Controls.Add(this.pictureBoxsearch);
            this.panelsearchsub.Location = new System.Drawing.Point(346, 6);
            this.panelsearchsub.Margin = new System.Windows.Forms.Padding(0);
            this.panelsearchsub.Name = "panelsearchsub";
            this.panelsearchsub.Size = new System.Drawing.Size(283, 24);
            this.panelsearchsub.TabIndex = 6;
            // 
            // textBoxsearch
            // 
            this.textBoxsearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxsearch.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxsearch.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.textBoxsearch.Location = new System.Drawing.Point(31, 2);
            this.textBoxsearch.Margin = new System.Windows.Forms.Padding(0);
            this.textBoxsearch.Name = "textBoxsearch";
            this.textBoxsearch.Size = new System.Drawing.Size(252, 18);
            this.textBoxsearch.TabIndex = 2;
            this.textBoxsearch.Text = "搜索人员";
            this.textBoxsearch.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxsearch_MouseClick);
            this.textBoxsearch.TextChanged += new System.EventHandler(this.textBoxsearch_TextChanged);
            this.textBoxsearch.MouseEnter += new System.EventHandler(this.textBoxsearch_MouseEnter);
            this.textBoxsearch.MouseLeave += new System.EventHandler(this.textBoxsearch_MouseLeave);
            // 
            // pictureBoxsearch
            // 
            this.pictureBoxsearch.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxsearch.Image")));
            this.pictureBoxsearch.Location = new System.Drawing.Point(13, 5);
            this.pictureBoxsearch.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxsearch.Name = "pictureBoxsearch";
            this.pictureBoxsearch.Size = new System.Drawing.Size(13, 14);
            this.pictureBoxsearch.TabIndex = 1;
            this.pictureBoxsearch.TabStop = false;
            // 
            // chatListBox1
            // 
            this.chatListBox1.Add1 = null;
            this.chatListBox1.Add2 = null;
            this.chatListBox1.Add3 = null;
            this.chatListBox1.Agree1 = null;
            this.chatListBox1.Agree2 = null;
            this.chatListBox1.Agree3 = null;
            this.chatListBox1.BackColor = System.Drawing.Color.Maroon;
            this.chatListBox1.ColorLetterFore = System.Drawing.Color.Gainsboro;
            this.chatListBox1.ColorLineetter = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.chatListBox1.DoNotConcerd = null;
            this.chatListBox1.EnablePressDown = true;
            this.chatListBox1.ForeColor = System.Drawing.Color.DarkOrange;
            this.chatListBox1.Guanzhu1 = null;
            this.chatListBox1.GuanZhu2 = null;
            this.chatListBox1.GuanZhu3 = null;
            this.chatListBox1.HaveAdded = null;
            this.chatListBox1.HaveConcerd = null;
            this.chatListBox1.HaveSended = null;
            this.chatListBox1.ImageChatTop = null;
            this.chatListBox1.ImageDepartment = null;
            this.chatListBox1.ImageNotDisturb = null;
            this.chatListBox1.ImageSpecial = null;
            this.chatListBox1.ItemColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.chatListBox1.ItemMouseDownColor = System.Drawing.Color.Empty;
            this.chatListBox1.ItemMouseOnColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(243)))), ((int)(((byte)(246)))));
            this.chatListBox1.ItemSelectColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(233)))), ((int)(((byte)(238)))));
            this.chatListBox1.LeaveEnabled = true;
            this.chatListBox1.Location = new System.Drawing.Point(3, 105);
            this.chatListBox1.Name = "chatListBox1";
            this.chatListBox1.ScrollBackColor = System.Drawing.Color.Empty;
            this.chatListBox1.ScrollChannelColor = System.Drawing.Color.White;
            this.chatListBox1.ScrollSliderDefaultColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            this.chatListBox1.ScrollSliderDownColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.chatListBox1.ScrollSliderInColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.chatListBox1.Size = new System.Drawing.Size(585, 416);
            this.chatListBox1.SlectedStatus1 = null;
            this.chatListBox1.SlectedStatus2 = null;
            this.chatListBox1.SlectedStatus3 = null;
            this.chatListBox1.SlectedStatus4 = null;
            this.chatListBox1.SlectedStatus5 = null;
            this.chatListBox1.SlectedStatus6 = null;
            this.chatListBox1.TabIndex = 7;
            this.chatListBox1.Text = "chatListBox1";
            // 
            // pathExpandControl1
            // 
            this.pathExpandControl1.BackColor = System.Drawing.Color.White;
            this.pathExpandControl1.Companyid = "";
            this.pathExpandControl1.DrawSplitLine = true;
            this.pathExpandControl1.FirstFlag = true;
            this.pathExpandControl1.ImageNext = null;
            this.pathExpandControl1.ListHeight = 22;
            this.pathExpandControl1.Location = new System.Drawing.Point(3, 39);
            this.pathExpandControl1.Name = "pathExpandControl1";
            this.pathExpandControl1.Size = new System.Drawing.Size(610, 34);
            this.pathExpandControl1.TabIndex = 6;
            this.pathExpandControl1.Text = "pathExpandControl1";
            this.pathExpandControl1.TopMargin = 13;
            // 
            // Loading
            // 
            this.Loading.Active = false;
            this.Loading.Color = System.Drawing.Color.DarkGray;
            this.Loading.InnerCircleRadius = 5;
            this.Loading.Location = new System.Drawing.Point(594, 287);
            this.Loading.Margin = new System.Windows.Forms.Padding(0);
            this.Loading.Name = "Loading";
            this.Loading.NumberSpoke = 12;
            this.Loading.OuterCircleRadius = 11;
            this.Loading.RotationSpeed = 100;
            this.Loading.Size = new System.Drawing.Size(34, 23);
            this.Loading.SpokeThickness = 2;
            this.Loading.StylePreset = solnotra.CustomControl.LoadingCircle.StylePresets.MacOSX;
            this.Loading.TabIndex = 8;
            this.Loading.Text = "Loading";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(594, 336);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(34, 50);
            this.pictureBox1.TabIndex = 9;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.label1.Location = new System.Drawing.Point(439, 76);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(149, 20);
            this.label1.TabIndex = 11;
            this.label1.Text = "暂无子部门或人员信息";
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(38, 38);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // timer1
            // 
            this.timer1.Interval = 200;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // CompanyStructure
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.Loading);
            this.Controls.Add(this.chatListBox1);
            this.Controls.Add(this.pathExpandControl1);
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "CompanyStructure";
            this.Size = new System.Drawing.Size(647, 542);
            this.Load += new System.EventHandler(this.CompanyStructure_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CompanyStructure_Paint);
            this.Resize += new System.EventHandler(this.CompanyStructure_Resize);
            this.panel1.ResumeLayout(false);
            this.panelsearchsub.ResumeLayout(false);
            this.panelsearchsub.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
