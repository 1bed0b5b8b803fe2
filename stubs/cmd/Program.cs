// Stand-in for cmd.exe (the Windows command interpreter) running `cmd /c route ...`, the route table
// commands of remote debugging (RemoteControl/FormDeviceMapping.cs). The route table is a device that
// can't be had here: add and delete change nothing, print shows a table with no routes.
using System;

namespace cmd
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 3 || !args[0].Equals("/c", StringComparison.OrdinalIgnoreCase) || !args[1].Equals("route", StringComparison.OrdinalIgnoreCase))
            {
                Console.Error.WriteLine("cmd stand-in: only \"/c route add|delete|print\" is known");
                return 1;
            }
            switch (args[2].ToLowerInvariant())
            {
                case "add":
                case "delete":
                    Console.WriteLine(" OK!");
                    return 0;
                case "print":
                    Console.WriteLine("IPv4 Route Table");
                    Console.WriteLine("===========================================================================");
                    Console.WriteLine("Active Routes:");
                    Console.WriteLine("Network Destination        Netmask          Gateway       Interface  Metric");
                    Console.WriteLine("===========================================================================");
                    return 0;
                default:
                    Console.Error.WriteLine("cmd stand-in: route " + args[2] + " is not known");
                    return 1;
            }
        }
    }
}
