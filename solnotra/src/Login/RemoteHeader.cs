using System;
using System.Drawing;
using System.Windows.Forms;

namespace solnotra.Login
{
    /// <summary>
    /// Header of the left panel while remote debugging is open: its title and 退出 (leave), which
    /// raises ClickClose with close = true from the control named pictureBoxclose, the name
    /// MainForm.pictureBoxwode_MouseClick takes for a leave.
    /// </summary>
    public class RemoteHeader : UserControl
    {
        public delegate void ClickEventHandler(object sender, bool close, string companyid, string shortcode);
        public event ClickEventHandler ClickClose;

        private Label lbTitle = new Label();
        private Label lbExit = new Label();

        public RemoteHeader()
        {
            BackColor = Color.FromArgb(0xf7, 0xf7, 0xf7);
            Font = new Font("微软雅黑", 10.5F);
            lbTitle.Text = "远程调试";
            lbTitle.Dock = DockStyle.Fill;
            lbTitle.TextAlign = ContentAlignment.MiddleLeft;
            lbTitle.Padding = new Padding(12, 0, 0, 0);
            lbExit.Text = "退出";
            lbExit.Name = "pictureBoxclose";
            lbExit.Dock = DockStyle.Right;
            lbExit.Width = 60;
            lbExit.TextAlign = ContentAlignment.MiddleCenter;
            lbExit.ForeColor = Color.FromArgb(0x1e, 0xc9, 0xd5);
            lbExit.Cursor = Cursors.Hand;
            lbExit.MouseClick += lbExit_MouseClick;
            Controls.Add(lbTitle);
            Controls.Add(lbExit);
        }

        private void lbExit_MouseClick(object sender, MouseEventArgs e)
        {
            ClickClose?.Invoke(lbExit, true, "", "");
        }
    }
}
