/*
 * Downloads chat attachments from an Aliyun OSS bucket and reports their progress to the
 * FriendChat panel and, when present, to the leftnotice and history views. It also has a
 * single-request download, a single-request upload and the remote-control and driver setup
 * helpers. DownloadFile fetches the object in ranged parts into the task's Operationfilepath, then
 * moves the result to its save location or, for the wjj type, unpacks it through ZipHandler with
 * PackProcessChange reporting the unpacking. The shared task list Func.ListOssFileTask is keyed by
 * msgid plus memid and is changed under Func.LockOssTask in some places.
 * DownloadstreamProgressCallback finds its task by matching the stream's TotalBytes against each
 * task's Listpartsize.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using _ChatPanel;
using solnotra.Tool;
using ResourceTool = _ChatPanel.ResourceTool;

namespace solnotra
{
    public partial class MainForm
    {
        /// <summary>
        /// Thread entry point that takes an OssFileTask boxed as object. The outer catch only logs,
        /// for example a failed cast of para. The inner catch covers the transfer itself: it marks
        /// the item 错误 in every view and drops the task from the shared list.
        /// </summary>
        public void DownloadFile(object para)
        {
            try
            {
                Func.OssFileTask task = (Func.OssFileTask)para;
                try
                {
                    // tasktemp is the entry held in the shared list, which may be a different
                    // object from para with the same keys. Size, part lengths and TransferedIndex
                    // are written to tasktemp because the progress callback reads them from the
                    // list.
                    Func.OssFileTask tasktemp = Func.ListOssFileTask.Where(item => item.msgid == task.msgid && item.memid == task.memid).FirstOrDefault();
                    int index = Func.ListOssFileTask.FindIndex(item => item.memid == task.memid && item.msgid == task.msgid);
                    // If the task has already left the list, the method returns without touching
                    // the working file or any view.
                    if (index == -1)
                    {
                        return;
                    }
                    string objectName = task.fileinfo.FilePath;
                    string path = task.fileinfo.Operationfilepath;
                    long totalSzie = 0;
                    // TotalLength is a string. When it is empty the size counts as unknown (0) and
                    // is fetched from OSS below.
                    if (!string.IsNullOrEmpty(task.fileinfo.TotalLength))
                    {
                        totalSzie = Convert.ToInt64(task.fileinfo.TotalLength);
                    }
                    // lastsize is the resume offset, the bytes already present in the working
                    // file. All part offsets and the part count are measured from it.
                    long lastSize = task.lastsize;
                    // With no known size, the object is checked first. A missing object is
                    // reported at 0 as 已过期 and its task is removed, so no part loop runs.
                    if (totalSzie == 0)
                    {
                        if (!client.DoesObjectExist(Func.OssClientPara.bucketName, objectName))
                        {
                            ((solnotra.RightPanel.FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateDownLoadPercent(task.memid, 0, task.msgid, ResourceTool.TransferState.已过期, task.messagetype, task.fileinfo, false, "");
                            if (leftnotice != null)
                            {
                                leftnotice.UpdateDownLoadPercent(task.memid, 0, task.msgid, ResourceTool.TransferState.已过期, task.fileinfo);
                            }
                            if (history != null)
                            {
                                history.UpdateDownLoadPercent(task.memid, 0, task.msgid, ResourceTool.TransferState.已过期, task.fileinfo);
                            }

                            lock (Func.LockOssTask)
                            {
                                Func.ListOssFileTask.RemoveAll(item => item.msgid == task.msgid && item.memid == task.memid);
                            }
                            return;
                        }
                        var request = new Aliyun.OSS.GetObjectRequest(Func.OssClientPara.bucketName, objectName);
                        // The size comes from the ContentLength of an unranged GetObject. It is
                        // then written to both the per-chat table and the latest-news table so a
                        // later run of this task finds TotalLength set and skips this step.
                        totalSzie = client.GetObject(request).ContentLength;
                        bool isGroup = false;
                        string tableName = Func.persontabelname;
                        // memid is expected to hold a comma. A non-empty first part selects the
                        // group table with that id; otherwise the person table and the second part
                        // are used. For example, "g7,u3" gives group id g7, and ",u3" gives person
                        // id u3.
                        string[] ids = task.memid.Split(',');
                        string id = ids[1];
                        if (ids.Length > 1 && !string.IsNullOrEmpty(ids[0]))
                        {
                            id = ids[0];
                            tableName = Func.grouptabelname;
                            isGroup = true;
                        }
                        XmlHelper4.UpdateTransferFileLength(tableName, isGroup, id, task.msgid, totalSzie.ToString(), Func.database);
                        XmlHelper4.UpdateLatestTransferFileLength(Func.LatestNews, ids[0], ids[1], task.msgid, totalSzie.ToString(), Func.database);

                    }
                    // The callback divides by this stored size and returns early while it is still
                    // zero, so it must be set before any part is requested.
                    tasktemp.fileinfo.TotalLength = totalSzie.ToString();

                    var partSize = Func.partSize;

                    // The remaining bytes are split into parts, rounding up. For example, total
                    // 2500, lastSize 0 and partSize 1000 give 2 full parts plus 500 left over, so
                    // 3 parts.
                    var partCount = (totalSzie - lastSize) / partSize;
                    if ((totalSzie - lastSize) % partSize != 0)
                    {
                        partCount++;
                    }
                    // Listpartsize collects the stream lengths a ranged request of this task can
                    // report as TotalBytes: a full part, the whole file, and the shorter final
                    // part when there is a remainder. The callback uses these values to find which
                    // task is reporting.
                    tasktemp.Listpartsize.Add(partSize);
                    tasktemp.Listpartsize.Add(totalSzie);
                    var lastlength = (totalSzie - lastSize) % partSize;
                    if (lastlength != 0)
                    {
                        tasktemp.Listpartsize.Add(lastlength);
                    }
                    for (var i = 0; i < partCount; i++)
                    {

                        // Pausing happens only between parts. A part already requested finishes,
                        // then the thread sleeps in one-second steps until stop is cleared.
                        if (tasktemp.stop)
                        {
                            while (tasktemp.stop)
                                System.Threading.Thread.Sleep(1000);
                        }
                        var request = new Aliyun.OSS.GetObjectRequest(Func.OssClientPara.bucketName, objectName);
                        // curPartSize is the inclusive last byte of the range, not a length, and
                        // is clamped to the final byte. For example, lastSize 0, i 2, partSize
                        // 1000 and total 2500 give 2000..2999, clamped to 2000..2499.
                        var startPos = lastSize + i * Func.partSize;
                        var curPartSize = startPos + Func.partSize - 1;
                        if (curPartSize >= totalSzie)
                        {
                            curPartSize = totalSzie - 1;
                        }

                        // Both range ends are inclusive, as in an HTTP Range header, so the part
                        // holds curPartSize - startPos + 1 bytes.
                        request.SetRange(startPos, curPartSize);
                        // The handler is attached to each new request, so every part raises
                        // progress events while its stream is read below.
                        request.StreamTransferProgress += DownloadstreamProgressCallback;
                        using (var content = client.GetObject(request).Content)
                        {
                            byte[] buf = new byte[1024];
                            // OpenOrCreate keeps the bytes already written, by earlier parts or an
                            // earlier run. The seek puts this part at its own offset, so the parts
                            // assemble in place.
                            FileStream fs = System.IO.File.Open(path, FileMode.OpenOrCreate);
                            fs.Seek(startPos, SeekOrigin.Begin);
                            int r = 0;
                            while ((r = content.Read(buf, 0, 1024)) != 0)
                            {
                                fs.Write(buf, 0, r);
                            }
                            fs.Close();
                        }
                        // TransferedIndex records the last finished part. The callback multiplies
                        // it by partSize to estimate the bytes already done.
                        tasktemp.TransferedIndex = i;
                    }


                    string UnzipPath = "";
                    // savefile is only the directory of SavePath. The final file name is chosen
                    // below and may differ from the one in SavePath.
                    string savefile = System.IO.Path.GetDirectoryName(task.fileinfo.SavePath);
                    if (task.fileinfo.FileType != _ChatPanel.ResourceTool.FileType.wjj.ToString())
                    {
                        string filename = System.IO.Path.GetFileName(task.fileinfo.SavePath);
                        string sfile = System.IO.Path.Combine(savefile, filename);
                        // With replace set, an existing target is deleted and any failure to
                        // delete is ignored. If the file still exists, the numbered-name search
                        // below runs as for any clash.
                        if (task.replace)
                        {
                            try
                            {
                                if (System.IO.File.Exists(sfile))
                                {
                                    System.IO.File.Delete(sfile);
                                }
                            }
                            catch
                            {
                            }
                        }
                        if (System.IO.File.Exists(sfile))
                        {
                            string fileext = System.IO.Path.GetExtension(filename);
                            string filenamewithout = System.IO.Path.GetFileNameWithoutExtension(filename);
                            // Names name(1) to name(20) are tried in order and the first free one
                            // is taken; report.pdf becomes report(1).pdf. If all twenty exist,
                            // sfile is left on name(20) and File.Move throws because the target
                            // exists, which lands in the error path.
                            for (int k = 1; k < 21; k++)
                            {
                                string f = filenamewithout + "(" + k.ToString() + ")" + fileext;
                                sfile = System.IO.Path.Combine(savefile, f);
                                if (!System.IO.File.Exists(sfile))
                                {
                                    break;
                                }
                            }
                        }
                        System.IO.File.Move(task.fileinfo.Operationfilepath, sfile);
                        // SavePath and FileName are rewritten to the chosen name before the
                        // completion updates, so the views show the file that was actually
                        // written.
                        task.fileinfo.SavePath = sfile;
                        task.fileinfo.FileName = System.IO.Path.GetFileName(sfile);

                    }
                    else
                    {
                        // A wjj download is renamed to its own path without the extension,
                        // replacing any file already there. That file is the archive given to
                        // UnpackAll below.
                        UnzipPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(task.fileinfo.Operationfilepath), System.IO.Path.GetFileNameWithoutExtension(task.fileinfo.Operationfilepath));
                        if (System.IO.File.Exists(UnzipPath))
                        {
                            System.IO.File.Delete(UnzipPath);
                        }
                        System.IO.File.Move(task.fileinfo.Operationfilepath, UnzipPath);
                    }
                    // For videos, a thumbnail is made only when the saved file exists and no image
                    // with ImageName is in ChatPersonImagePath yet. Each view gets its own clone
                    // of the loaded image. Any failure here is swallowed, so the download is still
                    // reported as 已下载.
                    if (task.fileinfo.FileType == _ChatPanel.ResourceTool.FileType.video.ToString())
                    {
                        try
                        {
                            string s = System.IO.Path.Combine(savefile, System.IO.Path.GetFileName(task.fileinfo.SavePath));
                            string im = System.IO.Path.Combine(Func.ChatPersonImagePath, task.fileinfo.ImageName);
                            if (System.IO.File.Exists(s))
                            {
                                if (!System.IO.File.Exists(im))
                                {
                                    if (!string.IsNullOrEmpty(GetPicFromVideo(s, "180*290", "1", task.fileinfo.ImageName)))
                                    {
                                        System.Drawing.Image image = Func.ReadImageFile(im);
                                        if (image != null)
                                        {
                                            // The view key is the group id when the first part is
                                            // non-empty, otherwise the second part. A memid
                                            // without a comma leaves mem empty.
                                            var ms = task.memid.Split(',');
                                            string mem = "";
                                            if (ms.Length > 1)
                                            {
                                                if (!string.IsNullOrEmpty(ms[0]))
                                                {
                                                    mem = ms[0];
                                                }
                                                else
                                                {
                                                    mem = ms[1];
                                                }
                                            }
                                            System.Drawing.Image chatImage = (System.Drawing.Image)image.Clone();


                                            ((solnotra.RightPanel.FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateConetntImageOrVoice(solnotra.RightPanel.FriendChat.NewMessageType.AddVideo, mem, task.msgid, chatImage, 0, im);
                                            if (leftnotice != null)
                                            {
                                                var noticeImage = (System.Drawing.Image)image.Clone();
                                                leftnotice.UpdateConetntImageOrVoice(solnotra.RightPanel.FriendChat.NewMessageType.AddVideo, task.msgid, noticeImage, 0, im);
                                            }
                                            if (history != null)
                                            {
                                                var historyImage = (System.Drawing.Image)image.Clone();
                                                history.UpdateConetntImageOrVoice(solnotra.RightPanel.FriendChat.NewMessageType.AddVideo, task.msgid, historyImage, 0, im);
                                            }
                                        }
                                    }
                                }


                            }
                        }
                        catch
                        {
                        }

                    }
                    ((solnotra.RightPanel.FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateDownLoadPercent(task.memid, 1, task.msgid, ResourceTool.TransferState.已下载, task.messagetype, task.fileinfo, false, "");
                    if (leftnotice != null)
                    {
                        leftnotice.UpdateDownLoadPercent(task.memid, 1, task.msgid, ResourceTool.TransferState.已下载, task.fileinfo);
                    }
                    if (history != null)
                    {
                        history.UpdateDownLoadPercent(task.memid, 1, task.msgid, ResourceTool.TransferState.已下载, task.fileinfo);
                    }
                    // A wjj task stays in the list, marked 已下载, while it unpacks;
                    // PackProcessChange removes it once progress reaches 100. Every other type is
                    // removed here, right after the completion update.
                    if (task.fileinfo.FileType == _ChatPanel.ResourceTool.FileType.wjj.ToString())
                    {
                        if (tasktemp != null)
                        {
                            lock (Func.LockOssTask)
                            {
                                index = Func.ListOssFileTask.IndexOf(tasktemp);
                                if (index != -1)
                                {
                                    Func.ListOssFileTask[index].FileTransferState = ResourceTool.TransferState.已下载;

                                }
                            }
                        }
                        CL.IO.Zip.ZipHandler br = new CL.IO.Zip.ZipHandler();
                        br.IsKeepPath = true;
                        string savepath = System.IO.Path.GetDirectoryName(task.fileinfo.SavePath);
                        // Each progress value from the unpacker is forwarded with this task's
                        // keys, so the views switch to 正在解压 and show the unpacking percent.
                        br.UnpackAll(UnzipPath, savepath, (num) =>
                        {
                            PackProcessChange(num, task.memid, task.msgid, task.fileinfo);
                        });

                        try
                        {
                            // path1 is the same archive path as UnzipPath. It is deleted after
                            // unpacking, and a failure to delete is ignored.
                            string path1 = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(task.fileinfo.Operationfilepath), System.IO.Path.GetFileNameWithoutExtension(task.fileinfo.Operationfilepath));
                            if (System.IO.File.Exists(path1))
                            {
                                System.IO.File.Delete(path1);
                            }
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        lock (Func.LockOssTask)
                        {
                            Func.ListOssFileTask.RemoveAll(item => item.msgid == task.msgid && item.memid == task.memid);
                        }
                    }
                }
                catch (System.Exception ex1)
                {
                    ((solnotra.RightPanel.FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateDownLoadPercent(task.memid, 1, task.msgid, ResourceTool.TransferState.错误, task.messagetype, task.fileinfo, false, "");
                    if (leftnotice != null)
                    {
                        leftnotice.UpdateDownLoadPercent(task.memid, 1, task.msgid, ResourceTool.TransferState.错误, task.fileinfo);
                    }
                    if (history != null)
                    {
                        history.UpdateDownLoadPercent(task.memid, 1, task.msgid, ResourceTool.TransferState.错误, task.fileinfo);
                    }
                    // After an error has been reported as 错误 with percent 1, the task is removed
                    // under the lock so the progress callback can no longer match it.
                    lock (Func.LockOssTask)
                    {
                        Func.ListOssFileTask.RemoveAll(item => item.msgid == task.msgid && item.memid == task.memid);
                    }
                    if (Func.LogErrorWrite)
                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   DownloadFile:" + ex1.Message);
                }
            }
            catch (System.Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   DownloadFile:" + ex.Message);
            }
        }

        //打包解压进度
        public void PackProcessChange(double numt, string memid1, string msgid1, ResourceTool.RecordFileInfo fileinfo)
        {
            // Unpacking progress arrives as 0–100. It is scaled to 0–1 to match download
            // percentages, so 45 becomes 0.45.
            try
            {
                double num = numt * 0.01;
                ((solnotra.RightPanel.FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateDownLoadPercent(memid1, num, msgid1, ResourceTool.TransferState.正在解压, "", fileinfo, false, "");

                if (leftnotice != null)
                {
                    leftnotice.UpdateDownLoadPercent(memid1, num, msgid1, ResourceTool.TransferState.正在解压, fileinfo);
                }
                if (history != null)
                {
                    history.UpdateDownLoadPercent(memid1, num, msgid1, ResourceTool.TransferState.正在解压, fileinfo);
                }
                // At 100 or more, every task with this msgid is removed, whatever its memid. Below
                // 100, only the entry matching both keys gets its percent updated.
                if (numt >= 100)
                {
                    lock (Func.LockOssTask)
                    {
                        Func.ListOssFileTask.RemoveAll(ITEM => ITEM.msgid == msgid1);

                    }
                }
                else
                {
                    // The entry is looked up before the lock and its index re-checked inside. If
                    // it has already gone, IndexOf gives -1 and nothing is written.
                    Func.OssFileTask task = Func.ListOssFileTask.Where(item => item.memid == memid1 && item.msgid == msgid1).FirstOrDefault();
                    lock (Func.LockOssTask)
                    {
                        int index = Func.ListOssFileTask.IndexOf(task);
                        if (index != -1)
                        {
                            Func.ListOssFileTask[index].percent = num;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   PackProcessChange:" + ex.Message);
            }
        }

        /// <summary>
        /// Handles the OSS stream progress events of ranged and whole downloads. It turns byte
        /// counts into a 0–1 fraction and pushes it to every view with the 下载中 state.
        /// </summary>
        void DownloadstreamProgressCallback(object sender, Aliyun.OSS.StreamTransferProgressArgs args)
        {
            try
            {
                // The event does not carry the task, so the first task whose Listpartsize contains
                // the stream's TotalBytes is taken. Events that match no task are ignored.
                int index = Func.ListOssFileTask.FindIndex(item => item.Listpartsize.Contains(args.TotalBytes));//根据段的长度找当前文件
                if (index == -1)
                {
                    return;
                }
                string mem = Func.ListOssFileTask[index].memid;
                string msg = Func.ListOssFileTask[index].msgid;
                string mtype = Func.ListOssFileTask[index].messagetype;
                // Done bytes are estimated as finished parts times partSize plus the bytes read so
                // far in the current stream.
                double cur = Func.ListOssFileTask[index].TransferedIndex * Func.partSize + args.TransferredBytes;
                long totalSzie = 0;
                if (!string.IsNullOrEmpty(Func.ListOssFileTask[index].fileinfo.TotalLength))
                {
                    totalSzie = Convert.ToInt64(Func.ListOssFileTask[index].fileinfo.TotalLength);
                }
                // A zero or missing size means the total has not been stored yet. The event is
                // dropped here, before any division.
                if (totalSzie == 0)
                {
                    return;
                }
                // The fraction is rounded to four decimals by formatting and re-parsing. For
                // example, cur 1500 and total 2500 give 0.6000.
                var proc = double.Parse((cur * 1.0 / totalSzie).ToString("0.0000"));
                Func.ListOssFileTask[index].percent = proc;
                ((solnotra.RightPanel.FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateDownLoadPercent(mem, proc, msg, ResourceTool.TransferState.下载中, mtype, Func.ListOssFileTask[index].fileinfo, false, "");
                if (leftnotice != null)
                {
                    leftnotice.UpdateDownLoadPercent(mem, proc, msg, ResourceTool.TransferState.下载中, Func.ListOssFileTask[index].fileinfo);
                }
                if (history != null)
                {
                    history.UpdateDownLoadPercent(mem, proc, msg, ResourceTool.TransferState.下载中, Func.ListOssFileTask[index].fileinfo);
                }
            }
            catch (System.Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   DownloadstreamProgressCallback:" + ex.Message);
            }
        }


        /// <summary>
        /// Downloads the whole object in one GetObject call into Operationfilepath with a 1 MB
        /// buffer. It uses a client built locally from the literal settings below and has no parts,
        /// pause or resume. Placement, the wjj unpacking and the completion updates follow
        /// DownloadFile. On any error it reports 错误 (percent 1 to FriendChat, -1 to the other
        /// views) and leaves the list entry in place.
        /// </summary>
        public void DownloadFile1(object para)
        {
            Func.OssFileTask task = (Func.OssFileTask)para;
            // task1 is looked up before the transfer. It is used at the end to mark or remove the
            // list entry, and that step is skipped when it is null.
            Func.OssFileTask task1 = Func.ListOssFileTask.Where(item => item.msgid == task.msgid && item.memid == task.memid).FirstOrDefault();
            try
            {
                string endpoint = "oss-cn-hangzhou.aliyuncs.com";
                string accessKeyId = "YOUR_ACCESS_KEY_ID";
                string accessKeySecret = "YOUR_ACCESS_KEY_SECRET";
                string bucketName = "your-bucket-name";
                Aliyun.OSS.OssClient client = new Aliyun.OSS.OssClient(endpoint, accessKeyId, accessKeySecret);
                try
                {
                    var request = new Aliyun.OSS.GetObjectRequest(bucketName, task.fileinfo.FilePath);
                    request.StreamTransferProgress += DownloadstreamProgressCallback;
                    var obj = client.GetObject(request);
                    using (var content = obj.Content)
                    {
                        byte[] buf = new byte[1024 * 1024];
                        int r = 0;
                        // OpenOrCreate without a seek writes from offset 0 over whatever the file
                        // already holds.
                        FileStream fs = System.IO.File.Open(task.fileinfo.Operationfilepath, FileMode.OpenOrCreate);
                        while ((r = content.Read(buf, 0, buf.Length)) > 0)
                        {
                            fs.Write(buf, 0, r);

                        }
                        fs.Close();
                    }
                    string UnzipPath = "";
                    string savefile = System.IO.Path.GetDirectoryName(task.fileinfo.SavePath);
                    if (task.fileinfo.FileType != _ChatPanel.ResourceTool.FileType.wjj.ToString())
                    {
                        // Unlike DownloadFile, the target name comes from fileinfo.FileName, not
                        // from the file name inside SavePath.
                        string filename = task.fileinfo.FileName;
                        string sfile = System.IO.Path.Combine(savefile, filename);
                        if (task.replace)
                        {
                            try
                            {
                                if (System.IO.File.Exists(sfile))
                                {
                                    System.IO.File.Delete(sfile);
                                }
                            }
                            catch
                            {
                            }
                        }
                        if (System.IO.File.Exists(sfile))
                        {
                            string fileext = System.IO.Path.GetExtension(filename);
                            string filenamewithout = System.IO.Path.GetFileNameWithoutExtension(filename);
                            for (int k = 1; k < 21; k++)
                            {
                                string f = filenamewithout + "(" + k.ToString() + ")" + fileext;
                                sfile = System.IO.Path.Combine(savefile, f);
                                if (!System.IO.File.Exists(sfile))
                                {
                                    break;
                                }
                            }
                        }
                        System.IO.File.Move(task.fileinfo.Operationfilepath, sfile);
                        task.fileinfo.SavePath = sfile;
                        task.fileinfo.FileName = System.IO.Path.GetFileName(sfile);

                    }
                    else
                    {
                        UnzipPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(task.fileinfo.Operationfilepath), System.IO.Path.GetFileNameWithoutExtension(task.fileinfo.Operationfilepath));
                        if (System.IO.File.Exists(UnzipPath))
                        {
                            System.IO.File.Delete(UnzipPath);
                        }
                        System.IO.File.Move(task.fileinfo.Operationfilepath, UnzipPath);
                    }
                    ((solnotra.RightPanel.FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateDownLoadPercent(task.memid, 1, task.msgid, ResourceTool.TransferState.已下载, task.messagetype, task.fileinfo, false, "");
                    if (leftnotice != null)
                    {
                        leftnotice.UpdateDownLoadPercent(task.memid, 1, task.msgid, ResourceTool.TransferState.已下载, task.fileinfo);
                    }
                    if (history != null)
                    {
                        history.UpdateDownLoadPercent(task.memid, 1, task.msgid, ResourceTool.TransferState.已下载, task.fileinfo);
                    }
                    if (task.fileinfo.FileType == _ChatPanel.ResourceTool.FileType.wjj.ToString())
                    {
                        CL.IO.Zip.ZipHandler br = new CL.IO.Zip.ZipHandler();
                        br.IsKeepPath = true;
                        string savepath = System.IO.Path.GetDirectoryName(task.fileinfo.SavePath);
                        br.UnpackAll(UnzipPath, savepath, (num) =>
                        {
                            PackProcessChange(num, task.memid, task.msgid, task.fileinfo);
                        });

                        try
                        {
                            string path1 = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(task.fileinfo.Operationfilepath), System.IO.Path.GetFileNameWithoutExtension(task.fileinfo.Operationfilepath));
                            if (System.IO.File.Exists(path1))
                            {
                                System.IO.File.Delete(path1);
                            }
                        }
                        catch (Exception)
                        {
                        }
                        // The entry is marked 已下载 only after unpacking has finished. If
                        // PackProcessChange already removed it at 100, IndexOf gives -1 and
                        // nothing is set.
                        if (task1 != null)
                        {
                            int index = Func.ListOssFileTask.IndexOf(task1);
                            if (index != -1)
                            {
                                Func.ListOssFileTask[index].FileTransferState = ResourceTool.TransferState.已下载;

                            }
                        }
                    }
                    else
                    {
                        if (task1 != null)
                        {
                            Func.ListOssFileTask.Remove(task1);
                        }
                    }
                }
                catch (Aliyun.OSS.Common.OssException)
                {
                    ((solnotra.RightPanel.FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateDownLoadPercent(task.memid, 1, task.msgid, ResourceTool.TransferState.错误, task.messagetype, task.fileinfo, false, "");
                    if (leftnotice != null)
                    {
                        leftnotice.UpdateDownLoadPercent(task.memid, -1, task.msgid, ResourceTool.TransferState.错误, task.fileinfo);
                    }
                    if (history != null)
                    {
                        history.UpdateDownLoadPercent(task.memid, -1, task.msgid, ResourceTool.TransferState.错误, task.fileinfo);
                    }
                }
            }
            catch (Exception)
            {
                ((solnotra.RightPanel.FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateDownLoadPercent(task.memid, 1, task.msgid, ResourceTool.TransferState.错误, task.messagetype, task.fileinfo, false, "");
                if (leftnotice != null)
                {
                    leftnotice.UpdateDownLoadPercent(task.memid, -1, task.msgid, ResourceTool.TransferState.错误, task.fileinfo);
                }
                if (history != null)
                {
                    history.UpdateDownLoadPercent(task.memid, -1, task.msgid, ResourceTool.TransferState.错误, task.fileinfo);
                }
            }


        }




        /// <summary>
        /// Uploads the whole working file with one PutObject call, passing its progress events to
        /// UploadstreamProgressCallback. On success every view gets 已上传, a wjj working file is
        /// deleted, and the task leaves the shared list. Failures are only written to the console:
        /// no view changes state and the task stays listed.
        /// </summary>
        public void UploadFile1(object para)
        {
            try
            {

                Func.OssFileTask task = (Func.OssFileTask)para;
                string endpoint = "oss-cn-hangzhou.aliyuncs.com";
                string accessKeyId = "YOUR_ACCESS_KEY_ID";
                string accessKeySecret = "YOUR_ACCESS_KEY_SECRET";
                string bucketName = "your-bucket-name";
                string objectName = task.fileinfo.FilePath;
                string fileToUpload = task.fileinfo.Operationfilepath;
                Aliyun.OSS.OssClient client = new Aliyun.OSS.OssClient(endpoint, accessKeyId, accessKeySecret);
                try
                {

                    // FileMode.Open requires the working file to exist; if it is missing, the open
                    // throws and falls to the general catch below.
                    using (var fs = System.IO.File.Open(fileToUpload, FileMode.Open))
                    {
                        var putObjectRequest = new Aliyun.OSS.PutObjectRequest(bucketName, objectName, fs);
                        putObjectRequest.StreamTransferProgress += UploadstreamProgressCallback;
                        client.PutObject(putObjectRequest);
                    }
                    ((solnotra.RightPanel.FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateDownLoadPercent(task.memid, 1, task.msgid, ResourceTool.TransferState.已上传, task.messagetype, task.fileinfo, false, "");
                    if (leftnotice != null)
                    {
                        leftnotice.UpdateDownLoadPercent(task.memid, 1, task.msgid, ResourceTool.TransferState.已上传, task.fileinfo);
                    }
                    if (history != null)
                    {
                        history.UpdateDownLoadPercent(task.memid, 1, task.msgid, ResourceTool.TransferState.已上传, task.fileinfo);
                    }
                    if (task.fileinfo.FileType == _ChatPanel.ResourceTool.FileType.wjj.ToString())
                    {
                        try
                        {

                            // Only for the wjj type, the uploaded working file is removed once the
                            // upload has succeeded. A failure to delete is ignored.
                            if (System.IO.File.Exists(task.fileinfo.Operationfilepath))
                            {
                                System.IO.File.Delete(task.fileinfo.Operationfilepath);
                            }
                        }
                        catch
                        {
                        }
                    }
                    Func.OssFileTask task2 = Func.ListOssFileTask.Where(item => item.memid == task.memid && item.msgid == task.msgid).FirstOrDefault();
                    if (task2 != null)
                    {
                        Func.ListOssFileTask.Remove(task2);
                    }
                }
                catch (Aliyun.OSS.Common.OssException ex)
                {
                    Console.WriteLine("Failed with error code: {0}; Error info: {1}. \nRequestID: {2}\tHostID: {3}",
                        ex.ErrorCode, ex.Message, ex.RequestId, ex.HostId);
                }
                catch (System.Exception ex)
                {
                    Console.WriteLine("Failed with error info: {0}", ex.Message);
                }
            }
            catch
            {
            }

        }




        /// <summary>
        /// Hands the RemoteManager singleton to the device-mapping, VPN and log forms and links the
        /// log and VPN forms to the ones that use them. Only then are the manager's configuration
        /// and the edge executable folder set and formVPN.InitConfig called. The folder path is
        /// relative, so it resolves against the process's current directory.
        /// </summary>
        private void InitRemoteControlForm()
        {
            remoteManager = Model.RemoteManager.GetInstance();
            formDeviceMapping.remoteManager = remoteManager;
            formVPN.remoteManager = remoteManager;
            formLog.remoteManager = remoteManager;


            formVPN.LogForm = formLog;
            formDeviceMapping.LogForm = formLog;

            formDeviceMapping.VpnForm = formVPN;

            remoteManager.LoadConfig("Remote.cfg");
            N2NEdge.GetInstance().ExeFilePath = ".\\Edge\\";
            formVPN.InitConfig();
        }

        /// <summary>
        /// Always reports success without doing anything.
        /// </summary>
        private bool TryInstallDriverLocal()
        {
            return true;
        }

        /// <summary>
        /// Reads the stored install flags for the two drivers from the registry. If either is
        /// missing it may offer to install them, depending on the user's saved choice. Every path
        /// returns true, so callers cannot tell from the result whether installation happened.
        /// </summary>
        private bool TryInstallDriver()
        {
            SolnotraRegistry solnotraReg = new SolnotraRegistry();
            // Missing values default to "false". bool.Parse throws for any stored text other than
            // true or false in any letter case.
            bool tap = bool.Parse(solnotraReg.GetValue("IsTapInstall", "false"));
            bool vsp = bool.Parse(solnotraReg.GetValue("IsVspInstall", "false"));
            if (!tap || !vsp)
            {
                DriverInstaller.IsTapInstall = tap;
                DriverInstaller.IsVspInstall = vsp;
                // The remembered choice is read from the settings store only when it is not
                // already cached in Func.RemberMyChoice.
                if (string.IsNullOrEmpty(Func.RemberMyChoice))
                {
                    string ret = XmlHelper.GetRemberMyChoiceFlag(Func.SettingTablename, Func.databasecfg, ref Func.RemberMyChoice);
                }
                // A value of "1" suppresses the prompt entirely, so nothing is installed and the
                // flags stay as read.
                if (Func.RemberMyChoice != "1")
                {
                    YuanChengQuDongtishi f = new YuanChengQuDongtishi();
                    f.StartPosition = FormStartPosition.CenterScreen;
                    f.ShowDialog();
                    if (f.DialogResult == DialogResult.OK)
                    {
                        // Ticking the remember option on OK saves "1" to the settings store and
                        // skips installation. Plain OK installs, writes the resulting flags back
                        // to the registry, and sets "1" in memory only, so the prompt returns on
                        // the next start if a driver is still missing.
                        if (f.RemberMyChoice)
                        {
                            Func.RemberMyChoice = "1";
                            string ret = XmlHelper.SetRemberMyChoiceFlag(Func.SettingTablename, Func.databasecfg, Func.RemberMyChoice);
                        }
                        else
                        {
                            DriverInstaller.Install();
                            tap = DriverInstaller.IsTapInstall;
                            vsp = DriverInstaller.IsVspInstall;
                            solnotraReg.SetValue("IsTapInstall", tap.ToString());
                            solnotraReg.SetValue("IsVspInstall", vsp.ToString());
                            Func.RemberMyChoice = "1";
                        }
                    }
                }
                return true;
            }
            return true;
        }
    }
}
