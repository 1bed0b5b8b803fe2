using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace UpdateFile
{
    partial class UpgradeProgress2
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpgradeProgress2));
            this.labelvalue = new System.Windows.Forms.Label();
            this.labeltitle = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelcancel = new System.Windows.Forms.Label();
            this.customProgressBar1 = new UpdateFile.CustomProgressBar();
            this.pictureBoxMin = new System.Windows.Forms.PictureBox();
            this.pictureBoxclose = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxclose)).BeginInit();
            this.SuspendLayout();
            // 
            // labelvalue
            // 
            this.labelvalue.AutoSize = true;
            this.labelvalue.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelvalue.Location = new System.Drawing.Point(131, 109);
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
            this.labeltitle.Size = new System.Drawing.Size(65, 20);
            this.labeltitle.TabIndex = 0;
            this.labeltitle.Text = "正在升级";
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::UpdateFile.Properties.Resources.xian_kuang_an_niu_1;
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
            // customProgressBar1
            // 
            this.customProgressBar1.Location = new System.Drawing.Point(21, 134);
            this.customProgressBar1.Margin = new System.Windows.Forms.Padding(0);
            this.customProgressBar1.Name = "customProgressBar1";
            this.customProgressBar1.Size = new System.Drawing.Size(250, 4);
            this.customProgressBar1.TabIndex = 4;
            // 
            // pictureBoxMin
            // 
            this.pictureBoxMin.Image = global::UpdateFile.Properties.Resources.hei_zui_xiao_hua_1;
            this.pictureBoxMin.Location = new System.Drawing.Point(226, 0);
            this.pictureBoxMin.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxMin.Name = "pictureBoxMin";
            this.pictureBoxMin.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxMin.TabIndex = 3;
            this.pictureBoxMin.TabStop = false;
            this.pictureBoxMin.Visible = false;
            this.pictureBoxMin.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxMin_MouseDown);
            this.pictureBoxMin.MouseEnter += new System.EventHandler(this.pictureBoxMin_MouseEnter);
            this.pictureBoxMin.MouseLeave += new System.EventHandler(this.pictureBoxMin_MouseLeave);
            this.pictureBoxMin.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // pictureBoxclose
            // 
            this.pictureBoxclose.Image = global::UpdateFile.Properties.Resources.guan_bi_4;
            this.pictureBoxclose.Location = new System.Drawing.Point(256, 0);
            this.pictureBoxclose.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxclose.Name = "pictureBoxclose";
            this.pictureBoxclose.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxclose.TabIndex = 3;
            this.pictureBoxclose.TabStop = false;
            this.pictureBoxclose.Visible = false;
            this.pictureBoxclose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxclose_MouseDown);
            this.pictureBoxclose.MouseEnter += new System.EventHandler(this.pictureBoxclose_MouseEnter);
            this.pictureBoxclose.MouseLeave += new System.EventHandler(this.pictureBoxclose_MouseLeave);
            this.pictureBoxclose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxclose_MouseUp);
            // 
            // DownloadProgress2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(292, 271);
            this.Controls.Add(this.customProgressBar1);
            this.Controls.Add(this.pictureBoxclose);
            this.Controls.Add(this.pictureBoxMin);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labelvalue);
            this.Controls.Add(this.labeltitle);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DownloadProgress2";
            this.Text = "正在升级";
            this.Load += new System.EventHandler(this.DownloadProgress2_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxclose)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label labeltitle;
        private Label labelvalue;
        private Panel panel1;
        private Label labelcancel;
        private PictureBox pictureBoxMin;
        private PictureBox pictureBoxclose;
        private CustomProgressBar customProgressBar1;
    }
}
