namespace solnotra
{
    partial class Form2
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
            this.histortMessage1 = new _ChatPanel.HistortMessage();
            this.SuspendLayout();
            // 
            // histortMessage1
            // 
            this.histortMessage1.BackColor = System.Drawing.Color.White;
            this.histortMessage1.ForeColor = System.Drawing.Color.DarkOrange;
            this.histortMessage1.Location = new System.Drawing.Point(28, 12);
            this.histortMessage1.Myname = "*1";
            this.histortMessage1.Name = "histortMessage1";
            this.histortMessage1.Size = new System.Drawing.Size(358, 542);
            this.histortMessage1.TabIndex = 0;
            this.histortMessage1.Text = "histortMessage1";
            this.histortMessage1.YourName = "Alisa";
            // 
            // Form2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(412, 601);
            this.Controls.Add(this.histortMessage1);
            this.Name = "Form2";
            this.Text = "Form2";
            this.Load += new System.EventHandler(this.Form2_Load);
            this.ResumeLayout(false);
        }

        private _ChatPanel.HistortMessage histortMessage1;
    }
}
