namespace solnotra
{
    partial class More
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.labelAbout = new System.Windows.Forms.Label();
            this.labelGeneralSettings = new System.Windows.Forms.Label();
            this.labelAccountSettings = new System.Windows.Forms.Label();
            this.labelmore = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(99, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(439, 358);
            this.panel1.TabIndex = 27;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = solnotra.Properties.Resources.geng_duo_qie_huan_1;
            this.pictureBox2.Location = new System.Drawing.Point(96, 71);
            this.pictureBox2.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(3, 246);
            this.pictureBox2.TabIndex = 11;
            this.pictureBox2.TabStop = false;
            // 
            // labelAbout
            // 
            this.labelAbout.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelAbout.Location = new System.Drawing.Point(13, 164);
            this.labelAbout.Margin = new System.Windows.Forms.Padding(0);
            this.labelAbout.Name = "labelAbout";
            this.labelAbout.Size = new System.Drawing.Size(80, 20);
            this.labelAbout.TabIndex = 5;
            this.labelAbout.Text = "关于电子人";
            this.labelAbout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelAbout.MouseClick += new System.Windows.Forms.MouseEventHandler(this.labelAccountSettings_MouseClick);
            this.labelAbout.MouseEnter += new System.EventHandler(this.labelAccountSettings_MouseEnter);
            this.labelAbout.MouseLeave += new System.EventHandler(this.labelAccountSettings_MouseLeave);
            // 
            // labelGeneralSettings
            // 
            this.labelGeneralSettings.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelGeneralSettings.Location = new System.Drawing.Point(13, 123);
            this.labelGeneralSettings.Margin = new System.Windows.Forms.Padding(0);
            this.labelGeneralSettings.Name = "labelGeneralSettings";
            this.labelGeneralSettings.Size = new System.Drawing.Size(80, 20);
            this.labelGeneralSettings.TabIndex = 3;
            this.labelGeneralSettings.Text = "通用设置";
            this.labelGeneralSettings.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelGeneralSettings.MouseClick += new System.Windows.Forms.MouseEventHandler(this.labelAccountSettings_MouseClick);
            this.labelGeneralSettings.MouseEnter += new System.EventHandler(this.labelAccountSettings_MouseEnter);
            this.labelGeneralSettings.MouseLeave += new System.EventHandler(this.labelAccountSettings_MouseLeave);
            // 
            // labelAccountSettings
            // 
            this.labelAccountSettings.BackColor = System.Drawing.Color.White;
            this.labelAccountSettings.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelAccountSettings.Location = new System.Drawing.Point(13, 82);
            this.labelAccountSettings.Margin = new System.Windows.Forms.Padding(0);
            this.labelAccountSettings.Name = "labelAccountSettings";
            this.labelAccountSettings.Size = new System.Drawing.Size(80, 20);
            this.labelAccountSettings.TabIndex = 2;
            this.labelAccountSettings.Text = "账号设置";
            this.labelAccountSettings.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelAccountSettings.MouseClick += new System.Windows.Forms.MouseEventHandler(this.labelAccountSettings_MouseClick);
            this.labelAccountSettings.MouseEnter += new System.EventHandler(this.labelAccountSettings_MouseEnter);
            this.labelAccountSettings.MouseLeave += new System.EventHandler(this.labelAccountSettings_MouseLeave);
            // 
            // labelmore
            // 
            this.labelmore.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelmore.Location = new System.Drawing.Point(13, 8);
            this.labelmore.Margin = new System.Windows.Forms.Padding(0);
            this.labelmore.Name = "labelmore";
            this.labelmore.Size = new System.Drawing.Size(70, 20);
            this.labelmore.TabIndex = 0;
            this.labelmore.Text = "更多";
            // 
            // More
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(538, 358);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.labelAbout);
            this.Controls.Add(this.labelGeneralSettings);
            this.Controls.Add(this.labelAccountSettings);
            this.Controls.Add(this.labelmore);
            this.Name = "More";
            this.Text = "More";
            this.Load += new System.EventHandler(this.More_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label labelmore;
        private System.Windows.Forms.Label labelAccountSettings;
        private System.Windows.Forms.Label labelGeneralSettings;
        private System.Windows.Forms.Label labelAbout;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Panel panel1;
    }
}
