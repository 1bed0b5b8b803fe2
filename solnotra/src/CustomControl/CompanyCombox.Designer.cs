namespace solnotra.CustomControl
{
    partial class CompanyCombox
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
            this.pictureBoxDropDowm = new System.Windows.Forms.PictureBox();
            this.labelAreaCode = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDropDowm)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxDropDowm
            // 
            this.pictureBoxDropDowm.BackColor = System.Drawing.Color.LightGray;
            this.pictureBoxDropDowm.Image = solnotra.Properties.Resources.gai_deng_lu_xia_la_1;
            this.pictureBoxDropDowm.Location = new System.Drawing.Point(212, 0);
            this.pictureBoxDropDowm.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxDropDowm.Name = "pictureBoxDropDowm";
            this.pictureBoxDropDowm.Size = new System.Drawing.Size(38, 40);
            this.pictureBoxDropDowm.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxDropDowm.TabIndex = 29;
            this.pictureBoxDropDowm.TabStop = false;
            this.pictureBoxDropDowm.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelAreaCode_MouseDown);
            this.pictureBoxDropDowm.MouseEnter += new System.EventHandler(this.labelAreaCode_MouseEnter);
            this.pictureBoxDropDowm.MouseLeave += new System.EventHandler(this.labelAreaCode_MouseLeave);
            this.pictureBoxDropDowm.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelAreaCode_MouseUp);
            // 
            // labelAreaCode
            // 
            this.labelAreaCode.BackColor = System.Drawing.Color.LightGray;
            this.labelAreaCode.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelAreaCode.Location = new System.Drawing.Point(0, 0);
            this.labelAreaCode.Margin = new System.Windows.Forms.Padding(0);
            this.labelAreaCode.Name = "labelAreaCode";
            this.labelAreaCode.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.labelAreaCode.Size = new System.Drawing.Size(212, 40);
            this.labelAreaCode.TabIndex = 28;
            this.labelAreaCode.Text = "示例企业名称";
            this.labelAreaCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelAreaCode.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelAreaCode_MouseDown);
            this.labelAreaCode.MouseEnter += new System.EventHandler(this.labelAreaCode_MouseEnter);
            this.labelAreaCode.MouseLeave += new System.EventHandler(this.labelAreaCode_MouseLeave);
            this.labelAreaCode.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelAreaCode_MouseUp);
            // 
            // CompanyCombox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pictureBoxDropDowm);
            this.Controls.Add(this.labelAreaCode);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "CompanyCombox";
            this.Size = new System.Drawing.Size(250, 40);
            this.Load += new System.EventHandler(this.CompanyCombox_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CountryCombox_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDropDowm)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox pictureBoxDropDowm;
        private System.Windows.Forms.Label labelAreaCode;
    }
}
