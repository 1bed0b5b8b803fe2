/*
 * Drives MainForm's chat panels end to end in a fresh user folder. Each test seeds canned replies,
 * opens the form and a chat through the same handlers a click reaches, then waits for the requests
 * that Service or Func.Search sent and checks their JSON bodies and the panels' state. Two local
 * servers answer those requests: a line-based TCP server that records every request and acks it
 * with a reply picked by tag prefix or method, and an optional HTTP server that answers by path.
 * Private members are reached by reflection through Field and Call, while WaitFor pumps the
 * message loop so UI work and socket callbacks keep moving on the test thread.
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
using Newtonsoft.Json.Linq;
using solnotra;
using solnotra.RightPanel;
using solnotra.Tool;
using Xunit;

namespace SOLNOTRA.Tests
{
    // The chat panels' jobs (history, settings, group card and notice, remote desktop, company robot)
    // through MainForm on a fresh user folder, with Service talking to a socket server on a free port
    // that keeps every request and answers it as the server stand-in does (replies set by the request's
    // tag up to its first ':' or '|', or by its method; a null reply leaves the request unanswered).
    public class ChatPanelsTests : IDisposable
    {
        /// <summary>
        /// Filled by the per-connection threads and read by the test thread; every access goes
        /// through lock (requests), which also guards replies.
        /// </summary>
        internal readonly List<JObject> requests = new List<JObject>();
        /// <summary>
        /// Keyed by a tag prefix or a method name; a null value means the matching request is
        /// recorded but never acked. Tests that change an entry after traffic has started do so
        /// under lock (requests).
        /// </summary>
        internal readonly Dictionary<string, string> replies = new Dictionary<string, string>();
        /// <summary>
        /// Bound to port 0 so the system picks a free port; Connect and the remote-desktop test
        /// read the real port back from LocalEndpoint.
        /// </summary>
        internal readonly TcpListener listener;
        /// <summary>
        /// Set by OpenMainForm and disposed in Dispose, so each test owns at most one window.
        /// </summary>
        internal MainForm form;

        public ChatPanelsTests()
        {
            // Only loopback is used, so nothing outside the machine reaches this server.
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Accept loop on a background thread: AcceptTcpClient throws once Dispose stops the
            // listener, and the catch ends the loop. Each connection gets its own thread, so a
            // reconnect by Service is served while an older connection is still open.
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient accepted;
                    try { accepted = listener.AcceptTcpClient(); } catch (Exception) { return; }
                    new Thread(() => Answer(accepted)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
            // Pointing Service here before any window opens makes the very first requests land on
            // this test's server.
            Connect();
        }

        // Service to this test's server (again: a window of an earlier test may have sent it elsewhere).
        private void Connect()
        {
            // Wires Service's own handlers back in and passes the listener's actual port.
            Service.Startup(Service.OnConnected, Service.OnAuthed, Service.OnMessage, Service.OnAck, true, "127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
        }

        /// <summary>
        /// Speaks newline-delimited JSON. It first announces connected and authed, then reads each
        /// request line, records it, and writes an ack that carries the same tag with the reply as
        /// a string body. The connection stays open until the client closes it or a line fails to
        /// parse.
        /// </summary>
        private void Answer(TcpClient accepted)
        {
                try
                {
                    using (TcpClient c = accepted)
                    {
                        NetworkStream s = c.GetStream();
                        // No byte-order mark is written, so the first line starts directly with
                        // '{'. AutoFlush with "\n" sends every line as soon as it is written.
                        StreamWriter w = new StreamWriter(s, new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true };
                        StreamReader r = new StreamReader(s, Encoding.UTF8);
                        w.WriteLine("{\"kind\":\"connected\"}");
                        w.WriteLine("{\"kind\":\"authed\"}");
                        string line;
                        while ((line = r.ReadLine()) != null)
                        {
                            JObject req = JObject.Parse(line);
                            string reply;
                            lock (requests)
                            {
                                requests.Add(req);
                                // For a tag "abc:7" or "abc|7" the key tried first is "abc", then
                                // the method name, then a default success with empty params. A
                                // request without a tag makes Split throw, and the outer catch
                                // then drops the whole connection.
                                if (!replies.TryGetValue(((string)req["tag"]).Split(':', '|')[0], out reply) && !replies.TryGetValue((string)req["method"], out reply)) reply = "{\"state\":\"0\",\"info\":\"成功\",\"params\":{}}";
                            }
                            // Unanswered requests stay in requests, so Sent still finds them.
                            if (reply == null) continue;
                            // The reply goes in as a JSON string under body rather than as a
                            // nested object; Body parses it back on the test side.
                            w.WriteLine(new JObject { ["kind"] = "ack", ["tag"] = req["tag"], ["body"] = reply }.ToString(Newtonsoft.Json.Formatting.None));
                        }
                    }
                }
                catch (Exception) { }
        }

        // An HTTP server on a free port of 127.0.0.1 for Func.Search: answers each path from httpReplies
        // and keeps the request bodies it got.
        internal readonly Dictionary<string, string> httpReplies = new Dictionary<string, string>();
        internal readonly Dictionary<string, JObject> httpRequests = new Dictionary<string, JObject>();
        private HttpListener http;

        /// <summary>
        /// Finds a free port by briefly binding a TcpListener to port 0, then listens for HTTP
        /// there. The returned base URL is what OpenMainForm hands to the user folder as the search
        /// address.
        /// </summary>
        internal string ServeHttp()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            new Thread(() =>
            {
                // Ends when Dispose stops the listener: GetContext then throws and the catch
                // returns.
                while (http.IsListening)
                {
                    HttpListenerContext c;
                    try { c = http.GetContext(); } catch { return; }
                    // Only the last body per path is kept, so a test reading httpRequests sees the
                    // most recent call to that path. A body that is not a JSON object is recorded
                    // as an empty object.
                    string body = new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    string path = c.Request.Url.AbsolutePath, reply;
                    lock (httpRequests)
                    {
                        httpRequests[path] = body.StartsWith("{") ? JObject.Parse(body) : new JObject();
                        // Paths without a seeded reply get a state of "1".
                        if (!httpReplies.TryGetValue(path, out reply)) reply = "{\"state\":\"1\",\"info\":\"no\"}";
                    }
                    byte[] b = Encoding.UTF8.GetBytes(reply);
                    c.Response.OutputStream.Write(b, 0, b.Length);
                    // Closing the response completes it; no status or headers are set, so the
                    // listener's defaults apply.
                    c.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return "http://127.0.0.1:" + port;
        }

        /// <summary>
        /// The HTTP server stops first, then the chat timer, the window, and last the TCP listener,
        /// which also ends the accept thread.
        /// </summary>
        public void Dispose()
        {
            if (http != null) http.Stop();
            // The chat's history-reply timer outlives the window: left running, an unanswered query
            // would raise TcpDisconnect, and the reconnect would take Service off the next test's server.
            if (form != null && MainForm.RightPanelForm != null && MainForm.RightPanelForm.ContainsKey(MainForm.PanelName.FriendChat))
            {
                ((System.Timers.Timer)Field(MainForm.RightPanelForm[MainForm.PanelName.FriendChat], "timer2")).Stop();
            }
            // The window is disposed before the listener stops, so a socket closed late by the
            // form still finds this server.
            if (form != null) form.Dispose();
            listener.Stop();
        }

        /// <summary>
        /// The default search address is port 1 on loopback, where these tests run no server; tests
        /// that need search pass ServeHttp's URL instead.
        /// </summary>
        internal MainForm OpenMainForm(string search = "http://127.0.0.1:1")
        {
            // A new user folder named "chat" keeps local records and settings from earlier tests
            // out of this one.
            string folder = MainFormTests.NewUserFolder("chat", search);
            // LastChoice.SelectedMemid is static and outlives a test, so it is blanked before the
            // window reads it.
            typeof(MainForm).GetNestedType("LastChoice", BindingFlags.NonPublic).GetField("SelectedMemid").SetValue(null, "");
            form = new MainForm();
            form.Show();
            // With a condition that is never true, WaitFor pumps messages for a full second, which
            // lets the form finish loading and connecting.
            WaitFor(() => false, 1);
            return form;
        }

        /// <summary>
        /// Looks up only the runtime type's own and public members; an inherited private field is
        /// not found, and a missing name throws NullReferenceException.
        /// </summary>
        internal static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        /// <summary>
        /// Resolves a method by name alone, so it expects the name to have a single overload on
        /// that type.
        /// </summary>
        internal static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        /// <summary>
        /// Returns quietly on timeout; callers follow it with an Assert, which is what makes a
        /// timeout fail the test. Application.DoEvents lets the form's events and timers run
        /// between 20 ms polls.
        /// </summary>
        internal static void WaitFor(Func<bool> done, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        // The number of items a chat or history list shows.
        internal static int ItemCount(object list)
        {
            // Uses reflection because the chat panel and the history list are different control
            // types that both expose Items.Count.
            object items = list.GetType().GetProperty("Items").GetValue(list);
            return (int)items.GetType().GetProperty("Count").GetValue(items);
        }

        /// <summary>
        /// A single left click at (1,1); the handlers called with it only need the button.
        /// </summary>
        internal static readonly MouseEventArgs Left = new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0);

        // The count-th request of that method, once Service has sent it.
        internal JObject Sent(string method, int count = 1)
        {
            // count is 1-based: Sent("x", 2) skips the first "x" request and returns the second.
            // The wait is the default 20 seconds, and the assert fails if the request never came.
            JObject got = null;
            WaitFor(() => { lock (requests) { got = requests.Where(r => (string)r["method"] == method).Skip(count - 1).FirstOrDefault(); } return got != null; });
            Assert.NotNull(got);
            return got;
        }

        internal static JObject Body(JObject request)
        {
            // The request's body field is itself a JSON string, so it is parsed a second time.
            return JObject.Parse((string)request["body"]);
        }

        // Opens the chat with a friend (or group) as a click in the chat list does, and hands back the chat panel.
        internal FriendChat OpenChat(string id, string name, bool isqun)
        {
            // The same two steps a list click takes: HandelClickMore readies the chat for this id
            // and name, then ClickItem shows the friend-chat panel.
            About.ClickMoreItemEventArgs args = new About.ClickMoreItemEventArgs(About.ClickMoreType.FriendChat, "", "", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), "", id, name, false);
            args.IsQun = isqun;
            Call(form, "HandelClickMore", form, args);
            _CUSTOM_CONTROLS._ChatListBox.ClickItemEventArgs click = new _CUSTOM_CONTROLS._ChatListBox.ClickItemEventArgs { Type = _CUSTOM_CONTROLS._ChatListBox.ClickType.我的好友, RobotID = id, RobotName = name };
            click.EnterInfo.RobotID = id;
            Call(form, "ClickItem", null, click);
            FriendChat chat = (FriendChat)MainForm.RightPanelForm[MainForm.PanelName.FriendChat];
            WaitFor(() => false, 1);
            // Reconnects after the chat opens, because opening a window can move Service to
            // another server.
            Connect();
            return chat;
        }

        internal static string Message(string msgId, string sender, string recver, string content)
        {
            // The arguments are spliced in unescaped, so content must hold no quote or backslash.
            // msgId carries a timestamp string, and sender and recver decide which side the
            // message belongs to.
            return "{\"id\":\"1\",\"msgId\":\"" + msgId + "\",\"msgType\":\"0\",\"sender\":\"" + sender + "\",\"recver\":\"" + recver + "\",\"name\":\"李四\",\"content\":\"" + content + "\"}";
        }

        [Fact]
        public void HistoryPanelAsksTheServerForThePageAndShowsIt()
        {
            // The second message's content is the file form: File is the shown name, NFile the
            // stored key, then size and type.
            replies["MessageApp.getHistory"] = "{\"state\":\"0\",\"info\":\"\",\"params\":{\"list\":[" +
                Message("2026-12-13 10:00:00.000", "100001", "100020", "第一条") + "," + Message("2026-12-13 10:00:01.000", "100020", "100001", "File=report.txt,NFile=k1.txt,Size=12B,Type=File,Image=") + "],\"total\":2}}";
            // Left unanswered so that a local-history query does not add rows beside the server's
            // page.
            replies["GetPersonHistoryFromChat"] = null;
            OpenMainForm();
            FriendChat chat = OpenChat("100020", "李四", false);

            Call(chat, "pictureBoxHistorylInfor_MouseUp", null, Left);

            // The first getHistory came from opening the chat; the second comes from the history
            // button.
            JObject body = Body(Sent("MessageApp.getHistory", 2));
            // pageSize is Func.GetWeiDuPagesize plus one, with id2 naming the friend and type 0
            // for a person rather than a group.
            Assert.Equal(Func.GetWeiDuPagesize + 1, (int)body["pageSize"]);
            Assert.Equal(100020, (int)body["id2"]);
            Assert.Equal(0, (int)body["type"]);
            HistoryMessageForm history = (HistoryMessageForm)Field(form, "history");
            WaitFor(() => ItemCount(Field(history, "histortMessage1")) == 2);
            Assert.Equal(2, ItemCount(Field(history, "histortMessage1")));
            // the received file is a file row, drawn with its name
            _ChatPanel.HistortMessage list = (_ChatPanel.HistortMessage)Field(history, "histortMessage1");
            _ChatPanel.HistoryMessage.ChatHistoryMessageItem file = list.Items.Cast<_ChatPanel.HistoryMessage.ChatHistoryMessageItem>().Single(i => i.Filename == "report.txt");
            Assert.Equal(_ChatPanel.HistoryMessage.ChatHistoryMessageItem.ContentType.File, file.MessageContentType);
            // not yet downloaded, it offers 下载; a click there saves it into the receive folder
            Environment.SetEnvironmentVariable("SOLNOTRA_OSS_FOLDER", Path.Combine(Func.SOLNOTRAExePath, "oss"));
            Directory.CreateDirectory(Path.Combine(Func.SOLNOTRAExePath, "oss", Func.OssClientPara.bucketName));
            File.WriteAllText(Path.Combine(Func.SOLNOTRAExePath, "oss", Func.OssClientPara.bucketName, "k1.txt"), "报告正文");
            // Refresh redraws the list, which lays out the row and fills FirstClickRect.
            list.Refresh();
            System.Drawing.RectangleF download = file.FirstClickRect;
            Assert.False(download.IsEmpty);
            // Clicking at the centre of the download area, with move, down, up and click in the
            // order a real mouse gives them.
            MouseEventArgs at = new MouseEventArgs(MouseButtons.Left, 1, (int)(download.X + download.Width / 2), (int)(download.Y + download.Height / 2), 0);
            AccountJobsTests.Raise(list, "OnMouseMove", at);
            AccountJobsTests.Raise(list, "OnMouseDown", at);
            AccountJobsTests.Raise(list, "OnMouseUp", at);
            AccountJobsTests.Raise(list, "OnClick", EventArgs.Empty);
            // The saved file takes its shown name, not the stored key.
            string saved = Path.Combine(Func.FileRecv, "report.txt");
            WaitFor(() => file.FileTransferState == _ChatPanel.ResourceTool.TransferState.DownloadSuccess);
            Assert.Equal("报告正文", File.ReadAllText(saved));
            Assert.Equal(_ChatPanel.ResourceTool.TransferState.DownloadSuccess, file.FileTransferState);
        }

        [Fact]
        public void HistoryPanelWrapsALongTextWithoutRepeatingACharacter()
        {
            // The 60 pieces together make a text too long for one row.
            string text = string.Concat(Enumerable.Range(0, 60).Select(i => "第" + i + "句话"));
            replies["MessageApp.getHistory"] = "{\"state\":\"0\",\"info\":\"\",\"params\":{\"list\":[" + Message("2026-12-13 10:00:00.000", "100001", "100020", "第一条") + "," + Message("2026-12-13 10:00:01.000", "100020", "100001", text) + "],\"total\":2}}";
            replies["GetPersonHistoryFromChat"] = null;
            OpenMainForm();
            Call(OpenChat("100020", "李四", false), "pictureBoxHistorylInfor_MouseUp", null, Left);
            _ChatPanel.HistortMessage list = (_ChatPanel.HistortMessage)Field(Field(form, "history"), "histortMessage1");
            // Refreshes on every poll so the item gets drawn and its Substring rows are filled.
            WaitFor(() => { list.Refresh(); return list.Items.Cast<_ChatPanel.HistoryMessage.ChatHistoryMessageItem>().Any(i => i.Message == text && i.Substring != null); });
            string[] rows = list.Items.Cast<_ChatPanel.HistoryMessage.ChatHistoryMessageItem>().Single(i => i.Message == text).Substring;
            Assert.True(rows.Length > 1);
            // Joining the rows gives back exactly the original text, so no character was repeated
            // or dropped at a wrap.
            Assert.Equal(text, string.Concat(rows));
        }
    
        [Fact]
        public void OpeningAChatFetchesItsLatestMessagesThenOlderOnesBeforeTheFirstShown()
        {
            replies["MessageApp.getHistory"] = "{\"state\":\"0\",\"info\":\"\",\"params\":{\"list\":[" +
                string.Join(",", Enumerable.Range(0, 21).Select(i => Message("2026-12-13 10:00:" + i.ToString("00") + ".000", "100020", "100001", "第" + i + "条"))) + "],\"total\":30}}";
            OpenMainForm();
            FriendChat chat = OpenChat("100020", "李四", false);

            JObject body = Body(Sent("MessageApp.getHistory"));
            Assert.Equal(100020, (int)body["id2"]);
            // A lastMsgId of 0 asks for the newest page.
            Assert.Equal(0L, (long)body["lastMsgId"]);
            WaitFor(() => ItemCount(Field(chat, "_ChatPanel1")) >= 21);
            int shown = ItemCount(Field(chat, "_ChatPanel1"));
            Assert.True(shown >= 21);
            lock (requests)
            {
                // Swapped under the lock so a request being answered at that moment sees either
                // the whole old reply or the whole new one. The new page holds five older messages
                // plus a repeat of the first one shown.
                replies["MessageApp.getHistory"] = "{\"state\":\"0\",\"info\":\"\",\"params\":{\"list\":[" +
                    string.Join(",", Enumerable.Range(55, 5).Select(i => Message("2026-12-13 09:59:" + i + ".000", "100001", "100020", "早" + i))) + "," +
                    Message("2026-12-13 10:00:00.000", "100020", "100001", "第0条") + "],\"total\":6}}";
            }

            chat.GetLocalHistory();

            body = Body(Sent("MessageApp.getHistory", 2));
            // The older query is bounded by the first shown message: its time in milliseconds
            // counted from the epoch taken at 08:00 (that is, UTC+8), plus one.
            Assert.Equal((long)(new DateTime(2026, 12, 13, 10, 0, 0) - new DateTime(1970, 1, 1, 8, 0, 0)).TotalMilliseconds + 1, (long)body["lastMsgId"]);
            WaitFor(() => ItemCount(Field(chat, "_ChatPanel1")) >= shown + 5);
            Assert.True(ItemCount(Field(chat, "_ChatPanel1")) >= shown + 5);
        }
    
        // A text holding "[表情" with no "]" after it is a text: the opened chat shows it and the messages after it (the
        // oldest of the page is the probe for older ones, so not shown).
        [Fact]
        public void OpenedChatShowsATextWithAnUnclosedEmojiTagAndTheMessagesAfterIt()
        {
            replies["MessageApp.getHistory"] = "{\"state\":\"0\",\"info\":\"\",\"params\":{\"list\":[" + Message("2026-12-13 09:59:59.000", "100020", "100001", "第零条") + "," +
                Message("2026-12-13 10:00:00.000", "100020", "100001", "好的[表情") + "," + Message("2026-12-13 10:00:01.000", "100020", "100001", "第二条") + "],\"total\":3}}";
            OpenMainForm();
            _CustomChatPanel._ChatPanel11 panel = (_CustomChatPanel._ChatPanel11)Field(OpenChat("100020", "李四", false), "_ChatPanel1");
            // The last message appearing means the whole page was handled, so the one with the
            // unclosed tag was not dropped or cut off.
            WaitFor(() => panel.Items.Cast<_ChatPanel.Chatpanel11.ChatListItem11>().Any(i => i.MessageContent == "第二条"));
            Assert.Contains(panel.Items.Cast<_ChatPanel.Chatpanel11.ChatListItem11>(), i => i.MessageContent == "好的[表情");
        }

        [Fact]
        public void ChatSettingsShowTheFriendsSettingsAndEachSwitchSetsItOnTheServer()
        {
            // Flags in this order: not-disturb, top, show phone, show ppid; only show phone is on.
            httpReplies["/memberProxy/zb/api/friend/getMemberConfig"] = "{\"state\":\"0\",\"params\":{\"resultList\":[{\"notdisturb\":\"0\",\"top\":\"0\",\"showphone\":\"1\",\"showppid\":\"0\"}]}}";
            OpenMainForm(ServeHttp());
            FriendChat chat = OpenChat("100020", "李四", false);

            Call(chat, "pictureBoxshezhi_MouseUp", null, Left);
            ChatSetForm set = null;
            WaitFor(() => (set = (ChatSetForm)Field(form, "ChatSetForm")) != null && set.Visible);
            // The settings query names the friend by friId.
            Assert.Equal("100020", (string)httpRequests["/memberProxy/zb/api/friend/getMemberConfig"]["friId"]);
            List<CheckBox> boxes = set.Controls.OfType<CheckBox>().ToList();
            // The four checkboxes follow the query's flags in the same order.
            Assert.Equal(new[] { false, false, true, false }, boxes.Select(b => b.Checked));

            // Checking a box sends friendSet at once, with that setting as "1".
            boxes[0].Checked = true;
            JObject body = Body(Sent("FriendsEditApp.friendSet"));
            Assert.Equal("100020", (string)body["friId"]);
            Assert.Equal("1", (string)body["notDisturb"]);
            XmlHelper.CommonlyFriend friend = ((List<XmlHelper.CommonlyFriend>)Field(form, "CommonlyFriend")).First(f => f.id == "100020");
            // The local friend entry takes the new setting once the default success ack arrives.
            WaitFor(() => friend.NotDisturb);
            Assert.True(friend.NotDisturb);

            boxes[2].Checked = false;
            // The second friendSet request, from unchecking the third box, carries showPhone "0".
            body = Body(Sent("FriendsEditApp.friendSet", 2));
            Assert.Equal("0", (string)body["showPhone"]);
        }
    
        [Fact]
        public void MultiPersonChatCreatesAGroupOfTheChosenFriendsWithThisChatsTwo()
        {
            // Both contacts are friends, so the picker lists them.
            httpReplies["/memberProxy/zb/api/friend/getMyContacts"] = "{\"state\":\"0\",\"params\":{\"resultList\":[" +
                "{\"memId\":\"100020\",\"name\":\"李四\",\"isFriend\":\"1\"},{\"memId\":\"100030\",\"name\":\"王五\",\"isFriend\":\"1\"}]}}";
            OpenMainForm(ServeHttp());
            FriendChat chat = OpenChat("100020", "李四", false);

            Call(chat, "pictureBoxduoren_MouseUp", null, Left);
            BuildGroup build = (BuildGroup)Field(form, "controlQun");
            // The picker's Load shows the friends once their query answers.
            WaitFor(() => ((Dictionary<string, bool>)Field(build, "CurrentItemId")).ContainsKey("100030"));
            Assert.True(((Dictionary<string, bool>)Field(build, "CurrentItemId")).ContainsKey("100030"));
            // FullCheck selects every listed friend, and the send button then creates the group.
            Call(build, "ClickItem", null, new _CUSTOM_CONTROLS._ChatListBox.ClickItemEventArgs { Type = _CUSTOM_CONTROLS._ChatListBox.ClickType.FullCheck });
            Call(build, "panelsend_MouseUp", null, Left);

            JObject body = Body(Sent("GroupApp.addGroupMember"));
            // groupId "0" asks for a new group. friIds joins the chosen friend with this chat's
            // own two ids (user and friend), separated by '|'.
            Assert.Equal("0", (string)body["groupId"]);
            Assert.Equal("100030|100001|100020", (string)body["friIds"]);
        }
    
        // Opens the group card of group 300001 (owner 100001, members 100020 and 100030) from its chat.
        internal GroupDetailRight OpenGroupCard(FriendChat chat)
        {
            // The member query's path carries the group id and then the user's own id.
            httpReplies["/memberProxy/zb/api/friend/myGroupFriends/300001/100001"] = "{\"state\":\"0\",\"params\":{\"resultList\":[" +
                "{\"memId\":\"100001\",\"name\":\"我\",\"isCreateMem\":\"1\"},{\"memId\":\"100020\",\"name\":\"李四\"},{\"memId\":\"100030\",\"name\":\"王五\"}]}}";
            httpReplies["/memberProxy/zb/api/friend/getGroupConfig"] = "{\"state\":\"0\",\"params\":{\"resultList\":[{\"gid\":\"300001\",\"gname\":\"示例群\",\"type\":\"0\",\"notdisturb\":\"0\",\"top\":\"0\"}]}}";
            // Opening the card fetches members and the group config, then shows the card.
            Call(chat, "pictureBoxqunxiangqing_MouseUp", null, Left);
            GroupDetailRight card = null;
            WaitFor(() => (card = (GroupDetailRight)Field(form, "GroupInfo")) != null && card.Visible);
            Assert.NotNull(card);
            return card;
        }

        [Fact]
        public void GroupCardRenamesTheGroupAndSetsMyNicknameInIt()
        {
            OpenMainForm(ServeHttp());
            // Chat id 300001 with isqun true opens a group chat, not a person's.
            GroupDetailRight card = OpenGroupCard(OpenChat("300001", "示例群", true));

            ((TextBox)Field(card, "textBoxxiugaiqun")).Text = "新群名";
            // Renaming sends groupSetting with key "name" and the textbox's text as value.
            Call(card, "pictureBoxxiugaiqun_MouseUp", null, Left);
            JObject body = Body(Sent("GroupApp.groupSetting"));
            Assert.Equal("300001", (string)body["groupId"]);
            Assert.Equal("name", (string)body["key"]);
            Assert.Equal("新群名", (string)body["value"]);

            ((TextBox)Field(card, "textBoxxiugainickname")).Text = "老王";
            Call(card, "pictureBoxxiunickname_MouseUp", null, Left);
            // The nickname goes out as editNoteName with type "1" and the group id.
            body = Body(Sent("FriendsEditApp.editNoteName"));
            Assert.Equal("1", (string)body["type"]);
            Assert.Equal("300001", (string)body["groupId"]);
            Assert.Equal("老王", (string)body["name"]);
        }

        [Fact]
        public void GroupCardRemovesAMemberAndLeavesTheGroupOnceConfirmed()
        {
            OpenMainForm(ServeHttp());
            GroupDetailRight card = OpenGroupCard(OpenChat("300001", "示例群", true));

            // The confirm dialog is built directly, with ClickSend routed to HandelClickMore as
            // MainForm routes it; the ok button's handler raises it.
            CommonTiShiKuang confirm = new CommonTiShiKuang("确定删除该群成员吗?", CommonTiShiKuang.TishiType.DeleteMemFromGroup, "300001", "100030");
            confirm.ClickSend += (s, e) => Call(form, "HandelClickMore", s, e);
            Call(confirm, "labelok_MouseUp", null, Left);
            JObject body = Body(Sent("GroupApp.groupMemberEdit"));
            Assert.Equal("300001", (string)body["groupId"]);
            Assert.Equal("100030", (string)body["delMemIds"]);

            // Leaving uses the user's own memId and sends existGroup2 for the group.
            confirm = new CommonTiShiKuang("确定退出该群聊吗?", CommonTiShiKuang.TishiType.ExitGroup, "300001", Func.PersonInfo.memId);
            confirm.ClickSend += (s, e) => Call(form, "HandelClickMore", s, e);
            Call(confirm, "labelok_MouseUp", null, Left);
            Assert.Equal("300001", (string)Body(Sent("GroupApp.existGroup2"))["groupId"]);
        }
    
        [Fact]
        public void GroupNoticeShowsTheLatestNoticeAndPublishesANewOneAsAGroupMessage()
        {
            // The user is the group's creator.
            httpReplies["/memberProxy/zb/api/friend/myGroupFriends/300001/100001"] = "{\"state\":\"0\",\"params\":{\"resultList\":[{\"memId\":\"100001\",\"name\":\"我\",\"isCreateMem\":\"1\"}]}}";
            httpReplies["/memberProxy/zb/api/friend/getGroupNotice"] = "{\"state\":\"0\",\"params\":{\"resultList\":[{\"notice\":\"周五开会\",\"notice_sname\":\"我\",\"notice_time\":\"2026-12-13 09:00\"}]}}";
            OpenMainForm(ServeHttp());
            FriendChat chat = OpenChat("300001", "示例群", true);

            Call(chat, "pictureBoxqungonggao_MouseUp", null, Left);
            GroupNoticeSlide slide = null;
            WaitFor(() => (slide = (GroupNoticeSlide)Field(form, "GroupNoticeForm")) != null && slide.Visible);
            // The notice query names the group by groupId.
            Assert.Equal("300001", (string)httpRequests["/memberProxy/zb/api/friend/getGroupNotice"]["groupId"]);
            object notice = Field(slide, "groupNotice1");
            Assert.Equal("周五开会", notice.GetType().GetProperty("NoticeText").GetValue(notice));

            ((TextBox)Field(slide, "textBox1")).Text = "改到周六";
            // Publishing sends an ordinary chat message to the group, with the text prefixed by
            // "notice=".
            Call(slide, "labelsend_MouseUp", null, Left);
            JObject body = Body(Sent("MessageApp.ChatSendMsg"));
            Assert.Equal("300001", (string)body["recver"]);
            Assert.Equal("notice=改到周六", (string)body["content"]);
        }

        [Fact]
        public void DeletingAChatFromTheListClearsItsRecords()
        {
            replies["MessageApp.getHistory"] = "{\"state\":\"0\",\"info\":\"\",\"params\":{\"list\":[" +
                Message("2026-12-13 10:00:00.000", "100001", "100020", "第一条") + "," + Message("2026-12-13 10:00:01.000", "100020", "100001", "第二条") + "],\"total\":2}}";
            OpenMainForm();
            OpenChat("100020", "李四", false);
            // The record query is bounded by a day after the messages, so both are in range.
            WaitFor(() => XmlHelper4.GetPersonRecord(Func.persontabelname, "100020", Func.database, "2026-12-14", 10, true).Count > 0);
            Assert.NotEmpty(XmlHelper4.GetPersonRecord(Func.persontabelname, "100020", Func.database, "2026-12-14", 10, true));

            // CurrentMemId picks the chat that the list's delete menu item acts on.
            typeof(MainForm).GetField("CurrentMemId", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, "100020");
            Call(form, "ToolStripMenuItem2_Click", null, EventArgs.Empty);

            // The local records are gone at once, and the list entry's last-message text is empty.
            Assert.Empty(XmlHelper4.GetPersonRecord(Func.persontabelname, "100020", Func.database, "2026-12-14", 10, true));
            Assert.Equal("", ((List<XmlHelper.CommonlyFriend>)Field(form, "CommonlyFriend")).First(f => f.id == "100020").chatcontent);
        }

        internal void Push(string sender, string content)
        {
            // A NewMessage push from sender to this user, stamped with the current time, with
            // not-disturb off.
            string push = "{\"state\":\"0\",\"info\":\"\",\"params\":{\"msgs\":{\"msgId\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "\",\"msgType\":\"0\",\"sender\":\"" + sender + "\",\"recver\":\"100001\",\"name\":\"" + sender + "\",\"content\":\"" + content + "\",\"ndisturb\":\"0\"}}}";
            // UpdateNewMessage takes the payload as its UTF-8 bytes written out as comma-separated
            // numbers.
            form.UpdateNewMessage("NewMessage", string.Join(",", Encoding.UTF8.GetBytes(push)));
        }

        [Fact]
        public void IgnoringOneConversationThenAllClearsTheirUnreadCounts()
        {
            OpenMainForm();
            Dictionary<string, int> unread = (Dictionary<string, int>)Field(form, "FriendWeiDuList");
            Push("100020", "你好");
            Push("100030", "在吗");
            // Each sender with unread messages gets one entry in FriendWeiDuList.
            WaitFor(() => unread.Count == 2);
            Assert.Equal(2, unread.Count);

            // IngoreSingle clears one conversation, chosen by memid with an empty company id.
            About.ClickMoreItemEventArgs one = new About.ClickMoreItemEventArgs(About.ClickMoreType.IngoreSingle);
            one.companyid = "";
            one.memid = "100020";
            Call(form, "HandelClickMore", form, one);
            // The ignored sender either has no entry or a count of zero, while the other keeps its
            // count.
            Assert.False(unread.ContainsKey("100020") && unread["100020"] > 0);
            Assert.True(unread["100030"] > 0);

            TrayIconForm tray = (TrayIconForm)Field(form, "form");
            Label ignoreAll = tray.Controls.OfType<Label>().First(l => l.Text == "忽略全部");
            // OnMouseClick is protected on Label, so it is invoked by reflection to click the
            // tray's ignore-all label.
            ignoreAll.GetType().GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ignoreAll, new object[] { Left });
            WaitFor(() => unread.Count == 0, 2);
            Assert.Empty(unread);
        }

        // The remote-desktop message last sent to 100020: "remote=" + {memid, type}.
        private string RemoteSent(int count)
        {
            // Checks that each remote message goes to the friend from the user and hands back its
            // type for the caller to assert.
            JObject body = Body(Sent("MessageApp.ChatSendMsg", count));
            Assert.Equal("100020", (string)body["recver"]);
            Assert.StartsWith("remote=", (string)body["content"]);
            JObject remote = JObject.Parse(((string)body["content"]).Substring("remote=".Length));
            Assert.Equal("100001", (string)remote["memid"]);
            return (string)remote["type"];
        }

        [Fact]
        public void RemoteDesktopRequestCancelAcceptDisconnectAndDenyGoToTheFriendAsRemoteMessages()
        {
            OpenMainForm();
            FriendChat chat = OpenChat("100020", "李四", false);
            // The remote-desktop server (the OMCS stand-in asks it on this test's server) has the friend online.
            replies["OMCS.IsUserOnline"] = "{\"state\":\"0\",\"info\":\"成功\",\"params\":{\"online\":\"1\"}}";
            // Remote-desktop requests go to this test's TCP server, where the online reply above
            // answers them.
            Func.RemoteServerIP = "127.0.0.1";
            Func.RemoteServerPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            try
            {
                // The request is sent as type "0", and cancelling it sends "2".
                Call(chat, "OpenRemote", null, true);
                Assert.Equal("0", RemoteSent(1));
                Call(chat, "labelcancel_MouseUp", null, Left);
                Assert.Equal("2", RemoteSent(2));

                // Asked again, accepted: the controlling side opens the remote-desktop window; disconnect ends it; then a refusal.
                Call(chat, "OpenRemote", null, true);
                Assert.Equal("0", RemoteSent(3));
                // Accepting sends "3" and opens the remote window; disconnecting then sends "5".
                Call(chat, "labelaccept_MouseUp", null, Left);
                Assert.Equal("3", RemoteSent(4));
                Assert.True(Func.remoteform != null && Func.remoteform.Visible);
                Call(chat, "labeldisconnect_MouseUp", null, Left);
                Assert.Equal("5", RemoteSent(5));
                // The refusal is read as the very last request after a one-second pump, and its
                // type is "4".
                Call(chat, "labeldeny_MouseUp", null, Left);
                WaitFor(() => false, 1);
                lock (requests) Assert.Equal("4", (string)JObject.Parse(((string)Body(requests.Last())["content"]).Substring("remote=".Length))["type"]);
            }
            finally
            {
                // The remote window and RemoteID are static, so they are cleared here whatever the
                // outcome, keeping later tests from seeing a session.
                if (Func.remoteform != null) Func.remoteform.Dispose();
                Func.RemoteID = "";
            }
        }
    }
}
