using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using _ChatPanel;
using System.Diagnostics;
using solnotra.Tool;
using _ChatPanel.Chatpanel11;
using System.Text.RegularExpressions;
using solnotra.CustomControl;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using _ChatPanel.ResourceTool;
using _CustomChatPanel;

namespace solnotra.RightPanel
{
    public partial class FriendChat : UserControl

    {
        #region 发送和接收解析及处理任务，文件传输任务字典


        /// <summary>
        /// 文件传输中断处理任务        
        /// </summary>
        /// <param name="numt"></param>
        /// <param name="submitcontent"></param>
        /// <param name="memid1"></param>
        /// <param name="isqun1"></param>
        /// <param name="msgid1"></param>
        /// <param name="messagetype1"></param>
        public  void UpdateUIPack(double numt, string submitcontent, string memid1, bool isqun1, string msgid1, string messagetype1)
        {
            try
            {
                RecordFileInfo rf = JsonConvert.DeserializeObject<RecordFileInfo>(submitcontent);

                string FilePath_save = Path.Combine(Func.filetemppath, rf.FilePath);

                double percent = numt * 0.01;

                if (_ChatPanel1.InvokeRequired)
                {
                     this.Invoke(new EventHandler(delegate
                     {
                         _ChatPanel1.UpdateDownLoadPercent(msgid1, percent, "", "", TransferState.Sending, null);
                     }));
                }
                else
                {
                    _ChatPanel1.UpdateDownLoadPercent(msgid1, percent, "", "", TransferState.Sending, null);
                }
              

                if (numt >= 100)
                {
                    lock (Func.LockOssTask)
                    {
                        string taskmemid = "";

                        if (IsQun)
                        {
                            taskmemid = memid1 + "," + Func.PersonInfo.memId;
                        }
                        else
                        {
                            taskmemid = "," + memid1;
                        }


                        int index = Func.ListOssFileTask.FindIndex(item => (item.memid == taskmemid && item.msgid == msgid1));

                        if (index != -1)
                        {
                            Func.ListOssFileTask[index].FileTransferState = TransferState.Finished;


                            #region 发送

                            if (ClickSend != null)
                            {
                                About.ClickMoreItemEventArgs mi = new About.ClickMoreItemEventArgs(About.ClickMoreType.UploadFile,false);

                                mi.submitcontent = submitcontent;

                                if (IsQun)
                                {
                                    mi.memid = memid + "," + Func.PersonInfo.memId;
                                }
                                else
                                {
                                    mi.memid = "," + memid;
                                }
                                mi.IsQun = isqun1;
                                mi.time = msgid1;
                                mi.companyname = messagetype1;
                                ClickSend(this, mi);
                            }
                            #endregion
                        }
                    }
                }
            }
            catch (Exception ed)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateUITest:" + ed.Message);
                }
            }
        }


        /// <summary>
        /// 封包传输中断调用
        /// </summary>
        /// <param name="numt"></param>
        /// <param name="submitcontent"></param>
        /// <param name="memid1"></param>
        /// <param name="isqun1"></param>
        /// <param name="msgid1"></param>
        /// <param name="messagetype1"></param>
        private static  void PackProcessChange(double numt, string submitcontent, string memid1, bool isqun1, string msgid1, string messagetype1)
        {
            try
            {
                UpdateControl.Invoke(numt, submitcontent, memid1, isqun1, msgid1, messagetype1);
            }
            catch (Exception ed)
            { 
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   PackProcessChange:" + ed.Message);
                }
            }
        }

        #endregion

        void timer2_Tick(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (DateTime.Now.Subtract(QueryDateTime).TotalSeconds > 5)
            {
                if (QueryFinish) { return; }
                if (_ChatPanel1.Items.Count == 0)
                {
                    Contrust(new List<XmlHelper4.ChatRecord>());
                }
                _ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.Finish;
                timer2.Stop();
                if (ClickSend != null)
                {
                    ClickSend(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.TcpDisconnect, ""));
                }
            }
        }

        void contextMenuStrip2_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (string.IsNullOrEmpty(chatBox1.SelectedText))
            {
                 toolStripMenuItem1.Enabled = false;
            }
            else
            {
                toolStripMenuItem1.Enabled = true;
            }

            IDataObject iData = Clipboard.GetDataObject();   // 获取剪贴板数据
            if (iData.GetDataPresent(DataFormats.Text) || iData.GetDataPresent(DataFormats.Bitmap) || iData.GetDataPresent(DataFormats.Html))     // 判断剪贴板内的数据是否为文本、图片或HTML
            {
                toolStripMenuItem2.Enabled = true;
            }
            else
            {
                System.Collections.Specialized.StringCollection pathlists = Clipboard.GetFileDropList();
                if (pathlists == null || pathlists.Count == 0)
                {
                    toolStripMenuItem2.Enabled = false;
                }
                else
                {
                    toolStripMenuItem2.Enabled = true;
                }
            }
        }

        void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Clipboard.Clear();
            Clipboard.SetDataObject(chatBox1.SelectedText);
        }



        void 粘贴ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IDataObject iData = Clipboard.GetDataObject();   //获取剪贴板内的数据
            if (iData.GetDataPresent(DataFormats.Bitmap))// 判断剪贴板内的数据是否为图片数据，如果是，返回真
            {
                Image theImage = (Bitmap)iData.GetData(DataFormats.Bitmap);//获取图片

                if (ClickSend != null)
                {
                    About.ClickMoreItemEventArgs mi = new About.ClickMoreItemEventArgs(About.ClickMoreType.JieTuFinish);
                    mi.img = theImage;
                    ClickSend(this, mi);
                }
            }
            else if (iData.GetDataPresent(DataFormats.Text))
            {
                chatBox1.SelectedText = (string)iData.GetData(DataFormats.Text);
                chatBox1.Select(chatBox1.TextLength, 0);//将滚光标移动到文本的最低端
                chatBox1.ScrollToCaret();
            }
            else if (iData.GetDataPresent(DataFormats.FileDrop))  //文件拷贝
            {
                System.Collections.Specialized.StringCollection pathlists = Clipboard.GetFileDropList();
                for (int i = 0; i < pathlists.Count; i++)
                {
                    string path = pathlists[i];
                    if (Directory.Exists(path))
                    {
                        SendFolder(false, path);
                    }
                    else if (File.Exists(path))
                    {
                        SendFile(false, path);
                    }
                }
            }
            else if (iData.GetDataPresent(DataFormats.Html))//粘贴过来的图片
            {
                string mystring = (string)iData.GetData(DataFormats.Html);
                string ss = System.Text.RegularExpressions.Regex.Replace(mystring, @"<[^>]*>", ""); //去掉HTML标记

                Regex reg = new Regex(@"<img\s+[^>]*\s*src\s*=\s*([']?)(?<url>\S+)'?[^>]*>", RegexOptions.IgnoreCase);   //匹配img标签

                Match vv = reg.Match(mystring);

                if (vv.Success)
                {
                    try
                    {
                        int start = vv.Value.IndexOf("=");

                        string str1 = vv.Value.Substring(start + 2).Substring(8);

                        start = str1.IndexOf("\"");

                        string fileFullName1 = str1.Substring(0, start - 0);

                        Image theImage = Func.ReadImageFile(fileFullName1);
                        if (theImage != null)
                        {
                            SendFile(false, fileFullName1);
                            chatBox1.InsertImage(theImage, fileFullName1, "", false);
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        


        void ToolStripMenuItemSaveImg_Click(object sender, EventArgs e)
        {
            try
            {
                string s = _ChatPanel1.SelectText;

                string path = s.Substring(6);

                if (s.Contains("[复制打开图片]"))
                {
                    path = _ChatPanel1.SelectText.Substring(8);
                }

                int v = path.LastIndexOf("|");

                if (v != -1)
                {
                    path = path.Substring(0, v);
                }

                if (File.Exists(path))
                {
                    string desktopPath = Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);

                    if (string.IsNullOrEmpty(desktopPath))
                    {
                        desktopPath = @"C:\";
                    }
                    SaveFileDialog sfd = new SaveFileDialog();
                    sfd.Title = "";
                    sfd.InitialDirectory = desktopPath;
                    sfd.FileName = DateTime.Now.ToString("图片yyyyMMddHHmmss");
                    sfd.Filter = "图像文件(*" + Path.GetExtension(path) + ")|" + Path.GetExtension(path);

                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
                        File.Copy(path, sfd.FileName, true);
                    }
                }
                else
                {
                    string tishicontent = "此文件不存在，已经被删除或者移动到其它位置。";
                    ShowDirectoryNotExit(tishicontent, false, "");
                }
            }
            catch { }
            
        }

        void AddEmotionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string s = _ChatPanel1.SelectText;

                string path = s.Substring(6);

                if (s.Contains("[复制打开图片]"))
                {
                    path = _ChatPanel1.SelectText.Substring(8);
                }

                int v = path.LastIndexOf("|");

                if (v != -1)
                {
                    path = path.Substring(0, v);
                }

                string fol = Path.Combine(Path.GetDirectoryName(Func.ChatPersonImagePath), Func.FavoriteExpression);

                if (!Directory.Exists(fol))
                {
                    Directory.CreateDirectory(fol);
                }

                fol = Path.Combine(fol, Path.GetFileName(path));

                if (!File.Exists(fol))
                {
                    File.Copy(path, fol);
                }



                string time1 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");

                bool isexit = false;

                bool ss = XmlHelper4.AddEmotion(Func.FavoriteExpression, Func.database, fol, time1, ref isexit);
            }
            catch { }
        }

        /// <summary>
        /// 清屏
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void 清屏ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _ChatPanel1.Items.Clear();
            Chatitem.Clear();
            List<XmlHelper4.ChatRecord> temp = new List<XmlHelper4.ChatRecord>();
            CurrentShowPage = 0;
            CurrentFirstShowMsgid = "";
            LatestRecord = DateTime.Now.AddDays(-1);
            _ChatPanel1.Init();

            Contrust(temp);
            _ChatPanel1.ShowLoadingOrMore = _CustomChatPanel._ChatPanel11.ShowLoadingOrMoreType.LoadingMore;
        }






        void 清空内容ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            chatBox1.Clear();
        }

        void HandleSelectFont(object sender, FormSetControl.SelectFontArgs e)
        {
            try
            {
                chatBox1.Font = e.font;
                chatBox1.ForeColor = e.col;

                _ChatPanel1.SetFont(e.font, e.col);

                string isbold = "0";

                if (e.font.Bold)
                {
                    isbold = "1";
                }

                string v = e.font.Name + "," + e.font.Size + "," + isbold;

                string c = e.col.R.ToString() + "," + e.col.G.ToString() + "," + e.col.B.ToString();

                Func.AutoLoginPara1.ChatColor = c;
                Func.AutoLoginPara1.ChatFont = v;

                XmlHelper.UpdateChatFont(Func.SettingTablename, Func.databasecfg, v, c);
            }
            catch (Exception ed)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   HandleSelectFont:" + ed.Message);
                }
            }
        }


        void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }
        void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        void pictureBoxfontset_MouseUp(object sender, MouseEventArgs e)
        {
            if (fontset == null)
            {
                fontset = new FormSetControl();
                fontset.Size = new Size(_ChatPanel1.Width, 30);

                if (!string.IsNullOrEmpty(Func.AutoLoginPara1.ChatColor) && !string.IsNullOrEmpty(Func.AutoLoginPara1.ChatFont))
                {
                    string[] fff = Func.AutoLoginPara1.ChatColor.Split(new char[] { ',' });

                    Color col = Color.Black;

                    string font = "微软雅黑";

                    string size = "14";

                    bool isbold = false;

                    if (fff.Length > 2)
                    {
                        col = Color.FromArgb(Convert.ToInt32(fff[0], 10), Convert.ToInt32(fff[1], 10), Convert.ToInt32(fff[2], 10));
                    }

                    fff = Func.AutoLoginPara1.ChatFont.Split(new char[] { ',' });

                    if (fff.Length > 2)
                    {
                        size = fff[1];
                        font = fff[0];

                        if(fff[2]=="1")
                        {
                            isbold = true;
                        }
                    }

                    fontset.SetSelectFont(col, font, size, isbold);
                }



                int ss = this.Height - 36 - 72 - 36 - 50;

                _ChatPanel1.Size = new Size(_ChatPanel1.Width, ss - 30);

                fontset.Location = new Point(panelhistory.Location.X, panelhistory.Location.Y - fontset.Height);
                fontset.ClickDropUp += HandleSelectFont;
                this.Controls.Add(fontset);
                pictureBoxheng.Visible = false;
            }
            else
            {
                if (fontset.Visible)
                {
                    int ss = this.Height - 36 - 72 - 36 - 50;

                    _ChatPanel1.Size = new Size(_ChatPanel1.Width, ss);


                    fontset.Visible = false;
                    pictureBoxheng.Visible = true;
                }
                else
                {
                    fontset.Size = new Size(_ChatPanel1.Width, 30);

                    int ss = this.Height - 36 - 72 - 36 - 50;

                    _ChatPanel1.Size = new Size(_ChatPanel1.Width, ss - 30);

                    fontset.Location = new Point(panelhistory.Location.X, panelhistory.Location.Y - fontset.Height);
                    fontset.Visible = true;
                    pictureBoxheng.Visible = false;
                }
            }
        }

        void sendFile1_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// 删除聊天记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(Selectmsgid))
            {
                _ChatPanel1.DeleteOneRecord(Selectmsgid);


                string isqun = "0";
                string groupmemid = "";
                string persionmemid = "";

                if (IsQun)
                {
                    isqun = "1";
                    groupmemid = memid;
                }
                else
                {
                    persionmemid = memid;
                }

                XmlHelper4.AddNewRecordToDelete(Func.DeleteOneRecord, Func.database, isqun, groupmemid, persionmemid, Selectmsgid);
            }
        }

        void button1_Click(object sender, EventArgs e)
        {
            if (cout == 0)
            {
                _ChatPanel1.UpdateDownLoadPercent(_ChatPanel1.Items[_ChatPanel1.Items.Count - 1].MsgID, 101, "123", "", TransferState.Failed, null);
            }
            else if (cout == 1)
            {
                if (_ChatPanel1.Items[_ChatPanel1.Items.Count - 1].messageType == ChatListItem11.MessageType.Receive)
                {
                    _ChatPanel1.UpdateDownLoadPercent(_ChatPanel1.Items[_ChatPanel1.Items.Count - 1].MsgID, 101, "123", "", TransferState.DownWidthoutPause, null);
                }
            }
            else if (cout == 2)
            {
                if (_ChatPanel1.Items[_ChatPanel1.Items.Count - 1].messageType == ChatListItem11.MessageType.Receive)
                {
                    _ChatPanel1.UpdateDownLoadPercent(_ChatPanel1.Items[_ChatPanel1.Items.Count - 1].MsgID, -1, "123", "", TransferState.Exception, null);
                }
            }
            else if (cout == 3)
            {
                _ChatPanel1.UpdateDownLoadPercent(_ChatPanel1.Items[_ChatPanel1.Items.Count - 1].MsgID, -1, "123", "", TransferState.Pause, null);
            }
            else if (cout == 4)
            {
                if (_ChatPanel1.Items[_ChatPanel1.Items.Count - 1].messageType == ChatListItem11.MessageType.Receive)
                {
                    _ChatPanel1.UpdateDownLoadPercent(_ChatPanel1.Items[_ChatPanel1.Items.Count - 1].MsgID, 0.85, "123", "", TransferState.Downloading, null);
                }
            }
            else if (cout == 5)
            {
                _ChatPanel1.UpdateDownLoadPercent(_ChatPanel1.Items[_ChatPanel1.Items.Count - 1].MsgID, 0.85, "123", "", TransferState.Waiting, null);
            }

            cout++;
        }

        /// <summary>
        /// 这是根据此记录的文件名来下载，此时该文件已经没有包裹发送
        /// </summary>
        /// <param name="msgid"></param>
        void TriggerDownloadEvent(string msgid)
        {
            try
            {
                string tabelname = Func.persontabelname;
                if (IsQun)
                {
                    tabelname = Func.grouptabelname;
                }

                string submitcontent = XmlHelper4.GetFailedRecord(tabelname, Func.database, msgid);

                if (string.IsNullOrEmpty(submitcontent))
                {
                    return;
                }

                submitcontent = submitcontent.Substring(3, submitcontent.Length - 4);

                JObject json = JObject.Parse(submitcontent);

                RecordFileInfo rf = JsonConvert.DeserializeObject<RecordFileInfo>(submitcontent);

                if (string.IsNullOrEmpty(rf.SavePath))
                {
                    return;
                }

                string saveFolder = Path.GetDirectoryName(rf.SavePath);
                string operationPath = Path.Combine(saveFolder, rf.FilePath + ".tmp");

                if (!IsInsideFolder(saveFolder, operationPath))
                {
                    return;
                }

                rf.State = "0";
                rf.Operationfilepath = operationPath;

                //等待下载状态
                _ChatPanel1.UpdateDownLoadPercent(msgid, 0, "", "", TransferState.Waiting);

                #region 下载

                if (ClickSend != null)
                {
                    About.ClickMoreItemEventArgs mi = new About.ClickMoreItemEventArgs(About.ClickMoreType.DownloadFile,false);

                    mi.submitcontent = JsonConvert.SerializeObject(rf);

                    if (IsQun)
                    {
                        mi.memid = memid +"," ?? "";
                    }
                    else
                    {
                        mi.memid = "," + memid;
                    }

                    mi.IsQun = IsQun;
                    mi.time = msgid;
                    string companyname = "0";
                    if (IsQun)
                    {
                        companyname = "1";
                    }
                    else
                    {
                        if (IsTemp)
                        {
                            companyname = "3";
                        }
                    }
                    mi.companyname = companyname;   //对应数据库中的companyname
                    mi.IsRobot = false;
                    ClickSend(this, mi);
                }
                #endregion
            }
            catch (Exception ed)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   TriggerDownloadEvent:" + ed.Message);
                }
            }
        }

        private static bool IsInsideFolder(string folder, string path)
        {
            if (string.IsNullOrEmpty(folder))
            {
                folder = ".";
            }
            string baseFull = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        void ShowDirectoryNotExit(string tishicontent, bool showdownload, string msgid)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {

                        DirectoryNotExit dd = new DirectoryNotExit(tishicontent);
                        dd.Showdownload = showdownload;
                        dd.StartPosition = FormStartPosition.Manual;

                        dd.Location = new Point(this.Parent.Parent.Parent.Left + (this.Parent.Parent.Parent.Width - dd.Width) / 2,
                        this.Parent.Parent.Parent.Top + (this.Parent.Parent.Parent.Height - dd.Height) / 2);

                        dd.Owner = (MainForm)(this.Parent.Parent.Parent);
                        dd.ShowDialog();

                        if (showdownload)
                        {
                            if (!string.IsNullOrEmpty(msgid))
                            {
                                if (dd.DialogResult == DialogResult.OK)
                                {
                                    TriggerDownloadEvent(msgid);
                                }
                            }
                        }
                    }));
                }
                else
                {
                    DirectoryNotExit dd = new DirectoryNotExit(tishicontent);
                    dd.StartPosition = FormStartPosition.Manual;

                    dd.Location = new Point(this.Parent.Parent.Parent.Left + (this.Parent.Parent.Parent.Width - dd.Width) / 2,
                     this.Parent.Parent.Parent.Top + (this.Parent.Parent.Parent.Height - dd.Height) / 2);

                    dd.Owner = (MainForm)(this.Parent.Parent.Parent);
                    dd.Showdownload = showdownload;
                    dd.ShowDialog();

                    if (showdownload)
                    {
                        if (!string.IsNullOrEmpty(msgid))
                        {
                            if (dd.DialogResult == DialogResult.OK)
                            {
                                TriggerDownloadEvent(msgid);
                            }
                        }
                    }
                }
            }
            catch (Exception ed)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ShowDirectoryNotExit:" + ed.Message);
                }
            }
        }

        void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string s = _ChatPanel1.SelectText;
                string path = "";

                string msgid = "";

                bool showdown = false;
                string tishicontent = "";

                if (s.Contains("[复制图片]") || s.Contains("[复制打开图片]"))
                {
                    path = s.Substring(6);

                    if (s.Contains("[复制打开图片]"))
                    {
                        path = s.Substring(8);
                    }

                    int v = path.LastIndexOf("|");
                    if (v != -1)
                    {
                        msgid = path.Substring(v + 1);
                        path = path.Substring(0, v);
                    }

                    if (File.Exists(path))
                    {
                        System.Diagnostics.Process.Start(path);
                    }
                    else
                    {
                        tishicontent = "此文件不存在，已经被删除或者移动,是否需要重新下载?";

                        showdown = true;
                    }
                }
                else if (s.Contains("[打开文件]"))
                {
                    path = s.Substring(6);

                    int v = path.LastIndexOf("|");

                    if (v != -1)
                    {
                        msgid = path.Substring(v + 1);
                        path = path.Substring(0, v);
                    }

                    if (File.Exists(path))
                    {
                        if (Func.JudgeFileType(path) == _ChatPanel.ResourceTool.FileType.video)
                        {
                            try
                            {
                                path = path.Replace(" ", "@#@");
                                Process.Start(Func.VLCMediaPlayerPath, path);
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            System.Diagnostics.Process.Start(path);
                        }
                    }
                    else
                    {
                        tishicontent = "此文件不存在，已经被删除或者移动,是否需要重新下载?";
                        showdown = true;
                    }
                }
                else if (s.Contains("[打开目录]"))
                {
                    path = s.Substring(6);

                    int v = path.LastIndexOf("|");

                    if (v != -1)
                    {
                        msgid = path.Substring(v + 1);
                        path = path.Substring(0, v);
                    }

                    if (Directory.Exists(path))
                    {
                        System.Diagnostics.Process.Start(path);
                    }
                    else
                    {
                        tishicontent = "此目录不存在，已经被删除或者移动到其它位置。";
                        showdown = false;
                    }
                }

                if (!string.IsNullOrEmpty(tishicontent))
                {
                    ShowDirectoryNotExit(tishicontent, showdown, msgid);
                }
            }
            catch (Exception ed)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   FriendChatopen:" + ed.Message);
                }
            }
        }



        void opendirectoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string s = _ChatPanel1.SelectText;
                string path = "";


                string tishicontent = "";

                if (s.Contains("[复制图片]") || s.Contains("[复制打开图片]"))
                {
                    path = s.Substring(6);

                    if (s.Contains("[复制打开图片]"))
                    {
                        path = s.Substring(8);
                    }


                    int v = path.LastIndexOf("|");

                    if (v != -1)
                    {
                        path = path.Substring(0, v);
                    }

                    path = Path.GetDirectoryName(path);

                    if (Directory.Exists(path))
                    {
                        System.Diagnostics.Process.Start(path);
                    }
                    else
                    {
                        tishicontent = "此目录不存在，已经被删除或者移动到其它位置";
                    }
                }
                else if (s.Contains("[打开文件]"))
                {
                    path = s.Substring(6);

                    int v = path.LastIndexOf("|");

                    if (v != -1)
                    {
                        path = path.Substring(0, v);
                    }

                    path = Path.GetDirectoryName(path);

                    if (Directory.Exists(path))
                    {
                        System.Diagnostics.Process.Start(path);
                    }
                    else
                    {
                        tishicontent = "此目录不存在，已经被删除或者移动到其它位置";
                    }
                }
                else if (s.Contains("[打开目录]"))
                {
                    path = s.Substring(6);

                    int v = path.LastIndexOf("|");

                    if (v != -1)
                    {
                        path = path.Substring(0, v);
                    }

                    if (Directory.Exists(path))
                    {
                        System.Diagnostics.Process.Start(path);
                    }
                    else
                    {
                        tishicontent = "此目录不存在，已经被删除或者移动到其它位置";
                    }
                }

                if (!string.IsNullOrEmpty(tishicontent))
                {
                    ShowDirectoryNotExit(tishicontent, false, "");
                }
            }
            catch (Exception ed)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   FriendChatopendirectory:" + ed.Message);
                }
            }
        }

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
