/*
 * Shows a fixed-size feedback form with a multiline box. Releasing the mouse on the submit label
 * sends the trimmed text as a submit event through ClickSend and closes the form; empty or
 * whitespace-only text does nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CCWin;

namespace solnotra
{
    /// <summary>
    /// 意见反馈：About 的“意见反馈”经主界面打开；提交时把输入的意见以 submit 交给主界面，然后关闭
    /// </summary>
    public class SubmitOpinions : SkinMain
    {
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);
        public event ClickEventHandler ClickSend;
        private Label labeltitle;
        private TextBox textopinion;
        private Panel panelok;
        private Label labelok;

        public SubmitOpinions()
        {
            InitializeComponent();
            ShowInTaskbar = false;
        }

        private void labelok_MouseUp(object sender, MouseEventArgs e)
        {
            if (textopinion.Text.Trim().Length == 0)
            {
                return;
            }
            if (ClickSend != null)
            {
                ClickSend(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.submit, textopinion.Text.Trim()));
            }
            // Closes the form even when no handler is attached.
            this.Close();
        }

        private void InitializeComponent()
        {
            this.labeltitle = new Label();
            this.textopinion = new TextBox();
            this.panelok = new Panel();
            this.labelok = new Label();
            this.panelok.SuspendLayout();
            this.SuspendLayout();
            this.labeltitle.AutoSize = true;
            this.labeltitle.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            this.labeltitle.Location = new Point(20, 16);
            this.labeltitle.Text = "意见反馈";
            this.textopinion.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            this.textopinion.Location = new Point(20, 48);
            this.textopinion.Multiline = true;
            this.textopinion.Size = new Size(400, 160);
            this.panelok.BackgroundImage = global::solnotra.Properties.Resources.fa_song_ti_jiao_1;
            this.panelok.Controls.Add(this.labelok);
            this.panelok.Location = new Point(173, 226);
            this.panelok.Size = new Size(94, 30);
            this.labelok.BackColor = Color.Transparent;
            this.labelok.Dock = DockStyle.Fill;
            this.labelok.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            this.labelok.ForeColor = Color.White;
            this.labelok.Text = "提交";
            this.labelok.TextAlign = ContentAlignment.MiddleCenter;
            this.labelok.MouseUp += new MouseEventHandler(this.labelok_MouseUp);
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.ClientSize = new Size(440, 276);
            this.Controls.Add(this.panelok);
            this.Controls.Add(this.textopinion);
            this.Controls.Add(this.labeltitle);
            this.Text = "意见反馈";
            this.panelok.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
