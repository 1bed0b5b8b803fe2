using System.Linq;
using System.Net.NetworkInformation;

namespace solnotra
{
    /// <summary>
    /// 本机信息：注册后登录时没有设备号，用本机的 MAC 地址
    /// </summary>
    public class Computer
    {
        /// <summary>
        /// 第一块在用的非回环网卡的物理地址（十六进制）；没有时为空
        /// </summary>
        public string GetMacAddress()
        {
            NetworkInterface nic = NetworkInterface.GetAllNetworkInterfaces()
                .FirstOrDefault(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
            return nic == null ? "" : nic.GetPhysicalAddress().ToString();
        }
    }
}
