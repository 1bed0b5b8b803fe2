namespace solnotra
{
    partial class RawImageShow2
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RawImageShow2));
            this.btnTs = new CCWin.SkinControl.SkinButton();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnTs
            // 
            this.btnTs.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnTs.BackColor = System.Drawing.Color.Transparent;
            this.btnTs.BaseColor = System.Drawing.Color.FromArgb(20, 20, 20);
            this.btnTs.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnTs.DownBack = ((System.Drawing.Image)(resources.GetObject("btnTs.DownBack")));
            this.btnTs.DrawType = CCWin.SkinControl.DrawStyle.Img;
            this.btnTs.Font = new System.Drawing.Font("微软雅黑", 13F, System.Drawing.FontStyle.Bold);
            this.btnTs.ForeColor = System.Drawing.Color.White;
            this.btnTs.InheritColor = false;
            this.btnTs.Location = new System.Drawing.Point(216, 286);
            this.btnTs.MouseBack = ((System.Drawing.Image)(resources.GetObject("btnTs.MouseBack")));
            this.btnTs.Name = "btnTs";
            this.btnTs.NormlBack = ((System.Drawing.Image)(resources.GetObject("btnTs.NormlBack")));
            this.btnTs.Size = new System.Drawing.Size(107, 44);
            this.btnTs.TabIndex = 2;
            this.btnTs.Text = "100%";
            this.btnTs.UseVisualStyleBackColor = false;
            this.btnTs.Visible = false;
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(194, 99);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(195, 160);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // RawImageShow2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightBlue;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(600, 400);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnTs);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "RawImageShow2";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormMemo";
            this.TransparencyKey = this.BackColor;
            this.LocationChanged += new System.EventHandler(this.RawImageShow2_LocationChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        private CCWin.SkinControl.SkinButton btnTs;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
