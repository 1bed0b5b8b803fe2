/*
 * Rebuilds the chat history view from one page of stored chat records. Contrust turns each record
 * into a list item, choosing sender, avatar and nickname by record type and inserting a time
 * separator when more than a minute separates two records. It puts these items ahead of the items
 * already in Chatitem and may drop the old list's leading separator. It then clears _ChatPanel1
 * and sets the scroll position and load-more indicator from the page counters CurrentShowPage,
 * maxshowpage and OnceNum. Finally it re-parses each message's tagged content (pictures, stickers,
 * approvals, voice, location, shared links, emoji and URLs) into typed items. Chatitem is shared
 * state: each call replaces it with the merged list, which the next call treats as the old items.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Newtonsoft.Json;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using DevComponents.DotNetBar.SuperGrid;
using DevComponents.DotNetBar.Rendering;
using DevComponents.DotNetBar.SuperGrid.Style;
using _CustomChatPanel;
using solnotra.Tool;

namespace solnotra.RightPanel
{
    public partial class Chat41 : UserControl
    {
        /// <summary>
        /// The page's items are placed before the items already in Chatitem, and the whole merged
        /// list is drawn again, not just the new page. A chattime string that can't be parsed
        /// throws before the panel is touched, so the view keeps its previous contents.
        /// </summary>
        private void Contrust(List<XmlHelper4.ChatRecord> ss)
        {
            _ChatPanel.Chatpanel11.ChatListItem11.MessageType temptype = _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Null;
            _ChatPanel.Chatpanel11.ChatListItem11 tempitem = new _ChatPanel.Chatpanel11.ChatListItem11(temptype, "", null, "", "", "");
            // The items built by earlier calls are saved here before Chatitem is replaced, because
            // the merge further down appends them after the new page.
            _ChatPanel.Chatpanel11.ChatListItem11[] tempchatitem = Chatitem.ToArray();
            Chatitem = new List<_ChatPanel.Chatpanel11.ChatListItem11>();
            // temp ends up holding the time of the last separator added for this page, and the
            // merge compares against it. If ss is empty it stays at the current time, so a
            // separator at the head of the old items gives a negative difference and is dropped.
            DateTime temp = DateTime.Now;
            int addcount = 0;
            // This is declared outside the loop, so a record whose RecordType1 is not 0, 1 or 2
            // keeps the nickname of the record before it.
            string tempnick = "";

            for (int i = 0; i < ss.Count; i++)
            {
                Image img = null;
                // These defaults apply to any RecordType1 other than 0, 1 or 2: the record is
                // shown as the user's own message, with the user's member id and no avatar image.
                _ChatPanel.Chatpanel11.ChatListItem11.MessageType temptype1 = _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Me;
                string tempmemid = Func.PersonInfo.memId;
                string tempurl = "";
                // Type 0 is the default robot, with its fixed name, avatar and id, plus the
                // record's answer URL.
                if (ss[i].RecordType1 == 0)
                {
                    temptype1 = _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Other;
                    img = robotimage;
                    tempnick = robotname;
                    tempurl = ss[i].Answerurl;
                    tempmemid = robotid;
                }
                else if (ss[i].RecordType1 == 1)
                {
                    temptype1 = _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Me;
                    tempmemid = Func.PersonInfo.memId;
                    img = personimage;
                    tempnick = "";
                }
                else if (ss[i].RecordType1 == 2)
                {
                    temptype1 = _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Other;
                    tempmemid = robotid;
                    tempnick = ss[i].Robotname;
                    tempurl = ss[i].Answerurl;
                    // The "预警" check runs first, so a name containing both "预警" and "告警" gets the
                    // first image.
                    if (tempnick.Contains("预警"))
                    {
                        img = solnotra.Properties.Resources.mo_kuai_ji_qi_ren_yujing;
                    }
                    else if (tempnick.Contains("告警"))
                    {
                        img = solnotra.Properties.Resources.mo_kuai_ji_qi_ren_gaojing;
                    }
                }
                string chattime = ss[i].chattime;
                // Convert.ToDateTime parses with the current culture. An unparsable string throws
                // and aborts the rebuild, while a null string becomes DateTime.MinValue.
                DateTime tempdatetime = System.Convert.ToDateTime(chattime);

                // Chatitem was emptied at the start of the method, so this branch runs for the
                // first record only and always opens the page with a separator.
                if (Chatitem.Count == 0)
                {
                    string time = chattime;
                    temptype = _ChatPanel.Chatpanel11.ChatListItem11.MessageType.DateTime;
                    tempitem = new _ChatPanel.Chatpanel11.ChatListItem11(temptype, time, null, "", "", "");
                    temp = tempdatetime;
                    Chatitem.Add(tempitem);
                    addcount++;
                }
                else
                {
                    if (i == 0)
                    {
                        string time = chattime;
                        temptype = _ChatPanel.Chatpanel11.ChatListItem11.MessageType.DateTime;
                        tempitem = new _ChatPanel.Chatpanel11.ChatListItem11(temptype, time, null, "", "", "");
                        Chatitem.Add(tempitem);
                        LastChatTime = tempdatetime;
                        temp = tempdatetime;
                        addcount++;
                    }
                    else
                    {
                        string time = chattime;
                        // A new time separator appears only when more than 60 seconds have passed
                        // since the previous record. For example, records at 10:00:00 and 10:01:30
                        // get two separators, while 10:00:00 and 10:00:45 share one. The first
                        // record takes the Chatitem.Count == 0 branch above and so never sets LastChatTime itself.
                        if ((tempdatetime.Subtract(LastChatTime).TotalSeconds > 60))
                        {
                            temptype = _ChatPanel.Chatpanel11.ChatListItem11.MessageType.DateTime;
                            tempitem = new _ChatPanel.Chatpanel11.ChatListItem11(temptype, time, null, "", "", "");
                            Chatitem.Add(tempitem);
                            // temp follows the latest separator rather than the latest record,
                            // because the merge step checks the old list's first separator against
                            // the last one shown in this page.
                            temp = tempdatetime;
                            addcount++;
                        }
                    }
                }
                // Every content item receives robotname in this constructor whatever its sender.
                // The nickname actually shown is tempnick, set on the next line.
                _ChatPanel.Chatpanel11.ChatListItem11 tempitem1 = new _ChatPanel.Chatpanel11.ChatListItem11(temptype1, ss[i].chatrecord, img, tempmemid, robotname, ss[i].MsgID);
                tempitem1.Nickname = tempnick;

                // AnswerUrl is filled only for robot records (types 0 and 2). LinkUrl comes from
                // OutUrl for every record.
                tempitem1.AnswerUrl = tempurl;
                tempitem1.LinkUrl = ss[i].OutUrl;
                Chatitem.Add(tempitem1);
                addcount++;
                // Because the gap is measured from the previous record, a steady chain such as
                // 10:00:00, 10:00:50, 10:01:40 and 10:02:30 gets a single separator, even though
                // the page spans two and a half minutes.
                LastChatTime = tempdatetime;
            }

            int chatitemindex = 0;
            // The old list normally begins with its own separator. It is left out when its time is
            // less than 60 seconds after this page's last separator. For example, a last separator
            // at 10:00:00 and an old one at 10:00:40 give 40 seconds, so only the first is shown.
            if (tempchatitem.Length > 0)
            {
                try
                {
                    // If the first old item is not a separator, its MessageContent usually fails
                    // to parse. The exception is swallowed, chatitemindex stays 0 and every old
                    // item is kept.
                    DateTime t = System.Convert.ToDateTime(tempchatitem[0].MessageContent);
                    if ((t - temp).TotalSeconds < 60)
                    {
                        chatitemindex = 1;
                    }
                }
                catch
                {

                }
            }

            // The merged Chatitem becomes the new page followed by the earlier items, minus at
            // most one duplicate separator.
            for (int i = chatitemindex; i < tempchatitem.Length; i++)
            {
                Chatitem.Add(tempchatitem[i]);
            }

            // Control members are touched only on the UI thread. When called from another thread,
            // Invoke runs the delegate there and waits for it, and the else branch holds the same
            // rebuild for calls already on the UI thread.
            if (InvokeRequired)
            {
                Invoke((EventHandler)delegate
                {
                    // Items.Clear means the panel is rebuilt from the full merged list on every
                    // call, so earlier pages are parsed and drawn again too.
                    this.panelNoMenu.Visible = false;
                    _ChatPanel1.Items.Clear();

                    // On the first page the scroll position is the literal "1". On later pages it
                    // is the MsgID of the last record in ss, or an empty string when the page came
                    // back empty.
                    if (CurrentShowPage == 1)
                    {
                        _ChatPanel1.RealVScrollPos = "1";
                    }
                    else
                    {
                        if (ss.Count > 0)
                        {
                            _ChatPanel1.RealVScrollPos = ss[ss.Count - 1].MsgID;
                        }
                        else
                        {
                            _ChatPanel1.RealVScrollPos = "";
                        }
                    }
                    // No records, or fewer than OnceNum, hide the indicator. A full page shows
                    // Loading while CurrentShowPage is below maxshowpage and More once it reaches
                    // it. For example, OnceNum 20, 20 records, page 2 and max 3 gives Loading.
                    if (ss.Count == 0)
                    {
                        _ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.None;
                    }
                    else if (ss.Count < OnceNum)
                    {
                        _ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.None;
                    }
                    else if (CurrentShowPage < maxshowpage)
                    {
                        _ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.Loading;
                    }
                    else
                    {
                        _ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.More;
                    }

                    // An empty Null item and the "查看更多消息" MoreInfo item are always the first two
                    // entries, above the history.
                    temptype = _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Null;
                    tempitem = new _ChatPanel.Chatpanel11.ChatListItem11(temptype, "", null, "", "", "");
                    _ChatPanel1.Items.Add(tempitem);

                    temptype = _ChatPanel.Chatpanel11.ChatListItem11.MessageType.MoreInfo;
                    tempitem = new _ChatPanel.Chatpanel11.ChatListItem11(temptype, "查看更多消息", Properties.Resources.cha_kan_geng_duo_xiao_xi, "", "", "");
                    _ChatPanel1.Items.Add(tempitem);

                    // Only Me and Other items are re-parsed. Each goes through the first tag
                    // branch that matches, so the order of the checks decides, for example, that
                    // text containing both "[图片" and "[语音消息" is drawn as a picture.
                    for (int i = 0; i < Chatitem.Count; i++)
                    {
                        if (Chatitem[i].messageType == _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Other || Chatitem[i].messageType == _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Me)
                        {
                            // listitem starts as the stored item. Media branches replace it with a
                            // newly built item, while the text branch edits it and adds it.
                            _ChatPanel.Chatpanel11.ChatListItem11 listitem = Chatitem[i];
                            string messageContent = Chatitem[i].MessageContent;
                            // The tag is assumed to be three characters, like "[图片", followed by a
                            // name and a "]". The Substring throws when "]" is missing or comes
                            // before index 3. This branch also handles "[表情", but not the
                            // numbered "[表情符号" emoji placeholders.
                            if (messageContent.Contains("[图片") || (messageContent.Contains("[表情") && !messageContent.Contains("[表情符号")))
                            {
                                string imagename = messageContent.Substring(3, messageContent.IndexOf("]") - 3);
                                Image sendimage = Properties.Resources.tu_pian_yi_shi_xiao;

                                // A picture is read from Func.ChatRobotImagePath. A missing file,
                                // or a null from ReadImageFile, leaves the broken-picture resource
                                // in place.
                                if (messageContent.Contains("[图片"))
                                {
                                    string imagepath = System.IO.Path.Combine(Func.ChatRobotImagePath, imagename);
                                    if (System.IO.File.Exists(imagepath))
                                    {
                                        sendimage = ReadImageFile(imagepath);
                                        if (sendimage == null)
                                        {
                                            sendimage = Properties.Resources.tu_pian_yi_shi_xiao;
                                        }
                                    }
                                }
                                else
                                {
                                    // Stickers come from the Emoji resources, keyed by the file
                                    // name without its extension. For example "[表情smile.png]"
                                    // looks up "smile", and an unknown key falls back to the
                                    // broken-picture image.
                                    string tempexpression = System.IO.Path.GetFileNameWithoutExtension(imagename);
                                    sendimage = Properties.Emoji.ResourceManager.GetObject(tempexpression) as Image;
                                    if (sendimage == null)
                                    {
                                        sendimage = Properties.Resources.tu_pian_yi_shi_xiao;
                                    }
                                }
                                _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType sendcontenttype = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.Image;
                                // The stored text item is replaced by a new Image item, which
                                // keeps imagename as its content along with the original sender,
                                // avatar, nickname and MsgID.
                                listitem = new _ChatPanel.Chatpanel11.ChatListItem11(Chatitem[i].messageType, Chatitem[i].HeadImage, sendimage, imagename, Chatitem[i].Memid, sendcontenttype, Chatitem[i].Nickname, Chatitem[i].MsgID);
                                listitem.Nickname = Chatitem[i].Nickname;
                                _ChatPanel1.Items.Add(listitem);
                            }
                            else if (messageContent.Contains("[审批"))
                            {

                                // The text after the three-character tag is split on ';' and needs
                                // at least seven fields. For example "[审批1;a;b;c;d;42;0" gives
                                // style "1", data "a;b;c;d", id "42" and status "0". With fewer
                                // fields no item is added and the message disappears from the
                                // view.
                                string[] anli = messageContent.Substring(3, messageContent.Length - 3).Split(';');
                                if (anli.Length > 6)
                                {
                                    string anlistyle = anli[0];
                                    string anlidata = anli[1] + ";" + anli[2] + ";" + anli[3] + ";" + anli[4];
                                    string anliid = anli[5];

                                    string status = anli[6];
                                    _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType type1 = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.Card;
                                    // Styles "1" and "2" both become FileCabinet and "3" becomes
                                    // News. Any other style stays a Card.
                                    if (anlistyle == "1")
                                    {
                                        type1 = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.FileCabinet;
                                    }
                                    else if (anlistyle == "2")
                                    {
                                        type1 = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.FileCabinet;
                                    }
                                    else if (anlistyle == "3")
                                    {
                                        type1 = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.News;
                                    }

                                    // The card is always built as a robot message, with robotid
                                    // and robotname, whatever side the stored item was on.
                                    tempitem = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.Other, type1, anlidata, "", Chatitem[i].HeadImage, robotid, robotname, 0, Chatitem[i].MsgID, anliid);
                                    // The detail address carries the sixth field as the id and the
                                    // seventh as the form status. OfficetTitle keeps the whole
                                    // tagged text.
                                    tempitem.CardMemid = "http://workflow.example//lg/workflow/application/approvalDetail?id=" + anliid + "&flowApplicationFormStatus=" + status;
                                    tempitem.OfficetTitle = messageContent;
                                    listitem.Nickname = Chatitem[i].Nickname;
                                    _ChatPanel1.Items.Add(tempitem);
                                }

                            }
                            //语音
                            else if (messageContent.Contains("[语音消息"))
                            {
                                // The payload between the five-character tag and "]" is
                                // file;readflag;…;length. For example "[语音消息a.amr;1;12]" gives the
                                // file a.amr under Func.VoicePath, read flag "1" and length 12. A
                                // payload without ';' makes the first Substring throw.
                                if (messageContent.Length > 5)
                                {
                                    string voice = messageContent.Substring(5, messageContent.IndexOf("]") - 5);
                                    string templisttt = voice.Substring(0, voice.IndexOf(";"));
                                    templisttt = System.IO.Path.Combine(Func.VoicePath, templisttt);
                                    int tempttttquhao = voice.IndexOf(";");
                                    int tempttttquhao2 = voice.LastIndexOf(";");
                                    // The read flag is the single character after the first ';'.
                                    // Only "0" marks the voice as unread, and any other character
                                    // counts as read.
                                    string isvoicereade = voice.Substring(tempttttquhao + 1, 1);
                                    string voicelen = voice.Substring(tempttttquhao2 + 1, voice.Length - tempttttquhao2 - 1);
                                    int voicelen1 = 0;
                                    bool isvoicedu = true;
                                    if (isvoicereade == "0")
                                    {
                                        isvoicedu = false;
                                    }
                                    try
                                    {
                                        // A length that isn't a valid integer leaves voicelen1 at
                                        // 0 rather than stopping the rebuild.
                                        voicelen1 = System.Convert.ToInt32(voicelen);
                                    }
                                    catch
                                    {

                                    }

                                    // The user's own voice messages are always passed as read,
                                    // with the user's member id. Received ones use the parsed flag
                                    // and robotid.
                                    if (Chatitem[i].messageType == _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Me)
                                    {
                                        listitem = new _ChatPanel.Chatpanel11.ChatListItem11(Chatitem[i].messageType, Chatitem[i].HeadImage, Properties.Resources.wo_fang_yu_yin_3, voicelen1, Properties.Resources.wei_du_yu_yin, true, templisttt, Func.PersonInfo.memId, Chatitem[i].Nickname, Chatitem[i].MsgID);
                                    }
                                    else
                                    {
                                        listitem = new _ChatPanel.Chatpanel11.ChatListItem11(Chatitem[i].messageType, Chatitem[i].HeadImage, Properties.Resources.dui_fang_yu_yin_3, voicelen1, Properties.Resources.wei_du_yu_yin, isvoicedu, templisttt, robotid, Chatitem[i].Nickname, Chatitem[i].MsgID);
                                    }
                                    listitem.Nickname = Chatitem[i].Nickname;
                                    _ChatPanel1.Items.Add(listitem);
                                }
                            }
                            //位置
                            else if (messageContent.Contains("[地理定位"))
                            {

                                // The payload after the five-character tag is split on ':' into
                                // image file, two coordinates and a fourth field. For example
                                // "[地理定位m.png:116.4:39.9:text]" gives m.png, point (116.4, 39.9)
                                // and "text". With fewer than four parts the indexing throws.
                                string[] position = messageContent.Substring(5, messageContent.IndexOf("]") - 5).Split(':');
                                string imagepath = System.IO.Path.Combine(Func.ChatRobotImagePath, position[0]);
                                Image sendimage = Properties.Resources.tu_pian_yi_shi_xiao;
                                Image sendimage1 = Properties.Resources.tu_pian_yi_shi_xiao;
                                _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType imagetype = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.Image;
                                // A map image on disk makes the item a MapPosition. Otherwise it
                                // falls back to a plain Image item showing the broken-picture
                                // resource.
                                if (System.IO.File.Exists(imagepath))
                                {
                                    // On this invoked path a failure inside ReadImageFile is not
                                    // caught here.
                                    sendimage1 = ReadImageFile(imagepath, sendimage);
                                    imagetype = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.MapPosition;
                                }
                                else
                                {
                                    imagetype = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.Image;
                                    sendimage1 = Properties.Resources.tu_pian_yi_shi_xiao;
                                }

                                PointF tempp = new PointF((float)System.Convert.ToDouble(position[1]), (float)System.Convert.ToDouble(position[2]));
                                _ChatPanel.Chatpanel11.ChatListItem11 listitemtemp = new _ChatPanel.Chatpanel11.ChatListItem11(Chatitem[i].messageType, Chatitem[i].HeadImage, sendimage1, Chatitem[i].Memid, imagetype, tempp, position[3], Chatitem[i].Nickname, Chatitem[i].MsgID);
                                listitem.Nickname = Chatitem[i].Nickname;
                                _ChatPanel1.Items.Add(listitemtemp);
                            }
                            //链接
                            else if (messageContent.Contains("link={") && messageContent.Contains("title"))
                            {

                                // "link={".Length - 1 is 5, so the cut keeps the text from index
                                // 5. That yields the JSON object only when the message begins with
                                // "link=". For example "link={…}" becomes "{…}".
                                messageContent = messageContent.Substring("link={".Length - 1);
                                // Escaped quotes (\") are turned back into plain quotes before
                                // parsing. Text that is still not valid JSON makes
                                // DeserializeObject throw.
                                messageContent = messageContent.Replace("\\\"", "\"");
                                ConstructPara.ContentShare contentshare = Newtonsoft.Json.JsonConvert.DeserializeObject<ConstructPara.ContentShare>(messageContent);
                                string messageContent1 = contentshare.title;
                                string messageContent2 = contentshare.content;
                                string messageContent3 = contentshare.imageUrl;
                                string messageContent4 = contentshare.url;
                                Image listitemimage = Properties.Resources.fen_xiang_lian_jie_tu_pian;
                                Image listitemimage1 = Properties.Resources.fen_xiang_lian_jie_tu_pian;

                                // imageUrl is used as a file name under Func.ChatRobotImagePath,
                                // not fetched. When it is empty or the file is absent, the default
                                // share picture is shown.
                                if (!string.IsNullOrEmpty(messageContent3))
                                {
                                    string imagepath = System.IO.Path.Combine(Func.ChatRobotImagePath, messageContent3);
                                    if (System.IO.File.Exists(imagepath))
                                    {
                                        listitemimage1 = ReadImageFile(imagepath, listitemimage);
                                    }
                                }

                                // The constructor takes title, content, url and then imageUrl,
                                // which is not the order they were read in above.
                                listitem = new _ChatPanel.Chatpanel11.ChatListItem11(Chatitem[i].messageType, Chatitem[i].HeadImage, listitemimage1, Chatitem[i].Memid, messageContent1, messageContent2, messageContent4, messageContent3, Chatitem[i].Nickname, Chatitem[i].MsgID);
                                listitem.Nickname = Chatitem[i].Nickname;
                                _ChatPanel1.Items.Add(listitem);
                            }
                            else
                            {
                                //文字和表情
                                if (messageContent.Contains("[Emoji"))
                                {
                                    List<Image> templist = new List<Image>();
                                    int tempemojisort = 0;
                                    System.Reflection.Assembly assembly = System.Reflection.Assembly.GetEntryAssembly();
                                    // The Emoji resources are looked up in the entry assembly by
                                    // their base name.
                                    System.Resources.ResourceManager resources = new System.Resources.ResourceManager("solnotra.Properties.Emoji", assembly);
                                    while (messageContent.Contains("[Emoji"))
                                    {
                                        int tempindex = messageContent.IndexOf("[Emoji");
                                        // The closing "]" is searched from the tag's own start, so
                                        // the first "]" after each "[Emoji" ends it.
                                        int tempindex1 = messageContent.IndexOf("]", tempindex);
                                        if (tempindex1 != -1 && tempindex1 > tempindex)
                                        {
                                            string tempstring = messageContent.Substring(tempindex, tempindex1 - tempindex + 1);
                                            // Seven characters are skipped, one more than
                                            // "[Emoji", and the final "]" is cut off. For example
                                            // "[Emoji_a.png]" gives "a.png", and then "a" as the
                                            // resource key. An unknown key falls back to
                                            // bells_01_01.
                                            string tempstring1 = tempstring.Substring(7, tempstring.Length - 1 - 7);
                                            tempstring1 = System.IO.Path.GetFileNameWithoutExtension(tempstring1);
                                            Image img = (Image)resources.GetObject(tempstring1);
                                            if (img == null)
                                            {
                                                img = Properties.Emoji.bells_01_01;
                                            }
                                            templist.Add(img);
                                            // Replace changes every identical tag at once, so a
                                            // repeated emoji shares one placeholder number and one
                                            // image. For example two "[Emoji_a.png]" both become
                                            // "[表情符号0]".
                                            messageContent = messageContent.Replace(tempstring, "[表情符号" + tempemojisort + "]");
                                            tempemojisort++;
                                        }
                                        else
                                        {
                                            // An "[Emoji" with no closing "]" ends the loop and
                                            // stays in the text as written.
                                            break;
                                        }
                                    }
                                    System.GC.Collect();
                                    Dictionary<int, int> dic = new Dictionary<int, int>();
                                    List<string> templist1 = new List<string>();
                                    // GetUrlForFuHao works on the placeholder text and fills the
                                    // link index map and link list. These are stored together with
                                    // the emoji list.
                                    GetUrlForFuHao(messageContent, ref dic, ref templist1);
                                    listitem.ContentType = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.Text;
                                    listitem.ListEmoji = templist;
                                    listitem.ReleatedUrl = templist1;
                                    // MessageContent now holds the placeholder text, and this is
                                    // the text the panel lays out with ListEmoji.
                                    listitem.MessageContent = messageContent;
                                    listitem.ReleatedUrlLocationIndex = dic;
                                }
                                else
                                {
                                    List<string> templist1 = new List<string>();
                                    // JudgeUrl fills templist1 with the link strings it finds in
                                    // the message.
                                    JudgeUrl(messageContent, ref templist1);

                                    // Each link is mapped from its start to its inclusive end
                                    // index, which is start + length - 1. For example, a
                                    // 10-character link at index 4 maps 4 to 13. Positions are
                                    // searched, and the link text is cut, in the text as the
                                    // panel draws it, newlines included. A link that appears twice
                                    // takes its next occurrence. A link that
                                    // isn't found gives key -1.
                                    if (templist1.Count > 0)
                                    {
                                        if (templist1 != null && templist1.Count > 0)
                                        {
                                            Dictionary<int, int> dic = new Dictionary<int, int>();
                                            string tempmessage = messageContent;
                                            for (int ii = 0; ii < templist1.Count; ii++)
                                            {
                                                int index = tempmessage.IndexOf(templist1[ii]);
                                                while (index >= 0 && dic.ContainsKey(index))
                                                {
                                                    index = tempmessage.IndexOf(templist1[ii], index + 1);
                                                }
                                                int index1 = templist1[ii].Length;
                                                dic.Add(index, index1 + index - 1);
                                            }
                                            // The map is rebuilt sorted by start index, and the
                                            // link list is then cut from the text key by key. This
                                            // keeps ReleatedUrl in the same order as the map's
                                            // keys. For example, links found at 20 and then at 5
                                            // end up listed as the one at 5, then the one at 20.
                                            Dictionary<int, int> dicsort = dic.OrderBy(o => o.Key).ToDictionary(p => p.Key, o => o.Value);
                                            listitem.ReleatedUrlLocationIndex = dicsort;
                                            templist1.Clear();
                                            foreach (int ttt in dicsort.Keys)
                                            {
                                                string tempreleatedurl = tempmessage.Substring(ttt, dicsort[ttt] - ttt + 1);
                                                templist1.Add(tempreleatedurl);
                                            }
                                        }
                                        listitem.ReleatedUrl = templist1;
                                    }

                                    // listitem is the stored item here, so these copy its own
                                    // LinkUrl and AnswerUrl values.
                                    listitem.LinkUrl = Chatitem[i].LinkUrl;
                                    listitem.AnswerUrl = Chatitem[i].AnswerUrl;
                                }
                                listitem.Nickname = Chatitem[i].Nickname;
                                _ChatPanel1.Items.Add(listitem);
                            }
                        }
                        else
                        {
                            // Separators and any other non-message entries go into the panel
                            // unchanged.
                            _ChatPanel1.Items.Add(Chatitem[i]);
                        }
                    }
                });
            }
            else
            {
                // This inline copy runs when the caller is already on the UI thread. It matches
                // the invoked path except for the image read handling and the URL pass after the
                // emoji step.
                this.panelNoMenu.Visible = false;
                _ChatPanel1.Items.Clear();

                if (CurrentShowPage == 1)
                {
                    _ChatPanel1.RealVScrollPos = "1";
                }
                else
                {
                    if (ss.Count > 0)
                    {
                        _ChatPanel1.RealVScrollPos = ss[ss.Count - 1].MsgID;
                    }
                    else
                    {
                        _ChatPanel1.RealVScrollPos = "";
                    }
                }

                if (ss.Count == 0)
                {
                    _ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.None;
                }
                else if (ss.Count < OnceNum)
                {
                    _ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.None;
                }
                else if (CurrentShowPage < maxshowpage)
                {
                    _ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.Loading;
                }
                else
                {
                    _ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.More;
                }

                temptype = _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Null;
                tempitem = new _ChatPanel.Chatpanel11.ChatListItem11(temptype, "", null, "", "", "");
                _ChatPanel1.Items.Add(tempitem);

                temptype = _ChatPanel.Chatpanel11.ChatListItem11.MessageType.MoreInfo;
                tempitem = new _ChatPanel.Chatpanel11.ChatListItem11(temptype, "查看更多消息", Properties.Resources.cha_kan_geng_duo_xiao_xi, "", "", "");
                _ChatPanel1.Items.Add(tempitem);

                for (int i = 0; i < Chatitem.Count; i++)
                {
                    if (Chatitem[i].messageType == _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Other || Chatitem[i].messageType == _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Me)
                    {
                        _ChatPanel.Chatpanel11.ChatListItem11 listitem = Chatitem[i];
                        string messageContent = Chatitem[i].MessageContent;
                        // The inline path handles "[图片" and sticker tags, as on the invoked path.
                        if (messageContent.Contains("[图片") || (messageContent.Contains("[表情") && !messageContent.Contains("[表情符号")))
                        {
                            string imagename = messageContent.Substring(3, messageContent.IndexOf("]") - 3);
                            string imagepath = System.IO.Path.Combine(Func.ChatRobotImagePath, imagename);
                            Image sendimage = Properties.Resources.tu_pian_yi_shi_xiao;
                            Image sendimage1 = Properties.Resources.tu_pian_yi_shi_xiao;
                            // Stickers are tested first here. A picture tag whose file is missing
                            // keeps the broken-picture image.
                            if (!messageContent.Contains("[图片"))
                            {
                                sendimage = Properties.Emoji.ResourceManager.GetObject(System.IO.Path.GetFileNameWithoutExtension(imagename)) as Image;
                                if (sendimage == null)
                                {
                                    sendimage = sendimage1;
                                }
                            }
                            else if (System.IO.File.Exists(imagepath))
                            {
                                // Here the fallback image goes into ReadImageFile, instead of
                                // being checked for null afterwards as on the invoked path.
                                sendimage = ReadImageFile(imagepath, sendimage1);
                            }
                            _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType sendcontenttype = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.Image;
                            listitem = new _ChatPanel.Chatpanel11.ChatListItem11(Chatitem[i].messageType, Chatitem[i].HeadImage, sendimage, imagename, Chatitem[i].Memid, sendcontenttype, Chatitem[i].Nickname, Chatitem[i].MsgID);
                            listitem.Nickname = Chatitem[i].Nickname;
                            _ChatPanel1.Items.Add(listitem);
                        }

                        else if (messageContent.Contains("[审批"))
                        {

                            // The approval text is parsed exactly as on the invoked path: at least
                            // seven ';' fields, or the message is skipped.
                            string[] anli = messageContent.Substring(3, messageContent.Length - 3).Split(';');
                            if (anli.Length > 6)
                            {
                                string anlistyle = anli[0];
                                string anlidata = anli[1] + ";" + anli[2] + ";" + anli[3] + ";" + anli[4];
                                string anliid = anli[5];

                                string status = anli[6];
                                _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType type = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.Card;
                                if (anlistyle == "1")
                                {
                                    type = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.FileCabinet;
                                }
                                else if (anlistyle == "2")
                                {
                                    type = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.FileCabinet;
                                }
                                else if (anlistyle == "3")
                                {
                                    type = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.News;
                                }

                                tempitem = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.Other, type, anlidata, "", Chatitem[i].HeadImage, robotid, robotname, 0, Chatitem[i].MsgID, anliid);
                                tempitem.CardMemid = "http://workflow.example//lg/workflow/application/approvalDetail?id=" + anliid + "&flowApplicationFormStatus=" + status;
                                tempitem.OfficetTitle = messageContent;
                                listitem.Nickname = Chatitem[i].Nickname;
                                _ChatPanel1.Items.Add(tempitem);
                            }

                        }
                        //语音
                        else if (messageContent.Contains("[语音消息"))
                        {
                            if (messageContent.Length > 5)
                            {
                                // The voice payload is file;readflag;…;length, as on the invoked
                                // path.
                                string voice = messageContent.Substring(5, messageContent.IndexOf("]") - 5);
                                string templisttt = voice.Substring(0, voice.IndexOf(";"));
                                templisttt = System.IO.Path.Combine(Func.VoicePath, templisttt);
                                int tempttttquhao = voice.IndexOf(";");
                                int tempttttquhao2 = voice.LastIndexOf(";");
                                string isvoicereade = voice.Substring(tempttttquhao + 1, 1);
                                string voicelen = voice.Substring(tempttttquhao2 + 1, voice.Length - tempttttquhao2 - 1);
                                int voicelen1 = 0;
                                bool isvoicedu = true;
                                if (isvoicereade == "0")
                                {
                                    isvoicedu = false;
                                }
                                try
                                {
                                    voicelen1 = System.Convert.ToInt32(voicelen);
                                }
                                catch
                                {

                                }

                                if (Chatitem[i].messageType == _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Me)
                                {
                                    listitem = new _ChatPanel.Chatpanel11.ChatListItem11(Chatitem[i].messageType, Chatitem[i].HeadImage, Properties.Resources.wo_fang_yu_yin_3, voicelen1, Properties.Resources.wei_du_yu_yin, true, templisttt, Func.PersonInfo.memId, Chatitem[i].Nickname, Chatitem[i].MsgID);
                                }
                                else
                                {
                                    listitem = new _ChatPanel.Chatpanel11.ChatListItem11(Chatitem[i].messageType, Chatitem[i].HeadImage, Properties.Resources.dui_fang_yu_yin_3, voicelen1, Properties.Resources.wei_du_yu_yin, isvoicedu, templisttt, robotid, Chatitem[i].Nickname, Chatitem[i].MsgID);
                                }
                                listitem.Nickname = Chatitem[i].Nickname;
                                _ChatPanel1.Items.Add(listitem);
                            }
                        }
                        //位置
                        else if (messageContent.Contains("[地理定位"))
                        {

                            // Location payloads are split on ':' into image, two coordinates and a
                            // fourth field, as on the invoked path.
                            string[] position = messageContent.Substring(5, messageContent.IndexOf("]") - 5).Split(':');
                            string imagepath = System.IO.Path.Combine(Func.ChatRobotImagePath, position[0]);
                            Image sendimage = Properties.Resources.tu_pian_yi_shi_xiao;
                            Image sendimage1 = Properties.Resources.tu_pian_yi_shi_xiao;
                            _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType imagetype = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.Image;
                            if (System.IO.File.Exists(imagepath))
                            {
                                // Here a failing read shows the jia_zai_shi_bai image as a plain
                                // Image item instead of a map.
                                try
                                {
                                    sendimage = ReadImageFile(imagepath, sendimage1);
                                    imagetype = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.MapPosition;
                                }
                                catch
                                {
                                    sendimage = Properties.Resources.jia_zai_shi_bai;
                                    imagetype = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.Image;
                                }
                            }
                            else
                            {
                                imagetype = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.Image;
                                sendimage = Properties.Resources.tu_pian_yi_shi_xiao;
                            }

                            PointF tempp = new PointF((float)System.Convert.ToDouble(position[1]), (float)System.Convert.ToDouble(position[2]));
                            _ChatPanel.Chatpanel11.ChatListItem11 listitemtemp = new _ChatPanel.Chatpanel11.ChatListItem11(Chatitem[i].messageType, Chatitem[i].HeadImage, sendimage, Chatitem[i].Memid, imagetype, tempp, position[3], Chatitem[i].Nickname, Chatitem[i].MsgID);
                            listitem.Nickname = Chatitem[i].Nickname;
                            _ChatPanel1.Items.Add(listitemtemp);
                        }
                        //链接
                        else if (messageContent.Contains("link={") && messageContent.Contains("title"))
                        {
                            // The shared-link JSON is cut from index 5 and unescaped before
                            // parsing, as on the invoked path.
                            messageContent = messageContent.Substring("link={".Length - 1);
                            messageContent = messageContent.Replace("\\\"", "\"");
                            ConstructPara.ContentShare contentshare = Newtonsoft.Json.JsonConvert.DeserializeObject<ConstructPara.ContentShare>(messageContent);
                            string messageContent1 = contentshare.title;
                            string messageContent2 = contentshare.content;
                            string messageContent3 = contentshare.imageUrl;
                            string messageContent4 = contentshare.url;
                            Image listitemimage = Properties.Resources.fen_xiang_lian_jie_tu_pian;
                            Image listitemimage1 = Properties.Resources.fen_xiang_lian_jie_tu_pian;

                            if (!string.IsNullOrEmpty(messageContent3))
                            {
                                string imagepath = System.IO.Path.Combine(Func.ChatRobotImagePath, messageContent3);
                                if (System.IO.File.Exists(imagepath))
                                {
                                    // A failing read of the share picture falls back to the
                                    // default share image instead of ending the rebuild.
                                    try
                                    {
                                        listitemimage1 = ReadImageFile(imagepath, listitemimage);
                                    }
                                    catch
                                    {
                                        listitemimage1 = Properties.Resources.fen_xiang_lian_jie_tu_pian;
                                    }
                                }
                            }

                            listitem = new _ChatPanel.Chatpanel11.ChatListItem11(Chatitem[i].messageType, Chatitem[i].HeadImage, listitemimage1, Chatitem[i].Memid, messageContent1, messageContent2, messageContent4, messageContent3, Chatitem[i].Nickname, Chatitem[i].MsgID);
                            listitem.Nickname = Chatitem[i].Nickname;
                            _ChatPanel1.Items.Add(listitem);
                        }
                        else
                        {
                            //文字和表情
                            if (messageContent.Contains("[Emoji"))
                            {
                                List<Image> templist = new List<Image>();
                                int tempemojisort = 0;
                                System.Reflection.Assembly assembly = System.Reflection.Assembly.GetEntryAssembly();
                                System.Resources.ResourceManager resources = new System.Resources.ResourceManager("solnotra.Properties.Emoji", assembly);
                                while (messageContent.Contains("[Emoji"))
                                {
                                    int tempindex = messageContent.IndexOf("[Emoji");
                                    int tempindex1 = messageContent.IndexOf("]", tempindex);
                                    if (tempindex1 != -1 && tempindex1 > tempindex)
                                    {
                                        string tempstring = messageContent.Substring(tempindex, tempindex1 - tempindex + 1);
                                        string tempstring1 = tempstring.Substring(7, tempstring.Length - 1 - 7);
                                        tempstring1 = System.IO.Path.GetFileNameWithoutExtension(tempstring1);
                                        Image img = (Image)resources.GetObject(tempstring1);
                                        if (img == null)
                                        {
                                            img = Properties.Emoji.bells_01_01;
                                        }
                                        templist.Add(img);
                                        messageContent = messageContent.Replace(tempstring, "[表情符号" + tempemojisort + "]");
                                        tempemojisort++;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                // This forces a garbage collection after each emoji message is
                                // processed.
                                System.GC.Collect();

                                Dictionary<int, int> dic = new Dictionary<int, int>();
                                List<string> emojiurls = new List<string>();
                                GetUrlForFuHao(messageContent, ref dic, ref emojiurls);
                                listitem.ContentType = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.Text;
                                listitem.ListEmoji = templist;
                                listitem.ReleatedUrl = emojiurls;
                                listitem.MessageContent = messageContent;
                                listitem.ReleatedUrlLocationIndex = dic;
                            }
                            // Unlike the invoked path, the URL scan also runs after the emoji
                            // step. When it finds any link, it replaces the index map and link
                            // list that GetUrlForFuHao set.
                            List<string> templist1 = new List<string>();
                            JudgeUrl(messageContent, ref templist1);

                            if (templist1.Count > 0)
                            {
                                if (templist1 != null && templist1.Count > 0)
                                {
                                    Dictionary<int, int> dic = new Dictionary<int, int>();
                                    string tempmessage = messageContent;
                                    for (int ii = 0; ii < templist1.Count; ii++)
                                    {
                                        int index = tempmessage.IndexOf(templist1[ii]);
                                        while (index >= 0 && dic.ContainsKey(index))
                                        {
                                            index = tempmessage.IndexOf(templist1[ii], index + 1);
                                        }
                                        int index1 = templist1[ii].Length;
                                        dic.Add(index, index1 + index - 1);
                                    }

                                    Dictionary<int, int> dicsort = dic.OrderBy(o => o.Key).ToDictionary(p => p.Key, o => o.Value);
                                    listitem.ReleatedUrlLocationIndex = dicsort;
                                    templist1.Clear();
                                    foreach (int ttt in dicsort.Keys)
                                    {
                                        string tempreleatedurl = tempmessage.Substring(ttt, dicsort[ttt] - ttt + 1);
                                        templist1.Add(tempreleatedurl);
                                    }
                                }
                                listitem.ReleatedUrl = templist1;
                            }
                            // LinkUrl and AnswerUrl are copied for every text message here, with
                            // or without emoji.
                            listitem.LinkUrl = Chatitem[i].LinkUrl;
                            listitem.AnswerUrl = Chatitem[i].AnswerUrl;
                            listitem.Nickname = Chatitem[i].Nickname;
                            _ChatPanel1.Items.Add(listitem);
                        }
                    }
                    else
                    {
                        // Non-message entries, such as time separators, are added as they are.
                        _ChatPanel1.Items.Add(Chatitem[i]);
                    }
                }
            }
        }
    }
}
