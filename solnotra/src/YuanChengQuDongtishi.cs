using System.Drawing;
using System.Windows.Forms;

namespace solnotra
{
    /// <summary>
    /// Asks before remote debugging installs the virtual network card and virtual serial port
    /// drivers. OK with RemberMyChoice ticked means: don't install and don't ask again.
    /// </summary>
    public class YuanChengQuDongtishi : Form
    {
        private Label lbInfo = new Label();
        private CheckBox cbRember = new CheckBox();
        private Button btOK = new Button();
        private Button btCancel = new Button();

        public YuanChengQuDongtishi()
        {
            Text = "远程调试";
            Font = new Font("微软雅黑", 10.5F);
            BackColor = Color.White;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(380, 160);
            lbInfo.Text = "远程调试需要安装虚拟网卡驱动和虚拟串口驱动，是否现在安装？";
            lbInfo.SetBounds(20, 15, 340, 50);
            cbRember.Text = "不再提示";
            cbRember.SetBounds(20, 75, 200, 25);
            btOK.Text = "确定";
            btOK.DialogResult = DialogResult.OK;
            btOK.SetBounds(170, 115, 90, 30);
            btCancel.Text = "取消";
            btCancel.DialogResult = DialogResult.Cancel;
            btCancel.SetBounds(270, 115, 90, 30);
            Controls.AddRange(new Control[] { lbInfo, cbRember, btOK, btCancel });
            AcceptButton = btOK;
            CancelButton = btCancel;
        }

        public bool RemberMyChoice
        {
            get { return cbRember.Checked; }
        }
    }
}
