namespace solnotra.CustomControl
{
    partial class CompanyPanel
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
            this.phoneCombox1 = new _ChatPanel.PhoneCombox.PhoneCombox();
            this.SuspendLayout();
            // 
            // phoneCombox1
            // 
            this.phoneCombox1.BackColor = System.Drawing.Color.White;
            this.phoneCombox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.phoneCombox1.ForeColor = System.Drawing.Color.DarkOrange;
            this.phoneCombox1.Location = new System.Drawing.Point(0, 0);
            this.phoneCombox1.Margin = new System.Windows.Forms.Padding(0);
            this.phoneCombox1.MaxAreaCode = "+5523";
            this.phoneCombox1.MaxCountryName = "巴基斯坦";
            this.phoneCombox1.MinimumSize = new System.Drawing.Size(70, 20);
            this.phoneCombox1.Name = "phoneCombox1";
            this.phoneCombox1.PanelName = "";
            this.phoneCombox1.ScrollBackColor = System.Drawing.Color.Empty;
            this.phoneCombox1.ScrollSliderDefaultColor = System.Drawing.Color.FromArgb(229, 229, 229);
            this.phoneCombox1.ScrollSliderDownColor = System.Drawing.Color.FromArgb(219, 219, 219);
            this.phoneCombox1.ScrollSliderInColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.phoneCombox1.ShowFuHao = false;
            this.phoneCombox1.ShowVscroll = false;
            this.phoneCombox1.Size = new System.Drawing.Size(100, 250);
            this.phoneCombox1.TabIndex = 0;
            this.phoneCombox1.Text = "phoneCombox1";
            // 
            // CompanyPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(100, 250);
            this.Controls.Add(this.phoneCombox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "CompanyPanel";
            this.Text = "PhonePanel";
            this.Load += new System.EventHandler(this.PhonePanel_Load);
            this.ResumeLayout(false);
        }

        private _ChatPanel.PhoneCombox.PhoneCombox phoneCombox1;
    }
}
