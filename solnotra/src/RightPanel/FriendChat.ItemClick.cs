/*
 * Handles every click the embedded chat panel reports for this chat control, choosing one branch
 * by click type. Branches open files, folders, videos, links and voice clips locally, or edit the
 * input box and the local history view. Transfers, resends, card lookups, image viewing and maps
 * are not done here: they fill an About.ClickMoreItemEventArgs and raise ClickSend, passing the
 * chat's memid, the message id in time and a chat-kind code in companyname. Failed text messages
 * are sent again directly through Service with an acknowledgement key. Two async callbacks finish
 * queued QueryHandler work, and small helpers find and check URLs and format sizes.
 */
using _ChatPanel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using solnotra.Properties;
namespace solnotra.RightPanel
{
    public partial class FriendChat : UserControl
    {
        #region 方法
        /// <summary>
        /// ClickVScroll的回调函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClickVScroll11(object sender, _CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs e)
        {
            // The branches form one if/else chain on e.clicktype, so one click runs at most one
            // branch. Exceptions from file access, JSON parsing, dialogs or process start land in
            // the outer catch below.
            try
            {
                // RopenPathSelect: e.Args is a local file path. Video files go to the player at
                // Func.VLCMediaPlayerPath and any other file goes to Process.Start on the path
                // itself.
                if (e.clicktype == _CustomChatPanel._ChatPanel11.ChatPanelClickType.RopenPathSelect)
                {
                    //打开文件
                    string filePath = e.Args;
                    // A file that no longer exists is not opened. The user is offered a
                    // re-download keyed by the message id instead.
                    if (File.Exists(filePath))
                    {
                        // Func.JudgeFileType decides the file kind from e.Args, and only the video
                        // kind takes the external-player route.
                        if (Func.JudgeFileType(e.Args) == _ChatPanel.ResourceTool.FileType.video)
                        {
                            try
                            {
                                // Spaces become "@#@" so the command line does not split the path
                                // at spaces, e.g. "C:\My Videos\a.mp4" is passed as
                                // "C:\My@#@Videos\a.mp4".
                                filePath = filePath.Replace(" ", "@#@");
                                // A failure to start the player is swallowed by the empty catch,
                                // so it is neither shown nor logged.
                                Process.Start(Func.VLCMediaPlayerPath, filePath);
                            }
                            catch
                            { }
                        }
                        else
                        {
                            // With a bare path, Process.Start hands the file to the shell, which
                            // opens it with the program associated with its type.
                            Process.Start(filePath);
                        }
                    }
                    else
                    {
                        // The true argument marks this prompt as one that offers a re-download;
                        // the directory prompts below pass false.
                        string filename = "此文件不存在，可能被删除或移动,是否重新下载该文件?";
                        this.ShowDirectoryNotExit(filename, true, e.msgid);
                    }
                }
                else if (e.clicktype == _CustomChatPanel._ChatPanel11.ChatPanelClickType.LableTipContent)
                {
                    // LableTipContent carries hover text in e.Args. An empty or null value hides
                    // the tooltip on the panel.
                    if (System.String.IsNullOrEmpty(e.Args))
                    {
                        tooltipmain.Hide(_ChatPanel1);
                    }
                    else
                    {
                        // The text is compared first so that hovering over the same item does not
                        // set identical tooltip text again on every event.
                        if (tooltipmain.GetToolTip(_ChatPanel1) != e.Args)
                        {
                            tooltipmain.SetToolTip(_ChatPanel1, e.Args);
                        }
                    }
                }
                else if (e.clicktype == _CustomChatPanel._ChatPanel11.ChatPanelClickType.RopenDirectory)
                {

                    // RopenDirectory: an existing folder is opened in the shell; a missing one
                    // gets the not-found prompt without a re-download offer.
                    if (Directory.Exists(e.Args))
                    {
                        Process.Start(e.Args);
                    }
                    else
                    {
                        string message = "此目录不存在，可能被删除或移动到其它位置。";
                        this.ShowDirectoryNotExit(message, false, e.msgid);
                    }
                }
                else if (e.clicktype == _CustomChatPanel._ChatPanel11.ChatPanelClickType.CopyFileOrDirectory)
                {
                    // Only a path that exists as a directory is copied. Any other path, including
                    // an existing file path, gets the not-found prompt.
                    if (Directory.Exists(e.Args))
                    {
                        // Placing the path on the clipboard as a file-drop list lets a paste in a
                        // file manager copy the folder itself rather than its name as text.
                        Clipboard.SetFileDropList(new System.Collections.Specialized.StringCollection() { e.Args });
                    }
                    else
                    {
                        string message = "此目录不存在，可能被删除或移动到其它位置。";
                        this.ShowDirectoryNotExit(message, false, e.msgid);
                    }
                }
                else if (e.clicktype == _CustomChatPanel._ChatPanel11.ChatPanelClickType.OpenVedio)
                {
                    // OpenVedio uses the same space substitution and silent failure as the video
                    // case of RopenPathSelect.
                    string oldpath = e.Args;
                    try
                    {
                        oldpath = oldpath.Replace(" ", "@#@");
                        Process.Start(Func.VLCMediaPlayerPath, oldpath);
                    }
                    catch
                    { }
                }
                else if (e.clicktype == _CustomChatPanel._ChatPanel11.ChatPanelClickType.CancelFileTransfer)//取消上传下载
                {
                    // The cancel is raised to the ClickSend listener. For a group the memid part
                    // is the chat memid, a comma and the message's sender (e.g. "g1,u7").
                    // Otherwise it is an empty part, a comma and the chat memid (e.g. ",u5").
                    if (ClickSend != null)
                    {
                        About.ClickMoreItemEventArgs arg = new About.ClickMoreItemEventArgs(About.ClickMoreType.CancelFileTransfer, false);
                        if (IsQun)
                        {
                            arg.memid = memid + "," + e.memid;
                        }
                        else
                        {
                            arg.memid = "," + memid;
                        }
                        // time carries the message id, which is how the listener identifies the
                        // transfer to cancel.
                        arg.time = e.msgid;
                        arg.IsQun = this.IsQun;
                        ClickSend(this, arg);
                    }
                }
                else if (e.clicktype == _CustomChatPanel._ChatPanel11.ChatPanelClickType.FileResend)
                {
                    // A non-file item whose OSS task was cancelled is resumed in place: stop is
                    // cleared, the panel's transfer state is updated and the branch returns
                    // without starting a new upload.
                    if (!e.IsFile)
                    {
                        // The lookup, the state check and the change to stop all happen under
                        // Func.LockOssTask, so they act on the task as one step.
                        lock (Func.LockOssTask)
                        {
                            // A task matches on the same message id and a memid that contains this
                            // chat's memid as a substring, which fits the comma-joined form built
                            // above.
                            int index = Func.ListOssFileTask.FindIndex(item => item.msgid == e.msgid && item.memid.Contains(memid));
                            if (index != -1)
                            {
                                if (Func.ListOssFileTask[index].FileTransferState == _ChatPanel.ResourceTool.TransferState.cancel)
                                {
                                    Func.ListOssFileTask[index].stop = false;
                                    _ChatPanel1.UpdateFileTransferState(e.msgid, false);
                                    return;
                                }
                            }
                        }
                    }
                    // Group and one-to-one records live in different tables of Func.database, so
                    // the table is picked from IsQun before the record is read.
                    string tabelname = Func.persontabelname;
                    if (IsQun)
                    {
                        tabelname = Func.grouptabelname;
                    }
                    string failedRecord = solnotra.Tool.XmlHelper4.GetFailedRecord(tabelname, Func.database, e.msgid);
                    // Only a record containing "[文件" is re-uploaded. The Substring drops three
                    // leading characters and one trailing character, so "[文件{...}]" leaves "{...}"
                    // for the JSON parser.
                    if (failedRecord.Contains("[文件"))
                    {
                        string json = failedRecord.Substring(3, failedRecord.Length - 3 - 1);
                        JObject oj = JObject.Parse(json);
                        // Deserializing the same JSON into RecordFileInfo gives the typed record
                        // that is sent back to the listener as JSON.
                        _ChatPanel.ResourceTool.RecordFileInfo record = JsonConvert.DeserializeObject<_ChatPanel.ResourceTool.RecordFileInfo>(json);
                        // The upload works from Operationfilepath, so it is pointed at the file's
                        // saved location.
                        record.Operationfilepath = record.SavePath;
                        // Chat-kind code: "0" by default, "1" when IsQun, and "3" when IsTemp but
                        // not IsQun. IsQun wins when both are set. Every branch below and the
                        // direct resend build the same code.
                        string companyname = "0";
                        if (IsQun)
                        {
                            companyname = "1";
                        }
                        else if (IsTemp)
                        {
                            companyname = "3";
                        }
                        if (ClickSend != null)
                        {
                            About.ClickMoreItemEventArgs arg = new About.ClickMoreItemEventArgs(About.ClickMoreType.UploadFile, false);
                            arg.submitcontent = JsonConvert.SerializeObject(record);
                            if (IsQun)
                            {
                                // For an upload in a group, the second memid part is the signed-in
                                // user's memId, not the clicked message's sender as in cancel and
                                // download.
                                arg.memid = memid + "," + Func.PersonInfo.memId;
                            }
                            else
                            {
                                arg.memid = "," + memid;
                            }
                            arg.IsQun = this.IsQun;
                            arg.time = e.msgid;
                            arg.companyname = companyname;
                            ClickSend(this, arg);
                        }
                    }
                }
                else if (e.clicktype == _CustomChatPanel._ChatPanel11.ChatPanelClickType.DownloadDirectory)//下载目录
                {
                    // An empty cardname means the directory can no longer be fetched. A tip is
                    // raised through ClickSend (when there is a listener) and nothing else
                    // happens.
                    if (System.String.IsNullOrEmpty(e.cardname))
                    {
                        if (ClickSend != null)
                        {
                            ClickSend(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.ShowTiShiContent, "该目录已被移除，无法下载"));
                        }
                        return;
                    }
                    string tname = Func.persontabelname;
                    if (IsQun)
                    {
                        tname = Func.grouptabelname;
                    }
                    string failedRecor = solnotra.Tool.XmlHelper4.GetFailedRecord(tname, Func.database, e.msgid);
                    // There is no "[文件" check here. The stored record must already have the
                    // three-character prefix and one-character suffix, or Substring or parsing
                    // throws into the outer catch.
                    string json2 = failedRecor.Substring(3, failedRecor.Length - 3 - 1);
                    JObject oj2 = JObject.Parse(json2);
                    _ChatPanel.ResourceTool.RecordFileInfo record2 = JsonConvert.DeserializeObject<_ChatPanel.ResourceTool.RecordFileInfo>(json2);
                    // A record without a SavePath is saved under Func.FileRecv with its FileName.
                    if (System.String.IsNullOrEmpty(record2.SavePath))
                    {
                        record2.SavePath = Path.Combine(Func.FileRecv, record2.FileName);
                    }
                    // The temporary path sits beside SavePath and is named from FilePath, e.g.
                    // SavePath "D:\recv\a" with FilePath "x1" gives "D:\recv\x1.tmp".
                    record2.Operationfilepath = Path.Combine(Path.GetDirectoryName(record2.SavePath), record2.FilePath + ".tmp");
                    // The panel item is reset to 0 in the sleep state before the request is
                    // raised, so it shows as waiting instead of keeping an old percentage.
                    _ChatPanel1.UpdateDownLoadPercent(e.msgid, 0, "", "", _ChatPanel.ResourceTool.TransferState.sleep);
                    if (ClickSend != null)
                    {
                        About.ClickMoreItemEventArgs arg = new About.ClickMoreItemEventArgs(About.ClickMoreType.DownloadFile, false);
                        arg.submitcontent = JsonConvert.SerializeObject(record2);
                        if (IsQun)
                        {
                            arg.memid = memid + "," + e.memid;
                        }
                        else
                        {
                            arg.memid = "," + memid;
                        }
                        arg.IsQun = this.IsQun;
                        arg.time = e.msgid;
                        string companyname = "0";
                        if (IsQun)
                        {
                            companyname = "1";
                        }
                        else if (IsTemp)
                        {
                            companyname = "3";
                        }
                        arg.companyname = companyname;
                        // This directory branch sends IsRobot false, while both DownLoadFile paths
                        // below send true.
                        arg.IsRobot = false;
                        ClickSend(this, arg);
                    }
                }
                else if (e.clicktype == _CustomChatPanel._ChatPanel11.ChatPanelClickType.DownLoadFile)//下载文件
                {
                    // DownLoadFile: an empty cardname stops the download with an expiry prompt,
                    // which has no message id and no re-download offer.
                    if (System.String.IsNullOrEmpty(e.cardname))
                    {
                        string message = "该文件已过期，无法下载此目录。";

                        this.ShowDirectoryNotExit(message, false, "");
                        return;
                    }
                    string tabelname = Func.persontabelname;
                    if (IsQun)
                    {
                        tabelname = Func.grouptabelname;
                    }
                    string failedRecord = solnotra.Tool.XmlHelper4.GetFailedRecord(tabelname, Func.database, e.msgid);
                    string json = failedRecord.Substring(3, failedRecord.Length - 3 - 1);
                    JObject oj = JObject.Parse(json);
                    _ChatPanel.ResourceTool.RecordFileInfo record = JsonConvert.DeserializeObject<_ChatPanel.ResourceTool.RecordFileInfo>(json);
                    // e.IsFile selects the target picker. A single file gets a save dialog that
                    // starts on the desktop with e.Args as the suggested name. Anything else gets
                    // a folder picker.
                    if (e.IsFile)
                    {
                        SaveFileDialog fd = new SaveFileDialog();
                        fd.Title = "请选择要保存的位置";
                        fd.Filter = "All|*.*";
                        fd.FileName = e.Args;
                        fd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                        if (fd.ShowDialog() == DialogResult.OK)
                        {
                            try
                            {
                                // Any existing file at the chosen path is deleted before the
                                // download starts. If deletion fails, for example because the file
                                // is open, the user is told to pick another path and nothing is
                                // raised.
                                if (File.Exists(fd.FileName))
                                {
                                    File.Delete(fd.FileName);
                                }
                            }
                            catch
                            {
                                this.ShowCommonTiShi("文件被占用,请重新选择保存路径");
                                return;
                            }

                            record.SavePath = fd.FileName;
                            // The temporary file is created in the chosen folder and named from
                            // record.FilePath, not from the chosen file name.
                            record.Operationfilepath = Path.Combine(Path.GetDirectoryName(record.SavePath), record.FilePath + ".tmp");
                            // As in the directory branch, the item's progress is reset to 0 in the
                            // sleep state before the request goes out.
                            _ChatPanel1.UpdateDownLoadPercent(e.msgid, 0, "", "", _ChatPanel.ResourceTool.TransferState.sleep);
                            if (ClickSend != null)
                            {
                                About.ClickMoreItemEventArgs arg = new About.ClickMoreItemEventArgs(About.ClickMoreType.DownloadFile, false);
                                arg.submitcontent = JsonConvert.SerializeObject(record);
                                if (IsQun)
                                {
                                    arg.memid = memid + "," + e.memid;
                                }
                                else
                                {
                                    arg.memid = "," + memid;
                                }
                                arg.IsQun = this.IsQun;
                                arg.time = e.msgid;
                                string companyname = "0";
                                if (IsQun)
                                {
                                    companyname = "1";
                                }
                                else if (IsTemp)
                                {
                                    companyname = "3";
                                }
                                arg.companyname = companyname;
                                arg.IsRobot = true;
                                ClickSend(this, arg);
                            }
                        }
                    }
                    else
                    {
                        //需要使下单地点可以创建文件夹
                        FolderBrowserDialog fsd = new FolderBrowserDialog();
                        fsd.ShowNewFolderButton = true;
                        if (fsd.ShowDialog() == DialogResult.OK)
                        {
                            // The folder that e.Args names is looked for under the chosen folder.
                            // If it already exists, a confirmation dialog must return OK, or the
                            // download is dropped.
                            string select_path = Path.Combine(fsd.SelectedPath, Path.GetFileName(e.Args));
                            if (Directory.Exists(select_path))
                            {
                                DirectoryExitTiShiKuang ds = new DirectoryExitTiShiKuang(Path.GetFileName(select_path));
                                ds.StartPosition = FormStartPosition.Manual;
                                // The confirmation is centred on the control three Parent levels
                                // up, which is also cast to MainForm and used as the dialog's
                                // owner.
                                ds.Location = new Point(this.Parent.Parent.Parent.Left + (this.Parent.Parent.Parent.Width - ds.Width) / 2, this.Parent.Parent.Parent.Top + (this.Parent.Parent.Parent.Height - ds.Height) / 2);
                                // The cast requires this control to sit exactly three levels below
                                // a MainForm; any other nesting throws into the outer catch.
                                ds.Owner = (MainForm)this.Parent.Parent.Parent;
                                if (ds.ShowDialog() != DialogResult.OK)
                                {
                                    return;
                                }
                            }
                            // Both the save path, from record.FileName, and the temporary path,
                            // from record.FilePath, are placed directly under the chosen folder.
                            record.SavePath = Path.Combine(fsd.SelectedPath, record.FileName);
                            record.Operationfilepath = Path.Combine(fsd.SelectedPath, record.FilePath + ".tmp");
                            About.ClickMoreItemEventArgs arg = new About.ClickMoreItemEventArgs(About.ClickMoreType.DownloadFile, false);
                            arg.submitcontent = JsonConvert.SerializeObject(record);
                            if (IsQun)
                            {
                                arg.memid = memid + "," + e.memid;
                            }
                            else
                            {
                                arg.memid = "," + memid;
                            }
                            arg.IsQun = this.IsQun;
                            arg.time = e.msgid;
                            string companyname = "0";
                            if (IsQun)
                            {
                                companyname = "1";
                            }
                            else if (IsTemp)
                            {
                                companyname = "3";
                            }
                            arg.companyname = companyname;
                            arg.IsRobot = true;
                            ClickSend(this, arg);
                        }
                    }
                }
                else if (e.clicktype == _CustomChatPanel._ChatPanel11.ChatPanelClickType.ChatPanelAtTa)
                {
                    // ChatPanelAtTa inserts a mention at the caret. For this click type e.msgid
                    // carries the nickname and e.memid the member id.
                    int curindex = chatBox1.SelectionStart;

                    string memId = e.memid;
                    string nickname = e.msgid;
                    string nicknamecopy = "@" + nickname + " ";

                    string nowcontent1 = chatBox1.Text.Substring(0, curindex);
                    string nowcontent2 = chatBox1.Text.Substring(curindex, chatBox1.Text.Length - curindex);
                    string nowcontent = nowcontent1 + nowcontent2;
                    // The mention text goes in at the caret, e.g. text "hi there" with the caret
                    // at 3 and nickname "Li" becomes "hi @Li there".
                    nowcontent = nowcontent.Insert(curindex, nicknamecopy);
                    chatBox1.Text = nowcontent;
                    chatBox1.Select(curindex + nicknamecopy.Length + 1, 0);

                    // Scrolling to the caret and focusing the box let the user keep typing right
                    // after the inserted mention.
                    chatBox1.ScrollToCaret();
                    chatBox1.Focus();
                    // ListAtem keeps each mentioned member once, keyed by memId. A repeated
                    // mention of the same member keeps the nickname stored first.
                    if (!ListAtem.ContainsKey(memId))
                    {
                        ListAtem.Add(memId, nickname);
                    }
                }
                else if (e.clicktype == _CustomChatPanel._ChatPanel11.ChatPanelClickType.ChatPanelLookHistory)
                {
                    // History is requested only when a listener exists and a last shown message id
                    // is known. UpdateFriendHistoryRecord receives an empty list and "1".
                    if (ClickSend != null && String.IsNullOrEmpty(CurrentLastShowMsgid) == false)
                    {
                        List<solnotra.Tool.XmlHelper4.ChatRecord> lstChatRecord = new List<solnotra.Tool.XmlHelper4.ChatRecord>();

                        UpdateFriendHistoryRecord(memid, lstChatRecord, "1");
                    }
                }
                else if (e.clicktype == _CustomChatPanel._ChatPanel11.ChatPanelClickType.RetopBtn)
                {
                    // Each click on the top button loads one more local page, and only while
                    // CurrentShowPage is below maxshowpage.
                    if (CurrentShowPage < maxshowpage)
                    {
                        GetLocalHistory();
                    }
                }
                else if (e.clicktype == _CustomChatPanel._ChatPanel11.ChatPanelClickType.MouseDoubleClick)
                {
                    // A double-click reuses the copy menu handler, which is called with null
                    // sender and arguments.
                    复制ToolStripMenuItem_Click(null, null);
                }
                else if (e.clicktype == _CustomChatPanel._ChatPanel11.ChatPanelClickType.onlyTitleClick)
                {

                }
                else if (e.clicktype == _CustomChatPanel._ChatPanel11.ChatPanelClickType.FailedResend)//重发失败的消息
                {
                    // FailedResend reloads the failed record from the matching table. An empty
                    // record leaves nothing to resend.
                    string tabelname = Func.persontabelname;
                    if (IsQun)
                    {
                        tabelname = Func.grouptabelname;
                    }
                    string failedRecord = solnotra.Tool.XmlHelper4.GetFailedRecord(tabelname, Func.database, e.msgid);
                    if (!String.IsNullOrEmpty(failedRecord))
                    {
                        Task task = null;
                        string content = "";
                        // FailedSendAgain fills exactly what the resend needs: a Task for work
                        // that goes through the query path, or plain content for a direct chat
                        // send.
                        FailedSendAgain(failedRecord, ref task, ref content, e.IsFile, e.msgid);
                        if (task != null)
                        {
                            task.OldMsgId = e.msgid;
                            task.IsQun = IsQun;
                            task.recever = memid;
                            // The task remembers the failed message id, the group flag and the
                            // receiver. It runs on a pool thread through BeginInvoke with no
                            // callback, so this handler does not wait for it.
                            new QueryHandler(Query.QueryResult).BeginInvoke(task, null, null);
                        }
                        else if (!String.IsNullOrEmpty(content))
                        {
                            string companyname = "0";
                            if (IsQun)
                            {
                                companyname = "1";
                            }
                            else if (IsTemp)
                            {
                                companyname = "3";
                            }
                            // The request body is the JSON of the chat-kind code, the chat memid,
                            // the content and the user's token, encoded as UTF-8.
                            string json = JsonConvert.SerializeObject(new SendMessagePara(companyname, memid, content, Func.PersonInfo.token));
                            byte[] body = System.Text.Encoding.UTF8.GetBytes(json);
                            string sendtime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                            // The ack key joins "sendMsg", the chat-kind code, memid, the send
                            // time to the millisecond and the old message id with semicolons. For
                            // one-to-one chat u5 and message m9 it starts "sendMsg;0;u5;" and ends
                            // ";m9".
                            string ackKey = "sendMsg;" + companyname + ";" + memid + ";" + sendtime + ";" + e.msgid;
                            // The acknowledgement callback is registered, and the key added to
                            // Func.SendMessageInfo under Func.Locksendinfo, before the request
                            // goes out. An acknowledgement that arrives at once can then be
                            // matched.
                            Service.RegisterAckCallBackFun(ackKey, new Service.CenterCallbackHandle(Service.UpdateOnAckMessage));
                            byte[] ack = System.Text.Encoding.UTF8.GetBytes(ackKey);
                            lock (Func.Locksendinfo)
                            {
                                Func.SendMessageInfo.Add(ackKey);
                            }
                            // The key bytes travel with the request next to the body, so the reply
                            // can carry them back.
                            Service.Request(11, "MessageApp.ChatSendMsg", ack, Func.PersonInfo.token, body);
                        }
                    }
                }
                else if (e.clicktype == _CustomChatPanel._ChatPanel11.ChatPanelClickType.CompanyCardClick)//查看企业名片
                {
                    string companyId = e.memid;
                    if (ClickSend != null)
                    {
                        About.ClickMoreItemEventArgs arg = new About.ClickMoreItemEventArgs(About.ClickMoreType.ShowCommonLoading, false);
                        // Only the query-and-show request is raised. The company id is both its
                        // content and its memid.
                        arg = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryCompanyInfoAndShowCard, companyId);
                        arg.memid = companyId;
                        ClickSend(this, arg);
                    }
                }
                else if (e.clicktype == _CustomChatPanel._ChatPanel11.ChatPanelClickType.PersonCardClick)//查看个人名片
                {
                    string memId = e.memid;
                    // A memid of "-1" marks a contact without an account. The listener gets
                    // NotRegister with e.cardphone as content, e.Args as the name and companyid
                    // "-1".
                    if (memId == "-1")
                    {
                        if (ClickSend != null)
                        {
                            About.ClickMoreItemEventArgs arg = new About.ClickMoreItemEventArgs(About.ClickMoreType.NotRegister, e.cardphone);
                            arg.companyid = "-1";
                            arg.companyname = e.Args;
                            ClickSend(this, arg);
                        }
                    }
                    else
                    {

                        if (ClickSend != null)
                        {
                            About.ClickMoreItemEventArgs arg = new About.ClickMoreItemEventArgs(About.ClickMoreType.ShowCommonLoading, false);
                            // For a registered member, the member id is raised as both the query
                            // content and the memid so the listener can load and show the card.
                            arg = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryPersonInfoAndShowCard, memId);
                            arg.memid = memId;
                            ClickSend(this, arg);
                        }
                    }
                }
                else if (e.clicktype == _CustomChatPanel._ChatPanel11.ChatPanelClickType.View)//查看视频
                {

                }
                else if (e.clicktype == _CustomChatPanel._ChatPanel11.ChatPanelClickType.Url)//打开url
                {
                    string path = "";
                    // JudgeInstalledBrowerRequired supplies a browser path by reference. With no
                    // path, or a link that fails TryGetBrowserUrlArgument, the click does nothing.
                    JudgeInstalledBrowerRequired(ref path);
                    string browserArg;
                    if (!String.IsNullOrEmpty(path) && TryGetBrowserUrlArgument(e.Args, out browserArg))
                    {

                        Process.Start(path, browserArg);
                    }
                }
                else if (e.clicktype == _CustomChatPanel._ChatPanel11.ChatPanelClickType.VoiceClick)//播放语音
                {
                    // VoiceClick: e.Args is the voice file's path. It is played through the
                    // embedded Windows Media Player at full volume, 100 on its 0 to 100 scale.
                    string imgpath = e.Args;

                    if (File.Exists(imgpath))
                    {
                        try
                        {

                            this.axWindowsMediaPlayer1.URL = imgpath;
                            this.axWindowsMediaPlayer1.settings.volume = 100;     // 设置声音大小
                            this.axWindowsMediaPlayer1.Ctlcontrols.play();        // 播放语音
                        }
                        catch
                        {
                            // If playback setup throws, the panel's play indicator is stopped and
                            // a not-supported tip is raised. This happens only when a listener
                            // exists.
                            if (ClickSend != null)
                            {
                                About.ClickMoreItemEventArgs arg = new About.ClickMoreItemEventArgs(About.ClickMoreType.ShowTiShiContent, "");
                                arg.submitcontent = "暂不支持语音文件播放";
                                _ChatPanel1.StopPlaySound();
                                ClickSend(this, arg);
                            }
                        }
                    }
                    else
                    {
                        // For a missing file, a small tip window is shown instead of playing.
                        _ChatPanel1.EnterFocus = false;
                        TiShikuag tip = new TiShikuag() { StartPosition = FormStartPosition.Manual, Size = new Size(186, 34) };
                        tip.SetTitle("该语音文件已经失效");
                        // The tip's position adds the offsets of the nested parents to the
                        // top-level form's position, placing it near this control's left edge and
                        // 60 pixels above its bottom.
                        tip.Location = new Point(this.Parent.Parent.Parent.Left + this.Parent.Parent.Location.X + this.Parent.Location.X + 1 + 30, this.Parent.Parent.Parent.Top + this.Parent.Parent.Location.Y + this.Height - 60);
                        tip.Show();
                    }

                    // A voice message from someone else is marked as read whether or not it
                    // played. The group version also stores the sender's e.memid and e.cardphone.
                    if (e.IsMyself == false)
                    {
                        if (IsQun)
                        {
                            solnotra.Tool.XmlHelper4.ModifyGroupVoiceRead(Func.grouptabelname, memid, e.msgid, Func.database, e.Args, Convert.ToString(e.ImageIndex), e.memid, e.cardphone);
                        }
                        else
                        {
                            solnotra.Tool.XmlHelper4.ModifyFriendVoiceRead(Func.persontabelname, memid, e.msgid, Func.database, e.Args, Convert.ToString(e.ImageIndex));
                        }
                    }
                }
                else if (e.clicktype == _CustomChatPanel._ChatPanel11.ChatPanelClickType.MyAndOthersImage)//查看图片
                {
                    if (ClickSend != null)
                    {
                        List<string> ImgPath = new List<string>();
                        // GetAllImage returns every image in the panel and fills ImgPath with
                        // their paths in the same order, so the viewer can page through the whole
                        // chat.
                        List<Image> Allimage = _ChatPanel1.GetAllImage(ref ImgPath);
                        // Along with the full set, the viewer gets the clicked image's index, its
                        // path and the image itself.
                        About.ClickMoreItemEventArgs arg = new About.ClickMoreItemEventArgs(About.ClickMoreType.RawImageShow, Allimage, ImgPath, e.ImageIndex, e.ImgPath, e.img);
                        ClickSend(this, arg);
                    }
                }
                else if (e.clicktype == _CustomChatPanel._ChatPanel11.ChatPanelClickType.MyMapAddress)//查看地图
                {
                    // For a map click, e.Args is the content and e.memid is passed as notename.
                    About.ClickMoreItemEventArgs arg = new About.ClickMoreItemEventArgs(About.ClickMoreType.ViewMap, e.Args);
                    arg.notename = e.memid;
                    ClickSend(this, arg);
                }

            }
            catch (Exception ex)
            {
                // Exceptions are written only when Func.LogErrorWrite is on, prefixed with the
                // time of day and the handler's tag. Otherwise they are dropped silently.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   FriendChatClickVScroll11:" + ex.Message);
                }

            }
        }
        /// <summary>
        /// This AsyncCallback runs on a pool thread after a QueryHandler started with BeginInvoke
        /// finishes, with the Task as its state. It gets the sender's avatar, with a default, and
        /// refreshes the UI only when GetUserImage reports a download.
        /// </summary>
        private void CallBackUpdateHeadImage(IAsyncResult result)
        {
            try
            {

                // The callback receives only the IAsyncResult. Casting it to AsyncResult recovers
                // the delegate that was invoked, and EndInvoke completes the call, rethrowing any
                // exception it raised into the catch below.
                QueryHandler handle = (QueryHandler)((System.Runtime.Remoting.Messaging.AsyncResult)result).AsyncDelegate;
                handle.EndInvoke(result);
                Task task = (Task)result.AsyncState;
                bool download = false;
                // The download flag is set by Func.GetUserImage by reference and decides whether
                // the cached avatar changed.
                Image img = Func.GetUserImage(task.sender, global::solnotra.Properties.Resources.yong_hu_tou_xiang_xiao, ref download);


                if (download)
                {
                    // The callback runs on a pool thread, so the image list, which the UI draws
                    // from, and the panel are updated on the UI thread.
                    EventHandler update = new EventHandler(delegate
                    {
                        // ImageList accepts duplicate keys and its key lookup returns the first
                        // match. The old entry is removed first so the lookup below returns the
                        // new image.
                        if (imageList1.Images.ContainsKey(task.sender))
                            imageList1.Images.RemoveByKey(task.sender);
                        imageList1.Images.Add(task.sender, img);
                        // The image is read back from the list, which holds it at the list's
                        // ImageSize, and that version goes to the panel for the sender's messages.
                        Image headimg = imageList1.Images[task.sender];
                        _ChatPanel1.UpdateSenderHeadImage(headimg, task.sender);
                    });
                    // Invoke blocks the pool thread until the UI thread has run the update. When
                    // already on the UI thread, the update runs directly.
                    if (this.InvokeRequired)
                    {
                        this.Invoke(update);
                    }
                    else
                    {
                        update(this, EventArgs.Empty);
                    }
                }

            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// This AsyncCallback runs after the video-cover query finishes. It marks the item as
        /// started, shows the cover when one can be read, and then raises the upload through
        /// ClickSend. Any exception is swallowed without logging.
        /// </summary>
        private void CallBackUpLoadVideoImage(IAsyncResult result)
        {
            try
            {

                QueryHandler handle = (QueryHandler)((System.Runtime.Remoting.Messaging.AsyncResult)result).AsyncDelegate;
                handle.EndInvoke(result);
                Task task = (Task)result.AsyncState;
                // A small nonzero progress in the tosend state makes the item show as started
                // before any bytes are uploaded; task.datetime is the message key here.
                _ChatPanel1.UpdateDownLoadPercent(task.datetime, 0.005, "", "", _ChatPanel.ResourceTool.TransferState.tosend);
                // task.recever names the cover file under Func.ChatPersonImagePath; a missing or
                // unreadable file leaves the panel's cover unchanged.
                string imgpath = Path.Combine(Func.ChatPersonImagePath, task.recever);
                if (File.Exists(imgpath))
                {
                    Image img = Func.ReadImageFile(imgpath);
                    if (img != null)
                    {
                        _ChatPanel1.UpdateVideoCover(task.datetime, img);
                    }
                }

                // The upload request carries task.url as content, task.datetime as the message key
                // and task.FileType as the chat-kind code.
                About.ClickMoreItemEventArgs arg = new About.ClickMoreItemEventArgs(About.ClickMoreType.UploadFile, false);
                arg.submitcontent = task.url;
                // The memid uses the same form as the FileResend upload: the chat memid and own
                // memId for a group, or ",memid" otherwise.
                if (IsQun)
                {
                    arg.memid = memid + "," + Func.PersonInfo.memId;
                }
                else
                {
                    arg.memid = "," + memid;
                }
                arg.IsQun = task.IsQun;
                arg.time = task.datetime;
                arg.companyname = task.FileType;
                ClickSend(this, arg);
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Converts the audio file at fileName to AMR at targetFileName with WavConvertToAmr, which
        /// also gets the application's startup folder.
        /// </summary>
        private static void AudioFormatToAmr(string fileName, string targetFileName)
        {
            solnotra.Tool.WavConvertToAmr WavFileName = new solnotra.Tool.WavConvertToAmr();
            WavFileName.ConvertToAmr(Application.StartupPath, fileName, targetFileName);
        }
        /// <summary>
        /// The image comes from a copy of the file in memory, so it does not hold the file open.
        /// Any read or decode failure, including a missing file, returns defaultimg.
        /// </summary>
        private Image ReadImageFile(string path, Image defaultimg)
        {
            return Func.ReadImageFile(path) ?? defaultimg;
        }
        private static bool TryGetBrowserUrlArgument(string text, out string argument)
        {
            argument = null;
            if (String.IsNullOrEmpty(text))
                return false;
            string candidate = text.Trim();
            if (candidate.StartsWith("www.", StringComparison.OrdinalIgnoreCase))
                candidate = "http://" + candidate;
            Uri uri;
            if (!Uri.TryCreate(candidate, UriKind.Absolute, out uri))
                return false;
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
                return false;
            // A double quote left in the URI is percent-encoded so it cannot close the quoted
            // argument early.
            argument = "\"" + uri.AbsoluteUri.Replace("\"", "%22") + "\"";
            return true;
        }
        /// <summary>
        /// A character counts as part of a URL when it is an ASCII letter or digit or one of the
        /// listed URL punctuation marks. Spaces, non-ASCII letters and anything else end the URL in
        /// JudgeUrl.
        /// </summary>
        private bool IsValidChar(char s)
        {
            string urlSymbols = "!*'();:@&=+$,#[]._-/?%";
            System.Text.RegularExpressions.Regex reg1 = new System.Text.RegularExpressions.Regex("^[A-Za-z0-9]+$");
            if (reg1.IsMatch(s.ToString()))
                return true;
            if (urlSymbols.Contains(s))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Fills Url with the links found in content, reusing the caller's list after clearing it
        /// or creating one. Each round extracts one link and cuts it out of the working copy, so
        /// the next search finds the next one. An exception ends the scan and keeps the links
        /// already added.
        /// </summary>
        private void JudgeUrl(string content, ref List<string> Url)
        {
            try
            {
                if (Url == null)
                    Url = new List<string>();
                else
                {
                    Url.Clear();
                }
                string remaining = content;
                bool isContinue = (remaining.Contains("http://") || remaining.Contains("https://") || remaining.Contains("www."));
                int index = -1;
                while (isContinue)
                {

                    bool shouldlast = false;
                    string url = "";
                    index = remaining.IndexOf("http://");
                    if (index != -1)
                    {
                        int i = 0;
                        int rule_num = "http://".Length;
                        // The first character after the prefix is read before the loop. If the
                        // prefix ends the text, this Substring throws and the scan stops.
                        char[] c = (remaining.Substring(rule_num + i + index, 1)).ToCharArray();
                        bool isOk = IsValidChar(c[0]);
                        shouldlast = false;
                        while (isOk == true)//判断id是否可以成为其中的一个字符，若可用，则id长度改为截取的字符串的长度
                        {
                            if (rule_num + i + index < remaining.Length)
                            {
                                c = (remaining.Substring(rule_num + i + index, 1)).ToCharArray();
                                isOk = IsValidChar(c[0]);
                            }
                            else
                            {
                                shouldlast = true;
                                break;
                            }
                            i++;
                        }
                        if (shouldlast)
                        {
                            url = remaining.Substring(index, rule_num + i);
                        }
                        else
                            url = remaining.Substring(index, rule_num + i - 1);
                        Url.Add(url);
                        // Removing rule_num + i characters also removes the character that ended
                        // the link, the space in the example above. At the end of the text it is
                        // exactly the link.
                        remaining = remaining.Remove(index, rule_num + i);
                        isContinue = (remaining.Contains("http://") || remaining.Contains("https://") || remaining.Contains("www."));
                    }
                    else
                    {
                        index = remaining.IndexOf("https://");
                        if (index != -1)
                        {
                            int i = 0;
                            int rule_num = "https://".Length;
                            char[] c = (remaining.Substring(rule_num + i + index, 1)).ToCharArray();
                            bool isOk = IsValidChar(c[0]);
                            shouldlast = false;
                            while (isOk == true)//判断id是否可以成为其中的一个字符，若可用，则id长度改为截取的字符串的长度
                            {
                                if (rule_num + i + index < remaining.Length)
                                {
                                    c = (remaining.Substring(rule_num + i + index, 1)).ToCharArray();
                                    isOk = IsValidChar(c[0]);
                                }
                                else
                                {
                                    shouldlast = true;
                                    break;
                                }
                                i++;
                            }
                            if (shouldlast)
                            {
                                url = remaining.Substring(index, rule_num + i);
                            }
                            else
                                url = remaining.Substring(index, rule_num + i - 1);
                            Url.Add(url);
                            remaining = remaining.Remove(index, rule_num + i);
                            isContinue = (remaining.Contains("http://") || remaining.Contains("https://") || remaining.Contains("www."));
                        }
                        else
                        {
                            index = remaining.IndexOf("www.");
                            if (index != -1)
                            {
                                int i = 0;
                                int rule_num = "www.".Length;
                                char[] c = (remaining.Substring(rule_num + i + index, 1)).ToCharArray();
                                bool isOk = IsValidChar(c[0]);
                                shouldlast = false;
                                while (isOk == true)//判断id是否可以成为其中的一个字符，若可用，则id长度改为截取的字符串的长度
                                {
                                    if (rule_num + i + index < remaining.Length)
                                    {
                                        c = (remaining.Substring(rule_num + i + index, 1)).ToCharArray();
                                        isOk = IsValidChar(c[0]);
                                    }
                                    else
                                    {
                                        shouldlast = true;
                                        break;
                                    }
                                    i++;
                                }
                                if (shouldlast)
                                {
                                    url = remaining.Substring(index, rule_num + i);
                                }
                                else
                                    url = remaining.Substring(index, rule_num + i - 1);
                                Url.Add(url);
                                remaining = remaining.Remove(index, rule_num + i);
                                isContinue = (remaining.Contains("http://") || remaining.Contains("https://") || remaining.Contains("www."));
                            }
                        }
                    }

                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Divides by 1024 until the value is below 1024, counting the steps to pick the unit. Both
        /// the returned text and data are rounded with Math.Round's default to-even rule: 1536
        /// gives 1.5 and "2 KB", 2560 gives 2.5 and "2 KB".
        /// </summary>
        private string HumanReadableFilesize(double size, ref string unit, ref double data)
        {
            String[] units = new string[] { "B", "KB", "MB", "GB", "TB", "PB" };
            Double mod = 1024.0;
            Int32 i = 0;
            // A size of 1024 PB or more takes a seventh division, and the index then runs past the
            // six units, so units[i] throws.
            while (size >= mod)
            {
                size /= mod;
                i++;
            }
            unit = units[i];
            data = Math.Round(size);
            return Math.Round(size) + " " + units[i];
        }
        /// <summary>
        /// Puts each of the five input-bar picture boxes back to its "_1" image.
        /// </summary>
        private void SetLastSelected(int index)
        {
            pictureBoxshuru.Image = Resources.shu_ru_1;
            pictureBoxpaishe.Image = global::solnotra.Properties.Resources.pai_she_1;
            pictureBoxzhaopian.Image = global::solnotra.Properties.Resources.zhao_pian_1;
            pictureBoxyuyin.Image = global::solnotra.Properties.Resources.yu_yin_1;
            pictureBoxbiaoqing.Image = global::solnotra.Properties.Resources.biao_qing_1;
        }
        #endregion
    }
}
