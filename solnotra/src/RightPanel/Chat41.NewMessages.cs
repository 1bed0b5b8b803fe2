/*
 * AddNewMessage takes one message for a company and robot, drops it unless both ids match the open
 * conversation, may add a time separator, and then builds one chat list item. It picks the item
 * kind from markers in the text: approval, image, voice, location, shared link, "#$#" module text,
 * emoji or plain text. From a worker thread the whole build runs on the UI thread through Invoke.
 * The direct UI-thread path knows only approval, shared-link and plain text. JieTuSend adds a sent
 * image item, records a preview in the XML store, raises ClickSend and queues an upload task under
 * a lock, while the remaining members toggle the module button, forward focus permission to the
 * panel and store query completion, each only for the matching conversation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Newtonsoft.Json;
using ThoughtWorks.QRCode.Codec;
using solnotra.Tool;
namespace solnotra.RightPanel
{
    public partial class Chat41 : UserControl
    {
        /// <summary>
        /// ppid1 and robotid1 must equal the companyid and robotid fields or nothing is added.
        /// sendtype 1 builds Send items with the user's avatar and memId. sendtype 2 builds Receive
        /// items with the user's avatar or an alert icon, and any other value builds Receive items
        /// for the robot. msgid serves as the message timestamp and must parse as a date. answerurl
        /// is attached only to plain text items for sendtype 2 and for robot replies.
        /// </summary>
        public void AddNewMessage(string ppid1, string robotid1, string content, string msgid, int sendtype, string rbobotname11, string answerurl)
        {
            // Both ids are compared, so a message for another robot of the same company is dropped
            // as well; nothing keeps it for later display.
            if (companyid != ppid1 || robotid != robotid1)//当添加消息的公司id和此时正在显示的聊天公司id不同时
                return;
            // The nickname argument is replaced for sendtype 1 (blank) and 0 (a fixed label). For
            // any other value, including 2, the caller's name is kept and later tested with
            // Contains, so it must not be null there.
            if (sendtype == 1)
            {
                rbobotname11 = "";
            }
            else if (sendtype == 0)
            {
                rbobotname11 = "知识机器人";
            }
            // Convert.ToDateTime throws FormatException when msgid is not a date string, which
            // ends the call before any item is added. The formatted time is reused for separators
            // and several item constructors.
            DateTime dt = Convert.ToDateTime(msgid);
            string time = dt.ToString("yyyy-MM-dd HH:mm:ss");

            // Off the UI thread the whole build runs inside a synchronous Invoke and uses
            // msgid-based timing. On the UI thread the else branch runs instead; it stamps with
            // the current clock and recognises only approval, shared-link and plain text messages.
            if (this.InvokeRequired)
            {
                //1.sendType为1是己方发送的，否则是对方发送的
                this.Invoke(new EventHandler(delegate
                {
                    _ChatPanel1.RealVScrollPos = "1";

                    // LastChatTime moves only when a separator is added, so the gap is measured
                    // from the last separator, not from the last message. Example: after a
                    // separator at 10:00:00, a message at 10:00:40 adds none (40 s). One at
                    // 10:01:20 adds one (80 s) and becomes the new reference.
                    if (Convert.ToDateTime(msgid).Subtract(LastChatTime).TotalSeconds > 60)//大于60秒才添加时间
                    {
                        _ChatPanel.Chatpanel11.ChatListItem11 cli1 = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.Time, time, (Image)null, "", "", "", 1);
                        LastChatTime = Convert.ToDateTime(msgid);
                        _ChatPanel1.Items.Add(cli1);
                    }

                    // The robot avatar is the default; branches that build the user's own items
                    // swap in personimage.
                    System.Drawing.Image image1 = robotimage;
                    // Contains matches a marker anywhere in the text, and the checks run top to
                    // bottom. A text holding both the approval marker and, say, the image marker
                    // is treated only as an approval.
                    if (content.Contains("[审批"))
                    {
                        // The first three characters are skipped and the rest is split on ';'.
                        // pms[0] is the kind, pms[1] to pms[4] form the card body, and pms[5] and
                        // pms[6] feed the detail link. Fewer than seven fields means nothing is
                        // shown for the message.
                        string[] pms = content.Substring(3, content.Length - 3).Split(';');
                        if (pms.Length > 6)//原始值为审批[1;10月10日;否2天;9月30日;10月2日;用户申请_房产证复印;1d17fe4c-ad5b-4f14-9b64-5e208b6a8234]
                        {
                            string mtype = pms[0];
                            string content11 = pms[1] + ";" + pms[2] + ";" + pms[3] + ";" + pms[4];
                            string content12 = pms[5];
                            string id1 = pms[6];

                            _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType t1 = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.ApprovalSimple;
                            // Kinds "1" and "2" both give ApprovalRunning; any other kind keeps
                            // ApprovalSimple.
                            if (mtype == "1")
                            {
                                t1 = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.ApprovalRunning;
                            }
                            else if (mtype == "2")
                            {
                                t1 = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.ApprovalRunning;
                            }

                            // pms[5] goes both to the constructor's last argument and into
                            // CardMemid as the id. pms[6] is taken as it stands as the status
                            // parameter. The full raw text is kept in OfficetTitle.
                            _ChatPanel.Chatpanel11.ChatListItem11 cli1 = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.Receive, t1, content11, "", image1, robotid, rbobotname11, 0, msgid, content12);
                            cli1.CardMemid = "http://ec.example//lg/workflow/application/approvalDetail?id=" + content12 + "&flowApplicationFormStatus=" + id1;
                            cli1.OfficetTitle = content;
                            _ChatPanel1.Items.Add(cli1);
                        }
                    }
                    else if (content.Contains("[图片"))
                    {
                        // Only the user's own images (sendtype 1) produce an item. For any other
                        // sendtype nothing is added here, though a time separator may already have
                        // been added above.
                        if (sendtype == 1)
                        {
                            _ChatPanel.Chatpanel11.ChatListItem11.MessageType s1 = _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Send;
                            string memid1 = Func.PersonInfo.memId;
                            Image image11 = this.personimage;
                            // The name runs from index 3 up to the first ']'. Example:
                            // "[图片abc.png]" has ']' at 10, so Substring(3, 7) gives "abc.png",
                            // which is then looked up under Func.ChatRobotImagePath.
                            string imagename = content.Substring(3, content.IndexOf("]") - 3);//图片名
                            string path2 = Path.Combine(Func.ChatRobotImagePath, imagename);
                            Image image2 = Properties.Resources.tu_pian_yi_shi_xiao;

                            Image errorimage1 = Properties.Resources.tu_pian_yi_shi_xiao;
                            // A missing file and a failed load are told apart. A missing file
                            // shows the tu_pian_yi_shi_xiao resource, and an exception from
                            // ReadImageFile shows jia_zai_shi_bai.
                            if (File.Exists(path2))
                            {
                                try
                                {
                                    image2 = ReadImageFile(path2, errorimage1);
                                }
                                catch
                                {
                                    image2 = Properties.Resources.jia_zai_shi_bai;
                                }
                            }
                            else
                            {
                                image2 = Properties.Resources.tu_pian_yi_shi_xiao;
                            }
                            _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType s2 = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.Image;
                            // The item keeps path2 even when the file was missing, so it refers to
                            // the expected location while showing the placeholder.
                            _ChatPanel.Chatpanel11.ChatListItem11 cli1 = new _ChatPanel.Chatpanel11.ChatListItem11(s1, image11, image2, path2, memid1, s2, "", time, 1);
                            cli1.Nickname = "";
                            _ChatPanel1.Items.Add(cli1);
                        }
                    }
                    else if (content.Contains("[语音消息"))//语音消息[文件名;方向0为对方;长度秒]
                    {
                        // As with images, only sendtype 1 voice messages produce an item.
                        if (sendtype == 1)
                        {
                            if (content.Length > 5)
                            {
                                // The five-character marker is skipped and the text up to the
                                // first ']' is cut by position. The part before the first ';' is
                                // the file name, the single character after it is the direction,
                                // and the part after the last ';' is the length in seconds.
                                // Example: "[语音消息a.amr;1;12]" gives "a.amr;1;12", so file a.amr,
                                // direction 1, 12 seconds.
                                string content5 = content.Substring(5, content.IndexOf("]") - 5);
                                string content11 = content5.Substring(0, content5.IndexOf(";"));//文件全名
                                content11 = Path.Combine(Func.VoicePath, content11);
                                int i1 = content5.IndexOf(";");
                                int i2 = content5.LastIndexOf(";");
                                // Exactly one character is read for the direction, and it is
                                // compared with "0" below.
                                string content13 = content5.Substring(i1 + 1, 1);//方向
                                string content12 = content5.Substring(i2 + 1, content5.Length - i2 - 1);//时间

                                int second = 0;
                                bool isleft = true;
                                string memid1 = Func.PersonInfo.memId;
                                string name1 = "";
                                Image memimage1 = this.personimage;
                                if (content13 == "0")
                                {
                                    isleft = false;
                                }
                                // A non-numeric length leaves second at 0 instead of stopping the
                                // message.
                                try
                                {
                                    second = Convert.ToInt32(content12);
                                }
                                catch
                                {
                                }
                                _ChatPanel.Chatpanel11.ChatListItem11 cli1 = null;
                                if (sendtype == 1)
                                {
                                    // The Send item gets the wo_fang_yu_yin_3 and wei_du_yu_yin
                                    // images. It is handed the full file path under Func.VoicePath
                                    // together with the user's memId and msgid.
                                    cli1 = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.Send, memimage1, Properties.Resources.wo_fang_yu_yin_3, second, Properties.Resources.wei_du_yu_yin, true, content11, Func.PersonInfo.memId, "", msgid, 1);
                                }
                                else
                                {
                                    cli1 = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.Receive, memimage1, Properties.Resources.dui_fang_yu_yin_3, second, Properties.Resources.wei_du_yu_yin, isleft, content11, robotid, name1, msgid, 1);
                                }
                                cli1.Nickname = "";
                                _ChatPanel1.Items.Add(cli1);
                            }
                        }
                    }
                    else if (content.Contains("[地理定位"))
                    {

                        // Only sendtype 1 locations produce an item.
                        if (sendtype == 1)
                        {
                            string memid1 = Func.PersonInfo.memId;
                            Image memimage1 = this.personimage;
                            _ChatPanel.Chatpanel11.ChatListItem11.MessageType r1 = _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Send;
                            // Fields inside the brackets are split on ':'. pms1[0] is the image
                            // name, pms1[1] and pms1[2] are the two coordinates, and pms1[3] is
                            // the label. Fewer than four fields throw, and the exception passes
                            // out of Invoke back to the caller.
                            string content1 = content.Substring(5, content.IndexOf("]") - 5);
                            string[] pms1 = content1.Split(':');//1.图片名2.经度纬度3.消息(xx位置)
                            string path2 = Path.Combine(Func.ChatRobotImagePath, pms1[0]);
                            Image image2 = Properties.Resources.tu_pian_yi_shi_xiao;
                            Image errorimage1 = Properties.Resources.tu_pian_yi_shi_xiao;
                            _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType s1 = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.Image;
                            // The content type follows the image. It is City only when the
                            // snapshot loads; otherwise it is Image with a placeholder, so a
                            // missing snapshot still shows something.
                            if (File.Exists(path2))
                            {
                                try
                                {
                                    image2 = ReadImageFile(path2, errorimage1);
                                    s1 = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.City;
                                }
                                catch
                                {
                                    image2 = Properties.Resources.jia_zai_shi_bai;
                                    s1 = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.Image;
                                }
                            }
                            else
                            {
                                s1 = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.Image;
                                image2 = Properties.Resources.tu_pian_yi_shi_xiao;
                            }
                            // Coordinates are parsed as double using the current culture and
                            // narrowed to float for the PointF; non-numeric text throws.
                            PointF pt1 = new PointF((float)Convert.ToDouble(pms1[1]), (float)Convert.ToDouble(pms1[2]));
                            // msgid is passed twice, in two different argument positions of this
                            // constructor.
                            _ChatPanel.Chatpanel11.ChatListItem11 cli1 = new _ChatPanel.Chatpanel11.ChatListItem11(r1, memimage1, image2, msgid, s1, pt1, pms1[3], "", msgid);
                            cli1.Nickname = "";
                            _ChatPanel1.Items.Add(cli1);
                        }
                    }
                    else if (content.Contains("link={") && content.Contains("title"))
                    {
                        // "link={".Length - 1 is 5, so the first five characters are dropped; for
                        // text starting with "link={" the remainder starts at '{'. Escaped quotes
                        // are then unescaped for Json.NET, and malformed JSON throws from
                        // DeserializeObject.
                        content = content.Substring("link={".Length - 1);
                        content = content.Replace("\\\"", "\"");
                        ConstructPara.ContentShare cs = JsonConvert.DeserializeObject<ConstructPara.ContentShare>(content);
                        string title1 = cs.title;
                        string imagename = cs.imageUrl;
                        string content12 = cs.content;
                        string url1 = cs.url;
                        Image image2 = Properties.Resources.fen_xiang_lian_jie_tu_pian;


                        Image errorimage1 = Properties.Resources.fen_xiang_lian_jie_tu_pian;
                        // The preview is looked for only when imageUrl is non-empty and the file
                        // exists under Func.ChatRobotImagePath. Every other case keeps the same
                        // share placeholder.
                        if (!string.IsNullOrEmpty(imagename))
                        {
                            string path2 = Path.Combine(Func.ChatRobotImagePath, imagename);
                            if (File.Exists(path2))
                            {
                                try
                                {
                                    image2 = ReadImageFile(path2, errorimage1);
                                }
                                catch
                                {
                                    image2 = Properties.Resources.fen_xiang_lian_jie_tu_pian;
                                }
                            }
                        }
                        _ChatPanel.Chatpanel11.ChatListItem11.MessageType t1 = _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Receive;
                        string robot1 = robotid;
                        // Unlike images and voice, shared links are shown for both sides. sendtype
                        // 1 switches the item to Send with the user's id and avatar.
                        if (sendtype == 1)
                        {
                            t1 = _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Send;
                            robot1 = Func.PersonInfo.memId;
                            image1 = this.personimage;
                        }
                        _ChatPanel.Chatpanel11.ChatListItem11 cli1 = new _ChatPanel.Chatpanel11.ChatListItem11(t1, image1, image2, robot1, title1, content12, url1, imagename, "", msgid);
                        // Nickname takes the adjusted name: blank for sendtype 1 and the fixed
                        // label for 0.
                        cli1.Nickname = rbobotname11;
                        _ChatPanel1.Items.Add(cli1);
                    }
                    else if (content.Contains("#$#"))
                    {
                        #region 模块或多选一格式
                        // Text before the first "#$#" is the message. What follows the marker,
                        // minus its last three characters, is a link. Example: "Hi#$#url#$#"
                        // (length 11, i1 = 2) gives Substring(5, 3) = "url". A remainder shorter
                        // than three characters after the marker throws.
                        int i1 = content.IndexOf("#$#");
                        string content1 = content.Substring(0, i1);
                        string content12 = content.Substring(i1 + 3, content.Length - i1 - 3 - 3);//11@http://xxx

                        _ChatPanel.Chatpanel11.ChatListItem11 cli1 = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.Receive, content1, robotimage, robotid, rbobotname11, msgid, 1);
                        // Spaces are stripped, and LinkUrl is set only when something remains. For
                        // example "Hi#$##$#" gives Substring(5, 0), an empty string, so there is
                        // no LinkUrl.
                        content12 = content12.Replace(" ", "");
                        if (!string.IsNullOrEmpty(content12))
                        {
                            cli1.LinkUrl = content12;
                        }
                        cli1.Nickname = rbobotname11;
                        _ChatPanel1.Items.Add(cli1);
                        #endregion
                    }
                    else
                    {
                        #region 消息
                        // Plain text is split by sendtype. Type 2 is an incoming item with the
                        // user's avatar or an alert icon, type 1 is an outgoing item that may hold
                        // emoji, and anything else is a robot reply scanned for links.
                        _ChatPanel.Chatpanel11.ChatListItem11.MessageType s1 = _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Receive;
                        string robot1 = robotid;
                        if (sendtype == 2)
                        {
                            s1 = _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Receive;
                            robot1 = Func.PersonInfo.memId;
                            image1 = this.personimage;
                            // The icon depends on the two keywords in the nickname, and the first
                            // match wins; without either keyword the user's avatar stays.
                            if (rbobotname11.Contains("预警"))
                            {
                                image1 = Properties.Resources.mo_kuai_ji_qi_ren_yujing;
                            }
                            else if (rbobotname11.Contains("告警"))
                            {
                                image1 = Properties.Resources.mo_kuai_ji_qi_ren_gaojing;
                            }
                            _ChatPanel.Chatpanel11.ChatListItem11 cli1 = new _ChatPanel.Chatpanel11.ChatListItem11(s1, content, image1, robotid, "", msgid, 1);
                            cli1.Nickname = rbobotname11;
                            cli1.AnswerUrl = answerurl;
                            _ChatPanel1.Items.Add(cli1);
                        }
                        else if (sendtype == 1)
                        {
                            s1 = _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Send;
                            robot1 = Func.PersonInfo.memId;
                            image1 = this.personimage;
                            _ChatPanel.Chatpanel11.ChatListItem11 cli1 = null;
                            // Emoji tokens are swapped for numbered placeholders before the item
                            // is built, and the matching images go to ListEmoji in placeholder
                            // order, so placeholder N draws list1[N].
                            if (content.Contains("[Emoji"))
                            {
                                List<Image> list1 = new List<Image>(); int listindex = 0;
                                System.Reflection.Assembly SkinAss = System.Reflection.Assembly.GetEntryAssembly();
                                // Images are looked up by name in the entry assembly's
                                // "solnotra.Properties.Emoji" resources. A name with no resource
                                // falls back to bells_01_01, so list1 always gets one image per
                                // placeholder.
                                var SkinFilesManager = new System.Resources.ResourceManager("solnotra.Properties.Emoji", SkinAss);
                                while (content.Contains("[Emoji"))
                                {
                                    int i4 = content.IndexOf("[Emoji");
                                    // The loop also stops at a "[Emoji" with no ']' after it,
                                    // which leaves that token as plain text.
                                    int i5 = content.IndexOf("]", i4);
                                    if (i5 != -1 && i5 > i4)
                                    {
                                        var shijiao = content.Substring(i4, i5 - i4 + 1);
                                        // Seven characters are skipped, the six of "[Emoji" plus
                                        // one separator, the closing ']' is dropped, and then any
                                        // extension is removed. Example: "[Emoji_smile.png]"
                                        // (length 17) gives Substring(7, 9) = "smile.png", then
                                        // "smile".
                                        var imgname = shijiao.Substring(7, shijiao.Length - 1 - 7);
                                        imgname = Path.GetFileNameWithoutExtension(imgname);
                                        Image image12 = (Image)SkinFilesManager.GetObject(imgname);
                                        if (image12 == null)
                                        {
                                            image12 = Properties.Emoji.bells_01_01;
                                        }
                                        list1.Add(image12);
                                        // Replace swaps every copy of the same token at once, so
                                        // repeats of one emoji share one placeholder and one
                                        // image. Example: "[Emoji_a.png]x[Emoji_a.png]" becomes
                                        // "[表情符号0]x[表情符号0]" with a single image. The placeholder
                                        // no longer contains "[Emoji", which lets the loop end.
                                        content = content.Replace(shijiao, "[表情符号" + listindex + "]");
                                        listindex++;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                GC.Collect();
                                #region 含有emoji情况下，获取超链接情况
                                Dictionary<int, int> dic2 = new Dictionary<int, int>();
                                List<string> urllist = new List<string>();
                                // GetUrlForFuHao receives the text after replacement, so the
                                // offsets it puts in dic2 refer to the placeholder text that the
                                // item is built from.
                                GetUrlForFuHao(content, ref dic2, ref urllist);
                                #endregion
                                cli1 = new _ChatPanel.Chatpanel11.ChatListItem11(s1, content, image1, robot1, "", msgid);
                                cli1.ListEmoji = list1;
                                cli1.ReleatedUrl = urllist;
                                cli1.ReleatedUrlLocationIndex = dic2;
                            }
                            else
                            {
                                cli1 = new _ChatPanel.Chatpanel11.ChatListItem11(s1, content, image1, robot1, "", msgid, 1);
                            }
                            cli1.Nickname = "";
                            _ChatPanel1.Items.Add(cli1);
                        }
                        else
                        {
                            string content1 = content;
                            string content12 = "";
                            // The item is stamped with the formatted time and the robotname field.
                            // Nickname below is then set from the adjusted argument.
                            _ChatPanel.Chatpanel11.ChatListItem11 cli1 = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.Receive, content1, robotimage, robotid, robotname, time, 1);
                            if (!string.IsNullOrEmpty(content12))
                            {
                                content12 = content12.Replace(" ", "");
                            }
                            if (!string.IsNullOrEmpty(content12))
                            {
                                cli1.LinkUrl = content12;
                            }
                            #region 超链接情况
                            List<string> urllist = new List<string>();
                            // JudgeUrl fills urllist from the message; each entry is then located
                            // in the same text to get its offsets.
                            JudgeUrl(content1, ref urllist);
                            if (urllist.Count() > 0)
                            {
                                if (urllist != null && urllist.Count > 0)
                                {
                                    Dictionary<int, int> dictoriginal = new Dictionary<int, int>();
                                    // Offsets are measured on the text as the panel draws it,
                                    // newlines included, and the substrings below are cut from
                                    // that same text.
                                    string srccontent = content1;

                                    // Each link is found with IndexOf. If that start is already a
                                    // key, the search resumes one character later, so two equal
                                    // links map to two different starts.
                                    for (int i = 0; i < urllist.Count; i++)
                                    {
                                        int satrtIndex = srccontent.IndexOf(urllist[i]);
                                        while (satrtIndex >= 0 && dictoriginal.ContainsKey(satrtIndex))
                                        {
                                            satrtIndex = srccontent.IndexOf(urllist[i], satrtIndex + 1);
                                        }
                                        int len = urllist[i].Length;
                                        // The value is the inclusive end index, e.g. a
                                        // 10-character link at 4 maps 4 to 13. The same link found
                                        // twice takes its next place.
                                        dictoriginal.Add(satrtIndex, len + satrtIndex - 1);
                                    }
                                    // Sorting by start offset puts the links in reading order.
                                    // urllist is rebuilt from the sorted offsets, so
                                    // ReleatedUrl[i] is the text at the i-th key of
                                    // ReleatedUrlLocationIndex.
                                    Dictionary<int, int> dic2 = dictoriginal.OrderBy(o => o.Key).ToDictionary(o => o.Key, p => p.Value);
                                    cli1.ReleatedUrlLocationIndex = dic2;
                                    urllist.Clear();
                                    foreach (int v in dic2.Keys)
                                    {
                                        // dic2[v] - v + 1 recovers each link's length, e.g. 4 to
                                        // 13 gives 10 characters.
                                        string str = srccontent.Substring(v, dic2[v] - v + 1);
                                        urllist.Add(str);
                                    }
                                }
                                // ReleatedUrl is assigned only when at least one link was found;
                                // otherwise the item keeps its own default.
                                cli1.ReleatedUrl = urllist;
                            }
                            #endregion
                            cli1.Nickname = rbobotname11;
                            cli1.AnswerUrl = answerurl;
                            _ChatPanel1.Items.Add(cli1);
                        }
                        #endregion
                    }
                }));
            }
            else
            {
                // On the UI thread a separator with the current clock time is added every time.
                // LastChatTime is not touched, and the msgid-based 60-second rule does not apply.
                _ChatPanel1.RealVScrollPos = "1";
                dt = DateTime.Now;
                string time1 = dt.ToString("yyyy-MM-dd HH:mm:ss");
                _ChatPanel.Chatpanel11.ChatListItem11 cli = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.Time, time1);
                _ChatPanel1.Items.Add(cli);

                System.Drawing.Image image1 = robotimage;
                // Approval parsing is the same as on the Invoke path, but the card here takes the
                // robotname field instead of the adjusted nickname.
                if (content.Contains("[审批"))
                {
                    string[] pms = content.Substring(3, content.Length - 3).Split(';');
                    if (pms.Length > 6)//原始值为审批[1;10月10日;否2天;9月30日;10月2日;用户申请_房产证复印;1d17fe4c-ad5b-4f14-9b64-5e208b6a8234]
                    {
                        string mtype = pms[0];
                        string content11 = pms[1] + ";" + pms[2] + ";" + pms[3] + ";" + pms[4];
                        string content12 = pms[5];
                        string id1 = pms[6];

                        _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType t1 = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.ApprovalSimple;
                        if (mtype == "1")
                        {
                            t1 = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.ApprovalRunning;
                        }
                        else if (mtype == "2")
                        {
                            t1 = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.ApprovalRunning;
                        }

                        cli = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.Receive, t1, content11, "", image1, robotid, robotname, 0, msgid, content12);
                        cli.CardMemid = "http://ec.example//lg/workflow/application/approvalDetail?id=" + content12 + "&flowApplicationFormStatus=" + id1;
                        cli.OfficetTitle = content;
                        _ChatPanel1.Items.Add(cli);
                    }
                }
                else if (content.Contains("link={") && content.Contains("title"))
                {
                    #region url链接格式
                    content = content.Substring("link={".Length - 1);
                    content = content.Replace("\\\"", "\"");
                    ConstructPara.ContentShare cs = JsonConvert.DeserializeObject<ConstructPara.ContentShare>(content);
                    string title1 = cs.title;
                    string imagename = cs.imageUrl;
                    string content12 = cs.content;
                    string url1 = cs.url;
                    Image image2 = Properties.Resources.fen_xiang_lian_jie_tu_pian;
                    Image errorimage1 = Properties.Resources.fen_xiang_lian_jie_tu_pian;
                    if (!string.IsNullOrEmpty(imagename))
                    {
                        string path2 = Path.Combine(Func.ChatRobotImagePath, imagename);
                        if (File.Exists(path2))
                        {
                            try
                            {
                                image2 = ReadImageFile(path2, errorimage1);
                            }
                            catch
                            {
                                image2 = Properties.Resources.fen_xiang_lian_jie_tu_pian;
                            }
                        }
                    }

                    // The item here is always Receive with the robot avatar, whatever sendtype is.
                    _ChatPanel.Chatpanel11.ChatListItem11 cli1 = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.Receive, image1, image2, robotid, title1, content12, url1, imagename, "", msgid);
                    cli1.Nickname = rbobotname11;
                    // RealVScrollPos is set again right before adding, because the earlier
                    // assignment came before the separator was added.
                    _ChatPanel1.RealVScrollPos = "1";
                    _ChatPanel1.Items.Add(cli1);

                    #endregion
                }
                else
                {
                    #region 消息
                    _ChatPanel.Chatpanel11.ChatListItem11.MessageType s1 = _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Receive;
                    string robot1 = robotid;
                    if (sendtype == 2)
                    {
                        s1 = _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Receive;
                        robot1 = Func.PersonInfo.memId;
                        image1 = this.personimage;
                        if (rbobotname11.Contains("预警"))
                        {
                            image1 = Properties.Resources.mo_kuai_ji_qi_ren_yujing;
                        }
                        else if (rbobotname11.Contains("告警"))
                        {
                            image1 = Properties.Resources.mo_kuai_ji_qi_ren_gaojing;
                        }
                        _ChatPanel.Chatpanel11.ChatListItem11 cli1 = new _ChatPanel.Chatpanel11.ChatListItem11(s1, content, image1, robot1, "", msgid, 1);
                        cli1.Nickname = rbobotname11;
                        cli1.AnswerUrl = answerurl;
                        _ChatPanel1.Items.Add(cli1);
                    }
                    else if (sendtype == 1)
                    {
                        #region 消息发送
                        s1 = _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Send;
                        robot1 = Func.PersonInfo.memId;
                        image1 = this.personimage;
                        _ChatPanel.Chatpanel11.ChatListItem11 cli1 = null;
                        // Emoji replacement works as on the Invoke path, except that the
                        // ResourceManager is created again on each pass of the loop.
                        if (content.Contains("[Emoji"))
                        {
                            List<Image> list1 = new List<Image>(); int listindex = 0;
                            while (content.Contains("[Emoji"))
                            {
                                int i4 = content.IndexOf("[Emoji");
                                int i5 = content.IndexOf("]", i4);
                                System.Reflection.Assembly SkinAss = System.Reflection.Assembly.GetEntryAssembly();
                                var SkinFilesManager = new System.Resources.ResourceManager("solnotra.Properties.Emoji", SkinAss);
                                if (i5 != -1 && i5 > i4)
                                {
                                    var shijiao = content.Substring(i4, i5 - i4 + 1);
                                    var imgname = shijiao.Substring(7, shijiao.Length - 1 - 7);
                                    imgname = Path.GetFileNameWithoutExtension(imgname);
                                    Image image12 = (Image)SkinFilesManager.GetObject(imgname);
                                    if (image12 == null)
                                    {
                                        image12 = Properties.Emoji.bells_01_01;
                                    }
                                    list1.Add(image12);
                                    content = content.Replace(shijiao, "[表情符号" + listindex + "]");
                                    listindex++;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            GC.Collect();
                            #region 含有emoji情况下，获取超链接情况

                            Dictionary<int, int> dic2 = new Dictionary<int, int>();
                            List<string> urllist = new List<string>();
                            GetUrlForFuHao(content, ref dic2, ref urllist);
                            #endregion
                            cli1 = new _ChatPanel.Chatpanel11.ChatListItem11(s1, content, image1, robot1, "", msgid);
                            cli1.ListEmoji = list1;
                            cli1.ReleatedUrl = urllist;
                            cli1.ReleatedUrlLocationIndex = dic2;
                        }
                        else
                        {
                            cli1 = new _ChatPanel.Chatpanel11.ChatListItem11(s1, content, image1, robot1, "", msgid, 1);
                        }
                        cli1.Nickname = "";
                        _ChatPanel1.RealVScrollPos = "1";
                        _ChatPanel1.Items.Add(cli1);
                        #endregion
                    }
                    else
                    {

                        #region 消息接收
                        string content1 = content;

                        string content12 = "";

                        // The item time comes from msgid, even though the separator above used the
                        // current clock.
                        _ChatPanel.Chatpanel11.ChatListItem11 cli1 = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.Receive, content1, robotimage, robotid, robotname, time, 1);
                        if (!string.IsNullOrEmpty(content12))
                        {
                            content12 = content12.Replace(" ", "");
                        }
                        if (!string.IsNullOrEmpty(content12))
                        {
                            cli1.LinkUrl = content12;
                        }
                        #region 超链接情况
                        List<string> urllist = new List<string>();
                        JudgeUrl(content1, ref urllist);

                        // Link offsets work as on the Invoke path: inclusive end indexes, a
                        // repeated link moves to its next place, and the list is rebuilt in sorted
                        // order.
                        if (urllist.Count() > 0)
                        {
                            // Offsets and the substrings both use the text as drawn, newlines
                            // included. A repeated link takes its next place.
                            if (urllist != null && urllist.Count > 0)
                            {
                                Dictionary<int, int> dictoriginal = new Dictionary<int, int>();
                                string srccontent = content1;

                                for (int i = 0; i < urllist.Count; i++)
                                {
                                    int satrtIndex = srccontent.IndexOf(urllist[i]);
                                    while (satrtIndex >= 0 && dictoriginal.ContainsKey(satrtIndex))
                                    {
                                        satrtIndex = srccontent.IndexOf(urllist[i], satrtIndex + 1);
                                    }
                                    int len = urllist[i].Length;
                                    dictoriginal.Add(satrtIndex, len + satrtIndex - 1);
                                }
                                Dictionary<int, int> dic2 = dictoriginal.OrderBy(o => o.Key).ToDictionary(o => o.Key, p => p.Value);
                                cli1.ReleatedUrlLocationIndex = dic2;
                                urllist.Clear();
                                foreach (int v in dic2.Keys)
                                {
                                    string str = srccontent.Substring(v, dic2[v] - v + 1);
                                    urllist.Add(str);
                                }
                            }
                            cli1.ReleatedUrl = urllist;
                        }
                        #endregion
                        cli1.Nickname = rbobotname11;

                        cli1.AnswerUrl = answerurl;
                        _ChatPanel1.Items.Add(cli1);
                        #endregion

                    }
                    #endregion
                }
            }
        }
        /// <summary>
        /// Adds a sent image as a Send item that shows img and carries its location under
        /// Func.ChatRobotImagePath. It then records a preview for the conversation, raises
        /// ClickSend and queues an UpLoadImage task with the image size. It does not check
        /// InvokeRequired, and any exception is swallowed, so steps already done stay in place.
        /// </summary>
        public void JieTuSend(Image img, string Imagename)
        {
            try
            {
                string date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // LatestRecord is a separate field from LastChatTime, and this check uses at least
                // 60 seconds, whereas AddNewMessage requires more than 60.
                if (DateTime.Now.Subtract(LatestRecord).TotalSeconds >= 60)
                {
                    _ChatPanel.Chatpanel11.ChatListItem11 cli = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.Time, date);
                    _ChatPanel1.Items.Add(cli);
                    LatestRecord = DateTime.Now;
                }

                string path1 = Path.Combine(Func.ChatRobotImagePath, Imagename);
                _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType s2 = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.Image;
                // The item shows the in-memory img, while path1 is the location given both to the
                // item and to the upload task below.
                _ChatPanel.Chatpanel11.ChatListItem11 cli1 = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.Send, this.personimage, img, path1, Func.PersonInfo.memId, s2, Func.PersonInfo.name, date, 1);
                cli1.Nickname = "";
                _ChatPanel1.RealVScrollPos = "1";
                _ChatPanel1.Items.Add(cli1);
                #region xml文件整理
                // The preview text is the window title plus the image marker, stored with the same
                // date string as the item.
                XmlHelper4.UpdateCommlyCompanyNode(Func.database, Func.MyConcerdCompanyTabelName, companyid, this.labeltitle.Text + ":" + "[图片]", date);
                #endregion
                if (ClickSend != null)
                {
                    // Subscribers receive the same preview text and date, along with this
                    // conversation's company and robot ids and names.
                    ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.sendchat, this.labeltitle.Text + ":" + "[图片]", this.companyid, date, companyname, robotid, robotname));
                }
                #region 图片上传
                if (!string.IsNullOrEmpty(path1))
                {
                    // Task is constructed with TaskType.UpLoadImage, and width and height are
                    // copied from img before the task is queued.
                    Task ts1 = new Task(TaskType.UpLoadImage, path1, Imagename, date, "");
                    ts1.width = img.Width;
                    ts1.height = img.Height;
                    // The lock on obj guards the enqueue; any code that reads Question must hold
                    // the same lock for this to protect it.
                    lock (obj)
                    {
                        this.Question.Enqueue(ts1);
                    }
                }
                #endregion
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows the module button only for the open company and only when its robotid is "0"; this
        /// overload never hides the button. m_ModuleUrl is set afterwards to a fixed path whether
        /// or not the ids matched.
        /// </summary>
        public void SetModuleVisible(string pubid)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    if (companyid == pubid && robotid == "0")
                    {
                        this.pictureBoxmodule.Visible = true;
                    }
                }));
            }
            else
            {
                if (companyid == pubid && robotid == "0")
                {
                    this.pictureBoxmodule.Visible = true;
                }
            }
            m_ModuleUrl = "lg/member/loginindex";
        }
        /// <summary>
        /// Applies only when both ids match. It stores defaultnimage and m_ModuleUrl on the calling
        /// thread, then sets the button's visibility to moduleExit. When the button is visible the
        /// tooltip is set. With defaultnimage1 false, the moduleimage field is scaled and passed
        /// through HandleImage with white; with it true, moduleimage1 is shown as given.
        /// </summary>
        public void SetModuleVisible(string pubid, string robotid1, Image moduleimage1, bool defaultnimage1, string moduleurl1, string modulename, bool moduleExit)
        {
            if (companyid == pubid && robotid == robotid1)
            {
                defaultnimage = defaultnimage1;
                m_ModuleUrl = moduleurl1;
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        this.pictureBoxmodule.Visible = moduleExit;
                        if (moduleExit)
                        {
                            tooltip1.SetToolTip(this.pictureBoxmodule, "进入" + modulename);
                            if (!defaultnimage1)
                            {
                                // The ImageList scales its entry to the 30x30 ImageSize at 32-bit
                                // depth, and Images["0"] returns that scaled copy.
                                ImageList imagelist11 = new ImageList() { ImageSize = new System.Drawing.Size(30, 30), ColorDepth = ColorDepth.Depth32Bit, Images = { { "0", moduleimage } } };
                                Image image1 = imagelist11.Images["0"];
                                image1 = HandleImage(image1, Color.White);
                                this.pictureBoxmodule.Image = image1;
                            }
                            else
                            {
                                this.pictureBoxmodule.Image = moduleimage1;
                            }
                        }
                    }));
                }
                else
                {
                    this.pictureBoxmodule.Visible = moduleExit;
                    if (moduleExit)
                    {
                        tooltip1.SetToolTip(this.pictureBoxmodule, "进入" + modulename);
                        if (!defaultnimage1)
                        {
                            ImageList imagelist11 = new ImageList() { ImageSize = new System.Drawing.Size(30, 30), ColorDepth = ColorDepth.Depth32Bit, Images = { { "0", moduleimage } } };
                            Image image1 = imagelist11.Images["0"];
                            image1 = HandleImage(image1, Color.White);
                            this.pictureBoxmodule.Image = image1;
                        }
                        else
                        {
                            this.pictureBoxmodule.Image = moduleimage1;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 是否允许聊天框获得焦点
        /// </summary>
        public bool FocusEnabled
        {
            // The property is write-only and forwards to the panel's EnterFocus; it cannot be read
            // back.
            set
            {
                this._ChatPanel1.EnterFocus = value;
            }
        }
        /// <summary>
        /// QueryFinish is updated only when both ids match the open conversation, and calls for
        /// other conversations are ignored. No Invoke is used because only a field is written.
        /// </summary>
        public void SetQueryFinish(string companyid1, string robotid1, bool QueryFinish1)
        {
            if (companyid1 == companyid && robotid1 == robotid)
            {
                QueryFinish = QueryFinish1;
            }
        }
    }
}
