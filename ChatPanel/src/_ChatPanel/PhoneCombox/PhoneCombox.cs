/*
 * Draws a scrollable list of country and area-code rows, title rows and separator lines, with a
 * ChatListVScroll scrollbar drawn over the right edge. Rows are held in the nested
 * ChatListPhoneItemCollection, and every change to it repaints the owner. Each OnPaint lays the
 * rows out top to bottom and writes each row's Bounds in content coordinates, which are client
 * coordinates plus the scroll Value. OnMouseMove and OnMouseWheel store the pointer in
 * m_ptMousePos, shifted into those coordinates when it is not over the scrollbar. OnClick
 * hit-tests that stored point against the Bounds from the last paint and raises ClickItem. OnPaint
 * raises ClickVScroll while the slider sits at the bottom.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Collections;
using _CustomChatPanel;
using _ChatPanel;
namespace _ChatPanel.PhoneCombox
{
    /// <summary>
    /// The control paints itself completely, so row layout lives in OnPaint and the look of a row
    /// lives in the virtual DrawListItem, which a subclass can override.
    /// </summary>
    public class PhoneCombox : Control
    {
        /// <summary>
        /// When true, clicking a row that has a HeadImg toggles its check image and raises
        /// ChangeItem instead of Select. DrawListItem also moves One-type text right by
        /// HeadImageSize.Width to make room for the image.
        /// </summary>
        private bool m_ShowFuHao = false;

        private IContainer components;

        /// <summary>
        /// The collection and the scrollbar are both created with this control as owner. The
        /// scrollbar has to exist before the slider colors are set and before any paint or mouse
        /// handler runs, because those use chatVScroll without a null check.
        /// </summary>
        public PhoneCombox()
        {
            InitializeComponent();
            this.items = new ChatListPhoneItemCollection(this);
            this.chatVScroll = new ChatListVScroll(this);
            this.BackColor = Color.White;
            this.ForeColor = Color.DarkOrange;
            // UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer makes OnPaint draw the
            // whole surface through a buffer. ResizeRedraw matters because row widths are computed
            // from Width on every paint.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.MinimumSize = new Size(70, 20);
            // These constructor colors are what a new control starts with. The DefaultValue
            // attributes on the Scroll*Color properties below only affect the designer.
            this.chatVScroll.SliderDefaultColor = Color.FromArgb(Convert.ToInt32("E5", 16), Convert.ToInt32("E5", 16), Convert.ToInt32("E5", 16));
            this.chatVScroll.SlideInColor = Color.FromArgb(Convert.ToInt32("EB", 16), Convert.ToInt32("EB", 16), Convert.ToInt32("EB", 16));
            this.chatVScroll.SliderDownColor = Color.FromArgb(Convert.ToInt32("DB", 16), Convert.ToInt32("DB", 16), Convert.ToInt32("DB", 16));
            // The base OnMouseEnter and OnMouseLeave raise these events, so these handlers run
            // after the overrides further down have updated chatVScroll.MouseEnter and invalidated
            // the control.
            this.MouseEnter += new EventHandler(PhoneCombox_MouseEnter);
            this.MouseLeave += new EventHandler(PhoneCombox_MouseLeave);
        }

        public bool ShowFuHao
        {
            set { this.m_ShowFuHao = value; }
            get { return this.m_ShowFuHao; }
        }

        /// <summary>
        /// Hovering takes focus, so wheel messages reach this control, and enables wheel scrolling.
        /// Leaving the control turns wheel scrolling off again.
        /// </summary>
        private void PhoneCombox_MouseEnter(object sender, EventArgs e)
        {
            if (!this.Focused)
            {
                this.Focus();
            }
            this.VScrollEnabled = true;
        }

        private void PhoneCombox_MouseLeave(object sender, EventArgs e)
        {
            this.VScrollEnabled = false;
        }


        /// <summary>
        /// Re-raises ClickVScroll with a null sender and null args, the same shape OnPaint uses
        /// when the slider reaches the bottom.
        /// </summary>
        private void HandleClickVScrollHandler(object sender, ClickItemEventArgs e)
        {
            if (this.ClickVScroll != null) { this.ClickVScroll(null, null); }
        }


        /// <summary>
        /// Each Scroll*Color property passes straight through to chatVScroll. The setters do not
        /// invalidate this control themselves.
        /// </summary>
        [DefaultValue(typeof(Color), "LightYellow")]
        [Category("ControlColor")]
        [Description("滚动条的背景颜色")]
        public Color ScrollBackColor
        {
            get { return this.chatVScroll.BackColor; }
            set { this.chatVScroll.BackColor = value; }
        }


        [DefaultValue(typeof(Color), "Gray")]
        [Category("ControlColor")]
        [Description("滚动条滑块默认情况下的颜色")]
        public Color ScrollSliderDefaultColor
        {
            get { return this.chatVScroll.SliderDefaultColor; }
            set { this.chatVScroll.SliderDefaultColor = value; }
        }


        [DefaultValue(typeof(Color), "DarkGray")]
        [Category("ControlColor")]
        [Description("滚动条滑块被时候的颜色")]
        public Color ScrollSliderDownColor
        {
            get { return this.chatVScroll.SliderDownColor; }
            set { this.chatVScroll.SliderDownColor = value; }
        }


        [DefaultValue(typeof(Color), "DarkGray")]
        [Category("ControlColor")]
        [Description("滚动条滑块进入时候的颜色")]
        public Color ScrollSliderInColor
        {
            get { return this.chatVScroll.SlideInColor; }
            set { this.chatVScroll.SlideInColor = value; }
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the items and the scrollbar exist
        /// before the two strings are stored.
        /// </summary>
        public PhoneCombox(string maxCountryName1, string maxAreaCode1)
            : this()
        {
            this.maxCountryName = maxCountryName1;
            this.maxAreaCode = maxAreaCode1;
        }


        public string MaxCountryName
        {
            get
            {
                return this.maxCountryName;
            }
            set
            {
                this.maxCountryName = value;
            }
        }


        public string MaxAreaCode
        {
            get
            {
                return this.maxAreaCode;
            }
            set
            {
                this.maxAreaCode = value;
            }
        }


        /// <summary>
        /// With Content serialization the designer writes out the rows inside the collection rather
        /// than assigning a new collection. There is no setter. The null check rebuilds the
        /// collection if the field is ever null.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChatListPhoneItemCollection Items
        {
            get
            {
                if (this.items == null)
                {
                    this.items = new ChatListPhoneItemCollection(this);
                }
                return this.items;

            }
        }


        /// <summary>
        /// Resets the scroll offset and repaints. Row Bounds are rebuilt in content coordinates on
        /// that paint, so hit tests stay consistent with the new offset.
        /// </summary>
        public void SetChatVScrollValueToTop()
        {
            this.chatVScroll.Value = 0;
            this.Invalidate();
        }

        #region 鼠标鼠标滚动
        /// <summary>
        /// 滚动条滚动事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Only the sign of Delta counts, and each event moves 50 pixels. A Delta of 240 still
            // scrolls 50, and a Delta of 0 leaves Value unchanged. Any limit on Value is up to
            // ChatListVScroll.
            if (this.VScrollEnabled)
            {
                if (e.Delta > 0) { this.chatVScroll.Value -= 50; }
                if (e.Delta < 0) { this.chatVScroll.Value += 50; }
                // A click with no move after the wheel hit-tests at the new offset, as OnMouseMove does.
                this.m_ptMousePos = e.Location;
                if (!this.chatVScroll.Bounds.Contains(e.Location)) { this.m_ptMousePos.Y = this.m_ptMousePos.Y + this.chatVScroll.Value; }
                // base.OnMouseWheel runs only inside the enabled branch, so MouseWheel subscribers
                // get no events while the pointer is outside the control.
                base.OnMouseWheel(e);
            }
        }

        /// <summary>
        /// A left press on the slider starts a drag. IsMouseDown routes the following OnMouseMove
        /// calls to MoveSliderFromLocation, and MouseDownY keeps the Y of the press. Any button
        /// press also focuses the control, which keeps wheel input working.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (this.chatVScroll.SliderBounds.Contains(e.Location))
                {
                    this.chatVScroll.IsMouseDown = true;
                    this.chatVScroll.MouseDownY = e.Y;
                    this.Invalidate();
                }
            }
            this.Focus();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Releasing the left button ends the drag started in OnMouseDown. OnClick returns
            // early while IsMouseDown is still set.
            if (e.Button == MouseButtons.Left) { this.chatVScroll.IsMouseDown = false; }
            base.OnMouseUp(e);
        }

        #endregion


        /// <summary>
        /// OnPaint reads m_ShowVscroll for row widths before it overwrites it from ShouldBeDraw. A
        /// value set here therefore shapes the next layout once and is then replaced.
        /// </summary>
        public bool ShowVscroll
        {
            set { this.m_ShowVscroll = value; }
            get { return this.m_ShowVscroll; }
        }
        /// <summary>
        /// 获取每项的高度
        /// </summary>
        /// <returns></returns>
        public int GetListHeight()
        {
            return this.ItemHeight;
        }

        /// <summary>
        ///  设置每项的高度
        /// </summary>
        /// <param name="ItemHeight1"></param>
        public void SetListItemHeight(int ItemHeight1)
        {
            this.ItemHeight = ItemHeight1;
        }


        /// <summary>
        /// Sets both the text indent and the row font, which DrawListItem and InterceptString use.
        /// Neither is repainted here.
        /// </summary>
        public void SetLeftMargin(int leftmargin1, Font font1)
        {
            this.LeftMargin = leftmargin1;
            this.ContentFont = font1;
        }


        /// <summary>
        /// Row Bounds are stored in content coordinates, so Value is subtracted to invalidate the
        /// row where it currently appears on screen. The field is cleared afterwards so the row
        /// repaints without the hover color.
        /// </summary>
        private void ClearItemMouseOn()
        {
            if (this.m_mouseOnItem != null)
            {
                this.Invalidate(new Rectangle(this.m_mouseOnItem.Bounds.X, this.m_mouseOnItem.Bounds.Y - this.chatVScroll.Value, this.m_mouseOnItem.Bounds.Width, this.m_mouseOnItem.Bounds.Height));
                this.m_mouseOnItem = null;
            }
        }


        #region 处理项鼠标滑过操作
        /// <summary>
        /// 鼠标滑过
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // The point is first kept in client coordinates so it can be tested against the
            // scrollbar, which is painted without the scroll transform.
            this.m_ptMousePos = e.Location;
            // While a slider drag is in progress, only the slider moves. Hover and row hit-testing
            // are skipped.
            if (this.chatVScroll.IsMouseDown)
            {
                //拖动中的滑块
                this.chatVScroll.MoveSliderFromLocation(e.Y);
                return;
            }
            // Over a visible scrollbar, only the slider hover flag is updated and the method
            // returns. Leaving the scrollbar area clears its hover state before the rows are
            // checked.
            if (this.chatVScroll.ShouldBeDraw)
            {
                //滚动条在绘制中的时候才需要检测滚动条的滑动
                if (this.chatVScroll.Bounds.Contains(this.m_ptMousePos))
                {
                    if (this.chatVScroll.SliderBounds.Contains(this.m_ptMousePos))
                    {
                        //在滚动条内部
                        this.chatVScroll.IsMouseOnSlider = true;
                        return;
                    }
                    else
                    {
                        this.chatVScroll.IsMouseOnSlider = false;
                        return;
                    }
                }
                else
                {
                    this.chatVScroll.ClearAllMouseOn();
                }
            }

            // Shifts the point into content coordinates, and OnClick later tests against this
            // stored value. Example: with Value 100 and all rows 36 high, a pointer at client Y 20
            // becomes 120, which falls in the fourth row (108 to 144).
            this.m_ptMousePos.Y = this.m_ptMousePos.Y + this.chatVScroll.Value;
            // Moving inside the row that is already hovered returns early, so it causes no
            // repaint. In that case, and in the scrollbar cases above, base.OnMouseMove is not
            // called.
            for (int i = 0, j = this.items.Count; i < j; i++)
            {
                if (this.items[i].Bounds.Contains(this.m_ptMousePos))
                {
                    if (this.items[i].Equals(this.m_mouseOnItem))
                    {
                        return;
                    }
                    else
                    {
                        // The old hover row is repainted before the new one is recorded, so the
                        // two rows swap highlight in the same update.
                        this.ClearItemMouseOn();
                        this.m_mouseOnItem = this.items[i];
                        this.Invalidate(new Rectangle(this.m_mouseOnItem.Bounds.X, this.m_mouseOnItem.Bounds.Y - this.chatVScroll.Value, this.m_mouseOnItem.Bounds.Width, this.m_mouseOnItem.Bounds.Height));
                    }
                }
            }
            base.OnMouseMove(e);
        }
        /// <summary>
        /// 鼠标移出
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
        {
            // Clears the scrollbar's hover state and repaints the whole control.
            this.chatVScroll.MouseEnter = false;
            this.chatVScroll.ClearAllMouseOn();
            this.Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            this.chatVScroll.MouseEnter = true;
            this.Invalidate();
            base.OnMouseEnter(e);
        }
        #endregion

        /// <summary>
        /// The value is copied into every SelectItemEventArgs, so a handler shared by several of
        /// these controls can tell them apart.
        /// </summary>
        public string PanelName
        {
            set { this.name = value; }
            get { return this.name; }
        }


        /// <summary>
        /// 点击事件类型
        /// </summary>
        public enum ClickType
        {
            Refresh,  //刷新界面
            Select,  //选择某一项
            FirstUp,   //回到顶部
            SelectFirstTishi, ////选择某一项且有提示音
            ChangeItem,//是否勾选
            PopUp,//弹出键盘
            ExpetedItem,//展开下拉且列表还没有取到
            ExpetedMenu,//展开下拉且列表已有
            Item,//选中下拉列表中的一项
            Init,//取列表失败后点了刷新
            ItemTiShi,//还没选一级分类就展开二级分类
        };


        /// <summary>
        /// For Select, CountryName and AreaCode are the clicked row's values. For ChangeItem,
        /// CountryName is replaced by "1" or "0" to report the check state.
        /// </summary>
        public class SelectItemEventArgs
        {
            public string CountryName = "";
            public string AreaCode = "";
            public ClickType ClickType = ClickType.Select;
            public string panelname = "";
            public SelectItemEventArgs(string CountryName1, string AreaCode1, ClickType ClickType1,string name1)
            {
                this.CountryName = CountryName1;
                this.AreaCode = AreaCode1;
                this.ClickType = ClickType1;
                this.panelname = name1;
            }
        }


        /// <summary>
        /// OnClick always raises this event with a null sender. A handler identifies the source
        /// through the panelname field of the args.
        /// </summary>
        public event ClickEventHandler ClickItem;
        public delegate void ClickEventHandler(object sender, SelectItemEventArgs e);

        /// <summary>
        /// There is no location in the arguments. The method uses m_ptMousePos from the last move
        /// or wheel event, so bounds from the last paint must match what is on screen.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            // A click that ends a slider drag does nothing else.
            if (this.chatVScroll.IsMouseDown)
            {
                return;
            }
            if (this.chatVScroll.ShouldBeDraw)
            {
                // OnClick has no location of its own. It uses the point from the last OnMouseMove or wheel,
                // which stays in client coordinates over the scrollbar and is shifted to content
                // coordinates elsewhere.
                if (this.chatVScroll.Bounds.Contains(this.m_ptMousePos))
                {
                    // Clicking the scrollbar outside a drag moves the slider to that Y and does
                    // not reach any row.
                    this.chatVScroll.MoveSliderToLocation(this.m_ptMousePos.Y);
                    return;
                }
            }
            
            // With no ClickItem subscriber, clicks neither select a row nor toggle its check
            // image. Separator rows never raise anything.
            foreach (ChatListPhoneItem item in this.items)
            {
                if (item != null)
                {
                    if (item.Bounds.Contains(this.m_ptMousePos))
                    {
                        //点击的是地区，可触发事件
                        if (this.ClickItem != null)
                        {
                            if (item.ComType != ChatListPhoneItem.ComboxType.FenGexian)
                            {
                                // Without ShowFuHao, the first row that contains the point raises
                                // Select, the control repaints, and the method returns without
                                // calling base.OnClick.
                                if (!this.m_ShowFuHao)
                                {
                                    this.ClickItem(null, new SelectItemEventArgs(item.CountryName, item.AreaCode, ClickType.Select, this.name));
                                    this.Invalidate();
                                    return;
                                }
                                else
                                {
                                    // In ShowFuHao mode, a row with no HeadImg behaves like a
                                    // plain Select.
                                    if (item.HeadImg == null)
                                    {
                                        this.ClickItem(null, new SelectItemEventArgs(item.CountryName, item.AreaCode, ClickType.Select,this.name));
                                        this.Invalidate();
                                        return;     
                                    }
                                    //改变是否画勾的状态

                                    item.DrawImg = !item.DrawImg;

                                    this.Invalidate(new Rectangle(this.m_mouseOnItem.Bounds.X, this.m_mouseOnItem.Bounds.Y - this.chatVScroll.Value, this.m_mouseOnItem.Bounds.Width, this.m_mouseOnItem.Bounds.Height));

                                    // Example: an unchecked row becomes checked, so the handler
                                    // receives ClickType.ChangeItem, CountryName "1" and the row's
                                    // real AreaCode. This branch does not return, so base.OnClick
                                    // still runs.
                                    SelectItemEventArgs a = new SelectItemEventArgs(item.CountryName, item.AreaCode, ClickType.ChangeItem,this.name);
                                    a.CountryName = "0";
                                    if (item.DrawImg)
                                    {
                                        a.CountryName = "1";
                                    }
                                    this.ClickItem(null, a);
                                }
                            }
                        }
                    }
                }
            }
            base.OnClick(e);
        }


        /// <summary>
        /// OnPaint raises this event on every paint while the slider touches the bottom edge, not
        /// once, so handlers will see repeats, for example from hover repaints.
        /// </summary>
        public event ClickVScrollHandler ClickVScroll;
        public delegate void ClickVScrollHandler(object sender, ClickItemEventArgs e);

        /// <summary>
        /// 控件绘制
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                Graphics gr = e.Graphics;
                // The transform shifts the rows up by the scroll offset, so they are drawn and
                // stored in content coordinates.
                gr.TranslateTransform(0, -this.chatVScroll.Value);
                if (this.items != null && this.items.Count > 0)
                {
                    int itemHeight = 1;
                    if (this.items[0].ComType != ChatListPhoneItem.ComboxType.FenGexian)
                    {
                        itemHeight = this.ItemHeight;
                    }

                    // The row width leaves room for the scrollbar plus a 1-pixel gap. When
                    // m_ShowVscroll is false, the first row takes the full Width.
                    Rectangle rectItem = new Rectangle(0, 0, this.Width - this.chatVScroll.Bounds.Width - 1, this.ItemHeight);
                    if (!this.m_ShowVscroll)
                    {
                        rectItem = new Rectangle(0, 0, this.Width, this.ItemHeight);
                    }


                    for (int i = 0, j = this.items.Count; i < j; i++)
                    {
                        this.DrawListItem(gr, this.items[i], rectItem);
                        // Bounds are written only here, so hit tests in OnMouseMove and OnClick
                        // use the layout from the most recent paint.
                        this.items[i].Bounds = new Rectangle(rectItem.Location, rectItem.Size);

                        // Rows are packed with no gap. Each row's height is chosen from the type
                        // of the next row. Example: with ItemHeight 36, a row, a separator and a
                        // row occupy 0 to 36, 36 to 37 and 37 to 73.
                        rectItem.Y = rectItem.Bottom; //控件是紧凑，一个挨着一个放
                        if ((i + 1) < this.items.Count)
                        {
                            //判断下个是否是分割线
                            if (this.items[i + 1].ComType == ChatListPhoneItem.ComboxType.FenGexian)
                            {
                                itemHeight = 1;
                            }
                            else
                            {
                                itemHeight = this.ItemHeight;
                            }

                        }
                        rectItem.Height = itemHeight;
                        // Rows after the first are 1 pixel narrower than the first row when the
                        // scrollbar is hidden (Width - 1 against Width).
                        rectItem.Width = this.Width - this.chatVScroll.Bounds.Width - 1;
                        if (!this.m_ShowVscroll)
                        {
                            rectItem.Width = this.Width - 1;
                        }
                    }

                    // The scrollbar is drawn after the transform is reset, so it stays fixed in
                    // client coordinates while the rows scroll.
                    gr.ResetTransform();
                    //绘制滚动条
                    if (this.items != null && this.items.Count > 0)
                    {
                        // After the loop, rectItem is the empty slot below the last row, so
                        // subtracting its height gives the content height. Example: three 36-pixel
                        // rows leave rectItem at Y 108 with Bottom 144, and 144 - 36 = 108.
                        this.chatVScroll.VirtualHeight = rectItem.Bottom - this.ItemHeight;
                    }

                    // ShouldBeDraw decides whether the scrollbar appears. The result is stored in
                    // m_ShowVscroll and sets row widths on the next paint.
                    if (this.chatVScroll.ShouldBeDraw)
                    {
                        this.chatVScroll.ReDrawScroll(gr);
                        this.m_ShowVscroll = true;
                    }
                    else
                    {
                        this.m_ShowVscroll = false;
                    }

                    // This compares the slider's bottom edge with the owning control's height. An
                    // exact match means the list is scrolled to the end.
                    if (this.chatVScroll.SliderBounds.Y + this.chatVScroll.SliderBounds.Height == this.chatVScroll.Ctrl.Height)
                    {
                        //滚动到底部,触发加载更多的事件
                        if (this.ClickVScroll != null)
                        {
                            this.ClickVScroll(null, null);
                        }
                    }
                }
            }
            catch { }
            // Exceptions from the painting above are swallowed by the catch, and base.OnPaint
            // still runs.
            base.OnPaint(e);
        }

        /// <summary>
        /// Returns the text unchanged when its measured width fits in rect width minus both
        /// margins. Otherwise it estimates a starting length from the width of one wide glyph, then
        /// lengthens the prefix until it reaches the room left after "...", and appends "...".
        /// Example: width 200, LeftMargin 13, RightMargin 0 gives 187; if "..." measures 12 and the
        /// glyph 14, the search starts at Floor(175 / 14) = 12 characters.
        /// </summary>
        private string InterceptString(Graphics g, string content, Font font,Rectangle rect)
        {
            string restring = "";
            SizeF sizeone = g.MeasureString(content, font);
            int count = Convert.ToInt32(sizeone.Height * 1.0 / 2.0);
            float w = rect.Width - this.LeftMargin - this.RightMargin;
            if (sizeone.Width < w)
                return content;
            else
            {
                Size onesuzeHao = TextRenderer.MeasureText("好", font);
                float threedow = g.MeasureString("...", font).Width;
                w -=  threedow;
                int onethreecount = Convert.ToInt32(Math.Floor(w * 1.0 / onesuzeHao.Width));
                int onewidth = 0;
                for (int i = onethreecount; i <= content.Length; i++)
                {
                    string s1 = content.Substring(0, i);
                    onewidth = TextRenderer.MeasureText(s1, font).Width;
                    if (onewidth == w)
                    {
                        restring = s1 + "...";
                        return restring;
                    }
                    else if (onewidth > w)
                    {
                        s1 = content.Substring(0, i);
                        restring = s1 + "...";
                        return restring;
                    }
                }
                return restring;
            }
        }

        /// <summary>
        /// Fills the row background with the hover color when the row is the hovered one, then
        /// draws according to ComType. Rows of any other type get only the background fill.
        /// </summary>
        protected virtual void DrawListItem(Graphics g, ChatListPhoneItem item, Rectangle rectItem)
        {
            SolidBrush brushItem = new SolidBrush(this.itemColor);
            if (item.Equals(this.m_mouseOnItem))
            {
                brushItem.Color = this.itemMouseOnColor;
            }
            else
            {
                brushItem.Color = this.itemColor;
            }
            g.FillRectangle(brushItem, rectItem);

            // One rows are centered vertically and truncated by InterceptString. In ShowFuHao
            // mode, the check image is centered in a HeadImageSize box at the row's top-left after
            // LeftMargin.
            if (item.ComType == ChatListPhoneItem.ComboxType.One)
            {
                int hei = Convert.ToInt32(g.MeasureString(item.CountryName, this.ContentFont).Height);
                int y = rectItem.Y + (rectItem.Height - hei) / 2;
                //按画的宽度来取，多余的用三个点表示***
                string s1 = this.InterceptString(g, item.CountryName, this.ContentFont, rectItem);
                int x = this.LeftMargin;
                if (this.ShowFuHao)
                {
                    x = x + this.HeadImageSize.Width;
                    if (item.HeadImg != null && item.DrawImg)
                    {
                        Rectangle rr = new Rectangle(this.LeftMargin + (this.HeadImageSize.Width - item.HeadImg.Width) / 2, (this.HeadImageSize.Height - item.HeadImg.Height) / 2 + rectItem.Location.Y, item.HeadImg.Width, item.HeadImg.Height);
                        g.DrawImage(item.HeadImg, rr);
                    }
                }
                g.DrawString(s1, this.ContentFont, new SolidBrush(this.ContentColor), new Point(x, y));
            }else if (item.ComType == ChatListPhoneItem.ComboxType.Two)
            {
                int hei = Convert.ToInt32(g.MeasureString(item.CountryName, this.ContentFont).Height);
                int y = rectItem.Y + (rectItem.Height - hei) / 2;
                g.DrawString(item.CountryName, this.ContentFont, new SolidBrush(this.ContentColor), new Point(this.LeftMargin, y));

                int width = Convert.ToInt32(g.MeasureString(item.AreaCode, this.ContentFont).Width) + 1;
                width = rectItem.Width - 10 - this.RightMargin - width;
                g.DrawString(item.AreaCode, this.ContentFont, new SolidBrush(this.ContentColor), new Point(width, y));
            }
            else if (item.ComType == ChatListPhoneItem.ComboxType.MainTitle)
            {
                int hei = Convert.ToInt32(g.MeasureString(item.CountryName, this.ContentFont).Height);
                hei = rectItem.Y + (rectItem.Height - hei) / 2;

                int wid = Convert.ToInt32(g.MeasureString(item.CountryName, this.ContentFont).Width);
                wid = Convert.ToInt32((rectItem.Width - wid) / 2);

                g.DrawString(item.CountryName, this.ContentFont, new SolidBrush(this.ContentColor), new Point(wid, hei));
            }else if(item.ComType == ChatListPhoneItem.ComboxType.FenGexian)
            {
                Pen separatorPen = new Pen(new SolidBrush(this.FenGeXian), 1);
                g.DrawLine(separatorPen, new Point(13, rectItem.Y), new Point(rectItem.Width- 10 -3, rectItem.Y));
            }
        }

        /// <summary>
        /// Disposes the component container created in InitializeComponent, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
        }

        //变量名：含义
        /// <summary>
        /// 项的背景颜色
        /// </summary>
        private Color itemColor = Color.White;

        /// <summary>
        /// 鼠标进入时候的背景颜色
        /// </summary>
        private Color itemMouseOnColor = Color.FromArgb(Convert.ToInt32("F7", 16), Convert.ToInt32("F7", 16), Convert.ToInt32("F7", 16));

        /// <summary>
        /// 选中的某一项的颜色
        /// </summary>
        private Color itemSelectColor = Color.FromArgb(Convert.ToInt32("1E", 16), Convert.ToInt32("C9", 16), Convert.ToInt32("D5", 16));

        /// <summary>
        /// 分割线的颜色
        /// </summary>
        private Color FenGeXian = Color.FromArgb(Convert.ToInt32("EE", 16), Convert.ToInt32("EE", 16), Convert.ToInt32("EE", 16));

        /// <summary>
        /// The MouseEnter and MouseLeave handlers toggle this flag. OnMouseWheel scrolls only while
        /// it is true.
        /// </summary>
        private bool VScrollEnabled = true;

        /// <summary>
        /// Both the width of the check-image column added to the text indent and the box in which
        /// the image is centered.
        /// </summary>
        private Size HeadImageSize = new Size(38, 38);

        /// <summary>
        /// 最大的国家名
        /// </summary>
        private string maxCountryName = "巴基斯坦";
        /// <summary>
        /// 最大的区域码
        /// </summary>
        private string maxAreaCode = "+5523";
        /// <summary>
        /// 地区集合
        /// </summary>
        private ChatListPhoneItemCollection items;

        /// <summary>
        /// 鼠标经过的项
        /// </summary>
        private ChatListPhoneItem m_mouseOnItem = null;

        /// <summary>
        /// 滚动条
        /// </summary>
        private ChatListVScroll chatVScroll;

        /// <summary>
        /// 是否出现滚动条
        /// </summary>
        private bool m_ShowVscroll = false;

        //记录鼠标位置
        private Point m_ptMousePos = new Point();
        /// <summary>
        /// 没一项的高度
        /// </summary>
        private int ItemHeight = 36;

        /// <summary>
        /// The panel name copied into every SelectItemEventArgs.
        /// </summary>
        private string name = "";

        //=====================================
        /// <summary>
        /// 文本字体
        /// </summary>
        private Font ContentFont = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, Convert.ToByte(134));
        /// <summary>
        /// The brush color for all row text.
        /// </summary>
        private Color ContentColor = Color.Black;
        /// <summary>
        /// 左边距
        /// </summary>
        private int LeftMargin = 13;
        /// <summary>
        /// 右边距
        /// </summary>
        private int RightMargin;

        /// <summary>
        /// An array-backed list that sets OwnerChatListBox on the items it accepts. Every mutation
        /// except the indexer setter repaints the owner, and Add skips a duplicate without
        /// repainting.
        /// </summary>
        public class ChatListPhoneItemCollection : IList
        {
            private int count;
            private ChatListPhoneItem[] m_arrItem;
            private PhoneCombox owner;

            public int Count
            {
                get
                {
                    return this.count;
                }
            }

            public ChatListPhoneItemCollection(PhoneCombox owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The first allocation holds at least 4 slots. Growth takes the larger of the needed
            /// size and double the current length. Example: with 4 of 4 slots used, Add grows the
            /// array to 8, while AddRange of 10 grows it to 14.
            /// </summary>
            private void EnsureSpace(int elements)
            {
                if (this.m_arrItem == null)
                {
                    this.m_arrItem = new ChatListPhoneItem[Math.Max(elements, 4)];
                }
                else if ((this.count + elements) > this.m_arrItem.Length)
                {
                    ChatListPhoneItem[] newBuffer = new ChatListPhoneItem[Math.Max((this.count + elements), this.m_arrItem.Length * 2)];
                    this.m_arrItem.CopyTo(newBuffer, 0);
                    this.m_arrItem = newBuffer;
                }
            }

            /// <summary>
            /// Searches the whole backing array with Array.IndexOf, including the null slots past
            /// count, and matches by Equals.
            /// </summary>
            public int IndexOf(ChatListPhoneItem item)
            {
                if (this.m_arrItem == null)
                {
                    return -1;
                }
                return Array.IndexOf(this.m_arrItem, item);
            }

            /// <summary>
            /// An item already present (by Equals) is silently ignored. Space is still reserved
            /// before that check.
            /// </summary>
            public void Add(ChatListPhoneItem item)
            {
                if (item == null)
                {
                    throw new ArgumentNullException("Item cannot be null");
                }
                this.EnsureSpace(1);
                if (-1 == this.IndexOf(item))
                {
                    item.OwnerChatListBox = this.owner;
                    this.m_arrItem[this.count++] = item;
                    this.owner.Invalidate();
                }
            }

            /// <summary>
            /// A null entry throws partway through. Items before it stay added, and the finally
            /// block still repaints.
            /// </summary>
            public void AddRange(ChatListPhoneItem[] items)
            {
                if (items == null)
                {
                    throw new ArgumentNullException("Items cannot be null");
                }
                this.EnsureSpace(items.Length);
                try
                {
                    foreach (ChatListPhoneItem item in items)
                    {
                        if (item == null)
                        {
                            throw new ArgumentNullException("Item cannot be null");
                        }
                        if (-1 == this.IndexOf(item))
                        {
                            item.OwnerChatListBox = this.owner;
                            this.m_arrItem[this.count++] = item;
                        }
                    }
                }
                finally
                {
                    this.owner.Invalidate();
                }
            }

            /// <summary>
            /// Removing an item that is not in the list does nothing.
            /// </summary>
            public void Remove(ChatListPhoneItem item)
            {
                int idx = this.IndexOf(item);
                if (-1 != idx)
                {
                    this.RemoveAt(idx);
                }
            }

            /// <summary>
            /// Shifts later items left one slot and nulls the freed slot. The removed item keeps
            /// its OwnerChatListBox.
            /// </summary>
            public void RemoveAt(int index)
            {
                if ((index < 0) || (index >= this.count))
                {
                    throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                }
                this.count--;
                for (int i = index, n = this.count; i < n; i++)
                {
                    this.m_arrItem[i] = this.m_arrItem[i + 1];
                }
                this.m_arrItem[this.count] = null;
                this.owner.Invalidate();
            }

            /// <summary>
            /// Dropping the array means the next Add allocates a fresh one of 4 slots.
            /// </summary>
            public void Clear()
            {
                this.count = 0;
                this.m_arrItem = null;
                this.owner.Invalidate();
            }

            /// <summary>
            /// The index must be less than count, so Insert cannot append or add to an empty
            /// collection; use Add for those. Unlike Add, it does not check for duplicates.
            /// </summary>
            public void Insert(int index, ChatListPhoneItem item)
            {
                if ((index < 0) || (index >= this.count))
                {
                    throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                }
                if (item == null)
                {
                    throw new ArgumentNullException("Item cannot be null");
                }
                this.EnsureSpace(1);
                for (int i = this.count; i > index; i--)
                {
                    this.m_arrItem[i] = this.m_arrItem[i - 1];
                }
                item.OwnerChatListBox = this.owner;
                this.m_arrItem[index] = item;
                this.count++;
                this.owner.Invalidate();
            }

            public bool Contains(ChatListPhoneItem item)
            {
                return (this.IndexOf(item) != -1);
            }

            /// <summary>
            /// Copies only the count live items. Nothing is copied when the collection has never
            /// been filled or has been cleared.
            /// </summary>
            public void CopyTo(Array array, int index)
            {
                if (array == null)
                {
                    throw new ArgumentNullException("array cannot be null");
                }
                if (this.m_arrItem != null) Array.Copy(this.m_arrItem, 0, array, index, this.count);
            }

            /// <summary>
            /// The setter neither sets OwnerChatListBox nor repaints the owner.
            /// </summary>
            public ChatListPhoneItem this[int index]
            {
                get
                {
                    if ((index < 0) || (index >= this.count))
                    {
                        throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                    }
                    return this.m_arrItem[index];
                }
                set
                {
                    if ((index < 0) || (index >= this.count))
                    {
                        throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                    }
                    this.m_arrItem[index] = value;
                }
            }

            /// <summary>
            /// Returns the position found by IndexOf after Add, so a duplicate reports the index of
            /// the copy already stored.
            /// </summary>
            int System.Collections.IList.Add(object value)
            {
                if (!(value is ChatListPhoneItem))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                this.Add((ChatListPhoneItem)value);
                return this.IndexOf((ChatListPhoneItem)value);
            }

            void System.Collections.IList.Clear()
            {
                this.Clear();
            }

            bool System.Collections.IList.Contains(object value)
            {
                if (!(value is ChatListPhoneItem))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                return this.Contains((ChatListPhoneItem)value);
            }

            int System.Collections.IList.IndexOf(object value)
            {
                if (!(value is ChatListPhoneItem))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                return this.IndexOf((ChatListPhoneItem)value);
            }

            void System.Collections.IList.Insert(int index, object value)
            {
                if (!(value is ChatListPhoneItem))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                this.Insert(index, (ChatListPhoneItem)value);
            }

            bool System.Collections.IList.IsFixedSize
            {
                get
                {
                    return false;
                }
            }

            bool System.Collections.IList.IsReadOnly
            {
                get
                {
                    return false;
                }
            }

            void System.Collections.IList.Remove(object value)
            {
                if (!(value is ChatListPhoneItem))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                this.Remove((ChatListPhoneItem)value);
            }

            void System.Collections.IList.RemoveAt(int index)
            {
                this.RemoveAt(index);
            }

            object System.Collections.IList.this[int index]
            {
                get
                {
                    return this[index];
                }
                set
                {
                    if (!(value is ChatListPhoneItem))
                    {
                        throw new ArgumentException("Value cannot convert to ListItem");
                    }
                    this[index] = (ChatListPhoneItem)value;
                }
            }

            void System.Collections.ICollection.CopyTo(Array array, int index)
            {
                this.CopyTo(array, index);
            }

            int System.Collections.ICollection.Count
            {
                get
                {
                    return this.count;
                }
            }

            bool System.Collections.ICollection.IsSynchronized
            {
                get
                {
                    return true;
                }
            }

            object System.Collections.ICollection.SyncRoot
            {
                get
                {
                    return this;
                }
            }

            /// <summary>
            /// Yields only the first count slots. There is no version check, so changing the
            /// collection during a foreach is not detected.
            /// </summary>
            IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                for (int i = 0; i < this.count; i++)
                    yield return this.m_arrItem[i];
            }

        }
    }
}
