/*
 * Holds one shared set of VPN settings, gateways and devices for the program, and moves them to
 * and from an XML file beside the executing assembly. Callers get the single instance through
 * GetInstance. Its first call builds the instance with empty settings and registers CheckEmployee
 * with Service. LoadConfig(string) reads the file and passes its root to LoadConfig(XElement),
 * which fills the settings, applies default server values when they are empty, and builds Gateway
 * and Device objects. StoreConfig(string) writes the mirror image under a Main root. Gateways can
 * later be replaced, updated in place or given the current VPN server, and IsWorking reports
 * whether any gateway is connected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.IO;
using System.Reflection;

namespace solnotra.Model
{
    public class RemoteManager
    {
        /// <summary>
        /// Created on the first GetInstance call and reused afterwards; the private constructor
        /// leaves GetInstance as the only way to obtain an instance.
        /// </summary>
        private static RemoteManager singleInstance = null;
        public string AppPath {get;set;}
        public string CompanyID { get; set; }
        public string VpnServerIP { get; set; }
        public string VpnServerPort { get; set; }
        public string LocalVpnIP { get; set; }
        public string VpnGroupName { get; set; }
        public string VpnGroupKey { get; set; }

        /// <summary>
        /// AddGateway and loading key this dictionary by gateway ID; GetGwByOID, UpdateVpnServer
        /// and UpdateGateway look it up with the key they are given.
        /// </summary>
        public Dictionary<string, Gateway> Gateways = new Dictionary<string, Gateway>();
        public Dictionary<string, Device> Devices = new Dictionary<string, Device>();

        public bool IsVspInstall { get; set; }
        public bool IsTapInstall { get; set; }

        /// <summary>
        /// Cleared when a file load begins and set again only after StoreConfig(string) succeeds.
        /// </summary>
        private bool bSaved = true;

        private RemoteManager()
        {
            // Config file paths are built from this directory, so files are found beside the
            // assembly rather than in the working directory.
            AppPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            //init the vpn parameters.
            CompanyID = "";
            VpnServerIP = "";
            VpnServerPort = "";
            LocalVpnIP = "";
            VpnGroupName = "";
            VpnGroupKey = "";

            IsVspInstall = false;
            IsTapInstall = false;

            // Registration happens in the constructor, so through the singleton it runs once per
            // process.
            Service.RegisterAckCallBackFun("CheckEmployee", CheckEmployee);
        }

        public static RemoteManager GetInstance()
        {
            if (singleInstance == null)
            {
                singleInstance = new RemoteManager();
            }
            return singleInstance;
        }

        protected void CheckEmployee(string uuid, string content)
        {
        }

        //check if there is an gateway.
        public bool AddGateway(Gateway gateway)
        {
            // Replacing an existing entry avoids the exception Dictionary.Add throws on a
            // duplicate key; the method always returns true.
            if (Gateways.Keys.Contains(gateway.ID))
            {
                //update info
                Gateways[gateway.ID] = gateway;
            }
            else
            {
                Gateways.Add(gateway.ID, gateway);
            }
            return true;
        }

        public Gateway GetGwByOID(string OID)
        {
            if (Gateways.Keys.Contains(OID))
            {
                return Gateways[OID];
            }

            return null;
        }

        public void UpdateVpnServer(string OID)
        {
            if (Gateways.Keys.Contains(OID))
            {
                // The server becomes "IP:port", for example "...:8890" with the default port.
                // Unknown OIDs are ignored.
                Gateways[OID].VpnServer = this.VpnServerIP + ":" + this.VpnServerPort.ToString();
                Gateways[OID].ConsoleVpnIP = this.LocalVpnIP;
            }
        }

        public void UpdateGateway(Gateway gateway)
        {
            // Only the device's address and serial settings are copied into the stored gateway,
            // which itself is kept; an absent key does nothing.
            if (Gateways.Keys.Contains(gateway.OidCode))
            {
                //update...
                Gateways[gateway.OidCode].device.IP = gateway.device.IP;
                Gateways[gateway.OidCode].device.SerialPort = gateway.device.SerialPort;
                Gateways[gateway.OidCode].device.VirtualSerialPort = gateway.device.VirtualSerialPort;
                Gateways[gateway.OidCode].device.BaudRate = gateway.device.BaudRate;
                Gateways[gateway.OidCode].device.DataBit = gateway.device.DataBit;
                Gateways[gateway.OidCode].device.StopBit = gateway.device.StopBit;
                Gateways[gateway.OidCode].device.ParityBit = gateway.device.ParityBit;
            }
        }

        public bool IsWorking()
        {
            // Returns at the first connected gateway; an empty dictionary gives false.
            foreach (Gateway gateway in Gateways.Values)
            {
                if (gateway.IsConnected == true)
                {
                    return true;
                }
            }
            return false;
        }

        //load & store
        public bool LoadConfig(string strFile)
        {
            // Set before loading, so a failed load also leaves it false.
            bSaved = false;
            string filePath = AppPath + "\\" + strFile;
            // Any exception, such as a missing file, bad XML, a missing required element or a
            // duplicate device ID, gives false; values read before the failure stay applied.
            try
            {
                XDocument doc = XDocument.Load(filePath);
                return LoadConfig(doc.Root);
            }
            catch
            {
                return false;
            }
        }

        public bool StoreConfig(string strFile)
        {
            string filePath = AppPath + "\\" + strFile;
            XDocument doc = new XDocument();
            XElement node = new XElement("Main");
            try
            {
                if (!StoreConfig(node))
                {
                    return false;
                }
                doc.Add(node);
                using (MemoryStream msSettings = new MemoryStream())
                {
                    // The file is written to AppPath joined with a backslash, the same path
                    // LoadConfig(string) reads.
                    doc.Save(filePath);
                }
                bSaved = true;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The six setting elements are required, because Element returns null for a missing one
        /// and reading Value then throws.
        /// </summary>
        public virtual bool LoadConfig(XElement xParent)
        {
            CompanyID = xParent.Element("CompanyID").Value;
            VpnServerIP = xParent.Element("ServerIP").Value;
            VpnServerPort = xParent.Element("ServerPort").Value;
            LocalVpnIP = xParent.Element("LocalVpnIP").Value;
            VpnGroupName = xParent.Element("VpnGroupName").Value;
            VpnGroupKey = xParent.Element("VpnGroupKey").Value;

            // Both flags share one try, so if IsVspInstall parses and IsEdgeInstall fails, the
            // first keeps its new value and the second keeps its old one.
            try
            {
                IsVspInstall = bool.Parse(xParent.Element("IsVspInstall").Value);
                IsTapInstall = bool.Parse(xParent.Element("IsEdgeInstall").Value);
            }
            catch { };

            //make sure vpn  info is exist.
            if (string.IsNullOrEmpty(VpnServerIP))
            {
                // Empty or missing server fields get fixed defaults, which the next StoreConfig
                // then writes out.
                VpnServerIP = "203.0.113.17";
            }
            if (string.IsNullOrEmpty(VpnServerPort))
            {
                VpnServerPort = "8890";
            }

            //list the gw.
            XElement xGws = xParent.Element("Gateways");
            // Existing gateways and devices are not cleared, so loading again adds to or replaces
            // entries instead of starting fresh.
            if (xGws != null)
            {
                foreach (XElement element in xGws.Elements("Gateway"))
                {
                    // Entries with an empty ID are skipped; a missing ID element throws. A
                    // repeated gateway ID replaces the earlier entry through AddGateway.
                    if (!string.IsNullOrEmpty(element.Element("ID").Value))
                    {
                        Gateway gw = new Gateway();
                        gw.LoadConfig(element);
                        this.AddGateway(gw);
                    }
                }
            }

            //list the devices.
            if (xParent.Element("Devices") != null)
            {
                foreach (XElement element in xParent.Element("Devices").Elements("Device"))
                {
                    if (!string.IsNullOrEmpty(element.Element("ID").Value))
                    {
                        Device device = new Device();
                        device.LoadConfig(element);
                        // Unlike gateways, a repeated device ID makes Add throw, which aborts the
                        // load with earlier devices kept.
                        Devices.Add(device.ID, device);
                    }
                }
            }

            return true;
        }

        public bool StoreConfig(XElement xParent)
        {
            // The element names match those LoadConfig(XElement) reads; IsTapInstall is stored
            // under IsEdgeInstall.
            xParent.Add(new XElement("CompanyID", CompanyID));
            xParent.Add(new XElement("ServerIP", VpnServerIP));
            xParent.Add(new XElement("ServerPort", VpnServerPort));
            xParent.Add(new XElement("LocalVpnIP", LocalVpnIP));
            xParent.Add(new XElement("VpnGroupName", VpnGroupName));
            xParent.Add(new XElement("VpnGroupKey", VpnGroupKey));
            // Booleans are written as "true" or "false", which bool.Parse accepts on load.
            xParent.Add(new XElement("IsVspInstall", IsVspInstall));
            xParent.Add(new XElement("IsEdgeInstall", IsTapInstall));

            XElement xelements = new XElement("Gateways");
            foreach(Gateway gw in Gateways.Values)
            {
                XElement xnode = new XElement("Gateway");
                // The group name and key are passed to each gateway's own StoreConfig.
                gw.StoreConfig(xnode, VpnGroupName, VpnGroupKey);
                xelements.Add(xnode);
            }
            xParent.Add(xelements);

            //gateway devices.
            xelements = new XElement("Devices");
            foreach (Device device in Devices.Values)
            {
                XElement xnode = new XElement("Device");
                device.StoreConfig(xnode);
                xelements.Add(xnode);
            }
            xParent.Add(xelements);

            // Always returns true; empty collections still produce empty Gateways and Devices
            // elements.
            return true;
        }

    }
}
