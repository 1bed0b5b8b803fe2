/*
 * Draws a scrollable vertical list of settings rows (ChatSetItem) and turns pointer movement and
 * clicks on those rows into icon changes and ClickImage events. OnPaint lays the rows out top to
 * bottom in content coordinates, shifted up by the scroll bar's Value. While drawing, it writes
 * each row's Bounds and ImageClickRect, and OnMouseMove and OnClick later hit-test against these
 * rectangles, so rows react only after they have been painted at least once. Row kinds behave
 * differently: Check rows toggle between off and on image states, Close rows swap a hover image,
 * and drop-down rows get a hover or selected background. The nested collection owns the rows and
 * repaints the control on every structural change.
 */
namespace _ChatPanel.ChatSet
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using _CustomChatPanel;


    /// <summary>
    /// Owner-drawn control with no child controls; every row, icon and the scroll bar is painted in
    /// OnPaint and hit-tested by hand.
    /// </summary>
    public class ChatSet : System.Windows.Forms.Control
    {
        #region 成员变量

        /// <summary>
        /// Close-row icons: OnMouseMove assigns CloseStatus2 while the pointer is over the icon,
        /// and CloseStatus1 when it leaves or after a click.
        /// </summary>
        private System.Drawing.Image m_CloseStatus1;
        private System.Drawing.Image m_CloseStatus2;
        private System.Drawing.Image m_CloseStatus3;
        private System.Drawing.Image m_XialaStatus1;
        private System.Drawing.Image m_XialaStatus2;
        private System.Drawing.Image m_XialaStatus3;

        /// <summary>
        /// Drop-down row backgrounds, each a grey with equal red, green and blue parts: Status1 at
        /// rest, Status2 while hovered and Status3 while the row is selected.
        /// </summary>
        public static Color Status1 = System.Drawing.Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
        public static Color Status2 = System.Drawing.Color.FromArgb(Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16));
        public static Color Status3 = System.Drawing.Color.FromArgb(Convert.ToInt32("e3", 16), Convert.ToInt32("e3", 16), Convert.ToInt32("e3", 16));

        public static Color FontColor1 = System.Drawing.Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));

        /// <summary>
        /// Check-row icons indexed by Selectedstate: 1 is off, 2 is off and hovered, 4 is on, 5 is
        /// on and hovered. On entering the icon, states 3 and 6 are treated like 1 and 4. Any state
        /// of 4 or more counts as on in GetSetInfo and OnClick.
        /// </summary>
        public System.Drawing.Image m_SlectedStatus1;
        public System.Drawing.Image m_SlectedStatus2;
        public System.Drawing.Image m_SlectedStatus3;
        public System.Drawing.Image m_SlectedStatus4;
        public System.Drawing.Image m_SlectedStatus5;
        public System.Drawing.Image m_SlectedStatus6;

        /// <summary>
        /// Created in the constructor, and recreated by the Items getter if it is ever null.
        /// </summary>
        private ChatListItemCollection items;
        /// <summary>
        /// Scroll bar helper; its Value is the pixel offset subtracted from every row's content Y
        /// when painting and invalidating.
        /// </summary>
        private ChatListVScroll chatVScroll;

        /// <summary>
        /// Row currently under the pointer. It drives the Status2 hover fill of drop-down rows and
        /// the "restore rest image" branch in OnMouseMove.
        /// </summary>
        private ChatSetItem m_mouseOnItem;
        /// <summary>
        /// Drop-down row last clicked; DrawListItem paints it with Status3 until SetSelectedItem
        /// clears it.
        /// </summary>
        private ChatSetItem selectItem;

        /// <summary>
        /// Last pointer position. Once OnMouseMove gets past the scroll bar checks, the scroll
        /// Value is added to Y, giving content coordinates. OnClick reuses this field because Click
        /// carries no location.
        /// </summary>
        private Point m_ptMousePos;
        public int RightMarhin = 50;
        /// <summary>
        /// Text X position for every row except the first, passed to DrawListItem by OnPaint.
        /// </summary>
        private int LeftMargin = 50;
        public string Memid = "";
        public string Title = "聊天设置";

        public bool ChatTopper;
        public bool NotDidturb;
        public bool ShowPhone;
        #endregion

        #region 初始化

        /// <summary>
        /// The scroll bar must exist before any Scroll* property is touched, because those
        /// accessors dereference chatVScroll with no null check.
        /// </summary>
        public ChatSet()
        {
            InitializeComponent();

            items = new ChatListItemCollection(this);

            chatVScroll = new ChatListVScroll(this);
        }

        /// <summary>
        /// The image properties below only store references. Rows keep their own ImageClick, so a
        /// new image shows only after hover or click code assigns it to a row.
        /// </summary>
        public System.Drawing.Image CloseStatus1
        {
            get
            {
                return this.m_CloseStatus1;
            }
            set
            {
                this.m_CloseStatus1 = value;
            }
        }
        public System.Drawing.Image CloseStatus2
        {
            get
            {
                return this.m_CloseStatus2;
            }
            set
            {
                this.m_CloseStatus2 = value;
            }
        }
        public System.Drawing.Image CloseStatus3
        {
            get
            {
                return this.m_CloseStatus3;
            }
            set
            {
                this.m_CloseStatus3 = value;
            }
        }

        public System.Drawing.Image XialaStatus1
        {
            get
            {
                return this.m_XialaStatus1;
            }
            set
            {
                this.m_XialaStatus1 = value;
            }
        }
        public System.Drawing.Image XialaStatus2
        {
            get
            {
                return this.m_XialaStatus2;
            }
            set
            {
                this.m_XialaStatus2 = value;
            }
        }
        public System.Drawing.Image XialaStatus3
        {
            get
            {
                return this.m_XialaStatus3;
            }
            set
            {
                this.m_XialaStatus3 = value;
            }
        }
        /// <summary>
        /// The check images are read by OnMouseMove and OnClick, which assign them to a row's
        /// ImageClick whenever they change its Selectedstate.
        /// </summary>
        public System.Drawing.Image SlectedStatus1
        {
            get
            {
                return this.m_SlectedStatus1;
            }
            set
            {
                this.m_SlectedStatus1 = value;
            }
        }
        public System.Drawing.Image SlectedStatus2
        {
            get
            {
                return this.m_SlectedStatus2;
            }
            set
            {
                this.m_SlectedStatus2 = value;
            }
        }
        public System.Drawing.Image SlectedStatus3
        {
            get
            {
                return this.m_SlectedStatus3;
            }
            set
            {
                this.m_SlectedStatus3 = value;
            }
        }
        public System.Drawing.Image SlectedStatus4
        {
            get
            {
                return this.m_SlectedStatus4;
            }
            set
            {
                this.m_SlectedStatus4 = value;
            }
        }
        public System.Drawing.Image SlectedStatus5
        {
            get
            {
                return this.m_SlectedStatus5;
            }
            set
            {
                this.m_SlectedStatus5 = value;
            }
        }
        public System.Drawing.Image SlectedStatus6
        {
            get
            {
                return this.m_SlectedStatus6;
            }
            set
            {
                this.m_SlectedStatus6 = value;
            }
        }
        #endregion

        #region 公共属性

        /// <summary>
        /// The Content visibility makes the designer serialize the rows inside the collection
        /// rather than the collection object itself.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChatListItemCollection Items
        {
            get
            {
                if (items == null)
                {

                    items = new ChatListItemCollection(this);
                }

                return items;
            }
        }

        /// <summary>
        /// The scroll colours are stored on the scroll bar itself. DefaultValue only tells the
        /// designer what counts as unchanged; it does not set the colour.
        /// </summary>
        [DefaultValue(typeof(Color), "LightYellow")]
        [Category("ControlColor")]
        [Description("滚动条的背景颜色")]
        public Color ScrollBackColor
        {
            get { return chatVScroll.BackColor; }
            set { chatVScroll.BackColor = value; }
        }

        [DefaultValue(typeof(Color), "Gray")]
        [Category("ControlColor")]
        [Description("滚动条滑块默认情况下的颜色")]
        public Color ScrollSliderDefaultColor
        {
            get { return chatVScroll.SliderDefaultColor; }
            set { chatVScroll.SliderDefaultColor = value; }
        }

        [DefaultValue(typeof(Color), "DarkGray")]
        [Category("ControlColor")]
        [Description("滚动条滑块被时候的颜色")]
        public Color ScrollSliderDownColor
        {
            get { return chatVScroll.SliderDownColor; }
            set { chatVScroll.SliderDownColor = value; }
        }

        [DefaultValue(typeof(Color), "DarkGray")]
        [Category("ControlColor")]
        [Description("滚动条滑块进入时候的颜色")]
        public Color ScrollSliderInColor
        {
            get { return chatVScroll.SlideInColor; }
            set { chatVScroll.SlideInColor = value; }
        }


        #endregion

        #region PaintMethod

        /// <summary>
        /// Paints one row in content coordinates and records where it was drawn. LeftMargin11 is
        /// the text X, and rightmargin is the gap between the icon's right edge and the control's
        /// right edge. ImageClickRect and Bounds are written here and later hit-tested by
        /// OnMouseMove and OnClick, so this method owns that geometry. For non-drop-down rows,
        /// imagesize is replaced by the icon width.
        /// </summary>
        protected virtual void DrawListItem(Graphics g, ChatSetItem item, System.Drawing.Rectangle rectItem, int LeftMargin11, int imagesize, int rightmargin)
        {
            SolidBrush brush = new SolidBrush(System.Drawing.Color.FromArgb(Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16)));
        
            // Only drop-down rows get a background fill. The colour order is selected first, then
            // hovered, then rest.
            if (item.ItemState == ChatSetItem.ChatSetListItemState.XiaLaKuang)
            {
                if (item.Equals(this.selectItem))
                {
                    brush.Color = Status3;
                    // The fill is inset 50 px on both sides: for a control 300 px wide it spans x
                    // 50 to 250, 200 px wide.
                    g.FillRectangle(brush, new System.Drawing.Rectangle(rectItem.X + 50, rectItem.Y, rectItem.Width - 100, rectItem.Height));
                }
                else
                {
                    if (item.Equals(this.m_mouseOnItem))
                    {
                        brush.Color = Status2;
                    }
                    else
                    {
                        brush.Color = Status1;
                    }

                    g.FillRectangle(brush, new System.Drawing.Rectangle(rectItem.X + 50, rectItem.Y, rectItem.Width - 100, rectItem.Height));
                }
            }
            
            SizeF measureRectContentText = g.MeasureString(item.text, item.ContentFont);
            // The text is centred vertically: a 40 px row with 16 px tall text starts drawing at
            // row top + 12.
            PointF ptStart = new PointF(LeftMargin11,
                rectItem.Location.Y + (rectItem.Height - measureRectContentText.Height) / 2);
                   
            brush = new SolidBrush(item.col);
            if (item.ItemState == ChatSetItem.ChatSetListItemState.XiaLaKuang)
            {
                // Drop-down text moves 13 px further right, which puts it inside the inset fill
                // (50 + 13 = 63 with the default margin).
                ptStart.X += 13;
            }
            g.DrawString(item.text, item.ContentFont, brush, ptStart);


            
            if (item.ImageClick != null)
            {
                if (item.ItemState == ChatSetItem.ChatSetListItemState.XiaLaKuang)
                {
                    // Drop-down icons are placed from the image's own width and height but drawn
                    // into a fixed 38×40 box. With Width 300, rightmargin 50 and an image 38 wide,
                    // X is 212.
                    item.ImageClickRect = new System.Drawing.Rectangle(Width - rightmargin - item.ImageClick.Width, rectItem.Location.Y + (rectItem.Height - item.ImageClick.Height) / 2, 38, 40);
                    g.DrawImage(item.ImageClick, item.ImageClickRect);
                }
                else
                {
                    // Other icons use a square the size of the image width. With Width 300,
                    // rightmargin 50 and an 18 px image in a 40 px row, the rect is (232, top +
                    // 11, 18, 18).
                    imagesize = item.ImageClick.Width;
                    item.ImageClickRect = new System.Drawing.Rectangle(Width - rightmargin - imagesize, rectItem.Location.Y + (rectItem.Height - imagesize) / 2, imagesize, imagesize);
                    g.DrawImage(item.ImageClick, item.ImageClickRect);
                }
            }

            // Bounds covers the full row, including the area outside the drop-down inset, so
            // hit-tests match anywhere across the width.
            item.Bounds = new System.Drawing.Rectangle(rectItem.Location, rectItem.Size);

        }

        #endregion

        #region 事件重写

        /// <summary>
        /// Rows are drawn under a translation of -Value, so their stored rectangles stay in content
        /// coordinates no matter where the list is scrolled.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            g.TranslateTransform(0, -chatVScroll.Value);

            if (items != null && items.Count > 0)
            {
                // Layout starts at Y 0 with the first row's height. Each step below moves rectTmp
                // to the next row before it is drawn.
                System.Drawing.Rectangle rectTmp = new System.Drawing.Rectangle(0, 0, Width, items[0].ListItemHight);
                try
                {
                    for (int kk = 0, iMax = items.Count; kk < iMax; kk++)
                    {
                        if (kk == 0)
                        {
                            // The first row uses text X 13 and right margin 6; every later row
                            // uses LeftMargin and right margin 50.
                            DrawListItem(g, (ChatSetItem)items[kk], rectTmp, 13, 30, 6);
                        }
                        else
                        {
                            DrawListItem(g, (ChatSetItem)items[kk], rectTmp, LeftMargin, 18, 50);
                        }

                        // The next row starts at the current bottom plus that row's topmargin. Row
                        // 0 is 0–40; if row 1 has topmargin 10 and height 30, row 1 is 50–80.
                        if (kk < items.Count - 1)
                        {
                            rectTmp.Y = rectTmp.Bottom + items[kk + 1].topmargin;
                            rectTmp.Height = items[kk + 1].ListItemHight;
                        }
                        else
                        {
                            // After the last row, rectTmp moves below it. Continuing the example,
                            // it becomes 80–110, so VirtualHeight = 110 − 40 = 70.
                            rectTmp.Height = items[kk].ListItemHight;
                            rectTmp.Y = rectTmp.Bottom;
                        }
                    }
                    // The transform is reset before the scroll bar is drawn, so the bar stays
                    // fixed in control coordinates instead of scrolling with the rows.
                    g.ResetTransform();

                    if (items != null && items.Count > 0)
                    {
                        chatVScroll.VirtualHeight = rectTmp.Bottom - items[0].ListItemHight;
                    }

                    if (chatVScroll.ShouldBeDraw)
                    {
                        chatVScroll.ReDrawScroll(g);
                    }
                }
                catch
                {
                }
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// Checks in priority order: a slider drag in progress, then the pointer over the scroll
        /// bar, then rows. For rows, it converts to content coordinates, handles only the first row
        /// whose Bounds contains the point, updates that row's icon or highlight, sets the cursor
        /// and returns. If no row matches, it falls through to an arrow cursor and no hovered item.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            //判断鼠标点击的位置，转换为虚拟坐标
            m_ptMousePos = e.Location;

            if (chatVScroll.IsMouseDown)
            {
                // While the slider is held, every move drags it and no row hover is processed.
                chatVScroll.MoveSliderFromLocation(e.Y);
                return;
            }
            else
            {
                if (chatVScroll.ShouldBeDraw)
                {
                    // Over the scroll bar the method returns before touching rows, leaving
                    // m_ptMousePos in control coordinates for OnClick's scroll bar test.
                    if (chatVScroll.Bounds.Contains(m_ptMousePos))
                    {
                        if (chatVScroll.SliderBounds.Contains(m_ptMousePos))
                        {
                            chatVScroll.IsMouseOnSlider = true;
                        }

                        return;
                    }
                    else
                    {
                        chatVScroll.ClearAllMouseOn();
                    }
                }

                // Converts to content coordinates to match the rectangles stored by DrawListItem:
                // with Value 100, a pointer at Y 20 tests against content Y 120.
                m_ptMousePos.Y += chatVScroll.Value;

                for (int i = 0, iMax = items.Count; i < iMax; i++)
                {
                    // Decides the cursor: drop-down rows get a hand anywhere in the row, Check and
                    // Close rows only over their icon.
                    bool flagFrame = false;

                    if (items[i].Bounds.Contains(m_ptMousePos))
                    {
                        if (items[i].ItemState == ChatSetItem.ChatSetListItemState.XiaLaKuang)
                        {
                            flagFrame = true;
                        }

                        if (items[i].ImageClickRect.Contains(m_ptMousePos))
                        {
                            if (items[i].ItemState == ChatSetItem.ChatSetListItemState.Check)
                            {
                                flagFrame = true;
                                // Entering the icon moves an off state (1 or 3) to hovered-off 2,
                                // and an on state (4 or 6) to hovered-on 5. Each change swaps the
                                // image and repaints just the icon.
                                if (items[i].Selectedstate == 1 || items[i].Selectedstate == 3)
                                {
                                    items[i].ImageClick = m_SlectedStatus2;
                                    items[i].Selectedstate = 2;

                                    // Stored rectangles are in content coordinates, so Value is
                                    // subtracted to invalidate the right area on screen.
                                    Invalidate(new System.Drawing.Rectangle(items[i].ImageClickRect.X, items[i].ImageClickRect.Y - chatVScroll.Value, items[i].ImageClickRect.Width, items[i].ImageClickRect.Height));

                                }
                                if (items[i].Selectedstate == 4 || items[i].Selectedstate == 6)
                                {
                                    items[i].Selectedstate = 5;
                                    items[i].ImageClick = m_SlectedStatus5;
                                    Invalidate(new System.Drawing.Rectangle(items[i].ImageClickRect.X, items[i].ImageClickRect.Y - chatVScroll.Value, items[i].ImageClickRect.Width, items[i].ImageClickRect.Height));
                                }

                            }

                            if (items[i].ItemState == ChatSetItem.ChatSetListItemState.Close)
                            {
                                flagFrame = true;
                                items[i].ImageClick = m_CloseStatus2;
                                Invalidate(new System.Drawing.Rectangle(items[i].ImageClickRect.X, items[i].ImageClickRect.Y - chatVScroll.Value, items[i].ImageClickRect.Width, items[i].ImageClickRect.Height));
                            }

                            if (items[i].ItemState == ChatSetItem.ChatSetListItemState.XiaLaKuang)
                            {
                                // The row repaints only when hover moves to a different drop-down
                                // row, which avoids a redraw on every pixel of movement.
                                if (items[i].Equals(this.m_mouseOnItem) == false)
                                {
                                    this.m_mouseOnItem = items[i];
                                    Invalidate(new System.Drawing.Rectangle(items[i].Bounds.X, items[i].Bounds.Y - chatVScroll.Value, items[i].Bounds.Width, items[i].Bounds.Height));
                                }
                            }
                        }
                        else
                        {
                            // Pointer is inside the row but off the icon. If this row was the
                            // hovered item, its hover image is reverted: 2 back to 1, 5 back to 4,
                            // and Close back to CloseStatus1.
                            if (this.m_mouseOnItem != null)
                            {
                                if (flagFrame == false)
                                {
                                    if (items[i].Equals(this.m_mouseOnItem))
                                    {
                                        bool imageChanged = false;
                                        if (items[i].ItemState == ChatSetItem.ChatSetListItemState.Check)
                                        {
                                            if (items[i].Selectedstate == 2)
                                            {
                                                items[i].ImageClick = m_SlectedStatus1;
                                                items[i].Selectedstate = 1;
                                                imageChanged = true;
                                            }
                                            if (items[i].Selectedstate == 5)
                                            {
                                                items[i].Selectedstate = 4;
                                                items[i].ImageClick = m_SlectedStatus4;
                                                imageChanged = true;
                                            }
                                            if (imageChanged == true)
                                            {
                                                Invalidate(new System.Drawing.Rectangle(items[i].ImageClickRect.X, items[i].ImageClickRect.Y - chatVScroll.Value, items[i].ImageClickRect.Width, items[i].ImageClickRect.Height));
                                            }

                                        }
                                        if (items[i].ItemState == ChatSetItem.ChatSetListItemState.Close)
                                        {
                                            items[i].ImageClick = m_CloseStatus1;
                                            Invalidate(new System.Drawing.Rectangle(items[i].ImageClickRect.X, items[i].ImageClickRect.Y - chatVScroll.Value, items[i].ImageClickRect.Width, items[i].ImageClickRect.Height));
                                        }


                                        if (items[i].ItemState == ChatSetItem.ChatSetListItemState.XiaLaKuang)
                                        {
                                            this.m_mouseOnItem = null;
                                            Invalidate(new System.Drawing.Rectangle(items[i].Bounds.X, items[i].Bounds.Y - chatVScroll.Value, items[i].Bounds.Width, items[i].Bounds.Height));
                                        }
                                    }
                                }
                            }
                        }

                        //转换为手形
                        if (flagFrame)
                        {
                            this.Cursor = Cursors.Hand;
                            this.m_mouseOnItem = items[i];
                        }
                        else
                        {
                            this.Cursor = Cursors.Arrow;
                            this.m_mouseOnItem = null;
                        }

                        return;
                    }


                }
            }

            // Reached when no row contains the pointer (for example below the last row), or after
            // the slider and scroll bar branches have been skipped.
            this.Cursor = Cursors.Arrow;
            this.m_mouseOnItem = null;
            base.OnMouseMove(e);
        }
        public delegate void ClickEventHandler(Object sender, ClickItemEventArgs e);

        /// <summary>
        /// Raised by OnClick with a ChatSetClickType that tells which kind of row was clicked. It
        /// is raised only when a handler is attached.
        /// </summary>
        public event ClickEventHandler ClickImage;


        #region 清除下拉状态
        /// <summary>
        /// Puts text into the first drop-down row, clears its selected and hovered background, and
        /// repaints that row. The repaint is marshalled through Invoke when called off the UI
        /// thread. Only the first drop-down row is changed; if none exists, nothing happens.
        /// </summary>
        public void SetSelectedItem(string text)
        {
            foreach (ChatSetItem item in items)
            {
                if (item.ItemState == ChatSetItem.ChatSetListItemState.XiaLaKuang)
                {
                    item.text = text;

                    this.selectItem = null;
                    this.m_mouseOnItem = null;
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new EventHandler(delegate
                       {
                           this.Invalidate(new System.Drawing.Rectangle(item.Bounds.X, item.Bounds.Y - chatVScroll.Value, item.Bounds.Width, item.Bounds.Height));
                       }));
                    }
                    else
                    {
                        this.Invalidate(new System.Drawing.Rectangle(item.Bounds.X, item.Bounds.Y - chatVScroll.Value, item.Bounds.Width, item.Bounds.Height));
                    }
                    return;
                }
            }
        }

        #endregion
        /// <summary>
        /// Sets para to "1" when the first Check row whose text equals content has Selectedstate 4
        /// or more; otherwise it stays "0". That covers no match, an empty list and a Label or
        /// Close row with the same text.
        /// </summary>
        public void GetSetInfo(string content, ref string para)
        {
            para = "0";
            if (items.Count > 0)
            {
                foreach (ChatSetItem item in items)
                {
                    if (item.ItemState == ChatSetItem.ChatSetListItemState.Check)
                    {
                        if (item.text == content)
                        {
                            if (item.Selectedstate >= 4)
                            {
                                para = "1";
                            }
                            return;
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Uses the position saved by the last OnMouseMove, since Click carries none. A scroll bar
        /// click jumps the slider. Otherwise every non-Label row containing the point is handled:
        /// Check rows toggle and report, Close rows report an icon click, and drop-down rows report
        /// and become selected.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (chatVScroll.IsMouseDown)
                return;

            if (chatVScroll.ShouldBeDraw)
            {
                if (chatVScroll.Bounds.Contains(m_ptMousePos))
                {
                    chatVScroll.MoveSliderToLocation(m_ptMousePos.Y);
                    return;
                }
            }
            foreach (ChatSetItem item in items)
            {
                if (item.ItemState != ChatSetItem.ChatSetListItemState.Label)
                {
                    if (item.Bounds.Contains(m_ptMousePos))
                    {
                        if (item.ItemState == ChatSetItem.ChatSetListItemState.Check)
                        {
                            if (item.ImageClickRect.Contains(m_ptMousePos))
                            {
                                // Clicking the icon toggles: any off state, including hovered 2,
                                // becomes on state 4, and any state of 4 or more becomes off state
                                // 1.
                                if (item.Selectedstate <= 3)
                                {
                                    item.ImageClick = m_SlectedStatus4;
                                    item.Selectedstate = 4;
                                    Invalidate(new System.Drawing.Rectangle(item.ImageClickRect.X, item.ImageClickRect.Y - chatVScroll.Value, item.ImageClickRect.Width, item.ImageClickRect.Height));
                                }
                                else
                                {
                                    if (item.Selectedstate >= 4)
                                    {
                                        item.ImageClick = m_SlectedStatus1;
                                        item.Selectedstate = 1;
                                        Invalidate(new System.Drawing.Rectangle(item.ImageClickRect.X, item.ImageClickRect.Y - chatVScroll.Value, item.ImageClickRect.Width, item.ImageClickRect.Height));
                                    }
                                }

                            }
                            // The event fires for a click anywhere in a Check row, not only on its
                            // icon. The click type is picked by comparing the row text with three
                            // fixed texts. For any other text, the type stays NotDisturb and the
                            // lookup uses an empty string, which normally gives Setpara "0".
                            if (this.ClickImage != null)
                            {
                                ClickItemEventArgs eArgs = new ClickItemEventArgs(new System.Drawing.Rectangle(0, 0, 0, 0), ChatSetClickType.NotDisturb);
                                string sString = "";
                                if (item.text == "聊天置顶")
                                {
                                    eArgs.clicktye = ChatSetClickType.ChatTopper;
                                    sString = "聊天置顶";
                                }
                                else if (item.text == "消息免打扰")
                                {
                                    eArgs.clicktye = ChatSetClickType.NotDisturb;
                                    sString = "消息免打扰";
                                }
                                else if (item.text == "向对方显示手机号")
                                {
                                    eArgs.clicktye = ChatSetClickType.ShowPhone;
                                    sString = "向对方显示手机号";
                                }

                                string para = "0";
                                // Setpara is read after the toggle above, so handlers receive the
                                // new state: "1" for on, "0" for off.
                                GetSetInfo(sString, ref para);
                                eArgs.Setpara = para;
                                ClickImage(this, eArgs);
                            }
                        }
                        else
                            if (item.ItemState == ChatSetItem.ChatSetListItemState.Close)
                            {
                                // Close rows react only to the icon. The event fires first, then
                                // the icon returns to its rest image; that reset also happens only
                                // when a handler is attached.
                                if (item.ImageClickRect.Contains(m_ptMousePos))
                                {
                                    if (this.ClickImage != null)
                                    {
                                        this.ClickImage(this, new ClickItemEventArgs(item.Bounds, ChatSetClickType.ClickChatSetClose));
                                        item.ImageClick = m_CloseStatus1;
                                        Invalidate(new System.Drawing.Rectangle(item.ImageClickRect.X, item.ImageClickRect.Y - chatVScroll.Value, item.ImageClickRect.Width, item.ImageClickRect.Height));
                                    }
                                }
                            }
                        if (item.ItemState == ChatSetItem.ChatSetListItemState.XiaLaKuang)
                        {
                            if (this.ClickImage != null)
                            {
                                // The event rect is the row's Bounds in content coordinates, not
                                // adjusted for scrolling. selectItem makes the next paint use the
                                // Status3 fill.
                                this.ClickImage(this, new ClickItemEventArgs(item.Bounds, ChatSetClickType.ClickChatSetXiaLa));
                                this.selectItem = item;
                                Invalidate(new System.Drawing.Rectangle(item.ImageClickRect.X, item.ImageClickRect.Y - chatVScroll.Value, item.ImageClickRect.Width, item.ImageClickRect.Height));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Leaving the control clears the scroll bar's hover state and repaints everything so the
        /// bar redraws without hover.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {

            chatVScroll.MouseEnter = false;
            chatVScroll.ClearAllMouseOn();

            this.Invalidate();

            base.OnMouseLeave(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            chatVScroll.MouseEnter = true;

            this.Invalidate();
            base.OnMouseEnter(e);
        }

        #endregion



        #region 集合

        /// <summary>
        /// Array-backed list of rows that keeps count separate from the array length. Add and
        /// AddRange skip items already present (found by Equals) and set each new item's owner.
        /// Every change to membership calls owner.Invalidate so the list is laid out again.
        /// </summary>
        public class ChatListItemCollection : System.Collections.IList
        {
            private int count = 0;
            private ChatSetItem[] m_arrItem = null;
            private ChatSet owner = null;

            public int Count
            {
                get
                {
                    return count;
                }
            }

            public ChatListItemCollection(ChatSet owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Allocates at least 4 slots at first, then grows to the larger of the needed size and
            /// double the length: with count 4 and length 4, adding one gives length 8.
            /// </summary>
            private void EnsureSpace(int elements)
            {
                if (null == m_arrItem)
                {
                    m_arrItem = new ChatSetItem[System.Math.Max(elements, 4)];
                }
                else if (count + elements > m_arrItem.Length)
                {
                    ChatSetItem[] newList = new ChatSetItem[System.Math.Max(count + elements, m_arrItem.Length * 2)];
                    m_arrItem.CopyTo(newList, 0);
                    m_arrItem = newList;
                }
            }

            public int IndexOf(ChatSetItem item)
            {
                // Searches only the first count slots, so stale references beyond count after
                // RemoveAt are never matched.
                return Array.IndexOf(m_arrItem, item, 0, count);
            }

            public void Add(ChatSetItem item)
            {
                if (null == item)
                {
                    throw new System.ArgumentNullException("Item cannot be null");
                }

                EnsureSpace(1);

                // A duplicate is ignored silently and no repaint happens, though space was already
                // reserved.
                if (-1 == IndexOf(item))
                {
                    item.OwnerChatListBox = owner;
                    m_arrItem[count++] = item;

                    owner.Invalidate();
                }
            }

            /// <summary>
            /// If a null appears partway through, the items before it stay added, and the finally
            /// block still repaints.
            /// </summary>
            public void AddRange(ChatSetItem[] items)
            {
                if (null == items)
                {
                    throw new System.ArgumentNullException("Items cannot be null");
                }

                EnsureSpace(items.Length);
                try
                {
                    foreach (ChatSetItem item in items)
                    {
                        if (null == item)
                        {
                            throw new System.ArgumentNullException("Item cannot be null");
                        }

                        if (-1 == IndexOf(item))
                        {
                            item.OwnerChatListBox = owner;
                            m_arrItem[count++] = item;
                        }
                    }
                }
                finally
                {
                    owner.Invalidate();
                }
            }

            public void Remove(ChatSetItem item)
            {
                int index = IndexOf(item);
                if (-1 != index)
                {
                    RemoveAt(index);

                }
            }

            /// <summary>
            /// Shifts later items left: removing index 1 from four items moves 2→1 and 3→2, leaving
            /// count 3.
            /// </summary>
            public void RemoveAt(int index)
            {
                if (index < 0 || index >= count)
                {
                    throw new System.IndexOutOfRangeException("Index was outside the bounds of the array");
                }

                count--;
                for (int i = index; i < count; i++)
                {
                    m_arrItem[i] = m_arrItem[i + 1];
                }

                owner.Invalidate();
            }

            /// <summary>
            /// Drops the array entirely; the next Add allocates a fresh one through EnsureSpace.
            /// </summary>
            public void Clear()
            {
                count = 0;
                m_arrItem = null;

                owner.Invalidate();
            }

            /// <summary>
            /// The index must be an existing position (0 to count−1), so inserting into an empty
            /// list or at the end throws; use Add there. Unlike Add, duplicates are not checked.
            /// </summary>
            public void Insert(int index, ChatSetItem item)
            {
                if (index < 0 || index >= count)
                {
                    throw new System.IndexOutOfRangeException("Index was outside the bounds of the array");
                }

                if (null == item)
                {
                    throw new System.ArgumentNullException("Item cannot be null");
                }

                EnsureSpace(1);

                // Shifts right from the end: inserting at 1 into three items moves 2→3 and 1→2,
                // then writes slot 1.
                for (int i = count; i > index; i--)
                {
                    m_arrItem[i] = m_arrItem[i - 1];
                }

                item.OwnerChatListBox = owner;
                m_arrItem[index] = item;
                count++;

                owner.Invalidate();
            }

            public bool Contains(ChatSetItem item)
            {
                return (-1 != IndexOf(item));
            }

            public void CopyTo(System.Array array, int index)
            {
                if (array == null)
                {
                    throw new System.ArgumentNullException("array cannot be null");
                }

                if (m_arrItem != null) Array.Copy(m_arrItem, 0, array, index, count);
            }

            /// <summary>
            /// Reads and writes only within count. Unlike Add and Insert, the setter neither sets
            /// OwnerChatListBox nor repaints.
            /// </summary>
            public ChatSetItem this[int index]
            {
                get
                {
                    if (index < 0 || index >= count)
                    {
                        throw new System.IndexOutOfRangeException("Index was outside the bounds of the array");
                    }
                    else
                    {
                        return m_arrItem[index];
                    }
                }

                set
                {
                    if (index < 0 || index >= count)
                    {
                        throw new System.IndexOutOfRangeException("Index was outside the bounds of the array");
                    }
                    else
                    {
                        m_arrItem[index] = (ChatSetItem)value;
                    }
                }
            }

            #region IList Members

            /// <summary>
            /// Returns the item's index after adding. For an item already present, it returns the
            /// existing index.
            /// </summary>
            int System.Collections.IList.Add(object value)
            {
                if (!(value is ChatSetItem))
                {
                    throw new System.ArgumentException("Value cannot convert to ListItem");
                }

                Add((ChatSetItem)value);
                return IndexOf((ChatSetItem)value);
            }

            void System.Collections.IList.Clear()
            {
                Clear();
            }

            bool System.Collections.IList.Contains(object value)
            {
                if (!(value is ChatSetItem))
                {
                    throw new System.ArgumentException("Value cannot convert to ListItem");
                }

                return Contains((ChatSetItem)value);
            }

            int System.Collections.IList.IndexOf(object value)
            {
                if (!(value is ChatSetItem))
                {
                    throw new System.ArgumentException("Value cannot convert to ListItem");
                }
                return IndexOf((ChatSetItem)value);
            }

            void System.Collections.IList.Insert(int index, object value)
            {
                if (!(value is ChatSetItem))
                {
                    throw new System.ArgumentException("Value cannot convert to ListItem");
                }

                Insert(index, (ChatSetItem)value);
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
                if (!(value is ChatSetItem))
                {
                    throw new System.ArgumentException("Value cannot convert to ListItem");
                }

                Remove((ChatSetItem)value);
            }

            void System.Collections.IList.RemoveAt(int index)
            {
                RemoveAt(index);
            }

            object System.Collections.IList.this[int index]
            {
                get
                {
                    return this[index];

                }
                set
                {
                    if (!(value is ChatSetItem))
                    {
                        throw new System.ArgumentException("Value cannot convert to ListItem");
                    }

                    this[index] = (ChatSetItem)value;
                }
            }

            #endregion

            #region ArrayList Members

            void System.Collections.ICollection.CopyTo(System.Array array, int index)
            {
                CopyTo(array, index);
            }

            int System.Collections.ICollection.Count
            {
                get
                {
                    return count;
                }
            }

            bool System.Collections.ICollection.IsSynchronized
            {
                get
                { return true; }
            }

            object System.Collections.ICollection.SyncRoot
            {
                get { return this; }
            }

            /// <summary>
            /// Yields the first count slots live from the array. Adding or removing during a
            /// foreach shifts items under the loop without an error.
            /// </summary>
            IEnumerator IEnumerable.GetEnumerator()
            {
                for (int i = 0; i < count; ++i)
                {
                    yield return m_arrItem[i];
                }
            }


            #endregion
        }

        #endregion

        #region 关闭与展开状态
        /// <summary>
        /// ClickChatSetClose and ClickChatSetXiaLa come from Close and drop-down rows. The other
        /// three come from Check rows, chosen by their text.
        /// </summary>
        public enum ChatSetClickType
        {
            ClickChatSetClose,
            ClickChatSetXiaLa,
            NotDisturb,
            ShowPhone,
            ChatTopper,
        }

        /// <summary>
        /// rect holds the row Bounds for Close and drop-down clicks and is empty for Check clicks.
        /// Setpara is "0" or "1" only for Check clicks.
        /// </summary>
        public class ClickItemEventArgs
        {
            public System.Drawing.Rectangle rect = new Rectangle(0, 0, 0, 0);
            public ChatSetClickType clicktye;
            public string Setpara;
            public ClickItemEventArgs(System.Drawing.Rectangle rect1, ChatSetClickType clicktye1)
            {
                rect = rect1;
                clicktye = clicktye1;
            }
            public ClickItemEventArgs(System.Drawing.Rectangle rect1, ChatSetClickType clicktye1, string Setpara1)
            {
                rect = rect1;
                clicktye = clicktye1;
                Setpara = Setpara1;
            }
        }
        #endregion
        private System.ComponentModel.IContainer components;
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        /// <summary>
        /// Disposes the components container created in InitializeComponent, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

}
