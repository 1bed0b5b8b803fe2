/*
 * Builds two borderless prompt boxes from one shared layout: a centred message and two label
 * buttons, OK and Cancel, that set DialogResult and close the form. DirectoryNotExit shows a
 * missing-file notice and can turn OK into a re-download choice. DirectoryExitTiShiKuang asks
 * whether to overwrite an existing folder. Callers show either box with ShowDialog and then read
 * DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace solnotra
{
    /// <summary>
    /// 提示框：文件或文件夹不存在。Showdownload时可以选择重新下载（确定返回OK）
    /// </summary>
    public class DirectoryNotExit : CCWin.SkinMain
    {
        private Label labeltitle;
        private Label labelok;
        private Label labelcancel;
        private bool showdownload = false;

        public DirectoryNotExit(string tishicontent)
        {
            TiShiLayout.Build(this, tishicontent, out labeltitle, out labelok, out labelcancel);
            // Assigning the property rather than the field runs the setter, so Cancel is hidden
            // and OK gets its plain text from the start.
            Showdownload = false;
        }

        public bool Showdownload
        {
            get
            {
                return showdownload;
            }
            // True shows Cancel and relabels OK as re-download; false leaves only OK. Either way a
            // click on OK still returns DialogResult.OK.
            set
            {
                showdownload = value;
                labelok.Text = showdownload ? "重新下载" : "确    定";
                labelcancel.Visible = showdownload;
            }
        }
    }

    /// <summary>
    /// 提示框：保存的位置已有同名文件夹，是否覆盖（确定返回OK）
    /// </summary>
    public class DirectoryExitTiShiKuang : CCWin.SkinMain
    {
        private Label labeltitle;
        private Label labelok;
        private Label labelcancel;

        public DirectoryExitTiShiKuang(string directoryname)
        {
            TiShiLayout.Build(this, "“" + directoryname + "”已存在，是否覆盖？", out labeltitle, out labelok, out labelcancel);
        }
    }

    /// <summary>
    /// 两个提示框共用的布局：标题，确定和取消
    /// </summary>
    internal static class TiShiLayout
    {
        /// <summary>
        /// The labels come back through out parameters so each form keeps its own fields, while the
        /// form's Controls owns them. The form is 500 by 166: the 460-wide title starts at x 20,
        /// leaving 20 on each side, and the 30-high buttons at y 127 end at 157.
        /// </summary>
        public static void Build(Form form, string title, out Label labeltitle, out Label labelok, out Label labelcancel)
        {
            form.FormBorderStyle = FormBorderStyle.None;
            form.ShowInTaskbar = false;
            form.BackColor = Color.White;
            form.Size = new Size(500, 166);
            labeltitle = new Label();
            labeltitle.Text = title;
            labeltitle.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labeltitle.ForeColor = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
            labeltitle.TextAlign = ContentAlignment.MiddleCenter;
            labeltitle.Location = new Point(20, 30);
            labeltitle.Size = new Size(460, 70);
            labelok = NewButton("确    定", new Point(131, 127), Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16)), Color.White);
            labelcancel = NewButton("取    消", new Point(275, 127), Color.White, Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16)));
            // DialogResult is set before Close, so a modal ShowDialog returns OK or Cancel as
            // chosen rather than the Cancel that closing alone gives.
            labelok.MouseUp += delegate { form.DialogResult = DialogResult.OK; form.Close(); };
            labelcancel.MouseUp += delegate { form.DialogResult = DialogResult.Cancel; form.Close(); };
            form.Controls.Add(labeltitle);
            form.Controls.Add(labelok);
            form.Controls.Add(labelcancel);
        }

        private static Label NewButton(string text, Point location, Color back, Color fore)
        {
            Label label = new Label();
            label.Text = text;
            label.Font = new Font("微软雅黑", 10F);
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Location = location;
            label.Size = new Size(94, 30);
            label.BackColor = back;
            label.ForeColor = fore;
            label.Cursor = Cursors.Hand;
            return label;
        }
    }
}
