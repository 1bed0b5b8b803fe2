namespace solnotra.Login
{
    partial class yuanchenglogin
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
            this.panelpasswordinput = new System.Windows.Forms.Panel();
            this.textpasswordinput = new System.Windows.Forms.TextBox();
            this.panelaccout = new System.Windows.Forms.Panel();
            this.textaccountinput = new System.Windows.Forms.TextBox();
            this.panelyuancheng = new System.Windows.Forms.Panel();
            this.pictureBoxclose = new System.Windows.Forms.PictureBox();
            this.labelyuancheng = new System.Windows.Forms.Label();
            this.pictureBoxyuancheng = new System.Windows.Forms.PictureBox();
            this.buttonlogin = new solnotra.CustomControl.ButtonEx();
            this.panelpasswordinput.SuspendLayout();
            this.panelaccout.SuspendLayout();
            this.panelyuancheng.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxclose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxyuancheng)).BeginInit();
            this.SuspendLayout();
            // 
            // panelpasswordinput
            // 
            this.panelpasswordinput.BackColor = System.Drawing.Color.Gainsboro;
            this.panelpasswordinput.Controls.Add(this.textpasswordinput);
            this.panelpasswordinput.Location = new System.Drawing.Point(13, 81);
            this.panelpasswordinput.Margin = new System.Windows.Forms.Padding(0);
            this.panelpasswordinput.Name = "panelpasswordinput";
            this.panelpasswordinput.Size = new System.Drawing.Size(254, 40);
            this.panelpasswordinput.TabIndex = 44;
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
            this.textpasswordinput.Size = new System.Drawing.Size(230, 18);
            this.textpasswordinput.TabIndex = 0;
            this.textpasswordinput.Text = "请输入云企业密码";
            this.textpasswordinput.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textpasswordinput_MouseClick);
            this.textpasswordinput.TextChanged += new System.EventHandler(this.textpasswordinput_TextChanged);
            this.textpasswordinput.MouseEnter += new System.EventHandler(this.textpasswordinput_MouseEnter);
            this.textpasswordinput.MouseLeave += new System.EventHandler(this.textpasswordinput_MouseLeave);
            // 
            // panelaccout
            // 
            this.panelaccout.BackColor = System.Drawing.Color.Gainsboro;
            this.panelaccout.Controls.Add(this.textaccountinput);
            this.panelaccout.Location = new System.Drawing.Point(13, 36);
            this.panelaccout.Margin = new System.Windows.Forms.Padding(0);
            this.panelaccout.Name = "panelaccout";
            this.panelaccout.Size = new System.Drawing.Size(254, 40);
            this.panelaccout.TabIndex = 43;
            this.panelaccout.MouseEnter += new System.EventHandler(this.textaccountinput_MouseEnter);
            this.panelaccout.MouseLeave += new System.EventHandler(this.textaccountinput_MouseLeave);
            // 
            // textaccountinput
            // 
            this.textaccountinput.BackColor = System.Drawing.Color.Gainsboro;
            this.textaccountinput.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textaccountinput.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.textaccountinput.Location = new System.Drawing.Point(12, 11);
            this.textaccountinput.Margin = new System.Windows.Forms.Padding(0);
            this.textaccountinput.Name = "textaccountinput";
            this.textaccountinput.Size = new System.Drawing.Size(230, 18);
            this.textaccountinput.TabIndex = 0;
            this.textaccountinput.Text = "请输入云企业账号";
            this.textaccountinput.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textaccountinput_MouseClick);
            this.textaccountinput.TextChanged += new System.EventHandler(this.textaccountinput_TextChanged);
            this.textaccountinput.MouseEnter += new System.EventHandler(this.textaccountinput_MouseEnter);
            this.textaccountinput.MouseLeave += new System.EventHandler(this.textaccountinput_MouseLeave);
            // 
            // panelyuancheng
            // 
            this.panelyuancheng.BackColor = System.Drawing.Color.Transparent;
            this.panelyuancheng.Controls.Add(this.pictureBoxclose);
            this.panelyuancheng.Controls.Add(this.labelyuancheng);
            this.panelyuancheng.Controls.Add(this.pictureBoxyuancheng);
            this.panelyuancheng.Location = new System.Drawing.Point(0, 0);
            this.panelyuancheng.Margin = new System.Windows.Forms.Padding(0);
            this.panelyuancheng.Name = "panelyuancheng";
            this.panelyuancheng.Size = new System.Drawing.Size(280, 36);
            this.panelyuancheng.TabIndex = 45;
            // 
            // pictureBoxclose
            // 
            this.pictureBoxclose.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pictureBoxclose.Image = global::solnotra.Properties.Resources.guan_bi_4;
            this.pictureBoxclose.Location = new System.Drawing.Point(244, 3);
            this.pictureBoxclose.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxclose.Name = "pictureBoxclose";
            this.pictureBoxclose.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxclose.TabIndex = 2;
            this.pictureBoxclose.TabStop = false;
            this.pictureBoxclose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxclose_MouseDown);
            this.pictureBoxclose.MouseEnter += new System.EventHandler(this.pictureBoxclose_MouseEnter);
            this.pictureBoxclose.MouseLeave += new System.EventHandler(this.pictureBoxclose_MouseLeave);
            this.pictureBoxclose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxclose_MouseUp);
            // 
            // labelyuancheng
            // 
            this.labelyuancheng.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelyuancheng.BackColor = System.Drawing.Color.Transparent;
            this.labelyuancheng.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelyuancheng.Location = new System.Drawing.Point(101, 0);
            this.labelyuancheng.Margin = new System.Windows.Forms.Padding(0);
            this.labelyuancheng.Name = "labelyuancheng";
            this.labelyuancheng.Size = new System.Drawing.Size(70, 36);
            this.labelyuancheng.TabIndex = 1;
            this.labelyuancheng.Text = "远程调试";
            this.labelyuancheng.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBoxyuancheng
            // 
            this.pictureBoxyuancheng.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pictureBoxyuancheng.Image = global::solnotra.Properties.Resources.yuan_cheng_tiao_shi_4;
            this.pictureBoxyuancheng.Location = new System.Drawing.Point(83, 12);
            this.pictureBoxyuancheng.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxyuancheng.Name = "pictureBoxyuancheng";
            this.pictureBoxyuancheng.Size = new System.Drawing.Size(17, 11);
            this.pictureBoxyuancheng.TabIndex = 0;
            this.pictureBoxyuancheng.TabStop = false;
            // 
            // buttonlogin
            // 
            this.buttonlogin.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.buttonlogin.BaseColor = System.Drawing.Color.LightSeaGreen;
            this.buttonlogin.Content = "登    录";
            this.buttonlogin.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.buttonlogin.ForeColor = System.Drawing.Color.White;
            this.buttonlogin.Location = new System.Drawing.Point(13, 147);
            this.buttonlogin.Margin = new System.Windows.Forms.Padding(0);
            this.buttonlogin.Name = "buttonlogin";
            this.buttonlogin.Size = new System.Drawing.Size(254, 38);
            this.buttonlogin.TabIndex = 46;
            this.buttonlogin.Text = "customControl11";
            this.buttonlogin.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonlogin_MouseDown);
            this.buttonlogin.MouseEnter += new System.EventHandler(this.buttonlogin_MouseEnter);
            this.buttonlogin.MouseLeave += new System.EventHandler(this.buttonlogin_MouseLeave);
            this.buttonlogin.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonlogin_MouseUp);
            // 
            // yuanchenglogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.buttonlogin);
            this.Controls.Add(this.panelyuancheng);
            this.Controls.Add(this.panelpasswordinput);
            this.Controls.Add(this.panelaccout);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "yuanchenglogin";
            this.Size = new System.Drawing.Size(280, 220);
            this.Load += new System.EventHandler(this.yuanchenglogin_Load);
            this.Resize += new System.EventHandler(this.yuanchenglogin_Resize);
            this.panelpasswordinput.ResumeLayout(false);
            this.panelpasswordinput.PerformLayout();
            this.panelaccout.ResumeLayout(false);
            this.panelaccout.PerformLayout();
            this.panelyuancheng.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxclose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxyuancheng)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelpasswordinput;
        private System.Windows.Forms.TextBox textpasswordinput;
        private System.Windows.Forms.Panel panelaccout;
        private System.Windows.Forms.TextBox textaccountinput;
        private System.Windows.Forms.Panel panelyuancheng;
        private System.Windows.Forms.PictureBox pictureBoxclose;
        private System.Windows.Forms.Label labelyuancheng;
        private System.Windows.Forms.PictureBox pictureBoxyuancheng;
        private solnotra.CustomControl.ButtonEx buttonlogin;
    }
}
