/*
 * Offers three static network checks, and each reports failure as false or 0 instead of throwing.
 * They are a Windows wininet connected-state query, an ICMP ping to a host name or address, and an
 * HTTP request to the upgrade server address held in Func.DowloadVersion.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Net;
using System.Net.NetworkInformation;

namespace solnotra
{
    /// <summary>
    /// 检查网络状态
    /// </summary>
    public class InternetCheck
    {
        /// <summary>
        /// 外部引用函数检查网络状态
        /// </summary>
        /// <param name="Description"></param>
        /// <param name="ReservedValue"></param>
        /// <returns>返回true是网络正常否则断网</returns>
        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(int Description, int ReservedValue);
        /// <summary>
        /// 检查网络是否正常
        /// </summary>
        /// <returns>"返回true是网络正常，false表示网络断线"</returns>
        public static bool IsConnectInternet()
        {
            // The Windows call's boolean result is returned unchanged, and both arguments are
            // passed as zero.
            int Description = 0;
            return InternetGetConnectedState(Description, 0);
        }

        /// <summary>
        /// 判断ip或者域名是否可以访问
        /// </summary>
        /// <param name="strIpOrDName"></param>
        /// <returns>是否可以访问</returns>
        public static bool PingIpOrDomainName(string strIpOrDName)
        {
            // Any exception thrown while pinging is caught and reported as false, for example when
            // a host name cannot be resolved.
            try
            {
                Ping ping = new Ping();
                PingOptions options = new PingOptions();
                options.DontFragment = true;

                string data = "";
                byte[] buffer = System.Text.Encoding.UTF8.GetBytes(data);
                // With a 120 ms wait and an empty payload, a reachable host that answers slowly
                // counts as unreachable.
                int timeout = 120; // Timeout 时间，单位：毫秒
                PingReply reply = ping.Send(strIpOrDName, timeout, buffer, options);

                string strInfo = reply.Status.ToString();
                // The status name is compared as text, so only IPStatus.Success yields true;
                // TimedOut or DestinationHostUnreachable give false.
                if (strInfo == "Success")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 检查升级服务器(版本文件Func.DowloadVersion所在)是否可以访问
        /// </summary>
        /// <param name="serveStatus">可以访问为1,否则为0</param>
        public static void CheckServeStatus(ref int serveStatus)
        {
            try
            {
                // GetResponse throws WebException on error status codes and on the 5000 ms
                // timeout, so those cases land in the catch and set 0.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Func.DowloadVersion);
                request.Timeout = 5000;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    serveStatus = response.StatusCode == HttpStatusCode.OK ? 1 : 0;
                }
            }
            catch (Exception)
            {
                serveStatus = 0;
            }
        }
    }
}
