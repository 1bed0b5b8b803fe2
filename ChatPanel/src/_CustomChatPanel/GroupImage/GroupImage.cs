/*
 * A WinForms control that paints group members as a wrapping grid of 50×62 tiles, each with a head
 * image and a centred nickname that is shortened with dots when too wide, scrolled vertically by a
 * ChatListVScroll. Items live in the nested GroupImageItemCollection, which invalidates the
 * control when items are added, inserted, removed or cleared. OnPaint then lays the tiles out left
 * to right and stores each item's Bounds, HeadRect and ImageClickRect in unscrolled coordinates.
 * The mouse handlers add the scroll value to the pointer to hit-test against those rectangles, so
 * hit-testing works only after a paint. OnClick raises ClickVScroll, and removes the item first
 * when an administrator hits its button.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace _CustomChatPanel.GroupImage
{
    /// <summary>
    /// 类型描述：GroupImage绘制界面
    /// </summary>
    public class GroupImage : Control
    {
        /// <summary>
        /// Each alias shares a value: ClickQingChuQunLiaoItem is ClickQingChu (0) and
        /// ClickHeaderImage is ClickCard (1), so handlers only ever see two distinct values.
        /// </summary>
        public enum GroupImageClickType
        {
            ClickQingChu = 0,
            ClickCard = 1,
            ClickQingChuQunLiaoItem = ClickQingChu,
            ClickHeaderImage = ClickCard
        }

        /// <summary>
        /// Carries the click kind and the member id and name read from the item. OnClick builds it
        /// before any removal, so a removed item's id and name still reach the handler.
        /// </summary>
        public class GroupImageClickEventArgs : EventArgs
        {
            public GroupImageClickType clicktype = GroupImageClickType.ClickCard;
            public string memid = "";
            public string name = "";
            public GroupImageClickEventArgs(GroupImageClickType clicktype1, string memid1, string name1)
            {
                clicktype = clicktype1;
                memid = memid1;
                name = name1;
            }
        }
        public delegate void ClickVScrollHandler(object sender, GroupImageClickEventArgs e);

        /// <summary>
        /// 滚动条
        /// </summary>
        private ChatListVScroll chatVScroll;

        /// <summary>
        /// 聊天项
        /// </summary>
        private GroupImageItemCollection items;

        /// <summary>
        /// The getter creates the collection if it is null, although the constructor already
        /// creates one.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GroupImageItemCollection Items
        {
            get
            {
                if (items == null)
                {
                    items = new GroupImageItemCollection(this);
                }
                return items;
            }
        }

        /// <summary>
        /// 鼠标所处的聊天项
        /// </summary>
        private GroupImageItem m_mouseOnItem;
        /// <summary>
        /// Holds the item whose button area the pointer is over. DrawListItem shows an item's
        /// ImageClick when it matches this field, m_mouseOnItem or selectItem.
        /// </summary>
        private GroupImageItem m_MouseOnClickItem;
        private GroupImageItem selectItem;//当前被选中的项



        /// <summary>
        /// Defaults to true. When true, OnMouseMove and OnClick treat the button area apart from
        /// the rest of the tile, and DrawListItem sets ImageClickRect for each item except the
        /// manager's.
        /// </summary>
        private bool m_IsGuanLiYuan = true;//标识是否是管理员
        public bool IsGuanLiYuan
        {
            get { return m_IsGuanLiYuan; }
            set { m_IsGuanLiYuan = value; }
        }

        /// <summary>
        /// Height of the upper, clickable band of a tile in OnClick; clicks on the 62 - 38 = 24
        /// pixels of nickname below it raise no event.
        /// </summary>
        private int ListHeight = 38;

        private Color itemColor = Color.Red;

        private int HeadImageHeight = 38;//头像的高度设置

        private int LeftMargin = 6;//左边距

        private int MiddleHorizontalMargin = 8;//水平方向上的项的间距
        private int MiddleVerticalMargin = 7;//垂直方向上的项的间距
        /// <summary>
        /// Tile size. The width of 50 is also the nickname box width, and the 62 - 38 = 24 pixels
        /// left under the head are the box height.
        /// </summary>
        private Size SizeItem = new Size(50, 62);//宽度是固定的
        private Font FontNick = new Font("微软雅黑", 9f);

        /// <summary>
        /// DrawListItem skips setting ImageClickRect for the item whose Memid equals this id.
        /// </summary>
        private string m_ManagerMemid = "";

        public string ManagerMemid
        {
            get { return m_ManagerMemid; }
            set { m_ManagerMemid = value; }
        }

        public GroupImage()
        {
            this.InitializeComponent();
            this.Size = new Size(150, 250);
            this.items = new GroupImageItemCollection(this);
            this.chatVScroll = new ChatListVScroll(this);
            this.BackColor = Color.White;
            this.ForeColor = Color.DarkOrange;
            // Parses hex f7 to 247 for each channel, giving the light grey of the brush that
            // OnPaint creates.
            this.itemColor = Color.FromArgb(Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16));

            // Double-buffered user painting with ResizeRedraw, so a width change repaints and
            // re-runs the tile layout in OnPaint.
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer |
          ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
        }



        /// <summary>
        /// Draws one tile at rectItem, which is already in unscrolled coordinates because OnPaint
        /// translated the Graphics, and records the rectangles that are later hit-tested. For a
        /// tile at (0,0) the head goes at (6,0,38,38) and the button rect at (38,32,12,12),
        /// overlapping the head's lower right corner.
        /// </summary>
        protected virtual void DrawListItem(Graphics g, GroupImageItem Item, Rectangle rectItem, SolidBrush sb)
        {
            Bitmap bmp = new Bitmap(Item.HeadImage);
            Image img = (Image)Item.HeadImage.Clone();
            Item.HeadRect = new Rectangle(LeftMargin + rectItem.X, rectItem.Top, HeadImageHeight, HeadImageHeight);
            //绘制头像
            g.DrawImage(img, Item.HeadRect);
            img.Dispose();
            bmp.Dispose();
            // The manager's item, and every item when not an administrator, keeps whatever
            // ImageClickRect it already had, which is empty unless it was set earlier.
            if (m_IsGuanLiYuan && m_ManagerMemid != Item.Memid)
            {
                Item.ImageClickRect = new Rectangle(rectItem.Location.X + rectItem.Width - 12, rectItem.Location.Y + HeadImageHeight - 6, 12, 12);
            }
            // The button image is drawn only for the hovered, button-hovered or selected item;
            // which image that is gets chosen in OnMouseMove.
            if (Item.Equals(m_mouseOnItem) || Item.Equals(m_MouseOnClickItem) || Item.Equals(selectItem))
            {
                if (Item.ImageClick != null)
                    g.DrawImage(Item.ImageClick, Item.ImageClickRect);
            }


            sb = new SolidBrush(Color.Black);
            //包围昵称的矩形
            RectangleF rectNick = new Rectangle(new Point(rectItem.X, rectItem.Y + HeadImageHeight), new Size(SizeItem.Width, SizeItem.Height - HeadImageHeight));

            #region 检查窗体控制范围，超出范围可以使用三个点...代替展示。

            // The nickname box is 50 wide and 24 high under the head. A name narrower than 50 is
            // centred as is. Otherwise characters are added one at a time while the prefix stays
            // within 50 minus the width of "...". The last prefix that fits gets "..." appended,
            // and the result is measured again to centre it.
            SizeF sizeF = g.MeasureString(Item.NickName, FontNick);
            float textX = 0;
            float textY = 0;
            if (sizeF.Width < rectNick.Width)
            {
                Item.ShowNickContent = Item.NickName;
                //在矩形中居中展示 添加昵称
                textX = rectNick.Location.X + (rectNick.Width - sizeF.Width) / 2;
                textY = rectNick.Location.Y + (rectNick.Height - sizeF.Height) / 2;
            }
            else
            {
                // If not even the first character fits, showTxt keeps this starting "..." and the
                // shown text becomes six dots.
                string showTxt = "...";
                SizeF ellipsisSize = g.MeasureString(showTxt, FontNick);
                string tempNickName = "";
                for (int i = 0; i < Item.NickName.Length; i++)
                {
                    tempNickName += Item.NickName[i];
                    sizeF = g.MeasureString(tempNickName, FontNick);
                    if (sizeF.Width > rectNick.Width - ellipsisSize.Width)
                    {
                        break;
                    }
                    showTxt = tempNickName;
                }
                Item.ShowNickContent = showTxt + "...";
                sizeF = g.MeasureString(Item.ShowNickContent, FontNick);
                textX = rectNick.Location.X + (rectNick.Width - sizeF.Width) / 2;
                textY = rectNick.Location.Y + (rectNick.Height - sizeF.Height) / 2;
            }
            #endregion
            sb.Color = Color.Black;
            g.DrawString(Item.ShowNickContent, FontNick, sb, new PointF(textX, textY));

        }
        /// <summary>
        /// Each wheel event moves the scroll value by VirtualHeight / 8, up for a positive Delta
        /// and down for a negative one, whatever the size of Delta.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            int i = Convert.ToInt32(this.chatVScroll.VirtualHeight / 8);
            if (e.Delta > 0)
            {
                this.chatVScroll.Value -= i;
            }
            if (e.Delta < 0)
            {
                this.chatVScroll.Value += i;
            }
            Invalidate();
            base.OnMouseWheel(e);
        }
        /// <summary>
        /// Raised from OnClick for a click on a tile's upper band: with ClickQingChu after a
        /// removal, ClickCard otherwise.
        /// </summary>
        public event ClickVScrollHandler ClickVScroll;

        /// <summary>
        /// 清除按钮
        /// </summary>
        private Image m_QingChuStatus1;
        /// <summary>
        /// Image that OnMouseMove assigns to a hovered item's ImageClick when the pointer is off
        /// its button area, or for any hovered item when not an administrator.
        /// </summary>
        public Image QingChuStatus1
        {
            get { return m_QingChuStatus1; }
            set { m_QingChuStatus1 = value; }
        }

        /// <summary>
        /// 启用按钮
        /// </summary>
        private Image m_QingChuStatus2;
        /// <summary>
        /// Image assigned when an administrator's pointer is over an item's button area.
        /// </summary>
        public Image QingChuStatus2
        {
            get { return m_QingChuStatus2; }
            set { m_QingChuStatus2 = value; }
        }

        /// <summary>
        /// 展示删除的状态图片
        /// </summary>
        private Image m_QingChuStatus3;
        public Image QingChuStatus3
        {
            get { return m_QingChuStatus3; }
            set { m_QingChuStatus3 = value; }
        }

        /// <summary>
        /// 鼠标左键被点击
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Invalidates the old item's area, moved into client coordinates by subtracting the scroll
        /// value, before dropping the reference, so the next paint erases its button image. The two
        /// Clear methods below do the same for their own fields.
        /// </summary>
        private void ClearItemMouseOn()
        {
            if (this.m_mouseOnItem != null)
            {
                Invalidate(new Rectangle(this.m_mouseOnItem.Bounds.X, this.m_mouseOnItem.Bounds.Y - chatVScroll.Value, this.m_mouseOnItem.Bounds.Width, this.m_mouseOnItem.Bounds.Height));
                this.m_mouseOnItem = null;
            }
        }

        private void ClearItemSelected()
        {
            if (this.selectItem != null)
            {
                Invalidate(new Rectangle(this.selectItem.Bounds.X, this.selectItem.Bounds.Y - chatVScroll.Value, this.selectItem.Bounds.Width, this.selectItem.Bounds.Height));
                this.selectItem = null;
            }
        }

        private void ClearItemMouseOnQingChu()
        {
            if (this.m_MouseOnClickItem != null)
            {
                Invalidate(new Rectangle(this.m_MouseOnClickItem.Bounds.X, this.m_MouseOnClickItem.Bounds.Y - chatVScroll.Value, this.m_MouseOnClickItem.Bounds.Width, this.m_MouseOnClickItem.Bounds.Height));
                this.m_MouseOnClickItem = null;
            }
        }

        /// <summary>
        /// 鼠标左键按下之后弹开
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Clears the drag flag, so OnMouseMove goes back to hover tracking and OnClick to
            // hit-testing.
            if (e.Button == MouseButtons.Left)
            {
                chatVScroll.IsMouseDown = false;
            }
            base.OnMouseUp(e);
        }

        #region 当鼠标单击
        //判断是更改头像还是更改昵称
        private Point m_ptMousePos;

        /// <summary>
        /// Uses the point stored by the last OnMouseMove, shifted by the current scroll value to
        /// compare with Bounds.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (chatVScroll.IsMouseDown)
            {
                return;
            }
            if (this.chatVScroll.ShouldBeDraw && this.chatVScroll.Bounds.Contains(this.m_ptMousePos))
            {
                this.chatVScroll.MoveSliderToLocation(this.m_ptMousePos.Y);
            }
            //处理选中或者取消选中的操作
            Point pt = new Point(m_ptMousePos.X, m_ptMousePos.Y + chatVScroll.Value);
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i] != null)
                {
                    if (items[i].Bounds.Contains(pt))
                    {
                        // Only the top ListHeight (38) pixels of a tile count. With scroll value
                        // 80, a click at client y 10 tests y 90, which is inside the second row's
                        // band from 69 to 107. A click at client y 40 tests y 120, which falls on
                        // that row's nickname and is ignored.
                        if (new Rectangle(items[i].Bounds.Left, items[i].Bounds.Top, items[i].Bounds.Width, ListHeight).Contains(pt))
                        {
                            GroupImageClickEventArgs msgE = new GroupImageClickEventArgs(GroupImageClickType.ClickCard, items[i].Memid, items[i].NickName);
                            if (m_IsGuanLiYuan)//判断是否是管理员
                            {
                                // ImageClickRect is in unscrolled coordinates, like pt. RemoveAt
                                // shifts the later items down and invalidates the control; the
                                // loop then breaks, so it never visits the shifted items with the
                                // old index.
                                if (items[i].ImageClickRect.Contains(pt))//是点击删除按钮操作--》》》只有管理员可以进行删除操作
                                {
                                    this.Items.RemoveAt(i);
                                    msgE.clicktype = GroupImageClickType.ClickQingChu;
                                }
                                else
                                {
                                    msgE.clicktype = GroupImageClickType.ClickCard;
                                }
                                // Drops two of the references that make DrawListItem show a button
                                // image, including the removed item's button-hover reference.
                                this.selectItem = null;
                                this.m_MouseOnClickItem = null;
                                Invalidate();
                                if (ClickVScroll != null)
                                {
                                    //触发删除图片的事件
                                    ClickVScroll(this, msgE);
                                }
                                break;
                            }
                            else//不是管理员的所有事件  只是头像单击事件
                            {
                                // Without administrator rights, every hit on the band reports
                                // ClickCard and nothing is removed.
                                msgE.clicktype = GroupImageClickType.ClickCard;
                                this.selectItem = null;
                                Invalidate();
                                if (ClickVScroll != null)
                                {
                                    //触发头像单击的事件
                                    ClickVScroll(this, msgE);
                                }
                                break;
                            }
                        }
                    }
                }
            }

            base.OnClick(e);
        }

        /// <summary>
        /// Stores the pointer for OnClick. While the slider is being dragged, the method only moves
        /// the slider. Over a visible scroll bar it clears all item hover state. Elsewhere it finds
        /// the first tile under the pointer, makes it the hovered or button-hovered item, and sets
        /// its ImageClick and the cursor.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            this.m_ptMousePos = e.Location;
            if (chatVScroll.IsMouseDown)
            {
                chatVScroll.MoveSliderFromLocation(e.Y);
            }
            else
            {
                if (this.chatVScroll.ShouldBeDraw && this.chatVScroll.Bounds.Contains(this.m_ptMousePos))
                {
                    ClearItemMouseOn();
                    ClearItemSelected();
                    ClearItemMouseOnQingChu();
                    if (this.chatVScroll.SliderBounds.Contains(this.m_ptMousePos))
                    {
                        this.chatVScroll.IsMouseOnSlider = true;
                    }
                }
                else
                {
                    chatVScroll.ClearAllMouseOn();//隐藏显示出来的滚动条
                    // Shifts the point into unscrolled coordinates to match Bounds and
                    // ImageClickRect. The stored point stays in client coordinates.
                    Point pt = new Point(m_ptMousePos.X, m_ptMousePos.Y + chatVScroll.Value);//相对于控件而讲是未滚动状态下的值
                    for (int i = 0, j = this.items.Count; i < j; i++)
                    {
                        if (this.items[i].Bounds.Contains(pt))
                        {
                            if (new Rectangle(items[i].Bounds.Left, items[i].Bounds.Top - chatVScroll.Value, items[i].Bounds.Width, items[i].Bounds.Height).Contains(e.Location))
                            {
                                // Each branch clears all three hover fields first, which
                                // invalidates their old areas, so at most one item shows a button
                                // at a time.
                                if (m_IsGuanLiYuan)//判断是否是管理员
                                {
                                    // Over the button area, an administrator gets the
                                    // QingChuStatus2 image and a hand cursor, and the item goes
                                    // into m_MouseOnClickItem instead of m_mouseOnItem.
                                    if (items[i].ImageClickRect.Contains(pt))
                                    {
                                        //绘制选中状态
                                        items[i].ImageClick = QingChuStatus2;
                                        ClearItemSelected();
                                        ClearItemMouseOn();
                                        ClearItemMouseOnQingChu();
                                        this.m_MouseOnClickItem = items[i];
                                        this.Cursor = Cursors.Hand;
                                    }
                                    else
                                    {
                                        ClearItemSelected();
                                        ClearItemMouseOn();
                                        ClearItemMouseOnQingChu();
                                        items[i].ImageClick = QingChuStatus1;
                                        this.m_mouseOnItem = items[i];
                                        this.Cursor = Cursors.Arrow;
                                    }
                                }
                                else//如果不是管理员
                                {
                                    items[i].ImageClick = QingChuStatus1;
                                    ClearItemSelected();
                                    ClearItemMouseOn();
                                    ClearItemMouseOnQingChu();
                                    this.m_mouseOnItem = items[i];
                                    this.Cursor = Cursors.Arrow;
                                }
                                // Repaints only this tile, in client coordinates, and returns
                                // before base.OnMouseMove, so MouseMove subscribers get no event
                                // while the pointer is over a tile.
                                Invalidate(new Rectangle(items[i].Bounds.X, items[i].Bounds.Y - chatVScroll.Value, items[i].Bounds.Width, items[i].Bounds.Height));
                                return;
                            }
                        }
                    }
                    // The pointer is between or below the tiles: arrow cursor and no hover state.
                    this.Cursor = Cursors.Arrow;
                    #region 如果鼠标不指向滚动条，需要收缩显示出来的删除按钮
                    ClearItemSelected();
                    ClearItemMouseOn();
                    ClearItemMouseOnQingChu();
                    #endregion
                }
            }

            base.OnMouseMove(e);
        }
        #endregion

        #region 自绘界面
        /// <summary>
        /// Translating by minus the scroll value lets the tiles be laid out at unscrolled
        /// positions, which become each item's Bounds; the mouse handlers undo the shift by adding
        /// the value back.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TranslateTransform(0, -this.chatVScroll.Value);
            // With no items, nothing is painted, not even the scroll bar, and VirtualHeight keeps
            // its last value.
            if (this.items != null && this.items.Count > 0)
            {
                Rectangle rectItem = new Rectangle(0, 0, SizeItem.Width, SizeItem.Height);
                SolidBrush sb = new SolidBrush(itemColor);
                try
                {
                    for (int i = 0, j = this.items.Count; i < j; i++)
                    {
                        DrawListItem(g, items[i], rectItem, sb);
                        //绑定当前项的边界
                        items[i].Bounds = new Rectangle(rectItem.Location, rectItem.Size);

                        //判断定位下一个的X和Y的坐标
                        if ((rectItem.Location.X) + SizeItem.Width * 2 + MiddleHorizontalMargin < Width - 9)
                        {
                            rectItem.X = rectItem.X + SizeItem.Width + MiddleHorizontalMargin;
                        }
                        else
                        {
                            rectItem.X = 0;
                            rectItem.Y = rectItem.Y + SizeItem.Height + MiddleVerticalMargin;
                        }
                    }


                    #region 设置滚动条相关
                    // The scroll bar is drawn without the translation, so it stays fixed in client
                    // coordinates.
                    g.ResetTransform();

                    if (this.items != null && this.items.Count > 0)
                    {
                        // rectItem now holds the slot after the last tile, so VirtualHeight is
                        // that slot's bottom minus 38. Example with three tiles at width 150: the
                        // next slot is at (58,69), its bottom is 131, and VirtualHeight becomes
                        // 93.
                        this.chatVScroll.VirtualHeight = rectItem.Bottom - HeadImageHeight;
                    }

                    if (this.chatVScroll.ShouldBeDraw)
                    {
                        this.chatVScroll.ReDrawScroll(g);
                    }

                    #endregion
                }
                catch
                {
                }
                finally
                {
                    // The brush is disposed even when drawing throws.
                    sb.Dispose();
                }
            }
        }
        #endregion

        /// <summary>
        /// Clears the item hover and the scroll-bar highlight and repaints the whole control;
        /// selectItem and m_MouseOnClickItem are left unchanged.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            this.chatVScroll.MouseEnter = false;
            ClearItemMouseOn();
            this.chatVScroll.ClearAllMouseOn();
            Invalidate();
            base.OnMouseLeave(e);
        }


        /// <summary>
        /// Tells the scroll bar the pointer is inside and repaints the whole control.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            this.chatVScroll.MouseEnter = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases the designer container that InitializeComponent creates, but only when
        /// disposing.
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
            this.components = new System.ComponentModel.Container();

        }

        /// <summary>
        /// Array-backed list of GroupImageItem. m_arrItem holds the items in slots 0 to count - 1
        /// and grows through EnsureSpace. Add and AddRange reject nulls, skip items already present
        /// and set each new item's OwnerChatListBox; the changes then invalidate the owner.
        /// </summary>
        public class GroupImageItemCollection : IList, ICollection, IEnumerable
        {
            #region 属性
            private int count;

            public int Count
            {
                get { return this.count; }
            }
            #endregion
            /// <summary>
            /// 聊天项字段，暂时是GroupImageItem类型
            /// </summary>
            private GroupImageItem[] m_arrItem;

            /// <summary>
            /// 拥有者.
            /// </summary>
            private GroupImage owner;

            public GroupImageItemCollection(GroupImage owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The first call allocates max(elements, 4) slots. Later growth takes the larger of
            /// count + elements and double the length. Example: with count 4 in 4 slots, adding 1
            /// gives 8 slots, while AddRange of 10 gives 14.
            /// </summary>
            private void EnsureSpace(int elements)
            {
                if (m_arrItem == null)
                {
                    m_arrItem = new GroupImageItem[Math.Max(elements, 4)];
                    return;
                }

                if ((count + elements) > this.m_arrItem.Length)
                {
                    GroupImageItem[] extendDoorItem = new GroupImageItem[Math.Max(count + elements, m_arrItem.Length * 2)];
                    m_arrItem.CopyTo(extendDoorItem, 0);
                    m_arrItem = extendDoorItem;
                }
            }

            #region 定义GroupImageItemCollection相关的方法

            public int IndexOf(GroupImageItem item)
            {
                if (m_arrItem == null)
                {
                    return -1;
                }
                // Searches only the first count slots. It compares with Equals, which for
                // GroupImageItem as shown is reference equality.
                return Array.IndexOf(m_arrItem, item, 0, count);
            }

            public void Add(GroupImageItem item)
            {
                if (item == null)
                {
                    throw new ArgumentNullException("Item cannot be null");
                }
                EnsureSpace(1);

                // Adding an item that is already present does nothing, not even a repaint,
                // although EnsureSpace has still run.
                if (-1 == IndexOf(item))
                {
                    //将当前聊天控件的所有者赋值为当前项的拥有者
                    item.OwnerChatListBox = (owner);
                    //赋值然后自增1
                    this.m_arrItem[count++] = item;
                    owner.Invalidate();
                }
            }

            public void AddRange(GroupImageItem[] items)
            {
                if (items == null)
                {
                    throw new ArgumentNullException("Items cannot be null");
                }
                // Space for the whole array is reserved up front. A null element throws after the
                // earlier elements were added, and the finally still repaints.
                EnsureSpace(items.Length);
                try
                {
                    foreach (GroupImageItem item in items)
                    {
                        if (item == null)
                        {
                            throw new ArgumentNullException("Item cannot be null");
                        }

                        if (-1 == IndexOf(item))
                        {
                            item.OwnerChatListBox = (owner);
                            this.m_arrItem[count++] = item;
                        }
                    }
                }
                finally
                {
                    owner.Invalidate();
                }
            }

            public void Remove(GroupImageItem item)
            {
                int index = IndexOf(item);
                if (-1 != index)
                {
                    this.RemoveAt(index);
                }
            }

            public void RemoveAt(int index)
            {
                if (index < 0 || index >= count)
                {
                    throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                }
                // Decrementing first makes j the new count, so the loop moves the slots after
                // index one place down. Example: with count 5, RemoveAt(1) moves slots 2, 3 and 4
                // to 1, 2 and 3.
                count--;

                for (int i = index, j = count; i < j; i++)
                {
                    this.m_arrItem[i] = this.m_arrItem[i + 1];
                }

                owner.Invalidate();
            }

            public void Clear()
            {
                count = 0;
                // Dropping the array makes EnsureSpace start again with four slots on the next
                // add.
                this.m_arrItem = null;
                owner.Invalidate();
            }

            public void Insert(int index, GroupImageItem item)
            {
                // Index must be an existing position, so inserting into an empty list or at index
                // count throws; Add appends instead. Duplicates are not checked here.
                if (index < 0 || index >= count)
                {
                    throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                }
                if (item == null)
                {
                    throw new ArgumentNullException("Item cannot be null");
                }
                EnsureSpace(1);

                // Shifts slots index to count - 1 up by one, working from the end so that no slot
                // is overwritten before it is copied.
                for (int i = count; i > index; i--)
                {
                    this.m_arrItem[i] = this.m_arrItem[i - 1];
                }
                item.OwnerChatListBox = (owner);
                m_arrItem[index] = item;
                count++;
                owner.Invalidate();
            }

            public bool Contains(GroupImageItem item)
            {
                return (-1 != IndexOf(item));
            }

            public void CopyTo(Array array, int index)
            {
                if (array == null)
                {
                    throw new ArgumentNullException("array cannot be null");
                }
                if (this.m_arrItem != null) Array.Copy(this.m_arrItem, 0, array, index, this.count);
            }

            public GroupImageItem this[int index]
            {
                get
                {
                    if (index < 0 || index >= count)
                    {
                        throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                    }
                    return this.m_arrItem[index];
                }

                // Stores the item without setting OwnerChatListBox, checking for duplicates or
                // invalidating the owner.
                set
                {
                    if (index < 0 || index >= count)
                    {
                        throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                    }
                    this.m_arrItem[index] = value;
                }
            }

            int IList.Add(object value)
            {
                if (!(value is GroupImageItem))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                Add((GroupImageItem)value);
                // Returns the item's position; for a duplicate that Add skipped, this is its
                // existing position.
                return IndexOf((GroupImageItem)value);
            }

            void IList.Clear()
            {
                Clear();
            }

            bool IList.Contains(object value)
            {
                if (!(value is GroupImageItem))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                return Contains((GroupImageItem)value);
            }

            int IList.IndexOf(object value)
            {
                if (!(value is GroupImageItem))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                return IndexOf((GroupImageItem)value);
            }

            void IList.Insert(int index, object value)
            {
                if (!(value is GroupImageItem))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                Insert(index, (GroupImageItem)value);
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
                if (!(value is GroupImageItem))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                Remove((GroupImageItem)value);
            }

            void IList.RemoveAt(int index)
            {
                RemoveAt(index);
            }

            object IList.this[int index]
            {
                get
                {
                    return this[index];
                }

                set
                {
                    if (!(value is GroupImageItem))
                    {
                        throw new ArgumentException("Value cannot convert to ListItem");
                    }
                    this[index] = (GroupImageItem)value;
                }
            }

            void ICollection.CopyTo(Array array, int index)
            {
                CopyTo(array, index);
            }

            int ICollection.Count
            {
                get { return this.count; }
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
            /// Yields the live array slots one by one and reads count at each step, so changes made
            /// during enumeration are seen.
            /// </summary>
            IEnumerator IEnumerable.GetEnumerator()
            {
                for (int i = 0; i < count; i++)
                {
                    yield return m_arrItem[i];
                }
            }


            #endregion
        }
    }
}
