/*
 * Paints a scrollable chat transcript. An optional loading or "more" line sits at the top,
 * followed by each message, drawn either as a centred line of text or as a head image beside a
 * coloured bubble holding text, emoji, links or a scaled image. OnPaint lays messages out from top
 * to bottom in content coordinates and stores each item's Bounds, HeadRect, TextRect, link and
 * like rectangles. It then passes the total height to the scroll bar and applies any pending
 * RealVScrollPos. Mouse handlers drive the scroll bar, and OnMouseClick shifts the point by the
 * scroll offset and hit-tests the stored rectangles to raise ClickVScroll. The Update methods find
 * a message by id, change it and repaint.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using _ChatPanel;
using _ChatPanel.Chatpanel11;
using _ChatPanel.ResourceTool;

namespace _CustomChatPanel
{
    /// <summary>
    /// 聊天消息面板：自绘 ChatListItem11 消息（时间行、收发气泡、图片、文件），
    /// 顶部可显示“加载中/查看更多”，点击消息上的元素通过 ClickVScroll 通知窗体。
    /// </summary>
    public class _ChatPanel11 : Control
    {
        /// <summary>
        /// Several members share a meaning: LoadingOrMoreText maps them onto the same few top
        /// lines, and any member it does not list draws no top line.
        /// </summary>
        public enum ShowLoadingOrMoreType
        {
            None,
            Loading,
            More,
            HiddenLoadingAndMore,
            ShowLoadingMore,
            NoLoadingMore,
            LoadingMore,
            ShowMore,
            ShowMaxCountMsg,
            ShowLoading,
            NoMoreMessage,
            LoadingMoreNoMore,
            show_loading,
            TCPDisconnect,
            SHOW_NONE,
            SHOW_MORE,
            Nothing,
            LodingFail,
            LoadFailToNoRecord,
            Finish,
            ViewShowMore = More,
            NoMore = NoMoreMessage
        }

        /// <summary>
        /// Values carried in ChatPanelClickEventArgs.clicktype. An alias assigned from an earlier
        /// member has the same underlying value, so comparing against either name matches both.
        /// </summary>
        public enum ChatPanelClickType
        {
            None, HeadImage, Image, RawImageShow, ImageShow, MyAndOthersImage,
            Url, OpenUrl, LinkHasRelatedHttp, OpenExamApproveDetail, ClickApproval, ClickTask,
            PlaySound, Voice, VoiceClick, VoicePlay,
            DownLoad, DownLoadFile, DownloadDirectory, CancelFileTransfer, ContinueUpload, FileResend,
            FailedResend, OpenFile, OpenFolder, RopenDirectory, RopenPathSelect, SaveAs, FileCopy,
            CopyFileOrDirectory, Copy, CopyString, OpenCopy, PlayVideo, OpenVedio, WhetherVideoExit,
            ViewMap, MyMapAddress, LocationView, View, QueryAndShowCard, PersonCardClick,
            CompanyCardClick, ClickCompanyHeadImage, ClickPennerHead, DianZan,
            ClickDianZan, ClickSubmitDianZan, ChatPanelAtTa, ChatPanelLookHistory, ChangeName,
            ClickMaxCountMsg, ClickMoreReusltMsg, UpdateChat, MouseDoubleClick,
            LableTipContent, RetopBtn, onlyTitleClick,
            // RobotChat 用这些名字读面板上同样的元素
            ClickUsehead = HeadImage,
            ImageLoadCompleted = MyAndOthersImage,
            ClickVoice = VoiceClick,
            ClickMap = MyMapAddress,
            UpdataHistoryChat = RetopBtn,
            复制剪切板 = Copy,
            复制打开 = OpenCopy,
            开始视频播放 = PlayVideo,
            打开外部地址 = OpenUrl,
            打开审批 = OpenExamApproveDetail,
            打开文件 = OpenFile,
            打开目录 = OpenFolder,
            断点续传 = ContinueUpload,
            查看公司名片 = CompanyCardClick,
            查看原图 = RawImageShow,
            查看地理定位 = ViewMap,
            另存为名片,
            开始录音,
            断点下载,
            断点待传,
            查看器企名片,
            链接悬浮
        }

        public enum VScrollPos
        {
            TOP,
            Bottom,
            BOTTOM,
            bottom
        }

        /// <summary>
        /// 点击消息面板上元素的参数；Args 按点击类型装路径、链接、坐标或名片 id。
        /// </summary>
        public class ChatPanelClickEventArgs : EventArgs
        {
            public ChatPanelClickType clicktype = ChatPanelClickType.None;
            public string Args = "";
            public string msgid = "";
            public string memid = "";
            public string cardname = "";
            public string cardphone = "";
            public Image img;
            public int ImageIndex = 0;
            public string ImgPath = "";
            public bool IsFile = false;
            public bool IsMyself = false;
            public bool Cancel = false;

            /// <summary>
            /// Text constructor: Args holds the path, URL or other string, and IsMyself marks the
            /// clicked item as one's own.
            /// </summary>
            public ChatPanelClickEventArgs(ChatPanelClickType type, string args, bool isMyself)
            {
                this.clicktype = type;
                this.Args = args;
                this.IsMyself = isMyself;
            }

            /// <summary>
            /// Card constructor: Args and memid both receive the member id.
            /// </summary>
            public ChatPanelClickEventArgs(ChatPanelClickType type, string memid1, string cardname1, string cardphone1)
            {
                this.clicktype = type;
                this.Args = memid1;
                this.memid = memid1;
                this.cardname = cardname1;
                this.cardphone = cardphone1;
            }

            /// <summary>
            /// Image constructor: Args stays empty, and ImageIndex is the image's position in the
            /// panel's picture list.
            /// </summary>
            public ChatPanelClickEventArgs(ChatPanelClickType type, Image img1, int imageIndex, string imgPath)
            {
                this.clicktype = type;
                this.img = img1;
                this.ImageIndex = imageIndex;
                this.ImgPath = imgPath;
            }
        }

        public delegate void ClickVScrollHandler(object sender, ChatPanelClickEventArgs e);

        /// <summary>
        /// 点击消息上的头像、图片、文件、链接或顶部的“查看更多”时触发。
        /// </summary>
        public event ClickVScrollHandler ClickVScroll;

        /// <summary>
        /// 消息集合，增删后面板重绘。机器人的回答也在后台线程加入，所以增删加锁，枚举的是当时的副本，
        /// 绘制时不会遇到集合已改动。
        /// </summary>
        public class ChatListItem11Collection : IEnumerable
        {
            /// <summary>
            /// Add, Remove, Clear and the enumerator all lock on this list object.
            /// </summary>
            private List<ChatListItem11> list = new List<ChatListItem11>();
            private _ChatPanel11 owner;

            public ChatListItem11Collection(_ChatPanel11 owner)
            {
                this.owner = owner;
            }

            public int Count
            {
                get { return list.Count; }
            }

            public ChatListItem11 this[int index]
            {
                get { return list[index]; }
                set { list[index] = value; }
            }

            public void Add(ChatListItem11 item)
            {
                // The item is tied to this panel before it can appear in any enumeration.
                item.OwnerChatListBox = owner;
                lock (list) list.Add(item);
                // Every change queues a repaint; layout happens only in OnPaint.
                owner.Invalidate();
            }

            public void Remove(ChatListItem11 item)
            {
                lock (list) list.Remove(item);
                owner.Invalidate();
            }

            public void Clear()
            {
                lock (list) list.Clear();
                owner.Invalidate();
            }

            public IEnumerator GetEnumerator()
            {
                // Enumerates a snapshot array, so items added during a foreach in painting or
                // click handling only show up in the next enumeration.
                lock (list) return list.ToArray().GetEnumerator();
            }
        }

        /// <summary>
        /// Shared with the scroll bar; its Value is the vertical offset used both for painting and
        /// for mapping mouse points into content coordinates.
        /// </summary>
        internal ChatListVScroll chatVScroll;
        private ChatListItem11Collection items;
        private ShowLoadingOrMoreType m_ShowLoadingOrMore = ShowLoadingOrMoreType.None;
        private RightMenuState m_ShowRightMenu = RightMenuState.Init;
        private Font contentFont = new Font("微软雅黑", 10.5F);
        // 表情占一个空白字的位置，文字末尾的也要量进去
        private StringFormat contentFormat = new StringFormat(StringFormatFlags.MeasureTrailingSpaces);
        private Font nickFont = new Font("微软雅黑", 9F);
        private Color colorSend = Color.FromArgb(0x1e, 0xc9, 0xd5);
        private Color colorReceive = Color.FromArgb(0xee, 0xee, 0xee);
        private Color fontColor = Color.Black;
        private Color sendFontColor = Color.White;
        private int topMargin = 10;
        /// <summary>
        /// The top line's rectangle in content coordinates, rebuilt on every paint and Empty when
        /// no line is shown.
        /// </summary>
        private Rectangle moreRect = Rectangle.Empty;
        /// <summary>
        /// The message under the last left click.
        /// </summary>
        private ChatListItem11 m_SelectItem;

        public bool m_EnterFocus = false;
        public bool ShowNickName = false;
        public bool FirstLoad = false;
        public bool LoadingActive = false;
        public bool EnableDropDown = true;
        public int ImageWidth = 38;
        public int TenthIndex = 0;
        /// <summary>
        /// Wheel scrolling and slider dragging clear this, so a bottom-follow or jump request does
        /// not undo the user's scroll on the next paint.
        /// </summary>
        public string RealVScrollPos = "";
        public string SelectText = "";
        public string SelectMsgid = "";
        /// <summary>
        /// 语音消息的图标（发出、收到），1 到 3 为播放时轮换的三帧。
        /// </summary>
        public Image SendYuYinImage;
        public Image SendYuYinImage1;
        public Image SendYuYinImage2;
        public Image SendYuYinImage3;
        public Image ReceiveYuYinImage;
        public Image ReceiveYuYinImage1;
        public Image ReceiveYuYinImage2;
        public Image ReceiveYuYinImage3;
        public Image LinkImage;
        public Image ImageFaile;
        public Image DianZanImage;

        public _ChatPanel11()
        {
            // Repainting on resize is needed because every item rectangle depends on Width.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.BackColor = Color.FromArgb(0xf5, 0xf5, 0xf5);
            items = new ChatListItem11Collection(this);
            chatVScroll = new ChatListVScroll(this);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChatListItem11Collection Items
        {
            get { return items; }
        }

        public ShowLoadingOrMoreType ShowLoadingOrMore
        {
            get { return m_ShowLoadingOrMore; }
            // Repaints so the top line changes immediately.
            set { m_ShowLoadingOrMore = value; Invalidate(); }
        }

        public RightMenuState ShowRightMenu
        {
            get { return m_ShowRightMenu; }
            set { m_ShowRightMenu = value; }
        }

        public bool EnterFocus
        {
            get { return m_EnterFocus; }
            set { m_EnterFocus = value; }
        }

        public Color ColorSendContent
        {
            get { return colorSend; }
            set { colorSend = value; Invalidate(); }
        }

        public Color ColorReceiveContent
        {
            get { return colorReceive; }
            set { colorReceive = value; Invalidate(); }
        }

        /// <summary>
        /// 发出消息的文字颜色（气泡底色是 ColorSendContent）。
        /// </summary>
        public Color ColorSendContent1
        {
            get { return sendFontColor; }
            set { sendFontColor = value; Invalidate(); }
        }

        /// <summary>
        /// 收到消息的文字颜色（气泡底色是 ColorReceiveContent）。
        /// </summary>
        public Color ColorReceiveContent1
        {
            get { return fontColor; }
            set { fontColor = value; Invalidate(); }
        }

        public Color ScrollBackColor
        {
            get { return chatVScroll.BackColor; }
            set { chatVScroll.BackColor = value; }
        }

        public Color ScrollSliderDefaultColor
        {
            get { return chatVScroll.SliderDefaultColor; }
            set { chatVScroll.SliderDefaultColor = value; }
        }

        public Color ScrollSliderDownColor
        {
            get { return chatVScroll.SliderDownColor; }
            set { chatVScroll.SliderDownColor = value; }
        }

        public Color ScrollSliderInColor
        {
            get { return chatVScroll.SlideInColor; }
            set { chatVScroll.SlideInColor = value; }
        }

        /// <summary>
        /// 清空消息并回到顶部。
        /// </summary>
        public void Init()
        {
            items.Clear();
            // The setter clamps against the previous VirtualHeight, but 0 is always within range.
            chatVScroll.Value = 0;
            SelectText = "";
            SelectMsgid = "";
            Invalidate();
        }

        public void SetFont(Font font, Color col)
        {
            // Bubble sizes come from measuring with this font, so they change at the next paint.
            contentFont = font;
            fontColor = col;
            Invalidate();
        }

        public string getSelectText()
        {
            return SelectText;
        }

        /// <summary>
        /// Linear search over a snapshot; if several items share an id, the first in order wins.
        /// </summary>
        private ChatListItem11 Find(string msgid)
        {
            foreach (ChatListItem11 item in items)
            {
                if (item.MsgID == msgid)
                {
                    return item;
                }
            }
            return null;
        }

        public void DeleteOneRecord(string msgid)
        {
            ChatListItem11 item = Find(msgid);
            if (item != null)
            {
                items.Remove(item);
            }
        }

        /// <summary>
        /// 该消息当前是否在可见区域内。
        /// </summary>
        public bool GetIsInShowRegion(string msgid)
        {
            ChatListItem11 item = Find(msgid);
            if (item == null)
            {
                return false;
            }
            Rectangle r = item.Bounds;
            // Bounds are in content coordinates, so the offset is subtracted; any overlap counts.
            // With Value 300 and Height 400, an item spanning 650 to 720 is in view, while one
            // starting at 700 is not.
            return r.Bottom - chatVScroll.Value > 0 && r.Top - chatVScroll.Value < Height;
        }

        /// <summary>
        /// 所有图片消息的图片，ImgPath 带回对应的文件路径。
        /// </summary>
        public List<Image> GetAllImage(ref List<string> ImgPath)
        {
            List<Image> list = new List<Image>();
            // The ref argument is replaced with a new list, and its paths line up by index with
            // the returned images.
            ImgPath = new List<string>();
            foreach (ChatListItem11 item in items)
            {
                if (item.ContentType == ChatListItem11.SendOrReceiveContentType.PictureContent && item.ContentImage != null)
                {
                    list.Add(item.ContentImage);
                    ImgPath.Add(item.FullFilePath);
                }
            }
            return list;
        }

        public void UpdateSendMessageSuccess(int success, string msgid, string newmsgid)
        {
            ChatListItem11 item = Find(msgid);
            if (item != null)
            {
                item.Success = success;
                // After a non-empty newmsgid is applied, later lookups must use the new id.
                if (!string.IsNullOrEmpty(newmsgid))
                {
                    item.MsgID = newmsgid;
                }
                Invalidate();
            }
        }

        public void UpdateSenderHeadImage(Image headimg, string sender)
        {
            foreach (ChatListItem11 item in items)
            {
                if (item.Memid == sender)
                {
                    item.HeadImage = headimg;
                }
            }
            Invalidate();
        }

        public void UpdatenNickName(string sender, string nickname)
        {
            foreach (ChatListItem11 item in items)
            {
                if (item.Memid == sender)
                {
                    item.Nickname = nickname;
                }
            }
            Invalidate();
        }

        public void UpdateConetntImageOrVoice(string msgid, Image img, int voicetime, string fullpath)
        {
            ChatListItem11 item = Find(msgid);
            if (item != null)
            {
                if (img != null)
                {
                    item.ContentImage = img;
                }
                // The duration is written for every content type, not only voice.
                item.VoiceTimer = voicetime;
                // 图片文件和视频只换封面，FullFilePath 仍是文件本身
                if (item.ContentType != ChatListItem11.SendOrReceiveContentType.FilePic && item.ContentType != ChatListItem11.SendOrReceiveContentType.Video)
                {
                    // For other types, the path is replaced even when fullpath is empty.
                    item.FullFilePath = fullpath;
                }
                Invalidate();
            }
        }

        public void UpdateContentShareImage(Image img, string msgid)
        {
            ChatListItem11 item = Find(msgid);
            if (item != null)
            {
                item.ContentImage = img;
                Invalidate();
            }
        }

        public void UpdateVideoCover(string msgid, Image img)
        {
            UpdateContentShareImage(img, msgid);
        }

        public void UpdateDownLoadPercent(string msgid, double percent, string fullpath, string filename, TransferState state, Image img = null)
        {
            ChatListItem11 item = Find(msgid);
            if (item != null)
            {
                item.LoadingPercent = percent;
                // An empty path or file name keeps the current value, while the percent and state
                // are always overwritten.
                if (!string.IsNullOrEmpty(fullpath))
                {
                    item.FullFilePath = fullpath;
                }
                if (!string.IsNullOrEmpty(filename))
                {
                    item.FileName = filename;
                }
                item.FileTransferState = state;
                if (img != null)
                {
                    item.ContentImage = img;
                }
                Invalidate();
            }
        }

        public void UpdateFileTransferState(string msgid, bool cancel)
        {
            ChatListItem11 item = Find(msgid);
            if (item != null)
            {
                if (cancel)
                {
                    // The stop state depends on direction: PcSend means an upload, otherwise a
                    // download. A false cancel only repaints.
                    item.FileTransferState = item.PcSend ? TransferState.StopUploading : TransferState.StopDownloading;
                }
                Invalidate();
            }
        }

        public void UpdateOfficeHaveRead(string msgid)
        {
            Invalidate();
        }

        public bool UpdateCloudOfficeStatus(string companyid, string robotid, string flowApplicationFormId, string content)
        {
            // Every item with a matching form id is updated, and the result tells whether any was
            // found.
            bool found = false;
            foreach (ChatListItem11 item in items)
            {
                if (item.FlowApplicationFormId == flowApplicationFormId)
                {
                    item.OfficetTitle = content;
                    found = true;
                }
            }
            Invalidate();
            return found;
        }

        public void StopPlaySound()
        {
        }

        #region 绘制

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // Items are laid out and drawn in content coordinates; this shift moves them up by the
            // scroll offset.
            g.TranslateTransform(0, -chatVScroll.Value);
            // The layout starts one margin down, and OnPaint adds another topMargin after every
            // drawn block.
            int y = topMargin;
            moreRect = Rectangle.Empty;
            string more = LoadingOrMoreText();
            if (more != null)
            {
                SizeF s = g.MeasureString(more, nickFont);
                // Centred horizontally, with one pixel added to width and height so truncating the
                // measured size cannot clip it.
                moreRect = new Rectangle((int)(Width - s.Width) / 2, y, (int)s.Width + 1, (int)s.Height + 1);
                using (SolidBrush sb = new SolidBrush(Color.FromArgb(0x3f, 0x92, 0xa2)))
                {
                    // Drawn in the same link colour as Tip, ViewHistory and ShowMore rows, which
                    // click the same way.
                    g.DrawString(more, nickFont, sb, moreRect.Location);
                }
                y = moreRect.Bottom + topMargin;
            }
            // Text wraps at three fifths of the width, with a 60-pixel minimum; a 500-wide panel
            // wraps at 300.
            int maxText = Math.Max(60, Width * 3 / 5);
            foreach (ChatListItem11 item in items)
            {
                y = DrawItem(g, item, y, maxText) + topMargin;
            }
            // The translation is removed so the scroll bar draws in control coordinates.
            g.ResetTransform();
            // The total height includes the trailing margin. Setting it re-clamps Value, so when
            // messages are removed the view moves back within range.
            chatVScroll.VirtualHeight = y;
            if (chatVScroll.ShouldBeDraw)
            {
                chatVScroll.ReDrawScroll(g);
            }
            base.OnPaint(e);
            // Runs only after this paint's layout has set the item rectangles and the height that
            // the target offsets depend on.
            KeepVScrollPos();
        }

        /// <summary>
        /// RealVScrollPos 为 "1" 时停在最新（最底）的消息；为某条消息的 id 时（向前加载后）
        /// 让那条消息回到顶部，只做一次。位置变了就再画一次。
        /// </summary>
        private void KeepVScrollPos()
        {
            int value = chatVScroll.Value;
            if (RealVScrollPos == "1")
            {
                // Asking for the full height is clamped to VirtualHeight minus Height, the
                // bottom-most offset. The mode is left on, so later paints keep following new
                // messages.
                chatVScroll.Value = chatVScroll.VirtualHeight;
            }
            else if (!string.IsNullOrEmpty(RealVScrollPos))
            {
                ChatListItem11 item = Find(RealVScrollPos);
                if (item != null)
                {
                    // Places the item's top one margin below the panel's top edge. The request is
                    // cleared afterwards, so it applies only once, even when the id is not found.
                    chatVScroll.Value = item.Bounds.Y - topMargin;
                }
                RealVScrollPos = "";
            }
            if (chatVScroll.Value != value)
            {
                // A changed offset needs a second paint; when nothing changed no repaint is
                // queued, so painting does not loop.
                Invalidate();
            }
        }

        private string LoadingOrMoreText()
        {
            switch (m_ShowLoadingOrMore)
            {
                case ShowLoadingOrMoreType.Loading:
                case ShowLoadingOrMoreType.ShowLoading:
                case ShowLoadingOrMoreType.ShowLoadingMore:
                case ShowLoadingOrMoreType.LoadingMore:
                case ShowLoadingOrMoreType.show_loading:
                    return "正在加载...";
                case ShowLoadingOrMoreType.More:
                case ShowLoadingOrMoreType.ShowMore:
                case ShowLoadingOrMoreType.SHOW_MORE:
                    return "查看更多消息";
                case ShowLoadingOrMoreType.NoMoreMessage:
                case ShowLoadingOrMoreType.LoadingMoreNoMore:
                    return "没有更多消息了";
                case ShowLoadingOrMoreType.LodingFail:
                    return "加载失败";
                default:
                    return null;
            }
        }

        /// <summary>
        /// 自己的消息（Send、刚发出的 item、重载后的 System 等）画在右边，对方的（Receive、Other）在左边；
        /// End/Blank/EmptyMessage 是空行；时间、提示、“查看更多消息”等画成居中的一行字。
        /// </summary>
        private int DrawItem(Graphics g, ChatListItem11 item, int y, int maxText)
        {
            bool send = false;
            switch (item.messageType)
            {
                case ChatListItem11.MessageType.End:
                case ChatListItem11.MessageType.Blank:
                case ChatListItem11.MessageType.EmptyMessage:
                    // Zero-height rows take no space, but OnPaint still adds a topMargin after
                    // them.
                    item.Bounds = new Rectangle(0, y, Width, 0);
                    return y;
                case ChatListItem11.MessageType.Send:
                case ChatListItem11.MessageType.item:
                case ChatListItem11.MessageType.System:
                case ChatListItem11.MessageType.Broad:
                case ChatListItem11.MessageType.JiTui:
                    send = true;
                    break;
                case ChatListItem11.MessageType.Receive:
                case ChatListItem11.MessageType.Other:
                    break;
                default:
                    // Any other type is drawn as centred small text. Tip, ViewHistory and ShowMore
                    // use the link colour, and OnMouseClick treats them as requests for more
                    // history.
                    bool more = item.messageType == ChatListItem11.MessageType.Tip || item.messageType == ChatListItem11.MessageType.ViewHistory
                        || item.messageType == ChatListItem11.MessageType.ShowMore;
                    SizeF s = g.MeasureString(item.MessageContent, nickFont);
                    Rectangle r = new Rectangle(0, y, Width, (int)s.Height + 2);
                    using (SolidBrush sb = new SolidBrush(more ? Color.FromArgb(0x3f, 0x92, 0xa2) : Color.Gray))
                    {
                        g.DrawString(item.MessageContent, nickFont, sb, (Width - s.Width) / 2, y);
                    }
                    item.Bounds = r;
                    return r.Bottom;
            }
            int head = ImageWidth;
            // Sent messages put the head at the right edge, inset by RightMargin plus 8; received
            // ones put it at LeftMargin on the left.
            Rectangle headRect = send ? new Rectangle(Width - item.RightMargin - head - 8, y, head, head)
                                      : new Rectangle(item.LeftMargin, y, head, head);
            if (item.HeadImage != null)
            {
                g.DrawImage(item.HeadImage, headRect);
            }
            // HeadRect is stored even without an image, so clicks on the empty square still count
            // as head clicks.
            item.HeadRect = headRect;
            int top = y;
            if (ShowNickName && !send && !string.IsNullOrEmpty(item.Nickname))
            {
                using (SolidBrush sb = new SolidBrush(Color.Gray))
                {
                    g.DrawString(item.Nickname, nickFont, sb, headRect.Right + item.ContentLeftMargin, y);
                }
                // A shown nickname pushes the bubble down by one line plus 2 pixels; the head
                // stays where it is.
                top += nickFont.Height + 2;
            }
            Size content;
            Image img = item.ContentImage;
            string text = ContentText(item);
            // 表情占位“[表情符号N]”画成 ListEmoji 的第 N 张图，占一个字的位置（链接位置也这样数）
            Dictionary<int, int> emoji = new Dictionary<int, int>();
            int start;
            // Each pass replaces the first remaining placeholder with one full-width space, so the
            // recorded start positions already match the final text. For example, ab[表情符号3]c
            // becomes ab, a space and c, with emoji[2] = 3. A non-numeric index is stored as -1
            // and never drawn. The loop stops at a placeholder with no closing bracket, and
            // without ListEmoji1 placeholders stay as text.
            while (text != null && item.ListEmoji1 != null && (start = text.IndexOf("[表情符号")) >= 0 && text.IndexOf("]", start) > 0)
            {
                int end = text.IndexOf("]", start);
                int n;
                emoji[start] = int.TryParse(text.Substring(start + 5, end - start - 5), out n) ? n : -1;
                text = text.Remove(start, end - start + 1).Insert(start, "\u3000");
            }
            if (img != null && text == null)
            {
                // An image without text is scaled so its longer side fits 200 pixels and is never
                // enlarged: 800x400 becomes 200x100, while 150x90 stays as it is.
                float k = Math.Min(1f, 200f / Math.Max(img.Width, img.Height));
                content = new Size((int)(img.Width * k), (int)(img.Height * k));
            }
            else
            {
                // Width is limited to maxText so long text wraps; null text is measured as empty.
                SizeF s = g.MeasureString(text ?? "", contentFont, maxText, contentFormat);
                content = new Size((int)s.Width + 1, (int)s.Height + 1);
            }
            int pad = 8;
            // A sent bubble ends ContentLeftMargin to the left of the head; a received one starts
            // that far to the right of it. The padding is 8 pixels on every side.
            int bx = send ? headRect.Left - item.ContentLeftMargin - content.Width - 2 * pad : headRect.Right + item.ContentLeftMargin;
            Rectangle bubble = new Rectangle(bx, top, content.Width + 2 * pad, content.Height + 2 * pad);
            using (SolidBrush sb = new SolidBrush(send ? colorSend : colorReceive))
            {
                g.FillRectangle(sb, bubble);
            }
            Rectangle inner = new Rectangle(bubble.X + pad, bubble.Y + pad, content.Width, content.Height);
            if (img != null && text == null)
            {
                g.DrawImage(img, inner);
            }
            else
            {
                using (SolidBrush sb = new SolidBrush(send ? sendFontColor : fontColor))
                {
                    g.DrawString(text ?? "", contentFont, sb, inner, contentFormat);
                }
                foreach (KeyValuePair<int, int> at in emoji)
                {
                    // Each emoji image is drawn over the rectangle measured for the space
                    // character that replaced its placeholder.
                    RectangleF[] r = CharRects(g, text, inner, at.Key, at.Key);
                    // Indices of -1 or beyond ListEmoji1 draw nothing, leaving only the space.
                    if (r.Length > 0 && at.Value >= 0 && at.Value < item.ListEmoji1.Count)
                    {
                        g.DrawImage(item.ListEmoji1[at.Value].Image, r[0]);
                    }
                }
                // 文字里的链接：ReleatedUrlLocationIndex 的第 n 段（首尾字的位置）画在哪里记入 ReleatedRectUrl[n]，点击时用
                int link = 0;
                foreach (KeyValuePair<int, int> range in item.ReleatedUrlLocationIndex)
                {
                    // Link n gets rectangles only when ReleatedRectUrl already holds a list for n
                    // and its end position falls inside the rendered text; the list is refilled on
                    // every paint.
                    if (item.ReleatedRectUrl.ContainsKey(link) && text != null && range.Value < text.Length)
                    {
                        item.ReleatedRectUrl[link].Clear();
                        item.ReleatedRectUrl[link].AddRange(CharRects(g, text, inner, range.Key, range.Value));
                    }
                    link++;
                }
            }
            // Content clicks hit-test the whole bubble, padding included.
            item.TextRect = bubble;
            int bottom = Math.Max(headRect.Bottom, bubble.Bottom);
            // 带 AnswerUrl（还没赞过）的机器人回答：气泡下画点赞图，点中时发 ClickSubmitDianZan、ClickDianZan
            item.DianZanRect = Rectangle.Empty;
            if (!send && DianZanImage != null && !string.IsNullOrEmpty(item.AnswerUrl))
            {
                item.DianZanRect = new Rectangle(new Point(bubble.X, bubble.Bottom + 4), DianZanImage.Size);
                g.DrawImage(DianZanImage, item.DianZanRect);
                bottom = Math.Max(bottom, item.DianZanRect.Bottom);
            }
            // Bounds spans the full width, from the row top to the lowest of the head, the bubble
            // and the like icon.
            item.Bounds = new Rectangle(0, y, Width, bottom - y);
            return bottom;
        }

        /// <summary>
        /// 在 r 中画出的 text 里第 first 到 last 个字所占的矩形（每行一个）。
        /// </summary>
        private RectangleF[] CharRects(Graphics g, string text, Rectangle r, int first, int last)
        {
            // Cloned so that setting measurable ranges does not alter the shared format used for
            // drawing.
            using (StringFormat format = (StringFormat)contentFormat.Clone())
            using (Matrix identity = new Matrix())
            {
                // The range is inclusive: first 2 and last 5 measure four characters.
                format.SetMeasurableCharacterRanges(new[] { new CharacterRange(first, last - first + 1) });
                using (Region region = g.MeasureCharacterRanges(text, contentFont, r, format)[0])
                {
                    // The identity matrix keeps the rectangles in the same coordinates as r.
                    return region.GetRegionScans(identity);
                }
            }
        }

        /// <summary>
        /// 气泡里的文字；图片、视频封面、位置地图返回 null（画图片）。
        /// </summary>
        private static string ContentText(ChatListItem11 item)
        {
            switch (item.ContentType)
            {
                case ChatListItem11.SendOrReceiveContentType.PictureContent:
                case ChatListItem11.SendOrReceiveContentType.Gif:
                case ChatListItem11.SendOrReceiveContentType.ExpressionPackage:
                case ChatListItem11.SendOrReceiveContentType.picAndWord:
                case ChatListItem11.SendOrReceiveContentType.SendTp:
                case ChatListItem11.SendOrReceiveContentType.Video:
                case ChatListItem11.SendOrReceiveContentType.PictureMap:
                    // Shows placeholder text until the image arrives, then returns null so the
                    // image is drawn instead.
                    return item.ContentImage == null ? "[图片]" : null;
                case ChatListItem11.SendOrReceiveContentType.File:
                case ChatListItem11.SendOrReceiveContentType.Folder:
                case ChatListItem11.SendOrReceiveContentType.FilePic:
                    // FileName takes precedence when it is not empty; otherwise Filename is used.
                    return string.IsNullOrEmpty(item.FileName) ? item.Filename : item.FileName;
                case ChatListItem11.SendOrReceiveContentType.VoiceContent:
                    // The duration followed by a double quote mark.
                    return item.VoiceTimer + "\"";
                case ChatListItem11.SendOrReceiveContentType.Card:
                    return item.CardName;
                default:
                    return item.MessageContent;
            }
        }

        #endregion

        #region 鼠标

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Wheel scrolling cancels any bottom-follow or jump request.
            RealVScrollPos = "";
            // The step is one eighth of the content height, at least 1, and the wheel delta's size
            // is ignored: 2000 pixels of content scroll 250 per notch.
            int i = Math.Max(1, chatVScroll.VirtualHeight / 8);
            if (e.Delta > 0)
            {
                chatVScroll.Value -= i;
            }
            if (e.Delta < 0)
            {
                chatVScroll.Value += i;
            }
            Invalidate();
            base.OnMouseWheel(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.Focus();
            // Only a press inside the slider starts a drag, and MouseDownY seeds the first move.
            if (chatVScroll.ShouldBeDraw && chatVScroll.SliderBounds.Contains(e.Location))
            {
                chatVScroll.IsMouseDown = true;
                chatVScroll.MouseDownY = e.Y;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (chatVScroll.IsMouseDown)
            {
                RealVScrollPos = "";
                // Moves the offset by the drag distance and invalidates the panel.
                chatVScroll.MoveSliderFromLocation(e.Y);
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Releasing the button anywhere ends the drag.
            chatVScroll.IsMouseDown = false;
            base.OnMouseUp(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            chatVScroll.MouseEnter = true;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            chatVScroll.MouseEnter = false;
            // Puts the slider back in its default colour if it was highlighted.
            chatVScroll.ClearAllMouseOn();
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// 左键点在“查看更多”、头像或消息上时，按元素发出宿主（FriendChat、RobotChat）读的点击类型。
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button != MouseButtons.Left || ClickVScroll == null)
            {
                return;
            }
            // Converts the point into content coordinates to match the stored rectangles.
            Point pt = new Point(e.X, e.Y + chatVScroll.Value);
            // The top line is checked first because it lies above every message.
            if (moreRect.Contains(pt))
            {
                ClickVScroll(this, new ChatPanelClickEventArgs(ChatPanelClickType.RetopBtn, "", false));
                return;
            }
            foreach (ChatListItem11 item in items)
            {
                if (!item.Bounds.Contains(pt))
                {
                    continue;
                }
                if (item.messageType == ChatListItem11.MessageType.Tip || item.messageType == ChatListItem11.MessageType.ViewHistory
                    || item.messageType == ChatListItem11.MessageType.ShowMore)
                {
                    // “查看更多消息”一行与顶部的“查看更多”一样
                    ClickVScroll(this, new ChatPanelClickEventArgs(ChatPanelClickType.RetopBtn, "", false));
                    return;
                }
                // The selection is recorded for any click on a message, even one that raises no
                // event.
                m_SelectItem = item;
                SelectMsgid = item.MsgID;
                ChatPanelClickEventArgs args = null;
                // The like icon is checked before the head and the bubble. Two events are raised:
                // the submit event first, then ClickDianZan carrying the URL. Clearing AnswerUrl
                // hides the icon on the repaint, so the like can be clicked only once.
                if (item.DianZanRect.Contains(pt))
                {
                    // RobotChat 记下这条赞（本地记录与 addLikeNum），再用浏览器打开回答的 AnswerUrl；赞过的不再画点赞
                    ChatPanelClickEventArgs like = new ChatPanelClickEventArgs(ChatPanelClickType.ClickSubmitDianZan, item.Memid, item.MessageContent, item.Nickname);
                    like.msgid = item.MsgID;
                    ClickVScroll(this, like);
                    args = new ChatPanelClickEventArgs(ChatPanelClickType.ClickDianZan, item.AnswerUrl, false);
                    item.AnswerUrl = "";
                    Invalidate();
                }
                else if (item.HeadRect.Contains(pt))
                {
                    // RobotChat 把 Args 接在“企业智能”或模块名后，作机器人名片的标题
                    args = new ChatPanelClickEventArgs(ChatPanelClickType.HeadImage, "机器人", item.PcSend);
                    args.memid = item.Memid;
                }
                else if (item.TextRect.Contains(pt))
                {
                    switch (item.ContentType)
                    {
                        case ChatListItem11.SendOrReceiveContentType.PictureContent:
                        case ChatListItem11.SendOrReceiveContentType.Gif:
                        case ChatListItem11.SendOrReceiveContentType.picAndWord:
                        case ChatListItem11.SendOrReceiveContentType.SendTp:
                            List<string> paths = null;
                            List<Image> all = GetAllImage(ref paths);
                            // Position of this image among all picture messages in the panel, or 0
                            // if it is not found; if the same Image object appears twice, the
                            // first match is used.
                            args = new ChatPanelClickEventArgs(ChatPanelClickType.MyAndOthersImage, item.ContentImage, Math.Max(0, all.IndexOf(item.ContentImage)), item.FullFilePath);
                            break;
                        case ChatListItem11.SendOrReceiveContentType.File:
                        case ChatListItem11.SendOrReceiveContentType.Video:
                        case ChatListItem11.SendOrReceiveContentType.Folder:
                        case ChatListItem11.SendOrReceiveContentType.FilePic:
                            // 有本地路径（自己发的或已下载）就打开，否则按记录下载；CardName 为服务器上的文件
                            bool folder = item.ContentType == ChatListItem11.SendOrReceiveContentType.Folder;
                            // Without a local path the event is DownloadDirectory with Filename in
                            // Args; otherwise it opens the directory or the file path.
                            args = string.IsNullOrEmpty(item.FullFilePath)
                                ? new ChatPanelClickEventArgs(ChatPanelClickType.DownloadDirectory, item.Filename, item.PcSend)
                                : new ChatPanelClickEventArgs(folder ? ChatPanelClickType.RopenDirectory : ChatPanelClickType.RopenPathSelect, item.FullFilePath, item.PcSend);
                            args.cardname = item.CardName;
                            args.IsFile = !folder;
                            break;
                        case ChatListItem11.SendOrReceiveContentType.VoiceContent:
                            // IsMyself is true only for Send messages; ImageIndex carries the
                            // duration and cardphone the nickname.
                            args = new ChatPanelClickEventArgs(ChatPanelClickType.VoiceClick, item.FullFilePath, item.messageType == ChatListItem11.MessageType.Send);
                            args.ImageIndex = item.VoiceTimer;
                            args.cardphone = item.Nickname;
                            break;
                        case ChatListItem11.SendOrReceiveContentType.ContentShare:
                            // Share messages open CardMemid as the URL.
                            args = new ChatPanelClickEventArgs(ChatPanelClickType.Url, item.CardMemid, true);
                            break;
                        case ChatListItem11.SendOrReceiveContentType.Card:
                            // CardIsCloud chooses the company or person card. Args is then
                            // overwritten with the card name, while memid keeps the card's member
                            // id.
                            args = new ChatPanelClickEventArgs(item.CardIsCloud ? ChatPanelClickType.CompanyCardClick : ChatPanelClickType.PersonCardClick, item.CardMemid, item.CardName, item.Phone);
                            args.Args = item.CardName;
                            break;
                        case ChatListItem11.SendOrReceiveContentType.PictureMap:
                            double lat = 0, lon = 0;
                            // Locationpos Y and X go in, and the helper fills lat and lon. Args
                            // becomes "lat,lon" and memid the message content, which the later
                            // fallback leaves untouched.
                            HistortMessage.bd_encrypt(item.Locationpos.Y, item.Locationpos.X, ref lat, ref lon);
                            args = new ChatPanelClickEventArgs(ChatPanelClickType.MyMapAddress, lat + "," + lon, false);
                            args.memid = item.MessageContent;
                            break;
                        case ChatListItem11.SendOrReceiveContentType.CloudOffice:
                        case ChatListItem11.SendOrReceiveContentType.CloudOfficeType2:
                        case ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItem:
                        case ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItemConfirm:
                        case ChatListItem11.SendOrReceiveContentType.OfficeOrCarddataItemUnconfirm:
                            // 审批卡片：OfficetTitle 是整条审批内容（"[审批0;…"），RobotChat 据此标记已阅并打开详情
                            args = new ChatPanelClickEventArgs(ChatPanelClickType.ClickTask, item.OfficetTitle, false);
                            break;
                        default:
                            // Every link is checked without stopping, so when rectangles overlap
                            // the last matching link wins; keys beyond ReleatedUrl are skipped.
                            foreach (KeyValuePair<int, List<RectangleF>> url in item.ReleatedRectUrl)
                            {
                                if (url.Key < item.ReleatedUrl.Count && url.Value.Exists(r => r.Contains(pt)))
                                {
                                    args = new ChatPanelClickEventArgs(ChatPanelClickType.Url, item.ReleatedUrl[url.Key], item.PcSend);
                                }
                            }
                            break;
                    }
                }
                if (args != null)
                {
                    args.msgid = item.MsgID;
                    // Events whose handler set no memid carry the sender's id.
                    if (string.IsNullOrEmpty(args.memid))
                    {
                        args.memid = item.Memid;
                    }
                    ClickVScroll(this, args);
                }
                // Only the first message containing the point is handled, whether or not an event
                // was raised.
                return;
            }
        }

        #endregion
    }
}
