/*
 * Plain data for one member tile in GroupImage: an id, a nickname, a head image and a button
 * image. While painting, GroupImage writes the layout rectangles through internal setters, all in
 * unscrolled coordinates: Bounds for the whole tile, HeadRect for the head and ImageClickRect for
 * the button. It also stores the possibly shortened nickname in ShowNickContent. OnMouseMove swaps
 * ImageClick, and the collection sets OwnerChatListBox when the item is added.
 */
using System.ComponentModel;
using System.Drawing;

namespace _CustomChatPanel.GroupImage
{
    public class GroupImageItem
    {
        private Rectangle headRect;
        private Rectangle clickRect;//清除头像按钮
        private Image imageClick;//清除状态按钮
        private Image headImage;//头像图片
        private Rectangle bounds;
        private GroupImage ownerChatListBox;
        [Browsable(false)]
        public Rectangle HeadRect
        {
            get { return headRect; }
            internal set { headRect = value; }
        }

        private string m_Memid = "";

        public string ShowNickContent
        {
            get { return m_ShowNickContent; }
            set { m_ShowNickContent = value; }
        }
        private string m_ShowNickContent = "";
        public string Memid
        {
            get { return m_Memid; }
            set { m_Memid = value; }
        }
        /// <summary>
        /// A public field as well as the backing store of NickName, so both read and write the same
        /// value.
        /// </summary>
        public string m_NickName = "";

        public string NickName
        {
            get { return m_NickName; }
            set { m_NickName = value; }
        }

        [Browsable(false)]
        public Rectangle ImageClickRect
        {
            get { return clickRect; }
            internal set { clickRect = value; }
        }
         public Image ImageClick
        {
            get { return imageClick; }
            set { imageClick = value; }
        }
        public Image HeadImage
        {
            get { return headImage; }
            set { headImage = value; }
        }
        [Browsable(false)]
        public Rectangle Bounds
        {
            get { return bounds; }
            internal set { bounds = value; }
        }

        [Browsable(false)]
        public GroupImage OwnerChatListBox
        {
            get { return ownerChatListBox; }
            internal set { ownerChatListBox = value; }
        }
        /// <summary>
        /// Stores the arguments directly; the rectangles stay empty until the item is first
        /// painted.
        /// </summary>
        public GroupImageItem(string memeid1, string nichname1, Image headImage1)
        {
            this.m_Memid = memeid1;
            this.m_NickName = nichname1;
            this.headImage = headImage1;
        }
    }
}
