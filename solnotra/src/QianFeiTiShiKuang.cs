/*
 * Shows a fixed-size notice window whose title says the account has been stopped for unpaid fees
 * and that clicking refresh after paying restores use. The confirm panel and the label docked over
 * it share one set of mouse handlers. These swap the panel's background image on hover, press and
 * release, and the window closes on release. Load and Resize run the same arithmetic to centre
 * both controls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CCWin;
 
namespace  solnotra
{
    public class QianFeiTiShiKuang : SkinMain
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelok;
        private System.Windows.Forms.Label labelok;
        private System.Windows.Forms.Label labeltitle;

        public QianFeiTiShiKuang()
        {
            InitializeComponent();
            SetUIFont();
            // Each channel is hex 99, which is 153, so the title is drawn in grey
            // RGB(153,153,153).
            labeltitle.ForeColor = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
            this.Size = new Size(500, 166);
            this.ShowInTaskbar = false;
        }
        /// <summary>
        /// Turning off auto scaling keeps the 14-pixel fonts and the fixed layout from being
        /// rescaled.
        /// </summary>
        private void SetUIFont()
        {
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            labeltitle.Font = new System.Drawing.Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labelok.Font = new System.Drawing.Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
        }

        private void CommonTiShiKuang_Load(object sender, System.EventArgs e)
        {
            // Example: Width 500, Height 166 and a 94x30 panel give x = 203 and y = 116; a 385x20
            // title gives x = 57 (integer division) and y = 20 + (166 - 60 - 30 - 20) / 2 = 48.
            panelok.Location = new Point((this.Width - panelok.Width) / 2, this.Height - 20 - panelok.Height);
            labeltitle.Location = new Point((this.Width - labeltitle.Width) / 2, 20 + (this.Height - 60 - panelok.Height - labeltitle.Height) / 2);
        }
        private void labelok_MouseEnter(object sender, System.EventArgs e)
        {
            panelok.BackgroundImage = global::solnotra.Properties.Resources.fa_song_ti_jiao_2;
        }

        private void labelok_MouseLeave(object sender, System.EventArgs e)
        {
            panelok.BackgroundImage = global::solnotra.Properties.Resources.fa_song_ti_jiao_1;
        }

        private void labelok_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            panelok.BackgroundImage = global::solnotra.Properties.Resources.fa_song_ti_jiao_3;
        }

        private void labelok_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The idle image is restored before closing, and the window closes on release rather
            // than on press.
            panelok.BackgroundImage = global::solnotra.Properties.Resources.fa_song_ti_jiao_1;
            this.Close();
        }

        /// <summary>
        /// Repeats the Load layout so the controls stay centred after the window size changes.
        /// </summary>
        private void CommonTiShiKuang_Resize(object sender, System.EventArgs e)
        {
            panelok.Location = new Point((this.Width - panelok.Width) / 2, this.Height - 20 - panelok.Height);
            labeltitle.Location = new Point((this.Width - labeltitle.Width) / 2, 20 + (this.Height - 60 - panelok.Height - labeltitle.Height) / 2);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// panelok and labelok are wired to the same four mouse handlers because the label fills
        /// the panel and would otherwise take its mouse events.
        /// </summary>
        private void InitializeComponent()
        {
            this.labeltitle = new System.Windows.Forms.Label();
            this.panelok = new System.Windows.Forms.Panel();
            this.labelok = new System.Windows.Forms.Label();
            this.panelok.SuspendLayout();
            this.SuspendLayout();
            // 
            // labeltitle
            // 
            this.labeltitle.AutoSize = true;
            this.labeltitle.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeltitle.Location = new System.Drawing.Point(58, 54);
            this.labeltitle.Margin = new System.Windows.Forms.Padding(0);
            this.labeltitle.Name = "labeltitle";
            this.labeltitle.Size = new System.Drawing.Size(385, 20);
            this.labeltitle.TabIndex = 43;
            this.labeltitle.Text = "此账号已欠费停止使用，缴清费用后点击\"刷新\"即可正常使用";
            // 
            // panelok
            // 
            this.panelok.BackgroundImage = global::solnotra.Properties.Resources.fa_song_ti_jiao_1;
            this.panelok.Controls.Add(this.labelok);
            this.panelok.Location = new System.Drawing.Point(131, 127);
            this.panelok.Margin = new System.Windows.Forms.Padding(0);
            this.panelok.Name = "panelok";
            this.panelok.Size = new System.Drawing.Size(94, 30);
            this.panelok.TabIndex = 41;
            this.panelok.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelok_MouseDown);
            this.panelok.MouseEnter += new System.EventHandler(this.labelok_MouseEnter);
            this.panelok.MouseLeave += new System.EventHandler(this.labelok_MouseLeave);
            this.panelok.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelok_MouseUp);
            // 
            // labelok
            // 
            this.labelok.BackColor = System.Drawing.Color.Transparent;
            this.labelok.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelok.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelok.ForeColor = System.Drawing.Color.White;
            this.labelok.Location = new System.Drawing.Point(0, 0);
            this.labelok.Margin = new System.Windows.Forms.Padding(0);
            this.labelok.Name = "labelok";
            this.labelok.Size = new System.Drawing.Size(94, 30);
            this.labelok.TabIndex = 0;
            this.labelok.Text = "确    定";
            this.labelok.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelok.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelok_MouseDown);
            this.labelok.MouseEnter += new System.EventHandler(this.labelok_MouseEnter);
            this.labelok.MouseLeave += new System.EventHandler(this.labelok_MouseLeave);
            this.labelok.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelok_MouseUp);
            // 
            // QianFeiTiShiKuang
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(500, 166);
            this.Controls.Add(this.labeltitle);
            this.Controls.Add(this.panelok);
            this.Name = "QianFeiTiShiKuang";
            this.Text = "CommonTiShiKuang";
            this.Load += new System.EventHandler(this.CommonTiShiKuang_Load);
            this.Resize += new System.EventHandler(this.CommonTiShiKuang_Resize);
            this.panelok.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
