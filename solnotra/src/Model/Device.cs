/*
 * Holds one device's connection settings, saves them to and restores them from child elements of a
 * caller-supplied XML element, and drives a private solnotra.VirtualSerialPort instance from them.
 * StoreConfig and LoadConfig use the same element names, so feeding StoreConfig's output to
 * LoadConfig restores every property. CreateVspPort and DeleteVspPort copy the current settings
 * into that instance on each call, so property changes made in between take effect.
 */
using System.Xml.Linq;

namespace solnotra.Model
{
    /// <summary>
    /// The device behind a gateway: reached over the network ("网口", by IP) or over a serial port
    /// ("串口"), which the console sees as a virtual serial port bridged to ConsoleVpnIP:VspServerPort.
    /// </summary>
    public class Device
    {
        public string ID { get; set; } = "";
        public string CommType { get; set; } = "网口";
        public string IP { get; set; } = "";
        public int SerialPort { get; set; } = 1;
        public int VirtualSerialPort { get; set; } = 3;
        public int BaudRate { get; set; } = 9600;
        public int DataBit { get; set; } = 8;
        public int StopBit { get; set; } = 1;
        /// <summary>0 none, 1 odd, 2 even (GwSerialControl.parity).</summary>
        public int ParityBit { get; set; } = 0;
        public int VspServerPort { get; set; } = 5005;

        /// <summary>
        /// Indexed by ParityBit, so the order must stay none, odd, even to match the values 0, 1
        /// and 2.
        /// </summary>
        private static readonly string[] ParityNames = { "无", "奇", "偶" };
        private solnotra.VirtualSerialPort vsp = new solnotra.VirtualSerialPort();

        public string GetParityString()
        {
            // A value outside 0..2, say 5, comes back as the text "5" instead of throwing.
            return ParityBit >= 0 && ParityBit < ParityNames.Length ? ParityNames[ParityBit] : ParityBit.ToString();
        }

        public void SetParityString(string parity)
        {
            int index = System.Array.IndexOf(ParityNames, parity);
            // An unknown label falls back to 0 (无), so a ParityBit of 5 shows as "5" but setting
            // "5" back yields 0.
            ParityBit = index < 0 ? 0 : index;
        }

        /// <summary>Creates the virtual serial port COM{VirtualSerialPort}, listening on VspServerPort.</summary>
        public bool CreateVspPort()
        {
            vsp.Port = VirtualSerialPort;
            vsp.ServerIpPort = VspServerPort;
            return vsp.CreateServerPort();
        }

        public bool DeleteVspPort()
        {
            // Only the port number is refreshed here; ServerIpPort keeps whatever the last
            // CreateVspPort set.
            vsp.Port = VirtualSerialPort;
            return vsp.Delete();
        }

        public void StoreConfig(XElement xParent)
        {
            // Appends without clearing xParent, so calling it twice on one element leaves
            // duplicate children, and LoadConfig then reads the first of each.
            xParent.Add(new XElement("ID", ID));
            xParent.Add(new XElement("CommType", CommType));
            xParent.Add(new XElement("IP", IP));
            xParent.Add(new XElement("SerialPort", SerialPort));
            xParent.Add(new XElement("VirtualSerialPort", VirtualSerialPort));
            xParent.Add(new XElement("BaudRate", BaudRate));
            xParent.Add(new XElement("DataBit", DataBit));
            xParent.Add(new XElement("StopBit", StopBit));
            xParent.Add(new XElement("ParityBit", ParityBit));
            xParent.Add(new XElement("VspServerPort", VspServerPort));
        }

        /// <summary>Reads the elements StoreConfig writes; a missing one keeps its value.</summary>
        public void LoadConfig(XElement xParent)
        {
            ID = (string)xParent.Element("ID") ?? ID;
            CommType = (string)xParent.Element("CommType") ?? CommType;
            IP = (string)xParent.Element("IP") ?? IP;
            // The int? conversion turns a missing element into null, which keeps the current
            // value, but text that is not an integer throws FormatException.
            SerialPort = (int?)xParent.Element("SerialPort") ?? SerialPort;
            VirtualSerialPort = (int?)xParent.Element("VirtualSerialPort") ?? VirtualSerialPort;
            BaudRate = (int?)xParent.Element("BaudRate") ?? BaudRate;
            DataBit = (int?)xParent.Element("DataBit") ?? DataBit;
            StopBit = (int?)xParent.Element("StopBit") ?? StopBit;
            ParityBit = (int?)xParent.Element("ParityBit") ?? ParityBit;
            VspServerPort = (int?)xParent.Element("VspServerPort") ?? VspServerPort;
        }
    }
}
