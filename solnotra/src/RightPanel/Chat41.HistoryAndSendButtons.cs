/*
 * Drives the user actions of a robot chat view and the reload of its stored history. Stored
 * history from XmlHelper4 is merged into the live record list, filtered against deleteRecordTime,
 * sorted and handed to Contrust. CurrentShowMsgid then moves to the oldest shown MsgID, which is
 * the cursor the next reload passes to GetRobotRecord. Text and picture sends add a bubble to
 * _ChatPanel1, with a time row when 60 seconds have passed since LatestRecord, update the
 * recent-company node, raise ClickSend and queue follow-up work as Task items on Question. The
 * module button checks for a usable browser before queuing a GetModule task, and the copy menu
 * puts plain text or a CF_HTML image fragment on the clipboard.
 */
using static solnotra.About;
using OMCS.Passive;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Web;
using System.Windows.Forms;
using solnotra.CustomControl;
using solnotra.Properties;
using solnotra.Tool;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Timer = System.Timers.Timer;

namespace solnotra.RightPanel
{
    public partial class Chat41 : UserControl
    {
        /// <summary>
        /// Merges the caller's live records with one page of stored history for this company and
        /// robot, then rebuilds the view through Contrust. The list passed in is changed in place
        /// before being replaced by a sorted copy. Any exception before Contrust, such as a MsgID
        /// that Convert.ToDateTime cannot parse, ends the update with only a log line, and only
        /// when Func.LogErrorWrite is set.
        /// </summary>
        public void UpdateRobotHistoryRecord(string companyid1,string robotid1,List<XmlHelper4.ChatRecord> listrobotrecord)
        {
            try
            {
                // Calls for another company or robot are ignored, so a reload meant for a
                // different chat never touches this control's list.
                if (this.companyid != companyid1 || this.robotid != robotid1)
                {
                    return;
                }

                 
                this.timer2.Stop();
                QueryDateTime = DateTime.Now;
 
                List<XmlHelper4.ChatRecord> listhistory=new List<XmlHelper4.ChatRecord>();
               
                if (listrobotrecord.Count > 0)
                {
                    // CurrentShowMsgid is the paging cursor that GetRobotRecord receives as its
                    // chattime argument, together with OnceNum. With no cursor yet, a time one
                    // minute ahead of now is used so that the newest stored records fall inside
                    // the page.
                    var chattime = this.CurrentShowMsgid;
                    if (string.IsNullOrEmpty(this.CurrentShowMsgid)||this.CurrentShowMsgid=="0")
                    {
                        chattime = DateTime.Now.AddMinutes(1).ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    listhistory = XmlHelper4.GetRobotRecord(Func.robottabelname, companyid, robotid, Func.database, chattime, OnceNum, true);
 
                }
                else
                {
                    // Same query as above, except that a cursor of "0" is passed through unchanged
                    // here rather than being replaced by the current time.
                    var chattime = this.CurrentShowMsgid;
                    if (string.IsNullOrEmpty(chattime))
                    {
                        chattime = DateTime.Now.AddMinutes(1).ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    listhistory = XmlHelper4.GetRobotRecord(Func.robottabelname, companyid, robotid, Func.database, chattime, OnceNum, true);
                }
                // Each stored record either updates a live record or is appended. A match is a
                // live MsgID equal to the stored NewMsgId; the stored success flag, text and
                // answer URL then overwrite the live ones.
                for (int i = 0; i < listhistory.Count; i++)
                {
                    var item1 = listrobotrecord.Where(item11 => item11.MsgID == listhistory[i].NewMsgId).FirstOrDefault();
                    if (item1 != null)
                    {
                        int index = listrobotrecord.IndexOf(item1);
                        listrobotrecord[index].success = listhistory[i].success;
                        listrobotrecord[index].chatrecord = listhistory[i].chatrecord;
                        listrobotrecord[index].Answerurl = listhistory[i].Answerurl;
                    }
                    else if (listrobotrecord.Where(item13 => (Convert.ToDateTime(item13.MsgID) - Convert.ToDateTime(listhistory[i].NewMsgId)).TotalMilliseconds < 1000 && (Convert.ToDateTime(item13.MsgID) - Convert.ToDateTime(listhistory[i].NewMsgId)).TotalMilliseconds > 0).FirstOrDefault() == null && listrobotrecord.Where(item13 => (Convert.ToDateTime(item13.MsgID) - Convert.ToDateTime(listhistory[i].NewMsgId)).TotalMilliseconds > -1000 && (Convert.ToDateTime(item13.MsgID) - Convert.ToDateTime(listhistory[i].NewMsgId)).TotalMilliseconds < 0).FirstOrDefault() == null)
                    {
                        // Reached only when no live MsgID lies strictly within one second of the
                        // stored NewMsgId on either side. Example: stored 10:00:00.200 and live
                        // 10:00:00.900 differ by 700 ms, so the stored copy is dropped; at 1.5 s
                        // apart it is added. An exact time match with differently written id
                        // strings falls in neither range and is added.
                        listrobotrecord.Add(listhistory[i]);
                    }
                } 
                // MsgID strings are sorted as text; for fixed-width timestamps such as yyyy-MM-dd
                // HH:mm:ss this equals time order, so index 0 ends up being the oldest record.
                listrobotrecord = listrobotrecord.OrderBy(item =>item.MsgID).ToList();


              


                // Removes every record whose MsgID is at or before deleteRecordTime, compared as
                // strings. Example: with a cutoff of 10:05:00 on the same day, a record at
                // 10:05:00 is removed and one at 10:05:01 stays.
                for (int i = 0; i < listrobotrecord.Count; i++)
                {
                    bool bshowmsg = true;
                    if (!string.IsNullOrEmpty(this.deleteRecordTime))
                    {
                        if (this.deleteRecordTime.CompareTo(listrobotrecord[i].MsgID) >= 0)
                        {
                            bshowmsg = false;
                        }
                    }
                    if (!bshowmsg)
                    {
                        listrobotrecord.RemoveAt(i);
                        // After RemoveAt the next record has shifted into slot i, so i is stepped
                        // back to check that slot again.
                        i--;
                    }
                }
                if (listrobotrecord.Count>0)
                {
                    // The oldest remaining record becomes the cursor for the next reload. When
                    // every record was filtered out, the cursor keeps its old value.
                    CurrentShowMsgid = listrobotrecord[0].MsgID;

                }
               
                // The page counter advances even when the merged list is empty.
                CurrentShowPage = CurrentShowPage + 1;
                Contrust(listrobotrecord);
            }
            catch (Exception e)
            {

                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateRobotHistoryRecord:" + e.Message);
                }
            }
        }

        /// <summary>
        /// Forwards a shared image to the chat panel only when both ids match this control's
        /// company and robot.
        /// </summary>
        public void UpdateContentShareImage(string ppid1,string robotid1,Image img,string msgid)
        {
            if (companyid == ppid1 && robotid == robotid1)
            {
                this._ChatPanel1.UpdateContentShareImage(img, msgid);
            }
        }

        /// <summary>
        /// Empties the item list, the panel and the input box. listhistory is created empty, so
        /// LatestRecord becomes one day ago and the next sent message always gets a time row, since
        /// more than 60 seconds have passed.
        /// </summary>
        public void DeleteRecord()
        {
            try
            {
                Chatitem.Clear();
                List<XmlHelper4.ChatRecord> listhistory = new List<XmlHelper4.ChatRecord>();
                if (listhistory.Count > 0)
                {
                    LatestRecord = Convert.ToDateTime(listhistory[listhistory.Count - 1].chattime);
                }
                else
                {
                    LatestRecord = DateTime.Now.AddDays(-1);
                }
                // From a non-UI thread the panel and text-box changes run through Invoke, because
                // WinForms controls may only be touched on the thread that created them; both
                // branches do the same work.
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        this._ChatPanel1.Items.Clear();
                        this.richTextBox1.Text = "";

                        Contrust(listhistory);
                        this._ChatPanel1.Refresh();
                    }));
                }
                else
                {
                    this._ChatPanel1.Items.Clear();
                    this.richTextBox1.Text = "";
                    Contrust(listhistory);
                    this._ChatPanel1.Refresh();
                }
            }
            catch (System.Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   Chat4DeleteRecord:" + ex.Message);
                }
            }
         
        }
       

        /// <summary>
        /// The history button shows image 2 on hover, 3 while pressed and 1 at rest, with a hand
        /// cursor while the pointer is over it.
        /// </summary>
        private void pictureBoxHistorylInfor_MouseEnter(object sender, EventArgs e)
        {
            pictureBoxHistorylInfor.Image = Resources.li_shi_ji_lu_2;
            this.Cursor = Cursors.Hand;
        }

        private void pictureBoxHistorylInfor_MouseLeave(object sender, EventArgs e)
        {
            pictureBoxHistorylInfor.Image = Resources.li_shi_ji_lu_1;
            this.Cursor = Cursors.Arrow;
        }

        private void pictureBoxHistorylInfor_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxHistorylInfor.Image = Resources.li_shi_ji_lu_3;
        }

        private void pictureBoxHistorylInfor_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing restores the resting image and raises ClickSend with OpenRightSlide for
            // this company and robot; the sender argument is null.
            pictureBoxHistorylInfor.Image = Resources.li_shi_ji_lu_1;
            if (ClickSend != null)
            {
                About.ClickMoreItemEventArgs ep = new About.ClickMoreItemEventArgs(About.ClickMoreType.OpenRightSlide, "", companyid, "", companyname, robotid, "知识机器人");
                ClickSend(null, ep);
            }
        }

        /// <summary>
        /// The send button follows the same three-image pattern; its MouseUp further down restores
        /// the resting image and performs the send.
        /// </summary>
        private void pictureBoxsend_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            pictureBoxsend.Image = Resources.fa_song_2;
        }

        private void pictureBoxsend_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            pictureBoxsend.Image = Resources.fa_song_1;
        }

        private void pictureBoxsend_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxsend.Image = Resources.fa_song_3;
        }

        /// <summary>
        /// Switches to the category view. If the first menu fetch failed, the input, send button,
        /// hint label, record and MenuClassify1 controls are taken off the control, panelNoMenu is
        /// shown, both menu statuses return to Init and a GetMenuFirst task is queued to fetch
        /// again; otherwise ShowPanel does the switch.
        /// </summary>
        private void pictureBoxfenlei_MouseClick(object sender, MouseEventArgs e)
        {
            // The previous selection is recorded first, because SelectedIndex is overwritten with
            // this button's position at the end of the handler.
            SetLastSelected(SelectedIndex);
            ShowType1 = ShowType.ShowFenlei;
            if (FirstMenuStatus == MenuStatus.GetFailed)
            {
                if (this.Controls.Contains(this.panelinput))
                {
                    this.Controls.Remove(this.panelinput);
                }
                if (this.Controls.Contains(this.pictureBoxsend))
                {
                    this.Controls.Remove(this.pictureBoxsend);
                }
                if (this.Controls.Contains(this.labelshuoming))
                {
                    this.Controls.Remove(this.labelshuoming);
                }
                if (record != null)
                {
                    if (this.Controls.Contains(this.record))
                    {
                        this.Controls.Remove(this.record);
                    }
                }
                if (MenuClassify1 != null)
                {
                    if (this.Controls.Contains(this.MenuClassify1))
                    {
                        this.Controls.Remove(this.MenuClassify1);
                    }
                }
                this.panelNoMenu.Visible = true;
                ShowMenuStatus(MenuStatus.Init,MenuStatus.Init);
                Task ite = new Task(TaskType.GetMenuFirst, "");
                Question.Enqueue(ite);

            }
            else
            {
                ShowPanel();
            }
            pictureBoxfenlei.Image = Resources.fen_lei_3;
            // SelectedIndex is the button's position among panelhistory's child controls, or -1 if
            // it is not one of them.
            SelectedIndex = panelhistory.Controls.IndexOf(pictureBoxfenlei);
            if (ClickSend != null)
            {
                ClickSend(null, new ClickMoreItemEventArgs(ClickMoreType.MouseClick));
            }

        }

        /// <summary>
        /// Sends a picture chosen in a file dialog that opens on the desktop. The file is placed
        /// under Func.ChatRobotImagePath with a new GUID name, a picture bubble is added at once,
        /// and an UpLoadImage task carrying the local path, the GUID-based id, chattime and the
        /// image size is queued. Cancelling the dialog only closes MenuClassify1 and raises the
        /// MouseClick notice; any exception after a file is chosen ends the send without a log
        /// line.
        /// </summary>
        private void pictureBoxzhaopian_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBoxzhaopian.Image = Resources.zhao_pian_1;
            if (MenuClassify1 != null)
            {
                if (this.Controls.Contains(this.MenuClassify1))
                {
                    this.Controls.Remove(this.MenuClassify1);
                }
            }

            if (ClickSend != null)
            {
                ClickSend(null, new ClickMoreItemEventArgs(ClickMoreType.MouseClick));
            }
            OpenFileDialog opnDlg = new OpenFileDialog();
            string strpath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
            opnDlg.InitialDirectory = strpath;
            opnDlg.Filter = "图片文件|*.bmp;*.jpg;*.jpeg;*.gif;*.png";
            opnDlg.RestoreDirectory = true;
            //设置此次默认选择类型索引为“1”
            opnDlg.FilterIndex = 1;
            if (opnDlg.ShowDialog() == DialogResult.OK)
            {
                fName = opnDlg.FileName;
                string chattime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                try
                {
                    // A time row is added only when at least 60 seconds have passed since
                    // LatestRecord. Example: last row at 10:00:00, a send at 10:00:59 adds none;
                    // at 10:01:00 a row is added and LatestRecord restarts from then.
                    if (DateTime.Now.Subtract(LatestRecord).TotalSeconds >= 60)
                    {
                        _ChatPanel.Chatpanel11.ChatListItem11 item = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.Time, chattime);
                        this._ChatPanel1.Items.Add(item);
                        LatestRecord = DateTime.Now;
                    }
                    string filename = Path.GetFileName(fName);
                    Image Loadfaild = Resources.jia_zai_shi_bai;
                    FileInfo f1 = new FileInfo(fName);
                    // Size in whole kilobytes, because the long division happens before the
                    // conversion to double. Example: 1,500,000 bytes gives 1464 and is compressed;
                    // 1,024,999 bytes gives 1000, which is not above 1000, so the file is copied
                    // unchanged.
                    double l = f1.Length / 1024;
                    Image img = Resources.jia_zai_shi_bai;

                    string id1 = Func.newGUID();
                    string tempPath = Path.Combine(Func.ChatRobotImagePath, id1);
                    if (l > 1000)
                    {
                        string visitPath = "";
                        ImageCompressTool im = new ImageCompressTool();
                        // The path read from visitPath after ImageCompress is the one shown in the
                        // bubble, queued for upload and used for the id's extension.
                        im.ImageCompress(fName, 50, tempPath, ref visitPath);

                       Loadfaild = ReadImageFile(visitPath, Resources.tu_pian_yi_shi_xiao);
                        tempPath = visitPath;
                        id1 += Path.GetExtension(tempPath);
                    }
                    else
                    {

                        // A copy keeps the original extension. If File.Copy throws, tempPath falls
                        // back to the original file, which has the same extension, so id1 is
                        // unaffected.
                        if (File.Exists(fName))
                        {
                            Loadfaild = ReadImageFile(fName, Resources.tu_pian_yi_shi_xiao);
                            tempPath += Path.GetExtension(fName);
                            try
                            {
                                File.Copy(fName, tempPath);
                            }
                            catch
                            {
                                tempPath = fName;
                            }
                           
                        }
                        else
                        {
                            // When the chosen file no longer exists, the bubble shows the
                            // load-failure image and tempPath keeps no added extension.
                            Loadfaild = Resources.jia_zai_shi_bai;
                        }

                        id1 += Path.GetExtension(tempPath);
                    }
                  
                    _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType c1=_ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.picture;
                    
                    _ChatPanel.Chatpanel11.ChatListItem11 item1 = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.Other, personimage, Loadfaild, tempPath, Func.PersonInfo.memId, c1, Func.PersonInfo.name, chattime, 1);

                    item1.Nickname = "";
                    this._ChatPanel1.RealVScrollPos = "1";
                    this._ChatPanel1.Items.Add(item1);

                    // The recent-company entry and the ClickSend sendchat notice both carry the
                    // title plus a picture marker as preview text, and the bubble's whole-second
                    // timestamp.
                    XmlHelper4.UpdateCommlyCompanyNode(Func.database, Func.MyConcerdCompanyTabelName, companyid, labeltitle.Text + ":[图片]", chattime);
                    if (ClickSend != null)
                    {
                        ClickSend(null, new ClickMoreItemEventArgs(ClickMoreType.sendchat, labeltitle.Text + ":[图片]", companyid, chattime, companyname, robotid, robotname));
                    }
                    if (!string.IsNullOrEmpty(id1))
                    {
                        // width and height come from Loadfaild, which is the image read from the
                        // file or, when the file was missing, the load-failure image.
                        Task ite = new Task(TaskType.UpLoadImage, tempPath, id1, chattime);
                        ite.width = Loadfaild.Width;
                        ite.height = Loadfaild.Height;
                        // The enqueue takes the obj lock, as the text send further down does.
                        lock (obj)
                        {
                            Question.Enqueue(ite);
                        }
                    }
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Sends the input box text: a bubble, a stored robot record, a server notice when
        /// companyid is set, a ClickSend sendchat notice and a GetAnswer task. The box is cleared
        /// only as the last step, so an exception anywhere earlier leaves the text in place, and
        /// the error is logged when Func.LogErrorWrite is set.
        /// </summary>
        private void pictureBoxsend_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                pictureBoxsend.Image = Resources.fa_song_1;
                // Empty input does nothing beyond restoring the button image.
                if (!string.IsNullOrEmpty(this.richTextBox1.Text))
                {
                    string chattime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    if (DateTime.Now.Subtract(LatestRecord).TotalSeconds >= 60)
                    {
                        _ChatPanel.Chatpanel11.ChatListItem11 item = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.Time, chattime);
                        this._ChatPanel1.Items.Add(item);
                        LatestRecord = DateTime.Now;
                    }

                    string send = richTextBox1.Text;
                    string send1 = send;
                    if (!string.IsNullOrEmpty(send))
                    {
                        // Newlines are removed for the recent-chat preview, the robot request
                        // and the answer query. The bubble still shows the original
                        // text.
                        send1 = send.Replace("\n", "");
                    }
                    _ChatPanel.Chatpanel11.ChatListItem11 item1 = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.Other, send, personimage, Func.PersonInfo.memId, Func.PersonInfo.name, chattime, 1);


             
                    List<string> listurl = new List<string>();
                    // JudgeUrl collects the URLs found in send; when there are any, their
                    // positions are attached to the bubble and the list is rebuilt in text order.
                    JudgeUrl(send, ref listurl);
                    item1.Nickname = "";
                    if (listurl.Count > 0)
                    {
                        
                        if (listurl!=null&&listurl.Count>0)
                        {
                            Dictionary<int, int> indexurl = new Dictionary<int, int>();
                            for (int i=0;i<listurl.Count;i++)
                            {
                                // Repeated URLs get distinct positions: a start already taken
                                // makes the search resume one character later. Example: in "a.com
                                // a.com" both entries first find 0, and the second moves on to 6.
                                int star1 = send.IndexOf(listurl[i]);
                                while (star1 >= 0 && indexurl.ContainsKey(star1))
                                {
                                    star1 = send.IndexOf(listurl[i], star1 + 1);
                                }
                                int lenth1 = listurl[i].Length;
                                // Each URL maps its start index to its inclusive end index in
                                // the displayed text send. A URL at 5 with length 10 maps 5 to 14.
                                indexurl.Add(star1,lenth1+star1-1);

                            }
                            // Entries are re-inserted in ascending start order, so
                            // ReleatedUrlLocationIndex and the rebuilt listurl follow their order
                            // in the text.
                            Dictionary<int, int> searchResult1 = indexurl.OrderBy(o=>o.Key).ToDictionary(o => o.Key, p => p.Value);
                            
                            item1.ReleatedUrlLocationIndex = searchResult1;
                             
                            listurl.Clear();
                            foreach (int star in searchResult1.Keys)
                            {
                                int lenth = searchResult1[star];
                                // The value is an inclusive end index, so the length is end -
                                // start + 1; the entry with start 5 and end 14 yields Substring(5,
                                // 10).
                                string url = send.Substring(star, lenth - star + 1);
                                listurl.Add(url);
                            }

                        }
                        item1.ReleatedUrl = listurl;
                    }
                    item1.Nickname = "";
                    this._ChatPanel1.RealVScrollPos = "1";
                    this._ChatPanel1.Items.Add(item1);

                    XmlHelper4.UpdateCommlyCompanyNode(Func.database, Func.MyConcerdCompanyTabelName, companyid, labeltitle.Text + ":" + send1, chattime);
                    // The stored record uses a millisecond timestamp, while the bubble and
                    // previews use chattime at whole seconds.
                    string tm1 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                    XmlHelper4.RobotChatRecord robotchatrecord = new XmlHelper4.RobotChatRecord(companyid, robotid, send, tm1,1,"","");
                    XmlHelper4.AddNewRecordToRobot(Func.robottabelname, robotchatrecord, Func.database);
                    if (!string.IsNullOrEmpty(companyid)) { 

                    DateTime  Jan1st1970 = new DateTime(1970, 1, 1, 8, 0, 0);


                    // timestamp is the milliseconds elapsed from the Jan1st1970 reference built
                    // just above to the local current time.
                    long timestamp = Convert.ToInt64((DateTime.Now - Jan1st1970).TotalMilliseconds);
                    // companyid must parse as an Int32; otherwise Convert.ToInt32 throws after the
                    // record was already stored and the bubble shown, and the catch below handles
                    // it. The payload text is read from richTextBox1 again, with newlines removed.
                    string sendmsg = JsonConvert.SerializeObject(new RobotMessageSend(richTextBox1.Text.Replace("\n", ""), Convert.ToInt32(companyid), robotid, timestamp, 1,companyname,Func.PersonInfo.token, MooduleName));

                        byte[] data = Encoding.UTF8.GetBytes(sendmsg);
                        byte[] msg = Encoding.UTF8.GetBytes("sendRobotMsg");
                        // The serialized JSON goes out as UTF-8 bytes in data, with the text
                        // sendRobotMsg as the second byte payload.
                        Service.Request(11, "MessageApp.notifyComMsg", msg, Func.PersonInfo.token, data);
                    }
                    if (ClickSend != null)
                    {
                        ClickSend(null, new ClickMoreItemEventArgs(ClickMoreType.sendchat, labeltitle.Text + ":" + send1,companyid, chattime, companyname, robotid, robotname));
                    }
                    lock (obj)
                    {
                        // GetAnswer is queued with the newline-free text, so the answer lookup
                        // uses the same question text as the previews.
                        Task ite = new Task(TaskType.GetAnswer, send1);
                        Question.Enqueue(ite);
                    }

                    richTextBox1.Text = "";
                }
               
            }
            catch(System.Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   pictureBoxguanzhu_MouseClick:" + ex.Message);
                }
            }
             
        }

        

        /// <summary>
        /// Clicking the input box focuses it and raises the MouseClick notice through ClickSend.
        /// </summary>
        private void richTextBox1_MouseClick(object sender, MouseEventArgs e)
        {
            this.richTextBox1.Focus();
            if (ClickSend != null)
            {
                ClickSend(null, new ClickMoreItemEventArgs(ClickMoreType.MouseClick));
            }

        }

        
        /// <summary>
        /// With defaultnimage set, fixed icons are used for every state. Otherwise moduleimage is
        /// scaled to 30 by 30 at 32-bit depth through an ImageList, passed to HandleImage with
        /// white, then copied into a Bitmap and given to BrightnessP with k = 20 for hover. Any
        /// exception while building it is ignored, leaving the previous image shown.
        /// </summary>
        private void pictureBoxmodule_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                if (defaultnimage)
                {
                    pictureBoxmodule.Image = Resources.mo_reng_mo_kuai_2_icon;
                    return;
                }
                ImageList imgList = new ImageList();
                imgList.ImageSize = new Size(30, 30);
                imgList.ColorDepth = ColorDepth.Depth32Bit;
                imgList.Images.Add("0", moduleimage);
                Image image1 = imgList.Images["0"];
                image1 = HandleImage(image1, Color.White);
                Bitmap image = new Bitmap(image1);
                int k = 20;
                BrightnessP(image, k);


                pictureBoxmodule.Visible = true;
                pictureBoxmodule.Image = image;

                this.Cursor = Cursors.Hand;
            }
            catch
            {

            }

        }

        /// <summary>
        /// The resting state uses the same scaled image without the BrightnessP step.
        /// </summary>
        private void pictureBoxmodule_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (defaultnimage)
            {
                pictureBoxmodule.Image = Resources.mo_reng_mo_kuai_1_icon;
                return;
            }


            ImageList imgList = new ImageList();
            imgList.ImageSize = new Size(30, 30);
            imgList.ColorDepth = ColorDepth.Depth32Bit;
            imgList.Images.Add("0", moduleimage);
            Image image1 = imgList.Images["0"];
            image1 = HandleImage(image1, Color.White);
            pictureBoxmodule.Image = image1;
        }

        /// <summary>
        /// The pressed state uses the hover pipeline with k = -20 instead of 20.
        /// </summary>
        private void pictureBoxmodule_MouseDown(object sender, MouseEventArgs e)
        {
            if (defaultnimage)
            {
                pictureBoxmodule.Image = Resources.mo_reng_mo_kuai_3_icon;
                return;
            }
            ImageList imgList = new ImageList();
            imgList.ImageSize = new Size(30, 30);
            imgList.ColorDepth = ColorDepth.Depth32Bit;
            imgList.Images.Add("0", moduleimage);
            Image image1 = imgList.Images["0"];
            image1 = HandleImage(image1, Color.White);
            Bitmap image = new Bitmap(image1);


            int k = -20;
            BrightnessP(image, k);

            pictureBoxmodule.Visible = true;
            pictureBoxmodule.Image = image;
        }

        /// <summary>
        /// Sets chrompath to a browser path for module pages, or to an empty string when none is
        /// usable, in which case the user is asked to install what is missing. Off XP, if
        /// Func.InstallVCRunTime returns false the user is offered vcredist_x86.exe from
        /// Func.SOLNOTRAExePath; otherwise Func.ChromeExePath is returned without a file check. On
        /// XP, the chrome path and then the TSBrowser path from Func.CheckChrome are tried, and
        /// ClickSend gets DownGooleChrome if neither exists and the user agrees.
        /// </summary>
        void JudgeInstalledBrowerRequired(ref string chrompath)
        {
            chrompath = "";
            if (!Func.IsXp)
            {

                if (!Func.InstallVCRunTime())
                {
                    // From a worker thread the dialog is shown through Invoke, which waits until
                    // it closes; chrompath stays empty in this case too.
                    if (this.InvokeRequired)
                    {

                        this.Invoke(new EventHandler(delegate
                        {
                            CommonTiShiKuang common = new CommonTiShiKuang("检测到您的系统未安装VC2015及以上运行库,是否需要安装？", 6);
                            common.StartPosition = FormStartPosition.Manual;
                            // The dialog is centred on the control's third ancestor, which is also
                            // cast to MainForm for Owner; the cast throws if that ancestor is of
                            // another type. Example: ancestor Left 100 and Width 800 with dialog
                            // Width 400 give x = 100 + (800 - 400) / 2 = 300.
                            common.Location = new Point(this.Parent.Parent.Parent.Left + (this.Parent.Parent.Parent.Width - common.Width) / 2, this.Parent.Parent.Parent.Top + (this.Parent.Parent.Parent.Height - common.Height) / 2);
                            common.Owner = (MainForm)this.Parent.Parent.Parent;
                            if (common.ShowDialog() == DialogResult.OK)
                            {
                                System.Diagnostics.Process.Start(Path.Combine(Func.SOLNOTRAExePath, "vcredist_x86.exe"));
                            }
                        }));
                        return;
                    }
                    CommonTiShiKuang common1 = new CommonTiShiKuang("检测到您的系统未安装VC2015及以上运行库,是否需要安装？", 6);
                    common1.StartPosition = FormStartPosition.Manual;
                    common1.Location = new Point(this.Parent.Parent.Parent.Left + (this.Parent.Parent.Parent.Width - common1.Width) / 2, this.Parent.Parent.Parent.Top + (this.Parent.Parent.Parent.Height - common1.Height) / 2);
                    common1.Owner = (MainForm)this.Parent.Parent.Parent;
                    if (common1.ShowDialog() == DialogResult.OK)
                    {
                        System.Diagnostics.Process.Start(Path.Combine(Func.SOLNOTRAExePath, "vcredist_x86.exe"));
                    }
                    return;
                }
                chrompath = Func.ChromeExePath;
                return;
            }
            else
            {
                // A CheckChrome result is accepted only if the file exists on disk.
                chrompath = Func.CheckChrome("chrome");
                if (string.IsNullOrEmpty(chrompath) || !System.IO.File.Exists(chrompath))
                {
                    chrompath = Func.CheckChrome("TSBrowser");
                    if (string.IsNullOrEmpty(chrompath) || !System.IO.File.Exists(chrompath))
                    {
                        chrompath = "";
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new EventHandler(delegate
                            {
                                CommonTiShiKuang common = new CommonTiShiKuang("检测到您的系统未安装Google Chrome浏览器,是否需要安装？", 6);
                                common.StartPosition = FormStartPosition.Manual;
                                common.Location = new Point(this.Parent.Parent.Parent.Left + (this.Parent.Parent.Parent.Width - common.Width) / 2, this.Parent.Parent.Parent.Top + (this.Parent.Parent.Parent.Height - common.Height) / 2);
                                common.Owner = (MainForm)this.Parent.Parent.Parent;
                                if (common.ShowDialog() == DialogResult.OK)
                                {
                                    if (ClickSend != null)
                                    {
                                        ClickSend(this, new ClickMoreItemEventArgs(ClickMoreType.DownGooleChrome, false));
                                    }
                                }
                            }));
                            return;
                        }
                        CommonTiShiKuang common1 = new CommonTiShiKuang("检测到您的系统未安装Google Chrome浏览器,是否需要安装？", 6);
                        common1.StartPosition = FormStartPosition.Manual;
                        common1.Location = new Point(this.Parent.Parent.Parent.Left + (this.Parent.Parent.Parent.Width - common1.Width) / 2, this.Parent.Parent.Parent.Top + (this.Parent.Parent.Parent.Height - common1.Height) / 2);
                        common1.Owner = (MainForm)this.Parent.Parent.Parent;
                        if (common1.ShowDialog() == DialogResult.OK)
                        {
                            if (ClickSend != null)
                            {
                                ClickSend(this, new ClickMoreItemEventArgs(ClickMoreType.DownGooleChrome, false));
                            }
                        }
                        return;
                    }
                }
            }
           

        }

        /// <summary>
        /// After restoring the resting icon, queues a GetModule task only if a browser path was
        /// found. info joins m_ModuleUrl, companyid, the member id and robotid with commas. rawurl
        /// is m_ModuleUrl itself when it contains http, otherwise Func.AddUrl followed by it, and
        /// the task also carries chrompath.
        /// </summary>
        private void pictureBoxmodule_MouseUp(object sender, MouseEventArgs e)
        {
            if (defaultnimage)
            {
                pictureBoxmodule.Image = Resources.mo_reng_mo_kuai_1_icon;
            }
            else
            {
                ImageList imgList = new ImageList();
                imgList.ImageSize = new Size(30, 30);
                imgList.ColorDepth = ColorDepth.Depth32Bit;
                imgList.Images.Add("0", moduleimage);
                Image image1 = imgList.Images["0"];
                image1 = HandleImage(image1, Color.White);
                pictureBoxmodule.Visible = true;
                pictureBoxmodule.Image = image1;
            }
            string chrompath="";
            JudgeInstalledBrowerRequired(ref chrompath);
            if (!string.IsNullOrEmpty(chrompath))
            {
                string info = m_ModuleUrl + "," + this.companyid + "," + Func.PersonInfo.memId + "," + this.robotid;
                Task ite = new Task(TaskType.GetModule, info);
                string rawurl = "app/veldabex-cloud-system/dist/index.html#/cloud_service";
                if (m_ModuleUrl.Contains("http") || m_ModuleUrl.Contains("https"))
                {
                    rawurl = m_ModuleUrl;
                }
                else
                {
                    rawurl = Func.AddUrl + m_ModuleUrl;
                }
                ite.rawurl = rawurl;
                ite.chromepath = chrompath;
                Question.Enqueue(ite);
            }
           
        }
        /// <summary>
        /// Copies the input box selection if there is one, otherwise the chat panel's selected
        /// text. Text containing the image marker is copied as an image: the first six characters,
        /// the marker's length, are dropped and the rest is taken as a file name under
        /// Func.ChatRobotImagePath.
        /// </summary>
        private void 复制ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string cont="";
            if (!string.IsNullOrEmpty(richTextBox1.SelectedText))
            {
                cont = richTextBox1.SelectedText;
            }
            else
            {
                cont = _ChatPanel1.SelectText;
            }
            if (cont.Contains("[复制图片]"))
            {
                string filename = cont.Substring(6);
                string path1 = Path.Combine(Func.ChatRobotImagePath, filename);
                // This is a CF_HTML block whose header offsets are computed from the UTF-8 byte
                // lengths of its parts.
                string source = "SourceURL:file:///C:/Develop/ADITALL/MIXER/playerAS3/bin/sharp-copy-test.html\r\n";
                string pre = "<html>\r\n" + "<body>\r\n" + "<!--StartFragment-->";
                // Backslashes become forward slashes for the file URL. Offsets count UTF-8 bytes
                // because a path with non-ASCII characters takes more bytes than characters.
                string frag = string.Format("<img src=\"file:///{0}\" />", path1.Replace("\\", "/"));
                string post = "<!--EndFragment-->\r\n" + "</body>\r\n" + "</html>";
                // The header is measured with eight-digit zero fields because D8 later writes each
                // offset in exactly eight digits, so the measured and final header lengths agree.
                // pre and post are 36 bytes each, so startFrag = startHtml + 36, endFrag adds the
                // img tag's bytes and endHtml = endFrag + 36.
                int startHtml = Encoding.UTF8.GetByteCount("Version:0.9\r\nStartHTML:00000000\r\nEndHTML:00000000\r\nStartFragment:00000000\r\nEndFragment:00000000\r\n" + source);
                int startFrag = startHtml + Encoding.UTF8.GetByteCount(pre);
                int endFrag = startFrag + Encoding.UTF8.GetByteCount(frag);
                int endHtml = endFrag + Encoding.UTF8.GetByteCount(post);
                string html = string.Format("Version:0.9\r\nStartHTML:{0:D8}\r\nEndHTML:{1:D8}\r\nStartFragment:{2:D8}\r\nEndFragment:{3:D8}\r\n", startHtml, endHtml, startFrag, endFrag) + source + pre + frag + post;



                // Clearing first drops any earlier clipboard contents; the block is then stored in
                // the Html format only.
                Clipboard.Clear();
                Clipboard.SetText(html, TextDataFormat.Html);
            }
            else
            {


                // Plain text is copied as a string data object after clearing the clipboard.
                Clipboard.Clear();

                Clipboard.SetDataObject(cont);
            }

        }
    }
}
