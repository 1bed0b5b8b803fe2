using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace UpdateFile
{
    partial class StartForm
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

        private void InitializeComponent()
        {
            this.labeltitle = new System.Windows.Forms.Label();
            this.labelversion = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelstart = new System.Windows.Forms.Label();
            this.pictureBoxclose = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxclose)).BeginInit();
            this.SuspendLayout();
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
            this.labeltitle.Text = "升级完成";
            // 
            // labelversion
            // 
            this.labelversion.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelversion.Location = new System.Drawing.Point(21, 50);
            this.labelversion.Name = "labelversion";
            this.labelversion.Size = new System.Drawing.Size(250, 24);
            this.labelversion.TabIndex = 1;
            this.labelversion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::UpdateFile.Properties.Resources.xian_kuang_an_niu_1;
            this.panel1.Controls.Add(this.labelstart);
            this.panel1.Location = new System.Drawing.Point(21, 216);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(250, 38);
            this.panel1.TabIndex = 2;
            // 
            // labelstart
            // 
            this.labelstart.BackColor = System.Drawing.Color.Transparent;
            this.labelstart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelstart.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelstart.Location = new System.Drawing.Point(0, 0);
            this.labelstart.Margin = new System.Windows.Forms.Padding(0);
            this.labelstart.Name = "labelstart";
            this.labelstart.Size = new System.Drawing.Size(250, 38);
            this.labelstart.TabIndex = 0;
            this.labelstart.Text = "立即启动";
            this.labelstart.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelstart.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelstart_MouseDown);
            this.labelstart.MouseEnter += new System.EventHandler(this.labelstart_MouseEnter);
            this.labelstart.MouseLeave += new System.EventHandler(this.labelstart_MouseLeave);
            this.labelstart.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelstart_MouseUp);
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
            this.pictureBoxclose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxclose_MouseDown);
            this.pictureBoxclose.MouseEnter += new System.EventHandler(this.pictureBoxclose_MouseEnter);
            this.pictureBoxclose.MouseLeave += new System.EventHandler(this.pictureBoxclose_MouseLeave);
            this.pictureBoxclose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxclose_MouseUp);
            // 
            // StartForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(292, 271);
            this.Controls.Add(this.pictureBoxclose);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labelversion);
            this.Controls.Add(this.labeltitle);
            this.Name = "StartForm";
            this.Text = "升级完成";
            this.Load += new System.EventHandler(this.StartForm_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxclose)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label labeltitle;
        private Label labelversion;
        private Panel panel1;
        private Label labelstart;
        private PictureBox pictureBoxclose;
    }
}
