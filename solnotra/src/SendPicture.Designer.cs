namespace solnotra
{
    partial class SendPicture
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendPicture));
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBoxclose = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.panelchongpai = new System.Windows.Forms.Panel();
            this.labelchongpai = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxclose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.panelchongpai.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            this.label1.Location = new System.Drawing.Point(10, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "发送截图";
            // 
            // pictureBoxclose
            // 
            this.pictureBoxclose.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxclose.Image")));
            this.pictureBoxclose.Location = new System.Drawing.Point(246, 12);
            this.pictureBoxclose.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxclose.Name = "pictureBoxclose";
            this.pictureBoxclose.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxclose.TabIndex = 1;
            this.pictureBoxclose.TabStop = false;
            this.pictureBoxclose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxclose_MouseDown);
            this.pictureBoxclose.MouseEnter += new System.EventHandler(this.pictureBoxclose_MouseEnter);
            this.pictureBoxclose.MouseLeave += new System.EventHandler(this.pictureBoxclose_MouseLeave);
            this.pictureBoxclose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxclose_MouseUp);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Location = new System.Drawing.Point(30, 56);
            this.pictureBox2.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(200, 200);
            this.pictureBox2.TabIndex = 1;
            this.pictureBox2.TabStop = false;
            // 
            // panelchongpai
            // 
            this.panelchongpai.BackColor = System.Drawing.Color.Transparent;
            this.panelchongpai.BackgroundImage = global::solnotra.Properties.Resources.xian_kuang_an_niu_1;
            this.panelchongpai.Controls.Add(this.labelchongpai);
            this.panelchongpai.Location = new System.Drawing.Point(20, 300);
            this.panelchongpai.Margin = new System.Windows.Forms.Padding(0);
            this.panelchongpai.Name = "panelchongpai";
            this.panelchongpai.Size = new System.Drawing.Size(250, 38);
            this.panelchongpai.TabIndex = 5;
            // 
            // labelchongpai
            // 
            this.labelchongpai.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelchongpai.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelchongpai.Location = new System.Drawing.Point(0, 0);
            this.labelchongpai.Margin = new System.Windows.Forms.Padding(0);
            this.labelchongpai.Name = "labelchongpai";
            this.labelchongpai.Size = new System.Drawing.Size(250, 38);
            this.labelchongpai.TabIndex = 0;
            this.labelchongpai.Text = "发  送";
            this.labelchongpai.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelchongpai.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelsend_MouseDown);
            this.labelchongpai.MouseEnter += new System.EventHandler(this.labelsend_MouseEnter);
            this.labelchongpai.MouseLeave += new System.EventHandler(this.labelsend_MouseLeave);
            this.labelchongpai.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelsend_MouseUp);
            // 
            // SendPicture
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(290, 358);
            this.Controls.Add(this.panelchongpai);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBoxclose);
            this.Controls.Add(this.label1);
            this.Name = "SendPicture";
            this.Text = "SendPicture";
            this.Load += new System.EventHandler(this.SendPicture_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxclose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.panelchongpai.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBoxclose;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Panel panelchongpai;
        private System.Windows.Forms.Label labelchongpai;
    }
}
