/*
 * Handles the input side of a chat control: the toolbar icons, the right-click menus, pasting, and
 * sending photos, voice clips and expressions. Pasted clipboard images, taken either from an HTML
 * img tag that points to an existing local file or from a bitmap, are not inserted into the text
 * box but raised through ClickSend as JieTuFinish events. Each send path follows the same order.
 * It adds a time separator to _ChatPanel1 when at least 60 seconds have passed since LatestRecord,
 * then appends the outgoing item and writes a summary with XmlHelper4.UpdateCommlyCompanyNode. It
 * then raises sendchat and, when a file name is present, enqueues an upload Task on Question while
 * holding lock(obj). Most clicks on the control also raise a MouseClick event so the listener sees
 * the interaction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using solnotra.Tool;
using System.ComponentModel;
using static solnotra.About;
using System.Text.RegularExpressions;

namespace solnotra.RightPanel
{
    public partial class Chat41 : UserControl
    {
        /// <summary>
        /// Decides which items the message-list menu shows, based on the panel's current selection,
        /// and sets ShowRightMenu so the panel can tell that the menu is open.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            _ChatPanel1.ShowRightMenu = _ChatPanel.RightMenuState.SHOW;
            string msg = _ChatPanel1.SelectText;
            // With no selected text, copy is disabled, save-image is hidden and the panel is told
            // to show no menu. The menu itself still opens, because e.Cancel is never set.
            if (string.IsNullOrEmpty(msg))
            {
                _ChatPanel1.ShowRightMenu = _ChatPanel.RightMenuState.NOSHOW;
                copyToolStripMenuItem.Enabled = false;
                ToolStripMenuItemSaveImg.Visible = false;
                return;
            }
            // A selection containing the literal marker "[复制图片]" is an image entry, so only then
            // is the save-image item offered.
            if (msg.Contains("[复制图片]"))
            {
                copyToolStripMenuItem.Visible = true;
                copyToolStripMenuItem.Enabled = true;
                ToolStripMenuItemSaveImg.Visible = true;
            }
            else
            {
                copyToolStripMenuItem.Visible = true;
                copyToolStripMenuItem.Enabled = true;
                ToolStripMenuItemSaveImg.Visible = false;
            }
        }
         /// <summary>
         /// Sets the REFRESH state and repaints at once, so the panel redraws without the menu
         /// highlight once the menu closes.
         /// </summary>
         private void contextMenuStrip1_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            _ChatPanel1.ShowRightMenu = _ChatPanel.RightMenuState.REFRESH;
            _ChatPanel1.Refresh();
        }

        /// <summary>
        /// This and the four handlers below it forward a plain click as a MouseClick event with a
        /// null sender, so a click anywhere in the control reaches the same listener.
        /// </summary>
        private void label1_MouseClick(object sender, MouseEventArgs e)
        {
            if (ClickSend != null)
            {
                ClickSend.Invoke(null, new ClickMoreItemEventArgs(ClickMoreType.MouseClick));
            }
        }
        
        private void _ChatPanel1_MouseClick(object sender, MouseEventArgs e)
        {
            if (ClickSend != null)
            {
                ClickSend.Invoke(null, new ClickMoreItemEventArgs(ClickMoreType.MouseClick));
            }

        }
        private void panelhistory_MouseClick(object sender, MouseEventArgs e)
        {
            if (ClickSend != null)
            {
                ClickSend.Invoke(null, new ClickMoreItemEventArgs(ClickMoreType.MouseClick));
            }

        }
        private void panelinput_MouseClick(object sender, MouseEventArgs e)
        {
            if (ClickSend != null)
            {
                ClickSend.Invoke(null, new ClickMoreItemEventArgs(ClickMoreType.MouseClick));
            }

        }

        private void Chat4_MouseClick(object sender, MouseEventArgs e)
        {
            if (ClickSend != null)
            {
                ClickSend.Invoke(null, new ClickMoreItemEventArgs(ClickMoreType.MouseClick));
            }
        }

        /// <summary>
        /// Menu paste. HTML content is checked first, then a bitmap, then plain text. Only text
        /// ever lands in richTextBox1; images leave through ClickSend.
        /// </summary>
        private void 粘贴ToolStripMenuItem_Click(object sender, EventArgs e)
{
            IDataObject data = Clipboard.GetDataObject();
            if (data.GetDataPresent(DataFormats.Html))
            {
                string html = (string)data.GetData(DataFormats.Html);
                string imgpath = Regex.Replace(html, "<[^>]*>", "");
                // Finds the first img tag in the clipboard HTML. The path is then cut out of the
                // match by position rather than by the named group.
                Regex regImg = new Regex(@"<img\s+[^>]*\s*src\s*=\s*([']?)(?<url>\S+)'?[^>]*>", RegexOptions.IgnoreCase);
                Match match = regImg.Match(html);
                if (match.Success)
                {
                    try
                    {
                        int strIndex = match.Value.IndexOf("=");
                        string imgpath1 = match.Value.Substring(strIndex + 2).Substring(8);
                        strIndex = imgpath1.IndexOf("\"");
                        imgpath1 = imgpath1.Substring(0, strIndex);
                        // Only a path that exists on disk is raised. Any exception from the
                        // substring steps is swallowed, so malformed HTML pastes nothing.
                        if (File.Exists(imgpath1))
                        {
                            if (ClickSend != null)
                            {
                                ClickMoreItemEventArgs e1 = new ClickMoreItemEventArgs(ClickMoreType.JieTuFinish);
                                e1.img = ReadImageFile(imgpath1);
                                e1.Imagename = imgpath1;
                                ClickSend(this, e1);
                            }
                        }
                    }
                    catch { }
                }
                return;//解决从IE中复制文字时同时粘贴了图片问题（仅能粘贴文件）
            }
            else if (data.GetDataPresent(DataFormats.Bitmap))//检测剪切板中是否有图片
            {
                // A bitmap is raised with no Imagename. Receivers of JieTuFinish therefore cannot
                // rely on a file name being set.
                Image pickBoardBitmap = (Bitmap)data.GetData(DataFormats.Bitmap); //得到图片 
                if (ClickSend != null)
                {
                    ClickMoreItemEventArgs e1 = new ClickMoreItemEventArgs(ClickMoreType.JieTuFinish);
                    e1.img = pickBoardBitmap;
                    ClickSend(this, e1);
                    return;
                }
            }
            else
            {
                if (data.GetDataPresent(DataFormats.Text))
                {
                    // Replacing SelectedText inserts the text at the caret and overwrites any
                    // selection. The caret is then moved to the end and scrolled into view.
                    this.richTextBox1.SelectedText = (string)data.GetData(DataFormats.Text);
                }
                this.richTextBox1.Select(this.richTextBox1.TextLength,0);
                this.richTextBox1.ScrollToCaret(); 
            }

        }

        /// <summary>
        /// Hover image 2 is shown only when this icon's panel is not the active one, so the
        /// selected image 3 is not overwritten while that panel is showing. Every icon below
        /// follows the same 1/2/3 rule.
        /// </summary>
        private void pictureBoxshuru_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            if (ShowType1 != ShowType.ShowShuru)
            {
                pictureBoxshuru.Image = Properties.Resources.shu_ru_2;
            }
        }

        private void pictureBoxshuru_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            if (ShowType1 != ShowType.ShowShuru)
            {
                pictureBoxshuru.Image = Properties.Resources.shu_ru_1;
            }
        }

        /// <summary>
        /// SetLastSelected must receive the old SelectedIndex before it is replaced. Only after
        /// that are the new panel shown and the new index stored, taken from the icon's position in
        /// panelhistory.Controls.
        /// </summary>
        private void pictureBoxshuru_MouseClick(object sender, MouseEventArgs e)
        {
            SetLastSelected(SelectedIndex);
            ShowType1 = ShowType.ShowShuru;
            ShowPanel();
            pictureBoxshuru.Image = Properties.Resources.shu_ru_3;
            SelectedIndex = panelhistory.Controls.IndexOf(pictureBoxshuru);
            if (ClickSend != null)
            {
                ClickSend.Invoke(null, new ClickMoreItemEventArgs(ClickMoreType.MouseClick));
            }
        }

        /// <summary>
        /// On load the input panel is the active one, and SelectedIndex starts at pictureBoxshu's
        /// position in panelhistory.
        /// </summary>
        private void Chat4_Load(object sender, EventArgs e)
        {
            SelectedIndex = panelhistory.Controls.IndexOf(pictureBoxshu);
            ShowType1 = ShowType.ShowShuru;
            ShowPanel();
        }

        /// <summary>
        /// Shows the pressed image. MouseLeave puts back the normal image.
        /// </summary>
        private void pictureBoxzhaopian_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxzhaopian.Image = Properties.Resources.zhao_pian_3;
        }

        private void pictureBoxfenlei_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            if (ShowType1 != ShowType.MenuClassify)
            {
                pictureBoxfenlei.Image = Properties.Resources.fen_lei_2;
            }
        }

        private void pictureBoxfenlei_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            if (ShowType1 != ShowType.MenuClassify)
            {
                pictureBoxfenlei.Image = Properties.Resources.fen_lei_1;
            }
        }

        /// <summary>
        /// The shoot icon has no selected state, so hover changes its image without checking
        /// ShowType1.
        /// </summary>
        private void pictureBoxpaishe_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            pictureBoxpaishe.Image = Properties.Resources.pai_she_2;
        }

        private void pictureBoxpaishe_MouseLeave(object sender, EventArgs e)
        {

            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            pictureBoxpaishe.Image = Properties.Resources.pai_she_1;
        }
        /// <summary>
        /// Receives results from the PaiShe form that pictureBoxpaishe_MouseUp subscribes.
        /// PaiSheFaSong sends a picture and YuYinFaSong sends a voice clip. Other click types are
        /// ignored.
        /// </summary>
        private void HandelClickMore(object sender, ClickMoreItemEventArgs e)
        {
            if (e.ClickType == ClickMoreType.PaiSheFaSong)
            {
                try
                {
                    string timestr = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    TimeSpan ts = DateTime.Now.Subtract(LatestRecord);
                    // Adds a separator once a minute or more has passed. With LatestRecord at
                    // 10:00:00, a send at 10:00:59 adds none and one at 10:01:00 adds one, which
                    // then becomes the new LatestRecord.
                    if (ts.TotalSeconds >= 60)
                    {
                        _ChatPanel.Chatpanel11.ChatListItem11 temp = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.MessageTimer, timestr);
                        _ChatPanel1.Items.Add(temp);
                        LatestRecord = DateTime.Now;
                    }
                    // Builds a new Bitmap from e.img for the list item. The upload size below is
                    // still read from e.img.
                    Bitmap img = new Bitmap(e.img);
                    _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType t = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.RobotImage;
                    string imgname = Path.GetFileName(e.Imagename);
                    _ChatPanel.Chatpanel11.ChatListItem11 temp1 = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.MessageTo, personimage, img,e.Imagename,Func.PersonInfo.memId, t, Func.PersonInfo.name, timestr, 1);
                    temp1.Nickname = "";
                    // Setting RealVScrollPos to "1" before adding is the same step every send path
                    // here takes before appending an outgoing item.
                    _ChatPanel1.RealVScrollPos = "1";
                    _ChatPanel1.Items.Add(temp1);
                    solnotra.Tool.XmlHelper4.UpdateCommlyCompanyNode(Func.database, Func.MyConcerdCompanyTabelName, companyid, labeltitle.Text + ":[图片]", timestr);
                    if (ClickSend != null)
                    {
                        ClickSend.Invoke(null, new ClickMoreItemEventArgs(ClickMoreType.sendchat, labeltitle.Text + ":"
                            + "[图片]", companyid, timestr,companyname, robotid,robotname));
                    }
                    // Path.Combine returns e.Imagename itself when it is already rooted, as it is
                    // for a pasted file path. The upload then points at the original file.
                    string fullname = System.IO.Path.Combine(Func.ChatRobotImagePath, e.Imagename);
                    if (!string.IsNullOrEmpty(fullname) && !string.IsNullOrEmpty(e.Imagename))
                    {
                        Task temp1c = new Task(TaskType.UpLoadImage, fullname, e.Imagename, timestr,"");
                        temp1c.width = e.img.Width;temp1c.height = e.img.Height;
                        // Every enqueue on Question in this file is done while holding obj.
                        lock (obj)
                        {
                            Question.Enqueue(temp1c);
                        }
                    }
                }
                catch
                {
                }
            }
            if (e.ClickType == ClickMoreType.YuYinFaSong)
            {
                // Voice timestamps include milliseconds, unlike the picture path, and the same
                // string is passed to the list item, the summary and the sendchat event.
                string timestr1 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                TimeSpan ts = DateTime.Now.Subtract(LatestRecord);
                if (ts.TotalSeconds >= 60)
                {
                    _ChatPanel.Chatpanel11.ChatListItem11 temp = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.MessageTimer, timestr1);
                    _ChatPanel1.Items.Add(temp);
                    LatestRecord = DateTime.Now;
                }
                _ChatPanel.Chatpanel11.ChatListItem11 temp1;
                // The voice item carries the clip length e.YuYinTime and its file path e.url. The
                // upload task also gets the length as a string in its last argument.
                temp1 = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.MessageTo, personimage, Properties.Resources.wo_fang_yu_yin_3, e.YuYinTime, solnotra.Properties.Resources.wei_du_yu_yin, true, e.url, Func.PersonInfo.memId, Func.PersonInfo.name, timestr1, 1);
                temp1.Nickname = "";
                temp1.FullFilePath = e.url;
                _ChatPanel1.RealVScrollPos = "1";
                _ChatPanel1.Items.Add(temp1);
                solnotra.Tool.XmlHelper4.UpdateCommlyCompanyNode(Func.database, Func.MyConcerdCompanyTabelName, companyid, labeltitle.Text + ":[语音消息]", timestr1);
                if (ClickSend != null)
                {
                    ClickSend.Invoke(null, new ClickMoreItemEventArgs(ClickMoreType.sendchat, labeltitle.Text + ":"
                        + "[语音消息]", companyid, timestr1, companyname, robotid, robotname));
                }
                // No upload is queued unless both the voice file path and its name are present.
                // The list item and summary are still added either way.
                if (!string.IsNullOrEmpty(e.url) && !string.IsNullOrEmpty(e.Imagename))
                {
                    Task temp1c = new Task(TaskType.UpLoadVoice, e.url, e.Imagename, timestr1, e.YuYinTime.ToString());
                    lock (obj)
                    {
                        Question.Enqueue(temp1c);
                    }
                }
            }
        }
        private void pictureBoxyuyin_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            if (ShowType1 != ShowType.ShowYuYin)
            {
                pictureBoxyuyin.Image = Properties.Resources.yu_yin_2;
            }
        }

        private void pictureBoxyuyin_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            if (ShowType1 != ShowType.ShowYuYin)
            {
                pictureBoxyuyin.Image = Properties.Resources.yu_yin_1;
            }
        }

        private void pictureBoxyuyin_MouseClick(object sender, MouseEventArgs e)
        {
            SetLastSelected(SelectedIndex);
            ShowType1 = ShowType.ShowYuYin;
            ShowPanel();
            pictureBoxyuyin.Image = Properties.Resources.yu_yin_3;
            SelectedIndex = panelhistory.Controls.IndexOf(pictureBoxyuyin);
            if (ClickSend != null)
            {
                ClickSend.Invoke(null, new ClickMoreItemEventArgs(ClickMoreType.MouseClick));
            }

        }

        private void pictureBoxbiaoqing_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            if (ShowType1 != ShowType.ShowBiaoQing)
            {
                pictureBoxbiaoqing.Image = Properties.Resources.biao_qing_2;
            }
        }

        private void pictureBoxbiaoqing_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            if (ShowType1 != ShowType.ShowBiaoQing)
            {
                pictureBoxbiaoqing.Image = Properties.Resources.biao_qing_1;
            }
        }

        /// <summary>
        /// Opens the expression picker. It has no SetLastSelected call and sets no selected icon
        /// image, unlike the input and voice icons.
        /// </summary>
        private void pictureBoxbiaoqing_MouseClick(object sender, MouseEventArgs e)
        {
            ShowType1 = ShowType.ShowBiaoQing;
            ShowPanel();
            // The picker form is created once and reused. Its ClickSend is wired to
            // HandleSelectExpressionClickEvent, and its owner is the form three parents up, or
            // null if that ancestor is not a Form.
            if (expressionform == null)
            {
                expressionform = new ExpressionPackageForm();
                expressionform.ClickSend += new ExpressionPackageForm.ClickEventHandler(HandleSelectExpressionClickEvent);
                expressionform.StartPosition = FormStartPosition.Manual;
                expressionform.Owner = this.Parent.Parent.Parent as Form;
            }
            _ChatPanel1.m_EnterFocus = false; ;
            Point FormPoint = pictureBoxbiaoqing.PointToScreen(new Point(0, 0));
            // Places the picker 50 px left of the icon with its bottom edge 5 px above it. An icon
            // at screen (400,700) and a form 300 high give a location of (350,395).
            expressionform.Location = new Point(FormPoint.X - 50, FormPoint.Y - expressionform.Height - 5);
            expressionform.Show();
            if (ClickSend != null)
            {
                ClickSend.Invoke(null, new ClickMoreItemEventArgs(ClickMoreType.MouseClick));
            }
        }
        /// <summary>
        /// Sends the expression chosen in the picker. The image is copied into ChatRobotImagePath
        /// under a fresh GUID name and then queued for upload like a photo.
        /// </summary>
        private void HandleSelectExpressionClickEvent(object sender, _CustomChatPanel.ClickItemEventArgs e)
        {
            // The selection's file path arrives in e.RobotID. An empty value means nothing was
            // chosen and nothing is sent.
            string path = e.RobotID;
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            string imagename = Func.newGUID();
            Image showimage = e.HeadImg;
            string message;
            // Non-favourite expressions are saved as .gif with the expression marker. Favourites
            // keep their source extension and use the picture marker in the sendchat message.
            if (!e.IsFavourite)
            {
                message = "[表情]";
                imagename = imagename + ".gif";
            }
            else 
            {
                message = "[图片]";
                imagename = imagename + Path.GetExtension(path);
            }
            if (expressionform != null && !expressionform.IsDisposed)
            {
                expressionform.Hide();
            }
            string fullname = Path.Combine(Func.ChatRobotImagePath, imagename);
            try
            {
                // A failed save is ignored. The item is still shown and the upload still queued
                // with this fullname.
                showimage.Save(fullname);
            }
            catch { }
            string timestr = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            string timestr1 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
            _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType t = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.RobotExpression;
            _ChatPanel.Chatpanel11.ChatListItem11 temp1;
            temp1 = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.MessageTo, personimage, showimage, fullname,Func.PersonInfo.memId, t, Func.PersonInfo.name, timestr1, 1);
            temp1.Nickname = "";
            _ChatPanel1.RealVScrollPos = "1";_ChatPanel1.Items.Add(temp1);
            // The stored summary always uses the expression marker, whichever marker was chosen
            // for the message above.
            solnotra.Tool.XmlHelper4.UpdateCommlyCompanyNode(Func.database, Func.MyConcerdCompanyTabelName, companyid, labeltitle.Text + ":" + "[表情]", timestr);
            if (ClickSend != null)
            {
                ClickSend.Invoke(null, new ClickMoreItemEventArgs(ClickMoreType.sendchat, labeltitle.Text + ":"
                    + message, companyid, timestr,companyname, robotid, robotname));
            }
            if (!string.IsNullOrEmpty(imagename))
            {
                Task temp1c = new Task(TaskType.UpLoadImage, fullname, imagename, timestr,"");
                temp1c.width = showimage.Width;temp1c.height = showimage.Height;
                lock (obj)
                { Question.Enqueue(temp1c); }
            }
            if (expressionform != null && !expressionform.IsDisposed)
            {
                expressionform.Hide();
            }
        }
        /// <summary>
        /// Returns the picker's screen bounds, or an empty rectangle when the picker was never
        /// created or has been disposed.
        /// </summary>
        public Rectangle GetRegion(ref Rectangle rect1)
        {
            Rectangle rec = new Rectangle(0, 0, 0, 0);
            if (expressionform != null && !expressionform.IsDisposed)
            {
                rec = new Rectangle(expressionform.Left, expressionform.Top, expressionform.Width, expressionform.Height);
            }
            return rec;
        }
        /// <summary>
        /// Hides the expression picker if it exists, ignoring any exception from doing so.
        /// </summary>
        public void HideRightListGroupMember()
        {
            try
            {
                if (expressionform != null && !expressionform.IsDisposed)
                {
                    expressionform.Hide();
                }
            }
            catch { }
        }

        private void pictureBoxzhaopian_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            pictureBoxzhaopian.Image = Properties.Resources.zhao_pian_2;
        }

        private void pictureBoxzhaopian_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            pictureBoxzhaopian.Image = Properties.Resources.zhao_pian_1;
        }

        private void pictureBoxpaishe_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxpaishe.Image = Properties.Resources.pai_she_3;
        }

        /// <summary>
        /// Releasing the shoot icon restores its normal image, removes the MenuClassify1 panel if
        /// it is attached, and then signals the click.
        /// </summary>
        private void pictureBoxpaishe_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBoxpaishe.Image = Properties.Resources.pai_she_1;
            if (MenuClassify1 != null && this.Controls.Contains(MenuClassify1))
            {
                this.Controls.Remove(MenuClassify1);
            }
            if (ClickSend != null)
            {
                ClickSend.Invoke(null, new ClickMoreItemEventArgs(ClickMoreType.MouseClick));
            }
            if (ClickSend != null)
            {
                // The PaiShe form is built here but not shown. It is passed as the sender of
                // OpenPaiShe so the listener can open it, and its results come back through
                // HandelClickMore.
                PaiShe pai = new PaiShe(true);
                pai.StartPosition = FormStartPosition.Manual;
                pai.ClickSend += new PaiShe.ClickEventHandler(HandelClickMore);
                ClickSend.Invoke(pai, new ClickMoreItemEventArgs(ClickMoreType.OpenPaiShe));
            }
        }

        /// <summary>
        /// Raises RobotChatTextChanged on every edit, carrying the full current text together with
        /// companyid and robotid.
        /// </summary>
        private void richTextBox1_TextChanged(object sender, EventArgs e)
        {
            var content = this.richTextBox1.Text;
            if (ClickSend != null)
            {
                ClickMoreItemEventArgs e1 = new ClickMoreItemEventArgs(ClickMoreType.RobotChatTextChanged, "");
                e1.companyid = companyid;
                e1.robotid = robotid;
                e1.submitcontent = content;
                ClickSend(this, e1);
            }
        }

        /// <summary>
        /// Loads the whole file into memory and closes the stream before decoding, so the returned
        /// image does not keep the file open. Returns null on any failure.
        /// </summary>
        private Image ReadImageFile(String path)
        {
            try
            {
                FileStream FileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
                int StreamLength = (int)FileStream.Length;
                byte[] image = new byte[StreamLength];
                FileStream.Read(image, 0, StreamLength); FileStream.Close();
                return System.Drawing.Image.FromStream(new MemoryStream(image));
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Ctrl+V on the text box repeats the menu paste rules with one difference. HTML without a
        /// usable local image, and any plain text, are left to the text box's own paste because
        /// e.Handled stays false.
        /// </summary>
        private void richTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.V)//检测是否按下的是Ctrl+V组合键
            {
                IDataObject data = Clipboard.GetDataObject();
                if (data.GetDataPresent(DataFormats.Html))
                {
                    string html = (string)data.GetData(DataFormats.Html);
                    string imgpath = Regex.Replace(html, "<[^>]*>", "");
                    Regex regImg = new Regex(@"<img\s+[^>]*\s*src\s*=\s*([']?)(?<url>\S+)'?[^>]*>", RegexOptions.IgnoreCase);
                    Match match = regImg.Match(html);
                    if (match.Success)
                    {
                        try
                        {
                            int strIndex = match.Value.IndexOf("=");
                            string imgpath1 = match.Value.Substring(strIndex + 2).Substring(8);
                            strIndex = imgpath1.IndexOf("\"");
                            imgpath1 = imgpath1.Substring(0, strIndex);
                            if (File.Exists(imgpath1))
                            {
                                if (ClickSend != null)
                                {
                                    ClickMoreItemEventArgs e1 = new ClickMoreItemEventArgs(ClickMoreType.JieTuFinish);
                                    e1.img = ReadImageFile(imgpath1);
                                    e1.Imagename = imgpath1;
                                    ClickSend(this, e1);
                                    e.Handled = true;
                                }
                            }
                        }
                        catch { }
                    }
                }
                else if (!data.GetDataPresent(DataFormats.Text))
                {
                    // A bitmap is handled here only when the clipboard has no text. Content with
                    // both is pasted as text by the text box.
                    if (data.GetDataPresent(DataFormats.Bitmap))//检测剪切板中是否有图片
                    {
                        e.Handled = true;
                        Image pickBoardBitmap = (Bitmap)data.GetData(DataFormats.Bitmap); //得到图片 
                        if (ClickSend != null)
                        {
                            ClickMoreItemEventArgs e1 = new ClickMoreItemEventArgs(ClickMoreType.JieTuFinish);
                            e1.img = pickBoardBitmap;
                            ClickSend(this, e1);
                            return;
                        }
                    }
                }
            }
            else if (e.Control && e.KeyCode == Keys.Return)//检测是否按下的是Ctrl+Enter组合键
            {
            }
            else if (e.KeyCode == Keys.Return)//检测是否按下的是Enter键
            {
                // Plain Enter is consumed so no newline is typed. The empty Ctrl+Enter branch
                // above keeps that combination out of here, so it is not sent.
                e.Handled = true;
                if (!string.IsNullOrEmpty(richTextBox1.Text))
                {
                    string strmess1 = richTextBox1.Text;
                    // Drops one trailing "\n" if present. For "hi\n" the box becomes "hi" before
                    // pictureBoxsend_MouseUp is called with null arguments.
                    if (strmess1.Substring(strmess1.Length - 1, 1) == "\n")
                    {
                        richTextBox1.Text = strmess1.Substring(0, strmess1.Length - 1);
                    }
                    pictureBoxsend_MouseUp(null, null);
                }
            }
        }

        /// <summary>
        /// Gives up on a history query that is still unfinished more than 5 seconds after
        /// QueryDateTime. An empty list is first built through Contrust with no records.
        /// </summary>
        private void timer2_Tick(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (DateTime.Now.Subtract(QueryDateTime).TotalSeconds > 5 && !QueryFinish)
            {
                if (_ChatPanel1.Items.Count == 0)
                {
                    Contrust(new List<XmlHelper4.ChatRecord>());
                }
                // Shows the load-more indicator instead of loading, stops the timer so this runs
                // once, then raises TcpDisconnect.
                _ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.SHOW_MORE;
                timer2.Stop();
                if (ClickSend != null)
                {
                    ClickSend.Invoke(this, new ClickMoreItemEventArgs(ClickMoreType.TcpDisconnect,""));
                }
            }
        }
        /// <summary>
        /// Copy in the input menu needs selected text. Paste is enabled when the clipboard holds
        /// text, a bitmap or HTML, the three formats the paste handler reads.
        /// </summary>
        private void contextMenuStrip2_Opening(object sender, CancelEventArgs e)
        {
            if (string.IsNullOrEmpty(richTextBox1.SelectedText))
            {
                toolStripMenuItem1.Enabled = false;
            }
            else
            {
                toolStripMenuItem1.Enabled = true;
            }
            IDataObject data = Clipboard.GetDataObject();
            if (!data.GetDataPresent(DataFormats.Text) && !data.GetDataPresent(DataFormats.Bitmap) && !data.GetDataPresent(DataFormats.Html))
            {
                toolStripMenuItem2.Enabled = false;
            }
            else
            {
                toolStripMenuItem2.Enabled = true;
            }
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Clipboard.Clear();
            // Copies the selected input text.
            Clipboard.SetDataObject(richTextBox1.SelectedText);
        }

        /// <summary>
        /// Saves the selected image entry to a file of the user's choice. The default name is a
        /// timestamp and the filter allows only the image's own extension.
        /// </summary>
        private void ToolStripMenuItemSaveImg_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Title = "另存为";
                string saveFileName = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // Falls back to the C drive root when the Personal folder path is empty.
                if (string.IsNullOrEmpty(saveFileName))
                    saveFileName = "C:\\";
                dialog.InitialDirectory = saveFileName;
                dialog.FileName = DateTime.Now.ToString("图片yyyyMMddHHmmss");
                // Strips the six-character marker from the selection. "[复制图片]abc.png" gives
                // abc.png, which is then looked up in ChatRobotImagePath.
                string imgName = _ChatPanel1.SelectText.Substring(6);
                string path = System.IO.Path.Combine(Func.ChatRobotImagePath, imgName);
                string extStr = System.IO.Path.GetExtension(imgName);
                string filter = "图像文件(*" + extStr + ")|*" + extStr;
                dialog.Filter = filter;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // Overwrites an existing target. Any failure, including a selection shorter
                    // than the marker, is swallowed.
                    File.Copy(path, dialog.FileName, true);
                }
            }
            catch { }
        }

        /// <summary>
        /// Clears both the panel and Chatitem and resets paging to the first page with no message
        /// id.
        /// </summary>
        private void 清屏ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _ChatPanel1.Items.Clear();
            Chatitem.Clear();
            List<XmlHelper4.ChatRecord> temp = new List<XmlHelper4.ChatRecord>();
            CurrentShowPage = 0;
            CurrentShowMsgid = "";
            // Moving LatestRecord back a day makes the next sent message add a time separator,
            // since more than 60 seconds will have passed.
            LatestRecord = DateTime.Now.AddDays(-1);
            _ChatPanel1.Init();
            // Rebuilds the empty list after Init, then hides both the loading and load-more
            // indicators.
            Contrust(temp);
            _ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.SHOW_NONE;
        }
    }
}
