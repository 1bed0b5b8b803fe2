/*
 * Runs the screens around the login (More's settings pages, About, Register4 and the member-number
 * and QR logins) by calling their event handlers through reflection on a fresh program folder.
 * Tests that need a server start the SolnotraServer program under mono on four free loopback
 * ports, point Func.Search at its HTTP port and connect Service to its RPC port. A background
 * thread collects the server's stdout so ServerLine can find issued codes and login events. Static
 * Func settings are captured when each test's instance is built and put back in Dispose, which
 * also closes toasts and kills the server.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using solnotra;
using solnotra.Tool;
using Xunit;

namespace SOLNOTRA.Tests
{
    /// <summary>
    /// The screens around the login: the settings pages of More, the register window and the member-number
    /// and QR logins, run through their own handlers on a fresh user folder, against the server stand-in
    /// (stubs/SolnotraServer) started on free ports of 127.0.0.1 where they talk to the server.
    /// </summary>
    [Collection("Forms")]
    public class StartScreensTests : IDisposable
    {
        /// <summary>
        /// Null until StartServer runs; Dispose kills it only when set.
        /// </summary>
        internal Process server;
        private int rpcPort;
        /// <summary>
        /// Server stdout lines read after the startup banner; cleared at each StartServer and
        /// before each code request, guarded by a lock on the list.
        /// </summary>
        private readonly List<string> serverLines = new List<string>();

        // What these tests set for the whole program, put back after each test.
        private readonly object[] saved = { Func.SOLNOTRAExePath, Func.databasecfg, Func.database, Func.AutoLoginPara1, Func.Search, Func.Mylistitem, Func.deviceToken };

        public void Dispose()
        {
            // Toasts a test left open are disposed; the list is copied first because disposing a
            // form changes Application.OpenForms.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is TiShikuag).ToList())
            {
                f.Dispose();
            }
            if (server != null)
            {
                // WaitForExit after Kill means the process has ended before the next test starts
                // its own.
                server.Kill();
                server.WaitForExit();
            }
            // Cast back in the order the saved array was filled.
            Func.SOLNOTRAExePath = (string)saved[0];
            Func.databasecfg = (solnotra.Tool.databasetool)saved[1];
            Func.database = (solnotra.Tool.databasetool)saved[2];
            Func.AutoLoginPara1 = (XmlHelper.AutoLoginPara)saved[3];
            Func.Search = (string)saved[4];
            Func.Mylistitem = (Func.CloudSearch)saved[5];
            Func.deviceToken = (string)saved[6];
        }

        // Starts the server stand-in, points Func.Search at its HTTP API and connects Service to its socket RPC.
        internal void StartServer()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries' folder until one holds SOLNOTRA.sln, the root the
            // server program's path is built from.
            while (!File.Exists(Path.Combine(root, "SOLNOTRA.sln")))
            {
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            }
            // Four free ports, used for RPC, HTTP, robot and OMCS in that order.
            int[] ports = RemoteControlTests.FreePorts(4);
            rpcPort = ports[0];
            int httpPort = ports[1];
            string args = Path.Combine(root, "stubs/SolnotraServer/bin/Debug/SolnotraServer.exe") + " --bind 127.0.0.1 --http-port " + httpPort + " --robot-port " + ports[2] + " --rpc-port " + rpcPort + " --omcs-port " + ports[3];
            // Standard input is redirected so tests can type commands to the server, as "scan
            // 100003" does; standard output is its log.
            server = Process.Start(new ProcessStartInfo("mono", args) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            string line;
            // Lines are skipped until the banner naming the HTTP port; a null line means the
            // output ended first, which the assert reports.
            while ((line = server.StandardOutput.ReadLine()) != null && !line.StartsWith("HTTP and websocket on 127.0.0.1:" + httpPort))
            {
            }
            Assert.NotNull(line);
            lock (serverLines) serverLines.Clear();
            // From here a background thread keeps reading stdout into serverLines for as long as
            // the process writes.
            new Thread(() =>
            {
                string l;
                while ((l = server.StandardOutput.ReadLine()) != null)
                {
                    lock (serverLines) serverLines.Add(l);
                }
            }) { IsBackground = true }.Start();
            Func.Search = "http://127.0.0.1:" + httpPort;
            // Service.OnAuthed still reaches a login window's own OnAuthed, as on its own connection.
            ManualResetEvent authed = new ManualResetEvent(false);
            // The authed callback wraps Service.OnAuthed and signals the event, so both Startup
            // returning true and the handshake within five seconds are required.
            Assert.True(Service.Startup(Service.OnConnected, () => { Service.OnAuthed(); authed.Set(); }, Service.OnMessage, Service.OnAck, true, "127.0.0.1", rpcPort));
            Assert.True(authed.WaitOne(5000));
        }

        /// <summary>
        /// Returns the latest server line starting with start, waiting up to WaitFor's ten seconds;
        /// null if none came.
        /// </summary>
        internal string ServerLine(string start)
        {
            string found = null;
            WaitFor(() => { lock (serverLines) found = serverLines.LastOrDefault(l => l.StartsWith(start)); return found != null; });
            return found;
        }

        // A fresh program folder (with the ffmpeg.exe the user folder copies), settings DB and user DB for memId.
        internal static string NewUser(string memId)
        {
            // A unique temp folder per call, so tests share no files.
            string folder = Path.Combine(Path.GetTempPath(), "start_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // ffmpeg.exe is copied from the working directory; File.Copy throws if it is missing
            // there.
            File.Copy("ffmpeg.exe", Path.Combine(folder, "ffmpeg.exe"));
            Func.SOLNOTRAExePath = folder;
            XmlHelper.OperationTotalXml2(folder, folder, false);
            Func.AutoLoginPara1 = new XmlHelper.AutoLoginPara();
            Settings();
            Func.PersonInfo.memId = memId;
            // Cleared so CreatChatFile builds a new user DB and assigns it through the ref
            // argument.
            Func.database = null;
            // Keys "0" to "14" map to the table names the user DB is created with.
            var tables = new Dictionary<string, string>
            {
                { "0", Func.robottabelname }, { "1", Func.persontabelname }, { "2", Func.grouptabelname }, { "3", Func.Deletetabelname },
                { "4", Func.Emojiabelname }, { "5", Func.MyConcerdCompanyTabelName }, { "6", Func.PersonCompanyInfoTabelName },
                { "7", Func.GroupAndPersonInfoTabelName }, { "8", Func.GroupAndCompanyMemberInfo }, { "9", Func.CompanyAddressMemberInfoTabelName },
                { "10", Func.UpdatedDataTabel }, { "11", Func.LoginTableName }, { "12", Func.FavoriteExpression }, { "13", Func.LatestNews }, { "14", Func.DeleteOneRecord },
            };
            XmlHelper4.CreatChatFile(folder, folder, ref Func.database, tables, "1.0.0.0");
            return folder;
        }

        /// <summary>
        /// Reads the current auto-login parameters through Func.databasecfg into a new
        /// AutoLoginPara; the update flag is discarded.
        /// </summary>
        private static XmlHelper.AutoLoginPara Settings()
        {
            XmlHelper.AutoLoginPara para = new XmlHelper.AutoLoginPara();
            bool update = false;
            XmlHelper.GetAutoLoginFlag(Func.SettingTablename, Func.databasecfg, ref para, ref update);
            return para;
        }

        /// <summary>
        /// Runs sql on the user DB; ExecuteQuery's returned text must be null or empty, anything
        /// else fails the test.
        /// </summary>
        internal static DataTable Query(string sql)
        {
            DataTable dt;
            Assert.Equal("", Func.database.ExecuteQuery(sql, null, out dt) ?? "");
            return dt;
        }

        /// <summary>
        /// Same polling as in the robot tests: DoEvents every 20 ms until done or the timeout,
        /// which defaults to ten seconds here.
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
        /// Searches the whole control tree by name; Single throws if the name is missing or found
        /// twice.
        /// </summary>
        internal static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Invokes an event handler by name with sender and args as given; an overloaded name makes
        /// GetMethod throw.
        /// </summary>
        private static void Handler(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        /// <summary>
        /// A single left click at client point (1,1) for handlers that take MouseEventArgs.
        /// </summary>
        internal static MouseEventArgs Left()
        {
            return new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0);
        }

        // A click on one of More's entries (its labels' MouseClick), then the page it put in its panel.
        private static T OpenPage<T>(More more, string label) where T : UserControl
        {
            // Every entry label goes through labelAccountSettings_MouseClick, and the sender label
            // decides which page opens.
            Handler(more, "labelAccountSettings_MouseClick", Find<Label>(more, label), Left());
            WaitFor(() => false, 1);
            // SingleOrDefault returns null when the page is not in panel1, so callers assert on it
            // instead of getting an exception.
            return Find<Panel>(more, "panel1").Controls.OfType<T>().SingleOrDefault();
        }

        // A toast (TiShikuag) showing the title.
        private static bool Toast(string title)
        {
            // Only visible toasts count, each matched by its labeltitle text.
            return Application.OpenForms.OfType<TiShikuag>().Any(t => t.Visible && t.Controls.Find("labeltitle", true).Single().Text == title);
        }

        // A click on one of the general settings check boxes: enter, press, release.
        private static void Check(GeneralSettings page, string box)
        {
            PictureBox sender = Find<PictureBox>(page, box);
            // All check boxes share the autostart handlers and the sender picture box picks the
            // setting; enter, down, up is the order a real pointer gives.
            Handler(page, "pictureBoxautostart_MouseEnter", sender, EventArgs.Empty);
            Handler(page, "pictureBoxautostart_MouseDown", sender, Left());
            Handler(page, "pictureBoxautostart_MouseUp", sender, Left());
        }

        /// <summary>
        /// The Wow6432Node path is the 32-bit view of the Run key.
        /// </summary>
        private const string RunKey = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Run";

        private static object RunValue()
        {
            using (RegistryKey run = Registry.LocalMachine.OpenSubKey(RunKey))
            {
                // Null when either the key or the 电子人 value is missing.
                return run == null ? null : run.GetValue("电子人");
            }
        }

        [Fact]
        public void GeneralSettingsSaveAutoLoginInTheSettingsAndAutoStartInTheRunKey()
        {
            string folder = NewUser("100001");
            // Auto login saves this phone and password as its username and password.
            Func.PersonInfo.phone = "+8613800000001";
            Func.PersonInfo.password = "abc123";
            // The Run key Windows has (64-bit view, as the page writes it here); the value is put back afterwards.
            object before;
            // Any existing 电子人 value is kept and removed, so the test starts with no autostart
            // entry; finally puts it back or deletes it again.
            using (RegistryKey run = Registry.LocalMachine.CreateSubKey(RunKey))
            {
                before = run.GetValue("电子人");
                run.DeleteValue("电子人", false);
            }
            try
            {
                using (More more = new More())
                {
                    more.Show();
                    GeneralSettings page = OpenPage<GeneralSettings>(more, "labelGeneralSettings");
                    Assert.NotNull(page);

                    // The first click turns auto login on; the second turns it off and clears the
                    // username.
                    Check(page, "pictureBoxautologin");
                    XmlHelper.AutoLoginPara on = Settings();
                    Assert.Equal("1", on.AutoLoginFlag);
                    Assert.Equal("+8613800000001", on.username);
                    Assert.Equal("abc123", on.password);
                    Check(page, "pictureBoxautologin");
                    XmlHelper.AutoLoginPara off = Settings();
                    Assert.Equal("0", off.AutoLoginFlag);
                    Assert.Equal("", off.username);

                    Check(page, "pictureBoxautostart");
                    string value = (string)RunValue();
                    // Path.Combine(folder, "") yields folder itself, so the value must start with
                    // the program folder and end with " -autostart".
                    Assert.StartsWith(Path.Combine(folder, ""), value);
                    Assert.EndsWith(" -autostart", value);
                    Assert.True(Settings().AutoRunFlag);
                    // The toast appears through the message loop, so WaitFor pumps up to three
                    // seconds before the assert.
                    WaitFor(() => Toast("设置开机启动成功"), 3);
                    Assert.True(Toast("设置开机启动成功"));

                    // The page opened again shows the box from the Run value.
                    page = OpenPage<GeneralSettings>(more, "labelGeneralSettings");
                    // With the value present the reopened page starts with the box on, so this
                    // click turns autostart off and deletes the value.
                    Check(page, "pictureBoxautostart");
                    Assert.Null(RunValue());
                    Assert.False(Settings().AutoRunFlag);
                    WaitFor(() => Toast("关闭成功"), 3);
                    Assert.True(Toast("关闭成功"));
                }
            }
            finally
            {
                using (RegistryKey run = Registry.LocalMachine.CreateSubKey(RunKey))
                {
                    if (before != null)
                    {
                        run.SetValue("电子人", before);
                    }
                    else
                    {
                        run.DeleteValue("电子人", false);
                    }
                }
            }
        }

        [Fact]
        public void ClearingDeviceOrContactRecordsEmptiesThatHistoryAndItsFilesOnlyAndSaysDone()
        {
            NewUser("100001");
            // One row per history table and list, plus robot image, person image and voice files,
            // so the test can check what each clear removes and what it leaves.
            Func.database.ExecuteNonQuery("insert into RobotRecord(pubActId,RobotID,Record,SendType,MsgId) values('200001','r1','你好',0,'m1')");
            Func.database.ExecuteNonQuery("insert into MyConcerdCompany(pubActId,pubActName,ChatContent,ChatTime) values('200001','公司','你好','2026-12-13 10:00:00')");
            Func.database.ExecuteNonQuery("insert into PersonRecord(Memid,Record,SendType,Success,MsgId) values('100002','在吗',0,'1','m2')");
            Func.database.ExecuteNonQuery("insert into GroupRecord(GroupId,Sender,Record,Success,MsgId) values('300001','100002','大家好','1','m3')");
            Func.database.ExecuteNonQuery("insert into GroupAndPersonInfo(MemidOrGroupID,NickName,ChatTime,ChatContent,ChatType) values('100002','李四','2026-12-13 10:00:00','在吗','0')");
            // A ChatType "4" row for 100003 beside the ChatType "0" row for 100002; after the
            // contact clear only 100002's row is left, with empty content.
            Func.database.ExecuteNonQuery("insert into GroupAndPersonInfo(MemidOrGroupID,NickName,ChatTime,ChatContent,ChatType) values('100003','王五','2026-12-13 10:00:00','临时','4')");
            File.WriteAllText(Path.Combine(Func.ChatRobotImagePath, "robot.png"), "x");
            File.WriteAllText(Path.Combine(Func.ChatPersonImagePath, "person.png"), "x");
            File.WriteAllText(Path.Combine(Func.VoicePath, "voice.amr"), "x");
            using (More more = new More())
            {
                more.Show();
                GeneralSettings page = OpenPage<GeneralSettings>(more, "labelGeneralSettings");

                Label device = Find<Label>(page, "labelcleardevice");
                // labelcleardevice_MouseUp serves both clear labels; the sender label decides
                // whether robot or contact history is cleared.
                Handler(page, "labelcleardevice_MouseUp", device, Left());
                Assert.Equal("清除完成", device.Text);
                Assert.Equal(0, Query("select * from RobotRecord").Rows.Count);
                // The company row stays but its ChatTime is blanked.
                Assert.Equal("", Query("select ChatTime from MyConcerdCompany").Rows[0][0]);
                Assert.Empty(Directory.GetFiles(Func.ChatRobotImagePath));
                // Each clear writes one DeleteRecord row, IsRobot '1' for robot history and '0'
                // for contacts.
                Assert.Equal(1, Query("select * from DeleteRecord where IsRobot='1'").Rows.Count);
                // The device clear leaves contact records and person images alone.
                Assert.Equal(1, Query("select * from PersonRecord").Rows.Count);
                Assert.Single(Directory.GetFiles(Func.ChatPersonImagePath));

                // The clear time (to the second) keys the deletion table: the second clear comes a second later.
                WaitFor(() => false, 1);
                Label contact = Find<Label>(page, "labelclearpersoncontact");
                Handler(page, "labelcleardevice_MouseUp", contact, Left());
                Assert.Equal("清除完成", contact.Text);
                Assert.Equal(0, Query("select * from PersonRecord").Rows.Count);
                Assert.Equal(0, Query("select * from GroupRecord").Rows.Count);
                DataTable list = Query("select MemidOrGroupID,ChatContent from GroupAndPersonInfo");
                Assert.Equal("100002", list.Rows.Cast<DataRow>().Single()[0]);
                Assert.Equal("", list.Rows[0][1]);
                Assert.Empty(Directory.GetFiles(Func.ChatPersonImagePath));
                // voice.amr is removed from the voice folder while ffmpeg.exe there stays.
                Assert.Equal(new[] { "ffmpeg.exe" }, Directory.GetFiles(Func.VoicePath).Select(Path.GetFileName));
                Assert.Equal(1, Query("select * from DeleteRecord where IsRobot='0'").Rows.Count);
                WaitFor(() => Toast("已清除"), 3);
                Assert.True(Toast("已清除"));
            }
        }

        // Types into one of Register4's password boxes key by key, as its KeyDown/KeyPress take them.
        private static void TypePassword(Register4 register, string box, string text)
        {
            TextBox sender = Find<TextBox>(register, box);
            // The box's MouseClick handler runs first, as focusing it with the mouse would.
            Handler(register, box + "_MouseClick", sender, Left());
            foreach (char c in text)
            {
                // Digits map to Keys.D0..D9 and letters to Keys.A..Z through the upper-case
                // letter; e.g. '4' gives Keys.D4 and 'b' gives Keys.B.
                Keys key = char.IsDigit(c) ? Keys.D0 + (c - '0') : Keys.A + (char.ToUpper(c) - 'A');
                Handler(register, box + "_KeyDown", sender, new KeyEventArgs(key));
                Handler(register, box + "_KeyPress", sender, new KeyPressEventArgs(c));
            }
        }

        // The register window with a code sent to Func.PersonInfo.phone (its send button: enter, press, release); the code issued.
        private string OpenRegisterAndSendCode(SolnotraLogin login, out Register4 register)
        {
            // Cleared so ServerLine cannot match a code line from an earlier request.
            lock (serverLines) serverLines.Clear();
            register = new Register4(login, new System.Drawing.Point(100, 100));
            register.Show();
            Panel send = Find<Panel>(register, "panelsend");
            Handler(register, "panelsend_MouseEnter", send, EventArgs.Empty);
            Handler(register, "panelsend_MouseDown", send, Left());
            Handler(register, "panelsend_MouseUp", send, Left());
            // The server logs each issued code as "[register] code for <phone>: <code>", so the
            // code is the text after the last space.
            string line = ServerLine("[register] code for " + Func.PersonInfo.phone + ": ");
            Assert.NotNull(line);
            return line.Substring(line.LastIndexOf(' ') + 1);
        }

        [Fact]
        public void RegisterSetsThePasswordWithTheSentCodeAndLogsInForTheLoginWindowAndTellsARefusedCode()
        {
            NewUser("100001");
            // The login window whose register link opens Register4 through Register3's next step (with the phone set,
            // see AccountJobsTests); its own start connects to www.portal.example:1976, then the link goes to the stand-in.
            SolnotraLogin login = new SolnotraLogin();
            // The server starts after the login window is built, so Service's connection from
            // StartServer is the one the register flow uses.
            StartServer();
            // As in a program just started: the login after registering makes the user's DB and company item.
            Func.database = null;
            Func.Mylistitem = null;
            Func.PersonInfo.memId = "";
            Func.PersonInfo.phone = "+8613900000077";
            Register4 register;
            try
            {
                string code = OpenRegisterAndSendCode(login, out register);
                using (register)
                {
                    // Any code other than the issued one must be refused; "111111" is used when
                    // the issued code happens to be "000000".
                    Find<TextBox>(register, "textVerificationCode").Text = code == "000000" ? "111111" : "000000";
                    TypePassword(register, "textBox1", "abc456");
                    TypePassword(register, "textBox2", "abc456");
                    // This handler is called with null sender and args.
                    Handler(register, "buttonlogin_MouseUp", null, null);
                    WaitFor(() => Toast("验证码错误"));
                    Assert.True(Toast("验证码错误"));
                }

                code = OpenRegisterAndSendCode(login, out register);
                using (register)
                {
                    Find<TextBox>(register, "textVerificationCode").Text = code;
                    TypePassword(register, "textBox1", "abc456");
                    TypePassword(register, "textBox2", "abc456");
                    Handler(register, "buttonlogin_MouseUp", null, null);
                    // Success is the login window's DialogResult turning OK, waited for up to 15
                    // seconds.
                    WaitFor(() => login.DialogResult == DialogResult.OK, 15);
                    Assert.Equal(DialogResult.OK, login.DialogResult);
                    Assert.Equal("+8613900000077", Func.PersonInfo.phone);
                    Assert.False(string.IsNullOrEmpty(Func.PersonInfo.memId));
                    // The server's log line confirms a login by this phone with the new member id.
                    Assert.NotNull(ServerLine("[login] +8613900000077 (" + Func.PersonInfo.memId + ")"));
                }
            }
            finally
            {
                // Every callback registered under these tags is cancelled, so none stays
                // registered after the test.
                Service.CancelAckCallBackFun("RegisterAppsendPhoneValidNum");
                Service.CancelAckCallBackFun("RegisterAppphoneNumValidSetPwd");
                Service.CancelAckCallBackFun("Login");
                login.Dispose();
            }
        }

        // A code asked for a phone the server does not know: the tip is shown on the window's thread and closes after its 2 s.
        [Fact]
        public void SendingACodeToAnUnknownPhoneShowsATipThatClosesItself()
        {
            NewUser("100001");
            SolnotraLogin login = new SolnotraLogin();
            StartServer();
            // A phone number the server refuses to send a code to.
            Func.PersonInfo.phone = "+861";
            try
            {
                using (Register4 register = new Register4(login, new System.Drawing.Point(100, 100)))
                {
                    register.Show();
                    Panel send = Find<Panel>(register, "panelsend");
                    Handler(register, "panelsend_MouseEnter", send, EventArgs.Empty);
                    Handler(register, "panelsend_MouseDown", send, Left());
                    Handler(register, "panelsend_MouseUp", send, Left());
                    WaitFor(() => Toast("请输入有效手机号码"));
                    Assert.True(Toast("请输入有效手机号码"));
                    // The tip must then close by itself within five seconds.
                    WaitFor(() => !Toast("请输入有效手机号码"), 5);
                    Assert.False(Toast("请输入有效手机号码"));
                }
            }
            finally
            {
                Service.CancelAckCallBackFun("RegisterAppsendPhoneValidNum");
                Service.CancelAckCallBackFun("RegisterAppphoneNumValidSetPwd");
                login.Dispose();
            }
        }

        // A register sent in the resend countdown's last seconds and refused: the countdown ends while it waits,
        // and the 10 s wait still ends, in a login window with the failure tip.
        [Fact]
        public void RegisterRefusedAsTheCountdownEndsStillTimesOutToTheLoginWindow()
        {
            NewUser("100001");
            SolnotraLogin login = new SolnotraLogin();
            StartServer();
            Func.PersonInfo.phone = "+8613900000078";
            Register4 register;
            try
            {
                string code = OpenRegisterAndSendCode(login, out register);
                using (register)
                {
                    Label countdown = Find<Label>(register, "labelsend");
                    // The resend countdown label counts down in seconds; up to 65 seconds are
                    // allowed for it to reach "3s" before the refused register is sent.
                    WaitFor(() => countdown.Text == "3s", 65);
                    Find<TextBox>(register, "textVerificationCode").Text = code == "000000" ? "111111" : "000000";
                    TypePassword(register, "textBox1", "abc456");
                    TypePassword(register, "textBox2", "abc456");
                    SolnotraLogin again = null;
                    // A WinForms timer runs on the UI thread during WaitFor's DoEvents and catches
                    // a second visible SolnotraLogin, closing it once found.
                    var look = new System.Windows.Forms.Timer { Interval = 300 };
                    look.Tick += (s, e) =>
                    {
                        if ((again = Application.OpenForms.OfType<SolnotraLogin>().FirstOrDefault(f => f != login && f.Visible)) != null)
                        {
                            look.Stop();
                            again.Close();
                        }
                    };
                    look.Start();
                    Handler(register, "buttonlogin_MouseUp", null, null);
                    WaitFor(() => again != null, 15);
                    look.Dispose();
                    Assert.NotNull(again);
                    // The register window is hidden once the wait ends in the new login window.
                    Assert.False(register.Visible);
                }
            }
            finally
            {
                Service.CancelAckCallBackFun("RegisterAppsendPhoneValidNum");
                Service.CancelAckCallBackFun("RegisterAppphoneNumValidSetPwd");
                login.Dispose();
            }
        }

        [Fact]
        public void MemberNumberAndQrLoginsAreAnsweredAsTheLoginWindowReadsThem()
        {
            StartServer();
            var replies = new Dictionary<string, string>();
            var replied = new AutoResetEvent(false);
            // One reply slot per tag; the AutoResetEvent signals each arrival to send.
            Service.CenterCallbackHandle reply = (t, m) => { lock (replies) replies[t] = m; replied.Set(); };
            // send registers the ack callback for tag, sends method with a UUID and a body (a
            // string goes as it is, anything else is serialized to JSON), waits up to five seconds
            // for the ack, then unregisters the tag and returns the reply.
            Func<string, string, string, object, string> send = (method, tag, uuid, body) =>
            {
                Service.RegisterAckCallBackFun(tag, reply);
                // The tag bytes ride with the request, so the ack comes back under the same tag.
                Assert.True(Service.Request((int)OMCS.Packets.PacketType.PT_RequestSubpackage, method, Encoding.UTF8.GetBytes(tag), uuid, Encoding.UTF8.GetBytes(body as string ?? JsonConvert.SerializeObject(body))));
                Assert.True(replied.WaitOne(5000));
                Service.CancelAckCallBackFun(tag);
                lock (replies) return replies[tag];
            };
            string uuid = Func.GuidTo16String();

            // Member number and password (SolnotraLogin LoginType 1), read as PhoneLoginUIUpdate reads it.
            Func<string, solnotra.DataType.PersonInfo> memberLogin = pwd => new solnotra.DataType.PersonInfo(send("LoginApp.memberLogin", "Login", uuid,
                new Dictionary<object, object> { { "memId", "100002" }, { "pwd", pwd }, { "deviceToken", Func.deviceToken }, { "type", Func.LoginType } }));
            solnotra.DataType.PersonInfo member = memberLogin("abc123");
            Assert.Equal("0", member.state);
            Assert.Equal("100002", member.memId);
            Assert.False(string.IsNullOrEmpty(member.phone));
            Assert.False(string.IsNullOrEmpty(member.token));
            solnotra.DataType.PersonInfo refused = memberLogin("abc124");
            Assert.NotEqual("0", refused.state);
            Assert.Equal("密码错误", refused.info);

            // QR: the code's uuid (as GetUUID reads it), then polling until the phone app scans it.
            JObject produced = JObject.Parse(send("LoginApp.MemberQRCodeProduceUUID", "GetUUID", Func.GuidTo16String(), "{}"));
            Assert.Equal("成功", produced["info"].ToString());
            // params is turned to text and parsed again, which yields uuid whether params holds an
            // object or JSON text.
            string qr = JObject.Parse(produced["params"].ToString())["uuid"].ToString();
            Func<string> poll = () => send("LoginApp.MemberQRCodePollingByUUID", "PollingByUUID", "",
                new Dictionary<object, object> { { "uuid", qr }, { "deviceToken", 0 }, { "type", Func.LoginType } });
            Assert.NotEqual("成功", JObject.Parse(poll())["info"].ToString());
            // A command on the server's stdin marks the QR as scanned by member 100003; the log
            // line confirms it before polling again.
            server.StandardInput.WriteLine("scan 100003");
            Assert.NotNull(ServerLine("[qr] " + qr + " scanned"));
            string scanned = poll();
            Assert.Equal("成功", JObject.Parse(scanned)["info"].ToString());
            solnotra.DataType.PersonInfo person = new solnotra.DataType.PersonInfo(scanned, true);
            Assert.Equal("0", person.state);
            Assert.Equal("100003", person.memId);
            Assert.Equal("abc123", person.password);
            // A poll after the successful scan is not 成功 again, so a scanned code answers only
            // once.
            Assert.NotEqual("成功", JObject.Parse(poll())["info"].ToString());
        }

        /// <summary>
        /// A MainForm on a fresh user with name and token set; search, chat and add addresses point
        /// at loopback port 1.
        /// </summary>
        private static MainForm OpenMainForm()
        {
            NewUser("100001");
            Func.PersonInfo.name = "我";
            Func.PersonInfo.token = "tok";
            Func.Mylistitem = new Func.CloudSearch();
            Func.Search = Func.Chat = Func.AddUrl = "http://127.0.0.1:1";
            MainForm form = new MainForm();
            form.Show();
            WaitFor(() => false, 1);
            return form;
        }

        [Fact]
        public void MoreOpensTheAccountPageAndAboutTellsAMissingDriverToolAndOpensFeedbackAndTheAppDownload()
        {
            MainForm form = OpenMainForm();
            try
            {
                // The main form's More button handler opens the More window, found through
                // Application.OpenForms.
                Handler(form, "pictureBoxMore_MouseClick", null, Left());
                More more = null;
                WaitFor(() => (more = Application.OpenForms.OfType<More>().FirstOrDefault()) != null);
                Assert.NotNull(more);

                Assert.NotNull(OpenPage<GeneralSettings>(more, "labelGeneralSettings"));
                Assert.NotNull(OpenPage<AccountSettings>(more, "labelAccountSettings"));

                About about = OpenPage<About>(more, "labelAbout");
                Assert.NotNull(about);
                // About's labels also share labelcleardevice_MouseUp; labelupdate in the fresh
                // folder, which has no driver tool, shows 缺少驱动执行文件.
                Handler(about, "labelcleardevice_MouseUp", Find<Label>(about, "labelupdate"), Left());
                WaitFor(() => Toast("缺少驱动执行文件"), 3);
                Assert.True(Toast("缺少驱动执行文件"));

                Handler(about, "labelcleardevice_MouseUp", Find<Label>(about, "labelback"), Left());
                WaitFor(() => Application.OpenForms.OfType<SubmitOpinions>().Any(f => f.Visible));
                Assert.True(Application.OpenForms.OfType<SubmitOpinions>().Any(f => f.Visible));

                Handler(about, "labelcleardevice_MouseUp", Find<Label>(about, "labelmobile"), Left());
                WaitFor(() => Application.OpenForms.OfType<DownPicForm>().Any(f => f.Visible));
                Assert.True(Application.OpenForms.OfType<DownPicForm>().Any(f => f.Visible));
            }
            finally
            {
                // The forms this test may open are disposed before the main form, from a copied
                // list since disposing changes OpenForms.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is More || f is SubmitOpinions || f is DownPicForm).ToList())
                {
                    f.Dispose();
                }
                form.Dispose();
            }
        }
    }
}
