using System;
using System.Globalization;
using System.IO;
using System.Net;

namespace solnotra
{
    /// <summary>
    /// Looks up the machine's IPv4 route table. Stand-in for the Windows route table: here the
    /// table is read from /proc/net/route, where there is one.
    /// </summary>
    public class RouteTableManager
    {
        public class IPForwardRow
        {
            public IPAddress Dest;
            public IPAddress Mask;
            public IPAddress NextHop;
        }

        /// <summary>
        /// Finds the route to dest through nextHop; row is null when there is none. caller only
        /// tells the call sites apart.
        /// </summary>
        public static bool GetIpForwardEntry(IPAddress dest, IPAddress nextHop, int caller, out IPForwardRow row)
        {
            row = null;
            if (!File.Exists("/proc/net/route"))
            {
                return false;
            }
            foreach (string line in File.ReadAllLines("/proc/net/route"))
            {
                string[] f = line.Split(new char[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                uint d, g, m;
                if (f.Length < 8 || !uint.TryParse(f[1], NumberStyles.HexNumber, null, out d)
                    || !uint.TryParse(f[2], NumberStyles.HexNumber, null, out g)
                    || !uint.TryParse(f[7], NumberStyles.HexNumber, null, out m))
                {
                    continue;
                }
                if (new IPAddress(d).Equals(dest) && new IPAddress(g).Equals(nextHop))
                {
                    row = new IPForwardRow { Dest = dest, NextHop = nextHop, Mask = new IPAddress(m) };
                    return true;
                }
            }
            return false;
        }
    }
}
