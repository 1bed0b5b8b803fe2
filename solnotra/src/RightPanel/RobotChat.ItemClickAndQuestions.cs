/*
 * Handles the robot chat control's clicks from the chat panel and the screenshot control, sends a
 * chosen question to the robot, and parses server JSON into answers, related questions and common
 * questions. Most visible actions are not done here: the code raises ClickSend with an
 * About.ClickMoreItemEventArgs whose ClickMoreType tells the host what to do. Background work is
 * queued by wrapping a Task in QueryHandler over Query.QueryResult and calling BeginInvoke, with
 * CallBackUpdateUI as the callback and the same Task as its state. Local records go through
 * XmlHelper4 against Func.database, and text helpers split emoji markers from plain text and scan
 * it for URLs.
 */
#region using

using solnotra.CustomControl;
using solnotra.ScreenCapture;
using solnotra.Tool;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Media;
using System.Net.WebSockets;
using System.Runtime.Remoting.Contexts;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using WebSocketSharp;
using _CustomChatPanel;
using _ChatPanel.Chatpanel11;
using _CUSTOM_CONTROLS;

#endregion using

namespace solnotra.RightPanel
{
    public partial class RobotChat : UserControl
    {
        #region 向机器人发送图片

        /// <summary>
        /// The screenshot control reports two kinds of click. Select asks the host to start a
        /// capture and passes along the current hide-on-capture flag. ChangeItem stores a new value
        /// for that flag.
        /// </summary>
        private void OpenScreenShot(object sender, ScreenShotControl.ClickScreentArgs e1)
        {
            switch (e1.clicktype)
            {
                case ScreenShotControl.ScreenType.Select:
                    if (ClickSend != null)
                    {
                        // The capture is started by the host, not by this control; the flag in the
                        // event args tells the host whether to hide.
                        ClickSend.Invoke(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.StartScreenCapture, Func.AutoLoginPara1.ShootHide));
                    }
                    break;

                case ScreenShotControl.ScreenType.ChangeItem:
                    // The new flag is first stored in AutoLoginPara1 and then written to the
                    // settings table, so the next Select reads the updated value.
                    Func.AutoLoginPara1.ShootHide = e1.control;
                    XmlHelper.SetShowShootHideCurrent(Func.SettingTablename, Func.databasecfg, Func.AutoLoginPara1.ShootHide);
                    break;
            }
        }

        /// <summary>
        /// Keeps one FrmCapture instance. A new form is built only when none exists or the old one
        /// was disposed, and HandelClickMore is attached only at that point, so a reused form does
        /// not get the handler twice.
        /// </summary>
        private void StartCapture(Boolean show)
        {
            if (m_frmCapture == null || m_frmCapture.IsDisposed)
            {
                m_frmCapture = new FrmCapture();
                m_frmCapture.IsCaptureCursor = false;
                m_frmCapture.ClickSend += HandelClickMore;
            }
            else
            {
                // A reused form is reset with Init before it is shown again.
                m_frmCapture.Init();
            }
            m_frmCapture.Show();
            // Show always runs, even when show is false; in that case Hide follows at once, so the
            // form is displayed and then hidden.
            if (!show)
            {
                m_frmCapture.Hide();
            }
        }


        /// <summary>
        /// Routes a chat panel click by its clicktype. Each branch ends its own work, so a single
        /// click type runs only the branch that matches it.
        /// </summary>
        private void ClickVScroll11(object sender, _ChatPanel11.ChatPanelClickEventArgs e)
        {
            if (e.clicktype == _ChatPanel11.ChatPanelClickType.UpdataHistoryChat)
            {
                // The history reload runs on a background thread with a null payload;
                // CallBackUpdateUI receives the task when it is done.
                Task task = new Task(TaskType.UpdateHistoryChat, null);
                QueryHandler Handler = new QueryHandler(Query.QueryResult);
                Handler.BeginInvoke(task, new AsyncCallback(CallBackUpdateUI), task);
            }
            // A click on the peer's head does nothing.
            if (e.clicktype == _ChatPanel11.ChatPanelClickType.ClickPennerHead)
            {
                return;
            }
            // On a click on a user's head, the member's own id opens their personal card; any
            // other id opens the robot's card.
            if (e.clicktype == _ChatPanel11.ChatPanelClickType.ClickUsehead)
            {
                String currid = e.memid;
                if (currid == Func.PersonInfo.memId)
                {
                    if (ClickSend != null)
                    {
                        // Both memid and companyname carry the clicked id.
                        About.ClickMoreItemEventArgs _e = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryPersonInfoAndShowCard, Func.PersonInfo.memId);
                        _e.memid = currid;
                        _e.companyname = currid;
                        ClickSend.Invoke(this, _e);
                    }
                }
                else
                {
                    if (ClickSend != null)
                    {
                        About.ClickMoreItemEventArgs _e = new About.ClickMoreItemEventArgs(About.ClickMoreType.ShowRobotCard, false);
                        _e.robotid = robotid;
                        String rbname = "";
                        // The card name is e.Args behind a prefix. Robot id "0" gets the fixed
                        // literal prefix, and any other robot uses MooduleName. For example, with
                        // MooduleName "HR" and Args "Bot", the name is "HRBot".
                        if (robotid == "0")
                        {
                            rbname = "企业智能" + e.Args;
                        }
                        else
                        {
                            rbname = MooduleName + e.Args;
                        }
                        _e.robotname = rbname;
                        ClickSend.Invoke(this, _e);
                    }
                }
            }
            // A task click needs a browser path from JudgeInstalledBrowerRequired; without one
            // nothing happens. e.Args is a semicolon-separated record whose first field is a
            // status marker.
            if (e.clicktype == _ChatPanel11.ChatPanelClickType.ClickTask)
            {
                String browerpath = "";
                JudgeInstalledBrowerRequired(ref browerpath);
                if (!String.IsNullOrEmpty(browerpath))
                {
                    if (!String.IsNullOrEmpty(e.Args))
                    {
                        String[] arrout = e.Args.Split(';');
                        String nstatus = "[审批3";
                        // When the record is still at the "[审批0" marker and field 6 equals "1", it
                        // is rebuilt with "[审批3" as the first field and the remaining fields
                        // unchanged. It is then saved as read, and the host is asked to open the
                        // detail. For example, "[审批0;a;b;c;d;e;1" becomes "[审批3;a;b;c;d;e;1".
                        if (!e.Args.Contains(nstatus) && e.Args.Contains("[审批0"))
                        {
                            String[] args1 = e.Args.Split(';');
                            if (args1.Length > 6)
                            {
                                if (args1[6] == "1")
                                {
                                    for (int i = 1; i < arrout.Length; i++)
                                    {
                                        nstatus = nstatus + ";" + arrout[i];
                                    }
                                    XmlHelper4.UpdateRobotOfficeRead(Func.robottabelname, companyid, robotid, e.msgid, Func.database, nstatus);
                                    if (ClickSend != null)
                                    {
                                        About.ClickMoreItemEventArgs _e = new About.ClickMoreItemEventArgs(About.ClickMoreType.OpenExamApproveDetail);
                                        _e.companyid = companyid;
                                        _e.robotid = robotid;
                                        _e.submitcontent = nstatus;
                                        _e.time = e.msgid;
                                        ClickSend.Invoke(this, _e);
                                    }
                                }
                            }
                        }

                        // This step runs apart from the status update above. The fields after the
                        // first are shifted down by one into arr, so arr[4] is args[5] (the id)
                        // and arr[5] is args[6] (the status). In the example, id is "e" and status
                        // is "1". At least seven fields are needed.
                        if (e.Args.Length > 3)
                        {
                            String[] args = e.Args.Split(';');
                            String[] arr = null;

                            if (args.Length > 1)
                            {
                                arr = new string[args.Length - 1];
                                for (int i = 1; i < args.Length; i++)
                                {
                                    arr[i - 1] = args[i];
                                }
                                if (arr.Length > 5)
                                {
                                    String status = arr[5];
                                    String id = arr[4];
                                    // The query payload joins the module URL, company id, member
                                    // id and robot id with commas.
                                    String rawqueryurl = m_ModuleUrl + "," + companyid + "," + Func.PersonInfo.memId + "," + robotid;
                                    Task task = new Task(TaskType.OpenExamApproveDetail, rawqueryurl);
                                    task.chromepath = browerpath;

                                    // Func.Local chooses between two hard-coded hosts. The id and
                                    // status are added as query parameters to the approval detail
                                    // path.
                                    if (Func.Local)
                                    {
                                        task.rawurl = "http://203.0.113.10:8080/flow/lg/workflow/application/approvalDetail?id=" + id + "&flowApplicationFormStatus=" + status;
                                    }
                                    else
                                    {
                                        task.rawurl = "http://www.workflow-portal.example/flow/lg/workflow/application/approvalDetail?id=" + id + "&flowApplicationFormStatus=" + status;

                                    }
                                    QueryHandler Handler = new QueryHandler(Query.QueryResult);
                                    Handler.BeginInvoke(task, new AsyncCallback(CallBackUpdateUI), task);
                                }
                            }
                        }
                    }
                }

                // A task click always ends here, whether or not anything was opened.
                return;

            }
            // The like link in e.Args is passed as a command-line argument to the browser that was
            // found; without a browser nothing happens.
            if (e.clicktype == _ChatPanel11.ChatPanelClickType.ClickDianZan)
            {
                String browerpath = "";
                JudgeInstalledBrowerRequired(ref browerpath);
                if (!String.IsNullOrEmpty(browerpath))
                {
                    Process P = Process.Start(browerpath, e.Args);
                }

                return;
            }
            if (e.clicktype == _ChatPanel11.ChatPanelClickType.OpenCopy)
            {
                // Copy reuses the copy menu handler, with null sender and args.
                复制ToolStripMenuItem_Click(null, null);
                return;
            }

            // Submitting a like first updates the local record with the card name and phone, and
            // then posts to addLikeNum.
            if (e.clicktype == _ChatPanel11.ChatPanelClickType.ClickSubmitDianZan)
            {
                Object args = e.Args;
                String msgid = e.msgid;
                String memberid = e.memid;
                String tempname = e.cardname;
                String tempphone = e.cardphone;
                XmlHelper4.ModifRobotDianZan(Func.robottabelname, companyid, robotid, e.msgid, Func.database, tempname, tempphone);

                String weburl = Func.Search + "/robot/general/tAiQuestion/windows/addLikeNum";
                Dictionary<String, Object> jsonparams = new Dictionary<String, Object>();
                // memId and ppId go through Convert.ToInt32, so an id that is not numeric throws
                // FormatException, and this method does not catch it.
                jsonparams.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                jsonparams.Add("ppId", Convert.ToInt32(companyid));
                jsonparams.Add("token", Func.PersonInfo.token);
                jsonparams.Add("pid", companyid);
                jsonparams.Add("id", msgid);
                String jsondata = JsonConvert.SerializeObject(jsonparams);

                // The response text is not read after the post.
                String returndata = http.HttpPost(weburl, jsondata);
                return;
            }
            // An existing voice file is played at full volume. If the player throws, the host is
            // asked to show a "not supported" hint.
            if (e.clicktype == _ChatPanel11.ChatPanelClickType.ClickVoice)
            {
                if (System.IO.File.Exists(e.Args))
                {
                    try
                    {
                        axWindowsMediaPlayer1.URL = e.Args;
                        axWindowsMediaPlayer1.settings.volume = 100;
                        axWindowsMediaPlayer1.Ctlcontrols.play();
                    }
                    catch
                    {
                        if (ClickSend != null)
                        {
                            About.ClickMoreItemEventArgs _e = new About.ClickMoreItemEventArgs(About.ClickMoreType.ShowTiShiContent, "");
                            _e.submitcontent = "暂不支持语音文件播放";
                            ClickSend.Invoke(this, _e);
                        }
                    }
                }
                else
                {
                    // For a file that is gone, input focus is released and a small TiShikuag
                    // notice is shown instead.
                    _ChatPanel1.EnterFocus = false;
                    Point startpoint1 = new Point(30, this.Height - 60);
                    TiShikuag tishi = new TiShikuag();
                    tishi.StartPosition = FormStartPosition.Manual;
                    tishi.Size = new Size(186, 34);
                    tishi.SetTitle("该语音文件已经失效");
                    String subpanelname = this.Parent.Parent.Name;
                    String subpanelname2 = this.Parent.Parent.Parent.Name;
                    // The notice is placed by adding the great-grandparent's Left/Top to the
                    // grandparent's and parent's offsets, then 31 px to the right and 60 px above
                    // this control's bottom. This needs three levels of parent; a missing one
                    // throws NullReferenceException.
                    tishi.Location = new Point(this.Parent.Parent.Parent.Left + this.Parent.Parent.Location.X + this.Parent.Location.X + 1 + 30,
                                                         this.Parent.Parent.Parent.Top + this.Parent.Parent.Location.Y +
                            this.Height - 60);
                    tishi.Show();
                }
                // Only messages from others are marked as voice-read, and this happens whether
                // playback worked or not.
                if (!e.IsMyself)
                {
                    XmlHelper4.ModifRobotVoiceRead(Func.robottabelname, companyid, robotid, e.msgid, Func.database);
                }
                return;
            }
            else if (e.clicktype == _ChatPanel11.ChatPanelClickType.ImageLoadCompleted)
            {
                // Every image in the panel and its path are collected, so the viewer the host
                // opens can page through all of them starting at the clicked index.
                List<string> paths = new List<String>();
                List<Image> imgs = this._ChatPanel1.GetAllImage(ref paths);

                About.ClickMoreItemEventArgs _e = new About.ClickMoreItemEventArgs(About.ClickMoreType.RawImageShow, imgs, paths, e.ImageIndex, e.ImgPath, e.img);
                this.ClickSend.Invoke(this, _e);
                return;
            }
            else if (e.clicktype == _ChatPanel11.ChatPanelClickType.ClickMap)
            {
                // For a map click, the location data travels in Args and the member id travels as
                // notename.
                About.ClickMoreItemEventArgs _e = new About.ClickMoreItemEventArgs(About.ClickMoreType.ViewMap, e.Args);
                _e.notename = e.memid;
                this.ClickSend.Invoke(this, _e);
            }
        }
        #endregion  向机器人发送图片

        #region 解析处理获取的文件的内容

        private void GetUrlForFuHao(String content, ref Dictionary<int, int> LocationIndex, ref List<String> Url)
        {
            LocationIndex = new Dictionary<int, int>();
            Url = new List<string>();
            List<string> stringdatailed = new List<string>();
            String currcontent = content;
            int beginindex = currcontent.IndexOf("[表情符号");
            while (beginindex != -1)
            {
                int endindex = currcontent.IndexOf("]", beginindex);
                // The marker is looked up again from the start of currcontent. Because currcontent
                // is cut after every "]", this is the next marker still waiting to be handled.
                beginindex = currcontent.IndexOf("[表情符号");

                // When the marker is at position 0, only the emoji token is added; otherwise the
                // text before it is added first.
                if (beginindex == 0)
                {
                    String temp = currcontent.Substring(beginindex, endindex - beginindex);
                    // The 5-character marker prefix is dropped, which leaves the code between it
                    // and "]".
                    temp = temp.Substring(5, temp.Length - 5);
                    stringdatailed.Add("表情@@##$$" + temp);
                }
                else
                {
                    String temp = currcontent.Substring(0, beginindex);
                    stringdatailed.Add(temp);
                    temp = currcontent.Substring(beginindex, endindex - beginindex);
                    temp = temp.Substring(5, temp.Length - 5);
                    stringdatailed.Add("表情@@##$$" + temp);
                }

                // Work continues after the closing "]".
                currcontent = currcontent.Substring(endindex + 1, currcontent.Length - endindex - 1);
                beginindex = currcontent.IndexOf("[表情符号");
            }
            // Text after the last marker is kept as a final plain piece.
            if (!String.IsNullOrEmpty(currcontent))
            {
                stringdatailed.Add(currcontent);
            }
            for (int k = 0; k < stringdatailed.Count; k++)
            {
                // Emoji tokens are not scanned for URLs.
                if (!stringdatailed[k].Contains("表情@@##$$"))
                {
                    List<String> urls = new List<String>();
                    JudgeUrl(stringdatailed[k], ref urls);
                    if (urls.Count > 0)
                    {
                        for (int i = 0; i < urls.Count; i++)
                        {
                            Url.Add(urls[i]);
                        }
                    }
                }
            }

            // Each URL is found in every piece that contains it. When a key repeats, the later
            // write replaces the earlier one.
            if (Url.Count > 0 && Url != null)
            {
                if (Url.Count > 0)
                {
                    for (int i = 0; i < Url.Count; i++)
                    {
                        for (int index1 = 0; index1 < stringdatailed.Count; index1++)
                        {
                            if (stringdatailed[index1].Contains(Url[i]))
                            {
                                int Beginindex = stringdatailed[index1].IndexOf(Url[i]);
                                int Beginindex1 = 0;
                                // The offset adds the full length of each earlier plain piece and
                                // 1 for each earlier emoji token. In the example, that is 2 + 1 =
                                // 3.
                                for (int k = 0; k < index1; k++)
                                {
                                    if (stringdatailed[k].Contains("表情@@##$$"))
                                    {
                                        Beginindex1++;
                                        continue;
                                    }
                                    else
                                    {
                                        Beginindex1 += stringdatailed[k].Length;
                                    }
                                }
                                Beginindex += Beginindex1;
                                int Endindex = Url[i].Length;
                                // The stored end is inclusive: start + length − 1, which gives 3 +
                                // 8 − 1 = 10 in the example.
                                LocationIndex[Beginindex] = Endindex + Beginindex - 1;
                            }
                        }
                    }
                }
            }
        }


        private Image ReadImageFile(string path, Image defaulteimg)
        {
            Image img = defaulteimg;
            try
            {
                // The decoded image is copied into a new Bitmap so the result no longer depends on
                // the stream, which can then be closed. Any failure, such as a missing file or a
                // bad image, returns defaulteimg.
                FileStream stream = File.Open(path, FileMode.Open);
                using (Image tmp = Image.FromStream(stream))
                {
                    img = new Bitmap(tmp);
                }
                stream.Close();
            }
            catch
            { img = defaulteimg; }
            return img;
        }

        /// <summary>
        /// 解析问题的内容
        /// </summary>
        /// <param name="content"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        private String QuestionAnalyze(String content, ref String state)
        {
            // Walks nested JSON: the top level holds "params" and "state", params holds "page",
            // and page's "content" is a string of JSON.
            try
            {
                JObject job = JObject.Parse(content);
                String paramsText = job["params"].ToString();
                // state is assigned before the deeper parsing, so the caller keeps it even if a
                // later step fails and null is returned.
                state = job["state"].ToString();
                job = JObject.Parse(paramsText);
                job = JObject.Parse(job["page"].ToString());
                // Every '[' and ']' in the content is removed, not just the outer pair, so a
                // one-element array parses as a single object.
                String pageContent = job["content"].ToString().Replace("[", "").Replace("]", "");
                job = JObject.Parse(pageContent);
                return job["taContent"].ToString();
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   Chat44UpdateChatList:" + ex.Message);
                }
                return null;
            }
        }

        /// <summary>
        /// 创建异步执行的线程（复制剪切板的内容）
        /// </summary>
        /// <param name="obj"></param>
        private void CopyAndPaste(object obj)
        {
            // obj must be "text,mode": the text is the first field and must contain no comma. Mode
            // "copy" puts the text on the clipboard; any other mode reads clipboard text into
            // richTextBox1.
            string[] arr = ((string)obj).Split(',');
            String memberid = arr[0];
            if (arr.Length > 0)
            {
                if (arr[1] == "copy")
                {
                    Clipboard.SetDataObject(arr[0]);
                }
                else
                {
                    IDataObject iData;
                    iData = Clipboard.GetDataObject();
                    String topath = "";
                    if (iData.GetDataPresent(DataFormats.Text))
                    {
                        topath = (String)iData.GetData(DataFormats.Text);
                    }
                    // The clipboard is read on the calling thread, but the text box is changed
                    // through Invoke on the control's own thread.
                    this.Invoke(new EventHandler(delegate
                    {
                        this.richTextBox1.Text = topath;
                        // The caret moves to the end and the box scrolls to it.
                        this.richTextBox1.Select(this.richTextBox1.TextLength, 0);
                        this.richTextBox1.ScrollToCaret();
                    }));
                }
            }

        }
        #endregion 解析处理获取的文件的内容

        #region  问题的选项重新得到焦点发送消息

        /// <summary>
        /// 问题的选项重新得到焦点发送消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandelSlectQuestion(Object sender, String e)
        {
            // Sends a chosen question as if the user had typed it. The steps are: show a bubble,
            // update the recent list, save the record, tell the host, push the message to the
            // server, then queue the answer lookup. An empty choice only resets the send icon, and
            // any exception is logged.
            try
            {
                this.pictureBoxsend.Image = solnotra.Properties.Resources.fa_song_1;
                if (String.IsNullOrEmpty(e))
                {
                    return;
                }
                string currdatetime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // A time separator is added when 60 seconds or more have passed since
                // LatestRecord. For example, 10:00:00 followed by 10:00:59 adds none, but 10:01:00
                // adds one and resets LatestRecord.
                if (DateTime.Now.Subtract(LatestRecord).TotalSeconds >= 60)
                {
                    ChatListItem11 chatitemTime = new ChatListItem11(ChatListItem11.MessageType.Time, currdatetime);
                    this._ChatPanel1.Items.Add(chatitemTime);
                    LatestRecord = DateTime.Now;
                }


                String mycurrentinput = e;
                String showcurrinput = mycurrentinput;
                if (!String.IsNullOrEmpty(mycurrentinput))
                {
                    // Newlines are removed once here, and the stripped text is what gets shown,
                    // stored and sent.
                    showcurrinput = mycurrentinput.Replace("\n", "");
                }

                ChatListItem11 chatitem = new ChatListItem11(ChatListItem11.MessageType.TextSend, showcurrinput,
                    personimage, Func.PersonInfo.memId, this.robotname, currdatetime, 1);
                List<String> Releatedquestion = new List<string>();
                chatitem.Nickname = "";
                this._ChatPanel1.RealVScrollPos = "1";
                this._ChatPanel1.Items.Add(chatitem);
                this._ChatPanel1.Refresh();




                // The recent-conversation entry reads "title:question" and carries the display
                // time.
                XmlHelper4.UpdateCommlyCompanyNode(Func.database, Func.MyConcerdCompanyTabelName, companyid, this.labeltitle.Text + ":" + showcurrinput, currdatetime);

                // The record key uses a millisecond timestamp, which is finer than the display
                // time.
                String vsTimestamp11 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                XmlHelper4.RobotChatRecord newrecord = new XmlHelper4.RobotChatRecord(companyid, robotid, showcurrinput, vsTimestamp11, 1, "", "");
                XmlHelper4.AddNewRecordToRobot(Func.robottabelname, newrecord, Func.database);

                if (ClickSend != null)
                {
                    ClickSend.Invoke(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.sendchat, this.labeltitle.Text + ":" + showcurrinput, companyid, currdatetime, this.companyname, robotid, this.robotname));
                }

                // The epoch is 1970-01-01 08:00, and DateTime.Now is subtracted from it.
                // Convert.ToInt64 rounds the milliseconds, and the result is stored in a Double
                // and then converted back to long.
                DateTime date1 = new DateTime(1970, 1, 1, 8, 0, 0);
                Double tempTimestamp1 = Convert.ToInt64((DateTime.Now - date1).TotalMilliseconds);

                String jsonText = JsonConvert.SerializeObject(new RobotMessageSend(showcurrinput, Convert.ToInt32(companyid), robotid, Convert.ToInt64(tempTimestamp1), 1, companyname, Func.PersonInfo.token, MooduleName));
                byte[] bytes = Encoding.UTF8.GetBytes(jsonText);
                // The JSON payload and the command name "sendRobotMsg" are passed to
                // Service.Request as separate UTF-8 byte arrays.
                byte[] bytesRobotsUpUserBinder = Encoding.UTF8.GetBytes("sendRobotMsg");

                Service.Request(11, "MessageApp.notifyComMsg", bytesRobotsUpUserBinder, Func.PersonInfo.token, bytes);

                // The answer is fetched on a background thread using the same stripped text, and
                // the input box is cleared right after the request is queued.
                Task task = new Task(TaskType.GetAnswer, showcurrinput);
                QueryHandler Handler = new QueryHandler(Query.QueryResult);
                Handler.BeginInvoke(task, new AsyncCallback(CallBackUpdateUI), task);
                richTextBox1.Text = "";
                return;
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   pictureBoxguanzhu_MouseClick:" + ex.Message);
                }
            }
        }


        /// <summary>
        /// 处理服务器返回的消息
        /// </summary>
        /// <param name="content"></param>
        /// <param name="Releatedquestion"></param>
        /// <returns></returns>
        private String InitAnswer(String content, ref List<string> Releatedquestion, ref String outUrl)
        {
            // Returns null for empty content, for content without "answers", for an answers text
            // shorter than 3 characters (for example "[]"), and on any parse failure. The first
            // array element gives the answer and an optional outUrl.
            try
            {
                String answer = null;
                if (!String.IsNullOrEmpty(content))
                {
                    if (content.Contains("answers"))
                    {
                        JObject job = JObject.Parse(content);
                        String answers = job["answers"].ToString();
                        if (answers.Length < 3)
                        {
                            answer = null;
                            return answer;
                        }
                        JArray ja = (JArray)JsonConvert.DeserializeObject(answers);
                        JObject jo = JObject.Parse(ja[0].ToString());
                        try
                        {
                            String answer1 = jo["answer"].ToString();
                            // outUrl is set only when the first element's text mentions it;
                            // otherwise the caller's value stays as it was.
                            if (ja[0].ToString().Contains("outUrl"))
                            {
                                outUrl = jo["outUrl"].ToString();
                            }

                            if (String.IsNullOrEmpty(answer1))
                            {
                                answer = null;
                            }
                            else
                            {
                                int index1 = answer1.IndexOf('[');
                                int index2 = answer1.IndexOf(']');
                                // The span from the first '[' to the first ']' is removed. For
                                // example, "see [tag] now" gives index1 4 and index2 8, and
                                // Remove(4, 5) leaves "see  now".
                                if (index1 == -1 || index2 - index1 + 1 < 0)
                                {
                                    answer = null;
                                }
                                // When there is no '[', Remove throws. The inner catch absorbs it,
                                // so the answer stays null while related questions are still
                                // collected.
                                answer = answer1.Remove(index1, index2 - index1 + 1);
                            }
                        }
                        catch
                        {

                        }
                        //获取到相关问题
                        for (int i = 1; i < ja.Count; i++)
                        {
                            // Each element after the first adds its "question" to
                            // Releatedquestion. The list is appended to and never cleared here.
                            jo = JObject.Parse(ja[i].ToString());
                            String releatedquestion = jo["question"].ToString();
                            Releatedquestion.Add(releatedquestion);
                        }
                    }
                }
                return answer;
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// 初始化常用问题
        /// </summary>
        /// <param name="result1"></param>
        /// <returns></returns>
        private List<String> InitCommonlyQuestion(String result1)
        {
            // Only state "0" yields questions, taken in record order. On any error, the questions
            // collected so far are returned, which may be an empty list but is never null.
            List<string> todayQuestion = new List<String>();
            try
            {
                JObject job = JObject.Parse(result1);
                String state = job["state"].ToString();
                if (state == "0")
                {
                    JArray jaresult = (JArray)JsonConvert.DeserializeObject(job["records"].ToString());
                    for (int i = 0; i < jaresult.Count; i++)
                    {
                        job = JObject.Parse(jaresult[i].ToString());
                        String deailedresult1 = job["question"].ToString();
                        todayQuestion.Add(deailedresult1);
                    }
                }
                return todayQuestion;
            }
            catch
            {

                return todayQuestion;
            }
        }


        /// <summary>
        /// 判断字符串中是否有URL
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private bool JudgeUrl(string content)
        {
            bool b = false;
            if (content.Contains("http") || content.Contains("https") || content.Contains("www"))
            {

            }
            return b;
        }
        /// <summary>
        /// ASCII letters, digits and the listed punctuation count as URL characters. Anything else,
        /// such as a space, a CJK character or a quote, ends a URL.
        /// </summary>
        private bool IsValidChar(char s)
        {
            string equil = "!*'();:@&=+$,#[]._-/?%";

            Regex re1 = new Regex("^[A-Za-z0-9]+$");
            if (re1.IsMatch(s.ToString())) return true;

            if (equil.Contains(s)) return true;

            return false;
        }
        private void JudgeUrl(String content, ref List<String> Url)
        {
            try
            {
                if (Url == null)
                {
                    Url = new List<string>();
                }
                else
                {
                    Url.Clear();
                }
                String currContent = content;
                Boolean containhttp = currContent.Contains("http://") || currContent.Contains("https://") || currContent.Contains("www.");
                int index = -1;
                while (containhttp)
                {
                    Boolean limitchar = false;
                    String senturl = "";
                    index = currContent.IndexOf("http://");
                    if (index != -1)
                    {
                        int count = 0;
                        int singleLength = "http://".Length;
                        Char[] curChar = currContent.Substring(singleLength + count + index, 1).ToCharArray();
                        Boolean valweb = IsValidChar(curChar[0]);
                        limitchar = false;
                        while (valweb)
                        {
                            if ((singleLength + count + index) < currContent.Length)
                            {
                                curChar = currContent.Substring(singleLength + count + index, 1).ToCharArray();
                                valweb = IsValidChar(curChar[0]);
                                count++;
                            }
                            else
                            {
                                limitchar = true;
                                break;
                            }
                        }
                        if (limitchar)
                        {
                            senturl = currContent.Substring(index, singleLength + count);
                        }
                        else
                        {
                            senturl = currContent.Substring(index, singleLength + count - 1);
                        }
                        Url.Add(senturl);
                        currContent = currContent.Remove(index, singleLength + count);
                        containhttp = currContent.Contains("http://") || currContent.Contains("https://") || currContent.Contains("www.");
                    }
                    else if (index == -1)
                    {
                        index = currContent.IndexOf("https://");
                        if (index != -1)
                        {
                            int count = 0;
                            int singleLength = "https://".Length;
                            Char[] curChar = currContent.Substring(singleLength + count + index, 1).ToCharArray();
                            Boolean valweb = IsValidChar(curChar[0]);
                            limitchar = false;
                            while (valweb)
                            {
                                if ((singleLength + count + index) < currContent.Length)
                                {
                                    curChar = currContent.Substring(singleLength + count + index, 1).ToCharArray();
                                    valweb = IsValidChar(curChar[0]);
                                    count++;
                                }
                                else
                                {
                                    limitchar = true;
                                    break;
                                }
                            }
                            if (limitchar)
                            {
                                senturl = currContent.Substring(index, singleLength + count);
                            }
                            else
                            {
                                senturl = currContent.Substring(index, singleLength + count - 1);
                            }

                            Url.Add(senturl);
                            currContent = currContent.Remove(index, singleLength + count);
                            containhttp = currContent.Contains("http://") || currContent.Contains("https://") || currContent.Contains("www.");
                        }
                        else
                        {
                            index = currContent.IndexOf("www.");
                            if (index != -1)
                            {
                                int count = 0;
                                int singleLength = "www.".Length;
                                // If a prefix ends the string, Substring throws; the outer catch
                                // then keeps whatever URLs were found so far.
                                Char[] curChar = currContent.Substring(singleLength + count + index, 1).ToCharArray();
                                Boolean valweb = IsValidChar(curChar[0]);
                                limitchar = false;
                                while (valweb)
                                {
                                    if ((singleLength + count + index) < currContent.Length)
                                    {
                                        curChar = currContent.Substring(singleLength + count + index, 1).ToCharArray();
                                        valweb = IsValidChar(curChar[0]);
                                        count++;
                                    }
                                    else
                                    {
                                        limitchar = true;
                                        break;
                                    }
                                }
                                if (limitchar)
                                {
                                    senturl = currContent.Substring(index, singleLength + count);
                                }
                                else
                                {
                                    senturl = currContent.Substring(index, singleLength + count - 1);
                                }
                                Url.Add(senturl);
                                currContent = currContent.Remove(index, singleLength + count);
                                containhttp = currContent.Contains("http://") || currContent.Contains("https://") || currContent.Contains("www.");
                            }
                        }
                    }

                }
            }
            catch
            {

            }
        }
        private void InitQuestionAndAnswer(String content, ref String question, ref String answer)
        {
            // Needs "status" equal to "1" and a non-empty "param" array. The first element's
            // question and answer are taken, and otherwise the ref values are left unchanged.
            // Parse errors are not caught here and go up to the caller.
            JObject job = JObject.Parse(content);
            String state = job["status"].ToString();
            if (state == "1")
            {
                JArray jaresult = (JArray)JsonConvert.DeserializeObject(job["param"].ToString());
                if (jaresult.Count > 0)
                {
                    JObject job1 = JObject.Parse(jaresult[0].ToString());
                    question = job1["question"].ToString();
                    answer = job1["answer"].ToString();
                }
            }

        }


        /// <summary>
        /// 无菜单提示面板的布局初始化
        /// </summary>
        private void InitPanelNoMenu()
        {
            // Uses a fixed 132×36 panel. The icon is centred vertically, at (36 − 24) / 2 = 6, and
            // the label sits at x 30, centred using its own height.
            this.panelNoMenu.Size = new Size(132, 36);
            pictureBoxnomenu.Size = new Size(24, 24);
            pictureBoxnomenu.Location = new Point(0, (panelNoMenu.Height - pictureBoxnomenu.Height) / 2);
            labelnomenu.Location = new Point(30, (panelNoMenu.Height - labelnomenu.Height) / 2);
        }
        #endregion

        #region 图片预处理

        // 图像四角圆角处理
        private Image HandleImage(Image img1, Color col11)
        {
            if (img1 != null)
            {
                // Rounds the corners of a clone in the order top-left, top-right, bottom-left,
                // bottom-right, each step taking the result of the one before, so img1 itself is
                // not changed. A null input returns null.
                return ImageOperation1.CreateRoundedCorner(ImageOperation1.CreateRoundedCorner(ImageOperation1.CreateRoundedCorner(ImageOperation1.CreateRoundedCorner((Image)img1.Clone(), ImageOperation1.RoundRectanglePosition.TopLeft, 1, col11), ImageOperation1.RoundRectanglePosition.TopRight, 1, col11), ImageOperation1.RoundRectanglePosition.BottomLeft, 1, col11), ImageOperation1.RoundRectanglePosition.BottomRight, 1, col11);
            }
            return null;
        }
        /// <summary>
        /// 改变亮度
        /// </summary>
        /// <param name="bitmap">原图</param>
        /// <param name="valBrightness">亮度调整值(-255至255)</param>
        private void BrightnessP(System.Drawing.Bitmap bitmap, int valBrightness)
        {
            // 循环原图处理颜色
            for (int x = 0; x < bitmap.Height; x++)
            {
                // x runs over rows and y over columns, which is why GetPixel and SetPixel take (y,
                // x). The bitmap is changed in place.
                for (int y = 0; y < bitmap.Width; y++)
                {
                    // 获取原图指定点的颜色
                    System.Drawing.Color srcColor = bitmap.GetPixel(y, x);
                    // Each channel gets valBrightness added and is clamped to 0..255, and alpha is
                    // kept. For example, R 250 with +10 becomes 255, and R 5 with −10 becomes 0.
                    int newRed = ((srcColor.R + valBrightness) > 255 ? 255 : (srcColor.R + valBrightness)) < 0 ? 0 : ((srcColor.R + valBrightness) > 255 ? 255 : (srcColor.R + valBrightness));
                    int newBlue = ((srcColor.B + valBrightness) > 255 ? 255 : (srcColor.B + valBrightness)) < 0 ? 0 : ((srcColor.B + valBrightness) > 255 ? 255 : (srcColor.B + valBrightness));
                    int newGreen = ((srcColor.G + valBrightness) > 255 ? 255 : (srcColor.G + valBrightness)) < 0 ? 0 : ((srcColor.G + valBrightness) > 255 ? 255 : (srcColor.G + valBrightness));
                    System.Drawing.Color newColor = System.Drawing.Color.FromArgb(srcColor.A, newRed, newGreen, newBlue);
                    bitmap.SetPixel(y, x, newColor);
                }
            }
        }

        #endregion 图片预处理

        #region 语音文件的预处理

        private static void AudioFormatToAmr(String fileName, String targetFileName)
        {

            WavConvertToAmr rr1 = new WavConvertToAmr();
            // The conversion is done by WavConvertToAmr, which receives the application's startup
            // folder along with the source and target names.
            rr1.ConvertToAmr(System.Windows.Forms.Application.StartupPath, fileName, targetFileName);
            return;

        }
        #endregion 语音文件的预处理

        #region MyRegion


        /// <summary>
        /// 将底部各按钮的图片全部复位
        /// </summary>
        private void SetLastSelected(int index)
        {
            // All six bottom button icons are set to their "_1" resource images.
            pictureBoxshuru.Image = solnotra.Properties.Resources.shu_ru_1;
            pictureBoxfenlei.Image = solnotra.Properties.Resources.fen_lei_1;
            pictureBoxpaishe.Image = solnotra.Properties.Resources.pai_she_1;
            pictureBoxzhaopian.Image = solnotra.Properties.Resources.zhao_pian_1;
            pictureBoxyuyin.Image = solnotra.Properties.Resources.yu_yin_1;
            pictureBoxbiaoqing.Image = solnotra.Properties.Resources.biao_qing_1;
        }


        #endregion
    }
}
