/*
 * Draws a scrollable, owner-painted detail panel from an ordered list of GroupDetailItem rows and
 * turns mouse activity on them into ClickVScroll events. OnPaint walks the items in order and
 * derives each rectangle from the previous one: full-width rows, or a wrapping grid of 50x62 cells
 * for HeadImage items. DrawListItem paints each kind and records its Bounds and ImageClickRect in
 * content coordinates. The mouse handlers hit-test those rectangles against m_ptMousePos shifted
 * by the scroll value, so a row can only be hit after it has been painted. Hover, pointer-on-icon
 * and pressed items live in m_mouseOnItem, m_MouseOnClickItem and selectItem.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using _CustomChatPanel;
using ImageOperation = _CUSTOM_CONTROLS.ImageOperation1;

namespace _ChatPanel.ChatSet
{
	/// <summary>
	/// 群详情
	/// 新版第一行头像栏，仅头像突出第一行，名称行按照附件效果样式展示
	//上一行布局上下间距  17px  10个头像一行
	//头像  左右间距要有20.5px          上下间距要有20.5px
	//尺寸  50*50
    /// </summary>
    public class GroupDeatail : Control
    {
        /// <summary>
        /// Signature of the one outgoing event. The args object names what was hit and carries the
        /// ids the listener needs.
        /// </summary>
        public delegate void ClickVScrollHandler(object sender, GroupDetailItemClickEventArgs e);

        /// <summary>
        /// Raised from OnMouseUp for head images and the exit button, from OnClick for the text
        /// rows, check row and search box, and from OnMouseMove with Move while the slider is
        /// dragged during an edit.
        /// </summary>
        public event ClickVScrollHandler ClickVScroll;

        /// <summary>
        /// The kind of a row. It selects both how DrawListItem paints the item and how each mouse
        /// handler treats it. HeadImage items are placed in a wrapping grid by OnPaint; every other
        /// kind gets its own horizontal row.
        /// </summary>
        public enum GroupDetailItemState
        {
            Title,
            QunZhu,
            MyNickName,
            QunTitle,
            Label,
            Check,
            SearchBox,
			HeadImage,   //头像
			Exit,         //退出按钮
        }

        /// <summary>
        /// The value put in clicktype. ClickQingChu comes from releasing on an admin's head icon,
        /// ClickCard from releasing elsewhere on a head, ClickCheck replaces InfoSet for the check
        /// row, and Move comes from dragging the slider while an editor is open.
        /// </summary>
        public enum GroupImageClickType
        {
            ClickQingChu,
            ClickCard,
            ClickSearchBox,
            XiuGaiQunBeiZhu,
            ZhuanRangQunZhu,
            AddMember,
            XiuGaiMyNickName,
            Close,
            Exit,
		   Move,
            ClickCheck,
            InfoSet,
        }

        /// <summary>
        /// Payload of ClickVScroll. Handlers fill in GroupID, Qunrect and isdepartment after
        /// construction, so only the fields relevant to the clicktype hold meaningful values.
        /// </summary>
        public class GroupDetailItemClickEventArgs : EventArgs
        {
			public bool isdepartment = false;
			public GroupImageClickType clicktype = GroupImageClickType.ClickCard;
            public string memid = "";
            public string name = "";
            /// <summary>
            /// Set for title, nickname and search-box clicks to the row's Bounds with the scroll
            /// value subtracted, so it is in client coordinates at the moment of the click.
            /// </summary>
            public Rectangle Qunrect = new Rectangle(0, 0, 0, 0);
            public Rectangle MyNickNamerect = new Rectangle(0, 0, 0, 0);
            public Rectangle SearchBox = new Rectangle(0, 0, 0, 0);
            public string GroupID = "";

            /// <summary>
            /// Leaves GroupID empty; the mouse handlers assign it afterwards where the listener
            /// needs it.
            /// </summary>
            public GroupDetailItemClickEventArgs(GroupImageClickType clicktype1,string memid1,string name1)
            {
				clicktype = clicktype1;
				memid = memid1;
				name = name1;
			}

            /// <summary>
            /// The argument order differs from the other constructor: group id comes second and
            /// memid last. OnClick uses this form for ClickCheck and puts "1" or "0" in memid for
            /// the new checked state.
            /// </summary>
            public GroupDetailItemClickEventArgs(GroupImageClickType clicktype1, string groupid1, string name1, string memid1)
            {
				clicktype = clicktype1;
				GroupID = groupid1;
				name = name1;
				memid = memid1;
			}
        }

        /// <summary>
        /// 条目集合
        /// </summary>
        public class GroupDetailItemCollection : IList, ICollection, IEnumerable
        {
            /// <summary>
            /// Number of live items. m_arrItem can be longer, with null slots after index count-1.
            /// </summary>
            private int count = 0;
            private GroupDetailItem[] m_arrItem;
            /// <summary>
            /// Every mutating method invalidates this control, and Add, AddRange and Insert set
            /// each item's OwnerChatListBox to it.
            /// </summary>
            private GroupDeatail owner;

            public int Count
            {
                get { return count; }
            }

            /// <summary>
            /// The owner must be non-null, because every mutation calls owner.Invalidate.
            /// </summary>
            public GroupDetailItemCollection(GroupDeatail owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// 确保数组空间足够
            /// </summary>
            private void EnsureSpace(int elements)
            {
                // The first allocation holds at least 4 slots. Growth takes the larger of the
                // needed size and double the current size. Example: 4 of 4 used plus 1 more gives
                // 8 slots; 4 of 4 used plus AddRange of 10 gives max(14, 8) = 14.
                if (m_arrItem == null)
                {
                    m_arrItem = new GroupDetailItem[Math.Max(elements, 4)];
                }
                else if (count + elements > m_arrItem.Length)
                {
                    GroupDetailItem[] arrTemp = new GroupDetailItem[Math.Max(count + elements, m_arrItem.Length * 2)];
                    m_arrItem.CopyTo(arrTemp, 0);
                    m_arrItem = arrTemp;
                }
            }

            /// <summary>
            /// Searches the whole backing array, not just the first count slots, using
            /// Array.IndexOf's equality. Returns -1 when nothing was ever allocated.
            /// </summary>
            public int IndexOf(GroupDetailItem item)
            {
                if (m_arrItem == null)
                    return -1;
                return Array.IndexOf<GroupDetailItem>(m_arrItem, item);
            }

            /// <summary>
            /// A null item throws. An item already present is ignored without an error or a
            /// repaint. Space is ensured before the duplicate test, so the array may grow even when
            /// nothing is added.
            /// </summary>
            public void Add(GroupDetailItem item)
            {
                if (item == null)
                    throw new ArgumentNullException("Item cannot be null");
                EnsureSpace(1);
                if (IndexOf(item) == -1)
                {
                    item.OwnerChatListBox = owner;
                    m_arrItem[count++] = item;
                    owner.Invalidate();
                }
            }

            /// <summary>
            /// Capacity for the whole array is reserved up front. A null element throws partway
            /// through and leaves the earlier elements added; the finally block still repaints.
            /// Repeats inside the array are skipped because IndexOf sees the ones just stored.
            /// </summary>
            public void AddRange(GroupDetailItem[] items)
            {
                if (items == null)
                    throw new ArgumentNullException("Items cannot be null");
                EnsureSpace(items.Length);
                try
                {
                    foreach (GroupDetailItem item in items)
                    {
                        if (item == null)
                            throw new ArgumentNullException("Item cannot be null");
                        if (IndexOf(item) == -1)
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

            /// <summary>
            /// Does nothing when the item is not in the collection.
            /// </summary>
            public void Remove(GroupDetailItem item)
            {
                int index = IndexOf(item);
                if (index != -1)
                    RemoveAt(index);
            }

            /// <summary>
            /// Valid indexes are 0 to count-1; anything else throws IndexOutOfRangeException.
            /// </summary>
            public void RemoveAt(int index)
            {
                if (index < 0 || index >= count)
                    throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                // Shifting left overwrites the removed slot. The last live slot is then nulled so
                // the array holds no stale reference that IndexOf could still find.
                count--;
                for (int i = index; i < count; i++)
                {
                    m_arrItem[i] = m_arrItem[i + 1];
                }
                m_arrItem[count] = null;
                owner.Invalidate();
            }

            /// <summary>
            /// Drops the array instead of nulling slots; the next Add allocates a fresh array of 4.
            /// </summary>
            public void Clear()
            {
                count = 0;
                m_arrItem = null;
                owner.Invalidate();
            }

            /// <summary>
            /// The index must refer to an existing item (0 to count-1), so Insert cannot append at
            /// the end and always throws on an empty collection. Unlike Add, it does not look for
            /// an item that is already present.
            /// </summary>
            public void Insert(int index, GroupDetailItem item)
            {
                if (index < 0 || index >= count)
                    throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                if (item == null)
                    throw new ArgumentNullException("Item cannot be null");
                EnsureSpace(1);
                // Shifts right from the end down to index. This needs the free slot at position
                // count that EnsureSpace(1) guarantees.
                for (int i = count; i > index; i--)
                {
                    m_arrItem[i] = m_arrItem[i - 1];
                }
                item.OwnerChatListBox = owner;
                m_arrItem[index] = item;
                count++;
                owner.Invalidate();
            }

            /// <summary>
            /// Uses the same whole-array search as IndexOf.
            /// </summary>
            public bool Contains(GroupDetailItem item)
            {
                return IndexOf(item) != -1;
            }

            public void CopyTo(Array array, int index)
            {
                if (array == null)
                    throw new ArgumentNullException("array cannot be null");
                // Copies only the live slots. An empty collection copies nothing.
                if (m_arrItem != null) Array.Copy(m_arrItem, 0, array, index, count);
            }

            /// <summary>
            /// The setter stores the value without setting OwnerChatListBox or repainting, unlike
            /// Add and Insert.
            /// </summary>
            public GroupDetailItem this[int index]
            {
                get
                {
                    if (index < 0 || index >= count)
                        throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                    return m_arrItem[index];
                }
                set
                {
                    if (index < 0 || index >= count)
                        throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                    m_arrItem[index] = value;
                }
            }

            /// <summary>
            /// Returns the item's position after Add. For an item that was already present this is
            /// its existing index, because Add ignores duplicates.
            /// </summary>
            int IList.Add(object value)
            {
                if (!(value is GroupDetailItem))
                    throw new ArgumentException("Value cannot convert to ListItem");
                Add((GroupDetailItem)value);
                return IndexOf((GroupDetailItem)value);
            }

            void IList.Clear()
            {
                Clear();
            }

            bool IList.Contains(object value)
            {
                if (!(value is GroupDetailItem))
                    throw new ArgumentException("Value cannot convert to ListItem");
                return Contains((GroupDetailItem)value);
            }

            int IList.IndexOf(object value)
            {
                if (!(value is GroupDetailItem))
                    throw new ArgumentException("Value cannot convert to ListItem");
                return IndexOf((GroupDetailItem)value);
            }

            void IList.Insert(int index, object value)
            {
                if (!(value is GroupDetailItem))
                    throw new ArgumentException("Value cannot convert to ListItem");
                Insert(index, (GroupDetailItem)value);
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
                if (!(value is GroupDetailItem))
                    throw new ArgumentException("Value cannot convert to ListItem");
                Remove((GroupDetailItem)value);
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
                    if (!(value is GroupDetailItem))
                        throw new ArgumentException("Value cannot convert to ListItem");
                    this[index] = (GroupDetailItem)value;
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
            /// Yields slots 0 to count-1 and reads the field on each step, so a change made during
            /// enumeration shows up mid-loop.
            /// </summary>
            IEnumerator IEnumerable.GetEnumerator()
            {
                for (int i = 0; i < count; i++)
                {
                    yield return m_arrItem[i];
                }
            }
        }


        #region 颜色结构体

        /// <summary>
        /// Fill and text colours for the search box row. DrawListItem uses Status2 while the box is
        /// hovered, Status1 otherwise, and FontColor1 for the placeholder text.
        /// </summary>
        private static class ColorStatus
        {
            public static Color Status1 = Color.FromArgb(System.Convert.ToInt32("ee", 16), System.Convert.ToInt32("ee", 16), System.Convert.ToInt32("ee", 16));
            public static Color Status2 = Color.FromArgb(System.Convert.ToInt32("f7", 16), System.Convert.ToInt32("f7", 16), System.Convert.ToInt32("f7", 16));
            public static Color Status3 = Color.FromArgb(System.Convert.ToInt32("e3", 16), System.Convert.ToInt32("e3", 16), System.Convert.ToInt32("e3", 16));
            public static Color FontColor1 = Color.FromArgb(System.Convert.ToInt32("88", 16), System.Convert.ToInt32("88", 16), System.Convert.ToInt32("88", 16));
        }

        #endregion

        #region Members

        /// <summary>
        /// When true: head images other than ManagerMemid get a clickable 12x12 icon, the title row
        /// gets an Edit1 icon, and the QunZhu row draws its "转让群主" link.
        /// </summary>
        private bool m_IsGuanLiYuan = false;
        /// <summary>
        /// Selects the two-line title layout with the department badge and company name, instead of
        /// the single centred name.
        /// </summary>
        private bool m_IsDepartment = false;

        private string m_GroupName = "";
        private string m_Companyname = "";
        private string m_QunZhuName = "";
        private string m_MyNickName = "";
        private string m_ManagerMemid = "";
        private Image m_GroupImage = null;
        private Image m_Edit1 = null;
        private Image m_DepartMentImage = null;
        private int m_MemberCout = 0;
        /// <summary>
        /// Pixel-unit fonts. ContentFont is used for the title and member label; CompanyNmaeFont
        /// for nicknames, company name and the badge text.
        /// </summary>
        Font ContentFont = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
        Font CompanyNmaeFont = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
        /// <summary>
        /// EditSize is the drawn size of the title edit icon. DepartMentEditSize is the size of the
        /// department badge image.
        /// </summary>
        Size EditSize = new Size(15, 14);
        Size DepartMentEditSize = new Size(30, 16);
        /// <summary>
        /// Pixel width passed to GetShowGroupName as the limit for the title row's group name.
        /// </summary>
        int maxLength = 170;

        private Image m_QingChuStatus1 = null;  //置灰状态
        private Image m_QingChuStatus2 = null;  //红色叉
        private Image m_QingChuStatus3 = null;  //高亮状态
        private Image m_DuanKai1 = null;        //颜色16，15，13
        private Image m_DuanKai2 = null;        //颜色  ff 38 2f
        private Image m_DuanKai3 = null;        //颜色   ff 73 6a
        private Image m_CloseStatus1 = null;
        private Image m_CloseStatus2 = null;
        private Image m_CloseStatus3 = null;
		public Image m_SlectedStatus1 = null;   //默认状态  小
		public Image m_SlectedStatus2 = null;   //鼠标悬浮状态 小
		public Image m_SlectedStatus3 = null;   //鼠标点击状态 小
		public Image m_SlectedStatus4 = null;   //默认选中状态 大
		public Image m_SlectedStatus5 = null;   //鼠标悬浮选中状态 大
		public Image m_SlectedStatus6 = null;   //鼠标点击选中状态 大
		/// <summary>
		/// Side of the square head image. The nickname strip beneath it gets the remaining height,
		/// 62 - 38 = 24 px.
		/// </summary>
		private int HeadImageHeight = 38;   //头像大小 
		/// <summary>
		/// One head-grid cell. OnPaint steps the grid by this size plus the margins, and
		/// DrawImageItem sizes the nickname strip from it.
		/// </summary>
		private Size SizeItem = new Size(50,62) ; //这里改完高度在PAINTEVENTARGS中继续更改
        /// <summary>
        /// Created on first use of the Items property. ClearSelected, OnMouseUp and OnClick read
        /// this field directly, so they expect the collection to exist already.
        /// </summary>
        GroupDetailItemCollection items = null;
        private ChatListVScroll chatVScroll = null;
		/// <summary>
		/// The item currently under the pointer. ClearItemMouseOn reverts its look per kind and
		/// resets it to null.
		/// </summary>
		private GroupDetailItem m_mouseOnItem = null;
		/// <summary>
		/// The item pressed in OnMouseDown (a head image or the exit button). OnMouseUp reports a
		/// click only if the release lands on this same item.
		/// </summary>
		private GroupDetailItem selectItem = null;
		/// <summary>
		/// The admin-view head whose small click icon the pointer is over. Kept apart from
		/// m_mouseOnItem so the icon state can be cleared separately.
		/// </summary>
		private GroupDetailItem m_MouseOnClickItem = null;
		/// <summary>
		/// The exit button image is drawn at this size, centred in its row.
		/// </summary>
		private Size ExitSize = new Size(118,30);
        /// <summary>
        /// Last pointer position. OnMouseMove and OnMouseDown store it with the scroll value added
        /// (content coordinates). Over the scroll bar, OnMouseMove leaves it in client coordinates,
        /// which is what OnClick's scroll bar test compares against.
        /// </summary>
        Point m_ptMousePos = new Point();
        private System.ComponentModel.IContainer components = null;

        public bool ShowComplete = false;

        /// <summary>
        /// Set by OnClick when the title, nickname or search box editor opens. OnMouseMove clears
        /// all three when the slider is dragged, and ClearSelected clears the first two.
        /// </summary>
        private bool XiuGaiQun = false;
        private bool XiuGaiMyNickName = false;
        private bool ClearSearchBox = false;

        /// <summary>
        /// Copied into GroupID of the event args for most clicks.
        /// </summary>
        public string GroupID = "";

        #endregion

        #region printf params
		/// <summary>
		/// With a 50 px cell, the 38 px head image starts 6 px in and ends at 44 px.
		/// </summary>
		private int HeadLeftMargin = 6; //头像左边距
		private int LeftMargin = 50;   // 条目左边距
		private int MiddleHorizontalMargin = 8;//水平方向相邻间距
		private int MiddleVerticalMargin = 7;  //竖直方向相邻间距
		//退出按钮的字体颜色
		private Color ExitFont1 = Color.FromArgb(System.Convert.ToInt32("fc", 16), System.Convert.ToInt32("30", 16), System.Convert.ToInt32("30", 16));
		/// <summary>
		/// The exit button's text colour for the hovered state. ExitFont1 is used at rest and
		/// ExitFont3 while pressed.
		/// </summary>
		private Color ExitFont2 = Color.FromArgb(System.Convert.ToInt32("fc", 16), System.Convert.ToInt32("30", 16), System.Convert.ToInt32("30", 16));
		private Color ExitFont3 = Color.FromArgb(System.Convert.ToInt32("fd", 16), System.Convert.ToInt32("97", 16), System.Convert.ToInt32("97", 16));


		/// <summary>
		/// 滚动条的背景颜色
		/// </summary>
		[DefaultValue(typeof(Color), "LightYellow")]
        [Category("ControlColor"), Description("滚动条的背景颜色")]
        public Color ScrollBackColor
        {
            // These four properties forward to chatVScroll, which both constructors create, so
            // they work as soon as the control exists.
            get { return chatVScroll.BackColor; }
            set { chatVScroll.BackColor = value; }
        }

        /// <summary>
        /// 滚动条滑块默认情况下的颜色
        /// </summary>
        [DefaultValue(typeof(Color), "Gray")]
        [Category("ControlColor"), Description("滚动条滑块默认情况下的颜色")]
        public Color ScrollSliderDefaultColor
        {
            get { return chatVScroll.SliderDefaultColor; }
            set { chatVScroll.SliderDefaultColor = value; }
        }

        /// <summary>
        /// 滚动条滑块被时候的颜色
        /// </summary>
        [DefaultValue(typeof(Color), "DarkGray")]
        [Category("ControlColor"), Description("滚动条滑块被时候的颜色")]
        public Color ScrollSliderDownColor
        {
            get { return chatVScroll.SliderDownColor; }
            set { chatVScroll.SliderDownColor = value; }
        }

        /// <summary>
        /// 滚动条滑块进入时候的颜色
        /// </summary>
        [DefaultValue(typeof(Color), "DarkGray")]
        [Category("ControlColor"), Description("滚动条滑块进入时候的颜色")]
        public Color ScrollSliderInColor
        {
            get { return chatVScroll.SlideInColor; }
            set { chatVScroll.SlideInColor = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public GroupDeatail()
        {
			// Creates the components container that Dispose releases.
			InitializeComponent();
            // The scroll bar is given this control and works in its client coordinates; OnPaint
            // draws it after resetting the scroll transform.
            chatVScroll = new ChatListVScroll(this);

            // 设置使用 Double Buffer 方式绘图
            SetStyle(ControlStyles.ResizeRedraw, true);
			// With UserPaint and AllPaintingInWmPaint, OnPaint does all of the drawing.
			// ResizeRedraw is needed because row widths and the head grid wrap follow this.Width.
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			//背景颜色透明
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

		}

        /// <summary>
        /// Constructor 初始化头部群名称,公司名称
        /// </summary>
        public GroupDeatail(string GroupName1,string Companyname1,bool IsGuanLiYuan1,bool IsDepartment1,Image GroupImage1)
        {
			// Seeds the title row's values before any paint. The images, edit icon and department
			// badge still have to be assigned through the properties before the title row can
			// draw.
			InitializeComponent();
			m_GroupName = GroupName1;
			m_Companyname = Companyname1;
            m_IsGuanLiYuan = IsGuanLiYuan1;
            m_IsDepartment = IsDepartment1;
			m_GroupImage = GroupImage1;
            chatVScroll = new ChatListVScroll(this);

            // 设置使用 Double Buffer 方式绘图
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            //背景颜色透明
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
        #endregion

        #region Property
        /// <summary>
        /// 名称，显示的文字
        /// </summary>
        public string GroupName
        {
            // Setting this does not repaint. ClearSelected sets it and then invalidates the title
            // row itself.
            get { return m_GroupName; }
            set { m_GroupName = value; }
        }

        /// <summary>
        /// 名称，显示的文字
        /// </summary>
        public string Companyname1
		{
            get { return m_Companyname; }
            set { m_Companyname = value; }
        }

        /// <summary>
        /// 是否是群管理员
        /// </summary>
        public bool IsGuanLiYuan
		{
            get { return m_IsGuanLiYuan; }
            set { m_IsGuanLiYuan = value; }
        }

        /// <summary>
        /// 是否是部门
        /// </summary>
        public bool IsDepartment
        {
            get { return m_IsDepartment; }
            set { m_IsDepartment = value; }
        }

        /// <summary>
        /// 图片
        /// </summary>
        public Image GroupImage
        {
            get { return m_GroupImage; }
            set { m_GroupImage = value; }
        }

        /// <summary>
        /// 编辑图片
        /// </summary>
        public Image Edit1
        {
            get { return m_Edit1; }
            set { m_Edit1 = value; }
        }

        /// <summary>
        /// 部门图片
        /// </summary>
        public Image DepartMentImage
        {
            get { return m_DepartMentImage; }
            set { m_DepartMentImage = value; }
        }


        /// <summary>
        /// 群主名称，显示的文字
        /// </summary>
        public string QunZhuName
        {
            get { return m_QunZhuName; }
            set { m_QunZhuName = value; }
        }

        /// <summary>
        /// 我的昵称
        /// </summary>
        public string MyNickName
        {
            get { return m_MyNickName; }
            set { m_MyNickName = value; }
        }

        /// <summary>
        /// 群用户数量
        /// </summary>
        public int MemberCout
        {
            get { return m_MemberCout; }
            set { m_MemberCout = value; }
        }

        /// <summary>
        /// 头像清楚状态灰色
        /// </summary>
        public Image QingChuStatus1
        {
            get { return m_QingChuStatus1; }
            set { m_QingChuStatus1 = value; }
        }
        /// <summary>
        /// 头像清楚状态红色
        /// </summary>
        public Image QingChuStatus2
        {
            get { return m_QingChuStatus2; }
            set { m_QingChuStatus2 = value; }
        }
        /// <summary>
        /// 头像清楚状态高亮状态
        /// </summary>
        public Image QingChuStatus3
        {
            get { return m_QingChuStatus3; }
            set { m_QingChuStatus3 = value; }
        }


        /// <summary>
        /// 退出聊天状态
        /// </summary>
        public Image DuanKai1
        {
            get { return m_DuanKai1; }
            set { m_DuanKai1 = value; }
        }
        public Image DuanKai2
        {
            get { return m_DuanKai2; }
            set { m_DuanKai2 = value; }
        }
        public Image DuanKai3
        {
            get { return m_DuanKai3; }
            set { m_DuanKai3 = value; }
        }
        /// <summary>
        /// 群管理员id
        /// </summary>
        public string ManagerMemid
        {
            get { return m_ManagerMemid; }
            set { m_ManagerMemid = value; }
        }

        /// <summary>
        /// 获取集合，如果不存在则新建。
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
        public GroupDetailItemCollection Items
        {
            // Lazily creates the collection bound to this control, so items added through it
            // trigger repaints.
            get
            {
                if (items == null)
                    items = new GroupDetailItemCollection(this);
                return items;
            }
        }

        /// <summary>
        /// 关闭图片
        /// </summary>
        public Image CloseStatus1
        {
            get { return m_CloseStatus1; }
            set { m_CloseStatus1 = value; }
        }
        public Image CloseStatus2
        {
            get { return m_CloseStatus2; }
            set { m_CloseStatus2 = value; }
        }
        public Image CloseStatus3
        {
            get { return m_CloseStatus3; }
            set { m_CloseStatus3 = value; }
        }

        /// <summary>
		/// 选择状态图标1,小的默认图标
		/// </summary>
		public Image SlectedStatus1
		{
			get { return m_SlectedStatus1; }
			set { m_SlectedStatus1 = value; }
		}

		/// <summary>
		/// 选择状态图标2,小的悬浮图标
		/// </summary>
		public Image SlectedStatus2
		{
			get { return m_SlectedStatus2; }
			set { m_SlectedStatus2 = value; }
		}
		/// <summary>
		/// 选择状态图标3，小的点击图标
		/// </summary>
		public Image SlectedStatus3
		{
			get { return m_SlectedStatus3; }
			set { m_SlectedStatus3 = value; }
		}

		/// <summary>
		/// 选择状态图标4,大的默认图标
		/// </summary>
		public Image SlectedStatus4
		{
			get { return m_SlectedStatus4; }
			set { m_SlectedStatus4 = value; }
		}

		/// <summary>
		/// 选择状态图标5,大的悬浮图标
		/// </summary>
		public Image SlectedStatus5
		{
			get { return m_SlectedStatus5; }
			set { m_SlectedStatus5 = value; }
		}

		/// <summary>
		/// 选择状态图标6，大的点击图标
		/// </summary>
		public Image SlectedStatus6
		{
			get { return m_SlectedStatus6; }
			set { m_SlectedStatus6 = value; }
		}

		#endregion

		/// <summary>
		/// Shortens content to fit within maxlength pixels by appending "...". Null or empty text
		/// is returned unchanged, and text that already fits is returned whole.
		/// </summary>
		public string GetShowGroupName(Graphics g, Font fontcontent, int maxlength, string content)
        {
            string ReturnValue = "";
            if (string.IsNullOrEmpty(content) == false)
            {
                // Example: if "ABCDEF..." is the first prefix-plus-dots wider than the limit, the
                // loop returns "ABCDE...". The first prefix tested is two characters long. A
                // single-character string wider than the limit leaves the loop unentered and
                // returns an empty string.
                if (g.MeasureString(content, fontcontent).Width > maxlength)
                {

                    string ChuLiJieGuo = "...";

                    for (int i = 1; i < content.Length; i++)
                    {
                        string text = content.Substring(0, (i + 1)) + ChuLiJieGuo;
                        if (g.MeasureString(text, fontcontent).Width > maxlength)
                        {
                            ReturnValue = content.Substring(0, (i)) + ChuLiJieGuo;
                            break;
                        }
                    }
                }
                else
                {
                    ReturnValue = content;
                }
            }
            else
            {
                ReturnValue = content;
            }


            return ReturnValue;
        }

        /// <summary>
        /// 绘制头像
        /// </summary>
        /// <param name="g"></param>
        /// <param name="Item"></param>
        /// <param name="rectItem"></param>
        protected virtual void DrawImageItem(Graphics g, GroupDetailItem Item, Rectangle rectItem)
        {

            // Recorded for this frame; the head sits 6 px in from the cell's left edge and is
            // 38x38.
            Item.HeadRect = new Rectangle(HeadLeftMargin + rectItem.X, rectItem.Top, HeadImageHeight, HeadImageHeight);
            System.Drawing.SolidBrush DrawColor;
            Image ClickImage = Item.HeadImage; //空头像图片和其他头像图片

            // When ImageExit is set, a rounded copy of a clone is drawn and then disposed, so the
            // item's own HeadImage is never modified or disposed. Otherwise HeadImage is drawn
            // directly and skipped if null.
            if (Item.ImageExit)
            {
                ClickImage = ImageOperation.CreateRoundedCorners((Image)Item.HeadImage.Clone(), 1, Color.White);
            }


            if (ClickImage != null)
            {
                g.DrawImage(ClickImage, Item.HeadRect);
            }
            if (Item.ImageExit && ClickImage != null)
            {
                ClickImage.Dispose();
            }
            // In admin view, each head except the manager's gets a 12x12 icon rect at the cell's
            // right edge, 32 px down, overlapping the head's bottom-right corner. For a cell at
            // X=9 that is X 47 to 59. Others get a zero-size rect, which Contains never hits.
            if (m_IsGuanLiYuan && Item.Memid != this.ManagerMemid)
            {
                Item.ImageClickRect = new Rectangle(rectItem.Location.X + rectItem.Width - 12, rectItem.Location.Y + HeadImageHeight - 6, 12, 12);
            }
            else
            {
                Item.ImageClickRect = new Rectangle(rectItem.Location.X + rectItem.Width - 12, rectItem.Location.Y + HeadImageHeight - 6, 0, 0);
            }

			// The icon is drawn only while the head is hovered, has the pointer on its icon, or is
			// pressed. Clearing those states and invalidating is enough to hide it again.
			if (Item.Equals(m_mouseOnItem)||Item.Equals(m_MouseOnClickItem)||Item.Equals(selectItem))
            {  //选中状态   
                if (m_IsGuanLiYuan && Item.Memid != this.ManagerMemid)
                {
                    g.DrawImage(Item.ImageClick, Item.ImageClickRect);
                }

            }
           
            
           

            //绘制昵称
            DrawColor = new SolidBrush(System.Drawing.Color.Black);
            // The 50x24 strip under the head, where the nickname is centred both ways.
            Rectangle ReNick = new Rectangle(new Point(rectItem.X, rectItem.Y + HeadImageHeight), new Size(this.SizeItem.Width, this.SizeItem.Height - HeadImageHeight));
            
            SizeF put = g.MeasureString(Item.Nickname, CompanyNmaeFont);
            float x;
            float y;
            // If the nickname is narrower than the strip it is used whole. Otherwise the longest
            // prefix that still leaves room for the width of "..." is kept and the dots are
            // appended.
            if (put.Width < ReNick.Width)
            {
                Item.ShowNickContent = Item.Nickname;
                x = ReNick.Location.X + (ReNick.Width - put.Width) / 2;
                 y = ReNick.Location.Y + (ReNick.Height - put.Height) / 2;
            }
            else
            {
				string puttingText2 = "...";
                SizeF puttingText21 = g.MeasureString(puttingText2, CompanyNmaeFont);
                string puttingTextWaiTing2 = "";
                for (int PuttingTapResultStartIndex = 0; PuttingTapResultStartIndex < Item.Nickname.Length; PuttingTapResultStartIndex++)
                {
                    puttingTextWaiTing2 = puttingTextWaiTing2 + Item.Nickname.ToCharArray()[PuttingTapResultStartIndex].ToString();
                    put = g.MeasureString(puttingTextWaiTing2, CompanyNmaeFont);
                    if (put.Width > ReNick.Width - puttingText21.Width)
                    {
                        break;
                    }
                    else
                    {
                        puttingText2 = puttingTextWaiTing2;
                    }
                }
                // Stored on the item, so the shortened nickname stays available after painting.
                Item.ShowNickContent = puttingText2 + "...";
                put = g.MeasureString(Item.ShowNickContent, CompanyNmaeFont);
                 x = ReNick.Location.X + (ReNick.Width - put.Width) / 2;
                 y = ReNick.Location.Y + (ReNick.Height - put.Height) / 2;
            }
            DrawColor.Color = Color.Black;
            g.DrawString(Item.ShowNickContent, CompanyNmaeFont, DrawColor, new PointF(x,y));
        }


        /// <summary>
        /// Called when an edit ends. isqun true updates the title row and changes GroupName only
        /// for non-empty text; false sets MyNickName to text as given. Setting Selectedstate back
        /// to 1 makes DrawListItem draw that row's text and edit icon again.
        /// </summary>
        public void ClearSelected(bool isqun,string text)
        {
            // Reads the items field directly, so the collection must already exist.
            if (isqun)
            {
                for (int i = 0, j = this.items.Count; i < j; i++)
                {
                    if (items[i].ItemState == GroupDetailItemState.QunTitle)
                    {
                        items[i].Selectedstate = 1;
                        if (string.IsNullOrEmpty(text) == false)
                        {
                            GroupName = text;
                        }
                        // From another thread the invalidation is marshalled with Invoke. Invoke
                        // is synchronous and the method returns right after, so the captured loop
                        // index still points at the right row.
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new EventHandler(delegate
                            {
                                Invalidate(new Rectangle(items[i].Bounds.X, items[i].Bounds.Y - this.chatVScroll.Value, items[i].Bounds.Width, items[i].Bounds.Height));
                            }));
                            return;
                        }
                        else
                        {

                            Invalidate(new Rectangle(items[i].Bounds.X, items[i].Bounds.Y - this.chatVScroll.Value, items[i].Bounds.Width, items[i].Bounds.Height));
                        }
                        return;
                        
                    }
                }
                XiuGaiQun = false;
            }
            else
            {
                // The nickname is stored even when text is empty; the title branch ignores empty
                // text.
                MyNickName = text;
                XiuGaiMyNickName = false;
                for (int i = 0, j = this.items.Count; i < j; i++)
                {
                    if (items[i].ItemState == GroupDetailItemState.MyNickName)
                    {
                        items[i].Selectedstate = 1;
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new EventHandler(delegate
                            {
                                Invalidate(new Rectangle(items[i].Bounds.X, items[i].Bounds.Y - this.chatVScroll.Value, items[i].Bounds.Width, items[i].Bounds.Height));
                            }));
                            break;
                        }
                        else
                        {

                            Invalidate(new Rectangle(items[i].Bounds.X, items[i].Bounds.Y - this.chatVScroll.Value, items[i].Bounds.Width, items[i].Bounds.Height));
                        }
                        
                        break;

                    }
                }
            }
        }


        /// <summary>
        /// 清空所有项目状态
        /// </summary>
        private void ClearItemMouseOn()
        {
            // Reverts the hovered item's look and forgets it. Check rows restore their idle icon,
            // exit restores its idle image and colour, and head images and text rows restore the
            // arrow cursor. Exceptions are swallowed.
            try
            {
                if (m_mouseOnItem != null)
                {
                    int index = this.items.IndexOf(m_mouseOnItem);
					//头像和退出按钮
					if (m_mouseOnItem.ItemState == GroupDetailItemState.Check)
                    {
                        // Hover states map back to rest states: 2 (hovered, unchecked) back to 1,
                        // and 5 (hovered, checked) back to 4. Only the icon rect is repainted, and
                        // only if a state changed.
                        bool redraw = false;
                        if (this.items[index].Selectedstate == 2)
                        { //鼠标悬浮状态对应的设置
                            this.items[index].ImageClick = m_SlectedStatus1;
                            this.items[index].Selectedstate = 1;
                            redraw = true;
                        }
                        if (this.items[index].Selectedstate == 5)
                        {
                            this.items[index].Selectedstate = 4;
                            this.items[index].ImageClick = m_SlectedStatus4;
                            redraw = true;
                        }
                        if (redraw)
                        {
                            Invalidate(new Rectangle(this.items[index].ImageClickRect.X, this.items[index].ImageClickRect.Y - this.chatVScroll.Value, this.items[index].ImageClickRect.Width, this.items[index].ImageClickRect.Height));
                        }
                    }
					else if (m_mouseOnItem.ItemState == GroupDetailItemState.Exit)
					{
                        // Puts back the idle button image and text colour and repaints the whole
                        // row, because the text colour changes too.
                        this.items[index].ImageClick = DuanKai1;
                        this.items[index].col = ExitFont1;
						//退出按钮创建一个外边界，只要在外边界就可以了
						Invalidate(new Rectangle(this.items[index].Bounds.X, this.items[index].Bounds.Y - this.chatVScroll.Value, this.items[index].Bounds.Width, this.items[index].Bounds.Height));
					}
					else if (m_mouseOnItem.ItemState == GroupDetailItemState.SearchBox)
					{
						Invalidate(new Rectangle(
							this.m_mouseOnItem.Bounds.X,
							this.m_mouseOnItem.Bounds.Y - this.chatVScroll.Value,
							this.m_mouseOnItem.Bounds.Width,
							this.m_mouseOnItem.Bounds.Height));
					}
					else if (m_mouseOnItem.ItemState == GroupDetailItemState.HeadImage)
					{
						//头像状态还原
						Cursor = Cursors.Arrow;
						// ImageClick is left as it was. Because m_mouseOnItem is nulled below,
						// DrawImageItem no longer draws the icon once this cell repaints.
						Invalidate(new Rectangle(this.m_mouseOnItem.Bounds.X, this.m_mouseOnItem.Bounds.Y - this.chatVScroll.Value, this.m_mouseOnItem.Bounds.Width, this.m_mouseOnItem.Bounds.Height));
					}
					else if (m_mouseOnItem.ItemState == GroupDetailItemState.QunZhu || m_mouseOnItem.ItemState == GroupDetailItemState.MyNickName || m_mouseOnItem.ItemState == GroupDetailItemState.Label || m_mouseOnItem.ItemState == GroupDetailItemState.QunTitle)
                    {
                        Cursor = Cursors.Arrow;

                    }
                    // Always cleared, even for kinds such as Title whose visuals need no reset.
                    m_mouseOnItem = null;
                   

                }
            }
            catch
            { }
        }

        /// <summary>
        /// 清空鼠标按下状态
        /// </summary>
        private void ClearItemMouseOnClick()
        {
            // Repaints the head that had the pointer on its click icon and forgets it. Exceptions
            // are swallowed like in ClearItemMouseOn.
            try
            {
                if (m_MouseOnClickItem != null)
                {
                    Invalidate(new Rectangle(this.m_MouseOnClickItem.Bounds.X, this.m_MouseOnClickItem.Bounds.Y - this.chatVScroll.Value, this.m_MouseOnClickItem.Bounds.Width, this.m_MouseOnClickItem.Bounds.Height));
                    m_MouseOnClickItem = null;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// 清空选择列表
        /// </summary>
        /// <param name="clear"></param>
        private void ClearItemSelected(bool clear)
        {
            // clear=true always releases the pressed item. clear=false, which OnMouseUp uses,
            // keeps a QunTitle, MyNickName or Exit selection and releases any other kind.
            if (this.selectItem != null)
            {
                if (clear)
                {
                    Invalidate(new Rectangle(this.selectItem.Bounds.X, this.selectItem.Bounds.Y - this.chatVScroll.Value, this.selectItem.Bounds.Width, this.selectItem.Bounds.Height));
                    selectItem = null;
                }
                else if (selectItem.ItemState != GroupDetailItemState.QunTitle && selectItem.ItemState != GroupDetailItemState.MyNickName && selectItem.ItemState != GroupDetailItemState.Exit)
                {
                    Invalidate(new Rectangle(this.selectItem.Bounds.X, this.selectItem.Bounds.Y - this.chatVScroll.Value, this.selectItem.Bounds.Width, this.selectItem.Bounds.Height));
                    selectItem = null;
                }
            }
        }


        /// <summary>
        /// 绘制Item。
        /// </summary>
        /// <param name="g"></param>
        /// <param name="item"></param>
        /// <param name="rectItem"></param>
        protected virtual void DrawListItem(Graphics g, GroupDetailItem item, Rectangle rectItem,int LeftMargin11, int imagesize,int rightmargin)
        {
            //textColor
            SolidBrush DrawColor = new SolidBrush(Color.FromArgb(System.Convert.ToInt32("aa", 16), System.Convert.ToInt32("aa", 16),
                System.Convert.ToInt32("aa", 16)));

            //计算文本在边框中间 X、Y 坐标
            SizeF contentSize = g.MeasureString(item.text, item.ContentFont);
            // DrawListItem paints one row according to its ItemState and records the
            // ImageClickRect that the mouse handlers test, then stores Bounds. By default text
            // starts at the absolute X LeftMargin11 and is centred vertically in the row.
            PointF puttingTapContentLocation = new PointF(LeftMargin11, rectItem.Location.Y + (rectItem.Height - contentSize.Height) / 2);

            // Replaces the grey brush above, so text is drawn in the item's own col unless a
            // branch below changes the colour.
            DrawColor = new SolidBrush(item.col);

			//绘制搜索框
			if (item.ItemState == GroupDetailItemState.SearchBox && item.Selectedstate != 0)
			{
				// The search box is drawn only while Selectedstate is not 0. OnClick sets 0 when
				// the box is clicked, so the row stays blank while the listener's editor is shown.
				if(item.Equals(m_mouseOnItem))
				{
						DrawColor.Color = ColorStatus.Status2;
				}
				else
				{
					DrawColor.Color = ColorStatus.Status1;
				}
							// Background inset 13 px on each side of the row.
							Rectangle retrectItem = new Rectangle(
					rectItem.Location.X + 13,
					rectItem.Location.Y, 
					rectItem.Width - 26,
					rectItem.Height);
						g.FillRectangle(DrawColor, retrectItem);
				//绘制搜索框图标
				retrectItem = new Rectangle(
					rectItem.Location.X + 13 + 13, 
					rectItem.Location.Y + (item.ListItemHight - item.ImageClick.Height) / 2,
					item.ImageClick.Width, 
					item.ImageClick.Height);
				// The icon sits 26 px in and is centred on ListItemHight; ImageClick must be set
				// for this row.
				g.DrawImage(item.ImageClick, retrectItem);

				DrawColor.Color = ColorStatus.FontColor1;
								//计算文本在边框中间 X、Y 坐标
				contentSize = g.MeasureString("搜索", item.ContentFont);
				// Placeholder text starts 41 px into the row, after the icon.
				puttingTapContentLocation = new PointF(rectItem.Location.X + 13 + 28, rectItem.Location.Y + (rectItem.Height - contentSize.Height) / 2);
				g.DrawString("搜索", item.ContentFont, DrawColor, puttingTapContentLocation);
			}
			//绘制退出
			if (item.ItemState == GroupDetailItemState.Exit)
			{
                // The button is centred horizontally in the row and vertically in ListItemHight.
                // This rect is the only area that hover, press and release react to.
                item.ImageClickRect = new Rectangle(
                    rectItem.Location.X + (rectItem.Width - ExitSize.Width) / 2,
                    rectItem.Location.Y + (item.ListItemHight - ExitSize.Height) / 2,
					ExitSize.Width,
                    ExitSize.Height);

				g.DrawImage(item.ImageClick, item.ImageClickRect);
				contentSize = g.MeasureString(item.text, item.ContentFont);
				Rectangle retrectItem1 = item.ImageClickRect;
				puttingTapContentLocation = new PointF(retrectItem1.Location.X + (retrectItem1.Width - contentSize.Width) / 2, retrectItem1.Location.Y + (retrectItem1.Height - contentSize.Height) / 2);
				DrawColor.Color = item.col;
				g.DrawString(item.text, item.ContentFont, DrawColor, puttingTapContentLocation);
			}

			//默认
			if ( item.ItemState == GroupDetailItemState.Title || item.ItemState == GroupDetailItemState.Check)
            {
                // Title and Check rows draw text on the left and ImageClick at the right, at Width
                // - rightmargin - image width. Example: Width 300, rightmargin 50 and an 18 px
                // icon place it at X=232; the first row uses rightmargin 6.
                g.DrawString(item.text, item.ContentFont, DrawColor, puttingTapContentLocation);

                if (item.ImageClick != null)
                {
                    imagesize = item.ImageClick.Width;
                    item.ImageClickRect = new Rectangle(this.Width - rightmargin - imagesize, rectItem.Location.Y + (rectItem.Height - imagesize) / 2, imagesize, imagesize);
                    g.DrawImage(item.ImageClick, item.ImageClickRect);
                }
            }
            // Nudges the right-aligned links and nickname 2 px to the right.
            int aaa = 2;
            if (item.ItemState ==  GroupDetailItemState.QunZhu)
            {
                string ret = "群主:" + this.m_QunZhuName;
                puttingTapContentLocation = new PointF(LeftMargin11, rectItem.Location.Y + (rectItem.Height - contentSize.Height) / 2);
               SizeF ssize= g.MeasureString(ret, item.ContentFont);
                contentSize = g.MeasureString("转让群主", item.ContentFont);
                // Room for the owner text is the row width minus both margins minus the width of
                // the "转让群主" link, even when the link is not drawn.
                float max = rectItem.Width - LeftMargin11 - rightmargin - (g.MeasureString("转让群主", item.ContentFont)).Width;

                if (ssize.Width > max)
                {
                    for (int j = 1; j < ret.Length; j++)
                    {
                        string text = ret.Substring(0, (j)) + "...";
                        ssize = g.MeasureString(text, item.ContentFont);
                        if (ssize.Width > max)
                        {
                            // At the first j where j characters plus "..." no longer fit, j-1
                            // characters are kept. Example: if j=6 overflows, the first 5
                            // characters plus "..." are drawn.
                            ret = ret.Substring(0, (j - 1)) + "...";
                            break;
                        }
                    }
                }
                g.DrawString(ret, item.ContentFont, DrawColor, puttingTapContentLocation);
                // Only admins see the link. Its measured rect becomes ImageClickRect, which
                // OnClick maps to ZhuanRangQunZhu.
                if (this.IsGuanLiYuan)
                {
                    contentSize = g.MeasureString("转让群主", item.ContentFont);
                    puttingTapContentLocation = new PointF(rectItem.Location.X + rectItem.Width - contentSize.Width - rightmargin + aaa, rectItem.Location.Y + (rectItem.Height - contentSize.Height) / 2);
                    DrawColor.Color = Color.FromArgb(System.Convert.ToInt32("1e", 16), System.Convert.ToInt32("c9", 16), System.Convert.ToInt32("d5", 16));
                    item.ImageClickRect = new Rectangle(
                        (int)puttingTapContentLocation.X, 
                        (int)puttingTapContentLocation.Y, 
                        (int)contentSize.Width, 
                        (int)contentSize.Height);
                    g.DrawString("转让群主", item.ContentFont, DrawColor, puttingTapContentLocation);
                }
            }
            // The label is drawn on the left. While Selectedstate is not 0 (no edit in progress),
            // the current nickname is drawn right-aligned in grey, followed by the Edit1 icon.
            if (item.ItemState == GroupDetailItemState.MyNickName)
            {

                puttingTapContentLocation = new PointF(LeftMargin11, rectItem.Location.Y + (rectItem.Height - contentSize.Height) / 2);
                g.DrawString(item.text, item.ContentFont, DrawColor, puttingTapContentLocation);
                if (item.Selectedstate != 0)
                {
                 
                    contentSize = g.MeasureString(this.m_MyNickName, ContentFont);
                    DrawColor.Color = Color.FromArgb(System.Convert.ToInt32("99", 16), System.Convert.ToInt32("99", 16), System.Convert.ToInt32("99", 16));
                    // Width left for the nickname: row width minus right margin, label width and
                    // left margin. A longer nickname is cut with the same keep j-1 characters rule
                    // as the owner row.
                    float max = rectItem.Width - rightmargin - (g.MeasureString(item.text, item.ContentFont)).Width - LeftMargin11;
                    if (contentSize.Width < max)
                    {
                        puttingTapContentLocation = new PointF(rectItem.Location.X + rectItem.Width - contentSize.Width - rightmargin + aaa, rectItem.Location.Y + (rectItem.Height - contentSize.Height) / 2);
                        g.DrawString(this.m_MyNickName, item.ContentFont, DrawColor, puttingTapContentLocation);
                    }
                    else
                    {
                        for (int j = 1; j < this.m_MyNickName.Length; j++)
                        {
                            string text = this.m_MyNickName.Substring(0, (j)) + "...";
                            if (g.MeasureString(text, item.ContentFont).Width > max)
                            {
                                text = this.m_MyNickName.Substring(0, (j - 1)) + "...";
                                contentSize = g.MeasureString(text, item.ContentFont);
                                puttingTapContentLocation = new PointF(rectItem.Location.X + rectItem.Width - contentSize.Width - rightmargin + aaa, rectItem.Location.Y + (rectItem.Height - contentSize.Height) / 2);
                                g.DrawString(text, item.ContentFont, DrawColor, puttingTapContentLocation);
                                break;
                            }
                        }
                    }
                    //绘制图标
                    item.ImageClickRect = new Rectangle(rectItem.Location.X + rectItem.Width - 50 + 8, rectItem.Location.Y + (item.ListItemHight - Edit1.Height) / 2, Edit1.Width, Edit1.Height);
                    g.DrawImage(Edit1, item.ImageClickRect);
                }
            }

            // Draws the member count on the left and the "添加新成员" link on the right, both 2 px
            // below the row top. The link's rect becomes ImageClickRect, which OnClick maps to
            // AddMember.
            if (item.ItemState == GroupDetailItemState.Label)
            {
                string ret = "群成员:" + this.m_MemberCout.ToString()+"人";
                DrawColor.Color = item.col;

                contentSize = g.MeasureString(ret, this.ContentFont);
                puttingTapContentLocation = new PointF(rectItem.Location.X + 13, (rectItem.Location.Y + 2));
                g.DrawString(ret, this.ContentFont, DrawColor, puttingTapContentLocation);

                // Overrides the caller's margin so the link lines up with the 13 px left inset of
                // the count.
                rightmargin = 13;
                contentSize = g.MeasureString("添加新成员", this.ContentFont);
                puttingTapContentLocation = new PointF(rectItem.Location.X + rectItem.Width - contentSize.Width - rightmargin + aaa, (rectItem.Location.Y + 2));
                DrawColor.Color = Color.FromArgb(System.Convert.ToInt32("1e", 16), System.Convert.ToInt32("c9", 16), System.Convert.ToInt32("d5", 16));
                item.ImageClickRect = new Rectangle(
                    (int)puttingTapContentLocation.X, 
                    (int)puttingTapContentLocation.Y, 
                    (int)contentSize.Width,
                    (int)contentSize.Height);
                g.DrawString("添加新成员", this.ContentFont, DrawColor, puttingTapContentLocation);

            }
            
			// Head cells are drawn by DrawImageItem, which also sets their HeadRect and icon rect.
			if (item.ItemState == GroupDetailItemState.HeadImage)
			{
				DrawImageItem(g,item,rectItem);
			}
			if (item.ItemState == GroupDetailItemState.QunTitle)
			{
				RectangleF imagew = new RectangleF(rectItem.Location.X + 13, rectItem.Location.Y,38,38);
                // Rounding is done on a clone, so m_GroupImage is never altered; it must be
                // non-null for this row.
                Image baseimgae = (Image)m_GroupImage.Clone();
                Color backColor1 = Color.White;
                baseimgae = ImageOperation.CreateRoundedCorner(baseimgae, ImageOperation.RoundRectanglePosition.TopLeft, 1, backColor1);
                baseimgae = ImageOperation.CreateRoundedCorner(baseimgae, ImageOperation.RoundRectanglePosition.TopRight, 1, backColor1);
                baseimgae = ImageOperation.CreateRoundedCorner(baseimgae, ImageOperation.RoundRectanglePosition.BottomLeft, 1, backColor1);
                baseimgae = ImageOperation.CreateRoundedCorner(baseimgae, ImageOperation.RoundRectanglePosition.BottomRight, 1, backColor1);
                if (null != baseimgae)
                {
                    g.DrawImage(baseimgae, imagew);
                }
                else
                {
                    g.DrawImage(this.m_GroupImage, imagew);
                }

                
               
                
				// The name is cut to maxLength pixels. Its text starts at X+63, which is 13 + 38
				// px of image + 12 px gap.
				string content = GetShowGroupName(g, ContentFont, maxLength, this.m_GroupName);
				contentSize = g.MeasureString(content, ContentFont);
				if(this.m_IsDepartment)
				{
					// In the department layout the name, edit icon and badge share a 20 px band at
					// the top. They are hidden while Selectedstate is 0; the company line below is
					// still drawn.
					if (item.Selectedstate != 0)
					{
						puttingTapContentLocation = new PointF(13 + rectItem.Location.X + 38 + 12,
														   rectItem.Location.Y + (20 - contentSize.Height) / 2);
						DrawColor.Color = Color.Black;
						g.DrawString(content, ContentFont, DrawColor, puttingTapContentLocation);
						imagew.Location = new PointF(
							13 + rectItem.Location.X + 38 + 12 + contentSize.Width + 8,
							rectItem.Location.Y);
						// Example: a 100 px name puts the next slot at X+171, the edit icon at
						// X+177 (15 px wide), and the badge at 177 + 15 + 8 = X+200.
						int editMaginLeft = 6;
						if (m_IsGuanLiYuan)
						{
                            //绘制编辑图片
                            item.ImageClickRect = new Rectangle(
								(int)(imagew.Location.X + editMaginLeft),
								rectItem.Location.Y + (20 - EditSize.Height) / 2,
								EditSize.Width,
								EditSize.Height);
							g.DrawImage(this.Edit1, item.ImageClickRect);

                            imagew.Location = new PointF(imagew.Location.X +
                                editMaginLeft + EditSize.Width + 8, imagew.Location.Y);
                        }
                        else
                        {
                            // A non-admin gets an empty rect, so clicking the title never opens
                            // the editor.
                            item.ImageClickRect = new Rectangle(0, 0, 0, 0);
                        }
                        imagew = new RectangleF(imagew.Location.X,
							(int)(imagew.Location.Y + (20 - DepartMentEditSize.Height) / 2),
							DepartMentEditSize.Width,
							DepartMentEditSize.Height);
						g.DrawImage(m_DepartMentImage, imagew);
					    DrawColor.Color = Color.White;
					    contentSize = g.MeasureString("部门", CompanyNmaeFont);
					    puttingTapContentLocation = new PointF(imagew.Location.X + (imagew.Width - contentSize.Width) / 2, imagew.Location.Y + (imagew.Height - contentSize.Height) / 2);
					    g.DrawString("部门", CompanyNmaeFont, DrawColor, puttingTapContentLocation);
                    }
                    // The company name sits at the row's bottom, ListItemHight minus its height
                    // plus 2 px, below the name band.
                    DrawColor.Color = Color.FromArgb(System.Convert.ToInt32("99", 16), System.Convert.ToInt32("99", 16), System.Convert.ToInt32("99", 16));
				    contentSize = g.MeasureString(m_Companyname, CompanyNmaeFont);

				    puttingTapContentLocation = new PointF(13 + rectItem.Location.X + 38 + 12,
                        (float)rectItem.Location.Y + item.ListItemHight - contentSize.Height + 2);

				    g.DrawString(m_Companyname, CompanyNmaeFont, DrawColor, puttingTapContentLocation);
                }
				else
				{

					// The name is centred vertically in the row. For admins the edit icon follows
					// 8 px after it, also vertically centred.
					puttingTapContentLocation = new PointF(13 + rectItem.Location.X + 38 + 12,
														   rectItem.Location.Y + (item.ListItemHight - contentSize.Height) / 2);
					DrawColor.Color = Color.Black;
					g.DrawString(content, ContentFont, DrawColor, puttingTapContentLocation);
					imagew.Location = new PointF(
						imagew.Location.X + contentSize.Width + 8,
						imagew.Location.Y);
					if (this.m_IsGuanLiYuan)
					{
						item.ImageClickRect = new Rectangle(
							(int)(13 + rectItem.Location.X + 38 + 12 + contentSize.Width + 8),
							rectItem.Location.Y + (item.ListItemHight - EditSize.Height) / 2,
							EditSize.Width,
							EditSize.Height);
						g.DrawImage(this.Edit1, item.ImageClickRect);
					}
				}
			}
			// Stored in content coordinates; the mouse handlers compare this with the pointer
			// after adding the scroll value.
			item.Bounds = new Rectangle(rectItem.Location, rectItem.Size);
        }

        #region 事件重载

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // Every item is painted in content coordinates, shifted up by the scroll value; the
            // transform is reset before the scroll bar draws.
            g.TranslateTransform(0, -this.chatVScroll.Value);

            int HeadRGBiaozhi = 0;

            if (items != null && items.Count > 0)
            {
                // The first row starts at the top, spans the full width, and takes its own
                // ListItemHight.
                Rectangle rectItem = new Rectangle(0, 0, this.Width, items[0].ListItemHight);

                try
                {
					// The first row uses a 13 px left margin and a 6 px right margin; every later
					// row uses LeftMargin (50) on the left and 50 on the right.
					int LeftMargin11 = 13;
					int imagesize = 30;
					int rightmargin = 13;
					for (int i = 0, j = this.items.Count; i < j; i++)
                    {
						//最后一个结束栏的left间距与默认的left间距不同要单独根据索引值做判断
						LeftMargin11 = this.LeftMargin;
							//头像区域间距
                        if (i == 0)
						{
							LeftMargin11 = 13;
							imagesize = 30;
							rightmargin = 6;
						}
						else
						{
							LeftMargin11 = this.LeftMargin;
							imagesize = 18;
							rightmargin = 50;
						}

                        //要绘制的区域
                        this.DrawListItem(g, this.items[i], rectItem, LeftMargin11, imagesize, rightmargin);
                        items[i].Bounds = new Rectangle(rectItem.Location, rectItem.Size);
                        // Places the next item from this one's rectangle, so items must be in
                        // display order. Bounds from the previous paint are what the mouse
                        // handlers test until the next paint.
                        if (i + 1 < items.Count)
						{
							//如果不等于头像栏的索引值,重置新的竖直方向坐标
							if (items[i + 1].ItemState != GroupDetailItemState.HeadImage)
							{
								// A non-head row starts topmargin below the previous bottom, at
								// X=0. Its width is changed only for Exit, so otherwise it keeps
								// the width of the item before it.
								rectItem.Y = rectItem.Bottom + items[i + 1].topmargin;
								rectItem.Height = items[i + 1].ListItemHight;
								rectItem.X = 0;

                                //如果是最底下的按钮在另外一段计算其长度
                                //此时宽度
                                if (items[i + 1].ItemState == GroupDetailItemState.Exit)
                                {
                                    rectItem.Width = this.Width;
                                }
							}
							else
							{//如果等于，为头像栏的索引值，禁止竖直坐标和竖直方向高度更改
								HeadRGBiaozhi++;//头像限制范围
								//如果上一个不是头像区域
								if (items[i].ItemState != GroupDetailItemState.HeadImage)
								{
									// The first head after a row starts a grid 9 px in and 12 px
									// down, in a 50x62 cell.
									rectItem.X = 9;
									rectItem.Y = rectItem.Bottom + 12;
									rectItem.Height = this.SizeItem.Height;
									rectItem.Width = this.SizeItem.Width;
								}
								else
								{   //加入宽度范围
									// Heads advance 58 px (50 + 8) while the next cell's X stays
									// below Width - 9, otherwise they wrap down 69 px (62 + 7).
									// Example: Width 300 gives X = 9, 67, 125, 183, 241, then a
									// wrap, so 5 heads per line.
									if (rectItem.Location.X + this.SizeItem.Width + this.MiddleHorizontalMargin < this.Width - 9)
									{
										rectItem.X = rectItem.X + this.SizeItem.Width + this.MiddleHorizontalMargin;
									}
									else
									{//如果此时不在范围内
										rectItem.X = 9;
										rectItem.Y = rectItem.Y + this.SizeItem.Height + this.MiddleVerticalMargin;
									}
								}
							}
						}
                        else
                        {
                            // After the last item its rectangle gives the content bottom used for
                            // the scroll height.
                            rectItem = items[i].Bounds;
                        }
                    }
                    g.ResetTransform();
                    if (items != null && items.Count > 0)
                    {
                        // Scrollable height is the last item's bottom plus 24 px of padding.
                        this.chatVScroll.VirtualHeight = rectItem.Bottom+ 24;
                    }
                    if (this.chatVScroll.ShouldBeDraw)
                    {
                        // Drawn after ResetTransform, so the bar stays fixed in client coordinates
                        // while the content scrolls.
                        this.chatVScroll.ReDrawScroll(g);
                    }
                }
                catch
                { }
            }
            base.OnPaint(e);
        }

      
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Each notch moves the same distance, one eighth of the virtual height, whatever the
            // size of Delta. Example: 800 px of content scrolls 100 px per notch.
            int k = Convert.ToInt32(this.chatVScroll.VirtualHeight / 8);

            if (e.Delta > 0)
            {
                this.chatVScroll.Value -= k;
            }

            if (e.Delta < 0)
            {
                this.chatVScroll.Value += k;
            }

            Invalidate();

            base.OnMouseWheel(e);
        }



        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Kept in client coordinates until the scroll bar test below; converted afterwards.
            m_ptMousePos = e.Location;
            if (chatVScroll.IsMouseDown)
            {
                // Dragging the slider while an editor is open restores the title, nickname and
                // search box rows to Selectedstate 1 and clears all three edit flags.
                if (XiuGaiQun == true||XiuGaiMyNickName==true||ClearSearchBox==true)
                {
                    GroupDetailItemClickEventArgs e1 = new GroupDetailItemClickEventArgs(GroupImageClickType.Move, "","");
                    for (int i = 0, j = this.items.Count; i < j; i++)
                    {
                        if (items[i].ItemState == GroupDetailItemState.QunTitle)
                        {
                            items[i].Selectedstate = 1;
                        }
                        if (items[i].ItemState == GroupDetailItemState.MyNickName)
                        {
                            items[i].Selectedstate = 1;
                        }
                        if (items[i].ItemState == GroupDetailItemState.SearchBox)
                        {
                            items[i].Selectedstate = 1;
                            // Move is raised only when a SearchBox item exists, once per such
                            // item. Qunrect values sent earlier were client coordinates and stop
                            // matching once the content scrolls.
                            ClickVScroll(this, e1);
                        }
                        ClearSearchBox = false;
                        XiuGaiMyNickName = false;
                        XiuGaiQun = false;
                    }

                  
                }
                // Drag distance is measured from the MouseDownY recorded in OnMouseDown.
                chatVScroll.MoveSliderFromLocation(e.Y);

            }
            if (chatVScroll.ShouldBeDraw)
            {
                // Over the visible scroll bar, every item state is released and the method returns
                // before the position is converted, leaving m_ptMousePos in client coordinates for
                // OnClick.
                if (chatVScroll.Bounds.Contains(m_ptMousePos))
                {
                    ClearItemMouseOn();
                    ClearItemSelected(true);
                    ClearItemMouseOnClick();
                    //显示出来的滚动条（滚动条白色块）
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
            // Converts to content coordinates so it can be compared with the Bounds stored by
            // OnPaint.
            m_ptMousePos.Y = m_ptMousePos.Y + chatVScroll.Value; //判断条目所在的区域与鼠标区域
            //判断条目是否相等
            for (int i = 0, j = Items.Count; i < j; i++)
            {
                // The first item whose Bounds contain the pointer decides the outcome, and every
                // branch below returns. Only a pointer outside all items reaches the final clears.
                if (items[i].Bounds.Contains(m_ptMousePos)) //鼠标的作用范围
                {
					//	检测退出按钮
					if (items[i].ItemState == GroupDetailItemState.Check || items[i].ItemState == GroupDetailItemState.Exit)
                    {
                    // Only the icon or button rect counts as hovering. Re-entering the same
                    // hovered item just keeps the hand cursor.
                    if (items[i].ImageClickRect.Contains(m_ptMousePos))
                    {
							if (items[i].Equals(m_mouseOnItem))
							{
								Cursor = Cursors.Hand;
								return;
							}
							else
							{
								ClearItemMouseOn();
							}

							if (items[i].ItemState == GroupDetailItemState.Check)
							{
								Cursor = Cursors.Hand;
								// Rows below state 4 (unchecked) show the small hover icon and
								// take state 2; rows at 4 or above (checked) show the large hover
								// icon and take state 5. ClearItemMouseOn maps these back to 1 and
								// 4.
								if (items[i].Selectedstate < 4)
									{
									items[i].ImageClick = m_SlectedStatus2;
									items[i].Selectedstate = 2;
								}
								if (items[i].Selectedstate >= 4)
								{
									items[i].Selectedstate = 5;
									items[i].ImageClick = m_SlectedStatus5;
								}
								m_mouseOnItem = items[i];
								Invalidate(new Rectangle(this.items[i].ImageClickRect.X, this.items[i].ImageClickRect.Y - this.chatVScroll.Value, this.items[i].ImageClickRect.Width, this.items[i].ImageClickRect.Height));
							}
							// Hover swaps the button image and text colour and repaints the whole
							// row.
							if (items[i].ItemState == GroupDetailItemState.Exit)
							{
								Cursor = Cursors.Hand;
								//退出按钮，点击颜色不一样

                                items[i].ImageClick = DuanKai2;
                                items[i].col = ExitFont2;


								m_mouseOnItem = items[i];
								Invalidate(new Rectangle(this.items[i].Bounds.X, this.items[i].Bounds.Y - this.chatVScroll.Value, this.items[i].Bounds.Width, this.items[i].Bounds.Height));
							}
							return;

						}
                        else
                        {
                            // Inside the row but off its icon, a previously hovered Check or Exit
                            // item is released.
                            if (items[i].Equals(m_mouseOnItem))
                            {
                                Cursor = Cursors.Arrow;
                                ClearItemMouseOn();
                                return;
                            }
                        }

                    }

                    // Text rows react only over their ImageClickRect (link or edit icon). A row
                    // without a clickable part just clears hover and returns.
                    if (items[i].ItemState == GroupDetailItemState.QunZhu || items[i].ItemState == GroupDetailItemState.MyNickName || items[i].ItemState == GroupDetailItemState.Label || items[i].ItemState == GroupDetailItemState.QunTitle)
                    {
                        if (items[i].ImageClickRect.Contains(m_ptMousePos))
                        {
                            Cursor = Cursors.Hand;
                            m_mouseOnItem = items[i];
                            return;
                        }
                        else
                        {
                            ClearItemMouseOn();
                        }
                        return;
                    }
					// The search box shows a text cursor anywhere in its row but is not tracked as
					// hovered here.
					if (items[i].ItemState == GroupDetailItemState.SearchBox)
					{
						Cursor = Cursors.IBeam;
					}
					// Head hover is ignored while any item is pressed, so a press followed by a
					// drag keeps its pressed look.
					if (items[i].ItemState == GroupDetailItemState.HeadImage && selectItem == null)
                    {
                        if (m_IsGuanLiYuan)
                        {
							Cursor = Cursors.Hand;
							// In admin view, the pointer on a head's small icon makes it the
							// m_MouseOnClickItem with the QingChuStatus2 image. Anywhere else on
							// the head it becomes the hovered item with QingChuStatus1, except for
							// the manager's head.
							if (items[i].ImageClickRect.Contains(m_ptMousePos))
							{
								if (!items[i].Equals(m_MouseOnClickItem))
								{
                                    ClearItemMouseOn();
                                    ClearItemMouseOnClick();
									items[i].ImageClick = m_QingChuStatus2;
									m_MouseOnClickItem = items[i];
									Invalidate(new Rectangle(
										this.items[i].Bounds.X,
										this.items[i].Bounds.Y - this.chatVScroll.Value,
										this.items[i].Bounds.Width,
										this.items[i].Bounds.Height));
								}
							}
							else
							{
								ClearItemMouseOnClick();
								if (!items[i].Equals(m_mouseOnItem))
								{
                                    ClearItemMouseOn();
                                    if (items[i].Memid != this.ManagerMemid)
                                    {
                                        items[i].ImageClick = m_QingChuStatus1;
                                    }
									m_mouseOnItem = items[i];
                                    Invalidate();
									Invalidate(new Rectangle(
										this.items[i].Bounds.X,
										this.items[i].Bounds.Y - this.chatVScroll.Value,
										this.items[i].Bounds.Width,
										this.items[i].Bounds.Height));
								}
							}
						
						}
                        else
                        {
							// Non-admins only get the hand cursor and hover tracking; no icon
							// exists for them.
							Cursor = Cursors.Hand;
							m_mouseOnItem = items[i];
						}
						return;
					}
				}
            }
            // The pointer is over no item, so hover and icon states are released.
            ClearItemMouseOn();
            ClearItemMouseOnClick();

            base.OnMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A press after a wheel turn with no move since is tested at the new scroll offset.
            if (!chatVScroll.Bounds.Contains(e.Location))
            {
                m_ptMousePos = new Point(e.X, e.Y + chatVScroll.Value);
            }
            // Only the left button is handled; other buttons only reach the base handler.
            if (e.Button == MouseButtons.Left)
            {
                // A press on the slider starts a drag; OnMouseMove then moves it while IsMouseDown
                // stays set, until OnMouseUp.
                if (chatVScroll.SliderBounds.Contains(e.Location))
                {
                    chatVScroll.IsMouseDown = true;
                    chatVScroll.MouseDownY = e.Y;
                    chatVScroll.IsMouseOnSlider = true;

                    Invalidate();
                    return;
                }
					else
					{
					// Hit-testing uses m_ptMousePos, set by the last move or by this press, which is
					// already in content coordinates, not e.Location.
					foreach (GroupDetailItem item in this.items)
					{
						// All items are checked, but only the one whose Bounds hold the point
						// reacts.
						if (item != null)
						{
								//鼠标按下状态，遍历DetailItem数组
                                //检测头像
							if (item.ItemState == GroupDetailItemState.HeadImage)
							{
								//非管理员没有图标显示
								if (IsGuanLiYuan)
								{
										// A press anywhere on a head makes it selectItem with the
										// QingChuStatus3 image. Only a press on the icon also
										// clears the other states and repaints immediately.
										if (item.Bounds.Contains(m_ptMousePos))
									{
										//	鼠标按下的时候，显示删除图片按钮
												
											if (item.ImageClickRect.Contains(m_ptMousePos))
										{
											if (item.ItemState == GroupDetailItemState.HeadImage)
											{
												item.ImageClick = m_QingChuStatus3;
                                                if (item.Equals(m_mouseOnItem))
                                                {
                                                    m_mouseOnItem = null;
                                                }
                                                else
                                                {
                                                    ClearItemMouseOn();
                                                }

												ClearItemSelected(true);
												ClearItemMouseOnClick();
												selectItem = item;//跳转到按下的状态

												Invalidate(new Rectangle(item.Bounds.X, item.Bounds.Y - this.chatVScroll.Value, item.Bounds.Width, item.Bounds.Height));
											}

										}
										else//如果鼠标点击的不是删除状态
										{
											// A press off the icon still selects the head, so
											// OnMouseUp reports ClickCard for it.
											if (item.ItemState == GroupDetailItemState.HeadImage)
											{
                                                //用于清除原来显示出来的
                                                item.ImageClick = m_QingChuStatus3;
                                                if (item.Equals(m_mouseOnItem))
                                                {
                                                    m_mouseOnItem = null;
                                                }
                                                else
                                                {
                                                    ClearItemMouseOn();
                                                }
												selectItem = item;
											}

										}
									}
								}
								else
								{
									//选择当前这个
									if (item.Bounds.Contains(m_ptMousePos))
									{
										// In non-admin view the whole cell counts, since no icon
										// rect exists.
										if (item.ItemState == GroupDetailItemState.HeadImage)
										{
                                            item.ImageClick = m_QingChuStatus3;
											if (item.Equals(m_mouseOnItem))
											{
												m_mouseOnItem = null;
											}
											else
											{
												ClearItemMouseOn();
											}
											selectItem = item;
										}
									}
								}
								
							}
                            //检测退出按钮
							if (item.ItemState == GroupDetailItemState.Exit)
							{
								// A press on the exit button shows the pressed image and colour.
								// It becomes selectItem so that OnMouseUp can report Exit.
								if (item.ImageClickRect.Contains(m_ptMousePos))
								{
									item.ImageClick = DuanKai3;
									item.col = ExitFont3;

									if (item.Equals(m_mouseOnItem))
									{
										m_mouseOnItem = null;
									}
									else
									{
										ClearItemMouseOn();
									}
									ClearItemSelected(true);
									ClearItemMouseOnClick();
									selectItem = item;
									Invalidate(new Rectangle(item.Bounds.X, item.Bounds.Y - this.chatVScroll.Value, item.Bounds.Width, item.Bounds.Height));
								}
							}
						}
					}
				}
			}



            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {

            // Releasing the left button always ends a slider drag, wherever the pointer is.
            if (e.Button == MouseButtons.Left)
            {
                chatVScroll.IsMouseDown = false;
            }
            for (int i = 0; i < this.items.Count; i++)
            {
                if (this.items[i] != null)
                {
					//检测头像
					if (this.items[i].ItemState == GroupDetailItemState.HeadImage || this.items[i].ItemState == GroupDetailItemState.Exit)
					{
						// Only the item pressed in OnMouseDown can fire. It is released first,
						// then the last known pointer position decides whether the release counts.
						if (this.items[i].Equals(selectItem))
						{
							ClearItemSelected(true);
							GroupDetailItemClickEventArgs e2 = new GroupDetailItemClickEventArgs(GroupImageClickType.ClickCard, this.items[i].Memid, this.items[i].Nickname);
							// Moving off the pressed item before releasing cancels the click; no
							// event is raised.
							if (this.items[i].Bounds.Contains(m_ptMousePos))
							{
								//检测头像区域
								if (this.items[i].ItemState == GroupDetailItemState.HeadImage)
								{
									if (m_IsGuanLiYuan)
									{
										// An admin releasing on the icon gets ClickQingChu and the
										// icon goes back to its idle image. Anywhere else on the
										// head gives ClickCard.
										if (this.items[i].ImageClickRect.Contains(m_ptMousePos))
                                        {
                                            e2.clicktype = GroupImageClickType.ClickQingChu;
                                            e2.memid = items[i].Memid;
                                            e2.GroupID = this.GroupID;
                                            this.items[i].ImageClick = m_QingChuStatus1;
                                        }
                                        else
                                        {
                                            e2.clicktype = GroupImageClickType.ClickCard;
                                            e2.memid = items[i].Memid;
                                            e2.GroupID = this.GroupID;
                                        }
									}
									else
									{
										e2.clicktype = GroupImageClickType.ClickCard;
										e2.memid = items[i].Memid;
										e2.GroupID = this.GroupID;
									}
									if (ClickVScroll != null)
									{
										ClickVScroll(this, e2);
									}
								}
								//检测退出按钮
								if (this.items[i].ItemState == GroupDetailItemState.Exit)
								{
									// The button must be both pressed and released inside its
									// rect. It goes back to its idle look before Exit is raised.
									if (this.items[i].ImageClickRect.Contains(m_ptMousePos))
									{
                                       
                                        this.items[i].ImageClick = DuanKai1;
                                        this.items[i].col = ExitFont1;
										e2.GroupID = this.GroupID;
										Invalidate(new Rectangle(this.items[i].Bounds.X, this.items[i].Bounds.Y - this.chatVScroll.Value, this.items[i].Bounds.Width, this.items[i].Bounds.Height));

										e2.clicktype = GroupImageClickType.Exit;
										if (ClickVScroll != null)
										{
											ClickVScroll(this, e2);
										}
									}
								}
							}
						}
					}
				}
            }
            // Releases the pressed item unless it is a QunTitle, MyNickName or Exit row.
            ClearItemSelected(false);
            base.OnMouseUp(e);
        }
        protected override void OnClick(EventArgs e)
        {
            // A click that ends a slider drag is ignored.
            if (chatVScroll.IsMouseDown)
            {
                return;
            }
            if (chatVScroll.ShouldBeDraw)
            {
                // A click on the scroll bar track moves the slider to that point. The position is
                // in client coordinates here because OnMouseMove returned early over the bar.
                if (chatVScroll.Bounds.Contains(m_ptMousePos))
                {
                    chatVScroll.MoveSliderToLocation(m_ptMousePos.Y);
                    return;
                }
            }
            
            for (int i = 0; i < this.items.Count; i++)
            {
                if (this.items[i] != null)
                {
                    if (this.items[i].Bounds.Contains(m_ptMousePos))
                    {
                        // Built with ClickCard by default; each branch below overwrites clicktype
                        // as needed.
                        GroupDetailItemClickEventArgs e1 = new GroupDetailItemClickEventArgs(GroupImageClickType.ClickCard, this.items[i].Memid, this.items[i].Nickname);

                        //检测头像区域
                        if (this.items[i].ItemState == GroupDetailItemState.HeadImage)
                        {
							// Head and exit clicks were already reported by OnMouseUp, so OnClick
							// stops here for them.
							return;

						}
						//检测退出按钮
						if (this.items[i].ItemState == GroupDetailItemState.Exit)
						{
							return;
						}
						if (this.items[i].ItemState == GroupDetailItemState.QunZhu || this.items[i].ItemState == GroupDetailItemState.Check || this.items[i].ItemState == GroupDetailItemState.MyNickName || this.items[i].ItemState == GroupDetailItemState.Label || this.items[i].ItemState == GroupDetailItemState.QunTitle)
                        {
                            // Only a click on the row's link or icon rect raises an event.
                            if (this.items[i].ImageClickRect.Contains(m_ptMousePos))
                            {
                                // Opening the title or nickname editor sets its edit flag and
                                // hides the row's text (Selectedstate 0). The row rect goes out in
                                // client coordinates. ClearSelected, or a slider drag, shows the
                                // text again.
                                if (this.items[i].ItemState == GroupDetailItemState.QunTitle || this.items[i].ItemState == GroupDetailItemState.MyNickName)
                                {
                                    if (this.items[i].ItemState == GroupDetailItemState.QunTitle)
                                    {
                                        e1.clicktype = GroupImageClickType.XiuGaiQunBeiZhu;
                                        XiuGaiQun = true;
										e1.isdepartment =m_IsDepartment;

                                    }
                                    else
                                    {
                                        e1.clicktype = GroupImageClickType.XiuGaiMyNickName;
                                        XiuGaiMyNickName = true;
                                    }
                                    e1.GroupID = this.GroupID;
                                    this.items[i].Selectedstate = 0;
                                    e1.Qunrect = new Rectangle(this.items[i].Bounds.X, this.items[i].Bounds.Y - this.chatVScroll.Value, this.items[i].Bounds.Width, this.items[i].Bounds.Height);

                                    Invalidate(new Rectangle(this.items[i].Bounds.X, this.items[i].Bounds.Y - this.chatVScroll.Value, this.items[i].Bounds.Width, this.items[i].Bounds.Height));
                                }
                                if (this.items[i].ItemState == GroupDetailItemState.QunZhu)
                                {
                                    e1.clicktype = GroupImageClickType.ZhuanRangQunZhu;

                                }
                                if (this.items[i].ItemState == GroupDetailItemState.Label)
                                {
                                    e1.GroupID = this.GroupID;
                                    e1.clicktype = GroupImageClickType.AddMember;
                                }
                                // Toggles the check: states up to 3 become 4 (checked, large
                                // icon), and 4 or more become 1. Example: a hovered unchecked row
                                // in state 2 becomes 4 and sends ispin "1".
                                if (this.items[i].ItemState == GroupDetailItemState.Check)
                                {
                                    e1.clicktype = GroupImageClickType.InfoSet;
                                    if (this.items[i].Selectedstate <= 3)
                                    {
                                        this.items[i].ImageClick = m_SlectedStatus4;
                                        this.items[i].Selectedstate = 4;
                                        Invalidate(new Rectangle(this.items[i].ImageClickRect.X, this.items[i].ImageClickRect.Y - this.chatVScroll.Value, this.items[i].ImageClickRect.Width, this.items[i].ImageClickRect.Height));
                                    }
                                    else if (this.items[i].Selectedstate >= 4)
                                    {
                                        this.items[i].ImageClick = m_SlectedStatus1;
                                        this.items[i].Selectedstate = 1;
                                        Invalidate(new Rectangle(this.items[i].ImageClickRect.X, this.items[i].ImageClickRect.Y - this.chatVScroll.Value, this.items[i].ImageClickRect.Width, this.items[i].ImageClickRect.Height));
                                    }
                                    string text = this.items[i].text;
                                    string ispin = "0";
                                    if (this.items[i].Selectedstate >= 4)
                                    {
                                        ispin = "1";
                                    }
                                    // Replaces the prepared args, so the listener gets ClickCheck
                                    // with the row text as name and the new state in memid, not
                                    // InfoSet.
                                    e1 = new GroupDetailItemClickEventArgs(GroupImageClickType.ClickCheck, GroupID, text, ispin);
                                }
                                //点击按键
                                if (ClickVScroll != null)
                                {
                                    ClickVScroll(this, e1);
                                }

                            }
                        }
                        if (this.items[i].ItemState == GroupDetailItemState.Exit)
                        {
                            if (this.items[i].ImageClickRect.Contains(m_ptMousePos))
                            {
                                if (ClickVScroll != null)
                                {
                                    e1.clicktype = GroupImageClickType.Exit;
                                    ClickVScroll(this, e1);
                                }
                            }
                        }
                        // A click anywhere in the search box row hides its placeholder, sets
                        // ClearSearchBox, and sends the row rect so the listener can place its
                        // input there.
                        if (this.items[i].ItemState == GroupDetailItemState.SearchBox)
                        {
                            if (ClickVScroll != null)
                            {

                                this.items[i].Selectedstate = 0;
                                ClearSearchBox = true;
                                e1.clicktype = GroupImageClickType.ClickSearchBox;
                                e1.Qunrect = new Rectangle(this.items[i].Bounds.X, this.items[i].Bounds.Y - this.chatVScroll.Value, this.items[i].Bounds.Width, this.items[i].Bounds.Height);
                                Invalidate(new Rectangle(this.items[i].Bounds.X, this.items[i].Bounds.Y - this.chatVScroll.Value, this.items[i].Bounds.Width, this.items[i].Bounds.Height));
                                ClickVScroll(this, e1);
                            }
                        }
                    }
                }
            }
            base.OnClick(e);
        }


        #endregion
        /// <summary>
        /// 销毁资源
        /// </summary>
        /// <param name="disposing">如果释放托管和非托管资源则为 true；如果只释放非托管资源则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here; the images and fonts held by the
            // fields are not disposed by this method.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
		#region 组件设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
