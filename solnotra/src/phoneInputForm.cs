/*
 * Drives a phone-number login window: the user picks a country code, types a phone number and a
 * password, and the form sends a login request through Service and waits for the reply. The
 * password box shows one asterisk per typed character. KeyDown sorts each key into KeyInputState,
 * KeyPress appends the real character to the password field (copied into the hidden textBox7), and
 * TextChanged keeps the two in step and turns the login button on or off through EnableFlag. Once
 * a request is sent, or saved auto-login is on, timer1 animates the logo and checks timeouts
 * against LastLoginTime, while timer2 starts the service connection once after Load.
 * PhoneLoginUIUpdate, registered under the "Login" key, either stores the session, fetches module
 * and device data over HTTP and sets DialogResult.OK, or restores the input controls and shows the
 * server's message.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net.Sockets;
using System.Windows.Forms;
using solnotra.CustomControl;
using ESBasic;
using solnotra.Tool;
using System.Text;
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using System.Diagnostics;
using System.Text.RegularExpressions;
using OMCS.Passive;
using Newtonsoft.Json.Linq;
using System.Reflection;
using System.IO;
using System.Linq;
using solnotra.Model;

namespace solnotra
{
    public partial class phoneInputForm : CCWin.SkinMain
    {

        /// <summary>
        /// Caret position taken when a key goes down in the password box; the Backspace and Delete
        /// branches use it as the offset into password and textBox7, which line up one-to-one with
        /// the asterisks in the box.
        /// </summary>
        private int CursorIndex = 0;
        //首次进入登陆界面时 是否显示提示框
        private bool FirstShowtishikuang = false;
        /// <summary>
        /// Set by the parameterless constructor when saved auto-login is on, and cleared once
        /// timer1_Tick has sent the saved credentials or the user logs in by hand; timer1_Tick uses
        /// it to choose the 15 and 28 second limits instead of the 25 second one.
        /// </summary>
        private bool AutoLogin = false;

        /// <summary>
        /// List panel that the form's MouseDown handler closes; the handler also sets it back to
        /// null, so a later click does nothing.
        /// </summary>
        private ComboxPanel ComboxPanelList = null;
        /// <summary>
        /// Palette shared by the input boxes: in the handlers below, ColorPanelStatus1 is the idle
        /// background, ColorPanelStatus2 the hover background of an unfocused box and
        /// ColorPanelStatus3 the background of the box being edited.
        /// </summary>
        private SearchCompany.ColourStatus Colorstatus = null;
        //登录按钮是否允许激活标志
        private bool EnableFlag = false;

        /// <summary>
        /// Builds the form for a fresh start: sets fonts and colours, points Func at the LAN or
        /// internet endpoints, registers the Service callbacks, and, when the saved auto-login flag
        /// is "1", goes straight to the loading view so timer1 can send the stored credentials.
        /// </summary>
        public phoneInputForm()
        {
            InitializeComponent();
            // Turns off the input method editor for the password box, so typed characters come
            // through KeyPress one at a time for masking rather than as composed text.
            textpasswordinput.ImeMode = ImeMode.Disable;
            this.ShowInTaskbar = true;
            this.SetUIFont();
            // textBox7 is the hidden copy of the real password; the caps-lock icon stays hidden
            // until a handler finds Caps Lock on.
            this.textBox7.Visible = false;
            this.pictureBoxCapsLock.Visible = false;
            Colorstatus = new SearchCompany.ColourStatus();
            this.InitStyle();
            // Puts the caret at the start of the account box, ahead of the placeholder text.
            this.textaccountinput.Select(0, 0);
            this.EnableFlag = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            // Convert.ToInt32("cc", 16) is 204, so the button starts in the gray 204,204,204 that
            // every disabled path uses; it stays disabled until both boxes hold real input.
            this.buttonlogin.BaseColor = Color.FromArgb((int)Convert.ToInt32("cc", 16), (int)Convert.ToInt32("cc", 16), (int)Convert.ToInt32("cc", 16));
            // Identifier made for this form instance and passed with each Service.Request it
            // sends.
            UUID = Func.GuidTo16String();

            // These delegates are kept in Func so that both Service.Startup calls in this form,
            // from the login button and from timer2, pass the same handlers.
            Func.messaggecallback = new Service.OnMessageCallback(Service.OnMessage);
            Func.ack = new Service.OnAckCallback(Service.OnAck);
            Func.connected = new Service.OnConnectedCallback(Service.OnConnected);
            Func.authedcallback = new Service.OnAuthedCallback(Service.OnAuthed);

            // Func.Local picks between the LAN and internet endpoint sets; ServiceUrl is what
            // Service.Startup connects to, and Search is the base of the HTTP calls made after a
            // successful login.
            if (!Func.Local)
            {
                Func.ServiceUrl = InternetUrlList.ServiceUrl;
                Func.Chat = InternetUrlList.Chat;
                Func.Search = InternetUrlList.Search;
                Func.AddUrl = InternetUrlList.AddUrl;      //添加
                Func.OpenUrl = InternetUrlList.OpenUrl;    //公开动态
                Func.WebsocketUrl = InternetUrlList.WebsocketUrl;
            }
            else
            {
                Func.ServiceUrl = LanUrlList.ServiceUrl;
                Func.Chat = LanUrlList.Chat;
                Func.Search = LanUrlList.Search;
                Func.AddUrl = LanUrlList.AddUrl;        //添加
                Func.OpenUrl = LanUrlList.OpenUrl;      //公开动态
                Func.WebsocketUrl = LanUrlList.WebsocketUrl;
            }
            // Service routes acknowledgements by these keys: "Login" is the tag sent with each
            // login request, and OnAuthed raises Func.AuthFlag, which both login paths wait for.
            Service.RegisterAckCallBackFun("OnConnected", new Service.CenterCallbackHandle(OnConnected));
            Service.RegisterAckCallBackFun("OnAuthed", new Service.CenterCallbackHandle(OnAuthed));
            Service.RegisterAckCallBackFun("Login", new Service.CenterCallbackHandle(this.PhoneLoginUIUpdate));


            this.countryCombox1.ClickDropUp += new CountryCombox.ClickEventHandler(ClickDropUp);// 委托获得区号
            // A new device token is made each time this constructor runs and is sent as
            // deviceToken in every login packet.
            Func.deviceToken = Func.GuidTo16String();

            timer1.Enabled = false;
            // Only the value "1" starts auto-login here, although Load also shows the tick box as
            // set for "2".
            if (Func.AutoLoginPara1.AutoLoginFlag == "1")
            {
                buttonlogin.Content = "正在登录";
                this.EnableFlag = false;
                // Down marks the loading state, so timer1_Tick starts counting the timeout and
                // MoveLoadingLogo begins from the designer's logo position.
                autologinflagstate = AutoLoginFlagState.Down;
                this.buttonlogin.BaseColor = Color.FromArgb((int)Convert.ToInt32("cc", 16), (int)Convert.ToInt32("cc", 16), (int)Convert.ToInt32("cc", 16));
                SetShow(true);
                this.timer1.Enabled = true;
                // A 20 ms tick moves the logo 5 px at a time; MoveLoadingLogo drops the interval
                // to 1000 ms once the logo is in place.
                timer1.Interval = 20;
                // Starts the timeout clock that timer1_Tick checks on every tick.
                LastLoginTime = DateTime.Now;
                AutoLogin = true;
            }
        }

        /// <summary>
        /// Opens the form with a message that timer1 shows on its first tick. Unlike the
        /// parameterless constructor it sets no service URLs, Func callbacks or device token, and
        /// registers only the "Login" handler.
        /// </summary>
        public phoneInputForm(bool showtishikuang1, string message1)
        {
            InitializeComponent();
            textpasswordinput.ImeMode = ImeMode.Disable;
            this.SetUIFont();
            Service.RegisterAckCallBackFun("Login", new Service.CenterCallbackHandle(this.PhoneLoginUIUpdate));
            FirstShowtishikuang = showtishikuang1;
            message = message1;
            this.textBox7.Visible = false;
            this.pictureBoxCapsLock.Visible = false;
            Colorstatus = new SearchCompany.ColourStatus();
            this.InitStyle();
            this.textaccountinput.Select(0, 0);
            this.EnableFlag = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.buttonlogin.BaseColor = Color.FromArgb((int)Convert.ToInt32("cc", 16), (int)Convert.ToInt32("cc", 16), (int)Convert.ToInt32("cc", 16));
            UUID = Func.GuidTo16String();
            // timer1 runs at the designer's 500 ms here; because FirstShowtishikuang is set, its
            // first tick shows message and turns the timer off.
            timer1.Enabled = true;
            this.countryCombox1.ClickDropUp += new CountryCombox.ClickEventHandler(ClickDropUp);// 委托获得区号
        }

        /// <summary>
        /// Opens the login form in place of the given MainForm and closes that form once this one
        /// is built.
        /// </summary>
        public phoneInputForm(MainForm ss)
        {

            InitializeComponent();
            textpasswordinput.ImeMode = ImeMode.Disable;
            Colorstatus = new SearchCompany.ColourStatus();
            this.InitStyle();
            this.textaccountinput.Select(0, 0);
            if (this.status == 4)
            {
                this.pictureBoxauto.Image = Properties.Resources.dan_xuan_kuang_4;
            }
            else
            {
                this.pictureBoxauto.Image = Properties.Resources.dan_xuan_kuang_1;
            }
            this.StartPosition = FormStartPosition.CenterScreen;
            UUID = Func.GuidTo16String();
            Service.RegisterAckCallBackFun("Login", new Service.CenterCallbackHandle(this.PhoneLoginUIUpdate));
            ss.Close();
        }

        /// <summary>
        /// Registered under "OnConnected"; takes no action in this form.
        /// </summary>
        public static void OnConnected(string content, string message)
        {
        }

        /// <summary>
        /// Raises Func.AuthFlag; buttonlogin_MouseUp will not send a request until it is set, and
        /// timer1_Tick waits for it before sending the saved credentials.
        /// </summary>
        public static void OnAuthed(string content, string message)
        {
            Func.AuthFlag = true;
        }

        /// <summary>
        /// Sets fonts in pixel units with AutoScaleMode.None, so text keeps the same pixel size as
        /// the fixed control layout at any system DPI; 14F here means 14 px.
        /// </summary>
        void SetUIFont()
        {
            this.AutoScaleMode = AutoScaleMode.None;

            this.labelauto.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            this.labeldzrlogin.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            this.labelregister.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            this.textaccountinput.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            this.textpasswordinput.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            this.buttonlogin.Font = new System.Drawing.Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));

            this.labelsaoma.Font = new System.Drawing.Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            this.labelzhanghao.Font = new System.Drawing.Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
        }

        /// <summary>
        /// Puts every box in its idle colours. Convert.ToInt32 on "1e", "c9" and "d5" gives 30, 201
        /// and 213, the accent used for the active tab label, the link labels and the enabled
        /// button.
        /// </summary>
        void InitStyle()
        {
            this.labelsaoma.ForeColor = Colorstatus.ColorFontStatus1;
            this.labelzhanghao.ForeColor = Color.FromArgb((int)Convert.ToInt32("1e", 16), (int)Convert.ToInt32("c9", 16), (int)Convert.ToInt32("d5", 16));


            this.panelphone.BackColor = Colorstatus.ColorPanelStatus1;
            this.panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            this.textaccountinput.BackColor = Colorstatus.ColorPanelStatus1;
            this.textpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            this.textaccountinput.ForeColor = Colorstatus.ColorFontStatus1;
            this.textpasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
            this.labelauto.ForeColor = Colorstatus.ColorFontStatus1;
            this.labeldzrlogin.ForeColor = Color.FromArgb((int)Convert.ToInt32("1e", 16), (int)Convert.ToInt32("c9", 16), (int)Convert.ToInt32("d5", 16));
            this.labelregister.ForeColor = Color.FromArgb((int)Convert.ToInt32("1e", 16), (int)Convert.ToInt32("c9", 16), (int)Convert.ToInt32("d5", 16));
        }

        /// <summary>
        /// Switches between the loading view (true: inputs, tick box and links hidden, button gray)
        /// and the input view (false: inputs shown again, button in the 30,201,213 accent with its
        /// normal caption).
        /// </summary>
        private void SetShow(bool ShowLoading)
        {
            // When called from a thread other than the form's, the changes are passed through
            // Invoke; both branches apply the same settings.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler
                    (
                        delegate
                        {
                            if (ShowLoading)
                            {
                                this.countryCombox1.Visible = false;
                                this.panelphone.Visible = false;
                                this.textaccountinput.Visible = false;
                                this.panelpasswordinput.Visible = false;
                                this.textpasswordinput.Visible = false;
                                this.buttonlogin.BaseColor = Color.FromArgb((int)Convert.ToInt32("cc", 16), (int)Convert.ToInt32("cc", 16), (int)Convert.ToInt32("cc", 16));
                                this.pictureBoxauto.Visible = false;
                                this.labelauto.Visible = false;
                                this.labeldzrlogin.Visible = false;
                                this.labelregister.Visible = false;
                                this.pictureBoxshusplit.Visible = false;

                            }
                            else
                            {
                                this.countryCombox1.Visible = true;
                                this.panelphone.Visible = true;
                                this.textaccountinput.Visible = true;
                                this.panelpasswordinput.Visible = true;
                                this.textpasswordinput.Visible = true;
                                this.pictureBox1.Visible = true;
                                this.pictureBoxshusplit.Visible = true;
                                // Restores the designer's 76 by 76 logo at 148,92 with its still
                                // image, undoing the move and resize made by MoveLoadingLogo.
                                this.pictureBox1.Size = new Size(76, 76);
                                this.pictureBox1.Location = new Point(148, 92);
                                this.pictureBox1.Image = Properties.Resources.deng_lu_logo;
                                this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
                                this.buttonlogin.BaseColor = Color.FromArgb((int)Convert.ToInt32("1e", 16), (int)Convert.ToInt32("c9", 16), (int)Convert.ToInt32("d5", 16));
                                this.buttonlogin.Content = "登    录";
                                this.pictureBoxauto.Visible = true;
                                this.labelauto.Visible = true;
                                this.labeldzrlogin.Visible = true;
                                this.labelregister.Visible = true;
                                this.pictureBoxshusplit.Visible = false;
                            }
                        }));
            }
            else
            {
                if (ShowLoading)
                {
                    this.countryCombox1.Visible = false;
                    this.panelphone.Visible = false;
                    this.textaccountinput.Visible = false;
                    this.panelpasswordinput.Visible = false;
                    this.textpasswordinput.Visible = false;
                    this.buttonlogin.BaseColor = Color.FromArgb((int)Convert.ToInt32("cc", 16), (int)Convert.ToInt32("cc", 16), (int)Convert.ToInt32("cc", 16));
                    this.pictureBoxauto.Visible = false;
                    this.labelauto.Visible = false;
                    this.labeldzrlogin.Visible = false;
                    this.labelregister.Visible = false;
                    this.pictureBoxshusplit.Visible = false;

                }
                else
                {
                    this.countryCombox1.Visible = true;
                    this.panelphone.Visible = true;
                    this.textaccountinput.Visible = true;
                    this.panelpasswordinput.Visible = true;
                    this.textpasswordinput.Visible = true;
                    this.pictureBox1.Visible = true;
                    this.pictureBoxshusplit.Visible = true;
                    this.pictureBox1.Size = new Size(76, 76);
                    this.pictureBox1.Location = new Point(148, 92);
                    this.pictureBox1.Image = Properties.Resources.deng_lu_logo;
                    this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
                    this.buttonlogin.BaseColor = Color.FromArgb((int)Convert.ToInt32("1e", 16), (int)Convert.ToInt32("c9", 16), (int)Convert.ToInt32("d5", 16));
                    this.buttonlogin.Content = "登    录";
                    this.pictureBoxauto.Visible = true;
                    this.labelauto.Visible = true;
                    this.labeldzrlogin.Visible = true;
                    this.labelregister.Visible = true;
                    this.pictureBoxshusplit.Visible = false;
                }
            }
        }

        /// <summary>
        /// Hover styling for the scan-login tab label; the cast needs a Label sender, which holds
        /// for labelsaoma, the only control the designer wires to it.
        /// </summary>
        private void MouseEnter_Currsor(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            ((Label)sender).ForeColor = Colorstatus.ColorFontStatus2;
        }

        private void MouseLeave_Currsor(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            ((Label)sender).ForeColor = Colorstatus.ColorFontStatus3;
        }

        /// <summary>
        /// Hides this form and shows ScanForm modally at the same screen position; ShowDialog
        /// blocks here until ScanForm closes.
        /// </summary>
        private void saoma_MouseClick(object sender, MouseEventArgs e)
        {

            Point loc = new Point(this.Left, this.Top);
            ScanForm scanForm = new ScanForm(this, loc);
            this.Hide();
            scanForm.ShowDialog();
        }


        /// <summary>
        /// Any change to a non-empty account clears the stored password and puts the placeholder
        /// back in the password box, so the password has to be typed again after the account
        /// changes.
        /// </summary>
        private void textaccountinput_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(textaccountinput.Text))
            {
                this.textpasswordinput.Text = "请输入密码";
                this.textBox7.Text = "";
                this.password = "";
            }

            // PasswordChar '\0' shows the password box's text as it is; the masking comes from
            // KeyPress writing asterisks, not from PasswordChar.
            this.textpasswordinput.PasswordChar = '\0';
            // Text containing "请输入" is the placeholder hint, and this check and every later one
            // treat it as no input.
            if (textaccountinput.Text.Contains("请输入"))
            {
                this.panelphone.BackColor = Colorstatus.ColorPanelStatus3;
                this.textaccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                this.textaccountinput.ForeColor = Colorstatus.ColorFontStatus3;
                this.textpasswordinput.Select(0, 0);
                this.textpasswordinput.ScrollToCaret();
                // When the user types into a box that still shows the placeholder, the text
                // becomes the typed characters followed by the hint, and this cuts the hint off.
                // Example: typing 1 with the caret at 0 gives "1请输入手机号", IndexOf returns 1, and
                // the text becomes "1". Setting Text raises this handler again, and the new text
                // takes the else branch.
                if (this.textaccountinput.Focused)
                {
                    string strtemp = this.textaccountinput.Text;
                    int index = strtemp.IndexOf("请输入");
                    this.textaccountinput.Text = strtemp.Substring(0, index);
                    this.textaccountinput.Select(this.textaccountinput.TextLength, 0);
                    this.textaccountinput.ScrollToCaret();
                }
            }
            else
            {
                // The button is enabled only when both boxes hold real text. The first step has
                // just put the placeholder back in the password box whenever the account is
                // non-empty, so an account edit leaves the button disabled;
                // textpasswordinput_TextChanged enables it again once a password is typed.
                if (!string.IsNullOrEmpty(textpasswordinput.Text) && !textpasswordinput.Text.Contains("请输入") && !string.IsNullOrEmpty(textaccountinput.Text))
                {
                    this.buttonlogin.BaseColor = Color.FromArgb((int)Convert.ToInt32("1e", 16), (int)Convert.ToInt32("c9", 16), (int)Convert.ToInt32("d5", 16));
                    this.EnableFlag = true;
                }
                else
                {
                    this.buttonlogin.BaseColor = Color.FromArgb((int)Convert.ToInt32("cc", 16), (int)Convert.ToInt32("cc", 16), (int)Convert.ToInt32("cc", 16));
                    this.EnableFlag = false;
                }
                this.textaccountinput.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// A click on the account box clears its placeholder so typing starts from empty, paints it
        /// as the box being edited, and returns the password box to idle colours; an empty password
        /// box gets its placeholder back first.
        /// </summary>
        private void textaccountinput_MouseClick(object sender, MouseEventArgs e)
        {
            if (string.IsNullOrEmpty(this.textpasswordinput.Text))
            {
                this.textpasswordinput.Text = "请输入密码"; this.textBox7.Text = ""; password = "";
                this.textpasswordinput.PasswordChar = '\0';
            }
            if (textaccountinput.Text.Contains("请输入"))
            {
                this.textaccountinput.Text = "";
                this.textaccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                this.panelphone.BackColor = Colorstatus.ColorPanelStatus3;
                this.textaccountinput.ForeColor = Colorstatus.ColorFontStatus1;
                this.textaccountinput.Select(0, 0);
                this.textaccountinput.ScrollToCaret();
            }
            else
            {
                this.textaccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                this.panelphone.BackColor = Colorstatus.ColorPanelStatus3;
                this.textaccountinput.ForeColor = Color.Black;
            }
            // Scrolls the password box back to its first character while it is idle.
            if (!string.IsNullOrEmpty(textpasswordinput.Text))
            {
                this.textpasswordinput.Select(0, 0);
                this.textpasswordinput.ScrollToCaret();
            }
            this.textpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            this.panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            this.textpasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
        }

        /// <summary>
        /// A click on the password box fills an empty account box with a placeholder hint, shows
        /// the caps-lock icon when GetKeyState reports Caps Lock, and clears the password
        /// placeholder so typing starts from empty.
        /// </summary>
        private void textpasswordinput_MouseClick(object sender, MouseEventArgs e)
        {
            if (string.IsNullOrEmpty(this.textaccountinput.Text))
            {
                this.textaccountinput.Text = "请输入电子人号";
            }
            int i;
            // GetKeyState returns a short whose low bit is set while Caps Lock is toggled on and
            // whose high bit is set while the key is held down, so any nonzero value shows the
            // icon.
            if (GetKeyState(VK_CAPITAL) == 0)
            {
                i = 0;
            }
            else
            {
                i = 1;
            }
            if (i != 0)
            {
                pictureBoxCapsLock.Visible = true;
            }
            if (this.textpasswordinput.Text.Contains("请输入"))
            {
                this.textpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                this.panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                this.textpasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
                this.textpasswordinput.Select(0, 0);
                this.textpasswordinput.ScrollToCaret();
                // Clearing Text raises textpasswordinput_TextChanged, which sees an empty box and
                // empties password and textBox7 as well.
                this.textpasswordinput.Text = "";
            }
            else
            {
                // With no selection the caret goes after the last asterisk, which is where
                // KeyPress appends the next one.
                if (this.textpasswordinput.SelectionLength == 0)
                {
                    this.textpasswordinput.Select(this.textpasswordinput.TextLength, 0);
                    this.textpasswordinput.ScrollToCaret();
                }
                this.textpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                this.panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                this.textpasswordinput.ForeColor = Color.Black;
            }
            this.textaccountinput.BackColor = Colorstatus.ColorPanelStatus1;
            this.panelphone.BackColor = Colorstatus.ColorPanelStatus1;
            this.textaccountinput.ForeColor = Colorstatus.ColorFontStatus1;
        }

        /// <summary>
        /// status picks the tick box image: 1 to 3 go with the auto-login flag off and 4 to 6 with
        /// it on, as Load and MouseUp show. Entering moves 1 to 2 and 4 to 5.
        /// </summary>
        private void pictureBoxauto_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            if (status == 1)
            {
                pictureBoxauto.Image = Properties.Resources.dan_xuan_kuang_2;
                status = 2;
            }
            if (status == 4)
            {
                pictureBoxauto.Image = Properties.Resources.dan_xuan_kuang_5;
                status = 5;
            }
        }
        /// <summary>
        /// Leaving restores the resting image: 5 goes back to 4, and 2 or 3 back to 1.
        /// </summary>
        private void pictureBoxauto_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            if (status == 5)
            {
                pictureBoxauto.Image = Properties.Resources.dan_xuan_kuang_4;
                status = 4;
            }
            if (status == 3)
            {
                pictureBoxauto.Image = Properties.Resources.dan_xuan_kuang_1;
                status = 1;
            }
            if (status == 2)
            {
                pictureBoxauto.Image = Properties.Resources.dan_xuan_kuang_1;
                status = 1;
            }
        }

        /// <summary>
        /// Pressing moves 2 to 3 and 5 to 6; a press that starts in any other state changes
        /// nothing.
        /// </summary>
        private void pictureBoxauto_MouseDown(object sender, MouseEventArgs e)
        {
            if (status == 2)
            {
                pictureBoxauto.Image = Properties.Resources.dan_xuan_kuang_3;
                status = 3;
            }
            if (status == 5)
            {
                pictureBoxauto.Image = Properties.Resources.dan_xuan_kuang_6;
                status = 6;
            }
        }

        /// <summary>
        /// Release commits the toggle. Example: from 1, enter gives 2, press 3, release 5 with
        /// AutoLoginFlag "1", and leaving rests at 4; from 4, enter gives 5, press 6, release 3
        /// with the flag "0", and leaving rests at 1. PhoneLoginUIUpdate writes the flag to the
        /// settings after a successful login.
        /// </summary>
        private void pictureBoxauto_MouseUp(object sender, MouseEventArgs e)
        {
            if (status == 3)
            {
                pictureBoxauto.Image = Properties.Resources.dan_xuan_kuang_5;
                status = 5;
                Func.AutoLoginPara1.AutoLoginFlag = "1";
            }
            if (status == 6)
            {
                pictureBoxauto.Image = Properties.Resources.dan_xuan_kuang_3;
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
        /// Hover colour 75,211,221 (from "4b", "d3" and "dd") for the two link labels;
        /// labelregister shares this handler and the leave handler, which restores 30,201,213.
        /// </summary>
        private void labeldzrlogin_MouseEnter(object sender, EventArgs e)
        {
            ((Label)sender).ForeColor = Color.FromArgb((int)Convert.ToInt32("4b", 16), (int)Convert.ToInt32("d3", 16), (int)Convert.ToInt32("dd", 16));
            this.Cursor = Cursors.Hand;
        }

        private void labeldzrlogin_MouseLeave(object sender, EventArgs e)
        {
            ((Label)sender).ForeColor = Color.FromArgb((int)Convert.ToInt32("1e", 16), (int)Convert.ToInt32("c9", 16), (int)Convert.ToInt32("d5", 16));
            this.Cursor = Cursors.Arrow;
        }

        private void register_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Switches to the other login form: hides this one and shows solnotraInputForm modally at
        /// the same position.
        /// </summary>
        private void labeldzrlogion_MouseClick(object sender, MouseEventArgs e)
        {
            Point loc = new Point(this.Left, this.Top);
            solnotraInputForm dzrinputform = new solnotraInputForm(this, loc);
            this.Hide();
            dzrinputform.ShowDialog();
        }

        /// <summary>
        /// Hover on the account box or its panel: an unfocused box gets the hover background, and
        /// the box being edited keeps its editing background.
        /// </summary>
        private void textaccountinput_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.IBeam;
            if (!this.textaccountinput.Focused)
            {
                this.textaccountinput.BackColor = Colorstatus.ColorPanelStatus2;
                this.panelphone.BackColor = Colorstatus.ColorPanelStatus2;
            }
            else
            {
                this.textaccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                this.panelphone.BackColor = Colorstatus.ColorPanelStatus3;
            }
        }

        /// <summary>
        /// Leaving returns only an unfocused box to idle, so the box being edited keeps its colour.
        /// </summary>
        private void textaccountinput_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            if (!this.textaccountinput.Focused)
            {
                this.panelphone.BackColor = Colorstatus.ColorPanelStatus1;
                this.textaccountinput.BackColor = Colorstatus.ColorPanelStatus1;
            }
        }

        /// <summary>
        /// Same hover rule as the account box, applied to the password box and its panel.
        /// </summary>
        private void textpasswordinput_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.IBeam;
            if (!this.textpasswordinput.Focused)
            {
                this.textpasswordinput.BackColor = Colorstatus.ColorPanelStatus2;
                this.panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus2;
            }
            else
            {
                this.textpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                this.panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
            }
        }

        /// <summary>
        /// Leaving returns the password box to idle only when it does not have focus.
        /// </summary>
        private void textpasswordinput_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            if (!this.textpasswordinput.Focused)
            {
                this.textpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
                this.panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            }
        }

        //点击区域列表处理
        public void ClickDropUp(object sender, bool DropDown)
        {
            // After the country list is used, the password box is set to idle first, then the text
            // box that still has focus is painted as the one being edited, with the caret at the
            // start for placeholder text or at the end for real text.
            this.textpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            this.panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            this.textpasswordinput.ForeColor = Colorstatus.ColorFontStatus1;

            if (this.textaccountinput.Focused)
            {
                if (textaccountinput.Text.Contains("请输入"))
                {
                    this.textaccountinput.ForeColor = Colorstatus.ColorFontStatus1;
                    this.textaccountinput.Select(0, 0);
                    this.textaccountinput.ScrollToCaret();
                }
                else
                {
                    this.textaccountinput.ForeColor = Color.Black;
                    this.textaccountinput.Select(this.textaccountinput.TextLength, 0);
                    this.textaccountinput.ScrollToCaret();
                }
                this.textaccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                this.panelphone.BackColor = Colorstatus.ColorPanelStatus3;
            }
            if (this.textpasswordinput.Focused)
            {
                this.panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                this.textpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                this.textpasswordinput.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Close button images: guan_bi_5 while hovered, guan_bi_6 while pressed, guan_bi_4
        /// otherwise.
        /// </summary>
        private void pictureBoxClose_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBoxClose.Image = Properties.Resources.guan_bi_5;
            this.Cursor = Cursors.Hand;
        }
        private void pictureBoxClose_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBoxClose.Image = Properties.Resources.guan_bi_4;
            this.Cursor = Cursors.Arrow;
        }

        private void pictureBoxClose_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBoxClose.Image = Properties.Resources.guan_bi_6;
        }

        /// <summary>
        /// The close happens on release; Func.GetIfLogin is called before the form closes.
        /// </summary>
        private void pictureBoxClose_MouseUp(object sender, MouseEventArgs e)
        {
            this.pictureBoxClose.Image = Properties.Resources.guan_bi_4;
            //只知道了电子人号 和 账号 但不知道是否发送消息  不能关闭 服务
            Func.GetIfLogin();
            this.Close();
        }

        private void UpdataAreaCode(object sender, ComboxPanel.ClickSelectEventArgs e)
        {
            if (ComboxPanelList != null)
            {
                this.ComboxPanelList.Close();
                this.ComboxPanelList = null;
            }

        }

        /// <summary>
        /// Hover and leave colours apply only while EnableFlag is set, so a disabled button stays
        /// gray: 34,220,230 on hover and 30,201,213 after leaving.
        /// </summary>
        private void buttonlogin_MouseEnter(object sender, EventArgs e)
        {

            if (EnableFlag)
            {
                this.Cursor = Cursors.Hand;
                buttonlogin.BaseColor = Color.FromArgb((int)Convert.ToInt32("22", 16), (int)Convert.ToInt32("dc", 16), (int)Convert.ToInt32("e6", 16));
            }
        }

        private void buttonlogin_MouseLeave(object sender, EventArgs e)
        {
            if (EnableFlag)
            {
                this.Cursor = Cursors.Arrow;
                buttonlogin.BaseColor = Color.FromArgb((int)Convert.ToInt32("1e", 16), (int)Convert.ToInt32("c9", 16), (int)Convert.ToInt32("d5", 16));
            }
        }

        /// <summary>
        /// Runs the whole manual login: checks both boxes, refuses a number that Func.GetIfLogin
        /// reports as already logged in, makes sure the service is started and authorised, checks
        /// +86 numbers, then sends the request and switches to the loading view. Enter in either
        /// text box also calls it with null arguments, which it does not read.
        /// </summary>
        private void buttonlogin_MouseUp(object sender, MouseEventArgs e)
        {
            // Focusing the button takes focus off both text boxes, so their Focused-based
            // colouring treats neither as being edited.
            buttonlogin.Focus();
            if (EnableFlag)
            {
                // Each failed check shows its message above the button and returns with the form
                // unchanged, so the user can correct the input and press again.
                if (this.textaccountinput.Text.Contains("请输入") || this.textaccountinput.TextLength == 0)
                {
                    ShowTiShiKuang("请输入账号");
                    return;
                }
                if (this.textpasswordinput.Text.Contains("请输入") || this.textpasswordinput.TextLength == 0)
                {
                    ShowTiShiKuang("请输入密码");
                    return;
                }

                // The full number is the country code from countryCombox1 followed by the typed
                // digits, e.g. "+86" and "123" give "+86123".
                string phonenum = this.countryCombox1.GetContent() + this.textaccountinput.Text;
                bool alreadyLoggedIn = Func.GetIfLogin(0, phonenum);

                // Func.DebugTest skips the duplicate-login check.
                if (Func.DebugTest)
                {
                    alreadyLoggedIn = false;
                }

                if (alreadyLoggedIn)
                {
                    string tishiinfo = "您已经登录" + phonenum + "，不能重复登录";
                    ShowTiShiKuang(tishiinfo);
                    return;
                }

                //此前需要开始服务
                if (!Func.StartServiceFlag)
                {
                    int x = System.Diagnostics.Process.GetCurrentProcess().Threads.Count;
                    // Starts the service connection with the stored Func callbacks when timer2 has
                    // not already done so; StartServiceFlag records success, so later presses skip
                    // this step.
                    Func.StartServiceFlag = Service.Startup(Func.connected, Func.authedcallback, Func.messaggecallback, Func.ack, true, Func.ServiceUrl, 1976);
                    if (!Func.StartServiceFlag)
                    {
                        ShowTiShiKuang("连接服务器失败,请重新登录");
                        return;
                    }
                }
                // A started service is not enough: the request waits for Func.AuthFlag, which the
                // OnAuthed callback raises.
                if (!Func.AuthFlag)
                {
                    ShowTiShiKuang("连接服务器失败,请重新登录");
                    return;
                }

                bool phoneValid = true;
                // Only +86 numbers are checked with Func.JudgePhoneNum; other country codes pass
                // as typed.
                if (this.countryCombox1.GetContent() == "+86")
                {
                    phoneValid = Func.JudgePhoneNum(this.textaccountinput.Text);
                }
                if (!phoneValid)
                {
                    ShowTiShiKuang("请输入有效手机号");
                    return;
                }
                this.buttonlogin.Content = "正在登录";
                string phone = this.countryCombox1.GetContent() + this.textaccountinput.Text.Trim();
                // The real password comes from the password field, not from the box, which holds
                // asterisks; it is also kept in Func.PersonInfo for the session.
                Func.PersonInfo.password = password;
                // The packet is the JSON object {phone, pwd, deviceToken, type}, sent as UTF-8
                // bytes.
                string packetValue = JsonConvert.SerializeObject(new
                Dictionary<object, object>()
                {
                    { "phone",phone},
                    { "pwd",password},
                    { "deviceToken",Func.deviceToken},
                    { "type",Func.LoginType}
                });
                // Restarting LastLoginTime here starts the 25 second timeout that timer1_Tick
                // applies once the loading view is up.
                LastLoginTime = DateTime.Now;
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(packetValue);
                byte[] retbytes = System.Text.Encoding.UTF8.GetBytes("Login");

                // The "Login" tag is the key that PhoneLoginUIUpdate is registered under in the
                // constructors.
                Service.Request(4, "LoginApp.memberLoginByPhone", retbytes, UUID, bytes);

                // Clearing AutoLogin stops timer1_Tick from also sending saved credentials.
                // EnableFlag stays false until a reply or a timeout, so another press is ignored.
                AutoLogin = false;
                this.EnableFlag = false;
                this.autologinflagstate = AutoLoginFlagState.Down;
                SetShow(true);
                // timer1 at 20 ms now drives the logo animation and the timeout check.
                timer1.Enabled = true;
                timer1.Interval = 20;
            }
        }

        private void buttonlogin_MouseDown(object sender, MouseEventArgs e)
        {
            if (EnableFlag)
            {
                // Pressed colour 26,180,206, shown only while the button is enabled.
                buttonlogin.BaseColor = Color.FromArgb((int)Convert.ToInt32("1a", 16), (int)Convert.ToInt32("b4", 16), (int)Convert.ToInt32("ce", 16));

            }
        }

        /// <summary>
        /// Shows a topmost TiShikuag with the given text, 186 by 34, centred across the form with
        /// its top 14 px above the login button. Example: with Width 372 and the button at y 293,
        /// it sits at Left + 93, Top + 279.
        /// </summary>
        private void ShowTiShiKuang(string title)
        {
            try
            {
                // Uses Invoke to run on the form's thread when needed; both branches build the
                // same window.
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler
                        (
                            delegate
                            {
                                TiShikuag tooltipwindow = new TiShikuag();
                                tooltipwindow.Size = new Size(186, 34);
                                tooltipwindow.SetTitle(title);
                                tooltipwindow.StartPosition = FormStartPosition.Manual;
                                tooltipwindow.Location = new Point(this.Left + (this.Width - tooltipwindow.Width) / 2, this.Top + buttonlogin.Location.Y - 14);
                                tooltipwindow.TopMost = true;
                                tooltipwindow.Show();
                                LastShowTiShi = DateTime.Now;
                            }));
                }
                else
                {
                    TiShikuag tooltipwindow = new TiShikuag();
                    tooltipwindow.Size = new Size(186, 34);
                    tooltipwindow.SetTitle(title);
                    tooltipwindow.StartPosition = FormStartPosition.Manual;
                    tooltipwindow.Location = new Point(this.Left + (this.Width - tooltipwindow.Width) / 2, this.Top + buttonlogin.Location.Y - 14);
                    tooltipwindow.TopMost = true;
                    tooltipwindow.Show();
                    LastShowTiShi = DateTime.Now;
                }
            }
            catch (Exception ex)
            {
                // A failure to show the message is swallowed, and it is written to the error log
                // only when Func.LogErrorWrite is set.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   PhoneInputFormShowTiShiKuang:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// A click on the form background closes an open ComboxPanel list and clears the reference.
        /// </summary>
        private void phoneInputForm_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (ComboxPanelList != null)
                {
                    this.ComboxPanelList.Close();
                    this.ComboxPanelList = null;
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
        /// Handles the reply to a "Login" request. On state "0" it stores the session, creates
        /// local data, refreshes the followed company's module, role and device data over HTTP,
        /// saves the login settings and sets DialogResult.OK; on any other state it brings back the
        /// input view and shows the reply's info text.
        /// </summary>
        public void PhoneLoginUIUpdate(string content, string message)
        {
            DataType.PersonInfo tempClass = new DataType.PersonInfo(message);
            if (tempClass.state == "0")
            {
                // Maps the keys "0" to "14" to the local table names that XmlHelper4.CreatChatFile
                // sets up in Func.database.
                Dictionary<string, string> tabel = new Dictionary<string, string>();
                tabel.Add("0", Func.robottabelname);
                tabel.Add("1", Func.persontabelname);
                tabel.Add("2", Func.grouptabelname);
                tabel.Add("3", Func.Deletetabelname);
                tabel.Add("4", Func.Emojiabelname);
                tabel.Add("5", Func.MyConcerdCompanyTabelName);
                tabel.Add("6", Func.PersonCompanyInfoTabelName);
                tabel.Add("7", Func.GroupAndPersonInfoTabelName);
                tabel.Add("8", Func.GroupAndCompanyMemberInfo);
                tabel.Add("9", Func.CompanyAddressMemberInfoTabelName);
                tabel.Add("10", Func.UpdatedDataTabel);
                tabel.Add("11", Func.LoginTableName);
                tabel.Add("12", Func.FavoriteExpression);
                tabel.Add("13", Func.LatestNews);
                tabel.Add("14", Func.DeleteOneRecord);

                // Func.PersonInfo now holds the server's member data; its phone and password
                // become the stored auto-login credentials, the password having been put there
                // before the request was sent.
                Func.CopyPersonInfo(tempClass);
                Func.AutoLoginPara1.username = Func.PersonInfo.phone;
                Func.AutoLoginPara1.password = Func.PersonInfo.password;

                // Local data is kept under the user's Documents folder (SpecialFolder.Personal).
                string mydocpath = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);


                //创建本地数据 不用进行更新不用下载任何东西
                XmlHelper4.CreatChatFile(Func.SOLNOTRAExePath, mydocpath, ref Func.database, tabel, Func.AutoLoginPara1.LastVersion);

                Func.filetemppath = Path.Combine(Func.FileRecv, "tempfile");

                // Func.Mylistitem holds the followed company, its module list and ModuleStatus;
                // GetMyCommapny fills it from the local table.
                if (Func.Mylistitem == null)
                {
                    Func.Mylistitem = new Func.CloudSearch();
                }
                XmlHelper4.GetMyCommapny(Func.MyConcerdCompanyTabelName, Func.database, ref (Func.Mylistitem));
                // The HTTP refresh below runs only when ModuleStatus is -1, and each call that
                // gets an empty reply or one containing "需要登录" sets it back to -1.
                if (Func.Mylistitem.ModuleStatus != -1)
                {
                    System.Threading.Thread.Sleep(1000);
                }
                if (Func.Mylistitem.ModuleStatus == -1)
                {
                    // isUse defaults to "-1" and is saved as it is when the first reply has no
                    // isUse field.
                    string isUse = "-1";
                    // First call: FindPayLast with memId, ppId and token, sent as JSON.
                    string RequestUrl = Func.Search + "/webPP/api/cloud/module/FindPayLast";
                    Dictionary<object, object> testpara = new Dictionary<object, object>();
                    testpara.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                    testpara.Add("ppId", Func.Mylistitem.pubActId);
                    testpara.Add("token", Func.PersonInfo.token);
                    string sendvaue = JsonConvert.SerializeObject(testpara);
                    string remessage = http.HttpPost(RequestUrl, sendvaue);
                    if (String.IsNullOrEmpty(remessage))
                    {
                        Func.Mylistitem.ModuleStatus = -1;
                    }
                    else if (remessage.Contains("需要登录"))
                    {
                        Func.Mylistitem.ModuleStatus = -1;
                    }
                    else
                    {
                        // The reply's "params" value is turned back into JSON text and parsed
                        // again to read isUse; e.g. {"params":{"isUse":1}} gives "1".
                        if (remessage.Contains("isUse"))
                        {
                            remessage = JObject.Parse(remessage)["params"].ToString();
                            isUse = JObject.Parse(remessage)["isUse"].ToString();
                        }
                        //查询 创建者的 角色
                        RequestUrl = Func.Search + "/webPP/api/getMemRoleList";
                        // Second call: the member's role list for the company. The module and
                        // device calls run only when its state is "0".
                        testpara.Clear();
                        testpara.Add("memId", Convert.ToInt32(tempClass.memId));
                        testpara.Add("ppId", Convert.ToInt32(Func.Mylistitem.pubActId));
                        testpara.Add("token", tempClass.token);
                        testpara.Add("solnotraId", Func.PersonInfo.memId);
                        sendvaue = JsonConvert.SerializeObject(testpara);
                        remessage = http.HttpPost(RequestUrl, sendvaue);

                        if (String.IsNullOrEmpty(remessage))
                        {
                            Func.Mylistitem.ModuleStatus = -1;
                        }
                        else if (remessage.Contains("需要登录"))
                        {
                            Func.Mylistitem.ModuleStatus = -1;
                        }
                        else if (JObject.Parse(remessage)["state"].ToString() == "0")
                        {
                            // 获取角色标签
                            RequestUrl = Func.Search + "/webPP/module/selectModuleList";
                            testpara.Clear();
                            testpara.Add("memId", Convert.ToInt32(tempClass.memId));
                            testpara.Add("ppId", Convert.ToInt32(Func.Mylistitem.pubActId));
                            testpara.Add("token", tempClass.token);
                            testpara.Add("solnotraId", tempClass.memId);
                            sendvaue = JsonConvert.SerializeObject(testpara);
                            remessage = http.HttpPost(RequestUrl, sendvaue);

                            if (String.IsNullOrEmpty(remessage))
                            {
                                Func.Mylistitem.ModuleStatus = -1;
                            }
                            else if (remessage.Contains("需要登录"))
                            {
                                Func.Mylistitem.ModuleStatus = -1;
                            }
                            else
                            {
                                // The module list is emptied in place, or created, before the new
                                // items are added.
                                if (Func.Mylistitem.Module != null)
                                {
                                    Func.Mylistitem.Module.Clear();
                                }
                                else
                                {
                                    Func.Mylistitem.Module = new List<Func.ModuleResult>();
                                }
                                Func.Mylistitem.Module.Clear();
                                List<Func.ModuleResult> Modulelist = new List<Func.ModuleResult>();

                                // Modules parsed from the reply are sorted by order_id ascending;
                                // ModuleStatus becomes 0 for an empty list and 2 otherwise, and
                                // each item is copied through the ModuleResult constructor into
                                // Func.Mylistitem.Module.
                                Modulelist = Func.InitModuleResult(remessage, "", false);
                                if (Modulelist.Count == 0)
                                {
                                    Func.Mylistitem.ModuleStatus = 0;
                                }
                                else
                                {
                                    Func.Mylistitem.ModuleStatus = 2;
                                    if (Modulelist != null && Modulelist.Count > 0)
                                    {
                                        Modulelist = (from item1 in Modulelist orderby item1.order_id ascending select item1).ToList();
                                    }
                                }
                                for (int y = 0; y < Modulelist.Count; y++)
                                {
                                    Func.ModuleResult item = new Func.ModuleResult(Modulelist[y]);
                                    Func.Mylistitem.Module.Add(item);
                                }
                            }
                            // Fourth call: the first page of 20 items with usages 0 and accessType
                            // 2. It runs after the module call whatever that call returned, as
                            // long as the role call gave state "0".
                            RequestUrl = Func.Search + "/mtc/tMtcMaterial/getPage2";
                            testpara.Clear();
                            testpara.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                            testpara.Add("ppId", Convert.ToInt32(Func.Mylistitem.pubActId));
                            testpara.Add("token", Func.PersonInfo.token);
                            testpara.Add("usages", 0);
                            testpara.Add("accessType", 2);
                            testpara.Add("page", 1);
                            testpara.Add("pageSize", 20);
                            sendvaue = JsonConvert.SerializeObject(testpara);
                            remessage = http.HttpPost(RequestUrl, sendvaue);

                            if (String.IsNullOrEmpty(remessage))
                            {
                                Func.Mylistitem.ModuleStatus = -1;
                            }
                            else if (remessage.Contains("需要登录"))
                            {
                                Func.Mylistitem.ModuleStatus = -1;
                            }
                            else
                            {
                                // A non-empty list turns EnableYuanChengTioshi on and takes
                                // shortCode from its first entry; UpdateModule then writes the
                                // modules, that flag, isUse and shortCode back to the local table.
                                DeviceResponseInfo DeviceResponse = JsonConvert.DeserializeObject<DeviceResponseInfo>(remessage);
                                string shortCode = "";
                                if (DeviceResponse != null && DeviceResponse.@params != null && DeviceResponse.@params.pageInfo != null
                                    && DeviceResponse.@params.pageInfo.list != null && DeviceResponse.@params.pageInfo.list.Length > 0)
                                {
                                    Func.Mylistitem.EnableYuanChengTioshi = true;
                                    shortCode = DeviceResponse.@params.pageInfo.list[0].shortCode;
                                }
                                XmlHelper4.UpdateModule(Func.MyConcerdCompanyTabelName, Func.database, Func.Mylistitem.pubActId, Func.Mylistitem.Module, Func.Mylistitem.EnableYuanChengTioshi, (isUse), shortCode);
                            }
                        }
                    }
                }


                string CurVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString() + ".5";
                XmlHelper.SetAutoLoginFlag(Func.SettingTablename, Func.databasecfg, Func.AutoLoginPara1, CurVersion);
                // Records the member id and phone as logged in, then stops timer1 so no timeout
                // fires after success.
                XmlHelper.SetHaveLogin(Func.SettingTablename, Func.databasecfg, Func.PersonInfo.memId, Func.PersonInfo.phone);
                timer1.Enabled = false;
                // Setting DialogResult ends the form's modal loop when it was shown with
                // ShowDialog.
                this.DialogResult = DialogResult.OK;
                return;
            }
            else
            {
                // The failure work runs on the form's thread: the timer stops, the input view
                // returns, the server's info text is shown and the button is enabled again.
                this.Invoke(new EventHandler(delegate
                {
                    timer1.Enabled = false;
                    SetShow(false);
                    this.autologinflagstate = AutoLoginFlagState.NoAutoLogin;
                    ShowTiShiKuang(tempClass.info);
                    this.buttonlogin.BaseColor = Color.FromArgb((int)Convert.ToInt32("1e", 16), (int)Convert.ToInt32("c9", 16), (int)Convert.ToInt32("d5", 16));
                    this.EnableFlag = true;
                }));
            }
        }

        /// <summary>
        /// One timer drives three things: the one-time startup message, sending saved credentials
        /// once the service is authorised, and the loading animation with its timeouts, measured
        /// from LastLoginTime.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // The startup message uses a 240 px wide window, which puts it at Left + 66 on a 372
            // px form, and then turns the timer off.
            if (FirstShowtishikuang)
            {
                LastShowTiShi = DateTime.Now;
                TiShikuag tooltipwindow = new TiShikuag();
                tooltipwindow.Size = new Size(240, 34);
                tooltipwindow.SetTitle(message);
                tooltipwindow.StartPosition = FormStartPosition.Manual;
                tooltipwindow.Location = new Point(this.Left + (this.Width - tooltipwindow.Width) / 2, this.Top + buttonlogin.Location.Y - 14);
                tooltipwindow.TopMost = true;
                tooltipwindow.Show();
                timer1.Enabled = false;
                FirstShowtishikuang = false;
            }

            double seconds = (DateTime.Now - LastLoginTime).TotalSeconds;
            // The form counts as loading in states Down, FixedDown and FixedAnamation; the failure
            // branch of PhoneLoginUIUpdate leaves them by setting NoAutoLogin.
            bool loading = autologinflagstate == AutoLoginFlagState.Down
                || autologinflagstate == AutoLoginFlagState.FixedDown
                || autologinflagstate == AutoLoginFlagState.FixedAnamation;

            if (AutoLogin)
            {
                // With auto-login pending, the saved credentials go out on the first tick after
                // Func.AuthFlag is raised, after the same duplicate-login check as a manual login.
                if (Func.AuthFlag)
                {
                    string username = Func.AutoLoginPara1.username;
                    bool alreadyLoggedIn = Func.GetIfLogin(0, username);
                    if (Func.DebugTest)
                    {
                        alreadyLoggedIn = false;
                    }
                    if (alreadyLoggedIn)
                    {
                        string tishiinfo = "您已经登录" + Func.AutoLoginPara1.username + "，不能重复登录";
                        ShowTiShiKuang(tishiinfo);
                        this.EnableFlag = true;
                        SetShow(false);
                        timer1.Enabled = false;
                        this.buttonlogin.Content = "登    录";
                        this.buttonlogin.BaseColor = Color.FromArgb((int)Convert.ToInt32("1e", 16), (int)Convert.ToInt32("c9", 16), (int)Convert.ToInt32("d5", 16));
                        return;
                    }

                    Dictionary<string, string> loginpara = new Dictionary<string, string>();
                    loginpara.Add("phone", Func.AutoLoginPara1.username);
                    loginpara.Add("pwd", Func.AutoLoginPara1.password);
                    loginpara.Add("deviceToken", Func.deviceToken);
                    loginpara.Add("type", Func.LoginType);
                    Func.PersonInfo.password = Func.AutoLoginPara1.password;
                    string packetValue = JsonConvert.SerializeObject(loginpara);
                    // LastLoginTime restarts when the request goes out and AutoLogin is cleared,
                    // so later ticks take the else-if branch with its 25 second limit.
                    LastLoginTime = DateTime.Now;
                    byte[] bytes = System.Text.Encoding.UTF8.GetBytes(packetValue);
                    byte[] retbytes = System.Text.Encoding.UTF8.GetBytes("Login");
                    Service.Request(4, "LoginApp.memberLoginByPhone", retbytes, UUID, bytes);
                    this.EnableFlag = false;
                    AutoLogin = false;
                    return;
                }

                // This branch is reached only while Func.AuthFlag is still false, so the 15 s
                // limit applies whenever the button is disabled; e.g. at 16 s without
                // authorisation LoginTimeout runs. Before a limit is reached, each tick moves the
                // logo.
                if (loading)
                {
                    if (!Func.AuthFlag && seconds > 15 && !EnableFlag)
                    {
                        LoginTimeout();
                        return;
                    }
                    if (seconds > 28)
                    {
                        if (!EnableFlag)
                        {
                            LoginTimeout();
                        }
                    }
                    else
                    {
                        MoveLoadingLogo();
                    }
                }
            }
            else if (loading)
            {
                // After a request has been sent the wait is 25 s, and the timeout fires only while
                // the button is still disabled.
                if (seconds > 25)
                {
                    if (!EnableFlag)
                    {
                        LoginTimeout();
                    }
                }
                else
                {
                    MoveLoadingLogo();
                }
            }
        }

        //登录超时 恢复登录界面
        private void LoginTimeout()
        {
            // Also stops timer1, so no further ticks run until a new login starts it again.
            this.buttonlogin.Content = "登    录";
            this.EnableFlag = true;
            SetShow(false);
            ShowTiShiKuang("连接服务器失败");
            timer1.Enabled = false;
            this.buttonlogin.BaseColor = Color.FromArgb((int)Convert.ToInt32("1e", 16), (int)Convert.ToInt32("c9", 16), (int)Convert.ToInt32("d5", 16));
        }

        //登录中 头像下移后播放动画
        private void MoveLoadingLogo()
        {
            // Traced from the designer position y 92: ten ticks move the logo 5 px each to 142;
            // the next computes 147, not below 145, and in state Down moves to 147 and sets
            // FixedDown; the one after swaps in the 90 by 90 animated image at 141,145 and slows
            // the timer to 1000 ms. 141 is 148 minus half the 14 px growth, which keeps the logo
            // centred. In FixedAnamation, later calls change nothing.
            int top = this.pictureBox1.Location.Y + 5;
            if (top < 145)
            {
                this.pictureBox1.Location = new Point(this.pictureBox1.Location.X, top);
                autologinflagstate = AutoLoginFlagState.Down;
                return;
            }
            if (autologinflagstate == AutoLoginFlagState.Down)
            {
                this.pictureBox1.Location = new Point(this.pictureBox1.Location.X, top);
                autologinflagstate = AutoLoginFlagState.FixedDown;
                return;
            }
            if (autologinflagstate == AutoLoginFlagState.FixedDown)
            {
                this.pictureBox1.Size = new Size(90, 90);
                this.pictureBox1.Location = new Point(141, 145);
                this.pictureBox1.Image = Properties.Resources.deng_lu_tou_xiang_dong_hua;
                autologinflagstate = AutoLoginFlagState.FixedAnamation;
                timer1.Interval = 1000;
            }
        }

        /// <summary>
        /// States of the loading logo. In timer1_Tick only Down, FixedDown and FixedAnamation count
        /// as loading; NoAutoLogin is the starting state and is set again after a failed reply.
        /// </summary>
        enum AutoLoginFlagState
        {
            AutoLogin = 0,    //自动登录中
            NoAutoLogin = 1,   //not auto login
            Down = 2,        //down
            FixedDown = 3,    //FixedDown
            FixedAnamation = 4, //anamation
        }

        AutoLoginFlagState autologinflagstate = AutoLoginFlagState.NoAutoLogin;

        private DateTime LastShowTiShi = System.DateTime.Now;
        /// <summary>
        /// Current tick box state, 1 to 6, as described at pictureBoxauto_MouseEnter; it starts at
        /// 1, and Load moves it to 4 when auto-login is saved.
        /// </summary>
        private int status = 1;
        /// <summary>
        /// Text shown by the startup message; set by the constructor that takes one.
        /// </summary>
        private string message = "";


        // 0模拟 ctrl+a操作 ctrl+v操作
        // 1模拟 左右键操作
        // 2字面值
        // 3非法键值
        // 4CapsLock
        // 5Enter
        // 6Delete
        enum KeyState { CombinationKey, OperationKey, CharOrNum, InvalidInput, CapsLock, Enter, Delete };
        /// <summary>
        /// Written by textpasswordinput_KeyDown for each key and read by the KeyPress that follows;
        /// KeyPress treats only OperationKey, Delete and Enter specially and sends every other
        /// state through its character checks.
        /// </summary>
        KeyState KeyInputState = KeyState.InvalidInput;
        /// <summary>
        /// The real password; textBox7 holds a copy, and the box shows one asterisk per character.
        /// </summary>
        string password = "";
        /// <summary>
        /// Virtual-key code of Caps Lock, passed to GetKeyState from user32.
        /// </summary>
        const byte VK_CAPITAL = 0x14;
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern short GetKeyState(int vKey);


        private string UUID = "";
        /// <summary>
        /// Start of the current wait; set when auto-login begins and whenever a login request is
        /// sent.
        /// </summary>
        private System.DateTime LastLoginTime = System.DateTime.Now;
        /// <summary>
        /// After a drag selection in the account box, the password box goes back to idle colours.
        /// </summary>
        private void textaccountinput_MouseUp(object sender, MouseEventArgs e)
        {
            if (!string.IsNullOrEmpty(textaccountinput.SelectedText))
            {
                this.textpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
                this.panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
                this.textpasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
            }
        }

        /// <summary>
        /// Wired to the password box; it tests the account box's selection and, when there is one,
        /// returns the account box to idle colours.
        /// </summary>
        private void textpasswordinput_MouseUp(object sender, MouseEventArgs e)
        {
            if (!string.IsNullOrEmpty(textaccountinput.SelectedText))
            {
                this.textaccountinput.BackColor = Colorstatus.ColorPanelStatus1;
                this.panelphone.BackColor = Colorstatus.ColorPanelStatus1;
                this.textaccountinput.ForeColor = Colorstatus.ColorFontStatus1;
            }
        }

        private void textaccountinput_Enter(object sender, EventArgs e)
        {
            this.textaccountinput.BackColor = Colorstatus.ColorPanelStatus3;
            this.panelphone.BackColor = Colorstatus.ColorPanelStatus3;
            this.textaccountinput.ForeColor = Colorstatus.ColorFontStatus3;
            this.textaccountinput.Select(0, 0);
            this.textaccountinput.ScrollToCaret();
        }

        /// <summary>
        /// Entering the password box paints it as the box being edited and the account box as idle,
        /// and selects all the asterisks, so the next typed character replaces the whole password
        /// through KeyPress's selection branch.
        /// </summary>
        private void textpasswordinput_Enter(object sender, EventArgs e)
        {
            this.textaccountinput.BackColor = Colorstatus.ColorPanelStatus1;
            this.panelphone.BackColor = Colorstatus.ColorPanelStatus1;
            this.textaccountinput.ForeColor = Colorstatus.ColorFontStatus1;

            this.textpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
            this.panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
            this.textpasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
            this.textpasswordinput.Select(0, this.textpasswordinput.TextLength);
            this.textaccountinput.ScrollToCaret();
        }

        /// <summary>
        /// Hides the caps-lock icon when the password box loses focus; Load attaches this handler
        /// instead of the designer.
        /// </summary>
        private void textpasswordt_LostFocus(object sender, EventArgs e)
        {
            if (pictureBoxCapsLock.Visible)

            {
                pictureBoxCapsLock.Visible = false;
            }
        }
        /// <summary>
        /// Sets timer2 to fire once after 500 ms to start the service connection. With a startup
        /// message pending it only starts timer1; otherwise it attaches the password LostFocus
        /// handler and, when the saved flag is "1" or "2", shows the tick box as set (status 4) and
        /// focuses the button.
        /// </summary>
        private void phoneInputForm_Load(object sender, EventArgs e)
        {
            timer2.Interval = 500;
            timer2.Enabled = true;

            if (FirstShowtishikuang)
            {
                this.timer1.Enabled = true;
                return;
            }
            else
            {
                textpasswordinput.LostFocus += textpasswordt_LostFocus;
                if (Func.AutoLoginPara1.AutoLoginFlag == "1" || Func.AutoLoginPara1.AutoLoginFlag == "2")
                {
                    this.pictureBoxauto.Image = Properties.Resources.dan_xuan_kuang_4; status = 4;
                    this.buttonlogin.Focus();
                }
            }
        }

        //屏蔽 右键 shift+字母键
        private void textpasswordinput_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl with C, A, V or X is marked CombinationKey; the control character that KeyPress
            // then receives falls to its last branch and is discarded.
            if (e.KeyData == (Keys.C | Keys.Control) || e.KeyData == (Keys.A | Keys.Control) || e.KeyData == (Keys.V | Keys.Control) || e.KeyData == (Keys.X | Keys.Control))
            {
                KeyInputState = KeyState.CombinationKey;
                return;
            }
            // Unshifted top-row digits (key values 48 to 57) count as character keys.
            if (e.Shift == false && e.KeyValue >= 48 && e.KeyValue <= 57)
            {
                KeyInputState = KeyState.CharOrNum;//密码框只足字母和数字
                return;
            }
            // These two exact combined key values are treated as invalid.
            if (e.KeyData == (Keys.Shift | Keys.Space | Keys.LButton | Keys.RButton | Keys.ShiftKey) ||
                e.KeyData == (Keys.Shift | Keys.Space | Keys.Back | Keys.ShiftKey))
            {
                KeyInputState = KeyState.InvalidInput;//非法字符
                return;

            }
            // Left and Right leave e.Handled unset, so the box still moves its caret.
            if (e.KeyData == Keys.Left || e.KeyData == Keys.Right)
            {
                KeyInputState = KeyState.OperationKey;
            }

            // Backspace and Delete edit password and textBox7 at the same offsets the box is about
            // to remove, and leave the key unhandled so the box deletes its own asterisks.
            // Example: with password "ab1" and the caret at 2, Backspace removes index 1 and
            // leaves "a1"; with two characters selected from 1, either key leaves "a".
            if (e.KeyData == Keys.Back || e.KeyData == Keys.Delete)
            {
                KeyInputState = KeyState.Delete;
                try
                {
                    // Nothing is edited when password is already empty; an index outside the
                    // strings throws, and the catch then empties both.
                    if (!String.IsNullOrEmpty(password))
                    {
                        CursorIndex = textpasswordinput.SelectionStart;
                        if (textpasswordinput.SelectionLength == 0)
                        {
                            if (e.KeyData == Keys.Back)
                            {
                                if (CursorIndex >= 1)
                                {
                                    textBox7.Text = textBox7.Text.Remove(CursorIndex - 1, 1);
                                    password = password.Remove(CursorIndex - 1, 1);
                                }
                            }
                            else
                            {
                                if (CursorIndex < password.Length)
                                {
                                    textBox7.Text = textBox7.Text.Remove(CursorIndex, 1);
                                    password = password.Remove(CursorIndex, 1);
                                }
                            }
                        }
                        else
                        {
                            int length = textpasswordinput.SelectionLength;
                            textBox7.Text = textBox7.Text.Remove(CursorIndex, length);
                            password = password.Remove(CursorIndex, length);
                        }
                    }
                }
                catch
                {
                    textBox7.Text = "";
                    password = "";
                }
                return;
            }
            // Enter is marked so that KeyPress can start the login.
            if (e.KeyData == Keys.Return)
            {
                KeyInputState = KeyState.Enter;
                return;
            }

            // Caps Lock or Shift on its own shows or hides the caps-lock icon according to
            // Control.IsKeyLocked and is not treated as input.
            if (e.KeyData == Keys.Capital || e.KeyData == Keys.ShiftKey)
            {
                KeyInputState = KeyState.InvalidInput;
                if (System.Windows.Forms.Control.IsKeyLocked(Keys.Capital))
                {
                    pictureBoxCapsLock.Visible = true;
                }
                else
                {
                    if (pictureBoxCapsLock.Visible)
                    {
                        pictureBoxCapsLock.Visible = false;
                    }
                }
                return;
            }

            // Shift with ShiftKey records the caret and counts as a character key.
            if (e.KeyData == (Keys.Shift | Keys.ShiftKey))
            {
                CursorIndex = textpasswordinput.SelectionStart;
                KeyInputState = KeyState.CharOrNum;//密码框只足字母和数字
                return;
            }

            // Unshifted letters, top-row digits and keypad digits are character keys; anything
            // left over, including a shifted letter, is marked InvalidInput. KeyPress still
            // accepts the resulting character, e.g. Shift+A gives 'A', because it singles out only
            // OperationKey, Delete and Enter.
            if (e.Shift == false)
            {
                if ((e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) ||
                        (e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z) || (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9))
                {
                    CursorIndex = textpasswordinput.SelectionStart;
                    KeyInputState = KeyState.CharOrNum;//密码框只足字母和数字
                    return;
                }
            }
            KeyInputState = KeyState.InvalidInput;
            return;
        }

        /// <summary>
        /// Masks the typed character: letters, digits and the punctuation in the regex are appended
        /// to password and textBox7, one asterisk is added at the end of the box with the caret
        /// after it, and the key is marked handled so the real character does not reach the box.
        /// Outside the Delete and OperationKey states, every other character is dropped.
        /// </summary>
        private void textpasswordinput_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (KeyInputState == KeyState.OperationKey)
            {
                e.Handled = false;
                return;
            }
            // After Backspace the '\b' character is left for the box to handle; a letter or digit
            // arriving in this state is masked the same way as below.
            if (KeyInputState == KeyState.Delete)
            {
                e.Handled = false;
                if ((e.KeyChar >= 'a' && e.KeyChar <= 'z') || (e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar >= 'A' && e.KeyChar <= 'Z'))
                {
                    if (textpasswordinput.SelectionLength != 0)
                    {
                        int start = textpasswordinput.SelectionStart;
                        int length = textpasswordinput.SelectionLength;
                        if (!string.IsNullOrEmpty(password))
                        {
                            password = password.Remove(start, length);
                        }
                        textBox7.Text = password;
                        textpasswordinput.Text = textpasswordinput.Text.Remove(start, length);
                    }
                    password = password + e.KeyChar.ToString();
                    textBox7.Text = password;
                    e.KeyChar = (char)'*';
                    textpasswordinput.Text = textpasswordinput.Text + "*";
                    this.textpasswordinput.SelectionLength = 0;
                    this.textpasswordinput.Select(this.textpasswordinput.TextLength, 0);
                    this.textpasswordinput.ScrollToCaret();
                    e.Handled = true;
                    return;
                }
                return;
            }
            // Enter starts a login just as a button release does.
            if (KeyInputState == KeyState.Enter)
            {
                buttonlogin_MouseUp(null, null);
                return;
            }
            if ((e.KeyChar >= 'a' && e.KeyChar <= 'z') || (e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar >= 'A' && e.KeyChar <= 'Z'))
            {
                // Typing over a selection first removes the selected range from password and from
                // the box, so the new character replaces it. The new character is then added at
                // the end of password, and one asterisk at the end of the box.
                if (this.textpasswordinput.SelectionLength != 0)
                {

                    int start = textpasswordinput.SelectionStart;
                    int length = textpasswordinput.SelectionLength;
                    if (!string.IsNullOrEmpty(password))
                    {
                        password = password.Remove(start, length);
                    }
                    textBox7.Text = password;
                    textpasswordinput.Text = textpasswordinput.Text.Remove(start, length);

                }
                password = password + e.KeyChar.ToString();
                textBox7.Text = password;
                e.KeyChar = (char)'*';
                textpasswordinput.Text = textpasswordinput.Text + "*";
                this.textpasswordinput.SelectionLength = 0;
                this.textpasswordinput.Select(this.textpasswordinput.TextLength, 0);
                this.textpasswordinput.ScrollToCaret();
                e.Handled = true;
                return;
            }
            // Punctuation is accepted through this character class, which is matched against the
            // single typed character.
            Regex reg = new Regex(@"[@ ! ` ~ # $ % ^ & * ( ) _  \-  + = { } | \\ ; : ' "" ' , . < > ? / \[ \] ]",
                RegexOptions.IgnorePatternWhitespace);
            string strTemp = e.KeyChar.ToString();
            if (!string.IsNullOrEmpty(strTemp) && reg.IsMatch(strTemp))
            {
                if (this.textpasswordinput.SelectionLength != 0)
                {
                    int start = textpasswordinput.SelectionStart;
                    int length = textpasswordinput.SelectionLength;
                    if (!string.IsNullOrEmpty(password))
                    {
                        password = password.Remove(start, length);
                    }
                    textBox7.Text = password;
                    textpasswordinput.Text = textpasswordinput.Text.Remove(start, length);
                }
                password = password + e.KeyChar.ToString();
                textBox7.Text = password;
                e.KeyChar = (char)'*';
                textpasswordinput.Text = textpasswordinput.Text + "*";
                this.textpasswordinput.SelectionLength = 0;
                this.textpasswordinput.Select(this.textpasswordinput.TextLength, 0);
                this.textpasswordinput.ScrollToCaret();
            }
            // Any character not accepted above is swallowed.
            e.Handled = true;
            return;
        }

        /// <summary>
        /// Enter in the account box also starts a login; the key is not marked handled.
        /// </summary>
        private void textaccountinput_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                buttonlogin_MouseUp(sender, null);
            }
        }
        /// <summary>
        /// Keeps the button state in step with the password box and clears password whenever the
        /// box becomes empty.
        /// </summary>
        private void textpasswordinput_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.textpasswordinput.Text.Contains("请输入"))
                {
                    this.panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
                    this.textpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
                    this.textpasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
                }
                else
                {
                    // The button is enabled only when the account is real text and the password
                    // box is neither empty nor the placeholder, using the same two colours as
                    // textaccountinput_TextChanged.
                    if (!string.IsNullOrEmpty(textaccountinput.Text) && !textaccountinput.Text.Contains("请输入") && !string.IsNullOrEmpty(textpasswordinput.Text))
                    {
                        this.buttonlogin.BaseColor = Color.FromArgb((int)Convert.ToInt32("1e", 16), (int)Convert.ToInt32("c9", 16), (int)Convert.ToInt32("d5", 16));
                        this.EnableFlag = true;
                    }
                    else
                    {
                        this.buttonlogin.BaseColor = Color.FromArgb((int)Convert.ToInt32("cc", 16), (int)Convert.ToInt32("cc", 16), (int)Convert.ToInt32("cc", 16));
                        this.EnableFlag = false;
                    }
                    this.textpasswordinput.ForeColor = Color.Black;
                }
                //密码框为空时清空密码
                if (string.IsNullOrEmpty(textpasswordinput.Text))
                {
                    // An empty box means no password, whatever password held before, so both
                    // copies are cleared.
                    password = ""; textBox7.Text = "";
                    return;
                }
                // When the box is down to one asterisk but password still has more than two
                // characters, password becomes the character two places from its end: "abcd" gives
                // Substring(2, 1), which is "c".
                if (textpasswordinput.TextLength == 1 && password.Length > 2)
                {
                    //变成1位字母或数字
                    password = password.Substring(password.Length - 2, 1);
                }
            }
            catch
            {
                // An exception here leaves password unchanged.
                return;
            }
        }
        #region 心跳服务器
        /// <summary>
        /// Runs once: the timer turns itself off, starts the service with the Func callbacks, and
        /// stores the result in Func.StartServiceFlag, which buttonlogin_MouseUp checks. Load sets
        /// its interval to 500 ms, replacing the designer's 6000.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            timer2.Enabled = false;
            Func.StartServiceFlag = Service.Startup(Func.connected, Func.authedcallback, Func.messaggecallback, Func.ack, true, Func.ServiceUrl, 1976);
        }
        #endregion
    }
}
