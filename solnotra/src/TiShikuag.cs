/*
 * Shows a small borderless dark box with one centred line of white text, set through SetTitle. A
 * timer started on Load fires once after 2000 ms and closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CCWin;

namespace solnotra
{
    /// <summary>
    /// 提示框:一行提示文字,不带按钮,显示2秒后自行关闭
    /// </summary>
    public class TiShikuag : SkinMain
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labeltitle;
        private System.Windows.Forms.Timer timerclose;

        public TiShikuag()
        {
            InitializeComponent();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            // The font size is in pixels and AutoScaleMode is None, so the 14-pixel text stays
            // matched to the fixed 186x34 box whatever the display scaling.
            labeltitle.Font = new System.Drawing.Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            this.ShowInTaskbar = false;
        }

        /// <summary>
        /// 提示内容
        /// </summary>
        public void SetTitle(string title)
        {
            labeltitle.Text = title;
        }

        /// <summary>
        /// 显示时不抢走输入焦点
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        private void TiShikuag_Load(object sender, EventArgs e)
        {
            // The countdown starts when the form loads, not when it is constructed, so the full
            // two seconds are spent on screen.
            timerclose.Start();
        }

        private void timerclose_Tick(object sender, EventArgs e)
        {
            // Stopped before closing so that no second Tick arrives.
            timerclose.Stop();
            this.Close();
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
            this.components = new System.ComponentModel.Container();
            this.labeltitle = new System.Windows.Forms.Label();
            this.timerclose = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // labeltitle
            // 
            this.labeltitle.BackColor = System.Drawing.Color.Transparent;
            this.labeltitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labeltitle.ForeColor = System.Drawing.Color.White;
            this.labeltitle.Location = new System.Drawing.Point(0, 0);
            this.labeltitle.Margin = new System.Windows.Forms.Padding(0);
            this.labeltitle.Name = "labeltitle";
            this.labeltitle.Size = new System.Drawing.Size(186, 34);
            this.labeltitle.TabIndex = 0;
            this.labeltitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timerclose
            // 
            this.timerclose.Interval = 2000;
            this.timerclose.Tick += new System.EventHandler(this.timerclose_Tick);
            // 
            // TiShikuag
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            this.ClientSize = new System.Drawing.Size(186, 34);
            this.Controls.Add(this.labeltitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "TiShikuag";
            this.Text = "TiShikuag";
            this.Load += new System.EventHandler(this.TiShikuag_Load);
            this.ResumeLayout(false);
        }
    }
}
