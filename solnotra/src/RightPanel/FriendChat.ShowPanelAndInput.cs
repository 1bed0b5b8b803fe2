/*
 * Drives the lower half of a chat view: switching between the typed-input layout and the
 * voice-recording control, the group-member picker that opens when '@' is typed, keyboard and
 * paste handling in the input box, the remote-desktop request buttons, and sending a picked image.
 * Most handlers report back to the host only through the ClickSend event, with a ClickMoreType
 * value that says what happened. The '@' picker is held in form1 and is opened, filtered,
 * repositioned and closed by the text-change, key-down and item-click handlers together. The
 * ListAtem map of picked members is filled as members are chosen, passed out with each text
 * change, and cleared when a group chat's text becomes empty. The remote-desktop buttons share
 * static state in Func and send the same message envelope, differing only in a code string.
 */
namespace solnotra.RightPanel
{
    using _ChatPanel;
    using _ChatPanel.Chatpanel11;
    using _CUSTOM_CONTROLS;
    using static solnotra.About;
    using AForge.Video.DirectShow;
    using AxWMPLib;
    using DevComponents.DotNetBar;
    using solnotra;
    using solnotra.CustomControl;
    using solnotra.Properties;
    using solnotra.Tool;
    using ESBasic;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Linq;
    using System.Net.Mail;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using ThoughtWorks.QRCode.Codec;

    public partial class FriendChat : UserControl
    {
        /// <summary>
        /// Rebuilds the bottom area for the current ShowType1 mode. The two branches are
        /// independent checks, so any other mode leaves the controls untouched. Every add and
        /// remove is guarded by Contains, so calling this repeatedly, for example on each resize,
        /// never adds a control twice.
        /// </summary>
        private void ShowPanel()
        {
            if (this.ShowType1 == FriendChat.ShowType.ShowShuru)
            {
                // The record control may not exist yet, because it is only created the first time
                // voice mode is shown.
                if (this.record != null && this.Controls.Contains(this.record))
                {
                    this.Controls.Remove(this.record);
                }
                if (!this.Controls.Contains(this.panelinput))
                {
                    this.Controls.Add(this.panelinput);
                }
                if (!this.Controls.Contains(this.pictureBoxsend))
                {
                    this.Controls.Add(this.pictureBoxsend);
                }
                if (!this.Controls.Contains(this.labelshuoming))
                {
                    this.Controls.Add(this.labelshuoming);
                }
                // The input panel is 72 pixels high (0x48) and as wide as the view minus
                // CurrentReleatedIssueWidth. Its bottom edge sits 36 pixels (0x24) above the
                // view's bottom, leaving a strip for the send button. For a height of 500, Y = 500
                // - 36 - 72 = 392, so the panel spans 392 to 464.
                this.panelinput.Size = new Size(this.Width - this.CurrentReleatedIssueWidth, 0x48);
                this.panelinput.Location = new Point(0, (this.Height - 0x24) - this.panelinput.Height);
                this.pictureBoxsend.Size = new Size(0x5e, 30);
                // The send button is 94 by 30 (0x5e by 30). It sits 33 pixels (0x21) above the
                // bottom, inside the 36-pixel strip, and its right edge is 6 pixels left of the
                // input panel's right edge. For a height of 500, it spans Y 467 to 497.
                this.pictureBoxsend.Location = new Point((this.Width - this.CurrentReleatedIssueWidth) - this.pictureBoxsend.Width - 6, this.Height - 0x21);
                // The label goes directly left of the send button and is centred vertically on it.
                // This depends on the button's final location, so it must be set after that
                // location.
                this.labelshuoming.Location = new Point(this.pictureBoxsend.Location.X - this.labelshuoming.Width, this.pictureBoxsend.Location.Y + ((this.pictureBoxsend.Height - this.labelshuoming.Height) / 2));
                // The text box is inset 8 pixels on every side of the input panel: 16 (0x10) is
                // taken from each dimension, and its location is (8, 8). For the 72-pixel panel
                // that leaves a 56-pixel-high box.
                this.chatBox1.Size = new Size(this.panelinput.Width - 0x10, this.panelinput.Height - 0x10);
                this.chatBox1.Location = new Point(8, 8);
                this.chatBox1.Margin = new Padding(0);
            }
            if (this.ShowType1 == FriendChat.ShowType.ShowYuYin)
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
                // The record control is created once and its ClickSend handler is attached only
                // then. Later switches call Init on the existing instance instead, so the handler
                // is never subscribed twice.
                if (this.record == null)
                {
                    this.record = new solnotra.CustomControl.Record(false);
                    this.record.ClickSend += new solnotra.CustomControl.Record.ClickEventHandler(this.HandelClickMore);
                }
                else
                {
                    this.record.Init();
                }
                if (!this.Controls.Contains(this.record))
                {
                    this.Controls.Add(this.record);
                }
                // The recorder is 108 pixels high (0x6c), as wide as the chat panel, and pinned to
                // the bottom edge of the view.
                this.record.Size = new Size(this._ChatPanel1.Width, 0x6c);
                this.record.Location = new Point(0, this.Height - this.record.Height);
            }
        }

        /// <summary>
        /// Runs when a member is chosen in the '@' picker. It closes the picker, records the
        /// member, and puts the member's nickname after the '@' nearest the caret, replacing any
        /// filter text typed between that '@' and the caret.
        /// </summary>
        private void HandleClickItem(object sender, _ChatPanel.CustomAtControl.CustomAtControl.CustomAtControlArgs e)
        {
            try
            {
                // The picker is closed and released first, so a later text change opens a fresh
                // one. Any error while closing is ignored, so the insertion still happens.
                try
                {
                    if (((this.form1 != null) && !this.form1.IsDisposed))
                    {
                        this.form1.Close();
                        this.form1 = null;
                    }
                }
                catch
                {
                }
                string nickname = e.nickname;
                // Nothing is inserted unless the box still holds an '@'. The ListAtem map keeps
                // one nickname per member id, and a repeated pick of the same id keeps the first
                // entry.
                if ((!string.IsNullOrEmpty(this.chatBox1.Text) && this.chatBox1.Text.Contains("@")))
                {
                    if (!this.ListAtem.ContainsKey(e.memid))
                    {
                        this.ListAtem.Add(e.memid, e.nickname);
                    }
                    int selectionStart = this.chatBox1.SelectionStart;
                    // Case where the caret sits right after '@'. For "hi @" with the caret at 4,
                    // the text becomes "hi @Tom " and the caret moves to 4 + 3 + 1 = 8, just after
                    // the added space. With the caret at 0, Last throws on the empty prefix and
                    // the outer catch leaves the text as it was.
                    if (this.chatBox1.Text.Substring(0, selectionStart).Last<char>() == '@')
                    {
                        this.chatBox1.Text = this.chatBox1.Text.Insert(selectionStart, nickname + " ");
                        this.chatBox1.Select(selectionStart + nickname.Length + 1, 0);
                        this.chatBox1.ScrollToCaret();
                    }
                    else
                    {
                        // Case where filter text follows the '@'. The text between the last '@'
                        // before the caret and the caret is dropped, and the nickname goes in its
                        // place. For "hi @ab xyz" with the caret at 6, atIndex is 3, the joined
                        // text is "hi @ xyz", and inserting "Tom " gives "hi @Tom  xyz". The caret
                        // goes to 3 + 3 + 2 = 8.
                        string beforeCaret = this.chatBox1.Text.Substring(0, selectionStart);
                        int atIndex = beforeCaret.LastIndexOf("@");
                        string newText = (beforeCaret.Substring(0, atIndex + 1) + this.chatBox1.Text.Substring(selectionStart, this.chatBox1.Text.Length - selectionStart)).Insert(atIndex + 1, nickname + " ");
                        this.chatBox1.Text = newText;
                        this.chatBox1.Select(atIndex + nickname.Length + 2, 0);
                        this.chatBox1.ScrollToCaret();
                    }
                    // Restores the panel's enter-focus flag, which is cleared when the picker is
                    // opened from richTextBox1_TextChanged.
                    this._ChatPanel1.m_EnterFocus = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs on every edit of the input box. It first reports the text to the host. In group
        /// chats it then drives the '@' picker from the characters before the caret: it opens the
        /// picker on a fresh '@', narrows it by the text typed after the last '@', and closes it
        /// when no member matches or no '@' remains.
        /// </summary>
        private void richTextBox1_TextChanged(object sender, EventArgs e)
        {
            try
            {
                string txt = this.chatBox1.Text;
                // Emptying a group chat's box forgets every member picked so far.
                if ((string.IsNullOrEmpty(txt) && (this.IsQun && (this.ListAtem != null))))
                {
                    this.ListAtem.Clear();
                }
                if ((this.ClickSend != null))
                {
                    // The text, the chat's memid (carried as robotid) and the live ListAtem map go
                    // out on every change, whether or not this is a group chat.
                    ClickMoreItemEventArgs args = new ClickMoreItemEventArgs(ClickMoreType.FriendChatTextChanged, txt);
                    args.submitcontent = txt;
                    args.robotid = this.memid;
                    args.GroupMemberName = this.ListAtem;
                    this.ClickSend(this, args);
                }
                bool closePicker = false;
                if (IsQun)
                {
                    if (!string.IsNullOrEmpty(txt))
                    {
                        int caretIndex = this.chatBox1.SelectionStart;
                        // From here on, txt holds only the part before the caret, so the checks
                        // below look at the character just typed or just left of the caret, not at
                        // the end of the whole text.
                        txt = txt.Substring(0, caretIndex);
                        if (txt.Substring(txt.Length - 1, 1) == "@")
                        {
                            // A new picker is built only when none is open. Otherwise the open one
                            // is reset to an empty filter, and it closes if that shows no members.
                            if ((this.form1 == null) || form1.IsDisposed)
                            {
                                if ((this.ClickSend != null))
                                {
                                    ClickMoreItemEventArgs args2 = new ClickMoreItemEventArgs(ClickMoreType.QueryAtGroupMember);
                                    args2.companyname = this.m_GroupName;
                                    args2.memid =this. memid;
                                    this.ClickSend(this, args2);
                                }
                                // Members are read from the local group store for this chat. When
                                // the store returns none, the picker gets true as its first
                                // argument; when it returns members, it gets false.
                                List<Func.MemberList> list = new List<Func.MemberList>();
                                XmlHelper4.GetGroupInfo(Func.GroupAndCompanyMemberInfo, Func.database, this.memid, ref list);
                                bool isShowImage = true;
                                if ((list != null) && (list.Count > 0))
                                {
                                    isShowImage = false;
                                }
                                this.form1 = new ListGroupMember(isShowImage, list);
                                this.form1.StartPosition = FormStartPosition.Manual;
                                this.form1.ClickItem += new ListGroupMember.ClickItemHandler(this.HandleClickItem);
                                // The picker is placed 10 pixels right of the '@' character, with
                                // its bottom edge on that character's top, so it opens above the
                                // line being typed. The enter-focus flag is cleared while it is
                                // open.
                                Point positionFromCharIndex = this.chatBox1.GetPositionFromCharIndex(txt.Length - 1);
                                this._ChatPanel1.m_EnterFocus = false;
                                Point atScreenPoint = this.chatBox1.PointToScreen(new Point(positionFromCharIndex.X, positionFromCharIndex.Y));
                                this.form1.Location = new Point(atScreenPoint.X + 10, atScreenPoint.Y - this.form1.Height);
                                // The owner is taken as the third parent up and cast to Form. If
                                // the control is hosted at any other depth, the cast throws and
                                // the outer catch drops the whole open step.
                                this.form1.Owner = (Form)this.Parent.Parent.Parent;
                                this.form1.Show();
                                this.chatBox1.Focus();
                            }
                            else
                            {
                                bool isSizeChanged = false;
                                // RefreshItem returns the number of visible members and reports
                                // through isSizeChanged whether the picker was resized. A resized
                                // picker is moved so its bottom edge stays above the caret.
                                if (form1.RefreshItem("", ref isSizeChanged) == 0)
                                {
                                    closePicker = true;
                                }
                                if (isSizeChanged)
                                {
                                    Point atPoint = this.chatBox1.GetPositionFromCharIndex(txt.Length - 1);
                                    Point atScreenPoint = this.chatBox1.PointToScreen(new Point(atPoint.X, atPoint.Y));
                                    this.form1.Location = new Point(atScreenPoint.X + 10, atScreenPoint.Y - this.form1.Height);
                                }
                            }
                        }
                        else if (((this.form1 != null) && !this.form1.IsDisposed))
                        {
                            // Filter text is everything between the last '@' before the caret and
                            // the caret. For "hi @to" with the caret at the end, the filter is
                            // "to".
                            string beforeCaret = this.chatBox1.Text.Substring(0, this.chatBox1.SelectionStart);
                            if (beforeCaret.Contains("@"))
                            {
                                int atIndex = beforeCaret.LastIndexOf("@");
                                if (atIndex != -1 && beforeCaret.Length > 0)
                                {
                                    string filter = beforeCaret.Substring(atIndex + 1);
                                    bool isSizeChanged = false;
                                    if (form1.RefreshItem(filter, ref isSizeChanged) == 0)
                                    {
                                        closePicker = true;
                                    }
                                    if (isSizeChanged)
                                    {
                                        // Here txt.Length - 1 is the character just left of the
                                        // caret, so a resized picker follows the caret rather than
                                        // the '@'.
                                        Point atPoint = this.chatBox1.GetPositionFromCharIndex(txt.Length - 1);
                                        Point atScreenPoint = this.chatBox1.PointToScreen(new Point(atPoint.X, atPoint.Y));
                                        this.form1.Location = new Point(atScreenPoint.X + 10, atScreenPoint.Y - this.form1.Height);
                                    }
                                }
                                else
                                {
                                    closePicker = true;
                                }
                            }
                            else
                            {
                                // If no '@' remains before the caret, for example because the user
                                // deleted it, the open picker is closed.
                                closePicker = true;
                            }
                        }
                    }
                    else
                    {
                        closePicker = true;
                    }
                    // Every path that sets closePicker ends here, so the picker is closed once, after all
                    // the checks.
                    if ((closePicker && ((this.form1 != null) && !this.form1.IsDisposed)))
                    {
                        this.form1.Close();
                        this.form1 = null;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handles paste, Enter and the arrow keys for the input box. Ctrl+V pastes text as plain
        /// text and sends bitmaps, files, folders and HTML images through their own paths. Enter
        /// sends the message, or is passed to the picker when it is open. Any exception is
        /// swallowed, so a failed paste or send leaves the box as it was.
        /// </summary>
        private void richTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Control && (e.KeyCode == Keys.V))
                {
                    IDataObject clipboardData = Clipboard.GetDataObject();
                    if (clipboardData.GetDataPresent(DataFormats.Text))
                    {
                        // The clipboard text is inserted once, as plain text, at the caret.
                        this.chatBox1.SelectedText = (string)clipboardData.GetData(DataFormats.Text);
                        // After a text paste, the caret is moved to the end of the whole text, not
                        // to the end of the pasted part.
                        this.chatBox1.Select(this.chatBox1.TextLength, 0);
                        this.chatBox1.ScrollToCaret();
                        e.Handled = true;
                    }
                    else if (clipboardData.GetDataPresent(DataFormats.Bitmap))
                    {
                        // A pasted bitmap is not inserted into the box. It is raised to the host
                        // as a JieTuFinish event carrying the image.
                        Image img = (Bitmap)clipboardData.GetData(DataFormats.Bitmap);
                        if ((this.ClickSend != null))
                        {
                            ClickMoreItemEventArgs args = new ClickMoreItemEventArgs(ClickMoreType.JieTuFinish);
                            args.img = img;
                            this.ClickSend(this, args);
                        }
                        e.Handled = true;
                    }
                    else if (clipboardData.GetDataPresent(DataFormats.FileDrop))
                    {
                        StringCollection fileDropList = Clipboard.GetFileDropList();
                        // Each dropped path is sent on its own: directories as folders, existing
                        // files as files. Paths that no longer exist are skipped.
                        for (int i = 0; i < fileDropList.Count; i++)
                        {
                            string path = fileDropList[i];
                            if (Directory.Exists(path))
                            {
                                this.SendFolder(false, path);
                            }
                            else if (File.Exists(path))
                            {
                                this.SendFile(false, path);
                            }
                        }
                    }
                    else if (clipboardData.GetDataPresent(DataFormats.Html))
                    {
                        string input = (string)clipboardData.GetData(DataFormats.Html);
                        // The tag-stripped text is computed here, but only the first img tag found
                        // drives what follows.
                        string plainText = Regex.Replace(input, @"<[^>]*>", "");
                        Regex regex = new Regex(@"<img\s+[^>]*\s*src\s*=\s*([']?)(?<url>\S+)'?[^>]*>", RegexOptions.IgnoreCase);
                        Match match = regex.Match(input);
                        if (match.Success)
                        {
                            try
                            {
                                int num = match.Value.IndexOf("=");
                                string path = match.Value.Substring(num + 2).Substring(8);
                                num = path.IndexOf("\"");
                                path = path.Substring(0, num);
                                Func.ReadImageFile(path);
                                this.SendFile(false, path);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                else if ((e.Control && (e.KeyCode == Keys.Return)))
                {
                }
                else if ((e.KeyCode != Keys.Back) && (e.KeyCode != Keys.Delete))
                {
                    // With the picker open, Up and Down go to the picker and are marked handled,
                    // so the caret in the box does not move.
                    if (((e.KeyCode == Keys.Up) || (e.KeyCode == Keys.Down)) && ((this.form1 != null) && !form1.IsDisposed))
                    {
                        e.Handled = true;
                        this.form1.UpdateOnKeyDown(e);
                    }
                    else if (e.KeyCode == Keys.Return)
                    {
                        e.Handled = true;
                        e.SuppressKeyPress = true;
                        if (((this.form1 != null) && !this.form1.IsDisposed))
                        {
                            this.form1.UpdateOnKeyDown(e);
                        }
                        else if (!string.IsNullOrEmpty(this.chatBox1.Text))
                        {
                            string inputText = this.chatBox1.Text;
                            // One trailing newline is removed before sending. The send itself
                            // reuses the send button's release handler with null sender and event
                            // arguments. Enter on an empty box does nothing.
                            if (inputText.Substring(inputText.Length - 1, 1) == "\n")
                            {
                                this.chatBox1.Text = inputText.Substring(0, inputText.Length - 1);
                            }
                            this.pictureBoxsend_MouseUp(null, null);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Hovering gives the box focus only when the panel's EnterFocus gate allows it, so focus
        /// is not pulled from elsewhere at other times.
        /// </summary>
        private void richTextBox1_MouseEnter(object sender, EventArgs e)
        {
            if (this._ChatPanel1.EnterFocus)
            {
                this.chatBox1.Focus();
            }
        }

        private void richTextBox1_MouseClick(object sender, MouseEventArgs e)
        {
            this.chatBox1.Focus();
            if ((this.ClickSend != null))
            {
                // Each click in the box is reported to the host as a MouseClick event with a null
                // sender.
                this.ClickSend(null, new ClickMoreItemEventArgs(ClickMoreType.MouseClick));
            }
        }

        private void labelcancel_MouseEnter(object sender, EventArgs e)
        {
            this.panelcancel.BackgroundImage = Resources.qu_xiao_2;
        }

        private void labelcancel_MouseLeave(object sender, EventArgs e)
        {
            this.panelcancel.BackgroundImage = Resources.qu_xiao_1;
        }

        private void labelcancel_MouseDown(object sender, MouseEventArgs e)
        {
            this.panelcancel.BackgroundImage = Resources.qu_xiao_3;
        }

        /// <summary>
        /// Cancels a remote-desktop session: clears the shared remote id and control flag, closes
        /// the remote-desk view, then tells the chat partner with code "2".
        /// </summary>
        private void labelcancel_MouseUp(object sender, MouseEventArgs e)
        {
            this.panelcancel.BackgroundImage = Resources.qu_xiao_1;
            Func.RemoteID = "";
            Func.Control = false;
            this.CloseRemoteDesk();
            Func.RemoteRequestPara paraData = new Func.RemoteRequestPara(Func.PersonInfo.memId, "2");
            // Envelope used by all four remote buttons: "remote=" plus the JSON of this user's id
            // and a code, wrapped with the partner's memid and the session token, encoded as
            // UTF-8, and sent as "sendMsg" through MessageApp.ChatSendMsg. The buttons differ only
            // in the code: "2" cancel, "3" accept, "4" deny, "5" disconnect.
            string remoteContent = "remote=" + JsonConvert.SerializeObject(paraData);
            string s = JsonConvert.SerializeObject(new FriendChat.SendMessagePara("0", this.memid, remoteContent, Func.PersonInfo.token));
            byte[] bytes = Encoding.UTF8.GetBytes(s);
            byte[] m_ExtrsInfo = Encoding.UTF8.GetBytes("sendMsg");
            Service.Request(11, "MessageApp.ChatSendMsg", m_ExtrsInfo, Func.PersonInfo.token, bytes);
        }

        private void labelaccept_MouseEnter(object sender, EventArgs e)
        {
            this.panelaccept.BackgroundImage = Resources.qu_xiao_2;
        }

        private void labelaccept_MouseLeave(object sender, EventArgs e)
        {
            this.panelaccept.BackgroundImage = Resources.qu_xiao_1;
        }

        private void labelaccept_MouseDown(object sender, MouseEventArgs e)
        {
            this.panelaccept.BackgroundImage = Resources.qu_xiao_3;
        }

        /// <summary>
        /// Accepts a remote-desktop request. Func.Control decides the direction: when true this
        /// side is the controller and RemoteState becomes 4; otherwise RemoteState becomes 5. The
        /// view shows the matching text and a single disconnect button.
        /// </summary>
        private void labelaccept_MouseUp(object sender, MouseEventArgs e)
        {
            this.panelaccept.BackgroundImage = Resources.qu_xiao_1;
            string a = "";
            string b = "";
            if (Func.Control)
            {
                a = "您正在控制";
                b = nickname + "的电脑";
                Func.RemoteState = 4;
            }
            else
            {
                Func.RemoteState = 5;
                a = nickname;
                b = "正在控制您的电脑";
            }
            this.UpdateRemoteDesk(a, b, "", "", "", "断  开", "");
            Func.RemoteRequestPara paraData = new Func.RemoteRequestPara(Func.PersonInfo.memId, "3");
            string remoteContent = "remote=" + JsonConvert.SerializeObject(paraData);
            string s = JsonConvert.SerializeObject(new FriendChat.SendMessagePara("0", this.memid, remoteContent, Func.PersonInfo.token));
            byte[] bytes = Encoding.UTF8.GetBytes(s);
            byte[] m_ExtrsInfo = Encoding.UTF8.GetBytes("sendMsg");
            Service.Request(11, "MessageApp.ChatSendMsg", m_ExtrsInfo, Func.PersonInfo.token, bytes);
            // Only the controlling side opens the shared RemoteDesk window. It is stored in
            // Func.remoteform, which the disconnect handler later uses to end the session.
            if (Func.Control)
            {
                Func.remoteform = new RemoteDesk(memid, nickname);
                Func.remoteform.ClickSend += new RemoteDesk.ClickEventHandler(this.EndRemoteDesk);
                Func.remoteform.StartPosition = FormStartPosition.CenterScreen;
                Func.remoteform.Show();
            }
            if ((this.ClickSend != null))
            {
                // The host is told the request was accepted (true), with the partner's memid and a
                // status text.
                ClickMoreItemEventArgs args = new ClickMoreItemEventArgs(ClickMoreType.OperationRemoteDesk, true);
                args.memid = this.memid;
                args.submitcontent = "已同意";
                this.ClickSend(this, args);
            }
        }

        private void labeldeny_MouseEnter(object sender, EventArgs e)
        {
            this.paneldeny.BackgroundImage = Resources.hong_xian_an_niu_2;
        }

        private void labeldeny_MouseLeave(object sender, EventArgs e)
        {
            this.paneldeny.BackgroundImage = Resources.hong_xian_an_niu_1;
        }

        private void labeldeny_MouseDown(object sender, MouseEventArgs e)
        {
            this.paneldeny.BackgroundImage = Resources.hong_xian_an_niu_3;
        }

        /// <summary>
        /// Denies a remote-desktop request: resets the shared state as cancel does, sends code "4",
        /// and reports false to the host.
        /// </summary>
        private void labeldeny_MouseUp(object sender, MouseEventArgs e)
        {
            this.paneldeny.BackgroundImage = Resources.hong_xian_an_niu_1;
            Func.RemoteID = "";
            Func.Control = false;
            this.CloseRemoteDesk();
            Func.RemoteRequestPara paraData = new Func.RemoteRequestPara(Func.PersonInfo.memId, "4");
            string remoteContent = "remote=" + JsonConvert.SerializeObject(paraData);
            string s = JsonConvert.SerializeObject(new FriendChat.SendMessagePara("0", this.memid, remoteContent, Func.PersonInfo.token));
            byte[] bytes = Encoding.UTF8.GetBytes(s);
            byte[] m_ExtrsInfo = Encoding.UTF8.GetBytes("sendMsg");
            Service.Request(11, "MessageApp.ChatSendMsg", m_ExtrsInfo, Func.PersonInfo.token, bytes);
            if ((this.ClickSend != null))
            {
                ClickMoreItemEventArgs args = new ClickMoreItemEventArgs(ClickMoreType.OperationRemoteDesk, false);
                args.memid = this.memid;
                args.submitcontent = "已拒绝";
                this.ClickSend(this, args);
            }
        }

        private void labeldisconnect_MouseEnter(object sender, EventArgs e)
        {
            this.paneldisconnect.BackgroundImage = Resources.hong_xian_an_niu_2;
        }

        private void labeldisconnect_MouseLeave(object sender, EventArgs e)
        {
            this.paneldisconnect.BackgroundImage = Resources.hong_xian_an_niu_1;
        }

        private void labeldisconnect_MouseDown(object sender, MouseEventArgs e)
        {
            this.paneldisconnect.BackgroundImage = Resources.hong_xian_an_niu_3;
        }

        /// <summary>
        /// Disconnects an active session by sending code "5" after resetting shared state. It then
        /// ends help on any open remote window; a failure there is logged with the time when error
        /// logging is on, instead of being raised.
        /// </summary>
        private void labeldisconnect_MouseUp(object sender, MouseEventArgs e)
        {
            this.paneldisconnect.BackgroundImage = Resources.hong_xian_an_niu_1;
            Func.RemoteID = "";
            Func.Control = false;
            this.CloseRemoteDesk();
            Func.RemoteRequestPara paraData = new Func.RemoteRequestPara(Func.PersonInfo.memId, "5");
            string remoteContent = "remote=" + JsonConvert.SerializeObject(paraData);
            string s = JsonConvert.SerializeObject(new FriendChat.SendMessagePara("0", this.memid, remoteContent, Func.PersonInfo.token));
            byte[] bytes = Encoding.UTF8.GetBytes(s);
            byte[] m_ExtrsInfo = Encoding.UTF8.GetBytes("sendMsg");
            Service.Request(11, "MessageApp.ChatSendMsg", m_ExtrsInfo, Func.PersonInfo.token, bytes);
            try
            {
                if ((Func.remoteform != null) && !Func.remoteform.IsDisposed)
                {
                    Func.remoteform.OwnerTeminateHelp();
                }
            }
            catch (Exception exception)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   OwnerTeminateHelp3:" + exception.Message);
                }
            }
        }

        private void pictureBoxHistorylInfor_MouseEnter(object sender, EventArgs e)
        {
            base.Cursor = Cursors.Hand;
            this.pictureBoxHistorylInfor.Image = Resources.li_shi_ji_lu_2;
        }

        private void pictureBoxHistorylInfor_MouseLeave(object sender, EventArgs e)
        {
            base.Cursor = Cursors.Arrow;
            this.pictureBoxHistorylInfor.Image = Resources.li_shi_ji_lu_1;
        }

        private void pictureBoxHistorylInfor_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBoxHistorylInfor.Image = Resources.li_shi_ji_lu_3;
        }

        /// <summary>
        /// Asks the host to open the side panel for this chat, passing its memid, nickname and
        /// whether it is a group.
        /// </summary>
        private void pictureBoxHistorylInfor_MouseUp(object sender, MouseEventArgs e)
        {
            this.pictureBoxHistorylInfor.Image = Resources.li_shi_ji_lu_1;
            if ((this.ClickSend != null))
            {
                ClickMoreItemEventArgs args = new ClickMoreItemEventArgs(ClickMoreType.OpenRightSlide, "", "", "", "", this.memid, this.nickname, false);
                args.IsQun = this.IsQun;
                this.ClickSend(null, args);
            }
        }

        private void pictureBoxsend_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBoxsend.Image = Resources.fa_song_2;
            base.Cursor = Cursors.Hand;
        }

        private void pictureBoxsend_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBoxsend.Image = Resources.fa_song_1;
            base.Cursor = Cursors.Arrow;
        }

        private void pictureBoxsend_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBoxsend.Image = Resources.fa_song_3;
        }

        /// <summary>
        /// Sends an image picked from disk. The image is added to the chat as a sent bubble, saved
        /// to the local history and recent-contacts store, announced to the host, and uploaded on a
        /// background call. Errors after the dialog are swallowed, and a failed step stops all
        /// steps after it.
        /// </summary>
        private void pictureBoxzhaopian_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                this.pictureBoxzhaopian.Image = Resources.zhao_pian_1;
                if ((this.ClickSend != null))
                {
                    this.ClickSend(null, new ClickMoreItemEventArgs(ClickMoreType.MouseClick));
                }
                OpenFileDialog dialog = new OpenFileDialog();
                string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                dialog.Filter = "图片文件|*.bmp;*.jpg;*.jpeg;*.gif;*.png";
                dialog.InitialDirectory = folderPath;
                dialog.RestoreDirectory = true;
                dialog.FilterIndex = 1;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The send time keeps milliseconds for the records. The timestamp bubble drops
                    // them.
                    string sendTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                    this.fName = dialog.FileName;
                    try
                    {
                        Image m_Image;
                        string imgid;
                        string filepath;
                        // A time separator is inserted only when at least 60 seconds have passed
                        // since the last separator, and LatestRecord is updated only then. With a
                        // separator at 10:00:00, a send at 10:00:59 adds none, and one at 10:01:00
                        // adds one.
                        if (DateTime.Now.Subtract(this.LatestRecord).TotalSeconds >= 60.0)
                        {
                            ChatListItem11 item = new ChatListItem11(ChatListItem11.MessageType.Time, Convert.ToDateTime(sendTime).ToString("yyyy-MM-dd HH:mm:ss"));
                            this._ChatPanel1.Items.Add(item);
                            this.LatestRecord = DateTime.Now;
                        }
                        string fileName = Path.GetFileName(this.fName);
                        m_Image = Resources.jia_zai_shi_bai;
                        FileInfo info = new FileInfo(this.fName);
                        // Size is in whole kilobytes. Files over 1000 KB, for example 1,572,864
                        // bytes = 1536 KB, are compressed at quality 50 into the image cache under
                        // a new GUID name, and filepath becomes the compressor's output file.
                        double sizeInKB = info.Length / 0x400L;
                        imgid = Func.newGUID();
                        filepath = Path.Combine(Func.ChatPersonImagePath, imgid);
                        if (sizeInKB > 1000.0)
                        {
                            string newfilename = "";
                            ImageCompressTool tool = new ImageCompressTool();
                            tool.ImageCompress(this.fName, 50L, filepath, ref newfilename);
                            m_Image = Func.ReadImageFile(newfilename);
                            filepath = newfilename;
                            imgid = imgid + Path.GetExtension(this.fName);
                        }
                        else
                        {
                            if (File.Exists(this.fName))
                            {
                                // Smaller files are copied into the cache under the GUID name plus
                                // the original extension. If the copy fails, the original file is
                                // used in place. The id gets the extension of whichever path is
                                // used.
                                filepath = filepath + Path.GetExtension(this.fName);
                                try
                                {
                                    File.Copy(this.fName, filepath);
                                }
                                catch
                                {
                                    filepath = this.fName;
                                }
                                m_Image = Func.ReadImageFile(filepath);
                            }
                            else
                            {
                                m_Image = Resources.jia_zai_shi_bai;
                            }
                            imgid = imgid + Path.GetExtension(filepath);
                        }
                        // A placeholder image stands in when reading fails, so the bubble and the
                        // upload size below always have an image.
                        if (m_Image == null)
                        {
                            m_Image = Resources.jia_zai_shi_bai;
                        }
                        ChatListItem11.SendOrReceiveContentType type = ChatListItem11.SendOrReceiveContentType.SendTp;
                        ChatListItem11 imageItem = new ChatListItem11(ChatListItem11.MessageType.Broad, this.personimage, m_Image, filepath, Func.PersonInfo.memId, type, Func.PersonInfo.name, sendTime, -1);
                        imageItem.Nickname = "";
                        this._ChatPanel1.RealVScrollPos = "1";
                        this._ChatPanel1.Items.Add(imageItem);
                        // The recent-contacts entry shows a placeholder text. Temporary chats are
                        // written to a separate table from regular ones.
                        if (this.IsTemp)
                        {
                            XmlHelper4.UpdateTempCommonlyFriend(Func.GroupAndPersonInfoTabelName, Func.database, this.memid, "[图片]", sendTime);
                        }
                        else
                        {
                            XmlHelper4.UpdateCommonyFriend(Func.GroupAndPersonInfoTabelName, Func.database, this.memid, "[图片]", sendTime);
                        }
                        if (this.IsQun)
                        {
                            // The stored message embeds the image id inside the placeholder text,
                            // so history can find the file later. Group chats and one-to-one chats
                            // use different tables and record shapes.
                            XmlHelper4.GroupChatRecord record = new XmlHelper4.GroupChatRecord(this.memid, Func.PersonInfo.memId, Func.PersonInfo.name, "[图片" + imgid + "]", sendTime, "-1", "", "", "");
                            XmlHelper4.AddNewRecrdToGroup(Func.grouptabelname, Func.database, record);
                        }
                        else
                        {
                            XmlHelper4.PersonChatRecord record2 = new XmlHelper4.PersonChatRecord(this.memid, "[图片" + imgid + "]", sendTime, 1, "-1");
                            XmlHelper4.AddNewRecordToPerson(Func.persontabelname, Func.database, record2);
                        }
                        if (this.ClickSend != null)
                        {
                            ClickMoreItemEventArgs args = new ClickMoreItemEventArgs(ClickMoreType.FriendChat, "[图片]", this.memid, sendTime, this.nickname);
                            args.IsQun = this.IsQun;
                            args.IsTemp = this.IsTemp;
                            this.ClickSend(this, args);
                        }
                        if (!string.IsNullOrEmpty(imgid))
                        {
                            // The upload runs asynchronously through the delegate's BeginInvoke
                            // and is never awaited. It carries the cached path, the image id, the
                            // send time, the receiver, whether this is a group, and the displayed
                            // image's width and height.
                            FriendChat.Task task = new FriendChat.Task(FriendChat.TaskType.UpLoadImage, filepath, "", imgid, sendTime, "");
                            task.IsQun = this.IsQun;
                            task.recever = this.memid;
                            task.width = m_Image.Width;
                            task.height = m_Image.Height;
                            new FriendChat.QueryHandler(FriendChat.Query.QueryResult).BeginInvoke(task, null, null);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }
    }
}
