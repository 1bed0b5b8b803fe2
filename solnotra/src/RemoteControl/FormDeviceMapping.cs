/*
 * Shows a paged grid of remote gateways fetched from the cloud and lets the user connect to or
 * disconnect from each one over a VPN, with a serial bridge added for serial devices. A control
 * click sends a start or stop request over the shared websocket, records it in ListWebsocket under
 * a fresh GUID tag, and waits in a progress dialog. HandleSendleMessage matches the server's reply
 * by tag and hands it to one of four result handlers, which update routes, gateway state and the
 * shared progress form. A 3-second timer turns unanswered requests into timeouts and sends pings.
 * InitOnMessage must run before any of this.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using solnotra.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using solnotra.Tool;
using DevComponents.DotNetBar.SuperGrid;
using DevComponents.DotNetBar;
using WebSocketSharp;
using DevComponents.DotNetBar.SuperGrid.Style;

namespace solnotra.RemoteControl
{
    /// <summary>
    /// Pending requests, the websocket short code and the paging counters are static fields. Every
    /// instance of this form therefore shares the same request list and the same page position.
    /// </summary>
    public class FormDeviceMapping : Form
    {
       /// <summary>
       /// Set by InitOnMessage and sent as deviceNum in every heartbeat ping from TimedElapsed.
       /// </summary>
       static string WebsocketShortCode = "";
        /// <summary>
        /// Created once by InitOnMessage with a 3000 ms interval. It stays disabled until the
        /// server's state 0 "连接成功" message turns it on, so timeouts and pings only start after that
        /// message.
        /// </summary>
        System.Timers.Timer timer;
        /// <summary>
        /// Marks the last outgoing activity. InitWebSocket, the successful-connection message and
        /// each ping reset it, so a ping goes out only after 120 seconds with none of these.
        /// </summary>
        DateTime HeartBeat;
        /// <summary>
        /// One gateway request sent over the websocket. The tag is matched against the server
        /// reply, and shortcode lets InitWebSocket reuse the entry for the same device. oidCode
        /// finds the Gateway again, and a RequestTime of DateTime.MinValue marks the request as
        /// answered so the timer stops timing it.
        /// </summary>
        class WebsocketInfo
        {
            public DateTime RequestTime;
            public Operation OperationName = Operation.None;
            public string tag = "";
            public string shortcode = "";
            public string PPId = "";
            public string oidCode = "";
            public WebsocketInfo(DateTime RequestTime1, string tag1, string shortcode1, string ppid, Operation operation, string oidCode1)
            {
                RequestTime = RequestTime1;
                tag = tag1;
                shortcode = shortcode1;
                PPId = ppid;
                OperationName = operation;
                oidCode = oidCode1;
            }
        }
        /// <summary>
        /// Image cell editor built from an image list and a size mode. FormDeviceMapping_Load
        /// passes exactly these two values through EditorParams, so a cell value of "OK" or "Error"
        /// is drawn as the image with that key.
        /// </summary>
        class MyGridImageEditControl : GridImageEditControl
        {
            public MyGridImageEditControl(ImageList imageList, ImageSizeMode sizeMode) :
                base()
            {
                ImageList = imageList;
                ImageSizeMode = sizeMode;
            }
        }

        /// <summary>
        /// Shared by the UI thread, the websocket reply handler and the timer callback. Entries are
        /// added by callers after InitWebSocket reports no match, and removed only when
        /// TimedElapsed times them out.
        /// </summary>
        static List<WebsocketInfo> ListWebsocket = new List<WebsocketInfo>();
        #region 构造函数
        public FormDeviceMapping()
        {
            InitializeComponent();
            // The hex pairs 1e, c9 and d5 convert to 30, 201 and 213, replacing the red BaseColor
            // set in InitializeComponent with a cyan tone on both paging buttons.
            buttonEx1.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            buttonEx2.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));

        }

        #endregion

        #region 外部方法
        /// <summary>
        /// Hooks this form onto the shared websocket and prepares the timer; it must be called
        /// before any connect or disconnect so that replies and timeouts are handled. The reply
        /// handler and the static short code are only set when a websocket exists and the code is
        /// non-empty. The timer is built just once and left disabled.
        /// </summary>
        public void InitOnMessage(string WebsocketShortCode)
        {
            if (Func.websocket != null && (!string.IsNullOrEmpty(WebsocketShortCode)))
            {
                Func.websocket.OnMessage += HandleSendleMessage;
                FormDeviceMapping.WebsocketShortCode = WebsocketShortCode;
            }
            if (timer == null)
            {
                timer = new System.Timers.Timer();
                timer.Enabled = false;
                timer.Interval = 3000;
                timer.Elapsed += TimedElapsed;
            }
        }
        public solnotra.Model.RemoteManager remoteManager;
        public FormLogInfo LogForm;
        public solnotra.RemoteControl.DeviceManage.FormVPN VpnForm;
        #endregion

        #region 公共方法
        /// <summary>
        /// Disconnects a gateway without showing a progress dialog, choosing the serial-bridge stop
        /// for "串口" (serial) devices and the VPN stop otherwise. Nothing happens when the gateway
        /// is not marked connected.
        /// </summary>
        public void DisConnect(Gateway gateway)
        {
            if (gateway.IsConnected)
            {
                Operation operation = Operation.StopGwVpn;
                if (gateway.device.CommType == "串口")
                {
                    operation = Operation.StopGwSerialBridge;
                }
                bool blnContain = false;
                string tag = Guid.NewGuid().ToString();
                // InitWebSocket only refreshes an existing ListWebsocket entry for this short code
                // and adds none itself. A reply carrying this tag is matched only if such an entry
                // was already there.
                InitWebSocket(remoteManager.CompanyID, gateway.ShortID, ref blnContain, operation, tag);
                if (gateway.device.CommType == "网口")
                {
                    gateway.StopVpn(remoteManager.CompanyID, gateway.ShortID, tag, remoteManager.VpnGroupName, remoteManager.VpnGroupKey);
                }
                else
                {
                    gateway.StopSeriBridge(remoteManager.CompanyID, gateway.ShortID, tag);
                }
                // The gateway is marked disconnected right after the stop request is sent, without
                // waiting for the server's answer.
                gateway.IsConnected = false;
            }
        }
        #endregion

        /// <summary>
        /// Request kinds kept in WebsocketInfo.OperationName. TimedElapsed dispatches on this
        /// stored value, while HandleSendleMessage dispatches on the server's method string, which
        /// uses the same names.
        /// </summary>
        enum Operation
        {
            StartGwVpn,
            StopGwVpn,
            StartGwSerialBridge,
            StopGwSerialBridge,
            None

        }
        /// <summary>
        /// Outcome passed to the four result handlers. PraseOperResult produces only TransmitOK,
        /// DeviceOffline and TransmitFaild, and TimedElapsed supplies TimeOut; the handlers treat
        /// every value they do not test for as a failure.
        /// </summary>
        enum GatewayOperRusult
        {
            None,
            TransmitOK,
            TransmitFaild,
            DeviceOffline,
            ExecuteOK,
            ExecuteFaild,
            TimeOut
        }
        /// <summary>
        /// Maps the server's info text to an outcome: "OK" becomes TransmitOK, "设备离线" (device
        /// offline) becomes DeviceOffline, and any other text, including an empty one, becomes
        /// TransmitFaild.
        /// </summary>
        private GatewayOperRusult PraseOperResult(string info)
        {
            GatewayOperRusult result = GatewayOperRusult.None;
            switch (info)
            {
                case "OK":
                    result = GatewayOperRusult.TransmitOK;
                    break;
                case "设备离线":
                    result = GatewayOperRusult.DeviceOffline;
                    break;
                default:
                    result = GatewayOperRusult.TransmitFaild;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Prepares a request for a device and reports whether the websocket can carry it. The
        /// contain flag tells the caller whether an entry for deviceCode1 already exists; if so,
        /// that entry takes the new time, operation and tag while keeping its old oidCode. The
        /// method returns false when there is no websocket, when a reconnect attempt leaves it
        /// dead, or when anything throws. Otherwise it returns true.
        /// </summary>
        private bool InitWebSocket(string companyid, string deviceCode1, ref bool contain, Operation operation1, string tag)
        {
            try
            {
                contain = false;
                HeartBeat = DateTime.Now;
                if (ListWebsocket == null)
                {
                    ListWebsocket = new List<WebsocketInfo>();
                }
                else
                {
                    // Entries are keyed by device short code, so a second request for the same
                    // device overwrites the first one's tag. A late reply to the earlier tag then
                    // no longer matches.
                    int index = ListWebsocket.FindIndex(item =>
                     {
                         return item.shortcode == deviceCode1;
                     });
                    if (index == -1)
                    {
                        contain = false;
                    }
                    else
                    {

                        // Restarting RequestTime also re-arms the 15-second timeout for an entry
                        // that had already been answered and set to DateTime.MinValue.
                        ListWebsocket[index].RequestTime = DateTime.Now;
                        ListWebsocket[index].OperationName = operation1;
                        ListWebsocket[index].tag = tag;
                        contain = true;
                    }
                }
                if (Func.websocket == null)
                {
                    return false;
                }
                // A dead connection is closed and reconnected once, synchronously. If it is still
                // not alive afterwards, the caller shows the "network disconnected" message.
                if (!Func.websocket.IsAlive)//检查连接状态，不在线则重连。
                {
                    Func.websocket.Close();
                    Func.websocket.Connect();
                    if (!Func.websocket.IsAlive)
                    {
                        return false;
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Handles every websocket message. State 0 with "连接成功" starts the timer. State 13 carries
        /// a gateway operation result, and other states are ignored. Any parse error, a missing
        /// field or an exception thrown by a result handler ends in a message box with the
        /// exception text.
        /// </summary>
        private void HandleSendleMessage(object sender, WebSocketSharp.MessageEventArgs e)
        {
            try
            {
                JObject jsonMess = JObject.Parse(e.Data);
                // The state field must parse as an integer; a missing field or non-numeric text
                // throws and lands in the catch below.
                int state = Convert.ToInt32(jsonMess["state"].ToString());

                if (state == 0)
                {
                    string info = jsonMess["info"].ToString();
                    // Only this exact info text enables timeouts and heartbeats. A connect message
                    // with any other text leaves the timer off.
                    if (info == "连接成功")
                    {
                        timer.Enabled = true;
                        HeartBeat = DateTime.Now;
                    }
                }
                else if (state == 13)
                {
                    // params is read as a nested JSON string holding method (the operation name)
                    // and tag (the GUID sent with the request).
                    JObject jsonParams = JObject.Parse(jsonMess["params"].ToString());
                    string operResult = jsonParams["method"].ToString();
                    string tag = jsonParams["tag"].ToString();
                    // The server's info text is the result ("OK", "设备离线" or a failure), and it
                    // is also the reason a failure shows.
                    string result = jsonMess["info"].ToString();
                    string detailinfo = result;
                    // A reply whose tag matches no pending entry is dropped silently. This
                    // happens, for example, when the entry was already removed by a timeout or its
                    // tag was overwritten by a newer request for the same device.
                    int index = ListWebsocket.FindIndex(item =>
                    {
                        return item.tag == tag;
                    });
                    if (index != -1)
                    {
                        // Marks the request as answered so TimedElapsed skips it. The entry itself
                        // stays in the list and can be reused by the next request for this device.
                        ListWebsocket[index].RequestTime = DateTime.MinValue;
                        GatewayOperRusult res = PraseOperResult(result);
                        Gateway gw = remoteManager.GetGwByOID(ListWebsocket[index].oidCode);
                        if (operResult == "StartGwVpn")
                        {
                            this.OnGatewayStart(gw, res, detailinfo);
                        }
                        else if (operResult == "StopGwVpn")
                        {
                            this.OnGatewayStop(gw, res, detailinfo);
                        }
                        else if (operResult == "StartGwSerialBridge")//启动串口桥接
                        {
                            this.OnSerialStart(gw, res, detailinfo);
                        }
                        else if (operResult == "StopGwSerialBridge")//关闭虚拟串口
                        {
                            this.OnSerialStop(gw, res, detailinfo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Shown from whatever thread raised the websocket event, not necessarily the UI
                // thread.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Runs every 3 seconds on a timer thread once enabled. First, any request older than 15
        /// seconds is removed and reported to its handler as TimeOut with a retry message. Then a
        /// ping is sent if 120 seconds have passed since the last activity and the socket is alive.
        /// All exceptions are swallowed.
        /// </summary>
        private void TimedElapsed(object source, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                //处理超时
                for (int i = 0; i < ListWebsocket.Count; i++)
                {
                    WebsocketInfo wsi = ListWebsocket[i];
                    // Answered requests carry DateTime.MinValue and are never timed out.
                    if (wsi.RequestTime != DateTime.MinValue)
                    {
                        // With 3-second ticks, a request sent at 10:00:00 is caught on the first
                        // tick at or after 10:00:15. Its timeout therefore fires between 15 and
                        // roughly 18 seconds after sending.
                        if (DateTime.Now.Subtract(wsi.RequestTime).TotalSeconds >= 15)
                        {
                            // Removing inside the index loop shifts the next entry into index i,
                            // and that entry is then passed over until the following tick.
                            ListWebsocket.Remove(wsi);
                            Operation operation = wsi.OperationName;
                            Gateway gw = remoteManager.GetGwByOID(wsi.oidCode);
                            // A timed-out entry whose gateway can no longer be found ends the
                            // whole tick. Later entries and the heartbeat check wait for the next
                            // tick.
                            if (gw == null)
                            {
                                return;
                            }
                            switch (wsi.OperationName)
                            {
                                case Operation.StartGwVpn:
                                    {
                                        OnGatewayStart(gw, GatewayOperRusult.TimeOut, "响应超时,请检查网络后重试");
                                    }
                                    break;
                                case Operation.StopGwVpn:
                                    {
                                        OnGatewayStop(gw, GatewayOperRusult.TimeOut, "响应超时,请检查网络后重试");
                                    }
                                    break;
                                case Operation.StartGwSerialBridge:
                                    {
                                        OnSerialStart(gw, GatewayOperRusult.TimeOut, "响应超时,请检查网络后重试");
                                    }
                                    break;
                                case Operation.StopGwSerialBridge:
                                    {
                                        OnSerialStop(gw, GatewayOperRusult.TimeOut, "响应超时,请检查网络后重试");
                                    }
                                    break;
                            }
                            try
                            {
                                bool Online = false;
                                if (Func.websocket != null)
                                {
                                    Online = Func.websocket.IsAlive;
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }


                // Pings go out only on a live socket; a dead one is left for InitWebSocket to
                // reconnect on the next request.
                if (DateTime.Now.Subtract(HeartBeat).TotalSeconds >= 120 && Func.websocket != null && Func.websocket.IsAlive == true)
                {
                    HeartBeat = DateTime.Now;
                    // The ping carries the websocket short code, the company ID as ppId and the
                    // login type.
                    string jsonStr_ = JsonConvert.SerializeObject(new Dictionary<string, object>
                    {
                     {"type","ping" },
                     {"deviceNum",WebsocketShortCode},
                     {"ppId",remoteManager.CompanyID},
                     {"from",Func.LoginType}
                    });

                    Func.websocket.Send(jsonStr_);
                }
            }
            catch (Exception ex)
            {
            }
        }
        #region 设备信息表格
        /// <summary>
        /// Attaches editors to two grid columns. The state column renders "OK"/"Error" through
        /// ilDeviceState, centred. The operation column gets the per-row button panel, whose three
        /// callbacks route info, settings and connect/disconnect clicks to this form.
        /// </summary>
        void FormDeviceMapping_Load(object sender, EventArgs e)
        {
            //表格显示
            GridPanel panel = sgDevice.PrimaryGrid;
            GridColumn colImage = panel.Columns["gclDeviceState"];
            colImage.EditorType = typeof(MyGridImageEditControl);
            colImage.EditorParams =
            new object[] { ilDeviceState, DevComponents.DotNetBar.SuperGrid.ImageSizeMode.Centered };

            //设置操作列的Cell显示panel
            GridColumn Operate = panel.Columns["gclOperate"];
            // EditControl is read back after EditorType is set, and the callbacks are only wired
            // if it really is a GridItemDeviceOperation.
            Operate.EditorType = typeof(GridItemDeviceOperation);
            IGridCellEditControl editControl = Operate.EditControl;

            GridItemDeviceOperation gridItemDeviceOperation = editControl as GridItemDeviceOperation;
            if (null != gridItemDeviceOperation)
            {
                gridItemDeviceOperation.InfoItemClick = OnInfoButtonItemClick;
                gridItemDeviceOperation.SetItemClick = OnSetButtonItemClick;
                gridItemDeviceOperation.ControlItemClick = OnControlButtonItemClick;
            }
        }
        /// <summary>
        /// Rebuilds the grid from one page of device records. Each record is mapped onto the
        /// Gateway held by remoteManager, which is created and registered on first sight so that
        /// later clicks can find it by OID. Connection state therefore survives page changes and
        /// refreshes, because the Gateway objects persist.
        /// </summary>
        private void RefreshGrid(GridPanel panel, DeviceInfo[] divecesInfo)
        {
            //清除数据
            sgDevice.PrimaryGrid.Rows.Clear();

            //填充数据
            foreach (var devInfo in divecesInfo)
            {
                // One slot per grid column, in column order: state image key, name, model,
                // connection type, port, online text and the operation item.
                object[] objInfo = new object[7];
                Gateway gateway = remoteManager.GetGwByOID(devInfo.oidCode);

                // An unknown OID gets a new Gateway added to remoteManager. The fields assigned
                // below overwrite name, short ID, VPN server and online state on every refresh,
                // even for known gateways.
                if (gateway == null)
                {
                    //如果不存在中，放入列表中
                    gateway = new Gateway();
                    gateway.ID = devInfo.oidCode;
                    remoteManager.AddGateway(gateway);
                }
                gateway.ShortID = devInfo.deviceCode;
                gateway.Token = "";
                gateway.Name = devInfo.appScene;
                gateway.VpnServer = remoteManager.VpnServerIP + ":" + remoteManager.VpnServerPort;
                gateway.ConsoleVpnIP = remoteManager.LocalVpnIP;
                gateway.OnLine = devInfo.isOnline;
                gateway.OidCode = devInfo.oidCode;

                //设置将显示的内容
                objInfo[0] = gateway.IsConnected ? "OK" : "Error";
                objInfo[1] = gateway.Name;
                objInfo[2] = devInfo.model;
                objInfo[3] = gateway.device.CommType;
                // The port column shows the device IP for "网口" (network) devices and "COM" plus
                // the virtual serial port number for "串口" (serial) ones; any other type leaves it
                // blank.
                if (gateway.device.CommType == "网口")
                {
                    objInfo[4] = gateway.device.IP;
                }
                else if (gateway.device.CommType == "串口")
                {
                    objInfo[4] = "COM" + gateway.device.VirtualSerialPort;
                }
                else
                {
                    objInfo[4] = "";
                }
                // A connected gateway can always be disconnected, but its settings are locked. A
                // disconnected one allows both connect and settings only when the record's control
                // field is "1".
                bool ControlEnable = false;
                bool SetEnable = false;
                if (gateway.IsConnected)
                {
                    ControlEnable = true;
                    SetEnable = false;
                }
                else
                {
                    ControlEnable = (!gateway.IsConnected) && devInfo.control == "1";
                    SetEnable = (devInfo.control == "1");
                }
                objInfo[5] = "离线";
                // A record with this one short code is always shown online and controllable,
                // whatever the server reported.
                if (devInfo.shortCode == "139100000922")
                {
                    devInfo.isOnline = "1";
                    ControlEnable = true;
                }
                // Offline devices always get a disabled "连接" (connect) item. Online ones get "断开"
                // (disconnect) or "连接" depending on the gateway's current connection state.
                if (devInfo.isOnline == "1")
                {
                    objInfo[5] = "在线";
                    objInfo[6] = new DeviceOperItem(devInfo.oidCode, gateway.IsConnected ? "断开" : "连接", SetEnable, ControlEnable);
                }
                else
                {
                    objInfo[6] = new DeviceOperItem(devInfo.oidCode, "连接", false, false);
                }
                GridRow gridRow = new GridRow(objInfo);
                panel.Rows.Add(gridRow);

            }
        }

        /// <summary>
        /// Opens a modal dialog listing the gateway's stored parameters. Network devices show their
        /// IP; every other type is shown with the full serial parameter set. The grid item's Name
        /// carries the device OID.
        /// </summary>
        public void OnInfoButtonItemClick(GridItemDeviceOperation itemPanel, DeviceOperItem item)
        {
            string OID = item.Name;
            Gateway gw = remoteManager.GetGwByOID(OID);
            if (gw == null)
            {
                MessageBox.Show("缺少设备参数");
                return;
            }
            FormDeviceInfo FrmDev = new FormDeviceInfo();

            FrmDev.AddDeviceInfo("名称：", gw.Name);
            FrmDev.AddDeviceInfo("短码：", gw.ShortID);
            FrmDev.AddDeviceInfo("OID：", gw.ID);
            FrmDev.AddDeviceInfo("通讯方式：", gw.device.CommType);
            FrmDev.AddDeviceInfo("VPN IP：", gw.VpnIP);
            if (gw.device.CommType == "网口")
            {
                FrmDev.AddDeviceInfo("IP：", gw.device.IP);
            }
            else
            {
                FrmDev.AddDeviceInfo("串口号：", "COM" + gw.device.SerialPort);
                FrmDev.AddDeviceInfo("虚拟串口：", "COM" + gw.device.VirtualSerialPort);
                FrmDev.AddDeviceInfo("波特率：", gw.device.BaudRate + "");
                FrmDev.AddDeviceInfo("数据位：", gw.device.DataBit + "");
                FrmDev.AddDeviceInfo("停止位：", gw.device.StopBit + "");
                FrmDev.AddDeviceInfo("校验位：", gw.device.GetParityString());
            }
            FrmDev.ShowDialog();
        }
        /// <summary>
        /// Opens the settings dialog on the gateway object itself. On OK the configuration is saved
        /// to Remote.cfg before the gateway is passed to UpdateGateway. Whether or not the dialog
        /// was accepted, the row's type and port cells are redrawn from the gateway's current
        /// device values.
        /// </summary>
        public void OnSetButtonItemClick(GridItemDeviceOperation itemPanel, DeviceOperItem item)
        {
            string OID = item.Name;
            Gateway gw = remoteManager.GetGwByOID(OID);
            if (gw == null)
            {
                MessageBox.Show("缺少设备参数");
                return;
            }
            FormDeviceSet fds = new FormDeviceSet();
            fds.gateway = gw;
            fds.ShowDialog();
            if (fds.DialogResult == DialogResult.OK)
            {
                remoteManager.StoreConfig("Remote.cfg");
                Gateway gw1 = fds.gateway;
                remoteManager.UpdateGateway(gw1);
            }
            // Cells 3 and 4 are the connection-type and port columns, filled by the same rules
            // RefreshGrid uses.
            GridRow gridRow = itemPanel.GetCell().GridRow as GridRow;
            gridRow.Cells[3].Value = gw.device.CommType;
            if (gw.device.CommType == "网口")
            {
                gridRow.Cells[4].Value = gw.device.IP;
            }
            else if (gw.device.CommType == "串口")
            {
                gridRow.Cells[4].Value = "COM" + gw.device.VirtualSerialPort;
            }
            else
            {
                gridRow.Cells[4].Value = "";
            }
            itemPanel.GetCell().GridRow.InvalidateLayout();
        }
        /// <summary>
        /// Returns a string of Length characters drawn from digits and uppercase A to Z, 36 symbols
        /// in all. A Length of zero or less gives an empty string.
        /// </summary>
        private string CreateStr(int Length)
        {
            char[] Base = new char[] {'0', '1', '2', '3', '4', '5', '6', '7', '8', '9',
                                       'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O',
                                        'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z'};
            string result = "";
            int BaseLength = Base.Length;
            // The seed is the bitwise complement of the low 32 bits of the current tick count. Two
            // calls within the same tick therefore produce the same string.
            var rand = new Random(~unchecked((int)DateTime.Now.Ticks));
            for (int i = 0; i < Length; i++)
            {
                int index = rand.Next(0, BaseLength);
                result += Base[index];
            }
            return result;
        }

        /// <summary>
        /// The progress dialog for the current connect or disconnect. It is replaced on each
        /// control click, and the websocket result handlers write progress and close instructions
        /// to whichever instance is current.
        /// </summary>
        FormProgress formProgress;
        /// <summary>
        /// Connect or disconnect for one row, chosen by the button's current text. A connect brings
        /// up the local VPN edge, waits for the TAP adapter, clears any stale route, sends
        /// StartGwVpn and blocks in the progress dialog. A disconnect sends the VPN or
        /// serial-bridge stop and blocks likewise. Only an OK dialog result flips the button text
        /// and the state image.
        /// </summary>
        private void OnControlButtonItemClick(GridItemDeviceOperation itemPanel, DeviceOperItem item)
        {
            formProgress = new FormProgress();
            string OID = item.Name;
            Gateway gw = remoteManager.GetGwByOID(OID);
            if (gw == null)
            {
                MessageBox.Show("缺少设备参数");
                return;
            }

            // "连接" means the row is currently disconnected; any other text is treated as a
            // disconnect request.
            if (item.ControlButtonText == "连接")//未连接状态
            {
                // Only starts the VPN edge when it is not already open. A failed start aborts the
                // connect before any request is sent.
                if (!N2NEdge.GetInstance().IsOpen())
                {
                    VpnForm.UpdatePara(true);
                    // Centres a child window over this form. For example, if this form is 604 wide
                    // and the child 300, X is (604 - 300) / 2 = 152, then converted to screen
                    // coordinates.
                    Point StartPoint = new Point((this.Width - formProgress.Width) / 2, (this.Height - formProgress.Height) / 2);
                    Point pos = this.PointToScreen(StartPoint);

                    if (!VpnForm.TryStartVpn(pos))
                    {
                        return;
                    }
                }
                // Busy-polls the network adapters, without sleeping, until one whose description
                // contains "TAP-Win32 Adapter" appears. After more than 8 seconds it reports that
                // creating the virtual adapter failed and stops.
                DateTime BeginTime = System.DateTime.Now;
                while (true)
                {
                    List<DetectfCard.fCardTypeInfo> fcardInfoArray = DetectfCard.ShowNetworkInterfaceMessage();
                    bool blnFound = false;
                    for (int i = 0; i < fcardInfoArray.Count; i++)
                    {
                        if (fcardInfoArray[i].Description.Contains("TAP-Win32 Adapter"))
                        {
                            blnFound = true;
                            break;
                        }
                    }
                    if (blnFound)
                    {
                        break;
                    }
                    DateTime EndTime = System.DateTime.Now;
                    TimeSpan TimeSpan = EndTime.Subtract(BeginTime);
                    if (TimeSpan.TotalSeconds>8)
                    {
                        formProgress.StartPosition = FormStartPosition.Manual;
                        Point StartPoint = new Point((this.Width - formProgress.Width) / 2, (this.Height - formProgress.Height) / 2);
                        formProgress.Location = this.PointToScreen(StartPoint);
                        formProgress.SetProgressInfo("创建虚拟网卡失败", 0);
                        formProgress.ShowDialog();
                        return;
                    }
                }

                // If a route for the device's subnet via the gateway's VPN IP already exists, it
                // is deleted so OnGatewayStart can add a fresh one. Parse or lookup errors are
                // ignored.
                try
                {
                    RouteTableManager.IPForwardRow ipForward = null;
                    RouteTableManager.GetIpForwardEntry(System.Net.IPAddress.Parse(IpHelper.GetIpSeg(gw.device.IP)), System.Net.IPAddress.Parse(gw.VpnIP), 1, out ipForward);
                    if (ipForward != null)
                    {
                        WinCmd.RunCmd(IpHelper.GetRouteDelString(gw.device.IP));
                    }
                }
                catch
                {
                }

                bool blnContain = false;
                string tag = Guid.NewGuid().ToString();
                // A false result means the websocket is unusable. The user is told to log in to
                // the remote debugging module again, and no request is sent.
                if (!InitWebSocket(remoteManager.CompanyID, gw.ShortID, ref blnContain,
                    Operation.StartGwVpn, tag))
                {
                    formProgress.StartPosition = FormStartPosition.Manual;
                    Point StartPoint = new Point((this.Width - formProgress.Width) / 2, (this.Height - formProgress.Height) / 2);
                    formProgress.Location = this.PointToScreen(StartPoint);
                    formProgress.SetProgressInfo("网络连接已断开，请重新登录远程调试模块", 0);
                    formProgress.ShowDialog();
                    return;
                }
                // A new entry is needed only when this device had none. Otherwise InitWebSocket
                // has already stamped the existing entry with this tag.
                if (!blnContain)
                {
                    WebsocketInfo wsinfo = new WebsocketInfo(System.DateTime.Now, tag, gw.ShortID, remoteManager.CompanyID, Operation.StartGwVpn, OID);
                    ListWebsocket.Add(wsinfo);
                }
                formProgress.StartPosition = FormStartPosition.Manual;
                Point point = new Point((this.Width - formProgress.Width) / 2, (this.Height - formProgress.Height) / 2);
                formProgress.Location = this.PointToScreen(point);
                formProgress.SetProgressInfo("正在连接设备", 30);
                // The VPN server settings are refreshed for this OID before the start request, so
                // the gateway is sent current values.
                remoteManager.UpdateVpnServer(OID);
                gw.StartVpn(remoteManager.CompanyID, gw.ShortID, tag, remoteManager.VpnGroupName, remoteManager.VpnGroupKey);
                // Blocks until the progress form closes. The form is driven by the OnGatewayStart
                // or OnSerialStart result, or by a timeout.
                if (formProgress.ShowDialog() == DialogResult.OK)
                {
                    item.ControlButtonText = "断开";
                    item.SetButtonEnable = false;
                    itemPanel.GetCell().GridRow.Cells[0].Value = "OK";
                }
            }
            else
            {
                // Serial devices are torn down bridge-first. OnSerialStop then follows up with the
                // VPN stop.
                Operation operation = Operation.StopGwVpn;
                if (gw.device.CommType == "串口")
                {
                    operation = Operation.StopGwSerialBridge;
                }
                bool blnContain = false;
                string tag = Guid.NewGuid().ToString();
                if (!InitWebSocket(remoteManager.CompanyID, gw.ShortID, ref blnContain, operation, tag))
                {
                    formProgress.StartPosition = FormStartPosition.Manual;
                    Point StartPoint = new Point((this.Width - formProgress.Width) / 2, (this.Height - formProgress.Height) / 2);
                    formProgress.Location = this.PointToScreen(StartPoint);
                    formProgress.SetProgressInfo("网络连接已断开，请重新登录远程调试模块", 0);
                    formProgress.ShowDialog();
                    return;
                }
                if (!blnContain)
                {
                    WebsocketInfo wsinfo = new WebsocketInfo(System.DateTime.Now, tag, gw.ShortID, remoteManager.CompanyID, Operation.StartGwVpn, OID);
                    ListWebsocket.Add(wsinfo);
                }
                formProgress.StartPosition = FormStartPosition.Manual;
                Point StartPoint1 = new Point((this.Width - formProgress.Width) / 2, (this.Height - formProgress.Height) / 2);
                formProgress.Location = this.PointToScreen(StartPoint1);
                // The stop request matches the device type: a VPN stop for network devices and a
                // serial-bridge stop for everything else.
                if (gw.device.CommType == "网口")
                {
                    gw.StopVpn(remoteManager.CompanyID, gw.ShortID, tag, remoteManager.VpnGroupName, remoteManager.VpnGroupKey);
                    formProgress.SetProgressInfo("正在断开设备", 30);
                }
                else
                {
                    gw.StopSeriBridge(remoteManager.CompanyID, gw.ShortID, tag);
                    formProgress.SetProgressInfo("正在关闭虚拟串口", 30);
                }
                // The gateway is marked disconnected before any reply arrives, so a later refresh
                // shows it disconnected even if the stop fails.
                gw.IsConnected = false;
                if (formProgress.ShowDialog() == DialogResult.OK)
                {
                    item.ControlButtonText = "连接";
                    item.SetButtonEnable = true;
                    itemPanel.GetCell().GridRow.Cells[0].Value = "Error";
                }

            }
            //刷新显示
            itemPanel.GetCell().GridRow.InvalidateLayout();
        }
        /// <summary>
        /// Result of a StartGwVpn request. On success it adds the route to the device subnet
        /// through the gateway's VPN IP and checks it binds to the local VPN address, restarting
        /// the VPN once if not. It then marks the gateway connected and either finishes, for
        /// network devices, or sends the second-stage StartGwSerialBridge, for serial ones.
        /// Offline, timeout and other failures close the progress with Cancel after 5 s.
        /// </summary>
        private void OnGatewayStart(Gateway gw, GatewayOperRusult result, string info)
        {
            //改变连接结果;
            if (result == GatewayOperRusult.TransmitOK)//已连接
            {
                LogForm.AddLog("网关[" + gw.Name + "]已连接VPN,IP:" + gw.VpnIP, RemoteLogType.Success);
                // When the VPN was started for this connect, a 3-second pause gives the adapter
                // time before the route is added.
                if (VpnForm.StartVPNFlag == true)
                {
                    formProgress.SetProgressInfo("正在连接设备", 60);
                    Thread.Sleep(3000);
                }
                // Adds the route from the device subnet to the gateway's VPN IP; the routing-table
                // check below decides whether it took effect.
                WinCmd.RunCmd(IpHelper.GetRouteAddString(gw.device.IP, gw.VpnIP));
                RouteTableManager.IPForwardRow ipForward = null;
                RouteTableManager.GetIpForwardEntry(System.Net.IPAddress.Parse(IpHelper.GetIpSeg(gw.device.IP)), System.Net.IPAddress.Parse(gw.VpnIP), 2, out ipForward);
                // The route-print check below only runs when the route is found in the routing
                // table. Otherwise the gateway is marked connected without it.
                if (ipForward != null)
                { 
                   string VpnIP = gw.VpnIP;
                    string content = WinCmd.RunCmd(@"route print");
                    int index = content.IndexOf(VpnIP);
                    if (index != -1)
                    {
                        string line = content.Substring(index + VpnIP.Length);
                        line = line.TrimStart();
                        string[] buff = line.Split(' ');
                        // A mismatch means the route is bound to some other interface. The wrong
                        // route is removed, the VPN is restarted and the route check is repeated
                        // once.
                        if (buff[0] != remoteManager.LocalVpnIP)//IP还没设置到虚拟网卡走再次探测
                        {
                            try
                            {
                                //检查是否存在错误的路由,如果存在,删除错误路由
                                RouteTableManager.IPForwardRow ipForward1 = null;
                                RouteTableManager.GetIpForwardEntry(System.Net.IPAddress.Parse(IpHelper.GetIpSeg(gw.device.IP)), System.Net.IPAddress.Parse(gw.VpnIP), 3, out ipForward1);
                                if (ipForward1 != null)
                                {
                                    WinCmd.RunCmd(IpHelper.GetRouteDelString(gw.device.IP));
                                }
                                VpnForm.TryStopVpn();
                                Point pos = new Point(0, 0);
                                // Reads this form's size and screen position through Invoke,
                                // because this handler may run off the UI thread. The result is
                                // stored in the captured pos.
                                this.Invoke(new EventHandler(delegate (object a, EventArgs c)
                                {
                                    formProgress.SetProgressInfo("正在重新启动VPN", 10);
                                    Point StartPoint = new Point((this.Width - formProgress.Width) / 2, (this.Height - formProgress.Height) / 2);
                                    pos = this.PointToScreen(StartPoint);
                                }));
                                // A failed restart, or a second mismatch below, leaves the gateway
                                // not connected and returns without setting a close result on the
                                // progress form.
                                if (!VpnForm.TryStartVpn(pos))
                                {
                                    formProgress.SetProgressInfo("重新启动VPN失败", 0);
                                    return;
                                }
                                if (VpnForm.StartVPNFlag == true)
                                {
                                    System.Threading.Thread.Sleep(3000);
                                }
                                WinCmd.RunCmd(IpHelper.GetRouteAddString(gw.device.IP, gw.VpnIP));
                                content = WinCmd.RunCmd(@"route print");
                                index = content.IndexOf(VpnIP);
                                if (index != -1)
                                {
                                    line = content.Substring(index + VpnIP.Length);
                                    line = line.TrimStart();
                                    buff = line.Split(' ');
                                    if (buff[0] != remoteManager.LocalVpnIP)
                                    {
                                        formProgress.SetProgressInfo("重启VPN创建路由失败", 0);
                                        WinCmd.RunCmd(IpHelper.GetRouteDelString(gw.device.IP));
                                        return;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + " OnGatewayStart:" + ex.Message);
                            }
                        }
                    }

                }
                // From here on the gateway counts as connected, even if the route check above
                // caught and logged an exception.
                gw.IsConnected = true;
                string tag = Guid.NewGuid().ToString();
                // Serial devices need a second request. After a 3-second wait, StartGwSerialBridge
                // is sent under a new tag, and its reply arrives in OnSerialStart, which closes
                // the progress.
                if (gw.device.CommType == "串口")//启动串口桥接
                {
                    formProgress.SetProgressInfo("连接虚拟串口", 50);
                    Thread.Sleep(3000);
                    formProgress.SetProgressInfo("连接虚拟串口", 80);
                    bool blnContain = false;
                    // If the websocket is gone, the current progress form is replaced by a new one
                    // showing the disconnect message.
                    if (!InitWebSocket(remoteManager.CompanyID, gw.ShortID, ref blnContain, Operation.StopGwVpn, tag))
                    {
                        formProgress = new FormProgress();
                        formProgress.StartPosition = FormStartPosition.Manual;
                        Point StartPoint = new Point((this.Width - formProgress.Width) / 2, (this.Height - formProgress.Height) / 2);
                        formProgress.Location = this.PointToScreen(StartPoint);
                        formProgress.SetProgressInfo("网络连接已断开，请重新登录远程调试模块", 0);
                        formProgress.ShowDialog();
                        return;
                    }
                    if (!blnContain)
                    {
                        WebsocketInfo wsinfo = new WebsocketInfo(System.DateTime.Now, tag, gw.ShortID, remoteManager.CompanyID, Operation.StopGwSerialBridge, gw.OidCode);
                        ListWebsocket.Add(wsinfo);
                    }
                    gw.StartSeriBridge(remoteManager.CompanyID, gw.ShortID, tag);
                }
                else if (gw.device.CommType == "网口")
                {
                    // Network devices are done: the progress form is told to close with OK after
                    // 3000 ms, which the control-click handler treats as connected.
                    formProgress.SetAutoCloseResult(DialogResult.OK);
                    formProgress.DelayCloseTime = 3000;
                    formProgress.SetProgressInfo("连接设备成功", 100);
                }
            }
            else if (result == GatewayOperRusult.DeviceOffline)
            {
                // The device is offline: the result is logged and the progress form is set to
                // close with Cancel after 5000 ms, leaving the row disconnected.
                LogForm.AddLog("网关[" + gw.Name + "]不在线，连接失败", RemoteLogType.Error);
                formProgress.SetAutoCloseResult(DialogResult.Cancel);
                formProgress.DelayCloseTime = 5000;
                formProgress.SetProgressInfo("设备不在线，连接失败", 100);
            }
            else if (result == GatewayOperRusult.TimeOut)
            {
                LogForm.AddLog("网关[" + gw.Name + "]响应超时", RemoteLogType.Error);
                formProgress.SetAutoCloseResult(DialogResult.Cancel);
                formProgress.DelayCloseTime = 5000;
                formProgress.SetProgressInfo("操作失败，原因：" + info, 0);
            }
            else //操作失败
            {
                LogForm.AddLog("云平台异常，连接失败", RemoteLogType.Error);
                formProgress.SetAutoCloseResult(DialogResult.Cancel);
                formProgress.DelayCloseTime = 5000;
                formProgress.SetProgressInfo("操作失败，原因：" + info, 0);
            }
        }

        /// <summary>
        /// Result of a StopGwVpn request. Success removes the device route and closes with OK.
        /// Offline and generic failures still mark the gateway disconnected and, for serial
        /// devices, also send a serial-bridge stop, then close with Cancel. A timeout only reports
        /// the reason. One fresh tag is shared by every request sent from here.
        /// </summary>
        private void OnGatewayStop(Gateway gw, GatewayOperRusult result, string info)
        {
            //改变连接结果;
            string tag = Guid.NewGuid().ToString();
            if (result == GatewayOperRusult.TransmitOK)//已连接
            {
                LogForm.AddLog("网关[" + gw.Name + "]已断开连接", RemoteLogType.Success);

                {
                    WinCmd.RunCmd(IpHelper.GetRouteDelString(gw.device.IP));
                }

                // Reached after either a direct network disconnect or the second stage of a serial
                // disconnect started by OnSerialStop.
                gw.IsConnected = false;
                formProgress.SetAutoCloseResult(DialogResult.OK);
                formProgress.DelayCloseTime = 3000;
                formProgress.SetProgressInfo("关闭连接成功", 100);
            }
            else if (result == GatewayOperRusult.DeviceOffline)
            {
                LogForm.AddLog("网关[" + gw.Name + "]不在线，未正常关闭连接", RemoteLogType.Error);
                // An offline device cannot confirm the stop, so it is treated as disconnected
                // locally anyway.
                gw.IsConnected = false;
                bool blnContain = false;
                if (!InitWebSocket(remoteManager.CompanyID, gw.ShortID, ref blnContain, Operation.StopGwVpn, tag))
                {
                    formProgress = new FormProgress();
                    formProgress.StartPosition = FormStartPosition.Manual;
                    Point StartPoint = new Point((this.Width - formProgress.Width) / 2, (this.Height - formProgress.Height) / 2);
                    formProgress.Location = this.PointToScreen(StartPoint);
                    formProgress.SetProgressInfo("网络连接已断开，请重新登录远程调试模块", 0);
                    formProgress.ShowDialog();
                    return;
                }
                if (!blnContain)
                {
                    WebsocketInfo wsinfo = new WebsocketInfo(System.DateTime.Now, tag, gw.ShortID, remoteManager.CompanyID, Operation.StartGwVpn, gw.OidCode);
                    ListWebsocket.Add(wsinfo);
                }
                // For serial devices InitWebSocket runs a second time with the same tag, so the
                // entry just added is found and restamped, and no duplicate is created.
                if (gw.device.CommType == "串口")
                {
                    if (!InitWebSocket(remoteManager.CompanyID, gw.ShortID, ref blnContain, Operation.StopGwVpn, tag))
                    {
                        formProgress = new FormProgress();
                        formProgress.StartPosition = FormStartPosition.Manual;
                        Point StartPoint = new Point((this.Width - formProgress.Width) / 2, (this.Height - formProgress.Height) / 2);
                        formProgress.Location = this.PointToScreen(StartPoint);
                        formProgress.SetProgressInfo("网络连接已断开，请重新登录远程调试模块", 0);
                        formProgress.ShowDialog();
                        return;
                    }
                    if (Func.websocket != null && !blnContain)
                    {
                        WebsocketInfo wsinfo = new WebsocketInfo(System.DateTime.Now, tag, gw.ShortID, remoteManager.CompanyID, Operation.StopGwSerialBridge, gw.OidCode);
                        ListWebsocket.Add(wsinfo);
                    }
                    gw.StopSeriBridge(remoteManager.CompanyID, gw.ShortID, tag);
                }
                formProgress.SetAutoCloseResult(DialogResult.Cancel);
                formProgress.DelayCloseTime = 5000;
                formProgress.SetProgressInfo("设备不在线，操作失败", 100);
            }
            else if (result == GatewayOperRusult.TimeOut)
            {
                LogForm.AddLog("网关[" + gw.Name + "]响应超时", RemoteLogType.Error);
                formProgress.SetAutoCloseResult(DialogResult.Cancel);
                formProgress.DelayCloseTime = 5000;
                formProgress.SetProgressInfo("操作失败，原因：" + info, 0);
            }
            else//操作失败
            {
                LogForm.AddLog("云平台异常，未正常关闭连接", RemoteLogType.Error);
                // Even on a generic failure the gateway is marked disconnected, and serial devices
                // still get a bridge-stop request.
                gw.IsConnected = false;
                if (gw.device.CommType == "串口")
                {
                    bool blnContain = false;
                    if (!InitWebSocket(remoteManager.CompanyID, gw.ShortID, ref blnContain, Operation.StopGwVpn, tag))
                    {
                        formProgress = new FormProgress();
                        formProgress.StartPosition = FormStartPosition.Manual;
                        Point StartPoint = new Point((this.Width - formProgress.Width) / 2, (this.Height - formProgress.Height) / 2);
                        formProgress.Location = this.PointToScreen(StartPoint);
                        formProgress.SetProgressInfo("网络连接已断开，请重新登录远程调试模块", 0);
                        formProgress.ShowDialog();
                        return;
                    }
                    if (!blnContain)
                    {
                        WebsocketInfo wsinfo = new WebsocketInfo(System.DateTime.Now, tag, gw.ShortID, remoteManager.CompanyID, Operation.StopGwSerialBridge, gw.OidCode);
                        ListWebsocket.Add(wsinfo);
                    }
                    gw.StopSeriBridge(remoteManager.CompanyID, gw.ShortID, tag);
                }
                formProgress.SetAutoCloseResult(DialogResult.Cancel);
                formProgress.DelayCloseTime = 5000;
                formProgress.SetProgressInfo("操作失败，原因：" + info, 100);
            }

        }

        /// <summary>
        /// Result of the second-stage StartGwSerialBridge request. Success closes the progress with
        /// OK after 3 s. Offline and generic failures undo the VPN half by deleting the device
        /// route and the virtual serial port and marking the gateway disconnected. A timeout only
        /// reports the reason.
        /// </summary>
        private void OnSerialStart(Gateway gw, GatewayOperRusult result, string info)
        {
            //改变连接结果;
            if (result == GatewayOperRusult.TransmitOK)//已连接
            {
                LogForm.AddLog("网关[" + gw.Name + "]虚拟串口已创建,串口号:COM" + gw.device.VirtualSerialPort, RemoteLogType.Success);
                formProgress.SetAutoCloseResult(DialogResult.OK);
                formProgress.DelayCloseTime = 3000;
                formProgress.SetProgressInfo("连接设备成功", 100);
            }
            else if (result == GatewayOperRusult.DeviceOffline)
            {
                LogForm.AddLog("网关[" + gw.Name + "]不在线，虚拟串口创建失败", RemoteLogType.Error);
                WinCmd.RunCmd(IpHelper.GetRouteDelString(gw.device.IP));
                // Removes the local virtual serial port created for this gateway so a later
                // connect starts clean.
                gw.device.DeleteVspPort();
                gw.IsConnected = false;
                formProgress.SetAutoCloseResult(DialogResult.Cancel);
                formProgress.DelayCloseTime = 5000;
                formProgress.SetProgressInfo("设备不在线，连接失败", 100);
            }
            else if (result == GatewayOperRusult.TimeOut)
            {
                LogForm.AddLog("网关[" + gw.Name + "]响应超时", RemoteLogType.Error);
                formProgress.SetAutoCloseResult(DialogResult.Cancel);
                formProgress.DelayCloseTime = 5000;
                formProgress.SetProgressInfo("操作失败，原因：" + info, 0);
            }
            else//操作失败
            {
                LogForm.AddLog("云平台异常，虚拟串口创建失败", RemoteLogType.Error);
                WinCmd.RunCmd(IpHelper.GetRouteDelString(gw.device.IP));
                gw.device.DeleteVspPort();
                gw.IsConnected = false;
                formProgress.SetAutoCloseResult(DialogResult.Cancel);
                formProgress.DelayCloseTime = 5000;
                formProgress.SetProgressInfo("操作失败，原因：" + info, 0);
            }
        }

        /// <summary>
        /// Result of StopGwSerialBridge. On success the VPN is stopped next under a new tag, and
        /// that reply reaches OnGatewayStop, which closes the progress. Every other outcome closes
        /// the progress with Cancel and leaves the VPN running.
        /// </summary>
        private void OnSerialStop(Gateway gw, GatewayOperRusult result, string info)
        {
            //改变连接结果;
            if (result == GatewayOperRusult.TransmitOK)//已连接
            {
                LogForm.AddLog("网关[" + gw.Name + "]虚拟串口已卸载", RemoteLogType.Success);
                formProgress.SetProgressInfo("正在断开设备连接", 60);
                bool blnContain = false;
                string tag = Guid.NewGuid().ToString();
                if (!InitWebSocket(remoteManager.CompanyID, gw.ShortID, ref blnContain, Operation.StopGwVpn, tag))
                {
                    formProgress = new FormProgress();
                    formProgress.StartPosition = FormStartPosition.Manual;
                    Point StartPoint = new Point((this.Width - formProgress.Width) / 2, (this.Height - formProgress.Height) / 2);
                    formProgress.Location = this.PointToScreen(StartPoint);
                    formProgress.SetProgressInfo("网络连接已断开，请重新登录远程调试模块", 0);
                    formProgress.ShowDialog();
                    return;
                }
                if (!blnContain)
                {
                    WebsocketInfo wsinfo = new WebsocketInfo(System.DateTime.Now, tag, gw.ShortID, remoteManager.CompanyID, Operation.StopGwSerialBridge, gw.OidCode);
                    ListWebsocket.Add(wsinfo);
                }
                // Second stage of a serial disconnect, sent only after the bridge is confirmed
                // down.
                gw.StopVpn(remoteManager.CompanyID, gw.ShortID, tag, remoteManager.VpnGroupName, remoteManager.VpnGroupKey);
            }
            else if (result == GatewayOperRusult.DeviceOffline)
            {
                LogForm.AddLog("网关[" + gw.Name + "]不在线，虚拟串口卸载失败", RemoteLogType.Error);
                formProgress.SetAutoCloseResult(DialogResult.Cancel);
                formProgress.DelayCloseTime = 5000;
                formProgress.SetProgressInfo("设备不在线，操作失败", 100);
            }
            else if (result == GatewayOperRusult.TimeOut)
            {
                LogForm.AddLog("网关[" + gw.Name + "]响应超时", RemoteLogType.Error);
                formProgress.SetAutoCloseResult(DialogResult.Cancel);
                formProgress.DelayCloseTime = 5000;
                formProgress.SetProgressInfo("操作失败，原因：" + info, 0);
            }
            else//操作失败
            {
                LogForm.AddLog("云平台异常，虚拟串口卸载失败", RemoteLogType.Error);
                formProgress.SetAutoCloseResult(DialogResult.Cancel);
                formProgress.DelayCloseTime = 5000;
                formProgress.SetProgressInfo("操作失败，原因：" + info, 100);
            }
        }
        #endregion
        /// <summary>
        /// Raised with InvalidToken when the device query reports that login is required. The
        /// message box appears only when a subscriber exists.
        /// </summary>
        public event ClickEventHandler ClickMore;
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);
        #region 设备列表
        /// <summary>
        /// Delegate used to run a device query asynchronously with BeginInvoke and collect its text
        /// result in CallBackQuery.
        /// </summary>
        delegate string QueryHandler(string CompanyID);
        /// <summary>
        /// Builds and posts the device-list request for the given company, using the logged-in
        /// member ID and token. memId and CompanyID must parse as integers; any exception,
        /// including a failed parse or HTTP error, yields an empty string.
        /// </summary>
        class Query
        {
            /// <summary>
            /// Always asks for page 1 with 100 items per page, independent of the paging state.
            /// </summary>
            public static string QueryResult1(string CompanyID)
            {
                try
                {
                    string url = Func.Search + "/mtc/tMtcMaterial/getPage2";
                    var json = JsonConvert.SerializeObject(new Dictionary<object, object>
                    {
                        {"memId", Convert.ToInt32(Func.PersonInfo.memId) },
                        {"ppId",Convert.ToInt32(CompanyID)},
                        {"token",Func.PersonInfo.token},
                        { "accessType", 2},
                        { "page", 1},//第几页
                        { "pageSize", 100},//一页显示数量
                    });
                    return http.HttpPost(url, json);
                }
                catch
                {
                    return "";
                }
            }
            /// <summary>
            /// Uses the shared currentpage and pagesize, so the paging buttons must change
            /// currentpage before calling RefreshDeviceInfo.
            /// </summary>
            public static string QueryResult(string CompanyID)
            {
                try
                {
                    string url = Func.Search + "/mtc/tMtcMaterial/getPage2";
                    var json = JsonConvert.SerializeObject(new Dictionary<object, object>
                    {
                        { "memId", Convert.ToInt32(Func.PersonInfo.memId) },
                        { "ppId", Convert.ToInt32(CompanyID)},
                        { "token", Func.PersonInfo.token},
                        { "accessType", 2},
                        { "page", currentpage},//第几页
                        { "pageSize", pagesize},//一页显示数量
                    });
                    return http.HttpPost(url, json);
                }
                catch
                {
                    return "";
                }
            }

        }
        #region 分页相关参数
        /// <summary>
        /// Paging state shared by all instances. totalsize and page are computed from the first
        /// non-empty response only and never recomputed, so a later change in device count does not
        /// change the page count.
        /// </summary>
        static int totalsize = 0;
        static int currentpage = 1;
        static int pagesize = 20;
        /// <summary>
        /// Total page count; it stays 0 until the first successful query.
        /// </summary>
        static int page = 0;
        #endregion
        /// <summary>
        /// Completes an async device query on a pool thread. An empty or "null" response shows a
        /// load-failure message. A response containing "需要登录" (login required) raises ClickMore.
        /// Anything else is deserialized, and the page label and grid are updated on the UI thread.
        /// Deserialization and other errors are swallowed.
        /// </summary>
        private void CallBackQuery(IAsyncResult result)
        {
            try
            {
                // Recovers the delegate from the async result so EndInvoke can return the query's
                // text; EndInvoke must be called on the same delegate instance that began the
                // call.
                var synContext = ((System.Runtime.Remoting.Messaging.AsyncResult)result).AsyncDelegate as QueryHandler;
                Dictionary<string, Func.SubCompanyStructure> dicstruct = new Dictionary<string, Func.SubCompanyStructure>();
                string datastring = synContext.EndInvoke(result);

                if (!string.IsNullOrEmpty(datastring) && datastring != "null")
                {
                    if (!string.IsNullOrEmpty(datastring))
                    {
                        if (datastring.Contains("需要登录"))
                        {
                            if (ClickMore != null)
                            {
                                MessageBox.Show("账号已失效，请重新登录");
                                ClickMore(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.InvalidToken, false));
                            }
                        }
                        else
                        {
                            DeviceResponseInfo deviceRespon = JsonConvert.DeserializeObject<DeviceResponseInfo>(datastring);
                            // Example: a total of 45 with pagesize 20 gives Math.Ceiling(2.25) = 3
                            // pages.
                            if(totalsize==0)
                            {
                                totalsize = deviceRespon.@params.pageInfo.total; //记录表格总数
                                page = Convert.ToInt32(Math.Ceiling((double)totalsize / (double)pagesize));//计算总页数
                            }
                            // The callback normally runs on a pool thread, so grid and label
                            // updates are marshalled onto the UI thread with Invoke.
                            if (this.InvokeRequired)
                            {
                                this.Invoke(new EventHandler(delegate
                                {
                                    textBox1.Text = "第 "+currentpage+"/"+page+"页";
                                    RefreshGrid(sgDevice.PrimaryGrid, deviceRespon.@params.pageInfo.list);
                                }));
                            }
                            else
                            {
                                textBox1.Text = "第 " + currentpage + "/" + page + "页";
                                RefreshGrid(sgDevice.PrimaryGrid, deviceRespon.@params.pageInfo.list);
                            }
                        }

                    }
                }
                else
                {
                    // Covers both an empty reply, including the one produced when the query
                    // throws, and the literal text "null".
                    MessageBox.Show("获取网关数据失败，请刷新列表");
                }
            }
            catch
            {
                
            }
        }
        /// <summary>
        /// 刷新表格中设备信息
        /// </summary>
        public void RefreshDeviceInfo()
        {
            // Starts the query without blocking the UI; results arrive in CallBackQuery. The
            // current page number is read when the request is built, so it must be set before this
            // call.
            QueryHandler team = new QueryHandler(Query.QueryResult);//创建异步实例  
            team.BeginInvoke(remoteManager.CompanyID, new AsyncCallback(CallBackQuery), null);//开始执行  
        }
        private void btDeviceRefsh_Click(object sender, EventArgs e)
        {
            //页面初始化
            RefreshDeviceInfo();
        }

        private void btiConnect_Click(object sender, EventArgs e)
        {
            // Runs "route print" and discards the output; the button that triggers it is hidden in
            // the designer.
            WinCmd.RunCmd(@"route print");
        }

        private void btiDisconnect_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Lays out the grid and the paging controls by hand. For a 604 by 398 form with 75-pixel
        /// buttons, the grid becomes 604 by 318 at (0, 30). Previous lands at X = (604 - 300 - 50)
        /// / 2 = 127, Y = 398 - 23 - 15 = 360. Next lands at 127 + 75 + 50 = 252, and the page
        /// label at 377.
        /// </summary>
        private void FormDeviceMapping_Resize(object sender, EventArgs e)
        {
            sgDevice.Size = new Size(this.Width, this.Height - 80);
            sgDevice.Location = new Point(0,30);
            buttonEx1.Location = new Point((this.Width-2*buttonEx1.Width*2-50)/2,this.Height-buttonEx1.Height-15);
            buttonEx2.Location = new Point(buttonEx1.Location.X+buttonEx1.Width+50,buttonEx1.Location.Y);
            textBox1.Location = new Point(buttonEx2.Location.X + buttonEx2.Width + 50, buttonEx2.Location.Y);
        }

        private void buttonEx1_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void buttonEx1_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Previous page. Page 1 is the floor; the label is updated at once and again when the
        /// query completes.
        /// </summary>
        private void buttonEx1_MouseClick(object sender, MouseEventArgs e)
        {
            if (currentpage == 1)
            {
                MessageBox.Show("当前已经是第一页");
                return;
            }
            currentpage--;
            RefreshDeviceInfo();
           textBox1.Text = "第 " + currentpage + "/" + page + "页";
        }

        /// <summary>
        /// Next page. Before the first query completes, page is 0, so this always reports being on
        /// the last page.
        /// </summary>
        private void buttonEx2_MouseClick(object sender, MouseEventArgs e)
        {
            if (currentpage >= page)
            {
                MessageBox.Show("当前已经是最后一页");
                return;
            }
            currentpage++;
            RefreshDeviceInfo();
            textBox1.Text = "第 " + currentpage + "/" + page + "页";
        }
        #endregion

        #region 窗体设计器生成的代码
        /// <summary>
        /// Container for designer components such as the image list and style manager; Dispose
        /// releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.ItemPanel panelMenuDC;
        private DevComponents.DotNetBar.ButtonItem btDeviceRefsh;
        private DevComponents.DotNetBar.ButtonItem btiConnect;
        private DevComponents.DotNetBar.ButtonItem btiDisconnect;
        private DevComponents.DotNetBar.SuperGrid.SuperGridControl sgDevice;
        private DevComponents.DotNetBar.SuperGrid.GridColumn gclDeviceState;
        private DevComponents.DotNetBar.SuperGrid.GridColumn gclDeviceName;
        private DevComponents.DotNetBar.SuperGrid.GridColumn gclDeviceModel;
        private DevComponents.DotNetBar.SuperGrid.GridColumn gclConnType;
        private DevComponents.DotNetBar.SuperGrid.GridColumn gclPort;
        private DevComponents.DotNetBar.SuperGrid.GridRow gridRow1;
        private DevComponents.DotNetBar.SuperGrid.GridCell gridCell1;
        private DevComponents.DotNetBar.SuperGrid.GridCell gridCell2;
        private DevComponents.DotNetBar.SuperGrid.GridColumn gclOperate;
        private DevComponents.DotNetBar.SuperGrid.GridColumn gclOnLineState;
        /// <summary>
        /// Its two images are keyed "OK" and "Error", matching the state values RefreshGrid and the
        /// control handler write to column 0.
        /// </summary>
        private System.Windows.Forms.ImageList ilDeviceState;
        private DevComponents.DotNetBar.StyleManager styleManager1;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        /// <summary>
        /// buttonEx1 is the previous-page button and buttonEx2 the next-page button. Both share the
        /// hand-cursor enter and leave handlers.
        /// </summary>
        private solnotra.CustomControl.ButtonEx buttonEx1;
        private solnotra.CustomControl.ButtonEx buttonEx2;
        /// <summary>
        /// Displays the current and total page in the form "第 n/m 页", written by the paging
        /// handlers and CallBackQuery.
        /// </summary>
        private System.Windows.Forms.TextBox textBox1;

        /// <summary>
        /// Disposes designer components only when called from Dispose(); the websocket subscription
        /// and timer are not released here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the header panel with hidden connect and disconnect items plus the refresh
        /// button, the seven-column device grid, the state image list and the paging controls. It
        /// also wires Load and Resize, so the column editors are attached and the layout is
        /// recomputed at runtime.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevComponents.DotNetBar.SuperGrid.Style.Padding padding1 = new DevComponents.DotNetBar.SuperGrid.Style.Padding();
            DevComponents.DotNetBar.SuperGrid.Style.Background background1 = new DevComponents.DotNetBar.SuperGrid.Style.Background();
            DevComponents.DotNetBar.SuperGrid.Style.Background background2 = new DevComponents.DotNetBar.SuperGrid.Style.Background();
            DevComponents.DotNetBar.SuperGrid.Style.BorderColor borderColor1 = new DevComponents.DotNetBar.SuperGrid.Style.BorderColor();
            DevComponents.DotNetBar.SuperGrid.Style.BorderColor borderColor2 = new DevComponents.DotNetBar.SuperGrid.Style.BorderColor();
            DevComponents.DotNetBar.SuperGrid.Style.Background background3 = new DevComponents.DotNetBar.SuperGrid.Style.Background();
            DevComponents.DotNetBar.SuperGrid.Style.Background background4 = new DevComponents.DotNetBar.SuperGrid.Style.Background();
            DevComponents.DotNetBar.SuperGrid.Style.BorderColor borderColor3 = new DevComponents.DotNetBar.SuperGrid.Style.BorderColor();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDeviceMapping));
            this.panelMenuDC = new DevComponents.DotNetBar.ItemPanel();
            this.btiConnect = new DevComponents.DotNetBar.ButtonItem();
            this.btiDisconnect = new DevComponents.DotNetBar.ButtonItem();
            this.btDeviceRefsh = new DevComponents.DotNetBar.ButtonItem();
            this.sgDevice = new DevComponents.DotNetBar.SuperGrid.SuperGridControl();
            this.gclDeviceState = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            this.gclDeviceName = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            this.gclDeviceModel = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            this.gclConnType = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            this.gclPort = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            this.gclOnLineState = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            this.gclOperate = new DevComponents.DotNetBar.SuperGrid.GridColumn();
            this.gridRow1 = new DevComponents.DotNetBar.SuperGrid.GridRow();
            this.gridCell1 = new DevComponents.DotNetBar.SuperGrid.GridCell();
            this.gridCell2 = new DevComponents.DotNetBar.SuperGrid.GridCell();
            this.ilDeviceState = new System.Windows.Forms.ImageList(this.components);
            this.styleManager1 = new DevComponents.DotNetBar.StyleManager(this.components);
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.buttonEx2 = new solnotra.CustomControl.ButtonEx();
            this.buttonEx1 = new solnotra.CustomControl.ButtonEx();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMenuDC
            // 
            this.panelMenuDC.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.panelMenuDC.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.panelMenuDC.BackgroundStyle.BorderBottomWidth = 1;
            this.panelMenuDC.BackgroundStyle.BorderColor = System.Drawing.Color.White;
            this.panelMenuDC.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.panelMenuDC.BackgroundStyle.BorderLeftWidth = 1;
            this.panelMenuDC.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.panelMenuDC.BackgroundStyle.BorderRightColor = System.Drawing.Color.White;
            this.panelMenuDC.BackgroundStyle.BorderRightWidth = 1;
            this.panelMenuDC.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.panelMenuDC.BackgroundStyle.BorderTopWidth = 1;
            this.panelMenuDC.BackgroundStyle.Class = "ItemPanel";
            this.panelMenuDC.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.panelMenuDC.ContainerControlProcessDialogKey = true;
            this.panelMenuDC.DragDropSupport = true;
            this.panelMenuDC.Font = new System.Drawing.Font("微软雅黑", 11F);
            this.panelMenuDC.HorizontalItemAlignment = DevComponents.DotNetBar.eHorizontalItemsAlignment.Right;
            this.panelMenuDC.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btiConnect,
            this.btiDisconnect,
            this.btDeviceRefsh});
            this.panelMenuDC.Location = new System.Drawing.Point(438, 1);
            this.panelMenuDC.Margin = new System.Windows.Forms.Padding(0);
            this.panelMenuDC.Name = "panelMenuDC";
            this.panelMenuDC.ResizeItemsToFit = false;
            this.panelMenuDC.Size = new System.Drawing.Size(161, 32);
            this.panelMenuDC.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelMenuDC.TabIndex = 3;
            this.panelMenuDC.Text = "itemPanel1";
            // 
            // btiConnect
            // 
            this.btiConnect.Name = "btiConnect";
            this.btiConnect.Text = "连接";
            this.btiConnect.Visible = false;
            this.btiConnect.Click += new System.EventHandler(this.btiConnect_Click);
            // 
            // btiDisconnect
            // 
            this.btiDisconnect.Name = "btiDisconnect";
            this.btiDisconnect.Text = "断开";
            this.btiDisconnect.Visible = false;
            this.btiDisconnect.Click += new System.EventHandler(this.btiDisconnect_Click);
            // 
            // btDeviceRefsh
            // 
            this.btDeviceRefsh.FixedSize = new System.Drawing.Size(80, 28);
            this.btDeviceRefsh.ForeColor = System.Drawing.Color.FromArgb(30, 200, 220);
            this.btDeviceRefsh.HotForeColor = System.Drawing.Color.FromArgb(30, 200, 220);
            this.btDeviceRefsh.Name = "btDeviceRefsh";
            this.btDeviceRefsh.Text = "刷新列表";
            this.btDeviceRefsh.Tooltip = "刷新设备列表";
            this.btDeviceRefsh.Click += new System.EventHandler(this.btDeviceRefsh_Click);
            // 
            // sgDevice
            // 
            this.sgDevice.BackColor = System.Drawing.Color.White;
            this.sgDevice.DefaultVisualStyles.CellStyles.Default.Alignment = DevComponents.DotNetBar.SuperGrid.Style.Alignment.MiddleLeft;
            this.sgDevice.DefaultVisualStyles.CellStyles.Default.Font = new System.Drawing.Font("微软雅黑", 11F);
            padding1.Left = 8;
            padding1.Right = 8;
            this.sgDevice.DefaultVisualStyles.CellStyles.Default.Margin = padding1;
            this.sgDevice.DefaultVisualStyles.CellStyles.Default.TextColor = System.Drawing.Color.FromArgb(32, 32, 32);
            background1.Color1 = System.Drawing.Color.White;
            background1.Color2 = System.Drawing.Color.White;
            this.sgDevice.DefaultVisualStyles.CellStyles.MouseOver.Background = background1;
            background2.Color1 = System.Drawing.Color.White;
            background2.Color2 = System.Drawing.Color.White;
            this.sgDevice.DefaultVisualStyles.CellStyles.SelectedMouseOver.Background = background2;
            borderColor1.Left = System.Drawing.Color.White;
            borderColor1.Right = System.Drawing.Color.White;
            this.sgDevice.DefaultVisualStyles.ColumnHeaderStyles.Default.BorderColor = borderColor1;
            this.sgDevice.DefaultVisualStyles.ColumnHeaderStyles.Default.Font = new System.Drawing.Font("微软雅黑", 11F);
            this.sgDevice.DefaultVisualStyles.ColumnHeaderStyles.Default.TextColor = System.Drawing.Color.Gray;
            borderColor2.Bottom = System.Drawing.Color.FromArgb(224, 224, 224);
            borderColor2.Left = System.Drawing.Color.FromArgb(224, 224, 224);
            borderColor2.Right = System.Drawing.Color.FromArgb(224, 224, 224);
            borderColor2.Top = System.Drawing.Color.FromArgb(224, 224, 224);
            this.sgDevice.DefaultVisualStyles.GridPanelStyle.BorderColor = borderColor2;
            this.sgDevice.DefaultVisualStyles.GridPanelStyle.HeaderLineColor = System.Drawing.Color.FromArgb(224, 224, 224);
            background3.Color1 = System.Drawing.Color.White;
            background3.Color2 = System.Drawing.Color.White;
            this.sgDevice.DefaultVisualStyles.RowStyles.MouseOver.Background = background3;
            background4.Color1 = System.Drawing.Color.White;
            background4.Color2 = System.Drawing.Color.White;
            this.sgDevice.DefaultVisualStyles.RowStyles.SelectedMouseOver.Background = background4;
            this.sgDevice.Dock = System.Windows.Forms.DockStyle.Top;
            this.sgDevice.FilterExprColors.SysFunction = System.Drawing.Color.DarkRed;
            this.sgDevice.ForeColor = System.Drawing.Color.Black;
            this.sgDevice.Location = new System.Drawing.Point(0, 36);
            this.sgDevice.Margin = new System.Windows.Forms.Padding(0);
            this.sgDevice.Name = "sgDevice";
            this.sgDevice.PrimaryGrid.AutoGenerateColumns = false;
            this.sgDevice.PrimaryGrid.AutoSelectDeleteBoundRows = false;
            this.sgDevice.PrimaryGrid.AutoSelectNewBoundRows = false;
            this.sgDevice.PrimaryGrid.ColumnGroupHeaderClickBehavior = DevComponents.DotNetBar.SuperGrid.ColumnHeaderClickBehavior.None;
            this.sgDevice.PrimaryGrid.ColumnHeaderClickBehavior = DevComponents.DotNetBar.SuperGrid.ColumnHeaderClickBehavior.None;
            this.sgDevice.PrimaryGrid.Columns.Add(this.gclDeviceState);
            this.sgDevice.PrimaryGrid.Columns.Add(this.gclDeviceName);
            this.sgDevice.PrimaryGrid.Columns.Add(this.gclDeviceModel);
            this.sgDevice.PrimaryGrid.Columns.Add(this.gclConnType);
            this.sgDevice.PrimaryGrid.Columns.Add(this.gclPort);
            this.sgDevice.PrimaryGrid.Columns.Add(this.gclOnLineState);
            this.sgDevice.PrimaryGrid.Columns.Add(this.gclOperate);
            this.sgDevice.PrimaryGrid.DefaultRowHeight = 35;
            this.sgDevice.PrimaryGrid.DefaultVisualStyles.GridPanelStyle.HorizontalLineColor = System.Drawing.Color.FromArgb(226, 226, 226);
            this.sgDevice.PrimaryGrid.DefaultVisualStyles.GridPanelStyle.HorizontalLinePattern = DevComponents.DotNetBar.SuperGrid.Style.LinePattern.None;
            this.sgDevice.PrimaryGrid.DefaultVisualStyles.GridPanelStyle.VerticalLineColor = System.Drawing.Color.FromArgb(226, 226, 226);
            this.sgDevice.PrimaryGrid.DefaultVisualStyles.GridPanelStyle.VerticalLinePattern = DevComponents.DotNetBar.SuperGrid.Style.LinePattern.None;
            this.sgDevice.PrimaryGrid.FocusCuesEnabled = false;
            this.sgDevice.PrimaryGrid.MultiSelect = false;
            this.sgDevice.PrimaryGrid.SelectionGranularity = DevComponents.DotNetBar.SuperGrid.SelectionGranularity.Row;
            this.sgDevice.PrimaryGrid.ShowRowHeaders = false;
            this.sgDevice.Size = new System.Drawing.Size(604, 320);
            this.sgDevice.TabIndex = 4;
            this.sgDevice.Text = "superGridControl1";
            // 
            // gclDeviceState
            // 
            this.gclDeviceState.EditorType = typeof(DevComponents.DotNetBar.SuperGrid.GridImageEditControl);
            this.gclDeviceState.FillWeight = 60;
            this.gclDeviceState.FilterPopupMaxItems = 60;
            borderColor3.Left = System.Drawing.Color.FromArgb(255, 128, 128);
            borderColor3.Right = System.Drawing.Color.Lime;
            this.gclDeviceState.HeaderStyles.Default.BorderColor = borderColor3;
            this.gclDeviceState.HeaderText = "连接";
            this.gclDeviceState.Name = "gclDeviceState";
            this.gclDeviceState.Width = 60;
            // 
            // gclDeviceName
            // 
            this.gclDeviceName.HeaderText = "设备名称";
            this.gclDeviceName.Name = "gclDeviceName";
            this.gclDeviceName.Width = 200;
            // 
            // gclDeviceModel
            // 
            this.gclDeviceModel.HeaderText = "设备型号";
            this.gclDeviceModel.Name = "gclDeviceModel";
            this.gclDeviceModel.Width = 90;
            // 
            // gclConnType
            // 
            this.gclConnType.HeaderText = "连接方式";
            this.gclConnType.Name = "gclConnType";
            this.gclConnType.Width = 90;
            // 
            // gclPort
            // 
            this.gclPort.DefaultNewRowCellValue = "";
            this.gclPort.HeaderText = "端口";
            this.gclPort.Name = "gclPort";
            // 
            // gclOnLineState
            // 
            this.gclOnLineState.DefaultNewRowCellValue = "离线";
            this.gclOnLineState.HeaderText = "状态";
            this.gclOnLineState.Name = "gclOnLineState";
            this.gclOnLineState.Width = 60;
            // 
            // gclOperate
            // 
            this.gclOperate.AutoSizeMode = DevComponents.DotNetBar.SuperGrid.ColumnAutoSizeMode.Fill;
            this.gclOperate.HeaderText = "操作";
            this.gclOperate.Name = "gclOperate";
            // 
            // gridRow1
            // 
            this.gridRow1.Cells.Add(this.gridCell1);
            this.gridRow1.Cells.Add(this.gridCell2);
            // 
            // ilDeviceState
            // 
            this.ilDeviceState.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilDeviceState.ImageStream")));
            this.ilDeviceState.TransparentColor = System.Drawing.Color.Transparent;
            this.ilDeviceState.Images.SetKeyName(0, "OK");
            this.ilDeviceState.Images.SetKeyName(1, "Error");
            // 
            // styleManager1
            // 
            this.styleManager1.ManagerColorTint = System.Drawing.Color.White;
            this.styleManager1.ManagerStyle = DevComponents.DotNetBar.eStyle.Metro;
            this.styleManager1.MetroColorParameters = new DevComponents.DotNetBar.Metro.ColorTables.MetroColorGeneratorParameters(System.Drawing.Color.White, System.Drawing.Color.White);
            // 
            // panelEx1
            // 
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.OfficeMobile2014;
            this.panelEx1.Controls.Add(this.panelMenuDC);
            this.panelEx1.DisabledBackColor = System.Drawing.Color.Empty;
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx1.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(604, 36);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.Color = System.Drawing.Color.White;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.Color = System.Drawing.Color.Gainsboro;
            this.panelEx1.Style.ForeColor.Color = System.Drawing.Color.DimGray;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 5;
            this.panelEx1.Text = "设备映射";
            // 
            // buttonEx2
            // 
            this.buttonEx2.BaseColor = System.Drawing.Color.Red;
            this.buttonEx2.Content = "下一页";
            this.buttonEx2.Location = new System.Drawing.Point(270, 363);
            this.buttonEx2.Name = "buttonEx2";
            this.buttonEx2.Size = new System.Drawing.Size(75, 23);
            this.buttonEx2.TabIndex = 6;
            this.buttonEx2.Text = "buttonEx1";
            this.buttonEx2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.buttonEx2_MouseClick);
            this.buttonEx2.MouseEnter += new System.EventHandler(this.buttonEx1_MouseEnter);
            this.buttonEx2.MouseLeave += new System.EventHandler(this.buttonEx1_MouseLeave);
            // 
            // buttonEx1
            // 
            this.buttonEx1.BaseColor = System.Drawing.Color.Red;
            this.buttonEx1.Content = "上一页";
            this.buttonEx1.Location = new System.Drawing.Point(148, 363);
            this.buttonEx1.Name = "buttonEx1";
            this.buttonEx1.Size = new System.Drawing.Size(75, 23);
            this.buttonEx1.TabIndex = 6;
            this.buttonEx1.Text = "buttonEx1";
            this.buttonEx1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.buttonEx1_MouseClick);
            this.buttonEx1.MouseEnter += new System.EventHandler(this.buttonEx1_MouseEnter);
            this.buttonEx1.MouseLeave += new System.EventHandler(this.buttonEx1_MouseLeave);
            // 
            // textBox1
            // 
            this.textBox1.Font = new System.Drawing.Font("宋体", 10F);
            this.textBox1.Location = new System.Drawing.Point(397, 363);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 23);
            this.textBox1.TabIndex = 7;
            this.textBox1.Text = "第 0/0 页";
            // 
            // FormDeviceMapping
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(604, 398);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.buttonEx2);
            this.Controls.Add(this.buttonEx1);
            this.Controls.Add(this.sgDevice);
            this.Controls.Add(this.panelEx1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormDeviceMapping";
            this.Text = "FormDeviceMap";
            this.Load += new System.EventHandler(this.FormDeviceMapping_Load);
            this.Resize += new System.EventHandler(this.FormDeviceMapping_Resize);
            this.panelEx1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }

}
