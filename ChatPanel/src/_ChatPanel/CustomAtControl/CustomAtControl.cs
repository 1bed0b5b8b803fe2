/*
 * An owner-drawn WinForms list of member rows with a custom vertical scroll, a keyboard-driven
 * selection and a hover highlight. Rows live in the nested collection, which invalidates the
 * control when it changes. OnPaint stacks the rows ListHeight apart under the scroll offset and
 * records each row's Bounds in content coordinates. Mouse hit tests and keyboard scrolling reuse
 * those stored Bounds, subtracting chatVScroll.Value to get client rectangles. Return, or a click
 * on a row, raises ClickItem with the member id and a display name, using Gnote in place of
 * NickName when it is not empty. InitSelected with an empty value sets FirstLoad, and the next
 * paint then sizes the virtual height and jumps to the bottom.
 */
namespace _ChatPanel.CustomAtControl
{
    using _CustomChatPanel;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class CustomAtControl : Control
    {
        private Font FontNickName;
        /// <summary>
        /// When true, the next OnPaint recomputes VirtualHeight from the row count, scrolls to the
        /// end, and then clears the flag.
        /// </summary>
        private bool FirstLoad;
        private int HeadImageHeight;
        private int ListHeight;
        private int LeftMargin;
        /// <summary>
        /// Last mouse position. OnMouseMove adds the scroll offset to Y when the pointer is over
        /// the rows, so OnClick can compare it directly with the content-coordinate Bounds.
        /// </summary>
        private Point m_ptMousePos;
        /// <summary>
        /// Row under the pointer, drawn with itemMouseOnColor unless it is also the selected row.
        /// </summary>
        private _ChatPanel.CustomAtControl.ChatListAtItem m_mouseOnItem;
        private int RightMargin;
        /// <summary>
        /// Selected row, drawn with itemSelectColor and reported by Return; clicks do not change
        /// it.
        /// </summary>
        private _ChatPanel.CustomAtControl.ChatListAtItem selectItem;
        private _ChatPanel.CustomAtControl.CustomAtControl.ChatListAtItemCollection items;
        private ChatListVScroll chatVScroll;
        private Color itemMouseOnColor;
        private Color itemSelectColor;
        /// <summary>
        /// The constructor leaves this at its default, Color.Empty, whose alpha is zero, until
        /// ItemColor is assigned.
        /// </summary>
        private Color itemColor;
        private IContainer components;

        public event ClickItemHandler ClickItem;

        public CustomAtControl()
        {
            this.FontNickName = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0x86);
            // A 24-pixel square head image centred in the 30-pixel row gives a top offset of (30 -
            // 24) / 2 = 3.
            this.HeadImageHeight = 0x18;
            this.ListHeight = 30;
            this.LeftMargin = 8;
            this.RightMargin = 13;
            this.InitializeComponent();
            // Full user painting with double buffering, and a complete repaint on every resize.
            base.SetStyle(ControlStyles.ResizeRedraw, true);
            base.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            base.SetStyle(ControlStyles.UserPaint, true);
            base.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // The collection keeps a reference to this control so that each change can call
            // Invalidate.
            this.items = new _ChatPanel.CustomAtControl.CustomAtControl.ChatListAtItemCollection(this);
            this.chatVScroll = new ChatListVScroll(this);
            // Each channel is parsed from a two-digit hex string, for example "ce" gives 206.
            this.itemMouseOnColor = Color.FromArgb(Convert.ToInt32("ce", 0x10), Convert.ToInt32("f3", 0x10), Convert.ToInt32("f6", 0x10));
            this.itemSelectColor = Color.FromArgb(Convert.ToInt32("a5", 0x10), Convert.ToInt32("e9", 0x10), Convert.ToInt32("ee", 0x10));
            this.BackColor = Color.White;
            this.ForeColor = Color.DarkOrange;
        }

        /// <summary>
        /// Null or empty selects the last row and sets FirstLoad, so the next paint scrolls to the
        /// bottom. Otherwise the last row whose Memid equals the argument becomes selected, since
        /// the loop does not stop at a match. With no match, the previous selection stays. No
        /// repaint is requested here.
        /// </summary>
        public void InitSelected(string select)
        {
            if (string.IsNullOrEmpty(select))
            {
                if ((this.items != null) && (this.items.Count > 0))
                {
                    this.selectItem = this.items[this.items.Count - 1];
                }
                this.FirstLoad = true;
            }
            else
            {
                if ((this.items != null) && (this.items.Count > 0))
                {
                    for (int i = 0; i < this.Items.Count; i++)
                    {
                        if (this.items[i].Memid == select)
                        {
                            this.selectItem = this.items[i];
                        }
                    }
                }
                this.FirstLoad = false;
            }
        }

        public void UpdateOnKeyDown(KeyEventArgs e)
        {
            try
            {
                switch (e.KeyCode)
                {
                    // Does nothing unless a handler is attached and a row is selected.
                    case Keys.Return:
                        {
                            if ((this.ClickItem != null) && (this.selectItem != null))
                            {
                                string nickname = this.selectItem.NickName;
                                if (!string.IsNullOrEmpty(this.selectItem.Gnote))
                                {
                                    nickname = this.selectItem.Gnote;
                                }
                                this.ClickItem(this, new CustomAtControlArgs(this.selectItem.Memid, nickname));
                            }
                            return;
                        }
                    // The first row cannot move up, so the selection stays at index 0.
                    // ClearItemSelected invalidates the old row, and then the new row is
                    // invalidated in client coordinates.
                    case Keys.Up:
                        {
                            if (this.selectItem != null)
                            {
                                int index = this.items.IndexOf(this.selectItem);
                                if (index > 0)
                                {
                                    this.ClearItemSelected();
                                    this.selectItem = this.items[index - 1];
                                    base.Invalidate(new Rectangle(this.selectItem.Bounds.X, this.selectItem.Bounds.Y - this.chatVScroll.Value, this.selectItem.Bounds.Width, this.selectItem.Bounds.Height));
                                }
                                // A row whose top is at or above the client top is scrolled so
                                // that its top lines up with the view. For example, Y = 60 and
                                // Value = 75 give -15, so Value becomes 60.
                                if ((this.selectItem.Bounds.Y - this.chatVScroll.Value) <= 0)
                                {
                                    this.chatVScroll.Value = this.selectItem.Bounds.Y;
                                }
                                else if ((this.selectItem.Bounds.Y - this.chatVScroll.Value + this.selectItem.Bounds.Height) >= base.Height)
                                {
                                    // This test applies when the row's bottom edge reaches past
                                    // the client bottom. If the row lies more than two rows below
                                    // the view, the scroll jumps to one row above it. For example,
                                    // Height 150, Y 600, row height 30 and Value 0 give 540 >=
                                    // 150, so Value becomes 570. Otherwise the scroll only steps
                                    // back by one row height.
                                    if ((this.selectItem.Bounds.Y - this.chatVScroll.Value - (this.selectItem.Bounds.Height * 2)) >= base.Height)
                                    {
                                        this.chatVScroll.Value = this.selectItem.Bounds.Y - this.selectItem.Bounds.Height;
                                    }
                                    else
                                    {
                                        this.chatVScroll.Value -= this.selectItem.Bounds.Height;
                                    }
                                }
                            }
                            return;
                        }
                    case Keys.Down:
                        {
                            // With no selection, IndexOf returns -1, so Down selects the first
                            // row. At the last row the selection stays.
                            int index = this.items.IndexOf(this.selectItem);
                            if (index < (this.items.Count - 1))
                            {
                                this.ClearItemSelected();
                                this.selectItem = this.items[index + 1];
                                base.Invalidate(new Rectangle(this.selectItem.Bounds.X, this.selectItem.Bounds.Y - this.chatVScroll.Value, this.selectItem.Bounds.Width, this.selectItem.Bounds.Height));
                            }
                            if ((this.selectItem.Bounds.Y - this.chatVScroll.Value) <= 0)
                            {
                                this.chatVScroll.Value = this.selectItem.Bounds.Y;
                            }
                            else if ((this.selectItem.Bounds.Y - this.chatVScroll.Value + this.selectItem.Bounds.Height) >= base.Height)
                            {
                                // For example, Height 150, Y 150, row height 30 and Value 0 give
                                // 180 >= 150, so Value becomes 120.
                                this.chatVScroll.Value = this.selectItem.Bounds.Y - this.selectItem.Bounds.Height;
                            }
                            break;
                        }
                    default:
                        {
                            return;
                        }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns an empty string when no row is selected.
        /// </summary>
        public string GetSelectedItem() =>
            (this.selectItem == null ? "" : this.selectItem.Memid);

        /// <summary>
        /// Invalidates the hovered row in client coordinates before dropping it, so the next paint
        /// removes its highlight.
        /// </summary>
        private void ClearItemMouseOn()
        {
            if (this.m_mouseOnItem != null)
            {
                base.Invalidate(new Rectangle(this.m_mouseOnItem.Bounds.X, this.m_mouseOnItem.Bounds.Y - this.chatVScroll.Value, this.m_mouseOnItem.Bounds.Width, this.m_mouseOnItem.Bounds.Height));
                this.m_mouseOnItem = null;
            }
        }

        private void ClearItemSelected()
        {
            if (this.selectItem != null)
            {
                base.Invalidate(new Rectangle(this.selectItem.Bounds.X, this.selectItem.Bounds.Y - this.chatVScroll.Value, this.selectItem.Bounds.Width, this.selectItem.Bounds.Height));
                this.selectItem = null;
            }
        }

        /// <summary>
        /// rectItem is in content coordinates because OnPaint has already translated the Graphics.
        /// The selected colour wins over the hover colour, which wins over ItemColor. The caller's
        /// brush only receives the fill colour; text is drawn with a separate black brush.
        /// </summary>
        protected virtual void DrawListItem(Graphics g, _ChatPanel.CustomAtControl.ChatListAtItem Item, Rectangle rectItem, SolidBrush sb)
        {
            if (Item.Equals(this.selectItem))
            {
                sb.Color = this.itemSelectColor;
            }
            else if (Item.Equals(this.m_mouseOnItem))
            {
                sb.Color = this.itemMouseOnColor;
            }
            else
            {
                sb.Color = this.itemColor;
            }
            g.FillRectangle(sb, rectItem);
            if (Item.HeadImage != null)
            {
                // For a row at Y 60, the image goes at (8, 63) with size 24 by 24.
                Rectangle destRect = new Rectangle(this.LeftMargin + rectItem.X, rectItem.Top + ((rectItem.Height - this.HeadImageHeight) / 2), this.HeadImageHeight, this.HeadImageHeight);
                g.DrawImage(Item.HeadImage, destRect);
            }
            sb = new SolidBrush(Color.Black);
            // The name box starts after the margin, the image and a second margin, and it is only
            // 24 pixels high, placed from the row top. For example, a 200-pixel row gives x = 40
            // and width 200 - 13 - 16 - 24 = 147.
            Rectangle rectdisplayname = new Rectangle(new Point(rectItem.X + this.HeadImageHeight + (this.LeftMargin * 2), rectItem.Y), new Size((rectItem.Width - this.RightMargin) - (this.LeftMargin * 2) - this.HeadImageHeight, this.HeadImageHeight));
            SizeF nameSize = g.MeasureString(Item.FianalName, this.FontNickName);
            float y = 0f;
            // A name that fits is shown whole and centred vertically in the 24-pixel box: y = box
            // top + (24 - text height) / 2.
            if (nameSize.Width < rectdisplayname.Width)
            {
                Item.ShowNickContent = Item.FianalName;
                y = rectdisplayname.Location.Y + ((rectdisplayname.Height - nameSize.Height) / 2f);
            }
            else
            {
                // Keeps the longest prefix whose width still leaves room for "...". fittingPrefix is
                // only replaced by a prefix that fits.
                string fittingPrefix = "...";
                SizeF ellipsisSize = g.MeasureString(fittingPrefix, this.FontNickName);
                string prefix = "";
                // Characters are added one at a time. The loop stops at the first prefix wider
                // than the box minus the ellipsis width; with a 147-pixel box and a 12-pixel
                // "...", that limit is 135.
                for (int i = 0; i < Item.FianalName.Length; i++)
                {
                    prefix = prefix + Item.FianalName[i].ToString();
                    nameSize = g.MeasureString(prefix, this.FontNickName);
                    if (nameSize.Width > (rectdisplayname.Width - ellipsisSize.Width))
                    {
                        break;
                    }
                    fittingPrefix = prefix;
                }
                // The shortened text is stored on the row and measured again so it can be centred
                // vertically.
                Item.ShowNickContent = fittingPrefix + "...";
                nameSize = g.MeasureString(Item.ShowNickContent, this.FontNickName);
                y = rectdisplayname.Location.Y + ((rectdisplayname.Height - nameSize.Height) / 2f);
            }
            sb.Color = Color.Black;
            g.DrawString(Item.ShowNickContent, this.FontNickName, sb, new PointF(rectdisplayname.X, y));
        }

        /// <summary>
        /// Does nothing while the slider is being dragged. Over a drawn scrollbar, the slider moves
        /// to the pointer. Otherwise the row under the stored pointer position is tested, and the
        /// selection is left as it is.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (!this.chatVScroll.IsMouseDown)
            {
                if (this.chatVScroll.ShouldBeDraw && this.chatVScroll.Bounds.Contains(this.m_ptMousePos))
                {
                    this.chatVScroll.MoveSliderToLocation(this.m_ptMousePos.Y);
                }
                else
                {
                    // OnPaint stacks rows edge to edge without overlap, so at most one row can
                    // match here.
                    for (int i = 0; i < this.items.Count; i++)
                    {
                        if (this.items[i].Bounds.Contains(this.m_ptMousePos))
                        {
                            // Excludes the rightmost 13 pixels. In a 200-pixel row only x from 0
                            // to 186 raises ClickItem.
                            Rectangle rectText = new Rectangle(this.items[i].Bounds.X, this.items[i].Bounds.Y, this.items[i].Bounds.Width - this.RightMargin, this.items[i].Bounds.Height);
                            if (rectText.Contains(this.m_ptMousePos) && (this.ClickItem != null))
                            {
                                string nickname = this.items[i].NickName;
                                if (!string.IsNullOrEmpty(this.items[i].Gnote))
                                {
                                    nickname = this.items[i].Gnote;
                                }
                                this.ClickItem(this, new CustomAtControlArgs(this.items[i].Memid, nickname));
                            }
                        }
                    }
                }
            }
        }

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

        /// <summary>
        /// A left press on the slider starts a drag: it records the Y, marks the slider as pressed
        /// and on the slider, and repaints. It returns before base.OnMouseDown, so no MouseDown
        /// event is raised for that press.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            try
            {
                if ((e.Button == MouseButtons.Left) && this.chatVScroll.SliderBounds.Contains(e.Location))
                {
                    this.chatVScroll.IsMouseDown = true;
                    this.chatVScroll.MouseDownY = e.Y;
                    this.chatVScroll.IsMouseOnSlider = true;
                    base.Invalidate();
                    return;
                }
            }
            catch
            {
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Tells the scroll object whether the pointer is inside the control, then repaints
        /// everything.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            this.chatVScroll.MouseEnter = true;
            base.Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            this.chatVScroll.MouseEnter = false;
            base.Invalidate();
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// During a drag, the Y goes to the slider and hover is left alone. Over a drawn scrollbar,
        /// the row hover is cleared and the slider hover is marked. Otherwise the scrollbar hover
        /// is cleared and Y is shifted into content coordinates. For example, client Y 40 with
        /// Value 90 gives 130, which is row index 4 for 30-pixel rows. The MouseMove event is
        /// raised only when no row and no scrollbar is under the pointer.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            try
            {
                this.m_ptMousePos = e.Location;
                if (this.chatVScroll.IsMouseDown)
                {
                    this.chatVScroll.MoveSliderFromLocation(e.Y);
                    return;
                }
                else
                {
                    if (this.chatVScroll.ShouldBeDraw)
                    {
                        if (this.chatVScroll.Bounds.Contains(this.m_ptMousePos))
                        {
                            this.ClearItemMouseOn();
                            if (this.chatVScroll.SliderBounds.Contains(this.m_ptMousePos))
                            {
                                this.chatVScroll.IsMouseOnSlider = true;
                            }
                            return;
                        }
                        this.chatVScroll.ClearAllMouseOn();
                    }
                    this.m_ptMousePos.Y += this.chatVScroll.Value;
                    int count = this.items.Count;
                    for (int i = 0; i < count; i++)
                    {
                        if (this.items[i].Bounds.Contains(this.m_ptMousePos))
                        {
                            // Repaints only when the hovered row changes, so moving within one row
                            // causes no invalidation.
                            if (!this.items[i].Equals(this.m_mouseOnItem))
                            {
                                this.ClearItemMouseOn();
                                this.m_mouseOnItem = this.items[i];
                                base.Invalidate(new Rectangle(this.items[i].Bounds.X, this.items[i].Bounds.Y - this.chatVScroll.Value, this.items[i].Bounds.Width, this.items[i].Bounds.Height));
                            }
                            return;
                        }
                    }
                    this.ClearItemMouseOn();
                    base.Cursor = Cursors.Arrow;
                }
            }
            catch
            {
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            try
            {
                if ((e.Button == MouseButtons.Left) && this.chatVScroll.IsMouseDown)
                {
                    this.chatVScroll.IsMouseDown = false;
                    // A drag kept the mouse position in client coordinates. The release is taken
                    // as a move, so a click here tests the row under the mouse.
                    this.OnMouseMove(e);
                }
                // A release over the slider skips base.OnMouseUp, whether or not a drag was
                // active, so no MouseUp event is raised for it.
                if (this.chatVScroll.SliderBounds.Contains(e.Location))
                {
                    return;
                }
            }
            catch
            {
            }
            base.OnMouseUp(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Each notch moves one eighth of VirtualHeight, whatever the size of Delta. For
            // example, 20 rows of 30 pixels give 600 / 8 = 75. A Delta of 0 leaves Value
            // unchanged.
            int num = Convert.ToInt32(this.chatVScroll.VirtualHeight / 8);
            if (e.Delta > 0)
            {
                this.chatVScroll.Value -= num;
            }
            if (e.Delta < 0)
            {
                this.chatVScroll.Value += num;
            }
            base.Invalidate();
            base.OnMouseWheel(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // VirtualHeight is only recomputed here, on the first paint after InitSelected with an
            // empty value. For example, 20 rows give 600, and Value is then set to 600 to show the
            // end.
            if (this.FirstLoad)
            {
                if ((this.items != null) && (this.items.Count > 0))
                {
                    this.chatVScroll.VirtualHeight = this.items.Count * this.ListHeight;
                }
                this.FirstLoad = false;
                this.chatVScroll.Value = this.chatVScroll.VirtualHeight;
            }
            // Draws in content coordinates. Row i sits at Y = i * ListHeight and appears at Y -
            // Value on screen.
            g.TranslateTransform(0f, (float) -this.chatVScroll.Value);
            if ((this.items != null) && (this.items.Count > 0))
            {
                int count = this.items.Count;
                // Each row spans the full control width, including the area under the scrollbar.
                Rectangle rectItem = new Rectangle(0, 0, base.Width, this.ListHeight);
                SolidBrush sb = new SolidBrush(this.itemColor);
                try
                {
                    for (int i = 0; i < count; i++)
                    {
                        this.DrawListItem(g, this.items[i], rectItem, sb);
                        // Bounds are stored after each row is drawn and are what hit tests and
                        // keyboard scrolling use until the next paint.
                        this.items[i].Bounds = new Rectangle(rectItem.Location, new Size(rectItem.Width, rectItem.Height));
                        rectItem.Y = rectItem.Bottom;
                    }
                    // The transform is reset so the scrollbar is drawn in client coordinates on
                    // top of the rows. With no rows, neither rows nor scrollbar are drawn.
                    g.ResetTransform();
                    if (this.chatVScroll.ShouldBeDraw)
                    {
                        this.chatVScroll.ReDrawScroll(g);
                    }
                }
                catch
                {
                }
                finally
                {
                    sb.Dispose();
                }
            }
        }

        /// <summary>
        /// Content serialization makes the designer write out the items themselves rather than the
        /// collection object.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public _ChatPanel.CustomAtControl.CustomAtControl.ChatListAtItemCollection Items
        {
            get
            {
                if (this.items == null)
                {
                    this.items = new _ChatPanel.CustomAtControl.CustomAtControl.ChatListAtItemCollection(this);
                }
                return this.items;
            }
        }

        /// <summary>
        /// These colour setters do not invalidate, so a new colour shows from the next paint.
        /// </summary>
        public Color ItemMouseOnColor
        {
            get => 
                this.itemMouseOnColor;
            set
            {
                this.itemMouseOnColor = value;
            }
        }

        public Color ItemSelectColor
        {
            get => 
                this.itemSelectColor;
            set
            {
                this.itemSelectColor = value;
            }
        }

        public Color ItemColor
        {
            get => 
                this.itemColor;
            set
            {
                this.itemColor = value;
            }
        }

        /// <summary>
        /// The scroll colour properties only pass values through to chatVScroll.
        /// </summary>
        [Category("ControlColor"), DefaultValue(typeof(Color), "LightYellow"), Description("滚动条的背景颜色")]
        public Color ScrollBackColor
        {
            get => 
                this.chatVScroll.BackColor;
            set
            {
                this.chatVScroll.BackColor = value;
            }
        }

        [Description("滚动条滑块默认情况下的颜色"), Category("ControlColor"), DefaultValue(typeof(Color), "Gray")]
        public Color ScrollSliderDefaultColor
        {
            get => 
                this.chatVScroll.SliderDefaultColor;
            set
            {
                this.chatVScroll.SliderDefaultColor = value;
            }
        }

        [DefaultValue(typeof(Color), "DarkGray"), Description("滚动条滑块被时候的颜色"), Category("ControlColor")]
        public Color ScrollSliderDownColor
        {
            get => 
                this.chatVScroll.SliderDownColor;
            set
            {
                this.chatVScroll.SliderDownColor = value;
            }
        }

        [DefaultValue(typeof(Color), "DarkGray"), Description("滚动条滑块进入时候的颜色"), Category("ControlColor")]
        public Color ScrollSliderInColor
        {
            get => 
                this.chatVScroll.SlideInColor;
            set
            {
                this.chatVScroll.SlideInColor = value;
            }
        }

        /// <summary>
        /// Carries the row's Memid and the chosen display name, which is Gnote when it is not empty
        /// and NickName otherwise.
        /// </summary>
        public class CustomAtControlArgs
        {
            public string memid;
            public string nickname;

            public CustomAtControlArgs(string memid1, string nickname1)
            {
                this.memid = memid1;
                this.nickname = nickname1;
            }
        }

        /// <summary>
        /// An array-backed list in which only the first count slots are used. Add, AddRange, Clear,
        /// Insert, Remove and RemoveAt invalidate the owner; the indexer setter does not.
        /// </summary>
        public class ChatListAtItemCollection : IList, ICollection, IEnumerable
        {
            private int count;
            private CustomAtControl owner;
            private ChatListAtItem[] m_arrItem;

            public ChatListAtItemCollection(CustomAtControl owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// An item already present is silently ignored. EnsureSpace runs before the duplicate
            /// test, so capacity may grow even when nothing is added.
            /// </summary>
            public void Add(ChatListAtItem item)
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
            /// Space for the whole array is reserved up front. A null entry throws after the
            /// earlier items are already added, and the finally block still repaints. Duplicates,
            /// including repeats within the array, are skipped.
            /// </summary>
            public void AddRange(ChatListAtItem[] items)
            {
                if (items == null)
                {
                    throw new ArgumentNullException("Items cannot be null");
                }
                this.EnsureSpace(items.Length);
                try
                {
                    foreach (ChatListAtItem item in items)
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
            /// Drops the backing array; the next add allocates a new one with at least 4 slots.
            /// </summary>
            public void Clear()
            {
                this.count = 0;
                this.m_arrItem = null;
                this.owner.Invalidate();
            }

            public bool Contains(ChatListAtItem item) => 
                (-1 != this.IndexOf(item));

            public void CopyTo(Array array, int index)
            {
                if (array == null)
                {
                    throw new ArgumentNullException("array cannot be null");
                }
                if (this.m_arrItem != null) Array.Copy(this.m_arrItem, 0, array, index, this.count);
            }

            /// <summary>
            /// The first allocation is max(elements, 4). Growth takes the larger of the need and
            /// double the capacity. For example, capacity 4 with count 4 plus 1 gives 8, and
            /// capacity 4 with count 3 plus 10 gives 13.
            /// </summary>
            private void EnsureSpace(int elements)
            {
                if (this.m_arrItem == null)
                {
                    this.m_arrItem = new ChatListAtItem[Math.Max(elements, 4)];
                }
                else if ((this.count + elements) > this.m_arrItem.Length)
                {
                    ChatListAtItem[] destinationArray = new ChatListAtItem[Math.Max(this.count + elements, this.m_arrItem.Length * 2)];
                    this.m_arrItem.CopyTo(destinationArray, 0);
                    this.m_arrItem = destinationArray;
                }
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                for (int i = 0; i < this.count; i++)
                {
                    yield return this.m_arrItem[i];
                }
            }

            /// <summary>
            /// Searches only the used slots of the backing array, up to count.
            /// </summary>
            public int IndexOf(ChatListAtItem item) => 
                (this.m_arrItem == null ? -1 : Array.IndexOf<ChatListAtItem>(this.m_arrItem, item, 0, this.count));

            /// <summary>
            /// The index must point at an existing item (0 to count - 1), so an item cannot be
            /// appended at count. Every exception, including its own argument checks, is caught and
            /// the call returns silently. Unlike Add, it does not check for duplicates.
            /// </summary>
            public void Insert(int index, ChatListAtItem item)
            {
                try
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
                    // Shifts items right from the end. With count 3 and index 1, slot 3 takes slot
                    // 2, then slot 2 takes slot 1, and the item goes into slot 1.
                    for (int i = this.count; i > index; i--)
                    {
                        this.m_arrItem[i] = this.m_arrItem[i - 1];
                    }
                    item.OwnerChatListBox = this.owner;
                    this.m_arrItem[index] = item;
                    this.count++;
                    this.owner.Invalidate();
                    return;
                }
                catch
                {
                    return;
                }
            }

            public void Remove(ChatListAtItem item)
            {
                int index = this.IndexOf(item);
                if (-1 != index)
                {
                    this.RemoveAt(index);
                }
            }

            /// <summary>
            /// Shifts items left and clears the freed last slot. With count 3 and index 0, count
            /// becomes 2, slots 0 and 1 take slots 1 and 2, and slot 2 becomes null.
            /// </summary>
            public void RemoveAt(int index)
            {
                if ((index < 0) || (index >= this.count))
                {
                    throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                }
                this.count--;
                for (int i = index; i < this.count; i++)
                {
                    this.m_arrItem[i] = this.m_arrItem[i + 1];
                }
                this.m_arrItem[this.count] = null;
                this.owner.Invalidate();
            }

            /// <summary>
            /// For a duplicate, Add adds nothing, so the returned index is that of the item already
            /// present.
            /// </summary>
            int IList.Add(object value)
            {
                if (!(value is ChatListAtItem))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                this.Add((ChatListAtItem) value);
                return this.IndexOf((ChatListAtItem) value);
            }

            void IList.Clear()
            {
                this.Clear();
            }

            bool IList.Contains(object value)
            {
                if (!(value is ChatListAtItem))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                return this.Contains((ChatListAtItem) value);
            }

            int IList.IndexOf(object value)
            {
                if (!(value is ChatListAtItem))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                return this.IndexOf((ChatListAtItem) value);
            }

            void IList.Insert(int index, object value)
            {
                if (!(value is ChatListAtItem))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                this.Insert(index, (ChatListAtItem) value);
            }

            void IList.Remove(object value)
            {
                if (!(value is ChatListAtItem))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                this.Remove((ChatListAtItem) value);
            }

            void IList.RemoveAt(int index)
            {
                this.RemoveAt(index);
            }

            void ICollection.CopyTo(Array array, int index)
            {
                this.CopyTo(array, index);
            }

            /// <summary>
            /// Indexes the backing array directly. A slot at or past Count but within capacity
            /// reads as null, and the setter neither invalidates the owner nor sets the item's
            /// owner.
            /// </summary>
            public ChatListAtItem this[int index]
            {
                get
                {
                    return this.m_arrItem[index];
                }
                set
                {
                    this.m_arrItem[index] = value;
                }
            }

            public int Count =>
                this.count;

            bool IList.IsFixedSize =>
                false;

            bool IList.IsReadOnly =>
                false;

            bool ICollection.IsSynchronized =>
                true;

            object IList.this[int index]
            {
                get => 
                    this[index];
                set
                {
                    if (!(value is ChatListAtItem))
                    {
                        throw new ArgumentException("Value cannot convert to ListItem");
                    }
                    this[index] = (ChatListAtItem) value;
                }
            }

            int ICollection.Count =>
                this.count;

            object ICollection.SyncRoot =>
                this;
        }

        public delegate void ClickItemHandler(object sender, _ChatPanel.CustomAtControl.CustomAtControl.CustomAtControlArgs e);
    }
}
