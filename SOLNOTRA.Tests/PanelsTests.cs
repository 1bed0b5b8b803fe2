/*
 * Each network test calls Serve, which listens on a random local port, points Func.Search and a
 * fixed signed-in member at it, and keeps the last JSON body for each path. The test then builds a
 * panel, reads Handle so the window exists before Init, waits with WaitFor while the message loop
 * runs, and checks both the rows shown and the body posted. Panels that get their data in the
 * constructor need no server. Their clicks are replayed through Click, which calls the private
 * ClickItem handler by reflection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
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

namespace SOLNOTRA.Tests
{
    // The contacts, company and cloud panels against a small HTTP server that answers each path
    // with the reply shape of the server stand-in and keeps the request bodies it got.
    public class PanelsTests
    {
        /// <summary>
        /// Replies are matched by exact URL path. The listener is returned so the caller can Stop
        /// it in finally, which also ends the serving thread.
        /// </summary>
        private static HttpListener Serve(Dictionary<string, string> replies, Dictionary<string, JObject> requests)
        {
            // Next excludes its upper bound, so the port falls in 20000 to 39999.
            int port = new Random().Next(20000, 40000);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext c;
                    // After Stop, GetContext throws and the thread returns instead of looping.
                    try { c = listener.GetContext(); } catch { return; }
                    string body = new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    string path = c.Request.Url.AbsolutePath;
                    // A later request to the same path overwrites the earlier body. A body that is
                    // not a JSON object is kept as an empty JObject, so lookups on it give null
                    // rather than throwing.
                    lock (requests) { requests[path] = body.StartsWith("{") ? JObject.Parse(body) : new JObject(); }
                    string reply;
                    // Paths without a canned reply still get an answer, with state "1" rather than
                    // the "0" of the canned ones, so no request is left waiting.
                    if (!replies.TryGetValue(path, out reply)) reply = "{\"state\":\"1\",\"info\":\"no\"}";
                    byte[] b = Encoding.UTF8.GetBytes(reply);
                    c.Response.OutputStream.Write(b, 0, b.Length);
                    // Closing the response is what sends it to the client.
                    c.Response.Close();
                }
            }) { IsBackground = true }.Start();
            // These statics point every panel at this listener for the rest of the test and stay
            // set for later tests.
            Func.Search = "http://127.0.0.1:" + port;
            Func.PersonInfo.memId = "100001";
            Func.PersonInfo.token = "tok";
            return listener;
        }

        /// <summary>
        /// Same reflection read as in the map tests: only fields declared on the runtime type are
        /// found.
        /// </summary>
        private static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// Polls for up to 10 seconds and runs the message loop every 20 ms, so replies that the
        /// panels marshal back with Invoke can land. On timeout it returns silently and leaves the
        /// following Assert to report the failure.
        /// </summary>
        private static void WaitFor(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Two companies with total 2, differing in id, name and isAttent. The scroll test gets
        /// this same page a second time, so it ends with four rows.
        /// </summary>
        private const string TwoCompanies = "{\"state\":\"0\",\"params\":{\"resultList\":[" +
            "{\"pubActId\":\"200001\",\"pubActName\":\"示例科技\",\"intro\":\"\",\"isAttent\":\"0\",\"verified\":\"1\",\"avatar\":\"\"}," +
            "{\"pubActId\":\"200002\",\"pubActName\":\"示例机械\",\"intro\":\"\",\"isAttent\":\"1\",\"verified\":\"1\",\"avatar\":\"\"}],\"total\":2}}";

        [Fact]
        public void CloudSearchByIndustryListsTheCompaniesFound()
        {
            var requests = new Dictionary<string, JObject>();
            HttpListener server = Serve(new Dictionary<string, string>
            {
                ["/webPP/api/cloud/pubAct/FindPubact"] = TwoCompanies,
                ["/webPP/api/cloud/pubAct/FindAllCityIndustry"] = "{\"state\":\"0\",\"params\":{\"resultList\":[{\"id\":\"制造\",\"code\":\"制造\",\"name\":\"制造\",\"type\":\"industry\",\"flag\":\"1\"}]}}",
            }, requests);
            try
            {
                SearchBy panel = new SearchBy("全部行业", "二级行业", "", "", 2);
                panel.Size = new Size(600, 500);
                // Reading Handle creates the window before Init, which the panel needs in order to
                // marshal its HTTP callbacks onto this thread.
                IntPtr h = panel.Handle;
                panel.Init("全部行业", "二级行业", "", "", 2);
                ChatListBox list = (ChatListBox)Field(panel, "chatListBox");
                WaitFor(() => list.Items.Count == 2);

                Assert.Equal(2, list.Items.Count);
                // For this panel the search body's type field is "industry".
                Assert.Equal("industry", (string)requests["/webPP/api/cloud/pubAct/FindPubact"]["type"]);
                // The first-level list is asked for at the same time: let its reply reach the panel
                // before the panel goes, or its callback waits on Invoke for ever.
                for (int i = 0; i < 50; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                panel.Dispose();
            }
            finally { server.Stop(); }
        }

        // 按产品 with a product class picked asks for the next page, not page 1 again, when the list is scrolled to its end.
        [Fact]
        public void CloudSearchByProductClassScrollsToItsNextPage()
        {
            var requests = new Dictionary<string, JObject>();
            HttpListener server = Serve(new Dictionary<string, string>
            {
                ["/webPP/api/cloud/pubAct/FindPubact"] = TwoCompanies,
                ["/webPP/api/cloud/pubAct/FindProdType"] = "{\"state\":\"0\",\"params\":{\"resultList\":[{\"id\":\"机床\",\"code\":\"机床\",\"name\":\"机床\",\"type\":\"product\",\"flag\":\"1\"}]}}",
            }, requests);
            try
            {
                SearchBy panel = new SearchBy("全部产品", "二级产品", "", "", 4);
                panel.Size = new Size(600, 500);
                IntPtr h = panel.Handle;
                panel.Init("全部产品", "二级产品", "", "", 4);
                ChatListBox list = (ChatListBox)Field(panel, "chatListBox");
                // searchComBox1 is the first-level class box, and its single item comes from the
                // FindProdType reply.
                solnotra.CustomControl.SearchComBox first = (solnotra.CustomControl.SearchComBox)Field(panel, "searchComBox1");
                WaitFor(() => list.Items.Count == 2 && first.Item.Count == 1);
                // Calls the box's private ClickItem with a Select event for the class, the way a
                // user's pick would.
                first.GetType().GetMethod("ClickItem", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(first, new object[] { null, new _ChatPanel.PhoneCombox.PhoneCombox.SelectItemEventArgs("机床", "", _ChatPanel.PhoneCombox.PhoneCombox.ClickType.Select, "") });
                // The static Querying field of SearchBy is checked as well, so the scroll below is
                // sent only after the search started by the pick has finished.
                WaitFor(() => list.Items.Count == 2 && !(bool)typeof(SearchBy).GetField("Querying", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));

                // ClickVScroll with empty event args plays the list reaching its end.
                panel.ClickVScroll(list, new ClickItemEventArgs());
                WaitFor(() => list.Items.Count == 4);

                // The last FindPubact body, which is the scroll's, must ask for page 2: one page
                // already shown plus one.
                lock (requests) Assert.Equal(2, (int)requests["/webPP/api/cloud/pubAct/FindPubact"]["page"]);
                panel.Dispose();
            }
            finally { server.Stop(); }
        }

        [Fact]
        public void SwitchCompanyHandsOnTheChosenCompany()
        {
            var companies = new List<Func.MyConcerdEnterPriseInfo>
            {
                new Func.MyConcerdEnterPriseInfo { pubActId = "200001", pubActName = "示例科技" },
                new Func.MyConcerdEnterPriseInfo { pubActId = "200002", pubActName = "示例机械", website = "http://www.portal.example" },
            };
            SwitchMyCompany panel = new SwitchMyCompany(companies, 1);
            ClickItemEventArgs got = null;
            panel.ClickSwitch += delegate (object sender, ClickItemEventArgs e) { got = e; };

            // A head-image click on the second company's id should come back as a CompanyCheck
            // event that carries that company.
            Click(panel, ClickType.HeadImage, "200002", "示例机械");

            Assert.Equal(ClickType.CompanyCheck, got.Type);
            Assert.Equal("200002", got.EnterInfo.pubActId);
            Assert.Equal("示例机械", got.EnterInfo.pubActName);
        }

        [Fact]
        public void SpecialAttentionListShowsThePeopleFollowed()
        {
            var followed = new List<Func.SpecialConcerd>
            {
                new Func.SpecialConcerd { memId = "100002", name = "张三" },
                new Func.SpecialConcerd { memId = "100003", name = "李四", note = "老李" },
            };
            // The rows are built in the constructor, with no handle and no server, so they can be
            // checked at once.
            MySpecialConcerd panel = new MySpecialConcerd(followed, 1);
            ChatListBox list = (ChatListBox)Field(panel, "chatListBox1");

            Assert.NotNull(Row(list, "100002"));
            Assert.NotNull(Row(list, "100003"));
        }

        [Fact]
        public void ProductClassesListTheSubClassesOfTheChosenClass()
        {
            var requests = new Dictionary<string, JObject>();
            HttpListener server = Serve(new Dictionary<string, string>
            {
                ["/webPP/api/cloud/provider/QueryChildTypeInterface"] = "{\"state\":\"0\",\"params\":{\"resultList\":[" +
                    "{\"id\":\"数控机床\",\"name\":\"数控机床\",\"image\":\"\"},{\"id\":\"传感器\",\"name\":\"传感器\",\"image\":\"\"}]}}",
            }, requests);
            try
            {
                ProductClassifySearch panel = new ProductClassifySearch();
                panel.Size = new Size(600, 500);
                IntPtr h = panel.Handle;
                // The class passed to Init is sent as the id of the QueryChildTypeInterface
                // request, and each sub-class returned becomes one item.
                panel.Init("工业设备", "工业设备", "-1", new Size(600, 500));
                _CustomChatPanel.CompanyCloudSearch menus = (_CustomChatPanel.CompanyCloudSearch)Field(panel, "companyCloudSearch1");
                WaitFor(() => menus.Items.Count == 2);

                Assert.Equal(2, menus.Items.Count);
                Assert.Equal("工业设备", (string)requests["/webPP/api/cloud/provider/QueryChildTypeInterface"]["id"]);
            }
            finally { server.Stop(); }
        }

        // A wheel turn over the product classes, then a click without moving the mouse: the class now under the pointer opens.
        [Fact]
        public void ClickAfterAWheelTurnOpensTheClassNowUnderThePointer()
        {
            var requests = new Dictionary<string, JObject>();
            var classes = new List<string>();
            for (int i = 0; i < 80; i++) classes.Add("{\"id\":\"c" + i + "\",\"name\":\"c" + i + "\",\"image\":\"\"}");
            HttpListener server = Serve(new Dictionary<string, string>
            {
                ["/webPP/api/cloud/provider/QueryChildTypeInterface"] = "{\"state\":\"0\",\"params\":{\"resultList\":[" + string.Join(",", classes) + "]}}",
            }, requests);
            try
            {
                // Uses the four-argument constructor with empty values; Init then supplies the
                // real class.
                ProductClassifySearch panel = new ProductClassifySearch("", "", "", Size.Empty);
                panel.Size = new Size(600, 500);
                IntPtr h = panel.Handle;
                panel.Init("工业设备", "工业设备", "-1", new Size(600, 500));
                _CustomChatPanel.CompanyCloudSearch tiles = (_CustomChatPanel.CompanyCloudSearch)Field(panel, "companyCloudSearch1");
                WaitFor(() => tiles.Items.Count == 80);
                // Painting once onto an off-screen bitmap gives the tiles their rectangles, so
                // Items[0].RectImage can serve as the point to hover.
                using (Bitmap b = new Bitmap(tiles.Width, tiles.Height))
                using (Graphics g = Graphics.FromImage(b))
                {
                    AccountJobsTests.Raise(tiles, "OnPaint", new PaintEventArgs(g, new Rectangle(0, 0, tiles.Width, tiles.Height)));
                }
                // 20 rows of 112 px: a wheel turn scrolls 117 px, from the first row's first class to the second row's.
                Rectangle r = tiles.Items[0].RectImage;
                Point p = new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
                // The move is raised first so the control knows where the pointer is. A wheel
                // delta of -120 is one notch toward the end of the list.
                AccountJobsTests.Raise(tiles, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
                AccountJobsTests.Raise(tiles, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, -120));
                // OnClick carries no coordinates, so the class it opens must come from the pointer
                // position kept after the wheel turn.
                AccountJobsTests.Raise(tiles, "OnClick", EventArgs.Empty);

                WaitFor(() => requests.ContainsKey("/webPP/api/cloud/provider/OperatorDataInterface"));
                // 80 classes in 20 rows gives 4 per row, so the second row starts at c4. Opening a
                // class sends its id as group_id.
                Assert.Equal("c4", (string)requests["/webPP/api/cloud/provider/OperatorDataInterface"]["group_id"]);
            }
            finally { server.Stop(); }
        }

        /// <summary>
        /// Searches the rows in order by ID and returns null when none matches, which the NotNull
        /// checks rely on.
        /// </summary>
        private static ChatListItem Row(ChatListBox list, string id)
        {
            for (int i = 0; i < list.Items.Count; i++)
            {
                if (list.Items[i].ID == id) return list.Items[i];
            }
            return null;
        }

        /// <summary>
        /// Builds the event a row click would raise, with only id and name set on EnterInfo. It
        /// passes that event, with a null sender, to the private ClickItem found on the panel's
        /// runtime type.
        /// </summary>
        private static void Click(object panel, ClickType type, string id, string name)
        {
            ClickItemEventArgs e = new ClickItemEventArgs();
            e.Type = type;
            e.EnterInfo = new EnterpriseInfo();
            e.EnterInfo.pubActId = id;
            e.EnterInfo.pubActName = name;
            panel.GetType().GetMethod("ClickItem", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel, new object[] { null, e });
        }

        [Fact]
        public void MyFriendsListShowsEachFriendWithItsNote()
        {
            var friends = new List<Func.MyFriendInfo>
            {
                new Func.MyFriendInfo("", "", "100002", "张三", "", "1", true, false, false, "", "", "0"),
                new Func.MyFriendInfo("", "", "100003", "李四", "", "1", true, false, false, "", "老李", "1"),
            };
            MyFriend panel = new MyFriend(friends, 1);
            ChatListBox list = (ChatListBox)Field(panel, "chatListBox1");

            Assert.Equal("张三", Row(list, "100002").Text);
            // The second friend has a note and shows as note(name); the first has none and shows
            // its name alone.
            Assert.Equal("老李(李四)", Row(list, "100003").Text);
        }

        [Fact]
        public void MyGroupsListShowsTheGroupsAndAClickOpensItsChat()
        {
            var groups = new List<Func.GroupInfo> { new Func.GroupInfo("300001", "项目组"), new Func.GroupInfo("300002", "家人") };
            MyGroup panel = new MyGroup(groups, 1);
            ChatListBox list = (ChatListBox)Field(panel, "chatListBox1");
            About.ClickMoreItemEventArgs got = null;
            panel.ClickSend += delegate (object sender, About.ClickMoreItemEventArgs e) { got = e; };

            // Opening a group's chat raises ClickSend as SendMessage, with IsQun set and the group
            // id in companyid.
            Click(panel, ClickType.BTN_OPEN_MESSAGE, "300001", "项目组");

            Assert.NotNull(Row(list, "300001"));
            Assert.NotNull(Row(list, "300002"));
            Assert.Equal(About.ClickMoreType.SendMessage, got.ClickType);
            Assert.True(got.IsQun);
            Assert.Equal("300001", got.companyid);
        }

        [Fact]
        public void NewFriendAgreeSendsTheRequestersIdAndMessage()
        {
            var requests = new List<Func.NewFriendInfo>
            {
                new Func.NewFriendInfo(ChatListItem.NewFriendStatus.canagree, "张三", "100002", "我是张三", "2024-01-01 10:00:00.000", "2024-01-01"),
            };
            NewFriend2 panel = new NewFriend2(requests);
            About.ClickMoreItemEventArgs got = null;
            panel.ClickSend += delegate (object sender, About.ClickMoreItemEventArgs e) { got = e; };

            // Agreeing raises AgreeAddFriend with the requester's memId and, as msgid, the fifth
            // constructor argument of the request.
            Click(panel, ClickType.Agree2, "100002", "张三");

            Assert.Equal(About.ClickMoreType.AgreeAddFriend, got.ClickType);
            Assert.Equal("100002", got.personinfo.memId);
            Assert.Equal("2024-01-01 10:00:00.000", got.personinfo.msgid);
        }

        [Fact]
        public void EnterpriseProfileSharesTheCardOfItsCompany()
        {
            Func.EnterpriseCard card = new Func.EnterpriseCard();
            card.pubActId = "200001";
            card.pubActName = "示例科技";
            card.avatar = "logo.png";
            card.state = 1;
            EnterpriseProfile panel = new EnterpriseProfile(card);
            ClickItemEventArgs got = null;
            panel.ClickDetail += delegate (object sender, ClickItemEventArgs e) { got = e; };

            // Invokes the share picture's private mouse-up handler with a left-button event, as a
            // click on it would.
            typeof(EnterpriseProfile).GetMethod("pictureBoxfasongmingpian_MouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(panel, new object[] { null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });

            Assert.NotNull(got);
            Assert.Equal(ClickType.分享企业名片, got.Type);
            Assert.Equal("200001", got.EnterInfo.pubActId);
            Assert.Equal("示例科技", got.EnterInfo.pubActName);
            // The card's avatar is handed on in the event's avatr field.
            Assert.Equal("logo.png", got.avatr);
        }
    }
}
