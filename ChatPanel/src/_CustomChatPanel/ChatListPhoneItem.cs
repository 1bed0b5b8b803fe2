/*
 * Holds the data for one entry of a phone or company drop-down: a country name, an area code, an
 * entry kind, an optional head image with a draw flag, and a few layout figures. Bounds and
 * OwnerChatListBox have internal setters, so only code in this assembly can place the entry or
 * attach it to its PhoneCombox owner; every other member is plain get/set storage.
 */
using System.ComponentModel;
using System.Drawing;
using _ChatPanel;
using _ChatPanel.PhoneCombox;

namespace _CustomChatPanel
{
    public class ChatListPhoneItem
    {
        #region  变量属性
        //type=0表示电话下拉框  type=1 表示电话显示只能选择一个
        public enum ComboxType
        {
            Two = 0,
            One = 1,
            MainTitle=2,
            FenGexian=3,
            /// <summary>
            /// Each alias shares a value with one of the first four members: PhoneCombox equals Two
            /// (0), CompanyCombox and Item equal One (1), Title equals MainTitle (2) and Line
            /// equals FenGexian (3). Because of this, a switch cannot list both names of one pair
            /// as separate cases.
            /// </summary>
            PhoneCombox = Two,
            CompanyCombox = One,
            Item = One,
            Title = MainTitle,
            Line = FenGexian
        }
        private Image headimg;
        public Image HeadImg
        {
            get { return headimg; }
            set { headimg = value; }
        }
        private bool m_drawImg = false;
        public bool DrawImg
        {
            get { return m_drawImg; }
            set { m_drawImg = value; }
        }
        /// <summary>
        /// Defaults to One, which is the same value as CompanyCombox and Item.
        /// </summary>
        private ComboxType comboxtype=ComboxType.One;
        public ComboxType ComType
        {
            get
            {
                return comboxtype;
            }
            set
            {
                comboxtype = value;
            }
        }

        private Rectangle bounds;

        [Browsable(false)]
        public Rectangle Bounds
        {
            get { return bounds; }
            internal set { bounds = value; }
        }

        /// <summary>
        /// These are public layout figures in pixels with defaults only; nothing in this class
        /// reads them.
        /// </summary>
        public int ListHeight = 60;
        public int ContentLeftMargin = 13;//聊天内容左边距
        public int RightMargin = 13;//右边距
        private PhoneCombox ownerChatListBox;

        [Browsable(false)]
        public PhoneCombox OwnerChatListBox
        {
            get { return ownerChatListBox; }
            internal set { ownerChatListBox = value; }
        }

        private string countryName = "中国";

        public string CountryName
        {
            get { return countryName; }
            set { countryName = value; }
        }
        private string areaCode = "中国";

        public string AreaCode
        {
            get { return areaCode; }
            set { areaCode = value; }
        }
        #endregion

        /// <summary>
        /// Writes the kind straight to the field rather than through ComType, with the same result,
        /// since that setter only stores the value.
        /// </summary>
        public ChatListPhoneItem(string CountryName1,string AreaCode1,ComboxType comboxtype1)
        {
            this.CountryName = CountryName1;
            this.AreaCode = AreaCode1;
            this.comboxtype = comboxtype1;
        }
    }
}
