/*
 * Handles every ClickSend event that the main form's child panels, dialogs and helper forms raise,
 * and dispatches on ClickType to one case per user action. Most cases follow one of a few
 * patterns: they update the local XmlHelper4 tables and the chat views; they build a JSON body,
 * register an ack callback under a timestamped key and send it with Service.Request; they queue a
 * QueryPara on the Task queue for background lookup; or they open a dialog over a shared FormVeil.
 * The file-transfer cases share Func.ListOssFileTask with the DownloadFile and UploadFile worker
 * threads. Many dialogs are wired back to this same method, so their answers return here as
 * further ClickTypes. Because callers may be on other threads, UI work is marshalled with Invoke,
 * and any exception is caught and only logged at the end.
 */
using _ChatPanel.ResourceTool;
using static solnotra.About;
using solnotra.Properties;
using solnotra.RightPanel;
using solnotra.Tool;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using WMPLib;
using _CUSTOM_CONTROLS;
using _CUSTOM_CONTROLS._ChatListBox;
using System.Xml.Serialization;

namespace solnotra  
{
    public partial class MainForm : CCWin.SkinMain
    {
        /// <summary>
        /// Single dispatcher for ClickMoreItemEventArgs. The event fields are reused loosely:
        /// memid, companyid, robotid, submitcontent, Imagename, time, url and notename carry
        /// different things in different cases, so check how a case reads them before changing any
        /// caller. Dialogs created here subscribe this same method to their ClickSend, which means
        /// one user flow, such as confirm then delete, often passes through two or more cases in
        /// turn.
        /// </summary>
        private void HandelClickMore(object sender, About.ClickMoreItemEventArgs e)
        {
            // One try covers the whole switch. An exception in any case ends that click, and the
            // catch at the end only logs it. Steps a case had already done, such as database
            // writes or added list entries, stay in place.
            try
            {
                switch (e.ClickType)
                {
                    // memid carries two ids joined by a comma. With fewer than two parts nothing
                    // happens. For "12,34", a one-to-one chat uses "34" as the file id and the
                    // person table, and a group chat uses "12" and the group table. Both parts
                    // always go unchanged to the latest-news update.
                    case ClickMoreType.DownloadFile:
                        string[] downloadIds = e.memid.Split(',');
                        if (downloadIds.Length <= 1)
                        {
                            return;
                        }
                        string fileid = downloadIds[1];
                        string tabelname = Func.persontabelname;
                        bool isqun = e.IsQun;
                        if (isqun)
                        {
                            fileid = downloadIds[0];
                            tabelname = Func.grouptabelname;
                        }
                        // submitcontent holds a serialized RecordFileInfo. Its State string
                        // decides whether this click only refreshes an entry that is already
                        // settled or starts or resumes a real transfer.
                        RecordFileInfo fileinfo = JsonConvert.DeserializeObject<RecordFileInfo>(e.submitcontent);
                        // States "3" and "4" never start a worker thread. All views are refreshed
                        // with percent 1, the resulting TransferState and the file info, and then
                        // the case returns.
                        if (fileinfo.State == "4" || fileinfo.State == "3")
                        {
                            TransferState transerstate = TransferState.Error;
                            // For state "3" the UI shows Win3, and the stored record is rewritten
                            // to state "4" with the current SavePath in both the chat table and
                            // the latest-news table. A later click on the same entry therefore
                            // arrives as "4".
                            if (fileinfo.State == "3")
                            {
                                transerstate = TransferState.Win3;
                                XmlHelper4.UpdateTransferFileState(tabelname, isqun, fileid, e.time, fileinfo.SavePath, Func.database, "4");
                                XmlHelper4.UpdateLatestTransferFileState(Func.LatestNews, downloadIds[0], downloadIds[1], e.time, "4", fileinfo.SavePath, Func.database);
                            }
                            else
                            {
                                // For state "4" the result is Cancel, unless FileType equals the
                                // name of FileType.wjj. In that case the initial Error value is
                                // kept.
                                if (fileinfo.FileType != _ChatPanel.ResourceTool.FileType.wjj.ToString())
                                {
                                    transerstate = TransferState.Cancel;
                                }
                            }
                            ((FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateFileTransferState(fileid, e.time, false);
                            ((FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateDownLoadPercent(fileid, 1, e.time, transerstate,"0",fileinfo,false,"");
                            // leftnotice and history are optional windows. Each one is refreshed
                            // only when it exists, using the same file id, message time and state
                            // as the friend chat panel, so all open views show the same status.
                            if (leftnotice != null)
                            {
                                leftnotice.UpdateFileTransferState(e.time, false);
                                leftnotice.UpdateDownLoadPercent(fileid, 1, e.time, transerstate, fileinfo);
                            }

                            if (history != null)
                            {
                                history.UpdateFileTransferState(fileid, e.time, false);
                                history.UpdateDownLoadPercent(fileid, 1, e.time, transerstate, fileinfo);
                            }
                            // Returning here skips the task lookup below, so a settled entry never
                            // creates or resumes an OssFileTask.
                            return;
                        }
                        // Any other state marks the record "1" in both tables before a worker is
                        // involved. The views are told false, so they leave the cancelled layout.
                        XmlHelper4.UpdateTransferFileState(tabelname, e.IsQun, fileid, e.time, fileinfo.SavePath, Func.database, "1");
                        XmlHelper4.UpdateLatestTransferFileState(Func.LatestNews, downloadIds[0], downloadIds[1], e.time, "1", fileinfo.SavePath, Func.database);
                        ((FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateFileTransferState(fileid, e.time,false);
                        if (history != null)
                        {
                            history.UpdateFileTransferState(fileid, e.time,false);
                        }

                        if (leftnotice != null)
                        {
                            leftnotice.UpdateFileTransferState(e.time, false);
                        }
                        // ListOssFileTask is created lazily. The download, upload and cancel cases
                        // share it, and so do the worker threads that are handed its items.
                        if (Func.ListOssFileTask == null)
                        {
                            Func.ListOssFileTask = new List<Func.OssFileTask>();
                        }
                        // A task is identified by the pair of message time (msgid) and the full
                        // memid string. If a task is found, a transfer for this message already
                        // exists, so it is resumed by clearing stop rather than by starting a
                        // second thread on the same file.
                        int downloadTaskIndex = Func.ListOssFileTask.FindIndex(a => { return a.msgid == e.time && a.memid == e.memid; });
                        if (downloadTaskIndex == -1)
                        {
                            ParameterizedThreadStart ts1 = new ParameterizedThreadStart(DownloadFile);
                            // lastsize is the length of whatever already sits at
                            // Operationfilepath, or 0 when that file is missing. It is stored on
                            // the task before the thread starts, so DownloadFile sees it on its
                            // first look at the task.
                            long lastsize = 0;
                            if (File.Exists(fileinfo.Operationfilepath))
                            {
                                lastsize = new FileInfo(fileinfo.Operationfilepath).Length;
                            }
                            Func.OssFileTask task1 = new Func.OssFileTask(e.memid, e.time, TransferState.WaitReceive, e.companyname, fileinfo);
                            task1.lastsize = lastsize;
                            // Downloads raised with IsRobot set replace on the task. DownloadFile
                            // receives that flag as part of the task object.
                            if (e.IsRobot)
                            {
                                task1.replace = true;
                            }
                            // The task joins the shared list before its thread starts. A cancel
                            // click that arrives while the download is running can then find it by
                            // msgid and memid.
                            Func.ListOssFileTask.Add(task1);
                            Thread thread2 = new Thread(ts1);
                            // The same task object goes both into the list and to the thread.
                            // Later flag changes made through the list are therefore made on the
                            // object the worker holds.
                            thread2.Start(task1);
                        }
                        else
                        {
                            // An existing task is not restarted here. Only its stop flag is
                            // cleared, so the thread that already owns it is the one that
                            // continues.
                            Func.ListOssFileTask[downloadTaskIndex].stop = false;
                        }
                        break;
                    // Uses the same id split and table choice as the download case: "12,34" gives
                    // file id "34" for a person chat and "12" for a group chat. The record is set
                    // to state "1" before the upload task is looked up.
                    case ClickMoreType.UploadFile:
                        string[] uploadIds = e.memid.Split(',');
                        if (uploadIds.Length <= 1)
                        {
                            return;
                        }
                        string fileid1 = uploadIds[1];
                        string tabelname1 = Func.persontabelname;
                        bool isqun1 = e.IsQun;
                        if (isqun1)
                        {
                            fileid1 = uploadIds[0];
                            tabelname1 = Func.grouptabelname;
                        }
                        RecordFileInfo fileinfo1 = JsonConvert.DeserializeObject<RecordFileInfo>(e.submitcontent);
                        XmlHelper4.UpdateTransferFileState(tabelname1, isqun1, fileid1, e.time, fileinfo1.SavePath, Func.database,"1");
                        XmlHelper4.UpdateLatestTransferFileState(Func.LatestNews, uploadIds[0], uploadIds[1], e.time, "1", fileinfo1.SavePath, Func.database);
                        ((FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateFileTransferState(fileid1, e.time,false);
                        if (history != null)
                        {
                            history.UpdateFileTransferState(fileid1, e.time,false);
                        }

                        if (leftnotice != null)
                        {
                            leftnotice.UpdateFileTransferState(e.time, false);
                        }

                        if (Func.ListOssFileTask == null)
                        {
                            Func.ListOssFileTask = new List<Func.OssFileTask>();
                        }
                        // Lookup, add and restart all happen under LockOssTask. Two quick clicks
                        // therefore cannot both see no task and start two upload threads for the
                        // same message.
                        lock(Func.LockOssTask)
                        {
                            int uploadTaskIndex = Func.ListOssFileTask.FindIndex(a => { return a.msgid == e.time && a.memid == e.memid; });
                            if (uploadTaskIndex == -1)
                            {
                                // A new upload task starts in WaitSend and gets its own UploadFile
                                // thread.
                                Func.OssFileTask task = new Func.OssFileTask(e.memid, e.time, TransferState.WaitSend, e.companyname, fileinfo1);
                                Func.ListOssFileTask.Add(task);

                                Thread thread2 = new Thread(UploadFile);
                                thread2.Start(task);
                            }
                            else if (Func.ListOssFileTask[uploadTaskIndex].FileTransferState == TransferState.waitReSend || Func.ListOssFileTask[uploadTaskIndex].FileTransferState == TransferState.Finished)
                            {
                                Func.ListOssFileTask[uploadTaskIndex].FileTransferState = TransferState.WaitSend;
                                Thread thread2 = new Thread(UploadFile);
                                thread2.Start(Func.ListOssFileTask[uploadTaskIndex]);
                            }
                            else
                            {
                                Func.ListOssFileTask[uploadTaskIndex].stop = false;
                            }
                        }
                        break;
                    // A cancel writes state "2" with an empty save path to both tables. It passes
                    // true to the views so they switch to the cancelled layout.
                    case ClickMoreType.CancelFileTransfer:
                        string[] cancelIds = e.memid.Split(',');
                        if (cancelIds.Length <= 1)
                        {
                            return;
                        }
                        string fileid2 = cancelIds[1];
                        string tabelname2 = Func.persontabelname;
                        bool isqun2 = e.IsQun;
                        if (isqun2)
                        {
                            fileid2 = cancelIds[0];
                            tabelname2 = Func.grouptabelname;
                        }
                        XmlHelper4.UpdateTransferFileState(tabelname2, isqun2, fileid2, e.time, "", Func.database, "2");
                        XmlHelper4.UpdateLatestTransferFileState(Func.LatestNews, cancelIds[0], cancelIds[1], e.time, "2", "", Func.database);
                        ((FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateFileTransferState(fileid2, e.time,true);
                        if (history != null)
                        {
                            history.UpdateFileTransferState(fileid2, e.time,true);
                        }

                        if (leftnotice != null)
                        {
                            leftnotice.UpdateFileTransferState(e.time, true);
                        }

                        if (Func.ListOssFileTask == null)
                        {
                            Func.ListOssFileTask = new List<Func.OssFileTask>();
                        }
                        // If a task exists it stays in the list and only its stop flag is set. The
                        // thread that was started with that same object is the one that sees the
                        // change. With no task, only the stored state and the views change.
                        int cancelTaskIndex = Func.ListOssFileTask.FindIndex(a => { return a.msgid == e.time && a.memid == e.memid; });
                        if (cancelTaskIndex != -1)
                        {
                            Func.ListOssFileTask[cancelTaskIndex].stop = true;
                        }

                        break;
                    case ClickMoreType.DownFileCompleted:
                        if (leftnotice != null && this.InvokeRequired)
                        { 
                            this.Invoke(new EventHandler(delegate {  }));
                        }

                        // The sender is matched by its runtime type name as a string, and the
                        // messages tab is matched by the index of pictureBoxxiaoxi among
                        // panelleft's controls.
                        if (sender.GetType().Name == "HistoryMessageForm" && this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxxiaoxi))
                        {

                            if (this.chatListBox1.GetSelectedItem() == e.memid && this.InvokeRequired)
                            { 
                                this.Invoke(new EventHandler(delegate {  }));
                            }

                        }
                        break;
                    case ClickMoreType.DownGooleChrome:
                        // Any earlier copy of the installer next to the executable is deleted
                        // first. A delete that fails, for example because the file is in use, is
                        // ignored and the download still goes ahead.
                        string newVersionSaveFilePath = Path.Combine(Func.SOLNOTRAExePath, "ChromeSetup.exe");
                        if (File.Exists(newVersionSaveFilePath))
                        {
                            try
                            {
                                File.Delete(newVersionSaveFilePath);
                            }
                            catch
                            { 
                            }
                        }
                        string urlChrome = "http://downloads.example/download/ChromeSetup.exe";
                        // This request is made only to read ContentLength, and the response is
                        // closed right away. DownloadProgress2 does the real transfer from the
                        // length and file name it is given. A failed request throws into the outer
                        // catch.
                        HttpWebResponse resChrome = (HttpWebResponse)WebRequest.Create(urlChrome).GetResponse();
                        long clengthChrome = resChrome.ContentLength;
                        resChrome.Close();
                        var itemChrome = new DownloadProgress2.DownloadFileInfo(urlChrome, "ChromeSetup.exe", clengthChrome);
                        var listChrome = new List<DownloadProgress2.DownloadFileInfo>();
                        listChrome.Add(itemChrome);
                        // A new progress form replaces whatever DownloadProgressform held. It
                        // reports back into this handler and is shown modally, so this case
                        // returns only after that dialog closes.
                        DownloadProgressform = new DownloadProgress2(listChrome);
                        this.DownloadProgressform.DownChrome = DownloadProgress2.DownFileType.DownChrome;
                        this.DownloadProgressform.StartPosition = FormStartPosition.CenterScreen;
                        this.DownloadProgressform.ClickSend += HandelClickMore;
                        this.DownloadProgressform.ShowDialog();
                        break;
                    case ClickMoreType.DownVCRestribute:
                        // Follows the same flow as the installer case above, with the other file
                        // name and DownVC_redist as the type. If anything in this case throws, the
                        // outer catch shows a failure notice, but only when error logging is on.
                        string newVersionSaveFilePath1 = Path.Combine(Func.SOLNOTRAExePath, "vcredist_x86.exe");
                        if (File.Exists(newVersionSaveFilePath1))
                        {
                            try
                            {
                                File.Delete(newVersionSaveFilePath1);
                            }
                            catch
                            {
                                
                            }
                        }

                        string urlChrome1 = "http://downloads.example/download/vcredist_x86.exe";
                        HttpWebResponse resChrome1 = (HttpWebResponse)WebRequest.Create(urlChrome1).GetResponse();
                        long clengthChrome1 = resChrome1.ContentLength;
                        resChrome1.Close();
                        var itemChrome1 = new DownloadProgress2.DownloadFileInfo(urlChrome1, "vcredist_x86.exe", clengthChrome1);
                        var listChrome1 = new List<DownloadProgress2.DownloadFileInfo>();
                        listChrome1.Add(itemChrome1);
                        DownloadProgressform = new DownloadProgress2(listChrome1);
                        this.DownloadProgressform.DownChrome = DownloadProgress2.DownFileType.DownVC_redist;
                        this.DownloadProgressform.StartPosition = FormStartPosition.CenterScreen;
                        this.DownloadProgressform.ClickSend += HandelClickMore;
                        this.DownloadProgressform.ShowDialog();
                        break;

                    case ClickMoreType.IngoreAll:

                        // IngoreAllTalk and IngoreSingleTalk take no event data beyond what is
                        // passed here. The single form forwards the company id, member id and
                        // KeyDownStatus unchanged.
                        IngoreAllTalk();
                        break;
                    case ClickMoreType.IngoreSingle:
                        IngoreSingleTalk(e.companyid, e.memid, e.KeyDownStatus);
                        break;
                    case ClickMoreType.TcpDisconnect:
                        // Before reconnecting, the session is checked with an HTTP post of the
                        // member id and token. The member id is parsed as an int for one field and
                        // sent as a string for the other.
                        string url22 = Func.Search + "/memberProxy/zb/api/friend/getMemberByKey";
                        string json22 = JsonConvert.SerializeObject(new Dictionary<object, object>
                        {
                            {"memId", Convert.ToInt32(Func.PersonInfo.memId)},
                            {"key", Func.PersonInfo.memId},
                            {"token", Func.PersonInfo.token}
                        });
                        string message = http.HttpPost(url22, json22);
                        // A reply that contains ErrorInfo sends the user back to login and stops
                        // here. An empty reply does nothing further, and no reconnect is
                        // attempted.
                        if (message.Contains(ErrorInfo))
                        {
                            FormBackToLogin();
                            return;
                        }
                        if (!string.IsNullOrEmpty(message))
                        {
                            // Service.Startup restarts the connection with the callbacks kept in
                            // Func, and its result is stored in StartServiceFlag. Only after a
                            // successful start is the start time recorded; the calling thread then
                            // pauses 800 ms and asks for unread messages under the given key.
                            Func.StartServiceFlag = Service.Startup(Func.connected, Func.authedcallback, Func.messaggecallback, Func.ack, true, Func.ServiceUrl, 1976);
                            if (Func.StartServiceFlag)
                            {
                                Func.TimeStartService = DateTime.Now;
                                Thread.Sleep(800);
                                string key33 = "offlinegetUnreadMsgs";
                                GetWeiDuMessage(key33);
                            }
                        }
                        break;
                    case ClickMoreType.OperationRemoteDesk:

                        // The member id and the path in submitcontent are passed to leftnotice
                        // only while it exists and is not disposed. Otherwise the click has no
                        // effect.
                        string memid1 = e.memid;
                        string path1 = e.submitcontent;
                        if (leftnotice != null && !leftnotice.IsDisposed)
                        {
                            leftnotice.UpdateRemoteDesk(memid1, path1);
                        }
                        break;
                    case ClickMoreType.OpenExamApproveDetail:
                        // The read mark is written to the latest-news table first, then leftnotice
                        // is updated with the same company, robot and time.
                        XmlHelper4.UpdateLatestOfficeRead(Func.LatestNews, Func.database, e.robotid, e.companyid, e.time, e.submitcontent);
                        leftnotice.UpdateOfficeHaveRead(e.companyid, e.robotid, e.time);
                        break;
                    case ClickMoreType.CloseRawImageView:
                        // Pairs with RawImageShow, which turns focus off for leftnotice and both
                        // chat panels while the image viewer is open. This case turns focus back
                        // on for the same three views.
                        if (leftnotice != null && !leftnotice.IsDisposed)
                        {
                            leftnotice.FocusEnabled = true;
                        }
                        ((RobotChat)RightPanelForm[PanelName.RobotChat]).FocusEnabled = true;
                        ((FriendChat)RightPanelForm[PanelName.FriendChat]).FocusEnabled = true;
                        break;

                    case ClickMoreType.QueryChatHistory:
                        // Builds a MessageApp.getHistory request. With both companyid and robotid
                        // set, it asks for a robot conversation with type 2. Otherwise, when memid
                        // is set, it asks for a person or group conversation chosen by IsQun. An
                        // empty submitcontent gives lastMsgId 0.
                        Dictionary<string, object> dicEditMyInfo = new Dictionary<string, object>();
                        string id3 = "";
                        int id2 = 0;
                        int type = (int)HistoryMessage.TypeEnum.Person;
                        string timenow = "";
                        if (!string.IsNullOrEmpty(e.companyid) && !string.IsNullOrEmpty(e.robotid))
                        {
                            id3 = e.robotid;
                            id2 = Convert.ToInt32(e.companyid);
                            type = 2;
                            long lastMsgId = 0;
                            if (!string.IsNullOrEmpty(e.submitcontent))
                            {
                                lastMsgId = Convert.ToInt64(e.submitcontent);
                            }
                            dicEditMyInfo.Add("id3", id3);
                            dicEditMyInfo.Add("id2", id2);
                            dicEditMyInfo.Add("type", type);
                            dicEditMyInfo.Add("lastMsgId", lastMsgId);
                            dicEditMyInfo.Add("pageSize", Func.GetWeiDuPagesize);
                            dicEditMyInfo.Add("device", Func.LoginType);
                            dicEditMyInfo.Add("token", Func.PersonInfo.token);
                            // The ack key repeats the request fields, so the reply handled by
                            // KeepOnLineCallBack can be matched to this query. For example,
                            // companyid "7" and robotid "9" give
                            // "GetRobotHistoryFromChat:2:7:9:0".
                            timenow = "GetRobotHistoryFromChat:" + type.ToString() + ":" + id2 + ":" + id3.ToString() +":0";
                        }
                        else
                        {
                            // The person/group branch needs a numeric memid. Non-numeric text
                            // makes Convert.ToInt32 throw into the outer catch before anything is
                            // sent.
                            type = e.IsQun ? (int)HistoryMessage.TypeEnum.Group : (int)HistoryMessage.TypeEnum.Person;
                            if (!string.IsNullOrEmpty(e.memid))
                            {
                                id2 = Convert.ToInt32(e.memid);
                                long lastMsgId = 0;
                                if (!string.IsNullOrEmpty(e.submitcontent))
                                {
                                    lastMsgId = Convert.ToInt64(e.submitcontent);
                                }
                                dicEditMyInfo.Add("id3", "");
                                dicEditMyInfo.Add("id2", id2);
                                dicEditMyInfo.Add("type", type);
                                dicEditMyInfo.Add("lastMsgId", lastMsgId);
                                // The person/group branch asks for one item more than
                                // GetWeiDuPagesize, so a page size of 20 requests 21. The robot
                                // branch asks for exactly the page size.
                                dicEditMyInfo.Add("pageSize", Func.GetWeiDuPagesize+1);
                                dicEditMyInfo.Add("device", Func.LoginType);
                                dicEditMyInfo.Add("token", Func.PersonInfo.token);
                                // For memid "15" the key is "GetPersonHistoryFromChat:<type>::0"
                                // with 15 between the first colons, that is
                                // "GetPersonHistoryFromChat:<type>:15::0", where type is the
                                // numeric value of the chosen TypeEnum member.
                                timenow = "GetPersonHistoryFromChat:" + type.ToString() + ":" + id2 + ":"+":0";
                            }
                        }
                        // When neither branch added fields, for example when memid is empty, the
                        // dictionary still goes out, serialized as an empty JSON object.
                        if (dicEditMyInfo != null)
                        {
                            string heartjson = JsonConvert.SerializeObject(dicEditMyInfo);
                            byte[] sendbuf = Encoding.UTF8.GetBytes(heartjson);
                            // The callback is registered under the key before the request is sent.
                            // The key's UTF-8 bytes travel as the request id, and that is how the
                            // reply finds KeepOnLineCallBack.
                            Service.RegisterAckCallBackFun(timenow, new Service.CenterCallbackHandle(this.KeepOnLineCallBack));
                            byte[] sendGuid0 = Encoding.UTF8.GetBytes(timenow);
                            Service.Request(HTRIGHT, "MessageApp.getHistory", sendGuid0, Func.PersonInfo.token, sendbuf);
                        }
                        break;

                    case ClickMoreType.QueryHistoryFormHistory:
                        Dictionary<string, object> dicEditMyInfo2 = new Dictionary<string, object>();
                        string heartspace2 = "";

                        // Paging request from the history form. submitcontent is the last message
                        // id and Imagename is the page size. Both are converted without a guard,
                        // so empty or non-numeric text throws into the outer catch.
                        long lastMsgId2 = Convert.ToInt64(e.submitcontent);
                        int pagesize = Convert.ToInt32(e.Imagename);

                        // A person or group conversation is chosen when only memid is set, with
                        // IsQun picking the type. The page size gets one extra, so 20 becomes 21,
                        // the same as in the chat-panel query above.
                        if (string.IsNullOrEmpty(e.companyid) && string.IsNullOrEmpty(e.robotid) && !string.IsNullOrEmpty(e.memid))
                        {
                            int type2 = e.IsQun ? (int)HistoryMessage.TypeEnum.Group : (int)HistoryMessage.TypeEnum.Person;
                            pagesize = pagesize + 1;
                            if (!string.IsNullOrEmpty(e.memid))
                            {
                                int id2_1 = Convert.ToInt32(e.memid);
                                dicEditMyInfo2.Add("id3", "");
                                dicEditMyInfo2.Add("id2", id2_1);
                                dicEditMyInfo2.Add("type", type2);
                                dicEditMyInfo2.Add("lastMsgId", lastMsgId2);
                                dicEditMyInfo2.Add("pageSize", pagesize);
                                dicEditMyInfo2.Add("device", Func.LoginType);
                                dicEditMyInfo2.Add("token", Func.PersonInfo.token);
                            }
                            // The key ends with a trailing colon, for example
                            // "QueryPersonHistoryFormHistory:<type>:15:" for memid "15".
                            heartspace2 = "QueryPersonHistoryFormHistory:" + type2 + ":" + e.memid + ":";
                        }
                        else if (!string.IsNullOrEmpty(e.companyid) && !string.IsNullOrEmpty(e.robotid))
                        {
                             string id3_1 = e.robotid;
                            int id2_1 = Convert.ToInt32(e.companyid);
                            int type2 = (int)HistoryMessage.TypeEnum.People;
                            dicEditMyInfo2.Add("id3", id3_1);
                            dicEditMyInfo2.Add("id2", id2_1);
                            dicEditMyInfo2.Add("type", type2);
                            dicEditMyInfo2.Add("lastMsgId", lastMsgId2);
                            dicEditMyInfo2.Add("pageSize", pagesize);
                            dicEditMyInfo2.Add("device", Func.LoginType);
                            dicEditMyInfo2.Add("token", Func.PersonInfo.token);
                            heartspace2 = "QueryRobotHistoryFormHistory:" + type2 + ":" + id2_1 + ":" + id3_1;
                        }
                        string QueryPersonHistoryFormHistoryjson = JsonConvert.SerializeObject(dicEditMyInfo2);
                        byte[] sendbuf2 = Encoding.UTF8.GetBytes(QueryPersonHistoryFormHistoryjson);
                        // As in the chat-panel query, KeepOnLineCallBack is registered under the
                        // key before the request carrying that key is sent.
                        Service.RegisterAckCallBackFun(heartspace2, new Service.CenterCallbackHandle(this.KeepOnLineCallBack));
                        byte[] sendGuid2 = Encoding.UTF8.GetBytes(heartspace2);
                        Service.Request(HTRIGHT, "MessageApp.getHistory", sendGuid2, Func.PersonInfo.token, sendbuf2);

                        break;

                    case ClickMoreType.FileTransferChanged:
                        // submitcontent carries the progress text. It is written to textBox1 on
                        // the UI thread, either directly or through Invoke.
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new EventHandler(delegate
                            {
                                this.textBox1.Text = e.submitcontent;
                            }));
                        }
                        else
                        {
                            this.textBox1.Text = e.submitcontent;
                        }

                        break;

                    case ClickMoreType.FileTransferCompleted:
                        // The first DeleteFolder call has no local try, so an exception from it
                        // reaches the outer catch and textBox1 is not set. The later call runs
                        // only if the folder still exists, and its failures are ignored.
                        if (!string.IsNullOrEmpty(e.Imagename))
                        {  DeleteFolder(e.Imagename);}
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new EventHandler(delegate
                            {
                                // Completion always shows "100" in textBox1, whatever the last
                                // progress text was.
                                this.textBox1.Text = "100";
                            }));
                        }
                        else
                        {
                            this.textBox1.Text = "100";
                        }
                        if (!string.IsNullOrEmpty(e.Imagename))
                        {
                            string folderpath = e.Imagename;
                            if (Directory.Exists(folderpath))
                            {
                                try
                                {
                                    DeleteFolder(folderpath);
                                }
                                catch
                                {
                                
                                }
                            }
                        }

                        break;
                    case ClickMoreType.FileTransferAbort:

                        // An aborted transfer only removes the folder named in Imagename, when one
                        // is given, and leaves textBox1 as it was.
                        if (!string.IsNullOrEmpty(e.Imagename))
                        { DeleteFolder(e.Imagename); }
                        break;

                    case ClickMoreType.CompanyCloudClick:
                        // Selects the left button at pictureBoxchangyong's index, then calls the
                        // labelcloud click handler directly with null event args, so that handler
                        // must not read its MouseEventArgs.
                        int chagnyong = panelleft.Controls.IndexOf(this.pictureBoxchangyong);
                        UpdateLeftButton(chagnyong);
                        labelcloud_MouseClick(labelcloud, null);
                        break;

                    case ClickMoreType.FriendChatTextChanged:
                        // The friend is found outside the lock, and its index is checked again
                        // inside the lock. If the entry was removed in between, IndexOf returns -1
                        // and nothing is written.
                        XmlHelper.CommonlyFriend friend = CommonlyFriend.Where(item => item.id == e.memid).FirstOrDefault();
                        if (friend != null)
                        {
                            lock (LockCommonlyFriend)
                            {
                                var index = CommonlyFriend.IndexOf(friend);
                                if (index != -1)
                                {
                                    // A fresh dictionary replaces the old one on every change, so
                                    // member entries from earlier text drop out. GroupMemberName
                                    // keys are unique dictionary keys, so Add cannot meet a
                                    // duplicate.
                                    CommonlyFriend[index].ListAtItemCache = new Dictionary<string, string>();
                                    if (e.GroupMemberName != null && e.GroupMemberName.Count > 0)
                                    {
                                        foreach (string memid4 in e.GroupMemberName.Keys)
                                        {
                                            CommonlyFriend[index].ListAtItemCache.Add(memid4, e.GroupMemberName[memid4]);
                                        }
                                    }
                                    // ChatCache keeps the whole current text, and the last change
                                    // wins.
                                    CommonlyFriend[index].ChatCache = e.submitcontent;
                                }
                            }
                        }
                        break;
                    case ClickMoreType.RobotChatTextChanged:
                        // Per-robot text is stored in a dictionary keyed by robotid: an existing
                        // entry is overwritten and a new one is added. The dictionary used depends
                        // on the tab. With pictureBoxchangyong selected it is the matching company
                        // in Commonly. Otherwise it is Func.Mylistitem, and only when its pubActId
                        // equals companyid.
                        if (this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxchangyong))
                        {
                            XmlHelper.CommonlyCompany company = Commonly.Where(item => item.pubActId == e.companyid).FirstOrDefault();
                            if (company != null)
                            {
                                lock (LockCommonly)
                                {
                                    // The company is looked up outside LockCommonly and its index
                                    // is checked again inside the lock, so a company removed in
                                    // between is skipped.
                                    var index = Commonly.IndexOf(company);
                                    if (index != -1)
                                    {
                                        if (Commonly[index].ChatCache == null)
                                        {
                                            Commonly[index].ChatCache = new Dictionary<string, string>();
                                        }
                                        if (Commonly[index].ChatCache.ContainsKey(e.robotid))
                                        {
                                            Commonly[index].ChatCache[e.robotid] = e.submitcontent;
                                        }
                                        else
                                        {
                                            Commonly[index].ChatCache.Add(e.robotid, e.submitcontent);
                                        }
                                    }
                                }
                            }
                        }
                        else if (Func.Mylistitem.pubActId == e.companyid)
                        {
                            if (Func.Mylistitem.ChatCache == null)
                            {
                                Func.Mylistitem.ChatCache = new Dictionary<string, string>();
                            }
                            if (Func.Mylistitem.ChatCache.ContainsKey(e.robotid))
                            {
                                Func.Mylistitem.ChatCache[e.robotid] = e.submitcontent;
                            }
                            else
                            {
                                Func.Mylistitem.ChatCache.Add(e.robotid, e.submitcontent);
                            }
                        }
                        break;
                    case ClickMoreType.QueryCompany:
                        // Shows the loading box, then queues the lookup on the Task queue. The
                        // card appears later, from whatever processes that queue. Here the company
                        // id comes from submitcontent.
                        ShowCommonJiaZaiKuang();
                        QueryPara par11 = new QueryPara();
                        par11.pubActId = e.submitcontent;
                        par11.SearchType11 = SearchQueryType.QueryCompanyInfoAndShowCard;
                        Task.Enqueue(par11);
                        break;
                    case ClickMoreType.ZhuanRangQunZhu:
                        // The group detail panel is hidden so the transfer dialog is not drawn
                        // over it.
                        if (GroupInfo != null && !GroupInfo.IsDisposed)
                        {
                            GroupInfo.Hide();
                        }
                        // Builds the member list from GroupMemberName, where each key is a member
                        // id and each value a nickname. With no members the dialog opens with an
                        // empty list.
                        List<Func.MyFriendInfo> MyGroupInfo1 = new List<Func.MyFriendInfo>();
                        if (e.GroupMemberName != null && e.GroupMemberName.Count > 0)
                        {
                            foreach (string item in e.GroupMemberName.Keys)
                            {
                                Func.MyFriendInfo firend1 = new Func.MyFriendInfo();
                                firend1.NickName = e.GroupMemberName[item];
                                firend1.memId = item;
                                MyGroupInfo1.Add(firend1);
                            }
                        }
                        TransferManager tm = new TransferManager(MyGroupInfo1, Func.PersonInfo.memId, e.companyid);
                        tm.ClickSend += HandelClickMore;
                        tm.StartPosition = FormStartPosition.Manual;
                        // formvail is created and subscribed once and then reused by every dialog
                        // case, which only resize and move it. Subscribing again on reuse would
                        // make each veil click arrive twice.
                        if (formvail == null)
                        {
                            formvail = new FormVeil();
                            this.formvail.ClickSend += HandelClickMore;
                            formvail.StartPosition = FormStartPosition.Manual;
                        }

                        // The veil covers the main form and, when leftnotice is visible, extends
                        // left over it too. Example: Width 800, Height 600, no leftnotice visible
                        // gives an 800 by 622 veil at (X, Y - 22), so it also covers the 22 pixels
                        // above the form's top edge.
                        if (leftnotice != null && !leftnotice.IsDisposed && leftnotice.Visible)
                        {
                            formvail.Size = new Size(this.Width + leftnotice.Width + HTLEFT, this.Height + 22);
                            formvail.Location = new Point(leftnotice.Location.X, this.Location.Y - 22);
                        }
                        else
                        {
                            formvail.Size = new Size(this.Width, this.Height + 22);
                            formvail.Location = new Point(this.Location.X, this.Location.Y - 22);
                        }
                        // Owner chain: the veil is owned by the main form, and the dialog is owned
                        // by the veil, so WinForms keeps the dialog above the veil and the veil
                        // above the main form.
                        formvail.Owner = this;
                        formvail.Show();

                        // Centers the dialog on the main form. With Width 800 and a dialog 400
                        // wide, its left edge is X + 200.
                        tm.Location = new Point(this.Location.X + (this.Width - tm.Width) / 2, this.Location.Y + (this.Height - tm.Height) / 2);
                        tm.Owner = formvail;
                        tm.Show();
                        break;
                    case ClickMoreType.ZhuanRangQunZhuRequest:
                        // The confirmed transfer arrives here from TransferManager. The veil is
                        // hidden, and the new owner id from submitcontent is sent with the group
                        // id in companyid.
                        if (formvail != null && !formvail.IsDisposed)
                        {
                            formvail.Hide();
                        }
                        string jsonZhuanRang = JsonConvert.SerializeObject(new Dictionary<string, string>
                        {
                            {"device", Func.LoginType},
                            {"type", "1"},
                            {"memId", e.submitcontent},
                            {"groupId", e.companyid}
                        });
                        System.DateTime currentTime = System.DateTime.Now;
                        string time1 = currentTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        // The key is "QunZhuZhuanRang|<groupid>|<time>". The millisecond timestamp
                        // keeps keys for repeated requests on the same group distinct.
                        string key1 = "QunZhuZhuanRang" + "|" + e.companyid + "|" + time1;
                        Service.RegisterAckCallBackFun(key1, this.HandleResultManage);
                        byte[] sendbuf1 = Encoding.UTF8.GetBytes(jsonZhuanRang);
                        byte[] sendGuid = Encoding.UTF8.GetBytes(key1);
                        // The SendTcpPara entry carries the same time1 as the key, so the
                        // pending-request entry and the ack share one time value.
                        SendTcpPara item2 = new SendTcpPara(time1, "操作超时");
                        ListSendTcpRequest.Add(item2);
                        // HandleResultManage was registered for the key before this send. Unlike
                        // the message requests, the target here is the literal 8 rather than
                        // HTRIGHT.
                        Service.Request(8, "GroupApp.assignAdmin", sendGuid, Func.PersonInfo.token, sendbuf1);

                        break;
                    case ClickMoreType.ClickConcerd:
                        // Follows a company over HTTP. It counts as success only when the reply is
                        // non-empty, does not contain ErrorInfo, and has a "state" field equal to
                        // "0". A reply without "state" throws into the outer catch.
                        string concerdUrl = Func.Search + "/contacts/general/tPubActColleague/addPhone";
                        string concerdArgs = JsonConvert.SerializeObject(new Dictionary<object, object>
                        {
                            {"memId", Convert.ToInt32(Func.PersonInfo.memId)},
                            {"ppId", Convert.ToInt32(e.companyid)},
                            {"token", Func.PersonInfo.token},
                            {"solnotraId", Convert.ToInt32(Func.PersonInfo.memId)},
                            {"type", 2}
                        });
                        string concerdReply = http.HttpPost(concerdUrl, concerdArgs);
                        var issucccess = false;
                        if (!string.IsNullOrEmpty(concerdReply))
                        {
                            if (concerdReply.Contains(ErrorInfo))
                            {
                                FormBackToLogin();
                            }
                            else
                            {
                                JObject jo3 = JObject.Parse(concerdReply);
                                if (jo3["state"].ToString() == "0")
                                {
                                    issucccess = true;
                                }
                            }
                        }

                        if (issucccess)
                        {
                            // Both OpenCommpany and MyConcerd get the company only if it is not
                            // already present, so following again adds no duplicates.
                            if (!this.OpenCommpany.Contains(e.companyid))
                            {
                                this.OpenCommpany.Add(e.companyid);
                            }
                            Func.MyConcerdEnterPriseInfo concerdCompany = new Func.MyConcerdEnterPriseInfo();
                            concerdCompany.pubActName = e.companyname;
                            concerdCompany.pubActId = e.companyid;
                            if (this.MyConcerd.Where(item => item.pubActId == e.companyid).FirstOrDefault() == null)
                            {
                                this.MyConcerd.Add(concerdCompany);
                            }
                            string welcomeText = "欢迎关注" + concerdCompany.pubActName;
                            currentTime = System.DateTime.Now;
                            string time5 = currentTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
                            // The tab index is read before any UI change, so the later check
                            // decides whether the left button has to be switched.
                            int index = this.SelectedIndex;

                            // The company is put into the list first, then selected. The follow
                            // and its welcome line are then stored, both in the followed-company
                            // table and as a notice-type robot record timed with time5.
                            UpDateUIEnterCommonlyCompany(concerdCompany.pubActName, e.companyid, welcomeText, time5, concerdCompany.pubActId, "0", "1");
                            this.chatListBox1.SetSelectedItem(e.companyid, "0");
                            XmlHelper4.InsertNewConcerd(Func.database, Func.MyConcerdCompanyTabelName, e.companyid, concerdCompany.pubActName, welcomeText, time5);
                            XmlHelper4.RobotChatRecord record2 = new XmlHelper4.RobotChatRecord(e.companyid, "0", welcomeText, time5, (int)HistoryMessage.HistoryMessageType.NoticeText, "","");
                            XmlHelper4.AddNewRecordToRobot(Func.robottabelname, record2, Func.database);

                            string moduleurl = "lg/member/loginindex";
                            // The right panel switch runs on the UI thread. It moves to the
                            // pictureBoxchangyong tab only if that tab was not already selected,
                            // initializes RobotChat for the company, and swaps it into Panel2.
                            if (this.InvokeRequired)
                            {
                                this.Invoke(new EventHandler(delegate
                                {
                                    if (index != this.panelleft.Controls.IndexOf(this.pictureBoxchangyong))
                                    {
                                        int chagnyong2 = panelleft.Controls.IndexOf(this.pictureBoxchangyong);
                                        UpdateLeftButton(chagnyong2);
                                    }
                                    ((RobotChat)RightPanelForm[PanelName.RobotChat]).Init(solnotra.Properties.Resources.qi_ye_zhi_neng_ji_qi_ren, concerdCompany.pubActName, concerdCompany.pubActId, "0", true, "企业智能机器人", solnotra.Properties.Resources.quan_bu_ying_yong, false, moduleurl, "全部应用", false, "", 1);
                                    splitContainer1.Panel2.Controls.Clear();
                                    Control ctl = RightPanelForm[PanelName.RobotChat];
                                    splitContainer1.Panel2.Controls.Add(ctl);
                                }));
                            }
                            else
                            {
                                if (index != this.panelleft.Controls.IndexOf(this.pictureBoxchangyong))
                                {
                                    int chagnyong2 = panelleft.Controls.IndexOf(this.pictureBoxchangyong);
                                    UpdateLeftButton(chagnyong2);
                                }
                                ((RobotChat)RightPanelForm[PanelName.RobotChat]).Init(solnotra.Properties.Resources.qi_ye_zhi_neng_ji_qi_ren, concerdCompany.pubActName, concerdCompany.pubActId, "0", true, "企业智能机器人", solnotra.Properties.Resources.quan_bu_ying_yong, false, moduleurl, "全部应用", false, "", 1);
                                splitContainer1.Panel2.Controls.Clear();
                                Control ctl = RightPanelForm[PanelName.RobotChat];
                                splitContainer1.Panel2.Controls.Add(ctl);

                            }
                         
                            // Loading the company's common modules is queued after the panel is
                            // shown, so the chat opens first and fills in later.
                            QueryPara qp = new QueryPara("", 1, e.companyid, concerdCompany.pubActName, SearchQueryType.GetCommonlyModule);
                            Task.Enqueue(qp);
                        }
                        else
                        {
                            // Any failure, including a login error reply, ends in the same failure
                            // notice.
                            ShowTiShiContent("关注云企业失败", true);
                        }
                        break;
                    case ClickMoreType.ModifyMyNickNameInGroup:
                        // Renames the user inside a group through FriendsEditApp.editNoteName:
                        // type "1", the group id in companyid, and an empty friId.
                        // ModifyFriendNote below uses the same call with type "0" and an empty
                        // groupId.
                        string jsonModifyNickName1 = JsonConvert.SerializeObject(new Dictionary<string, string>
                        {
                            {"type", "1"},
                            {"memId", Func.PersonInfo.memId},
                            {"friId", ""},
                            {"name", e.companyname},
                            {"groupId", e.companyid}
                        });
                        byte[] sendbuf11 = Encoding.UTF8.GetBytes(jsonModifyNickName1);
                        DateTime d2 = DateTime.Now;
                        string time11 = d2.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        // The key holds only the time, so this ack carries no ids back with it.
                        string key11 = "SetNickNameInGroup" + "|" + time11;
                        byte[] sendGuid1 = Encoding.UTF8.GetBytes(key11);
                        SendTcpPara item21 = new SendTcpPara(time11, "操作超时");
                        ListSendTcpRequest.Add(item21);
                        Service.RegisterAckCallBackFun(key11, this.HandleResultManage);
                        Service.Request(8, "FriendsEditApp.editNoteName", sendGuid1, Func.PersonInfo.token, sendbuf11);
                        break;
                    case ClickMoreType.ModifyFriendNote:
                        string jsonModifyNote = JsonConvert.SerializeObject(new Dictionary<string, string>
                        {
                            {"type", "0"},
                            {"memId", Func.PersonInfo.memId},
                            {"friId", e.companyid},
                            {"name", e.companyname},
                            {"groupId", ""}
                        });
                         currentTime = System.DateTime.Now;
                         string  time2 = currentTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        // The friend note key includes the friend id and the new name, for example
                        // "SetFriendNote|<friendId>|<name>|<time>". Both therefore travel with the
                        // request id.
                        string key = "SetFriendNote" + "|" + e.companyid + "|" + e.companyname + "|" + time2;
                        Service.RegisterAckCallBackFun(key, this.HandleResultManage);
                         sendbuf1 = Encoding.UTF8.GetBytes(jsonModifyNote);
                         sendGuid = Encoding.UTF8.GetBytes(key);
                        SendTcpPara item22 = new SendTcpPara(time2, "操作超时");
                        ListSendTcpRequest.Add(item22);
                        Service.Request(8, " FriendsEditApp.editNoteName", sendGuid, Func.PersonInfo.token, sendbuf1);
                        break;
                    case ClickMoreType.AddSpecial:
                        // Marks a friend as special. friId comes from memid and phoneName from
                        // submitcontent.
                        string json1 = JsonConvert.SerializeObject(new Dictionary<string, string>
                        {
                            {"device", Func.LoginType},
                            {"memId", Func.PersonInfo.memId},
                            {"friId", e.memid},
                            {"phoneName", e.submitcontent},
                            {"token", Func.PersonInfo.token}
                        });
                        d2 = DateTime.Now;
                        string time = d2.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        // The key packs memid, submitcontent, robotname, robotid and Imagename
                        // between "|" separators, followed by the time, so all of them travel with
                        // the request id. A "|" inside any of those values would shift the later
                        // fields.
                        string key23 = "AddSpecial" + "|" + e.memid + "|" + e.submitcontent + "|" + e.robotname + "|" + e.robotid + "|" + e.Imagename + "|" + time;
                        Service.RegisterAckCallBackFun(key23, this.HandleResultManage);
                        byte[] sendbuf23 = Encoding.UTF8.GetBytes(json1);
                        byte[] sendGuid23 = Encoding.UTF8.GetBytes(key23);
                        SendTcpPara item23 = new SendTcpPara(time, "操作超时");
                        ListSendTcpRequest.Add(item23);
                        Service.Request(8, "FriendsEditApp.specialAttent", sendGuid23, Func.PersonInfo.token, sendbuf23);
                        break;
                    case ClickMoreType.CancelSpecial:
                        // Removes the special mark. The phone value here comes from robotid, and
                        // the key keeps memid, robotid and Imagename.
                        currentTime = System.DateTime.Now;
                        time1 = currentTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        string json2 = JsonConvert.SerializeObject(new Dictionary<string, string>
                        {
                            {"device", Func.LoginType},
                            {"memId", Func.PersonInfo.memId},
                            {"friId", e.memid},
                            {"phone", e.robotid},
                            {"token", Func.PersonInfo.token}
                        });
                        string key3 = "CancelSpecial" + "|" + e.memid + "|" + e.robotid + "|" + e.Imagename + "|" + time1;
                        Service.RegisterAckCallBackFun(key3, this.HandleResultManage);
                        byte[] sendbuf3 = Encoding.UTF8.GetBytes(json2);
                        byte[] sendGuid3 = Encoding.UTF8.GetBytes(key3);
                        SendTcpPara item24 = new SendTcpPara(time1, "操作超时");
                        ListSendTcpRequest.Add(item24);
                        Service.Request(8, "FriendsEditApp.specialUnAttent", sendGuid3, Func.PersonInfo.token, sendbuf3);
                        break;

                    case ClickMoreType.OpenSendBussinessCard:
                        // The sender form is closed first, and failures are ignored. The slide
                        // panels are hidden, and the friend list is copied so the dialog works on
                        // its own list.
                        try
                        {
                            ((Form)sender).Close();
                        }
                        catch
                        { }
                        HideAllSlideForm();
                        List<Func.MyFriendInfo> MyFriendInfo2 = CopyMyFriend();
                        if (formvail == null)
                        {
                            formvail = new FormVeil();
                            this.formvail.ClickSend += HandelClickMore;
                            formvail.StartPosition = FormStartPosition.Manual;
                        }

                        if (leftnotice != null && !leftnotice.IsDisposed && leftnotice.Visible)
                        {
                            formvail.Size = new Size(this.Width + leftnotice.Width + HTLEFT, this.Height + 22);
                            formvail.Location = new Point(leftnotice.Location.X, this.Location.Y - 22);
                        }
                        else
                        {
                            formvail.Size = new Size(this.Width, this.Height + 22);
                            formvail.Location = new Point(this.Location.X, this.Location.Y - 22);
                        }
                        formvail.Owner = this;
                        formvail.Show();
                        // The BuildGroup dialog is reused across the card, multi-chat, add-member
                        // and create-group cases. ClickSend is subscribed only when it is created,
                        // so a reused dialog raises each answer once.
                        if (controlQun == null)
                        {
                            controlQun = new BuildGroup("发送名片", AllMyCompany, MyFriendInfo2, MyGroupInfo, CreateComponentType.SendBusssinessCard, null, "", ListConcerd);
                            // companyid "-1" marks a card for someone identified by a phone number
                            // taken from robotid. For any other id the phone is left empty.
                            if (e.companyid == "-1") { controlQun.SendCardPhone = e.robotid; }else{controlQun.SendCardPhone = "";}
                            controlQun.avatr = e.robotname;
                            controlQun.CardMemberid = e.companyid;
                            controlQun.CardNickName = e.companyname;
                            controlQun.ClickSend += HandelClickMore;
                            controlQun.StartPosition = FormStartPosition.Manual;
                        }
                        else
                        {
                            controlQun.Init("发送名片", AllMyCompany, MyFriendInfo2, MyGroupInfo, CreateComponentType.SendBusssinessCard, null, "", ListConcerd);
                            if (e.companyid == "-1"){controlQun.SendCardPhone = e.robotid;}else{controlQun.SendCardPhone ="";}
                            controlQun.CardMemberid = e.companyid;
                            controlQun.CardNickName = e.companyname;
                            controlQun.avatr = e.robotname;
                        }
                     
                        controlQun.Location = new Point(this.Location.X + (this.Width - controlQun.Width) / 2, this.Location.Y + (this.Height - controlQun.Height) / 2);
                        controlQun.Owner = formvail;
                        controlQun.Show();

                        break;

                    case ClickMoreType.SendGroupNotice:
                        // SendGroupNotice records the notice locally with time1, and the same
                        // time1 ends the ack key, so the local entry and the server ack can be
                        // matched.
                        HideAllSlideForm();
                        currentTime = System.DateTime.Now;
                        time1 = currentTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        SendGroupNotice(e.companyid, e.submitcontent,time1);
                        string chattype2 = "1";
                        // The notice is sent as an ordinary group chat message (type "1") whose
                        // text is "notice=" followed by the notice, for example "notice=Meeting at
                        // 3".
                        string content = "notice=" + e.submitcontent;
                        string json = JsonConvert.SerializeObject(new FriendChat.SendMessagePara(chattype2, e.companyid, content, Func.PersonInfo.token));
                        byte[] sendbuf4 = Encoding.UTF8.GetBytes(json);
                        // The key has the form "sendMsg;1;<groupid>;<time>".
                        // Service.UpdateOnAckMessage handles the ack instead of
                        // HandleResultManage.
                        string key51 = "sendMsg" + ";" + "1" + ";" + e.companyid + ";" + time1;
                        Service.RegisterAckCallBackFun(key51, Service.UpdateOnAckMessage);
                        byte[] sendGuid51 = Encoding.UTF8.GetBytes(key51);
                        Service.Request(HTRIGHT, "MessageApp.ChatSendMsg", sendGuid51, Func.PersonInfo.token, sendbuf4);
                        break;
                    case ClickMoreType.SendBussinessCardRequest:
                        if (formvail != null && !formvail.IsDisposed)
                        {
                            formvail.Hide();
                        }
                        // robotid lists friend receivers and companyid lists group receivers, each
                        // separated by "|". The card's avatar arrives in time, its display name in
                        // url and its id in memid.
                        string[] cardReceiverIds = e.robotid.Split('|');
                        string clickContent = "";
                        string avatr2 = "";
                        if (!string.IsNullOrEmpty(e.time))
                        {
                            avatr2 = e.time;
                        }

                        // notename, when set, replaces memid as the card id. For memid "101", url
                        // "N" and no avatar, the text is card={"id":"101","name":"N","avatar":""}.
                        if (string.IsNullOrEmpty(e.notename))
                        {
                            clickContent = "card={\"id\":\"" + e.memid + "\",\"name\":\"" + e.url + "\",\"avatar\":\"" + avatr2 + "\"}";
                        }
                        else
                        {
                            clickContent = "card={\"id\":\"" + e.notename + "\",\"name\":\"" + e.url + "\",\"avatar\":\"" + avatr2 + "\"}";
                        }
                         List<string> FriendTimeList = new List<string>();
                         List<string> CompanyTimeList = new List<string>();
                        // SendBusssinessCard shows the sent cards locally and fills FriendTimeList
                        // and CompanyTimeList by ref. The loops below index those lists with the
                        // same i as the split arrays, so there must be a time at every position
                        // used.
                        SendBusssinessCard(e.memid, e.url, e.robotid, e.robotname, e.companyid, e.companyname, e.notename, avatr2,ref FriendTimeList,ref CompanyTimeList);

                        #region friends
                        for (int i = 0; i < cardReceiverIds.Length; i++)
                        {
                            // Empty segments are skipped, for example the last one after a
                            // trailing "|". Each receiver's key is "sendMsg;0;<id>;<time>", added
                            // under Locksendinfo to SendMessageInfo before the request goes out.
                            if (!string.IsNullOrEmpty(cardReceiverIds[i]))
                            {
                                string json41 = JsonConvert.SerializeObject(new FriendChat.SendMessagePara("0", cardReceiverIds[i], clickContent, Func.PersonInfo.token));
                                byte[] sendbuf41 = Encoding.UTF8.GetBytes(json41);
                                string key41 = "sendMsg" + ";" + "0" + ";"+ cardReceiverIds[i] + ";" + FriendTimeList[i];
                                Service.RegisterAckCallBackFun(key41, Service.UpdateOnAckMessage);
                                lock (Func.Locksendinfo)
                                {
                                    Func.SendMessageInfo.Add(key41);
                                }
                                byte[] sendGuid41 = Encoding.UTF8.GetBytes(key41);
                                Service.Request(HTRIGHT, "MessageApp.ChatSendMsg", sendGuid41, Func.PersonInfo.token, sendbuf41);
                            }
                        }
                        #endregion

                        // The same array variable is reused for the group receivers in companyid.
                        // Group messages use chat type "1" and times from CompanyTimeList.
                        cardReceiverIds = e.companyid.Split('|');
                        #region groups
                        for (int i = 0; i < cardReceiverIds.Length; i++)
                        {
                            if (!string.IsNullOrEmpty(cardReceiverIds[i]))
                            {
                                string json42 = JsonConvert.SerializeObject(new FriendChat.SendMessagePara("1", cardReceiverIds[i], clickContent, Func.PersonInfo.token));
                                byte[] sendbuf42 = Encoding.UTF8.GetBytes(json42);
                                string key42 = "sendMsg" + ";" + "1" + ";" + cardReceiverIds[i] + ";" + CompanyTimeList[i];
                                lock (Func.Locksendinfo)
                                {
                                    Func.SendMessageInfo.Add(key42);
                                }
                                Service.RegisterAckCallBackFun(key42, Service.UpdateOnAckMessage);
                                byte[] sendGuid42 = Encoding.UTF8.GetBytes(key42);
                                Service.Request(HTRIGHT, "MessageApp.ChatSendMsg", sendGuid42, Func.PersonInfo.token, sendbuf42);
                            }
                        }
                        #endregion
                        break;
                    case ClickMoreType.SendCompanyCardRequest:
                        if (formvail != null && !formvail.IsDisposed)
                        {
                            formvail.Hide();
                        }
                        // Company cards follow the same friend-then-group flow as the personal
                        // card case. The text adds "iscloud":"1" and always uses memid as the id,
                        // and SendBusssinessCard is called with the extra argument 1.
                        string[] companyCardReceiverIds = e.robotid.Split('|');
                        string clickContent3 = "";
                        string avatr3 = "";
                        if (!string.IsNullOrEmpty(e.time))
                        {
                            avatr3 = e.time;
                        }
                        clickContent3 = "card={\"id\":\"" + e.memid + "\",\"iscloud\":\"1\",\"name\":\"" + e.url + "\",\"avatar\":\"" + avatr3 + "\"}";
                        List<string> FriendTimeList2 = new List<string>();
                        List<string> CompanyTimeList2 = new List<string>();

                        SendBusssinessCard(e.memid, e.url, e.robotid, e.robotname, e.companyid, e.companyname,e.notename, avatr3,ref FriendTimeList2,ref CompanyTimeList2, 1);

                        #region friends
                        for (int i = 0; i < companyCardReceiverIds.Length; i++)
                        {
                            if (!string.IsNullOrEmpty(companyCardReceiverIds[i]))
                            {
                                string json31 = JsonConvert.SerializeObject(new FriendChat.SendMessagePara("0", companyCardReceiverIds[i], clickContent3, Func.PersonInfo.token));
                                byte[] sendbuf31 = Encoding.UTF8.GetBytes(json31);
                                string key31 = "sendMsg" + ";" + "0" + ";" + companyCardReceiverIds[i] + ";" + FriendTimeList2[i];
                                Service.RegisterAckCallBackFun(key31, Service.UpdateOnAckMessage);
                                lock (Func.Locksendinfo)
                                {
                                    Func.SendMessageInfo.Add(key31);
                                }
                                byte[] sendGuid31 = Encoding.UTF8.GetBytes(key31);
                                Service.Request(HTRIGHT, "MessageApp.ChatSendMsg", sendGuid31, Func.PersonInfo.token, sendbuf31);
                            }
                        }
                        #endregion

                        companyCardReceiverIds = e.companyid.Split('|');
                        #region groups
                        for (int i = 0; i < companyCardReceiverIds.Length; i++)
                        {
                            if (!string.IsNullOrEmpty(companyCardReceiverIds[i]))
                            {
                                string json32 = JsonConvert.SerializeObject(new FriendChat.SendMessagePara("1", companyCardReceiverIds[i], clickContent3, Func.PersonInfo.token));
                                byte[] sendbuf32 = Encoding.UTF8.GetBytes(json32);
                                string key32 = "sendMsg" + ";" + "1" + ";" + companyCardReceiverIds[i] + ";" + CompanyTimeList2[i];
                                lock (Func.Locksendinfo)
                                {
                                    Func.SendMessageInfo.Add(key32);
                                }
                                Service.RegisterAckCallBackFun(key32, Service.UpdateOnAckMessage);
                                byte[] sendGuid32 = Encoding.UTF8.GetBytes(key32);
                                Service.Request(HTRIGHT, "MessageApp.ChatSendMsg", sendGuid32, Func.PersonInfo.token, sendbuf32);
                            }
                        }
                        #endregion
                        break;

                    case ClickMoreType.QueryGroupInfoAndShowCard:
                        // Shows the loading box, then queues the group lookup. The group id comes
                        // from memid and its name from companyname.
                        ShowCommonJiaZaiKuang();
                        QueryPara par5 = new QueryPara();
                        par5.pubActId = e.memid;
                        par5.SearchType11 = SearchQueryType.QueryGroupInfoAndShowCard;
                        par5.pubActName = e.companyname;
                        Task.Enqueue(par5);
                        break;
                    case ClickMoreType.QueryAtGroupMember:
                        // Member lookup for the @ list. It is queued without showing the loading
                        // box.
                        QueryPara par6 = new QueryPara();
                        par6.pubActId = e.memid;
                        par6.SearchType11 = SearchQueryType.QueryAtGroupMember;
                        par6.pubActName = e.companyname;
                        Task.Enqueue(par6);
                        break;

                    case ClickMoreType.ModifyViewAtItem:
                         // Clears the stored @ marker for the chat in submitcontent, under
                         // LockCommonlyFriend, then removes the marker from the list item. The
                         // list update runs even when no cached entry matched.
                         string memberid = e.submitcontent;
                        lock (LockCommonlyFriend)
                        {
                            XmlHelper.CommonlyFriend friend11 = CommonlyFriend.Where(item => item.id == memberid).FirstOrDefault();
                            if (friend11 != null)
                            {
                                int index = this.CommonlyFriend.IndexOf(friend11);
                                CommonlyFriend[index].AtItem = "";
                            }
                        }
                        chatListBox1.UpdateIsAtItem(e.submitcontent);
                        break;

                    case ClickMoreType.QueryGroupNotice:
                        // Both lookups show the loading box and then queue a QueryPara whose id is
                        // memid.
                        ShowCommonJiaZaiKuang();
                        QueryPara par3 = new QueryPara();
                        par3.pubActId = e.memid;
                        par3.SearchType11 = SearchQueryType.QueryGroupNotice;
                        Task.Enqueue(par3);
                        break;
                    case ClickMoreType.QueryChatSet:
                        ShowCommonJiaZaiKuang();
                        QueryPara par7 = new QueryPara();
                        par7.pubActId = e.memid;
                        par7.SearchType11 = SearchQueryType.QueryChatSet;
                        Task.Enqueue(par7);
                        break;

                    case ClickMoreType.ShowRobotCard:
                        // robotid "0" gets the generic robot text and image. Any other id gets
                        // robotname inserted into the text and the other image. The card is shown
                        // modally, centered on the main form, on the UI thread.
                        Image img = solnotra.Properties.Resources.qi_ye_zhi_neng_ji_qi_ren1;
                        string content1 = "您好，我是企业智能机器人，是企业的小帮手，小伙伴，可以回答您所需要的问题，为您提供优质的服务。";
                        if (e.robotid != "0")
                        {
                            content1 = "您好，我是企业" + e.robotname + "，是企业的小帮手，小伙伴，可以回答您所需要的问题，为您提供优质的服务。";
                            img = solnotra.Properties.Resources.xiao_ji_qi_ren1;
                        }
                        RobotCard form = new RobotCard(img, e.robotname, content1);
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new EventHandler(delegate
                            {

                                form.StartPosition = FormStartPosition.Manual;
                                form.Location = new Point(this.Location.X + (this.Width - form.Width) / 2, this.Location.Y + (this.Height - form.Height) / 2);
                                form.ShowDialog();
                            }));
                        }
                        else
                        {
                            form.StartPosition = FormStartPosition.Manual;
                            form.Location = new Point(this.Location.X + (this.Width - form.Width) / 2, this.Location.Y + (this.Height - form.Height) / 2);
                            form.ShowDialog();
                        }
                        break;

                    case ClickMoreType.QueryCompanyInfoAndShowCard:
                        // Company card by ppId. HaveViewMingPian is passed through the url field
                        // as the string "true", and url is left unset otherwise.
                        ShowCommonJiaZaiKuang();
                        QueryPara par9 = new QueryPara();
                        par9.pubActId = e.memid;
                        par9.SearchType11 = SearchQueryType.QueryCompanyInfoAndShowCardByPPID;
                        if (e.HaveViewMingPian)
                        {
                            par9.url = "true";
                        }
                        Task.Enqueue(par9);
                        break;

                    case ClickMoreType.QueryPersonInfoAndShowCard:
                        // memid "-1" means the person has no account. A NotRegister card is built
                        // locally from companyname and submitcontent, with no query. Any other id
                        // is looked up through the Task queue.
                        if (e.memid == "-1")
                        {
                            Func.MyFriendInfo cardInfo = new Func.MyFriendInfo();
                            cardInfo.NickName = e.companyname;
                            cardInfo.note = "";
                            cardInfo.phone = e.submitcontent;
                            cardInfo.Special = true;
                            cardInfo.memId = "-1";
                            ShowCard(cardInfo, null, false, "", null, FriendPersonCard.CardState.NotRegister);
                        }
                        else
                        {
                            ShowCommonJiaZaiKuang();
                            QueryPara par1 = new QueryPara();
                            par1.pubActId = e.memid;
                            par1.SearchType11 = SearchQueryType.QueryPersonInfoAndShowCard;
                            if (e.HaveViewMingPian)
                            {
                                par1.url = "true";
                            }
                            Task.Enqueue(par1);
                        }

                        break;
                    case ClickMoreType.OpenGroupNoticeSlide:
                        // Opening and closing the group notice and chat-setting slides goes
                        // through OpenRightSlide and ShowControl. A close first sets ShowState to
                        // Closing so the slide animates out to the right.
                        OpenRightSlide("GroupNoticeSlide", null, e.companyid, e.url, e.submitcontent, e.robotid);
                        break;
                    case ClickMoreType.CloseRightGroupNotice:
                        GroupNoticeForm.ShowState = ShowUI.Closing;
                        ShowControl(GroupNoticeForm, true, AnchorStyles.Right);
                        break;
                    case ClickMoreType.OpenChatSetRightSlide:
                        OpenRightSlide("ChatSetForm", e.SingleChatSetPara, "", "", "", e.companyid);
                        break;
                    case ClickMoreType.CloseChatSetRightSlide:
                        ChatSetForm.ShowState = ShowUI.Closing;
                        ShowControl(ChatSetForm, true, AnchorStyles.Right);
                        break;
                    case ClickMoreType.ChatNotDisturb:
                        
                         // Sets do-not-disturb for one friend: the friend id comes from
                         // submitcontent and the setting value from companyid. Both are part of
                         // the key, so they travel with the ack.
                         currentTime = System.DateTime.Now;
                        string time31 = currentTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        string json311 = JsonConvert.SerializeObject(new Dictionary<string, string>
                        {
                            {"device", Func.LoginType},
                            {"memId", Func.PersonInfo.memId},
                            {"friId", e.submitcontent},
                            {"notDisturb", e.companyid},
                            {"token", Func.PersonInfo.token}
                        });
                        string key311 = "FriendSetNotDisturb" + "|" + e.submitcontent + "|" + e.companyid + "|" + time31;
                        Service.RegisterAckCallBackFun(key311, this.HandleResultManage);
                        byte[] sendbuf311 = Encoding.UTF8.GetBytes(json311);
                        byte[] sendGuid311 = Encoding.UTF8.GetBytes(key311);
                        SendTcpPara item31 = new SendTcpPara(time31, "操作超时");
                        ListSendTcpRequest.Add(item31);
                        Service.Request(8, "FriendsEditApp.friendSet", sendGuid311, Func.PersonInfo.token, sendbuf311);
                        break;
                    case ClickMoreType.ChatGroupNotDisturb:
                        // Group version of the same setting, sent to GroupApp.normalGroupSet with
                        // the group id from submitcontent.
                        currentTime = System.DateTime.Now;
                        string time32 = currentTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        string json312 = JsonConvert.SerializeObject(new Dictionary<string, string>
                        {
                            {"device", Func.LoginType},
                            {"groupId", e.submitcontent},
                            {"notDisturb", e.companyid},
                            {"token", Func.PersonInfo.token}
                        });
                        string key312 = "GroupSetNotDisturb" + "|" + e.submitcontent + "|" + e.companyid + "|" + time32;
                        Service.RegisterAckCallBackFun(key312, this.HandleResultManage);
                        byte[] sendbuf312 = Encoding.UTF8.GetBytes(json312);
                        byte[] sendGuid312 = Encoding.UTF8.GetBytes(key312);
                        SendTcpPara item32 = new SendTcpPara(time32, "操作超时");
                        ListSendTcpRequest.Add(item32);
                        Service.Request(8, "GroupApp.normalGroupSet", sendGuid312, Func.PersonInfo.token, sendbuf312);
                        break; 
                    case ClickMoreType.ChatChatTopper:
                        // Pinning is only local, with no server request. companyid "1" pins the
                        // chat in submitcontent with time33, and any other value unpins it. An
                        // existing ListTop entry keeps its first pin time.
                        currentTime = System.DateTime.Now;
                        string time33 = currentTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        XmlHelper4.UpdateChatTop(Func.GroupAndPersonInfoTabelName, Func.database, e.submitcontent, e.companyid, time33);
                        if (e.companyid == "1")
                        {
                            if (!ListTop.ContainsKey(e.submitcontent))
                            {
                                ListTop.Add(e.submitcontent,time33);
                            }
                        }
                        else
                        {
                            if (ListTop.ContainsKey(e.submitcontent))
                            {
                                ListTop.Remove(e.submitcontent);
                            }
                        }

                        XmlHelper.CommonlyFriend friend12 = CommonlyFriend.Where(item => item.id == e.submitcontent).FirstOrDefault();
                        if (friend12 != null)
                        {
                            lock (CommonlyFriend)
                            {
                                int index = this.CommonlyFriend.IndexOf(friend12);
                                if (index > -1)
                                {
                                    // The cached friend gets the same pin time as ListTop, or an
                                    // empty one when unpinned.
                                    if (e.companyid == "1")
                                    {
                                        CommonlyFriend[index].ChatTopTime = time33;
                                    }
                                    else
                                    {
                                        CommonlyFriend[index].ChatTopTime = "";
                                    }
                                }
                            }
                        }

                        // The selected item is read before SetChatTop and selected again
                        // afterwards, so pinning does not leave a different chat selected.
                        string memid = "";
                        string name1 = "";
                        this.chatListBox1.GetSelectedItem(ref memid, ref name1);
                        chatListBox1.SetChatTop(e.submitcontent, e.companyid, time33);
                        this.chatListBox1.SetSelectedItem(memid);
                        break; 
                    case ClickMoreType.ChatShowPhone:
                        // Friend settings for phone visibility and ppId both go to
                        // FriendsEditApp.friendSet. The friend id comes from submitcontent, and
                        // companyid holds the new value.
                        currentTime = System.DateTime.Now;
                        string time34 = currentTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        string json413 = JsonConvert.SerializeObject(new Dictionary<string, string>
                        {
                            {"device", Func.LoginType},
                            {"memId", Func.PersonInfo.memId},
                            {"friId", e.submitcontent},
                            {"showPhone", e.companyid},
                            {"token", Func.PersonInfo.token}
                        });
                        string key34 = "FriendSetPhone" + "|" + e.submitcontent + "|" + time34;
                        SendTcpPara item34 = new SendTcpPara(time34, "操作超时");
                        ListSendTcpRequest.Add(item34);
                        Service.RegisterAckCallBackFun(key34, HandleResultManage);
                        byte[] sendbuf34 = Encoding.UTF8.GetBytes(json413);
                        byte[] sendGuid34 = Encoding.UTF8.GetBytes(key34);
                        Service.Request(8, "FriendsEditApp.friendSet", sendGuid34, Func.PersonInfo.token, sendbuf34);
                        break;
                    case ClickMoreType.ChatSHowPPid:
                        currentTime = System.DateTime.Now;
                        string time35 = currentTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        string json512 = JsonConvert.SerializeObject(new Dictionary<string, string>
                        {
                            {"device", Func.LoginType},
                            {"memId", Func.PersonInfo.memId},
                            {"friId", e.submitcontent},
                            {"ppId", e.companyid},
                            {"token", Func.PersonInfo.token}
                        });
                        string key35 = "FriendSetPPID" + "|" + e.submitcontent + "|" + time35;
                        Service.RegisterAckCallBackFun(key35, this.HandleResultManage);
                        byte[] sendbuf35 = Encoding.UTF8.GetBytes(json512);
                        byte[] sendGuid35 = Encoding.UTF8.GetBytes(key35);
                        SendTcpPara item35 = new SendTcpPara(time35, "操作超时");
                        ListSendTcpRequest.Add(item35);
                        Service.Request(8, "FriendsEditApp.friendSet", sendGuid35, Func.PersonInfo.token, sendbuf35);
                        break;
                    case ClickMoreType.CreatMorePeopleChat:

                        // submitcontent lists member ids joined by commas, and empty parts are
                        // dropped. For "5,,7," the dialog opens with 5 and 7 already checked.
                        string[] checkedIds = e.submitcontent.Split(',');
                        List<Func.MyFriendInfo> MyFriendInfo21 = CopyMyFriend();
                        List<string> HaveCheckList = new List<string>();
                        if (checkedIds != null)
                        {
                            for (int i = 0; i < checkedIds.Length; i++)
                            {
                                if (!string.IsNullOrEmpty(checkedIds[i]))
                                {
                                    HaveCheckList.Add(checkedIds[i]);
                                }
                            }
                        }
                        if (formvail == null)
                        {
                            formvail = new FormVeil();
                            this.formvail.ClickSend += HandelClickMore;
                            formvail.StartPosition = FormStartPosition.Manual;
                        }

                        if (leftnotice != null && !leftnotice.IsDisposed && leftnotice.Visible)
                        {
                            formvail.Size = new Size(this.Width + leftnotice.Width + HTLEFT, this.Height + 22);
                            formvail.Location = new Point(leftnotice.Location.X, this.Location.Y - 22);
                        }
                        else
                        {
                            formvail.Size = new Size(this.Width, this.Height + 22);
                            formvail.Location = new Point(this.Location.X, this.Location.Y - 22);
                        }
                        formvail.Owner = this;
                        formvail.Show();
                        if (controlQun == null)
                        {
                            controlQun = new BuildGroup("创建多人聊天", AllMyCompany, MyFriendInfo21, MyGroupInfo, CreateComponentType.CreateMorePeopleChat, HaveCheckList, "", ListConcerd);
                            controlQun.ClickSend += HandelClickMore;
                            controlQun.StartPosition = FormStartPosition.Manual;
                        }
                        else
                        {
                            controlQun.Init("创建多人聊天", AllMyCompany, MyFriendInfo21, MyGroupInfo, CreateComponentType.CreateMorePeopleChat, HaveCheckList, "", ListConcerd);
                         }
                        controlQun.Location = new Point(this.Location.X + (this.Width - controlQun.Width) / 2, this.Location.Y + (this.Height - controlQun.Height) / 2);
                        controlQun.Owner = formvail;
                        controlQun.Show();
                        break;

                    case ClickMoreType.OpenGroupInfoCard:
                        // If the card's group name differs from the cached one, the cache is
                        // renamed before the detail slide opens. The entry is found outside
                        // LockCommonlyFriend and renamed inside it.
                        if (e.GroupChatSetPara != null)
                        {
                            string groupid = e.GroupChatSetPara.gid;
                            string groupname = e.GroupChatSetPara.gname;
                            XmlHelper.CommonlyFriend friend1 = CommonlyFriend.Where(item1 => item1.id == groupid).FirstOrDefault();
                            lock (LockCommonlyFriend)
                            {
                                if (friend1 != null)
                                {
                                    if (friend1.name != groupname)
                                    {
                                        var ind = this.CommonlyFriend.IndexOf(friend1);
                                        CommonlyFriend[ind].name = groupname;
                                    }
                                }
                            }
                        }
                        OpenRightSlide("GroupDetailRight", e.GroupInfo, "", "", "", e.GroupChatSetPara);
                        break;
                    case ClickMoreType.CloseRightGroupCard:
                        // Closing the group card uses the same pattern as the other slides: set
                        // Closing, then animate to the right.
                        this.GroupInfo.ShowState = ShowUI.Closing;
                        ShowControl(GroupInfo, true, AnchorStyles.Right);
                        break;
                    case ClickMoreType.DeleteMemberAccordGroupRequest:
                        // Asks for confirmation first. The CommonTiShiKuang dialog carries the
                        // group and member ids and reports back into this handler, where
                        // CloseCommonTiShiKuang sends the delete.
                        string tishi1 = "确定删除该群成员吗?";
                        int tishitype1 = CommonTiShiKuang.TishiType.DeleteMemFromGroup;
                        CommonTiShiKuang c1 = new CommonTiShiKuang(tishi1, tishitype1, e.companyid, e.memid);
                        c1.StartPosition = FormStartPosition.Manual;
                        // The point is computed in client coordinates and converted with
                        // PointToScreen, which centers the dialog on the form's client area.
                        Point strtpoint2 = new Point((this.Width - c1.Width) / 2, (this.Height - c1.Height) / 2);
                        c1.Location = this.PointToScreen(strtpoint2);
                        c1.ClickSend += HandelClickMore;
                        c1.Owner = this;
                        c1.ShowDialog();
                        break;
                    case ClickMoreType.ExitGroupRequest:
                        string tishi2 = "";
                        int tishitype2 = CommonTiShiKuang.TishiType.EndGroup;
                        // A non-empty companyname chooses the disband prompt and EndGroup.
                        // Otherwise the user leaves with ExitGroup. The group id comes from
                        // submitcontent, and the member is the current user.
                        if (!string.IsNullOrEmpty(e.companyname))
                        {
                            tishi2 = "确定解散该群聊吗?";
                            tishitype2 = CommonTiShiKuang.TishiType.EndGroup;
                        }
                        else
                        {
                            tishi2 = "确定退出该群聊吗?";
                            tishitype2 = CommonTiShiKuang.TishiType.ExitGroup;
                        }
                        CommonTiShiKuang c2 = new CommonTiShiKuang(tishi2, tishitype2, e.submitcontent, Func.PersonInfo.memId);
                        c2.StartPosition = FormStartPosition.Manual;
                        Point strtpoint3 = new Point((this.Width - c2.Width) / 2, (this.Height - c2.Height) / 2);
                        c2.Location = this.PointToScreen(strtpoint3);
                        c2.ClickSend += HandelClickMore;
                        c2.Owner = this;
                        c2.ShowDialog();
                        break;

                    case ClickMoreType.CloseCommonTiShiKuang:
                        // Runs after a CommonTiShiKuang confirmation, and DeleteType chooses the
                        // action. The delete-history branch changes only local data; the other
                        // branches send a server request.
                        if (e.DeleteType == CommonTiShiKuang.TishiType.DeleteMessageRecord)
                        {
                            currentTime = System.DateTime.Now;
                            time1 = currentTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
                            string TimeDelete11 = "";
                            // DeleteHistoryRecord returns a time in TimeDelete11, which stays
                            // empty when the history form is not open. The open chat panel is
                            // cleared by comparing the exact name of Panel2's first control.
                            if (history != null && !history.IsDisposed)
                            {
                                history.DeleteHistoryRecord(ref TimeDelete11);
                                if (splitContainer1.Panel2.Controls.Count > 0)
                                {
                                    if (splitContainer1.Panel2.Controls[0].Name == "好友聊天窗口")
                                    {
                                        ((FriendChat)RightPanelForm[PanelName.FriendChat]).DeleteRecord();
                                    }
                                    if (splitContainer1.Panel2.Controls[0].Name == "聊天窗口")
                                    {
                                        ((RobotChat)RightPanelForm[PanelName.RobotChat]).DeleteRecord();
                                    }
                                }
                            }

                            // Robot history: the company's last-message text is cleared in the
                            // cache and in the stored company node. The list item is cleared,
                            // unless the pictureBoxwode tab is selected, in which case the cached
                            // entry is updated instead. Then the robot's records are marked
                            // deleted and removed.
                            if (e.IsRobot)
                            {
                                XmlHelper.CommonlyCompany company = Commonly.Where(item => item.pubActId == e.companyid).FirstOrDefault();
                                string CompanyName1 = "";
                                if (company != null)
                                {
                                    CompanyName1 = company.pubActName;
                                    lock (LockCommonly)
                                    {
                                        int index = Commonly.IndexOf(company);
                                        Commonly[index].chatcontent = "";
                                    }
                                }
                                XmlHelper4.UpdateCommlyCompanyNode(Func.database, Func.MyConcerdCompanyTabelName, e.companyid, "", time1);
                                if (this.SelectedIndex != this.panelleft.Controls.IndexOf(this.pictureBoxwode))
                                {
                                    if (this.InvokeRequired)
                                    {
                                        this.Invoke(new EventHandler(delegate
                                        {
                                            chatListBox1.ClearChatContent(e.robotid);
                                        }));
                                    }
                                    else
                                    {
                                        chatListBox1.ClearChatContent(e.robotid);
                                    }
                                }
                                else
                                {
                                    UpDateCacheCommonly(CompanyName1, e.companyid, time1, "", "1");
                                }

                                XmlHelper4.UpdateDeleteRobotHuiHua(Func.Deletetabelname, Func.database, e.companyid, e.robotid, time1);
                                XmlHelper4.DeleteRecordToCompany(Func.robottabelname, e.companyid, e.robotid, Func.database);
                            }
                            else
                            {
                                // Friend or group history: the cached last message is cleared. The
                                // local records are removed from the group or person table, chosen
                                // by IsQun, and from the history table. type3 is "1" for groups
                                // and "0" for persons.
                                XmlHelper.CommonlyFriend friend0 = CommonlyFriend.Where(item => item.id == e.robotid).FirstOrDefault();
                                if (friend0 != null)
                                {
                                    int index = this.CommonlyFriend.IndexOf(friend0);
                                    CommonlyFriend[index].chatcontent = "";
                                }
                                if (this.InvokeRequired)
                                {
                                    this.Invoke(new EventHandler(delegate
                                    {
                                        chatListBox1.ClearChatContent(e.robotid);
                                    }));
                                }
                                else
                                {
                                    chatListBox1.ClearChatContent(e.robotid);
                                }
                                currentTime = System.DateTime.Now;
                                time1 = currentTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
                                string type3 = "1";
                                if (e.IsQun)
                                {
                                    XmlHelper4.DeleteRecordToGroup(Func.grouptabelname, e.robotid, Func.database);
                                }
                                else
                                {
                                    type3 = "0";
                                    XmlHelper4.DeleteRecordToPerson(Func.persontabelname, e.robotid, Func.database);
                                }
                                XmlHelper4.DeltePersonOrGroupHistory(Func.GroupAndPersonInfoTabelName, Func.database, e.robotid);

                                if (!string.IsNullOrEmpty(TimeDelete11))//这里比删除的时间早，因为后台会发送删除之前的记录，如果晚了会重新插入好友聊天的历史记录
                                {
                                    // Example: a returned time of 12:00:00.999 gives 12:00:01.000
                                    // after adding 1 ms, and that value is then stored by both
                                    // updates below.
                                    currentTime = Convert.ToDateTime(TimeDelete11);
                                    currentTime = currentTime.AddMilliseconds(1);
                                    time1 = currentTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
                                }

                                // The delete marker and the break record both use the same time1,
                                // so either the current time or one millisecond after the history
                                // form's time.
                                XmlHelper4.UpdateDeleteHuiHua(Func.Deletetabelname, Func.database, e.robotid, false, e.IsQun, time1);
                                XmlHelper4.UpdateBreakRecord(Func.LoginTableName, Func.database, e.robotid, type3, time1, true);


                            }
                        }
                        else if(e.DeleteType==CommonTiShiKuang.TishiType.DeleteFriend)
                        {
                            ((Form)sender).Close();
                            ShowCommonJiaZaiKuang();
                             currentTime = System.DateTime.Now;
                             time1 = currentTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
                            string json21 = JsonConvert.SerializeObject(new Dictionary<string, string>
                            {
                                {"device", Func.LoginType},
                                {"friId", e.robotid},
                                {"token", Func.PersonInfo.token}
                            });
                            byte[] sendbuf21 = Encoding.UTF8.GetBytes(json21);
                            string key2 = "DeleteFriend" + "|" + time1;
                            Service.RegisterAckCallBackFun(key2, this.HandleResultManage);
                            byte[] sendGuid21 = Encoding.UTF8.GetBytes(key2);
                            SendTcpPara item211 = new SendTcpPara(time1, "操作超时");
                            ListSendTcpRequest.Add(item211);
                            Service.Request(8, "FriendsEditApp.DeleteFriend", sendGuid21, Func.PersonInfo.token, sendbuf21);
                        }
                        else if (e.DeleteType == CommonTiShiKuang.TishiType.EndGroup|| e.DeleteType == CommonTiShiKuang.TishiType.ExitGroup)
                        {
                            // Disband and leave share the request GroupApp.existGroup2 and the key
                            // "ManagerExitGroup|<groupid>|<time>". The group detail slide is
                            // closed first.
                            currentTime = System.DateTime.Now;
                            time1 = currentTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
                            GroupInfo.ShowState = ShowUI.Closing;
                            ShowControl(GroupInfo, true, AnchorStyles.Right);
                            string groupid = e.companyid;
                            string key5 = "ManagerExitGroup" + "|" + e.companyid + "|" + time1;
                            Service.RegisterAckCallBackFun(key5, HandleResultManage);
                            string json5 = JsonConvert.SerializeObject(new Dictionary<string, string>
                            {
                                {"device", Func.LoginType},
                                {"groupId", groupid},
                                {"token", Func.PersonInfo.token}
                            });
                            byte[] sendbuf5 = Encoding.UTF8.GetBytes(json5);
                            byte[] sendGuid5 = Encoding.UTF8.GetBytes(key5);
                            SendTcpPara item5 = new SendTcpPara(time1, "操作超时");
                            ListSendTcpRequest.Add(item5);
                            Service.Request(8, "GroupApp.existGroup2", sendGuid5, Func.PersonInfo.token, sendbuf5);
                        }
                        else if (e.DeleteType == CommonTiShiKuang.TishiType.DeleteMemFromGroup)
                        {
                            // Removing a member uses GroupApp.groupMemberEdit with an empty
                            // addMemIds and the member in delMemIds. Adding members below uses the
                            // same call the other way round.
                            currentTime = System.DateTime.Now;
                            time1 = currentTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
                            GroupInfo.ShowState = ShowUI.Closing;
                            ShowControl(GroupInfo, true, AnchorStyles.Right);
                            string json5 = JsonConvert.SerializeObject(new Dictionary<string, string>
                            {
                                {"device", Func.LoginType},
                                {"addMemIds", ""},
                                {"delMemIds",e.memid},
                                {"groupId", e.companyid},
                                {"token", Func.PersonInfo.token}
                            });
                            string key5 = "DeleteGroupMember" + "|" + time1;
                            Service.RegisterAckCallBackFun(key5, HandleResultManage);
                            byte[] sendbuf5 = Encoding.UTF8.GetBytes(json5);
                            byte[] sendGuid5 = Encoding.UTF8.GetBytes(key5);
                            SendTcpPara item5 = new SendTcpPara(time1, "操作超时");
                            ListSendTcpRequest.Add(item5);
                            Service.Request(8, "GroupApp.groupMemberEdit", sendGuid5, Func.PersonInfo.token, sendbuf5);
                        }

                        break;
                    case ClickMoreType.ShowTiShiContent:
                        ShowTiShiContent(e.submitcontent, true);
                        break;
                    case ClickMoreType.ModifyGroupName:
                        // Renames a group via GroupApp.groupSetting with key "name". The group id
                        // is memid and the new name is submitcontent.
                        currentTime = System.DateTime.Now;
                         time1 = currentTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        string json6 = JsonConvert.SerializeObject(new Dictionary<string, string>
                        {
                            {"device", Func.LoginType},
                            {"groupId", e.memid},
                            {"token", Func.PersonInfo.token},
                            {"key", "name"},
                            {"value", e.submitcontent}
                        });
                        string key6 = "SetGroupName" + "|" + e.memid + "|" + time1;
                        Service.RegisterAckCallBackFun(key6, this.HandleResultManage);
                        byte[] sendbuf6 = Encoding.UTF8.GetBytes(json6);
                        byte[] sendGuid6 = Encoding.UTF8.GetBytes(key6);
                        SendTcpPara item6 = new SendTcpPara(time1, "操作超时");
                        ListSendTcpRequest.Add(item6);
                        Service.Request(8, "GroupApp.groupSetting", sendGuid6, Func.PersonInfo.token, sendbuf6);
                        break;

                    case ClickMoreType.AddNewMemberToGroup:
                        HideAllSlideForm();
                        HideLoadingForm();
                        // Members already in the group are passed as checked, so the dialog can
                        // tell them apart. e.GroupInfo.groupid is read unconditionally, so a null
                        // GroupInfo throws into the outer catch.
                        List<Func.MyFriendInfo> MyFriendInfo = CopyMyFriend();
                        List<string> HaveCheckList2 = new List<string>();
                        if (e.GroupInfo != null)
                        {
                            foreach (string item in e.GroupInfo.Groupmemeber.Keys)
                            {
                                HaveCheckList2.Add(item);
                            }
                        }

                        if (formvail == null)
                        {
                            formvail = new FormVeil();
                            this.formvail.ClickSend += HandelClickMore;
                            formvail.StartPosition = FormStartPosition.Manual;
                        }

                        if (leftnotice != null && !leftnotice.IsDisposed && leftnotice.Visible)
                        {
                            formvail.Size = new Size(this.Width + leftnotice.Width + HTLEFT, this.Height + 22);
                            formvail.Location = new Point(leftnotice.Location.X, this.Location.Y - 22);
                        }
                        else
                        {
                            formvail.Size = new Size(this.Width, this.Height + 22);
                            formvail.Location = new Point(this.Location.X, this.Location.Y - 22);
                        }
                        formvail.Owner = this;
                        formvail.Show();
                        if (controlQun == null)
                        {
                            controlQun = new BuildGroup("添加新成员", AllMyCompany, MyFriendInfo, MyGroupInfo, CreateComponentType.AddNewMemberToGroup, HaveCheckList2, e.GroupInfo.groupid, ListConcerd);
                            controlQun.ClickSend += HandelClickMore;
                            controlQun.StartPosition = FormStartPosition.Manual;
                            controlQun.Location = new Point(this.Location.X + (this.Width - controlQun.Width) / 2, this.Location.Y + (this.Height - controlQun.Height) / 2);
                        }
                        else
                        {
                            controlQun.Init("添加新成员", AllMyCompany, MyFriendInfo, MyGroupInfo, CreateComponentType.AddNewMemberToGroup, HaveCheckList2, e.GroupInfo.groupid, ListConcerd);
                        }
                        controlQun.Location = new Point(this.Location.X + (this.Width - controlQun.Width) / 2, this.Location.Y + (this.Height - controlQun.Height) / 2);
                        controlQun.Owner = formvail;
                        controlQun.Show();
                        break;

                    case ClickMoreType.AddNewMemberToGroupRequest:
                        // Adding members sends the ids from submitcontent for the group in memid.
                        // The group detail slide is then animated with ShowControl.
                        if (formvail != null && !formvail.IsDisposed)
                        {
                            formvail.Hide();
                        }
                        string json7 = JsonConvert.SerializeObject(new Dictionary<string, string>
                        {
                            {"device", Func.LoginType},
                            {"addMemIds", e.submitcontent},
                            {"delMemIds", ""},
                            {"groupId", e.memid},
                            {"token", Func.PersonInfo.token}
                        });
                         currentTime = System.DateTime.Now;
                        string time7 = currentTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        string key7 = "AddMemberToGroup" + "|" + time7;
                        Service.RegisterAckCallBackFun(key7, this.HandleResultManage);
                        byte[] sendbuf7 = Encoding.UTF8.GetBytes(json7);
                        byte[] sendGuid7 = Encoding.UTF8.GetBytes(key7);
                        SendTcpPara item7 = new SendTcpPara(time7, "操作超时");
                        ListSendTcpRequest.Add(item7);
                        Service.Request(8, "GroupApp.groupMemberEdit", sendGuid7, Func.PersonInfo.token, sendbuf7);

                        ShowControl(GroupInfo, true, AnchorStyles.Right);
                        break;


                    case ClickMoreType.AddFriendRequest:
                        ((Form)sender).Close();
                        // Every pending entry for this memId is removed before a fresh
                        // WaitingAccept entry is added, so the list keeps at most one entry per
                        // person.
                        Func.NewFriendInfo newFriend = NewFriendInfo.Where(item => item.memid == e.personinfo.memId).FirstOrDefault();
                        while (newFriend != null)
                        {
                            NewFriendInfo.Remove(newFriend);
                            newFriend = NewFriendInfo.Where(item => item.memid == e.personinfo.memId).FirstOrDefault();
                        }
                        currentTime = System.DateTime.Now;
                        string time8 = currentTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        newFriend = new Func.NewFriendInfo(ChatListItem.NewFriendStatus.WaitingAccept, e.personinfo.NickName, e.personinfo.memId, e.personinfo.memId, "", time8);
                        NewFriendInfo.Add(newFriend);
                        string ppidnew ="0";
                        string ppNam = "";
                        string showphone = "0";
                        // With ShowPPID set, the company sent is the one in AllMyCompany whose
                        // ppId equals the user's own. If there is none, or ShowPPID is off, ppId
                        // is "0" and the name is empty.
                        if (e.personinfo.ShowPPID)
                        {
                            Func.PersonInAllCompany comp1 = AllMyCompany.Where(item1 => item1.ppId == Func.PersonInfo.ppId).FirstOrDefault();
                            if (comp1 != null)
                            {
                                ppidnew = comp1.ppId;
                                ppNam = comp1.companyName;
                            }
                        }
                        if (e.personinfo.ShowPhone)
                        {
                            showphone = "1";
                        }
                        string json8 = JsonConvert.SerializeObject(new Dictionary<string, string>
                        {
                            {"device", Func.LoginType}, 
                            {"friId", e.personinfo.memId},
                            {"applyMsg", e.submitcontent }, 
                            {"token", Func.PersonInfo.token},
                            { "ppId",ppidnew},
                            {"ppName",ppNam},
                            {"showPhone",showphone}
                        });
                        byte[] sendbuf8 = Encoding.UTF8.GetBytes(json8);
                        // The new-friend panel is refreshed only when the request came from a
                        // FriendPersonCard, the contacts tab is selected and item "3" is the
                        // selected entry. addtime strings share the fixed format used here, so
                        // sorting them as strings in descending order puts the newest first.
                        if (sender.GetType().ToString().Contains("FriendPersonCard") && this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxtongxunlu))
                        {
                            string itemselected = chatListBox1.GetSelectedItem();
                            if (!string.IsNullOrEmpty(itemselected) && itemselected == "3")
                            {
                                if (NewFriendInfo != null && NewFriendInfo.Count > 0)
                                {
                                    NewFriendInfo = NewFriendInfo.OrderByDescending(item14 => item14.addtime).ToList();
                                }
                                UpdateUIRightTongXunLu(PanelName.NewFriend);
                                this.NewFriendWeiDu.Clear();
                            }
                        }
                        ShowCommonJiaZaiKuang();

                        currentTime = System.DateTime.Now;
                        string time9 = currentTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        string key8 = "AddFriend" + "|" + time9;
                        byte[] sendGuid8 = Encoding.UTF8.GetBytes(key8);
                        Service.RegisterAckCallBackFun(key8, this.HandleResultManage);
                        SendTcpPara item8 = new SendTcpPara(time9, "操作超时");
                        ListSendTcpRequest.Add(item8);
                        Service.Request(8, "AddFriendsApp.applyToFri", sendGuid8, Func.PersonInfo.token, sendbuf8);

                        break;


                    case ClickMoreType.AgreeAddFriend:
                        // Accepting a request echoes its msgid and the friend id. Both go into the
                        // key "AgreeAddFriend|<time>|<memId>|<msgid>".
                        ShowCommonJiaZaiKuang();
                        string msgid = e.personinfo.msgid;
                         currentTime = System.DateTime.Now;
                         time9 = currentTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        string json9 = JsonConvert.SerializeObject(new Dictionary<string, string>
                        {
                            {"device", Func.LoginType}, 
                            {"msgId", msgid}, 
                            {"token", Func.PersonInfo.token}, 
                            {"friId", e.personinfo.memId}
                        });
                        byte[] sendbuf9 = Encoding.UTF8.GetBytes(json9);
                        string key9 = "AgreeAddFriend" + "|" + time9 + "|" + e.personinfo.memId + "|" + msgid;
                        Service.RegisterAckCallBackFun(key9, this.HandleResultManage);
                        byte[] sendGuid9 = Encoding.UTF8.GetBytes(key9);
                        SendTcpPara item9 = new SendTcpPara(time9, "操作超时");
                        ListSendTcpRequest.Add(item9);
                        Service.Request(8, "AddFriendsApp.addfri", sendGuid9, Func.PersonInfo.token, sendbuf9);
                        break;

                    case ClickMoreType.IngoreAddFriend:
                        // The add message id is captured before any change. A non-temporary entry
                        // is then removed from the cache, while a temporary one stays but loses
                        // its addfriendmsgid.
                        string memid2 = e.personinfo.memId;
                        XmlHelper.CommonlyFriend friend2 = CommonlyFriend.Where(item => item.id == memid2).FirstOrDefault();
                        string addmsgid2 = friend2 != null ? friend2.addfriendmsgid : "";
                        if (!e.IsTemp)
                        {
                            if (friend2 != null)
                            {
                                CommonlyFriend.Remove(friend2);
                            }
                        }
                        else
                        {
                            int commonlyIndex = this.CommonlyFriend.IndexOf(friend2);
                            if (commonlyIndex != -1)
                            {
                                CommonlyFriend[commonlyIndex].addfriendmsgid = "";
                            }
                        }
                        // Only on the messages tab, and only for a non-temporary entry, is the
                        // ignore stored and the list rebuilt. If the ignored chat was selected,
                        // the right panel is emptied.
                        if (this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxxiaoxi))
                        {
                            string selecteditem = chatListBox1.GetSelectedItem();
                            if (!e.IsTemp)
                            {
                                XmlHelper4.IngoreAddFriend(Func.GroupAndPersonInfoTabelName, Func.database, memid2);
                                this.InitCommonlyFriend(this.CommonlyFriend);

                                if (!string.IsNullOrEmpty(selecteditem) && selecteditem == memid2)
                                {
                                    splitContainer1.Panel2.Controls.Clear();
                                }
                            }

                        }
                        // The left panel and the latest-news table show the request as declined
                        // with the literal status text, for the message id captured earlier.
                        if (leftnotice != null && !leftnotice.IsDisposed)
                        {
                            leftnotice.UpdateAddFriendState(e.personinfo.memId, addmsgid2, "已拒绝");
                            XmlHelper4.UpdateAddFriendStateRecord(Func.LatestNews, Func.database, "0", e.personinfo.memId, "已拒绝", addmsgid2);
                        }
                        break;

                    case ClickMoreType.OpenCreateGroup:
                        List<Func.MyFriendInfo> MyFriendInfo1 = CopyMyFriend();
                        if (formvail == null)
                        {
                            formvail = new FormVeil();
                            this.formvail.ClickSend += HandelClickMore;
                            formvail.StartPosition = FormStartPosition.Manual;
                        }

                        if (leftnotice != null && !leftnotice.IsDisposed && leftnotice.Visible)
                        {
                            formvail.Size = new Size(this.Width + leftnotice.Width + HTLEFT, this.Height + 22);
                            formvail.Location = new Point(leftnotice.Location.X, this.Location.Y - 22);
                        }
                        else
                        {
                            formvail.Size = new Size(this.Width, this.Height + 22);
                            formvail.Location = new Point(this.Location.X, this.Location.Y - 22);
                        }
                        formvail.Owner = this;
                        formvail.Show();
                        // The user's own id is always pre-checked in the create-group dialog.
                        List<string> havecheckList = new List<string>();
                        havecheckList.Add(Func.PersonInfo.memId);
                        if (controlQun == null)
                        {
                            controlQun = new BuildGroup("创建群聊", AllMyCompany, MyFriendInfo1, MyGroupInfo, CreateComponentType.OpenCreateGroup, havecheckList, "", ListConcerd);
                            controlQun.ClickSend += HandelClickMore;
                            controlQun.StartPosition = FormStartPosition.Manual;
                        }
                        else
                        {
                            controlQun.Init("创建群聊", AllMyCompany, MyFriendInfo1, MyGroupInfo, CreateComponentType.OpenCreateGroup, havecheckList, "", ListConcerd);
                        }
                        controlQun.StartPosition = FormStartPosition.Manual;
                        controlQun.Location = new Point(this.Location.X + (this.Width - controlQun.Width) / 2, this.Location.Y + (this.Height - controlQun.Height) / 2);
                        controlQun.Owner = formvail;
                        controlQun.Show();
                        break;
                    case ClickMoreType.OpenPhoneDownload:
                        if (formvail == null)
                        {
                            formvail = new FormVeil();
                            this.formvail.ClickSend += HandelClickMore;
                            formvail.StartPosition = FormStartPosition.Manual;
                        }

                        if (leftnotice != null && !leftnotice.IsDisposed && leftnotice.Visible)
                        {
                            formvail.Size = new Size(this.Width + leftnotice.Width + HTLEFT, this.Height + 22);
                            formvail.Location = new Point(leftnotice.Location.X, this.Location.Y - 22);
                        }
                        else
                        {
                            formvail.Size = new Size(this.Width, this.Height + 22);
                            formvail.Location = new Point(this.Location.X, this.Location.Y - 22);
                        }
                        formvail.Owner = this;
                        formvail.Show();

                        // Centers a DownPicForm sized 231 by 230 on the main form. With Width 800
                        // its left edge is Left + 284.
                        Point p = new Point(this.Left + (this.Width - 231) / 2, this.Top + (this.Height - 230) / 2);
                        DownPicform = new DownPicForm(p);
                        this.DownPicform.ClickSend += HandelClickMore;
                        this.DownPicform.Show();
                        break;

                    case ClickMoreType.FormVeilClick:
                        // A click on the veil hides the veil and whichever of DownPicForm and the
                        // shared BuildGroup dialog is showing. The forms are hidden, not closed,
                        // so the cases above can reuse them.
                        this.formvail.Hide();
                        if (this.DownPicform != null && this.DownPicform.Visible&&!this.DownPicform.IsDisposed)
                        {
                            this.DownPicform.Hide();
                        }
                        if (this.controlQun != null && this.controlQun.Visible && !this.controlQun.IsDisposed)
                        {
                            this.controlQun.Hide();
                        }
                        break;
                    case ClickMoreType.CreateGroupChat:
                        currentTime = System.DateTime.Now;
                         time1 = currentTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        if (formvail != null && !formvail.IsDisposed)
                        {
                            formvail.Hide();
                        }
                        
                     
                        // Group creation sends groupId "0" with the chosen member ids from
                        // submitcontent to GroupApp.addGroupMember.
                        string json10 = JsonConvert.SerializeObject(new Dictionary<string, string>
                        {
                            {"device", Func.LoginType},
                            {"groupId", "0"},
                            {"friIds", e.submitcontent},
                            {"token", Func.PersonInfo.token}
                        });
                        string key10 = "CreateGroup" + "|" + time1;
                        Service.RegisterAckCallBackFun(key10, this.HandleResultManage);
                        byte[] sendbuf10 = Encoding.UTF8.GetBytes(json10);
                        byte[] sendGuid10 = Encoding.UTF8.GetBytes(key10);
                        SendTcpPara item10 = new SendTcpPara(time1, "操作超时");
                        ListSendTcpRequest.Add(item10);
                        Service.Request(8, "GroupApp.addGroupMember", sendGuid10, Func.PersonInfo.token, sendbuf10);

                        break;

                    case ClickMoreType.ClickPersonHeadImage:
                        ShowCommonJiaZaiKuang();
                        // A head-image click queues a ClickPersonHeadImage lookup for memid behind
                        // the loading box.
                        QueryPara par2 = new QueryPara();
                        par2.pubActId = e.memid;
                        par2.SearchType11 = SearchQueryType.ClickPersonHeadImage;
                        Task.Enqueue(par2);
                        break;
                    case ClickMoreType.SendMessage:
                        bool send = true;
                        // The group detail slide is hidden first. Nothing else happens when the
                        // messages tab is selected and that chat is already the selected one.
                        if (GroupInfo != null && !GroupInfo.IsDisposed)
                        {
                            if (GroupInfo.Visible)
                            {
                                if (this.InvokeRequired)
                                {
                                    this.Invoke(new EventHandler(delegate
                                    {
                                        GroupInfo.Hide();
                                    }));
                                }
                                else
                                {
                                    GroupInfo.Hide();
                                }
                            }
                        }
                        if (this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxxiaoxi))
                        {
                            string chagnyong1 = chatListBox1.GetSelectedItem();
                            if (!string.IsNullOrEmpty(chagnyong1) && chagnyong1 == e.personinfo.memId)
                            {
                                send = false;
                            }
                        }
                        if (send)
                        {
                            #region 
                            var item = e.personinfo;
                             currentTime = System.DateTime.Now;
                            string time12 = currentTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
                            string NotDisturb = "0";
                            // NotDisturb becomes "1" when the person is in ListConcerd.
                            if (ListConcerd.Where(item1 => item1.memId == e.personinfo.memId).FirstOrDefault() != null)
                            {
                                NotDisturb = "1";
                            }
                            // Temporary and normal chats are stored through different updates,
                            // both with a single space as content and time12 as the time.
                            if (e.IsTemp)
                            {
                                XmlHelper4.UpdateTempCommonlyFriend(Func.GroupAndPersonInfoTabelName, Func.database, item.memId, " ", time12);
                            }
                            else
                            {
                                XmlHelper4.UpdateCommonyFriend(Func.GroupAndPersonInfoTabelName, Func.database, item.memId, " ", time12);
                            }
                            int chagnyong4 = panelleft.Controls.IndexOf(this.pictureBoxxiaoxi);
                            UpdateLeftButton(chagnyong4);
                            string friend1 = item.memId;
                            if (this.form != null)
                            {
                                this.form.UpdateItemView();
                            }
                            // A chat that is pinned in ListTop keeps its original pin time,
                            // written back to the table.
                            if (ListTop.ContainsKey(friend1))
                            {
                                string time21 = ListTop[friend1];
                                XmlHelper4.UpdateChatTop(Func.GroupAndPersonInfoTabelName, Func.database, friend1, "1", time21);
                            }

                            // If the person has unread messages, they are marked read and the left
                            // button refreshed. The messages icon then shows the unread or plain
                            // image depending on whether FriendWeiDuList still has entries.
                            if (this.FriendWeiDuList.ContainsKey(e.personinfo.memId))
                            {
                                UpdateWeiDuFriendList(e.personinfo.memId, true);
                                UpdateLeftButton(this.SelectedIndex);
                            }
                            if (this.InvokeRequired)
                            {
                                this.Invoke(new EventHandler(delegate
                                {
                                    if (FriendWeiDuList != null && FriendWeiDuList.Count > 0)
                                    {
                                        this.pictureBoxxiaoxi.Image = solnotra.Properties.Resources.xiao_xi_wei_du_3;
                                    }
                                    else
                                    {
                                        this.pictureBoxxiaoxi.Image = solnotra.Properties.Resources.xiao_xi_3;
                                    }
                                }));
                            }
                            else
                            {
                                if (FriendWeiDuList != null && FriendWeiDuList.Count > 0)
                                {
                                    this.pictureBoxxiaoxi.Image = solnotra.Properties.Resources.xiao_xi_wei_du_3;
                                }
                                else
                                {
                                    this.pictureBoxxiaoxi.Image = solnotra.Properties.Resources.xiao_xi_3;
                                }
                            }
                            // A non-empty note is shown in place of the nickname.
                            string name = e.personinfo.NickName;
                            if (!string.IsNullOrEmpty(e.personinfo.note))
                            {
                                name = e.personinfo.note;
                            }
                            string chagnyong2 = "";
                            // The last message text and the disturb flag are taken from the cached
                            // friend only when it has a pending @ marker. Otherwise empty text and
                            // "0" are used.
                            XmlHelper.CommonlyFriend friend11 = CommonlyFriend.Where(item1 => item1.id == e.personinfo.memId).FirstOrDefault();
                            string yewuweidu = "0";
                            if (friend11 != null)
                            {
                                if (!string.IsNullOrEmpty(friend11.AtItem))
                                {
                                    chagnyong2 = friend11.chatcontent;
                                    yewuweidu = friend11.NotDisturb ? "1" : "0";

                                }
                            }
                            this.UpDateCommonlyFrinend(name, e.personinfo.memId, chagnyong2, false, time12, e.IsQun, e.IsTemp, yewuweidu, NotDisturb);
                            string msgid1 = "";
                            string atmsgid = "";
                            string atsendername = "";
                            string atchatcontent = "";
                            string atsender1 = "";
                            // The @ details read here are passed to FriendChat.Init, so the chat
                            // can open at the pending mention.
                            XmlHelper.CommonlyFriend tempfriend12 = CommonlyFriend.Where(item1 => item1.id == e.personinfo.memId).FirstOrDefault();
                            if (tempfriend12 != null)
                            {
                                msgid1 = tempfriend12.addfriendmsgid;
                                if (!string.IsNullOrEmpty(tempfriend12.AtItem))
                                {
                                    atmsgid = tempfriend12.AtItem;
                                    atsendername = tempfriend12.atsendername;
                                    atchatcontent = tempfriend12.atchatcontent;
                                    atsender1 = tempfriend12.atsender;
                                }
                            }
                            if (this.InvokeRequired)
                            {
                                this.Invoke(new EventHandler(delegate
                                {
                                    ((FriendChat)RightPanelForm[PanelName.FriendChat]).Init(e.personinfo.memId, name, msgid1, e.IsQun, e.personinfo.NickName, e.IsTemp, "",null, atmsgid, atsender1, atsendername, atchatcontent);

                                    // Panel2 is emptied before the friend panel is added, so
                                    // exactly one view is shown on the right.
                                    splitContainer1.Panel2.Controls.Clear();
                                    splitContainer1.Panel2.Controls.Add(RightPanelForm[PanelName.FriendChat]);
                                }));
                            }
                            else
                            {
                                ((FriendChat)RightPanelForm[PanelName.FriendChat]).Init(e.personinfo.memId, name, msgid1, e.IsQun, e.personinfo.NickName, e.IsTemp, "",null, atmsgid, atsender1, atsendername, atchatcontent);
                                splitContainer1.Panel2.Controls.Clear();
                                splitContainer1.Panel2.Controls.Add(RightPanelForm[PanelName.FriendChat]);
                            }
                            // LastChoice records the opened chat's member id.
                            LastChoice.SelectedMemid = e.personinfo.memId;
                         
                            #endregion
                        }

                        break;
                    case ClickMoreType.ViewPersonalInfo:
                        HideLoadingForm();
                        // The card's company choices are the user's companies plus one final
                        // literal entry.
                        List<string> comList = new List<string>();
                        if (AllMyCompany != null && AllMyCompany.Count > 0)
                        {
                            for (int i = 0; i < AllMyCompany.Count; i++)
                            {
                                comList.Add(AllMyCompany[i].companyName);
                            }
                        }
                        comList.Add("不显示企业信息");
                        // The state is Normal unless the person is not a friend, is not the user,
                        // and IsTemp is set. Only that combination gives Departmen.
                        FriendPersonCard.CardState state = FriendPersonCard.CardState.Normal;
                        if (e.personinfo.IsFriend)
                        {
                            state = FriendPersonCard.CardState.Normal;
                        }
                        else
                        {
                            if (e.personinfo.memId == Func.PersonInfo.memId)
                            {
                                state = FriendPersonCard.CardState.Normal;
                            }
                            else
                            {
                                if (e.IsTemp)
                                {
                                    state = FriendPersonCard.CardState.Departmen;
                                }
                            }
                        }
                        if (e.UpdateHeadImage)
                        {
                            UpdateFriendImg(e.personinfo.memId);
                        }
                        // If the person's company is also one of the user's companies, the card's
                        // info is marked isConcern "1" before ShowCard reads it.
                        if (e.PersonInEnterpriseInfo != null && !string.IsNullOrEmpty(e.PersonInEnterpriseInfo.companyid))
                        {
                           
                            string ppidnew2 = e.PersonInEnterpriseInfo.companyid;
                            Func.PersonInAllCompany comp1 = AllMyCompany.Where(item => item.ppId == ppidnew2).FirstOrDefault();
                            if (comp1 != null)
                            {
                                e.PersonInEnterpriseInfo.isConcern = "1";
                            }
                        }
                        ShowCard(e.personinfo, comList, e.HaveViewMingPian, e.personinfo.note, e.PersonInEnterpriseInfo, state);
                        
                        break;

                    case ClickMoreType.ClearRobotCache:
                        // Clears the robot caches. Then the robot chat views are emptied, and the
                        // list and right panel are reset only when the pictureBoxchangyong tab is
                        // selected. The tab image uses the variant for the selected or unselected
                        // state.
                        Commonly.Clear();
                        YeWuQuanWeiDuList.Clear();
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new EventHandler(delegate
                            {
                                leftnotice.ClearRobotChat();
                            }));
                        }
                        else
                        {
                            leftnotice.ClearRobotChat();
                        }
                        ((RobotChat)RightPanelForm[PanelName.RobotChat]).DeleteRecord();
                        if (this.SelectedIndex == panelleft.Controls.IndexOf(this.pictureBoxchangyong))
                        {
                            if (this.InvokeRequired)
                            {
                                this.Invoke(new EventHandler(delegate
                                {
                                    chatListBox1.Items.Clear();
                                    Control cvt = RightPanelForm[PanelName.CompanyLogo];
                                    splitContainer1.Panel2.Controls.Clear();
                                    splitContainer1.Panel2.Controls.Add(cvt);
                                    this.pictureBoxchangyong.Image = solnotra.Properties.Resources.ye_wu_quan_3;
                                }));
                            }
                            else
                            {
                                chatListBox1.Items.Clear();
                                Control cvt = RightPanelForm[PanelName.CompanyLogo];
                                splitContainer1.Panel2.Controls.Clear();
                                splitContainer1.Panel2.Controls.Add(cvt);
                                this.pictureBoxchangyong.Image = solnotra.Properties.Resources.ye_wu_quan_3;
                            }
                        }
                        else
                        {
                            if (this.InvokeRequired)
                            {
                                this.Invoke(new EventHandler(delegate
                                {
                                    this.pictureBoxchangyong.Image = solnotra.Properties.Resources.ye_wu_quan_1;
                                }));
                            }
                            else
                            {
                                pictureBoxchangyong.Image = solnotra.Properties.Resources.ye_wu_quan_1;
                            }
                        }
                        break;
                    case ClickMoreType.ClearPersonCache:
                        // Clears the person caches, the cached friends under LockCommonlyFriend,
                        // and the unread and new-friend lists. On the contacts tab the left panel
                        // and item "3" are refreshed. The messages list is reset when its tab is
                        // selected, and the messages image is updated either way.
                        lock (LockCommonlyFriend)
                        {
                            CommonlyFriend.Clear();
                        }
                       
                        FriendWeiDuList.Clear();
                        NewFriendInfo.Clear();
                        NewFriendWeiDu.Clear();
                        if (this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxtongxunlu))
                        {
                            string itemselected = chatListBox1.GetSelectedItem();
                            if (!string.IsNullOrEmpty(itemselected) && itemselected == "3")
                            {
                                UpdateUIRightTongXunLu(PanelName.NewFriend);
                            }
                            if (this.InvokeRequired)
                            {
                                this.Invoke(new EventHandler(delegate
                                {
                                    leftnotice.ClearPersonChat();
                                    chatListBox1.UpdateFriendWeiDuInfo("3");
                                    this.pictureBoxtongxunlu.Image = solnotra.Properties.Resources.tong_xun_lu_1;
                                }));
                            }
                            else
                            {
                                leftnotice.ClearPersonChat();
                                chatListBox1.UpdateFriendWeiDuInfo("3");
                                this.pictureBoxtongxunlu.Image = solnotra.Properties.Resources.tong_xun_lu_1;
                            }
                        }

                        ((FriendChat)RightPanelForm[PanelName.FriendChat]).DeleteRecord();
                        if (this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxxiaoxi))
                        {
                            if (this.InvokeRequired)
                            {
                                this.Invoke(new EventHandler(delegate
                                {
                                    chatListBox1.Items.Clear();
                                    Control cvt = RightPanelForm[PanelName.CompanyLogo];
                                    splitContainer1.Panel2.Controls.Clear();
                                    splitContainer1.Panel2.Controls.Add(cvt);
                                    this.pictureBoxxiaoxi.Image = solnotra.Properties.Resources.xiao_xi_3;
                                }));
                            }
                            else
                            {
                                chatListBox1.Items.Clear();
                                Control cvt = RightPanelForm[PanelName.CompanyLogo];
                                splitContainer1.Panel2.Controls.Clear();
                                splitContainer1.Panel2.Controls.Add(cvt);
                                pictureBoxxiaoxi.Image = solnotra.Properties.Resources.xiao_xi_3;
                            }
                        }
                        else
                        {
                            if (this.InvokeRequired)
                            {
                                this.Invoke(new EventHandler(delegate
                                {
                                    pictureBoxxiaoxi.Image = solnotra.Properties.Resources.xiao_xi_1;
                                }));
                            }
                            else
                            {
                                pictureBoxxiaoxi.Image = solnotra.Properties.Resources.xiao_xi_1;
                            }
                        }
                        break;
                    case ClickMoreType.ExitLogin:
                        // When ExitRemoteApp returns false, logout stops here and nothing else
                        // changes.
                        if (!ExitRemoteApp())
                        {return;}
                        if (Func.websocket != null && Func.websocket.IsAlive) { try { Func.websocket.Close(); } catch { } }

                        // Auto-login is switched off and a new copy of the program is started
                        // before this one hides and exits, so the next launch goes through login.
                        XmlHelper.UpdateAutoLogin(Func.SettingTablename, Func.databasecfg);
                        Process.Start(Path.Combine(Func.SOLNOTRAExePath, "SOLNOTRA.exe"), "");
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new EventHandler(delegate
                            {
                                this.Hide();
                                HideAllSlideForm();
                                HideLoadingForm();
                                if (leftnotice != null && !leftnotice.IsDisposed)
                                {
                                    leftnotice.Hide();
                                }
                            }));
                        }
                        else
                        {
                            this.Hide();
                            HideAllSlideForm();
                            HideLoadingForm();
                            if (leftnotice != null && !leftnotice.IsDisposed)
                            {
                                leftnotice.Hide();
                            }
                        }
                        // An active remote session that this user controls is ended through
                        // OwnerTeminateHelp. Failures there are logged and do not stop the exit.
                        if (Func.ConnectRemoteServer)
                        {
                            try
                            {
                                if (!string.IsNullOrEmpty(Func.RemoteID) && Func.Control)
                                {
                                    if (Func.remoteform != null && !Func.remoteform.IsDisposed)
                                    {
                                        Func.remoteform.OwnerTeminateHelp();
                                    }
                                }
                            }
                            catch(Exception te)
                            {
                                if (Func.LogErrorWrite)
                                {
                                    DateTime currentTime1 = System.DateTime.Now;
                                    Log.ErrorWrite(currentTime1.ToString("HH:mm:ss") + "   OwnerTeminateHelp2:" + te.Message);
                                }
                            }
                        }
                        try
                        {
                            // isClosing is set before the multimedia manager is disposed, and
                            // failures are ignored.
                            this.isClosing = true;
                            Func.multimediaManager.Dispose();
                        }
                        catch { }
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new EventHandler(delegate
                          {
                              // The tray icon is hidden and disposed on the UI thread before
                              // Environment.Exit(0).
                              myIcon.Visible = false;
                              myIcon.Dispose();
                          }));
                        }
                        else
                        {
                            myIcon.Visible = false;
                            myIcon.Dispose();
                        }
                        Environment.Exit(0);
                        break;

                    case ClickMoreType.opensubmitopinion:
                        // The opinion form reports back into this handler and is centered on the
                        // client area.
                        SubmitOpinions opinion = new SubmitOpinions();
                        opinion.ClickSend += HandelClickMore;
                        opinion.StartPosition = FormStartPosition.Manual;
                        Point strtpoint = new Point((this.Width - opinion.Width) / 2, (this.Height - opinion.Height) / 2);
                        opinion.Location = this.PointToScreen(strtpoint);
                        opinion.Show();
                        break;
                    case ClickMoreType.submit:
                        break;
                    case ClickMoreType.update:
                        // The update package name is the file name of SetUppath. Its size comes
                        // from a request to DowindUrl whose response is closed at once.
                        string fileName = Path.GetFileName(Func.SetUppath);
                        HttpWebResponse res = (HttpWebResponse)WebRequest.Create(Func.DowindUrl).GetResponse();
                        long clength = res.ContentLength;
                        res.Close();
                        var itemUpdate = new DownloadProgress2.DownloadFileInfo(Func.DowindUrl, fileName, clength);
                        var listUpdate = new List<DownloadProgress2.DownloadFileInfo>();
                        listUpdate.Add(itemUpdate);
                        // An earlier progress form is closed first, and failures are ignored, so
                        // only one update download is shown at a time.
                        if (DownloadProgressform != null)
                        {
                            try
                            {
                                DownloadProgressform.Close();
                                DownloadProgressform = null;
                            }
                            catch
                            {
                            }
                        }

                        DownloadProgressform = new DownloadProgress2(listUpdate);
                        Point startpoint1 = new Point((this.Width - DownloadProgressform.Width) / 2, (this.Height - DownloadProgressform.Height) / 2);
                        this.DownloadProgressform.StartPosition = FormStartPosition.Manual;
                        this.DownloadProgressform.Location = this.PointToScreen(startpoint1);
                        this.DownloadProgressform.ClickSend += HandelClickMore;
                        this.DownloadProgressform.Show();
                        break;
                    case ClickMoreType.DownFinished:
                        // Without IsRobot, running UpdateFile processes are killed and the
                        // downloaded file in submitcontent is started. The program keeps running.
                        if (!e.IsRobot)
                        {
                            foreach (Process pro in Process.GetProcessesByName("UpdateFile"))
                            {
                                if (pro.ProcessName.ToUpper() == "UPDATEFILE")
                                {
                                    pro.Kill();
                                }
                            }
                            Process.Start(e.submitcontent);
                        }
                        else
                        {
                            // With IsRobot, UpdateFile processes are killed by scanning all
                            // processes. The installed flag is cleared, the connections are closed
                            // and the tray icon is removed before the file in submitcontent is
                            // started and the program exits.
                            foreach (Process pro in Process.GetProcesses())
                            {
                                if (pro.ProcessName.ToUpper() == "UPDATEFILE")
                                {
                                    pro.Kill();
                                }
                            }

                            XmlHelper.SetHaveInstall(Func.SettingTablename, Func.databasecfg, false);
                            if (Func.websocket != null && Func.websocket.IsAlive) { Func.websocket.Close(); }
                            ExitRemoteApp();
                            myIcon.Visible = false;
                            myIcon.Dispose();
                            string url = Func.DowloadVersion;
                            // Each file name is the text after the last '/': a value ending in
                            // "/v.txt" gives "v.txt".
                            string versionFileName = url.Substring(url.LastIndexOf('/') + 1);
                            string downloadUrl = Func.DowindUrl;
                            string downloadFileName = downloadUrl.Substring(downloadUrl.LastIndexOf('/') + 1);
                            string exeName = Path.GetFileName(Application.ExecutablePath);
                            string str3 = e.submitcontent;
                            str3 = str3.Replace(' ', '@');
                            string pathstr = versionFileName + "," + exeName + "," + downloadFileName + "," + str3;
                            MessageBox.Show(pathstr);
                            Process.Start(e.submitcontent, pathstr);
                            Environment.Exit(0);
                        }
                        
                        break;
                    case ClickMoreType.AbortDownload:
                        // A failed update download releases the progress form's resources, closes
                        // it and clears the field on the UI thread, then shows the literal failure
                        // notice.
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new EventHandler(delegate
                            {
                                DownloadProgressform.ClearResource();
                                DownloadProgressform.Close();
                                DownloadProgressform = null;
                            }));
                        }
                        else
                        {
                            DownloadProgressform.ClearResource();
                            DownloadProgressform.Close();
                            DownloadProgressform = null;
                        }
                        this.ShowTiShiContent("下载更新包失败 请重新下载更新", true);
                        break;
                    case ClickMoreType.openurl:
                        // The url is handed to Process.Start, and any failure is ignored.
                        try { Process.Start(e.url); }
                        catch { }
                        break;
                    case ClickMoreType.sendchat:
                        string chattype = "1";
                        // Where a sent robot-chat line is recorded depends on the tab: outside
                        // pictureBoxwode it updates the common list, otherwise the cache.
                        if (this.SelectedIndex != this.panelleft.Controls.IndexOf(this.pictureBoxwode))
                        {
                            UpDateCommonlyFromChat(e.companyname, e.companyid,e.time, e.submitcontent, chattype);
                        }
                        else
                        {
                            UpDateCacheCommonly(e.companyname, e.companyid, e.time, e.submitcontent, chattype);
                        }
                        break;

                    case ClickMoreType.TrayIconFriendChat:
                        // The tray flashing stops. Then an empty companyid opens the friend chat
                        // in memid, and any other value opens the company's robot chat, on the UI
                        // thread.
                        StopFlash();
                        if (string.IsNullOrEmpty(e.companyid))
                        {
                            if (this.InvokeRequired)
                            {
                                Invoke(new EventHandler(delegate
                                {
                                    EnterCommonlyFrinend(e.memid, e.FriendWeidu, e.YeWuWeidu);
                                }));
                            }
                            else
                            {
                                EnterCommonlyFrinend(e.memid,e.FriendWeidu,e.YeWuWeidu);
                            }
                               
                        }
                        else
                        {
                            if (this.InvokeRequired)
                            {
                                Invoke(new EventHandler(delegate
                                {
                                    EnterCommonlyCompany(e.companyid, e.companyname, e.robotid, e.robotname, e.FriendWeidu, e.YeWuWeidu);
                                }));
                            }
                            else
                            {
                                EnterCommonlyCompany(e.companyid, e.companyname, e.robotid, e.robotname,e.FriendWeidu,e.YeWuWeidu);
                            }
                        }
                        break;
                    case ClickMoreType.FriendChat:
                        string chagnyong3 = splitContainer1.Panel2.Controls.Count > 0 ? splitContainer1.Panel2.Controls[0].Name : "";
                        // The friend in robotid is marked read first and the left button
                        // refreshed. Then the common list entry is updated with the message text
                        // and time.
                        UpdateWeiDuFriendList(e.robotid, true);
                        UpdateLeftButton(this.SelectedIndex);
                        UpDateCommonlyFrinend2(e.robotname, e.robotid, e.submitcontent, e.time, e.IsQun, false, e.IsTemp, "",true,false,"","","");
                        break;
                    case ClickMoreType.OpenYuanChengLogin:
                        // The VPN server list is queued for loading only while it is empty.
                        // InitRemoteControlForm runs before the login dialog opens modally.
                        if (Func.ListVPNServer == null || Func.ListVPNServer.Count == 0)
                        {
                            QueryPara par = new QueryPara(null, 1, "", "", SearchQueryType.GetVPNServer);
                            Task.Enqueue(par);
                        }
                        solnotra.Login.YuanChengLogin part = new solnotra.Login.YuanChengLogin(e.companyid, e.Firstshortcode);
                        part.ClickClose += HandleYuanChengLoginOpenOrExit;
                        part.StartPosition = FormStartPosition.Manual;
                        Point strtpoint4 = new Point((this.Width - part.Width) / 2, (this.Height - part.Height) / 2);
                        part.Location = this.PointToScreen(strtpoint4);
                            this.InitRemoteControlForm();
                            part.ShowDialog();

                        break;
                    case ClickMoreType.OpenRightSlide:
                        // The group, chat-setting and notice slides are hidden before the history
                        // slide toggles.
                        if (GroupInfo != null && !GroupInfo.IsDisposed)
                        {
                            if (GroupInfo.Visible)
                            {
                                GroupInfo.Hide();
                            }
                        }
                        if (this.ChatSetForm != null && !this.ChatSetForm.IsDisposed)
                        {
                            if (this.ChatSetForm.Visible)
                            {
                                this.ChatSetForm.Hide();
                            }
                        }

                        if (GroupNoticeForm != null && !GroupNoticeForm.IsDisposed)
                        {
                            if (GroupNoticeForm.Visible)
                            {
                                GroupNoticeForm.Hide();
                            }
                        }
                        // A visible history slide is closed, unless it is still animating, in
                        // which case the click is dropped. Otherwise a new HistoryMessageForm is
                        // always built, after closing any old one, with the event's ids, so the
                        // slide shows the current chat.
                        if (history != null && history.Visible)
                        {
                            if ((history.ShowState == ShowUI.Opening || history.ShowState == ShowUI.Closing))
                            {
                                return;
                            }
                            history.ShowState = ShowUI.Closing;
                            ShowControl(history, true, AnchorStyles.Right);
                        }
                        else
                        {
                            if (history != null)
                            {
                                history.Close();
                                history = null;
                                history = new HistoryMessageForm(e.companyid, e.robotname, Func.GetWeiDuPagesize, Func.PersonInfo.name, e.robotid, e.IsRobot, e.IsQun);
                                history.ClickSend += HandelClickMore;
                            }
                            else
                            {
                                history = new HistoryMessageForm(e.companyid, e.robotname, Func.GetWeiDuPagesize, Func.PersonInfo.name, e.robotid, e.IsRobot, e.IsQun);
                                history.ClickSend += HandelClickMore;
                            }
                            history.StartPosition = FormStartPosition.Manual;
                            // The history slide is 358 wide, as tall as splitContainer1, and
                            // aligned to its right edge in screen coordinates, then slid in.
                            history.Size = new Size(358, splitContainer1.Height);
                            history.Location = this.PointToScreen(new Point(splitContainer1.Width - history.Width + splitContainer1.Location.X, splitContainer1.Location.Y));
                            history.Owner = this;
                            history.ShowState = ShowUI.Opening;
                            ShowControl(history, true, AnchorStyles.Left);
                        }
                        break;
                    case ClickMoreType.CloseRightSlide:
                        if (history != null)
                        {
                            if (history.Visible)
                            {
                                history.ShowState = ShowUI.Closing;
                                ShowControl(history, true, AnchorStyles.Right);
                            }
                        }
                        break;
                    case ClickMoreType.MouseClick:
                        // Runs only when more than one second has passed since LastDoubleClick.
                        // Each slide whose ShowState is CloseFinish is set to Closing and handed
                        // to ShowControl.
                        if (Math.Abs((DateTime.Now - this.LastDoubleClick).TotalSeconds) > 1)
                        {
                            if (this.history != null)
                            {
                                if (history.ShowState == ShowUI.CloseFinish)
                                {
                                    history.ShowState = ShowUI.Closing;
                                    ShowControl(history, true, AnchorStyles.Right);
                                }
                            }

                            if (this.ChatSetForm != null)
                            {
                                if (this.ChatSetForm.ShowState == ShowUI.CloseFinish)
                                {
                                    this.ChatSetForm.ShowState = ShowUI.Closing;
                                    ShowControl(this.ChatSetForm, true, AnchorStyles.Right);
                                }
                            }

                            if (this.GroupInfo != null)
                            {
                                if (GroupInfo.ShowState == ShowUI.CloseFinish)
                                {
                                    GroupInfo.ShowState = ShowUI.Closing;
                                    ShowControl(GroupInfo, true, AnchorStyles.Right);
                                }
                            }

                            if (this.GroupNoticeForm != null)
                            {
                                if (GroupNoticeForm.ShowState == ShowUI.CloseFinish)
                                {
                                    GroupNoticeForm.ShowState = ShowUI.Closing;
                                    ShowControl(GroupNoticeForm, true, AnchorStyles.Right);
                                }
                            }
                        }
                        break;
                    case ClickMoreType.ModuleRefresh:
                        // A company with state -1 resets the QuickEntry panel. The module list is
                        // queued, and the robot list reloads when either of the two company tabs
                        // is selected.
                        XmlHelper.MyCommpany company1 = new XmlHelper.MyCommpany(e.companyid, e.companyname, null, false, false, "");
                        company1.state = -1;
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new EventHandler(delegate
                            {
                                ((QuickEntry)RightPanelForm[PanelName.QuickEntry]).Init(company1);
                            }));
                        }
                        else
                        {
                            ((QuickEntry)RightPanelForm[PanelName.QuickEntry]).Init(company1);
                        }
                        QueryPara qp1 = new QueryPara(null, 1, e.companyid, e.companyname, SearchQueryType.GetCommonlyModule);
                        Task.Enqueue(qp1);
                        if (this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxwode))
                        {
                            chatListBox1.ReLoad(e.companyid, "正在加载机器人列表...", solnotra.Properties.Resources.zheng_zai_huo_qu_ji_qi_ren_lie_biao, "-1");
                        }
                        else if(this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxchangyong))
                        {
                            if (this.InvokeRequired)
                            {
                                this.Invoke(new EventHandler(delegate
                                 {
                                     chatListBox1.ReLoad(e.companyid, "正在加载机器人列表...", solnotra.Properties.Resources.zheng_zai_huo_qu_ji_qi_ren_lie_biao, "-1");
                                 }));
                            }
                            else
                            {
                                chatListBox1.ReLoad(e.companyid, "正在加载机器人列表...", solnotra.Properties.Resources.zheng_zai_huo_qu_ji_qi_ren_lie_biao, "-1");
                            }
                        }
                        break;

               

                    case ClickMoreType.OpenPaiShe:
                        // The sender form itself is centered on the main form's client area and
                        // shown modally.
                        Point startpoint = new Point((this.Width - ((Form)sender).Width) / 2, (this.Height - ((Form)sender).Height) / 2);
                        ((Form)sender).Location = this.PointToScreen(startpoint);
                        ((Form)sender).ShowDialog();  
                        break;
                    case ClickMoreType.RawImageShow:
                        // An open image viewer is closed before a new one is made, so only one
                        // exists at a time.
                        if (fomr1 != null)
                        {
                            try
                            {
                                fomr1.Close();
                                fomr1 = null;
                            }
                            catch {  }
                        }
                        // The viewer gets the working area of the screen under the cursor, found
                        // by matching device names. With no match the rectangle stays empty.
                        Screen currentss = System.Windows.Forms.Screen.FromPoint(new Point(Cursor.Position.X, Cursor.Position.Y));
                        Screen[] mCurrentScreen = System.Windows.Forms.Screen.AllScreens;
                        Rectangle currentreac = new Rectangle();
                        if (mCurrentScreen != null && mCurrentScreen.Length > 0)
                        {
                            for (int i = 0; i < mCurrentScreen.Length; i++)
                            {
                                if (mCurrentScreen[i].DeviceName == currentss.DeviceName)
                                {
                                    currentreac = mCurrentScreen[i].WorkingArea;
                                }
                            }
                        }
                        fomr1 = new FormLucency(e.img, e.Imagename, e.AllImage, e.AllImageName, e.SelectedIndex, currentreac);
                        this.fomr1.ClickSend += HandelClickMore;
                        ((FriendChat)RightPanelForm[PanelName.FriendChat]).FocusEnabled = false;
                         ((RobotChat)RightPanelForm[PanelName.RobotChat]).FocusEnabled = false;
                        if (leftnotice != null && !leftnotice.IsDisposed)
                        {
                            leftnotice.FocusEnabled = false;
                        }
                        fomr1.Show();
                        break;
                    case ClickMoreType.ViewMap:
                        // submitcontent and notename are passed as one comma-joined argument to
                        // the program at OpenMapPath.
                        string Params=e.submitcontent + "," + e.notename;
                        Process.Start(Func.OpenMapPath,Params);
                        break;
                    case ClickMoreType.StartScreenCapture:
                        // With KeyDownStatus set, the main window and every visible side window
                        // are hidden before the capture starts, so none of them appears in it.
                        if(e.KeyDownStatus)
                        {
                            this.Hide();
                            if (this.leftnotice != null && this.leftnotice.Visible)
                            {
                                this.leftnotice.Hide();
                            }
                            if (this.history != null && this.history.Visible)
                            {
                                this.history.Hide();
                            }
                            if (this.GroupInfo != null && this.GroupInfo.Visible)
                            {
                                this.GroupInfo.Hide();
                            }
                            if (this.ChatSetForm != null && this.ChatSetForm.Visible)
                            {
                                this.ChatSetForm.Hide();
                            }
                            if (this.GroupNoticeForm != null && this.GroupNoticeForm.Visible)
                            {
                                this.GroupNoticeForm.Hide();
                            }
                        }
                        StartCapture(true);
                        break;
                    case ClickMoreType.JieTuFinish:
                        // After a capture, hidden windows are shown again and leftnotice comes
                        // back only if LeftNoticeFormVisible is set. IsGroup is true when either
                        // company tab is selected.
                        if (!this.Visible)
                        {
                            this.Show();
                            if (LeftNoticeFormVisible)
                            {
                                this.leftnotice.Show();
                            }

                            this.Refresh();
                        }
                        bool IsGroup = false;
                        if (this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxchangyong) || this.SelectedIndex == this.panelleft.Controls.IndexOf(this.pictureBoxwode))
                        {
                            IsGroup = true;
                        }
                         SendPicture sendPicture = new SendPicture(e.img, IsGroup, e.Imagename);
                        // The send dialog is centered on the main form, 20 pixels lower, and
                        // reports back into this handler.
                        Point p1= new Point(this.Left+(this.Width-sendPicture.Width)/2,this.Top+(this.Height-sendPicture.Height)/2+20);
                        sendPicture.ClickSend += HandelClickMore;
                        sendPicture.Location=p1;
                        sendPicture.ShowDialog();
                        break;


                    case ClickMoreType.JieTuSend:
                        // The capture goes to the chat panel currently in Panel2. The second
                        // literal is a substring of the first, so the friend check must stay
                        // first, or friend chats would match the robot branch.
                        if (splitContainer1.Panel2.Controls.Count > 0 && splitContainer1.Panel2.Controls[0].Name.Contains("好友聊天窗口"))
                        {
                            ((FriendChat)RightPanelForm[PanelName.FriendChat]).JieTuSend(e.img, e.Imagename);
                        }
                        else if(splitContainer1.Panel2.Controls.Count > 0 && splitContainer1.Panel2.Controls[0].Name.Contains("聊天窗口"))
                        {
                            ((RobotChat)RightPanelForm[PanelName.RobotChat]).JieTuSend(e.img, e.Imagename);
                        }  
                        break;

                    case ClickMoreType.InvalidToken:
                        FormBackToLogin();
                        break;
                    case ClickMoreType.OpenCommonTiShiKuang:
                        // Builds the confirmation dialog from the event's text, DeleteType and ids
                        // on the UI thread. Its answer returns through this handler.
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new EventHandler(delegate
                            {
                                CommonTiShiKuang c = new CommonTiShiKuang(e.submitcontent, e.DeleteType, e.companyid, e.robotid, e.IsRobot, e.IsQun);
                                c.StartPosition = FormStartPosition.Manual;
                                Point strtpoint1 = new Point((this.Width - c.Width) / 2, (this.Height - c.Height) / 2);
                                c.Location = this.PointToScreen(strtpoint1);
                                c.ClickSend += HandelClickMore;
                                c.Owner = this;
                                c.ShowDialog();
                            }));
                        }
                        else
                        {
                            CommonTiShiKuang c = new CommonTiShiKuang(e.submitcontent, e.DeleteType, e.companyid, e.robotid, e.IsRobot, e.IsQun);
                            c.StartPosition = FormStartPosition.Manual;
                            Point strtpoint1 = new Point((this.Width - c.Width) / 2, (this.Height - c.Height) / 2);
                            c.Location = this.PointToScreen(strtpoint1);
                            c.ClickSend += HandelClickMore;
                            c.Owner = this;
                            c.ShowDialog();
                        }
                        break;
                    case ClickMoreType.QueryFailed:
                        HideLoadingForm();
                        ShowTiShiContent("查询数据失败", true);
                        break;
                    case ClickMoreType.NotRegister:
                        // A card for someone without an account. Special is true when ListConcerd
                        // has an entry whose companyid equals the user's own ppId.
                        Func.MyFriendInfo info = new Func.MyFriendInfo();
                        info.NickName = e.companyname;
                        var special = ListConcerd.Where(item => item.companyid == Func.PersonInfo.ppId).FirstOrDefault();
                        info.phone = e.submitcontent;
                        if (special != null)
                        {
                            info.Special = true;
                        }
                        else
                        {
                            info.Special = false;
                        }
                        ShowCard(info, null, false, "", null, FriendPersonCard.CardState.NotRegister); 
                        break;

                    case ClickMoreType.ShowCommonLoading:
                        ShowCommonJiaZaiKuang();
                        break;
                    case ClickMoreType.ExitScreenCapture:
                        // Closes the capture form, ignoring failures, shows the main window again,
                        // and restores leftnotice when it is hidden but meant to be visible.
                        try
                        {
                            ((Form)sender).Close();
                        }
                        catch
                        { }
                        this.Show();
                        this.Refresh();
                        if (this.leftnotice != null && !leftnotice.IsDisposed && !leftnotice.Visible && LeftNoticeFormVisible)
                        {
                            this.leftnotice.Show();
                        }
                        break;
                    case ClickMoreType.UploadVideo:
                        break;
                }
            }
            catch (Exception te)
            {
                // Errors are written only when LogErrorWrite is on, with the time and message. The
                // failure notice for DownVCRestribute is shown inside that same check.
                if (Func.LogErrorWrite)
                {
                    System.DateTime currentTime1 = System.DateTime.Now;
                    Log.ErrorWrite(currentTime1.ToString("HH:mm:ss") + "   MainFormHandelClickMore:" + te.Message);
                    if (e.ClickType == ClickMoreType.DownVCRestribute)
                    {
                        TiShikuag t = new TiShikuag();
                        t.Size = new System.Drawing.Size(186, 34);
                        t.SetTitle("安装包下载失败，请稍后重试");
                        t.StartPosition = FormStartPosition.Manual;
                        t.Location = this.PointToScreen(new Point((this.Width - t.Width) / 2, (this.Height - t.Height) / 2));
                        t.TopMost = true;
                        t.Show();
                    }
                }
            }
        } 
    }
}
