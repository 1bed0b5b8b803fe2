/*
 * A data holder for one tray list entry. It keeps a head image, display name, latest chat content,
 * unread count kept as text and the entry kind. It also holds the ids and names used for robot
 * entries, an @-mention flag and the layout rectangles that the owning list assigns. The alias
 * inside the namespace makes TrayControl mean the type from _CustomChatPanel. Owner, Bounds and
 * RectIngore have internal setters, so only code in this assembly assigns them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using _ChatPanel;
using _CustomChatPanel;



namespace _ChatPanel.TrayControl
{
    using TrayControl = _CustomChatPanel.TrayControl;
    public class TrayItem
    {
        private Image m_headImage;		//聊天室头像
        private String m_name;			//聊天室名字
        public Image HeadImage
        {
            get
            {
                return m_headImage;
            }
            set
            {
                m_headImage = value;
            }
        }

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        private MessageTye messagetype;
        private String memid;			//聊天室ID

        private string companyname;//公司名称
        private string robotname;//群名称
        private String m_chatcontent;	//聊天室聊天内容
        private String m_WeiDuCount;	//未读消息数
        /// <summary>
        /// Starts as an empty string; neither constructor sets it, so only the RobotId setter
        /// changes it.
        /// </summary>
        private string m_RobotId = "";
        private bool m_IsAtItem = false;//是否@我


        private TrayControl ownerChatListBox;	//	拥有此项的列表
        private Rectangle bounds;		// 项所占有的区域
        /// <summary>
        /// Internal field behind RectIngore, so assembly code can also assign it directly without
        /// the property.
        /// </summary>
        internal RectangleF m_rectIngore;

        #region 构造函数
        /// <summary>
        /// Copies image, name, content, unread count, kind and id only. Company name, robot name,
        /// RobotId, the @ flag, HeadImageExit, owner and layout fields keep their defaults, so a
        /// copy has an empty RobotId and IsAtItem false.
        /// </summary>
        public TrayItem(TrayItem item)
        {
            // The Image reference is shared with the source item, not cloned.
            m_headImage = item.m_headImage;
            m_name = item.m_name;
            m_chatcontent = item.m_chatcontent;
            m_WeiDuCount = item.m_WeiDuCount;
            messagetype = item.messagetype;
            memid = item.memid;
        }

        /// <summary>
        /// The exit argument becomes HeadImageExit; RobotId and IsAtItem are not parameters and
        /// start as an empty string and false.
        /// </summary>
        public TrayItem(Image headImage1, String name1, String chatcontent1, String weiDuCount1, MessageTye messagetype1, String memid1,bool exit,string companyname1,string robotname1)
        {
            m_headImage = headImage1;
            m_name = name1;
            m_chatcontent = chatcontent1;
            m_WeiDuCount = weiDuCount1;
            messagetype = messagetype1;
            memid = memid1;
            m_headImageExit = exit;
            this.companyname = companyname1;
            this.robotname = robotname1;
        }
        #endregion

        #region 属性等
        /// <summary>
        /// 内容
        /// </summary>
        public String ChatContent
        {
            get { return m_chatcontent; }
            set { m_chatcontent = value; }
        }
        /// <summary>
        /// 未读消息数
        /// </summary>
        public String WeiDuCount
        {
            get { return m_WeiDuCount; }
            set { m_WeiDuCount = value; }
        }

        /// <summary>
        /// 普通聊天室还是机器人聊天室
        /// </summary>
        public MessageTye MessageType
        {
            get { return messagetype; }
            set { messagetype = value; }
        }
        /// <summary>
        /// 聊天室的ID
        /// </summary>
        public string Memid
        {
            get { return memid; }
            set { memid = value; }
        }
        /// <summary>
        /// 机器人的公司名称
        /// </summary>
        public string CompanyName
        {
            get { return companyname; }
            set { companyname = value; }
        }
        /// <summary>
        /// 机器人的ID
        /// </summary>
        public string RobotId
        {
            get { return m_RobotId; }
            set { m_RobotId = value; }
        }
        /// <summary>
        /// 机器人的名称
        /// </summary>
        public string RobotName
        {
            get { return robotname; }
            set { robotname = value; }
        }

        /// <summary>
        ///是否@我
        /// </summary>
        public bool IsAtItem
        {
            get { return m_IsAtItem; }
            set { m_IsAtItem = value; }
        }
        [Browsable(false)]
        public TrayControl OwnerChatListBox
        {
            get { return ownerChatListBox; }
            internal set { ownerChatListBox = value; }
        }

        [Browsable(false)]
        public Rectangle Bounds
        {
            get { return bounds; }
            internal set { bounds = value; }
        }
        [Browsable(false)]
        public RectangleF RectIngore
        {
            get { return m_rectIngore; }
            internal set { m_rectIngore = value; }

        }


        private bool m_headImageExit;
        /// <summary>
        ///  群头像是否存在,false显示为默认头像
        /// </summary>
        public bool HeadImageExit
        {
            get { return m_headImageExit; }
            set { m_headImageExit = value; }
        }

        /// <summary>
        /// Entry kinds stored in messagetype and copied by both constructors.
        /// </summary>
        public enum MessageTye
        {
            Robot,
            Qun,
            Single,
            AddFriend,
            Title,
            IngoreAll,
            SplitLine,
        }


        #endregion
    }
}
