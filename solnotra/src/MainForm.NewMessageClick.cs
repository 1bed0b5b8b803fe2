/*
 * Handles clicks on new-message notices and refreshes right-panel views from background results,
 * as part of the main window. HandelClickNewMessage branches on the click type: it updates stored
 * transfer or friend-request state through XmlHelper4, refreshes the FriendChat panel, the
 * leftnotice window and the history window, and either starts work directly (download threads,
 * processes, TCP requests) or queues it on Task or TcpTask. Downloads and pauses meet in the
 * shared Func.ListOssFileTask list, where an entry is found by the pair of member key and message
 * id. The smaller methods marshal image and contact updates onto the UI thread and only repaint
 * panels that are showing. Every method catches its own exceptions and writes them to the log only
 * when Func.LogErrorWrite is set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using _ChatPanel;
using _ChatPanel.NewMessageNotice;
using _CUSTOM_CONTROLS;
using solnotra.RightPanel;
using solnotra.Tool;
using Newtonsoft.Json;
using _ChatListBox = _CUSTOM_CONTROLS._ChatListBox;
using ResourceTool = _ChatPanel.ResourceTool;

namespace solnotra
{
    public partial class MainForm : CCWin.SkinMain
    {
        /// <summary>
        /// Entry point for every notice click; e.clicktype picks the branch and the other fields of
        /// e are read differently per branch. Any exception thrown in a branch stops that branch
        /// where it failed and ends in the catch at the bottom, so earlier steps such as database
        /// writes stay done.
        /// </summary>
        public void HandelClickNewMessage(object sender, NewMessageNotice.MessageNoticeClickEventArgs e)
        {
            try
            {
                switch (e.clicktype)
                {
                    // Starts or resumes a file download, or only refreshes the view if the record
                    // already shows a final state.
                    case NewMessageNotice.MessageNoticeClickType.RevocationRequest:
                        {
                            // Task key joining group id and sender id: a private chat with sender
                            // "A" gives ",A", and group "G" with sender "A" gives "G,A". The same
                            // format is built in the pause branch so both branches find the same
                            // ListOssFileTask entry.
                            string memid1 = e.secondtitleid + "," + e.firstsenderid;
                            string keytabelname = Func.persontabelname;
                            bool isgroup = false;
                            string memid = e.firstsenderid;
                            // A non-empty secondtitleid means a group message, so the group table
                            // is used and the group id becomes the member key.
                            if (!string.IsNullOrEmpty(e.secondtitleid))
                            {
                                memid = e.secondtitleid;
                                keytabelname = Func.grouptabelname;
                                isgroup = true;
                            }
                            // e.chatcontent must hold a JSON RecordFileInfo; a null result makes
                            // the next line throw into the outer catch.
                            ResourceTool.RecordFileInfo recordfileinfo = Newtonsoft.Json.JsonConvert.DeserializeObject<ResourceTool.RecordFileInfo>(e.chatcontent);
                            // States "4" and "3" mean no download is started. Only "3" rewrites
                            // the stored state to "4" in both the chat table and the latest-news
                            // table.
                            if (recordfileinfo.State == "4" || recordfileinfo.State == "3")
                            {
                                // HasFill is the default display state; it stays for state "3" and
                                // for wjj entries, and becomes Completed only for state "4" on
                                // other file types.
                                ResourceTool.TransferState fillstate = ResourceTool.TransferState.HasFill;
                                if (recordfileinfo.State == "3")
                                {
                                    // Keeps the per-chat record and the latest-news record in
                                    // step; both are written with the same state and save path.
                                    XmlHelper4.UpdateTransferFileState(keytabelname, isgroup, memid, e.msgid, recordfileinfo.SavePath,
                                    Func.database, "4");

                                    XmlHelper4.UpdateLatestTransferFileState(Func.LatestNews, e.secondtitleid, e.firstsenderid, e.msgid, "4", recordfileinfo.SavePath,
                                    Func.database);
                                }
                                else if (recordfileinfo.FileType != _ChatPanel.ResourceTool.FileType.wjj.ToString())
                                {
                                    // For state "4", non-wjj entries are shown as Completed, while
                                    // wjj entries keep HasFill.
                                    fillstate = ResourceTool.TransferState.Completed;
                                }
                                ((FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateFileTransferState(memid, e.msgid, false);
                                ((FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateDownLoadPercent(memid, 1d, e.msgid, fillstate, "0", recordfileinfo, false, "");
                                // The notice and history windows are optional and may be null, so
                                // each is refreshed only when it exists.
                                if (leftnotice != null)
                                {
                                    leftnotice.UpdateFileTransferState(e.msgid, false);
                                    leftnotice.UpdateDownLoadPercent(memid, 1d, e.msgid, fillstate, recordfileinfo);
                                }
                                if (history != null)
                                {
                                    history.UpdateFileTransferState(memid, e.msgid, false);
                                    history.UpdateDownLoadPercent(memid, 1d, e.msgid, fillstate, recordfileinfo);
                                }

                                // Skips the download setup below, since this record needs no
                                // transfer.
                                return;
                            }
                            // Any other state is stored as "1" before the download begins, and the
                            // views leave their paused look (false).
                            XmlHelper4.UpdateTransferFileState(keytabelname, isgroup, memid, e.msgid, recordfileinfo.SavePath,
                            Func.database, "1");

                            XmlHelper4.UpdateLatestTransferFileState(Func.LatestNews, e.secondtitleid, e.firstsenderid, e.msgid, "1", recordfileinfo.SavePath,
                            Func.database);
                            ((FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateFileTransferState(memid, e.msgid, false);

                            if (history != null)
                            {
                                history.UpdateFileTransferState(memid, e.msgid, false);
                            }
                            if (leftnotice != null)
                            {
                                leftnotice.UpdateFileTransferState(e.msgid, false);
                            }
                            //开启下载任务
                            if (Func.ListOssFileTask == null)
                            {
                                Func.ListOssFileTask = new List<Func.OssFileTask>();
                            }
                            // Creates the shared task list on first use, then looks for an
                            // existing task for this chat and message pair.
                            int index = Func.ListOssFileTask.FindIndex(p => p.memid == memid1 && p.msgid == e.msgid);
                            // No task yet: register a new one and start a background thread
                            // running DownloadFile with it.
                            if (index == -1)
                            {
                                ParameterizedThreadStart downloadStart = new ParameterizedThreadStart(DownloadFile);
                                long currentsize = 0;
                                // Size of the partial file on disk, or 0 if it does not exist;
                                // stored as lastsize so DownloadFile gets the size already on
                                // disk.
                                if (System.IO.File.Exists(recordfileinfo.Operationfilepath))
                                {
                                    currentsize = new System.IO.FileInfo(recordfileinfo.Operationfilepath).Length;
                                }

                                Func.OssFileTask oi = new Func.OssFileTask(memid1, e.msgid, ResourceTool.TransferState.Loading, "0", recordfileinfo);
                                oi.lastsize = currentsize;
                                // e.fill marks the task with replace.
                                if (e.fill)
                                {
                                    oi.replace = true;
                                }
                                // The task is added to the list before the thread starts, so a
                                // pause click arriving right after can already find it and set
                                // stop.
                                Func.ListOssFileTask.Add(oi);

                                // A plain foreground Thread, so it is not bound to the UI thread;
                                // DownloadFile receives the OssFileTask as its parameter.
                                Thread downloadThread = new Thread(downloadStart);
                                downloadThread.Start(oi);
                            }
                            else
                            {
                                // A task for this pair already exists, so no second thread is
                                // started; clearing stop is the only signal given to it.
                                Func.ListOssFileTask[index].stop = false;
                            }
                        }
                        break;
                    // Pauses a transfer: state "2" with an empty save path goes to both tables,
                    // the views switch to their paused look, and any running task is flagged to
                    // stop.
                    case NewMessageNotice.MessageNoticeClickType.PauseFileTransfer:
                        {
                            string memid1 = e.secondtitleid + "," + e.firstsenderid;
                            string keytabelname = Func.persontabelname;
                            bool isgroup = false;
                            string memid = e.firstsenderid;
                            if (!string.IsNullOrEmpty(e.secondtitleid))
                            {
                                memid = e.secondtitleid;
                                keytabelname = Func.grouptabelname;
                                isgroup = true;
                            }


                            // Unlike the resume branch, the save path is written as an empty
                            // string here.
                            XmlHelper4.UpdateTransferFileState(keytabelname, isgroup, memid, e.msgid, "",
                                Func.database, "2");

                            XmlHelper4.UpdateLatestTransferFileState(Func.LatestNews, e.secondtitleid, e.firstsenderid, e.msgid, "2", "",
                                Func.database);
                            //刷新界面
                            ((FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateFileTransferState(memid, e.msgid, true);
                            // Same optional refresh of history and notice windows as in the
                            // download branch, with paused set to true.
                            if (history != null)
                            {
                                history.UpdateFileTransferState(memid, e.msgid, true);
                            }
                            if (leftnotice != null)
                            {
                                leftnotice.UpdateFileTransferState(e.msgid, true);
                            }
                            // The list is created when missing so FindIndex never runs on null; an
                            // empty list simply finds nothing.
                            if (Func.ListOssFileTask == null)
                            {

                                Func.ListOssFileTask = new List<Func.OssFileTask>();

                            }
                            int index = Func.ListOssFileTask.FindIndex(p => p.memid == memid1 && p.msgid == e.msgid);
                            // Pausing a message with no task only changes stored state and UI;
                            // nothing else is stopped.
                            if (index != -1)
                            {
                                Func.ListOssFileTask[index].stop = true;
                            }


                        }
                        break;
                    // Voice notice: the voice path is passed to ShowTiShiContent with true.
                    case NewMessageNotice.MessageNoticeClickType.PlayVoiece:
                        //语音消息
                        ShowTiShiContent(e.voicepath, true);
                        break;
                    // Accepts a friend invitation by sending an AddFriendsApp.addfri request whose
                    // reply is routed through an ack callback.
                    case NewMessageNotice.MessageNoticeClickType.AddFriendInviteClickAgree:
                        {
                            DateTime now = DateTime.Now;
                            // Millisecond precision in requestTime keeps the ack key distinct for
                            // two clicks within the same second.
                            string requestTime = now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                            // JSON body carrying device type, message id, own token and the
                            // inviter id, sent as UTF-8 bytes.
                            string agreeJson = Newtonsoft.Json.JsonConvert.SerializeObject(new
                            {
                                device = Func.LoginType,
                                msgId = e.msgid,
                                token = Func.PersonInfo.token,
                                friId = e.firstsenderid
                            });
                            byte[] agreeBytes = Encoding.UTF8.GetBytes(agreeJson);
                            // Ack key shaped like "AgreeAddFriend|<requestTime>|F1|M9" for sender
                            // F1 and message M9; the same string is the request key, so the reply
                            // can be matched to HandleResultManage.
                            string ackKey = "AgreeAddFriend" + "|" + requestTime + "|" + e.firstsenderid + "|" + e.msgid;
                            // The callback is registered before the request goes out, so a reply
                            // always finds its handler.
                            Service.RegisterAckCallBackFun(ackKey, new Service.CenterCallbackHandle(HandleResultManage));
                            byte[] keyBytes = Encoding.UTF8.GetBytes(ackKey);
                            {
                                // A SendTcpPara tagged with the same requestTime is kept in
                                // ListSendTcpRequest alongside the request, carrying the message
                                // text shown for a timeout.
                                SendTcpPara sendtcp = new SendTcpPara(requestTime, "操作超时");
                                ListSendTcpRequest.Add(sendtcp);
                                // Channel 8 with the ack key bytes as request key; the token is
                                // passed both here and inside the body.
                                Service.Request(8, "AddFriendsApp.addfri", keyBytes, Func.PersonInfo.token, agreeBytes);
                            }
                        }
                        break;
                    // Refuses a friend request: clears unread marks for the sender, records the
                    // refusal, drops the sender from the common contact list and refreshes
                    // whichever left tab is showing.
                    case NewMessageNotice.MessageNoticeClickType.RefuseFriend:
                        {

                            // The dictionary is copied after removal so UpdateWeiDuFriendList gets
                            // the remaining counts, not the live collection.
                            if (FriendWeiDuList.ContainsKey(e.firstsenderid))
                            {
                                FriendWeiDuList.Remove(e.firstsenderid);

                                Dictionary<string, int> updatelist = new Dictionary<string, int>();
                                foreach (string x in FriendWeiDuList.Keys)
                                {
                                    updatelist.Add(x, FriendWeiDuList[x]);
                                }
                                UpdateWeiDuFriendList(updatelist);
                            }

                            // Writes the refusal text into the latest-news record for this sender
                            // and message, with state "0".
                            XmlHelper4.UpdateAddFriendStateRecord(Func.LatestNews, Func.database, "0", e.firstsenderid, "已拒绝", e.msgid);


                            if (NewFriendWeiDu.Contains(e.firstsenderid))
                            {
                                NewFriendWeiDu.Remove(e.firstsenderid);
                            }
                            // Only a non-temporary common contact is removed; a temporary one
                            // stays in the list.
                            XmlHelper.CommonlyFriend target = CommonlyFriend.Where(p => p.id == e.firstsenderid).FirstOrDefault();
                            if (target != null && !target.istemp)
                            {
                                CommonlyFriend.Remove(target);
                            }

                            // Redraws the left tab buttons so unread markers match the removals
                            // above.
                            UpdateLeftButton(SelectedIndex);
                            //删除常用联系人该记录
                            if (SelectedIndex == (panelleft.Controls.IndexOf(pictureBoxxiaoxi)))
                            {
                                // On the messages tab the chat list is rebuilt from the updated
                                // common contacts.
                                InitCommonlyFriend(CommonlyFriend);
                                // Non-temporary or absent contacts are also ignored in the
                                // person/group info table; this write happens only while the
                                // messages tab is showing.
                                if (target == null || target.istemp == false)
                                {
                                    // The selection is read before the right panel is cleared, so
                                    // a refused sender who was open leaves an empty right side.
                                    string itemsel = chatListBox1.GetSelectedItem();
                                    XmlHelper4.IngoreAddFriend(Func.GroupAndPersonInfoTabelName, Func.database,
                                   e.firstsenderid);

                                    if (!string.IsNullOrEmpty(itemsel) && itemsel == e.firstsenderid)
                                    {
                                        var pan = RightPanelForm[PanelName.CompanyLogo];
                                        splitContainer1.Panel2.Controls.Clear();
                                    }
                                }
                                else if (chatListBox1.GetSelectedItem() == e.firstsenderid)
                                {
                                    ((FriendChat)RightPanelForm[PanelName.FriendChat]).IngoreAddFriendRequest(e.firstsenderid);
                                }
                            }
                            // On the contacts tab the list is rebuilt around the refused sender.
                            if (SelectedIndex == (panelleft.Controls.IndexOf(pictureBoxtongxunlu)))
                            {
                                InitTongXunLu(e.firstsenderid);
                            }
                        }
                        break;
                    // Clears the sender's unread marks, then sends a remote-desk reply with code
                    // "3" and, if Func.Control is set, opens the RemoteDesk window.
                    case NewMessageNotice.MessageNoticeClickType.NewFriendRequest:
                        {
                            // Same snapshot-and-refresh of unread counts as in the refuse branch.
                            if (FriendWeiDuList.ContainsKey(e.firstsenderid))
                            {
                                FriendWeiDuList.Remove(e.firstsenderid);

                                Dictionary<string, int> updatelist = new Dictionary<string, int>();
                                foreach (string x in FriendWeiDuList.Keys)
                                {
                                    updatelist.Add(x, FriendWeiDuList[x]);
                                }
                                UpdateWeiDuFriendList(updatelist);
                            }


                            if (NewFriendWeiDu.Contains(e.firstsenderid))
                            {
                                NewFriendWeiDu.Remove(e.firstsenderid);

                            }
                            UpdateLeftButton(SelectedIndex);

                            // The reply is a chat message whose text is "remote=" followed by the
                            // JSON of RemoteRequestPara built from own member id and "3".
                            Func.RemoteRequestPara re = new Func.RemoteRequestPara(Func.PersonInfo.memId, "3");
                            string remotestring = "remote=" + Newtonsoft.Json.JsonConvert.SerializeObject(re);
                            var messageJson = Newtonsoft.Json.JsonConvert.SerializeObject(new FriendChat.SendMessagePara("0",
                            e.firstsenderid, remotestring, Func.PersonInfo.token));

                            byte[] messageBytes = Encoding.UTF8.GetBytes(messageJson);
                            byte[] keyBytes = Encoding.UTF8.GetBytes("sendMsg");
                            // Channel 11 on MessageApp.ChatSendMsg with the fixed key "sendMsg".
                            Service.Request(11, "MessageApp.ChatSendMsg", keyBytes, Func.PersonInfo.token, messageBytes);

                            // RemoteState becomes 4 when Func.Control is set and 5 otherwise; it
                            // is set after the reply is sent.
                            if (Func.Control)
                            {
                                Func.RemoteState = 4;
                            }
                            else
                            {
                                Func.RemoteState = 5;
                            }

                            // The window is built on the UI thread; from a worker thread the same
                            // steps run through Invoke.
                            if (Func.Control)
                            {
                                if (this.InvokeRequired)
                                {
                                    this.Invoke(new EventHandler((s, ev) =>
                                    {
                                        Print2("重新进入");

                                        // A new RemoteDesk replaces Func.remoteform, and its
                                        // ClickSend is wired to EndRemoteDesk before it is shown.
                                        Func.remoteform = new RemoteDesk(e.firstsenderid, e.firstname);
                                        Func.remoteform.ClickSend += new RemoteDesk.ClickEventHandler(EndRemoteDesk);
                                        Func.remoteform.StartPosition = FormStartPosition.CenterScreen;
                                        Func.remoteform.Show();
                                    }));
                                }
                                else
                                {
                                    // Same window setup as above when already on the UI thread.
                                    Func.remoteform = new RemoteDesk(e.firstsenderid, e.firstname);
                                    Func.remoteform.ClickSend += new RemoteDesk.ClickEventHandler(EndRemoteDesk);
                                    Func.remoteform.StartPosition = FormStartPosition.CenterScreen;
                                    Func.remoteform.Show();
                                }

                            }
                            ((FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateRemoteDesk(e.firstsenderid);

                        }
                        break;
                    // Refuses a remote request: clears RemoteID and Control first, then sends code
                    // "4" the same way as the accept branch and refreshes the remote-desk view in
                    // FriendChat.
                    case NewMessageNotice.MessageNoticeClickType.RefuseRemote:
                        {
                            Func.RemoteID = "";

                            Func.Control = false;


                            Func.RemoteRequestPara re = new Func.RemoteRequestPara(Func.PersonInfo.memId, "4");
                            string remotestring = "remote=" + Newtonsoft.Json.JsonConvert.SerializeObject(re);
                            var messageJson = Newtonsoft.Json.JsonConvert.SerializeObject(new FriendChat.SendMessagePara("0",
                            e.firstsenderid, remotestring, Func.PersonInfo.token));

                            byte[] messageBytes = Encoding.UTF8.GetBytes(messageJson);
                            byte[] keyBytes = Encoding.UTF8.GetBytes("sendMsg");
                            Service.Request(11, "MessageApp.ChatSendMsg", keyBytes, Func.PersonInfo.token, messageBytes);

                            ((FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateRemoteDesk(e.firstsenderid);

                        }
                        break;
                    // Opens the conversation for a leave-message notice; types 0 and 1 are person
                    // or group chats, type 2 a robot message, any other type does nothing.
                    case NewMessageNotice.MessageNoticeClickType.LeaveMessageShow:
                        {
                            // Type 1 takes the group id (secondtitleid) as the chat to open, type
                            // 0 the sender id.
                            int MessageType = e.messagetype;
                            if (MessageType == 0 || MessageType == 1)
                            {
                                //个人消息提醒
                                bool DirectShow =true;

                                // LastChoice is set even when the reply window is not shown, so
                                // the choice stays remembered.
                                string Sender = e.firstsenderid;
                                if (MessageType == 1)
                                {
                                    Sender = e.secondtitleid;

                                }
                                LastChoice.SelectedMemid = Sender;
                                // If the messages tab already shows this chat,
                                // PersonOrGroupMessageReply is skipped.
                                if (SelectedIndex == (panelleft.Controls.IndexOf(pictureBoxxiaoxi))&& chatListBox1.GetSelectedItem() == Sender)
                                {
                                    DirectShow = false;
                                }
                                if (DirectShow)
                                {
                                    PersonOrGroupMessageReply(e);
                                }

                            }
                            else if (MessageType == 2)
                            {
                                //采招提醒
                                RobotMessageReply(e);
                                // The robot reply runs first, then LastChoice records robot id and
                                // company id from the notice.
                                LastChoice.SelectCommonlyRobotID = e.firstsenderid;
                                LastChoice.SelectCommonlyCompanyID = e.secondtitleid;
                            }
                        }
                        break;
                    // Marks an approval notice as read when its fields say so, then opens the
                    // approval detail page through an auth-code request.
                    case NewMessageNotice.MessageNoticeClickType.UpdateApprovalState:
                        {

                            // e.voicepath carries a ';'-separated approval string here, not a
                            // voice path.
                            string voicecontent = e.voicepath;
                            string[] vvv = voicecontent.Split(new char[] { ';' });
                            string readinfo = "[审批3";
                            // A string already carrying the "[审批3" marker is left unchanged; only
                            // a "[审批0" string whose seventh field is "1" is rewritten.
                            if (!voicecontent.Contains(readinfo))
                            {
                                if (voicecontent.Contains("[审批0"))
                                {
                                    string[] temp = voicecontent.Split(new char[] { ';' });
                                    if (temp.Length > 6 && temp[6] == "1")
                                    {
                                        // Rebuilds the string with the "[审批3" marker in place of
                                        // the first field: "[审批0;a;b;c;d;e;1" becomes
                                        // "[审批3;a;b;c;d;e;1".
                                        for (int k = 1; k < vvv.Length; k++)
                                        {
                                            readinfo += ";" + vvv[k];
                                        }
                                        // The new string is written to the robot table and the
                                        // latest-news table, and RobotChat is told to show the
                                        // message as read.
                                        XmlHelper4.UpdateRobotOfficeRead(Func.robottabelname, e.secondtitleid, e.firstsenderid, e.msgid, Func.database, readinfo);
                                        XmlHelper4.UpdateLatestOfficeRead(Func.LatestNews, Func.database, e.secondtitleid, e.firstsenderid, e.msgid, readinfo);
                                        ((RobotChat)RightPanelForm[PanelName.RobotChat]).UpdateOfficeHaveRead(e.secondtitleid, e.firstsenderid, e.msgid);
                                    }
                                }
                            }
                            // JudgeInstalledBrowerRequired fills flag; an empty flag means nothing
                            // is opened.
                            string flag = "";
                            JudgeInstalledBrowerRequired(ref flag);
                            if (!string.IsNullOrEmpty(flag))
                            {
                                // GetAuthCode request whose fileurl is the approval detail address
                                // plus e.Args; Func.Local picks which host is used.
                                QueryTcpPara tq = new QueryTcpPara("", "", "", QueryTcpParaType.GetAuthCode);
                                tq.sender = flag;
                                tq.finanlsendername = Func.Mylistitem.pubActId;
                                if (Func.Local)
                                {
                                    tq.fileurl = "http://192.168.1.253:8080/flow/lg/workflow/application/approvalDetail?" + e.Args;

                                }
                                else
                                {
                                    tq.fileurl = "http://www.workdesk.example/flow/lg/workflow/application/approvalDetail?" + e.Args;
                                }
                                // Queued on TcpTask rather than run here, so the request is made
                                // off this click handler.
                                TcpTask.Enqueue(tq);

                            }

                        }

                        break;
                    // Opens the approval detail page the same way as above, without any read-state
                    // update.
                    case NewMessageNotice.MessageNoticeClickType.ShowWorkFlowDesk:
                        {
                            string flag = "";
                            JudgeInstalledBrowerRequired(ref flag);
                            if (!string.IsNullOrEmpty(flag))
                            {
                                QueryTcpPara q = new QueryTcpPara("", "", "", QueryTcpParaType.GetAuthCode);
                                if (Func.Local)
                                {
                                    q.fileurl = "http://192.168.1.253:8080/flow/lg/workflow/application/approvalDetail?" + e.Args;
                                }
                                else
                                {
                                    q.fileurl = "http://www.workdesk.example/flow/lg/workflow/application/approvalDetail?" + e.Args;
                                }
                                q.sender = flag;
                                q.finanlsendername = Func.Mylistitem.pubActId;
                                TcpTask.Enqueue(q);

                            }
                        }
                        break;
                    // Opens a link: with e.fill false the browser from flag is started directly on
                    // e.Args; with e.fill true the link goes through a GetAuthCode request
                    // instead.
                    case NewMessageNotice.MessageNoticeClickType.LinkClick:
                        {
                            string flag = "";
                            JudgeInstalledBrowerRequired(ref flag);
                            if (!string.IsNullOrEmpty(flag))
                            {

                                if (!e.fill)
                                {
                                    Process.Start(flag, e.Args);
                                }
                                else
                                {
                                    QueryTcpPara q = new QueryTcpPara("", "", "", QueryTcpParaType.GetAuthCode);
                                    q.fileurl = e.Args;
                                    q.sender = flag;
                                    q.finanlsendername = Func.Mylistitem.pubActId;
                                    TcpTask.Enqueue(q);

                                }

                            }
                        }
                        break;
                    // Company card click: e.Args is ','-separated and needs more than three
                    // fields, so "x,C1,Name,y" gives memid "C1"; with fewer fields memid stays ""
                    // and the query still runs.
                    case NewMessageNotice.MessageNoticeClickType.CardClick:
                        {
                            string[] cardargs = e.Args.Split(new char[] {','});
                            string memid = "";
                            string nick;
                            if (cardargs.Length > 3)
                            {
                                memid = cardargs[1];
                                 nick = cardargs[2];

                            }
                            // A loading indicator is shown, then the company lookup is queued on
                            // Task to show the card when done.
                            ShowCommonJiaZaiKuang();
                            MainForm.QueryPara cardQuery = new MainForm.QueryPara();
                            cardQuery.pubActId = memid;
                            cardQuery.SearchType11 = MainForm.SearchQueryType.QueryCompanyInfoAndShowCardByPPID;
                            Task.Enqueue(cardQuery);

                        }
                        break;
                    // Person card click, with the same field layout as the company card.
                    case NewMessageNotice.MessageNoticeClickType.PersonCard:
                        {
                            string[] cardArgs = e.Args.Split(new char[] { ',' });
                            string cardMemid = "";
                            string cardNick = "";
                            if (cardArgs.Length > 3)
                            {
                                cardMemid = cardArgs[1];
                                cardNick = cardArgs[2];

                            }
                            // A second field of "-1" means no registered member: the card is built
                            // locally from nickname and the fourth field as phone and shown as
                            // NotRegister.
                            if (cardArgs[1] == "-1")
                            {
                                Func.MyFriendInfo m = new Func.MyFriendInfo();
                                m.NickName = cardNick;
                                m.note = "";
                                m.phone = cardArgs[3];
                                m.Special = true;
                                m.memId = "-1";

                                ShowCard(m,null,false,"",null,FriendPersonCard.CardState.NotRegister);

                            }
                            else
                            {
                                // Registered member: the person lookup is queued on Task with the
                                // second field as id.
                                ShowCommonJiaZaiKuang();
                                MainForm.QueryPara cardQuery = new MainForm.QueryPara();

                                cardQuery.pubActId = cardMemid;
                                cardQuery.SearchType11 = MainForm.SearchQueryType.QueryPersonInfoAndShowCard;
                                Task.Enqueue(cardQuery);
                            }
                        }
                        break;
                    // Opens the image viewer over all images collected from the notice window,
                    // starting at e.imageindex.
                    case NewMessageNotice.MessageNoticeClickType.ShowPicture:
                        {

                            // Only one viewer is kept; a previous one is closed first and any
                            // error while closing is ignored.
                            if (fomr1 != null)
                            {
                                try
                                {
                                    fomr1.Close();
                                    fomr1 = null;
                                }
                                catch
                                { }
                            }


                            List<string> specialid = new List<string>();

                            // specialid is filled by GetAllImage together with the image list and
                            // handed to the viewer unchanged.
                            List<Image> listimage = leftnotice.GetAllImage(ref specialid);
                            // Picks the screen under the mouse pointer by comparing device names;
                            // if none matches, workingarea stays an empty rectangle.
                            Screen current = Screen.FromPoint(new Point(Cursor.Position.X, Cursor.Position.Y));
                            Screen[] allscreen = Screen.AllScreens;
                            Rectangle workingarea  = new Rectangle();
                            if (allscreen.Length > 0)
                            {
                                for (int i = 0; i < allscreen.Length; i++)
                                {

                                    if (allscreen[i].DeviceName == current.DeviceName)
                                    {
                                        workingarea = allscreen[i].WorkingArea;
                                    }

                                }
                            }

                            fomr1 = new FormLucency(e.img, e.imgname, listimage, specialid, e.imageindex, workingarea);
                            // The viewer's click events go to HandelClickMore, and the chat views
                            // lose focus handling while it is open.
                            fomr1.ClickSend += new FormLucency.ClickEventHandler(HandelClickMore);
                            ((FriendChat)RightPanelForm[PanelName.FriendChat]).FocusEnabled = false;
                            // leftnotice is checked for disposal here as well as null before its
                            // focus flag is changed.
                            if (leftnotice != null && !leftnotice.IsDisposed)
                            {
                                leftnotice.FocusEnabled = false;
                            }
                            ((RobotChat)RightPanelForm[PanelName.RobotChat]).FocusEnabled = false;
                            // Setting TopMost before Show and clearing it after brings the viewer
                            // to the front without keeping it above other windows.
                            fomr1.TopMost = true;
                            fomr1.Show();
                            fomr1.TopMost = false;

                        }

                        break;
                    // Opens a map: e.Args from index 5 up to the first "]" is split on ':';
                    // "12345p:q:r:s]" gives [p,q,r,s] and the argument "r,q,s".
                    case NewMessageNotice.MessageNoticeClickType.ShowMap:
                        {
                            // Without a "]" the length is negative, Substring throws, and the
                            // outer catch logs it.
                            string[] address = e.Args.Substring(5, e.Args.IndexOf("]") - 5).Split(new char[] { ':' });
                            // Fewer than four fields means no map is started.
                            if (address.Length > 3)
                            {
                                string msstring = address[2] + "," + address[1] + "," + address[3];

                                Process.Start(Func.OpenMapPath, msstring);
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors are swallowed; they are logged with a time stamp and the method name only
                // when LogErrorWrite is set.
                if (Func.LogErrorWrite == true)
                {
                    DateTime time = DateTime.Now;
                    Log.ErrorWrite(time.ToString("HH:mm:ss") + "   HandelClickNewMessage:" + ex.Message);
                }
            }

        }
     
        /// <summary>
        /// Reacts to a notice window request: either sets whether the chat list keeps its selection
        /// while hovered, or returns to the login form after a lock cancel; other types are
        /// ignored.
        /// </summary>
        private void ShowTiShiKuang(ConstructPara.TishiKuangShowType e, bool enablefocus)
        {
            try
            {
                if (e == ConstructPara.TishiKuangShowType.ChatListEnableFocus)
                {
                    //控制当鼠标悬浮时就锁定列表不让切换
                    chatListBox1.EnterFocus = enablefocus;
                }
                else if (e == ConstructPara.TishiKuangShowType.ComputerLockCancel)
                {
                    // FormBackToLogin runs inside the try, so its errors are logged here as well.
                    FormBackToLogin();
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite == true)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   ShowTiShiKuang:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Scroll-end handler that loads the next page of company search results.
        /// </summary>
        public void ClickVScroll(object sender, _ChatListBox.ClickItemEventArgs e)
        {
            // No network, no request; the click is dropped rather than queued.
            if (Func.CurrentNetworkStatus == false)
            {
                //网络异常，业务服务器没有连接上时直接退出
                return;
            }
            // A page is only added when the Task queue is empty, so one scroll burst cannot queue
            // several pages at once.
            if (Task.Count == 0)
            {
                // All must hold: LastFlag false, the common tab and the cloud navigation item
                // selected, and a search text that is non-empty and not the hint text containing
                // "搜索企业".
                if (LastFlag == false && SelectedIndex == (panelleft.Controls.IndexOf(pictureBoxchangyong))
                    && NavigationIndex == (panelnavigation.Controls.IndexOf(labelcloud)) &&
                    !string.IsNullOrEmpty(textBoxsearch.Text) && textBoxsearch.Text.Contains("搜索企业") == false)
                {
                    // currentpage advances before the query is built, so page 1 is followed by a
                    // request for page 2.
                    currentpage++;
                    //添加查询数据
                    MainForm.QueryPara t = new MainForm.QueryPara("", currentpage, "", textBoxsearch.Text, MainForm.SearchQueryType.AddSearch);
                    Task.Enqueue(t);
                }
            }
        }

        /// <summary>
        /// Refreshes views after a contact's info changes: on the messages tab the head image and
        /// nickname, on the contacts tab the panel of the selected group.
        /// </summary>
        private void UpdateUIAccordingPersonInfo(string sender, Image img, string nickname, bool updatenickname)
        {
            try
            {
                // The same steps run on the UI thread, through Invoke when called from a worker
                // thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler((s, ev) =>
                    {
                        // Messages tab: the list item and the open chat get the new head image;
                        // updatenickname decides whether the list also takes the nickname.
                        if (SelectedIndex == (panelleft.Controls.IndexOf(pictureBoxxiaoxi)))
                        {
                            chatListBox1.UpdateHeadImage(sender, img, nickname, updatenickname);
                            ((FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateSenderHeadImage(sender, img);
                        }
                        // Contacts tab: selected item "3" refreshes the new-friend panel, "0"
                        // rebuilds and shows MyFriend, "1" rebuilds and shows MyGroup.
                        if (SelectedIndex == (panelleft.Controls.IndexOf(pictureBoxtongxunlu)))
                        {
                            string selectedItem = chatListBox1.GetSelectedItem();
                            if (!string.IsNullOrEmpty(selectedItem) && selectedItem == "3")
                            {
                                this.UpdateUIRightTongXunLu(PanelName.NewFriend);
                            }
                            if (!string.IsNullOrEmpty(selectedItem) && selectedItem == "0")
                            {
                                ((MyFriend)RightPanelForm[PanelName.MyFriend]).Init(MyFriend, 1);
                                // The right panel is cleared before the rebuilt view is added, so
                                // only one view is shown.
                                this.splitContainer1.Panel2.Controls.Clear();
                                this.splitContainer1.Panel2.Controls.Add(RightPanelForm[PanelName.MyFriend]);

                            }
                            if (!string.IsNullOrEmpty(selectedItem) && selectedItem == "1")
                            {
                                ((MyGroup)RightPanelForm[PanelName.MyGroup]).Init(MyGroupInfo, 1);
                                this.splitContainer1.Panel2.Controls.Clear();
                                this.splitContainer1.Panel2.Controls.Add(RightPanelForm[PanelName.MyGroup]);
                            }
                        }
                    }));
                }
                else
                {
                    // Same refresh as the Invoke path above, run directly on the UI thread.
                    if (SelectedIndex == (panelleft.Controls.IndexOf(pictureBoxxiaoxi)))
                    {
                        chatListBox1.UpdateHeadImage(sender, img, nickname, updatenickname);
                        ((FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateSenderHeadImage(sender, img);
                    }
                    if (SelectedIndex == (panelleft.Controls.IndexOf(pictureBoxtongxunlu)))
                    {
                        // Each selection value is tested separately, so at most one panel is
                        // rebuilt.
                        string selectedItem = chatListBox1.GetSelectedItem();
                        if (!string.IsNullOrEmpty(selectedItem) && selectedItem == "3")
                        {
                            this.UpdateUIRightTongXunLu(PanelName.NewFriend);

                        }
                        if (!string.IsNullOrEmpty(selectedItem) && selectedItem == "0")
                        {
                            ((MyFriend)RightPanelForm[PanelName.MyFriend]).Init(MyFriend, 1);
                            this.splitContainer1.Panel2.Controls.Clear();
                            this.splitContainer1.Panel2.Controls.Add(RightPanelForm[PanelName.MyFriend]);

                        }
                        if (!string.IsNullOrEmpty(selectedItem) && selectedItem == "1")
                        {
                            ((MyGroup)RightPanelForm[PanelName.MyGroup]).Init(MyGroupInfo, 1);
                            this.splitContainer1.Panel2.Controls.Clear();
                            this.splitContainer1.Panel2.Controls.Add(RightPanelForm[PanelName.MyGroup]);
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite == true)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   UpdateUIAccordingPersonInfo:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Puts a loaded content-share image into the open friend chat, only while the messages tab
        /// is showing; otherwise the image is dropped.
        /// </summary>
        private void UpdateContentShareImage(string msgid, Image img, string memid)
        {
            try
            {
                // Marshals onto the UI thread when called from a worker thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler((s, ev) =>
                    {
                        if (SelectedIndex == (panelleft.Controls.IndexOf(pictureBoxxiaoxi)))
                        {
                            ((FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateContentShareImage(memid, img, msgid);
                        }
                    }));
                }
                else
                {
                    // FriendChat.UpdateContentShareImage takes memid first and msgid last, the
                    // reverse of this method's own order.
                    if (SelectedIndex == (panelleft.Controls.IndexOf(pictureBoxxiaoxi)))
                    {
                        ((FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateContentShareImage(memid, img, msgid);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite == true)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   UpdateContentShareImage:" + ex.Message);
                }
            }

        }
        /// <summary>
        /// Puts a loaded content-share image into the robot chat; unlike the friend version it does
        /// not check which tab is showing.
        /// </summary>
        private void UpdateRobotContentShareImage(string ppid, string robotid, string msgid, Image contentshareimg)
        {
            try
            {
                // Same UI-thread marshalling as the other image updates.
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler((s, ev) =>
                    {
                        ((RobotChat)RightPanelForm[PanelName.RobotChat]).UpdateContentShareImage(ppid, robotid, contentshareimg, msgid);
                    }));
                }
                else
                {
                    ((RobotChat)RightPanelForm[PanelName.RobotChat]).UpdateContentShareImage(ppid, robotid, contentshareimg, msgid);
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite == true)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   UpdateRobotContentShareImage:" + ex.Message);
                }
            }
        }
       
        /// <summary>
        /// Puts a loaded card image into the open friend chat, only while the messages tab is
        /// showing.
        /// </summary>
        private void UpdateCardImage(string msgid, Image img, string memid)
        {
            try
            {
                // Marshals onto the UI thread when called from a worker thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler((s, ev) =>
                    {
                        if (SelectedIndex == (panelleft.Controls.IndexOf(pictureBoxxiaoxi)))
                        {
                            ((FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateCardImage(memid, img, msgid);
                        }
                    }));
                }
                else
                {
                    // Same tab check and argument order as UpdateContentShareImage.
                    if (SelectedIndex == (panelleft.Controls.IndexOf(pictureBoxxiaoxi)))
                    {
                        ((FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateCardImage(memid, img, msgid);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite == true)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   UpdateCardImage:" + ex.Message);
                }
            }

        }

    }

}
