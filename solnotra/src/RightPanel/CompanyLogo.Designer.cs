using solnotra.Properties;

namespace solnotra.RightPanel
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class CompanyLogo : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictureBox1;

        public CompanyLogo()
        {
            InitializeComponent();
        }


        private void CompanyLogo_Resize(object sender, EventArgs e)
        {
            pictureBox1.Size = new System.Drawing.Size(104, 104);
            pictureBox1.Location =
                new System.Drawing.Point((Width - pictureBox1.Width) / 2, (Height - pictureBox1.Height) / 2);
        }

        private void CompanyLogo_Load(object sender, EventArgs e)
        {
            pictureBox1.Size = new System.Drawing.Size(104, 104);
            pictureBox1.Location =
                new System.Drawing.Point((Width - pictureBox1.Width) / 2, (Height - pictureBox1.Height) / 2);
        }

        private void CompanyLogo_Paint(object sender, PaintEventArgs e)
        {
            pictureBox1.Size = new System.Drawing.Size(104, 104);
            pictureBox1.Location =
                new System.Drawing.Point((Width - pictureBox1.Width) / 2, (Height - pictureBox1.Height) / 2);
        }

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
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::solnotra.Properties.Resources.noresult;
            this.pictureBox1.InitialImage = global::solnotra.Properties.Resources.noresult;
            this.pictureBox1.Location = new System.Drawing.Point(256, 212);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(104, 104);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // CompanyLogo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pictureBox1);
            this.Name = "CompanyLogo";
            this.Size = new System.Drawing.Size(600, 542);
            this.Load += new System.EventHandler(this.CompanyLogo_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CompanyLogo_Paint);
            this.Resize += new System.EventHandler(this.CompanyLogo_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
