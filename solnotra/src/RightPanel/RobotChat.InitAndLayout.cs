/*
 * Handles input, clipboard, layout and start-up for the robot chat control. Key handling turns
 * Enter into a send and turns Ctrl+V of an image into a ClickSend event, and context-menu handlers
 * copy text and save a shown image. Chat_Paint and Chat_Resize place the child controls from the
 * control's size. Init resets per-conversation state and, when isnewconcerd is false, asks the
 * host for history through ClickSend; InitFinished can make the same request on its own. Each
 * history request stamps QueryDateTime, clears QueryFinish and starts timer2, whose tick reports a
 * disconnect when QueryFinish is still false after 5 seconds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.IO;
using System.Media;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Linq;
using solnotra.Properties;
using AxWMPLib;
using System.ComponentModel;
using Newtonsoft.Json;
using _ChatPanel;
using _ChatPanel.RelatedIssues;
using OMCS.Passive;
using solnotra.Tool;
using System.Timers;
using System.Drawing.Imaging;

namespace solnotra.RightPanel
{
    /// <summary>
    /// 知识机器人对话控件
    /// </summary>
    public partial class RobotChat : UserControl
    {
        /// <summary>
        /// Handles Ctrl+V, Ctrl+Enter and Enter in the input box. A pasted HTML image is taken
        /// over, by setting e.Handled, only when it becomes a ClickSend event. When that does not
        /// happen, the key falls through to the RichTextBox's own handling.
        /// </summary>
        private void richTextBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.V)
            {
                IDataObject testimage = Clipboard.GetDataObject();
                // HTML is checked first, so HTML content on the clipboard is tried as an image
                // file before any bitmap or text it also carries.
                if (testimage.GetDataPresent(DataFormats.Html))
                {
                    string html = (string)testimage.GetData(DataFormats.Html);
                    string strimages = Regex.Replace(html, @"<[^>]*>", "");
                    // Only the first img tag is used. The named url group is not read; the path is
                    // cut out of the whole match below.
                    Regex regexImg = new Regex(@"<img\s+[^>]*\s*src\s*=\s*([']?)(?<url>\S+)'?[^>]*>", RegexOptions.IgnoreCase);
                    Match matchImg = regexImg.Match(html);
                    if (matchImg.Success)
                    {
                        try
                        {
                            string img = matchImg.Value;
                            int index = img.IndexOf("=");
                            img = img.Substring(index + 2);
                            img = img.Substring(8);
                            index = img.IndexOf("\"");
                            img = img.Substring(0, index);
                            // The image is sent only when the path names an existing file and
                            // ClickSend has a listener. Otherwise e.Handled stays false and the
                            // RichTextBox's own paste runs.
                            if (File.Exists(img))
                            {
                                if (ClickSend != null)
                                {
                                    About.ClickMoreItemEventArgs e2 = new About.ClickMoreItemEventArgs(About.ClickMoreType.JieTuFinish);
                                    // The event carries both the image returned by ReadImageFile
                                    // and the full file path in Imagename.
                                    e2.img = ReadImageFile(img);
                                    e2.Imagename = img;
                                    ClickSend(this, e2);
                                    e.Handled = true;
                                    return;
                                }
                            }
                        }
                        catch { }
                    }
                }
                else if (!testimage.GetDataPresent(DataFormats.Text) && testimage.GetDataPresent(DataFormats.Bitmap))
                {
                    // A bitmap counts only when the clipboard holds no text format as well. The
                    // key is marked handled before the subscriber check, so with no ClickSend
                    // listener the paste is simply dropped.
                    e.Handled = true;
                    Image image = (Bitmap)testimage.GetData(DataFormats.Bitmap);
                    if (ClickSend != null)
                    {
                        About.ClickMoreItemEventArgs e2 = new About.ClickMoreItemEventArgs(About.ClickMoreType.JieTuFinish);
                        // No Imagename is set here: the event carries only the in-memory bitmap.
                        e2.img = image;
                        ClickSend(this, e2);
                        return;
                    }
                }
            }
            else if (e.Control && e.KeyCode == Keys.Return)
            {
            }
            else if (e.KeyCode == Keys.Return)
            {
                // Plain Enter is always swallowed, its key press too, so it never inserts a newline.
                // Only Ctrl+Enter does, through the empty branch above.
                e.Handled = true;
                e.SuppressKeyPress = true;
                // Nothing is sent for an empty box, but the Enter is still swallowed.
                if (!string.IsNullOrEmpty(richTextBox1.Text))
                {
                    string last = richTextBox1.Text;
                    // Only one trailing newline is trimmed, for example one left by Ctrl+Enter;
                    // "ab\n" is sent as "ab".
                    if (last.Substring(last.Length - 1, 1) == "\n")
                    {
                        richTextBox1.Text = last.Substring(0, last.Length - 1);
                    }
                    // Sending reuses the send button's mouse-up handler with null arguments, so
                    // that handler must not depend on its sender or event args.
                    pictureBoxsend_MouseUp(null, null);
                }
            }
        }
        
        /// <summary>
        /// Acts as a watchdog for the history query started by Init or InitFinished. It acts only
        /// when more than 5 seconds have passed since QueryDateTime and QueryFinish is still false.
        /// For example, a tick 5.2 s after the stamp qualifies, but one at exactly 5.0 s does not,
        /// because the test is strictly greater.
        /// </summary>
        private void timer2_Tick(object sender, ElapsedEventArgs e)
        {
            if (DateTime.Now.Subtract(QueryDateTime).TotalSeconds > 5 && !QueryFinish)
            {
                // Contrust runs with an empty record list only when the panel has no items; a
                // panel that already shows messages keeps them.
                if (_ChatPanel1.Items.Count == 0)
                {
                    List<XmlHelper4.ChatRecord> T = new List<XmlHelper4.ChatRecord>();
                    Contrust(T);
                }

                // The panel switches to its disconnect state and the timer stops, so the report is
                // raised once per query. The next history request restarts timer2.
                _ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.TCPDisconnect;
                timer2.Stop();
                if (ClickSend != null)
                {
                    About.ClickMoreItemEventArgs thechatitem = new About.ClickMoreItemEventArgs(About.ClickMoreType.TcpDisconnect, "");
                    ClickSend(this, thechatitem);
                }
            }
        }

        /// <summary>
        /// Copy is enabled only for a non-empty selection. Paste is enabled whenever the clipboard
        /// offers text, a bitmap or HTML, the same formats the KeyDown handler examines.
        /// </summary>
        private void contextMenuStrip2_Opening(object sender, CancelEventArgs e)
        {
            if (string.IsNullOrEmpty(richTextBox1.SelectedText))
            {
                this.toolStripMenuItem1.Enabled = false;
            }
            else
            {
                this.toolStripMenuItem1.Enabled = true;
            }
            IDataObject testimage = Clipboard.GetDataObject();
            if (!testimage.GetDataPresent(DataFormats.Text) && !testimage.GetDataPresent(DataFormats.Bitmap) && !testimage.GetDataPresent(DataFormats.Html))
            {
                this.toolStripMenuItem2.Enabled = false;
            }
            else
            {
                this.toolStripMenuItem2.Enabled = true;
            }
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Clipboard.Clear();
            // This copies only the selected text; the menu item is enabled only when something is
            // selected.
            Clipboard.SetDataObject(this.richTextBox1.SelectedText);
        }

        /// <summary>
        /// Saves a copy of the image file behind the chat panel's current selection. The file name
        /// is SelectText with its first 6 characters dropped, resolved under
        /// Func.ChatRobotImagePath and copied over any existing target. Any failure, including a
        /// SelectText shorter than 6 characters or a missing source file, is swallowed with no
        /// message.
        /// </summary>
        private void ToolStripMenuItemSaveImg_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog dialog1 = new SaveFileDialog();
                dialog1.Title = "图片另存为";
                // The dialog opens in the user's documents folder, or in the root of drive C when
                // that folder path comes back empty.
                string personPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal); 
                if (string.IsNullOrEmpty(personPath))
                {
                    personPath = "C:\\"; 
                }
                dialog1.InitialDirectory = personPath;
                // The suggested name is the literal prefix plus a 14-digit local timestamp, with
                // no extension.
                dialog1.FileName = DateTime.Now.ToString("图片yyyyMMddHHmmss");
                string fileName = _ChatPanel1.SelectText.Substring(6);
                string path = Path.Combine(Func.ChatRobotImagePath, fileName);
                string extension = Path.GetExtension(fileName);
                // For a selection ending in .png, the filter string becomes 图像文件(*.png)|.png.
                string filters = "图像文件(*"+extension+")|" + extension;
                dialog1.Filter = filters;
                if (dialog1.ShowDialog() == DialogResult.OK)
                {
                    // The copy happens only on OK; cancelling writes nothing.
                    System.IO.File.Copy(path, dialog1.FileName, true);
                }
            }
            catch { }
        }

        /// <summary>
        /// Clears the screen: the panel's items and the Chatitem list are emptied, and paging is
        /// reset to page 0 with no message id. LatestRecord moves one day back. The panel is then
        /// re-initialised and built from an empty record list, and any loading or disconnect
        /// indicator is hidden.
        /// </summary>
        private void 清屏ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _ChatPanel1.Items.Clear();
            Chatitem.Clear();
            List<XmlHelper4.ChatRecord> T = new List<XmlHelper4.ChatRecord>();
            CurrentShowPage = 0;
            CurrentShowMsgid = "";
            LatestRecord = DateTime.Now.AddDays(-1);
            _ChatPanel1.Init();
            Contrust(T);
            _ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.None;
        }

        /// <summary>
        /// Lays out the control on every paint, in the same way as Chat_Resize, from Width and
        /// Height. From top to bottom there is a 50-pixel title row, the chat panel, the 36-pixel
        /// panelhistory toolbar, the 72-pixel input panel and a 36-pixel bottom row for the send
        /// button. A right-hand column of width ReleatedIssueWidth holds the two related-question
        /// lists.
        /// </summary>
        private void Chat_Paint(object sender, PaintEventArgs e)
        {
            labeltitle.Size = new Size(this.Width - ReleatedIssueWidth, 50);
            labeltitle.TextAlign = ContentAlignment.MiddleLeft;
            labeltitle.Location = new Point(0, 0);

            this.pictureBoxhengshang.Size = new Size(this.Width, 1);
            this.pictureBoxhengshang.Location = new Point(0, 50);

            // With Height 600: 600 - 36 - 72 - 36 - 50 = 406, so the chat panel spans y 50 to 456.
            // That is where panelhistory starts (600 - 72 - 36 - 36 = 456), so changing one of
            // these constants means changing both expressions here and in Chat_Resize.
            int Chat_Height = this.Height - 36 - 72 - 36 - 50;

            _ChatPanel1.Size = new Size(this.Width - ReleatedIssueWidth - 1, Chat_Height);
            _ChatPanel1.Location = new Point(0, 50);

            this.pictureBoxshu.Size = new Size(1, this.Height - 50);
            this.pictureBoxshu.Location = new Point(_ChatPanel1.Width, 50);
            this.pictureBoxshu.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxmodule.Size = new Size(30, 30);
            this.pictureBoxmodule.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBoxmodule.Location = new Point(this.Width - 40, 10);
            this.panelhistory.Size = new Size(this.Width - ReleatedIssueWidth - 1, 36);
            int panelHeight = 72;
            this.panelhistory.Location = new Point(0, this.Height - panelHeight - 36 - this.panelhistory.Height);
            this.pictureBoxHistorylInfor.Size = new Size(24, 24);
            this.pictureBoxHistorylInfor.Location = new Point(panelhistory.Width - 13 - this.pictureBoxHistorylInfor.Width, 5);
            this.pictureBoxHistorylInfor.SizeMode = PictureBoxSizeMode.StretchImage;

            // The toolbar icons sit at fixed x offsets 37 pixels apart, starting at 12; adding an
            // icon means shifting every one after it.
            this.pictureBoxshuru.Location = new Point(12, 4);
            this.pictureBoxfenlei.Location = new Point(49, 4);
            this.pictureBoxzhaopian.Size = new Size(26, 26);
            this.pictureBoxzhaopian.Location = new Point(86, 4);
            this.pictureBoxpaishe.Size = new Size(26, 26);
            this.pictureBoxpaishe.Location = new Point(123, 4);
            this.pictureBoxyuyin.Location = new Point(160, 4);
            this.pictureBoxbiaoqing.Location = new Point(197, 4);
            // Only this method places screenShotControl2; Chat_Resize leaves it where it is.
            this.screenShotControl2.Location = new Point(234, 4);
            this.pictureBoxheng.Size = new Size(panelhistory.Width, 1);
            this.pictureBoxheng.Location = new Point(0, 0);
            this.pictureBoxheng.SizeMode = PictureBoxSizeMode.StretchImage;

            // The right column below the title is split in two. With Height 600, relatedIssues1
            // gets (600 - 52) / 2 = 274 pixels, a 1-pixel line follows, and relatedIssues2 gets
            // 600 - 1 - 50 - 274 = 275. The width of relatedIssues2 is fixed at 225.
            int relatedIssueHei = (this.Height - 50 - 1 - 1) / 2;
            relatedIssues1.Size = new Size(ReleatedIssueWidth, relatedIssueHei);
            relatedIssues1.Location = new Point(this.Width - relatedIssues1.Width, 50 + 1);
            pictureBoxhengyou.Size = new Size(ReleatedIssueWidth, 1);
            pictureBoxhengyou.Location = new Point(this.Width - relatedIssues1.Width, relatedIssues1.Height + relatedIssues1.Location.Y);
            relatedIssues2.Size = new Size(225, this.Height - 1 - 50 - relatedIssues1.Height);
            relatedIssues2.Location = new Point(this.Width - relatedIssues2.Width, pictureBoxhengyou.Location.Y + pictureBoxhengyou.Height);

            // Which bottom area is laid out depends on ShowType1: the voice recorder, the text
            // input or the category menu. Only the area matching the current mode is touched.
            if (ShowType1 == ShowType.ShowYuYin)
            {
                if (this.Controls.Contains(record))
                {
                    // The recorder is resized only while it is in Controls. It takes the full chat
                    // width and the bottom 108 pixels.
                    record.Size = new Size(_ChatPanel1.Width, 108);
                    record.Location = new Point(0, this.Height - record.Height);
                    record.Refresh();
                }
            }
            if (ShowType1 == ShowType.ShowShuru)
            {
                panelinput.Size = new Size(this.Width - ReleatedIssueWidth - 1, 72);
                panelinput.Location = new Point(0, this.Height - 36 - this.panelinput.Height);
                this.pictureBoxsend.Size = new Size(94, 30);
                // The send button is right-aligned in the chat column with a 6-pixel margin, 33
                // pixels above the bottom. For example, Width 800 with ReleatedIssueWidth 225
                // gives x = 800 - 225 - 1 - 94 - 6 = 474. labelshuoming sits directly to its left,
                // centred vertically on it.
                pictureBoxsend.Location = new Point(this.Width - ReleatedIssueWidth -1 - 94 - 6, this.Height - 33);
                labelshuoming.Location = new Point(pictureBoxsend.Location.X - labelshuoming.Width, pictureBoxsend.Location.Y + (pictureBoxsend.Height - labelshuoming.Height) / 2);
                // The text box is inset 8 pixels on every side of panelinput, hence the 16-pixel
                // reduction in both directions.
                richTextBox1.Size = new Size(panelinput.Width - 16, panelinput.Height - 16);
                richTextBox1.Location = new Point(8, 8);
                richTextBox1.Margin = new Padding(0, 0, 0, 0);
            }
            if (ShowType1 == ShowType.ShowFenlei)
            {
                // panelNoMenu is centred horizontally in the chat column and vertically in the
                // space below panelhistory; the Normal state keeps 40 more pixels free. With
                // Height 600: (600 - 456 - 36 - 36 - 40) / 2 = 16, giving y = 456 + 36 + 16 = 508.
                // The other state gives (600 - 456 - 36 - 36) / 2 = 36 and y = 528.
                if (FirstMenuStatus == MenuStatus.Normal)
                {
                    if (panelNoMenu.Visible)
                    {
                        panelNoMenu.Size = new Size(160, 36);
                        int hei = (this.Height - panelhistory.Location.Y - panelhistory.Height - panelNoMenu.Height - 40) / 2;
                        panelNoMenu.Location = new Point((_ChatPanel1.Width - panelNoMenu.Width) / 2, panelhistory.Location.Y + panelhistory.Height + hei);
                        // MenuClassify1 is 40 pixels high while panelNoMenu is visible and 108
                        // otherwise. Outside the Normal state its size is left alone.
                        MenuClassify1.Size = new Size(_ChatPanel1.Width, 40);
                    }
                    else
                    {
                        MenuClassify1.Size = new Size(_ChatPanel1.Width, 108);
                    }
                }
                else
                {
                    if (panelNoMenu.Visible)
                    {
                        panelNoMenu.Size = new Size(160, 36);
                        int hei = (this.Height - panelhistory.Location.Y -panelhistory.Height- panelNoMenu.Height) / 2;
                        panelNoMenu.Location = new Point((_ChatPanel1.Width - panelNoMenu.Width) / 2, panelhistory.Location.Y + panelhistory.Height + hei);
                    }
                }

            }
        }

        /// <summary>
        /// Repeats the Chat_Paint layout when the size changes. Unlike Chat_Paint, any exception
        /// thrown during layout is swallowed here.
        /// </summary>
        private void Chat_Resize(object sender, EventArgs e)
        {
            try
            {
                
                labeltitle.Size = new Size(this.Width - ReleatedIssueWidth, 50);
                labeltitle.TextAlign = ContentAlignment.MiddleLeft;
                labeltitle.Location = new Point(0, 0);

                this.pictureBoxhengshang.Size = new Size(this.Width, 1);
                this.pictureBoxhengshang.Location = new Point(0, 50);

                // Same vertical budget as in Chat_Paint: the chat panel gets Height minus 194
                // pixels.
                int Chat_Height = this.Height - 36 - 72 - 36 - 50;

                _ChatPanel1.Size = new Size(this.Width - ReleatedIssueWidth - 1, Chat_Height);
                _ChatPanel1.Location = new Point(0, 50);

                this.pictureBoxshu.Size = new Size(1, this.Height - 50);
                this.pictureBoxshu.Location = new Point(_ChatPanel1.Width, 50);
                this.pictureBoxshu.SizeMode = PictureBoxSizeMode.StretchImage;
                this.pictureBoxmodule.Size = new Size(30, 30);
                this.pictureBoxmodule.SizeMode = PictureBoxSizeMode.StretchImage;
                pictureBoxmodule.Location = new Point(this.Width - 40, 10);
                this.panelhistory.Size = new Size(this.Width - ReleatedIssueWidth-1, 36);
                int panelHeight = 72;
                this.panelhistory.Location = new Point(0, this.Height - panelHeight - 36 - this.panelhistory.Height);
                this.pictureBoxHistorylInfor.Size = new Size(24, 24);

                this.pictureBoxHistorylInfor.Location = new Point(panelhistory.Width - 13 - this.pictureBoxHistorylInfor.Width, 5);
                this.pictureBoxHistorylInfor.SizeMode = PictureBoxSizeMode.StretchImage;

                this.pictureBoxshuru.Location = new Point(12, 4);
                this.pictureBoxfenlei.Location = new Point(49, 4);
                this.pictureBoxzhaopian.Size = new Size(26, 26);
                this.pictureBoxzhaopian.Location = new Point(86, 4);
                this.pictureBoxpaishe.Size = new Size(26, 26);
                this.pictureBoxpaishe.Location = new Point(123, 4);
                this.pictureBoxyuyin.Location = new Point(160, 4);
                this.pictureBoxbiaoqing.Location = new Point(197, 4);
                this.pictureBoxheng.Size = new Size(panelhistory.Width, 1);
                this.pictureBoxheng.Location = new Point(0, 0);
                this.pictureBoxheng.SizeMode = PictureBoxSizeMode.StretchImage;

                int relatedIssueHei = (this.Height - 50 - 1 - 1) / 2;
                relatedIssues1.Size = new Size(ReleatedIssueWidth, relatedIssueHei);
                relatedIssues1.Location = new Point(this.Width - relatedIssues1.Width, 50 + 1);
                pictureBoxhengyou.Size = new Size(ReleatedIssueWidth, 1);
                pictureBoxhengyou.Location = new Point(this.Width - relatedIssues1.Width, relatedIssues1.Height + relatedIssues1.Location.Y);
                relatedIssues2.Size = new Size(225, this.Height - 1 - 50 - relatedIssues1.Height);
                relatedIssues2.Location = new Point(this.Width - relatedIssues2.Width, pictureBoxhengyou.Location.Y + pictureBoxhengyou.Height);

             

                if (ShowType1 == ShowType.ShowYuYin)
                {
                    if (this.Controls.Contains(record))
                    {
                        record.Size = new Size(_ChatPanel1.Width, 108);
                        record.Location = new Point(0, this.Height - record.Height);
                        record.Refresh();
                    }
                }

                if (ShowType1 == ShowType.ShowShuru)
                {
                    panelinput.Size = new Size(this.Width - ReleatedIssueWidth - 1, 72);
                    panelinput.Location = new Point(0, this.Height - 36 - this.panelinput.Height);
                    this.pictureBoxsend.Size = new Size(94, 30);
                    pictureBoxsend.Location = new Point(this.Width - ReleatedIssueWidth - 1 - 94 - 6, this.Height - 33);
                    labelshuoming.Location = new Point(pictureBoxsend.Location.X - labelshuoming.Width, pictureBoxsend.Location.Y + (pictureBoxsend.Height - labelshuoming.Height) / 2);
                    richTextBox1.Size = new Size(panelinput.Width - 16, panelinput.Height - 16);
                    richTextBox1.Location = new Point(8, 8);
                    richTextBox1.Margin = new Padding(0, 0, 0, 0);
                }
                if (ShowType1 == ShowType.ShowFenlei)
                {
                    if (FirstMenuStatus == MenuStatus.Normal)
                    {
                        if (panelNoMenu.Visible)
                        {
                            panelNoMenu.Size = new Size(160, 36);
                            int hei = (this.Height - panelhistory.Location.Y - panelhistory.Height - panelNoMenu.Height-40) / 2;
                            panelNoMenu.Location = new Point((_ChatPanel1.Width - panelNoMenu.Width) / 2, panelhistory.Location.Y + panelhistory.Height + hei);
                            MenuClassify1.Size = new Size(_ChatPanel1.Width, 40);
                        }
                        else
                        {
                            MenuClassify1.Size = new Size(_ChatPanel1.Width, 108);
                        }
                    }
                    else
                    {
                        if (panelNoMenu.Visible)
                        {
                            panelNoMenu.Size = new Size(160, 36);
                            int hei = (this.Height - panelhistory.Location.Y - panelhistory.Height - panelNoMenu.Height) / 2;
                            panelNoMenu.Location = new Point((_ChatPanel1.Width - panelNoMenu.Width) / 2, panelhistory.Location.Y + panelhistory.Height + hei);
                        }
                    }

                }
            }
            catch { }
        }

        /// <summary>
        /// 初始化完成后发起历史聊天查询
        /// </summary>
        public void InitFinished()
        {
            try
            {
                // Only an existing conversation (isnewconcerd false) asks for history.
                // deleteRecordTime is refreshed first through its ref argument and the panel shows
                // its loading state. Then, if ClickSend has a listener, a QueryChatHistory request
                // is raised for this company and robot.
                if (!isnewconcerd)
                {
                    XmlHelper4.GetEarliest(Func.Deletetabelname, Func.database, companyid, robotid, ref deleteRecordTime, false);
                    _ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.Loading;
                    if (ClickSend != null)
                    {
                        About.ClickMoreItemEventArgs thechatitem = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryChatHistory, false);
                        QueryFinish = false;
                        thechatitem.IsQun = false;
                        thechatitem.companyid = companyid;
                        thechatitem.robotid = robotid;
                        thechatitem.submitcontent = "0"; //设置chatrecords为第一条数据
                        // QueryDateTime is stamped and timer2 started before the event is raised,
                        // so timer2_Tick counts its 5 seconds from the request.
                        this.QueryDateTime = DateTime.Now;
                        timer2.Start();
                        ClickSend(this, thechatitem);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, with a time-of-day prefix, only when Func.LogErrorWrite is
                // set; otherwise they are dropped.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   RobotInitFinished:" + ex.Message);
                }
            }
        }
        /// <summary>
        /// 界面初始化
        /// </summary>
        public void Init(Image RobotImage1, string companyname1, string companyid1, string robotid1, bool isnewconcerd1, string robotname1, Image moduleimage1, bool defaultnimage1, string moduleurl1, string modulename,bool moduleExit,string chatcache,int classfiy1)
        {
            // Prepares the control for a company and robot pair. It resets mode and paging state,
            // sets the avatar and module icon, and clears the related-question lists. It then
            // restores the draft text, either builds a new conversation or requests history, and
            // finally starts the menu and common-question queries.
            _ChatPanel1.EnterFocus = true;//获得键盘焦点
            moduleimage = moduleimage1;

            // Each Init returns to the Init menu status and text-input mode before ShowPanel runs.
            FirstMenuStatus = MenuStatus.Init;
            ShowType1 = ShowType.ShowShuru;
            ShowPanel();
            CurrentShowPage = 0;
            CurrentShowMsgid = "";
            companyid = companyid1;
            robotid = robotid1;

            bool defaultimage = false;
            personimage = Func.GetUserImage(Func.PersonInfo.memId, Resources.yong_hu_tou_xiang_xiao, ref defaultimage);

            ChatListReleatedIssuesItem release1;
            ChatListReleatedIssuesItem release2;
            ImageList AppImageList;

            // When defaultimage comes back true, the avatar goes through a new 38×38, 32-bit
            // ImageList, and the list's copy is the one kept in personimage.
            if (defaultimage)
            {
                AppImageList = new ImageList();
                AppImageList.ColorDepth = ColorDepth.Depth32Bit;
                AppImageList.ImageSize = new Size(38, 38);
                AppImageList.TransparentColor = Color.Transparent;//设置透明背景色
                if (AppImageList.Images.Keys.Contains(Func.PersonInfo.memId))
                {
                    AppImageList.Images.RemoveByKey(Func.PersonInfo.memId);
                }
                AppImageList.Images.Add(Func.PersonInfo.memId, personimage);
                personimage = AppImageList.Images[Func.PersonInfo.memId];
            }
            // _ChatPanel1.Init is run through Invoke when Init is called off the UI thread; the
            // later UI work is split the same way.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    _ChatPanel1.Init();
                }));
            }
            else
            {
                _ChatPanel1.Init();
            }

            // SetLastSelected is given the previous SelectedIndex before the text-input icon
            // becomes the selection and gets its selected image.
            SetLastSelected(SelectedIndex);
            SelectedIndex = panelhistory.Controls.IndexOf(pictureBoxshuru);
            this.pictureBoxshuru.Image = Resources.shu_ru_3;
            pictureBoxmodule.Image = moduleimage;
            defaultnimage = defaultnimage1;
            companyname = companyname1;
            robotname = "知识机器人";
            m_ModuleUrl = moduleurl1;
            classfiy = classfiy1;
            // The module icon is hidden when moduleExit is false. Otherwise, a non-default image
            // is scaled to 30×30 through an ImageList and passed to HandleImage with white before
            // display, while a default image is shown as given.
            if (moduleExit == false)
            {
                this.pictureBoxmodule.Visible = false;
            }
            else
            {
                if (defaultnimage1 == false)
                {
                    AppImageList = new ImageList();
                    AppImageList.ImageSize = new Size(30, 30);
                    AppImageList.ColorDepth = ColorDepth.Depth32Bit;
                    AppImageList.Images.Add("0", moduleimage);
                    Image haha = AppImageList.Images["0"];
                    haha = HandleImage(haha, Color.White);
                    this.pictureBoxmodule.Visible = true;
                    pictureBoxmodule.Image = haha;
                }


                else
                {
                    pictureBoxmodule.Image = moduleimage1;
                }

            }

           
            // A category menu left in Controls from earlier is taken off the control here; it is
            // removed, not disposed.
            if (MenuClassify1 != null)
            {
                if (this.Controls.Contains(MenuClassify1))
                {
                    this.Controls.Remove(MenuClassify1);
                }
            }

            isnewconcerd = isnewconcerd1;

            robotimage = RobotImage1;
            // Each related-question list is emptied and gets a single header item.
            relatedIssues1.Items.Clear();
            relatedIssues2.Items.Clear();
            release1 = new ChatListReleatedIssuesItem("常用问题");
            relatedIssues1.Items.Add(release1);
            release2 = new ChatListReleatedIssuesItem("相关问题");
            relatedIssues2.Items.Add(release2);

            // deleteRecordTime is refreshed for the new company and robot before any history
            // request. Chatitem is cleared so no records from the previous conversation remain.
            XmlHelper4.GetEarliest(Func.Deletetabelname, Func.database, companyid, robotid, ref deleteRecordTime, false);
            Chatitem.Clear();
            // Both branches do the same work on the UI thread. Only the direct branch refreshes
            // the panel and gives an empty modulename the generic title.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    _ChatPanel1.Items.Clear();
                    // The cached draft is restored with the caret at its end.
                    richTextBox1.Text = chatcache;
                    if (!string.IsNullOrEmpty(richTextBox1.Text))
                    {
                        richTextBox1.Select(richTextBox1.TextLength, 0);
                    }
                    // "全部应用" selects a fixed title and MooduleName; any other name gets the robot
                    // suffix in the title and is kept as MooduleName.
                    if (modulename == "全部应用")
                    {
                        labeltitle.Text = "企业智能机器人";
                        MooduleName = "企业智能机器人";
                    }
                    else
                    {
                        labeltitle.Text = modulename + "机器人";
                        MooduleName = modulename;
                    }
                    tooltip1.RemoveAll();

                    tooltip1.SetToolTip(this.pictureBoxmodule, "进入" + modulename);

                    // A new conversation is built locally and LatestRecord is set to now. An
                    // existing one shows the loading state and raises the same QueryChatHistory
                    // request as InitFinished, watched by timer2.
                    if (isnewconcerd)
                    {
                        this._ChatPanel1.ShowNickName = true;
                        ConstructNewConcerd();
                        this.LatestRecord = DateTime.Now;
                    }
                    else
                    {
                        _ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.Loading;
                        if (ClickSend != null)
                        {
                            About.ClickMoreItemEventArgs thechatitem = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryChatHistory, false);
                            QueryFinish = false;
                            thechatitem.IsQun = false;
                            thechatitem.companyid = companyid;
                            thechatitem.robotid = robotid;
                            thechatitem.submitcontent = "0"; //设置chatrecords为第一条数据
                            this.QueryDateTime = DateTime.Now;
                            timer2.Start();
                            ClickSend(this, thechatitem);
                        }
                    }
                    // This layout uses a 36-pixel top row and a fixed 223-pixel right column. It
                    // holds until the next Chat_Paint or Chat_Resize lays everything out again
                    // from ReleatedIssueWidth. With Height 600, the chat panel and relatedIssues1
                    // get 600 - 180 = 420 pixels.
                    int height = this.Height - 36 - 72 - 36 - 36;
                    _ChatPanel1.Size = new Size(this.Width - 223 - 1, height);
                    _ChatPanel1.Location = new Point(0, 36);
                    relatedIssues1.Size = new Size(223, height);
                    relatedIssues1.Location = new Point(_ChatPanel1.Width + 1, 36);
                    // Two queries, one for the first menu level and one for the common questions,
                    // start through the delegate's BeginInvoke. Each passes its Task as the async
                    // state to CallBackUpdateUI, and their completions are not ordered against
                    // each other.
                    Task menuTask = new Task(TaskType.GetMenuFirst, "");
                    QueryHandler queryHandle = Query.QueryResult;
                    queryHandle.BeginInvoke(menuTask, new AsyncCallback(CallBackUpdateUI), menuTask);

                    Task questionsTask = new Task(TaskType.GetCommonlyQuestion, "");
                    queryHandle.BeginInvoke(questionsTask, new AsyncCallback(CallBackUpdateUI), questionsTask);
                   
                }));
            }
            else
            {
                _ChatPanel1.Items.Clear();
                _ChatPanel1.Refresh();
                richTextBox1.Text = chatcache;
                if (!string.IsNullOrEmpty(richTextBox1.Text))
                {
                    richTextBox1.Select(richTextBox1.TextLength, 0);
                }
                if (modulename == "全部应用")
                {
                    labeltitle.Text = "企业智能机器人";
                    MooduleName = "企业智能机器人";
                }
                else if (String.IsNullOrEmpty(modulename))
                {
                    labeltitle.Text = "企业智能机器人";
                    MooduleName = "企业智能机器人";
                }
                else
                {
                    labeltitle.Text = modulename + "机器人";
                    MooduleName = modulename;
                }
                tooltip1.RemoveAll();

                tooltip1.SetToolTip(this.pictureBoxmodule, "进入" + modulename);

                if (isnewconcerd)
                {
                    this._ChatPanel1.ShowNickName = true;
                    ConstructNewConcerd();
                    this.LatestRecord = DateTime.Now;
                }
                else
                {
                    _ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.Loading;
                    if (ClickSend != null)
                    {
                        About.ClickMoreItemEventArgs thechatitem = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryChatHistory, false);
                        QueryFinish = false;
                        thechatitem.IsQun = false;
                        thechatitem.companyid = companyid;
                        thechatitem.robotid = robotid;
                        thechatitem.submitcontent = "0"; //设置chatrecords为第一条数据
                        this.QueryDateTime = DateTime.Now;
                        timer2.Start();
                        ClickSend(this, thechatitem);
                    }
                }
                // Same temporary layout as in the invoked branch: height Height - 180 and a right
                // column 223 pixels wide.
                int height = this.Height - 36 - 72 - 36 - 36;
                _ChatPanel1.Size = new Size(this.Width - 223 - 1, height);
                _ChatPanel1.Location = new Point(0, 36);
                relatedIssues1.Size = new Size(223, height);
                relatedIssues1.Location = new Point(_ChatPanel1.Width + 1, 36);
                Task menuTask = new Task(TaskType.GetMenuFirst, "");
                QueryHandler queryHandle = Query.QueryResult;
                queryHandle.BeginInvoke(menuTask, new AsyncCallback(CallBackUpdateUI), menuTask);
              
                Task questionsTask = new Task(TaskType.GetCommonlyQuestion, "");
                queryHandle.BeginInvoke(questionsTask, new AsyncCallback(CallBackUpdateUI), questionsTask);
               
            }

        }

        /// <summary>
        /// 视频播放器
        /// </summary>
        private void ConstructMediaPlayer()
        {
            // Creates a hidden Windows Media Player ActiveX control and adds it to this control.
            // The add happens between BeginInit and EndInit; position, name, size and tab index
            // are set afterwards. Any failure is swallowed, which can leave axWindowsMediaPlayer1
            // created but not added.
            try
            {
                this.axWindowsMediaPlayer1 = new AxWindowsMediaPlayer();

                this.axWindowsMediaPlayer1.Visible = false;
                ((ISupportInitialize)(this.axWindowsMediaPlayer1)).BeginInit();
                this.Controls.Add(this.axWindowsMediaPlayer1);
                ((ISupportInitialize)(this.axWindowsMediaPlayer1)).EndInit();
                this.axWindowsMediaPlayer1.Enabled = true;
                this.axWindowsMediaPlayer1.Location = new Point(210, 6);
                this.axWindowsMediaPlayer1.Name = "axWindowsMediaPlayer1";
                this.axWindowsMediaPlayer1.Size = new Size(75, 23);
                this.axWindowsMediaPlayer1.TabIndex = 13;
                this.axWindowsMediaPlayer1.Visible = false;
            }
            catch { }
        }

    }
}
