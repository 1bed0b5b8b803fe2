/*
 * Runs a registration window that collects a verification code and a password typed twice, then
 * sends them to the server through Service.Request. Password keystrokes are intercepted in each
 * box's KeyDown and KeyPress handlers, which share KeyInputState and CursorIndex and must run in
 * that order. The real characters build up in password1 and password2, mirrored into textBox7 and
 * textBox8, while the visible boxes only receive asterisks. Server replies arrive in
 * UIUpdateRegister4 under the extInfo string each request carried; a register reply whose info
 * contains the success phrase starts a phone login, and a login reply with state "0" builds the
 * local chat database and module list, then sets OK on the login window. One Timer serves both the
 * resend countdown and a 10-second watchdog that replaces the login window with an error tip when
 * no reply arrives.
 */
using CCWin;
using solnotra.CustomControl;
using solnotra.Tool;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace solnotra
{
    public partial class Register4 : SkinMain
    {
        //登陆UI：一个包含动画登陆过程的窗口
        // 如果登陆没有成功，弹出之前的登陆窗口，如果登陆成功，窗口退出
        SolnotraLogin phoneLogin;
        /// <summary>
        /// Supplies the row colours used below: ColorPanelStatus1 is the idle background, Status2
        /// the hover background of an unfocused row, Status3 the background of the clicked or
        /// focused row, and ColorFontStatus1 the placeholder text colour.
        /// </summary>
        SearchCompany.ColourStatus Colorstatus;

        //控制闪烁的时间
        int TimerCout;
        /// <summary>
        /// Set only by the watchdog in timer_Tick. A login reply that arrives after it is set skips
        /// the final hide-and-OK step, because by then the login window has already been replaced.
        /// </summary>
        private bool timeout = false;
        /// <summary>
        /// True while the resend countdown runs. timer_Tick decrements TimerCout only while this is
        /// set, so the same timer can keep ticking for the watchdog alone.
        /// </summary>
        private bool countdown = false;
        /// <summary>
        /// Init means no request is in flight, and only then does the register button react to the
        /// mouse. Register and Login mean a request was sent, and timer_Tick measures the time
        /// elapsed since LastLoginTime to decide on a timeout.
        /// </summary>
        enum LoginStatus
        {
            Init,
            Register,
            Login
        };
        /// <summary>
        /// Moves from Init to Register on a register press, from Register to Login when
        /// registration succeeds, and back to Init on a timeout or a finished login.
        /// </summary>
        LoginStatus LoginFlag = LoginStatus.Init;
        //验证码登陆和账号登陆窗口需要的UUID
        string UUID = "";
        Point ShowPos = new Point(0, 0);
        //设置总时间
        int TotalTimer = 60;
        /// <summary>
        /// Caret offset captured in KeyDown before the TextBox applies the key. It is the index at
        /// which characters are removed from password1 or password2, so the hidden string and the
        /// asterisks stay aligned.
        /// </summary>
        int CursorIndex = 0;
        /// <summary>
        /// The real characters of the first password, one per asterisk in textBox1, so index i here
        /// matches asterisk i there. textBox1_TextChanged resets it to empty when the box becomes
        /// empty.
        /// </summary>
        string password1 = "";
        /// <summary>
        /// The real characters of the confirmation password, kept in step with the asterisks in
        /// textBox2 and with textBox8 in the same way as password1.
        /// </summary>
        string password2 = "";
        /// <summary>
        /// When true, the send-code handler builds the phone number from the verification code box
        /// and overwrites the phone and memId held in Func.PersonInfo.
        /// </summary>
        private bool istest = false;
        /// <summary>
        /// Recomputed by all three TextChanged handlers. It is true only when the code box and both
        /// password boxes contain text other than their placeholders, and it gates the hover and
        /// press colours of the register button.
        /// </summary>
        private bool EnableFlag;
        /// <summary>
        /// State of the send-code panel image. MouseEnter moves 1 to 2, MouseLeave moves 2 to 1,
        /// MouseDown moves 2 to 3 and MouseUp moves 3 to 4. While it is 4, no handler changes the
        /// image until the countdown in timer_Tick sets it back to 1.
        /// </summary>
        int state = 1;//1----莱茵 2----划入 3----按下 4----松开
        /// <summary>
        /// Start time of the current register or login request. The watchdog gives up once more
        /// than 10 seconds have passed since this time.
        /// </summary>
        DateTime LastLoginTime = DateTime.Now;
        #region 定义属性以及构造与析构函数
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern short GetKeyState(int vKey);

        private const byte VK_CAPITAL = 0x14;
        /// <summary>
        /// Classification that KeyDown stores for the KeyPress of the same keystroke. The explicit
        /// values are only used for comparison, never for arithmetic.
        /// </summary>
        private enum KeyState
        {
            CombinationKey = 0,
            OperationKey = 1,
            CharOrNum = 2,
            InvalidInput = 3,
            CapsLock =4,
            Enter =5,
            Delete=6,
        }
        /// <summary>
        /// Every KeyDown in either password box overwrites this, so it always describes the most
        /// recent key pressed in one of the two boxes.
        /// </summary>
        private KeyState KeyInputState = KeyState.InvalidInput;

        /// <summary>
        /// Places the form at the caller's screen position and copies the login window reference.
        /// It also registers UIUpdateRegister4 for both register-stage reply keys, so the handler
        /// is in place before either request can be sent.
        /// </summary>
        public Register4(SolnotraLogin phoneLogin1, System.Drawing.Point showpos)
        {
            InitializeComponent();
            // With the input method disabled, typed characters reach KeyPress one at a time
            // instead of through composition, which the asterisk substitution depends on.
            this.textBox1.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.textBox2.ImeMode = System.Windows.Forms.ImeMode.Disable;
            SetUIFont();
            this.ShowInTaskbar = true;
            this.phoneLogin = phoneLogin1;
            this.StartPosition = FormStartPosition.Manual;
            this.Location = showpos;
            ShowPos = showpos;
            Colorstatus = new SearchCompany.ColourStatus();
            labelsend.Visible = false;
            InitStyle();
            this.textVerificationCode.Select(0, 0);
            // Teal base colour used as the enabled and idle look of the register button. The grey
            // value used elsewhere marks the button as disabled or busy.
            buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            // Request id reused for both the send-code request and the later login request.
            UUID = Func.GuidTo16String();
            // Both register-stage replies go to the same handler, which branches on the content
            // string it receives.
            Service.RegisterAckCallBackFun("RegisterAppsendPhoneValidNum", this.UIUpdateRegister4);
            Service.RegisterAckCallBackFun("RegisterAppphoneNumValidSetPwd", this.UIUpdateRegister4);
            pictureBoxdenglu.Visible = false;
            // The timer starts stopped. It is enabled by the send-code press or by a register
            // request.
            timer.Enabled = false;
            // One tick per second, so TimerCout counts whole seconds and the watchdog checks
            // elapsed time once per second.
            timer.Interval = 1000;
            pictureBoxCapsLock2.Visible = false;
            pictureBoxCapsLock1.Visible = false;
            // The two mirror boxes hold copies of password1 and password2 and are never shown.
            textBox7.Visible = false;
            textBox8.Visible = false;
        }
        /// <summary>
        /// Replaces the designer's point-sized fonts with pixel-sized ones, so text size in the
        /// rows and on the button is given in pixels.
        /// </summary>
        private void SetUIFont()
        {
            AutoScaleMode = AutoScaleMode.Font;
            label1.Font = new System.Drawing.Font("微软雅黑", 16, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            this.textVerificationCode.Font = new System.Drawing.Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            this.textBox1.Font = new System.Drawing.Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            this.textBox2.Font = new System.Drawing.Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            this.buttonlogin.Font = new System.Drawing.Font("微软雅黑", 16, FontStyle.Regular, GraphicsUnit.Pixel, 134);
        }

        #endregion
        #region 设置UI界面
        /// <summary>
        /// Puts all three input rows into the idle look: idle background, with placeholder-coloured
        /// text.
        /// </summary>
        private void InitStyle()
        {
            panel2.BackColor = Colorstatus.ColorPanelStatus1;
            textBox2.ForeColor = Colorstatus.ColorFontStatus1;
            textBox2.BackColor = Colorstatus.ColorPanelStatus1;
            panelVerificationCode.BackColor = Colorstatus.ColorPanelStatus1;
            textVerificationCode.BackColor = Colorstatus.ColorPanelStatus1;
            textVerificationCode.ForeColor = Colorstatus.ColorFontStatus1;
            panel1.BackColor = Colorstatus.ColorPanelStatus1;
            textBox1.ForeColor = Colorstatus.ColorFontStatus1;
            textBox1.BackColor = Colorstatus.ColorPanelStatus1;
        }
        //显示loading或者是正常界面
        private void SetShow(bool ShowLoading, string text)
        {
            // Callers may run on a non-UI thread, so the same body runs either marshalled through
            // Invoke or inline.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    // Loading mode hides the code row, both password rows and the send panel, and
                    // shows the loading image in their place. The button displays the given text
                    // on the grey background.
                    if (ShowLoading == true)
                    {
                        this.panelVerificationCode.Visible = false;
                        this.panel1.Visible = false;
                        this.panel2.Visible = false;
                        this.panelsend.Visible = false;
                        this.pictureBoxdenglu.Visible = true;
                        // Moves the loading image into the area the hidden input rows occupied,
                        // roughly in the middle of the form.
                        pictureBoxdenglu.Location = new Point(156, 176);
                        this.buttonlogin.Content = text;
                        buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                    }
                    else
                    {
                        // Normal mode restores the three rows and the send panel, hides the
                        // loading image and puts the button back on the teal background.
                        this.panelVerificationCode.Visible = true;
                        this.panel1.Visible = true;
                        this.panel2.Visible = true;
                        this.panelsend.Visible = true;
                        this.pictureBoxdenglu.Visible = false;
                        this.buttonlogin.Content = "登    录";
                        buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                    }
                }));
            }
            else
            {
                if (ShowLoading == true)
                {
                    this.panelVerificationCode.Visible = false;
                    this.panel1.Visible = false;
                    this.panel2.Visible = false;
                    this.panelsend.Visible = false;
                    this.pictureBoxdenglu.Visible = true;
                    pictureBoxdenglu.Location = new Point(156, 176);
                    this.buttonlogin.Content = text;
                    buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                }
                else
                {
                    this.panelVerificationCode.Visible = true;
                    this.panel1.Visible = true;
                    this.panel2.Visible = true;
                    this.panelsend.Visible = true;
                    this.pictureBoxdenglu.Visible = false;
                    this.buttonlogin.Content = "登    录";
                    buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                }
            }
        }
        #endregion
        //登陆按钮鼠标消息响应
        #region 登陆按钮鼠标消息响应
        private void buttonlogin_MouseEnter(object sender, EventArgs e)
        {
            // Gives hover feedback only when idle and all fields are filled. Otherwise the grey
            // set by the TextChanged handlers stays.
            if (LoginFlag == LoginStatus.Init && EnableFlag==true)
            {
                this.Cursor = Cursors.Hand;
                buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("22", 16), Convert.ToInt32("dc", 16), Convert.ToInt32("e6", 16));
            }
        }

        /// <summary>
        /// Restores the teal colour on leave, under the same idle-and-enabled condition as
        /// MouseEnter.
        /// </summary>
        private void buttonlogin_MouseLeave(object sender, EventArgs e)
        {
            if (LoginFlag == LoginStatus.Init && EnableFlag == true)
            {
                this.Cursor = Cursors.Default;
                buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            }
        }

        /// <summary>
        /// Darker pressed colour, again only when idle and enabled.
        /// </summary>
        private void buttonlogin_MouseDown(object sender, MouseEventArgs e)
        {
            if (LoginFlag == LoginStatus.Init && EnableFlag == true)
            {
                buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1a", 16), Convert.ToInt32("b4", 16), Convert.ToInt32("ce", 16));
            }
        }

        /// <summary>
        /// Validates the fields and sends the registration. The KeyPress handlers also call it with
        /// null arguments when Enter was pressed in a password box, so the body must not use sender
        /// or e.
        /// </summary>
        private void buttonlogin_MouseUp(object sender, MouseEventArgs e)
        {
            // Unlike the hover handlers, this check ignores EnableFlag. The placeholder and
            // emptiness checks below decide whether anything is sent.
            if (LoginFlag == LoginStatus.Init)
            {
                this.buttonlogin.Focus();
                buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));

                // A box still showing its placeholder is detected by the "请输入" substring, the same
                // marker the TextChanged handlers use.
                if (this.textVerificationCode.Text.Contains("请输入") || textVerificationCode.TextLength == 0)
                {
                    TiShikuag TiShi = new TiShikuag();
                    TiShi.Size = new Size(186, 34);
                    TiShi.SetTitle("请输入验证码");
                    TiShi.StartPosition = FormStartPosition.Manual;
                    // Centres the tip horizontally over the form, 14 pixels above the button's top
                    // edge. For example, a 372-pixel-wide form gives (372 − 186) / 2 = 93, so the
                    // tip's left edge is form left + 93 and its top is form top + 293 − 14 = form
                    // top + 279.
                    TiShi.Location = new Point(this.Left + (this.Width - TiShi.Width) / 2, this.Top + this.buttonlogin.Location.Y - 14);
                    TiShi.Show();
                    return;
                }
                
                //检测账号是不是输入框，是不是为空，是不是请输入，再进行登陆
                if (this.textBox2.Text.Contains("请输入") || this.textBox2.TextLength == 0 || this.textBox1.Text.Contains("请输入") || this.textBox1.TextLength == 0)
                {
                    TiShikuag TiShi = new TiShikuag();
                    TiShi.Size = new System.Drawing.Size(186, 34);
                    TiShi.SetTitle("请输入密码");
                    TiShi.StartPosition = FormStartPosition.Manual;
                    TiShi.Location = new Point(this.Left + (this.Width - TiShi.Width) / 2, this.Top + this.buttonlogin.Location.Y - 14);
                    TiShi.Show();
                    return;
                }//end if
                // The account id is taken from the shared Func.PersonInfo, not from any box on
                // this form.
                string memId = Func.PersonInfo.memId;//手机号
                // Stored before the match check below, so it is set even when the two passwords
                // differ. The login step after a successful registration reads the password from
                // here.
                Func.PersonInfo.password = this.password1;//获取密码
                // Compares the hidden strings built by the KeyPress handlers, because the boxes
                // themselves only contain asterisks.
                if (this.password1 != this.password2)
                {
                    TiShikuag TiShi3 = new TiShikuag();
                    TiShi3.Size = new System.Drawing.Size(186, 34);
                    TiShi3.SetTitle("两次密码输入不一致");
                    TiShi3.StartPosition = FormStartPosition.Manual;
                    TiShi3.Location = new Point(this.Left + (this.Width - TiShi3.Width) / 2, this.Top + this.buttonlogin.Location.Y - 14);
                    TiShi3.Show();
                    return;
                }//end if
                string password = this.password1;
                string validNum = this.textVerificationCode.Text.Trim();
                // Each attempt gets a fresh device token. It is kept in Func.deviceToken and
                // reused by the login request that follows a successful registration.
                Func.deviceToken = Func.GuidTo16String();
                string deviceToken = Func.deviceToken;
                // Server payload: account id, entered code, password, device token and
                // Func.LoginType.
                string data1 = JsonConvert.SerializeObject(new Dictionary<object, object>()
                        {
                            { "memId",memId},
                            {"validNum",validNum},
                            {"pwd",password},//输入的密码
                            {"deviceToken",deviceToken},
                            {"type",Func.LoginType},
                        });

                // The reply is routed by the extInfo text below, which the constructor registered,
                // not by this per-request id.
                string uuId = Func.GuidTo16String();
                byte[] byteData1 = Encoding.UTF8.GetBytes(data1);
                byte[] extInfo1 = Encoding.UTF8.GetBytes("RegisterAppphoneNumValidSetPwd");
                Service.Request(4, "RegisterApp.phoneNumValidSetPwd", extInfo1, uuId, byteData1);
                // Switches to loading mode and starts the watchdog. LoginFlag Register blocks
                // further presses, and LastLoginTime starts the 10-second window.
                SetShow(true, "正在注册");
                timer.Enabled = true;
                LoginFlag = LoginStatus.Register;
                this.LastLoginTime = DateTime.Now;
            }
        }

        #endregion

        #region 发送验证码按钮设置背景颜色
        private void Sendvericode_MouseEnter(object sender, EventArgs e)
        {
            if (((Button)sender).Enabled)
            {
                this.Cursor = Cursors.Hand;
            }
        }

        private void Sendvericode_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }
        #endregion
        #region 验证码输入框响应
        /// <summary>
        /// Restores the password placeholders in boxes left empty, resetting PasswordChar so they
        /// are readable. It then clears the code box's own placeholder on first click and
        /// highlights the code row while resetting both password rows to idle.
        /// </summary>
        private void textVerificationCode_MouseClick(object sender, MouseEventArgs e)
        {
            if (string.IsNullOrEmpty(this.textBox1.Text))
            {
                this.textBox1.Text = "请输入密码";
                this.textBox1.PasswordChar = '\0';
            }
            if (string.IsNullOrEmpty(this.textBox2.Text))
            {
                this.textBox2.Text = "请再次确认密码";
                this.textBox2.PasswordChar = '\0';
            }
            // If the placeholder is still present, it is removed and the caret goes to the start.
            // Otherwise the existing code stays and only the colours change.
            if (textVerificationCode.Text.Contains("请输入"))
            {
                this.textVerificationCode.Text = "";
                this.textVerificationCode.BackColor = Colorstatus.ColorPanelStatus3;
                this.panelVerificationCode.BackColor = Colorstatus.ColorPanelStatus3;
                this.textVerificationCode.ForeColor = Colorstatus.ColorFontStatus1;
                this.textVerificationCode.Select(0, 0);
                textVerificationCode.ScrollToCaret();
            }
            else
            {
                textVerificationCode.BackColor = Colorstatus.ColorPanelStatus3;
                panelVerificationCode.BackColor = Colorstatus.ColorPanelStatus3;
                textVerificationCode.ForeColor = Color.Black;
            }
            textBox1.BackColor = Colorstatus.ColorPanelStatus1;
            panel1.BackColor = Colorstatus.ColorPanelStatus1;
            textBox1.ForeColor = Colorstatus.ColorFontStatus1;
            textBox2.BackColor = Colorstatus.ColorPanelStatus1;
            panel2.BackColor = Colorstatus.ColorPanelStatus1;
            textBox2.ForeColor = Colorstatus.ColorFontStatus1;
        }

        /// <summary>
        /// When the focused box still contains the placeholder, which happens after typing into it
        /// without clicking first, the text is cut at the placeholder. For example, "5" followed by
        /// the placeholder gives IndexOf = 1 and leaves "5". Assigning Text raises this event
        /// again, now without the placeholder, so the else branch then updates the button.
        /// </summary>
        private void textVerificationCode_TextChanged(object sender, EventArgs e)//文本框改变
        {
            if (this.textVerificationCode.Text.Contains("请输入"))
            {
                if (this.textVerificationCode.Focused)
                {
                    string tex = textVerificationCode.Text;
                    int inde = tex.IndexOf("请输入");
                    textVerificationCode.Text = tex.Substring(0, inde);
                    textVerificationCode.Select(textBox1.TextLength, 0);
                    textVerificationCode.ScrollToCaret();
                    textVerificationCode.ForeColor = Color.Black;
                }
            }
            else
            {
                // The enable condition is the same in all three TextChanged handlers. The second
                // password box is tested with the single character "请", so any text containing it
                // counts as a placeholder.
                if (string.IsNullOrEmpty(textVerificationCode.Text) || textBox1.Text.Contains("请输入") || string.IsNullOrEmpty(textBox1.Text) || string.IsNullOrEmpty(textBox2.Text) || textBox2.Text.Contains("请"))//如果文本框里面没内容了 就显示灰色按钮 否则显示绿色按钮 
                {
                    buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                    EnableFlag = false;
                }
                else
                {
                    buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                    EnableFlag = true;
                }
                textVerificationCode.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Hover look for an unfocused row. A focused row keeps the focused colour.
        /// </summary>
        private void textVerificationCode_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.IBeam;
            if (!this.textVerificationCode.Focused)
            {
                textVerificationCode.BackColor = Colorstatus.ColorPanelStatus2;
                panelVerificationCode.BackColor = Colorstatus.ColorPanelStatus2;
            }
            else
            {
                textVerificationCode.BackColor = Colorstatus.ColorPanelStatus3;
                panelVerificationCode.BackColor = Colorstatus.ColorPanelStatus3;
            }
        }

        /// <summary>
        /// Leaving the row returns it to idle only when it is not focused, so a row being typed in
        /// stays highlighted.
        /// </summary>
        private void textVerificationCode_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
            if (!textVerificationCode.Focused)
            {
                textVerificationCode.BackColor = Colorstatus.ColorPanelStatus1;
                panelVerificationCode.BackColor = Colorstatus.ColorPanelStatus1;
            }
        }
        #endregion



        #region 密码输入框响应
        /// <summary>
        /// Same hover logic as the code row, applied to the first password row.
        /// </summary>
        private void textBox1_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.IBeam;
            if (!this.textBox1.Focused)
            {
                textBox1.BackColor = Colorstatus.ColorPanelStatus2;
                panel1.BackColor = Colorstatus.ColorPanelStatus2;
            }
            else
            {
                textBox1.BackColor = Colorstatus.ColorPanelStatus3;
                panel1.BackColor = Colorstatus.ColorPanelStatus3;
            }
        }

        /// <summary>
        /// Also wired to panel1's MouseLeave, so leaving either the box or its surrounding panel
        /// resets the row.
        /// </summary>
        private void textBox1_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
            if (!textBox1.Focused)
            {
                textBox1.BackColor = Colorstatus.ColorPanelStatus1;
                panel1.BackColor = Colorstatus.ColorPanelStatus1;
            }
        }

        /// <summary>
        /// Same leave logic for the confirmation row and its panel.
        /// </summary>
        private void textBox2_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
            if (!textBox2.Focused)
            {
                textBox2.BackColor = Colorstatus.ColorPanelStatus1;
                panel2.BackColor = Colorstatus.ColorPanelStatus1;
            }
        }

        /// <summary>
        /// Only the unfocused case changes colour here. A focused confirmation row keeps whatever
        /// colour it already has.
        /// </summary>
        private void textBox2_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.IBeam;
            if (!this.textBox2.Focused)
            {
                textBox2.BackColor = Colorstatus.ColorPanelStatus2;
                panel2.BackColor = Colorstatus.ColorPanelStatus2;
            }
        }

        /// <summary>
        /// Applies the placeholder stripping to the first password box. Setting Text re-enters this
        /// handler with the placeholder gone, and that pass recomputes EnableFlag.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)//文本框改变
        {
            if (this.textBox1.Text.Contains("请输入"))
            {
                if (this.textBox1.Focused)
                {
                    string tex = textBox1.Text;
                    int inde = tex.IndexOf("请输入");
                    if (inde == -1)
                    {
                        textBox1.Text = "*";
                    }
                    else
                    {
                        textBox1.Text = tex.Substring(0, inde);
                    }
                    
                    // Keeps the caret at the end, where the KeyPress handlers append new
                    // asterisks.
                    textBox1.Select(textBox1.TextLength, 0);
                    textBox1.ScrollToCaret();
                }
            }
            else
            {
                textBox1.ForeColor = Color.Black;
                if (string.IsNullOrEmpty(textVerificationCode.Text) || textBox1.Text.Contains("请输入") || string.IsNullOrEmpty(textBox1.Text) || string.IsNullOrEmpty(textBox2.Text) || textBox2.Text.Contains("请"))//如果文本框里面没内容了 就显示灰色按钮 否则显示绿色按钮 
                {
                    buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                    EnableFlag = false;
                }
                else
                {
                    buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                    EnableFlag = true;
                }
            }
            // Apart from the catch in KeyDown, this is the only place password1 is reset, so
            // emptying the box by any means also empties the hidden copy.
            if (string.IsNullOrEmpty(textBox1.Text))
            {
                this.password1 = "";
            }
        }
        /// <summary>
        /// Restores the placeholders of the other two boxes if they are empty. It shows the
        /// caps-lock icon when Caps Lock is on, clears this box's placeholder, and resets the other
        /// rows to idle.
        /// </summary>
        private void textBox1_MouseClick(object sender, MouseEventArgs e)
        {
            if (string.IsNullOrEmpty(this.textVerificationCode.Text))
            {
                this.textVerificationCode.Text = "请输入验证码";
            }
            if (string.IsNullOrEmpty(this.textBox2.Text))
            {
                this.textBox2.Text = "请再次确认密码";
                this.textBox2.PasswordChar = '\0';
            }
            // Caps Lock toggled on shows the warning icon.
            if (Control.IsKeyLocked(Keys.CapsLock)) //Caps Lock已激活
            {
                pictureBoxCapsLock1.Visible = true;
            }
            if (textBox1.Text.Contains("请输入"))
            {
                this.textBox1.Text = "";
                this.textBox1.BackColor = Colorstatus.ColorPanelStatus3;
                this.panel1.BackColor = Colorstatus.ColorPanelStatus3;
                this.textBox1.ForeColor = Colorstatus.ColorFontStatus1;
                this.textBox1.Select(0, 0);
                this.textBox1.ScrollToCaret();
            }
            else
            {
                // Without a selection the caret goes to the end, so the next character's asterisk
                // and its hidden copy are both appended at the end. An existing selection is left
                // alone, so it can be replaced by typing.
                if (this.textBox1.SelectionLength == 0)
                {
                    this.textBox1.Select(this.textBox1.TextLength, 0);
                    this.textBox1.ScrollToCaret();
                }
                this.textBox1.BackColor = Colorstatus.ColorPanelStatus3;
                this.panel1.BackColor = Colorstatus.ColorPanelStatus3;
                this.textBox1.ForeColor = Color.Black;
            }
            // Moves the other boxes' carets to the start, scrolling them back to their beginnings.
            if (!string.IsNullOrEmpty(this.textBox2.Text))
            {
                this.textBox2.Select(0, 0);
                this.textBox2.ScrollToCaret();
            }
            if (!string.IsNullOrEmpty(this.textVerificationCode.Text))
            {
                this.textVerificationCode.Select(0, 0);
                this.textVerificationCode.ScrollToCaret();
            }

            this.textVerificationCode.BackColor = Colorstatus.ColorPanelStatus1;
            this.panelVerificationCode.BackColor = Colorstatus.ColorPanelStatus1;
            this.textVerificationCode.ForeColor = Colorstatus.ColorFontStatus1;
            this.textBox2.BackColor = Colorstatus.ColorPanelStatus1;
            this.panel2.BackColor = Colorstatus.ColorPanelStatus1;
            this.textBox2.ForeColor = Colorstatus.ColorFontStatus1;
        }
        //对密码输入框文本进行改变
        private void textBox2_TextChanged(object sender, EventArgs e)//文本框改变
        {
            // The confirmation box is recognised by "请再次", which appears in its own placeholder
            // but not in the other two.
            if (textBox2.Text.Contains("请再次"))
            {
                if (this.textBox2.Focused)
                {
                    string tex = textBox1.Text;
                    int inde = tex.IndexOf("请再次");
                    if (inde == -1)
                    {
                        textBox2.Text = "*";
                    }
                    else
                    {
                        textBox2.Text = tex.Substring(0, inde);
                    }
                    textBox2.Select(textBox2.TextLength, 0);
                    textBox2.ScrollToCaret();
                    // Turns on masking after stripping the placeholder. The click handlers of the
                    // other rows reset PasswordChar to '\0' when they put the placeholder back.
                    this.textBox2.PasswordChar = '*';
                }
            }
            else
            {
                textBox2.ForeColor = Color.Black;
                if (string.IsNullOrEmpty(textVerificationCode.Text) || textBox1.Text.Contains("请输入") || string.IsNullOrEmpty(textBox1.Text) || string.IsNullOrEmpty(textBox2.Text) || textBox2.Text.Contains("请"))//如果文本框里面没内容了 就显示灰色按钮 否则显示绿色按钮 
                {
                    buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                    EnableFlag = false;
                }
                else
                {
                    buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                    EnableFlag = true;
                }
            }
            // Clears the hidden confirmation password and its mirror together whenever the box
            // becomes empty.
            if (string.IsNullOrEmpty(textBox2.Text))
            {
                this.password2 = "";
                this.textBox8.Text = "";
            }
        }
        //当鼠标进行点击的时候
        private void textBox2_MouseClick(object sender, MouseEventArgs e)
        {
            // Mirror of textBox1_MouseClick for the confirmation row. It restores the other
            // placeholders, shows the second caps-lock icon, clears its own placeholder and resets
            // the other rows.
            if (string.IsNullOrEmpty(this.textVerificationCode.Text))
            {
                this.textVerificationCode.Text = "请输入验证码";
            }
            if (string.IsNullOrEmpty(this.textBox1.Text))
            {
                this.textBox1.Text = "请输入密码";
                this.textBox1.PasswordChar = '\0';
            }
            if (Control.IsKeyLocked(Keys.CapsLock)) //Caps Lock已激活
            {
                pictureBoxCapsLock2.Visible = true;
            }
            // Same placeholder clear or caret-to-end choice as the first password row, keyed on
            // "请再次".
            if (textBox2.Text.Contains("请再次"))
            {
                this.textBox2.Text = "";
                this.textBox2.BackColor = Colorstatus.ColorPanelStatus3;
                this.panel2.BackColor = Colorstatus.ColorPanelStatus3;
                this.textBox2.ForeColor = Colorstatus.ColorFontStatus1;
                this.textBox2.Select(0, 0);
                this.textBox2.ScrollToCaret();
            }
            else
            {
                if (this.textBox2.SelectionLength == 0)
                {
                    this.textBox2.Select(this.textBox2.TextLength, 0);
                    this.textBox2.ScrollToCaret();
                }
                this.textBox2.BackColor = Colorstatus.ColorPanelStatus3;
                this.panel2.BackColor = Colorstatus.ColorPanelStatus3;
                this.textBox2.ForeColor = Color.Black;
            }
            if (!string.IsNullOrEmpty(this.textBox1.Text))
            {
                this.textBox1.Select(0, 0);
                this.textBox1.ScrollToCaret();
            }
            if (!string.IsNullOrEmpty(this.textVerificationCode.Text))
            {
                this.textVerificationCode.Select(0, 0);
                this.textVerificationCode.ScrollToCaret();
            }

            this.textVerificationCode.BackColor = Colorstatus.ColorPanelStatus1;
            this.panelVerificationCode.BackColor = Colorstatus.ColorPanelStatus1;
            this.textVerificationCode.ForeColor = Colorstatus.ColorFontStatus1;
            this.textBox1.BackColor = Colorstatus.ColorPanelStatus1;
            this.panel1.BackColor = Colorstatus.ColorPanelStatus1;
            this.textBox1.ForeColor = Colorstatus.ColorFontStatus1;
        }
        #endregion

        #region 软键盘定时器
        /// <summary>
        /// Does two independent jobs on each one-second tick: the resend countdown while countdown
        /// is set, and the request watchdog while LoginFlag is Register or Login.
        /// </summary>
        private void timer_Tick(object sender, System.EventArgs e)//定时器的响应函数
        {
            if (countdown)
            {
                // TimerCout counts from 60 down. The first tick shows "59s", and the 60th tick
                // reaches 0 and ends the countdown, so the send panel is locked for about 60
                // seconds.
                TimerCout--;
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        if (TimerCout == 0)
                        {
                            // The timer stays enabled after the countdown only if a request is in
                            // flight, because the watchdog still needs ticks.
                            timer.Enabled = LoginFlag != LoginStatus.Init;
                            labelsend.Visible = false;
                            // Takes the label out of the panel and restores the idle image. State
                            // 1 lets the hover and press handlers work again.
                            panelsend.Controls.Remove(labelsend);
                            panelsend.BackgroundImage = Properties.Resources.fa_song_yan_zhen_ma_an_niu_1;
                            state = 1;
                            countdown = false;
                        }
                        else
                        {
                            labelsend.Text = TimerCout.ToString() + "s";
                        }
                    }));
                }
                else
                {
                    if (TimerCout == 0)
                    {
                        timer.Enabled = LoginFlag != LoginStatus.Init;
                        labelsend.Visible = false;
                        panelsend.Controls.Remove(labelsend);
                        panelsend.BackgroundImage = Properties.Resources.fa_song_yan_zhen_ma_an_niu_1;
                        state = 1;
                        countdown = false;
                    }
                    else
                    {
                        labelsend.Text = TimerCout.ToString() + "s";
                    }
                }
            }
            if (LoginFlag == LoginStatus.Register || LoginFlag == LoginStatus.Login)
            {
                double sec1 = (DateTime.Now - LastLoginTime).TotalSeconds;
                // Strictly more than 10 seconds, so with one-second ticks the timeout fires on the
                // first tick after the 10-second mark, normally the eleventh.
                if (sec1 > 10)
                {
                    // The timer is stopped before the modal dialog below, so this handler cannot
                    // run again while it blocks.
                    timer.Enabled = false;
                    // Records which stage timed out before LoginFlag is reset. A timed-out login
                    // shows the server-connection tip, and a timed-out registration shows the
                    // login-failed tip.
                    bool loginTimedOut = this.LoginFlag == LoginStatus.Login;
                    this.LoginFlag = LoginStatus.Init;
                    // Stops a late login reply from hiding this form and setting OK on the
                    // replaced window.
                    timeout = true;
                    // A fresh SolnotraLogin replaces the original one. It is shown modally with
                    // the tip text, and only an OK result opens the main window.
                    this.phoneLogin.Close();
                    string TiShi = "登录失败,请重新登录";
                    if (loginTimedOut)
                    {
                        TiShi = "连接服务器失败,请重新登录";
                    }
                    // The new login window opens at this form's current position.
                    Point showpos = new Point(this.Left, this.Top);
                    phoneLogin = new SolnotraLogin(true, TiShi, showpos);
                    this.Hide();
                    // ShowDialog blocks here until the new login window closes. Only an OK result
                    // proceeds to close this form and open the main window.
                    phoneLogin.ShowDialog();
                    if (phoneLogin.DialogResult == DialogResult.OK)
                    {
                        this.Close();
                        Func.BackToLogin = false;
                        MainForm mainform = new MainForm();
                        // Records the completed login in the settings XML before the main window
                        // is shown, sized from Func.AutoLoginPara1.
                        XmlHelper.SetHaveLogin(Func.SettingTablename, Func.databasecfg, Func.PersonInfo.memId, Func.PersonInfo.phone);
                        mainform.Size = new System.Drawing.Size(Func.AutoLoginPara1.Widh, Func.AutoLoginPara1.Height);
                        mainform.Show();
                    }
                }
            }
        }
        #endregion
        #region Caps Lock符事件响应
        /// <summary>
        /// Resets the countdown to TotalTimer and attaches LostFocus handlers to the two password
        /// boxes.
        /// </summary>
        private void Register1_Load(object sender, EventArgs e)
        {
            TimerCout = TotalTimer;
            textBox1.LostFocus += new EventHandler(textpasswordt1_LostFocus);
            textBox2.LostFocus += new EventHandler(textpasswordt2_LostFocus);
        }

        /// <summary>
        /// Hides the first caps-lock icon when its box loses focus. The icon is shown again by a
        /// click on the box or by a Caps Lock or Shift key press.
        /// </summary>
        private void textpasswordt1_LostFocus(object sender, EventArgs e)
        {
            if (pictureBoxCapsLock1.Visible)
                pictureBoxCapsLock1.Visible = false;
        }

        /// <summary>
        /// Same for the second caps-lock icon and the confirmation box.
        /// </summary>
        private void textpasswordt2_LostFocus(object sender, EventArgs e)
        {
            if (pictureBoxCapsLock2.Visible)
                pictureBoxCapsLock2.Visible = false;
        }
        #endregion
        #region 关闭按钮响应
        /// <summary>
        /// Hover image and hand cursor for the close button. MouseLeave restores the normal image.
        /// </summary>
        private void pictureBoxClose_MouseEnter(object sender, EventArgs e)
        {
            pictureBoxClose.Image = Properties.Resources.guan_bi_5;
            this.Cursor = Cursors.Hand;
        }
        private void pictureBoxClose_MouseLeave(object sender, EventArgs e)
        {
          this.Cursor = Cursors.Default;
          pictureBoxClose.Image = Properties.Resources.guan_bi_4;
        }

        /// <summary>
        /// Closes this form and shows the login window again at this form's position. It cancels
        /// callbacks under the "Register" key and registers the login window's own handler under
        /// "Login".
        /// </summary>
        private void pictureBoxClose_MouseClick(object sender, MouseEventArgs e)
        {
            this.Close();
            this.phoneLogin.Location = new Point(this.Left, this.Top);
            this.phoneLogin.Show();
            Service.CancelAckCallBackFun("Register");
            Service.RegisterAckCallBackFun("Login", this.phoneLogin.PhoneLoginUIUpdate);
        }
        #endregion

        #region 发送验证码

        /// <summary>
        /// Hover is only shown from the idle state, so the panel does not react while a countdown
        /// is running.
        /// </summary>
        private void panelsend_MouseEnter(object sender, EventArgs e)
        {
            if(state == 1)
            {
                panelsend.BackgroundImage = Properties.Resources.fa_song_yan_zhen_ma_an_niu_2;
                state = 2;
                this.Cursor = Cursors.Hand;
            }
        }
        /// <summary>
        /// Leaving returns to idle only from hover. A pressed or counting-down panel keeps its
        /// image.
        /// </summary>
        private void panelsend_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
            if (state == 2)
            {
                panelsend.BackgroundImage = Properties.Resources.fa_song_yan_zhen_ma_an_niu_1;
                state = 1;
            }
        }

        /// <summary>
        /// A press only counts if the pointer entered first, which puts the state at 2.
        /// </summary>
        private void panelsend_MouseDown(object sender, MouseEventArgs e)
        {
            if (state == 2)
            {
                panelsend.BackgroundImage = Properties.Resources.fa_song_yan_zhen_ma_an_niu_3;
                state = 3;
            }
        }

        /// <summary>
        /// A release after a press starts the countdown. The label is added into the panel at (10,
        /// 10) relative to the panel, restarted at TotalTimer, and the timer is enabled.
        /// </summary>
        private void panelsend_MouseUp(object sender, MouseEventArgs e)
        {
            if (state == 3)
            {
                panelsend.BackgroundImage = Properties.Resources.fa_song_yan_zhen_ma_an_niu_4;
                state = 4;
                panelsend.Controls.Add(labelsend);
                labelsend.Visible = true;
                labelsend.Location = new Point(10, 10);
                TimerCout = TotalTimer;
                labelsend.Text = TimerCout.ToString() + "s";
                countdown = true;
                timer.Enabled = true;
            }
            // The request part below sits outside the state check, so it runs on each mouse-up
            // over the panel. It uses the phone number held in Func.PersonInfo.
            string memId = Func.PersonInfo.phone;
            if (istest)
            {
                memId = "+86" + textVerificationCode.Text;
                Func.PersonInfo.phone = memId;
                Func.PersonInfo.memId = "108578";
            }
            string data1 = JsonConvert.SerializeObject(new Dictionary<object, object>()
                        {
                                {"phone",memId}
                        });
            byte[] byteData1 = Encoding.UTF8.GetBytes(data1);
            byte[] extInfo1 = Encoding.UTF8.GetBytes("RegisterAppsendPhoneValidNum");
            // Sent with extInfo "RegisterAppsendPhoneValidNum", the key the constructor
            // registered, so the reply reaches the first branch of UIUpdateRegister4.
            Service.Request(4, "RegisterApp.sendPhoneValidNum", extInfo1, this.UUID, byteData1);
        }
        #endregion



        #region 回调函数

        /// <summary>
        /// This is the acknowledgement handler for the requests sent from this window, keyed by the
        /// extInfo string each request carried. It may run off the UI thread, so UI work in the
        /// send-code, register and login branches goes through Invoke.
        /// </summary>
        void UIUpdateRegister4(string content, string message)
        {
            // Send-code reply: the message is parsed into a PersonInfo and its info text is
            // checked for server error phrases. The status-not-allowed case returns early, and the
            // not-found and "domain" cases both ask for a valid phone number. A reply matching
            // none of them shows nothing.
            if (content == "RegisterAppsendPhoneValidNum")
            {
                this.Invoke(new EventHandler(delegate
                {
                    DataType.PersonInfo p1 = new DataType.PersonInfo(message);
                    if (p1.info.Contains("用户状态不允许"))
                    {
                        TiShikuag TiShi = new TiShikuag();
                        TiShi.Size = new System.Drawing.Size(186, 34);
                        TiShi.SetTitle("请输入有效验证码");
                        TiShi.StartPosition = FormStartPosition.Manual;
                        TiShi.Location = new Point(this.Left + (this.Width - TiShi.Width) / 2, this.Top + this.buttonlogin.Location.Y - 14);
                        TiShi.Show();
                        return;
                    }
                    if (p1.info.Contains("未找到"))
                    {
                        TiShikuag TiShi = new TiShikuag();
                        TiShi.Size = new System.Drawing.Size(186, 34);
                        TiShi.SetTitle("请输入有效手机号码");
                        TiShi.StartPosition = FormStartPosition.Manual;
                        TiShi.Location = new Point(this.Left + (this.Width - TiShi.Width) / 2, this.Top + this.buttonlogin.Location.Y - 14);
                        TiShi.Show();
                    }
                    else if (p1.info.Contains("domain"))
                    {
                        TiShikuag TiShi = new TiShikuag();
                        TiShi.Size = new System.Drawing.Size(186, 34);
                        TiShi.SetTitle("请输入有效手机号码");
                        TiShi.StartPosition = FormStartPosition.Manual;
                        TiShi.Location = new Point(this.Left + (this.Width - TiShi.Width) / 2, this.Top + this.buttonlogin.Location.Y - 14);
                        TiShi.Show();
                    }
                }));
            }
            // Register reply: the message is parsed off the UI thread, and success is decided by
            // the "成功" phrase in its info text.
            if (content == "RegisterAppphoneNumValidSetPwd" )
            {
                DataType.PersonInfo p1 = new DataType.PersonInfo(message);
                if (p1.info.Contains("成功"))
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        // Inside the success branch, the whole raw message is checked again for
                        // the status-not-allowed phrase. If it is found, a tip is shown instead of
                        // logging in.
                        if (message.Contains("用户状态不允许"))
                        {
                            TiShikuag TiShi = new TiShikuag();
                            TiShi.Size = new System.Drawing.Size(186, 34);
                            TiShi.SetTitle("请输入有效验证码");
                            TiShi.StartPosition = FormStartPosition.Manual;
                            TiShi.Location = new Point(this.Left + (this.Width - TiShi.Width) / 2, this.Top + this.buttonlogin.Location.Y - 14);
                            TiShi.Show();
                            return;
                        }
                        // Stops routing later send-code and register replies to this form before
                        // moving on to login, then copies the returned person data into the shared
                        // Func.PersonInfo.
                        Service.CancelAckCallBackFun("RegisterAppsendPhoneValidNum");
                        Service.CancelAckCallBackFun("RegisterAppphoneNumValidSetPwd");
                        Func.CopyPersonInfo(p1);
                        Service.CancelAckCallBackFun("Register");
                        // The register step already set a token. If it is empty anyway, the MAC
                        // address from Computer is used, and any exception falls back to a new
                        // GUID string.
                        if (string.IsNullOrEmpty(Func.deviceToken))
                        {
                            try
                            {
                                //获取本机的MAC地址
                                Computer ct = new Computer();
                                Func.deviceToken = ct.GetMacAddress();
                            }
                            catch
                            {
                                Func.deviceToken = Func.GuidTo16String();
                            }
                        }
                        // The login payload takes the phone from Func.PersonInfo after the copy
                        // above, and the password stored by the register button.
                        string json = JsonConvert.SerializeObject(new Dictionary<string, string>()
                        {
                            { "phone",Func.PersonInfo.phone},
                            {"pwd",Func.PersonInfo.password},
                            {"deviceToken",Func.deviceToken},
                            {"type",Func.LoginType}
                        });
                        // Restarts the 10-second watchdog for the login stage, so a timeout from
                        // here on shows the server-connection tip.
                        this.LastLoginTime = DateTime.Now;
                        SetShow(true, "正在登录");
                        LoginFlag = LoginStatus.Login;
                        timer.Enabled = true;
                        // The "Login" key is registered before the request is sent, so the reply
                        // cannot arrive before a handler exists. It uses the same UUID as the
                        // send-code request.
                        Service.RegisterAckCallBackFun("Login", this.UIUpdateRegister4);
                        byte[] byteData = Encoding.UTF8.GetBytes(json);
                        //自定义的消息
                        byte[] extInfo = Encoding.UTF8.GetBytes("Login");
                        Service.Request(4, "LoginApp.memberLoginByPhone", extInfo, this.UUID, byteData);
                    }));
                }
                else
                {
                    // Any register reply without the success phrase shows the server's info text
                    // verbatim as the tip.
                    this.Invoke(new EventHandler(delegate
                    {
                        TiShikuag TiShi = new TiShikuag();
                        TiShi.Size = new System.Drawing.Size(186, 34);
                        TiShi.SetTitle(p1.info);
                        TiShi.StartPosition = FormStartPosition.Manual;
                        TiShi.Location = new Point(this.Left + (this.Width - TiShi.Width) / 2, this.Top + this.buttonlogin.Location.Y - 14);
                        TiShi.Show();
                    }));
                }
            }
            // Login reply. It runs on whatever thread delivers the reply, so the Sleep calls and
            // HTTP posts below block that thread rather than the form.
            if (content == "Login")
            {
                Thread.Sleep(1000);
                DataType.PersonInfo p111 = new DataType.PersonInfo(message);
                // Only state "0" is handled. Any other state leaves LoginFlag at Login with the
                // timer running, so the watchdog later takes over with the connection-failure tip.
                if (p111.state == "0")
                {
                    //0 robot 1 person 2 group 3删除好友 4 emoji 5 联系人部门 6 个人群组信息 7 个人好友信息 8 群里群员关系信息 9 公司关系 10 UpdatedDataTabel 11 最近在线时间记录 12 收藏表情 13 最新消息隐私 14 单个信息记录

                    Dictionary<string,string> tableName1 = new Dictionary<string, string>();
                    tableName1.Add("0", Func.robottabelname);
                    tableName1.Add("1", Func.persontabelname);
                    tableName1.Add("2", Func.grouptabelname);
                    tableName1.Add("3", Func.Deletetabelname);
                    tableName1.Add("4", Func.Emojiabelname);
                    tableName1.Add("5", Func.MyConcerdCompanyTabelName);
                    tableName1.Add("6", Func.PersonCompanyInfoTabelName);
                    tableName1.Add("7", Func.GroupAndPersonInfoTabelName);
                    tableName1.Add("8", Func.GroupAndCompanyMemberInfo);
                    tableName1.Add("9", Func.CompanyAddressMemberInfoTabelName);
                    tableName1.Add("10", Func.UpdatedDataTabel);
                    tableName1.Add("11", Func.LoginTableName);
                    tableName1.Add("12", Func.FavoriteExpression);
                    tableName1.Add("13", Func.LatestNews);
                    tableName1.Add("14", Func.DeleteOneRecord);
                    Func.CopyPersonInfo(p111);
                    // The chat files are placed under the user's Personal (Documents) folder, with
                    // the application path and the last version from AutoLoginPara1 also passed to
                    // CreatChatFile.
                    string filefolderpath1 = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    XmlHelper4.CreatChatFile(Func.SOLNOTRAExePath, filefolderpath1, ref Func.database, tableName1,Func.AutoLoginPara1.LastVersion);
                    Func.filetemppath = Path.Combine(Func.FileRecv, "tempfile");
                    #region 初始化小助理
                    // The shared helper object is created only once and reused if a previous login
                    // already filled it.
                    if (Func.Mylistitem == null)
                    {
                        Func.Mylistitem = new Func.CloudSearch();
                    }
                    XmlHelper4.GetMyCommapny(Func.MyConcerdCompanyTabelName, Func.database,ref Func.Mylistitem);
                    //重新获取
                    if (Func.Mylistitem.ModuleStatus != -1)
                    {
                        Thread.Sleep(2000);
                    }
                    if (Func.Mylistitem.ModuleStatus == -1 && !string.IsNullOrEmpty(Func.Mylistitem.pubActId))
                    {
                        // Stays "-1" unless the first response carries an isUse value, and is
                        // passed to UpdateModule at the end of the chain.
                        string enableYuanChengTioshi1 = "-1";
                        // Four posts run in sequence: pay status, role list, module list and
                        // material page. Each one runs only if the previous one returned text
                        // without the login-required phrase. An empty response sets ModuleStatus
                        // to -1 and stops the chain.
                        string HttpUrl11 = Func.Search + "/webPP/api/cloud/module/FindPayLast";
                        Dictionary<object, object> para1 = new Dictionary<object, object>();
                        para1.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                        para1.Add("ppId", Func.Mylistitem.pubActId);
                        para1.Add("token", Func.PersonInfo.token);
                        string jsonParam11 = JsonConvert.SerializeObject(para1);
                        string parseContent11 = http.HttpPost(HttpUrl11, jsonParam11);
                        if (string.IsNullOrEmpty(parseContent11))
                        {
                            Func.Mylistitem.ModuleStatus = -1;
                        }
                        else if (!parseContent11.Contains("需要登录"))
                        {
                            // The isUse flag is read from the nested "params" object when the
                            // response mentions it. Otherwise the default above is kept.
                            if (parseContent11.Contains("isUse"))
                            {
                                JObject jsono1 = JObject.Parse(parseContent11);
                                parseContent11 = jsono1["params"].ToString();
                                enableYuanChengTioshi1 = JObject.Parse(parseContent11)["isUse"].ToString();
                            }
                            HttpUrl11 = Func.Search + "/webPP/api/getMemRoleList";
                            para1.Clear();
                            para1.Add("memId", Convert.ToInt32(p111.memId));
                            para1.Add("ppId", Convert.ToInt32(Func.Mylistitem.pubActId));
                            para1.Add("token", p111.token);
                            para1.Add("solnotraId", Func.PersonInfo.memId);
                            jsonParam11 = JsonConvert.SerializeObject(para1);
                            parseContent11 = http.HttpPost(HttpUrl11, jsonParam11);
                            if (string.IsNullOrEmpty(parseContent11))
                            {
                                Func.Mylistitem.ModuleStatus = -1;
                            }
                            else if (!parseContent11.Contains("需要登录"))
                            {
                                JObject jsono1 = JObject.Parse(parseContent11);
                                string listtemp = jsono1["state"].ToString();
                                // Only a role-list state of "0" proceeds to fetch the module list.
                                if (listtemp == "0")
                                {
                                    HttpUrl11 = Func.Search + "/webPP/module/selectModuleList";
                                    para1.Clear();
                                    para1.Add("memId", Convert.ToInt32(p111.memId));
                                    para1.Add("ppId", Convert.ToInt32(Func.Mylistitem.pubActId));
                                    para1.Add("token", p111.token);
                                    para1.Add("solnotraId", p111.memId);
                                    jsonParam11 = JsonConvert.SerializeObject(para1);
                                    string content12 = http.HttpPost(HttpUrl11, jsonParam11);
                                    if (string.IsNullOrEmpty(content12))
                                    {
                                        Func.Mylistitem.ModuleStatus = -1;
                                    }
                                    else if (content12.Contains("需要登录"))
                                    {
                                        Func.Mylistitem.ModuleStatus = -1;
                                    }
                                    else
                                    {
                                        List<Func.ModuleResult> TempresultMoudle1 = new List<Func.ModuleResult>();
                                        TempresultMoudle1 = Func.InitModuleResult(content12, "", false);
                                        // No modules gives ModuleStatus 0. One or more gives 2,
                                        // and the list is sorted by order_id before being copied.
                                        if (TempresultMoudle1.Count == 0)
                                        {
                                            Func.Mylistitem.ModuleStatus = 0;
                                        }
                                        else
                                        {
                                            Func.Mylistitem.ModuleStatus = 2;//表示获取到了信息
                                            if (TempresultMoudle1 != null && TempresultMoudle1.Count > 0)
                                            {
                                                TempresultMoudle1 = TempresultMoudle1.OrderBy(item1 => item1.order_id).ToList();
                                            }
                                        }
                                        // Copies are appended to the existing Module list of the
                                        // shared helper rather than replacing it.
                                        for (int k = 0; k < TempresultMoudle1.Count; k++)
                                        {
                                            Func.ModuleResult moduleOne = new Func.ModuleResult(TempresultMoudle1[k]);
                                            Func.Mylistitem.Module.Add(moduleOne);
                                        }
                                        HttpUrl11 = Func.Search + "/mtc/tMtcMaterial/getPage2";
                                        para1.Clear();
                                        para1.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                                        para1.Add("ppId", Convert.ToInt32(Func.Mylistitem.pubActId));
                                        para1.Add("token", Func.PersonInfo.token);
                                        para1.Add("usages", 0);
                                        para1.Add("accessType", 2);
                                        para1.Add("page", 1);
                                        // Only the first page of materials, up to 20 entries, is
                                        // requested.
                                        para1.Add("pageSize", 20);
                                        jsonParam11 = JsonConvert.SerializeObject(para1);
                                        parseContent11 = http.HttpPost(HttpUrl11, jsonParam11);
                                        if (string.IsNullOrEmpty(parseContent11))
                                        {
                                            Func.Mylistitem.ModuleStatus = -1;
                                        }
                                        else if (parseContent11.Contains("需要登录"))
                                        {
                                            Func.Mylistitem.ModuleStatus = -1;
                                        }
                                        else
                                        {
                                            solnotra.Model.DeviceResponseInfo TheResult11 = JsonConvert.DeserializeObject<solnotra.Model.DeviceResponseInfo>(parseContent11);
                                            string ShortCode = "";
                                            // If at least one material exists, remote use is
                                            // enabled and the first entry's short code is kept.
                                            // UpdateModule then saves the modules, both flags and
                                            // the short code, which is empty when there are no
                                            // materials.
                                            if (TheResult11 != null && TheResult11.@params != null && TheResult11.@params.pageInfo != null && TheResult11.@params.pageInfo.list != null && TheResult11.@params.pageInfo.list.Length > 0)
                                            {
                                                //查询自己所在的云Id下关键绑定模板的情况
                                                Func.Mylistitem.EnableYuanChengTioshi = true;
                                                ShortCode = TheResult11.@params.pageInfo.list[0].shortCode;
                                            }
                                            XmlHelper4.UpdateModule(Func.MyConcerdCompanyTabelName, Func.database, Func.Mylistitem.pubActId, Func.Mylistitem.Module, Func.Mylistitem.EnableYuanChengTioshi, enableYuanChengTioshi1,ShortCode);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                    // Only when the watchdog has not fired: the Login callback is cancelled, the
                    // timer stopped and LoginFlag reset before the form is hidden.
                    if (!this.timeout)
                    {
                        Service.CancelAckCallBackFun("Login");
                        timer.Enabled = false;
                        timeout = false;
                        this.LoginFlag = LoginStatus.Init;
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new EventHandler(delegate
                            {
                                buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                                timer.Enabled = false;
                                this.Hide();
                                // Hands OK to whatever is waiting on the login window. A window
                                // shown with ShowDialog also closes when its DialogResult is set.
                                this.phoneLogin.DialogResult = DialogResult.OK;
                            }));
                        }
                        else
                        {
                            buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                            this.Hide();
                            this.phoneLogin.DialogResult = DialogResult.OK;
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Classifies each key for the following KeyPress and handles Backspace and Delete itself,
        /// because the hidden password must be edited before the TextBox removes its asterisks.
        /// </summary>
        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Copy, select-all, paste and cut combinations are marked so KeyPress does not treat
            // their control characters as password input.
            if (e.KeyData == (Keys.C|Keys.Control)|| e.KeyData == (Keys.A | Keys.Control) ||
                e.KeyData == (Keys.V | Keys.Control) || e.KeyData == (Keys.X | Keys.Control))
            {
                KeyInputState = KeyState.CombinationKey;
                return;
            }
            // Top-row digits without Shift are classed as characters right away. CursorIndex is
            // not updated on this path.
            if (!e.Shift && e.KeyValue >= 48 && e.KeyValue <= 57)
            {
                KeyInputState = KeyState.CharOrNum;
                return;
            }

            // Shift+3 and Shift+8 are classed as InvalidInput before any other test.
            if (e.KeyData == (Keys.D3 | Keys.Shift) || e.KeyData == (Keys.D8 | Keys.Shift))
            {
                KeyInputState = KeyState.InvalidInput;
                return;
            }
            // There is no return here, so the checks below still run for the arrow keys.
            if (e.KeyData== Keys.Left || e.KeyData ==Keys.Right)
            {
                KeyInputState = KeyState.OperationKey;
            }
            // Applies the deletion to password1 and textBox7 at the caret offset. For example,
            // with "ab1" and the caret at 2, Backspace removes index 1 and leaves "a1", while
            // Delete removes index 2 and leaves "ab". With a selection, SelectionLength characters
            // are removed from SelectionStart.
            if (e.KeyData == Keys.Back|| e.KeyData == Keys.Delete)
            {
                KeyInputState = KeyState.Delete;
                try
                {
                    if (!string.IsNullOrEmpty(password1))
                    {
                        CursorIndex = ((System.Windows.Forms.TextBox)(sender)).SelectionStart;
                        if (textBox1.SelectionLength == 0)
                        {
                            if (e.KeyData == Keys.Back)
                            {
                                if (CursorIndex >= 1)
                                {
                                    textBox7.Text = textBox7.Text.Remove(CursorIndex - 1, 1);
                                    password1 = password1.Remove(CursorIndex - 1, 1);
                                }
                            }
                            else if (CursorIndex < password1.Length)
                            {
                                textBox7.Text = textBox7.Text.Remove(CursorIndex, 1);
                                password1 = password1.Remove(CursorIndex, 1);
                            }
                        }
                        else
                        {
                            int length = textBox1.SelectionLength;
                            textBox7.Text = textBox7.Text.Remove(CursorIndex, length);
                            password1 = password1.Remove(CursorIndex, length);
                        }
                    }
                }
                catch
                {
                    textBox7.Text = "";
                    password1 = "";
                }
                return;
            }
            else if (e.KeyData == Keys.Return)
            {
                KeyInputState = KeyState.Enter;
                return;
            }
            else if (e.KeyData == Keys.Capital|| e.KeyData ==Keys.ShiftKey)
            {
                KeyInputState = KeyState.InvalidInput;
                if (Control.IsKeyLocked(Keys.Capital))
                {
                    pictureBoxCapsLock1.Visible = true;
                }
                else
                {
                    if (pictureBoxCapsLock1.Visible)
                        pictureBoxCapsLock1.Visible = false;
                }
                return;
            }
            // Holding Shift alone records the caret and classes the key as a character, so the
            // shifted symbol that follows goes through the symbol check in KeyPress.
            if (e.KeyData == (Keys.ShiftKey | Keys.Shift))
            {
                CursorIndex = ((System.Windows.Forms.TextBox)(sender)).SelectionStart;
                KeyInputState = KeyState.CharOrNum;

                return;
            }
            else if (!e.Shift)
            {
                if (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9
                        || e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z
                        || e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9)
                {
                    CursorIndex = ((System.Windows.Forms.TextBox)(sender)).SelectionStart;
                    KeyInputState = KeyState.CharOrNum;
                    return;
                }
            }
            KeyInputState = KeyState.InvalidInput;
        }

        /// <summary>
        /// Turns accepted characters into asterisks in the box while appending the real character
        /// to password1. Anything not accepted is swallowed.
        /// </summary>
        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Operation keys are passed to the TextBox unchanged.
            if (KeyInputState == KeyState.OperationKey)
            {
                e.Handled = false;
                return;
            }
            // Backspace produces '\b', which fails the letter-or-digit test below. Handled
            // therefore stays false and the TextBox deletes one asterisk itself, matching the
            // removal KeyDown already made in the hidden string.
            if (KeyInputState == KeyState.Delete)
            {
                e.Handled = false;
                //删除操作
                if ((e.KeyChar >= 'a' && e.KeyChar <= 'z') || (e.KeyChar >= '0' && e.KeyChar <= '9')
                    || (e.KeyChar >= 'A' && e.KeyChar <= 'Z'))
                {
                    if (textBox1.SelectionLength != 0)
                    {
                        int StartIndex = textBox1.SelectionStart;
                        int selectLength = textBox1.SelectionLength;
                        if (!string.IsNullOrEmpty(password1))
                        {
                            password1 = password1.Remove(StartIndex, selectLength);
                        }
                        textBox7.Text = password1;
                        textBox1.Text = textBox1.Text.Remove(StartIndex, selectLength);
                    }
                    // The new character always goes at the end of password1, and its asterisk at
                    // the end of the text. Moving the caret to the end keeps the two aligned.
                    password1 += e.KeyChar.ToString();
                    //密码框中显示用只能字符代替
                    e.KeyChar = '*';
                    textBox1.Text = textBox1.Text + "*";
                    textBox1.SelectionLength = 0;
                    textBox1.Select(this.textBox1.TextLength, 0);
                    this.textBox1.ScrollToCaret();
                    e.Handled = true;
                    return;
                }
            }//软键盘输入进行判断属于哪一种KeyState
            else
            {
                // Enter triggers the same path as releasing the register button.
                if (KeyInputState == KeyState.Enter)
                {
                    //进行
                    this.buttonlogin_MouseUp(null, null);
                    return;
                }
                if ((e.KeyChar >= 'a' && e.KeyChar <= 'z') || (e.KeyChar >= '0' && e.KeyChar <= '9')
                    || (e.KeyChar >= 'A' && e.KeyChar <= 'Z'))
                {
                    // Typing over a selection first removes the selected range from both strings.
                    // For example, with "abcd" shown as "****", selecting two characters from
                    // index 1 and typing "x" leaves "ad" plus "x", which is "adx", shown as "***".
                    if (textBox1.SelectionLength != 0)
                    {
                        int StartIndex = textBox1.SelectionStart;
                        int selectLength = textBox1.SelectionLength;
                        if (!string.IsNullOrEmpty(password1))
                        {
                            password1 = password1.Remove(StartIndex, selectLength);
                        }
                        textBox7.Text = password1;
                        textBox1.Text = textBox1.Text.Remove(StartIndex, selectLength);
                    }
                    password1 += e.KeyChar.ToString();
                    textBox7.Text = password1;
                    //密码框中显示用只能字符代替
                    e.KeyChar = '*';
                    // The asterisk is written directly into Text, and Handled = true below stops
                    // the real character from also being inserted.
                    textBox1.Text = textBox1.Text + "*";
                    textBox1.SelectionLength = 0;
                    textBox1.Select(this.textBox1.TextLength, 0);
                    this.textBox1.ScrollToCaret();
                    e.Handled = true;
                    return;
                }
                else
                {
                    //1、输入密码 @ ! ` ~ # $ % ^ & * ( ) _  -  + = { } | \ ; : ' " ' , . < > ? / [ ]
                    Regex re = new Regex(@"[@ ! ` ~ # $ % ^ & * ( ) _  \-  + = { } | \\ ; : ' "" ' , . < > ? / \[ \] ]", RegexOptions.IgnorePatternWhitespace);
                    string typedChar = e.KeyChar.ToString();
                    if (!string.IsNullOrEmpty(typedChar) && re.IsMatch(typedChar))//匹配正则表达式
                    {
                        if (textBox1.SelectionLength != 0)
                        {
                            int StartIndex = textBox1.SelectionStart;
                            int selectLength = textBox1.SelectionLength;
                            if (!string.IsNullOrEmpty(password1))
                            {
                                password1 = password1.Remove(StartIndex, selectLength);
                            }
                            textBox7.Text = password1;
                            textBox1.Text = textBox1.Text.Remove(StartIndex, selectLength);
                        }
                        password1 += e.KeyChar.ToString();
                        textBox7.Text = password1;
                        //密码框中显示用只能字符代替
                        e.KeyChar = '*';
                        textBox1.Text = textBox1.Text + "*";
                        textBox1.SelectionLength = 0;
                        textBox1.Select(this.textBox1.TextLength, 0);
                        this.textBox1.ScrollToCaret();
                    }
                    // Both accepted symbols, already written as an asterisk, and rejected
                    // characters are marked handled, so the TextBox never inserts the typed
                    // character itself.
                    e.Handled = true;//输入字符代替
                    return;
                }
            }
        }

        /// <summary>
        /// Same classification as textBox1_KeyDown, applied to password2 and textBox8 and to the
        /// second caps-lock icon.
        /// </summary>
        private void textBox2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == (Keys.C | Keys.Control) || e.KeyData == (Keys.A | Keys.Control) ||
                e.KeyData == (Keys.V | Keys.Control) || e.KeyData == (Keys.X | Keys.Control))
            {
                KeyInputState = KeyState.CombinationKey;
                return;
            }
            if (!e.Shift && e.KeyValue >= 48 && e.KeyValue <= 57)
            {
                KeyInputState = KeyState.CharOrNum;
                return;
            }

            if (e.KeyData == (Keys.D3 | Keys.Shift) || e.KeyData == (Keys.D8 | Keys.Shift))
            {
                KeyInputState = KeyState.InvalidInput;
                return;
            }
            if (e.KeyData == Keys.Left || e.KeyData == Keys.Right)
            {
                KeyInputState = KeyState.OperationKey;
            }
            // Deletes from password2 and textBox8 at the caret offset, or the whole selected
            // range, before the TextBox removes its asterisks. Any exception clears both.
            if (e.KeyData == Keys.Back || e.KeyData == Keys.Delete)
            {
                KeyInputState = KeyState.Delete;
                try
                {
                    if (!string.IsNullOrEmpty(password2))
                    {
                        CursorIndex = ((System.Windows.Forms.TextBox)(sender)).SelectionStart;
                        if (textBox2.SelectionLength == 0)
                        {
                            if (e.KeyData == Keys.Back)
                            {
                                if (CursorIndex >= 1)
                                {
                                    textBox8.Text = textBox8.Text.Remove(CursorIndex - 1, 1);
                                    password2 = password2.Remove(CursorIndex - 1, 1);
                                }
                            }
                            else if (CursorIndex < password2.Length)
                            {
                                textBox8.Text = textBox8.Text.Remove(CursorIndex, 1);
                                password2 = password2.Remove(CursorIndex, 1);
                            }
                        }
                        else
                        {
                            int length = textBox2.SelectionLength;
                            textBox8.Text = textBox8.Text.Remove(CursorIndex, length);
                            password2 = password2.Remove(CursorIndex, length);
                        }
                    }
                }
                catch
                {
                    textBox8.Text = "";
                    password2 = "";
                }
                return;
            }
            else if (e.KeyData == Keys.Return)
            {
                KeyInputState = KeyState.Enter;
                return;
            }
            else if (e.KeyData == Keys.Capital || e.KeyData == Keys.ShiftKey)
            {
                KeyInputState = KeyState.InvalidInput;
                if (Control.IsKeyLocked(Keys.Capital))
                {
                    pictureBoxCapsLock2.Visible = true;
                }
                else
                {
                    if (pictureBoxCapsLock2.Visible)
                        pictureBoxCapsLock2.Visible = false;
                }
                return;
            }
            if (e.KeyData == (Keys.ShiftKey | Keys.Shift))
            {
                CursorIndex = ((System.Windows.Forms.TextBox)(sender)).SelectionStart;
                KeyInputState = KeyState.CharOrNum;

                return;
            }
            else if (!e.Shift)
            {
                if (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9
                        || e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z
                        || e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9)
                {
                    CursorIndex = ((System.Windows.Forms.TextBox)(sender)).SelectionStart;
                    KeyInputState = KeyState.CharOrNum;
                    return;
                }
            }
            KeyInputState = KeyState.InvalidInput;
        }

        /// <summary>
        /// Same asterisk substitution as textBox1_KeyPress, building password2 and mirroring it
        /// into textBox8 after each accepted character.
        /// </summary>
        private void textBox2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (KeyInputState == KeyState.OperationKey)
            {
                e.Handled = false;
                return;
            }
            // As in the first box, Backspace's '\b' leaves Handled false so the TextBox removes
            // one asterisk itself.
            if (KeyInputState == KeyState.Delete)
            {
                e.Handled = false;
                //删除操作
                if ((e.KeyChar >= 'a' && e.KeyChar <= 'z') || (e.KeyChar >= '0' && e.KeyChar <= '9')
                    || (e.KeyChar >= 'A' && e.KeyChar <= 'Z'))
                {
                    if (textBox2.SelectionLength != 0)
                    {
                        int StartIndex = textBox2.SelectionStart;
                        int selectLength = textBox2.SelectionLength;
                        if (!string.IsNullOrEmpty(password2))
                        {
                            password2 = password2.Remove(StartIndex, selectLength);
                        }
                        textBox8.Text = password2;
                        textBox2.Text = textBox2.Text.Remove(StartIndex, selectLength);
                    }
                    password2 += e.KeyChar.ToString();
                    textBox8.Text = password2;
                    //密码框中显示用只能字符代替
                    e.KeyChar = '*';
                    textBox2.Text = textBox2.Text + "*";
                    textBox2.SelectionLength = 0;
                    textBox2.Select(this.textBox2.TextLength, 0);
                    this.textBox2.ScrollToCaret();
                    e.Handled = true;
                    return;
                }
            }//软键盘输入进行判断属于哪一种KeyState
            else
            {
                // Enter in the confirmation box also starts registration directly.
                if (KeyInputState == KeyState.Enter)
                {
                    //进行
                    this.buttonlogin_MouseUp(null, null);
                    return;
                }
                if ((e.KeyChar >= 'a' && e.KeyChar <= 'z') || (e.KeyChar >= '0' && e.KeyChar <= '9')
                    || (e.KeyChar >= 'A' && e.KeyChar <= 'Z'))
                {
                    // Replacing a selection removes the range from password2 and the asterisks
                    // before the new character is appended at the end.
                    if (textBox2.SelectionLength != 0)
                    {
                        int StartIndex = textBox2.SelectionStart;
                        int selectLength = textBox2.SelectionLength;
                        if (!string.IsNullOrEmpty(password2))
                        {
                            password2 = password2.Remove(StartIndex, selectLength);
                        }
                        textBox8.Text = password2;
                        textBox2.Text = textBox2.Text.Remove(StartIndex, selectLength);
                    }
                    password2 += e.KeyChar.ToString();
                    textBox8.Text = password2;
                    //密码框中显示用只能字符代替
                    e.KeyChar = '*';
                    textBox2.Text = textBox2.Text + "*";
                    textBox2.SelectionLength = 0;
                    textBox2.Select(this.textBox2.TextLength, 0);
                    this.textBox2.ScrollToCaret();
                    e.Handled = true;
                    return;
                }
                else
                {
                    //1、输入密码 @ ! ` ~ # $ % ^ & * ( ) _  -  + = { } | \ ; : ' " ' , . < > ? / [ ]
                    Regex re = new Regex(@"[@ ! ` ~ # $ % ^ & * ( ) _  \-  + = { } | \\ ; : ' "" ' , . < > ? / \[ \] ]", RegexOptions.IgnorePatternWhitespace);
                    string typedChar = e.KeyChar.ToString();
                    if (!string.IsNullOrEmpty(typedChar) && re.IsMatch(typedChar))//匹配正则表达式
                    {
                        if (textBox2.SelectionLength != 0)
                        {
                            int StartIndex = textBox2.SelectionStart;
                            int selectLength = textBox2.SelectionLength;
                            if (!string.IsNullOrEmpty(password2))
                            {
                                password2 = password2.Remove(StartIndex, selectLength);
                            }
                            textBox8.Text = password2;
                            textBox2.Text = textBox2.Text.Remove(StartIndex, selectLength);
                        }
                        password2 += e.KeyChar.ToString();
                        textBox8.Text = password2;
                        //密码框中显示用只能字符代替
                        e.KeyChar = '*';
                        textBox2.Text = textBox2.Text + "*";
                        textBox2.SelectionLength = 0;
                        textBox2.Select(this.textBox2.TextLength, 0);
                        this.textBox2.ScrollToCaret();
                    }
                    e.Handled = true;//输入字符代替
                    return;
                }
            }
        }
    }
}
