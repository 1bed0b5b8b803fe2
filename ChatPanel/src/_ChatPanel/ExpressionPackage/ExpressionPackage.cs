/*
 * Draws a scrollable grid of expression images inside a WinForms control and raises ClickSend when
 * one is clicked. OnPaint lays items out row by row in content coordinates, stores each item's
 * Bounds and sets the scroll's VirtualHeight. The mouse handlers shift pointer Y by the scroll
 * Value to hit-test those Bounds. The item held in m_mouseOnItem is animated and drawn raised, and
 * m_mouseDowmItem pairs a press with its release to form a click. The nested collection stores
 * items in a growable array and repaints the owning control after most changes.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using _CustomChatPanel;
using System.Drawing.Text;

namespace _ChatPanel.ExpressionPackage
{
    public class ExpressionPackage : System.Windows.Forms.Control
    {
        /// <summary>
        /// Normal and FavouriteContacterPhoto have the same underlying values as Custom and
        /// Favourite, so a check against Favourite also matches FavouriteContacterPhoto.
        /// </summary>
        public enum ExpresssionType
        {
            Custom,
            Favourite,
            Normal = Custom,
            FavouriteContacterPhoto = Favourite
        }

        /// <summary>
        /// Layout per type: Custom draws 15 cells per row, each 30 pixels square, and Favourite
        /// draws 6 per row at 75 pixels; OnPaint picks the pair from CurrentType.
        /// </summary>
        private int CustomEachRowNumber = 15;
        private int FavouriteEachRowNum = 6;
        private int CustomOneColoumnWidth = 30;
        private int FavouriteOneColoumnWidth = 75;

        private Color itemMouseOnColor = Color.FromArgb(Convert.ToInt32("ce", 16), Convert.ToInt32("f3", 16), Convert.ToInt32("f6", 16));
        public Color ItemMouseOnColor
        {
            get { return itemMouseOnColor; }
            set { itemMouseOnColor = value; }
        }

        /// <summary>
        /// Chooses the grid geometry in OnPaint, whether right-clicks select an item and whether
        /// clicks report IsFavourite; setting it does not repaint the control.
        /// </summary>
        private ExpresssionType m_CurrentType = ExpresssionType.Custom;
        /// <summary>
        /// 属性 - 类型
        /// </summary>
        public ExpresssionType CurrentType
        {
            get { return m_CurrentType; }
            set { m_CurrentType = value; }
        }

        /// <summary>
        /// 窗口滚动条
        /// </summary>
        internal ChatListVScroll chatVScroll;

        #region   成员域
        /// <summary>
        /// 当前Mouse移动到的Image图标
        /// </summary>
        public string CurrentSelect = "";

        /// <summary>
        /// Used as the left and top offset of the first cell, as the X each new row restarts at,
        /// and once more as padding added to VirtualHeight.
        /// </summary>
        private int leftmargion = 10;

        /// <summary>
        /// 右键点击的序列值默认 -1
        /// </summary>
        public int CurrentSelectIndex = -1;

        /// <summary>
        /// 当前的Item
        /// </summary>
        private ChatListExpressionItem m_mouseOnItem = null;

        /// <summary>
        /// 当前的Item down时候
        /// </summary>
        private ChatListExpressionItem m_mouseDowmItem = null;

        /// <summary>
        /// 当前鼠标的位置
        /// </summary>
        private Point m_ptMousePos = new Point();

        /// <summary>
        /// 项集合
        /// </summary>
        private ChatListAtItemCollection items = null;

        /// <summary>
        /// 设计类费医用的
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region  构造函数
        public ExpressionPackage()
        {
            // Creates the components container that Dispose later releases.
            InitializeComponent(); //初始化容器

            //设置控件的样式
            SetStyle(ControlStyles.ResizeRedraw, true);
            // Double buffering with all painting done in WM_PAINT avoids flicker while hovered
            // images animate and the grid is redrawn on every hover change.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // The collection and the scroll bar both receive this control as owner; the collection
            // uses it to invalidate after changes.
            items = new ChatListAtItemCollection(this);
            chatVScroll = new ChatListVScroll(this);
            this.BackColor = Color.White;
            this.ForeColor = Color.DarkOrange;
        }
        #endregion

        #region 属性
        /// <summary>
        /// These four colour properties pass straight through to chatVScroll, so they work only
        /// after the constructor has created it.
        /// </summary>
        [DefaultValue(typeof(Color), "LightYellow")]
        [Category("ControlColor")]
        [Description("滚动条的背景颜色")]
        public Color ScrollBackColor
        {
            get
            {
                return chatVScroll.BackColor;
            }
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
            set
            {
                chatVScroll.SliderDefaultColor = value;
            }
        }
        [DefaultValue(typeof(Color), "DarkGray")]
        [Category("ControlColor")]
        [Description("滚动条滑块被时候的颜色")]
        public Color ScrollSliderDownColor
        {
            get
            {
                return chatVScroll.SliderDownColor;
            }
            set
            {
                chatVScroll.SliderDownColor = value;
            }
        }
        [DefaultValue(typeof(Color), "DarkGray")]
        [Category("ControlColor")]
        [Description("滚动条滑块进入时候的颜色")]
        public Color ScrollSliderInColor
        {
            get
            {
                return chatVScroll.SlideInColor;
            }
            set
            {
                chatVScroll.SlideInColor = value;
            }
        }

        /// <summary>
        /// Content serialization lets the designer write the items themselves; the null check
        /// rebuilds the collection only if it was never created, since the constructor already
        /// makes one.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChatListAtItemCollection Items
        {
            get
            {
                if (items == null)
                {
                    items = new ChatListAtItemCollection(this);
                }
                return items;
            }
        }
        #endregion ChatListBox属性

        #region   事件
        public delegate void ClickEventHandler(object sender, ClickItemEventArgs e);
        /// <summary>
        /// Raised from OnMouseUp when a left press and the following release land on the same item.
        /// </summary>
        public event ClickEventHandler ClickSend;
        #endregion ChatListBox 事件

        #region   绘制操作
        /// <summary>
        /// 清空当前的Item
        /// </summary>
        private void ClearItemMouseOn()
        {
            // Resets the hovered item's animation and repaints its cell; Bounds are in content
            // coordinates, so subtracting the scroll Value maps them back to the client area for
            // Invalidate.
            if (this.m_mouseOnItem != null)
            {
                this.m_mouseOnItem.AnimateImg.Reset();
                this.Invalidate(new Rectangle(this.m_mouseOnItem.Bounds.X, this.m_mouseOnItem.Bounds.Y - this.chatVScroll.Value, this.m_mouseOnItem.Bounds.Width, this.m_mouseOnItem.Bounds.Height));
                this.m_mouseOnItem = null;
            }
        }
        /// <summary>
        /// 绘制Item项目
        /// </summary>
        /// <param name="g"></param>
        /// <param name="item"></param>
        /// <param name="rectItem"></param>
        private void DrawListItem(Graphics g, ChatListExpressionItem item, Rectangle rectItem)
        {
            // Centres the image in its cell by offsetting it half the spare width and height; for
            // example a 24-pixel image in a 30-pixel cell at X 10 starts at X 13.
            RectangleF rectImg = new RectangleF(rectItem.X + (rectItem.Width - item.AnimateImg.SizeImg.Width) / 2, rectItem.Y + (rectItem.Height - item.AnimateImg.SizeImg.Height) / 2,
                item.AnimateImg.SizeImg.Width, item.AnimateImg.SizeImg.Height);
            // The hovered item starts playing if idle and is drawn 5 pixels higher; Play is called
            // only here, so animation begins on the first paint after the hover is recorded.
            if (item.Equals(this.m_mouseOnItem))
            {
                if (!item.AnimateImg.Playing)
                {
                    item.AnimateImg.Play();
                }
                rectImg = new RectangleF(rectImg.X, rectImg.Y - 5, rectImg.Width, rectImg.Height);

            }
            // Drawing happens under a lock on the frame image, so it waits for any other code
            // holding a lock on that same object.
            lock (item.AnimateImg.Image)
            {
                g.DrawImage(item.AnimateImg.Image, rectImg);
            }
        }

        /// <summary>
        /// 重绘ListBox
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The whole grid is drawn shifted up by the scroll Value, so item coordinates stay
            // fixed in content space while the view moves.
            Graphics g = e.Graphics;
            //绘制List
            g.TranslateTransform(0, -this.chatVScroll.Value);
            if (this.items != null && this.items.Count > 0)
            {
                int OnColoumnwidth = CustomOneColoumnWidth;
                int EachRowNum = CustomEachRowNumber;
                if (CurrentType == ExpresssionType.Favourite)
                {
                    OnColoumnwidth = FavouriteOneColoumnWidth;
                    EachRowNum = FavouriteEachRowNum;
                }
                // Layout walks items in order from the top-left cell. With Custom geometry, item
                // 14 is the 15th and (14+1)%15 is 0, so item 15 wraps to X 10, Y 40.
                Rectangle rectItem = new Rectangle(leftmargion, leftmargion, OnColoumnwidth, OnColoumnwidth);
                // Any exception while laying out or drawing is swallowed; the rest of that frame
                // stays unpainted and base.OnPaint still runs.
                try
                {
                    int n = 0;
                    int count = this.items.Count;
                    while (n < count)
                    {
                        this.DrawListItem(g, items[n], rectItem);
                        // Bounds are recorded during painting, after the draw, and every mouse hit
                        // test reads them, so hit testing depends on a paint having stored them.
                        this.items[n].Bounds = new Rectangle(rectItem.Location, new Size(rectItem.Width, rectItem.Height));
                        if ((n + 1) % EachRowNum != 0)
                        {
                            rectItem.X = rectItem.X + OnColoumnwidth;
                            rectItem.Y = rectItem.Y;
                        }
                        else
                        {
                            rectItem.Y = rectItem.Bottom;
                            rectItem.X = leftmargion;
                        }
                        n++;
                    }
                    // The transform is reset before the scroll bar is drawn, so the bar is painted
                    // in client coordinates and does not move with the content.
                    g.ResetTransform();

                    if (this.items != null && this.items.Count > 0)
                    {
                        // Row count rounds up. 31 Custom items give 31/15 = 2 with remainder 1, so
                        // 3 rows, and VirtualHeight = 3*30 + 10 = 100 pixels.
                        int count2 = this.items.Count / EachRowNum;
                        if (this.items.Count % EachRowNum != 0)
                        {
                            count2++;
                        }
                        if (this.items != null && this.items.Count > 0)
                        {
                            this.chatVScroll.VirtualHeight = count2 * OnColoumnwidth + leftmargion;
                        }
                    }
                    if (this.chatVScroll.ShouldBeDraw)
                    {
                        this.chatVScroll.ReDrawScroll(g);
                    }
                }
                catch
                {
                }
            }
            base.OnPaint(e);
        }
        #endregion

        #region   OnMouse*
        protected override void OnMouseMove(MouseEventArgs e)
        {
            try
            {
                this.m_ptMousePos = e.Location;
                // A slider drag takes priority: while the button is held on the slider, each move
                // only repositions the slider by pointer Y.
                if (chatVScroll.IsMouseDown)
                {
                    chatVScroll.MoveSliderFromLocation(e.Y);
                    return;
                }
                // Over the scroll bar, item hover is cleared and only the slider's hover flag can
                // be raised; moving off the bar clears its hover state.
                if (chatVScroll.ShouldBeDraw)
                {
                    if (chatVScroll.Bounds.Contains(this.m_ptMousePos))
                    {
                        ClearItemMouseOn();
                        if (chatVScroll.SliderBounds.Contains(this.m_ptMousePos))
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

                // From here the stored position is in content coordinates; adding the scroll Value
                // matches the Bounds written in OnPaint.
                this.m_ptMousePos.Y = m_ptMousePos.Y + chatVScroll.Value;
                int n = 0;
                int count = items.Count;
                while (n < count)
                {
                    if (this.items[n].Bounds.Contains(this.m_ptMousePos))
                    {
                        // Moving onto a different item resets the old one first; each move over
                        // the same item invalidates its cell again.
                        if (!items[n].Equals(this.m_mouseOnItem))
                        {
                            ClearItemMouseOn();
                        }
                        this.m_mouseOnItem = items[n];
                        this.Invalidate(new Rectangle(this.m_mouseOnItem.Bounds.X, this.m_mouseOnItem.Bounds.Y - this.chatVScroll.Value, this.m_mouseOnItem.Bounds.Width, this.m_mouseOnItem.Bounds.Height));
                        return;
                    }
                    n++;
                }
                //清除掉上一次悬浮item
                ClearItemMouseOn();
            }
            catch
            {
            }
        }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            try
            {
                // Scrolling drops the hover and any pending press, so a press made before the
                // wheel cannot complete as a click after it.
                ClearItemMouseOn();
                m_mouseDowmItem = null;
                //获取当前渲染高度*0.125做为增量 
                int ipix = Convert.ToInt32(chatVScroll.VirtualHeight / 8);
                //获取滚动增量 
                ipix = (int)Math.Abs(e.Delta * 1.0 * Height / 360);
                // The step is |Delta| * Height / 360. One notch of Delta 120 on a 300-pixel-tall
                // control moves 100 pixels, and positive Delta scrolls up.
                if (e.Delta > 0)
                {
                    chatVScroll.Value = chatVScroll.Value - ipix;
                }
                if (e.Delta < 0)
                {
                    chatVScroll.Value = chatVScroll.Value + ipix;
                }
                Invalidate();
                base.OnMouseWheel(e);
            }
            catch
            {
            }
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            try
            {
                // Every press clears CurrentSelect, so it holds a name only after a right-click on
                // a Favourite item.
                CurrentSelect = "";
                if (e.Button == MouseButtons.Left)
                {
                    Focus();
                    // The slider test uses the raw client location, since the scroll bar does not
                    // move with the content; a hit starts a drag and records MouseDownY for it.
                    if (chatVScroll.SliderBounds.Contains(e.Location))
                    {
                        chatVScroll.IsMouseDown = true;
                        chatVScroll.MouseDownY = e.Y;
                        chatVScroll.IsMouseOnSlider = true;
                        Invalidate();
                        // This return leaves the method, so a slider press skips base.OnMouseDown
                        // and MouseDown subscribers are not raised for it.
                        return;
                    }
                    Point point = e.Location;
                    point.Y = point.Y + chatVScroll.Value;
                    // The pressed item is remembered for OnMouseUp; a press on empty space does
                    // not clear an earlier value.
                    foreach (ChatListExpressionItem citem in items)
                    {
                        if (citem != null)
                        {
                            if (citem.Bounds.Contains(point))
                            {
                                m_mouseDowmItem = citem;
                            }
                        }
                    }
                }
                if (e.Button == MouseButtons.Right)
                {
                    Point point = e.Location;
                    point.Y = point.Y + chatVScroll.Value;
                    // After this block CurrentSelectIndex is 0 when a Favourite item was hit and
                    // -1 otherwise; it does not hold the item's position in the list.
                    CurrentSelectIndex = -1; //-1
                    // Right-click selection happens only in Favourite mode, where CurrentSelect
                    // then holds the item's PicName.
                    if (this.m_CurrentType == ExpresssionType.Favourite)
                    {
                        foreach (ChatListExpressionItem citem in items)
                        {
                            if (citem != null)
                            {
                                if (citem.Bounds.Contains(point))
                                {
                                    CurrentSelectIndex++;
                                    CurrentSelect = citem.PicName;
                                    break;
                                }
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
        protected override void OnMouseUp(MouseEventArgs e)
        {
            try
            {
                // Releasing the left button always ends a slider drag; a release over the slider
                // then stops without testing items or raising base MouseUp.
                if (e.Button == MouseButtons.Left)
                {
                    chatVScroll.IsMouseDown = false;
                }
                if (chatVScroll.SliderBounds.Contains(e.Location))
                {
                    return;
                }
                foreach (ChatListExpressionItem citem in items)
                {
                    if (citem != null)
                    {
                        // This tests e.Location shifted by the scroll value; a click counts only
                        // when press and release land on the same item.
                        if (citem.Bounds.Contains(new Point(e.X, e.Y + chatVScroll.Value)))
                        {
                            if (citem.Equals(this.m_mouseDowmItem))
                            {
                                // ClickSend carries the item's frame image, with PicName in
                                // RobotID and IsFavourite set in Favourite mode; the three string
                                // arguments are empty.
                                ClickItemEventArgs ev = new ClickItemEventArgs("", "", "", citem.AnimateImg.Image);
                                ev.RobotID = citem.PicName;
                                if (this.CurrentType == ExpresssionType.Favourite)
                                {
                                    ev.IsFavourite = true;
                                }
                                if (ClickSend != null)
                                {
                                    ClickSend(this, ev);
                                }
                            }
                            // Any release over an item clears the pending press, whether or not it
                            // matched.
                            m_mouseDowmItem = null;
                        }
                    }
                }
            }
            catch
            {

            }
            base.OnMouseUp(e);
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            // Leaving the control drops the hover and the pending press, so a press started inside
            // cannot finish as a click outside.
            this.m_mouseOnItem = null;
            m_mouseDowmItem = null;
            chatVScroll.MouseEnter = false;
            Invalidate();
            base.OnMouseLeave(e);
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            // Taking focus on entry lets the control receive wheel messages without a click first.
            this.Focus();
            chatVScroll.MouseEnter = true;
            Invalidate();
            base.OnMouseEnter(e);
        }
        #endregion

        #region Dispose、自动生成代码
        protected override void Dispose(bool disposing)
        {
            // Only the designer container made in InitializeComponent is released here.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        #region 属性收集
        /// <summary>
        /// Item集合收集
        /// </summary>
        public class ChatListAtItemCollection : IList, ICollection, IEnumerable
        {
            /// <summary>
            /// count is the number of live items; m_arrItem may be longer, and IndexOf, CopyTo and
            /// enumeration read only its first count slots.
            /// </summary>
            private int count;
            private ChatListExpressionItem[] m_arrItem = null;

            #region 构造函数
            /// <summary>
            /// Each added item is given this owner, and the owner is invalidated after Add,
            /// AddRange, RemoveAt, Clear and Insert, so the grid repaints.
            /// </summary>
            private ExpressionPackage owner;
            public int Count   //元素个数
            {
                get
                {
                    return count;
                }
            }
            public ChatListAtItemCollection(ExpressionPackage owner)
            {
                this.owner = owner;
            }
            #endregion

            #region 内部方法
            /// <summary>
            /// 内部方法 - 确保空间
            /// </summary>
            /// <param name="elements"></param>
            private void EnsureSpace(int elements)
            {
                // The first allocation holds at least 4 items. Later growth takes the larger of
                // double the length and the exact need; for example 4 full slots plus 1 gives
                // max(5, 8) = 8.
                if (m_arrItem == null)
                {
                    m_arrItem = new ChatListExpressionItem[Math.Max(elements, 4)];
                    return;
                }
                if ((count + elements) > m_arrItem.Length)
                {
                    ChatListExpressionItem[] temp = new ChatListExpressionItem[Math.Max(count + elements, m_arrItem.Length * 2)];
                    m_arrItem.CopyTo(temp, 0);
                    m_arrItem = temp;
                }
            }
            #endregion

            #region 索引操作
            public int IndexOf(ChatListExpressionItem item)   //返回元素的索引
            {
                if (m_arrItem == null)
                {
                    return -1;
                }
                // Array.IndexOf compares with Equals and searches only the live part of the array.
                return Array.IndexOf(m_arrItem, item, 0, count);
            }
            public void Add(ChatListExpressionItem item)   //添加元素
            {
                if (item == null)
                {
                    throw new ArgumentNullException("Item cannot be null");
                }
                // Space is ensured before the duplicate check, so adding an item already present
                // may still grow the array while leaving count unchanged.
                EnsureSpace(1);
                // Duplicates are ignored without error.
                if (-1 == IndexOf(item))
                {
                    item.OwnerChatListBox = owner;
                    m_arrItem[count++] = item;
                    owner.Invalidate();
                }
            }
            public void AddRange(ChatListExpressionItem[] items)  //添加一个数组中的元素
            {
                if (items == null)
                {
                    throw new ArgumentNullException("Items cannot be null");
                }
                // A null element throws after earlier elements were already added; the finally
                // block still repaints for those.
                EnsureSpace(items.Length);
                try
                {
                    foreach (ChatListExpressionItem item in items)
                    {
                        if (item == null)
                        {
                            throw new ArgumentNullException("Item cannot be null");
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
            public void Remove(ChatListExpressionItem item)  //移除元素
            {
                int i = IndexOf(item);
                if (-1 != i)
                {
                    RemoveAt(i);
                }
            }
            public void RemoveAt(int index)  //根据索引移除元素
            {
                if (index < 0 || index >= count)
                {
                    throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                }
                // Items after index shift left by one slot, and count shrinks first so the loop
                // stops at the last live item.
                count--;
                for (int i = index, n = count; i < n; i++)
                {
                    m_arrItem[i] = m_arrItem[i + 1];
                }
                owner.Invalidate();
            }
            public void Clear()  //清除全部元素
            {
                // Dropping the array means the next Add allocates a fresh one of at least 4 slots.
                count = 0;
                m_arrItem = null;
                owner.Invalidate();
            }
            public void Insert(int index, ChatListExpressionItem item)  //插入元素
            {//index大于等于0小于长度
                try
                {
                    // index must already be in range, so Insert cannot append at the end. An
                    // out-of-range index or a null item is swallowed by the catch, and nothing
                    // changes.
                    if (index < 0 || index >= count)
                    {
                        throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                    }
                    if (item == null)
                    {
                        throw new ArgumentNullException("Item cannot be null");
                    }
                    EnsureSpace(1);
                    // Items from index upward move right by one slot, into the space EnsureSpace
                    // reserved.
                    for (int i = count; i > index; i--)
                    {
                        m_arrItem[i] = m_arrItem[i - 1];
                    }
                    item.OwnerChatListBox = owner;
                    m_arrItem[index] = item;
                    count++;
                    owner.Invalidate();
                }
                catch
                { }
            }
            public bool Contains(ChatListExpressionItem item)  //是否包含某个元素
            {
                return (IndexOf(item) != -1);
            }
            public void CopyTo(Array array, int index)  //复制到一个数组(将自己复制)
            {
                if (array == null)
                {
                    throw new ArgumentNullException("array cannot be null");
                }
                // Only the live items are copied; when no array exists yet, nothing is written.
                if (m_arrItem != null) Array.Copy(m_arrItem, 0, array, index, count);
            }
            public ChatListExpressionItem this[int index]  //索引器
            {
                get
                {
                    // Reads and writes go straight to the backing array, with no check against
                    // Count and no repaint, so callers must keep index below Count.
                    return m_arrItem[index];
                }
                set
                {
                    m_arrItem[index] = value;
                }
            }
            #endregion

            #region IList实现
            int IList.Add(Object value)  //添加
            {
                if (!(value is ChatListExpressionItem))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                Add((ChatListExpressionItem)value);
                // For a duplicate, Add ignores it and this returns the index of the item already
                // held.
                return IndexOf((ChatListExpressionItem)value);
            }
            void IList.Clear()  //清空
            {
                Clear();
            }
            bool IList.Contains(Object value)   //包含
            {
                if (!(value is ChatListExpressionItem))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                return Contains((ChatListExpressionItem)value);
            }
            int IList.IndexOf(Object value)   //返回索引
            {
                if (!(value is ChatListExpressionItem))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                return IndexOf((ChatListExpressionItem)value);
            }
            void IList.Insert(int index, Object value)   //插入
            {
                if (!(value is ChatListExpressionItem))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                Insert(index, (ChatListExpressionItem)value);
            }
            bool IList.IsFixedSize   //固定大小吗?
            {
                get
                {
                    return false;
                }
            }
            bool IList.IsReadOnly  //只读
            {
                get
                {
                    return false;
                }
            }
            void IList.Remove(Object value)  //移除值
            {
                if (!(value is ChatListExpressionItem))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                Remove((ChatListExpressionItem)value);
            }
            void IList.RemoveAt(int index)  //根据索引移除项
            {
                RemoveAt(index);
            }
            Object IList.this[int index]  //对象的索引
            {
                get
                {
                    return this[index];
                }
                set
                {
                    if (!(value is ChatListExpressionItem))
                    {
                        throw new ArgumentException("Value cannot convert to ListItem");
                    }
                    this[index] = (ChatListExpressionItem)value;
                }
            }
            #endregion

            #region ICollection实现
            void ICollection.CopyTo(Array array, int index)
            {
                CopyTo(array, index);
            }
            int ICollection.Count  //元素个数
            {
                get
                {
                    return count;
                }
            }
            bool ICollection.IsSynchronized   //s是否同步
            {
                get
                {
                    return true;
                }
            }
            Object ICollection.SyncRoot  //同步包装器
            {
                get
                {
                    return this;
                }
            }
            #endregion

            #region IEnumerable实现
            IEnumerator IEnumerable.GetEnumerator()
            {
                // Enumeration yields only the live items, in order; the foreach loops in the mouse
                // handlers walk the items through this.
                for (int i = 0; i < count; i++)
                {
                    yield return m_arrItem[i];
                }
            }
            #endregion
        }
        #endregion
    }
}
