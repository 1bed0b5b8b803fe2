namespace solnotra
{
    partial class Register4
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Register4));
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.textBox8 = new System.Windows.Forms.TextBox();
            this.textBox7 = new System.Windows.Forms.TextBox();
            this.pictureBoxdenglu = new System.Windows.Forms.PictureBox();
            this.buttonlogin = new solnotra.CustomControl.ButtonEx();
            this.labelsend = new System.Windows.Forms.Label();
            this.panelsend = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBoxCapsLock1 = new System.Windows.Forms.PictureBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pictureBoxCapsLock2 = new System.Windows.Forms.PictureBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.panelVerificationCode = new System.Windows.Forms.Panel();
            this.textVerificationCode = new System.Windows.Forms.TextBox();
            this.pictureBoxClose = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxdenglu)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCapsLock1)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCapsLock2)).BeginInit();
            this.panelVerificationCode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            this.SuspendLayout();
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // textBox8
            // 
            this.textBox8.Location = new System.Drawing.Point(260, 89);
            this.textBox8.Name = "textBox8";
            this.textBox8.Size = new System.Drawing.Size(100, 21);
            this.textBox8.TabIndex = 46;
            // 
            // textBox7
            // 
            this.textBox7.Location = new System.Drawing.Point(260, 66);
            this.textBox7.Name = "textBox7";
            this.textBox7.Size = new System.Drawing.Size(100, 21);
            this.textBox7.TabIndex = 46;
            // 
            // pictureBoxdenglu
            // 
            this.pictureBoxdenglu.Image = global::solnotra.Properties.Resources.san_ge_dian;
            this.pictureBoxdenglu.Location = new System.Drawing.Point(154, 90);
            this.pictureBoxdenglu.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxdenglu.Name = "pictureBoxdenglu";
            this.pictureBoxdenglu.Size = new System.Drawing.Size(60, 16);
            this.pictureBoxdenglu.TabIndex = 45;
            this.pictureBoxdenglu.TabStop = false;
            // 
            // buttonlogin
            // 
            this.buttonlogin.BaseColor = System.Drawing.Color.LightSeaGreen;
            this.buttonlogin.Content = "注    册";
            this.buttonlogin.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.buttonlogin.ForeColor = System.Drawing.Color.White;
            this.buttonlogin.Location = new System.Drawing.Point(30, 293);
            this.buttonlogin.Margin = new System.Windows.Forms.Padding(0);
            this.buttonlogin.Name = "buttonlogin";
            this.buttonlogin.Size = new System.Drawing.Size(312, 38);
            this.buttonlogin.TabIndex = 44;
            this.buttonlogin.Text = "customControl11";
            this.buttonlogin.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonlogin_MouseDown);
            this.buttonlogin.MouseEnter += new System.EventHandler(this.buttonlogin_MouseEnter);
            this.buttonlogin.MouseLeave += new System.EventHandler(this.buttonlogin_MouseLeave);
            this.buttonlogin.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonlogin_MouseUp);
            // 
            // labelsend
            // 
            this.labelsend.BackColor = System.Drawing.Color.Transparent;
            this.labelsend.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelsend.ForeColor = System.Drawing.Color.White;
            this.labelsend.Location = new System.Drawing.Point(270, 90);
            this.labelsend.Margin = new System.Windows.Forms.Padding(0);
            this.labelsend.Name = "labelsend";
            this.labelsend.Size = new System.Drawing.Size(60, 20);
            this.labelsend.TabIndex = 0;
            this.labelsend.Text = "10S";
            this.labelsend.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelsend.MouseEnter += new System.EventHandler(this.panelsend_MouseEnter);
            this.labelsend.MouseLeave += new System.EventHandler(this.panelsend_MouseLeave);
            // 
            // panelsend
            // 
            this.panelsend.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelsend.BackgroundImage")));
            this.panelsend.Location = new System.Drawing.Point(262, 119);
            this.panelsend.Margin = new System.Windows.Forms.Padding(0);
            this.panelsend.Name = "panelsend";
            this.panelsend.Size = new System.Drawing.Size(80, 40);
            this.panelsend.TabIndex = 43;
            this.panelsend.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelsend_MouseDown);
            this.panelsend.MouseEnter += new System.EventHandler(this.panelsend_MouseEnter);
            this.panelsend.MouseLeave += new System.EventHandler(this.panelsend_MouseLeave);
            this.panelsend.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelsend_MouseUp);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Gainsboro;
            this.panel1.Controls.Add(this.pictureBoxCapsLock1);
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Location = new System.Drawing.Point(30, 164);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(312, 40);
            this.panel1.TabIndex = 40;
            this.panel1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBox1_MouseClick);
            this.panel1.MouseLeave += new System.EventHandler(this.textBox1_MouseLeave);
            // 
            // pictureBoxCapsLock1
            // 
            this.pictureBoxCapsLock1.Image = global::solnotra.Properties.Resources.da_xie_icon;
            this.pictureBoxCapsLock1.Location = new System.Drawing.Point(279, 7);
            this.pictureBoxCapsLock1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxCapsLock1.Name = "pictureBoxCapsLock1";
            this.pictureBoxCapsLock1.Size = new System.Drawing.Size(26, 26);
            this.pictureBoxCapsLock1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxCapsLock1.TabIndex = 48;
            this.pictureBoxCapsLock1.TabStop = false;
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.Gainsboro;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.textBox1.Location = new System.Drawing.Point(12, 11);
            this.textBox1.Margin = new System.Windows.Forms.Padding(0);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(260, 18);
            this.textBox1.TabIndex = 0;
            this.textBox1.Text = "请输入密码";
            this.textBox1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBox1_MouseClick);
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            this.textBox1.MouseEnter += new System.EventHandler(this.textBox1_MouseEnter);
            this.textBox1.MouseLeave += new System.EventHandler(this.textBox1_MouseLeave);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Gainsboro;
            this.panel2.Controls.Add(this.pictureBoxCapsLock2);
            this.panel2.Controls.Add(this.textBox2);
            this.panel2.Location = new System.Drawing.Point(30, 209);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(312, 40);
            this.panel2.TabIndex = 40;
            this.panel2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBox2_MouseClick);
            this.panel2.MouseEnter += new System.EventHandler(this.textBox2_MouseEnter);
            this.panel2.MouseLeave += new System.EventHandler(this.textBox2_MouseLeave);
            // 
            // pictureBoxCapsLock2
            // 
            this.pictureBoxCapsLock2.Image = global::solnotra.Properties.Resources.da_xie_icon;
            this.pictureBoxCapsLock2.Location = new System.Drawing.Point(279, 7);
            this.pictureBoxCapsLock2.Name = "pictureBoxCapsLock2";
            this.pictureBoxCapsLock2.Size = new System.Drawing.Size(26, 26);
            this.pictureBoxCapsLock2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxCapsLock2.TabIndex = 48;
            this.pictureBoxCapsLock2.TabStop = false;
            // 
            // textBox2
            // 
            this.textBox2.BackColor = System.Drawing.Color.Gainsboro;
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox2.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.textBox2.Location = new System.Drawing.Point(12, 11);
            this.textBox2.Margin = new System.Windows.Forms.Padding(0);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(260, 18);
            this.textBox2.TabIndex = 0;
            this.textBox2.Text = "请再次确认密码";
            this.textBox2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBox2_MouseClick);
            this.textBox2.TextChanged += new System.EventHandler(this.textBox2_TextChanged);
            this.textBox2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox2_KeyDown);
            this.textBox2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox2_KeyPress);
            this.textBox2.MouseEnter += new System.EventHandler(this.textBox2_MouseEnter);
            this.textBox2.MouseLeave += new System.EventHandler(this.textBox2_MouseLeave);
            // 
            // panelVerificationCode
            // 
            this.panelVerificationCode.BackColor = System.Drawing.Color.Gainsboro;
            this.panelVerificationCode.Controls.Add(this.textVerificationCode);
            this.panelVerificationCode.Location = new System.Drawing.Point(30, 119);
            this.panelVerificationCode.Margin = new System.Windows.Forms.Padding(0);
            this.panelVerificationCode.Name = "panelVerificationCode";
            this.panelVerificationCode.Size = new System.Drawing.Size(227, 40);
            this.panelVerificationCode.TabIndex = 39;
            // 
            // textVerificationCode
            // 
            this.textVerificationCode.BackColor = System.Drawing.Color.Gainsboro;
            this.textVerificationCode.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textVerificationCode.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.textVerificationCode.Location = new System.Drawing.Point(12, 11);
            this.textVerificationCode.Margin = new System.Windows.Forms.Padding(0);
            this.textVerificationCode.Name = "textVerificationCode";
            this.textVerificationCode.Size = new System.Drawing.Size(118, 18);
            this.textVerificationCode.TabIndex = 0;
            this.textVerificationCode.Text = "请输入验证码";
            this.textVerificationCode.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textVerificationCode_MouseClick);
            this.textVerificationCode.TextChanged += new System.EventHandler(this.textVerificationCode_TextChanged);
            this.textVerificationCode.MouseEnter += new System.EventHandler(this.textVerificationCode_MouseEnter);
            this.textVerificationCode.MouseLeave += new System.EventHandler(this.textVerificationCode_MouseLeave);
            // 
            // pictureBoxClose
            // 
            this.pictureBoxClose.Image = global::solnotra.Properties.Resources.guan_bi_4;
            this.pictureBoxClose.Location = new System.Drawing.Point(336, 0);
            this.pictureBoxClose.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxClose.Name = "pictureBoxClose";
            this.pictureBoxClose.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxClose.TabIndex = 30;
            this.pictureBoxClose.TabStop = false;
            this.pictureBoxClose.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBoxClose_MouseClick);
            this.pictureBoxClose.MouseEnter += new System.EventHandler(this.pictureBoxClose_MouseEnter);
            this.pictureBoxClose.MouseLeave += new System.EventHandler(this.pictureBoxClose_MouseLeave);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.label1.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label1.Location = new System.Drawing.Point(0, 44);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(372, 25);
            this.label1.TabIndex = 1;
            this.label1.Text = "注   册";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Register4
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(372, 373);
            this.Controls.Add(this.textBox8);
            this.Controls.Add(this.textBox7);
            this.Controls.Add(this.pictureBoxdenglu);
            this.Controls.Add(this.buttonlogin);
            this.Controls.Add(this.labelsend);
            this.Controls.Add(this.panelsend);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panelVerificationCode);
            this.Controls.Add(this.pictureBoxClose);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Register4";
            this.Text = "电子人注册";
            this.Load += new System.EventHandler(this.Register1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxdenglu)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCapsLock1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCapsLock2)).EndInit();
            this.panelVerificationCode.ResumeLayout(false);
            this.panelVerificationCode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBoxClose;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Panel panelVerificationCode;
        private System.Windows.Forms.TextBox textVerificationCode;
        private System.Windows.Forms.Panel panelsend;
        private System.Windows.Forms.Label labelsend;
        private solnotra.CustomControl.ButtonEx buttonlogin;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.PictureBox pictureBoxdenglu;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.PictureBox pictureBoxCapsLock2;
        private System.Windows.Forms.TextBox textBox7;
        private System.Windows.Forms.TextBox textBox8;
        private System.Windows.Forms.PictureBox pictureBoxCapsLock1;
    }
}
