/*
 * Tests drive the client's windows under Mono by calling each control's protected On<event> method
 * in the order the helper comments give, then check what the windows left behind: Func statics,
 * private fields read through Field, dialog results and open forms. Find, Field, WaitFor, NewUser
 * and StandInServer come from other test classes, and MainFormTests makes the user folder, always
 * with an unreachable server address. The tests share Func's static state and the open-forms list,
 * so they belong to the Forms collection, which xUnit does not run in parallel with itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using _ChatPanel.NewMessageNotice;
using solnotra;
using Xunit;
using static SOLNOTRA.Tests.ChatBubbleClickTests;
using static SOLNOTRA.Tests.StartScreensTests;

namespace SOLNOTRA.Tests
{
    /// <summary>
    /// The jobs that ended the client under Mono: the login window built by its own constructor, the
    /// buttons whose panel and label share their handlers, and the windows whose Windows-only calls now run only
    /// on Windows. Each is driven through the events of the controls a user works.
    /// </summary>
    [Collection("Forms")]
    public class MonoCallsTests
    {
        /// <summary>
        /// One left-button press with no wheel turn at (5,5). It serves as press, release and click
        /// everywhere, and the tray test waits until its Location falls inside the first row.
        /// </summary>
        private static readonly MouseEventArgs Left = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);

        // Raises a control's event as the window system does, through its On<event> method.
        private static void Raise(Control control, string name, EventArgs e)
        {
            // The overload is picked by the exact runtime type of e, so a MouseEventArgs selects
            // OnMouseDown(MouseEventArgs) over any EventArgs overload. A handler's exception comes
            // back wrapped in TargetInvocationException.
            typeof(Control).GetMethod("On" + name, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        // A button made of a panel and the label that fills it, as Mono raises its events: the pointer enters the
        // panel, then the label; the press reaches both handlers, the release (the click) comes on the label.
        private static void Click(Control form, string panel, string label)
        {
            Control p = Find<Control>(form, panel), l = Find<Control>(form, label);
            Raise(p, "MouseEnter", EventArgs.Empty);
            Raise(l, "MouseEnter", EventArgs.Empty);
            // Both parts are pressed because each has its own handler. The release goes to the
            // label alone, so whatever the click does must be reachable from the label's MouseUp.
            Raise(p, "MouseDown", Left);
            Raise(l, "MouseDown", Left);
            Raise(l, "MouseUp", Left);
        }

        /// <summary>
        /// Port 1 on loopback gives the form a server that refuses connections. Because the
        /// condition below is never true, the wait runs its whole limit and serves only as a pause
        /// after Show.
        /// </summary>
        private static MainForm OpenMainForm(string prefix)
        {
            MainFormTests.NewUserFolder(prefix, "http://127.0.0.1:1");
            MainForm form = new MainForm();
            form.Show();
            WaitFor(() => false, 1);
            return form;
        }

        // A friend message of 王五 (100030) as the server pushes it.
        private static string Push(string content)
        {
            // The content is spliced in without escaping, so callers pass plain text with no
            // quotes or backslashes.
            string push = "{\"state\":\"0\",\"info\":\"\",\"params\":{\"msgs\":{\"msgId\":\"2026-12-14 00:28:49.979\",\"msgType\":\"0\"," +
                "\"sender\":\"100030\",\"recver\":\"100001\",\"name\":\"王五\",\"content\":\"" + content + "\",\"ndisturb\":\"0\"}}}";
            // Each UTF-8 byte is written as a decimal and joined with commas. For example, "{"
            // becomes "123". This is the form the tests pass to UpdateNewMessage.
            return string.Join(",", Encoding.UTF8.GetBytes(push));
        }

        [Fact]
        public void LoginWindowBuiltByItsConstructorLogsInByPhoneFromItsBoxesAndButton()
        {
            // With null, nothing is pressed between the last typed character and the click on 登录.
            LogInByPhone(null);
        }

        [Fact]
        public void LoginWindowKeepsThePasswordWhenDeleteIsPressedAtItsEnd()
        {
            // The caret stands after the last character: Delete there removes nothing.
            LogInByPhone(Keys.Delete);
        }

        // 张伟's phone and abc123 typed into the login window's boxes, then the given key, and 登录 clicked.
        private void LogInByPhone(Keys? key)
        {
            using (StandInServer server = new StandInServer())
            {
                StartScreensTests.NewUser("100001");
                // As in a program just started: the login makes the user's DB and company item.
                Func.database = null;
                Func.Mylistitem = null;
                Func.PersonInfo.memId = "";
                Func.DowloadVersion = server.Url("NewSOLNOTRAVersion.xml");
                using (SolnotraLogin login = new SolnotraLogin())
                {
                    login.Show();
                    // Its own start connects to www.portal.example:1976; the link goes to the stand-in instead.
                    Func.Search = new Uri(server.Url("")).GetLeftPart(UriPartial.Authority);
                    // Assert.True fails at once if Startup returns false, instead of leaving the
                    // AuthFlag wait to run out.
                    Assert.True(Service.Startup(Func.connected, Func.authedcallback, Func.messaggecallback, Func.ack, true, "127.0.0.1", server.RpcPort));
                    WaitFor(() => Func.AuthFlag);

                    TextBox phone = Find<TextBox>(login, "textphoneaccountinput");
                    Raise(phone, "MouseClick", Left);
                    // The phone number is set through Text. The password is typed only as raised
                    // events, and OnKeyDown and OnKeyPress insert no characters themselves. The
                    // final check that the password is abc123 therefore rests on the box's own
                    // handlers.
                    phone.Text = "13800000001";
                    TextBox password = Find<TextBox>(login, "textphonepasswordinput");
                    Raise(password, "MouseClick", Left);
                    foreach (char c in "abc123")
                    {
                        // A digit maps to Keys.D0 plus its value, and a letter maps to Keys.A plus
                        // its upper-case offset. For example, 'b' gives Keys.A+1, which is Keys.B,
                        // and '3' gives Keys.D3.
                        Raise(password, "KeyDown", new KeyEventArgs(char.IsDigit(c) ? Keys.D0 + (c - '0') : Keys.A + (char.ToUpper(c) - 'A')));
                        Raise(password, "KeyPress", new KeyPressEventArgs(c));
                    }
                    if (key != null)
                    {
                        // Only KeyDown is raised, since Delete yields no character and so no
                        // KeyPress.
                        Raise(password, "KeyDown", new KeyEventArgs(key.Value));
                    }
                    Control button = Find<Control>(login, "buttonlogin");
                    // The login button is a single control, so it gets enter, press and release
                    // itself, unlike the panel-and-label pairs that Click drives.
                    Raise(button, "MouseEnter", EventArgs.Empty);
                    Raise(button, "MouseDown", Left);
                    Raise(button, "MouseUp", Left);

                    // The result is checked again after the wait, so a timeout fails with the
                    // DialogResult mismatch.
                    WaitFor(() => login.DialogResult == DialogResult.OK, 20);
                    Assert.Equal(DialogResult.OK, login.DialogResult);
                    // memId was cleared to "" above, so "100001" can only have come from this
                    // login.
                    Assert.Equal("100001", Func.PersonInfo.memId);
                    Assert.Equal("abc123", Func.PersonInfo.password);
                }
            }
        }

        /// <summary>
        /// A card for 王强 (100003), with the friend flag as given and the other constructor
        /// arguments empty, null or false. Every ClickSend the card raises is appended to sent.
        /// </summary>
        private static FriendPersonCard Card(bool friend, List<About.ClickMoreItemEventArgs> sent)
        {
            Func.MyFriendInfo info = new Func.MyFriendInfo { memId = "100003", NickName = "王强", IsFriend = friend };
            FriendPersonCard card = new FriendPersonCard(info, new List<string>(), FriendPersonCard.CardState.Normal, null, false, "", false, null);
            card.ClickSend += (s, e) => sent.Add(e);
            card.Show();
            return card;
        }

        [Fact]
        public void PersonCardButtonsTakeTheEventsOfTheirPanelsAndLabels()
        {
            MainFormTests.NewUserFolder("card", "http://127.0.0.1:1");
            List<About.ClickMoreItemEventArgs> sent = new List<About.ClickMoreItemEventArgs>();

            FriendPersonCard card = Card(false, sent);
            Click(card, "paneladdfriend", "labeladdfriend");
            // The pointer leaves in the reverse of the order it entered, label first, then panel.
            Raise(Find<Control>(card, "labeladdfriend"), "MouseLeave", EventArgs.Empty);
            Raise(Find<Control>(card, "paneladdfriend"), "MouseLeave", EventArgs.Empty);
            Assert.True(Find<Control>(card, "panelsend").Visible);
            Assert.True(Find<Control>(card, "panelcancel").Visible);
            Click(card, "panelcancel", "labelcancel");
            Assert.True(card.IsDisposed);
            // 取消 closes the card without raising ClickSend.
            Assert.Empty(sent);

            // The same list is reused. It was shown to be empty above, so Single counts only this
            // card's event, and Single throws if there are none or several.
            card = Card(true, sent);
            Click(card, "panelsendmessage", "labelsendmessage");
            Assert.True(card.IsDisposed);
            About.ClickMoreItemEventArgs message = sent.Single();
            Assert.Equal(About.ClickMoreType.SendMessage, message.ClickType);
            // companyid carries the friend's memId.
            Assert.Equal("100003", message.companyid);
        }

        [Fact]
        public void AboutsUpdateDriversButtonTakesItsPanelsEventsAndTellsAMissingDriverTool()
        {
            MainFormTests.NewUserFolder("about", "http://127.0.0.1:1");
            Func.AutoLoginPara1 = new XmlHelper.AutoLoginPara();
            using (Form host = new Form { Size = new Size(600, 420) })
            {
                About about = new About();
                about.ClickMore += (s, e) => { };
                // The About control sits in a panel that fills a 600×420 host, so it is laid out
                // inside a parent window before it is shown.
                host.Controls.Add(new Panel { Dock = DockStyle.Fill, Controls = { about } });
                host.Show();
                Click(about, "panelupdate", "labelupdate");
                // The check looks for any visible TiShikuag window whose labeltitle reads
                // 缺少驱动执行文件. Single throws if such a window has no labeltitle or more than one.
                Func<bool> told = () => Application.OpenForms.OfType<TiShikuag>().Any(t => t.Visible && t.Controls.Find("labeltitle", true).Single().Text == "缺少驱动执行文件");
                WaitFor(told, 3);
                Assert.True(told());
            }
        }

        // A pushed message's notice in the left panel, painted, with the mouse moved onto its text (at text).
        private static MessageNoticeItem MoveOntoANoticesText(MainForm form, NewMessageNotice notice, out Point text)
        {
            // The push comes from 王五 (100030) with the text 在吗, and the wait expects it to become
            // the only notice.
            form.UpdateNewMessage("NewMessage", Push("在吗"));
            WaitFor(() => notice.Items.Count == 1, 5);
            MessageNoticeItem item = (MessageNoticeItem)notice.Items[0];
            // Refresh paints at once. The wait treats an empty ContentRect as the item not yet
            // painted.
            notice.Refresh();
            WaitFor(() => !item.ContentRect.IsEmpty, 3);
            // The point lies 5 pixels in from the text's left edge, at mid height. For example, a
            // ContentRect of (40,20,100,16) gives (45,28).
            text = new Point(item.ContentRect.X + 5, item.ContentRect.Y + item.ContentRect.Height / 2);
            Raise(notice, "MouseMove", new MouseEventArgs(MouseButtons.None, 0, text.X, text.Y, 0));
            return item;
        }

        [Fact]
        public void LeftNoticeEntryTakesAClickOnItsTextAndBelowIt()
        {
            MainForm form = OpenMainForm("notice");
            try
            {
                NewMessageNotice notice = (NewMessageNotice)Field(Field(form, "leftnotice"), "newMessageNotice1");
                MessageNoticeItem item = MoveOntoANoticesText(form, notice, out Point text);
                Raise(notice, "MouseDown", new MouseEventArgs(MouseButtons.Left, 1, text.X, text.Y, 0));
                // A press on the text makes that item the one held in textsleectitem.
                Assert.Same(item, Field(notice, "textsleectitem"));

                // This point is 20 pixels below the only item, so it lies on no notice.
                Point below = new Point(text.X, item.Bounds.Bottom + 20);
                Raise(notice, "MouseMove", new MouseEventArgs(MouseButtons.None, 0, below.X, below.Y, 0));
                Raise(notice, "MouseDown", new MouseEventArgs(MouseButtons.Left, 1, below.X, below.Y, 0));
                Assert.Equal("", notice.SelectText);
            }
            finally
            {
                form.Dispose();
            }
        }

        // A move from a notice's 清除 spot onto its text withdraws the hint that spot showed (HideToolTrip) and
        // does nothing else: no voice playback and no text-to-speech request (these go through the machine's proxy).
        // The hint is Mono's tooltip window (ToolTip.tooltip_window).
        [Fact]
        public void MoveOverANoticeHidesItsHintAndAsksForNoSpeech()
        {
            MainForm form = OpenMainForm("hover");
            List<string> asked = new List<string>();
            // Port 0 lets the system choose a free loopback port, which is read back below.
            TcpListener proxy = new TcpListener(IPAddress.Loopback, 0);
            proxy.Start();
            // A background thread records the first line of each connection, which is an HTTP
            // request's request line. Stop ends the blocking accept with a SocketException, and
            // that ends the thread. The list is locked because the test thread reads it.
            new Thread(() => { try { while (true) using (TcpClient c = proxy.AcceptTcpClient()) lock (asked) asked.Add(new StreamReader(c.GetStream()).ReadLine()); } catch (SocketException) { } }) { IsBackground = true }.Start();
            // DefaultWebProxy is process-wide, so it is put back in finally for the other tests.
            IWebProxy was = WebRequest.DefaultWebProxy;
            try
            {
                // The second argument is BypassOnLocal. Requests to local addresses skip the
                // recording proxy, and only outside requests reach it.
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port, true);
                NewMessageNotice notice = (NewMessageNotice)Field(Field(form, "leftnotice"), "newMessageNotice1");
                ToolTip tip = (ToolTip)Field(Field(form, "leftnotice"), "toolTip1");
                Control hint = (Control)Field(tip, "tooltip_window");
                MessageNoticeItem item = MoveOntoANoticesText(form, notice, out Point text);
                // It is painted again so QingChuRect is set before the wait reads it.
                notice.Refresh();
                WaitFor(() => !item.QingChuRect.IsEmpty, 3);

                // The point is the centre of the 清除 spot. MouseEnter follows the move so the
                // tooltip has a control to show on.
                Point clear = new Point(item.QingChuRect.X + item.QingChuRect.Width / 2, item.QingChuRect.Y + item.QingChuRect.Height / 2);
                Raise(notice, "MouseMove", new MouseEventArgs(MouseButtons.None, 0, clear.X, clear.Y, 0));
                Raise(notice, "MouseEnter", EventArgs.Empty);
                WaitFor(() => hint.Visible, 5);
                Assert.Equal("清除", tip.GetToolTip(notice));
                Assert.True(hint.Visible);

                Raise(notice, "MouseMove", new MouseEventArgs(MouseButtons.None, 0, text.X, text.Y, 0));
                // The pause gives the hint time to hide, and gives any speech request time to
                // reach the proxy.
                WaitFor(() => false, 1);
                Assert.False(hint.Visible);
                // Null lines come from connections closed before any line was sent. Any request
                // line naming text2audio fails the test.
                lock (asked) Assert.DoesNotContain(asked, line => line != null && line.Contains("text2audio"));
            }
            finally
            {
                WebRequest.DefaultWebProxy = was;
                proxy.Stop();
                form.Dispose();
            }
        }

        // The pickers behind create group (BuildGroup) and transfer group owner (TransferManager) open: their Load
        // runs to its end, so nothing is thrown to the message loop.
        [Fact]
        public void GroupPickersOpenWithoutThrowingAndListThePeople()
        {
            MainFormTests.NewUserFolder("pickers", "http://127.0.0.1:1");
            List<Func.MyFriendInfo> people = new List<Func.MyFriendInfo>
            {
                new Func.MyFriendInfo { memId = "100002", NickName = "李娜" },
                new Func.MyFriendInfo { memId = "100003", NickName = "王强" },
            };
            List<Exception> thrown = new List<Exception>();
            // The message loop hands exceptions from Load to Application.ThreadException, and they
            // are collected here. The handler is removed in finally because the event is static.
            ThreadExceptionEventHandler keep = (s, e) => thrown.Add(e.Exception);
            Application.ThreadException += keep;
            try
            {
                using (TransferManager transfer = new TransferManager(people, "100001", "300001"))
                using (BuildGroup build = new BuildGroup("创建群聊", new List<Func.PersonInAllCompany>(), people, new List<Func.GroupInfo>(),
                    MainForm.CreateComponentType.OpenCreateGroup, new List<string> { "100001" }, "", new List<Func.SpecialConcerd>()))
                {
                    transfer.Show();
                    build.Show();
                    // After the pause, both forms' Load has run on the message loop.
                    WaitFor(() => false, 1);
                    Assert.Empty(thrown);
                    _CUSTOM_CONTROLS.ChatListBox list = (_CUSTOM_CONTROLS.ChatListBox)Field(transfer, "chatListBox1");
                    // The transfer list holds exactly the people given, in the same order,
                    // compared by ID.
                    Assert.Equal(new[] { "100002", "100003" }, list.Items.Cast<_CUSTOM_CONTROLS._ChatListBox.ChatListItem>().Select(i => i.ID));
                }
            }
            finally
            {
                Application.ThreadException -= keep;
            }
        }

        [Fact]
        public void TrayEntryOfAHiddenMainWindowOpensThatChat()
        {
            MainForm form = OpenMainForm("tray");
            try
            {
                // The window is hidden before the push, so the new message is listed in the tray
                // window.
                form.Hide();
                form.UpdateNewMessage("NewMessage", Push("在吗"));
                // the tray message window, as hovering the tray icon shows it, and a click on its one row
                Form tray = (Form)Field(form, "form");
                tray.Show();
                Control rows = (Control)Field(tray, "trayItems");
                var entries = (List<_ChatPanel.TrayControl.TrayItem>)Field(rows, "items");
                // The wait ends only when there is exactly one row and its bounds contain (5,5),
                // the point where Left clicks.
                WaitFor(() => entries.Count == 1 && entries[0].Bounds.Contains(Left.Location), 5);
                Raise(rows, "MouseClick", Left);

                solnotra.RightPanel.FriendChat chat = (solnotra.RightPanel.FriendChat)MainForm.RightPanelForm[MainForm.PanelName.FriendChat];
                // The clicked chat must be the panel shown at index 0 of Panel2, and it must be
                // opened for the sender 100030.
                Assert.Same(chat, ((SplitContainer)Field(form, "splitContainer1")).Panel2.Controls[0]);
                Assert.Equal("100030", chat.MemID);
            }
            finally
            {
                form.Dispose();
            }
        }
    }
}
