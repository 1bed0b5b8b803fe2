using System;
using System.Drawing;
using System.Windows.Forms;

namespace solnotra
{
    /// <summary>
    /// 看图窗口（RawImageShow2）底部工具条的底色：一条无边框的深色窗口，由 RawImageShow2 定位并裁出显示区域，
    /// 工具按钮在它上面的 RawImageShow 里。
    /// </summary>
    public class ZhaoPianTool2 : Form
    {
        public ZhaoPianTool2()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.Manual;
            this.ShowInTaskbar = false;
            this.BackColor = Color.FromArgb(0x33, 0x33, 0x33);
            this.Opacity = 0.6;
        }
    }
}
