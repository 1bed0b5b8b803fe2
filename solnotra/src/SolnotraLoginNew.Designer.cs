namespace solnotra
{
    partial class SolnotraLoginNew
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SolnotraLogin));
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.labelsaoma = new System.Windows.Forms.Label();
            this.panelPhoneLogin = new System.Windows.Forms.Panel();
            this.countryCombox1 = new solnotra.CustomControl.CountryCombox();
            this.pictureBoxshusplit = new System.Windows.Forms.PictureBox();
            this.panelphonepasswordinput = new System.Windows.Forms.Panel();
            this.textphonepasswordinput = new System.Windows.Forms.TextBox();
            this.pictureBoxphoneCapsLock = new System.Windows.Forms.PictureBox();
            this.panelphoneAccountinput = new System.Windows.Forms.Panel();
            this.textphoneaccountinput = new System.Windows.Forms.TextBox();
            this.buttonlogin = new solnotra.CustomControl.ButtonEx();
            this.labelswitchlogin = new System.Windows.Forms.Label();
            this.panelMemberLogin = new System.Windows.Forms.Panel();
            this.panelmemberpasswordinput = new System.Windows.Forms.Panel();
            this.textmemberpasswordinput = new System.Windows.Forms.TextBox();
            this.pictureBoxmemberCapsLock = new System.Windows.Forms.PictureBox();
            this.panelmemberAccountinput = new System.Windows.Forms.Panel();
            this.textmemberaccountinput = new System.Windows.Forms.TextBox();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.panelscanlogin = new System.Windows.Forms.Panel();
            this.labelsacanregister = new System.Windows.Forms.Label();
            this.panelscansub = new System.Windows.Forms.Panel();
            this.labelscancodetishi2 = new System.Windows.Forms.Label();
            this.labelscancodetishi1 = new System.Windows.Forms.Label();
            this.loadingCircle1 = new solnotra.CustomControl.LoadingCircle();
            this.pictureBoxscanlogin = new System.Windows.Forms.PictureBox();
            this.labelscanrefresh = new System.Windows.Forms.Label();
            this.labelscantishi = new System.Windows.Forms.Label();
            this.pictureBoxrefresh = new System.Windows.Forms.PictureBox();
            this.textBox7 = new System.Windows.Forms.TextBox();
            this.labelregister = new System.Windows.Forms.Label();
            this.pictureBoxlogo = new System.Windows.Forms.PictureBox();
            this.labelzhanghao = new System.Windows.Forms.Label();
            this.pictureBoxauto = new System.Windows.Forms.PictureBox();
            this.labelauto = new System.Windows.Forms.Label();
            this.pictureBoxsplit = new System.Windows.Forms.PictureBox();
            this.pictureBoxClose = new System.Windows.Forms.PictureBox();
            this.timerchecknetwork = new System.Windows.Forms.Timer(this.components);
            this.panelPhoneLogin.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxshusplit)).BeginInit();
            this.panelphonepasswordinput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxphoneCapsLock)).BeginInit();
            this.panelphoneAccountinput.SuspendLayout();
            this.panelMemberLogin.SuspendLayout();
            this.panelmemberpasswordinput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxmemberCapsLock)).BeginInit();
            this.panelmemberAccountinput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            this.panelscanlogin.SuspendLayout();
            this.panelscansub.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxscanlogin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxrefresh)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxlogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxauto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // labelsaoma
            // 
            this.labelsaoma.AutoSize = true;
            this.labelsaoma.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.labelsaoma.Location = new System.Drawing.Point(56, 44);
            this.labelsaoma.Margin = new System.Windows.Forms.Padding(100, 0, 100, 0);
            this.labelsaoma.Name = "labelsaoma";
            this.labelsaoma.Size = new System.Drawing.Size(74, 21);
            this.labelsaoma.TabIndex = 58;
            this.labelsaoma.Text = "扫码登录";
            this.labelsaoma.MouseClick += new System.Windows.Forms.MouseEventHandler(this.saoma_MouseClick);
            this.labelsaoma.MouseEnter += new System.EventHandler(this.MouseEnter_Currsor);
            this.labelsaoma.MouseLeave += new System.EventHandler(this.MouseLeave_Currsor);
            // 
            // panelPhoneLogin
            // 
            this.panelPhoneLogin.Controls.Add(this.countryCombox1);
            this.panelPhoneLogin.Controls.Add(this.pictureBoxshusplit);
            this.panelPhoneLogin.Controls.Add(this.panelphonepasswordinput);
            this.panelPhoneLogin.Controls.Add(this.panelphoneAccountinput);
            this.panelPhoneLogin.Location = new System.Drawing.Point(0, 168);
            this.panelPhoneLogin.Margin = new System.Windows.Forms.Padding(0);
            this.panelPhoneLogin.Name = "panelPhoneLogin";
            this.panelPhoneLogin.Size = new System.Drawing.Size(372, 99);
            this.panelPhoneLogin.TabIndex = 57;
            // 
            // countryCombox1
            // 
            this.countryCombox1.BackColor = System.Drawing.Color.White;
            this.countryCombox1.Location = new System.Drawing.Point(30, 14);
            this.countryCombox1.Margin = new System.Windows.Forms.Padding(0);
            this.countryCombox1.Name = "countryCombox1";
            this.countryCombox1.Size = new System.Drawing.Size(98, 40);
            this.countryCombox1.TabIndex = 39;
            // 
            // pictureBoxshusplit
            // 
            this.pictureBoxshusplit.Image = global::solnotra.Properties.Resources.分割线;
            this.pictureBoxshusplit.Location = new System.Drawing.Point(249, 200);
            this.pictureBoxshusplit.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxshusplit.Name = "pictureBoxshusplit";
            this.pictureBoxshusplit.Size = new System.Drawing.Size(1, 18);
            this.pictureBoxshusplit.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxshusplit.TabIndex = 16;
            this.pictureBoxshusplit.TabStop = false;
            // 
            // panelphonepasswordinput
            // 
            this.panelphonepasswordinput.BackColor = System.Drawing.Color.Gainsboro;
            this.panelphonepasswordinput.Controls.Add(this.textphonepasswordinput);
            this.panelphonepasswordinput.Controls.Add(this.pictureBoxphoneCapsLock);
            this.panelphonepasswordinput.Location = new System.Drawing.Point(30, 59);
            this.panelphonepasswordinput.Margin = new System.Windows.Forms.Padding(0);
            this.panelphonepasswordinput.Name = "panelphonepasswordinput";
            this.panelphonepasswordinput.Size = new System.Drawing.Size(312, 40);
            this.panelphonepasswordinput.TabIndex = 36;
            this.panelphonepasswordinput.MouseEnter += new System.EventHandler(this.textpasswordinput_MouseEnter);
            this.panelphonepasswordinput.MouseLeave += new System.EventHandler(this.textpasswordinput_MouseLeave);
            // 
            // textphonepasswordinput
            // 
            this.textphonepasswordinput.BackColor = System.Drawing.Color.Gainsboro;
            this.textphonepasswordinput.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textphonepasswordinput.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.textphonepasswordinput.Location = new System.Drawing.Point(12, 11);
            this.textphonepasswordinput.Margin = new System.Windows.Forms.Padding(0);
            this.textphonepasswordinput.Name = "textphonepasswordinput";
            this.textphonepasswordinput.Size = new System.Drawing.Size(260, 18);
            this.textphonepasswordinput.TabIndex = 1;
            this.textphonepasswordinput.Text = "请输入密码";
            this.textphonepasswordinput.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textpasswordinput_MouseClick);
            this.textphonepasswordinput.TextChanged += new System.EventHandler(this.textpasswordinput_TextChanged);
            this.textphonepasswordinput.Enter += new System.EventHandler(this.textpasswordinput_Enter);
            this.textphonepasswordinput.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textpasswordinput_KeyDown);
            this.textphonepasswordinput.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textpasswordinput_KeyPress);
            this.textphonepasswordinput.MouseEnter += new System.EventHandler(this.textpasswordinput_MouseEnter);
            this.textphonepasswordinput.MouseLeave += new System.EventHandler(this.textpasswordinput_MouseLeave);
            this.textphonepasswordinput.MouseUp += new System.Windows.Forms.MouseEventHandler(this.textpasswordinput_MouseUp);
            // 
            // pictureBoxphoneCapsLock
            // 
            this.pictureBoxphoneCapsLock.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxphoneCapsLock.Image = global::solnotra.Properties.Resources.da_xie_icon;
            this.pictureBoxphoneCapsLock.Location = new System.Drawing.Point(279, 7);
            this.pictureBoxphoneCapsLock.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxphoneCapsLock.Name = "pictureBoxphoneCapsLock";
            this.pictureBoxphoneCapsLock.Size = new System.Drawing.Size(26, 26);
            this.pictureBoxphoneCapsLock.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxphoneCapsLock.TabIndex = 40;
            this.pictureBoxphoneCapsLock.TabStop = false;
            // 
            // panelphoneAccountinput
            // 
            this.panelphoneAccountinput.BackColor = System.Drawing.Color.Gainsboro;
            this.panelphoneAccountinput.Controls.Add(this.textphoneaccountinput);
            this.panelphoneAccountinput.Location = new System.Drawing.Point(133, 14);
            this.panelphoneAccountinput.Margin = new System.Windows.Forms.Padding(0);
            this.panelphoneAccountinput.Name = "panelphoneAccountinput";
            this.panelphoneAccountinput.Size = new System.Drawing.Size(209, 40);
            this.panelphoneAccountinput.TabIndex = 35;
            this.panelphoneAccountinput.MouseEnter += new System.EventHandler(this.textaccountinput_MouseEnter);
            this.panelphoneAccountinput.MouseLeave += new System.EventHandler(this.textaccountinput_MouseLeave);
            // 
            // textphoneaccountinput
            // 
            this.textphoneaccountinput.BackColor = System.Drawing.Color.Gainsboro;
            this.textphoneaccountinput.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textphoneaccountinput.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.textphoneaccountinput.Location = new System.Drawing.Point(12, 11);
            this.textphoneaccountinput.Margin = new System.Windows.Forms.Padding(0);
            this.textphoneaccountinput.Name = "textphoneaccountinput";
            this.textphoneaccountinput.Size = new System.Drawing.Size(185, 18);
            this.textphoneaccountinput.TabIndex = 0;
            this.textphoneaccountinput.Text = "请输入手机号";
            this.textphoneaccountinput.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textaccountinput_MouseClick);
            this.textphoneaccountinput.TextChanged += new System.EventHandler(this.textaccountinput_TextChanged);
            this.textphoneaccountinput.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textaccountinput_KeyPress);
            this.textphoneaccountinput.MouseEnter += new System.EventHandler(this.textaccountinput_MouseEnter);
            this.textphoneaccountinput.MouseLeave += new System.EventHandler(this.textaccountinput_MouseLeave);
            this.textphoneaccountinput.MouseUp += new System.Windows.Forms.MouseEventHandler(this.textaccountinput_MouseUp);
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
            // labelswitchlogin
            // 
            this.labelswitchlogin.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelswitchlogin.Location = new System.Drawing.Point(160, 344);
            this.labelswitchlogin.Margin = new System.Windows.Forms.Padding(0);
            this.labelswitchlogin.Name = "labelswitchlogin";
            this.labelswitchlogin.Size = new System.Drawing.Size(100, 18);
            this.labelswitchlogin.TabIndex = 15;
            this.labelswitchlogin.Text = "电子人号登录";
            this.labelswitchlogin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelswitchlogin.MouseClick += new System.Windows.Forms.MouseEventHandler(this.labeldzrlogion_MouseClick);
            this.labelswitchlogin.MouseEnter += new System.EventHandler(this.labeldzrlogin_MouseEnter);
            this.labelswitchlogin.MouseLeave += new System.EventHandler(this.labeldzrlogin_MouseLeave);
            // 
            // panelMemberLogin
            // 
            this.panelMemberLogin.Controls.Add(this.panelmemberpasswordinput);
            this.panelMemberLogin.Controls.Add(this.panelmemberAccountinput);
            this.panelMemberLogin.Controls.Add(this.pictureBox5);
            this.panelMemberLogin.Location = new System.Drawing.Point(403, 168);
            this.panelMemberLogin.Margin = new System.Windows.Forms.Padding(0);
            this.panelMemberLogin.Name = "panelMemberLogin";
            this.panelMemberLogin.Size = new System.Drawing.Size(372, 99);
            this.panelMemberLogin.TabIndex = 56;
            // 
            // panelmemberpasswordinput
            // 
            this.panelmemberpasswordinput.BackColor = System.Drawing.Color.Gainsboro;
            this.panelmemberpasswordinput.Controls.Add(this.textmemberpasswordinput);
            this.panelmemberpasswordinput.Controls.Add(this.pictureBoxmemberCapsLock);
            this.panelmemberpasswordinput.Location = new System.Drawing.Point(30, 59);
            this.panelmemberpasswordinput.Margin = new System.Windows.Forms.Padding(0);
            this.panelmemberpasswordinput.Name = "panelmemberpasswordinput";
            this.panelmemberpasswordinput.Size = new System.Drawing.Size(312, 40);
            this.panelmemberpasswordinput.TabIndex = 56;
            this.panelmemberpasswordinput.MouseEnter += new System.EventHandler(this.textmemberpasswordinput_MouseEnter);
            this.panelmemberpasswordinput.MouseLeave += new System.EventHandler(this.textmemberpasswordinput_MouseLeave);
            // 
            // textmemberpasswordinput
            // 
            this.textmemberpasswordinput.BackColor = System.Drawing.Color.Gainsboro;
            this.textmemberpasswordinput.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textmemberpasswordinput.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.textmemberpasswordinput.Location = new System.Drawing.Point(12, 11);
            this.textmemberpasswordinput.Margin = new System.Windows.Forms.Padding(0);
            this.textmemberpasswordinput.Name = "textmemberpasswordinput";
            this.textmemberpasswordinput.Size = new System.Drawing.Size(260, 18);
            this.textmemberpasswordinput.TabIndex = 1;
            this.textmemberpasswordinput.Text = "请输入密码";
            this.textmemberpasswordinput.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textmemberpasswordinput_MouseClick);
            this.textmemberpasswordinput.TextChanged += new System.EventHandler(this.textmemberpasswordinput_TextChanged);
            this.textmemberpasswordinput.Enter += new System.EventHandler(this.textmemberpasswordinput_Enter);
            this.textmemberpasswordinput.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textpasswordinput_KeyDown);
            this.textmemberpasswordinput.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textpasswordinput_KeyPress);
            this.textmemberpasswordinput.MouseEnter += new System.EventHandler(this.textmemberpasswordinput_MouseEnter);
            this.textmemberpasswordinput.MouseLeave += new System.EventHandler(this.textmemberpasswordinput_MouseLeave);
            this.textmemberpasswordinput.MouseUp += new System.Windows.Forms.MouseEventHandler(this.textmemberpasswordinput_MouseUp);
            // 
            // pictureBoxmemberCapsLock
            // 
            this.pictureBoxmemberCapsLock.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxmemberCapsLock.Image = global::solnotra.Properties.Resources.da_xie_icon;
            this.pictureBoxmemberCapsLock.Location = new System.Drawing.Point(279, 7);
            this.pictureBoxmemberCapsLock.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxmemberCapsLock.Name = "pictureBoxmemberCapsLock";
            this.pictureBoxmemberCapsLock.Size = new System.Drawing.Size(26, 26);
            this.pictureBoxmemberCapsLock.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxmemberCapsLock.TabIndex = 40;
            this.pictureBoxmemberCapsLock.TabStop = false;
            // 
            // panelmemberAccountinput
            // 
            this.panelmemberAccountinput.BackColor = System.Drawing.Color.Gainsboro;
            this.panelmemberAccountinput.Controls.Add(this.textmemberaccountinput);
            this.panelmemberAccountinput.Location = new System.Drawing.Point(30, 14);
            this.panelmemberAccountinput.Margin = new System.Windows.Forms.Padding(0);
            this.panelmemberAccountinput.Name = "panelmemberAccountinput";
            this.panelmemberAccountinput.Size = new System.Drawing.Size(312, 40);
            this.panelmemberAccountinput.TabIndex = 55;
            this.panelmemberAccountinput.MouseEnter += new System.EventHandler(this.textmemberaccountinput_MouseEnter);
            this.panelmemberAccountinput.MouseLeave += new System.EventHandler(this.textmemberaccountinput_MouseLeave);
            // 
            // textmemberaccountinput
            // 
            this.textmemberaccountinput.BackColor = System.Drawing.Color.Gainsboro;
            this.textmemberaccountinput.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textmemberaccountinput.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.textmemberaccountinput.Location = new System.Drawing.Point(12, 11);
            this.textmemberaccountinput.Margin = new System.Windows.Forms.Padding(0);
            this.textmemberaccountinput.Name = "textmemberaccountinput";
            this.textmemberaccountinput.Size = new System.Drawing.Size(185, 18);
            this.textmemberaccountinput.TabIndex = 0;
            this.textmemberaccountinput.Text = "请输入电子人号";
            this.textmemberaccountinput.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textmemberaccountinput_MouseClick);
            this.textmemberaccountinput.TextChanged += new System.EventHandler(this.textmemberaccountinput_TextChanged);
            this.textmemberaccountinput.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textaccountinput_KeyPress);
            this.textmemberaccountinput.MouseEnter += new System.EventHandler(this.textmemberaccountinput_MouseEnter);
            this.textmemberaccountinput.MouseLeave += new System.EventHandler(this.textmemberaccountinput_MouseLeave);
            this.textmemberaccountinput.MouseUp += new System.Windows.Forms.MouseEventHandler(this.textmemberaccountinput_MouseUp);
            // 
            // pictureBox5
            // 
            this.pictureBox5.Image = global::solnotra.Properties.Resources.分割线;
            this.pictureBox5.Location = new System.Drawing.Point(265, 228);
            this.pictureBox5.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(1, 18);
            this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox5.TabIndex = 50;
            this.pictureBox5.TabStop = false;
            // 
            // panelscanlogin
            // 
            this.panelscanlogin.Controls.Add(this.labelsacanregister);
            this.panelscanlogin.Controls.Add(this.panelscansub);
            this.panelscanlogin.Controls.Add(this.pictureBoxscanlogin);
            this.panelscanlogin.Controls.Add(this.labelscanrefresh);
            this.panelscanlogin.Controls.Add(this.labelscantishi);
            this.panelscanlogin.Controls.Add(this.pictureBoxrefresh);
            this.panelscanlogin.Location = new System.Drawing.Point(806, 74);
            this.panelscanlogin.Margin = new System.Windows.Forms.Padding(0);
            this.panelscanlogin.Name = "panelscanlogin";
            this.panelscanlogin.Size = new System.Drawing.Size(372, 298);
            this.panelscanlogin.TabIndex = 55;
            // 
            // labelsacanregister
            // 
            this.labelsacanregister.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelsacanregister.Location = new System.Drawing.Point(141, 259);
            this.labelsacanregister.Margin = new System.Windows.Forms.Padding(0);
            this.labelsacanregister.Name = "labelsacanregister";
            this.labelsacanregister.Size = new System.Drawing.Size(90, 18);
            this.labelsacanregister.TabIndex = 55;
            this.labelsacanregister.Text = "新用户注册";
            this.labelsacanregister.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelsacanregister.MouseClick += new System.Windows.Forms.MouseEventHandler(this.labelsacanregister_MouseClick);
            this.labelsacanregister.MouseEnter += new System.EventHandler(this.labelsacanregister_MouseEnter);
            this.labelsacanregister.MouseLeave += new System.EventHandler(this.labelsacanregister_MouseLeave);
            // 
            // panelscansub
            // 
            this.panelscansub.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelscansub.BackgroundImage")));
            this.panelscansub.Controls.Add(this.labelscancodetishi2);
            this.panelscansub.Controls.Add(this.labelscancodetishi1);
            this.panelscansub.Controls.Add(this.loadingCircle1);
            this.panelscansub.Location = new System.Drawing.Point(97, 34);
            this.panelscansub.Margin = new System.Windows.Forms.Padding(0);
            this.panelscansub.Name = "panelscansub";
            this.panelscansub.Size = new System.Drawing.Size(178, 178);
            this.panelscansub.TabIndex = 54;
            // 
            // labelscancodetishi2
            // 
            this.labelscancodetishi2.AutoSize = true;
            this.labelscancodetishi2.BackColor = System.Drawing.Color.Transparent;
            this.labelscancodetishi2.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelscancodetishi2.Location = new System.Drawing.Point(12, 58);
            this.labelscancodetishi2.Name = "labelscancodetishi2";
            this.labelscancodetishi2.Size = new System.Drawing.Size(149, 20);
            this.labelscancodetishi2.TabIndex = 31;
            this.labelscancodetishi2.Text = "请点击下方的刷新按钮";
            // 
            // labelscancodetishi1
            // 
            this.labelscancodetishi1.AutoSize = true;
            this.labelscancodetishi1.BackColor = System.Drawing.Color.Transparent;
            this.labelscancodetishi1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelscancodetishi1.Location = new System.Drawing.Point(26, 29);
            this.labelscancodetishi1.Name = "labelscancodetishi1";
            this.labelscancodetishi1.Size = new System.Drawing.Size(135, 20);
            this.labelscancodetishi1.TabIndex = 31;
            this.labelscancodetishi1.Text = "您的二维码已经失效";
            // 
            // loadingCircle1
            // 
            this.loadingCircle1.Active = false;
            this.loadingCircle1.BackColor = System.Drawing.Color.Transparent;
            this.loadingCircle1.Color = System.Drawing.Color.Maroon;
            this.loadingCircle1.ForeColor = System.Drawing.Color.Transparent;
            this.loadingCircle1.InnerCircleRadius = 5;
            this.loadingCircle1.Location = new System.Drawing.Point(66, 78);
            this.loadingCircle1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.loadingCircle1.Name = "loadingCircle1";
            this.loadingCircle1.NumberSpoke = 12;
            this.loadingCircle1.OuterCircleRadius = 11;
            this.loadingCircle1.RotationSpeed = 100;
            this.loadingCircle1.Size = new System.Drawing.Size(30, 30);
            this.loadingCircle1.SpokeThickness = 2;
            this.loadingCircle1.StylePreset = solnotra.CustomControl.LoadingCircle.StylePresets.MacOSX;
            this.loadingCircle1.TabIndex = 30;
            this.loadingCircle1.Text = "loadingCircle1";
            // 
            // pictureBoxscanlogin
            // 
            this.pictureBoxscanlogin.Image = global::solnotra.Properties.Resources.san_ge_dian;
            this.pictureBoxscanlogin.Location = new System.Drawing.Point(133, 338);
            this.pictureBoxscanlogin.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxscanlogin.Name = "pictureBoxscanlogin";
            this.pictureBoxscanlogin.Size = new System.Drawing.Size(60, 16);
            this.pictureBoxscanlogin.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxscanlogin.TabIndex = 52;
            this.pictureBoxscanlogin.TabStop = false;
            // 
            // labelscanrefresh
            // 
            this.labelscanrefresh.AutoSize = true;
            this.labelscanrefresh.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelscanrefresh.ForeColor = System.Drawing.SystemColors.Highlight;
            this.labelscanrefresh.Location = new System.Drawing.Point(292, 226);
            this.labelscanrefresh.Margin = new System.Windows.Forms.Padding(0);
            this.labelscanrefresh.Name = "labelscanrefresh";
            this.labelscanrefresh.Size = new System.Drawing.Size(37, 20);
            this.labelscanrefresh.TabIndex = 51;
            this.labelscanrefresh.Text = "刷新";
            this.labelscanrefresh.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxrefresh_MouseDown);
            this.labelscanrefresh.MouseEnter += new System.EventHandler(this.pictureBoxrefresh_MouseEnter);
            this.labelscanrefresh.MouseLeave += new System.EventHandler(this.pictureBoxrefresh_MouseLeave);
            this.labelscanrefresh.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxrefresh_MouseUp);
            // 
            // labelscantishi
            // 
            this.labelscantishi.AutoSize = true;
            this.labelscantishi.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelscantishi.Location = new System.Drawing.Point(44, 226);
            this.labelscantishi.Margin = new System.Windows.Forms.Padding(0);
            this.labelscantishi.Name = "labelscantishi";
            this.labelscantishi.Size = new System.Drawing.Size(219, 20);
            this.labelscantishi.TabIndex = 49;
            this.labelscantishi.Text = "请使用电子人App扫描二维码登录";
            // 
            // pictureBoxrefresh
            // 
            this.pictureBoxrefresh.Image = global::solnotra.Properties.Resources.shua_xin_1;
            this.pictureBoxrefresh.Location = new System.Drawing.Point(279, 230);
            this.pictureBoxrefresh.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxrefresh.Name = "pictureBoxrefresh";
            this.pictureBoxrefresh.Size = new System.Drawing.Size(14, 14);
            this.pictureBoxrefresh.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxrefresh.TabIndex = 50;
            this.pictureBoxrefresh.TabStop = false;
            this.pictureBoxrefresh.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxrefresh_MouseDown);
            this.pictureBoxrefresh.MouseEnter += new System.EventHandler(this.pictureBoxrefresh_MouseEnter);
            this.pictureBoxrefresh.MouseLeave += new System.EventHandler(this.pictureBoxrefresh_MouseLeave);
            this.pictureBoxrefresh.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxrefresh_MouseUp);
            // 
            // textBox7
            // 
            this.textBox7.Location = new System.Drawing.Point(240, 122);
            this.textBox7.Name = "textBox7";
            this.textBox7.Size = new System.Drawing.Size(100, 21);
            this.textBox7.TabIndex = 47;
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
            // pictureBoxlogo
            // 
            this.pictureBoxlogo.Image = global::solnotra.Properties.Resources._76x76;
            this.pictureBoxlogo.Location = new System.Drawing.Point(148, 92);
            this.pictureBoxlogo.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxlogo.Name = "pictureBoxlogo";
            this.pictureBoxlogo.Size = new System.Drawing.Size(76, 76);
            this.pictureBoxlogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxlogo.TabIndex = 30;
            this.pictureBoxlogo.TabStop = false;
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
            this.labelzhanghao.MouseClick += new System.Windows.Forms.MouseEventHandler(this.labelzhanghao_MouseClick);
            this.labelzhanghao.MouseEnter += new System.EventHandler(this.MouseEnter_Currsor);
            this.labelzhanghao.MouseLeave += new System.EventHandler(this.MouseLeave_Currsor);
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
            // pictureBoxsplit
            // 
            this.pictureBoxsplit.Image = global::solnotra.Properties.Resources.qie_huan_tiao_you;
            this.pictureBoxsplit.Location = new System.Drawing.Point(0, 70);
            this.pictureBoxsplit.Margin = new System.Windows.Forms.Padding(0);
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
            // timerchecknetwork
            // 
            this.timerchecknetwork.Interval = 1000;
            this.timerchecknetwork.Tick += new System.EventHandler(this.timerchecknetwork_Tick);
            // 
            // SolnotraLoginNew
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(1202, 372);
            this.Controls.Add(this.labelsaoma);
            this.Controls.Add(this.panelPhoneLogin);
            this.Controls.Add(this.buttonlogin);
            this.Controls.Add(this.labelswitchlogin);
            this.Controls.Add(this.panelMemberLogin);
            this.Controls.Add(this.panelscanlogin);
            this.Controls.Add(this.textBox7);
            this.Controls.Add(this.labelregister);
            this.Controls.Add(this.pictureBoxlogo);
            this.Controls.Add(this.labelzhanghao);
            this.Controls.Add(this.pictureBoxauto);
            this.Controls.Add(this.labelauto);
            this.Controls.Add(this.pictureBoxsplit);
            this.Controls.Add(this.pictureBoxClose);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SolnotraLogin";
            this.Text = "电子人";
            this.Load += new System.EventHandler(this.phoneInputForm_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.phoneInputForm_MouseDown);
            this.panelPhoneLogin.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxshusplit)).EndInit();
            this.panelphonepasswordinput.ResumeLayout(false);
            this.panelphonepasswordinput.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxphoneCapsLock)).EndInit();
            this.panelphoneAccountinput.ResumeLayout(false);
            this.panelphoneAccountinput.PerformLayout();
            this.panelMemberLogin.ResumeLayout(false);
            this.panelmemberpasswordinput.ResumeLayout(false);
            this.panelmemberpasswordinput.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxmemberCapsLock)).EndInit();
            this.panelmemberAccountinput.ResumeLayout(false);
            this.panelmemberAccountinput.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            this.panelscanlogin.ResumeLayout(false);
            this.panelscanlogin.PerformLayout();
            this.panelscansub.ResumeLayout(false);
            this.panelscansub.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxscanlogin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxrefresh)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxlogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxauto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label labelsaoma;
        private System.Windows.Forms.Panel panelPhoneLogin;
        private System.Windows.Forms.PictureBox pictureBoxshusplit;
        private System.Windows.Forms.Panel panelphonepasswordinput;
        private System.Windows.Forms.TextBox textphonepasswordinput;
        private System.Windows.Forms.PictureBox pictureBoxphoneCapsLock;
        private System.Windows.Forms.Panel panelphoneAccountinput;
        private System.Windows.Forms.TextBox textphoneaccountinput;
        private CustomControl.ButtonEx buttonlogin;
        private System.Windows.Forms.Label labelswitchlogin;
        private System.Windows.Forms.Panel panelMemberLogin;
        private System.Windows.Forms.Panel panelmemberpasswordinput;
        private System.Windows.Forms.TextBox textmemberpasswordinput;
        private System.Windows.Forms.PictureBox pictureBoxmemberCapsLock;
        private System.Windows.Forms.Panel panelmemberAccountinput;
        private System.Windows.Forms.TextBox textmemberaccountinput;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.Panel panelscanlogin;
        private System.Windows.Forms.Label labelsacanregister;
        private System.Windows.Forms.Panel panelscansub;
        private System.Windows.Forms.Label labelscancodetishi2;
        private System.Windows.Forms.Label labelscancodetishi1;
        private CustomControl.LoadingCircle loadingCircle1;
        private System.Windows.Forms.PictureBox pictureBoxscanlogin;
        private System.Windows.Forms.Label labelscanrefresh;
        private System.Windows.Forms.Label labelscantishi;
        private System.Windows.Forms.PictureBox pictureBoxrefresh;
        private System.Windows.Forms.TextBox textBox7;
        private System.Windows.Forms.Label labelregister;
        private System.Windows.Forms.PictureBox pictureBoxlogo;
        private System.Windows.Forms.Label labelzhanghao;
        private System.Windows.Forms.PictureBox pictureBoxauto;
        private System.Windows.Forms.Label labelauto;
        private System.Windows.Forms.PictureBox pictureBoxsplit;
        private System.Windows.Forms.PictureBox pictureBoxClose;
        private CustomControl.CountryCombox countryCombox1;
        private System.Windows.Forms.Timer timerchecknetwork;
    }
}
