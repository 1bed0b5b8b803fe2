/*
 * A WinForms control that lays out search results as a grid of head images with captions below
 * them, scrolls them with a custom-drawn vertical scroll bar, and raises ClickVScroll when an
 * image is clicked. Items live in the nested CompanyCloudSearchItemCollection, which invalidates
 * the control on adds, inserts, removals and clears. OnPaint then recomputes column widths from
 * the current Width, draws each item into its cell under a vertical shift by the scroll value, and
 * sets the scroll bar's virtual height. The mouse handlers share the last mouse position and the
 * scroll bar's drag state: OnMouseMove stores the position that OnClick later hit-tests, and
 * OnMouseDown and OnMouseUp start and end slider drags.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CloudSearchItem = _ChatPanel.CompanyCloudSearch.CloudSearchItem;

namespace _CustomChatPanel
{
    /// <summary>
    /// Owner-drawn grid control; every visual, the scroll bar included, is painted in OnPaint
    /// rather than by child controls.
    /// </summary>
    public class CompanyCloudSearch : Control
    {
        /// <summary>
        /// Payload of ClickVScroll, carrying the clicked item's ID and TitleName.
        /// </summary>
        public class CloudSearchClickArgs : EventArgs
        {
            public string id;
            public string name;
            public CloudSearchClickArgs(string id1, string name1)
            {
                id = id1;
                name = name1;
            }
        }
        /// <summary>
        /// Backing store for Items; the Items getter recreates it if it is ever null.
        /// </summary>
        private CompanyCloudSearchItemCollection items;
        private IContainer components;
        /// <summary>
        /// Height of the caption band drawn under each head image; 40 for the image plus 30 for the
        /// text matches the 70 of ListHeight.
        /// </summary>
        private int ContentHeight = 30;
        private int ListHeight = 70;
        private Size HeadImageSize = new Size(40, 40);
        /// <summary>
        /// Y offset of the first row in content coordinates.
        /// </summary>
        private int FirstMargin = 36;
        /// <summary>
        /// Vertical gap between one row's bottom and the next row's top, so rows start 70 + 42 =
        /// 112 pixels apart.
        /// </summary>
        private int TopMargin = 42;
        /// <summary>
        /// Smallest column width; Width / MinWidth decides how many columns fit.
        /// </summary>
        private int MinWidth = 128;
        private Font ContentFont = new Font("微软雅黑", 14, GraphicsUnit.Pixel);
        /// <summary>
        /// Column count, recomputed on every paint by CalutePerColummWidth.
        /// </summary>
        private int OneLineCout = 0;
        /// <summary>
        /// Per-column widths filled by CalutePerColummWidth; their sum equals Width.
        /// </summary>
        private int[] ColumnWidth;
        private CompanyCloudSearch ownerChatListBox;
        private ChatListVScroll chatVScroll;
        /// <summary>
        /// Last mouse position in client coordinates, written by OnMouseMove and read by OnClick.
        /// </summary>
        private Point m_ptMousePos;
        /// <summary>
        /// Raised with the item's ID and name when a head image is clicked, and with null sender
        /// and null args from OnPaint when the slider reaches the bottom, so handlers must accept
        /// both forms.
        /// </summary>
        public event ClickVScrollHandler ClickVScroll;
        public delegate void ClickVScrollHandler(object sender, CloudSearchClickArgs e);
        /// <summary>
        /// Creates the item collection and scroll bar up front so the paint and mouse handlers can
        /// use them without null checks.
        /// </summary>
        public CompanyCloudSearch()
        {
            InitializeComponent();
            this.Size = new Size(150, 250);
            items = new CompanyCloudSearchItemCollection(this);
            chatVScroll = new ChatListVScroll(this);
            this.BackColor = Color.White;
            this.ForeColor = Color.DarkOrange;
            // ResizeRedraw makes a resize repaint, which recomputes the columns; the double-buffer
            // and user-paint styles let OnPaint draw the whole surface without flicker.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
        /// <summary>
        /// This and the next three properties forward straight to the scroll bar, so the scroll bar
        /// alone holds these colours.
        /// </summary>
        [DefaultValue(typeof(Color), "LightYellow")]
        [Category("ControlColor")]
        [Description("滚动条的背景颜色")]
        public Color ScrollBackColor
        {
            get { return chatVScroll.BackColor; }
            set
            {
                chatVScroll.BackColor = value;
            }
        }
        [DefaultValue(typeof(Color), "Gray")]
        [Category("ControlColor")]
        [Description("滚动条滑块默认情况下的颜色")]
        public Color ScrollSliderDefaultColor
        {
            get
            {
                return chatVScroll.SliderDefaultColor;
            }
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
        /// <summary>
        /// Content serialization lets the designer write out the items themselves rather than
        /// replacing the collection.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CompanyCloudSearchItemCollection Items
        {
            get
            {
                if (items == null)
                    items = new CompanyCloudSearchItemCollection(this);
                return items;
            }
        }
        [Browsable(false)]
        public CompanyCloudSearch OwnerChatListBox
        {
            get
            {
                return ownerChatListBox;
            }
            internal set
            {
                ownerChatListBox = value;
            }
        }

        /// <summary>
        /// Splits Width into OneLineCout columns of at least MinWidth, spreading the leftover
        /// pixels so the widths sum to Width. For Width 400: 3 columns, leftover 16, each gets 5
        /// more and the first 1 also gets the remaining pixel, giving 134, 133, 133.
        /// </summary>
        private void CalutePerColummWidth()
        {
           
            this.OneLineCout = Width / MinWidth;
            this.ColumnWidth = new int[OneLineCout];
            int NeedWidth = Width - OneLineCout * MinWidth;
            // Surplus is the remainder after an even share, handed out one pixel each to the
            // leftmost columns.
            int Surplus = NeedWidth % OneLineCout;
            int PreColumnPlus = NeedWidth / OneLineCout;
            for (int i = 0; i < Surplus; i++)
            {
                this.ColumnWidth[i] = MinWidth + PreColumnPlus + 1;
            }
            for (int j = Surplus; j < OneLineCout; j++)
            {
                this.ColumnWidth[j] = MinWidth + PreColumnPlus;
            }
        }

        /// <summary>
        /// Centres the head image at the top of the cell, stores that rectangle on the item for
        /// later hit tests, then centres the caption horizontally in the cell and vertically within
        /// the ContentHeight band under the image.
        /// </summary>
        protected virtual void DrawListItem(Graphics g, CloudSearchItem item, Rectangle rectItem)
        {
            // RectImage is stored in content coordinates because the Graphics is already
            // translated by the scroll value; the mouse handlers add the scroll value to match.
            // With a 150-wide cell and a 40-wide image, the image starts 55 pixels into the cell.
            item.RectImage = new Rectangle(new Point(rectItem.Location.X + (rectItem.Width - HeadImageSize.Width) / 2, rectItem.Location.Y ), HeadImageSize);
            g.DrawImage(item.HeadImage,item.RectImage);
            SizeF TextSize = g.MeasureString(item.ShowContent,ContentFont);
            float XThanceDistance = (rectItem.Width - TextSize.Width) / 2;
            float YThanceDistance = (ContentHeight - TextSize.Height) / 2;
            SolidBrush solidBrush = new SolidBrush(Color.Black);
            // The caption's Y adds the image height, so the text sits in the band below the image.
            PointF PMain = new PointF(rectItem.Location.X + XThanceDistance, rectItem.Location.Y + YThanceDistance + HeadImageSize.Height);
            g.DrawString(item.ShowContent, ContentFont, solidBrush, PMain);
        }

        /// <summary>
        /// Lays out items left to right, wrapping after OneLineCout items, in content coordinates
        /// shifted up by the scroll value. Any exception during layout or drawing is swallowed and
        /// base painting still runs.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                Graphics grap = e.Graphics;
                // Shifting by minus the scroll value makes content at Y equal to Value appear at
                // the top of the control.
                grap.TranslateTransform(0, -this.chatVScroll.Value);
                if (this.items != null && this.items.Count > 0)
                {
                    // Widths are recomputed on every paint so the grid follows the current Width.
                    CalutePerColummWidth();

                    Rectangle rc = new Rectangle(0, 0, 0, 0);
                    for (int i = 0, count = items.Count; i < count; i++)
                    {
                        if (i == 0)
                        {
                            // The first cell starts at the left edge, FirstMargin down.
                            rc = new Rectangle(0, FirstMargin, ColumnWidth[0], ListHeight);
                        }
                        // Called with the cell width before each item is drawn, so it runs ahead
                        // of DrawListItem.
                        items[i].Interstring(grap, ContentFont, rc.Width);
                        DrawListItem(grap, items[i], rc);
                        // After the last column of a row, the next cell returns to X 0 one row
                        // stride lower and takes the first column's width.
                        if((i+1) % OneLineCout == 0)
                        {
                            rc = new Rectangle(0,rc.Location.Y + rc.Height + TopMargin,ColumnWidth[0],ListHeight);
                        }
                        else
                        {
                            // Otherwise the next cell moves right by the width of column j, the
                            // column just drawn, staying in the same row.
                            int j = i % OneLineCout;
                            rc = new Rectangle(rc.Location.X + ColumnWidth[j],rc.Location.Y,ColumnWidth[j],ListHeight);
                        }
                    }
                    // The transform is reset so the scroll bar is drawn in client coordinates,
                    // fixed on screen.
                    grap.ResetTransform();
                    if (this.items != null && this.items.Count > 0)
                    {
                        // rc now holds the slot after the last item, so its bottom is the content
                        // height. With 2 columns, 5 items end in row 3 at Y 260, and 4 items wrap
                        // to a new row at Y 260; both give 260 + 70 = 330.
                        this.chatVScroll.VirtualHeight = rc.Bottom;
                    }
                    if (this.chatVScroll.ShouldBeDraw)
                    {
                        this.chatVScroll.ReDrawScroll(grap);
                    }
                    // When the slider's bottom edge reaches the control's bottom, the event fires
                    // with null sender and args, which the paint handler uses to tell listeners
                    // the end of the list is shown.
                    if (this.chatVScroll.SliderBounds.Y + this.chatVScroll.SliderBounds.Height >= this.chatVScroll.Ctrl.Height && this.ClickVScroll != null)
                    {
                        ClickVScroll(null, null);
                    }
                }
            }
            catch
            {
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// Scrolls by a twentieth of the content height, at least 50 pixels: up for a positive
        /// wheel delta and down for a negative one. A content height of 2000 gives 100, while 600
        /// gives 30 and is raised to 50.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (e.Delta > 0)
            {
                int MoveDis = this.chatVScroll.VirtualHeight / 20;
                if (MoveDis < 50)
                {
                    MoveDis = 50;
                }
                this.chatVScroll.Value -= MoveDis;
            }
            if (e.Delta < 0)
            {
                int MoveDis = this.chatVScroll.VirtualHeight / 20;
                if (MoveDis < 50)
                {
                    MoveDis = 50;
                }
                this.chatVScroll.Value += MoveDis;
            }
            // Repaints so the new scroll value is reflected in the translated drawing.
            this.Invalidate();
            base.OnMouseWheel(e);
        }

        /// <summary>
        /// Updates drag, scroll-bar hover and hand-cursor state. The early returns skip
        /// base.OnMouseMove, so MouseMove subscribers get no notice while dragging, over the scroll
        /// bar, or over a head image.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            this.m_ptMousePos = e.Location;
            // During a slider drag the pointer moves the slider directly and no item hit test is
            // done.
            if (this.chatVScroll.IsMouseDown)
            {
                this.chatVScroll.MoveSliderFromLocation(e.Y);
                return;
            }
            else
            {
                if (this.chatVScroll.ShouldBeDraw)
                {
                    // Inside the scroll bar only the slider-hover flag changes; items underneath
                    // are not hit-tested.
                    if (this.chatVScroll.Bounds.Contains(m_ptMousePos))
                    {
                        if (this.chatVScroll.SliderBounds.Contains(m_ptMousePos))
                        {
                            this.chatVScroll.IsMouseOnSlider = true;
                        }
                        else
                        {
                            this.chatVScroll.IsMouseOnSlider = false;
                        }
                        return;
                    }
                    else
                    {
                        // Leaving the scroll bar clears its hover state before items are tested.
                        this.chatVScroll.ClearAllMouseOn();
                    }
                }
                // The stored point stays in client coordinates; the hit test shifts it into
                // content coordinates to match RectImage.
                Point ptContent = new Point(m_ptMousePos.X, m_ptMousePos.Y + this.chatVScroll.Value);
                // Shows a hand cursor over any head image and the arrow everywhere else.
                foreach (CloudSearchItem item in this.items)
                {
                    if (item.RectImage.Contains(ptContent))
                    {
                        Cursor = Cursors.Hand;
                        return;
                    }
                }
                Cursor = Cursors.Arrow;
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Uses the position stored by OnMouseMove, because Click carries no coordinates. A click
        /// in the scroll bar moves the slider; otherwise every item whose image contains the point
        /// raises ClickVScroll.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            // A click that ends a slider drag is ignored.
            if (this.chatVScroll.IsMouseDown)
            {
                return;
            }
            if (this.chatVScroll.ShouldBeDraw)
            {
                if (this.chatVScroll.Bounds.Contains(m_ptMousePos))
                {
                    this.chatVScroll.MoveSliderToLocation(m_ptMousePos.Y);
                    return;
                }
            }
            foreach (CloudSearchItem item in this.items)
            {
                // The stored client point is shifted by the scroll value to match RectImage's
                // content coordinates.
                if (item.RectImage.Contains(new Point(m_ptMousePos.X, m_ptMousePos.Y + this.chatVScroll.Value)) && this.ClickVScroll != null)
                {
                    CloudSearchClickArgs cloudsearch = new CloudSearchClickArgs(item.ID,item.TitleName);
                    ClickVScroll(this, cloudsearch);
                }
            }
            base.OnClick(e);
        }

        /// <summary>
        /// A left press on the slider starts a drag that OnMouseMove follows; any other press gives
        /// the control focus so it can receive wheel input.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    if (this.chatVScroll.SliderBounds.Contains(e.Location))
                    {
                        this.chatVScroll.IsMouseDown = true;
                        // The press Y is kept on the scroll bar as the starting point for the
                        // drag.
                        this.chatVScroll.MouseDownY = e.Y;
                        this.chatVScroll.IsMouseOnSlider = true;
                        this.Invalidate();
                        return;
                    }
                }
                this.Focus();
            }
            catch
            {
            }
            base.OnMouseDown(e);

        }

        /// <summary>
        /// Releasing the left button ends any slider drag; a release over the slider skips
        /// base.OnMouseUp.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    this.chatVScroll.IsMouseDown = false;
                }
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

        /// <summary>
        /// Clears the scroll bar's enter and hover state and repaints so the hover colours are
        /// dropped.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            this.chatVScroll.MouseEnter = false;
            this.chatVScroll.ClearAllMouseOn();
            this.Invalidate();
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Flags the pointer as inside and repaints so the scroll bar can draw its entered look.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            this.chatVScroll.MouseEnter = true;
            this.Invalidate();
            base.OnMouseEnter(e);
        }

        /// <summary>
        /// Disposes the components container created in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Growable array of items exposed through IList; each add, insert, removal and clear
        /// invalidates the owning control so it repaints.
        /// </summary>
        public class CompanyCloudSearchItemCollection : IList, ICollection, IEnumerable
        {
            private int count;
            private CloudSearchItem[] m_arrItem;
            private CompanyCloudSearch owner;
            public int Count
            {
                get { return count; }
            }
            public CompanyCloudSearchItemCollection(CompanyCloudSearch owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Guarantees room for the given number of extra items. The first allocation holds at
            /// least 4. When full, capacity becomes the larger of the needed size and double the
            /// current size: 4 full plus 1 grows to 8, and 5 used of 8 plus 10 grows to 16.
            /// </summary>
            private void EnsureSpace(int elements)
            {
                if (m_arrItem == null)
                    m_arrItem = new CloudSearchItem[Math.Max(elements, 4)];
                else
                {
                    if ((count + elements) > m_arrItem.Length)
                    {
                        CloudSearchItem[] newItems = new CloudSearchItem[Math.Max((count + elements),
                        (m_arrItem.Length * 2))];
                        m_arrItem.CopyTo(newItems, 0);
                        m_arrItem = newItems;
                    }
                }
            }

            /// <summary>
            /// Searches only the first count slots, so slots past count are never matched; an empty
            /// or cleared collection returns -1.
            /// </summary>
            public int IndexOf(CloudSearchItem item)
            {
                if (m_arrItem == null)
                    return -1;
                return Array.IndexOf(m_arrItem, item, 0, count);
            }

            /// <summary>
            /// Appends an item unless IndexOf already finds it, in which case nothing changes; null
            /// throws.
            /// </summary>
            public void Add(CloudSearchItem item)
            {
                if (item == null)
                    throw new ArgumentNullException("Item cannot be null");
                // Space is reserved before the duplicate check, so even a skipped duplicate can
                // grow the array.
                EnsureSpace(1);
                if (-1 == IndexOf(item))
                {
                    item.OwnerChatListBox = this.owner;
                    m_arrItem[count++] = item;
                    owner.Invalidate();
                }
            }

            /// <summary>
            /// Adds each item in order, skipping ones already present; duplicates inside the same
            /// array are also skipped because each add is visible to the next IndexOf.
            /// </summary>
            public void AddRange(CloudSearchItem[] items)
            {
                if (items == null)
                    throw new ArgumentNullException("Items cannot be null");

                // Space for the whole array is reserved once, so no resize happens inside the
                // loop.
                EnsureSpace(items.Length);
                try
                {
                    foreach (CloudSearchItem item in items)
                    {
                        // A null element throws after the earlier elements are already added; they
                        // stay in the collection.
                        if (item == null)
                            throw new ArgumentNullException("Item cannot be null");
                        if (-1 == IndexOf(item))
                        {
                            item.OwnerChatListBox = this.owner;
                            m_arrItem[count++] = item;
                        }
                    }
                }
                finally
                {
                    // The finally repaints even when a null element stopped the loop, so partial
                    // additions still appear.
                    owner.Invalidate();
                }
            }

            public void Remove(CloudSearchItem item)
            {
                int index = IndexOf(item);
                if (-1 != index)
                    RemoveAt(index);
            }

            /// <summary>
            /// Removes by shifting later items one slot left, keeping their order.
            /// </summary>
            public void RemoveAt(int index)
            {
                if (index < 0 || index >= count)
                    throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                count--;
                for (int i = index, c = count; i < c; i++)
                    m_arrItem[i] = m_arrItem[i + 1];
                owner.Invalidate();
            }

            /// <summary>
            /// Drops the array entirely; the next add allocates a fresh one through EnsureSpace.
            /// </summary>
            public void Clear()
            {
                count = 0;
                m_arrItem = null;
                owner.Invalidate();
            }

            /// <summary>
            /// Shifts items from index onward one slot right and places the item at index. The
            /// index must already hold an item, so appending at the end goes through Add.
            /// </summary>
            public void Insert(int index, CloudSearchItem item)
            {
                if (index < 0 || index >= count)
                    throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                if (item == null)
                    throw new ArgumentNullException("Item cannot be null");
                EnsureSpace(1);
                // EnsureSpace ran first, so slot count exists for the shifted last item.
                for (int i = count; i > index; i--)
                    m_arrItem[i] = m_arrItem[i - 1];
                item.OwnerChatListBox = this.owner;
                m_arrItem[index] = item;
                count++;
                owner.Invalidate();
            }


            public bool Contains(CloudSearchItem item)
            {
                return (IndexOf(item) != -1);
            }


            public void CopyTo(Array array, int index)
            {
                if (array == null)
                    throw new System.ArgumentNullException("array cannot be null");
                if (m_arrItem != null) Array.Copy(m_arrItem, 0, array, index, count);
            }

            public CloudSearchItem this[int index]
            {
                get
                {
                    if (index < 0 || index >= count)
                        throw new IndexOutOfRangeException(
                            "Index was outside the bounds of the array");
                    return m_arrItem[index];
                }
                set
                {
                    if (index < 0 || index >= count)
                        throw new IndexOutOfRangeException(
                            "Index was outside the bounds of the array");
                    m_arrItem[index] = value;
                }
            }

            /// <summary>
            /// Returns the item's position after adding; for an item already present, that is its
            /// existing index.
            /// </summary>
            int IList.Add(object value)
            {
                if (value is CloudSearchItem == false)
                    throw new System.ArgumentException("Value cannot convert to ListItem");
                Add((CloudSearchItem)value);
                return IndexOf((CloudSearchItem)value);
            }

            void IList.Clear()
            { Clear(); }

            bool IList.Contains(object value)
            {
                if (value is CloudSearchItem == false)
                    throw new System.ArgumentException("Value cannot convert to ListItem");
                return Contains((CloudSearchItem)value);
            }

            int IList.IndexOf(object value)
            {
                if (value is CloudSearchItem == false)
                    throw new System.ArgumentException("Value cannot convert to ListItem");
                return IndexOf((CloudSearchItem)value);
            }

            void IList.Insert(int index, object value)
            {
                if (value is CloudSearchItem == false)
                    throw new System.ArgumentException("Value cannot convert to ListItem");
                Insert(index, (CloudSearchItem)value);
            }

            bool IList.IsFixedSize
            {
                get { return false; }
            }

            bool IList.IsReadOnly
            {
                get { return false; }
            }

            void IList.Remove(object value)
            {
                if (value is CloudSearchItem == false)
                    throw new System.ArgumentException("Value cannot convert to ListItem");
                Remove((CloudSearchItem)value);
            }

            void IList.RemoveAt(int index)
            {
                RemoveAt(index);
            }

            object IList.this[int index]
            {
                get { return this[index]; }
                set
                {
                    if (value is CloudSearchItem == false)
                        throw new System.ArgumentException("Value cannot convert to ListItem");
                    this[index] = (CloudSearchItem)value;
                }
            }

            void ICollection.CopyTo(Array array, int index)
            {
                CopyTo(array, index);
            }

            int ICollection.Count
            {
                get { return count; }
            }

            bool ICollection.IsSynchronized
            {
                get { return true; }
            }

            object ICollection.SyncRoot
            {
                get { return this; }
            }

            /// <summary>
            /// Yields only the first count slots, so unused capacity never appears in a foreach.
            /// </summary>
            IEnumerator IEnumerable.GetEnumerator()
            {
                for (int i = 0; i < count; i++)
                    yield return m_arrItem[i];
            }
        }
    }
}
