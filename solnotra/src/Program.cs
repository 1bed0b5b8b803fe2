/*
 * Starts the application: it makes sure the process has administrator rights, relaunching itself
 * elevated if not, then picks which update package to use and asks StartCheck whether an update is
 * needed. It then walks the user through the update dialog, the login dialog and the main window,
 * in that order. The package choice is written to the shared Func.DowindUrl before the update
 * check runs. Func.GetIfLogin is always called before the login dialog, and Func.AutoLoginPara1 is
 * read only after that dialog closes, to size and place the main window. Each dialog must close
 * with OK for the next step to run; any other result ends the process with exit code 0. Main1
 * follows the same flow without the elevation step or the version-based package choice.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Principal;
namespace solnotra
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            //判断程序是否为管理员模式启动
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            // The current Windows identity is checked against the built-in Administrators role.
            // When the check is false, the else branch relaunches the executable elevated and this
            // process exits without showing any form.
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            bool result = principal.IsInRole(WindowsBuiltInRole.Administrator);
            if (result)
            {
                // StartCheck.CheckIfUpdate fills UpDateVer and newfilenames through ref, and they
                // are handed to UpdateSetup when an update is found.
                string[] newfilenames = null;
                string UpDateVer = "";
                String arg0 = "";
                if (args != null)
                {
                    // Only the first argument is used. If it contains "autostart" it is passed on
                    // unchanged; otherwise every '@' becomes a space, so "a@b" reaches
                    // CheckIfUpdate as "a b". With no arguments arg0 stays empty.
                    if (args.Length > 0)
                    {
                        if (args[0].Contains("autostart"))
                        {
                            arg0 = args[0];
                        }
                        else
                        {
                            arg0 = args[0];
                            arg0 = arg0.Replace("@", " ");
                        }

                    }
                }

                //选择升级文件路径
                if (Func.IsXp)//xp操作系统
                {
                    Func.DowindUrl = "http://download.example/download/xpupdatefile.zip";
                }
                else//win7或者win8操作系统
                {
                    // On non-XP systems the package depends on the file version of
                    // CustomChrome.exe in the CustomChrome folder under the start-up folder. When
                    // that file is absent, the default package in the else branch is used.
                    string sFilePath1 = Path.Combine(Application.StartupPath, "CustomChrome", "CustomChrome.exe");
                    if (File.Exists(sFilePath1))
                    {
                        FileVersionInfo v1 = FileVersionInfo.GetVersionInfo(sFilePath1);
                        // The four file version parts are joined into a dotted string so Version
                        // can parse and compare them.
                        string v11 = v1.FileMajorPart + "." + v1.FileMinorPart + "." + v1.FileBuildPart + "." + v1.FilePrivatePart;
                        if (new Version(v11).CompareTo(new Version("3.3.3")) < 0)
                        {
                            FileVersionInfo v2 = FileVersionInfo.GetVersionInfo(Path.Combine(Application.StartupPath, "UpdateFile.exe"));
                            string v22 = v2.FileMajorPart + "." + v2.FileMinorPart + "." + v2.FileBuildPart + "." + v2.FilePrivatePart;
                            if (new Version(v22).CompareTo(new Version("3.3.4")) < 0)
                            {
                                Func.DowindUrl = "http://download.example/download/win7updatefile.zip";
                            }
                            else
                            {
                                Func.DowindUrl = "http://download.example/download/win7updatewholefile.zip";
                            }
                        }
                        else
                        {
                            Func.DowindUrl = "http://download.example/download/win7updatefilepart.zip";
                        }
                    }
                    else
                    {
                        Func.DowindUrl = "http://download.example/download/win7updatefile.zip";
                    }
                }

                // When CheckIfUpdate returns true, the update dialog runs before login. Otherwise
                // the flow goes straight to login in the else branch.
                if (StartCheck.CheckIfUpdate(ref UpDateVer, ref newfilenames, arg0))
                {
                    Func.GetIfLogin();//获取是否自动登陆
                    Form updatesetup = new UpdateSetup(UpDateVer, newfilenames);
                    updatesetup.ShowDialog();
                    // Only an OK result from UpdateSetup leads on to login; closing it any other
                    // way ends the process.
                    if (updatesetup.DialogResult == DialogResult.OK)
                    {
                        SolnotraLogin solnotraLogin = new SolnotraLogin();
                        solnotraLogin.ShowDialog();
                        if (solnotraLogin.DialogResult == DialogResult.OK)
                        {
                            // The login form's timer is switched off after a successful login and
                            // before the main window is built.
                            solnotraLogin.SetTimerEnabled(false);
                            MainForm ggMainForm = new MainForm();
                            // Width and height come from Func.AutoLoginPara1, filled by the
                            // earlier GetIfLogin call. The Manual start position lets the Location
                            // set below take effect.
                            ggMainForm.Size = new Size(Func.AutoLoginPara1.Widh, Func.AutoLoginPara1.Height);
                            ggMainForm.StartPosition = FormStartPosition.Manual;
                            if (Func.AutoLoginPara1.shownotice)
                            {
                                // When shownotice is set, the window is kept clear of a 414-pixel
                                // band (404 plus 10) on the left of the primary screen when it
                                // fits, and it is vertically centred either way. If the window
                                // plus that band is wider than the screen, the window is pushed
                                // against the right edge instead: a 1600-wide window on a
                                // 1920-wide screen gets x = 320.
                                if (ggMainForm.Width + 404 + 10 > Screen.PrimaryScreen.Bounds.Width)
                                {
                                    ggMainForm.Location = new Point(Screen.PrimaryScreen.Bounds.Width - ggMainForm.Width, (Screen.PrimaryScreen.Bounds.Height - ggMainForm.Height) / 2);
                                }
                                else
                                {
                                    // The window is centred in the space to the right of the band.
                                    // On a 1920-wide screen, a 1000-wide window gets x = (1920 -
                                    // 1000 - 414) / 2 + 414 = 667.
                                    ggMainForm.Location = new Point((Screen.PrimaryScreen.Bounds.Width - ggMainForm.Width - 404 - 10) / 2 + 414, (Screen.PrimaryScreen.Bounds.Height - ggMainForm.Height) / 2);
                                }
                            }
                            else
                            {
                                // Without shownotice, the Manual position is replaced by
                                // CenterScreen, so no Location is needed.
                                ggMainForm.StartPosition = FormStartPosition.CenterScreen;
                            }
                            // Application.Run returns only when the main window closes, which ends
                            // Main.
                            Application.Run(ggMainForm);
                        }
                        else
                        {
                            // Cancelling login exits the process immediately with code 0.
                            Environment.Exit(0);
                        }
                    }
                    else
                    {
                        Environment.Exit(0);
                    }
                }
                else
                {
                    // No update is needed, so the same login and main window steps run without the
                    // update dialog, using the same layout rules as the update branch.
                    Func.GetIfLogin();//获取是否自动登陆
                    SolnotraLogin solnotraLogin = new SolnotraLogin();
                    solnotraLogin.ShowDialog();
                    if (solnotraLogin.DialogResult == DialogResult.OK)
                    {
                        solnotraLogin.SetTimerEnabled(false);
                        MainForm ggMainForm = new MainForm();
                        ggMainForm.Size = new Size(Func.AutoLoginPara1.Widh, Func.AutoLoginPara1.Height);
                        ggMainForm.StartPosition = FormStartPosition.Manual;
                        if (Func.AutoLoginPara1.shownotice)
                        {
                            if (ggMainForm.Width + 404 + 10 > Screen.PrimaryScreen.Bounds.Width)
                            {
                                ggMainForm.Location = new Point(Screen.PrimaryScreen.Bounds.Width - ggMainForm.Width, (Screen.PrimaryScreen.Bounds.Height - ggMainForm.Height) / 2);
                            }
                            else
                            {
                                ggMainForm.Location = new Point((Screen.PrimaryScreen.Bounds.Width - ggMainForm.Width - 404 - 10) / 2 + 414, (Screen.PrimaryScreen.Bounds.Height - ggMainForm.Height) / 2);
                            }
                        }
                        else
                        {
                            ggMainForm.StartPosition = FormStartPosition.CenterScreen;
                        }
                        Application.Run(ggMainForm);
                    }
                    else
                    {
                        Environment.Exit(0);
                    }
                }
            }
            else
            {
                //不是管理员，重新启动软件
                ProcessStartInfo startInfo = new ProcessStartInfo();
                // The runas verb asks the shell to start the same executable with administrator
                // rights, which requires UseShellExecute to be true.
                startInfo.UseShellExecute = true;
                startInfo.WorkingDirectory = Application.StartupPath;
                startInfo.FileName = Application.ExecutablePath;
                startInfo.Verb = "runas"; //启动身份管理员权限

                // If the user refuses the elevation prompt, Process.Start throws and the method
                // returns. Otherwise the elevated copy carries on and this instance exits.
                try
                {
                    Process.Start(startInfo);
                }
                catch //当取消管理员权限时返回错误,退出现有程序
                {
                    return;
                }
                // No message loop is running at this point, so Main returns after this call and
                // the unelevated process ends.
                Application.Exit();
            }
        }


        /// <summary>
        /// Main1 repeats the start-up flow of Main without the administrator check, without the
        /// CustomChrome version test and without turning off the login timer. It carries STAThread
        /// but is not the entry point.
        /// </summary>
        [STAThread]
        static void Main1(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            string[] newfilenames = null;
            string UpDateVer = "";
            String arg0 = "";
            if (args != null)
            {
                if (args.Length > 0)
                {
                    if (args[0].Contains("autostart"))
                    {
                        arg0 = args[0];
                    }
                    else
                    {
                        arg0 = args[0];
                        arg0 = arg0.Replace("@", " ");
                    }
                    
                }
            }

            //选择升级文件路径
            if (Func.IsXp)//xp操作系统
            {
                Func.DowindUrl = "http://download.example/download/xpupdatefile.zip";
            }
            else//win7或者win8操作系统
            {
                // Every non-XP system gets the same package here, whatever file versions are
                // installed.
                Func.DowindUrl = "http://download.example/download/win7updatefile.zip";
            }

            if (StartCheck.CheckIfUpdate(ref UpDateVer,ref newfilenames,arg0))
            {
                Func.GetIfLogin();//获取是否自动登陆
                Form updatesetup = new UpdateSetup(UpDateVer, newfilenames);
                updatesetup.ShowDialog();
                if (updatesetup.DialogResult == DialogResult.OK)
                {
                    // The login form is held as a plain Form, so SetTimerEnabled is not called on
                    // it in this flow.
                    Form solnotraLogin = new SolnotraLogin();
                    solnotraLogin.ShowDialog();
                    if (solnotraLogin.DialogResult == DialogResult.OK)
                    {
                        MainForm ggMainForm = new MainForm();
                        ggMainForm.Size = new Size(Func.AutoLoginPara1.Widh, Func.AutoLoginPara1.Height);
                        ggMainForm.StartPosition = FormStartPosition.Manual;
                        if (Func.AutoLoginPara1.shownotice)
                        {
                            if (ggMainForm.Width + 404 + 10 > Screen.PrimaryScreen.Bounds.Width)
                            {
                                ggMainForm.Location = new Point(Screen.PrimaryScreen.Bounds.Width - ggMainForm.Width, (Screen.PrimaryScreen.Bounds.Height - ggMainForm.Height) / 2);
                            }
                            else
                            {
                                ggMainForm.Location = new Point((Screen.PrimaryScreen.Bounds.Width - ggMainForm.Width - 404 - 10) / 2 + 414, (Screen.PrimaryScreen.Bounds.Height - ggMainForm.Height) / 2);
                            }
                        }
                        else
                        {
                            ggMainForm.StartPosition = FormStartPosition.CenterScreen;
                        }
                        Application.Run(ggMainForm);
                    }
                    else
                    {
                        Environment.Exit(0);
                    }
                }
                else
                {
                    Environment.Exit(0);
                }
            }
            else
            {
                Func.GetIfLogin();//获取是否自动登陆
                Form solnotraLogin = new SolnotraLogin();
                solnotraLogin.ShowDialog();
                if (solnotraLogin.DialogResult == DialogResult.OK)
                {
                    MainForm ggMainForm = new MainForm();
                    ggMainForm.Size = new Size(Func.AutoLoginPara1.Widh, Func.AutoLoginPara1.Height);
                    ggMainForm.StartPosition = FormStartPosition.Manual;
                    if(Func.AutoLoginPara1.shownotice)
                    {
                        // Placement follows the same 414-pixel rule as Main: right-aligned when
                        // the window plus the band exceeds the screen width, otherwise centred in
                        // the remaining space.
                        if (ggMainForm.Width + 404 + 10 > Screen.PrimaryScreen.Bounds.Width )
                        {
                            ggMainForm.Location = new Point(Screen.PrimaryScreen.Bounds.Width - ggMainForm.Width, (Screen.PrimaryScreen.Bounds.Height - ggMainForm.Height) / 2);
                        }
                        else
                        {
                            ggMainForm.Location = new Point((Screen.PrimaryScreen.Bounds.Width - ggMainForm.Width - 404 - 10) / 2 + 414, (Screen.PrimaryScreen.Bounds.Height - ggMainForm.Height) / 2);
                        }
                    }
                    else
                    {
                        ggMainForm.StartPosition = FormStartPosition.CenterScreen;
                    }
                    Application.Run(ggMainForm);
                }
                else
                {
                    Environment.Exit(0);
                }
            }
        }
    }
}
