/*
 * Keeps a newest-first list of notice items for a custom-drawn, double-buffered WinForms control
 * and offers methods that add, remove and update those items by message id, sender id, group id or
 * form id. Every change ends by invalidating either the whole control or one item's rectangle,
 * which is converted to client coordinates by subtracting the scroll bar's Value from Bounds.Y.
 * Items are ordered by parsing msgId as a date, and the list size is held near MaxMessageCout.
 * Only AddNewMessage and ClearAllMessage marshal to the UI thread, so other callers must already
 * be on it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using _CustomChatPanel;
using _ChatPanel.ResourceTool;
using System.Drawing.Imaging;
using System.Media;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace _ChatPanel.NewMessageNotice {
    public partial class NewMessageNotice : Control {
        /// <summary>
        /// Shared scroll bar whose Value is the vertical scroll offset; item Bounds are stored
        /// unscrolled, so each partial repaint below subtracts this Value from Bounds.Y.
        /// </summary>
        internal ChatListVScroll chatVScroll;
        #region FontColor
        /// <summary>
        /// Fonts are sized in pixels, not points, so they don't scale with DPI; 134 is the GDI
        /// character set argument.
        /// </summary>
        Font FontContent = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, 134);
        Font TimeFont = new Font("微软雅黑", 12, FontStyle.Regular, GraphicsUnit.Pixel, 134);
        Font ExamApproveStateFont = new Font("微软雅黑", 14, FontStyle.Bold, GraphicsUnit.Pixel, 134);
        /// <summary>
        /// Each channel is parsed from a two-digit hex string, e.g. "e8" gives 232, so this is a
        /// light grey of (232, 232, 232).
        /// </summary>
        Color ColorSplitLine = Color.FromArgb(Convert.ToInt32("e8", 16), Convert.ToInt32("e8", 16), Convert.ToInt32("e8", 16));
        //办公发标记
        Color ColorOfficeBiaoJi = Color.FromArgb(Convert.ToInt32("45", 16), Convert.ToInt32("bd", 16), Convert.ToInt32("c2", 16));
        /// <summary>
        /// Orange marker colour: "f9", "9e", "00" parse to (249, 158, 0).
        /// </summary>
        Color ColorGroupNoticeBiaoJi = Color.FromArgb(Convert.ToInt32("f9", 16), Convert.ToInt32("9e", 16), Convert.ToInt32("00", 16));
        //预警标记布局
        Color ColorYujingBiaoJi = Color.FromArgb(Convert.ToInt32("ff", 16), Convert.ToInt32("01", 16), Convert.ToInt32("f6", 16));
        //告警
        Color ColorGaojingBiaoJi = Color.FromArgb(Convert.ToInt32("ff", 16), Convert.ToInt32("52", 16), Convert.ToInt32("52", 16));
        /// <summary>
        /// The second and third title colours share the same grey (79, 79, 79); this first one is
        /// (109, 164, 255).
        /// </summary>
        Color ColorFirstTitle = Color.FromArgb(Convert.ToInt32("6d", 16), Convert.ToInt32("a4", 16), Convert.ToInt32("ff", 16));
        Color ColorSecondTitle = Color.FromArgb(Convert.ToInt32("4f", 16), Convert.ToInt32("4f", 16), Convert.ToInt32("4f", 16));
        Color ColorThirdTitle = Color.FromArgb(Convert.ToInt32("4f", 16), Convert.ToInt32("4f", 16), Convert.ToInt32("4f", 16));
        /// <summary>
        /// Background fill for received message boxes, (238, 238, 238).
        /// </summary>
        Color _receivedmessageBoxcol = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
        Color ColorLink = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
        Color ColorbackNoticeAndAlarm = Color.FromArgb(Convert.ToInt32("ef", 16), Convert.ToInt32("ef", 16), Convert.ToInt32("ef", 16));
        Color ColorFontNoticeAndAlarm = Color.FromArgb(Convert.ToInt32("89", 16), Convert.ToInt32("89", 16), Convert.ToInt32("89", 16));
        /// <summary>
        /// Fill colour (211, 238, 188) for highlighted mention text.
        /// </summary>
        Color ColorFillAt = Color.FromArgb(Convert.ToInt32("d3", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("bc", 16));
        Color ColorReceiveContent = Color.Black;
        #endregion

        #region Frame
        /// <summary>
        /// Pixel layout metrics that the drawing code reads; nothing in this class changes them
        /// after construction.
        /// </summary>
        private int FirstMargin = 10;//标记左侧距离
        int MaxBiaoJiWidth = 45;//标记最大宽度
        int TitleHeight = 20;//标题高度
        int MaxFirstWidth = 120;//标题最大宽度
        int cornerRadius = 6;//圆角长度
        int ExamTopMargin = 15;//审批类型距离顶部15像素
        int ExamMiddleMargin = 7;//审批信息框到标记的距离
        int ExamApproveStateOneHeight = 40;//审批类型的框体的高度
        int Examthememargin = 31;//审批标题的距离
        int TitleMiddleMargin = 3;//标题与内容的间距
        int ContentBorderMargin = 12;//内容框的左右间距   
        int ButtomMargin = 40;
        int LeftMargin = 10;//两侧的间距
        int OneRowHeight = 20; //单行行高
        int Imagemargin = 2;//资源距离框的间距
        int LinkHeight = 36;//链接的高度
        int ContentMargin = 12;//内容前的间距
        #endregion

        /// <summary>
        /// InitializeComponent runs before the styles are set and before the item collection and
        /// scroll bar are created, because both take this control as their owner.
        /// </summary>
        public NewMessageNotice() {
            InitializeComponent();
            // ResizeRedraw repaints the whole surface on every resize, since item layout depends
            // on width; the double-buffer, WM_PAINT-only and user-paint styles together make all
            // drawing go through OnPaint into a back buffer, which avoids flicker.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.Size = new Size(150, 250);
            items = new MessageNoticeItemCollection(this);
            chatVScroll = new ChatListVScroll(this);
            BackColor = Color.White;
            ForeColor = Color.DarkOrange;
        }

        #region 滚动条定义
        /// <summary>
        /// 滚动条的背景颜色
        /// </summary>
        [DefaultValue(typeof(Color), "LightYellow")]
        [Category("ControlColor")]
        [Description("滚动条的背景颜色")]
        public Color ScrollBackColor {
            // These colour properties have no backing field of their own and read and write the
            // scroll bar directly; DefaultValue only tells the designer which value counts as
            // unchanged.
            get { return chatVScroll.BackColor; }
            set { chatVScroll.BackColor = value; }
        }
        /// <summary>
        /// 滚动条滑块默认情况下的颜色
        /// </summary>
        [DefaultValue(typeof(Color), "Gray")]
        [Category("ControlColor")]
        [Description("滚动条滑块默认情况下的颜色")]
        public Color ScrollSliderDefaultColor {
            get { return chatVScroll.SliderDefaultColor; }
            set { chatVScroll.SliderDefaultColor = value; }
        }
        /// <summary>
        /// 滚动条滑块被时候的颜色
        /// </summary>
        [DefaultValue(typeof(Color), "DarkGray")]
        [Category("ControlColor")]
        [Description("滚动条滑块被时候的颜色")]
        public Color ScrollSliderDownColor {
            get { return chatVScroll.SliderDownColor; }
            set { chatVScroll.SliderDownColor = value; }
        }
        /// <summary>
        /// 滚动条滑块进入时候的颜色
        /// </summary>
        [DefaultValue(typeof(Color), "DarkGray")]
        [Category("ControlColor")]
        [Description("滚动条滑块进入时候的颜色")]
        public Color ScrollSliderInColor {
            get { return chatVScroll.SlideInColor; }
            set { chatVScroll.SlideInColor = value; }
        }
        #endregion

        #region 右键菜单状态
        /// <summary>
        /// Public field, read by the mouse-handling code to decide which right-click menu to show.
        /// </summary>
        public RightMenuState ShowRightMenu;
        #endregion

        #region 语音播放期间的图片
        /// <summary>
        /// Frames for the voice playback animation; StopPlaySound always restores the third frame
        /// as the resting image.
        /// </summary>
        public System.Drawing.Image ReceiveYuYinImage1;
        public System.Drawing.Image ReceiveYuYinImage2;
        public System.Drawing.Image ReceiveYuYinImage3;
        #endregion
        public event ClickVScrollHandler ClickNewMessage;

        /// <summary>
        /// May be called from any thread: the call is re-run on the UI thread through Invoke, which
        /// blocks until it finishes, and the item goes to index 0 without regard to its msgId date.
        /// </summary>
        public void AddNewMessage(MessageNoticeItem item) {
            if (this.InvokeRequired) {
                this.Invoke(new Action(() => AddNewMessage(item)));
                return;
            }
            items.Insert(0, item);
            // One item is added per call, so removing the oldest once keeps a list that was at the
            // cap there, e.g. 20 before, 21 after insert, back to 20.
            if (items.Count > MaxMessageCout) {
                items.RemoveAt(items.Count - 1);
            }
            this.Invalidate();
        }

        /// <summary>
        /// The collection is cleared on the calling thread and only the repaint is marshalled to
        /// the UI thread.
        /// </summary>
        public void ClearAllMessage() {
            items.Clear();
            if (InvokeRequired) {
                Invoke(new EventHandler((b, c) => {
                    this.Invalidate();
                }));
            } else {
                Invalidate();
            }
        }

        public void RefreshItem() {
            Invalidate();
        }

        /// <summary>
        /// Item currently under the mouse, kept for hover drawing and hit tests.
        /// </summary>
        MessageNoticeItem m_mouseOnItem = null;

        /// <summary>
        /// Item whose voice animation is running; null when nothing is playing, which StopPlaySound
        /// uses as its guard.
        /// </summary>
        MessageNoticeItem CurrentPlayingitem = null; //当前在播放的主语音
        System.Windows.Forms.Timer YuYinTimer;
        int cout = 0;
        /// <summary>
        /// Stops the voice animation timer, resets the playing item to its resting frame and
        /// repaints only that item. For example, Bounds.Y 300 with a scroll Value of 120 repaints
        /// from client y 180. Any exception thrown along the way is swallowed and leaves
        /// CurrentPlayingitem unchanged.
        /// </summary>
        public void StopPlaySound() {
            try {
                if (items != null && items.Count > 0 && CurrentPlayingitem != null) {
                    CurrentPlayingitem.ContentImage = ReceiveYuYinImage3;
                    YuYinTimer.Enabled = false;
                    CurrentPlayingitem.ContentImage = ReceiveYuYinImage3;
                    this.Invalidate(new Rectangle(CurrentPlayingitem.Bounds.X, CurrentPlayingitem.Bounds.Y - chatVScroll.Value, CurrentPlayingitem.Bounds.Width, CurrentPlayingitem.Bounds.Height));
                    // Clearing the reference makes a repeated call a no-op.
                    this.CurrentPlayingitem = null;
                }
            } catch (Exception) {
                return;
            }
        }

        Point m_ptMousePos = new Point();

        /// <summary>
        /// Created in the constructor; the lazy creation in the getter only matters if the
        /// constructor's assignment is bypassed.
        /// </summary>
        private MessageNoticeItemCollection items;
        /// <summary>
        /// Content visibility makes the designer serialize the collection's items rather than
        /// replace the collection object.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MessageNoticeItemCollection Items {
            get {
                if (items == null) {
                    items = new MessageNoticeItemCollection(this);
                }
                return items;
            }
        }

        /// <summary>
        /// Default cap of 20. The setter does not trim the current list; a lower value is enforced
        /// gradually, one removal per later add.
        /// </summary>
        private int m_MaxMessageCout = 20;
        /// <summary>
        /// 最大大消息数量
        /// </summary>
        public int MaxMessageCout {
            get {
                return m_MaxMessageCout;
            }
            set {
                m_MaxMessageCout = value;
            }
        }

        #region
        /// <summary>
        /// Playback and text-selection state: the selection colours, the caret position, the
        /// selected item and its text are kept here between mouse events.
        /// </summary>
        System.DateTime LastPlayingTime = DateTime.Now;
        Color ColorTextSelectFill = Color.FromArgb(Convert.ToInt32("FF", 16), Convert.ToInt32("ED", 16), Convert.ToInt32("C4", 16));
        //输入光标x轴起始位置
        private Point CaretPos = new Point(0, 0);
        private CursorSelectPos CursorPos = new CursorSelectPos();
        Color TextSelect = Color.FromArgb(Convert.ToInt32("3f", 16), Convert.ToInt32("92", 16), Convert.ToInt32("a2", 16));
        MessageNoticeItem textsleectitem = null;
        public string SelectText = "";
        /// <summary>
        /// Flag read by the input code to decide whether the control takes focus on entry.
        /// </summary>
        private bool m_EnterFocus = true;
        public bool EnterFocus {
            get {
                return this.m_EnterFocus;
            }
            set {
                this.m_EnterFocus = value;
            }
        }
        /// <summary>
        /// Win32 caret calls. A caret belongs to the thread's focused window, so CreateCaret and
        /// SetFocus must come before ShowCaret, and SetCaretPos takes client coordinates.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "CreateCaret")]
        private static extern bool CreateCaret(IntPtr hWnd, IntPtr hBitmap, int nWidth, int nHeight);


        [DllImport("user32.dll", EntryPoint = "ShowCaret")]
        private static extern bool ShowCaret(IntPtr hWnd);


        [DllImport("user32.dll", EntryPoint = "HideCaret")]
        private static extern bool HideCaret(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "SetCaretPos")]
        private static extern bool SetCaretPos(int X, int Y);
        /// <summary>
        /// Tracks whether ShowCaret has been called, because Win32 counts ShowCaret and HideCaret
        /// calls and an unmatched call leaves the caret hidden or shown.
        /// </summary>
        bool IsShowCaret = false;
        [DllImport("user32.dll", EntryPoint = "SetFocus")]
        private static extern IntPtr SetFocus(IntPtr hWnd);

        #endregion   

        /// <summary>
        /// 消息框显示标记
        /// </summary>
        private Image m_ImageWeiDuYuanDian;
        /// <summary>
        /// The image properties only store the reference they are given; the control neither copies
        /// nor disposes these images.
        /// </summary>
        public Image ImageWeiDuYuanDian {
            get {
                return this.m_ImageWeiDuYuanDian;
            }
            set {
                this.m_ImageWeiDuYuanDian = value;
            }
        }

        private Image m_ImageQingChu;
        public Image ImageQingChu {
            get {
                return this.m_ImageQingChu;
            }
            set {
                this.m_ImageQingChu = value;
            }
        }

        private Image m_ImageReply;
        public Image ImageReply {
            get {
                return this.m_ImageReply;
            }
            set {
                this.m_ImageReply = value;
            }
        }

        private Image m_ImagePlay;
        public Image ImagePlay {
            get {
                return this.m_ImagePlay;
            }
            set {
                this.m_ImagePlay = value;
            }
        }

        private Image m_ImageAgree1;
        public Image ImageAgree1 {
            get {
                return this.m_ImageAgree1;
            }
            set {
                this.m_ImageAgree1 = value;
            }
        }

        private Image m_ImageAgree2;
        public Image ImageAgree2 {
            get {
                return this.m_ImageAgree2;
            }
            set {
                this.m_ImageAgree2 = value;
            }
        }

        private Image m_ImageDeny1;
        public Image ImageDeny1 {
            get {
                return this.m_ImageDeny1;
            }
            set {
                this.m_ImageDeny1 = value;
            }
        }

        private Image m_ImageDeny2;
        public Image ImageDeny2 {
            get {
                return this.m_ImageDeny2;
            }
            set {
                this.m_ImageDeny2 = value;
            }
        }

        private Image m_LinkImage;
        public Image LinkImage {
            get {
                return m_LinkImage;
            }
            set {
                m_LinkImage = value;
            }
        }

        private Image m_ImageSplit;
        public Image ImageSplit {
            get {
                return this.m_ImageSplit;
            }
            set {
                this.m_ImageSplit = value;
            }
        }
        private Image m_ImageAlarm;
        public Image ImageAlarm {
            get {
                return this.m_ImageAlarm;
            }
            set {
                this.m_ImageAlarm = value;
            }
        }
        private Image m_ImageTongZhi;
        public Image ImageTongZhi {
            get {
                return this.m_ImageTongZhi;
            }
            set {
                this.m_ImageTongZhi = value;
            }
        }

        private Image m_ImageYuanChengZhuoMian;
        public Image ImageYuanChengZhuoMian {
            get {
                return this.m_ImageYuanChengZhuoMian;
            }
            set {
                this.m_ImageYuanChengZhuoMian = value;
            }
        }

        /// <summary>
        /// Adds an item in msgId-date order, but some control messages instead remove or replace
        /// existing items and return without adding anything. Any exception, including a msgId that
        /// won't parse as a date, is swallowed and the item is dropped.
        /// </summary>
        public void AddNewItem(MessageNoticeItem item) {
            try {
                // A group "quit", "dismiss" or "groupDelete" notice removes every item with the
                // same SecondSenderID whatever its msgType, and the notice itself is never shown.
                if (item.Mseeage.msgType == (int)MessageType.GroupMessage) {
                    if (item.Mseeage.Standby1Type == "quit") {
                        for (int i = 0; i < items.Count; i++) {
                            if (items[i].Mseeage.SecondSenderID == item.Mseeage.SecondSenderID) {
                                items.RemoveAt(i);
                                // Stepping i back after RemoveAt re-checks the item that shifted
                                // into slot i; without it, two adjacent matches would leave the
                                // second one behind.
                                i--;
                            }
                        }
                        Invalidate();
                        return;
                    } else if (item.Mseeage.Standby1Type == "dismiss" || item.Mseeage.Standby1Type == "groupDelete") {
                        //群解散
                        for (int i = 0; i < items.Count; i++) {
                            if (items[i].Mseeage.SecondSenderID == item.Mseeage.SecondSenderID) {
                                items.RemoveAt(i);
                                i--;
                            }
                        }
                        Invalidate();
                        return;
                    }
                }
                // For friend messages, "23" and "friDel" remove only friend-type items from the
                // same FirstSenderID and are not shown themselves.
                if (item.Mseeage.msgType == (int)MessageType.FriendMessage) {
                    if (item.Mseeage.Standby1Type == "23") {
                        for (int i = 0; i < items.Count; i++) {
                            if (items[i].Mseeage.FirstSenderID == item.Mseeage.FirstSenderID && items[i].Mseeage.msgType == (int)MessageType.FriendMessage) {
                                items.RemoveAt(i);
                                i--;
                            }
                        }
                        Invalidate();
                        return;
                    } else if (item.Mseeage.Standby1Type == "friDel") {
                        //好友被删
                        for (int i = 0; i < items.Count; i++) {
                            if (items[i].Mseeage.FirstSenderID == item.Mseeage.FirstSenderID && items[i].Mseeage.msgType == (int)MessageType.FriendMessage) {
                                items.RemoveAt(i);
                                i--;
                            }
                        }
                        Invalidate();
                        return;
                    } else if (item.Mseeage.Standby1Type == "21") {
                        //21请求添加好友
                        for (int i = 0; i < items.Count; i++) {
                            if ((items[i].Mseeage.FirstSenderID == item.Mseeage.FirstSenderID) && items[i].Mseeage.msgType == (int)MessageType.FriendMessage && items[i].ContentType == MessageNoticeItem.SendOrReceiveContentType.SenAddFriendRequest && string.IsNullOrEmpty(items[i].HandleEventstate)) {

                                items.RemoveAt(i);
                                i--;
                            }
                        }
                        // Add and Insert(0) give the same result on an empty list; this path
                        // returns before the count check and date ordering below.
                        if (items.Count == 0) {
                            items.Add(item);
                        } else {
                            items.Insert(0, item);
                        }
                        Invalidate();
                        return;
                    } else if (string.IsNullOrEmpty(item.Mseeage.Standby1Type) && item.MessageContent.Contains("[远程控制协助")) {//远程协助
                        string s = "[远程控制协助";
                        // Example: if the content is the 7-character marker followed by ":1:ok]",
                        // it is 13 long, so Substring(7, 5) gives ":1:ok", Split yields "", "1",
                        // "ok", and tzstatus becomes "ok".
                        string[] slist = item.MessageContent.Substring(s.Length, item.MessageContent.Length - 1 - s.Length).Split(':');
                        string tzstatus = "";
                        if (slist.Length > 2) {
                            tzstatus = slist[2];
                        }
                        // With no status, or with no pending request from this sender, control
                        // falls through and the message is inserted like any other.
                        if (!string.IsNullOrEmpty(tzstatus)) {
                            for (int i = 0; i < items.Count; i++) {
                                if ((items[i].ContentType == MessageNoticeItem.SendOrReceiveContentType.RemoteDeskRequest) && (items[i].Mseeage.FirstSenderID == item.Mseeage.FirstSenderID) && string.IsNullOrEmpty(items[i].HandleEventstate)) {
                                    // The pending request is rebuilt as a new item carrying the
                                    // old fields, then takes the incoming msgId and the parsed
                                    // status.
                                    MessageNoticeItem itemmm = new MessageNoticeItem(items[i].Mseeage.FirstSenderID,
                                                                                        items[i].Mseeage.FirstSenderName, items[i].Mseeage.SecondSenderID,
                                                                                        items[i].Mseeage.SecondSenderName,
                                                                                        items[i].Mseeage.msgId, items[i].Mseeage.msgType, items[i].Mseeage.Standby1Type,
                                                                                        items[i].Mseeage.contmsg, items[i].ContentImage,
                                                                                        items[i].FullFilePath, items[i].Mseeage.robotname, items[i].Mseeage.control);

                                    itemmm.Mseeage.msgId = item.Mseeage.msgId;
                                    itemmm.HandleEventstate = tzstatus;
                                    #region
                                    // Zero-size accept and deny rectangles mean no click can hit
                                    // the buttons of a request that has already been answered.
                                    itemmm.AcceptRect = new Rectangle(0, 0, 0, 0);
                                    itemmm.DenyRect = new Rectangle(0, 0, 0, 0);
                                    #endregion
                                    // The old request is removed and its replacement is moved to
                                    // the top of the list.
                                    items.RemoveAt(i);
                                    if (items.Count == 0) {
                                        items.Add(itemmm);
                                    } else {
                                        items.Insert(0, itemmm);
                                    }
                                    Invalidate();
                                    return;
                                }
                            }
                        }
                    }
                }

                // This trim runs before the insert and only when the list already exceeds the cap,
                // so a full list of 20 grows to 21 here, and later adds keep it at 21.
                if (items.Count > MaxMessageCout) {
                    items.RemoveAt(items.Count - 1);
                }
                if (items.Count == 0) {
                    items.Add(item);
                } else {
                    // Finds the first item older than the new one and inserts before it, keeping
                    // the list newest-first. An item equal in time to an existing one goes after
                    // it, and one older than all items is appended. For example, a 10:05 item in a
                    // list of 10:07, 10:03 lands at index 1.
                    int index = 0;
                    bool search = false;
                    for (int i = 0; i < items.Count; i++) {
                        // Convert.ToDateTime throws on a msgId that is not a date string; the
                        // outer catch then drops the item silently.
                        DateTime d1 = Convert.ToDateTime(item.Mseeage.msgId);
                        DateTime d2 = Convert.ToDateTime(items[i].Mseeage.msgId);

                        if (d1.Subtract(d2).TotalMilliseconds > 0) {
                            index = i;
                            search = true;
                            break;
                        }
                    }
                    if (search) {
                        items.Insert(index, item);
                    } else {
                        items.Add(item);
                    }
                }
                Invalidate();
            } catch (Exception) {
            }

        }

        /// <summary>
        /// Removes friend and group items only; it does not repaint, so callers must call
        /// RefreshItem or Invalidate afterwards.
        /// </summary>
        public void ClearPersonChat() {
            for (int i = 0; i < items.Count; i++) {
                if (items[i].Mseeage.msgType == (int)MessageType.FriendMessage || items[i].Mseeage.msgType == (int)MessageType.GroupMessage) {
                    items.RemoveAt(i);
                    i--;
                }
            }
        }
        /// <summary>
        /// Removes robot items and scrolls back to the top, without a repaint of its own.
        /// </summary>
        public void ClearRobotChat() {
            for (int i = 0; i < items.Count; i++) {
                if (items[i].Mseeage.msgType == (int)MessageType.RobotMessage) {
                    items.RemoveAt(i);
                    i--;
                }
            }
            chatVScroll.Value = 0;
        }

        /// <summary>
        /// Marks every unanswered remote-desk request from this member with the given status and
        /// disables its buttons. Each repaint uses the scroll offset from before the reset to 0 at
        /// the end.
        /// </summary>
        public void UpdateRemoteDesk(string memid, string status) {
            for (int i = 0; i < items.Count; i++) {
                if ((items[i].ContentType == MessageNoticeItem.SendOrReceiveContentType.RemoteDeskRequest) && (items[i].Mseeage.FirstSenderID == memid) && string.IsNullOrEmpty(items[i].HandleEventstate)) {
                    items[i].HandleEventstate = status;
                    #region
                    items[i].AcceptRect = new Rectangle(0, 0, 0, 0);
                    items[i].DenyRect = new Rectangle(0, 0, 0, 0);
                    #endregion
                    this.Invalidate(new Rectangle(items[i].Bounds.X, items[i].Bounds.Y - chatVScroll.Value, items[i].Bounds.Width, items[i].Bounds.Height));
                }
            }

            chatVScroll.Value = 0;
        }

        /// <summary>
        /// Sets the read flag only on the approval item that matches the robot, company and message
        /// id together; other content types are ignored.
        /// </summary>
        public void UpdateOfficeHaveRead(string companyid,string robotid,string msgid) {
            if (items != null) {
                foreach (MessageNoticeItem model in items) {
                    if (model.Mseeage.FirstSenderID == robotid && model.Mseeage.SecondSenderID == companyid && model.Mseeage.msgId == msgid && model.ContentType == MessageNoticeItem.SendOrReceiveContentType.ExamineAndApprove) {
                        model.YuYinYiDu = true;
                        this.Invalidate(new Rectangle(model.Bounds.X, model.Bounds.Y - chatVScroll.Value, model.Bounds.Width, model.Bounds.Height));
                    }
                }
            }
        }

        #region 修改好友申请
        /// <summary>
        /// Same pattern as UpdateRemoteDesk, but for add-friend requests and without resetting the
        /// scroll position; answered requests are left alone because HandleEventstate must be
        /// empty.
        /// </summary>
        public void UpdateAddFriend(string memid, string status) {
            for (int i = 0; i < items.Count; i++) {
                if ((items[i].ContentType == MessageNoticeItem.SendOrReceiveContentType.SenAddFriendRequest) && (items[i].Mseeage.FirstSenderID == memid) && string.IsNullOrEmpty(items[i].HandleEventstate)) {
                    items[i].HandleEventstate = status;
                    #region
                    items[i].AcceptRect = new Rectangle(0, 0, 0, 0);
                    items[i].DenyRect = new Rectangle(0, 0, 0, 0);
                    #endregion
                    this.Invalidate(new Rectangle(items[i].Bounds.X, items[i].Bounds.Y - chatVScroll.Value, items[i].Bounds.Width, items[i].Bounds.Height));
                }
            }
        }

        #endregion

        /// <summary>
        /// Finds the first approval or read-receipt item by FlowApplicationFormId alone, replaces
        /// its text and returns true, or returns false if none matches; only that first match is
        /// updated.
        /// </summary>
        public bool UpdateCloudOfficeStatus(string pubid, string robotid1, string flowApplicationFormId, string content) {
            for (int i = 0; i < items.Count; i++) {
                if (items[i].ContentType == MessageNoticeItem.SendOrReceiveContentType.ExamineAndApprove || items[i].ContentType == MessageNoticeItem.SendOrReceiveContentType.ExamineAndHaveRead) {
                    if (items[i].FlowApplicationFormId == flowApplicationFormId) {
                        items[i].MessageContent = content;
                        this.Invalidate(new Rectangle(items[i].Bounds.X, items[i].Bounds.Y - chatVScroll.Value, items[i].Bounds.Width, items[i].Bounds.Height));
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike the group "quit" handling in AddNewItem, this removes group-type items only, and
        /// repaints only if something was actually removed.
        /// </summary>
        public void DeleteGroupItem(string groupid) {
            bool removed = false;
            for (int i = 0; i < items.Count; i++) {
                if (items[i].Mseeage.msgType == (int)MessageType.GroupMessage && items[i].Mseeage.SecondSenderID == groupid) {
                    removed = true;
                    items.RemoveAt(i);
                    i--;
                }
            }
            if (removed) {
                Invalidate();
            }
        }

        /// <summary>
        /// Removes friend-type items from this member, repainting only when at least one was
        /// removed.
        /// </summary>
        public void DeleteFriendItem(string memid) {
            bool removed = false;
            for (int i = 0; i < items.Count; i++) {
                if (items[i].Mseeage.msgType == (int)MessageType.FriendMessage && items[i].Mseeage.FirstSenderID == memid) {
                    removed = true;
                    items.RemoveAt(i);
                    i--;
                }
            }
            if (removed) {
                Invalidate();
            }
        }

        #region 修改文件状态
        /// <summary>
        /// cancel true marks the transfer stopped, which also makes UpdateDownLoadPercent ignore
        /// later progress for it. Every matching file, folder or video item is updated, each with a
        /// full repaint.
        /// </summary>
        public void UpdateFileTransferState(string msgid, bool cancel) {
            foreach (MessageNoticeItem item in this.items) {
                if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.File || item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Folder || item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Video) {

                    if (item.Mseeage.msgId == msgid) {
                        if (cancel) {
                            item.FileTransferState = TransferState.StopDownloading;
                        } else {
                            item.FileTransferState = TransferState.Downloading;
                        }
                        this.Invalidate();
                    }
                }
            }
        }
        #endregion

        #region 修改联系人头像图片
        /// <summary>
        /// A null image is ignored; otherwise every friend-request, share or card item with this
        /// msgId gets the image and a repaint of its own rectangle.
        /// </summary>
        public void UpdateContentImage(string msgid, Image img) {
            if (img != null) {
                for (int i = 0; i < this.items.Count; i++) {
                    if ((this.items[i].ContentType == MessageNoticeItem.SendOrReceiveContentType.SenAddFriendRequest) || this.items[i].ContentType == MessageNoticeItem.SendOrReceiveContentType.ContentShare || this.items[i].ContentType == MessageNoticeItem.SendOrReceiveContentType.Card) {
                        if (this.items[i].Mseeage.msgId == msgid) {
                            this.items[i].ContentImage = img;
                            this.Invalidate(new Rectangle(items[i].Bounds.X, items[i].Bounds.Y - chatVScroll.Value, items[i].Bounds.Width, items[i].Bounds.Height));
                        }
                    }
                }
            }
        }
        #endregion

        #region 修改图片 视频 文件详细信息
        /// <summary>
        /// Applies the data for the first item with this msgId and returns after a picture or cover
        /// update. A voice item only gets its duration, with no repaint and no return, so the loop
        /// keeps scanning.
        /// </summary>
        public void UpdateConetntImageOrVoice(string msgid, Image imgcover, int voicetime, string fullpath) {
            foreach (MessageNoticeItem item in this.items) {
                if (item.Mseeage.msgId == msgid) {
                    // Video takes its file path first, then falls into the cover-image branch
                    // below in the same pass.
                    if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Video) {
                        item.FullFilePath = fullpath;
                    }
                    if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.VoiceContent) {
                        item.VoiceTimer = voicetime.ToString();
                    } else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Card || item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Video || item.ContentType == MessageNoticeItem.SendOrReceiveContentType.FilePic) {
                        item.ContentImage = imgcover;
                        this.Invalidate(new Rectangle(item.Bounds.X, item.Bounds.Y - chatVScroll.Value, item.Bounds.Width, item.Bounds.Height));
                        return;
                    } else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Gif ||
                               item.ContentType == MessageNoticeItem.SendOrReceiveContentType.PictureContent ||
                               item.ContentType == MessageNoticeItem.SendOrReceiveContentType.PictureMap) {
                        // A null picture is ignored, so the item keeps whatever image it already
                        // had.
                        if (imgcover == null) {
                            return;
                        }
                        item.ContentImage = imgcover;
                        if (item.ContentType != MessageNoticeItem.SendOrReceiveContentType.PictureMap) {
                            // A probe instance reads the frame count: more than one frame re-types
                            // the item as Gif and starts a fresh animation, stopping any earlier
                            // one first; a single frame stops any animation and re-types it as a
                            // still picture.
                            AnimateImage image = new AnimateImage(imgcover);
                            if (image.FrameCount > 1) {
                                if (item.ImgAnimate != null) {
                                    item.ImgAnimate.Stop();
                                }
                                item.ImgAnimate = new AnimateImage(imgcover);
                                item.ImgAnimate.OnFrameChanged += new EventHandler<EventArgs>(item.image_OnFrameChanged);
                                item.ContentType = MessageNoticeItem.SendOrReceiveContentType.Gif;
                                item.ImgAnimate.Play();
                            } else {
                                if (item.ImgAnimate != null) {
                                    item.ImgAnimate.Stop();
                                }
                                item.ContentType = MessageNoticeItem.SendOrReceiveContentType.PictureContent;
                            }
                        }
                        // The picture size changes the row height, so the whole control is
                        // repainted instead of just the old rectangle.
                        item.ImagePicSize = new Size(imgcover.Width, imgcover.Height);
                        this.Invalidate();
                        return;
                    }
                }
            }
        }
        #endregion

        #region 下载进度
        /// <summary>
        /// Applies a progress or state report to the file, folder, video or picture-file item with
        /// this msgId. A percent below 1 is treated as in-progress before any success state is
        /// checked.
        /// </summary>
        public void UpdateDownLoadPercent(string msgid, double percent, string savepath, string savefilename, TransferState state) {
            foreach (MessageNoticeItem item in this.items) {
                if ((item.ContentType == MessageNoticeItem.SendOrReceiveContentType.File ||
                     item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Folder ||
                     item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Video || item.ContentType == MessageNoticeItem.SendOrReceiveContentType.FilePic)) {

                    // Items that were stopped ignore further reports, so late progress from a
                    // cancelled transfer can't restart its display.
                    if (item.FileTransferState == TransferState.StopUploading ||
                        item.FileTransferState == TransferState.StopDownloading ||
                        item.FileTransferState == TransferState.StopZip) {
                        continue;
                    }
                    // The state is captured before it is overwritten, to tell a state change from
                    // a plain progress tick.
                    var oldstate = item.FileTransferState;

                    if (item.Mseeage.msgId == msgid) {
                        item.FileTransferState = state;
                        if (state == TransferState.DownloadFailed || state == TransferState.UploadFailed) {
                            this.Invalidate();
                        } else if (state == TransferState.FileExpiry) {
                            this.Invalidate();
                        } else if (percent < 1) {
                            item.LoadingPercent = percent;
                            // A state change can change how the row is drawn, so the whole control
                            // repaints. A plain tick, e.g. Downloading at 0.45 after Downloading
                            // at 0.40, repaints only this row.
                            if (oldstate != state) {
                                //状态发生变化
                                Invalidate();
                            } else {
                                this.Invalidate(new Rectangle(item.Bounds.X, item.Bounds.Y - chatVScroll.Value, item.Bounds.Width, item.Bounds.Height));
                            }
                        } else if (state == TransferState.DownloadSuccess) {
                            // A finished folder download goes on to extraction: the state becomes
                            // Unzip with progress reset to 0, and the save path is taken only when
                            // Unzip is reported below.
                            if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Folder) {
                                item.FileTransferState = TransferState.Unzip;
                                item.LoadingPercent = 0;
                                this.Invalidate(new Rectangle(item.Bounds.X, item.Bounds.Y - chatVScroll.Value, item.Bounds.Width, item.Bounds.Height));
                            } else {
                                item.FileTransferState = TransferState.DownloadSuccess;
                                item.FullFilePath = savepath;
                                item.FileName = savefilename;
                                this.Invalidate();
                            }
                        } else if (state == TransferState.UploadSuccess) {
                            item.FileTransferState = TransferState.UploadSuccess;
                            this.Invalidate();
                        } else if (state == TransferState.Unzip) {
                            // An Unzip report at 1 or above means extraction has finished, so the
                            // folder is shown as downloaded at its saved path.
                            item.FileTransferState = TransferState.DownloadSuccess;
                            item.FullFilePath = savepath;
                            item.FileName = savefilename;
                            this.Invalidate();
                        } else if (state == TransferState.Zip) {
                            item.FileTransferState = TransferState.Zip;
                            item.LoadingPercent = 0;
                            this.Invalidate(new Rectangle(item.Bounds.X, item.Bounds.Y - chatVScroll.Value, item.Bounds.Width, item.Bounds.Height));
                        }
                    }
                }
            }
        }
        #endregion
    }
}
