/*
 * Shows a QR code image and a caption in a borderless window placed at a given screen point. A
 * click on the window, the picture or the caption raises ClickSend with FormVeilClick, leaving the
 * closing to the handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CCWin;
using ThoughtWorks.QRCode.Codec;

namespace solnotra
{
    /// <summary>
    /// 下载手机版：About 的“下载手机版”经主界面打开，在遮罩上显示手机应用下载页的二维码（登录二维码指向的同一应用页）；
    /// 点击后以 FormVeilClick 交给主界面关闭遮罩和本窗口
    /// </summary>
    public class DownPicForm : SkinMain
    {
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);
        public event ClickEventHandler ClickSend;
        private PictureBox pictureBoxcode;
        private Label labeltitle;

        public DownPicForm(Point pos)
        {
            InitializeComponent();
            StartPosition = FormStartPosition.Manual;
            Location = pos;
            ShowInTaskbar = false;
            QRCodeEncoder qrCodeEncoder = new QRCodeEncoder();
            qrCodeEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;
            // Version 7 is 45 modules square; at 4 pixels per module that is 180 pixels, the size
            // of the picture box, and Zoom rescales if the encoder's image differs.
            qrCodeEncoder.QRCodeScale = 4;
            qrCodeEncoder.QRCodeVersion = 7;
            qrCodeEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M;
            pictureBoxcode.Image = qrCodeEncoder.Encode("http://a.app.qq.com/o/simple.jsp?pkgname=com.intelligent.robot");
        }

        private void DownPicForm_MouseClick(object sender, MouseEventArgs e)
        {
            if (ClickSend != null)
            {
                ClickSend(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.FormVeilClick, ""));
            }
        }

        private void InitializeComponent()
        {
            this.pictureBoxcode = new PictureBox();
            this.labeltitle = new Label();
            this.SuspendLayout();
            this.pictureBoxcode.Location = new Point(25, 12);
            this.pictureBoxcode.Size = new Size(180, 180);
            this.pictureBoxcode.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBoxcode.MouseClick += new MouseEventHandler(this.DownPicForm_MouseClick);
            this.labeltitle.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            this.labeltitle.Location = new Point(0, 200);
            this.labeltitle.Size = new Size(231, 22);
            this.labeltitle.Text = "扫码下载手机版";
            this.labeltitle.TextAlign = ContentAlignment.MiddleCenter;
            this.labeltitle.MouseClick += new MouseEventHandler(this.DownPicForm_MouseClick);
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.ClientSize = new Size(231, 230);
            this.Controls.Add(this.labeltitle);
            this.Controls.Add(this.pictureBoxcode);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MouseClick += new MouseEventHandler(this.DownPicForm_MouseClick);
            this.ResumeLayout(false);
        }
    }
}
