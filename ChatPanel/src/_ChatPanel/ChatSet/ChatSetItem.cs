/*
 * Holds the data for one row of a settings-style list: its text, colour, font, row height, top
 * margin, a selection state, a click image and a kind from ChatSetListItemState. The constructor
 * sets every one of these at once. Bounds can only be assigned by code in the same assembly.
 */
namespace _ChatPanel.ChatSet
{
    using System.Drawing;

    public class ChatSetItem
    {
        /// <summary>
        /// Starts with zero width and height, so Contains returns false for every point until a
        /// real rectangle is assigned.
        /// </summary>
        public Rectangle ImageClickRect = new Rectangle(0, 0, 0, 0);
        private int m_ListItemHight = 30;
        private Font m_ContentFont = new Font("微软雅黑", 9.5f);
        private int m_topmargin;
        private Rectangle bounds;
        public ChatSet OwnerChatListBox;
        public string text;
        public Color col = Color.Black;
        public int Selectedstate = 1;
        public ChatSetListItemState ItemState = ChatSetListItemState.Check;
        public Image ImageClick;

        /// <summary>
        /// The constructor replaces the field defaults, so the 30-pixel height and the default font
        /// only last until it runs.
        /// </summary>
        public ChatSetItem(string text1, int m_ListItemHight1, int m_topmargin1, Font ContentFont1, Color col1, int state, Image clickimage, ChatSetListItemState litstitemstate)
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

        public int ListItemHight
        {
            get => 
                this.m_ListItemHight;
            set
            {
                this.m_ListItemHight = value;
            }
        }

        public int topmargin
        {
            get => 
                this.m_topmargin;
            set
            {
                this.m_topmargin = value;
            }
        }

        public Font ContentFont
        {
            get => 
                this.m_ContentFont;
            set
            {
                this.m_ContentFont = value;
            }
        }

        public Rectangle Bounds
        {
            get => 
                this.bounds;
            internal set
            {
                this.bounds = value;
            }
        }

        /// <summary>
        /// The constructor's last argument picks one of these kinds; Check is what the field holds
        /// before the constructor sets it.
        /// </summary>
        public enum ChatSetListItemState
        {
            Title,
            Label,
            Check,
            XiaLaKuang,
            Close
        }
    }
}
