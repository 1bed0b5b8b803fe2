/*
 * Installs two drivers by running bundled command-line tools from folders beside the executing
 * assembly, and judges each step by the text the tool returns. Install must set the shared AppPath
 * before DoInstallDiver builds its tool paths. DoInstallDiver installs the TAP adapter first, then
 * the serial port driver, its registration and its service. The results are kept in public static
 * flags that callers read after Install returns, because Install discards the bool that
 * DoInstallDiver returns.
 */
using System;
using System.IO;

namespace solnotra
{
    public class DriverInstaller
    {
        /// <summary>
        /// Both flags start false and only DoInstallDiver changes them, so the first Install call
        /// tries every step, and a repeat call skips the parts already marked done.
        /// </summary>
        public static bool IsTapInstall = false;
        public static bool IsVspInstall = false;
        private static string AppPath;
        public static void Install()
        {
            AppPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

            DoInstallDiver();
        }

        /// <summary>
        /// Starts the virtual serial port service installed by Install (sec_service "enable", the
        /// step Install ends with); the main client calls it before connecting to the service.
        /// </summary>
        public static void StartSeriService()
        {
            AppPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            try
            {
                WinCmd.RunExe(AppPath + "\\VSP\\sec_service.exe", "enable", false);
            }
            catch (Exception e1)
            {
                Console.WriteLine(e1.Message);
            }
        }

        private static bool DoInstallDiver()
        {
            if (!IsTapInstall)
            {
                try
                {
                    string file, arg, result = "";

                    Console.WriteLine("正在安装虚拟网卡驱动");
                    // The x64 or x86 tool and .inf set is chosen by whether the operating system
                    // is 64-bit, not by the bitness of the process.
                    if (Environment.Is64BitOperatingSystem)
                    {
                        file = AppPath + "\\Edge\\x64\\tapinstall.exe";
                        arg = "install \"" + AppPath + "\\Edge\\x64\\OemWin2K.inf\" tap0901";
                        result = WinCmd.RunExe(file, arg, false);
                    }
                    else
                    {
                        file = AppPath + "\\Edge\\x86\\tapinstall.exe";
                        arg = "install \"" + AppPath + "\\Edge\\x86\\OemWin2K.inf\" tap0901";
                        result = WinCmd.RunExe(file, arg, false);
                    }

                    // Only this phrase counts as success, so any other output leaves IsTapInstall
                    // false and prints the command and its output. A failed TAP install still goes
                    // on to the serial port steps.
                    if (result.Contains("Drivers installed successfully"))
                    {
                        IsTapInstall = true;
                        Console.WriteLine("虚拟网卡驱动安装成功");
                    }
                    else
                    {
                        IsTapInstall = false;
                        Console.WriteLine("虚拟网卡驱动安装失败");
                        Console.WriteLine(file);
                        Console.WriteLine(arg);
                        Console.WriteLine(result);
                    }
                }
                catch (Exception e1)
                {
                    Console.WriteLine(e1.Message);
                    IsTapInstall = false;
                }
            }

            // IsVspInstall is true here only when Install runs again after a full serial port
            // install in the same process, and then the method waits for a key before it returns.
            if (IsVspInstall)
            {
                Console.WriteLine("驱动安装完成，按任意键结束");
                Console.ReadKey();
                return true;
            }

            if (!IsVspInstall)
            {
                try
                {
                    Console.WriteLine("正在安装虚拟串口驱动");
                    string file = AppPath + "\\VSP\\vspdxp_install.exe";
                    string result = WinCmd.RunExe(file, " /c \"3D86ExampleCo Virtual Serial Port\"", false);
                    // Empty output, or output containing "rename", counts as success. Output such
                    // as "error 2" returns false before any service step runs.
                    if (!string.IsNullOrEmpty(result) && !result.Contains("rename"))
                    {
                        Console.WriteLine("虚拟串口驱动安装错误");
                        IsVspInstall = false;
                        return false;
                    }

                    Console.WriteLine("正在注册驱动", 50);

                    file = AppPath + "\\VSP\\sec_service.exe";


                    result = WinCmd.RunExe(file, "REG ExampleCo YOUR-REGISTRATION-KEY", false);
                    if (!result.Contains("Thank you for registration"))
                    {
                        Console.WriteLine("虚拟串口驱动注册失败");
                        IsVspInstall = false;
                        return false;
                    }

                    // Any existing service is disabled and removed first. These results are
                    // overwritten without being checked, so a missing service does not stop the
                    // install.
                    result = WinCmd.RunExe(file, "disable", false);
                    result = WinCmd.RunExe(file, "uninstall", false);

                    Console.WriteLine("正在安装虚拟串口服务");
                    result = WinCmd.RunExe(file, "install", false);
                    if (!result.Contains("successfully"))
                    {
                        Console.WriteLine("虚拟串口服务安装失败");
                        IsVspInstall = false;
                        return false;
                    }

                    Console.WriteLine("正在启用串口服务");
                    // Each service step must pass before the next one runs. The first failure
                    // returns false with IsVspInstall false, and the TAP flag keeps its value.
                    result = WinCmd.RunExe(file, "enable", false);
                    if (!result.Contains("enabled"))
                    {
                        Console.WriteLine("虚拟串口服务启动失败");
                        IsVspInstall = false;
                        return false;
                    }

                    IsVspInstall = true;
                    Console.WriteLine("驱动安装完成");
                }
                catch (Exception e1)
                {
                    Console.WriteLine("驱动程序安装失败");
                    Console.WriteLine(e1.Message);
                    IsVspInstall = false;
                    return false;
                }
            }

            return true;
        }
    }
}
