/*
 * Shows one of four pages inside a borderless pop-up form: a loading spinner under a title, a
 * clickable list of search results, a "no result" message, or a load-failure line with a refresh
 * link. Each Add* method first clears panel1 and then rebuilds its page, so only one page is
 * visible at a time. Each Add* method records the page in the public status field. Controls are
 * added through Invoke when the caller is not on the UI thread. Clicks on a list item, or on the
 * refresh link, are raised through the SelectItem event, stamped with this form's Name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace solnotra.CustomControl
{
    /// <summary>
    /// Borderless form with no taskbar button; panel1 fills the client area and holds whichever
    /// page was built last.
    /// </summary>
    public class SearchPanel : CCWin.SkinMain
    {

        //自定义的ShowStatus 状态
        public ShowStatus status;
        //等待加载的ICON 
        private LoadingCircle Loading = new LoadingCircle();
        //左边距
        private int LeftMargin = 13;
        //列表项的高度
        private int _ItemHeight = 36;
        //加载ICON 的大小
        private int LoadingSize = 25;
        //主标题
        private string mainTitle = "全部地区";
        //获取列表失败的标签
        private Label GetFail = new Label();
        //刷新的标签
        private Label ShuaXin = new Label();
        //图片距边框的距离
        private int FailLeftMargin = 4;
        /// <summary>
        /// Gaps on each side of the refresh image, in pixels; both are counted in the width used to
        /// centre the failure line.
        /// </summary>
        private int FailRightMargin = 4;
        //刷新图片的大小
        private int PicFailImageWidth = 14;
        /// <summary>
        /// Running vertical offset of the stacked title and divider, reset to 0 by each page
        /// builder; after both are added it is _ItemHeight + 1 = 37.
        /// </summary>
        private int CurrentHeight;
        //搜索出来的一级列表
        private System.Collections.Generic.List<string> m_SearchResult;
        /// <summary>
        /// Refresh image of the failure page; assigned by AddFailureGet and swapped by the mouse
        /// handlers. The local pic variables in AddLoading and AddTitle are separate objects.
        /// </summary>
        private System.Windows.Forms.PictureBox pic;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// One list control kept for the form's life and refilled by AddItems, so the ClickItem
        /// subscription made in the constructor stays attached.
        /// </summary>
        private _ChatPanel.PhoneCombox.PhoneCombox PhoneCombox1 = new _ChatPanel.PhoneCombox.PhoneCombox();

        private System.Windows.Forms.Panel panel1;

        /// <summary>
        /// 状态
        /// </summary>
        public enum ShowStatus
        { NoInit, AddLoading, AddNoResult, AddItem, AddFailureGet };

        #region 创建一级列表构造器
        /// <summary>
        /// Turns on user painting with double buffering and resize redraw, then subscribes once to
        /// the list's item clicks and sets the scroll-slider colours.
        /// </summary>
        public SearchPanel()
        {
            InitializeComponent();
            ShowInTaskbar = false;
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            PhoneCombox1.ClickItem += new _ChatPanel.PhoneCombox.PhoneCombox.ClickEventHandler(ClickItem);
            // Each slider colour has three equal hex channels, so each is a grey, going darker
            // from default (ee) to hover (dd) to pressed (cc).
            PhoneCombox1.ScrollSliderDefaultColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("ee", 16), System.Convert.ToInt32("ee", 16), System.Convert.ToInt32("ee", 16));
            PhoneCombox1.ScrollSliderInColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("dd", 16), System.Convert.ToInt32("dd", 16), System.Convert.ToInt32("dd", 16));
            PhoneCombox1.ScrollSliderDownColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("cc", 16), System.Convert.ToInt32("cc", 16), System.Convert.ToInt32("cc", 16));
        }
        #endregion

        #region 列表项点击选择触发的事件
        // 列表点击选择的事件代理
        public delegate void ClickEventHandler(object sender, _ChatPanel.PhoneCombox.PhoneCombox.SelectItemEventArgs e);
        // 列表点击选择的事件
        public event ClickEventHandler SelectItem;
        #endregion

        #region 属性
        /// <summary>
        /// 设置主标题
        /// </summary>
        public string MainTitle
        {
            // Read when the title row is built by AddLoading, AddTitle or AddItems; changing it
            // does not update a page that is already shown.
            get { return mainTitle; }
            set
            {
                mainTitle = value;
            }
        }
        #endregion

        #region 显示等待取得列表
        /// <summary>
        /// 显示正在获取列表
        /// </summary>
        public void AddLoading()
        {
            // Clears the panel, then stacks a title label and a 1-pixel divider with a spinner
            // centred below them, and sets status to AddLoading.
            try
            {
                if (InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        this.panel1.Controls.Clear();
                    }
                       ));
                }
                else
                {
                    this.panel1.Controls.Clear();
                }
                //列标题
                Label l = new Label();
                l.AutoSize = false;
                // Reset so that the spinner's vertical position is measured from the top of this
                // page only.
                CurrentHeight = 0;
                l.Size = new System.Drawing.Size(this.Width, _ItemHeight);
                l.Padding = new Padding(LeftMargin, 0, 0, 0);
                l.TextAlign = ContentAlignment.MiddleCenter;
                l.Margin = new Padding(0, 0, 0, 0);
                l.Font = new Font("微软雅黑", 10F);
                l.Text = mainTitle;
                CurrentHeight += _ItemHeight;
                // The new label is handed to the UI thread for insertion, and the scroll position
                // goes back to the top so that the title is visible.
                if (InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        panel1.AutoScrollPosition = new Point(0, 0);
                        this.panel1.Controls.Add(l);
                    }
                       ));
                }
                else
                {
                    panel1.AutoScrollPosition = new Point(0, 0);
                    this.panel1.Controls.Add(l);
                }

                //添加一条横线
                System.Windows.Forms.PictureBox pic = new PictureBox();

                pic.Image = Properties.Resources.fen_ge_xian_3;
                pic.Size = new System.Drawing.Size(this.Width, 1);
                pic.Margin = new Padding(0, 0, 0, 0);
                pic.Padding = new Padding(0, 0, 0, 0);
                // Placed directly under the title label, at y = 36.
                pic.Location = new Point(0, l.Height);
                pic.SizeMode = PictureBoxSizeMode.StretchImage;
                if (InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        this.panel1.Controls.Add(pic);
                    }
                       ));
                }
                else
                {
                    this.panel1.Controls.Add(pic);
                }
                CurrentHeight += 1;
                //显示进度图标

                Loading.Size = new System.Drawing.Size(LoadingSize, LoadingSize);
                // The preset is applied first and the radii and spoke count after it, so these
                // explicit values are the ones that stay in effect.
                Loading.StylePreset = LoadingCircle.StylePresets.IE7;
                Loading.OuterCircleRadius = 10;
                Loading.NumberSpoke = 10;
                Loading.InnerCircleRadius = 8;
                Loading.Active = true;

                if (InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        this.panel1.Controls.Add(Loading);
                    }
                       ));
                }
                else
                {
                    this.panel1.Controls.Add(Loading);
                }
                // The spinner is centred in the panel width and in the height not taken by the
                // header; for example a 284 by 468 panel gives x = (284 - 25) / 2 = 129 and y =
                // (468 - 37 + 25) / 2 = 228.
                Loading.Location = new System.Drawing.Point((this.Width - LoadingSize) / 2, (panel1.Height - CurrentHeight + LoadingSize) / 2);

                status = ShowStatus.AddLoading;
            }
            catch (Exception err)
            {
                // Failures are logged with a time stamp only when Func.LogErrorWrite is set; the
                // page may then stay partly built and status is not updated.
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   AddLoading:"
                    + err.Message);
            }

        }
        #endregion

        #region 添加标题
        /// <summary>
        /// Builds the same title-plus-divider header as AddLoading, but works on panel1 directly
        /// without Invoke, so it must run on the UI thread; status is left unchanged.
        /// </summary>
        public void AddTitle()
        {
            this.panel1.Controls.Clear();

            CurrentHeight = 0;
            panel1.AutoScrollPosition = new Point(0, 0);

            //列标题
            Label l = new Label();
            l.AutoSize = false;
            l.Location = new Point(0, CurrentHeight);
            l.Size = new System.Drawing.Size(this.Width, _ItemHeight);
            l.Padding = new Padding(LeftMargin, 0, 0, 0);
            l.TextAlign = ContentAlignment.MiddleCenter;
            l.Margin = new Padding(0, 0, 0, 0);
            l.Font = new Font("微软雅黑", 10F);
            l.Text = MainTitle;
            CurrentHeight += _ItemHeight;
            this.panel1.Controls.Add(l);

            //添加一条横线
            System.Windows.Forms.PictureBox pic = new PictureBox();

            pic.Image = Properties.Resources.fen_ge_xian_3;
            pic.Size = new System.Drawing.Size(this.Width, 1);
            pic.Margin = new Padding(0, 0, 0, 0);
            pic.Padding = new Padding(0, 0, 0, 0);
            pic.Location = new Point(0, l.Height);
            pic.SizeMode = PictureBoxSizeMode.StretchImage;
            this.panel1.Controls.Add(pic);
            CurrentHeight += 1;

        }
        #endregion

        #region 设置一级列表的搜索结果
        /// <summary>
        /// The getter creates the list on first use, so it never returns null.
        /// </summary>
        public System.Collections.Generic.List<string> SearchResult
        {
            get
            {
                if (m_SearchResult == null)
                {
                    m_SearchResult = new System.Collections.Generic.List<string>();
                }
                return m_SearchResult;
            }
            // Copies the given strings into the list this form owns, so later changes to the
            // caller's list do not show here. A null or empty value is ignored and the previous
            // results stay; for example, after ["A","B"], assigning an empty list still leaves
            // ["A","B"].
            set
            {
                if (m_SearchResult == null)
                {
                    m_SearchResult = new System.Collections.Generic.List<string>();
                }
                if (value != null)
                {
                    if (value.Count > 0)
                    {
                        this.m_SearchResult.Clear();
                        for (int I = 0; I < value.Count; I++)
                        {
                            this.m_SearchResult.Add(value[I]);
                        }
                    }
                }
            }
        }
        #endregion

        #region 显示第一级菜单的内容
        /// <summary>
        /// 显示第一级菜单的内容
        /// </summary>
        public void AddItems()
        {
            // Rebuilds the result page: the list gets a Title row, a Line row, and then one Item
            // row per search result; for example, three results give five rows.
            try
            {
                if (InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        this.panel1.Controls.Clear();
                    }
                        ));
                }
                else
                {
                    this.panel1.Controls.Clear();
                }
                CurrentHeight = 0;
                // Taken only if the field was set to null; a list created here is not subscribed
                // to ClickItem, since that subscription is made only in the constructor.
                if (PhoneCombox1 == null)
                {
                    PhoneCombox1 = new _ChatPanel.PhoneCombox.PhoneCombox();
                }
                else
                {
                    PhoneCombox1.Items.Clear();
                }
                //添加标题
                _CustomChatPanel.ChatListPhoneItem p = new _CustomChatPanel.ChatListPhoneItem(MainTitle, "", _CustomChatPanel.ChatListPhoneItem.ComboxType.Title);
                PhoneCombox1.Items.Add(p);
                p = new _CustomChatPanel.ChatListPhoneItem("", "", _CustomChatPanel.ChatListPhoneItem.ComboxType.Line);
                PhoneCombox1.Items.Add(p);
                // With no results, the list is filled but never added to the panel, so the page
                // stays empty, yet status still becomes AddItem; callers wanting the empty message
                // call AddNoResult instead.
                if (m_SearchResult != null)
                {
                    if (m_SearchResult.Count > 0)
                    {
                        //添加内容
                        for (int I = 0; I < m_SearchResult.Count; I++)
                        {
                            p = new _CustomChatPanel.ChatListPhoneItem(m_SearchResult[I], "", _CustomChatPanel.ChatListPhoneItem.ComboxType.Item);
                            PhoneCombox1.Items.Add(p);
                        }

                        if (InvokeRequired)
                        {
                            this.Invoke(new EventHandler(delegate
                            {
                                this.panel1.Controls.Add(PhoneCombox1);
                                // The list is sized to the whole form and placed at the origin, so
                                // it covers the panel; its own Title and Line rows replace the
                                // header label used by the other pages.
                                PhoneCombox1.Size = new Size(this.Width, this.Height);
                                PhoneCombox1.Location = new Point(0, 0);
                            }
                         ));
                        }
                        else
                        {
                            this.panel1.Controls.Add(PhoneCombox1);
                            PhoneCombox1.Size = new Size(this.Width, this.Height);
                            PhoneCombox1.Location = new Point(0, 0);
                        }
                    }
                }
                status = ShowStatus.AddItem;
            }
            catch (Exception err)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   AddItems:"
                    + err.Message);
            }
        }
        #endregion

        #region 显示没有结果的提示
        /// <summary>
        /// 显示没有结果的提示
        /// </summary>
        public void AddNoResult()
        {
            // Clears the panel and shows a single grey label with its text centred, roughly
            // halfway down, then sets status to AddNoResult.
            try
            {
                if (InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        this.panel1.Controls.Clear();
                    }
                         ));
                }
                else
                {
                    this.panel1.Controls.Clear();
                }
                panel1.AutoScrollPosition = new Point(0, 0);
                Label NoResultLabel = new Label();
                NoResultLabel.AutoSize = false;
                NoResultLabel.Padding = new Padding(0, 0, 0, 0);
                NoResultLabel.Margin = new Padding(0, 0, 0, 0);
                // Equal hex channels (99) give a grey; the failure text uses the same colour.
                NoResultLabel.ForeColor = Color.FromArgb(System.Convert.ToInt32("99", 16), System.Convert.ToInt32("99", 16), System.Convert.ToInt32("99", 16));
                NoResultLabel.Font = new Font("微软雅黑", 10F);
                NoResultLabel.Text = "暂无结果";
                NoResultLabel.Size = new System.Drawing.Size(panel1.Width, 36);
                // The label height is 36, so the subtraction and addition cancel and the top is
                // simply half the panel height, e.g. 468 / 2 = 234.
                int Height1 = System.Convert.ToInt32((panel1.Height - 36 + NoResultLabel.Height) / 2);
                if (InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        this.panel1.Controls.Add(NoResultLabel);
                        NoResultLabel.Location = new Point(0, Height1);
                        NoResultLabel.TextAlign = ContentAlignment.MiddleCenter;
                    }
                        ));
                }
                else
                {
                    this.panel1.Controls.Add(NoResultLabel);
                    NoResultLabel.Location = new Point(0, Height1);
                    NoResultLabel.TextAlign = ContentAlignment.MiddleCenter;
                }
                status = ShowStatus.AddNoResult;
            }
            catch (Exception err)
            {
                // Unlike the other builders, this catch logs without checking Func.LogErrorWrite.
                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   AddNoResult:"
                    + err.Message);
            }
        }
        #endregion

        #region 列表项点击选择触发的事件
        /// <summary>
        /// 列表项点击选择触发的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClickItem(object sender, _ChatPanel.PhoneCombox.PhoneCombox.SelectItemEventArgs e)
        {
            // Forwards a list click only when someone has subscribed, after writing this form's
            // Name into the event args so that the handler can tell which panel raised it.
            if (SelectItem != null)
            {
                e.panelname = this.Name;
                SelectItem(sender, e);
            }
        }
        #endregion

        #region 显示获取列表失败的页面
        /// <summary>
        /// 显示获取列表失败的页面
        /// </summary>
        public void AddFailureGet()
        {
            // Lays out the failure text, the refresh image and the refresh label on one row,
            // centred as a group, with hover and press effects wired to the refresh label only.
            try
            {
                if (InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        this.panel1.Controls.Clear();
                    }
                        ));
                }
                else
                {
                    this.panel1.Controls.Clear();
                }
                // New labels are created on each call, so each call's mouse handlers attach to
                // fresh controls rather than stacking on old ones.
                GetFail = new Label();
                GetFail.AutoSize = true;
                GetFail.Padding = new Padding(0, 0, 0, 0);
                GetFail.TextAlign = ContentAlignment.MiddleCenter;
                GetFail.Margin = new Padding(0, 0, 0, 0);
                GetFail.Font = new Font("微软雅黑", 10F);
                GetFail.Text = "获取列表失败";
                GetFail.ForeColor = Color.FromArgb(System.Convert.ToInt32("99", 16), System.Convert.ToInt32("99", 16), System.Convert.ToInt32("99", 16));

                ShuaXin = new Label();
                ShuaXin.AutoSize = true;
                ShuaXin.Padding = new Padding(0, 0, 0, 0);
                ShuaXin.TextAlign = ContentAlignment.MiddleCenter;
                ShuaXin.Margin = new Padding(0, 0, 0, 0);
                ShuaXin.Font = new Font("微软雅黑", 10F);
                ShuaXin.Text = "刷新";
                ShuaXin.MouseEnter += new EventHandler(Label_MouseEnter);
                ShuaXin.MouseLeave += new EventHandler(Label_MouseLeave);
                ShuaXin.MouseDown += new MouseEventHandler(Label_MouseDown);
                ShuaXin.MouseUp += new MouseEventHandler(Label_MouseUp);
                ShuaXin.ForeColor = Color.FromArgb(System.Convert.ToInt32("1e", 16), System.Convert.ToInt32("c9", 16), System.Convert.ToInt32("d5", 16));

                pic = new PictureBox();

                pic.Image = Properties.Resources.shua_xin_1;
                pic.Size = new System.Drawing.Size(PicFailImageWidth, PicFailImageWidth);
                pic.Margin = new Padding(0, 0, 0, 0);
                pic.Padding = new Padding(0, 0, 0, 0);
                pic.SizeMode = PictureBoxSizeMode.StretchImage;

                // Replaces the MiddleCenter alignment set above; with AutoSize on, the label is as
                // wide as its text either way.
                ShuaXin.TextAlign = ContentAlignment.MiddleLeft;

                // Adding the labels to the panel here happens before their widths are read for the
                // centring sum below.
                if (InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        this.panel1.Controls.Add(GetFail);
                        this.panel1.Controls.Add(pic);
                        this.panel1.Controls.Add(ShuaXin);
                    }
                       ));
                }
                else
                {
                    this.panel1.Controls.Add(GetFail);
                    this.panel1.Controls.Add(pic);
                    this.panel1.Controls.Add(ShuaXin);
                }

                //计算开始位置位置
                int W = GetFail.Width + PicFailImageWidth + ShuaXin.Width + FailLeftMargin + FailRightMargin;
                // Total row width W sums both label widths, the 14-pixel image and both 4-pixel
                // gaps. For example, a 90-pixel failure label and a 30-pixel refresh label give W
                // = 142, so on a 284-wide form StartPos = (284 - 142) / 2 = 71.
                int StartPos = Convert.ToInt32((this.Width - W) / 2);
                // The failure label is centred against the form Height; the image and refresh
                // label below use panel1.Height, which matches it because panel1 is docked to
                // fill.
                int PosY = System.Convert.ToInt32((Height - GetFail.Height) / 2);
                if (InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        this.panel1.Controls.Add(GetFail);
                        GetFail.Location = new Point(StartPos, PosY);
                        this.panel1.Controls.Add(pic);
                        PosY = System.Convert.ToInt32((panel1.Height - PicFailImageWidth) / 2);
                        // Continuing the example, the image sits at x = 71 + 90 + 4 = 165, centred
                        // vertically and then moved down by one pixel.
                        pic.Location = new Point(StartPos + GetFail.Width + FailLeftMargin, PosY + 1);
                        this.panel1.Controls.Add(ShuaXin);
                        PosY = System.Convert.ToInt32((panel1.Height - ShuaXin.Height) / 2);
                        // The refresh label starts right after the image, at x = 165 + 14 = 179 in
                        // the example; no gap is inserted before it.
                        ShuaXin.Location = new Point(StartPos + GetFail.Width + FailLeftMargin + PicFailImageWidth, PosY);
                        // status is set inside the marshalled block, so it changes only once the
                        // layout has run on the UI thread.
                        status = ShowStatus.AddFailureGet;
                    }
                       ));
                }
                else
                {
                    this.panel1.Controls.Add(GetFail);
                    GetFail.Location = new Point(StartPos, PosY);
                    this.panel1.Controls.Add(pic);
                    PosY = System.Convert.ToInt32((panel1.Height - PicFailImageWidth) / 2);
                    pic.Location = new Point(StartPos + GetFail.Width + FailLeftMargin, PosY + 1);
                    this.panel1.Controls.Add(ShuaXin);
                    PosY = System.Convert.ToInt32((panel1.Height - ShuaXin.Height) / 2);
                    ShuaXin.Location = new Point(StartPos + GetFail.Width + FailLeftMargin + PicFailImageWidth, PosY);
                    status = ShowStatus.AddFailureGet;
                }
            }
            catch (Exception err)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   AddFailureGet:"
                    + err.Message);
            }
        }
        #endregion

        #region 获取列表失败
        /// <summary>
        /// Hover state: hand cursor, second refresh image, lighter text; focus is moved to the
        /// panel first.
        /// </summary>
        private void Label_MouseEnter(object sender, EventArgs e)
        {
            panel1.Focus();
            this.Cursor = Cursors.Hand;
            pic.Image = Properties.Resources.shua_xin_2;
            ShuaXin.ForeColor = Color.FromArgb(System.Convert.ToInt32("4b", 16), System.Convert.ToInt32("d3", 16), System.Convert.ToInt32("dd", 16));
        }
        /// <summary>
        /// Restores the normal image, cursor and colour; these match the values AddFailureGet sets
        /// at creation.
        /// </summary>
        private void Label_MouseLeave(object sender, EventArgs e)
        {
            panel1.Focus();
            this.Cursor = Cursors.Arrow;
            pic.Image = Properties.Resources.shua_xin_1;
            ShuaXin.ForeColor = Color.FromArgb(System.Convert.ToInt32("1e", 16), System.Convert.ToInt32("c9", 16), System.Convert.ToInt32("d5", 16));
        }
        /// <summary>
        /// Pressed state: third refresh image and a darker text colour until the button is
        /// released.
        /// </summary>
        private void Label_MouseDown(object sender, EventArgs e)
        {
            pic.Image = Properties.Resources.shua_xin_3;
            ShuaXin.ForeColor = Color.FromArgb(System.Convert.ToInt32("1a", 16), System.Convert.ToInt32("b4", 16), System.Convert.ToInt32("c1", 16));
        }
        /// <summary>
        /// Resets the pressed look and raises SelectItem as a Refresh click with empty text fields
        /// and this form's Name, so that the owner can request the list again. Nothing is raised
        /// when SelectItem has no subscribers.
        /// </summary>
        private void Label_MouseUp(object sender, EventArgs e)
        {
            pic.Image = Properties.Resources.shua_xin_1;
            ShuaXin.ForeColor = Color.FromArgb(System.Convert.ToInt32("1e", 16), System.Convert.ToInt32("c9", 16), System.Convert.ToInt32("d5", 16));
            if (SelectItem != null)
                SelectItem(sender, new _ChatPanel.PhoneCombox.PhoneCombox.SelectItemEventArgs("", "", _ChatPanel.PhoneCombox.PhoneCombox.ClickType.Refresh, this.Name));
        }
        #endregion

        #region 初始化
        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Marks the panel as not initialised and empties the stored results; the panel's
            // controls stay as they are.
            status = ShowStatus.NoInit;
            // The getter creates the list if it is missing, so this test always passes and Clear
            // always runs.
            if (SearchResult != null)
                SearchResult.Clear();
            // The setter ignores null, so the same list, now empty, stays in place and a later
            // read returns it.
            SearchResult = null;
        }
        #endregion

        private void SearchPanel_Paint(object sender, PaintEventArgs e)
        {
        }
        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container when one exists, then lets the base form
            // release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// panel1 is docked to fill the form, so its size tracks the client size, which starts at
        /// 284 by 468.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(284, 468);
            this.panel1.TabIndex = 0;
            // 
            // SearchPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(284, 468);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SearchPanel";
            this.Text = "SearchPanel";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SearchPanel_Paint);
            this.ResumeLayout(false);

        }


        #endregion

    }

}
