/*
 * Drives the client's list rows, tiles and pickers by calling their protected mouse and paint
 * handlers through Raise. It then checks the events a panel raised, the panel MainForm placed in
 * splitContainer1's right side, or the request the client sent. Each test instance starts an
 * HttpListener on a free port, served by a background thread: Reply keeps a body per path, and the
 * thread records each request body per path for Asked to read. OpenMainForm points a fresh user
 * folder at that server before building MainForm. Some tests use ChatSendTests.Server instead,
 * through the OpenMainForm overload that takes it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using _CUSTOM_CONTROLS;
using _CUSTOM_CONTROLS._ChatListBox;
using Newtonsoft.Json.Linq;
using solnotra;
using solnotra.RightPanel;
using Xunit;
using static SOLNOTRA.Tests.AccountJobsTests;
using static SOLNOTRA.Tests.ContactsCompanyTests;

namespace SOLNOTRA.Tests
{
    // Clicks on the rows of ChatListBox, raised as the list's own mouse events at a row's part (the row, its
    // head image, its button), and what the panel or the main window then does; the main window against a
    // small HTTP server that answers each path with the reply kept for it and keeps the requests it got.
    public class ListClickTests : IDisposable
    {
        /// <summary>
        /// Reply bodies keyed by absolute path. The test thread writes them and the serving thread
        /// reads them, so both sides lock the dictionary.
        /// </summary>
        private readonly Dictionary<string, string> replies = new Dictionary<string, string>();
        /// <summary>
        /// The latest request body per path. A second request to the same path replaces the first,
        /// so Asked sees only the last one.
        /// </summary>
        private readonly Dictionary<string, JObject> asked = new Dictionary<string, JObject>();
        private readonly HttpListener http = new HttpListener();
        private readonly string url;
        /// <summary>
        /// Set only by OpenMainForm, and Dispose disposes it only when set. Tests that build a
        /// panel on its own leave it null.
        /// </summary>
        private MainForm main;

        public ListClickTests()
        {
            // Raises the pool's minimum worker and IO thread counts to 64 each, so up to that many
            // pool threads start on demand rather than at the pool's slow injection rate.
            ThreadPool.SetMinThreads(64, 64);
            int port = RemoteControlTests.FreePort();
            // The base address handed to the client; the listener binds every host name on this
            // port.
            url = "http://127.0.0.1:" + port;
            // any host name: a download the code names at a fixed host comes here through the proxy a test sets
            http.Prefixes.Add("http://*:" + port + "/");
            // Listening starts before the serving thread does, so its first GetContext has a
            // started listener. The thread is a background thread, so it does not keep the process
            // alive after the tests.
            http.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            // The billing answers paid, as the stand-in does for a company its test-only call set paid.
            Reply("/webPP/api/cloud/module/FindPayLast", "{\"state\":\"0\",\"params\":{\"isUse\":\"1\"}}");
        }

        public void Dispose()
        {
            if (main != null)
            {
                // A wait on a condition that never holds, run before the window is disposed.
                WaitFor(() => false, 1);
                main.Dispose();
            }
        }

        /// <summary>
        /// Serves one request at a time while the listener runs. GetContext throws once the
        /// listener is stopped or closed, and that ends the loop.
        /// </summary>
        private void Serve()
        {
            while (http.IsListening)
            {
                HttpListenerContext c;
                try { c = http.GetContext(); } catch { return; }
                // The whole body is read first, so it can be recorded before the reply is chosen.
                string body = new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd();
                string path = c.Request.Url.AbsolutePath;
                // Only bodies that start with { are parsed. An empty body or a form post is
                // recorded as an empty JObject, so the parse cannot fail on it.
                lock (asked) { asked[path] = body.StartsWith("{") ? JObject.Parse(body) : new JObject(); }
                string reply;
                // A path with no kept reply gets state 1 with info no, unlike the state 0 that
                // every reply kept in this file carries.
                lock (replies) { if (!replies.TryGetValue(path, out reply)) reply = "{\"state\":\"1\",\"info\":\"no\"}"; }
                // Paths under /download/ are answered with the file of that name from the
                // downloads folder three levels above the test binaries. Substring(10) cuts off
                // the ten characters of /download/, so /download/x.exe reads x.exe. Every other
                // path gets its text reply as UTF-8.
                byte[] b = path.StartsWith("/download/") ? File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../stubs/SolnotraServer/bin/Debug/downloads", path.Substring(10))) : Encoding.UTF8.GetBytes(reply);
                // The length is set before writing, so the response goes out with a Content-Length
                // rather than chunked.
                c.Response.ContentLength64 = b.Length;
                c.Response.OutputStream.Write(b, 0, b.Length);
                c.Response.Close();
            }
        }

        private void Reply(string path, string json)
        {
            lock (replies) { replies[path] = json; }
        }

        /// <summary>
        /// Waits until the client has sent a request to the path, then returns the body last
        /// recorded for it. The assertion fails the test when none arrived during the wait.
        /// </summary>
        private JObject Asked(string path)
        {
            JObject got = null;
            // got is assigned inside the condition, so after the wait it holds what the last check
            // found.
            WaitFor(() => { lock (asked) { asked.TryGetValue(path, out got); } return got != null; });
            Assert.NotNull(got);
            return got;
        }

        /// <summary>
        /// Builds a state 0 reply whose resultList comes from the arguments read in threes: id,
        /// name, isAttent. The name fills both pubActName and companyName. For example, (200001,
        /// 示例科技, 1) gives one entry with pubActId 200001 and isAttent 1. The number of arguments
        /// must be a multiple of three.
        /// </summary>
        private static string Companies(params string[] idNameAttent)
        {
            var list = new JArray();
            for (int i = 0; i < idNameAttent.Length; i += 3)
            {
                list.Add(new JObject { ["pubActId"] = idNameAttent[i], ["pubActName"] = idNameAttent[i + 1], ["companyName"] = idNameAttent[i + 1], ["isAttent"] = idNameAttent[i + 2] });
            }
            return new JObject { ["state"] = "0", ["params"] = new JObject { ["resultList"] = list } }.ToString();
        }

        // The main window of member 100001 on a fresh user folder, the companies of the reply kept for its start.
        private MainForm OpenMainForm()
        {
            // The folder is prepared with url before the window is built, and main is kept so
            // Dispose can release the window.
            MainFormTests.NewUserFolder("list", url);
            main = new MainForm();
            main.Show();
            WaitFor(() => false, 1);
            return main;
        }

        // A left click of the user on a control: the mouse goes down and up over it.
        internal static void Click(Control c)
        {
            // The point (5, 5) is inside any control more than five pixels wide and high. Down, up
            // and click share the same left-button arguments.
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
            Raise(c, "OnMouseDown", e);
            Raise(c, "OnMouseUp", e);
            Raise(c, "OnMouseClick", e);
        }

        /// <summary>
        /// Which spot of a row ClickRow aims at.
        /// </summary>
        internal enum Part { Row, Head, Button }

        // Moves onto the row's part, presses and lets go, as the mouse does on the list.
        internal static void ClickRow(ChatListBox list, ChatListItem item, Part part = Part.Row)
        {
            // Each click starts with a move to (1, 1), so even a row already under the pointer
            // from an earlier click gets a fresh move onto it.
            Raise(list, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 1, 1, 0));
            Rectangle r = item.Bounds;
            // Row aims at the middle of the item's bounds. Bounds of (0, 60, 250, 60) give the
            // point (125, 90).
            Point p = new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
            if (part == Part.Head)
            {
                // Head aims at x 29, which is 10 plus 19 from the list's left edge whatever the
                // row's X, at the row's vertical middle.
                p = new Point(10 + 19, r.Y + r.Height / 2);
            }
            else if (part == Part.Button)
            {
                // Button aims one pixel inside a right margin of 10, at the top edge of the click
                // image centred in the row. The image height is capped at the row height less 4.
                // For a row at Y 60, Right 250 and height 60, with a 24-high image, h is 24 and
                // the point is (239, 78).
                int h = Math.Min(item.ImageClick.Height, r.Height - 4);
                p = new Point(r.Right - 10 - 1, r.Y + (r.Height - h) / 2);
            }
            // Down and up are raised at the same point as the last move, so the list treats the
            // press as landing on the hovered part.
            Raise(list, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
            Raise(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
            Raise(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
        }

        /// <summary>
        /// Finds a list item by ID or by Text, retrying through WaitFor until one appears. When
        /// several match, the first in list order is taken.
        /// </summary>
        internal static ChatListItem Row(ChatListBox list, string idOrText)
        {
            ChatListItem found = null;
            // found is assigned inside the condition, so it holds the match from the check that
            // succeeded.
            WaitFor(() => (found = list.Items.Cast<ChatListItem>().FirstOrDefault(i => i.ID == idOrText || i.Text == idOrText)) != null);
            Assert.NotNull(found);
            return found;
        }

        /// <summary>
        /// Reads what MainForm shows on the right: the first control of splitContainer1's second
        /// panel, or null when that panel is empty.
        /// </summary>
        private static Control Shown(MainForm m)
        {
            SplitContainer split = (SplitContainer)Get(m, "splitContainer1");
            return split.Panel2.Controls.Count > 0 ? split.Panel2.Controls[0] : null;
        }

        [Fact]
        public void FriendRowHeadAndSearchRowAskForThePersonsCard()
        {
            // One friend, 100002. The search typed later asks for 100004, which is not among the
            // friends, so that row can only come from the search.
            var friends = new List<Func.MyFriendInfo> { new Func.MyFriendInfo("", "", "100002", "张三", "", "1", true, false, false, "", "", "0") };
            MyFriend panel = new MyFriend(friends, 1);
            ChatListBox list = (ChatListBox)Get(panel, "chatListBox1");
            var got = new List<About.ClickMoreItemEventArgs>();
            panel.ClickSend += delegate (object sender, About.ClickMoreItemEventArgs e) { got.Add(e); };

            // The row body and its head are clicked separately. Both must raise
            // QueryPersonInfoAndShowCard with the row's id.
            ClickRow(list, Row(list, "100002"));
            ClickRow(list, Row(list, "100002"), Part.Head);
            ((TextBox)Get(panel, "textBoxsearch")).Text = "100004";
            // Typing 100004 into the search box makes the list show a row with that ID, and its
            // click asks for that person's card.
            ClickRow(list, Row(list, "100004"));

            // The order matters: the events must arrive in click order.
            Assert.Equal(new[] { "100002", "100002", "100004" }, got.Select(e => e.memid));
            Assert.All(got, e => Assert.Equal(About.ClickMoreType.QueryPersonInfoAndShowCard, e.ClickType));
        }

        [Fact]
        public void GroupRowOpensTheGroupChat()
        {
            MyGroup panel = new MyGroup(new List<Func.GroupInfo> { new Func.GroupInfo("300001", "项目组") }, 1);
            ChatListBox list = (ChatListBox)Get(panel, "chatListBox1");
            About.ClickMoreItemEventArgs got = null;
            panel.ClickSend += delegate (object sender, About.ClickMoreItemEventArgs e) { got = e; };

            ClickRow(list, Row(list, "300001"));

            // The group's id arrives in companyid, not in memid, with IsQun set.
            Assert.Equal(About.ClickMoreType.SendMessage, got.ClickType);
            Assert.True(got.IsQun);
            Assert.Equal("300001", got.companyid);
        }

        [Fact]
        public void NewFriendButtonAgreesAndTheSearchRowAsksForThePersonsCard()
        {
            // One request in canagree state. Its fifth argument must come back as personinfo.msgid
            // when the request is agreed to.
            var requests = new List<Func.NewFriendInfo>
            {
                new Func.NewFriendInfo(ChatListItem.NewFriendStatus.canagree, "张三", "100002", "我是张三", "2024-01-01 10:00:00.000", "2024-01-01"),
            };
            NewFriend2 panel = new NewFriend2(requests);
            panel.Init(requests);
            ChatListBox list = (ChatListBox)Get(panel, "chatListBox1");
            var got = new List<About.ClickMoreItemEventArgs>();
            panel.ClickSend += delegate (object sender, About.ClickMoreItemEventArgs e) { got.Add(e); };

            // Only the row's button raises AgreeAddFriend. The search row below is clicked on its
            // body.
            ClickRow(list, Row(list, "100002"), Part.Button);
            ((TextBox)Get(panel, "textBoxsearch")).Text = "100004";
            ClickRow(list, Row(list, "100004"));

            // got[0] comes from the button click and got[1] from the search row.
            Assert.Equal(About.ClickMoreType.AgreeAddFriend, got[0].ClickType);
            Assert.Equal("100002", got[0].personinfo.memId);
            Assert.Equal("2024-01-01 10:00:00.000", got[0].personinfo.msgid);
            Assert.Equal(About.ClickMoreType.QueryPersonInfoAndShowCard, got[1].ClickType);
            Assert.Equal("100004", got[1].memid);
        }

        [Fact]
        public void CloudMenuRowsOpenTheirSearches()
        {
            // The cloud menu's product types. The row 工业设备 clicked below comes from this reply.
            Reply("/webPP/api/cloud/provider/QueryProviderTypeByMenIdInterface", "{\"state\":\"0\",\"params\":{\"resultList\":[{\"id\":\"工业设备\",\"name\":\"工业设备\"}]}}");
            MainForm m = OpenMainForm();
            ChatListBox list = (ChatListBox)Get(m, "chatListBox1");

            // 业务圈 → 云企业库: the common menu comes in under 猜你喜欢 and 附近云企业.
            Click((Control)Get(m, "pictureBoxchangyong"));
            // pictureBoxchangyong selects the 业务圈 tab before labelcloud opens its 云企业库 list, and
            // this fills chatListBox1 with the cloud menu.
            Click((Control)Get(m, "labelcloud"));
            ClickRow(list, Row(list, "工业设备"));
            // RightPanelForm keeps one panel per PanelName, so Assert.Same checks that this very
            // instance was placed on the right.
            Assert.Same(MainForm.RightPanelForm[MainForm.PanelName.ProductClassifySearch], Shown(m));
            ClickRow(list, Row(list, "附近云企业"));
            Assert.Same(MainForm.RightPanelForm[MainForm.PanelName.NearBy], Shown(m));
            ClickRow(list, Row(list, "按产品"));
            Assert.Same(MainForm.RightPanelForm[MainForm.PanelName.SearchByProduct], Shown(m));

            // The 云 tab's menu.
            Click((Control)Get(m, "pictureBoxyun"));
            // The same list control now holds the 云 tab's rows, so 按行业 is looked up in it again.
            ClickRow(list, Row(list, "按行业"));
            Assert.Same(MainForm.RightPanelForm[MainForm.PanelName.SearchByIndustry], Shown(m));
        }

        // 业务圈 → 云企业库 → 附近云企业 with no place kept: the place of this machine's address is asked, kept, and the
        // companies near it are asked for and listed.
        [Fact]
        public void NearbyCompaniesAreTheOnesNearThePlaceOfThisAddress()
        {
            // The place of the address is 29.60, 106.52. Both numbers must reach the nearby
            // request and AutoLoginPara1.
            Reply("/location/ip", "{\"state\":\"0\",\"params\":{\"lat\":\"29.60\",\"lng\":\"106.52\",\"area\":\"重庆市渝北区\"}}");
            Reply("/webPP/api/pubAct/getNearbyPubAct", Companies("200001", "示例科技", "0"));
            MainForm m = OpenMainForm();
            // Set to -1 after the window is up, so no place is kept when the row is clicked, and
            // the place has to be asked from /location/ip.
            Func.AutoLoginPara1.Lat = Func.AutoLoginPara1.Lng = -1;
            ChatListBox list = (ChatListBox)Get(m, "chatListBox1");

            Click((Control)Get(m, "pictureBoxchangyong"));
            Click((Control)Get(m, "labelcloud"));
            ClickRow(list, Row(list, "附近云企业"));

            // The nearby panel has its own chatListBox1, separate from the main window's list.
            Assert.NotNull(Row((ChatListBox)Get(MainForm.RightPanelForm[MainForm.PanelName.NearBy], "chatListBox1"), "200001"));
            JObject nearby = Asked("/webPP/api/pubAct/getNearbyPubAct");
            Assert.Equal(29.60, (double)nearby["lat"]);
            Assert.Equal(106.52, (double)nearby["lng"]);
            // The latitude asked for is kept in AutoLoginPara1 in place of the -1.
            Assert.Equal(29.60, Func.AutoLoginPara1.Lat);
        }

        [Fact]
        public void SwitchIconListsTheCompaniesAndARowSwitchesToIt()
        {
            // Two followed companies, both with isAttent 1.
            Reply("/contacts/general/tCompany/queryListBySqlForAll", Companies("200001", "示例科技", "1", "200002", "示例机械", "1"));
            MainForm m = OpenMainForm();
            // The switch below needs both followed companies loaded into MyConcerd first.
            WaitFor(() => ((List<Func.MyConcerdEnterPriseInfo>)Get(m, "MyConcerd")).Count == 2);
            ChatListBox list = (ChatListBox)Get(m, "chatListBox1");
            // Short codes X1 for the current company and Y1 for 200002 show whether the switch
            // takes over the chosen company's code.
            Func.Mylistitem.FirstShortCode = "X1";
            ((List<Func.MyConcerdEnterPriseInfo>)Get(m, "MyConcerd")).Single(c => c.pubActId == "200002").FirstShortCode = "Y1";

            // pictureBoxwode shows 我的企业, and the button of its first row opens SwitchMyCompany.
            Click((Control)Get(m, "pictureBoxwode"));
            ClickRow(list, list.Items[0], Part.Button);
            SwitchMyCompany panel = (SwitchMyCompany)MainForm.RightPanelForm[MainForm.PanelName.SwitchMyCompany];
            Assert.Same(panel, Shown(m));
            ChatListBox companies = (ChatListBox)Get(panel, "chatListBox1");
            ClickRow(companies, Row(companies, "200002"));

            // Func.Mylistitem is the current company. After the switch it carries 200002's id and
            // its short code Y1.
            Assert.Equal("200002", Func.Mylistitem.pubActId);
            Assert.Equal("Y1", Func.Mylistitem.FirstShortCode);
            // The main list's company row now shows the name of the company switched to.
            Assert.Equal("示例机械", Row(list, "200002").Text);
        }

        // Closes the company card once it is up: its 进入企业应用 is pressed.
        private static System.Windows.Forms.Timer EnterFromCard(string[] shown)
        {
            // Checks every 100 ms for a visible DetailInformation. The first one found stops the
            // timer, so its enter button is pressed only once.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                DetailInformation card = Application.OpenForms.OfType<DetailInformation>().FirstOrDefault(f => f.Visible);
                if (card != null)
                {
                    timer.Stop();
                    EnterpriseProfile1 profile = card.Controls.OfType<EnterpriseProfile1>().First();
                    // Writing the card's company name into shown[0] is what the test's wait looks
                    // for.
                    shown[0] = ((Func.EnterpriseCard)Get(profile, "Args")).pubActName;
                    Click((Control)Get(profile, "buttonenterapply"));
                }
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void GuessRowShowsTheCompanyCardWhoseEnterAppOpensTheCompany()
        {
            // Both the guess list and the card's FindById2 lookup answer with company 200002.
            Reply("/webPP/api/cloud/provider/QueryProviderByTypeNameInterface", Companies("200002", "示例机械", "0"));
            Reply("/webPP/api/pubAct/FindById2", Companies("200002", "示例机械", "0"));
            MainForm m = OpenMainForm();
            Click((Control)Get(m, "pictureBoxchangyong"));
            Click((Control)Get(m, "labelcloud"));
            ChatListBox guess = (ChatListBox)Get(MainForm.RightPanelForm[MainForm.PanelName.Interest], "chatListBox1");
            // A one-element array; the timer writes the card's company name into it.
            string[] shown = { null };
            System.Windows.Forms.Timer enter = EnterFromCard(shown);
            // The timer is stopped in finally, so it does not go on polling after a failed wait.
            try
            {
                ClickRow(guess, Row(guess, "200002"));
                WaitFor(() => shown[0] != null);
            }
            finally { enter.Stop(); }

            // The card lookup sends ppId as a value that reads as 200002.
            Assert.Equal(200002, (int)Asked("/webPP/api/pubAct/FindById2")["ppId"]);
            Assert.Equal("示例机械", shown[0]);
            // Entering the company adds it to Commonly. This is waited for before the assertion.
            WaitFor(() => ((List<XmlHelper.CommonlyCompany>)Get(m, "Commonly")).Any(c => c.pubActId == "200002"));
            Assert.Contains((List<XmlHelper.CommonlyCompany>)Get(m, "Commonly"), c => c.pubActId == "200002");
        }

        [Fact]
        public void GuessRowButtonFollowsTheCompany()
        {
            Reply("/webPP/api/cloud/provider/QueryProviderByTypeNameInterface", Companies("200002", "示例机械", "0"));
            // The follow request answers state 0, so the follow goes ahead.
            Reply("/contacts/general/tPubActColleague/addPhone", "{\"state\":\"0\",\"info\":\"成功\",\"params\":{}}");
            MainForm m = OpenMainForm();
            Click((Control)Get(m, "pictureBoxchangyong"));
            Click((Control)Get(m, "labelcloud"));
            ChatListBox guess = (ChatListBox)Get(MainForm.RightPanelForm[MainForm.PanelName.Interest], "chatListBox1");

            // The button of the guess row follows the company rather than opening its card.
            ClickRow(guess, Row(guess, "200002"), Part.Button);

            JObject follow = Asked("/contacts/general/tPubActColleague/addPhone");
            Assert.Equal(200002, (int)follow["ppId"]);
            // The follow request carries type 2 along with the company's ppId.
            Assert.Equal(2, (int)follow["type"]);
            // After the follow, the company joins MyConcerd and RobotChat is placed on the right.
            Assert.Contains((List<Func.MyConcerdEnterPriseInfo>)Get(m, "MyConcerd"), c => c.pubActId == "200002");
            Assert.Same(MainForm.RightPanelForm[MainForm.PanelName.RobotChat], Shown(m));
        }

        [Fact]
        public void EnterpriseProfileEnterAppOpensTheCompanysModules()
        {
            Reply("/contacts/general/tCompany/queryListBySqlForAll", Companies("200001", "示例科技", "1"));
            MainForm m = OpenMainForm();
            var followed = (List<Func.MyConcerdEnterPriseInfo>)Get(m, "MyConcerd");
            WaitFor(() => followed.Count == 1);
            // ModuleStatus 2 and one module are set on the followed company before Init, so
            // entering has a module list to show.
            followed[0].ModuleStatus = 2;
            followed[0].Module = Func.InitModuleResult("{\"state\":\"0\",\"params\":{\"resultList\":[{\"id\":\"400002\",\"text\":\"工单管理\",\"url\":\"\",\"image\":\"\",\"classfiy\":1}]}}");
            EnterpriseProfile profile = (EnterpriseProfile)MainForm.RightPanelForm[MainForm.PanelName.EnterpriseProfile];
            // Init gives the profile its card, with state 1 for the followed company 200001.
            profile.Init(new Func.EnterpriseCard { pubActId = "200001", pubActName = "示例科技", state = 1 });

            Click((Control)Get(profile, "buttonenterapply"));

            Assert.Contains((List<XmlHelper.CommonlyCompany>)Get(m, "Commonly"), c => c.pubActId == "200001");
            QuickEntry quick = (QuickEntry)MainForm.RightPanelForm[MainForm.PanelName.QuickEntry];
            Assert.Same(quick, Shown(m));
            // QuickEntry is shown for the entered company, as GetCompanyID reports.
            Assert.Equal("200001", quick.GetCompanyID());
        }

        // A tile of the module panel: painted, then pressed and let go over its icon.
        private static void ClickTile(_ChatPanel.QuickEntryControl tiles, string title)
        {
            // The control is painted into an off-screen bitmap of its own size before ImageRect is
            // read, so the tile rectangles come from a paint at that size.
            using (Bitmap b = new Bitmap(tiles.Width, tiles.Height))
            using (Graphics g = Graphics.FromImage(b))
            {
                Raise(tiles, "OnPaint", new PaintEventArgs(g, new Rectangle(0, 0, tiles.Width, tiles.Height)));
            }
            // The first tile with that title; when no tile has it, First throws.
            _ChatPanel.QuickEntryItem item = tiles.Items.Cast<_ChatPanel.QuickEntryItem>().First(i => i.Title == title);
            // The centre of the tile's icon. An ImageRect of (20, 10, 48, 48) gives (44, 34).
            Point p = new Point(item.ImageRect.X + item.ImageRect.Width / 2, item.ImageRect.Y + item.ImageRect.Height / 2);
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0);
            Raise(tiles, "OnMouseMove", e);
            Raise(tiles, "OnMouseDown", e);
            Raise(tiles, "OnMouseUp", e);
        }

        [Fact]
        public void ModuleTilesShowAndOpenTheBrowserOrRemoteDebugging()
        {
            // The built-in browser: a script at its path that notes what it was started with; the VC runtime it
            // needs stands in the registry as this machine's uninstall entry.
            string folder = Path.Combine(Path.GetTempPath(), "chrome_" + Guid.NewGuid().ToString("N"));
            // A fresh temp folder per run, so the started.txt of an earlier run cannot satisfy the
            // wait below.
            Directory.CreateDirectory(folder);
            string started = Path.Combine(folder, "started.txt");
            Func.ChromeExePath = Path.Combine(folder, "CustomChrome.exe");
            // A shell script is written at the browser path. It writes its arguments into
            // started.txt, which is how the test sees the start line.
            File.WriteAllText(Func.ChromeExePath, "#!/bin/sh\necho \"$@\" > \"" + started + "\"\n");
            // chmod +x makes the script runnable, and the test waits for it to finish before any
            // tile is clicked.
            System.Diagnostics.Process.Start("chmod", "+x " + Func.ChromeExePath).WaitForExit();
            // A random braced GUID becomes an uninstall key under HKLM and the chrome entry of
            // VCRestributeVersion, so the runtime the browser needs counts as installed.
            string code = "{" + Guid.NewGuid() + "}";
            string entry = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + code;
            Microsoft.Win32.Registry.LocalMachine.CreateSubKey(entry).Close();
            Func.VCRestributeVersion["chrome"] = code;
            // The auth code ac123 is appended to the module URL as authcode.
            Reply("/webPP/api/getAuthCode", "{\"state\":\"0\",\"params\":{\"authCode\":\"ac123\"}}");
            // Func.Search points at this test's server and memId is 100001 before the tiles are
            // built.
            Func.Search = url;
            Func.PersonInfo.memId = "100001";
            try
            {
                // The modules as the server sends them (no image), and the 远程 tile of a company with remote debugging.
                List<Func.ModuleResult> modules = Func.InitModuleResult("{\"state\":\"0\",\"params\":{\"resultList\":[" +
                    "{\"id\":\"400002\",\"text\":\"工单管理\",\"url\":\"" + url + "/app/workorder\",\"image\":\"\",\"classfiy\":1}," +
                    "{\"id\":\"400003\",\"text\":\"远程调试\",\"url\":\"\",\"image\":\"\",\"classfiy\":2}]}}");
                // ModuleResult(1) adds the third tile, titled 远程, as the asserted titles show.
                modules.Add(new Func.ModuleResult(1));
                QuickEntry quick = new QuickEntry(new XmlHelper.MyCommpany("200001", "示例科技", modules, true, true, "100000000011") { state = 2 });
                quick.Size = new Size(600, 500);
                var raised = new List<About.ClickMoreItemEventArgs>();
                quick.ClickSend += delegate (object sender, About.ClickMoreItemEventArgs e) { raised.Add(e); };
                _ChatPanel.QuickEntryControl tiles = (_ChatPanel.QuickEntryControl)Get(quick, "quickEntryControl1");
                // No 更多 tile here, unlike the switched company's tiles below. The titles come in
                // module order, followed by 远程.
                Assert.Equal(new[] { "工单管理", "远程调试", "远程" }, tiles.Items.Cast<_ChatPanel.QuickEntryItem>().Select(i => i.Title));

                ClickTile(tiles, "远程调试");
                ClickTile(tiles, "远程");
                // Both 远程调试 and 远程 raise OpenYuanChengLogin for 200001, which gives the count of
                // 2.
                Assert.Equal(2, raised.Count(e => e.ClickType == About.ClickMoreType.OpenYuanChengLogin && e.companyid == "200001"));

                ClickTile(tiles, "工单管理");
                // Waits for the script's file. Its line is the module URL with ?authcode=ac123
                // appended.
                WaitFor(() => File.Exists(started));
                Assert.Equal(url + "/app/workorder?authcode=ac123", File.ReadAllText(started).Trim());
            }
            finally
            {
                // The chrome entry and the HKLM key are removed even when an assertion fails.
                Func.VCRestributeVersion.Remove("chrome");
                Microsoft.Win32.Registry.LocalMachine.DeleteSubKey(entry);
            }
        }

        // On a machine without the VC runtime a module tile asks to install it; 确定 downloads the
        // installer (the server stand-in's), which the finished download starts; the main window takes clicks again, and
        // the next click on the tile opens the module in the built-in browser.
        [Fact]
        public void ModuleTileDownloadsAndRunsTheVcRuntimeInstallerThenOpensTheModule()
        {
            Reply("/contacts/general/tCompany/queryListBySqlForAll", Companies("200001", "示例科技", "1"));
            // One module, 工单管理, at this server's /app/workorder, with an empty roles reply and the
            // auth code ac123.
            Reply("/webPP/module/selectModuleList", "{\"state\":\"0\",\"params\":{\"resultList\":[{\"id\":\"400002\",\"text\":\"工单管理\",\"url\":\"" + url + "/app/workorder\",\"image\":\"\",\"classfiy\":1}]}}");
            Reply("/webPP/api/getMemRoleList", "{\"state\":\"0\",\"params\":{}}");
            Reply("/webPP/api/getAuthCode", "{\"state\":\"0\",\"params\":{\"authCode\":\"ac123\"}}");
            MainForm m = OpenMainForm();
            // These two calls fill VCRestributeVersion from the client's config, so uninstall
            // knows which keys to remove.
            XmlHelper.OperationTotalXml2(Func.SOLNOTRAExePath, Path.Combine(Func.SOLNOTRAExePath, "docs"), false);
            XmlHelper.GetVCRestributeVersion(Func.VCRestribute, Func.databasecfg, "", ref Func.VCRestributeVersion);
            // Deletes each runtime's uninstall key, and the false argument keeps a missing key
            // from throwing. It runs before the test and in finally, so the machine appears to
            // have no runtime at the start and after the test.
            Action uninstall = () => Func.VCRestributeVersion.Values.ToList().ForEach(code => Microsoft.Win32.Registry.LocalMachine.DeleteSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + code, false));
            uninstall();
            // The default proxy is process-wide, so it is saved here and put back in finally.
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            try
            {
                // the client's folder is the one the download is saved in; the downloads' host is this test's server (the
                // client's calls to this machine go straight, not through it)
                Func.SOLNOTRAExePath = AppDomain.CurrentDomain.BaseDirectory;
                // WebProxy(url, true) bypasses local addresses, so only requests to other hosts,
                // such as the download, go through this server.
                WebRequest.DefaultWebProxy = new WebProxy(url, true);
                // Recorder gives a browser path whose starts ChatSendTests.StartedWith can list.
                Func.ChromeExePath = ChatSendTests.Recorder(Path.Combine(Path.GetTempPath(), "chrome_" + Guid.NewGuid().ToString("N"), "CustomChrome.exe"));
                WaitFor(() => ((List<Func.MyConcerdEnterPriseInfo>)Get(m, "MyConcerd")).Count == 1);
                _ChatPanel.QuickEntryControl tiles = SwitchToCompanysTiles(m, "200001");
                bool asked = false;
                // Every 200 ms it looks for a CommonTiShiKuang. On the first one found it stops,
                // notes asked, and presses labelok with a left down and up.
                System.Windows.Forms.Timer confirm = new System.Windows.Forms.Timer { Interval = 200 };
                confirm.Tick += delegate
                {
                    CommonTiShiKuang ask = Application.OpenForms.OfType<CommonTiShiKuang>().FirstOrDefault();
                    if (ask != null) { confirm.Stop(); asked = true; Control ok = (Control)Get(ask, "labelok"); Raise(ok, "OnMouseDown", StartScreensTests.Left()); Raise(ok, "OnMouseUp", StartScreensTests.Left()); }
                };
                confirm.Start();
                ClickTile(tiles, "工单管理");
                // asked is checked as soon as ClickTile returns, so the test passes only if the
                // install prompt was shown and confirmed during the tile click.
                Assert.True(asked);
                // InstallVCRunTime itself is the wait condition, checked again until the installer
                // run makes it true.
                WaitFor(Func.InstallVCRunTime);
                Assert.True(Func.InstallVCRunTime());
                // The main window takes clicks again once the download has ended.
                Assert.True(m.Enabled);
                // No open TiShikuag has a title starting with 下载更新包失败, so the download did not
                // report a failure.
                Assert.DoesNotContain(Application.OpenForms.OfType<TiShikuag>(), t => ((Label)Get(t, "labeltitle")).Text.StartsWith("下载更新包失败"));

                ClickTile(tiles, "工单管理");
                // The second tile click opens the module in the browser: exactly one start, with
                // the auth code appended.
                Assert.Equal(new[] { url + "/app/workorder?authcode=ac123" }, ChatSendTests.StartedWith(Func.ChromeExePath));
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
                // Runtime keys present now, such as any the installer run added, are removed
                // again.
                uninstall();
            }
        }

        // h32: 业务圈 → 我的关注 lists the followed companies, and a company row shows its profile.
        [Fact]
        public void MyConcerdTabListsTheFollowedCompaniesAndARowShowsItsProfile()
        {
            Reply("/contacts/general/tCompany/queryListBySqlForAll", Companies("200001", "示例科技", "1", "200002", "示例机械", "1"));
            MainForm m = OpenMainForm();
            // Both followed companies must be loaded before the 我的关注 list is opened.
            WaitFor(() => ((List<Func.MyConcerdEnterPriseInfo>)Get(m, "MyConcerd")).Count == 2);
            ChatListBox list = (ChatListBox)Get(m, "chatListBox1");

            Click((Control)Get(m, "pictureBoxchangyong"));
            // labelconcerd opens 我的关注 under the 业务圈 tab that pictureBoxchangyong selected.
            Click((Control)Get(m, "labelconcerd"));
            ClickRow(list, Row(list, "200002"));

            // Each followed company is listed as a GuanZhuDetailItem row.
            Assert.Equal(2, list.Items.Cast<ChatListItem>().Count(i => i.ItemState == ListItemState.GuanZhuDetailItem));
            EnterpriseProfile profile = (EnterpriseProfile)MainForm.RightPanelForm[MainForm.PanelName.EnterpriseProfile];
            Assert.Same(profile, Shown(m));
            // The profile's card holds the clicked row's company, not the first one in the list.
            Assert.Equal("示例机械", ((Func.EnterpriseCard)Get(profile, "Args")).pubActName);
        }

        // h32: switching company through the 切换 list shows its module tiles once they are fetched, not 正在加载.
        [Fact]
        public void SwitchedCompanyShowsItsModuleTilesOnceFetched()
        {
            Reply("/contacts/general/tCompany/queryListBySqlForAll", Companies("200001", "示例科技", "1", "200002", "示例机械", "1"));
            // An empty roles reply and one module, 工单管理, for the company switched to.
            Reply("/webPP/api/getMemRoleList", "{\"state\":\"0\",\"params\":{}}");
            Reply("/webPP/module/selectModuleList", "{\"state\":\"0\",\"params\":{\"resultList\":[{\"id\":\"400002\",\"text\":\"工单管理\",\"url\":\"\",\"image\":\"\",\"classfiy\":1}]}}");
            MainForm m = OpenMainForm();
            WaitFor(() => ((List<Func.MyConcerdEnterPriseInfo>)Get(m, "MyConcerd")).Count == 2);

            _ChatPanel.QuickEntryControl tiles = SwitchToCompanysTiles(m, "200002");
            Assert.Same(MainForm.RightPanelForm[MainForm.PanelName.QuickEntry], Shown(m));
            // The switched company's tiles: 更多 first, then the fetched module.
            Assert.Equal(new[] { "更多", "工单管理" }, tiles.Items.Cast<_ChatPanel.QuickEntryItem>().Select(i => i.Title));
        }

        // 我的企业 → the switch button → the company ppId: its module tiles, once 工单管理 is among them.
        private _ChatPanel.QuickEntryControl SwitchToCompanysTiles(MainForm m, string ppId)
        {
            // Follows the same 我的企业 path as the switch test. The wait on 工单管理 returns only once
            // the fetched module is among the tiles.
            ChatListBox list = (ChatListBox)Get(m, "chatListBox1");
            Click((Control)Get(m, "pictureBoxwode"));
            ClickRow(list, list.Items[0], Part.Button);
            ChatListBox companies = (ChatListBox)Get(MainForm.RightPanelForm[MainForm.PanelName.SwitchMyCompany], "chatListBox1");
            ClickRow(companies, Row(companies, ppId));
            _ChatPanel.QuickEntryControl tiles = (_ChatPanel.QuickEntryControl)Get(MainForm.RightPanelForm[MainForm.PanelName.QuickEntry], "quickEntryControl1");
            WaitFor(() => tiles.Items.Cast<_ChatPanel.QuickEntryItem>().Any(i => i.Title == "工单管理"));
            return tiles;
        }

        // 通讯录 → 新的好友 in the window at the size a user's client opens with here (963×603; the test display opens it
        // larger): the request list is laid out at the right-hand area's width, so the agree button at its right is inside it.
        [Fact]
        public void NewFriendListFitsTheRightHandArea()
        {
            MainForm m = OpenMainForm();
            // The size is set after the window has opened. The request list must then match the
            // width of splitContainer1's Panel2.
            m.Size = new Size(963, 603);
            ((List<Func.NewFriendInfo>)Get(m, "NewFriendInfo")).Add(new Func.NewFriendInfo(ChatListItem.NewFriendStatus.canagree, "赵敏", "100004", "我是赵敏", "2026-12-14 10:00:00.000", "2026-12-14"));
            // The request is added straight to the window's NewFriendInfo list before 新的好友 is
            // opened.
            ChatListBox list = (ChatListBox)Get(m, "chatListBox1");

            Click((Control)Get(m, "pictureBoxtongxunlu"));
            ClickRow(list, Row(list, "新的好友"));

            NewFriend2 panel = (NewFriend2)MainForm.RightPanelForm[MainForm.PanelName.NewFriend];
            ChatListBox requests = (ChatListBox)Get(panel, "chatListBox1");
            Assert.Same(panel, Shown(m));
            // Equal widths mean the list spans the whole right-hand area, so the agree button at
            // its right edge is inside it.
            Assert.Equal(((SplitContainer)Get(m, "splitContainer1")).Panel2.Width, requests.Width);
        }

        // The main window of member 100001 with its HTTP calls at the server stand-in, logged in there.
        private MainForm OpenMainForm(ChatSendTests.Server server)
        {
            // The token and both HTTP bases are switched to the server object's after the window
            // starts, so later calls go to it.
            MainForm m = OpenMainForm();
            Func.PersonInfo.token = server.Token;
            Func.Search = Func.Chat = server.Http;
            return m;
        }

        // 业务圈 → 云企业库 → 为您推荐 shows the stand-in's recommended classes, a row opens its class, and one of its tiles
        // lists the stand-in's companies of that product.
        [Fact]
        public void RecommendedClassTileListsItsCompanies()
        {
            using (ChatSendTests.Server server = new ChatSendTests.Server())
            {
                MainForm m = OpenMainForm(server);
                ChatListBox list = (ChatListBox)Get(m, "chatListBox1");
                Click((Control)Get(m, "pictureBoxchangyong"));
                Click((Control)Get(m, "labelcloud"));
                ChatListItem row = null;
                // The row under ParentID 1 with text 农产品. It is waited for because the menu fills
                // from the server.
                WaitFor(() => (row = list.Items.Cast<ChatListItem>().FirstOrDefault(i => i.ParentID == "1" && i.Text == "农产品")) != null);
                ClickRow(list, row);
                ProductClassifySearch panel = (ProductClassifySearch)MainForm.RightPanelForm[MainForm.PanelName.ProductClassifySearch];
                Assert.Same(panel, Shown(m));
                // currentgroupid is a static field, read by reflection whatever its visibility.
                // After the row click it holds the class's text.
                Assert.Equal("农产品", typeof(ProductClassifySearch).GetField("currentgroupid", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null));
                _CustomChatPanel.CompanyCloudSearch tiles = (_CustomChatPanel.CompanyCloudSearch)Get(panel, "companyCloudSearch1");
                // Once shown, the tiles have had their paints (each one also raises the tile handler with no tile).
                WaitFor(() => tiles.Visible);
                // A further wait after the panel shows, before the test paints the tiles itself.
                WaitFor(() => false, 1);

                using (Bitmap b = new Bitmap(tiles.Width, tiles.Height))
                using (Graphics g = Graphics.FromImage(b))
                {
                    // The paint lays out each tile's RectImage before it is read.
                    Raise(tiles, "OnPaint", new PaintEventArgs(g, new Rectangle(0, 0, tiles.Width, tiles.Height)));
                }
                Rectangle r = tiles.Items[0].RectImage;
                Raise(tiles, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, r.X + r.Width / 2, r.Y + r.Height / 2, 0));
                // OnClick carries no position. The move just before puts the pointer on the image
                // of tile 0.
                Raise(tiles, "OnClick", EventArgs.Empty);

                ChatListBox companies = (ChatListBox)Get(panel, "chatListBox1");
                // Row 200003 shows the company name the server object returns for that product.
                Assert.Equal("京华农业合作社", Row(companies, "200003").Text);
            }
        }

        // h32: the company robot's 常用问题 lists the stand-in's questions, and a click on one gets its answer.
        [Fact]
        public void RobotsCommonQuestionGetsItsAnswer()
        {
            using (ChatSendTests.Server server = new ChatSendTests.Server())
            {
                MainForm m = OpenMainForm(server);
                Func.MyConcerdEnterPriseInfo company = new Func.MyConcerdEnterPriseInfo { pubActId = "200001", pubActName = "渝智科技有限公司" };
                company.Module.Add(new Func.ModuleResult { id = "400001", text = "智能客服", url = "" });
                ((List<Func.MyConcerdEnterPriseInfo>)Get(m, "MyConcerd")).Add(company);
                // ConstructCommanyRobotChat is private, so it is invoked by reflection with the
                // company id and the module id.
                typeof(MainForm).GetMethod("ConstructCommanyRobotChat", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m, new object[] { "200001", "400001" });
                RobotChat robot = (RobotChat)MainForm.RightPanelForm[MainForm.PanelName.RobotChat];
                _ChatPanel.RelatedIssues.RelatedIssues questions = (_ChatPanel.RelatedIssues.RelatedIssues)Get(robot, "relatedIssues1");
                // More than one question must be listed; they come from the server object.
                WaitFor(() => questions.Items.Count > 1);

                using (Bitmap b = new Bitmap(questions.Width, questions.Height))
                using (Graphics g = Graphics.FromImage(b))
                {
                    Raise(questions, "OnPaint", new PaintEventArgs(g, new Rectangle(0, 0, questions.Width, questions.Height)));
                }
                // The bounds of the 如何报修 item, from the paint just above.
                Rectangle r = questions.Items.Cast<_ChatPanel.RelatedIssues.ChatListReleatedIssuesItem>().Single(i => i.Content == "如何报修").Bounds;
                MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
                Raise(questions, "OnMouseMove", e);
                Raise(questions, "OnMouseDown", e);
                Raise(questions, "OnMouseUp", e);

                _CustomChatPanel._ChatPanel11 chat = (_CustomChatPanel._ChatPanel11)Get(robot, "_ChatPanel1");
                // The answers are the chat panel's left-side messages, read anew on each call.
                Func<string[]> answers = () => chat.Items.Cast<_ChatPanel.Chatpanel11.ChatListItem11>().Where(i => i.messageType == _ChatPanel.Chatpanel11.ChatListItem11.MessageType.left).Select(i => i.MessageContent).ToArray();
                WaitFor(() => answers().Length > 0);
                Assert.Equal(new[] { "请在工单管理中提交报修工单。" }, answers());
            }
        }

        // h32: from 常用 to 云企业库 the list holds the cloud menu only, not 常用's company rows.
        [Fact]
        public void CloudTabFromCommonlyShowsOnlyTheCloudMenu()
        {
            MainForm m = OpenMainForm();
            ((List<XmlHelper.CommonlyCompany>)Get(m, "Commonly")).Add(new XmlHelper.CommonlyCompany("200001", "示例科技", "", "2024-01-01 10:00:00", "1"));
            ChatListBox list = (ChatListBox)Get(m, "chatListBox1");
            Click((Control)Get(m, "pictureBoxchangyong"));
            // Waits until 常用 shows row 200001, so the switch starts from a list that holds a
            // company row.
            Row(list, "200001");

            Click((Control)Get(m, "labelcloud"));

            // After the switch, the first row is the cloud menu's 常用服务 and row 200001 is gone.
            Assert.Equal("常用服务", list.Items[0].Text);
            Assert.DoesNotContain(list.Items.Cast<ChatListItem>(), i => i.ID == "200001");
        }

        // The image on MyGroup's 普通群 header starts a new group, also when groups are listed.
        [Fact]
        public void NormalGroupsHeaderImageStartsANewGroup()
        {
            MyGroup panel = new MyGroup(new List<Func.GroupInfo> { new Func.GroupInfo("300001", "项目组") }, 1);
            ChatListBox list = (ChatListBox)Get(panel, "chatListBox1");
            About.ClickMoreItemEventArgs got = null;
            panel.ClickSend += delegate (object sender, About.ClickMoreItemEventArgs e) { got = e; };

            // The 普通群 header row's button is aimed at, on a panel where one group is already
            // listed.
            ClickRow(list, Row(list, "普通群"), Part.Button);

            Assert.NotNull(got);
            Assert.Equal(About.ClickMoreType.OpenCreateGroup, got.ClickType);
        }

        // In the group picker, a company picked in its combo box, then its 组织架构 row: the path shows
        // company → 组织架构 with its arrow image between them.
        [Fact]
        public void PickerPathToACompanysOrgChartIsDrawn()
        {
            // One company, so in the dropped list it is the fourth row, after 我的好友, 群聊 and 特别关注.
            BuildGroup pick = Picker(new List<Func.PersonInAllCompany> { new Func.PersonInAllCompany("200001", "示例科技") }, out _ChatPanel.PhoneCombox.PhoneCombox names);
            try
            {
                // the rows: 我的好友, 群聊, 特别关注, 示例科技
                int row = names.GetListHeight();
                // GetListHeight gives one row's height, and row * 3 + row / 2 is the middle of the
                // fourth row. With a 30-pixel row this is y 105.
                Raise(names, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 10, row * 3 + row / 2, 0));
                // OnClick picks the row under the last move.
                Raise(names, "OnClick", EventArgs.Empty);
                ChatListBox list = (ChatListBox)Get(pick, "chatListBox1");
                ClickRow(list, Row(list, "组织架构"));

                _ChatPanel.PathExpand.PathExpandControl path = (_ChatPanel.PathExpand.PathExpandControl)Get(pick, "pathExpandControl1");
                // Two path items: the company and 组织架构.
                Assert.Equal(2, path.Items.Count);
                using (Bitmap shot = new Bitmap(path.Width, path.Height))
                using (Graphics g = Graphics.FromImage(shot))
                {
                    // The path is painted with its arrow. The test passes only if the paint
                    // completes without throwing.
                    Raise(path, "OnPaint", new PaintEventArgs(g, path.ClientRectangle));
                }
            }
            finally
            {
                // The picker is a shown form, so it is disposed even when an assertion fails.
                pick.Dispose();
            }
        }

        // The picker's combo box of ten companies, rolled down one notch with the wheel and clicked without a
        // move: the row now under the pointer (群聊, the second) is picked, not the one that was there before the roll.
        [Fact]
        public void PickerComboRolledByTheWheelPicksTheRowNowUnderThePointer()
        {
            BuildGroup pick = Picker(Enumerable.Range(1, 10).Select(i => new Func.PersonInAllCompany("20000" + i, "公司" + i)).ToList(), out _ChatPanel.PhoneCombox.PhoneCombox names);
            try
            {
                Raise(names, "OnMouseEnter", EventArgs.Empty);
                // The move puts the pointer at y 18, and a wheel delta of -120 rolls one notch
                // down with no further move.
                Raise(names, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 10, 18, 0));
                Raise(names, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 18, -120));
                Raise(names, "OnClick", EventArgs.Empty);
                // companyCombox1 now holds 群聊, the row under y 18 after the roll.
                Assert.Equal("群聊", ((solnotra.CustomControl.CompanyCombox)Get(pick, "companyCombox1")).Content);
            }
            finally
            {
                pick.Dispose();
            }
        }

        // The new-group picker over these companies, shown, with its source combo box's list dropped down as a click on it does.
        private static BuildGroup Picker(List<Func.PersonInAllCompany> companies, out _ChatPanel.PhoneCombox.PhoneCombox names)
        {
            // A BuildGroup over the given companies in OpenCreateGroup mode, with no friends,
            // groups or special contacts.
            BuildGroup pick = new BuildGroup("创建群聊", companies, new List<Func.MyFriendInfo>(), new List<Func.GroupInfo>(), MainForm.CreateComponentType.OpenCreateGroup,
                new List<string>(), "", new List<Func.SpecialConcerd>());
            pick.Show();
            Control combo = (Control)Get(pick, "companyCombox1");
            // A left mouse up on labelAreaCode drops the list, as a click on the combo does.
            Raise((Control)Get(combo, "labelAreaCode"), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            // The dropped list is the phoneCombox1 of the combo's ss member.
            names = (_ChatPanel.PhoneCombox.PhoneCombox)Get(Get(combo, "ss"), "phoneCombox1");
            // Refreshed before returning, so the caller works on a redrawn list.
            names.Refresh();
            return pick;
        }
    }
}
