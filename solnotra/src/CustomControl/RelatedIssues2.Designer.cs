namespace solnotra.CustomControl
{
    partial class RelatedIssues2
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
            this.labeltitle = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.labeltitle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(223, 362);
            this.panel1.TabIndex = 0;
            // 
            // labeltitle
            // 
            this.labeltitle.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.labeltitle.Location = new System.Drawing.Point(0, 0);
            this.labeltitle.Margin = new System.Windows.Forms.Padding(0);
            this.labeltitle.Name = "labeltitle";
            this.labeltitle.Size = new System.Drawing.Size(223, 36);
            this.labeltitle.TabIndex = 0;
            this.labeltitle.Text = "相关问题";
            this.labeltitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // RelatedIssues2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "RelatedIssues";
            this.Size = new System.Drawing.Size(223, 362);
            this.Load += new System.EventHandler(this.RelatedIssues_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.RelatedIssues_Paint);
            this.Resize += new System.EventHandler(this.RelatedIssues_Resize);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labeltitle;
    }
}
