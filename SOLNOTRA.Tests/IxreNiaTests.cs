/*
 * Runs the driver installer of the IxreNia assembly, referenced under an extern alias, with the
 * console redirected so its printed messages can be checked. The tests then assert which of the
 * installer's static install flags end up set. Install clears both flags first, because they keep
 * the outcome of the previous run. It always puts the console back, even when the install throws.
 */
extern alias IxreNia;
using System;
using System.IO;
using Xunit;
using DriverInstaller = IxreNia::solnotra.DriverInstaller;
using SolnotraRegistry = IxreNia::solnotra.SolnotraRegistry;

namespace SOLNOTRA.Tests
{
    // DriverInstaller keeps its outcome in static flags, so these tests run one after another.
    [Collection("IxreNia")]
    public class IxreNiaTests
    {
        static string Install()
        {
            DriverInstaller.IsTapInstall = false;
            DriverInstaller.IsVspInstall = false;
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                DriverInstaller.Install();
            }
            finally
            {
                Console.SetOut(console);
            }
            // The whole captured console output of one install run.
            return output.ToString();
        }

        [Fact]
        public void InstallsTheAdapterAndStopsAtTheRefusedRegistration()
        {
            string output = Install();

            Assert.True(DriverInstaller.IsTapInstall);
            Assert.False(DriverInstaller.IsVspInstall);
            Assert.Contains("虚拟网卡驱动安装成功", output);
            Assert.Contains("虚拟串口驱动注册失败", output);
            // Once the serial driver's registration fails, the serial service step never runs.
            Assert.DoesNotContain("正在安装虚拟串口服务", output);

            // The flags are stored as their bool strings, "True" and "False", and read back with
            // an empty default.
            var registry = new SolnotraRegistry();
            registry.SetValue("IsTapInstall", DriverInstaller.IsTapInstall.ToString());
            registry.SetValue("IsVspInstall", DriverInstaller.IsVspInstall.ToString());
            Assert.Equal("True", registry.GetValue("IsTapInstall", ""));
            Assert.Equal("False", registry.GetValue("IsVspInstall", ""));
        }

        [Fact]
        public void AdapterToolOutputWithoutSuccessLeavesTapUninstalled()
        {
            string dir = Path.GetDirectoryName(typeof(DriverInstaller).Assembly.Location);
            string[] infs = { Path.Combine(dir, "Edge", "x64", "OemWin2K.inf"), Path.Combine(dir, "Edge", "x86", "OemWin2K.inf") };
            foreach (string inf in infs)
                File.Move(inf, inf + ".off");
            string output;
            try
            {
                output = Install();
            }
            finally
            {
                foreach (string inf in infs)
                    File.Move(inf + ".off", inf);
            }

            Assert.False(DriverInstaller.IsTapInstall);
            Assert.Contains("虚拟网卡驱动安装失败", output);
            Assert.Contains("tapinstall failed", output);
        }
    }
}
