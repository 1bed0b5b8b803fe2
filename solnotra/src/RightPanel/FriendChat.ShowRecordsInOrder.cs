/*
 * Turns a batch of stored chat records into the rows shown in the chat panel. A first pass
 * resolves each record's head image through the imageList1 cache. It also inserts time rows
 * wherever the gap between records exceeds a minute, and appends intermediate items to the shared
 * Chatitem list. A second pass clears _ChatPanel1.Items, adds a blank row and a "more messages"
 * row, then rebuilds every left or right frame item into a typed row according to the marker its
 * text carries: picture or emoji, file, location, announcement, business card, voice, shared link
 * or plain text. Member ids whose head image could not be fetched are finally queued for
 * asynchronous updates, and any exception is logged and ends the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.IO;
using _ChatPanel;
using _ChatPanel.ResourceTool;
using static solnotra.ConstructPara;
using _ChatPanel.Chatpanel11;
using static _CustomChatPanel._ChatPanel11;
using solnotra.Tool;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace solnotra.RightPanel
{
    public partial class FriendChat : UserControl
    {
        /// <summary>
        /// Builds display rows from ss. A msgid equal to AtMsgid rebuilds from scratch; any other
        /// msgid appends ss to the items already held in Chatitem. Every row in _ChatPanel1.Items
        /// is regenerated from Chatitem on each call, so earlier batches reappear together with the
        /// new one. Records in ss are processed in the order given, and their time rows follow that
        /// order.
        /// </summary>
        private void ContrustOrder(List<XmlHelper4.ChatRecord> ss, string msgid)
        {
            // Any exception anywhere below, such as an unparsable time or a malformed location or
            // voice marker, ends the method in the final catch. Rows already added to
            // _ChatPanel1.Items at that point stay, and no head-image updates are queued.
            try
            {
                // The head-image cache is emptied on every call, so it only removes duplicate
                // fetches within one batch. A sender with ten records in ss triggers one
                // Func.GetUserImage call, not ten.
                this.imageList1.Images.Clear();


                // When msgid equals AtMsgid, both the visible rows and the accumulated
                // intermediate list are emptied, so only ss is shown. Any other msgid keeps
                // Chatitem and appends ss behind its current entries.
                if (msgid == this.AtMsgid)
                {
                    _ChatPanel1.Items.Clear();
                    Chatitem.Clear();
                }
                // FirstLoad is set on every call, whatever msgid is.
                _ChatPanel1.FirstLoad = true;

                // tempitem is a scratch reference reused for each time row and for the two header
                // rows added later.
                ChatListItem11 tempitem = new ChatListItem11(ChatListItem11.MessageType.Blank, "", null);
                DateTime dt = DateTime.Now;
                int tempIndex = 0;
                List<string> lackheadimage = new List<string>();
                for (int i = 0; i < ss.Count; i++)
                {
                    Image headimage = null;
                    bool process = false;
                    string nickname = ss[i].SenderName;
                    string headimglookup = "";
                    // RecordType1 chooses whose head image to show. Type 0 uses the record's
                    // sender in a group, or the conversation partner memid otherwise. Type 1 uses
                    // the current user's own id from Func.PersonInfo. Type -2 is a time-only
                    // record with no head image, and any other value also leaves the lookup empty,
                    // so nothing is fetched. The nickname is blanked for private type 0 records
                    // and for type 1 records, and kept from SenderName for the rest.
                    if (ss[i].RecordType1 == 0)
                    {
                        if (IsQun)
                        {
                            headimglookup = ss[i].sender;
                        }
                        else
                        {
                            headimglookup = this.memid;
                            nickname = "";
                        }
                    }
                    else if (ss[i].RecordType1 == 1)
                    {
                        headimglookup = Func.PersonInfo.memId;
                        nickname = "";
                    }
                    else if (ss[i].RecordType1 == -2)
                    {
                        headimglookup = "";
                    }

                    // Head images are looked up by member id. A cache hit reuses the stored image
                    // and marks process true. A miss calls Func.GetUserImage with the default
                    // avatar resource as fallback, and process reports whether a real image was
                    // obtained. Only successful fetches are cached. A failure keeps the fallback
                    // for this row, and its id goes once into lackheadimage for a later update.
                    if (!string.IsNullOrEmpty(headimglookup))
                    {
                        if (imageList1.Images.ContainsKey(headimglookup))
                        {
                            headimage = imageList1.Images[headimglookup];
                            process = true;
                        }
                        else
                        {
                            headimage = Func.GetUserImage(headimglookup, Properties.Resources.yong_hu_tou_xiang_xiao, ref process);
                            if (process)
                            {
                                // The image is stored and then read back, so the row holds the
                                // ImageList's own copy, sized to the list's ImageSize.
                                imageList1.Images.Add(headimglookup, headimage);
                                headimage = imageList1.Images[headimglookup];
                            }
                            else
                            {
                                if(!lackheadimage.Contains(headimglookup))
                                    lackheadimage.Add(headimglookup);
                            }
                        }
                    }
                    // chattime must be a string that Convert.ToDateTime can parse under the
                    // current culture; otherwise the exception leaves the loop and the method.
                    string t = ss[i].chattime;
                    DateTime dt1 = Convert.ToDateTime(t);
                    DateTime d2 = DateTime.Now;
                    // The first record of an empty Chatitem always gets a time row, and so does
                    // the first record of every appended batch. Later records get one only when
                    // more than 60 seconds separate them from the record just before. Example:
                    // records at 10:00:00, 10:00:45 and 10:01:50 get time rows before the first
                    // and the third only, since 45 s is not over 60 but 65 s is. The gap is
                    // measured to the previous record, not to the last shown time, so a steady
                    // stream one record every 50 s never shows another time.
                    if (Chatitem.Count == 0)
                    {
                        // Time rows show the record time on a 24-hour clock with seconds, in the
                        // "yyyy-MM-dd HH:mm:ss" layout.
                        string sss = Convert.ToDateTime(t).ToString("yyyy-MM-dd HH:mm:ss");
                        tempitem = new ChatListItem11(ChatListItem11.MessageType.TimePanel, sss, null);
                        Chatitem.Add(tempitem);
                        tempIndex++;
                        // 最上面一次显示时间
                    }
                    else
                    {
                        if (i == 0)
                        {
                            string sss = Convert.ToDateTime(t).ToString("yyyy-MM-dd HH:mm:ss");
                            tempitem = new ChatListItem11(ChatListItem11.MessageType.TimePanel, sss, null);

                            Chatitem.Add(tempitem);
                            LastChatTime = dt1;
                            tempIndex++;
                        }
                        else
                        {
                            string t3 = Convert.ToDateTime(t).ToString("yyyy-MM-dd HH:mm:ss");
                            // 时间差大于 60 秒才显示
                            if ((dt1 - LastChatTime).TotalSeconds > 60)
                            {
                                tempitem = new ChatListItem11(ChatListItem11.MessageType.TimePanel, t3, null);

                                tempitem.HeadImage = headimage;
                                Chatitem.Add(tempitem);
                                tempIndex++;
                            }
                            else
                            {
                                // 不显示时间
                            }
                        }
                    }


                    // 文字聊天内容
                    ChatListItem11.MessageType orframe = ChatListItem11.MessageType.LeftFrame;
                    // Type 0 becomes a RightFrame. Type -2 becomes a TimePanel, which the second
                    // pass copies through unchanged. Everything else stays a LeftFrame. memid
                    // defaults to the current user and is replaced by the sender or the partner
                    // for type 0.
                    string memid = Func.PersonInfo.memId;
                    if (ss[i].RecordType1 == 0)
                    {
                        orframe = ChatListItem11.MessageType.RightFrame;
                        if (IsQun)
                        {
                            memid = ss[i].sender;
                        }
                        else
                        {
                            memid = this.memid;
                        }
                    }
                    else if (ss[i].RecordType1 == -2)
                    {
                        orframe = ChatListItem11.MessageType.TimePanel;
                    }

                    // The intermediate row keeps the raw record text in MessageContent for the
                    // second pass to parse. Memid is then overwritten with the record's sender,
                    // and that sender value is what the rebuilt rows receive.
                    ChatListItem11 item = new ChatListItem11(orframe, ss[i].chatrecord, headimage, memid, ss[i].SenderName, ss[i].MsgID, ss[i].success);
                    item.LinkUrl = ss[i].OutUrl;
                    item.Nickname = nickname;
                    item.HeadImageProcess = process;
                    item.Memid = ss[i].sender;
                    // AtItem and AtItemMemid are parallel lists, each split on both '{' and '#',
                    // and paired by position into a member-id-to-name map. For example, AtItem
                    // "Tom#Ann" with AtItemMemid "m1#m2" yields {m1: Tom, m2: Ann}. If the piece
                    // counts differ, the map stays empty. Empty ids are skipped, and a repeated id
                    // keeps its first name. AtItemMemid must be non-null whenever AtItem is set,
                    // because Split is called on it. AtMySelf is copied either way.
                    if (!string.IsNullOrEmpty(ss[i].AtItem))
                    {
                        item.AtItem = new Dictionary<string, string>();
                        string[] ss1 = ss[i].AtItem.Split(new char[] { '{', '#' });
                        string[] ss2 = ss[i].AtItemMemid.Split(new char[] { '{', '#' });
                        if (ss1.Length == ss2.Length)
                        {
                            for (int j = 0; j < ss2.Length; j++)
                            {
                                if (!string.IsNullOrEmpty(ss2[j]) && !item.AtItem.ContainsKey(ss2[j]))
                                    item.AtItem.Add(ss2[j], ss1[j]);
                            }
                        }

                        item.AtMySelf = ss[i].AtMySelf;
                    }
                    // Each record adds exactly one content row after its optional time row, and
                    // its time becomes the reference for the next gap check.
                    Chatitem.Add(item);
                    tempIndex++;
                    LastChatTime = dt1;
                }
                // Rows are rebuilt from scratch: everything in Chatitem, earlier batches included,
                // is converted again below.
                _ChatPanel1.Items.Clear();

                // A call for AtMsgid shows the loading state and resets the scroll position string
                // to "0". Otherwise the loading state stays while CurrentShowPage is below
                // maxshowpage, and the "more" state appears once that limit is reached.
                if (msgid == this.AtMsgid)
                {
                    _ChatPanel1.ShowLoadingOrMore = ShowLoadingOrMoreType.ShowLoading;
                    _ChatPanel1.RealVScrollPos = "0";
                }
                else
                {
                    if (CurrentShowPage < maxshowpage)//each time load 
                        _ChatPanel1.ShowLoadingOrMore = ShowLoadingOrMoreType.ShowLoading;
                    else
                        _ChatPanel1.ShowLoadingOrMore = ShowLoadingOrMoreType.ShowMore;
                }


                // A batch shorter than OnceNum turns dropping down for more records off; nothing
                // in this method turns it back on.
                if (ss.Count < OnceNum)
                {
                    _ChatPanel1.EnableDropDown = false;
                }

                // The panel always starts with a blank row followed by the "view more messages"
                // row, ahead of every chat row.
                tempitem = new ChatListItem11(ChatListItem11.MessageType.Blank, "", null);
                _ChatPanel1.Items.Add(tempitem);

                // 加个【查看更多消息】
                tempitem = new ChatListItem11(ChatListItem11.MessageType.MoreMessage, "查看更多消息", Properties.Resources.cha_kan_geng_duo_xiao_xi);
                _ChatPanel1.Items.Add(tempitem);

                // Only left and right frames are parsed; time rows, blank rows and anything else
                // in Chatitem are added as they are. Markers are tested with Contains in a fixed
                // order, so a text holding several markers is treated as the first one matched:
                // picture or emoji, file, location, announcement, business card, voice, and then
                // link or plain text.
                for (int i = 0; i < Chatitem.Count; i++)
                {
                    string filepath = "";
                    if (Chatitem[i].messageType == ChatListItem11.MessageType.LeftFrame || Chatitem[i].messageType == ChatListItem11.MessageType.RightFrame)
                    {
                        ChatListItem11 tempItem2 = Chatitem[i];
                        string strText = Chatitem[i].MessageContent;
                        // The picture and emoji markers are three characters long, so the name
                        // runs from index 3 up to the first ']'. For example, "[图片abc.jpg]" gives
                        // "abc.jpg". This relies on the marker opening the text. Pictures load
                        // from Func.ChatPersonImagePath through ReadImageFile, and a missing file
                        // falls back to the tu_pian_yi_shi_xiao resource.
                        if ((strText.Contains("[图片") || strText.Contains("[表情")) && strText.Contains("]"))
                        {
                            string pickname = strText.Substring(3, strText.IndexOf("]") - 3);
                            Image tmpheadimage = Properties.Resources.tu_pian_yi_shi_xiao;
                            if (strText.Contains("[图片"))
                            {
                                filepath = System.IO.Path.Combine(Func.ChatPersonImagePath, pickname);
                                if (File.Exists(filepath))
                                {
                                    tmpheadimage=ReadImageFile(filepath, Properties.Resources.tu_pian_yi_shi_xiao);
                                }
                                else
                                {
                                    tmpheadimage = Properties.Resources.tu_pian_yi_shi_xiao;
                                }
                            }
                            else
                            {
                                // Emoji names are matched without their extension, so "smile.png"
                                // looks up "smile" in the Emoji resources. A missing name gets the
                                // same tu_pian_yi_shi_xiao fallback, and filepath stays empty for
                                // emojis.
                                string pickname1 = System.IO.Path.GetFileNameWithoutExtension(pickname);
                                tmpheadimage = Properties.Emoji.ResourceManager.GetObject(pickname1) as Image;
                                if (tmpheadimage == null)
                                {
                                    tmpheadimage = Properties.Resources.tu_pian_yi_shi_xiao;
                                }
                            }
                            ChatListItem11.SendOrReceiveContentType se = ChatListItem11.SendOrReceiveContentType.Pic;
                            ChatListItem11 item1 = new ChatListItem11(Chatitem[i].messageType, Chatitem[i].HeadImage,
                                tmpheadimage, filepath, Chatitem[i].Memid, se, Chatitem[i].Nickname, Chatitem[i].MsgID, Chatitem[i].Success);
                            item1.HeadImageProcess = Chatitem[i].HeadImageProcess;
                            _ChatPanel1.Items.Add(item1);
                        }
                        else if (strText.Contains("[文件") && strText.Contains("]"))
                        {
                            // A file record carries JSON between the three-character marker and
                            // the final character: "[文件{...}]" yields "{...}". Any parse or
                            // deserialization failure skips the record, so it gets no row at all.
                            try
                            {
                                string jsonfile = strText.Substring(3, strText.Length - 4);
                                JObject obj = JObject.Parse(jsonfile);

                                // JObject.Parse runs first, so text that is not a JSON object
                                // fails before deserialization; both kinds of failure land in the
                                // catch below.
                                RecordFileInfo info = JsonConvert.DeserializeObject<RecordFileInfo>(jsonfile);
                                string filename = info.FileName;
                                // State "3" takes the displayed name from the saved path instead
                                // of FileName.
                                if (info.State == "3")
                                {
                                    filename = Path.GetFileName(info.SavePath);
                                }

                                // For files sent from this side (PcSend "1"), -1 and 1 map to
                                // SendFail, 2 to BeiReceiving and 4 to TransferEnd. For received
                                // files, -1 and 1 map to ReceiveFail, 2 and 3 to Receiving, and 4
                                // to ReceiveFinish. 0 and any other value give CannotTransfer on
                                // both sides, and so does state 3 on the sending side.
                                TransferState state = TransferState.CannotTransfer;
                                if (info.PcSend == "1")//发送
                                {
                                    if (info.State == "-1")//发送失败
                                    {
                                        state = TransferState.SendFail;
                                    }
                                    else if (info.State == "0")
                                    {
                                        state = TransferState.CannotTransfer;
                                    }
                                    else if (info.State == "1")
                                    {
                                        state = TransferState.SendFail;
                                    }
                                    else if (info.State == "2")
                                    {
                                        state = TransferState.BeiReceiving;
                                    }
                                    else if (info.State == "4")
                                    {
                                        state = TransferState.TransferEnd;
                                    }
                                    else
                                    {
                                        state = TransferState.CannotTransfer;
                                    }
                                }
                                else
                                {
                                    if (info.State == "-1")//接收失败
                                    {
                                        state = TransferState.ReceiveFail;
                                    }
                                    else if (info.State == "0")
                                    {
                                        state = TransferState.CannotTransfer;
                                    }
                                    else if (info.State == "1")
                                    {
                                        state = TransferState.ReceiveFail;
                                    }
                                    else if (info.State == "2"
                                         || info.State == "3")
                                    {
                                        state = TransferState.Receiving;
                                    }
                                    else if (info.State == "4")
                                    {
                                        state = TransferState.ReceiveFinish;
                                    }
                                    else
                                    {
                                        state = TransferState.CannotTransfer;
                                    }
                                }
                                // Folders use the FilePath content type and the wjj icon. A folder
                                // is recognised by a FileType equal to the name of FileType.wjj.
                                // All other files get their icon from Func.GetFileImg.
                                if (info.FileType == Convert.ToString(_ChatPanel.ResourceTool.FileType.wjj))
                                {
                                    ChatListItem11 item1 = new ChatListItem11(Chatitem[i].messageType, Chatitem[i].MsgID,ChatListItem11.SendOrReceiveContentType.FilePath,
                                        filename, info.SavePath,  Properties.Resources.wjj,
                                        info.FilePath, Chatitem[i].HeadImage, info.FileSize, "",info.PcSend);
                                    item1.HeadImageProcess = Chatitem[i].HeadImageProcess;
                                    item1.FileTransferState = state;
                                    item1.Success = Chatitem[i].Success;
                                    // A sent record that is not yet marked successful is set to
                                    // Success 1 while Func.ListOssFileTask still holds a task with
                                    // the same message id.
                                    if(item1.Success != 1 && info.PcSend == "1" && Chatitem[i].Success != 1 && Func.ListOssFileTask.FindIndex(item12 => item12.msgid == Chatitem[i].MsgID)!=-1)
                                    {
                                        item1.Success = 1;
                                    }
                                    // Live progress is taken from the task list only when the
                                    // intermediate row itself is marked Uploading or Downloading.
                                    // Tasks are matched by message id and by a key:
                                    // "<memid>,<sender>" in groups and ",<memid>" in private
                                    // chats. A match overrides the mapped state and supplies the
                                    // percentage.
                                    if (tempItem2.FileTransferState == TransferState.Uploading || tempItem2.FileTransferState == TransferState.Downloading)
                                    {
                                        string id = this.memid + "," + Chatitem[i].Memid;
                                        if (IsQun)
                                        {
                                            id = this.memid + "," + Chatitem[i].Memid;
                                        }
                                        else
                                        {
                                            id = "," + this.memid;
                                        }
                                        // FirstOrDefault gives null when no task matches, and the
                                        // mapped state then stays.
                                        Func.OssFileTask osstask = Func.ListOssFileTask.Where(ossitem => ossitem.memid == id && ossitem.msgid == Chatitem[i].MsgID).FirstOrDefault();
                                        if (osstask != null)
                                        {
                                            item1.FileTransferState = osstask.FileTransferState;
                                            item1.LoadingPercent = osstask.percent;
                                        }
                                    }
                                    _ChatPanel1.Items.Add(item1);
                                }
                                else
                                {
                                    // Ordinary files take their icon from the file type and image
                                    // name stored in the record.
                                    Image img = Func.GetFileImg(info.FileType, info.ImageName);
                                    ChatListItem11 item1 = new ChatListItem11(Chatitem[i].messageType, Chatitem[i].MsgID,ChatListItem11.SendOrReceiveContentType.File,
                                        filename, info.SavePath, img,
                                        info.FilePath,Chatitem[i].HeadImage, info.FileSize, "",info.PcSend);
                                    item1.HeadImageProcess = Chatitem[i].HeadImageProcess;
                                    item1.FileTransferState = TransferState.CannotTransfer;
                                    item1.Success = Chatitem[i].Success;
                                    if (item1.Success != 1 && info.PcSend == "1" && Chatitem[i].Success != 1 && Func.ListOssFileTask.FindIndex(item12 => item12.msgid == Chatitem[i].MsgID) != -1)
                                    {
                                        item1.Success = 1;
                                    }
                                    item1.FileTransferState = state;
                                    if (tempItem2.FileTransferState == TransferState.Uploading || tempItem2.FileTransferState == TransferState.Downloading)
                                    {
                                        string id = this.memid + "," + Chatitem[i].Memid;
                                        if (IsQun)
                                        {
                                            id = this.memid + "," + Chatitem[i].Memid;
                                        }
                                        else
                                        {
                                            id = "," + this.memid;
                                        }
                                        Func.OssFileTask osstask = Func.ListOssFileTask.Where(ossitem => ossitem.memid == id && ossitem.msgid == Chatitem[i].MsgID).FirstOrDefault();
                                        if (osstask != null)
                                        {
                                            item1.FileTransferState = osstask.FileTransferState;
                                            item1.LoadingPercent = osstask.percent;
                                        }
                                    }
                                    _ChatPanel1.Items.Add(item1);
                                }
                                // The continue only ends this record's handling; its row has
                                // already been added.
                                continue;
                            }
                            catch
                            {
                                continue;
                            }

                        }
                        else if (strText.Contains("[地理定位") && strText.Contains("]"))
                        {
                            string[] locate = strText.Substring(5, strText.IndexOf("]") - 5).Split(new char[] { ':' });
                            filepath = System.IO.Path.Combine(Func.ChatPersonImagePath, locate[0]);
                            Image tmpheadimage = Properties.Resources.tu_pian_yi_shi_xiao;
                            ChatListItem11.SendOrReceiveContentType ty = ChatListItem11.SendOrReceiveContentType.Pic;
                            // An existing image file makes this a LocateImg row showing that
                            // image; otherwise it is a plain Pic row with the fallback picture.
                            if (System.IO.File.Exists(filepath))
                            {
                                tmpheadimage=ReadImageFile(filepath, Properties.Resources.tu_pian_yi_shi_xiao);
                                ty = ChatListItem11.SendOrReceiveContentType.LocateImg;
                            }
                            else
                            {
                                ty = ChatListItem11.SendOrReceiveContentType.Pic;
                                tmpheadimage = Properties.Resources.tu_pian_yi_shi_xiao;
                            }
                            // Both coordinates are narrowed from double to float for the PointF.
                            PointF p = new PointF((float)Convert.ToDouble(locate[1]), (float)Convert.ToDouble(locate[2]));
                            ChatListItem11 item1 = new ChatListItem11(Chatitem[i].messageType, 
                                Chatitem[i].HeadImage, tmpheadimage, Chatitem[i].Memid,
                                 ty, p,
                                locate[3],Chatitem[i].Nickname, Chatitem[i].MsgID);
                            item1.HeadImageProcess = Chatitem[i].HeadImageProcess;
                            _ChatPanel1.Items.Add(item1);
                        }
                        else if (strText.Contains("[公告") && strText.Contains("]"))
                        {
                            // The announcement body is the text minus its three-character marker
                            // and its last character.
                            string gongao = strText.Substring(3, strText.Length - 4);
                            ChatListItem11 item1 = null;
                            // The test looks for "Emoji" without a bracket. An announcement that
                            // merely contains the word still becomes an Emoji row, with an empty
                            // ListEmoji if no token was replaced.
                            if (gongao.Contains("Emoji") || gongao.Contains("[Expression"))
                            {
                                List<Image> ListEmoji = new List<Image>();
                                int orderCount = 0;
                                Assembly asm = Assembly.GetEntryAssembly();//获得程序集  
                                System.Resources.ResourceManager rm = new System.Resources.ResourceManager("solnotra.Properties.Emoji", asm);//获得资源文件  
                                // Each "[Emoji…]" token is swapped for a numbered "[表情符号N]"
                                // placeholder, and its image is appended to ListEmoji, so
                                // placeholder N refers to ListEmoji[N]. Seven characters are
                                // dropped from the front (the marker plus one more) and the
                                // closing bracket from the end, so "[Emoji_smile.png]" looks up
                                // "smile". Replace swaps every identical token at once:
                                // "[Emoji_a.png]x[Emoji_a.png]" becomes "[表情符号0]x[表情符号0]" with a
                                // single image. A token without a closing bracket stops the loop,
                                // and unknown names fall back to bells_01_01.
                                while (gongao.Contains("[Emoji"))
                                {
                                    int index1 = gongao.IndexOf("[Emoji");
                                    int index2 = gongao.IndexOf("]", index1);
                                    if (index2 != -1 && index2 > index1)
                                    {
                                        string sss2 = gongao.Substring(index1, index2 - index1 + 1);
                                        string sss3 = sss2.Substring(7, sss2.Length - 1 - 7);//去除后缀
                                        sss3 = System.IO.Path.GetFileNameWithoutExtension(sss3);
                                        Image emojitemp = (Image)rm.GetObject(sss3);
                                        if (emojitemp == null)
                                        {
                                            emojitemp = solnotra.Properties.Emoji.bells_01_01;
                                        }
                                        ListEmoji.Add(emojitemp);
                                        gongao = gongao.Replace(sss2, "[表情符号" + orderCount.ToString() + "]");
                                        orderCount++;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                // Expression tokens go through the same replacement using the
                                // IosExpression resources, dropping the eleven-character
                                // "[Expression" prefix. orderCount keeps counting, so their
                                // placeholders follow the emoji ones.
                                rm = new System.Resources.ResourceManager("solnotra.Properties.IosExpression", asm);//获得资源文件  
                                while (gongao.Contains("[Expression"))
                                {
                                    int index1 = gongao.IndexOf("[Expression");
                                    int index2 = gongao.IndexOf("]", index1);
                                    if (index2 != -1 && index2 > index1)
                                    {
                                        string sss2 = gongao.Substring(index1, index2 - index1 + 1);
                                        string sss3 = sss2.Substring(11, sss2.Length - 1 - 11);//去除后缀
                                        sss3 = System.IO.Path.GetFileNameWithoutExtension(sss3);
                                        Image emojitemp = (Image)rm.GetObject(sss3);
                                        if (emojitemp == null)
                                        {
                                            emojitemp = solnotra.Properties.Emoji.bells_01_01;
                                        }
                                        ListEmoji.Add(emojitemp);
                                        gongao = gongao.Replace(sss2, "[表情符号" + orderCount.ToString() + "]");
                                        orderCount++;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                // Rows with token handling use the Emoji content type and carry
                                // ListEmoji; others are plain word announcements. The nickname is
                                // passed in both name positions.
                                item1 = new ChatListItem11(Chatitem[i].messageType, gongao, Chatitem[i].HeadImage, Chatitem[i].Nickname, ChatListItem11.SendOrReceiveContentType.Emoji, Chatitem[i].Nickname, Chatitem[i].MsgID, Chatitem[i].Success);
                                item1.ListEmoji = ListEmoji;
                            }
                            else
                            {
                                item1 = new ChatListItem11(Chatitem[i].messageType, gongao, Chatitem[i].HeadImage, Chatitem[i].Nickname, ChatListItem11.SendOrReceiveContentType.WordGongAo, Chatitem[i].Nickname, Chatitem[i].MsgID, Chatitem[i].Success);
                            }
                            item1.Memid = Chatitem[i].Memid;
                            item1.HeadImageProcess = Chatitem[i].HeadImageProcess;
                            _ChatPanel1.Items.Add(item1);
                        }
                        else if (strText.Contains("[名片") && strText.Contains(","))
                        {
                            // Business card fields are comma-separated. Field [1] is the member
                            // id, [2] is passed next to it, [3] is optional and passed as chanpin,
                            // and a [5] of "1" sets isqiye. Cards with fewer than three fields or
                            // an empty id produce no row. For example, "[名片,m7,Ann,P,x,1" gives id
                            // m7, chanpin "P" and isqiye true, and rolelable becomes "m7.jpg".
                            string[] s1 = strText.Split(new char[] { ',' });

                            Image headimage = Properties.Resources.tou_xiang;
                            Image pic = Properties.Resources.tou_xiang;
                            bool process = false;
                            if (s1.Length > 2 && !string.IsNullOrEmpty(s1[1]))
                            {
                                headimage = Func.GetUserImage(s1[1], Properties.Resources.tou_xiang, ref process);
                                string rolelable = s1[1] + ".jpg";
                                string chanpin = "";
                                if (s1.Length > 3)
                                {
                                    chanpin = s1[3];

                                }

                                // imageList2 is emptied before each add, so it holds at most the
                                // latest card's image, and the row keeps the list's copy of it.
                                if (process)
                                {

                                    imageList2.Images.Clear();
                                    if (!imageList2.Images.ContainsKey(s1[1]))
                                    {

                                        imageList2.Images.Add(s1[1], headimage);
                                    }
                                    pic = imageList2.Images[s1[1]];
                                }

                                bool isqiye = false;
                                if (s1 != null && s1.Length > 5 && s1[5] == "1")
                                {
                                    isqiye = true;
                                    // When no image was fetched, an isqiye card shows the
                                    // qi_ye_icon_big resource instead of the default tou_xiang
                                    // resource.
                                    if (!process)
                                    {
                                        pic = Properties.Resources.qi_ye_icon_big;
                                    }
                                }
                                ChatListItem11 item1 = new ChatListItem11(
                                    Chatitem[i].messageType,
                                    Chatitem[i].HeadImage, pic, Chatitem[i].Memid,
                                    s1[1], s1[2],
                                    chanpin, Chatitem[i].Nickname,
                                    rolelable, ChatListItem11.SendOrReceiveContentType.Businesscard, Chatitem[i].MsgID, Chatitem[i].Success, process, isqiye);
                                item1.HeadImageProcess = Chatitem[i].HeadImageProcess;
                                _ChatPanel1.Items.Add(item1);
                            }
                        }
                        else if (strText.Contains("[语音消息"))
                        {
                            //语音消息
                            if (strText.Length > 5)
                            {
                                // "[语音消息" is five characters long. The token up to the first ']'
                                // holds file;flag;seconds. The flag is the single character after
                                // the first ';', and the duration is everything after the last
                                // ';'. For example, "[语音消息a.amr;0;12]" gives the file a.amr under
                                // Func.VoicePath, flag "0" and duration 12. A token without ';' or
                                // ']' throws into the outer catch.
                                string voiceToken = strText.Substring(5, strText.IndexOf("]") - 5);
                                string filePath = voiceToken.Substring(0, voiceToken.IndexOf(";"));
                                filePath = System.IO.Path.Combine(Func.VoicePath, filePath);
                                int index1 = voiceToken.IndexOf(";");
                                int index2 = voiceToken.LastIndexOf(";");
                                string sender = voiceToken.Substring(index1 + 1, 1);
                                string vtime = voiceToken.Substring(index2 + 1, voiceToken.Length - index2 - 1);
                                int vtime2 = 0;
                                bool isrec=true;
                                // A flag of "0" clears isrec. A duration that does not parse as an
                                // integer stays 0.
                                if (sender == "0")
                                {
                                    isrec = false;
                                }
                                try
                                {
                                    vtime2 = Convert.ToInt32(vtime);
                                }
                                catch
                                {
                                }
                                // Left frames always pass true and the record's Success, with the
                                // wo_fang_yu_yin_3 resource. Right frames pass isrec and a fixed
                                // success of 1, with dui_fang_yu_yin_3.
                                if (Chatitem[i].messageType == ChatListItem11.MessageType.LeftFrame)
                                {
                                    ChatListItem11 item = new ChatListItem11(Chatitem[i].messageType, Chatitem[i].HeadImage, Properties.Resources.wo_fang_yu_yin_3, vtime2, Properties.Resources.wei_du_yu_yin, true, filePath, Chatitem[i].Memid, Chatitem[i].Nickname, Chatitem[i].MsgID, Chatitem[i].Success);
                                    item.HeadImageProcess = Chatitem[i].HeadImageProcess;
                                    _ChatPanel1.Items.Add(item);
                                }
                                else
                                {
                                    ChatListItem11 item = new ChatListItem11(Chatitem[i].messageType, Chatitem[i].HeadImage, Properties.Resources.dui_fang_yu_yin_3, vtime2, Properties.Resources.wei_du_yu_yin, isrec, filePath, Chatitem[i].Memid, Chatitem[i].Nickname, Chatitem[i].MsgID, 1);
                                    item.HeadImageProcess = Chatitem[i].HeadImageProcess;
                                    _ChatPanel1.Items.Add(item);
                                }
                            }
                        }
                        else
                        {
                            // For a shared link, "link={".Length - 1 is 5, so the text from index
                            // 5 onward is kept; when the text opens with "link=", that starts at
                            // the '{'. Escaped quotes are unescaped before ContentShare is
                            // deserialized. A cached preview image under Func.ChatPersonImagePath
                            // replaces the default picture. Any failure skips the record without a
                            // row.
                            if (strText.Contains("link={") && strText.Contains("title"))
                            {
                                try
                                {
                                    strText = strText.Substring("link={".Length - 1);
                                    strText = strText.Replace("\\\"", "\"");
                                    ContentShare cs = JsonConvert.DeserializeObject<ContentShare>(strText);
                                    string title = cs.title;
                                    string content = cs.content;
                                    string imageUrlq = cs.imageUrl;
                                    string contentHttp = cs.url;
                                    Image imgLink = Properties.Resources.fen_xiang_lian_jie_tu_pian;
                                    if (!string.IsNullOrEmpty(imageUrlq))
                                    {
                                        filepath = System.IO.Path.Combine(Func.ChatPersonImagePath, imageUrlq);
                                        if (File.Exists(filepath))
                                        {
                                            imgLink=ReadImageFile(filepath, Properties.Resources.fen_xiang_lian_jie_tu_pian);
                                        }
                                    }
                                    // The link row gets the title, content and URL from the shared
                                    // object, plus the image name it came with.
                                    ChatListItem11 item1 = new ChatListItem11(Chatitem[i].messageType, Chatitem[i].HeadImage, imgLink, Chatitem[i].Memid,
                                          title, content, contentHttp, imageUrlq, Chatitem[i].Nickname, Chatitem[i].MsgID);
                                    item1.HeadImageProcess = Chatitem[i].HeadImageProcess;
                                    _ChatPanel1.Items.Add(item1);
                                    continue;
                                }
                                catch
                                {
                                    continue;
                                }
                            }

                            ChatListItem11 item11 = null;
                            // 包含 emoji 和 表情
                            if (Chatitem[i].MessageContent.Contains("Emoji") || strText.Contains("[Expression"))
                            {
                                List<Image> ListEmoji = new List<Image>();
                                int orderCount = 0;
                                Assembly asm = Assembly.GetEntryAssembly();//获得程序集  
                                System.Resources.ResourceManager rm = new System.Resources.ResourceManager("solnotra.Properties.Emoji", asm);//获得资源文件  
                                while (strText.Contains("[Emoji"))
                                {
                                    int index1 = strText.IndexOf("[Emoji");
                                    int index2 = strText.IndexOf("]", index1);
                                    if (index2 != -1 && index2 > index1)
                                    {
                                        string sss2 = strText.Substring(index1, index2 - index1 + 1);
                                        string sss3 = sss2.Substring(7, sss2.Length - 1 - 7);//去除后缀
                                        sss3 = System.IO.Path.GetFileNameWithoutExtension(sss3);
                                        Image emojitemp = (Image)rm.GetObject(sss3);
                                        if (emojitemp == null)
                                        {
                                            emojitemp = solnotra.Properties.Emoji.bells_01_01;
                                        }
                                        ListEmoji.Add(emojitemp);
                                        strText = strText.Replace(sss2, "[表情符号" + orderCount.ToString() + "]");
                                        orderCount++;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                rm = new System.Resources.ResourceManager("solnotra.Properties.IosExpression", asm);//获得资源文件  
                                while (strText.Contains("[Expression"))
                                {
                                    int index1 = strText.IndexOf("[Expression");
                                    int index2 = strText.IndexOf("]", index1);
                                    if (index2 != -1 && index2 > index1)
                                    {
                                        string sss2 = strText.Substring(index1, index2 - index1 + 1);
                                        string sss3 = sss2.Substring(11, sss2.Length - 1 - 11);//去除后缀
                                        sss3 = System.IO.Path.GetFileNameWithoutExtension(sss3);
                                        Image emojitemp = (Image)rm.GetObject(sss3);
                                        if (emojitemp == null)
                                        {
                                            emojitemp = solnotra.Properties.Emoji.bells_01_01;
                                        }
                                        ListEmoji.Add(emojitemp);
                                        strText = strText.Replace(sss2, "[表情符号" + orderCount.ToString() + "]");
                                        orderCount++;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                Dictionary<int, int> ReleatedUrlLocationIndex = new Dictionary<int, int>();
                                List<string> delurl = new List<string>();
                                // GetUrlForFuHao fills both the position map and the URL list
                                // through its ref arguments, and the row takes them as they are.
                                GetUrlForFuHao(strText, ref ReleatedUrlLocationIndex, ref delurl);
                                // 表情
                                ChatListItem11 item = new ChatListItem11(Chatitem[i].messageType, strText, Chatitem[i].HeadImage, Chatitem[i].Memid, "", Chatitem[i].MsgID);
                                item.AtItem = Chatitem[i].AtItem;
                                item.AtMySelf = Chatitem[i].AtMySelf;
                                item.ListEmoji = ListEmoji;
                                item.ReleatedUrl = delurl;
                                item.ReleatedUrlLocationIndex = ReleatedUrlLocationIndex;
                                item11 = item;
                            }
                            else
                            {
                                // 文本
                                List<string> ReleatedUrl = new List<string>();
                                JudgeUrl(strText, ref ReleatedUrl);
                                item11 = new ChatListItem11(Chatitem[i].messageType, Chatitem[i].MessageContent, Chatitem[i].HeadImage, Chatitem[i].Memid, Chatitem[i].Nickname, Chatitem[i].MsgID, Chatitem[i].Success);
                                item11.AtItem = Chatitem[i].AtItem;
                                item11.AtMySelf = Chatitem[i].AtMySelf;
                                if (ReleatedUrl.Count > 0)
                                {
                                    // 要对ReleatedUrl排下顺序
                                    if (ReleatedUrl != null && ReleatedUrl.Count > 0)
                                    {
                                        // URLs are reordered by where they first occur. Each gets
                                        // a start and an inclusive end, end = start + length - 1,
                                        // and a second URL with the same start is dropped.
                                        // Example: in "see b.com and a.com", the list {a.com,
                                        // b.com} gives {14:18, 4:8}, sorted to {4:8, 14:18}. The
                                        // list is then rebuilt from the text as {b.com, a.com}.
                                        Dictionary<int, int> order = new Dictionary<int, int>();//开始为key 结束为value
                                        // Positions are found in the text as shown, newlines included.
                                        string str1 = strText;
                                        for (int j = 0; j < ReleatedUrl.Count; j++)
                                        {
                                            int q = str1.IndexOf(ReleatedUrl[j]);
                                            int c = ReleatedUrl[j].Length;
                                            if (!order.ContainsKey(q))
                                                order.Add(q, c + q - 1);
                                        }

                                        // The sorted pairs are copied into a new dictionary whose
                                        // keys are walked below to rebuild the list in that order.
                                        var f = order.OrderBy(o => o.Key).ToDictionary(o => o.Key, p => p.Value);
                                        item11.ReleatedUrlLocationIndex = f;

                                        ReleatedUrl.Clear();
                                        foreach (int w in f.Keys)
                                        {
                                            string block1 = str1.Substring(w, f[w] - w + 1);
                                            ReleatedUrl.Add(block1);
                                        }
                                    }

                                    item11.ReleatedUrl = ReleatedUrl;
                                }
                            }
                            // In groups, rows from other members get the record's nickname back;
                            // own rows and private chats keep what the constructor set.
                            if (IsQun && item11.Memid != Func.PersonInfo.memId)
                            {
                                item11.Nickname = Chatitem[i].Nickname;
                            }
                            item11.HeadImageProcess = Chatitem[i].HeadImageProcess;
                            _ChatPanel1.Items.Add(item11);
                        }
                    }
                    else
                    {
                        // Time rows, including -2 records, and other non-frame rows go in
                        // unchanged, with the text and head image set in the first pass.
                        _ChatPanel1.Items.Add(Chatitem[i]);
                    }
                }

                // Each member id whose head image failed gets one UpdateHeadImage request. The
                // request runs through Query.QueryResult on a delegate's BeginInvoke, with
                // CallBackUpdateHeadImage as the callback and the task as its state. The loop does
                // not wait for the requests, and ids are already unique within the batch.
                if (lackheadimage != null && lackheadimage.Count > 0)
                {
                    for (int j = 0; j < lackheadimage.Count; j++)
                    {
                        // This Task is built from a TaskType and string arguments; it is not the
                        // System.Threading.Tasks type.
                        Task task = new Task(TaskType.UpdateHeadImage, "", lackheadimage[j], "", "", "");
                        QueryHandler query = new QueryHandler(Query.QueryResult);
                        query.BeginInvoke(task, new AsyncCallback(CallBackUpdateHeadImage), task);
                    }
                }

            }
            catch(Exception ex)
            {
                // Errors are written only when Func.LogErrorWrite is set, prefixed with the time
                // of day and the method name; otherwise they are dropped silently.
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ContrustOrder:" + ex.Message);
            }
        }
    }
}
