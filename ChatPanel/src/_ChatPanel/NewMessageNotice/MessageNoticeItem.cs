/*
 * Models one entry of a chat notice list and works out how it should be laid out. The constructor
 * wraps the raw fields in a NewMessage and picks a SendOrReceiveContentType from msgType,
 * Standby1Type and markers such as "[图片" or "[文件" in the text; for file messages it also reads a
 * JSON payload into a name, a size, paths and a transfer state. GetItemHeight needs the message
 * built by the constructor and a Graphics to measure with. It may pick the type again, wraps text
 * into SubContent through GetSubString or GetFuHaoSubString, shortens sender names into FirstTitle
 * and SecondTitle, and stores ControlHeight. Wrapping and trimming work by measuring ever longer
 * prefixes with Graphics.MeasureString, and wrapped text is capped at five lines. Animated
 * pictures and emoji repaint the item's ClickRect in the owning NewMessageNotice on every frame,
 * once OwnerNoticeListBox is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace _ChatPanel.NewMessageNotice
{
    /// <summary>
    /// 通知列表单项
    /// </summary>
    public class MessageNoticeItem
    {
        /// <summary>
        /// Starts as an empty string, not null. In this class only GetContentTypeAndHeight writes
        /// it, through HandleEventstate, from the third ':'-separated field of a remote-control
        /// message, and only when that field is not empty. Otherwise it keeps whatever a caller
        /// assigned.
        /// </summary>
        private string m_Eventstate = "";

        /// <summary>
        /// 记录消息办理事件的状态发送状态
        /// </summary>
        public string HandleEventstate
        {
            get { return m_Eventstate; }
            set { m_Eventstate = value; }
        }

        // @符号传过来的at谁的人员ID集合
        private List<string> m_AtItem;
        // @符号位置对应出现的索引位置
        private Dictionary<string, Dictionary<int, List<Dictionary<int, int>>>> m_AtItemLocation;
        #region 属性
        /// <summary>
        /// The setter stores the list reference it is given and does not copy it, so later changes
        /// to the caller's list show through this property.
        /// </summary>
        public List<string> AtItem
        {
            get { return m_AtItem; }
            set { m_AtItem = value; }
        }
        /// <summary>
        /// Shape: a string key maps to an int-keyed dictionary whose values are lists of int-to-int
        /// dictionaries. This class only stores the reference it is given and builds no part of it.
        /// </summary>
        public Dictionary<string, Dictionary<int, List<Dictionary<int, int>>>> AtItemLocation
        {
            get { return m_AtItemLocation; }
            set { m_AtItemLocation = value; }
        }
        // 记录查看我@我消息的时候，如果@的是我才显示提示
        private string m_AtMySelf = "";
        /// <summary>
        /// Defaults to an empty string rather than null, so a caller can call string methods on it
        /// before anything has been assigned.
        /// </summary>
        public string AtMySelf
        {
            get { return m_AtMySelf; }
            set { m_AtMySelf = value; }
        }
        #endregion
        #region 属性
        /// <summary>
        /// 内容控件显示的图片
        /// </summary>
        public System.Drawing.Image ContentImage = null;

        /// <summary>
        /// The constructor sets this from imagename for pictures and for other content, and from
        /// the JSON SavePath for file messages. It is null when neither of those sources supplied a
        /// value.
        /// </summary>
        private string m_FullFilePath;
        /// <summary>
        /// 本地图片地址
        /// </summary>
        public string FullFilePath
        {
            get { return m_FullFilePath; }
            set { m_FullFilePath = value; }
        }
        /// <summary>
        /// File messages take this from the JSON FilePath. Group pictures take the file-name part
        /// of imagename. For every other message it stays null.
        /// </summary>
        private string m_ServerFileName;
        /// <summary>
        /// 文件传服务器上传下载的文件名字（图片）
        /// </summary>
        public string ServerFileName
        {
            get { return m_ServerFileName; }
            set { m_ServerFileName = value; }
        }
        /// <summary>
        /// gif动态图片
        /// </summary>
        public AnimateImage ImgAnimate;
        /// <summary>
        /// Built once in the constructor and read by every layout method. Mseeage returns this same
        /// object, so a field changed through it also changes what a later GetItemHeight call sees.
        /// </summary>
        private NewMessage message;
        public NewMessage Mseeage
        {
            get { return message; }
            set { message = value; }
        }
        /// <summary>
        /// Message kinds this item can draw. The constructor sets one from msgType, Standby1Type
        /// and markers in the text, and GetItemHeight or GetContentTypeAndHeight can set it again
        /// during layout.
        /// </summary>
        public enum SendOrReceiveContentType
        {
            /// <summary>
            /// 文本消息
            /// </summary>
            TextContent = 0,
            /// <summary>
            /// 图片消息
            /// </summary>
            PictureContent = 1,
            /// <summary>
            /// 地图文件类型
            /// </summary>
            PictureMap = 2,
            /// <summary>
            /// 语音消息
            /// </summary>
            VoiceContent = 3,
            /// <summary>
            /// 名片
            /// </summary>
            Card = 4,
            /// <summary>
            /// In GetContentTypeAndHeight an announcement is wrapped with GetSubString only while
            /// the type is GroupAnnouncementText. With any other type, the same text goes through
            /// the emoji-aware GetFuHaoSubString.
            /// </summary>
            GroupAnnouncementText = 5,
            GroupAnnouncementFuHao = 6,
            /// <summary>
            /// Chosen for system messages with Standby1Type "13", and for private or group text
            /// that contains both "link={" and "title".
            /// </summary>
            ContentShare = 7,
            /// <summary>
            /// Chosen for system types "10" and "16" while YuYinYiDu is false. Once that flag is
            /// true, ExamineAndHaveRead is chosen instead.
            /// </summary>
            ExamineAndApprove = 8,
            /// <summary>
            /// 审批已读
            /// </summary>
            ExamineAndHaveRead = 9,
            /// <summary>
            /// 审批评论或关注
            /// </summary>
            AuditCommentOrConcerd = 10,
            /// <summary>
            /// Private messages with Standby1Type "21" or "friAdd" get this type. Only the "21"
            /// case also keeps the passed image and gets a 52x52 ImageSize in GetItemHeight.
            /// </summary>
            SenAddFriendRequest = 11,
            /// <summary>
            /// Set when the text contains "[远程控制协助". GetContentTypeAndHeight then reads the
            /// ':'-separated fields to choose the wording and the event state.
            /// </summary>
            RemoteDeskRequest = 12,
            /// <summary>
            /// 查看外部链接
            /// </summary>
            ViewOutUrl = 13,
            /// <summary>
            /// Used for system messages with Standby1Type "8". GetItemHeight then sets BiaoJiText
            /// to "告警" or "预警" depending on the robot name.
            /// </summary>
            ModuleAlarm = 14,
            /// <summary>
            /// 门户消息推送
            /// </summary>
            MessageNotice = 15,
            /// <summary>
            /// 表情符号和文本一起发送
            /// </summary>
            FuHaoAndText = 16,
            /// <summary>
            /// GIF图片
            /// </summary>
            Gif = 17,
            /// <summary>
            ///普通文件
            /// </summary>
            File = 18,
            /// <summary>
            /// Chosen when the file JSON's FileType equals the name of ResourceTool.FileType.wjj.
            /// </summary>
            Folder = 19,
            /// <summary>
            /// 视频文件
            /// </summary>
            Video = 20,
            /// <summary>
            /// 普通图片文件
            /// </summary>
            FilePic = 21,
            /// <summary>
            /// Text and NormalText are aliases with value 0, so any comparison or switch treats
            /// them as TextContent. Enum.ToString on the value 0 may return any of the three names.
            /// </summary>
            Text = TextContent,
            NormalText = TextContent,
            /// <summary>
            /// Implicit values continue from the previous member, so Notice is 1 and expression is
            /// 2. In any comparison they therefore equal PictureContent and PictureMap.
            /// </summary>
            Notice,
            expression
        }
        /// <summary>
        /// 消息内容的类型
        /// </summary>
        private SendOrReceiveContentType m_ContentType;

        /// <summary>
        /// Read this after GetItemHeight has run. Layout can replace the constructor's choice, for
        /// example turning a picture into Gif, or retyping plain text as TextContent.
        /// </summary>
        public SendOrReceiveContentType ContentType
        {
            get { return m_ContentType; }
            set { m_ContentType = value; }
        }
        /// <summary>
        /// 公文主题
        /// </summary>
        private string m_OficeTitle = "";
        /// <summary>
        /// Defaults to an empty string. Nothing in this class writes to it, so it holds only what a
        /// caller assigns.
        /// </summary>
        public string OficeTitle
        {
            get { return m_OficeTitle; }
            set { m_OficeTitle = value; }
        }
        /// <summary>
        /// Tag text drawn next to the sender. GetItemHeight sets it for alarms, approvals and
        /// comments (and clears it for follows), and GetContentTypeAndHeight sets "公告". A non-empty
        /// value takes 45 px from the width allowed for SecondTitle.
        /// </summary>
        public string BiaoJiText = "";
        /// <summary>
        /// 选择的起始位置
        /// </summary>
        public System.Drawing.PointF SelectStartPos = new PointF(0, 0);
        /// <summary>
        /// 选择的结束位置
        /// </summary>
        public System.Drawing.PointF SelectEndPos = new PointF(0, 0);
        /// <summary>
        /// 外部链接地址
        /// </summary>
        public string OutUrl = "";
        /// <summary>
        /// 当前审批事件ID
        /// </summary>
        private string flowApplicationFormId;
        /// <summary>
        /// Set only by the constructor, for approval types "10" and "16" whose text has more than
        /// five ';'-separated fields. Otherwise it stays null.
        /// </summary>
        public string FlowApplicationFormId
        {
            get { return flowApplicationFormId; }
            set { flowApplicationFormId = value; }
        }
        #endregion
        /// <summary>
        /// 创建通知列表单项并判断消息内容的类型
        /// </summary>
        public MessageNoticeItem(string FirstSenderID1, string FirstSenderName1, string SecondSenderID1, string SecondSenderName1, string msgId1, int msgType1, string standby11, string contmsg1, Image contentImage1, string imagename, string robotname1, bool control1)
        {
            // Every later branch reads message, so it is built first. m_MessageContent keeps the
            // raw text for splitting by ';' further down.
            message = new NewMessage(FirstSenderID1, FirstSenderName1, SecondSenderID1, SecondSenderName1, msgId1, msgType1, standby11, contmsg1, robotname1, control1);
            m_MessageContent = contmsg1;
            // msgType 2 is a system notice, 0 is a private message and 1 is a group message. For
            // any other value ContentType keeps its default, TextContent.
            if (message.msgType == 2)//消息通知
            {
                // Standby1Type is compared with ==, so a null value fails every test here and the
                // item keeps the default TextContent.
                if (message.Standby1Type == "8")//消息通知
                {
                    m_ContentType = SendOrReceiveContentType.ModuleAlarm;
                }
                else if (message.Standby1Type == "10" || message.Standby1Type == "16")//审批或已读回执通知
                {
                    // Nothing in the constructor sets YuYinYiDu before this point, so the field is
                    // still false here and this branch sets ExamineAndApprove. GetItemHeight makes
                    // the same choice again later, once YuYinYiDu may have been set.
                    if (m_YuYinYiDu)
                    {
                        m_ContentType = SendOrReceiveContentType.ExamineAndHaveRead;
                    }
                    else
                    {
                        m_ContentType = SendOrReceiveContentType.ExamineAndApprove;
                    }
                    // The approval text holds ';'-separated fields. The form id is the fifth field
                    // (index 4), and it is taken only when there are at least six fields.
                    string[] TandS1 = MessageContent.Split(';');
                    // For example, "a;b;c;d;F;x" splits into six fields and gives the id "F". The
                    // five-field text "a;b;c;d;F" also has a field at index 4, but it is skipped
                    // because the test needs more than five.
                    if (TandS1.Length > 5)
                    {
                        flowApplicationFormId = TandS1[4];
                    }
                }
                else if (message.Standby1Type == "11")//公文评论
                {
                    m_ContentType = SendOrReceiveContentType.AuditCommentOrConcerd;
                }
                else if (message.Standby1Type == "12")//关注公文
                {
                    m_ContentType = SendOrReceiveContentType.AuditCommentOrConcerd;
                }
                // This is a new "if", not an "else if". Types 10, 11 and 12 also reach this chain,
                // but none of them match 13, 15 or 30, so their type is kept.
                if (message.Standby1Type == "13")//内容分享
                {
                    m_ContentType = SendOrReceiveContentType.ContentShare;
                    // The shared picture and its path are kept as they were passed. The return
                    // below means none of the later checks run for this type.
                    ContentImage = contentImage1;
                    m_FullFilePath = imagename;
                    return;
                }
                else if (message.Standby1Type == "15")//门户消息推送
                {
                    // A portal push without the "#$#" marker stays TextContent and falls through
                    // to the end of the constructor without setting anything else.
                    m_ContentType = SendOrReceiveContentType.TextContent;
                    // A portal push that contains "#$#" carries a link after that marker.
                    // GetItemHeight splits it into text and OutUrl.
                    if (message.contmsg.Contains("#$#"))
                    {
                        m_ContentType = SendOrReceiveContentType.ViewOutUrl;
                        return;
                    }
                }
                else if (message.Standby1Type == "30")//服务消息
                {
                    // Service messages are laid out as plain text. GetItemHeight wraps them the
                    // same way as a portal push without a link.
                    m_ContentType = SendOrReceiveContentType.TextContent;
                    return;
                }
            }
            else if (message.msgType == 0)//对方发来消息
            {
                // Standby1Type decides the kind before the text is inspected. Only an empty value
                // goes on to detect text markers.
                if (Mseeage.Standby1Type == "21")
                {
                    // Only the "21" form keeps the passed picture in ContentImage. The "friAdd"
                    // form below sets the same type but stores no image.
                    m_ContentType = SendOrReceiveContentType.SenAddFriendRequest;
                    ContentImage = contentImage1;
                    return;
                }
                else if (Mseeage.Standby1Type == "22")
                {
                    // Portal-style notices in a private conversation. GetItemHeight shows their
                    // text on a single line without wrapping.
                    m_ContentType = SendOrReceiveContentType.MessageNotice;
                    return;
                }
                else if (Mseeage.Standby1Type == "23" || Mseeage.Standby1Type == "friDel")
                {
                    //删除好友
                    return;
                }
                else if (Mseeage.Standby1Type == "friAdd")
                {
                    m_ContentType = SendOrReceiveContentType.SenAddFriendRequest;
                    return;
                }
                else if (string.IsNullOrEmpty(Mseeage.Standby1Type))
                {
                    // Reached only when Standby1Type is null or empty. Any other value, such as
                    // "inst", leaves ContentType at TextContent here, although GetItemHeight later
                    // lays out "inst" through GetContentTypeAndHeight as it does an empty type.
                    string content = message.contmsg;
                    // Text markers are checked in a fixed order, and the first one found wins. A
                    // message containing both "[图片" and "[文件" is therefore treated as a picture.
                    if (message.contmsg.Contains("[图片"))
                    {
                        // 计算原始图片名称
                        if (content.Length > "[图片".Length && content.IndexOf("]") >= "[图片".Length)
                        {
                            // The name is everything between the marker and the first "]". For
                            // "[图片abc.png]" the "]" is at index 10, so Substring(3, 7) gives
                            // "abc.png". The cut assumes the marker is at the start of the text.
                            m_FileNmae = content.Substring("[图片".Length, content.IndexOf("]") - "[图片".Length);
                        }
                        m_ContentType = SendOrReceiveContentType.PictureContent;
                        // A multi-frame image is shown as an animation that redraws the item on
                        // every frame. Only a single-frame image is stored in ContentImage.
                        ImgAnimate = new AnimateImage(contentImage1);
                        if (ImgAnimate.FrameCount > 1)
                        {
                            // The handler is attached before Play, so the very first frame change
                            // already repaints the item.
                            ImgAnimate.OnFrameChanged += this.image_OnFrameChanged;
                            m_ContentType = SendOrReceiveContentType.Gif;
                            //ImgAnimate播放
                            ImgAnimate.Play();
                        }
                        else
                        {
                            // In this private branch only a single-frame picture records
                            // imagename. An animated one leaves m_FullFilePath unset, while the
                            // group branch below records it for both kinds.
                            ContentImage = contentImage1;
                            //本地图片全路径中文名称
                            m_FullFilePath = imagename;
                        }
                        // The original pixel size is kept here because GetContentTypeAndHeight
                        // scales the display size from it. contentImage1 must not be null on this
                        // path.
                        m_ImagePicSize = new Size(contentImage1.Width, contentImage1.Height);
                        return;
                    }
                    else
                    {
                        //控件需要显示的图片
                        ContentImage = contentImage1;
                        //本地图片全路径中文名称
                        m_FullFilePath = imagename;
                        // 文件接受中的图片大小 
                        if (contentImage1 != null)
                        {
                            // Non-picture messages can also come with an image, such as a map or a
                            // file thumbnail. Its size is recorded only when one is given.
                            m_ImagePicSize = new Size(contentImage1.Width, contentImage1.Height);
                        }
                        // The "]" may appear anywhere in the text. Only the two substrings are
                        // checked, not their order.
                        if (message.contmsg.Contains("[地理定位") && message.contmsg.Contains("]"))
                        {
                            m_ContentType = SendOrReceiveContentType.PictureMap;
                            return;
                        }
                        else if (message.contmsg.Contains("[文件") && message.contmsg.Contains("]"))
                        {
                            // This strips the three-character "[文件" prefix and the single closing
                            // character. For example, "[文件{...}]" leaves "{...}". It relies on the
                            // text starting with the marker and ending with "]". The JObject.Parse
                            // call fails on text that is not valid JSON.
                            string jsonStr = message.contmsg.Substring(3, message.contmsg.Length - 4);
                            var JS = JObject.Parse(jsonStr);
                            // The fields read below are FileType, PcSend, State, SavePath,
                            // FileSize, FileName and FilePath. State and PcSend are compared as
                            // strings such as "3" and "1".
                            var FileData = JsonConvert.DeserializeObject<_ChatPanel.ResourceTool.RecordFileInfo>(jsonStr);
                            // The file kind decides the layout height in GetContentTypeAndHeight:
                            // Video and FilePic get the tall 290 px block, and everything else
                            // gets 100 px.
                            if (FileData.FileType == ResourceTool.FileType.video.ToString())
                            {
                                m_ContentType = SendOrReceiveContentType.Video;
                            }
                            else if (FileData.FileType == ResourceTool.FileType.wjj.ToString())
                            {
                                m_ContentType = SendOrReceiveContentType.Folder;
                            }
                            else if (FileData.FileType == ResourceTool.FileType.pic.ToString())
                            {
                                m_ContentType = SendOrReceiveContentType.FilePic;
                            }
                            else
                            {
                                m_ContentType = SendOrReceiveContentType.File;
                            }
                            // 记录文件在传输过程中的状态
                            if (FileData.PcSend == "1")
                            {
                                if (FileData.State == "-2")//文件过期
                                {
                                    m_FileTransferState = ResourceTool.TransferState.FileExpiry;
                                }
                                else if (FileData.State == "-1")//上传失败
                                {
                                    m_FileTransferState = ResourceTool.TransferState.UploadFailed;
                                }
                                else if (FileData.State == "0")//初始状态
                                {
                                    m_FileTransferState = ResourceTool.TransferState.Init;
                                }
                                else if (FileData.State == "1")//上传中
                                {
                                    m_FileTransferState = ResourceTool.TransferState.UploadFailed;
                                }
                                else if (FileData.State == "2")//上传暂停
                                {
                                    m_FileTransferState = ResourceTool.TransferState.StopUploading;
                                }
                                else if (FileData.State == "3")//上传成功
                                {
                                    m_FileTransferState = ResourceTool.TransferState.UploadSuccess;
                                }
                                else
                                {
                                    m_FileTransferState = ResourceTool.TransferState.Init;
                                }
                            }
                            else
                            {
                                if (FileData.State == "-2")
                                {
                                    m_FileTransferState = ResourceTool.TransferState.FileExpiry;
                                }
                                else if (FileData.State == "-1")
                                {
                                    m_FileTransferState = ResourceTool.TransferState.DownloadFailed;
                                }
                                else if (FileData.State == "0")
                                {
                                    m_FileTransferState = ResourceTool.TransferState.Init;
                                }
                                else if (FileData.State == "1")
                                {
                                    m_FileTransferState = ResourceTool.TransferState.DownloadFailed;
                                }
                                else if (FileData.State == "2")
                                {
                                    m_FileTransferState = ResourceTool.TransferState.StopDownloading;
                                }
                                else if (FileData.State == "3")
                                {
                                    m_FileTransferState = ResourceTool.TransferState.DownloadSuccess;
                                }
                                else
                                {
                                    m_FileTransferState = ResourceTool.TransferState.Init;
                                }
                            }

                            //本地图片全路径中文名称
                            FullFilePath = FileData.SavePath;
                            // The size is stored as the same text that came in the JSON, with no
                            // parsing or formatting.
                            m_sizefile = FileData.FileSize;
                            m_FileNmae = FileData.FileName;
                            // Once the transfer state is "3", the displayed name comes from the
                            // local save path instead of the name in the message.
                            if (FileData.State == "3")
                            {
                                // Path.GetFileName keeps only the last path segment, so
                                // "dl\report.pdf" becomes "report.pdf". A null SavePath gives
                                // null.
                                m_FileNmae = System.IO.Path.GetFileName(FileData.SavePath);
                            }
                            //文件传服务器上传下载的文件名字（图片）
                            m_ServerFileName = FileData.FilePath;
                            return;
                        }
                        else if (message.contmsg.Contains("[公告") && message.contmsg.Contains("]"))//计算公告的内容大小
                        {
                            // In this private branch the file check comes first, while the group
                            // branch checks announcements first. Text holding both "[文件" and "[公告"
                            // with a "]" is therefore a file here but an announcement in a group.
                            m_ContentType = SendOrReceiveContentType.GroupAnnouncementText;
                            return;
                        }
                        else if (message.contmsg.Contains("[名片") && message.contmsg.Contains(","))//名片
                        {
                            // A card needs "[名片" and a comma. Unlike the other markers, no closing
                            // "]" is required.
                            m_ContentType = SendOrReceiveContentType.Card;
                            return;
                        }
                        else if (message.contmsg.Contains("[语音消息"))//语音消息
                        {
                            // Only the marker is checked here. GetContentTypeAndHeight later
                            // parses the fields inside the brackets for the read flag and the
                            // duration.
                            m_ContentType = SendOrReceiveContentType.VoiceContent;
                            return;
                        }
                        else if (message.contmsg.Contains("[远程控制协助"))//远程控制协助
                        {
                            m_ContentType = SendOrReceiveContentType.RemoteDeskRequest;
                            return;
                        }
                        else if (message.contmsg.Contains("link={") && message.contmsg.Contains("title"))
                        {
                            // The same test is used later by GetContentTypeAndHeight, which parses
                            // the JSON after "link=" for the title and the body.
                            m_ContentType = SendOrReceiveContentType.ContentShare;
                            return;
                        }
                        else if (message.contmsg.Contains("[Emoji"))
                        {
                            // This private branch matches "[Emoji", while GetContentTypeAndHeight
                            // looks for "[表情符号". Text matched here by "[Emoji" alone is retyped as
                            // TextContent during layout.
                            m_ContentType = SendOrReceiveContentType.FuHaoAndText;
                            return;
                        }
                        else
                        {
                            // Anything with no recognised marker is plain text, wrapped by
                            // GetSubString during layout.
                            m_ContentType = SendOrReceiveContentType.TextContent;
                            return;
                        }
                    }
                }
            }
            else if (message.msgType == 1)//群组消息
            {
                // Quit, dismiss and delete notices leave ContentType at its default, and they do
                // not return early.
                if (message.Standby1Type == "quit" || message.Standby1Type == "dismiss" || message.Standby1Type == "groupDelete")
                {
                    //退群、群解散或移出群的消息
                }
                else if (message.Standby1Type == "notify")//群通知
                {
                    // Group "notify" and "admin" messages are handled the same way both here and
                    // in GetItemHeight, where they are cut to at most two lines.
                    m_ContentType = SendOrReceiveContentType.MessageNotice;
                    return;
                }
                else if (message.Standby1Type == "admin")
                {
                    m_ContentType = SendOrReceiveContentType.MessageNotice;
                    return;
                }
                else if (message.Standby1Type == "rcved")
                {
                    //自己点击查看过某条群消息后制作的一个标识消息
                    return;
                }
                else if (string.IsNullOrEmpty(message.Standby1Type) || message.Standby1Type == "101")//群组消息
                {
                    // "101" is treated the same as an empty Standby1Type, so its text goes through
                    // the same marker checks.
                    string content = message.contmsg;
                    if (message.contmsg.Contains("[图片"))
                    {
                        // 计算原始图片名称
                        if (content.Length > "[图片".Length && content.IndexOf("]") >= "[图片".Length)
                        {
                            m_FileNmae = content.Substring("[图片".Length, content.IndexOf("]") - "[图片".Length);
                        }
                        m_ContentType = SendOrReceiveContentType.PictureContent;
                        // As in the private branch, contentImage1 must not be null here, because
                        // both AnimateImage and the size line below read it.
                        ImgAnimate = new AnimateImage(contentImage1);
                        if (ImgAnimate.FrameCount > 1)
                        {
                            ImgAnimate.OnFrameChanged += this.image_OnFrameChanged;
                            m_ContentType = SendOrReceiveContentType.Gif;
                            //ImgAnimate播放
                            ImgAnimate.Play();
                        }
                        else
                        {
                            ContentImage = contentImage1;
                        }
                        //本地图片全路径中文名称
                        m_FullFilePath = imagename;
                        // For group pictures the server file name is the file name part of the
                        // local path.
                        if (!string.IsNullOrEmpty(imagename))
                        {
                            // Only the file-name part of the local path is kept. For example,
                            // "pic\a1.jpg" gives "a1.jpg".
                            m_ServerFileName = System.IO.Path.GetFileName(imagename);
                        }
                        m_ImagePicSize = new Size(contentImage1.Width, contentImage1.Height);
                        return;
                    }
                    else
                    {
                        //控件需要显示的图片
                        ContentImage = contentImage1;
                        //本地图片全路径中文名称
                        m_FullFilePath = imagename;
                        // 文件接受中的图片大小 
                        if (contentImage1 != null)
                        {
                            // The size is recorded only when an image came with the message.
                            // Otherwise ImagePicSize stays 0x0.
                            m_ImagePicSize = new Size(contentImage1.Width, contentImage1.Height);
                        }
                        // Maps come first among the non-picture markers, so a map text that also
                        // contains "[公告" is still a map.
                        if (message.contmsg.Contains("[地理定位") && message.contmsg.Contains("]"))
                        {
                            m_ContentType = SendOrReceiveContentType.PictureMap;
                            return;
                        }
                        else if (message.contmsg.Contains("[公告") && message.contmsg.Contains("]"))//计算公告的内容大小
                        {
                            // Announcements are checked before files in group messages, which is
                            // the reverse of the private branch.
                            m_ContentType = SendOrReceiveContentType.GroupAnnouncementText;
                            return;
                        }
                        else if (message.contmsg.Contains("[文件") && message.contmsg.Contains("]"))
                        {
                            // "[文件".Length is 3, so this is the same cut as in the private-message
                            // branch: the prefix and the last character are removed.
                            string jsonStr = message.contmsg.Substring(3, message.contmsg.Length - "[文件".Length - 1);
                            var JS = JObject.Parse(jsonStr);
                            // Deserialising into RecordFileInfo gives the same fields the private
                            // branch reads, and the type and state mapping below matches it.
                            var FileData = JsonConvert.DeserializeObject<_ChatPanel.ResourceTool.RecordFileInfo>(jsonStr);
                            if (FileData.FileType == ResourceTool.FileType.video.ToString())
                            {
                                m_ContentType = SendOrReceiveContentType.Video;
                            }
                            else if (FileData.FileType == ResourceTool.FileType.wjj.ToString())
                            {
                                m_ContentType = SendOrReceiveContentType.Folder;
                            }
                            else if (FileData.FileType == ResourceTool.FileType.pic.ToString())
                            {
                                m_ContentType = SendOrReceiveContentType.FilePic;
                            }
                            else
                            {
                                m_ContentType = SendOrReceiveContentType.File;
                            }
                            // 记录文件在传输过程中的状态
                            if (FileData.PcSend == "1")
                            {
                                if (FileData.State == "-2")//文件过期
                                {
                                    m_FileTransferState = ResourceTool.TransferState.FileExpiry;
                                }
                                else if (FileData.State == "-1")//上传失败
                                {
                                    m_FileTransferState = ResourceTool.TransferState.UploadFailed;
                                }
                                else if (FileData.State == "0")//初始状态
                                {
                                    m_FileTransferState = ResourceTool.TransferState.Init;
                                }
                                else if (FileData.State == "1")//上传中
                                {
                                    m_FileTransferState = ResourceTool.TransferState.UploadFailed;
                                }
                                else if (FileData.State == "2")//上传暂停
                                {
                                    m_FileTransferState = ResourceTool.TransferState.StopUploading;
                                }
                                else if (FileData.State == "3")//上传成功
                                {
                                    m_FileTransferState = ResourceTool.TransferState.UploadSuccess;
                                }
                                else
                                {
                                    m_FileTransferState = ResourceTool.TransferState.Init;
                                }
                            }
                            else
                            {
                                if (FileData.State == "-2")
                                {
                                    m_FileTransferState = ResourceTool.TransferState.FileExpiry;
                                }
                                else if (FileData.State == "-1")
                                {
                                    m_FileTransferState = ResourceTool.TransferState.DownloadFailed;
                                }
                                else if (FileData.State == "0")
                                {
                                    m_FileTransferState = ResourceTool.TransferState.Init;
                                }
                                else if (FileData.State == "1")
                                {
                                    m_FileTransferState = ResourceTool.TransferState.DownloadFailed;
                                }
                                else if (FileData.State == "2")
                                {
                                    m_FileTransferState = ResourceTool.TransferState.StopDownloading;
                                }
                                else if (FileData.State == "3")
                                {
                                    m_FileTransferState = ResourceTool.TransferState.DownloadSuccess;
                                }
                                else
                                {
                                    m_FileTransferState = ResourceTool.TransferState.Init;
                                }
                            }
                            //本地图片全路径中文名称
                            FullFilePath = FileData.SavePath;
                            m_sizefile = FileData.FileSize;
                            m_FileNmae = FileData.FileName;
                            // Folders keep the name from the message. Other files take their name
                            // from SavePath when one is present, whatever the transfer state.
                            if (FileData.FileType != ResourceTool.FileType.wjj.ToString() && !string.IsNullOrEmpty(FileData.SavePath))
                            {
                                m_FileNmae = System.IO.Path.GetFileName(FileData.SavePath);
                            }
                            //文件传服务器上传下载的文件名字（图片）
                            m_ServerFileName = FileData.FilePath;
                            // Returning here skips the card, voice, remote, share and emoji checks
                            // for any file message.
                            return;
                        }
                        else if (message.contmsg.Contains("[名片") && message.contmsg.Contains(","))//名片
                        {
                            m_ContentType = SendOrReceiveContentType.Card;
                            return;
                        }
                        else if (message.contmsg.Contains("[语音消息"))//语音消息
                        {
                            m_ContentType = SendOrReceiveContentType.VoiceContent;
                            return;
                        }
                        else if (message.contmsg.Contains("[远程控制协助"))//远程控制协助
                        {
                            m_ContentType = SendOrReceiveContentType.RemoteDeskRequest;
                            return;
                        }
                        else if (message.contmsg.Contains("link={") && message.contmsg.Contains("title"))
                        {
                            m_ContentType = SendOrReceiveContentType.ContentShare;
                            return;
                        }
                        else if (message.contmsg.Contains("表情符号"))
                        {
                            // Group emoji text is matched by "表情符号" without the bracket, while the
                            // private branch matches "[Emoji".
                            m_ContentType = SendOrReceiveContentType.FuHaoAndText;
                            return;
                        }
                        else
                        {
                            m_ContentType = SendOrReceiveContentType.TextContent;
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 图片播放事件
        /// </summary>
        public void image_OnFrameChanged(object sender, EventArgs e)
        {
            // Any exception raised while invalidating is swallowed, so a frame tick never
            // propagates an error back into the animation.
            try
            {
                if (ownerNoticeListBox != null)
                {
                    // ClickRect is in list coordinates and the list scrolls. Subtracting
                    // chatVScroll.Value converts it to visible coordinates: with ClickRect.Y at
                    // 500 and a scroll value of 320, the area at Y 180 is repainted.
                    ownerNoticeListBox.Invalidate(new Rectangle(this.ClickRect.X, this.ClickRect.Y - ownerNoticeListBox.chatVScroll.Value, this.ClickRect.Width, this.ClickRect.Height));
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 消息内容按行拆分后需要显示的字符串
        /// </summary>
        private string[] m_SubContent = new string[1];
        /// <summary>
        /// 消息内容按行拆分后需要显示的字符串
        /// </summary>
        public string[] SubContent
        {
            // Holds at most five lines after GetSubString or GetFuHaoSubString. HandleContentShare
            // cuts it to three lines, and the group notify branch cuts it to two.
            get { return m_SubContent; }
            set { m_SubContent = value; }
        }
        /// <summary>
        /// 每行的高度
        /// </summary>
        int onerowheight = 20;
        /// <summary>
        /// 控件的底部边距
        /// </summary>
        int ButtomMargin = 40;
        /// <summary>
        /// 表情符号的大小
        /// </summary>
        Size FuHaoSize = new Size(22, 22);
        /// <summary>
        /// 内容区域的左右边距是12
        /// </summary>
        int ContentMargin = 12;
        /// <summary>
        /// 链接区域头部的高度
        /// </summary>
        int LinkHeight = 36;
        /// <summary>
        /// 审批控件的头部的边距
        /// </summary>
        int ExamTopMargin = 15;
        /// <summary>
        /// 审批控件的子内部容区域的间隔
        /// </summary>
        int ExamMiddleMargin = 7;
        /// <summary>
        /// 审批的状态区域的高度
        /// </summary>
        int ExamApproveStateOneHeight = 40;
        /// <summary>
        /// 审批主题的区域的高低
        /// </summary>
        int Examthememargin = 31;
        /// <summary>
        /// 标题区域是间隔
        /// </summary>
        int TitleMiddleMargin = 3;

        /// <summary>
        /// 公文子标题题头
        /// </summary>
        private string[] m_OfficeSubTitle = new string[1];
        /// <summary>
        /// 公文子标题题头
        /// </summary>
        public string[] OfficeSubTitle
        {
            // GetExamAndApproveSize sets this to a single element holding the whole title, and
            // GetOfficeTitle replaces it with two lines when the title is wider than the text
            // width.
            get { return m_OfficeSubTitle; }
            set { m_OfficeSubTitle = value; }
        }
        private string m_LinkUrl = "";
        /// <summary>
        /// 内容区域的文本内容
        /// </summary>
        private string m_MessageContent = "";

        /// <summary>
        /// 控件的内容区域
        /// </summary>
        private System.Drawing.RectangleF m_FirstClickRect = new RectangleF(0, 0, 0, 0);
        /// <summary>
        /// 第二点击区域
        /// </summary>
        private System.Drawing.RectangleF m_SecondClickRect = new RectangleF(0, 0, 0, 0);
        /// <summary>
        /// 控件的内容区域
        /// </summary>
        public System.Drawing.RectangleF FirstClickRect
        {
            get { return m_FirstClickRect; }
            set { m_FirstClickRect = value; }
        }
        /// <summary>
        /// 第二点击区域
        /// </summary>
        public System.Drawing.RectangleF SecondClickRect
        {
            get { return m_SecondClickRect; }
            set { m_SecondClickRect = value; }
        }
        /// <summary>
        /// 链接Url
        /// </summary>
        public string LinkUrl
        {
            get { return m_LinkUrl; }
            set { m_LinkUrl = value; }
        }

        /// <summary>
        /// 内容区域的文本内容
        /// </summary>
        public string MessageContent
        {
            get { return m_MessageContent; }
            set { m_MessageContent = value; }
        }
        /// <summary>
        /// 第一行需要显示的字符串
        /// </summary>
        private string m_FirstTitle = "";
        /// <summary>
        /// 第二行需要显示的字符串
        /// </summary>
        private string m_SecondTitle = "";
        /// <summary>
        /// 审批主体的内容
        /// </summary>
        private string m_ThirdTitle = "";
        /// <summary>
        /// The sender name after GetTitleName has cut it to MaxFirstTitleWidth, with "..." added
        /// when it was too wide.
        /// </summary>
        public string FirstTitle
        {
            get { return m_FirstTitle; }
            set { m_FirstTitle = value; }
        }
        /// <summary>
        /// 第二行需要显示的字符串
        /// </summary>
        public string SecondTitle
        {
            // The second sender name, trimmed to the width left after the first title and any tag.
            // GetItemHeight sets it for system and group messages but not for private ones.
            get { return m_SecondTitle; }
            set { m_SecondTitle = value; }
        }
        /// <summary>
        /// 审批主体的内容
        /// </summary>
        public string ThirdTitle
        {
            // When it is not empty, GetContentTypeAndHeight makes the item 20 px taller, using 60
            // instead of 40 above the content.
            get { return m_ThirdTitle; }
            set { m_ThirdTitle = value; }
        }
        /// <summary>
        /// 公文标题长度
        /// </summary>
        public int FirstRowWidth = 0;
        /// <summary>
        /// 语音时长
        /// </summary>
        public string VoiceTimer = "0";
        // 语音长度比较
        private int MaxYuYinLength = 170;
        //最大时间
        private int MaxTime = 60;
        /// <summary>
        /// 语音是否已读
        /// </summary>
        private bool m_YuYinYiDu = false;
        /// <summary>
        /// One flag serves two uses. Voice messages set it from their bracketed fields, and
        /// approval items read it to choose ExamineAndHaveRead or ExamineAndApprove. Code in this
        /// class only ever sets it to true.
        /// </summary>
        public bool YuYinYiDu
        {
            get { return m_YuYinYiDu; }
            set { m_YuYinYiDu = value; }
        }
        // 属性--ImageSize ： （聊天消息图片大小)
        private Size m_ImageSize = new Size(0, 0);
        /// <summary>
        /// The display size chosen during layout: 52x52 for cards, friend requests, shares and
        /// remote requests, a scaled size for pictures and maps, and a width by 38 px for voice.
        /// </summary>
        public System.Drawing.Size ImageSize
        {
            get { return m_ImageSize; }
            set { m_ImageSize = value; }
        }
        // 属性--ImagePicSize ： （原始图片大小)
        private Size m_ImagePicSize = new Size(0, 0);
        /// <summary>
        /// The original pixel size taken from the constructor's image. It stays 0x0 when no image
        /// was passed, and the scaling in GetContentTypeAndHeight divides by it.
        /// </summary>
        public System.Drawing.Size ImagePicSize
        {
            get { return m_ImagePicSize; }
            set { m_ImagePicSize = value; }
        }
        /// <summary>
        /// 内容分享的标题
        /// </summary>
        public string[] ContentShareTitle = new string[1];

        /// <summary>
        /// 内容分享的字体
        /// </summary>
        Font FontContentShareTitle = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
        /// <summary>
        /// 内容分享正文的字体
        /// </summary>
        Font timefont = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));

        #region 获取公文的标题和副标题
        /// <summary>
        /// 获取公文的主题和副标题
        /// </summary>
        /// <param name="title"></param>
        /// <param name="maxwidth"></param>
        /// <param name="TitleFont"></param>
        /// <param name="g"></param>
        private void GetOfficeTitle(string title, int maxwidth, System.Drawing.Font TitleFont, System.Drawing.Graphics g)
        {
            // If the title has one character or less, the loop below does not run and both lines
            // stay empty. If no shorter prefix is too wide, firststr ends as every character but
            // the last and secondstr stays empty.
            string firststr = "";//计算的第一行数据
            string secondstr = "";//计算的剩下的数据
            if (!string.IsNullOrEmpty(title))
            {
                // Prefixes grow by one character until one is wider than maxwidth. The prefix
                // without its last character becomes line 1, and secondstr is taken from index i
                // onward.
                for (int i = 1; i < title.Length; i++)
                {
                    firststr = title.Substring(0, i);
                    if (g.MeasureString(firststr, TitleFont).Width > maxwidth)
                    {
                        firststr = title.Substring(0, i - 1);
                        secondstr = title.Substring(i);//之后的所有内容
                        break;
                    }
                }
            }
            string strsecond = "...";// 第二行的数据，
            SizeF textSize = g.MeasureString(secondstr, TitleFont);
            // The test is strict, so a remainder exactly maxwidth wide still goes through the
            // trimming loop.
            if (textSize.Width < maxwidth)
            {
                strsecond = secondstr;
            }
            else
            {
                // Adds characters one at a time before "...". When the result is wider than
                // maxwidth, it keeps one character less.
                for (int i = 0; i < secondstr.Length; i++)
                {
                    strsecond = secondstr.Substring(0, i) + "...";
                    textSize = g.MeasureString(strsecond, TitleFont);
                    if (textSize.Width > maxwidth)
                    {
                        strsecond = secondstr.Substring(0, i - 1) + "...";
                        break;
                    }
                }
            }
            // The array is replaced with a fresh two-element one on every call, dropping the
            // single-title array set by GetExamAndApproveSize.
            OfficeSubTitle = new string[2];
            OfficeSubTitle[0] = firststr;
            OfficeSubTitle[1] = strsecond;
        }
        #endregion
        #region 获取消息的内容信息
        /// <summary>
        /// 获取消息的内容信息 以前的版本
        /// </summary>
        /// <param name="_maxcontrolwidth"></param>
        public void GetSubString1(System.Drawing.Graphics g, int _maxtextrectwidth, System.Drawing.Font font, string MessageContent)
        {
            // Wraps text that has no line breaks into m_SubContent by measured width. GetSubString
            // only sends text here when it contains neither a real nor an escaped line break.
            string[] str = null;
            List<string> strlist = new List<string>();
            // Any exception inside is swallowed. m_SubContent then keeps what it held at that
            // moment, which can be the previous call's array or a partly filled new one.
            try
            {
                // An empty string gives one empty line. GetSubString does not call this for empty
                // text, so the case is reached only by a direct call.
                if (string.IsNullOrEmpty(MessageContent))
                {
                    strlist.Add("");
                }
                else
                {
                    SizeF size;
                    size = new SizeF(0f, 0f);
                    size = g.MeasureString(MessageContent, font);
                    // The comparison is strict, so text exactly as wide as the box goes through
                    // the wrapping path and ends up as a single line.
                    if (size.Width < _maxtextrectwidth)
                    {
                        strlist.Add(MessageContent);
                    }
                    else
                    {
                        size = g.MeasureString("好", font);
                        //链接好的宽度
                        int perCount = Convert.ToInt32(_maxtextrectwidth / size.Width) - 10;
                        if (perCount <= 0)
                        {
                            perCount = 1;
                        }
                        // This is an upper bound on the number of lines, because every line except
                        // the last holds at least perCount characters. Unused slots stay null and are
                        // filtered out below.
                        str = new string[Convert.ToInt32(MessageContent.Length / perCount) + 2];
                        int k2 = 0;
                        string key = string.Empty;
                        string msg = MessageContent;
                        int j = 0;
                        while (msg.Length > 0)
                        {
                            //防止数组越界，取不剩下的字符串长度是否大于maxcount的值
                            int cutlen = (msg.Length > perCount ? perCount : msg.Length);
                            // Grows the cut one character at a time until the measured prefix is
                            // at least the box width or reaches the end of the remaining text.
                            while (true)
                            {
                                key = msg.Substring(0, cutlen);
                                size = g.MeasureString(key, font);
                                // The rest of the text fits as a final line once cutlen reaches its
                                // end. It is stored whole without checking the width again.
                                if (cutlen == msg.Length)
                                {
                                    str[j] = key;
                                    j++;
                                    //把添加过后的在源字符串中删除
                                    msg = msg.Remove(0, cutlen);
                                    break;
                                }
                                // While the prefix is narrower than the box, one more character is
                                // tried. The first prefix that reaches the width ends the inner
                                // loop.
                                if (size.Width < _maxtextrectwidth)
                                {
                                    cutlen++;
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            // The last measured string fills the width exactly, so it is kept
                            // whole. Otherwise it overflowed, and the final character is pushed to
                            // the next line.
                            if (size.Width == _maxtextrectwidth)
                            {
                                str[j] = key;
                                j++;
                                //把添加过后的在源字符串中删除
                                msg = msg.Remove(0, cutlen);
                            }
                            else
                            {
                                //字符串截取更正
                                msg = msg.Remove(0, cutlen - 1);
                                // For example, with a 100 px box and "abcdef" measuring 104 px at
                                // cutlen 6, the line becomes "abcde" and five characters are
                                // removed, so "f" starts the next line.
                                str[j] = key.Substring(0, key.Length - 1);
                                j++;
                                k2 = k2 + cutlen - 1;
                            }
                        }
                        // Only filled, non-empty slots are copied. Slots left null by the
                        // oversized array are dropped here.
                        for (int i = 0; i < str.Length; i++)
                        {
                            if (!string.IsNullOrEmpty(str[i]))
                            {
                                strlist.Add(str[i]);
                            }
                        }
                    }
                }
                // More than five lines are cut down to four full lines plus a fifth line trimmed
                // to end in "...". If no trim overflows, the fifth line is the last tried prefix
                // plus "...", or empty when the line has one character or fewer.
                if (strlist.Count <= 5)
                {
                    m_SubContent = new string[strlist.Count];
                    for (int i = 0; i < strlist.Count; i++)
                    {
                        m_SubContent[i] = strlist[i];
                    }
                }
                else
                {
                    // Only the first five wrapped lines are looked at. Lines six and later are
                    // discarded, and only the fifth is re-trimmed.
                    m_SubContent = new string[5];
                    //处理多余五行的字符串，要显示省略号
                    for (int i = 0; i < 4; i++)
                    {
                        m_SubContent[i] = strlist[i];
                    }
                    string ellipsis = "...";
                    //第二行多余的字符串
                    string second1 = "";
                    for (int i = 1; i < strlist[4].Length; i++)
                    {
                        // Prefixes of the fifth line are tried from two characters upward. The one
                        // kept is the last that fits together with the ellipsis.
                        second1 = strlist[4].Substring(0, i + 1) + ellipsis;
                        if (g.MeasureString(second1, font).Width > _maxtextrectwidth)
                        {
                            second1 = strlist[4].Substring(0, i) + ellipsis;
                            break;
                        }
                    }
                    m_SubContent[4] = second1;
                }
            }
            catch
            {
            }
        }
        #endregion

        #region 获取剪切的字符串
        /// <summary>
        /// 换行符
        /// </summary>
        /// <param name="_maxcontrolwidth"></param>
        public void GetSubString2(System.Drawing.Graphics g, int _maxtextrectwidth, System.Drawing.Font font, string MessageContent)
        {
            // Each '\n'-separated paragraph is wrapped on its own. With "\r\n" breaks, each
            // paragraph keeps a trailing '\r', which is measured together with its text.
            string[] lines = MessageContent.Split('\n');
            string v_subcontent = "";
            List<string> wrappedRows = new List<string>();
            if (lines == null)
            {
                return;
            }
            for (int i = 0; i < lines.Length; i++)
            {
                v_subcontent = lines[i];
                SizeF size = new SizeF(0f, 0f);
                // Empty paragraphs are kept as blank lines, so "a\n\nb" gives three lines.
                // GetSubString1 instead drops empty pieces.
                if (string.IsNullOrEmpty(v_subcontent))
                {
                    wrappedRows.Add("");
                }
                else
                {
                    size = g.MeasureString(v_subcontent, font);
                    if (size.Width < _maxtextrectwidth)
                    {
                        wrappedRows.Add(v_subcontent);
                    }
                    else
                    {
                        size = g.MeasureString("好", font);
                        //链接好的宽度
                        int perCount = Convert.ToInt32(_maxtextrectwidth / size.Width) - 10;
                        if (perCount <= 0)
                        {
                            perCount = 1;
                        }
                        // This is sized from the whole message rather than from this paragraph, so
                        // it is at least as large as the paragraph needs.
                        string[] str = new string[Convert.ToInt32(MessageContent.Length / perCount) + 2];
                        int k2 = 0;
                        string key = string.Empty;
                        string msg = v_subcontent;
                        int j = 0;
                        while (msg.Length > 0)
                        {
                            int cutlen = (msg.Length > perCount ? perCount : msg.Length);//防止数组越界，取不剩下的字符串长度是否大于maxcount的值
                            while (true)
                            {
                                key = msg.Substring(0, cutlen);
                                size = g.MeasureString(key, font);
                                if (cutlen == msg.Length)
                                {
                                    str[j] = key;
                                    j++;
                                    msg = msg.Remove(0, cutlen);//把添加过后的在源字符串中删除
                                    break;
                                }
                                if (size.Width < _maxtextrectwidth)
                                {
                                    cutlen++;
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            if (size.Width == _maxtextrectwidth)
                            {
                                str[j] = key;
                                j++;
                                msg = msg.Remove(0, cutlen);//把添加过后的在源字符串中删除
                            }
                            else
                            {
                                msg = msg.Remove(0, cutlen - 1);
                                str[j] = key.Substring(0, key.Length - 1);
                                j++;
                                k2 = k2 + cutlen - 1;
                            }

                        }
                        // Paragraph lines are appended in order. Null slots from the oversized
                        // buffer are skipped.
                        for (int k = 0; k < str.Length; k++)
                        {
                            if (!string.IsNullOrEmpty(str[k]))
                            {
                                wrappedRows.Add(str[k]);
                            }
                        }
                    }
                }
            }

            // The same five-line cap as GetSubString1 applies, counted over all paragraphs
            // together, so later paragraphs can be cut off completely.
            if (wrappedRows.Count <= 5)
            {
                m_SubContent = new string[wrappedRows.Count];
                for (int k1 = 0; k1 < wrappedRows.Count; k1++)
                {
                    m_SubContent[k1] = wrappedRows[k1];
                }

            }
            else
            {
                m_SubContent = new string[5];
                //处理多余五行的字符串，要显示省略号
                for (int k2 = 0; k2 < 4; k2++)
                {
                    m_SubContent[k2] = wrappedRows[k2];
                }
                string ellipsis = "...";//第二行多余的字符串
                string second1 = "";
                for (int i = 1; i < wrappedRows[4].Length; i++)
                {
                    second1 = wrappedRows[4].Substring(0, i + 1) + ellipsis;
                    if (g.MeasureString(second1, font).Width > _maxtextrectwidth)
                    {
                        second1 = wrappedRows[4].Substring(0, i) + ellipsis;
                        break;
                    }
                }
                m_SubContent[4] = second1;
            }
        }
        #endregion

        #region 获取消息的内容信息
        /// <summary>
        /// 获取消息的内容信息
        /// </summary>
        /// <param name="_maxcontrolwidth"></param>
        public void GetSubString(System.Drawing.Graphics g, int _maxcontrolwidth, System.Drawing.Font font, string MessageContent)
        {
            // Null or empty text changes nothing, so SubContent keeps its previous value. Before
            // any call that value is a one-element array holding null.
            if (!string.IsNullOrEmpty(MessageContent))
            {
                // A real line break sends the text to the paragraph-aware GetSubString2.
                if (MessageContent.Contains("\n"))
                {
                    this.GetSubString2(g, _maxcontrolwidth, font, MessageContent);
                }
                else if (MessageContent.Contains("\\n"))
                {
                    // A literal backslash followed by n is turned into a real break first. For
                    // example, the seven characters a\nb\nc become three lines "a", "b" and "c".
                    MessageContent = MessageContent.Replace("\\n", "\n");
                    this.GetSubString2(g, _maxcontrolwidth, font, MessageContent);
                }
                else
                {
                    // Text with no break of either kind is wrapped as one paragraph.
                    this.GetSubString1(g, _maxcontrolwidth, font, MessageContent);
                }
            }
        }
        #endregion
        #region 获取含表情符号和文本的数据
        /// <summary>
        /// 获取含表情符号和文本的数据
        /// </summary>
        /// <param name="_maxtextrectwidth"></param>
        /// <param name="font"></param>
        /// <param name="MessageContent"></param>
        private void GetFuHaoSubString2(System.Drawing.Graphics g, int _maxtextrectwidth, System.Drawing.Font font, string MessageContent)
        {
            // Works like GetSubString2, but a paragraph containing "[表情符号" and "]" is wrapped
            // token by token. Each emoji token counts as FuHaoSize.Width, 22 px, and is never
            // split across lines.
            string[] lines = MessageContent.Split('\n');
            string v_subcontent = "";
            List<string> wrappedRows = new List<string>();
            if (lines == null)
            {
                return;
            }
            // k4 indexes the rows of a plain paragraph and is reset for each such paragraph below.
            // Emoji paragraphs use their own k2 instead.
            int k4 = 0;
            for (int i = 0; i < lines.Length; i++)
            {
                v_subcontent = lines[i];
                SizeF size = new SizeF(0f, 0f);
                if (string.IsNullOrEmpty(v_subcontent))
                {
                    wrappedRows.Add("");
                }
                else
                {
                    string subcontent = v_subcontent;
                    // Both markers are only checked for presence. A "]" appearing before the token
                    // still passes this test.
                    if (v_subcontent.Contains("[表情符号") && subcontent.Contains("]"))
                    {
                        string contentperrow = "";
                        float rowwidth = 0;
                        size = g.MeasureString("好", font);
                        //链接好的宽度
                        int perCount = Convert.ToInt32(_maxtextrectwidth / size.Width) - 10;
                        if (perCount <= 0)
                        {
                            perCount = 1;
                        }
                        // The row buffer is sized from the whole message, not from this paragraph,
                        // so it is at least as large as this paragraph needs.
                        string[] str = new string[Convert.ToInt32(MessageContent.Length / perCount) + 2];
                        int k2 = 0;
                        string tempword = "";
                        while (subcontent.Length > 0)
                        {
                            // Characters before the next token build up in tempword. Their
                            // measured width is added to rowwidth only when a token or a line
                            // break is reached.
                            int istart = subcontent.IndexOf("[表情符号");
                            // A value of 0 means an emoji token starts the remaining text.
                            // Otherwise one plain character is handled per pass of the loop.
                            if (istart == 0)
                            {
                                //处理表情前面可能有文字的情况
                                if (!string.IsNullOrEmpty(tempword))
                                {
                                    size = g.MeasureString(tempword, font);
                                    rowwidth = size.Width + rowwidth;
                                    tempword = "";
                                }
                                float rowwidth2 = rowwidth + FuHaoSize.Width;
                                // A token that would overflow closes the current line without
                                // using up the token. The loop then sees it again at the start of
                                // an empty row.
                                if (rowwidth2 > _maxtextrectwidth)
                                {
                                    str[k2] = contentperrow;
                                    tempword = "";
                                    if (k2 == 0)
                                    {
                                        // Only the first row's width is recorded, and only at the
                                        // moment that row is closed.
                                        FirstRowWidth = (int)rowwidth;
                                    }
                                    tempword = "";
                                    k2++;
                                    rowwidth = 0;
                                    contentperrow = "";
                                    continue;
                                }
                                else
                                {
                                    int iIndex = subcontent.IndexOf("]");
                                    // The token runs from its "[" to the first "]" after it, and
                                    // is added to the line as one unit.
                                    string keycontent = subcontent.Substring(istart, iIndex - istart + 1);
                                    subcontent = subcontent.Substring(iIndex + 1, subcontent.Length - (iIndex + 1));
                                    contentperrow = contentperrow + keycontent;
                                    if (string.IsNullOrEmpty(subcontent))
                                    {
                                        str[k2] = contentperrow;
                                        tempword = "";
                                        if (k2 == 0)
                                        {
                                            // When the first row ends with a token, its width
                                            // includes that token's 22 px.
                                            FirstRowWidth = (int)(rowwidth) + FuHaoSize.Width;
                                        }
                                        tempword = "";
                                        k2++;
                                        rowwidth = 0;
                                        contentperrow = "";
                                        continue;
                                    }
                                    rowwidth = rowwidth2;
                                    continue;
                                }

                            }
                            // Measures the pending plain characters before taking one more
                            // character. A line break therefore happens when the text already
                            // gathered is too wide, not when the next character would be.
                            size = g.MeasureString(tempword, font);
                            float rowwidth1 = size.Width + rowwidth;
                            if (rowwidth1 > _maxtextrectwidth)
                            {
                                // Closing the line does not consume the current character. The
                                // loop then measures it again against an empty row.
                                str[k2] = contentperrow;
                                tempword = "";
                                if (k2 == 0)
                                {
                                    FirstRowWidth = (int)rowwidth;
                                }
                                k2++;
                                rowwidth = 0;
                                contentperrow = "";
                                continue;
                            }
                            else
                            {
                                // The character is added both to the row text and to the pending
                                // run whose width is measured later.
                                contentperrow = contentperrow + subcontent.Substring(0, 1);
                                tempword = tempword + subcontent.Substring(0, 1);
                                subcontent = subcontent.Substring(1, subcontent.Length - 1);
                                if (string.IsNullOrEmpty(subcontent))
                                {
                                    str[k2] = contentperrow;
                                    tempword = "";
                                    if (k2 == 0)
                                    {
                                        FirstRowWidth = (int)rowwidth1;
                                    }
                                    contentperrow = "";
                                    k2++;
                                    continue;
                                }
                            }
                        }
                        for (int k = 0; k < str.Length; k++)
                        {
                            if (!string.IsNullOrEmpty(str[k]))
                            {
                                wrappedRows.Add(str[k]);
                            }
                        }
                        // This skips the plain-text path below and goes on to the next paragraph.
                        continue;
                    }
                    else
                    {
                        size = g.MeasureString(v_subcontent, font);
                        if (size.Width < _maxtextrectwidth)
                        {
                            // These two values are computed here but never used.
                            int docheight = Convert.ToInt32(size.Height + 20);
                            int docwidth = Convert.ToInt32(size.Width + 10 + 2 * ContentMargin);
                            wrappedRows.Add(v_subcontent);
                        }
                        else
                        {
                            size = g.MeasureString("好", font);
                            //链接好的宽度
                            int perCount = Convert.ToInt32(_maxtextrectwidth / size.Width) - 10;
                            if (perCount <= 0)
                            {
                                perCount = 1;
                            }
                            string[] str = new string[Convert.ToInt32(MessageContent.Length / perCount) + 2];
                            int k2 = 0;
                            string key = string.Empty;
                            string msg = v_subcontent;
                            // The plain-row counter starts at 0 for each wrapped paragraph,
                            // because each paragraph gets a new buffer.
                            k4 = 0;
                            while (msg.Length > 0)
                            {
                                int cutlen = (msg.Length > perCount ? perCount : msg.Length);//防止数组越界，取不剩下的字符串长度是否大于maxcount的值
                                while (true)
                                {
                                    key = msg.Substring(0, cutlen);
                                    size = g.MeasureString(key, font);
                                    if (cutlen == msg.Length)
                                    {
                                        str[k4] = key;
                                        k4++;
                                        msg = msg.Remove(0, cutlen);//把添加过后的在源字符串中删除
                                        break;
                                    }
                                    if (size.Width < _maxtextrectwidth)
                                    {
                                        cutlen++;
                                        continue;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                if (size.Width == _maxtextrectwidth)
                                {
                                    str[k4] = key;
                                    k4++;
                                    msg = msg.Remove(0, cutlen);//把添加过后的在源字符串中删除
                                }
                                else
                                {
                                    msg = msg.Remove(0, cutlen - 1);
                                    if (k4 >= str.Length)
                                    {
                                        m_SubContent = str;
                                    }
                                    str[k4] = key.Substring(0, key.Length - 1);
                                    k4++;
                                    k2 = k2 + cutlen - 1;
                                }

                            }
                            for (int k = 0; k < str.Length; k++)
                            {
                                if (!string.IsNullOrEmpty(str[k]))
                                {
                                    wrappedRows.Add(str[k]);
                                }
                            }
                        }
                    }
                }
            }

            // The cap is applied to the combined rows of all paragraphs, with the fifth row
            // trimmed to end in "..." as in the other wrappers.
            if (wrappedRows.Count <= 5)
            {
                m_SubContent = new string[wrappedRows.Count];
                for (int k1 = 0; k1 < wrappedRows.Count; k1++)
                {
                    m_SubContent[k1] = wrappedRows[k1];
                }
            }
            else
            {
                m_SubContent = new string[5];
                //处理多余五行的字符串，要显示省略号
                for (int k2 = 0; k2 < 4; k2++)
                {
                    m_SubContent[k2] = wrappedRows[k2];
                }
                string ellipsis = "...";//第二行多余的字符串
                string second1 = "";
                for (int i = 1; i < wrappedRows[4].Length; i++)
                {
                    second1 = wrappedRows[4].Substring(0, i + 1) + ellipsis;
                    if (g.MeasureString(second1, font).Width > _maxtextrectwidth)
                    {
                        second1 = wrappedRows[4].Substring(0, i) + ellipsis;
                        break;
                    }
                }
                m_SubContent[4] = second1;
            }
        }
        #endregion

        #region 获取内容是表情符和文本的数据

        /// <summary>
        /// 获取内容是表情符和文本的数据
        /// </summary>
        /// <param name="_maxcontrolwidth"></param>
        /// <param name="font"></param>
        /// <param name="content"></param>
        public void GetFuHaoSubString(System.Drawing.Graphics g, int _maxcontrolwidth, System.Drawing.Font font, string content)
        {
            // The check reads the MessageContent property, the item's stored text, not the content
            // parameter. If the stored text is empty, nothing is wrapped, even when content has
            // text.
            if (!string.IsNullOrEmpty(MessageContent))
            {
                this.GetFuHaoSubString2(g, _maxcontrolwidth, font, content);
            }
        }
        #endregion

        #region 获取审批的消息
        /// <summary>
        /// 计算审批消息或已读的内容信息
        /// </summary>
        public void GetExamAndApproveSize(System.Drawing.Graphics g, System.Drawing.Font TitleFont, string MessageContent, int ContentBorderMargin)
        {
            // The border margin counts once on each side. The resulting width is used both to
            // decide whether the title needs two lines and to trim those lines.
            int emargin = 2 * ContentBorderMargin;
            // For example, with ContentBorderMargin 10 the text width is 220 + 26 - 20 = 226 px.
            int maxwidth = 220 + 26 - emargin;//最大的文字的控件的宽度
            int m_ThirdSize = 0;
            // Comments and follows use three title rows and no approval-state area. Approvals, in
            // the else branch, use four rows plus the state area.
            if (m_ContentType == SendOrReceiveContentType.AuditCommentOrConcerd)
            {
                //发表评论或者内容显示
                int titlerowgs = 3;//题头的行数
                // The measured height of "审批" is used as the height of one row, and the row count
                // multiplies it.
                SizeF titleCharSize = g.MeasureString("审批", TitleFont);
                // Field index 2 of the ';'-separated text is the title, and it is used only when
                // there are more than three fields. Otherwise OfficeSubTitle stays a one-element
                // array holding null.
                string[] level1 = MessageContent.Split(';');
                OfficeSubTitle = new string[1];
                if (level1.Length > 3)
                {
                    //发文单位
                    string title = level1[2];
                    OfficeSubTitle[0] = title;
                    SizeF titleSize = g.MeasureString(title, TitleFont);
                    if (titleSize.Width > maxwidth)
                    {
                        // A title that needs two lines adds one more row to the height.
                        titlerowgs = 4;
                        GetOfficeTitle(title, maxwidth, TitleFont, g);
                    }
                    else
                    {
                        // This sets the shared field to zero for the rest of this item's life. Any
                        // later call then also leaves out the 3 px title gap.
                        TitleMiddleMargin = 0;
                    }
                }
                // For example, with rows 16 px high and a title that fits: 16 * 3 + 15 * 2 + 31 +
                // 7 + 0 = 116, and ControlHeight becomes 116 + 80 = 196. With fewer than four
                // fields, TitleMiddleMargin stays 3, giving 119.
                m_ThirdSize = Convert.ToInt32(titleCharSize.Height) * titlerowgs + ExamTopMargin * 2 + Examthememargin + ExamMiddleMargin + TitleMiddleMargin;
            }
            else
            {
                //审批消息处理
                int titlerowgs = 4;//题头的行数
                // Approval messages reserve four rows, or five when the title wraps, because they
                // have more lines than comments.
                SizeF titleCharSize = g.MeasureString("审批", TitleFont);
                OfficeSubTitle = new string[1];
                string[] level1 = MessageContent.Split(';');
                if (level1.Length > 3)
                {
                    //发文单位
                    string title = level1[2];
                    OfficeSubTitle[0] = title;
                    SizeF titleSize = g.MeasureString(title, TitleFont);
                    if (titleSize.Width > maxwidth)
                    {
                        titlerowgs = 5;
                        //计算发文单位赋值给消息的内容
                        GetOfficeTitle(title, maxwidth, TitleFont, g);
                    }
                    else
                    {
                        TitleMiddleMargin = 0;
                    }
                }
                // Each ';'-separated field after the first two adds one ExamMiddleMargin gap. Five
                // fields add 3 * 7 = 21 px.
                m_ThirdSize = Convert.ToInt32(titleCharSize.Height) * titlerowgs + ExamTopMargin * 2 + (level1.Length - 2) * ExamMiddleMargin + Examthememargin + ExamApproveStateOneHeight + TitleMiddleMargin;
            }
            // The fixed 10 + 20 + 10 px are added together with ButtomMargin (40). For example,
            // the 193 px worked above gives 273.
            this.ControlHeight = m_ThirdSize + 10 + 20 + 10 + ButtomMargin;
        }
        #endregion

        #region 处理内容分享
        /// <summary>
        /// 处理内容是分享
        /// </summary>
        void HandleContentShare(System.Drawing.Graphics g, System.Drawing.Font fontcontent, string content, ref int textheight)
        {
            // If either marker is missing, nothing is changed and textheight keeps the value the
            // caller passed.
            if (content.Contains("link={") && content.Contains("title"))
            {
                m_ContentType = SendOrReceiveContentType.ContentShare;
                // Shares are drawn with a 52x52 thumbnail, and textheight is set to 100 px, which
                // the caller adds to 80.
                ImageSize = new Size(52, 52);
                textheight = 100;
                // The index is Length - 1, so the cut keeps the "{" and leaves a JSON object for
                // JObject.Parse. It assumes "link={" is at the start of the text.
                content = content.Substring("link={".Length - 1);
                JObject jsoncontent = JObject.Parse(content);
                // When the JSON has no "title" key, the indexer returns null and ToString throws.
                // The same holds for "content" below.
                string titlename = jsoncontent["title"].ToString();
                //第一行自己可以最大宽度
                int maxtextrecgwidth = 218;
                // The title is wrapped at 218 px into SubContent, and only its first two lines are
                // kept in ContentShareTitle.
                GetSubString(g, maxtextrecgwidth, fontcontent, titlename);
                if (SubContent.Length >= 2)
                {
                    ContentShareTitle = new string[2];
                    ContentShareTitle[0] = SubContent[0];
                    SizeF size = g.MeasureString(SubContent[1], fontcontent);
                    string subname1 = "";
                    // The second title line keeps its text if it fits. Otherwise it is shortened
                    // to end in "...". subname1 starts empty, so it stays empty if no trim
                    // overflows.
                    GetTitleName(g, SubContent[1], maxtextrecgwidth, fontcontent, ref subname1);
                    ContentShareTitle[1] = subname1;
                }
                else if (SubContent.Length > 0)
                {
                    ContentShareTitle = new string[1];
                    ContentShareTitle[0] = SubContent[0];
                }
                maxtextrecgwidth = 165;
                string contentone = jsoncontent["content"].ToString();
                // This second wrap replaces SubContent, which is why the title lines were copied
                // into ContentShareTitle first.
                GetSubString(g, maxtextrecgwidth, timefont, contentone);
                //计算内容分享的字符串
                int contentrownum = SubContent.Length;
                string[] substrlist = null;
                // At most three body lines are kept. Only the third is re-trimmed, and it is
                // replaced only if some prefix with "..." reaches 165 px.
                if (contentrownum > 3)
                {
                    //控件最多显示三行
                    substrlist = new string[3];
                    for (int i = 0; i < 3; i++)
                    {
                        substrlist[i] = SubContent[i];
                    }
                    string sstr = "...";//第二行多余的字符串
                    // The third body line is trimmed to the longest prefix that stays under 165 px
                    // when "..." is added.
                    for (int i = 0; i < m_SubContent[2].Length; i++)
                    {
                        string substr = m_SubContent[2].Substring(0, i + 1) + sstr;
                        SizeF size = g.MeasureString(substr, timefont);
                        if (size.Width >= maxtextrecgwidth)
                        {
                            substrlist[2] = m_SubContent[2].Substring(0, i) + sstr;
                            break;
                        }
                    }
                }
                else
                {
                    substrlist = new string[SubContent.Length];
                    for (int k = 0; k < SubContent.Length; k++)
                    {
                        substrlist[k] = SubContent[k];
                    }
                }
                // SubContent is rebuilt as a new array from the kept lines, so the array
                // GetSubString produced is not reused.
                if (substrlist != null && substrlist.Length > 0)
                {
                    SubContent = new string[substrlist.Length];
                    for (int i = 0; i < substrlist.Length; i++)
                    {
                        SubContent[i] = substrlist[i];
                    }
                }
                // The fixed height set here replaces the one set above it. The caller then
                // replaces it again with 80 plus textheight, so ControlHeight becomes 180.
                if (ContentShareTitle.Length == 1)
                {
                    this.controlHeight = 98;
                }
                else
                {
                    this.controlHeight = 122;
                }
            }
        }
        #endregion

        /// <summary>
        /// Sets name to title if it fits maxwidth, or else to the longest fitting prefix with "..."
        /// added. If no prefix overflows, name is left as passed in, so callers first set it to "".
        /// </summary>
        void GetTitleName(System.Drawing.Graphics g, string title, int maxwidth, System.Drawing.Font contentFont, ref string name)
        {
            // A title exactly maxwidth wide is not kept as it is but goes through the trimming
            // loop.
            if (g.MeasureString(title, contentFont).Width < maxwidth)
            {
                name = title;
            }
            else
            {
                string ellipsis = "...";
                for (int i = 1; i < title.Length; i++)
                {
                    // Each candidate is "..." placed before a growing prefix. At the first one
                    // wider than maxwidth, name becomes the prefix one character shorter followed
                    // by "...". If "...abcd" is the first to overflow, name is "abc...".
                    string candidate = ellipsis + title.Substring(0, i);
                    if (g.MeasureString(candidate, contentFont).Width > maxwidth)
                    {
                        name = title.Substring(0, i - 1) + ellipsis;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// 计算内容的内容高度
        /// </summary>
        /// <param name="TitleFont">字体</param>
        /// <param name="MessageContent">文本内容</param>
        /// <param name="ContentMargin">内容区域的边距</param>
        public void GetItemHeight(System.Drawing.Graphics g, System.Drawing.Font TitleFont, string MessageContent, int ContentMargin, int LeftMargin, int maxcontrolwidth, int MaxFirstTitleWidth)
        {
            // The default text width used for private and group content. The 28 px is subtracted
            // on every branch.
            int maxtextrectwidth = maxcontrolwidth - LeftMargin - 28;
            // System messages compute both titles and return at the end of this block, so the
            // private and group code below never runs for them.
            if (message.msgType == 2)
            {
                if (message.Standby1Type == "8")//模块预警告警
                {
                    m_ContentType = SendOrReceiveContentType.ModuleAlarm;
                    // Alarms have a narrower text area. For example, a 400 px control with
                    // ContentMargin 12 gives 400 - 28 - 10 - 15 - 10 - 24 = 313 px.
                    maxtextrectwidth = maxcontrolwidth - 28 - 10 - 15 - 10 - ContentMargin * 2;
                    // Alarms wrap message.contmsg, while approvals, comments and follows use the
                    // MessageContent argument.
                    this.GetSubString(g, maxtextrectwidth, TitleFont, message.contmsg);
                    // Adds 60 px of header to the wrapped lines, plus the bottom margin. For
                    // example, 3 lines give 3 * 20 + 60 + 40 = 160.
                    this.ControlHeight = SubContent.Length * onerowheight + 60 + ButtomMargin;
                    // robotname must not be null here. The tag is "告警" or "预警" depending on the
                    // robot name.
                    if (message.robotname.Contains("告警"))
                    {
                        BiaoJiText = "告警";
                    }
                    else if (message.robotname.Contains("预警"))//预警
                    {
                        BiaoJiText = "预警";
                    }
                }
                else if (message.Standby1Type == "10" || message.Standby1Type == "16")//已读回执或者审批
                {
                    // The approval type is chosen again here because YuYinYiDu may have changed
                    // since the constructor ran.
                    BiaoJiText = "审批";
                    if (m_YuYinYiDu)
                    {
                        m_ContentType = SendOrReceiveContentType.ExamineAndHaveRead;
                    }
                    else
                    {
                        m_ContentType = SendOrReceiveContentType.ExamineAndApprove;
                    }
                    GetExamAndApproveSize(g, TitleFont, MessageContent, ContentMargin);
                }
                else if (message.Standby1Type == "11")//评论
                {
                    BiaoJiText = "评论";
                    m_ContentType = SendOrReceiveContentType.AuditCommentOrConcerd;
                    GetExamAndApproveSize(g, TitleFont, MessageContent, ContentMargin);
                }
                else if (message.Standby1Type == "12")//关注
                {
                    // Follows clear the tag, so their second title keeps the extra 45 px that a
                    // tag would take.
                    BiaoJiText = "";
                    m_ContentType = SendOrReceiveContentType.AuditCommentOrConcerd;
                    GetExamAndApproveSize(g, TitleFont, MessageContent, ContentMargin);
                }
                // This is a separate chain. Types "10", "11" and "12" also reach it, but none of
                // them matches "13", "15" or "30", so their height stands.
                if (message.Standby1Type == "13")//内容分享
                {
                    int contentheight = 0;
                    m_ContentType = SendOrReceiveContentType.ContentShare;
                    HandleContentShare(g, TitleFont, MessageContent, ref contentheight);
                    this.ControlHeight = 80 + contentheight;
                }
                else if (message.Standby1Type == "15")//门户消息推送
                {
                    m_ContentType = SendOrReceiveContentType.TextContent;
                    if (message.contmsg.Contains("#$#"))
                    {
                        // Both link and plain portal pushes wrap inside the content margins, which
                        // are ContentMargin on each side.
                        maxtextrectwidth = maxcontrolwidth - LeftMargin - 28 - ContentMargin * 2;
                        m_ContentType = SendOrReceiveContentType.ViewOutUrl;
                        string mtstr2 = message.contmsg;
                        int k = mtstr2.IndexOf("#$#");
                        string messageText = mtstr2.Substring(0, k);
                        // The text after "#$#" becomes OutUrl, with its last three characters
                        // dropped. For "hi#$#ABCD#$#", k is 2 and OutUrl is "ABCD", while "hi" is
                        // wrapped as the message text.
                        OutUrl = mtstr2.Substring(k + 3, mtstr2.Length - k - 6);
                        GetSubString(g, maxtextrectwidth, TitleFont, messageText);
                        if (SubContent != null && SubContent.Length > 0)
                        {
                            if (string.IsNullOrEmpty(SubContent[0]))
                            {
                                // An empty first line reserves a second link-sized block instead
                                // of text rows: 36 + 20 + 20 + 36 + 40 = 152.
                                ControlHeight = LinkHeight + 20 + 20 + LinkHeight + ButtomMargin;
                            }
                            else
                            {
                                // For example, two text lines give 2 * 20 + 36 + 60 + 40 = 176.
                                ControlHeight = SubContent.Length * onerowheight + LinkHeight + 20 + 20 + 20 + ButtomMargin;
                            }
                        }
                        else
                        {
                            ControlHeight = LinkHeight + 20 + 20 + LinkHeight + ButtomMargin;
                        }
                    }
                    else
                    {
                        maxtextrectwidth = maxcontrolwidth - LeftMargin - 28 - ContentMargin * 2;
                        this.GetSubString(g, maxtextrectwidth, TitleFont, message.contmsg);
                        // For example, three lines give 3 * 20 + 20 + 10 + 10 + 40 + 20 = 160.
                        this.ControlHeight = SubContent.Length * onerowheight + 20 + 10 + 10 + ButtomMargin + 20;
                    }
                }
                else if (message.Standby1Type == "30")
                {
                    m_ContentType = SendOrReceiveContentType.TextContent;
                    maxtextrectwidth = maxcontrolwidth - LeftMargin - 28 - ContentMargin * 2;
                    this.GetSubString(g, maxtextrectwidth, TitleFont, message.contmsg);
                    this.ControlHeight = SubContent.Length * onerowheight + 20 + 10 + 10 + ButtomMargin + 20;
                }
                //计算第一行的文字，需要显示的FirstTitle
                string stritemname = "";
                // The first title is the first sender's name, trimmed to MaxFirstTitleWidth.
                // stritemname starts empty so that a name that never overflows still gets a
                // defined value.
                GetTitleName(g, message.FirstSenderName, MaxFirstTitleWidth, TitleFont, ref stritemname);
                FirstTitle = stritemname;
                //计算第二行的文字，需要显示的SecondTitle
                SizeF mtsize = g.MeasureString(FirstTitle, TitleFont);
                // The second title gets what is left after 125 px and the first title's width. It
                // loses 45 px more when a tag such as "审批" or "公告" is drawn.
                int maxsecondtitlewidth = (int)(maxcontrolwidth - 125 - mtsize.Width);
                // 标记字体获取宽度
                if (!string.IsNullOrEmpty(BiaoJiText))
                {
                    // For example, with a 400 px control, an 80 px first title and a tag, the
                    // second title gets 400 - 125 - 80 - 45 = 150 px.
                    maxsecondtitlewidth = maxsecondtitlewidth - 45;
                }

                stritemname = "";
                GetTitleName(g, message.SecondSenderName, maxsecondtitlewidth, TitleFont, ref stritemname);//45操作区域的剩下一行
                SecondTitle = stritemname;
                // Returning here means the private and group code below never runs for system
                // messages.
                return;
            }
            else if (message.msgType == 0)
            {
                // Private messages get only a FirstTitle. SecondTitle is left as it was.
                string stritemname = "";//重置第一行的名字
                GetTitleName(g, message.FirstSenderName, MaxFirstTitleWidth, TitleFont, ref stritemname);
                FirstTitle = stritemname;
                if (Mseeage.Standby1Type == "21")
                {
                    // Friend requests have a fixed body of 126 px, so the height is 166 with the
                    // bottom margin.
                    this.ControlHeight = 126 + ButtomMargin;
                    m_ContentType = SendOrReceiveContentType.SenAddFriendRequest;
                    ImageSize = new Size(52, 52);
                    return;
                }
                else if (Mseeage.Standby1Type == "22")
                {
                    m_ContentType = SendOrReceiveContentType.MessageNotice;
                    this.ControlHeight = 80 + ButtomMargin;
                    // The notice text is stored as one unwrapped line, and the height is fixed at
                    // 120 whatever the text's length.
                    m_SubContent = new string[1];
                    m_SubContent[0] = MessageContent;
                    return;
                }
                else if (Mseeage.Standby1Type == "23" || Mseeage.Standby1Type == "friDel")
                {
                    //删除好友
                    return;
                }
                else if (string.IsNullOrEmpty(Mseeage.Standby1Type) || Mseeage.Standby1Type == "inst")
                {
                    // Any other Standby1Type in a private message, such as "friAdd", matches no
                    // branch here and leaves ControlHeight and SubContent unchanged.
                    GetContentTypeAndHeight(MessageContent, TitleFont, g, maxtextrectwidth);
                    return;
                }
            }
            else if (message.msgType == 1)//客户端收到群发的消息
            {
                // Quit, dismiss and delete notices get no content layout, but they still get both
                // titles below.
                if (message.Standby1Type == "quit" || message.Standby1Type == "dismiss" || message.Standby1Type == "groupDelete")
                {
                }
                else if (message.Standby1Type == "notify")
                {
                    m_ContentType = SendOrReceiveContentType.MessageNotice;
                    // Notices use the narrower alarm-style width. For example, 400 - 10 - 15 - 10
                    // - 28 - 24 = 313 px.
                    maxtextrectwidth = maxcontrolwidth - 10 - 15 - 10 - 28 - 2 * ContentMargin;
                    GetSubString(g, maxtextrectwidth, TitleFont, MessageContent);
                    // Group notices show at most two lines. The second line is trimmed so that it
                    // ends in "...".
                    if (SubContent.Length > 2)
                    {
                        string[] recvdata = new string[2];
                        recvdata[0] = SubContent[0];
                        string ellipsis = "...";
                        // This is the fallback when no shorter prefix overflows: the whole second
                        // line with "..." added.
                        recvdata[1] = SubContent[1] + ellipsis;
                        for (int i = 0; i < SubContent[1].Length; i++)
                        {
                            string candidate = SubContent[1].Substring(0, i + 1) + ellipsis;
                            SizeF size = g.MeasureString(candidate, TitleFont);
                            if (size.Width > maxtextrectwidth)
                            {
                                recvdata[1] = SubContent[1].Substring(0, i) + ellipsis;
                                break;
                            }
                        }
                        m_SubContent = new string[2];
                        m_SubContent[0] = recvdata[0];
                        m_SubContent[1] = recvdata[1];
                    }
                    // For example, two lines give 40 + 40 + 2 * 20 + 20 = 140.
                    controlHeight = 40 + ButtomMargin + SubContent.Length * onerowheight + 20;
                }
                else if (message.Standby1Type == "admin")
                {
                    m_ContentType = SendOrReceiveContentType.MessageNotice;
                    maxtextrectwidth = maxcontrolwidth - 10 - 15 - 10 - 28 - 2 * ContentMargin;
                    GetSubString(g, maxtextrectwidth, TitleFont, MessageContent);
                    if (SubContent.Length > 2)
                    {
                        string[] recvdata = new string[2];
                        recvdata[0] = SubContent[0];
                        string ellipsis = "...";
                        recvdata[1] = SubContent[1] + ellipsis;
                        for (int i = 0; i < SubContent[1].Length; i++)
                        {
                            string candidate = SubContent[1].Substring(0, i + 1) + ellipsis;
                            SizeF size = g.MeasureString(candidate, TitleFont);
                            if (size.Width > maxtextrectwidth)
                            {
                                recvdata[1] = SubContent[1].Substring(0, i) + ellipsis;
                                break;
                            }
                        }
                        m_SubContent = new string[2];
                        m_SubContent[0] = recvdata[0];
                        m_SubContent[1] = recvdata[1];
                    }
                    controlHeight = 40 + ButtomMargin + SubContent.Length * onerowheight + 20;
                }
                else if (message.Standby1Type == "rcved")
                {
                }
                else if (string.IsNullOrEmpty(message.Standby1Type) || message.Standby1Type == "101")//群组消息
                {
                    // Group content uses the same layout helper as private content, with the
                    // default width maxcontrolwidth - LeftMargin - 28.
                    GetContentTypeAndHeight(MessageContent, TitleFont, g, maxtextrectwidth);
                }
                //计算第一行的文字，需要显示的FirstTitle
                string stritemname = "";
                GetTitleName(g, message.FirstSenderName, MaxFirstTitleWidth, TitleFont, ref stritemname);
                FirstTitle = stritemname;
                //计算第二行的文字，需要显示的SecondTitle
                SizeF mtsize = g.MeasureString(FirstTitle, TitleFont);
                // The same second-title budget as for system messages: 125 px are reserved, and
                // the tag costs 45 px more.
                int maxsecondtitlewidth = (int)(maxcontrolwidth - 125 - mtsize.Width);
                // 标记字体获取宽度
                if (!string.IsNullOrEmpty(BiaoJiText))
                {
                    maxsecondtitlewidth = maxsecondtitlewidth - 45;
                }
                stritemname = "";
                GetTitleName(g, message.SecondSenderName, maxsecondtitlewidth, TitleFont, ref stritemname);//45操作区域的剩下一行
                SecondTitle = stritemname;
            }
        }

        /// <summary>
        /// 计算区域大小
        /// </summary>
        private void GetContentTypeAndHeight(string content, System.Drawing.Font fontcontent, System.Drawing.Graphics g, int maxtextwidth)
        {
            // Each branch below sets msghight, and the end of the method turns it into
            // ControlHeight. Both arms of the final bsecondtop test compute the same height.
            int msghight = 0;
            bool bsecondtop = false;//第二行的控件是否紧贴着控件的上边
            // "[图片" is tested first, so any text holding it is laid out as a picture, whatever
            // other markers it contains.
            if (content.Contains("[图片"))
            {
                // A picture that was not turned into an animation in the constructor, such as one
                // whose constructor branch returned early, gets its AnimateImage here from
                // ContentImage.
                if (ImgAnimate == null)
                {
                    ImgAnimate = new AnimateImage(ContentImage);
                    if (ImgAnimate.FrameCount > 1)
                    {
                        ImgAnimate.OnFrameChanged += this.image_OnFrameChanged;
                        m_ContentType = SendOrReceiveContentType.Gif;
                        //ImgAnimate播放
                        ImgAnimate.Play();
                    }
                    else
                    {
                        m_ContentType = SendOrReceiveContentType.PictureContent;
                    }
                }
                //图片原始大小
                int oldwidth = m_ImagePicSize.Width;
                int oloheight = m_ImagePicSize.Height;

                #region 根据区域大小动态伸缩
                // The longer side is scaled to a step size: under 50 px keeps its own size, then
                // 100, 150 or 200, with 200 as the maximum. The other side keeps the aspect ratio.
                // For example, 300x150 becomes 200x100, and 40x60 stays 40x60. A zero-sized
                // original divides by zero.
                int fwidth = oldwidth;
                int flag = 0;//Horizontal
                if (oloheight > oldwidth)
                {
                    fwidth = oloheight;
                    flag = 1;//Vertical
                }
                int zoom = 50;
                if (fwidth < 50)
                {
                    zoom = fwidth;
                }
                if (fwidth >= 50 && fwidth < 100)
                {
                    zoom = 100;
                }
                if (fwidth >= 100 && fwidth < 150)
                {
                    zoom = 150;
                }
                if (fwidth >= 150 && fwidth < 200)
                {
                    zoom = 200;
                }
                if (fwidth >= 200)
                {
                    zoom = 200;
                }
                if (flag == 0)
                {
                    ImageSize = new Size(zoom, Convert.ToInt32(oloheight * zoom * 1.00 / oldwidth));
                }
                else
                {
                    // For example, a tall 60x120 image has 120 as its longer side, which gives a
                    // step of 150, so it is shown at 60 * 150 / 120 = 75 by 150. Images under 200
                    // px are scaled up to the next step.
                    ImageSize = new Size(Convert.ToInt32(oldwidth * zoom * 1.00 / oloheight), zoom);
                }
                #endregion
                // A picture's body height is its scaled height, with no padding added.
                msghight = ImageSize.Height;
                bsecondtop = true;
            }
            else if (content.Contains("[文件") && content.Contains("]"))
            {
                // Files use a fixed card height, and the type set in the constructor decides
                // between the two sizes.
                msghight = 100;
                bsecondtop = false;
                if (m_ContentType == SendOrReceiveContentType.Video || m_ContentType == SendOrReceiveContentType.FilePic)
                {
                    msghight = 290;
                    bsecondtop = false;
                }
            }
            else if (content.Contains("[地理定位") && content.Contains("]"))
            {
                // Maps use the same step scaling as pictures, but with a 50 px minimum. With a 0x0
                // ImagePicSize, the division below has a zero divisor.
                m_ContentType = SendOrReceiveContentType.PictureMap;
                //图片原始大小
                int oldwidth = m_ImagePicSize.Width;
                int oloheight = m_ImagePicSize.Height;
                #region 根据区域大小动态伸缩
                int fwidth = oldwidth;
                int flag = 0;//Horizontal
                if (oloheight > oldwidth)
                {
                    fwidth = oloheight;
                    flag = 1;//Vertical
                }
                // Unlike pictures, maps are never shown below 50 px on the longer side. For
                // example, 30x20 becomes 50x33.
                int zoom = 50;
                if (fwidth < 50)
                {
                    zoom = 50;
                }
                if (fwidth >= 50 && fwidth < 100)
                {
                    zoom = 100;
                }
                if (fwidth >= 100 && fwidth < 150)
                {
                    zoom = 150;
                }
                if (fwidth >= 150 && fwidth < 200)
                {
                    zoom = 200;
                }
                if (fwidth >= 200)
                {
                    zoom = 200;
                }
                if (flag == 0)
                {
                    ImageSize = new Size(zoom, Convert.ToInt32(oloheight * zoom * 1.00 / oldwidth));
                }
                else
                {
                    ImageSize = new Size(Convert.ToInt32(oldwidth * zoom * 1.00 / oloheight), zoom);
                }
                #endregion
                msghight = ImageSize.Height;
                bsecondtop = true;
            }
            else if (content.Contains("[公告") && content.Contains("]"))//计算公告的内容大小
            {
                // Drops the "[公告" prefix and the closing character. Announcements add 16 px of
                // padding and the "公告" tag.
                string announcementText = content.Substring(3, content.Length - 3 - 1);
                // The type set in the constructor decides which wrapper is used for the
                // announcement.
                if (m_ContentType == SendOrReceiveContentType.GroupAnnouncementText)
                {
                    GetSubString(g, maxtextwidth, fontcontent, announcementText);
                }
                else
                {
                    GetFuHaoSubString(g, maxtextwidth, fontcontent, announcementText);
                }
                // An empty wrap still reserves one row, and 16 px of padding are added below.
                if (SubContent.Length > 0)
                {
                    msghight = SubContent.Length * onerowheight;
                }
                else
                {
                    msghight = onerowheight;
                }
                bsecondtop = false;
                BiaoJiText = "公告";
                msghight = msghight + 16;
            }
            else if (content.Contains("[名片") && content.Contains(","))//名片
            {
                // Cards have a fixed 78 px body and a 52x52 picture.
                m_ContentType = SendOrReceiveContentType.Card;
                ImageSize = new Size(52, 52);
                msghight = 78;
                bsecondtop = true;
            }
            else if (content.Contains("[语音消息"))//语音消息
            {
                m_ContentType = SendOrReceiveContentType.VoiceContent;
                // The voice bubble is 38 px high. Its width is computed from the duration below.
                msghight = 38;
                bsecondtop = true;
                // The text inside the brackets is ';'-separated. For example, "[语音消息1;0;0;12]"
                // gives "1;0;0;12". The character after the first ';' marks the message as read
                // when it is "1", and the last field is the length in seconds.
                string con = content.Substring("[语音消息".Length, content.IndexOf("]") - "[语音消息".Length);//1;0;0;2
                int firstindex = con.IndexOf(";");
                int lastindex = con.LastIndexOf(";");
                // If there is no ';', IndexOf returns -1, and this test reads the first character
                // of con instead.
                if (con.Substring(firstindex + 1, 1) == "1")
                {
                    YuYinYiDu = true;
                }
                VoiceTimer = con.Substring(lastindex + 1, con.Length - lastindex - 1);
                int duration = 0;
                if (!string.IsNullOrEmpty(VoiceTimer))
                {
                    // Convert.ToInt32 throws when the last field is not a whole number. An empty
                    // field counts as 0 seconds.
                    duration = Convert.ToInt32(VoiceTimer);
                }
                //VoiceTimer 表示时长
                int voicelength = Convert.ToInt32(Math.Ceiling(duration * MaxYuYinLength * 1.00 / MaxTime));
                if (voicelength < 70)
                {
                    voicelength = 70;
                }
                if (voicelength >= MaxYuYinLength)
                {
                    voicelength = MaxYuYinLength;
                }
                ImageSize = new Size(voicelength, 38);
            }
            else if (content.Contains("[远程控制协助"))//远程控制协助请求
            {
                // The text between the marker and the last character is split by ':'. For example,
                // "[远程控制协助x:0:2]" gives "x", "0" and "2", that is type "0" and state "2".
                ImageSize = new Size(52, 52);
                string remotekey = "[远程控制协助";
                // The bracket content is split by ':'. Field 1 is the request type, where "0"
                // means control and "1" means assistance, and field 2 is the event state. Other
                // types use message.control to choose which own-request wording to show.
                string[] remotedata = content.Substring(remotekey.Length, content.Length - 1 - remotekey.Length).Split(':');
                m_ContentType = SendOrReceiveContentType.RemoteDeskRequest;
                if (remotedata.Length > 2)
                {
                    string remotetype = remotedata[1];
                    if (remotetype == "0")
                    {
                        // This writes into the existing SubContent array, which holds at least one
                        // element since it is created with one.
                        SubContent[0] = "请求控制您的电脑";
                    }
                    else if (remotetype == "1")
                    {
                        SubContent[0] = "请求您远程协助";
                    }
                    else if (message.control)
                    {
                        SubContent[0] = "您请求控制对方的电脑";
                    }
                    else
                    {
                        SubContent[0] = "您请求对方远程协助";
                    }
                    string eventstate = remotedata[2];
                    if (!string.IsNullOrEmpty(eventstate))
                    {
                        HandleEventstate = eventstate;
                    }
                }
                // Remote requests have a fixed 86 px body. With fewer than three fields,
                // SubContent and HandleEventstate are left unchanged.
                msghight = 86;
            }
            else if (content.Contains("link={") && content.Contains("title"))
            {
                // Same layout rules as HandleContentShare: a 52x52 thumbnail, a title of up to two
                // lines at 218 px and a body of up to three lines at 165 px.
                bsecondtop = true;
                m_ContentType = SendOrReceiveContentType.ContentShare;
                ImageSize = new Size(52, 52);
                msghight = 100;
                // Same layout as HandleContentShare, but the body here wraps with fontcontent. The
                // "..." trim still measures with timefont.
                content = content.Substring("link={".Length - 1);
                JObject jsoncontent = JObject.Parse(content);
                string titlename = jsoncontent["title"].ToString();
                //第一行自己可以最大宽度
                int maxtextrecgwidth = 218;
                GetSubString(g, maxtextrecgwidth, fontcontent, titlename);
                if (SubContent.Length >= 2)
                {
                    ContentShareTitle = new string[2];
                    ContentShareTitle[0] = SubContent[0];
                    SizeF size = g.MeasureString(SubContent[1], fontcontent);
                    string subname1 = "";
                    GetTitleName(g, SubContent[1], maxtextrecgwidth, fontcontent, ref subname1);
                    ContentShareTitle[1] = subname1;
                }
                else if (SubContent.Length > 0)
                {
                    ContentShareTitle = new string[1];
                    ContentShareTitle[0] = SubContent[0];
                }
                maxtextrecgwidth = 165;
                string contentone = jsoncontent["content"].ToString();
                GetSubString(g, maxtextrecgwidth, fontcontent, contentone);
                //计算内容分享的字符串
                int contentrownum = SubContent.Length;
                string[] substrlist = null;
                if (contentrownum > 3)
                {
                    //控件最多显示三行
                    substrlist = new string[3];
                    for (int i = 0; i < 3; i++)
                    {
                        substrlist[i] = SubContent[i];
                    }
                    string sstr = "...";//第二行多余的字符串
                    for (int i = 0; i < m_SubContent[2].Length; i++)
                    {
                        string substr = m_SubContent[2].Substring(0, i + 1) + sstr;
                        SizeF size = g.MeasureString(substr, timefont);
                        if (size.Width >= maxtextrecgwidth)
                        {
                            substrlist[2] = m_SubContent[2].Substring(0, i) + sstr;
                            break;
                        }
                    }
                }
                else
                {
                    substrlist = new string[SubContent.Length];
                    for (int k = 0; k < SubContent.Length; k++)
                    {
                        substrlist[k] = SubContent[k];
                    }
                }
                if (substrlist != null && substrlist.Length > 0)
                {
                    SubContent = new string[substrlist.Length];
                    for (int i = 0; i < substrlist.Length; i++)
                    {
                        SubContent[i] = substrlist[i];
                    }
                }
                // These fixed heights are replaced further down, because ControlHeight is set
                // again from msghight 100 when this method ends.
                if (ContentShareTitle.Length == 1)
                {
                    this.controlHeight = 98;
                }
                else
                {
                    this.controlHeight = 122;
                }
            }
            else if (content.Contains("[表情符号"))
            {
                // Emoji rows are 22 px high if they contain a token and 20 px otherwise, with 16
                // px of padding added.
                maxtextwidth = maxtextwidth - 2 * ContentMargin;
                m_ContentType = SendOrReceiveContentType.FuHaoAndText;
                GetFuHaoSubString(g, maxtextwidth, fontcontent, content);
                msghight = 0;
                // For example, three rows of which only the first holds a token give 22 + 20 + 20
                // + 16 = 78 px.
                for (int i = 0; i < m_SubContent.Length; i++)
                {
                    if (m_SubContent[i].Contains("[表情符号"))
                    {
                        msghight = msghight + FuHaoSize.Height;
                    }
                    else
                    {
                        msghight = msghight + 20;
                    }
                }
                msghight = msghight + 16;
                bsecondtop = true;
            }
            else
            {
                bsecondtop = false;
                // Plain text also loses the side margins before wrapping.
                maxtextwidth = maxtextwidth - 2 * ContentMargin;
                m_ContentType = SendOrReceiveContentType.TextContent;
                GetSubString(g, maxtextwidth, fontcontent, content);
                if (SubContent.Length > 0)
                {
                    // For example, two wrapped lines give 2 * 20 + 16 = 56 px.
                    msghight = SubContent.Length * onerowheight + 16;
                }
                else
                {
                    msghight = onerowheight + 16;
                }
            }
            //计算控件的高度
            if (!bsecondtop)
            {
                // A non-empty ThirdTitle reserves 20 px more above the body: 60 instead of 40.
                if (!string.IsNullOrEmpty(ThirdTitle))
                {
                    // For example, a 56 px text body with a ThirdTitle gives 60 + 56 + 40 = 156.
                    this.ControlHeight = 60 + msghight + ButtomMargin;
                }
                else
                {
                    this.ControlHeight = 40 + msghight + ButtomMargin;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(ThirdTitle))
                {
                    this.ControlHeight = 60 + msghight + ButtomMargin;
                }
                else
                {
                    this.ControlHeight = 40 + msghight + ButtomMargin;
                }
            }
        }
        #region 计算区域
        /// <summary>
        /// 界面输出区域
        /// </summary>
        private Rectangle bounds;
        /// <summary>
        /// 显示标签区域
        /// </summary>
        private Rectangle m_QingChuRect;
        /// <summary>
        /// 显示标签区域
        /// </summary>
        private Rectangle m_ReplyRect;
        /// <summary>
        /// 消息办理识音
        /// </summary>
        private Rectangle m_PlayRect;
        /// <summary>
        /// 第一行的文本内容
        /// </summary>
        private Rectangle textRect;

        /// <summary>
        /// 控件的内容区域
        /// </summary>
        private Rectangle contentRect;

        /// <summary>
        /// 关联通知列表框
        /// </summary>
        private NewMessageNotice ownerNoticeListBox;

        #endregion

        #region 属性
        /// <summary>
        /// 按钮的区域(查看)
        /// </summary>
        private Rectangle m_ClickRect = new Rectangle(0, 0, 0, 0);
        /// <summary>
        /// 接收按钮的区域
        /// </summary>
        private Rectangle m_AcceptRect = new Rectangle(0, 0, 0, 0);
        /// <summary>
        /// 响应按钮的区域
        /// </summary>
        private Rectangle m_DenyRect = new Rectangle(0, 0, 0, 0);
        /// <summary>
        /// 控件的高度
        /// </summary>
        private int controlHeight;
        public Rectangle QingChuRect
        {
            get { return m_QingChuRect; }
            set { m_QingChuRect = value; }
        }
        /// <summary>
        /// ReplyRect, PlayRect, Bounds, TextRect, ContentRect and OwnerNoticeListBox have internal
        /// setters, so only code in the same assembly can set them. QingChuRect, ClickRect,
        /// AcceptRect and DenyRect can be set publicly.
        /// </summary>
        public Rectangle ReplyRect
        {
            get { return m_ReplyRect; }
            internal set { m_ReplyRect = value; }
        }
        public Rectangle PlayRect
        {
            get { return m_PlayRect; }
            internal set { m_PlayRect = value; }
        }
        /// <summary>
        /// 界面输出区域
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Rectangle Bounds
        {
            get { return bounds; }
            internal set { bounds = value; }
        }
        /// <summary>
        /// 第一行的文本内容
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Rectangle TextRect
        {
            get { return textRect; }
            internal set { textRect = value; }
        }

        /// <summary>
        /// 控件的内容区域
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Rectangle ContentRect
        {
            get { return contentRect; }
            internal set { contentRect = value; }
        }

        /// <summary>
        /// 关联通知列表框
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public NewMessageNotice OwnerNoticeListBox
        {
            // Until this is set, image_OnFrameChanged does nothing: animations keep running, but
            // the item is not repainted.
            get { return ownerNoticeListBox; }
            internal set { ownerNoticeListBox = value; }
        }
        /// <summary>
        /// 按钮的区域（查看按钮）
        /// </summary>
        public Rectangle ClickRect
        {
            // Besides hit-testing, this rectangle is the area repainted on every animation frame,
            // so it should cover the animated picture.
            get { return m_ClickRect; }
            set { m_ClickRect = value; }
        }
        /// <summary>
        /// 接收按钮的区域
        /// </summary>
        public Rectangle AcceptRect
        {
            get { return m_AcceptRect; }
            set { m_AcceptRect = value; }
        }
        /// <summary>
        /// 不接受按钮的区域
        /// </summary>
        public Rectangle DenyRect
        {
            get { return m_DenyRect; }
            set { m_DenyRect = value; }
        }

        /// <summary>
        /// 控件的高度
        /// </summary>
        public int ControlHeight
        {
            // Stays 0 until a layout method sets it. Some branches, such as deleted friends, group
            // quits and "rcved" markers, leave it unchanged.
            get { return controlHeight; }
            set { controlHeight = value; }
        }
        /// <summary>
        /// gif图片
        /// </summary>
        private List<AnimateImage> m_ListEmoji;
        /// <summary>
        /// 设置当前消息所有的表情图片
        /// </summary>
        public List<Image> ListEmoji
        {
            // Each call adds to the existing emoji list and does not replace it. Animated emoji
            // repaint this item on every frame. A null value is ignored.
            set
            {
                if (value == null)
                {
                    return;
                }
                if (this.m_ListEmoji == null)
                {
                    m_ListEmoji = new List<AnimateImage>();
                }
                for (int i = 0; i < value.Count; i++)
                {
                    // Every image is wrapped, but only those with more than one frame get the
                    // repaint handler and are started.
                    AnimateImage tmpimge = new AnimateImage(value[i]);
                    if (tmpimge.FrameCount > 1)
                    {
                        //当前表情是GIF图片
                        tmpimge.OnFrameChanged += this.image_OnFrameChanged;
                        tmpimge.Play();
                    }
                    m_ListEmoji.Add(tmpimge);
                }
            }
        }
        public List<AnimateImage> ListEmoji1
        {
            // Returns the same list that the ListEmoji setter fills. It is null until that setter
            // has been given a non-null list.
            get
            {
                return this.m_ListEmoji;
            }
        }

        /// <summary>
        /// 加载条的百分比
        /// </summary>
        private double m_LoadingPercent = 0.0;
        /// <summary>
        /// 加载条的百分比
        /// </summary>
        public double LoadingPercent
        {
            // Only stored here. No code in this class reads or changes it.
            get { return m_LoadingPercent; }
            set { m_LoadingPercent = value; }
        }
        /// <summary>
        /// 记录当前文件的大小
        /// </summary>
        private string m_sizefile = "";
        /// <summary>
        /// 文件大小
        /// </summary>
        public string SizeFile
        {
            // Filled from the file JSON's FileSize, as the same text.
            get { return m_sizefile; }
            set { m_sizefile = value; }
        }

        /// <summary>
        /// 记录当前文件的名称
        /// </summary>
        private string m_FileNmae = "";
        /// <summary>
        /// 文件名称
        /// </summary>
        public string FileName
        {
            // Set from the name between "[图片" and "]", or for files from the JSON FileName or the
            // name in SavePath.
            get { return m_FileNmae; }
            set { m_FileNmae = value; }
        }

        /// <summary>
        /// 记录当前文件的传输状态
        /// </summary>
        private ResourceTool.TransferState m_FileTransferState;
        /// <summary>
        /// 记录当前文件的传输状态
        /// </summary>
        public ResourceTool.TransferState FileTransferState
        {
            // Holds the enum's default value until a file message's State and PcSend are mapped in
            // the constructor.
            get { return m_FileTransferState; }
            set { m_FileTransferState = value; }
        }
        #endregion

        /// <summary>
        /// 消息的基本信息
        /// </summary>
        public class NewMessage
        {
            public string FirstSenderID;
            public string FirstSenderName;
            public string SecondSenderID;
            public string SecondSenderName;
            public string msgId;
            public int msgType;
            /// <summary>
            /// The subtype string that, together with msgType, decides the content type and layout.
            /// It is compared case-sensitively with values such as "8", "13", "notify" or "friAdd".
            /// </summary>
            public string Standby1Type;
            /// <summary>
            /// Read only when laying out a remote-control request whose type is neither "0" nor
            /// "1". It chooses the wording for the control request versus the assistance request.
            /// </summary>
            public bool control;
            public string contmsg = "";
            public string robotname = "";

            /// <summary>
            /// Every field is overwritten from the arguments, so the "" initialisers of contmsg and
            /// robotname do not apply when a null is passed. A null contmsg then fails on the first
            /// Contains call in the item's constructor.
            /// </summary>
            public NewMessage(string FirstSenderID1, string FirstSenderName1, string SecondSenderID1, string SecondSenderName1, string msgId1, int msgType1, string Standby1Type1, string contmsg1, string robotname1, bool control1)
            {
                FirstSenderID = FirstSenderID1;
                FirstSenderName = FirstSenderName1;
                SecondSenderID = SecondSenderID1;
                SecondSenderName = SecondSenderName1;
                msgId = msgId1;
                msgType = msgType1;
                Standby1Type = Standby1Type1;
                contmsg = contmsg1;
                robotname = robotname1;
                control = control1;
            }
        }
    }
}
