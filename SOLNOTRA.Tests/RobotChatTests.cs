/*
 * Drives MainForm's robot chats and the friend-chat reply on a fresh user folder. Service is
 * connected to an in-process TCP server that greets each connection, records every request line as
 * JSON and acks it with one fixed success body. Func.Search can be pointed at an HttpListener that
 * keeps the last JSON body per path and answers from a table keyed by path or path#pid. Tests read
 * what the client sent through Sent and httpRequests, pumping the message loop with WaitFor while
 * they wait. The listener must be started before Connect, which reads its bound port.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using solnotra;
using solnotra.RightPanel;
using solnotra.Tool;
using Xunit;
using NewMessageNotice = _ChatPanel.NewMessageNotice.NewMessageNotice;

namespace SOLNOTRA.Tests
{
    // The company robot chat and the reply from the new-message notice through MainForm
    // on a fresh user folder, with Service talking to a socket server on a free port that keeps every
    // request and answers it as the server stand-in does, and Func.Search on an HttpListener on a free port.
    public class RobotChatTests : IDisposable
    {
        /// <summary>
        /// Every JSON line any connection sent, in arrival order across connections; Answer threads
        /// append and Sent scans it, both under a lock on the list itself.
        /// </summary>
        private readonly List<JObject> requests = new List<JObject>();
        /// <summary>
        /// Bound to loopback port 0 so the OS picks a free port; Connect reads the chosen port from
        /// LocalEndpoint.
        /// </summary>
        private readonly TcpListener listener;
        /// <summary>
        /// The MainForm the current test opened, kept so Dispose can tear it down; null if the test
        /// never opened one.
        /// </summary>
        private MainForm form;

        public RobotChatTests()
        {
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Accept loop: each accepted client gets its own background thread, so a second
            // Connect, as the notice test makes, is served while the first connection stays open.
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient accepted;
                    // AcceptTcpClient throws once listener.Stop runs in Dispose, and that ends
                    // this loop.
                    try { accepted = listener.AcceptTcpClient(); } catch (Exception) { return; }
                    new Thread(() => Answer(accepted)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
            // Runs once here so every test starts with Service attached to this server.
            Connect();
        }

        private void Connect()
        {
            // Service gets the program's own OnConnected/OnAuthed/OnMessage/OnAck handlers, so the
            // connected and authed lines that Answer writes first go through the program's real
            // handling.
            Service.Startup(Service.OnConnected, Service.OnAuthed, Service.OnMessage, Service.OnAck, true, "127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
        }

        private void Answer(TcpClient accepted)
        {
            try
            {
                using (TcpClient c = accepted)
                {
                    NetworkStream s = c.GetStream();
                    // UTF-8 without a BOM and '\n' line ends keep each JSON object on one line the
                    // client reads; AutoFlush sends every line at once.
                    StreamWriter w = new StreamWriter(s, new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true };
                    StreamReader r = new StreamReader(s, Encoding.UTF8);
                    // Both greetings go out before any request is read.
                    w.WriteLine("{\"kind\":\"connected\"}");
                    w.WriteLine("{\"kind\":\"authed\"}");
                    string line;
                    // One request per line until the client closes; a null from ReadLine ends the
                    // loop and the using closes the socket.
                    while ((line = r.ReadLine()) != null)
                    {
                        JObject req = JObject.Parse(line);
                        lock (requests) requests.Add(req);
                        // The ack echoes the request's tag so Service can route it to the waiting
                        // callback; the body is the same JSON text with state "0" for every
                        // method.
                        w.WriteLine(new JObject { ["kind"] = "ack", ["tag"] = req["tag"], ["body"] = "{\"state\":\"0\",\"info\":\"成功\",\"params\":{}}" }.ToString(Newtonsoft.Json.Formatting.None));
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Canned HTTP bodies keyed by request path, or by path + "#" + the request's pid so one
        /// path can answer differently per menu level; filled before ServeHttp runs.
        /// </summary>
        private readonly Dictionary<string, string> httpReplies = new Dictionary<string, string>();
        /// <summary>
        /// The last JSON body seen for each path, overwritten by each later request to it; guarded
        /// by locking this dictionary.
        /// </summary>
        private readonly Dictionary<string, JObject> httpRequests = new Dictionary<string, JObject>();
        /// <summary>
        /// Created only by ServeHttp; Dispose stops it when set.
        /// </summary>
        private HttpListener http;

        private string ServeHttp()
        {
            // A throwaway TcpListener on port 0 finds a free port number, and it is stopped again
            // so HttpListener can bind that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            new Thread(() =>
            {
                // The loop ends when GetContext throws after http.Stop in Dispose.
                while (http.IsListening)
                {
                    HttpListenerContext c;
                    try { c = http.GetContext(); } catch { return; }
                    string body = new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    string path = c.Request.Url.AbsolutePath, reply;
                    lock (httpRequests)
                    {
                        // A body not starting with '{' is recorded as an empty JObject, so the pid
                        // read below is null and the first key tried becomes path + "#".
                        httpRequests[path] = body.StartsWith("{") ? JObject.Parse(body) : new JObject();
                        // Lookup order is path#pid, then the bare path, else a state "1" reply.
                        // Example: a menu request with pid 11 gets the menu#11 entry, with pid 0
                        // the menu#0 entry.
                        if (!httpReplies.TryGetValue(path + "#" + httpRequests[path]["pid"], out reply) && !httpReplies.TryGetValue(path, out reply)) reply = "{\"state\":\"1\",\"info\":\"no\"}";
                    }
                    byte[] b = Encoding.UTF8.GetBytes(reply);
                    c.Response.OutputStream.Write(b, 0, b.Length);
                    c.Response.Close();
                }
            }) { IsBackground = true }.Start();
            // The base address without a trailing slash, as tests pass it to OpenMainForm for the
            // search address.
            return "http://127.0.0.1:" + port;
        }

        public void Dispose()
        {
            if (http != null) http.Stop();
            // The FriendChat panel exists only if a test opened a friend chat; its timer2, a
            // System.Timers.Timer, is stopped before the form is disposed.
            if (form != null && MainForm.RightPanelForm != null && MainForm.RightPanelForm.ContainsKey(MainForm.PanelName.FriendChat))
            {
                ((System.Timers.Timer)Field(MainForm.RightPanelForm[MainForm.PanelName.FriendChat], "timer2")).Stop();
            }
            if (form != null) form.Dispose();
            // Stopping the listener makes the accept loop's AcceptTcpClient throw, ending that
            // thread.
            listener.Stop();
        }

        private MainForm OpenMainForm(string search = "http://127.0.0.1:1")
        {
            // MainFormTests.NewUserFolder prepares a user folder for "robot" with search as the
            // search address.
            string folder = MainFormTests.NewUserFolder("robot", search);
            // The private nested LastChoice.SelectedMemid static is reset to an empty string
            // before MainForm is built, so a value left there by an earlier test does not reach
            // the new form.
            typeof(MainForm).GetNestedType("LastChoice", BindingFlags.NonPublic).GetField("SelectedMemid").SetValue(null, "");
            form = new MainForm();
            form.Show();
            // A condition that is never true makes WaitFor just pump messages for one second,
            // letting the form's startup work run.
            WaitFor(() => false, 1);
            return form;
        }

        /// <summary>
        /// Reads an instance field by name, public or not; GetField returns null for an unknown
        /// name, so GetValue then throws NullReferenceException.
        /// </summary>
        private static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        /// <summary>
        /// Invokes an instance method by name; an overloaded name makes GetMethod throw
        /// AmbiguousMatchException, and exceptions from the method come back wrapped in
        /// TargetInvocationException.
        /// </summary>
        private static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        /// <summary>
        /// Polls done every 20 ms while DoEvents pumps the message loop, so UI-thread callbacks and
        /// timers run; on timeout it returns quietly and leaves the assertion to the caller.
        /// </summary>
        private static void WaitFor(Func<bool> done, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Waits for the first recorded request with this method whose body, JSON text inside the
        /// request, parses to an object match accepts; fails the test if none arrives within
        /// WaitFor's 20 seconds.
        /// </summary>
        private JObject Sent(string method, Func<JObject, bool> match)
        {
            JObject got = null;
            WaitFor(() => { lock (requests) { got = requests.Where(r => (string)r["method"] == method).Select(r => JObject.Parse((string)r["body"])).FirstOrDefault(match); } return got != null; });
            Assert.NotNull(got);
            return got;
        }

        // A click on a friend's new-message notice opens the chat with the sender, and the text
        // typed there goes to the sender as MessageApp.ChatSendMsg.
        [Fact]
        public void NoticeClickOpensTheSendersChatAndTheReplyGoesToThem()
        {
            OpenMainForm();
            // The notice names member 100030, whom the assertions below expect as recver of the
            // reply.
            NewMessageNotice.MessageNoticeClickEventArgs e = new NewMessageNotice.MessageNoticeClickEventArgs(NewMessageNotice.MessageNoticeClickType.LeaveMessageShow, 0, "m1", "100030", "", "王五", "", "");

            // Called directly with a null sender, as the notice's click event would call it.
            form.HandelClickNewMessage(null, e);
            WaitFor(() => false, 1);
            // Service connects again before sending; the accept loop serves the new connection on
            // its own thread.
            Connect();

            FriendChat chat = (FriendChat)MainForm.RightPanelForm[MainForm.PanelName.FriendChat];
            // FindForm confirms the chat panel sits inside this MainForm rather than in a window
            // of its own.
            Assert.Same(form, chat.FindForm());
            ((Control)Field(chat, "chatBox1")).Text = "收到";
            // The send button's MouseUp handler is called through reflection with a left-button
            // event in place of a real click.
            Call(chat, "pictureBoxsend_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));

            JObject body = Sent("MessageApp.ChatSendMsg", b => (string)b["content"] == "收到");
            Assert.Equal("100030", (string)body["recver"]);
            Assert.Equal("0", (string)body["type"]);
        }

        // A module robot of a followed company, opened as MainForm builds it, asks Func.Search for
        // its first-level menu and the first entry's questions, shows them under the menu button, and a
        // typed question goes out as MessageApp.notifyComMsg tagged sendRobotMsg.
        [Fact]
        public void CompanyRobotShowsItsMenuAndSendsTheQuestion()
        {
            // Both menu levels come from this one path and the pid in the request body picks the
            // level, so the two replies are keyed #0 and #11.
            const string menu = "/robot/general/tAiRobotMenu/windows/queryRobotMenuListThroughModuleIdBySql";
            // Top level (pid 0) has one entry, id 11 named 请假; its children (pid 11) have one
            // entry named 病假.
            httpReplies[menu + "#0"] = "{\"state\":\"0\",\"info\":\"\",\"params\":{\"resultList\":[{\"id\":\"11\",\"name\":\"请假\",\"question\":\"怎么请假\"}]}}";
            httpReplies[menu + "#11"] = "{\"state\":\"0\",\"info\":\"\",\"params\":{\"resultList\":[{\"id\":\"12\",\"name\":\"病假\",\"question\":\"病假怎么请\"}]}}";
            OpenMainForm(ServeHttp());
            // Company 200001 with module 7 is added to MainForm's private MyConcerd list, where
            // the robot chat's company and module names are taken from, as the final asserts on
            // ppName and mName show.
            Func.MyConcerdEnterPriseInfo company = new Func.MyConcerdEnterPriseInfo { pubActId = "200001", pubActName = "测试公司" };
            company.Module.Add(new Func.ModuleResult { id = "7", text = "考勤", url = "kq/index" });
            ((List<Func.MyConcerdEnterPriseInfo>)Field(form, "MyConcerd")).Add(company);

            // Company id and module id are passed as strings; the RobotChat ends up in
            // RightPanelForm.
            Call(form, "ConstructCommanyRobotChat", "200001", "7");
            RobotChat robot = (RobotChat)MainForm.RightPanelForm[MainForm.PanelName.RobotChat];
            // Only the latest body per path is kept, so this waits until that latest menu request
            // carries num 2; the asserts then check it asked for pid 11 with company and module as
            // numbers and the token.
            WaitFor(() => { lock (httpRequests) return httpRequests.ContainsKey(menu) && (int)httpRequests[menu]["num"] == 2; });

            JObject body;
            lock (httpRequests) body = httpRequests[menu];
            Assert.Equal(200001, (int)body["ppId"]);
            Assert.Equal(7, (int)body["moduleId"]);
            Assert.Equal("11", (string)body["pid"]);
            Assert.Equal("tok", (string)body["token"]);
            // SecondMenuStatus is keyed by first-level menu name; 请假 turning "Normal" is the point
            // at which its sub-entries are loaded.
            WaitFor(() => Convert.ToString(((System.Collections.IDictionary)Field(robot, "SecondMenuStatus"))["请假"]) == "Normal");
            // Clicking the menu button must add MenuClassify1 to the robot's controls, holding the
            // loaded top entry and its single sub-entry.
            Call(robot, "pictureBoxfenlei_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            _CustomChatPanel.MenuClassify shown = (_CustomChatPanel.MenuClassify)Field(robot, "MenuClassify1");
            Assert.Contains(shown, robot.Controls.Cast<Control>());
            Assert.Equal("请假", shown.Items[0].MenuTitle);
            Assert.Equal("病假", shown.Items[0].SubItems.Cast<_ChatPanel.MenuClassify.MenuSubItem11>().Single().SubItemTitle);

            ((Control)Field(robot, "richTextBox1")).Text = "年假几天";
            // Same send path as a click on the send button.
            Call(robot, "pictureBoxsend_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));

            JObject sent = Sent("MessageApp.notifyComMsg", b => (string)b["content"] == "年假几天");
            Assert.Equal(200001, (int)sent["ppId"]);
            Assert.Equal("7", (string)sent["mId"]);
            Assert.Equal("考勤", (string)sent["mName"]);
            Assert.Equal("测试公司", (string)sent["ppName"]);
            // The tag sits on the raw request, not its body; it is what the ack echoes back for
            // Service's routing.
            lock (requests) Assert.Equal("sendRobotMsg", (string)requests.First(r => (string)r["method"] == "MessageApp.notifyComMsg")["tag"]);
        }

        /// <summary>
        /// Calls Control's protected On* method by name; Invoke dispatches to the control's
        /// override, so the event is raised with the control's own handling as WinForms would.
        /// </summary>
        private static void Raise(Control c, string name, EventArgs e)
        {
            typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { e });
        }

        /// <summary>企业智能机器人's chat of company 200001 (in 业务圈 with its modules fetched) as a click on its row opens it, once its history is shown.</summary>
        private _CustomChatPanel._ChatPanel11 OpenSmartRobot()
        {
            ((List<Func.MyConcerdEnterPriseInfo>)Field(form, "MyConcerd")).Add(new Func.MyConcerdEnterPriseInfo { pubActId = "200001", pubActName = "渝智科技", ModuleStatus = 2 });
            // Module "0" is what this chat is opened with; later tests read its records back under
            // 200001 and "0".
            Call(form, "ConstructCommanyRobotChat", "200001", "0");
            RobotChat robot = (RobotChat)MainForm.RightPanelForm[MainForm.PanelName.RobotChat];
            // The robot panel is shown through UpdateRightPanel, as a click on its row would.
            Call(form, "UpdateRightPanel", false, robot);
            _CustomChatPanel._ChatPanel11 chat = (_CustomChatPanel._ChatPanel11)Field(robot, "_ChatPanel1");
            // The 查看更多消息 item appearing is taken as the sign that history has loaded and the panel
            // is ready for clicks.
            WaitFor(() => chat.Items.Cast<_ChatPanel.Chatpanel11.ChatListItem11>().Any(i => i.MessageContent == "查看更多消息"));
            return chat;
        }

        /// <summary>A left click on the middle of r as the chat panel has drawn it.</summary>
        private static void ClickOn(_CustomChatPanel._ChatPanel11 chat, System.Drawing.Rectangle r)
        {
            // Refresh paints first, so item rectangles such as HeadRect are laid out from the
            // current items.
            chat.Refresh();
            object bar = Field(chat, "chatVScroll");
            // Item rectangles are in content coordinates, so the scroll bar's Value is subtracted
            // to get the client point. Example: a rect spanning Y 400 to 440 with scroll 300 is
            // clicked at client Y 120.
            int scroll = (int)bar.GetType().GetProperty("Value").GetValue(bar);
            Raise(chat, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2 - scroll, 0));
        }

        // A click on the robot's head image in 企业智能机器人's chat opens its card titled with its name.
        [Fact]
        public void RobotHeadOpensTheCardWithTheRobotsName()
        {
            OpenMainForm();
            _CustomChatPanel._ChatPanel11 chat = OpenSmartRobot();
            // A left-side item from the robot with a blank 38×38 head image, added after history
            // so its head is drawn.
            var answer = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.left, "您好", new System.Drawing.Bitmap(38, 38), "0", "企业智能机器人", "2026-12-13 10:00:00", 1);
            chat.Items.Add(answer);
            string shown = null;
            // A timer polls every 200 ms on the UI thread for an open RobotCard, records its
            // robotname field and closes it, so the card is read without a handle on it while the
            // click handler runs.
            System.Windows.Forms.Timer close = new System.Windows.Forms.Timer { Interval = 200 };
            close.Tick += delegate
            {
                RobotCard card = Application.OpenForms.OfType<RobotCard>().FirstOrDefault();
                if (card == null) return;
                shown = (string)Field(card, "robotname");
                card.Close();
                close.Stop();
            };
            close.Start();
            chat.Refresh();

            ClickOn(chat, answer.HeadRect);

            Assert.Equal("企业智能机器人", shown);
        }

        // Keys pressed in 企业智能机器人's box (through the box's own key messages, as Mono's RichTextBox
        // gets them): Enter in the empty box sends nothing, and each typed question + Enter is shown and recorded as
        // typed, with no newline left from an earlier Enter, and the box is empty again.
        [Fact]
        public void EnterInTheRobotBoxSendsTheQuestionWithNoNewline()
        {
            OpenMainForm();
            _CustomChatPanel._ChatPanel11 chat = OpenSmartRobot();
            Control box = (Control)Field(MainForm.RightPanelForm[MainForm.PanelName.RobotChat], "richTextBox1");
            // A key as the message loop hands it to the box: WM_KEYDOWN, then the WM_CHAR it makes, then WM_KEYUP.
            Action<char> press = c =>
            {
                foreach (int msg in new[] { 0x100, 0x102, 0x101 })
                {
                    // For WM_CHAR the parameter is the character itself; for key down and up it is
                    // the upper-cased character used as the virtual-key code, which matches for
                    // letters and Enter ('m' gives 0x4D, '\r' stays 13). The lParam of 1 is a
                    // repeat count of one.
                    object[] m = { Message.Create(box.Handle, msg, (IntPtr)(msg == 0x102 ? c : char.ToUpper(c)), (IntPtr)1) };
                    typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, m);
                }
                // After Enter the loop is pumped for a second so the send finishes; other keys
                // wait zero seconds, so WaitFor's loop body normally does not run.
                WaitFor(() => false, c == '\r' ? 1 : 0);
            };
            // The leading Enter hits the empty box and must send nothing; then two questions each
            // end with Enter.
            foreach (char c in "\rModbus\rMQTT\r") press(c);

            Assert.Equal(new[] { "Modbus", "MQTT" }, chat.Items.Cast<_ChatPanel.Chatpanel11.ChatListItem11>().Where(i => i.messageType == _ChatPanel.Chatpanel11.ChatListItem11.MessageType.send).Select(i => i.MessageContent));
            // Records containing 'M' are kept and sorted by ordinal comparison, so the order
            // GetRobotRecord returns them in does not matter.
            Assert.Equal(new[] { "MQTT", "Modbus" }, XmlHelper4.GetRobotRecord(Func.robottabelname, "200001", "0", Func.database, "2099-01-01", 10, true).Select(r => r.chatrecord).Where(r => r.Contains("M")).OrderBy(r => r, StringComparer.Ordinal));
            Assert.Equal("", box.Text);
        }

        // A question in 企业智能机器人's box that holds the same link twice is shown with both links and goes to the robot.
        [Fact]
        public void RobotQuestionWithTheSameLinkTwiceIsShownAndSent()
        {
            OpenMainForm();
            _CustomChatPanel._ChatPanel11 chat = OpenSmartRobot();
            RobotChat robot = (RobotChat)MainForm.RightPanelForm[MainForm.PanelName.RobotChat];
            ((Control)Field(robot, "richTextBox1")).Text = "见 http://a.example/x 和 http://a.example/x";

            // OnMouseUp is raised on the send picture box itself, so whatever is wired to its
            // MouseUp event runs.
            Raise((Control)Field(robot, "pictureBoxsend"), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));

            _ChatPanel.Chatpanel11.ChatListItem11 sent = chat.Items.Cast<_ChatPanel.Chatpanel11.ChatListItem11>().Single(i => i.messageType == _ChatPanel.Chatpanel11.ChatListItem11.MessageType.send);
            // ReleatedUrl keeps both occurrences of the repeated link, in order.
            Assert.Equal(new[] { "http://a.example/x", "http://a.example/x" }, sent.ReleatedUrl);
            Sent("MessageApp.notifyComMsg", b => (string)b["content"] == "见 http://a.example/x 和 http://a.example/x");
        }

        // An alarm module's answer with its like url shows the like image under it in the robot chat; a click records the like
        // (the local record keeps no like url), tells the server (addLikeNum) and opens the like url in the browser, and the area goes.
        [Fact]
        public void LikeUnderARobotAnswerRecordsAndSendsTheLike()
        {
            // An uninstall key this test creates under HKLM, named by a new "like" entry in
            // Func.VCRestributeVersion; both are removed in finally.
            const string VcKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{like-test}";
            OpenMainForm(ServeHttp());
            _CustomChatPanel._ChatPanel11 chat = OpenSmartRobot();
            // standby1 carries the robot answer as JSON text, type "30", with an answerUrl whose
            // questionId the browser arguments are later checked for.
            string standby = "{\"ppId\":\"200001\",\"ppName\":\"渝智科技\",\"mId\":\"0\",\"mName\":\"企业智能机器人\",\"robotName\":\"预警机器人\",\"type\":\"30\","
                + "\"answer\":\"请检查网关电源\",\"answerUrl\":\"http://127.0.0.1/Robot/question/setGoodQuestion?questionId=600001\"}";
            JObject message = new JObject { ["id"] = 1, ["msgId"] = "2026-12-13 10:00:00.000", ["msgType"] = 2, ["sender"] = "200001", ["recver"] = "100001", ["groupId"] = "200001",
                ["content"] = "请检查网关电源", ["standby1"] = standby, ["standby1Type"] = "30" };
            // UpdateNewMessage takes the reply as comma-separated decimal UTF-8 byte values, e.g.
            // '{' becomes "123"; the message sits under params.msgs with standby1Type "30".
            form.UpdateNewMessage("NewMessage", string.Join(",", Encoding.UTF8.GetBytes(new JObject { ["state"] = "0", ["params"] = new JObject { ["msgs"] = message } }.ToString())));
            Func<_ChatPanel.Chatpanel11.ChatListItem11> answer = () => chat.Items.Cast<_ChatPanel.Chatpanel11.ChatListItem11>().FirstOrDefault(i => i.MessageContent == "请检查网关电源");
            WaitFor(() => answer() != null);
            chat.Refresh();
            // After Refresh lays the item out, a non-empty DianZanRect means the like image is
            // drawn under the answer.
            Assert.False(answer().DianZanRect.IsEmpty);
            try
            {
                Registry.LocalMachine.CreateSubKey(VcKey).Dispose();
                Func.VCRestributeVersion["like"] = "{like-test}";
                // ChatSendTests.Recorder puts a program at the CustomChrome path and returns its
                // path; the command line it is started with is read back from path + ".args".
                Func.ChromeExePath = ChatSendTests.Recorder(Path.Combine(Func.SOLNOTRAExePath, "CustomChrome", "CustomChrome.exe"));

                ClickOn(chat, answer().DianZanRect);

                // The local record of the answer is left with an empty Answerurl after the like.
                Assert.Equal("", XmlHelper4.GetRobotRecord(Func.robottabelname, "200001", "0", Func.database, "2099-01-01", 10, true).Single(r => r.chatrecord == "请检查网关电源").Answerurl);
                // addLikeNum gets the company id as a number and the message's msgId as id.
                lock (httpRequests) Assert.Equal(200001, (int)httpRequests["/robot/general/tAiQuestion/windows/addLikeNum"]["ppId"]);
                lock (httpRequests) Assert.Equal("2026-12-13 10:00:00.000", (string)httpRequests["/robot/general/tAiQuestion/windows/addLikeNum"]["id"]);
                // The browser start is waited for until the args file has content, up to five
                // seconds.
                WaitFor(() => File.Exists(Func.ChromeExePath + ".args") && new FileInfo(Func.ChromeExePath + ".args").Length > 0, 5);
                Assert.Contains("setGoodQuestion?questionId=600001", File.ReadAllText(Func.ChromeExePath + ".args"));
                chat.Refresh();
                Assert.True(answer().DianZanRect.IsEmpty);
            }
            finally
            {
                Func.VCRestributeVersion.Remove("like");
                Registry.LocalMachine.DeleteSubKey(VcKey, false);
            }
        }

        // h36, against the server stand-in: the menu 产品咨询 → 网关 asks its first question, and the robot's answer to
        // a typed question is the robot's (left) again when the chat is opened anew from the stand-in's history.
        [Fact]
        public void RobotMenuAsksItsQuestionAndTheAnswerStaysTheRobotsOnReopening()
        {
            using (ChatSendTests.Server server = new ChatSendTests.Server())
            {
                OpenMainForm();
                // Token and both the search and chat addresses point at the server object, so menu
                // and history requests reach it.
                Func.PersonInfo.token = server.Token;
                Func.Search = Func.Chat = server.Http;
                Func.MyConcerdEnterPriseInfo company = new Func.MyConcerdEnterPriseInfo { pubActId = "200001", pubActName = "渝智科技有限公司" };
                company.Module.Add(new Func.ModuleResult { id = "400001", text = "智能客服", url = "" });
                ((List<Func.MyConcerdEnterPriseInfo>)Field(form, "MyConcerd")).Add(company);
                Call(form, "ConstructCommanyRobotChat", "200001", "400001");
                RobotChat robot = (RobotChat)MainForm.RightPanelForm[MainForm.PanelName.RobotChat];
                _CustomChatPanel._ChatPanel11 chat = (_CustomChatPanel._ChatPanel11)Field(robot, "_ChatPanel1");
                Func<_ChatPanel.Chatpanel11.ChatListItem11.MessageType, string[]> shown = t => chat.Items.Cast<_ChatPanel.Chatpanel11.ChatListItem11>().Where(i => i.messageType == t).Select(i => i.MessageContent).ToArray();
                // Waits until the first-level entry 产品咨询 has its sub-entries loaded.
                WaitFor(() => Convert.ToString(((System.Collections.IDictionary)Field(robot, "SecondMenuStatus"))["产品咨询"]) == "Normal");

                Raise((Control)Field(robot, "pictureBoxfenlei"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                _CustomChatPanel.MenuClassify menu = (_CustomChatPanel.MenuClassify)Field(robot, "MenuClassify1");
                // Painting the menu onto a bitmap lays out its items, which fills in each
                // sub-item's Bounds used for the click below.
                using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(menu.Width, menu.Height))
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b))
                {
                    Raise(menu, "OnPaint", new PaintEventArgs(g, new System.Drawing.Rectangle(0, 0, menu.Width, menu.Height)));
                }
                System.Drawing.Rectangle r = menu.Items[0].SubItems.Cast<_ChatPanel.MenuClassify.MenuSubItem11>().Single(i => i.SubItemTitle == "网关").Bounds;
                MouseEventArgs at = new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
                // Move, down and up at the sub-item's centre, in the order a real click reaches
                // the menu.
                Raise(menu, "OnMouseMove", at);
                Raise(menu, "OnMouseDown", at);
                Raise(menu, "OnMouseUp", at);
                // Choosing the sub-item puts its first question into the chat at once as a MineMsg
                // item; the robot's reply arrives later as a left item.
                Assert.Equal(new[] { "网关支持哪些协议" }, shown(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.MineMsg));
                WaitFor(() => shown(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.left).Length == 1);

                ((Control)Field(robot, "richTextBox1")).Text = "网关如何远程调试";
                Raise((Control)Field(robot, "pictureBoxsend"), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                // The server must have seen a notifyComMsg with isAsk "0" whose content holds the
                // answer text.
                Assert.NotNull(server.Body("MessageApp.notifyComMsg", x => (string)x["isAsk"] == "0" && ((string)x["content"]).Contains("在远程调试中连接设备")));

                // Building the chat again reloads it from the server's history, where the items
                // come back as SendMessage and ReceiveMessage rather than MineMsg and left.
                Call(form, "ConstructCommanyRobotChat", "200001", "400001");
                WaitFor(() => shown(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.ReceiveMessage).Length > 0);
                Assert.Equal(new[] { "网关支持哪些协议", "网关如何远程调试" }, shown(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.SendMessage));
                Assert.Contains("在远程调试中连接设备", shown(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.ReceiveMessage).Single());
            }
        }
    }
}
