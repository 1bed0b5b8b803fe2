/*
 * Installs a network-adapter driver and a virtual serial port driver, stores each result in the
 * registry, and then keeps the console open until Escape is pressed.
 */
using System;

namespace IxreNia
{
    class Program
    {
        static void Main(string[] args)
        {
            solnotra.DriverInstaller.Install();
            var registry = new solnotra.SolnotraRegistry();
            // The flags are written as the text "True" or "False", from bool.ToString.
            registry.SetValue("IsTapInstall", solnotra.DriverInstaller.IsTapInstall.ToString());
            registry.SetValue("IsVspInstall", solnotra.DriverInstaller.IsVspInstall.ToString());

            Console.WriteLine("按ESC键结束并退出");
            while (true)
            {
                var k = Console.ReadKey();
                if (k.Key == ConsoleKey.Escape)
                    return;
            }
        }
    }
}
