namespace solnotra.RemoteDeskTool
{
    partial class RemoteDeskToolTop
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoteDeskToolTop));
            this.pictureBoxhide = new System.Windows.Forms.PictureBox();
            this.pictureBoxend = new System.Windows.Forms.PictureBox();
            this.pictureBoxfullscreen = new System.Windows.Forms.PictureBox();
            this.pictureBoxquality = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxhide)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxend)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxfullscreen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxquality)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxhide
            // 
            this.pictureBoxhide.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxhide.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxhide.Image")));
            this.pictureBoxhide.Location = new System.Drawing.Point(180, 8);
            this.pictureBoxhide.Name = "pictureBoxhide";
            this.pictureBoxhide.Size = new System.Drawing.Size(53, 24);
            this.pictureBoxhide.TabIndex = 7;
            this.pictureBoxhide.TabStop = false;
            this.pictureBoxhide.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxhide_MouseDown);
            this.pictureBoxhide.MouseEnter += new System.EventHandler(this.pictureBoxhide_MouseEnter);
            this.pictureBoxhide.MouseLeave += new System.EventHandler(this.pictureBoxhide_MouseLeave);
            this.pictureBoxhide.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxhide_MouseUp);
            // 
            // pictureBoxend
            // 
            this.pictureBoxend.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxend.Image = solnotra.Properties.Resources.yuan_bian_hong_1;
            this.pictureBoxend.Location = new System.Drawing.Point(110, 8);
            this.pictureBoxend.Name = "pictureBoxend";
            this.pictureBoxend.Size = new System.Drawing.Size(53, 24);
            this.pictureBoxend.TabIndex = 7;
            this.pictureBoxend.TabStop = false;
            this.pictureBoxend.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxend_MouseDown);
            this.pictureBoxend.MouseEnter += new System.EventHandler(this.pictureBoxend_MouseEnter);
            this.pictureBoxend.MouseLeave += new System.EventHandler(this.pictureBoxend_MouseLeave);
            this.pictureBoxend.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxend_MouseUp);
            // 
            // pictureBoxfullscreen
            // 
            this.pictureBoxfullscreen.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxfullscreen.Image = solnotra.Properties.Resources.quan_ping_1;
            this.pictureBoxfullscreen.Location = new System.Drawing.Point(31, 8);
            this.pictureBoxfullscreen.Name = "pictureBoxfullscreen";
            this.pictureBoxfullscreen.Size = new System.Drawing.Size(22, 22);
            this.pictureBoxfullscreen.TabIndex = 7;
            this.pictureBoxfullscreen.TabStop = false;
            this.pictureBoxfullscreen.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxfullscreen_MouseDown);
            this.pictureBoxfullscreen.MouseEnter += new System.EventHandler(this.pictureBoxfullscreen_MouseEnter);
            this.pictureBoxfullscreen.MouseLeave += new System.EventHandler(this.pictureBoxfullscreen_MouseLeave);
            this.pictureBoxfullscreen.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxfullscreen_MouseUp);
            // 
            // pictureBoxquality
            // 
            this.pictureBoxquality.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxquality.Image = solnotra.Properties.Resources.pu_qing_1;
            this.pictureBoxquality.Location = new System.Drawing.Point(66, 8);
            this.pictureBoxquality.Name = "pictureBoxquality";
            this.pictureBoxquality.Size = new System.Drawing.Size(22, 22);
            this.pictureBoxquality.TabIndex = 7;
            this.pictureBoxquality.TabStop = false;
            this.pictureBoxquality.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxquality_MouseDown);
            this.pictureBoxquality.MouseEnter += new System.EventHandler(this.pictureBoxquality_MouseEnter);
            this.pictureBoxquality.MouseLeave += new System.EventHandler(this.pictureBoxquality_MouseLeave);
            this.pictureBoxquality.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxquality_MouseUp);
            // 
            // RemoteDeskToolTop
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(260, 44);
            this.Controls.Add(this.pictureBoxend);
            this.Controls.Add(this.pictureBoxquality);
            this.Controls.Add(this.pictureBoxfullscreen);
            this.Controls.Add(this.pictureBoxhide);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "RemoteDeskToolTop";
            this.Text = "RemoteDeskToolTop";
            this.Resize += new System.EventHandler(this.RemoteDeskToolTop_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxhide)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxend)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxfullscreen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxquality)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox pictureBoxhide;
        private System.Windows.Forms.PictureBox pictureBoxend;
        private System.Windows.Forms.PictureBox pictureBoxfullscreen;
        private System.Windows.Forms.PictureBox pictureBoxquality;
    }
}
