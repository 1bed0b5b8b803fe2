/*
 * Turns raw chat content strings into what the UI needs and sends each message to the right
 * places. MessagePersonConvertSub decodes a content prefix into list text, chat or record text, a
 * message type and an optional download request. The Update*NewMessageUI methods then add the
 * message to the open FriendChat or mark it unread, and refresh the session list through
 * UpdateChatListNewMessage. Company messages are routed by Standby1Type into ShowCompanyMessage,
 * which records them, bumps per-robot unread counts and updates RobotChat. All control work is
 * marshalled onto the UI thread with Invoke, and the remote-assist state lives in Func.RemoteID,
 * Func.RemoteState and Func.Control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using solnotra.Properties;
using solnotra.RightPanel;
using solnotra.Tool;

namespace solnotra
{
    // MainForm's handling of received and sent chat contents: what each message shows, what it
    // downloads, and where it goes (chat panel, session list, company list, unread counts).
    public partial class MainForm : CCWin.SkinMain
    {
        /// <summary>
        /// Delegate that takes a QueryTcpPara and returns a string.
        /// </summary>
        public delegate string QueryTcpMessageHandler(QueryTcpPara para);

        #region 消息内容
        /// <summary>
        /// 拆分好友和群消息的内容：列表中显示的文字、聊天中显示的文字、需要下载的内容。
        /// 内容格式：img=文件名,文件名,宽,高；recordFile=文件名,秒数；File=文件名,NFile=地址,Size=..,Type=File或Folder,Image=..（视频的封面）；
        /// card={id,name,avatar[,iscloud]}（聊天中为"[名片,id,名字,电话,头像,企业名片为1"）；link={...}；[地理定位图片:经度:纬度:地点]；notice=公告；其他为文本
        /// </summary>
        private FriendChat.NewMessageType MessagePersonConvertSub(string content, out string commonlycontent, out string contmsg, out QueryTcpParaType gettype, out string fileurl, out string filename, out string downfilename, out int soundtime, string msgId, out bool isimage, out Image image)
        {
            // Defaults describe plain text: the content is shown unchanged in both the list and
            // the chat, and nothing is downloaded (QueryTcpParaType.None). Each branch below
            // overrides only the outputs it needs.
            FriendChat.NewMessageType type = FriendChat.NewMessageType.AddText;
            commonlycontent = content;
            contmsg = content;
            gettype = QueryTcpParaType.None;
            fileurl = "";
            filename = "";
            downfilename = "";
            soundtime = 0;
            isimage = false;
            image = null;
            // Null or empty content comes back as an empty AddText message rather than throwing in
            // the prefix checks below.
            if (string.IsNullOrEmpty(content))
            {
                commonlycontent = "";
                contmsg = "";
                return type;
            }
            if (content.StartsWith("img="))
            {
                // Only the first two comma parts are used. For example, "img=a.jpg,b.jpg,100,80"
                // gives filename a.jpg and fileurl b.jpg; a bare "img=a.jpg" uses a.jpg for both.
                string[] parts = content.Substring("img=".Length).Split(',');
                filename = parts[0];
                fileurl = parts.Length > 1 ? parts[1] : parts[0];
                downfilename = filename;
                commonlycontent = "[图片]";
                contmsg = "[图片" + filename + "]";
                gettype = QueryTcpParaType.SendMessage;
                isimage = true;
                type = FriendChat.NewMessageType.AddImage;
                // 下载完成前显示占位图（图片气泡需要一张图）
                image = Resources.tu_pian_yi_shi_xiao;
                // When the image is already in ChatPersonImagePath, it is loaded from disk and
                // gettype is reset to None so no download is queued; otherwise the placeholder
                // stays until the download finishes.
                string local = Path.Combine(Func.ChatPersonImagePath, filename);
                if (File.Exists(local))
                {
                    image = Func.ReadImageFile(local);
                    gettype = QueryTcpParaType.None;
                }
            }
            else if (content.StartsWith("recordFile="))
            {
                // The voice length is optional. "recordFile=v.amr,7" sets soundtime to 7; a
                // missing or non-numeric second part leaves it at 0 because TryParse fails.
                string[] parts = content.Substring("recordFile=".Length).Split(',');
                filename = parts[0];
                fileurl = parts[0];
                downfilename = filename;
                if (parts.Length > 1)
                {
                    int.TryParse(parts[1], out soundtime);
                }
                commonlycontent = "[语音]";
                contmsg = "[语音" + filename + "]";
                gettype = QueryTcpParaType.DownVoiceFile;
                type = FriendChat.NewMessageType.AddVoice;
            }
            else if (content.StartsWith("File="))
            {
                // The whole content is split on commas into key=value pairs, with each key cut at
                // its first '='. Parts that have no '=', or that start with '=', are skipped, and
                // a repeated key keeps its last value.
                Dictionary<string, string> file = new Dictionary<string, string>();
                foreach (string part in content.Split(','))
                {
                    int pos = part.IndexOf('=');
                    if (pos > 0)
                    {
                        file[part.Substring(0, pos)] = part.Substring(pos + 1);
                    }
                }
                filename = file.ContainsKey("File") ? file["File"] : "";
                fileurl = file.ContainsKey("NFile") ? file["NFile"] : "";
                commonlycontent = "[文件]" + filename;
                // A Type of Folder is forced to the folder file type (wjj); any other entry is
                // classified from the file name's extension through JudgeFileType.
                string filetype = file.ContainsKey("Type") && file["Type"] == "Folder" ? _ChatPanel.ResourceTool.FileType.wjj.ToString() : Func.JudgeFileType(filename).ToString();
                string cover = file.ContainsKey("Image") ? file["Image"] : "";
                // 记录与发出的文件（FriendChat.SendFile）一样为 "[文件" + RecordFileInfo 的 json + "]"，下载时按它取服务器上的文件
                contmsg = "[文件" + JsonConvert.SerializeObject(new _ChatPanel.ResourceTool.RecordFileInfo(filename, fileurl, file.ContainsKey("Size") ? file["Size"] : "", filetype, cover, "0", "", "0", "", "", "")) + "]";
                type = FriendChat.NewMessageType.AddFile;
                // Only a video that also carries a non-empty Image cover becomes AddVideo. A video
                // without a cover stays a plain AddFile with no download queued.
                if (filetype == _ChatPanel.ResourceTool.FileType.video.ToString() && !string.IsNullOrEmpty(cover))
                {
                    // A video shows its cover, which is downloaded like an image.
                    type = FriendChat.NewMessageType.AddVideo;
                    fileurl = cover;
                    downfilename = cover;
                    gettype = QueryTcpParaType.DownVideoCover;
                }
            }
            else if (content.StartsWith("card="))
            {
                // The card body must be valid JSON, because JObject.Parse throws on bad input.
                // Missing id, name or avatar become empty strings, and a missing iscloud becomes
                // "0".
                JObject card = JObject.Parse(content.Substring("card=".Length));
                string id = card["id"] == null ? "" : card["id"].ToString();
                string name = card["name"] == null ? "" : card["name"].ToString();
                commonlycontent = "[名片]" + name;
                contmsg = CardRecord(id, name, card["avatar"] == null ? "" : card["avatar"].ToString(), card["iscloud"] == null ? "0" : card["iscloud"].ToString());
                type = FriendChat.NewMessageType.AddBussinessCard;
                // The avatar is downloaded only when present, saved under the card id with a .jpg
                // extension, so the same person's card reuses one local file name.
                if (card["avatar"] != null && !string.IsNullOrEmpty(card["avatar"].ToString()))
                {
                    fileurl = card["avatar"].ToString();
                    downfilename = id + ".jpg";
                    gettype = QueryTcpParaType.DownCardImage;
                }
            }
            else if (content.StartsWith("link={"))
            {
                // The list shows the link title, while the chat keeps the whole "link={...}"
                // string. The preview image is downloaded under the file name taken from its URL.
                JObject link = JObject.Parse(content.Substring("link=".Length));
                commonlycontent = "[链接]" + (link["title"] == null ? "" : link["title"].ToString());
                contmsg = content;
                if (link["image"] != null && !string.IsNullOrEmpty(link["image"].ToString()))
                {
                    fileurl = link["image"].ToString();
                    downfilename = Path.GetFileName(fileurl);
                    gettype = QueryTcpParaType.DownShareImage;
                }
            }
            else if (content.StartsWith("[地理定位") && content.Contains("]"))
            {
                // 位置：[地理定位地图图片:经度:纬度:地点名]，地图图片下载完成前显示占位图
                filename = content.Substring(5, content.IndexOf("]") - 5).Split(':')[0];
                fileurl = filename;
                downfilename = filename;
                commonlycontent = "[地理定位]";
                type = FriendChat.NewMessageType.AddLocation;
                image = Resources.tu_pian_yi_shi_xiao;
                string local = Path.Combine(Func.ChatPersonImagePath, filename);
                // An empty image name keeps the placeholder and queues no download. A download is
                // queued only when a name exists but the file is not yet on disk.
                if (filename.Length > 0 && File.Exists(local))
                {
                    image = Func.ReadImageFile(local);
                }
                else if (filename.Length > 0)
                {
                    gettype = QueryTcpParaType.DownLocation;
                }
            }
            else if (content.StartsWith("notice="))
            {
                // The list gets a "[群公告]" prefix, while the chat gets only the notice text with
                // "notice=" stripped.
                commonlycontent = "[群公告]" + content.Substring("notice=".Length);
                contmsg = content.Substring("notice=".Length);
                type = FriendChat.NewMessageType.AddNoticeInfo;
            }
            else if (content.Contains("[Emoji") || content.Contains("[Expression"))
            {
                // 带表情的文本：列表中与发出的表情一样为"[表情]"（FriendChat 发送时的摘要）
                commonlycontent = "[表情]";
            }
            else if (content.StartsWith("remote={"))
            {
                // 远程协助的请求和回复：列表中为左侧通知所用的"[远程控制协助memid:type:text]"（RemoteDeskAnalyze）
                bool add = true;
                RemoteDeskAnalyze(new Func.SendNewMessage { content = content }, ref add, ref commonlycontent, true);
            }
            return type;
        }

        /// <summary>
        /// 名片在聊天和记录中的写法，FriendChat 和历史记录按逗号读：[名片,id,名字,电话,头像,企业名片为1
        /// </summary>
        private static string CardRecord(string id, string name, string avatar, string iscloud)
        {
            // The phone slot is always left empty. For example, CardRecord("u1", "N", "a.jpg",
            // "1") gives "[名片,u1,N,,a.jpg,1", which has six comma fields.
            return "[名片," + id + "," + name + ",," + avatar + "," + iscloud;
        }

        /// <summary>
        /// 好友消息：打开的是这个聊天时加到聊天中，否则记为未读；再更新会话列表
        /// </summary>
        private void UpdatePersonNewMessageUI(FriendChat.NewMessageType type, Func.SendNewMessage message, QueryTcpPara item, ref bool timeStat, ref bool isPersonalFriend, FriendChat control)
        {
            // The ref timeStat is always set to true. isPersonalFriend is true only when the
            // sender id appears in MyFriend.
            timeStat = true;
            string id = message.commonlyid;
            isPersonalFriend = MyFriend.Where(friend => friend.memId == id).FirstOrDefault() != null;
            // Messages echoed back from this account are shown as the user's own, and they never
            // raise the unread count.
            bool myself = message.sender == Func.PersonInfo.memId;
            if (control == null)
            {
                // Callers may pass null, in which case the shared FriendChat panel from
                // RightPanelForm is used.
                control = (FriendChat)RightPanelForm[PanelName.FriendChat];
            }
            // 好友的远程协助（"remote={memid,type}"）：请求（"0"控制我的电脑，"1"请我控制他的）记下对方与状态，聊天据此显示接受/拒绝；
            // 同意（"3"）后显示断开；取消、拒绝、断开（"2"、"4"、"5"）结束这次远程
            string remotetype = !myself && message.content.StartsWith("remote={") ? (string)JObject.Parse(message.content.Substring("remote=".Length).Replace("\\\"", "\""))["type"] : "";
            // A new request is accepted only when no remote session is active. "0" sets
            // RemoteState 2 with Control false, and "1" sets RemoteState 3 with Control true. A
            // second request while a session exists leaves the state unchanged.
            if ((remotetype == "0" || remotetype == "1") && string.IsNullOrEmpty(Func.RemoteID))
            {
                Func.RemoteID = id;
                Func.RemoteState = remotetype == "0" ? 2 : 3;
                Func.Control = remotetype == "1";
            }
            else if (Func.RemoteID == id && remotetype == "3")
            {
                // Acceptance counts only from the current remote peer. The state becomes 4 when
                // this side controls and 5 otherwise.
                Func.RemoteState = Func.Control ? 4 : 5;
            }
            else if (Func.RemoteID == id && (remotetype == "2" || remotetype == "4" || remotetype == "5"))
            {
                Func.RemoteID = "";
            }
            // All control work runs inside this delegate, so it can be run on the UI thread
            // through Invoke when the message arrives on another thread.
            EventHandler show = new EventHandler(delegate
            {
                // The message is added to the chat only when the friend chat panel is showing this
                // conversation and the message is not the last one already added. The LastMsgID
                // check stops the same msgId from being appended twice.
                bool open = splitContainer1.Panel2.Controls.Count > 0 && splitContainer1.Panel2.Controls[0].Name == "好友聊天窗口" && control.MemID == id && control.LastMsgID != message.msgId;
                if (open)
                {
                    control.LastMsgID = message.msgId;
                    control.AddNewMessage(id, type, message.contmsg, item.contentfilename, item.voicetime, item.Contentimg, message.msgId, myself, "", 1);
                }
                else if (!myself)
                {
                    UpdateWeiDuFriendList(id, false);
                }
                UpdateLeftButton(SelectedIndex);
                if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi))
                {
                    // On the message tab the session list is rebuilt with UpDateCommonlyFrinend2
                    // and is told whether the chat is open. On other tabs only the cached list is
                    // updated through UpDateCommonlyFrinend3.
                    UpDateCommonlyFrinend2(message.commonlyname, id, message.commonlycontent, message.msgId, false, false, false, message.ndisturb, open);
                }
                else
                {
                    UpDateCommonlyFrinend3(message.commonlyname, id, message.commonlycontent, false, message.msgId, false, false, message.ndisturb);
                }
            });
            // Invoke is synchronous, so the chat and list updates finish before
            // UpdateChatListNewMessage runs below.
            if (this.InvokeRequired)
            {
                this.Invoke(show);
            }
            else
            {
                show(this, EventArgs.Empty);
            }
            UpdateChatListNewMessage(id, message.commonlyname, message, false, myself);
        }

        /// <summary>
        /// 新消息进会话列表：会话没在右侧打开（且不是自己发的）时未读加一，消息页显示时刷新列表
        /// </summary>
        private void UpdateChatListNewMessage(string id, string name, Func.SendNewMessage message, bool isqun, bool myself)
        {
            // This method re-enters itself on the UI thread when called from another thread, so
            // every branch below always touches controls on the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate { UpdateChatListNewMessage(id, name, message, isqun, myself); }));
                return;
            }
            // Unlike the chat check in the callers, this one ignores LastMsgID. A conversation
            // counts as open whenever its chat is showing.
            bool open = splitContainer1.Panel2.Controls.Count > 0 && splitContainer1.Panel2.Controls[0].Name == "好友聊天窗口" && ((FriendChat)RightPanelForm[PanelName.FriendChat]).MemID == id;
            if (!open && !myself)
            {
                UpdateWeiDuFriendList(id, false);
                // 窗口隐藏或最小化时托盘图标闪烁，点击图标进入这个会话
                if (WindowState == FormWindowState.Minimized || !Visible)
                {
                    // icontimer is enabled only for another person's message in a conversation
                    // that is not open, and only while the window is hidden or minimized.
                    icontimer.Enabled = true;
                }
            }
            UpdateLeftButton(SelectedIndex);
            if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi))
            {
                UpDateCommonlyFrinend2(name, id, message.commonlycontent, message.msgId, isqun, false, false, message.ndisturb, open);
            }
            else
            {
                UpDateCommonlyFrinend3(name, id, message.commonlycontent, false, message.msgId, isqun, false, message.ndisturb);
            }
        }

        /// <summary>
        /// 群消息：打开的是这个群聊时加到聊天中，否则记为未读；再更新会话列表
        /// </summary>
        private void UpdateGroupNewMessageUI(FriendChat.NewMessageType type, Func.SendNewMessage message, QueryTcpPara item)
        {
            bool myself = message.sender == Func.PersonInfo.memId;
            // The display name prefers the sender's note, then gnote, then the plain name. It is
            // passed as the sender label in the group chat bubble.
            string name = string.IsNullOrEmpty(message.note) ? (string.IsNullOrEmpty(message.gnote) ? message.name : message.gnote) : message.note;
            string id = message.commonlyid;
            FriendChat control = (FriendChat)RightPanelForm[PanelName.FriendChat];
            EventHandler show = new EventHandler(delegate
            {
                bool open = splitContainer1.Panel2.Controls.Count > 0 && splitContainer1.Panel2.Controls[0].Name == "好友聊天窗口" && control.MemID == id && control.LastMsgID != message.msgId;
                if (open)
                {
                    control.LastMsgID = message.msgId;
                    // The group overload of AddNewMessage also takes the sender's display name and
                    // id, because a group bubble has to show who posted it.
                    control.AddNewMessage(id, type, message.contmsg, item.contentfilename, item.voicetime, item.Contentimg, message.msgId, myself, name, message.sender, "", 1, null, "");
                }
                else if (!myself)
                {
                    UpdateWeiDuFriendList(id, false);
                }
                UpdateLeftButton(SelectedIndex);
                if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi))
                {
                    UpDateCommonlyFrinend2(message.commonlyname, id, message.commonlycontent, message.msgId, true, false, false, message.ndisturb, open);
                }
                else
                {
                    UpDateCommonlyFrinend3(message.commonlyname, id, message.commonlycontent, false, message.msgId, true, false, message.ndisturb);
                }
            });
            if (this.InvokeRequired)
            {
                this.Invoke(show);
            }
            else
            {
                show(this, EventArgs.Empty);
            }
            // The session list entry uses groupName and isqun true, whereas the in-delegate list
            // update above uses commonlyname.
            UpdateChatListNewMessage(message.commonlyid, message.groupName, message, true, myself);
        }

        /// <summary>
        /// 群通知（入群、退群、改名等）显示在群聊和会话列表
        /// </summary>
        private void UpdateGroupNewMessageNoticeUI(Func.SendNewMessage message)
        {
            // commonlyid is preferred, with groupId as the fallback. msgId is passed as both the
            // message id and the time.
            string groupid = string.IsNullOrEmpty(message.commonlyid) ? message.groupId : message.commonlyid;
            UpdateGroupNoticeUI(FriendChat.NewMessageType.AddNoticeInfo, groupid, message.groupName, message.content, message.msgId, message.msgId, message.ndisturb);
        }

        /// <summary>
        /// 机器人消息中的图片或语音下载完成
        /// </summary>
        private void UpdateRobotConetntImageOrVoice(FriendChat.NewMessageType type, string companyid, string msgid, Image img, int voicetime)
        {
            // A failed download (a null image) leaves both the robot chat and the left notice
            // unchanged.
            if (img == null)
            {
                return;
            }
            RobotChat robot = (RobotChat)RightPanelForm[PanelName.RobotChat];
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate { robot.UpdateContentShareImage(companyid, LastChoice.SelectCommonlyRobotID, img, msgid); }));
            }
            else
            {
                robot.UpdateContentShareImage(companyid, LastChoice.SelectCommonlyRobotID, img, msgid);
            }
            if (leftnotice != null)
            {
                // The left notice gets its own clone, so it and the robot chat do not share one
                // Image instance.
                leftnotice.UpdateConetntImageOrVoice(type, msgid, (Image)img.Clone(), voicetime, "");
            }
        }
        #endregion

        #region 企业消息
        /// <summary>
        /// 企业（机器人、云办公、报警、分享）消息：standby1中的type决定由谁处理；ppId、serveMemid用于回执
        /// </summary>
        private void HandleCompanyMessage(Func.SendNewMessage message, ref string ppId, ref string serveMemid)
        {
            // ppId and mId are read from standby1 for the caller's receipt. A missing or
            // unparsable standby1 returns empty strings.
            JObject standby = ParseStandby1(message);
            ppId = StandbyValue(standby, "ppId");
            serveMemid = StandbyValue(standby, "mId");
            // relationid and relationtype only satisfy the ref parameters; their results are
            // dropped when this method returns.
            string relationid = "";
            string relationtype = "";
            // Standby1Type picks the push type: 8 and 31 map to ModuleAlrm1, 30 to ModuleAlrm2,
            // 10/11/12/16 to CloudOffice and 13 to Contenthare. Every other value is shown as an
            // online robot message. All of them pass first as true.
            switch (message.Standby1Type)
            {
                case "8":
                    UpdateAlarmNewMessageUI(ref message, true);
                    break;
                case "31":
                    UpdateAlarmNewMessageUI13(ref message, true);
                    break;
                case "30":
                    UpdateAlarmNewMessageUI2(ref message, true);
                    break;
                case "10":
                case "11":
                case "12":
                case "16":
                    UpdateOfficeEventNewMessageUI(ref message, ref relationid, ref relationtype, true);
                    break;
                case "13":
                    UpdateRobotShareEventNewMessageUI(ref message, ref relationid, ref relationtype, true);
                    break;
                default:
                    HandleCompanyRobotChatMessageType(message, ref relationid, ref relationtype);
                    break;
            }
        }

        private void HandleCompanyRobotChatMessageType(Func.SendNewMessage message, ref string relationid, ref string relationtype)
        {
            // The message is shown as an online robot message; first is true, so the company
            // modules are fetched first if needed.
            ShowCompanyMessage(message, RobotPushType.OnLineMessage, true, ref relationid, ref relationtype);
        }

        /// <summary>
        /// Alarm type 8: shown as ModuleAlrm1 with throwaway values.
        /// </summary>
        private void UpdateAlarmNewMessageUI(ref Func.SendNewMessage message, bool first)
        {
            string id = "";
            string type = "";
            ShowCompanyMessage(message, RobotPushType.ModuleAlrm1, first, ref id, ref type);
        }

        /// <summary>
        /// Alarm type 31 is handled the same way as type 8, also as ModuleAlrm1.
        /// </summary>
        private void UpdateAlarmNewMessageUI13(ref Func.SendNewMessage message, bool first)
        {
            string id = "";
            string type = "";
            ShowCompanyMessage(message, RobotPushType.ModuleAlrm1, first, ref id, ref type);
        }

        /// <summary>
        /// Alarm type 30 is shown as ModuleAlrm2.
        /// </summary>
        private void UpdateAlarmNewMessageUI2(ref Func.SendNewMessage message, bool first)
        {
            string id = "";
            string type = "";
            ShowCompanyMessage(message, RobotPushType.ModuleAlrm2, first, ref id, ref type);
        }

        /// <summary>
        /// 云办公消息；formId、formName为表单
        /// </summary>
        private void UpdateOfficeEventNewMessageUI(ref Func.SendNewMessage message, ref string formId, ref string formName, bool first)
        {
            // For CloudOffice, ShowCompanyMessage returns the pageId in formId and the title in
            // formName.
            ShowCompanyMessage(message, RobotPushType.CloudOffice, first, ref formId, ref formName);
        }

        /// <summary>
        /// 机器人分享链接；title、image为分享的标题和图片
        /// </summary>
        private void UpdateRobotShareEventNewMessageUI(ref Func.SendNewMessage message, ref string title, ref string image, bool first)
        {
            // For Contenthare, ShowCompanyMessage returns the title in title and the image in
            // image.
            ShowCompanyMessage(message, RobotPushType.Contenthare, first, ref title, ref image);
        }

        /// <summary>
        /// Empty or malformed standby1 JSON is swallowed and turned into an empty object, so
        /// callers can read keys without null checks.
        /// </summary>
        private JObject ParseStandby1(Func.SendNewMessage message)
        {
            try
            {
                if (!string.IsNullOrEmpty(message.standby1))
                {
                    return JObject.Parse(message.standby1);
                }
            }
            catch
            {
            }
            return new JObject();
        }

        /// <summary>
        /// A missing key returns "", so a field that is absent and one that is empty cannot be told
        /// apart.
        /// </summary>
        private static string StandbyValue(JObject standby, string key)
        {
            return standby[key] == null ? "" : standby[key].ToString();
        }

        /// <summary>
        /// 企业消息：企业的模块还没有取到时先排队获取（first），取到后记录、更新常用列表和未读、左侧通知、打开的机器人聊天。
        /// pushtype为RobotPushType.Contenthare时value1、value2返回标题和图片，为CloudOffice时返回表单id和名称
        /// </summary>
        private void ShowCompanyMessage(Func.SendNewMessage message, RobotPushType pushtype, bool first, ref string value1, ref string value2)
        {
            try
            {
                JObject standby = ParseStandby1(message);
                string ppId = StandbyValue(standby, "ppId");
                string ppName = StandbyValue(standby, "ppName");
                string robotId = StandbyValue(standby, "robotId");
                // robotId falls back to mId when standby1 has no robotId.
                if (string.IsNullOrEmpty(robotId))
                {
                    robotId = StandbyValue(standby, "mId");
                }
                string robotName = StandbyValue(standby, "mName");
                string title = StandbyValue(standby, "title");
                // The record and chat show standby1's title when present, and the raw content
                // otherwise.
                string text = string.IsNullOrEmpty(title) ? message.content : title;
                if (pushtype == RobotPushType.Contenthare)
                {
                    value1 = title;
                    value2 = StandbyValue(standby, "image");
                }
                else if (pushtype == RobotPushType.CloudOffice)
                {
                    value1 = StandbyValue(standby, "pageId");
                    value2 = title;
                    if (message.Standby1Type == "10")
                    {
                        // 新的审批记为"[审批0;申请人;申请时间;标题;状态;表单id;状态值]"：机器人聊天里是审批卡片（点开标为已阅"[审批3"），左侧通知读其后六项
                        string applicant = StandbyValue(standby, "flowApplicationFormCreateName");
                        // msgId is parsed as a date-time for the application time, so a msgId that
                        // cannot be parsed throws and is caught by the handler below. The result
                        // has seven ';'-separated fields after "[审批".
                        text = "[审批0;" + applicant + ";" + Convert.ToDateTime(message.msgId).ToString("yyyy-MM-dd HH:mm:ss") + ";" + applicant + "的" + StandbyValue(standby, "flowApplicationFormName") + "需要您的审批;待审批;"
                            + StandbyValue(standby, "flowApplicationFormId") + ";" + StandbyValue(standby, "flowApplicationFormStatus");
                    }
                }
                // Without a ppId the message cannot be tied to a company, so nothing is recorded
                // or shown.
                if (string.IsNullOrEmpty(ppId))
                {
                    return;
                }
                Func.MyConcerdEnterPriseInfo company = MyConcerd.Where(item => item.pubActId == ppId).FirstOrDefault();
                // On the first pass, a company that is not followed or whose modules are not
                // loaded (ModuleStatus other than 2) is queued for QueryCommonlyMuduleByRobot
                // together with this message and push type. Nothing is recorded on this pass, and
                // a call with first set to false skips this wait.
                if (first && (company == null || company.ModuleStatus != 2))
                {
                    Task.Enqueue(new QueryPara(ppId, message, pushtype, SearchQueryType.QueryCommonlyMuduleByRobot));
                    return;
                }
                // These fields are filled in on the shared message object, so
                // HandleMessageLeftNoticeUI below sees the company, robot and final text.
                message.commonlyid = ppId;
                message.commonlyname = ppName;
                message.mokuaiid = robotId;
                message.robotname = robotName;
                message.contmsg = text;

                // 报警的方案按 sendtype 2 记（以 standby1 的 robotName 显示），带点赞用的 answerUrl，赞过后 ModifRobotDianZan 清掉
                int sendtype = pushtype == RobotPushType.ModuleAlrm1 || pushtype == RobotPushType.ModuleAlrm2 ? 2 : 0;
                string answerUrl = StandbyValue(standby, "answerUrl");
                // value1 is stored as the record's last argument: the pageId for CloudOffice, the
                // title for Contenthare, and the caller's value for other types.
                XmlHelper4.RobotChatRecord record = new XmlHelper4.RobotChatRecord(ppId, robotId, text, message.msgId, sendtype, "", value1);
                record.answerurl = answerUrl;
                record.Robotname = StandbyValue(standby, "robotName");
                XmlHelper4.AddNewRecordToRobot(Func.robottabelname, record, Func.database);
                UpDateCacheCommonly(ppName, ppId, message.msgId, text, "1");

                // The user is viewing the message only when the form is visible, the common tab is
                // selected, and both this company and this robot are selected in chatListBox1.
                bool viewing = this.Visible && SelectedIndex == panelleft.Controls.IndexOf(pictureBoxchangyong) && chatListBox1.GetSelectedItem() == ppId && chatListBox1.GetSelectedSubItem() == robotId;
                if (!viewing)
                {
                    // The per-robot counts are copied and then written back through
                    // UpdateQiYeWeiDuList, rather than changed in place. For example, {r1:2}
                    // becomes {r1:3} for robot r1, and a robot not yet listed starts at 1.
                    Dictionary<string, int> weidu = YeWuQuanWeiDuList.ContainsKey(ppId) ? new Dictionary<string, int>(YeWuQuanWeiDuList[ppId]) : new Dictionary<string, int>();
                    weidu[robotId] = weidu.ContainsKey(robotId) ? weidu[robotId] + 1 : 1;
                    UpdateQiYeWeiDuList(ppId, weidu);
                }
                // The form id is copied into a local so the delegate captures it, because a ref
                // parameter cannot be used inside an anonymous method.
                string formid = value1;
                EventHandler show = new EventHandler(delegate
                {
                    ShowCommonly(chatListBox1.GetSelectedItem(), chatListBox1.GetSelectedSubItem());
                    ((RobotChat)RightPanelForm[PanelName.RobotChat]).AddNewMessage(ppId, robotId, text, message.msgId, sendtype, sendtype == 2 ? record.Robotname : robotName, answerUrl, formid);
                    UpdateLeftButton(SelectedIndex);
                });
                if (this.InvokeRequired)
                {
                    this.Invoke(show);
                }
                else
                {
                    show(this, EventArgs.Empty);
                }
                // The left notice gets the same final text that was recorded and shown.
                HandleMessageLeftNoticeUI(message, null, "", text);
                // The taskbar and tray are flashed only for unseen messages while the window is
                // minimized or hidden. The timer is enabled on the UI thread.
                if (!viewing && (WindowState == FormWindowState.Minimized || !Visible))
                {
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new EventHandler(delegate { icontimer.Enabled = true; }));
                    }
                    else
                    {
                        icontimer.Enabled = true;
                    }
                    FlashWin();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a bad date in msgId, is logged only when LogErrorWrite is
                // set and is otherwise ignored.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ShowCompanyMessage:" + ex.Message);
                }
            }
        }
        #endregion

        #region 发送
        /// <summary>
        /// 发出的群公告记入本地记录和会话列表
        /// </summary>
        private void SendGroupNotice(string groupid, string content, string time)
        {
            // The notice is stored with the "notice=" prefix that MessagePersonConvertSub
            // recognises, sent as this user with the given time.
            XmlHelper4.AddNewRecrdToGroup(Func.grouptabelname, Func.database, new XmlHelper4.GroupChatRecord(groupid, Func.PersonInfo.memId, Func.PersonInfo.name, "notice=" + content, time, "0", "", "", ""));
            XmlHelper.CommonlyFriend group = CommonlyFriend.Where(item => item.id == groupid).FirstOrDefault();
            // A group missing from CommonlyFriend still gets a session-list update, just with an
            // empty name.
            string name = group == null ? "" : group.name;
            if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi))
            {
                // The same list summary format as for received notices: "[群公告]" followed by the
                // text.
                UpDateCommonlyFrinend2(name, groupid, "[群公告]" + content, time, true, false, false, "", false);
            }
            else
            {
                UpDateCommonlyFrinend3(name, groupid, "[群公告]" + content, false, time, true, false, "");
            }
        }

        /// <summary>
        /// 发出的名片：每个好友（friendids）和群（groupids，以|分隔）记一条发送中的记录、加到打开的这个聊天中，返回各自的时间标识
        /// </summary>
        private void SendBusssinessCard(string memid, string name, string friendids, string friendnames, string groupids, string groupnames, string notename, string avatar, ref List<string> FriendTimeList, ref List<string> CompanyTimeList, int iscloud = 0)
        {
            // The card carries memid when it is a company card or when there is no note name;
            // otherwise it carries the note name in the id slot.
            string content = CardRecord(iscloud == 1 || string.IsNullOrEmpty(notename) ? memid : notename, name, avatar, iscloud.ToString());
            FriendChat chat = (FriendChat)RightPanelForm[PanelName.FriendChat];
            DateTime now = DateTime.Now;
            // Both id lists are '|'-separated. Null name lists are treated as empty, and a missing
            // name becomes "".
            string[] friends = friendids.Split('|');
            string[] fnames = (friendnames ?? "").Split('|');
            for (int i = 0; i < friends.Length; i++)
            {
                // Each target gets a unique millisecond time, offset by how many times have been
                // handed out so far. For example, friends "a|b" and group "g" with empty lists get
                // now+0, now+1 and now+2 ms.
                string time = now.AddMilliseconds(FriendTimeList.Count + CompanyTimeList.Count).ToString("yyyy-MM-dd HH:mm:ss.fff");
                // The time is added before the empty-id check, so the returned lists stay aligned
                // with the positions in friendids and groupids, empty entries included.
                FriendTimeList.Add(time);
                if (string.IsNullOrEmpty(friends[i]))
                {
                    continue;
                }
                XmlHelper4.AddNewRecordToPerson(Func.persontabelname, Func.database, new XmlHelper4.PersonChatRecord(friends[i], content, time, 1, "0"));
                // The card is added as the user's own message (myself true) under its unique time,
                // which then serves as its message id.
                chat.AddNewMessage(friends[i], FriendChat.NewMessageType.AddBussinessCard, content, "", 0, null, time, true, "", 0);
                UpDateCommonlyFrinend3(i < fnames.Length ? fnames[i] : "", friends[i], "[名片]" + name, false, time, false, false, "");
            }
            string[] groups = groupids.Split('|');
            string[] gnames = (groupnames ?? "").Split('|');
            for (int i = 0; i < groups.Length; i++)
            {
                // Group times continue after the friend times, because the offset counts both
                // lists.
                string time = now.AddMilliseconds(FriendTimeList.Count + CompanyTimeList.Count).ToString("yyyy-MM-dd HH:mm:ss.fff");
                CompanyTimeList.Add(time);
                if (string.IsNullOrEmpty(groups[i]))
                {
                    continue;
                }
                XmlHelper4.AddNewRecrdToGroup(Func.grouptabelname, Func.database, new XmlHelper4.GroupChatRecord(groups[i], Func.PersonInfo.memId, Func.PersonInfo.name, content, time, "0", "", "", ""));
                // The group overload adds this user as the sender, so the bubble shows the user's
                // name.
                chat.AddNewMessage(groups[i], FriendChat.NewMessageType.AddBussinessCard, content, "", 0, null, time, true, Func.PersonInfo.name, Func.PersonInfo.memId, "", 0, null, "");
                UpDateCommonlyFrinend3(i < gnames.Length ? gnames[i] : "", groups[i], "[名片]" + name, false, time, true, false, "");
            }
            // The common-friends list is refreshed once after all targets have been recorded.
            ShowCommonlyFriend("");
        }
        #endregion

        #region 名片与远程
        /// <summary>
        /// 个人名片；好友与否由info.IsFriend决定，Departmen时显示所在部门
        /// </summary>
        private void ShowCard(Func.MyFriendInfo info, List<string> companynames, bool haveclicksend, string note, Func.PersonInOneCompany personincompany, FriendPersonCard.CardState state)
        {
            // The card window is created and shown only on the UI thread; calls from other threads
            // re-enter through Invoke.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate { ShowCard(info, companynames, haveclicksend, note, personincompany, state); }));
                return;
            }
            HideLoadingForm();
            bool real = false;
            // The default avatar is used when no user image is found; the real flag is not read
            // here.
            Image head = Func.GetUserImage(info.memId, Resources.tou_xiang, ref real);
            // The department view is enabled only when the state is Departmen.
            FriendPersonCard card = new FriendPersonCard(info, companynames, state, personincompany, haveclicksend, note, state == FriendPersonCard.CardState.Departmen, head);
            card.ClickSend += new FriendPersonCard.ClickEventHandler(HandelClickMore);
            card.StartPosition = FormStartPosition.Manual;
            // The card is centred over this form. For example, a form 800 wide and a card 300 wide
            // gives an x offset of 250, converted to screen coordinates.
            card.Location = this.PointToScreen(new Point((this.Width - card.Width) / 2, (this.Height - card.Height) / 2));
            card.Owner = this;
            card.Show();
        }

        /// <summary>
        /// 远程桌面窗口关闭：通知对方已断开
        /// </summary>
        private void EndRemoteDesk(object sender, About.ClickMoreItemEventArgs e)
        {
            // The peer id is copied before the shared state is cleared, so the disconnect message
            // and the chat update still know whom to address.
            string remoteid = Func.RemoteID;
            if (!string.IsNullOrEmpty(remoteid))
            {
                // Type "5" is one of the end types that the receiving side's
                // UpdatePersonNewMessageUI uses to clear its RemoteID.
                Func.RemoteRequestPara re = new Func.RemoteRequestPara(Func.PersonInfo.memId, "5");
                string remotestring = "remote=" + JsonConvert.SerializeObject(re);
                string msg = JsonConvert.SerializeObject(new FriendChat.SendMessagePara("0", remoteid, remotestring, Func.PersonInfo.token));
                Service.Request(11, "MessageApp.ChatSendMsg", Encoding.UTF8.GetBytes("sendMsg"), Func.PersonInfo.token, Encoding.UTF8.GetBytes(msg));
            }
            // The remote state is reset even when no session was recorded, so closing always
            // leaves no active session.
            Func.RemoteID = "";
            Func.Control = false;
            Func.RemoteState = 0;
            if (!string.IsNullOrEmpty(remoteid))
            {
                ((FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateRemoteDesk(remoteid);
            }
        }
        #endregion
    }
}
