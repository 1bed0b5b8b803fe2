/*
 * Drives MainForm's private timer, menu and click handlers through reflection against two local
 * fakes. Wire is a loopback TCP peer that speaks newline-delimited JSON, greets the client and
 * queues every frame it receives. Http is an HttpListener that keeps the last request body per
 * path and returns canned replies. Each test sets Func statics and the form's private fields,
 * calls a handler, polls with WaitFor while pumping messages, then checks frames, request bodies,
 * the settings database or the visible controls. Func and Service are static, so a Wire must exist
 * before the form starts using the link, and finally blocks restore BackToLogin, SOLNOTRAExePath
 * and ServiceUrl.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using _ChatPanel.NewMessageNotice;
using Newtonsoft.Json.Linq;
using solnotra;
using solnotra.Tool;
using Xunit;
using static SOLNOTRA.Tests.AccountJobsTests;

namespace SOLNOTRA.Tests
{
    // The main window's background jobs (keep-alive, token check, reconnect, tray icon, log out, left notice,
    // left bar), run through MainForm's own handlers on a fresh user folder.
    public class MainWindowJobsTests
    {
        private static MainForm OpenMainForm()
        {
            string folder = MainFormTests.NewUserFolder("main", "http://127.0.0.1:1");
            MainForm form = new MainForm();
            form.Show();
            WaitFor(() => false, 1);
            return form;
        }

        private static FieldInfo FieldInfo(string name)
        {
            // Static is included because BackToLogin is a static field, read and written with a
            // null target.
            return typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
        }

        private static object Field(object o, string name)
        {
            return FieldInfo(name).GetValue(o);
        }

        private static void Call(MainForm form, string method, params object[] args)
        {
            // Only private instance methods are found, and args must match the parameter list or
            // Invoke throws.
            typeof(MainForm).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
        }

        private static void WaitFor(Func<bool> done, int seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private static int FreePort()
        {
            // Port 0 makes the system pick a free port; the listener is stopped again so
            // HttpListener or Service.Startup can bind that number.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private static Control RightPanel(MainForm form, string name)
        {
            // The dictionary is read through the non-generic IDictionary and keys are compared as
            // strings, so the key type does not matter.
            foreach (DictionaryEntry entry in (IDictionary)Field(form, "RightPanelForm"))
            {
                if (entry.Key.ToString() == name)
                {
                    return (Control)entry.Value;
                }
            }
            return null;
        }

        private static Control Shown(MainForm form)
        {
            // The right panel on show is taken to be Panel2's first control; null when the panel
            // is empty.
            Control.ControlCollection panel2 = ((SplitContainer)Field(form, "splitContainer1")).Panel2.Controls;
            return panel2.Count > 0 ? panel2[0] : null;
        }

        // A settings DB with auto-login on for the saved account, as a login with "remember" leaves it.
        private static void SettingsWithAutoLogin()
        {
            // Every call uses a new GUID-named settings path, so no earlier test's auto-login row
            // carries over.
            XmlHelper.OperationTotalXml2(AppDomain.CurrentDomain.BaseDirectory, Path.Combine(Path.GetTempPath(), "settings_" + Guid.NewGuid().ToString("N")), false);
            ReadSettings();
            // AutoLoginFlag "1" with a saved password is the starting state; the log-out tests
            // expect "2" and an empty password afterwards.
            XmlHelper.AutoLoginPara para = new XmlHelper.AutoLoginPara { AutoLoginFlag = "1", username = "+8613800000001", password = "abc123" };
            XmlHelper.SetAutoLoginFlag(Func.SettingTablename, Func.databasecfg, para, "1.0.0.0");
        }

        private static XmlHelper.AutoLoginPara ReadSettings()
        {
            XmlHelper.AutoLoginPara para = new XmlHelper.AutoLoginPara();
            bool find = false;
            XmlHelper.GetAutoLoginFlag(Func.SettingTablename, Func.databasecfg, ref para, ref find);
            return para;
        }

        // The server's socket side on a free port, in the README's wire format: it greets the client, keeps each
        // frame it reads and answers what the test tells it to.
        private sealed class Wire : IDisposable
        {
            /// <summary>
            /// Bound to port 0; the port actually assigned is read from LocalEndpoint when Startup
            /// is called below.
            /// </summary>
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            private TcpClient client;
            /// <summary>
            /// Filled by the reader thread and drained by the test thread through Next.
            /// </summary>
            public readonly BlockingCollection<JObject> Frames = new BlockingCollection<JObject>();
            /// <summary>
            /// Volatile because the reader thread writes it while the test thread polls it.
            /// </summary>
            public volatile bool Closed;

            public Wire()
            {
                listener.Start();
                // The Service callbacks are put on Func before Startup, so the form and this link
                // use the same delegates.
                Func.connected = Service.OnConnected;
                Func.authedcallback = Service.OnAuthed;
                Func.messaggecallback = Service.OnMessage;
                Func.ack = Service.OnAck;
                new Thread(() =>
                {
                    try
                    {
                        client = listener.AcceptTcpClient();
                        // The connected and authed frames are sent before any reading, so the
                        // client gets both on connect.
                        Send("{\"kind\":\"connected\"}");
                        Send("{\"kind\":\"authed\"}");
                        StreamReader reader = new StreamReader(client.GetStream(), new UTF8Encoding(false));
                        string line;
                        // ReadLine returns null once the client drops the link; that, or any
                        // exception such as the listener stopping, ends the thread with Closed
                        // set.
                        while ((line = reader.ReadLine()) != null)
                        {
                            Frames.Add(JObject.Parse(line));
                        }
                    }
                    catch
                    {
                    }
                    Closed = true;
                }) { IsBackground = true }.Start();
                // Runs after the accept thread has started; a false return fails the constructor.
                Assert.True(Service.Startup(Func.connected, Func.authedcallback, Func.messaggecallback, Func.ack, true, "127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port));
            }

            public void Send(string frame)
            {
                byte[] data = Encoding.UTF8.GetBytes(frame + "\n");
                // client is set only by the reader thread, so a Send before the client connects
                // throws.
                client.GetStream().Write(data, 0, data.Length);
            }

            public void Ack(string tag, string body)
            {
                // Formatting.None keeps the frame on one line, because newline is the frame
                // delimiter.
                Send(new JObject { ["kind"] = "ack", ["tag"] = tag, ["body"] = body }.ToString(Newtonsoft.Json.Formatting.None));
            }

            public JObject Next(string method)
            {
                JObject frame = null;
                WaitFor(() =>
                {
                    JObject f;
                    // Frames of other methods are taken and dropped while searching, so a later
                    // Next cannot find a frame that an earlier call skipped. It returns null after
                    // WaitFor's default 10 seconds.
                    while (frame == null && Frames.TryTake(out f))
                    {
                        if ((string)f["method"] == method)
                        {
                            frame = f;
                        }
                    }
                    return frame != null;
                });
                return frame;
            }

            public void Dispose()
            {
                // Stopping the listener also ends an AcceptTcpClient call that is still waiting.
                listener.Stop();
                if (client != null)
                {
                    client.Close();
                }
            }
        }

        // The HTTP API (Func.Search) on a free port: keeps each request body by path and answers the member lookup
        // getMemberByKey (or the given path, once the gate is open) with the given text, each path of replies with its own text,
        // any other call (the main window's own queries) with a refusal.
        private static HttpListener Http(string reply, ConcurrentDictionary<string, string> requests, string answered = "/memberProxy/zb/api/friend/getMemberByKey", WaitHandle gate = null, IDictionary<string, string> replies = null)
        {
            int port = FreePort();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        HttpListenerContext c = listener.GetContext();
                        string path = c.Request.Url.AbsolutePath;
                        // Only the last body per path is kept, so a repeated call overwrites the
                        // earlier one.
                        requests[path] = new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd();
                        if (path == answered && gate != null)
                        {
                            // With a gate, the answer for that path is held until the test
                            // signals, or for at most 10 s.
                            gate.WaitOne(10000);
                        }
                        // Reply order: the answered path gets reply, then a path listed in replies
                        // gets its own text, and anything else gets a refusal with state "1".
                        byte[] b = Encoding.UTF8.GetBytes(path == answered ? reply : replies != null && replies.ContainsKey(path) ? replies[path] : "{\"state\":\"1\",\"info\":\"no\"}");
                        c.Response.OutputStream.Write(b, 0, b.Length);
                        c.Response.Close();
                    }
                    catch
                    {
                    }
                }
            }) { IsBackground = true }.Start();
            // Func.Search is repointed here, so Http must be called after NewUserFolder has set
            // it, or the form's calls miss this listener.
            Func.Search = "http://127.0.0.1:" + port;
            return listener;
        }

        [Fact]
        public void KeepAliveSendsKeepOnlineAndItsReplyCountsAsLife()
        {
            using (Wire wire = new Wire())
            {
                MainForm form = OpenMainForm();
                try
                {
                    ((System.Windows.Forms.Timer)Field(form, "timer2")).Stop();
                    // The test makes the tick see a live network with a last reply 100 s old and a
                    // last keep-alive 81 s old. It expects those ages to make the tick send
                    // keepOnline.
                    Func.CurrentNetworkStatus = true;
                    FieldInfo("ReceiveLiveTime").SetValue(form, DateTime.Now.AddSeconds(-100));
                    FieldInfo("LastKeepLiveTime").SetValue(form, DateTime.Now.AddSeconds(-81));
                    // timer2 is stopped above, so this manual tick is the only one that runs.
                    Call(form, "timer2_Tick", null, EventArgs.Empty);

                    JObject frame = wire.Next("RegisterApp.keepOnline");
                    Assert.NotNull(frame);
                    Assert.Equal("keepOnline", (string)frame["tag"]);
                    Assert.Equal("tok", (string)frame["uuid"]);
                    JObject body = JObject.Parse((string)frame["body"]);
                    Assert.Equal(Func.LoginType, (string)body["type"]);
                    // Both coordinates are expected to be empty strings in the body.
                    Assert.Equal("", (string)body["lat"]);
                    Assert.Equal("", (string)body["lng"]);
                    Assert.Equal("tok", (string)body["token"]);

                    // The ack carries the same "keepOnline" tag as the frame, so it reaches the
                    // callback waiting on that tag.
                    wire.Ack("keepOnline", "{\"state\":\"0\",\"info\":\"成功\",\"params\":{\"memId\":\"100001\"}}");
                    // The reply is expected to reset ReceiveLiveTime to about now; 10 s leaves
                    // slack for the pump.
                    WaitFor(() => (DateTime.Now - (DateTime)Field(form, "ReceiveLiveTime")).TotalSeconds < 10);
                    Assert.True((DateTime.Now - (DateTime)Field(form, "ReceiveLiveTime")).TotalSeconds < 10);
                }
                finally
                {
                    form.Dispose();
                }
            }
        }

        [Fact]
        public void TokenRefusedOnTheLifeCheckSendsTheUserBackToLogin()
        {
            ConcurrentDictionary<string, string> requests = new ConcurrentDictionary<string, string>();
            MainForm form = OpenMainForm();
            // getMemberByKey answers with state "-1", the refusal that should end the session.
            HttpListener http = Http("{\"state\":\"-1\",\"info\":\"需要登录\"}", requests);
            string folder = Func.SOLNOTRAExePath;
            // Saved because BackToLogin is static and would otherwise leak into later tests.
            object backToLogin = FieldInfo("BackToLogin").GetValue(null);
            try
            {
                ((System.Windows.Forms.Timer)Field(form, "timer2")).Stop();
                SettingsWithAutoLogin();
                Func.CurrentNetworkStatus = true;
                // Service started 301 s ago and the last reply 181 s ago; these ages are what the
                // test relies on to make the tick check the token.
                Func.TimeStartService = DateTime.Now.AddSeconds(-301);
                FieldInfo("ReceiveLiveTime").SetValue(form, DateTime.Now.AddSeconds(-181));
                // The way back to login ends in starting SOLNOTRA.exe again and Environment.Exit; with no install
                // folder the start throws and HandelClickMore ends the job there, so this runner lives on.
                Func.SOLNOTRAExePath = null;
                Call(form, "timer2_Tick", null, EventArgs.Empty);

                // Read straight after the call, so the test expects the HTTP request to finish
                // inside the tick.
                JObject sent = JObject.Parse(requests["/memberProxy/zb/api/friend/getMemberByKey"]);
                // memId is expected as a number and key as a string.
                Assert.Equal(100001, (int)sent["memId"]);
                Assert.Equal("100001", (string)sent["key"]);
                Assert.Equal("tok", (string)sent["token"]);
                Assert.True((bool)FieldInfo("BackToLogin").GetValue(null));
                XmlHelper.AutoLoginPara settings = ReadSettings();
                // Going back to login is expected to switch auto-login to "2" and clear the saved
                // password.
                Assert.Equal("2", settings.AutoLoginFlag);
                Assert.Equal("", settings.password);
            }
            finally
            {
                FieldInfo("BackToLogin").SetValue(null, backToLogin);
                Func.SOLNOTRAExePath = folder;
                http.Stop();
                form.Dispose();
            }
        }

        [Fact]
        public void TcpDisconnectChecksTheTokenAndRestartsTheLink()
        {
            ConcurrentDictionary<string, string> requests = new ConcurrentDictionary<string, string>();
            // Created before the form so Service is already linked to this Wire; the test then
            // expects that link to close.
            Wire wire = new Wire();
            MainForm form = OpenMainForm();
            HttpListener http = Http("{\"state\":\"0\",\"info\":\"成功\",\"error\":\"0\",\"result\":[{\"memId\":\"100001\"}]}", requests);
            string serviceUrl = Func.ServiceUrl;
            object backToLogin = FieldInfo("BackToLogin").GetValue(null);
            try
            {
                // The new link goes to the fixed port 1976 of Func.ServiceUrl; whatever answers there must not send
                // this runner back to login.
                Func.ServiceUrl = "127.0.0.1";
                FieldInfo("BackToLogin").SetValue(null, true);
                // The form is the sender and the argument carries TcpDisconnect with empty text.
                Call(form, "HandelClickMore", form, new About.ClickMoreItemEventArgs(About.ClickMoreType.TcpDisconnect, ""));

                JObject sent = JObject.Parse(requests["/memberProxy/zb/api/friend/getMemberByKey"]);
                Assert.Equal(100001, (int)sent["memId"]);
                Assert.Equal("tok", (string)sent["token"]);
                // Service.Startup drops the old link before it connects anew.
                WaitFor(() => wire.Closed, 5);
                Assert.True(wire.Closed);
            }
            finally
            {
                // Cleanup drops the pending unread-messages callback and restarts Service with
                // null callbacks on a freed port, so no later test gets this test's link.
                Service.CancelAckCallBackFun("offlinegetUnreadMsgs");
                Service.Startup(null, null, null, null, true, "127.0.0.1", FreePort());
                FieldInfo("BackToLogin").SetValue(null, backToLogin);
                Func.ServiceUrl = serviceUrl;
                http.Stop();
                wire.Dispose();
                form.Dispose();
            }
        }

        [Fact]
        public void TrayIconRestoresTheWindowAndOpensTheLatestChat()
        {
            MainForm form = OpenMainForm();
            try
            {
                NotifyIcon icon = (NotifyIcon)Field(form, "myIcon");
                System.Windows.Forms.Timer flash = (System.Windows.Forms.Timer)Field(form, "icontimer");
                form.WindowState = FormWindowState.Minimized;
                form.Hide();
                // The first click restores a minimized, hidden window to Normal.
                Call(form, "myIcon_MouseClick", icon, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Assert.True(form.Visible);
                Assert.Equal(FormWindowState.Normal, form.WindowState);

                form.Hide();
                string push = "{\"state\":\"0\",\"info\":\"\",\"params\":{\"msgs\":{\"msgId\":\"2026-12-13 11:00:00.000\",\"msgType\":\"0\",\"sender\":\"100030\",\"recver\":\"100001\",\"name\":\"王五\",\"content\":\"在吗\",\"ndisturb\":\"0\"}}}";
                // A push that arrives while the window is hidden is expected to start the
                // icontimer flash.
                form.UpdateNewMessage("NewMessage", string.Join(",", Encoding.UTF8.GetBytes(push)));
                WaitFor(() => flash.Enabled, 5);
                Assert.True(flash.Enabled);
                // A click during the flash is expected to show the window with a FriendChat for
                // the sender 100030.
                Call(form, "myIcon_MouseClick", icon, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Assert.True(form.Visible);
                Control chat = RightPanel(form, "FriendChat");
                Assert.Same(chat, Shown(form));
                Assert.Equal("100030", ((solnotra.RightPanel.FriendChat)chat).MemID);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void LogOutClearsAutoLoginBeforeTheRestart()
        {
            MainForm form = OpenMainForm();
            string folder = Func.SOLNOTRAExePath;
            try
            {
                SettingsWithAutoLogin();
                // The log-out ends in starting SOLNOTRA.exe again and Environment.Exit; with no install folder the
                // start throws and HandelClickMore ends the job there, so this runner lives on.
                Func.SOLNOTRAExePath = null;
                // The ExitLogin argument is built with its one-argument constructor.
                Call(form, "HandelClickMore", form, new About.ClickMoreItemEventArgs(About.ClickMoreType.ExitLogin));
                XmlHelper.AutoLoginPara settings = ReadSettings();
                Assert.Equal("2", settings.AutoLoginFlag);
                Assert.Equal("", settings.password);
            }
            finally
            {
                Func.SOLNOTRAExePath = folder;
                form.Dispose();
            }
        }

        [Fact]
        public void PushedGroupMessageShowsInTheLeftNoticeWindow()
        {
            MessageNoticeItem item = PushedGroupText("明天开会");
            // Field names stand as declared: FirstSender is the person, SecondSenderID the group
            // 300001.
            Assert.Equal("100020", item.Mseeage.FirstSenderID);
            Assert.Equal("李四", item.Mseeage.FirstSenderName);
            Assert.Equal("300001", item.Mseeage.SecondSenderID);
            Assert.Equal("明天开会", item.MessageContent);
        }

        // A group text that only names a file (请查收文件) is a text, and shows in the left notice window too.
        [Fact]
        public void PushedGroupTextNamingAFileShowsInTheLeftNoticeWindow()
        {
            Assert.Equal("请查收文件", PushedGroupText("请查收文件").MessageContent);
        }

        // A group text holding "[表情符号" with no "]" after it is a text too: the left notice window lists it and paints it.
        [Fact]
        public void PushedTextWithAnUnclosedEmojiMarkerShowsInTheLeftNoticeWindow()
        {
            MainForm form = OpenMainForm();
            try
            {
                NewMessageNotice notice = (NewMessageNotice)typeof(LeftNoticeForm).GetField("newMessageNotice1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Field(form, "leftnotice"));
                string push = "{\"state\":\"0\",\"info\":\"\",\"params\":{\"msgs\":{\"msgId\":\"2026-12-13 12:00:00.000\",\"msgType\":\"1\",\"sender\":\"100020\",\"recver\":\"300001\",\"groupId\":\"300001\",\"groupName\":\"项目群\",\"name\":\"李四\",\"content\":\"好的[表情符号\",\"ndisturb\":\"0\"}}}";
                form.UpdateNewMessage("NewMessage", string.Join(",", Encoding.UTF8.GetBytes(push)));
                WaitFor(() => notice.Items.Count > 0, 5);
                MessageNoticeItem item = (MessageNoticeItem)Assert.Single(notice.Items);
                // Refresh forces a paint, so a non-empty Bounds shows the item was laid out and
                // drawn.
                notice.Refresh();
                Assert.False(item.Bounds.IsEmpty);
            }
            finally
            {
                form.Dispose();
            }
        }

        // The one item of the left notice window once the server pushes 李四's text in 项目群 (300001).
        private MessageNoticeItem PushedGroupText(string content)
        {
            MainForm form = OpenMainForm();
            try
            {
                _ChatPanel.NewMessageNotice.NewMessageNotice notice = (_ChatPanel.NewMessageNotice.NewMessageNotice)typeof(LeftNoticeForm).GetField("newMessageNotice1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Field(form, "leftnotice"));
                // content is spliced into the JSON without escaping, so it must contain no quote
                // or backslash.
                string push = "{\"state\":\"0\",\"info\":\"\",\"params\":{\"msgs\":{\"msgId\":\"2026-12-13 12:00:00.000\",\"msgType\":\"1\",\"sender\":\"100020\",\"recver\":\"300001\",\"groupId\":\"300001\",\"groupName\":\"项目群\",\"name\":\"李四\",\"content\":\"" + content + "\",\"ndisturb\":\"0\"}}}";
                form.UpdateNewMessage("NewMessage", string.Join(",", Encoding.UTF8.GetBytes(push)));
                WaitFor(() => notice.Items.Count > 0, 5);
                // The form is disposed in the finally block, but the returned item still holds the
                // values read here.
                return (MessageNoticeItem)Assert.Single(notice.Items);
            }
            finally
            {
                form.Dispose();
            }
        }

        // A first login on a fresh user folder: the unread messages from 李娜 and in 研发项目组 come before the rows of the
        // friend and group lists are stored; the next login on that folder still lists both chats in 消息.
        [Fact]
        public void FirstLoginsUnreadChatIsListedAgainAtTheNextLogin()
        {
            ConcurrentDictionary<string, string> requests = new ConcurrentDictionary<string, string>();
            // The gate holds the getMyContacts reply until both chats from the unread list are on
            // screen.
            using (ManualResetEvent friends = new ManualResetEvent(false))
            using (Wire wire = new Wire())
            using (HttpListener http = Http("{\"state\":\"0\",\"info\":\"\",\"params\":{\"resultList\":[{\"memId\":\"100002\",\"name\":\"李娜\",\"isFriend\":\"1\"}]}}", requests, "/memberProxy/zb/api/friend/getMyContacts", friends, new Dictionary<string, string> {
                { "/memberProxy/zb/api/friend/allGroups", "{\"state\":\"0\",\"info\":\"\",\"params\":{\"resultList\":[{\"groupId\":\"300001\",\"groupName\":\"研发项目组\",\"type\":\"0\"}]}}" },
                { "/memberProxy/zb/api/friend/allSpecialAttent", "" } }))
            {
                // Passing the current Func.Search keeps all three endpoints on this Http listener.
                MainFormTests.NewUserFolder("main", Func.Search);
                MainForm form = new MainForm();
                form.Show();
                try
                {
                    JObject unread = wire.Next("MessageApp.getUnreadMsgs");
                    // One friend message and one group message, acked with the tag of the
                    // getUnreadMsgs frame.
                    wire.Ack((string)unread["tag"], "{\"state\":\"0\",\"info\":\"\",\"params\":{\"list\":[{\"msgId\":\"2026-12-14 05:00:00.000\",\"msgType\":\"0\",\"sender\":\"100002\",\"recver\":\"100001\",\"name\":\"李娜\",\"content\":\"你好\",\"ndisturb\":\"0\"},"
                        + "{\"msgId\":\"2026-12-14 05:00:01.000\",\"msgType\":\"1\",\"sender\":\"100003\",\"recver\":\"300001\",\"groupId\":\"300001\",\"groupName\":\"研发项目组\",\"name\":\"王强\",\"content\":\"大家好\",\"ndisturb\":\"0\"}]}}");
                    _CUSTOM_CONTROLS.ChatListBox list = (_CUSTOM_CONTROLS.ChatListBox)Field(form, "chatListBox1");
                    WaitFor(() => list.Items.Cast<_CUSTOM_CONTROLS._ChatListBox.ChatListItem>().Count(i => i.ID == "100002" || i.ID == "300001") == 2);
                    // Only now is the friend list answered, so the unread chats arrive before the
                    // list rows are stored.
                    friends.Set();
                    // the friend and then the group list are stored before the chain asks for the special follows
                    WaitFor(() => requests.ContainsKey("/memberProxy/zb/api/friend/allSpecialAttent"));
                }
                finally
                {
                    form.Dispose();
                }
                // The second form opens on the same folder without a new NewUserFolder call, so it
                // reads what the first run stored.
                form = new MainForm();
                form.Show();
                try
                {
                    _CUSTOM_CONTROLS.ChatListBox list = (_CUSTOM_CONTROLS.ChatListBox)Field(form, "chatListBox1");
                    WaitFor(() => list.Items.Cast<_CUSTOM_CONTROLS._ChatListBox.ChatListItem>().Count(i => i.ID == "100002" || i.ID == "300001") == 2, 3);
                    Assert.Contains(list.Items.Cast<_CUSTOM_CONTROLS._ChatListBox.ChatListItem>(), i => i.ID == "100002");
                    Assert.Contains(list.Items.Cast<_CUSTOM_CONTROLS._ChatListBox.ChatListItem>(), i => i.ID == "300001");
                }
                finally
                {
                    form.Dispose();
                }
            }
        }

        // The 消息 list's right-click menu on a friend's chat: pin, do-not-disturb and special attention, each shown
        // by the menu the next right-click opens.
        [Fact]
        public void ChatListMenuPinsMutesAndFollowsTheChatUnderTheMouse()
        {
            using (Wire wire = new Wire())
            {
                MainForm form = OpenMainForm();
                try
                {
                    Raise((Control)Field(form, "pictureBoxxiaoxi"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    string push = "{\"state\":\"0\",\"info\":\"\",\"params\":{\"msgs\":{\"msgId\":\"2026-12-14 05:00:00.000\",\"msgType\":\"0\",\"sender\":\"100002\",\"recver\":\"100001\",\"name\":\"李娜\",\"content\":\"你好\",\"ndisturb\":\"0\"}}}";
                    form.UpdateNewMessage("NewMessage", string.Join(",", Encoding.UTF8.GetBytes(push)));
                    _CUSTOM_CONTROLS.ChatListBox list = (_CUSTOM_CONTROLS.ChatListBox)Field(form, "chatListBox1");
                    _CUSTOM_CONTROLS._ChatListBox.ChatListItem row = ListClickTests.Row(list, "100002");
                    ContextMenuStrip menu = (ContextMenuStrip)Field(form, "MenuStripdelete");
                    // the right-click on the row: the list takes the press, the window system opens its menu there
                    Func<string, ToolStripItem> rightClick = name =>
                    {
                        // Closing first makes each call reopen the menu, so item texts reflect the
                        // latest state.
                        menu.Close();
                        // The press lands in the centre of the row's bounds.
                        System.Drawing.Point p = new System.Drawing.Point(row.Bounds.X + row.Bounds.Width / 2, row.Bounds.Y + row.Bounds.Height / 2);
                        Raise(list, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
                        Raise(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, p.X, p.Y, 0));
                        Raise(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, p.X, p.Y, 0));
                        // The menu is shown explicitly at the same point, because raising the
                        // mouse events does not open it.
                        list.ContextMenuStrip.Show(list, p);
                        return (ToolStripItem)Field(form, name);
                    };
                    rightClick("toolStrichattop").PerformClick();
                    // Pinning is checked right away with no wire frame awaited; the text is then
                    // expected to switch to 取消置顶.
                    Assert.True(row.ChatTop);
                    Assert.Equal("取消置顶", rightClick("toolStrichattop").Text);

                    rightClick("ToolStripMenunotdisturb").PerformClick();
                    JObject set = wire.Next("FriendsEditApp.friendSet");
                    Assert.Equal("100002", (string)JObject.Parse((string)set["body"])["friId"]);
                    // Do-not-disturb is sent as friendSet with friId and notDisturb "1";
                    // row.NotDisturb is expected only after the ack.
                    Assert.Equal("1", (string)JObject.Parse((string)set["body"])["notDisturb"]);
                    wire.Ack((string)set["tag"], "{\"state\":\"0\",\"info\":\"成功\"}");
                    WaitFor(() => row.NotDisturb);
                    Assert.Equal("开启新消息提醒", rightClick("ToolStripMenunotdisturb").Text);

                    rightClick("ToolStripspecialconcerd").PerformClick();
                    JObject follow = wire.Next("FriendsEditApp.specialAttent");
                    Assert.Equal("100002", (string)JObject.Parse((string)follow["body"])["friId"]);
                    wire.Ack((string)follow["tag"], "{\"state\":\"0\",\"info\":\"成功\"}");
                    WaitFor(() => row.IsSpecial);
                    Assert.Equal("取消特别关注", rightClick("ToolStripspecialconcerd").Text);
                    menu.Close();
                }
                finally
                {
                    form.Dispose();
                }
            }
        }

        [Fact]
        public void EachLeftBarTabShowsItsPanel()
        {
            MainForm form = OpenMainForm();
            try
            {
                // The selected company item is set before the clicks, with pubActId 200001 and
                // ModuleStatus 2.
                Func.Mylistitem = new Func.CloudSearch { pubActId = "200001", pubActName = "示例科技", ModuleStatus = 2 };
                MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
                // Each pair is a left-bar control and the RightPanelForm key it is expected to
                // show; the message tab also expects CompanyLogo.
                var tabs = new[]
                {
                    new[] { "pictureBoxwode", "QuickEntry" }, new[] { "pictureBoxchangyong", "CompanyLogo" }, new[] { "pictureBoxyun", "Interest" },
                    new[] { "pictureBoxtongxunlu", "MyFriend" }, new[] { "pictureBoxxiaoxi", "CompanyLogo" },
                };
                foreach (string[] tab in tabs)
                {
                    // The handler name is the control name plus "_MouseClick", with that control
                    // passed as the sender.
                    Call(form, tab[0] + "_MouseClick", Field(form, tab[0]), click);
                    WaitFor(() => false, 0);
                    // On failure the message names the type actually shown, or "nothing".
                    Assert.True(RightPanel(form, tab[1]) == Shown(form), tab[0] + " shows " + (Shown(form) == null ? "nothing" : Shown(form).GetType().Name));
                }
                Call(form, "pictureBoxMore_MouseClick", Field(form, "pictureBoxMore"), click);
                // More is expected to open as a visible form owned by the main window.
                Assert.Contains(form.OwnedForms, f => f is More && f.Visible);
            }
            finally
            {
                form.Dispose();
            }
        }
    }
}
