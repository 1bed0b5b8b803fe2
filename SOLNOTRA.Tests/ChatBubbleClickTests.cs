/*
 * Drives a real MainForm through reflection to check what clicks on chat bubbles start:
 * downloading received files and videos, opening the picture viewer and zooming it, starting the
 * browser on a shared link, and downloading again from a notice. Each test builds a fresh user
 * folder and static Func settings with OpenMainForm, opens a friend chat through the form's
 * private ClickItem, and injects messages with Receive or AddNewMessage. It then finds the bubble
 * with the polling Bubble helper and clicks its centre with ClickOn. Every test ends with Close,
 * because the form hooks static events that outlive it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ChatListItem11 = _ChatPanel.Chatpanel11.ChatListItem11;
using _ChatPanel11 = _CustomChatPanel._ChatPanel11;
using _CUSTOM_CONTROLS._ChatListBox;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using solnotra;
using solnotra.RightPanel;
using solnotra.Tool;
using Xunit;

namespace SOLNOTRA.Tests
{
    /// <summary>
    /// Clicks on the bubbles of an open friend chat (the _ChatPanel11 in FriendChat), against the server stand-in of
    /// ChatSendTests; received files come from the OSS stand-in folder.
    /// </summary>
    public class ChatBubbleClickTests : IClassFixture<ChatSendTests.Server>
    {
        /// <summary>
        /// The class fixture is shared by every test here; it supplies the token, the HTTP address
        /// and the request bodies it received.
        /// </summary>
        private readonly ChatSendTests.Server server;

        public ChatBubbleClickTests(ChatSendTests.Server server)
        {
            this.server = server;
        }

        /// <summary>
        /// Chooses the one method with this name and argument count whose parameters accept each
        /// argument: a null matches any reference-type parameter, and anything else matches by
        /// IsInstanceOfType. Single throws when nothing matches or two overloads both fit, so
        /// private and protected members such as OnMouseClick can be called only when their
        /// signature is unambiguous.
        /// </summary>
        private static object Call(object target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Single(x => x.Name == method && x.GetParameters().Length == args.Length
                && x.GetParameters().Select((p, i) => args[i] == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(args[i])).All(ok => ok));
            return m.Invoke(target, args);
        }

        internal static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        /// <summary>
        /// Polls done while pumping the message loop with DoEvents, so timers, invoked work and
        /// painting on this thread keep running. It returns quietly at the deadline, so the
        /// caller's assert reports the failure; WaitFor(() =&gt; false, 1) just pumps for one
        /// second.
        /// </summary>
        private static void WaitFor(Func<bool> done, int seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>A main window of member 100001 on a fresh user folder, as ChatSendTests.OpenMainForm builds it.</summary>
        private MainForm OpenMainForm()
        {
            // A new folder per test keeps the chat database and received files of one test out of
            // the next.
            string folder = Path.Combine(Path.GetTempPath(), "click_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.Copy("ffmpeg.exe", Path.Combine(folder, "ffmpeg.exe"));
            // These statics are read while MainForm is built, so they must be set before the
            // constructor runs.
            Func.PersonInfo.memId = "100001";
            Func.PersonInfo.name = "张伟";
            Func.PersonInfo.token = server.Token;
            Func.SOLNOTRAExePath = folder;
            // Nulling the database lets CreatChatFile fill Func.database through its ref parameter
            // with a new one for this folder.
            Func.database = null;
            Func.Mylistitem = new Func.CloudSearch();
            // A local port no fixture listens on, so requests made while the form starts do not
            // reach the test server; Search is switched to the fixture after startup.
            Func.Search = Func.Chat = Func.AddUrl = "http://127.0.0.1:1";
            // Maps keys "0" to "14" to the table names CreatChatFile creates in the new chat file.
            var tables = new Dictionary<string, string>
            {
                { "0", Func.robottabelname }, { "1", Func.persontabelname }, { "2", Func.grouptabelname }, { "3", Func.Deletetabelname },
                { "4", Func.Emojiabelname }, { "5", Func.MyConcerdCompanyTabelName }, { "6", Func.PersonCompanyInfoTabelName },
                { "7", Func.GroupAndPersonInfoTabelName }, { "8", Func.GroupAndCompanyMemberInfo }, { "9", Func.CompanyAddressMemberInfoTabelName },
                { "10", Func.UpdatedDataTabel }, { "11", Func.LoginTableName }, { "12", Func.FavoriteExpression }, { "13", Func.LatestNews }, { "14", Func.DeleteOneRecord },
            };
            XmlHelper4.CreatChatFile(folder, folder, ref Func.database, tables, "1.0.0.0");
            Func.filetemppath = Path.Combine(Func.FileRecv, "tempfile");
            // Set per test so objects written by Oss land in this test's own folder.
            Environment.SetEnvironmentVariable("SOLNOTRA_OSS_FOLDER", Path.Combine(folder, "oss"));
            // LastChoice.SelectedMemid is static and survives between tests, so it is cleared
            // before each new form.
            typeof(MainForm).GetNestedType("LastChoice", BindingFlags.NonPublic).GetField("SelectedMemid").SetValue(null, "");
            MainForm form = new MainForm();
            form.Show();
            // Pumps messages for one second so the form finishes its startup work before the test
            // drives it.
            WaitFor(() => false, 1);
            Func.Search = server.Http;
            return form;
        }

        private static void Close(MainForm form)
        {
            // Both events are static, so handlers left on them would send later tests' messages to
            // disposed controls. CreateDelegate builds a delegate with the same target and method
            // as the one subscribed, which is what removal compares.
            FriendChat.UpdateControl -= ((FriendChat)MainForm.RightPanelForm[MainForm.PanelName.FriendChat]).UpdateUIPack;
            Service.MessageBack -= (Service.SendMessageBack)Delegate.CreateDelegate(typeof(Service.SendMessageBack), form, "UpdateSendMessageBack");
            form.Dispose();
        }

        private static FriendChat OpenChat(MainForm form, string id, string name)
        {
            // Imitates a click on a 我的好友 entry; the id goes both on the arguments and on
            // EnterInfo.
            ClickItemEventArgs e = new ClickItemEventArgs { Type = ClickType.我的好友, RobotID = id, RobotName = name };
            e.EnterInfo.RobotID = id;
            Call(form, "ClickItem", Field(form, "chatListBox1"), e);
            // The opened chat is taken as the first control in the right half of splitContainer1.
            return (FriendChat)((SplitContainer)Field(form, "splitContainer1")).Panel2.Controls[0];
        }

        /// <summary>A friend's message as the server pushes it.</summary>
        private static void Receive(MainForm form, string msgid, string content)
        {
            // A text message (msgType 0) from the friend to this member. Quotes in content are
            // escaped so the JSON stays valid; backslashes are not.
            string push = "{\"state\":\"0\",\"info\":\"\",\"params\":{\"msgs\":{\"msgId\":\"" + msgid + "\",\"msgType\":\"0\",\"sender\":\"100002\",\"recver\":\"100001\",\"name\":\"李娜\",\"content\":\"" + content.Replace("\"", "\\\"") + "\",\"ndisturb\":\"0\"}}}";
            // The push arrives as comma-separated decimal UTF-8 byte values, so "{" is passed as
            // "123".
            form.UpdateNewMessage("NewMessage", string.Join(",", Encoding.UTF8.GetBytes(push)));
        }

        internal static ChatListItem11 Bubble(FriendChat chat, Func<ChatListItem11, bool> match)
        {
            ChatListItem11 found = null;
            // Scans the chat panel's items on each poll; after ten seconds without a match found
            // stays null and the caller's next step fails.
            WaitFor(() => (found = ((_ChatPanel11)Field(chat, "_ChatPanel1")).Items.Cast<ChatListItem11>().FirstOrDefault(match)) != null);
            return found;
        }

        /// <summary>A left click in the middle of the bubble, where the panel has drawn it.</summary>
        private static void ClickOn(FriendChat chat, ChatListItem11 item)
        {
            _ChatPanel11 panel = (_ChatPanel11)Field(chat, "_ChatPanel1");
            // Refresh makes the panel paint now, so TextRect holds the bubble's drawn position.
            panel.Refresh();
            object bar = Field(panel, "chatVScroll");
            int scroll = (int)bar.GetType().GetProperty("Value").GetValue(bar);
            Rectangle r = item.TextRect;
            // TextRect is in content coordinates, so the scroll value is subtracted: a rect at y
            // 900 with height 40 and scroll 600 is clicked at y 320.
            Call(panel, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2 - scroll, 0));
        }

        private static string Oss(string key, string text)
        {
            // Objects live at folder/bucketName/key, and the path is returned so a caller can
            // write bytes over the text.
            string path = Path.Combine(Environment.GetEnvironmentVariable("SOLNOTRA_OSS_FOLDER"), Func.OssClientPara.bucketName, key);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>A program at this path that keeps the arguments it is started with in path + ".args".</summary>
        private static string Recorder(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // A shell script that writes each argument on its own line into its own path plus
            // ".args".
            File.WriteAllText(path, "#!/bin/sh\nprintf '%s\\n' \"$@\" > \"$0.args\"\n");
            // chmod makes the script runnable, which needs a Unix-like host.
            Process.Start("chmod", "+x " + path).WaitForExit();
            return path;
        }

        // From the chat: a click on a received file's bubble downloads it from the OSS stand-in into
        // the receive folder; a click on a picture opens the viewer on it; a click on a shared link opens the browser
        // on its url.
        [Fact]
        public void ClickedFilePictureAndLinkBubblesStartTheirJobs()
        {
            MainForm form = OpenMainForm();
            const string VcKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{bubble-test}";
            try
            {
                // The object key is what the message names in NFile; the bubble shows the name
                // given in File.
                Oss("k20.txt", "合同正文");
                FriendChat chat = OpenChat(form, "100002", "李娜");
                Receive(form, "2026-12-13 11:00:00.000", "File=合同.txt,NFile=k20.txt,Size=12.00B,Type=File,Image=");
                ClickOn(chat, Bubble(chat, b => b.Filename == "合同.txt"));
                string saved = Path.Combine(Func.FileRecv, "合同.txt");
                // The download runs while messages are pumped, so the test waits for the saved
                // file before reading it.
                WaitFor(() => File.Exists(saved));
                Assert.Equal("合同正文", File.ReadAllText(saved));

                Bitmap picture = new Bitmap(40, 30);
                // The picture is added directly, and its bubble is matched by reference to this
                // Bitmap.
                chat.AddNewMessage("100002", FriendChat.NewMessageType.AddImage, "", "a.png", 0, picture, "2026-12-13 11:01:00.000", false, "", 1);
                ClickOn(chat, Bubble(chat, b => b.ContentImage == picture));
                try
                {
                    // The viewer is reached through the form's fomr1 field and that object's
                    // form2.
                    Form shown = (Form)Field(Field(form, "fomr1"), "form2");
                    Assert.Same(picture, ((PictureBox)Field(shown, "pictureBox1")).Image);
                }
                finally
                {
                    // Viewer windows are disposed here so none stays open into later tests.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is RawImageShow || f is RawImageShow2 || f is FormLucency).ToList())
                    {
                        f.Dispose();
                    }
                }

                // the browser the client finds once the VC runtime is installed
                Registry.LocalMachine.CreateSubKey(VcKey).Dispose();
                // The version entry names the uninstall key created above; both are removed in
                // finally.
                Func.VCRestributeVersion["bubble"] = "{bubble-test}";
                // The browser path is pointed at a recorder script, so the test reads back the
                // arguments it was started with.
                Func.ChromeExePath = Recorder(Path.Combine(Func.SOLNOTRAExePath, "CustomChrome", "CustomChrome.exe"));
                chat.AddNewMessage("100002", FriendChat.NewMessageType.AddText, "link={\"title\":\"季度报告\",\"content\":\"摘要\",\"url\":\"http://127.0.0.1/report?q=1\",\"imageUrl\":\"\"}", "", 0, null, "2026-12-13 11:02:00.000", false, "", 1);
                ClickOn(chat, Bubble(chat, b => b.CardName == "季度报告"));
                // Waits for a non-empty file, since the shell creates the .args file for the
                // redirect before printf writes into it.
                WaitFor(() => File.Exists(Func.ChromeExePath + ".args") && new FileInfo(Func.ChromeExePath + ".args").Length > 0, 5);
                // Exactly one argument, the link's url, unchanged.
                Assert.Equal(new[] { "http://127.0.0.1/report?q=1" }, File.ReadAllLines(Func.ChromeExePath + ".args"));
            }
            finally
            {
                Func.VCRestributeVersion.Remove("bubble");
                // The false argument lets the delete pass when the key was never created.
                Registry.LocalMachine.DeleteSubKey(VcKey, false);
                Close(form);
            }
        }

        // A received video (a file message naming a video, with its cover in Image) shows as a video, is recorded as
        // "[文件{json}]" like a sent file, and a click on it downloads the video itself.
        [Fact]
        public void ReceivedVideoIsRecordedAsAFileAndDownloadsOnClick()
        {
            MainForm form = OpenMainForm();
            try
            {
                Oss("k21.mp4", "视频数据");
                FriendChat chat = OpenChat(form, "100002", "李娜");
                Receive(form, "2026-12-13 12:00:00.000", "File=会议.mp4,NFile=k21.mp4,Size=1.00MB,Type=File,Image=k21.jpg");
                ChatListItem11 video = Bubble(chat, b => b.Filename == "会议.mp4");
                Assert.Equal(ChatListItem11.SendOrReceiveContentType.Video, video.ContentType);
                // The record is "[文件" + JSON + "]": Substring(3, Length - 4) drops the
                // three-character prefix and the closing bracket.
                string record = XmlHelper4.GetFailedRecord(Func.persontabelname, Func.database, "2026-12-13 12:00:00.000");
                JObject info = JObject.Parse(record.Substring(3, record.Length - 4));
                Assert.Equal("[文件", record.Substring(0, 3));
                Assert.Equal("k21.mp4", (string)info["FilePath"]);
                Assert.Equal("video", (string)info["FileType"]);

                ClickOn(chat, video);
                string saved = Path.Combine(Func.FileRecv, "会议.mp4");
                WaitFor(() => File.Exists(saved));
                Assert.Equal("视频数据", File.ReadAllText(saved));
            }
            finally
            {
                Close(form);
            }
        }

        // While a clicked file comes down, its notice record stays "1" (under way), not "-2" (expired, what
        // a reload would show if the client ends mid-download); done, the notice's record is "3" and the chat's "4".
        [Fact]
        public void FileComingDownIsNotRecordedAsExpired()
        {
            MainForm form = OpenMainForm();
            try
            {
                // SetLength gives a file of 200 << 10 = 204800 zero bytes.
                using (FileStream big = File.Create(Oss("k22.bin", ""))) big.SetLength(200 << 10);
                FriendChat chat = OpenChat(form, "100002", "李娜");
                Receive(form, "2026-12-13 12:00:00.000", "File=大文件.bin,NFile=k22.bin,Size=200.00KB,Type=File,Image=");
                ClickOn(chat, Bubble(chat, b => b.Filename == "大文件.bin"));
                List<string> notice = new List<string>();
                // The notice state is sampled on every poll for up to 60 seconds, so a passing
                // "-2" would be caught.
                WaitFor(() => { notice.Add(State(Func.LatestNews)); return notice.Last() == "3"; }, 60);
                Assert.DoesNotContain("-2", notice);
                Assert.Equal("3", notice.Last());
                Assert.Equal("4", State(Func.persontabelname));
            }
            finally
            {
                Close(form);
            }
        }

        // A received file larger than one part comes down part by part into one file the same as the sent one.
        [Fact]
        public void FileOfSeveralPartsComesDownWhole()
        {
            MainForm form = OpenMainForm();
            try
            {
                // One part plus 1000 bytes, with a repeating 0 to 250 byte pattern, so a part
                // written twice, out of order or cut short changes the compared bytes.
                byte[] sent = Enumerable.Range(0, Func.partSize + 1000).Select(i => (byte)(i % 251)).ToArray();
                File.WriteAllBytes(Oss("k23.bin", ""), sent);
                FriendChat chat = OpenChat(form, "100002", "李娜");
                Receive(form, "2026-12-13 12:00:00.000", "File=数据.bin,NFile=k23.bin,Size=1.00MB,Type=File,Image=");
                ClickOn(chat, Bubble(chat, b => b.Filename == "数据.bin"));
                string saved = Path.Combine(Func.FileRecv, "数据.bin");
                WaitFor(() => File.Exists(saved), 60);
                Assert.Equal(sent, File.ReadAllBytes(saved));
            }
            finally
            {
                Close(form);
            }
        }

        // A downloaded file's left notice whose saved file is gone: 复制 in its right-click menu asks to download
        // it again; the dialog's 重新下载 brings the file back into the receive folder.
        [Fact]
        public void CopyOnANoticeWhoseFileIsGoneDownloadsItAgain()
        {
            MainForm form = OpenMainForm();
            // The timer keeps ticking while the menu click shows its dialog, and each tick presses
            // labelok on any visible DirectoryNotExit form.
            System.Windows.Forms.Timer confirm = new System.Windows.Forms.Timer { Interval = 100 };
            try
            {
                Oss("k26.txt", "通知正文");
                FriendChat chat = OpenChat(form, "100002", "李娜");
                Receive(form, "2026-12-13 13:00:00.000", "File=通知.txt,NFile=k26.txt,Size=12.00B,Type=File,Image=");
                ClickOn(chat, Bubble(chat, b => b.Filename == "通知.txt"));
                string saved = Path.Combine(Func.FileRecv, "通知.txt");
                _ChatPanel.NewMessageNotice.NewMessageNotice notice = (_ChatPanel.NewMessageNotice.NewMessageNotice)Field(Field(form, "leftnotice"), "newMessageNotice1");
                _ChatPanel.NewMessageNotice.MessageNoticeItem item = notice.Items.Cast<_ChatPanel.NewMessageNotice.MessageNoticeItem>().Single();
                // Waits for both the file and DownloadSuccess, so the delete comes after the
                // download has fully finished.
                WaitFor(() => File.Exists(saved) && item.FileTransferState == _ChatPanel.ResourceTool.TransferState.DownloadSuccess);
                File.Delete(saved);

                // Refresh gives the item current Bounds before its centre is computed.
                notice.Refresh();
                Point on = new Point(item.Bounds.X + item.Bounds.Width / 2, item.Bounds.Y + item.Bounds.Height / 2);
                // The move puts the pointer over the item before the right press, as a real click
                // would.
                AccountJobsTests.Raise(notice, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, on.X, on.Y, 0));
                AccountJobsTests.Raise(notice, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, on.X, on.Y, 0));
                confirm.Tick += (s, e) => Application.OpenForms.OfType<DirectoryNotExit>().Where(f => f.Visible).ToList()
                    .ForEach(f => AccountJobsTests.Raise((Control)Field(f, "labelok"), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)));
                confirm.Start();
                ((ToolStripMenuItem)Field(Field(form, "leftnotice"), "ToolStripMenuItemCopy")).PerformClick();
                WaitFor(() => File.Exists(saved));
                Assert.Equal("通知正文", File.ReadAllText(saved));
            }
            finally
            {
                confirm.Dispose();
                Close(form);
            }
        }

        private static string State(string table)
        {
            // Reads the record by the message id that two of the tests use; "" when there is none,
            // otherwise the JSON between "[文件" and "]" gives State.
            string record = XmlHelper4.GetFailedRecord(table, Func.database, "2026-12-13 12:00:00.000");
            return string.IsNullOrEmpty(record) ? "" : (string)JObject.Parse(record.Substring(3, record.Length - 4))["State"];
        }

        // A picture larger than the viewer opens fitted to it, and the viewer's zoom-in button goes up 20 points
        // from that fit.
        [Fact]
        public void ZoomInOnAPictureLargerThanTheViewerStepsUpFromItsFit()
        {
            MainForm form = OpenMainForm();
            try
            {
                FriendChat chat = OpenChat(form, "100002", "李娜");
                Bitmap picture = new Bitmap(4000, 3000);
                chat.AddNewMessage("100002", FriendChat.NewMessageType.AddImage, "", "big.png", 0, picture, "2026-12-13 11:01:00.000", false, "", 1);
                ClickOn(chat, Bubble(chat, b => b.ContentImage == picture));
                try
                {
                    RawImageShow2 shown = (RawImageShow2)Field(Field(form, "fomr1"), "form2");
                    double fit = shown.GetZoomPara();
                    // A 4000 by 3000 picture opens fitted below 100 percent.
                    Assert.True(fit < 100);
                    // A null sender matches the first reference parameter in Call.
                    Call(shown.TopForm, "pictureBoxbig_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                    // With a fit of 15 the button reads "35%" and the picture is 4000 * 35 / 100 =
                    // 1400 wide.
                    Assert.Equal((fit + 20) + "%", ((Control)Field(shown, "btnTs")).Text);
                    Assert.Equal(Convert.ToInt32(4000 * (fit + 20) / 100), ((PictureBox)Field(shown, "pictureBox1")).Width);
                }
                finally
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is RawImageShow || f is RawImageShow2 || f is FormLucency).ToList())
                    {
                        f.Dispose();
                    }
                }
            }
            finally
            {
                Close(form);
            }
        }

        // The OSS stand-in keeps its objects in the machine's shared folder: a file 张伟 drags into the
        // chat under one user's application data (XDG_DATA_HOME) is downloaded by a click on its bubble under another's.
        [Fact]
        public void FileSentUnderOneUsersDataIsDownloadedUnderAnothers()
        {
            MainForm form = OpenMainForm();
            // Clearing the folder override makes the object store use its default shared location.
            Environment.SetEnvironmentVariable("SOLNOTRA_OSS_FOLDER", null);
            try
            {
                // The sender's application data is under this test's folder.
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Func.SOLNOTRAExePath, "zhangwei"));
                FriendChat chat = OpenChat(form, "100002", "李娜");
                string file = Path.Combine(Func.SOLNOTRAExePath, "共享.txt");
                File.WriteAllText(file, "共享正文");
                DragEventArgs drag = new DragEventArgs(new DataObject(new[] { file }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
                AccountJobsTests.Raise(chat, "OnDragEnter", drag);
                AccountJobsTests.Raise(chat, "OnDragDrop", drag);
                // The server body of the send request is reused as the content of the message
                // received at 1021.
                string content = (string)server.Body("MessageApp.ChatSendMsg", b => ((string)b["content"]).StartsWith("File=共享.txt,"))["content"];

                // The receiving user's data is in a different folder, so the file must come from
                // the shared store.
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Func.SOLNOTRAExePath, "lina"));
                Receive(form, "2026-12-13 12:00:00.000", content);
                // her bubble by its id: once the server's history rebuilds the chat, 张伟's own file is a System bubble, not UserSend
                ClickOn(chat, Bubble(chat, b => b.Filename == "共享.txt" && b.MsgID == "2026-12-13 12:00:00.000"));
                string saved = Path.Combine(Func.FileRecv, "共享.txt");
                WaitFor(() => File.Exists(saved));
                Assert.Equal("共享正文", File.ReadAllText(saved));
            }
            finally
            {
                // Reset so later tests use the default application data location again.
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
                Close(form);
            }
        }
    }
}
