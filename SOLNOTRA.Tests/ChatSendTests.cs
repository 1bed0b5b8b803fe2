/*
 * Drives the chat client's main window end to end against a locally started SolnotraServer process
 * and checks what the client sends, shows and stores. The shared Server fixture starts that
 * process and puts a recording TCP relay in front of its RPC port. It then connects Service
 * through the relay and logs in once, so every test reuses one token. Each test builds a fresh
 * MainForm on its own temporary user folder and opens a chat through the form's private handlers,
 * reached by reflection with Call and Field. It then reads the requests logged by the relay, the
 * chat bubbles, or the files written to the OSS folder and the receive folder. Waits go through
 * WaitFor, which pumps the WinForms message loop so timers and invoked callbacks run on the test
 * thread, and each test closes its window in finally so the static events that window hooked are
 * released before the next test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ChatListItem11 = _ChatPanel.Chatpanel11.ChatListItem11;
using _ChatPanel11 = _CustomChatPanel._ChatPanel11;
using _CUSTOM_CONTROLS;
using _CUSTOM_CONTROLS._ChatListBox;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using solnotra;
using solnotra.RightPanel;
using solnotra.Tool;
using Xunit;

namespace SOLNOTRA.Tests
{
    /// <summary>
    /// The chat jobs (19-32) run from the main window through the FriendChat panel, against the server stand-in
    /// (stubs/SolnotraServer) on free ports. The client's socket goes through a relay here that keeps each request
    /// Service sends, so a test reads what went out.
    /// </summary>
    public class ChatSendTests : IClassFixture<ChatSendTests.Server>
    {
        /// <summary>
        /// One instance serves every test in the class, because xUnit builds an IClassFixture once
        /// per class and passes it to each test's constructor; its Sent log therefore grows across
        /// tests, which is why lookups filter on content or receiver.
        /// </summary>
        public class Server : IDisposable
        {
            /// <summary>
            /// The server runs under mono and is killed in Dispose; its standard output is read
            /// first for readiness and then drained for the rest of the run.
            /// </summary>
            private readonly Process process;
            /// <summary>
            /// Bound to an OS-chosen loopback port, which Service is told to connect to instead of
            /// the server's RPC port, so all RPC traffic passes through Pump.
            /// </summary>
            private readonly TcpListener relay;
            /// <summary>
            /// Every line the client writes to the server, parsed as JSON, in arrival order; pump
            /// threads append to it while tests read it, so all access takes lock(Sent).
            /// </summary>
            public readonly List<JObject> Sent = new List<JObject>();
            /// <summary>
            /// The server's HTTP API base, including the "/apis" path; OpenMainForm assigns it to
            /// Func.Search only after the new window has settled.
            /// </summary>
            public readonly string Http;
            /// <summary>
            /// Read from the login reply in the constructor and copied into Func.PersonInfo.token
            /// by each window, and compared with the token field of sent requests.
            /// </summary>
            public readonly string Token;

            /// <summary>
            /// The steps must run in this order: the server must be listening before the relay
            /// forwards to it, and the relay must be accepting before Service.Startup connects to
            /// it, or the login below would have nowhere to go.
            /// </summary>
            public Server()
            {
                // each main window's notice form keeps two pool threads looping for good: room for the client's own work
                ThreadPool.SetMinThreads(100, 100);
                // Starts at the test binary's folder and climbs one directory at a time until the
                // folder holding the solution file is found, so the server's build output can be
                // located relative to it.
                string root = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(root, "SOLNOTRA.sln")))
                {
                    // The trailing slash is trimmed first because GetDirectoryName of
                    // "/r/T/bin/Debug/" would return "/r/T/bin/Debug" and not climb; after
                    // trimming, "/r/T/bin/Debug" yields "/r/T/bin".
                    root = Path.GetDirectoryName(root.TrimEnd('/'));
                }
                // Four distinct free ports: RPC, HTTP and robot are kept in locals, and the fourth
                // is only passed on the command line as the omcs port.
                int[] ports = RemoteControlTests.FreePorts(4);
                int rpcPort = ports[0], httpPort = ports[1], robotPort = ports[2];
                Http = "http://127.0.0.1:" + httpPort + "/apis";
                string args = Path.Combine(root, "stubs/SolnotraServer/bin/Debug/SolnotraServer.exe") + " --bind 127.0.0.1 --http-port " + httpPort + " --robot-port " + robotPort + " --rpc-port " + rpcPort + " --omcs-port " + ports[3];
                // Standard output is redirected so the loop below can watch for the readiness
                // line; UseShellExecute must be false for redirection to be allowed.
                process = Process.Start(new ProcessStartInfo("mono", args) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
                string line;
                // up once the last of its servers is (the robot port's HTTP), so no port of this process takes one of its ports first
                while ((line = process.StandardOutput.ReadLine()) != null && line != "HTTP and websocket on 127.0.0.1:" + robotPort)
                {
                }
                // Once ready, the remaining output is drained on a background thread so the server
                // never stalls writing to a full pipe.
                new Thread(() => process.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
                relay = new TcpListener(IPAddress.Loopback, 0);
                relay.Start();
                // Accept loop: each client connection gets its own new connection to the RPC port
                // and two pump threads, one per direction; only the client-to-server pump records
                // lines.
                new Thread(() =>
                {
                    // When Dispose stops the listener, AcceptTcpClient throws SocketException,
                    // which ends this loop quietly.
                    try
                    {
                        while (true)
                        {
                            TcpClient client = relay.AcceptTcpClient();
                            TcpClient server = new TcpClient("127.0.0.1", rpcPort);
                            new Thread(() => Pump(client, server, true)) { IsBackground = true }.Start();
                            new Thread(() => Pump(server, client, false)) { IsBackground = true }.Start();
                        }
                    }
                    catch (SocketException)
                    {
                    }
                }) { IsBackground = true }.Start();

                // authed is set by the "OnAuthed" ack and replied by the "Login" ack; the reply
                // text is captured in reply for the token.
                ManualResetEvent authed = new ManualResetEvent(false), replied = new ManualResetEvent(false);
                string reply = null;
                // Callbacks are registered before Startup so an ack arriving right after the
                // connection cannot be missed; the "Login" key matches the tag bytes passed to
                // Request below.
                Service.RegisterAckCallBackFun("OnAuthed", (t, m) => authed.Set());
                Service.RegisterAckCallBackFun("Login", (t, m) => { reply = m; replied.Set(); });
                // Connects to the relay's port, read back from LocalEndpoint because port 0 let
                // the OS choose it, so the login itself is recorded in Sent as well.
                Service.Startup(Service.OnConnected, Service.OnAuthed, Service.OnMessage, Service.OnAck, true, "127.0.0.1", ((IPEndPoint)relay.LocalEndpoint).Port);
                // Waits at most 5 seconds and does not check whether the event was set; the login
                // is sent either way.
                authed.WaitOne(5000);
                // The third argument's bytes are the ack tag that routes the reply to the "Login"
                // callback; the JSON body carries the login type from Func.LoginType.
                Service.Request(4, "LoginApp.memberLoginByPhone", Encoding.UTF8.GetBytes("Login"), "", Encoding.UTF8.GetBytes("{\"phone\":\"+8613800000001\",\"pwd\":\"abc123\",\"type\":\"" + Func.LoginType + "\"}"));
                replied.WaitOne(5000);
                // Both callbacks are removed so acks for later requests are not routed into this
                // finished constructor.
                Service.CancelAckCallBackFun("Login");
                Service.CancelAckCallBackFun("OnAuthed");
                // The token sits under params.token in the reply JSON that the Login ack
                // delivered.
                Token = (string)JObject.Parse(reply)["params"]["token"];
            }

            /// <summary>
            /// Copies one line at a time, because each frame on this socket is one JSON object
            /// ending in a newline; keep is true only for the client-to-server direction, whose
            /// lines are parsed and logged before forwarding.
            /// </summary>
            private void Pump(TcpClient from, TcpClient to, bool keep)
            {
                try
                {
                    StreamReader r = new StreamReader(from.GetStream(), Encoding.UTF8);
                    Stream w = to.GetStream();
                    string line;
                    // ReadLine returns null at end of stream and ends the copy; any exception,
                    // such as a socket closed by Dispose, ends it silently through the catch.
                    while ((line = r.ReadLine()) != null)
                    {
                        if (keep)
                        {
                            // Locked because Body and the tests read Sent from other threads while
                            // this pump appends.
                            lock (Sent)
                            {
                                Sent.Add(JObject.Parse(line));
                            }
                        }
                        // Each line is rewritten with a bare "\n", since ReadLine strips the
                        // terminator; a frame that ended in "\r\n" goes on ending in "\n".
                        byte[] data = Encoding.UTF8.GetBytes(line + "\n");
                        w.Write(data, 0, data.Length);
                    }
                }
                catch (Exception)
                {
                }
            }

            /// <summary>The body of the last request sent with this method, once it has gone out.</summary>
            public JObject Body(string method, Func<JObject, bool> match = null)
            {
                // Polls Sent for up to 5 seconds with WaitFor, so the message loop keeps running
                // while the request is still being sent; if nothing matches by then, found stays
                // null and is returned.
                JObject found = null;
                WaitFor(() =>
                {
                    lock (Sent)
                    {
                        // Each logged frame carries its payload as a JSON string in "body", so
                        // that string is parsed a second time; the last match wins. For example,
                        // two ChatSendMsg frames with contents "a" and "b" and no match function
                        // give back the body with "b".
                        found = Sent.Where(f => (string)f["method"] == method).Select(f => JObject.Parse((string)f["body"])).LastOrDefault(b => match == null || match(b));
                    }
                    return found != null;
                }, 5);
                return found;
            }

            /// <summary>
            /// Stopping the relay first ends the accept loop; the server is then killed and awaited
            /// so its ports are free when the fixture is gone.
            /// </summary>
            public void Dispose()
            {
                relay.Stop();
                process.Kill();
                process.WaitForExit();
            }
        }

        /// <summary>
        /// The shared fixture handed in by xUnit.
        /// </summary>
        private readonly Server server;

        public ChatSendTests(Server server)
        {
            this.server = server;
        }

        /// <summary>
        /// Finds the single instance method with this name and argument count whose parameters each
        /// accept the matching argument: a null argument fits any reference-type parameter, and any
        /// other argument must be an instance of the parameter type. Single throws if no overload
        /// or more than one fits. For example, Call(chat, "pictureBoxsend_MouseUp", null, Left)
        /// fits a handler taking (object, MouseEventArgs).
        /// </summary>
        private static object Call(object target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Single(x => x.Name == method && x.GetParameters().Length == args.Length
                && x.GetParameters().Select((p, i) => args[i] == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(args[i])).All(ok => ok));
            return m.Invoke(target, args);
        }

        /// <summary>
        /// Reads a public or non-public instance field looked up on the object's runtime type; if
        /// GetField finds nothing, the GetValue call throws NullReferenceException.
        /// </summary>
        private static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        /// <summary>
        /// Returns as soon as done() is true or the time is up, without throwing on timeout, so
        /// callers assert afterwards; between polls it pumps the message loop and sleeps 20 ms.
        /// WaitFor(() =&gt; false, n) is therefore a plain n-second pump.
        /// </summary>
        private static void WaitFor(Func<bool> done, int seconds = 10)
        {
            // The deadline is checked after done(), so done() always runs at least once, even when
            // seconds is 0.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// A fresh left-button, single-click event at (1, 1) for handlers that only look at the
        /// button.
        /// </summary>
        private static MouseEventArgs Left
        {
            get { return new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0); }
        }

        /// <summary>A main window of member 100001 on a fresh user folder (see MainFormTests), its HTTP calls at the stand-in.</summary>
        private MainForm OpenMainForm()
        {
            // A new folder per test, named with a GUID, so each window starts from an empty
            // database and empty file folders.
            string folder = Path.Combine(Path.GetTempPath(), "chat_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // ffmpeg.exe is copied from the test's working directory into the new program folder.
            File.Copy("ffmpeg.exe", Path.Combine(folder, "ffmpeg.exe"));
            // Member identity and token live in static fields shared by the whole program, so they
            // are reset for each window; the token is the fixture's login token.
            Func.PersonInfo.memId = "100001";
            Func.PersonInfo.name = "张伟";
            Func.PersonInfo.token = server.Token;
            Func.SOLNOTRAExePath = folder;
            // Cleared so CreatChatFile, which takes the database by ref, sets a new one for this
            // folder.
            Func.database = null;
            Func.Mylistitem = new Func.CloudSearch();
            // All three addresses point at port 1 on loopback, so HTTP calls made while the window
            // starts do not reach the server; Search is pointed at the server at the end of this
            // method.
            Func.Search = Func.Chat = Func.AddUrl = "http://127.0.0.1:1";
            // Keys "0" to "14" map to the table names from Func that CreatChatFile takes.
            var tables = new Dictionary<string, string>
            {
                { "0", Func.robottabelname }, { "1", Func.persontabelname }, { "2", Func.grouptabelname }, { "3", Func.Deletetabelname },
                { "4", Func.Emojiabelname }, { "5", Func.MyConcerdCompanyTabelName }, { "6", Func.PersonCompanyInfoTabelName },
                { "7", Func.GroupAndPersonInfoTabelName }, { "8", Func.GroupAndCompanyMemberInfo }, { "9", Func.CompanyAddressMemberInfoTabelName },
                { "10", Func.UpdatedDataTabel }, { "11", Func.LoginTableName }, { "12", Func.FavoriteExpression }, { "13", Func.LatestNews }, { "14", Func.DeleteOneRecord },
            };
            XmlHelper4.CreatChatFile(folder, folder, ref Func.database, tables, "1.0.0.0");
            // The temporary transfer folder sits under the receive folder.
            Func.filetemppath = Path.Combine(Func.FileRecv, "tempfile");
            // The Oss helper below reads this same variable to find the stored objects.
            Environment.SetEnvironmentVariable("SOLNOTRA_OSS_FOLDER", Path.Combine(folder, "oss"));
            // the chat last opened is kept program-wide (one main window per run)
            typeof(MainForm).GetNestedType("LastChoice", BindingFlags.NonPublic).GetField("SelectedMemid").SetValue(null, "");
            MainForm form = new MainForm();
            form.Show();
            // One second of message pumping lets the window's startup work finish before Search is
            // pointed at the server.
            WaitFor(() => false, 1);
            Func.Search = server.Http;
            return form;
        }

        private static void Close(MainForm form)
        {
            // The window and its FriendChat panel subscribe to static events; without these
            // removals, windows from earlier tests would go on receiving updates after being
            // disposed.
            FriendChat.UpdateControl -= ((FriendChat)MainForm.RightPanelForm[MainForm.PanelName.FriendChat]).UpdateUIPack;
            // A delegate created for the same target and method compares equal to the one that was
            // added, so -= removes it.
            Service.MessageBack -= (Service.SendMessageBack)Delegate.CreateDelegate(typeof(Service.SendMessageBack), form, "UpdateSendMessageBack");
            form.Dispose();
        }

        /// <summary>Opens the chat with a friend or group as a click on its row of the chat list does.</summary>
        private static FriendChat OpenChat(MainForm form, string id, string name)
        {
            // The event args have the shape of a click on a friend's row; EnterInfo.RobotID is set
            // as well as RobotID.
            ClickItemEventArgs e = new ClickItemEventArgs { Type = ClickType.我的好友, RobotID = id, RobotName = name };
            e.EnterInfo.RobotID = id;
            // ClickItem is invoked with the chat list box as sender, as the list's own click would
            // call it.
            Call(form, "ClickItem", Field(form, "chatListBox1"), e);
            SplitContainer split = (SplitContainer)Field(form, "splitContainer1");
            // The opened chat is the first control in the right panel of splitContainer1.
            return (FriendChat)split.Panel2.Controls[0];
        }

        private static List<ChatListItem11> Bubbles(FriendChat chat)
        {
            // A snapshot of the chat panel's bubbles at this moment; callers poll it again to see
            // later changes.
            return ((_ChatPanel11)Field(chat, "_ChatPanel1")).Items.Cast<ChatListItem11>().ToList();
        }

        // A friend's chat opens from the list with its local history; the typed text goes out with the
        // send button as MessageApp.ChatSendMsg, and the server's ack gives the bubble the server's message id.
        [Fact]
        public void ChatOpensWithLocalHistoryAndSentTextGetsTheServersId()
        {
            MainForm form = OpenMainForm();
            try
            {
                // Seeds one stored message from member 100002 into the person table, so it should
                // appear when the chat opens.
                XmlHelper4.AddNewRecordToPerson(Func.persontabelname, Func.database, new XmlHelper4.PersonChatRecord("100002", "早上好", "2026-12-13 10:00:00.000", 0, "1"));
                // Also writes a row for 100002 into the login table before the chat is opened.
                XmlHelper4.UpdateBreakRecord(Func.LoginTableName, Func.database, "100002", "0", "2026-12-13 09:00:00.000", true);
                FriendChat chat = OpenChat(form, "100002", "李娜");
                // History loads after the click, so the test waits for the seeded bubble before
                // asserting.
                WaitFor(() => Bubbles(chat).Any(b => b.MessageContent == "早上好"));
                Assert.Contains(Bubbles(chat), b => b.MessageContent == "早上好");

                ((Control)Field(chat, "chatBox1")).Text = "下午开会";
                // The send handler is called directly with a null sender and a left click.
                Call(chat, "pictureBoxsend_MouseUp", null, Left);

                // Filtered on content because Sent also holds every request from earlier tests in
                // this class.
                JObject body = server.Body("MessageApp.ChatSendMsg", b => (string)b["content"] == "下午开会");
                Assert.Equal("0", (string)body["type"]);
                Assert.Equal("100002", (string)body["recver"]);
                Assert.Equal(server.Token, (string)body["token"]);
                ChatListItem11 sent = Bubbles(chat).Single(b => b.MessageContent == "下午开会");
                // The bubble first carries a locally made id; the server's ack replaces it, so the
                // test waits for the id to change.
                string local = sent.MsgID;
                WaitFor(() => sent.MsgID != local);
                Assert.NotEqual(local, sent.MsgID);
                // The stored record's NewMsgId must equal the bubble's new id; the query's cutoff
                // lies past every seeded record, and 10 limits how many are read.
                Assert.Equal(sent.MsgID, XmlHelper4.GetPersonRecord(Func.persontabelname, "100002", Func.database, "2099-01-01", 10, true).Single(r => r.chatrecord == "下午开会").NewMsgId);
            }
            finally
            {
                Close(form);
            }
        }

        // Local history holding a text with the same link twice opens whole, that bubble keeping both.
        [Fact]
        public void HistoryWithTheSameLinkTwiceOpensWhole()
        {
            MainForm form = OpenMainForm();
            try
            {
                XmlHelper4.AddNewRecordToPerson(Func.persontabelname, Func.database, new XmlHelper4.PersonChatRecord("100002", "见 http://a.example/x 和 http://a.example/x", "2026-12-13 10:00:00.000", 0, "1"));
                XmlHelper4.AddNewRecordToPerson(Func.persontabelname, Func.database, new XmlHelper4.PersonChatRecord("100002", "早上好", "2026-12-13 10:00:10.000", 0, "1"));
                XmlHelper4.UpdateBreakRecord(Func.LoginTableName, Func.database, "100002", "0", "2026-12-13 09:00:00.000", true);
                FriendChat chat = OpenChat(form, "100002", "李娜");
                WaitFor(() => Bubbles(chat).Any(b => b.MessageContent == "早上好"));
                // ReleatedUrl must list the link twice, with the duplicate kept in order, for the
                // history bubble.
                Assert.Equal(new[] { "http://a.example/x", "http://a.example/x" }, Bubbles(chat).Single(b => b.MessageContent.StartsWith("见 http")).ReleatedUrl);
                Assert.Contains(Bubbles(chat), b => b.MessageContent == "早上好");
            }
            finally
            {
                Close(form);
            }
        }

        // A text holding the same link twice goes out, its bubble keeping both links.
        [Fact]
        public void TextWithTheSameLinkTwiceIsSent()
        {
            MainForm form = OpenMainForm();
            try
            {
                FriendChat chat = OpenChat(form, "100002", "李娜");
                ((Control)Field(chat, "chatBox1")).Text = "见 http://a.example/x 和 http://a.example/x";
                Call(chat, "pictureBoxsend_MouseUp", null, Left);

                // Matched on the prefix and then checked whole, so any change to the text on the
                // way out shows up in the assertion.
                JObject body = server.Body("MessageApp.ChatSendMsg", b => ((string)b["content"]).StartsWith("见 http"));
                Assert.Equal("见 http://a.example/x 和 http://a.example/x", (string)body["content"]);
                ChatListItem11 sent = Bubbles(chat).Single(b => b.MessageContent == (string)body["content"]);
                // The sent bubble's link list keeps both occurrences, as the history bubble does.
                Assert.Equal(new[] { "http://a.example/x", "http://a.example/x" }, sent.ReleatedUrl);
            }
            finally
            {
                Close(form);
            }
        }

        // A favourite picked into the box whose file is gone by the send: the typed text goes out and the box is emptied.
        [Fact]
        public void PickedFavouriteWhoseFileIsGoneStillEmptiesTheBoxOnSend()
        {
            MainForm form = OpenMainForm();
            try
            {
                FriendChat chat = OpenChat(form, "100002", "李娜");
                // The favourite is written into the favourite-expression folder, which sits beside
                // the chat image folder.
                string favourite = Path.Combine(Path.GetDirectoryName(Func.ChatPersonImagePath), Func.FavoriteExpression, "fav.png");
                Directory.CreateDirectory(Path.GetDirectoryName(favourite));
                new System.Drawing.Bitmap(20, 20).Save(favourite, System.Drawing.Imaging.ImageFormat.Png);
                bool added = false;
                // Registers the file name in the favourite table so the picker lists it; added
                // reports the outcome through the ref flag.
                XmlHelper4.AddEmotion(Func.FavoriteExpression, Func.database, "fav.png", "2026-12-13 10:00:00", ref added);
                // Opens the expression picker, kept in the chat's expressionform field.
                Call(chat, "pictureBoxbiaoqing_MouseClick", null, Left);
                Form picker = (Form)Field(chat, "expressionform");
                // Switches the picker to its favourites page.
                AccountJobsTests.Raise((Control)Field(picker, "pictureBoxfavourite"), "OnClick", EventArgs.Empty);
                Control grid = (Control)Field(picker, "expressionPackage1");
                // Refresh forces a paint so the tile gets its Bounds before they are read.
                grid.Refresh();
                // Single holds because this fresh folder has exactly one favourite.
                object first = ((System.Collections.IEnumerable)grid.GetType().GetProperty("Items").GetValue(grid)).Cast<object>().Single();
                System.Drawing.Rectangle at = (System.Drawing.Rectangle)first.GetType().GetProperty("Bounds").GetValue(first);
                // Move, press and release at the tile's centre, the sequence the grid needs to
                // count a click, put the favourite into the text box.
                foreach (string m in new[] { "OnMouseMove", "OnMouseDown", "OnMouseUp" })
                    AccountJobsTests.Raise(grid, m, new MouseEventArgs(m == "OnMouseMove" ? MouseButtons.None : MouseButtons.Left, 1, at.X + at.Width / 2, at.Y + at.Height / 2, 0));
                // The file is removed after being picked and before the send.
                File.Delete(favourite);
                Control box = (Control)Field(chat, "chatBox1");
                box.Text = "看图";
                Call(chat, "pictureBoxsend_MouseUp", null, Left);

                Assert.Equal("看图", (string)server.Body("MessageApp.ChatSendMsg", b => (string)b["content"] == "看图")["content"]);
                // The box must be emptied even though the picked favourite could not be sent.
                Assert.Equal("", box.Text);
            }
            finally
            {
                Close(form);
            }
        }

        // Ctrl+V puts the copied text once at the caret of the typed text.
        [Fact]
        public void CtrlVPastesTheCopiedTextOnceAtTheCaret()
        {
            MainForm form = OpenMainForm();
            try
            {
                FriendChat chat = OpenChat(form, "100002", "李娜");
                TextBoxBase box = (TextBoxBase)Field(chat, "chatBox1");
                box.Text = "下午开会";
                // Places the caret after the first two characters, with nothing selected.
                box.Select(2, 0);
                Clipboard.SetText("15:00");
                // Only the key-down handler runs, so the paste must come from the handler and not
                // from a default text-box paste.
                AccountJobsTests.Raise(box, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.V));
                // "下午" + "15:00" + "开会": the clipboard text inserted once, at the caret.
                Assert.Equal("下午15:00开会", box.Text);
            }
            finally
            {
                Close(form);
            }
        }

        private static void Push(MainForm form, string message)
        {
            // Wraps msgs in a push envelope with state "0". UpdateNewMessage takes the JSON's
            // UTF-8 bytes written as comma-joined decimal numbers, so "{" arrives as "123".
            string push = "{\"state\":\"0\",\"info\":\"\",\"params\":{\"msgs\":" + message + "}}";
            form.UpdateNewMessage("NewMessage", string.Join(",", Encoding.UTF8.GetBytes(push)));
        }

        private static void Enter(FriendChat chat)
        {
            // Raises the chat box's key handler with Enter; used both to pick from the member list
            // and to send.
            Call(chat, "richTextBox1_KeyDown", null, new KeyEventArgs(Keys.Return));
        }

        // In a group chat a typed '@' asks the server for the group's members (myGroupFriends) and opens the
        // member list; Enter picks one into the text, and the next Enter sends the message with the mention in standby1.
        [Fact]
        public void AtInAGroupListsItsMembersAndSendsThePickedOne()
        {
            MainForm form = OpenMainForm();
            try
            {
                // A pushed message in group 300001 makes the group appear in the chat list, so it
                // can be opened like a friend.
                Push(form, "{\"msgId\":\"2026-12-13 10:00:00.000\",\"msgType\":\"1\",\"sender\":\"100002\",\"recver\":\"300001\",\"groupId\":\"300001\",\"groupName\":\"研发项目组\",\"name\":\"李娜\",\"content\":\"开会\",\"ndisturb\":\"0\"}");
                ChatListBox list = (ChatListBox)Field(form, "chatListBox1");
                WaitFor(() => list.Items.Cast<ChatListItem>().Any(i => i.ID == "300001"));
                FriendChat chat = OpenChat(form, "300001", "研发项目组");
                TextBoxBase box = (TextBoxBase)Field(chat, "chatBox1");
                box.Text = "请";
                box.Select(1, 0);
                // Setting SelectedText inserts "@" at the caret, as typing it would.
                box.SelectedText = "@";
                ListGroupMember members = null;
                // Counts the items of the member list's customAtControl1 through dynamic, since
                // its type is only reached here through the field.
                Func<int> shown = () => ((System.Collections.ICollection)((dynamic)Field(members, "customAtControl1")).Items).Count;
                // form1 stays null until the member list opens, so the wait covers both the
                // opening and the member reply from the server.
                WaitFor(() => (members = (ListGroupMember)Field(chat, "form1")) != null && shown() > 0);
                // The server reports two members for the group.
                Assert.Equal(2, shown());

                // Enter while the list is open picks the highlighted member, closes the list
                // (form1 becomes null) and writes the name plus a trailing space into the box.
                Enter(chat);
                Assert.Null(Field(chat, "form1"));
                Assert.Equal("请@王强 ", box.Text);
                Enter(chat);

                JObject body = server.Body("MessageApp.ChatSendMsg", b => (string)b["recver"] == "300001");
                Assert.Equal("1", (string)body["type"]);
                // The box still ends in a space, but the sent content does not.
                Assert.Equal("请@王强", (string)body["content"]);
                // standby1 carries the mentioned member's id.
                Assert.Contains("100003", (string)body["standby1"]);
            }
            finally
            {
                Close(form);
            }
        }

        private static string Oss(string key)
        {
            // Objects are files under the OSS folder, inside a folder named after the bucket, and
            // named by key.
            return Path.Combine(Environment.GetEnvironmentVariable("SOLNOTRA_OSS_FOLDER"), Func.OssClientPara.bucketName, key);
        }

        private static string Part(string content, string key)
        {
            // Content is comma-separated key=value pairs, each split at its first '=' only. For
            // example, Part("File=a.txt,Type=File", "Type") gives "File"; Single throws if the key
            // is absent or repeated.
            return content.Split(',').Select(p => p.Split(new[] { '=' }, 2)).Single(p => p[0] == key)[1];
        }

        // A file goes up to the OSS stand-in in parts, then out as a file message (File=,NFile=...); a folder is
        // packed into a zip first and goes the same way as Type=Folder.
        [Fact]
        public void SentFileAndFolderAreStoredInOssAndAnnouncedToTheFriend()
        {
            MainForm form = OpenMainForm();
            try
            {
                FriendChat chat = OpenChat(form, "100002", "李娜");
                string file = Path.Combine(Func.SOLNOTRAExePath, "报告.txt");
                File.WriteAllText(file, "季度报告");
                // SendFile is called with false as its first argument and the file's path.
                Call(chat, "SendFile", false, file);
                JObject body = server.Body("MessageApp.ChatSendMsg", b => ((string)b["content"]).StartsWith("File=报告.txt,"));
                Assert.Equal("100002", (string)body["recver"]);
                Assert.Equal("File", Part((string)body["content"], "Type"));
                // NFile names the object key, so the stored object's text must equal the file's.
                Assert.Equal("季度报告", File.ReadAllText(Oss(Part((string)body["content"], "NFile"))));

                string dir = Path.Combine(Func.SOLNOTRAExePath, "资料");
                Directory.CreateDirectory(dir);
                File.WriteAllText(Path.Combine(dir, "a.txt"), "甲");
                // The folder goes through SendFolder; the message must name it and give
                // Type=Folder.
                Call(chat, "SendFolder", false, dir);
                body = server.Body("MessageApp.ChatSendMsg", b => ((string)b["content"]).StartsWith("File=资料,"));
                Assert.Equal("Folder", Part((string)body["content"], "Type"));
                string unpacked = Path.Combine(Func.SOLNOTRAExePath, "unpacked");
                // The zip holds entries under the folder's own name, so the file is found at
                // 资料/a.txt after unpacking.
                new CL.IO.Zip.ZipHandler().UnpackAll(Oss(Part((string)body["content"], "NFile")), unpacked, n => { });
                Assert.Equal("甲", File.ReadAllText(Path.Combine(unpacked, "资料", "a.txt")));
            }
            finally
            {
                Close(form);
            }
        }

        // A file message's download (as the chat raises it for a received file) fetches the object from the
        // OSS stand-in in ranges and saves it under its own name in the receive folder.
        [Fact]
        public void DownloadedFileIsSavedInTheReceiveFolder()
        {
            MainForm form = OpenMainForm();
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Oss("k1.txt")));
                File.WriteAllText(Oss("k1.txt"), "合同正文");
                FriendChat chat = OpenChat(form, "100002", "李娜");
                // FilePath is the object key; the download writes to Operationfilepath first and
                // saves to SavePath.
                JObject info = new JObject
                {
                    ["FileName"] = "合同.txt", ["FilePath"] = "k1.txt", ["FileType"] = "text", ["State"] = "0",
                    ["SavePath"] = Path.Combine(Func.FileRecv, "合同.txt"), ["Operationfilepath"] = Path.Combine(Func.FileRecv, "k1.txt.tmp"),
                };
                About.ClickMoreItemEventArgs e = new About.ClickMoreItemEventArgs(About.ClickMoreType.DownloadFile, false);
                e.submitcontent = info.ToString();
                // memid carries the friend's id after a leading comma, the same form Transfer
                // uses.
                e.memid = ",100002";
                e.time = "2026-12-13 11:00:00.000";
                e.companyname = "0";
                // HandelClickMore is called with the chat panel as sender.
                Call(form, "HandelClickMore", chat, e);

                string saved = Path.Combine(Func.FileRecv, "合同.txt");
                WaitFor(() => File.Exists(saved));
                Assert.Equal("合同正文", File.ReadAllText(saved));
            }
            finally
            {
                Close(form);
            }
        }

        // A continued upload (as the history window raises it for a file whose earlier run stopped after part 1,
        // sent in parts one byte over the standard size as beside another large upload) sends the rest in the
        // same parts and completes the object with part 1 too.
        [Fact]
        public void ContinuedUploadCompletesWithThePartsSentBefore()
        {
            MainForm form = OpenMainForm();
            try
            {
                FriendChat chat = OpenChat(form, "100002", "李娜");
                string file = Path.Combine(Func.SOLNOTRAExePath, "数据.bin");
                // 2 * partSize + 1000 bytes of a repeating 0-250 pattern, so a part in the wrong
                // place or a missing part changes the bytes.
                File.WriteAllBytes(file, Enumerable.Range(0, 2 * Func.partSize + 1000).Select(i => (byte)(i % 251)).ToArray());
                Aliyun.OSS.OssClient oss = new Aliyun.OSS.OssClient("", "", "");
                // The multipart upload is started here, with the OSS client, before the client is
                // asked to continue it.
                string uploadId = oss.InitiateMultipartUpload(new Aliyun.OSS.InitiateMultipartUploadRequest(Func.OssClientPara.bucketName, "k3.bin")).UploadId;
                using (FileStream part = File.OpenRead(file))
                {
                    // Part 1 is partSize + 1 bytes. With parts of that size the file splits into
                    // partSize + 1, partSize + 1 and 998 bytes, so the client must send parts 2
                    // and 3 and complete with part 1 as well.
                    oss.UploadPart(new Aliyun.OSS.UploadPartRequest(Func.OssClientPara.bucketName, "k3.bin", uploadId) { InputStream = part, PartSize = Func.partSize + 1, PartNumber = 1 });
                }
                JObject info = new JObject
                {
                    ["FileName"] = "数据.bin", ["FilePath"] = "k3.bin", ["FileType"] = "wz", ["State"] = "1", ["PcSend"] = "1",
                    ["SavePath"] = file, ["Operationfilepath"] = file, ["uploadid"] = uploadId, ["TotalLength"] = new FileInfo(file).Length.ToString(),
                };
                About.ClickMoreItemEventArgs e = new About.ClickMoreItemEventArgs(About.ClickMoreType.UploadFile, false);
                e.submitcontent = info.ToString();
                e.memid = ",100002";
                e.time = "2026-12-13 11:00:00.000";
                e.companyname = "0";
                Call(form, "HandelClickMore", chat, e);

                // Up to 30 seconds, since two more parts of about partSize bytes go up.
                WaitFor(() => File.Exists(Oss("k3.bin")), 30);
                // Byte equality proves that part 1 was kept in the finished object.
                Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(Oss("k3.bin")));
            }
            finally
            {
                Close(form);
            }
        }

        // A folder whose zip is larger than one part goes up to the OSS stand-in and out as its file message.
        [Fact]
        public void FolderLargerThanOnePartIsStoredInOss()
        {
            MainForm form = OpenMainForm();
            try
            {
                FriendChat chat = OpenChat(form, "100002", "李娜");
                string dir = Path.Combine(Func.SOLNOTRAExePath, "资料");
                Directory.CreateDirectory(dir);
                // Random bytes with a fixed seed barely compress, so the zip of this folder is
                // more than one part long.
                byte[] data = new byte[2 * Func.partSize];
                new Random(1).NextBytes(data);
                File.WriteAllBytes(Path.Combine(dir, "a.bin"), data);
                Call(chat, "SendFolder", false, dir);
                // Waits on the raw log for up to 30 seconds first, because Body polls for only 5.
                WaitFor(() => { lock (server.Sent) return server.Sent.Any(f => ((string)f["body"]).Contains("File=资料,")); }, 30);
                JObject body = server.Body("MessageApp.ChatSendMsg", b => ((string)b["content"]).StartsWith("File=资料,"));
                string unpacked = Path.Combine(Func.SOLNOTRAExePath, "unpacked");
                new CL.IO.Zip.ZipHandler().UnpackAll(Oss(Part((string)body["content"], "NFile")), unpacked, n => { });
                Assert.Equal(data, File.ReadAllBytes(Path.Combine(unpacked, "资料", "a.bin")));
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>Raises the chat's transfer event of the message sent to 李娜 at e.time as this click type.</summary>
        private static void Transfer(MainForm form, FriendChat chat, About.ClickMoreItemEventArgs e, About.ClickMoreType type)
        {
            // The same args object is reused with only the click type changed, so start, pause and
            // resume all refer to one transfer, keyed by e.time as its msgid.
            e.ClickType = type;
            e.memid = ",100002";
            e.companyname = "0";
            Call(form, "HandelClickMore", chat, e);
        }

        // A download of two parts and then an upload, paused as it starts (its first progress waits for this
        // thread): the download ends and leaves the transfer list ahead of the upload; the upload, resumed, still
        // goes up whole.
        [Fact]
        public void PausedUploadGoesOnAfterAnEarlierDownloadEnds()
        {
            MainForm form = OpenMainForm();
            try
            {
                FriendChat chat = OpenChat(form, "100002", "李娜");
                byte[] data = Enumerable.Range(0, 2 * Func.partSize + 1000).Select(i => (byte)(i % 251)).ToArray();
                Directory.CreateDirectory(Path.GetDirectoryName(Oss("k40.bin")));
                // The download object is partSize + 1000 bytes, so it comes down in two parts.
                File.WriteAllBytes(Oss("k40.bin"), data.Take(Func.partSize + 1000).ToArray());
                string file = Path.Combine(Func.SOLNOTRAExePath, "数据.bin");
                File.WriteAllBytes(file, data);
                About.ClickMoreItemEventArgs down = new About.ClickMoreItemEventArgs(About.ClickMoreType.DownloadFile, false) { time = "2026-12-13 11:00:00.000" };
                down.submitcontent = new JObject
                {
                    ["FileName"] = "甲.bin", ["FilePath"] = "k40.bin", ["FileType"] = "wz", ["State"] = "0",
                    ["SavePath"] = Path.Combine(Func.FileRecv, "甲.bin"), ["Operationfilepath"] = Path.Combine(Func.FileRecv, "k40.bin.tmp"),
                }.ToString();
                About.ClickMoreItemEventArgs up = new About.ClickMoreItemEventArgs(About.ClickMoreType.UploadFile, false) { time = "2026-12-13 11:01:00.000" };
                up.submitcontent = new JObject
                {
                    ["FileName"] = "数据.bin", ["FilePath"] = "k41.bin", ["FileType"] = "wz", ["State"] = "1", ["PcSend"] = "1",
                    ["SavePath"] = file, ["Operationfilepath"] = file,
                }.ToString();
                Transfer(form, chat, down, About.ClickMoreType.DownloadFile);
                Transfer(form, chat, up, About.ClickMoreType.UploadFile);
                // The pause is raised right after the upload starts; per the test's own
                // description, the upload's first progress waits for this thread.
                Transfer(form, chat, up, About.ClickMoreType.CancelFileTransfer);
                // Up to 60 seconds for the download to finish.
                WaitFor(() => File.Exists(Path.Combine(Func.FileRecv, "甲.bin")), 60);
                // The task list is read under LockOssTask; the download's entry is found by msgid
                // equal to its args' time.
                WaitFor(() => { lock (Func.LockOssTask) return !Func.ListOssFileTask.Any(t => t.msgid == down.time); });
                // Only after the download has left the list is the upload started again, and it
                // must finish whole.
                Transfer(form, chat, up, About.ClickMoreType.UploadFile);
                WaitFor(() => File.Exists(Oss("k41.bin")), 30);
                Assert.True(File.Exists(Oss("k41.bin")));
                Assert.Equal(data, File.ReadAllBytes(Oss("k41.bin")));
            }
            finally
            {
                Close(form);
            }
        }

        // Two downloads of two parts, the second paused as it starts: the first ends and leaves the transfer
        // list; the second, resumed, still comes down whole.
        [Fact]
        public void PausedDownloadGoesOnAfterAnEarlierOneEnds()
        {
            MainForm form = OpenMainForm();
            try
            {
                FriendChat chat = OpenChat(form, "100002", "李娜");
                byte[] data = Enumerable.Range(0, Func.partSize + 1000).Select(i => (byte)(i % 251)).ToArray();
                Directory.CreateDirectory(Path.GetDirectoryName(Oss("k42.bin")));
                File.WriteAllBytes(Oss("k42.bin"), data);
                File.WriteAllBytes(Oss("k43.bin"), data);
                // The two downloads' times differ only in the digit i, so each has its own msgid.
                About.ClickMoreItemEventArgs[] downs = new[] { "k42.bin", "k43.bin" }.Select((key, i) => new About.ClickMoreItemEventArgs(About.ClickMoreType.DownloadFile, false)
                {
                    time = "2026-12-13 11:0" + i + ":00.000",
                    submitcontent = new JObject
                    {
                        ["FileName"] = key, ["FilePath"] = key, ["FileType"] = "wz", ["State"] = "0",
                        ["SavePath"] = Path.Combine(Func.FileRecv, key), ["Operationfilepath"] = Path.Combine(Func.FileRecv, key + ".tmp"),
                    }.ToString(),
                }).ToArray();
                Transfer(form, chat, downs[0], About.ClickMoreType.DownloadFile);
                Transfer(form, chat, downs[1], About.ClickMoreType.DownloadFile);
                // The second download is paused right after it starts.
                Transfer(form, chat, downs[1], About.ClickMoreType.CancelFileTransfer);
                WaitFor(() => File.Exists(Path.Combine(Func.FileRecv, "k42.bin")), 60);
                // Waits for the first download's entry to leave the task list before resuming the
                // second.
                WaitFor(() => { lock (Func.LockOssTask) return !Func.ListOssFileTask.Any(t => t.msgid == downs[0].time); });
                Transfer(form, chat, downs[1], About.ClickMoreType.DownloadFile);
                WaitFor(() => File.Exists(Path.Combine(Func.FileRecv, "k43.bin")), 30);
                Assert.True(File.Exists(Path.Combine(Func.FileRecv, "k43.bin")));
                Assert.Equal(data, File.ReadAllBytes(Path.Combine(Func.FileRecv, "k43.bin")));
            }
            finally
            {
                Close(form);
            }
        }

        // A file sent again (as the history window raises it) whose file is gone fails and leaves the transfer
        // list, so once the file is back the next send goes up.
        [Fact]
        public void UploadOfAGoneFileFailsAndGoesUpWhenSentAgain()
        {
            MainForm form = OpenMainForm();
            try
            {
                FriendChat chat = OpenChat(form, "100002", "李娜");
                string file = Path.Combine(Func.SOLNOTRAExePath, "纪要.txt");
                // The file does not exist yet when the first upload is raised.
                About.ClickMoreItemEventArgs up = new About.ClickMoreItemEventArgs(About.ClickMoreType.UploadFile, false) { time = "2026-12-13 11:00:00.000" };
                up.submitcontent = new JObject
                {
                    ["FileName"] = "纪要.txt", ["FilePath"] = "k44.txt", ["FileType"] = "wz", ["State"] = "1", ["PcSend"] = "1",
                    ["SavePath"] = file, ["Operationfilepath"] = file,
                }.ToString();
                Transfer(form, chat, up, About.ClickMoreType.UploadFile);
                // Waits at most 5 seconds for the failed upload to leave the task list.
                WaitFor(() => { lock (Func.LockOssTask) return !Func.ListOssFileTask.Any(t => t.msgid == up.time); }, 5);
                File.WriteAllText(file, "纪要正文");
                // The same args, raised again once the file exists, must start a new upload.
                Transfer(form, chat, up, About.ClickMoreType.UploadFile);
                WaitFor(() => File.Exists(Oss("k44.txt")));
                Assert.True(File.Exists(Oss("k44.txt")));
                Assert.Equal("纪要正文", File.ReadAllText(Oss("k44.txt")));
            }
            finally
            {
                Close(form);
            }
        }

        // A download whose file another program holds open, sharing it only for reading, fails and leaves the
        // transfer list, so once that program lets go the next start brings the file down.
        [Fact]
        public void DownloadThatCannotWriteItsFileComesDownWhenStartedAgain()
        {
            MainForm form = OpenMainForm();
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Oss("k46.txt")));
                File.WriteAllText(Oss("k46.txt"), "合同正文");
                FriendChat chat = OpenChat(form, "100002", "李娜");
                string saved = Path.Combine(Func.FileRecv, "合同.txt"), temp = Path.Combine(Func.FileRecv, "k46.txt.tmp");
                About.ClickMoreItemEventArgs down = new About.ClickMoreItemEventArgs(About.ClickMoreType.DownloadFile, false) { time = "2026-12-13 11:00:00.000" };
                down.submitcontent = new JObject
                {
                    ["FileName"] = "合同.txt", ["FilePath"] = "k46.txt", ["FileType"] = "text", ["State"] = "0", ["SavePath"] = saved, ["Operationfilepath"] = temp,
                }.ToString();
                Directory.CreateDirectory(Func.FileRecv);
                // The temporary file is held open for writing and shared only for reading, so the
                // download cannot open it for writing.
                using (new FileStream(temp, FileMode.Create, FileAccess.Write, FileShare.Read))
                {
                    Transfer(form, chat, down, About.ClickMoreType.DownloadFile);
                    // Waiting here, while the handle is still held, lets the failed download leave
                    // the task list before the file is released.
                    WaitFor(() => { lock (Func.LockOssTask) return !Func.ListOssFileTask.Any(t => t.msgid == down.time); }, 5);
                }
                // Raised again after the using block has closed the handle, so this run can write.
                Transfer(form, chat, down, About.ClickMoreType.DownloadFile);
                WaitFor(() => File.Exists(saved));
                Assert.True(File.Exists(saved));
                Assert.Equal("合同正文", File.ReadAllText(saved));
            }
            finally
            {
                Close(form);
            }
        }

        // A file that another program holds open for reading, sharing it only for reading, still goes up.
        [Fact]
        public void FileOpenElsewhereForReadingGoesUp()
        {
            MainForm form = OpenMainForm();
            try
            {
                FriendChat chat = OpenChat(form, "100002", "李娜");
                string file = Path.Combine(Func.SOLNOTRAExePath, "预算.txt");
                File.WriteAllText(file, "预算正文");
                About.ClickMoreItemEventArgs up = new About.ClickMoreItemEventArgs(About.ClickMoreType.UploadFile, false) { time = "2026-12-13 11:00:00.000" };
                up.submitcontent = new JObject
                {
                    ["FileName"] = "预算.txt", ["FilePath"] = "k45.txt", ["FileType"] = "wz", ["State"] = "1", ["PcSend"] = "1",
                    ["SavePath"] = file, ["Operationfilepath"] = file,
                }.ToString();
                // The file is held open for reading and shared only for reading; the upload, which
                // only reads, must still succeed.
                using (new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    Transfer(form, chat, up, About.ClickMoreType.UploadFile);
                    WaitFor(() => File.Exists(Oss("k45.txt")));
                }
                Assert.True(File.Exists(Oss("k45.txt")));
                Assert.Equal("预算正文", File.ReadAllText(Oss("k45.txt")));
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>A program at this path that keeps the arguments it is started with, one a line, in path + ".args".</summary>
        internal static string Recorder(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // printf '%s\n' "$@" prints each argument on its own line, and $0 is the script's own
            // path, so the file lands beside it.
            File.WriteAllText(path, "#!/bin/sh\nprintf '%s\\n' \"$@\" > \"$0.args\"\n");
            Process.Start("chmod", "+x " + path).WaitForExit();
            return path;
        }

        internal static string[] StartedWith(string path)
        {
            // Waits up to 5 seconds for a non-empty args file, since the recorder runs in its own
            // process.
            WaitFor(() => File.Exists(path + ".args") && new FileInfo(path + ".args").Length > 0, 5);
            return File.ReadAllLines(path + ".args");
        }

        /// <summary>The command line a running process was started with (mono, program, arguments).</summary>
        private static string[] CommandLine(Process process)
        {
            try
            {
                // /proc/<id>/cmdline separates arguments with NUL bytes and ends with one, so the
                // split array ends in an empty string.
                return File.ReadAllText("/proc/" + process.Id + "/cmdline").Split('\0');
            }
            catch (IOException)
            {
                // A process that ended while the list was being read gives an empty array, so the
                // search just skips it.
                return new string[0];
            }
        }

        // A location in the chat opens the build's BMap\OpenMap.exe beside the client with "lat,lng,name"; the
        // map stays up (it finds what it loads beside it).
        [Fact]
        public void SharedLocationOpensTheMapProgramOnThatPoint()
        {
            MainForm form = OpenMainForm();
            Process map = null;
            try
            {
                bool deletecfg = false;
                // Runs the client's xml step on the build directory with v.xml and u.zip before
                // the map is opened.
                XmlHelper.OperationTotalXml1(AppDomain.CurrentDomain.BaseDirectory, ref deletecfg, "v.xml", "u.zip");
                FriendChat chat = OpenChat(form, "100002", "李娜");
                // A map-address click carrying "lat,lng" as its text; memid holds the place name.
                _ChatPanel11.ChatPanelClickEventArgs e = new _ChatPanel11.ChatPanelClickEventArgs(_ChatPanel11.ChatPanelClickType.MyMapAddress, "29.57,106.19", false);
                e.memid = "解放碑";
                Call(chat, "ClickVScroll11", null, e);

                // The map program is found by its path among the running processes' command lines.
                WaitFor(() => (map = Process.GetProcesses().FirstOrDefault(p => CommandLine(p).Contains(Func.OpenMapPath))) != null, 5);
                Assert.NotNull(map);
                // Skip(1) drops the mono executable, leaving the program path and its one
                // argument, "lat,lng,name".
                Assert.Equal(new[] { Func.OpenMapPath, "29.57,106.19,解放碑" }, CommandLine(map).Skip(1).Take(2));
                // Three seconds of pumping before checking that the map program has not already
                // exited.
                WaitFor(() => false, 3);
                Assert.False(map.HasExited);
            }
            finally
            {
                // Killed in finally so a failed assertion does not leave the map running.
                map?.Kill();
                Close(form);
            }
        }

        // A module link asks the server for an auth code (getAuthCode) and opens the browser on the link with
        // "&authcode=<code>" appended.
        [Fact]
        public void ModuleLinkOpensWithTheServersAuthCode()
        {
            MainForm form = OpenMainForm();
            try
            {
                // The browser path is replaced by a recorder script, so the URL it is started with
                // can be read back.
                string browser = Recorder(Path.Combine(Func.SOLNOTRAExePath, "CustomChrome", "CustomChrome.exe"));
                // A GetAuthCode task carrying the browser path, the link and the id 200001.
                MainForm.QueryTcpPara q = new MainForm.QueryTcpPara(browser, "http://127.0.0.1/app/index?m=7", "200001", MainForm.QueryTcpParaType.GetAuthCode);
                Queue<MainForm.QueryTcpPara> tasks = (Queue<MainForm.QueryTcpPara>)Field(form, "TcpTask");
                // The task queue is locked while enqueuing, since the form reads it from
                // elsewhere.
                lock (tasks)
                {
                    tasks.Enqueue(q);
                }

                string[] args = StartedWith(browser);
                // Exactly one argument: the link with the auth code appended.
                Assert.Single(args);
                Assert.StartsWith("http://127.0.0.1/app/index?m=7&authcode=", args[0]);
                // The code after "&authcode=" must not be empty.
                Assert.True(args[0].Length > "http://127.0.0.1/app/index?m=7&authcode=".Length);
            }
            finally
            {
                Close(form);
            }
        }

        // "send card" from a person card opens BuildGroup("发送名片"); its send goes out as one ChatSendMsg
        // card={id,name,avatar} per picked friend.
        [Fact]
        public void BusinessCardGoesToEachPickedFriend()
        {
            MainForm form = OpenMainForm();
            try
            {
                About.ClickMoreItemEventArgs open = new About.ClickMoreItemEventArgs(About.ClickMoreType.OpenSendBussinessCard, false);
                open.companyid = "100004";
                open.companyname = "赵敏";
                open.robotname = "";
                // A plain new Form serves as the sender of the open-card click.
                Call(form, "HandelClickMore", new Form(), open);
                // The card picker opened by the click is kept in the form's controlQun field.
                BuildGroup pick = (BuildGroup)Field(form, "controlQun");
                ((List<string>)Field(pick, "FinalSelectID")).AddRange(new[] { "100002", "100003" });
                Dictionary<string, string> names = (Dictionary<string, string>)Field(pick, "FinalSelectName");
                names["100002"] = "李娜";
                names["100003"] = "王强";
                Call(pick, "panelsend_MouseUp", null, Left);

                foreach (string to in new[] { "100002", "100003" })
                {
                    // One ChatSendMsg per picked friend, each found by receiver and the "card="
                    // prefix.
                    JObject body = server.Body("MessageApp.ChatSendMsg", b => (string)b["recver"] == to && ((string)b["content"]).StartsWith("card="));
                    Assert.Equal("0", (string)body["type"]);
                    // Substring(5) drops the five characters of "card=", leaving the card's JSON.
                    JObject card = JObject.Parse(((string)body["content"]).Substring(5));
                    Assert.Equal("100004", (string)card["id"]);
                    Assert.Equal("赵敏", (string)card["name"]);
                }
            }
            finally
            {
                Close(form);
            }
        }

        // A picture in the chat opens the viewer (FormLucency backdrop with RawImageShow2) on that picture.
        [Fact]
        public void ClickedPictureOpensTheViewerOnIt()
        {
            MainForm form = OpenMainForm();
            try
            {
                FriendChat chat = OpenChat(form, "100002", "李娜");
                System.Drawing.Bitmap picture = new System.Drawing.Bitmap(40, 30);
                // An image click carrying the bitmap itself, 0 and a file name.
                _ChatPanel11.ChatPanelClickEventArgs e = new _ChatPanel11.ChatPanelClickEventArgs(_ChatPanel11.ChatPanelClickType.MyAndOthersImage, picture, 0, "a.png");
                Call(chat, "ClickVScroll11", null, e);

                // The backdrop form is kept in the form's fomr1 field and the shown viewer in its
                // form2 field.
                FormLucency viewer = (FormLucency)Field(form, "fomr1");
                try
                {
                    Form shown = (Form)Field(viewer, "form2");
                    // Assert.Same checks that the viewer shows that same Bitmap instance, not a
                    // copy.
                    Assert.Same(picture, ((PictureBox)Field(shown, "pictureBox1")).Image);
                }
                finally
                {
                    // All viewer and backdrop forms still open are disposed, whatever the
                    // assertion's outcome.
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

        // The camera button opens the photo dialog (PaiShe, modal); with the AForge stand-in no camera is
        // listed, so it shows the no-camera hints and the reconnect link (no frame, so no photo to send).
        [Fact]
        public void PhotoDialogWithoutACameraShowsTheReconnectHint()
        {
            MainForm form = OpenMainForm();
            try
            {
                FriendChat chat = OpenChat(form, "100002", "李娜");
                bool? reconnect = null;
                // The dialog is modal, so Call below blocks in it; this UI-thread timer ticks
                // inside the dialog's own loop, reads the hints and closes it, which lets Call
                // return.
                System.Windows.Forms.Timer look = new System.Windows.Forms.Timer { Interval = 300 };
                look.Tick += (s, a) =>
                {
                    PaiShe dialog = Application.OpenForms.OfType<PaiShe>().FirstOrDefault();
                    if (dialog != null)
                    {
                        look.Stop();
                        // True only if both the reconnect picture and label2 are visible.
                        reconnect = ((Control)Field(dialog, "pictureBoxchonglian")).Visible && ((Control)Field(dialog, "label2")).Visible;
                        dialog.Close();
                    }
                };
                look.Start();
                Call(chat, "pictureBoxpaishe_MouseUp", null, Left);
                look.Dispose();

                // Stays null, and so fails, if the dialog never appeared.
                Assert.True(reconnect);
            }
            finally
            {
                Close(form);
            }
        }

        // The voice button opens the record panel; its record button asks winmm for input devices
        // (waveInGetNumDevs), which Mono does not have, so the code's own catch leaves it in NoDevice.
        [Fact]
        public void VoiceRecordWithoutWinmmEndsInNoDevice()
        {
            MainForm form = OpenMainForm();
            try
            {
                FriendChat chat = OpenChat(form, "100002", "李娜");
                // The voice button shows the record panel, held in the chat's record field.
                Call(chat, "pictureBoxyuyin_MouseClick", null, Left);
                solnotra.CustomControl.Record record = (solnotra.CustomControl.Record)Field(chat, "record");
                Assert.True(record.Visible);
                // The record button's handler runs directly; the state is read straight after it
                // returns.
                Call(record, "labelluyin_MouseUp", null, Left);

                Assert.Equal("NoDevice", Field(record, "m_RecordState").ToString());
            }
            finally
            {
                Close(form);
            }
        }

        // A video is sent as a file whose cover is cut by ffmpeg (the voice folder's ffmpeg.exe, the build's):
        // one frame at 1 s, 180*290, into the chat image folder, named as the message's Image.
        [Fact]
        public void SentVideoHasItsCoverCutByFfmpegAndNamedInTheMessage()
        {
            MainForm form = OpenMainForm();
            try
            {
                FriendChat chat = OpenChat(form, "100002", "李娜");
                string video = Path.Combine(Func.SOLNOTRAExePath, "clip.mp4");
                // The folder's ffmpeg writes a 2-second, 320x240, 10-frame-per-second test clip,
                // so a real video file exists to send.
                Process.Start(new ProcessStartInfo(Path.Combine(Func.VoicePath, "ffmpeg.exe"), "-loglevel error -f lavfi -i testsrc=duration=2:size=320x240:rate=10 " + video) { UseShellExecute = false }).WaitForExit();
                Call(chat, "SendFile", false, video);

                JObject body = server.Body("MessageApp.ChatSendMsg", b => ((string)b["content"]).StartsWith("File=clip.mp4,"));
                // The message's Image part names the cover file inside the chat image folder.
                string cover = Path.Combine(Func.ChatPersonImagePath, Part((string)body["content"], "Image"));
                // Waits for a non-empty cover, since ffmpeg runs as its own process.
                WaitFor(() => File.Exists(cover) && new FileInfo(cover).Length > 0, 5);
                using (System.Drawing.Image image = System.Drawing.Image.FromFile(cover))
                {
                    Assert.Equal(new System.Drawing.Size(180, 290), image.Size);
                }
                // The stored object must equal the video byte for byte.
                Assert.Equal(File.ReadAllBytes(video), File.ReadAllBytes(Oss(Part((string)body["content"], "NFile"))));
            }
            finally
            {
                Close(form);
            }
        }

        // 通讯录 → 群聊's header image opens the picker; two friends picked in its list make the group on
        // the server, which takes the ids as the client joins them ("|"), and the chat list shows it. Both
        // picks are drawn in the picked list, and a click on a tile's clear button drops that pick, its row left to pick again.
        // A click on a pick row ticks it, so the next click on it (or on 全选) un-picks.
        [Fact]
        public void GroupOfTwoPickedFriendsIsMadeOnTheServer()
        {
            MainForm form = OpenMainForm();
            try
            {
                ChatListBox left = (ChatListBox)Field(form, "chatListBox1");
                // Opens the contacts view on the left list.
                ListClickTests.Click((Control)Field(form, "pictureBoxtongxunlu"));
                ListClickTests.ClickRow(left, ListClickTests.Row(left, "电子人好友"));
                // Waits until the form's MyFriend list holds the server's two friends.
                WaitFor(() => ((List<Func.MyFriendInfo>)Field(form, "MyFriend")).Count == 2);
                ListClickTests.ClickRow(left, ListClickTests.Row(left, "群聊"));
                ChatListBox groups = (ChatListBox)Field(MainForm.RightPanelForm[MainForm.PanelName.MyGroup], "chatListBox1");
                // Clicking the button part of the group-type row opens the member picker.
                ListClickTests.ClickRow(groups, ListClickTests.Row(groups, "普通群"), ListClickTests.Part.Button);
                BuildGroup pick = (BuildGroup)Field(form, "controlQun");
                ChatListBox friends = (ChatListBox)Field(pick, "chatListBox1");
                var picked = (_ChatPanel.HaveSelectedItem.SelectedListBox)Field(pick, "selectedListBox1");
                // labelselect shows the picked count as "已选择:<n>/1000".
                Label count = (Label)Field(pick, "labelselect");
                // 全选 (the row with no id) picks both friends and ticks their rows, so a click on one un-picks him;
                // its second click drops the rest
                ChatListItem all = ListClickTests.Row(friends, "全选");
                // The select-all row picks both friends and ticks their rows.
                ListClickTests.ClickRow(friends, all);
                Assert.Equal("已选择:2/1000", count.Text);
                // A click on a ticked row un-picks that friend, bringing the count down to 1.
                ListClickTests.ClickRow(friends, ListClickTests.Row(friends, "100002"));
                Assert.Equal("已选择:1/1000", count.Text);
                // The select-all row's second click drops the remaining pick, so the picked list
                // is empty.
                ListClickTests.ClickRow(friends, all);
                Assert.Equal(0, picked.Items.Count);
                Assert.Equal("已选择:0/1000", count.Text);
                // a click on a person's row picks and ticks it, a second un-picks it, a third picks again
                ChatListItem li = ListClickTests.Row(friends, "100002");
                ListClickTests.ClickRow(friends, li);
                // A picked row has Selectedstate 4 and shows the list's SlectedStatus4 image.
                Assert.Equal(4, li.Selectedstate);
                Assert.Same(friends.SlectedStatus4, li.ImageClick);
                ListClickTests.ClickRow(friends, li);
                Assert.Equal(0, picked.Items.Count);
                Assert.Equal("已选择:0/1000", count.Text);
                ListClickTests.ClickRow(friends, li);
                ListClickTests.ClickRow(friends, ListClickTests.Row(friends, "100003"));
                // the second tile's clear button, once both tiles are drawn
                WaitFor(() => picked.Items.Count == 2 && picked.Items[1].Bounds.Width > 0);
                // The clear button of the second tile, the one for the last friend picked.
                System.Drawing.Rectangle clear = picked.Items[1].ImageClickRect;
                foreach (string m in new[] { "OnMouseMove", "OnMouseDown", "OnMouseUp" })
                    AccountJobsTests.Raise(picked, m, new MouseEventArgs(m == "OnMouseMove" ? MouseButtons.None : MouseButtons.Left, 1, clear.X + 12, clear.Y + 12, 0));
                Assert.Equal(1, picked.Items.Count);
                Assert.Equal("已选择:1/1000", count.Text);
                // The row was left pickable after its tile was cleared, so this click picks the
                // friend again.
                ListClickTests.ClickRow(friends, ListClickTests.Row(friends, "100003"));
                // The send label's mouse-up asks the server to make the group.
                AccountJobsTests.Raise((Control)Field(pick, "labelsend"), "OnMouseUp", Left);

                // The new group's row is named after the three members' names joined with "、".
                WaitFor(() => left.Items.Cast<ChatListItem>().Any(i => i.Text == "张伟、李娜、王强"));
                Assert.Contains(left.Items.Cast<ChatListItem>(), i => i.Text == "张伟、李娜、王强");
            }
            finally
            {
                Close(form);
            }
        }

        // A phone number typed without +86 in the friends panel's search box finds the member on the server.
        [Fact]
        public void PhoneTypedInTheSearchBoxFindsThePerson()
        {
            MainForm form = OpenMainForm();
            try
            {
                // The friends panel is built with its constructor method and 1, then read from
                // RightPanelForm.
                Call(form, "ConstructRightPanelControl", MainForm.PanelName.MyFriend, 1);
                Control panel = MainForm.RightPanelForm[MainForm.PanelName.MyFriend];
                ((TextBox)Field(panel, "textBoxsearch")).Text = "13800000003";
                ChatListBox list = (ChatListBox)Field(panel, "chatListBox1");
                // Clicking the result row named by the number opens that member's card.
                ListClickTests.ClickRow(list, ListClickTests.Row(list, "13800000003"));

                FriendPersonCard card = null;
                // The card is a separate form, found among the open forms.
                WaitFor(() => (card = Application.OpenForms.OfType<FriendPersonCard>().FirstOrDefault()) != null);
                Assert.NotNull(card);
                Assert.Equal("王强", ((Label)Field(card, "labelnickname")).Text);
                // Disposed here, since Close only disposes the main window.
                card.Dispose();
            }
            finally
            {
                Close(form);
            }
        }
    }
}
