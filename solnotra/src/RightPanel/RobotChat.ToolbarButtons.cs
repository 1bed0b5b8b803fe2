/*
 * Handles the chat control's toolbar icons, context menu and clipboard, and sends images, voice
 * clips and expressions into the chat. Toolbar icons swap between normal, hover and selected
 * images. Icons that own a panel set ShowType1 and call ShowPanel, and ShowType1 stops hover from
 * overwriting the selected image. Each send follows the same order: it may add a time separator,
 * appends a chat item, updates the XML summary through XmlHelper4, raises ClickSend with sendchat,
 * and then queues an upload Task through QueryHandler.BeginInvoke, with CallBackUpdateUI as the
 * completion callback. Opening the module icon first calls JudgeInstalledBrowerRequired, which
 * returns a non-empty path only when the launch can go ahead.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using _CUSTOM_CONTROLS;
using System.IO;
using System.Windows.Forms;
using solnotra.Tool;

using System.Diagnostics;

namespace solnotra.RightPanel
{
    public partial class RobotChat : UserControl
    {
        #region 辅助函数

        // 检测运行库或浏览器是否安装
        private void JudgeInstalledBrowerRequired(ref string chrompath)
        {
            // Cleared first so the caller sees an empty path unless a branch below sets one.
            // pictureBoxmodule_MouseUp treats an empty path as "do not open the module".
            chrompath = "";
            // The non-XP branch only checks for the runtime library and then takes a fixed browser
            // path. The XP branch instead searches for an installed browser executable under two
            // keys.
            if (!Func.IsXp)
            {
                // 判断vc是否安装
                if (!Func.InstallVCRunTime())
                {
                    // 没安装
                    if (this.InvokeRequired == true)
                    {
                        // Off the UI thread, the prompt is marshalled through Invoke. The returns
                        // inside the delegate only leave the delegate, so chrompath stays empty
                        // whatever the user chooses.
                        this.Invoke(new EventHandler(delegate
                        {
                            CommonTiShiKuang f = new CommonTiShiKuang("检测到您的系统未安装VC2015及以上运行库,是否需要安装？", 6, "", "");

                            f.StartPosition = FormStartPosition.Manual;
                            // Centres the dialog on the control three parents up, which is also
                            // cast to MainForm as the owner. This needs that ancestor chain to
                            // exist and be a MainForm, or it throws. Example: ancestor Left 100,
                            // Width 800 and dialog Width 400 give X = 100 + (800 - 400) / 2 = 300.
                            f.Location = new System.Drawing.Point(this.Parent.Parent.Parent.Left + (this.Parent.Parent.Parent.Width - f.Width) / 2, this.Parent.Parent.Parent.Top + (this.Parent.Parent.Parent.Height - f.Height) / 2);
                            f.Owner = (MainForm)this.Parent.Parent.Parent;
                            // Accepting starts the bundled installer from the program folder.
                            // chrompath stays empty, so the module is not opened on this click and
                            // the user has to click again after installing.
                            if (f.ShowDialog() == DialogResult.OK)
                            {
                                Process.Start(System.IO.Path.Combine(Func.SOLNOTRAExePath, "vcredist_x86.exe"));
                                return;
                            }

                            return;
                        }));
                        return;
                    }
                    else
                    {
                        // Same prompt as in the Invoke branch, shown directly because the call is
                        // already on the UI thread.
                        CommonTiShiKuang f = new CommonTiShiKuang("检测到您的系统未安装VC2015及以上运行库,是否需要安装？", 6, "", "");

                        f.StartPosition = FormStartPosition.Manual;
                        f.Location = new System.Drawing.Point(this.Parent.Parent.Parent.Left + (this.Parent.Parent.Parent.Width - f.Width) / 2, this.Parent.Parent.Parent.Top + (this.Parent.Parent.Parent.Height - f.Height) / 2);
                        f.Owner = (MainForm)this.Parent.Parent.Parent;
                        if (f.ShowDialog() == DialogResult.OK)
                        {
                            Process.Start(System.IO.Path.Combine(Func.SOLNOTRAExePath, "vcredist_x86.exe"));
                            return;
                        }
                    }
                }
                // 已安装
                else
                {
                    // The runtime is present, so the configured browser path is returned as is.
                    // Unlike the XP branch, it is not checked with File.Exists here.
                    chrompath = Func.ChromeExePath;
                    return;
                }
            }
            // XP
            else
            {
                // 判断谷歌浏览器是否安装
                chrompath = Func.CheckChrome("chrome");
                // A hit needs both a non-empty path and an existing file. Otherwise the second
                // browser key is tried.
                if (string.IsNullOrEmpty(chrompath) || !File.Exists(chrompath))
                {
                    // 判断奇安信浏览器是否安装
                    chrompath = Func.CheckChrome("TSBrowser");
                    if (string.IsNullOrEmpty(chrompath) || !File.Exists(chrompath))
                    {
                        // Reset so that a path returned by CheckChrome for a file that does not
                        // exist is never handed back to the caller.
                        chrompath = "";
                        // 展示提示框
                        if (this.InvokeRequired == true)
                        {
                            this.Invoke(new EventHandler(delegate
                            {
                                CommonTiShiKuang f = new CommonTiShiKuang("检测到您的系统未安装Google Chrome浏览器,是否需要安装？", 6, "", "");

                                f.StartPosition = FormStartPosition.Manual;
                                f.Location = new System.Drawing.Point(this.Parent.Parent.Parent.Left + (this.Parent.Parent.Parent.Width - f.Width) / 2, this.Parent.Parent.Parent.Top + (this.Parent.Parent.Parent.Height - f.Height) / 2);
                                f.Owner = (MainForm)this.Parent.Parent.Parent;
                                if (f.ShowDialog() == DialogResult.OK)
                                {
                                    // Unlike the runtime case, nothing is launched here. On OK the
                                    // host is asked, through ClickSend with DownGooleChrome, to
                                    // handle the download.
                                    if (ClickSend != null)
                                    {
                                        ClickSend(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.DownGooleChrome, false));
                                    }
                                }

                                return;
                            }));
                            return;
                        }
                        else
                        {
                            CommonTiShiKuang f = new CommonTiShiKuang("检测到您的系统未安装Google Chrome浏览器,是否需要安装？", 6, "", "");

                            f.StartPosition = FormStartPosition.Manual;
                            f.Location = new System.Drawing.Point(this.Parent.Parent.Parent.Left + (this.Parent.Parent.Parent.Width - f.Width) / 2, this.Parent.Parent.Parent.Top + (this.Parent.Parent.Parent.Height - f.Height) / 2);
                            f.Owner = (MainForm)this.Parent.Parent.Parent;
                            if (f.ShowDialog() == DialogResult.OK)
                            {
                                if (ClickSend != null)
                                {
                                    ClickSend(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.DownGooleChrome, false));
                                }
                            }
                        }
                    }
                }
            }
        }

        // 单击界面上的模块图标
        private void pictureBoxmodule_MouseUp(object sender, MouseEventArgs e)
        {
            // Restores the icon first. defaultnimage picks the built-in image. Otherwise the
            // custom moduleimage is rescaled and passed through HandleImage with white.
            if (defaultnimage == true)
            {
                this.pictureBoxmodule.Image = solnotra.Properties.Resources.mo_reng_mo_kuai_1_icon;
            }
            else
            {
                // Adding to an ImageList with a 30×30 size and 32-bit depth makes the list hold a
                // rescaled copy, and reading key "0" returns that 30×30 version.
                ImageList myImageList = new ImageList { ImageSize = new Size(30, 30), ColorDepth = ColorDepth.Depth32Bit, Images = { { "0", moduleimage } } };
                Image img = myImageList.Images["0"];
                img = HandleImage(img, Color.White);
                this.pictureBoxmodule.Visible = true;
                this.pictureBoxmodule.Image = img;
            }

            // 判断是否安装浏览器
            string chrompath = "";
            JudgeInstalledBrowerRequired(ref chrompath);
            // Only continues when JudgeInstalledBrowerRequired found a browser path. Otherwise a
            // prompt was shown or an installer started, and nothing is queued.
            if (!string.IsNullOrEmpty(chrompath))
            {
                // Comma-joined fields in the order module url, company id, member id, robot id.
                // Example: "m", "c1", "42", "r7" give "m,c1,42,r7". A comma inside any value would
                // shift the fields for whoever splits this string.
                string param = m_ModuleUrl + "," + companyid + "," + Func.PersonInfo.memId + "," + robotid;
                Task task = new Task(TaskType.GetModule, param);
                string address = "app/veldabex-cloud-system/dist/index.html#/cloud_service";
                // Any url containing the substring "http" anywhere is used as the full address.
                // Any other value is treated as relative and appended to Func.AddUrl.
                if (m_ModuleUrl.Contains("http") || m_ModuleUrl.Contains("https"))
                {
                    address = m_ModuleUrl;
                }
                else
                {
                    address = Func.AddUrl + m_ModuleUrl;
                }

                task.rawurl = address;
                task.chromepath = chrompath;
                task.moduleurl = m_ModuleUrl;
                // The delegate's BeginInvoke runs QueryResult asynchronously and then calls
                // CallBackUpdateUI, passing the task as the state object, so the result comes back
                // through that callback rather than here.
                QueryHandler getversion = new QueryHandler(RobotChat.Query.QueryResult);
                getversion.BeginInvoke(task, new AsyncCallback(CallBackUpdateUI), task);
            }           
        }

        #endregion 辅助函数

        /// <summary>
        /// Copies the input box selection if there is one. Otherwise it copies the chat panel's
        /// selection, which for image items is a marker followed by a file name.
        /// </summary>
        private void 复制ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string tex = "";

            if (string.IsNullOrEmpty(this.richTextBox1.SelectedText) == false)
            {
                tex = this.richTextBox1.SelectedText;
            }
            else
            {
                tex = this._ChatPanel1.SelectText;
            }

            // Substring(6) drops exactly the six characters of the "[复制图片]" marker. This only
            // works when the marker starts the text, which leaves the bare file name that is
            // resolved under ChatRobotImagePath.
            if (tex.Contains("[复制图片]"))
            {
                string file = tex.Substring(6);
                string tmpFile = System.IO.Path.Combine(Func.ChatRobotImagePath, file);
                // CF_HTML payload with header offsets computed from the content, so other programs paste it as an img
                // pointing at the local file. Backslashes become slashes for the file URL.
                string frag = string.Format("<img src=\"file:///{0}\" />", tmpFile.Replace("\\", "/"));
                string pre = "<html>\r\n<body>\r\n<!--StartFragment-->";
                string post = "<!--EndFragment-->\r\n</body>\r\n</html>";
                string head = "Version:0.9\r\n" + "StartHTML:{0:D8}\r\n" + "EndHTML:{1:D8}\r\n" + "StartFragment:{2:D8}\r\n" + "EndFragment:{3:D8}\r\n" + "SourceURL:file:///C:/Develop/ADITALL/MIXER/playerAS3/bin/sharp-copy-test.html\r\n";
                System.Text.Encoding utf8 = System.Text.Encoding.UTF8;
                // The header offsets use D8, so each is always eight digits, and formatting the
                // header with zeros gives the same byte length as the final header. Offsets are
                // UTF-8 byte counts, which matters when the file path contains non-ASCII
                // characters.
                int startHtml = utf8.GetByteCount(string.Format(head, 0, 0, 0, 0));
                int startFrag = startHtml + utf8.GetByteCount(pre);
                // Worked example: a 180-byte header gives StartHTML 180. The 36-byte prefix gives
                // StartFragment 216. A 50-byte img tag gives EndFragment 266. The 36-byte suffix
                // gives EndHTML 302.
                int endFrag = startFrag + utf8.GetByteCount(frag);
                int endHtml = endFrag + utf8.GetByteCount(post);
                string d = string.Format(head, startHtml, endHtml, startFrag, endFrag) + pre + frag + post;
                // Cleared before each write so no format left from an earlier copy stays next to
                // the new data.
                Clipboard.Clear();
                Clipboard.SetText(d, TextDataFormat.Html);
            }
            else
            {
                Clipboard.Clear();
                // Non-image selections go onto the clipboard as plain text.
                Clipboard.SetDataObject(tex);
            }

        }
        /// <summary>
        /// The panel is set to MouseDown while the menu is open, and Closed sets it back to Show.
        /// With no selection, the menu still opens but Copy is disabled and Save Image is hidden.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this._ChatPanel1.ShowRightMenu = _ChatPanel.RightMenuState.MouseDown;
            string t = this._ChatPanel1.SelectText;
            // 没选中文字，啥都不显示
            if (string.IsNullOrEmpty(t))
            {
                this._ChatPanel1.ShowRightMenu = _ChatPanel.RightMenuState.Hide;
                this.copyToolStripMenuItem.Enabled = false;
                this.ToolStripMenuItemSaveImg.Visible = false;
                return;
            }

            // Save Image is offered only when the selection is an image marker. Copy is re-enabled
            // in both branches because the empty-selection case disabled it.
            if (t.Contains("[复制图片]"))
            {
                this.copyToolStripMenuItem.Visible = true;
                this.copyToolStripMenuItem.Enabled = true;
                this.ToolStripMenuItemSaveImg.Visible = true;
            }

            else
            {
                this.copyToolStripMenuItem.Visible = true;
                copyToolStripMenuItem.Enabled = true;
                this.ToolStripMenuItemSaveImg.Visible = false;
            }
        }
        private void contextMenuStrip1_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Restores the panel's normal menu state and repaints it so any highlight drawn while
            // the menu was open is redrawn.
            this._ChatPanel1.ShowRightMenu = _ChatPanel.RightMenuState.Show;
            this._ChatPanel1.Refresh();
        }

        /// <summary>
        /// Forwards a plain MouseClick to the host with a null sender. The chat panel, history,
        /// input and control-level click handlers below do exactly the same.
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
        /// Clipboard formats are tried in order: HTML, then bitmap, then text. HTML that has no img
        /// tag matches no branch and pastes nothing, even if plain text is also on the clipboard.
        /// </summary>
        private void 粘贴ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IDataObject fetch = Clipboard.GetDataObject(); //读取剪贴板
            if (fetch.GetDataPresent(DataFormats.Html))   //判断一下格式是否支持
            {
                string html = fetch.GetData(DataFormats.Html).ToString(); //得到html格式的数据
                string noHTMLString = System.Text.RegularExpressions.Regex.Replace(html, "<[^>]*>", ""); // 不用标签格式
                System.Text.RegularExpressions.Regex regImg = new System.Text.RegularExpressions.Regex(@"<img\s+[^>]*\s*src\s*=\s*([']?)(?<url>\S+)'?[^>]*>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                System.Text.RegularExpressions.Match m = regImg.Match(html);
                if (m.Success)          //如果含有图片结尾符号
                {
                    try
                    {
                        int f = m.Value.IndexOf("=");
                        string imgsr = m.Value.Substring(f + 2).Substring(8); //找到图片文件的完整路径
                        f = imgsr.IndexOf("\"");
                        imgsr = imgsr.Substring(0, f);

                        if (File.Exists(imgsr))
                        {
                            if (ClickSend != null)
                            {
                                // The pasted image file is reported as a finished screenshot
                                // (JieTuFinish), with the image read into memory through
                                // ReadImageFile and its full path as the name.
                                About.ClickMoreItemEventArgs f1 = new About.ClickMoreItemEventArgs(About.ClickMoreType.JieTuFinish);
                                f1.img = ReadImageFile(imgsr);
                                f1.Imagename = imgsr;
                                ClickSend(this, f1);
                            }
                        }
                    }
                    catch
                    {
                    }
                    return;
                }
            }
            else if (fetch.GetDataPresent(DataFormats.Bitmap)) //粘贴板上不是HTML格式的数据 首先判断是不是直接拷贝到的图像
            {
                // A raw bitmap has no file behind it, so Imagename is left unset on the event.
                Image img = (Bitmap)fetch.GetData(DataFormats.Bitmap);
                if (ClickSend != null)
                {
                    About.ClickMoreItemEventArgs f1 = new About.ClickMoreItemEventArgs(About.ClickMoreType.JieTuFinish);
                    f1.img = img;
                    ClickSend(this, f1);
                }
            }
            else //不然就执行普通文本粘贴
            {
                if (fetch.GetDataPresent(DataFormats.Text))
                {
                    // Inserts the text at the caret. The caret is then moved to the end.
                    this.richTextBox1.SelectedText = fetch.GetData(DataFormats.Text).ToString();
                }
                // Runs whether or not text was present, so the caret always ends at the end of the
                // input and is scrolled into view.
                this.richTextBox1.Select(this.richTextBox1.TextLength, 0);
                this.richTextBox1.ScrollToCaret();
                return;
            }
        }

        /// <summary>
        /// Hover shows the _2 image and leave shows _1, except while this button's panel is active.
        /// That way the selected _3 image is not replaced.
        /// </summary>
        private void pictureBoxshuru_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            if (this.ShowType1 != ShowType.ShowShuru)
            {
                this.pictureBoxshuru.Image = solnotra.Properties.Resources.shu_ru_2;
            }
        }

        private void pictureBoxshuru_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            if (this.ShowType1 != ShowType.ShowShuru)
            {
                this.pictureBoxshuru.Image = solnotra.Properties.Resources.shu_ru_1;
            }
        }
        // 切换至输入界面
        private void pictureBoxshuru_MouseClick(object sender, MouseEventArgs e)
        {
            // The previous index is recorded before switching. SelectedIndex then becomes the
            // icon's position in panelhistory.Controls, or -1 if the icon is not a child of that
            // panel.
            SetLastSelected(SelectedIndex);
            this.ShowType1 = ShowType.ShowShuru;
            ShowPanel();
            this.pictureBoxshuru.Image = solnotra.Properties.Resources.shu_ru_3;
            this.SelectedIndex = this.panelhistory.Controls.IndexOf(this.pictureBoxshuru);
            if (ClickSend != null)
            {
                ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.MouseClick));
            }
        }

        private void Chat4_Load(object sender, EventArgs e)
        {
            // 初始化输入框
            this.SelectedIndex = this.panelhistory.Controls.IndexOf(this.pictureBoxshu);
            this.ShowType1 = ShowType.ShowShuru;
            ShowPanel();
        }

        private void pictureBoxzhaopian_MouseDown(object sender, MouseEventArgs e)
        {
            // Pressed image. The matching enter and leave handlers further down set the hover and
            // normal images back.
            this.pictureBoxzhaopian.Image = solnotra.Properties.Resources.zhao_pian_3;
        }

        private void pictureBoxfenlei_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            if (this.ShowType1 != ShowType.ShowFenlei)
            {
                this.pictureBoxfenlei.Image = solnotra.Properties.Resources.fen_lei_2;
            }
        }

        private void pictureBoxfenlei_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            if (this.ShowType1 != ShowType.ShowFenlei)
            {
                this.pictureBoxfenlei.Image = solnotra.Properties.Resources.fen_lei_1;
            }
        }

        private void pictureBoxpaishe_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            // The camera button has no panel state, so hover and leave always swap its image.
            this.pictureBoxpaishe.Image = solnotra.Properties.Resources.pai_she_2;
        }

        private void pictureBoxpaishe_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            pictureBoxpaishe.Image = solnotra.Properties.Resources.pai_she_1;
        }

        //摄像后发送
        private void HandelClickMore(object sender, About.ClickMoreItemEventArgs e)
        {
            // Subscribed to the PaiShe form. It handles a captured image (PaiSheFaSong) and a
            // recorded voice clip (YuYinFaSong), and ignores other click types.
            if (e.ClickType == About.ClickMoreType.PaiSheFaSong) //摄像后发送
            {
                // Second precision here. The voice branch uses milliseconds for the same purpose.
                string newtime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                try
                {
                    // A time separator is added only when at least 60 seconds have passed since
                    // LatestRecord, which is updated only here. Example: a separator at 10:00:00
                    // means a send at 10:00:59 gets none and one at 10:01:00 gets a new separator.
                    if (System.DateTime.Now.Subtract(this.LatestRecord).TotalSeconds >= 60)
                    {
                        _ChatPanel.Chatpanel11.ChatListItem11 item = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.Message,
                                newtime);
                        this._ChatPanel1.Items.Add(item);

                        // 最新消息发送/接收时间
                        this.LatestRecord = System.DateTime.Now;
                    }
                    // Displays a copy of the captured image. Any exception in this branch,
                    // including a null image, is swallowed, and the rest of the send is skipped.
                    Bitmap img = new Bitmap(e.img);

                    const _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType messagetype = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.Other;

                    _ChatPanel.Chatpanel11.ChatListItem11 chatListItem = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.HeadLeftAndTextRight,
                        this.personimage, img, e.Imagename,
                        Func.PersonInfo.memId, messagetype, Func.PersonInfo.name,
                        newtime, 1);
                    chatListItem.Nickname = "";
                    this._ChatPanel1.RealVScrollPos = "1";
                    this._ChatPanel1.Items.Add(chatListItem);
                    // Stores the conversation's last-message summary, using a picture placeholder
                    // instead of the image, together with the send time.
                    XmlHelper4.UpdateCommlyCompanyNode(Func.database,
                            Func.MyConcerdCompanyTabelName,
                            companyid,
                            this.labeltitle.Text + ":" + "[图片]", newtime);

                    if (ClickSend != null)
                    {
                        ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.sendchat,
                               this.labeltitle.Text + ":" + "[图片]",
                               companyid, newtime, this.companyname,
                               robotid,
                               this.robotname));
                    }
                    // The upload is queued only when the event carries a file name. Width and
                    // height come from the original captured image.
                    string filefullpath = System.IO.Path.Combine(Func.ChatRobotImagePath, e.Imagename);
                    if (!string.IsNullOrEmpty(filefullpath) && !string.IsNullOrEmpty(e.Imagename))
                    {
                        // 上传文件服务器
                        Task task = new Task(TaskType.UpLoadImage, filefullpath, e.Imagename, newtime, "");
                        task.width = e.img.Width;
                        task.height = e.img.Height;
                        QueryHandler getversion = new QueryHandler(RobotChat.Query.QueryResult);
                        getversion.BeginInvoke(task, new AsyncCallback(CallBackUpdateUI), task);
                    }
                }
                catch
                {
                }
            }
            if (e.ClickType == About.ClickMoreType.YuYinFaSong) //语音发送
            {
                // Millisecond timestamp, used for the chat item, the XML summary, the sendchat
                // event and the upload task alike.
                string newtime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                if (System.DateTime.Now.Subtract(this.LatestRecord).TotalSeconds >= 60)
                {
                    _ChatPanel.Chatpanel11.ChatListItem11 item = new _ChatPanel.Chatpanel11.ChatListItem11(
                        _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Message,
                            newtime);
                    this._ChatPanel1.Items.Add(item);

                    // 最新消息发送/接收时间
                    this.LatestRecord = System.DateTime.Now;
                }
                // The voice item uses built-in images for the bubble and the unplayed marker, with
                // e.url as the audio file. FullFilePath is set to the same path below.
                _ChatPanel.Chatpanel11.ChatListItem11 chatListItem = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.HeadLeftAndTextRight,
                        this.personimage,
                        solnotra.Properties.Resources.wo_fang_yu_yin_3,
                        e.YuYinTime,
                        solnotra.Properties.Resources.wei_du_yu_yin,
                        true, e.url, Func.PersonInfo.memId, Func.PersonInfo.name, newtime, 1);
                chatListItem.Nickname = "";
                chatListItem.FullFilePath = e.url;
                this._ChatPanel1.RealVScrollPos = "1";
                this._ChatPanel1.Items.Add(chatListItem);
                XmlHelper4.UpdateCommlyCompanyNode(Func.database,
                        Func.MyConcerdCompanyTabelName,
                        companyid,
                        this.labeltitle.Text + ":[语音消息]", newtime);
                string filename = System.IO.Path.GetFileName(e.url);
                string content = "[语音消息" + filename + ";1;" + e.YuYinTime.ToString() + "]";

                if (ClickSend != null)
                {
                    ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.sendchat,
                           this.labeltitle.Text + ":[语音消息]",
                           companyid, newtime, this.companyname,
                           robotid,
                           this.robotname));
                }
                // The voice upload needs both the local file path and a name. The clip length
                // travels as a string in the last task argument.
                if (!string.IsNullOrEmpty(e.url) && !string.IsNullOrEmpty(e.Imagename))
                {
                    // 上传文件服务器
                    Task task = new Task(TaskType.UpLoadVoice, e.url, e.Imagename, newtime, e.YuYinTime.ToString());
                    QueryHandler getversion = new QueryHandler(RobotChat.Query.QueryResult);
                    getversion.BeginInvoke(task, new AsyncCallback(CallBackUpdateUI), task);
                }
            }
        }

        private void pictureBoxyuyin_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            if (this.ShowType1 != ShowType.ShowYuYin)
            {
                this.pictureBoxyuyin.Image = solnotra.Properties.Resources.yu_yin_2;
            }
        }

        private void pictureBoxyuyin_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            if (this.ShowType1 != ShowType.ShowYuYin)
            {
                this.pictureBoxyuyin.Image = solnotra.Properties.Resources.yu_yin_1;
            }
        }

        private void pictureBoxyuyin_MouseClick(object sender, MouseEventArgs e)
        {
            // Same switch sequence as the input tab: record the old index, change ShowType1, show
            // the panel, set the selected image and update the index.
            SetLastSelected(this.SelectedIndex);
            this.ShowType1 = ShowType.ShowYuYin;
            ShowPanel();
            this.pictureBoxyuyin.Image = solnotra.Properties.Resources.yu_yin_3;
            this.SelectedIndex = this.panelhistory.Controls.IndexOf(this.pictureBoxyuyin);
            if (ClickSend != null)
            {
                ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.MouseClick));
            }
        }

        private void pictureBoxbiaoqing_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            if (this.ShowType1 != ShowType.ShowBiaoQing)
            {
                this.pictureBoxbiaoqing.Image = solnotra.Properties.Resources.biao_qing_2;
            }
        }

        private void pictureBoxbiaoqing_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            if (this.ShowType1 != ShowType.ShowBiaoQing)
            {
                this.pictureBoxbiaoqing.Image = solnotra.Properties.Resources.biao_qing_1;
            }
        }

        private void pictureBoxbiaoqing_MouseClick(object sender, MouseEventArgs e)
        {
            // Unlike the other tabs, this does not call SetLastSelected or update SelectedIndex.
            // The picker form is created once and reused, so its ClickSend handler is attached
            // only once.
            this.ShowType1 = ShowType.ShowBiaoQing;
            ShowPanel();
            if (this.expressionform == null)
            {
                this.expressionform = new ExpressionPackageForm();
                this.expressionform.ClickSend += new ExpressionPackageForm.ClickEventHandler(HandleSelectExpressionClickEvent);
                this.expressionform.StartPosition = FormStartPosition.Manual;
                this.expressionform.Owner = (Form)this.Parent.Parent.Parent;
            }

            this._ChatPanel1.m_EnterFocus = false;

            Point point = this.pictureBoxbiaoqing.PointToScreen(new Point(0, 0));
            // Puts the picker above the icon, 50 px to the left, with its bottom 5 px above the
            // icon's top. Example: icon at screen (400, 700) with picker height 300 gives (350,
            // 395).
            this.expressionform.Location = new Point(point.X - 50, point.Y - expressionform.Height - 5);
            this.expressionform.Show();
            if (ClickSend != null)
            {
                ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.MouseClick));
            }
        }

        // 表情消息接收
        void HandleSelectExpressionClickEvent(object sender, _CustomChatPanel.ClickItemEventArgs e)
        {
            // The picked item's RobotID carries the source url of the expression. An empty value
            // sends nothing.
            string url = e.RobotID;
            if (string.IsNullOrEmpty(url))
            {
                return;
            }

            // The saved name is a new GUID plus an extension. Non-favourites are saved as .gif and
            // labelled as an expression. Favourites keep the url's extension, e.g. ".../x.png"
            // gives "<guid>.png", and are labelled as a picture.
            string filename = Func.newGUID();
            System.Drawing.Image img = e.HeadImg;
            string contenttype = "[图片]";
            if (e.IsFavourite == false)
            {
                contenttype = "[表情]";
                filename += ".gif";
            }
            else
            {
                filename += Path.GetExtension(url);
            }

            if (this.expressionform != null && !this.expressionform.IsDisposed)
            {
                this.expressionform.Hide();
            }

            string savepath = System.IO.Path.Combine(Func.ChatRobotImagePath, filename);
            try
            {
                // A failed save is swallowed. The item is still shown and the upload is still
                // queued with that path.
                img.Save(savepath);
            }
            catch
            {
            }

            // Two stamps: seconds for the XML summary, sendchat and the upload, and milliseconds
            // for the chat item.
            string newtime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            string newtime1 = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");

            const _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType messagetype = _ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.Expression;

            _ChatPanel.Chatpanel11.ChatListItem11 chatListItem = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.HeadLeftAndTextRight,
               this.personimage,
           img, savepath, Func.PersonInfo.memId,
           messagetype, Func.PersonInfo.name, newtime1, 1);
            chatListItem.Nickname = "";
            this._ChatPanel1.RealVScrollPos = "1";
            this._ChatPanel1.Items.Add(chatListItem);

            // The XML summary always says expression, while the sendchat event below uses
            // contenttype, so favourites are described differently in the two.
            XmlHelper4.UpdateCommlyCompanyNode(Func.database,
                    Func.MyConcerdCompanyTabelName,
                    companyid,
                    this.labeltitle.Text + ":" + "[表情]",
                    newtime);

            if (ClickSend != null)
            {
                ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.sendchat,
                        this.labeltitle.Text + ":" + contenttype,
                       companyid, newtime, this.companyname,
                       robotid,
                       this.robotname));
            }

            // 发送给客户
            if (!string.IsNullOrEmpty(filename))
            {
                // 上传文件服务器
                Task task = new Task(TaskType.UpLoadImage, savepath, filename, newtime, "");
                // Upload dimensions come from the picked image, not from the saved file.
                task.width = img.Width;
                task.height = img.Height;
                QueryHandler getversion = new QueryHandler(RobotChat.Query.QueryResult);
                getversion.BeginInvoke(task, new AsyncCallback(CallBackUpdateUI), task);
            }
            if (this.expressionform != null && !this.expressionform.IsDisposed)
            {
                this.expressionform.Hide();
            }
        }
        // 获取表情界面的范围
        public Rectangle GetRegion(ref Rectangle rect1)
        {
            // Returns an empty 0,0,0,0 rectangle when the picker was never created or has been
            // disposed. Otherwise it returns the picker's bounds.
            Rectangle f = new Rectangle(0, 0, 0, 0);
            if (this.expressionform != null && !this.expressionform.IsDisposed)
            {
                f = new Rectangle(this.expressionform.Left, this.expressionform.Top, this.expressionform.Width, this.expressionform.Height);
            }
            return f;
        }

        // 表情面板也要隐藏
        public void HideRightListGroupMember()
        {
            // Hides the expression picker if it is still alive. Any exception while hiding is
            // swallowed.
            try
            {
                if (this.expressionform != null && !this.expressionform.IsDisposed)
                {
                    this.expressionform.Hide();
                }
            }
            catch
            {
            }
        }

        private void pictureBoxzhaopian_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxzhaopian.Image = solnotra.Properties.Resources.zhao_pian_2;
        }

        private void pictureBoxzhaopian_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.pictureBoxzhaopian.Image = solnotra.Properties.Resources.zhao_pian_1;
        }

        private void pictureBoxpaishe_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBoxpaishe.Image = solnotra.Properties.Resources.pai_she_3;
        }

        private void pictureBoxpaishe_MouseUp(object sender, MouseEventArgs e)
        {
            // The normal image is restored on release. A MenuClassify1 menu that is still showing
            // is removed from this control before the camera opens.
            pictureBoxpaishe.Image = solnotra.Properties.Resources.pai_she_1;
            if (this.MenuClassify1 != null)
            {
                if (this.Controls.Contains(this.MenuClassify1))
                {
                    this.Controls.Remove(this.MenuClassify1);
                }
            }

            if (ClickSend != null)
            {
                ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.MouseClick));
            }
            // The camera form is created with manual placement and subscribed to HandelClickMore,
            // then passed as the sender of OpenPaiShe. The host is left to show it, because this
            // code does not.
            if (ClickSend != null)
            {
                PaiShe f = new PaiShe(true);
                f.StartPosition = FormStartPosition.Manual;
                f.ClickSend += new PaiShe.ClickEventHandler(HandelClickMore);
                ClickSend(f, new About.ClickMoreItemEventArgs(About.ClickMoreType.OpenPaiShe));
            }
        }

        private void richTextBox1_TextChanged(object sender, EventArgs e)
        {
            // Every edit reports the full input text with the company and robot ids, so the host
            // always gets the whole current content rather than a change.
            string richContent = this.richTextBox1.Text;
            if (ClickSend != null)
            {
                About.ClickMoreItemEventArgs f = new About.ClickMoreItemEventArgs(About.ClickMoreType.RobotChatTextChanged, "");
                f.companyid = companyid;
                f.robotid = robotid;
                f.submitcontent = richContent;
                ClickSend(this, f);
            }
        }

        private Image ReadImageFile(string path)
        {
            try
            {
                // The file is read fully into memory and the stream closed before decoding, so the
                // image rests on the MemoryStream and not on the file. Any failure returns null.
                FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read);
                int length = (int)stream.Length;
                byte[] buf = new byte[length];
                stream.Read(buf, 0, length);
                stream.Close();
                return Image.FromStream(new MemoryStream(buf));
            }
            catch
            {
                return null;
            }
        }
    }
}
