/*
 * Draws a scrollable grid of quick-entry items, each a picture with up to two caption lines, and
 * raises ClickSend when an item's picture is clicked. On every paint, OnPaint splits the width
 * into columns and has each QuickEntryItem wrap its title. DrawListItem then stores the item's
 * ImageRect and Bounds in scrolled-content coordinates, which the mouse handlers hit-test after
 * adding chatVScroll.Value to the pointer's Y. The handlers share a hovered-item field and a
 * pressed-item field, which DrawListItem reads to pick a brighter or darker picture and a caption
 * colour. Items cannot be hit before their first paint, because their rectangles start empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using _CustomChatPanel;
using ChatPanelImageOperation1 = _CUSTOM_CONTROLS.ImageOperation1;


namespace _ChatPanel
{
    /// <summary>
    /// 主界面底部的常用菜单面板
    /// </summary>
    public class QuickEntryControl : Control
    {
        /// <summary>
        /// Carries the clicked item's click type, URL, module id, classification and title to
        /// ClickSend handlers; the only constructor overwrites every field initializer, so those
        /// defaults never reach a handler.
        /// </summary>
        public class QuickEntryClickArgs : System.EventArgs
        {
            public string moduleur;
            public string mouduleid;
            public _ChatPanel.QuickEntryControl.ModuleClickType clicktype = _ChatPanel.QuickEntryControl.ModuleClickType.OpenUrl;
            public int classfiy = 1;
            public string modulename = "";
            public QuickEntryClickArgs(_ChatPanel.QuickEntryControl.ModuleClickType clicktype1, string moduleur1, string mouduleid1, int classfiy1, string modulename1)
            {
                this.clicktype = clicktype1;
                this.moduleur = moduleur1;
                this.mouduleid = mouduleid1;
                this.classfiy = classfiy1;
                this.modulename = modulename1;
            }
        }

        /// <summary>
        /// Signature of the ClickSend event.
        /// </summary>
        public delegate void ClickVScrollHandler(object sender, QuickEntryClickArgs e);

        /// <summary>
        /// Integer values are SHowNewForm 0, OpenUrl 1, OpenExe 2 and Default 3; QuickEntryItem's
        /// seven-argument constructor maps its type code onto the first three.
        /// </summary>
        public enum ModuleClickType
        {
            SHowNewForm,
            OpenUrl,
            OpenExe,
            Default,
            /// <summary>
            /// Broswer aliases OpenUrl (1), so the member after it continues from 1 and takes 2,
            /// the same value as OpenExe.
            /// </summary>
            Broswer = OpenUrl,
            微软桌面
        }


        /// <summary>
        /// Raised from OnMouseUp only when the release lands on the picture of the item that
        /// OnMouseDown marked as pressed.
        /// </summary>
        public event ClickVScrollHandler ClickSend;


        #region 构造函数


        /// <summary>
        /// Layout numbers are set before anything else because OnPaint and DrawListItem read them
        /// on every paint; ResizeRedraw matters because the column count is recomputed only inside
        /// OnPaint.
        /// </summary>
        public QuickEntryControl()
        {
            topmargin = 18;
            TextTopMargin = 10;
            TextHeight = 16;
            MinWidth = 128;
            ListHeight = 112;
            contentfont = new Font("微软雅黑", 13, GraphicsUnit.Pixel);
            // Each channel is parsed from a hex string, so both caption colours are equal-channel
            // greys; _ColorFont2 is used for hovered captions and _ColorFont3 for pressed ones.
            _ColorFont2 = Color.FromArgb(Convert.ToInt32("55", 16), Convert.ToInt32("55", 16), Convert.ToInt32("55", 16));
            _ColorFont3 = Color.FromArgb(Convert.ToInt32("77", 16), Convert.ToInt32("77", 16), Convert.ToInt32("77", 16));
            m_ImageSize = new System.Drawing.Size(52, 52);
            maxwidth = 100;

            InitializeComponent();
            m_Items = new ChatListItemCollection(this);
            chatVScroll = new ChatListVScroll(this);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        #endregion

        #region 公共方法、属性

        /// <summary>
        /// DefaultValue only tells the designer which value counts as the default; the real
        /// starting colour is whatever chatVScroll holds, because the property just forwards to it.
        /// </summary>
        [DefaultValue(typeof(Color), "Gray"), Category("ControlColor"), Description("滚动条滑块默认情况下的颜色")]
        public Color ScrollSliderDefaultColor
        {
            get
            {
                return this.chatVScroll.SliderDefaultColor;
            }
            set
            {
                this.chatVScroll.SliderDefaultColor = value;
            }
        }

        [DefaultValue(typeof(Color), "DarkGray"), Category("ControlColor"), Description("滚动条滑块被点击或者鼠标移动到上面时候的颜色")]
        public Color ScrollSliderDownColor
        {
            get
            {
                return this.chatVScroll.SliderDownColor;
            }
            set
            {
                this.chatVScroll.SliderDownColor = value;
            }
        }

        [DefaultValue(typeof(Color), "DarkGray"), Category("ControlColor"), Description("滚动条滑块进入时候的颜色")]
        public Color ScrollSliderInColor
        {
            get
            {
                return this.chatVScroll.SlideInColor;
            }
            set
            {
                this.chatVScroll.SlideInColor = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChatListItemCollection Items
        {
            get
            {
                // The constructor already creates the collection, so this branch only matters if
                // m_Items has been cleared to null since.
                if (m_Items == null)
                {
                    m_Items = new ChatListItemCollection(this);
                }
                return m_Items;
            }
        }

        /// <summary>
        /// Replaces HeadImage only on items whose ModuleId is a key in the dictionary, leaves the
        /// rest untouched, and repaints once at the end. An item with a null ModuleId makes
        /// ContainsKey throw.
        /// </summary>
        public void UpdateHeadImage(Dictionary<string, Image> ListHeadImage)
        {
            for (int i = 0; i < m_Items.Count; i++)
            {
                if (ListHeadImage.ContainsKey(this.m_Items[i].ModuleId))
                {
                    m_Items[i].HeadImage = ListHeadImage[m_Items[i].ModuleId];
                }
            }
            Invalidate();
        }

        /// <summary>
        /// Splits the control width into as many MinWidth columns as fit and spreads the leftover
        /// pixels over them. Example: width 400 with MinWidth 128 gives 3 columns and 16 spare
        /// pixels; 16 % 3 = 1 and 16 / 3 = 5, so the widths are 134, 133 and 133, which sum to 400.
        /// </summary>
        private void CalutePerColummWidth()
        {
            // A control narrower than MinWidth gives zero columns; the modulo below then divides
            // by zero, and OnPaint's empty catch leaves every item undrawn.
            m_onelinecout = this.Width / MinWidth;
            ColumnWidth = new int[m_onelinecout];

            int leftWidth = this.Width - m_onelinecout * MinWidth;
            int div1 = leftWidth % m_onelinecout;
            int div2 = leftWidth / m_onelinecout;
            // The first leftover % columns entries each take one extra pixel, so the widths always
            // add up to the full control width.
            for (int i = 0; i < div1; i++)
            {
                ColumnWidth[i] = MinWidth + div2 + 1;
            }
            for (int i = div1; i < m_onelinecout; i++)
            {
                ColumnWidth[i] = MinWidth + div2;
            }
        }

        #endregion

        #region 保护方法

        //
        // 摘要:
        //     引发 System.Windows.Forms.Control.Paint 事件。
        //
        // 参数:
        //   e:
        //     一个 System.Windows.Forms.PaintEventArgs，其中包含事件数据。
        protected override void OnPaint(PaintEventArgs e)
        {
            // Any exception during layout or drawing is swallowed, so items after the failing one
            // are not drawn; base.OnPaint still runs afterwards and raises Paint.
            try
            {
                Graphics g = e.Graphics;
                // Items are laid out in content coordinates and shifted up by the scroll offset,
                // so an item at content Y 224 with Value 100 appears at client Y 124.
                g.TranslateTransform(0, -this.chatVScroll.Value);
                if (this.m_Items != null && this.m_Items.Count > 0)
                {
                    // Columns are recomputed on every paint, so a resize changes the grid without
                    // any separate layout call.
                    CalutePerColummWidth();
                    Rectangle rectBounds = new Rectangle(0, 0, 0, 0);
                    for (int i = 0, count = m_Items.Count; i < count; i++)
                    {
                        if (i == 0)
                        {
                            rectBounds = new Rectangle(0, 0, ColumnWidth[0], ListHeight);
                        }
                        // Titles are re-wrapped on each paint so that ShowContent always exists
                        // before DrawListItem indexes it.
                        m_Items[i].Interstring(g, contentfont, maxwidth);
                        DrawListItem(g, this.m_Items[i], rectBounds);
                        // After the last column of a row, the next cell starts at X 0 one
                        // ListHeight lower, with column 0's width.
                        if ((i + 1) % m_onelinecout == 0)
                        {
                            rectBounds = new Rectangle(0, rectBounds.Location.Y + rectBounds.Height, ColumnWidth[0], ListHeight);
                            continue;
                        }
                        // Otherwise the next cell's X advances by the current cell's width and
                        // takes that width too. With widths 134, 133, 133, the second cell is at X
                        // 134 with width 134 and the third at X 268 with width 133.
                        int colnum = i % m_onelinecout;
                        rectBounds = new Rectangle(rectBounds.Location.X + ColumnWidth[colnum], rectBounds.Location.Y, ColumnWidth[colnum], ListHeight);
                    }
                    // The transform is reset before the scroll bar is drawn, so the bar stays
                    // fixed in client coordinates, the same space OnMouseDown tests SliderBounds
                    // in.
                    g.ResetTransform();
                    if (this.m_Items != null && this.m_Items.Count > 0)
                    {
                        // rectBounds now holds the cell after the last item. With 3 columns,
                        // ListHeight 112 and either 3 or 4 items, that cell sits in row 1, so
                        // VirtualHeight becomes 224.
                        this.chatVScroll.VirtualHeight = rectBounds.Bottom;
                    }
                    if (this.chatVScroll.ShouldBeDraw)
                    {
                        this.chatVScroll.ReDrawScroll(g);
                    }
                }
            }
            catch
            {
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// The old hover cell is invalidated before the field is cleared, so it repaints in its
        /// plain state; subtracting Value turns its content-space Bounds into client coordinates.
        /// </summary>
        private void ClearItemMouseOn()
        {
            if (this.m_mouseOnItem != null)
            {
                this.Invalidate(new Rectangle(this.m_mouseOnItem.Bounds.X, this.m_mouseOnItem.Bounds.Y - chatVScroll.Value, m_mouseOnItem.Bounds.Width, m_mouseOnItem.Bounds.Height));
                this.m_mouseOnItem = null;
            }
        }

        private void ClearItemMouseDown()
        {
            if (this.m_mouseDowntem != null)
            {
                this.Invalidate(new Rectangle(this.m_mouseDowntem.Bounds.X, this.m_mouseDowntem.Bounds.Y - chatVScroll.Value, m_mouseDowntem.Bounds.Width, m_mouseDowntem.Bounds.Height));
                this.m_mouseDowntem = null;
            }
        }

        /// <summary>
        /// Adds valBrightness to R, G and B of every pixel in place, clamping each to 0–255 and
        /// keeping alpha. With +20, R 250 becomes 255; with -20, R 10 becomes 0.
        /// </summary>
        private void BrightnessP(Bitmap bitmap, int valBrightness)
        {
            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    Color originalColor = bitmap.GetPixel(x, y);
                    int r = originalColor.R + valBrightness > 255 ? 255 : originalColor.R + valBrightness;
                    r = r < 0 ? 0 : r;
                    r = r > 255 ? 255 : r;
                    int b = originalColor.B + valBrightness > 255 ? 255 : originalColor.B + valBrightness;
                    b = b < 0 ? 0 : b;
                    b = b > 255 ? 255 : b;
                    int g = originalColor.G + valBrightness > 255 ? 255 : originalColor.G + valBrightness;
                    g = g < 0 ? 0 : g;
                    g = g > 255 ? 255 : g;
                    Color newColor = Color.FromArgb(originalColor.A, r, g, b);
                    bitmap.SetPixel(x, y, newColor);
                }
            }
        }

        /// <summary>
        /// Rounds the four corners one after another, with 1 as the size argument and col11 as the
        /// colour. The chain starts from a clone, so img itself is passed to none of the rounding
        /// calls, and each step's input is disposed once its rounded copy is made. A null img gives null.
        /// </summary>
        private System.Drawing.Image HandleImage(System.Drawing.Image img, Color col11)
        {
            if (img != null)
            {
                return ChatPanelImageOperation1.CreateRoundedCorners((Image)img.Clone(), 1, col11);
            }
            return null;
        }
        /// <summary>
        /// Returns a new Bitmap owned by the caller; the rounded intermediate from HandleImage is
        /// disposed by the using block. A null head gives a null image, and the Bitmap constructor
        /// then throws.
        /// </summary>
        private Bitmap HeadBitmap(System.Drawing.Image head)
        {
            using (System.Drawing.Image img = HandleImage(head, Color.White))
            {
                return new Bitmap(img);
            }
        }
        /// <summary>
        /// Draws one cell and records where it was drawn: ImageRect for hit tests and Bounds for
        /// invalidation, both in content coordinates. The pressed state is checked before hover, so
        /// an item that is both shows as pressed.
        /// </summary>
        protected virtual void DrawListItem(Graphics g, QuickEntryItem item, Rectangle rectItem)
        {
            //绘图区域
            item.ImageRect = new Rectangle(rectItem.Location.X + (rectItem.Width - m_ImageSize.Width) / 2, rectItem.Location.Y + this.topmargin, m_ImageSize.Width, m_ImageSize.Height);
            Bitmap btp = null;
            Color col = Color.Black;
            //如果被点击
            if (item.Equals(this.m_mouseDowntem))
            {
                // A pressed item gets a darker caption colour and a picture darkened by 20 per
                // channel; a hovered one gets _ColorFont2 and a picture brightened by 20.
                col = _ColorFont3;
                if (item.IsdDefault)
                {
                    // The shared default pictures are copied before drawing, so the Dispose below
                    // frees only the copy and never the public DefaultImageState fields.
                    btp = new Bitmap(DefaultImageState3);
                }
                else
                {
                    btp = HeadBitmap(item.HeadImage);
                    int v = -20;
                    BrightnessP(btp, v);
                }
            }
            else if (item.Equals(this.m_mouseOnItem))
            {
                #region 如果鼠标移动到该项上面
                col = _ColorFont2;
                if (item.IsdDefault)
                {
                    btp = new Bitmap(DefaultImageState2);
                }
                else
                {
                    btp = HeadBitmap(item.HeadImage);
                    int lightLevel = 20;
                    BrightnessP(btp, lightLevel);
                }
                #endregion
            }
            else
            {
                #region 默认情况下面图片绘制
                if (item.IsdDefault)
                {
                    btp = new Bitmap(DefaultImageState1);
                }
                else
                {
                    btp = HeadBitmap(item.HeadImage);
                }
                #endregion
            }
            // btp stays null only when a default item's DefaultImageState is null, and then only
            // the caption is drawn.
            if (btp != null)
            {
                g.DrawImage(btp, item.ImageRect);
                btp.Dispose();
            }
            for (int i = 0; i < 2; i++)
            {
                if (!string.IsNullOrEmpty(item.ShowContent[i]))
                {
                    SizeF sizef = g.MeasureString(item.ShowContent[i], contentfont);
                    float x1 = (rectItem.Width - sizef.Width) / 2.0f;//计算文本宽度
                    // Centres the measured text vertically inside one TextHeight band.
                    float y1 = (TextHeight - sizef.Height) / 2.0f;//计算文本高度
                    SolidBrush solidBrush = new SolidBrush(Color.Black);
                    solidBrush.Color = col;
                    PointF pointF1 = new PointF(rectItem.Location.X + x1, rectItem.Location.Y + y1 + i * TextHeight + this.topmargin + m_ImageSize.Height + TextTopMargin);
                    g.DrawString(item.ShowContent[i], contentfont, solidBrush, pointF1);
                    solidBrush.Dispose();
                }
            }
            // Bounds is written last; the mouse handlers use it to invalidate just this cell.
            item.Bounds = rectItem;
        }

        /// <summary>
        /// Returning early on a slider drag, on the scroll bar or on an item skips
        /// base.OnMouseMove, so MouseMove subscribers only see moves over empty areas.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            try
            {
                this.m_ptMousePos = e.Location;
                // While the slider is being dragged, motion scrolls the content and item hover is
                // not tracked.
                if (this.chatVScroll.IsMouseDown)
                {
                    this.chatVScroll.MoveSliderFromLocation(e.Y);
                    return;
                }
                #region 根据chatvscroll.bounds.Contains(this.m_ptMousePos)判断滚动条是否处于重绘
                if (this.chatVScroll.ShouldBeDraw)
                {
                    // Entering the scroll bar drops both item hover and item press, so a press
                    // cannot survive a trip over the bar.
                    if (chatVScroll.Bounds.Contains(this.m_ptMousePos))
                    {
                        ClearItemMouseOn();
                        this.ClearItemMouseDown();
                        if (this.chatVScroll.SliderBounds.Contains(this.m_ptMousePos))
                        {
                            this.chatVScroll.IsMouseOnSlider = true;
                        }
                        return;
                    }
                    chatVScroll.ClearAllMouseOn();
                }
                #endregion
                // m_ptMousePos is kept in unscrolled coordinates, the same space OnMouseUp
                // hit-tests in.
                this.m_ptMousePos.Y += this.chatVScroll.Value;
                // Only the picture rectangle counts as a hit, not the whole cell.
                for (int i = 0, count = this.m_Items.Count; i < count; i++)
                {
                    if (m_Items[i].ImageRect.Contains(this.m_ptMousePos))
                    {
                        // Staying on the same item repaints nothing, which keeps the pressed state
                        // intact while the pointer moves inside the picture.
                        if (this.m_Items[i].Equals(this.m_mouseOnItem))
                        {
                            this.Cursor = Cursors.Hand;
                            return;
                        }
                        this.Cursor = Cursors.Hand;
                        // Moving onto another item clears the press as well as the old hover, so
                        // dragging off a pressed item cancels its click.
                        ClearItemMouseOn();
                        this.ClearItemMouseDown();
                        this.m_mouseOnItem = this.m_Items[i];
                        this.Invalidate(new Rectangle(m_Items[i].Bounds.X, this.m_Items[i].Bounds.Y - chatVScroll.Value, m_Items[i].Bounds.Width, m_Items[i].Bounds.Height));
                        return;
                    }
                }
                // Leaving all pictures also clears the press, for the same reason.
                this.ClearItemMouseOn();
                this.ClearItemMouseDown();
                Cursor = Cursors.Arrow;
            }
            catch
            {
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Only the left button is handled; a press on the slider starts a drag, and a press on a
        /// picture marks that item pressed and repaints its cell. Both cases return before
        /// base.OnMouseDown.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Focus is taken first so that mouse-wheel messages reach this control
                    // afterwards.
                    base.Focus();
                    // The slider is tested with the raw client point, because the scroll bar is
                    // drawn without the scroll offset.
                    if (chatVScroll.SliderBounds.Contains(e.Location))
                    {
                        this.chatVScroll.IsMouseDown = true;
                        // MouseDownY is stored as the start point for the drag handled in
                        // OnMouseMove.
                        this.chatVScroll.MouseDownY = e.Y;
                        this.chatVScroll.IsMouseOnSlider = true;
                        Invalidate();
                        return;
                    }

                    System.Drawing.Point pt = e.Location;
                    // Items are tested in content coordinates, so the scroll offset is added to
                    // the pointer Y.
                    pt.Y += chatVScroll.Value;
                    foreach (QuickEntryItem item in this.m_Items)
                    {
                        if (item != null)
                        {
                            if (item.ImageRect.Contains(pt))
                            {
                                this.ClearItemMouseDown();
                                this.m_mouseDowntem = item;
                                this.Invalidate(new Rectangle(item.Bounds.X, item.Bounds.Y - chatVScroll.Value, item.Bounds.Width, item.Bounds.Height));
                                return;
                            }
                        }
                    }
                }
                Focus();
            }
            catch
            {
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Ends any slider drag and completes a click only when the release lands on the picture of
        /// the pressed item. A release elsewhere leaves the pressed item set until OnMouseMove
        /// clears it.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    this.chatVScroll.IsMouseDown = false;
                }
                // A release over the slider never produces an item click.
                if (this.chatVScroll.SliderBounds.Contains(e.Location))
                {
                    return;
                }
                foreach (QuickEntryItem item in this.m_Items)
                {
                    if (item != null)
                    {
                        if (item.ImageRect.Contains(new System.Drawing.Point(e.X, e.Y + chatVScroll.Value)))
                        {
                            // No handler is called when ClickSend has no subscribers, but the
                            // press is still cleared below.
                            if ((item.Equals(this.m_mouseDowntem)) && (ClickSend != null))
                            {
                                QuickEntryClickArgs arg = new QuickEntryClickArgs(item.ClickType, item.MenuUrl, item.ModuleId, item.Classfiy, item.Title);
                                this.ClickSend(this, arg);
                            }
                            this.ClearItemMouseDown();
                        }
                    }
                }
            }
            catch
            {
            }
            base.OnMouseUp(e);
        }
        /// <summary>
        /// 鼠标滚动
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Only the sign of Delta is used. Each notch scrolls one twentieth of VirtualHeight,
            // but at least 50 pixels: 2240 gives 112, and 560 gives 28, which is raised to 50.
            if (e.Delta > 0)//向上
            {
                int slidelength = chatVScroll.VirtualHeight / 20;
                if (slidelength<50)
                {
                    slidelength = 50;
                }
                chatVScroll.Value -= slidelength;
            }

            if (e.Delta < 0)//向下
            {
                int slidelength = chatVScroll.VirtualHeight / 20;
                if (slidelength < 50)
                {
                    slidelength = 50;
                }
                chatVScroll.Value += slidelength;
            }
            Invalidate();
            base.OnMouseWheel(e);
        }
        /// <summary>
        /// Releases the components container created in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #endregion


        #region 私有成员变量
        /// <summary>
        /// Gap in pixels between the cell top and the picture.
        /// </summary>
        private int topmargin;
        /// <summary>
        /// Gap in pixels between the picture and the first caption line.
        /// </summary>
        private int TextTopMargin;
        int TextHeight;//每一行的文本区域高度
        /// <summary>
        /// Minimum column width; Width / MinWidth sets the column count.
        /// </summary>
        int MinWidth;//最少宽度
        /// <summary>
        /// Height of every row of cells, in pixels.
        /// </summary>
        int ListHeight;//高度
        Font contentfont;
        Color _ColorFont2;
        Color _ColorFont3;

        System.Drawing.Size m_ImageSize;


        ChatListVScroll chatVScroll;

        /// <summary>
        /// Columns per row, recomputed on each paint.
        /// </summary>
        int m_onelinecout;
        /// <summary>
        /// Pixel width Interstring wraps captions to; at 100 it stays below MinWidth's 128.
        /// </summary>
        int maxwidth;
        /// <summary>
        /// Per-column widths filled by CalutePerColummWidth; their sum equals the control width.
        /// </summary>
        int[] ColumnWidth;



        /// <summary>
        /// Written by the mouse handlers and read by DrawListItem to choose each cell's look.
        /// </summary>
        QuickEntryItem m_mouseOnItem;//鼠标在图片上方的图片
        QuickEntryItem m_mouseDowntem;//鼠标点击box
        /// <summary>
        /// Picture drawn for items with IsdDefault set when they are neither hovered nor pressed.
        /// </summary>
        public Image DefaultImageState1;
        /// <summary>
        /// 鼠标悬停状态
        /// </summary>
        public Image DefaultImageState2;
        /// <summary>
        /// 被激活的图片
        /// </summary>
        public Image DefaultImageState3;
        /// <summary>
        /// Last pointer position, converted to content coordinates before item hit tests.
        /// </summary>
        System.Drawing.Point m_ptMousePos;
        private ChatListItemCollection m_Items;

        #endregion

        private System.ComponentModel.IContainer components = null;
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }

    /// <summary>
    /// One entry of the grid: its title, picture and click data, plus layout results (ImageRect,
    /// Bounds, ShowContent) that QuickEntryControl writes during painting.
    /// </summary>
    public class QuickEntryItem
    {
        /// <summary>
        /// Leaves ModuleId and MenuUrl null and ClickType at its default value 0, SHowNewForm. A
        /// null ModuleId makes UpdateHeadImage throw.
        /// </summary>
        public QuickEntryItem(Image img, string title , bool defaultimage1)
        {
            this.m_HeadImage = img;
            this.m_Title = title;
            this.m_Isdefault = defaultimage1;
        }

        public QuickEntryItem(Image img, string title, bool defaultimage1, string id, string url, int type1, int classfiy1)
        {
            this.m_HeadImage = img;
            this.m_Title = title;
            this.m_Isdefault = defaultimage1;
            this.m_ModuleId = id;
            this.m_MenuUrl = url;
            this.m_classfiy = classfiy1;
            // Type code 0 maps to SHowNewForm and 2 to OpenExe; every other code, including 1 and
            // 3, maps to OpenUrl.
            if (type1 == 0)
            {
                this.m_ClickType = QuickEntryControl.ModuleClickType.SHowNewForm;
            }
            else if (type1 == 2)
            {
                this.m_ClickType = QuickEntryControl.ModuleClickType.OpenExe;
            }
            else
            {
                this.m_ClickType = QuickEntryControl.ModuleClickType.OpenUrl;
            }
        }

        public string ModuleId
        {
            get
            {
                return m_ModuleId;
            }
            set
            {
                m_ModuleId = value;
            }
        }

        public QuickEntryControl.ModuleClickType ClickType
        {
            get
            {
                return m_ClickType;
            }
            set
            {
                m_ClickType = value;
            }
        }

        public string MenuUrl
        {
            get
            {
                return m_MenuUrl;
            }
            set
            {
                m_MenuUrl = value;
            }
        }

        public string Title
        {
            get
            {
                return this.m_Title;
            }
            set
            {
                this.m_Title = value;
            }
        }

        public bool IsdDefault
        {
            get
            {
                return this.m_Isdefault;
            }
            set
            {
                this.m_Isdefault = value;
            }
        }

        public int Classfiy
        {
            get
            {
                return m_classfiy;
            }
            set
            {
                m_classfiy = value;
            }
        }

        /// <summary>
        /// Empty until the item is first drawn, so no pointer position can hit it before that.
        /// </summary>
        [Browsable(false)]
        public Rectangle ImageRect
        {
            get
            {
                return this.imageRect;
            }
            set
            {
                this.imageRect = value;
            }
        }

        [Browsable(false)]
        public Rectangle Bounds
        {
            get
            {
                return this.bounds;
            }
            set
            {
                this.bounds = value;
            }
        }

        [Browsable(false)]
        public QuickEntryControl OwnerChatListBox
        {
            get
            {
                return this.ownerChatListBox;
            }
            // Settable only from within the same assembly.
            internal set
            {
                this.ownerChatListBox = value;
            }
        }

        /// <summary>
        /// Two caption lines rebuilt by Interstring on each paint; null before the first call.
        /// </summary>
        public string[] ShowContent
        {
            get
            {
                return m_ShowContent;
            }
            set
            {
                m_ShowContent = value;
            }
        }

        /// <summary>
        /// Wraps the title into at most two lines no wider than maxwidth, adding "..." when the
        /// second line is cut. If anything throws, the catch leaves ShowContent partly filled.
        /// </summary>
        public void Interstring(System.Drawing.Graphics g, System.Drawing.Font font, int maxwidth)
        {
            try
            {
                float m_width = g.MeasureString(this.m_Title, font).Width;
                m_ShowContent = new string[2];
                if (m_width > maxwidth)
                {
                    //进行切割，显示成两行,并且添加后续符号
                    for (int i = 1; i <= m_Title.Length; i++)
                    {
                        string prefix = this.m_Title.Substring(0, i);
                        if (g.MeasureString(prefix, font).Width > maxwidth)
                        {
                            m_ShowContent[0] = this.m_Title.Substring(0, i - 1);
                            break;
                        }
                    }
                    //剩余的文本
                    string restText = this.m_Title.Substring(this.m_ShowContent[0].Length, this.m_Title.Length - this.m_ShowContent[0].Length);
                    // The remainder is used whole when it fits; otherwise it is cut to the longest
                    // prefix that still fits with "..." appended.
                    if (g.MeasureString(restText, font).Width > maxwidth)
                    {
                        string ellipsis = "...";
                        for (int j = 1; j < restText.Length; j++)
                        {
                            string candidate = restText.Substring(0, j) + ellipsis;
                            if (g.MeasureString(candidate, font).Width > maxwidth)
                            {
                                m_ShowContent[1] = restText.Substring(0, j - 1) + ellipsis;
                                break;
                            }
                        }
                    }
                    else
                    {
                        m_ShowContent[1] = restText;
                    }
                }
                else
                {
                    m_ShowContent[0] = m_Title;
                    m_ShowContent[1] = "";
                }
            }
            catch
            {

            }
        }

        public Image HeadImage
        {
            get
            {
                return this.m_HeadImage;
            }
            set
            {
                m_HeadImage = value;
            }
        }


        private Rectangle imageRect;
        private Rectangle bounds;

        private QuickEntryControl ownerChatListBox;
        private string m_ModuleId;
        private QuickEntryControl.ModuleClickType   m_ClickType;
        private string m_MenuUrl;
        private string[] m_ShowContent;
        private Image m_HeadImage;
        private string m_Title;
        private bool m_Isdefault;
        /// <summary>
        /// Defaults to 1 when the three-argument constructor is used.
        /// </summary>
        private int m_classfiy = 1;
    }
}
