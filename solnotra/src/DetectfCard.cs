using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace solnotra
{
    /// <summary>
    /// Lists the network cards of this machine. The TAP adapter the N2N edge brings up is a device
    /// that can't be had here: while the N2NEdge stand-in is open it is listed as
    /// "TAP-Win32 Adapter V9".
    /// </summary>
    public class DetectfCard
    {
        public class fCardTypeInfo
        {
            public string Name;
            public string Description;
        }

        public static List<fCardTypeInfo> ShowNetworkInterfaceMessage()
        {
            List<fCardTypeInfo> list = new List<fCardTypeInfo>();
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                list.Add(new fCardTypeInfo { Name = adapter.Name, Description = adapter.Description });
            }
            if (N2NEdge.GetInstance().IsOpen())
            {
                list.Add(new fCardTypeInfo { Name = "n2n", Description = "TAP-Win32 Adapter V9" });
            }
            return list;
        }
    }
}
