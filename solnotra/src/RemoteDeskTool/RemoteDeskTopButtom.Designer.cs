namespace solnotra.RemoteDeskTool
{
    partial class RemoteDeskTopButtom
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
            this.pictureBoxquality = new System.Windows.Forms.PictureBox();
            this.pictureBoxfullscreen = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxquality)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxfullscreen)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxquality
            // 
            this.pictureBoxquality.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxquality.Location = new System.Drawing.Point(154, 8);
            this.pictureBoxquality.Name = "pictureBoxquality";
            this.pictureBoxquality.Size = new System.Drawing.Size(22, 22);
            this.pictureBoxquality.TabIndex = 11;
            this.pictureBoxquality.TabStop = false;
            this.pictureBoxquality.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxquality_MouseDown);
            this.pictureBoxquality.MouseEnter += new System.EventHandler(this.pictureBoxquality_MouseEnter);
            this.pictureBoxquality.MouseLeave += new System.EventHandler(this.pictureBoxquality_MouseLeave);
            this.pictureBoxquality.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxquality_MouseUp);
            // 
            // pictureBoxfullscreen
            // 
            this.pictureBoxfullscreen.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxfullscreen.Location = new System.Drawing.Point(109, 8);
            this.pictureBoxfullscreen.Name = "pictureBoxfullscreen";
            this.pictureBoxfullscreen.Size = new System.Drawing.Size(22, 22);
            this.pictureBoxfullscreen.TabIndex = 8;
            this.pictureBoxfullscreen.TabStop = false;
            this.pictureBoxfullscreen.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxfullscreen_MouseDown);
            this.pictureBoxfullscreen.MouseEnter += new System.EventHandler(this.pictureBoxfullscreen_MouseEnter);
            this.pictureBoxfullscreen.MouseLeave += new System.EventHandler(this.pictureBoxfullscreen_MouseLeave);
            this.pictureBoxfullscreen.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxfullscreen_MouseUp);
            // 
            // RemoteDeskTopButtom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(260, 44);
            this.Controls.Add(this.pictureBoxquality);
            this.Controls.Add(this.pictureBoxfullscreen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "RemoteDeskTopButtom";
            this.Opacity = 0.5D;
            this.Text = "RemoteDeskTopButtom";
            this.Load += new System.EventHandler(this.RemoteDeskTopButtom_Load);
            this.LocationChanged += new System.EventHandler(this.RemoteDeskTopButtom_LocationChanged);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RemoteDeskTopButtom_MouseMove);
            this.Resize += new System.EventHandler(this.RemoteDeskTopButtom_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxquality)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxfullscreen)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox pictureBoxquality;
        private System.Windows.Forms.PictureBox pictureBoxfullscreen;
    }
}
