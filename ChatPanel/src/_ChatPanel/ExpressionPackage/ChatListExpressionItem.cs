/*
 * Holds one picture of an expression package: its name, its id, a clone of the source image for
 * HeadImg, and an AnimateImage built from that image. The constructor caps the display size. Each
 * frame change repaints only this item's area in the owning ExpressionPackage, so OwnerChatListBox
 * must be set before the animation advances.
 */
using System;
using System.Drawing;
using System.ComponentModel;

namespace _ChatPanel.ExpressionPackage
{
    /// <summary>
    /// 微聊框表情包项
    /// </summary>
    public class ChatListExpressionItem
    {
        private string m_PicName = "";
        public string PicName
        {
            get { return m_PicName; }
            set { m_PicName = value; }
        }
        private string m_PicId = "";
        public string PicId
        {
            get { return m_PicId; }
            set { m_PicId = value; }
        }
        private ExpressionPackage ownerChatListBox;
        [Browsable(false)]
        public ExpressionPackage OwnerChatListBox
        {
            get { return this.ownerChatListBox; }
            internal set { this.ownerChatListBox = value; }
        }

        private Rectangle m_bounds = new Rectangle(0, 0, 0, 0);

        public Rectangle Bounds
        {
            get { return m_bounds; }
            set { m_bounds = value; }
        }

        private Image m_HeadImg;

        public Image HeadImg
        {
            get { return m_HeadImg; }
            set { m_HeadImg = value; }
        }
        public AnimateImage AnimateImg;

        public ChatListExpressionItem(string m_PicName1, string m_PicId1, Image img)
        {
            this.m_PicName = m_PicName1;
            this.m_PicId = m_PicId1;
            this.AnimateImg = new AnimateImage(img);
            this.m_HeadImg = (Image)img.Clone();
            this.AnimateImg.OnFrameChanged += new EventHandler<EventArgs>(this.image_OnFrameChanged);
            // Scales so the longer side becomes 50 while the aspect ratio holds: a 100x40 image
            // gives rtr 0.5 and SizeImg 50x20. An image no larger than 50 in either direction
            // leaves SizeImg as AnimateImage sets it.
            if (img.Width > 50 || img.Height > 50)
            {
                int size = img.Width;
                if (img.Height > size)
                    size = img.Height;
                Double rtr = Convert.ToDouble(50.0 / size);
                this.AnimateImg.SizeImg = new Size(Convert.ToInt32(img.Width * rtr), Convert.ToInt32(img.Height * rtr));
            }

        }
        private void image_OnFrameChanged(object sender, EventArgs e)
        {
            // Bounds are in content coordinates, so subtracting the scroll value moves them to
            // where the item sits on screen now.
            this.ownerChatListBox.Invalidate(new Rectangle(this.m_bounds.X, this.m_bounds.Y - this.ownerChatListBox.chatVScroll.Value, this.m_bounds.Width, this.m_bounds.Height));
        }
    }
}
