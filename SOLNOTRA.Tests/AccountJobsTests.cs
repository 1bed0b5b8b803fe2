/*
 * Drives account flows of the client through its real forms by invoking the protected event
 * methods of their controls, so each test runs the same handlers a user's click would. A
 * StartScreensTests instance supplies the local server process, user folders and helpers such as
 * Find, Query and WaitFor, and it is disposed with this class. Modal dialogs are answered by
 * WinForms timers whose ticks run inside the dialogs' own message loops. QrLogin chains a login
 * window, a scan command on the server's console and a wait for DialogResult.OK, and the later
 * tests open MainForm on the global Func state that login leaves behind.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _CUSTOM_CONTROLS;
using _CUSTOM_CONTROLS._ChatListBox;
using solnotra;
using Xunit;

namespace SOLNOTRA.Tests
{
    /// <summary>
    /// Register's phone step, log out from the account page, the QR login of a member with no company and the first
    /// company after a first login, through the controls' own events; the server stand-in and the fresh
    /// user folder are StartScreensTests'.
    /// </summary>
    [Collection("Forms")]
    public class AccountJobsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test gets its own
        /// helper, and Dispose hands the cleanup back to it.
        /// </summary>
        private readonly StartScreensTests screens = new StartScreensTests();

        public void Dispose()
        {
            screens.Dispose();
        }

        // Raises a control's event as a user's action does (OnMouseClick, OnMouseUp...).
        internal static void Raise(Control control, string method, EventArgs e)
        {
            // The method is looked up on Control itself, so only methods Control declares can be
            // named here; overrides in subclasses still run because Invoke dispatches virtually.
            // An unknown name gives a null MethodInfo, and the call then throws
            // NullReferenceException.
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        [Fact]
        public void TheRegisterLinkAsksThePhoneFirstThenOpensRegister4InItsPlace()
        {
            // Cleared so the final phone assertion can only pass if the register steps set it.
            Func.PersonInfo.phone = "";
            SolnotraLogin login = new SolnotraLogin(false, "", new Point(100, 100));
            login.Show();
            Register3 register3 = null;
            Register4 register4 = null;
            // Starts true, so the assertion fails if the Register3 step never ran at all.
            bool emptyWentOn = true;
            Point place = Point.Empty;
            // Register3 and Register4 are modal: the steps run in their message loops (one timer each: a tick that
            // is still running doesn't come again), as the user's clicks come.
            var steps3 = new System.Windows.Forms.Timer { Interval = 200 };
            var steps4 = new System.Windows.Forms.Timer { Interval = 200 };
            steps3.Tick += (s, e) =>
            {
                // The assignment inside the condition keeps the form once it is found, so later
                // ticks skip the block; ticks keep coming until the timer is disposed.
                if (register3 == null && (register3 = Application.OpenForms.OfType<Register3>().FirstOrDefault(f => f.Visible)) != null)
                {
                    Control next = StartScreensTests.Find<Control>(register3, "buttonnext");
                    TextBox phone = StartScreensTests.Find<TextBox>(register3, "textphoneaccountinput");
                    // First press of Next with the phone field left empty; the check right after
                    // it records whether the dialog went on anyway.
                    Raise(phone, "OnMouseClick", StartScreensTests.Left());
                    Raise(next, "OnMouseUp", StartScreensTests.Left());
                    emptyWentOn = !register3.Visible || Application.OpenForms.OfType<Register4>().Any();
                    phone.Text = "13900000066";
                    // Taken before the valid press, so Register4's position can be compared with
                    // the place where Register3 stood.
                    place = register3.Location;
                    Raise(next, "OnMouseUp", StartScreensTests.Left());
                }
            };
            steps4.Tick += (s, e) =>
            {
                if (register4 == null && (register4 = Application.OpenForms.OfType<Register4>().FirstOrDefault(f => f.Visible)) != null)
                {
                    // Closing Register4 ends its modal loop, which lets Register3's handler and
                    // then the label's click handler return.
                    Raise(StartScreensTests.Find<PictureBox>(register4, "pictureBoxClose"), "OnMouseClick", StartScreensTests.Left());
                }
            };
            steps3.Start();
            steps4.Start();
            using (login)
            {
                // This call returns only after the modal dialogs it opens have closed, which is
                // why both timers were started before it.
                Raise(StartScreensTests.Find<Label>(login, "labelregister"), "OnMouseClick", StartScreensTests.Left());
                // Disposing the timers stops their ticks from reaching forms that later tests
                // open.
                steps3.Dispose();
                steps4.Dispose();
                Assert.False(emptyWentOn);
                Assert.NotNull(register4);
                // The stored phone carries a +86 prefix added in front of the digits typed into
                // the field.
                Assert.Equal("+8613900000066", Func.PersonInfo.phone);
                Assert.Equal(place, register4.Location);
                Assert.True(login.Visible);
                // No Register3 is left open, so Register4 took its place instead of opening over
                // it.
                Assert.Empty(Application.OpenForms.OfType<Register3>());
            }
        }

        [Fact]
        public void LogOutOnTheAccountPageClosesMoreAndTellsTheMainWindow()
        {
            StartScreensTests.NewUser("100001");
            using (More more = new More())
            {
                About.ClickMoreType? told = null;
                // Keeps the type the event carries, so the assertion checks that ExitLogin was
                // sent and not merely that the event fired.
                more.ClickFormMore += (s, e) => told = e.ClickType;
                more.Show();
                Raise(StartScreensTests.Find<Label>(more, "labelAccountSettings"), "OnMouseClick", StartScreensTests.Left());
                // Single throws if the click added no AccountSettings page to panel1, or more than
                // one.
                AccountSettings page = StartScreensTests.Find<Panel>(more, "panel1").Controls.OfType<AccountSettings>().Single();
                // Button.PerformClick fires only when the button can be selected, which is why
                // More was shown first.
                StartScreensTests.Find<Button>(page, "buttonExitLogin").PerformClick();
                Assert.Equal(About.ClickMoreType.ExitLogin, told);
                Assert.False(more.Visible);
            }
        }

        // The login window's QR login, scanned by memId on the stand-in's console (on a fresh user folder, or the last one).
        private SolnotraLogin QrLogin(string memId, bool sameUserFolder = false)
        {
            screens.StartServer();
            if (!sameUserFolder)
            {
                StartScreensTests.NewUser(memId);
            }
            // Cleared so the assertions can only see the item the login itself sets.
            Func.Mylistitem = null;
            // as the login window's authed callback sets them once the connection stands
            Func.CurrentNetworkStatus = Func.StartServiceFlag = Func.AuthFlag = true;
            SolnotraLogin login = new SolnotraLogin(false, "", new Point(100, 100));
            login.Show();
            Raise(StartScreensTests.Find<Label>(login, "labelsaoma"), "OnMouseClick", StartScreensTests.Left());
            // The server must have issued a QR code before the scan command is written to its
            // console.
            Assert.NotNull(screens.ServerLine("[qr] code "));
            // The server's standard input takes "scan" followed by the member id, as a phone
            // scanning the code would.
            screens.server.StandardInput.WriteLine("scan " + memId);
            StartScreensTests.WaitFor(() => login.DialogResult == DialogResult.OK, 20);
            return login;
        }

        [Fact]
        public void QrLoginOfAMemberWithNoCompanyLogsIn()
        {
            using (SolnotraLogin login = QrLogin("100004"))
            {
                Assert.Equal(DialogResult.OK, login.DialogResult);
                Assert.Equal("100004", Func.PersonInfo.memId);
                // A member without a company ends the login with an empty pubActId.
                Assert.Equal("", Func.Mylistitem.pubActId);
            }
        }

        [Fact]
        public void AFirstLoginMakesTheMembersCompanyCurrentInMyCompany()
        {
            using (SolnotraLogin login = QrLogin("100003"))
            {
                Assert.Equal(DialogResult.OK, login.DialogResult);
            }
            // the first login on this user folder: no company was current before
            StartScreensTests.NewUser("100003");
            Func.Mylistitem = new Func.CloudSearch();
            MainForm form = new MainForm();
            var confirm = new System.Windows.Forms.Timer { Interval = 100 };
            try
            {
                form.Show();
                // saved as the current company, as the next login reads it
                string current = "select pubActId from MyConcerdCompany where IsConcerd='1'";
                // Polls the query for up to 20 seconds, until MainForm writes a row with
                // IsConcerd='1'.
                StartScreensTests.WaitFor(() => StartScreensTests.Query(current).Rows.Count > 0, 20);
                Assert.Equal("200001", StartScreensTests.Query(current).Rows[0][0]);
                // the billing stand-in answers unpaid: the arrears notice over 我的企业 is confirmed
                confirm.Tick += (s, e) => Application.OpenForms.OfType<QianFeiTiShiKuang>().Where(f => f.Visible).ToList()
                    .ForEach(f => Raise(StartScreensTests.Find<Label>(f, "labelok"), "OnMouseUp", StartScreensTests.Left()));
                confirm.Start();
                // MainForm keeps these controls in private fields, so they are read by reflection.
                Raise((Control)typeof(MainForm).GetField("pictureBoxwode", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form), "OnMouseClick", StartScreensTests.Left());
                ChatListBox list = (ChatListBox)typeof(MainForm).GetField("chatListBox1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                Assert.Contains(list.Items.Cast<ChatListItem>(), item => item.ID == "200001");
                Assert.Equal("渝智科技有限公司", Func.Mylistitem.pubActName);
            }
            finally
            {
                confirm.Dispose();
                form.Dispose();
            }
        }

        [Fact]
        public void ASecondLoginOnTheSameUserFolderStillListsTheFriends()
        {
            // Round 1 logs in on a fresh user folder, and round 2 logs in again on the same folder
            // because sameUserFolder is true.
            for (int login = 1; login <= 2; login++)
            {
                // The server process from the previous round is killed and awaited, so StartServer
                // begins a new one.
                if (screens.server != null)
                {
                    screens.server.Kill();
                    screens.server.WaitForExit();
                }
                using (SolnotraLogin window = QrLogin("100001", login == 2))
                {
                    Assert.True(window.DialogResult == DialogResult.OK, "login " + login);
                }
                MainForm form = new MainForm();
                try
                {
                    form.Show();
                    Raise((Control)typeof(MainForm).GetField("pictureBoxtongxunlu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form), "OnMouseClick", StartScreensTests.Left());
                    ChatListBox list = (ChatListBox)typeof(MainForm).GetField("chatListBox1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                    ListClickTests.ClickRow(list, ListClickTests.Row(list, "电子人好友"));
                    ChatListBox friends = (ChatListBox)ContactsCompanyTests.Get(MainForm.RightPanelForm[MainForm.PanelName.MyFriend], "chatListBox1");
                    // Only the two expected friend ids are kept and sorted, so other entries in
                    // the list do not change the count.
                    Func<string[]> shown = () => friends.Items.Cast<ChatListItem>().Select(item => item.ID).Where(id => id == "100002" || id == "100003").OrderBy(id => id).ToArray();
                    StartScreensTests.WaitFor(() => shown().Length == 2, 20);
                    // The failure message names the round and the ids that were shown.
                    Assert.True(shown().Length == 2, "login " + login + " lists " + string.Join(",", shown()));
                }
                finally
                {
                    form.Dispose();
                }
            }
        }
    }
}
