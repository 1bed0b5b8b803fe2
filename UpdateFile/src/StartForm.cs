/*
 * Shows the upgrade-finished window. The constructor fills in the version line, adds one grey
 * label per update item below it, and keeps the launch path for later. Load applies the text
 * colours, and the start button swaps between three panel backgrounds as the pointer enters,
 * presses and leaves. Releasing the start button launches the stored path if that file exists,
 * then closes the form. Releasing the close image closes the form without launching anything.
 */
using CCWin;
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;

namespace UpdateFile
{
    /// <summary>
    /// 升级完成：显示新版本号和更新项，点击“立即启动”启动升级后的程序
    /// </summary>
    public partial class StartForm : SkinMain
    {
        /// <summary>
        /// Path passed in by the caller and launched by labelstart_MouseUp.
        /// </summary>
        string StartUp = "";
        public StartForm(string version, string[] subitem, string startUp)
        {
            InitializeComponent();
            // SetUIFont must run before the loop, because each item label copies labelversion.Font
            // and so gets the 14-pixel font set there, not the designer's font.
            SetUIFont();
            StartUp = startUp;
            labelversion.Text = "版本 " + version;
            //每个更新项一行
            if (subitem != null)
            {
                for (int i = 0; i < subitem.Length; i++)
                {
                    Label label = new Label();
                    label.AutoSize = false;
                    label.Font = labelversion.Font;
                    // Each channel parses two hex digits, so "77" gives 119 for red, green and
                    // blue alike, a medium grey.
                    label.ForeColor = Color.FromArgb(Convert.ToInt32("77", 16), Convert.ToInt32("77", 16), Convert.ToInt32("77", 16));
                    // Rows are 24 pixels apart and labels are 22 pixels high, leaving a 2-pixel
                    // gap. The fifth item (i = 4) spans y 186 to 208, just above the start panel
                    // at y 216, and the form size is not changed here.
                    label.Location = new Point(21, 90 + i * 24);
                    label.Size = new Size(250, 22);
                    label.Text = subitem[i];
                    this.Controls.Add(label);
                }
            }
        }
        /// <summary>
        /// 设置界面字体
        /// </summary>
        private void SetUIFont()
        {
            // Turning auto-scaling off keeps the designer's layout at fixed pixels, to match the
            // fonts below, which are sized in pixels rather than points.
            this.AutoScaleMode = AutoScaleMode.None;
            this.labeltitle.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((Byte)(134)));
            this.labelversion.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((Byte)(134)));
            this.labelstart.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((Byte)(134)));
        }

        private void StartForm_Load(object sender, EventArgs e)
        {
            // Colours are set in Load, after the constructor has run, so they replace the designer
            // defaults. The version label and the start label share one colour.
            this.labeltitle.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16));
            this.labelversion.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            this.labelstart.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
        }

        private void labelstart_MouseEnter(object sender, EventArgs e)
        {
            panel1.BackgroundImage = Properties.Resources.xian_kuang_an_niu_2;
        }

        private void labelstart_MouseLeave(object sender, EventArgs e)
        {
            panel1.BackgroundImage = Properties.Resources.xian_kuang_an_niu_1;
        }

        private void labelstart_MouseDown(object sender, MouseEventArgs e)
        {
            panel1.BackgroundImage = Properties.Resources.xian_kuang_an_niu_3;
        }

        /// <summary>
        /// 启动升级后的程序并关闭
        /// </summary>
        private void labelstart_MouseUp(object sender, MouseEventArgs e)
        {
            panel1.BackgroundImage = Properties.Resources.xian_kuang_an_niu_1;
            // If the path does not name an existing file, nothing is launched, but the form still
            // closes below.
            if (File.Exists(StartUp))
            {
                Process.Start(StartUp);
            }
            this.Close();
        }

        private void pictureBoxclose_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBoxclose.Image = Properties.Resources.guan_bi_5;
        }
        private void pictureBoxclose_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBoxclose.Image = Properties.Resources.guan_bi_4;
        }
        private void pictureBoxclose_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBoxclose.Image = Properties.Resources.guan_bi_6;
        }
        private void pictureBoxclose_MouseUp(object sender, MouseEventArgs e)
        {
            // Closing here skips the launch that labelstart_MouseUp performs.
            this.Close();
        }
    }
}
