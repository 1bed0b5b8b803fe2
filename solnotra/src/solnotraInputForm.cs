/*
 * Runs account-and-password login against the messaging service and, on success, prepares the
 * signed-in user's local data. Password keys are caught in two steps: textpasswordinput_KeyDown
 * records a KeyState, then textpasswordinput_KeyPress uses it to append the real character to the
 * password field (mirrored in the hidden textBox7) while the visible box only ever gets '*'.
 * buttonlogin_MouseUp checks the input, makes sure the service is started and authenticated, sends
 * the Login request, switches to the loading view and starts timer1. timer1 animates the logo and
 * gives up after 25 seconds. The server's reply goes to UIUpdateSOLNOTRAForm, which stores the
 * user's settings, builds the local chat database, fetches enterprise modules over HTTP when none
 * are stored, and then hides this form and sets phoneLogin's DialogResult to OK.
 */
using solnotra.CustomControl;
using solnotra.Login;
using solnotra.Model;
using solnotra.Tool;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using static solnotra.SearchCompany;

namespace solnotra
{
    /// <summary>
    /// Account login window. It is built from the phone login form, which it hands control back to,
    /// and the screen point where it should appear.
    /// </summary>
    public class solnotraInputForm : CCWin.SkinMain
    {
        /// <summary>
        /// Phase of the login-wait animation driven by timer1_Tick. Down means the logo is still
        /// sliding, FixedDown means it has reached the bottom, and FixedAnamation means the
        /// enlarged animated image is showing. The tick handler acts only in these three phases.
        /// </summary>
        private enum AutoLoginFlagState
        {
            AutoLogin,
            NoAutoLogin,
            Down,
            FixedDown,
            FixedAnamation
        }

        /// <summary>
        /// Class of the last key seen by textpasswordinput_KeyDown. KeyPress receives only a
        /// character, so it reads this to know whether the same keystroke was a delete, Enter,
        /// shortcut or plain character.
        /// </summary>
        private enum KeyState
        {
            CombinationKey, //组合键
            OperationKey,   //操作键

            CharOrNum,  //字母或者数字

            InvalidInput,   //无效按键
            CapsLock,       //大小写
            Enter,          //回车键
            Delete,         //删除键
        }


        /// <summary>
        /// Set by timer1_Tick after 25 seconds without a reply. UIUpdateSOLNOTRAForm checks it and
        /// will not close the window for a reply that arrives after the notice has been shown.
        /// </summary>
        bool timeout = false;//连接服务器超时 
        /// <summary>
        /// Starts as NoAutoLogin, so timer ticks do nothing until buttonlogin_MouseUp sets Down.
        /// </summary>
        solnotraInputForm.AutoLoginFlagState autologinflagstate = AutoLoginFlagState.NoAutoLogin;
        /// <summary>
        /// Caret position captured in KeyDown, before the text box applies the key, and used as the
        /// index into password when Delete or Back removes characters.
        /// </summary>
        int CursorIndex = 0;
        /// <summary>
        /// Closed and set to null both on a click on the form background and in UpdataAreaCode.
        /// </summary>
        ComboxPanel ComboxPanelList = null;
        private SearchCompany.ColourStatus Colorstatus;//记录 panel和 textbox的颜色状态
        /// <summary>
        /// True only while both fields hold real, non-placeholder text. It gates the login button's
        /// hover colours and its MouseUp. It is cleared while a request is pending so further
        /// clicks do nothing, and set back by the reply handlers or by the timeout.
        /// </summary>
        bool EnableFlag = false;
        private phoneInputForm phoneLogin;
        /// <summary>
        /// The characters actually typed; the visible box holds only '*'. This is the value sent as
        /// "pwd". Every change is mirrored into textBox7.
        /// </summary>
        private string password = "";
        /// <summary>
        /// Image state of the auto-login checkbox. 1, 2 and 3 are unchecked idle, hover and
        /// pressed; 4, 5 and 6 are checked idle, hover and pressed. The four mouse handlers of
        /// pictureBoxauto move between these values.
        /// </summary>
        private int status = 1;
        /// <summary>
        /// Screen position passed to ScanForm so it opens where this window was.
        /// </summary>
        private Point ShowPos = new Point(0, 0);
        /// <summary>
        /// Generated once per form instance and sent with every Login request from it.
        /// </summary>
        private string UUID = "";
        /// <summary>
        /// Start of the 25-second window checked by timer1_Tick. It is set when a request is sent
        /// and reset when the server rejects the login.
        /// </summary>
        private DateTime LastLoginTime = DateTime.Now;

        /// <summary>
        /// Written in textpasswordinput_KeyDown and read in textpasswordinput_KeyPress for the same
        /// keystroke.
        /// </summary>
        private KeyState KeyInputState = KeyState.InvalidInput;//记录上一次键盘的输入状态

        public solnotraInputForm(phoneInputForm phoneLogin1, Point showpos)
        {
            InitializeComponent();
            // Turning off the IME keeps composed text out of the password box, so KeyPress sees
            // the raw characters that the masking logic handles.
            textpasswordinput.ImeMode = System.Windows.Forms.ImeMode.Disable;
            SetUIFont();
            this.ShowInTaskbar = true;
            pictureBoxCapsLock.Visible = false;
            // The Caps Lock icon shares panelpasswordinput with the text box and must be drawn
            // above it.
            pictureBoxCapsLock.BringToFront();
            phoneLogin = phoneLogin1;
            Colorstatus = new SearchCompany.ColourStatus();
            InitStyle();
            this.textaccountinput.Select(0, 0);
            // status still holds its initial 1 at this point, so the unchecked image is set here.
            // phoneInputForm_Load switches to the checked image when the saved flag asks for it.
            if (status == 4)
            {
                this.pictureBoxauto.Image = global::solnotra.Properties.Resources.dan_xuan_kuang_4;
            }
            else
            {
                this.pictureBoxauto.Image = global::solnotra.Properties.Resources.dan_xuan_kuang_1;
            }

            this.StartPosition = FormStartPosition.Manual;
            this.Location = showpos;
            ShowPos = showpos;
            // One id for the lifetime of this form, reused by every login attempt made from it.
            UUID = Func.GuidTo16String();
            textaccountinput.BackColor = Colorstatus.ColorPanelStatus1;
            panelphone.BackColor = Colorstatus.ColorPanelStatus1;
            textaccountinput.ForeColor = Colorstatus.ColorFontStatus1;
            // The "Login" ack from the server is routed to UIUpdateSOLNOTRAForm. It can arrive on
            // a non-UI thread, which is why that method checks InvokeRequired. It is cancelled
            // again after a successful login.
            Service.RegisterAckCallBackFun("Login", UIUpdateSOLNOTRAForm);
            // The timer runs only between sending a request and getting a reply or timing out.
            timer1.Enabled = false;
            // textBox7 keeps a hidden copy of the typed password alongside the password field.
            textBox7.Visible = false;
            // Grey (204,204,204) is the look of a disabled login button, which matches EnableFlag
            // starting false.
            buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
        }

        //设置字体
        private void SetUIFont()
        {
            // All fonts are given in pixels, so their size does not follow point-to-pixel scaling.
            AutoScaleMode = AutoScaleMode.Font;
            labelauto.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            labeldzrlogin.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            labelregister.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            textaccountinput.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            textpasswordinput.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            buttonlogin.Font = new Font("微软雅黑", 16, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            labelsaoma.Font = new Font("微软雅黑", 16, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            labelzhanghao.Font = new Font("微软雅黑", 16, FontStyle.Regular, GraphicsUnit.Pixel, 134);
        }
		
		/// <summary>
        /// 设置输入框是否显示，true是显示loading    false是显示登录界面
        /// </summary>
        private void SetShow(bool ShowLoading)
        {
            if (this.InvokeRequired)
            {
                // Both branches apply the same changes. The Invoke path exists because
                // UIUpdateSOLNOTRAForm and the timeout can call this off the UI thread. When
                // loading is shown, pictureBox2 stays visible because timer1_Tick animates it as
                // the busy indicator.
                this.Invoke(new EventHandler(delegate
                {
                    if (ShowLoading)
                    {
                        panelphone.Visible = false;
                        textaccountinput.Visible = false;
                        panelpasswordinput.Visible = false;
                        textpasswordinput.Visible = false;
                        buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                        pictureBoxauto.Visible = false;
                        labelauto.Visible = false;
                        labeldzrlogin.Visible = false;
                        labelregister.Visible = false;
                        pictureBoxshusplit.Visible = false;
                    }
                    else
                    {
                        panelphone.Visible = true;
                        textaccountinput.Visible = true;
                        panelpasswordinput.Visible = true;
                        textpasswordinput.Visible = true;
                        pictureBox2.Visible = true;
                        pictureBoxshusplit.Visible = true;
                        // Puts the logo back at its start size, position and image, undoing the
                        // slide to y 145 and the 90x90 animated image set by timer1_Tick.
                        pictureBox2.Size = new Size(76, 76);
                        pictureBox2.Location = new Point(148, 92);
                        pictureBox2.Image = global::solnotra.Properties.Resources.deng_lu_logo;
                        pictureBox2.SizeMode = PictureBoxSizeMode.StretchImage;
                        this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                        // Restores the caption that buttonlogin_MouseUp changed to the "logging
                        // in" text.
                        buttonlogin.Content = "登    录";
                        pictureBoxauto.Visible = true;
                        labelauto.Visible = true;
                        labeldzrlogin.Visible = true;
                        labelregister.Visible = true;
                        pictureBoxshusplit.Visible = false;
                    }
                }));
            }
            else
            {
                if (ShowLoading)
                {
                    panelphone.Visible = false;
                    textaccountinput.Visible = false;
                    panelpasswordinput.Visible = false;
                    textpasswordinput.Visible = false;
                    buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                    pictureBoxauto.Visible = false;
                    labelauto.Visible = false;
                    labeldzrlogin.Visible = false;
                    labelregister.Visible = false;
                    pictureBoxshusplit.Visible = false;
                }
                else
                {
                    panelphone.Visible = true;
                    textaccountinput.Visible = true;
                    panelpasswordinput.Visible = true;
                    textpasswordinput.Visible = true;
                    pictureBox2.Visible = true;
                    pictureBoxshusplit.Visible = true;
                    pictureBox2.Size = new Size(76, 76);
                    pictureBox2.Location = new Point(148, 92);
                    pictureBox2.Image = global::solnotra.Properties.Resources.deng_lu_logo;
                    pictureBox2.SizeMode = PictureBoxSizeMode.StretchImage;
                    this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                    buttonlogin.Content = "登    录";
                    pictureBoxauto.Visible = true;
                    labelauto.Visible = true;
                    labeldzrlogin.Visible = true;
                    labelregister.Visible = true;
                    pictureBoxshusplit.Visible = false;
                }
            }
        }

	    private void InitStyle()
        {
            this.labelsaoma.ForeColor = Colorstatus.ColorFontStatus1;
            // The account tab label is drawn in the accent colour (30,201,213) and the scan tab in
            // the normal font colour, marking this tab as selected.
            this.labelzhanghao.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            panelphone.BackColor = Colorstatus.ColorPanelStatus1;
            panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            textaccountinput.BackColor = Colorstatus.ColorPanelStatus1;
            textpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            textaccountinput.ForeColor = Colorstatus.ColorFontStatus1;
            textpasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
            labelauto.ForeColor = Colorstatus.ColorFontStatus1;
            labeldzrlogin.ForeColor = Colorstatus.ColorFontStatus1;
            labelregister.ForeColor = Colorstatus.ColorFontStatus1;
            labeldzrlogin.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16)); ;
            labelregister.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
        }

        /// <summary>
        /// Shows a short notice in a small topmost window, marshalled to the UI thread when needed.
        /// Errors are only logged, so a failed notice never interrupts the login flow.
        /// </summary>
        private void ShowTiShiKuang(string title)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        TiShikuag tishiform = new TiShikuag();
                        tishiform.Size = new Size(186, 34);
                        tishiform.SetTitle(title);
                        tishiform.StartPosition = FormStartPosition.Manual;
                        // The notice is centred horizontally and placed 14 px above the login
                        // button's top. For example, with Left 100 and Width 372: x = 100 + (372 -
                        // 186) / 2 = 193, y = Top + 293 - 14.
                        tishiform.Location = new Point(this.Left + (this.Width - tishiform.Width) / 2, this.Top + buttonlogin.Location.Y - 14);
                        tishiform.TopMost = true;
                        tishiform.Show();
                    }));
                }
                else
                {
                    TiShikuag FormTishi = new TiShikuag();
                    FormTishi.Size = new Size(186, 34);
                    FormTishi.SetTitle(title);
                    FormTishi.StartPosition = FormStartPosition.Manual;
                    FormTishi.Location = new Point(this.Left + (this.Width - FormTishi.Width) / 2, this.Top + buttonlogin.Location.Y - 14);
                    FormTishi.TopMost = true;
                    FormTishi.Show();
                }

            }
            catch(Exception ex)
            {
               
				if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   PhoneInputFormShowTiShiKuang:" + ex.Message);
                }
            }
        }
		 #region 界面事件

        //鼠标进入控件
        private void MouseEnter_Currsor(object sender, EventArgs e)
        {
            // Hover handlers wired to the scan-login label. The sender's colour changes on enter
            // and on leave.
            this.Cursor = Cursors.Hand;
            Control _register = sender as Control;
            _register.ForeColor = Colorstatus.ColorFontStatus2;
        }

        //鼠标离开控件
        private void MouseLeave_Currsor(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            Control _register = sender as Control;
            _register.ForeColor = Colorstatus.ColorFontStatus3;
        }
        //扫码登陆
        private void saoma_MouseClick(object sender, MouseEventArgs e)
        {
            // Opens the QR scan window at the current position. ShowDialog blocks this handler
            // until that window closes, and this form stays hidden afterwards.
            timeout = false;
            ShowPos = new Point(this.Left, this.Top);
            ScanForm saomaForm = new ScanForm(phoneLogin, ShowPos);
            this.Hide();
            saomaForm.ShowDialog();
        }

        //文本框输入文本内容改变
        private void textaccountinput_TextChanged(object sender, EventArgs e)
        {
            // Any non-empty edit of the account wipes the password: the visible box returns to its
            // placeholder and both the real password and textBox7 are cleared, so a new account
            // always needs the password typed again.
            if (!string.IsNullOrEmpty(textaccountinput.Text))
            {
                textpasswordinput.Text = "请输入密码";
                textBox7.Text = "";
                password = "";
            }
            // PasswordChar stays off because masking is done by writing '*' as ordinary text, and
            // the placeholder must show as plain text.
            textpasswordinput.PasswordChar = '\0';
            if (textaccountinput.Text.Contains("请输入"))
            {
                panelphone.BackColor = Colorstatus.ColorPanelStatus3;
                textaccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                textaccountinput.ForeColor = Colorstatus.ColorFontStatus3;
                textpasswordinput.Select(0, 0);
                textpasswordinput.ScrollToCaret();
                // When the user types into the placeholder, only what comes before it is kept. For
                // example, typing "7" at position 0 gives "7请输入电子人号"; IndexOf returns 1 and the
                // text becomes "7". That fires this handler again and takes the else branch.
                if (textaccountinput.Focused)
                {
                    string oldstr = textaccountinput.Text;
                    int index = oldstr.IndexOf("请输入");
                    textaccountinput.Text = oldstr.Substring(0, index);
                    textaccountinput.Select(textaccountinput.TextLength, 0);
                    textaccountinput.ScrollToCaret();
                }
            }
            else
            {
                // The button becomes enabled only when the password box has real, non-placeholder
                // text and the account is not empty. textpasswordinput_TextChanged applies the
                // mirror of this rule.
                if (!string.IsNullOrEmpty(textpasswordinput.Text) && !textpasswordinput.Text.Contains("请输入") && !string.IsNullOrEmpty(textaccountinput.Text))
                {
                    this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                    EnableFlag = true;
                }
                else
                {
                    this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                    EnableFlag = false;
                }
                textaccountinput.ForeColor = Color.Black;
            }
        }

        //文本框单击输入提示内容事件
        private void textaccountinput_MouseClick(object sender, MouseEventArgs e)
        {
            // Focuses the account field visually. It restores the password placeholder when that
            // box is empty and clears the account placeholder so typing starts on an empty box.
            if (string.IsNullOrEmpty(textpasswordinput.Text))
            {
                textpasswordinput.Text = "请输入密码";
                textBox7.Text = "";
                password = "";
                textpasswordinput.PasswordChar = '\0';
            }
            if (textaccountinput.Text.Contains("请输入"))
            {
                textaccountinput.Text = "";
                textaccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                panelphone.BackColor = Colorstatus.ColorPanelStatus3;
                textaccountinput.ForeColor = Colorstatus.ColorFontStatus1;
                textaccountinput.Select(0, 0);
                textaccountinput.ScrollToCaret();
            }
            else
            {
                textaccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                panelphone.BackColor = Colorstatus.ColorPanelStatus3;
                textaccountinput.ForeColor = Color.Black;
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

        //文本框单击输入提示内容事件
        private void textpasswordinput_MouseClick(object sender, MouseEventArgs e)
        {
            // Focuses the password field visually. It refills the account placeholder if the
            // account was left empty and clears the password placeholder.
            if (string.IsNullOrEmpty(textaccountinput.Text))
            {
                textaccountinput.Text = "请输入电子人号";
            }
            // GetKeyState is non-zero when Caps Lock is either toggled on (low bit) or held down
            // (high bit); in either case the warning icon is shown.
            if ((solnotraInputForm.GetKeyState((int)Keys.CapsLock) == 0) ? false : true)
            {
                pictureBoxCapsLock.Visible = true;
            }

            if (textpasswordinput.Text.Contains("请输入"))
            {
                textpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                textpasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
                textpasswordinput.Select(0, 0);
                textpasswordinput.ScrollToCaret();
                // Setting Text to "" fires textpasswordinput_TextChanged, which also clears
                // password and textBox7.
                textpasswordinput.Text = "";
            }
            else
            {
                // With no selection, the caret goes to the end, which matches KeyPress always
                // appending new characters at the end.
                if (textpasswordinput.SelectionLength == 0)
                {
                    textpasswordinput.Select(textpasswordinput.TextLength, 0);
                    textpasswordinput.ScrollToCaret();
                }

                textpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                textpasswordinput.ForeColor = Color.Black;
            }
            textaccountinput.BackColor = Colorstatus.ColorPanelStatus1;
            panelphone.BackColor = Colorstatus.ColorPanelStatus1;
            textaccountinput.ForeColor = Colorstatus.ColorFontStatus1;
        }
        //自动登录鼠标进入
        private void pictureBoxauto_MouseEnter(object sender, EventArgs e)
        {
            // Hover: unchecked idle 1 becomes 2, and checked idle 4 becomes 5.
            this.Cursor = Cursors.Hand;
            if (this.status == 1)
            {
                this.pictureBoxauto.Image = global::solnotra.Properties.Resources.dan_xuan_kuang_2;
                this.status = 2;
            }

            if (this.status == 4)
            {
                this.pictureBoxauto.Image = global::solnotra.Properties.Resources.dan_xuan_kuang_5;
                this.status = 5;
            }
        }
        //自动登录鼠标离开
        private void pictureBoxauto_MouseLeave(object sender, EventArgs e)
        {
            // Leaving: 5 goes back to 4, and both 2 and 3 go back to 1. A press that leaves the
            // box before release therefore does not toggle the checkbox.
            this.Cursor = Cursors.Arrow;
            if (this.status == 5)
            {
                this.pictureBoxauto.Image = global::solnotra.Properties.Resources.dan_xuan_kuang_4;
                this.status = 4;
            }

            if (this.status == 3)
            {
                this.pictureBoxauto.Image = global::solnotra.Properties.Resources.dan_xuan_kuang_1;
                this.status = 1;
            }
            if (this.status == 2)
            {
                this.pictureBoxauto.Image = global::solnotra.Properties.Resources.dan_xuan_kuang_1;
                this.status = 1;
            }
        }
        //自动登录鼠标按下
        private void pictureBoxauto_MouseDown(object sender, MouseEventArgs e)
        {
            // Press: 2 becomes 3 and 5 becomes 6. Only a press that started while hovering counts.
            if (this.status == 2)
            {
                this.pictureBoxauto.Image = global::solnotra.Properties.Resources.dan_xuan_kuang_3;
                this.status = 3;
            }

            if (this.status == 5)
            {
                this.pictureBoxauto.Image = global::solnotra.Properties.Resources.dan_xuan_kuang_6;
                this.status = 6;
            }
        }

        //自动登录鼠标弹起
        private void pictureBoxauto_MouseUp(object sender, MouseEventArgs e)
        {
            // Release completes the toggle. 3 becomes checked-hover 5 and sets the flag to "1"; 6
            // becomes 3 and sets the flag to "0". After unchecking, a further press and release
            // without leaving goes 3 to 5 again.
            if (this.status == 3)
            {
                this.pictureBoxauto.Image = global::solnotra.Properties.Resources.dan_xuan_kuang_5;
                this.status = 5;
                // The flag is only held in memory here. It is written to the settings store by
                // UIUpdateSOLNOTRAForm after a successful login.
                Func.AutoLoginPara1.AutoLoginFlag = "1";
            }

            if (this.status == 6)
            {
                this.pictureBoxauto.Image = global::solnotra.Properties.Resources.dan_xuan_kuang_3;
                this.status = 3;
                Func.AutoLoginPara1.AutoLoginFlag = "0";
            }
        }

        //自动登录进入
        private void labelauto_MouseEnter(object sender, EventArgs e)
        {

        }
        //自动登录离开
        private void labelauto_MouseLeave(object sender, EventArgs e)
        {

        }

        //登录界面切换
        private void labeldzrlogin_MouseEnter(object sender, EventArgs e)
        {
            // Hover colours shared by the phone-login and register labels; the designer wires both
            // to these handlers.
            Label _register = sender as Label;
            _register.ForeColor = Color.FromArgb(Convert.ToInt32("4b", 16), Convert.ToInt32("d3", 16), Convert.ToInt32("dd", 16));
            this.Cursor = Cursors.Hand;
        }

        private void labeldzrlogin_MouseLeave(object sender, EventArgs e)
        {
            Label _register = sender as Label;
            _register.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            this.Cursor = Cursors.Arrow;
        }

        //注册事件
        private void register_MouseClick(object sender, MouseEventArgs e)
        {
            // Registration only clears the timeout flag here.
            timeout = false;
        }
        //手机号登录界面切换
        private void labeldzrlogion_MouseClick(object sender, MouseEventArgs e)
        {
            // Switches back to the phone login window by hiding this one and showing the stored
            // phoneLogin.
            timeout = false;
            this.Hide();
            this.phoneLogin.Visible = true;
            timeout = false;
        }

        //文本框鼠标进入
        private void textaccountinput_MouseEnter(object sender, EventArgs e)
        {
            // Hover colour 2 is used only when the box is not focused. A focused box keeps focus
            // colour 3. The surrounding panel shares these handlers, so the whole field
            // highlights.
            this.Cursor = Cursors.IBeam;
            if (!textaccountinput.Focused)
            {
                textaccountinput.BackColor = Colorstatus.ColorPanelStatus2;
                panelphone.BackColor = Colorstatus.ColorPanelStatus2;
            }
            else
            {
                textaccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                panelphone.BackColor = Colorstatus.ColorPanelStatus3;
            }
        }
        //文本框鼠标离开
        private void textaccountinput_MouseLeave(object sender, EventArgs e)
        {
            // Leaving does not touch a focused box, so it keeps its focus colour.
            this.Cursor = Cursors.Arrow;
            if (!textaccountinput.Focused)
            {
                panelphone.BackColor = Colorstatus.ColorPanelStatus1;
                textaccountinput.BackColor = Colorstatus.ColorPanelStatus1;
            }
        }

        //文本框鼠标进入
        private void textpasswordinput_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.IBeam;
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
        //文本框鼠标离开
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
        /// Repaints both fields from their focus state. The password field is reset to idle first,
        /// then whichever field has focus gets focus colour 3. For the account field, the caret
        /// goes to the start on the placeholder and to the end on real text.
        /// </summary>
        public void ClickDropUp(object sender, bool DropDown)
        {
            textpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            textpasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
            if (textaccountinput.Focused)
            {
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
        #endregion
        //关闭鼠标进入
        private void pictureBoxClose_MouseEnter(object sender, EventArgs e)
        {
            pictureBoxClose.Image = Properties.Resources.guan_bi_5;
            this.Cursor = Cursors.Hand;
        }
        //关闭鼠标离开
        private void pictureBoxClose_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            pictureBoxClose.Image = Properties.Resources.guan_bi_4;
        }
        //关闭鼠标按下
        private void pictureBoxClose_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxClose.Image = Properties.Resources.guan_bi_6;
        }
        //关闭鼠标弹起
        private void pictureBoxClose_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBoxClose.Image = Properties.Resources.guan_bi_4;
            // Func.GetIfLogin is called before this window closes.
            Func.GetIfLogin();
            this.Close();
        }

        //界面区号点选事件

        private void UpdataAreaCode(object sender, ComboxPanel.ClickSelectEventArgs e)
        {
            // Any selection closes and drops the open area-code panel.
            if (ComboxPanelList != null)
            {
                ComboxPanelList.Close();
                ComboxPanelList = null;
            }
        }

        //登录按钮鼠标进入
        private void buttonlogin_MouseEnter(object sender, EventArgs e)
        {
            // Hover and press colours change only while EnableFlag says the button is usable.
            if (EnableFlag)
            {
                this.Cursor = Cursors.Hand;
                this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("22", 16), Convert.ToInt32("dc", 16), Convert.ToInt32("e6", 16));
            }
        }
        //登录按钮鼠标离开
        private void buttonlogin_MouseLeave(object sender, EventArgs e)
        {
            if (EnableFlag)
            {
                this.Cursor = Cursors.Arrow;
                this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            }
        }
        //登录按钮鼠标弹起
        private void buttonlogin_MouseUp(object sender, MouseEventArgs e)
        {
            // Also called from both text boxes when Enter is pressed, with null arguments; neither
            // argument is read. Moving focus to the button takes the caret out of the text boxes.
            buttonlogin.Focus();
            if (EnableFlag)
            {
                //输入确认
                if (textaccountinput.Text.Contains("请输入") || textaccountinput.TextLength == 0)
                {
                    ShowTiShiKuang("请输入账号");
                    return;
                }
                if (textpasswordinput.Text.Contains("请输入") || textpasswordinput.TextLength == 0)
                {
                    ShowTiShiKuang("请输入密码");
                    return;
                }
                //判断是否重复登录
                string username = textaccountinput.Text;
                // If Func.GetIfLogin reports this account for mode 1, the attempt stops with a
                // duplicate-login notice before any network work.
                if (Func.GetIfLogin(1, username))
                {
                    string title = "您已经登录" + username + "，不能重复登录";
                    ShowTiShiKuang(title);
                    return;
                }

                //首先检测服务器是否已经连接
                if (!Func.StartServiceFlag)
                {
                    // Starts the service connection on first use (port 1976) with the shared
                    // callbacks. A failure here stops the attempt and leaves StartServiceFlag
                    // false, so the next click tries again.
                    Func.StartServiceFlag = Service.Startup(Func.connected, Func.authedcallback, Func.messaggecallback, Func.ack, true, Func.ServiceUrl, 1976);
                    if (!Func.StartServiceFlag)
                    {
                        ShowTiShiKuang("连接服务器失败,请重新登录");
                        return;
                    }
                }
                // A started but unauthenticated connection is treated the same as a failed
                // connection.
                if (!Func.AuthFlag)
                {
                    ShowTiShiKuang("连接服务器失败,请重新登录");
                    return;
                }
                timeout = false;
                timer1.Enabled = true;
                buttonlogin.Content = "正在登录";
                // The password is stored on Func.PersonInfo so that UIUpdateSOLNOTRAForm can later
                // copy it into the auto-login settings.
                Func.PersonInfo.password = password;
                // Request body, for example
                // {"memId":"123","pwd":"...","deviceToken":...,"type":...}. The account is
                // trimmed; the password is sent exactly as typed.
                string param = JsonConvert.SerializeObject(new Dictionary<object, object>()
                {
                    {"memId",textaccountinput.Text.Trim()},
                    {"pwd",Func.PersonInfo.password},
                    {"deviceToken",Func.deviceToken},
                    {"type",Func.LoginType}
                });
                byte[] bytes = Encoding.UTF8.GetBytes(param);
                // The content-type bytes carry the same "Login" text as the ack key registered in
                // the constructor.
                byte[] CTypeByte = Encoding.UTF8.GetBytes("Login");
                Service.Request((int)ActIdOption.userLogin, "LoginApp.memberLogin", CTypeByte, UUID, bytes);
                // LastLoginTime starts the 25-second timeout, EnableFlag blocks further clicks,
                // and Down starts the logo slide. The 20 ms interval makes that slide fast;
                // timer1_Tick slows it to 1 s once the animated image is shown.
                LastLoginTime = DateTime.Now;//记录登录时间，防止登录失败后
                EnableFlag = false;
                autologinflagstate = AutoLoginFlagState.Down;
                SetShow(true);
                timer1.Enabled = true;
                timer1.Interval = 20;
            }
        }
        //登录按钮鼠标按下
        private void buttonlogin_MouseDown(object sender, MouseEventArgs e)
        {
            if (EnableFlag)
            {
                // Darker accent colour while the button is pressed.
                this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1a", 16), Convert.ToInt32("b4", 16), Convert.ToInt32("ce", 16));
            }
        }

        /// <summary>
        /// A click on the form background closes the area-code panel. A failure while closing it is
        /// only logged.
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
        /// Returns the key's state: the high-order bit is set while the key is down and the
        /// low-order bit while a toggle key is on.
        /// </summary>
        [DllImport("user32.dll")]
        static extern short GetKeyState(int vKey);

        const byte VK_CAPITAL = 0x14;//大小写键控制

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Only the three animation phases are handled. After 25 seconds the attempt is
            // abandoned; before that the logo is animated.
            double timeoffset = (DateTime.Now - LastLoginTime).TotalSeconds;
            if (autologinflagstate == AutoLoginFlagState.Down ||
                autologinflagstate == AutoLoginFlagState.FixedDown ||
                autologinflagstate == AutoLoginFlagState.FixedAnamation)
            {
                if (timeoffset > 25)//timeout
                {
                    // After the first timeout EnableFlag is true, so later ticks, which still see
                    // more than 25 seconds, do nothing.
                    if (EnableFlag == false)
                    {
                        // Read by UIUpdateSOLNOTRAForm so that a reply arriving after this point
                        // does not close the window.
                        timeout = true;
                        buttonlogin.Content = "登    录";
                        EnableFlag = true;
                        SetShow(false);
                        ShowTiShiKuang("连接服务器失败");
                        this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                    }
                }
                else
                {
                    // The logo moves 5 px per tick from y 92. Ticks reach 97, 102 … 142 (ten
                    // ticks), then y 147 is set once and the phase becomes FixedDown. The next
                    // tick swaps in the 90x90 animated image at (141,145), marks FixedAnamation
                    // and slows the timer to 1 s; later ticks only watch for the timeout.
                    int y = pictureBox2.Location.Y + 5;
                    if (y < 145)
                    {
                        this.pictureBox2.Location = new Point(this.pictureBox2.Location.X, y);
                        autologinflagstate = AutoLoginFlagState.Down;
                        return;
                    }
                    else
                    {
                        if (autologinflagstate == AutoLoginFlagState.Down)
                        {
                            this.pictureBox2.Location = new Point(this.pictureBox2.Location.X, y);
                            autologinflagstate = AutoLoginFlagState.FixedDown;
                            return;
                        }
                        else if (autologinflagstate == AutoLoginFlagState.FixedDown)
                        {
                            this.pictureBox2.Size = new Size(90, 90);
                            pictureBox2.Location = new Point(141, 145);
                            pictureBox2.Image = global::solnotra.Properties.Resources.deng_lu_tou_xiang_dong_hua;
                            autologinflagstate = AutoLoginFlagState.FixedAnamation;
                            timer1.Interval = 1000;
                        }
                    }
                }
            }
        }

        //文本框鼠标弹起
        private void textaccountinput_MouseUp(object sender, MouseEventArgs e)
        {
            // Selecting text in the account box returns the password field to its idle colours.
            if (!string.IsNullOrEmpty(textaccountinput.SelectedText))
            {
                textpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
                panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
                textpasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
            }
        }
        private void textpasswordinput_MouseUp(object sender, MouseEventArgs e)
        {
            // This checks the account box's selection, not the password box's, before resetting
            // the account colours.
            if (!string.IsNullOrEmpty(textaccountinput.SelectedText))
            {
                textaccountinput.BackColor = Colorstatus.ColorPanelStatus1;
                panelphone.BackColor = Colorstatus.ColorPanelStatus1;
                textaccountinput.ForeColor = Colorstatus.ColorFontStatus1;
            }
        }
        private void textaccountinput_Enter(object sender, EventArgs e)
        {
            textaccountinput.BackColor = Colorstatus.ColorPanelStatus3;
            panelphone.BackColor = Colorstatus.ColorPanelStatus3;
            textaccountinput.ForeColor = Colorstatus.ColorFontStatus3;
            textaccountinput.Select(0, 0);
            textaccountinput.ScrollToCaret();
        }
        /// <summary>
        /// Entering the password field selects all of its '*' text. The next character then
        /// replaces that selection, and KeyPress removes the same range from password.
        /// </summary>
        private void textpasswordinput_Enter(object sender, EventArgs e)
        {
            textaccountinput.BackColor = Colorstatus.ColorPanelStatus1;
            panelphone.BackColor = Colorstatus.ColorPanelStatus1;
            textaccountinput.ForeColor = Colorstatus.ColorFontStatus1;
            textpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
            panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
            textpasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
            textpasswordinput.Select(0, textpasswordinput.TextLength);
            textaccountinput.ScrollToCaret();
        }

        /// <summary>
        /// Subscribed in phoneInputForm_Load. It hides the Caps Lock warning once the password box
        /// loses focus.
        /// </summary>
        private void textpasswordt_LostFocus(object sender, EventArgs e)
        {
            if (pictureBoxCapsLock.Visible)
            {
                pictureBoxCapsLock.Visible = false;
            }
        }

        /// <summary>
        /// A saved auto-login flag of "1" or "2" shows the checkbox as checked (state 4). Focus
        /// goes to the button, so neither text box starts in its focused style.
        /// </summary>
        private void phoneInputForm_Load(object sender, EventArgs e)
        {
            textpasswordinput.LostFocus += textpasswordt_LostFocus;
            if (Func.AutoLoginPara1.AutoLoginFlag == "1" || Func.AutoLoginPara1.AutoLoginFlag == "2")//自动登陆
            {
                this.pictureBoxauto.Image = global::solnotra.Properties.Resources.dan_xuan_kuang_4;
                this.status = 4;
                buttonlogin.Focus();
            }
        }

        /// <summary>
        /// Decides KeyInputState before the text box applies the key. Delete and Back are applied
        /// to password here, at CursorIndex, because KeyPress never sees the Delete key.
        /// </summary>
        private void textpasswordinput_KeyDown(object sender, KeyEventArgs e)
        {
            // Copy, select-all, paste and cut are flagged as shortcuts and are not classed as
            // characters.
            if ((e.KeyData == (Keys.Control | Keys.C)) || (e.KeyData == (Keys.Control | Keys.A)) || (e.KeyData == (Keys.Control | Keys.V)) || (e.KeyData == (Keys.Control | Keys.X)))
            {
                KeyInputState = KeyState.CombinationKey;
                return;
            }
            else if ((e.Shift == false) && (e.KeyValue >= 48 && e.KeyValue <= 57))
            {
                KeyInputState = KeyState.CharOrNum;
                return;
            }
            else if (e.KeyData == (Keys.Space | Keys.Shift | Keys.ShiftKey | Keys.RButton | Keys.LButton) || e.KeyData == (Keys.Space | Keys.Shift | Keys.ShiftKey | Keys.Back))
            {
                //中文的shift键不处理
                KeyInputState = KeyState.InvalidInput;
                return;
            }
            else if (e.KeyData == (Keys.Left) || e.KeyData == (Keys.Right))
            {
                KeyInputState = KeyState.OperationKey;
            }
            // Worked example with password "abc". Back with the caret at 2 runs Remove(1,1) and
            // gives "ac"; Delete at 1 runs Remove(1,1) and gives "ac"; a selection from 1 of
            // length 2 gives "a". Back at 0 changes nothing. An index outside the string, such as
            // Delete at caret 3, throws, and the catch clears both copies.
            if (e.KeyData == (Keys.Delete) || e.KeyData == (Keys.Back))
            {
                KeyInputState = KeyState.Delete;
                try
                {
                    if (string.IsNullOrEmpty(password))
                    {
                        return;
                    }
                    CursorIndex = textpasswordinput.SelectionStart;
                    int selectionlength = 0;
                    selectionlength = textpasswordinput.SelectionLength;
                    if (selectionlength == 0)
                    {
                        if (e.KeyData == (Keys.Delete))
                        {
                            textBox7.Text = textBox7.Text.Remove(CursorIndex, 1);
                            password = password.Remove(CursorIndex, 1);
                        }
                        else
                        {
                            if (CursorIndex >= 1)
                            {
                                textBox7.Text = textBox7.Text.Remove(CursorIndex - 1, 1);
                                password = password.Remove(CursorIndex - 1, 1);
                            }
                        }
                    }
                    else
                    {
                        textBox7.Text = textBox7.Text.Remove(CursorIndex, selectionlength);
                        password = password.Remove(CursorIndex, selectionlength);
                    }
                }
                catch
                {
                    textBox7.Text = "";
                    password = "";
                }
            }
            else if (e.KeyData == (Keys.Enter))
            {
                KeyInputState = KeyState.Enter;
            }
            else if (e.KeyData == (Keys.CapsLock) || e.KeyData == (Keys.ShiftKey))
            {
                KeyInputState = KeyState.InvalidInput;
                if (Control.IsKeyLocked(Keys.CapsLock))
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
            }
            else
            {
                switch (e.KeyData)
                {
                    // Shift alone records the caret and marks a character. A shifted letter that
                    // follows gets InvalidInput in the default case, but KeyPress still appends it
                    // through its character-range branch.
                    case (Keys.ShiftKey | Keys.Shift):
                        CursorIndex = textpasswordinput.SelectionStart;
                        KeyInputState = KeyState.CharOrNum;
                        return;
                    default:
                        if (!e.Shift && ((e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) || (e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z) || (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9)))
                        {
                            CursorIndex = textpasswordinput.SelectionStart;
                            KeyInputState = KeyState.CharOrNum;

                        }
                        else
                        {
                            KeyInputState = KeyState.InvalidInput;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Applies the character for the keystroke KeyDown classified. Plain characters and listed
        /// symbols are appended to the end of password, the visible box gets one '*', and Handled
        /// stops the box from inserting the real character. Any other character is swallowed.
        /// </summary>
        private void textpasswordinput_KeyPress(object sender, KeyPressEventArgs e)
        {
            //左移或右移
            if (KeyInputState == KeyState.OperationKey)
            {
                // For arrow keys the box handles the key itself.
                e.Handled = false;
            }
            //删除
            else if (KeyInputState == KeyState.Delete)
            {
                // For a delete state the box removes its own '*'. KeyDown has already updated
                // password, so nothing more is needed unless the character is a letter or digit.
                e.Handled = false;
                if ((e.KeyChar >= 'a' && e.KeyChar <= 'z') || (e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar >= 'A' && e.KeyChar <= 'Z'))
                {
                    if (textpasswordinput.SelectionLength != 0)
                    {
                        int start = textpasswordinput.SelectionStart;
                        int selen = textpasswordinput.SelectionLength;
                        if (!string.IsNullOrEmpty(password))
                        {
                            password = password.Remove(start, selen);
                        }
                        textBox7.Text = password;
                        textpasswordinput.Text = textpasswordinput.Text.Remove(start, selen);
                    }

                    password += e.KeyChar.ToString();
                    textBox7.Text = password;
                    e.KeyChar = '*';
                    textpasswordinput.Text = textpasswordinput.Text + "*";
                    textpasswordinput.SelectionLength = 0;
                    textpasswordinput.Select(textpasswordinput.TextLength, 0);
                    textpasswordinput.ScrollToCaret();
                    e.Handled = true;
                }
            }
            //回车键
            else if (KeyInputState == KeyState.Enter)
            {
                // Enter in the password box starts a login just like clicking the button.
                buttonlogin_MouseUp(null, null);
            }
            else if ((e.KeyChar >= 'a' && e.KeyChar <= 'z') || (e.KeyChar >= '0' && e.KeyChar <= '9') || (e.KeyChar >= 'A' && e.KeyChar <= 'Z'))
            {
                // A selection is removed from both copies before appending. For example, with
                // "abcd" shown as "****" and a selection from 1 of length 2, typing 'x' gives
                // password "ad" then "adx" and visible "**" then "***". The caret is moved to the
                // end.
                if (textpasswordinput.SelectionLength != 0)
                {
                    int start = textpasswordinput.SelectionStart;
                    int selen = textpasswordinput.SelectionLength;
                    if (!string.IsNullOrEmpty(password))
                    {
                        password = password.Remove(start, selen);
                    }
                    textBox7.Text = password;
                    textpasswordinput.Text = textpasswordinput.Text.Remove(start, selen);
                }

                password += e.KeyChar.ToString();
                textBox7.Text = password;
                // Replacing KeyChar and setting Handled keep the real character out of the visible
                // box; the '*' is written directly to Text.
                e.KeyChar = '*';
                textpasswordinput.Text = textpasswordinput.Text + "*";
                textpasswordinput.SelectionLength = 0;
                textpasswordinput.Select(textpasswordinput.TextLength, 0);
                textpasswordinput.ScrollToCaret();
                e.Handled = true;
            }
            else
            {
                // Symbols in this character class are masked and appended like letters. Any other
                // character, such as a control code from Ctrl+C or an IME character, is dropped
                // because Handled is set to true in every case.
                Regex r = new Regex(@"[@ ! ` ~ # $ % ^ & * ( ) _  \-  + = { } | \\ ; : ' "" ' , . < > ? / \[ \] ]", RegexOptions.IgnorePatternWhitespace);
                string temp = e.KeyChar.ToString();
                if (!string.IsNullOrEmpty(temp))
                {
                    if (r.IsMatch(temp))
                    {
                        if (textpasswordinput.SelectionLength != 0)
                        {
                            int start = textpasswordinput.SelectionStart;
                            int selen = textpasswordinput.SelectionLength;
                            if (!string.IsNullOrEmpty(password))
                            {
                                password = password.Remove(start, selen);
                            }
                            textBox7.Text = password;
                            textpasswordinput.Text = textpasswordinput.Text.Remove(start, selen);
                        }

                        password += e.KeyChar.ToString();
                        textBox7.Text = password;
                        e.KeyChar = '*';
                        textpasswordinput.Text = textpasswordinput.Text + "*";
                        textpasswordinput.SelectionLength = 0;
                        textpasswordinput.Select(textpasswordinput.TextLength, 0);
                        textpasswordinput.ScrollToCaret();
                    }
                }
                e.Handled = true;
            }
        }
        /// <summary>
        /// Handles the server's Login reply. State "0" means success; any other state shows the
        /// server's info text and restores the form. On success it stores the user and settings,
        /// creates the chat database, loads the enterprise configuration, and then closes the login
        /// flow unless the timeout already fired. Any exception shows a connection notice and
        /// restores the form.
        /// </summary>
        public void UIUpdateSOLNOTRAForm(string content, string message)
        {
            try
            {
                DataType.PersonInfo personinfo = new DataType.PersonInfo(message);
                if (personinfo.state == "0")
                {
                    // Maps numeric keys "0"–"14" to the table names handed to
                    // XmlHelper4.CreatChatFile when the local chat database is built.
                    Dictionary<string, string> tablelist = new Dictionary<string, string>();
                    tablelist.Add("0", Func.robottabelname);
                    tablelist.Add("1", Func.persontabelname);
                    tablelist.Add("2", Func.grouptabelname);
                    tablelist.Add("3", Func.Deletetabelname);
                    tablelist.Add("4", Func.Emojiabelname);
                    tablelist.Add("5", Func.MyConcerdCompanyTabelName);
                    tablelist.Add("6", Func.PersonCompanyInfoTabelName);
                    tablelist.Add("7", Func.GroupAndPersonInfoTabelName);
                    tablelist.Add("8", Func.GroupAndCompanyMemberInfo);
                    tablelist.Add("9", Func.CompanyAddressMemberInfoTabelName);
                    tablelist.Add("10", Func.UpdatedDataTabel);
                    tablelist.Add("11", Func.LoginTableName);
                    tablelist.Add("12", Func.FavoriteExpression);
                    tablelist.Add("13", Func.LatestNews);
                    tablelist.Add("14", Func.DeleteOneRecord);

                    // Blocks the calling thread for one second before the user data is copied.
                    System.Threading.Thread.Sleep(1000);
                    Func.CopyPersonInfo(personinfo);
                    // The auto-login settings take the phone from the copied user info and the
                    // password saved by buttonlogin_MouseUp; XmlHelper.SetAutoLoginFlag then
                    // writes them.
                    Func.AutoLoginPara1.username = Func.PersonInfo.phone;
                    Func.AutoLoginPara1.password = Func.PersonInfo.password;
                    string lastvesion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() + ".5";
                    XmlHelper.SetAutoLoginFlag(Func.SettingTablename, Func.databasecfg, Func.AutoLoginPara1, lastvesion);
                    //测试数据库的代码避免数据丢失
                    string userprofilepath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    // The chat database is built with the user's Documents folder as its profile
                    // path.
                    XmlHelper4.CreatChatFile(Func.SOLNOTRAExePath, userprofilepath, ref Func.database, tablelist, Func.AutoLoginPara1.LastVersion);
                    //获得工作目录路径
                    Func.filetemppath = Path.Combine(Func.FileRecv, "tempfile");
                    
                    //begin 读取企业配置文件信息
                    if (Func.Mylistitem == null)
                        Func.Mylistitem = new Func.CloudSearch();
                    //从数据库读取企业配置
                    XmlHelper4.GetMyCommapny(Func.MyConcerdCompanyTabelName, Func.database, ref Func.Mylistitem);

                    // Remote debugging starts disabled and is turned on again only if the material
                    // query below returns at least one item.
                    Func.Mylistitem.EnableYuanChengTioshi = false;
                    // A ModuleStatus other than -1 means the enterprise configuration came from
                    // the database, so no web requests are made.
                    if (Func.Mylistitem.ModuleStatus != -1)
                    {
                        System.Threading.Thread.Sleep(1000);
                    }
                    //如果数据库没有读取到企业配置文件，则从网页读取
                    if (Func.Mylistitem.ModuleStatus == -1)
                    {
                        // Four chained POSTs: FindPayLast (isUse), getMemRoleList (state),
                        // selectModuleList (modules) and getPage2 (materials). An empty reply or a
                        // "login required" reply at any step stops the chain. Some of those paths
                        // set ModuleStatus back to -1, and only a complete run reaches
                        // UpdateModule.
                        string isUser = "-1";
                        {
                            string result = "";
                            string url = Func.Search + "/webPP/api/cloud/module/FindPayLast";
                            Dictionary<object, object> dict = new Dictionary<object, object>();
                            dict.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                            dict.Add("ppId", Func.Mylistitem.pubActId);
                            dict.Add("token", Func.PersonInfo.token);

                            string json = JsonConvert.SerializeObject(dict);
                            result = http.HttpPost(url, json);
                            if (string.IsNullOrEmpty(result))
                            {
                                Func.Mylistitem.ModuleStatus = -1;
                            }
                            else if (result.Contains("需要登录"))
                            {
                                //需要重新登录
                                Func.Mylistitem.ModuleStatus = -1;
                            }
                            else
                            {
                                // isUse is read from the "params" object nested in the reply and
                                // stays "-1" when the reply lacks it.
                                if (result.Contains("isUse"))
                                {
                                    var jo = JObject.Parse(result);
                                    result = ((object)jo["params"]).ToString();
                                    isUser = ((object)JObject.Parse(result)["isUse"]).ToString();
                                }
                                //注册之后获取用户的企业角色
                                {
                                    // The role list request runs after any non-empty FindPayLast
                                    // reply that does not ask for a new login, whatever isUse was.
                                    string url1 = Func.Search + "/webPP/api/getMemRoleList";
                                    dict.Clear();
                                    dict.Add("memId", Convert.ToInt32(personinfo.memId));
                                    dict.Add("ppId", Convert.ToInt32(Func.Mylistitem.pubActId));
                                    dict.Add("token", personinfo.token);
                                    dict.Add("solnotraId", Func.PersonInfo.memId);
                                    json = JsonConvert.SerializeObject(dict);
                                    result = http.HttpPost(url1, json);
                                }
                                if (!string.IsNullOrEmpty(result))
                                {
                                    if (!result.Contains("需要登录"))
                                    {
                                        var jo1 = JObject.Parse(result);
                                        string state = ((object)jo1["state"]).ToString();
                                        // Modules are requested only when the role list answers
                                        // with state "0".
                                        if (state == "0")
                                        {
                                            //再给我获取企业模块
                                            string _url = Func.Search + "/webPP/module/selectModuleList";
                                            dict.Clear();
                                            dict.Add("memId", Convert.ToInt32(personinfo.memId));
                                            dict.Add("ppId", Convert.ToInt32(Func.Mylistitem.pubActId));
                                            dict.Add("token", personinfo.token);
                                            dict.Add("solnotraId", personinfo.memId);
                                            json = JsonConvert.SerializeObject(dict);
                                            string _result = http.HttpPost(_url, json);

                                            if (string.IsNullOrEmpty(_result))
                                            {
                                                Func.Mylistitem.ModuleStatus = -1;
                                            }
                                            else if (_result.Contains("需要登录"))
                                            {
                                                //需要重新登录
                                                Func.Mylistitem.ModuleStatus = -1;
                                            }
                                            else
                                            {
                                                // The module list is reused or created so that it
                                                // ends up holding only this reply's items.
                                                if (Func.Mylistitem.Module != null)
                                                {
                                                    Func.Mylistitem.Module.Clear();
                                                }
                                                else
                                                {
                                                    Func.Mylistitem.Module = new List<Func.ModuleResult>();
                                                }
                                                List<Func.ModuleResult> moduleresult = new List<Func.ModuleResult>();
                                                moduleresult = Func.InitModuleResult(_result);
                                                // An empty parsed list sets ModuleStatus 0.
                                                // Otherwise it is 2 and the items are sorted by
                                                // order_id before being copied one by one into
                                                // Mylistitem.Module.
                                                if (moduleresult.Count == 0)
                                                {
                                                    Func.Mylistitem.ModuleStatus = 0;//getmodule没有数据
                                                }
                                                else
                                                {
                                                    Func.Mylistitem.ModuleStatus = 2;
                                                    if (moduleresult != null && moduleresult.Count > 0)
                                                        moduleresult = moduleresult.OrderBy(item1 => item1.order_id).ToList();
                                                }
                                                for (int i = 0; i < moduleresult.Count; i++)
                                                {
                                                    Func.ModuleResult item = new Func.ModuleResult(moduleresult[i]);
                                                    Func.Mylistitem.Module.Add(item);
                                                }
                                                string modelmaterialurl = Func.Search + "/mtc/tMtcMaterial/getPage2";
                                                dict.Clear();
                                                dict.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                                                dict.Add("ppId", Convert.ToInt32(Func.Mylistitem.pubActId));
                                                dict.Add("token", Func.PersonInfo.token);
                                                // Requests the first page of 20 materials with
                                                // usages 0 and accessType 2.
                                                dict.Add("usages", 0);
                                                dict.Add("accessType", 2);
                                                dict.Add("page", 1);
                                                dict.Add("pageSize", 20);
                                                json = JsonConvert.SerializeObject(dict);
                                                result = http.HttpPost(modelmaterialurl, json);
                                                if (string.IsNullOrEmpty(result))
                                                {
                                                    Func.Mylistitem.ModuleStatus = -1;
                                                }
                                                else if (result.Contains("需要登录"))
                                                {
                                                    //需要重新登录
                                                    Func.Mylistitem.ModuleStatus = -1;
                                                }
                                                else
                                                {


                                                    DeviceResponseInfo deviceResponseinfo = JsonConvert.DeserializeObject<DeviceResponseInfo>(result);
                                                    string shortcode = "";
                                                    // At least one returned material enables remote
                                                    // debugging and supplies the short code of the first
                                                    // item. Both are saved with the modules by
                                                    // UpdateModule.
                                                    if (deviceResponseinfo != null && deviceResponseinfo.@params != null && deviceResponseinfo.@params.pageInfo != null && deviceResponseinfo.@params.pageInfo.list != null && deviceResponseinfo.@params.pageInfo.list.Length > 0)
                                                    {
                                                        Func.Mylistitem.EnableYuanChengTioshi = true;
                                                        shortcode = deviceResponseinfo.@params.pageInfo.list[0].shortCode;
                                                    }
                                                    XmlHelper4.UpdateModule(Func.MyConcerdCompanyTabelName, Func.database, Func.Mylistitem.pubActId, Func.Mylistitem.Module, Func.Mylistitem.EnableYuanChengTioshi, isUser, shortcode);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //end
                    if (!timeout)
                    {
                        timer1.Enabled = false;
                        // Removing the callback stops later Login acks from reaching this form.
                        Service.CancelAckCallBackFun("Login");
                        timer1.Enabled = false;
                        timeout = false;

                        if (this.InvokeRequired)
                        {
                            Invoke(new EventHandler(delegate
                            {
                                this.Hide();
                                this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                                EnableFlag = true;
                                SetShow(false);
                                XmlHelper.SetHaveLogin(Func.SettingTablename, Func.databasecfg, Func.PersonInfo.memId, Func.PersonInfo.phone);
                                // Success is reported by setting phoneLogin.DialogResult to OK.
                                // For a form shown with ShowDialog, setting this also closes it.
                                phoneLogin.DialogResult = System.Windows.Forms.DialogResult.OK;
                            }));
                        }
                        else
                        {
                            this.Hide();
                            this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                            EnableFlag = true;
                            SetShow(false);
                            XmlHelper.SetHaveLogin(Func.SettingTablename, Func.databasecfg, Func.PersonInfo.memId, Func.PersonInfo.phone);
                            phoneLogin.DialogResult = System.Windows.Forms.DialogResult.OK;
                        }
                    }
                }
                else
                {
                    // A rejected login shows the server's info text and restarts LastLoginTime.
                    // This path always goes through Invoke, because the reply can arrive on a
                    // non-UI thread.
                    this.Invoke(new EventHandler(delegate
                    {
                        timer1.Enabled = false;
                        SetShow(false);
                        ShowTiShiKuang(personinfo.info);
                        LastLoginTime = DateTime.Now;
                        this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                        buttonlogin.Content = "登    录";
                        EnableFlag = true;
                    }));
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UIUpdateSOLNOTRAForm:" + ex.Message);
                }
                // Reached by any exception in the success path, including failed HTTP or JSON
                // parsing. Steps already done, such as saving settings, are kept.
                this.Invoke(new EventHandler(delegate
                {
                    ShowTiShiKuang("无法连接服务器");
                    timer1.Enabled = false;
                    buttonlogin.Content = "登    录";
                    EnableFlag = true;
                    SetShow(false);
                    this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                }));
            }
        }

        private void textaccountinput_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter (character 13) in the account box starts a login.
            if (e.KeyChar == 13)
            {
                buttonlogin_MouseUp(sender, null);
            }
        }

        /// <summary>
        /// Mirror of the account box rule: the button is enabled only when the account has real
        /// text and this box holds something other than the placeholder. Emptying the box clears
        /// both password copies.
        /// </summary>
        private void textpasswordinput_TextChanged(object sender, EventArgs e)
        {
            if (textpasswordinput.Text.Contains("请输入"))
            {
                panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
                textpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
                textpasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
            }
            else
            {
                if (!string.IsNullOrEmpty(textaccountinput.Text) && !textaccountinput.Text.Contains("请输入") && !string.IsNullOrEmpty(textpasswordinput.Text))
                {
                    this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                    EnableFlag = true;
                }
                else
                {
                    this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                    EnableFlag = false;
                }
                textpasswordinput.ForeColor = Color.Black;
            }
            if (string.IsNullOrEmpty(textpasswordinput.Text))
            {
                password = "";
                textBox7.Text = "";
            }
            else
            {
                // When the masked box is down to one character but password still holds more than
                // two, password is cut to the character second from its end; for example "abcd"
                // becomes "c".
                if (textpasswordinput.TextLength == 1 && password.Length > 2)
                {
                    password = password.Substring(password.Length - 2, 1);
                }
            }
        }

        /// <summary>
        /// Releases the designer components, which include timer1, before the base form disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places every control. Each input panel shares its text box's hover handlers
        /// so the whole 312x40 field highlights. The register label uses the phone-login label's
        /// hover colours. timer1 starts at 500 ms, and the Load and form MouseDown handlers are
        /// attached here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(solnotraInputForm));
            this.panelpasswordinput = new System.Windows.Forms.Panel();
            this.textpasswordinput = new System.Windows.Forms.TextBox();
            this.pictureBoxCapsLock = new System.Windows.Forms.PictureBox();
            this.panelphone = new System.Windows.Forms.Panel();
            this.textaccountinput = new System.Windows.Forms.TextBox();
            this.labelauto = new System.Windows.Forms.Label();
            this.labelzhanghao = new System.Windows.Forms.Label();
            this.labelsaoma = new System.Windows.Forms.Label();
            this.labelregister = new System.Windows.Forms.Label();
            this.labeldzrlogin = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.textBox7 = new System.Windows.Forms.TextBox();
            this.buttonlogin = new solnotra.CustomControl.ButtonEx();
            this.pictureBoxauto = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBoxsplit = new System.Windows.Forms.PictureBox();
            this.pictureBoxClose = new System.Windows.Forms.PictureBox();
            this.pictureBoxshusplit = new System.Windows.Forms.PictureBox();
            this.panelpasswordinput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCapsLock)).BeginInit();
            this.panelphone.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxauto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxshusplit)).BeginInit();
            this.SuspendLayout();
            // 
            // panelpasswordinput
            // 
            this.panelpasswordinput.BackColor = System.Drawing.Color.Gainsboro;
            this.panelpasswordinput.Controls.Add(this.textpasswordinput);
            this.panelpasswordinput.Controls.Add(this.pictureBoxCapsLock);
            this.panelpasswordinput.Location = new System.Drawing.Point(30, 227);
            this.panelpasswordinput.Margin = new System.Windows.Forms.Padding(0);
            this.panelpasswordinput.Name = "panelpasswordinput";
            this.panelpasswordinput.Size = new System.Drawing.Size(312, 40);
            this.panelpasswordinput.TabIndex = 36;
            this.panelpasswordinput.MouseEnter += new System.EventHandler(this.textpasswordinput_MouseEnter);
            this.panelpasswordinput.MouseLeave += new System.EventHandler(this.textpasswordinput_MouseLeave);
            // 
            // textpasswordinput
            // 
            this.textpasswordinput.BackColor = System.Drawing.Color.Gainsboro;
            this.textpasswordinput.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textpasswordinput.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.textpasswordinput.Location = new System.Drawing.Point(12, 11);
            this.textpasswordinput.Margin = new System.Windows.Forms.Padding(0);
            this.textpasswordinput.Name = "textpasswordinput";
            this.textpasswordinput.Size = new System.Drawing.Size(260, 18);
            this.textpasswordinput.TabIndex = 1;
            this.textpasswordinput.Text = "请输入密码";
            this.textpasswordinput.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textpasswordinput_MouseClick);
            this.textpasswordinput.TextChanged += new System.EventHandler(this.textpasswordinput_TextChanged);
            this.textpasswordinput.Enter += new System.EventHandler(this.textpasswordinput_Enter);
            this.textpasswordinput.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textpasswordinput_KeyDown);
            this.textpasswordinput.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textpasswordinput_KeyPress);
            this.textpasswordinput.MouseEnter += new System.EventHandler(this.textpasswordinput_MouseEnter);
            this.textpasswordinput.MouseLeave += new System.EventHandler(this.textpasswordinput_MouseLeave);
            this.textpasswordinput.MouseUp += new System.Windows.Forms.MouseEventHandler(this.textpasswordinput_MouseUp);
            // 
            // pictureBoxCapsLock
            // 
            this.pictureBoxCapsLock.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxCapsLock.Image = global::solnotra.Properties.Resources.da_xie_icon;
            this.pictureBoxCapsLock.Location = new System.Drawing.Point(279, 7);
            this.pictureBoxCapsLock.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxCapsLock.Name = "pictureBoxCapsLock";
            this.pictureBoxCapsLock.Size = new System.Drawing.Size(26, 26);
            this.pictureBoxCapsLock.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxCapsLock.TabIndex = 40;
            this.pictureBoxCapsLock.TabStop = false;
            // 
            // panelphone
            // 
            this.panelphone.BackColor = System.Drawing.Color.Gainsboro;
            this.panelphone.Controls.Add(this.textaccountinput);
            this.panelphone.Location = new System.Drawing.Point(30, 182);
            this.panelphone.Margin = new System.Windows.Forms.Padding(0);
            this.panelphone.Name = "panelphone";
            this.panelphone.Size = new System.Drawing.Size(312, 40);
            this.panelphone.TabIndex = 35;
            this.panelphone.MouseEnter += new System.EventHandler(this.textaccountinput_MouseEnter);
            this.panelphone.MouseLeave += new System.EventHandler(this.textaccountinput_MouseLeave);
            // 
            // textaccountinput
            // 
            this.textaccountinput.BackColor = System.Drawing.Color.Gainsboro;
            this.textaccountinput.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textaccountinput.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.textaccountinput.Location = new System.Drawing.Point(12, 11);
            this.textaccountinput.Margin = new System.Windows.Forms.Padding(0);
            this.textaccountinput.Name = "textaccountinput";
            this.textaccountinput.Size = new System.Drawing.Size(185, 18);
            this.textaccountinput.TabIndex = 0;
            this.textaccountinput.Text = "请输入电子人号";
            this.textaccountinput.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textaccountinput_MouseClick);
            this.textaccountinput.TextChanged += new System.EventHandler(this.textaccountinput_TextChanged);
            this.textaccountinput.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textaccountinput_KeyPress);
            this.textaccountinput.MouseEnter += new System.EventHandler(this.textaccountinput_MouseEnter);
            this.textaccountinput.MouseLeave += new System.EventHandler(this.textaccountinput_MouseLeave);
            this.textaccountinput.MouseUp += new System.Windows.Forms.MouseEventHandler(this.textaccountinput_MouseUp);
            // 
            // labelauto
            // 
            this.labelauto.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelauto.Location = new System.Drawing.Point(50, 344);
            this.labelauto.Margin = new System.Windows.Forms.Padding(0);
            this.labelauto.Name = "labelauto";
            this.labelauto.Size = new System.Drawing.Size(75, 18);
            this.labelauto.TabIndex = 33;
            this.labelauto.Text = "自动登录";
            this.labelauto.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelauto.MouseEnter += new System.EventHandler(this.labelauto_MouseEnter);
            this.labelauto.MouseLeave += new System.EventHandler(this.labelauto_MouseLeave);
            // 
            // labelzhanghao
            // 
            this.labelzhanghao.AutoSize = true;
            this.labelzhanghao.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.labelzhanghao.Location = new System.Drawing.Point(242, 44);
            this.labelzhanghao.Margin = new System.Windows.Forms.Padding(0);
            this.labelzhanghao.Name = "labelzhanghao";
            this.labelzhanghao.Size = new System.Drawing.Size(74, 21);
            this.labelzhanghao.TabIndex = 0;
            this.labelzhanghao.Text = "账号登录";
            // 
            // labelsaoma
            // 
            this.labelsaoma.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelsaoma.AutoSize = true;
            this.labelsaoma.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.labelsaoma.Location = new System.Drawing.Point(56, 44);
            this.labelsaoma.Margin = new System.Windows.Forms.Padding(100, 0, 100, 0);
            this.labelsaoma.Name = "labelsaoma";
            this.labelsaoma.Size = new System.Drawing.Size(74, 21);
            this.labelsaoma.TabIndex = 0;
            this.labelsaoma.Text = "扫码登录";
            this.labelsaoma.MouseClick += new System.Windows.Forms.MouseEventHandler(this.saoma_MouseClick);
            this.labelsaoma.MouseEnter += new System.EventHandler(this.MouseEnter_Currsor);
            this.labelsaoma.MouseLeave += new System.EventHandler(this.MouseLeave_Currsor);
            // 
            // labelregister
            // 
            this.labelregister.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelregister.Location = new System.Drawing.Point(272, 344);
            this.labelregister.Margin = new System.Windows.Forms.Padding(0);
            this.labelregister.Name = "labelregister";
            this.labelregister.Size = new System.Drawing.Size(90, 18);
            this.labelregister.TabIndex = 17;
            this.labelregister.Text = "新用户注册";
            this.labelregister.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelregister.MouseClick += new System.Windows.Forms.MouseEventHandler(this.register_MouseClick);
            this.labelregister.MouseEnter += new System.EventHandler(this.labeldzrlogin_MouseEnter);
            this.labelregister.MouseLeave += new System.EventHandler(this.labeldzrlogin_MouseLeave);
            // 
            // labeldzrlogin
            // 
            this.labeldzrlogin.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeldzrlogin.Location = new System.Drawing.Point(160, 344);
            this.labeldzrlogin.Margin = new System.Windows.Forms.Padding(0);
            this.labeldzrlogin.Name = "labeldzrlogin";
            this.labeldzrlogin.Size = new System.Drawing.Size(100, 18);
            this.labeldzrlogin.TabIndex = 15;
            this.labeldzrlogin.Text = "手机号登录";
            this.labeldzrlogin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labeldzrlogin.MouseClick += new System.Windows.Forms.MouseEventHandler(this.labeldzrlogion_MouseClick);
            this.labeldzrlogin.MouseEnter += new System.EventHandler(this.labeldzrlogin_MouseEnter);
            this.labeldzrlogin.MouseLeave += new System.EventHandler(this.labeldzrlogin_MouseLeave);
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // textBox7
            // 
            this.textBox7.Location = new System.Drawing.Point(15, 138);
            this.textBox7.Name = "textBox7";
            this.textBox7.Size = new System.Drawing.Size(100, 21);
            this.textBox7.TabIndex = 47;
            // 
            // buttonlogin
            // 
            this.buttonlogin.BaseColor = System.Drawing.Color.LightSeaGreen;
            this.buttonlogin.Content = "登    录";
            this.buttonlogin.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.buttonlogin.ForeColor = System.Drawing.Color.White;
            this.buttonlogin.Location = new System.Drawing.Point(30, 293);
            this.buttonlogin.Margin = new System.Windows.Forms.Padding(0);
            this.buttonlogin.Name = "buttonlogin";
            this.buttonlogin.Size = new System.Drawing.Size(312, 38);
            this.buttonlogin.TabIndex = 0;
            this.buttonlogin.Text = "customControl11";
            this.buttonlogin.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonlogin_MouseDown);
            this.buttonlogin.MouseEnter += new System.EventHandler(this.buttonlogin_MouseEnter);
            this.buttonlogin.MouseLeave += new System.EventHandler(this.buttonlogin_MouseLeave);
            this.buttonlogin.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonlogin_MouseUp);
            // 
            // pictureBoxauto
            // 
            this.pictureBoxauto.Image = global::solnotra.Properties.Resources.dan_xuan_kuang_1;
            this.pictureBoxauto.Location = new System.Drawing.Point(30, 346);
            this.pictureBoxauto.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxauto.Name = "pictureBoxauto";
            this.pictureBoxauto.Size = new System.Drawing.Size(18, 18);
            this.pictureBoxauto.TabIndex = 32;
            this.pictureBoxauto.TabStop = false;
            this.pictureBoxauto.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxauto_MouseDown);
            this.pictureBoxauto.MouseEnter += new System.EventHandler(this.pictureBoxauto_MouseEnter);
            this.pictureBoxauto.MouseLeave += new System.EventHandler(this.pictureBoxauto_MouseLeave);
            this.pictureBoxauto.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxauto_MouseUp);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::solnotra.Properties.Resources.deng_lu_logo;
            this.pictureBox2.Location = new System.Drawing.Point(148, 92);
            this.pictureBox2.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(76, 76);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox2.TabIndex = 30;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBoxsplit
            // 
            this.pictureBoxsplit.Image = global::solnotra.Properties.Resources.qie_huan_tiao_you;
            this.pictureBoxsplit.Location = new System.Drawing.Point(0, 70);
            this.pictureBoxsplit.Name = "pictureBoxsplit";
            this.pictureBoxsplit.Size = new System.Drawing.Size(372, 4);
            this.pictureBoxsplit.TabIndex = 28;
            this.pictureBoxsplit.TabStop = false;
            // 
            // pictureBoxClose
            // 
            this.pictureBoxClose.Image = global::solnotra.Properties.Resources.guan_bi_4;
            this.pictureBoxClose.Location = new System.Drawing.Point(336, 0);
            this.pictureBoxClose.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxClose.Name = "pictureBoxClose";
            this.pictureBoxClose.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxClose.TabIndex = 25;
            this.pictureBoxClose.TabStop = false;
            this.pictureBoxClose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxClose_MouseDown);
            this.pictureBoxClose.MouseEnter += new System.EventHandler(this.pictureBoxClose_MouseEnter);
            this.pictureBoxClose.MouseLeave += new System.EventHandler(this.pictureBoxClose_MouseLeave);
            this.pictureBoxClose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxClose_MouseUp);
            // 
            // pictureBoxshusplit
            // 
            this.pictureBoxshusplit.Image = global::solnotra.Properties.Resources.分割线;
            this.pictureBoxshusplit.Location = new System.Drawing.Point(260, 346);
            this.pictureBoxshusplit.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxshusplit.Name = "pictureBoxshusplit";
            this.pictureBoxshusplit.Size = new System.Drawing.Size(1, 18);
            this.pictureBoxshusplit.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxshusplit.TabIndex = 16;
            this.pictureBoxshusplit.TabStop = false;
            // 
            // solnotraInputForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(372, 373);
            this.Controls.Add(this.textBox7);
            this.Controls.Add(this.buttonlogin);
            this.Controls.Add(this.panelpasswordinput);
            this.Controls.Add(this.panelphone);
            this.Controls.Add(this.labelauto);
            this.Controls.Add(this.pictureBoxauto);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.labelzhanghao);
            this.Controls.Add(this.labelsaoma);
            this.Controls.Add(this.pictureBoxsplit);
            this.Controls.Add(this.pictureBoxClose);
            this.Controls.Add(this.labelregister);
            this.Controls.Add(this.pictureBoxshusplit);
            this.Controls.Add(this.labeldzrlogin);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "solnotraInputForm";
            this.Text = "电子人";
            this.Load += new System.EventHandler(this.phoneInputForm_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.phoneInputForm_MouseDown);
            this.panelpasswordinput.ResumeLayout(false);
            this.panelpasswordinput.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCapsLock)).EndInit();
            this.panelphone.ResumeLayout(false);
            this.panelphone.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxauto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxshusplit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelregister;
        private System.Windows.Forms.PictureBox pictureBoxshusplit;
        private System.Windows.Forms.Label labeldzrlogin;
        private System.Windows.Forms.Label labelzhanghao;
        private System.Windows.Forms.Label labelsaoma;
        private System.Windows.Forms.PictureBox pictureBoxClose;
        private System.Windows.Forms.PictureBox pictureBoxsplit;
        /// <summary>
        /// The logo that timer1_Tick moves and enlarges while a login is pending; SetShow(false)
        /// puts it back.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBoxauto;
        private System.Windows.Forms.Label labelauto;
        private System.Windows.Forms.Panel panelphone;
        private System.Windows.Forms.Panel panelpasswordinput;
        private System.Windows.Forms.TextBox textaccountinput;
        private System.Windows.Forms.TextBox textpasswordinput;
        private solnotra.CustomControl.ButtonEx buttonlogin;
        /// <summary>
        /// Drives the login-wait animation and the 25-second timeout.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.PictureBox pictureBoxCapsLock;
        /// <summary>
        /// Hidden copy of the typed password, changed in every place where password changes.
        /// </summary>
        private System.Windows.Forms.TextBox textBox7;
    }
}
