namespace solnotra
{
    partial class ListGroupMember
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
            this.customAtControl1 = new _ChatPanel.CustomAtControl.CustomAtControl();
            this.panelNoMenu = new System.Windows.Forms.Panel();
            this.labelnomenu = new System.Windows.Forms.Label();
            this.pictureBoxnomenu = new System.Windows.Forms.PictureBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panelNoMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxnomenu)).BeginInit();
            this.SuspendLayout();
            // 
            // customAtControl1
            // 
            this.customAtControl1.BackColor = System.Drawing.Color.White;
            this.customAtControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customAtControl1.ForeColor = System.Drawing.Color.DarkOrange;
            this.customAtControl1.ItemColor = System.Drawing.Color.Empty;
            this.customAtControl1.ItemMouseOnColor = System.Drawing.Color.FromArgb(206, 243, 246);
            this.customAtControl1.ItemSelectColor = System.Drawing.Color.FromArgb(165, 233, 238);
            this.customAtControl1.Location = new System.Drawing.Point(0, 0);
            this.customAtControl1.Margin = new System.Windows.Forms.Padding(0);
            this.customAtControl1.Name = "customAtControl1";
            this.customAtControl1.ScrollBackColor = System.Drawing.Color.Empty;
            this.customAtControl1.ScrollSliderDefaultColor = System.Drawing.Color.Empty;
            this.customAtControl1.ScrollSliderDownColor = System.Drawing.Color.Empty;
            this.customAtControl1.ScrollSliderInColor = System.Drawing.Color.Gray;
            this.customAtControl1.Size = new System.Drawing.Size(166, 150);
            this.customAtControl1.TabIndex = 0;
            this.customAtControl1.Text = "customAtControl1";
            // 
            // panelNoMenu
            // 
            this.panelNoMenu.Controls.Add(this.labelnomenu);
            this.panelNoMenu.Controls.Add(this.pictureBoxnomenu);
            this.panelNoMenu.Location = new System.Drawing.Point(3, 57);
            this.panelNoMenu.Margin = new System.Windows.Forms.Padding(0);
            this.panelNoMenu.Name = "panelNoMenu";
            this.panelNoMenu.Size = new System.Drawing.Size(160, 36);
            this.panelNoMenu.TabIndex = 13;
            // 
            // labelnomenu
            // 
            this.labelnomenu.AutoSize = true;
            this.labelnomenu.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelnomenu.Location = new System.Drawing.Point(30, 8);
            this.labelnomenu.Margin = new System.Windows.Forms.Padding(0);
            this.labelnomenu.Name = "labelnomenu";
            this.labelnomenu.Size = new System.Drawing.Size(93, 20);
            this.labelnomenu.TabIndex = 1;
            this.labelnomenu.Text = "获取列表失败";
            // 
            // pictureBoxnomenu
            // 
            this.pictureBoxnomenu.Image = Properties.Resources.wu_fa_huo_qu_lie_biao_qi_ye;
            this.pictureBoxnomenu.Location = new System.Drawing.Point(0, 7);
            this.pictureBoxnomenu.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxnomenu.Name = "pictureBoxnomenu";
            this.pictureBoxnomenu.Size = new System.Drawing.Size(24, 24);
            this.pictureBoxnomenu.TabIndex = 0;
            this.pictureBoxnomenu.TabStop = false;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(30, 30);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ListGroupMember
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(166, 150);
            this.Controls.Add(this.panelNoMenu);
            this.Controls.Add(this.customAtControl1);
            this.Name = "ListGroupMember";
            this.Text = "Form3";
            this.Load += new System.EventHandler(this.Form3_Load);
            this.panelNoMenu.ResumeLayout(false);
            this.panelNoMenu.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxnomenu)).EndInit();
            this.ResumeLayout(false);
        }

        private _ChatPanel.CustomAtControl.CustomAtControl customAtControl1;
        private System.Windows.Forms.Panel panelNoMenu;
        private System.Windows.Forms.Label labelnomenu;
        private System.Windows.Forms.PictureBox pictureBoxnomenu;
        private System.Windows.Forms.ImageList imageList1;
    }
}
