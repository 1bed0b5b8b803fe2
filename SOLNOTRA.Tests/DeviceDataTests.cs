/*
 * Checks that a device listed while the local VPN IP was empty can still be connected once the VPN
 * page is filled in. A WebSocket server on a free loopback port answers as the gateway, and the
 * device list is served while the form loads it. The VPN page is filled only after the rows exist,
 * and then the operation button of the first row is clicked. The finally block closes the socket,
 * the edge and the server whether or not the assertions pass.
 */
using System.Linq;
using System.Net;
using System.Windows.Forms;
using DevComponents.DotNetBar.SuperGrid;
using solnotra;
using solnotra.RemoteControl;
using WebSocketSharp.Server;
using Xunit;

namespace SOLNOTRA.Tests
{
    /// <summary>Where the device mapping's gateway data comes from when a device is connected.</summary>
    [Collection("Forms")]
    public class DeviceDataTests
    {
        /// <summary>
        /// The devices are listed before the VPN page is filled in (no local VPN IP yet); 连接 then takes the page's
        /// local VPN IP for the gateway's VPN address, so the connect ends connected.
        /// </summary>
        [Fact]
        public void ConnectingADeviceListedBeforeTheVpnPageWasFilledInUsesThePagesLocalVpnIp()
        {
            int port = RemoteControlTests.FreePort();
            var ws = new WebSocketServer(IPAddress.Loopback, port);
            ws.AddWebSocketService<RemoteControlTests.Gateway>("/ws");
            ws.Start();
            try
            {
                using (RemoteControlTests.Serve(RemoteControlTests.Devices))
                {
                    FormDeviceMapping form = RemoteControlTests.OpenDeviceMapping();
                    // Emptied before RefreshDeviceInfo, so the rows are built with no local VPN
                    // IP, which is the case under test.
                    form.remoteManager.LocalVpnIP = "";
                    form.RefreshDeviceInfo();
                    // Goes on once the grid holds two rows, so the form's own list is in place
                    // before the page is touched.
                    RemoteDebuggingTests.WaitFor(() => RemoteControlTests.Grid(form).Rows.Count == 2);
                    form.VpnForm.Controls.OfType<ComboBox>().First().Text = "127.0.0.1:7654";
                    TextBox[] boxes = form.VpnForm.Controls.OfType<TextBox>().ToArray();
                    boxes[0].Text = "g";
                    boxes[2].Text = "10.0.0.2";
                    // Func.websocket is static, so finally closes it and sets it back to null, and
                    // no later test sees this connection.
                    Func.websocket = new WebSocketSharp.WebSocket("ws://127.0.0.1:" + port + "/ws");
                    Func.websocket.Connect();
                    form.InitOnMessage("100000000001");

                    // The operation column's editor is bound to the seventh cell of row 0, and its
                    // item click is called with that cell's DeviceOperItem, as a press on the
                    // row's button does.
                    var editor = (GridItemDeviceOperation)RemoteControlTests.Grid(form).Columns["gclOperate"].EditControl;
                    GridCell cell = RemoteControlTests.Grid(form).Rows[0].Cells[6];
                    editor.EditorCell = cell;
                    var item = (DeviceOperItem)cell.Value;
                    editor.ControlItemClick(editor, item);
                    // The button text 断开, a connected OID-1 gateway and a 10.0.0. address together
                    // show that the connect finished using the page's IP.
                    Assert.Equal("断开", item.ControlButtonText);
                    Assert.True(form.remoteManager.GetGwByOID("OID-1").IsConnected);
                    Assert.StartsWith("10.0.0.", form.remoteManager.GetGwByOID("OID-1").VpnIP);
                    form.Close();
                }
            }
            finally
            {
                Func.websocket?.Close();
                Func.websocket = null;
                // N2NEdge is a single shared instance, so it is closed here to keep it from
                // outliving this test.
                N2NEdge.GetInstance().Close();
                ws.Stop();
            }
        }
    }
}
