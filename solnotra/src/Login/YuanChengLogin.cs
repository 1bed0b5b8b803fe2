/*
 * Runs the remote-debugging login dialog, where the user enters either a phone number (the country
 * part from countryCombox1 plus the typed number) or an account ID, and a password.
 * buttonlogin_MouseUp first makes sure the Service connection is started and Func.AuthFlag is set,
 * then checks the entries against Func.PersonInfo. On a match, HandleLogin raises ClickClose with
 * close = false and the Companid and Firstshortcode given to the constructor, then closes the
 * form. The password box shows '*' in place of typed characters: KeyDown records a KeyState, and
 * KeyPress uses it to append the real character to the password field (mirrored in the hidden
 * textBox7) while adding a '*' to the box. EnableFlag gates the login button and LoginType picks
 * which identifier field is checked; empty fields hold placeholder text containing 请输入, which the
 * handlers test to treat a field as empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using solnotra.CustomControl;
using static solnotra.SearchCompany;

namespace solnotra.Login
{
    public partial class YuanChengLogin : CCWin.SkinMain
    {
        //以下是操作光标用
        //判定输入方式是什么
        enum KeyState
        {
            /// <summary>
            /// KeyDown stores one of these in KeyInputState and the following KeyPress reads it.
            /// Only OperationKey, Delete and Enter get a KeyPress branch of their own; every other
            /// value falls through to the character checks there.
            /// </summary>
            CombinationKey = 0,//组合键
            OperationKey = 1,//左右操作
            CharOrNum = 2,//字母或数字
            InvalidInput = 3,
            CapsLock = 4,//大小切换
            Enter = 5,
            Delete = 6
        }
        //当操作类型是左右移动，需要记录光标位置
        int CursorIndex;

        /// <summary>
        /// Both values are passed on unchanged as the companyid and shortcode arguments of
        /// ClickClose when a login succeeds.
        /// </summary>
        private string Firstshortcode = "";
        private string Companid = "";
        /// <summary>
        /// While false, buttonlogin_MouseUp ignores clicks and the button keeps its grey look on
        /// hover and press. It is false from Load and during an attempt; the password box's
        /// TextChanged sets it true once the active identifier field and the password both hold
        /// real text.
        /// </summary>
        private bool EnableFlag = true;
        /// <summary>
        /// SetShow switches this value. buttonlogin_MouseUp and textpasswordinput_TextChanged read
        /// it to decide which identifier field must be filled and compared.
        /// </summary>
        private int LoginType = 0;//=1通过电子人ID登录，=0通过手机号码登陆
        /// <summary>
        /// The colors follow one scheme across the handlers: ColorPanelStatus1 for an idle field,
        /// ColorPanelStatus2 for an unfocused field under the mouse, and ColorPanelStatus3 for a
        /// focused or clicked field. The font-status colors are used for placeholder text; real
        /// input is drawn in black.
        /// </summary>
        private ColourStatus Colorstatus;
        /// <summary>
        /// Because the state starts as InvalidInput, a KeyPress that arrives before any KeyDown
        /// goes through the character checks.
        /// </summary>
        KeyState KeyInputState = KeyState.InvalidInput;
        /// <summary>
        /// Holds the real password characters, because textpasswordinput itself only gets '*' for
        /// each accepted key. buttonlogin_MouseUp compares this field, not the box text, with
        /// Func.PersonInfo.password.
        /// </summary>
        private string password = "";
        /// <summary>
        /// Load points this object's OnWebAccessResponse callback at the handler of the same name
        /// in this form.
        /// </summary>
        private WebAccess webAccessor = new WebAccess();
        private DateTime LastLoginTime = DateTime.Now;//上次按下登录按钮的时间
        /// <summary>
        /// 参数：string companid设备的ID，第一次使用是CompanyID，session值设备ID,string firstshortcode为设备的电子人编号，session值班设备的ShortCode
        /// </summary>
        public YuanChengLogin(string Companid1, string firstshortcode)
        {
            //使用session  Companid保存设备ID号 
            this.Companid = Companid1;
            this.Firstshortcode = firstshortcode;//使用session ShortCode保存设备电子人编号 
            // Must run before the next lines, which set properties on designer-created controls
            // that are null until InitializeComponent builds them.
            InitializeComponent();
            //设置不开启输入法
            this.textpasswordinput.ImeMode = System.Windows.Forms.ImeMode.Disable;
            // Fixes the fonts in pixels and turns off auto scaling; see SetUIFont.
            SetUIFont();
            Colorstatus = new ColourStatus();
            // With Manual, the form opens at its Location value instead of a position chosen by
            // Windows.
            StartPosition = FormStartPosition.Manual;
            // Sets the caption text to a mid grey with all three channels at 0x99.
            label1.ForeColor = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16)); ;
            // When the country list of countryCombox1 opens, ClickDropUp resets the field colors
            // to match the current focus.
            countryCombox1.ClickDropUp += ClickDropUp;
            ShowInTaskbar = false; //设置此窗体没有任务栏
            pictureBoxCapsLock.Visible = false;//是否显示大写指针的标志

            // textBox7 holds a plain copy of password that the key handlers keep in step with it,
            // so it stays hidden.
            textBox7.Visible = false;
            // Puts initial focus on the phone box. Load then calls SetShow(1), which fills that
            // box with its placeholder and focuses it again.
            textBoxphonenum.Select();
        }
        /// <summary>
        /// AutoScaleMode is turned off so the 14-pixel fonts keep their size at any system DPI. GDI
        /// charset 134 is GB2312, the Simplified Chinese character set used by the labels.
        /// </summary>
        private void SetUIFont()
        {
            this.AutoScaleMode = AutoScaleMode.None;
            label1.Font = new Font("微软雅黑", 14.0f, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labelselectlogintype.Font = new Font("微软雅黑", 14.0f, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            textaccountinput.Font = new Font("微软雅黑", 14.0f, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            textpasswordinput.Font = new Font("微软雅黑", 14.0f, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            textBoxphonenum.Font = new Font("微软雅黑", 14.0f, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            buttonlogin.Font = new Font("微软雅黑", 14.0f, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
        }
        #region 事件
        /// <summary>
        /// 打开了国家代码对话框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="DropDown"></param>
        public void ClickDropUp(object sender, bool DropDown)
        {
            // The password field is reset to idle colors first; the branches below then highlight
            // whichever input field still has focus.
            textpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            textpasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
            //电子人号输入框的文字判定
            if (textaccountinput.Focused)
            {
                // A focused field that still shows its placeholder keeps the caret at position 0
                // in the placeholder color. Real text turns black with the caret moved to its end.
                if (textaccountinput.Text.Contains("请输入"))
                {
                    textaccountinput.ForeColor = Colorstatus.ColorFontStatus1;
                    textaccountinput.Select(0, 0);
                    textaccountinput.ScrollToCaret();
                }
                else
                {
                    textaccountinput.ForeColor = Color.Black;
                    textaccountinput.Select(textaccountinput.TextLength, 0);
                    textaccountinput.ScrollToCaret();
                }
                textaccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                panelphone.BackColor = Colorstatus.ColorPanelStatus3;
            }

            if (textpasswordinput.Focused)
            {
                panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                textpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                textpasswordinput.ForeColor = Color.Black;
            }
        }
        /// <summary>
        /// 通过webservice服务器登录的返回结果
        /// </summary>
        /// <param name="content">成功登录返回的数据，失败返回为""</param>
        public void OnWebAccessResponse(string content)
        {
            //后台线程执行此段时，判断是否存在InvokeRequired,true时需创建委托，则不能获取控件数据
            if (this.InvokeRequired)
            {
                // Invoke runs this same method on the UI thread, where InvokeRequired is false, so
                // the else branch does the work with the same content.
                this.Invoke(new WebAccessResponseHandle(this.OnWebAccessResponse), new object[] { content });
            }
            else
            {
                try
                {
                    // An empty reply, or one containing "需要登录", counts as a failure; any other
                    // content counts as success. Each path sets EnableFlag back to true so the
                    // button accepts clicks again.
                    if (string.IsNullOrEmpty(content))
                    {
                        EnableFlag = true;
                        ShowTiShiKuang("登录失败");
                    }
                    else if (content.Contains("需要登录"))
                    {
                        EnableFlag = true;
                        ShowTiShiKuang("登录失败");
                    }
                    else
                    {
                        EnableFlag = true;
                        // The form closes before ClickClose is raised. If there is no subscriber,
                        // ClickClose is null and the call throws, so the catch below only logs
                        // when Func.LogErrorWrite is set.
                        this.Close();
                        ClickClose(this, false, Companid, Firstshortcode);
                    }
                }
                catch (Exception ex)
                {
                    if (Func.LogErrorWrite)
                    {
                        Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   YuanChengLoginOnWebAccessResponse:" + ex.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Called from buttonlogin_MouseUp when the credentials match. Unlike OnWebAccessResponse,
        /// it raises ClickClose before closing the form. If that call throws (for example with no
        /// subscriber), Close is skipped, so the form stays open and the exception is only logged.
        /// </summary>
        public void HandleLogin()
        {
            try
            {
                EnableFlag = true;
                ClickClose(this, false, Companid, Firstshortcode);
                this.Close();
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   HandleLogin:" + ex.Message);
                }
            }
        }
        /// <summary>
        /// 设置登录界面的显示
        /// </summary>
        private void SetShow(int showtype)
        {
            // showtype 1 always switches to phone login. Any other value switches to account
            // login, but only when the form is in phone mode. labelselectlogintype_MouseClick
            // passes LoginType, so clicking it toggles: with LoginType 0 it calls SetShow(0) and
            // account mode opens; with LoginType 1 it calls SetShow(1) and phone mode opens.
            if (showtype == 1)
            {
                LoginType = 0;
                paneldzrnum.Visible = false;

                countryCombox1.Location = new Point(63, 104);
                countryCombox1.Visible = true;

                panelphone.Location = new Point(166, 104);
                panelphone.Visible = true;

                panelphone.BackColor = Colorstatus.ColorPanelStatus1;
                textBoxphonenum.BackColor = Colorstatus.ColorPanelStatus1;
                textBoxphonenum.ForeColor = Colorstatus.ColorFontStatus1;
                // Assigning the placeholder raises textBoxphonenum_TextChanged, which also resets
                // the password box. The password lines below repeat that reset for the case where
                // the text did not change.
                textBoxphonenum.Text = "请输入手机号";
                textBoxphonenum.Focus();
                textBoxphonenum.Select(0, 0);
                textBoxphonenum.ScrollToCaret();

                panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
                textpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
                textpasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
                // PasswordChar stays off so the placeholder is readable; masking comes from
                // KeyPress writing '*' itself.
                textpasswordinput.PasswordChar = '\0';
                textpasswordinput.Text = "请输入密码";
                // The placeholder, the hidden mirror and password are cleared together so that
                // none of the three holds a stale value after the switch.
                textBox7.Text = "";
                password = "";
                textpasswordinput.Select(0, 0);
                textpasswordinput.ScrollToCaret();

                labelselectlogintype.Text = "电子人号登录";
                labelselectlogintype.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                // Right-aligns the switch label 63 px from the form's right edge, matching the 63
                // px left margin of the input rows. For example, a 400 px form with a 90 px label
                // places it at x = 247.
                labelselectlogintype.Location = new System.Drawing.Point(this.Width - labelselectlogintype.Width - 63, 268);
                // The button starts grey; textpasswordinput_TextChanged turns it to the accent
                // color once both fields are filled.
                buttonlogin.BaseColor = System.Drawing.Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16)); ;
            }
            else
            {
                // In account mode (LoginType 1) a call with showtype other than 1 changes nothing.
                if (LoginType == 0)
                {
                    LoginType = 1;
                    panelphone.Visible = false;
                    countryCombox1.Visible = false;
                    paneldzrnum.Visible = true;
                    paneldzrnum.Location = new Point(63, 104);

                    paneldzrnum.BackColor = Colorstatus.ColorPanelStatus1;
                    textaccountinput.BackColor = Colorstatus.ColorPanelStatus1;
                    textaccountinput.ForeColor = Colorstatus.ColorFontStatus1;
                    textaccountinput.Text = "请输入电子人号";
                    textaccountinput.Focus();
                    textaccountinput.Select(0, 0);
                    textaccountinput.ScrollToCaret();

                    panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
                    textpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
                    textpasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
                    textpasswordinput.PasswordChar = '\0';
                    textpasswordinput.Text = "请输入密码";
                    textBox7.Text = "";
                    password = "";
                    textpasswordinput.Select(0, 0);
                    textpasswordinput.ScrollToCaret();
                    buttonlogin.BaseColor = System.Drawing.Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16)); ;

                    // The label now offers the way back to phone login, which the next click
                    // reaches through SetShow(1).
                    labelselectlogintype.Text = "手机号登录";
                    labelselectlogintype.Location = new System.Drawing.Point(this.Width - labelselectlogintype.Width - 63, 268);
                    labelselectlogintype.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                }
            }
        }
        /// <summary>
        /// 弹出提示窗
        /// </summary>
        /// <param name="title">内容</param>
        private void ShowTiShiKuang(string title)
        {
            // Each call opens a new, non-modal prompt box, 186 x 34 px. It is centred horizontally
            // on this form and 285 px below its top, converted to screen coordinates. For a 400 px
            // wide form the client x is (400 - 186) / 2 = 107.
            try
            {
                // When called from a worker thread, the same code runs inside Invoke so that the
                // window is created on the UI thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        TiShikuag frm = new TiShikuag();
                        frm.Size = new System.Drawing.Size(186, 34);
                        frm.SetTitle(title);
                        frm.StartPosition = FormStartPosition.Manual;
                        frm.Location = PointToScreen(new Point(Convert.ToInt32(this.Width - 186) / 2, 285));
                        frm.Show();
                    }));
                }
                else
                {
                    TiShikuag frm = new TiShikuag();
                    frm.Size = new System.Drawing.Size(186, 34);
                    frm.SetTitle(title);
                    frm.StartPosition = FormStartPosition.Manual;
                    frm.Location = PointToScreen(new Point(Convert.ToInt32(this.Width - 186) / 2, 285));
                    frm.Show();
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   PhoneInputFormShowTiShiKuang:" + ex.Message);
                }
            }
        }
        #endregion
        #region 点击关闭按钮
        /// <summary>
        /// In this form the event is raised only with close = false, together with Companid and
        /// Firstshortcode.
        /// </summary>
        public delegate void ClickEventHandler(object sender, bool close, string companyid, string shortcode);
        public event ClickEventHandler ClickClose;
        #endregion
        //点击关闭按钮
        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            // The close button swaps between three images for hover, press and release.
            this.Cursor = Cursors.Hand;
            pictureBox1.Image = Properties.Resources.guan_bi_5;
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            pictureBox1.Image = Properties.Resources.guan_bi_4;
        }

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBox1.Image = Properties.Resources.guan_bi_6;
        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            this.pictureBox1.Image = Properties.Resources.guan_bi_4;
            // Closing here does not raise ClickClose, so subscribers are not told about this way
            // out.
            this.Close();
        }
        #region 点击电子人号窗体的登入按钮
        /// <summary>
        /// Also called from the password box's KeyPress with null arguments when Enter is pressed;
        /// the method does not use sender or e.
        /// </summary>
        private void buttonlogin_MouseUp(object sender, MouseEventArgs e)
        {
            // Taking focus from the password box raises its LostFocus, which hides the Caps Lock
            // icon.
            buttonlogin.Focus();
            // Clicks while EnableFlag is false are dropped silently. That covers an attempt
            // already running and a form whose fields TextChanged has not yet judged complete.
            if (EnableFlag)
            {
                if (LoginType == 1)
                {
                    // A field counts as missing when it is empty or still shows its 请输入
                    // placeholder; the first missing field stops the attempt with a prompt.
                    if (textaccountinput.Text.Contains("请输入") || textaccountinput.TextLength == 0)
                    {
                        ShowTiShiKuang("请输入电子人号");
                        return;
                    }
                }
                else
                {
                    if (textBoxphonenum.Text.Contains("请输入") || textBoxphonenum.TextLength == 0)
                    {
                        ShowTiShiKuang("请输入手机号");
                        return;
                    }
                }
                if (textpasswordinput.Text.Contains("请输入") || textpasswordinput.TextLength == 0)
                {
                    ShowTiShiKuang("请输入密码");
                    return;
                }
                // The service is started only once. The result is stored in Func.StartServiceFlag,
                // so later clicks skip Startup after a success and retry it after a failure.
                if (!Func.StartServiceFlag)
                {
                    Func.StartServiceFlag = Service.Startup(Func.connected, Func.authedcallback, Func.messaggecallback, Func.ack, true, Func.ServiceUrl, 1976);
                    if (!Func.StartServiceFlag)
                    {
                        ShowTiShiKuang("连接服务器失败,请重新登录");
                        return;
                    }
                }

                // Authentication must already have been set by the time of the click; this method
                // does not wait for it and reports the same message as a failed start.
                if (!Func.AuthFlag)
                {
                    ShowTiShiKuang("连接服务器失败,请重新登录");
                    return;
                }

                LastLoginTime = DateTime.Now;
                Func.GuidTo16String();
                // The original caption is kept so that the failure branches can put it back.
                string logintext = buttonlogin.Text;
                buttonlogin.Text = "正在登录...";
                buttonlogin.BaseColor = System.Drawing.Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                // Blocks further clicks and Enter presses until the comparison below either
                // succeeds or restores the button.
                EnableFlag = false;
                if (LoginType == 1)
                {
                    string account = textaccountinput.Text.Trim();
                    string pass = password;
                    // The account is trimmed before the comparison but the password is compared
                    // exactly as typed, so both must equal the values held in Func.PersonInfo.
                    if (Func.PersonInfo.memId == account && Func.PersonInfo.password == pass)
                    {
                        HandleLogin();
                    }
                    else
                    {
                        buttonlogin.Text = logintext;
                        buttonlogin.BaseColor = System.Drawing.Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                        EnableFlag = true;
                        ShowTiShiKuang("请输入正确的账号或密码");
                        return;
                    }
                }
                else
                {
                    // The country part is put directly before the trimmed number with no
                    // separator, so Func.PersonInfo.phone must hold the same joined string.
                    string phone = countryCombox1.GetContent() + textBoxphonenum.Text.Trim();
                    string pass = password;
                    if (Func.PersonInfo.phone == phone && Func.PersonInfo.password == pass)
                    {
                        // With no ClickClose subscriber, a matching login does nothing further,
                        // and the button stays in its "正在登录..." state with EnableFlag false.
                        if (ClickClose != null)
                            HandleLogin();
                    }
                    else
                    {
                        buttonlogin.Text = logintext;
                        buttonlogin.BaseColor = System.Drawing.Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                        EnableFlag = true;
                        ShowTiShiKuang("请输入正确的账号或密码");
                        return;
                    }
                }
            }
        }
        #endregion
        #region 切换登录方式
        private void labelselectlogintype_MouseEnter(object sender, EventArgs e)
        {
            ((System.Windows.Forms.Label)sender).ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("4b", 16), Convert.ToInt32("d3", 16), Convert.ToInt32("dd", 16));
            this.Cursor = Cursors.Hand;
        }

        private void labelselectlogintype_MouseLeave(object sender, EventArgs e)
        {
            ((System.Windows.Forms.Label)sender).ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            this.Cursor = Cursors.Arrow;
        }
        private void labelselectlogintype_MouseClick(object sender, MouseEventArgs e)
        {
            // Passing the current mode makes the label a toggle; see SetShow.
            SetShow(LoginType);
        }
        #endregion
        #region 电子人号登录窗体设置
        /// <summary>
        /// Any non-empty change to the phone number resets the password to its placeholder and
        /// clears password and textBox7, so editing the identifier discards a typed password.
        /// </summary>
        private void textBoxphonenum_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(textBoxphonenum.Text))
            {
                textpasswordinput.Text = "请输入密码";
                textBox7.Text = "";
                password = "";
            }
            textpasswordinput.PasswordChar = (char)0;
            if (textBoxphonenum.Text.Contains("请输入"))
            {
                panelphone.BackColor = Colorstatus.ColorPanelStatus3;
                textBoxphonenum.BackColor = Colorstatus.ColorPanelStatus3;
                textBoxphonenum.ForeColor = Colorstatus.ColorFontStatus3;

                textpasswordinput.Select(0, 0);
                textpasswordinput.ScrollToCaret();
                //清除特定标记
                string stringtemp = textBoxphonenum.Text;
                // Typing while the caret sits before the placeholder gives text such as "5请输入手机号".
                // IndexOf returns 1, so the text becomes "5", and that assignment runs this
                // handler again without a placeholder. For the bare placeholder, Index is 0, the
                // prefix is empty and the text is left as it is.
                int Index = stringtemp.IndexOf("请输入");
                string Iscorrect = stringtemp.Substring(0, Index);
                if (!string.IsNullOrEmpty(Iscorrect))
                    textBoxphonenum.Text = stringtemp.Substring(0, Index);
                textBoxphonenum.Select(textBoxphonenum.TextLength, 0);
                textBoxphonenum.ScrollToCaret();
            }
            else
            {
                // This only recolors the button; EnableFlag is set by
                // textpasswordinput_TextChanged.
                if (!string.IsNullOrEmpty(textpasswordinput.Text) && !textpasswordinput.Text.Contains("请输入") && !string.IsNullOrEmpty(textaccountinput.Text))
                {
                    buttonlogin.BaseColor = System.Drawing.Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                }
                else
                {
                    buttonlogin.BaseColor = System.Drawing.Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                }
                textBoxphonenum.ForeColor = System.Drawing.Color.Black;
            }
        }
        /// <summary>
        /// Clicking the phone box clears its placeholder so typing starts empty, and highlights it.
        /// It also puts back the password placeholder if the password box is empty and returns the
        /// password box to idle colors.
        /// </summary>
        private void textBoxphonenum_MouseClick(object sender, MouseEventArgs e)
        {
            if (string.IsNullOrEmpty(textpasswordinput.Text))
            {
                textpasswordinput.Text = "请输入密码";
                textpasswordinput.PasswordChar = (char)0;
                textBox7.Text = "";
                password = "";
            }
            if (textBoxphonenum.Text.Contains("请输入"))
            {
                textBoxphonenum.Text = "";
                textBoxphonenum.BackColor = Colorstatus.ColorPanelStatus3;
                panelphone.BackColor = Colorstatus.ColorPanelStatus3;
                textBoxphonenum.ForeColor = Colorstatus.ColorFontStatus1;
                textBoxphonenum.Select(0, 0);
                textBoxphonenum.ScrollToCaret();
            }
            else
            {
                textBoxphonenum.BackColor = Colorstatus.ColorPanelStatus3;
                panelphone.BackColor = Colorstatus.ColorPanelStatus3;
                textBoxphonenum.ForeColor = Color.Black;
            }

            if (!string.IsNullOrEmpty(textpasswordinput.Text))
            {
                textpasswordinput.Select(0, 0);
                textpasswordinput.ScrollToCaret();
            }
            textpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            textpasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
        }

        /// <summary>
        /// An unfocused field under the mouse gets the hover color, and a focused one keeps the
        /// focus color.
        /// </summary>
        private void textBoxphonenum_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.IBeam;//设置鼠标光标样式为输入样式
            if (!textBoxphonenum.Focused)
            {
                textBoxphonenum.BackColor = Colorstatus.ColorPanelStatus2;
                panelphone.BackColor = Colorstatus.ColorPanelStatus2;
            }
            else
            {
                textBoxphonenum.BackColor = Colorstatus.ColorPanelStatus3;
                panelphone.BackColor = Colorstatus.ColorPanelStatus3;
            }
        }

        private void textBoxphonenum_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            // Only an unfocused field goes back to idle colors, so the focused field keeps its
            // highlight after the mouse leaves.
            if (!textBoxphonenum.Focused)
            {
                panelphone.BackColor = Colorstatus.ColorPanelStatus1;
                textBoxphonenum.BackColor = Colorstatus.ColorPanelStatus1;
            }
        }
        /// <summary>
        /// Same hover handling as the phone box, for the account field and its panel.
        /// </summary>
        private void textdzraccountinput_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.IBeam;//设置鼠标光标样式为输入样式
            if (!textaccountinput.Focused)
            {
                textaccountinput.BackColor = Colorstatus.ColorPanelStatus2;
                paneldzrnum.BackColor = Colorstatus.ColorPanelStatus2;
            }
            else
            {
                textaccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                paneldzrnum.BackColor = Colorstatus.ColorPanelStatus3;
            }
        }

        private void textdzraccountinput_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (!textaccountinput.Focused)
            {
                paneldzrnum.BackColor = Colorstatus.ColorPanelStatus1;
                textaccountinput.BackColor = Colorstatus.ColorPanelStatus1;
            }
        }

        /// <summary>
        /// Same steps as textBoxphonenum_MouseClick, applied to the account field.
        /// </summary>
        private void textaccountinput_MouseClick(object sender, MouseEventArgs e)
        {
            if (string.IsNullOrEmpty(textpasswordinput.Text))
            {
                textpasswordinput.Text = "请输入密码";
                textpasswordinput.PasswordChar = (char)0;
                textBox7.Text = "";
                password = "";
            }
            if (textaccountinput.Text.Contains("请输入"))
            {
                textaccountinput.Text = "";
                textaccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                paneldzrnum.BackColor = Colorstatus.ColorPanelStatus3;
                textaccountinput.ForeColor = Colorstatus.ColorFontStatus1;
                textaccountinput.Select(0, 0);
                textaccountinput.ScrollToCaret();
            }
            else
            {
                textaccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                paneldzrnum.BackColor = Colorstatus.ColorPanelStatus3;
                textaccountinput.ForeColor = Color.Black;
            }
            //密码框里有值，则移动光标
            if (!string.IsNullOrEmpty(textpasswordinput.Text))
            {
                textpasswordinput.Select(0, 0);
                textpasswordinput.ScrollToCaret();
            }
            textpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            textpasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
        }

        /// <summary>
        /// Same steps as textBoxphonenum_TextChanged, applied to the account field; a prefix typed
        /// before "请输入电子人号" is kept and the placeholder is dropped.
        /// </summary>
        private void textaccountinput_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(textaccountinput.Text))
            {
                textpasswordinput.Text = "请输入密码";
                textBox7.Text = "";
                password = "";
            }
            textpasswordinput.PasswordChar = (char)0;
            if (textaccountinput.Text.Contains("请输入"))
            {
                paneldzrnum.BackColor = Colorstatus.ColorPanelStatus3;
                textaccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                textaccountinput.ForeColor = Colorstatus.ColorFontStatus3;
                textpasswordinput.Select(0, 0);
                textpasswordinput.ScrollToCaret();
                //清除特定标记
                string stringtemp = textaccountinput.Text;
                int Index = stringtemp.IndexOf("请输入");
                string Iscorrect = stringtemp.Substring(0, Index);
                if (!string.IsNullOrEmpty(Iscorrect))
                    textaccountinput.Text = stringtemp.Substring(0, Index);
                textaccountinput.Select(textaccountinput.TextLength, 0);
                textaccountinput.ScrollToCaret();
            }
            else
            {
                if (!string.IsNullOrEmpty(textpasswordinput.Text) && !textpasswordinput.Text.Contains("请输入") && !string.IsNullOrEmpty(textaccountinput.Text))
                {
                    buttonlogin.BaseColor = System.Drawing.Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                }
                else
                {
                    buttonlogin.BaseColor = System.Drawing.Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                }
                textaccountinput.ForeColor = System.Drawing.Color.Black;
            }
        }

        private void textpasswordinput_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.IBeam;//设置鼠标光标样式为输入样式
            if (!textpasswordinput.Focused)
            {
                textpasswordinput.BackColor = Colorstatus.ColorPanelStatus2;
                panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus2;
            }
            else
            {
                textpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
            }
        }

        private void textpasswordinput_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (!textpasswordinput.Focused)
            {
                textpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
                panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            }
        }

        /// <summary>
        /// Filling an empty identifier box here raises its TextChanged, which puts the password
        /// placeholder back and clears password. The placeholder check below then empties the box,
        /// so the click starts from an empty password.
        /// </summary>
        private void textpasswordinput_MouseClick(object sender, MouseEventArgs e)
        {
            if (string.IsNullOrEmpty(textaccountinput.Text))
            {
                textaccountinput.Text = "请输入电子人号";
            }
            if (string.IsNullOrEmpty(textBoxphonenum.Text))
            {
                textBoxphonenum.Text = "请输入手机号";
            }
            //获取键盘状态
            int state;
            // The Caps Lock icon is only shown here. It is hidden again by the LostFocus handler
            // or by a later Caps Lock or Shift key press while Caps Lock is off.
            short k = (short)(Control.IsKeyLocked(Keys.CapsLock) ? 1 : 0);
            if (k == 0)
            {
                state = 0;
            }
            else
            {
                state = 1;
            }
            //如果大写指针开启图标显示
            if (state != 0)
            { 
                pictureBoxCapsLock.Visible = true;
            }

            // Clicking the placeholder clears it so the first key starts an empty password.
            if (textpasswordinput.Text.Contains("请输入"))
            {
                textpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                textpasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
                textpasswordinput.Text = "";
            }
            else
            {
                textpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                textpasswordinput.ForeColor = Color.Black;
                //没有选中文本时，光标移到末尾
                if (textpasswordinput.SelectionLength == 0)
                {
                    textpasswordinput.Select(textpasswordinput.TextLength, 0);
                    textpasswordinput.ScrollToCaret();
                }
            }

            // Both identifier boxes return to idle colors, including the one hidden in the current
            // mode.
            textaccountinput.BackColor = Colorstatus.ColorPanelStatus1;
            paneldzrnum.BackColor = Colorstatus.ColorPanelStatus1;
            textaccountinput.ForeColor = Colorstatus.ColorFontStatus1;
            textBoxphonenum.BackColor = Colorstatus.ColorPanelStatus1;
            panelphone.BackColor = Colorstatus.ColorPanelStatus1;
            textBoxphonenum.ForeColor = Colorstatus.ColorFontStatus1;
        }
        #endregion
        #region 重构按钮事件
        /// <summary>
        /// The hover and press colors apply only while EnableFlag is true, so a disabled or busy
        /// button keeps its grey.
        /// </summary>
        private void buttonlogin_MouseEnter(object sender, EventArgs e)
        {
            if (EnableFlag)
            {
                this.Cursor = System.Windows.Forms.Cursors.Hand;//设置鼠标光标样式
                buttonlogin.BaseColor = System.Drawing.Color.FromArgb(Convert.ToInt32("22", 16), Convert.ToInt32("dc", 16), Convert.ToInt32("e6", 16)); ;
            }
        }

        private void buttonlogin_MouseLeave(object sender, EventArgs e)
        {
            if (EnableFlag)
            {
                this.Cursor = System.Windows.Forms.Cursors.Arrow;//设置鼠标光标样式
                buttonlogin.BaseColor = System.Drawing.Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            }
        }

        private void buttonlogin_MouseDown(object sender, MouseEventArgs e)
        {
            if (EnableFlag)
            {
                buttonlogin.BaseColor = System.Drawing.Color.FromArgb(Convert.ToInt32("1a", 16), Convert.ToInt32("b4", 16), Convert.ToInt32("ce", 16)); ;
            }
        }
        #endregion
        /// <summary>
        /// Sets up the initial state: callback wiring, login disabled, and phone mode with
        /// placeholders through SetShow(1). It also hooks LostFocus on the password box so leaving
        /// it hides the Caps Lock icon.
        /// </summary>
        private void YuanChengLogin_Load(object sender, EventArgs e)
        {
            webAccessor.OnWebAccessResponse = OnWebAccessResponse;
            //禁用登录按钮
            EnableFlag = false;
            //设置显示
            SetShow(1);
            textpasswordinput.LostFocus += new EventHandler(textpasswordt_LostFocus);
        }

        private void textpasswordt_LostFocus(object sender, EventArgs e)
        {
            if (pictureBoxCapsLock.Visible == true)
            {
                pictureBoxCapsLock.Visible = false;
            }
        }

        /// <summary>
        /// Sorts each key into KeyInputState for the KeyPress that follows; the first matching
        /// branch wins. Backspace and Delete are the only keys that also change password here,
        /// because the box shows only '*' and cannot be used to find the real characters.
        /// </summary>
        private void textpasswordinput_KeyDown(object sender, KeyEventArgs e)
        {
            //ctrl+A\C\V\X的情况
            if (e.KeyData == (Keys.Control | Keys.C) || e.KeyData == (Keys.Control | Keys.A) || e.KeyData == (Keys.Control | Keys.V) || e.KeyData == (Keys.Control | Keys.X))
            {
                KeyInputState = KeyState.CombinationKey;
            }
                // 如果是0-9的数字
            else if (e.Shift == false && e.KeyValue >= 48 && e.KeyValue <= 57)
            {
                KeyInputState = KeyState.CharOrNum;
            }
            else if (e.KeyData == (Keys.LButton | Keys.RButton | Keys.ShiftKey | Keys.Space| Keys.Shift) ||
                e.KeyData == (Keys.Back | Keys.ShiftKey | Keys.Space | Keys.Shift))
            {
                KeyInputState = KeyState.InvalidInput;
            }
            //左右操作
            else if (e.KeyData == Keys.Left || e.KeyData == Keys.Right)
            {
                KeyInputState = KeyState.OperationKey;

            }
            //退格和删除
            else if (e.KeyData == Keys.Back || e.KeyData == Keys.Delete)
            {
                // password and textBox7 are edited at the same index as the box's caret; the box
                // then drops its own '*' through default handling. For example, with password
                // "abc" and the caret at 2, Backspace removes index 1 and leaves "ac", while
                // Delete removes index 2 and leaves "ab". A selection from 0 of length 2 removes
                // "ab" and leaves "c".
                KeyInputState = KeyState.Delete;
                try
                {
                    if (!string.IsNullOrEmpty(password))
                    {
                        CursorIndex = textpasswordinput.SelectionStart;
                        if (textpasswordinput.SelectionLength == 0)
                            if (e.KeyData == Keys.Back)
                            {
                                if (CursorIndex >= 1)
                                {
                                    textBox7.Text = textBox7.Text.Remove(CursorIndex - 1, 1);
                                    password = password.Remove(CursorIndex - 1, 1);
                                }
                            }
                            else//Delete
                            {
                                if (CursorIndex < password.Length)
                                {
                                    textBox7.Text = textBox7.Text.Remove(CursorIndex, 1);
                                    password = password.Remove(CursorIndex, 1);
                                }
                            }
                        else//选中了区间
                        {
                            int selectlength = textpasswordinput.SelectionLength;
                            textBox7.Text = textBox7.Text.Remove(CursorIndex, selectlength);
                            password = password.Remove(CursorIndex, selectlength);
                        }
                    }
                }
                catch
                {
                    // Any index that does not fit password throws from Remove, and the catch
                    // clears password and its mirror together.
                    textBox7.Text = "";
                    password = "";
                }
            }
            else if (e.KeyData == Keys.Return)
            {
                // KeyPress turns this state into a call to buttonlogin_MouseUp, so Enter in the
                // password box submits the form.
                KeyInputState = KeyState.Enter;
            }
                //大小写切换
            else if (e.KeyData == Keys.CapsLock || e.KeyData == Keys.ShiftKey)
            {
                // Caps Lock and Shift both recheck the lock state: the icon is shown while Caps
                // Lock is on and hidden otherwise.
                KeyInputState = KeyState.InvalidInput;
                if (Control.IsKeyLocked(Keys.CapsLock))
                {
                    pictureBoxCapsLock.Visible = true;
                }
                else
                {
                    if (pictureBoxCapsLock.Visible == true)
                    {
                        pictureBoxCapsLock.Visible = false;
                    }
                }
            }
            else if (e.KeyData == (Keys.Shift | Keys.ShiftKey))
            {
                CursorIndex = textpasswordinput.SelectionStart;
                KeyInputState = KeyState.CharOrNum;
            }
                // 如果是0-9的数字,A是65,小键盘数字
            else if (e.Shift == false && (((int)e.KeyCode >= 48 && (int)e.KeyCode <= 57) ||
                 ((int)e.KeyCode >= 65 && (int)e.KeyCode <= 90) ||
                 ((int)e.KeyCode >= 96 && (int)e.KeyCode <= 105)))
            {
                CursorIndex = textpasswordinput.SelectionStart;
                KeyInputState = KeyState.CharOrNum;
            }
            else
            {
                KeyInputState = KeyState.InvalidInput;
            }
        }

        /// <summary>
        /// Builds the real password one character at a time. Accepted characters are appended to
        /// password and a '*' is appended to the box. e.Handled = true stops the box from inserting
        /// the typed character itself.
        /// </summary>
        private void textpasswordinput_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (KeyInputState == KeyState.OperationKey)//操作指针按键
            {
                e.Handled = false;
            }
            else if (KeyInputState == KeyState.Delete)//退格删除
            {
                // Backspace keeps this state, so its KeyPress is left unhandled and the box
                // deletes a '*'. A letter or digit that arrives in this state is taken in as in
                // the main character branch below.
                e.Handled = false;
                if (e.KeyChar >= 'a' && e.KeyChar <= 'z' ||
               e.KeyChar >= '0' && e.KeyChar <= '9' ||
               e.KeyChar >= 'A' && e.KeyChar <= 'Z')
                {
                    if (textpasswordinput.SelectionLength != 0)
                    {
                        int Selectstart = textpasswordinput.SelectionStart;
                        int SelectLength = textpasswordinput.SelectionLength;
                        if (!string.IsNullOrEmpty(password))
                        {
                            password = password.Remove(Selectstart, SelectLength);
                        }
                        textBox7.Text = password;
                        //如果有区间被选中，删掉对应的区间值
                        textpasswordinput.Text = textpasswordinput.Text.Remove(Selectstart, SelectLength);
                    }

                    password += e.KeyChar.ToString();
                    textBox7.Text = password;
                    e.KeyChar = '*';
                    textpasswordinput.Text = textpasswordinput.Text + "*";
                    //之前有选中区间的话记得取消光标选中状态，跳到最后
                    textpasswordinput.SelectionLength = 0;
                    textpasswordinput.Select(textpasswordinput.TextLength, 0);
                    textpasswordinput.ScrollToCaret();
                    e.Handled = true;
                }
            }
            else if (KeyInputState == KeyState.Enter)
            {
                //用代码触发点击类
                buttonlogin_MouseUp(null, null);
            }
            else if (e.KeyChar >= 'a' && e.KeyChar <= 'z' ||
               e.KeyChar >= '0' && e.KeyChar <= '9' ||
              e.KeyChar >= 'A' && e.KeyChar <= 'Z')
            {
                // A selection is replaced: the same range is first removed from password and from
                // the box. For example, with password "abcd" and box "****", selecting start 1
                // length 2 and typing 'x' gives "ad", then "adx", and the box shows "***".
                if (textpasswordinput.SelectionLength != 0)
                {
                    int Selectstart = textpasswordinput.SelectionStart;
                    int SelectLength = textpasswordinput.SelectionLength;
                    if (!string.IsNullOrEmpty(password))
                    {
                        password = password.Remove(Selectstart, SelectLength);
                    }
                    textBox7.Text = password;
                    //如果有区间被选中，删掉对应的区间值
                    textpasswordinput.Text = textpasswordinput.Text.Remove(Selectstart, SelectLength);
                }

                // Setting the box text raises textpasswordinput_TextChanged, which recomputes
                // EnableFlag and the button color on every accepted key.
                password += e.KeyChar.ToString();
                textBox7.Text = password;
                e.KeyChar = '*';
                textpasswordinput.Text = textpasswordinput.Text + "*";
                //之前有选中区间的话记得取消光标选中状态，跳到最后
                textpasswordinput.SelectionLength = 0;
                textpasswordinput.Select(textpasswordinput.TextLength, 0);
                textpasswordinput.ScrollToCaret();
                e.Handled = true;
            }
                //再次过滤特殊字符
            else
            {
                // Only the listed punctuation is accepted and masked like a letter. Every other
                // character is dropped, because e.Handled is set to true at the end whether or not
                // it matched.
                Regex InvalidChar = new Regex(@"[@ ! ` ~ # $ % ^ & * ( ) _  \-  + = { } | \\ ; : ' "" ' , . < > ? / \[ \] ]", RegexOptions.IgnorePatternWhitespace);
                string DisplayText = e.KeyChar.ToString();
                //有区间选中，减去区间值
                if (!string.IsNullOrEmpty(DisplayText) && InvalidChar.IsMatch(DisplayText))
                {
                    if (textpasswordinput.SelectionLength != 0)
                    {
                        int Selectstart = textpasswordinput.SelectionStart;
                        int SelectLength = textpasswordinput.SelectionLength;
                        if (!string.IsNullOrEmpty(password))
                        {
                            password = password.Remove(Selectstart, SelectLength);
                        }
                        textBox7.Text = password;
                        //如果有区间被选中，删掉对应的区间值
                        textpasswordinput.Text = textpasswordinput.Text.Remove(Selectstart, SelectLength);
                    }

                    password += e.KeyChar.ToString();
                    textBox7.Text = password;
                    e.KeyChar = '*';
                    textpasswordinput.Text = textpasswordinput.Text + "*";
                    //之前有选中区间的话记得取消光标选中状态，跳到最后
                    textpasswordinput.SelectionLength = 0;
                    textpasswordinput.Select(textpasswordinput.TextLength, 0);
                    textpasswordinput.ScrollToCaret();
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Runs for user edits and for every text assignment made by the other handlers. A
        /// placeholder resets the colors; real text enables the login button only when the active
        /// mode's identifier field is filled.
        /// </summary>
        private void textpasswordinput_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (textpasswordinput.Text.Contains("请输入"))
                {
                    panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
                    textpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
                    textpasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
                }
                else
                {
                    if (LoginType == 0)
                    {
                        if (!string.IsNullOrEmpty(textBoxphonenum.Text) && !textBoxphonenum.Text.Contains("请输入") && !string.IsNullOrEmpty(textpasswordinput.Text))
                        {
                            buttonlogin.BaseColor = System.Drawing.Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                            EnableFlag = true;
                        }
                        else
                        {
                            buttonlogin.BaseColor = System.Drawing.Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                            EnableFlag = false;
                        }
                    }
                    if (LoginType == 1)
                    {
                        if (!string.IsNullOrEmpty(textaccountinput.Text) && !textaccountinput.Text.Contains("请输入") && !string.IsNullOrEmpty(textpasswordinput.Text))
                        {
                            buttonlogin.BaseColor = System.Drawing.Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                            EnableFlag = true;
                        }
                        else
                        {
                            buttonlogin.BaseColor = System.Drawing.Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                            EnableFlag = false;
                        }
                    }
                    textpasswordinput.ForeColor = System.Drawing.Color.Black;
                }
                // An empty box also empties password, so select-all followed by Backspace clears
                // the real value as well.
                if (string.IsNullOrEmpty(textpasswordinput.Text))
                {
                    password = "";
                }
                //单编辑数字的情况，只取最后的值
                else if (textpasswordinput.TextLength == 1)
                {
                    //双编辑数字
                    if (password.Length > 2)
                    {
                        password = password.Substring(password.Length - 2, 1);
                    }
                    else if (password.Length == 2)
                    {
                        password = password.Substring(password.Length - 1, 1);
                    }
                }
            }
            catch { }
        }

        private void buttonlogin_Paint(object sender, PaintEventArgs e)
        { 

        }

        //取锁定状态
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern short GetKeyState(int vKey);
        /// <summary>
        /// 0x14 is the Windows virtual-key code for Caps Lock. GetKeyState reports it as toggled
        /// through the low bit of its result.
        /// </summary>
        private const byte VK_CAPITAL = 0x14;
    }
}
