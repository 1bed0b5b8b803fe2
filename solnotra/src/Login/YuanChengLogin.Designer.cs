namespace solnotra.Login
{
    partial class YuanChengLogin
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

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.panelpasswordinput = new System.Windows.Forms.Panel();
            this.pictureBoxCapsLock = new System.Windows.Forms.PictureBox();
            this.textpasswordinput = new System.Windows.Forms.TextBox();
            this.paneldzrnum = new System.Windows.Forms.Panel();
            this.textaccountinput = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelselectlogintype = new System.Windows.Forms.Label();
            this.panelphone = new System.Windows.Forms.Panel();
            this.textBoxphonenum = new System.Windows.Forms.TextBox();
            this.countryCombox1 = new solnotra.CustomControl.CountryCombox();
            this.buttonlogin = new solnotra.CustomControl.ButtonEx();
            this.textBox7 = new System.Windows.Forms.TextBox();
            this.panelpasswordinput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCapsLock)).BeginInit();
            this.paneldzrnum.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelphone.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(13, 8, 0, 0);
            this.label1.Size = new System.Drawing.Size(375, 30);
            this.label1.TabIndex = 55;
            this.label1.Text = "设备远程调试";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelpasswordinput
            // 
            this.panelpasswordinput.BackColor = System.Drawing.Color.Gainsboro;
            this.panelpasswordinput.Controls.Add(this.pictureBoxCapsLock);
            this.panelpasswordinput.Controls.Add(this.textpasswordinput);
            this.panelpasswordinput.Location = new System.Drawing.Point(63, 149);
            this.panelpasswordinput.Margin = new System.Windows.Forms.Padding(0);
            this.panelpasswordinput.Name = "panelpasswordinput";
            this.panelpasswordinput.Size = new System.Drawing.Size(312, 40);
            this.panelpasswordinput.TabIndex = 43;
            this.panelpasswordinput.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textpasswordinput_MouseClick);
            // 
            // pictureBoxCapsLock
            // 
            this.pictureBoxCapsLock.Image = Properties.Resources.da_xie_icon;
            this.pictureBoxCapsLock.Location = new System.Drawing.Point(279, 7);
            this.pictureBoxCapsLock.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxCapsLock.Name = "pictureBoxCapsLock";
            this.pictureBoxCapsLock.Size = new System.Drawing.Size(26, 26);
            this.pictureBoxCapsLock.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxCapsLock.TabIndex = 50;
            this.pictureBoxCapsLock.TabStop = false;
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
            this.textpasswordinput.TabIndex = 2;
            this.textpasswordinput.Text = "请输入密码";
            this.textpasswordinput.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textpasswordinput_MouseClick);
            this.textpasswordinput.TextChanged += new System.EventHandler(this.textpasswordinput_TextChanged);
            this.textpasswordinput.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textpasswordinput_KeyDown);
            this.textpasswordinput.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textpasswordinput_KeyPress);
            this.textpasswordinput.MouseEnter += new System.EventHandler(this.textpasswordinput_MouseEnter);
            this.textpasswordinput.MouseLeave += new System.EventHandler(this.textpasswordinput_MouseLeave);
            // 
            // paneldzrnum
            // 
            this.paneldzrnum.BackColor = System.Drawing.Color.Gainsboro;
            this.paneldzrnum.Controls.Add(this.textaccountinput);
            this.paneldzrnum.Location = new System.Drawing.Point(63, 104);
            this.paneldzrnum.Margin = new System.Windows.Forms.Padding(0);
            this.paneldzrnum.Name = "paneldzrnum";
            this.paneldzrnum.Size = new System.Drawing.Size(312, 40);
            this.paneldzrnum.TabIndex = 42;
            this.paneldzrnum.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textaccountinput_MouseClick);
            // 
            // textaccountinput
            // 
            this.textaccountinput.BackColor = System.Drawing.Color.Gainsboro;
            this.textaccountinput.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textaccountinput.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.textaccountinput.Location = new System.Drawing.Point(12, 11);
            this.textaccountinput.Margin = new System.Windows.Forms.Padding(0);
            this.textaccountinput.Name = "textaccountinput";
            this.textaccountinput.Size = new System.Drawing.Size(260, 18);
            this.textaccountinput.TabIndex = 1;
            this.textaccountinput.Text = "请输入电子人号";
            this.textaccountinput.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textaccountinput_MouseClick);
            this.textaccountinput.TextChanged += new System.EventHandler(this.textaccountinput_TextChanged);
            this.textaccountinput.MouseEnter += new System.EventHandler(this.textdzraccountinput_MouseEnter);
            this.textaccountinput.MouseLeave += new System.EventHandler(this.textdzraccountinput_MouseLeave);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(439, 30);
            this.panel1.TabIndex = 45;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Properties.Resources.guan_bi_4;
            this.pictureBox1.Location = new System.Drawing.Point(403, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(30, 30);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // labelselectlogintype
            // 
            this.labelselectlogintype.AutoSize = true;
            this.labelselectlogintype.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelselectlogintype.Location = new System.Drawing.Point(283, 268);
            this.labelselectlogintype.Margin = new System.Windows.Forms.Padding(0);
            this.labelselectlogintype.Name = "labelselectlogintype";
            this.labelselectlogintype.Size = new System.Drawing.Size(93, 20);
            this.labelselectlogintype.TabIndex = 46;
            this.labelselectlogintype.Text = "电子人号登录";
            this.labelselectlogintype.MouseClick += new System.Windows.Forms.MouseEventHandler(this.labelselectlogintype_MouseClick);
            this.labelselectlogintype.MouseEnter += new System.EventHandler(this.labelselectlogintype_MouseEnter);
            this.labelselectlogintype.MouseLeave += new System.EventHandler(this.labelselectlogintype_MouseLeave);
            // 
            // panelphone
            // 
            this.panelphone.BackColor = System.Drawing.Color.Gainsboro;
            this.panelphone.Controls.Add(this.textBoxphonenum);
            this.panelphone.Location = new System.Drawing.Point(166, 53);
            this.panelphone.Margin = new System.Windows.Forms.Padding(0);
            this.panelphone.Name = "panelphone";
            this.panelphone.Size = new System.Drawing.Size(209, 40);
            this.panelphone.TabIndex = 48;
            // 
            // textBoxphonenum
            // 
            this.textBoxphonenum.BackColor = System.Drawing.Color.Gainsboro;
            this.textBoxphonenum.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxphonenum.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.textBoxphonenum.Location = new System.Drawing.Point(12, 11);
            this.textBoxphonenum.Margin = new System.Windows.Forms.Padding(0);
            this.textBoxphonenum.Name = "textBoxphonenum";
            this.textBoxphonenum.Size = new System.Drawing.Size(185, 18);
            this.textBoxphonenum.TabIndex = 0;
            this.textBoxphonenum.Text = "请输入手机号";
            this.textBoxphonenum.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxphonenum_MouseClick);
            this.textBoxphonenum.TextChanged += new System.EventHandler(this.textBoxphonenum_TextChanged);
            this.textBoxphonenum.MouseEnter += new System.EventHandler(this.textBoxphonenum_MouseEnter);
            this.textBoxphonenum.MouseLeave += new System.EventHandler(this.textBoxphonenum_MouseLeave);
            // 
            // countryCombox1
            // 
            this.countryCombox1.BackColor = System.Drawing.Color.White;
            this.countryCombox1.Location = new System.Drawing.Point(63, 53);
            this.countryCombox1.Margin = new System.Windows.Forms.Padding(0);
            this.countryCombox1.Name = "countryCombox1";
            this.countryCombox1.Size = new System.Drawing.Size(98, 40);
            this.countryCombox1.TabIndex = 47;
            this.countryCombox1.TabStop = false;
            // 
            // buttonlogin
            // 
            this.buttonlogin.BaseColor = System.Drawing.Color.LightSeaGreen;
            this.buttonlogin.Content = "登    录";
            this.buttonlogin.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.buttonlogin.ForeColor = System.Drawing.Color.White;
            this.buttonlogin.Location = new System.Drawing.Point(63, 215);
            this.buttonlogin.Margin = new System.Windows.Forms.Padding(0);
            this.buttonlogin.Name = "buttonlogin";
            this.buttonlogin.Size = new System.Drawing.Size(312, 38);
            this.buttonlogin.TabIndex = 44;
            this.buttonlogin.Text = "customControl11";
            this.buttonlogin.Paint += new System.Windows.Forms.PaintEventHandler(this.buttonlogin_Paint);
            this.buttonlogin.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonlogin_MouseDown);
            this.buttonlogin.MouseEnter += new System.EventHandler(this.buttonlogin_MouseEnter);
            this.buttonlogin.MouseLeave += new System.EventHandler(this.buttonlogin_MouseLeave);
            this.buttonlogin.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonlogin_MouseUp);
            // 
            // textBox7
            // 
            this.textBox7.Location = new System.Drawing.Point(75, 293);
            this.textBox7.Name = "textBox7";
            this.textBox7.Size = new System.Drawing.Size(100, 21);
            this.textBox7.TabIndex = 49;
            // 
            // YuanChengLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(439, 358);
            this.Controls.Add(this.textBox7);
            this.Controls.Add(this.panelphone);
            this.Controls.Add(this.countryCombox1);
            this.Controls.Add(this.labelselectlogintype);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonlogin);
            this.Controls.Add(this.panelpasswordinput);
            this.Controls.Add(this.paneldzrnum);
            this.Name = "YuanChengLogin";
            this.Text = "YuanChengLogin";
            this.Load += new System.EventHandler(this.YuanChengLogin_Load);
            this.panelpasswordinput.ResumeLayout(false);
            this.panelpasswordinput.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCapsLock)).EndInit();
            this.paneldzrnum.ResumeLayout(false);
            this.paneldzrnum.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelphone.ResumeLayout(false);
            this.panelphone.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelpasswordinput;
        private System.Windows.Forms.TextBox textpasswordinput;
        private System.Windows.Forms.Panel paneldzrnum;
        private System.Windows.Forms.TextBox textaccountinput;
        private solnotra.CustomControl.ButtonEx buttonlogin;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label labelselectlogintype;
        private solnotra.CustomControl.CountryCombox countryCombox1;
        private System.Windows.Forms.Panel panelphone;
        private System.Windows.Forms.TextBox textBoxphonenum;
        private System.Windows.Forms.TextBox textBox7;
        private System.Windows.Forms.PictureBox pictureBoxCapsLock;
    }
}
