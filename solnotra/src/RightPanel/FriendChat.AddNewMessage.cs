/*
 * Turns one chat message for this conversation into an entry in _ChatPanel1. Remote-desktop
 * control messages add no entry and instead drive the remote-desktop prompts and form.
 * AddNewMessage ignores messages whose member id differs from this control's memid, adds a time
 * separator once sixty seconds have passed since LatestRecord, then branches on NewMessageType to
 * parse the content string: a wrapped JSON file record, a comma list, a bracketed location, a
 * share link, emoji tokens or plain text with URLs. Called off the UI thread, it runs the branches
 * through Invoke; on the UI thread it runs a second inline copy of them, so a change to one copy
 * has to be made in the other too.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using ESBasic;
using System.Management;
using System.Security.Cryptography;
using DevComponents.DotNetBar;
using System.Net.Sockets;
using Aliyun;
using AForge.Video.DirectShow;
using ThoughtWorks.QRCode.Codec;
using System.Media;
using AxWMPLib;
using ChatListItem11 = _ChatPanel.Chatpanel11.ChatListItem11;
using MessageType = _ChatPanel.Chatpanel11.ChatListItem11.MessageType;

namespace solnotra.RightPanel
{
    public partial class FriendChat : UserControl
    {
        /// <summary>
        /// Parameters matter only to some message types: sendfilename is read only for images, time
        /// only for voice, success only for business cards, and the phone argument is always
        /// overwritten by the card branch before use. Contentimg is the picture shown in the
        /// bubble, datetime is the message's own timestamp, and IsMySelf decides the side, the
        /// avatar and the stored member id. Nothing is returned; the effect is the items added to
        /// _ChatPanel1 and, for remote messages, the remote-desktop UI state.
        /// </summary>
        public void AddNewMessage(string memid11, NewMessageType type, string content, string sendfilename, int time, Image Contentimg,string datetime,bool IsMySelf,string phone,int success)
        {
            // A message for another conversation is dropped before any UI work, so no separator or
            // item is added for it.
            if (this.memid != memid11)
            {
                return;
            }
            // Computed once on the calling thread before marshalling, and both code paths base the
            // separator decision on this value. For example, a LatestRecord 90 seconds ago gives
            // 90, which is at least 60, so a separator is added.
            double timeinterval = DateTime.Now.Subtract(this.LatestRecord).TotalSeconds;

            // Received messages show the friend's avatar and own messages show personimage; the
            // IsMySelf block below sets the same image again along with the side.
            Image img11 = friendimage;
            if (IsMySelf)
                img11 = personimage;
            MessageType state = MessageType.FriendSend;
            // memid1 is the member id stored on the item: the conversation's id for received
            // messages and the logged-in user's id for own ones.
            var memid1 = memid;
            //右边
            if (IsMySelf)
            {
                state = MessageType.MySend;
                img11 = personimage;
                memid1 = Func.PersonInfo.memId; ;
            }
            // Controls may only be touched on the thread that created them. Invoke runs the
            // delegate on that thread and blocks until it finishes, so the item exists when
            // AddNewMessage returns, and an exception inside the delegate comes back to the caller
            // through Invoke.
            if (this.InvokeRequired)
            {
                this.Invoke((EventHandler)(delegate
                {
                    // Set on every call before anything is added, including remote-control
                    // messages that end up adding no item.
                    _ChatPanel1.RealVScrollPos = "1";
                    // Remote-control traffic never produces a separator, so a remote message after
                    // a long pause leaves the next chat message to add one.
                    if (timeinterval >= 60 && !content.Contains("remote={"))
                    {
                        // The label uses the current local time, not the datetime argument. It is
                        // formatted with milliseconds, parsed back and reformatted without them,
                        // so the separator shows whole seconds.
                        var m = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        ChatListItem11 item;
                        item = new ChatListItem11(MessageType.LatestRecord, Convert.ToDateTime(m).ToString("yyyy-MM-dd HH:mm:ss"));
                        _ChatPanel1.Items.Add(item);
                        // LatestRecord moves only when datetime is non-empty. With an empty
                        // datetime it keeps its old value, so every later message also passes the
                        // 60-second test until a dated message arrives. A datetime that
                        // Convert.ToDateTime cannot parse throws here, after the separator has
                        // been added.
                        if (!string.IsNullOrEmpty(datetime))
                        {
                            this.LatestRecord = Convert.ToDateTime(datetime);
                        }
                    }
                    if (type==NewMessageType.AddFile)
                    {
                        // The JSON is taken from inside a wrapper by dropping the first three
                        // characters and the last one. A 50-character content yields Substring(3,
                        // 46), indices 3 to 48. Content shorter than four characters throws before
                        // anything is added.
                        _ChatPanel.ResourceTool.RecordFileInfo item = JsonConvert.DeserializeObject<_ChatPanel.ResourceTool.RecordFileInfo>(content.Substring(3, content.Length - 4));
                        // The kind defaults to Track and changes only when FileType equals the
                        // name of the wjj or pic enum member, compared as strings.
                        ChatListItem11.SendOrReceiveContentType valtype = ChatListItem11.SendOrReceiveContentType.Track;
                        //文件夹
                        if (item.FileType == _ChatPanel.ResourceTool.FileType.wjj.ToString())
                            valtype = ChatListItem11.SendOrReceiveContentType.WJJ;
                        //图片
                        else if (item.FileType == _ChatPanel.ResourceTool.FileType.pic.ToString())
                        {
                            valtype = ChatListItem11.SendOrReceiveContentType.Pic;
                        }
                        // The item carries the file name, path and size from the JSON record, with
                        // Contentimg as its picture.
                        var item1 = new ChatListItem11(state, datetime,valtype,item.FileName, "", Contentimg,item.FilePath, img11, item.FileSize, fName, "0");

                        // Only group conversations put the sender's nickname on the entry;
                        // one-to-one entries get an empty nickname. Every branch below follows the
                        // same rule.
                        if (IsQun)
                        {
                            item1.Nickname = nickname;
                        }
                        else
                        {
                            item1.Nickname = "";
                        }
                        _ChatPanel1.Items.Add(item1);
                    }
                    //视频
                    else if (type==NewMessageType.AddVideo)
                    {
                        // Same three-and-one character unwrapping as the file branch. Every video
                        // is shown as Video whatever its FileType says.
                        _ChatPanel.ResourceTool.RecordFileInfo item = JsonConvert.DeserializeObject<_ChatPanel.ResourceTool.RecordFileInfo>(content.Substring(3, content.Length - 4));
                        ChatListItem11.SendOrReceiveContentType valtype = ChatListItem11.SendOrReceiveContentType.Video;
                        var item1 = new ChatListItem11(state,datetime, valtype, item.FileName, "", Contentimg, item.FilePath, img11, item.FileSize, fName, "0");
                        if (IsQun)
                        {
                            item1.Nickname = nickname;
                        }
                        else
                        {
                            item1.Nickname = "";
                        }
                        _ChatPanel1.Items.Add(item1);
                    }
                    else if(type == NewMessageType.AddBussinessCard)
                    {
                        // Fields are comma-separated: field 1 gives the image name and must be
                        // non-empty, field 2 is passed as the next constructor argument, field 3
                        // is the phone and field 5 flags the add button. "a,b,c,d" has four
                        // fields, so imgname is "b.jpg", phone is "d" and the button stays hidden.
                        // Content with fewer than three fields adds nothing.
                        string[] s = content.Split(',');
                        if (s.Length > 2)
                        {
                            if (!string.IsNullOrEmpty(s[1]))
                            {
                                var imgname = s[1] + ".jpg";
                                // The phone argument is discarded here and replaced by field 3, or
                                // by an empty string when there is no field 3.
                                phone = "";
                                if (s.Length > 3)
                                {
                                    phone = s[3];
                                }
                                // imageList2 is emptied on every business card that passes the
                                // checks above.
                                imageList2.Images.Clear();
                                bool IsQunMaster = false;
                                bool showaddbutton = false;
                                // The button shows only when there are at least six fields and
                                // field 5 is exactly "1"; "a,b,c,d,e,1" shows it, while
                                // "a,b,c,d,e,0" and "a,b,c,d,e" do not.
                                if (s!=null && s.Length > 5)
                                {
                                    if (s[5]=="1")
                                    {
                                        showaddbutton = true;
                                    }
                                }

                                ChatListItem11 item1 = new ChatListItem11(state, img11, Contentimg, "", s[1], s[2], phone, "", imgname, ChatListItem11.SendOrReceiveContentType.BussinessCard,datetime, 1, IsQunMaster, showaddbutton);
                                // success is stored only on business-card items.
                                item1.Success = success;
                                if (IsQun)
                                {
                                    item1.Nickname = nickname;
                                }
                                else
                                {
                                    item1.Nickname = "";
                                }
                                _ChatPanel1.Items.Add(item1);
                            }
                        }
                    }
                    else if (type == NewMessageType.AddImage)
                    {
                        var valtype = ChatListItem11.SendOrReceiveContentType.Image;
                        // The image bubble uses Contentimg as its picture and keeps sendfilename
                        // alongside it.
                        var item1 = new ChatListItem11(state, img11, Contentimg, sendfilename, memid1, valtype, "", datetime, 1);
                        if (IsQun)
                        {
                            item1.Nickname = nickname;
                        }
                        else
                        {
                            item1.Nickname = "";
                        }
                        _ChatPanel1.Items.Add(item1);
                    }
                    else if (type == NewMessageType.AddLocation)
                    {
                        var valtype = ChatListItem11.SendOrReceiveContentType.Location;
                        // A location is "[地理定位image:x:y:label]", colon-separated inside the
                        // brackets. Part 1 is the first coordinate, part 2 the second and part 3
                        // the label. Fewer than four parts throws.
                        var strs = content.Substring(5, content.IndexOf("]") - 5).Split(':');
                        var point = new PointF((float)Convert.ToDouble(strs[1]), (float)Convert.ToDouble(strs[2]));
                        // Only part 3 becomes the label, so a label that itself contains a colon
                        // keeps just the text before its first colon.
                        var item1 = new ChatListItem11(state, img11, Contentimg, memid1, valtype, point, strs[3], "", datetime);
                        if (IsQun)
                        {
                            item1.Nickname = nickname;
                        }
                        else
                        {
                            item1.Nickname = "";
                        }
                        _ChatPanel1.Items.Add(item1);
                    }
                    //文本框文字
                    else if (type == NewMessageType.AddText)
                    {
                        // A share link is recognised only when both markers appear anywhere in the
                        // text; other text with "link={" falls through to the remote and
                        // plain-text checks.
                        if (content.Contains("link={") && content.Contains("title"))
                        {
                            try
                            {
                                // Substring(5) removes the leading "link=" and keeps the opening
                                // brace. This assumes the marker starts the content: "link={...}"
                                // becomes "{...}".
                                content = content.Substring(("link={").Length - 1);
                                // Escaped quotes are turned into plain quotes before
                                // deserializing, so a payload that arrives with backslash-escaped
                                // quotes still parses.
                                content = content.Replace("\\\"", "\"");
                                ConstructPara.ContentShare cs = JsonConvert.DeserializeObject<ConstructPara.ContentShare>(content);
                                string title = cs.title;
                                string description = cs.content;
                                string picurl = cs.imageUrl;
                                string url = cs.url;
                                // A link with no picture gets a built-in resource image, so the
                                // bubble always has one.
                                if (Contentimg == null)
                                {
                                    Contentimg = solnotra.Properties.Resources.fen_xiang_lian_jie_tu_pian;
                                }
                                var item = new ChatListItem11(state, img11, Contentimg, memid1, title, description, url, picurl, "",datetime);
                                if (IsQun)
                                {
                                    item.Nickname = nickname;
                                }
                                else
                                {
                                    item.Nickname = "";
                                }
                                _ChatPanel1.Items.Add(item);
                            }
                            catch
                            {
                                // A link that fails to parse is dropped without an item. A
                                // separator added above for this message stays in the panel.
                                return;
                            }
                           
                        }
                        //远程控制信息
                        else if (content.Contains("remote={"))
                        {
                            try
                            {

                                // Substring(7) removes "remote=" and the rest is parsed as a JSON
                                // object after unescaping quotes. A malformed payload throws and
                                // is swallowed by the catch below.
                                JObject jsonparser = JObject.Parse(content.Substring(("remote=").Length).Replace("\\\"", "\""));
                                // A payload without a "type" key gives a null token, so ToString
                                // throws and the catch swallows it. Values "0" to "6" are handled,
                                // and any other value does nothing.
                                string type1 = jsonparser["type"].ToString();
                                string nameee = nickname;
                                // Long nicknames are cut to ten characters plus "..."; a
                                // 12-character nickname shows its first 10 characters followed by
                                // the dots.
                                if(nickname.Length>10)
                                {
                                    nameee = nickname.Substring(0,10) + "...";
                                }
                                if (type1 == "0")
                                {
                                    // Requests 0 and 1 show the accept/reject prompt only when
                                    // Func.RemoteID already names this conversation; otherwise the
                                    // request is ignored.
                                    if (Func.RemoteID == this.memid)
                                    {
                                        UpdateRemoteDesk(nameee, "请求控制您的电脑", "请选择接受或者拒绝该请求", "接 受", "拒  绝", "", "");
                                    }
                                }
                                else if (type1 == "1")
                                {
                                    if (Func.RemoteID == memid)
                                    {
                                        UpdateRemoteDesk(nameee, "请求您远程控制他的电脑", "请选择接受或者拒绝该请求", "接 受", "拒  绝", "", "");
                                    }
                                }
                                else if (type1 == "2")
                                {
                                    // The prompt is closed before the notice is shown.
                                    // Func.Control selects which of the two cancellation texts is
                                    // shown.
                                    CloseRemoteDesk();

                                    var mes = "";
                                    if (Func.Control)
                                    {
                                        mes = "对方取消了远程协助的请求";
                                    }
                                    else
                                    {
                                        mes = "对方取消了远程控制的请求";
                                    }

                                    ShowCommonTiShi(mes);
                                }
                                else if (type1 == "3")
                                {
                                    // Type 3 marks a connection that has been set up. The label
                                    // appends a suffix to the nickname, or to its first ten
                                    // characters plus "..." when the nickname is longer.
                                    nameee = nickname+"的电脑";
                                    if (nickname.Length > 10)
                                    {
                                        nameee = nickname.Substring(0, 10) + "...的电脑";
                                    }
                                    // Only the side with Func.Control set opens a RemoteDesk form.
                                    // The form is stored in the shared Func.remoteform, replacing
                                    // any earlier reference, and clicking its button runs
                                    // EndRemoteDesk.
                                    if (Func.Control)
                                    {
                                        UpdateRemoteDesk("您正在控制", nameee, "", "", "", "断  开", "");
                                        Func.remoteform = new RemoteDesk(memid, nickname);
                                        Func.remoteform.StartPosition = FormStartPosition.CenterScreen;
                                        Func.remoteform.ClickSend += EndRemoteDesk;
                                        Func.remoteform.Show();
                                    }
                                    else
                                    {
                                        // The other side shows only a status with a disconnect
                                        // button and opens no form.
                                        nameee = nickname;
                                        if (nickname.Length > 10)
                                        {
                                            nameee = nickname.Substring(0, 10) + "...";
                                        }
                                        UpdateRemoteDesk(nameee, "正在控制您的电脑", "", "", "", "断  开", "");
                                    }
                                }
                                else if (type1 == "4")
                                {
                                    // A refusal closes the prompt and then shows a text chosen by
                                    // Func.Control, in the same order as a cancellation.
                                    CloseRemoteDesk();

                                    var mes = "";
                                    if(Func.Control)
                                    {
                                        mes = "对方拒绝了您远程控制的请求";
                                    }
                                    else
                                    {
                                        mes = "对方拒绝了您的远程协助的请求";
                                    }
                                  
                                    ShowCommonTiShi(mes);
                                }
                                    
                                else if (type1 == "5")
                                {
                                    // A disconnect closes the prompt with one fixed notice,
                                    // whatever Func.Control holds.
                                    CloseRemoteDesk();
                                    var mes = "远程桌面连接已经断开";
                                    ShowCommonTiShi(mes);
                                    
                                }
                                //对方不在线
                                else if(type1=="6")
                                {
                                    // A payload missing "memid" throws here before the notice, and
                                    // the catch swallows it, so nothing is shown.
                                    string toMemId = jsonparser["memid"].ToString();
                                    ShowCommonTiShi("暂时无法连接至对方的远程桌面");
                                    CloseRemoteDesk();
                                }
                            }
                            catch
                            {
                                return;
                            }
                        }
                        else
                        {
                            ChatListItem11 item;
                            //判断是否包含表情符号
                            if (content.Contains("[Emoji") || content.Contains("[Expression"))
                            {
                                List<Image> images = new List<Image>();
                                //用来记录点的变量
                                int j = 0;

                                // Emoji images are looked up by name in the entry assembly's Emoji
                                // resource set; the Expression set is used for the second loop
                                // below.
                                Assembly assembly = Assembly.GetEntryAssembly();
                                var rm = new ResourceManager("solnotra.Properties.Emoji", assembly);
                                //替换[Emoji前,截取[Emoji至]
                                while (content.Contains("[Emoji"))
                                {
                                    int first = content.IndexOf("[Emoji");
                                    // The search for the closing bracket starts at the token
                                    // itself, so a "]" earlier in the text is never matched.
                                    int second = content.IndexOf("]", first);
                                    if (second != -1 && second > first)
                                    {
                                        // key is the whole token including both brackets.
                                        string key = content.Substring(first, second - first + 1);
                                        // The name is taken from after the seventh character up
                                        // to, but not including, the closing bracket. A
                                        // 20-character key gives Substring(7, 12), indices 7 to
                                        // 18. Path.GetFileNameWithoutExtension then strips any
                                        // directory part and extension.
                                        string k = key.Substring(7, key.Length - 1 - 7);
                                        k = Path.GetFileNameWithoutExtension(k);
                                        Image im = (Image)rm.GetObject(k);
                                        // An unknown name falls back to a fixed resource image, so
                                        // each token still gets one picture.
                                        if (im == null)
                                        {
                                            im = solnotra.Properties.Emoji.bells_01_01;
                                        }

                                        images.Add(im);
                                        // Replace swaps every identical token at once. A repeated
                                        // emoji therefore takes one image and one placeholder
                                        // number, and the loop ends because the placeholders do
                                        // not contain "[Emoji".
                                        content = content.Replace(key, "[表情符号" + j + "]");
                                        j++;
                                    }
                                    else
                                    {
                                        // An unclosed "[Emoji" stops the loop and stays in the
                                        // text as it is.
                                        break;
                                    }
                                }

                                //替换[Expression前,截取[Expression至]
                                rm = new ResourceManager("solnotra.Properties.IosExpression", assembly);


                                // j carries on from the Emoji loop, so placeholders stay unique
                                // and in step with the images list across both token kinds.
                                while (content.Contains("[Expression"))
                                {
                                    int first = content.IndexOf("[Expression");
                                    int second = content.IndexOf("]", first);
                                    if (second != -1 && second > first)
                                    {
                                        string key = content.Substring(first, second - first + 1);
                                        // Here the name starts right after the eleven characters
                                        // of "[Expression". A 20-character key gives Substring(11,
                                        // 8), indices 11 to 18.
                                        string k = key.Substring(11, key.Length - 1 - 11);
                                        k = Path.GetFileNameWithoutExtension(k);
                                        Image im = (Image)rm.GetObject(k);
                                        if (im == null)
                                        {
                                            // Unknown Expression names also fall back to the same
                                            // image from the Emoji resources.
                                            im = solnotra.Properties.Emoji.bells_01_01;
                                        }

                                        images.Add(im);
                                        content = content.Replace(key, "[表情符号" + j + "]");
                                        j++;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                GC.Collect();

                                Dictionary<int, int> dictFuHao = new Dictionary<int, int>();
                                List<string> lsFuHao = new List<string>();
                                // GetUrlForFuHao receives the text with placeholders and fills the
                                // dictionary and list that become this item's URL spans and URL
                                // strings.
                                GetUrlForFuHao(content, ref dictFuHao, ref lsFuHao);
                                // The item shows the placeholder text; the placeholders are paired
                                // with ListEmoji by their numbers.
                                item = new ChatListItem11(state, content, img11, memid1, "",datetime);
                                item.ListEmoji = images;
                                item.ReleatedUrl = lsFuHao;
                                item.ReleatedUrlLocationIndex = dictFuHao;
                            }
                            else
                            {
                                //判断那些字符串是超链接
                                item = new ChatListItem11(state, content, img11, memid1, "",datetime, 1);
                                List<string> ls0 = new List<string>();
                                JudgeUrl(content, ref ls0);
                                //至少有一个以超联系开头	
                                if (ls0.Count > 0)
                                {
                                    if (ls0 != null && ls0.Count > 0)
                                    {
                                        Dictionary<int, int> dict = new Dictionary<int, int>();
                                        for (int i = 0; i < ls0.Count; i++)
                                        {
                                            // Each span is stored as start index to inclusive end.
                                            // A 10-character URL at index 4 gives (4, 13). A URL
                                            // found twice takes its next occurrence.
                                            int firstindex = content.IndexOf(ls0[i]);
                                            while (firstindex != -1 && dict.ContainsKey(firstindex))
                                            {
                                                firstindex = content.IndexOf(ls0[i], firstindex + 1);
                                            }
                                            int length = ls0[i].Length;
                                            dict.Add(firstindex, length + firstindex - 1);
                                        }
                                        // The spans are re-sorted by start index because
                                        // JudgeUrl's order need not follow their positions in the
                                        // text.
                                        Dictionary<int, int> dict1 = dict.OrderBy(o => o.Key).ToDictionary(o => o.Key, p => p.Value);
                                        item.ReleatedUrlLocationIndex = dict1;
                                        // ls0 is rebuilt from the text in span order, so
                                        // ReleatedUrl[i] is the text of the i-th span. For
                                        // example, URLs at 20 and 2 first give an order of 20 then
                                        // 2, and are re-read as 2 then 20.
                                        ls0.Clear();
                                        foreach (var key in dict1.Keys)
                                        {
                                            string hehe = content.Substring(key, dict1[key] - key + 1);
                                            ls0.Add(hehe);
                                        }
                                    }
                                    item.ReleatedUrl = ls0;
                                }
                            }

                            if (IsQun)
                            {
                                item.Nickname = nickname;
                            }
                            else
                            {
                                item.Nickname = "";
                            }
                            _ChatPanel1.Items.Add(item);
                        }
                    }
                        //语音
                    else if (type == NewMessageType.AddVoice)
                    {
                        // IsMySelf picks one of two resource icons for the voice bubble; time is
                        // passed as the clip length, and a second resource image and a false flag
                        // are passed for every voice item.
                        if (IsMySelf)
                        {
                            var chatlistitem1 = new ChatListItem11(state, img11,
                              Properties.Resources.wo_fang_yu_yin_3, time, Properties.Resources.wei_du_yu_yin, false, "", memid, "", datetime, 1);
                            if (IsQun)
                            {
                                chatlistitem1.Nickname = nickname;
                            }
                            else
                            {
                                chatlistitem1.Nickname = "";
                            }
                            _ChatPanel1.Items.Add(chatlistitem1);
                        }
                        else
                        {
                            var chatlistitem1 = new ChatListItem11(state, img11,
                                Properties.Resources.dui_fang_yu_yin_3, time, Properties.Resources.wei_du_yu_yin, false, "",memid,"", datetime, 1);
                            if (IsQun)
                            {
                                chatlistitem1.Nickname = nickname;
                            }
                            else
                            {
                                chatlistitem1.Nickname = "";
                            }
                            _ChatPanel1.Items.Add(chatlistitem1);
                        }
                    }
                    else if (type == NewMessageType.AddNoticeInfo)//是群的通知信息
                    {
                        // A group notice is added with the same item kind as the time separator,
                        // with content as its text and no avatar or nickname.
                        state = MessageType.LatestRecord;
                        var item = new ChatListItem11(state, content);

                        item.Nickname = "";
                        _ChatPanel1.Items.Add(item);
                    }
                }));
            }
            else
            {
                // Inline copy for calls already on the UI thread; the separator rule and the type
                // branches follow the same order as in the delegate above.
                _ChatPanel1.RealVScrollPos = "1";
                if (timeinterval >= 60 && !content.Contains("remote={"))
                {
                    var m = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                    ChatListItem11 item;
                    item = new ChatListItem11(MessageType.LatestRecord, Convert.ToDateTime(m).ToString("yyyy-MM-dd HH:mm:ss"));
                    _ChatPanel1.Items.Add(item);
                    if (!string.IsNullOrEmpty(datetime))
                    {
                        this.LatestRecord = Convert.ToDateTime(datetime);
                    }

                }
                if (type == NewMessageType.AddFile)
                {
                    // Same unwrapping as the delegate's file branch: the first three characters
                    // and the last one are dropped before deserializing, with the same Track, WJJ
                    // and Pic mapping.
                    _ChatPanel.ResourceTool.RecordFileInfo item = JsonConvert.DeserializeObject<_ChatPanel.ResourceTool.RecordFileInfo>(content.Substring(3, content.Length - 4));
                    ChatListItem11.SendOrReceiveContentType valtype = ChatListItem11.SendOrReceiveContentType.Track;
                    //文件夹
                    if (item.FileType == _ChatPanel.ResourceTool.FileType.wjj.ToString())
                        valtype = ChatListItem11.SendOrReceiveContentType.WJJ;
                    //图片
                    else if (item.FileType == _ChatPanel.ResourceTool.FileType.pic.ToString())
                    {
                        valtype = ChatListItem11.SendOrReceiveContentType.Pic;
                    }
                    var item1 = new ChatListItem11(state, datetime, valtype, item.FileName, "", Contentimg, item.FilePath, personimage, item.FileSize, fName, "0");

                    if (IsQun)
                    {
                        item1.Nickname = nickname;
                    }
                    else
                    {
                        item1.Nickname = "";
                    }
                    _ChatPanel1.Items.Add(item1);

                    
                }
                    //视频
                else if (type == NewMessageType.AddVideo)
                {
                    // The video record is unwrapped the same way, and the kind is always Video.
                    _ChatPanel.ResourceTool.RecordFileInfo item = JsonConvert.DeserializeObject<_ChatPanel.ResourceTool.RecordFileInfo>(content.Substring(3, content.Length - 4));
                    ChatListItem11.SendOrReceiveContentType valtype = ChatListItem11.SendOrReceiveContentType.Video;
                    var item1 = new ChatListItem11(state, datetime, valtype, item.FileName, "", Contentimg, item.FilePath, personimage, item.FileSize, fName, "0");
                    if (IsQun)
                    {
                        item1.Nickname = nickname;
                    }
                    else
                    {
                        item1.Nickname = "";
                    }
                    _ChatPanel1.Items.Add(item1);

                }
                //语音
                else if (type == NewMessageType.AddVoice)
                {
                    // Same icon choice as above; this copy stores memid1 on the voice item.
                    if (IsMySelf)
                    {
                        var chatlistitem1 = new ChatListItem11(state, img11,
                            Properties.Resources.wo_fang_yu_yin_3, time, Properties.Resources.wei_du_yu_yin, false, "", memid1, "", datetime, 1);
                        if (IsQun)
                        {
                            chatlistitem1.Nickname = nickname;
                        }
                        else
                        {
                            chatlistitem1.Nickname = "";
                        }
                        _ChatPanel1.Items.Add(chatlistitem1);
                    }
                    else
                    {
                        var chatlistitem1 = new ChatListItem11(state, img11,
                                Properties.Resources.dui_fang_yu_yin_3, time, Properties.Resources.wei_du_yu_yin, false, "", memid1, "", datetime, 1);
                        if (IsQun)
                        {
                            chatlistitem1.Nickname = nickname;
                        }
                        else
                        {
                            chatlistitem1.Nickname = "";
                        }
                        _ChatPanel1.Items.Add(chatlistitem1);
                    }
                }
                else if (type == NewMessageType.AddImage)
                {
                    var valtype = ChatListItem11.SendOrReceiveContentType.Image;
                    var item1 = new ChatListItem11(state, img11, Contentimg, sendfilename, memid1, valtype, "", datetime, 1);
                    if (IsQun)
                    {
                        item1.Nickname = nickname;
                    }
                    else
                    {
                        item1.Nickname = "";
                    }
                    _ChatPanel1.Items.Add(item1);
                }
                else if (type == NewMessageType.AddLocation)
                {
                    var valtype = ChatListItem11.SendOrReceiveContentType.Location;
                    // Same location format and part numbering as the delegate's location branch.
                    var strs = content.Substring(5, content.IndexOf("]") - 5).Split(':');
                    var point = new PointF((float)Convert.ToDouble(strs[1]), (float)Convert.ToDouble(strs[2]));
                    var item1 = new ChatListItem11(state, img11, Contentimg, memid1, valtype, point, strs[3], "", datetime);
                    if (IsQun)
                    {
                        item1.Nickname = nickname;
                    }
                    else
                    {
                        item1.Nickname = "";
                    }
                    _ChatPanel1.Items.Add(item1);
                }
                else if(type == NewMessageType.AddBussinessCard)
                {
                    // Same card field layout and checks as in the delegate: at least three fields,
                    // a non-empty field 1, and an optional phone and add-button flag.
                    string[] s = content.Split(',');
                    if (s.Length > 2)
                    {
                        if (!string.IsNullOrEmpty(s[1]))
                        {
                            var imgname = s[1] + ".jpg";
                            phone = "";
                            if (s.Length > 3)
                            {
                                phone = s[3];
                            }
                            imageList2.Images.Clear();
                            bool IsQunMaster = false;
                            bool showaddbutton = false;
                            if (s != null && s.Length > 5)
                            {
                                if (s[5] == "1")
                                {
                                    showaddbutton = true;
                                }
                            }

                            ChatListItem11 item1 = new ChatListItem11(state, img11, Contentimg, "", s[1], s[2], phone, "", imgname, ChatListItem11.SendOrReceiveContentType.BussinessCard, datetime, 1, IsQunMaster, showaddbutton);
                            item1.Success = success;
                            if (IsQun)
                            {
                                item1.Nickname = nickname;
                            }
                            else
                            {
                                item1.Nickname = "";
                            }
                            _ChatPanel1.Items.Add(item1);
                        }
                    }
                }
                //文本框文字
                else if (type == NewMessageType.AddText)
                {
                    if (content.Contains("link={") && content.Contains("title"))
                    {
                        try
                        {
                            // Same "link=" stripping and quote unescaping as above; any failure
                            // returns with no item added.
                            content = content.Substring(("link={").Length - 1);
                            content = content.Replace("\\\"", "\"");
                            ConstructPara.ContentShare cs = JsonConvert.DeserializeObject<ConstructPara.ContentShare>(content);
                            string title = cs.title;
                            string description = cs.content;
                            string picurl = cs.imageUrl;
                            string url = cs.url;
                            if (Contentimg == null)
                            {
                                Contentimg = solnotra.Properties.Resources.fen_xiang_lian_jie_tu_pian;
                            }
                            var item = new ChatListItem11(state, img11, Contentimg, Func.PersonInfo.memId, title, description, url, picurl, "", datetime);
                            if (IsQun)
                            {
                                item.Nickname = nickname;
                            }
                            else
                            {
                                item.Nickname = "";
                            }
                            _ChatPanel1.Items.Add(item);
                        }
                        catch
                        {
                            return;
                        }
                       
                    }
                    //远程控制信息
                    else if (content.Contains("remote={"))
                    {
                        try
                        {

                            // Same remote payload handling as in the delegate, with the same cases
                            // for type values "0" to "6".
                            JObject jsonparser = JObject.Parse(content.Substring(("remote=").Length).Replace("\\\"", "\""));
                            string type1 = jsonparser["type"].ToString();
                            string nameee = nickname;
                            if (nickname.Length > 10)
                            {
                                nameee = nickname.Substring(0, 10) + "...";
                            }
                            if (type1 == "0")
                            {
                                if (Func.RemoteID == this.memid)
                                {
                                    UpdateRemoteDesk(nameee, "请求控制您的电脑", "请选择接受或者拒绝该请求", "接 受", "拒  绝", "", "");
                                }
                            }
                            else if (type1 == "1")
                            {
                                if (Func.RemoteID == memid)
                                {
                                    UpdateRemoteDesk(nameee, "请求您远程控制他的电脑", "请选择接受或者拒绝该请求", "接 受", "拒  绝", "", "");
                                }
                            }
                            else if (type1 == "2")
                            {
                                CloseRemoteDesk();

                                var mes = "";
                                if (Func.Control)
                                {
                                    mes = "对方取消了远程协助的请求";
                                }
                                else
                                {
                                    mes = "对方取消了远程控制的请求";
                                }

                                ShowCommonTiShi(mes);
                            }
                            else if (type1 == "3")
                            {
                                nameee = nickname + "的电脑";
                                if (nickname.Length > 10)
                                {
                                    nameee = nickname.Substring(0, 10) + "...的电脑";
                                }
                                if (Func.Control)
                                {
                                    UpdateRemoteDesk("您正在控制", nameee, "", "", "", "断  开", "");
                                    Func.remoteform = new RemoteDesk(memid, nickname);
                                    Func.remoteform.StartPosition = FormStartPosition.CenterScreen;
                                    Func.remoteform.ClickSend += EndRemoteDesk;
                                    Func.remoteform.Show();
                                }
                                else
                                {
                                    nameee = nickname;
                                    if (nickname.Length > 10)
                                    {
                                        nameee = nickname.Substring(0, 10) + "...";
                                    }
                                    UpdateRemoteDesk(nameee, "正在控制您的电脑", "", "", "", "断  开", "");
                                }
                            }
                            else if (type1 == "4")
                            {
                                CloseRemoteDesk();

                                var mes = "";
                                if (Func.Control)
                                {
                                    mes = "对方拒绝了您远程控制的请求";
                                }
                                else
                                {
                                    mes = "对方拒绝了您的远程协助的请求";
                                }

                                ShowCommonTiShi(mes);
                            }

                            else if (type1 == "5")
                            {
                                CloseRemoteDesk();
                                var mes = "远程桌面连接已经断开";
                                ShowCommonTiShi(mes);

                            }
                            //对方不在线
                            else if (type1 == "6")
                            {
                                string toMemId = jsonparser["memid"].ToString();
                                // In this copy the unreachable notice is shown, and the prompt
                                // closed, only when the payload's memid equals Func.RemoteID;
                                // other values are ignored.
                                if (toMemId == Func.RemoteID)
                                {
                                    ShowCommonTiShi("暂时无法连接至对方的远程桌面");
                                    CloseRemoteDesk();
                                }
                            }
                        }
                        catch
                        {
                            return;
                        }
                    }
                    else
                    {
                        ChatListItem11 item;
                        //判断是否包含表情符号
                        if (content.Contains("[Emoji") || content.Contains("[Expression"))
                        {
                            List<Image> images = new List<Image>();
                            //用来记录点的变量
                            int j = 0;

                            Assembly assembly = Assembly.GetEntryAssembly();
                            var rm = new ResourceManager("solnotra.Properties.Emoji", assembly);
                            //替换[Emoji前,截取[Emoji至]
                            while (content.Contains("[Emoji"))
                            {
                                int first = content.IndexOf("[Emoji");
                                int second = content.IndexOf("]", first);
                                if (second != -1 && second > first)
                                {
                                    string key = content.Substring(first, second - first + 1);
                                    string k = key.Substring(7, key.Length - 1 - 7);
                                    k = Path.GetFileNameWithoutExtension(k);
                                    Image im = (Image)rm.GetObject(k);
                                    if (im == null)
                                    {
                                        im = solnotra.Properties.Emoji.bells_01_01;
                                    }

                                    images.Add(im);
                                    content = content.Replace(key, "[表情符号" + j + "]");
                                    j++;
                                }
                                else
                                {
                                    break;
                                }
                            }

                            //替换[Expression前,截取[Expression至]
                            rm = new ResourceManager("solnotra.Properties.IosExpression", assembly);


                            while (content.Contains("[Expression"))
                            {
                                int first = content.IndexOf("[Expression");
                                int second = content.IndexOf("]", first);
                                if (second != -1 && second > first)
                                {
                                    string key = content.Substring(first, second - first + 1);
                                    string k = key.Substring(11, key.Length - 1 - 11);
                                    k = Path.GetFileNameWithoutExtension(k);
                                    Image im = (Image)rm.GetObject(k);
                                    if (im == null)
                                    {
                                        im = solnotra.Properties.Emoji.bells_01_01;
                                    }

                                    images.Add(im);
                                    content = content.Replace(key, "[表情符号" + j + "]");
                                    j++;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            // Unlike the delegate's copy, this emoji path does not call
                            // GetUrlForFuHao; URL detection below runs on the placeholder text for
                            // emoji and plain messages alike.
                            GC.Collect();

                            item = new ChatListItem11(state, content, img11, memid1, "", datetime);
                            item.ListEmoji = images;
                        }
                        else
                        {
                            item = new ChatListItem11(state, content, img11, memid1, "",datetime, 1);
                        }
                        //判断那些字符串是超链接
                        List<string> ls0 = new List<string>();
                        // JudgeUrl scans content after placeholder replacement, so the stored span
                        // indices refer to the text the item displays.
                        JudgeUrl(content, ref ls0);
                        //至少有一个以超联系开头	
                        if (ls0.Count > 0)
                        {
                            if (ls0 != null && ls0.Count > 0)
                            {
                                Dictionary<int, int> dict = new Dictionary<int, int>();
                                for (int i = 0; i < ls0.Count; i++)
                                {
                                    // The span rule is the same as above: start to inclusive end,
                                    // a URL found twice taking its next occurrence.
                                    int firstindex = content.IndexOf(ls0[i]);
                                    while (firstindex != -1 && dict.ContainsKey(firstindex))
                                    {
                                        firstindex = content.IndexOf(ls0[i], firstindex + 1);
                                    }
                                    int length = ls0[i].Length;
                                    dict.Add(firstindex, length + firstindex - 1);
                                }
                                // Spans are sorted by start, and ls0 is then refilled from the
                                // text so its order matches ReleatedUrlLocationIndex.
                                Dictionary<int, int> dict1 = dict.OrderBy(o => o.Key).ToDictionary(o => o.Key, p => p.Value);
                                item.ReleatedUrlLocationIndex = dict1;
                                ls0.Clear();
                                foreach (var key in dict1.Keys)
                                {
                                    string hehe = content.Substring(key, dict1[key] - key + 1);
                                    ls0.Add(hehe);
                                }
                            }
                            item.ReleatedUrl = ls0;
                        }

                        if (IsQun)
                        {
                            item.Nickname = nickname;
                        }
                        else
                        {
                            item.Nickname = "";
                        }
                        _ChatPanel1.Items.Add(item);
                    }
                }
                else if (type == NewMessageType.AddNoticeInfo)//是群的通知信息
                {
                    // Group notices use the separator item kind here too, with no nickname.
                    state = MessageType.LatestRecord;
                    var item = new ChatListItem11(state, content);

                    item.Nickname = "";
                    _ChatPanel1.Items.Add(item);
                }
            }
        }

    }
}
