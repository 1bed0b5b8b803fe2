namespace solnotra
{
    partial class phoneInputForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(phoneInputForm));
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.textBox7 = new System.Windows.Forms.TextBox();
            this.panelpasswordinput = new System.Windows.Forms.Panel();
            this.textpasswordinput = new System.Windows.Forms.TextBox();
            this.pictureBoxCapsLock = new System.Windows.Forms.PictureBox();
            this.panelphone = new System.Windows.Forms.Panel();
            this.textaccountinput = new System.Windows.Forms.TextBox();
            this.labelauto = new System.Windows.Forms.Label();
            this.pictureBoxauto = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelzhanghao = new System.Windows.Forms.Label();
            this.labelsaoma = new System.Windows.Forms.Label();
            this.pictureBoxsplit = new System.Windows.Forms.PictureBox();
            this.pictureBoxClose = new System.Windows.Forms.PictureBox();
            this.labelregister = new System.Windows.Forms.Label();
            this.pictureBoxshusplit = new System.Windows.Forms.PictureBox();
            this.labeldzrlogin = new System.Windows.Forms.Label();
            this.countryCombox1 = new solnotra.CustomControl.CountryCombox();
            this.buttonlogin = new solnotra.CustomControl.ButtonEx();
            this.panelpasswordinput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCapsLock)).BeginInit();
            this.panelphone.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxauto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxshusplit)).BeginInit();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timer2
            // 
            this.timer2.Interval = 6000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // textBox7
            // 
            this.textBox7.Location = new System.Drawing.Point(15, 138);
            this.textBox7.Name = "textBox7";
            this.textBox7.Size = new System.Drawing.Size(100, 21);
            this.textBox7.TabIndex = 47;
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
            this.panelphone.Location = new System.Drawing.Point(133, 182);
            this.panelphone.Margin = new System.Windows.Forms.Padding(0);
            this.panelphone.Name = "panelphone";
            this.panelphone.Size = new System.Drawing.Size(209, 40);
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
            this.textaccountinput.Text = "请输入手机号";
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
            // pictureBox1
            // 
            this.pictureBox1.Image = global::solnotra.Properties.Resources.deng_lu_logo;
            this.pictureBox1.Location = new System.Drawing.Point(148, 92);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(76, 76);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 30;
            this.pictureBox1.TabStop = false;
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
            // labeldzrlogin
            // 
            this.labeldzrlogin.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeldzrlogin.Location = new System.Drawing.Point(160, 344);
            this.labeldzrlogin.Margin = new System.Windows.Forms.Padding(0);
            this.labeldzrlogin.Name = "labeldzrlogin";
            this.labeldzrlogin.Size = new System.Drawing.Size(100, 18);
            this.labeldzrlogin.TabIndex = 15;
            this.labeldzrlogin.Text = "电子人号登录";
            this.labeldzrlogin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labeldzrlogin.MouseClick += new System.Windows.Forms.MouseEventHandler(this.labeldzrlogion_MouseClick);
            this.labeldzrlogin.MouseEnter += new System.EventHandler(this.labeldzrlogin_MouseEnter);
            this.labeldzrlogin.MouseLeave += new System.EventHandler(this.labeldzrlogin_MouseLeave);
            // 
            // countryCombox1
            // 
            this.countryCombox1.BackColor = System.Drawing.Color.White;
            this.countryCombox1.Location = new System.Drawing.Point(30, 182);
            this.countryCombox1.Margin = new System.Windows.Forms.Padding(0);
            this.countryCombox1.Name = "countryCombox1";
            this.countryCombox1.Size = new System.Drawing.Size(98, 40);
            this.countryCombox1.TabIndex = 39;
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
            // phoneInputForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(372, 373);
            this.Controls.Add(this.textBox7);
            this.Controls.Add(this.countryCombox1);
            this.Controls.Add(this.buttonlogin);
            this.Controls.Add(this.panelpasswordinput);
            this.Controls.Add(this.panelphone);
            this.Controls.Add(this.labelauto);
            this.Controls.Add(this.pictureBoxauto);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.labelzhanghao);
            this.Controls.Add(this.labelsaoma);
            this.Controls.Add(this.pictureBoxsplit);
            this.Controls.Add(this.pictureBoxClose);
            this.Controls.Add(this.labelregister);
            this.Controls.Add(this.pictureBoxshusplit);
            this.Controls.Add(this.labeldzrlogin);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "phoneInputForm";
            this.Text = "电子人";
            this.Load += new System.EventHandler(this.phoneInputForm_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.phoneInputForm_MouseDown);
            this.panelpasswordinput.ResumeLayout(false);
            this.panelpasswordinput.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCapsLock)).EndInit();
            this.panelphone.ResumeLayout(false);
            this.panelphone.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxauto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxshusplit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelregister;
        private System.Windows.Forms.PictureBox pictureBoxshusplit;
        private System.Windows.Forms.Label labeldzrlogin;
        private System.Windows.Forms.Label labelzhanghao;
        private System.Windows.Forms.Label labelsaoma;
        private System.Windows.Forms.PictureBox pictureBoxClose;
        private System.Windows.Forms.PictureBox pictureBoxsplit;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBoxauto;
        private System.Windows.Forms.Label labelauto;
        private System.Windows.Forms.Panel panelphone;
        private System.Windows.Forms.Panel panelpasswordinput;
        private System.Windows.Forms.TextBox textaccountinput;
        private System.Windows.Forms.TextBox textpasswordinput;
        private solnotra.CustomControl.ButtonEx buttonlogin;
        private solnotra.CustomControl.CountryCombox countryCombox1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.PictureBox pictureBoxCapsLock;
        private System.Windows.Forms.TextBox textBox7;
        private System.Windows.Forms.Timer timer2;
    }
}
