/*
 * Holds one gateway's connection settings and sends its control requests. VPN and serial-bridge
 * start and stop requests are built from the gateway's and its Device's settings, wrapped with
 * tag, method, shortCode and ppId, serialized to JSON and sent over the shared Func.websocket only
 * while it is alive. Queries for operation results go through Service.Request, tagged with a
 * per-instance callback string built from a static counter. StoreConfig and LoadConfig round-trip
 * the settings through XML, with the Device writing its own child element. The remaining classes
 * are plain JSON payload shapes, most with a ToJson helper.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Linq;
using System.Text;
using System.Timers;

namespace solnotra.Model
{
    public class Gateway
    {
        private string id = "";//云平台官网显示Domain
        private string shortID = "";
        private string token = "";
        private string name = "";
        private string vpnServer = "";
        private string consoleVpnIP = "";
        /// <summary>
        /// Console IP that the cached automatic VPN IP was derived from, so VpnIP can tell when
        /// that IP has to be regenerated.
        /// </summary>
        private string consoleVpnIpOld = "";
        /// <summary>
        /// Cached VPN IP derived from consoleVpnIP, used only while no explicit vpnIP has been set.
        /// </summary>
        private string vpnIpAuto = "";
        private string vpnIP = "";
        /// <summary>
        /// Per-instance number taken from BusIDNext in the constructor; QueryOperRelust embeds it
        /// in the callback tag.
        /// </summary>
        private int busID;
        private Timer queryTimer = new Timer();
        private int nQueryMaxCount;
        private int nQueryIndex;
        /// <summary>
        /// Shared counters across all gateways. BusIDNext hands out busID values. VpnIDNext adds a
        /// growing offset to each generated VPN IP so that gateways sharing one console IP get
        /// different addresses.
        /// </summary>
        private static int BusIDNext;
        private static int VpnIDNext;

        private string m_oidCode = "";
        public string OidCode
        {
            get { return m_oidCode; }
            set { m_oidCode = value; }
        }
        private bool m_IsConnected = false;
        public bool IsConnected
        {
            get { return m_IsConnected; }
            set { m_IsConnected = value; }
        }

        //上线状态
        private string m_OnLine = "0";
        public string OnLine
        {
            get { return m_OnLine; }
            set { m_OnLine = value; }
        }

        //网关名称
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string ShortID
        {
            get { return shortID; }
            set { shortID = value; }
        }

        public string ConsoleVpnIP
        {
            get { return consoleVpnIP; }
            set { consoleVpnIP = value; }
        }

        /// <summary>
        /// An explicit vpnIP wins. Otherwise the automatic address is rebuilt on first use and
        /// whenever ConsoleVpnIP has changed since the last build; each rebuild also advances the
        /// static VpnIDNext.
        /// </summary>
        public string VpnIP
        {
            get
            {
                if (string.IsNullOrEmpty(vpnIP))
                {
                    if (string.IsNullOrEmpty(vpnIpAuto) || consoleVpnIpOld != consoleVpnIP)
                    {
                        vpnIpAuto = CreateVpnIP(consoleVpnIP);
                        consoleVpnIpOld = consoleVpnIP;
                    }

                    return vpnIpAuto;
                }

                return vpnIP;
            }
            set
            {
                vpnIP = value;
            }
        }


        /// <summary>
        /// Replaces the fourth octet (segment index 3) of refIP. Example: if refIP ends in .100 and
        /// VpnIDNext is 0, the new octet is 100+10=110 and VpnIDNext becomes 1. An octet of 128 or
        /// more restarts the base at 10. If parsing or replacement throws, the fixed fallback
        /// string is returned.
        /// </summary>
        private string CreateVpnIP(string refIP)
        {
            string nIP = "10.0.0.15";
            try
            {
                int nseg = IpHelper.GetIpSeg(refIP, 3);
                int nValue = (nseg < 128) ? (nseg + 10) : 10;
                nValue += VpnIDNext;
                ++VpnIDNext;

                // The byte cast keeps only the low 8 bits of nValue.
                nIP = IpHelper.ReplaceIpSeg(refIP, 3, (byte)nValue);
            }
            catch
            {
            }

            return nIP;
        }

        public string VpnServer
        {
            get { return vpnServer; }
            set { vpnServer = value; }
        }

        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        public string Token
        {
            get { return token; }
            set { token = value; }
        }

        public Device device = new Device();

        public Gateway()
        {
            busID = BusIDNext;
            ++BusIDNext;
            queryTimer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
        }

        /// <summary>
        /// Milliseconds between time and the Unix epoch converted to local time, so a local
        /// DateTime gives an epoch-based millisecond count. A tick is 100 ns, which is why the tick
        /// difference is divided by 10000.
        /// </summary>
        public static long GetTimeStamp(System.DateTime time)
        {
            DateTime utcTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0, 0));
            long timeStamp = (long)((time.Ticks - utcTime.Ticks) / 10000);
            return timeStamp;
        }

        public void StartVpn(string CompanyID, string shortCode, string guid, string VpnGroup, string VpnKey)
        {
            try
            {
                GwVpnControl vpnCtl = new GwVpnControl();
                vpnCtl.server = this.VpnServer;
                vpnCtl.edge = this.VpnIP;
                vpnCtl.group = VpnGroup;
                vpnCtl.key = VpnKey;

                string sendMothod = "StartGwVpn";
                if (Func.websocket != null && Func.websocket.IsAlive)
                {
                    Dictionary<string, object> lst = new Dictionary<string, object>
                    {
                        { "tag", guid },
                        { "method", sendMothod },
                        { "shortCode", shortCode },
                        { "ppId", CompanyID },
                        { "params", vpnCtl }
                    };
                    string Json = JsonConvert.SerializeObject(lst);
                    Func.websocket.Send(Json);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same payload as StartVpn, except that this message also carries the logged-in member's
        /// memId.
        /// </summary>
        public void StopVpn(string CompanyID, string shortCode, string guid, string VpnGroup, string VpnKey)
        {
            try
            {
                GwVpnControl vpnCtl = new GwVpnControl();
                vpnCtl.server = this.VpnServer;
                vpnCtl.edge = this.VpnIP;
                vpnCtl.group = VpnGroup;
                vpnCtl.key = VpnKey;

                string sendMothod = "StopGwVpn";
                if (Func.websocket != null && Func.websocket.IsAlive)
                {
                    Dictionary<string, object> lst = new Dictionary<string, object>
                    {
                        { "tag", guid },
                        { "method", sendMothod },
                        { "shortCode", shortCode },
                        { "ppId", CompanyID },
                        { "memId", Func.PersonInfo.memId },
                        { "params", vpnCtl }
                    };
                    string Json = JsonConvert.SerializeObject(lst);
                    Func.websocket.Send(Json);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The virtual serial port is created before the request is sent, because the request
        /// points the gateway at consoleVpnIP:VspServerPort. The one-second pause separates the two
        /// steps. The serial settings are copied from device at call time.
        /// </summary>
        public void StartSeriBridge(string CompanyID, string shortCode, string guid)
        {
            try
            {
                device.CreateVspPort();
                System.Threading.Thread.Sleep(1000);

                GwSerialControl scb = new GwSerialControl();
                scb.server = consoleVpnIP + ":" + device.VspServerPort;
                scb.port = device.SerialPort;
                scb.baud = device.BaudRate;
                scb.databit = device.DataBit;
                scb.parity = device.ParityBit;
                scb.stop = device.StopBit;

                string sendMothod = "StartGwSerialBridge";
                if (Func.websocket != null && Func.websocket.IsAlive)
                {
                    Dictionary<string, object> lst = new Dictionary<string, object>
                    {
                        { "tag", guid },
                        { "method", sendMothod },
                        { "shortCode", shortCode },
                        { "ppId", CompanyID },
                        { "memId", Func.PersonInfo.memId },
                        { "params", scb }
                    };
                    string Json = JsonConvert.SerializeObject(lst);
                    Func.websocket.Send(Json);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The request mirrors StartSeriBridge. The local virtual port is deleted only after a
        /// successful send; if the socket is down or the send throws, the port is kept.
        /// </summary>
        public void StopSeriBridge(string CompanyID, string shortCode, string guid)
        {
            try
            {
                GwSerialControl scb = new GwSerialControl();
                scb.server = consoleVpnIP + ":" + device.VspServerPort;
                scb.port = device.SerialPort;
                scb.baud = device.BaudRate;
                scb.databit = device.DataBit;
                scb.parity = device.ParityBit;
                scb.stop = device.StopBit;

                string sendMothod = "StopGwSerialBridge";
                if (Func.websocket != null && Func.websocket.IsAlive)
                {
                    Dictionary<string, object> lst = new Dictionary<string, object>
                    {
                        { "tag", guid },
                        { "method", sendMothod },
                        { "shortCode", shortCode },
                        { "ppId", CompanyID },
                        { "memId", Func.PersonInfo.memId },
                        { "params", scb }
                    };
                    string Json = JsonConvert.SerializeObject(lst);
                    Func.websocket.Send(Json);

                    device.DeleteVspPort();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Asks for up to 10 versions in a window from timestamp 0 to one hour past now. The
        /// callback tag "QueryGwOperRelust" plus busID ties the reply to this instance, and uuid is
        /// a fresh value from GetGuidString.
        /// </summary>
        public void QueryOperRelust()
        {
            DeviceOperResultAsk doRelustAsk = new DeviceOperResultAsk();
            doRelustAsk.domain = this.ID;
            doRelustAsk.minTimestamp = 0;
            doRelustAsk.maxTimestamp = GetTimeStamp(System.DateTime.Now.AddHours(1));
            doRelustAsk.maxVersions = 10;

            string json = doRelustAsk.ToJson();
            string uuid = GetGuidString();
            var dataBuffer = Encoding.UTF8.GetBytes(json);

            string upCallbackStr = System.String.Format("QueryGwOperRelust{0}", busID);
            var busID_ = Encoding.UTF8.GetBytes(upCallbackStr);
            Service.Request(14, "cloud.query.QueryConfigUpdate", busID_, uuid, dataBuffer);
        }
        //回调处理
        protected void QueryOperRelustCallback(string uuid, string content)
        {
            // Expects content shaped as {"params":{"map":{...}}} whose values are JSON strings.
            // Only the first value is parsed, for property.params. A missing key or bad JSON
            // throws and is swallowed.
            try
            {
                var json = JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject>(content);
                Dictionary<string, string> dc = json["params"]["map"].ToObject<Dictionary<string, string>>();
                if (dc.Count > 0)
                {
                    JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JObject>(dc.Values.First())["property"]["params"].ToString();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Each tick sends one query and counts it. The timer turns itself off once nQueryIndex
        /// reaches nQueryMaxCount.
        /// </summary>
        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            QueryOperRelust();
            ++nQueryIndex;
            if (nQueryIndex >= nQueryMaxCount)
            {
                queryTimer.Enabled = false;
            }
        }

        private void StartQuery(int cycle, int maxCount)
        {
        }

        private void StopQuery()
        {
            queryTimer.Enabled = false;
        }

        /// <summary>
        /// ConsoleVpnIP is written under the element name "VpnIP", not the VpnIP property. VpnGroup
        /// and VpnKey come from the caller rather than from this object. Device settings go into a
        /// nested Device element.
        /// </summary>
        public bool StoreConfig(XElement xParent, string VpnGroup, string VpnKey)
        {
            xParent.Add(new XElement("ID", ID));
            xParent.Add(new XElement("Token", Token));
            xParent.Add(new XElement("VpnServer", VpnServer));
            xParent.Add(new XElement("VpnIP", ConsoleVpnIP));
            xParent.Add(new XElement("VpnGroup", VpnGroup));
            xParent.Add(new XElement("VpnKey", VpnKey));

            XElement xDevice = new XElement("Device");
            device.StoreConfig(xDevice);
            xParent.Add(xDevice);

            return true;
        }

        /// <summary>
        /// ID, Token, VpnServer and VpnIP must exist; a missing one makes Element return null and
        /// .Value throw. The Device element is optional. VpnGroup and VpnKey written by StoreConfig
        /// are not read back here.
        /// </summary>
        public bool LoadConfig(XElement xParent)
        {
            ID = xParent.Element("ID").Value;
            Token = xParent.Element("Token").Value;
            VpnServer = xParent.Element("VpnServer").Value;
            ConsoleVpnIP = xParent.Element("VpnIP").Value;

            XElement xDevice = xParent.Element("Device");
            if (xDevice != null)
            {
                device.LoadConfig(xDevice);
            }

            return true;
        }

        /// <summary>
        /// Multiplies (byte+1) over the 16 GUID bytes, letting the long wrap in unchecked
        /// arithmetic, then subtracts the current ticks. The {0:x} format writes a negative result
        /// as its 64-bit two's-complement hex.
        /// </summary>
        protected string GetGuidString()
        {
            long i = 1;
            foreach (byte b in Guid.NewGuid().ToByteArray())
            {
                i *= ((int)b + 1);
            }

            return string.Format("{0:x}", i - DateTime.Now.Ticks);
        }
    }

    /// <summary>
    /// Params object for StartGwVpn and StopGwVpn; Newtonsoft serializes the property names as
    /// written, so the lowercase names are the wire keys.
    /// </summary>
    public class GwVpnControl
    {
        public string server { get; set; }//VPN服务器地址
        public string edge { get; set; }//Client虚拟IP
        public string group { get; set; }//VPN组名
        public string key { get; set; }//VPN密钥
    }

    /// <summary>
    /// Params object for the Start and Stop GwSerialBridge messages, filled from Device settings.
    /// </summary>
    public class GwSerialControl
    {
        public int port { get; set; }//本地监听端口
        public int baud { get; set; }//波特率
        public int databit { get; set; }//数据位
        public int parity { get; set; }//检验位{0=None，1=odd奇，2=even偶，3=Mark，4=Space}
        public int stop { get; set; }//停止位
        public string server { get; set; }//远程监听地址
    }

    /// <summary>
    /// The constructor creates controlProperty so that a new instance serializes with a nested
    /// object instead of null.
    /// </summary>
    public class GwEthernetControl
    {
        public string id { get; set; }//网关唯一标识
        public string token { get; set; }//网关密钥
        public GwEthernetCmd controlProperty { get; set; } //设置以太网

        public GwEthernetControl()
        {
            controlProperty = new GwEthernetCmd();
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    /// <summary>
    /// The constructor creates cmdArg, so a new command serializes with an eth0/eth1 object whose
    /// values are null until they are set.
    /// </summary>
    public class GwEthernetCmd
    {
        public string cmd { get; set; }//调用设备的方法名
        public string serialNumber { get; set; }//设备的序列号
        public EthernetParam cmdArg { get; set; }

        public GwEthernetCmd()
        {
            cmdArg = new EthernetParam();
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    /// <summary>
    /// Same fields as GwSerialControl, with its own ToJson.
    /// </summary>
    public class SerialBridgeParam
    {
        public int port { get; set; }//监听端口
        public int baud { get; set; }//波特率
        public int databit { get; set; }//数据位
        public int parity { get; set; }//有效性
        public int stop { get; set; }//停止位
        public string server { get; set; }//远程VSP服务器

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    public class EthernetParam
    {
        public string eth0 { get; set; }
        public string eth1 { get; set; }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
    /// <summary>
    /// Request body for QueryOperRelust; the timestamps are millisecond values from GetTimeStamp.
    /// </summary>
    public class DeviceOperResultAsk
    {
        public string domain { get; set; }
        public long minTimestamp { get; set; }
        public long maxTimestamp { get; set; }
        public int maxVersions { get; set; }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    /// <summary>
    /// Pairs the ppId and memId keys that the socket messages above also carry.
    /// </summary>
    public class Employee
    {
        public string ppId { get; set; }//[Required] 公司名称
        public string memId { get; set; }//[Required] 登录用户名

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }


}
