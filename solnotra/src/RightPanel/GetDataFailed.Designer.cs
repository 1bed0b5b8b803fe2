namespace solnotra.RightPanel
{
    partial class GetDataFailed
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
            this.labeltishi = new System.Windows.Forms.Label();
            this.pictureBoxhuoqu = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxhuoqu)).BeginInit();
            this.SuspendLayout();
            // 
            // labeltishi
            // 
            this.labeltishi.AutoSize = true;
            this.labeltishi.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeltishi.Location = new System.Drawing.Point(143, 267);
            this.labeltishi.Margin = new System.Windows.Forms.Padding(0);
            this.labeltishi.Name = "labeltishi";
            this.labeltishi.Size = new System.Drawing.Size(233, 20);
            this.labeltishi.TabIndex = 10;
            this.labeltishi.Text = "无可见应用，请联系企业管理员授权";
            // 
            // pictureBoxhuoqu
            // 
            this.pictureBoxhuoqu.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxhuoqu.Image = global::solnotra.Properties.Resources.huo_qu_mo_kuai_shi_bai;
            this.pictureBoxhuoqu.Location = new System.Drawing.Point(185, 141);
            this.pictureBoxhuoqu.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxhuoqu.Name = "pictureBoxhuoqu";
            this.pictureBoxhuoqu.Size = new System.Drawing.Size(98, 110);
            this.pictureBoxhuoqu.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxhuoqu.TabIndex = 9;
            this.pictureBoxhuoqu.TabStop = false;
            // 
            // GetDataFailed
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labeltishi);
            this.Controls.Add(this.pictureBoxhuoqu);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "GetDataFailed";
            this.Size = new System.Drawing.Size(600, 542);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.GetDataFailed_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxhuoqu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labeltishi;
        private System.Windows.Forms.PictureBox pictureBoxhuoqu;
    }
}
