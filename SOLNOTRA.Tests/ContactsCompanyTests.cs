/*
 * Drives the main window's contacts, company and cloud features inside one process: each test
 * opens a MainForm over a fresh user folder and calls its private handlers by reflection. Two
 * loopback servers play the outside world. An HttpListener answers each web query from a reply
 * table the test fills and keeps the last body sent to each path. A TcpListener greets Service
 * once and keeps every request frame it writes. Tests set replies and stored data first and only
 * then read the lazy form property, so the window's start-up queries see them; asserts then read
 * the kept queries, frames, database rows and controls after WaitFor has pumped the message loop.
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
using _CUSTOM_CONTROLS;
using _CUSTOM_CONTROLS._ChatListBox;
using Newtonsoft.Json.Linq;
using solnotra;
using solnotra.RightPanel;
using solnotra.Tool;
using Xunit;

namespace SOLNOTRA.Tests
{
    // The contacts, company and cloud jobs of the main window, run through MainForm's own handlers
    // on a fresh user folder: HTTP replies from a listener on a free port, socket requests
    // captured by a server that speaks the wire format to Service.
    public class ContactsCompanyTests : IDisposable
    {
        /// <summary>
        /// Canned HTTP reply bodies, keyed either by request path or by path, '#' and the request's
        /// key or parentId; Reply writes it and ServeHttp reads it from its own thread, both under
        /// its lock.
        /// </summary>
        private readonly Dictionary<string, string> replies = new Dictionary<string, string>();
        /// <summary>
        /// The last request body seen for each path, as JSON; a later request to the same path
        /// overwrites it, so asserts only ever see the newest query.
        /// </summary>
        private readonly Dictionary<string, JObject> asked = new Dictionary<string, JObject>();
        /// <summary>
        /// Every frame the client has written to the RPC socket, in arrival order; Sent searches it
        /// from the end.
        /// </summary>
        private readonly List<JObject> sent = new List<JObject>();
        private readonly HttpListener http;
        private readonly TcpListener rpc;
        private readonly string url;
        /// <summary>
        /// Null until the form property is first read, and Dispose only disposes the window when it
        /// was set.
        /// </summary>
        private MainForm main;
        // What the user folder holds from an earlier session, written before the window opens.
        private Action stored;

        // The main window, opened on first use so a test can set the replies its start reads.
        private MainForm form
        {
            // OpenMainForm pumps messages for a second, so the first read of form in a test takes
            // at least that long.
            get { return main ?? (main = OpenMainForm(url, stored)); }
        }

        /// <summary>
        /// Both servers are listening before Service.Startup is handed the RPC port, and url is
        /// only used later, when the form property opens the window.
        /// </summary>
        public ContactsCompanyTests()
        {
            // Windows of earlier tests leave pool threads waiting on Invoke; the panels' queries need their own.
            ThreadPool.SetMinThreads(64, 64);
            http = new HttpListener();
            int port = FreePort();
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            new Thread(ServeHttp) { IsBackground = true }.Start();
            // Port 0 lets the system choose a free port; the chosen one is read back from
            // LocalEndpoint and passed to Service.Startup.
            rpc = new TcpListener(IPAddress.Loopback, 0);
            rpc.Start();
            new Thread(ServeRpc) { IsBackground = true }.Start();
            // A false result from Startup fails the test before its body runs; the last two
            // arguments point Service at the loopback RPC server.
            Assert.True(Service.Startup(Service.OnConnected, Service.OnAuthed, Service.OnMessage, Service.OnAck, true, "127.0.0.1", ((IPEndPoint)rpc.LocalEndpoint).Port));
            // url has no trailing slash; tests append paths that start with '/', such as the
            // avatar path in OwnInfoIsReadAtStartAndShownOnMyCard.
            url = "http://127.0.0.1:" + port;
        }

        public void Dispose()
        {
            if (main != null)
            {
                // Let the replies still on their way reach the window before it goes.
                WaitFor(() => false, 1);
                main.Dispose();
            }
            // The HTTP listener stays: the window's address-book chain asks again at once on an empty
            // reply (MainForm.CallBackAdressBookUpdateUI), so a refused connection would keep it asking for the rest of the run.
            rpc.Stop();
        }

        /// <summary>
        /// Finds a free loopback port by binding port 0, reading the port the system assigned and
        /// releasing it, since an HttpListener prefix needs an explicit port.
        /// </summary>
        private static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private void ServeHttp()
        {
            // Serves one request per pass until the listener stops; GetContext then throws and the
            // thread returns.
            while (http.IsListening)
            {
                HttpListenerContext c;
                try { c = http.GetContext(); } catch { return; }
                string body = new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd();
                string path = c.Request.Url.AbsolutePath;
                // A body starting with '{' is kept parsed; any other body is kept with the URL's
                // query string as one 'query' value, so such requests have no key field and fall
                // through to the path's own reply.
                lock (asked) { asked[path] = body.StartsWith("{") ? JObject.Parse(body) : new JObject { ["query"] = c.Request.Url.Query + body }; }
                string reply;
                lock (replies)
                {
                    // A reply kept for one key or parent (getMemberByKey, queryDeptByApp) goes before the path's own.
                    string key;
                    lock (asked) { key = (string)(asked[path]["key"] ?? asked[path]["parentId"]); }
                    // Example: a getMemberByKey request with key 100002 first tries the reply
                    // stored under its path plus '#100002', then the bare path, and with neither
                    // set gets the default reply whose state is 1.
                    if (!replies.TryGetValue(path + "#" + key, out reply) && !replies.TryGetValue(path, out reply)) reply = "{\"state\":\"1\",\"info\":\"no\"}";
                }
                byte[] b = Encoding.UTF8.GetBytes(reply);
                // A path ending in .png always gets a blank 8 by 8 PNG instead of the text reply,
                // so avatar downloads receive a real image.
                if (path.EndsWith(".png"))
                {
                    MemoryStream png = new MemoryStream();
                    new System.Drawing.Bitmap(8, 8).Save(png, System.Drawing.Imaging.ImageFormat.Png);
                    b = png.ToArray();
                }
                c.Response.OutputStream.Write(b, 0, b.Length);
                // Close sends and ends the response, so the client's read completes.
                c.Response.Close();
            }
        }

        // Greets, then keeps each request frame; answers none (the client's time-out handling is not tested here).
        private void ServeRpc()
        {
            // Only one client is accepted for the whole test. If the listener is stopped first,
            // the pending accept throws, and the empty catch ends the thread quietly.
            try
            {
                using (TcpClient c = rpc.AcceptTcpClient())
                {
                    NetworkStream s = c.GetStream();
                    // Frames are newline-terminated JSON lines; the encoder writes no byte-order
                    // mark, so the first greeting starts with '{', and AutoFlush sends each
                    // greeting as soon as it is written.
                    StreamWriter w = new StreamWriter(s, new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true };
                    StreamReader r = new StreamReader(s, Encoding.UTF8);
                    w.WriteLine("{\"kind\":\"connected\"}");
                    w.WriteLine("{\"kind\":\"authed\"}");
                    string line;
                    while ((line = r.ReadLine()) != null)
                    {
                        // Each frame is kept whole; its body field is itself a JSON string, which
                        // Sent parses a second time.
                        lock (sent) { sent.Add(JObject.Parse(line)); }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The order matters: the folder is prepared first, then stored writes into it, and only
        /// then is MainForm built, so the window's start reads that data.
        /// </summary>
        private static MainForm OpenMainForm(string url, Action stored)
        {
            string folder = MainFormTests.NewUserFolder("cc", url);
            if (stored != null) stored();
            MainForm form = new MainForm();
            form.Show();
            // One second of pumped messages lets the start-up handlers and their first replies run
            // before the test continues.
            WaitFor(() => false, 1);
            return form;
        }

        /// <summary>
        /// Checks done, then pumps the UI message loop and sleeps 20 ms, until done holds or the
        /// deadline passes, so handlers marshalled onto the test thread get to run. It returns
        /// quietly at the deadline and leaves the failure to the caller's assert; with done always
        /// false it just pumps for the given seconds.
        /// </summary>
        internal static void WaitFor(Func<bool> done, int seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Reads a field by name from the runtime type or the first base type that declares it,
        /// public or not, instance or static, and throws MissingFieldException when no type in the
        /// chain has it.
        /// </summary>
        internal static object Get(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        private static void Set(object o, string name, object value)
        {
            // Unlike Get, this looks only at the runtime type itself and only at instance fields.
            o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);
        }

        private static object Call(object o, string name, params object[] args)
        {
            // Invokes the first instance method, public or not, whose name and parameter count
            // match; the handlers called here take a sender, passed as null or the control, and
            // event args.
            return o.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args);
        }

        /// <summary>
        /// One left click at (1,1), handed to mouse handlers that check which button was pressed.
        /// </summary>
        private static readonly MouseEventArgs LeftClick = new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0);

        private JObject Sent(string method)
        {
            JObject frame = null;
            // Waits up to five seconds and takes the newest frame naming this method, so a method
            // sent twice in one test yields its latest body.
            WaitFor(() => { lock (sent) { frame = sent.LastOrDefault(f => (string)f["method"] == method); } return frame != null; }, 5);
            Assert.NotNull(frame);
            return JObject.Parse((string)frame["body"]);
        }

        private void Reply(string path, string json)
        {
            // Replaces any earlier reply for the key, and only requests that arrive afterwards see
            // it, which is why tests set replies before they read form.
            lock (replies) { replies[path] = json; }
        }

        private static int Rows(string sql)
        {
            System.Data.DataTable table;
            // The query runs against Func.database, the store the window itself writes to, and
            // callers build the SQL by concatenation.
            Func.database.ExecuteQuery(sql, null, out table);
            return table.Rows.Count;
        }

        private static ClickItemEventArgs Item(ClickType type, string id, string name)
        {
            // The list handlers read the click's type and the EnterpriseInfo, whose pubActId and
            // pubActName carry the row's id and name.
            ClickItemEventArgs e = new ClickItemEventArgs();
            e.Type = type;
            e.EnterInfo = new EnterpriseInfo();
            e.EnterInfo.pubActId = id;
            e.EnterInfo.pubActName = name;
            return e;
        }

        /// <summary>
        /// Two members, ids 100002 and 100003, both marked as friends; tests wait for the window's
        /// friend list and the picker to hold exactly these two.
        /// </summary>
        private const string TwoFriends = "{\"state\":\"0\",\"params\":{\"resultList\":[" +
            "{\"memId\":\"100002\",\"name\":\"张三\",\"isFriend\":\"1\"},{\"memId\":\"100003\",\"name\":\"李四\",\"isFriend\":\"1\"}]}}";

        // The picker's Load shows the friends once their query answers.
        private static void ShowFriends(BuildGroup build)
        {
            // Only the count of the picker's CurrentItemId map is checked; once it reaches 2, both
            // friends from TwoFriends have been loaded.
            WaitFor(() => ((Dictionary<string, bool>)Get(build, "CurrentItemId")).Count == 2);
        }

        /// <summary>
        /// The reply is set before form is first read, so the window's start-up friend query
        /// receives the two friends.
        /// </summary>
        [Fact]
        public void CreateGroupFromMyGroupsSendsTheChosenFriends()
        {
            Reply("/memberProxy/zb/api/friend/getMyContacts", TwoFriends);
            // The main window reads the friends at its start.
            WaitFor(() => ((List<Func.MyFriendInfo>)Get(form, "MyFriend")).Count == 2);
            // Opens the MyGroup panel on the right; its label2 click fills the window's controlQun
            // picker with the create-group title.
            Call(form, "ConstructRightPanelControl", MainForm.PanelName.MyGroup, 1);
            MyGroup groups = (MyGroup)MainForm.RightPanelForm[MainForm.PanelName.MyGroup];
            Call(groups, "label2_MouseClick", null, LeftClick);
            BuildGroup build = (BuildGroup)Get(form, "controlQun");
            Assert.Equal("创建群聊", ((Label)Get(build, "labeltitle")).Text);
            ShowFriends(build);
            Call(build, "ClickItem", null, Item(ClickType.UserItem, "100002", "张三"));
            Call(build, "ClickItem", null, Item(ClickType.UserItem, "100003", "李四"));
            // Sending puts both picks into one GroupApp.addGroupMember frame, and friIds joins the
            // ids with '|' in the order they were ticked.
            Call(build, "panelsend_MouseUp", null, LeftClick);

            JObject body = Sent("GroupApp.addGroupMember");
            Assert.Equal("0", (string)body["groupId"]);
            Assert.Equal("100002|100003", (string)body["friIds"]);
            Assert.Equal("tok", (string)body["token"]);
        }

        // A member of a group with more members than the user has friends, ticked in the picker's 群聊 view, stays
        // ticked once a search is cleared.
        [Fact]
        public void PickedGroupMemberStaysTickedWhenTheSearchIsCleared()
        {
            Reply("/memberProxy/zb/api/friend/getMyContacts", TwoFriends);
            Reply("/memberProxy/zb/api/friend/allGroups", "{\"state\":\"0\",\"params\":{\"resultList\":[{\"groupId\":\"300001\",\"groupName\":\"项目组\",\"type\":\"0\"}]}}");
            // The group lists three members, one of them (100004) not among the two friends, so
            // that member's row only exists inside the group view.
            Reply("/memberProxy/zb/api/friend/myGroupFriends/300001/100001", "{\"state\":\"0\",\"params\":{\"resultList\":[" +
                "{\"memId\":\"100002\",\"name\":\"张三\"},{\"memId\":\"100003\",\"name\":\"李四\"},{\"memId\":\"100004\",\"name\":\"王五\"}]}}");
            WaitFor(() => ((List<Func.MyFriendInfo>)Get(form, "MyFriend")).Count == 2);
            Call(form, "ConstructRightPanelControl", MainForm.PanelName.MyGroup, 1);
            Call((MyGroup)MainForm.RightPanelForm[MainForm.PanelName.MyGroup], "label2_MouseClick", null, LeftClick);
            BuildGroup build = (BuildGroup)Get(form, "controlQun");
            ShowFriends(build);
            // 群聊, the second row of the picker's combo box
            Control combo = (Control)Get(build, "companyCombox1");
            AccountJobsTests.Raise((Control)Get(combo, "labelAreaCode"), "OnMouseUp", LeftClick);
            _ChatPanel.PhoneCombox.PhoneCombox names = (_ChatPanel.PhoneCombox.PhoneCombox)Get(Get(combo, "ss"), "phoneCombox1");
            names.Refresh();
            // The pointer lands halfway down the second row: with a row height of 30, y is 30 * 3
            // / 2 = 45, between 30 and 60, so the click that follows picks the second entry.
            AccountJobsTests.Raise(names, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 10, names.GetListHeight() * 3 / 2, 0));
            AccountJobsTests.Raise(names, "OnClick", EventArgs.Empty);
            ChatListBox list = (ChatListBox)Get(build, "chatListBox1");
            // Clicking the group row shows its members in the same list; the lookup after it finds
            // the third member's row before that member is ticked.
            ListClickTests.ClickRow(list, ListClickTests.Row(list, "项目组"));
            ListClickTests.Row(list, "100004");
            Call(build, "ClickItem", null, Item(ClickType.UserItem, "100004", "王五"));

            ((TextBox)Get(build, "textBoxsearch")).Text = "王";
            // The search text narrows the list, then qingchu clears the search; the assert reads
            // the member's row again after that.
            AccountJobsTests.Raise((Control)Get(build, "qingchu"), "OnMouseClick", LeftClick);

            Assert.Equal(4, ListClickTests.Row(list, "100004").Selectedstate);
        }

        [Fact]
        public void IgnoringAFriendRequestDropsItFromTheChatListAndTheStore()
        {
            // A friend-request push from sender 100020 to user 100001; its msgId is the value the
            // chat entry then keeps in addfriendmsgid.
            string push = "{\"state\":\"0\",\"params\":{\"msgs\":{\"msgId\":\"2026-12-13 10:00:00.000\",\"msgType\":\"0\",\"sender\":\"100020\"," +
                "\"recver\":\"100001\",\"name\":\"李四\",\"content\":\"我是李四\",\"standby1Type\":\"21\",\"ndisturb\":\"0\"}}}";
            // UpdateNewMessage takes the message as its UTF-8 bytes, written as decimal numbers
            // joined by commas.
            form.UpdateNewMessage("NewMessage", string.Join(",", Encoding.UTF8.GetBytes(push)));
            var chats = (List<XmlHelper.CommonlyFriend>)Get(form, "CommonlyFriend");
            // The push adds both a chat-list entry and a stored row of ChatType 5; the wait is on
            // the entry, and the row is counted after it.
            WaitFor(() => chats.Any(c => c.id == "100020" && c.addfriendmsgid == "2026-12-13 10:00:00.000"));
            Assert.Equal(1, Rows("select * from " + Func.GroupAndPersonInfoTabelName + " where MemidOrGroupID='100020' and ChatType='5'"));

            // The chat's accept/ignore bar hands the ignore to the main window.
            FriendChat chat = (FriendChat)MainForm.RightPanelForm[MainForm.PanelName.FriendChat];
            // memid names the chat the bar belongs to; with it set, the ignore applies to sender
            // 100020.
            Set(chat, "memid", "100020");
            Call(chat, "HandelClickMore", null, new About.ClickMoreItemEventArgs(About.ClickMoreType.IngoreAddFriend, false));

            Assert.DoesNotContain(chats, c => c.id == "100020");
            Assert.Equal(0, Rows("select * from " + Func.GroupAndPersonInfoTabelName + " where MemidOrGroupID='100020' and ChatType='5'"));
        }

        private static T OpenForm<T>() where T : Form
        {
            T found = null;
            // The lambda keeps the first open, undisposed form of type T, so the caller gets the
            // same instance the wait found.
            WaitFor(() => (found = Application.OpenForms.OfType<T>().FirstOrDefault(f => !f.IsDisposed)) != null);
            Assert.NotNull(found);
            return found;
        }

        [Fact]
        public void PersonCardEditsTheFriendAndAsksToAddOrDeleteIt()
        {
            // Kept under '#100002', so only a lookup of that member gets this reply; its p field,
            // 200001, is the company the card then asks about.
            Reply("/memberProxy/zb/api/friend/getMemberByKey#100002", "{\"error\":\"0\",\"result\":[{\"memId\":\"100002\",\"name\":\"张三\"," +
                "\"phone\":\"13800000002\",\"isFriend\":\"1\",\"p\":\"200001\",\"s\":\"1\",\"sp\":\"0\",\"pname\":\"示例科技\"}]}");
            Reply("/webPP/api/cloud/colleagePhone/FindByMemId", "{\"state\":\"0\",\"params\":{\"resultList\":[{\"name\":\"张三\"," +
                "\"deptName\":\"示例科技\",\"tdeptName\":[\"研发部\"],\"jobLevel\":\"工程师\"}]}}");
            Call(form, "HandelClickMore", null, new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryPersonInfoAndShowCard) { memid = "100002" });
            FriendPersonCard card = OpenForm<FriendPersonCard>();
            Assert.Equal("100002", (string)asked["/memberProxy/zb/api/friend/getMemberByKey"]["key"]);
            // The colleague query carries ppId as a number, 200001, matching the p value of the
            // member reply.
            Assert.Equal(200001, (int)asked["/webPP/api/cloud/colleagePhone/FindByMemId"]["ppId"]);

            // The first click on the edit picture opens the note for editing; the second saves it
            // and sends editNoteName with the new note.
            Call(card, "pictureBoxxiugai_MouseUp", null, LeftClick);
            ((TextBox)Get(card, "textBoxbeuizhu")).Text = "老张";
            Call(card, "pictureBoxxiugai_MouseUp", null, LeftClick);
            // The method name is matched exactly as it stands, leading space included.
            JObject note = Sent(" FriendsEditApp.editNoteName");
            Assert.Equal("100002", (string)note["friId"]);
            Assert.Equal("老张", (string)note["name"]);

            // The special-attention picture toggles: the first click sends specialAttent, the
            // second specialUnAttent.
            Call(card, "pictureBoxtebie_MouseUp", null, LeftClick);
            Assert.Equal("100002", (string)Sent("FriendsEditApp.specialAttent")["friId"]);
            Call(card, "pictureBoxtebie_MouseUp", null, LeftClick);
            Assert.Equal("100002", (string)Sent("FriendsEditApp.specialUnAttent")["friId"]);

            // Delete asks first; the test confirms the question once it is up.
            System.Windows.Forms.Timer confirm = new System.Windows.Forms.Timer { Interval = 200 };
            // Polls every 200 ms for the question and stops once it has clicked its OK, so it
            // answers a single question.
            confirm.Tick += delegate
            {
                CommonTiShiKuang ask = Application.OpenForms.OfType<CommonTiShiKuang>().FirstOrDefault();
                if (ask != null) { confirm.Stop(); Call(ask, "labelok_MouseUp", null, LeftClick); }
            };
            confirm.Start();
            // The timer was started before this click, so its ticks can run while the delete
            // handler is still waiting on the question.
            Call(card, "labeldeletefriend_MouseUp", null, LeftClick);
            Assert.Equal("100002", (string)Sent("FriendsEditApp.DeleteFriend")["friId"]);

            // Add opens the request, and send posts applyToFri with the request text and then
            // closes the card, as the last assert checks.
            Call(card, "labeladd_MouseUp", null, LeftClick);
            Call(card, "labelsend_MouseUp", null, LeftClick);
            JObject apply = Sent("AddFriendsApp.applyToFri");
            Assert.Equal("100002", (string)apply["friId"]);
            Assert.Equal("我是我", (string)apply["applyMsg"]);
            Assert.True(card.IsDisposed);
        }

        [Fact]
        public void OwnInfoIsReadAtStartAndShownOnMyCard()
        {
            // There is no '#' key here, so every getMemberByKey lookup gets the user's own record;
            // its avatar points at the listener's .png path, which returns a blank image.
            Reply("/memberProxy/zb/api/friend/getMemberByKey", "{\"error\":\"0\",\"result\":[{\"memId\":\"100001\",\"name\":\"王五\"," +
                "\"avatar\":\"" + url + "/img/100001.png\",\"isFriend\":\"0\",\"p\":\"0\"}]}");
            MainForm m = form;
            // The start stores the name in Func.PersonInfo and saves the avatar under
            // imagetemppath as 100001.jpg; both are waited for in one condition.
            WaitFor(() => Func.PersonInfo.name == "王五" && File.Exists(Path.Combine(Func.imagetemppath, "100001.jpg")));
            Assert.Equal("100001", (string)asked["/memberProxy/zb/api/friend/getMemberByKey"]["key"]);
            Assert.Equal("王五", Func.PersonInfo.name);
            Assert.True(File.Exists(Path.Combine(Func.imagetemppath, "100001.jpg")));

            // Viewing one's own info opens a FriendPersonCard whose nickname label carries the
            // name read at start.
            Call(m, "HandelClickMore", null, new About.ClickMoreItemEventArgs(About.ClickMoreType.ViewPersonalInfo, "", "", "100001", "王五", "", "", false, false, false, "", "", "0"));
            FriendPersonCard card = OpenForm<FriendPersonCard>();
            Assert.Equal("王五", ((Label)Get(card, "labelnickname")).Text);
            card.Dispose();
        }

        [Fact]
        public void CompanyModuleOpensInTheBuiltInBrowserWithItsAuthCode()
        {
            // The built-in browser: a script at its path that notes what it was started with.
            string folder = Path.Combine(Path.GetTempPath(), "chrome_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string started = Path.Combine(folder, "started.txt");
            Func.ChromeExePath = Path.Combine(folder, "CustomChrome.exe");
            // The script writes all its arguments to started.txt, so the command line the window
            // launches the browser with can be read back; chmod makes it runnable, which needs a
            // host with chmod and sh.
            File.WriteAllText(Func.ChromeExePath, "#!/bin/sh\necho \"$@\" > \"" + started + "\"\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Func.ChromeExePath).WaitForExit();
            // It needs the VC runtime: this machine has one whose uninstall entry stands in the registry.
            string code = "{" + Guid.NewGuid() + "}";
            string entry = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + code;
            // An empty key under the uninstall path, named by a fresh GUID, together with
            // VCRestributeVersion mapping orgchart to that GUID, lets the runtime check find an
            // entry.
            Microsoft.Win32.Registry.LocalMachine.CreateSubKey(entry).Close();
            Func.VCRestributeVersion["orgchart"] = code;
            Reply("/webPP/api/getAuthCode", "{\"state\":\"0\",\"params\":{\"authCode\":\"ac123\"}}");
            try
            {
                // One module whose address is url/app/device; the company is built with this
                // module list and state 2 before QuickEntry is shown.
                var module = new List<Func.ModuleResult> { new Func.ModuleResult("设备管理", "m1", null, false, url + "/app/device", "1") };
                Call(form, "ConstructRightPanelControl", MainForm.PanelName.QuickEntry, new XmlHelper.MyCommpany("200001", "示例科技", module, true, false, "") { state = 2 });
                QuickEntry quick = (QuickEntry)MainForm.RightPanelForm[MainForm.PanelName.QuickEntry];
                // An OpenUrl click asks getAuthCode for the company's code and starts the browser
                // with it appended, giving url/app/device?authcode=ac123.
                Call(quick, "HandleQuickEntryClick", null, new _ChatPanel.QuickEntryControl.QuickEntryClickArgs(_ChatPanel.QuickEntryControl.ModuleClickType.OpenUrl, url + "/app/device", "m1", 1, "设备管理"));

                WaitFor(() => File.Exists(started));
                Assert.Equal(200001, (int)asked["/webPP/api/getAuthCode"]["ppId"]);
                Assert.Equal(url + "/app/device?authcode=ac123", File.ReadAllText(started).Trim());
            }
            finally
            {
                // Both the map entry and the registry key are removed even when an assert fails,
                // so later tests do not find them.
                Func.VCRestributeVersion.Remove("orgchart");
                Microsoft.Win32.Registry.LocalMachine.DeleteSubKey(entry);
            }
        }

        /// <summary>
        /// Builds a queryDeptByApp reply from id and name pairs under one parent; isParentId is '1'
        /// only when the parent is the root -1. Example: Departments("1", "2", a, "3", b) gives
        /// departments 2 and 3, each with parentId 1 and isParentId 0.
        /// </summary>
        private static string Departments(string parent, params string[] idAndName)
        {
            var list = new JArray();
            for (int i = 0; i < idAndName.Length; i += 2)
            {
                list.Add(new JObject { ["id"] = idAndName[i], ["deptName"] = idAndName[i + 1], ["parentId"] = parent, ["managerId"] = "100003", ["managerName"] = "王强", ["memberCount"] = "1", ["isParentId"] = parent == "-1" ? "1" : "0" });
            }
            return new JObject { ["state"] = "0", ["params"] = new JObject { ["resultList"] = list } }.ToString();
        }

        [Fact]
        public void OrgChartShowsDepartmentsThenColleaguesAndTheirCard()
        {
            // Department replies are keyed by parentId: -1 answers the root with department 1, and
            // 1 answers with its two sub-departments.
            Reply("/contacts/general/tDept/queryDeptByApp#-1", Departments("-1", "1", "总经办"));
            Reply("/contacts/general/tDept/queryDeptByApp#1", Departments("1", "2", "研发部", "3", "售后部"));
            Reply("/contacts/general/tPubActColleague/queryListBySqlPageNoChildByRight", "{\"state\":\"0\",\"params\":{\"pageInfo\":{\"total\":1,\"list\":[" +
                "{\"memId\":\"100003\",\"name\":\"王强\",\"called\":\"王强\",\"phone\":\"13800000003\",\"deptId\":\"1\"}]}}}");
            Reply("/memberProxy/zb/api/friend/getMemberByKey#100003", "{\"error\":\"0\",\"result\":[{\"memId\":\"100003\",\"name\":\"王强\",\"isFriend\":\"1\",\"p\":\"200001\"}]}");
            Call(form, "ConstructRightPanelControl", MainForm.PanelName.CompanyStructure, null);
            CompanyStructure panel = (CompanyStructure)MainForm.RightPanelForm[MainForm.PanelName.CompanyStructure];
            // Sizing the panel and reading Handle creates its window handle before Init, since a
            // control needs a handle before Invoke can marshal work onto it.
            panel.Size = new System.Drawing.Size(600, 500);
            IntPtr handle = panel.Handle;
            ChatListBox list = (ChatListBox)Get(panel, "chatListBox1");

            panel.Init("200001", "示例科技");
            WaitFor(() => list.Items.Cast<ChatListItem>().Any(i => i.ID == "1"));
            // ppId arrives as a number, the 200001 passed to Init.
            Assert.Equal(200001, (int)asked["/contacts/general/tDept/queryDeptByApp"]["ppId"]);

            ClickItemEventArgs open = Item(ClickType.UserItem, "1", "总经办");
            // parentid -1 marks department 1 as a root entry being opened; the panel then lists
            // its sub-departments and its colleague together.
            open.parentid = "-1";
            Call(panel, "ClickItem", null, open);
            WaitFor(() => list.Items.Cast<ChatListItem>().Any(i => i.ID == "100003"));
            var shown = list.Items.Cast<ChatListItem>().Select(i => i.ID).ToList();
            Assert.Contains("2", shown);
            Assert.Contains("3", shown);
            Assert.Contains("100003", shown);
            // The colleague query names the opened department by its id, 1, sent as a number.
            Assert.Equal(1, (int)asked["/contacts/general/tPubActColleague/queryListBySqlPageNoChildByRight"]["deptId"]);

            Call(panel, "ClickItem", null, Item(ClickType.UserItem, "100003", "王强"));
            FriendPersonCard card = OpenForm<FriendPersonCard>();
            Assert.Equal("王强", ((Label)Get(card, "labelnickname")).Text);
            card.Dispose();
        }

        [Fact]
        public void SharingTheCompanyCardSendsItToTheChosenFriend()
        {
            Reply("/memberProxy/zb/api/friend/getMyContacts", TwoFriends);
            WaitFor(() => ((List<Func.MyFriendInfo>)Get(form, "MyFriend")).Count == 2);
            // The company profile's share button (分享企业名片) opens the picker of 邀请同事.
            EnterpriseProfile profile = (EnterpriseProfile)MainForm.RightPanelForm[MainForm.PanelName.EnterpriseProfile];
            // Init gives the profile the card data the shared message later carries: id, name,
            // avatar and state 1.
            profile.Init(new Func.EnterpriseCard { pubActId = "200001", pubActName = "示例科技", avatar = "logo.png", state = 1 });
            AccountJobsTests.Raise((Control)Get(profile, "pictureBoxfasongmingpian"), "OnMouseUp", LeftClick);
            BuildGroup build = (BuildGroup)Get(form, "controlQun");
            Assert.Equal("发送企业名片", ((Label)Get(build, "labeltitle")).Text);
            ShowFriends(build);
            Call(build, "ClickItem", null, Item(ClickType.UserItem, "100002", "张三"));
            Call(build, "panelsend_MouseUp", null, LeftClick);

            JObject message = Sent("MessageApp.ChatSendMsg");
            Assert.Equal("100002", (string)message["recver"]);
            // content is 'card=' followed by the card's JSON; the prefix is cut off before
            // parsing.
            JObject card = JObject.Parse(((string)message["content"]).Substring("card=".Length));
            Assert.Equal("200001", (string)card["id"]);
            Assert.Equal("1", (string)card["iscloud"]);
            Assert.Equal("示例科技", (string)card["name"]);
            Assert.Equal("logo.png", (string)card["avatar"]);
        }

        // Confirms each arrears notice once it is up, and counts them.
        private static System.Windows.Forms.Timer ConfirmArrears(int[] shown)
        {
            // The one-element array lets the caller read the count the tick handler raises. Only
            // visible notices count, and each one is confirmed with its OK so that the next can
            // appear. The caller must stop the timer.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                QianFeiTiShiKuang notice = Application.OpenForms.OfType<QianFeiTiShiKuang>().FirstOrDefault(f => f.Visible);
                if (notice != null) { shown[0]++; Call(notice, "labelok_MouseUp", null, LeftClick); }
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void UnpaidCompanyShowsTheArrearsNoticeAndHidesItsModules()
        {
            // The company-list reply lets the start store company 200001 among the followed
            // companies, which the first wait checks.
            Reply("/contacts/general/tCompany/queryListBySqlForAll", "{\"state\":\"0\",\"params\":{\"resultList\":[{\"pubActId\":\"200001\",\"pubActName\":\"示例科技\",\"companyName\":\"示例科技\"}]}}");
            // The billing stand-in answers unpaid.
            Reply("/webPP/api/cloud/module/FindPayLast", "{\"state\":\"0\",\"params\":{\"isUse\":\"0\"}}");
            MainForm m = form;
            WaitFor(() => Rows("select * from " + Func.MyConcerdCompanyTabelName + " where pubActId='200001'") == 1);
            // Func.Mylistitem is set to this company with full payment and module status 2, the
            // state the arrears check then changes.
            Func.Mylistitem.pubActId = "200001";
            Func.Mylistitem.pubActName = "示例科技";
            Func.Mylistitem.FullAmount = true;
            Func.Mylistitem.ModuleStatus = 2;
            int[] shown = { 0 };
            System.Windows.Forms.Timer confirm = ConfirmArrears(shown);
            try
            {
                // The company's module refresh asks for its payment.
                Call(m, "HandelClickMore", null, new About.ClickMoreItemEventArgs(About.ClickMoreType.ModuleRefresh) { companyid = "200001", companyname = "示例科技" });
                WaitFor(() => shown[0] == 1);
                Assert.Equal(1, shown[0]);
                Assert.Equal("200001", (string)asked["/webPP/api/cloud/module/FindPayLast"]["ppId"]);
                // The unpaid answer clears FullAmount both in memory and in the stored row, where
                // it becomes '0'.
                Assert.False(Func.Mylistitem.FullAmount);
                Assert.Equal(1, Rows("select * from " + Func.MyConcerdCompanyTabelName + " where pubActId='200001' and FullAmount='0'"));

                // My enterprise tab: the notice again, and the modules panel in its arrears state.
                Call(m, "pictureBoxwode_MouseClick", Get(m, "pictureBoxwode"), LeftClick);
                // Opening the my-enterprise tab shows the notice a second time, so the count
                // reaches 2.
                WaitFor(() => shown[0] == 2);
                Assert.Equal(2, shown[0]);
                QuickEntry quick = (QuickEntry)MainForm.RightPanelForm[MainForm.PanelName.QuickEntry];
                Assert.Equal("QianFei", Get(quick, "UIState").ToString());
            }
            finally { confirm.Stop(); }
        }

        // A common company whose billing reply has an empty usage flag: the start's module step moves on to the special follows.
        [Fact]
        public void CompanyWithAnEmptyUsageFlagLetsTheStartGoOnToTheSpecialFollows()
        {
            Reply("/contacts/general/tCompany/queryListBySqlForAll", "{\"state\":\"0\",\"params\":{\"resultList\":[{\"pubActId\":\"200001\",\"pubActName\":\"示例科技\",\"companyName\":\"示例科技\"}]}}");
            Reply("/webPP/api/cloud/module/FindPayLast", "{\"state\":\"0\",\"params\":{\"isUse\":\"\"}}");
            // stored runs before the window is built, so the company is already a common one with
            // a last message when the start's module step runs.
            stored = () =>
            {
                XmlHelper4.InsertNewConcerd(Func.database, Func.MyConcerdCompanyTabelName, "200001", "示例科技", "", "");
                XmlHelper4.UpdateCommlyCompanyNode(Func.database, Func.MyConcerdCompanyTabelName, "200001", "客服:你好", "2026-12-13 09:00:00.000");
            };
            MainForm m = form;
            // The special-follows request shows that the start got past the module step; asked is
            // read under its lock because ServeHttp writes it from its own thread.
            WaitFor(() => { lock (asked) { return asked.ContainsKey("/memberProxy/zb/api/friend/allSpecialAttent"); } });
            lock (asked)
            {
                Assert.Equal("200001", (string)asked["/webPP/api/cloud/module/FindPayLast"]["ppId"]);
                Assert.True(asked.ContainsKey("/memberProxy/zb/api/friend/allSpecialAttent"));
            }
        }

        /// <summary>
        /// Builds a company search reply of count entries with ids 210000 + i; Companies(20, 3)
        /// gives 210020, 210021 and 210022.
        /// </summary>
        private static string Companies(int first, int count)
        {
            var list = new JArray();
            for (int i = first; i < first + count; i++)
            {
                list.Add(new JObject { ["pubActId"] = (210000 + i).ToString(), ["pubActName"] = "示例" + i });
            }
            return new JObject { ["state"] = "0", ["params"] = new JObject { ["resultList"] = list } }.ToString();
        }

        [Fact]
        public void BusinessCircleListsMyCompaniesAndTheSearchBoxFindsCloudCompanies()
        {
            Reply("/contacts/general/tCompany/queryListBySqlForAll", "{\"state\":\"0\",\"params\":{\"resultList\":[{\"pubActId\":\"200001\",\"pubActName\":\"示例科技\",\"companyName\":\"示例科技\"}]}}");
            // A company talked with last session is a common one.
            stored = () =>
            {
                XmlHelper4.InsertNewConcerd(Func.database, Func.MyConcerdCompanyTabelName, "200001", "示例科技", "", "");
                XmlHelper4.UpdateCommlyCompanyNode(Func.database, Func.MyConcerdCompanyTabelName, "200001", "客服:你好", "2026-12-13 09:00:00.000");
            };
            MainForm m = form;
            ChatListBox list = (ChatListBox)Get(m, "chatListBox1");

            // The common sub-tab's list is checked straight after the click, with no wait.
            Call(m, "pictureBoxchangyong_MouseClick", Get(m, "pictureBoxchangyong"), LeftClick);
            Assert.Contains(list.Items.Cast<ChatListItem>(), i => i.ID == "200001");

            // The "云" sub-tab, then a name typed in the search box and Enter.
            Call(m, "labelcloud_MouseClick", Get(m, "labelcloud"), LeftClick);
            // The search reply is set after the cloud tab is opened and before the search asks for
            // it.
            Reply("/webPP/api/pubAct/FindByName", Companies(0, 20));
            TextBox search = (TextBox)Get(m, "textBoxsearch");
            Call(m, "textBoxsearch_MouseClick", search, LeftClick);
            search.Text = "示例";
            // Enter starts the cloud search with the typed name and page 1, and the 20 results
            // fill the list.
            Call(m, "textBoxsearch_KeyDown", search, new KeyEventArgs(Keys.Enter));
            WaitFor(() => list.Items.Count == 20);
            Assert.Equal("210000", list.Items[0].ID);
            Assert.Equal("示例", (string)asked["/webPP/api/pubAct/FindByName"]["name"]);
            Assert.Equal(1, (int)asked["/webPP/api/pubAct/FindByName"]["page"]);

            // Scrolled to the end, the next page is added below.
            Reply("/webPP/api/pubAct/FindByName", Companies(20, 3));
            // ClickVScroll at the end of the list asks for page 2 and adds its 3 companies below
            // the first 20, making 23.
            Call(m, "ClickVScroll", list, new ClickItemEventArgs());
            WaitFor(() => list.Items.Count == 23);
            Assert.Equal(23, list.Items.Count);
            Assert.Equal(2, (int)asked["/webPP/api/pubAct/FindByName"]["page"]);

            // Back on the "常用" sub-tab the common companies are listed again.
            Call(m, "labelcommonly_MouseClick", Get(m, "labelcommonly"), LeftClick);
            WaitFor(() => list.Items.Count == 1);
            Assert.Equal("200001", list.Items[0].ID);
        }

        [Fact]
        public void NearbyAndGuessYouLikeListTheCompaniesFound()
        {
            // The window is opened before the place is set; the nearby query still carries it, as
            // the lat assert shows.
            MainForm m = form;
            // The place kept in the settings.
            Func.AutoLoginPara1.Lat = 29.61;
            Func.AutoLoginPara1.Lng = 106.50;
            Reply("/webPP/api/pubAct/getNearbyPubAct", "{\"state\":\"0\",\"params\":{\"resultList\":[{\"pubActId\":\"200001\",\"pubActName\":\"示例科技\",\"addr\":\"重庆\"}]}}");
            Reply("/webPP/api/cloud/provider/QueryProviderByTypeNameInterface", "{\"state\":\"0\",\"params\":{\"resultList\":[" +
                "{\"pubActId\":\"200002\",\"pubActName\":\"示例机械\"},{\"pubActId\":\"200003\",\"pubActName\":\"示例电子\"}]}}");

            foreach (string menu in new[] { "附近云企业", "猜你喜欢" })
            {
                // Both menus are opened as header rows of parent 0, with the menu name as the
                // row's name; each fills its own right panel, NearBy or Interest.
                ClickItemEventArgs open = Item(ClickType.产品或地区或行业选择表头, "", menu);
                open.parentid = "0";
                Call(m, "ClickItem", null, open);
            }
            NearCloudOrGuessInterset nearby = (NearCloudOrGuessInterset)MainForm.RightPanelForm[MainForm.PanelName.NearBy];
            NearCloudOrGuessInterset guess = (NearCloudOrGuessInterset)MainForm.RightPanelForm[MainForm.PanelName.Interest];
            ChatListBox near = (ChatListBox)Get(nearby, "chatListBox1");
            ChatListBox like = (ChatListBox)Get(guess, "chatListBox1");
            WaitFor(() => near.Items.Count == 1 && like.Items.Count == 2);

            Assert.Equal("200001", near.Items[0].ID);
            Assert.Equal(new[] { "200002", "200003" }, like.Items.Cast<ChatListItem>().Select(i => i.ID));
            Assert.Equal(29.61, (double)asked["/webPP/api/pubAct/getNearbyPubAct"]["lat"]);
            Assert.Equal("1", (string)asked["/webPP/api/cloud/provider/QueryProviderByTypeNameInterface"]["type"]);
        }

        [Fact]
        public void OpeningAnApprovalMarksItsNoticeRead()
        {
            const string msgId = "2026-12-13 09:30:00.000";
            // The stored latest-news row has this MsgId and a record in its first form; the first
            // assert checks it is there before anything is opened.
            stored = () => XmlHelper4.AddNewRecordToLatset(Func.LatestNews, Func.database, new XmlHelper4.LatestRecord("2", "200001", "示例科技", "0", "企业智能机器人",
                "[审批0;请假申请;张伟;2026-12-13;88;0;1]", "", "", msgId));
            MainForm m = form;
            Assert.Equal(1, Rows("select * from " + Func.LatestNews + " where MsgId='" + msgId + "' and Record like '[审批0;%'"));

            // The robot chat hands on the approval it opened, its record now "[审批3...".
            Call(m, "HandelClickMore", null, new About.ClickMoreItemEventArgs(About.ClickMoreType.OpenExamApproveDetail)
            {
                companyid = "200001", robotid = "0", time = msgId, submitcontent = "[审批3;请假申请;张伟;2026-12-13;88;0;1]"
            });

            // The record handed in with OpenExamApproveDetail has been written onto the row with
            // that MsgId, replacing its first form.
            Assert.Equal(1, Rows("select * from " + Func.LatestNews + " where MsgId='" + msgId + "' and Record like '[审批3;%'"));
        }
    }
}
