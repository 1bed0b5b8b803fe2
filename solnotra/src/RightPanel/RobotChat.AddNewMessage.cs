/*
 * Turns one chat message for the robot conversation into a ChatListItem11 and appends it to
 * _ChatPanel1.Items, after dropping messages whose company or robot id differs from the control's
 * own. Content is classified by the markers it contains, tested in a fixed order: approval cards
 * first (which may update an existing card instead of adding one), then picture, voice and
 * location markers, then shared-link JSON, then plain text with optional emoji and URLs. sendtype
 * decides side, avatar and name: 1 is the user's own message, 2 a received message whose avatar
 * depends on the sender name, and other values a robot reply. LastChatTime is shared across calls
 * and decides when a time separator item goes in first. The list must be changed on the UI thread,
 * so a call from another thread is marshalled through Invoke, and that branch knows more content
 * kinds than the direct one.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _ChatPanel.Chatpanel11;
using static solnotra.ConstructPara;
using Newtonsoft.Json;

#endregion

namespace solnotra.RightPanel
{
    public partial class RobotChat : UserControl
    {
        /// <summary>
        ///     接收新消息
        /// </summary>
        public void AddNewMessage(string ppid1, string robotid1, string content, string msgid, int sendtype,
            string rbobotname11, string answerurl, string flowApplicationFormId)
        {
            // The control shows one conversation, keyed by the companyid and robotid fields. A
            // message for any other company or robot is dropped here, before any state such as
            // LastChatTime is touched.
            if (companyid != ppid1 || robotid != robotid1)
            {
                return;
            }

            // sendtype fixes the display name before any branch reads it: 1 (the user's own
            // message) clears it, 0 replaces whatever was passed with the default robot name, and
            // any other value, such as 2, keeps the caller's name.
            if (sendtype == 1)
            {
                rbobotname11 = "";
            }
            else if (sendtype == 0)
            {
                rbobotname11 = "知识机器人";
            }
            // msgid must be date-time text, because it is parsed here and again for the time
            // separator. Text that Convert.ToDateTime cannot parse throws FormatException before
            // anything is added. The formatted time is used by time separators, image items and
            // robot text items.
            var time = Convert.ToDateTime(msgid).ToString("yyyy-MM-dd HH:mm:ss");

            // Items may only be changed on the UI thread. From another thread the whole body runs
            // through Invoke, which blocks the caller until it finishes. This marshalled branch
            // also recognises image, voice, location and "#$#" link content, which the direct
            // branch below does not.
            if (InvokeRequired)
            {
                Invoke(new EventHandler(delegate
                {
                    _ChatPanel1.RealVScrollPos = "1";
                    {
                        // An approval message that carries flowApplicationFormId may only update
                        // an existing card, so it never gets a time separator. Every other message
                        // checks the 60-second gap.
                        if (!content.Contains("[审批") || string.IsNullOrEmpty(flowApplicationFormId))
                        {
                            // LastChatTime moves only when a separator is added, so the gap is
                            // measured from the last separator, not from the last message.
                            // Example: with a separator at 10:00:00, messages at 10:00:40 and
                            // 10:00:55 add none, while 10:01:05 (65 s) adds one and LastChatTime
                            // becomes 10:01:05.
                            if (Convert.ToDateTime(msgid).Subtract(LastChatTime).TotalSeconds > 60)
                            {
                                var message = new ChatListItem11(ChatListItem11.MessageType.TimeShow, time,
                                    (Image) null, "", "", "", 1);
                                LastChatTime = Convert.ToDateTime(msgid);
                                _ChatPanel1.Items.Add(message);
                            }
                        }

                        // The default avatar is the robot image. The share and sendtype branches
                        // below swap in personimage or a name-based avatar.
                        var userImage = robotimage;
                        // Approval cards are handled first, and the delegate returns after them,
                        // so an approval message is never also treated as an image, link or text
                        // message. The marker is matched anywhere in content, but the parsing
                        // below assumes that content starts with it.
                        if (content.Contains("[审批"))
                        {
                            // Without a form id the card is always appended as a new item.
                            if (string.IsNullOrEmpty(flowApplicationFormId))
                            {
                                // Substring(3) removes the three characters of the marker, and the
                                // rest is split on ';'. Example: "[审批1;a;b;c;d;42;done" gives 7
                                // fields, so cardtype is "1", the body is "a;b;c;d", id is "42"
                                // and the status name is "done". With 6 fields or fewer nothing is
                                // added and the message is dropped.
                                var contentofcontent = content.Substring(3, content.Length - 3).Split(';');
                                if (contentofcontent.Length > 6)
                                {
                                    var cardtype = contentofcontent[0];
                                    var contentofbody = contentofcontent[1] + ";" + contentofcontent[2] + ";" +
                                                        contentofcontent[3] + ";" + contentofcontent[4];
                                    var id = contentofcontent[5];
                                    var flowApplicationFormInstName = contentofcontent[6];
                                    ChatListItem11.SendOrReceiveContentType sendreceive =
                                        ChatListItem11.SendOrReceiveContentType.CloudOffice;
                                    // Card types "1" and "2" both select CloudOfficeType2. Any
                                    // other type keeps CloudOffice.
                                    if (cardtype == "1")
                                    {
                                        sendreceive = ChatListItem11.SendOrReceiveContentType.CloudOfficeType2;
                                    }
                                    else if (cardtype == "2")
                                    {
                                        sendreceive = ChatListItem11.SendOrReceiveContentType.CloudOfficeType2;
                                    }
                                    // The card is always a received item, keyed by the robot id,
                                    // message id and parsed id. Its body is the four middle fields
                                    // rejoined with ';'.
                                    var chatlist = new ChatListItem11(ChatListItem11.MessageType.UserReceive,
                                        sendreceive, contentofbody, "", userImage, robotid, rbobotname11, 0, msgid, id);
                                    // CardMemid gets the approval-detail address built from the
                                    // parsed id and status name. OfficetTitle keeps the whole raw
                                    // content, marker included.
                                    chatlist.CardMemid =
                                        "http://office.example//lg/workflow/application/approvalDetail?id=" + id +
                                        "&flowApplicationFormStatus=" + flowApplicationFormInstName;
                                    chatlist.OfficetTitle = content;
                                    _ChatPanel1.Items.Add(chatlist);
                                }
                            }
                            else
                            {
                                // With a form id, the panel is first asked to update the card for
                                // this company, robot and form with the new four-part body.
                                var contentofcontent = content.Substring(3, content.Length - 3).Split(';');
                                if (contentofcontent.Length > 6)
                                {
                                    var cardtype = contentofcontent[0];
                                    var contentofbody = contentofcontent[1] + ";" + contentofcontent[2] + ";" +
                                                        contentofcontent[3] + ";" + contentofcontent[4];
                                    // A new card is appended only when UpdateCloudOfficeStatus
                                    // returns false, and it is parsed exactly as in the no-form-id
                                    // case above. A true result adds nothing, not even a time
                                    // separator.
                                    if (_ChatPanel1.UpdateCloudOfficeStatus(companyid, robotid, flowApplicationFormId,
                                        contentofbody) == false)
                                    {
                                        contentofcontent = content.Substring(3, content.Length - 3).Split(';');
                                        if (contentofcontent.Length > 6)
                                        {
                                            cardtype = contentofcontent[0];
                                            contentofbody = contentofcontent[1] + ";" + contentofcontent[2] + ";" +
                                                            contentofcontent[3] + ";" + contentofcontent[4];
                                            var id = contentofcontent[5];
                                            var flowApplicationFormInstName = contentofcontent[6];
                                            ChatListItem11.SendOrReceiveContentType sendreceive =
                                                ChatListItem11.SendOrReceiveContentType.CloudOffice;
                                            if (cardtype == "1")
                                            {
                                                sendreceive = ChatListItem11.SendOrReceiveContentType.CloudOfficeType2;
                                            }
                                            else if (cardtype == "2")
                                            {
                                                sendreceive = ChatListItem11.SendOrReceiveContentType.CloudOfficeType2;
                                            }
                                            var chatlist = new ChatListItem11(ChatListItem11.MessageType.UserReceive,
                                                sendreceive, contentofbody, "", userImage, robotid, rbobotname11, 0,
                                                msgid, id);
                                            chatlist.CardMemid =
                                                "http://office.example//lg/workflow/application/approvalDetail?id=" +
                                                id +
                                                "&flowApplicationFormStatus=" + flowApplicationFormInstName;
                                            chatlist.OfficetTitle = content;
                                            _ChatPanel1.Items.Add(chatlist);
                                        }
                                    }
                                }
                            }

                            // This return leaves only the delegate. The outer method has nothing
                            // after the Invoke call, so handling of the message ends here.
                            return;
                        }
                        // Image, voice and location markers are honoured only for sendtype 1. With
                        // any other sendtype a message carrying them adds no item at all.
                        if (content.Contains("[图片"))
                        {
                            if (sendtype == 1)
                            {
                                var messagetype = ChatListItem11.MessageType.UserSend;
                                // The user's own pictures use the user's memId and personimage.
                                var myId = Func.PersonInfo.memId;
                                var userImage1 = personimage;

                                // The file name sits between the 3-character marker and the first
                                // ']'. Example: in "[图片abc.png]" the ']' is at index 10, so
                                // Substring(3, 7) gives "abc.png", which is looked up under
                                // Func.ChatRobotImagePath.
                                var imagename1 = content.Substring(3, content.IndexOf("]") - 3);
                                var imagepath = Path.Combine(Func.ChatRobotImagePath, imagename1);
                                // The same placeholder resource is shown when the file is missing.
                                // A read that throws is shown with the jia_zai_shi_bai resource
                                // instead, so an item is added in every case.
                                Image contenttemp = Properties.Resources.tu_pian_yi_shi_xiao;

                                Image newimage = Properties.Resources.tu_pian_yi_shi_xiao;

                                if (File.Exists(imagepath))
                                {
                                    try
                                    {
                                        contenttemp = ReadImageFile(imagepath, newimage);
                                    }
                                    catch
                                    {
                                        contenttemp = Properties.Resources.jia_zai_shi_bai;
                                    }
                                }
                                else
                                {
                                    contenttemp = Properties.Resources.tu_pian_yi_shi_xiao;
                                }
                                var sendreceive = ChatListItem11.SendOrReceiveContentType.Image;
                                // The user's own image item carries the full local path and the
                                // formatted time.
                                var chatlist = new ChatListItem11(messagetype, userImage1, contenttemp, imagepath, myId,
                                    sendreceive, "", time, 1);
                                chatlist.Nickname = "";
                                _ChatPanel1.Items.Add(chatlist);
                            }
                        }
                        else if (content.Contains("[语音消息"))
                        {
                            // The marker "[语音消息" is 5 characters long. The token up to the first
                            // ']' holds a file name, a one-character flag and a duration,
                            // separated by ';'.
                            if (sendtype == 1 && content.Length > 5)
                            {
                                // Example: "[语音消息v.amr;1;12]" gives the token "v.amr;1;12". The
                                // file is "v.amr" under Func.VoicePath; index1 is 5, so speaketype
                                // is "1"; index2 is 7, so the duration text is "12". A token
                                // without ';' makes IndexOf return -1, and the following Substring
                                // throws.
                                var voiceToken = content.Substring(5, content.IndexOf("]") - 5);
                                var voicepath = voiceToken.Substring(0, voiceToken.IndexOf(";"));
                                voicepath = Path.Combine(Func.VoicePath, voicepath);

                                var index1 = voiceToken.IndexOf(";");
                                var index2 = voiceToken.LastIndexOf(";");
                                var speaketype = voiceToken.Substring(index1 + 1, 1);
                                var speaketimelong = voiceToken.Substring(index2 + 1, voiceToken.Length - index2 - 1);
                                var timelong = 0;
                                var speaketype2 = true;
                                var myId = Func.PersonInfo.memId;
                                var userId = "";
                                var userImage1 = personimage;
                                // A flag of "0" sets speaketype2 to false. Any other character
                                // leaves it true.
                                if (speaketype == "0")
                                {
                                    speaketype2 = false;
                                }
                                // A duration that is not an integer is ignored and timelong stays
                                // 0, so the item is still added.
                                try
                                {
                                    timelong = Convert.ToInt32(speaketimelong);
                                }
                                catch
                                {
                                }
                                // The send form always passes true as the flag, together with the
                                // own-side bubble art and memId. The receive form passes
                                // speaketype2 and the robot id.
                                ChatListItem11 chatlist = null;
                                if (sendtype == 1)
                                {
                                    chatlist = new ChatListItem11(ChatListItem11.MessageType.UserSend, userImage1,
                                        Properties.Resources.wo_fang_yu_yin_3, timelong, Properties.Resources.wei_du_yu_yin, true,
                                        voicepath, Func.PersonInfo.memId, "", msgid,
                                        1);
                                }
                                else
                                {
                                    chatlist = new ChatListItem11(ChatListItem11.MessageType.UserReceive, userImage1,
                                        Properties.Resources.dui_fang_yu_yin_3, timelong, Properties.Resources.wei_du_yu_yin, speaketype2, voicepath,
                                        robotid, userId, msgid ,1);
                                }
                                // Nickname is set to empty for the user's own voice item, as it is
                                // for images and locations.
                                chatlist.Nickname = "";
                                _ChatPanel1.Items.Add(chatlist);
                            }
                        }
                        else if (content.Contains("[地理定位"))
                        {
                            if (sendtype == 1)
                            {
                                var myId = Func.PersonInfo.memId;
                                var userImage1 = personimage;
                                var messagetype = ChatListItem11.MessageType.UserSend;
                                // The location marker is also 5 characters long. The token is
                                // split on ':' into the four fields named in the format comment
                                // after the split.
                                var locationToken = content.Substring(5, content.IndexOf("]") - 5);
                                var locationFields = locationToken.Split(':');
                                //[地理定位jpg路径:经度:纬度:地理位置]
                                var newimage = Path.Combine(Func.ChatRobotImagePath, locationFields[0]);
                                // The type starts as plain Image. It becomes LocationAndImage only
                                // when the map picture exists and ReadImageFile returns without
                                // throwing; otherwise the placeholder or failure picture is shown
                                // as a plain image item.
                                Image temp1 = Properties.Resources.tu_pian_yi_shi_xiao;
                                Image newimage1 = Properties.Resources.tu_pian_yi_shi_xiao;
                                var type = ChatListItem11.SendOrReceiveContentType.Image;
                                if (File.Exists(newimage))
                                {
                                    try
                                    {
                                        temp1 = ReadImageFile(newimage, newimage1);
                                        type = ChatListItem11.SendOrReceiveContentType.LocationAndImage;
                                    }
                                    catch
                                    {
                                        temp1 = Properties.Resources.jia_zai_shi_bai;
                                        type = ChatListItem11.SendOrReceiveContentType.Image;
                                    }
                                }
                                else
                                {
                                    type = ChatListItem11.SendOrReceiveContentType.Image;
                                    temp1 = Properties.Resources.tu_pian_yi_shi_xiao;
                                }
                                // Fields 1 and 2 become X and Y of the point, parsed with the
                                // current culture, so a decimal separator that the culture does
                                // not accept throws FormatException. Field 3 is passed as the
                                // place text, and msgid is passed twice to the item.
                                var pp = new PointF((float) Convert.ToDouble(locationFields[1]),
                                    (float) Convert.ToDouble(locationFields[2]));
                                //[地理定位jpg路径:经度:纬度:地理位置]
                                var chatlist = new ChatListItem11(messagetype, userImage1, temp1, msgid, type, pp,
                                    locationFields[3], "", msgid);
                                chatlist.Nickname = "";
                                _ChatPanel1.Items.Add(chatlist);
                            }
                        }
                        else if (content.Contains("link={") && content.Contains("title"))
                        {
                            // "link={".Length - 1 is 5, so the cut keeps the '{' when content
                            // begins with "link=". Escaped quotes are then unescaped so that
                            // Json.NET can read title, content, imageUrl and url. Example:
                            // link={\"title\":\"T\"} becomes {"title":"T"}.
                            content = content.Substring(("link={".Length - 1));
                            content = content.Replace("\\\"", "\"");
                            var share = JsonConvert.DeserializeObject<ContentShare>(content);
                            var title = share.title;
                            var titlecontent = share.content;
                            var imgurl = share.imageUrl;
                            var linkurl = share.url;
                            // The share picture defaults to the fen_xiang_lian_jie_tu_pian
                            // resource. It is replaced only when imageUrl names an existing file
                            // under Func.ChatRobotImagePath that reads without throwing.
                            Image image = Properties.Resources.fen_xiang_lian_jie_tu_pian;
                            Image imagefs = Properties.Resources.fen_xiang_lian_jie_tu_pian;
                            if (!string.IsNullOrEmpty(imgurl))
                            {
                                var newimg = Path.Combine(Func.ChatRobotImagePath, imgurl);
                                if (File.Exists(newimg))
                                {
                                    try
                                    {
                                        image = ReadImageFile(newimg, imagefs);
                                    }
                                    catch
                                    {
                                        image = Properties.Resources.fen_xiang_lian_jie_tu_pian;
                                    }
                                }
                            }
                            // Only sendtype 1 moves the card to the user's side, with memId and
                            // personimage. Every other sendtype shows it as received from the
                            // robot. Nickname is rbobotname11, which sendtype 1 has already
                            // cleared.
                            var mytype = ChatListItem11.MessageType.UserReceive;
                            var friendId = robotid;
                            if (sendtype == 1)
                            {
                                mytype = ChatListItem11.MessageType.UserSend;
                                friendId = Func.PersonInfo.memId;
                                userImage = personimage;
                            }
                            var chatlist = new ChatListItem11(mytype, userImage, image, friendId, title,
                                titlecontent, linkurl, imgurl, "", msgid);
                            chatlist.Nickname = rbobotname11;
                            _ChatPanel1.Items.Add(chatlist);
                        }
                        else
                        {
                            // Content with the "#$#" marker becomes a received robot text with a
                            // link, whatever the sendtype.
                            if (content.Contains("#$#"))
                            {
                                var index = content.IndexOf("#$#");
                                var text = content.Substring(0, index);
                                {
                                    // The URL starts after the 3-character marker, and the last 3
                                    // characters are dropped. Example: in "hi#$#abc#$#" the marker
                                    // is at 2 and the length is 11, so Substring(5, 3) gives "abc"
                                    // and the text is "hi". Spaces are then removed, and LinkUrl
                                    // is set only if something remains.
                                    var url = content.Substring(index + 3, content.Length - index - 6);
                                    var chatlist = new ChatListItem11(ChatListItem11.MessageType.UserReceive, text,
                                        robotimage, robotid, rbobotname11, msgid, 1);
                                    url = url.Replace(" ", "");
                                    if (!string.IsNullOrEmpty(url))
                                    {
                                        chatlist.LinkUrl = url;
                                    }
                                    chatlist.Nickname = rbobotname11;
                                    _ChatPanel1.Items.Add(chatlist);
                                }
                            }
                            else
                            {
                                var mytype = ChatListItem11.MessageType.UserReceive;
                                var friendId = robotid;
                                // sendtype 2 still shows a received message, but its friend id is
                                // memId and its avatar is picked from the name. A name containing
                                // "预警" or "告警" gets the matching robot resource; otherwise the
                                // avatar is personimage.
                                if (sendtype == 2)
                                {
                                    mytype = ChatListItem11.MessageType.UserReceive;
                                    friendId = Func.PersonInfo.memId;
                                    userImage = personimage;
                                    if (rbobotname11.Contains("预警"))
                                    {
                                        userImage = Properties.Resources.mo_kuai_ji_qi_ren_yujing;
                                    }
                                    else if (rbobotname11.Contains("告警"))
                                    {
                                        userImage = Properties.Resources.mo_kuai_ji_qi_ren_gaojing;
                                    }
                                    // An empty name is reset to the default robot name and robot
                                    // image, which overrides the avatar chosen above.
                                    if (string.IsNullOrEmpty(rbobotname11))
                                    {
                                        rbobotname11 = "知识机器人";
                                        userImage = robotimage;
                                    }

                                    var chatlist = new ChatListItem11(mytype, content, userImage, robotid, "", msgid, 1);
                                    chatlist.Nickname = rbobotname11;
                                    // AnswerUrl is carried only on sendtype 2 items and robot
                                    // reply text items.
                                    chatlist.AnswerUrl = answerurl;
                                    _ChatPanel1.Items.Add(chatlist);
                                }
                                else
                                {
                                    ChatListItem11 chatlist = null;
                                    if (sendtype == 1)
                                    {
                                        mytype = ChatListItem11.MessageType.UserSend;
                                        friendId = Func.PersonInfo.memId;
                                        userImage = personimage;
                                        chatlist = null;
                                        // Each "[Emoji...]" token is replaced by a numbered
                                        // placeholder and its picture is added to emojilist, so
                                        // ListEmoji[n] matches the placeholder numbered n.
                                        if (content.Contains("[Emoji"))
                                        {
                                            var emojilist = new List<Image>();
                                            var index = 0;

                                            // The loop ends because Replace removes every copy of
                                            // the token just read, so identical emoji share one
                                            // placeholder and one list entry. A token with no
                                            // later ']' stops the loop and stays in the text.
                                            while (content.Contains("[Emoji"))
                                            {
                                                var startindex = content.IndexOf("[Emoji");
                                                var endindex = content.IndexOf("]", startindex);
                                                var myAssembly = Assembly.GetEntryAssembly();
                                                var temprm = new System.Resources.ResourceManager("solnotra.Properties.Emoji",myAssembly);
                                                if (endindex!=-1&&endindex > startindex)
                                                {
                                                    var emojiname = content.Substring(startindex,
                                                        endindex - startindex + 1);
                                                    // Substring(7, Length - 8) drops the first seven
                                                    // characters and the closing ']'. Example:
                                                    // "[Emoji_smile.png]" has length 17, so Substring(7,
                                                    // 9) gives "smile.png". Removing the extension
                                                    // leaves "smile", which is looked up in the entry
                                                    // assembly's Emoji resources.
                                                    var emojiname1 = emojiname.Substring(7, emojiname.Length-1-7);
                                                  
                                                    emojiname1 = Path.GetFileNameWithoutExtension(emojiname1);
                                                    
                                                    var img = temprm.GetObject(emojiname1) as Image;
                                                    // A name missing from the resources is shown with
                                                    // bells_01_01 instead, so the placeholder count
                                                    // always matches the list.
                                                    if (img == null)
                                                    {
                                                        img = Properties.Emoji.bells_01_01;
                                                    }
                                                    emojilist.Add(img);

                                                    content = content.Replace(emojiname, "[表情符号" + index + "]");
                                                    index++;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            }
                                            // This forces a full garbage collection after the
                                            // emoji pictures are loaded and before the item is
                                            // built.
                                            GC.Collect();
                                            var dic = new Dictionary<int,int>(0);
                                            var urllist = new List<string>(0);
                                            // GetUrlForFuHao runs after the placeholders are in
                                            // place. The dictionary and list it gets by ref are
                                            // what the item receives as its URL positions and
                                            // URLs.
                                            GetUrlForFuHao(content, ref dic, ref urllist);
                                            chatlist = new ChatListItem11(mytype, content, userImage, friendId, "",
                                                msgid);
                                            chatlist.ListEmoji = emojilist;
                                            chatlist.ReleatedUrl = urllist;
                                            chatlist.ReleatedUrlLocationIndex = dic;
                                        }
                                        else
                                        {
                                            // The user's own text without emoji gets no URL data.
                                            chatlist = new ChatListItem11(mytype, content, userImage, friendId, "",
                                                msgid, 1);
                                        }
                                        chatlist.Nickname = "";
                                        _ChatPanel1.Items.Add(chatlist);
                                    }
                                    else
                                    {
                                        // Every other sendtype, 0 included, is a robot reply. The
                                        // constructor is given the robotname field and the
                                        // formatted time text rather than msgid, while Nickname is
                                        // set later from rbobotname11.
                                        var contentnew = content;
                                        var linkUrl = "";
                                        var chatlist1 = new ChatListItem11(ChatListItem11.MessageType.UserReceive,
                                            contentnew, robotimage, robotid, robotname, time, 1);
                                        //linkUrl为空会报错
                                        if (!string.IsNullOrEmpty(linkUrl))
                                        {
                                            linkUrl = linkUrl.Replace(" ", "");
                                        }
                                        if (!string.IsNullOrEmpty(linkUrl))
                                        {
                                            chatlist1.LinkUrl = linkUrl;
                                        }
                                        var list = new List<string>();

                                        //判断是否有URL
                                        JudgeUrl(contentnew, ref list);
                                        // JudgeUrl fills the list with the URLs found in the text.
                                        // When none are found, the item keeps no URL data.
                                        if (list.Count > 0)
                                        {
                                            if (list != null && list.Count > 0)
                                            {
                                                // Positions are counted in the text with every '\n'
                                                // removed. Each URL maps its start index to its
                                                // inclusive end index, and a URL seen again takes
                                                // its next unused occurrence. Example: in "see a.com
                                                // and a.com" the list ["a.com","a.com"] first gives
                                                // 4→8; since 4 is taken, the second search restarts
                                                // at 5 and finds 14→18.
                                                var urllocation = new Dictionary<int, int>();
                                                var flatText = contentnew;
                                                if (!string.IsNullOrEmpty(contentnew))
                                                {
                                                    flatText = contentnew.Replace("\n", "");
                                                }
                                                for (var i = 0; i < list.Count; i++)
                                                {
                                                    var startIndex = flatText.IndexOf(list[i]);
                                                    while (startIndex >= 0 && urllocation.ContainsKey(startIndex))
                                                    {
                                                        startIndex = flatText.IndexOf(list[i], startIndex + 1);
                                                    }
                                                    var length = list[i].Length;
                                                    urllocation.Add(startIndex, length + startIndex - 1);
                                                }
                                                // Entries are reordered by start index, and the URL
                                                // list is rebuilt from the same text in that order.
                                                // As a result, ReleatedUrl[n] and the n-th key of
                                                // ReleatedUrlLocationIndex describe the same span.
                                                var urllocation1 =
                                                    urllocation.OrderBy(o => o.Key).ToDictionary(o => o.Key, p => p.Value);
                                                chatlist1.ReleatedUrlLocationIndex = urllocation1;

                                                list.Clear();
                                                foreach (var vv in urllocation1.Keys)
                                                {
                                                    // Substring(vv, end - vv + 1) reads back the
                                                    // inclusive span. For example, 4→8 gives length 5,
                                                    // which is "a.com".
                                                    var url = flatText.Substring(vv, urllocation1[vv] - vv + 1);
                                                    list.Add(url);
                                                }
                                            }
                                            chatlist1.ReleatedUrl = list;
                                        }
                                        chatlist1.Nickname = rbobotname11;
                                        chatlist1.AnswerUrl = answerurl;
                                        _ChatPanel1.Items.Add(chatlist1);
                                    }
                                }
                            }
                        }
                    }
                }
                ));
            }
            else
            {
                // The direct branch, used when already on the UI thread, handles only approval,
                // share and text content. Image, voice, location and "#$#" content falls through
                // to the text handling below.
                _ChatPanel1.RealVScrollPos = "1";
                ChatListItem11 OtherMessageTimelog = null;
                {
                    if (!content.Contains("[审批") || string.IsNullOrEmpty(flowApplicationFormId))
                    {
                        if (Convert.ToDateTime(msgid).Subtract(LastChatTime).TotalSeconds > 60)
                        {
                            var nowtime1 = DateTime.Now;
                            var nowtimetext = nowtime1.ToString("yyyy-MM-dd HH:mm:ss");
                            // Unlike the marshalled branch, this separator shows the current clock
                            // time rather than the message time. LastChatTime still takes the time
                            // from msgid.
                            OtherMessageTimelog = new ChatListItem11(ChatListItem11.MessageType.TimeShow, nowtimetext);
                            LastChatTime = Convert.ToDateTime(msgid);
                            _ChatPanel1.Items.Add(OtherMessageTimelog);
                        }
                    }
                    var userImage = robotimage;
                    // Approval handling matches the marshalled branch, except that the card is
                    // given the robotname field instead of rbobotname11 and is held in
                    // OtherMessageTimelog.
                    if (content.Contains("[审批"))
                    {
                        if (string.IsNullOrEmpty(flowApplicationFormId))
                        {
                            // The field layout is the same as above: more than 6 ';'-separated
                            // fields after the marker are needed, or nothing is added.
                            var contentofcontent = content.Substring(3, content.Length - 3).Split(';');
                            if (contentofcontent.Length > 6)
                            {
                                var cardtype = contentofcontent[0];
                                var contentofbody = contentofcontent[1] + ";" + contentofcontent[2] + ";" +
                                                    contentofcontent[3] + ";" + contentofcontent[4];
                                var id = contentofcontent[5];
                                var flowApplicationFormInstName = contentofcontent[6];
                                ChatListItem11.SendOrReceiveContentType sendreceive =
                                    ChatListItem11.SendOrReceiveContentType.CloudOffice;
                                if (cardtype == "1")
                                {
                                    sendreceive = ChatListItem11.SendOrReceiveContentType.CloudOfficeType2;
                                }
                                else if (cardtype == "2")
                                {
                                    sendreceive = ChatListItem11.SendOrReceiveContentType.CloudOfficeType2;
                                }
                                OtherMessageTimelog = new ChatListItem11(ChatListItem11.MessageType.UserReceive,
                                    sendreceive, contentofbody, "", userImage, robotid, robotname, 0, msgid, id);
                                OtherMessageTimelog.CardMemid =
                                    "http://office.example//lg/workflow/application/approvalDetail?id=" + id +
                                    "&flowApplicationFormStatus=" + flowApplicationFormInstName;
                                OtherMessageTimelog.OfficetTitle = content;
                                _ChatPanel1.Items.Add(OtherMessageTimelog);
                            }
                        }
                        else
                        {
                            var contentofcontent = content.Substring(3, content.Length - 3).Split(';');
                            if (contentofcontent.Length > 6)
                            {
                                var cardtype = contentofcontent[0];
                                var contentofbody = contentofcontent[1] + ";" + contentofcontent[2] + ";" +
                                                    contentofcontent[3] + ";" + contentofcontent[4];
                                // A false result from UpdateCloudOfficeStatus again appends a new
                                // card, while true leaves the list unchanged.
                                if (_ChatPanel1.UpdateCloudOfficeStatus(companyid, robotid, flowApplicationFormId,
                                    contentofbody) == false)
                                {
                                    contentofcontent = content.Substring(3, content.Length - 3).Split(';');
                                    if (contentofcontent.Length > 6)
                                    {
                                        cardtype = contentofcontent[0];
                                        contentofbody = contentofcontent[1] + ";" + contentofcontent[2] + ";" +
                                                        contentofcontent[3] + ";" + contentofcontent[4];
                                        var id = contentofcontent[5];
                                        var flowApplicationFormInstName = contentofcontent[6];
                                        ChatListItem11.SendOrReceiveContentType sendreceive =
                                            ChatListItem11.SendOrReceiveContentType.CloudOffice;
                                        if (cardtype == "1")
                                        {
                                            sendreceive = ChatListItem11.SendOrReceiveContentType.CloudOfficeType2;
                                        }
                                        else if (cardtype == "2")
                                        {
                                            sendreceive = ChatListItem11.SendOrReceiveContentType.CloudOfficeType2;
                                        }
                                        OtherMessageTimelog = new ChatListItem11(ChatListItem11.MessageType.UserReceive,
                                            sendreceive, contentofbody, "", userImage, robotid, robotname, 0, msgid,
                                            id);
                                        OtherMessageTimelog.CardMemid =
                                            "http://office.example//lg/workflow/application/approvalDetail?id=" + id +
                                            "&flowApplicationFormStatus=" + flowApplicationFormInstName;
                                        OtherMessageTimelog.OfficetTitle = content;
                                        _ChatPanel1.Items.Add(OtherMessageTimelog);
                                    }
                                }
                            }
                        }

                        // This ends the method for any approval message, whether a card was added,
                        // updated or skipped.
                        return;
                    }
                    if (content.Contains("link={") && content.Contains("title"))
                    {
                        content = content.Substring(("link={".Length - 1));
                        content = content.Replace("\\\"", "\"");
                        var share = JsonConvert.DeserializeObject<ContentShare>(content);
                        var title = share.title;
                        var titlecontent = share.content;
                        var imgurl = share.imageUrl;
                        var linkurl = share.url;
                        Image image = Properties.Resources.fen_xiang_lian_jie_tu_pian;
                        Image imagefs = Properties.Resources.fen_xiang_lian_jie_tu_pian;
                        if (!string.IsNullOrEmpty(imgurl))
                        {
                            var newimg = Path.Combine(Func.ChatRobotImagePath, imgurl);
                            if (File.Exists(newimg))
                            {
                                try
                                {
                                    image = ReadImageFile(newimg, imagefs);
                                }
                                catch
                                {
                                    image = Properties.Resources.fen_xiang_lian_jie_tu_pian;
                                }
                            }
                        }
                        // Here the share card is always shown as received from the robot with the
                        // robot avatar, whatever the sendtype.
                        var mytype = ChatListItem11.MessageType.UserReceive;
                        var friendId = robotid;
                        var chatlist = new ChatListItem11(mytype, userImage, image, friendId, title,
                            titlecontent, linkurl, imgurl, "", msgid);
                        chatlist.Nickname = rbobotname11;
                        _ChatPanel1.RealVScrollPos = "1";
                        _ChatPanel1.Items.Add(chatlist);
                    }
                    else
                    {
                        var mytype = ChatListItem11.MessageType.UserReceive;
                        var friendId = robotid;
                        // The sendtype 2 avatar rules are the same as in the marshalled branch.
                        // Here the item is given friendId, which is memId, rather than robotid.
                        if (sendtype == 2)
                        {
                            mytype = ChatListItem11.MessageType.UserReceive;
                            friendId = Func.PersonInfo.memId;
                            userImage = personimage;
                            if (rbobotname11.Contains("预警"))
                            {
                                userImage = Properties.Resources.mo_kuai_ji_qi_ren_yujing;
                            }
                            else if (rbobotname11.Contains("告警"))
                            {
                                userImage = Properties.Resources.mo_kuai_ji_qi_ren_gaojing;
                            }
                            if (string.IsNullOrEmpty(rbobotname11))
                            {
                                rbobotname11 = "知识机器人";
                                userImage = robotimage;
                            }
                            var chatlist = new ChatListItem11(mytype, content, userImage, friendId, "", msgid,
                                1);
                            chatlist.Nickname = rbobotname11;
                            chatlist.AnswerUrl = answerurl;
                            _ChatPanel1.Items.Add(chatlist);
                        }
                        else
                        {
                            ChatListItem11 chatlist = null;
                            if (sendtype == 1)
                            {
                                mytype = ChatListItem11.MessageType.UserSend;
                                friendId = Func.PersonInfo.memId;
                                userImage = personimage;
                                chatlist = null;
                                // Emoji handling mirrors the marshalled branch: numbered
                                // placeholders, one picture per distinct token, and bells_01_01
                                // for unknown names.
                                if (content.Contains("[Emoji"))
                                {
                                    var emojilist = new List<Image>();
                                    var index = 0;

                                    while (content.Contains("[Emoji"))
                                    {
                                        var startindex = content.IndexOf("[Emoji");
                                        var endindex = content.IndexOf("]", startindex);
                                        var myAssembly = Assembly.GetEntryAssembly();
                                        var temprm = new System.Resources.ResourceManager("solnotra.Properties.Emoji",myAssembly);
                                        if (endindex != -1 && endindex > startindex)
                                        {
                                            var emojiname = content.Substring(startindex,
                                                endindex - startindex + 1);
                                            var emojiname1 = emojiname.Substring(7, emojiname.Length - 1 - 7);

                                            emojiname1 = Path.GetFileNameWithoutExtension(emojiname1);

                                            var img = temprm.GetObject(emojiname1) as Image;
                                            if (img == null)
                                            {
                                                img = Properties.Emoji.bells_01_01;
                                            }
                                            emojilist.Add(img);

                                            content = content.Replace(emojiname, "[表情符号" + index + "]");
                                            index++;
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                    GC.Collect();
                                    var dic = new Dictionary<int, int>(0);
                                    var urllist = new List<string>(0);
                                    GetUrlForFuHao(content, ref dic, ref urllist);
                                    chatlist = new ChatListItem11(mytype, content, userImage, friendId, "",
                                        msgid);
                                    chatlist.ListEmoji = emojilist;
                                    chatlist.ReleatedUrl = urllist;
                                    chatlist.ReleatedUrlLocationIndex = dic;
                                }
                                else
                                {
                                    chatlist = new ChatListItem11(mytype, content, userImage, friendId, "",
                                        msgid, 1);
                                }
                                chatlist.Nickname = "";
                                _ChatPanel1.RealVScrollPos = "1";
                                _ChatPanel1.Items.Add(chatlist);
                            }
                            else
                            {
                                // Robot reply text is built as in the marshalled branch, with the
                                // robotname field and the formatted time passed to the
                                // constructor.
                                var contentnew = content;
                                var linkUrl = "";
                                var chatlist1 = new ChatListItem11(ChatListItem11.MessageType.UserReceive,
                                    contentnew, robotimage, robotid, robotname, time, 1);
                                //linkUrl为空会报错
                                if (!string.IsNullOrEmpty(linkUrl))
                                {
                                    linkUrl = linkUrl.Replace(" ", "");
                                }
                                if (!string.IsNullOrEmpty(linkUrl))
                                {
                                    chatlist1.LinkUrl = linkUrl;
                                }
                                var list = new List<string>();

                                //判断是否有URL
                                JudgeUrl(contentnew, ref list);
                                if (list.Count > 0)
                                {
                                    if (list != null && list.Count > 0)
                                    {
                                        // Positions are measured in newline-stripped text; a
                                        // URL found again takes its next occurrence.
                                        var urllocation = new Dictionary<int, int>();
                                        var flatText = contentnew;
                                        if (!string.IsNullOrEmpty(contentnew))
                                        {
                                            flatText = contentnew.Replace("\n", "");
                                        }
                                        for (var i = 0; i < list.Count; i++)
                                        {
                                            var startIndex = flatText.IndexOf(list[i]);
                                            while (startIndex >= 0 && urllocation.ContainsKey(startIndex))
                                            {
                                                startIndex = flatText.IndexOf(list[i], startIndex + 1);
                                            }
                                            var length = list[i].Length;
                                            urllocation.Add(startIndex, length + startIndex - 1);
                                        }
                                        // Entries are sorted by start index so that the rebuilt
                                        // URL list below follows text order, as in the marshalled
                                        // branch.
                                        var urllocation1 =
                                            urllocation.OrderBy(o => o.Key).ToDictionary(o => o.Key, p => p.Value);
                                        chatlist1.ReleatedUrlLocationIndex = urllocation1;

                                        list.Clear();
                                        foreach (var vv in urllocation1.Keys)
                                        {
                                            var url = flatText.Substring(vv, urllocation1[vv] - vv + 1);
                                            list.Add(url);
                                        }
                                    }
                                    chatlist1.ReleatedUrl = list;
                                }
                                // The shown nickname and answer link come from the caller's
                                // values, not from the robotname field used in the constructor.
                                chatlist1.Nickname = rbobotname11;
                                chatlist1.AnswerUrl = answerurl;
                                _ChatPanel1.Items.Add(chatlist1);
                            }
                        }
                    }
                }
            }
        }
    }
}
