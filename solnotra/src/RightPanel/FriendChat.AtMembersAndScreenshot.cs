/*
 * Extends the friend and group chat control with three jobs: refreshing group-member data when
 * someone is @-mentioned, tracking popup windows, and sending screenshots. UpdateAtGroupMember
 * writes member names to the database and then, on the UI thread, refreshes and repositions the
 * member popup (form1) while the caret follows an '@'. GetRegion and HideRightListGroupMember work
 * on form1 and expressionform, the same popup fields the mention code uses. JieTuSend adds the
 * picture to the chat list, saves summary and history records, starts an asynchronous upload, and
 * raises ClickSend.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Media;

using System.Drawing.Drawing2D;
using System.Drawing.Imaging;


using System.Management;
using OMCS.Passive;
using solnotra.RightPanel;
using CCWin;
using DevComponents.DotNetBar.Controls;
using solnotra.Tool;
 
using MessageBox = System.Windows.Forms.MessageBox;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;

namespace solnotra.RightPanel
{
    public partial class FriendChat : UserControl   //好友聊天窗口的控件
    {
        #region 我@圈子的成员时，修改Database中对应的数据

        /// <summary>
        /// The database update runs only when success is true, but the popup refresh runs in both
        /// cases, because success is also passed to form1. Any exception, including one from an
        /// empty caret prefix, is swallowed by the empty catch.
        /// </summary>
        public void UpdateAtGroupMember(string groupid, bool success, List<Func.MemberList> ss)
        {
            try
            {
                Boolean relocation = false;//是否重新定位listgroupmember位置，因为new和update在显示连续@时有冲突
                if (success == true)//如果修改成功
                {
                    string memids = ""; string name_v1s = ""; string notes = ""; string gnotes = ""; //昵称
                    // Joins each field in member order with commas, so the four strings stay
                    // aligned by position; members A and B give "A,B". An empty list leaves all
                    // four strings empty.
                    for (int i = 0; i < ss.Count; i++)//遍历
                    {
                        if (i == 0)
                        {
                            memids = ss[i].memId;
                            name_v1s = ss[i].name;
                            notes = ss[i].note;
                            gnotes = ss[i].gnote;
                        }
                        else
                        {
                            memids = memids + "," + ss[i].memId;
                            name_v1s = name_v1s + "," + ss[i].name;
                            notes = notes + "," + ss[i].note;
                            gnotes = gnotes + "," + ss[i].gnote;
                        }
                    }
                    //修改昵称数据库
                    XmlHelper4.UpdateGroupDeatilInfo(Func.GroupAndCompanyMemberInfo, Func.database, memid, memids, name_v1s, notes, gnotes);//修改群成员昵称  
                }
                // Control members must be touched on the UI thread, so calls from other threads
                // are marshalled through Invoke. Both branches run the same logic.
                if (this.InvokeRequired == true)
                {
                    //开始修改
                    this.Invoke(new EventHandler(delegate
                    {
                        string beforstr = chatBox1.Text.Substring(0, chatBox1.SelectionStart);//需要进行光标定位

                        // The popup refreshes only for this chat's group, when the character just
                        // before the caret is '@' and form1 is still alive. If the caret is at
                        // position 0, beforstr is empty, Last throws, and the catch ends the call.
                        if (groupid == memid && !string.IsNullOrEmpty(chatBox1.Text) && beforstr.Last() == '@' && form1 != null && !form1.IsDisposed)
                        {
                            // form1 reports through the ref flag whether it must be moved. The
                            // anonymous delegate shares the captured local with the outer method.
                            form1.UpdateAtGroupMember(success, ss, ref relocation);
                            if (relocation == true)
                            {
                                //将群成员窗口置于输入栏上方
                                Point point_in_rtfSend = chatBox1.GetPositionFromCharIndex(chatBox1.TextLength - 1);//获得输入框中光标所在位置
                                Point point_in_lowest_window = chatBox1.PointToScreen(new Point(point_in_rtfSend.X, point_in_rtfSend.Y));
                                // Places the popup 10 pixels right of the last character, with its
                                // bottom edge at that character's top. For example, a screen point
                                // of (300, 500) and a popup height of 200 give a location of (310,
                                // 300).
                                form1.Location = new Point(point_in_lowest_window.X + 10, point_in_lowest_window.Y - form1.Height);//位置错误要修改位置
                            }
                        }
                    }));
                }
                else
                {
                    string beforstr = chatBox1.Text.Substring(0, chatBox1.SelectionStart);//需要进行光标定位

                    if (groupid == memid && !string.IsNullOrEmpty(chatBox1.Text) && beforstr.Last() == '@' && form1 != null && !form1.IsDisposed)
                    {
                        form1.UpdateAtGroupMember(success, ss, ref relocation);
                        if (relocation == true)
                        {
                            //将群成员窗口置于输入栏上方
                            Point point_in_rtfSend = chatBox1.GetPositionFromCharIndex(chatBox1.TextLength - 1);//获得输入框中光标所在位置
                            Point point_in_lowest_window = chatBox1.PointToScreen(new Point(point_in_rtfSend.X, point_in_rtfSend.Y));
                            form1.Location = new Point(point_in_lowest_window.X + 10, point_in_lowest_window.Y - form1.Height);//位置错误要修改位置
                        }
                    }
                }
            }
            catch
            {
                ;
            }

        }
        #endregion
        /// <summary>
        /// Both setters here act only when the id matches this chat's memid, so a broadcast to
        /// every open chat changes only the intended one.
        /// </summary>
        public void SetTempChat(string memid1, bool IsTemp1)
        {
            if (memid == memid1)
            {
                IsTemp = IsTemp1;
            }
        }
        /// <summary>
        /// Write-only; the value goes straight to the chat panel's EnterFocus.
        /// </summary>
        public bool FocusEnabled
        {
            set
            {
                _ChatPanel1.EnterFocus = value;
            }
        }
        public void SetQueryFinish(string memid1,bool QueryFinish1)
        {
            if (memid == memid1)
            {
                QueryFinish = QueryFinish1;
            }
        }
        /// <summary>
        /// When both popups are alive, expressionform's bounds win because they are assigned last.
        /// When neither is alive, an empty rectangle is returned. rect1 is not read or written.
        /// </summary>
        public Rectangle GetRegion(ref Rectangle rect1)
        {
            Rectangle rects = new Rectangle(0,0,0,0);
            if (form1 != null && !form1.IsDisposed)
            {
                rects = new Rectangle(form1.Left, form1.Top, form1.Width, form1.Height);
            }
            if (expressionform != null && !expressionform.IsDisposed)
            {
                rects = new Rectangle(expressionform.Left, expressionform.Top, expressionform.Width, expressionform.Height);
            }
            return rects;
        }

        /// <summary>
        /// 隐藏右侧群客户端面板 group_clientmem.cs
        /// </summary>
        public void HideRightListGroupMember()
        {
            try
            {
                if (form1 != null && !form1.IsDisposed)
                {
                    // form1 is closed and set to null, so later checks see no popup.
                    // expressionform is only hidden and stays available for reuse.
                    form1.Close();
                    form1 = null;
                }

                if (expressionform != null && !expressionform.IsDisposed)
                {
                    expressionform.Hide();
                }
            }
            catch
            {
                ;
            }
        }

        /// <summary>
        /// 截图发送
        /// </summary>
        /// <param name="img"></param>
        public void JieTuSend(Image img,string ImagePath)//点击发送按钮的时候触发 发过去的图片显示完整尺寸
        {
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");

            // A centred time line is added only when 60 seconds or more have passed since
            // LatestRecord. Reformatting now drops its milliseconds.
            if (DateTime.Now.Subtract(LatestRecord).TotalSeconds >= 60)
            {
                var listItem1 = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.OnlyCenterText, Convert.ToDateTime(now).ToString("yyyy-MM-dd HH:mm:ss"));
                _ChatPanel1.Items.Add(listItem1);
                LatestRecord = DateTime.Now;
            }

            _ChatPanel1.RealVScrollPos = "1";
            string picturename = Path.GetFileName(ImagePath);
            var scr = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.SentPictureContent;
            var listItem = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.Left, personimage, img, picturename, Func.PersonInfo.memId, scr, Func.PersonInfo.name, now, -1);
            listItem.Nickname = "";
            _ChatPanel1.Items.Add(listItem);
            //更新数据库
            if (IsTemp)//临时会话
            {
                // The conversation summary stores the generic "[图片]" marker. The history records
                // below embed the file name inside the marker.
                XmlHelper4.UpdateTempCommonlyFriend(Func.GroupAndPersonInfoTabelName, Func.database, memid, "[图片]", now);
            }
            else//普通群或者好友会话
            {
                XmlHelper4.UpdateCommonyFriend(Func.GroupAndPersonInfoTabelName, Func.database, memid, "[图片]", now);
            }

            if (IsQun)//给群添加老记录与数据库
            {
                XmlHelper4.GroupChatRecord groupchatrecord = new XmlHelper4.GroupChatRecord(memid, Func.PersonInfo.memId, Func.PersonInfo.name, "[图片"+picturename+"]", now, "-1", "", "", "");
                XmlHelper4.AddNewRecrdToGroup(Func.grouptabelname, Func.database, groupchatrecord);
            }
            else//给好友添加聊天记录
            {
                //更新数据库
                XmlHelper4.PersonChatRecord personchatrecord = new XmlHelper4.PersonChatRecord(memid, "[图片" + picturename + "]", now, 1, "0");
                XmlHelper4.AddNewRecordToPerson(Func.persontabelname, Func.database, personchatrecord);
            }
            // The upload is queued only when the path yields a file name. It goes through the
            // delegate's BeginInvoke, so Query.QueryResult runs without blocking the UI thread,
            // and the image size travels with the task.
            if (!string.IsNullOrEmpty(picturename))
            {
                object ms = new Task(TaskType.UpLoadImage, ImagePath, "", picturename, now, "");
                (ms as Task).IsQun = IsQun;
                (ms as Task).recever = memid;
                (ms as Task).width = img.Width;
                (ms as Task).height = img.Height;
                QueryHandler query = new QueryHandler(Query.QueryResult);
                query.BeginInvoke(ms as Task, null, null);
            }
            // Listeners receive the summary text along with the IsQun and IsTemp flags, so they
            // can update the matching conversation list.
            if (ClickSend != null)
            {
                About.ClickMoreItemEventArgs ss = new About.ClickMoreItemEventArgs(About.ClickMoreType.FriendChat, "[图片]", memid, now, nickname);
                ss.IsQun = IsQun;
                ss.IsTemp = IsTemp;
                ClickSend(null, ss);
            }
        }
    }
}
