/*
 * Holds one member entry for the mention list of CustomAtControl: identity fields, avatar, display
 * name, layout bounds and owning control. The constructor derives the display name once, from
 * note, group note and nickname. Later changes to those three properties do not update it. Bounds
 * and owner are left for the owning list to set.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace _ChatPanel.CustomAtControl
{
    public class ChatListAtItem
    {
        #region  构造函数
        /// <summary>
        /// Starts as an empty rectangle and is set by the owning list; nothing in this class
        /// updates it.
        /// </summary>
        private System.Drawing.Rectangle m_Bounds = new System.Drawing.Rectangle(0, 0, 0, 0);
        private System.Drawing.Image m_HeadImg;
        private string m_FianalName = "";
        private string m_Memid;
        private string m_NickName;
        private string m_Gnote;
        private string m_Note;
        private string m_ShowNickContent = "";
        /// <summary>
        /// 所属的自定义ChatListBox
        /// </summary>
        private CustomAtControl ownerChatListBox;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="nickname">用户昵称</param>
        /// <param name="Img">用户的头像</param>
        /// <param name="memid">用户的号码</param>
        /// <param name="gnote">用户的群昵称</param>
        /// <param name="note">用户昵称</param>
        public ChatListAtItem(string nickname,System.Drawing.Image Img,string memid,string gnote,string note)
        {
            this.m_NickName = nickname;
            this.m_HeadImg = Img;
            this.m_Gnote = gnote;
            this.m_Note = note;
            this.m_Memid = memid;
            // Display name precedence is note, then gnote, then nickname, and an empty string
            // counts as missing. For example, note "" and gnote "Team A" give FianalName "Team A".
            if (!string.IsNullOrEmpty(note))
            {
                this.m_FianalName = note;
                return;
            }
            if (!string.IsNullOrEmpty(gnote))
            {
                this.m_FianalName = gnote;
                return;
            }
            this.m_FianalName = nickname;
        }
        #endregion ChatListItem构造函数

        #region  属性
        /// <summary>
        /// 这个是Listbox设置的，一般情况下用不着设置
        /// </summary>
        public Rectangle Bounds{
            get { return m_Bounds; }
            set { m_Bounds = value; }
        }
        /// <summary>
        /// 最终显示的名字
        /// </summary>
        public string FianalName
        {
            // Setting Note, Gnote or NickName later does not recompute this value; after
            // construction only this setter changes it.
            get { return m_FianalName; }
            set { m_FianalName = value; }
        }
        /// <summary>
        /// 用户头像
        /// </summary>
        public Image HeadImage
        {
            get { return m_HeadImg; }
            set { m_HeadImg = value; }
        }
        /// <summary>
        /// 用户的id(id有两种，一种是号码，另一种是id)
        /// </summary>
        public string Memid
        {
            get { return m_Memid; }
            set { m_Memid = value; }
        }
        /// <summary>
        /// 用户的昵称(nickname)
        /// </summary>
        public string NickName
        {
            get { return m_NickName; }
            set { m_NickName = value; }
        }
        /// <summary>
        /// 用户的群名称
        /// </summary>
        public string Gnote
        {
            get { return m_Gnote; }
            set { m_Gnote = value; }
        }
        /// <summary>
        /// 用户的昵称(note)
        /// </summary>
        public string Note
        {
            get { return m_Note; }
            set { m_Note = value; }
        }
        /// <summary>
        /// 所属的自定义ChatListBox
        /// </summary>
        [Browsable(false)]
        public CustomAtControl OwnerChatListBox
        {
            get
            {
                return ownerChatListBox;
            }
            // Only code in the same assembly can set the owner, so outside callers cannot reassign
            // an item to another list through this property.
            internal set
            {
                ownerChatListBox = value;
            }
        }

        /// <summary>
        /// 要显示在列表第二行的内容
        /// </summary>
        public string ShowNickContent
        {
            // Starts as an empty string; nothing here derives it from the name fields.
            get { return m_ShowNickContent; }
            set { m_ShowNickContent = value; }
        }
        #endregion ChatListItem属性
    }
}
