// Stand-in for tapinstall.exe, the Windows device installer that IxreNia runs to install the TAP
// virtual network adapter driver (no device driver can be installed here). It takes
// "install <inf> <hardware id>", checks that the setup information file exists and names that
// hardware id, and reports the result on standard output.
using System;
using System.IO;

class Program
{
    static int Main(string[] args)
    {
        if (args.Length != 3 || args[0] != "install")
        {
            Console.WriteLine("usage: tapinstall install <inf> <hardware id>");
            return 1;
        }
        string inf = args[1];
        string hwid = args[2];
        if (!File.Exists(inf))
        {
            Console.WriteLine("tapinstall failed: " + inf + " not found.");
            return 2;
        }
        if (!File.ReadAllText(inf).Contains(hwid))
        {
            Console.WriteLine("tapinstall failed: " + inf + " has no device " + hwid + ".");
            return 2;
        }
        Console.WriteLine("Updating drivers for " + hwid + " from " + inf + ".");
        Console.WriteLine("Drivers installed successfully.");
        return 0;
    }
}
