/*
 * Holds one search result: an id, a title name, a head image, and the text actually shown.
 * ShowContent stays unset until Interstring or the setter fills it. Interstring measures the title
 * with the caller's Graphics and font, and stores either the full title or a shortened form ending
 * in "..." that fits the given width. Bounds, RectImage and OwnerChatListBox have internal
 * setters, so layout and ownership are assigned from inside this assembly.
 */
namespace _ChatPanel.CompanyCloudSearch
{
    using _CustomChatPanel;
    using System.ComponentModel;
    using System.Drawing;

    public class CloudSearchItem
    {
        private Rectangle bounds;
        private _CustomChatPanel.CompanyCloudSearch ownerChatListBox;
        private Rectangle m_RectImage;
        private string m_ShowContent;
        private string m_TitleName;
        private string m_id;
        private Image m_HeadImage;

        public CloudSearchItem(string id, string name, Image img)
        {
            this.m_id = id;
            this.m_TitleName = name;
            this.m_HeadImage = img;
        }

        /// <summary>
        /// Each candidate is "..." plus the first i+1 characters. At the first candidate wider than
        /// maxwidth, the result is the first i characters plus "...". For example, if "...ab" fits
        /// but "...abc" does not (i = 2), ShowContent becomes "ab...". The loop starts at i = 1, so
        /// at least one character is kept. A one-character title that is too wide skips the loop
        /// and leaves ShowContent as it was. Any exception is swallowed before the assignment,
        /// which also leaves ShowContent unchanged.
        /// </summary>
        public void Interstring(Graphics g, Font font, int maxwidth)
        {
            try
            {
                if (g.MeasureString(this.m_TitleName, font).Width > maxwidth)
                {
                    string ellipsis = "...";
                    for (int i = 1; i < this.m_TitleName.Length; i++)
                    {
                        string candidate = ellipsis + this.m_TitleName.Substring(0, i + 1);
                        if (g.MeasureString(candidate, font).Width > maxwidth)
                        {
                            this.m_ShowContent = this.m_TitleName.Substring(0, i) + ellipsis;
                            break;
                        }
                    }
                }
                else
                {
                    this.m_ShowContent = this.m_TitleName;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Browsable(false) keeps these layout and owner properties out of the designer's property
        /// grid.
        /// </summary>
        [Browsable(false)]
        public Rectangle Bounds
        {
            get => 
                this.bounds;
            internal set
            {
                this.bounds = value;
            }
        }

        [Browsable(false)]
        public _CustomChatPanel.CompanyCloudSearch OwnerChatListBox
        {
            get => 
                this.ownerChatListBox;
            internal set
            {
                this.ownerChatListBox = value;
            }
        }

        public Rectangle RectImage
        {
            get => 
                this.m_RectImage;
            internal set
            {
                this.m_RectImage = value;
            }
        }

        public string ShowContent
        {
            get => 
                this.m_ShowContent;
            set
            {
                this.m_ShowContent = value;
            }
        }

        public string TitleName
        {
            get => 
                this.m_TitleName;
            set
            {
                this.m_TitleName = value;
            }
        }

        public string ID
        {
            get => 
                this.m_id;
            set
            {
                this.m_id = value;
            }
        }

        public Image HeadImage
        {
            get => 
                this.m_HeadImage;
            set
            {
                this.m_HeadImage = value;
            }
        }
    }
}
