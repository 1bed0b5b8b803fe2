/*
 * Handles the user actions of a robot chat panel: hover and press feedback on the icon buttons,
 * sending text and pictures, and merging history records and status updates that arrive from
 * elsewhere. Every outgoing message takes the same path. A time header item is added if a minute
 * has passed since LatestRecord, then a send item goes into _ChatPanel1, the company node is
 * updated through XmlHelper4, ClickSend gets a sendchat notice, and Query.QueryResult runs
 * asynchronously with CallBackUpdateUI as the completion callback. The update methods that take
 * ids change the display only when those ids match this panel's companyid and robotid, and several
 * of them marshal to the UI thread with Invoke. History paging relies on CurrentShowMsgid, which
 * each history update sets to the oldest record it shows.
 */
using solnotra.Properties;
using solnotra.Tool;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using _ChatPanel.Chatpanel11;

namespace solnotra.RightPanel
{
    public partial class RobotChat : UserControl
    {
        /// <summary>
        /// Hover state of the history button: swaps in the second image and a hand cursor;
        /// MouseLeave restores both.
        /// </summary>
        private void pictureBoxHistorylInfor_MouseEnter(object sender, EventArgs e)
        {
            pictureBoxHistorylInfor.Image = Resources.li_shi_ji_lu_2;
            Cursor = Cursors.Hand;
        }

        private void pictureBoxHistorylInfor_MouseLeave(object sender, EventArgs e)
        {

            pictureBoxHistorylInfor.Image = Resources.li_shi_ji_lu_1;
            Cursor = Cursors.Arrow;
        }

        private void pictureBoxHistorylInfor_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxHistorylInfor.Image = Resources.li_shi_ji_lu_3;
        }

        /// <summary>
        /// On release the image returns to its normal state, and ClickSend, when subscribed, gets
        /// an OpenRightSlide request carrying this panel's company and robot ids, with a null
        /// sender.
        /// </summary>
        private void pictureBoxHistorylInfor_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBoxHistorylInfor.Image = Resources.li_shi_ji_lu_1;
            if (ClickSend != null)
            {
                About.ClickMoreItemEventArgs type = new About.ClickMoreItemEventArgs(About.ClickMoreType.OpenRightSlide, "", companyid, "", companyname, robotid, "知识机器人"); //打开历史记录面板
                ClickSend(null, type);
            }
        }

        private void pictureBoxsend_MouseEnter(object sender, EventArgs e)
        {
            Cursor = Cursors.Hand;
            pictureBoxsend.Image = Resources.fa_song_2;
        }

        private void pictureBoxsend_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Arrow;
            pictureBoxsend.Image = Resources.fa_song_1;
        }

        /// <summary>
        /// Pressed image only; the send itself happens in pictureBoxsend_MouseUp, which also
        /// restores the normal image.
        /// </summary>
        private void pictureBoxsend_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxsend.Image = Resources.fa_song_3;
        }

        /// <summary>
        /// Switches the panel to the classification view. The old selection is recorded before
        /// SelectedIndex is overwritten further down, so SetLastSelected sees the previously chosen
        /// tab.
        /// </summary>
        private void pictureBoxfenlei_MouseClick(object sender, MouseEventArgs e)
        {
            SetLastSelected(SelectedIndex);
            ShowType1 = ShowType.ShowFenlei;
            // When the first menu fetch has failed, the input area, send button, label, record
            // control and any open menu are taken off the control, and the empty-menu panel is
            // shown. A new GetMenuFirst query is then started in the background, and
            // CallBackUpdateUI receives the same Task as its state.
            if (FirstMenuStatus == MenuStatus.GetFailed)
            {
                if (this.Controls.Contains(panelinput))
                {
                    this.Controls.Remove(panelinput);
                }
                if (this.Controls.Contains(pictureBoxsend))
                {
                    this.Controls.Remove(pictureBoxsend);
                }

                if (this.Controls.Contains(labelshuoming))
                {
                    this.Controls.Remove(labelshuoming);
                }
                if (record != null && this.Controls.Contains(record))
                {
                    this.Controls.Remove(record);
                }
                if (MenuClassify1 != null && this.Controls.Contains(MenuClassify1))
                {
                    this.Controls.Remove(MenuClassify1);
                }
                panelNoMenu.Visible = true;
                ShowMenuStatus(MenuStatus.Init, MenuStatus.Init);

                Task menuTask = new Task(TaskType.GetMenuFirst, "");
                QueryHandler GetMenuFirstDelegate = Query.QueryResult;
                GetMenuFirstDelegate.BeginInvoke(menuTask, new AsyncCallback(CallBackUpdateUI), menuTask);

            }
            else
            {
                // The menu is already loaded or still loading, so the existing panel is simply
                // shown.
                ShowPanel();
            }
            pictureBoxfenlei.Image = Resources.fen_lei_3;
            // SelectedIndex is the position of this button inside panelhistory.Controls, not a
            // menu index.
            SelectedIndex = panelhistory.Controls.IndexOf(pictureBoxfenlei);
            if (ClickSend != null)
            {
                ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.MouseClick));
            }
        }

        /// <summary>
        /// Lets the user pick a picture and sends it as a chat item. Any open classification menu
        /// is closed first, and ClickSend gets a plain MouseClick notice.
        /// </summary>
        private void pictureBoxzhaopian_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBoxzhaopian.Image = Resources.zhao_pian_1;
            if (MenuClassify1 != null && this.Controls.Contains(MenuClassify1))
            {
                this.Controls.Remove(MenuClassify1);
            }
            if (ClickSend != null)
            {
                ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.MouseClick));
            }

            OpenFileDialog fileDialog = new OpenFileDialog();
            string defaultpath = System.Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            fileDialog.InitialDirectory = defaultpath;
            fileDialog.Filter = "图片文件|*.bmp;*.jpg;*.jpeg;*.gif;*.png";
            fileDialog.RestoreDirectory = true;

            fileDialog.FilterIndex = 1;

            // Everything after the dialog runs in a bare catch, so a failure while reading,
            // copying or compressing the file drops the message without any notice.
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                fName = fileDialog.FileName;
                string time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                try
                {
                    // A system item showing the time is inserted only when at least 60 seconds
                    // have passed since the last one; LatestRecord moves only when a header is
                    // added.
                    if (DateTime.Now.Subtract(LatestRecord).TotalSeconds >= 60)
                    {
                        ChatListItem11 itemtime = new ChatListItem11(ChatListItem11.MessageType.system, time);

                        _ChatPanel1.Items.Add(itemtime);
                        LatestRecord = DateTime.Now;
                    }
                    string imagename = Path.GetFileName(fName);

                    Image img = Resources.jia_zai_shi_bai;
                    FileInfo fileInfo = new FileInfo(fName);
                    // Integer division by 1024 gives whole kilobytes, truncated. For example, a
                    // 1,025,000-byte file gives 1000 and takes the copy branch, while 1,025,024
                    // bytes gives 1001 and is compressed.
                    double imagesize = fileInfo.Length / 1024;
                    Image image = Resources.jia_zai_shi_bai;

                    // The copy or compressed file is stored under ChatRobotImagePath with a fresh
                    // GUID as its name. GuidStr, with the file extension added, becomes the name
                    // sent in the upload task.
                    string GuidStr = Func.newGUID();
                    string _localTargetFileFullName = System.IO.Path.Combine(Func.ChatRobotImagePath, GuidStr);
                    // Files over 1000 kB are compressed with an argument of 50. ImageCompress
                    // returns the real output path through s, and both the shown image and the
                    // upload path come from that path.
                    if (imagesize > 1000)
                    {
                        string s = "";
                        ImageCompressTool imgcheck = new ImageCompressTool();
                        imgcheck.ImageCompress(fName, 50, _localTargetFileFullName, ref s);
                        img = ReadImageFile(s, Resources.tu_pian_yi_shi_xiao);
                        _localTargetFileFullName = s;
                        GuidStr += System.IO.Path.GetExtension(_localTargetFileFullName);

                    }
                    else
                    {
                        // Smaller files are copied next to the other robot images under the GUID
                        // name plus their own extension. If the copy throws, the original path is
                        // used in its place.
                        if (System.IO.File.Exists(fName))
                        {
                            img = ReadImageFile(fName, Resources.tu_pian_yi_shi_xiao);
                            _localTargetFileFullName += System.IO.Path.GetExtension(fName);
                            try
                            {
                                System.IO.File.Copy(fName, _localTargetFileFullName);
                            }
                            catch
                            {
                                _localTargetFileFullName = fName;
                            }

                        }
                        else
                        {
                            // With no file on disk, a placeholder image is shown, and GuidStr gets
                            // whatever extension the GUID path has.
                            img = Resources.jia_zai_shi_bai;

                        }
                        GuidStr += System.IO.Path.GetExtension(_localTargetFileFullName);
                    }

                    ChatListItem11.SendOrReceiveContentType type = ChatListItem11.SendOrReceiveContentType.picture;
                    // The item keeps the local file path, and the last argument is 1, the same
                    // value the text send passes.
                    ChatListItem11 item = new ChatListItem11(ChatListItem11.MessageType.send, personimage, img, _localTargetFileFullName, Func.PersonInfo.memId, type,
                        Func.PersonInfo.name, time, 1);
                    item.Nickname = "";
                    // RealVScrollPos is set before Items.Add, as in every send path here.
                    _ChatPanel1.RealVScrollPos = "1";
                    _ChatPanel1.Items.Add(item);
                    XmlHelper4.UpdateCommlyCompanyNode(Func.database, Func.MyConcerdCompanyTabelName, companyid, labeltitle.Text + ":[图片]", time);
                    if (ClickSend != null)
                    {
                        ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.sendchat, labeltitle.Text + ":[图片]", companyid, time, companyname, robotid, robotname));
                    }
                    if (!string.IsNullOrEmpty(GuidStr))
                    {
                        // Width and height come from the image that was shown, which is the
                        // placeholder when loading failed.
                        Task uploadTask = new Task(TaskType.UpLoadImage, _localTargetFileFullName, GuidStr, time, "");
                        uploadTask.width = img.Width;
                        uploadTask.height = img.Height;
                        QueryHandler GetGuanzhuCompanyDelegate = Query.QueryResult;

                        GetGuanzhuCompanyDelegate.BeginInvoke(uploadTask, new AsyncCallback(CallBackUpdateUI), uploadTask);

                    }
                }
                catch
                {

                }
            }


        }

        /// <summary>
        /// Sends a caller-supplied image whose file already exists at ImagePath. Unlike the picture
        /// button, it does no copy or compression. The bare file name serves as both the item's
        /// path and the upload name.
        /// </summary>
        public void JieTuSend(Image img, string ImagePath)
        {
            try
            {
                string time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                if (DateTime.Now.Subtract(LatestRecord).TotalSeconds >= 60)
                {
                    ChatListItem11 itemtime = new ChatListItem11(ChatListItem11.MessageType.system, time);

                    _ChatPanel1.Items.Add(itemtime);
                    LatestRecord = DateTime.Now;
                }
                ChatListItem11.SendOrReceiveContentType type = ChatListItem11.SendOrReceiveContentType.picture;
                string GuidStr = Path.GetFileName(ImagePath);
                ChatListItem11 item = new ChatListItem11(ChatListItem11.MessageType.send, personimage, img, GuidStr, Func.PersonInfo.memId, type,
                    Func.PersonInfo.name, time, 1);
                item.Nickname = "";
                _ChatPanel1.RealVScrollPos = "1";
                _ChatPanel1.Items.Add(item);
                XmlHelper4.UpdateCommlyCompanyNode(Func.database, Func.MyConcerdCompanyTabelName, companyid, labeltitle.Text + ":[图片]", time);
                if (ClickSend != null)
                {
                    ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.sendchat, labeltitle.Text + ":[图片]", companyid, time, companyname, robotid, robotname));
                }

                // The chat item and the notices are produced even when ImagePath is empty; only
                // the upload is skipped.
                if (!string.IsNullOrEmpty(ImagePath))
                {
                    Task uploadTask = new Task(TaskType.UpLoadImage, ImagePath, GuidStr, time, "");
                    uploadTask.width = img.Width;
                    uploadTask.height = img.Height;
                    QueryHandler GetGuanzhuCompanyDelegate = Query.QueryResult;
                    GetGuanzhuCompanyDelegate.BeginInvoke(uploadTask, new AsyncCallback(CallBackUpdateUI), uploadTask);
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends the text in richTextBox1. Empty text does nothing beyond restoring the button
        /// image. Any exception is written to the error log when Func.LogErrorWrite is set.
        /// </summary>
        private void pictureBoxsend_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                pictureBoxsend.Image = Resources.fa_song_1;
                if (!string.IsNullOrEmpty(richTextBox1.Text))
                {
                    string time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    if (DateTime.Now.Subtract(LatestRecord).TotalSeconds >= 60)
                    {
                        ChatListItem11 itemtime = new ChatListItem11(ChatListItem11.MessageType.system, time);
                        _ChatPanel1.Items.Add(itemtime);
                        LatestRecord = DateTime.Now;
                    }
                    // s keeps the text as typed. urlStr has every newline removed and is the form
                    // used for link detection, the company node, the ClickSend notice and the
                    // answer query.
                    string s = richTextBox1.Text;

                    string urlStr = s;
                    if (!string.IsNullOrEmpty(s))
                    {
                        urlStr = s.Replace("\n", "");
                    }

                    ChatListItem11 item = new ChatListItem11(ChatListItem11.MessageType.send, s, personimage, Func.PersonInfo.memId, Func.PersonInfo.name, time, 1);
                    List<string> urlList = new List<string>();
                    JudgeUrl(urlStr, ref urlList);

                    item.Nickname = "";
                    // Link detection runs on urlStr, but the item needs positions in s, where
                    // newlines still exist. tempDic stores each link's start and inclusive end in
                    // urlStr; for "a x.io", that is 2 → 5.
                    if (urlList.Count > 0)
                    {
                        if (urlList != null && urlList.Count > 0)
                        {
                            Dictionary<int, int> tempDic = new Dictionary<int, int>();
                            for (int i = 0; i < urlList.Count; i++)
                            {
                                // A link that appears more than once takes its next occurrence
                                // not already recorded.
                                int startIndex = urlStr.IndexOf(urlList[i]);
                                while (startIndex >= 0 && tempDic.ContainsKey(startIndex))
                                {
                                    startIndex = urlStr.IndexOf(urlList[i], startIndex + 1);
                                }
                                int length = urlList[i].Length;
                                tempDic.Add(startIndex, length + startIndex - 1);
                            }
                            // Entries are sorted by start, and both ends are mapped to positions
                            // in s. The result is used as ReleatedUrlLocationIndex and also drives
                            // the rebuild of urlList in text order.
                            Dictionary<int, int> sortDic = tempDic.OrderBy(o => o.Key).ToDictionary(o => MapToOriginalIndex(s, o.Key), p => MapToOriginalIndex(s, p.Value));
                            item.ReleatedUrlLocationIndex = sortDic;
                            urlList.Clear();
                            foreach (var key in sortDic.Keys)
                            {
                                // Offsets found in urlStr, which has newlines removed, were mapped
                                // back to positions in s before cutting.
                                string text = s.Substring(key, sortDic[key] - key + 1);
                                urlList.Add(text);
                            }
                        }
                        item.ReleatedUrl = urlList;

                    }
                    item.Nickname = "";
                    _ChatPanel1.RealVScrollPos = "1";
                    _ChatPanel1.Items.Add(item);
                    XmlHelper4.UpdateCommlyCompanyNode(Func.database, Func.MyConcerdCompanyTabelName, companyid, labeltitle.Text + ":" + urlStr, time);
                    // The stored record is keyed by a millisecond timestamp, unlike the
                    // seconds-only time shown in the chat. UpdateRobotHistoryRecord later matches
                    // and sorts records by this key.
                    string clientidtime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                    XmlHelper4.RobotChatRecord chatrecordmodel = new XmlHelper4.RobotChatRecord(companyid, robotid, s, clientidtime, 1, "", "");
                    XmlHelper4.AddNewRecordToRobot(Func.robottabelname, chatrecordmodel, Func.database); //将聊天信息存入聊天记录文件
                    {
                        // The server notice is sent only when companyid is set. Convert.ToInt32
                        // throws on a non-numeric id, which the outer catch logs, and in that case
                        // the answer query and the clearing of the input never run.
                        if (!string.IsNullOrEmpty(companyid))
                        {
                            // Milliseconds counted from 1970-01-01 08:00 on the local clock, so
                            // the count equals Unix milliseconds when the machine runs at UTC+8.
                            var startTime = new DateTime(1970, 1, 1, 8, 0, 0);
                            var time1 = System.Convert.ToInt64((DateTime.Now - startTime).TotalMilliseconds);

                            string RobotMessageSend = JsonConvert.SerializeObject(new RobotMessageSend(richTextBox1.Text.Replace("\n", ""), System.Convert.ToInt32(companyid), robotid, time1, 1, companyname, Func.PersonInfo.token, MooduleName));
                            byte[] data2 = Encoding.UTF8.GetBytes(RobotMessageSend);
                            byte[] method = Encoding.UTF8.GetBytes("sendRobotMsg");
                            Service.Request(11, "MessageApp.notifyComMsg", method, Func.PersonInfo.token, data2);
                        }

                        if (ClickSend != null)
                        {
                            ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.sendchat, labeltitle.Text + ":" + urlStr, companyid, time, companyname, robotid, robotname));
                        }
                        // The answer is requested with the newline-free text. The input is cleared
                        // only after everything above has succeeded, and it is cleared last.
                        Task answerTask = new Task(TaskType.GetAnswer, urlStr);
                        QueryHandler GetGuanzhuCompanyDelegate = Query.QueryResult;
                        GetGuanzhuCompanyDelegate.BeginInvoke(answerTask, new AsyncCallback(CallBackUpdateUI), answerTask);
                        richTextBox1.Text = "";
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   pictureBoxguanzhu_MouseClick:" + ex.Message);
            }
        }

        /// <summary>
        /// Maps a position in the newline-free copy back to a position in original by counting
        /// non-newline characters. For "ab\ncd", index 2 ('c') gives 3. An index past the last
        /// counted character returns original.Length.
        /// </summary>
        private static int MapToOriginalIndex(string original, int strippedIndex)
        {
            int count = -1;
            for (int j = 0; j < original.Length; j++)
            {
                if (original[j] != '\n')
                {
                    count++;
                    if (count == strippedIndex)
                    {
                        return j;
                    }
                }
            }
            return original.Length;
        }

        /// <summary>
        /// Clicking the input gives it focus and sends ClickSend a plain MouseClick notice.
        /// </summary>
        private void richTextBox1_MouseClick(object sender, MouseEventArgs e)
        {
            richTextBox1.Focus();
            if (ClickSend != null)
            {
                ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.MouseClick));
            }
        }
        /// <summary>
        /// Write-only; the value goes straight to _ChatPanel1.EnterFocus.
        /// </summary>
        public bool FocusEnabled
        {
            set
            {
                _ChatPanel1.EnterFocus = value;
            }
        }
        /// <summary>
        /// Calls for another company or robot are ignored, so one shared notice can reach every
        /// open panel.
        /// </summary>
        public void SetQueryFinish(string companyid1, string robotid1, bool QueryFinish1)
        {
            if (companyid1 == companyid && robotid1 == robotid)
            {
                QueryFinish = QueryFinish1;
            }
        }
        /// <summary>
        /// Merges server history for one page with local records and renders the result. Calls for
        /// another chat return at once. Otherwise timer2 is stopped and QueryDateTime is reset
        /// before any work begins.
        /// </summary>
        public void UpdateRobotHistoryRecord(string companyid1, string robotid1, List<XmlHelper4.ChatRecord> listrobotrecord)
        {
            try
            {
                if (companyid != companyid1 || robotid != robotid1)
                {
                    return;
                }
                timer2.Stop();
                QueryDateTime = DateTime.Now;
                List<XmlHelper4.ChatRecord> listhistory = new List<XmlHelper4.ChatRecord>();
                // Local records are loaded up to CurrentShowMsgid, using OnceNum as a count. When
                // nothing is shown yet, a bound one minute ahead of now is used so the newest
                // records are included. Only the branch with server records also treats "0" as
                // unset.
                if (listrobotrecord.Count > 0)
                {
                    string timenow = CurrentShowMsgid;
                    if (string.IsNullOrEmpty(CurrentShowMsgid) || CurrentShowMsgid == "0")
                    {
                        timenow = DateTime.Now.AddMinutes(1).ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    listhistory = XmlHelper4.GetRobotRecord(Func.robottabelname, companyid, robotid, Func.database, timenow, OnceNum, true);
                }
                else
                {
                    string timenow = CurrentShowMsgid;
                    if (string.IsNullOrEmpty(timenow))
                    {
                        timenow = DateTime.Now.AddMinutes(1).ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    listhistory = XmlHelper4.GetRobotRecord(Func.robottabelname, companyid, robotid, Func.database, timenow, OnceNum, true);
                }
                // A local record whose NewMsgId equals a server MsgID overwrites that server
                // entry's success, text and answer url. Otherwise the local record is added only
                // if no server record lies within one second on either side. For example, local
                // 10:00:00.200 against server 10:00:00.900 differ by 700 ms, so the local one is
                // dropped. A MsgID that is not a date makes Convert.ToDateTime throw, and the
                // whole update is logged and abandoned.
                for (int i = 0; i < listhistory.Count; i++) //按时间以前合并消息
                {
                    var cr = listrobotrecord.Where(item11 => item11.MsgID == listhistory[i].NewMsgId).FirstOrDefault();
                    if (cr != null)
                    {
                        int index = listrobotrecord.IndexOf(cr);
                        listrobotrecord[index].success = listhistory[i].success;
                        listrobotrecord[index].chatrecord = listhistory[i].chatrecord;
                        listrobotrecord[index].Answerurl = listhistory[i].Answerurl;
                    }
                    else if (listrobotrecord.Where(item13 => Convert.ToDateTime(item13.MsgID).Subtract(Convert.ToDateTime(listhistory[i].NewMsgId)).TotalMilliseconds < 1000 && Convert.ToDateTime(item13.MsgID).Subtract(Convert.ToDateTime(listhistory[i].NewMsgId)).TotalMilliseconds > 0).FirstOrDefault() == null && listrobotrecord.Where(item13 => Convert.ToDateTime(item13.MsgID).Subtract(Convert.ToDateTime(listhistory[i].NewMsgId)).TotalMilliseconds > -1000 && Convert.ToDateTime(item13.MsgID).Subtract(Convert.ToDateTime(listhistory[i].NewMsgId)).TotalMilliseconds < 0).FirstOrDefault() == null) //已回复的信息时间相同，取一个
                    {
                        listrobotrecord.Add(listhistory[i]);
                    }
                }

                // MsgID strings in a fixed year-first format sort in time order.
                listrobotrecord = listrobotrecord.OrderBy(item => item.MsgID).ToList(); //按时间排序
                // Records at or before deleteRecordTime, compared as strings, are removed. The
                // index steps back after each removal so the next record is not skipped.
                for (int i = 0; i < listrobotrecord.Count; i++)
                {
                    bool issciptt = true;
                    if (!string.IsNullOrEmpty(deleteRecordTime))
                    {
                        if (deleteRecordTime.CompareTo(listrobotrecord[i].MsgID) >= 0)
                        {
                            issciptt = false;
                        }
                    }
                    if (!issciptt)
                    {
                        listrobotrecord.RemoveAt(i);
                        i--;
                    }
                }

                // The oldest remaining record becomes the bound for the next page. CurrentShowPage
                // advances even when nothing is left to show.
                if (listrobotrecord.Count > 0)
                {
                    CurrentShowMsgid = listrobotrecord[0].MsgID;
                }
                CurrentShowPage++;
                Contrust(listrobotrecord);
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateRobotHistoryRecord:" + ex.Message);
            }

        }

        /// <summary>
        /// Runs the read-status change on the UI thread through Invoke, and only for this chat. Any
        /// exception, including one from Invoke, is swallowed.
        /// </summary>
        public void UpdateOfficeHaveRead(string companyid1, string robotid1, string msgid1)
        {
            try
            {
                if (companyid == companyid1 && robotid == robotid1)
                {
                    Invoke((EventHandler)(delegate
                    {
                        _ChatPanel1.UpdateOfficeHaveRead(msgid1);
                    }));
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Unlike the methods around it, this one calls into _ChatPanel1 on the caller's thread.
        /// </summary>
        public void UpdateContentShareImage(string ppid1, string robotid1, Image img, string msgid)
        {
            if (companyid == ppid1 && robotid == robotid1)
            {
                _ChatPanel1.UpdateContentShareImage(img, msgid);
            }
        }

        /// <summary>
        /// Clears the items and input and renders an empty record list. Because listrecord starts
        /// empty, LatestRecord is always set to one day back, so the next message gets a time
        /// header.
        /// </summary>
        public void DeleteRecord()
        {
            try
            {
                Chatitem.Clear();
                List<XmlHelper4.ChatRecord> listrecord = new List<XmlHelper4.ChatRecord>();
                if (listrecord.Count > 0)
                {
                    LatestRecord = Convert.ToDateTime(listrecord[listrecord.Count - 1].chattime);
                }
                else
                {
                    LatestRecord = DateTime.Now.AddDays(-1);
                }
                // The same clearing steps run directly or through Invoke, depending on the calling
                // thread.
                if (this.InvokeRequired)
                {
                    this.Invoke((EventHandler)(delegate
                    {
                        _ChatPanel1.Items.Clear();
                        richTextBox1.Text = "";
                        Contrust(listrecord);
                        _ChatPanel1.Refresh();
                    }));
                }
                else
                {
                    _ChatPanel1.Items.Clear();
                    richTextBox1.Text = "";
                    Contrust(listrecord);
                    _ChatPanel1.Refresh();
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite) Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   Chat4DeleteRecord:" + ex.Message);
            }
        }

        /// <summary>
        /// Shows the module button only when pubid matches and robotid is "0". m_ModuleUrl is set
        /// in every case, even when the ids do not match.
        /// </summary>
        public void SetModuleVisible(string pubid)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    if (companyid == pubid && robotid == "0")
                    {
                        pictureBoxmodule.Visible = true;
                    }
                }));
            }
            else
            {
                if (companyid == pubid && robotid == "0")
                {
                    pictureBoxmodule.Visible = true;
                }
            }
            m_ModuleUrl = "lg/member/loginindex";
        }

        /// <summary>
        /// Stores the image mode and url for this chat, then sets the button's visibility and, if
        /// it is visible, its tooltip and image, on the UI thread.
        /// </summary>
        public void SetModuleVisible(string pubid, string robotid1, System.Drawing.Image moduleimage1, bool defaultnimage1, string moduleurl1, string modulename, bool moduleExit)
        {
            if (companyid == pubid && robotid == robotid1)
            {
                defaultnimage = defaultnimage1;
                m_ModuleUrl = moduleurl1;
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        pictureBoxmodule.Visible = moduleExit;
                        if (moduleExit)
                        {
                            tooltip1.SetToolTip(pictureBoxmodule, "进入" + modulename);
                            // A custom image is drawn through an ImageList at 30×30 pixels and
                            // 32-bit depth, then passed to HandleImage with white. The same steps
                            // appear in each mouse handler below. The image drawn is the stored
                            // moduleimage.
                            if (!defaultnimage1)
                            {
                                ImageList imglist = new ImageList();
                                imglist.ImageSize = new Size(30, 30);
                                imglist.ColorDepth = ColorDepth.Depth32Bit;
                                imglist.Images.Add("0", moduleimage);
                                Image newImg = imglist.Images["0"];

                                newImg = HandleImage(newImg, Color.White);
                                pictureBoxmodule.Image = newImg;
                            }
                            else
                            {
                                pictureBoxmodule.Image = moduleimage1;
                            }
                        }
                    }));
                }
                else
                {
                    pictureBoxmodule.Visible = moduleExit;
                    if (moduleExit)
                    {
                        tooltip1.SetToolTip(pictureBoxmodule, "进入" + modulename);
                        if (!defaultnimage1)
                        {
                            ImageList imglist = new ImageList();
                            imglist.ImageSize = new Size(30, 30);
                            imglist.ColorDepth = ColorDepth.Depth32Bit;
                            imglist.Images.Add("0", moduleimage);
                            Image newImg = imglist.Images["0"];
                            newImg = HandleImage(newImg, Color.White);
                            pictureBoxmodule.Image = newImg;
                        }
                        else
                        {
                            pictureBoxmodule.Image = moduleimage1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 更新云办公消息状态
        /// </summary>
        /// <param name="pubid"></param>
        /// <param name="robotid1"></param>
        /// <param name="flowApplicationFormId"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public bool UpdateCloudOfficeStatus(string pubid, string robotid1, string flowApplicationFormId, string content)
        {
            // Returns true for a chat that is not this one. Otherwise it returns _ChatPanel1's
            // answer; Invoke blocks until the delegate has run, so isexit is set before the
            // return.
            bool isexit = false;
            if (companyid == pubid && robotid == robotid1)
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        isexit = _ChatPanel1.UpdateCloudOfficeStatus(pubid, robotid1, flowApplicationFormId, content);
                    }));
                }
                else
                {
                    isexit = _ChatPanel1.UpdateCloudOfficeStatus(pubid, robotid1, flowApplicationFormId, content);
                }
            }
            else
            {
                isexit = true;
            }
            return isexit;
        }

        /// <summary>
        /// For a custom image, the rendered icon is copied into a new Bitmap and given a brightness
        /// of +20 on hover, while MouseDown uses -20. The hand cursor is set only in this branch.
        /// Errors are swallowed.
        /// </summary>
        private void pictureBoxmodule_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                if (defaultnimage)
                {
                    pictureBoxmodule.Image = Resources.mo_reng_mo_kuai_2_icon;
                }
                else
                {
                    ImageList imglist = new ImageList();
                    imglist.ImageSize = new Size(30, 30);
                    imglist.ColorDepth = ColorDepth.Depth32Bit;
                    imglist.Images.Add("0", moduleimage);
                    Image newImg = imglist.Images["0"];
                    newImg = HandleImage(newImg, Color.White);

                    Bitmap tempbitmap = new Bitmap(newImg);
                    int brightness = 20;
                    BrightnessP(tempbitmap, brightness);
                    pictureBoxmodule.Visible = true;
                    pictureBoxmodule.Image = tempbitmap;
                    Cursor = Cursors.Hand;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Restores the normal icon, either the default resource or the freshly rendered custom
        /// image, along with the arrow cursor.
        /// </summary>
        private void pictureBoxmodule_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Arrow;
            if (defaultnimage)
            {
                pictureBoxmodule.Image = Resources.mo_reng_mo_kuai_1_icon;
            }
            else
            {
                ImageList imglist = new ImageList();
                imglist.ImageSize = new Size(30, 30);
                imglist.ColorDepth = ColorDepth.Depth32Bit;
                imglist.Images.Add("0", moduleimage);
                Image newImg = imglist.Images["0"];
                newImg = HandleImage(newImg, Color.White);
                pictureBoxmodule.Image = newImg;
            }
        }

        /// <summary>
        /// Pressed state; the custom icon is darkened by 20 instead of brightened.
        /// </summary>
        private void pictureBoxmodule_MouseDown(object sender, MouseEventArgs e)
        {
            if (defaultnimage)
            {
                pictureBoxmodule.Image = Resources.mo_reng_mo_kuai_3_icon;
            }
            else
            {
                ImageList imglist = new ImageList();
                imglist.ImageSize = new Size(30, 30);
                imglist.ColorDepth = ColorDepth.Depth32Bit;
                imglist.Images.Add("0", moduleimage);
                Image newImg = imglist.Images["0"];
                newImg = HandleImage(newImg, Color.White);
                Bitmap tempbitmap = new Bitmap(newImg);
                int brightness = -20;
                BrightnessP(tempbitmap, brightness);
                pictureBoxmodule.Visible = true;
                pictureBoxmodule.Image = tempbitmap;
            }
        }
    }
}
