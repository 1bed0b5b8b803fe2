using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar.SuperGrid;
using Newtonsoft.Json.Linq;
using solnotra;
using solnotra.Model;
using solnotra.RemoteControl;
using WebSocketSharp.Server;
using Xunit;

namespace SOLNOTRA.Tests
{
    /// <summary>Remote debugging through the forms' own code.</summary>
    [Collection("Forms")]
    public class RemoteControlTests
    {
        /// <summary>
        /// One page with two gateways that differ in isOnline: OID-1 is online and OID-2 is
        /// offline. The tests expect the device form to show them in this order.
        /// </summary>
        internal const string Devices = "{\"state\":\"0\",\"info\":\"成功\",\"params\":{\"pageInfo\":{\"total\":2,\"list\":[" +
            "{\"oidCode\":\"OID-1\",\"shortCode\":\"100000000001\",\"deviceCode\":\"100000000001\",\"appScene\":\"车间网关\",\"model\":\"GW-200\",\"isOnline\":\"1\",\"control\":\"1\"}," +
            "{\"oidCode\":\"OID-2\",\"shortCode\":\"100000000002\",\"deviceCode\":\"100000000002\",\"appScene\":\"泵站网关\",\"model\":\"GW-100\",\"isOnline\":\"0\",\"control\":\"1\"}]}}}";

        /// <summary>Gateway websocket: answers each request with its method and tag (state 13) and the result Info.</summary>
        public class Gateway : WebSocketBehavior
        {
            /// <summary>
            /// Info is shared by every session and keeps whatever value a test last set.
            /// </summary>
            internal static string Info = "OK";

            protected override void OnMessage(WebSocketSharp.MessageEventArgs e)
            {
                JObject req = JObject.Parse(e.Data);
                // The method and tag are copied from the request, so each reply names the request
                // it answers.
                var p = new JObject { ["method"] = req["method"], ["tag"] = req["tag"] };
                Send(new JObject { ["state"] = 13, ["info"] = Info, ["params"] = p }.ToString());
            }
        }

        internal static int FreePort()
        {
            var l = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            l.Start();
            // The listener is stopped after its port is read. Another socket could take the port
            // before the caller binds it.
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        // count different free ports: each listener is held until all are chosen, as one stopped at once could give its port again
        internal static int[] FreePorts(int count)
        {
            var held = Enumerable.Range(0, count).Select(i => new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0)).ToList();
            held.ForEach(l => l.Start());
            int[] ports = held.Select(l => ((IPEndPoint)l.LocalEndpoint).Port).ToArray();
            held.ForEach(l => l.Stop());
            return ports;
        }

        internal static HttpListener Serve(string reply)
        {
            var listener = new HttpListener();
            // A side effect points Func.Search, which the forms use as their server address, at
            // this listener.
            Func.Search = "http://127.0.0.1:" + FreePort();
            listener.Prefixes.Add(Func.Search + "/");
            listener.Start();
            AsyncCallback answer = null;
            // answer starts as null so the lambda can refer to itself when it re-arms.
            answer = ar =>
            {
                try
                {
                    var ctx = listener.EndGetContext(ar);
                    // The listener is re-armed before the reply is written, so the next request
                    // can be accepted meanwhile. Once the listener is disposed, the caught
                    // exceptions end the chain quietly.
                    listener.BeginGetContext(answer, null);
                    byte[] b = Encoding.UTF8.GetBytes(reply);
                    ctx.Response.OutputStream.Write(b, 0, b.Length);
                    ctx.Response.Close();
                }
                catch (ObjectDisposedException) { }
                catch (HttpListenerException) { }
            };
            listener.BeginGetContext(answer, null);
            return listener;
        }

        internal static FormDeviceMapping OpenDeviceMapping()
        {
            Func.PersonInfo.memId = "100001";
            Func.PersonInfo.token = "t";
            var form = new FormDeviceMapping();
            // The VPN form is given the same manager, and both forms share one log form.
            form.remoteManager = RemoteManager.GetInstance();
            form.remoteManager.CompanyID = "200001";
            form.LogForm = new FormLogInfo();
            form.VpnForm = new solnotra.RemoteControl.DeviceManage.FormVPN();
            form.VpnForm.remoteManager = form.remoteManager;
            form.VpnForm.LogForm = form.LogForm;
            form.Show();
            return form;
        }

        internal static GridPanel Grid(Form form)
        {
            return ((SuperGridControl)form.Controls.Find("sgDevice", true)[0]).PrimaryGrid;
        }

        static void WaitFor(Func<bool> done)
        {
            // The loop runs at most 200 rounds of 50 ms, about 10 seconds, pumping the message
            // loop each round. It returns quietly on timeout and leaves the assertions to report
            // it.
            for (int i = 0; i < 200 && !done(); i++) { Application.DoEvents(); Thread.Sleep(50); }
        }

        [Fact]
        public void DeviceMappingListsTheDevicesOfGetPage2()
        {
            using (Serve(Devices))
            {
                var form = OpenDeviceMapping();
                form.RefreshDeviceInfo();
                WaitFor(() => Grid(form).Rows.Count == 2);
                var rows = Grid(form).Rows;
                Assert.Equal(2, rows.Count);
                Assert.Equal("车间网关", rows[0].Cells[1].Value);
                // Cell 1 shows appScene, cell 5 turns isOnline into 在线 or 离线, and cell 6 holds a
                // DeviceOperItem named by oidCode.
                Assert.Equal("在线", rows[0].Cells[5].Value);
                Assert.Equal("离线", rows[1].Cells[5].Value);
                var op = (DeviceOperItem)rows[0].Cells[6].Value;
                Assert.Equal("OID-1", op.Name);
                Assert.True(op.ControlButtonEnable);
                // Both devices have control "1", and only the offline one gets a disabled control
                // button.
                Assert.False(((DeviceOperItem)rows[1].Cells[6].Value).ControlButtonEnable);
                form.Close();
            }
        }

        [Fact]
        public void ConnectingAndDisconnectingANetworkDevice()
        {
            int port = FreePort();
            var ws = new WebSocketServer(IPAddress.Loopback, port);
            ws.AddWebSocketService<Gateway>("/ws");
            ws.Start();
            try
            {
                using (Serve(Devices))
                {
                    var form = OpenDeviceMapping();
                    form.remoteManager.VpnServerIP = "127.0.0.1";
                    form.remoteManager.VpnServerPort = "7654";
                    form.remoteManager.VpnGroupName = "g";
                    form.remoteManager.LocalVpnIP = "10.0.0.2";
                    // InitConfig runs after the VPN server, group and local address are set.
                    form.VpnForm.InitConfig();
                    Func.websocket = new WebSocketSharp.WebSocket("ws://127.0.0.1:" + port + "/ws");
                    Func.websocket.Connect();
                    form.InitOnMessage("100000000001");
                    form.RefreshDeviceInfo();
                    WaitFor(() => Grid(form).Rows.Count == 2);
                    GridColumn column = Grid(form).Columns["gclOperate"];
                    var editor = (GridItemDeviceOperation)column.EditControl;
                    GridCell cell = Grid(form).Rows[0].Cells[6];
                    // The editor is bound to the first row's operation cell, as the grid would do
                    // on editing, before its click handler is called.
                    editor.EditorCell = cell;
                    var item = (DeviceOperItem)cell.Value;
                    editor.ControlItemClick(editor, item);
                    Assert.Equal("断开", item.ControlButtonText);
                    Assert.True(form.remoteManager.GetGwByOID("OID-1").IsConnected);
                    // After connecting, cell 0 of the row holds the gateway's info, "OK".
                    Assert.Equal("OK", cell.GridRow.Cells[0].Value);
                    editor.ControlItemClick(editor, item);
                    Assert.Equal("连接", item.ControlButtonText);
                    Assert.False(form.remoteManager.GetGwByOID("OID-1").IsConnected);
                    Assert.Equal("Error", cell.GridRow.Cells[0].Value);
                    // The gateway went offline since the list was read: the server's "设备离线" leaves it disconnected.
                    Gateway.Info = "设备离线";
                    editor.ControlItemClick(editor, item);
                    Assert.Equal("连接", item.ControlButtonText);
                    Assert.False(form.remoteManager.GetGwByOID("OID-1").IsConnected);
                    Assert.Equal("Error", cell.GridRow.Cells[0].Value);
                    form.Close();
                }
            }
            finally
            {
                // Func.websocket is cleared so later tests start without this connection. The N2N
                // edge and the server are closed as well.
                Func.websocket.Close();
                Func.websocket = null;
                N2NEdge.GetInstance().Close();
                ws.Stop();
            }
        }

        [Fact]
        public void DeviceSettingsAreSavedToTheGateway()
        {
            var gateway = new solnotra.Model.Gateway();
            var form = new FormDeviceSet();
            form.gateway = gateway;
            form.Show();
            Control Find(string name) => form.Controls.Find(name, true)[0];
            Find("cbCommType").Text = "串口";
            Find("cbVirtualPort").Text = "COM7";
            Find("tbIP").Text = "192.0.2.10";
            // The OK handler is called directly, with a null sender.
            typeof(FormDeviceSet).GetMethod("btOK_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal("串口", gateway.device.CommType);
            // The port name COM7 is stored as the number 7.
            Assert.Equal(7, gateway.device.VirtualSerialPort);
            form.Close();
        }
    }
}
