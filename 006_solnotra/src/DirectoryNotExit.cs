using System;
using System.Drawing;
using System.Windows.Forms;
using CCWin;

namespace solnotra
{
    /// <summary>
    /// 文件或目录不存在的提示框。Showdownload 为 true 时另有“重新下载”，点它返回 DialogResult.OK。
    /// </summary>
    public class DirectoryNotExit : SkinMain
    {
        private Label labeltitle;
        private Button buttonok;
        private Button buttondownload;
        private bool showdownload;

        public bool Showdownload
        {
            get { return showdownload; }
            set
            {
                showdownload = value;
                buttondownload.Visible = value;
                buttonok.Text = value ? "取消" : "确定";
            }
        }

        public DirectoryNotExit(string tishicontent)
        {
            this.AutoScaleMode = AutoScaleMode.None;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ShowInTaskbar = false;
            this.Size = new Size(500, 166);
            labeltitle = new Label();
            labeltitle.AutoSize = false;
            labeltitle.Location = new Point(20, 30);
            labeltitle.Size = new Size(460, 60);
            labeltitle.TextAlign = ContentAlignment.MiddleCenter;
            labeltitle.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labeltitle.ForeColor = Color.FromArgb(0x99, 0x99, 0x99);
            labeltitle.Text = tishicontent;
            buttondownload = new Button();
            buttondownload.Text = "重新下载";
            buttondownload.Size = new Size(94, 30);
            buttondownload.Location = new Point(140, 100);
            buttondownload.DialogResult = DialogResult.OK;
            buttondownload.Visible = false;
            buttonok = new Button();
            buttonok.Text = "确定";
            buttonok.Size = new Size(94, 30);
            buttonok.Location = new Point(266, 100);
            buttonok.DialogResult = DialogResult.Cancel;
            this.Controls.Add(labeltitle);
            this.Controls.Add(buttondownload);
            this.Controls.Add(buttonok);
            this.CancelButton = buttonok;
        }
    }
}
