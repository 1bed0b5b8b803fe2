namespace solnotra
{
    partial class Register3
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
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBoxClose = new System.Windows.Forms.PictureBox();
            this.countryCombox1 = new solnotra.CustomControl.CountryCombox();
            this.panelphoneAccountinput = new System.Windows.Forms.Panel();
            this.textphoneaccountinput = new System.Windows.Forms.TextBox();
            this.buttonnext = new solnotra.CustomControl.ButtonEx();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            this.panelphoneAccountinput.SuspendLayout();
            this.SuspendLayout();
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
            // 
            // countryCombox1
            // 
            this.countryCombox1.BackColor = System.Drawing.Color.White;
            this.countryCombox1.Location = new System.Drawing.Point(30, 119);
            this.countryCombox1.Margin = new System.Windows.Forms.Padding(0);
            this.countryCombox1.Name = "countryCombox1";
            this.countryCombox1.Size = new System.Drawing.Size(98, 40);
            this.countryCombox1.TabIndex = 39;
            // 
            // panelphoneAccountinput
            // 
            this.panelphoneAccountinput.BackColor = System.Drawing.Color.Gainsboro;
            this.panelphoneAccountinput.Controls.Add(this.textphoneaccountinput);
            this.panelphoneAccountinput.Location = new System.Drawing.Point(133, 119);
            this.panelphoneAccountinput.Margin = new System.Windows.Forms.Padding(0);
            this.panelphoneAccountinput.Name = "panelphoneAccountinput";
            this.panelphoneAccountinput.Size = new System.Drawing.Size(209, 40);
            this.panelphoneAccountinput.TabIndex = 35;
            // 
            // textphoneaccountinput
            // 
            this.textphoneaccountinput.BackColor = System.Drawing.Color.Gainsboro;
            this.textphoneaccountinput.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textphoneaccountinput.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.textphoneaccountinput.ForeColor = System.Drawing.Color.DarkGray;
            this.textphoneaccountinput.Location = new System.Drawing.Point(12, 11);
            this.textphoneaccountinput.Margin = new System.Windows.Forms.Padding(0);
            this.textphoneaccountinput.Name = "textphoneaccountinput";
            this.textphoneaccountinput.Size = new System.Drawing.Size(185, 18);
            this.textphoneaccountinput.TabIndex = 0;
            this.textphoneaccountinput.Text = "请输入手机号";
            this.textphoneaccountinput.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textphoneaccountinput_MouseClick);
            // 
            // buttonnext
            // 
            this.buttonnext.BaseColor = System.Drawing.Color.FromArgb(30, 201, 213);
            this.buttonnext.Content = "下 一 步";
            this.buttonnext.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.buttonnext.ForeColor = System.Drawing.Color.White;
            this.buttonnext.Location = new System.Drawing.Point(30, 293);
            this.buttonnext.Margin = new System.Windows.Forms.Padding(0);
            this.buttonnext.Name = "buttonnext";
            this.buttonnext.Size = new System.Drawing.Size(312, 38);
            this.buttonnext.TabIndex = 44;
            this.buttonnext.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonnext_MouseUp);
            // 
            // Register3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(372, 373);
            this.Controls.Add(this.buttonnext);
            this.Controls.Add(this.panelphoneAccountinput);
            this.Controls.Add(this.countryCombox1);
            this.Controls.Add(this.pictureBoxClose);
            this.Controls.Add(this.label1);
            this.Name = "Register3";
            this.Text = "电子人注册";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).EndInit();
            this.panelphoneAccountinput.ResumeLayout(false);
            this.panelphoneAccountinput.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBoxClose;
        private solnotra.CustomControl.CountryCombox countryCombox1;
        private System.Windows.Forms.Panel panelphoneAccountinput;
        private System.Windows.Forms.TextBox textphoneaccountinput;
        private solnotra.CustomControl.ButtonEx buttonnext;
    }
}
