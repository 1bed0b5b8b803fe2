// Stand-in for sec_service.exe, the Windows service tool of the virtual serial port driver that
// IxreNia runs (no Windows service can be installed here). "REG <company> <key>" is the licence
// registration: this stand-in holds no valid key, so it always refuses. The service commands
// (disable, uninstall, install, enable) report what they would do.
using System;

class Program
{
    static int Main(string[] args)
    {
        string command = args.Length > 0 ? args[0] : "";
        switch (command)
        {
            case "REG":
                Console.WriteLine("Registration failed: the registration key is not valid.");
                return 3;
            case "disable":
                Console.WriteLine("Service disabled.");
                return 0;
            case "uninstall":
                Console.WriteLine("Service uninstalled.");
                return 0;
            case "install":
                Console.WriteLine("Service installed successfully.");
                return 0;
            case "enable":
                Console.WriteLine("Service enabled.");
                return 0;
            default:
                Console.WriteLine("usage: sec_service REG <company> <key> | disable | uninstall | install | enable");
                return 1;
        }
    }
}
