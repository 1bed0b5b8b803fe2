/*
 * Handles the chat control's clipboard menu, its row of input-mode picture buttons, and the photo
 * and voice messages it sends. The mode buttons share ShowType1 and SelectedIndex: a click resets
 * every button to its idle image, records the new mode, calls ShowPanel and marks the clicked
 * button as selected, and hover images leave the selected button alone. Most handlers report
 * activity by raising ClickSend with a MouseClick argument. Photos and voice clips come back
 * through HandelClickMore, which adds a chat item, updates both XML stores, raises sendchat and
 * queues a GetAnswer task.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using _ChatPanel.Chatpanel11;
using solnotra.RightPanel;
using System.IO;
using solnotra.Tool;
using _CustomChatPanel;
namespace solnotra.RightPanel
{
    public partial class Chat4 : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Expects a string of the form "text,action" split on commas. When the second field is
        /// "copy", only the text before the first comma goes to the clipboard. Any other action
        /// replaces the whole input box text with the clipboard text, or with an empty string when
        /// the clipboard holds no text. For example, "hello,copy" copies "hello".
        /// </summary>
        void CopyAndPaste(object obj)
        {
            string content = (string)obj;
            string[] iinfo = content.Split(',');
            if (iinfo.Length > 0)
            {
                if (iinfo[1] == "copy")
                {
                    System.Windows.Forms.Clipboard.SetDataObject(iinfo[0]);
                }
                else
                {

                    // The clipboard is read before the UI update, and only the result is carried
                    // into the invoked delegate.
                    System.Windows.Forms.IDataObject data = System.Windows.Forms.Clipboard.GetDataObject();
                    string textnew = "";
                    if (data.GetDataPresent(System.Windows.Forms.DataFormats.Text))
                    {
                        textnew = (string)data.GetData(System.Windows.Forms.DataFormats.Text);
                    }

                    // Invoke runs the update on the control's UI thread. Setting Text raises
                    // richTextBox1_TextChanged like typing does.
                    this.Invoke(new EventHandler(delegate
                    {
                        this.richTextBox1.Text = textnew;
                        this.richTextBox1.Select(this.richTextBox1.TextLength, 0);
                        this.richTextBox1.ScrollToCaret();
                    }));
                }
            }
        }


        /// <summary>
        /// Copies the selection in the input box if there is one, and otherwise copies the
        /// selection reported by the chat history panel.
        /// </summary>
        private void 复制ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string selecttext = "";
            if (!String.IsNullOrEmpty(this.richTextBox1.SelectedText))
            {
                selecttext = this.richTextBox1.SelectedText;
            }
            else
            {
                selecttext = _ChatPanel1.getSelectText();
            }
            // The clipboard call goes through Invoke when this runs off the UI thread, and runs
            // directly otherwise.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    System.Windows.Forms.Clipboard.SetDataObject(selecttext);
                  
                }));
            }
            else
            {
                System.Windows.Forms.Clipboard.SetDataObject(selecttext);
            }
           
        }
   

        /// <summary>
        /// Tells the chat panel that the right-click menu is open, so it can account for the menu
        /// while it is shown.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            _ChatPanel1.ShowRightMenu = _CustomChatPanel._ChatPanel11.RightMenuState.SHOWED;
        }

        private void contextMenuStrip1_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
           
        }

        /// <summary>
        /// Resets the panel's menu state and repaints it, so anything drawn for the open menu is
        /// cleared.
        /// </summary>
        private void contextMenuStrip1_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            _ChatPanel1.ShowRightMenu = _CustomChatPanel._ChatPanel11.RightMenuState.HIDE;
            _ChatPanel1.Refresh();
        }

        /// <summary>
        /// The click handlers below each raise ClickSend with a MouseClick argument and a null
        /// sender, so subscribers learn that the control was clicked.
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

        /// <summary>
        /// Unlike the paste branch of CopyAndPaste, this inserts at the caret and does not replace
        /// the box's content.
        /// </summary>
        private void 粘贴ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Invoke(new EventHandler(delegate
            {
                System.Windows.Forms.IDataObject data = System.Windows.Forms.Clipboard.GetDataObject();

                if (data.GetDataPresent(System.Windows.Forms.DataFormats.Text))
                {
                    // Inserts at the caret. Without text on the clipboard the box keeps its
                    // content.
                    this.richTextBox1.SelectedText = (string)data.GetData(System.Windows.Forms.DataFormats.Text);
                }
                //下面是光标定位到文本框最后
                this.richTextBox1.Select(this.richTextBox1.TextLength, 0);
                // Whether or not anything was pasted, the caret ends at the end of the text and
                // the box scrolls to it.
                this.richTextBox1.ScrollToCaret();
            }));
        }

        /// <summary>
        /// Hover images: _2 is the hover image, _1 the idle one and _3 the selected one. The hover
        /// image is skipped while the input-box mode is active, so the selected image stays.
        /// </summary>
        private void pictureBoxshuru_MouseEnter(object sender, EventArgs e)
        {

            this.Cursor = Cursors.Hand;
            if (this.ShowType1 != ShowType.ShowShuru)
            {
                this.pictureBoxshuru.Image = global::solnotra.Properties.Resources.shu_ru_2;
            }
        
        }

       
        /// <summary>
        /// Restores the idle image only when this mode is not the selected one.
        /// </summary>
        private void pictureBoxshuru_MouseLeave(object sender, EventArgs e)
        {
         
            this.Cursor = Cursors.Arrow;
            if (this.ShowType1 != ShowType.ShowShuru)
            {
                this.pictureBoxshuru.Image = global::solnotra.Properties.Resources.shu_ru_1;
            }
           
        }

      

        /// <summary>
        /// Resets all buttons first so that only this button shows the _3 image. SelectedIndex is
        /// this button's position among panelhistory's child controls, and IndexOf gives -1 if the
        /// button is not a child there.
        /// </summary>
        private void pictureBoxshuru_MouseClick(object sender, MouseEventArgs e)
        {
            SetLastSelected(SelectedIndex);
            this.ShowType1 = ShowType.ShowShuru;
            ShowPanel();
            this.pictureBoxshuru.Image = global::solnotra.Properties.Resources.shu_ru_3;
            this.SelectedIndex = this.panelhistory.Controls.IndexOf(this.pictureBoxshuru);
            if (ClickSend != null)
            {
                ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.MouseClick));
                 }
        }

        /// <summary>
        /// Sets all seven mode buttons back to their _1 idle image. The result does not depend on
        /// index.
        /// </summary>
        private void SetLastSelected(int index)
        {
            this.pictureBoxshuru.Image = global::solnotra.Properties.Resources.shu_ru_1;
            this.pictureBoxfenlei.Image = global::solnotra.Properties.Resources.fen_lei_1;
            this.pictureBoxpaishe.Image = global::solnotra.Properties.Resources.pai_she_1;
            this.pictureBoxzhaopian.Image = global::solnotra.Properties.Resources.zhao_pian_1;
            this.pictureBoxyuyin.Image = global::solnotra.Properties.Resources.yu_yin_1;
            this.pictureBoxbiaoqing.Image = global::solnotra.Properties.Resources.biao_qing_1;
         
            this.pictureBoxjietu.Image = global::solnotra.Properties.Resources.jie_tu_1;
        }

        /// <summary>
        /// Starts in input-box mode, taking SelectedIndex from pictureBoxshu's position in
        /// panelhistory.
        /// </summary>
        private void Chat4_Load(object sender, EventArgs e)
        {
             this.SelectedIndex = this.panelhistory.Controls.IndexOf(this.pictureBoxshu);
            this.ShowType1 = ShowType.ShowShuru;
            ShowPanel();
        }

        /// <summary>
        /// Shows the pressed image. The photo button has no selected state, so its hover and leave
        /// handlers switch images unconditionally.
        /// </summary>
        private void pictureBoxzhaopian_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBoxzhaopian.Image = global::solnotra.Properties.Resources.zhao_pian_3;
        }

      
        /// <summary>
        /// Same hover rule as the input button, keyed to the ShowJiBenXinXi mode.
        /// </summary>
        private void pictureBoxfenlei_MouseEnter(object sender, EventArgs e)
        {
             
            this.Cursor = Cursors.Hand;

            if (this.ShowType1 != ShowType.ShowJiBenXinXi)
            {
                this.pictureBoxfenlei.Image = global::solnotra.Properties.Resources.fen_lei_2;
            }
        }

        private void pictureBoxfenlei_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (this.ShowType1 != ShowType.ShowJiBenXinXi)
            {
                this.pictureBoxfenlei.Image = global::solnotra.Properties.Resources.fen_lei_1;
            }
        }

        /// <summary>
        /// The shooting button also has no selected mode, so its hover image is always set.
        /// </summary>
        private void pictureBoxpaishe_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            
            this.pictureBoxpaishe.Image = global::solnotra.Properties.Resources.pai_she_2;
        }

      

        private void pictureBoxpaishe_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            this.pictureBoxpaishe.Image = global::solnotra.Properties.Resources.pai_she_1;
        }

        /// <summary>
        /// Receives events raised by the PaiShe form and by the voice input. Each branch adds a
        /// time-separator item when at least 60 seconds have passed since LatestRecord. For
        /// example, with the last separator at 10:00:00, a message at 10:00:45 (45 s) gets none,
        /// while one at 10:01:05 (65 s) gets one and moves LatestRecord.
        /// </summary>
        private void HandelClickMore(object sender, About.ClickMoreItemEventArgs e)
        {
              #region 拍摄消息
            if (e.ClickType == About.ClickMoreType.PaiSheFaSong)
            {
                // Any exception in this branch is swallowed, and the steps already done before it
                // stay done.
                try
                {
                    string datetime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    TimeSpan span = DateTime.Now.Subtract(LatestRecord);
                    double totalseconds = span.TotalSeconds;
                    if (totalseconds >= 60)
                    {
                        
                        _ChatPanel.Chatpanel11.ChatListItem11 tiem1 =
                            new _ChatPanel.Chatpanel11.ChatListItem11(
                            _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Time, datetime);
                        _ChatPanel1.Items.Add(tiem1);
                        LatestRecord = DateTime.Now;
                    }
                    // The message item is built from a new Bitmap copied from e.img.
                    Bitmap bmp = new Bitmap(e.img);
                    _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType senssim = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.Image;
                    // The sender's avatar is looked up in imageList1 by the member id.
                    _ChatPanel.Chatpanel11.ChatListItem11 item = new _ChatPanel.Chatpanel11.ChatListItem11(
                        _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Me, 
                        imageList1.Images[Func.PersonInfo.memId],
                        bmp, Func.PersonInfo.memId, senssim,Func.PersonInfo.name);
                    _ChatPanel1.Items.Add(item);
                    _ChatPanel1.RealVScrollPos = _CustomChatPanel._ChatPanel11.VScrollPos.Bottom;
                    // The contact summary shows only "[图片]". The robot chat record keeps the image
                    // name inside the brackets, with "1" as its fourth field.
                    XmlHelper.UpdateNewCommlyNode(Func.xmlpath, companyid, "[图片]", datetime, companyname);//更新companyid记录
                    solnotra.Tool.XmlHelper2.AddNewRecordToRobot(Func.Chatpath, companyid, robotid, datetime, "[图片" + e.Imagename + "]", "1", "");

                    if (ClickSend != null)
                    {
                        ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.sendchat, "[图片]", companyid, datetime, companyname, robotid, robotname));
                    }
                    // Holds the lock on obj while queuing a GetAnswer task with an empty question,
                    // so an answer is requested after the photo.
                    lock (obj)
                    {
                        string q = "";

                        Task task = new Task(TaskType.GetAnswer, q);
                        Question.Enqueue(task);
                    }
                   
                }
                catch
                { }
            }
            #endregion
            #region 语音发送
            // Unlike the photo branch, this branch has no try/catch, so an exception here reaches
            // the caller.
            if (e.ClickType == About.ClickMoreType.YuYinFaSong)
            {
                string datetime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                TimeSpan span = DateTime.Now.Subtract(LatestRecord);
                double totalseconds = span.TotalSeconds;
                if (totalseconds >= 60)
                {
                    _ChatPanel.Chatpanel11.ChatListItem11 tiem1 =
                        new _ChatPanel.Chatpanel11.ChatListItem11(
                        _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Time, datetime);
                    _ChatPanel1.Items.Add(tiem1);
                    LatestRecord = DateTime.Now;
                }
                Image Img = Properties.Resources.wo_fang_yu_yin_3;
                string mypath = e.url;
                // The voice bubble uses a fixed icon, the clip duration, the unread-voice image
                // and e.url, which is the file played back.
                _ChatPanel.Chatpanel11.ChatListItem11 item = new _ChatPanel.Chatpanel11.ChatListItem11(
                    _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Me,
                    imageList1.Images[Func.PersonInfo.memId],
                    Img, e.YuYinTime, Properties.Resources.wei_du_yu_yin, true,
                     e.url, Func.PersonInfo.memId, Func.PersonInfo.name);
                _ChatPanel1.Items.Add(item);
                _ChatPanel1.RealVScrollPos = _CustomChatPanel._ChatPanel11.VScrollPos.Bottom;
                XmlHelper.UpdateNewCommlyNode(Func.xmlpath, companyid, "[语音消息]", datetime, companyname);//更新companyid记录
                string filename=System.IO.Path.GetFileName(e.url);

                // Builds the stored record from the file name and the duration. For example, url
                // "C:\v\a.wav" with YuYinTime 5 gives "[语音消息a.wav;1;5]".
                string ss = "[语音消息" + filename + ";1;" + e.YuYinTime.ToString() + "]";
                solnotra.Tool.XmlHelper2.AddNewRecordToRobot(Func.Chatpath, companyid, robotid, datetime, ss, "1", "");
                if (ClickSend != null)
                {
                    ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.sendchat, "[语音消息]", companyid, datetime, companyname, robotid, robotname));
                }
                // Queues the same empty GetAnswer task as the photo branch, under the same lock.
                lock (obj)
                {
                    string q = "";
                    Task task = new Task(TaskType.GetAnswer, q);
                    Question.Enqueue(task);
                }
                

            }
            #endregion 
        }
        /// <summary>
        /// Hover rule for the voice button, keyed to ShowYuYin.
        /// </summary>
        private void pictureBoxyuyin_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            if (this.ShowType1 != ShowType.ShowYuYin)
            {
                this.pictureBoxyuyin.Image = global::solnotra.Properties.Resources.yu_yin_2;
            }
        }

        private void pictureBoxyuyin_MouseLeave(object sender, EventArgs e)
        {

            this.Cursor = Cursors.Arrow;
            if (this.ShowType1 != ShowType.ShowYuYin)
            {
                this.pictureBoxyuyin.Image = global::solnotra.Properties.Resources.yu_yin_1;
            }
        }

        /// <summary>
        /// Follows the same reset, set-mode and mark-selected sequence as the input button.
        /// </summary>
        private void pictureBoxyuyin_MouseClick(object sender, MouseEventArgs e)
        {
            SetLastSelected(SelectedIndex);
            this.ShowType1 = ShowType.ShowYuYin;
            ShowPanel();
            this.pictureBoxyuyin.Image = global::solnotra.Properties.Resources.yu_yin_3;
            this.SelectedIndex = this.panelhistory.Controls.IndexOf(this.pictureBoxyuyin);
            if (ClickSend != null)
            {
                ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.MouseClick));
            }
        }

        private void pictureBoxbiaoqing_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            if (this.ShowType1 != ShowType.ShowBiaoQing)
            {
                this.pictureBoxbiaoqing.Image = global::solnotra.Properties.Resources.biao_qing_2;
            }
        }

        private void pictureBoxbiaoqing_MouseLeave(object sender, EventArgs e)
        {

            this.Cursor = Cursors.Arrow;
            if (this.ShowType1 != ShowType.ShowBiaoQing)
            {
                this.pictureBoxbiaoqing.Image = global::solnotra.Properties.Resources.biao_qing_1;
            }
        }

        /// <summary>
        /// Sets the mode and calls ShowPanel before resetting the button images. The resulting
        /// images are the same as in the other click handlers.
        /// </summary>
        private void pictureBoxbiaoqing_MouseClick(object sender, MouseEventArgs e)
        {
            this.ShowType1 = ShowType.ShowBiaoQing;
            ShowPanel();
            SetLastSelected(SelectedIndex);
            this.pictureBoxbiaoqing.Image = global::solnotra.Properties.Resources.biao_qing_3;
            this.SelectedIndex = this.panelhistory.Controls.IndexOf(this.pictureBoxbiaoqing);
            if (ClickSend != null)
            {
                ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.MouseClick));
           }
        }



        private void pictureBoxzhaopian_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            this.pictureBoxzhaopian.Image = global::solnotra.Properties.Resources.zhao_pian_2;
        }

        private void pictureBoxzhaopian_MouseLeave(object sender, EventArgs e)
        {

            this.Cursor = Cursors.Arrow;
            this.pictureBoxzhaopian.Image = global::solnotra.Properties.Resources.zhao_pian_1;
        }

        /// <summary>
        /// Shows the pressed image. MouseUp restores the idle image and opens the shooting form.
        /// </summary>
        private void pictureBoxpaishe_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBoxpaishe.Image = global::solnotra.Properties.Resources.pai_she_3;
        }

        /// <summary>
        /// Removes MenuClassify1 from this control if it is present, then reports the click.
        /// </summary>
        private void pictureBoxpaishe_MouseUp(object sender, MouseEventArgs e)
        {
            this.pictureBoxpaishe.Image = global::solnotra.Properties.Resources.pai_she_1;
            if (MenuClassify1 != null)
            {
                if (this.Controls.Contains(MenuClassify1))
                {
                    this.Controls.Remove(MenuClassify1);
                }
            }
            if (ClickSend != null)
            {
                ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.MouseClick));
            }
            if (ClickSend != null)
            {
                // Creates a PaiShe form positioned manually and wires its ClickSend to
                // HandelClickMore, so photos it sends come back here. The form goes to ClickSend
                // subscribers as the sender of an OpenPaiShe event, and is created only when a
                // subscriber exists.
                PaiShe paishe = new PaiShe(true);
                paishe.StartPosition = FormStartPosition.Manual;
                paishe.ClickSend += new solnotra.RightPanel.PaiShe.ClickEventHandler(HandelClickMore);
                ClickSend(paishe, new About.ClickMoreItemEventArgs(About.ClickMoreType.OpenPaiShe));
            }
      

        }

        /// <summary>
        /// On every text change, including programmatic ones, sends the full current text with
        /// companyid and robotid to subscribers as a RobotChatTextChanged event, with this control
        /// as the sender.
        /// </summary>
        private void richTextBox1_TextChanged(object sender, EventArgs e)
        {
            string s = this.richTextBox1.Text;
            if (ClickSend != null)
            {
                solnotra.About.ClickMoreItemEventArgs arg =
                    new About.ClickMoreItemEventArgs(About.ClickMoreType.RobotChatTextChanged, "");
                arg.companyid = this.companyid;
                arg.robotid = this.robotid;
                arg.submitcontent = s;
                ClickSend(this, arg);
            }
        }

    
        /// <summary>
        /// Disposes the components container only when called with disposing true, and then lets
        /// the base UserControl release its resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
