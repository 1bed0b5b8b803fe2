namespace _ChatPanel.Chatpanel11
{
    using Loading = solnotra.CustomControl.LoadingCircle;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Drawing.Imaging;
    using System.Drawing.Drawing2D;
    using System.IO;
    using ResourceTool;
    using _CustomChatPanel;

    public class ChatListItem11
    {
        /// <summary>
        /// Horizontal room kept for the avatar. Added to BorderMargin it gives the 51-pixel side
        /// allowance (38 + 13) that the text and image sizing methods subtract from the maximum
        /// width, and GetSubString1 also uses 38 as the minimum height of a one-line text row.
        /// </summary>
        private int _imagewidth = 38;
        private int BorderMargin = 13;
        /// <summary>
        /// Padding on both sides of the text inside the bubble. The text sizing formulas add or
        /// subtract 2 * 12 = 24, so with the side allowance a 400-pixel maximum leaves 400 - 51 -
        /// 24 = 325 pixels for the text itself.
        /// </summary>
        private int ContentMargin = 12;
        /// <summary>
        /// Fixed 10-point font used by GetTitle to measure link-share titles; it does not follow
        /// the font passed to the other sizing methods.
        /// </summary>
        private System.Drawing.Font ContentFont = new System.Drawing.Font("微软雅黑", 10f);
        /// <summary>
        /// Gap around a content image in GetImageSize, counted twice per axis (8 pixels), in place
        /// of ContentMargin.
        /// </summary>
        private int ImageMargin = 4;
        /// <summary>
        /// Animation wrapper created by the picture constructor; when it has more than one frame it
        /// is played and its frame changes are routed to image_OnFrameChanged.
        /// </summary>
        public AnimateImage animateimage;
        public MessageType messageType;
        /// <summary>
        /// Line count from the last sizing call. The text methods add one for the link caption row
        /// when LinkUrl is set, and several methods reuse it as a running row index while wrapping
        /// before writing the final count.
        /// </summary>
        public int Rows;
        /// <summary>
        /// Display size of the content image. The picture and map constructors scale it into size
        /// buckets, the card and share constructors fix it at 52 x 52, the voice constructor copies
        /// the image's own size, and GetImageSize may narrow its width to fit.
        /// </summary>
        public System.Drawing.Size ImageSize = new System.Drawing.Size(0, 0);

        public int HeadImageHeight = 38;

        private Loading m_loading;
        /// <summary>
        /// 消息发送状态
        /// </summary>
        private int m_sendstatue = 1;

        private string m_AnswerUrl = "";
        /// <summary>
        /// 消息id
        /// </summary>
        private string m_msgid = "";
        /// <summary>
        /// 记录文本消息的内容，自动换行的内容 
        /// </summary>
        private string m_messageContent = "";

        private string memdid = "";

        private string nickname = "";

        public int LeftMargin = 13;

        public int ContentLeftMargin = 13;

        public int RightMargin = 13;

        public Loading LoadingKuang
        {
            get { return m_loading; }
            set { m_loading = value; }
        }
        public int Success
        {
            get { return m_sendstatue; }
            set { m_sendstatue = value; }
        }
        public string AnswerUrl
        {
            get { return m_AnswerUrl; }
            set { m_AnswerUrl = value; }
        }
        public string MsgID
        {
            get { return m_msgid; }
            set { m_msgid = value; }
        }
        public string MessageContent
        {
            get
            {
               return m_messageContent;
            }
            set
            {
                
                    m_messageContent = value;
                
            }
        }
        public string Memid
        {
            get
            {
                return memdid;
            }
            set
            {
                 memdid = value;
            }
        }
        public string Nickname
        {
            get
            {
                return nickname; 
            }
            set
            {
                nickname = value;
            }
        }
        /// <summary>
        /// Selection start and end points, both starting at the origin; this class only stores them
        /// for the owner.
        /// </summary>
        public System.Drawing.PointF SelectStartPos = (PointF)new Point(0, 0);
        public System.Drawing.PointF SelectEndPos =(PointF)new Point(0, 0);
        /// <summary>
        /// Hit rectangles for the first and second line of a link. They start empty and change only
        /// through the internal setters of FirstClickRect and SecondClickRect.
        /// </summary>
        private RectangleF m_FirstClickRect =(RectangleF) new System.Drawing.Rectangle(0, 0, 0, 0);
        private RectangleF m_SecondClickRect = (RectangleF)new System.Drawing.Rectangle(0, 0, 0, 0);
        private System.Drawing.Rectangle m_DianZanRect = new System.Drawing.Rectangle(0, 0, 0, 0);
        /// <summary>
        /// 人物头像矩形区域
        /// </summary>
        [Browsable(false)]
        public System.Drawing.Rectangle HeadRect
        {
            get
            {
                return this.headRect;
            }
            // The internal setter lets layout code in this assembly place the avatar, while code
            // outside it can only read the rectangle.
            internal set
            {
                this.headRect = value;
            }
        }

        /// <summary>
        /// 文本区域
        /// </summary>
        [Browsable(false)]
        public System.Drawing.Rectangle TextRect
        {
            get
            {
                return this.textRect;
            }
            internal set
            {
                this.textRect = value;
            }
        }

        /// <summary>
        /// 链接第一行
        /// </summary>
        [Browsable(false)]
        public RectangleF FirstClickRect
        {
            get
            {
                return this.m_FirstClickRect;
            }
            internal set
            {
                this.m_FirstClickRect = value;
            }
        }
        [Browsable(false)]
        public RectangleF SecondClickRect
        {
            get
            {
                return this.m_SecondClickRect;
            }
            internal set
            {
                this.m_SecondClickRect = value;
            }
        }
        [Browsable(false)]
        public System.Drawing.Rectangle DianZanRect
        {
            get
            {
                return this.m_DianZanRect;
            }
            internal set
            {
                this.m_DianZanRect = value;
            }
        }
        public bool HeadImageProcess = true;
        /// <summary>
        /// 头像 极光获取的头像
        /// </summary>
        public System.Drawing.Image HeadImage
        {
            get
            {
                return this.headImage;
            }
            set
            {
                this.headImage = value;
            }
        }

        /// <summary>
        /// 所在的矩形区域
        /// </summary>
        [Browsable(false)]
        public System.Drawing.Rectangle Bounds
        {
            get
            {
                return this.bounds;
            }
            // The item does not compute its own position; layout code in this assembly writes it
            // here.
            internal set
            {
                this.bounds = value;
            }
        }

        /// <summary>
        /// Owning list, set from this assembly. image_OnFrameChanged reads its vertical scroll bar
        /// and calls Invalidate on it, so it must be assigned before an animated image of this item
        /// raises a frame change.
        /// </summary>
        [Browsable(false)]
        public _ChatPanel11 OwnerChatListBox
        {
            get
            {
                return this.ownerChatListBox;
            }
            internal set
            {
                this.ownerChatListBox = value;
            }
        }


        /// <summary>
        /// Wrapped display lines written by the sizing methods. It is null until one of them has
        /// run, and when LinkUrl is set the last entry holds the link caption rather than message
        /// text.
        /// </summary>
        public string[] SubContent
        {
            get
            {
                return this.m_SubContent;
            }
            set
            {
                this.m_SubContent = value;
            }
        }

        /// <summary>
        /// Bubble width in pixels, including the 51-pixel side allowance; written by the sizing
        /// methods and zero before the first call.
        /// </summary>
        public int ControlWidth
        {
            get
            {
                return this.controlwidth;
            }
            set
            {
                this.controlwidth = value;
            }
        }

        /// <summary>
        /// Row height in pixels, written by the sizing methods; the ShowMore and ShowLoading
        /// constructors preset it to 12.
        /// </summary>
        public int ControlHeight
        {
            get
            {
                return this.controlHeight;
            }
            set
            {
                this.controlHeight = value;
            }
        }

        /// <summary>
        /// Height of one text line, taken from a MeasureString call inside the text sizing methods.
        /// </summary>
        public int OneLineHeight
        {
            get
            {
                return oneLineHeight;
            }
            set
            {
                oneLineHeight = value; 
            }
        }
        /// <summary>
        /// Vertical padding above and below text; the height formulas add it twice, giving 16
        /// pixels with the default of 8.
        /// </summary>
        private int topcontentmargin=8;
        public int TopContentMargin
        {
            get
            {
                return topcontentmargin;
            }
            set
            {
                topcontentmargin = value;
            }
        }

        public SendOrReceiveContentType ContentType
        {
            get { return m_ContentType; }
            set { m_ContentType = value; }
        }

        public string[] OfficeSubTitle
        {
            get { return m_OfficeSubTitle; }
            set { m_OfficeSubTitle = value; }
        }


        /// <summary>
        /// Rectangle lists per link slot. Slots are numbered 0, 1, 2 and so on and are created by
        /// the ReleatedUrlLocationIndex setter, not by this property.
        /// </summary>
        private Dictionary<int, List<System.Drawing.RectangleF>> m_ReleatedRectUrl = new Dictionary<int, List<RectangleF>>();
        public Dictionary<int, List<System.Drawing.RectangleF>> ReleatedRectUrl
        {
            get
            {
                if (m_ReleatedRectUrl == null)
                {
                    m_ReleatedRectUrl = new Dictionary<int, List<RectangleF>>();
                }
                return m_ReleatedRectUrl;
            }
            set
            {
                // Appends the given rectangles to the lists already stored under the same keys; a
                // null or empty argument changes nothing. Each key in the argument must already
                // exist here, because the dictionary indexer throws KeyNotFoundException for a
                // missing key, so ReleatedUrlLocationIndex has to be set first to create the
                // slots.
                if (value != null && value.Count > 0)
                {
                    // If the backing field was null it is recreated empty and the incoming
                    // rectangles are dropped for this call.
                    if (m_ReleatedRectUrl == null)
                    {
                        m_ReleatedRectUrl = new Dictionary<int, List<RectangleF>> ();
                        return;
                    }
                    foreach (int key in value.Keys)
                    {
                        for (int i = 0; i < value[key].Count; i++)
                        {
                            m_ReleatedRectUrl[key].Add(value[key][i]);
                        }
                    }
                }
            }
        }
        private List<string> m_ReleatedUrl = new List<string>();
        public List<string> ReleatedUrl
        {
            get
            {
                if (m_ReleatedUrl == null)
                {
                    m_ReleatedUrl = new List<string>();
                }
                return m_ReleatedUrl;
            }
            set
            {
                // Replaces the stored list's contents with a copy of the given items while keeping
                // the same list object; a null or empty argument leaves the old URLs in place.
                if (value != null && value.Count > 0)
                {
                    if (m_ReleatedUrl == null)
                    {
                        m_ReleatedUrl = new List<string>();
                        return;
                    }
                    m_ReleatedUrl.Clear();
                    for (int i = 0; i < value.Count; i++)
                    {
                        m_ReleatedUrl.Add(value[i]);
                    }
                }
            }
        }
        private Dictionary<int, int> m_ReleatedUrlLocationIndex = new Dictionary<int, int>();
        public Dictionary<int, int> ReleatedUrlLocationIndex
        {
            get
            {
                if (m_ReleatedUrlLocationIndex == null)
                {
                    m_ReleatedUrlLocationIndex = new Dictionary<int, int>();
                }
                return m_ReleatedUrlLocationIndex;
            }
            set
            {
                // Replaces the location map with the given pairs and rebuilds ReleatedRectUrl with
                // one empty list per pair. The rectangle keys count up from 0 in enumeration order
                // instead of reusing the given keys: input {5: 2, 9: 7} yields locations {5: 2, 9:
                // 7} and rectangle slots {0: [], 1: []}. Null or empty input changes neither map.
                if (value != null && value.Count > 0)
                {
                    if (m_ReleatedRectUrl == null)
                    {
                        m_ReleatedRectUrl = new Dictionary<int, List<RectangleF>>();
                    }
                    else
                    {
                        // Clearing here drops rectangles gathered for earlier links before the new
                        // slots are added.
                        m_ReleatedRectUrl.Clear();
                    }
                    // When the location field is null it is recreated empty and the method
                    // returns, leaving the rectangle map cleared and without slots.
                    if (m_ReleatedUrlLocationIndex == null)
                    {
                        m_ReleatedUrlLocationIndex = new Dictionary<int, int>();
                        return;
                    }
                    m_ReleatedUrlLocationIndex.Clear();
                    // MM numbers the rectangle slots, one per location entry, starting at 0.
                    int MM = 0;
                    foreach (int key in value.Keys)
                    {
                        m_ReleatedUrlLocationIndex.Add(key, value[key]);
                        m_ReleatedRectUrl.Add(MM, new List<RectangleF>());
                        MM++;
                    }
                }
            }
        }

        /// <summary>
        /// Read by GetImageSize: uploading, downloading, zipping or unzipping add 25 pixels to file
        /// and folder rows, while only uploading or downloading add 25 to video and picture-file
        /// rows.
        /// </summary>
        public TransferState FileTransferState
        {
            get { return m_FileTransferState; }
            set{m_FileTransferState =value;}
        }
        /// <summary>
        /// Per-line text positions; this class only stores them.
        /// </summary>
        public System.Drawing.RectangleF[] SubContentPos
        {
            get
            {
                return m_subContentPos;
            }
            set
            {
                m_subContentPos = value;
            }
        }

        public System.Drawing.Image ContentImage
        {
            get
            {
                return this.contentimg;
            }
            set
            {
                this.contentimg = value;
            }
        }

        /// <summary>
        /// Full path of the item's file. Depending on the kind, constructors put the picture name,
        /// voice path, card path argument or share thumbnail address here instead.
        /// </summary>
        public string FullFilePath
        {
            get
            {
                return m_FullFilePath;
            }
            set
            {
                this.m_FullFilePath = value;
            }
        }

        /// <summary>
        /// Reads m_FileName, which no constructor sets; the file constructor stores its name in
        /// m_filename, which Filename returns.
        /// </summary>
        public string FileName
        {
            get
            {
                return this.m_FileName;
            }
            set
            {
                this.m_FileName = value;
            }
        }

        public string UploadId
        {
            get
            {
                return uploadid;
            }
            set
            {
                uploadid = value;
            }
        }

        /// <summary>
        /// Whether the card image was found, as passed to the card constructor.
        /// </summary>
        public bool CardImageProcess
        {
            get
            {
                return this.m_CardImageProcess;
            }
            set
            {
                this.m_CardImageProcess = value;
            }
        }

        public System.Drawing.Image WeiDuYuanDian
        {
            get { return m_WeiDuYuanDian; }
            set { m_WeiDuYuanDian = value; }
        }

        /// <summary>
        /// Voice read flag; it starts true and the voice constructor copies its argument.
        /// </summary>
        public bool YuYinYiDu
        {
            get { return m_YuYinYiDu; }
            set { m_YuYinYiDu = value; }
        }

        /// <summary>
        /// Voice length used by GetImageSize to scale the row width; it defaults to 1.
        /// </summary>
        public int VoiceTimer
        {
            get { return m_VoiceTimer; }
            set { m_VoiceTimer = value; }
        }

        /// <summary>
        /// Holds the card member id for cards, but the general text constructor and the link-share
        /// constructor store a URL here too.
        /// </summary>
        public string CardMemid
        {
            get { return m_CardMemid; }
            set { m_CardMemid = value; }
        }
        /// <summary>
        /// 分享用户名片是否是云端（即B端）的用户
        /// </summary>
        public bool CardIsCloud
        {
            get { return m_CardIsCloud; }
            set { m_CardIsCloud = value; }
        }

        public string CardName
        {
            get { return m_CardName; }
            set { m_CardName = value; }
        }
        /// <summary>
        /// 手机
        /// </summary>
        public string Phone
        {
            get { return m_phone; }
            set { m_phone = value; }
        }

        /// <summary>
        /// Map coordinate passed to the map constructor.
        /// </summary>
        public System.Drawing.PointF Locationpos
        {
            get { return m_Locationpos; }
            set { m_Locationpos = value; }
        }

        /// <summary>
        /// Set by the file constructor, true only when its last argument is the string 1.
        /// </summary>
        public bool PcSend
        {
            get { return m_PcSend; }
            set { m_PcSend = value; }
        }


        public string OfficetTitle
        {
            get { return m_OfficetTitle; }
            set { m_OfficetTitle = value; }
        }

        /// <summary>
        /// Size of one marker token in GetFuHaoSubString2: a token takes 22 pixels plus a 4-pixel
        /// gap along a line, and a line that holds a token counts 22 pixels tall.
        /// </summary>
        System.Drawing.Size FuHaoSize = new Size(22, 22);

        /// <summary>
        /// Row kinds. Names given with an initializer are aliases that share a value, so
        /// comparisons treat them as the same kind: Send is 0, Receive 1, Time 2, ShowMore 3 and
        /// ShowLoading 4.
        /// </summary>
        public enum MessageType
        {
            Send,
            Receive,
            Time,
            ShowMore,
            ShowLoading,
            SendMessage = Send,
            send = Send,
            UserSend = Send,
            Outgoing = Send,
            MineMsg = Send,
            TextSend = Send,
            RightFrame = Send,
            ReceiveMessage = Receive,
            UserReceive = Receive,
            Incoming = Receive,
            YouMsg = Receive,
            TextFrom = Receive,
            left = Receive,
            /// <summary>
            /// Left takes the value of Send (0) and left the value of Receive (1); the two names
            /// differ only in case.
            /// </summary>
            Left = Send,
            LeftFrame = Receive,
            HeadLeftAndTextRight = Receive,
            TimeMessage = Time,
            time = Time,
            TimePanel = Time,
            TimeShow = Time,
            ShowMoreMessage = ShowMore,
            MoreMessage = ShowMore,
            /// <summary>
            /// Blank has no initializer, so it takes the previous member's value plus one:
            /// MoreMessage is 3, so Blank is 4, equal to ShowLoading, and the names after it run
            /// from 5 to 17. Checks for ShowLoading therefore also match Blank.
            /// </summary>
            Blank,
            Broad,
            EmptyMessage,
            End,
            JiTui,
            Message,
            OnlyCenterText,
            Other,
            ShowAd,
            System,
            SystemTip,
            Tip,
            ViewHistory,
            item,
            FriendSend = Receive,
            MySend = Send,
            LatestRecord = Time,
            /// <summary>
            /// system equals Time (2), while System, a separate name, is 13.
            /// </summary>
            system = Time
        }

        /// <summary>
        /// Content kinds; names with an initializer are aliases. The distinct values run from
        /// FuHaoAndText (0) to FilePic (17) in declaration order, and the sizing methods branch on
        /// them.
        /// </summary>
        public enum SendOrReceiveContentType
        {
            FuHaoAndText,//本地的情况下没有意义~，传过来的东西是（表情符号直接可以弄出来了的）
            TextContent,
            PictureContent,
            PictureMap,
            VoiceContent,
            Card,
            TextNotice,
            FuHaoNotice,
            ContentShare,//分享链接
            ExamineAndApprove,//审批
            ExamineAndHaveRead,//审阅
            AuditCommentOrConcerd,//审批公文和审阅公文
            /// <summary>
            /// Gif (12) is assigned by the picture constructor to multi-frame images unless the
            /// caller passed ExpressionPackage.
            /// </summary>
            Gif,
            //表情包（大表情，gif，表情符号  --这些内容的消息是一组图片发给你的）---表情包里面也有gif，画的更大，也比gif发送的大小大
            ExpressionPackage,//最后通过这个类型才可以确定表情包~
            File,
            Folder,
            Video,
            FilePic,
            Image = PictureContent,
            Img = PictureContent,
            Pic = PictureContent,
            picture = PictureContent,
            PictureMessage = PictureContent,
            SentPictureContent = PictureContent,
            Location = PictureMap,
            LocationMessage = PictureMap,
            Map = PictureMap,
            LocateImg = PictureMap,
            LocationAndImage = PictureMap,
            BusinessCard = Card,
            Businesscard = Card,
            BussinessCard = Card,
            CommendCardMessage = Card,
            FileMessage = File,
            FilePath = File,
            FolderMessage = Folder,
            WJJ = Folder,
            OSSFolder = Folder,
            VideoMessage = Video,
            PictureFile = FilePic,
            ImageFileMessage = FilePic,
            TextMessage = TextContent,
            FuhaoMessage = FuHaoAndText,
            TextEmoji = FuHaoAndText,
            Emoji = FuHaoAndText,
            Notice = TextNotice,
            NoticeWithEmoji = FuHaoNotice,
            Expression = ExpressionPackage,
            CustomEmojiMessage = ExpressionPackage,
            /// <summary>
            /// CloudOffice is pinned to FilePic + 1, which is 18. Without the initializer it would
            /// follow CustomEmojiMessage (13) and take 14, the value of File; the names after it
            /// continue from 19 to 27.
            /// </summary>
            CloudOffice = FilePic + 1,
            CloudOfficeType2,
            OfficeOrCarddataItem,
            OfficeOrCarddataItemConfirm,
            OfficeOrCarddataItemUnconfirm,
            Other,
            SendTp,
            Warming,
            WordGongAo,
            picAndWord,
            /// <summary>
            /// Track shares the value of File (14), so the file branch of GetImageSize covers it
            /// too.
            /// </summary>
            Track = File
        }

        /// <summary>
        /// 构造的对象里面图片无法修改大小，只能修改一个控件进行缩小，进达到目的。
        /// 音频播放 : 根据返回路径进行播放音频（音频的长短是可以变化的，由控件的大小决定）
        /// 当前文本是表情符号的内容
        /// 暂时没有加群聊的姓名但是里面是存了值的
        /// </summary>
        /// <param name="messageType1">消息类型</param>
        /// <param name="ContentType1">发送文本转第三方的内容类型</param>
        /// <param name="content">文本内容</param>
        /// <param name="url">名片url</param>
        /// <param name="HeadImage1">头像</param>
        /// <param name="memdid1">成员id</param>
        /// <param name="nickanme1">成员昵称</param>
        /// <param name="type">仅仅是原始文本消息还是表情消息还是群聊消息</param>message
        /// <param name="msgid1">消息id</param>
        public ChatListItem11(MessageType messageType1, SendOrReceiveContentType ContentType1, string content, string url,
            System.Drawing.Image HeadImage1, string memdid1, string nickanme1, int type, string msgid1,string flowApplicationFormId)
        {
            // Copies the arguments as given: the url goes to m_CardMemid, readable through
            // CardMemid, not to LinkUrl, and no size fields are computed, so ControlWidth and
            // ControlHeight stay 0 until a sizing method runs.
            this.messageType = messageType1;
            this.m_ContentType = ContentType1;
            this.m_messageContent = content;
            this.m_CardMemid = url;
            this.HeadImage = HeadImage1;
            this.memdid = memdid1;
            this.nickname = nickanme1;
            this.m_msgid = msgid1;
            this.FlowApplicationFormId = flowApplicationFormId;
        }

        public ChatListItem11(MessageType messageType1, string msgid1, SendOrReceiveContentType ContentType1
            , string filename, string saveoesendpath, Image ImageCover, string contentimgname1, Image Imagehead,string fileSize,string tempfile,string pcsend)
        {
            // File-style constructor. It stores the images without reading them, so either may be
            // null; the file name goes to m_filename (property Filename) and contentimgname1 goes
            // to m_CardName.
            this.messageType = messageType1;
            this.m_msgid = msgid1;
            this.m_ContentType = ContentType1;
            this.contentimg = ImageCover;
            this.m_filename = filename;
            this.m_FullFilePath = saveoesendpath;
            this.headImage = Imagehead;
            this.m_sizefile = fileSize;
            // Any value other than 1, null included, leaves PcSend false.
            if(pcsend=="1")
            {
                this.m_PcSend = true;
            }
            else
            {
                this.m_PcSend = false;
            }
            this.m_CardName = contentimgname1;
        }

        /// <summary>
        /// 系统消息:群成员被删除、群成员加入、扫描加入群聊
        /// 时间
        /// </summary>
        /// <param name="type"> {2:时间,3:显示更多消息内容,4:正在加载消息内容} </param>
        /// <param name="content">具体的数据内容</param>
        /// <param name="HeadImage1">取极光头像作为自己的头像</param>message
        /// <param name="memdid1">当前的成员id</param>
        /// <param name="nickanme1">当前成员昵称</param>
        /// <param name="msgid1">当前需要显示的文本对应的</param>
        /// <param name="success">-1</param>
        public ChatListItem11(MessageType messageType1, string DateTime1, System.Drawing.Image HeadImage1, string memdid1, string nickanme1, string msgid1, int success)
        {
            // Row for time, show-more or loading items. ShowMore and ShowLoading, and Blank
            // because it shares ShowLoading's value, get a fixed height of 12; other kinds keep 0
            // until GetTimeSubstring or another sizing method runs.
            this.messageType = messageType1;
            this.MessageContent = DateTime1;
            this.HeadImage = HeadImage1;
            if (messageType1 == MessageType.ShowLoading)
            {
                this.controlHeight = 12;
            }
            else if (messageType1 == MessageType.ShowMore)
            {
                this.controlHeight = 12;
            }
            this.m_ContentType = SendOrReceiveContentType.TextContent;
            this.memdid = memdid1;
            this.nickname = nickanme1;
            this.m_msgid = msgid1;
            this.m_sendstatue = success;
           
        }
        /// <summary>
        /// 系统消息:群成员被删除、群成员加入、扫描加入群聊
        /// 时间
        /// </summary>
        /// <param name="type"> {2:时间,3:显示更多消息内容,4:正在加载消息内容} </param>
        /// <param name="content">具体的数据内容</param>
        /// <param name="HeadImage1">取极光头像作为自己的头像</param>message
        /// <param name="memdid1">当前的成员id</param>
        /// <param name="nickanme1">当前成员昵称</param>
        /// <param name="msgid1">当前需要显示的文本对应的</param>
        public ChatListItem11(MessageType messageType1, string DateTime1, System.Drawing.Image HeadImage1, string memdid1, string nickanme1, string msgid1)
        {
            // Same as the constructor above except that the content kind is FuHaoAndText, the
            // status is fixed at 1 and m_ListEmoji starts as an empty list, so ListEmoji1 returns
            // a list instead of null.
            this.messageType = messageType1;
            this.MessageContent = DateTime1;
            this.HeadImage = HeadImage1;
            if (messageType1 == MessageType.ShowLoading)
            {
                this.controlHeight = 12;
            }
            else if (messageType1 == MessageType.ShowMore)
            {
                this.controlHeight = 12;
            }
            this.m_ContentType = SendOrReceiveContentType.FuHaoAndText;
            this.memdid = memdid1;
            this.nickname = nickanme1;
            this.m_msgid = msgid1;
            this.m_sendstatue = 1;
            m_ListEmoji = new List<AnimateImage>();
        }

        /// <summary>
        /// 文本
        /// </summary>
        /// <param name="type">类型：文本，系统提示</param>
        /// <param name="noticeconent">文本内容</param>
        /// <param name="headimage">头像</param>
        /// <param name="memdid1">成员ID</param>
        /// <param name="type1">消息类型，文本</param>
        /// <param name="nickname1">昵称</param>
        /// <param name="msgid1">发送消息的ID</param>
        public ChatListItem11(MessageType messageType1, string noticeconent, System.Drawing.Image HeadImage1, string memdid1, SendOrReceiveContentType type1, string nickname1, string msgid1, int success)
        {
            // Text or notice row; the content kind comes from the caller, so the same constructor
            // serves plain text and marker-token text.
            this.messageType = messageType1;
            this.MessageContent = noticeconent;
            this.HeadImage = HeadImage1;
            this.m_ContentType = type1;
            this.memdid = memdid1;
            this.nickname = nickname1;
            this.m_msgid = msgid1;
            this.m_sendstatue = success;
        }

        /// <summary>
        /// 图片
        /// </summary>
        /// <param name="headimage">头像</param>
        /// <param name="img1">原始图片</param>
        /// <param name="contentimgname1">图片名</param>
        /// <param name="memid1">成员id</param>
        /// <param name="msgid1">发送消息的id</param>
        /// <param name="type1">消息类型 默认为图片</param>
        /// <param name="nickname1">群聊昵称</param>
        /// <param name="msgid2">消息id</param>
        /// <param name="success">消息状态</param>
        public ChatListItem11(MessageType messageType1, System.Drawing.Image HeadImage1, System.Drawing.Image img1, string contentimgname1, string memdid1, SendOrReceiveContentType type1, string nickname1, string msgid1, int success)
        {
            // Picture constructor. img1 must not be null, because its Width and Height are read to
            // scale ImageSize.
            this.messageType = messageType1;
            this.m_ContentType = type1;
            this.animateimage = new AnimateImage(img1);
            // A wrapper with more than one frame is treated as animated.
            if (animateimage.FrameCount > 1)
            {
                    // ExpressionPackage is kept as passed; any other kind becomes Gif, which
                    // GetImageSize sizes like a picture.
                    if(m_ContentType != SendOrReceiveContentType.ExpressionPackage)
                    {
                        m_ContentType = SendOrReceiveContentType.Gif;
                    }
                // The handler invalidates through OwnerChatListBox, which is still null at this
                // point; it must be assigned before the first frame change.
                animateimage.OnFrameChanged += image_OnFrameChanged;
                animateimage.Play();
            }
            this.HeadImage = HeadImage1;
            this.contentimg = img1;
            this.FullFilePath = contentimgname1;
            int w = img1.Width;
            int h = img1.Height;
            this.memdid = memdid1;
            // The longer side picks a bucket: under 50 keeps its length, 50 to 99 becomes 100, 100
            // to 149 becomes 150, and 150 or more becomes 200. Images with a long side from 50 to
            // 199 are therefore enlarged to the next step.
            int length = w;
            int MaxImageSize = 0;
            if (h > w)
            {
                length = h;
                MaxImageSize = 1;
            }
            int lengthx = 50;
            if (length < 50)
            {
                lengthx = length;
            }
            if (length >= 50 && length < 100)
            {
                lengthx = 100;
            }
            if (length >= 100 && length < 150)
            {
                lengthx = 150;
            }
            if (length >= 150 && length < 200)
            {
                lengthx = 200;
            }
            if (length >= 200)
            {
                lengthx = 200;
            }
            // The long side takes the bucket and the short side keeps the aspect ratio; a square
            // image uses this width branch. A 300 x 120 image becomes 200 x 80 (120 * 200 / 300);
            // a 40 x 60 image has its height as long side, bucket 100, and becomes 67 x 100 (40 *
            // 100 / 60 = 66.7, rounded by Convert.ToInt32).
            if (MaxImageSize == 0)
            {
                this.ImageSize = new Size(lengthx, Convert.ToInt32(h * lengthx * 1.0 / (w)));
            }
            else
            {
                this.ImageSize = new Size(Convert.ToInt32(w * lengthx * 1.0 / (h)), lengthx);
            }
            this.nickname = nickname1;
            this.m_msgid = msgid1;
            this.m_sendstatue = success;

        }
        /// <summary>
        /// Repaints only this item's content area. textRect is in scrolled content coordinates, so
        /// the scroll value is subtracted: with textRect.Y at 500 and the scroll bar at 320 the
        /// invalidated rectangle starts at y 180. Animated images added through ListEmoji use this
        /// handler as well.
        /// </summary>
        public void image_OnFrameChanged(object sender, EventArgs e) 
        {
            this.ownerChatListBox.Invalidate(new Rectangle(textRect.X, textRect.Y-ownerChatListBox.chatVScroll.Value,textRect.Width, textRect.Height));  
        }

        /// <summary>
        /// 地图图片 不需要昵称进行显示
        /// </summary>
        /// <param name="HeadImage1"></param>
        /// <param name="img1"></param>
        /// <param name="memdid1"></param>
        /// <param name="type1"></param>
        /// <param name="Pos"></param>
        public ChatListItem11(MessageType messageType1, System.Drawing.Image HeadImage1, System.Drawing.Image img1, string memdid1, SendOrReceiveContentType type1, System.Drawing.PointF Pos, string locationname, string nickname1, string msgid1)
        {
            // Map constructor; it takes no success argument, so the status stays at its default of
            // 1.
            this.messageType = messageType1;
            this.HeadImage = HeadImage1;
            this.m_ContentType = type1;
            this.contentimg = img1;
            int w = img1.Width;
            int h = img1.Height;
            this.memdid = memdid1;
            int length = w;
            int MaxImageSize = 0;
            if (h > w)
            {
                length = h;
                MaxImageSize = 1;
            }
            // Same buckets as the picture constructor except that a long side under 50 is raised
            // to 50: a 30 x 20 map image becomes 50 x 33 (20 * 50 / 30 = 33.3).
            int lengthx = 50;
            if (length < 50)
            {
                lengthx = 50;
            }
            if (length >= 50 && length < 100)
            {
                lengthx = 100;
            }
            if (length >= 100 && length < 150)
            {
                lengthx = 150;
            }
            if (length >= 150 && length < 200)
            {
                lengthx = 200;
            }
            if (length >= 200)
            {
                lengthx = 200;
            }
            if (MaxImageSize == 0)
            {
                this.ImageSize = new Size(lengthx, Convert.ToInt32(h * lengthx * 1.0 / (w)));
            }
            else
            {
                this.ImageSize = new Size(Convert.ToInt32(w * lengthx * 1.0 / (h)), lengthx);
            }
            this.nickname = nickname1;
            // The coordinate goes to Locationpos and the place name becomes MessageContent.
            this.m_Locationpos = Pos;
            this.MessageContent = locationname;
            this.m_msgid = msgid1;
        }

        /// <summary>
        /// 名片类型
        /// </summary>
        /// <param name="headimage">普通图片</param>
        /// <param name="img1Card">名片图片</param>
        /// <param name="memdid1">用户成员id</param>
        /// <param name="cardmemid">名片成员id</param>
        /// <param name="cardname">名字</param>
        /// <param name="phonenum">电话号码</param>
        /// <param name="nickname1">昵称</param>
        /// <param name="voicepath1">语音的路径</param>
        /// <param name="type1">消息类型</param>
        /// <param name="msgid1">消息id</param>
        /// <param name="success">消息状态</param>
        /// <param name="contentimgexit">判断决定下载的名片是否存在</param>
        /// <param name="iscloud">传云端用户要用的加好友或者群主添加</param>
        public ChatListItem11(MessageType messageType1, System.Drawing.Image HeadImage1, System.Drawing.Image img1Card, string memdid1, string cardmemid,
            string cardname, string phonenum, string nickname1, string voicepath1, SendOrReceiveContentType type1, string msgid1, int success, bool contentimgexit,bool iscloud)
        {
            // Card constructor. The content kind is forced to Card whatever type1 says, and the
            // card image is shown at a fixed 52 x 52.
            this.messageType = messageType1;
            this.HeadImage = HeadImage1;
            this.m_ContentType = SendOrReceiveContentType.Card;
            this.contentimg = img1Card;
            this.memdid = memdid1;
            this.ImageSize = new Size(52, 52);
            this.m_CardMemid = cardmemid;
            this.m_CardName = cardname;
            this.m_phone = phonenum;
            this.nickname = nickname1;
            // The path argument is stored in FullFilePath.
            this.m_FullFilePath = voicepath1;
            this.m_msgid = msgid1;
            this.m_sendstatue = success;
            // contentimgexit becomes CardImageProcess and iscloud becomes CardIsCloud.
            this.m_CardImageProcess = contentimgexit;
            this.m_CardIsCloud = iscloud;
        }

        /// <summary>
        /// 分享链接
        /// </summary>
        /// <param name="headimage">头像</param>
        /// <param name="img1content">缩略图</param>
        /// <param name="memdid1">成员id</param>
        /// <param name="title">链接名字</param>
        /// <param name="content">内容</param>
        /// <param name="url">链接路径</param>
        /// <param name="imageUrl">缩略图路径</param>
        /// <param name="nickname1">昵称</param>
        /// <param name="msgid1">消息id</param>
        public ChatListItem11(MessageType messageType1, System.Drawing.Image HeadImage1, System.Drawing.Image img1content, string memdid1, string title, string content, string url,
             string imageUrl, string nickname1, string msgid1)
        {
            // Link-share constructor. The title goes to m_CardName for GetTitle to wrap, the body
            // to MessageContent, the link to m_CardMemid and the thumbnail address to
            // FullFilePath; the thumbnail is shown at a fixed 52 x 52.
            this.messageType = messageType1;
            this.HeadImage = HeadImage1;
            this.m_ContentType = SendOrReceiveContentType.ContentShare;
            this.contentimg = img1content;
            this.memdid = memdid1;
            this.ImageSize = new Size(52, 52);
            this.m_CardMemid = url; //链接url路径
            this.m_CardName = title;
            this.MessageContent = content;
            this.m_FullFilePath = imageUrl;
            this.nickname = nickname1;
            this.m_msgid = msgid1;
        }
        /// <summary>
        /// 语音消息
        /// </summary>
        /// <param name="headimage">头像</param>
        /// <param name="img1">图片</param>
        /// <param name="VoiceTimer1">时长</param>
        /// <param name="WeiDuYuanDian1">未读原点</param>
        /// <param name="read">未读原点状态</param>
        /// <param name="voicepath1">语音路径</param>
        /// <param name="memdid1">成员id</param>
        /// <param name="nickname1">昵称</param>
        /// <param name="msgid1">消息id</param>
        /// <param name="success">消息状态</param>
        public ChatListItem11(MessageType messageType1, System.Drawing.Image HeadImage1, System.Drawing.Image img1, int VoiceTimer1, System.Drawing.Image WeiDuYuanDian1, bool hasRaed,
            string voicepath1, string memdid1, string nickname1, string msgid1, int success)
        {
            // Voice constructor. ImageSize copies the bubble image's own size, so img1 must not be
            // null; the on-screen width comes later from VoiceTimer in GetImageSize.
            this.messageType = messageType1;
            this.HeadImage = HeadImage1;
            this.m_ContentType = SendOrReceiveContentType.VoiceContent;
            this.contentimg = img1;
            this.ImageSize = new Size(img1.Width, img1.Height);
            this.VoiceTimer = VoiceTimer1;
            this.WeiDuYuanDian = WeiDuYuanDian1;
            this.m_YuYinYiDu = hasRaed;
            this.m_FullFilePath = voicepath1;
            this.memdid = memdid1;
            this.nickname = nickname1;
            this.m_msgid = msgid1;
            this.m_sendstatue = success;

        }

        /// <summary>
        /// 取得自动换行的字符数组以及控件宽度和控件高度的值
        /// 默认最大高度为40px；一行显示
        /// 默认最大宽度控件可以显示的最大可以换行的宽度
        /// </summary>
        /// <param name="g"></param>
        /// <param name="_maxcontrolwidth">控件可以包含的最大宽度</param>
        /// <param name="type">消息的发送方式 发送 接收</param>
        public void GetSubString1(System.Drawing.Graphics g, int _maxcontrolwidth,MessageType type,int nicknameheight,int LinkHeight1,System.Drawing.Font font)
        {
            // Wraps a message that has no line breaks. It measures the whole text; if it fits in
            // the available width (maximum minus 51 minus 24) it builds one row, otherwise it
            // splits the text into rows no wider than TextWidth. Heights are line height times
            // rows plus 16, plus nicknameheight for received rows and for sent rows with a
            // nickname, plus LinkHeight1 when LinkUrl is set.
            Rows = 0;
            string[] strContent = null;
            try
            {
                System.Drawing.SizeF sizef;
                sizef = new System.Drawing.SizeF(0, 0);
                // Empty text is measured as a single wide glyph so the row keeps one line of
                // height; with a link the caption is measured instead and widened by 20 pixels.
                if (string.IsNullOrEmpty(MessageContent))
                {
                    if (string.IsNullOrEmpty(LinkUrl))
                    {
                        sizef = g.MeasureString("我", font);
                    }
                    else
                    {
                        sizef = g.MeasureString("查看详情", font);
                        sizef.Width = sizef.Width + 20;
                    }
                }
                else
                {
                    sizef = g.MeasureString(MessageContent, font);
                    // With a link the bubble is at least as wide as the caption plus 20, so text
                    // shorter than the caption does not narrow the link line.
                    if (!string.IsNullOrEmpty(LinkUrl))
                    {
                        sizef = g.MeasureString(MessageContent, font);
                        System.Drawing.SizeF linkSize = g.MeasureString("查看详情", font);
                        if (sizef.Width < linkSize.Width)
                        {
                            sizef = linkSize;
                            sizef.Width = sizef.Width + 20;
                        }
                    }
                }
                // OneLineHeight comes from the text measured here, before any wrapping.
                OneLineHeight = Convert.ToInt32(sizef.Height);
                // Side allowance: 38 + 13 = 51 pixels.
                int sendorreceivewidth = _imagewidth + BorderMargin;
                // One-line case. With a 400-pixel maximum, text narrower than 400 - 51 - 24 = 325
                // pixels stays on one row.
                if (sizef.Width < _maxcontrolwidth - sendorreceivewidth - 2 * ContentMargin)
                {
                    //一行
                    int control = Convert.ToInt32(sizef.Height + 2 * topcontentmargin);

                    // Without a link the height starts as text height plus 16 (control). Below the
                    // 38-pixel avatar height the row is raised to 38, or to control plus
                    // nicknameheight when that is larger and a nickname is shown. Example: text 19
                    // high gives control 35; a sent row without nickname becomes 38, a received
                    // row with nickname height 20 becomes 55.
                    if (string.IsNullOrEmpty(LinkUrl))
                    {
                        if (control < _imagewidth)
                        {
                            if (type == MessageType.Send)
                            {
                                if (String.IsNullOrEmpty(this.nickname))
                                {
                                    this.controlHeight = _imagewidth;
                                }
                                else
                                {
                                    if ((control + nicknameheight) <= _imagewidth)
                                    {
                                        this.controlHeight = _imagewidth;
                                    }
                                    else
                                    {
                                        this.controlHeight = control + nicknameheight;
                                    }
                                }

                            }
                            else if (type == MessageType.Receive)
                            {
                                // Received rows reserve the nickname height whether or not a
                                // nickname is set. A type other than Send or Receive leaves
                                // controlHeight unchanged in this branch.
                                if ((control + nicknameheight) <= _imagewidth)
                                {
                                    this.controlHeight = _imagewidth;
                                }
                                else
                                {
                                    this.controlHeight = control + nicknameheight;
                                }

                            }
                        }
                        else
                        {
                            if (type == MessageType.Send)
                            {
                                if (String.IsNullOrEmpty(this.nickname))
                                {
                                    this.controlHeight = control;
                                }
                                else
                                {
                                    this.controlHeight = control + nicknameheight;
                                }
                            }
                            else
                            {
                                this.controlHeight = control + nicknameheight;
                            }
                        }

                        // Bubble width is the text width plus 51 plus 24: text 100 pixels wide
                        // gives 175, and TextWidth gets back the 100.
                        this.controlwidth = Convert.ToInt32(sizef.Width + sendorreceivewidth + 2 * ContentMargin);
                        Rows = 1;
                        strContent = new string[1];
                        strContent[0] = this.MessageContent;
                        this.TextWidth = this.controlwidth - sendorreceivewidth - 2 * ContentMargin;
                    }
                    else
                    {

                        // With a link the rows are the text line plus the caption line (2), or
                        // only the caption when the text is empty (1); the caption is written into
                        // the last slot at the end of the method.
                        if (string.IsNullOrEmpty(MessageContent))
                        {
                            Rows = 1;
                        }
                        else
                        {
                            Rows = 2;
                        }
                        if (type == MessageType.Send)
                        {
                            if (String.IsNullOrEmpty(this.nickname))
                            {
                                // Example: line height 19, two rows, no nickname and LinkHeight1
                                // of 10 gives 19 * 2 + 16 + 10 = 64.
                                this.controlHeight = Convert.ToInt32(sizef.Height * Rows + topcontentmargin * 2) + LinkHeight1;
                            }
                            else
                            {
                                this.controlHeight = Convert.ToInt32(sizef.Height * Rows + topcontentmargin * 2) + nicknameheight + LinkHeight1;
                            }


                        }
                        else
                        {
                            this.controlHeight = Convert.ToInt32(sizef.Height * Rows + topcontentmargin * 2) + nicknameheight + LinkHeight1;
                        }

                        this.controlwidth = Convert.ToInt32(sizef.Width + sendorreceivewidth + 2 * ContentMargin);
                        strContent = new string[Rows];
                        if (!string.IsNullOrEmpty(MessageContent))
                        {
                            strContent[0] = this.MessageContent;
                        }

                        this.TextWidth = this.controlwidth - sendorreceivewidth - 2 * ContentMargin;

                    }

                }
                else
                {
                    //一行显示不完全需要处理控件的宽度和长度还有自动换行显示
                    //控件默认为控件最大可控制宽度
                    this.controlwidth = _maxcontrolwidth;
                    // Wrapping case: the bubble takes the full maximum width, and one wide CJK
                    // glyph is measured to guess how many characters start each row.
                    sizef = g.MeasureString("好", font);

                    this.TextWidth = this.controlwidth - sendorreceivewidth - 2 * ContentMargin;

                    // Start length is maximum divided by glyph width minus 10, at least 1. With
                    // 400 pixels and a 14-pixel glyph: 400 / 14 = 28.6, rounded to 29, minus 10
                    // gives 19.
                    int onelinestrmaxlenth = Convert.ToInt32(_maxcontrolwidth / sizef.Width) - 10;
                    //先对字符串进行分解
                    if (onelinestrmaxlenth <= 0)
                    {
                        onelinestrmaxlenth = 1;
                    }
                    // Row capacity is text length divided by start length plus 2; a 100-character
                    // message with a start length of 19 gets 100 / 19 + 2 = 7 slots.
                    strContent = new string[Convert.ToInt32(this.MessageContent.Length / onelinestrmaxlenth) + 2];
                    int a_locationIndex = 0;

                    string strTemp = string.Empty;
                    Rows = 0;
                    string messagecontent = this.MessageContent;
                    // Each pass cuts one row off the front of the remaining text until nothing is
                    // left.
                    while (messagecontent.Length > 0)
                    {
                        //可以取字符
                        int strlength = messagecontent.Length > onelinestrmaxlenth ? onelinestrmaxlenth : messagecontent.Length;
                        bool lastpart = false;
                        //注意单个字符不够一行
                        for (; ; )
                        {
                            // Grows the prefix one character at a time from the start length until
                            // its measured width reaches TextWidth or it covers the whole
                            // remainder; the prefix is never shortened inside this loop.
                            strTemp = messagecontent.Substring(0, strlength);
                            sizef = g.MeasureString(strTemp, font);
                            // The remainder fits: it becomes the last row, and the outer loop ends
                            // because messagecontent is now empty.
                            if (strlength == messagecontent.Length)
                            {
                                try
                                {
                                    if (Rows >= strContent.Length)
                                    {
                                        this.m_SubContent = strContent;
                                    }
                                    strContent[Rows] = strTemp;
                                    Rows++;
                                    messagecontent = messagecontent.Remove(0, strlength);
                                }
                                catch
                                {
                                }
                                lastpart = true;
                                break;

                            }
                            else if (sizef.Width < this.TextWidth)
                            {
                                strlength++;
                            }
                            else if (sizef.Width >= this.TextWidth)
                            {

                                break;
                            }
                        }
                        if (lastpart)
                        {
                            continue;
                        }
                        // An exact fit keeps the whole prefix.
                        if (sizef.Width == this.TextWidth)
                        {
                            strContent[Rows] = strTemp;
                            Rows++;
                            messagecontent = messagecontent.Remove(0, strlength);
                        }
                        else if (sizef.Width - this.TextWidth > 2.5)
                        {
                            // Overshoot of more than 2.5 pixels: the last character goes back to
                            // the remaining text and the row keeps the rest. Example: TextWidth
                            // 325 and a prefix measuring 330 gives a row one character shorter.
                            messagecontent = messagecontent.Remove(0, strlength - 1);
                            if (Rows >= strContent.Length)
                            {
                                this.m_SubContent = strContent;
                            }

                            strContent[Rows] = strTemp.Substring(0, strTemp.Length - 1);

                            Rows++;
                            a_locationIndex = Convert.ToInt32(a_locationIndex + strlength - 1);
                        }
                        else
                        {

                            // Overshoot of up to 2.5 pixels is accepted: a prefix measuring 326.5
                            // against 325 stays whole.
                            messagecontent = messagecontent.Remove(0, strlength);
                            if (Rows >= strContent.Length)
                            {
                                this.m_SubContent = strContent;
                            }

                            strContent[Rows] = strTemp.Substring(0, strTemp.Length);
                            Rows++;
                            a_locationIndex = Convert.ToInt32(a_locationIndex + strlength);
                        }


                    }



                    // Heights for wrapped text use the height of the last measured prefix as the
                    // line height.
                    if (string.IsNullOrEmpty(LinkUrl))
                    {
                        if (type == MessageType.Send)
                        {
                            if (String.IsNullOrEmpty(this.nickname))
                            {
                                this.controlHeight = Convert.ToInt32(sizef.Height * Rows + topcontentmargin * 2);
                            }
                            else
                            {
                                this.controlHeight = Convert.ToInt32(sizef.Height * Rows + topcontentmargin * 2) +nicknameheight;
                            }
                        }
                        else
                        {
                            this.controlHeight = Convert.ToInt32(sizef.Height * Rows + topcontentmargin * 2) +nicknameheight;
                        }
                    }
                    else
                    {
                        if (type == MessageType.Send)
                        {
                            if (String.IsNullOrEmpty(this.nickname))
                            {
                                this.controlHeight = Convert.ToInt32(sizef.Height * Rows + topcontentmargin * 2) + LinkHeight1;
                            }
                            else
                            {
                                this.controlHeight = Convert.ToInt32(sizef.Height * Rows + topcontentmargin * 2) + nicknameheight + LinkHeight1;
                            }


                        }
                        else
                        {
                            this.controlHeight = Convert.ToInt32(sizef.Height * Rows + topcontentmargin * 2) + nicknameheight + LinkHeight1;
                        }
                        // One more row for the link caption; strContent has no slot for it, and
                        // the copy below adds it.
                        Rows = Rows + 1;
                    }

                }
            }
            catch
            {
            }
            // Trims the working array to Rows entries. With a link only Rows - 1 text rows are
            // copied and the last entry is the caption, so m_SubContent has exactly Rows elements.
            // Exceptions inside the try block above are swallowed and this copy still runs with
            // the rows gathered so far.
            if (!string.IsNullOrEmpty(LinkUrl))
            {
                string[] Rarry = new string[Rows];
                Array.Copy(strContent, 0, Rarry, 0, Rows - 1);
                Rarry[Rows - 1] = "查看详情";
                this.m_SubContent = Rarry;
            }
            else
            {
                string[] Rarry = new string[Rows];
                Array.Copy(strContent, 0, Rarry, 0, Rows);
                this.m_SubContent = Rarry;
            }
        }

        public void GetSubString2(System.Drawing.Graphics g, int _maxcontrolwidth, MessageType type, int nicknameheight,int LinkHeight1, System.Drawing.Font font)
        {
            // Wraps text that contains line breaks, paragraph by paragraph, and collects the rows
            // in MessageList. Empty paragraphs become empty rows, so hi, blank line, world yields
            // three rows: hi, an empty row and world.
            string[] strValue = this.MessageContent.Split('\n');
            string line = "";
            List<string> MessageList = new List<string>();
            int MaxWidth = 0;
            int sendorreceivewidth = _imagewidth + BorderMargin;
            if (strValue == null) { return; }
            SizeF sizef;
            for (int i = 0; i < strValue.Length; i++)
            {
                line = strValue[i];
                sizef = new SizeF(0, 0);
                if (string.IsNullOrEmpty(line))
                {
                    // An empty paragraph still takes one row of height.
                    MessageList.Add("");
                }
                else
                {
                    sizef = g.MeasureString(line, font);
                    // A paragraph that fits stays whole, and the bubble widens to the widest
                    // fitting paragraph: paragraphs 100 and 150 pixels wide give 150 + 51 + 24 =
                    // 225.
                    if (sizef.Width < _maxcontrolwidth - sendorreceivewidth - 2 * ContentMargin)
                    {
                        int control = Convert.ToInt32(sizef.Height + 2 * topcontentmargin);
                        int a = Convert.ToInt32(sizef.Width + sendorreceivewidth + 2 * ContentMargin);
                        if (a > MaxWidth)
                        {
                            MaxWidth = a;
                        }
                        
                            this.controlwidth = MaxWidth;
                        // TextWidth follows the bubble only without a link; with a link it keeps
                        // its previous value.
                        if (string.IsNullOrEmpty(LinkUrl))
                        {
                            this.TextWidth = this.controlwidth - sendorreceivewidth - 2 * ContentMargin;
                        }
                        MessageList.Add(line);
                    }
                    else
                    {

                         // A paragraph that does not fit makes the bubble the full maximum width;
                         // wrapping then follows GetSubString1 except that any overshoot drops the
                         // last character, with no 2.5-pixel tolerance.
                         if (_maxcontrolwidth > MaxWidth)
                        {
                            MaxWidth = _maxcontrolwidth;
                        }
                        
                        this.controlwidth = MaxWidth;
                        // MaxWidth only grows, so once a paragraph wraps the width stays at the
                        // maximum for the rest of the message.
                        this.TextWidth = this.controlwidth - sendorreceivewidth - 2 * ContentMargin;
                        sizef = g.MeasureString("好", font);
                        int onelinestrmaxlenth = Convert.ToInt32(_maxcontrolwidth / sizef.Width) - 10;
                        //先对字符串进行分解
                        if (onelinestrmaxlenth <= 0)
                        {
                            onelinestrmaxlenth = 1;
                        }
                        // Capacity is based on the length of the whole message, not of this
                        // paragraph.
                        string[] strContent = new string[Convert.ToInt32(this.MessageContent.Length / onelinestrmaxlenth) + 2];
                        int a_locationIndex = 0;

                        string strTemp = string.Empty;
                        // Rows serves as the row index within this paragraph and is reset for each
                        // one; its final value comes from MessageList after the loop.
                        Rows = 0;
                        string messagecontent = line;
                        while (messagecontent.Length > 0)
                        {
                            //可以取字符
                            int strlength = messagecontent.Length > onelinestrmaxlenth ? onelinestrmaxlenth : messagecontent.Length;
                            bool lastpart = false;
                            //注意单个字符不够一行
                            for (; ; )
                            {
                                strTemp = messagecontent.Substring(0, strlength);
                                sizef = g.MeasureString(strTemp, font);
                                if (strlength == messagecontent.Length)
                                {
                                    strContent[Rows] = strTemp;
                                    Rows++;
                                    messagecontent = messagecontent.Remove(0, strlength);
                                    lastpart = true;
                                    break;
                                }
                                else if (sizef.Width < this.TextWidth)
                                {
                                    strlength++;
                                }
                                else if (sizef.Width >= this.TextWidth)
                                {
                                    break;
                                }
                            }
                            if (lastpart)
                            {
                                continue;
                            }
                            if (sizef.Width == this.TextWidth)
                            {
                                strContent[Rows] = strTemp;
                                Rows++;
                                messagecontent = messagecontent.Remove(0, strlength);
                            }
                            else
                            {

                                messagecontent = messagecontent.Remove(0, strlength - 1);
                                if (Rows >= strContent.Length)
                                {
                                    this.m_SubContent = strContent;
                                }
                                strContent[Rows] = strTemp.Substring(0, strTemp.Length - 1);
                                Rows++;
                                a_locationIndex = Convert.ToInt32(a_locationIndex + strlength - 1);
                            }
                        }
                        // Only non-empty rows from the working array are copied, so unused slots
                        // do not turn into blank lines.
                        for (int j = 0; j < strContent.Length; j++)
                        {
                            if (!string.IsNullOrEmpty(strContent[j]))
                            {
                                MessageList.Add(strContent[j]);
                            }
                        }
                    }
                }
            }
            // The final row count is the number of collected lines, blank paragraphs included.
            Rows = MessageList.Count;

            this.controlwidth = MaxWidth;
            // Line height is measured on a Latin letter plus the caption text, so one height
            // applies to every row in this method whatever its content.
            sizef =g.MeasureString("A查看详情", font);
             // Height: rows times line height plus 16, plus nicknameheight for received rows or
             // named senders, plus LinkHeight1 with a link, which also adds a caption row to Rows.
             OneLineHeight = Convert.ToInt32(sizef.Height); if (string.IsNullOrEmpty(LinkUrl))
            {
                if (type == MessageType.Send)
                {
                    if (String.IsNullOrEmpty(this.nickname))
                    {
                        this.controlHeight = Convert.ToInt32(sizef.Height * Rows + topcontentmargin * 2);
                    }
                    else
                    {
                        this.controlHeight = Convert.ToInt32(sizef.Height * Rows + topcontentmargin * 2) + nicknameheight;
                    }
                }
                else
                {
                    this.controlHeight = Convert.ToInt32(sizef.Height * Rows + topcontentmargin * 2) + nicknameheight;
                }
            }
            else
            {
                if (type == MessageType.Send)
                {
                    if (String.IsNullOrEmpty(this.nickname))
                    {
                        this.controlHeight = Convert.ToInt32(sizef.Height * Rows + topcontentmargin * 2) + LinkHeight1;
                    }
                    else
                    {
                        this.controlHeight = Convert.ToInt32(sizef.Height * Rows + topcontentmargin * 2) + nicknameheight + LinkHeight1;
                    }
                }
                else
                {
                    this.controlHeight = Convert.ToInt32(sizef.Height * Rows + topcontentmargin * 2) + nicknameheight + LinkHeight1;
                }
                Rows = Rows + 1;
            }
            
            // As in GetSubString1, m_SubContent ends with the caption row when LinkUrl is set and
            // has exactly Rows entries.
            string[] strcon = MessageList.ToArray();
            if (!string.IsNullOrEmpty(LinkUrl))
            {
                string[] Rarry = new string[Rows];
                Array.Copy(strcon, 0, Rarry, 0, Rows - 1);
                Rarry[Rows - 1] = "查看详情";
                this.m_SubContent = Rarry;
            }
            else
            {
                string[] Rarry = new string[Rows];
                Array.Copy(strcon, 0, Rarry, 0, Rows);
                this.m_SubContent = Rarry;
            }
        }
        
        /// <summary>
        /// Chooses the wrapping routine: real line breaks go to GetSubString2; a literal backslash
        /// followed by n is first turned into a real line break, changing MessageContent for later
        /// calls; other non-empty text goes to GetSubString1.
        /// </summary>
        public void GetSubString(System.Drawing.Graphics g, int _maxcontrolwidth, MessageType type,int nicknameheight, int LinkHeight1, System.Drawing.Font font)
        {
            if (!string.IsNullOrEmpty(MessageContent))
            {
                if (MessageContent.Contains("\n"))
                {
                    GetSubString2(g, _maxcontrolwidth, type,nicknameheight, LinkHeight1, font);
                    return;
                }
                else if (MessageContent.Contains("\\n"))
                {
                    MessageContent = MessageContent.Replace("\\n", "\n");
                    GetSubString2(g, _maxcontrolwidth, type,nicknameheight, LinkHeight1, font);
                    return;
                }
                else
                {
                    GetSubString1(g, _maxcontrolwidth, type,nicknameheight, LinkHeight1, font);
                    return;
                }
            }
            else
            {
                // Empty text: a minimal one-row bubble 20 + 51 + 24 = 95 pixels wide with
                // TextWidth 20; the height is one line plus 16, plus nicknameheight as in the
                // other methods. m_SubContent is left as it was.
                int sendorreceivewidth = _imagewidth + BorderMargin;
                SizeF sizef = g.MeasureString("查看", font);
                int control = Convert.ToInt32(sizef.Height + 2 * topcontentmargin);

                if (type == MessageType.Send)
                {
                    if (String.IsNullOrEmpty(this.nickname))
                    {
                        this.controlHeight = control;
                    }
                    else
                    {
                        this.controlHeight = control + nicknameheight;
                    }
                }
                else
                {
                    this.controlHeight = control + nicknameheight;
                }
                this.controlwidth = Convert.ToInt32(20 + sendorreceivewidth + 2 * ContentMargin);
                Rows = 1;
                this.TextWidth = this.controlwidth - sendorreceivewidth - 2 * ContentMargin;
            }
        }

        /// <summary>
        /// Wraps text in which marker tokens (a fixed bracketed prefix up to the next closing
        /// bracket) are drawn as 22-pixel images. Lines with a token are split by a character walk
        /// that adds up measured text and token widths; lines without one use the same prefix
        /// wrapping as GetSubString2. The height counts 22 pixels for a row holding a token and the
        /// text line height for other rows.
        /// </summary>
        private void GetFuHaoSubString2(System.Drawing.Graphics g, int _maxcontrolwidth, MessageType type, int nicknameheight, int LinkHeight1, System.Drawing.Font font)
        {
            #region 内容中带有图片的实现
            string[] strValue = this.MessageContent.Split('\n');
            string line = "";
            List<string> MessageList = new List<string>();
            int MaxWidth = 0;
            int sendorreceivewidth = _imagewidth + BorderMargin;
            if (strValue == null) { return; }
            // Width of the first row in the token walk; when the result has a single row it sets
            // the bubble width.
            int yidongxuzuodzuixiaowidth = 0;
            SizeF sizef;
            for (int i = 0; i < strValue.Length; i++)
            {
                line = strValue[i];
                sizef = new SizeF(0, 0);
                if (string.IsNullOrEmpty(line))
                {
                    MessageList.Add("");
                }
                else
                {
                    {
                        string strC = line;
                        // Token walk. strtt collects the row being built including tokens, stt the
                        // plain characters since the last width update, and WidthrTemp the
                        // measured width of the row so far.
                        if (line.Contains("[表情符号") && strC.Contains("]"))
                        {
                            // Available width, for example 400 - 51 - 24 = 325.
                            int ofts = _maxcontrolwidth - sendorreceivewidth - 2 * ContentMargin;
                            string strtt = "";
                            float WidthrTemp = 0;
                            sizef = g.MeasureString("好", font);
                            int onelinestrmaxlenth = Convert.ToInt32(_maxcontrolwidth / sizef.Width) - 10;
                            if (onelinestrmaxlenth <= 0)
                            {
                                onelinestrmaxlenth = 1;
                            }
                            string[] strContent = new string[Convert.ToInt32(this.MessageContent.Length / onelinestrmaxlenth) + 2];
                            int Rows2 = 0;
                            string stt = "";

                            while (strC.Length > 0)
                            {
                                int fuhaosindex = strC.IndexOf("[表情符号");
                                bool circle = false;
                                // A token is recognised only at the head of the remaining text, so
                                // plain characters before it are consumed one at a time first.
                                if (fuhaosindex == 0 && strC.IndexOf("]") > 0)
                                {
                                    // Pending plain text is measured and added to WidthrTemp
                                    // before the token is placed.
                                    if (!string.IsNullOrEmpty(stt))
                                    {
                                        sizef = g.MeasureString(stt, font);
                                        int lgtyu = Convert.ToInt32(sizef.Width);
                                        WidthrTemp = g.MeasureString(stt, font).Width + WidthrTemp;
                                        stt = "";
                                    }
                                    // Placing a token costs 22 + 4 = 26 pixels: with 300 pixels
                                    // used and 325 available the total 326 exceeds, so the row is
                                    // closed and the token is retried on the next row without
                                    // being consumed.
                                    float FuHaowidth = Convert.ToSingle(WidthrTemp + FuHaoSize.Width + 4);
                                    if (FuHaowidth > ofts)
                                    {
                                        strContent[Rows2] = strtt;
                                        stt = "";
                                        if (Rows2 == 0)
                                        {
                                            // The first row's width is recorded when it closes.
                                            yidongxuzuodzuixiaowidth = (int)WidthrTemp;
                                        }
                                        Rows2++;
                                        WidthrTemp = 0;
                                        strtt = "";
                                        continue;
                                    }
                                    else
                                    {
                                        int fuhaoend = strC.IndexOf("]");
                                        // Copies the token through its closing bracket into the
                                        // row and cuts it off the remaining text.
                                        string strFu = strC.Substring(fuhaosindex, fuhaoend - fuhaosindex + 1);
                                        strC = strC.Substring(fuhaoend + 1, strC.Length - (fuhaoend + 1));
                                        strtt = strtt + strFu;
                                        // Token at the end of the text closes the row; for a first
                                        // row the recorded width includes this token, so 14 pixels
                                        // of text plus the token gives 36.
                                        if (string.IsNullOrEmpty(strC))
                                        {
                                            strContent[Rows2] = strtt;
                                            stt = "";
                                            if (Rows2 == 0)
                                            {
                                                yidongxuzuodzuixiaowidth = (int)WidthrTemp + FuHaoSize.Width;
                                            }
                                            Rows2++;
                                            WidthrTemp = 0;
                                            strtt = "";
                                            continue;
                                        }
                                        else
                                        {
                                            // Otherwise the running width advances by the token
                                            // cost and the walk goes on.
                                            WidthrTemp = FuHaowidth;
                                            continue;
                                        }
                                    }
                                }

                                else
                                {
                                    // Plain character: the width check uses the pending text
                                    // before this character is added; on overflow the row closes
                                    // and the character waits for the next row.
                                    if (g.MeasureString(stt, font).Width + WidthrTemp > ofts)
                                    {
                                        strContent[Rows2] = strtt;
                                        if (Rows2 == 0)
                                        {
                                            yidongxuzuodzuixiaowidth = (int)WidthrTemp;
                                        }
                                        stt = "";
                                        Rows2++;
                                        WidthrTemp = 0;
                                        strtt = "";
                                    }
                                    else
                                    {
                                        // The character joins both the row and the pending text,
                                        // then leaves the remainder.
                                        strtt = strtt + strC.Substring(0, 1);
                                        stt = stt + strC.Substring(0, 1);
                                        strC = strC.Substring(1, strC.Length - 1);
                                        // End of text: the last row is stored and the pending text
                                        // measured, so a single-row result records its full width.
                                        if (String.IsNullOrEmpty(strC))
                                        {
                                            strContent[Rows2] = strtt;
                                            if (!string.IsNullOrEmpty(stt))
                                            {
                                                sizef = g.MeasureString(stt, font);
                                                WidthrTemp = g.MeasureString(stt, font).Width + WidthrTemp;

                                                stt = "";
                                            }
                                            if (Rows2 == 0)
                                            {
                                                yidongxuzuodzuixiaowidth = (int)WidthrTemp;
                                            }
                                            stt = ""; strtt = "";
                                            Rows2++;
                                            continue;
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                }
                            }
                            // Non-empty rows from the token walk join the overall line list.
                            for (int j = 0; j < strContent.Length; j++)
                            {
                                if (!string.IsNullOrEmpty(strContent[j]))
                                {
                                    MessageList.Add(strContent[j]);
                                }
                            }
                        }

                        else
                        {
                            // No token in this line: same fit-or-wrap handling as GetSubString2.
                            sizef = g.MeasureString(line, font);
                            if (sizef.Width < _maxcontrolwidth - sendorreceivewidth - 2 * ContentMargin)
                            {
                                int control = Convert.ToInt32(sizef.Height + 2 * topcontentmargin);
                                int a = Convert.ToInt32(sizef.Width + sendorreceivewidth + 2 * ContentMargin);
                                if (a > MaxWidth)
                                {
                                    MaxWidth = a;
                                }

                                this.controlwidth = MaxWidth;
                                if (string.IsNullOrEmpty(LinkUrl))
                                {
                                    this.TextWidth = this.controlwidth - sendorreceivewidth - 2 * ContentMargin;
                                }
                                MessageList.Add(line);
                            }
                            else
                            {
                                if (_maxcontrolwidth > MaxWidth)
                                {
                                    MaxWidth = _maxcontrolwidth;
                                }
                                this.controlwidth = MaxWidth;
                                this.TextWidth = this.controlwidth - sendorreceivewidth - 2 * ContentMargin;
                                sizef = g.MeasureString("好", font);
                                int onelinestrmaxlenth = Convert.ToInt32(_maxcontrolwidth / sizef.Width) - 10;
                                //先对字符串进行分解
                                if (onelinestrmaxlenth <= 0)
                                {
                                    onelinestrmaxlenth = 1;
                                }
                                string[] strContent = new string[Convert.ToInt32(this.MessageContent.Length / onelinestrmaxlenth) + 2];
                                int a_locationIndex = 0;

                                string strTemp = string.Empty;
                                Rows = 0;
                                string messagecontent = line;
                                while (messagecontent.Length > 0)
                                {
                                    //可以取字符
                                    int strlength = messagecontent.Length > onelinestrmaxlenth ? onelinestrmaxlenth : messagecontent.Length;
                                    bool lastpart = false;
                                    //注意单个字符不够一行
                                    for (; ; )
                                    {
                                        strTemp = messagecontent.Substring(0, strlength);
                                        sizef = g.MeasureString(strTemp, font);
                                        if (strlength == messagecontent.Length)
                                        {
                                            strContent[Rows] = strTemp;
                                            Rows++;
                                            messagecontent = messagecontent.Remove(0, strlength);
                                            lastpart = true;
                                            break;
                                        }
                                        else if (sizef.Width < this.TextWidth)
                                        {
                                            strlength++;
                                        }
                                        else if (sizef.Width >= this.TextWidth)
                                        {

                                            break;
                                        }
                                    }
                                    if (lastpart)
                                    {
                                        continue;
                                    }
                                    if (sizef.Width == this.TextWidth)
                                    {
                                        strContent[Rows] = strTemp;
                                        Rows++;
                                        messagecontent = messagecontent.Remove(0, strlength);
                                    }
                                    else
                                    {

                                        messagecontent = messagecontent.Remove(0, strlength - 1);
                                        if (Rows >= strContent.Length)
                                        {
                                            this.m_SubContent = strContent;
                                        }
                                        strContent[Rows] = strTemp.Substring(0, strTemp.Length - 1);
                                        Rows++;
                                        a_locationIndex = Convert.ToInt32(a_locationIndex + strlength - 1);
                                    }
                                }
                                for (int j = 0; j < strContent.Length; j++)
                                {
                                    if (!string.IsNullOrEmpty(strContent[j]))
                                    {
                                        MessageList.Add(strContent[j]);
                                    }
                                }
                            }
                        }
                    }

                }
            }
            // m_SubContent is set before the height loop below, which reads it to tell token rows
            // from text rows.
            Rows = MessageList.Count;

            string[] strcon = MessageList.ToArray();
            // With a link the array keeps the first Rows - 1 collected lines and puts the caption
            // in the last position.
            if (string.IsNullOrEmpty(LinkUrl))
            {
                this.m_SubContent = strcon;
            }
            else
            {
                string[] Rarry = new string[Rows];
                Array.Copy(strcon, 0, Rarry, 0, Rows - 1);
                Rarry[Rows - 1] = "查看详情";
                this.m_SubContent = Rarry;
            }

            this.controlwidth = MaxWidth;
            // Height is rebuilt from zero as a per-row sum: a token row adds 22 and any other row
            // the line height. Example: two text rows of 19 and one token row give 60, plus 16
            // padding = 76 before nickname and link.
            controlHeight = 0;

            sizef = g.MeasureString("A查看详情", font);
            OneLineHeight = Convert.ToInt32(sizef.Height);
            for (int i = 0; i < this.m_SubContent.Length; i++)
            {
                if ((this.m_SubContent[i]).Contains("[表情符号") )
                {
                    controlHeight = controlHeight + FuHaoSize.Height;
                }
                else
                {
                    controlHeight = Convert.ToInt32(controlHeight + sizef.Height);
                }
            }

            // Nickname height is added for received rows and for sent rows with a nickname.
            controlHeight = controlHeight + 2 * topcontentmargin;
            if (string.IsNullOrEmpty(LinkUrl))
            {
                if (type == MessageType.Send)
                {
                    if (!String.IsNullOrEmpty(this.nickname))
                    {
                        controlHeight = controlHeight + nicknameheight;
                    }
                }
                else
                {
                    controlHeight = controlHeight + nicknameheight;
                }
            }
            else
            {
                if (type == MessageType.Send)
                {
                    if (String.IsNullOrEmpty(this.nickname))
                    {
                        controlHeight = controlHeight + LinkHeight1;
                    }
                    else
                    {
                        controlHeight = controlHeight + nicknameheight + LinkHeight1;
                    }
                }
                else
                {
                    // For received rows with a link the summed height is replaced by rows times
                    // line height plus 16, nickname and link height, so token rows count at text
                    // height there.
                    this.controlHeight = Convert.ToInt32(sizef.Height * Rows + topcontentmargin * 2) + nicknameheight + LinkHeight1;
                }
                // Rows counts the caption row only after the array has been built.
                Rows = Rows + 1;
            }

            // More than one row takes the full maximum width; a single row is sized from the first
            // row's width, 36 + 13 + 38 + 24 = 111 pixels for the example above. A single row that
            // came from the no-token path leaves the recorded width at 0, giving 75.
            if (this.m_SubContent.Length>1)
            {
                this.controlwidth = _maxcontrolwidth;
            }
            else
            {
                controlwidth = yidongxuzuodzuixiaowidth + BorderMargin + _imagewidth + 2 * ContentMargin;
            }
            #endregion

        }
        /// <summary>
        /// Does nothing for empty content, so earlier size fields stay as they were.
        /// </summary>
        public void GetFuHaoSubString(System.Drawing.Graphics g, int _maxcontrolwidth, MessageType type, int nicknameheight, int LinkHeight1, System.Drawing.Font font)
        {
            if (!string.IsNullOrEmpty(this.MessageContent))
            {

                GetFuHaoSubString2(g, _maxcontrolwidth, type, nicknameheight, LinkHeight1, font);

            }

        }

        /// <summary>
        /// 时间类型的切割（类似于换行的时候调用）
        /// </summary>
        /// <param name="g"></param>
        /// <param name="maxControlwidth"></param>
        /// <param name="NoticeFont"></param>
        public void GetTimeSubstring(System.Drawing.Graphics g, int maxControlwidth, System.Drawing.Font NoticeFont)
        {
            // Time rows: a local 60 hides the 38-pixel field, so the text limit is maximum - 13 -
            // 120; with 400 that is 267 pixels.
            int _imagewidth = 60;
            int maxwidth = maxControlwidth - 13 - 2 * _imagewidth;
            string[] strValue = this.MessageContent.Split('\n');
            string line = "";
            List<string> MessageList = new List<string>();
            int MaxWidth = 0;
            int sendorreceivewidth = _imagewidth;
            if (strValue == null) { return; }
            SizeF sizef;
            for (int i = 0; i < strValue.Length; i++)
            {
                line = strValue[i];
                sizef = new SizeF(0, 0);
                if (string.IsNullOrEmpty(line))
                {
                    MessageList.Add("");
                }
                else
                {
                    sizef = g.MeasureString(line, NoticeFont);
                    // Lines narrower than the limit stay whole; wider ones are wrapped against the
                    // same limit, dropping the last character on any overshoot.
                    if (sizef.Width < maxwidth)
                    {
                        int control = Convert.ToInt32(sizef.Height + 2 *topcontentmargin);
                        int a = Convert.ToInt32(sizef.Width + sendorreceivewidth + 2 * ContentMargin);
                        MessageList.Add(line);
                    }
                    else
                    {

                        sizef = g.MeasureString("好", NoticeFont);
                        int onelinestrmaxlenth = Convert.ToInt32(maxwidth / sizef.Width) - 10;
                        //先对字符串进行分解
                        if (onelinestrmaxlenth <= 0)
                        {
                            onelinestrmaxlenth = 1;
                        }
                        string[] strContent = new string[Convert.ToInt32(this.MessageContent.Length / onelinestrmaxlenth) + 2];
                        int a_locationIndex = 0;

                        string strTemp = string.Empty;
                        Rows = 0;
                        string messagecontent = line;
                        while (messagecontent.Length > 0)
                        {
                            //可以取字符
                            int strlength = messagecontent.Length > onelinestrmaxlenth ? onelinestrmaxlenth : messagecontent.Length;
                            bool lastpart = false;
                            //注意单个字符不够一行
                            for (; ; )
                            {
                                strTemp = messagecontent.Substring(0, strlength);
                                sizef = g.MeasureString(strTemp, NoticeFont);
                                if (strlength == messagecontent.Length)
                                {
                                    strContent[Rows] = strTemp;
                                    Rows++;
                                    messagecontent = messagecontent.Remove(0, strlength);
                                    lastpart = true;
                                    break;
                                }
                                else if (sizef.Width < maxwidth)
                                {
                                    strlength++;
                                }
                                else if (sizef.Width >= maxwidth)
                                {
                                    break;
                                }
                            }
                            if (lastpart)
                            {
                                continue;
                            }
                            if (sizef.Width == maxwidth)
                            {
                                strContent[Rows] = strTemp;
                                Rows++;
                                messagecontent = messagecontent.Remove(0, strlength);
                            }
                            else
                            {

                                messagecontent = messagecontent.Remove(0, strlength - 1);
                                if (Rows >= strContent.Length)
                                {
                                    this.m_SubContent = strContent;
                                }
                                strContent[Rows] = strTemp.Substring(0, strTemp.Length - 1);
                                Rows++;
                                a_locationIndex = Convert.ToInt32(a_locationIndex + strlength - 1);
                            }
                        }
                        for (int j = 0; j < strContent.Length; j++)
                        {
                            if (!string.IsNullOrEmpty(strContent[j]))
                            {
                                MessageList.Add(strContent[j]);
                            }
                        }
                    }
                }
            }
            Rows = MessageList.Count;

            // MaxWidth is not raised in this method, so ControlWidth comes out 0; the useful
            // results are the lines, Rows, OneLineHeight and the height.
            this.controlwidth = MaxWidth;
            sizef = g.MeasureString("A查看详情", NoticeFont);
            OneLineHeight = Convert.ToInt32(sizef.Height);
            // Height is rows times line height plus 16: two lines of 19 give 19 * 2 + 16 = 54.
            this.controlHeight =Convert.ToInt32( sizef.Height * Rows + 2 * topcontentmargin);
            string[] strcon = MessageList.ToArray();
            string[] Rarry = new string[Rows];
            Array.Copy(strcon, 0, Rarry, 0, Rows);
            this.m_SubContent = Rarry;
        }

        /// <summary>
        /// 对设置图片的宽高进行计算
        /// </summary>
        /// <param name="_maxcontrolwidth"></param>
        /// <param name="nicknameheight"></param>
        public void GetImageSize(int _maxcontrolwidth, int nicknameheight)
        {
            // Sizes non-text rows by content kind. Kinds not handled below keep their size fields
            // unchanged, and any exception is swallowed.
            try
            {

                // Pictures, maps, GIFs and expression packages use ImageSize plus an 8-pixel
                // margin.
                if (m_ContentType == SendOrReceiveContentType.PictureContent || m_ContentType == SendOrReceiveContentType.PictureMap
                    || m_ContentType == SendOrReceiveContentType.Gif || m_ContentType==SendOrReceiveContentType.ExpressionPackage)
                {
                    int _imagewidth1 = _imagewidth + BorderMargin;
                    // Fits when the image is narrower than maximum - 51 - 8. Example with 400 and
                    // a 200 x 80 image: height 88; a received row with nickname 20 needs at least
                    // 20 + 38 = 58, so it gets 88 + 20 = 108; width is 200 + 51 + 8 = 259.
                    if (this.ImageSize.Width < _maxcontrolwidth - _imagewidth1 - 2 * ImageMargin)
                    {
                        this.controlHeight = this.ImageSize.Height + this.ImageMargin * 2;
                        if (this.messageType == MessageType.Receive)
                        {
                            int controldecrease = nicknameheight + _imagewidth;
                            // A short received image is raised to nickname plus avatar height
                            // instead of having the nickname added on top.
                            if (controlHeight < controldecrease)
                            {
                                controlHeight = controldecrease;
                            }
                            else
                            {
                                this.controlHeight = this.controlHeight + nicknameheight;
                            }
                        }

                        this.controlwidth = Convert.ToInt32(this.ImageSize.Width + _imagewidth1 + 2 * ImageMargin);
                        this.TextWidth = this.controlwidth - _imagewidth1;
                    }
                    else
                    {
                        // Too wide: the bubble takes the maximum and ImageSize.Width is cut to
                        // maximum - 59 while the height stays, so the stored size no longer keeps
                        // the aspect ratio. With 400, a 360-pixel width becomes 341.
                        this.controlHeight = this.ImageSize.Height + this.ImageMargin * 2;
                        this.controlwidth = _maxcontrolwidth;
                        this.ImageSize.Width = this.controlwidth - _imagewidth1 - 2 * ImageMargin;

                        if (this.messageType == MessageType.Receive)
                        {
                            int controldecrease = nicknameheight + _imagewidth;
                            if (controlHeight < controldecrease)
                            {
                                controlHeight = controldecrease;
                            }
                            else
                            {
                                this.controlHeight = this.controlHeight + nicknameheight;
                            }
                        }
                        this.controlwidth = _maxcontrolwidth;
                        this.TextWidth = this.controlwidth - _imagewidth1;
                    }

                }
                else if (ContentType == SendOrReceiveContentType.File || ContentType == SendOrReceiveContentType.Folder)
                {
                    // File and folder rows: 100 pixels, plus nickname for rows not sent by this
                    // side, 295 + 51 = 346 wide, and 25 more during upload, download, zip or
                    // unzip.
                    if (messageType == MessageType.Send)
                    {
                        this.controlHeight = 100;
                    }
                    else
                    {
                        this.controlHeight = nicknameheight + 100;
                    }

                    int m_imagewidth = _imagewidth + BorderMargin;
                    this.controlwidth = 295 + m_imagewidth;
                    if ((this.m_FileTransferState == TransferState.Uploading) || (this.m_FileTransferState == TransferState.Downloading) || this.m_FileTransferState == TransferState.Zip || this.m_FileTransferState == TransferState.Unzip)
                    {
                        this.controlHeight = this.controlHeight + 25;
                    }
                }
                else if (ContentType == SendOrReceiveContentType.Video || ContentType == SendOrReceiveContentType.FilePic)
                {
                    // Video and picture-file rows: 290 pixels high, 180 + 51 = 231 wide, and 25
                    // more only during upload or download.
                    if (messageType == MessageType.Send)
                    {
                        this.controlHeight = 290;
                    }
                    else
                    {
                        this.controlHeight = nicknameheight + 290;
                    }
                    if ((this.m_FileTransferState == TransferState.Uploading) || (this.m_FileTransferState == TransferState.Downloading) )
                    {
                        this.controlHeight = this.controlHeight + 25;
                    }

                    int m_imagewidth = _imagewidth + BorderMargin;
                    this.controlwidth = 180 + m_imagewidth;

                }
                else if (m_ContentType == SendOrReceiveContentType.VoiceContent)
                {
                    // Voice rows have a fixed height of 38, plus nickname when received, and a
                    // width scaled by duration.
                    if (messageType == MessageType.Send)
                    {
                        this.controlHeight = 38;
                    }
                    else
                    {

                        this.controlHeight = nicknameheight + 38;
                    }
                    int m_imagewidth = _imagewidth + BorderMargin;
                    // Width is ceil(VoiceTimer * 170 / 60), clamped to 70..170: 10 seconds gives
                    // 29, raised to 70; 30 seconds gives 85; 60 seconds or more gives 170. The row
                    // then adds 51.
                    int varTime = Convert.ToInt32(Math.Ceiling(this.VoiceTimer * MaxYuYinLength * 1.0 / MaxTime)); if (varTime < 70)
                    {
                        varTime = 70;
                    }
                    if (varTime >= 170)
                    {
                        varTime = 170;
                    }
                    this.controlwidth = varTime + m_imagewidth;
                }
                else if (m_ContentType == SendOrReceiveContentType.Card)
                {
                    // Cards are 78 pixels high and 242 + 51 = 293 wide.
                    int m_imagewidth = _imagewidth + BorderMargin;
                    if (messageType == MessageType.Send)
                    {
                        this.controlHeight = 78;

                    }
                    else
                    {
                        this.controlHeight = nicknameheight + 78;
                    }

                    this.controlwidth = 242 + m_imagewidth;

                }
                else if (m_ContentType == SendOrReceiveContentType.ContentShare)
                {

                    // Link shares take their height from the title row count set by GetTitle, 98
                    // for one row and 122 otherwise, so GetTitle has to run first; the default
                    // Title has one entry and gives 98.
                    int m_imagewidth = _imagewidth + BorderMargin;

                    if (this.messageType == MessageType.Send)
                    {
                        if (Title.Length == 1)
                        {
                            this.controlHeight = 98;
                        }
                        else
                        {
                            this.controlHeight = 122;
                        }
                    }
                    else
                    {
                        if (Title.Length == 1)
                        {
                            this.controlHeight = nicknameheight + 98;
                        }
                        else
                        {
                            this.controlHeight = nicknameheight + 122;
                        }
                    }

                    controlwidth = 242 + m_imagewidth;
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// 审批和审阅的区域设置
        /// </summary>
        /// <param name="nicknameheight"></param>
        public void GetExamAndApproveSize(int nicknameheight, System.Drawing.Graphics g, System.Drawing.Font TitleFont, int topmargin1, int MiddleMargin, int ExamApproveStateOneHeight, int thememargin, int TitleMiddleMargin)
        {
            // Sizes approval items. MessageContent is split on semicolons; when there are more
            // than three fields the third (index 2) is the title, measured against 246 - 24 = 222
            // pixels and split into two rows by GetOfficeTitle when wider.
            int ret = ContentMargin * 2;
            int retwidth = 246 - ret;
            // AuditCommentOrConcerd uses three title rows, four when the title wraps;
            // TitleMiddleMargin is zeroed when the title fits.
            if (m_ContentType == SendOrReceiveContentType.AuditCommentOrConcerd)    
            {
                 int commentTitleRows = 3; 
                SizeF rowSize = g.MeasureString("审批", TitleFont);
                string[] fields = MessageContent.Split(';');
                this.OfficeSubTitle = new string[1];
                if (fields.Length > 3)
                {
                    // OfficeSubTitle starts with the whole title as its one entry; GetOfficeTitle
                    // replaces it when the title is too wide.
                    string officeContent = fields[2]; ;
                    this.OfficeSubTitle[0] = officeContent;
                    SizeF titleSize = g.MeasureString(officeContent, TitleFont);
                    if (titleSize.Width > retwidth)
                    {
                        commentTitleRows = 4;
                        this.GetOfficeTitle(fields[2], retwidth, TitleFont, g);
                    }
                    else
                    {
                        TitleMiddleMargin = 0;
                    }
                }
                // Example: row height 20, topmargin1 10, thememargin 4, MiddleMargin 6,
                // TitleMiddleMargin 0 gives 60 + 20 + 4 + 6 + 0 = 90 before the nickname.
                controlHeight = Convert.ToInt32(rowSize.Height) * commentTitleRows + topmargin1 * 2 + thememargin + MiddleMargin + TitleMiddleMargin;
            }
            else
            {
                // Other approval kinds use four title rows, five when the title wraps, and one
                // MiddleMargin per field beyond two.
                int approvalTitleRows = 4; 
                SizeF rowSize = g.MeasureString("审批", TitleFont);
                this.OfficeSubTitle = new string[1];
                string[] fields = MessageContent.Split(';');
                
                if (fields.Length > 3)
                {
                    string officeContent = fields[2]; ;
                    this.OfficeSubTitle[0] = officeContent;
                    SizeF titleSize = g.MeasureString(officeContent, TitleFont);
                    if (titleSize.Width > retwidth)
                    {
                        approvalTitleRows = 5;
                        this.GetOfficeTitle(fields[2], retwidth, TitleFont, g);
                    }
                    else
                    {
                        TitleMiddleMargin = 0;
                    }
                }
                // Example with five fields, row height 20, topmargin1 10, MiddleMargin 6,
                // thememargin 4, state height 30 and a fitting title: 80 + 20 + 18 + 4 + 30 + 0 =
                // 152.
                controlHeight = Convert.ToInt32(rowSize.Height) * approvalTitleRows + topmargin1 * 2 + (fields.Length - 2) * MiddleMargin + thememargin + ExamApproveStateOneHeight + TitleMiddleMargin;
            }
            // Nickname height is added for sent and received items alike, and the width is fixed
            // at 38 + 13 + 246 = 297.
            controlHeight = controlHeight + nicknameheight;
            ControlWidth = _imagewidth + BorderMargin+ 246;
        }

        /// <summary>
        /// 分开可以显示多行的东西
        /// </summary>
        /// <param name="title"></param>
        /// <param name="maxwidth"></param>
        private void GetOfficeTitle(string title, int maxwidth, System.Drawing.Font TitleFont, Graphics g)
        {
            // Splits a title into two display rows. The first row is the prefix just before the
            // first one wider than maxwidth; the rest becomes the second row, shown whole when
            // narrower than maxwidth and otherwise cut to the longest prefix that still fits with
            // an ellipsis.
            string fristpart = "";
            string secondpart = "";
            if (!string.IsNullOrEmpty(title))
            {
                // Grows the prefix until one is wider than maxwidth, then backs off by one
                // character.
                for (int i = 1; i < title.Length; i++)
                {
                    fristpart = title.Substring(0, i);

                    SizeF sizef = g.MeasureString(fristpart, TitleFont);
                    if (sizef.Width > maxwidth)
                    {
                        fristpart = title.Substring(0, i - 1);
                        secondpart = title.Substring(i);
                        break;
                    }
                }
            }
            string r = "...";
            SizeF sizef1 = g.MeasureString(secondpart, TitleFont);
            if (sizef1.Width < maxwidth)
            {
                r = secondpart;
            }
            else
            {
                // Tries longer prefixes plus ellipsis and keeps the last one that does not exceed
                // maxwidth.
                for (int i = 0; i < secondpart.Length; i++)
                {
                    r = secondpart.Substring(0, i + 1) + "...";
                    sizef1 = g.MeasureString(r, TitleFont);
                    if (sizef1.Width > maxwidth)
                    {
                        r = secondpart.Substring(0, i) + "...";
                        break;
                    }
                }
            }
            // Replaces OfficeSubTitle with exactly two entries.
            this.OfficeSubTitle = new string[2];
            this.OfficeSubTitle[0] = fristpart;
            this.OfficeSubTitle[1] = r;
        }

        #region 分享链接控件数据的获取

        /// <summary>
        /// 标题+内容+缩略图 ；控件的高度和宽度
        /// </summary>
        /// <param name="g"></param>
        public void GetTitle(System.Drawing.Graphics g)
        { 
            //标题最佳长度218
            int maxtitlewidth = 218;
            // Builds the link-share title rows (Title) and body rows (m_SubContent). The title
            // wraps at 218 pixels in the 10-point font and keeps at most two rows; the body wraps
            // at 152 pixels in a 9-point font and keeps at most three. The starting
            // characters-per-line guess for the title divides by the width of a digit rather than
            // a wide glyph.
            SizeF sizef = g.MeasureString("1", ContentFont);
            SizeF textSize = g.MeasureString("好", ContentFont);//一个中文字符
           

            #region 标题数组

            List<string> strlist = new List<string>();
            string oneLineText = "";
            // Literal backslash-n pairs become line breaks and all line breaks are then removed,
            // so the title wraps as one paragraph.
            if (!string.IsNullOrEmpty(m_CardName))
            {
                oneLineText = m_CardName;
                if (m_CardName.Contains("\\n"))
                {
                    oneLineText = oneLineText.Replace("\\n", "\n");

                }
                oneLineText = oneLineText.Replace("\n","");
                // Whether to wrap is decided on the unmodified m_CardName, while the wrapping
                // itself works on the cleaned text.
                textSize = g.MeasureString(m_CardName, ContentFont);
                if (textSize.Width > maxtitlewidth)
                {
                    int onelinestrmaxlenth = Convert.ToInt32(maxtitlewidth / sizef.Width) - 10;
                    if (onelinestrmaxlenth <= 0)
                    {
                        onelinestrmaxlenth = 1;
                    }
                    string[] strContent = new string[Convert.ToInt32(this.m_CardName.Length / onelinestrmaxlenth) + 2];
                    int a_locationIndex = 0;

                    string strTemp = string.Empty;
                    Rows = 0;
                    string messagecontent = oneLineText;
                    while (messagecontent.Length > 0)
                    {
                        //可以取字符
                        int strlength = messagecontent.Length > onelinestrmaxlenth ? onelinestrmaxlenth : messagecontent.Length;
                        bool lastpart = false;
                        //注意单个字符不够一行
                        for (; ; )
                        {
                            strTemp = messagecontent.Substring(0, strlength);
                            textSize = g.MeasureString(strTemp, ContentFont);
                            if (strlength == messagecontent.Length)
                            {
                                strContent[Rows] = strTemp;
                                Rows++;
                                messagecontent = messagecontent.Remove(0, strlength);
                                lastpart = true;
                                break;
                            }
                            else if (textSize.Width < maxtitlewidth)
                            {
                                strlength++;
                            }
                            else if (textSize.Width >= maxtitlewidth)
                            {
                                break;
                            }
                        }
                        if (lastpart)
                        {
                            continue;
                        }
                        if (textSize.Width == maxtitlewidth)
                        {
                            strContent[Rows] = strTemp;
                            Rows++;
                            messagecontent = messagecontent.Remove(0, strlength);
                        }
                        else
                        {

                            messagecontent = messagecontent.Remove(0, strlength - 1);
                            if (Rows >= strContent.Length)
                            {
                                this.m_SubContent = strContent;
                            }
                            strContent[Rows] = strTemp.Substring(0, strTemp.Length - 1);
                            Rows++;
                            a_locationIndex = Convert.ToInt32(a_locationIndex + strlength - 1);
                        }
                    }
                    for (int j = 0; j < strContent.Length; j++)
                    {
                        if (!string.IsNullOrEmpty(strContent[j]))
                        {
                            strlist.Add(strContent[j]);
                        }
                    }
                    Rows = strlist.Count;
                    // More than two title rows: the first row stays, and the second is cut at the
                    // first prefix whose width with an ellipsis reaches 218; if none does, the
                    // ellipsis is appended to the whole row. Exactly two rows are kept as they
                    // are.
                    if (Rows > 2)
                    {
                        this.Title = new string[2];
                        for (int i = 0; i < 1; i++)
                        {
                            Title[i] = strlist[i];
                        }
                        string ellipsis = "...";
                        for (int i = 0; i < strlist[1].Length; i++)
                        {
                            string candidate = strlist[1].Substring(0, i + 1) + ellipsis;
                           sizef = g.MeasureString(candidate, ContentFont);
                            if (sizef.Width >= maxtitlewidth)
                            {
                                Title[1] = strlist[1].Substring(0, i) + ellipsis;
                                break;
                            }
                            else
                            {
                                if (i == strlist[1].Length - 1)
                                {
                                    Title[1] = strlist[1] + "...";
                                }
                            }
                        }
                    }
                    else
                    {
                        string[] strcon = strlist.ToArray();
                        string[] Rarry = new string[Rows];
                        Array.Copy(strcon, 0, Rarry, 0, Rows);
                        this.Title = Rarry;
                    }
                }
                else
                {

                    // A title narrow enough stays as one row.
                    this.Title = new string[1];
                    this.Title[0] = m_CardName;
                }
            }
            else
            {
                // No title: one row holding a fixed default caption.
                this.Title = new string[1];
                this.Title[0] = "分享链接";
            }
            #endregion

            #region 内容数组
            strlist = new List<string>();
            // The body gets the same newline cleanup, so its rows come from one paragraph.
            oneLineText = this.MessageContent;
            if (oneLineText.Contains("\\n"))
            {
                oneLineText = oneLineText.Replace("\\n", "\n");
            }
            oneLineText = oneLineText.Replace("\n", "");
            int sendorreceivewidth = _imagewidth + BorderMargin;
             textSize = new SizeF(0, 0);
            int maxcontentwidth = 152;
            Font ft = new Font("微软雅黑", 9);
            // An empty body still produces one empty row.
            if (string.IsNullOrEmpty(oneLineText))
            {
                strlist.Add("");
            }
            else
            {
                textSize = g.MeasureString(oneLineText, ft);

                if (textSize.Width < maxcontentwidth)
                {
                    strlist.Add(oneLineText);
                }
                else
                {
                    textSize = g.MeasureString("好", ft);
                    int onelinestrmaxlenth = Convert.ToInt32(maxcontentwidth / textSize.Width) - 10;
                    //先对字符串进行分解
                    if (onelinestrmaxlenth <= 0)
                    {
                        onelinestrmaxlenth = 1;
                    }
                    string[] strContent = new string[Convert.ToInt32(this.MessageContent.Length / onelinestrmaxlenth) + 2];
                    int a_locationIndex = 0;

                    string strTemp = string.Empty;
                    Rows = 0;
                    string messagecontent = oneLineText;
                    while (messagecontent.Length > 0)
                    {
                        //可以取字符
                        int strlength = messagecontent.Length > onelinestrmaxlenth ? onelinestrmaxlenth : messagecontent.Length;
                        bool lastpart = false;
                        //注意单个字符不够一行
                        for (; ; )
                        {
                            strTemp = messagecontent.Substring(0, strlength);
                            textSize = g.MeasureString(strTemp, ft);
                            if (strlength == messagecontent.Length)
                            {
                                strContent[Rows] = strTemp;
                                Rows++;
                                messagecontent = messagecontent.Remove(0, strlength);
                                lastpart = true;
                                break;
                            }
                            else if (textSize.Width < maxcontentwidth)
                            {
                                strlength++;
                            }
                            else if (textSize.Width >= maxcontentwidth)
                            {
                                break;
                            }
                        }
                        if (lastpart)
                        {
                            continue;
                        }
                        if (textSize.Width == maxcontentwidth)
                        {
                            strContent[Rows] = strTemp;
                            Rows++;
                            messagecontent = messagecontent.Remove(0, strlength);
                        }
                        else
                        {

                            messagecontent = messagecontent.Remove(0, strlength - 1);
                            if (Rows >= strContent.Length)
                            {
                                this.m_SubContent = strContent;
                            }
                            strContent[Rows] = strTemp.Substring(0, strTemp.Length - 1);
                            Rows++;
                            a_locationIndex = Convert.ToInt32(a_locationIndex + strlength - 1);
                        }
                    }
                    for (int j = 0; j < strContent.Length; j++)
                    {
                        if (!string.IsNullOrEmpty(strContent[j]))
                        {
                            strlist.Add(strContent[j]);
                        }
                    }
                }
            }
            Rows = strlist.Count;
            // More than three body rows: three are kept and the third is cut with an ellipsis
            // measured against 218 pixels, the title width, rather than 152; Rows still reports
            // the full count.
            if (Rows > 3)
            {
                this.m_SubContent = new string[3];
                for (int i = 0; i < 3; i++)
                {
                    m_SubContent[i] = strlist[i];
                }
                string ellipsis = "...";
                // If no candidate reaches 218 the third row keeps its text without an ellipsis.
                for (int i = 0; i < m_SubContent[2].Length; i++)
                {
                    string candidate = m_SubContent[2].Substring(0, i + 1) + ellipsis;
                    sizef = g.MeasureString(candidate, ft);
                    if (sizef.Width >= maxtitlewidth)
                    {
                        m_SubContent[2] = m_SubContent[2].Substring(0, i) + ellipsis;
                        break;
                    }
                }
            }
            else
            {

                string[] strcon = strlist.ToArray();
                string[] Rarry = new string[Rows];
                Array.Copy(strcon, 0, Rarry, 0, Rows);
                this.m_SubContent = Rarry;
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// 是否点击了发送失败图标
        /// </summary>
        public Rectangle ClickMessageFailed
        {
            // Rectangle of the failed-send icon; this class only stores it.
            get { return m_ClickMessageFailed; }
            set { m_ClickMessageFailed = value; }
        }

        private Rectangle m_ClickMessageFailed = new System.Drawing.Rectangle(0, 0, 0, 0);
        /// <summary>
        /// 表情的帧
        /// </summary>
        public List<System.Drawing.Image> ListEmoji {
            // Write-only: each call appends the given frames to m_ListEmoji rather than replacing
            // them, and null is ignored. The wrappers are read back through ListEmoji1.
            set { 
                   if(value==null)
                   {
                       return;
                   }
                   if(m_ListEmoji==null)
                   {
                       m_ListEmoji = new List<AnimateImage>();
                   }
                   for (int i = 0; i < value.Count; i++)
                   {
                       AnimateImage image=new AnimateImage(value[i]);
                       // Animated entries are played and share image_OnFrameChanged, which
                       // repaints the whole text rectangle and needs OwnerChatListBox.
                       if (image.FrameCount > 1)
                       {
                           image.OnFrameChanged += image_OnFrameChanged;
                           image.Play();
                       }
                       m_ListEmoji.Add(image);
                   }
             }
        }


        public string FlowApplicationFormId
        {
            get => flowApplicationFormId;
            set => flowApplicationFormId = value;
        }

        /// <summary>
        /// Null until the short text constructor or the ListEmoji setter creates the list.
        /// </summary>
        public List<AnimateImage> ListEmoji1
        {
            get { return m_ListEmoji; }
        }

        /// <summary>
        /// -名单 Dictionary<string, string> atItem = new Dictionary<string, string>();
        /// -位置 Dictionary<string,Dictionary<int, List<Dictionary<int, int>>>> atitemLocation = new Dictionary<string, Dictionary<int, List<Dictionary<int, int>>>>();
        /// -报错 Dictionary<string, List<RectangleF>> AtItemRegion = new Dictionary<string, List<RectangleF>>();
        /// </summary>
        public Dictionary<string, string> AtItem
        {
            get { return m_AtItem; }
            set { m_AtItem = value; }
        }
        public Dictionary<string, Dictionary<int, List<Dictionary<int, int>>>> AtItemLocation
        {
            get { return m_AtItemLocation; }
            set { m_AtItemLocation = value; }
        }
        public Dictionary<string, List<RectangleF>> AtItemRegion
        {
            get { return m_AtItemRegion; }
            set { m_AtItemRegion = value; }
        }
        /// <summary>
        /// The @ maps and this value are replaced as a whole by their setters, not merged.
        /// </summary>
        public string AtMySelf
        {
            get {return m_AtMySelf; }
            set { m_AtMySelf = value; }
        }

        private string m_sizefile = "";
        public string SizeFile
        {
            get { return m_sizefile; }
            set 
            {
                m_sizefile = value;
            }
        }
        private string m_filename = "";
        /// <summary>
        /// Different from FileName: this property reads m_filename, which the file constructor
        /// sets.
        /// </summary>
        public string Filename
        {
            get { return m_filename; }
            set 
            {
                m_filename = value; 
            }
        }

        /// <summary>
        /// Transfer progress, stored as given.
        /// </summary>
        public double LoadingPercent
        {
            get { return m_LoadingPercent; }
            set { m_LoadingPercent = value; }
        }

        private Dictionary<string, string> m_AtItem = new Dictionary<string, string>();//@的指定输出
        private Dictionary<string,Dictionary<int, List<Dictionary<int, int>>>> m_AtItemLocation = new Dictionary<string, Dictionary<int, List<Dictionary<int, int>>>>();
        /// <summary>
        /// 链接点击的位置
        /// </summary>
        private Dictionary<string, List<RectangleF>> m_AtItemRegion = new Dictionary<string, List<RectangleF>>();
        private string m_AtMySelf = "";

        #region 成员变量
        /// <summary>
        /// 父容器
        /// </summary>
        private _ChatPanel11 ownerChatListBox = null;

        /// <summary>
        /// 人物头像所在矩形区域
        /// </summary>
        private System.Drawing.Rectangle headRect = new System.Drawing.Rectangle();

        /// <summary>
        /// text所在的矩形区域
        /// </summary>
        private System.Drawing.Rectangle textRect = new System.Drawing.Rectangle();

        /// <summary>
        /// 头像
        /// </summary>
        private System.Drawing.Image headImage = null;

        /// <summary>
        /// 链接对应的网址
        /// </summary>
        public string LinkUrl = "";

        /// <summary>
        /// 链接区域
        /// </summary>
        public System.Drawing.Rectangle LinkRectangle = new Rectangle(0, 0, 0, 0);

        /// <summary>
        /// 所在的矩形区域
        /// </summary>
        private System.Drawing.Rectangle bounds = new System.Drawing.Rectangle();

        /// <summary>
        /// Null until a sizing method writes it.
        /// </summary>
        private string[] m_SubContent = null;

        /// <summary>
        /// The default holds one null entry, so GetImageSize treats a share without GetTitle as a
        /// one-row title (98 pixels).
        /// </summary>
        public string[] Title = new string[1];

        /// <summary>
        /// 给定控件的宽高  和指定的最大值比较是多少
        /// 不是一开始初始化ChatListItem的时候设置的
        /// </summary>
        private int controlwidth = 0;
        private int controlHeight = 0;
        private int oneLineHeight = 0;

        /// <summary>
        /// Longest voice bubble width and the duration that reaches it, used together in the width
        /// formula of GetImageSize.
        /// </summary>
        private int MaxYuYinLength =170;

        private int MaxTime =60;

        System.Drawing.RectangleF[] m_subContentPos;

        private System.Drawing.Image contentimg = null;

        private ChatListItem11.SendOrReceiveContentType m_ContentType = ChatListItem11.SendOrReceiveContentType.TextContent;

        private TransferState m_FileTransferState;

        private string m_FullFilePath;

        private string m_FileName;

        private string uploadid;

        private bool m_CardImageProcess = false;

        /// <summary>
        /// One or two entries: GetExamAndApproveSize sets the title row, and GetOfficeTitle
        /// replaces it with two when the title wraps.
        /// </summary>
        private string[] m_OfficeSubTitle = new string[1];

        private System.Drawing.Image m_WeiDuYuanDian = null;

        private bool m_YuYinYiDu = true;

        private int m_VoiceTimer = 1;

        /// <summary>
        /// 名片id
        /// </summary>
        private string m_CardMemid = "";

        /// <summary>
        /// 名片是否是云端的成员B端
        /// </summary>
        private bool m_CardIsCloud = false;
        /// <summary>
        /// 名片名称
        /// </summary>
        private string m_CardName = "";

        /// <summary>
        /// 手机
        /// </summary>
        private string m_phone = "";

        /// <summary>
        /// 地图坐标
        /// </summary>
        private System.Drawing.PointF m_Locationpos = new PointF(0, 0);

        private bool m_PcSend = false;

        /// <summary>
        /// Text area width inside the bubble, written by the text sizing methods and compared
        /// against while wrapping; the starting value 10 applies only before the first call.
        /// </summary>
        private int TextWidth = 10;

        private string m_OfficetTitle = "";

        private List<AnimateImage> m_ListEmoji;

        private string flowApplicationFormId;

        private double m_LoadingPercent;
        #endregion

        /// <summary>
        /// Minimal row with a kind and text; the content kind stays TextContent and the status 1.
        /// </summary>
        public ChatListItem11(MessageType messageType1, string DateTime1)
        {
            this.messageType = messageType1;
            this.MessageContent = DateTime1;
        }

        /// <summary>
        /// The same line with a head image (null for time and blank lines).
        /// </summary>
        public ChatListItem11(MessageType messageType1, string DateTime1, System.Drawing.Image HeadImage1)
            : this(messageType1, DateTime1)
        {
            // Chained after the two-argument constructor, so the kind and text are set before the
            // avatar.
            this.HeadImage = HeadImage1;
        }
    }
}
