/*
 * Sets up one chat panel for a contact or a group, loads its message history page by page, and
 * reflects file-transfer progress in both the local store and the panel. Init resets the paging
 * state, sets the toolbar and the remote-desktop banner for the kind of chat, and ends by calling
 * GetLocalHistory. Pages of history come back through UpdateFriendHistoryRecord, which sends them
 * either to the backward pager or to the forward pager. Both pagers merge server records with
 * locally stored ones, sort them by MsgID, drop records at or before deleteRecordTime, and hand
 * the result to the panel on the UI thread. Every callback first compares its member id against
 * memid, so only the chat that is open reacts.
 */
using _ChatPanel.Chatpanel11;
using ResourceTool = _ChatPanel.ResourceTool;
using _CustomChatPanel;
using solnotra.CustomControl;
using solnotra.Tool;
using JustLib.Controls;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace solnotra.RightPanel
{
    public partial class FriendChat : UserControl
    {
        /// <summary>
        /// Static, so a handler attached here is shared by every FriendChat instance rather than
        /// tied to one panel.
        /// </summary>
        public static event UpdateControlEventHandler UpdateControl;
        /// <summary>
        /// Plain wrapper over m_MyCompanyID with no checks, so null or empty values are stored as
        /// given.
        /// </summary>
        public string MyCompanyID
        {
            get
            {
                return m_MyCompanyID;
            }
            set
            {
                m_MyCompanyID = value;
            }
        }
        /// <summary>
        /// Read-only; in this code memid is assigned only by Init, and the callbacks below compare
        /// incoming ids against it to ignore events meant for other chats.
        /// </summary>
        public string MemID
        {
            get
            {
                return memid;
            }
        }
        /// <summary>
        /// Plain wrapper over m_LastMsgID with no checks.
        /// </summary>
        public string LastMsgID
        {
            get
            {
                return m_LastMsgID;
            }
            set
            {
                m_LastMsgID = value;
            }
        }
        /// <summary>
        /// Re-targets this control to a new contact or group. msgid1 being non-empty shows the
        /// agree/ignore bar for a non-group chat with someone else, chattext is restored as the
        /// draft, and a non-empty atmsgid shows the @ banner. Any exception is only logged, and
        /// only when Func.LogErrorWrite is set, so a failure part way through leaves the control
        /// half set up.
        /// </summary>
        public void Init(string memid1, string NickName1, string msgid1, bool IsQun1, string groupname1, bool istemp, string chattext, Dictionary<string, string> ListAtItemCache, string atmsgid, string atsender, string atsendername, string atchatcontent)
        {
            try
            {
                // Paging restarts from the newest message: with CurrentFirstShowMsgid empty, the
                // backward pager queries from the current time plus one minute.
                this.cout = 0;
                this._ChatPanel1.EnterFocus = true;
                this.CurrentFirstShowMsgid = "";
                this.CurrentShowPage = 0;
                this.QueryFinish = false;
                this.AtMsgid = atmsgid;
                this.AtSender = atsender;
                this.AtSenderName = atsendername;
                this.AtChatContent = atchatcontent;
                if (!string.IsNullOrEmpty(this.AtMsgid))
                {
                    this.UpdateAtForm(true);
                }
                else
                {
                    this.UpdateAtForm(false);
                }
                this.imageList1.Images.Clear();
                this.imageList2.Images.Clear();
                this._ChatPanel1.EnableDropDown = false;
                // Invoke blocks until the UI thread has run the delegate, so _ChatPanel1 is
                // initialised before any later step touches it.
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate(object a, EventArgs c)
                    {
                        this._ChatPanel1.Init();
                    }));
                }
                else
                {
                    this._ChatPanel1.Init();
                }
                // Copies the caller's entries into ListAtem rather than keeping the caller's
                // dictionary, so later changes to the cache do not reach this control; an empty or
                // null cache just clears it.
                if (ListAtItemCache == null || ListAtItemCache.Count == 0)
                {
                    if (this.ListAtem != null)
                    {
                        this.ListAtem.Clear();
                    }
                }
                else
                {
                    if (this.ListAtem == null)
                    {
                        this.ListAtem = new Dictionary<string, string>();
                    }
                    else
                    {
                        this.ListAtem.Clear();
                    }
                    foreach (string current in ListAtItemCache.Keys)
                    {
                        if (!this.ListAtem.ContainsKey(current))
                        {
                            this.ListAtem.Add(current, ListAtItemCache[current]);
                        }
                    }
                }
                // The remote-desktop banner is shown only when this contact is the current remote
                // peer and Func.RemoteID is not empty. Func.RemoteState picks the texts: states 0
                // and 1 fill only the cancel button, 2 and 3 accept and deny, 4 and 5 disconnect.
                // Any other value leaves every string empty but still shows the banner.
                if (Func.RemoteID == memid1 && !string.IsNullOrEmpty(Func.RemoteID))
                {
                    string label1Text = "";
                    string label2Text = "";
                    string label3Text = "";
                    string accept = "";
                    string deny = "";
                    string disconnect = "";
                    string cancel = "";
                    this.timer1.Enabled = true;
                    switch (Func.RemoteState)
                    {
                        case 0:
                            label1Text = "您正在请求远程控制";
                            label2Text = NickName1 + "的电脑";
                            // Names longer than 10 characters keep their first 10 characters plus
                            // "...". For example, a 12-character name loses its last two
                            // characters. Substring is in range because Length is above 10.
                            if (NickName1.Length > 10)
                            {
                                label2Text = NickName1.Substring(0, 10) + "...的电脑";
                            }
                            label3Text = "请等待对方回应";
                            cancel = "取  消";
                            break;
                        case 1:
                            label1Text = "您正在请求";
                            label2Text = NickName1;
                            if (NickName1.Length > 10)
                            {
                                label2Text = NickName1.Substring(0, 10) + "...";
                            }
                            label3Text = "控制您的电脑";
                            cancel = "取  消";
                            break;
                        case 2:
                            label1Text = NickName1;
                            if (NickName1.Length > 10)
                            {
                                label1Text = NickName1.Substring(0, 10) + "...";
                            }
                            label2Text = "请求控制您的电脑";
                            label3Text = "请选择接受或者拒绝该请求";
                            accept = "接 受";
                            deny = "拒  绝";
                            break;
                        case 3:
                            label1Text = NickName1;
                            if (NickName1.Length > 10)
                            {
                                label1Text = NickName1.Substring(0, 10) + "...";
                            }
                            label2Text = "请求您远程控制他的电脑";
                            label3Text = "请选择接受或者拒绝该请求";
                            accept = "接 受";
                            deny = "拒  绝";
                            break;
                        case 4:
                            label1Text = "您正在控制";
                            label2Text = NickName1 + "的电脑";
                            if (NickName1.Length > 10)
                            {
                                label2Text = NickName1.Substring(0, 10) + "...的电脑";
                            }
                            label3Text = "";
                            disconnect = "断  开";
                            break;
                        case 5:
                            label1Text = NickName1;
                            if (NickName1.Length > 10)
                            {
                                label1Text = NickName1.Substring(0, 10) + "...";
                            }
                            label2Text = "正在控制您的电脑";
                            label3Text = "";
                            disconnect = "断  开";
                            break;
                    }
                    this.ShowYuanCheng = true;
                    this.UpdateRemoteDesk(label1Text, label2Text, label3Text, accept, deny, disconnect, cancel);
                }
                else
                {
                    this.ShowYuanCheng = false;
                }
                // A group chat is never treated as temporary, whatever istemp says.
                this.IsTemp = istemp;
                if (IsQun1)
                {
                    this.IsTemp = false;
                }
                this.IsQun = IsQun1;
                // Switches to the input tab. SetLastSelected records the old SelectedIndex before
                // the new one is taken from pictureBoxshuru's position in panelhistory.Controls.
                this.ShowType1 = FriendChat.ShowType.ShowShuru;
                this.ShowPanel();
                this.SetLastSelected(this.SelectedIndex);
                this.SelectedIndex = this.panelhistory.Controls.IndexOf(this.pictureBoxshuru);
                this.pictureBoxshuru.Image = global::solnotra.Properties.Resources.shu_ru_3;
                this.memid = memid1;
                this.nickname = NickName1;
                this.msgid = msgid1;
                this.m_GroupName = groupname1;
                // When found is true, any existing entry keyed by memid1 is removed before the new
                // one is added, because ImageList keys should be unique. friendimage is then
                // reassigned to the entry read back from imageList1. Group chats skip this and
                // load no friend avatar.
                bool found = false;
                if (!IsQun1)
                {
                    this.friendimage = Func.GetUserImage(memid1, global::solnotra.Properties.Resources.yong_hu_tou_xiang_xiao, ref found);
                    if (found)
                    {
                        if (this.imageList1.Images.Keys.Contains(memid1))
                        {
                            this.imageList1.Images.RemoveByKey(memid1);
                        }
                        this.imageList1.Images.Add(memid1, this.friendimage);
                        this.friendimage = this.imageList1.Images[memid1];
                    }
                }
                // The same replace-by-key step for the signed-in user's own avatar, keyed by
                // Func.PersonInfo.memId, reusing the found flag.
                this.personimage = Func.GetUserImage(Func.PersonInfo.memId, global::solnotra.Properties.Resources.yong_hu_tou_xiang_xiao, ref found);
                if (found)
                {
                    if (this.imageList1.Images.Keys.Contains(Func.PersonInfo.memId))
                    {
                        this.imageList1.Images.RemoveByKey(Func.PersonInfo.memId);
                    }
                    this.imageList1.Images.Add(Func.PersonInfo.memId, this.personimage);
                    this.personimage = this.imageList1.Images[Func.PersonInfo.memId];
                }
                // The agree/ignore bar spans the full width at a fixed height of 143. It starts
                // hidden and is only added to Controls further down, for a non-group chat with
                // another person when msgid1 is set.
                this.ControlAgreeOrIngore.Init(NickName1);
                this.ControlAgreeOrIngore.Size = new Size(base.Width, 143);
                this.ControlAgreeOrIngore.Visible = false;
                this.imageList1.Images.Clear();
                this.imageList2.Images.Clear();
                // Restores the unsent draft and puts the caret after its last character so typing
                // continues at the end.
                this.chatBox1.Text = chattext;
                if (!string.IsNullOrEmpty(this.chatBox1.Text))
                {
                    this.chatBox1.Select(this.chatBox1.TextLength, 0);
                }
                // Clears the in-memory item list and the panel before history is reloaded, so no
                // rows from the previous chat survive.
                this.Chatitem.Clear();
                this.IsQun = IsQun1;
                this._ChatPanel1.Items.Clear();
                if (!string.IsNullOrEmpty(this.nickname))
                {
                    this.TitleName = this.nickname;
                }
                else
                {
                    this.TitleName = "";
                }
                // Group chat: deleteRecordTime is loaded first because both pagers use it to hide
                // records at or before that point. Only the group notice and group detail buttons
                // stay visible, and the agree/ignore bar is removed.
                if (this.IsQun)
                {
                    XmlHelper4.GetEarliest(Func.Deletetabelname, Func.database, "", memid, ref this.deleteRecordTime, this.IsQun);
                    this._ChatPanel1.ShowNickName = true;
                    this.pictureBoxqungonggao.Visible = true;
                    this.pictureBoxqunxiangqing.Visible = true;
                    this.pictureBoxmingpian.Visible = false;
                    this.pictureBoxyuancheng.Visible = false;
                    this.pictureBoxduoren.Visible = false;
                    this.pictureBoxshezhi.Visible = false;
                    if (base.Controls.Contains(this.ControlAgreeOrIngore))
                    {
                        base.Controls.Remove(this.ControlAgreeOrIngore);
                    }
                }
                else
                {
                    this.pictureBoxqunxiangqing.Visible = false;
                    this.pictureBoxqungonggao.Visible = false;
                    this.pictureBoxmingpian.Visible = true;
                    this._ChatPanel1.ShowNickName = false;
                    // In a chat with yourself the multi-person, settings and remote buttons are
                    // hidden.
                    if (this.memid == Func.PersonInfo.memId)
                    {
                        this.pictureBoxduoren.Visible = false;
                        this.pictureBoxshezhi.Visible = false;
                        this.pictureBoxyuancheng.Visible = false;
                    }
                    else
                    {
                        this.pictureBoxduoren.Visible = true;
                        this.pictureBoxshezhi.Visible = true;
                        this.pictureBoxyuancheng.Visible = true;
                        // A pending msgid1 docks the agree/ignore bar at the bottom edge above the
                        // other controls and disables remote. Otherwise any leftover bar is
                        // removed and the multi-person and settings buttons are reset to their
                        // normal images.
                        if (!string.IsNullOrEmpty(msgid1))
                        {
                            this.ControlAgreeOrIngore.Visible = true;
                            base.Controls.Add(this.ControlAgreeOrIngore);
                            this.ControlAgreeOrIngore.Location = new Point(0, base.Height - this.ControlAgreeOrIngore.Height);
                            this.ControlAgreeOrIngore.BringToFront();
                            this.pictureBoxyuancheng.Enabled = false;
                        }
                        else
                        {
                            if (base.Controls.Contains(this.ControlAgreeOrIngore))
                            {
                                base.Controls.Remove(this.ControlAgreeOrIngore);
                            }
                            this.pictureBoxduoren.Enabled = true;
                            this.pictureBoxduoren.Image = global::solnotra.Properties.Resources.duo_ren_liao_tian_1;
                            this.pictureBoxshezhi.Enabled = true;
                            this.pictureBoxshezhi.Image = global::solnotra.Properties.Resources.liao_tian_she_zhi_1;
                        }
                        XmlHelper4.GetEarliest(Func.Deletetabelname, Func.database, "", memid, ref this.deleteRecordTime, this.IsQun);
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new EventHandler(delegate(object a, EventArgs c)
                            {
                                this._ChatPanel1.ShowLoadingOrMore = _ChatPanel11.ShowLoadingOrMoreType.Loading;
                            }));
                        }
                        else
                        {
                            this._ChatPanel1.ShowLoadingOrMore = _ChatPanel11.ShowLoadingOrMoreType.Loading;
                        }
                    }
                }
                // Runs for every kind of chat after the branches above. It disables the remote
                // button and replaces any Loading indicator set earlier with NoMoreMessage before
                // GetLocalHistory fills the panel.
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate(object a, EventArgs c)
                    {
                        this.pictureBoxyuancheng.Enabled = false;
                        this._ChatPanel1.ShowLoadingOrMore = _ChatPanel11.ShowLoadingOrMoreType.NoMoreMessage;
                    }));
                }
                else
                {
                    this.pictureBoxyuancheng.Enabled = false;
                    this._ChatPanel1.ShowLoadingOrMore = _ChatPanel11.ShowLoadingOrMoreType.NoMoreMessage;
                }
                this.GetLocalHistory();
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   FriendChat2Init:" + ex.Message);
                }
            }
        }
        /// <summary>
        /// Formats a file's size with two decimals, using 1024-based units. For example, 500 bytes
        /// gives "500.00B", 1536 gives "1.50KB" and 3145728 gives "3.00MB". Returns false on any
        /// exception, such as a missing file or a bad path. FileSize is cleared only after Length
        /// has been read, so on failure it keeps the caller's value.
        /// </summary>
        public bool GetFileSize(string fName, ref string FileSize)
        {
            try
            {
                FileInfo fileInfo = new FileInfo(fName);
                long length = fileInfo.Length;
                FileSize = "";
                if (length < 1024L)
                {
                    FileSize = length.ToString("0.00") + "B";
                }
                else if (length >= 1024L && length < 1048576L)
                {
                    double sizeInKB = (double)length / 1024.0;
                    FileSize = sizeInKB.ToString("0.00") + "KB";
                }
                else
                {
                    double sizeInMB = (double)length / 1048576.0;
                    FileSize = sizeInMB.ToString("0.00") + "MB";
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// memid1 is a comma-separated pair, and the first non-empty part is used. For example,
        /// "abc," and ",abc" both give "abc". A value with no comma leaves memid2 empty. The table
        /// is chosen by this control's IsQun, not by anything in memid1.
        /// </summary>
        public void UpdateUploadID(string memid1, string msgid, string uploadid)
        {
            string[] array = memid1.Split(new char[]
			{
				','
			});
            string memid2 = "";
            if (array.Length > 1)
            {
                if (!string.IsNullOrEmpty(array[0]))
                {
                    memid2 = array[0];
                }
                else
                {
                    memid2 = array[1];
                }
            }
            if (this.IsQun)
            {
                Tool.XmlHelper4.UpdateSendFileUploadID(Func.grouptabelname, true, memid2, msgid, uploadid, Func.database);
                return;
            }
            Tool.XmlHelper4.UpdateSendFileUploadID(Func.persontabelname, false, memid2, msgid, uploadid, Func.database);
        }
        /// <summary>
        /// Only forwards the change to the panel when memid1 is the open chat; nothing is written
        /// to the store here.
        /// </summary>
        public void UpdateFileTransferState(string memid1, string msgid, bool cancel)
        {
            try
            {
                if (memid1 == this.memid)
                {
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new EventHandler(delegate(object a, EventArgs c)
                        {
                            this._ChatPanel1.UpdateFileTransferState(msgid, cancel);
                        }));
                    }
                    else
                    {
                        this._ChatPanel1.UpdateFileTransferState(msgid, cancel);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateFileTransferState:" + ex.Message);
                }
            }
        }
        /// <summary>
        /// memid1 is split the same way as in UpdateUploadID. The transfer state is mapped to a
        /// stored code and saved, the panel is updated when that chat is open, and a finished
        /// transfer is announced to the server. Every exception is swallowed without logging.
        /// </summary>
        public void UpdateDownLoadPercent(string memid1, double percent, string msgid, ResourceTool.TransferState state, string messagetype1, ResourceTool.RecordFileInfo fileinfo, bool isfilepic = false, string imagename = "")
        {
            try
            {
                string[] array = memid1.Split(new char[]
				{
					','
				});
                string memid2 = "";
                if (array.Length > 1)
                {
                    if (!string.IsNullOrEmpty(array[0]))
                    {
                        memid2 = array[0];
                    }
                    else
                    {
                        memid2 = array[1];
                    }
                }
                // State to stored code: Finish gives "4"; CompactFinishUnZipIng gives "4" unless
                // the item is a folder; PicNotDown gives "-2"; ErrorNormal and FinishErrorSize
                // give "-1".
                string storedState = "";
                if (state == ResourceTool.TransferState.Finish)
                {
                    storedState = "4";
                }
                else if (state == ResourceTool.TransferState.CompactFinishUnZipIng)
                {
                    if (fileinfo.FileType != _ChatPanel.ResourceTool.FileType.wjj.ToString())
                    {
                        storedState = "4";
                    }
                }
                else if (state == ResourceTool.TransferState.RealTransAndPause)
                {
                    // Only a complete transfer, with percent at or above 1.0, is stored. It
                    // becomes "3" when the matching OSS task has stopped and "4" when it has not.
                    // When no task has this msgid, FindIndex returns -1 and nothing is stored.
                    if (percent >= 1.0)
                    {
                        int taskIndex = Func.ListOssFileTask.FindIndex((Func.OssFileTask item) => item.msgid == msgid);
                        if (taskIndex != -1)
                        {
                            if (Func.ListOssFileTask[taskIndex].stop)
                            {
                                storedState = "3";
                            }
                            else
                            {
                                storedState = "4";
                            }
                        }
                    }
                }
                else if (state == ResourceTool.TransferState.PicNotDown)
                {
                    storedState = "-2";
                }
                else if (state == ResourceTool.TransferState.ErrorNormal || state == ResourceTool.TransferState.FinishErrorSize)
                {
                    storedState = "-1";
                }
                // States not listed above leave storedState empty, so the stored record is not touched
                // for ordinary progress ticks.
                if (!string.IsNullOrEmpty(storedState))
                {
                    if (this.IsQun)
                    {
                        XmlHelper4.UpdateTransferFileState(Func.grouptabelname, true, memid2, msgid, fileinfo.SavePath, Func.database, storedState);
                    }
                    else
                    {
                        XmlHelper4.UpdateTransferFileState(Func.persontabelname, false, memid2, msgid, fileinfo.SavePath, Func.database,storedState);
                    }
                }
                // The optional preview image is read on the calling thread before Invoke, so the
                // UI thread only receives the loaded image, which is null when none applies.
                if (memid2 == this.memid)
                {
                    Image img = null;
                    if (isfilepic && !string.IsNullOrEmpty(imagename))
                    {
                        img = this.ReadImageFile(Path.Combine(Func.ChatPersonImagePath, imagename), null);
                    }
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new EventHandler(delegate(object a, EventArgs c)
                        {
                            this._ChatPanel1.UpdateDownLoadPercent(msgid, percent, fileinfo.SavePath, fileinfo.FileName, state, img); }));
                    }
                    else
                    {
                        this._ChatPanel1.UpdateDownLoadPercent(msgid, percent, fileinfo.SavePath, fileinfo.FileName, state, img);
                    }
                }
                // On Finish the file details are packed into a comma-separated string. For
                // example, a file a.txt gives
                // "File=a.txt,NFile=<path>,Size=<size>,Type=File,Image=<name>", with Type=Folder
                // for folders. This string is wrapped in SendMessagePara, serialised to JSON and
                // then to UTF-8.
                if (state == ResourceTool.TransferState.Finish)
                {
                    string fileType = "File";
                    if (fileinfo.FileType == _ChatPanel.ResourceTool.FileType.wjj.ToString())
                    {
                        fileType = "Folder";
                    }
                    string fileContent = "File=" + Path.GetFileName(fileinfo.FileName) + ",NFile=" + fileinfo.FilePath + ",Size=" + fileinfo.FileSize + ",Type=" + fileType + ",Image=" + fileinfo.ImageName;
                    string s = JsonConvert.SerializeObject(new FriendChat.SendMessagePara(messagetype1, memid2, fileContent, Func.PersonInfo.token));
                    byte[] bytes = System.Text.Encoding.UTF8.GetBytes(s);
                    // The ack key "sendMsg;type;member;msgid" ties the server's reply to this
                    // message. It is added to Func.SendMessageInfo under Func.Locksendinfo and the
                    // callback is registered before Service.Request runs, so the handler already
                    // exists when the reply comes back.
                    string ackKey = "sendMsg;" + messagetype1 + ";" + memid2 + ";" + msgid;
                    lock (Func.Locksendinfo)
                    {
                        Func.SendMessageInfo.Add(ackKey);
                    }
                    Service.RegisterAckCallBackFun(ackKey, new Service.CenterCallbackHandle(Service.UpdateOnAckMessage));
                    byte[] bytes2 = System.Text.Encoding.UTF8.GetBytes(ackKey);
                    Service.Request(11, "MessageApp.ChatSendMsg", bytes2, Func.PersonInfo.token, bytes);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Ignores history for any chat but the open one. atitem "1" pages forward from the @
        /// message, and any other value, null included, pages backward toward older messages.
        /// </summary>
        public void UpdateFriendHistoryRecord(string memid1, List<XmlHelper4.ChatRecord> constructss, string atitem)
        {
            try
            {
                if (this.memid != memid1)
                {
                    return;
                }
                if (atitem != "1")
                {
                    this.UpdateFriendHistoryRecordreverse(memid1, constructss);
                }
                else
                {
                    this.UpdateFriendHistoryRecordOrder(memid1, constructss);
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateFriendHistoryRecord:" + ex.Message);
                }
            }
        }
        /// <summary>
        /// Merges one server page, constructss, with the local store and shows the result as the
        /// next older page. timer2 is stopped and QueryDateTime stamped for this query. ChatType
        /// "1" marks a group and "0" a person when the break record is written.
        /// </summary>
        private void UpdateFriendHistoryRecordreverse(string memid1, List<XmlHelper4.ChatRecord> constructss)
        {
            List<XmlHelper4.ChatRecord> list = new List<XmlHelper4.ChatRecord>();
            string queryStart = "";
            this.timer2.Stop();
            this.QueryDateTime = DateTime.Now;
            string ChatType = "0";
            if (this.IsQun)
            {
                ChatType = "1";
            }
            // First page, where CurrentFirstShowMsgid is empty or "0": when the server sent at
            // most OnceNum records, the break record is set to the first record's MsgID and that
            // record is removed. If nothing came back, the current time plus one minute is used
            // instead. A full page is passed to UpdateBreakRecord as a whole.
            if (string.IsNullOrEmpty(this.CurrentFirstShowMsgid) || this.CurrentFirstShowMsgid == "0")
            {
                if (constructss.Count <= this.OnceNum)
                {
                    DateTime now = DateTime.Now;
                    now = now.AddMinutes(1.0);
                    string breakMsgid = now.ToString("yyyy-MM-dd HH:mm:ss");
                    if (constructss.Count > 0)
                    {
                        breakMsgid = constructss[0].MsgID;
                        constructss.RemoveAt(0);
                    }
                    XmlHelper4.UpdateBreakRecord(Func.LoginTableName, Func.database, this.memid, ChatType, breakMsgid, false);
                }
                else
                {
                    XmlHelper4.UpdateBreakRecord(Func.LoginTableName, Func.database, this.memid, ChatType, constructss);
                }
            }
            else
            {
                // Later pages: a short page sets the break record at its first record, or at the
                // current first shown id when the page is empty. After that the last record of the
                // page is dropped.
                if (constructss.Count <= this.OnceNum)
                {
                    string breakMsgid = this.CurrentFirstShowMsgid;
                    if (constructss.Count != 0)
                    {
                        breakMsgid = constructss[0].MsgID;
                    }
                    XmlHelper4.UpdateBreakRecord(Func.LoginTableName, Func.database, this.memid, ChatType, breakMsgid, false);
                }
                else
                {
                    XmlHelper4.UpdateBreakRecord(Func.LoginTableName, Func.database, this.memid, ChatType, constructss);
                }
                if (constructss.Count >= 1)
                {
                    constructss.RemoveAt(constructss.Count - 1);
                }
            }
            // Server records are written into the local table first, so the local query below
            // returns them together with older stored rows.
            if (this.IsQun)
            {
                XmlHelper4.UpdateNewRecrdToGroup(Func.grouptabelname, Func.database, this.memid, constructss);
            }
            else
            {
                XmlHelper4.UpdateNewRecrdToPerson(Func.persontabelname, Func.database, this.memid, constructss);
            }
            // With no first shown id yet, the query starts at the current time plus one minute, in
            // "yyyy-MM-dd HH:mm:ss" form. For example, a call at 10:00:00 queries from 10:01:00,
            // so just-stamped messages are not cut off.
            queryStart = this.CurrentFirstShowMsgid;
            if (string.IsNullOrEmpty(queryStart))
            {
                DateTime now2 = DateTime.Now;
                now2 = now2.AddMinutes(1.0);
                queryStart = now2.ToString("yyyy-MM-dd HH:mm:ss");
            }
            if (this.IsQun)
            {
                list = XmlHelper4.GetGroupRecord(Func.grouptabelname, this.memid, Func.database, queryStart, this.OnceNum, true, false);
            }
            else
            {
                list = XmlHelper4.GetPersonRecord(Func.persontabelname, this.memid, Func.database, queryStart, this.OnceNum, true);
            }
            // In groups each server record gets a sender name: the nickname of the last matching
            // item already shown, or failing that the last matching local record. Otherwise the
            // server's name is kept.
            if (this.IsQun)
            {
                for (int i = 0; i < constructss.Count; i++)
                {
                    ChatListItem11 chatListItem = (from item in this.Chatitem
                        where item.Memid == constructss[i].sender
                        select item).LastOrDefault<ChatListItem11>();
                    if (chatListItem != null)
                    {
                        constructss[i].SenderName = chatListItem.Nickname;
                    }
                    else
                    {
                        XmlHelper4.ChatRecord chatRecord = (from item in list
                            where item.sender == constructss[i].sender
                            select item).LastOrDefault<XmlHelper4.ChatRecord>();
                        if (chatRecord != null)
                        {
                            constructss[i].SenderName = chatRecord.SenderName;
                        }
                    }
                }
            }
            // A local record whose NewMsgId equals a server MsgID overwrites that server record's
            // status, content, sender name and @ fields. Local records with no match are appended.
            for (int i = 0; i < list.Count;i++ )
            {
                XmlHelper4.ChatRecord chatRecord2 = (from item in constructss
                    where item.MsgID == list[i].NewMsgId
                    select item).FirstOrDefault<XmlHelper4.ChatRecord>();
                if (chatRecord2 != null)
                {
                    int index = constructss.IndexOf(chatRecord2);
                    constructss[index].success = list[i].success;
                    constructss[index].chatrecord = list[i].chatrecord;
                    constructss[index].SenderName = list[i].SenderName;
                    constructss[index].AtItem = list[i].AtItem;
                    constructss[index].AtItemMemid = list[i].AtItemMemid;
                    constructss[index].AtMySelf = list[i].AtMySelf;
                }
                else
                {
                    constructss.Add(list[i]);
                }
            }
            // A fresh ascending list by MsgID string. constructss is reassigned here, before the
            // delegate below captures it, so Contrust receives the sorted list.
            constructss = (from item in constructss
                orderby item.MsgID
                select item).ToList<XmlHelper4.ChatRecord>();
            // Records whose NewMsgId sorts at or before deleteRecordTime, by string comparison,
            // are removed; records with an empty NewMsgId are kept. j-- re-checks the item that
            // moved into the removed slot.
            for (int j = 0; j < constructss.Count; j++)
            {
                bool keep = true;
                if (!string.IsNullOrEmpty(constructss[j].NewMsgId) && !string.IsNullOrEmpty(this.deleteRecordTime) && this.deleteRecordTime.CompareTo(constructss[j].NewMsgId) >= 0)
                {
                    keep = false;
                }
                if (!keep)
                {
                    constructss.RemoveAt(j);
                    j--;
                }
            }
            // The smallest NewMsgId becomes the next page's starting point. An empty result leaves
            // CurrentFirstShowMsgid unchanged, so the same range is queried again.
            if (constructss.Count > 0)
            {
                this.CurrentFirstShowMsgid = constructss[0].NewMsgId;
            }
            // Counted for every page, including an empty one.
            this.CurrentShowPage++;
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate(object a, EventArgs c)
                {
                    this.Contrust(constructss);
                }));
                return;
            }
            this.Contrust(constructss);
        }
        /// <summary>
        /// Forward paging after an @ jump. It always queries the group table, starting from
        /// CurrentLastShowMsgid. The range includes the start only when the start is the @ message
        /// itself, so that message appears on the first page and is not repeated on later ones.
        /// </summary>
        private void UpdateFriendHistoryRecordOrder(string memid1, List<XmlHelper4.ChatRecord> constructss)
        {
            List<XmlHelper4.ChatRecord> list = new List<XmlHelper4.ChatRecord>();
            this.timer2.Stop();
            this.QueryDateTime = DateTime.Now;
            string start_Time = this.CurrentLastShowMsgid;
            bool inclusive = false;
            if (start_Time == this.AtMsgid)
            {
                inclusive = true;
            }
            list = XmlHelper4.GetGroupRecord(Func.grouptabelname, this.memid, Func.database, start_Time, this.OnceNum, false, inclusive);
            // Unlike the backward pager, this takes the first matching shown item or local record
            // as the sender name, and does it for every chat, group or not.
            for (int i = 0; i < constructss.Count; i++)
            {
                ChatListItem11 chatListItem = (from item in this.Chatitem
                    where item.Memid == constructss[i].sender
                    select item).FirstOrDefault<ChatListItem11>();
                if (chatListItem != null)
                {
                    constructss[i].SenderName = chatListItem.Nickname;
                }
                else
                {
                    XmlHelper4.ChatRecord chatRecord = (from item in list
                        where item.sender == constructss[i].sender
                        select item).FirstOrDefault<XmlHelper4.ChatRecord>();
                    if (chatRecord != null)
                    {
                        constructss[i].SenderName = chatRecord.SenderName;
                    }
                }
            }
            for (int i = 0; i < list.Count; i++)
            {
                XmlHelper4.ChatRecord chatRecord2 = (from item in constructss
                    where item.MsgID == list[i].NewMsgId
                    select item).FirstOrDefault<XmlHelper4.ChatRecord>();
                if (chatRecord2 != null)
                {
                    int index = constructss.IndexOf(chatRecord2);
                    constructss[index].success = list[i].success;
                    constructss[index].chatrecord = list[i].chatrecord;
                    constructss[index].SenderName = list[i].SenderName;
                    constructss[index].AtItem = list[i].AtItem;
                    constructss[index].AtItemMemid = list[i].AtItemMemid;
                    constructss[index].AtMySelf = list[i].AtMySelf;
                }
                else
                {
                    constructss.Add(list[i]);
                }
            }
            constructss = (from item in constructss
                orderby item.MsgID
                select item).ToList<XmlHelper4.ChatRecord>();
            // After sorting, records past OnceNum are removed from the end, keeping the earliest
            // ones so the pages run on in order.
            while (constructss.Count > this.OnceNum)
            {
                constructss.RemoveAt(constructss.Count - 1);
            }
            for (int j = 0; j < constructss.Count; j++)
            {
                bool keep = true;
                if (!string.IsNullOrEmpty(constructss[j].NewMsgId) && !string.IsNullOrEmpty(this.deleteRecordTime) && this.deleteRecordTime.CompareTo(constructss[j].NewMsgId) >= 0)
                {
                    keep = false;
                }
                if (!keep)
                {
                    constructss.RemoveAt(j);
                    j--;
                }
            }
            // ContrustOrder receives the old CurrentLastShowMsgid. Invoke is synchronous, so the
            // delegate reads the value before it is advanced below. An empty result leaves it
            // unchanged.
            this.CurrentShowPage++;
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate(object a, EventArgs c)
                {
                    this.ContrustOrder(constructss, this.CurrentLastShowMsgid);
                }));
            }
            else
            {
                this.ContrustOrder(constructss, this.CurrentLastShowMsgid);
            }
            if (constructss.Count > 0)
            {
                this.CurrentLastShowMsgid = constructss[constructss.Count - 1].NewMsgId;
            }
        }
        /// <summary>
        /// New messages that arrived offline restart the view: paging state, the in-memory items
        /// and the panel rows are cleared. The records are then loaded as a first backward page.
        /// RealVScrollPos "1" is set before the rows are cleared.
        /// </summary>
        public void AddNewRecordOffLine(string memid1, List<XmlHelper4.ChatRecord> constructss)
        {
            try
            {
                if (this.memid != memid1)
                {
                    return;
                }
                this.CurrentShowPage = 0;
                this.CurrentFirstShowMsgid = "";
                this.Chatitem.Clear();
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate(object a, EventArgs c)
                    {
                        this._ChatPanel1.RealVScrollPos = "1";
                        this._ChatPanel1.Items.Clear();
                    }));
                }
                else
                {
                    this._ChatPanel1.RealVScrollPos = "1";
                    this._ChatPanel1.Items.Clear();
                }
                this.UpdateFriendHistoryRecord(memid1, constructss, "0");
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateFriendHistoryRecord:" + ex.Message);
                }
            }
        }
        /// <summary>
        /// Once the contact becomes a friend the chat is no longer temporary. If the agree/ignore
        /// bar is showing, it is removed and the button images are reset. Multi-person and settings
        /// are enabled unless the chat is with yourself. The same steps run on the UI thread either
        /// way, and any exception is swallowed.
        /// </summary>
        public void AddFriendSuccess(string memid1)
        {
            if (this.memid != memid1)
            {
                return;
            }
            this.IsTemp = false;
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate(object a, EventArgs c)
                    {
                        if (base.Controls.Contains(this.ControlAgreeOrIngore))
                        {
                            base.Controls.Remove(this.ControlAgreeOrIngore);
                            this.ControlAgreeOrIngore.Visible = false;
                            this.pictureBoxyuancheng.Enabled = false;
                            this.pictureBoxduoren.Image = global::solnotra.Properties.Resources.duo_ren_liao_tian_1;
                            this.pictureBoxshezhi.Image = global::solnotra.Properties.Resources.liao_tian_she_zhi_1;
                            base.Refresh();
                        }
                        if (memid1 != Func.PersonInfo.memId)
                        {
                            this.pictureBoxduoren.Enabled = true;
                            this.pictureBoxshezhi.Enabled = true;
                        }
                    }));
                    return;
                }
                if (base.Controls.Contains(this.ControlAgreeOrIngore))
                {
                    base.Controls.Remove(this.ControlAgreeOrIngore);
                    this.ControlAgreeOrIngore.Visible = false;
                    this.pictureBoxyuancheng.Enabled = false;
                    this.pictureBoxduoren.Image = global::solnotra.Properties.Resources.duo_ren_liao_tian_1;
                    this.pictureBoxshezhi.Image = global::solnotra.Properties.Resources.liao_tian_she_zhi_1;
                    base.Refresh();
                }
                if (memid1 != Func.PersonInfo.memId)
                {
                    this.pictureBoxduoren.Enabled = true;
                    this.pictureBoxshezhi.Enabled = true;
                }
            }
            catch
            {
            }
        }
    }
}
