/*
 * Picks the first network interface, in the order the system lists them, that is not loopback and
 * has a non-empty hardware address. Returns that address as unseparated hex text, or an empty
 * string when no interface qualifies.
 */
using System.Linq;
using System.Net.NetworkInformation;

namespace solnotra
{
    /// <summary>
    /// 本机信息：注册时以本机网卡的 MAC 地址作设备标识（Func.deviceToken）。
    /// </summary>
    public class Computer
    {
        public string GetMacAddress()
        {
            NetworkInterface nic = NetworkInterface.GetAllNetworkInterfaces()
                .FirstOrDefault(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.GetPhysicalAddress().GetAddressBytes().Length > 0);
            return nic == null ? "" : nic.GetPhysicalAddress().ToString();
        }
    }
}
