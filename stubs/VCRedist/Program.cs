// Stand-in for vcredist_x86.exe, the installer of the VC2015-2019 runtime (x86), which can't be had here. It installs
// no libraries; it registers the runtime as its installer does: the uninstall key named by the runtime's product code
// under HKLM SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall, which the client's runtime check (Func.InstallVCRunTime)
// looks for among the versions it knows (VCRestributeVersion). Under Mono the registry lies in /etc/mono/registry.
using System;
using Microsoft.Win32;

namespace VCRedist
{
    public static class Program
    {
        // The runtime this installer carries, and its product code.
        private const string Version = "14.28.29325";
        private const string ProductCode = "{EE2E15BB-54C8-4DB0-B1F3-026E3C166991}";

        public static int Main(string[] args)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + ProductCode))
            {
                key.SetValue("DisplayName", "Microsoft Visual C++ 2015-2019 Redistributable (x86) - " + Version);
                key.SetValue("DisplayVersion", Version);
                key.SetValue("Publisher", "Microsoft Corporation");
            }
            Console.WriteLine("VC runtime " + Version + " (x86) installed");
            return 0;
        }
    }
}
