using System;
using System.Drawing;
using System.Windows.Forms;
using CCWin;

namespace solnotra
{
    /// <summary>
    /// 保存文件夹时目标目录已存在的提示框：“是”（覆盖）返回 DialogResult.OK，“否”返回 DialogResult.Cancel。
    /// </summary>
    public class DirectoryExitTiShiKuang : SkinMain
    {
        private Label labeltitle;
        private Button buttonyes;
        private Button buttonno;

        public DirectoryExitTiShiKuang(string directoryname)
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
            labeltitle.Text = "文件夹\"" + directoryname + "\"已存在，是否覆盖?";
            buttonyes = new Button();
            buttonyes.Text = "是";
            buttonyes.Size = new Size(94, 30);
            buttonyes.Location = new Point(140, 100);
            buttonyes.DialogResult = DialogResult.OK;
            buttonno = new Button();
            buttonno.Text = "否";
            buttonno.Size = new Size(94, 30);
            buttonno.Location = new Point(266, 100);
            buttonno.DialogResult = DialogResult.Cancel;
            this.Controls.Add(labeltitle);
            this.Controls.Add(buttonyes);
            this.Controls.Add(buttonno);
            this.AcceptButton = buttonyes;
            this.CancelButton = buttonno;
        }
    }
}
