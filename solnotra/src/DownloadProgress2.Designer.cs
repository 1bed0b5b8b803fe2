namespace solnotra
{
    partial class DownloadProgress2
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DownloadProgress2));
            this.labelvalue = new System.Windows.Forms.Label();
            this.labeltitle = new System.Windows.Forms.Label();
            this.pictureBoxclose = new System.Windows.Forms.PictureBox();
            this.pictureBoxMin = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelcancel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.customProgressBar1 = new solnotra.CustomControl.CustomProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxclose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMin)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelvalue
            // 
            this.labelvalue.AutoSize = true;
            this.labelvalue.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelvalue.Location = new System.Drawing.Point(120, 109);
            this.labelvalue.Name = "labelvalue";
            this.labelvalue.Size = new System.Drawing.Size(29, 20);
            this.labelvalue.TabIndex = 0;
            this.labelvalue.Text = "0%";
            // 
            // labeltitle
            // 
            this.labeltitle.AutoSize = true;
            this.labeltitle.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeltitle.Location = new System.Drawing.Point(13, 4);
            this.labeltitle.Margin = new System.Windows.Forms.Padding(0);
            this.labeltitle.Name = "labeltitle";
            this.labeltitle.Size = new System.Drawing.Size(79, 20);
            this.labeltitle.TabIndex = 0;
            this.labeltitle.Text = "下载更新包";
            // 
            // pictureBoxclose
            // 
            this.pictureBoxclose.Image = Properties.Resources.guan_bi_4;
            this.pictureBoxclose.Location = new System.Drawing.Point(256, 0);
            this.pictureBoxclose.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxclose.Name = "pictureBoxclose";
            this.pictureBoxclose.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxclose.TabIndex = 3;
            this.pictureBoxclose.TabStop = false;
            this.pictureBoxclose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxclose_MouseDown);
            this.pictureBoxclose.MouseEnter += new System.EventHandler(this.pictureBoxclose_MouseEnter);
            this.pictureBoxclose.MouseLeave += new System.EventHandler(this.pictureBoxclose_MouseLeave);
            this.pictureBoxclose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxclose_MouseUp);
            // 
            // pictureBoxMin
            // 
            this.pictureBoxMin.Image = Properties.Resources.hei_zui_xiao_hua_1;
            this.pictureBoxMin.Location = new System.Drawing.Point(226, 0);
            this.pictureBoxMin.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxMin.Name = "pictureBoxMin";
            this.pictureBoxMin.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxMin.TabIndex = 3;
            this.pictureBoxMin.TabStop = false;
            this.pictureBoxMin.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxMin_MouseDown);
            this.pictureBoxMin.MouseEnter += new System.EventHandler(this.pictureBoxMin_MouseEnter);
            this.pictureBoxMin.MouseLeave += new System.EventHandler(this.pictureBoxMin_MouseLeave);
            this.pictureBoxMin.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = Properties.Resources.xian_kuang_an_niu_1;
            this.panel1.Controls.Add(this.labelcancel);
            this.panel1.Location = new System.Drawing.Point(21, 216);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(250, 38);
            this.panel1.TabIndex = 2;
            // 
            // labelcancel
            // 
            this.labelcancel.BackColor = System.Drawing.Color.Transparent;
            this.labelcancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelcancel.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelcancel.Location = new System.Drawing.Point(0, 0);
            this.labelcancel.Margin = new System.Windows.Forms.Padding(0);
            this.labelcancel.Name = "labelcancel";
            this.labelcancel.Size = new System.Drawing.Size(250, 38);
            this.labelcancel.TabIndex = 0;
            this.labelcancel.Text = "取    消";
            this.labelcancel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelcancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelcancel_MouseDown);
            this.labelcancel.MouseEnter += new System.EventHandler(this.label2_MouseEnter);
            this.labelcancel.MouseLeave += new System.EventHandler(this.labelcancel_MouseLeave);
            this.labelcancel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelcancel_MouseUp);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.label1.Location = new System.Drawing.Point(86, 90);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(121, 20);
            this.label1.TabIndex = 5;
            this.label1.Text = "安装包下载已完成";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.label2.Location = new System.Drawing.Point(75, 155);
            this.label2.Margin = new System.Windows.Forms.Padding(0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(149, 20);
            this.label2.TabIndex = 5;
            this.label2.Text = "是否关闭软件进行安装";
            // 
            // customProgressBar1
            // 
            this.customProgressBar1.Location = new System.Drawing.Point(21, 134);
            this.customProgressBar1.Margin = new System.Windows.Forms.Padding(0);
            this.customProgressBar1.Name = "customProgressBar1";
            this.customProgressBar1.Size = new System.Drawing.Size(250, 4);
            this.customProgressBar1.TabIndex = 1;
            // 
            // DownloadProgress2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(292, 271);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBoxclose);
            this.Controls.Add(this.pictureBoxMin);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.customProgressBar1);
            this.Controls.Add(this.labelvalue);
            this.Controls.Add(this.labeltitle);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DownloadProgress2";
            this.Text = "正在下载";
            this.Load += new System.EventHandler(this.DownloadProgress2_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxclose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMin)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labeltitle;
        private System.Windows.Forms.Label labelvalue;
        private solnotra.CustomControl.CustomProgressBar customProgressBar1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelcancel;
        private System.Windows.Forms.PictureBox pictureBoxMin;
        private System.Windows.Forms.PictureBox pictureBoxclose;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
    }
}
