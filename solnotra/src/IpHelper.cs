/*
 * Helpers for dotted IPv4 address text and for building Windows "route" command strings. Most
 * methods split the address on '.' and return a fallback value, not an exception, when there are
 * not exactly four parts. The route builders return an empty string when validation fails, so
 * callers should check for it before running the command.
 */
using System;
using System.Net;

namespace solnotra
{
    public class IpHelper
    {
        // nSeg（范围 0-3） 0 为IP标识 1 子网标识 2 网关标识 3 主机标识
        public static Int32 GetIpSeg(String strIP, uint nSeg)
        {
            if (nSeg > 3)
            {
                return 0;
            }
            String[] ip = strIP.Split(new char[] { '.' });
            if (ip.Length != 4)
            {
                return 0;
            }
            return Int32.Parse(ip[nSeg]);
        }

        public static String GetIpSeg(String strIP)
        {
            String[] ip = strIP.Split(new char[] { '.' });
            if (ip.Length != 4)
            {
                return "0";
            }
            return ip[0] + "." + ip[1] + "." + ip[2] + ".0";
        }

        // nSeg（范围 0-3） 0 为IP标识 1 子网标识 2 网关标识 3 主机标识
        public static String ReplaceIpSeg(String strIP, uint nSeg, Byte nValue)
        {
            if (nSeg > 3)
            {
                return strIP;
            }
            String[] ip = strIP.Split(new char[] { '.' });

            if (ip.Length != 4)
            {
                return strIP;
            }
            ip[nSeg] = nValue.ToString();
            return ip[0] + "." + ip[1] + "." + ip[2] + "." + ip[3];
        }

        //生成添加路由的命令
        public static string GetRouteAddString(string ip, string gate)
        { 
            string s = ""; 
            string[] d = ip.Split(new char[] { '.' });
            if (d.Length != 4)
            {
                return "";
            }
            if (string.IsNullOrEmpty(d[3])) 
            {
                return "";
            }
            if (!IsValidIp(ip) || !IsValidIp(gate))
            {
                return "";
            }
            if (Convert.ToInt32(d[3]) == 0)
            {
                s = "route add " + ip + " mask 255.255.255.0 " + gate;
            }
            else
            {
                s = "route add " + ip + " mask 255.255.255.255 " + gate;
            }

            return s;
        }

        public static string GetRouteDelString(string ip)
        {
            if (!IsValidIp(ip))
            {
                return "";
            }
            return "route delete " + ip;
        }





        public static string GetRouteAddString1(string ip, string gate)
        {
            if (!IsValidIp(ip) || !IsValidIp(gate))
            {
                return "";
            }
            return  "route add " + ip + " mask 255.255.255.255 " + gate;
        }

        public static string GetRouteDelString1(string ip)
        {
            if (!IsValidIp(ip))
            {
                return "";
            }
            return "route delete " + ip;
        }

        private static bool IsValidIp(string value)
        {
            IPAddress address;
            // Null or empty fails first. Otherwise any text that IPAddress.TryParse accepts
            // passes, which includes IPv6 forms.
            return !string.IsNullOrEmpty(value) && IPAddress.TryParse(value, out address);
        }
    }
}
