/*
 * Runs several actions of a friend or group chat panel. It shows and hides an accept/ignore bar
 * for a friend request, fills a remote-desktop status bar from Func.RemoteState, handles the
 * screenshot button, and sends files and folders. Sending writes a history row whose content is a
 * JSON description wrapped as "[文件" + json + "]", adds a send item to _ChatPanel1 (with a time
 * separator when a minute has passed since LatestRecord), and then hands the upload on: videos go
 * to a QueryHandler task, other files go to an UploadFile ClickSend event, and folders get a zip
 * step, an OssFileTask entry and a CompressedFile task. DeleteRecord rebuilds the panel empty, and
 * GetUrlForFuHao splits text at emoji markers and maps each URL to its position. UI work is
 * repeated through Invoke when a call arrives off the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using solnotra.Tool;
using System.IO;
using System.Security.Cryptography;
using Newtonsoft.Json;
using _CustomChatPanel;
using _ChatPanel.Chatpanel11;
using solnotra.Properties;
using _ChatPanel.ResourceTool;
using solnotra.CustomControl;
using _ChatPanel;


namespace solnotra.RightPanel
{
    public partial class FriendChat : UserControl
    {
        /// <summary>
        /// Hides the friend-request bar, but only for the chat whose memid matches memid1; calls
        /// for other chats return at once. Off the UI thread the change runs through Invoke. Any
        /// exception is swallowed, so a failure leaves the bar as it was without a log entry.
        /// </summary>
        public void IngoreAddFriendRequest(string memid1)
        {
            if (memid1 != memid)
            {
                return;
            }
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        if (this.Controls.Contains(ControlAgreeOrIngore))
                        {
                            this.Controls.Remove(ControlAgreeOrIngore);
                            ControlAgreeOrIngore.Visible = false;
                        }
                    }));
                }
                else
                {
                    this.Controls.Remove(ControlAgreeOrIngore);
                    ControlAgreeOrIngore.Visible = false;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Shows the accept/ignore bar only for this chat and only while it is a temporary chat
        /// (IsTemp). The request's message id is stored in the field msgid before the bar appears.
        /// </summary>
        public void AddFriendRequest(string memid1, string msgid1)
        {
            if (memid1 != memid || !IsTemp)
            {
                return;
            }
            msgid = msgid1;
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    if (!this.Controls.Contains(ControlAgreeOrIngore))
                    {
                        this.Controls.Add(ControlAgreeOrIngore);
                        ControlAgreeOrIngore.Size = new Size(this.Width, 144);
                        ControlAgreeOrIngore.Location = new Point(0, this.Height - ControlAgreeOrIngore.Height);
                        ControlAgreeOrIngore.Visible = true;
                        ControlAgreeOrIngore.BringToFront();
                    }
                }));
            }
            else
            {
                if (!this.Controls.Contains(ControlAgreeOrIngore))
                {
                    this.Controls.Add(ControlAgreeOrIngore);
                    ControlAgreeOrIngore.Size = new Size(this.Width, 144);
                    ControlAgreeOrIngore.Location = new Point(0, this.Height - ControlAgreeOrIngore.Height);
                    ControlAgreeOrIngore.Visible = true;
                    ControlAgreeOrIngore.BringToFront();
                }
            }
        }
        /// <summary>
        /// Rebuilds the remote-desktop bar for this chat. A status is shown only when Func.RemoteID
        /// equals this chat's memid; in every other case the bar is closed, through Invoke when
        /// called off the UI thread.
        /// </summary>
        public void UpdateRemoteDesk(string memid1)
        {
         
            if (memid1 != memid)
            {
                return;
            }
            if (Func.RemoteID == memid)
            {
                //当前与被聊天人远程
                string _RemoteCompanyName = "";
                string _RemoteDescription = "";
                string _RemoteEndDescription = "";
                string _AgreeText = "";
                string _RefuseText = "";
                string _NoAgreeText = "";
                string _NoRefuseText = "";
                // timer1 is switched on whenever the remote session involves this contact, before
                // the texts are chosen.
                timer1.Enabled = true;
                // Each RemoteState fills a different set of texts, and unused ones stay "". States
                // 0 and 1 (our outgoing requests) set only the cancel label. States 2 and 3 (the
                // contact's incoming requests) set accept and refuse labels. States 4 and 5 (a
                // session in progress) set only the disconnect label. Any other value leaves every
                // text empty.
                switch (Func.RemoteState)
                {
                    case 0:
                        _RemoteCompanyName = "您正在请求远程控制";
                        _RemoteDescription = nickname + "的电脑";
                        // Nicknames longer than 10 characters are cut to their first 10 plus
                        // "...". For example, a 12-character name shows 10 characters followed by
                        // the ellipsis; a 10-character name is shown whole.
                        if (nickname.Length > 10)
                        { _RemoteDescription = nickname.Substring(0, 10) + "...的电脑"; }
                        _RemoteEndDescription = "请等待对方回应";
                        _NoAgreeText = "取  消";
                        break;
                    case 1:
                        _RemoteCompanyName = "您正在请求";
                        _RemoteDescription = nickname;
                        if (nickname.Length > 10)
                        { _RemoteDescription = nickname.Substring(0, 10) + "..."; }
                        _RemoteEndDescription = "控制您的电脑";
                        _NoAgreeText = "取  消";
                        break;
                    case 2:
                        _RemoteCompanyName = nickname;
                        if (nickname.Length > 10)
                        { _RemoteCompanyName = nickname.Substring(0, 10) + "..."; }
                        _RemoteDescription = "请求控制您的电脑";
                        _RemoteEndDescription = "请选择接受或者拒绝该请求";
                        _AgreeText = "接 受";
                        _RefuseText = "拒  绝";
                        break;
                    case 3:
                        _RemoteCompanyName = nickname;
                        if (nickname.Length > 10)
                        { _RemoteCompanyName = nickname.Substring(0, 10) + "..."; }
                        _RemoteDescription = "请求您远程控制他的电脑";
                        _RemoteEndDescription = "请选择接受或者拒绝该请求";
                        _AgreeText = "接 受";
                        _RefuseText = "拒  绝";
                        break;
                    case 4:
                        _RemoteCompanyName = "您正在控制";
                        _RemoteDescription = nickname;
                        _RemoteEndDescription = nickname + "的电脑";
                        if (nickname.Length > 10)
                        {
                            _RemoteDescription = nickname.Substring(0, 10) + "...";
                            _RemoteEndDescription = nickname.Substring(0, 10) + "...的电脑";
                        }
                        _NoRefuseText = "断  开";
                        break;
                    case 5:
                        _RemoteCompanyName = nickname;
                        if (nickname.Length > 10)
                        { _RemoteCompanyName = nickname.Substring(0, 10) + "..."; }
                        _RemoteDescription = "正在控制您的电脑";
                        _RemoteEndDescription = "";
                        _NoRefuseText = "断  开";
                        break;
                }
                // ShowYuanCheng is set before the chosen texts go to the seven-string overload of
                // UpdateRemoteDesk, in the order company name, description, end description,
                // agree, refuse, no-refuse, no-agree.
                ShowYuanCheng = true;
                UpdateRemoteDesk(_RemoteCompanyName, _RemoteDescription, _RemoteEndDescription, _AgreeText, _RefuseText, _NoRefuseText, _NoAgreeText);
            }
            else
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    { CloseRemoteDesk(); }));
                }
                else
                {
                    CloseRemoteDesk();
                }
            }
        }

        /// <summary>
        /// Handles the screenshot control. Select raises ClickSend with StartScreenCapture and the
        /// current ShootHide flag. ChangeItem takes the new flag from e.control, stores it in
        /// Func.AutoLoginPara1 and writes it to the settings table, so the next Select uses the new
        /// value.
        /// </summary>
        private void OpenScreenShot(object sender, solnotra.CustomControl.ScreenShotControl.ClickScreentArgs e)
        {
            switch (e.clicktype)
            {
                case solnotra.CustomControl.ScreenShotControl.ScreenType.Select:
                    if (ClickSend != null)
                    {
                        ClickSend(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.StartScreenCapture, Func.AutoLoginPara1.ShootHide));
                    }
                    break;
                case solnotra.CustomControl.ScreenShotControl.ScreenType.ChangeItem:
                    Func.AutoLoginPara1.ShootHide = e.control;
                    XmlHelper.SetShowShootHideCurrent(Func.SettingTablename, Func.databasecfg, Func.AutoLoginPara1.ShootHide);
                    break;
            }

        }
        
        #region 发送文件

        /// <summary>
        /// 获取文件夹长度
        /// </summary>
        /// <param name="dirPath"></param>
        /// <returns></returns>
        public static long GetDirectoryLength(string dirPath)
        {
            // Sums the sizes of all files under dirPath, recursing into every subdirectory. A path
            // that is not an existing directory is treated as one file and its own length is
            // returned, so a missing path makes FileInfo.Length throw. Example: two files of 100
            // and 300 bytes plus a subfolder holding 600 bytes returns 1000.
            long _GetDirectoryLength = 0;
            if (!Directory.Exists(dirPath))
            {
                FileInfo file = new FileInfo(dirPath);
                _GetDirectoryLength = file.Length;
            }
            else
            {

                DirectoryInfo di = new DirectoryInfo(dirPath);

                foreach (FileInfo fi in di.GetFiles())
                {
                    _GetDirectoryLength += fi.Length;
                }
                // Each subdirectory is summed by a recursive call on its full path, which takes
                // the directory branch again.
                DirectoryInfo[] dis = di.GetDirectories();
                if (dis.Length > 0)
                {
                    for (int i = 0; i < dis.Length; i++)
                    {
                        _GetDirectoryLength += GetDirectoryLength(dis[i].FullName);
                    }
                }
            }
            return _GetDirectoryLength;
        }
        /// <summary>
        /// Runs ffmpeg.exe from Func.SOLNOTRAExePath to re-encode srcFilePath into dstFilePath at
        /// 1280x720, with -y overwriting any existing output. Both paths are quoted so spaces
        /// survive argument splitting. Returns "" on success and "Failed" when the executable is
        /// missing, when ffmpegHelper.ExcuteProcess returns false, or when an exception is thrown;
        /// the last two cases are logged if Func.LogErrorWrite is set. Output lines go to the
        /// console.
        /// </summary>
        private static string ConvertVideoFormat(string srcFilePath, string dstFilePath)
        {
            try
            {
                string outDir1 = "";
                outDir1 = "-i \"" + srcFilePath + "\"  -y -s 1280x720 \"" + dstFilePath + "\"";
                string excuteAppPath = Path.Combine(Func.SOLNOTRAExePath, "ffmpeg.exe");
                if (File.Exists(excuteAppPath))
                {
                    if (ffmpegHelper.ExcuteProcess(excuteAppPath, outDir1, (s, e) =>
                    {
                        Console.WriteLine(e.Data);
                    }))
                    {
                        return "";
                    }
                    else
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   " + "ConvertVideoFormat视频格式转换失败");
                        }
                        return "Failed";
                    }
                }
                else
                    return "Failed";
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   " + "ConvertVideoFormat:" + ex.Message);
                }
                return "Failed";
            }

        }
        /// <summary>
        /// 发送文件具体函数
        /// </summary>
        /// <param name="opendialog"></param>
        /// <param name="filepath"></param>
        private void SendFile(bool opendialog, string filepath)
        {
            // fName is a field and is cleared first. A cancelled dialog therefore leaves it empty,
            // and the check below returns before anything is stored or shown.
            fName = "";
            if (opendialog)
            {
                OpenFileDialog ofd2 = new OpenFileDialog();
                ofd2.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                ofd2.RestoreDirectory = true;
                ofd2.FilterIndex = 1;
                if (ofd2.ShowDialog() == DialogResult.OK)
                {
                    fName = ofd2.FileName;
                    filepath = fName;
                }
            }
            else
            {

                fName = filepath;
            }
            if (string.IsNullOrEmpty(fName))
            {
                return;
            }
            // The detected file type decides the rest of the method: video and pic get their own
            // image handling, and video alone takes the task path for upload.
            _ChatPanel.ResourceTool.FileType ftype = Func.JudgeFileType(fName);
            string showname = Path.GetFileName(fName);
            // TempFile is a new GUID that names the local copies and the upload name. FilePath is
            // TempFile plus the original extension, so "report.pdf" becomes TempFile + ".pdf".
            string TempFile = Func.newGUID();
            // When Func.DebugTest is set, the GUID is replaced by a fixed name chosen by file
            // type; for videos the choice also depends on whether the extension contains "mp4".
            if (Func.DebugTest)
            {
                if (ftype == _ChatPanel.ResourceTool.FileType.video)
                {
                    TempFile = "70d1f1c30f2741cb84086e52b2437b68";
                    if (!Path.GetExtension(showname).ToLower().Contains("mp4"))
                    {
                        TempFile = "0a06aa708cb84f20a28dd1c36e4363b1";
                    }
                }
                else if (ftype == _ChatPanel.ResourceTool.FileType.zer)
                {
                    TempFile = "72d7d4808fad4928ac5150c8cda269c6";
                }
                else if (ftype == _ChatPanel.ResourceTool.FileType.pic)
                {
                    TempFile = "0f65625f18914051bc4adab7e4db9764";
                }
                else if (ftype == _ChatPanel.ResourceTool.FileType.wz)
                {
                    TempFile = "0f65625f18914051bc4adab7e4db9764";
                }
                else
                {
                    TempFile = "0f65625f18914051bc4adab7e4db9764";
                }
            }
            string FileSize = "";
            string ChatTime = "";
            long SjFileSize1 = 0;
            //获取文件大小
            if (SjFileSize1 == 0)
            {
                FileInfo fi = new FileInfo(fName);
                SjFileSize1 = fi.Length;
            }
            // Builds the size label with two decimals: under 1024 bytes in B, under 1048576 in KB,
            // otherwise MB. For example, 500 gives "500.00B", 1536 gives "1.50KB" and 3145728
            // gives "3.00MB".
            if (SjFileSize1 < 1024)
            {
                FileSize = (SjFileSize1).ToString("0.00") + "B";
            }
            else if (SjFileSize1 >= 1024 && SjFileSize1 < 1048576)
            {
                FileSize = ((SjFileSize1 * 1.0) / (1024.0)).ToString("0.00") + "KB";
            }
            else
            {
                FileSize = ((SjFileSize1 * 1.0) / (1048576.0)).ToString("0.00") + "MB";
            }
            // The timestamp includes milliseconds. The same string is reused for the history row,
            // the panel item, both ClickSend events and the video task.
            ChatTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
            string FilePath = TempFile + Path.GetExtension(showname);
            string ImageName = "";
            // A video's thumbnail name is TempFile + ".jpg". A picture is copied into
            // Func.ChatPersonImagePath as TempFile plus its extension; a failed copy is ignored,
            // so the send still goes on.
            if (ftype == _ChatPanel.ResourceTool.FileType.video)
            {
                ImageName = TempFile + ".jpg";
            }
            else if (ftype == _ChatPanel.ResourceTool.FileType.pic)
            {
                ImageName = TempFile + Path.GetExtension(showname);
                try
                {
                    File.Copy(fName, Path.Combine(Func.ChatPersonImagePath, ImageName));
                }
                catch
                {

                }
            }
            _ChatPanel.ResourceTool.RecordFileInfo RecordInfo = new _ChatPanel.ResourceTool.RecordFileInfo(showname, FilePath, FileSize, ftype.ToString(), ImageName, "1", fName, "1", fName, "", SjFileSize1.ToString());
            // The serialized RecordInfo, wrapped in the "[文件" … "]" marker, is the message content
            // stored in history.
            string FileJson = Newtonsoft.Json.JsonConvert.SerializeObject(RecordInfo);
            string FileJson2 = "[文件" + FileJson + "]";
            // Group chats write to the group table along with the own id and name; one-to-one
            // chats write to the person table. Both rows start with the state value "-1".
            if (IsQun)
            {
                solnotra.Tool.XmlHelper4.GroupChatRecord c1 = new solnotra.Tool.XmlHelper4.GroupChatRecord(memid, Func.PersonInfo.memId, Func.PersonInfo.name, FileJson2, ChatTime, "-1", "", "", "");
                solnotra.Tool.XmlHelper4.AddNewRecrdToGroup(Func.grouptabelname, Func.database, c1);
            }
            else
            {
                solnotra.Tool.XmlHelper4.PersonChatRecord c1 = new solnotra.Tool.XmlHelper4.PersonChatRecord(memid, FileJson2, ChatTime, 1, "-1");
                solnotra.Tool.XmlHelper4.AddNewRecordToPerson(Func.persontabelname, Func.database, c1);
            }
            // A time separator is added only when at least 60 seconds have passed since
            // LatestRecord. For example, a last record at 10:00:00 and a send at 10:00:45 add
            // none, while a send at 10:01:00 adds one; LatestRecord is then reset to now.
            if (DateTime.Now.Subtract(LatestRecord).TotalSeconds >= 60)
            {
                ChatListItem11 timeitem = new ChatListItem11(ChatListItem11.MessageType.Time, Convert.ToDateTime(ChatTime).ToString("yyyy-MM-dd HH:mm:ss"));
                _ChatPanel1.Items.Add(timeitem);
                LatestRecord = DateTime.Now;
            }
            _ChatPanel1.RealVScrollPos = "1";
            string ImageFileName1 = TempFile + ".jpg";
            // For videos, GetPicFromVideo runs with size "180*290" and output name ImageFileName1
            // before Func.GetFileImg is called with that same name for the icon.
            if (ftype == _ChatPanel.ResourceTool.FileType.video)
            {
                GetPicFromVideo(fName, "180*290", "1", ImageFileName1);
            }
            System.Drawing.Image fileIcon = Func.GetFileImg(ftype.ToString(), ImageFileName1);
            ChatListItem11 fileItem = new ChatListItem11(ChatListItem11.MessageType.Send, ChatTime, ChatListItem11.SendOrReceiveContentType.File, showname, fName, fileIcon, "", personimage, FileSize, fName, "1");
            // The item starts at 0.001 progress in the UploadLoading state. Video items switch
            // their content type to Video, so the panel treats them differently from plain files.
            fileItem.LoadingPercent = 0.001;
            fileItem.FileTransferState = TransferState.UploadLoading;
            if (ftype == _ChatPanel.ResourceTool.FileType.video)
            {
                fileItem.ContentType = ChatListItem11.SendOrReceiveContentType.Video;
            }
            _ChatPanel1.RealVScrollPos = "1";
            _ChatPanel1.Items.Add(fileItem);
            // The preview text is "[文件]", or "[视频]" for videos. It goes to the host in a
            // FriendChat ClickSend event that carries the chat id, time, nickname and the IsQun
            // and IsTemp flags.
            string yulan = "[文件]";
            if (ftype == _ChatPanel.ResourceTool.FileType.video)
            {
                yulan = "[视频]";
            }
            if (ClickSend != null)
            {
                About.ClickMoreItemEventArgs e = new About.ClickMoreItemEventArgs(About.ClickMoreType.FriendChat, yulan, memid, ChatTime, nickname);
                e.IsQun = IsQun;
                e.IsTemp = IsTemp;
                ClickSend(this, e);
            }
            // Chat-kind code: "1" for a group, "3" for a temporary chat, and "0" otherwise. A
            // group wins when both flags are set.
            string FileType = "0";
            if (IsQun)
            {
                FileType = "1";
            }
            else if (IsTemp)
            {
                FileType = "3";
            }
            // Videos are uploaded through a Task passed to Query.QueryResult. All other types
            // raise an UploadFile ClickSend event instead.
            if (ftype == _ChatPanel.ResourceTool.FileType.video)
            {
                Task videoTask = new Task(TaskType.UploadVideoImage, "", "", "", "", "");

                //因为这里有个转码功能，所以，如果不是MP4格式，就要先转码
                if (!Path.GetExtension(showname).ToLower().Contains("mp4"))
                {
                    if (!Directory.Exists(Func.filetemppath))
                    {
                        Directory.CreateDirectory(Func.filetemppath);
                    }
                    string filename2 = TempFile + ".mp4";
                    videoTask.mTaskType = TaskType.ConvertVideo;
                    videoTask.OldMsgId = Path.Combine(Func.filetemppath, filename2);
                    RecordInfo.SavePath = Path.Combine(Func.filetemppath, filename2);
                    FileJson = Newtonsoft.Json.JsonConvert.SerializeObject(RecordInfo);
                }

                // On this task the field names do not match their contents: sender holds the chat
                // id, url the record JSON, imagename and voicetime both the source path, and
                // recever the thumbnail file name.
                videoTask.IsQun = IsQun;
                videoTask.sender = memid;
                videoTask.url = FileJson;
                videoTask.datetime = ChatTime;
                videoTask.FileType = FileType;
                videoTask.imagename = fName;
                videoTask.recever = ImageFileName1;

                videoTask.voicetime = fName;
                QueryHandler qh = new QueryHandler(Query.QueryResult);
                // This runs asynchronously. CallBackUpLoadVideoImage gets videoTask back as its state
                // when the query finishes.
                qh.BeginInvoke(videoTask, new AsyncCallback(CallBackUpLoadVideoImage), videoTask);
            }
            else
            {
                // The memid string is "chatid,ownid" for groups and ",chatid" with a leading comma
                // for one-to-one chats; SendFolder builds the same format for its OssFileTask.
                // companyname carries the chat-kind code.
                if (ClickSend != null)
                {
                    About.ClickMoreItemEventArgs uploadArgs = new About.ClickMoreItemEventArgs(About.ClickMoreType.UploadFile, false);
                    uploadArgs.submitcontent = Newtonsoft.Json.JsonConvert.SerializeObject(RecordInfo);
                    if (IsQun)
                    {
                        uploadArgs.memid = memid + "," + Func.PersonInfo.memId;
                    }
                    else
                    {
                        uploadArgs.memid = "," + memid;
                    }
                    uploadArgs.IsQun = IsQun;
                    uploadArgs.time = ChatTime;
                    uploadArgs.companyname = FileType;
                    ClickSend(this, uploadArgs);
                }
            }
        }

        /// <summary>
        /// 发送文件夹
        /// </summary>
        /// <param name="opendialog"></param>
        /// <param name="directorypath"></param>
        private void SendFolder(bool opendialog, string directorypath)
        {
            // The whole method runs inside one try. A failure is logged when enabled and otherwise
            // swallowed, even if the panel item and history row were already added.
            try
            {
                string filepath = "";
                if (opendialog)
                {

                    FolderBrowserDialog openFileDialog = new FolderBrowserDialog();
                    // The folder dialog opens at "D:". A cancelled dialog leaves filepath empty,
                    // and the method returns.
                    openFileDialog.SelectedPath = "D:";
                    if (openFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        filepath = openFileDialog.SelectedPath;
                    }
                }
                else
                {
                    filepath = directorypath;
                }
                if (string.IsNullOrEmpty(filepath))
                {
                    return;
                }
                string ChatTime = "";
                string FileSize = "";
                string newfolderpath = "";
                // The archive is named with a new GUID plus ".zip" (a fixed name under
                // Func.DebugTest). newfolderpath is its full path in Func.filetemppath.
                string outfilename2 = Func.newGUID() + ".zip";
                if (Func.DebugTest)
                {
                    outfilename2 = "43fdc073d3814e97b12196d31bbd4a2f.zip";
                }
                newfolderpath = Path.Combine(Func.filetemppath, outfilename2);
                // The folder's size is summed recursively by GetDirectoryLength and labelled as in
                // SendFile, but inside parentheses; for example, 2048 bytes gives "(2.00KB)".
                long SjFileSize1 = GetDirectoryLength(filepath);
                if (SjFileSize1 < 1024)
                {
                    FileSize = "(" + (SjFileSize1).ToString("0.00") + "B)";
                }
                else if (SjFileSize1 >= 1024 && SjFileSize1 < 1048576)
                {
                    double d = ((SjFileSize1 * 1.0) / (1024.0));
                    FileSize = "(" + d.ToString("0.00") + "KB)";
                }
                else
                {
                    double d = ((SjFileSize1 * 1.0) / (1048576.0));
                    FileSize = "(" + d.ToString("0.00") + "MB)";
                }

                // In this description FilePath holds the zip name, SavePath the original folder
                // and Operationfilepath the full zip path. The resulting JSON is later
                // deserialized into RecordFileInfo for the OssFileTask.
                Dictionary<object, object> obj = new Dictionary<object, object>();
                obj.Add("FileName", Path.GetFileName(filepath));
                obj.Add("FilePath", outfilename2);
                obj.Add("FileType", _ChatPanel.ResourceTool.FileType.wjj.ToString());
                obj.Add("TempFile", "");
                obj.Add("SavePath", filepath);
                obj.Add("PcSend", "1");
                obj.Add("ImageName", "");
                obj.Add("State", "1");
                obj.Add("Operationfilepath", newfolderpath);
                obj.Add("FileSize", FileSize);

                obj.Add("UploadID", "");
                obj.Add("TotalLength", "");

                string fileInfoJson = Newtonsoft.Json.JsonConvert.SerializeObject(obj);


                ChatTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");

                if (DateTime.Now.Subtract(LatestRecord).TotalSeconds >= 60)
                {
                    ChatListItem11 timeitem = new ChatListItem11(ChatListItem11.MessageType.Time, Convert.ToDateTime(ChatTime).ToString("yyyy-MM-dd HH:mm:ss"));
                    _ChatPanel1.Items.Add(timeitem);
                    LatestRecord = DateTime.Now;
                }

                //显示在界面上的内容
                ChatListItem11 folderItem = new ChatListItem11(ChatListItem11.MessageType.Send, ChatTime, ChatListItem11.SendOrReceiveContentType.OSSFolder, Path.GetFileName(filepath), filepath, solnotra.Properties.Resources.wjj, filepath, personimage, FileSize, filepath, "1");
                folderItem.LoadingPercent = 0.1;
                folderItem.FileTransferState = TransferState.Pause;
                _ChatPanel1.RealVScrollPos = "1";
                _ChatPanel1.Items.Add(folderItem);
                string FileJson2 = "[文件" + fileInfoJson + "]";
                //保存到历史记录中，群聊和私聊的都可以在这里保存
                if (IsTemp)
                {
                    solnotra.Tool.XmlHelper4.UpdateTempCommonlyFriend(Func.GroupAndPersonInfoTabelName, Func.database, memid, "[文件夹]", ChatTime);
                }
                else
                {
                    solnotra.Tool.XmlHelper4.UpdateCommonyFriend(Func.GroupAndPersonInfoTabelName, Func.database, memid, "[文件夹]", ChatTime);
                }
                //保存到聊天记录中，群聊和私聊的分别在两个表中
                if (IsQun)
                {
                    solnotra.Tool.XmlHelper4.GroupChatRecord c1 = new solnotra.Tool.XmlHelper4.GroupChatRecord(memid, Func.PersonInfo.memId, Func.PersonInfo.name, FileJson2, ChatTime, "-1", "", "", "");
                    c1.success = "-1";
                    solnotra.Tool.XmlHelper4.AddNewRecrdToGroup(Func.grouptabelname, Func.database, c1);
                }
                else
                {
                    solnotra.Tool.XmlHelper4.PersonChatRecord c1 = new solnotra.Tool.XmlHelper4.PersonChatRecord(memid, FileJson2, ChatTime, 1, "-1");
                    c1.SendType = 1;
                    solnotra.Tool.XmlHelper4.AddNewRecordToPerson(Func.persontabelname, Func.database, c1);
                }

                //压缩文件
                if (!Directory.Exists(Func.filetemppath))
                {
                    Directory.CreateDirectory(Func.filetemppath);
                }
                string compresssfilepath = Path.Combine(Func.filetemppath, Path.GetFileNameWithoutExtension(outfilename2));
                if (Directory.Exists(compresssfilepath))
                {
                    Directory.Delete(compresssfilepath);
                }
                Directory.CreateDirectory(compresssfilepath);

                // PackDirectory writes the archive to the same path as newfolderpath, with an
                // empty progress callback. The working directory is removed again afterwards.
                CL.IO.Zip.ZipHandler zhandler = new CL.IO.Zip.ZipHandler();
                string outfolderpath = Path.Combine(Func.filetemppath, outfilename2);
                zhandler.PackDirectory(compresssfilepath, outfolderpath, (num) =>
                {
                });
                if (Directory.Exists(compresssfilepath))
                {
                    Directory.Delete(compresssfilepath);
                }
                //发送文件夹的消息
                Task compressTask = new Task(TaskType.CompressedFile, "", "", "", "", "");
                compressTask.IsQun = IsQun;
                compressTask.recever = memid;
                compressTask.imagename = Newtonsoft.Json.JsonConvert.SerializeObject(obj);
                compressTask.datetime = ChatTime;
                compressTask.voicetime = newfolderpath;
                compressTask.url = filepath;
                string FileType = "0";
                if (IsQun)
                {
                    FileType = "1";
                }
                else if (IsTemp)
                {
                    FileType = "3";
                }
                compressTask.sender = FileType;
                QueryHandler qh = new QueryHandler(Query.QueryResult);

                // ListOssFileTask is created on first use. The new entry uses the same memid
                // format and ChatTime, starts in Pause, and is added before the task starts.
                if (Func.ListOssFileTask == null)
                {
                    Func.ListOssFileTask = new List<Func.OssFileTask>();
                }
                _ChatPanel.ResourceTool.RecordFileInfo savefileinfo2 = Newtonsoft.Json.JsonConvert.DeserializeObject<_ChatPanel.ResourceTool.RecordFileInfo>(fileInfoJson);
                string memstrid2 = "";
                if (IsQun)
                {
                    memstrid2 = memid + "," + Func.PersonInfo.memId;
                }
                else
                {
                    memstrid2 = "," + memid;
                }
                Func.OssFileTask oft2 = new Func.OssFileTask(memstrid2, ChatTime, TransferState.Pause, FileType, savefileinfo2);
                Func.ListOssFileTask.Add(oft2);
                // The task starts asynchronously with no completion callback, unlike the video
                // path, which passes CallBackUpLoadVideoImage.
                qh.BeginInvoke(compressTask, null, null);
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   " + "SendFolder:" + ex.Message);
                }
            }
        }
        /// <summary>
        /// 发送文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SendFile(object sender, solnotra.CustomControl.SendFileControl.ClickSendFileArgs e)
        {
            // Picks the file or folder path based on the control's e.isFile; both open a dialog.
            if (e.isFile)
            {
                SendFile(true, "");
            }
            else
            {
                SendFolder(true, "");
            }
        }

        #endregion
        #region 点击发送

        /// <summary>
        /// Clears Chatitem, resets paging to page 0 with no first-shown message id, and rebuilds
        /// the panel from an empty list. Errors are logged when enabled.
        /// </summary>
        public void DeleteRecord()
        {
            
            try
            {
                Chatitem.Clear();
                List<solnotra.Tool.XmlHelper4.ChatRecord> ChatList = new List<solnotra.Tool.XmlHelper4.ChatRecord>();
                CurrentShowPage = 0;
                CurrentFirstShowMsgid = "";
                // ChatList was just created empty, so LatestRecord becomes one day ago, and the
                // next message sent adds a time separator because more than 60 seconds have
                // passed.
                if (ChatList.Count > 0)
                {
                    LatestRecord = Convert.ToDateTime(ChatList[ChatList.Count - 1].chattime);
                }
                else
                {
                    LatestRecord = DateTime.Now.AddDays(-1);
                }
                // Init and Contrust run on the UI thread. The panel's location is saved before
                // them and restored after, and the load-more marker is hidden.
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        Point p1 = new Point(_ChatPanel1.Location.X, _ChatPanel1.Location.Y);
                        _ChatPanel1.Init();
                        Contrust(ChatList);
                        _ChatPanel1.Location = p1;
                        _ChatPanel1.ShowLoadingOrMore = _ChatPanel11.ShowLoadingOrMoreType.None;
                    }));
                }
                else
                {
                    Point p1 = new Point(_ChatPanel1.Location.X, _ChatPanel1.Location.Y);
                    _ChatPanel1.Init();
                    Contrust(ChatList);
                    _ChatPanel1.Location = p1;
                    _ChatPanel1.ShowLoadingOrMore = _ChatPanel11.ShowLoadingOrMoreType.None;
                }

            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   " + "FriendChat2DeleteRecord:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 获取富文本框中含有表情和文字的内容
        /// </summary>
        /// <param name="content"></param>
        /// <param name="_LocationIndex"></param>
        /// <param name="_Url"></param>
        private void GetUrlForFuHao(string content, ref Dictionary<int, int> _LocationIndex, ref List<string> _Url)
        {
            // Both ref arguments are replaced with new instances, so anything the caller passed in
            // is discarded.
            _LocationIndex = new Dictionary<int, int>();
            _Url = new List<string>();
            List<string> contentlist = new List<string>();
            string ChatContent = content;
            // Splits content at each "[表情符号name]": text before it becomes a plain entry, and the
            // marker becomes "表情@@##$$name" after its 5-character prefix is dropped. Scanning then
            // resumes after "]". Example: "hi[表情符号smile]there" gives "hi", "表情@@##$$smile" and
            // "there".
            int intemoji = ChatContent.IndexOf("[表情符号");
            while (intemoji != -1)
            {
                #region  整个content分为有表情和无表情,以表情为界限分成两块字符串
                int intemojiEnd = ChatContent.IndexOf("]", intemoji);
                intemoji = ChatContent.IndexOf("[表情符号");
                if (intemoji == 0)
                {
                    string emojistring = ChatContent.Substring(intemoji, intemojiEnd - intemoji);
                    emojistring = emojistring.Substring(5, emojistring.Length - 5);
                    contentlist.Add("表情@@##$$" + emojistring);
                }
                else
                {
                    string emojistring = ChatContent.Substring(0, intemoji);
                    contentlist.Add(emojistring);
                    emojistring = ChatContent.Substring(intemoji, intemojiEnd - intemoji);
                    emojistring = emojistring.Substring(5, emojistring.Length - 5);
                    contentlist.Add("表情@@##$$" + emojistring);
                }

                ChatContent = ChatContent.Substring(intemojiEnd + 1, ChatContent.Length - intemojiEnd - 1);
                intemoji = ChatContent.IndexOf("[表情符号");
                #endregion
            }
            // Any text left after the last emoji becomes a final plain entry.
            if (!string.IsNullOrEmpty(ChatContent))
            {
                contentlist.Add(ChatContent);
            }

            #region 获取字符串中含有url，并且使用连接字符串连接，使其可以点击
            // JudgeUrl collects the URLs in each plain-text entry, in entry order; emoji entries
            // are skipped.
            for (int i = 0; i < contentlist.Count; i++)
            {
                if (!contentlist[i].Contains("表情@@##$$"))
                {
                    List<string> _url = new List<string>();
                    JudgeUrl(contentlist[i], ref _url);
                    if (_url.Count > 0)
                    {
                        for (int k = 0; k < _url.Count; k++)
                        {
                            _Url.Add(_url[k]);
                        }
                    }
                }

            }

            //记录url在原字符串中的位置
            if (_Url.Count > 0 && _Url != null && _Url.Count > 0)
            {
                for (int i = 0; i < _Url.Count; i++)
                {

                    for (int j = 0; j < contentlist.Count; j++)
                    {
                        if (contentlist[j].Contains(_Url[i]))
                        {
                            int start = contentlist[j].IndexOf(_Url[i]);
                            int lengthtojian = 0;
                            for (int m = 0; m < j; m++)
                            {
                                if (contentlist[m].Contains("表情@@##$$"))
                                {
                                    lengthtojian = lengthtojian + 1;
                                }
                                else
                                {
                                    lengthtojian = lengthtojian + contentlist[m].Length;
                                }
                            }
                            // A URL listed twice takes the first place not yet recorded, so
                            // each entry of _Url keeps its own place, in the same order.
                            while (start != -1 && _LocationIndex.ContainsKey(start + lengthtojian))
                            {
                                start = contentlist[j].IndexOf(_Url[i], start + 1);
                            }
                            if (start != -1)
                            {
                                int begin = start + lengthtojian;
                                int Length = _Url[i].Length;

                                _LocationIndex.Add(begin, Length + begin - 1);
                                // break stops after the first entry where a place is recorded, so
                                // each listed URL takes exactly one position.
                                break;
                            }

                        }
                    }
                }
            }
            #endregion
        }

        #endregion
    }
}
