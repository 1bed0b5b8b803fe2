// Stand-in for vspdxp_install.exe, the Windows installer of the virtual serial port driver that
// IxreNia runs (no device driver can be installed here). It takes "/c <port name>" and, like a
// silent installer, prints nothing when the call is well formed.
using System;

class Program
{
    static int Main(string[] args)
    {
        if (args.Length != 2 || args[0] != "/c" || args[1].Trim().Length == 0)
        {
            Console.WriteLine("usage: vspdxp_install /c <port name>");
            return 1;
        }
        return 0;
    }
}
