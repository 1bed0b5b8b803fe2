/*
 * Models one chat-history entry and works out how tall it is when drawn. Each constructor handles
 * one kind of message (text, emoji text, file, notice, link, card, picture, map, voice or shared
 * content). It fills the fields and sets MessageContentType, and the picture and map constructors
 * also scale the image into ImageSize. GetHeight dispatches on MessageType and MessageContentType;
 * for text-like kinds it first runs a wrapping routine that measures strings with the caller's
 * Graphics and leaves the rows in Substring or OfficeSubTitle. Those arrays, RowNum, FirstRowWidth
 * and itemheight are shared results that each layout call overwrites, so they should be read only
 * after the matching call. GetTitle is not called from GetHeight, so for shared content it should
 * run first, because GetHeight reads Title's length; animated images repaint through the owning
 * HistortMessage, so OwnerChatListBox must be set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using _ChatPanel.ResourceTool;

namespace _ChatPanel.HistoryMessage
{
    /// <summary>
    /// Each layout method replaces Substring, RowNum and the stored height on the instance, so
    /// measuring the entry for a new width means calling GetHeight again before reading those
    /// results.
    /// </summary>
    public class ChatHistoryMessageItem
    {
        /// <summary>
        /// Several names are aliases that share a value with an earlier member: Emoji equals
        /// FuHaoAndText, 普通文本 equals File, 图片_本地图片存在 equals Picture, 审批_1已阅 equals
        /// ExamineAndHaveRead, and so on. Comparisons cannot tell an alias from its target, so
        /// GetHeight lays both out the same way. Gif is not chosen by callers of the picture
        /// constructor; that constructor switches to it itself when the image has more than one
        /// frame.
        /// </summary>
        public enum ContentType { FuHaoAndText, Text, Picture, Voice, ContentShare, PictureMap, Card, ExamineAndApprove, AuditCommentOrConcerd, ExamineAndHaveRead, MessageNotice,Gif,File,Folder,Video,FilePic, Emoji = FuHaoAndText, 普通文本 = File, 图片_本地图片存在 = Picture, 地理位置_本地图片存在 = PictureMap, 地理位置_加载图片失败, 名片_不显示企名称 = Card, 审批_1已阅 = ExamineAndHaveRead, 审批_1未读 = ExamineAndApprove, 审批_3未读, 文件夹_打开目录 = Folder, 视频_本地图片存在 = Video }
        /// <summary>
        /// DateTime and its aliases mark a timestamp row, which GetHeight sizes from the measured
        /// height of Message alone. Every other alias is one of the two values MySelf (0) or You
        /// (1). A constructor that never assigns MessageType, such as the notice one, leaves it at
        /// MySelf, the default zero value.
        /// </summary>
        public enum HistoryMessageType { MySelf, You, DateTime, Me = MySelf, MyRecord = MySelf, Own = MySelf, View_Word_Send = MySelf, YouRecord = You, Others = You, View_Word_Recvice = You, Time = DateTime, time = DateTime, View_Time = DateTime }

        /// <summary>
        /// Body text. Text, emoji and notice entries wrap it into Substring, shared content uses it
        /// as the description under the title, and the approval kinds read it as ';'-separated
        /// fields whose third field is the title. Layout calls Contains, Split or Replace on it, so
        /// it must not be null when any of those kinds is measured.
        /// </summary>
        public string Message = "";
        public HistoryMessageType MessageType;
        public string NickName
        {
            get { return m_nickname; }
            set { m_nickname = value; }
        }
        /// <summary>
        /// Display time as a string; the file constructor stores the message id here instead.
        /// </summary>
        public string time="";
        public int voicetime;
        public Image WeiDuYuanDian;
        /// <summary>
        /// Read flag that the voice constructor fills, together with the WeiDuYuanDian image.
        /// </summary>
        public bool HaveRead;
        /// <summary>
        /// Starts as one null entry and is replaced only by GetTitle. GetHeight's ContentShare
        /// branch reads its length, so an entry never passed through GetTitle gets the shorter
        /// one-title-row height.
        /// </summary>
        public string[] Title = new string[1];
        /// <summary>
        /// Rows produced by the most recent wrapping call (GetSubString, GetFuHaoSubString or
        /// GetTitle). It is null until one of them runs, and GetHeight's emoji branch reads its
        /// Length right after wrapping.
        /// </summary>
        public string[] Substring;
        public string MsgId
        {
            get { return m_MsgId; }
            set { m_MsgId = value; }
        }

        public string CardMemid
        {
            get { return m_CardMemid; }
            set { m_CardMemid = value; }
        }

        public string FlowApplicationFormId
        {
            get { return flowApplicationFormId; }
            set { flowApplicationFormId = value; }
        }

        /// <summary>
        /// Holds the card holder name for cards, the title for shared content and the server file
        /// name for file entries; GetTitle wraps whatever is here.
        /// </summary>
        public string CardName
        {
            get { return m_CardName; }
            set { m_CardName = value; }
        }

        public bool CardIsCloud
        {
            get { return m_cardIsCloud; }
            set { m_cardIsCloud = value; }
        }

        public string cardPhone
        {
            get { return m_cardPhone; }
            set { m_cardPhone = value; }
        }

        public string sendername="";

        /// <summary>
        /// Set only by the picture constructor. For Gif entries it is the only image kept, because
        /// img is not assigned in that case.
        /// </summary>
        public AnimateImage ImgAnimate;

        /// <summary>
        /// Write-only. Each assigned image is wrapped in an AnimateImage and appended to the list,
        /// which is created on first use and not cleared here, so assigning twice keeps both sets.
        /// Images with more than one frame are hooked to image_OnFrameChanged and started at once,
        /// so OwnerChatListBox must be set before their first frame change. A null assignment is
        /// ignored and leaves the list as it was.
        /// </summary>
        public List<Image> ListEmoji
        {
            set
            {
                if (value == null)
                {
                    return;
                }
                if (m_ListEmoji == null)
                {
                    m_ListEmoji = new List<AnimateImage>();
                }
                for (int i = 0; i < value.Count; i++)
                {
                    AnimateImage imgani = new AnimateImage(value[i]);
                    if (imgani.FrameCount > 1)
                    {
                        imgani.OnFrameChanged += new EventHandler<EventArgs>(image_OnFrameChanged);
                        imgani.Play();
                    }
                    m_ListEmoji.Add(imgani);
                }
            }
        }

        /// <summary>
        /// Read side of ListEmoji; it returns null until a non-null list has been assigned.
        /// </summary>
        public List<AnimateImage> ListEmoji1
        {
            get { return m_ListEmoji; }
        }

        public string OfficetTitle
        {
            get
            {
                return m_OfficetTitle;
            }
            set
            {
                m_OfficetTitle = value;
            }
        }

        public string Filename
        {
            get
            {
                return m_filename;
            }
            set
            {
                m_filename = value;
            }
        }

        public string FullFilePath
        {
            get
            {
                return m_FullFilePath;
            }
            set
            {
                m_FullFilePath = value;
            }
        }

        public string SizeFile
        {
            get { return m_sizefile; }
            set
            {
                m_sizefile = value;
            }
        }

        public double LoadingPercent
        {
            get 
            {
                return m_LoadingPercent;
            }
            set
            {
                m_LoadingPercent = value;
            }
        }

        [Browsable(false)]
        public RectangleF FirstClickRect
        {
            get{return m_FirstClickRect;}
            internal set { m_FirstClickRect = value; }
        }

        [Browsable(false)]
        public RectangleF SecondClickRect
        {
            get { return m_SecondClickRect; }
            internal set
            {
                m_SecondClickRect = value;
            }
        }

        public bool PcSend
        {
            get { return m_PcSend; }
            set { m_PcSend = value; }
        }

        /// <summary>
        /// GetHeight reserves 25 extra pixels for a progress row while this is Uploading or
        /// Downloading. File and Folder entries also get them while it is Zip or Unzip.
        /// </summary>
        public TransferState FileTransferState
        {
            get { return m_FileTransferState; }
            set { m_FileTransferState = value; }
        }

        /// <summary>
        /// Read-only; only the file constructor fills it, so for all other entries it stays empty.
        /// </summary>
        public string Sender
        {
            get { return m_sender; }
        }

        //这个对话类型最原始的消息，也是发送中文本消息
        public ChatHistoryMessageItem(string Message1, HistoryMessageType MessageType1, string time1,string MsgId1)
        {
            // Plain text entry. GetHeight wraps Message through GetSubString, and adds LinkHeight
            // only if LinkUrl is later given a value.
            Message = Message1;
            MessageType = MessageType1;
            time = time1;
            MessageContentType = ContentType.Text;
            MsgId = MsgId1;
        }

        /// <summary>
        /// File-style entry whose kind comes from the caller. time receives the message id, and the
        /// server file name goes into m_CardName, so CardName returns it. Message stays empty and
        /// ImageSize stays 0x0, because GetHeight sizes the File/Folder and Video/FilePic kinds
        /// from fixed heights and FileTransferState, not from the cover image.
        /// </summary>
        public ChatHistoryMessageItem(string senderid, HistoryMessageType messageType1, string msgid1, ContentType ContentType1,string filename,string saveoesendpath,Image ImageCover,string fileSize,string serverfilename)
        {
            MessageType = messageType1;
            MsgId = msgid1;
            time = msgid1;
            MessageContentType = ContentType1;
            img = ImageCover;
            m_filename = filename;
            m_FullFilePath = saveoesendpath;
            m_sizefile = fileSize;
            m_CardName = serverfilename;
            m_sender = senderid;
        }

        //返回的带有符号的对话
        public ChatHistoryMessageItem(string Message1, HistoryMessageType MessageType1, string time1, string MsgId1,bool fuhao)
        {
            // Same as the text constructor except that the kind is FuHaoAndText, so GetHeight
            // routes Message through the emoji-token wrapper; the bool argument only selects this
            // overload.
            Message = Message1;
            MessageType = MessageType1;
            time = time1;
            MessageContentType = ContentType.FuHaoAndText;
            MsgId = MsgId1;
        }

        //系统公告通知
        public ChatHistoryMessageItem(string message,Image imgnotice)
        {
            // System notice: MessageType, time and MsgId are not set, so MessageType stays MySelf
            // and MsgId stays empty. GetHeight wraps this kind in a narrower width and adds no
            // extra row.
            Message = message;
            img = imgnotice;
            MessageContentType = ContentType.MessageNotice;
        }

        //链接
        public ChatHistoryMessageItem(HistoryMessageType MessageType1, ContentType messageType1,string content,string url,string time1, string MsgId1,string flowApplicationFormId)
        {
            // Link-style entry whose kind is picked by the caller, and GetHeight lays Message out
            // by that kind. If the kind is Text, the non-empty LinkUrl makes GetHeight add
            // LinkHeight.
            MessageType = MessageType1;
            MessageContentType = messageType1;
            Message = content;
            time = time1;
            LinkUrl = url;
            MsgId = MsgId1;
            FlowApplicationFormId = flowApplicationFormId;
        }


        //分享名片
        public ChatHistoryMessageItem(Image img1, HistoryMessageType MessageType1, string time1,string memid,string cardname,string cardphone, ContentType typ1, string MsgId1, bool iscloud)
        {
            // The kind becomes Card whatever typ1 holds, so GetHeight returns its fixed 116 px
            // regardless of the text. ImageSize is a fixed 52x52, and iscloud only fills
            // CardIsCloud.
            MessageContentType = ContentType.Card;
            MessageType = MessageType1;
            time = time1;
            img = img1;
            ImageSize=new Size(52,52);
            m_CardMemid = memid;
            m_CardName = cardname;
            m_cardPhone = cardphone;
            MsgId = MsgId1;
            m_cardIsCloud = iscloud;
        }

        /// <summary>
        /// Repaints only this entry's content area when an animated frame advances. ContentRect is
        /// in scrolled content coordinates, so the scrollbar value is subtracted to get the visible
        /// rectangle. For example, a rect at Y=500 with the scrollbar at 320 invalidates Y=180. It
        /// dereferences ownerChatListBox, so that must already be assigned.
        /// </summary>
        public void image_OnFrameChanged(object sender, EventArgs e)
        {
            ownerChatListBox.Invalidate(new Rectangle(contentRect.X, contentRect.Y - ownerChatListBox.chatVScroll.Value, contentRect.Width, contentRect.Height));
        }

        //系统消息中图片为了以后还可以显示大图
        public ChatHistoryMessageItem(Image img1, HistoryMessageType MessageType1, string time1, string imagepath,string MsgId1)
        {
            // Picture entry. The image is wrapped in an AnimateImage; more than one frame switches
            // the kind to Gif and starts playback, and in that case img stays unassigned, so Img
            // returns null. The path is kept both as ImgName and as FullFilePath.
            MessageContentType = ContentType.Picture;
            ImgAnimate = new AnimateImage(img1);
            if (ImgAnimate.FrameCount > 1)
            {
                MessageContentType = ContentType.Gif;
                ImgAnimate.OnFrameChanged += new EventHandler<EventArgs>(image_OnFrameChanged);
                ImgAnimate.Play();
            }
            MessageType = MessageType1;
            time = time1;
            imgname = imagepath;
            if (MessageContentType != ContentType.Gif)
            {
                img = img1;
            }
            // ImageSize fits the longer side into a step: under 50 keeps its size, 50 to 99
            // becomes 100, 100 to 149 becomes 150, and 150 or more becomes 200. The shorter side
            // is scaled by the same ratio and rounded. For example, 300x120 becomes 200x80, since
            // 120*200/300 = 80, and 60x40 is enlarged to 100x67. A square counts as landscape.
            int width = img1.Width;
            int height = img1.Height;
            int maxvalu = width;
            int type = 0;
            if (height > width)
            {
                maxvalu = height;
                type = 1;
            }
            int setvalue = 50;
            if (maxvalu < 50)
            {
                setvalue = maxvalu;
            }
            if (maxvalu >= 50 && maxvalu < 100)
            {
                setvalue = 100;
            }
            if (maxvalu >= 100 && maxvalu < 150)
            {
                setvalue = 150;
            }
            if (maxvalu >= 150 && maxvalu < 200)
            {
                setvalue = 200;
            }
            if (maxvalu >= 200)
            {
                setvalue = 200;
            }
            // For a 0x0 image the formula is 0*0/0, which is NaN, and Convert.ToInt32 throws
            // OverflowException. A zero width with a non-zero height takes the portrait branch and
            // gives a width of 0.
            if (type==0)
            {
                
                ImageSize=new Size(setvalue, System.Convert.ToInt32((height*setvalue*1.0 /width)));
            }
            else
            {
                ImageSize = new Size(System.Convert.ToInt32(width * setvalue*1.0  / height), setvalue);
            }
            MsgId = MsgId1;
            m_FullFilePath = imagepath;
        }

        //系统消息中的地图消息
        public ChatHistoryMessageItem(Image img1, HistoryMessageType MessageType1, string time1,PointF pos1,string LocationName1,ContentType type1,string MsgId1)
        {
            // Map entry. It uses the same scaling as the picture constructor, except that a longer
            // side under 50 is raised to 50 instead of kept. For example, 40x30 becomes 50x38,
            // because 30*50/40 = 37.5 and Convert.ToInt32 rounds halves to the even number. The
            // image is stored as is, with no frame check, and the kind comes from the caller.
            MsgId = MsgId1;
            MessageContentType = type1;
            MessageType = MessageType1;
            time = time1;
            img = img1;
            int width = img1.Width;
            int height = img1.Height;
            m_LocatuionPos = pos1;
            m_LocationName = LocationName1;
             
            int maxvalu = width;
            int type = 0;
            if (height > width)
            {
                maxvalu = height;
                type = 1;
            }
            int setvalue = 50;
            if (maxvalu < 50)
            {
                setvalue = 50;
            }
            if (maxvalu >= 50 && maxvalu < 100)
            {
                setvalue = 100;
            }
            if (maxvalu >= 100 && maxvalu < 150)
            {
                setvalue = 150;
            }
            if (maxvalu >= 150 && maxvalu < 200)
            {
                setvalue = 200;
            }
            if (maxvalu >= 200)
            {
                setvalue = 200;
            }
            if (type == 0)
            {

                ImageSize = new Size(setvalue, System.Convert.ToInt32((height * setvalue *1.0/ width)));
            }
            else
            {
                ImageSize = new Size(System.Convert.ToInt32(width * setvalue*1.0  / height), setvalue);
            }
        }

        //系统消息中语音消息
        public ChatHistoryMessageItem(Image img1, HistoryMessageType MessageType1, string time1, int voicetime1, string voicepath,bool read1,Image WeiDuYuanDian1,string MsgId1)
        {
            // Voice entry: ImageSize is the image's own size, unscaled, while GetHeight uses a
            // fixed 38 px body for this kind.
            MsgId = MsgId1;
            img = img1;
            MessageType = MessageType1;
            time = time1;
            voicetime = voicetime1;
            m_FullFilePath = voicepath;
            MessageContentType = ContentType.Voice;
            HaveRead = read1;
            ImageSize = new Size(img1.Width, img1.Height);
            WeiDuYuanDian = WeiDuYuanDian1;
        }

        //分享内容
        public ChatHistoryMessageItem(Image img1, HistoryMessageType MessageType1, string time1,string url,string content,string title,string MsgId1)
        {
            // Shared-content entry: the title goes into m_CardName, the description into Message
            // and the link into LinkUrl. ImageSize is a fixed 54x54. GetTitle should run before
            // GetHeight so that Title and Substring hold the wrapped title and description.
            MsgId = MsgId1;
            img = img1;
            MessageType = MessageType1;
            time = time1;
            MessageContentType = ContentType.ContentShare;
            ImageSize = new Size(54, 54);
            Message = content;
            m_CardName = title;
            LinkUrl = url;
        }

        /// <summary>
        /// Row count from the last GetSubString call. GetHeight multiplies it by the row height for
        /// Text and MessageNotice. GetSubString1 counts up into it directly, and GetSubString2
        /// replaces it at the end with the number of collected rows.
        /// </summary>
        private int RowNum = 0;
        /// <summary>
        /// Wraps a string with no line breaks by measured width. A string narrower than the limit
        /// becomes one row. Otherwise it guesses a starting cut, then for each row grows the cut
        /// one character at a time until the measured width reaches the limit or the text runs out.
        /// Any exception is caught and ignored; Substring is only replaced at the very end, so
        /// after an exception it keeps whatever it held before.
        /// </summary>
        private void GetSubString1(Graphics g, string content, Font font, int _maxcontrolwidth)
        {
            string[] str = null;
            try
            {
                SizeF strsize = g.MeasureString(content, font);
                this.ActualOneLineHeight = Convert.ToInt32(strsize.Height);
                // An empty string measures 0 high, so one glyph is measured instead. Empty content
                // then passes the width test and becomes a single empty row.
                if (strsize.Height == 0) strsize = g.MeasureString("我", font);
                if (strsize.Width < _maxcontrolwidth)
                {
                    RowNum = 1;
                    str = new string[1];
                    Substring = new string[1];
                    str[0] = content;
                    Substring[0] = content;
                }
                else
                {
                    strsize = g.MeasureString("好", font);
                    // Starting guess for characters per row: the limit divided by the width of one
                    // wide glyph, minus 10 so that the guess starts short and is grown, and never
                    // below 1. For example, a 300 px limit and a 15 px glyph give 20 - 10 = 10
                    // characters.
                    int result = Convert.ToInt32(_maxcontrolwidth / strsize.Width) - 10;
                    if (result <= 0)
                        result = 1;
                    // The row buffer is sized from the same guess plus two spare slots. A write
                    // past its end raises IndexOutOfRangeException, which the outer catch
                    // swallows.
                    str = new string[Convert.ToInt32(content.Length / result) + 2];
                    string tmp = string.Empty;
                    RowNum = 0;
                    string srccontent = content;
                    while (srccontent.Length > 0)//如果还没有处理完的话
                    {
                        //cutlen:每行截取的字符数
                        int cutlen = srccontent.Length > result ? result : srccontent.Length;
                        bool lastpart = false;
                        // Grows the cut until it is at least as wide as the limit. Reaching the
                        // end of the remaining text first stores it as the final row and ends the
                        // outer loop.
                        while (true)
                        {
                            //截取保留的字符
                            tmp = srccontent.Substring(0, cutlen);
                            //测量保留的字符长度
                            strsize = g.MeasureString(tmp, font);
                            if (cutlen == srccontent.Length)
                            {
                                try
                                {
                                    str[RowNum] = tmp;
                                    RowNum++;
                                    srccontent = srccontent.Remove(0, cutlen);//删除已订购的字符
                                }
                                catch
                                {
                                }
                                lastpart = true;
                                break;
                            }
                            if (strsize.Width < _maxcontrolwidth)
                            {
                                //如果这样得到的字符串宽度小于pnlbase的宽度的话则还可以再加一个字符
                                cutlen++;
                            }
                            else
                                break;
                        }
                        if (lastpart)
                        {
                            continue;
                        }
                        // An exact fit keeps the whole cut. Otherwise the last character pushed
                        // the row over, so one fewer character is stored and it stays for the next
                        // row. For example, if 13 characters measure 301 px against 300, 12 go
                        // into the row.
                        if (strsize.Width == _maxcontrolwidth)
                        {
                            str[RowNum] = tmp;
                            RowNum++;
                            srccontent = srccontent.Remove(0, cutlen);//删除已订购的字符
                        }
                        else//如果大于的话则还要减去一个字符，故字符长度还要减少一个
                        {
                            srccontent = srccontent.Remove(0, cutlen - 1);//删除已经定购的字符
                            str[RowNum] = tmp.Substring(0, tmp.Length - 1);
                            RowNum++;
                        }
                    }

                    // Copies only the filled rows, so Substring.Length equals RowNum.
                    Substring = new string[RowNum];
                    for (int k = 0; k < RowNum; k++)
                    {
                        Substring[k] = str[k];
                    }
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Wraps text that contains line breaks. Each '\n'-separated line is wrapped on its own
        /// with the same grow-until-full loop, and empty lines become empty rows so blank lines
        /// keep their height. All rows are joined into Substring, with RowNum set to their count.
        /// Unlike GetSubString1 it has no outer catch, so an exception reaches the caller, and it
        /// leaves ActualOneLineHeight unchanged.
        /// </summary>
        public void GetSubString2(Graphics g, string content, Font font, int _maxcontrolwidth)
        {
            string[] lines = content.Split(new char[] { '\n' });//换行符split为num行
            string tmpcontent = "";
            List<string> ssstring = new List<string>();
            if (lines == null)
            {
                return;
            }
            for (int i = 0; i < lines.Length; i++)
            {
                tmpcontent = lines[i];
                SizeF sss = new SizeF(0f, 0f);
                if (string.IsNullOrEmpty(tmpcontent))
                {
                    ssstring.Add("");//如果是空字符，直接+""
                    continue;
                }
                int numstringrow = 0;
                // The starting guess divides the limit by the width of the whole line in a fixed
                // 10 pt 微软雅黑 font, not in the font argument. For any line wider than the limit the
                // quotient is below 1, the guess goes negative and is clamped to 1, so the loop
                // grows from one character. A 20 px line against 300 px gives 15 - 10 = 5 instead.
                sss = g.MeasureString(tmpcontent, new Font("微软雅黑", 10));
                int result = Convert.ToInt32(_maxcontrolwidth / sss.Width) - 10;
                if (result <= 0)
                    result = 1; 
                string[] str = new string[Convert.ToInt32(content.Length / result) + 2];
                string tmp = string.Empty;
                string srccontent = tmpcontent;
                while (srccontent.Length > 0)//如果还没有处理完的话
                {
                    //cutlen:每行截取的字符数
                    
                    int cutlen = srccontent.Length > result ? result : srccontent.Length;
                    bool lastpart = false;
                    while (true)
                    {
                        //截取保留的字符
                        tmp = srccontent.Substring(0, cutlen);
                        //测量保留的字符长度
                        sss = g.MeasureString(tmp, font);
                        if (cutlen == srccontent.Length)
                        {
                            try
                            {
                                str[numstringrow] = tmp;
                                RowNum++;
                                srccontent = srccontent.Remove(0, cutlen);//删除已订购的字符
                            }
                            catch
                            {
                            }
                            lastpart = true;
                            break;

                        }
                        if (sss.Width < _maxcontrolwidth)
                        {
                            //如果这样得到的字符串宽度小于pnlbase的宽度的话则还可以再加一个字符
                            cutlen++;

                        }
                        else
                            break;
                    }
                    if (lastpart)
                    {
                        continue;
                    }
                    if (sss.Width == _maxcontrolwidth)
                    {
                        str[numstringrow] = tmp;
                        numstringrow++;
                        srccontent = srccontent.Remove(0, cutlen);//删除已订购的字符
                    }
                    else//如果大于的话则还要减去一个字符，故字符长度还要减少一个
                    {
                        srccontent = srccontent.Remove(0, cutlen - 1);//删除已经定购的字符
                        str[numstringrow] = tmp.Substring(0, tmp.Length - 1);
                        numstringrow++;
                    }
                }
                // str has more slots than rows; unused slots hold null and are skipped here, as
                // are empty pieces.
                for (int j = 0; j < str.Length; j++)
                {
                    if (!string.IsNullOrEmpty(str[j]))
                    {
                        ssstring.Add(str[j]);
                    }
                }
            }

            // RowNum counts blank lines too. For example, "ab\n\ncd" that fits gives three rows,
            // the middle one empty, and GetHeight's Text branch then uses (3 + 1) rows.
            RowNum = ssstring.Count;
            Substring = new string[RowNum];
            for (int k = 0; k < RowNum; k++)
            {
                Substring[k] = ssstring[k];
            }
        }

        /// <summary>
        /// Picks the wrapper. A real newline, or the two-character escape backslash-n (first turned
        /// into a newline), goes to GetSubString2; anything else goes to GetSubString1. Only the
        /// GetSubString1 path updates ActualOneLineHeight. content must not be null, because
        /// Contains is called on it first.
        /// </summary>
        public void GetSubString(Graphics g, string content, Font font, int _maxcontrolwidth)
        {
            if (content.Contains("\n"))
            {
                //执行换行方法
                GetSubString2(g, content, font, _maxcontrolwidth);
                return;
            }
            if (content.Contains("\\n"))
            {
                content = content.Replace("\\n", "\n");
                //执行换行方法
                GetSubString2(g, content, font, _maxcontrolwidth);
                return;
            }
            //执行不换行方法
            GetSubString1(g, content, font, _maxcontrolwidth);
        }

        /// <summary>
        /// Box reserved for each emoji token. Its width counts against the row limit in
        /// GetFuHaoSubString2, and its height replaces the text row height in GetHeight for rows
        /// that hold a token.
        /// </summary>
        private Size FuHaoSize = new Size(22, 22);

        /// <summary>
        /// Wraps text that may hold emoji tokens written as "[表情符号" up to "]". Each '\n'-separated
        /// line is handled alone. Lines without both markers are wrapped by measured width as in
        /// GetSubString1. Token lines are walked piece by piece, counting each token as
        /// FuHaoSize.Width and plain characters by measuring the text since the last token. Rows
        /// keep the raw token text, so GetHeight can spot token rows by searching for "[表情符号".
        /// RowNum is not changed here.
        /// </summary>
        private void GetFuHaoSubString2(Graphics g, int _maxtextrectwidth, Font font, string MessageContent)
        {
            //换行符将文字分割

            string[] lines = MessageContent.Split(new char[]{'\n'});//换行符split为num行
            string tmpcontent = "";
            List<string> substringstring = new List<string>();
            if (lines == null)
            {
                return;
            }
            int i = 0;
            for (int line = 0; line < lines.Length;line++)
            {
                tmpcontent = lines[line];
                SizeF sss = new SizeF(0f,0f);
                if (string.IsNullOrEmpty(tmpcontent)) 
                {
                    substringstring.Add("");//如果是空字符，直接+""
                    continue;
                }
                string tmpcontent1 = tmpcontent;
                // Both markers must appear somewhere in the line. A token is only taken once
                // "[表情符号" reaches the front of the remaining text, so plain characters before it
                // are consumed one at a time.
                if (tmpcontent.Contains("[表情符号")&&tmpcontent1.Contains("]"))
                {
                    string tmpstr = "";
                    // width is the pixel width of the current row so far, tmpstr is its raw text
                    // with tokens, and tmptext holds only the plain characters since the last
                    // token. tmptext is measured when a token arrives or when a character is
                    // tested.
                    float width = 0f;
                    sss = g.MeasureString("好", font);
                    int result = Convert.ToInt32(_maxtextrectwidth / sss.Width) - 10;
                    if (result <= 0)
                        result = 1; 
                    string[] str = new string[Convert.ToInt32(MessageContent.Length / result) + 2];
                    int index = 0;//当前行号
                    string tmptext = ""; 
                    while (tmpcontent1.Length>0)
                    {
                        int fuhaoindex = tmpcontent1.IndexOf("[表情符号");
                        if (fuhaoindex == 0 && tmpcontent1.Contains("]"))
                        {
                            if (!string.IsNullOrEmpty(tmptext))
                            {
                                sss = g.MeasureString(tmptext, font);
                                width = sss.Width + width;
                                tmptext = "";
                            }
                            // A token that would overflow closes the current row without being
                            // consumed, so it is tried again at the start of the next row. For
                            // example, with a 200 px limit and 190 px used, 190 + 22 = 212 > 200
                            // starts a new row.
                            float _validwidthfuhao = width + FuHaoSize.Width;//符号的宽度
                            //如果超过了actualmaxwidth则换行
                            if (_validwidthfuhao > _maxtextrectwidth)
                            {
                                str[index] = tmpstr;
                                tmptext = "";
                                if (index == 0)
                                {
                                    //记录第一行的宽度
                                    FirstRowWidth = (int)width;
                                }
                                tmptext = "";
                                index++;
                                width = 0;
                                tmpstr = "";
                                continue;
                            }
                            else
                            {
                                // The token runs from the front to the first ']' in the rest of
                                // the line, inclusive, and scanning continues after it.
                                int fuhaoendindex = tmpcontent1.IndexOf("]");
                                string fuhaoname = tmpcontent1.Substring(fuhaoindex, fuhaoendindex - fuhaoindex + 1);
                                tmpcontent1 = tmpcontent1.Substring(fuhaoendindex + 1, tmpcontent1.Length - (fuhaoendindex + 1));

                                tmpstr = tmpstr + fuhaoname;
                                if (string.IsNullOrEmpty(tmpcontent1))
                                {
                                    // When the token ends the line, the row is stored, and
                                    // FirstRowWidth for a first row then includes this token's 22
                                    // px.
                                    str[index] = tmpstr;
                                    tmptext = "";
                                    if (index == 0)
                                    {
                                        //记录第一行的宽度
                                        FirstRowWidth = (int)width+FuHaoSize.Width;
                                    }
                                    tmptext = "";
                                    index++;
                                    width = 0;
                                    tmpstr = "";
                                    continue;
                                }
                                // The token fits, so its 22 px are added to the row width.
                                width = _validwidthfuhao;
                                continue;
                            }

                        }
                        else 
                        {
                            // The test adds the width of the plain text already on the row to the
                            // earlier widths, without the candidate character. If that exceeds the
                            // limit, the row is closed and the character is tried again on a new
                            // row.
                            sss = g.MeasureString(tmptext, font);
                            float _validwidthmessage = sss.Width + width;
                            if (_validwidthmessage > _maxtextrectwidth)
                            {
                                str[index] = tmpstr;
                                tmptext = "";
                                if (index == 0)
                                {
                                    //记录第一行的宽度
                                    FirstRowWidth = (int)width;
                                }
                                index++;
                                width = 0;
                                tmpstr = "";
                            }
                            else
                            {
                                // Otherwise the next character moves onto the row, into both the
                                // raw row text and the plain-text run.
                                tmpstr = tmpstr + tmpcontent1.Substring(0, 1);
                                tmptext = tmptext + tmpcontent1.Substring(0, 1);
                                tmpcontent1 = tmpcontent1.Substring(1, tmpcontent1.Length - 1);
                                if (string.IsNullOrEmpty(tmpcontent1))
                                {
                                    str[index] = tmpstr;
                                    tmptext = "";
                                    if (index == 0)
                                    {
                                        //记录第一行的宽度
                                        FirstRowWidth = (int)_validwidthmessage;
                                    }
                                    tmpstr = "";
                                    index++;
                                }
                            }
                        }
                    }

                    // str and index belong to this line, so each token line that closes its first
                    // row rewrites FirstRowWidth. After the call it holds the value from the last
                    // such line.
                    for (int j = 0; j < str.Length; j++)
                    {
                        if (!string.IsNullOrEmpty(str[j]))
                        {
                            substringstring.Add(str[j]);
                        }
                    }
                    continue;
                }

                // A plain line that fits becomes one row; otherwise it is wrapped with the same
                // estimate-and-grow loop as GetSubString1, with the buffer sized from the whole
                // message length.
                sss = g.MeasureString(tmpcontent, font);
                //如果该行只有一行可以直接加
                if (sss.Width < _maxtextrectwidth)
                {
                    substringstring.Add(tmpcontent);
                }
                else//否则还要进行处理
                {
                    sss = g.MeasureString("好", font);
                    int result = Convert.ToInt32(_maxtextrectwidth / sss.Width) - 10;
                    if (result <= 0)
                        result = 1; 
                    string[] rows = new string[Convert.ToInt32(MessageContent.Length / result) + 2];
                    string tmp = string.Empty;
                    i = 0;
                    String srccontent = tmpcontent;
                    while (srccontent.Length > 0)//如果还没有处理完的话
                    {
                        //cutlen:每行截取的字符数
                        int cutlen = srccontent.Length > result ? result : srccontent.Length;
                        bool lastpart = false;
                        while (true)
                        {
                            //截取保留的字符
                            tmp = srccontent.Substring(0, cutlen);
                            //测量保留的字符长度
                            sss = g.MeasureString(tmp, font);
                            if (cutlen == srccontent.Length)
                            {
                                rows[i] = tmp;
                                i++;
                                srccontent = srccontent.Remove(0, cutlen);//删除已订购的字符
                                lastpart = true;
                                break;
                            }
                            if (sss.Width < _maxtextrectwidth)
                            {
                                //如果这样得到的字符串宽度小于pnlbase的宽度的话则还可以再加一个字符
                                cutlen++;
                            }
                            else
                                break;
                        }
                        if (lastpart)
                        {
                            continue;
                        }
                        if (sss.Width == _maxtextrectwidth)
                        {
                            rows[i] = tmp;
                            i++;
                            srccontent = srccontent.Remove(0, cutlen);//删除已订购的字符
                        }
                        else//如果大于的话则还要减去一个字符，故字符长度还要减少一个
                        {
                            srccontent = srccontent.Remove(0, cutlen - 1);//删除已经定购的字符
                            if (i >= rows.Length)
                                Substring = rows;
                            rows[i] = tmp.Substring(0, tmp.Length - 1);
                            i++;
                        }
                    }
                    for (int j = 0; j < rows.Length; j++)
                    {
                        if (!string.IsNullOrEmpty(rows[j]))
                        {
                            substringstring.Add(rows[j]);
                        }
                    }
                }

            }

            // Blank lines remain as empty rows here, so GetHeight counts them at onerowheight.
            Substring = new string[substringstring.Count];
            for (int j = 0; j < substringstring.Count; j++)
            {
                Substring[j] = substringstring[j];
            }


        }

        //计算带有符号的聊天对话行数
        public void GetFuHaoSubString(Graphics g, string content, Font font, int _maxcontrolwidth)
        {
            // Null or empty content is skipped, and Substring keeps its previous value.
            if (!string.IsNullOrEmpty(content))
            {
                GetFuHaoSubString2(g, _maxcontrolwidth, font, content);
            }
        }

        //计算分享公告的标题
        public void GetTitle(Graphics g)
        {
            // Lays out a shared-content card. The title (m_CardName) goes into Title as at most
            // two rows of 218 px in 10 pt 微软雅黑. The description (Message) goes into Substring as
            // at most three rows of 152 px in 9 pt. When a part wraps to more rows than allowed,
            // its last kept row is shortened and ends with "...". GetHeight picks 98 or 122 px
            // from Title.Length, so this should run first.
            int titleMaxWidth = 218;
            int i = 0;
            Font titlefont = new Font("微软雅黑", 10);
            //计算顶部一行字符的宽度，从左上角坐标开始截取指定宽度的子字符串
            SizeF strsize = g.MeasureString("1", titlefont);
            SizeF strsize1 = g.MeasureString("好", titlefont);
            
            List<string> liststr = new List<string>();
            string ts = "";
            if (!string.IsNullOrEmpty(m_CardName))
            {
                 // Newlines are removed from the copy that is wrapped, while the fit test and the
                 // single-row case below use m_CardName as stored.
                 ts = m_CardName.Replace("\n", "");
            strsize1 = g.MeasureString(m_CardName, titlefont);//测量文字的字符长度，最好为一个宽
            //判断宽度，不用判断高度，因为高度是固定的
            if (strsize1.Width > titleMaxWidth)//如果测量的宽度大于应显示的宽度
            {

                // Starting guess per row: 218 divided by the width of "1", minus 10, and never
                // below 1.
                int result = Convert.ToInt32(titleMaxWidth / strsize.Width) - 10;
                if (result <= 0)
                    result = 1; 
                string[] str = new string[Convert.ToInt32(m_CardName.Length / result) + 2];
                string tmp = string.Empty;
                 i = 0;
                String srccontent = ts;
                while (srccontent.Length > 0)//如果还没有处理完的话
                {
                    //cutlen:每行截取的字符数
                    int cutlen = srccontent.Length > result ? result : srccontent.Length;
                    bool lastpart = false;
                    while (true)
                    {
                        //截取保留的字符
                        tmp = srccontent.Substring(0, cutlen);
                        //测量保留的字符长度
                        strsize1 = g.MeasureString(tmp, titlefont);

                        if (cutlen == srccontent.Length)
                        {
                            str[i] = tmp;
                            i++;
                            srccontent = srccontent.Remove(0, cutlen);//删除已订购的字符
                            lastpart = true;
                            break;
                        }
                        if (strsize1.Width < titleMaxWidth)
                        {
                            //如果这样得到的字符串宽度小于pnlbase的宽度的话则还可以再加一个字符
                            cutlen++;

                        }
                        else
                            break;
                    }
                    if (lastpart)
                    {
                        continue;
                    }
                    if (strsize1.Width == titleMaxWidth)
                    {
                        str[i] = tmp;
                        i++;
                        srccontent = srccontent.Remove(0, cutlen);//删除已订购的字符
                    }
                    else//如果大于的话则还要减去一个字符，故字符长度还要减少一个
                    {
                        srccontent = srccontent.Remove(0, cutlen - 1);//删除已经定购的字符
                        str[i] = tmp.Substring(0, tmp.Length - 1);
                        i++;
                    }
                }
                for (int j = 0; j < str.Length; j++)
                {
                    if (!string.IsNullOrEmpty(str[j]))
                    {
                        liststr.Add(str[j]);
                    }
                }
                i = liststr.Count;
                // More than two rows: the first row is kept and the second is cut to the longest
                // prefix that, with "...", stays under 218 px; later rows are dropped. If the
                // whole second row plus "..." stays under, it still gets "..." because more rows
                // follow.
                if (i > 2)
                {
                    Title = new string[2];
                    for (int j = 0; j < 1; j++)
                    {
                        Title[j] = liststr[j];
                    }
                    string fuhao = "...";//实际还要算上截取内容
                    for (int j = 0; j < liststr[1].Length; j++)
                    {
                        string sstr = liststr[1].Substring(0, j + 1) + fuhao;
                        strsize = g.MeasureString(sstr, titlefont);
                        if (strsize.Width >= titleMaxWidth)
                        {
                            Title[1] = liststr[1].Substring(0, j) + fuhao;
                            break;
                        }
                        else 
                        {
                            if (j == liststr[1].Length - 1)
                            {
                                Title[1] = liststr[1] + "...";
                            }
                        }
                    }
                    
                }
                else
                {
                    // Two rows or fewer are copied as they are.
                    string[] ll = liststr.ToArray();
                    string[] lll = new string[i];
                    Array.Copy(ll,0, lll, 0, i);
                    Title = lll;
                }
            }
            else
            {
                // A title that fits in 218 px stays as one row.
                Title = new string[1];
                Title[0] = m_CardName;
            }
            }
            else
            {
                // With no title there is one default row, so GetHeight picks the shorter layout.
                Title = new string[1];
                Title[0] = "分享链接";
            }

            liststr = new List<string>();
            // The description is flattened to one line before measuring.
            ts = Message.Replace("\n","");
            strsize1 = new SizeF(0f, 0f);

            int messageMaxWidth = 152;
            Font cfont = new Font("微软雅黑", 9);
            if (string.IsNullOrEmpty(ts))
            {
                liststr.Add("");//如果是空字符，直接+""
            }
            else
            {
                strsize1 = g.MeasureString(ts, cfont);
                if (strsize1.Width < messageMaxWidth)
                {
                    liststr.Add(ts);
                }
                else
                {
                    strsize1 = g.MeasureString("好", cfont);
                    int result = Convert.ToInt32(messageMaxWidth / strsize1.Width) - 10;
                    if (result <= 0)
                        result = 1; 
                    string[] str = new string[Convert.ToInt32(Message.Length / result) + 2];
                    string tmp = string.Empty;
                    i = 0;
                    String srccontent = ts;
                    while (srccontent.Length > 0)//如果还没有处理完的话
                    {
                        //cutlen:每行截取的字符数
                        int cutlen = srccontent.Length > result ? result : srccontent.Length;
                        bool lastpart = false;
                        while (true)
                        {
                            //截取保留的字符
                            tmp = srccontent.Substring(0, cutlen);
                            //测量保留的字符长度
                            strsize1 = g.MeasureString(tmp, cfont);
                            if (cutlen == srccontent.Length)
                            {
                                str[i] = tmp;
                                i++;
                                srccontent = srccontent.Remove(0, cutlen);//删除已订购的字符
                                lastpart = true;
                                break;
                            }
                            if (strsize1.Width < messageMaxWidth)
                            {
                                //如果这样得到的字符串宽度小于pnlbase的宽度的话则还可以再加一个字符
                                cutlen++;

                            }
                            else
                                break;
                        }
                        if (lastpart)
                        {
                            continue;
                        }
                        if (strsize1.Width == messageMaxWidth)
                        {
                            str[i] = tmp;
                            i++;
                            srccontent = srccontent.Remove(0, cutlen);//删除已订购的字符
                        }
                        else//如果大于的话则还要减去一个字符，故字符长度还要减少一个
                        {
                            srccontent = srccontent.Remove(0, cutlen - 1);//删除已经定购的字符
                            str[i] = tmp.Substring(0, tmp.Length - 1);
                            i++;
                        }
                    }
                    for (int j = 0; j < str.Length; j++)
                    {
                        if (!string.IsNullOrEmpty(str[j]))
                        {
                            liststr.Add(str[j]);
                        }
                    }
                }
            }

            i = liststr.Count;
            // More than three rows: the first two are kept, and the third is cut to fit under 152
            // px with "...". For example, rows A, B, C, D give A, B and a prefix of C followed by
            // "...".
            if (i > 3)
            {
                Substring = new string[3];
                for (int j = 0; j < 2; j++)
                {
                    Substring[j] = liststr[j];
                }
                string fuhao = "...";//实际还要算上截取内容
                for (int j = 0; j < liststr[2].Length; j++)
                {
                    string sstr = liststr[2].Substring(0, j + 1) + fuhao;
                    strsize = g.MeasureString(sstr, cfont);
                    if (strsize.Width >= messageMaxWidth)
                    {
                        Substring[2] = liststr[2].Substring(0, j) + fuhao;
                        break;
                    }
                    if (j == liststr[2].Length - 1)
                    {
                        Substring[2] = liststr[2] + fuhao;
                    }
                }
                return;
            }
            else
            {
                // Three rows or fewer are used as they are; an empty description gives one empty
                // row.
                string[] ll = liststr.ToArray();
                string[] lll = new string[i];

                Array.Copy(ll, 0, lll, 0, i);
                Substring = lll;
            }
            

        }
        //代办和审批的文字换行信息
        public string[] OfficeSubTitle
        {
            // Written by GetExamAndApproveSize. It holds one entry with the title when the title
            // fits, one null entry when Message has three fields or fewer, or two entries from
            // GetOfficeTitle when the title wraps.
            get
            {
                return m_OfficeSubTitle;
            }
            set
            {
                m_OfficeSubTitle = value;
            }
        }

        [Browsable(false)]
        public Rectangle Bounds
        {
            get{return bounds;}
            internal set {bounds = value;}
        }

        [Browsable(false)]
        public Rectangle TextRect
        {
            get{return textRect;}
            internal set {textRect = value;}
        }

        /// <summary>
        /// The rectangle image_OnFrameChanged invalidates, in scrolled content coordinates; it can
        /// only be set from inside this assembly.
        /// </summary>
        [Browsable(false)]
        public Rectangle ContentRect
        {
            get{return contentRect;}
            internal set {contentRect=value;}
        }

        public Rectangle OutUrlRect
        {
            get { return m_OutUrlRect; }
            internal set
            {
                m_OutUrlRect = value;
            }
        }
        /// <summary>
        /// Measured height of the content in the last GetSubString1 call; the other wrappers leave
        /// it unchanged.
        /// </summary>
        public int ActualOneLineHeight;

        /// <summary>
        /// 截取超过长度的文字，末尾加...
        /// </summary>
        /// <param name="title"></param>
        /// <param name="maxwidth"></param>
        /// <param name="TitleFont"></param>
        /// <param name="g"></param>
        private void GetOfficeTitle(string title, int maxwidth,Font TitleFont,Graphics g)
        {
            // Finds the first prefix wider than maxwidth, keeps that prefix minus its last
            // character as the first row, and takes the second part from Substring(i). The second
            // part is used whole if it is narrower than maxwidth. Otherwise it is cut to the
            // longest prefix that, with "...", stays within maxwidth. Both rows replace
            // OfficeSubTitle as a two-entry array.
            string firstpart = "";
            string secondpart = "";
            if (!string.IsNullOrEmpty(title))
            {
                for (int i = 1; i < title.Length; i++)
                {
                    firstpart = title.Substring(0, i);
                    if (g.MeasureString(firstpart, TitleFont).Width > maxwidth)
                    {
                        firstpart = title.Substring(0, i - 1);
                        secondpart = title.Substring(i);
                        break;
                    }
                }
            }
            string fuhao = "...";
            // An empty second part measures 0 wide, so it is used as is.
            SizeF strsize = g.MeasureString(secondpart, TitleFont);
            if (strsize.Width < maxwidth)
            {
                fuhao = secondpart;
            }
            else
            {
                for (int i = 0; i < secondpart.Length; i++)
                {
                    fuhao = secondpart.Substring(0, i + 1) + "...";
                    strsize = g.MeasureString(fuhao, TitleFont);
                    if (strsize.Width > maxwidth)
                    {
                        fuhao = secondpart.Substring(0, i) + "...";
                        break;
                    }
                }
            }
            OfficeSubTitle = new string[2];
            OfficeSubTitle[0] = firstpart;
            OfficeSubTitle[1] = fuhao;
        }

        /// <summary>
        /// Computes the height of an approval or comment card and stores it in ItemHeght; GetHeight
        /// then adds one row on top. Message is split on ';', and when there are more than three
        /// fields the third is the title. A title wider than the usable width adds a row and is
        /// split by GetOfficeTitle; a narrower one drops the title gap to 0. Row height comes from
        /// measuring "审批" in TitleFont.
        /// </summary>
        public void GetExamAndApproveSize(int nicknameheight, Graphics g, Font TitleFont, int topmargin1, int MiddleMargin, int ExamApproveStateOneHeight, int thememargin, int TitleMiddleMargin)
        {
            //标题，标题左右margin
            int widthmargin = ContentMargin * 2;
            // Usable title width: with ContentMargin at 12 this is 246 - 24 = 222 px.
            int maxwidth = 246 - widthmargin;
            if (MessageContentType == ContentType.AuditCommentOrConcerd)
            {
                int commentTitleRows = 3;
                SizeF commentRowSize = g.MeasureString("审批", TitleFont);
                string[] commentFields = Message.Split(new char[] { ';' });
                OfficeSubTitle = new string[1];
                // With three fields or fewer, the title is not measured: OfficeSubTitle keeps one
                // null entry and the base row count and title gap are used.
                if (commentFields.Length > 3)
                {
                    string commentTitle = commentFields[2];
                    OfficeSubTitle[0] = commentTitle;
                    SizeF strsize = g.MeasureString(commentTitle, TitleFont);
                    if (strsize.Width > maxwidth)
                    {
                        commentTitleRows = 4;
                        GetOfficeTitle(commentTitle, maxwidth, TitleFont, g);
                    }
                    else
                    {
                        // Only the parameter copy is cleared; the public TitleMiddleMargin field
                        // keeps its value for later calls.
                        TitleMiddleMargin = 0;
                    }
                }

                // Comment kind: rows times row height, plus two top margins, the theme margin, one
                // middle margin and the title gap. For example, with a measured row height of 20,
                // GetHeight's default margins and a four-field message whose title fits, the
                // result is 60 + 30 + 31 + 7 + 0 = 128.
                ItemHeght = Convert.ToInt32(commentRowSize.Height) * commentTitleRows + topmargin1 * 2 + thememargin + MiddleMargin + TitleMiddleMargin;
                return;
            }
            int approvalTitleRows = 4;
            SizeF approvalRowSize = g.MeasureString("审批", TitleFont);
            OfficeSubTitle = new string[1];
            string[] approvalFields = Message.Split(new char[] { ';' });
            if (approvalFields.Length > 3)
            {
                string approvalTitle = approvalFields[2];
                OfficeSubTitle[0] = approvalTitle;
                SizeF strsize = g.MeasureString(approvalTitle, TitleFont);
                if (strsize.Width > maxwidth)
                {
                    approvalTitleRows = 5;
                    GetOfficeTitle(approvalTitle, maxwidth, TitleFont, g);
                }
                else
                {
                    TitleMiddleMargin = 0;
                }
            }
            // Approval kinds add one middle margin per field beyond two, plus the fixed state
            // height. For example, with a row height of 20, five fields and a wrapping title, the
            // result is 20*5 + 30 + 3*7 + 31 + 40 + 3 = 225.
            ItemHeght = Convert.ToInt32(approvalRowSize.Height) * approvalTitleRows + topmargin1 * 2 + (approvalFields.Length - 2) * MiddleMargin + thememargin + ExamApproveStateOneHeight + TitleMiddleMargin;
        }

        /// <summary>
        /// Returns this entry's height and also stores it in itemheight. Timestamp rows use just
        /// the measured height of Message. Text-like kinds wrap first and count rows times
        /// onerowheight. Media, voice, file and share kinds add a fixed body height to one row,
        /// while cards use a flat 116. A value outside the named kinds returns the height stored
        /// earlier.
        /// </summary>
        public int GetHeight(Font font,Graphics g,int actualmaxwidth,string name,int onerowheight,int LinkHeight)
        {
            if (MessageType == HistoryMessageType.DateTime)
            {
                SizeF strsize = g.MeasureString(Message, font);
                itemheight = Convert.ToInt32(strsize.Height);
                return itemheight;
            }
            if (MessageContentType == ContentType.Text)
            {
                GetSubString(g, Message, font, actualmaxwidth);
                // One row more than the text rows. For example, 3 wrapped rows at 20 px give (3 +
                // 1) * 20 = 80, plus LinkHeight when LinkUrl is set.
                itemheight = (RowNum + 1) * onerowheight;
                if (!string.IsNullOrEmpty(LinkUrl))
                {
                    itemheight = itemheight + LinkHeight;
                }
                return itemheight;
            }
            if (MessageContentType == ContentType.FuHaoAndText)
            {
                GetFuHaoSubString(g, Message, font, actualmaxwidth);
                // A single row counts as one emoji box high even without a token: 22 +
                // onerowheight. With more rows, each row holding a token counts 22 px, the others
                // count onerowheight, and one extra row is added. For example, three rows, one
                // with a token, at 20 px give 22 + 20 + 20 + 20 = 82.
                if (Substring.Length == 1)
                {
                    itemheight = FuHaoSize.Height + onerowheight;
                }
                else
                {
                    itemheight = 0;
                    for (int i = 0; i < Substring.Length; i++)
                    {
                        if (Substring[i].Contains("[表情符号"))
                        {
                            itemheight = itemheight + FuHaoSize.Height;
                        }
                        else
                        {
                            itemheight = itemheight + onerowheight;
                        }

                    }
                    itemheight = itemheight + onerowheight;
                }
                return itemheight;
            }
            if (MessageContentType == ContentType.AuditCommentOrConcerd || MessageContentType == ContentType.ExamineAndApprove || MessageContentType == ContentType.ExamineAndHaveRead)//待办审批消息或者任务分派消息
            {
                // Uses this entry's own margin fields and approval font, not the font argument;
                // the card height computed there is then raised by one row.
                GetExamAndApproveSize(0, g, ExamApproveNoramlFont, ExamTopMargin, ExamMiddleMargin, ExamApproveStateOneHeight, Examthememargin, TitleMiddleMargin);
                itemheight = itemheight + onerowheight;
                return itemheight;
            }
            if (MessageContentType == ContentType.Picture || MessageContentType == ContentType.Gif)//这是图片消息
            {
                // Image height comes from ImageSize as scaled by the picture constructor.
                itemheight = onerowheight + m_ImageSize.Height;
                return itemheight;
            }
            if (MessageContentType == ContentType.PictureMap)//地图
            {
                itemheight = onerowheight + m_ImageSize.Height;
                return itemheight;
            }
            if (MessageContentType == ContentType.Card)//名片
            {
                // Cards have a fixed height with no extra row.
                itemheight = 116;
                return itemheight;
            }
            if (MessageContentType == ContentType.Voice)
            {
                itemheight = onerowheight + 38;
                return itemheight;
            }
            if (MessageContentType == ContentType.File || MessageContentType == ContentType.Folder)
            {
                itemheight = onerowheight + 100;
                // 25 px more for a progress row while a transfer, zip or unzip is running.
                if (m_FileTransferState == TransferState.Uploading || m_FileTransferState == TransferState.Downloading || m_FileTransferState == TransferState.Zip || m_FileTransferState == TransferState.Unzip)
                {
                    itemheight = itemheight + 25;
                }
                return itemheight;
            }
            if (MessageContentType == ContentType.Video || MessageContentType == ContentType.FilePic)
            {
                itemheight = onerowheight + 290;
                // Video and FilePic add the progress row only for uploads and downloads.
                if (m_FileTransferState == TransferState.Downloading || m_FileTransferState == TransferState.Uploading)
                {
                    itemheight = itemheight + 25;
                }
                return itemheight;
            }
            if (MessageContentType == ContentType.ContentShare)
            {
                // Title.Length comes from GetTitle; two title rows need 24 px more.
                if (Title.Length == 1)
                {
                    itemheight = onerowheight + 98;
                }
                else
                {
                    itemheight = onerowheight + 122;
                }
                return itemheight;
            }
            if (MessageContentType == ContentType.MessageNotice)
            {
                // For example, a 300 px width wraps at 280, and 2 resulting rows at 20 px give 40,
                // with no extra row.
                actualmaxwidth = actualmaxwidth - 5 - 15;   //去掉左右边距
                GetSubString(g, Message, font, actualmaxwidth);
                itemheight = RowNum * onerowheight;
                return itemheight;
            }
            return itemheight;
        }

        private RectangleF m_FirstClickRect;
        private RectangleF m_SecondClickRect = new Rectangle(0, 0, 0, 0); 
        private bool m_PcSend = false;
        private TransferState m_FileTransferState;
        /// <summary>
        /// Set only by the token branch of GetFuHaoSubString2, in pixels truncated to int.
        /// </summary>
        public int FirstRowWidth;//第一行文本的宽度
        Rectangle textRect;
        Rectangle contentRect;

        private Rectangle m_OutUrlRect = new Rectangle();

        Rectangle bounds;       
        Image img;
        string imgname;
        string m_MsgId = "";
        string m_nickname = "";
        private string m_sender = "";
        string m_OfficetTitle = "";
        private string m_filename = "";
        private string m_sizefile = "";
        private string m_CardMemid;
        private string flowApplicationFormId;
        private string m_CardName;
        private bool m_cardIsCloud;
        private string m_cardPhone;

        private List<AnimateImage> m_ListEmoji;
        private string m_FullFilePath;
        private double m_LoadingPercent;//发送 接收文件 压缩 解压时 进度进度条提示
        /// <summary>
        /// 待办，审批，通知文字描述行第一行文字
        /// </summary>
        private string[] m_OfficeSubTitle = new string[1];
        private Size m_ImageSize = new Size(0, 0);
        private PointF m_LocatuionPos = new PointF(0f,0f);
        private string m_LocationName;
        /// <summary>
        /// Owning list control. image_OnFrameChanged calls Invalidate on it and reads its
        /// chatVScroll value, so it must be set before any animated frame changes.
        /// </summary>
        HistortMessage ownerChatListBox;
        /// <summary>
        /// Selects the layout branch in GetHeight. The constructors set it, and the picture
        /// constructor may switch it to Gif.
        /// </summary>
        public ContentType MessageContentType = ContentType.Text;
        /// <summary>
        /// Last computed height. GetExamAndApproveSize writes it through ItemHeght, and GetHeight
        /// returns it.
        /// </summary>
        int itemheight;

        /// <summary>
        /// A non-empty value adds LinkHeight to Text entries in GetHeight.
        /// </summary>
        public string LinkUrl = "";

        public System.Drawing.PointF SelectStartPos = new Point(0, 0);
        public System.Drawing.PointF SelectEndPos = new Point(0, 0);


        /// <summary>
        /// Default spacing that GetHeight passes into GetExamAndApproveSize. ContentMargin also
        /// sets the usable title width there: 246 minus twice this value.
        /// </summary>
        public int ExamTopMargin = 15;
        public int ExamMiddleMargin = 7;
        public int ExamApproveStateOneHeight = 40;
        public int Examthememargin = 31;
        public int ContentMargin = 12;
        public int TitleMiddleMargin = 3;

        /// <summary>
        /// Row font for the approval layout; GetHeight measures with it, and its size is in pixels
        /// because of GraphicsUnit.Pixel.
        /// </summary>
        public Font ExamApproveNoramlFont = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
        public Font ExamApproveStateFont = new Font("微软雅黑", 14, FontStyle.Bold, GraphicsUnit.Pixel,(byte)134);


        public Image Img
        {
            get { return img;}
            set { img = value;}
        }

        public string ImgName
        {
            get{return imgname;}
            set{imgname=value;}
        }

        /// <summary>
        /// 设置或获取图像的大小.
        /// </summary>
        public Size ImageSize
        {
            // The picture and map constructors derive it from the image; cards use 52x52, shared
            // content 54x54 and voice the image's own size. GetHeight reads its Height for
            // Picture, Gif and PictureMap.
            get{return m_ImageSize;}

            set{m_ImageSize = value;}
        }

        public PointF LocatuionPos
        {
            get { return m_LocatuionPos; }
            set { m_LocatuionPos = value; }
        }

        public string LocationName
        {
            get { return m_LocationName; }
            set { m_LocationName = value; }
        }

        [Browsable(false)]
        public HistortMessage OwnerChatListBox
        {
            get { return ownerChatListBox; }
            internal set { ownerChatListBox = value; }
        }

        public int ItemHeght
        {
            // Writing it does not trigger layout, and most GetHeight branches overwrite it.
            get { return itemheight; }
            set { itemheight = value; }
        }
    }
}
