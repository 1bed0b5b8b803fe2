using System;
using System.Reflection;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Data;
using System.Net.Sockets;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ThoughtWorks.QRCode.Codec;
using System.Text.RegularExpressions;
using solnotra.Model;

namespace solnotra
{
    public partial class SolnotraLoginNew : CCWin.SkinMain
    {
        #region 全局变量

        /// <summary>
        /// Stage of the logo animation that AnimationSimulation advances: Down moves the logo,
        /// FixedDown swaps in the larger animated image, FixedAnamation waits for the 30-second
        /// timeout, and NoAutoLogin stops all of it. A login start (the auto-login path in the
        /// constructor or buttonlogin_MouseUp) sets Down. Failures, and ShowTiShiKuang while the
        /// saved auto-login flag is "1", set NoAutoLogin.
        /// </summary>
        AutoLoginFlagState autologinflagstate = AutoLoginFlagState.NoAutoLogin;
        /// <summary>
        /// Worker thread running QueryThread. Only the parameterless constructor creates and starts
        /// it, and its loop ends only when Enable becomes false.
        /// </summary>
        private Thread ThreadRealFresh;
        /// <summary>
        /// Kept equal to timer1.Enabled at each point where SetTimerEnabled, phoneInputForm_Load,
        /// the constructor or SetControlVisible switches timer1.
        /// </summary>
        private bool timerEnabled;
        /// <summary>
        /// Capacity in characters of the buffer handed to SHGetFolderPath, matching the classic
        /// Windows path length limit.
        /// </summary>
        private const int MAX_PATH = 260;
        /// <summary>
        /// Shell folder id for the desktop shared by all users, passed to SHGetFolderPath in
        /// GetAllUsersDesktopFolderPath.
        /// </summary>
        private const int CSIDL_COMMON_DESKTOPDIRECTORY = 0x0019;
        /// <summary>
        /// 是否可用可登录
        /// </summary>
        public bool Enable = true;
        /// <summary>
        /// 光标的位置
        /// </summary>
        private int CursorIndex = 0;       
        /// <summary>
        /// 按键状态
        /// </summary>
        KeyState KeyInputState = KeyState.InvalidInput;
        /// <summary>
        /// 初始显示提示框
        /// </summary>
        private bool FirstShowtishikuang = false;
        /// <summary>
        /// 是否自动登录
        /// </summary>
        private bool AutoLogin = false;
        /// <summary>
        /// Text for the one-time prompt requested by the three-argument constructor; QueryThread
        /// shows it on its first active pass while FirstShowtishikuang is set.
        /// </summary>
        private string message = "";
        /// <summary>
        /// The real password typed so far. The visible box only holds '*' characters, so the
        /// KeyPress and KeyDown handlers keep this string in step with every insertion and
        /// deletion, and the TextChanged and account-box handlers reset it to empty. QueryThread
        /// sends it as the "pwd" field of an account login.
        /// </summary>
        private string password = "";
        private DateTime LastShowTiShi = DateTime.Now;//上次显示提示框的时间
        /// <summary>
        /// Drop-down list window that the form's MouseDown handler closes and clears whenever it is
        /// set.
        /// </summary>
        private ComboxPanel ComboxPanelList = null; //上次显示列表信息框

        /// <summary>
        /// Palette for the input boxes. The handlers use ColorPanelStatus1 for an idle box,
        /// ColorPanelStatus2 for the mouse over an unfocused box and ColorPanelStatus3 for a
        /// focused or clicked box, with the ColorFontStatus values for the text.
        /// </summary>
        private solnotra.SearchCompany.ColourStatus Colorstatus = null; //颜色类
        /// <summary>
        /// Whether the login button accepts a click. The TextChanged handlers set it true only when
        /// both the account box and the password box hold text without the "请输入" placeholder;
        /// sending a request clears it, and failures or timeouts set it true again.
        /// buttonlogin_MouseUp returns at once while it is false, and the hover colors change only
        /// while it is true.
        /// </summary>
        private bool EnableFlag = false;//是否可以登录
        /// <summary>
        /// Current mode: 0 phone and password, 1 member id and password, 2 QR scan.
        /// SetControlVisible shows the matching panel, and QueryThread picks the request to send
        /// from it. It starts at 0.
        /// </summary>
        private int LoginType = 0;
        /// <summary>
        /// Account mode (0 or 1) restored by labelzhanghao_MouseClick when leaving QR mode;
        /// saoma_MouseClick saves the mode before switching, and labeldzrlogion_MouseClick updates
        /// it on each toggle.
        /// </summary>
        private int lastlogintype;
        /// <summary>
        /// Number of Service.Startup attempts in the current try. QueryThread starts the service
        /// again while it is below 3, reports a timeout when it reaches 3 and then moves it to 4 so
        /// the message appears once. User actions reset it to 0, and each direct Startup call
        /// outside QueryThread sets it to 1.
        /// </summary>
        private int ConnectCout;
        /// <summary>
        /// Image state of the auto-login checkbox: 1 unchecked, 2 unchecked under the mouse, 3
        /// unchecked with the button held or just unchecked by a click, 4 checked, 5 checked under
        /// the mouse, 6 checked with the button held. The four pictureBoxauto handlers move between
        /// these, and phoneInputForm_Load sets 4 when the saved flag is "1" or "2".
        /// </summary>
        int status = 1;
        /// <summary>
        /// Virtual-key code of Caps Lock, passed to GetKeyState.
        /// </summary>
        const byte VK_CAPITAL = 0x14;   //Caps Lock键

        /// <summary>
        /// Win32 call that writes the path of the requested special folder into lpszPath.
        /// </summary>
        [DllImport("shfolder.dll", CharSet = CharSet.Auto)]
        private static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, int dwFlags, StringBuilder lpszPath);

        /// <summary>
        /// Win32 key state: for a toggle key such as Caps Lock the low bit is set while the toggle
        /// is on and the high bit while the key is held, so a nonzero result covers either case.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern short GetKeyState(int vKey);

        /// <summary>
        /// UUID the server issued for the QR code now on screen. GetUUID stores it and builds the
        /// code from it, and QueryThread sends it in every polling request.
        /// </summary>
        string currentuuid = "";
        /// <summary>
        /// 16-character id from Func.GuidTo16String, made once per constructor and passed to
        /// Service.Request with each account login request. The QR-code requests use a separately
        /// generated local value instead.
        /// </summary>
        string UUID = "";
        /// <summary>
        /// Reference time for every timeout and retry delay in QueryThread and AnimationSimulation;
        /// it is reset whenever a request is sent, the service is restarted or the flow changes
        /// state.
        /// </summary>
        DateTime LastLoginTime = DateTime.Now;//最后一次

        /// <summary>
        /// State read by QueryThread on every pass and written from the UI thread, the worker and
        /// the reply callbacks. The QR flow uses GettingAuthFlag through ShowLoadLogining, account
        /// logins use WaitForSendRequest, AccountLogining and AccountLoginFailed, and Init and
        /// LoginSuccess serve both.
        /// </summary>
        ShowState CurrentState;//显示状态
        #endregion

        #region 功能函数
        /// <summary>
        /// 动画效果仿真
        /// </summary>
        private void AnimationSimulation()
        {
            // Called on the UI thread from QueryThread about once per pass while an account login
            // waits. Each call moves the logo 5 pixels down while the new Y stays below 135: from
            // the start at Y 92 the steps run 97, 102, … up to 132, and the next step to 137 takes
            // the else branch.
            if (autologinflagstate == AutoLoginFlagState.Down || autologinflagstate == AutoLoginFlagState.FixedDown || autologinflagstate == AutoLoginFlagState.FixedAnamation)
            {
                int top = pictureBoxlogo.Location.Y + 5;
                if (top < 135)
                {
                    pictureBoxlogo.Location = new Point(pictureBoxlogo.Location.X, top);
                    autologinflagstate = AutoLoginFlagState.Down;
                }
                else
                {
                    // The first call past the limit still applies the move to Y 137, then switches
                    // to FixedDown so the following call swaps the image.
                    if (autologinflagstate == AutoLoginFlagState.Down)
                    {
                        pictureBoxlogo.Location = new Point(pictureBoxlogo.Location.X, top);
                        autologinflagstate = AutoLoginFlagState.FixedDown;
                    }
                    else if (autologinflagstate == AutoLoginFlagState.FixedDown)
                    {
                        // Replaces the 76×76 logo with a 100×100 stretched animated picture at
                        // (131, 135); the state then stays FixedAnamation and later calls only
                        // check the timeout.
                        pictureBoxlogo.Size = new Size(100, 100);
                        pictureBoxlogo.SizeMode = PictureBoxSizeMode.StretchImage;
                        pictureBoxlogo.Location = new Point(131, 135);
                        pictureBoxlogo.Image = global::solnotra.Properties.Resources.deng_lu_tou_xiang_dong_hua130x130;
                        autologinflagstate = AutoLoginFlagState.FixedAnamation;
                    }
                    else if (autologinflagstate == AutoLoginFlagState.FixedAnamation)
                    {
                        // Thirty seconds after LastLoginTime the wait is abandoned: a prompt
                        // appears, the button is enabled again, and NoAutoLogin makes later calls
                        // do nothing. SetShow with false restores the input controls of the
                        // current mode.
                        TimeSpan ts = DateTime.Now - LastLoginTime;
                        if (ts.TotalSeconds > 30)
                        {
                            string title = "登录超时，请检查您的网络或者本机防火墙设置";
                            ShowTiShiKuang(title);
                            EnableFlag = true;
                            autologinflagstate = AutoLoginFlagState.NoAutoLogin;
                            SetShow(false, ShowState.Init);
                            buttonlogin.Content = "登    录";
                            // The hex parts 1e, c9 and d5 give RGB (30, 201, 213), the enabled
                            // button color used throughout this class; the disabled look uses cc
                            // gray, RGB (204, 204, 204).
                            buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 线程监守方法
        /// </summary>
        private void QueryThread()
        {
            // Any exception in a pass is caught at the bottom and ignored, so one failed pass does
            // not end the worker.
            while (Enable)
            {
                try
                {
                    // timer1.Enabled is the run switch: when it is off the worker sleeps 500 ms
                    // per pass, and when it is on the passes follow one another without a sleep.
                    if (timer1.Enabled == true)
                    {
                        //监控是否为重复登陆
                        Process[] myProcessesByName = Process.GetProcessesByName("SOLNOTRA");
                        // A second SOLNOTRA process may already be signed in with the saved
                        // auto-login user. In that case the account flow is reset to its idle form
                        // and the login button re-enabled. When the user is not signed in
                        // elsewhere, EnableFlag stays false and the pass goes on. The check runs
                        // only while a request waits to be sent.
                        if (CurrentState == ShowState.WaitForSendRequest && null != myProcessesByName && myProcessesByName.Length > 1)
                        {
                            string username = Func.AutoLoginPara1.username;
                            if (true == Func.GetIfLogin(0, username))
                            {
                                AutoLogin = false;
                                CurrentState = ShowState.AccountLoginFailed;
                                string title = "您已经登录" + Func.AutoLoginPara1.username + "，不能重复登录";
                                ShowTiShiKuang(title);
                                EnableFlag = true;
                                SetShow(false, ShowState.Init);
                                buttonlogin.Content = "登    录";
                                buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                                // The state is now AccountLoginFailed, so the duplicate check does
                                // not repeat on the next pass; continue skips the rest of this
                                // pass.
                                continue;
                            }
                            else
                            {
                                EnableFlag = false;
                            }
                        }
                        //显示提示框
                        if (FirstShowtishikuang)
                        {
                            // One-time prompt from the three-argument constructor. It is 240
                            // pixels wide instead of the 186 used by ShowTiShiKuang, and clearing
                            // the flag keeps it from showing again.
                            LastShowTiShi = DateTime.Now;
                            TiShikuag tishiform = new TiShikuag();
                            tishiform.Size = new System.Drawing.Size(240, 34);
                            tishiform.SetTitle(message);
                            tishiform.StartPosition = FormStartPosition.Manual;
                            // Centred over the form and 14 pixels above the button's offset: on a
                            // 372-pixel form the 240-pixel prompt sits at Left + 66, and with the
                            // button at Y 293 its top is Top + 279.
                            tishiform.Location = new Point(this.Left + (this.Width - tishiform.Width) / 2, this.Top + buttonlogin.Location.Y - 14);
                            tishiform.TopMost = true;
                            tishiform.Show();
                            FirstShowtishikuang = false;
                            continue;
                        }
                        // Timeout text collected in the unauthenticated branch below; it is shown
                        // near the end of that branch, and only in states that are waiting on a
                        // request.
                        string ms = "";
                        // Until OnAuthed sets Func.AuthFlag, this branch handles connecting and
                        // retrying and always ends with continue, so no login or QR request is
                        // sent before authentication.
                        if (Func.AuthFlag == false)
                        {
                            if (Func.StartServiceFlag == false)
                            {
                                // Func.CurrentNetworkStatus is refreshed every 500 ms by
                                // timerchecknetwork_Tick on the UI thread.
                                if (Func.CurrentNetworkStatus == true)
                                {
                                    // Three start attempts have been used. An account login still
                                    // waiting gets the timeout text and ConnectCout moves to 4, so
                                    // the text is produced only once; QR mode shows the network
                                    // error inside the code panel.
                                    if (ConnectCout == 3)
                                    {
                                        if (LoginType == 0 || LoginType == 1)
                                        {
                                            if (CurrentState == ShowState.WaitForSendRequest)////超时消息提示
                                            {
                                                ms = "登录超时，请检查您的网络或者本机防火墙设置";
                                                ConnectCout++;
                                            }
                                        }
                                        if (LoginType == 2)
                                        {
                                            labelscancodetishi1.Text = "网络连接异常";
                                            loadingCircle1.Active = false;
                                            loadingCircle1.Visible = false;
                                            // Centres the label in the 178-pixel square panel; at
                                            // its designer size of 135×20 it lands at ((178 − 135)
                                            // / 2, (178 − 20) / 2) = (21, 79).
                                            labelscancodetishi1.Location = new Point((panelscansub.Width - labelscancodetishi1.Width) / 2, (panelscansub.Height - labelscancodetishi1.Height) / 2);
                                            labelscancodetishi1.Visible = true;
                                        }

                                    }
                                    else if (ConnectCout < 3)
                                    {
                                        // Fewer than three attempts: start the service again once
                                        // more than 3 seconds have passed since the last attempt.
                                        // After a button click resets the count to 0, attempts
                                        // happen roughly 3, 6 and 9 seconds later, bringing the
                                        // count to 3.
                                        TimeSpan ts = DateTime.Now.Subtract(LastLoginTime);
                                        if (ts.TotalSeconds > 3)
                                        {
                                            // Same arguments as the constructor's first start; the
                                            // return value becomes the new StartServiceFlag, so a
                                            // failed start is retried by this same branch.
                                            Func.StartServiceFlag = Service.Startup(Func.connected, Func.authedcallback, Func.messaggecallback, Func.ack, true, Func.ServiceUrl, 1976);
                                            LastLoginTime = System.DateTime.Now;
                                            ConnectCout++;
                                        }

                                    }
                                }
                                else
                                {
                                    // Network down: an account login waiting to be sent gets the
                                    // timeout text after 5 seconds, and QR mode shows the network
                                    // error in the code panel.
                                    if (LoginType == 0 || LoginType == 1)
                                    {
                                        TimeSpan ts = DateTime.Now.Subtract(LastLoginTime);
                                        if (ts.TotalSeconds > 5 && CurrentState == ShowState.WaitForSendRequest)////超时消息提示
                                        {
                                            ms = "登录超时，请检查您的网络或者本机防火墙设置";
                                        }
                                    }
                                    else
                                    {
                                        // Testing the label's visibility makes the QR error layout
                                        // happen once instead of on every pass.
                                        if (labelscancodetishi1.Visible == false)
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
                                // Service started but not yet authenticated. The first attempt
                                // (ConnectCout 1) gets 5 seconds and later ones 3 seconds before
                                // the attempt counts as lost.
                                bool lostPingFlag = false;
                                if (ConnectCout == 1)
                                {
                                    TimeSpan ts = DateTime.Now.Subtract(LastLoginTime);
                                    if (ts.TotalSeconds > 5)
                                    {
                                        lostPingFlag = true;
                                    }
                                }
                                else
                                {
                                    TimeSpan ts = DateTime.Now.Subtract(LastLoginTime);
                                    if (ts.TotalSeconds > 3)
                                    {
                                        lostPingFlag = true;
                                    }
                                }
                                if (lostPingFlag == true)
                                {
                                    // With three attempts spent the try ends: ConnectCout becomes
                                    // 4, the timeout text is set, and QR mode switches to the
                                    // failed-code view. Otherwise StartServiceFlag is cleared so
                                    // the next pass goes back to the not-started branch and calls
                                    // Startup again. From the constructor: start at t0 with count
                                    // 1, lost at t0+5 s and restarted at once (count 2), lost
                                    // about 3 s later and restarted (count 3), and about 3 s after
                                    // that the count-3 case reports the timeout.
                                    if (ConnectCout == 3)
                                    {
                                        ConnectCout = 4;
                                        ms = "登录超时，请检查您的网络或者本机防火墙设置";
                                        if (LoginType == 2)
                                        {
                                            LastLoginTime = DateTime.Now;
                                            CurrentState = ShowState.GetQRCodeFailed;
                                            panelscansub.BackgroundImage = Properties.Resources.er_wei_ma_shi_xiao_2;
                                            SetShow(false, ShowState.GetQRCodeFailed);
                                        }
                                    }
                                    else
                                    {
                                        Func.StartServiceFlag = false;
                                    }
                                }
                            }
                            // While an account login waits, each pass advances the logo animation
                            // on the UI thread; Invoke blocks the worker until the step is
                            // applied. The 30-second timeout inside AnimationSimulation applies
                            // here too.
                            if (LoginType == 0 || LoginType == 1)
                            {
                                if (CurrentState == ShowState.WaitForSendRequest)////超时消息提示
                                {
                                    if (this.InvokeRequired)
                                    {
                                        this.Invoke(new EventHandler(delegate
                                        {
                                            this.AnimationSimulation();

                                        }));
                                    }
                                    else
                                    {
                                        this.AnimationSimulation();
                                    }
                                }
                            }
                            // The timeout text is shown only when it is non-empty and the state is
                            // GetQRCodeFailed, WaitForSendRequest or AccountLogining; the state
                            // then becomes AccountLoginFailed so later passes do not show it
                            // again.
                            if (!(string.IsNullOrEmpty(ms) || ((CurrentState != ShowState.GetQRCodeFailed) && (CurrentState != ShowState.WaitForSendRequest) && (CurrentState != ShowState.AccountLogining))))
                            {                               
                                CurrentState = ShowState.AccountLoginFailed;
                                buttonlogin.Content = "登    录";
                                EnableFlag = true;
                                if (LoginType == 0 || LoginType == 1)
                                {
                                    SetShow(false, ShowState.Init);
                                }
                                ShowTiShiKuang(ms);
                                buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                            }                            
                            continue;
                        }
                        //登录。
                        if (CurrentState == ShowState.WaitForSendRequest || CurrentState == ShowState.GettingAuthFlag)////验证请求终端信息，以便登录
                        {
                            // Authenticated and a request is due. Account modes build the login
                            // request here; QR mode requests a code UUID.
                            if (LoginType == 0 || LoginType == 1)
                            {                               
                                Dictionary<Object, Object> dictionary = new Dictionary<object, object>();
                                string addr = "";
                                // Auto-login always uses the saved username and password with the
                                // phone-login address, whichever account mode the form shows.
                                if (AutoLogin == true)
                                {
                                    dictionary.Add("phone", Func.AutoLoginPara1.username);
                                    dictionary.Add("pwd", Func.AutoLoginPara1.password);
                                    dictionary.Add("deviceToken", Func.deviceToken);
                                    dictionary.Add("type", Func.LoginType);
                                    // Stored before sending so that PhoneLoginUIUpdate can copy it
                                    // into the saved auto-login data after success.
                                    Func.PersonInfo.password = Func.AutoLoginPara1.password;
                                    addr = "LoginApp.memberLoginByPhone";
                                }
                                else
                                {
                                    if (LoginType == 0)
                                    {
                                        // The country code from countryCombox1 is placed directly
                                        // before the trimmed number, so the code and the typed
                                        // digits travel as one phone string.
                                        string phonenum = countryCombox1.GetContent() + textphoneaccountinput.Text.Trim();
                                        Func.PersonInfo.password = password;
                                        dictionary.Add("phone", phonenum);
                                        dictionary.Add("pwd", password);
                                        dictionary.Add("deviceToken", Func.deviceToken);
                                        dictionary.Add("type", Func.LoginType);
                                        addr = "LoginApp.memberLoginByPhone";
                                    }
                                    else if (LoginType == 1)
                                    {
                                        Func.PersonInfo.password = password;
                                        // Member logins send the trimmed id as "memId" to the
                                        // member-login address; the phone paths send "phone"
                                        // instead.
                                        dictionary.Add("memId", textmemberaccountinput.Text.Trim());
                                        dictionary.Add("pwd", Func.PersonInfo.password);
                                        dictionary.Add("deviceToken", Func.deviceToken);
                                        dictionary.Add("type", Func.LoginType);
                                        addr = "LoginApp.memberLogin";
                                    }
                                }
                                // The payload is the dictionary as JSON in UTF-8. The "Login" tag
                                // is the key under which the constructors registered
                                // PhoneLoginUIUpdate.
                                string packetValue = JsonConvert.SerializeObject(dictionary);
                                byte[] jsonbyte = Encoding.UTF8.GetBytes(packetValue);
                                byte[] sendstate = Encoding.UTF8.GetBytes("Login");
                                Service.Request(4, addr, sendstate, UUID, jsonbyte);
                                // AccountLogining keeps later passes from sending again, and the
                                // new LastLoginTime restarts the 30-second wait in
                                // AnimationSimulation.
                                LastLoginTime = System.DateTime.Now;
                                EnableFlag = false;
                                CurrentState = ShowState.AccountLogining;                               
                            }
                            else
                            {
                                // QR mode: once authenticated, request a code UUID. The reply is
                                // routed to GetUUID through the "GetUUID" key; OnAuthed,
                                // saoma_MouseClick and pictureBoxrefresh_MouseUp send the same
                                // request.
                                if (CurrentState == ShowState.GettingAuthFlag)
                                {
                                    // This request carries a freshly generated id, not the UUID
                                    // field.
                                    string UUID = Func.GuidTo16String();
                                    Service.RegisterAckCallBackFun("GetUUID", new Service.CenterCallbackHandle(this.GetUUID));
                                    CurrentState = ShowState.GettingQRCode;
                                    LastLoginTime = System.DateTime.Now;
                                    SetShow(false, ShowState.GettingQRCode);
                                    string packetValue = "{}";
                                    byte[] jsonbyte = System.Text.Encoding.UTF8.GetBytes(packetValue);
                                    byte[] sendstate = System.Text.Encoding.UTF8.GetBytes("GetUUID");
                                    Service.Request(4, "LoginApp.MemberQRCodeProduceUUID", sendstate, UUID, jsonbyte);
                                }
                            }
                        }
                        else if (CurrentState == ShowState.AccountLogining)
                        {
                            // While the reply is pending only the animation runs; once
                            // authenticated, its 30-second check is the only timeout for this
                            // state.
                            if (LoginType == 0 || LoginType == 1)
                            {
                                if (this.InvokeRequired)
                                {
                                    this.Invoke(new EventHandler(delegate
                                    {
                                        this.AnimationSimulation();
                                    }));
                                }
                                else
                                {
                                    this.AnimationSimulation();
                                }
                            }
                        }
                        else
                        {
                            // Remaining QR states, each timed from LastLoginTime.
                            DateTime CurrentTime = DateTime.Now;
                            double ts = (CurrentTime - LastLoginTime).TotalSeconds;
                            if (CurrentState == ShowState.GettingAuthFlag)
                            {
                                if (ts >= 5)
                                {
                                    SetShow(false, ShowState.GetQRCodeFailed);
                                    CurrentState = ShowState.GetQRCodeFailed;
                                }
                            }
                            else if (CurrentState == ShowState.GettingQRCode)
                            {
                                // No GetUUID reply within 5 seconds turns into the failed-code
                                // view with the refresh hint.
                                if (ts >= 5)
                                {
                                    SetShow(false, ShowState.GetQRCodeFailed);
                                    CurrentState = ShowState.GetQRCodeFailed;
                                }
                            }
                            else if (CurrentState == ShowState.WaitingForTheScan)
                            {
                                //轮询二维码登陆是否成功
                                if (ts > 250)
                                { 
                                    // A code older than 250 seconds is shown as expired; before
                                    // that a polling request is sent on every pass, and GetUUID
                                    // handles the replies.
                                    CurrentState = ShowState.QRCodeInvalid;
                                    SetShow(false, ShowState.QRCodeInvalid);
                                }
                                else
                                {
                                    // Polling carries the code's uuid with a device token of 0 and
                                    // an empty request id.
                                    string packetValue = JsonConvert.SerializeObject(new Dictionary<Object, Object>() { { "uuid", currentuuid }, { "deviceToken", 0 }, { "type", Func.LoginType } });
                                    byte[] jsonbyte = Encoding.UTF8.GetBytes(packetValue);
                                    byte[] sendstate = Encoding.UTF8.GetBytes("PollingByUUID");
                                    Service.Request(4, "LoginApp.MemberQRCodePollingByUUID", sendstate, "", jsonbyte);
                                }
                            }
                            else if (CurrentState == ShowState.ShowLoadLogining)
                            {
                                // After a scan was accepted, 30 seconds without the login
                                // finishing returns the view to Init with an error prompt.
                                if (ts > 30)
                                {
                                    SetShow(false, ShowState.Init);
                                    CurrentState = ShowState.Init;
                                    ShowTiShiKuang("连接远程服务器失败");
                                }
                            }
                        }
                    }
                    else
                    {
                        Thread.Sleep(500);
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// 用户登录信息
        /// </summary>
        /// <param name="showtishikuang1">显示提示框</param>
        /// <param name="message1">提示框显示内容</param>
        /// <param name="pos">登录框显示的位置</param>
        public SolnotraLoginNew(bool showtishikuang1, string message1, System.Drawing.Point pos)
        {
            InitializeComponent();
            // With the IME disabled, keys reach the password KeyDown and KeyPress handlers as
            // plain characters, which is what the masking handlers work on.
            this.textphonepasswordinput.ImeMode = ImeMode.Disable;
            this.textmemberpasswordinput.ImeMode = ImeMode.Disable;
            this.ShowInTaskbar = true;            
            // The designer places the three mode panels side by side at X 0, 403 and 806 on a
            // 1202-pixel-wide client area; the form is cut to 372×372 here and InitStyle moves
            // every panel to X 0, so the visibility set by SetControlVisible alone decides which
            // one shows.
            this.Size = new System.Drawing.Size(372, 372);
            this.textphonepasswordinput.ImeMode = ImeMode.Disable;
            Colorstatus = new solnotra.SearchCompany.ColourStatus();

            SetUIFont();

            this.InitStyle();
            this.SetControlVisible();
            // Unlike the parameterless constructor, this one neither starts the service nor
            // creates the QueryThread worker; it only registers the login reply handler.
            Service.RegisterAckCallBackFun("Login", new Service.CenterCallbackHandle(this.PhoneLoginUIUpdate));
            // phoneInputForm_Load sees this flag, switches timer1 on and returns early.
            FirstShowtishikuang = showtishikuang1;
            message = message1;
            textBox7.Visible = false;
            UUID = Func.GuidTo16String();
            EnableFlag = false;
            // The caller chooses where the form appears.
            this.StartPosition = FormStartPosition.Manual;
            this.Location = pos;
            this.countryCombox1.ClickDropUp += ClickDropUp;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public SolnotraLoginNew()
        {           
            InitializeComponent();
            //创建桌面快捷方式（.lnk）
            if (Func.AutoLoginPara1.IconVersion != "6")
            {
                // Shortcuts are rebuilt once per icon version "6". The Start Menu shortcut is
                // attempted only if the desktop one succeeded, and the version is stored only when
                // both succeed, so any failure leads to another attempt at the next start.
                if (CreateDesktopShortcut() && CreateStartMenuShortcut())
                {
                    Func.AutoLoginPara1.IconVersion = "6";
                    XmlHelper.SetCreatShortCut(Func.SettingTablename, Func.databasecfg, Func.AutoLoginPara1.IconVersion);
                }
            }
            // Network probing starts at once at 500 ms, overriding the designer's 1000 ms.
            timerchecknetwork.Enabled = true;
            timerchecknetwork.Interval = 500;
            this.textphonepasswordinput.ImeMode = ImeMode.Disable;
            this.textmemberpasswordinput.ImeMode = ImeMode.Disable;
            this.ShowInTaskbar = true;
            this.Size = new System.Drawing.Size(372, 372);
            SetUIFont();
            textBox7.Visible = false;
            Colorstatus = new solnotra.SearchCompany.ColourStatus();
            this.InitStyle();
            this.SetControlVisible();            
            EnableFlag = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            UUID = Func.GuidTo16String();
            //网络连接
            Func.messaggecallback = Service.OnMessage;
            // Connects the service's callback slots to Service's own handlers; these four values
            // are passed to every Service.Startup call in this class.
            Func.ack = Service.OnAck;
            Func.connected = Service.OnConnected;
            Func.authedcallback = Service.OnAuthed;
            // Func.Local chooses between the LAN and the internet address sets; all six addresses
            // are copied together so they always come from the same set.
            if (Func.Local == false)
            {
                Func.ServiceUrl = Tool.InternetUrlList.ServiceUrl;
                Func.Chat = Tool.InternetUrlList.Chat;
                Func.Search = Tool.InternetUrlList.Search;
                Func.AddUrl = Tool.InternetUrlList.AddUrl;
                Func.OpenUrl = Tool.InternetUrlList.OpenUrl;
                Func.WebsocketUrl = Tool.InternetUrlList.WebsocketUrl;
            }
            else
            {
                Func.ServiceUrl = Tool.LanUrlList.ServiceUrl;
                Func.Chat = Tool.LanUrlList.Chat;
                Func.Search = Tool.LanUrlList.Search;
                Func.AddUrl = Tool.LanUrlList.AddUrl;
                Func.OpenUrl = Tool.LanUrlList.OpenUrl;
                Func.WebsocketUrl = Tool.LanUrlList.WebsocketUrl;
            }           
            // Reply handlers are registered by key before the first start; the requests sent later
            // name the same keys in their state bytes.
            Service.RegisterAckCallBackFun("OnConnected", new Service.CenterCallbackHandle(this.OnConnected));
            Service.RegisterAckCallBackFun("OnAuthed", new Service.CenterCallbackHandle(this.OnAuthed));
            Service.RegisterAckCallBackFun("Login", new Service.CenterCallbackHandle(this.PhoneLoginUIUpdate));
            this.countryCombox1.ClickDropUp += ClickDropUp;           
            // A new device token for every construction of the form; it travels with every account
            // login request.
            Func.deviceToken = Func.GuidTo16String();
            // First connection attempt. ConnectCout 1 and LastLoginTime give QueryThread its
            // 5-second grace period before this attempt counts as lost.
            Func.StartServiceFlag = Service.Startup(Func.connected, Func.authedcallback, Func.messaggecallback, Func.ack, true, Func.ServiceUrl, 1976);
            ConnectCout = 1;
            LastLoginTime = System.DateTime.Now;
            // Saved flag "1": a login starts immediately with the saved credentials. The button
            // turns gray, the logo animation starts, and QueryThread sends the request once
            // authentication arrives.
            if (Func.AutoLoginPara1.AutoLoginFlag == "1")
            {
                this.buttonlogin.Content = "正在登录";
                EnableFlag = false;
                autologinflagstate = AutoLoginFlagState.Down;
                buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                SetShow(true,ShowState.Init);
                timer1.Interval = 20;
                AutoLogin = true;
                CurrentState = ShowState.WaitForSendRequest;
            }
            // The worker starts only here. SetControlVisible above switched timer1 off for mode 0,
            // so it is switched on again to let the worker run its passes.
            this.ThreadRealFresh = new Thread(new ThreadStart(QueryThread));
            this.ThreadRealFresh.Start();
            this.timer1.Enabled = true;
            this.timerEnabled = true;
        }

        /// <summary>
        /// Returns the shared desktop path, or an empty string when SHGetFolderPath writes nothing
        /// into the buffer, in which case CreateDesktopShortcut returns false.
        /// </summary>
        public static string GetAllUsersDesktopFolderPath()
        {
            StringBuilder path = new StringBuilder(MAX_PATH);
            SHGetFolderPath(IntPtr.Zero, CSIDL_COMMON_DESKTOPDIRECTORY, IntPtr.Zero, 0, path);
            return path.ToString();
        }
        /// <summary>
        /// Writes one shortcut on the common desktop, then deletes every other .lnk whose path
        /// contains the product name. That covers the common desktop and the user's desktop,
        /// including subfolders. Returns false when the folder is unknown or anything throws, for
        /// example when writing to the common desktop is not permitted.
        /// </summary>
        public bool CreateDesktopShortcut()
        {
            try
            {
                //获取桌面存放路径(公共桌面)
                string path = GetAllUsersDesktopFolderPath();
                if (string.IsNullOrEmpty(path))
                    return false;

                // Windows Script Host shell object; CreateShortcut returns a shortcut object for
                // the given path and Save writes the .lnk file.
                IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShell();
                //创建快捷方式到指定路径, 快捷方式的文件名
                string lnkPath = Path.Combine(path, "电子人.lnk");
                IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(lnkPath);
                // The shortcut targets the running assembly and starts in its folder; WindowStyle
                // 1 is a normal window, and the icon is read from a .ico file beside the
                // executable.
                shortcut.TargetPath = Assembly.GetExecutingAssembly().Location; //应用程序的路径
                shortcut.WorkingDirectory = Application.StartupPath; //应用程序所在目录
                shortcut.WindowStyle = 1;
                shortcut.Description = "电子人";
                shortcut.IconLocation = Application.StartupPath + @"\dzrnew.ico";
                shortcut.Save();
                // Because the new file's path is excluded with a case-insensitive compare, the
                // shortcut just saved survives the cleanup while older copies under other names or
                // in subfolders are removed.
                foreach (string s in Directory.GetFiles(path, "*.lnk", SearchOption.AllDirectories))
                {
                    if (s.Contains("电子人") && !string.Equals(s, lnkPath, StringComparison.OrdinalIgnoreCase))
                    {
                        File.Delete(s);
                    }
                }
                foreach (string s in Directory.GetFiles(System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "*.lnk", SearchOption.AllDirectories))
                {
                    if (s.Contains("电子人") && !string.Equals(s, lnkPath, StringComparison.OrdinalIgnoreCase))
                    {
                        File.Delete(s);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss")+"   CreateDesktopShortcut:" + ex.Message);
                }               
                return false;
            }
        }


        /// <summary>
        /// 添加开始菜单的快捷方式
        /// </summary>
        /// <returns></returns>
        public static bool CreateStartMenuShortcut()
        {
            try
            {
                // Per-user Start Menu folder.
                string path = System.Environment.GetFolderPath(Environment.SpecialFolder.StartMenu);

                String name = "";
                string newfilename = "";
                // An existing shortcut of this name at the top of the Start Menu is deleted and
                // its path kept for the new file.
                newfilename = System.IO.Path.Combine(path, "电子人.lnk");
                if (System.IO.File.Exists(newfilename))
                {
                    name = newfilename;
                    File.Delete(name);
                }
                if (string.IsNullOrEmpty(name))
                {
                    name = System.Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) + @"\电子人.lnk";
                }

                // Direct subfolders, one level only, are checked too; each match is deleted and
                // the last match found becomes the path for the new shortcut. With copies in the
                // root and in one subfolder, both are deleted and the new file is written in that
                // subfolder.
                foreach (string s in Directory.GetDirectories(path))
                {
                    newfilename = System.IO.Path.Combine(s, "电子人.lnk");
                    if (System.IO.File.Exists(newfilename))
                    {
                        name = newfilename;
                        File.Delete(name);
                    }
                }
                if (string.IsNullOrEmpty(name))
                {
                    name = System.IO.Path.Combine(path, "电子人.lnk");
                }
                // Unlike the desktop shortcut, no IconLocation is set here, so Windows shows the
                // target executable's icon.
                IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShell();
                //创建快捷方式的文件名
                IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(name);
                shortcut.TargetPath = System.Reflection.Assembly.GetExecutingAssembly().Location; //应用程序的路径
                shortcut.WorkingDirectory = System.Windows.Forms.Application.StartupPath; //应用程序所在目录
                shortcut.WindowStyle = 1;
                shortcut.Description = "电子人";
                shortcut.Save();
                return true;

            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss")+"   CreateStartMenuShortcut:" + ex.Message);
                }
                return false;
            }
        }
        public void OnConnected(string content, string message)
        {
            
        }
        /// <summary>
        /// Authentication callback from the service. It sets the three connection flags in every
        /// mode; in QR mode while still waiting for authentication it sends the UUID request at
        /// once instead of leaving it to the next QueryThread pass.
        /// </summary>
        public void OnAuthed(string content, string message)
        {
            Func.AuthFlag = true;
            Func.StartServiceFlag = true;
            Func.CurrentNetworkStatus = true;
            if (LoginType == 2 && CurrentState == ShowState.GettingAuthFlag)
            {
                Service.RegisterAckCallBackFun("GetUUID", new Service.CenterCallbackHandle(this.GetUUID));
                CurrentState = ShowState.GettingQRCode;
                LastLoginTime = System.DateTime.Now;
                // SetShow marshals to the UI thread by itself, so this callback can call it from
                // whichever thread delivers it.
                SetShow(false, ShowState.GettingQRCode);
                string UUID = Func.GuidTo16String();
                string packetValue = "{}";
                byte[] jsonbyte = System.Text.Encoding.UTF8.GetBytes(packetValue);
                byte[] sendstate = System.Text.Encoding.UTF8.GetBytes("GetUUID");
                Service.Request(4, "LoginApp.MemberQRCodeProduceUUID", sendstate, UUID, jsonbyte);
            }
        }

        /// <summary>
        /// 设置字体
        /// </summary>
        private void SetUIFont()
        {
            // Fonts are given in pixels (GraphicsUnit.Pixel), so their size does not follow the
            // system DPI the way point sizes do. The account controls are set while AutoScaleMode
            // is None, and the mode is switched to Font before the QR labels get theirs.
            this.AutoScaleMode = AutoScaleMode.None;
            labelsaoma.Font = new System.Drawing.Font("微软雅黑", 16F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), GraphicsUnit.Pixel, ((byte)(134)));
            labelzhanghao.Font = new System.Drawing.Font("微软雅黑", 16F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), GraphicsUnit.Pixel, ((byte)(134)));
            labelauto.Font = new System.Drawing.Font("微软雅黑", 14F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), GraphicsUnit.Pixel, ((byte)(134)));
            labelswitchlogin.Font = new System.Drawing.Font("微软雅黑", 14F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), GraphicsUnit.Pixel, ((byte)(134)));
            labelregister.Font = new System.Drawing.Font("微软雅黑", 14F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), GraphicsUnit.Pixel, ((byte)(134)));
            textphoneaccountinput.Font = new System.Drawing.Font("微软雅黑", 14F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), GraphicsUnit.Pixel, ((byte)(134)));
            textphonepasswordinput.Font = new System.Drawing.Font("微软雅黑", 14F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), GraphicsUnit.Pixel, ((byte)(134)));
            textmemberaccountinput.Font = new System.Drawing.Font("微软雅黑", 14F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), GraphicsUnit.Pixel, ((byte)(134)));
            textmemberpasswordinput.Font = new System.Drawing.Font("微软雅黑", 14F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), GraphicsUnit.Pixel, ((byte)(134)));
            buttonlogin.Font = new System.Drawing.Font("微软雅黑", 16F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), GraphicsUnit.Pixel, ((byte)(134)));     
            
            this.AutoScaleMode = AutoScaleMode.Font;
            labelscancodetishi1.Font = new System.Drawing.Font("微软雅黑", 14F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), GraphicsUnit.Pixel, ((byte)(134)));
            labelscancodetishi2.Font = new System.Drawing.Font("微软雅黑", 14F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), GraphicsUnit.Pixel, ((byte)(134)));
            labelscantishi.Font = new System.Drawing.Font("微软雅黑", 14F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), GraphicsUnit.Pixel, ((byte)(134)));
            labelscanrefresh.Font = new System.Drawing.Font("微软雅黑", 14F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), GraphicsUnit.Pixel, ((byte)(134)));
            labelsacanregister.Font = new System.Drawing.Font("微软雅黑", 14F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), GraphicsUnit.Pixel, ((byte)(134)));
        }
        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitStyle()
        {
            //设置面板的大小和位置
            this.panelPhoneLogin.Location = new System.Drawing.Point(0, 168);
            // All three panels share X 0: the account panels sit at Y 168 under the logo, the QR
            // panel at Y 74 just below the 4-pixel split bar at Y 70.
            this.panelPhoneLogin.Size = new System.Drawing.Size(372, 99);
            this.panelMemberLogin.Size = new System.Drawing.Size(372, 99);
            this.panelMemberLogin.Location = new System.Drawing.Point(0, 168);
            this.panelscanlogin.Size = new System.Drawing.Size(372, 298);
            this.panelscanlogin.Location = new System.Drawing.Point(0, 74);
            //账号登录和密码输入面板的颜色
            this.panelphoneAccountinput.BackColor = this.Colorstatus.ColorPanelStatus1;
            this.panelphonepasswordinput.BackColor = this.Colorstatus.ColorPanelStatus1;
            this.textphoneaccountinput.BackColor = this.Colorstatus.ColorPanelStatus1;
            this.textphoneaccountinput.ForeColor = this.Colorstatus.ColorFontStatus1;
            this.textphonepasswordinput.BackColor = this.Colorstatus.ColorPanelStatus1;
            this.textphonepasswordinput.ForeColor = this.Colorstatus.ColorFontStatus1;
            this.panelmemberAccountinput.BackColor = this.Colorstatus.ColorPanelStatus1;
            this.panelmemberpasswordinput.BackColor = this.Colorstatus.ColorPanelStatus1;            
            this.textmemberaccountinput.BackColor = this.Colorstatus.ColorPanelStatus1;
            this.textmemberaccountinput.ForeColor = this.Colorstatus.ColorFontStatus1;
            this.textmemberpasswordinput.BackColor = this.Colorstatus.ColorPanelStatus1;
            this.textmemberpasswordinput.ForeColor = this.Colorstatus.ColorFontStatus1;

            this.labelauto.ForeColor = Colorstatus.ColorFontStatus1;
            this.labelswitchlogin.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            this.labelregister.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            this.labelscanrefresh.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            this.labelsacanregister.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            this.labelscantishi.ForeColor = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
            this.labelscancodetishi1.ForeColor = Color.FromArgb(Convert.ToInt32("55", 16), Convert.ToInt32("55", 16), Convert.ToInt32("55", 16));
            this.labelscancodetishi2.ForeColor = Color.FromArgb(Convert.ToInt32("55", 16), Convert.ToInt32("55", 16), Convert.ToInt32("55", 16));
            // Centres the register link in the scan panel: (372 − 90) / 2 = 141, the same X the
            // designer uses.
            this.labelsacanregister.Location = new System.Drawing.Point((panelscanlogin.Width - labelsacanregister.Width) / 2 ,259);
           
            // The active mode's tab label gets the accent color and the other one the idle font
            // color; LoginType is 0 when the constructors call this, so the account tab starts
            // highlighted.
            if (this.LoginType == 0 || this.LoginType == 1)
            {
                this.labelsaoma.ForeColor = this.Colorstatus.ColorFontStatus1;
                this.labelzhanghao.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            }
            else
            {
                this.labelzhanghao.ForeColor = this.Colorstatus.ColorFontStatus1;
                this.labelsaoma.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            }         

            // The loading circle is restyled and hidden until a QR code is being fetched.
            loadingCircle1.StylePreset = solnotra.CustomControl.LoadingCircle.StylePresets.IE7;
            loadingCircle1.OuterCircleRadius = 10;
            loadingCircle1.NumberSpoke = 10;
            loadingCircle1.InnerCircleRadius = 8;
            loadingCircle1.Visible = false;
            loadingCircle1.Active = false;
            loadingCircle1.Color = Color.FromArgb(Convert.ToInt32("55", 16), Convert.ToInt32("55", 16), Convert.ToInt32("55", 16));
        }
        /// <summary>
        /// 控件初始化
        /// </summary>
        private void SetControlVisible()
        {
            // Resets both account modes to their placeholder texts and clears the stored password.
            // Each Text assignment raises the TextChanged handlers, which recolor the boxes, and
            // the account-box handlers also put the placeholder back into the paired password box.
            textBox7.Text = "";
            password = "";
            this.textphoneaccountinput.Text = "请输入手机号";
            this.textphonepasswordinput.Text = "请输入密码";
            this.textmemberaccountinput.Text = "请输入电子人号";
            this.textmemberpasswordinput.Text = "请输入密码";
            this.textmemberaccountinput.Select(0, 0);
            this.textmemberpasswordinput.Select(0, 0);
            this.textphoneaccountinput.Select(0, 0);
            this.textphonepasswordinput.Select(0, 0);
            // Focus moves to the button, leaving neither text box focused.
            this.buttonlogin.Focus();
            this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
            //大小写
            int capsState;
            // Shows both Caps Lock icons when GetKeyState reports the key toggled on or held.
            if (0 == GetKeyState(VK_CAPITAL))
            {
                capsState = 0;
            }
            else
            {
                capsState = 1;
            }
            if (capsState != 0)
            {
                this.pictureBoxphoneCapsLock.Visible = true;
                this.pictureBoxmemberCapsLock.Visible = true;
            }
            else
            {
                this.pictureBoxphoneCapsLock.Visible = false;
                this.pictureBoxmemberCapsLock.Visible = false;
            }
            //设置登录方式
            if (LoginType == 0)
            {
                // Phone mode also restores the 76×76 logo at (148, 92) and switches timer1 off, so
                // QueryThread idles until a login starts.
                pictureBoxlogo.Visible = true;
                panelMemberLogin.Visible = false;
                panelPhoneLogin.Visible = true;
                panelscanlogin.Visible = false;
                this.pictureBoxauto.Visible = true;
                this.labelauto.Visible = true;
                this.labelswitchlogin.Visible = true;
                this.labelswitchlogin.Text = "电子人号登录";
                this.labelregister.Visible = true;
                this.buttonlogin.Visible = true;
                this.countryCombox1.Visible = true;
                this.pictureBoxlogo.Size = new System.Drawing.Size(76, 76);
                this.pictureBoxlogo.Location = new System.Drawing.Point(148, 92);
                this.pictureBoxlogo.Image = global::solnotra.Properties.Resources._76x76;
                this.pictureBoxlogo.SizeMode = PictureBoxSizeMode.StretchImage;
                //停止计时器
                this.timer1.Enabled = false;
                this.timerEnabled = false;
            }
            else if (LoginType == 1)
            {
                // Member mode leaves timer1 and the logo as they are; countryCombox1 sits inside
                // panelPhoneLogin and is hidden with it.
                pictureBoxlogo.Visible = true;
                this.panelMemberLogin.Visible = true;
                this.panelPhoneLogin.Visible = false;
                this.panelscanlogin.Visible = false;
                this.pictureBoxauto.Visible = true;
                this.labelauto.Visible = true;
                this.labelswitchlogin.Visible = true;
                this.labelswitchlogin.Text = "手机号登录";
                this.labelregister.Visible = true;
                this.buttonlogin.Visible = true;
            }
            else if (LoginType == 2)
            {
                // QR mode hides the logo and every account control; the scan panel fills the area
                // below the tabs.
                pictureBoxlogo.Visible = false;
                this.panelMemberLogin.Visible = false;
                this.panelPhoneLogin.Visible = false;
                this.panelscanlogin.Visible = true;
                this.pictureBoxauto.Visible = false;
                this.labelauto.Visible = false;
                this.labelswitchlogin.Visible = false;
                this.labelregister.Visible = false;
                this.buttonlogin.Visible = false;
            }
        }
        /// <summary>
        /// 设置显示界面
        /// </summary>
        /// <param name="ShowLoading"></param>
        private void SetShow(bool ShowLoading, ShowState state)
        {
            // The same body appears twice, once marshalled through Invoke and once run directly,
            // so any change must be made in both copies; the GetQRCodeFailed message text is not
            // the same in the two.
            try
            {
                if (this.InvokeRequired)
                {
                    // Invoke is synchronous, so a worker calling this waits until the controls are
                    // updated.
                    this.Invoke(new EventHandler(delegate
                    {
                        // For modes 0 and 1 only ShowLoading matters: true hides the inputs and
                        // links while a login runs, false restores the idle layout with the
                        // enabled button color. The state argument is used only in QR mode.
                        if (LoginType == 0)
                        {
                            if (ShowLoading)
                            {
                                countryCombox1.Visible = false;
                                panelPhoneLogin.Visible = false;
                                buttonlogin.BaseColor =Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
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
                                pictureBoxlogo.Image = Properties.Resources._76x76;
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
                                pictureBoxlogo.Image = Properties.Resources._76x76;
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
                            // Each QR state rewrites the whole panel; states without a case, such
                            // as WaitingForTheScan, leave the view unchanged.
                            switch (state)
                            {
                                case ShowState.Init:
                                    {
                                        // Init shows the empty code frame with the scan hint and
                                        // the refresh and register links, but no message or
                                        // spinner.
                                        labelscancodetishi1.Visible = false;
                                        labelscancodetishi2.Visible = false;
                                        pictureBoxscanlogin.Visible = false;
                                        loadingCircle1.Active = false;
                                        loadingCircle1.Visible = false;
                                        panelscansub.Visible = true;
                                        panelscansub.BackgroundImage = Properties.Resources.er_wei_ma_shi_xiao_2;
                                        labelsacanregister.Visible = true;
                                        labelscantishi.Visible = true;
                                        pictureBoxrefresh.Visible = true;
                                        labelscanrefresh.Visible = true;
                                        break;
                                    }
                                case ShowState.GetQRCodeFailed:
                                    {
                                        labelscancodetishi1.Text = "获取二维码失败";
                                        labelscancodetishi1.Visible = true;
                                        loadingCircle1.Active = false;
                                        loadingCircle1.Visible = false;
                                        labelscancodetishi2.Text = "请点击下方的刷新按钮";
                                        labelscancodetishi2.Visible = true;
                                        // Messages are centred horizontally in the 178-pixel panel
                                        // at fixed heights 70 and 90; a 149-pixel-wide label lands
                                        // at X (178 − 149) / 2 = 14.
                                        labelscancodetishi1.Location = new Point((panelscansub.Width - labelscancodetishi1.Width) / 2, 70);
                                        labelscancodetishi2.Location = new Point((panelscansub.Width - labelscancodetishi2.Width) / 2, 90);
                                        pictureBoxscanlogin.Visible = false;
                                        panelscansub.BackgroundImage = Properties.Resources.er_wei_ma_shi_xiao_2;
                                        panelscansub.Visible = true;
                                        labelsacanregister.Visible = true;
                                        labelscantishi.Visible = true;
                                        pictureBoxrefresh.Visible = true;
                                        labelscanrefresh.Visible = true;
                                        break;
                                    }
                                case ShowState.QRCodeInvalid:
                                    {
                                        labelscancodetishi1.Text = "您的二维码已经失效";
                                        labelscancodetishi1.Visible = true;
                                        labelscancodetishi2.Text = "请点击下方的刷新按钮";
                                        labelscancodetishi2.Visible = true;
                                        labelscancodetishi1.Location = new Point((panelscansub.Width - labelscancodetishi1.Width) / 2, 70);
                                        labelscancodetishi2.Location = new Point((panelscansub.Width - labelscancodetishi2.Width) / 2, 90);
                                        this.labelscantishi.ForeColor = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
                                        loadingCircle1.Visible = false;
                                        loadingCircle1.Active = false;
                                        pictureBoxscanlogin.Visible = false;
                                        panelscansub.BackgroundImage = Properties.Resources.er_wei_ma_shi_xiao_2;
                                        panelscansub.Visible = true;
                                        labelsacanregister.Visible = true;
                                        labelscantishi.Visible = true;
                                        pictureBoxrefresh.Visible = true;
                                        labelscanrefresh.Visible = true;
                                        break;
                                    }
                                case ShowState.GettingAuthFlag:
                                    {
                                        labelscancodetishi1.Visible = false;
                                        labelscancodetishi2.Visible = false;
                                        pictureBoxscanlogin.Visible = false;
                                        loadingCircle1.Visible = true;
                                        // The 30-pixel spinner is centred in the panel at ((178 −
                                        // 30) / 2, (178 − 30) / 2) = (74, 74).
                                        loadingCircle1.Location = new Point((panelscansub.Width - loadingCircle1.Width) / 2, (panelscansub.Height - loadingCircle1.Height) / 2);
                                        loadingCircle1.Active = true;
                                        panelscansub.BackgroundImage = Properties.Resources.er_wei_ma_shi_xiao_2;
                                        panelscansub.Visible = true;
                                        labelsacanregister.Visible = true;
                                        labelscantishi.Visible = true;
                                        pictureBoxrefresh.Visible = true;
                                        labelscanrefresh.Visible = true;
                                        break;
                                    }
                                case ShowState.GettingQRCode:
                                    {
                                        labelscancodetishi1.Visible = false;
                                        labelscancodetishi2.Visible = false;
                                        pictureBoxscanlogin.Visible = false;
                                        loadingCircle1.Visible = true;
                                        loadingCircle1.Location = new Point((panelscansub.Width - loadingCircle1.Width) / 2, (panelscansub.Height - loadingCircle1.Height) / 2);
                                        loadingCircle1.Active = true;
                                        panelscansub.BackgroundImage = Properties.Resources.er_wei_ma_shi_xiao_2;
                                        panelscansub.Visible = true;
                                        labelsacanregister.Visible = true;
                                        labelscantishi.Visible = true;
                                        pictureBoxrefresh.Visible = true;
                                        labelscanrefresh.Visible = true;
                                        break;
                                    }
                                case ShowState.ShowLoadLogining:
                                    {
                                        labelscancodetishi1.Visible = false;
                                        labelscancodetishi2.Visible = false;
                                        loadingCircle1.Visible = false;
                                        loadingCircle1.Active = false;
                                        // After a successful scan the code panel and the links go
                                        // away and only the three-dot picture stays.
                                        panelscansub.Visible = false;

                                        pictureBoxscanlogin.Visible = true;
                                        // The picture's parent is the scan panel at Y 74, so
                                        // subtracting 74 centres it in the area below the tabs: on
                                        // the 372×372 form the 60×16 picture goes to ((372 − 60) /
                                        // 2, (372 − 74 − 16) / 2) = (156, 141).
                                        pictureBoxscanlogin.Location = new Point((this.Width - pictureBoxscanlogin.Width) / 2, (this.Height - 74 - pictureBoxscanlogin.Height) / 2);
                                        labelsacanregister.Visible = false;
                                        labelscantishi.Visible = false;
                                        pictureBoxrefresh.Visible = false;
                                        labelscanrefresh.Visible = false;
                                        break;
                                    }
                            }
                        }
                    }));
                }//账号登录
                else
                {
                    // Direct path, run when already on the UI thread; same branches as the Invoke
                    // copy above.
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
                            pictureBoxlogo.Image = Properties.Resources._76x76;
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
                            pictureBoxlogo.Image = Properties.Resources._76x76;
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
                        switch (state)
                        {
                            case ShowState.Init:
                                {
                                    labelscancodetishi1.Visible = false;
                                    labelscancodetishi2.Visible = false;
                                    pictureBoxscanlogin.Visible = false;
                                    loadingCircle1.Active = false;
                                    loadingCircle1.Visible = false;
                                    panelscansub.Visible = true;
                                    panelscansub.BackgroundImage = Properties.Resources.er_wei_ma_shi_xiao_2;
                                    labelsacanregister.Visible = true;
                                    labelscantishi.Visible = true;
                                    pictureBoxrefresh.Visible = true;
                                    labelscanrefresh.Visible = true;
                                    break;
                                }
                            case ShowState.GetQRCodeFailed:
                                {
                                    labelscancodetishi1.Text = "二维码刷新失败";
                                    labelscancodetishi1.Visible = true;
                                    loadingCircle1.Active = false;
                                    loadingCircle1.Visible = false;
                                    labelscancodetishi2.Text = "请点击下方的刷新按钮";
                                    labelscancodetishi2.Visible = true;
                                    labelscancodetishi1.Location = new Point((panelscansub.Width - labelscancodetishi1.Width) / 2, 70);
                                    labelscancodetishi2.Location = new Point((panelscansub.Width - labelscancodetishi2.Width) / 2, 90);
                                    pictureBoxscanlogin.Visible = false;
                                    panelscansub.BackgroundImage = Properties.Resources.er_wei_ma_shi_xiao_2;
                                    panelscansub.Visible = true;
                                    labelsacanregister.Visible = true;
                                    labelscantishi.Visible = true;
                                    pictureBoxrefresh.Visible = true;
                                    labelscanrefresh.Visible = true;
                                    break;
                                }
                            case ShowState.QRCodeInvalid:
                                {
                                    labelscancodetishi1.Text = "您的二维码已经失效";
                                    labelscancodetishi1.Visible = true;
                                    labelscancodetishi2.Text = "请点击下方的刷新按钮";
                                    labelscancodetishi2.Visible = true;
                                    labelscancodetishi1.Location = new Point((panelscansub.Width - labelscancodetishi1.Width) / 2, 70);
                                    labelscancodetishi2.Location = new Point((panelscansub.Width - labelscancodetishi2.Width) / 2, 90);
                                    this.labelscantishi.ForeColor = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
                                    loadingCircle1.Visible = false;
                                    loadingCircle1.Active = false;
                                    pictureBoxscanlogin.Visible = false;
                                    panelscansub.BackgroundImage = Properties.Resources.er_wei_ma_shi_xiao_2;
                                    panelscansub.Visible = true;
                                    labelsacanregister.Visible = true;
                                    labelscantishi.Visible = true;
                                    pictureBoxrefresh.Visible = true;
                                    labelscanrefresh.Visible = true;
                                    break;
                                }
                            case ShowState.GettingAuthFlag:
                                {
                                    labelscancodetishi1.Visible = false;
                                    labelscancodetishi2.Visible = false;
                                    pictureBoxscanlogin.Visible = false;
                                    loadingCircle1.Visible = true;
                                    loadingCircle1.Location = new Point((panelscansub.Width - loadingCircle1.Width) / 2, (panelscansub.Height - loadingCircle1.Height) / 2);
                                    loadingCircle1.Active = true;
                                    panelscansub.BackgroundImage = Properties.Resources.er_wei_ma_shi_xiao_2;
                                    panelscansub.Visible = true;
                                    labelsacanregister.Visible = true;
                                    labelscantishi.Visible = true;
                                    pictureBoxrefresh.Visible = true;
                                    labelscanrefresh.Visible = true;
                                    break;
                                }
                            case ShowState.GettingQRCode:
                                {
                                    labelscancodetishi1.Visible = false;
                                    labelscancodetishi2.Visible = false;
                                    pictureBoxscanlogin.Visible = false;
                                    loadingCircle1.Visible = true;
                                    loadingCircle1.Location = new Point((panelscansub.Width - loadingCircle1.Width) / 2, (panelscansub.Height - loadingCircle1.Height) / 2);
                                    loadingCircle1.Active = true;
                                    panelscansub.BackgroundImage = Properties.Resources.er_wei_ma_shi_xiao_2;
                                    panelscansub.Visible = true;
                                    labelsacanregister.Visible = true;
                                    labelscantishi.Visible = true;
                                    pictureBoxrefresh.Visible = true;
                                    labelscanrefresh.Visible = true;
                                    break;
                                }
                            case ShowState.ShowLoadLogining:
                                {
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
                                    break;
                                }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Encodes link as a QR bitmap in byte mode, version 7 (45×45 modules, since a version-v
        /// symbol has 17 + 4v modules per side), 4 pixels per module and error correction level M,
        /// giving a 180-pixel code area before any margin the library adds. Returns null when
        /// Encode throws, for example when the text is longer than version 7 can hold.
        /// </summary>
        private Bitmap GetDimensionalCode(string link)
        {
            Bitmap bt = null;
            QRCodeEncoder encoder = new QRCodeEncoder();
            encoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;
            encoder.QRCodeScale = 4;
            encoder.QRCodeVersion = 7;
            encoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M;
            try
            {
                bt = encoder.Encode(link);
            }
            catch (Exception)
            {
            }
            return bt;
        }
        #endregion

        #region 控件事件
        /// <summary>
        /// Tab label hover: only the tab of the other mode reacts, the scan tab in modes 0 and 1
        /// and the account tab in mode 2, taking the hand cursor and the hover color.
        /// </summary>
        private void MouseEnter_Currsor(object sender, EventArgs e)
        {
            bool can = false;
            if (LoginType == 0 || LoginType == 1)
            {
                if (((System.Windows.Forms.Control)sender).Name == labelsaoma.Name)
                    can = true;
            }
            else
            {
                if (((System.Windows.Forms.Control)sender).Name != labelsaoma.Name)
                    can = true;
            }
            if (can == true)
            {
                this.Cursor = Cursors.Hand;
                ((System.Windows.Forms.Control)sender).ForeColor = this.Colorstatus.ColorFontStatus2;
            }
        }

        private void MouseLeave_Currsor(object sender, EventArgs e)
        {
            // Leaving resets the cursor and sets the sender to ColorFontStatus3 in every mode.
            this.Cursor = Cursors.Arrow;
            ((System.Windows.Forms.Control)sender).ForeColor = this.Colorstatus.ColorFontStatus3;
        }

        /// <summary>
        /// Switches to QR mode and starts whichever step is missing: connection, authentication or
        /// the UUID request. A click while already in QR mode only recolors the tabs.
        /// </summary>
        private void saoma_MouseClick(object sender, MouseEventArgs e)
        {
            // A fresh try, so QueryThread's attempt counting starts over.
            this.ConnectCout = 0; 
            if (this.LoginType != 2)
            {
                this.lastlogintype = this.LoginType;
                this.LoginType = 2;
                this.pictureBoxsplit.Image = global::solnotra.Properties.Resources.qie_huan_tiao_zuo;
                this.SetControlVisible();
                this.SetShow(false, ShowState.Init);
                // Offline: show the network error and park in GettingAuthFlag, leaving
                // QueryThread's connection branch to take over.
                if (false == Func.CurrentNetworkStatus)
                {
                    labelscancodetishi1.Text = "网络连接异常";
                    labelscancodetishi1.Location = new Point((panelscansub.Width - labelscancodetishi1.Width) / 2, (panelscansub.Height - labelscancodetishi1.Height) / 2);                 
                    labelscancodetishi1.Visible = true;
                    loadingCircle1.Active = false;
                    loadingCircle1.Visible = false;
                    timer1.Interval = 100;
                    CurrentState = ShowState.GettingAuthFlag;
                    panelscansub.BackgroundImage = Properties.Resources.er_wei_ma_shi_xiao_2;
                    return;
                }
                //首先初始化，连接中央服务器
                else if (Func.StartServiceFlag == false)
                {
                    // Service not started yet: start it and wait; OnAuthed sends the UUID request
                    // when it finds this state.
                    Func.StartServiceFlag = Service.Startup(Func.connected, Func.authedcallback, Func.messaggecallback, Func.ack, true, Func.ServiceUrl, 1976);
                    //验证连接中央服务器的次数
                    ConnectCout = 1;
                    LastLoginTime = System.DateTime.Now;
                    this.timer1.Interval = 100;
                    CurrentState = ShowState.GettingAuthFlag;
                    panelscansub.BackgroundImage = Properties.Resources.er_wei_ma_shi_xiao_2;
                    this.SetShow(false, ShowState.GettingAuthFlag);
                    return;
                }
                else
                {                   
                    if (Func.AuthFlag == true)
                    {
                        this.timer1.Interval = 2000;
                    }
                    else
                    {
                        this.timer1.Interval = 20;
                    }
                    //如果未得到认证码
                    if (Func.AuthFlag == false)
                    {
                        // Started but not authenticated: show the spinner and wait for OnAuthed or
                        // QueryThread to send the UUID request.
                        LastLoginTime = System.DateTime.Now;
                        CurrentState = ShowState.GettingAuthFlag;
                        panelscansub.BackgroundImage = Properties.Resources.er_wei_ma_shi_xiao_2;
                        this.SetShow(false, ShowState.GettingAuthFlag);
                        return;
                    }
                    //获取二维码
                    else
                    {
                        // Already authenticated: request the code now; the reply goes to GetUUID.
                        string UUID = Func.GuidTo16String();
                        Service.RegisterAckCallBackFun("GetUUID", new Service.CenterCallbackHandle(this.GetUUID));
                        CurrentState = ShowState.GettingQRCode;
                        LastLoginTime = System.DateTime.Now;
                        SetShow(false, ShowState.GettingQRCode);
                        string packetValue = "{}";
                        byte[] jsonbyte = System.Text.Encoding.UTF8.GetBytes(packetValue);
                        byte[] sendstate = System.Text.Encoding.UTF8.GetBytes("GetUUID");
                        Service.Request(4, "LoginApp.MemberQRCodeProduceUUID", sendstate, UUID, jsonbyte);
                    }                   
                }
            }
            this.labelzhanghao.ForeColor = this.Colorstatus.ColorFontStatus1;
            this.labelsaoma.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
        }

        /// <summary>
        /// Leaves QR mode for the account mode kept in lastlogintype, which is 0 if none was saved.
        /// SetControlVisible resets the inputs and, in mode 0, switches timer1 off.
        /// </summary>
        private void labelzhanghao_MouseClick(object sender, MouseEventArgs e)
        {
            this.ConnectCout = 0;
            if (this.LoginType == 2)
            {
                this.labelsaoma.ForeColor = this.Colorstatus.ColorFontStatus1;
                this.labelzhanghao.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                this.LoginType = this.lastlogintype;
                this.pictureBoxsplit.Image = global::solnotra.Properties.Resources.qie_huan_tiao_you;
                this.SetControlVisible();
            }
            this.timer1.Interval = 20;
        }

        /// <summary>
        /// Hover moves 1 to 2 or 4 to 5, the hover images of the unchecked and checked box.
        /// </summary>
        private void pictureBoxauto_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            if (status == 1)
            {
                this.pictureBoxauto.Image = global::solnotra.Properties.Resources.dan_xuan_kuang_2;
                status = 2;
            }
            if (status == 4)
            {
                this.pictureBoxauto.Image = global::solnotra.Properties.Resources.dan_xuan_kuang_5;
                status = 5;
            }
        }

        private void pictureBoxauto_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            // Leaving restores the idle image: 5 goes back to 4 (checked), and 2 or 3 to 1
            // (unchecked).
            if (status == 5)
            {
                this.pictureBoxauto.Image = global::solnotra.Properties.Resources.dan_xuan_kuang_4;
                status = 4;
            }
            if (status == 3)
            {
                this.pictureBoxauto.Image = global::solnotra.Properties.Resources.dan_xuan_kuang_1;
                status = 1;
            }
            if (status == 2)
            {
                this.pictureBoxauto.Image = global::solnotra.Properties.Resources.dan_xuan_kuang_1;
                status = 1;
            }
        }

        private void pictureBoxauto_MouseDown(object sender, MouseEventArgs e)
        {
            // Press: 2 goes to 3 and 5 to 6.
            if (status == 2)
            {
                this.pictureBoxauto.Image = global::solnotra.Properties.Resources.dan_xuan_kuang_3;
                status = 3;
            }
            if (status == 5)
            {
                this.pictureBoxauto.Image = global::solnotra.Properties.Resources.dan_xuan_kuang_6;
                status = 6;
            }
        }

        private void pictureBoxauto_MouseUp(object sender, MouseEventArgs e)
        {
            // Release toggles: 3 to 5 checks the box and sets the auto-login flag to "1", 6 to 3
            // clears it to "0". The flag only lives in Func.AutoLoginPara1 here; a successful
            // login writes it to the settings through XmlHelper.SetAutoLoginFlag.
            if (status == 3)
            {
                this.pictureBoxauto.Image = global::solnotra.Properties.Resources.dan_xuan_kuang_5;
                status = 5;
                Func.AutoLoginPara1.AutoLoginFlag = "1";
            }
            if (status == 6)
            {
                this.pictureBoxauto.Image = global::solnotra.Properties.Resources.dan_xuan_kuang_3;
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
        /// Link hover: a lighter accent, RGB (75, 211, 221), and the hand cursor; leaving restores
        /// RGB (30, 201, 213). Used by the mode switch and register links.
        /// </summary>
        private void labeldzrlogin_MouseEnter(object sender, EventArgs e)
        {
            ((System.Windows.Forms.Label)sender).ForeColor = Color.FromArgb(Convert.ToInt32("4b", 16), Convert.ToInt32("d3", 16), Convert.ToInt32("dd", 16));
            this.Cursor = Cursors.Hand;
        }

        private void labeldzrlogin_MouseLeave(object sender, EventArgs e)
        {
            ((System.Windows.Forms.Label)sender).ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            this.Cursor = Cursors.Arrow;
        }

        private void register_MouseClick(object sender, MouseEventArgs e)
        {
            Point location_1 = new Point(this.Left, this.Top);
        }

        /// <summary>
        /// Toggles between phone (0) and member id (1) and records the result, so returning from QR
        /// mode restores it; SetControlVisible clears both forms and the stored password.
        /// </summary>
        private void labeldzrlogion_MouseClick(object sender, MouseEventArgs e)
        {
            if (this.LoginType == 0)
            {
                this.LoginType = 1;
            }
            else
            {
                this.LoginType = 0;
            }
            this.lastlogintype = this.LoginType;
            this.SetControlVisible();
            this.buttonlogin.Focus();
        }

        /// <summary>
        /// Close button images: guan_bi_4 idle, guan_bi_5 under the mouse, guan_bi_6 pressed.
        /// </summary>
        private void pictureBoxClose_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBoxClose.Image = global::solnotra.Properties.Resources.guan_bi_5;
            this.Cursor = Cursors.Hand;
        }

        private void pictureBoxClose_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBoxClose.Image = global::solnotra.Properties.Resources.guan_bi_4;
            this.Cursor = Cursors.Arrow;
        }

        private void pictureBoxClose_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBoxClose.Image = global::solnotra.Properties.Resources.guan_bi_6;
        }

        //关闭
        private void pictureBoxClose_MouseUp(object sender, MouseEventArgs e)
        {
            // Release restores the idle image, calls Func.GetIfLogin() and closes the form; a
            // caller using ShowDialog then gets DialogResult.Cancel.
            this.pictureBoxClose.Image = global::solnotra.Properties.Resources.guan_bi_4;
            solnotra.Func.GetIfLogin();
            this.Close();            
        }

        /// <summary>
        /// Hover brightens the button to RGB (34, 220, 230), but only while it is enabled.
        /// </summary>
        private void buttonlogin_MouseEnter(object sender, EventArgs e)
        {
            if (this.EnableFlag)
            {
                this.Cursor = Cursors.Hand;
                this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("22", 16), Convert.ToInt32("dc", 16), Convert.ToInt32("e6", 16));
            }
        }
  
        private void buttonlogin_MouseLeave(object sender, EventArgs e)
        {
            if (this.EnableFlag)
            {
                this.Cursor = Cursors.Arrow;
                this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            }
        }

        /// <summary>
        /// Shared entry for starting an account login, used by the button and by Enter in either
        /// account box or password box (those calls pass null arguments, which are not read).
        /// Checks run in order: placeholder or empty boxes, a second process already logged in with
        /// this account, and the +86 number format; the first failure shows a prompt and returns.
        /// </summary>
        private void buttonlogin_MouseUp(object sender, MouseEventArgs e)
        {
            this.ConnectCout = 0;
            this.buttonlogin.Focus();
            //检查用户输入（账号界面和密码界面输入均正确则开始登录）
            if (!this.EnableFlag)
                return;
            if (this.LoginType == 0)
            {
                // Text still containing the "请输入" placeholder counts as empty.
                if (this.textphoneaccountinput.Text.Contains("请输入") || this.textphoneaccountinput.TextLength == 0)
                {
                    this.ShowTiShiKuang("请输入账号");
                    return;
                }                    
                if (this.textphonepasswordinput.Text.Contains("请输入") || this.textphonepasswordinput.TextLength == 0)
                {
                    this.ShowTiShiKuang("请输入密码");
                    return;
                }
            }
            if (this.LoginType == 1)
            {
                if (this.textmemberaccountinput.Text.Contains("请输入") || this.textmemberaccountinput.TextLength == 0)
                {
                    this.ShowTiShiKuang("请输入账号");
                    return;
                }
                if (this.textmemberpasswordinput.Text.Contains("请输入") || this.textmemberpasswordinput.TextLength == 0)
                {
                    this.ShowTiShiKuang("请输入密码");
                    return;
                }
            }           

            //检测同一账号是否重复登录
            string username = "";
            // A duplicate check is only needed when another SOLNOTRA process exists. It uses the
            // name as typed, without the trim applied when sending.
            var myProcessesByName = Process.GetProcessesByName("SOLNOTRA");
            if (null != myProcessesByName && myProcessesByName.Length > 1)
            {
                if (LoginType == 0)
                {
                    username = countryCombox1.GetContent() + textphoneaccountinput.Text;
                }
                else
                {
                    username = textmemberaccountinput.Text;
                }
                if (true == Func.GetIfLogin(LoginType, username))
                {
                    string title = "您已经登录" + username + "，不能重复登录";
                    ShowTiShiKuang(title);                  
                    return;
                }
            }

            //如果为手机登录，强制检查输入手机号码是否合规
            if (LoginType == 0)
            {
                var phoneValid = true;
                // Only numbers with the +86 country code get a format check through
                // Func.JudgePhoneNum; other codes pass as typed.
                if (countryCombox1.GetContent() == "+86")//只验证中国手机号位数
                {
                    phoneValid = Func.JudgePhoneNum(this.textphoneaccountinput.Text);
                }
                if (!phoneValid)
                {
                    this.ShowTiShiKuang("请输入有效手机号");
                    return;
                }
            }
            // Hand-off to QueryThread: WaitForSendRequest with ConnectCout 0 and a fresh
            // LastLoginTime, so the request goes out on the first pass after authentication, after
            // up to three connection attempts if the service is not up. The button goes gray, the
            // logo starts moving, and timer1 is switched on so the worker runs.
            LastLoginTime = System.DateTime.Now;
            CurrentState = ShowState.WaitForSendRequest;
            this.ConnectCout = 0;
            this.buttonlogin.Content = "正在登录";
            this.AutoLogin = false;
            this.EnableFlag = false;
            autologinflagstate = AutoLoginFlagState.Down;
            this.SetShow(true, ShowState.Init);         
            this.timer1.Enabled = true;
            this.timer1.Interval = 20;
        }

        private void buttonlogin_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.EnableFlag)
            {
                // Pressed color RGB (26, 180, 206), only while enabled.
                this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1a", 16), Convert.ToInt32("b4", 16), Convert.ToInt32("ce", 16));
            }
        }

        /// <summary>
        /// Shows the non-modal, topmost 186×34 prompt just above the login button from any thread,
        /// and records the time. When the saved auto-login flag is "1" it also stops the logo
        /// animation and puts the logo back at (148, 92), so a failed auto-login does not keep
        /// moving it.
        /// </summary>
        private void ShowTiShiKuang(string title)
        {
            try
            {                
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        if (Func.AutoLoginPara1.AutoLoginFlag == "1")
                        {
                            autologinflagstate = AutoLoginFlagState.NoAutoLogin;
                            pictureBoxlogo.Location = new System.Drawing.Point(148, 92);
                        }
                        TiShikuag tishiform = new TiShikuag();
                        tishiform.Size = new System.Drawing.Size(186, 34);
                        tishiform.SetTitle(title);
                        tishiform.StartPosition = FormStartPosition.Manual;
                        // On a 372-pixel form the prompt sits at Left + 93 and, with the button at
                        // Y 293, at Top + 279.
                        tishiform.Location = new Point(this.Left + (this.Width - tishiform.Width) / 2, this.Top + this.buttonlogin.Location.Y - 14);
                        tishiform.TopMost = true;
                        tishiform.Show();
                        LastShowTiShi = DateTime.Now;
                    }));
                }
                else
                {
                    // Same steps as the Invoke copy, run directly on the UI thread.
                    if (Func.AutoLoginPara1.AutoLoginFlag == "1")
                    {
                        autologinflagstate = AutoLoginFlagState.NoAutoLogin;
                        pictureBoxlogo.Location = new System.Drawing.Point(148, 92);
                    }
                    TiShikuag tishiform = new TiShikuag();
                    tishiform.Size = new System.Drawing.Size(186, 34);
                    tishiform.SetTitle(title);
                    tishiform.StartPosition = FormStartPosition.Manual;
                    tishiform.Location = new Point(this.Left + (this.Width - tishiform.Width) / 2, this.Top + this.buttonlogin.Location.Y - 14);
                    tishiform.TopMost = true;
                    tishiform.Show();
                    LastShowTiShi = DateTime.Now;
                }
            }
            catch (System.Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   PhoneInputFormShowTiShiKuang:" + ex.Message);
                }               
            }
        }

        /// <summary>
        /// A click anywhere on the form closes the open drop-down list window; errors are only
        /// logged.
        /// </summary>
        private void phoneInputForm_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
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

        /// <summary>
        /// Runs on the UI thread every 500 ms. InternetCheck.CheckServeStatus sets state to 1 when
        /// the server is reachable; otherwise the network is marked down and Func.DisconnectCout
        /// counts consecutive failed checks. QueryThread and saoma_MouseClick read
        /// Func.CurrentNetworkStatus.
        /// </summary>
        private void timerchecknetwork_Tick(object sender, EventArgs e)
        {
            int state = 0;
            InternetCheck.CheckServeStatus(ref state);
            if (state != 1)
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

        private void timer1_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Any non-empty change to the phone number resets the password box to its placeholder and
        /// clears the stored password, so a changed account always needs its password typed again.
        /// </summary>
        private void textaccountinput_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.textphoneaccountinput.Text))
            {
                this.textphonepasswordinput.Text = "请输入密码";
                textBox7.Text = "";
                password = "";
            }           
            // PasswordChar stays '\0': masking is done by writing '*' characters, and the
            // placeholder must show as plain text.
            this.textphonepasswordinput.PasswordChar = '\0';
            if (this.textphoneaccountinput.Text.Contains("请输入"))
            {
                this.panelphoneAccountinput.BackColor = this.Colorstatus.ColorPanelStatus3;
                this.textphoneaccountinput.BackColor = this.Colorstatus.ColorPanelStatus3;
                this.textphoneaccountinput.ForeColor = this.Colorstatus.ColorFontStatus3;
                this.textphonepasswordinput.Select(0, 0);
                this.textphonepasswordinput.ScrollToCaret();
                // Typing into a focused box that still shows the placeholder puts the new
                // characters in front of it, since the caret sits at 0: "5请输入手机号" has the
                // placeholder at index 1 and is cut to "5". The assignment raises this handler
                // again, the new text takes the other branch, and the caret then moves to the end.
                if (this.textphoneaccountinput.Focused)
                {
                    string accountText = this.textphoneaccountinput.Text;
                    int index = accountText.IndexOf("请输入");
                    this.textphoneaccountinput.Text = accountText.Substring(0, index);
                    this.textphoneaccountinput.Select(this.textphoneaccountinput.TextLength, 0);
                    this.textphoneaccountinput.ScrollToCaret();
                }
            }
            else
            {
                // The button is enabled only when the password box holds real text as well.
                if (!string.IsNullOrEmpty(this.textphonepasswordinput.Text) && !this.textphonepasswordinput.Text.Contains("请输入") && !string.IsNullOrEmpty(this.textphoneaccountinput.Text) )
                {
                    this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                    this.EnableFlag = true;
                }
                else
                {
                    this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                    this.EnableFlag = false;
                }
                this.textphoneaccountinput.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Same steps as textaccountinput_TextChanged for the member id box and its password box.
        /// </summary>
        private void textmemberaccountinput_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.textmemberaccountinput.Text))
            {
                this.textmemberpasswordinput.Text = "请输入密码";
                textBox7.Text = "";
                password = "";
            }
            this.textmemberpasswordinput.PasswordChar = '\0';
            if (this.textmemberaccountinput.Text.Contains("请输入"))
            {
                this.panelmemberAccountinput.BackColor = this.Colorstatus.ColorPanelStatus3;
                this.textmemberaccountinput.BackColor = this.Colorstatus.ColorPanelStatus3;
                this.textmemberaccountinput.ForeColor = this.Colorstatus.ColorFontStatus3;
                this.textmemberpasswordinput.Select(0, 0);
                this.textmemberpasswordinput.ScrollToCaret();
                if (this.textmemberaccountinput.Focused)
                {
                    string accountText = this.textmemberaccountinput.Text;
                    int index = accountText.IndexOf("请输入");
                    this.textmemberaccountinput.Text = accountText.Substring(0, index);
                    this.textmemberaccountinput.Select(this.textmemberaccountinput.TextLength, 0);
                    this.textmemberaccountinput.ScrollToCaret();
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(this.textmemberpasswordinput.Text) && !this.textmemberpasswordinput.Text.Contains("请输入") && !string.IsNullOrEmpty(this.textmemberaccountinput.Text))
                {
                    this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                    this.EnableFlag = true;
                }
                else
                {
                    this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                    this.EnableFlag = false;
                }
                this.textmemberaccountinput.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// A click on the phone box restores the password placeholder if that box was emptied,
        /// clears the account placeholder for typing, shows the account box as focused and the
        /// password box as idle.
        /// </summary>
        private void textaccountinput_MouseClick(object sender, MouseEventArgs e)
        {
            if (string.IsNullOrEmpty(this.textphonepasswordinput.Text))
            {
                this.textphonepasswordinput.Text = "请输入密码";
                textBox7.Text = "";
                password = "";
                this.textphonepasswordinput.PasswordChar = '\0';
            }
            if (this.textphoneaccountinput.Text.Contains("请输入"))
            {
                this.textphoneaccountinput.Text = "";
                this.textphoneaccountinput.BackColor = this.Colorstatus.ColorPanelStatus3;
                this.panelphoneAccountinput.BackColor = this.Colorstatus.ColorPanelStatus3;
                this.textphoneaccountinput.ForeColor = this.Colorstatus.ColorFontStatus1;
                this.textphoneaccountinput.Select(0, 0);
                this.textphoneaccountinput.ScrollToCaret();
            }
            else
            {
                this.textphoneaccountinput.BackColor = this.Colorstatus.ColorPanelStatus3;
                this.panelphoneAccountinput.BackColor = this.Colorstatus.ColorPanelStatus3;
                this.textphoneaccountinput.ForeColor = Color.Black;
            }
            if (!string.IsNullOrEmpty(this.textphonepasswordinput.Text))
            {
                this.textphonepasswordinput.Select(0, 0);
                this.textphonepasswordinput.ScrollToCaret();
            }
            this.textphonepasswordinput.BackColor = this.Colorstatus.ColorPanelStatus1;
            this.panelphonepasswordinput.BackColor = this.Colorstatus.ColorPanelStatus1;
            this.textphonepasswordinput.ForeColor = this.Colorstatus.ColorFontStatus1;
        }

        private void textmemberaccountinput_MouseClick(object sender, MouseEventArgs e)
        {
            if (string.IsNullOrEmpty(this.textmemberpasswordinput.Text))
            {
                this.textmemberpasswordinput.Text = "请输入密码";
                textBox7.Text = "";
                password = "";
                this.textmemberpasswordinput.PasswordChar = '\0';
            }
            if (this.textmemberaccountinput.Text.Contains("请输入"))
            {
                this.textmemberaccountinput.Text = "";
                this.textmemberaccountinput.BackColor = this.Colorstatus.ColorPanelStatus3;
                this.panelmemberAccountinput.BackColor = this.Colorstatus.ColorPanelStatus3;
                this.textmemberaccountinput.ForeColor = this.Colorstatus.ColorFontStatus1;
                this.textmemberaccountinput.Select(0, 0);
                this.textmemberaccountinput.ScrollToCaret();
            }
            else
            {
                this.textmemberaccountinput.BackColor = this.Colorstatus.ColorPanelStatus3;
                this.panelmemberAccountinput.BackColor = this.Colorstatus.ColorPanelStatus3;
                this.textmemberaccountinput.ForeColor = Color.Black;
            }
            if (!string.IsNullOrEmpty(this.textmemberpasswordinput.Text))
            {
                this.textmemberpasswordinput.Select(0, 0);
                this.textmemberpasswordinput.ScrollToCaret();
            }

            this.textmemberpasswordinput.BackColor = this.Colorstatus.ColorPanelStatus1;
            this.panelmemberpasswordinput.BackColor = this.Colorstatus.ColorPanelStatus1;
            this.textmemberpasswordinput.ForeColor = this.Colorstatus.ColorFontStatus1;
        }

        /// <summary>
        /// Click on the phone password box: shows the Caps Lock icon when the key is on (hiding is
        /// left to the key and LostFocus handlers), clears the placeholder or moves the caret, and
        /// sets the account box to idle colors.
        /// </summary>
        private void textpasswordinput_MouseClick(object sender, MouseEventArgs e)
        {
            if (string.IsNullOrEmpty(this.textphoneaccountinput.Text))
            {
                this.textphoneaccountinput.Text = "请输入电子人号";
            }
            //大小写
            int capsState;
            if (0 == GetKeyState(VK_CAPITAL))
            {
                capsState = 0;
            }
            else
            {
                capsState = 1;
            }
            if (capsState != 0)
            {
                this.pictureBoxphoneCapsLock.Visible = true;
            }
            // Clearing the placeholder raises textpasswordinput_TextChanged, whose empty-text
            // branch clears password and textBox7.
            if (this.textphonepasswordinput.Text.Contains("请输入"))
            {
                this.textphonepasswordinput.BackColor = this.Colorstatus.ColorPanelStatus3;
                this.panelphonepasswordinput.BackColor = this.Colorstatus.ColorPanelStatus3;
                this.textphonepasswordinput.ForeColor = this.Colorstatus.ColorFontStatus1;
                this.textphonepasswordinput.Select(0, 0);
                this.textphonepasswordinput.ScrollToCaret();
                this.textphonepasswordinput.Text = "";
            }
            else
            {
                // Without a selection the caret goes to the end, where KeyPress always appends new
                // characters.
                if (this.textphonepasswordinput.SelectionLength == 0)
                {
                    this.textphonepasswordinput.Select(textphonepasswordinput.TextLength, 0);
                    this.textphonepasswordinput.ScrollToCaret();
                }
                this.textphonepasswordinput.BackColor = this.Colorstatus.ColorPanelStatus3;
                this.panelphonepasswordinput.BackColor = this.Colorstatus.ColorPanelStatus3;
                this.textphonepasswordinput.ForeColor = Color.Black;
            }
            this.textphoneaccountinput.BackColor = this.Colorstatus.ColorPanelStatus1;
            this.panelphoneAccountinput.BackColor = this.Colorstatus.ColorPanelStatus1;
            this.textphoneaccountinput.ForeColor = this.Colorstatus.ColorFontStatus1;
        }

        /// <summary>
        /// Same steps as textpasswordinput_MouseClick for the member id pair.
        /// </summary>
        private void textmemberpasswordinput_MouseClick(object sender, MouseEventArgs e)
        {
            if (string.IsNullOrEmpty(this.textmemberaccountinput.Text))
            {
                this.textmemberaccountinput.Text = "请输入电子人号";
            }
            //大小写
            int capsState;
            if (0 == GetKeyState(VK_CAPITAL))
            {
                capsState = 0;
            }
            else
            {
                capsState = 1;
            }
            if (capsState != 0)
            {
                this.pictureBoxmemberCapsLock.Visible = true;

            }
            if (this.textmemberpasswordinput.Text.Contains("请输入"))
            {
                this.textmemberpasswordinput.BackColor = this.Colorstatus.ColorPanelStatus3;
                this.panelmemberpasswordinput.BackColor = this.Colorstatus.ColorPanelStatus3;
                this.textmemberpasswordinput.ForeColor = this.Colorstatus.ColorFontStatus1;
                this.textmemberpasswordinput.Select(0, 0);
                this.textmemberpasswordinput.ScrollToCaret();
                this.textmemberpasswordinput.Text = "";
            }
            else
            {
                if (this.textmemberpasswordinput.SelectionLength == 0)
                {
                    this.textmemberpasswordinput.Select(textmemberpasswordinput.TextLength, 0);
                    this.textmemberpasswordinput.ScrollToCaret();
                }
                this.textmemberpasswordinput.BackColor = this.Colorstatus.ColorPanelStatus3;
                this.panelmemberpasswordinput.BackColor = this.Colorstatus.ColorPanelStatus3;
                this.textmemberpasswordinput.ForeColor = Color.Black;
            }


            this.textmemberaccountinput.BackColor = this.Colorstatus.ColorPanelStatus1;
            this.panelmemberAccountinput.BackColor = this.Colorstatus.ColorPanelStatus1;
            this.textmemberaccountinput.ForeColor = this.Colorstatus.ColorFontStatus1;
        }

        /// <summary>
        /// Hover colors for the account box and its panel: ColorPanelStatus2 while unfocused,
        /// ColorPanelStatus3 when focused. The matching MouseLeave handlers return an unfocused box
        /// to idle, and the same pattern repeats for the other three boxes.
        /// </summary>
        private void textaccountinput_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.IBeam;
            if (!this.textphoneaccountinput.Focused)
            {
                this.textphoneaccountinput.BackColor = this.Colorstatus.ColorPanelStatus2;
                this.panelphoneAccountinput.BackColor = this.Colorstatus.ColorPanelStatus2;                
            }
            else
            {
                this.textphoneaccountinput.BackColor = this.Colorstatus.ColorPanelStatus3;
                this.panelphoneAccountinput.BackColor = this.Colorstatus.ColorPanelStatus3;               
            }
        }

        private void textmemberaccountinput_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.IBeam;
            if (!this.textmemberaccountinput.Focused)
            {
                this.textmemberaccountinput.BackColor = this.Colorstatus.ColorPanelStatus2;
                this.panelmemberAccountinput.BackColor = this.Colorstatus.ColorPanelStatus2;
            }
            else
            {
                this.textmemberaccountinput.BackColor = this.Colorstatus.ColorPanelStatus3;
                this.panelmemberAccountinput.BackColor = this.Colorstatus.ColorPanelStatus3;
            }
        }

        private void textaccountinput_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (!this.textphoneaccountinput.Focused)
            {
                this.panelphoneAccountinput.BackColor = this.Colorstatus.ColorPanelStatus1;
                this.textphoneaccountinput.BackColor = this.Colorstatus.ColorPanelStatus1;              
            }
        }

        private void textmemberaccountinput_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (!this.textmemberaccountinput.Focused)
            {
                this.panelmemberAccountinput.BackColor = this.Colorstatus.ColorPanelStatus1;
                this.textmemberaccountinput.BackColor = this.Colorstatus.ColorPanelStatus1;
            }
        }

        private void textpasswordinput_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.IBeam;
            if (!this.textphonepasswordinput.Focused)
            {
                this.textphonepasswordinput.BackColor = this.Colorstatus.ColorPanelStatus2;
                this.panelphonepasswordinput.BackColor = this.Colorstatus.ColorPanelStatus2;
            }
            else
            {
                this.textphonepasswordinput.BackColor = this.Colorstatus.ColorPanelStatus3;
                this.panelphonepasswordinput.BackColor = this.Colorstatus.ColorPanelStatus3;
            }
        }

        private void textmemberpasswordinput_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.IBeam;
            if (!this.textmemberpasswordinput.Focused)
            {
                this.textmemberpasswordinput.BackColor = this.Colorstatus.ColorPanelStatus2;
                this.panelmemberpasswordinput.BackColor = this.Colorstatus.ColorPanelStatus2;
            }
            else
            {
                this.textmemberpasswordinput.BackColor = this.Colorstatus.ColorPanelStatus3;
                this.panelmemberpasswordinput.BackColor = this.Colorstatus.ColorPanelStatus3;
            }
        }

        private void textpasswordinput_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (!this.textphonepasswordinput.Focused)
            {
                this.textphonepasswordinput.BackColor = this.Colorstatus.ColorPanelStatus1;
                this.panelphonepasswordinput.BackColor = this.Colorstatus.ColorPanelStatus1;
            }
        }

        private void textmemberpasswordinput_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (!this.textmemberpasswordinput.Focused)
            {
                this.textmemberpasswordinput.BackColor = this.Colorstatus.ColorPanelStatus1;
                this.panelmemberpasswordinput.BackColor = this.Colorstatus.ColorPanelStatus1;
            }
        }

        /// <summary>
        /// Called by countryCombox1 after its drop-down is used: puts the password box back to idle
        /// colors and recolors whichever phone box has focus, with the caret at the start of a
        /// placeholder or at the end of real text.
        /// </summary>
        public void ClickDropUp(object sender, bool DropDown)
        {
            this.textphonepasswordinput.BackColor = this.Colorstatus.ColorPanelStatus1;
            this.panelphonepasswordinput.BackColor = this.Colorstatus.ColorPanelStatus1;
            this.textphonepasswordinput.ForeColor = this.Colorstatus.ColorFontStatus1;
            if (this.textphoneaccountinput.Focused)
            {
                if (this.textphoneaccountinput.Text.Contains("请输入"))
                {
                    this.textphoneaccountinput.ForeColor = this.Colorstatus.ColorFontStatus1;
                    this.textphoneaccountinput.Select(0, 0);
                    this.textphoneaccountinput.ScrollToCaret();
                }
                else
                {
                    this.textphoneaccountinput.ForeColor = Color.Black;
                    this.textphoneaccountinput.Select(this.textphoneaccountinput.TextLength, 0);
                    this.textphoneaccountinput.ScrollToCaret();
                }
                this.textphoneaccountinput.BackColor = this.Colorstatus.ColorPanelStatus3;
                this.panelphoneAccountinput.BackColor = this.Colorstatus.ColorPanelStatus3;
            }         
            if (this.textphonepasswordinput.Focused)
            {
                this.panelphonepasswordinput.BackColor = this.Colorstatus.ColorPanelStatus3;
                this.textphonepasswordinput.BackColor = this.Colorstatus.ColorPanelStatus3;
                this.textphonepasswordinput.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Selecting text in the phone box with the mouse sets its password box to idle colors; the
        /// member id handler below does the same for its pair.
        /// </summary>
        private void textaccountinput_MouseUp(object sender, MouseEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.textphoneaccountinput.SelectedText))
            {
                this.textphonepasswordinput.BackColor = this.Colorstatus.ColorPanelStatus1;
                this.panelphonepasswordinput.BackColor = this.Colorstatus.ColorPanelStatus1;
                this.textphonepasswordinput.ForeColor = this.Colorstatus.ColorFontStatus1;
            }
        }

        private void textmemberaccountinput_MouseUp(object sender, MouseEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.textmemberaccountinput.SelectedText))
            {
                this.textmemberpasswordinput.BackColor = this.Colorstatus.ColorPanelStatus1;
                this.panelmemberpasswordinput.BackColor = this.Colorstatus.ColorPanelStatus1;
                this.textmemberpasswordinput.ForeColor = this.Colorstatus.ColorFontStatus1;
            }
        }

        private void textpasswordinput_MouseUp(object sender, MouseEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.textphoneaccountinput.SelectedText))
            {
                this.textphoneaccountinput.BackColor = this.Colorstatus.ColorPanelStatus1;
                this.panelphoneAccountinput.BackColor = this.Colorstatus.ColorPanelStatus1;
                this.textphoneaccountinput.ForeColor = this.Colorstatus.ColorFontStatus1;
            }
        }

        private void textmemberpasswordinput_MouseUp(object sender, MouseEventArgs e)
        {            
            if (!string.IsNullOrEmpty(this.textmemberaccountinput.SelectedText))
            {
                this.textmemberaccountinput.BackColor = this.Colorstatus.ColorPanelStatus1;
                this.panelmemberAccountinput.BackColor = this.Colorstatus.ColorPanelStatus1;
                this.textmemberaccountinput.ForeColor = this.Colorstatus.ColorFontStatus1;
            }
        }

        /// <summary>
        /// Entering the phone password box marks it focused, sets the account box idle and selects
        /// all asterisks, so the next printable key replaces the whole stored password in KeyPress.
        /// </summary>
        private void textpasswordinput_Enter(object sender, EventArgs e)
        {
            this.textphoneaccountinput.BackColor = this.Colorstatus.ColorPanelStatus1;
            this.panelphoneAccountinput.BackColor = this.Colorstatus.ColorPanelStatus1;
            this.textphoneaccountinput.ForeColor = this.Colorstatus.ColorFontStatus1;
            this.textphonepasswordinput.BackColor = this.Colorstatus.ColorPanelStatus3;
            this.panelphonepasswordinput.BackColor = this.Colorstatus.ColorPanelStatus3;
            this.textphonepasswordinput.ForeColor = this.Colorstatus.ColorFontStatus1;
            this.textphonepasswordinput.Select(0, (textphonepasswordinput.TextLength));
            this.textphoneaccountinput.ScrollToCaret();
        }

        /// <summary>
        /// Same steps as textpasswordinput_Enter for the member id pair.
        /// </summary>
        private void textmemberpasswordinput_Enter(object sender, EventArgs e)
        {            
            this.textmemberaccountinput.BackColor = this.Colorstatus.ColorPanelStatus1;
            this.panelmemberAccountinput.BackColor = this.Colorstatus.ColorPanelStatus1;
            this.textmemberaccountinput.ForeColor = this.Colorstatus.ColorFontStatus1;
            this.textmemberpasswordinput.BackColor = this.Colorstatus.ColorPanelStatus3;
            this.panelmemberpasswordinput.BackColor = this.Colorstatus.ColorPanelStatus3;
            this.textmemberpasswordinput.ForeColor = this.Colorstatus.ColorFontStatus1;
            this.textmemberpasswordinput.Select(0, (textmemberpasswordinput.TextLength));
            this.textmemberaccountinput.ScrollToCaret();
        }

        /// <summary>
        /// Keeps the phone password box consistent: the placeholder gets idle colors, real text
        /// updates the button state, and empty text clears password and textBox7.
        /// </summary>
        private void textpasswordinput_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.textphonepasswordinput.Text.Contains("请输入"))
                {
                    this.panelphonepasswordinput.BackColor = this.Colorstatus.ColorPanelStatus1;
                    this.textphonepasswordinput.BackColor = this.Colorstatus.ColorPanelStatus1;
                    this.textphonepasswordinput.ForeColor = this.Colorstatus.ColorFontStatus1;
                }
                else 
                {
                    // Enabled only when the account box holds real text too.
                    if (!string.IsNullOrEmpty(this.textphoneaccountinput.Text) && !this.textphoneaccountinput.Text.Contains("请输入") && !string.IsNullOrEmpty(this.textphonepasswordinput.Text))
                    {
                        this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                        this.EnableFlag = true;
                    }
                    else
                    {
                        this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                        this.EnableFlag = false;
                    }
                    this.textphonepasswordinput.ForeColor = Color.Black;
                }

                if (string.IsNullOrEmpty(this.textphonepasswordinput.Text))
                {
                    password = "";
                    textBox7.Text = "";
                }
                else if (this.textphonepasswordinput.TextLength == 1 && password.Length>2)
                {
                    // When the box shows one character while more than two are stored, only the
                    // second-to-last stored character is kept; for example "wxyz" becomes "y".
                    password = password.Substring(password.Length - 2, 1);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same steps as textpasswordinput_TextChanged for the member password box.
        /// </summary>
        private void textmemberpasswordinput_TextChanged(object sender, EventArgs e)
        {
            if (this.textmemberpasswordinput.Text.Contains("请输入"))
            {
                this.panelmemberpasswordinput.BackColor = this.Colorstatus.ColorPanelStatus1;
                this.textmemberpasswordinput.BackColor = this.Colorstatus.ColorPanelStatus1;
                this.textmemberpasswordinput.ForeColor = this.Colorstatus.ColorFontStatus1;
            }
            else
            {
                if (!string.IsNullOrEmpty(this.textmemberaccountinput.Text) && !this.textmemberaccountinput.Text.Contains("请输入") && !string.IsNullOrEmpty(this.textmemberpasswordinput.Text))
                {
                    this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                    this.EnableFlag = true;
                }
                else
                {
                    this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                    this.EnableFlag = false;
                }
                this.textmemberpasswordinput.ForeColor = Color.Black;
            }          

            if (string.IsNullOrEmpty(this.textmemberpasswordinput.Text))
            {
                password = "";
                textBox7.Text = "";
            }
            else if (this.textmemberpasswordinput.TextLength == 1 && password.Length > 2)
            {
                password = password.Substring(password.Length - 2, 1);
            }
        }

        /// <summary>
        /// Attached in phoneInputForm_Load; hides the Caps Lock icon of the current mode when its
        /// password box loses focus.
        /// </summary>
        private void textpasswordt_LostFocus(object sender, EventArgs e)
        {
            if (LoginType == 0)
            {
                if (this.pictureBoxphoneCapsLock.Visible == true)
                {
                    this.pictureBoxphoneCapsLock.Visible = false;
                }
            }
            else
            {
                if (this.pictureBoxmemberCapsLock.Visible == true)
                {
                    this.pictureBoxmemberCapsLock.Visible = false;
                }
            }
        }

        /// <summary>
        /// Classifies each key in either password box into KeyInputState before KeyPress sees its
        /// character; for Back and Delete it also applies the deletion to password and textBox7,
        /// because the box itself only holds asterisks. CursorIndex records the caret for character
        /// keys.
        /// </summary>
        private void textpasswordinput_KeyDown(object sender, KeyEventArgs e)
        {
            //非操作键
            if ((e.KeyData == (Keys.Control | Keys.C))
                || (e.KeyData == (Keys.Control | Keys.A))
                || (e.KeyData == (Keys.Control | Keys.V))
                || (e.KeyData == (Keys.Control | Keys.X)))
            {
                // Ctrl+C, Ctrl+A, Ctrl+V and Ctrl+X return here as CombinationKey; KeyPress later
                // marks their control characters handled without storing them.
                KeyInputState = KeyState.CombinationKey;
                return;
            }
            //数字键
            else if (e.Shift == false && (e.KeyValue >= 48) && (e.KeyValue <= 57))
            {
                // Unshifted top-row digit keys (key values 48 to 57) return here without recording
                // the caret.
                KeyInputState = KeyState.CharOrNum;
                return;
            }
            //无效按键(左上角键、鼠标左右键、空格键、退格键)
            else if ((e.KeyData == (Keys.LButton | Keys.RButton | Keys.ShiftKey | Keys.Space | Keys.Shift))
                || (e.KeyData == (Keys.ShiftKey | Keys.Shift | Keys.Space | Keys.Back)))
            {
                KeyInputState = KeyState.InvalidInput;
                return;
            }
            //方向操作键
            else if (e.KeyData == Keys.Left || e.KeyData == Keys.Right)
            {
                KeyInputState = KeyState.OperationKey;
            }
            //退格键(向前删除键、向后删除键)
            if (e.KeyData == Keys.Back || e.KeyData == Keys.Delete)
            {
                KeyInputState = KeyState.Delete;
                try
                {
                    if (!string.IsNullOrEmpty(password))
                    {
                        int length = 0;
                        
                        if (LoginType == 0)
                        {
                            // SelectionStart and SelectionLength of the masked box give the same
                            // positions in password, because each stored character has exactly one
                            // asterisk.
                            CursorIndex = textphonepasswordinput.SelectionStart;
                            length = textphonepasswordinput.SelectionLength;
                        }
                        else
                        {
                            CursorIndex = textmemberpasswordinput.SelectionStart;
                            length = textmemberpasswordinput.SelectionLength;
                        }

                        // With no selection, Back removes the character before the caret and
                        // Delete the one at it. Delete at the end of the text removes nothing.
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
                            // A selection removes the same range from both copies: "abcdef" with
                            // start 2 and length 3 becomes "abf".
                            int DeleteCount = length;
                            textBox7.Text = textBox7.Text.Remove(CursorIndex, DeleteCount);
                            password = password.Remove(CursorIndex, DeleteCount);
                        }
                    }
                }
                catch
                {
                    textBox7.Text = "";
                    password = "";
                }
            }
            else if (e.KeyData == Keys.Return) //回车键
            {
                // Enter makes KeyPress start the login.
                KeyInputState = KeyState.Enter;
            }
            else if (e.KeyData == Keys.CapsLock || e.KeyData == Keys.ShiftKey) //检测大小写
            {
                // Caps Lock or Shift: the icon of the current mode follows
                // Control.IsKeyLocked(Keys.CapsLock), and no character is accepted for this key
                // itself.
                KeyInputState = KeyState.InvalidInput;
                if (Control.IsKeyLocked(Keys.CapsLock))
                {
                    if (LoginType == 0)
                    {
                        this.pictureBoxphoneCapsLock.Visible = true;
                    }
                    else
                    {
                        this.pictureBoxmemberCapsLock.Visible = true;
                    }
                }
                else
                {
                    if (LoginType == 0)
                    {
                        this.pictureBoxphoneCapsLock.Visible = false;
                    }
                    else
                    {
                        this.pictureBoxmemberCapsLock.Visible = false;
                    }
                }
            }
            else if (e.KeyData == (Keys.ShiftKey | Keys.Shift))//Shift键和数字或字母组合
            {
                // Shift held alone: records the caret and accepts the shifted character that
                // follows.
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
            else if (e.Shift == false && ((e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9)
                || (e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z) || (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9)))
            {
                // Unshifted letters, digits and keypad digits record the caret and are accepted.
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
                // Any other key is InvalidInput; KeyPress then accepts its character only if it is
                // one of the listed punctuation marks.
                KeyInputState = KeyState.InvalidInput;
            }
        }

        /// <summary>
        /// Turns accepted characters into asterisks. A selection is first removed from both
        /// password and the box, then the character is appended to password and textBox7 and '*' to
        /// the box, with the caret at the end. Handled = true stops the text box from inserting the
        /// key itself.
        /// </summary>
        private void textpasswordinput_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Movement keys pass through to the text box unchanged.
            if (KeyInputState == KeyState.OperationKey)
            {
                e.Handled = false;
            }
            else if (KeyInputState == KeyState.Delete)
            {
                // The Delete state lets the box process Back itself; a letter or digit arriving in
                // this state is still masked and appended as in the branch below.
                e.Handled = false;
                if ((e.KeyChar >= 'a' && e.KeyChar <= 'z') || (e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar >= 'A' && e.KeyChar <= 'Z'))
                {
                    int length = 0;
                    if (LoginType == 0)
                    {
                        length = textphonepasswordinput.SelectionLength;
                    }
                    else
                    {
                        length = textmemberpasswordinput.SelectionLength;
                    }

                    if (length != 0)
                    {
                        int start = 0;
                        int leng = 0;
                        if (LoginType == 0)
                        {
                            start = textphonepasswordinput.SelectionStart;
                            leng = textphonepasswordinput.SelectionLength;
                        }
                        else
                        {
                            start = textmemberpasswordinput.SelectionStart;
                            leng = textmemberpasswordinput.SelectionLength;
                        }

                        if (!string.IsNullOrEmpty(password))
                        {
                            // For example, a box "****" holding "abcd" with two asterisks selected
                            // from index 1 leaves password "ad"; typing 'x' then makes it "adx"
                            // and the box shows "***".
                            password = password.Remove(start, leng);
                        }
                        textBox7.Text = password;
                        if (LoginType == 0)
                        {
                            // Setting Text raises textpasswordinput_TextChanged; if the box
                            // becomes empty that handler also clears password, which is already
                            // empty in that case.
                            textphonepasswordinput.Text = textphonepasswordinput.Text.Remove(start, leng);
                        }
                        else
                        {
                            textmemberpasswordinput.Text = textmemberpasswordinput.Text.Remove(start, leng);
                        }
                    }

                    // New characters always go to the end of both strings, whatever CursorIndex
                    // holds; forcing the caret to the end keeps the display in line with that.
                    password += e.KeyChar.ToString();
                    textBox7.Text = password;
                    e.KeyChar = '*';
                    if (LoginType == 0)
                    {
                        textphonepasswordinput.Text = textphonepasswordinput.Text + '*';
                        textphonepasswordinput.SelectionLength = 0;
                        textphonepasswordinput.Select(textphonepasswordinput.TextLength, 0);
                        textphonepasswordinput.ScrollToCaret();
                    }
                    else
                    {
                        textmemberpasswordinput.Text = textmemberpasswordinput.Text + '*';
                        textmemberpasswordinput.SelectionLength = 0;
                        textmemberpasswordinput.Select(textmemberpasswordinput.TextLength, 0);
                        textmemberpasswordinput.ScrollToCaret();
                    }
                    e.Handled = true;
                }
            }
            //回车事件处理
            else if (KeyInputState == KeyState.Enter)
            {
                // Enter in a password box starts the login the same way the button does.
                this.buttonlogin_MouseUp(null, null);
            }
            //ASCII码为数字和大小写字母时，记录此光标所在坐标，更新password后，直接写星号到textbox
            else
            {
                //此时字符未输入显示
                if ((e.KeyChar >= 'a' && e.KeyChar <= 'z') || (e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar >= 'A' && e.KeyChar <= 'Z'))
                {
                    int length = 0;
                    if (LoginType == 0)
                    {
                        length = textphonepasswordinput.SelectionLength;
                    }
                    else
                    {
                        length = textmemberpasswordinput.SelectionLength;
                    }

                    if (length != 0)
                    {
                        int start = 0;
                        int leng = 0;
                        if (LoginType == 0)
                        {
                            start = textphonepasswordinput.SelectionStart;
                            leng = textphonepasswordinput.SelectionLength;
                        }
                        else
                        {
                            start = textmemberpasswordinput.SelectionStart;
                            leng = textmemberpasswordinput.SelectionLength;
                        }

                        if (!string.IsNullOrEmpty(password))
                        {
                            password = password.Remove(start, leng);
                        }
                        textBox7.Text = password;
                        if (LoginType == 0)
                        {
                            textphonepasswordinput.Text = textphonepasswordinput.Text.Remove(start, leng);
                        }
                        else
                        {
                            textmemberpasswordinput.Text = textmemberpasswordinput.Text.Remove(start, leng);
                        }
                    }
                    password += e.KeyChar.ToString();
                    textBox7.Text = password;


                    e.KeyChar = '*';
                    if (LoginType == 0)
                    {
                        textphonepasswordinput.Text = textphonepasswordinput.Text + '*';
                        textphonepasswordinput.SelectionLength = 0;
                        textphonepasswordinput.Select(textphonepasswordinput.TextLength, 0);
                        textphonepasswordinput.ScrollToCaret();
                    }
                    else
                    {
                        textmemberpasswordinput.Text = textmemberpasswordinput.Text + '*';
                        textmemberpasswordinput.SelectionLength = 0;
                        textmemberpasswordinput.Select(textmemberpasswordinput.TextLength, 0);
                        textmemberpasswordinput.ScrollToCaret();
                    }

                    e.Handled = true;
                }
                else
                {
                    // These punctuation marks are the only non-alphanumeric characters stored;
                    // they get the same selection removal, append and masking steps.
                    Regex re = new Regex(@"[@ ! ` ~ # $ % ^ & * ( ) _  \-  + = { } | \\ ; : ' "" ' , . < > ? / \[ \] ]", RegexOptions.IgnorePatternWhitespace);
                    string sPre = e.KeyChar.ToString();
                    if (!string.IsNullOrEmpty(sPre))
                    {
                        if (re.IsMatch(sPre))
                        {
                            int length = 0;
                            if (LoginType == 0)
                            {
                                length = textphonepasswordinput.SelectionLength;
                            }
                            else
                            {
                                length = textmemberpasswordinput.SelectionLength;
                            }

                            if (length != 0)
                            {
                                int start = 0;
                                int leng = 0;
                                if (LoginType == 0)
                                {
                                    start = textphonepasswordinput.SelectionStart;
                                    leng = textphonepasswordinput.SelectionLength;
                                }
                                else
                                {
                                    start = textmemberpasswordinput.SelectionStart;
                                    leng = textmemberpasswordinput.SelectionLength;
                                }

                                if (!string.IsNullOrEmpty(password))
                                {
                                    password = password.Remove(start, leng);
                                }
                                textBox7.Text = password;
                                if (LoginType == 0)
                                {
                                    textphonepasswordinput.Text = textphonepasswordinput.Text.Remove(start, leng);
                                }
                                else
                                {
                                    textmemberpasswordinput.Text = textmemberpasswordinput.Text.Remove(start, leng);
                                }
                            }
                            password += e.KeyChar.ToString();
                            textBox7.Text = password;
                            e.KeyChar = '*';
                            if (LoginType == 0)
                            {
                                textphonepasswordinput.Text = textphonepasswordinput.Text + '*';
                                textphonepasswordinput.SelectionLength = 0;
                                textphonepasswordinput.Select(textphonepasswordinput.TextLength, 0);
                                textphonepasswordinput.ScrollToCaret();
                            }
                            else
                            {
                                textmemberpasswordinput.Text = textmemberpasswordinput.Text + '*';
                                textmemberpasswordinput.SelectionLength = 0;
                                textmemberpasswordinput.Select(textmemberpasswordinput.TextLength, 0);
                                textmemberpasswordinput.ScrollToCaret();
                            }


                        }
                    }
                    // Every other character, including control characters, is swallowed.
                    e.Handled = true;
                }
            }
        }
   



        /// <summary>
        /// Enter in either account box starts the login; other keys are typed normally.
        /// </summary>
        private void textaccountinput_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                this.buttonlogin_MouseUp(sender, null);
            }
        }

        /// <summary>
        /// With a first-time prompt pending, Load only switches timer1 on and returns, skipping the
        /// LostFocus hookup and the checkbox state. Otherwise both password boxes get the Caps Lock
        /// LostFocus handler, and a saved flag of "1" or "2" shows the checkbox as checked (state
        /// 4).
        /// </summary>
        private void phoneInputForm_Load(object sender, EventArgs e)
        {
            if (this.FirstShowtishikuang)
            {
                this.timer1.Enabled = true;
                this.timerEnabled = true;
                return;
            }
            this.textphonepasswordinput.LostFocus += new EventHandler(this.textpasswordt_LostFocus);
            this.textmemberpasswordinput.LostFocus += new EventHandler(this.textpasswordt_LostFocus);
            if (Func.AutoLoginPara1.AutoLoginFlag == "1" || Func.AutoLoginPara1.AutoLoginFlag == "2")
            {
                this.pictureBoxauto.Image = global::solnotra.Properties.Resources.dan_xuan_kuang_4;
                status = 4;
                buttonlogin.Focus();
            }
        }

        private void pictureBoxrefresh_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBoxrefresh.Image = global::solnotra.Properties.Resources.shua_xin_3;
            this.labelregister.ForeColor = Color.FromArgb(Convert.ToInt32("1a", 16), Convert.ToInt32("b4", 16), Convert.ToInt32("c1", 16));
        }

        private void pictureBoxrefresh_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            this.labelregister.ForeColor = Color.FromArgb(Convert.ToInt32("4b", 16), Convert.ToInt32("d3", 16), Convert.ToInt32("dd", 16));
        }

        private void pictureBoxrefresh_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            this.labelregister.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
        }

        /// <summary>
        /// Refresh asks for a new QR code: it starts the service if needed, waits for
        /// authentication if that is missing, and otherwise requests a UUID at once, whose reply
        /// goes to GetUUID.
        /// </summary>
        private void pictureBoxrefresh_MouseUp(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            this.pictureBoxrefresh.Image = global::solnotra.Properties.Resources.shua_xin_1;
            this.labelregister.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            //首先初始化，连接中央服务器
            if (Func.StartServiceFlag == false)
            {
                Func.StartServiceFlag = Service.Startup(Func.connected, Func.authedcallback, Func.messaggecallback, Func.ack, true, Func.ServiceUrl, 1976);
                //验证连接中央服务器的次数
                ConnectCout = 1;
                LastLoginTime = System.DateTime.Now;
                CurrentState = ShowState.GettingAuthFlag;
            }
            //如果未得到认证码
            if (Func.AuthFlag == false)
            {
                LastLoginTime = System.DateTime.Now;
                CurrentState = ShowState.GettingAuthFlag;
                panelscansub.BackgroundImage = Properties.Resources.er_wei_ma_shi_xiao_2;
                this.SetShow(false, ShowState.GettingAuthFlag);
            }
            //获取二维码
            else
            {
                string UUID = Func.GuidTo16String();
                Service.RegisterAckCallBackFun("GetUUID", new Service.CenterCallbackHandle(this.GetUUID));
                CurrentState = ShowState.GettingQRCode;
                LastLoginTime = System.DateTime.Now;
                panelscansub.BackgroundImage = Properties.Resources.er_wei_ma_shi_xiao_2;
                SetShow(false, ShowState.GettingQRCode);
                string packetValue = "{}";
                byte[] jsonbyte = System.Text.Encoding.UTF8.GetBytes(packetValue);
                byte[] sendstate = System.Text.Encoding.UTF8.GetBytes("GetUUID");
                Service.Request(4, "LoginApp.MemberQRCodeProduceUUID", sendstate, UUID, jsonbyte);
            }
        }

        /// <summary>
        /// Handles the "Login" reply. A state of "0" is success. Success copies the account into
        /// Func, saves the auto-login credentials, prepares local data tables, and loads cloud
        /// modules for the followed company. It then saves settings and closes the dialog with OK.
        /// Any other state shows the server's info text and re-enables the button. It runs on
        /// whatever thread delivers the reply, and sets DialogResult through Invoke when needed.
        /// </summary>
        public void PhoneLoginUIUpdate(string content, string message)
        {
            // DataType.PersonInfo parses the reply text; state "0" is success.
            DataType.PersonInfo person1 = new DataType.PersonInfo(message);

            if (person1.state == "0")
            {
                // Table names keyed "0" to "14", handed to XmlHelper4.CreatChatFile together with
                // Func.database.
                Dictionary<string, string> datachaPackagedebtablename = new Dictionary<string, string>();
                datachaPackagedebtablename.Add("0", Func.robottabelname);
                datachaPackagedebtablename.Add("1", Func.persontabelname);
                datachaPackagedebtablename.Add("2", Func.grouptabelname);
                datachaPackagedebtablename.Add("3", Func.Deletetabelname);
                datachaPackagedebtablename.Add("4", Func.Emojiabelname);
                datachaPackagedebtablename.Add("5", Func.MyConcerdCompanyTabelName);
                datachaPackagedebtablename.Add("6", Func.PersonCompanyInfoTabelName);
                datachaPackagedebtablename.Add("7", Func.GroupAndPersonInfoTabelName);
                datachaPackagedebtablename.Add("8", Func.GroupAndCompanyMemberInfo);
                datachaPackagedebtablename.Add("9", Func.CompanyAddressMemberInfoTabelName);
                datachaPackagedebtablename.Add("10", Func.UpdatedDataTabel);
                datachaPackagedebtablename.Add("11", Func.LoginTableName);
                datachaPackagedebtablename.Add("12", Func.FavoriteExpression);
                datachaPackagedebtablename.Add("13", Func.LatestNews);
                datachaPackagedebtablename.Add("14", Func.DeleteOneRecord);

                Func.CopyPersonInfo(person1);

                // The phone number is saved as the auto-login username for both account modes,
                // which matches QueryThread sending auto-logins to the phone-login address.
                Func.AutoLoginPara1.username = Func.PersonInfo.phone;
                Func.AutoLoginPara1.password = Func.PersonInfo.password;

                string mydocpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                solnotra.Tool.XmlHelper4.CreatChatFile(Func.SOLNOTRAExePath, mydocpath, ref Func.database, datachaPackagedebtablename, Func.AutoLoginPara1.LastVersion);             
                Func.filetemppath = Path.Combine(Func.FileRecv, "tempfile");
                if (Func.Mylistitem == null)
                {
                    Func.Mylistitem = new Func.CloudSearch();
                }
                solnotra.Tool.XmlHelper4.GetMyCommapny(Func.MyConcerdCompanyTabelName, Func.database, ref Func.Mylistitem);
                // Cloud data is fetched only for a followed company, one with a non-empty
                // pubActId. A ModuleStatus other than −1 leads to a single role-list request whose
                // reply is not read; −1 runs the full chain below.
                if (!string.IsNullOrEmpty(Func.Mylistitem.pubActId))
                {
                    if (Func.Mylistitem.ModuleStatus != -1)
                    {
                        #region 加载云服务模块
                        string urlPathNew = Func.Search + "/webPP/api/getMemRoleList";
                        string jsonStrNew = JsonConvert.SerializeObject(new Dictionary<Object, Object>()
                        {
                            {"memId", Convert.ToInt32(Func.PersonInfo.memId)},
                            {"ppId", Convert.ToInt32(Func.Mylistitem.pubActId)},
                            {"token", Func.PersonInfo.token},
                            {"solnotraId", Func.PersonInfo.memId}
                        });
                        http.HttpPost(urlPathNew, jsonStrNew);
                        #endregion
                    }
                    else
                    {
                        string isUse = "-1";//表示还没付款
                        string UrlPath = Func.Search + "/webPP/api/cloud/module/FindPayLast";
                        Dictionary<Object, Object> dictionary = new Dictionary<Object, Object>();
                        dictionary.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                        dictionary.Add("ppId", Func.Mylistitem.pubActId);
                        dictionary.Add("token", Func.PersonInfo.token);
                        string jsonStr = JsonConvert.SerializeObject(dictionary);
                        string strCP1 = http.HttpPost(UrlPath, jsonStr);
                        // Each request in this chain treats an empty reply, or one containing
                        // "需要登录", as failure and leaves ModuleStatus at −1.
                        if (String.IsNullOrEmpty(strCP1))
                        {
                            Func.Mylistitem.ModuleStatus = -1;
                        }
                        else if (!strCP1.Contains("需要登录"))
                        {
                            // The payment reply nests a JSON string under "params"; it is parsed
                            // again to read isUse, which stays "-1" when absent.
                            if (strCP1.Contains("isUse"))
                            {
                                strCP1 = JObject.Parse(strCP1)["params"].ToString();
                                isUse = JObject.Parse(strCP1)["isUse"].ToString();
                            }

                            string urlPath = Func.Search + "/webPP/api/getMemRoleList";
                            dictionary.Clear();
                            dictionary.Add("memId", Convert.ToInt32(person1.memId));
                            dictionary.Add("ppId", Convert.ToInt32(Func.Mylistitem.pubActId));
                            dictionary.Add("token", person1.token);
                            dictionary.Add("solnotraId", Func.PersonInfo.memId);
                            jsonStr = JsonConvert.SerializeObject(dictionary);
                            string reply = http.HttpPost(urlPath, jsonStr);

                            if (String.IsNullOrEmpty(reply))
                            {
                                Func.Mylistitem.ModuleStatus = -1;
                            }
                            else if (!reply.Contains("需要登录") && (JObject.Parse(reply)["state"].ToString() == "0"))
                            {
                                string urlPath1 = Func.Search + "/webPP/module/selectModuleList";

                                dictionary.Clear();
                                dictionary.Add("memId", Convert.ToInt32(person1.memId));
                                dictionary.Add("ppId", Convert.ToInt32(Func.Mylistitem.pubActId));
                                dictionary.Add("token", person1.token);
                                dictionary.Add("solnotraId", person1.memId);
                                jsonStr = JsonConvert.SerializeObject(dictionary);
                                string strCP = http.HttpPost(urlPath1, jsonStr);

                                if (String.IsNullOrEmpty(strCP))
                                {
                                    Func.Mylistitem.ModuleStatus = -1;
                                }
                                else if (strCP.Contains("需要登录")) //访问失败,不需做任何操作
                                {
                                    Func.Mylistitem.ModuleStatus = -1;
                                }
                                else
                                {
                                    // The shared Module list is emptied in place or created, then
                                    // filled with copies of the parsed entries.
                                    if (Func.Mylistitem.Module != null)
                                    {
                                        Func.Mylistitem.Module.Clear();
                                    }
                                    else
                                    {
                                        Func.Mylistitem.Module = new List<Func.ModuleResult>();
                                    }
                                    Func.Mylistitem.Module.Clear();
                                    List<Func.ModuleResult> moduleinfo = new List<Func.ModuleResult>();
                                    #region
                                    moduleinfo = Func.InitModuleResult(strCP, "",false);

                                    // ModuleStatus becomes 0 when no modules came back and 2 when
                                    // there are some, sorted by order_id.
                                    if (moduleinfo.Count == 0)
                                    {
                                        Func.Mylistitem.ModuleStatus = 0;
                                    }
                                    else
                                    {
                                        Func.Mylistitem.ModuleStatus = 2;

                                        if (moduleinfo != null && moduleinfo.Count > 0)
                                        {
                                            moduleinfo = moduleinfo.OrderBy(item1 => item1.order_id).ToList<Func.ModuleResult>();
                                        }
                                    }

                                    for (int i = 0; i < moduleinfo.Count; i++)
                                    {
                                        Func.ModuleResult moduleresult1 = new Func.ModuleResult(moduleinfo[i]);
                                        Func.Mylistitem.Module.Add(moduleresult1);
                                    }
                                    #endregion
                                }
                                #region 加载 在线咨询
                                // First page of up to 20 consultation entries. If the list has
                                // entries, remote support is flagged and the first entry's
                                // shortCode is kept; UpdateModule writes the modules, flags, isUse
                                // and shortCode to the local table only on this path.
                                urlPath1 = Func.Search + "/mtc/tMtcMaterial/getPage2";
                                dictionary.Clear();
                                dictionary.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                                dictionary.Add("ppId", Convert.ToInt32(Func.Mylistitem.pubActId));
                                dictionary.Add("token", Func.PersonInfo.token);
                                dictionary.Add("usages", 0);
                                dictionary.Add("accessType", 2);
                                dictionary.Add("page", 1);
                                dictionary.Add("pageSize", 20);
                                jsonStr = JsonConvert.SerializeObject(dictionary);
                                strCP1 = http.HttpPost(urlPath1, jsonStr);

                                if (String.IsNullOrEmpty(strCP1)) 
                                {
                                    Func.Mylistitem.ModuleStatus = -1;
                                }
                                else if (strCP1.Contains("需要登录")) //访问失败,不需做任何操作
                                {
                                    Func.Mylistitem.ModuleStatus = -1;
                                }
                                else
                                {
                                  solnotra.Model.DeviceResponseInfo  deviceInfo1 = JsonConvert.DeserializeObject<solnotra.Model.DeviceResponseInfo>(strCP1);
                                    string shortCode1 = "";
                                    if (deviceInfo1 != null && deviceInfo1.@params != null && null != deviceInfo1.@params.pageInfo && null != deviceInfo1.@params.pageInfo.list && deviceInfo1.@params.pageInfo.list.Length > 0)
                                    {
                                        Func.Mylistitem.EnableYuanChengTioshi = true;
                                        shortCode1 = deviceInfo1.@params.pageInfo.list[0].shortCode;
                                    }
                                    solnotra.Tool.XmlHelper4.UpdateModule(Func.MyConcerdCompanyTabelName, Func.database, Func.Mylistitem.pubActId, Func.Mylistitem.Module, Func.Mylistitem.EnableYuanChengTioshi,isUse, shortCode1);
                                }
                                #endregion
                            }
                        }
                    }
                }

                // Settings are written last: the auto-login data with a version string built from
                // the assembly version, then the logged-in account.
                string verStrHave = Assembly.GetExecutingAssembly().GetName().Version.ToString() + ".5";
                XmlHelper.SetAutoLoginFlag(Func.SettingTablename, Func.databasecfg, Func.AutoLoginPara1, verStrHave);
                XmlHelper.SetHaveLogin(Func.SettingTablename, Func.databasecfg, Func.PersonInfo.memId, Func.PersonInfo.phone);
                // Setting DialogResult closes a form shown with ShowDialog; it is done on the UI
                // thread, and timer1 goes off so QueryThread idles.
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        timer1.Enabled = false;
                        this.DialogResult = DialogResult.OK;
                    }));
                }
                else
                {
                    timer1.Enabled = false;
                    this.DialogResult = DialogResult.OK;
                }
                // LoginSuccess matches no branch in QueryThread, so any later pass does nothing.
                CurrentState = ShowState.LoginSuccess;
            }
            else
            {
                // Failure: timer1 off stops the worker's passes, the inputs come back, the
                // server's info text is shown and the button is enabled. CurrentState is left as
                // it was; the next click sets WaitForSendRequest again.
                timer1.Enabled = false;
                this.SetShow(false, ShowState.Init);
                autologinflagstate = AutoLoginFlagState.NoAutoLogin;
                ShowTiShiKuang(person1.info);               
                this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                this.EnableFlag = true;
            }
        }
        /// <summary>
        /// 得到uuid
        /// </summary>
        /// <param name="content"></param>
        /// <param name="messsage"></param>
        public void GetUUID(string content, string messsage)
        {
            // First reply: the server's new code id. An "info" text of "成功" marks success; any
            // other reply leaves the spinner, and the 5-second GettingQRCode timeout in
            // QueryThread turns it into the failed view.
            if (content == "GetUUID")//获取用于登录的二维码
            {
                JObject res = JObject.Parse(messsage);
                if (res["info"].ToString() == "成功") //登录正常、
                {
                    JObject json = JObject.Parse(res["params"].ToString());
                    currentuuid = ((JValue)json["uuid"]).ToString();
                    // The code holds a web link with the uuid and the type QRLogin appended as
                    // query parameters.
                    string strEncode = "http://a.app.qq.com/o/simple.jsp?pkgname=com.intelligent.robot&uuid=" + currentuuid + "&type=QRLogin";
                    // GetDimensionalCode returns null on failure, which leaves the panel without a
                    // background image.
                    Bitmap bt = GetDimensionalCode(strEncode);
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new EventHandler(delegate
                        {
                            panelscansub.BackgroundImage = bt;
                        }));
                    }
                    else
                    {
                        panelscansub.BackgroundImage = bt;
                    }
                    LastLoginTime = System.DateTime.Now;
                    // Polling replies come back to this same method under "PollingByUUID";
                    // WaitingForTheScan makes QueryThread poll, with the code's 250-second
                    // lifetime counted from the time set above.
                    Service.RegisterAckCallBackFun("PollingByUUID", new Service.CenterCallbackHandle(this.GetUUID));
                    CurrentState = ShowState.WaitingForTheScan;
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new EventHandler(delegate
                        {
                            loadingCircle1.Visible = false;
                            loadingCircle1.Active = false;
                            labelscancodetishi1.Visible = false;
                        }));
                    }
                    else
                    {
                        loadingCircle1.Visible = false;
                        loadingCircle1.Active = false;
                        labelscancodetishi1.Visible = false;
                    }
                }
            }
            // Polling reply: only an "info" of "成功" is acted on; other replies change nothing, and
            // polling continues on the next pass.
            if (content == "PollingByUUID")
            {
                JObject res = JObject.Parse(messsage);
                if (res["info"].ToString() == "成功") //登录正常、
                {
                    #region  登录成功则保存登录数据
                    LastLoginTime = System.DateTime.Now;
                    // The three-dot view and ShowLoadLogining start QueryThread's 30-second limit
                    // for finishing the login.
                    SetShow(false, ShowState.ShowLoadLogining);
                    CurrentState = ShowState.ShowLoadLogining;
                    DataType.PersonInfo person1 = new DataType.PersonInfo(messsage, true);
                    if (person1.state == "0")
                    {
                        Dictionary<string, string> datachaPackagedebtablename = new Dictionary<string, string>();
                        datachaPackagedebtablename.Add("0", Func.robottabelname);
                        datachaPackagedebtablename.Add("1", Func.persontabelname);
                        datachaPackagedebtablename.Add("2", Func.grouptabelname);
                        datachaPackagedebtablename.Add("3", Func.Deletetabelname);
                        datachaPackagedebtablename.Add("4", Func.Emojiabelname);
                        datachaPackagedebtablename.Add("5", Func.MyConcerdCompanyTabelName);
                        datachaPackagedebtablename.Add("6", Func.PersonCompanyInfoTabelName);
                        datachaPackagedebtablename.Add("7", Func.GroupAndPersonInfoTabelName);
                        datachaPackagedebtablename.Add("8", Func.GroupAndCompanyMemberInfo);
                        datachaPackagedebtablename.Add("9", Func.CompanyAddressMemberInfoTabelName);
                        datachaPackagedebtablename.Add("10", Func.UpdatedDataTabel);
                        datachaPackagedebtablename.Add("11", Func.LoginTableName);
                        datachaPackagedebtablename.Add("12", Func.FavoriteExpression);
                        datachaPackagedebtablename.Add("13", Func.LatestNews);
                        datachaPackagedebtablename.Add("14", Func.DeleteOneRecord);

                        // Same success steps as PhoneLoginUIUpdate, with these differences: the
                        // auto-login settings are written before the local tables, cloud data is
                        // fetched whenever ModuleStatus is −1 without checking pubActId, and the
                        // consultation list uses a different address without paging, requested
                        // only after the module list arrived.
                        Func.CopyPersonInfo(person1);
                        Func.CopyPersonInfo(person1);//个人帐号配置
                        Func.PersonInfo.password = person1.password;

                        Func.AutoLoginPara1.username = Func.PersonInfo.phone;
                        Func.AutoLoginPara1.password = Func.PersonInfo.password;
                        string verStrHave = Assembly.GetExecutingAssembly().GetName().Version.ToString() + ".5";
                        XmlHelper.SetAutoLoginFlag(Func.SettingTablename, Func.databasecfg, Func.AutoLoginPara1, verStrHave);

                        string mydocpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                        solnotra.Tool.XmlHelper4.CreatChatFile(Func.SOLNOTRAExePath, mydocpath, ref Func.database, datachaPackagedebtablename, Func.AutoLoginPara1.LastVersion);
                      
                        Func.filetemppath = Path.Combine(Func.FileRecv, "tempfile");
                        if (Func.Mylistitem == null)
                        {
                            Func.Mylistitem = new Func.CloudSearch();
                        }
                        solnotra.Tool.XmlHelper4.GetMyCommapny(Func.MyConcerdCompanyTabelName, Func.database, ref Func.Mylistitem);
                        if (Func.Mylistitem.ModuleStatus == -1)
                        {
                            string isUse = "-1";//表示还没付款
                            string UrlPath = Func.Search + "/webPP/api/cloud/module/FindPayLast";
                            Dictionary<Object, Object> dictionary = new Dictionary<Object, Object>();
                            dictionary.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                            dictionary.Add("ppId", Func.Mylistitem.pubActId);
                            dictionary.Add("token", Func.PersonInfo.token);
                            string jsonStr = JsonConvert.SerializeObject(dictionary);
                            string strCP1 = http.HttpPost(UrlPath, jsonStr);
                            if (String.IsNullOrEmpty(strCP1))
                            {
                                Func.Mylistitem.ModuleStatus = -1;
                            }
                            else if (!strCP1.Contains("需要登录"))
                            {
                                if (strCP1.Contains("isUse"))
                                {
                                    strCP1 = JObject.Parse(strCP1)["params"].ToString();
                                    isUse = JObject.Parse(strCP1)["isUse"].ToString();
                                }

                                string urlPath = Func.Search + "/webPP/api/getMemRoleList";
                                dictionary.Clear();
                                dictionary.Add("memId", Convert.ToInt32(person1.memId));
                                dictionary.Add("ppId", Convert.ToInt32(Func.Mylistitem.pubActId));
                                dictionary.Add("token", person1.token);
                                dictionary.Add("solnotraId", Func.PersonInfo.memId);
                                jsonStr = JsonConvert.SerializeObject(dictionary);
                                string reply = http.HttpPost(urlPath, jsonStr);

                                if (String.IsNullOrEmpty(reply))
                                {
                                    Func.Mylistitem.ModuleStatus = -1;
                                }
                                else if (!reply.Contains("需要登录") && (JObject.Parse(reply)["state"].ToString() == "0"))
                                {
                                    string urlPath1 = Func.Search + "/webPP/module/selectModuleList";

                                    dictionary.Clear();
                                    dictionary.Add("memId", Convert.ToInt32(person1.memId));
                                    dictionary.Add("ppId", Convert.ToInt32(Func.Mylistitem.pubActId));
                                    dictionary.Add("token", person1.token);
                                    dictionary.Add("solnotraId", person1.memId);
                                    jsonStr = JsonConvert.SerializeObject(dictionary);
                                    string strCP = http.HttpPost(urlPath1, jsonStr);

                                    if (String.IsNullOrEmpty(strCP))
                                    {
                                        Func.Mylistitem.ModuleStatus = -1;
                                    }
                                    else if (strCP.Contains("需要登录")) //访问失败,不需做任何操作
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
                                        List<Func.ModuleResult> moduleinfo = new List<Func.ModuleResult>();
                                        #region
                                        moduleinfo = Func.InitModuleResult(strCP, "",false);

                                        if (moduleinfo.Count == 0)
                                        {
                                            Func.Mylistitem.ModuleStatus = 0;
                                        }
                                        else
                                        {
                                            Func.Mylistitem.ModuleStatus = 2;

                                            if (moduleinfo != null && moduleinfo.Count > 0)
                                            {
                                                moduleinfo = moduleinfo.OrderBy(item1 => item1.order_id).ToList<Func.ModuleResult>();
                                            }
                                        }
                                        for (int i = 0; i < moduleinfo.Count; i++)
                                        {
                                            Func.ModuleResult moduleresult1 = new Func.ModuleResult(moduleinfo[i]);
                                            Func.Mylistitem.Module.Add(moduleresult1);
                                        }
                                        #endregion

                                        #region 加载在线咨询
                                        urlPath1 = Func.Search + "/mtc/tMtcMaterial/getListByParam2";
                                        dictionary.Clear();
                                        dictionary.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                                        dictionary.Add("ppId", Convert.ToInt32(Func.Mylistitem.pubActId));
                                        dictionary.Add("token", Func.PersonInfo.token);
                                        dictionary.Add("usages", 0);
                                        dictionary.Add("accessType", 2);
                                        jsonStr = JsonConvert.SerializeObject(dictionary);
                                        strCP1 = http.HttpPost(urlPath1, jsonStr);

                                        if (String.IsNullOrEmpty(strCP1))
                                        {
                                            Func.Mylistitem.ModuleStatus = -1;
                                        }
                                        else if (strCP1.Contains("需要登录")) //访问失败,不需做任何操作
                                        {
                                            Func.Mylistitem.ModuleStatus = -1;
                                        }
                                        else
                                        {
                                            solnotra.Model.DeviceResponseInfo deviceInfo1 = JsonConvert.DeserializeObject<solnotra.Model.DeviceResponseInfo>(strCP1);
                                            string shortCode1 = "";
                                            if (deviceInfo1 != null && deviceInfo1.@params != null && null != deviceInfo1.@params.pageInfo && null != deviceInfo1.@params.pageInfo.list && deviceInfo1.@params.pageInfo.list.Length > 0)
                                            {
                                                Func.Mylistitem.EnableYuanChengTioshi = true;
                                                shortCode1 = deviceInfo1.@params.pageInfo.list[0].shortCode;
                                            }

                                            solnotra.Tool.XmlHelper4.UpdateModule(Func.MyConcerdCompanyTabelName, Func.database, Func.Mylistitem.pubActId, Func.Mylistitem.Module, Func.Mylistitem.EnableYuanChengTioshi, isUse, shortCode1);
                                        }
                                        #endregion
                                    }
                                }
                            }
                        }
                        CurrentState = ShowState.Init;
                        // The "Login" reply handler is removed before the form closes.
                        Service.CancelAckCallBackFun("Login");
                        CurrentState = ShowState.LoginSuccess;
                        // Hides the form, stops the worker's passes, records the logged-in account
                        // and sets DialogResult OK on the UI thread.
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new EventHandler(delegate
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
                        // Failed scan login: back to Init, show the server's message and stop the
                        // worker's passes.
                        SetShow(false, ShowState.Init);
                        CurrentState = ShowState.Init;
                        ShowTiShiKuang(person1.info);
                        this.timer1.Enabled = false;
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Lets other code pause or resume QueryThread's work through timer1 without touching the
        /// worker thread itself.
        /// </summary>
        public void SetTimerEnabled(bool enabled)
        {
            this.timer1.Enabled = enabled;
            this.timerEnabled = enabled;
        }

        private void labelsacanregister_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            this.labelregister.ForeColor = Color.FromArgb(Convert.ToInt32("4b", 16), Convert.ToInt32("d3", 16), Convert.ToInt32("dd", 16));
        }

        private void labelsacanregister_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            this.labelregister.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
        }

        private void labelsacanregister_MouseClick(object sender, MouseEventArgs e)
        {
            Point location_1 = new Point(this.Left, this.Top);
        }
        #endregion

        /// <summary>
        /// Stages of the logo animation driven by AnimationSimulation, held in autologinflagstate.
        /// </summary>
        private enum AutoLoginFlagState
        {
            AutoLogin,
            NoAutoLogin,
            Down,
            FixedDown,
            FixedAnamation,
        }

        /// <summary>
        /// Key class that textpasswordinput_KeyDown records and textpasswordinput_KeyPress reads
        /// for the same keystroke.
        /// </summary>
        private enum KeyState
        {
            CombinationKey,
            OperationKey,
            CharOrNum,
            InvalidInput,
            CapsLock,
            Enter,
            Delete,
        }

        /// <summary>
        /// States of the login flow shared by the UI thread, QueryThread and the reply callbacks.
        /// </summary>
        private enum ShowState
        {
            Init,
            GettingAuthFlag,
            GettingQRCode,
            GetQRCodeFailed,
            WaitingForTheScan,
            QRCodeInvalid,
            ShowLoadLogining,
            AccountInit,
            WaitForSendRequest,
            AccountLogining,
            AccountLoginFailed,
            LoginSuccess,
        }
    }
}
