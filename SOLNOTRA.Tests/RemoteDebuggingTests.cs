/*
 * Drives MainForm's remote-debugging entry end to end on the UI thread. A fake HTTP API
 * (HttpListener) and a fake gateway websocket (WebSocketSharp) run on free loopback ports, started
 * by the constructor and reached through Func.Search and Func.WebsocketUrl. Each test opens a
 * fresh MainForm on a temp user folder and arms WhenShown before a modal gate or prompt is raised,
 * so a timer tick can answer it from inside the modal loop, while WaitFor pumps messages until
 * background replies arrive. The static Asked queue and openedWith are shared with the websocket
 * behaviour. Func statics the tests change are captured by the field initializer and written back
 * by Dispose.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using _CUSTOM_CONTROLS._ChatListBox;
using DevComponents.DotNetBar.SuperGrid;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using solnotra;
using solnotra.Login;
using solnotra.Model;
using solnotra.RemoteControl;
using solnotra.Tool;
using WebSocketSharp.Server;
using Xunit;

namespace SOLNOTRA.Tests
{
    /// <summary>
    /// Remote debugging as MainForm joins it: the password gate, the VPN server list,
    /// the driver prompt, a serial device, the log and leaving; the server's HTTP API and websocket are fakes on free ports.
    /// </summary>
    [Collection("Forms")]
    public class RemoteDebuggingTests : IDisposable
    {
        /// <summary>
        /// Reply for any path ending in /iot/tIotVpnServer/getPage: one server, whose serverIp and
        /// serverPort the first test expects joined as the only item of the VPN combo box.
        /// </summary>
        const string VpnServers = "{\"state\":\"0\",\"info\":\"成功\",\"params\":{\"pageInfo\":{\"total\":1,\"list\":[" +
            "{\"id\":\"1\",\"name\":\"本机VPN\",\"serverIp\":\"127.0.0.1\",\"serverPort\":\"7654\"}]}}}";
        /// <summary>
        /// Reply for the device page: two online gateways. The second (OID-12) is the row the first
        /// test reads appScene from, and the one SerialGateway turns into a serial device.
        /// </summary>
        const string Devices = "{\"state\":\"0\",\"info\":\"成功\",\"params\":{\"pageInfo\":{\"total\":2,\"list\":[" +
            "{\"oidCode\":\"OID-11\",\"shortCode\":\"100000000011\",\"deviceCode\":\"100000000011\",\"appScene\":\"1号车间网关\",\"model\":\"GW-200\",\"isOnline\":\"1\",\"control\":\"1\"}," +
            "{\"oidCode\":\"OID-12\",\"shortCode\":\"100000000012\",\"deviceCode\":\"100000000012\",\"appScene\":\"泵站串口网关\",\"model\":\"GW-100S\",\"isOnline\":\"1\",\"control\":\"1\"}]}}}";

        /// <summary>
        /// Methods the gateway socket received, in arrival order. It is static because
        /// WebSocketSharp creates GatewaySocket instances itself, and the constructor empties it so
        /// each test sees only its own requests.
        /// </summary>
        static readonly ConcurrentQueue<string> Asked = new ConcurrentQueue<string>();
        /// <summary>
        /// Holds user and token of the last websocket opened. It is empty until a client connects,
        /// and the first test waits for it to change.
        /// </summary>
        static string openedWith = "";

        /// <summary>Gateway websocket: "连接成功" on open (as the server does), each request answered with its method and tag (state 13).</summary>
        public class GatewaySocket : WebSocketBehavior
        {
            protected override void OnOpen()
            {
                // Records the query values the client connected with before greeting it, so the
                // test can check how the websocket user and token were built.
                openedWith = Context.QueryString["user"] + "&" + Context.QueryString["token"];
                Send("{\"state\":0,\"info\":\"连接成功\"}");
            }

            protected override void OnMessage(WebSocketSharp.MessageEventArgs e)
            {
                // Every incoming message is parsed as a JSON request object; a message that is not
                // JSON throws here and gets no reply.
                JObject req = JObject.Parse(e.Data);
                // Recorded before the reply is sent, so by the time the client sees the answer,
                // the method is already in Asked. The serial test compares Asked in order.
                Asked.Enqueue((string)req["method"]);
                var p = new JObject { ["method"] = req["method"], ["tag"] = req["tag"] };
                Send(new JObject { ["state"] = 13, ["info"] = "OK", ["params"] = p }.ToString());
            }
        }

        /// <summary>
        /// Captured at construction. Dispose writes them back by index 0 to 4, with the casts
        /// matching the order listed here.
        /// </summary>
        readonly object[] saved = { Func.Search, Func.WebsocketUrl, Func.StartServiceFlag, Func.AuthFlag, Func.RemberMyChoice };
        readonly HttpListener http = new HttpListener();
        readonly WebSocketServer ws;
        /// <summary>
        /// Remote.cfg beside the application assembly. It is deleted before and after each test, so
        /// the leaving test reads only what its own run saved.
        /// </summary>
        readonly string cfg = Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "Remote.cfg");

        /// <summary>
        /// Binds to port 0 so the OS picks an unused loopback port, reads it back, then releases it
        /// for a fake server to take.
        /// </summary>
        static int FreePort()
        {
            var l = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public RemoteDebuggingTests()
        {
            string url = "http://127.0.0.1:" + FreePort();
            http.Prefixes.Add(url + "/");
            http.Start();
            // Declared before it is assigned so the lambda can refer to itself when re-arming
            // BeginGetContext.
            AsyncCallback answer = null;
            answer = ar =>
            {
                try
                {
                    var ctx = http.EndGetContext(ar);
                    // Re-armed before this request is answered, so the next request can be
                    // accepted while this reply is still being written.
                    http.BeginGetContext(answer, null);
                    string path = ctx.Request.Url.AbsolutePath;
                    // Routes by path suffix: VPN page, device page, otherwise an empty success
                    // object with state 0 and empty params.
                    string reply = path.EndsWith("/iot/tIotVpnServer/getPage") ? VpnServers : path.EndsWith("/mtc/tMtcMaterial/getPage2") ? Devices : "{\"state\":\"0\",\"info\":\"\",\"params\":{}}";
                    byte[] b = Encoding.UTF8.GetBytes(reply);
                    ctx.Response.OutputStream.Write(b, 0, b.Length);
                    ctx.Response.Close();
                }
                catch (ObjectDisposedException) { }
                catch (HttpListenerException) { }
            };
            http.BeginGetContext(answer, null);
            int port = FreePort();
            ws = new WebSocketServer(IPAddress.Loopback, port);
            ws.AddWebSocketService<GatewaySocket>("/ws");
            ws.Start();
            Func.Search = url;
            Func.WebsocketUrl = "ws://127.0.0.1:" + port + "/ws";
            // Cleared so no websocket or VPN server list left by an earlier test reaches this one.
            Func.websocket = null;
            Func.ListVPNServer = null;
            File.Delete(cfg);
            // Drains methods an earlier test left in the static queue.
            while (Asked.TryDequeue(out _)) { }
        }

        public void Dispose()
        {
            // Closes the websocket MainForm opened, then stops the N2NEdge singleton that the VPN
            // test starts, before the fake servers are shut down.
            if (Func.websocket != null)
            {
                Func.websocket.Close();
                Func.websocket = null;
            }
            N2NEdge.GetInstance().Close();
            ws.Stop();
            http.Close();
            File.Delete(cfg);
            // Restores the Func statics in the order they were captured in saved.
            Func.Search = (string)saved[0];
            Func.WebsocketUrl = (string)saved[1];
            Func.StartServiceFlag = (bool)saved[2];
            Func.AuthFlag = (bool)saved[3];
            Func.RemberMyChoice = (string)saved[4];
        }

        /// <summary>
        /// Builds a unique user folder under the temp directory, fills Func.PersonInfo with the
        /// test user, creates the chat database through XmlHelper4 with the fifteen table names
        /// keyed "0" to "14", then shows MainForm.
        /// </summary>
        static MainForm OpenMainForm()
        {
            string folder = Path.Combine(Path.GetTempPath(), "remote_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // ffmpeg.exe is copied from the test's working directory; File.Copy throws if it is
            // not there.
            File.Copy("ffmpeg.exe", Path.Combine(folder, "ffmpeg.exe"));
            Func.PersonInfo.memId = "100001";
            Func.PersonInfo.phone = "+8613800000001";
            Func.PersonInfo.password = "abc123";
            Func.PersonInfo.name = "我";
            Func.PersonInfo.token = "tok";
            Func.SOLNOTRAExePath = folder;
            // Set to null here because CreatChatFile assigns it through the ref parameter below.
            Func.database = null;
            Func.Mylistitem = new Func.CloudSearch();
            var tables = new Dictionary<string, string>
            {
                { "0", Func.robottabelname }, { "1", Func.persontabelname }, { "2", Func.grouptabelname }, { "3", Func.Deletetabelname },
                { "4", Func.Emojiabelname }, { "5", Func.MyConcerdCompanyTabelName }, { "6", Func.PersonCompanyInfoTabelName },
                { "7", Func.GroupAndPersonInfoTabelName }, { "8", Func.GroupAndCompanyMemberInfo }, { "9", Func.CompanyAddressMemberInfoTabelName },
                { "10", Func.UpdatedDataTabel }, { "11", Func.LoginTableName }, { "12", Func.FavoriteExpression }, { "13", Func.LatestNews }, { "14", Func.DeleteOneRecord },
            };
            XmlHelper4.CreatChatFile(folder, folder, ref Func.database, tables, "1.0.0.0");
            MainForm form = new MainForm();
            form.Show();
            // The condition is never true, so this just pumps messages for one second while the
            // form finishes its startup work.
            WaitFor(() => false, 1);
            return form;
        }

        /// <summary>
        /// Reads an instance field of any visibility by name on the runtime type. A name that does
        /// not exist leaves GetField returning null, and the GetValue call then fails.
        /// </summary>
        internal static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        /// <summary>
        /// Invokes an instance method of any visibility by name. The name must not be overloaded,
        /// or GetMethod throws AmbiguousMatchException.
        /// </summary>
        static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        /// <summary>
        /// Polls done every 20 ms while running Application.DoEvents, so UI events and Forms
        /// timers, WhenShown's included, still fire. It returns after the given seconds even if
        /// done never holds, which leaves the caller's Assert to report the failure.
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

        /// <summary>Acts, on the UI thread, on the first shown form of type T (a modal dialog opened after this call) once ready.</summary>
        internal static void WhenShown<T>(Action<T> act, Func<T, bool> ready = null) where T : Form
        {
            // A Forms timer ticks on the UI thread, including inside a modal ShowDialog loop,
            // which is how it reaches a dialog that is opened after this call.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (ready == null || ready(f)));
                if (form != null)
                {
                    // Disposed before act runs, so a nested modal loop inside act cannot tick it
                    // again and act a second time.
                    timer.Dispose();
                    act(form);
                }
            };
            timer.Start();
        }

        /// <summary>Types the phone and password into the gate and presses 登录.</summary>
        static void SignIn(YuanChengLogin gate, string phone, string password)
        {
            var phoneBox = (TextBox)Field(gate, "textBoxphonenum");
            // The click handler runs first, as a real click would, before the text is set.
            Call(gate, "textBoxphonenum_MouseClick", phoneBox, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            // Substring(3) drops the three-character country prefix, so "+86" followed by eleven
            // digits types just the eleven digits.
            phoneBox.Text = phone.Substring(3);
            var box = (TextBox)Field(gate, "textpasswordinput");
            Call(gate, "textpasswordinput_MouseClick", box, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            // What a try before left in the box is selected and typed over.
            box.SelectAll();
            // Each character goes through the KeyPress handler rather than being set through Text,
            // so whatever the handler builds from keystrokes is filled the way typing fills it.
            foreach (char c in password)
            {
                Call(gate, "textpasswordinput_KeyPress", box, new KeyPressEventArgs(c));
            }
            // Sign-in is triggered by mouse-up on the login button.
            Call(gate, "buttonlogin_MouseUp", Field(gate, "buttonlogin"), new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
        }

        /// <summary>The remote-debugging module of company 200001 clicked in QuickEntry; the gate is answered by passGate.</summary>
        static void OpenRemoteDebugging(MainForm form, Action<YuanChengLogin> passGate)
        {
            // The driver test ends with RemberMyChoice at "1" once the prompt is accepted.
            // Presetting it and both flags puts MainForm in that remembered state before the
            // module is opened.
            Func.StartServiceFlag = true;
            Func.AuthFlag = true;
            Func.RemberMyChoice = "1";
            // Armed before the click because the gate is shown modally. HandelClickMore does not
            // return until the gate closes, and this timer answers it from inside that loop.
            WhenShown<YuanChengLogin>(gate =>
            {
                passGate(gate);
                // If passGate left the gate open, for example after only a refused sign-in, it is
                // closed so HandelClickMore returns and the test goes on.
                if (!gate.IsDisposed && gate.Visible)
                {
                    gate.Close();
                }
            });
            // The first test expects companyid and Firstshortcode to reach the websocket joined as
            // companyid_shortcode in the user parameter.
            var e = new About.ClickMoreItemEventArgs(About.ClickMoreType.OpenYuanChengLogin);
            e.companyid = "200001";
            e.Firstshortcode = "100000000011";
            Call(form, "HandelClickMore", form, e);
        }

        static void ClickRow(MainForm form, string text)
        {
            var list = (_CUSTOM_CONTROLS.ChatListBox)Field(form, "chatListBox1");
            ChatListItem item = list.Items.Cast<ChatListItem>().First(i => i.Text == text);
            // Raises OnMouseUp at the centre of the row with the given text, as a click would.
            // First throws if no row has that text.
            Call(list, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, item.Bounds.X + item.Bounds.Width / 2, item.Bounds.Y + item.Bounds.Height / 2, 0));
        }

        /// <summary>Disposes the main window and the gateway time-out timer of its device mapping (armed by "连接成功").</summary>
        static void Close(MainForm form)
        {
            ((IDisposable)Field(Field(form, "formDeviceMapping"), "timer"))?.Dispose();
            form.Dispose();
        }

        /// <summary>The VPN page filled in as the user does before connecting a device.</summary>
        static void FillVpnPage(MainForm form)
        {
            // The first ComboBox is the server list. boxes[0] and boxes[2] are picked by their
            // order in Controls, and the log test reads them back as the name in brackets and the
            // edge address.
            var vpn = (solnotra.RemoteControl.DeviceManage.FormVPN)Field(form, "formVPN");
            vpn.Controls.OfType<ComboBox>().First().Text = "127.0.0.1:7654";
            TextBox[] boxes = vpn.Controls.OfType<TextBox>().ToArray();
            boxes[0].Text = "solnotra";
            boxes[2].Text = "10.0.0.2";
        }

        /// <summary>Clicks the connect/disconnect button of a device row; returns when its FormProgress has closed.</summary>
        static DeviceOperItem ClickControl(FormDeviceMapping mapping, int row)
        {
            // EditorCell is set to the row's cell 6 first; that cell's value is the DeviceOperItem
            // passed to ControlItemClick and returned.
            var editor = (GridItemDeviceOperation)Grid(mapping).Columns["gclOperate"].EditControl;
            GridCell cell = Grid(mapping).Rows[row].Cells[6];
            editor.EditorCell = cell;
            var item = (DeviceOperItem)cell.Value;
            editor.ControlItemClick(editor, item);
            return item;
        }

        static Gateway SerialGateway()
        {
            // Takes the second fake device from RemoteManager and marks it as a serial device with
            // a fixed IP. The disconnect test then expects the serial bridge to be stopped first.
            Gateway gw = RemoteManager.GetInstance().GetGwByOID("OID-12");
            gw.device.CommType = "串口";
            gw.device.IP = "192.0.2.10";
            return gw;
        }

        static GridPanel Grid(Form form)
        {
            // sgDevice is searched for at any depth of the form; both FormDeviceMapping and
            // FormLogInfo hold one.
            return ((SuperGridControl)form.Controls.Find("sgDevice", true)[0]).PrimaryGrid;
        }

        [Fact]
        public void GateRefusesAWrongPasswordAndOpensRemoteDebuggingOnTheOwnOne()
        {
            MainForm form = OpenMainForm();
            try
            {
                // Within one visit to the gate, a wrong password must leave the gate open with no
                // websocket and a TiShikuag tip shown, and the right password then signs in.
                bool refused = false;
                OpenRemoteDebugging(form, gate =>
                {
                    SignIn(gate, "+8613800000001", "abc999");
                    // Checked between the two sign-ins, while the gate is still up after the
                    // refusal.
                    refused = gate.Visible && Func.websocket == null && Application.OpenForms.OfType<TiShikuag>().Any();
                    SignIn(gate, "+8613800000001", "abc123");
                });
                Assert.True(refused);
                WaitFor(() => openedWith != "");
                // The websocket user is company id and first shortcode joined by an underscore,
                // followed by the token.
                Assert.Equal("200001_100000000011&tok", openedWith);
                var list = (_CUSTOM_CONTROLS.ChatListBox)Field(form, "chatListBox1");
                Assert.Equal(new[] { "VPN配置", "设备映射", "日志" }, list.Items.Cast<ChatListItem>().Select(i => i.Text));
                var mapping = (FormDeviceMapping)Field(form, "formDeviceMapping");
                Assert.Contains(mapping, ((SplitContainer)Field(form, "splitContainer1")).Panel2.Controls.Cast<Control>());
                // The device list arrives asynchronously from the fake API, so the grid is waited
                // on before its rows are read.
                WaitFor(() => Grid(mapping).Rows.Count == 2);
                Assert.Equal("泵站串口网关", Grid(mapping).Rows[1].Cells[1].Value);

                // The VPN server list the gate queued (GetVPNServer) is read from params.pageInfo.list.
                var vpn = (solnotra.RemoteControl.DeviceManage.FormVPN)Field(form, "formVPN");
                var servers = vpn.Controls.OfType<ComboBox>().First();
                WaitFor(() => servers.Items.Count > 0);
                Assert.Equal(new object[] { "127.0.0.1:7654" }, servers.Items.Cast<object>());
            }
            finally
            {
                // Tips left by the refused sign-in are disposed so they do not stay in
                // Application.OpenForms for later tests.
                foreach (Form tip in Application.OpenForms.OfType<TiShikuag>().ToList())
                {
                    tip.Dispose();
                }
                Close(form);
            }
        }

        [Fact]
        public void LogListsTheVpnStartedOnTheVpnPage()
        {
            MainForm form = OpenMainForm();
            try
            {
                OpenRemoteDebugging(form, gate => SignIn(gate, "+8613800000001", "abc123"));
                // Selecting the row puts the VPN page first in Panel2, as the next assertion
                // checks.
                ClickRow(form, "VPN配置");
                var vpn = (solnotra.RemoteControl.DeviceManage.FormVPN)Field(form, "formVPN");
                var panel2 = ((SplitContainer)Field(form, "splitContainer1")).Panel2;
                Assert.Same(vpn, panel2.Controls[0]);
                FillVpnPage(form);
                // Starting the VPN opens the N2NEdge singleton, which Dispose closes again.
                vpn.Controls.OfType<Button>().First(b => b.Text == "启动").PerformClick();
                Assert.True(N2NEdge.GetInstance().IsOpen());

                ClickRow(form, "日志");
                var log = (FormLogInfo)Field(form, "formLog");
                Assert.Same(log, panel2.Controls[0]);
                // The newest log entry is the last row. Cell 0 holds the result and cell 2 the
                // description of the edge that was started, built from the fields FillVpnPage set.
                GridRow row = Grid(log).Rows.Cast<GridRow>().Last();
                Assert.Equal("OK", row.Cells[0].Value);
                Assert.Equal("VPN:edge 10.0.0.2 -> 127.0.0.1:7654 (solnotra)", row.Cells[2].Value);
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void LeavingRemoteDebuggingSavesRemoteCfgAndGoesBackToTheEnterpriseTab()
        {
            MainForm form = OpenMainForm();
            try
            {
                // Switches to the enterprise tab first, so that leaving remote debugging has a tab
                // to return to.
                Call(form, "pictureBoxwode_MouseClick", Field(form, "pictureBoxwode"), null);
                OpenRemoteDebugging(form, gate => SignIn(gate, "+8613800000001", "abc123"));
                var header = (RemoteHeader)Field(form, "remoteHeader");
                var panel1 = ((SplitContainer)Field(form, "splitContainer1")).Panel1;
                Assert.Contains(header, panel1.Controls.Cast<Control>());

                // 退出 clicked: the enterprise tab's company row is shown again.
                Call(header.Controls.OfType<Label>().First(l => l.Text == "退出"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                // After 退出, the header must leave Panel1, the chat list must come back with the
                // enterprise item first, YuanChengInIndex must reset to -1, and Remote.cfg must
                // name the company that was opened.
                Assert.DoesNotContain(header, panel1.Controls.Cast<Control>());
                var list = (_CUSTOM_CONTROLS.ChatListBox)Field(form, "chatListBox1");
                Assert.Contains(list, panel1.Controls.Cast<Control>());
                Assert.Equal(ListItemState.EnterPrice, list.Items[0].ItemState);
                Assert.Equal(-1, Func.YuanChengInIndex);
                Assert.Equal("200001", System.Xml.Linq.XDocument.Load(cfg).Root.Element("CompanyID").Value);
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void SerialDeviceDisconnectStopsTheBridgeThenTheVpn()
        {
            MainForm form = OpenMainForm();
            try
            {
                OpenRemoteDebugging(form, gate => SignIn(gate, "+8613800000001", "abc123"));
                var mapping = (FormDeviceMapping)Field(form, "formDeviceMapping");
                WaitFor(() => Grid(mapping).Rows.Count == 2);
                Gateway gw = SerialGateway();
                // Marked connected and refreshed so the row's button reads 断开, the state a
                // disconnect starts from.
                gw.IsConnected = true;
                mapping.RefreshDeviceInfo();
                WaitFor(() => ((DeviceOperItem)Grid(mapping).Rows[1].Cells[6].Value).ControlButtonText == "断开");
                DeviceOperItem item = ClickControl(mapping, 1);
                // Asked was emptied in the constructor, so exactly these two methods must reach
                // the gateway socket, bridge stop before VPN stop.
                Assert.Equal(new[] { "StopGwSerialBridge", "StopGwVpn" }, Asked.ToArray());
                Assert.Equal("连接", item.ControlButtonText);
                // After the disconnect, the button is back to 连接, the status cell reads Error and
                // the gateway is no longer connected.
                Assert.Equal("Error", Grid(mapping).Rows[1].Cells[0].Value);
                Assert.False(gw.IsConnected);
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void DriverPromptInstallsTheDriversWhenTheRegistryHasNone()
        {
            MainForm form = OpenMainForm();
            // Both values are saved and then deleted so TryInstallDriver finds neither driver
            // recorded. Writing under LocalMachine needs rights to that hive.
            RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Solnotra");
            object tap = key.GetValue("IsTapInstall"), vsp = key.GetValue("IsVspInstall");
            key.DeleteValue("IsTapInstall", false);
            key.DeleteValue("IsVspInstall", false);
            // Console output is discarded while the drivers install, and restored in finally.
            TextWriter console = Console.Out;
            Console.SetOut(new StringWriter());
            try
            {
                // An empty remembered choice leaves the driver prompt to be shown, which the timer
                // below accepts.
                Func.RemberMyChoice = "";
                bool asked = false;
                WhenShown<YuanChengQuDongtishi>(prompt =>
                {
                    asked = true;
                    ((Button)prompt.AcceptButton).PerformClick();
                });
                // TryInstallDriver shows the prompt modally, so the timer armed above answers it
                // before this call returns.
                Call(form, "TryInstallDriver");
                Assert.True(asked);
                var registry = new SolnotraRegistry();
                // After the prompt is accepted, the TAP driver is recorded as installed, the VSP
                // driver as not installed, and the choice is remembered as "1".
                Assert.Equal("True", registry.GetValue("IsTapInstall", ""));
                Assert.Equal("False", registry.GetValue("IsVspInstall", ""));
                Assert.Equal("1", Func.RemberMyChoice);
            }
            finally
            {
                Console.SetOut(console);
                // Values are written back only if they existed before the test.
                if (tap != null) key.SetValue("IsTapInstall", tap);
                if (vsp != null) key.SetValue("IsVspInstall", vsp);
                Close(form);
            }
        }
    }
}
