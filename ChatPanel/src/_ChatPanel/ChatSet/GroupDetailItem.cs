/*
 * Holds the data and layout state for one row of a GroupDeatail list. Two constructors fill
 * different subsets of it. One sets text, row height, top margin, font, colour, a selection state
 * and a click image. The other sets member id, nickname, head image and row height, and replaces
 * the font. Fields the chosen constructor does not touch keep their initializers, so a member row
 * has null text and a text row has empty Memid and Nickname. Bounds and HeadRect can only be
 * assigned from inside this assembly; outside callers can only read them.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace _ChatPanel.ChatSet
{
    public class GroupDetailItem
    {

        /// <summary>
        /// Back-reference to the containing list. It starts null and neither constructor sets it,
        /// so whoever adds the item must assign it.
        /// </summary>
        public GroupDeatail OwnerChatListBox = null;

        //item里面行间距
        private int m_ListItemHight = 30;
        /// <summary>
        /// item的行间距
        /// </summary>
        public int ListItemHight
        {
            set { m_ListItemHight = value; }
            get { return m_ListItemHight; }
        }

        public String text;
        /// <summary>
        /// Changed only through the optional exit argument of the member-row constructor; every
        /// other row keeps false.
        /// </summary>
        private bool m_ImageExit = false;
        //文本内容字体
        private Font m_ContentFont = new Font("微软雅黑", 9.5f);
        public bool ImageExit
        {
            get { return m_ImageExit; }
            set { m_ImageExit = value; }
        }
        public Color col = Color.Black;
        /// <summary>
        /// Defaults to 1 and is overwritten only by the text-row constructor.
        /// </summary>
        public int Selectedstate = 1;

        public GroupDeatail.GroupDetailItemState ItemState = GroupDeatail.GroupDetailItemState.Check;

        private int m_topmargin = 0;
        public int topmargin
        {
            set { m_topmargin = value; }
            get { return m_topmargin; }
        }

        /// <summary>
        /// 字体
        /// </summary>
        public Font ContentFont
        {
            get { return m_ContentFont; }
            set { m_ContentFont = value; }
        }

        /// <summary>
        /// 图片
        /// </summary>
        public Image ImageClick;

        /// <summary>
        /// 图片的矩形
        /// </summary>
        public Rectangle ImageClickRect = new Rectangle(0, 0, 0, 0);

        /// <summary>
        /// 原始矩形位置
        /// </summary>
        private Rectangle bounds;

        /// <summary>
        /// 原始矩形位置
        /// </summary>
        public Rectangle Bounds
        {
            get { return bounds; }
            internal set { bounds = value; }
        }
      

        /// <summary>
        /// Text-row constructor. The font passed in replaces the default created by the field
        /// initializer, and the member fields stay empty strings with a null head image.
        /// </summary>
        public GroupDetailItem(string text1, int m_ListItemHight1, int m_topmargin1,  Font ContentFont1, Color col1, int state, Image clickimage, GroupDeatail.GroupDetailItemState litstitemstate)
        {
            this.text = text1;
            this.m_ListItemHight = m_ListItemHight1;
            this.m_topmargin = m_topmargin1;
            this.ContentFont = ContentFont1;
            this.col = col1;
            this.Selectedstate = state;
            this.ImageClick = clickimage;
            this.ItemState = litstitemstate; 
        }


        /// <summary>
        /// 会员id
        /// </summary>
        private string memid = "";
        /// <summary>
        /// 昵称
        /// </summary>
        private string nickname = "";      

        /// <summary>
        /// 会员id
        /// </summary>
        public string Memid
        {
            get { return memid; }
            set { memid = value; }
        }
        /// <summary>
        /// 昵称
        /// </summary>
        public string Nickname
        {
            get { return nickname; }
            set { nickname = value; }
        }


        /// <summary>
        /// 图片大小以及排列
        /// </summary>
        private Rectangle headRect;
        /// <summary>
        /// 图片大小以及排列
        /// </summary>
        public Rectangle HeadRect
        {
            get { return headRect; }
            internal set { headRect = value; }
        }

        /// <summary>
        /// 头像
        /// </summary>
        private Image m_HeadImage;
        /// <summary>
        /// 头像
        /// </summary>
        public Image HeadImage
        {
            get { return m_HeadImage; }
            set { m_HeadImage = value; }
        }

        /// <summary>
        /// 用id代替的群昵称
        /// </summary>
        private string m_ShowNickContent = "";
        /// <summary>
        /// 显示用id代替的群昵称属性
        /// </summary>
        public string ShowNickContent
        {
            get { return m_ShowNickContent; }
            set { m_ShowNickContent = value; }
        }

        /// <summary>
        /// Member-row constructor. exit defaults to false. The font is always a new 12-pixel
        /// regular face with GDI character set 134, whatever font the owner uses, so assign
        /// ContentFont afterwards to change it.
        /// </summary>
        public GroupDetailItem(string memid1, string nickname1, Image Headimg, GroupDeatail.GroupDetailItemState litstitemstate, int height, bool exit = false)
        {
            this.memid = memid1;
            this.nickname = nickname1;
            this.m_HeadImage = Headimg;
            this.ItemState = litstitemstate;
            this.m_ListItemHight = height;
            this.m_ContentFont = new Font("微软雅黑", 12, FontStyle.Regular,GraphicsUnit.Pixel, 134);
            this.ImageExit = exit;
        }




    }
}
