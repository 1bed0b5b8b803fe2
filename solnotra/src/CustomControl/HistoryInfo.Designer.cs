namespace solnotra.CustomControl
{
    partial class HistoryInfo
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
            this.pictureBoxclose = new System.Windows.Forms.PictureBox();
            this.labeltitle = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxclose)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.pictureBoxclose);
            this.panel1.Controls.Add(this.labeltitle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(223, 362);
            this.panel1.TabIndex = 0;
            // 
            // pictureBoxclose
            // 
            this.pictureBoxclose.Image = global::solnotra.Properties.Resources.qing_chu_1;
            this.pictureBoxclose.Location = new System.Drawing.Point(196, 10);
            this.pictureBoxclose.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxclose.Name = "pictureBoxclose";
            this.pictureBoxclose.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxclose.TabIndex = 3;
            this.pictureBoxclose.TabStop = false;
            this.pictureBoxclose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxclose_MouseDown);
            this.pictureBoxclose.MouseEnter += new System.EventHandler(this.pictureBoxclose_MouseEnter);
            this.pictureBoxclose.MouseLeave += new System.EventHandler(this.pictureBoxclose_MouseLeave);
            this.pictureBoxclose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxclose_MouseUp);
            // 
            // labeltitle
            // 
            this.labeltitle.AutoSize = true;
            this.labeltitle.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.labeltitle.Location = new System.Drawing.Point(13, 10);
            this.labeltitle.Margin = new System.Windows.Forms.Padding(0);
            this.labeltitle.Name = "labeltitle";
            this.labeltitle.Size = new System.Drawing.Size(56, 17);
            this.labeltitle.TabIndex = 2;
            this.labeltitle.Text = "历史记录";
            this.labeltitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labeltitle.Paint += new System.Windows.Forms.PaintEventHandler(this.labeltitle_Paint);
            // 
            // HistoryInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "HistoryInfo";
            this.Size = new System.Drawing.Size(223, 362);
            this.Load += new System.EventHandler(this.HistoryInfo_Load);
            this.Resize += new System.EventHandler(this.HistoryInfo_Resize);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxclose)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBoxclose;
        private System.Windows.Forms.Label labeltitle;
    }
}
