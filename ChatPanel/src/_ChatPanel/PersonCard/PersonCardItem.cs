/*
 * Holds the data for one section of a person card: its left-hand title, a section kind, layout
 * values (item height and top margin) and the rectangles that drawing and click handling read and
 * write. Its sub-entries live in a PersonCardSubItemCollection, which is created on first access
 * and given this item. The owning PersonCard is attached through an assembly-internal setter, so
 * code in the same assembly fills Bounds, ClickRect and the owner after construction.
 */
using System;
using System.Drawing;
using System.ComponentModel;
namespace _ChatPanel.PersonCard
{
    public class PersonCardItem
    {
        #region 属性
        /// <summary>
        /// Kind of section, with fixed integer values 0 to 6, so any code that stores or compares
        /// these numerically depends on this order.
        /// </summary>
        public enum FriendCardItemType
        {
            /// <summary>
            /// 公司信息
            /// </summary>
            CompanyInfo = 0,
            /// <summary>
            /// 个人信息
            /// </summary>
            PersonInfo = 1,
            /// <summary>
            /// 添加朋友
            /// </summary>
            AddFriendInfo = 2,
            /// <summary>
            /// 显示公司名称
            /// </summary>
            ShowCompanyName = 3,
            /// <summary>
            /// 机器人信息
            /// </summary>
            RobotInfo=4,
            Normal=5,
            Text=6
        }
        /// <summary>
        /// Starts false until a caller sets ShouldDraw.
        /// </summary>
        private bool m_ShouldDraw = false;
        private string m_lefttitle;
        /// <summary>
        /// Starts as an empty rectangle at the origin, so a Contains test against it matches no
        /// point until a real area is assigned.
        /// </summary>
        private Rectangle m_ClickRect = new Rectangle(0, 0, 0, 0);
        private PersonCardSubItemCollection subItems;
        private FriendCardItemType m_ItemType;
        private Rectangle m_bounds;
        private PersonCard m_OwnerPersonCard = null;
        private int m_ListItemHight = 0;
        private int m_topmargin = 0;
        #endregion

        #region 方法
        /// <summary>
        /// Only the title, height, margin and kind are set here; Bounds, ClickRect and the owner
        /// keep their defaults until other code assigns them.
        /// </summary>
        public PersonCardItem(String lefttitle1, int m_ListItemHight1, int m_topmargin1, FriendCardItemType type1)
        {
            this.m_lefttitle = lefttitle1;
            this.m_ListItemHight = m_ListItemHight1;
            this.m_topmargin = m_topmargin1;
            this.m_ItemType = type1;
        }

        public bool ShouldDraw
        {
            get
            {
                return this.m_ShouldDraw;
            }
            set
            {
                this.m_ShouldDraw = value;
            }
        }
        public string LeftTitle
        {
            get { return this.m_lefttitle; }
            set { this.m_lefttitle = value; }
        }

        /// <summary>
        /// The Items collections.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PersonCardSubItemCollection SubItems
        {
            get
            {
                // Created lazily on the first read and passed this item, so a section with no
                // sub-items allocates no collection.
                if (subItems == null)
                {
                    subItems = new PersonCardSubItemCollection(this);
                }
                return subItems;
            }
        }

        public Rectangle ClickRect
        {
            get { return this.m_ClickRect; }
            set { this.m_ClickRect = value; }
        }
        public FriendCardItemType ItemType
        {
            get
            {
                return m_ItemType;
            }
            set
            {
                m_ItemType = value;
            }
        }

        public Rectangle Bounds
        {
            get
            {
                return m_bounds;
            }
            set
            {
                m_bounds = value;
            }
        }

        /// <summary>
        /// Hidden from the property grid, and only code inside this assembly may change the owner.
        /// </summary>
        [Browsable(false)]
        public PersonCard OwnerPersonCard
        {
            get
            {
                return m_OwnerPersonCard;
            }
            internal set
            {
                m_OwnerPersonCard = value;
            }
        }
        /// <summary>
        /// 公司项的高度
        /// </summary>
        public int ListItemHight
        {
            get { return m_ListItemHight; }
            set { m_ListItemHight = value; }
        }

        public int topmargin
        {
            get
            {
                return m_topmargin;
            }
            set
            {
                m_topmargin = value;
            }
        }
        #endregion
    }


}
