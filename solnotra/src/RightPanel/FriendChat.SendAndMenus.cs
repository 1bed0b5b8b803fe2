/*
 * Sends text, images and other items from this chat control and drives its right-click menu.
 * pictureBoxsend_MouseUp reads chatBox1. It shows the trimmed text and writes it to the local
 * record store through XmlHelper4. It then registers an ack key with Service before sending the
 * serialized SendMessagePara. After that it copies or compresses each image from the input box,
 * shows it, records it and uploads it through an asynchronous Query.QueryResult call.
 * HandelClickMore follows the same order of showing, recording, updating the list preview, raising
 * ClickSend and uploading for photos and voice clips raised by other panels, and forwards the
 * rest. The menu handlers decide everything from the bracketed tag at the start of
 * _ChatPanel1.SelectText, and all send paths share LatestRecord to space out time separators.
 */
using _ChatPanel;
using _ChatPanel.Chatpanel11;
using solnotra.CustomControl;
using solnotra.Properties;
using solnotra.Tool;
using JustLib.Controls;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace solnotra.RightPanel
{
    public partial class FriendChat : UserControl
    {
        /// <summary>
        /// Runs the whole send on mouse-up. The text part, the image part, the list preview update
        /// and the ClickSend notification run in that order, all inside one try, so an exception
        /// stops every later step.
        /// </summary>
        private void pictureBoxsend_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                pictureBoxsend.Image = Resources.fa_song_1;
                // Group is checked before temp, so a chat flagged as both is sent as "1". The same
                // value goes into SendMessagePara and into the ack key.
                string chatType = "0";
                if (IsQun)
                {
                    chatType = "1";
                }
                else if (IsTemp)
                {
                    chatType = "3";
                }
                // Millisecond precision lets this string serve as the record time and as part of
                // the ack key. Each image later gets its own fresh sendTime.
                string sendTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                // A time separator is added only when at least 60 seconds have passed since the
                // last one. For example, after 10:00:00 a send at 10:01:05 (65 s) adds one, while
                // a send at 10:00:59 does not. LatestRecord then restarts the interval.
                if (DateTime.Now.Subtract(LatestRecord).TotalSeconds >= 60.0)
                {
                    // The separator text drops the milliseconds by parsing sendTime back and
                    // reformatting it to seconds.
                    ChatListItem11 timeItem = new ChatListItem11(ChatListItem11.MessageType.Time, Convert.ToDateTime(sendTime).ToString("yyyy-MM-dd HH:mm:ss"));
                    _ChatPanel1.Items.Add(timeItem);
                    LatestRecord = DateTime.Now;
                }

                // message is what is shown and stored locally, summary becomes the list preview,
                // and sendText is what goes over the network.
                string message = chatBox1.Text.Trim();
                string summary = message;
                string sendText = message;
                _ChatPanel1.RealVScrollPos = "1";
                // Empty or whitespace-only input skips the whole text block, so a send with only
                // images goes straight to the image loop below. ListAtem is still cleared.
                if (!string.IsNullOrEmpty(message))
                {
                    Dictionary<string, string> atItems = new Dictionary<string, string>();
                    // Only the transmitted copy loses its newlines; the shown item and the local
                    // record keep them.
                    sendText = message.Replace("\n", "");
                    string atMySelf = "";
                    // Each ListAtem entry whose value appears after an "@" in the untrimmed input
                    // becomes an atItems entry keyed "@"+key with "@"+value. Entries that are not
                    // mentioned are left out.
                    if (IsQun && ListAtem != null && ListAtem.Count > 0)
                    {
                        foreach (string key in ListAtem.Keys)
                        {
                            string value = ListAtem[key];
                            if (chatBox1.Text.Contains("@" + value) && !atItems.ContainsKey("@" + key))
                            {
                                atItems.Add("@" + key, "@" + value);
                            }
                        }
                    }
                    ChatListItem11 chatItem = new ChatListItem11(ChatListItem11.MessageType.item, message, personimage, Func.PersonInfo.memId, Func.PersonInfo.name, sendTime);
                    if (Test)
                    {
                        chatItem.AtMySelf = atItems.First().Value;
                        if (!string.IsNullOrEmpty(textBox1.Text))
                        {
                            chatItem.ContentType = ChatListItem11.SendOrReceiveContentType.Warming;
                            if (textBox1.Text == "0")
                            {
                                chatItem.messageType = ChatListItem11.MessageType.JiTui;
                            }
                        }
                    }
                    chatItem.AtItem = atItems;
                    chatItem.AtMySelf = atMySelf;
                    string atNames = "";
                    string atIds = "";
                    // Builds two parallel strings, each entry prefixed with "{#". For example,
                    // entries "@1"->"@x" and "@2"->"@y" give atNames "{#@x{#@y" and atIds
                    // "{#@1{#@2". Both go into the group record.
                    foreach (string atKey in atItems.Keys)
                    {
                        atNames = atNames + "{#" + atItems[atKey];
                        atIds = atIds + "{#" + atKey;
                    }
                    List<string> urls = new List<string>();
                    // JudgeUrl fills urls with the links found in message, the text as shown.
                    JudgeUrl(message, ref urls);
                    if (urls.Count > 0)
                    {
                        if (urls != null && urls.Count > 0)
                        {
                            Dictionary<int, int> urlLocations = new Dictionary<int, int>();
                            // Each link is mapped from its start index to its inclusive end index.
                            // For example, a 10-character link at index 4 maps 4 -> 13. A link that
                            // appears again is looked up past its earlier occurrence.
                            for (int i = 0; i < urls.Count; i++)
                            {
                                // Starts from the first occurrence. The while loop moves past any
                                // start already taken, so a link that appears twice gets two
                                // separate spans.
                                int index = message.IndexOf(urls[i]);
                                while (urlLocations.ContainsKey(index))
                                {
                                    index = message.IndexOf(urls[i], index + 1);
                                }
                                int length = urls[i].Length;
                                urlLocations.Add(index, length + index - 1);
                            }

                            // Sorting by start index makes the urls list rebuilt below run left to
                            // right through the message, in the same order as
                            // ReleatedUrlLocationIndex.
                            Dictionary<int, int> releatedUrlLocationIndex = (from o in urlLocations.OrderBy(o => o.Key)
                                                                             select o).ToDictionary(p => p.Key, p => p.Value);
                            chatItem.ReleatedUrlLocationIndex = releatedUrlLocationIndex;
                            urls.Clear();
                            foreach (int startIndex in releatedUrlLocationIndex.Keys)
                            {
                                // The substrings are cut from message, where the indices were
                                // computed.
                                string url = message.Substring(startIndex, releatedUrlLocationIndex[startIndex] - startIndex + 1);
                                urls.Add(url);
                            }
                        }
                        chatItem.ReleatedUrl = urls;
                    }
                    chatItem.Nickname = "";
                    // A text with emoticon codes is shown once sent, as a received one is.
                    bool emoticons = message.Contains("[Emoji") || message.Contains("[Expression");
                    if (!emoticons)
                    {
                        // Plain text is added to the panel now. Text with emoticon codes is shown
                        // later through AddNewMessage, after the request has been issued.
                        _ChatPanel1.Items.Add(chatItem);
                    }
                    else
                    {
                        // 表情在列表中的摘要，与选中的表情作为图片发出时一样
                        summary = "[表情]";
                    }
                    // The local record is written before the network request, so it exists even if
                    // sending fails afterwards.
                    if (IsQun)
                    {
                        XmlHelper4.GroupChatRecord groupChatRecord = new XmlHelper4.GroupChatRecord(memid, Func.PersonInfo.memId, Func.PersonInfo.name, message, sendTime, "-1", atNames, atIds, atMySelf);
                        XmlHelper4.AddNewRecrdToGroup(Func.grouptabelname, Func.database, groupChatRecord);
                    }
                    else
                    {
                        XmlHelper4.PersonChatRecord personChatRecord = new XmlHelper4.PersonChatRecord(memid, message, sendTime, 1, "-1");
                        XmlHelper4.AddNewRecordToPerson(Func.persontabelname, Func.database, personChatRecord);
                    }

                    SendMessagePara sendMessagePara = new SendMessagePara(chatType, memid, sendText, Func.PersonInfo.token);
                    // standby1 carries the whole ListAtem under code 101, not just the names that
                    // were found in the text.
                    if (IsQun && ListAtem != null && ListAtem.Count > 0)
                    {
                        ConstructPara.Standby1 standby = new ConstructPara.Standby1(101, ListAtem);
                        sendMessagePara.standby1 = JsonConvert.SerializeObject(standby);
                    }

                    message = JsonConvert.SerializeObject(sendMessagePara);
                    byte[] payload = Encoding.UTF8.GetBytes(message);
                    // The ack key has the form "sendMsg;<chatType>;<memid>;<sendTime>". It is
                    // registered with its callback and added to Func.SendMessageInfo before the
                    // request, so an acknowledgement that arrives quickly can find it. The lock
                    // guards the shared list.
                    string ackKey = "sendMsg;" + chatType + ";" + memid + ";" + sendTime;
                    Service.RegisterAckCallBackFun(ackKey, Service.UpdateOnAckMessage);
                    byte[] ackData = Encoding.UTF8.GetBytes(ackKey);
                    lock (Func.Locksendinfo)
                    {
                        Func.SendMessageInfo.Add(ackKey);
                    }

                    // The ack key bytes travel with the JSON payload, which lets the reply be
                    // matched back to the registration above.
                    Service.Request(11, "MessageApp.ChatSendMsg", ackData, Func.PersonInfo.token, payload);
                    if (emoticons)
                    {
                        // Emoticon text is shown here with the newline-free sendText.
                        AddNewMessage(memid, NewMessageType.AddText, sendText, "", 0, null, sendTime, true, "", 1);
                    }
                }

                // Cleared on every send, so mentions never carry over to the next message.
                ListAtem.Clear();
                // The three dictionaries share their uint keys: the image itself, its source path,
                // and its name.
                ChatBoxContent content = chatBox1.GetContent();
                Dictionary<uint, Image> foreignImageDictionary = null;
                Dictionary<uint, string> foreignImagePathDictionary = null;
                Dictionary<uint, string> foreignImageImageNameDictionary = null;
                if (content != null)
                {
                    foreignImageDictionary = content.ForeignImageDictionary;
                    foreignImagePathDictionary = content.ForeignImagePathDictionary;
                    foreignImageImageNameDictionary = content.ForeignImageImageNameDictionary;
                }

                // All three dictionaries must exist. An image is handled only when its key is in
                // all three, and other images are skipped.
                if (foreignImageDictionary != null && foreignImagePathDictionary != null && foreignImageImageNameDictionary != null && foreignImageDictionary.Count > 0)
                {
                    // An image overrides a text preview. When several images are sent, the last
                    // expression or image decides whether the preview reads "[图片]" or "[表情]".
                    summary = "[图片]";
                    ChatListItem11.SendOrReceiveContentType state = ChatListItem11.SendOrReceiveContentType.picAndWord;
                    foreach (uint imageKey in foreignImageDictionary.Keys)
                    {
                        if (foreignImagePathDictionary.ContainsKey(imageKey) && foreignImageImageNameDictionary.ContainsKey(imageKey))
                        {
                            string imagePath = foreignImagePathDictionary[imageKey];
                            // The load-failure image is the default until one of the branches
                            // below loads the real one.
                            Image image = Resources.jia_zai_shi_bai;
                            string fileName = Func.newGUID();
                            string expressionName = fileName;
                            string savePath = "";
                            bool isExpression = false;
                            // A non-empty name with an empty path marks an expression that exists
                            // only in memory. It is saved under a new name with the extension
                            // taken from its own name, and a failed save is ignored. With a path,
                            // the file is looked up by that name under the FavoriteExpression
                            // folder next to ChatPersonImagePath.
                            if (!string.IsNullOrEmpty(foreignImageImageNameDictionary[imageKey]))
                            {
                                expressionName = foreignImageImageNameDictionary[imageKey];
                                if (string.IsNullOrEmpty(imagePath))
                                {
                                    isExpression = true;
                                    summary = "[表情]";
                                    image = foreignImageDictionary[imageKey];
                                    fileName += Path.GetExtension(expressionName);
                                    savePath = Path.Combine(Func.ChatPersonImagePath, fileName);
                                    try
                                    {
                                        foreignImageDictionary[imageKey].Save(savePath);
                                    }
                                    catch
                                    {
                                    }
                                }
                                else
                                {
                                    imagePath = Path.Combine(Path.GetDirectoryName(Func.ChatPersonImagePath), Func.FavoriteExpression, expressionName);
                                }
                            }
                            if (!isExpression)
                            {
                                // A file that no longer exists is not measured (FileInfo.Length
                                // would throw) and falls through to the failed-image branch.
                                FileInfo fileInfo = new FileInfo(imagePath);
                                // Integer division rounds the size down before comparing. For
                                // example, 1,025,000 bytes gives 1000 KB and is copied, while
                                // 1,026,048 bytes gives 1002 KB and is compressed at quality 50.
                                if (fileInfo.Exists && (double)(fileInfo.Length / 1024L) > 1000.0)
                                {
                                    string outImageFileName = "";
                                    ImageCompressTool imageCompressTool = new ImageCompressTool();
                                    savePath = Path.Combine(Func.ChatPersonImagePath, fileName);
                                    imageCompressTool.ImageCompress(imagePath, 50L, savePath, ref outImageFileName);
                                    image = Func.ReadImageFile(outImageFileName);
                                    // The compressor reports where it wrote its result, and that
                                    // output file is read back and kept as savePath.
                                    savePath = outImageFileName;
                                }
                                else if (File.Exists(imagePath))
                                {
                                    // Smaller files are copied under the new name plus their own
                                    // extension. A failed copy is ignored, and the read below then
                                    // works on whatever is at savePath.
                                    savePath = Path.Combine(Func.ChatPersonImagePath, fileName + Path.GetExtension(imagePath));
                                    try
                                    {
                                        File.Copy(imagePath, savePath);
                                    }
                                    catch
                                    {
                                    }
                                    image = Func.ReadImageFile(savePath);
                                }
                                else
                                {
                                    image = Resources.jia_zai_shi_bai;
                                }
                            }
                            // savePath is recomputed here whatever branch ran. For an in-memory
                            // expression imagePath is empty, so no extension is added and the path
                            // is the saved file. For a copied file it equals the copy target.
                            fileName += Path.GetExtension(imagePath);
                            savePath = Path.Combine(Func.ChatPersonImagePath, fileName);
                            if (!string.IsNullOrEmpty(fileName))
                            {
                                // Each image gets its own timestamp, and the last one is the time
                                // passed to the preview and to ClickSend.
                                sendTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                                ChatListItem11 imageItem = new ChatListItem11(ChatListItem11.MessageType.item, personimage, image, savePath, Func.PersonInfo.memId, state, Func.PersonInfo.name, sendTime, -1)
                                {
                                    Nickname = ""
                                };
                                _ChatPanel1.Items.Add(imageItem);
                                if (IsQun)
                                {
                                    // Images are recorded as "[图片<fileName>]" and expressions as
                                    // "[表情<expressionName>]". The expression record replaces the
                                    // first one built.
                                    XmlHelper4.GroupChatRecord imageGroupRecord = new XmlHelper4.GroupChatRecord(memid, Func.PersonInfo.memId, Func.PersonInfo.name, "[图片" + fileName + "]", sendTime, "-1", "", "", "");
                                    if (isExpression)
                                    {
                                        imageGroupRecord = new XmlHelper4.GroupChatRecord(memid, Func.PersonInfo.memId, Func.PersonInfo.name, "[表情" + expressionName + "]", sendTime, "-1", "", "", "");
                                    }

                                    XmlHelper4.AddNewRecrdToGroup(Func.grouptabelname, Func.database, imageGroupRecord);
                                }
                                else
                                {
                                    XmlHelper4.PersonChatRecord imagePersonRecord = new XmlHelper4.PersonChatRecord(memid, "[图片" + fileName + "]", sendTime, 1, "-1");
                                    if (isExpression)
                                    {
                                        imagePersonRecord = new XmlHelper4.PersonChatRecord(memid, "[表情" + expressionName + "]", sendTime, 1, "-1");
                                    }

                                    XmlHelper4.AddNewRecordToPerson(Func.persontabelname, Func.database, imagePersonRecord);
                                }

                                // The upload task takes the local file, its name, the send time,
                                // the receiver and the pixel size of the loaded image.
                                Task uploadTask = new Task(TaskType.UpLoadImage, savePath, "", fileName, sendTime, "")
                                {
                                    IsQun = IsQun,
                                    recever = memid,
                                    width = image.Width,
                                    height = image.Height
                                };
                                // BeginInvoke runs Query.QueryResult on a thread-pool thread, so
                                // the upload does not block the UI.
                                new QueryHandler(Query.QueryResult).BeginInvoke(uploadTask, null, null);
                            }
                        }
                    }
                }

                // Newlines become spaces so the preview stays on one line.
                summary = summary.Replace("\n", " ");
                if (!string.IsNullOrEmpty(summary))
                {
                    // Temp chats update their own preview table; the others update the regular
                    // friend list.
                    if (IsTemp)
                    {
                        XmlHelper4.UpdateTempCommonlyFriend(Func.GroupAndPersonInfoTabelName, Func.database, memid, summary, sendTime);
                    }
                    else
                    {
                        XmlHelper4.UpdateCommonyFriend(Func.GroupAndPersonInfoTabelName, Func.database, memid, summary, sendTime);
                    }
                }

                if (ClickSend != null)
                {
                    // Passes the preview text and the last sendTime, so the parent can refresh its
                    // conversation list.
                    About.ClickMoreItemEventArgs arg = new About.ClickMoreItemEventArgs(About.ClickMoreType.FriendChat, summary, memid, sendTime, nickname)
                    {
                        IsQun = IsQun,
                        IsTemp = IsTemp
                    };
                    ClickSend(this, arg);
                }

                // Reached only when nothing above threw. After an error the input keeps its text
                // and images.
                chatBox1.Clear();
            }
            catch (Exception ex)
            {
                // Errors are written to the log only when Func.LogErrorWrite is on, and never
                // shown to the user.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   pictureBoxguanzhu_MouseClick:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Copies the selected chat element. Each tag is followed by a path and optionally
        /// "|&lt;url&gt;". "[复制图片]", "[打开目录]" and "[打开文件]" are 6 characters long and "[复制打开图片]" is
        /// 8, which is why the Substring offsets are 6 and 8.
        /// </summary>
        private void 复制ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string selectText = _ChatPanel1.SelectText;
                string path = "";
                string notice = "";
                bool canDownload = false;
                string url = "";
                if (selectText.Contains("[复制图片]") || selectText.Contains("[复制打开图片]"))
                {
                    path = selectText.Substring(6);
                    if (selectText.Contains("[复制打开图片]"))
                    {
                        path = selectText.Substring(8);
                    }
                    // The last "|" splits off the url. For image tags, only the open-image tag
                    // keeps its url for a later download offer.
                    int separator = path.LastIndexOf("|");
                    if (separator != -1)
                    {
                        if (selectText.Contains("[复制打开图片]"))
                        {
                            url = path.Substring(separator + 1);
                        }
                        path = path.Substring(0, separator);
                    }
                    if (File.Exists(path))
                    {
                        // The image is placed on the clipboard as a CF_HTML fragment pointing at
                        // the local file, with backslashes turned into forward slashes for the
                        // file URL. The header offsets are the UTF-8 byte positions of its parts.
                        string head = "Version:0.9\r\nStartHTML:{0:D8}\r\nEndHTML:{1:D8}\r\nStartFragment:{2:D8}\r\nEndFragment:{3:D8}\r\nSourceURL:file:///C:/Develop/ADITALL/MIXER/playerAS3/bin/sharp-copy-test.html\r\n";
                        string pre = "<html>\r\n<body>\r\n<!--StartFragment-->";
                        string frag = $"<img src=\"file:///{path.Replace("\\", "/")}\" />";
                        string post = "<!--EndFragment-->\r\n</body>\r\n</html>";
                        // Every offset is formatted as 8 digits (D8), so the header has the same
                        // byte length with zeros as with the real values. That is what allows the
                        // header to be measured before the offsets are known.
                        int startHtml = Encoding.UTF8.GetByteCount(string.Format(head, 0, 0, 0, 0));
                        int startFrag = startHtml + Encoding.UTF8.GetByteCount(pre);
                        int endFrag = startFrag + Encoding.UTF8.GetByteCount(frag);
                        // EndHTML runs to the end of the closing tags, and EndFragment stops
                        // before them.
                        string html = string.Format(head, startHtml, endFrag + Encoding.UTF8.GetByteCount(post), startFrag, endFrag) + pre + frag + post;
                        Clipboard.Clear();
                        Clipboard.SetText(html, TextDataFormat.Html);
                    }
                    else if (!string.IsNullOrEmpty(url))
                    {
                        notice = "此文件不存在，已经被删除或者移动,是否需要重新下载?";
                        canDownload = true;
                    }
                    else
                    {
                        notice = "此文件不存在，已经被删除或者移动到其它位置。";
                        canDownload = false;
                    }

                }
                else if (selectText.Contains("[打开目录]"))
                {
                    path = selectText.Substring(6);
                    int separator = path.LastIndexOf("|");
                    if (separator != -1)
                    {
                        url = path.Substring(separator + 1);
                        path = path.Substring(0, separator);
                    }
                    if (Directory.Exists(path))
                    {
                        // A file drop list lets a paste in a file window receive the folder itself
                        // rather than its path as text.
                        Clipboard.SetFileDropList(new StringCollection
                        {
                            path
                        });
                    }
                    else
                    {
                        notice = "此目录不存在，已经被删除或者移动到其它位置。";
                        canDownload = false;
                    }
                }
                else if (selectText.Contains("[打开文件]"))
                {
                    path = selectText.Substring(6);
                    int separator = path.LastIndexOf("|");
                    if (separator != -1)
                    {
                        url = path.Substring(separator + 1);
                        path = path.Substring(0, separator);
                    }
                    if (File.Exists(path))
                    {
                        Clipboard.SetFileDropList(new StringCollection
                        {
                            path
                        });
                    }
                    else
                    {
                        notice = "此文件不存在，已经被删除或者移动，是否需要重新下载?";
                        canDownload = true;
                    }
                }
                else
                {
                    // Anything without a known tag is copied as plain text.
                    Clipboard.Clear();
                    Clipboard.SetDataObject(selectText);
                }
                if (!string.IsNullOrEmpty(notice))
                {
                    // Raised only when a path could not be found. The flag and url decide whether
                    // a download is offered.
                    ShowDirectoryNotExit(notice, canDownload, url);
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   FriendChatCopy:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Shows the menu items that fit the selected element. The tag checks mirror the ones in
        /// the copy handler, and the menu is enabled for drawing before any check runs.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            Selectmsgid = _ChatPanel1.SelectMsgid;
            _ChatPanel1.ShowRightMenu = RightMenuState.enable;
            string selectText = _ChatPanel1.SelectText;
            if (string.IsNullOrEmpty(_ChatPanel1.SelectMsgid))
            {
                // Delete depends on a selected message id here, but any non-empty selected text
                // makes it visible again below.
                deleteToolStripMenuItem.Visible = false;
            }
            else
            {
                deleteToolStripMenuItem.Visible = true;
            }
            // With nothing selected every item except delete is hidden and the menu state is
            // disabled. The opening itself is not cancelled.
            if (string.IsNullOrEmpty(selectText))
            {
                copyToolStripMenuItem.Visible = false;
                ToolStripMenuItemSaveImg.Visible = false;
                AddEmotionToolStripMenuItem.Visible = false;
                opendirectoryToolStripMenuItem.Visible = false;
                openToolStripMenuItem.Visible = false;
                _ChatPanel1.ShowRightMenu = RightMenuState.disable;
                return;
            }
            else
            {
                deleteToolStripMenuItem.Visible = true;
            }
            if (selectText.Contains("[复制图片]"))
            {
                // The name without its folder and extension is looked up in the Emoji resources. A
                // match means a built-in emoji, for which copy, save and add-to-favorites are
                // hidden.
                string fileName = _ChatPanel1.SelectText.Substring(6);
                int separator = fileName.LastIndexOf("|");
                if (separator != -1)
                {
                    fileName = fileName.Substring(0, separator);
                }
                fileName = Path.GetFileNameWithoutExtension(fileName);
                opendirectoryToolStripMenuItem.Visible = false;
                openToolStripMenuItem.Visible = false;
                if (solnotra.Properties.Emoji.ResourceManager.GetObject(fileName) is Image)
                {
                    copyToolStripMenuItem.Visible = false;
                    ToolStripMenuItemSaveImg.Visible = false;
                    AddEmotionToolStripMenuItem.Visible = false;
                }
                else
                {
                    copyToolStripMenuItem.Visible = true;
                    ToolStripMenuItemSaveImg.Visible = true;
                    AddEmotionToolStripMenuItem.Visible = true;
                }
            }
            else if (selectText.Contains("[复制打开图片]"))
            {
                copyToolStripMenuItem.Visible = true;
                opendirectoryToolStripMenuItem.Visible = true;
                openToolStripMenuItem.Visible = true;
                ToolStripMenuItemSaveImg.Visible = true;
                AddEmotionToolStripMenuItem.Visible = false;
            }
            else if (selectText.Contains("[打开文件]"))
            {
                copyToolStripMenuItem.Visible = true;
                opendirectoryToolStripMenuItem.Visible = true;
                openToolStripMenuItem.Visible = true;
                ToolStripMenuItemSaveImg.Visible = false;
                AddEmotionToolStripMenuItem.Visible = false;
            }
            else if (selectText.Contains("[打开目录]"))
            {
                copyToolStripMenuItem.Visible = true;
                opendirectoryToolStripMenuItem.Visible = true;
                openToolStripMenuItem.Visible = false;
                ToolStripMenuItemSaveImg.Visible = false;
                AddEmotionToolStripMenuItem.Visible = false;
            }
            else
            {
                copyToolStripMenuItem.Visible = true;
                opendirectoryToolStripMenuItem.Visible = false;
                openToolStripMenuItem.Visible = false;
                ToolStripMenuItemSaveImg.Visible = false;
                AddEmotionToolStripMenuItem.Visible = false;
            }
        }

        /// <summary>
        /// Resets the menu state and repaints the panel, so any highlight tied to the open menu is
        /// cleared.
        /// </summary>
        private void contextMenuStrip1_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            _ChatPanel1.ShowRightMenu = RightMenuState.False;
            _ChatPanel1.Refresh();
        }

        /// <summary>
        /// Clicks on this label, the chat panel, the history panel, the input panel and the control
        /// itself all raise ClickSend with a MouseClick type and no sender. The parent can react,
        /// for example, by closing open pop-ups.
        /// </summary>
        private void label1_MouseClick(object sender, MouseEventArgs e)
        {
            if (ClickSend != null)
            {
                ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.MouseClick));
            }
        }

        private void _ChatPanel1_MouseClick(object sender, MouseEventArgs e)
        {
            if (ClickSend != null)
            {
                ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.MouseClick));
            }
        }

        private void panelhistory_MouseClick(object sender, MouseEventArgs e)
        {
            if (ClickSend != null)
            {
                ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.MouseClick));
            }
        }

        private void panelinput_MouseClick(object sender, MouseEventArgs e)
        {
            if (ClickSend != null)
            {
                ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.MouseClick));
            }
        }

        private void Chat4_MouseClick(object sender, MouseEventArgs e)
        {
            if (ClickSend != null)
            {
                ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.MouseClick));
            }
        }

        private void pictureBoxshuru_MouseEnter(object sender, EventArgs e)
        {
            base.Cursor = Cursors.Hand;
            // The hover image is set only when the input view is not the selected one, so the
            // selected image set on click stays.
            if (ShowType1 != ShowType.ShowShuru)
            {
                pictureBoxshuru.Image = Resources.shu_ru_2;
            }
        }

        private void pictureBoxshuru_MouseLeave(object sender, EventArgs e)
        {
            base.Cursor = Cursors.Arrow;
            if (ShowType1 != ShowType.ShowShuru)
            {
                pictureBoxshuru.Image = Resources.shu_ru_1;
            }
        }

        /// <summary>
        /// The previous index is passed to SetLastSelected before the type changes. ShowPanel then
        /// uses the new ShowType1, and the index is read from the button's place in panelhistory.
        /// </summary>
        private void pictureBoxshuru_MouseClick(object sender, MouseEventArgs e)
        {
            SetLastSelected(SelectedIndex);
            ShowType1 = ShowType.ShowShuru;
            ShowPanel();
            pictureBoxshuru.Image = Resources.shu_ru_3;
            SelectedIndex = panelhistory.Controls.IndexOf(pictureBoxshuru);
            if (ClickSend != null)
            {
                ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.MouseClick));
            }
        }

        private void pictureBoxzhaopian_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxzhaopian.Image = Resources.zhao_pian_3;
        }

        /// <summary>
        /// Unlike the input and voice buttons, this one switches images without checking any
        /// selected state.
        /// </summary>
        private void pictureBoxpaishe_MouseEnter(object sender, EventArgs e)
        {
            base.Cursor = Cursors.Hand;
            pictureBoxpaishe.Image = Resources.pai_she_2;
        }

        private void pictureBoxpaishe_MouseLeave(object sender, EventArgs e)
        {
            base.Cursor = Cursors.Arrow;
            pictureBoxpaishe.Image = Resources.pai_she_1;
        }

        /// <summary>
        /// Dispatches on the click type. The checks are separate ifs, not else-ifs, but each tests
        /// a different type, so only the one matching block runs.
        /// </summary>
        private void HandelClickMore(object sender, About.ClickMoreItemEventArgs e)
        {
            if (e.ClickType == About.ClickMoreType.PaiSheFaSong)
            {
                try
                {
                    // The photo path follows the text path but updates the preview before writing
                    // the record. Any exception in it is swallowed without logging.
                    string sendTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                    if (DateTime.Now.Subtract(LatestRecord).TotalSeconds >= 60.0)
                    {
                        ChatListItem11 timeItem = new ChatListItem11(ChatListItem11.MessageType.Time, Convert.ToDateTime(sendTime).ToString("yyyy-MM-dd HH:mm:ss"), null, "", Func.PersonInfo.name, sendTime, 1);
                        _ChatPanel1.Items.Add(timeItem);
                        LatestRecord = DateTime.Now;
                    }
                    // The list item gets its own Bitmap copy. The upload size is read from e.img,
                    // the original.
                    Bitmap image = new Bitmap(e.img);
                    ChatListItem11.SendOrReceiveContentType state = ChatListItem11.SendOrReceiveContentType.picAndWord;
                    ChatListItem11 imageItem = new ChatListItem11(ChatListItem11.MessageType.item, personimage, image, e.Imagename, Func.PersonInfo.memId, state, Func.PersonInfo.name, sendTime, 1)
                    {
                        Nickname = ""
                    };
                    _ChatPanel1.RealVScrollPos = "1";
                    _ChatPanel1.Items.Add(imageItem);
                    if (IsTemp)
                    {
                        XmlHelper4.UpdateTempCommonlyFriend(Func.GroupAndPersonInfoTabelName, Func.database, memid, "[图片]", sendTime);
                    }
                    else
                    {
                        XmlHelper4.UpdateCommonyFriend(Func.GroupAndPersonInfoTabelName, Func.database, memid, "[图片]", sendTime);
                    }

                    if (IsQun)
                    {
                        XmlHelper4.GroupChatRecord groupChatRecord = new XmlHelper4.GroupChatRecord(memid, Func.PersonInfo.memId, Func.PersonInfo.name, "[图片" + e.Imagename + "]", sendTime, "-1", "", "", "");
                        XmlHelper4.AddNewRecrdToGroup(Func.grouptabelname, Func.database, groupChatRecord);
                    }
                    else
                    {
                        XmlHelper4.PersonChatRecord personChatRecord = new XmlHelper4.PersonChatRecord(memid, "[图片" + e.Imagename + "]", sendTime, 1, "-1");
                        XmlHelper4.AddNewRecordToPerson(Func.persontabelname, Func.database, personChatRecord);
                    }

                    // Expects the photo to already sit in ChatPersonImagePath under e.Imagename.
                    // The upload is skipped when that name is empty.
                    string imagePath = Path.Combine(Func.ChatPersonImagePath, e.Imagename);
                    if (ClickSend != null)
                    {
                        About.ClickMoreItemEventArgs arg = new About.ClickMoreItemEventArgs(About.ClickMoreType.FriendChat, "[图片]", memid, sendTime, nickname)
                        {
                            IsQun = IsQun,
                            IsTemp = IsTemp
                        };
                        ClickSend(null, arg);
                    }
                    if (!string.IsNullOrEmpty(imagePath) && !string.IsNullOrEmpty(e.Imagename))
                    {
                        Task uploadTask = new Task(TaskType.UpLoadImage, imagePath, "", e.Imagename, sendTime, "")
                        {
                            IsQun = IsQun,
                            recever = memid,
                            width = e.img.Width,
                            height = e.img.Height
                        };
                        new QueryHandler(Query.QueryResult).BeginInvoke(uploadTask, null, null);
                    }
                }
                catch
                {
                }
            }
            // The voice path is not inside a try, so an exception here reaches the caller of this
            // handler.
            if (e.ClickType == About.ClickMoreType.YuYinFaSong)
            {
                string voiceTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                if (DateTime.Now.Subtract(LatestRecord).TotalSeconds >= 60.0)
                {
                    ChatListItem11 timeItem = new ChatListItem11(ChatListItem11.MessageType.Time, Convert.ToDateTime(voiceTime).ToString("yyyy-MM-dd HH:mm:ss"));
                    _ChatPanel1.Items.Add(timeItem);
                    LatestRecord = DateTime.Now;
                }
                ChatListItem11 voiceItem = new ChatListItem11(ChatListItem11.MessageType.item, personimage, Resources.wo_fang_yu_yin_3, e.YuYinTime, Resources.wei_du_yu_yin, true, e.url, Func.PersonInfo.memId, Func.PersonInfo.name, voiceTime, -1)
                {
                    FullFilePath = e.url
                };
                _ChatPanel1.RealVScrollPos = "1";
                _ChatPanel1.Items.Add(voiceItem);
                if (IsTemp)
                {
                    XmlHelper4.UpdateTempCommonlyFriend(Func.GroupAndPersonInfoTabelName, Func.database, memid, "[语音消息]", voiceTime);
                }
                else
                {
                    XmlHelper4.UpdateCommonyFriend(Func.GroupAndPersonInfoTabelName, Func.database, memid, "[语音消息]", voiceTime);
                }
                // Voice is recorded as "[语音消息<name>;1;<seconds>]". For example, a name "v.amr"
                // with a 5-second clip gives "[语音消息v.amr;1;5]".
                string voiceRecord = "[语音消息" + e.Imagename + ";1;" + e.YuYinTime.ToString() + "]";
                if (IsQun)
                {
                    XmlHelper4.GroupChatRecord voiceGroupRecord = new XmlHelper4.GroupChatRecord(memid, Func.PersonInfo.memId, Func.PersonInfo.name, voiceRecord, voiceTime, "-1", "", "", "");
                    XmlHelper4.AddNewRecrdToGroup(Func.grouptabelname, Func.database, voiceGroupRecord);
                }
                else
                {
                    XmlHelper4.PersonChatRecord voicePersonRecord = new XmlHelper4.PersonChatRecord(memid, voiceRecord, voiceTime, 1, "-1");
                    XmlHelper4.AddNewRecordToPerson(Func.persontabelname, Func.database, voicePersonRecord);
                }
                if (ClickSend != null)
                {
                    About.ClickMoreItemEventArgs voiceArg = new About.ClickMoreItemEventArgs(About.ClickMoreType.FriendChat, "[语音消息]", memid, voiceTime, nickname)
                    {
                        IsQun = IsQun,
                        IsTemp = IsTemp
                    };
                    ClickSend(null, voiceArg);
                }
                if (!string.IsNullOrEmpty(e.url) && !string.IsNullOrEmpty(e.Imagename))
                {
                    // The voice upload takes the file at e.url, the sender and receiver ids, the
                    // duration as text, and the send time.
                    Task voiceTask = new Task(TaskType.UpLoadVoice, e.url, Func.PersonInfo.memId, e.Imagename, e.YuYinTime.ToString(), memid, voiceTime)
                    {
                        IsQun = IsQun
                    };
                    new QueryHandler(Query.QueryResult).BeginInvoke(voiceTask, null, null);
                }
            }
            // Screenshot sends are forwarded unchanged, with this control as sender.
            if (e.ClickType == About.ClickMoreType.JieTuSend && ClickSend != null)
            {
                ClickSend(this, e);
            }
            if (e.ClickType == About.ClickMoreType.AgreeAddFriend && ClickSend != null)
            {
                // Builds a new argument set carrying memid and the pending msgid for the parent to
                // accept the request.
                About.ClickMoreItemEventArgs agreeArg = new About.ClickMoreItemEventArgs(About.ClickMoreType.AgreeAddFriend, "", "", memid, "", "", "", true, false, false, msgid, "", "");
                ClickSend(this, agreeArg);
            }
            if (e.ClickType == About.ClickMoreType.IngoreAddFriend)
            {
                // The agree/ignore control is removed only in a temp chat that still contains it.
                // It is hidden as well, and the control repaints.
                if (IsTemp && Controls.Contains(ControlAgreeOrIngore))
                {
                    Controls.Remove(ControlAgreeOrIngore);
                    ControlAgreeOrIngore.Visible = false;
                    base.Refresh();
                }
                // msgid is cleared before the arguments are built, so both the message id and time
                // sent to the parent are empty strings.
                msgid = "";
                About.ClickMoreItemEventArgs ignoreArg = new About.ClickMoreItemEventArgs(About.ClickMoreType.IngoreAddFriend, memid, msgid)
                {
                    time = msgid,
                    IsTemp = IsTemp
                };
                if (ClickSend != null)
                {
                    ClickSend(this, ignoreArg);
                }
            }
        }

        private void pictureBoxyuyin_MouseEnter(object sender, EventArgs e)
        {
            base.Cursor = Cursors.Hand;
            // As with the input button, the hover image is left alone while the voice view is the
            // selected one.
            if (ShowType1 != ShowType.ShowYuYin)
            {
                pictureBoxyuyin.Image = Resources.yu_yin_2;
            }
        }

        private void pictureBoxyuyin_MouseLeave(object sender, EventArgs e)
        {
            if (ShowType1 != ShowType.ShowYuYin)
            {
                pictureBoxyuyin.Image = Resources.yu_yin_1;
            }
            base.Cursor = Cursors.Arrow;
        }
    }
}
