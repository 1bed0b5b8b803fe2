/*
 * Runs the login window in three modes held in LoginType: phone number with password (0), member
 * number with password (1) and QR-code scan (2). The constructor starts the Service connection and
 * registers the ack handlers. timer1_Tick then works as a state machine over CurrentState: it
 * waits for Func.AuthFlag, sends the login or QR requests and enforces timeouts, while OnAuthed,
 * PhoneLoginUIUpdate and GetUUID handle the replies. Password keys are masked by hand: the box
 * shows '*' and the real characters collect in password and textBox7. On success both login paths
 * cache account data, save settings and end the dialog with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using solnotra.Tool;
using System.IO;
using OMCS.Passive;
using ThoughtWorks.QRCode.Codec;
using AxWMPLib;
using System.Timers;
using Newtonsoft.Json;
using solnotra.Login;
using solnotra.CustomControl;
using ESBasic;
using System.Runtime.InteropServices;
using System.Net.NetworkInformation;
using Newtonsoft.Json.Linq;
using CCWin;
using solnotra.DataType;
using System.Diagnostics;

using solnotra.Model;
using static solnotra.SearchCompany;

namespace solnotra
{
    public partial class SolnotraLogin:CCWin.SkinMain
    {
      
        ///第一个显示提示框
        bool FirstShowtishikuag;
        /// <summary>
        /// Set only for the saved-credentials login that the first constructor starts. While true,
        /// the timer sends Func.AutoLoginPara1's username and password instead of the typed fields.
        /// A manual click on the login button, or the duplicate-instance check on the first tick,
        /// sets it back to false.
        /// </summary>
        bool AutoLogin;
        /// <summary>
        /// Country-code drop-down panel, if one is open. A mouse press on the form closes it and
        /// drops the reference, so a second press finds null and does nothing.
        /// </summary>
        ComboxPanel ComboxPanelList = null;
        /// <summary>
        /// Colour set for the input boxes. Panel status 1 is the idle background, 2 the hover
        /// background and 3 the focused one, and the font statuses pick text colours the same way,
        /// as the mouse and focus handlers below use them.
        /// </summary>
        SearchCompany.ColourStatus Colorstatus;
        /// <summary>
        /// Gate for the login button: its hover, press and click handlers do nothing while this is
        /// false. The text-changed handlers set it true only when both the account and the password
        /// hold real, non-placeholder text. The login flow clears it while a request is in flight
        /// and sets it again on failure.
        /// </summary>
        bool EnableFlag;
        /// <summary>
        /// 0 selects phone login, 1 member-number login and 2 QR-code login. The value picks which
        /// panel SetControlVisible shows, which branch SetShow takes and which request timer1_Tick
        /// sends. As an int field it starts at 0, so the window opens on phone login.
        /// </summary>
        int LoginType;
        /// <summary>
        /// Current step of the login that timer1_Tick branches on. Click handlers and reply
        /// callbacks move it forward, and the timer moves it to a failure state when a wait runs
        /// out.
        /// </summary>
        ShowState CurrentState;
        /// <summary>
        /// Drives the logo drop in AnimationSimulation. It starts at NoAutoLogin, so the logo stays
        /// put until a login sets Down.
        /// </summary>
        AutoLoginFlagState autologinflagstate = AutoLoginFlagState.NoAutoLogin;
        /// <summary>
        /// Class of the last key pressed in a password box. textpasswordinput_KeyDown writes it and
        /// textpasswordinput_KeyPress reads it for the same keystroke, because KeyDown sees the key
        /// code and KeyPress sees the character.
        /// </summary>
        KeyState KeyInputState = KeyState.InvalidInput;
        /// <summary>
        /// Text of the one-time tip that the first timer tick shows when the second constructor was
        /// used.
        /// </summary>
        string message="";
        /// <summary>
        /// Real password characters typed so far. The visible password box holds one '*' per
        /// character and textBox7 mirrors this string. Both are cleared whenever a placeholder is
        /// put back into the password box.
        /// </summary>
        String password = "";
        /// <summary>
        /// Time the last tip was shown. ShowTiShiKuang and the first-tick tip update it.
        /// </summary>
        DateTime LastShowTiShi = DateTime.Now;
        /// <summary>
        /// State of the auto-login check-box image. 1 is unchecked, 2 unchecked under the mouse, 3
        /// pressed while unchecked, 4 checked, 5 checked under the mouse and 6 pressed while
        /// checked. Status 3 also follows an uncheck until the mouse leaves.
        /// </summary>
        int status = 1;
        /// <summary>
        /// uuid that the QR request returns. Every polling request in timer1_Tick sends it so the
        /// server can report on that particular code.
        /// </summary>
        string currentuuid = "";
        /// <summary>
        /// Account mode (0 or 1) to return to when leaving QR login. It is saved on entering scan
        /// mode and on every switch between the two account modes.
        /// </summary>
        int lastlogintype;
        /// <summary>
        /// Request id for account-login requests. It is made once per window, so every login sent
        /// from this window carries the same id.
        /// </summary>
        string UUID = "";
        /// <summary>
        /// Start of the current wait. Requests, service starts and state changes reset it, and
        /// timer1_Tick compares elapsed seconds with it: 3 or 5 seconds between service starts, 20
        /// seconds for an account-login reply, 250 seconds for a shown QR code.
        /// </summary>
        DateTime LastLoginTime = DateTime.Now;
        /// <summary>
        /// Number of Service.Startup attempts in the current login. The timer gives up at 3 and
        /// then sets 4, so the timeout message is produced only once.
        /// </summary>
        int ConnectCout = 0;
        /// <summary>
        /// True until the first timer tick has run the check for another running instance.
        /// </summary>
        bool check = true;
        /// <summary>
        /// Caret position in the password box. KeyDown records it so that Backspace and Delete can
        /// remove the matching character from password.
        /// </summary>
        int CursorIndex;

        /// <summary>
        /// Shell folder lookup, used here only to resolve the desktop shared by all users.
        /// </summary>
        [DllImport("shfolder.dll", CharSet = CharSet.Auto)]
        static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, int dwFlags, StringBuilder lpszPath);
        /// <summary>
        /// Size of the buffer passed to SHGetFolderPath, which writes at most this many characters.
        /// </summary>
        private const int MAX_PATH = 260;
        private const int CSIDL_COMMON_DESKTOPDIRECTORY = 0x0019;
        private const byte VK_CAPITAL = 20;
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern short GetKeyState(int vKey);
        /// <summary>
        ///     获取(所有用户)桌面文件夹路径
        /// </summary>
        /// <returns></returns>
        public static string GetAllUsersDesktopFolderPath()
        {
            // The builder's capacity is the writable buffer the native call fills in.
            StringBuilder desktopPath = new StringBuilder(MAX_PATH);
            // CSIDL_COMMON_DESKTOPDIRECTORY asks for the all-users desktop rather than the current
            // user's. The integer result is discarded, so a failed lookup shows up only as an
            // empty builder.
            SHGetFolderPath(IntPtr.Zero, CSIDL_COMMON_DESKTOPDIRECTORY, IntPtr.Zero, 0, desktopPath);
            // CreateDesktopShortcut tests for an empty string here before doing anything.
            return desktopPath.ToString();
        }
        /// <summary>
        /// 创建桌面快捷方式
        /// </summary>
        /// <returns></returns>
        public bool CreateDesktopShortcut()
        {
            // Any failure in the folder lookups, deletions or COM shortcut calls lands in the
            // catch. The catch logs only when Func.LogErrorWrite is set and reports false.
            try
            {
                string desktopPath = GetAllUsersDesktopFolderPath();
                // With no shared desktop path nothing is removed or created, and the caller gets
                // false. The constructor then also skips the start-menu shortcut.
                if (string.IsNullOrEmpty(desktopPath))
                {
                    return false;
                }
                // 是否有电子人的快捷方式，有的话删除
                var files = Directory.GetFiles(desktopPath, "*.lnk", SearchOption.AllDirectories);
                // The search covers every .lnk file below the shared desktop, subfolders included.
                // Any file whose full path contains the shortcut name is deleted, so an old copy
                // in a subfolder goes too.
                foreach (string path in files)
                {
                    if (path.Contains("电子人"))
                    {
                        System.IO.File.Delete(path);
                    }
                }
                // 创建快捷方式
                var shell = new IWshRuntimeLibrary.WshShell();
                // The new shortcut goes straight into the shared desktop folder under the same
                // name the loops search for, so the next rebuild deletes and recreates it.
                IWshRuntimeLibrary.IWshShortcut shortCut = shell.CreateShortcut(desktopPath + "//电子人.lnk");
                shortCut.TargetPath = Assembly.GetExecutingAssembly().Location;  //指定目标路径
                shortCut.WorkingDirectory = Application.StartupPath; //设置起始位置
                shortCut.WindowStyle = 1;   //设置运行方式，默认为常规窗口
                shortCut.Description = "电子人";         //设置备注
                // The icon is taken from a file expected next to the executable in
                // Application.StartupPath.
                shortCut.IconLocation = Application.StartupPath + "\\dzrnew.ico";
                shortCut.Save(); //创建 保存快捷方式

                // 是否有电子人的快捷方式，有的话删除
                var files1 = Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "*.lnk", SearchOption.AllDirectories);
                // With the shared shortcut in place, same-named shortcuts on the current user's
                // own desktop are removed, so the desktop shows only the shared one.
                foreach (string path in files1)
                {
                    if (path.Contains("电子人"))
                    {
                        System.IO.File.Delete(path);
                    }
                }
                // True only when every step above finished without an exception.
                return true;
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   CreateDesktopShortcut:" + ex.Message);
                }
                return false;
            }
        }
        /// <summary>
        /// 在系统开始菜单中添加程序快捷方式
        /// </summary>
        public static bool CreateStartMenuShortcut()
        {
            try
            {
                // enterpriseName holds the current user's Start Menu folder. It is both the root
                // of the search and the default place for the new shortcut.
                string enterpriseName = Environment.GetFolderPath(Environment.SpecialFolder.StartMenu);

                // path ends up as the place where the shortcut is recreated: the last location
                // where an old one was found, or else the Start Menu root.
                string path = "";
                string programPath = "";
                programPath = Path.Combine(enterpriseName, "电子人.lnk");
                //判断存在性
                if (System.IO.File.Exists(programPath))
                {
                    // An old root shortcut is deleted, and its location becomes the target for the
                    // new one.
                    path = programPath;
                    System.IO.File.Delete(path);
                }

                if (string.IsNullOrEmpty(path))
                {
                    // Reached only when the root held no shortcut. The root then becomes the
                    // default target, so path is never empty after this line.
                    path = Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) + "\\电子人.lnk";
                }
                // Only the immediate subfolders are searched, one level deep. If shortcuts are
                // found in two subfolders, both are deleted and path keeps the second in
                // enumeration order, which is where the new one is written.
                foreach (string p in Directory.GetDirectories(enterpriseName))
                {
                    programPath = Path.Combine(p, "电子人.lnk");
                    //判断存在性
                    if (System.IO.File.Exists(programPath))
                    {
                        path = programPath;
                        System.IO.File.Delete(path);
                    }
                }
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(enterpriseName, "电子人.lnk");
                }
                //创建快捷方式
                var shell = new IWshRuntimeLibrary.WshShell();
                // WshShell.CreateShortcut only builds the shortcut object; nothing reaches disk
                // until Save below.
                IWshRuntimeLibrary.IWshShortcut shortCut = shell.CreateShortcut(path); //创建快捷方式
                shortCut.TargetPath = Assembly.GetExecutingAssembly().Location;             //目标路径
                shortCut.WorkingDirectory = Application.StartupPath;  //工作目录
                shortCut.WindowStyle = 1;                                   //目标应用程序的窗口状态分为普通、最大化、最小化【1,3,7】
                shortCut.Description = "电子人";                     //描述
                // Unlike the desktop shortcut, no IconLocation is set here.
                shortCut.Save();
                return true;
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   CreateStartMenuShortcut:" + ex.Message);
                }
                return false;
            }
        }

        public SolnotraLogin()
        {
            // InitializeComponent must run first, because every line below works on
            // designer-created controls.
            InitializeComponent();
            // Shortcuts are rebuilt only while the saved IconVersion differs from "6". Once both
            // succeed, "6" is stored, so later starts skip this block.
            if(Func.AutoLoginPara1.IconVersion!="6")
            {
                var desktoprs = CreateDesktopShortcut();
                // The && short-circuit attempts the start-menu shortcut only after the desktop one
                // succeeds. If either fails, IconVersion stays unchanged and the next start tries
                // again.
                var prs = desktoprs && CreateStartMenuShortcut();
                if (desktoprs && prs)
                {
                    Func.AutoLoginPara1.IconVersion = "6";
                    // Saves the new IconVersion through XmlHelper into the settings table named by
                    // Func.SettingTablename in Func.databasecfg.
                    XmlHelper.SetCreatShortCut(Func.SettingTablename, Func.databasecfg, Func.AutoLoginPara1.IconVersion);
                }
            }
            // The network check runs every 500 ms from construction on. It keeps
            // Func.CurrentNetworkStatus current for timer1_Tick and the scan-tab click.
            timerchecknetwork.Enabled = true;
            timerchecknetwork.Interval = 500;
            // IME is disabled on both password boxes so KeyPress receives plain characters that
            // the masking code can store.
            textphonepasswordinput.ImeMode = ImeMode.Disable;
            textmemberpasswordinput.ImeMode = ImeMode.Disable;
            this.ShowInTaskbar = true;
            // Fixed size of 372 by 372. The positions in InitStyle assume it: the scan panel
            // starts at y 74 and, with height 298, ends at 372.
            this.Size = new Size(372, 372);
            // Fonts come first, then InitStyle and SetControlVisible, which lay out and show the
            // controls for the current LoginType.
            SetUIFont();
            textBox7.Visible = false;
            Colorstatus = new SearchCompany.ColourStatus();
            InitStyle();
            // With LoginType at 0, SetControlVisible switches timer1 off. The constructor switches
            // it back on at its end, so that line has to stay after this call.
            SetControlVisible();
            EnableFlag = false;
            this.StartPosition = FormStartPosition.CenterScreen;

            // Made once per window and then reused as the request id for every account login sent
            // from it.
            UUID = Func.GuidTo16String();
            // The four Service callbacks are kept in Func. Service.Startup receives them here and
            // in every later restart from the timer, the scan tab or the refresh button.
            Func.messaggecallback = new Service.OnMessageCallback(Service.OnMessage);
            Func.ack = new Service.OnAckCallback(Service.OnAck);
            Func.connected = new Service.OnConnectedCallback(Service.OnConnected);
            Func.authedcallback = new Service.OnAuthedCallback(Service.OnAuthed);
            // Func.Local selects the LAN address set, otherwise the internet set is used. Every
            // later URL comes from this choice, including Func.ServiceUrl for Startup and
            // Func.Search for the HTTP calls after login.
            if (!Func.Local)
            {
                Func.ServiceUrl =InternetUrlList.ServiceUrl;
                Func.Chat = InternetUrlList.Chat;
                Func.Search = InternetUrlList.Search;
                Func.AddUrl = InternetUrlList.AddUrl;
                Func.OpenUrl = InternetUrlList.OpenUrl;
                Func.WebsocketUrl = InternetUrlList.WebsocketUrl;
            } 
            else
            {
                Func.ServiceUrl = LanUrlList.ServiceUrl;
                Func.Chat = LanUrlList.Chat;
                Func.Search = LanUrlList.Search;
                Func.AddUrl = LanUrlList.AddUrl;
                Func.OpenUrl = LanUrlList.OpenUrl;
                Func.WebsocketUrl = LanUrlList.WebsocketUrl;
            }
            // Acks are dispatched by name. "Login" is the options string sent with account-login
            // requests, so those replies reach PhoneLoginUIUpdate. OnConnected and OnAuthed are
            // registered the same way.
            Service.RegisterAckCallBackFun("OnConnected", OnConnected);
            Service.RegisterAckCallBackFun("OnAuthed", OnAuthed);
            Service.RegisterAckCallBackFun("Login", PhoneLoginUIUpdate);
                       
            countryCombox1.ClickDropUp+=new CountryCombox.ClickEventHandler(ClickDropUp);
            // deviceToken is sent with every account-login request from this window.
            Func.deviceToken = Func.GuidTo16String();
            // First connection attempt, counted as attempt 1 in ConnectCout. LastLoginTime starts
            // the 5-second wait that timer1_Tick allows for authorisation before it restarts the
            // service.
            Func.StartServiceFlag = Service.Startup(Func.connected, Func.authedcallback, Func.messaggecallback, Func.ack, true, Func.ServiceUrl, 1976);
            ConnectCout = 1;
            LastLoginTime = DateTime.Now;
            // A saved auto-login flag of "1" starts a login at once. The button is greyed, the
            // inputs hidden and AutoLogin set, and the state becomes WaitForSendRequest, so the
            // first tick after authorisation sends the saved credentials.
            if (Func.AutoLoginPara1.AutoLoginFlag == "1")
            {
                buttonlogin.Content = "正在登录";
                EnableFlag = false;
                autologinflagstate = AutoLoginFlagState.Down;
                buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                SetShow(true, ShowState.Init);
                // At 40 ms ticks the logo moves 5 pixels per AnimationSimulation call while the
                // login waits.
                timer1.Interval = 40;
                AutoLogin = true;
                CurrentState = ShowState.WaitForSendRequest;
            }
            // Switches timer1 back on after SetControlVisible may have switched it off.
            timer1.Enabled = true;
        }
        /// <summary>
        /// 登录界面提示框的显示
        /// </summary>
        /// <param name="showtishikuang1"></param>
        /// <param name="message1"></param>
        /// <param name="pos"></param>
        public SolnotraLogin(bool showtishikuang1,string message1,Point pos)
        {
            // This variant reopens the login window at a given position with a tip. It lays out
            // the controls like the first constructor, but it neither starts the Service nor
            // registers the OnConnected and OnAuthed acks; it registers only the Login ack.
            InitializeComponent();
            textphonepasswordinput.ImeMode = ImeMode.Disable;
            textmemberpasswordinput.ImeMode = ImeMode.Disable;
            this.ShowInTaskbar = true;
            this.Size = new Size(372, 372);
            textphonepasswordinput.ImeMode = ImeMode.Disable;
            Colorstatus = new SearchCompany.ColourStatus();
            SetUIFont();
            InitStyle();
            SetControlVisible();
            Service.RegisterAckCallBackFun("Login", PhoneLoginUIUpdate);
            // The flag and message1 make the first timer tick show the tip once and return.
            // phoneInputForm_Load also enables the timer in this case.
            FirstShowtishikuag = showtishikuang1;
            // Enabled after SetControlVisible, for the same ordering reason as in the other
            // constructor.
            timer1.Enabled = true;
            message = message1;
            textBox7.Visible = false;
            // This window gets its own id for account-login requests.
            UUID = Func.GuidTo16String();

            EnableFlag = false;
            // A manual start position lets Location = pos take effect instead of centring the
            // window.
            this.StartPosition = FormStartPosition.Manual;
            this.Location = pos;
            countryCombox1.ClickDropUp += new CountryCombox.ClickEventHandler(ClickDropUp);
        }
        /// <summary>
        /// Registered as the "OnConnected" ack. Nothing happens on connection; authorisation is
        /// what the timer waits for.
        /// </summary>
        public  void OnConnected(string content, string message)
        {
        }
        public  void OnAuthed(string content, string message)//授权成功
        {
            // These flags are what timer1_Tick tests. AuthFlag moves the timer from the
            // connect-and-retry branch to the branch that sends requests.
            Func.AuthFlag = true;
            Func.StartServiceFlag = true;
            Func.CurrentNetworkStatus = true;

            // In scan mode the QR uuid request goes out at once instead of on the next tick. The
            // state check, together with the switch to GettingQRCode, prevents a second request
            // for the same wait.
            if (LoginType == 2&&CurrentState== ShowState.GettingAuthFlag)
            {
                Service.RegisterAckCallBackFun("GetUUID", GetUUID);
                CurrentState = ShowState.GettingQRCode;
                LastLoginTime = DateTime.Now;
                SetShow(false, ShowState.GettingQRCode);
                string uuid = Func.GuidTo16String();
                string content1 = "{}";
                byte[] params2 = Encoding.UTF8.GetBytes(content1);
                byte[] options = System.Text.Encoding.UTF8.GetBytes("GetUUID");
                // Sends an empty JSON object to LoginApp.MemberQRCodeProduceUUID. The "GetUUID"
                // options string routes the reply to GetUUID, which was registered just above.
                Service.Request((int)OMCS.Packets.PacketType.PT_RequestSubpackage, "LoginApp.MemberQRCodeProduceUUID", options, uuid, params2);
            }
        }
        #region 字体
        private void SetUIFont()
        {
            // Scaling is switched off while the pixel-sized fonts are assigned and set back to
            // Font scaling afterwards. The scan-panel labels below are assigned after scaling is
            // back on.
            AutoScaleMode = AutoScaleMode.None;
            // GraphicsUnit.Pixel makes 16 and 14 pixel heights rather than point sizes.
            labelsaoma.Font = new Font("微软雅黑", 16, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labelzhanghao.Font = new Font("微软雅黑", 16, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labelauto.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labelswitchlogin.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labelregister.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            textphoneaccountinput.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            textphonepasswordinput.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            textmemberaccountinput.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            textmemberpasswordinput.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            buttonlogin.Font = new Font("微软雅黑", 16, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            AutoScaleMode = AutoScaleMode.Font;
            labelscancodetishi1.Font= new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labelscancodetishi2.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labelscantishi.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labelscanrefresh.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labelsacanregister.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
        }
        #endregion
        #region 初始化和隐藏控件
        private void InitStyle()
        {
            // The phone and member panels share one position and size, so only their Visible
            // flags, set in SetControlVisible, decide which one appears.
            panelPhoneLogin.Location = new Point(0, 168);
            panelPhoneLogin.Size = new Size(372, 99);
            panelMemberLogin.Size = new Size(372, 99);
            panelMemberLogin.Location = new Point(0, 168);
            // The scan panel starts at y 74 and is 298 high, which reaches the form's 372-pixel
            // height.
            panelscanlogin.Size = new Size(372, 298);
            panelscanlogin.Location = new Point(0, 74);
            //输入框背景色
            panelphoneAccountinput.BackColor = Colorstatus.ColorPanelStatus1;
            panelphonepasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            textphoneaccountinput.BackColor = Colorstatus.ColorPanelStatus1;
            textphoneaccountinput.ForeColor = Colorstatus.ColorFontStatus1;
            textphonepasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            textphonepasswordinput.ForeColor = Colorstatus.ColorFontStatus1;

            // The member input boxes start in the same idle colours as the phone ones.
            panelmemberAccountinput.BackColor = Colorstatus.ColorPanelStatus1;
            panelmemberpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            textmemberaccountinput.BackColor = Colorstatus.ColorPanelStatus1;
            textmemberaccountinput.ForeColor = Colorstatus.ColorFontStatus1;
            textmemberpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            textmemberpasswordinput.ForeColor = Colorstatus.ColorFontStatus1;

            //文本提示标签
            labelauto.ForeColor = Colorstatus.ColorFontStatus1;
            // The register and refresh links share one link colour, which the hover handlers swap
            // out and back.
            labelswitchlogin.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            labelregister.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            labelscanrefresh.ForeColor= Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            labelsacanregister.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            labelscantishi.ForeColor= Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
            labelscancodetishi1.ForeColor= Color.FromArgb(Convert.ToInt32("55", 16), Convert.ToInt32("55", 16), Convert.ToInt32("55", 16));
            labelscancodetishi2.ForeColor= Color.FromArgb(Convert.ToInt32("55", 16), Convert.ToInt32("55", 16), Convert.ToInt32("55", 16));
            // Centred across the scan panel at a fixed y of 259. For a label 100 pixels wide in
            // the 372-wide panel, x = (372 - 100) / 2 = 136.
            labelsacanregister.Location = new Point((panelscanlogin.Size.Width - labelsacanregister.Size.Width) / 2,259);

            // The active mode's tab label gets the link colour and the other one the normal font
            // colour. saoma_MouseClick and labelzhanghao_MouseClick swap them the same way.
            if (LoginType==0||LoginType==1)//选择电子人号登录或者手机号登录
            {
                labelsaoma.ForeColor = Colorstatus.ColorFontStatus1;
                labelzhanghao.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            }
            else
            {
                labelzhanghao.ForeColor = Colorstatus.ColorFontStatus1;
                labelsaoma.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            }
            // The spinner is shown while waiting for authorisation or for the QR uuid. It starts
            // hidden and inactive, and SetShow turns it on.
            loadingCircle1.StylePreset = LoadingCircle.StylePresets.IE7;
            loadingCircle1.OuterCircleRadius = 10;
            loadingCircle1.NumberSpoke = 10;
            loadingCircle1.InnerCircleRadius = 8;
            loadingCircle1.Visible = false;
            loadingCircle1.Active = false;
            loadingCircle1.Color = Color.FromArgb(Convert.ToInt32("55", 16), Convert.ToInt32("55", 16), Convert.ToInt32("55", 16));
        }
        private void SetControlVisible()
        {
            // Puts every input back to its placeholder and clears the stored password. Every
            // placeholder contains 请输入, the substring the handlers below test to tell a
            // placeholder from user text.
            textBox7.Text = "";
            password = "";
            textphoneaccountinput.Text = "请输入手机号";
            textphonepasswordinput.Text = "请输入密码";
            textmemberaccountinput.Text= "请输入电子人号";
            textmemberpasswordinput.Text = "请输入密码";
            textmemberaccountinput.Select(0, 0);
            textmemberpasswordinput.Select(0, 0);
            textphoneaccountinput.Select(0, 0);
            textphonepasswordinput.Select(0, 0);
            // Focus goes to the button, so no input box holds focus when the layout appears.
            buttonlogin.Focus();
            // Greyed button colour, matching EnableFlag, which stays false until both fields hold
            // real text.
            buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
            // The Caps Lock warning icons for both modes follow the current lock state.
            int capsLock;
            if (!Control.IsKeyLocked(Keys.CapsLock))
            {
                capsLock = 0;
            }
            else
            {
                capsLock = 1;
            }
            if(capsLock!=0)
            {
                pictureBoxphoneCapsLock.Visible = true;
                pictureBoxmemberCapsLock.Visible = true;
            }
            else
            {
                pictureBoxphoneCapsLock.Visible = false;
                pictureBoxmemberCapsLock.Visible = false;
            }

            // Phone mode also shows the country-code box and puts the 76-by-76 logo at (148, 92),
            // the start point for AnimationSimulation.
            if (LoginType==0)
            {
                pictureBoxlogo.Visible = true;
                panelMemberLogin.Visible = false;
                panelPhoneLogin.Visible = true;
                panelscanlogin.Visible = false;
                pictureBoxauto.Visible = true;
                labelauto.Visible = true;
                labelswitchlogin.Visible = true;
                labelswitchlogin.Text = "电子人号登录";
                labelregister.Visible = true;
                buttonlogin.Visible = true;
                countryCombox1.Visible = true;
                pictureBoxlogo.Size=new Size(76, 76);
                pictureBoxlogo.Location = new Point(148,92);
                pictureBoxlogo.Image = solnotra.Properties.Resources._76x76;
                pictureBoxlogo.SizeMode = PictureBoxSizeMode.StretchImage;
                // Stopping the timer leaves phone mode idle until a login click, the constructor
                // or another handler enables it again.
                timer1.Enabled = false;
            }
            else if(LoginType==1)
            {
                // Member mode leaves timer1 and the logo size as they are.
                pictureBoxlogo.Visible = true;
                panelMemberLogin.Visible = true;
                panelPhoneLogin.Visible = false;
                panelscanlogin.Visible = false;
                pictureBoxauto.Visible = true;
                labelauto.Visible = true;
                labelswitchlogin.Visible = true;
                labelswitchlogin.Text = "手机号登录";
                labelregister.Visible = true;
                buttonlogin.Visible = true;
            }
            else if(LoginType==2)
            {
                // Scan mode hides the logo, both account panels, the auto-login box, the switch
                // and register links and the login button, so only the scan panel remains.
                pictureBoxlogo.Visible = false;
                panelMemberLogin.Visible = false;
                panelPhoneLogin.Visible = false;
                panelscanlogin.Visible = true;
                pictureBoxauto.Visible = false;
                labelauto.Visible = false;
                labelswitchlogin.Visible = false;
                labelregister.Visible = false;
                buttonlogin.Visible = false;
            }
        }
        private void SetShow(bool ShowLoading,ShowState state)
        {
            // Called from the UI thread and from Service callbacks; InvokeRequired sends
            // off-thread calls through Invoke, and both branches run the same layout code. In
            // account modes ShowLoading hides the inputs while a login runs and otherwise restores
            // them. In scan mode state picks which view of the QR panel appears. Any exception is
            // swallowed and the layout is left as it was.
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(
                        delegate
                        {
                            if (LoginType == 0)
                            {
                                // Loading view: inputs and links are hidden and the button greyed.
                                // The logo stays visible so AnimationSimulation can move it.
                                if (ShowLoading)
                                {
                                    countryCombox1.Visible = false;
                                    panelPhoneLogin.Visible = false;
                                    buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                                    pictureBoxauto.Visible = false;
                                    labelauto.Visible = false;
                                    labelswitchlogin.Visible = false;
                                    labelregister.Visible = false;
                                    pictureBoxshusplit.Visible = false;
                                }
                                else
                                {
                                    // Restored view: the logo goes back to 76 by 76 at (148, 92)
                                    // with its normal image, undoing the enlarged image
                                    // AnimationSimulation swaps in, and the button gets the
                                    // enabled colour.
                                    countryCombox1.Visible = true;
                                    panelPhoneLogin.Visible = true;
                                    pictureBoxlogo.Visible = true;
                                    pictureBoxshusplit.Visible = true;
                                    pictureBoxlogo.Size = new Size(76, 76);
                                    pictureBoxlogo.Location = new Point(148, 92);
                                    pictureBoxlogo.Image = solnotra.Properties.Resources._76x76;
                                    pictureBoxlogo.SizeMode = PictureBoxSizeMode.StretchImage;
                                    buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                                    buttonlogin.Content = "登    录";
                                    pictureBoxauto.Visible = true;
                                    labelauto.Visible = true;
                                    labelswitchlogin.Visible = true;
                                    labelregister.Visible = true;
                                    // pictureBoxshusplit is made visible earlier in this block and
                                    // hidden again here, so it ends hidden.
                                    pictureBoxshusplit.Visible = false;
                                }
                            }
                            else if (LoginType == 1)
                            {
                                if (ShowLoading)
                                {
                                    panelMemberLogin.Visible = false;
                                    buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                                    pictureBoxauto.Visible = false;
                                    labelauto.Visible = false;
                                    labelswitchlogin.Visible = false;
                                    labelregister.Visible = false;
                                    pictureBoxshusplit.Visible = false;
                                }
                                else
                                {
                                    panelMemberLogin.Visible = true;
                                    pictureBoxlogo.Visible = true;
                                    pictureBoxshusplit.Visible = true;
                                    pictureBoxlogo.Size = new Size(76, 76);
                                    pictureBoxlogo.Location = new Point(148, 92);
                                    pictureBoxlogo.Image = solnotra.Properties.Resources._76x76;
                                    pictureBoxlogo.SizeMode = PictureBoxSizeMode.StretchImage;
                                    buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                                    buttonlogin.Content = "登    录";
                                    pictureBoxauto.Visible = true;
                                    labelauto.Visible = true;
                                    labelswitchlogin.Visible = true;
                                    labelregister.Visible = true;
                                    pictureBoxshusplit.Visible = false;
                                }
                            }
                            else
                            {
                                // Init in scan mode shows the placeholder QR background with the
                                // refresh and register controls, and hides the messages and the
                                // spinner.
                                if (state == ShowState.Init)
                                {
                                    labelscancodetishi1.Visible = false;
                                    labelscancodetishi2.Visible = false;
                                    pictureBoxscanlogin.Visible = false;
                                    loadingCircle1.Active = false;
                                    loadingCircle1.Visible = false;
                                    panelscansub.Visible = true;
                                    panelscansub.BackgroundImage = solnotra.Properties.Resources.er_wei_ma_shi_xiao_2;
                                    labelsacanregister.Visible = true;
                                    labelscantishi.Visible = true;
                                    pictureBoxrefresh.Visible = true;
                                    labelscanrefresh.Visible = true;
                                }
                                else if (state == ShowState.GetQRCodeFailed)
                                {
                                    // The failure text is centred across panelscansub at y 70 and
                                    // y 90. For example, a 120-wide label in a 200-wide panel sits
                                    // at x 40.
                                    labelscancodetishi1.Text = "获取二维码失败";
                                    labelscancodetishi1.Visible = true;
                                    loadingCircle1.Active = false;
                                    loadingCircle1.Visible = false;
                                    labelscancodetishi2.Text = "请点击下方的刷新按钮";
                                    labelscancodetishi2.Visible = true;
                                    labelscancodetishi1.Location = new Point((panelscansub.Width - labelscancodetishi1.Width) / 2, 70);
                                    labelscancodetishi2.Location = new Point((panelscansub.Width - labelscancodetishi2.Width) / 2, 90);
                                    pictureBoxscanlogin.Visible = false;
                                    panelscansub.BackgroundImage = solnotra.Properties.Resources.er_wei_ma_shi_xiao_2;
                                    panelscansub.Visible = true;
                                    labelsacanregister.Visible = true;
                                    labelscantishi.Visible = true;
                                    pictureBoxrefresh.Visible = true;
                                    labelscanrefresh.Visible = true;
                                }
                                else if (state == ShowState.QRCodeInvalid)
                                {
                                    labelscancodetishi1.Text = "您的二维码已经失效";
                                    labelscancodetishi1.Visible = true;
                                    labelscancodetishi2.Text = "请点击下方的刷新按钮";
                                    labelscancodetishi2.Visible = true;
                                    labelscancodetishi1.Location = new Point((panelscansub.Width - labelscancodetishi1.Width) / 2, 70);
                                    labelscancodetishi2.Location = new Point((panelscansub.Width - labelscancodetishi2.Width) / 2, 90);
                                    labelscantishi.ForeColor = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
                                    loadingCircle1.Visible = false;
                                    loadingCircle1.Active = false;
                                    pictureBoxscanlogin.Visible = false;
                                    panelscansub.BackgroundImage = solnotra.Properties.Resources.er_wei_ma_shi_xiao_2;
                                    panelscansub.Visible = true;
                                    labelsacanregister.Visible = true;
                                    labelscantishi.Visible = true;
                                    pictureBoxrefresh.Visible = true;
                                    labelscanrefresh.Visible = true;
                                }
                                else if (state ==ShowState.GettingAuthFlag)
                                {
                                    // GettingAuthFlag and GettingQRCode share this view: the
                                    // spinner centred in panelscansub over the placeholder image.
                                    labelscancodetishi1.Visible = false;
                                    labelscancodetishi2.Visible = false;
                                    pictureBoxscanlogin.Visible = false;
                                    loadingCircle1.Visible = true;
                                    loadingCircle1.Location = new Point((panelscansub.Width - loadingCircle1.Width) / 2, (panelscansub.Height - loadingCircle1.Height) / 2);
                                    loadingCircle1.Active = true;
                                    panelscansub.BackgroundImage = solnotra.Properties.Resources.er_wei_ma_shi_xiao_2;
                                    panelscansub.Visible = true;
                                    labelsacanregister.Visible = true;
                                    labelscantishi.Visible = true;
                                    pictureBoxrefresh.Visible = true;
                                    labelscanrefresh.Visible = true;
                                }
                                else if (state == ShowState.GettingQRCode)
                                {
                                    labelscancodetishi1.Visible = false;
                                    labelscancodetishi2.Visible = false;
                                    pictureBoxscanlogin.Visible = false;
                                    loadingCircle1.Visible = true;
                                    loadingCircle1.Location = new Point((panelscansub.Width - loadingCircle1.Width) / 2, (panelscansub.Height - loadingCircle1.Height) / 2);
                                    loadingCircle1.Active = true;
                                    panelscansub.BackgroundImage = solnotra.Properties.Resources.er_wei_ma_shi_xiao_2;
                                    panelscansub.Visible = true;
                                    labelsacanregister.Visible = true;
                                    labelscantishi.Visible = true;
                                    pictureBoxrefresh.Visible = true;
                                    labelscanrefresh.Visible = true;
                                }
                                else if (state == ShowState.ShowLoadLogining)
                                {
                                    // Logging-in view after a successful scan: the QR panel and
                                    // its links are hidden and pictureBoxscanlogin is centred in
                                    // the form below the 74-pixel header.
                                    labelscancodetishi1.Visible = false;
                                    labelscancodetishi2.Visible = false;
                                    loadingCircle1.Visible = false;
                                    loadingCircle1.Active = false;
                                    panelscansub.Visible = false;
                                    pictureBoxscanlogin.Visible = true;
                                    pictureBoxscanlogin.Location = new Point((this.Width - pictureBoxscanlogin.Width) / 2, (this.Height - 74 - pictureBoxscanlogin.Height) / 2);
                                    labelsacanregister.Visible = false;
                                    labelscantishi.Visible = false;
                                    pictureBoxrefresh.Visible = false;
                                    labelscanrefresh.Visible = false;
                                }
                            }
                        }));
                }
                else
                {
                    // Same layout code as the invoked branch, run directly because the caller is
                    // already on the UI thread.
                    if (LoginType == 0)
                    {
                        if (ShowLoading)
                        {
                            countryCombox1.Visible = false;
                            panelPhoneLogin.Visible = false;
                            buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                            pictureBoxauto.Visible = false;
                            labelauto.Visible = false;
                            labelswitchlogin.Visible = false;
                            labelregister.Visible = false;
                            pictureBoxshusplit.Visible = false;
                        }
                        else
                        {
                            countryCombox1.Visible = true;
                            panelPhoneLogin.Visible = true;
                            pictureBoxlogo.Visible = true;
                            pictureBoxshusplit.Visible = true;
                            pictureBoxlogo.Size = new Size(76, 76);
                            pictureBoxlogo.Location = new Point(148, 92);
                            pictureBoxlogo.Image = solnotra.Properties.Resources._76x76;
                            pictureBoxlogo.SizeMode = PictureBoxSizeMode.StretchImage;
                            buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                            buttonlogin.Content = "登    录";
                            pictureBoxauto.Visible = true;
                            labelauto.Visible = true;
                            labelswitchlogin.Visible = true;
                            labelregister.Visible = true;
                            pictureBoxshusplit.Visible = false;
                        }
                    }
                    else if (LoginType == 1)
                    {
                        if (ShowLoading)
                        {
                            panelMemberLogin.Visible = false;
                            buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                            pictureBoxauto.Visible = false;
                            labelauto.Visible = false;
                            labelswitchlogin.Visible = false;
                            labelregister.Visible = false;
                            pictureBoxshusplit.Visible = false;
                        }
                        else
                        {
                            panelMemberLogin.Visible = true;
                            pictureBoxlogo.Visible = true;
                            pictureBoxshusplit.Visible = true;
                            pictureBoxlogo.Size = new Size(76, 76);
                            pictureBoxlogo.Location = new Point(148, 92);
                            pictureBoxlogo.Image = solnotra.Properties.Resources._76x76;
                            pictureBoxlogo.SizeMode = PictureBoxSizeMode.StretchImage;
                            buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                            buttonlogin.Content = "登    录";
                            pictureBoxauto.Visible = true;
                            labelauto.Visible = true;
                            labelswitchlogin.Visible = true;
                            labelregister.Visible = true;
                            pictureBoxshusplit.Visible = false;
                        }
                    }
                    else
                    {
                        if (state == ShowState.Init)
                        {
                            labelscancodetishi1.Visible = false;
                            labelscancodetishi2.Visible = false;
                            pictureBoxscanlogin.Visible = false;
                            loadingCircle1.Active = false;
                            loadingCircle1.Visible = false;
                            panelscansub.Visible = true;
                            panelscansub.BackgroundImage = solnotra.Properties.Resources.er_wei_ma_shi_xiao_2;
                            labelsacanregister.Visible = true;
                            labelscantishi.Visible = true;
                            pictureBoxrefresh.Visible = true;
                            labelscanrefresh.Visible = true;
                        }
                        else if (state == ShowState.GetQRCodeFailed)
                        {
                            // Same failure view as in the invoked branch, with its own first line
                            // of text.
                            labelscancodetishi1.Text = "二维码刷新失败";
                            labelscancodetishi1.Visible = true;
                            loadingCircle1.Active = false;
                            loadingCircle1.Visible = false;
                            labelscancodetishi2.Text = "请点击下方的刷新按钮";
                            labelscancodetishi2.Visible = true;
                            labelscancodetishi1.Location = new Point((panelscansub.Width - labelscancodetishi1.Width) / 2, 70);
                            labelscancodetishi2.Location = new Point((panelscansub.Width - labelscancodetishi2.Width) / 2, 90);
                            pictureBoxscanlogin.Visible = false;
                            panelscansub.BackgroundImage = solnotra.Properties.Resources.er_wei_ma_shi_xiao_2;
                            panelscansub.Visible = true;
                            labelsacanregister.Visible = true;
                            labelscantishi.Visible = true;
                            pictureBoxrefresh.Visible = true;
                            labelscanrefresh.Visible = true;
                        }
                        else if (state == ShowState.QRCodeInvalid)
                        {
                            labelscancodetishi1.Text = "您的二维码已经失效";
                            labelscancodetishi1.Visible = true;
                            labelscancodetishi2.Text = "请点击下方的刷新按钮";
                            labelscancodetishi2.Visible = true;
                            labelscancodetishi1.Location = new Point((panelscansub.Width - labelscancodetishi1.Width) / 2, 70);
                            labelscancodetishi2.Location = new Point((panelscansub.Width - labelscancodetishi2.Width) / 2, 90);
                            labelscantishi.ForeColor = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
                            loadingCircle1.Visible = false;
                            loadingCircle1.Active = false;
                            pictureBoxscanlogin.Visible = false;
                            panelscansub.BackgroundImage = solnotra.Properties.Resources.er_wei_ma_shi_xiao_2;
                            panelscansub.Visible = true;
                            labelsacanregister.Visible = true;
                            labelscantishi.Visible = true;
                            pictureBoxrefresh.Visible = true;
                            labelscanrefresh.Visible = true;
                        }
                        else if (state == ShowState.GettingAuthFlag)
                        {
                            labelscancodetishi1.Visible = false;
                            labelscancodetishi2.Visible = false;
                            pictureBoxscanlogin.Visible = false;
                            loadingCircle1.Visible = true;
                            loadingCircle1.Location = new Point((panelscansub.Width - loadingCircle1.Width) / 2, (panelscansub.Height - loadingCircle1.Height) / 2);
                            loadingCircle1.Active = true;
                            panelscansub.BackgroundImage = solnotra.Properties.Resources.er_wei_ma_shi_xiao_2;
                            panelscansub.Visible = true;
                            labelsacanregister.Visible = true;
                            labelscantishi.Visible = true;
                            pictureBoxrefresh.Visible = true;
                            labelscanrefresh.Visible = true;
                        }
                        else if (state == ShowState.GettingQRCode)
                        {
                            labelscancodetishi1.Visible = false;
                            labelscancodetishi2.Visible = false;
                            pictureBoxscanlogin.Visible = false;
                            loadingCircle1.Visible = true;
                            loadingCircle1.Location = new Point((panelscansub.Width - loadingCircle1.Width) / 2, (panelscansub.Height - loadingCircle1.Height) / 2);
                            loadingCircle1.Active = true;
                            panelscansub.BackgroundImage = solnotra.Properties.Resources.er_wei_ma_shi_xiao_2;
                            panelscansub.Visible = true;
                            labelsacanregister.Visible = true;
                            labelscantishi.Visible = true;
                            pictureBoxrefresh.Visible = true;
                            labelscanrefresh.Visible = true;
                        }
                        else if (state == ShowState.ShowLoadLogining)
                        {
                            labelscancodetishi1.Visible = false;
                            labelscancodetishi2.Visible = false;
                            loadingCircle1.Visible = false;
                            loadingCircle1.Active = false;
                            panelscansub.Visible = false;
                            pictureBoxscanlogin.Visible = true;
                            // With the 372-by-372 form and a 100-by-100 picture: x = (372 - 100) /
                            // 2 = 136 and y = (372 - 74 - 100) / 2 = 99.
                            pictureBoxscanlogin.Location = new Point((this.Width - pictureBoxscanlogin.Width) / 2, (this.Height - 74 - pictureBoxscanlogin.Height) / 2);
                            labelsacanregister.Visible = false;
                            labelscantishi.Visible = false;
                            pictureBoxrefresh.Visible = false;
                            labelscanrefresh.Visible = false;
                        }
                    }
                }
            }
            catch(System.Exception ex)
            {
            }
        }
        #endregion
        #region 生成二维码
        private Bitmap GetDimensionalCode(string link)
        {
            // null is returned when encoding throws, and GetUUID assigns the result as the panel
            // background either way.
            Bitmap bp = null;
            try
            {
                QRCodeEncoder qrCodeEncoder = new QRCodeEncoder();
                // Byte mode, version 7 and medium error correction. A version-7 code has 45
                // modules per side, and scale 4 draws each as 4 pixels, giving 180 pixels of
                // modules.
                qrCodeEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;
                qrCodeEncoder.QRCodeScale = 4;
                qrCodeEncoder.QRCodeVersion = 7;
                qrCodeEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M;
                bp = qrCodeEncoder.Encode(link);
            }
            catch(System.Exception ex)
            {

            }
            return bp;
        }
        #endregion

        #region 控件事件处理：鼠标鼠标移入和移除、鼠标单击
        //鼠标移入事件处理
        private void MouseEnter_Currsor(object sender, EventArgs e)
        {
            // Only the tab label for the other mode reacts to hover. In account modes that is
            // labelsaoma; in scan mode it is any sender other than labelsaoma.
            bool showHand = false;
            if (LoginType == 0||LoginType==1)//选择电子人号登录或者手机号登录
            {
                if(((Control)sender).Name ==labelsaoma.Name)
                {
                    showHand = true;
                }
            } 
            else
            {
                if (((Control)sender).Name!=labelsaoma.Name)
                {
                    showHand = true;
                }
            }
            if(showHand)
            {
                this.Cursor = Cursors.Hand;
                ((Control)sender).ForeColor = Colorstatus.ColorFontStatus2;
            }
        }
        //鼠标离开事件处理
        private void MouseLeave_Currsor(object sender, EventArgs e)
        {
            // Leaving always restores the arrow cursor and the FontStatus3 colour, whatever the
            // sender.
            this.Cursor = Cursors.Arrow;
            ((Control)sender).ForeColor = Colorstatus.ColorFontStatus3;
        }
        //割换登录窗口扫码
        private void saoma_MouseClick(object sender, MouseEventArgs e)
        {
            // Resetting ConnectCout gives the scan flow a fresh set of three service starts.
            ConnectCout = 0;
            // When already in scan mode, the click only recolours the tab labels at the end.
            if (LoginType != 2)//将登录方式改为扫码登录方式
            {
                // The current account mode is remembered so that labelzhanghao_MouseClick can
                // return to it.
                lastlogintype = LoginType;
                LoginType = 2;
                pictureBoxsplit.Image = solnotra.Properties.Resources.qie_huan_tiao_zuo;
                SetControlVisible();
                SetShow(false, ShowState.Init);
                // Func.CurrentNetworkStatus comes from timerchecknetwork_Tick. While it is false,
                // an error message replaces the QR area and the state waits at GettingAuthFlag, so
                // the timer can continue once authorisation arrives.
                if (!Func.CurrentNetworkStatus)
                {
                    labelscancodetishi1.Text = "网络连接异常";
                    labelscancodetishi1.Location = new Point((panelscansub.Width - labelscancodetishi1.Width) / 2, (panelscansub.Height - labelscancodetishi1.Height) / 2);
                    labelscancodetishi1.Visible = true;
                    loadingCircle1.Active = false;
                    loadingCircle1.Visible = false;
                    timer1.Interval = 100;
                    CurrentState = ShowState.GettingAuthFlag;
                    panelscansub.BackgroundImage = solnotra.Properties.Resources.er_wei_ma_shi_xiao_2;
                    return;
                }
                else
                {
                    // With no running service it is restarted and counted as attempt 1, and the
                    // scan flow waits for authorisation on 100 ms ticks.
                    if (!Func.StartServiceFlag)
                    {
                        Func.StartServiceFlag = Service.Startup(Func.connected, Func.authedcallback, Func.messaggecallback, Func.ack, true, Func.ServiceUrl, 1976);
                        ConnectCout = 1;
                        LastLoginTime = DateTime.Now;
                        timer1.Interval = 100;
                        
                        CurrentState = ShowState.GettingAuthFlag;
                        panelscansub.BackgroundImage = solnotra.Properties.Resources.er_wei_ma_shi_xiao_2;
                        SetShow(false, ShowState.GettingAuthFlag);
                        return;
                    }
                    else
                    {
                        // Once authorised, 2000 ms ticks set how often the scan status is polled
                        // later. Before that, 40 ms ticks let the timer react quickly to
                        // authorisation.
                        if (Func.AuthFlag)
                        {
                            timer1.Interval = 2000;
                        }
                        else
                        {
                            timer1.Interval = 40;
                        }
                        // Not yet authorised: the state waits at GettingAuthFlag, and OnAuthed or
                        // the timer sends the uuid request once authorisation arrives.
                        if (!Func.AuthFlag)
                        {
                            LastLoginTime = DateTime.Now;
                            CurrentState = ShowState.GettingAuthFlag;
                            panelscansub.BackgroundImage = solnotra.Properties.Resources.er_wei_ma_shi_xiao_2;
                            SetShow(false, ShowState.GettingAuthFlag);
                            return;
                        }
                        else
                        {
                            // Already authorised: the QR uuid is requested now, and GetUUID
                            // receives the reply.
                            string uuid = Func.GuidTo16String();
                            Service.RegisterAckCallBackFun("GetUUID", GetUUID);
                            CurrentState = ShowState.GettingQRCode;
                            LastLoginTime = DateTime.Now;
                            SetShow(false, ShowState.GettingQRCode);
                            string content = "{}";
                            byte[] params2 = Encoding.UTF8.GetBytes(content);
                            byte[] options = System.Text.Encoding.UTF8.GetBytes("GetUUID");
                            Service.Request((int)OMCS.Packets.PacketType.PT_RequestSubpackage, "LoginApp.MemberQRCodeProduceUUID", options, uuid, params2);
                        }
                    }
                }
            }
            // Reached only when the click did not return earlier: either scan mode was already
            // active or the uuid request has been sent.
            labelzhanghao.ForeColor = Colorstatus.ColorFontStatus1;
            labelsaoma.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
        }
        //切换到登录窗口账号
        private void labelzhanghao_MouseClick(object sender, MouseEventArgs e)
        {
            // Resets the start-attempt count, as the scan-tab click does.
            ConnectCout = 0;
            // Only from scan mode: restore the remembered account mode and its layout. In an
            // account mode only the timer interval changes.
            if (LoginType == 2)//将登录方式切换到账号登录方式
            {
                labelsaoma.ForeColor = Colorstatus.ColorFontStatus1;
                labelzhanghao.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                LoginType = lastlogintype;
                pictureBoxsplit.Image = solnotra.Properties.Resources.qie_huan_tiao_you;
                SetControlVisible();
            }
            // 40 ms is the tick rate the account-login animation uses.
            timer1.Interval = 40;
        }
        //自动登录控件移入事件
        private void pictureBoxauto_MouseEnter(object sender, EventArgs e)
        {
            // Hover swaps the image and moves status 1 to 2 and status 4 to 5.
            this.Cursor = Cursors.Hand;
            if (status == 1)
            {
                pictureBoxauto.Image = solnotra.Properties.Resources.dan_xuan_kuang_2;
                status = 2;
            }
            else if (status == 4)
            {
                pictureBoxauto.Image = solnotra.Properties.Resources.dan_xuan_kuang_5;
                status = 5;
            }
        }
        //自动登陆控件移除事件
        private void pictureBoxauto_MouseLeave(object sender, EventArgs e)
        {
            // Leaving undoes a hover or an unfinished press: 5 goes back to 4, and 2 or 3 goes
            // back to 1.
            this.Cursor = Cursors.Arrow;
            if (status == 5)
            {
                pictureBoxauto.Image = solnotra.Properties.Resources.dan_xuan_kuang_4;
                status = 4;
            }
            else if (status == 3)
            {
                pictureBoxauto.Image = solnotra.Properties.Resources.dan_xuan_kuang_1;
                status = 1;
            }
            else if (status == 2)
            {
                pictureBoxauto.Image = solnotra.Properties.Resources.dan_xuan_kuang_1;
                status = 1;
            }
        }
        //鼠标按下事件
        private void pictureBoxauto_MouseDown(object sender, MouseEventArgs e)
        {
            // A press from a hover state moves 2 to 3 and 5 to 6.
            if (status == 2)
            {
                pictureBoxauto.Image = solnotra.Properties.Resources.dan_xuan_kuang_3;
                status = 3;
            }
            else if (status == 5)
            {
                pictureBoxauto.Image = solnotra.Properties.Resources.dan_xuan_kuang_6;
                status = 6;
            }
        }
        //鼠标松开事件
        private void pictureBoxauto_MouseUp(object sender, MouseEventArgs e)
        {
            // Release toggles the auto-login flag. From 3 the box becomes checked (5) with
            // AutoLoginFlag "1"; from 6 it becomes status 3 with flag "0", and the next leave
            // turns that into 1. The flag is only changed in memory here; the login callbacks save
            // Func.AutoLoginPara1 after a successful login.
            if (status == 3)
            {
                pictureBoxauto.Image = solnotra.Properties.Resources.dan_xuan_kuang_5;
                status = 5;
                Func.AutoLoginPara1.AutoLoginFlag = "1";
            }
            else if (status == 6)
            {
                pictureBoxauto.Image = solnotra.Properties.Resources.dan_xuan_kuang_3;
                status = 3;
                Func.AutoLoginPara1.AutoLoginFlag = "0";
            }
        }

        private void labelauto_MouseEnter(object sender, EventArgs e)
        {
        }

        private void labelauto_MouseLeave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Link hover colour and hand cursor. Leaving restores the link colour used in InitStyle.
        /// </summary>
        private void labeldzrlogin_MouseEnter(object sender, EventArgs e)
        {
            ((System.Windows.Forms.Label)sender).ForeColor = Color.FromArgb(Convert.ToInt32("4b", 16), Convert.ToInt32("d3", 16), Convert.ToInt32("dd", 16));
            this.Cursor = Cursors.Hand;

        }
        //鼠标离开
        private void labeldzrlogin_MouseLeave(object sender, EventArgs e)
        {
            ((System.Windows.Forms.Label)sender).ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Registration opens modally at this window's position and receives a reference to it.
        /// This window stays hidden while Register3 is open.
        /// </summary>
        private void register_MouseClick(object sender, MouseEventArgs e)
        {
            Point pos = new Point(this.Left, this.Top);
            Register3 FormRegister = new Register3(this, pos);
            this.Hide();
            FormRegister.ShowDialog();
        }
        //点击切换登陆
        private void labeldzrlogion_MouseClick(object sender, MouseEventArgs e)
        {
            // Toggles between phone (0) and member (1) login.
            if (LoginType == 0)
            {
                LoginType = 1;
            }
            else
            {
                LoginType = 0;
            }
            // Recording the choice as lastlogintype means that leaving scan mode later returns to
            // this mode.
            lastlogintype = LoginType;
            SetControlVisible();
            buttonlogin.Focus();
        }

        private void pictureBoxClose_MouseEnter(object sender, EventArgs e)
        {
            // Close-button images for hover, leave and press; the close itself happens on release.
            pictureBoxClose.Image = solnotra.Properties.Resources.guan_bi_5;
            this.Cursor = Cursors.Hand;

        }

        private void pictureBoxClose_MouseLeave(object sender, EventArgs e)
        {
            pictureBoxClose.Image = solnotra.Properties.Resources.guan_bi_4;
            this.Cursor = Cursors.Arrow;
        }


        private void pictureBoxClose_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxClose.Image = solnotra.Properties.Resources.guan_bi_6;
        }

        private void pictureBoxClose_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBoxClose.Image = solnotra.Properties.Resources.guan_bi_4;
            // On release Func.GetIfLogin() runs before the window closes.
            Func.GetIfLogin();
            this.Close();
        }

        private void buttonlogin_MouseEnter(object sender, EventArgs e)
        {
            // Hover colours apply only while EnableFlag allows a login.
            if (EnableFlag)
            {
                this.Cursor = Cursors.Hand;
                buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("22", 16), Convert.ToInt32("dc", 16), Convert.ToInt32("e6", 16));
            }
        }

        private void buttonlogin_MouseLeave(object sender, EventArgs e)
        {
            if (EnableFlag)
            {
                this.Cursor = Cursors.Arrow;
                buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            }
        }
        //登录按钮点击事件
        private void buttonlogin_MouseUp(object sender, MouseEventArgs e)
        {
            // Starting from 0, this login gets up to three service starts before the timeout
            // message appears.
            ConnectCout = 0;
            buttonlogin.Focus();
            // Clicks do nothing while the button is disabled.
            if (!EnableFlag)/// 单击登录按钮，判断状态是否处于可用
            {

            }
            else
            {
                /////登录界面账号是否为空或者无效（手机登录）
                if (LoginType == 0)
                {
                    // Placeholder text or an empty box counts as missing input. The tip names the
                    // missing field and the click ends there.
                    if (textphoneaccountinput.Text.Contains("请输入") || textphoneaccountinput.TextLength == 0)
                    {
                        ShowTiShiKuang("请输入账号");
                        return;
                    }
                    if (textphonepasswordinput.Text.Contains("请输入") || textphonepasswordinput.TextLength == 0)
                    {
                        ShowTiShiKuang("请输入密码");
                        return;
                    }
                }
                else if (LoginType == 1)
                {
                    if (textmemberaccountinput.Text.Contains("请输入") || textmemberaccountinput.TextLength == 0)
                    {
                        ShowTiShiKuang("请输入账号");
                        return;
                    }
                    if (textmemberpasswordinput.Text.Contains("请输入") || textmemberpasswordinput.TextLength == 0)
                    {
                        ShowTiShiKuang("请输入密码");
                        return;
                    }
                }
                /////判断是否事先已经登陆
                string username = "";
                // The duplicate-login check runs only when more than one process with this name
                // exists, meaning another copy besides this one. For phone logins the username
                // checked is the country code followed by the number.
                if (Process.GetProcessesByName("SOLNOTRA").Length > 1)
                {
                    if (LoginType == 0)
                    {
                        username = countryCombox1.GetContent() + textphoneaccountinput.Text;
                    }
                    else
                    {
                        username = textmemberaccountinput.Text;
                    }
                    // Func.GetIfLogin decides, by login type and username, whether this account is
                    // already logged in elsewhere.
                    bool alreadyLoggedIn = Func.GetIfLogin(LoginType, username);
                    if (alreadyLoggedIn)
                    {
                        string tishi = "您已经登录" + username + "，不能重复登录";
                        ShowTiShiKuang(tishi);
                        return;
                    }
                }
                /////判断账号是否为有效的手机号
                if (LoginType == 0)
                {
                    bool numberpass = true;
                    // The number format is checked only for the +86 country code; any other code
                    // accepts whatever was typed.
                    if (countryCombox1.GetContent() == "+86")
                    {
                        numberpass = Func.JudgePhoneNum(textphoneaccountinput.Text);
                    }
                    if (!numberpass)
                    {
                        ShowTiShiKuang("请输入有效手机号");
                        return;
                    }
                }
                // Nothing is sent here. The state becomes WaitForSendRequest, and timer1_Tick
                // sends the request once Func.AuthFlag is true, or reports a timeout if the
                // service cannot connect.
                LastLoginTime = DateTime.Now;
                CurrentState = ShowState.WaitForSendRequest;
                ConnectCout = 0;
                buttonlogin.Content = "正在登录";
                // A manual click always uses the typed credentials, never the saved ones.
                AutoLogin = false;
                EnableFlag = false;
                // Down makes the next tick start the logo drop.
                autologinflagstate = AutoLoginFlagState.Down;
                SetShow(true, ShowState.Init);
                timer1.Enabled = true;
                timer1.Interval = 100;
            }
        }

        private void buttonlogin_MouseDown(object sender, MouseEventArgs e)
        {
            if (EnableFlag)
            {
                buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1a", 16), Convert.ToInt32("b4", 16), Convert.ToInt32("ce", 16));
            }
        }

        private void ShowTiShiKuang(string title)
        {
            // Shows a 186-by-34 top-most tip above the login button. With the form at Left 100 and
            // Width 372, x = 100 + (372 - 186) / 2 = 193, and y is the form top plus the button's
            // y minus 14. Calls from Service callbacks are invoked on the UI thread.
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(
                        delegate
                        {
                            // With auto-login enabled, the animation stops and the logo goes back
                            // to (148, 92), so a failed auto-login returns to the static layout.
                            if (Func.AutoLoginPara1.AutoLoginFlag == "1")
                            {
                                autologinflagstate = AutoLoginFlagState.NoAutoLogin;
                                pictureBoxlogo.Location = new Point(148, 92);
                            }
                            TiShikuag dd = new TiShikuag();
                            dd.Size = new Size((int)186, (int)34);
                            dd.SetTitle(title);
                            dd.StartPosition = FormStartPosition.Manual;
                            dd.Location = new Point(this.Left + (this.Width - dd.Width) / 2, this.Top + buttonlogin.Location.Y - 14);
                            dd.TopMost = true;
                            dd.Show();
                            LastShowTiShi = DateTime.Now;
                        }));
                }
                else
                {
                    if (Func.AutoLoginPara1.AutoLoginFlag == "1")
                    {
                        autologinflagstate = AutoLoginFlagState.NoAutoLogin;
                        pictureBoxlogo.Location = new Point(148, 92);
                    }
                    TiShikuag dd = new TiShikuag();
                    dd.Size = new Size((int)186, (int)34);
                    dd.SetTitle(title);
                    dd.StartPosition = FormStartPosition.Manual;
                    dd.Location = new Point(this.Left + (this.Width - dd.Width) / 2, this.Top + buttonlogin.Location.Y - 14);
                    dd.TopMost = true;
                    dd.Show();
                    LastShowTiShi = DateTime.Now;
                }
            }
            catch (System.Exception ex)
            {
                // Failures are only logged, and only when Func.LogErrorWrite is set.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   PhoneInputFormShowTiShiKuang:" + ex.Message);
                }
            }
        }

        private void phoneInputForm_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Closes the country-code list if one is open when the form is pressed.
                if (ComboxPanelList != null)
                {
                    ComboxPanelList.Close();
                    ComboxPanelList = null;
                }
            }
            catch
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   phoneInputForm_MouseDown");
                }
            }

        }

        private void timerchecknetwork_Tick(object sender, EventArgs e)
        {
            // CheckServeStatus reports through outerror, where 1 means reachable. Any other value
            // marks the network down and adds one to Func.DisconnectCout; the next success resets
            // it to 0.
            int outerror = 0;
            InternetCheck.CheckServeStatus(ref outerror);
            if (outerror!=1)
            {
                Func.CurrentNetworkStatus = false;
                Func.DisconnectCout++;
            }
            else
            {
                Func.DisconnectCout = 0;
                Func.CurrentNetworkStatus = true;
            }
        }

        private void AnimationSimulation()
        {
            // Each call moves the logo down 5 pixels until the next step would reach y 135. From
            // the start y of 92 it steps through 97, 102 and so on to 132. The next call sets y
            // 137 and FixedDown, and the one after enlarges the logo to 100 by 100 at (131, 135)
            // with the animated image and sets FixedAnamation. Later calls change nothing.
            if(autologinflagstate==AutoLoginFlagState.Down|| autologinflagstate == AutoLoginFlagState.FixedDown || autologinflagstate == AutoLoginFlagState.FixedAnamation)
            {
                int end = pictureBoxlogo.Location.Y + 5;
                // If the logo has been put back above 135 while in a fixed state, the drop starts
                // again from Down.
                if (end < 135)
                {
                    pictureBoxlogo.Location = new Point(pictureBoxlogo.Location.X, end);
                    autologinflagstate = AutoLoginFlagState.Down;
                }
                else
                {
                    if (autologinflagstate == AutoLoginFlagState.Down)
                    {
                        pictureBoxlogo.Location = new Point(pictureBoxlogo.Location.X, end);
                        autologinflagstate = AutoLoginFlagState.FixedDown;
                    }
                    else if (autologinflagstate == AutoLoginFlagState.FixedDown)
                    {
                        pictureBoxlogo.Size = new Size(100, 100);
                        pictureBoxlogo.SizeMode = PictureBoxSizeMode.StretchImage;
                        pictureBoxlogo.Location = new Point(131, 135);
                        pictureBoxlogo.Image = solnotra.Properties.Resources.deng_lu_tou_xiang_dong_hua130x130;
                        autologinflagstate = AutoLoginFlagState.FixedAnamation;
                    }
                }
            }
        }
        private void timer1_Tick(object sender, EventArgs e)
        {
            // First tick only. With another instance running, it checks whether the saved username
            // is already logged in, using login type 0. If so, the auto-login is cancelled, the
            // button re-enabled and the state set to AccountLoginFailed before anything is sent.
            if (check)
            {
                Process[] objProcess = Process.GetProcessesByName("SOLNOTRA");
                if (objProcess != null && objProcess.Length > 1)
                {
                    string username1 = Func.AutoLoginPara1.username;
                    bool alreadyLoggedIn = Func.GetIfLogin(0, username1);
                    if (alreadyLoggedIn)
                    {
                        AutoLogin = false;
                        string tishi = "您已经登录" + Func.AutoLoginPara1.username + "，不能重复登录";
                        ShowTiShiKuang(tishi);
                        EnableFlag = true;
                        SetShow(false, ShowState.Init);
                        buttonlogin.Content = "登    录";
                        buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                        CurrentState = ShowState.AccountLoginFailed;
                        check = false;
                        return;
                    }
                    // Another instance exists but this account is not logged in there: the button
                    // stays disabled.
                    EnableFlag = false ;
                }
                check = false;
            }
            #region 提示框

            // One-time tip for the second constructor. This tick ends after showing it, so the
            // login logic starts on the next tick.
            if (FirstShowtishikuag)
            {
                LastShowTiShi = DateTime.Now;
                TiShikuag dd = new TiShikuag();
                dd.Size = new Size((int)240, 34);
                dd.SetTitle(message);
                dd.StartPosition = FormStartPosition.Manual;
                dd.Location = new Point(this.Left + (this.Width - dd.Width) / 2, this.Top + buttonlogin.Location.Y - 14);
                dd.TopMost = true;
                dd.Show();
                FirstShowtishikuag = false;
                return;
            }
            #endregion

            // tost collects a timeout message. If it is set by the end of the unauthorised branch,
            // the login attempt ends with that tip.
            string tost = "";


            //发送请求数据
            if (Func.AuthFlag == false)
            {
                // Not authorised and no service running.
                if(Func.StartServiceFlag==false)
                {
                    if(Func.CurrentNetworkStatus)
                    {
                        // After three starts, an account login that is still waiting gets the
                        // timeout message and ConnectCout becomes 4, so this fires only once. Scan
                        // mode shows a network error in the QR area instead.
                        if (ConnectCout==3)
                        {
                            if(LoginType==0||LoginType==1)
                            {
                                if (CurrentState == ShowState.WaitForSendRequest)
                                {
                                    tost = "登录超时，请检查您的网络或者本机防火墙设置";
                                    ConnectCout++;
                                }
                            }
                            else if(LoginType==2)
                            {
                                labelscancodetishi1.Text = "网络连接异常";
                                loadingCircle1.Active = false;
                                loadingCircle1.Visible = false;
                                labelscancodetishi1.Location = new Point((panelscansub.Width - labelscancodetishi1.Width) / 2, (panelscansub.Height - labelscancodetishi1.Height) / 2);
                                labelscancodetishi1.Visible = true;
                            }
                        }
                        else if(ConnectCout<3)
                        {
                            // Fewer than three starts: the service is restarted once more than 3
                            // seconds have passed since the last attempt. From ConnectCout 1 this
                            // gives attempts 2 and 3 about 3 seconds apart, and then the branch
                            // above ends the attempt.
                            if ((DateTime.Now.Subtract(LastLoginTime)).TotalSeconds > 3)
                            {
                                Func.StartServiceFlag = Service.Startup(Func.connected, Func.authedcallback, Func.messaggecallback, Func.ack, true, Func.ServiceUrl, 1976);
                                LastLoginTime = DateTime.Now;
                                ConnectCout++;
                            }
                        }

                    }
                    else
                    {
                        // Network down: an account login that has waited more than 5 seconds times
                        // out. Scan mode shows the network error once, because the visible label
                        // blocks a repeat.
                        if (LoginType == 0 || LoginType == 1)
                        {
                            if ((DateTime.Now.Subtract(LastLoginTime)).TotalSeconds > 5 && CurrentState == ShowState.WaitForSendRequest)
                            {
                                tost = "登录超时，请检查您的网络或者本机防火墙设置";
                            }
                        }
                        else 
                        {
                            if (!labelscancodetishi1.Visible)
                            {
                                labelscancodetishi1.Text = "网络连接异常";
                                loadingCircle1.Active = false;
                                loadingCircle1.Visible = false;
                                labelscancodetishi1.Location = new Point((panelscansub.Width - labelscancodetishi1.Width) / 2, (panelscansub.Height - labelscancodetishi1.Height) / 2);
                                labelscancodetishi1.Visible = true;
                            }
                        }
                    }
                }
                else 
                {
                    // Service running but not authorised: the timer allows 5 seconds after the
                    // first start (ConnectCout 1) and 3 seconds otherwise.
                    bool trueornot = false;
                    if (ConnectCout == 1)
                    {
                        if ((DateTime.Now.Subtract(LastLoginTime)).TotalSeconds > 5)
                        {
                            trueornot = true;
                        }
                    }
                    else
                    {
                        if ((DateTime.Now.Subtract(LastLoginTime)).TotalSeconds > 3)
                        {
                            trueornot = true;
                        }
                    }
                    if (trueornot)
                    {
                        // After the third start the attempt ends with a timeout, and scan mode
                        // also shows the QR failure view.
                        if (ConnectCout == 3)
                        {
                            ConnectCout = 4;
                            tost = "登录超时，请检查您的网络或者本机防火墙设置";
                            if (LoginType == 2)
                            {
                                LastLoginTime = DateTime.Now;
                                CurrentState = ShowState.GetQRCodeFailed;
                                panelscansub.BackgroundImage = solnotra.Properties.Resources.er_wei_ma_shi_xiao_2;
                                SetShow(false, ShowState.GetQRCodeFailed);
                            }
                        }
                        else
                        {
                            // Before the third start, clearing StartServiceFlag sends the next
                            // tick into the restart branch above.
                            Func.StartServiceFlag = false;
                        }
                    }
                }
                //连接不成功过程中，当处于正在登录状态时的过程动画,
                if (LoginType == 0 || LoginType == 1)
                {
                    // While an account login waits for the connection, the logo keeps moving.
                    // InvokeRequired covers a tick that arrives on another thread.
                    if (CurrentState == ShowState.WaitForSendRequest)
                    {
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new EventHandler(
                          delegate
                          {
                              AnimationSimulation();
                          }));
                        }
                        else
                        {
                            AnimationSimulation();
                        }
                    }
                }
                //连接失败后
                if (tost != "" && (CurrentState == ShowState.GetQRCodeFailed || CurrentState == ShowState.WaitForSendRequest || CurrentState == ShowState.AccountLogining))
                {
                    // Failure handling: the button gets back its text, colour and EnableFlag,
                    // account modes restore their inputs, and the tip shows tost. GetQRCodeFailed
                    // is included so the scan timeout above also shows the tip; AccountLoginFailed
                    // is not, so the same message is not repeated on later ticks.
                    CurrentState = ShowState.AccountLoginFailed;
                    buttonlogin.Content = "登    录";
                    EnableFlag = true;
                    //登陆界面
                    if (LoginType == 0 || LoginType == 1)
                    {
                        SetShow(false, ShowState.Init);
                    }
                    ShowTiShiKuang(tost);
                    buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                    pictureBoxlogo.Refresh();

                    return;
                }
            }
            else
            {
                // Authorised: WaitForSendRequest in an account mode, or GettingAuthFlag in scan
                // mode, means a request is due now.
                if(CurrentState == ShowState.WaitForSendRequest||CurrentState==ShowState.GettingAuthFlag)
                {
                    if(LoginType==0||LoginType==1)
                    {
                        // Login payload. Phone logins send phone, pwd, deviceToken and type to
                        // LoginApp.memberLoginByPhone; member logins send memId instead of phone
                        // to LoginApp.memberLogin. Auto-login always uses the phone form with the
                        // saved username.
                        Dictionary<Object, Object> pattern = new Dictionary<Object, Object>();
                        String methodname = "";
                        if(AutoLogin)
                        {
                            pattern.Add("phone", Func.AutoLoginPara1.username);
                            pattern.Add("pwd", Func.AutoLoginPara1.password);
                            pattern.Add("deviceToken", Func.deviceToken);
                            pattern.Add("type", Func.LoginType);
                            // Func.PersonInfo.password is set before sending; PhoneLoginUIUpdate
                            // later copies Func.PersonInfo.password into the auto-login settings.
                            Func.PersonInfo.password = Func.AutoLoginPara1.password;
                            methodname = "LoginApp.memberLoginByPhone";
                            
                        }
                        else
                        {
                            if (LoginType == 0)
                            {
                                // The phone number is the selected country code followed by the
                                // trimmed input, so "+86" and "12345" give "+8612345".
                                String phoneNumber = countryCombox1.GetContent()+ textphoneaccountinput.Text.Trim();
                                Func.PersonInfo.password = password;
                                pattern.Add("phone", phoneNumber);
                                pattern.Add("pwd", password);
                                pattern.Add("deviceToken", Func.deviceToken);
                                pattern.Add("type", Func.LoginType);
                                methodname = "LoginApp.memberLoginByPhone";
                            }
                            else if (LoginType == 1)
                            {
                                Func.PersonInfo.password = password;
                                pattern.Add("memId", textmemberaccountinput.Text.Trim());
                                pattern.Add("pwd", Func.PersonInfo.password);
                                pattern.Add("deviceToken",Func.deviceToken);
                                pattern.Add("type", Func.LoginType);
                                methodname = "LoginApp.memberLogin";
                            }
                        }
                        // The dictionary is serialised to JSON and sent as UTF-8 with the options
                        // string "Login", which routes the reply to PhoneLoginUIUpdate, and with
                        // the window's UUID as request id.
                        string jsonParams = JsonConvert.SerializeObject(pattern);
                        byte[] params2 = Encoding.UTF8.GetBytes(jsonParams);
                        byte[] options = System.Text.Encoding.UTF8.GetBytes("Login");
                        Service.Request((int)OMCS.Packets.PacketType.PT_RequestSubpackage, methodname, options, UUID, params2);//发送登录请求
                        // AccountLogining starts the 20-second wait for the reply, checked below.
                        LastLoginTime = DateTime.Now;
                        EnableFlag = false;
                        CurrentState = ShowState.AccountLogining;
                    }
                    else if(CurrentState == ShowState.GettingAuthFlag)
                    {
                        // Scan mode: the QR uuid is requested here, as OnAuthed does when
                        // authorisation arrives during the wait.
                        string uuid = Func.GuidTo16String();
                        Service.RegisterAckCallBackFun("GetUUID", GetUUID);
                        CurrentState = ShowState.GettingQRCode;
                        LastLoginTime = DateTime.Now;
                        SetShow(false, ShowState.GettingQRCode);
                        string content = "{}";
                        byte[] params2 = Encoding.UTF8.GetBytes(content);
                        byte[] options = System.Text.Encoding.UTF8.GetBytes("GetUUID");
                        Service.Request((int)OMCS.Packets.PacketType.PT_RequestSubpackage, "LoginApp.MemberQRCodeProduceUUID", options, uuid, params2);
                    }
                }
                else if (CurrentState == ShowState.AccountLogining)
                {
                    // Waiting for the login reply. After 20 seconds without one the login fails
                    // with the timeout tip; until then the logo keeps moving. The reply itself
                    // arrives in PhoneLoginUIUpdate, which stops the timer.
                    if (LoginType == 0 || LoginType == 1)
                    {
                        if (autologinflagstate == AutoLoginFlagState.Down || autologinflagstate == AutoLoginFlagState.FixedDown || autologinflagstate == AutoLoginFlagState.FixedAnamation)
                        {
                            if ((DateTime.Now.Subtract(LastLoginTime)).TotalSeconds > 20)
                            {
                                if (CurrentState != ShowState.AccountLoginFailed)//登陆界面
                                {
                                    CurrentState = ShowState.AccountLoginFailed;
                                    buttonlogin.Content = "登    录";
                                    EnableFlag = true;
                                    SetShow(false, ShowState.Init);
                                    ShowTiShiKuang("登录超时，请检查您的网络或者本机防火墙设置");
                                    buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                                }
                            }
                            else
                            {
                                if (this.InvokeRequired)
                                {
                                    this.Invoke(new EventHandler(
                                  delegate
                                  {
                                      AnimationSimulation();
                                  }));
                                }
                                else
                                {
                                    AnimationSimulation();
                                }
                            }
                        }
                    }
                }
                else
                {
                    // The remaining states belong to scan mode. totalSeconds is measured from the
                    // last request or state change.
                    double totalSeconds = (DateTime.Now - LastLoginTime).TotalSeconds;
                    // If no uuid arrives within 5 seconds while waiting for authorisation or for
                    // the reply, the failure view is shown.
                    if (CurrentState == ShowState.GettingAuthFlag)
                    {
                        if (totalSeconds >=5)
                        {
                            SetShow(false, ShowState.GetQRCodeFailed);
                            CurrentState = ShowState.GetQRCodeFailed;
                        }
                    }
                    else if (CurrentState == ShowState.GettingQRCode)
                    {
                        if (totalSeconds >= 5)
                        {
                            SetShow(false, ShowState.GetQRCodeFailed);
                            CurrentState = ShowState.GetQRCodeFailed;
                        }
                    }
                    else if (CurrentState ==ShowState.WaitingForTheScan)
                    {
                        // A shown code counts as expired after 250 seconds, and until then each
                        // tick polls the server with the uuid. At the 2000 ms interval set on
                        // entering scan mode after authorisation, that is one poll every 2
                        // seconds, about 125 polls per code.
                        if(totalSeconds >250)
                        {
                            CurrentState = ShowState.QRCodeInvalid;
                            SetShow(false, ShowState.QRCodeInvalid);
                        }
                        else
                        {
                            Dictionary<Object, Object> pattern = new Dictionary<Object, Object>();
                            pattern.Add("uuid", currentuuid);
                            // Poll payload: uuid, deviceToken 0 and Func.LoginType, with an empty
                            // request id. The reply comes back through the "PollingByUUID" ack
                            // that GetUUID registered to itself.
                            pattern.Add("deviceToken", 0);
                            pattern.Add("type", Func.LoginType);
                            string jsonParams = JsonConvert.SerializeObject(pattern);
                            byte[] params2 = Encoding.UTF8.GetBytes(jsonParams);
                            byte[] options = System.Text.Encoding.UTF8.GetBytes("PollingByUUID");
                            Service.Request((int)OMCS.Packets.PacketType.PT_RequestSubpackage, "LoginApp.MemberQRCodePollingByUUID", options, "", params2);
                        }
                    }
                    else if(CurrentState == ShowState.ShowLoadLogining)
                    {
                        // After a successful scan the login data must arrive within 30 seconds, or
                        // the scan view is reset and a failure tip is shown.
                        if(totalSeconds >30)
                        {
                            SetShow(false, ShowState.Init);
                            CurrentState = ShowState.Init;
                            ShowTiShiKuang("连接远程服务器失败");
                        }
                    }
                }
            }
            // The logo is repainted every tick so each animation step shows at once.
            pictureBoxlogo.Refresh();
        }


        private void textaccountinput_TextChanged(object sender, EventArgs e)
        {
            // Any change that leaves the account non-empty resets the password box to its
            // placeholder and clears the stored password, so an edited account never keeps the old
            // password.
            if (String.IsNullOrEmpty(textphoneaccountinput.Text) == false)
            {
                textphonepasswordinput.Text = "请输入密码";
                textBox7.Text = "";
                password = "";

            }
            // PasswordChar '\0' shows the text unmasked. Masking is done in KeyPress, which writes
            // the '*' characters itself.
            textphonepasswordinput.PasswordChar = '\0';

            if (textphoneaccountinput.Text.Contains("请输入") == true)
            {
                panelphoneAccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                textphoneaccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                textphoneaccountinput.ForeColor = Colorstatus.ColorFontStatus3;
                textphonepasswordinput.Select(0, 0);
                textphonepasswordinput.ScrollToCaret();



                // When the user types into a box still holding the placeholder, the text is cut at
                // the marker. Typing "1" in front gives "1请输入手机号", IndexOf returns 1 and the text
                // becomes "1". Setting Text raises TextChanged again, now without the marker, and
                // the caret moves to the end.
                if (textphoneaccountinput.Focused)
                {
                    String str = textphoneaccountinput.Text;
                    int index = str.IndexOf("请输入");
                    textphoneaccountinput.Text = str.Substring(0, index);

                    textphoneaccountinput.Select(textphoneaccountinput.TextLength, 0);
                    textphoneaccountinput.ScrollToCaret();
                }
            }
            else
            {
                // With real account text, the button is enabled only when the password box also
                // holds non-placeholder text; otherwise it is greyed and disabled.
                if ((System.String.IsNullOrEmpty(textphonepasswordinput.Text) == false && textphonepasswordinput.Text.Contains("请输入") == false && System.String.IsNullOrEmpty(textphoneaccountinput.Text) == false) == true)
                {
                    buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                    EnableFlag = true;
                }
                else
                {
                    buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                    EnableFlag = false;
                }
                textphoneaccountinput.ForeColor = System.Drawing.Color.Black;
            }
        }

        private void textmemberaccountinput_TextChanged(object sender, EventArgs e)
        {
            // Same rules as the phone account box, applied to the member-number box and its
            // password box.
            if (String.IsNullOrEmpty(textmemberaccountinput.Text) == false)
            {
                textmemberpasswordinput.Text = "请输入密码";
                textBox7.Text = "";
                password = "";
            }
            textmemberpasswordinput.PasswordChar = '\0';

            if (textmemberaccountinput.Text.Contains("请输入") == true)
            {
                panelmemberAccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                textmemberaccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                textmemberaccountinput.ForeColor = Colorstatus.ColorFontStatus3;
                textmemberpasswordinput.Select(0, 0);
                textmemberpasswordinput.ScrollToCaret();

                if (textmemberaccountinput.Focused)
                {
                    String str = textmemberaccountinput.Text;
                    int index = str.IndexOf("请输入");
                    textmemberaccountinput.Text = str.Substring(0, index);

                    textmemberaccountinput.Select(textmemberaccountinput.TextLength, 0);
                    textmemberaccountinput.ScrollToCaret();
                }
            }
            else
            {
                if ((System.String.IsNullOrEmpty(textmemberpasswordinput.Text) == false && textmemberpasswordinput.Text.Contains("请输入") == false && System.String.IsNullOrEmpty(textmemberaccountinput.Text) == false) == true)
                {
                    buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                    EnableFlag = true;
                }
                else
                {
                    buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                    EnableFlag = false;
                }
                textmemberaccountinput.ForeColor = System.Drawing.Color.Black;
            }
        }

        private void textaccountinput_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicking the account box puts the password placeholder back if the password box is
            // empty, clearing the stored password as well.
            if (String.IsNullOrEmpty(textphonepasswordinput.Text) == true)
            {
                textphonepasswordinput.Text = "请输入密码";
                textBox7.Text = "";
                password = "";
                textphonepasswordinput.PasswordChar = '\0';
            }



            // A placeholder is cleared on click so typing starts in an empty box; existing real
            // text just turns black.
            if (textphoneaccountinput.Text.Contains("请输入") == true)
            {
                textphoneaccountinput.Text = "";
                textphoneaccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                panelphoneAccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                textphoneaccountinput.ForeColor = Colorstatus.ColorFontStatus1;
                textphoneaccountinput.Select(0, 0);
                textphoneaccountinput.ScrollToCaret();
            }
            else
            {
                textphoneaccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                panelphoneAccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                textphoneaccountinput.ForeColor = System.Drawing.Color.Black;
            }

            if (String.IsNullOrEmpty(textphonepasswordinput.Text) == false)
            {
                textphonepasswordinput.Select(0, 0);
                textphonepasswordinput.ScrollToCaret();
            }
            // The password box goes back to idle colours, since the click moved attention to the
            // account box.
            textphonepasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            panelphonepasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            textphonepasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
        }

        private void textmemberaccountinput_MouseClick(object sender, MouseEventArgs e)
        {
            // Same click handling as the phone account box, for the member-number box.
            if (String.IsNullOrEmpty(textmemberpasswordinput.Text) == true)
            {
                textmemberpasswordinput.Text = "请输入密码";
                textBox7.Text = "";
                password = "";
                textmemberpasswordinput.PasswordChar = '\0';
            }

            if (textmemberaccountinput.Text.Contains("请输入") == true)
            {
                textmemberaccountinput.Text = "";
                textmemberaccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                panelmemberAccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                textmemberaccountinput.ForeColor = Colorstatus.ColorFontStatus1;
                textmemberaccountinput.Select(0, 0);
                textmemberaccountinput.ScrollToCaret();
            }
            else
            {
                textmemberaccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                panelmemberAccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                textmemberaccountinput.ForeColor = System.Drawing.Color.Black;
            }

            if (String.IsNullOrEmpty(textmemberpasswordinput.Text) == false)
            {
                textmemberpasswordinput.Select(0, 0);
                textmemberpasswordinput.ScrollToCaret();
            }
            textmemberpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            panelmemberpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            textmemberpasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
        }

        private void textpasswordinput_MouseClick(object sender, MouseEventArgs e)
        {
            // An empty account box gets its placeholder back when the password box is clicked.
            if (String.IsNullOrEmpty(textphoneaccountinput.Text) == true)
            {
                textphoneaccountinput.Text = "请输入手机号";
            }
     
            // With Caps Lock on, the warning icon is shown. Hiding it is left to the Caps Lock key
            // handling and the lost-focus handler.
            int capsLock;
            if (!Control.IsKeyLocked(Keys.CapsLock))
            {
                capsLock = 0;
            }
            else
            {
                capsLock = 1;
            }
            if (capsLock != 0)
            {
                pictureBoxphoneCapsLock.Visible = true;
            }
            


            // Clicking clears the password placeholder. With existing stars and no selection, the
            // caret goes to the end, where KeyPress appends new characters anyway.
            if (textphonepasswordinput.Text.Contains("请输入") == true)
            {
                textphonepasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                panelphonepasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                textphonepasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
                textphonepasswordinput.Select(0, 0);
                textphonepasswordinput.ScrollToCaret();
                textphonepasswordinput.Text = "";
            }
            else
            {
                if (textphonepasswordinput.SelectionLength == 0)
                {
                    textphonepasswordinput.Select(textphonepasswordinput.TextLength, 0);
                    textphonepasswordinput.ScrollToCaret();
                }
                textphonepasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                panelphonepasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                textphonepasswordinput.ForeColor = System.Drawing.Color.Black;
            }
            // The account box goes back to idle colours.
            textphoneaccountinput.BackColor = Colorstatus.ColorPanelStatus1;
            panelphoneAccountinput.BackColor = Colorstatus.ColorPanelStatus1;
            textphoneaccountinput.ForeColor = Colorstatus.ColorFontStatus1;
        }

        private void textmemberpasswordinput_MouseClick(object sender, MouseEventArgs e)
        {
            // Same click handling as the phone password box, for the member password box.
            if (String.IsNullOrEmpty(textmemberaccountinput.Text) == true)
            {
                textmemberaccountinput.Text = "请输入电子人号";
            }

            int capsLock;
            if (!Control.IsKeyLocked(Keys.CapsLock))
            {
                capsLock = 0;
            }
            else
            {
                capsLock = 1;
            }
            if (capsLock != 0)
            {
                pictureBoxmemberCapsLock.Visible = true;
            }



            if (textmemberpasswordinput.Text.Contains("请输入") == true)
            {
                textmemberpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                panelmemberpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                textmemberpasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
                textmemberpasswordinput.Select(0, 0);
                textmemberpasswordinput.ScrollToCaret();
                textmemberpasswordinput.Text = "";
            }
            else
            {
                if (textmemberpasswordinput.SelectionLength == 0)
                {
                    textmemberpasswordinput.Select(textmemberpasswordinput.TextLength, 0);
                    textmemberpasswordinput.ScrollToCaret();
                }
                textmemberpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                panelmemberpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                textmemberpasswordinput.ForeColor = System.Drawing.Color.Black;
            }
            textmemberaccountinput.BackColor = Colorstatus.ColorPanelStatus1;
            panelmemberAccountinput.BackColor = Colorstatus.ColorPanelStatus1;
            textmemberaccountinput.ForeColor = Colorstatus.ColorFontStatus1;
        }


        private void textaccountinput_MouseEnter(object sender, EventArgs e)
        {
            // Hover uses colour 2 on a box without focus and the focused colour 3 on a box with
            // focus.
            this.Cursor = Cursors.IBeam;
            if (!textphoneaccountinput.Focused)
            {
                textphoneaccountinput.BackColor = Colorstatus.ColorPanelStatus2;
                panelphoneAccountinput.BackColor = Colorstatus.ColorPanelStatus2;
            }
            else
            {
                textphoneaccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                panelphoneAccountinput.BackColor = Colorstatus.ColorPanelStatus3;
            }
        }
        private void textmemberaccountinput_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.IBeam;
            if (!textmemberaccountinput.Focused)
            {
                textmemberaccountinput.BackColor = Colorstatus.ColorPanelStatus2;
                panelmemberAccountinput.BackColor = Colorstatus.ColorPanelStatus2;
            }
            else
            {
                textmemberaccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                panelmemberAccountinput.BackColor = Colorstatus.ColorPanelStatus3;
            }
        }

        private void textaccountinput_MouseLeave(object sender, EventArgs e)
        {
            // Leaving restores idle colours only if the box has no focus, so a focused box keeps
            // its highlight.
            this.Cursor = Cursors.Arrow;
            if (!textphoneaccountinput.Focused)
            {
                panelphoneAccountinput.BackColor = Colorstatus.ColorPanelStatus1;
                textphoneaccountinput.BackColor = Colorstatus.ColorPanelStatus1;
            }
        }

        private void textmemberaccountinput_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (!textmemberaccountinput.Focused)
            {
                panelmemberAccountinput.BackColor = Colorstatus.ColorPanelStatus1;
                textmemberaccountinput.BackColor = Colorstatus.ColorPanelStatus1;
            }
        }

        private void textpasswordinput_MouseEnter(object sender, EventArgs e)
        {
            // The password boxes use the same hover and leave colour rules as the account boxes.
            this.Cursor = Cursors.IBeam;
            if (!textphonepasswordinput.Focused)
            {
                textphonepasswordinput.BackColor = Colorstatus.ColorPanelStatus2;
                panelphonepasswordinput.BackColor = Colorstatus.ColorPanelStatus2;
            }
            else
            {
                textphonepasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                panelphonepasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
            }
        }

        private void textmemberpasswordinput_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.IBeam;
            if (!textmemberpasswordinput.Focused)
            {
                textmemberpasswordinput.BackColor = Colorstatus.ColorPanelStatus2;
                panelmemberpasswordinput.BackColor = Colorstatus.ColorPanelStatus2;
            }
            else
            {
                textmemberpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                panelmemberpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
            }
        }
        private void textpasswordinput_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (!textphonepasswordinput.Focused)
            {
                textphonepasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
                panelphonepasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            }
        }

        private void textmemberpasswordinput_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (!textmemberpasswordinput.Focused)
            {
                textmemberpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
                panelmemberpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            }
        }
        public void ClickDropUp(object sender, bool DropDown)
        {
            // Runs when the country-code list closes and restyles the phone inputs. The password
            // box becomes idle unless it has focus. A focused account box gets the focused colours
            // with the caret at 0 on a placeholder or at the end of real text.
            textphonepasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            panelphonepasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            textphonepasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
            if (textphoneaccountinput.Focused)
            {
                if (textphoneaccountinput.Text.Contains("请输入"))
                {
                    textphoneaccountinput.ForeColor = Colorstatus.ColorFontStatus1;
                    textphoneaccountinput.Select(0, 0);
                    textphoneaccountinput.ScrollToCaret();
                }
                else
                {
                    textphoneaccountinput.ForeColor = System.Drawing.Color.Black;
                    textphoneaccountinput.Select(textphoneaccountinput.TextLength, 0);
                    textphoneaccountinput.ScrollToCaret();
                }
                textphoneaccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                panelphoneAccountinput.BackColor = Colorstatus.ColorPanelStatus3;
            }
            if (textphonepasswordinput.Focused)
            {
                panelphonepasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                textphonepasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                textphonepasswordinput.ForeColor = System.Drawing.Color.Black;
            }
        }

        private void textaccountinput_MouseUp(object sender, MouseEventArgs e)
        {
            // If a mouse-up leaves text selected in the account box, the password box goes back to
            // idle colours.
            if (!String.IsNullOrEmpty(textphoneaccountinput.SelectedText))
            {
                textphonepasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
                panelphonepasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
                textphonepasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
            }
        }

        private void textmemberaccountinput_MouseUp(object sender, MouseEventArgs e)
        {
            if (!String.IsNullOrEmpty(textmemberaccountinput.SelectedText))
            {
                textmemberpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
                panelmemberpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
                textmemberpasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
            }
        }
        private void textpasswordinput_MouseUp(object sender, MouseEventArgs e)
        {
            // Resets the account box to idle colours when the account box has selected text.
            if (!String.IsNullOrEmpty(textphoneaccountinput.SelectedText))
            {
                textphoneaccountinput.BackColor = Colorstatus.ColorPanelStatus1;
                panelphoneAccountinput.BackColor = Colorstatus.ColorPanelStatus1;
                textphoneaccountinput.ForeColor = Colorstatus.ColorFontStatus1;
            }
        }

        private void textmemberpasswordinput_MouseUp(object sender, MouseEventArgs e)
        {
            if (!String.IsNullOrEmpty(textmemberaccountinput.SelectedText))
            {
                textmemberaccountinput.BackColor = Colorstatus.ColorPanelStatus1;
                panelmemberAccountinput.BackColor = Colorstatus.ColorPanelStatus1;
                textmemberaccountinput.ForeColor = Colorstatus.ColorFontStatus1;
            }
        }

        private void textpasswordinput_Enter(object sender, EventArgs e)
        {
            // Entering the password box selects all its stars, so the next typed character
            // replaces them through the selection handling in KeyPress. The account box goes idle.
            textphoneaccountinput.BackColor = Colorstatus.ColorPanelStatus1;
            panelphoneAccountinput.BackColor = Colorstatus.ColorPanelStatus1;
            textphoneaccountinput.ForeColor = Colorstatus.ColorFontStatus1;
            textphonepasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
            panelphonepasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
            textphonepasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
            textphonepasswordinput.Select(0, textphonepasswordinput.TextLength);
            textphoneaccountinput.ScrollToCaret();
        }
        private void textmemberpasswordinput_Enter(object sender, EventArgs e)
        {
            textmemberaccountinput.BackColor = Colorstatus.ColorPanelStatus1;
            panelmemberAccountinput.BackColor = Colorstatus.ColorPanelStatus1;
            textmemberaccountinput.ForeColor = Colorstatus.ColorFontStatus1;
            textmemberpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
            panelmemberpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
            textmemberpasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
            textmemberpasswordinput.Select(0, textmemberpasswordinput.TextLength);
            textmemberaccountinput.ScrollToCaret();
        }
        private void textpasswordinput_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // A placeholder in the password box only gets idle colours; the button state is
                // left alone.
                if (textphonepasswordinput.Text.Contains("请输入"))
                {
                    panelphonepasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
                    textphonepasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
                    textphonepasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
                }
                else
                {
                    // Real password text enables the button only when the account box also holds
                    // real text.
                    if ((System.String.IsNullOrEmpty(textphoneaccountinput.Text) == false && textphoneaccountinput.Text.Contains("请输入") == false && System.String.IsNullOrEmpty(textphonepasswordinput.Text) == false) == true)
                    {
                        buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                        EnableFlag = true;
                    }
                    else
                    {
                        buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                        EnableFlag = false;
                    }
                    textphonepasswordinput.ForeColor = System.Drawing.Color.Black;
                }

                // An emptied box clears the stored password and textBox7, keeping them in step
                // with the stars.
                if (String.IsNullOrEmpty(textphonepasswordinput.Text) == true)
                {
                    this.password = "";
                    textBox7.Text = "";
                }
                else if (textphonepasswordinput.TextLength == 1 && this.password.Length > 2)
                {
                    // When the box drops to one character while password holds more than two,
                    // password is cut to one character, the second to last: "abcd" becomes "c".
                    this.password = this.password.Substring(this.password.Length - 2, 1);
                }
            }
            catch { }
        }

        private void textmemberpasswordinput_TextChanged(object sender, EventArgs e)
        {
            // Same handling as textpasswordinput_TextChanged, for the member password box, without
            // the exception guard.
            if (textmemberpasswordinput.Text.Contains("请输入"))
            {
                panelmemberpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
                textmemberpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
                textmemberpasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
            }
            else
            {
                if ((System.String.IsNullOrEmpty(textmemberaccountinput.Text) == false && textmemberaccountinput.Text.Contains("请输入") == false && System.String.IsNullOrEmpty(textmemberpasswordinput.Text) == false) == true)
                {
                    buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                    EnableFlag = true;
                }
                else
                {
                    buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                    EnableFlag = false;
                }
                textmemberpasswordinput.ForeColor = System.Drawing.Color.Black;
            }

            if (String.IsNullOrEmpty(textmemberpasswordinput.Text) == true)
            {
                this.password = "";
                textBox7.Text = "";
            }
            else if (textmemberpasswordinput.TextLength == 1 && this.password.Length > 2)
            {
                this.password = this.password.Substring(this.password.Length - 2, 1);
            }
        }

        private void textpasswordt_LostFocus(object sender, EventArgs e)
        {
            // Losing focus hides the Caps Lock icon of the current mode.
            if (LoginType == 0)
            {
                if (pictureBoxphoneCapsLock.Visible)
                {
                    pictureBoxphoneCapsLock.Visible = false;
                }
            }
            else
            {
                if (pictureBoxmemberCapsLock.Visible)
                {
                    pictureBoxmemberCapsLock.Visible = false;
                }
            }
        }

        private void textpasswordinput_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+C, Ctrl+A, Ctrl+V and Ctrl+X are classed as combination keys, and nothing else
            // happens for them here.
            if (e.KeyData == (Keys.Control | Keys.C) || e.KeyData == (Keys.A | Keys.Control) || e.KeyData == (Keys.V | Keys.Control) || e.KeyData == (Keys.X | Keys.Control))
            {
                KeyInputState = KeyState.CombinationKey;
                return;
            }
            // Top-row digit keys without Shift (key values 48 to 57, '0' to '9') count as plain
            // input, and KeyPress stores the character.
            if (!e.Shift && (e.KeyValue >= 48 && e.KeyValue <= 57))
            {
                KeyInputState = KeyState.CharOrNum;
                return;
            }
            if (e.KeyData == (Keys.ShiftKey | Keys.Shift | Keys.Space | Keys.LButton | Keys.RButton) || e.KeyData == (Keys.ShiftKey | Keys.Shift | Keys.Space | Keys.Back))
            {
                KeyInputState = KeyState.InvalidInput;
                return;
            }
            if (e.KeyData == Keys.Left || e.KeyData == Keys.Right)
            {
                KeyInputState = KeyState.OperationKey;
            }
            if (e.KeyData == Keys.Back || e.KeyData == Keys.Delete)
            {
                // Backspace or Delete trims password to match what the box will remove from its
                // stars. With password "abc" and the caret at 2, Backspace removes index 1, giving
                // "ac"; Delete at caret 1 also removes index 1. With a selection from 0 of length
                // 2, either key removes "ab". Nothing changes while password is empty.
                KeyInputState = KeyState.Delete;
                try
                {
                    if (!string.IsNullOrEmpty(password))
                    {
                        int length = 0;
                        if (LoginType == 0)
                        {
                            CursorIndex = textphonepasswordinput.SelectionStart;
                            length = textphonepasswordinput.SelectionLength;
                        }
                        else
                        {
                            CursorIndex = textmemberpasswordinput.SelectionStart;
                            length = textmemberpasswordinput.SelectionLength;
                        }
                        // With no selection, Backspace at caret 0 and Delete at the end of
                        // password remove nothing.
                        if (length == 0)
                        {
                            if (e.KeyData == Keys.Back)
                            {
                                if (CursorIndex >= 1)
                                {
                                    textBox7.Text = textBox7.Text.Remove(CursorIndex - 1, 1);
                                    password = password.Remove(CursorIndex - 1, 1);
                                }
                            }

                            else if (CursorIndex < password.Length)
                            {
                                textBox7.Text = textBox7.Text.Remove(CursorIndex, 1);
                                password = password.Remove(CursorIndex, 1);
                            }
                        }
                        else
                        {
                            int num = length;
                            textBox7.Text = textBox7.Text.Remove(CursorIndex, num);
                            password = password.Remove(CursorIndex, num);
                        }
                    }
                }
                catch
                {
                    // If the caret does not fit password or textBox7, String.Remove throws, and
                    // both are cleared.
                    textBox7.Text = "";
                    password = "";
                }
            }
            else
            {
                // Enter is marked so that KeyPress starts a login.
                if (e.KeyData == Keys.Return)
                {
                    KeyInputState = KeyState.Enter;
                    return;
                }
                // Caps Lock or Shift refreshes the current mode's warning icon from the lock
                // state, and the key itself is not stored.
                if (e.KeyData == Keys.CapsLock || e.KeyData == Keys.ShiftKey)
                {
                    this.KeyInputState = KeyState.InvalidInput;
                    if (Control.IsKeyLocked(Keys.CapsLock))
                    {
                        if (LoginType == 0)
                        {
                            pictureBoxphoneCapsLock.Visible = true;
                        }
                        else
                        {
                            pictureBoxmemberCapsLock.Visible = true;
                        }
                    }
                    else
                    {
                        if (pictureBoxphoneCapsLock.Visible)
                        {
                            if (LoginType == 0)
                            {
                                pictureBoxphoneCapsLock.Visible = false;
                            }
                            else
                            {
                                pictureBoxmemberCapsLock.Visible = false;
                            }
                        }
                    }
                    return;
                }
                // A Shift press is marked as input and records the caret.
                if (e.KeyData == (Keys.ShiftKey | Keys.Shift))
                {
                    if (LoginType == 0)
                    {
                        CursorIndex = textphonepasswordinput.SelectionStart;
                    }
                    else
                    {
                        CursorIndex = textmemberpasswordinput.SelectionStart;
                    }

                    KeyInputState = KeyState.CharOrNum;
                }
                else
                {
                    // With Shift held, or for a key that is not a letter, digit or numpad digit,
                    // the state is InvalidInput. KeyPress still stores the character if it is
                    // alphanumeric or matches its punctuation class.
                    if (e.Shift || (((!((e.KeyCode >= Keys.D0) && (e.KeyCode <= Keys.D9)) && !((e.KeyCode >= Keys.A) && (e.KeyCode <= Keys.Z))) && !((e.KeyCode >= Keys.NumPad0) && (e.KeyCode <= Keys.NumPad9)))))
                    {
                        KeyInputState = KeyState.InvalidInput;
                    }
                    else
                    {
                        if (LoginType == 0)
                        {
                            CursorIndex = textphonepasswordinput.SelectionStart;
                        }
                        else
                        {
                            CursorIndex = textmemberpasswordinput.SelectionStart;
                        }

                        KeyInputState = KeyState.CharOrNum;
                    }

                }
            }
        }





        private void textpasswordinput_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Arrow keys and other operation keys pass through unchanged.
            if (KeyInputState == KeyState.OperationKey)
            {
                e.Handled = false;
                return;
            }
            // After Backspace or Delete, the control character passes through (Handled false), so
            // the box deletes its own star while KeyDown has already trimmed password. A letter or
            // digit arriving in this state is stored like normal input.
            if (KeyInputState == KeyState.Delete)
            {
                e.Handled = false;
                if ((((e.KeyChar >= 'a') && (e.KeyChar <= 'z')) || (((e.KeyChar >= '0') && (e.KeyChar <= '9')) || ((e.KeyChar >= 'A') && (e.KeyChar <= 'Z')))))
                {
                    int selectedLength = 0;
                    if (LoginType == 0)
                    {
                        selectedLength = textphonepasswordinput.SelectionLength;
                    }
                    else
                    {
                        selectedLength = textmemberpasswordinput.SelectionLength;
                    }

                    if (selectedLength != 0)
                    {
                        int selectStart = 0;
                        int selectLength = 0;
                        if (LoginType == 0)
                        {
                            selectStart = textphonepasswordinput.SelectionStart;
                            selectLength = textphonepasswordinput.SelectionLength;
                        }
                        else
                        {
                            selectStart = textmemberpasswordinput.SelectionStart;
                            selectLength = textmemberpasswordinput.SelectionLength;
                        }
                        if (!string.IsNullOrEmpty(password))
                        {
                            password = password.Remove(selectStart, selectLength);
                        }
                        textBox7.Text = password;
                        if (LoginType == 0)
                        {
                            textphonepasswordinput.Text = textphonepasswordinput.Text.Remove(selectStart, selectLength);
                        }
                        else
                        {
                            textmemberpasswordinput.Text = textmemberpasswordinput.Text.Remove(selectStart, selectLength);
                        }

                    }
                    // For example "ab" plus 'c' gives "abc" while the box shows "***". Setting
                    // KeyChar to '*' and Handled to true keeps the box from inserting the real
                    // character; the star is appended by code and the caret moved to the end.
                    this.password = this.password + e.KeyChar.ToString();
                    textBox7.Text = this.password;
                    e.KeyChar = '*';
                    if (LoginType == 0)
                    {
                        textphonepasswordinput.Text = textphonepasswordinput.Text + "*";
                        textphonepasswordinput.SelectionLength = 0;
                        textphonepasswordinput.Select(textphonepasswordinput.TextLength, 0);
                        textphonepasswordinput.ScrollToCaret();
                    }
                    else
                    {
                        textmemberpasswordinput.Text = textmemberpasswordinput.Text + "*";
                        textmemberpasswordinput.SelectionLength = 0;
                        textmemberpasswordinput.Select(textmemberpasswordinput.TextLength, 0);
                        textmemberpasswordinput.ScrollToCaret();
                    }
                    e.Handled = true;
                }
                return;
            }
            // Enter, as classed in KeyDown, runs the same path as clicking the login button.
            if (KeyInputState == KeyState.Enter)
            {
                buttonlogin_MouseUp(null, null);
                return;
            }

            // Letters and digits: any selected stars are first removed from both the box and
            // password, then the character is appended to password and a star to the box. New
            // characters always go at the end, whatever the caret position.
            if ((((e.KeyChar >= 'a') && (e.KeyChar <= 'z')) || (((e.KeyChar >= '0') && (e.KeyChar <= '9')) || ((e.KeyChar >= 'A') && (e.KeyChar <= 'Z')))))
            {
                int selectedLength = 0;
                if (LoginType == 0)
                {
                    selectedLength = textphonepasswordinput.SelectionLength;
                }
                else
                {
                    selectedLength = textmemberpasswordinput.SelectionLength;
                }

                // Removing a selection: with password "abcd" and stars 1 to 2 selected, Remove(1,
                // 2) leaves "ad" and the box "**".
                if (selectedLength != 0)
                {
                    int selectStart = 0;
                    int selectLength = 0;
                    if (LoginType == 0)
                    {
                        selectStart = textphonepasswordinput.SelectionStart;
                        selectLength = textphonepasswordinput.SelectionLength;
                    }
                    else
                    {
                        selectStart = textmemberpasswordinput.SelectionStart;
                        selectLength = textmemberpasswordinput.SelectionLength;
                    }
                    if (!string.IsNullOrEmpty(password))
                    {
                        password = password.Remove(selectStart, selectLength);
                    }
                    textBox7.Text = password;
                    if (LoginType == 0)
                    {
                        textphonepasswordinput.Text = textphonepasswordinput.Text.Remove(selectStart, selectLength);
                    }
                    else
                    {
                        textmemberpasswordinput.Text = textmemberpasswordinput.Text.Remove(selectStart, selectLength);
                    }
                }
                password = password + e.KeyChar.ToString();
                textBox7.Text = password;
                e.KeyChar = '*';
                if (LoginType == 0)
                {
                    textphonepasswordinput.Text = textphonepasswordinput.Text + "*";
                    textphonepasswordinput.SelectionLength = 0;
                    textphonepasswordinput.Select(textphonepasswordinput.TextLength, 0);
                    textphonepasswordinput.ScrollToCaret();
                }
                else
                {
                    textmemberpasswordinput.Text = textmemberpasswordinput.Text + "*";
                    textmemberpasswordinput.SelectionLength = 0;
                    textmemberpasswordinput.Select(textmemberpasswordinput.TextLength, 0);
                    textmemberpasswordinput.ScrollToCaret();
                }
                e.Handled = true;
            }
            else
            {
                // Other characters are stored only if this punctuation class matches them, using
                // the same selection and append steps as letters.
                Regex regex = new Regex(@"[@ ! ` ~ # $ % ^ & * ( ) _  \-  + = { } | \\ ; : ' "" ' , . < > ? / \[ \] ]", RegexOptions.IgnorePatternWhitespace);
                String typedChar = e.KeyChar.ToString();
                if ((System.String.IsNullOrEmpty(typedChar) == false) && regex.IsMatch(typedChar))
                {

                    int selectedLength = 0;
                    if (LoginType == 0)
                    {
                        selectedLength = textphonepasswordinput.SelectionLength;
                    }
                    else
                    {
                        selectedLength = textmemberpasswordinput.SelectionLength;
                    }

                    if (selectedLength != 0)
                    {
                        int selectStart = 0;
                        int selectLength = 0;
                        if (LoginType == 0)
                        {
                            selectStart = textphonepasswordinput.SelectionStart;
                            selectLength = textphonepasswordinput.SelectionLength;
                        }
                        else
                        {
                            selectStart = textmemberpasswordinput.SelectionStart;
                            selectLength = textmemberpasswordinput.SelectionLength;
                        }
                        if (!string.IsNullOrEmpty(password))
                        {
                            password = password.Remove(selectStart, selectLength);
                        }
                        textBox7.Text = password;
                        if (LoginType == 0)
                        {
                            textphonepasswordinput.Text = textphonepasswordinput.Text.Remove(selectStart, selectLength);
                        }
                        else
                        {
                            textmemberpasswordinput.Text = textmemberpasswordinput.Text.Remove(selectStart, selectLength);
                        }
                    }
                    password = password + e.KeyChar.ToString();
                    textBox7.Text = password;
                    e.KeyChar = '*';
                    if (LoginType == 0)
                    {
                        textphonepasswordinput.Text = textphonepasswordinput.Text + "*";
                        textphonepasswordinput.SelectionLength = 0;
                        textphonepasswordinput.Select(textphonepasswordinput.TextLength, 0);
                        textphonepasswordinput.ScrollToCaret();
                    }
                    else
                    {
                        textmemberpasswordinput.Text = textmemberpasswordinput.Text + "*";
                        textmemberpasswordinput.SelectionLength = 0;
                        textmemberpasswordinput.Select(textmemberpasswordinput.TextLength, 0);
                        textmemberpasswordinput.ScrollToCaret();
                    }
                }
                // Every character reaching this branch is marked handled, so the box never inserts
                // one itself, and characters outside the class are dropped.
                e.Handled = true;
            }
        }

        private void textaccountinput_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter (character 13) in an account box runs the same path as clicking the login
            // button.
            if (e.KeyChar == 13)
            {
                buttonlogin_MouseUp(sender, null);
            }


        }
        //加载窗口
        private void phoneInputForm_Load(object sender, EventArgs e)
        {
            // With a tip pending, only the timer is enabled; the lost-focus hooks and the
            // check-box restore below are skipped.
            if (FirstShowtishikuag)
            {
                timer1.Enabled = true;
            }
            else
            {
                // Losing focus from either password box hides the Caps Lock icon.
                textphonepasswordinput.LostFocus += new EventHandler(textpasswordt_LostFocus);
                textmemberpasswordinput.LostFocus += new EventHandler(textpasswordt_LostFocus);
                //自动勾选保存密码
                if (Func.AutoLoginPara1.AutoLoginFlag == "1" || Func.AutoLoginPara1.AutoLoginFlag == "2")
                {
                    // An AutoLoginFlag of "1" or "2" shows the auto-login box checked (status 4)
                    // when the form loads.
                    pictureBoxauto.Image = solnotra.Properties.Resources.dan_xuan_kuang_4;
                    status = 4;
                    buttonlogin.Focus();
                }
            }
        }

        private void pictureBoxrefresh_MouseDown(object sender, MouseEventArgs e)
        {
            // Pressing refresh swaps its image and gives labelregister the pressed colour.
            pictureBoxrefresh.Image = solnotra.Properties.Resources.shua_xin_3;
            labelregister.ForeColor = Color.FromArgb(Convert.ToInt32("1a", 16), Convert.ToInt32("b4", 16), Convert.ToInt32("c1", 16));
        }

        private void pictureBoxrefresh_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            labelregister.ForeColor = Color.FromArgb(Convert.ToInt32("4b", 16), Convert.ToInt32("d3", 16), Convert.ToInt32("dd", 16));
        }

        private void pictureBoxrefresh_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            labelregister.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
        }

        private void pictureBoxrefresh_MouseUp(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            pictureBoxrefresh.Image = solnotra.Properties.Resources.shua_xin_1;
            labelregister.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            // Restarts the service if none is running, counting it as attempt 1.
            if (!Func.StartServiceFlag)
            {
                Func.StartServiceFlag = Service.Startup(Func.connected, Func.authedcallback, Func.messaggecallback, Func.ack, true, Func.ServiceUrl, 1976);
                ConnectCout = 1;
                LastLoginTime = DateTime.Now;
                CurrentState = ShowState.GettingAuthFlag;
            }
            if (!Func.AuthFlag)
            {
                LastLoginTime = DateTime.Now;
                CurrentState = ShowState.GettingAuthFlag;
                panelscansub.BackgroundImage = solnotra.Properties.Resources.er_wei_ma_shi_xiao_2;
                SetShow(false, ShowState.GettingAuthFlag);
            }
            else
            {
                // Already authorised: a fresh QR uuid is requested, the same way as on entering
                // scan mode. Otherwise the view waits at GettingAuthFlag.
                string uuid = Func.GuidTo16String();
                Service.RegisterAckCallBackFun("GetUUID", GetUUID);
                CurrentState = ShowState.GettingQRCode;
                LastLoginTime = DateTime.Now;
                panelscansub.BackgroundImage = solnotra.Properties.Resources.er_wei_ma_shi_xiao_2;
                SetShow(false, ShowState.GettingQRCode);
                string content = "{}";
                byte[] params2 = Encoding.UTF8.GetBytes(content);
                byte[] options = System.Text.Encoding.UTF8.GetBytes("GetUUID");
                Service.Request((int)OMCS.Packets.PacketType.PT_RequestSubpackage, "LoginApp.MemberQRCodeProduceUUID", options, uuid, params2);
            }
        }
        /// <summary>
        /// 账号登录手机号登录回调函数
        /// </summary>
        public void PhoneLoginUIUpdate(string content, string message)
        {
            // Reply to the account-login request, delivered through the "Login" ack. A state of
            // "0" means success: account data is copied into Func, the local data files are
            // created, company modules are refreshed over HTTP, settings are saved and the dialog
            // ends with OK. Any other state shows data.info as a tip and re-enables the button.
            PersonInfo data = new PersonInfo(message);
            if (data.state == "0")
            {
                // Table names for XmlHelper4.CreatChatFile, keyed by the strings "0" to "14".
                // GetUUID builds the same map.
                Dictionary<string, string> pattern = new Dictionary<string, string>();
                pattern.Add("0", Func.robottabelname);
                pattern.Add("1", Func.persontabelname);
                pattern.Add("2", Func.grouptabelname);
                pattern.Add("3", Func.Deletetabelname);
                pattern.Add("4", Func.Emojiabelname);
                pattern.Add("5", Func.MyConcerdCompanyTabelName);
                pattern.Add("6", Func.PersonCompanyInfoTabelName);
                pattern.Add("7", Func.GroupAndPersonInfoTabelName);
                pattern.Add("8", Func.GroupAndCompanyMemberInfo);
                pattern.Add("9", Func.CompanyAddressMemberInfoTabelName);
                pattern.Add("10", Func.UpdatedDataTabel);
                pattern.Add("11", Func.LoginTableName);
                pattern.Add("12", Func.FavoriteExpression);
                pattern.Add("13", Func.LatestNews);
                pattern.Add("14", Func.DeleteOneRecord);

                Func.CopyPersonInfo(data);
                // The saved username is the phone number from the reply, so a later auto-login
                // goes through memberLoginByPhone even after a member-number login.
                Func.AutoLoginPara1.username = Func.PersonInfo.phone;
                Func.AutoLoginPara1.password= Func.PersonInfo.password;
                // Data files live under the user's Personal folder, and CreatChatFile updates
                // Func.database through its ref parameter.
                string Folder = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                XmlHelper4.CreatChatFile(Func.SOLNOTRAExePath,Folder, ref Func.database, pattern, Func.AutoLoginPara1.LastVersion);
                Func.filetemppath = System.IO.Path.Combine(Func.FileRecv, @"tempfile");
                // Func.Mylistitem is created on first use, then filled from the local company
                // table.
                if (Func.Mylistitem == null)
                {
                    Func.Mylistitem = new Func.CloudSearch();
                }
                // 获取我的擅长的公司，过滤出 id
                XmlHelper4.GetMyCommapny(Func.MyConcerdCompanyTabelName, Func.database, ref Func.Mylistitem);


                // The company calls run only when a company id (pubActId) was loaded. If
                // ModuleStatus is not -1, only the role list is posted; if it is -1, the module
                // data is fetched and cached.
                if (!String.IsNullOrEmpty(Func.Mylistitem.pubActId))
                {
                    if (Func.Mylistitem.ModuleStatus != -1)
                    {
                        String addurl = Func.Search + "/webPP/api/getMemRoleList";
                        string jsonParams1 = JsonConvert.SerializeObject(new Dictionary<Object, Object>()
                        {
                            {  "memId",Convert.ToInt32( Func.PersonInfo.memId)},
                            { "ppId",Convert.ToInt32(Func.Mylistitem.pubActId)},
                            { "token",Func.PersonInfo.token},
                            {"solnotraId",Func.PersonInfo.memId }

                        });
                        var result = http.HttpPost(addurl, jsonParams1);
                    }
                    else
                    {
                        // tishiCount stays "-1" unless the FindPayLast reply contains isUse, in
                        // which case its params.isUse value is used.
                        string tishiCount = "-1";
                        String addurl = Func.Search + "/webPP/api/cloud/module/FindPayLast";
                        Dictionary<Object, Object> PostValue = new Dictionary<Object, Object>();
                        PostValue.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                        PostValue.Add("ppId", Func.Mylistitem.pubActId);
                        PostValue.Add("token", Func.PersonInfo.token);
                        string jsonParams1 = JsonConvert.SerializeObject(PostValue);
                        var resultString1 = http.HttpPost(addurl, jsonParams1);
                        // An empty reply, or one containing 需要登录, leaves ModuleStatus at -1 and
                        // skips the rest of the chain. The same test follows every later request.
                        if (string.IsNullOrEmpty(resultString1))
                        {
                            Func.Mylistitem.ModuleStatus = -1;
                        }
                        else
                        {
                            if (!resultString1.Contains("需要登录"))
                            {
                                if (resultString1.Contains("isUse"))
                                {
                                    // The params object is turned into a string and parsed again
                                    // to read isUse.
                                    resultString1 = JObject.Parse(resultString1)["params"].ToString();
                                    tishiCount = JObject.Parse(resultString1)["isUse"].ToString();
                                }
                                String addurl1 = Func.Search + "/webPP/api/getMemRoleList";
                                PostValue.Clear();
                                PostValue.Add("memId", Convert.ToInt32(data.memId));
                                PostValue.Add("ppId", Convert.ToInt32(Func.Mylistitem.pubActId));
                                PostValue.Add("token", data.token);
                                PostValue.Add("solnotraId", Func.PersonInfo.memId);
                                jsonParams1 = JsonConvert.SerializeObject(PostValue);
                                resultString1 = http.HttpPost(addurl1, jsonParams1);
                                if (string.IsNullOrEmpty(resultString1))
                                {
                                    Func.Mylistitem.ModuleStatus = -1;
                                }
                                else if (!resultString1.Contains("需要登录"))
                                {
                                    // Only a role-list state of "0" continues to the module list.
                                    if (JObject.Parse(resultString1)["state"].ToString() == "0")
                                    {
                                        // 获取模块信息更新到数据库进行缓存
                                        String getmoduleurl = Func.Search + "/webPP/module/selectModuleList";
                                        PostValue.Clear();
                                        PostValue.Add("memId", Convert.ToInt32(data.memId));
                                        PostValue.Add("ppId", Convert.ToInt32(Func.Mylistitem.pubActId));
                                        PostValue.Add("token", data.token);
                                        PostValue.Add("solnotraId", data.memId);
                                        jsonParams1 = JsonConvert.SerializeObject(PostValue);
                                        var resultString2 = http.HttpPost(getmoduleurl, jsonParams1);
                                        if (string.IsNullOrEmpty(resultString2))
                                        {
                                            Func.Mylistitem.ModuleStatus = -1;
                                        }
                                        else if (resultString2.Contains("需要登录"))
                                        {
                                            Func.Mylistitem.ModuleStatus = -1;
                                        }
                                        else
                                        {
                                            // Module is rebuilt from the reply. ModuleStatus
                                            // becomes 0 when there are no modules and 2 otherwise,
                                            // and the entries are sorted by order_id and each
                                            // copied through the ModuleResult constructor.
                                            if (Func.Mylistitem.Module != null)
                                            {
                                                Func.Mylistitem.Module.Clear();
                                            }
                                            else
                                            {
                                                Func.Mylistitem.Module = new List<Func.ModuleResult>();
                                            }
                                            Func.Mylistitem.Module.Clear();
                                            List<Func.ModuleResult> ret = new List<Func.ModuleResult>();
                                            ret = Func.InitModuleResult(resultString2, "", false);//根据返回值初始化当前查询的页面模块
                                            if (ret.Count == 0)
                                            {
                                                Func.Mylistitem.ModuleStatus = 0;
                                            }
                                            else
                                            {
                                                Func.Mylistitem.ModuleStatus = 2;

                                                if (ret != null && ret.Count > 0)
                                                {
                                                    ret = ret.OrderBy(item1 => item1.order_id).ToList();
                                                }
                                            }
                                            for (int index = 0; index < ret.Count; index++)
                                            {
                                                Func.ModuleResult info = new Func.ModuleResult(ret[index]);
                                                Func.Mylistitem.Module.Add(info);
                                            }
                                        }
                                        // 远程桌面模块重组
                                        String addurl2 = Func.Search + "/mtc/tMtcMaterial/getPage2";
                                        // Asks for the first page of 20 materials with usages 0
                                        // and accessType 2. Any entry turns on
                                        // EnableYuanChengTioshi and provides the first entry's
                                        // shortCode.
                                        PostValue.Clear();
                                        PostValue.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                                        PostValue.Add("ppId", Convert.ToInt32(Func.Mylistitem.pubActId));
                                        PostValue.Add("token", Func.PersonInfo.token);
                                        PostValue.Add("usages", 0);
                                        PostValue.Add("accessType", 2);
                                        PostValue.Add("page", 1);
                                        PostValue.Add("pageSize",20);
                                        jsonParams1 = JsonConvert.SerializeObject(PostValue);
                                        resultString1 = http.HttpPost(addurl2, jsonParams1);
                                        if (string.IsNullOrEmpty(resultString1))
                                        {
                                            Func.Mylistitem.ModuleStatus = -1;
                                        }
                                        else if (resultString1.Contains("需要登录"))
                                        {
                                            Func.Mylistitem.ModuleStatus = -1;
                                        }
                                        else
                                        {
                                            DeviceResponseInfo jo = JsonConvert.DeserializeObject<DeviceResponseInfo>(resultString1);
                                            string shortname = "";
                                            if(jo!=null&& jo.@params!=null&&jo.@params.pageInfo != null && jo.@params.pageInfo.list != null && jo.@params.pageInfo.list.Length>0)
                                            {
                                                Func.Mylistitem.EnableYuanChengTioshi = true;
                                                shortname = jo.@params.pageInfo.list[0].shortCode;
                                                
                                            }
                                            // UpdateModule stores the module list, the flag,
                                            // tishiCount and shortname for this company in the
                                            // local database.
                                            XmlHelper4.UpdateModule(Func.MyConcerdCompanyTabelName, Func.database, Func.Mylistitem.pubActId, Func.Mylistitem.Module, Func.Mylistitem.EnableYuanChengTioshi, tishiCount, shortname);
                                        }

                                    }
                                }
                            }

                        }

                    }
                }

                string tempvalue = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() + ".5";
                XmlHelper.SetAutoLoginFlag(Func.SettingTablename,Func.databasecfg,Func.AutoLoginPara1, tempvalue);
                // Records this account's memId and phone in the settings table.
                XmlHelper.SetHaveLogin(Func.SettingTablename,Func.databasecfg,Func.PersonInfo.memId, Func.PersonInfo.phone);
                // This runs inside a Service callback, so the timer and DialogResult are set
                // through Invoke. Setting DialogResult on a form shown with ShowDialog ends the
                // dialog.
                this.Invoke(new EventHandler(delegate
                {
                    timer1.Enabled = false;
                    this.DialogResult = DialogResult.OK;
                }));
                CurrentState = ShowState.LoginSuccess;
            }
            else
            {
                // Failure: stop the timer, restore the inputs, stop the logo animation and show
                // the server's info text.
                this.Invoke(new EventHandler(delegate
                {
                    timer1.Enabled = false;
                    SetShow(false, ShowState.Init);
                    autologinflagstate = AutoLoginFlagState.NoAutoLogin;
                    ShowTiShiKuang(data.info);
                    buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                    EnableFlag = true;
                }));
            }
            
        }
        public void GetUUID(string content, string messsage)//获取二维码回调函数
        {
            // Handles two acks: "GetUUID" carries the new QR uuid, and "PollingByUUID" carries the
            // scan status; this method registers itself for the second after the first reply.
            // Replies whose info is not 成功 are ignored here, and the timer's timeouts then move
            // the state on.
            if (content == "GetUUID")
            {
                JObject o = JObject.Parse(messsage);
                if (JObject.Parse(messsage)["info"].ToString() == "成功")
                {
                    JObject o2 = JObject.Parse(o["params"].ToString());
                    // currentuuid is kept for the polling requests. The QR code encodes a fixed
                    // URL with this uuid and type=QRLogin appended.
                    currentuuid = o2["uuid"].ToString();
                    string url = "http://a.app.qq.com/o/simple.jsp?pkgname=com.intelligent.robot" + "&uuid=" + currentuuid + "&type=QRLogin";
                    // bp is null if encoding failed.
                    Bitmap bp = GetDimensionalCode(url);
                    LastLoginTime = DateTime.Now;
                    // LastLoginTime restarts here, so the 250-second expiry counts from the moment
                    // the code is shown.
                    Service.RegisterAckCallBackFun("PollingByUUID", GetUUID);
                    CurrentState = ShowState.WaitingForTheScan;

                    // The background and spinner change on the UI thread, because the callback may
                    // arrive on another thread.
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new EventHandler(
                                    delegate
                                    {
                                        panelscansub.BackgroundImage = bp;
                                        loadingCircle1.Visible = false;
                                        loadingCircle1.Active = false;
                                        labelscancodetishi1.Visible = false;
                                    }));
                    }
                    else
                    {
                        panelscansub.BackgroundImage = bp;
                        loadingCircle1.Visible = false;
                        loadingCircle1.Active = false;
                        labelscancodetishi1.Visible = false;
                    }
                }
            }
            // A poll reply for the uuid sent by timer1_Tick.
            if (content == "PollingByUUID")
            {
                JObject o = JObject.Parse(messsage);
                if (JObject.Parse(messsage)["info"].ToString() == "成功")
                {
                    // A successful poll means the code was scanned. The logging-in view appears
                    // and the 30-second limit in the timer starts.
                    LastLoginTime = DateTime.Now;
                    SetShow(false, ShowState.ShowLoadLogining);
                    CurrentState = ShowState.ShowLoadLogining;
                    // PersonInfo is built from this reply with its second argument set to true.
                    PersonInfo data = new PersonInfo(messsage, true);
                    if (data.state == "0")
                    {
                        Dictionary<string, string> pattern = new Dictionary<string, string>();
                        pattern.Add("0", Func.robottabelname);
                        pattern.Add("1", Func.persontabelname);
                        pattern.Add("2", Func.grouptabelname);
                        pattern.Add("3", Func.Deletetabelname);
                        pattern.Add("4", Func.Emojiabelname);
                        pattern.Add("5", Func.MyConcerdCompanyTabelName);
                        pattern.Add("6", Func.PersonCompanyInfoTabelName);
                        pattern.Add("7", Func.GroupAndPersonInfoTabelName);
                        pattern.Add("8", Func.GroupAndCompanyMemberInfo);
                        pattern.Add("9", Func.CompanyAddressMemberInfoTabelName);
                        pattern.Add("10", Func.UpdatedDataTabel);
                        pattern.Add("11", Func.LoginTableName);
                        pattern.Add("12", Func.FavoriteExpression);
                        pattern.Add("13", Func.LatestNews);
                        pattern.Add("14", Func.DeleteOneRecord);

                        // Same post-login steps as PhoneLoginUIUpdate, except that the password
                        // comes from the poll reply, the settings are saved before the data files,
                        // and the module refresh runs only when ModuleStatus is -1.
                        Func.CopyPersonInfo(data);
                        Func.CopyPersonInfo(data);
                        Func.PersonInfo.password = data.password;
                        Func.AutoLoginPara1.username = Func.PersonInfo.phone;
                        Func.AutoLoginPara1.password = Func.PersonInfo.password;
                        string tempvalue = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() + ".5";
                        XmlHelper.SetAutoLoginFlag(Func.SettingTablename,Func.databasecfg,Func.AutoLoginPara1, tempvalue);
                        string Folder = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                        XmlHelper4.CreatChatFile(Func.SOLNOTRAExePath,Folder, ref Func.database, pattern, Func.AutoLoginPara1.LastVersion);
                        Func.filetemppath = System.IO.Path.Combine(Func.FileRecv, @"tempfile");
                        if (Func.Mylistitem == null)
                        {
                            Func.Mylistitem = new Func.CloudSearch();
                        }
                        // 获取我的擅长的公司，过滤出 id
                        XmlHelper4.GetMyCommapny(Func.MyConcerdCompanyTabelName, Func.database, ref Func.Mylistitem);
                        // Runs only for a loaded company whose ModuleStatus is -1.
                        if (!String.IsNullOrEmpty(Func.Mylistitem.pubActId) && Func.Mylistitem.ModuleStatus == -1)
                        {
                            string tishiCount = "-1";
                            String addurl = Func.Search + "/webPP/api/cloud/module/FindPayLast";
                            Dictionary<Object, Object> PostValue = new Dictionary<Object, Object>();
                            PostValue.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                            PostValue.Add("ppId", Func.Mylistitem.pubActId);
                            PostValue.Add("token", Func.PersonInfo.token);
                            string jsonParams1 = JsonConvert.SerializeObject(PostValue);
                            var resultString1 = http.HttpPost(addurl, jsonParams1);
                            if (string.IsNullOrEmpty(resultString1))
                            {
                                Func.Mylistitem.ModuleStatus = -1;
                            }
                            else
                            {
                                if (!resultString1.Contains("需要登录"))
                                {
                                    if (resultString1.Contains("isUse"))
                                    {
                                        resultString1 = JObject.Parse(resultString1)["params"].ToString();
                                        tishiCount = JObject.Parse(resultString1)["isUse"].ToString();
                                    }
                                    String addurl1 = Func.Search + "/webPP/api/getMemRoleList";
                                    PostValue.Clear();
                                    PostValue.Add("memId", Convert.ToInt32(data.memId));
                                    PostValue.Add("ppId", Convert.ToInt32(Func.Mylistitem.pubActId));
                                    PostValue.Add("token", data.token);
                                    PostValue.Add("solnotraId", Func.PersonInfo.memId);
                                    jsonParams1 = JsonConvert.SerializeObject(PostValue);
                                    resultString1 = http.HttpPost(addurl1, jsonParams1);
                                    if (string.IsNullOrEmpty(resultString1))
                                    {
                                        Func.Mylistitem.ModuleStatus = -1;
                                    }
                                    else if (!resultString1.Contains("需要登录"))
                                    {
                                        if (JObject.Parse(resultString1)["state"].ToString() == "0")
                                        {
                                            // 获取模块信息更新到数据库进行缓存
                                            String getmoduleurl = Func.Search + "/webPP/module/selectModuleList";
                                            PostValue.Clear();
                                            PostValue.Add("memId", Convert.ToInt32(data.memId));
                                            PostValue.Add("ppId", Convert.ToInt32(Func.Mylistitem.pubActId));
                                            PostValue.Add("token", data.token);
                                            PostValue.Add("solnotraId", data.memId);
                                            jsonParams1 = JsonConvert.SerializeObject(PostValue);
                                            var resultString2 = http.HttpPost(getmoduleurl, jsonParams1);
                                            if (string.IsNullOrEmpty(resultString2))
                                            {
                                                Func.Mylistitem.ModuleStatus = -1;
                                            }
                                            else if (resultString2.Contains("需要登录"))
                                            {
                                                Func.Mylistitem.ModuleStatus = -1;
                                            }
                                            else
                                            {
                                                if (Func.Mylistitem.Module != null)
                                                {
                                                    Func.Mylistitem.Module.Clear();
                                                }
                                                else
                                                {
                                                    Func.Mylistitem.Module = new List<Func.ModuleResult>();
                                                }
                                                List<Func.ModuleResult> ret = new List<Func.ModuleResult>();
                                                ret = Func.InitModuleResult(resultString2, "", false);//根据返回值初始化当前查询的页面模块
                                                if (ret.Count == 0)
                                                {
                                                    Func.Mylistitem.ModuleStatus = 0;
                                                }
                                                else
                                                {
                                                    Func.Mylistitem.ModuleStatus = 2;

                                                    if (ret != null && ret.Count > 0)
                                                    {
                                                        ret = ret.OrderBy(item1 => item1.order_id).ToList();
                                                    }
                                                }
                                                for (int index = 0; index < ret.Count; index++)
                                                {
                                                    Func.ModuleResult info = new Func.ModuleResult(ret[index]);
                                                    Func.Mylistitem.Module.Add(info);
                                                }
                                                // 远程桌面模块重组
                                                String addurl2 = Func.Search + "/mtc/tMtcMaterial/getListByParam2";
                                                // Here the materials come from getListByParam2, with
                                                // no paging fields.
                                                PostValue.Clear();
                                                PostValue.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                                                PostValue.Add("ppId", Convert.ToInt32(Func.Mylistitem.pubActId));
                                                PostValue.Add("token", Func.PersonInfo.token);
                                                PostValue.Add("usages", 0);
                                                PostValue.Add("accessType", 2);
                                                jsonParams1 = JsonConvert.SerializeObject(PostValue);
                                                resultString1 = http.HttpPost(addurl2, jsonParams1);
                                                
                                                if (string.IsNullOrEmpty(resultString1))
                                                {
                                                    Func.Mylistitem.ModuleStatus = -1;
                                                }
                                                else if (resultString1.Contains("需要登录"))
                                                {
                                                    Func.Mylistitem.ModuleStatus = -1;
                                                }
                                                else
                                                {
                                                    DeviceResponseInfo jo = JsonConvert.DeserializeObject<DeviceResponseInfo>(resultString1);
                                                    string shortname = "";
                                                    if (jo != null && jo.@params != null && jo.@params.pageInfo != null && jo.@params.pageInfo.list!=null&& jo.@params.pageInfo.list.Length>0)
                                                    {
                                                        Func.Mylistitem.EnableYuanChengTioshi = true;
                                                        shortname = jo.@params.pageInfo.list[0].shortCode;
                                                    }
                                                    XmlHelper4.UpdateModule(Func.MyConcerdCompanyTabelName, Func.database, Func.Mylistitem.pubActId, Func.Mylistitem.Module, Func.Mylistitem.EnableYuanChengTioshi, tishiCount,shortname);
                                                }
                                            }
                                        }
                                    }
                                }

                            }

                        }

                        CurrentState = ShowState.Init;
                        // Cancelling the "Login" ack stops any account-login reply from reaching
                        // PhoneLoginUIUpdate after the scan login has finished.
                        Service.CancelAckCallBackFun("Login");

                        CurrentState = ShowState.LoginSuccess;
                        // Hides the window, stops the timer, records the login and ends the
                        // dialog, all on the UI thread.
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new EventHandler(
                                delegate
                                {
                                    this.Hide();
                                    timer1.Enabled = false;
                                    XmlHelper.SetHaveLogin(Func.SettingTablename, Func.databasecfg, Func.PersonInfo.memId, Func.PersonInfo.phone);
                                    this.DialogResult = DialogResult.OK;
                                }));
                        }
                        else
                        {
                            this.Hide();
                            timer1.Enabled = false;
                            XmlHelper.SetHaveLogin(Func.SettingTablename, Func.databasecfg, Func.PersonInfo.memId, Func.PersonInfo.phone);
                            this.DialogResult = DialogResult.OK;
                        }

                       
                    }
                    else
                    {
                        // Failure: the scan view is reset, the server's info is shown and the
                        // timer stops.
                        SetShow(false, ShowState.Init);
                        CurrentState = ShowState.Init;
                        ShowTiShiKuang(data.info);
                        timer1.Enabled = false;
                    }
                }
            }
        }
        public void SetTimerEnabled(bool enabled)
        {
            // Lets code outside this form start or stop timer1.
            timer1.Enabled = enabled;
        }

        private void labelsacanregister_MouseEnter(object sender, EventArgs e)
        {
            // Hovering the scan register link recolours labelregister and shows the hand cursor.
            this.Cursor = Cursors.Hand;
            labelregister.ForeColor = Color.FromArgb(Convert.ToInt32("4b", 16), Convert.ToInt32("d3", 16), Convert.ToInt32("dd", 16));
        }

        private void labelsacanregister_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            labelregister.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
        }

        private void labelsacanregister_MouseClick(object sender, MouseEventArgs e)
        {
            // Opens registration the same way as register_MouseClick.
            Point pos = new Point(this.Left, this.Top);
            Register3 FormRegister = new Register3(this, pos);
            this.Hide();
            FormRegister.ShowDialog();
        }

        #endregion

        #region 枚举
        /// <summary>
        /// 光标的状态
        /// </summary>
        enum KeyState
        {
            CombinationKey,//组合键
            OperationKey,//左移右移
            CharOrNum,//字母数字
            InvalidInput,//无效输入
            CapsLock,//大小写锁
            Enter,//回车
            Delete,//删除
        }

        enum AutoLoginFlagState
        {
            /// <summary>
            /// Down, FixedDown and FixedAnamation are the three steps AnimationSimulation moves
            /// through; NoAutoLogin leaves the logo alone.
            /// </summary>
            AutoLogin,
            NoAutoLogin,
            Down,
            FixedDown,
            FixedAnamation,
        }
        /// <summary>
        /// 二维码界面状态
        /// </summary>
        enum ShowState
        {
            Init,//初始化界面
            GettingAuthFlag,//获取授权标志,
            GettingQRCode,//正在获取二维码
            GetQRCodeFailed,//获取二维码失败
            WaitingForTheScan,//等待扫码
            QRCodeInvalid,//二维码失效
            ShowLoadLogining,//扫码成功后，处于正在登录界面
            AccountInit,//进入账号登录界面
            WaitForSendRequest,//账号登录时 等待发送登录请求
            AccountLogining,//账号正在登录
            AccountLoginFailed,//账号登录失败
            LoginSuccess,//登录成功
        }
        #endregion
    }
}
