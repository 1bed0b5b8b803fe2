/*
 * Keeps one open conversation view in step with events that arrive for it, and drives the
 * remote-desktop side panel. Most public update methods first compare the incoming member id with
 * this view's memid and return for other conversations, then change _ChatPanel1 or the title,
 * using Invoke to reach the UI thread when called from another thread. OpenRemote starts a remote
 * request: it connects the multimedia manager once, records RemoteID, shows the side panel through
 * UpdateRemoteDesk and sends a "remote=" JSON message to the peer. EndRemoteDesk clears RemoteID
 * and Func.Control, restores the normal layout through CloseRemoteDesk, and then either notifies
 * the peer or shows the supplied text as a toast.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;
using AForge.Video.DirectShow;
using static solnotra.CustomControl.ScreenShotControl;
using solnotra.CustomControl;
using solnotra.Properties;
using JustLib.Controls;
using DevComponents.DotNetBar.Controls;
using System.Drawing.Text;
using static solnotra.Func;
using _CustomChatPanel;

/// <summary>
/// 多人飞客右侧聊天窗体
/// </summary>

namespace solnotra.RightPanel
{
    public partial class FriendChat : UserControl
    {
        public event ClickEventHandler ClickSend;

        /// <summary>
        /// Ends the current remote-desktop session on this view. Any exception, from the layout
        /// code or from the send, is swallowed, so the caller gets no sign of failure.
        /// </summary>
        public void EndRemoteDesk(object sender, About.ClickMoreItemEventArgs e)
        {
            try
            {
                // Clearing RemoteID is what lets OpenRemote start a new session, since it refuses
                // while RemoteID is non-empty.
                RemoteID = "";
                Func.Control = false;
                CloseRemoteDesk();
                // An empty submitcontent makes this side tell the peer that the session ended.
                // Non-empty text is only shown locally and nothing is sent.
                if (string.IsNullOrEmpty(e.submitcontent))
                {
                    // Builds the same envelope OpenRemote sends, but with type "5" instead of "0"
                    // or "1": "remote=" plus the JSON request, wrapped in a SendMessagePara
                    // addressed to memid, then encoded as UTF-8 bytes.
                    Func.RemoteRequestPara remote = new Func.RemoteRequestPara(PersonInfo.memId, "5");
                    string content = "remote=" + JsonConvert.SerializeObject(remote);
                    string messagedata = JsonConvert.SerializeObject(new SendMessagePara("0", memid, content, PersonInfo.token));
                    byte[] data = System.Text.Encoding.UTF8.GetBytes(messagedata);

                    byte[] temp = System.Text.Encoding.UTF8.GetBytes("sendMsg");
                    Service.Request(11, "MessageApp.ChatSendMsg", temp, Func.PersonInfo.token, data);
                }
                else if (!string.IsNullOrEmpty(e.submitcontent))
                {
                    // The text itself is the message, shown as a short toast over the lower left
                    // of the chat.
                    ShowCommonTiShi(e.submitcontent);
                }
            }
            catch
            {
            }
        }

        //更新发送人头像，可能是群成员转换为好友
        public void UpdateSenderHeadImage(string sendermemid, Image img)
        {
            // Set whenever at least one item's head image changes, so that the panel is repainted
            // only when something actually changed.
            bool isupdatesuccess = false;
            // In a group, each message item carries its own sender id, so every item whose Memid
            // matches gets the new image. Items from other members keep theirs.
            if (IsQun)
            {
                if (_ChatPanel1.Items != null && _ChatPanel1.Items.Count > 0)
                {
                    for (int i = 0; i < _ChatPanel1.Items.Count; i++)
                    {
                        if ((_ChatPanel1.Items[i].Memid == sendermemid))
                        {
                            _ChatPanel1.Items[i].HeadImage = img;
                            isupdatesuccess = true;
                        }
                    }
                }
            }
            else
            {
                // In a one-to-one chat the items are matched by direction, not by id. The friend's
                // image is stored in friendimage and applied to every Incoming item.
                if (memid == sendermemid)
                {
                    friendimage = img;
                    if (_ChatPanel1.Items != null && _ChatPanel1.Items.Count > 0)
                    {
                        for (int i = 0; i < _ChatPanel1.Items.Count; i++)
                        {
                            // Every Incoming item is assumed to come from the single friend, so no
                            // per-item id check is needed here.
                            if (_ChatPanel1.Items[i].messageType == _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Incoming)
                            {
                                _ChatPanel1.Items[i].HeadImage = img;
                                isupdatesuccess = true;
                            }
                        }
                    }
                }
                else if (sendermemid == Func.PersonInfo.memId)
                {
                    // The user's own image goes onto every Outgoing item. A sender that is neither
                    // the friend nor the user changes nothing.
                    if (_ChatPanel1.Items != null && _ChatPanel1.Items.Count > 0)
                    {
                        for (int i = 0; i < _ChatPanel1.Items.Count; i++)
                        {
                            if (_ChatPanel1.Items[i].messageType == _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Outgoing)
                            {
                                _ChatPanel1.Items[i].HeadImage = img;
                                isupdatesuccess = true;
                            }
                        }
                    }
                }
            }

            // Only the repaint is marshalled to the UI thread; the image assignments above run on
            // the calling thread.
            if (isupdatesuccess)
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        this._ChatPanel1.Invalidate();
                    }));
                }
                else
                {
                    this._ChatPanel1.Invalidate();
                }
            }
        }

        public void UpdateContentShareImage(string memid1, Image img, string msgid)
        {
            // Share images for other conversations are ignored here.
            if (memid != memid1)
            {
                return;
            }

            // Clearing first leaves "1" as the only key. Reading the image back gives the
            // ImageList's own copy, sized to its ImageSize, so the panel receives an image of a
            // fixed size rather than the original.
            imageList2.Images.Clear();
            imageList2.Images.Add("1", img);
            img = imageList2.Images["1"];
            _ChatPanel1.UpdateContentShareImage(img, msgid);
        }

        public void UpdateCardImage(string memid1, Image img, string msgid)
        {
            if (memid != memid1)
            {
                return;
            }
        }

        public void UpdateSendMessageStatue(string memid1, int success, string msgid, string newmsgid)
        {
            if (memid != memid1)
            {
                return;
            }
            // UpdateSendMessageSuccess is called on the UI thread, with the local msgid and the
            // newmsgid passed on unchanged.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    _ChatPanel1.UpdateSendMessageSuccess(success, msgid, newmsgid);
                }));
            }
            else
            {
                _ChatPanel1.UpdateSendMessageSuccess(success, msgid, newmsgid);
            }
        }

        /// <summary>
        /// Stores the new name in the field that fits the chat kind (m_GroupName for a group,
        /// nickname for a friend), then refreshes the title.
        /// </summary>
        public void SetNickName(string memid1, string name)
        {
            if (memid != memid1)
            {
                return;
            }
            if (IsQun)
            {
                m_GroupName = name;
            }
            else
            {
                nickname = name;
            }
            // The title strip is repainted only when the displayed name really changes. Only the
            // top 50 pixels are invalidated, the header band above the divider drawn at y = 50.
            if (TitleName != name)
            {
                TitleName = name;
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        Rectangle rec = new Rectangle(0, 0, Width, 50);
                        this.Invalidate(rec);
                    }));
                }
                else
                {
                    Rectangle rec = new Rectangle(0, 0, Width, 50);
                    this.Invalidate(rec);
                }
            }
        }

        /// <summary>
        /// Unlike SetNickName this compares against m_GroupName rather than TitleName, and updates
        /// the group name and the title together, repainting the same 50-pixel header band.
        /// </summary>
        public void UpadteGroupName(string memid1, string name)
        {
            if (memid != memid1)
            {
                return;
            }
            if (m_GroupName != name)
            {
                m_GroupName = name;
                TitleName = name;
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        Rectangle rec = new Rectangle(0, 0, Width, 50);
                        this.Invalidate(rec);

                    }));
                }
                else
                {
                    Rectangle rec = new Rectangle(0, 0, Width, 50);
                    this.Invalidate(rec);
                }
            }
        }

        /// <summary>
        /// Fills in media content for an existing message, identified by msgid, once the image,
        /// voice length or file path is known. Message types outside the listed ones are ignored.
        /// </summary>
        public void UpdateConetntImageOrVoice(NewMessageType type,string memid1, string msgid, Image img,int voicetime, string fullpath)
        {
            if (memid != memid1)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    // Business-card images are first scaled through imageList2, as in
                    // UpdateContentShareImage, and the list is cleared again afterwards. The
                    // return exits only the delegate, not the outer method.
                    if (type == NewMessageType.AddBussinessCard)
                    {
                        imageList2.Images.Clear();
                        imageList2.Images.Add("1", img);
                        img = imageList2.Images["1"];
                        _ChatPanel1.UpdateConetntImageOrVoice(msgid, img, voicetime, fullpath);
                        imageList2.Images.Clear();
                        return;
                    }
                    else if (type == NewMessageType.AddImage || type == NewMessageType.AddLocation || type == NewMessageType.AddVoice
                    || type == NewMessageType.AddVideo || type == NewMessageType.AddFile)
                    {
                        // Image, location, voice, video and file updates pass the image unchanged,
                        // together with voicetime and fullpath.
                        _ChatPanel1.UpdateConetntImageOrVoice(msgid, img, voicetime, fullpath);
                    }
                }));
            }
            else
            {
                // Same branching as the Invoke path above, run directly when already on the UI
                // thread.
                if (type == NewMessageType.AddBussinessCard)
                {
                    imageList2.Images.Clear();
                    imageList2.Images.Add("1", img);
                    img = imageList2.Images["1"];
                    _ChatPanel1.UpdateConetntImageOrVoice(msgid, img, voicetime, fullpath);
                    imageList2.Images.Clear();
                    return;
                }
                else if (type == NewMessageType.AddImage || type == NewMessageType.AddLocation || type == NewMessageType.AddVoice
                || type == NewMessageType.AddVideo || type == NewMessageType.AddFile)
                {
                    _ChatPanel1.UpdateConetntImageOrVoice(msgid, img, voicetime, fullpath);
                }
            }
        }

        /// <summary>
        /// 显示一般提示框对话框
        /// </summary>
        /// <param name="text"></param>
        void ShowCommonTiShi(string text)
        {
            // Shows a 186×34 toast near the bottom left of the chat area; the toast is placed in
            // screen coordinates by walking three parent levels.
            try
            {
                // The position below reads Parent.Parent.Parent, so without three levels of
                // containers no toast is shown at all.
                if ((this.Parent == null) || (this.Parent.Parent == null) || (this.Parent.Parent.Parent == null))
                {
                    return;
                }

                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        Point pt = new Point(30, this.Height - 60);
                        TiShikuag f = new TiShikuag() { StartPosition = FormStartPosition.Manual, Size = new Size(186, 34) };
                        f.SetTitle(text);
                        // The great-grandparent's Left and Top are used as the screen origin, and
                        // the grandparent's and parent's offsets are added on top. Example: origin
                        // (100, 200), grandparent at (60, 0), parent at (0, 0), Height 600 gives X
                        // = 100+60+0+1+30 = 191 and Y = 200+0+600−60 = 740. The parent's Y offset
                        // is not added.
                        f.Location = new Point(this.Parent.Parent.Parent.Left + this.Parent.Parent.Location.X + this.Parent.Location.X + 1 + 30,
                        this.Parent.Parent.Parent.Top + this.Parent.Parent.Location.Y + this.Height - 60);
                        f.Show();
                    }));
                }
                else
                {
                    Point pt = new Point(30, this.Height - 60);
                    TiShikuag f = new TiShikuag() { StartPosition = FormStartPosition.Manual, Size = new Size(186, 34) };
                    f.SetTitle(text);
                    f.Location = new Point(this.Parent.Parent.Parent.Left + this.Parent.Parent.Location.X + this.Parent.Location.X + 1 + 30,
                    this.Parent.Parent.Parent.Top + this.Parent.Parent.Location.Y + this.Height - 60);
                    f.Show();
                }
            }
            catch (Exception em)
            {
                // Errors are written to the log only when Func.LogErrorWrite is on, prefixed with
                // an HH:mm:ss time.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   FriendChatShowCommonTiShi:" + em.Message);
                }
            }
        }

        /// <summary>
        /// Sends a remote-desktop request to the friend. When control is true the user asks to
        /// control the friend's machine; otherwise the user offers to let the friend control
        /// theirs.
        /// </summary>
        void OpenRemote(object sender, bool control)
        {
            try
            {
                // Func.ConnectRemoteServer is a shared flag, so the multimedia manager is
                // initialised only once for all chats. If initialisation throws, the flag stays
                // false and the next call tries again.
                if (Func.ConnectRemoteServer == false)
                {
                    try
                    {
                        Func.multimediaManager.Initialize(PersonInfo.memId, "", Func.RemoteServerIP, Func.RemoteServerPort);
                        Func.ConnectRemoteServer = true;
                    }
                    catch
                    {
                        ShowCommonTiShi("连接远程桌面服务器失败");
                        return;
                    }
                }
                _ChatPanel1.EnterFocus = false;

                // Only one session is allowed at a time: a non-empty RemoteID means a request or
                // session is already active in this view.
                if (!string.IsNullOrEmpty(RemoteID))
                {
                    ShowCommonTiShi("已有一个远程桌面的实例在运行");
                    return;
                }
                // The online check uses the multimedia manager's own presence data, so the manager
                // must be initialised first, as done above.
                if (Func.multimediaManager.IsUserOnline(memid) == false)
                {
                    ShowCommonTiShi("好友不在线");
                    return;
                }
                string label1Text = "";
                string label2Text = "";
                string label3Text = "";
                // RemoteID is recorded before the request is sent, which makes any further
                // OpenRemote call in this view refuse until EndRemoteDesk clears it.
                RemoteID = memid;
                Func.RemoteRequestPara remote = new Func.RemoteRequestPara(PersonInfo.memId, "0");
                // The direction sets three shared values together: Func.Control, Func.RemoteState
                // and the request type sent to the peer ("0" with state 0 to control, "1" with
                // state 1 to be controlled).
                if (control == true)
                {
                    Func.Control = true;
                    label1Text = "您正在请求远程控制";
                    // Nicknames longer than 10 characters are cut to their first 10 and followed
                    // by "..."; a 12-character name shows 10 characters plus the ellipsis.
                    if (nickname.Length > 10)
                    {
                        label2Text = nickname.Substring(0, 10) + @"...的电脑";
                    }
                    else
                    {
                        label2Text = nickname + @"的电脑";
                    }
                    label3Text = @"请等待对方回应";


                    remote.type = "0";
                    Func.RemoteState = 0;
                }
                else
                {
                    // In the offer direction Func.Control is false, which also makes
                    // UpdateRemoteDesk enable timer1.
                    Func.Control = false;
                    label1Text = "您正在请求";
                    if (nickname.Length > 10)
                    {
                        label2Text = nickname.Substring(0, 10) + @"...";
                    }
                    else
                    {
                        label2Text = nickname;
                    }
                    label3Text = @"控制您的电脑";
                    remote.type = "1";
                    Func.RemoteState = 1;
                }
                string accept = "";
                string deny = "";
                string disconnect = "";
                // Only the cancel caption is non-empty, so UpdateRemoteDesk shows the cancel
                // button and hides accept, deny and disconnect while waiting for the reply.
                string cancel = "取  消";

                // The panel is shown before the message is sent, so the waiting state is visible
                // even if the send then throws, which the outer catch swallows.
                UpdateRemoteDesk(label1Text, label2Text, label3Text, accept, deny, disconnect, cancel);

                // The envelope has the same shape as in EndRemoteDesk; only the type inside the
                // remote request differs.
                string content = "remote=" + JsonConvert.SerializeObject(remote);
                string messagedata = JsonConvert.SerializeObject(new SendMessagePara("0", memid, content, PersonInfo.token));
                byte[] data = System.Text.Encoding.UTF8.GetBytes(messagedata);
                byte[] temp = System.Text.Encoding.UTF8.GetBytes("sendMsg");
                Service.Request(11, "MessageApp.ChatSendMsg", temp, Func.PersonInfo.token, data);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the 225-pixel remote panel on the right and lays out the chat controls around it.
        /// The button shown depends on which captions are non-empty: cancel first, then accept with
        /// deny, else disconnect.
        /// </summary>
        void UpdateRemoteDesk(string label1Text, string label2Text, string label3Text, string accept, string deny, string disconnect, string cancel)
        {
            // ShowYuanCheng is set at once on the calling thread, before the layout work that may
            // run later on the UI thread.
            ShowYuanCheng = true;
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    // timer1 is enabled only when this side is not the controller (Func.Control
                    // false); it is not started for a control request.
                    if (Func.Control == false)
                    {
                        timer1.Enabled = true;
                    }
                    panelremote.Visible = true;
                    pictureBoxshu.Visible = true;
                    // A 1-pixel vertical divider from y = 51 down to the bottom, placed at the
                    // chat panel's current width.
                    pictureBoxshu.Size = new Size(1, this.Height - 51);
                    pictureBoxshu.Location = new Point(_ChatPanel1.Width, 51);
                    pictureBoxshu.SizeMode = PictureBoxSizeMode.StretchImage;

                    // The vertical stack is 50 header, chat, 36 toolbar, 72 input, 36 send row.
                    // With Width 800 and Height 600 the chat becomes 574×406 at (0, 50), the
                    // toolbar starts at 456, the input at 492 and the send row at 564.
                    int hpanelchat = this.Height - 36 - 72 - 36 - 50;
                    _ChatPanel1.Size = new Size(this.Width - 225 - 1, hpanelchat);
                    _ChatPanel1.Location = new Point(0, 50);

                    pictureBoxhengshang.Size = new Size(this.Width, 1);
                    pictureBoxhengshang.Location = new Point(0, 50);



                    // The remote panel fills the right 225 pixels below the header line. With
                    // Width 800 it sits at (575, 51), one pixel right of the 574-wide chat,
                    // leaving room for the divider.
                    panelremote.Size = new Size(225, this.Height - 51);
                    panelremote.Location = new Point(this.Width - 225, 51);

                    panellabel.Size = new Size(panelremote.Width, 57);
                    // The three-line text block is 57 high and ends 148 pixels above the panel's
                    // bottom, clearing the button area below it.
                    panellabel.Location = new Point(0, panelremote.Height - 134 - 14 - panellabel.Height);

                    panelhistory.Size = new Size(this.Width - 226, 36);
                    int hinput = 72;
                    panelhistory.Location = new Point(0, this.Height - hinput - 36 - panelhistory.Height);


                    label1.Text = label1Text;
                    label2.Text = label2Text;
                    label3.Text = label3Text;

                    // The labels are refreshed after their text changes so that their widths
                    // reflect the new text before those widths are measured.
                    int ww = label1.Width;
                    label1.Refresh();
                    label2.Refresh();
                    label3.Refresh();
                    ww = label1.Width;
                    label1.Visible = string.IsNullOrEmpty(label1Text) ? false : true;
                    label2.Visible = string.IsNullOrEmpty(label2Text) ? false : true;
                    label3.Visible = string.IsNullOrEmpty(label3Text) ? false : true;

                    // The widest of the three labels sets a shared left edge, so the lines are
                    // aligned left and centred as a block. The measurement covers hidden labels
                    // too.
                    MaxLabelLength = label1.Width;
                    if (label2.Width > MaxLabelLength)
                    {
                        MaxLabelLength = label2.Width;
                    }
                    if (label3.Width > MaxLabelLength)
                    {
                        MaxLabelLength = label3.Width;
                    }

                    // The voice recorder, when shown, is 108 high (input plus send row) and as
                    // wide as the narrowed chat.
                    if ((ShowType1 == ShowType.ShowYuYin) && this.Controls.Contains(record))
                    {
                        record.Size = new Size(_ChatPanel1.Width, 108);
                        record.Location = new Point(0, this.Height - record.Height);
                        record.Refresh();
                    }

                    // The input box is resized only in text-input mode, with an 8-pixel margin
                    // inside the 72-pixel input panel.
                    if (ShowType1 == ShowType.ShowShuru)
                    {
                        panelinput.Size = new Size(this.Width - 226, 72);
                        panelinput.Location = new Point(0, this.Height - 36 - panelinput.Height);
                        chatBox1.Size = new Size(panelinput.Width - 16, panelinput.Height - 16);
                        chatBox1.Location = new Point(8, 8);
                        chatBox1.Margin = new Padding(0);
                    }

                    //发送按钮
                    pictureBoxsend.Size = new Size(94, 30);
                    // The send button sits 6 pixels left of the remote panel's edge, and the hint
                    // label is right-aligned against it and centred vertically.
                    pictureBoxsend.Location = new Point(this.Width - 226 - pictureBoxsend.Width - 6, this.Height - 33);

                    //发送按钮左侧说明
                    labelshuoming.Location = new Point(pictureBoxsend.Location.X - labelshuoming.Width, pictureBoxsend.Location.Y + (pictureBoxsend.Height - labelshuoming.Height) / 2);


                    // Rows are 20 pixels apart inside panellabel. With a widest label of 125 the
                    // shared x is (225 − 125) / 2 = 50.
                    label1.Location = new Point((panellabel.Width - MaxLabelLength) / 2, 0);
                    label2.Location = new Point((panellabel.Width - MaxLabelLength) / 2, 20);
                    label3.Location = new Point((panellabel.Width - MaxLabelLength) / 2, 40);

                    // Default state before the caption check below; this also fixes the cancel
                    // button at 94×30.
                    panelaccept.Visible = false;
                    paneldeny.Visible = false;
                    panelcancel.Visible = true;
                    paneldisconnect.Visible = false;
                    panelcancel.Size = new Size(94, 30);
                    panelcancel.Location = new Point((panelremote.Width - panelcancel.Width) / 2, panelremote.Height - 82 - panelcancel.Height);

                    // Toolbar icons are 26×26 and spaced about 37 pixels apart from x = 12, at y =
                    // 4 inside the history bar.
                    pictureBoxshuru.Size = new Size(26, 26);
                    pictureBoxshuru.Location = new Point(12, 4);

                    pictureBoxzhaopian.Size = new Size(26, 26);
                    pictureBoxzhaopian.Location = new Point(50, 4);

                    pictureBoxpaishe.Size = new Size(26, 26);
                    pictureBoxpaishe.Location = new Point(86, 4);

                    pictureBoxyuyin.Size = new Size(26, 26);
                    pictureBoxyuyin.Location = new Point(123, 4);


                    pictureBoxbiaoqing.Size = new Size(26, 26);
                    pictureBoxbiaoqing.Location = new Point(160, 4);

                    //截图
                    screenShotControl1.Size = new Size(26, 26);
                    screenShotControl1.Location = new Point(197, 4);

                    //传文件
                    sendFile1.Size = new Size(26, 26);
                    sendFile1.Location = new Point(234, 4);

                    pictureBoxfontset.Size = new Size(26, 26);
                    pictureBoxfontset.Location = new Point(271, 4);

                    pictureBoxHistorylInfor.Size = new Size(24, 24);
                    pictureBoxHistorylInfor.Location = new Point(panelhistory.Width - 13 - pictureBoxHistorylInfor.Width, 5);


                    // Captions are checked in order, so a non-empty cancel wins even if accept is
                    // also given. Each button is centred horizontally and placed 82 pixels above
                    // the panel's bottom; deny sits 40 pixels above it.
                    if (!string.IsNullOrEmpty(cancel))
                    {
                        panelcancel.Visible = true;
                        panelaccept.Visible = false;
                        paneldeny.Visible = false;
                        paneldisconnect.Visible = false;
                        panelcancel.Location = new Point((panelremote.Width - panelcancel.Width) / 2, panelremote.Height - 82 - panelcancel.Height);
                    }
                    else if (!string.IsNullOrEmpty(accept))
                    {
                        panelcancel.Visible = false;
                        paneldisconnect.Visible = false;
                        panelaccept.Visible = true;
                        paneldeny.Visible = true;
                        panelaccept.Location = new Point((panelremote.Width - panelaccept.Width) / 2, panelremote.Height - 82 - panelaccept.Height);
                        paneldeny.Location = new Point((panelremote.Width - paneldeny.Width) / 2, panelremote.Height - 40 - paneldeny.Height);
                    }
                    else
                    {
                        // With neither cancel nor accept, only the disconnect button is shown, in
                        // the same slot as cancel.
                        panelcancel.Visible = false;
                        paneldisconnect.Visible = true;
                        panelaccept.Visible = false;
                        paneldeny.Visible = false;
                        paneldisconnect.Location = new Point((panelremote.Width - paneldisconnect.Width) / 2, panelremote.Height - 82 - paneldisconnect.Height);
                    }
                }));
            }
            else
            {
                // Same layout as the Invoke path above, run directly on the UI thread.
                if (Func.Control == false)
                {
                    timer1.Enabled = true;
                }
                panelremote.Visible = true;
                pictureBoxshu.Visible = true;
                pictureBoxshu.Size = new Size(1, this.Height - 51);
                pictureBoxshu.Location = new Point(_ChatPanel1.Width, 51);
                pictureBoxshu.SizeMode = PictureBoxSizeMode.StretchImage;

                int hpanelchat = this.Height - 36 - 72 - 36 - 50;
                _ChatPanel1.Size = new Size(this.Width - 225 - 1, hpanelchat);
                _ChatPanel1.Location = new Point(0, 50);

                pictureBoxhengshang.Size = new Size(this.Width, 1);
                pictureBoxhengshang.Location = new Point(0, 50);



                panelremote.Size = new Size(225, this.Height - 51);
                panelremote.Location = new Point(this.Width - 225, 51);

                panellabel.Size = new Size(panelremote.Width, 57);
                panellabel.Location = new Point(0, panelremote.Height - 134 - 14 - panellabel.Height);

                panelhistory.Size = new Size(this.Width - 226, 36);
                int hinput = 72;
                panelhistory.Location = new Point(0, this.Height - hinput - 36 - panelhistory.Height);


                label1.Text = label1Text;
                label2.Text = label2Text;
                label3.Text = label3Text;

                label1.Refresh();
                label2.Refresh();
                label3.Refresh();
                label1.Visible = string.IsNullOrEmpty(label1Text) ? false : true;
                label2.Visible = string.IsNullOrEmpty(label2Text) ? false : true;
                label3.Visible = string.IsNullOrEmpty(label3Text) ? false : true;

                MaxLabelLength = label1.Width;
                if (label2.Width > MaxLabelLength)
                {
                    MaxLabelLength = label2.Width;
                }
                if (label3.Width > MaxLabelLength)
                {
                    MaxLabelLength = label3.Width;
                }

                if ((ShowType1 == ShowType.ShowYuYin) && this.Controls.Contains(record))
                {
                    record.Size = new Size(_ChatPanel1.Width, 108);
                    record.Location = new Point(0, this.Height - record.Height);
                    record.Refresh();
                }

                if (ShowType1 == ShowType.ShowShuru)
                {
                    panelinput.Size = new Size(this.Width - 226, 72);
                    panelinput.Location = new Point(0, this.Height - 36 - panelinput.Height);
                    chatBox1.Size = new Size(panelinput.Width - 16, panelinput.Height - 16);
                    chatBox1.Location = new Point(8, 8);
                    chatBox1.Margin = new Padding(0);
                }

                //发送按钮
                pictureBoxsend.Size = new Size(94, 30);
                pictureBoxsend.Location = new Point(this.Width - 226 - pictureBoxsend.Width - 6, this.Height - 33);

                //发送按钮左侧说明
                labelshuoming.Location = new Point(pictureBoxsend.Location.X - labelshuoming.Width, pictureBoxsend.Location.Y + (pictureBoxsend.Height - labelshuoming.Height) / 2);


                label1.Location = new Point((panellabel.Width - MaxLabelLength) / 2, 0);
                label2.Location = new Point((panellabel.Width - MaxLabelLength) / 2, 20);
                label3.Location = new Point((panellabel.Width - MaxLabelLength) / 2, 40);

                panelaccept.Visible = false;
                paneldeny.Visible = false;
                panelcancel.Visible = true;
                paneldisconnect.Visible = false;
                panelcancel.Size = new Size(94, 30);
                panelcancel.Location = new Point((panelremote.Width - panelcancel.Width) / 2, panelremote.Height - 82 - panelcancel.Height);

                pictureBoxshuru.Size = new Size(26, 26);
                pictureBoxshuru.Location = new Point(12, 4);

                pictureBoxzhaopian.Size = new Size(26, 26);
                pictureBoxzhaopian.Location = new Point(50, 4);

                pictureBoxpaishe.Size = new Size(26, 26);
                pictureBoxpaishe.Location = new Point(86, 4);

                pictureBoxyuyin.Size = new Size(26, 26);
                pictureBoxyuyin.Location = new Point(123, 4);


                pictureBoxbiaoqing.Size = new Size(26, 26);
                pictureBoxbiaoqing.Location = new Point(160, 4);

                //截图
                screenShotControl1.Size = new Size(26, 26);
                screenShotControl1.Location = new Point(197, 4);

                //传文件
                sendFile1.Size = new Size(26, 26);
                sendFile1.Location = new Point(234, 4);

                pictureBoxfontset.Size = new Size(26, 26);
                pictureBoxfontset.Location = new Point(271, 4);

                pictureBoxHistorylInfor.Size = new Size(24, 24);
                pictureBoxHistorylInfor.Location = new Point(panelhistory.Width - 13 - pictureBoxHistorylInfor.Width, 5);


                // Label visibility is set again here; the result matches the assignments made just
                // after the refresh.
                if (string.IsNullOrEmpty(label1Text))
                {
                    label1.Visible = false;
                }
                else
                {
                    label1.Visible = true;
                }
                if (string.IsNullOrEmpty(label2Text))
                {
                    label2.Visible = false;
                }
                else
                {
                    label2.Visible = true;
                }
                if (string.IsNullOrEmpty(label3Text))
                {
                    label3.Visible = false;
                }
                else
                {
                    label3.Visible = true;
                }
                if (!string.IsNullOrEmpty(cancel))
                {
                    panelcancel.Visible = true;
                    panelaccept.Visible = false;
                    paneldeny.Visible = false;
                    paneldisconnect.Visible = false;
                    panelcancel.Location = new Point((panelremote.Width - panelcancel.Width) / 2, panelremote.Height - 82 - panelcancel.Height);
                }
                else if (!string.IsNullOrEmpty(accept))
                {
                    panelcancel.Visible = false;
                    paneldisconnect.Visible = false;
                    panelaccept.Visible = true;
                    paneldeny.Visible = true;
                    panelaccept.Location = new Point((panelremote.Width - panelaccept.Width) / 2, panelremote.Height - 82 - panelaccept.Height);
                    paneldeny.Location = new Point((panelremote.Width - paneldeny.Width) / 2, panelremote.Height - 40 - paneldeny.Height);
                }
                else
                {
                    panelcancel.Visible = false;
                    paneldisconnect.Visible = true;
                    panelaccept.Visible = false;
                    paneldeny.Visible = false;
                    paneldisconnect.Location = new Point((panelremote.Width - paneldisconnect.Width) / 2, panelremote.Height - 82 - paneldisconnect.Height);
                }
            }
        }

        /// <summary>
        /// Hides the remote panel and restores the full-width layout. Exceptions are swallowed, so
        /// a failure here leaves whatever layout was reached.
        /// </summary>
        void CloseRemoteDesk()
        {
            try
            {
                // Clearing ShowYuanCheng pairs with UpdateRemoteDesk setting it.
                ShowYuanCheng = false;
                //群聊
                if (IsQun == true)
                {
                    // Group header: two 30-pixel icons right-aligned with 10-pixel gaps. With
                    // Width 800 the group-details icon is at x = 757 and the notice icon at 717.
                    pictureBoxqunxiangqing.Size = new Size(30, 30);
                    pictureBoxqunxiangqing.Location = new Point(this.Width - pictureBoxqunxiangqing.Width - 13,
                        10);

                    pictureBoxqungonggao.Size = new Size(30, 30);
                    pictureBoxqungonggao.Location = new Point(this.Width - pictureBoxqunxiangqing.Width - 13 - 10 - pictureBoxqungonggao.Width,
                        10);

                }
                else
                {
                    // One-to-one header: four icons, each 40 pixels left of the one before. With
                    // Width 800 they sit at x = 757, 717, 677 and 637.
                    pictureBoxmingpian.Size = new Size(30, 30);
                    pictureBoxmingpian.Location = new Point(this.Width - pictureBoxmingpian.Width - 13,
                        10);

                    pictureBoxyuancheng.Size = new Size(30, 30);
                    pictureBoxyuancheng.Location = new Point(this.Width - pictureBoxmingpian.Width * 2 - 13 - 10,
                        10);

                    pictureBoxduoren.Size = new Size(30, 30);
                    pictureBoxduoren.Location = new Point(this.Width - pictureBoxmingpian.Width * 3 - 13 - 20,
                        10);

                    pictureBoxshezhi.Size = new Size(30, 30);
                    pictureBoxshezhi.Location = new Point(this.Width - pictureBoxmingpian.Width * 4 - 13 - 30,
                        10);
                }

                // Hiding the side panel and the divider gives the width back to the chat, the
                // toolbar and the input panel below.
                panelremote.Visible = false;
                pictureBoxshu.Visible = false;


                pictureBoxhengshang.Size = new Size(this.Width, 1);
                pictureBoxhengshang.Location = new Point(0, 50);

                // Same vertical stack as UpdateRemoteDesk (Height − 194 for the chat), but at full
                // width.
                int hpanelchat = this.Height - 36 - 72 - 36 - 50;
                _ChatPanel1.Size = new Size(this.Width, hpanelchat);
                _ChatPanel1.Location = new Point(0, 50);

                // The history toolbar and its horizontal line span the full width again, so the
                // history button moves back to 37 pixels from the right edge.
                panelhistory.Size = new Size(this.Width, 36);
                int hinput = 72;
                panelhistory.Location = new Point(0, this.Height  - hinput - 36 - panelhistory.Height);



                //历史小按钮
                pictureBoxHistorylInfor.Size = new Size(24, 24);
                pictureBoxHistorylInfor.Location = new Point(panelhistory.Width - 13 - pictureBoxHistorylInfor.Width, 5);

                pictureBoxshuru.Size = new Size(26, 26);
                pictureBoxshuru.Location = new Point(12, 4);

                pictureBoxzhaopian.Size = new Size(26, 26);
                pictureBoxzhaopian.Location = new Point(49, 4);

                pictureBoxpaishe.Size = new Size(26, 26);
                pictureBoxpaishe.Location = new Point(86, 4);

                pictureBoxyuyin.Size = new Size(26, 26);
                pictureBoxyuyin.Location = new Point(123, 4);


                pictureBoxbiaoqing.Size = new Size(26, 26);
                pictureBoxbiaoqing.Location = new Point(160, 4);

                //截图
                screenShotControl1.Size = new Size(26, 26);
                screenShotControl1.Location = new Point(197, 4);

                //传文件
                sendFile1.Size = new Size(26, 26);
                sendFile1.Location = new Point(234, 4);

                pictureBoxfontset.Size = new Size(26, 26);
                pictureBoxfontset.Location = new Point(271, 4);

                pictureBoxheng.Size = new Size(panelhistory.Width, 1);
                pictureBoxheng.Location = new Point(0, 0);
                pictureBoxheng.SizeMode = PictureBoxSizeMode.StretchImage;

                int chatcanshuruh = (this.Height - 50 - 2) / 2;

                // The voice recorder keeps its 108-pixel height at the bottom and takes the full
                // chat width again.
                if ((ShowType1 == ShowType.ShowYuYin) && this.Controls.Contains(record))
                {
                    record.Size = new Size(_ChatPanel1.Width, 108);
                    record.Location = new Point(0, this.Height - record.Height);
                }

                // The send button and its hint are moved only in text-input mode; in other modes
                // they keep the position set by UpdateRemoteDesk.
                if (ShowType1 == ShowType.ShowShuru)
                {
                    //发送按钮
                    pictureBoxsend.Size = new Size(94, 30);
                    // Without the remote panel the send button sits 6 pixels from the control's
                    // right edge; with Width 800 it is at x = 700.
                    pictureBoxsend.Location = new Point(this.Width - pictureBoxsend.Width - 6, this.Height - 33);

                    //发送按钮左侧说明
                    labelshuoming.Location = new Point(pictureBoxsend.Location.X - labelshuoming.Width, pictureBoxsend.Location.Y + (pictureBoxsend.Height - labelshuoming.Height) / 2);

                    panelinput.Size = new Size(this.Width, 72);
                    panelinput.Location = new Point(0, this.Height - 36 - panelinput.Height);
                    chatBox1.Size = new Size(panelinput.Width - 16, panelinput.Height - 16);
                    chatBox1.Location = new Point(8, 8);
                    chatBox1.Margin = new Padding(0);
                }
            }
            catch 
            {
            }
        }
    }
}
