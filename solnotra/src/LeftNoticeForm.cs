/*
 * Implements a borderless notification panel that wraps a NewMessageNotice list control and can
 * read notifications aloud. At construction it loads up to 20 stored recent records and turns each
 * row into a MessageNoticeItem. After that, other threads push updates through wrapper methods
 * that marshal onto the UI thread with Invoke. When voice broadcast is on, UpdateItems builds a
 * spoken sentence with TextToVoice/TextAnalyze and enqueues a Task. BackGroundQueryThread drains
 * those tasks into wav files over HTTP and appends PlayPara entries, which PlaySoundThread feeds
 * into a hidden media player every 500 ms. Item clicks and context-menu commands parse tagged
 * text, act on files and folders locally, and re-raise everything else as ClickNewMessage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using _ChatPanel.NewMessageNotice;
using _ChatPanel.ResourceTool;
using System.Net;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.IO;
using solnotra.RightPanel;
using solnotra.Tool;
using MessageNoticeClickType = _ChatPanel.NewMessageNotice.NewMessageNotice.MessageNoticeClickType;
using MessageNoticeClickEventArgs = _ChatPanel.NewMessageNotice.NewMessageNotice.MessageNoticeClickEventArgs;

namespace solnotra
{
    public partial class LeftNoticeForm : Form
    {
        /// <summary>
        /// Retry counter for failed token requests. Only BackGroundQueryThread increments it and
        /// nothing resets it, so an empty token response is re-queued at most twice over the form's
        /// lifetime.
        /// </summary>
        private int cout = 0;
        public MainForm.ShowUI ShowState = MainForm.ShowUI.HaveClosed;
        /// <summary>
        /// Worker that runs BackGroundQueryThread. It is created and started in
        /// LeftNoticeForm_Load, not in the constructor.
        /// </summary>
        private BackgroundWorker BackGroundThread = null;
        /// <summary>
        /// Worker that runs PlaySoundThread, also started in LeftNoticeForm_Load.
        /// </summary>
        private BackgroundWorker BackGroundPlaySoundThread = null;
        /// <summary>
        /// FIFO of speech jobs. It stays null until Load, so every enqueue point checks for null,
        /// and updates that arrive before Load produce no announcement. Enqueue in UpdateItems and
        /// dequeue in the worker both lock objectqueue.
        /// </summary>
        private Queue<Task> BackgroundTask = null;
        /// <summary>
        /// Pending playback entries. It is a list rather than a queue because PlaySoundThread picks
        /// SinglePlay and PlaySound entries ahead of any CyclePlay entries that were queued
        /// earlier.
        /// </summary>
        private List<PlayPara> TaskPlaySond = null;
        /// <summary>
        /// CyclePlay marks announcements queued by the background thread. SinglePlay marks a
        /// clicked replay of an announcement, and PlaySound marks a received voice message. The
        /// last two take priority in PlaySoundThread.
        /// </summary>
        public enum PlayType { CyclePlay = 0, SinglePlay = 1, PlaySound = 2 };
        /// <summary>
        /// Mirrors the saved openvoice setting. The worker threads read it too: when it is false
        /// the query thread clears the speech queue and the play thread clears pending entries.
        /// </summary>
        private bool Play = false;
        /// <summary>
        /// 38x38, 32-bit list that is only created when stored records exist. ConstructPara uses it
        /// to normalise friend-request avatars, and that branch is only reached from the
        /// constructor's non-empty case.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// 52x52, 32-bit scratch list, created in both constructor branches. Business-card images
        /// are passed through it and it is cleared afterwards.
        /// </summary>
        private System.Windows.Forms.ImageList imageList2;
        /// <summary>
        /// Static lock, so every instance of the form shares it when touching imageList1 in
        /// ConstructPara.
        /// </summary>
        private static readonly object LockImageList = new object();

        /// <summary>
        /// Construction order matters. InitializeComponent creates the controls, the media player
        /// is added next, and only then are the stored records loaded. BackgroundTask is still null
        /// here, so historic items never trigger speech.
        /// </summary>
        public LeftNoticeForm()
        {
            InitializeComponent();
            // These styles together make the form paint itself double-buffered.
            // LeftNoticeForm_Paint then fills the whole client area on each paint without flicker,
            // and ResizeRedraw repaints it after every resize.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // The player is created in code, and any failure is swallowed inside
            // ConstructMediaPlayer. For that reason later reads of axWindowsMediaPlayer1 sit
            // inside try/catch blocks that report MusicInvalid instead.
            ConstructMediaPlayer();
            // SetUIFont sizes panel1 from this.Width, so it must run after InitializeComponent has
            // set ClientSize to 404x565.
            SetUIFont();
            // Each two-digit hex string is parsed as base 16, for example "ee" gives 238. The
            // slider gets three grays, 238 by default, 221 on hover and 204 when pressed, so it
            // darkens with interaction.
            newMessageNotice1.ScrollSliderDefaultColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            newMessageNotice1.ScrollSliderInColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16));
            newMessageNotice1.ScrollSliderDownColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
            // The designer sets these images to null, so the control gets its icons here from the
            // resources.
            newMessageNotice1.ImageQingChu = Properties.Resources.tongzhiguanbi;
            newMessageNotice1.ImageAgree1 = Properties.Resources.tongzhijieshou1;
            newMessageNotice1.ImageAgree2 = Properties.Resources.tongzhijieshou2;
            newMessageNotice1.ImageDeny1 = Properties.Resources.tongzhijujue1;
            newMessageNotice1.ImageDeny2 = Properties.Resources.tongzhijujue2;
            newMessageNotice1.ImageWeiDuYuanDian = Properties.Resources.wei_du_yu_yin;
            newMessageNotice1.ImageReply = Properties.Resources.tongzhihuifu;
            newMessageNotice1.ImagePlay = Properties.Resources.tongzhishengyingdanduuan;
            newMessageNotice1.LinkImage = Properties.Resources.cha_kan_xiang_qing_jian_tou;
            newMessageNotice1.ImageSplit = Properties.Resources.fen_ge_xian;
            newMessageNotice1.ImageAlarm = Properties.Resources.tongzhibaojing;
            newMessageNotice1.ImageTongZhi = Properties.Resources.tongzhixiaoxi;
            newMessageNotice1.ImageYuanChengZhuoMian = Properties.Resources.tongzhiyuanchengzhuomian;
            newMessageNotice1.ReceiveYuYinImage1 = Properties.Resources.dui_fang_yu_yin_1;
            newMessageNotice1.ReceiveYuYinImage2 = Properties.Resources.dui_fang_yu_yin_2;
            newMessageNotice1.ReceiveYuYinImage3 = Properties.Resources.dui_fang_yu_yin_3;
            // Every interaction with a list item reaches this form through HandelClickNewMessage.
            // That handler decides what to do locally and what to forward.
            newMessageNotice1.ClickNewMessage += new NewMessageNotice.ClickVScrollHandler(HandelClickNewMessage);
            // Initial size fills the area below the 40-pixel header. Paint and Resize later
            // replace this with a 2-pixel inset at (2,42).
            newMessageNotice1.Size = new System.Drawing.Size(this.Width, this.Height - 40);
            newMessageNotice1.Location = new System.Drawing.Point(0, 40);
            ShowInTaskbar = false;
            toolTip1.AutoPopDelay = 10000;
            toolTip1.IsBalloon = false;
            toolTip1.ShowAlways = true;

            // Registers an empty tooltip and hides it at once. Later ShowToolTip clicks compare
            // GetToolTip against e.Args, so the control must already be known to toolTip1.
            toolTip1.SetToolTip(newMessageNotice1, "");
            toolTip1.Hide(newMessageNotice1);

            // The initial voice state comes from the saved setting. pictureBox1 acts as the toggle
            // icon, pictureBox2 shows the animated wave only while broadcast is on, and the
            // tooltip names the action a click would take.
            if (Func.AutoLoginPara1.openvoice)
            {
                Play = true;
                pictureBox1.Image = Properties.Resources.tongzhishengyinguan;
                pictureBox2.Image = Properties.Resources.yinbo_dongxiao;
                toolTip1.SetToolTip(this.pictureBox1, "停止语音播报");
            }
            else
            {
                Play = false;
                pictureBox1.Image = Properties.Resources.tongzhiguanbishengyin;
                pictureBox2.Image = Properties.Resources.tongzhiyinbo;
                toolTip1.SetToolTip(this.pictureBox1, "开启语音播报");
            }

            // Manual start position makes the form use the Location assigned below instead of the
            // default placement by Windows.
            this.StartPosition = FormStartPosition.Manual;
            this.Location = new Point(2100, 300);
            DataTable dt = new DataTable();
            // Reads at most 20 latest rows into dt, which matches MaxMessageCout = 20 set on the
            // list control in the designer.
            XmlHelper4.GetLatestNews(Func.LatestNews, Func.database, 20, ref dt);
            if (dt.Rows.Count > 0)
            {
                // imageList1 is created only in this branch because only ConstructPara's
                // friend-request path uses it.
                imageList1 = new System.Windows.Forms.ImageList();
                imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
                // A 32-bit colour depth with a transparent key keeps avatar alpha when images are
                // normalised through the list.
                imageList1.ImageSize = new System.Drawing.Size(38, 38);
                imageList1.TransparentColor = Color.Transparent;
                imageList2 = new System.Windows.Forms.ImageList();
                imageList2.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
                imageList2.ImageSize = new System.Drawing.Size(52, 52);
                imageList2.TransparentColor = Color.Transparent;
                // ConstructPara appends straight to newMessageNotice1.Items, so historic rows
                // bypass AddNewItem and the speech queue.
                ConstructPara(dt);
            }
            else
            {
                // With no stored rows, imageList1 stays null and only the placeholder label is
                // shown.
                imageList2 = new System.Windows.Forms.ImageList();
                imageList2.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
                imageList2.ImageSize = new System.Drawing.Size(52, 52);
                imageList2.TransparentColor = Color.Transparent;
                newMessageNotice1.Visible = true;
                labelnoresult.Visible = true;
                labelnoresult.BringToFront();
                // Centres the label below the header. With Width 404, Height 565, panel1 at Y 2
                // and height 40, Y = 2 + 40 + (565 - 40) / 2 = 42 + 262 = 304. For a label 77
                // pixels wide, X = (404 - 77) / 2 = 163.
                labelnoresult.Location = new Point((this.Width - labelnoresult.Width) / 2, panel1.Location.Y + panel1.Height + (this.Height - panel1.Height) / 2);
            }
        }

        /// <summary>
        /// Builds the hidden ActiveX media player. Visible is set false before and after
        /// initialisation so the player never appears. The control is added to this form between
        /// BeginInit and EndInit. If the control cannot be created, the empty catch leaves the
        /// field in whatever state it reached.
        /// </summary>
        private void ConstructMediaPlayer()
        {
            try
            {
                this.axWindowsMediaPlayer1 = new AxWMPLib.AxWindowsMediaPlayer();
                this.axWindowsMediaPlayer1.Visible = false;
                ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).BeginInit();
                this.Controls.Add(this.axWindowsMediaPlayer1);
                ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).EndInit();
                this.axWindowsMediaPlayer1.Enabled = true;
                this.axWindowsMediaPlayer1.Location = new System.Drawing.Point(210, 6);
                this.axWindowsMediaPlayer1.Name = "axWindowsMediaPlayer1";
                this.axWindowsMediaPlayer1.Size = new System.Drawing.Size(75, 23);
                this.axWindowsMediaPlayer1.TabIndex = 13;
                this.axWindowsMediaPlayer1.Visible = false;
            }
            catch
            { }
        }
        /// <summary>
        /// Delegates to the list control. listimagename is filled by the control in step with the
        /// returned images.
        /// </summary>
        public List<Image> GetAllImage(ref List<string> listimagename)
        {
            return newMessageNotice1.GetAllImage(ref listimagename);
        }
        /// <summary>
        /// Write-only switch forwarded to the control's EnterFocus property.
        /// </summary>
        public bool FocusEnabled
        {
            set
            {
                newMessageNotice1.EnterFocus = value;
            }
        }

        /// <summary>
        /// Same signature as the control's handler, so HandelClickNewMessage can forward the
        /// control's event args unchanged.
        /// </summary>
        public delegate void ClickVScrollHandler(object sender, NewMessageNotice.MessageNoticeClickEventArgs e);
        /// <summary>
        /// Raised for click types this form does not handle itself and for MusicInvalid notices.
        /// PlaySoundThread raises it from a BackgroundWorker thread, so subscribers may be called
        /// off the UI thread.
        /// </summary>
        public event ClickVScrollHandler ClickNewMessage;
        /// <summary>
        /// Callable from any thread. It persists the record if one is given, builds the spoken
        /// sentence, queues speech when broadcast is on, and finally adds the item on the UI
        /// thread. Any exception is logged, if logging is enabled, and dropped.
        /// </summary>
        public void UpdateItems(MessageNoticeItem item, XmlHelper4.LatestRecord latestRecord1)
        {
            try
            {
                if (latestRecord1 != null)
                {
                    // The record is stored before the UI is touched, so it survives in the recent
                    // list even if adding the row fails.
                    XmlHelper4.AddNewRecordToLatset(Func.LatestNews, Func.database, latestRecord1);
                }


                string strvoice = "";
                bool addvoice = false;
                // TextToVoice sets addvoice to true only when the content is a voice message. Both
                // ref variables start empty or false here because TextToVoice never resets
                // addvoice.
                TextToVoice(item, ref strvoice, ref addvoice);
                string strrestore = item.MessageContent;
                // Same lock that BackGroundQueryThread takes when it dequeues.
                lock (objectqueue)
                {
                    if (Play)
                    {
                        string strvoicename = "";
                        if (addvoice)
                        {
                            // Voice content looks like "[语音消息name;...]". The 5-character prefix is
                            // skipped and the text is cut at the first ']'. For "[语音消息a.amr;x;3]",
                            // atr is "a.amr;x;3" and file is "a.amr".
                            string atr = strrestore.Substring(5, strrestore.IndexOf("]") - 5);
                            string file = atr.Substring(0, atr.IndexOf(";"));
                            // CombineInFolder returns an empty string if the name resolves outside
                            // VoicePath. The voice file is then not queued for playback after the
                            // announcement.
                            strvoicename = CombineInFolder(Func.VoicePath, file);
                            item.FullFilePath = strvoicename;
                        }
                        // msgId later becomes the wav file name. strvoicename is the received
                        // voice file to play right after the spoken announcement.
                        Task t = new Task(QueryType.TextToVoice, strvoice, item.Mseeage.msgId, strvoicename);
                        if (BackgroundTask != null) BackgroundTask.Enqueue(t);
                    }
                }
                // Invoke is synchronous, so a background caller waits until the row has been
                // added.
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        // The placeholder label was brought to front in the constructor, so the
                        // list must be brought forward again once the first live item arrives.
                        labelnoresult.Visible = false;
                        newMessageNotice1.Visible = true;
                        newMessageNotice1.BringToFront();
                        newMessageNotice1.AddNewItem(item);
                    }));
                }
                else
                {
                    labelnoresult.Visible = false;
                    newMessageNotice1.Visible = true;
                    newMessageNotice1.BringToFront();
                    newMessageNotice1.AddNewItem(item);
                }
            }
            catch (Exception ex)
            {
                // Errors are written only when Func.LogErrorWrite is set, and are otherwise
                // swallowed.
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateNewMessage:" + ex.Message);
            }
        }
        /// <summary>
        /// Marshals to the UI thread and lets the control update the friend request identified by
        /// memid and msgid. Failures are logged when logging is on.
        /// </summary>
        public void UpdateAddFriendState(string memid, string msgid, string state)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        newMessageNotice1.UpdateAddFriendState(memid, msgid, state);
                    }));
                }
                else
                    newMessageNotice1.UpdateAddFriendState(memid, msgid, state);
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   DeleteGroupItem:" + ex.Message);
            }
        }

        /// <summary>
        /// Marshals to the UI thread and removes the group's rows from the control. Exceptions are
        /// logged, not thrown.
        /// </summary>
        public void DeleteGroupItem(string groupid)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        newMessageNotice1.DeleteGroupItem(groupid);
                    }));
                }
                else
                    newMessageNotice1.DeleteGroupItem(groupid);
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   DeleteGroupItem:" + ex.Message);
            }
        }
        /// <summary>
        /// UI-thread wrapper that removes a friend's rows. Any exception is silently ignored.
        /// </summary>
        public void DeleteFriendItem(string memid)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        newMessageNotice1.DeleteFriendItem(memid);
                    }));
                }
                else
                    newMessageNotice1.DeleteFriendItem(memid);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Has no try/catch, so an exception from the control propagates to the caller, through
        /// Invoke when the call was marshalled.
        /// </summary>
        public void UpdateRemoteDesk(string memid, string status)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    newMessageNotice1.UpdateRemoteDesk(memid, status);
                }));
            }
            else
                newMessageNotice1.UpdateRemoteDesk(memid, status);
        }

        /// <summary>
        /// UI-thread wrapper with no exception handling, so control errors reach the caller.
        /// </summary>
        public void UpdateOfficeHaveRead(string companyid, string robotid, string msgid)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    newMessageNotice1.UpdateOfficeHaveRead(companyid, robotid, msgid);
                }));
            }
            else
                newMessageNotice1.UpdateOfficeHaveRead(companyid, robotid, msgid);
        }
        /// <summary>
        /// The result is captured by the anonymous delegate. Because Invoke blocks until the
        /// delegate has run, result is assigned before the method returns.
        /// </summary>
        public bool UpdateCloudOfficeStatus(string pubid, string robotid1, string flowApplicationFormId, string content)
        {
            bool result = false;
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    result = newMessageNotice1.UpdateCloudOfficeStatus(pubid, robotid1, flowApplicationFormId, content);
                }));
            }
            else
                result = newMessageNotice1.UpdateCloudOfficeStatus(pubid, robotid1, flowApplicationFormId, content);
            return result;
        }
        /// <summary>
        /// Business-card images are added to imageList2 under key "1" and read back, so the control
        /// receives an image at the list's 52x52, 32-bit format. Image, location, voice, video and
        /// file updates pass through unchanged, and every other type is ignored.
        /// </summary>
        public void UpdateConetntImageOrVoice(FriendChat.NewMessageType type, string msgid, Image img, int voicetime, string fullpath)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    if (type == FriendChat.NewMessageType.AddBussinessCard)
                    {
                        // Clearing first keeps key "1" unique. Clearing again afterwards leaves
                        // the scratch list empty for ContentAnalyze's business-card path.
                        imageList2.Images.Clear();
                        imageList2.Images.Add("1", img);
                        img = imageList2.Images["1"];
                        newMessageNotice1.UpdateConetntImageOrVoice(msgid, img, voicetime, fullpath);
                        imageList2.Images.Clear();
                    }
                    else if (type == FriendChat.NewMessageType.AddImage ||
                    type == FriendChat.NewMessageType.AddLocation ||
                    type == FriendChat.NewMessageType.AddVoice || type == FriendChat.NewMessageType.AddVideo || type == FriendChat.NewMessageType.AddFile)
                        newMessageNotice1.UpdateConetntImageOrVoice(msgid, img, voicetime, fullpath);
                }));
            }
            else
            {
                if (type == FriendChat.NewMessageType.AddBussinessCard)
                {
                    imageList2.Images.Clear();
                    imageList2.Images.Add("1", img);
                    img = imageList2.Images["1"];
                    newMessageNotice1.UpdateConetntImageOrVoice(msgid, img, voicetime, fullpath);
                    imageList2.Images.Clear();
                }
                else if (type == FriendChat.NewMessageType.AddImage ||
                    type == FriendChat.NewMessageType.AddLocation ||
                    type == FriendChat.NewMessageType.AddVoice || type == FriendChat.NewMessageType.AddVideo || type == FriendChat.NewMessageType.AddFile)
                    newMessageNotice1.UpdateConetntImageOrVoice(msgid, img, voicetime, fullpath);
            }
        }
        /// <summary>
        /// UI-thread wrapper that swaps the content image of message msgid.
        /// </summary>
        public void UpdateContentImage(string msgid, Image img)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    newMessageNotice1.UpdateContentImage(msgid, img);
                }));
            }
            else
                newMessageNotice1.UpdateContentImage(msgid, img);
        }
        /// <summary>
        /// Maps the transfer state to a stored status string: "3" for finished or downloading, "-1"
        /// for exception or error, "-2" for abort, and no write otherwise. The status is persisted
        /// first, then the progress row is updated on the UI thread. Any exception skips both and
        /// is swallowed.
        /// </summary>
        public void UpdateDownLoadPercent(string memid1, double percent, string msgid, TransferState state, RecordFileInfo fileinfo)
        {
            try
            {
                string downloadstate = "";
                if (state == TransferState.Completed)     //下载完成
                {
                    // For a folder transfer (FileType wjj), Completed writes nothing here.
                    if (fileinfo.FileType != _ChatPanel.ResourceTool.FileType.wjj.ToString())
                        downloadstate = "3";
                }
                else if (state == TransferState.DownlaodFile)  //正在下载，只存储下载一次以下载一次的不存储
                {
                    downloadstate = "3";
                }
                else if (state == TransferState.completeone)    //下载完成一个文件
                {
                    // A single-file completion is recorded only once percent has reached 1 or
                    // more.
                    if (percent >= 1)
                    {
                        downloadstate = "3";
                    }
                }
                else if (state == TransferState.Exception || state == TransferState.Error)
                {
                    downloadstate = "-1";
                }
                else if (state == TransferState.Abort)
                {
                    downloadstate = "-2";
                }
                if (!string.IsNullOrEmpty(downloadstate))
                {
                    // memid1 carries two ids separated by a comma, for example "123,456" gives
                    // msg[0] "123" and msg[1] "456". A value without a comma skips persistence but
                    // still updates the UI.
                    string[] msg = memid1.Split(',');
                    if (msg.Length > 1)
                    {
                        XmlHelper4.UpdateLatestTransferFileState(Func.LatestNews, msg[0], msg[1], msgid, downloadstate, fileinfo.SavePath, Func.database);
                    }
                }
                // fileinfo is dereferenced for SavePath and FileName, so a null fileinfo throws
                // into the empty catch and the UI is not updated.
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        newMessageNotice1.UpdateDownLoadPercent(msgid, percent, fileinfo.SavePath, fileinfo.FileName, state);
                    }));
                }
                else
                {
                    newMessageNotice1.UpdateDownLoadPercent(msgid, percent, fileinfo.SavePath, fileinfo.FileName, state);
                }
            }
            catch
            { }
        }
        /// <summary>
        /// UI-thread wrapper that marks the transfer for msgid as cancelled or not. Exceptions are
        /// ignored.
        /// </summary>
        public void UpdateFileTransferState(string msgid, bool cancel)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        newMessageNotice1.UpdateFileTransferState(msgid, cancel);
                    }));
                }
                else
                {
                    newMessageNotice1.UpdateFileTransferState(msgid, cancel);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Not marshalled, so it must be called on the UI thread.
        /// </summary>
        public void ClearPersonChat()
        {
            newMessageNotice1.ClearPersonChat();
        }
        /// <summary>
        /// Not marshalled either, so it must also run on the UI thread.
        /// </summary>
        public void ClearRobotChat()
        {
            newMessageNotice1.ClearRobotChat();
        }

        /// <summary>
        /// Dispatches on e.clicktype. Tooltips, deletion, external playback, opening and copying
        /// paths, downloads, save-as, copying and voice playback are handled here. Any other type
        /// is re-raised as ClickNewMessage with the same args. It runs on whichever thread the
        /// control raises its event from.
        /// </summary>
        private void HandelClickNewMessage(object sender, MessageNoticeClickEventArgs e)
        {
            try
            {
                if (e.clicktype == MessageNoticeClickType.MouseMoveIntoControl)
                {
                    // Hides any tooltip as soon as the pointer enters the control.
                    toolTip1.Hide(newMessageNotice1);
                }
                else if (e.clicktype == MessageNoticeClickType.delete)
                {
                    int type = e.messagetype;
                    string msgid = e.msgid;
                    // Deletes only the stored recent record identified by message type and id.
                    XmlHelper4.DeleteOneRecordOfLatest(Func.LatestNews, Func.database, type, msgid);
                }
                else if (e.clicktype == MessageNoticeClickType.Play)
                {
                    // e.chatcontent is passed as the single argument to the configured external
                    // player. Spaces become "@#@" so the path does not split into several
                    // command-line arguments. Nothing happens when Func.VLCMediaPlayerPath is
                    // empty.
                    string RemotePath = e.chatcontent;
                    if (!string.IsNullOrEmpty(Func.VLCMediaPlayerPath))
                    {
                        RemotePath = RemotePath.Replace(" ", "@#@");
                        System.Diagnostics.Process.Start(Func.VLCMediaPlayerPath, RemotePath);
                    }
                }
                else if (e.clicktype == MessageNoticeClickType.OPenFile)
                {
                    //打开文件
                    string filepath = e.chatcontent;
                    // Existing files open through the shell. A missing file shows a dialog
                    // offering re-download, and OK there calls TriggerDownloadEvent with e.msgid
                    // and e.IsQun.
                    if (File.Exists(filepath))
                    {
                        System.Diagnostics.Process.Start(filepath);
                    }
                    else
                    {
                        ShowDirectoryNotExit("此文件不存在，已经被删除或者移动，是否需要重新下载?", true, e.msgid, e.IsQun);
                    }
                }
                else if (e.clicktype == MessageNoticeClickType.OpenDirectory)
                {
                    //打开目录
                    if (Directory.Exists(e.chatcontent))
                    {
                        // Passing a directory path to Process.Start opens it in the shell.
                        System.Diagnostics.Process.Start(e.chatcontent);
                    }
                    else
                    {
                        ShowDirectoryNotExit("此目录不存在，已经被删除或者移动到其它位置。", false, "", false);
                    }
                }
                else if (e.clicktype == MessageNoticeClickType.Copy_File_Or_Dir)
                {
                    //复制目录或者文件路径到剪切板
                    string path = e.chatcontent;
                    // Only existing directories are placed on the clipboard, as a file-drop list
                    // so they can be pasted as a folder. Any other path is reported through
                    // ClickNewMessage as MusicInvalid, with the message text carried in voicepath.
                    if (Directory.Exists(path))
                    {
                        System.Collections.Specialized.StringCollection strcoll = new System.Collections.Specialized.StringCollection();
                        strcoll.Add(path);
                        System.Windows.Forms.Clipboard.SetFileDropList(strcoll);
                    }
                    else
                    {
                        if (ClickNewMessage != null)
                        {
                            e.clicktype = MessageNoticeClickType.MusicInvalid;
                            e.voicepath = "该目录不存在或者已被删除";
                            ClickNewMessage(this, e);
                        }
                    }
                }
                else if (e.clicktype == MessageNoticeClickType.DownLoadFile)
                {
                    //被拒绝的文件传输再次传输
                    string content = "";
                    // Stored file records look like "[文件{json}]". Substring(3, Length - 4) drops
                    // the 3-character prefix and the final ']'. For example "[文件{"a":1}]" has
                    // length 11 and yields {"a":1}.
                    XmlHelper4.GetOneMessage(Func.LatestNews, Func.database, e.msgid, ref content);
                    string json = content.Substring(3, content.Length - 4);
                    JObject jsonobj = JObject.Parse(json);
                    RecordFileInfo info = JsonConvert.DeserializeObject<RecordFileInfo>(json);
                    // With no stored save path, the file goes to the FileRecv folder under its own
                    // name.
                    if (string.IsNullOrEmpty(info.SavePath))
                        info.SavePath = Path.Combine(Func.FileRecv, info.FileName);
                    // The temporary file sits beside the target and is named after FilePath plus
                    // ".tmp". For example SavePath dir\a.txt with FilePath "x" gives dir\x.tmp.
                    info.Operationfilepath = Path.Combine(Path.GetDirectoryName(info.SavePath), info.FilePath + ".tmp");
                    //传出下载事件
                    if (ClickNewMessage != null)
                    {
                        // The rewritten info replaces chatcontent. addfriendrequest and fill are
                        // set false here, while the save-as path below sets both true, which lets
                        // subscribers tell a plain re-download from a user-chosen location.
                        e.chatcontent = Newtonsoft.Json.JsonConvert.SerializeObject(info);
                        e.addfriendrequest = false;
                        e.fill = false;
                        ClickNewMessage(this, e);
                    }
                }
                else if (e.clicktype == MessageNoticeClickType.PlayMusic)
                {
                    ClickNewMessage(this, e);
                }
                else if (e.clicktype == MessageNoticeClickType.DownLoad)
                {
                    //另存为文件
                    if (e.fill)
                    {
                        SaveFileDialog sfd = new SaveFileDialog();
                        sfd.Title = "请选择要保存的位置";
                        sfd.Filter = "All|*.";
                        // The dialog starts in the desktop folder and suggests e.chatcontent as
                        // the file name.
                        sfd.FileName = e.chatcontent;
                        sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                        if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            string content = "";
                            // The record is read only after the user confirms, so cancelling the
                            // dialog touches neither the store nor any event.
                            XmlHelper4.GetOneMessage(Func.LatestNews, Func.database, e.msgid, ref content);
                            string json = content.Substring(3, content.Length - 4);
                            JObject jsonobj = JObject.Parse(json);
                            RecordFileInfo info = JsonConvert.DeserializeObject<RecordFileInfo>(json);
                            if (!string.IsNullOrEmpty(sfd.FileName))
                            {
                                //传出下载事件,为了解决在下载点击在修改名称的情况下，不创建临时文件
                                if (ClickNewMessage != null)
                                {
                                    // The event is rewritten as DownLoadFile, so the subscriber
                                    // follows the same download path, but with SavePath set to the
                                    // chosen file.
                                    e.clicktype = MessageNoticeClickType.DownLoadFile;
                                    e.fill = true;
                                    info.SavePath = sfd.FileName;
                                    info.Operationfilepath = Path.Combine(Path.GetDirectoryName(info.SavePath), info.FilePath + ".tmp");
                                    e.chatcontent = Newtonsoft.Json.JsonConvert.SerializeObject(info);
                                    e.addfriendrequest = true;
                                    ClickNewMessage(this, e);
                                }
                                // A tiny non-zero percent with state Receive puts the row into its
                                // downloading look at once, before any progress arrives.
                                newMessageNotice1.UpdateDownLoadPercent(e.msgid, 0.001, "", "", TransferState.Receive);
                            }
                        }
                    }
                    else
                    {
                        //另存为文件夹
                        FolderBrowserDialog dialog = new FolderBrowserDialog();
                        dialog.ShowNewFolderButton = true;
                        if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            string content = "";
                            XmlHelper4.GetOneMessage(Func.LatestNews, Func.database, e.msgid, ref content);
                            string json = content.Substring(3, content.Length - 4);
                            JObject jsonobj = JObject.Parse(json);
                            RecordFileInfo info = JsonConvert.DeserializeObject<RecordFileInfo>(json);
                            // The folder is downloaded into SelectedPath\FileName. If that folder
                            // already exists, a confirmation dialog appears, and any result other
                            // than OK aborts.
                            string directorypath = Path.Combine(dialog.SelectedPath, info.FileName);
                            if (System.IO.Directory.Exists(directorypath))
                            {
                                DirectoryExitTiShiKuang objds = new DirectoryExitTiShiKuang(Path.GetFileName(directorypath));
                                objds.StartPosition = FormStartPosition.Manual;
                                // Centres the dialog over Owner. For Owner.Left 100, Owner.Width
                                // 800 and a dialog 300 wide, Left = 100 + (800 - 300) / 2 = 350. A
                                // null Owner throws and the exception is logged by the outer
                                // catch.
                                objds.Location = new System.Drawing.Point(this.Owner.Left + (Owner.Width - objds.Width) / 2, Owner.Top + (Owner.Height - objds.Height) / 2);
                                objds.Owner = Owner;
                                if (objds.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                                {
                                    //点击提示框中的否
                                    return;
                                }
                            }
                            // Same rewrite as the file case: DownLoadFile, fill true and
                            // addfriendrequest true, with SavePath inside the chosen folder.
                            e.clicktype = MessageNoticeClickType.DownLoadFile;
                            e.fill = true;
                            info.SavePath = Path.Combine(dialog.SelectedPath, info.FileName);
                            info.Operationfilepath = Path.Combine(Path.GetDirectoryName(info.SavePath), info.FilePath + ".tmp");
                            e.chatcontent = Newtonsoft.Json.JsonConvert.SerializeObject(info);
                            e.addfriendrequest = true;
                            ClickNewMessage(this, e);
                        }
                    }
                }
                else if (e.clicktype == MessageNoticeClickType.copycontent)
                {
                    // Copying reuses the context-menu handler, which reads
                    // newMessageNotice1.SelectText itself.
                    复制ToolStripMenuItem_Click(null, null);
                }
                else if (e.clicktype == MessageNoticeClickType.ShowToolTip)
                {
                    // The tooltip is re-set only when its text changes, so repeated ShowToolTip
                    // events with the same text leave it as is.
                    if (toolTip1.GetToolTip(newMessageNotice1) != e.Args)
                        toolTip1.SetToolTip(newMessageNotice1, e.Args);
                }
                else if (e.clicktype == MessageNoticeClickType.HandleEvent)
                {
                    //处理语音播放，当点击语音播放的时候停止语音播放的动画播放。
                    try
                    {
                        // Stops any current playback before queuing the clicked item. Reading
                        // playState throws when the player is unusable. In that case a
                        // MusicInvalid notice is raised and nothing is queued.
                        if (axWindowsMediaPlayer1.playState == WMPLib.WMPPlayState.wmppsPlaying)
                            axWindowsMediaPlayer1.Ctlcontrols.stop();
                    }
                    catch
                    {
                        MessageNoticeClickEventArgs args = new MessageNoticeClickEventArgs(MessageNoticeClickType.MusicInvalid, 0, "", "", "", "", "", "");

                        args.clicktype = MessageNoticeClickType.MusicInvalid;
                        args.voicepath = "暂不支持语音文件播放";
                        ClickNewMessage(this, args);
                        return;
                    }

                    {
                        // A given voicepath is queued directly as SinglePlay. Otherwise the item's
                        // text is synthesised into a cached wav file named after e.Args.
                        if (!string.IsNullOrEmpty(e.voicepath))
                        {
                            PlayPara play = new PlayPara(PlayType.SinglePlay, e.voicepath);
                            TaskPlaySond.Add(play);
                        }
                        else
                        {
                            string savepath = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Func.ChatPersonImagePath)), "voicetemp");
                            // Builds the file name by removing '-', ' ', '.' and ':'. For example
                            // "a-b c:d.e" gives "abcde.wav". BackGroundQueryThread uses the same
                            // scheme with msgid, so an already announced item can reuse its file.
                            string file = e.Args.Replace("-", "").Replace(" ", "").Replace(".", "").Replace(":", "") + ".wav";
                            string fullpath = Path.Combine(savepath, file);
                            // A cached wav is replayed without another network request.
                            if (File.Exists(fullpath))
                            {
                                lock (objectplaysoundqueue)
                                {
                                    PlayPara play = new PlayPara(PlayType.SinglePlay, fullpath);
                                    TaskPlaySond.Add(play);
                                }
                            }
                            else
                            {
                                // The HTTP synthesis runs synchronously on the UI thread. The
                                // entry is queued only if the file was written.
                                if (ConvertTextToVoice(e.chatcontent, savepath, file, Func.AutoLoginPara1.Voicetoken))
                                {
                                    lock (objectplaysoundqueue)
                                    {
                                        PlayPara play = new PlayPara(PlayType.SinglePlay, fullpath);
                                        TaskPlaySond.Add(play);
                                    }
                                }
                            }
                        }
                    }
                }
                else if (e.clicktype == MessageNoticeClickType.PlayVoice)
                {
                    //播放语音消息并记录为已读
                    string atr = e.Args.Substring(5, e.Args.IndexOf("]") - 5);
                    // Parses "[语音消息file;...;time]". The file name ends at the first ';' and the
                    // duration follows the last ';'. For "[语音消息v.amr;x;7]", file is "v.amr" and
                    // voicetime is "7".
                    string file = atr.Substring(0, atr.IndexOf(";"));
                    int lastindex = atr.LastIndexOf(";");
                    string voicetime = atr.Substring(lastindex + 1, atr.Length - lastindex - 1);
                    string filename = file;
                    // A name that resolves outside VoicePath becomes an empty string, File.Exists
                    // fails and nothing plays. The read flags below are still written.
                    file = CombineInFolder(Func.VoicePath, file);
                    if (File.Exists(file))
                    {
                        lock (objectplaysoundqueue)
                        {
                            PlayPara play = new PlayPara(PlayType.PlaySound, file);
                            TaskPlaySond.Add(play);
                        }
                    }
                    // messagetype 0 marks the voice as read in the friend table, and any other
                    // value marks it in the group table with sender details. The recent table is
                    // updated in both cases.
                    if (e.messagetype == 0)
                        XmlHelper4.ModifyFriendVoiceRead(Func.persontabelname, e.firstsenderid, e.msgid, Func.database, filename, voicetime);
                    else
                        XmlHelper4.ModifyGroupVoiceRead(Func.grouptabelname, e.secondtitleid, e.msgid, Func.database, filename, voicetime, e.firstsenderid, e.firstname);
                    XmlHelper4.ModifyLatestVoiceRead(Func.LatestNews, Convert.ToString(e.messagetype), e.msgid, Func.database);
                }
                else
                {
                    // Remaining click types go out unchanged, but only if someone has subscribed.
                    if (ClickNewMessage != null)
                    {
                        ClickNewMessage(this, e);
                    }
                }

            }
            catch (Exception ex)
            {
                // All exceptions from the branches above end here and are logged when logging is
                // on.
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   HandelClickNewMessage:" + ex.Message);
            }
        }

        /// <summary>
        /// Reads the whole file into memory and builds the image from a MemoryStream, so the file
        /// handle is closed before the image exists. Any failure returns null, which
        /// ContentAnalyze's picture branch passes on as the thumbnail.
        /// </summary>
        private Image ReadImageFile(string path)
        {
            try
            {
                FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                //获取文件的大小
                int byteLength = (int)fs.Length;
                byte[] fileBytes = new byte[byteLength];

                //读取文件内容到byte数组中
                fs.Read(fileBytes, 0, byteLength);
                fs.Close();
                return Image.FromStream(new MemoryStream(fileBytes));
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Joins folder and name, resolves the full path, and returns an empty string unless the
        /// result lies inside folder. Otherwise it returns the unresolved combination. For folder
        /// "C:\img", "a.png" gives "C:\img\a.png" and "..\x.png" gives an empty string. A null or
        /// empty folder is checked against the current directory.
        /// </summary>
        private static string CombineInFolder(string folder, string name)
        {
            string fullpath = Path.GetFullPath(Path.Combine(folder ?? "", name));
            // The base path is trimmed of trailing separators and then given exactly one. "C:\img"
            // and "C:\img\" therefore behave the same, and "C:\img2\a" is rejected because it does
            // not start with "C:\img\". The comparison ignores case.
            string basepath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (!fullpath.StartsWith(basepath, StringComparison.OrdinalIgnoreCase))
                return "";
            return Path.Combine(folder ?? "", name);
        }
        /// <summary>
        /// Chooses a thumbnail, and where relevant a local path, from the tag in content. Branches
        /// are tested in order and the first match wins. imagepath is always reset. img is left
        /// untouched when no branch matches, so callers pass null.
        /// </summary>
        private void ContentAnalyze(string content, ref string imagepath, ref Image img)
        {
            imagepath = "";
            if ((content.Contains("[图片") || content.Contains("[表情")) && content.Contains("]"))
            {
                // Skips the 3-character "[图片" or "[表情" prefix and stops at the first ']'. For
                // example "[图片a.png]" gives "a.png". The broken-image picture is the default until
                // something better is found.
                string imgname = content.Substring(3, content.IndexOf("]") - 3);
                img = solnotra.Properties.Resources.tu_pian_yi_shi_xiao;
                if (content.Contains("[图片"))
                {
                    imagepath = CombineInFolder(Func.ChatPersonImagePath, imgname);
                    if (File.Exists(imagepath))
                    {
                        // Images are loaded only from inside ChatPersonImagePath. ReadImageFile
                        // may still return null if decoding fails.
                        img = ReadImageFile(imagepath);
                        return;
                    }
                    else
                    {
                        img = solnotra.Properties.Resources.tu_pian_yi_shi_xiao;
                        return;
                    }
                }
                else
                {
                    // Emoticons are looked up by file name without extension in the Emoji
                    // resources. An unknown name falls back to the broken-image picture.
                    string filepath = Path.GetFileNameWithoutExtension(imgname);
                    img = solnotra.Properties.Emoji.ResourceManager.GetObject(filepath) as Image;
                    if (img == null)
                    {
                        img = solnotra.Properties.Resources.tu_pian_yi_shi_xiao;
                        return;
                    }
                }
            }
            else if (content.Contains("[文件") && content.Contains("]"))
            {
                try
                {
                    // Uses the same "[文件{json}]" unwrap as elsewhere. Parse or deserialise errors
                    // are swallowed and leave img unchanged.
                    string json = content.Substring(3, content.Length - 4);
                    JObject jsonobj = JObject.Parse(json);
                    RecordFileInfo info = JsonConvert.DeserializeObject<RecordFileInfo>(json);
                    img = Func.GetFileImg(info.FileType, info.ImageName);
                }
                catch
                {
                }
            }
            else if (content.Contains("[表情包") && content.Contains("]"))
            {
            }
            else if (content.Contains("[地理定位") && content.Contains("]"))
            {
                // Skips the 5-character "[地理定位" prefix, cuts at ']' and splits on ':'. The first
                // field is the map image name. For example "[地理定位m.png:1:2]" gives fields[0]
                // "m.png".
                string[] fields = content.Substring(5, content.IndexOf("]") - 5).Split(new char[] { ':' });
                {
                    imagepath = CombineInFolder(Func.ChatPersonImagePath, fields[0]);
                    img = solnotra.Properties.Resources.tu_pian_yi_shi_xiao;
                    if (File.Exists(imagepath))
                    {
                        // This overload returns the broken-image picture itself if the file cannot
                        // be read.
                        img = ReadImageFile(imagepath, solnotra.Properties.Resources.tu_pian_yi_shi_xiao);
                        return;
                    }
                }
            }
            else if (content.Contains("[公告") && content.Contains("]"))
            {
            }
            else if (content.Contains("[名片") && content.Contains(","))
            {
                // Business cards are comma-separated. fields[1] is the user id passed to
                // Func.GetUserImage, and the default avatar applies until a branch below replaces
                // it.
                string[] fields = content.Split(new char[] { ',' });
                img = solnotra.Properties.Resources.tou_xiang;

                bool bdefault = false;
                if (fields.Length > 2 && !string.IsNullOrEmpty(fields[1]))
                {
                    Image userdefaultimg = Func.GetUserImage(fields[1], solnotra.Properties.Resources.tou_xiang, ref bdefault);
                    //检测数据库中是否存在此人的信息
                    if (bdefault)
                    {
                        // The list is cleared first so it holds a single entry. The avatar is then
                        // returned at the list's 52x52 size.
                        imageList2.Images.Clear();
                        if (!imageList2.Images.ContainsKey(fields[1]))
                            imageList2.Images.Add(fields[1], userdefaultimg);
                        img = imageList2.Images[fields[1]];
                    }

                    // When fields[5] is "1" and GetUserImage left bdefault false, qi_ye_icon_big
                    // is used instead.
                    if (fields != null && fields.Length > 5 && fields[5] == "1" && !bdefault)
                    {
                        img = solnotra.Properties.Resources.qi_ye_icon_big;

                        return;
                    }
                }
            }
            else if (content.Contains("[语音消息"))
            {
                // Any voice message gets the fixed dui_fang_yu_yin_3 icon. The file path computed
                // on the next lines does not affect the result.
                if (content.Length > 5)
                {
                    string atr = content.Substring(5, content.IndexOf("]") - 5);
                    string file = atr.Substring(0, atr.IndexOf(";"));
                    file = Path.Combine(Func.VoicePath, file);
                    img = solnotra.Properties.Resources.dui_fang_yu_yin_3;
                }
            }
            else if (content.Contains("link={") && content.Contains("title"))
            {
                //分享链接
                try
                {
                    // "link={".Length - 1 is 5, which assumes content starts with "link={".
                    // Cutting at 5 keeps the opening brace, so "link={"title":..}" becomes
                    // "{"title":..}". Escaped quotes are then unescaped before deserialising.
                    content = content.Substring("link={".Length - 1);
                    content = content.Replace("\\\"", "\"");
                    solnotra.ConstructPara.ContentShare jar = Newtonsoft.Json.JsonConvert.DeserializeObject<solnotra.ConstructPara.ContentShare>(content);
                    string title = jar.title;
                    string contentinfo = jar.content;
                    string iconname = jar.imageUrl;
                    string url = jar.url;
                    img = solnotra.Properties.Resources.fen_xiang_lian_jie_tu_pian;
                    if (!string.IsNullOrEmpty(iconname))
                    {
                        // The share icon is looked up only as a local file in ChatPersonImagePath.
                        // The url is not fetched.
                        string imagefullpath = CombineInFolder(Func.ChatPersonImagePath, iconname);
                        if (File.Exists(imagefullpath))
                        {
                            img = ReadImageFile(imagefullpath, solnotra.Properties.Resources.fen_xiang_lian_jie_tu_pian);
                        }
                    }
                }
                catch
                {

                }
            }
        }
        /// <summary>
        /// Replaces each [Emoji...] and [Expression...] tag with "[表情符号N]" and appends the matching
        /// image to listimg, so N indexes listimg. It returns an empty string when neither tag
        /// occurs or on error. Callers use the returned text only when listimg is non-empty.
        /// </summary>
        private string EmojAndLinkAnalyze(string content1, ref List<Image> listimg)
        {
            try
            {
                int i = 0;
                string content = content1;
                if (content.Contains("[Emoji") || content.Contains("[Expression"))
                {
                    // Both resource sets are resolved by base name from the entry assembly.
                    Assembly assemby = Assembly.GetEntryAssembly();
                    ResourceManager rm = new ResourceManager("solnotra.Properties.Emoji", assemby);
                    while (content.Contains("[Emoji"))
                    {
                        int tagStart = content.IndexOf("[Emoji");
                        // The search for ']' starts at the tag. A tag without ']' breaks the loop,
                        // which would otherwise repeat forever.
                        int tagEnd = content.IndexOf("]", tagStart);
                        if (tagEnd != -1 && tagEnd > tagStart)
                        {
                            string tag = content.Substring(tagStart, tagEnd - tagStart + 1);
                            // Skips "[Emoji" plus one separator character and drops the final ']'.
                            // For example "[Emoji:smile.png]" gives "smile.png", then "smile" once
                            // the extension is removed.
                            string emojiName = tag.Substring(7, tag.Length - 1 - 7);
                            emojiName = Path.GetFileNameWithoutExtension(emojiName);
                            Image emojiImage = (Image)rm.GetObject(emojiName);
                            // Unknown names fall back to bells_01_01, so every replaced tag still
                            // has an image at its index.
                            if (emojiImage == null)
                                emojiImage = solnotra.Properties.Emoji.bells_01_01;
                            listimg.Add(emojiImage);
                            // Replace swaps every identical occurrence at once. A repeated tag
                            // therefore shares one index and adds only one image.
                            content = content.Replace(tag, "[表情符号" + i.ToString() + "]");
                            i++;
                        }
                        else
                            break;
                    }
                    // Expressions continue numbering from i, so indices stay unique across both
                    // tag kinds.
                    rm = new ResourceManager("solnotra.Properties.IosExpression", assemby);
                    while (content.Contains("[Expression"))
                    {
                        int tagStart = content.IndexOf("[Expression");
                        int tagEnd = content.IndexOf("]", tagStart);
                        if (tagEnd != -1 && tagEnd > tagStart)
                        {
                            string tag = content.Substring(tagStart, tagEnd - tagStart + 1);
                            // The name starts right after the 11-character "[Expression" prefix,
                            // with no separator skipped. For example "[Expressionab.png]" gives
                            // "ab.png".
                            string emojiName = tag.Substring(11, tag.Length - 1 - 11);
                            emojiName = Path.GetFileNameWithoutExtension(emojiName);
                            Image emojiImage = (Image)rm.GetObject(emojiName);
                            if (emojiImage == null)
                                emojiImage = solnotra.Properties.Emoji.bells_01_01;
                            listimg.Add(emojiImage);
                            content = content.Replace(tag, "[表情符号" + i.ToString() + "]");
                            i++;
                        }
                        else
                            break;
                    }
                    return content;
                }
            }
            catch
            {
            }
            return "";
        }
        /// <summary>
        /// Turns each stored recent row into a MessageNoticeItem according to Type and
        /// Standby1Type, and appends it to the control in row order. Combinations without a branch
        /// produce no row. The whole loop shares one try, so an exception on one row drops that row
        /// and all later ones.
        /// </summary>
        private void ConstructPara(DataTable dt)
        {
            try
            {
                if (dt.Rows.Count > 0)  //有新的消息可以读取
                {
                    //提取数据
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        MessageNoticeItem item = null;

                        string SonId = dt.Rows[i]["SonId"].ToString();
                        string SonName = dt.Rows[i]["SonName"].ToString();
                        string Parentid = dt.Rows[i]["Parentid"].ToString();
                        string ParentName = dt.Rows[i]["ParentName"].ToString();
                        string Record = dt.Rows[i]["Record"].ToString();
                        string MsgId = dt.Rows[i]["MsgId"].ToString();
                        string Standby1Type = dt.Rows[i]["Standby1Type"].ToString();
                        // Type is parsed with Convert.ToInt32. A non-numeric value throws and ends
                        // the loop through the outer catch.
                        int Type = Convert.ToInt32(dt.Rows[i]["Type"].ToString());
                        string Additional = dt.Rows[i]["Additional"].ToString();
                        if (Type == 2)
                        {
                            if (Standby1Type == "8" || Standby1Type == "30" || Standby1Type == "10" || Standby1Type == "11"
                                || Standby1Type == "12" || Standby1Type == "16")
                            {
                                string staryuname = "";
                                // These record types are ';'-separated after a 3-character prefix.
                                // With more than six fields, fields 1 to 4 become the star name,
                                // fields[5] is a record id and fields[6] "1" means the name is
                                // taken from the referenced robot record instead.
                                string[] fields = Record.Substring(3, Record.Length - 3).Split(new char[] { ';' });
                                if (fields.Length > 6)
                                {
                                    staryuname = fields[1] + ";" + fields[2] + ";" + fields[3] + ";" + fields[4];
                                    string strrecordid = fields[5];
                                    if (fields[6] == "1")
                                    {
                                        string iconimage = "";
                                        Tool.XmlHelper4.GetRobotRecord(Func.robottabelname, Parentid, SonId, Func.database, strrecordid, ref iconimage);
                                        if (!string.IsNullOrEmpty(iconimage))
                                        {
                                            // fields is replaced by the robot record's fields
                                            // here, so the fields[0] check below reads the robot
                                            // record when one was found.
                                            fields = iconimage.Substring(3, iconimage.Length - 3).Split(new char[] { ';' });
                                            if (fields.Length > 6)
                                            {
                                                staryuname = fields[1] + ";" + fields[2] + ";" + fields[3] + ";" + fields[4];
                                            }
                                        }
                                    }
                                }
                                // If the record had six fields or fewer, staryuname stays empty.
                                item = new MessageNoticeItem(SonId, SonName, Parentid, ParentName, MsgId, Type, Standby1Type, staryuname, null, "", SonName, false);
                                item.OficeTitle = Record;
                                // A first field of "3" marks the item's YuYinYiDu flag.
                                if (fields[0] == "3")
                                {
                                    item.YuYinYiDu = true;
                                }
                            }
                            else if (Standby1Type == "15")
                            {
                                item = new MessageNoticeItem(SonId, SonName, Parentid, ParentName, MsgId, Type, Standby1Type, Record, null, "", SonName, false);
                            }

                        }
                        else if (Type == 0)
                        {
                            if (Standby1Type == "21")
                            {
                                bool bdefault = false;
                                // A friend request uses the sender's avatar from
                                // Func.GetUserImage. When bdefault comes back true, the image is
                                // normalised through imageList1 under SonId, and an older entry
                                // with the same key is removed first, so a repeated SonId replaces
                                // it.
                                Image userdefaultimg = Func.GetUserImage(SonId, Properties.Resources.yong_hu_tou_xiang_xiao, ref bdefault);
                                if (bdefault)
                                {
                                    lock (LockImageList)
                                    {
                                        if (imageList1.Images.ContainsKey(SonId))
                                        {
                                            imageList1.Images.RemoveByKey(SonId);
                                        }
                                        imageList1.Images.Add(SonId, userdefaultimg);
                                    }
                                    userdefaultimg = imageList1.Images[SonId];
                                }
                                item = new MessageNoticeItem(SonId, SonName, "", "", MsgId, Convert.ToInt32(Type), Standby1Type, Record, userdefaultimg, "", "", false);
                                if (!string.IsNullOrEmpty(Additional))
                                {
                                    // A non-empty Additional value is kept as the request's
                                    // handled state.
                                    item.HandleEventstate = Additional;
                                }
                            }
                            else if (Standby1Type == "22")
                            {
                                item = new MessageNoticeItem(SonId, SonName, "", "", MsgId, Convert.ToInt32(Type), Standby1Type, Record, null, "", "", false);
                            }
                            else if (string.IsNullOrEmpty(Standby1Type))
                            {
                                // Records containing both "remote={" and "type" are skipped and
                                // produce no row.
                                if (!Record.Contains("remote={") || !Record.Contains("type"))
                                {
                                    Image img = null;
                                    string imgpath = "";
                                    ContentAnalyze(Record, ref imgpath, ref img);
                                    item = new MessageNoticeItem(SonId, SonName, "", "", MsgId, Type, Standby1Type, Record, img, imgpath, "", false);
                                    List<Image> listimg = new List<Image>();
                                    // The emoji-substituted text replaces the content only when at
                                    // least one emoji was found. Otherwise the original Record
                                    // stays.
                                    string analyzedContent = EmojAndLinkAnalyze(Record, ref listimg);
                                    if (listimg != null && listimg.Count > 0)
                                    {
                                        item.ListEmoji = listimg;
                                        item.Mseeage.contmsg = analyzedContent;
                                        item.MessageContent = analyzedContent;
                                    }
                                }
                            }
                        }
                        else if (dt.Rows[i]["Type"].ToString() == "1")
                        {
                            // Quit, dismiss, delete and rcved group records deliberately produce
                            // no row.
                            if (Standby1Type == "quit" || Standby1Type == "dismiss" || Standby1Type == "groupDelete")
                            {
                            }
                            else if (Standby1Type == "notify")
                            {
                                item = new MessageNoticeItem(SonId, SonName, Parentid, ParentName, MsgId, Type, Standby1Type, Record, null, "", "", false);
                            }
                            else if (Standby1Type == "admin")
                            {
                                item = new MessageNoticeItem(SonId, SonName, Parentid, ParentName, MsgId, Type, Standby1Type, Record, null, "", "", false);
                            }
                            else if (Standby1Type == "rcved")
                            {
                            }
                            else if (string.IsNullOrEmpty(Standby1Type) || Standby1Type == "101")
                            {
                                if (item == null)
                                {
                                    List<Image> listimg = new List<Image>();
                                    Image img = null;
                                    string imgpath = "";
                                    // Notices with emoji are unwrapped, with 3 characters dropped
                                    // at the front and 1 at the end, then substituted and
                                    // rewrapped. For example "[公告hi[Emoji:a.png]]" becomes
                                    // "[公告hi[表情符号0]]" with one image in listimg.
                                    if (Record.Contains("公告") && Record.Contains("Emoji"))
                                    {
                                        string content = Record.Substring(3, Record.Length - 4);
                                        if (content.Contains("Emoji"))
                                        {
                                            int emojiindex = 0;
                                            Assembly assemby = Assembly.GetEntryAssembly();
                                            ResourceManager rm = new ResourceManager("solnotra.Properties.Emoji", assemby);
                                            while (content.Contains("[Emoji"))
                                            {
                                                int tagStart = content.IndexOf("[Emoji");
                                                int tagEnd = content.IndexOf("]", tagStart);
                                                if (tagEnd != -1 && tagEnd > tagStart)
                                                {
                                                    string tag = content.Substring(tagStart, tagEnd - tagStart + 1);
                                                    string emojiName = tag.Substring(7, tag.Length - 1 - 7);
                                                    emojiName = Path.GetFileNameWithoutExtension(emojiName);
                                                    Image emojiImage = (Image)rm.GetObject(emojiName);
                                                    if (emojiImage == null)
                                                        emojiImage = solnotra.Properties.Emoji.bells_01_01;
                                                    listimg.Add(emojiImage);
                                                    content = content.Replace(tag, "[表情符号" + emojiindex.ToString() + "]");
                                                    emojiindex++;
                                                }
                                                else
                                                    break;
                                            }
                                        }
                                        Record = "[公告" + content + "]";
                                        item = new MessageNoticeItem(SonId, SonName, Parentid, ParentName, MsgId, Type, Standby1Type, Record, img, imgpath, "", false);
                                        item.ListEmoji = listimg;
                                        item.ContentType = MessageNoticeItem.SendOrReceiveContentType.Notice;
                                    }
                                    else
                                    {

                                        ContentAnalyze(Record, ref imgpath, ref img);
                                        item = new MessageNoticeItem(SonId, SonName, Parentid, ParentName, MsgId, Type, Standby1Type, Record, img, imgpath, "", false);

                                        listimg = new List<Image>();
                                        string analyzedContent = EmojAndLinkAnalyze(Record, ref listimg);

                                        if (listimg != null && listimg.Count > 0)
                                        {
                                            item.ListEmoji = listimg;
                                            item.Mseeage.contmsg = analyzedContent;
                                            item.MessageContent = analyzedContent;
                                        }
                                    }
                                    // Mention data is deserialised from Additional only when the
                                    // text mentions all three of Type, AtMySelf and AtItem.
                                    if (!string.IsNullOrEmpty(Additional) && Additional.Contains("Type") && Additional.Contains("AtMySelf") && Additional.Contains("AtItem"))
                                    {
                                        AtItemInfo atInfo = JsonConvert.DeserializeObject<AtItemInfo>(Additional);
                                        item.AtMySelf = atInfo.AtMySelf;
                                        item.AtItem = atInfo.AtItem;
                                    }

                                }
                            }
                        }
                        // Rows are appended in the order the store returned them.
                        if (item != null)
                            newMessageNotice1.Items.Add(item);
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Turns off auto scaling so the pixel sizes below stay fixed. It sets 14-pixel fonts and
        /// hex-parsed colours, for example "1e" gives 30, and fits panel1 to the form width.
        /// </summary>
        private void SetUIFont()
        {
            this.AutoScaleMode = AutoScaleMode.None;
            label1.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            label1.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            // Width - 4 at X 2 leaves a 2-pixel strip on each side, which LeftNoticeForm_Paint
            // fills as a frame.
            panel1.Size = new System.Drawing.Size(this.Width - 4, 40);
            panel1.Location = new Point(2, 2);
            panel1.BackColor = Color.FromArgb(Convert.ToInt32("df", 16), Convert.ToInt32("f9", 16), Convert.ToInt32("fa", 16));
            label1.BackColor = Color.FromArgb(Convert.ToInt32("df", 16), Convert.ToInt32("f9", 16), Convert.ToInt32("fa", 16));

            labelnoresult.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labelnoresult.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));

        }
        private void label1_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void label1_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Clears every row and every stored recent record at once, with no confirmation.
        /// </summary>
        private void label1_MouseClick(object sender, MouseEventArgs e)
        {
            newMessageNotice1.ClearAllMessage();
            XmlHelper4.ClearAllRecordOfLatest(Func.LatestNews, Func.database);
        }

        /// <summary>
        /// Creates the speech queue and starts its worker. It queues a token request when the token
        /// is missing, is "-1", has no timestamp, is 27 or more days old, or has an unparseable
        /// timestamp. It then creates the play list and starts the playback worker.
        /// </summary>
        private void LeftNoticeForm_Load(object sender, EventArgs e)
        {
            BackgroundTask = new Queue<Task>();
            BackGroundThread = new BackgroundWorker();
            BackGroundThread.DoWork += BackGroundQueryThread;
            BackGroundThread.RunWorkerAsync(this);

            if (string.IsNullOrEmpty(Func.AutoLoginPara1.Voicetoken) || Func.AutoLoginPara1.Voicetoken == "-1" || string.IsNullOrEmpty(Func.AutoLoginPara1.VoiceTokenGeneratetime))
            {
                Task t = new Task(QueryType.GetVoiceToken, "", "", "");
                if (BackgroundTask != null) BackgroundTask.Enqueue(t);
            }
            else
            {
                try
                {
                    DateTime time = Convert.ToDateTime(Func.AutoLoginPara1.VoiceTokenGeneratetime);
                    // The age is measured in whole and fractional days, so a token becomes due
                    // once 27.0 days have passed since its stored date.
                    if (System.DateTime.Now.Subtract(time).TotalDays >= 27)
                    {
                        Task t = new Task(QueryType.GetVoiceToken, "", "", "");
                        if (BackgroundTask != null) BackgroundTask.Enqueue(t);
                    }
                }
                catch
                {
                    Task t = new Task(QueryType.GetVoiceToken, "", "", "");
                    if (BackgroundTask != null) BackgroundTask.Enqueue(t);
                }
            }
            // The play list must exist before PlaySoundThread starts, because that loop reads
            // TaskPlaySond.Count straight away.
            TaskPlaySond = new List<PlayPara>();
            BackGroundPlaySoundThread = new BackgroundWorker();
            BackGroundPlaySoundThread.DoWork += PlaySoundThread;
            BackGroundPlaySoundThread.RunWorkerAsync(this);
        }



        #region 语音播报至消息通知

        private enum QueryType { GetVoiceToken = 0, TextToVoice = 1 };
        /// <summary>
        /// A speech job. text is the sentence to synthesise, msgid names the wav file, and
        /// voicename is an optional received voice file played after the announcement.
        /// </summary>
        private class Task
        {
            public QueryType TaskType = QueryType.TextToVoice;
            public string text = "";
            public string msgid = "";
            public string voicename = "";
            public Task(QueryType TaskType1, string text1, string msgid1, string voicename1) { TaskType = TaskType1; text = text1; msgid = msgid1; voicename = voicename1; }
        }
        /// <summary>
        /// One pending playback: its priority class and the file path or URL given to the media
        /// player.
        /// </summary>
        public class PlayPara
        {
            public PlayType playtype;
            public string PlayUrl;
            public PlayPara(PlayType playtype1, string PlayUrl1) { playtype = playtype1; PlayUrl = PlayUrl1; }
        }
        /// <summary>
        /// Shape of the mention JSON held in a record's Additional column.
        /// </summary>
        private class AtItemInfo
        {
            public string Type;
            public string AtMySelf;
            public List<string> AtItem;
        }
        /// <summary>
        /// These locks are static while the collections they guard are instance fields, so all
        /// instances share them.
        /// </summary>
        private static object objectqueue = new object();
        private static object objectplaysoundqueue = new object();


        /// <summary>
        /// Fixed synthesis parameters substituted into rest, together with the text and token.
        /// </summary>
        private const string lan = "zh";
        private const string per = "0";
        private const string ctp = "1";
        private const string spd = "3";
        private const string pit = "6";
        private const string vol = "9";
        private const string cuid = "00-12-7B-16-74-8D"; //用户唯一标识
        private const string Voicekey = "YOUR_SPEECH_API_KEY";
        private const string VoiceSecretkey = "YOUR_SPEECH_SECRET_KEY";
        /// <summary>
        /// Form-encoded request body. The placeholders in order are text, lan, per, ctp, cuid,
        /// token, spd, pit and vol.
        /// </summary>
        private const string rest = "tex={0}&lan={1}&per={2}&ctp={3}&cuid={4}&tok={5}&spd={6}&pit={7}&vol={8}";
        /// <summary>
        /// POSTs the text to the text-to-speech endpoint and writes the response body to
        /// savepath\name, replacing any existing file. It returns true once the body has been
        /// copied, and false on any request or file error. The savepath folder must already exist.
        /// </summary>
        private bool ConvertTextToVoice(string text, string savepath, string name, string token)
        {
            try
            {
                string postData = string.Format(rest, text, lan, per, ctp, cuid, token, spd, pit, vol);
                var httpPostWebRequest = WebRequest.Create("http://tsn.baidu.com/text2audio") as HttpWebRequest;
                httpPostWebRequest.Method = "POST";
                httpPostWebRequest.ContentType = "application/x-www-form-urlencoded";
                // ContentLength is the UTF-8 byte count, which matches the UTF-8 output of a
                // default StreamWriter.
                httpPostWebRequest.ContentLength = Encoding.UTF8.GetByteCount(postData);
                using (StreamWriter httpPostStreamWriter = new StreamWriter(httpPostWebRequest.GetRequestStream()))
                {
                    httpPostStreamWriter.Write(postData);
                }
                HttpWebResponse httpResponse = httpPostWebRequest.GetResponse() as HttpWebResponse;
                using (Stream res = httpResponse.GetResponseStream())
                {
                    string filepath = Path.Combine(savepath, name);
                    try
                    {
                        // The old file is deleted first, so a shorter response cannot leave
                        // trailing bytes from an earlier file when opened with OpenOrCreate.
                        if (File.Exists(filepath))
                            File.Delete(filepath);
                        using (System.IO.FileStream fs = new System.IO.FileStream(filepath, System.IO.FileMode.OpenOrCreate, FileAccess.ReadWrite, System.IO.FileShare.ReadWrite))
                        {
                            res.CopyTo(fs);
                            fs.Close();
                            res.Close();
                        }
                    }
                    catch
                    {
                        return false;
                    }
                }
                return true;
            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// Endless polling loop. It sleeps 1.5 s while the queue is empty and 1 s after each task.
        /// Exceptions are swallowed so the loop keeps running.
        /// </summary>
        private void BackGroundQueryThread(Object sender, DoWorkEventArgs e)
        {
            while (true)
            {
                try
                {
                    if (BackgroundTask == null || BackgroundTask.Count == 0)
                    {
                        System.Threading.Thread.Sleep(1500);
                        continue;
                    }
                    Task t = null;
                    lock (objectqueue)
                    {
                        t = BackgroundTask.Dequeue();
                    }
                    if (t != null)
                    {
                        if (t.TaskType == QueryType.GetVoiceToken)
                        {
                            // The token is cleared before the request, so TextToVoice jobs
                            // processed meanwhile skip synthesis because they require a non-empty
                            // token.
                            Func.AutoLoginPara1.Voicetoken = "";
                            string url = "https://openapi.baidu.com/oauth/2.0/token";

                            string par = "grant_type=client_credentials&client_id=" + Voicekey + "&client_secret=" + VoiceSecretkey;
                            string xml = http.HttpGet1(url, par);
                            if (!string.IsNullOrEmpty(xml))
                            {
                                JObject json = JObject.Parse(xml);
                                // The token and its date (yyyy-MM-dd) are kept in memory and in
                                // the settings table. Load compares that date against the 27-day
                                // limit.
                                if (xml.Contains("access_token"))
                                {
                                    string token = json["access_token"].ToString();
                                    Func.AutoLoginPara1.Voicetoken = token;
                                    string att = DateTime.Now.ToString("yyyy-MM-dd");
                                    Func.AutoLoginPara1.VoiceTokenGeneratetime = att;
                                    XmlHelper.SetVoiceToken(Func.SettingTablename, Func.databasecfg, token, att);
                                }
                            }
                            else
                            {
                                // An empty response re-queues the same task. cout limits this to
                                // two retries in total.
                                if (cout < 2)
                                {
                                    if (BackgroundTask != null)
                                        BackgroundTask.Enqueue(t);
                                    cout++;
                                }
                            }
                        }
                        else if (t.TaskType == QueryType.TextToVoice)
                        {
                            // Play is checked again at dequeue time. Once broadcast is off, the
                            // whole queue is discarded, not just this job.
                            if (this.Play)
                            {
                                //在线播放
                                if (!string.IsNullOrWhiteSpace(t.text) && !string.IsNullOrEmpty(Func.AutoLoginPara1.Voicetoken))
                                {
                                    try
                                    {
                                        string savepath = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Func.ChatPersonImagePath)), "voicetemp");
                                        // Named from msgid with the same character stripping as
                                        // the replay path in HandelClickNewMessage, so a later
                                        // click can find the file.
                                        string file = t.msgid.Replace("-", "").Replace(" ", "").Replace(".", "").Replace(":", "") + ".wav";
                                        if (ConvertTextToVoice(t.text, savepath, file, Func.AutoLoginPara1.Voicetoken))
                                        {
                                            string filefullpath = Path.Combine(savepath, file);
                                            lock (objectplaysoundqueue)
                                            {
                                                // Both the announcement and the received voice file
                                                // are queued as CyclePlay, in that order, so they
                                                // play one after the other behind any priority
                                                // entries.
                                                PlayPara play = new PlayPara(PlayType.CyclePlay, filefullpath);
                                                TaskPlaySond.Add(play);
                                            }
                                            if (!string.IsNullOrEmpty(t.voicename))
                                            {
                                                lock (objectplaysoundqueue)
                                                {
                                                    PlayPara play = new PlayPara(PlayType.CyclePlay, t.voicename);
                                                    TaskPlaySond.Add(play);
                                                }
                                            }
                                            // Waits an extra second after each successful
                                            // synthesis, on top of the loop's own pause.
                                            Thread.Sleep(1000);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            else
                            {
                                lock (objectqueue)
                                {
                                    BackgroundTask.Clear();
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                System.Threading.Thread.Sleep(1000);
            }

        }
        /// <summary>
        /// Every 500 ms it picks the next entry and starts it only while the player is idle.
        /// SinglePlay or PlaySound entries are taken first, then the oldest entry. While something
        /// is playing, all entries wait.
        /// </summary>
        private void PlaySoundThread(Object sender, DoWorkEventArgs e)
        {
            while (true)
            {
                try
                {
                    if (TaskPlaySond.Count > 0)
                    {
                        PlayPara pa = null;
                        lock (objectplaysoundqueue)
                        {
                            // The first SinglePlay or PlaySound entry is chosen in list order,
                            // ahead of any CyclePlay entries.
                            pa = TaskPlaySond.Where(item => item.playtype == PlayType.SinglePlay || item.playtype == PlayType.PlaySound).FirstOrDefault();
                        }
                        // A voice-message entry first probes playState. If the player is unusable,
                        // a MusicInvalid notice is raised, the control's playback animation stops
                        // and every pending entry is dropped.
                        if (pa != null && pa.playtype == PlayType.PlaySound && ClickNewMessage != null)
                        {
                            try
                            {
                                var value = axWindowsMediaPlayer1.playState;
                            }
                            catch
                            {
                                MessageNoticeClickEventArgs args = new MessageNoticeClickEventArgs(MessageNoticeClickType.MusicInvalid, 0, "", "", "", "", "", "");

                                args.clicktype = MessageNoticeClickType.MusicInvalid;
                                args.voicepath = "暂不支持语音文件播放";
                                ClickNewMessage(this, args);
                                newMessageNotice1.StopPlaySound();
                                TaskPlaySond.Clear();
                                Thread.Sleep(500);
                                continue;
                            }
                        }
                        // Ended, ready, undefined and stopped count as idle. Playing, paused or
                        // transitional states leave the list untouched until a later pass.
                        if (axWindowsMediaPlayer1.playState == WMPLib.WMPPlayState.wmppsMediaEnded ||
                            axWindowsMediaPlayer1.playState == WMPLib.WMPPlayState.wmppsReady ||
                            axWindowsMediaPlayer1.playState == WMPLib.WMPPlayState.wmppsUndefined ||
                            axWindowsMediaPlayer1.playState == WMPLib.WMPPlayState.wmppsStopped)
                        {

                            // With no priority entry: if broadcast is off, the remaining
                            // announcements are cleared. Otherwise the head entry is taken.
                            if (pa == null)
                            {
                                if (!Play)
                                {
                                    //清空
                                    lock (objectplaysoundqueue)
                                    {
                                        TaskPlaySond.Clear();
                                    }
                                }
                                else
                                {
                                    pa = TaskPlaySond[0];
                                    lock (objectplaysoundqueue)
                                    {
                                        TaskPlaySond.RemoveAt(0);
                                    }
                                }
                            }
                            else
                            {
                                // A priority entry is removed by reference, wherever it sits in
                                // the list.
                                int index = TaskPlaySond.IndexOf(pa);
                                lock (objectplaysoundqueue)
                                {
                                    if (index != -1)
                                        TaskPlaySond.RemoveAt(index);
                                }

                            }
                            if (pa != null)
                            {
                                string playurl = pa.PlayUrl;
                                if (!string.IsNullOrEmpty(playurl))
                                {
                                    try
                                    {
                                        // Setting URL and calling play starts the file. If this
                                        // fails, subscribers get MusicInvalid, and a voice-message
                                        // entry also stops the control's animation.
                                        axWindowsMediaPlayer1.URL = playurl;
                                        axWindowsMediaPlayer1.Ctlcontrols.play();
                                    }
                                    catch
                                    {
                                        if (ClickNewMessage != null)
                                        {
                                            MessageNoticeClickEventArgs args = new MessageNoticeClickEventArgs(MessageNoticeClickType.MusicInvalid, 0, "", "", "", "", "", "");

                                            args.clicktype = MessageNoticeClickType.MusicInvalid;
                                            args.voicepath = "暂不支持语音文件播放";
                                            if (pa != null && pa.playtype == PlayType.PlaySound)
                                                newMessageNotice1.StopPlaySound();
                                            ClickNewMessage(this, args);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
                Thread.Sleep(500);
            }
        }
        /// <summary>
        /// Maps message content to a short spoken description. Tags are tested in order and the
        /// first match wins. Unmatched content becomes plain text with newlines and spaces removed.
        /// A remote-assist tag with two fields or fewer leaves description unchanged.
        /// </summary>
        private void TextAnalyze(string content, ref string description)
        {
            if (content.Contains("[图片"))
            {
                description = "图片";
            }
            else if (content.Contains("[地理定位") && content.Contains("]"))
            {
                description = "地理定位";
            }
            else if (content.Contains("[公告") && content.Contains("]"))
            {
                // Notices include the entire raw content, tag included.
                description = "公告,内容为:" + content;
            }
            else if (content.Contains("[名片") && content.Contains(","))
            {
                description = "名片";
                string[] fields = content.Split(new char[] { ',' });
                if (fields.Length > 2)
                {
                    // With at least three fields, the third one is read as the card's display
                    // name, for example "N的名片".
                    description = fields[2] + "的名片";
                }
            }
            else if (content.Contains("[语音消息"))
            {
                description = "语音";
            }
            else if (content.Contains("[文件") && content.Contains("]"))
            {
                description = "文件";
            }
            else if (content.Contains("[远程控制协助"))
            {
                string preamble = "[远程控制协助";
                // Strips the 7-character "[远程控制协助" prefix and the final character, then splits on
                // ':'. sz[1] selects the wording and sz[2] is the name. For example
                // "[远程控制协助a:1:N]" gives "N控制您的电脑".
                string temp = content.Substring(preamble.Length, content.Length - 1 - preamble.Length);
                string[] sz = temp.Split(new char[] { ':' });
                if (sz.Length > 2)
                {

                    string type = sz[1];
                    string name = sz[2];
                    if (!string.IsNullOrEmpty(name))
                    {
                        if (type == "1")
                        {
                            description = name + "控制您的电脑";
                        }
                        else
                        {
                            description = name + "与您的远程协助";
                        }
                    }
                    else
                    {
                        if (type == "1")
                        {
                            description = "发来远程协助的请求";
                        }
                        else
                        {
                            description = "发来控制您的电脑请求";
                        }
                    }
                }
            }
            else if (content.Contains("link={") && content.Contains("title"))
            {
                description = "文章分享";
            }
            else if (content.Contains("[表情符号"))
            {
                // For emoji placeholders, only the text between them is kept. For example
                // "hi[表情符号0]yo" yields "hi" before the tag ending at index 8 and then "yo", giving
                // "hiyo".
                description = "";
                if (content.Contains("[表情符号"))
                {
                    string temp = content;
                    int index = temp.IndexOf("[表情符号");
                    while (index != -1)
                    {
                        int tagEnd = temp.IndexOf("]", index);
                        if (tagEnd == -1)
                        {
                            break;
                        }
                        index = temp.IndexOf("[表情符号");
                        if (index == 0)
                        {

                            string emojiNumber = temp.Substring(index, tagEnd - index);
                            emojiNumber = emojiNumber.Substring(5, emojiNumber.Length - 5);
                        }
                        else
                        {
                            string textBefore = temp.Substring(0, index);
                            description = description + textBefore;
                            string emojiNumber = temp.Substring(index, tagEnd - index);
                            emojiNumber = emojiNumber.Substring(5, emojiNumber.Length - 5);
                        }
                        // Continues scanning after the consumed placeholder. Text left when no
                        // placeholder remains is appended after the loop.
                        temp = temp.Substring(tagEnd + 1, temp.Length - tagEnd - 1);
                        index = temp.IndexOf("[表情符号");
                    }
                    if (!string.IsNullOrEmpty(temp))
                    {
                        description = description + temp;
                    }
                }
            }
            else
            {
                // Plain text is spoken without newlines or spaces.
                content = content.Replace("\n", "");
                content = content.Replace(" ", "");
                description = "文本信息,内容为:" + content;
            }

        }
        /// <summary>
        /// Builds the spoken sentence for a live item from msgType and Standby1Type. msg stays
        /// empty for types that should stay silent, and BackGroundQueryThread skips blank text.
        /// addvoice is only ever set true here, so the caller must start it as false.
        /// </summary>
        private void TextToVoice(MessageNoticeItem item, ref string msg, ref bool addvoice)
        {
            msg = "";
            if (item.Mseeage.msgType == 1)      //群聊消息
            {

                if (item.Mseeage.Standby1Type != "quit" && item.Mseeage.Standby1Type != "dismiss" && item.Mseeage.Standby1Type != "groupDelete")
                {

                    string description = "";
                    TextAnalyze(item.Mseeage.contmsg, ref description);
                    if (description == "语音")
                        addvoice = true;
                    // Group sentence: group name, member name, then the description.
                    msg = "群" + item.Mseeage.SecondSenderName + "中的成员" + item.Mseeage.FirstSenderName + "发来" + description;
                    if (description == "文件")
                    {
                        // For files the record is unwrapped again to choose between folder wording
                        // (FileType wjj) and file wording, each with the file name.
                        string json = item.Mseeage.contmsg.Substring(3, item.Mseeage.contmsg.Length - 4);
                        JObject jsonobj = JObject.Parse(json);
                        RecordFileInfo info = JsonConvert.DeserializeObject<RecordFileInfo>(json);
                        if (info.FileType == _ChatPanel.ResourceTool.FileType.wjj.ToString())
                        {
                            msg = "群" + item.Mseeage.SecondSenderName + "中的成员" + item.Mseeage.FirstSenderName + "发来文件夹文件夹名称为:" + info.FileName;
                        }
                        else
                            msg = "群" + item.Mseeage.SecondSenderName + "中的成员" + item.Mseeage.FirstSenderName + "发来文件,文件名称为:" + info.FileName;
                    }
                }
            }
            else if (item.Mseeage.msgType == 0)       //个人消息
            {
                // Friend requests are announced with the verification text when there is any.
                if (item.Mseeage.Standby1Type == "21")
                {
                    msg = item.Mseeage.FirstSenderName + "发来一条好友添加请求";
                    if (!string.IsNullOrEmpty(item.Mseeage.contmsg))
                        msg += ",验证内容为:" + item.Mseeage.contmsg;
                }
                else if (item.Mseeage.Standby1Type == "22")
                {
                    msg = item.Mseeage.FirstSenderName + "同意了您的好友添加请求";
                }
                else if (item.Mseeage.Standby1Type == "23" || item.Mseeage.Standby1Type == "friDel" ||
                    item.Mseeage.Standby1Type == "friAdd" || item.Mseeage.Standby1Type == "rcved")
                {
                }
                else if (item.Mseeage.Standby1Type == "inst")
                {
                    // Instant messages reuse TextAnalyze with their own lead-in.
                    string description = "";
                    TextAnalyze(item.Mseeage.contmsg, ref description);
                    if (description == "语音")
                        addvoice = true;
                    msg = item.Mseeage.FirstSenderName + "发来即时消息" + description;
                }
                else if (string.IsNullOrEmpty(item.Mseeage.Standby1Type))
                {
                    string description = "";
                    TextAnalyze(item.Mseeage.contmsg,ref description);
                    if (description == "语音")
                        addvoice = true;
                    msg = item.Mseeage.FirstSenderName + "发来" + description;
                    if (description == "文件")
                    {
                        string json = item.Mseeage.contmsg.Substring(3, item.Mseeage.contmsg.Length - 4);
                        JObject jsonobj = JObject.Parse(json);
                        RecordFileInfo info = JsonConvert.DeserializeObject<RecordFileInfo>(json);
                        if (info.FileType == _ChatPanel.ResourceTool.FileType.wjj.ToString())
                        {
                            msg = item.Mseeage.FirstSenderName + "发来文件夹,文件夹名称为:" + info.FileName;
                        }
                        else
                            msg = item.Mseeage.FirstSenderName + "发来文件,文件名称为:" + info.FileName;
                    }
                }
            }
            else if (item.Mseeage.msgType == 2)
            {
                //识别事物类型
                if (item.Mseeage.Standby1Type == "8")   //机器人通告类型
                {
                    // Alarm text is spoken without newlines or spaces. The alarm kind comes from
                    // whether robotname contains 告警 or 预警, and stays empty otherwise.
                    string alarmText = item.Mseeage.contmsg.Replace("\n", "");
                    alarmText = alarmText.Replace(" ", "");
                    string alarmKind = "";

                    if ((item.Mseeage.robotname).Contains("告警"))       //机器人类型为告警状态
                    {
                        alarmKind = "告警";

                    }
                    else if ((item.Mseeage.robotname).Contains("预警"))     //机器人类型为预警状态
                    {
                        alarmKind = "预警";
                    }
                    msg = item.Mseeage.SecondSenderName + "的" + item.Mseeage.FirstSenderName + "模块发来一条" + alarmKind + "信息,内容为:" + alarmText;
                }
                else if (item.Mseeage.Standby1Type == "10")    //机器人消息类型为审批
                {
                    string content = item.Mseeage.contmsg;
                    // Approval records are ';'-separated: sz[0] applicant, sz[1] time, sz[2]
                    // title, sz[5] state. States "1" to "4" map to fixed phrases, and any other
                    // value leaves the state blank. Six fields or fewer leave msg empty.
                    string[] sz = item.Mseeage.contmsg.Split(new char[] { ';' });
                    if (sz.Length > 5)
                    {
                        msg = item.Mseeage.SecondSenderName + "的" + item.Mseeage.FirstSenderName + "模块发来一条审批消息,";
                        msg += "标题为:" + sz[2] + ",申请人:" + sz[0] + ",申请时间:" + sz[1] + ",审批状态:";
                        string temp = sz[5];
                        string approvalState = "";
                        if (temp == "1")
                        {
                            approvalState = "待审批";
                        }
                        if (temp == "2")
                        {
                            approvalState = "审批同意 ";
                        }
                        if (temp == "3")
                        {
                            approvalState = "审批拒绝 ";
                        }
                        if (temp == "4")
                        {
                            approvalState = "审批撤销 ";
                        }
                        msg = msg + approvalState;
                    }
                }
                else if (item.Mseeage.Standby1Type == "11")    //机器人消息类型为审批评论
                {
                    // Approval comments speak the title in sz[2] and the comment in sz[3], and
                    // also need more than five fields.
                    string content = item.Mseeage.contmsg;
                    string[] sz = item.Mseeage.contmsg.Split(new char[] { ';' });
                    if (sz.Length > 5)
                    {
                        msg = item.Mseeage.SecondSenderName + "的" + item.Mseeage.FirstSenderName + "模块发来一条审批评论消息,";
                        msg += "标题为:" + sz[2] + ",评论内容为:" + sz[3];
                    }
                }
                // Tested with its own if, after the 8/10/11 chain. Only one branch can still apply
                // because the codes differ.
                if (item.Mseeage.Standby1Type == "15")
                {
                    //人工知识回复
                    if (item.Mseeage.contmsg.Contains("#$#"))
                    {
                        string content = item.Mseeage.contmsg.Replace("\n", "").Replace(" ", "");
                        // Only the text before "#$#" is spoken, so "ans#$#x" gives "ans". "知识机器人"
                        // is appended to the name unless it already contains 机器人.
                        int index = content.IndexOf("#$#");
                        string replyText = content.Substring(0, index);
                        if (item.Mseeage.FirstSenderName.Contains("机器人"))
                            msg = item.Mseeage.SecondSenderName + "的" + item.Mseeage.FirstSenderName + "回复消息,内容为:" + replyText;
                        else
                            msg = item.Mseeage.SecondSenderName + "的" + item.Mseeage.FirstSenderName + "知识机器人回复消息,内容为:" + replyText;
                    }
                    else
                    {
                        string content = item.Mseeage.contmsg;

                        content = content.Replace("\n", "");
                        content = content.Replace(" ", "");
                        if (item.Mseeage.FirstSenderName.Contains("机器人"))
                            msg = item.Mseeage.SecondSenderName + "的" + item.Mseeage.FirstSenderName + "回复消息,内容为:" + content;
                        else
                            msg = item.Mseeage.SecondSenderName + "的" + item.Mseeage.FirstSenderName + "知识机器人回复消息,内容为:" + content;
                    }

                }
                else if (item.Mseeage.Standby1Type == "30")
                {
                    //机器人回复
                    string content = item.Mseeage.contmsg.Replace("\n", "");
                    // Robot replies keep their spaces and drop only newlines.
                    msg = item.Mseeage.SecondSenderName + "  "  + item.Mseeage.FirstSenderName + "知识机器人回复消息,内容为:" + content;
                }
            }
        }
        #endregion
        
        /// <summary>
        /// Hand cursor over the refresh icon, to show it is clickable.
        /// </summary>
        private void pictureBox3_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void pictureBox3_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Asks the list control to refresh its rows.
        /// </summary>
        private void pictureBox3_MouseClick(object sender, MouseEventArgs e)
        {
            newMessageNotice1.RefreshItem();
        }

        /// <summary>
        /// Re-lays out the header and list with a 2-pixel inset, then fills the whole client area
        /// with gray 191 behind them. With 404x565 the list is 400x521 at (2,42), so only a 2-pixel
        /// frame of gray stays visible.
        /// </summary>
        private void LeftNoticeForm_Paint(object sender, PaintEventArgs e)
        {
            panel1.Size = new System.Drawing.Size(this.Width - 4, 40);
            panel1.Location = new Point(2, 2);
            newMessageNotice1.Size = new System.Drawing.Size(this.Width - 4, this.Height - 44);
            newMessageNotice1.Location = new Point(2, 42);
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, this.Width, this.Height);
            System.Drawing.SolidBrush brush = new SolidBrush(Color.FromArgb(Convert.ToInt32("bf", 16), Convert.ToInt32("bf", 16), Convert.ToInt32("bf", 16)));
            e.Graphics.FillRectangle(brush, rect);
        }

        /// <summary>
        /// Applies the same layout as Paint and draws the frame immediately through CreateGraphics.
        /// The ResizeRedraw style also triggers a full Paint afterwards.
        /// </summary>
        private void LeftNoticeForm_Resize(object sender, EventArgs e)
        {
            panel1.Size = new System.Drawing.Size(this.Width - 4, 40);
            panel1.Location = new Point(2, 2);
            newMessageNotice1.Size = new System.Drawing.Size(this.Width - 4, this.Height - 44);
            newMessageNotice1.Location = new Point(2, 42);
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, this.Width, this.Height);
            System.Drawing.SolidBrush brush = new SolidBrush(Color.FromArgb(Convert.ToInt32("bf", 16), Convert.ToInt32("bf", 16), Convert.ToInt32("bf", 16)));
            CreateGraphics().FillRectangle(brush, rect);
        }

        /// <summary>
        /// Toggles broadcast from the saved openvoice flag rather than from Play. It swaps the
        /// icons and tooltip and stops current playback when switching off, then saves "0" or "1".
        /// Play and the setting string are assigned before the player is touched, so a player
        /// exception still saves the new state.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            string OpenRemindmessage = "";
            try
            {
                if (solnotra.Func.AutoLoginPara1.openvoice)
                {
                    OpenRemindmessage = "0";
                    pictureBox1.Image = Properties.Resources.tongzhiguanbishengyin;
                    pictureBox2.Image = Properties.Resources.tongzhiyinbo;
                    Play = false;
                    if (axWindowsMediaPlayer1.playState == WMPLib.WMPPlayState.wmppsPlaying)
                        axWindowsMediaPlayer1.Ctlcontrols.stop();
                    toolTip1.SetToolTip(this.pictureBox1, "开启语音播报");
                }
                else
                {
                    OpenRemindmessage = "1";
                    pictureBox1.Image = Properties.Resources.tongzhishengyinguan;
                    pictureBox2.Image = Properties.Resources.yinbo_dongxiao;
                    Play = true;

                    toolTip1.SetToolTip(this.pictureBox1, "停止语音播报");
                }
            }
            catch { }
            solnotra.Func.AutoLoginPara1.openvoice = Play;
            XmlHelper.SetOpenVoice(Func.SettingTablename, Func.databasecfg, OpenRemindmessage);        //写配置文件中语音开关项
        }

        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }
        /// <summary>
        /// Marks the control as showing a menu, then chooses menu items from the tag in the
        /// selection. Copy and save-as apply to image tags. Copy, open and open-folder apply to
        /// "[复制打开图片]" and "[打开文件]", and "[打开目录]" gets copy and open-folder. An empty selection
        /// cancels the menu and resets the marker, while untagged text hides every item.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            newMessageNotice1.ShowRightMenu = _ChatPanel.RightMenuState.VScrollBarOccured;
            {
                string select = newMessageNotice1.SelectText;
                if (string.IsNullOrEmpty(select))
                {
                    e.Cancel = true;
                    newMessageNotice1.ShowRightMenu = _ChatPanel.RightMenuState.Undefined;
                    ToolStripMenuItemOpen.Visible = false;
                    ToolStripMenuItemOpenFolder.Visible = false;
                    ToolStripMenuItemSaveImg.Visible = false;
                }
                else
                {
                    if (select.Contains("[复制图片0]") || select.Contains("[复制图片1]"))
                    {
                        //复制图片
                        ToolStripMenuItemSaveImg.Visible = true;

                        ToolStripMenuItemOpen.Visible = false;
                        ToolStripMenuItemOpenFolder.Visible = false;
                        ToolStripMenuItemCopy.Visible = true;
                    }
                    else if (select.Contains("[复制打开图片]"))
                    {
                        //复制图片
                        ToolStripMenuItemSaveImg.Visible = true;

                        ToolStripMenuItemOpen.Visible = true;
                        ToolStripMenuItemOpenFolder.Visible = true;
                        ToolStripMenuItemCopy.Visible = true;
                    }
                    else if (select.Contains("[打开文件]"))
                    {
                        ToolStripMenuItemSaveImg.Visible = false;

                        ToolStripMenuItemCopy.Visible = true;
                        ToolStripMenuItemOpen.Visible = true;
                        ToolStripMenuItemOpenFolder.Visible = true;
                    }
                    else if (select.Contains("[打开目录]"))
                    {
                        ToolStripMenuItemSaveImg.Visible = false;

                        ToolStripMenuItemOpen.Visible = false;
                        ToolStripMenuItemOpenFolder.Visible = true;
                        ToolStripMenuItemCopy.Visible = true;
                    }
                    else
                    {
                        ToolStripMenuItemCopy.Visible = false;
                        ToolStripMenuItemSaveImg.Visible = false;
                        ToolStripMenuItemOpen.Visible = false;
                        ToolStripMenuItemOpenFolder.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Tells the control the menu is gone, pairing with the state set in Opening.
        /// </summary>
        private void contextMenuStrip1_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            newMessageNotice1.ShowRightMenu = _ChatPanel.RightMenuState.VScrollBarDisAppear;
        }
        /// <summary>
        /// Like the other overload but never returns null: a missing or unreadable file gives
        /// defaulteimg.
        /// </summary>
        private Image ReadImageFile(string path, Image defaulteimg)
        {
            Image img = defaulteimg;
            try
            {
                if (File.Exists(path))
                {
                    img = System.Drawing.Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
                }
                else
                {
                    img = defaulteimg;
                }
            }
            catch
            {
                img = defaulteimg;
            }
            return img;
        }

        /// <summary>
        /// Restarts a failed download. It picks the friend or group table from IsQun, reads the
        /// failed record and its two ids, and gives up if there is no record or no stored SavePath.
        /// Otherwise it resets the state to "0" and the row to 0% Receive, then raises DownLoadFile
        /// the same way the save-as path does.
        /// </summary>
        private void TriggerDownloadEvent(string msgid,bool IsQun)
        {
            try
            {
                string tabletype = Func.persontabelname;
                if (IsQun)
                    tabletype = Func.grouptabelname;
                string Titleidreceive = "";
                string Friendidreceive = "";
                string record = XmlHelper4.GetFailedRecord(tabletype, Func.database, msgid, ref Titleidreceive, ref Friendidreceive);
                if (string.IsNullOrEmpty(record))
                    return;
                // Same "[文件{json}]" unwrap used throughout this form.
                string json = record.Substring(3, record.Length - 4);
                JObject jsonobj = JObject.Parse(json);
                RecordFileInfo info = JsonConvert.DeserializeObject<RecordFileInfo>(json);
                if (string.IsNullOrEmpty(info.SavePath))
                {
                    return;
                }
                info.State = "0";
                info.Operationfilepath = Path.Combine(Path.GetDirectoryName(info.SavePath), info.FilePath + ".tmp");
                newMessageNotice1.UpdateDownLoadPercent(msgid, 0, "", "", TransferState.Receive);
                //传出下载事件
                if (ClickNewMessage != null)
                {
                    MessageNoticeClickEventArgs chatcontent = new MessageNoticeClickEventArgs();
                    chatcontent.clicktype = MessageNoticeClickType.DownLoadFile;
                    chatcontent.fill = true;
                    chatcontent.msgid = msgid;
                    chatcontent.firstsenderid = Friendidreceive;
                    chatcontent.secondtitleid = Titleidreceive;
                    info.Operationfilepath = Path.Combine(Path.GetDirectoryName(info.SavePath), info.FilePath + ".tmp");
                    chatcontent.chatcontent = Newtonsoft.Json.JsonConvert.SerializeObject(info);                    
                    chatcontent.addfriendrequest = true;
                    ClickNewMessage(this, chatcontent);
                }
            }
            catch(Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   TriggerDownloadEvent:" + ex.Message);
            }
        }
        /// <summary>
        /// Shows the modal "not found" dialog centred over Owner. With showdownload set, OK on a
        /// message that has an id starts TriggerDownloadEvent. Both branches do the same thing, one
        /// through Invoke. A null Owner throws and is logged.
        /// </summary>
        private void ShowDirectoryNotExit(string tishicontent,bool showdownload,string msgid,bool IsQun)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        DirectoryNotExit objds = new DirectoryNotExit(tishicontent);
                        objds.Showdownload = showdownload;
                        objds.StartPosition = FormStartPosition.Manual;
                        objds.Location = new System.Drawing.Point(this.Owner.Left + (Owner.Width - objds.Width) / 2, Owner.Top + (Owner.Height - objds.Height) / 2);
                        objds.Owner = Owner;
                        objds.ShowDialog();
                        if (showdownload && !string.IsNullOrEmpty(msgid) && objds.DialogResult == DialogResult.OK)
                        {
                            TriggerDownloadEvent(msgid, IsQun);
                        }
                    }));
                }
                else
                {                    
                        DirectoryNotExit objds = new DirectoryNotExit(tishicontent);
                        objds.StartPosition = FormStartPosition.Manual;
                        objds.Location = new System.Drawing.Point(this.Owner.Left + (Owner.Width - objds.Width) / 2, Owner.Top + (Owner.Height - objds.Height) / 2);
                    objds.Owner = Owner;
                        objds.Showdownload = showdownload;
                        objds.ShowDialog();
                        if (showdownload && !string.IsNullOrEmpty(msgid) && objds.DialogResult == DialogResult.OK)
                        {
                            TriggerDownloadEvent(msgid, IsQun);
                        }                    
                }
            }
            catch(Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ShowDirectoryNotExit:" + ex.Message);
            }
        }
        /// <summary>
        /// Copies the selected item to the clipboard. Selections have the form
        /// "&lt;tag&gt;&lt;path&gt;|&lt;msgid&gt;|&lt;flag&gt;", parsed from the end: a final "1"
        /// marks a group and the middle part is the message id. For example "[打开文件]dir\a.txt|m1|1"
        /// gives IsQun true, id "m1" and path "dir\a.txt".
        /// </summary>
        private void 复制ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string select = newMessageNotice1.SelectText;
                string path = "";
                string displaystring = "";
                string strmsgid = "";
                bool IsQun = false;
                bool bisfile = false;
                if (select.Contains("[复制图片0]") || select.Contains("[复制图片1]") || select.Contains("[复制打开图片]"))
                {
                    if (select.Contains("[复制图片0]"))
                    {
                        // Image tags 0 and 1 carry a name relative to the robot or person image
                        // folder. "[复制打开图片]" carries a full path, and its separate if overrides
                        // the earlier value.
                        path = select.Substring("[复制图片0]".Length);
                    }
                    else if (select.Contains("[复制图片1]"))
                    {
                        path = select.Substring("[复制图片1]".Length);
                    }
                    if (select.Contains("[复制打开图片]"))
                    {
                        path = select.Substring("[复制打开图片]".Length);
                    }
                    int index = path.LastIndexOf("|");
                    if (index != -1)
                    {
                        if (path.Substring(index + 1) == "1")
                            IsQun = true;
                        path = path.Substring(0, index);
                        index = path.LastIndexOf("|");
                        // Only "[复制打开图片]" keeps its message id, which later decides whether a
                        // missing file offers re-download.
                        if (select.Contains("[复制打开图片]"))
                            strmsgid = path.Substring(index + 1);
                        path = path.Substring(0, index);
                    }
                    if (select.Contains("[复制图片0]"))
                    {
                        path = CombineInFolder(Func.ChatRobotImagePath, path);
                    }
                    else if (select.Contains("[复制图片1]"))
                    {
                        path = CombineInFolder(Func.ChatPersonImagePath, path);
                    }
                    if (System.IO.File.Exists(path))
                    {
                        if (!string.IsNullOrEmpty(path))
                        {
                            string fragment = string.Format("<img src=\"file:///{0}\" />", path.Replace("\\", "/"));
                            string headerformat = "Version:0.9\r\n" +
                            "StartHTML:{0:D8}\r\n" +
                            "EndHTML:{1:D8}\r\n" +
                            "StartFragment:{2:D8}\r\n" +
                            "EndFragment:{3:D8}\r\n" +
                             "SourceURL:file:///C:/Develop/ADITALL/MIXER/playerAS3/bin/sharp-copy-test.html\r\n";
                            string htmlstart = "<html><body><!--StartFragment-->";
                            string htmlend = "<!--EndFragment--></body></html>";
                            // The header uses fixed 8-digit fields, so formatting it with zeros
                            // gives the same byte length as formatting it with the real offsets.
                            // StartHTML can therefore be measured first, and each later offset
                            // adds the UTF-8 length of the next part.
                            int starthtml = Encoding.UTF8.GetByteCount(string.Format(headerformat, 0, 0, 0, 0));
                            int startfragment = starthtml + Encoding.UTF8.GetByteCount(htmlstart);
                            int endfragment = startfragment + Encoding.UTF8.GetByteCount(fragment);
                            int endhtml = endfragment + Encoding.UTF8.GetByteCount(htmlend);
                            string htmlstr = string.Format(headerformat, starthtml, endhtml, startfragment, endfragment) + htmlstart + fragment + htmlend;
                            System.Windows.Forms.Clipboard.Clear();
                            System.Windows.Forms.Clipboard.SetText(htmlstr, System.Windows.Forms.TextDataFormat.Html);
                        }
                    }
                    else
                    {
                        // A missing image with a message id offers re-download. Without an id it
                        // only reports that the file is gone.
                        if (!string.IsNullOrEmpty(strmsgid))
                        {
                            displaystring = "此文件不存在，已经被删除或者移动，是否需要重新下载?";
                            bisfile = true;
                        }
                        else
                        {
                            bisfile = false;
                            displaystring = "此文件不存在，已经被删除或者移动到其它位置。";
                        }
                    }
                }
                else if (select.Contains("[打开目录]"))
                {
                    path = select.Substring("[打开目录]".Length);
                    int index = path.LastIndexOf("|");
                    if (index != -1)
                    {
                        if (path.Substring(index + 1) == "1")
                            IsQun = true;
                        path = path.Substring(0, index);
                        index = path.LastIndexOf("|");
                        // For directories the message id is dropped. Only the path and group flag
                        // are kept.
                        path = path.Substring(0, index);
                    }
                    if (Directory.Exists(path))
                    {

                        System.Collections.Specialized.StringCollection strcoll = new System.Collections.Specialized.StringCollection();
                        strcoll.Add(path);
                        System.Windows.Forms.Clipboard.SetFileDropList(strcoll);

                    }
                    else
                    {
                        displaystring = "此目录不存在，已经被删除或者移动到其它位置。";
                        bisfile = false;
                    }
                }
                else if (select.Contains("[打开文件]"))
                {
                    path = select.Substring("[打开文件]".Length);
                    int index = path.LastIndexOf("|");
                    if (index != -1)
                    {
                        if (path.Substring(index + 1) == "1")
                            IsQun = true;
                        path = path.Substring(0, index);
                        index = path.LastIndexOf("|");
                        // For files the message id is kept, so the missing-file dialog can offer
                        // re-download.
                        strmsgid = path.Substring(index + 1);
                        path = path.Substring(0, index);
                    }
                    if (System.IO.File.Exists(path))
                    {
                        System.Collections.Specialized.StringCollection strcoll = new System.Collections.Specialized.StringCollection();
                        strcoll.Add(path);
                        System.Windows.Forms.Clipboard.SetFileDropList(strcoll);
                    }
                    else
                    {
                        displaystring = "此文件不存在，已经被删除或者移动，是否需要重新下载?";
                        bisfile = true;
                    }
                }
                else
                {                            
                    // Untagged selections are copied as plain text.
                    System.Windows.Forms.Clipboard.Clear();
                    System.Windows.Forms.Clipboard.SetDataObject(select);
                }
                // The dialog is shown only when a ClickNewMessage subscriber exists.
                if (!string.IsNullOrEmpty(displaystring) && ClickNewMessage != null)
                {
                    
                    ShowDirectoryNotExit(displaystring,bisfile, strmsgid, IsQun);
                }
            }
            catch(Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   LeftNoticeForm复制ToolStripMenuItem_Click:" + ex.Message);
            }
        }
        /// <summary>
        /// Copies the selected image to a location the user picks. Parsing is the same as in copy,
        /// but id and flag are discarded. The dialog starts on the desktop, or C:\ if that path is
        /// empty, with a timestamp-based name, and the filter uses the source file's extension.
        /// </summary>
        private void ToolStripMenuItemSaveImg_Click(object sender, EventArgs e)
        {
            try
            {
                string select = newMessageNotice1.SelectText;
                string path = "";
                if (select.Contains("[复制图片0]") || select.Contains("[复制图片1]") || select.Contains("[复制打开图片]"))
                {
                    if (select.Contains("[复制图片0]"))
                    {
                        path = select.Substring("[复制图片0]".Length);
                    }
                    else if (select.Contains("[复制图片1]"))
                    {
                        path = select.Substring("[复制图片1]".Length);
                    }
                    if (select.Contains("[复制打开图片]"))
                    {
                        path = select.Substring("[复制打开图片]".Length);
                    }
                    int index = path.LastIndexOf("|");
                    if (index != -1)
                    {
                        path = path.Substring(0, index);
                        index = path.LastIndexOf("|");
                        path = path.Substring(0, index);
                    }
                    if (select.Contains("[复制图片0]"))
                    {
                        path = CombineInFolder(Func.ChatRobotImagePath, path);
                    }
                    else if (select.Contains("[复制图片1]"))
                    {
                        path = CombineInFolder(Func.ChatPersonImagePath, path);
                    }
                    if (System.IO.File.Exists(path))
                    {
                        string paths = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                        if (string.IsNullOrEmpty(paths))
                            paths = "C:\\";
                        System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                        saveFileDialog.Title = "";
                        saveFileDialog.InitialDirectory = paths;
                        saveFileDialog.FileName = DateTime.Now.ToString("图片yyyyMMddHHmmss");
                        saveFileDialog.Filter = "图像文件(*" + Path.GetExtension(path) + ")|" + Path.GetExtension(path);
                        if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            // Copies without overwrite. Any IO error is logged by the catch below.
                            File.Copy(path, saveFileDialog.FileName);
                        }
                    }
                    else
                    {
                        string displaystring = "此文件不存在，已经被删除或者移动到其它位置。";
                        ShowDirectoryNotExit(displaystring, false,"", false);
                    }
                }
            }
            catch(Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   LeftNoticeFormToolStripMenuItemSaveImg_Click:" + ex.Message);
            }
        }

        /// <summary>
        /// Opens the selected item. Images and ordinary files go through the shell, files that
        /// Func.JudgeFileType calls video go to the external player with spaces encoded as "@#@",
        /// and directories open in the shell. Missing items show the same dialog as copy does.
        /// </summary>
        private void ToolStripMenuItemOpen_Click(object sender, EventArgs e)
        {
            try
            {
                string select = newMessageNotice1.SelectText;
                string path = "";
                string strmsgid = "";
                string displaystring = "";
                bool bisfile = false;
                bool IsQun = false;
                if (select.Contains("[复制图片0]") || select.Contains("[复制图片1]") || select.Contains("[复制打开图片]"))
                {
                    if (select.Contains("[复制图片0]"))
                    {
                        path = select.Substring("[复制图片0]".Length);
                    }
                    else if (select.Contains("[复制图片1]"))
                    {
                        path = select.Substring("[复制图片1]".Length);
                    }
                    if (select.Contains("[复制打开图片]"))
                    {
                        path = select.Substring("[复制打开图片]".Length);
                    }
                    int index = path.LastIndexOf("|");
                    if (index != -1)
                    {
                        if (path.Substring(index + 1) == "1")
                            IsQun = true;
                        path = path.Substring(0, index);
                        index = path.LastIndexOf("|");
                        if (select.Contains("[复制打开图片]"))
                            strmsgid = path.Substring(index + 1);
                        path = path.Substring(0, index);
                    }
                    if (select.Contains("[复制图片0]"))
                    {
                        path = CombineInFolder(Func.ChatRobotImagePath, path);
                    }
                    else if (select.Contains("[复制图片1]"))
                    {
                        path = CombineInFolder(Func.ChatPersonImagePath, path);
                    }
                    if (System.IO.File.Exists(path))
                    {
                        System.Diagnostics.Process.Start(path);
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(strmsgid))
                        {
                            displaystring = "此文件不存在，已经被删除或者移动，是否需要重新下载?";
                            bisfile = true;
                        }
                        else
                        {
                            displaystring = "此文件不存在，已经被删除或者移动到其它位置。";
                            bisfile = false;
                        }
                    }
                }
                else if (select.Contains("[打开文件]"))
                {
                    path = select.Substring("[打开文件]".Length);
                    int index = path.LastIndexOf("|");
                    if (index != -1)
                    {
                        if (path.Substring(index + 1) == "1")
                            IsQun = true;
                        path = path.Substring(0, index);
                        index = path.LastIndexOf("|");
                        strmsgid = path.Substring(index + 1);
                        path = path.Substring(0, index);
                    }
                    if (System.IO.File.Exists(path))
                    {
                        // Video files bypass the shell, and a failure to start the player is
                        // ignored.
                        if (Func.JudgeFileType(path) == _ChatPanel.ResourceTool.FileType.video)
                        {
                            try
                            {
                                path = path.Replace(" ", "@#@");
                                System.Diagnostics.Process.Start(Func.VLCMediaPlayerPath, path);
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
                        displaystring = "此文件不存在，已经被删除或者移动，是否需要重新下载?";
                        bisfile = true;
                    }
                }
                else if (select.Contains("[打开目录]"))
                {
                    path = select.Substring("[打开目录]".Length);
                    int index = path.LastIndexOf("|");
                    if (index != -1)
                    {
                        if (path.Substring(index + 1) == "1")
                            IsQun = true;
                        path = path.Substring(0, index);
                        index = path.LastIndexOf("|");
                        strmsgid = path.Substring(index + 1);
                        path = path.Substring(0, index);
                    }
                    if (Directory.Exists(path))
                    {
                        System.Diagnostics.Process.Start(path);
                    }
                    else
                    {
                        displaystring = "此目录不存在，已经被删除或者移动到其它位置。";
                        bisfile = false;
                    }
                }
                if (!string.IsNullOrEmpty(displaystring))
                {
                    ShowDirectoryNotExit(displaystring, bisfile, strmsgid, IsQun);
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   LeftNoticeFormToolStripMenuItemOpen_Click:" + ex.Message);
            }
        }

        /// <summary>
        /// Opens the folder that holds the selection. Image tags 0 and 1 open the configured robot
        /// or person image folder, "[复制打开图片]" and "[打开文件]" open the file's parent, and "[打开目录]"
        /// opens the directory itself. A missing folder shows the dialog without a download offer.
        /// </summary>
        private void ToolStripMenuItemOpenFolder_Click(object sender, EventArgs e)
        {
            try
            {
                string select = newMessageNotice1.SelectText;
                string path = "";
                string displaystring = "";
                if (select.Contains("[复制图片0]") || select.Contains("[复制图片1]") || select.Contains("[复制打开图片]"))
                {
                    if (select.Contains("[复制图片0]"))
                    {
                        path = Func.ChatRobotImagePath;
                    }
                    else if (select.Contains("[复制图片1]"))
                    {
                        path = Func.ChatPersonImagePath;
                    }
                    else if (select.Contains("[复制打开图片]"))
                    {
                        path = select.Substring("[复制打开图片]".Length);
                        int index = path.LastIndexOf("|");
                        if (index != -1)
                        {
                            path = path.Substring(0, index);
                            index = path.LastIndexOf("|");
                            // The second separator search is guarded here, so a selection with a
                            // single '|' keeps the remaining text as the path.
                            if (index != -1)
                            {
                                path = path.Substring(0, index);
                            }
                        }
                        path = Path.GetDirectoryName(path);
                    }
                    if (Directory.Exists(path))
                    {
                        System.Diagnostics.Process.Start(path);
                    }
                    else
                    {
                        displaystring = "此目录不存在，已经被删除或者移动到其它位置。";
                    }
                }
                else if (select.Contains("[打开文件]"))
                {
                    path = select.Substring("[打开文件]".Length);
                    int index = path.LastIndexOf("|");
                    if (index != -1)
                    {
                        path = path.Substring(0, index);
                        index = path.LastIndexOf("|");
                        if (index != -1)
                        {
                            path = path.Substring(0, index);
                        }
                    }
                    // The parent directory is taken after the id and flag have been removed, so
                    // "dir\a.txt|m1|0" opens "dir".
                    path = Path.GetDirectoryName(path);
                    if (Directory.Exists(path))
                    {
                        System.Diagnostics.Process.Start(path);
                    }
                    else
                    {
                        displaystring = "此目录不存在，已经被删除或者移动到其它位置。";
                    }
                }
                else if (select.Contains("[打开目录]"))
                {
                    path = select.Substring("[打开目录]".Length);
                    int index = path.LastIndexOf("|");
                    if (index != -1)
                    {
                        path = path.Substring(0, index);
                        index = path.LastIndexOf("|");
                        if (index != -1)
                        {
                            path = path.Substring(0, index);
                        }
                    }
                    if (Directory.Exists(path))
                    {
                        System.Diagnostics.Process.Start(path);
                    }
                    else
                    {
                        displaystring = "此目录不存在，已经被删除或者移动到其它位置。";
                    }
                }
                if (!string.IsNullOrEmpty(displaystring))
                {
                    ShowDirectoryNotExit(displaystring, false,"", false);
                }
            }
            catch(Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   LeftNoticeFormToolStripMenuItemOpenFolder_Click:" + ex.Message);
            }
        }


    }

}
