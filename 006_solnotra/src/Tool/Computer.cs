using System.Net.NetworkInformation;

namespace solnotra.Tool
{
    /// <summary>
    /// 本机信息
    /// </summary>
    public class Computer
    {
        /// <summary>
        /// 第一块已启用网卡(非回环)的MAC地址,没有时返回""
        /// </summary>
        public string GetMacAddress()
        {
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.NetworkInterfaceType == NetworkInterfaceType.Loopback || adapter.OperationalStatus != OperationalStatus.Up)
                {
                    continue;
                }
                string mac = adapter.GetPhysicalAddress().ToString();
                if (!string.IsNullOrEmpty(mac))
                {
                    return mac;
                }
            }
            return "";
        }
    }
}
