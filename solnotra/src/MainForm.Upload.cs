/*
 * Runs three kinds of work from the main form: a background thread that slides side panels in and
 * out by moving and clipping one control, taskbar flashing while the window is minimized or
 * hidden, and resumable multipart uploads of chat files to OSS. An upload method runs with a
 * Func.OssFileTask, finds it in the shared Func.ListOssFileTask, sends the file part by part, and
 * reports completion or failure to the FriendChat panel, leftnotice and history.
 * UploadstreamProgressCallback links each OSS progress event back to its task by part size. The
 * slide thread reads control11, direction11, left, right and MoveStep, which must be set before
 * enabled is turned on. Two smaller helpers refresh the history view and grab a video frame
 * through ffmpeg.
 */
using Aliyun.OSS;
using Aliyun.OSS.Common;
using solnotra.RightPanel;
using solnotra.Tool;
using solnotra.Properties;
using Newtonsoft.Json;
using _ChatPanel;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using static solnotra.Tool.XmlHelper3;
using FuncLZL = solnotra.Func;
using ResourceTool = _ChatPanel.ResourceTool;

namespace solnotra
{
    public partial class MainForm : CCWin.SkinMain
    {
        /// <summary>
        /// Turns the slide animation on. Only the first call starts the animation thread; later
        /// calls just set enabled again, and the running uoo loop picks that up within its 500 ms
        /// idle sleep.
        /// </summary>
        private void InitTimer()
        {
            enabled = true;
            if (uphistory == null)
            {
                uphistory = new Thread(uoo);
                uphistory.Priority = ThreadPriority.Highest;
                uphistory.Start();
            }
        }

        /// <summary>
        /// Animation loop that never exits. While enabled, it moves control11 one step every Stime
        /// ms toward its target edge and clips it with Region so only the part between left and
        /// right shows. On reaching the target it records the panel's ShowState, turns enabled off
        /// and falls back to polling every 500 ms. Control access goes to the UI thread through
        /// Invoke.
        /// </summary>
        private void uoo()
        {

            // width and offSet live across loop ticks. The Right case tests offSet before it
            // assigns it, so that test sees the value left by the previous tick.
            int width = 0;
            int offSet = 0;
            // Delay in milliseconds between animation steps while a slide is running.
            int Stime = 10;

            while (true)
            {
                try
                {
                    if (enabled)
                    {
                        switch (direction11)
                        {
                            // Sliding in: offSet is MoveStep, so the control moves MoveStep pixels
                            // to the left each tick until its Left reaches left.
                            case AnchorStyles.Left:
                                {

                                    width = control11.Width + MoveStep;
                                    offSet = width - control11.Width;

                                    bool IsReDraw = false;
                                    // If one more full step would pass left, the step is cut short
                                    // so the control lands exactly on left. Example with MoveStep
                                    // 20, Left 105 and left 100: 105 - 20 = 85 <= 100, so offSet
                                    // becomes 105 - 100 = 5.
                                    if (control11.Left - offSet <= left)
                                    {
                                        // The control's Name picks which panel object is marked
                                        // open; any name not listed marks history.
                                        if (control11.Name == "GroupDetailRight")
                                            GroupInfo.ShowState = ShowUI.HaveOpened;
                                        else if (control11.Name == "ChatSetForm")
                                            ChatSetForm.ShowState = ShowUI.HaveOpened;
                                        else if (control11.Name == "GroupNoticeSlide")
                                            GroupNoticeForm.ShowState = ShowUI.HaveOpened;
                                        else if (control11.Name == "Leftnotice")
                                            leftnotice.ShowState = ShowUI.HaveOpened;
                                        else
                                            history.ShowState = ShowUI.HaveOpened;
                                        enabled = false;
                                        width = destSize.Width;
                                        IsReDraw = true;


                                        offSet = (-left) + control11.Left;
                                    }
                                    // This loop is not on the UI thread, so the move and clip
                                    // normally run through Invoke; the else branch does the same
                                    // steps directly.
                                    if (this.InvokeRequired)
                                    {
                                        this.Invoke(new EventHandler(delegate
                                        {
                                            if (direction11 == AnchorStyles.Left)
                                            {
                                                control11.Left -= offSet;
                                            }
                                            if (IsReDraw)
                                            {
                                                // Once in place, the clip is widened to the whole
                                                // control. While moving, the clip width is right -
                                                // Left, so nothing shows past the right edge.
                                                control11.Region = new Region(new Rectangle(0, 0, control11.Width, control11.Height));
                                                if (control11.Name == "Leftnotice")
                                                    pictureBoxshousuo.Image = global::solnotra.Properties.Resources.youshensuo1;
                                            }
                                            else
                                                control11.Region = new Region(new Rectangle(0, 0, right - control11.Left, control11.Height));

                                        }));
                                    }
                                    else
                                    {
                                        if (direction11 == AnchorStyles.Left)
                                        {
                                            control11.Left -= offSet;
                                        }
                                        if (IsReDraw)
                                        {
                                            control11.Region = new Region(new Rectangle(0, 0, control11.Width, control11.Height));
                                            if (control11.Name == "Leftnotice")
                                                pictureBoxshousuo.Image = global::solnotra.Properties.Resources.youshensuo1;
                                        }
                                        else
                                            control11.Region = new Region(new Rectangle(0, 0, right - control11.Left, control11.Height));
                                    }
                                    break;
                                }
                            // Sliding out: on a normal tick offSet is -MoveStep, so Left -= offSet
                            // moves the control MoveStep pixels to the right until it reaches
                            // right.
                            case AnchorStyles.Right:
                                {
                                    width = control11.Width - MoveStep;

                                    bool IsReDraw = false;
                                    // Last step: offSet becomes Left - right (zero or negative),
                                    // so subtracting it puts Left exactly on right. The panel is
                                    // then marked closed by the same name lookup as in the Left
                                    // case.
                                    if (control11.Left - offSet >= right)
                                    {


                                        enabled = false;
                                        IsReDraw = true;


                                        offSet = control11.Left - right;

                                        if (control11.Name == "GroupDetailRight")
                                            GroupInfo.ShowState = ShowUI.HaveClosed;
                                        else if (control11.Name == "ChatSetForm")
                                            ChatSetForm.ShowState = ShowUI.HaveClosed;
                                        else if (control11.Name == "GroupNoticeSlide")
                                            GroupNoticeForm.ShowState = ShowUI.HaveClosed;
                                        else if (control11.Name == "Leftnotice")
                                            leftnotice.ShowState = ShowUI.HaveClosed;
                                        else
                                            history.ShowState = ShowUI.HaveClosed;
                                    }
                                    else
                                        offSet = width - control11.Width;

                                    if (this.InvokeRequired)
                                    {
                                        this.Invoke(new EventHandler(delegate


                                                                          {

                                            // The clip is set before the move. right - Left +
                                            // offSet equals right minus the new Left, which is the
                                            // width still visible after this step.
                                            control11.Region = new Region(new Rectangle(0, 0, right - control11.Left + offSet, control11.Height));

                                            control11.Left -= offSet;

                                            // At right nothing is visible, but the clip is kept
                                            // one pixel wide instead of zero.
                                            if (control11.Left == right)
                                            {
                                                control11.Region = new Region(new Rectangle(0, 0, 1, control11.Height));
                                            }

                                            if (IsReDraw)
                                            {

                                                // Closing is finished: the control is hidden, and
                                                // for Leftnotice the toggle image switches back.
                                                control11.Visible = false;
                                                if (control11.Name == "Leftnotice")
                                                    pictureBoxshousuo.Image = global::solnotra.Properties.Resources.zuoshensuo1;
                                            }
                                        }));
                                    }
                                    else
                                    {

                                        control11.Region = new Region(new Rectangle(0, 0, right - control11.Left + offSet, control11.Height));

                                        control11.Left -= offSet;

                                        if (control11.Left == right)
                                        {
                                            control11.Region = new Region(new Rectangle(0, 0, 1, control11.Height));
                                        }

                                        if (IsReDraw)
                                        {


                                            control11.Visible = false;
                                            if (control11.Name == "Leftnotice")
                                                pictureBoxshousuo.Image = global::solnotra.Properties.Resources.zuoshensuo1;
                                        }
                                    }
                                    break;
                                }
                            default:
                                break;
                        }


                        Thread.Sleep(Stime);

                    }
                    else
                    {
                        // Idle polling while no slide is running.
                        Thread.Sleep(500);
                    }
                }
                catch (Exception e)
                {
                    // Errors are logged, and the loop goes on with the next tick.
                    if (FuncLZL.LogErrorWrite)
                    {
                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   uoo:" + e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Flashes this form's taskbar button through FlashWindowEx, but only while the form is
        /// minimized or not visible; otherwise it does nothing.
        /// </summary>
        private void FlashWin()
        {
            if (WindowState == FormWindowState.Minimized || !Visible)
            {
                FLASHWINFO fInfo = new FLASHWINFO();
                // FlashWindowEx needs cbSize to hold the structure's size in bytes.
                fInfo.cbSize = Convert.ToUInt32(Marshal.SizeOf(fInfo));
                
                fInfo.dwFlags = 6;
                fInfo.uCount = 3;   //激活次数  
                fInfo.dwTimeout = 400;//闪烁间隔时间 ，如果为0的话则为默认图标的闪烁频率  
                
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        // The window handle is read inside Invoke, so it is taken on the UI
                        // thread. The call is made only on NT-based Windows.
                        fInfo.hwnd = this.Handle;
                        if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                            FlashWindowEx(ref fInfo);
                    }));
                }
                else
                {
                    fInfo.hwnd = this.Handle;
                    if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                        FlashWindowEx(ref fInfo);
                }

                
            }
        }
        /// <summary>
        /// Uses the same guard as FlashWin. Only while the form is minimized or hidden does it hide
        /// form, stop icontimer, reset the tray icon myIcon and pass a zero flag and count to
        /// FlashWindowEx.
        /// </summary>
        private void StopFlash()
        {
            if (WindowState == FormWindowState.Minimized || !Visible)
            {
                FLASHWINFO fInfo = new FLASHWINFO();
                fInfo.cbSize = Convert.ToUInt32(Marshal.SizeOf(fInfo));
                fInfo.dwFlags = 0;
                fInfo.uCount = 0;   //激活次数  
                fInfo.dwTimeout = 100;//闪烁间隔时间 ，如果为0的话则为默认图标的闪烁频率  
                
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        // Runs on the UI thread because these steps touch controls and the tray
                        // icon.
                        form.Hide();
                        icontimer.Enabled = false;

                        myIcon.Icon = Resources.dzrnewnobackcolor;

                        fInfo.hwnd = this.Handle;
                        if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                            FlashWindowEx(ref fInfo);
                    }));
                }
                else
                {
                    form.Hide();
                    icontimer.Enabled = false;
                    myIcon.Icon = Resources.dzrnewnobackcolor;
                    fInfo.hwnd = this.Handle;
                    if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                        FlashWindowEx(ref fInfo);
                }

            }
        }


        /// <summary>
        /// Asks OSS which parts of the multipart upload uploadId are already stored for objectName,
        /// so an interrupted upload can resume. The resulting Part list supplies the ETags and, in
        /// UploadFile, the part size.
        /// </summary>
        List<Part> GetUploadSize(string bucketName, string objectName, string uploadId)
        {
            var listPartsRequest = new ListPartsRequest(bucketName, objectName, uploadId);

            PartListing partListing = client.ListParts(listPartsRequest);
            return partListing.Parts.ToList();
        }

        /// <summary>
        /// OSS progress handler for each UploadPart call. args.TotalBytes is the size of the part
        /// being sent, so the task is found by matching it against each task's Listpartsize; the
        /// first match wins, and no match drops the event. Progress over the whole file is then
        /// pushed to FriendChat, leftnotice and history.
        /// </summary>
        private void UploadstreamProgressCallback(object sender, StreamTransferProgressArgs args)
        {
            try
            {
                int index = Func.ListOssFileTask.FindIndex(item => item.Listpartsize.Contains(args.TotalBytes));
                if (index == -1)
                {
                    return;
                }
                // Bytes done = parts finished before this one times the full part size, plus bytes
                // sent of this part. Example: part size 100, TransferedIndex 2, 30 bytes sent and
                // TotalLength 450 give (200 + 30) / 450, so percent is 0.5111.
                double TransferBytes = Func.ListOssFileTask[index].TransferedIndex * Func.ListOssFileTask[index].Listpartsize[0] + args.TransferredBytes;
                long totallt = 0;
                // An empty TotalLength counts as zero, and the event is then ignored. The upload
                // methods fill TotalLength just before their part loop.
                if (!string.IsNullOrEmpty(Func.ListOssFileTask[index].fileinfo.TotalLength)) totallt = Convert.ToInt64(Func.ListOssFileTask[index].fileinfo.TotalLength);

                if (totallt == 0)
                {
                    return;
                }
                // The ratio is rounded to four decimals by formatting it and parsing it back.
                var percent = double.Parse((TransferBytes * 1.0 / totallt).ToString("0.0000"));
                Func.ListOssFileTask[index].percent = percent;

                string memid = Func.ListOssFileTask[index].memid;
                string msgid = Func.ListOssFileTask[index].msgid;
                string messagetype = Func.ListOssFileTask[index].messagetype;
                ResourceTool.RecordFileInfo fileinfo = Func.ListOssFileTask[index].fileinfo;

                ((FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateDownLoadPercent(memid, percent, msgid, ResourceTool.TransferState.down, messagetype, fileinfo, false, "");

                // leftnotice and history may be null and are skipped then; FriendChat is cast and
                // called without a check.
                if (leftnotice != null)
                    leftnotice.UpdateDownLoadPercent(memid, percent, msgid, ResourceTool.TransferState.down, fileinfo);
                if (history != null)
                {
                    history.UpdateDownLoadPercent(memid, percent, msgid, ResourceTool.TransferState.down, fileinfo);
                }
            }
            catch (Exception e)
            {
                if (FuncLZL.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UploadstreamProgressCallback:" + e.Message);
                }
            }
        }

        /// <summary>
        /// Multipart upload that uses the fixed Func.partSize for every file. para must be a
        /// Func.OssFileTask still present in Func.ListOssFileTask (matched by memid and msgid),
        /// otherwise nothing happens. A task without uploadid starts a new OSS multipart upload;
        /// one with an uploadid resumes by listing stored parts and skipping that many. After
        /// success or an upload error, the entry is removed from the shared list under
        /// Func.LockOssTask and the panels get the final state.
        /// </summary>
        public void UploadFile2(object para)
        {
            try
            {
                Func.OssFileTask task = (Func.OssFileTask)para;
                try
                {
                    int index = Func.ListOssFileTask.FindIndex(item => item.memid == task.memid && item.msgid == task.msgid);
                    if (index == -1)
                    {
                        return;
                    }
                    string bucketName = Func.OssClientPara.bucketName;
                    string objectName = task.fileinfo.FilePath;
                    string filePath = task.fileinfo.Operationfilepath;
                    var uploadId = task.fileinfo.uploadid;
                    int Skiptransferpart = 0;
                    string uploadid = "";
                    // New upload: the new id is written back to the list entry and passed to
                    // FriendChat.UpdateUploadID, so a later run finds a non-empty uploadid and
                    // resumes.
                    if(string.IsNullOrEmpty(uploadId))//新文件上传
                    {
                        var request = new InitiateMultipartUploadRequest(bucketName, objectName);
                        var result = client.InitiateMultipartUpload(request);

                        // The entry is looked up again by msgid alone, after the network call; if
                        // it is gone, only the local uploadid is kept.
                        index = Func.ListOssFileTask.FindIndex(item => item.msgid == task.msgid);
                        if (index != -1)
                        {
                            Func.ListOssFileTask[index].fileinfo.uploadid = result.UploadId;
                        }
                        uploadid = result.UploadId;
                        ((FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateUploadID(task.memid, task.msgid, result.UploadId);
                    }
                    FileInfo fi = new FileInfo(filePath);
                    long TotalLength = fi.Length;
                    // Ceiling division. Example: 250 bytes with part size 100 gives 2 parts, plus
                    // one for the 50-byte rest, so 3.
                    long partCount = TotalLength / Func.partSize;//分块数量
                    if (TotalLength % Func.partSize != 0) //判断是否有余数，有则+1
                    {
                        ++partCount;
                    }
                    int i = 0;
                    List<PartETag> listpart = new List<PartETag>();
                    // uploadId still holds the value read from the task, so this tests whether the
                    // upload is resumed, not whether one was just created.
                    if (!string.IsNullOrEmpty(uploadId))
                    {
                        List<Part> list = GetUploadSize(bucketName, objectName, task.fileinfo.uploadid);
                        foreach (Part item in list)
                        {
                            listpart.Add(item.PartETag);
                        }

                        // Stored parts are taken to be the first list.Count parts, so numbering
                        // resumes at list.Count + 1.
                        Skiptransferpart = list.Count;
                        task.TransferedIndex = Skiptransferpart;
                    }
                    else
                    {
                        // For a new upload, the id from InitiateMultipartUpload is used from here
                        // on.
                        uploadId = uploadid;
                    }

                    List<PartETag> partETags = new List<PartETag>();
                    using (var fs = File.OpenRead(filePath))
                    {

                        task.fileinfo.TotalLength = TotalLength.ToString();
                        // Listpartsize holds the full part size and, when the length is not a
                        // whole multiple, the last part's size. UploadstreamProgressCallback
                        // matches events against these. Example: 250 bytes at 100 per part gives
                        // {100, 50}.
                        task.Listpartsize = new List<long>();
                        task.Listpartsize.Add(Func.partSize);
                        var lastsize = TotalLength % Func.partSize;
                        if (lastsize != 0)
                        {
                            task.Listpartsize.Add(lastsize);
                        }
                        for (i = Skiptransferpart; i < partCount; i++)
                        {
                            if (task.stop)
                            {
                                // A paused task waits here before its next part, polling task.stop
                                // every 500 ms. A part already being sent is not interrupted.
                                while (task.stop)
                                {
                                    Thread.Sleep(500);
                                }
                            }
                            task.TransferedIndex = i;
                            // Part i starts at i times the part size, computed in long so large
                            // files do not overflow int. The one stream fs is repositioned for
                            // each part, and the last part gets only the remaining bytes.
                            var skipBytes = (long)Func.partSize * i;
                            fs.Seek(skipBytes, SeekOrigin.Begin);
                            var size = (Func.partSize < TotalLength - skipBytes) ? Func.partSize : (TotalLength - skipBytes);
                            // OSS part numbers start at 1, so loop index i maps to part i + 1.
                            var uploadPartRequest = new UploadPartRequest(bucketName, objectName, uploadId)
                            {
                                InputStream = fs,
                                PartSize = size,
                                PartNumber = (i + 1),
                                StreamTransferProgress = UploadstreamProgressCallback,
                            };
                            var uploadPartResult = client.UploadPart(uploadPartRequest);
                            partETags.Add(uploadPartResult.PartETag);
                        }

                        // ETags of newly sent parts follow those already on the server, keeping
                        // part order for CompleteMultipartUpload.
                        for (int j = 0; j < partETags.Count; j++)
                        {
                            listpart.Add(partETags[j]);
                        }
                    }


                    // Completing the upload with every part's ETag joins the parts into the object
                    // objectName.
                    var completeMultipartUploadRequest =
                            new CompleteMultipartUploadRequest(bucketName, objectName, uploadId);
                    foreach (var partETag in listpart)
                    {
                        completeMultipartUploadRequest.PartETags.Add(partETag);
                    }
                    var completeMultipartUploadResponse = client.CompleteMultipartUpload(completeMultipartUploadRequest);

                    bool ReSend = false;
                    string sendfilename = "";
                    // Pictures are reported with the resend flag and their object path; other
                    // files are reported finished with an empty name.
                    if (task.fileinfo.FileType == _ChatPanel.ResourceTool.FileType.pic.ToString())
                    {
                        ReSend = true;
                        sendfilename = task.fileinfo.FilePath;
                    }
                    ((FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateDownLoadPercent(task.memid, 1, task.msgid, ResourceTool.TransferState.finish, task.messagetype, task.fileinfo, ReSend, sendfilename);

                    if (leftnotice != null)
                        leftnotice.UpdateDownLoadPercent(task.memid, 1, task.msgid, ResourceTool.TransferState.finish, task.fileinfo);
                    if (history != null)
                    {
                        history.UpdateDownLoadPercent(task.memid, 1, task.msgid, ResourceTool.TransferState.finish, task.fileinfo);
                    }

                    //聊天记录文件发送完成以后删除文件
                    if (task.fileinfo.FileType == _ChatPanel.ResourceTool.FileType.wjj.ToString())
                    {
                        // Delete errors are swallowed, so a locked local file does not send a
                        // finished upload into the failure path below.
                        try
                        {
                            if (File.Exists(task.fileinfo.Operationfilepath))
                            {
                                File.Delete(task.fileinfo.Operationfilepath);
                            }
                        }
                        catch { }
                    }

                    // ListOssFileTask is shared between upload threads, so removal takes
                    // Func.LockOssTask.
                    lock (Func.LockOssTask)
                    {
                        Func.ListOssFileTask.RemoveAll(item => item.msgid == task.msgid && item.memid == task.memid);
                    }
                }
                catch (Exception ex)
                {
                    ((FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateDownLoadPercent(task.memid, 1, task.msgid, ResourceTool.TransferState.failure, task.messagetype, task.fileinfo, false, "");
                    if (leftnotice != null)
                        leftnotice.UpdateDownLoadPercent(task.memid, 1, task.msgid, ResourceTool.TransferState.failure, task.fileinfo);
                    if (history != null)
                    {
                        history.UpdateDownLoadPercent(task.memid, 1, task.msgid, ResourceTool.TransferState.failure, task.fileinfo);
                    }
                    // Any error during the upload reports failure to the panels and drops the task
                    // from the shared list.
                    lock (Func.LockOssTask)
                    {
                        Func.ListOssFileTask.RemoveAll(item => item.msgid == task.msgid && item.memid == task.memid);
                    }
                    if (FuncLZL.LogErrorWrite)
                    {
                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UploadFile:" + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                if(FuncLZL.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") +"   UploadFile:"+ex.Message);
                }
            }
        }

        /// <summary>
        /// Multipart upload like UploadFile2, but with a part size chosen per upload and kept in
        /// task.SplitPartsize. A new upload over one standard part gets a size one byte above
        /// another running upload's. A resumed one reuses the size of its stored parts. The file is
        /// opened with FileShare.ReadWrite.
        /// </summary>
        public void UploadFile(object para)
        {
            try
            {
                Func.OssFileTask task = (Func.OssFileTask)para;
                try
                {
                    int index = Func.ListOssFileTask.FindIndex(item => item.memid == task.memid && item.msgid == task.msgid);
                    if (index == -1)
                    {
                        return;
                    }
                    string bucketName = Func.OssClientPara.bucketName;
                    string objectName = task.fileinfo.FilePath;
                    string filePath = task.fileinfo.Operationfilepath;
                    var uploadId = task.fileinfo.uploadid;
                    int Skiptransferpart = 0;
                    List<PartETag> listpart = new List<PartETag>();

                        // The length is read once here. All part arithmetic below uses this value,
                        // even if the file changes while it is read.
                        FileInfo fi = new FileInfo(filePath);
                        long TotalLength = fi.Length;
                        int partSize = Func.partSize;
                    if (string.IsNullOrEmpty(uploadId))//新文件上传
                    {
                        var request = new InitiateMultipartUploadRequest(bucketName, objectName);
                        var result = client.InitiateMultipartUpload(request);

                        // Only files larger than one standard part get a distinct part size.
                        // Beside this one, only uploads that already have a part size count, as
                        // downloads and uploads not yet under way have none of their own.
                        if (TotalLength > Func.partSize)
                        {
                            // Gives this upload a part size that differs from other running
                            // uploads, so UploadstreamProgressCallback, which finds a task by part
                            // size, does not mix their progress.
                            List<Func.OssFileTask> listoss = Func.ListOssFileTask.Where(item => item == task || (item.SplitPartsize > 0 && Convert.ToInt64(item.fileinfo.TotalLength) >= Func.partSize)).ToList();
                            if (listoss.Count > 1)
                            {
                                // Takes the second-to-last match and adds one byte. Example with
                                // Func.partSize 100: if one other upload uses 101 and this task
                                // comes last in the list, this task gets 102.
                                partSize = listoss[listoss.Count - 2].SplitPartsize + 1;

                            }
                        }

                        // SplitPartsize is set here for new uploads and below for resumed ones,
                        // which makes this task count in the selection above for later uploads.
                        task.SplitPartsize = partSize;
                        task.fileinfo.uploadid = result.UploadId;
                        uploadId = result.UploadId;
                        ((FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateUploadID(task.memid, task.msgid, result.UploadId);
                    }
                    else
                    {
                        // Resume path: ETags of the stored parts are kept for the final complete
                        // request, and numbering continues after them.
                        List<Part> list = GetUploadSize(bucketName, objectName, task.fileinfo.uploadid);
                        foreach (Part item in list)
                        {
                            listpart.Add(item.PartETag);
                        }

                        Skiptransferpart = list.Count;

                        task.TransferedIndex = Skiptransferpart;
                        // On resume the part size is taken from the first part already on the
                        // server, so the remaining parts keep the same boundaries. With no part
                        // there yet, the standard size is kept.
                        if (list.Count > 0)
                        {
                            // Reusing the stored size keeps part boundaries, and so skipBytes
                            // below, consistent with what the server already has.
                            partSize = (int)list[0].Size;
                        }
                        task.SplitPartsize = partSize;
                    }
                    

                    
                    
                    // Same ceiling division as in UploadFile2, with the chosen size. Example: 250
                    // bytes at 101 per part gives 2 full parts plus a 48-byte part, so 3 parts and
                    // Listpartsize {101, 48}.
                    long partCount = TotalLength / partSize;//分块数量
                    if (TotalLength % partSize != 0) //判断是否有余数，有则+1
                    {
                        ++partCount;
                    }
                    
                    List<PartETag> partETags = new List<PartETag>();
                    // FileShare.ReadWrite lets the file be opened even while another handle has it
                    // open for writing.
                    using (var fs = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        task.fileinfo.TotalLength = TotalLength.ToString();
                        task.Listpartsize = new List<long>();
                        task.Listpartsize.Add(partSize);
                        var lastsize = TotalLength % partSize;
                        if (lastsize != 0)
                        {
                            task.Listpartsize.Add(lastsize);
                        }
                        for (int i = Skiptransferpart; i < partCount; i++)
                        {
                            if (task.stop)
                            {
                                while (task.stop)
                                {
                                    Thread.Sleep(500);
                                }
                            }
                            task.TransferedIndex = i;
                            // With a resumed part size, part i starts exactly where the stored
                            // parts ended.
                            var skipBytes = (long)partSize * i;
                            fs.Seek(skipBytes, SeekOrigin.Begin);
                            var size = (partSize < TotalLength - skipBytes) ? partSize : (TotalLength - skipBytes);
                            var uploadPartRequest = new UploadPartRequest(bucketName, objectName, uploadId)
                            {
                                InputStream = fs,
                                PartSize = size,
                                PartNumber = (i + 1),
                                StreamTransferProgress = UploadstreamProgressCallback,
                            };
                            var uploadPartResult = client.UploadPart(uploadPartRequest);
                            partETags.Add(uploadPartResult.PartETag);
                        }

                        for (int j = 0; j < partETags.Count; j++)
                        {
                            listpart.Add(partETags[j]);
                        }
                    }

                    

                    var completeMultipartUploadRequest =
                            new CompleteMultipartUploadRequest(bucketName, objectName, uploadId);
                    foreach (var partETag in listpart)
                    {
                        completeMultipartUploadRequest.PartETags.Add(partETag);
                    }
                    var completeMultipartUploadResponse = client.CompleteMultipartUpload(completeMultipartUploadRequest);

                    // Finish reporting and the cleanup of wjj files work as in UploadFile2.
                    bool ReSend = false;
                    string sendfilename = "";
                    if (task.fileinfo.FileType == _ChatPanel.ResourceTool.FileType.pic.ToString())
                    {
                        ReSend = true;
                        sendfilename = task.fileinfo.FilePath;
                    }
                    ((FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateDownLoadPercent(task.memid, 1, task.msgid, ResourceTool.TransferState.finish, task.messagetype, task.fileinfo, ReSend, sendfilename);

                    if (leftnotice != null)
                        leftnotice.UpdateDownLoadPercent(task.memid, 1, task.msgid, ResourceTool.TransferState.finish, task.fileinfo);
                    if (history != null)
                    {
                        history.UpdateDownLoadPercent(task.memid, 1, task.msgid, ResourceTool.TransferState.finish, task.fileinfo);
                    }

                    //聊天记录文件发送完成以后删除文件
                    if (task.fileinfo.FileType == _ChatPanel.ResourceTool.FileType.wjj.ToString())
                    {
                        // As in UploadFile2, delete errors are swallowed so they cannot turn a
                        // finished upload into a failure report.
                        try
                        {
                            if (File.Exists(task.fileinfo.Operationfilepath))
                            {
                                File.Delete(task.fileinfo.Operationfilepath);
                            }
                        }
                        catch { }
                    }
                }
                catch (Exception ex)
                {
                    ((FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateDownLoadPercent(task.memid, 1, task.msgid, ResourceTool.TransferState.failure, task.messagetype, task.fileinfo, false, "");
                    if (leftnotice != null)
                        leftnotice.UpdateDownLoadPercent(task.memid, 1, task.msgid, ResourceTool.TransferState.failure, task.fileinfo);
                    if (history != null)
                    {
                        history.UpdateDownLoadPercent(task.memid, 1, task.msgid, ResourceTool.TransferState.failure, task.fileinfo);
                    }
                    // The failure path matches UploadFile2: panels get the failure state, the task
                    // is removed under the lock, and the message is logged.
                    lock (Func.LockOssTask)
                    {
                        Func.ListOssFileTask.RemoveAll(item => item.msgid == task.msgid && item.memid == task.memid);
                    }
                    if (FuncLZL.LogErrorWrite)
                    {
                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UploadFile:" + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                // The outer catch covers a para that is not a Func.OssFileTask, where no task is
                // available to report on.
                if (FuncLZL.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UploadFile:" + ex.Message);
                }
            }
        }
        /// <summary>
        /// Refreshes the history window with listchatrecord only when it is visible, not disposed,
        /// and its robot and group flags, company id and robot id all equal the arguments.
        /// Otherwise the records are not shown.
        /// </summary>
        private void UpdateHistoryUI(bool IsRobot, bool IsQun, string companyid, string robotid, List<XmlHelper4.ChatRecord> listchatrecord)
        {
            try
            {
                bool bRobot = false;
                bool bQun = false;
                string strcompanyid = "";
                string strRobotId = "";
                // A null history ends in the catch and is only logged.
                if (!history.IsDisposed && history.Visible)
                {
                    history.GetHistroyPara(ref bRobot, ref bQun, ref strcompanyid, ref strRobotId);

                    if (bRobot == IsRobot && bQun == IsQun && strcompanyid == companyid && robotid == strRobotId)
                    {
                        history.UpdateHistoryMessage(listchatrecord);
                    }
                }
            }
            catch (Exception e)
            {
                if (FuncLZL.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateHistoryUI:" + e.Message);
                }
            }
        }

        /// <summary>
        /// Starts ffmpeg.exe from Func.VoicePath to grab one frame of videoName at cutTimeFrame,
        /// scaled to widthAndHeight, into newfilename under Func.ChatPersonImagePath. It does not
        /// wait for ffmpeg, so the returned path may not exist yet. An empty string is returned
        /// only when the process cannot be started.
        /// </summary>
        public static string GetPicFromVideo(string videoName, string widthAndHeight, string cutTimeFrame, string newfilename)
        {
            string ffmpegPath = Path.Combine(Func.VoicePath, "ffmpeg.exe");
            string picPath = Path.Combine(Func.ChatPersonImagePath, newfilename);
            ProcessStartInfo startInfo = new ProcessStartInfo(ffmpegPath);
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // Each value is wrapped by QuoteArgument so paths with spaces stay one argument. -y
            // overwrites an existing picture, and -t 0.001 limits output to that duration after
            // the -ss position.
            startInfo.Arguments = " -i " + QuoteArgument(videoName) + " -y -f image2 -ss " + QuoteArgument(cutTimeFrame) + " -t 0.001 -s " + QuoteArgument(widthAndHeight) + " " + QuoteArgument(picPath);
            try
            {
                Process.Start(startInfo);
                return picPath;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Wraps value in double quotes for a command line after removing any quotes inside it;
        /// null becomes an empty quoted argument. Example: a"b c becomes "ab c".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            return "\"" + (value ?? "").Replace("\"", "") + "\"";
        }
    }
}
