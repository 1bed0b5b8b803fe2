/*
 * Shows an enterprise profile card in a fixed tool window sized to the card. When the card raises
 * ClickDetail, the window rewrites the click type, closes itself, then passes the same arguments
 * on through its own ClickDetail.
 */
using System.Windows.Forms;
using _CUSTOM_CONTROLS._ChatListBox;

namespace solnotra
{
    /// <summary>
    /// 企业详情对话框：显示企业资料卡 EnterpriseProfile1，进入企业应用时交给主窗体并关闭
    /// </summary>
    public class DetailInformation : Form
    {
        public delegate void ClickEventHandler(object sender, ClickItemEventArgs e);
        public event ClickEventHandler ClickDetail;

        public DetailInformation(ClickItemEventArgs e) : this(new EnterpriseProfile1(e))
        {
        }

        public DetailInformation(Func.EnterpriseCard e) : this(new EnterpriseProfile1(e))
        {
        }

        private DetailInformation(EnterpriseProfile1 profile)
        {
            this.Text = "企业详情";
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            // ClientSize is copied from the card before Dock is set to Fill, so the window takes
            // the card's own size rather than the card stretching to a default window.
            this.ClientSize = profile.Size;
            profile.Dock = DockStyle.Fill;
            this.Controls.Add(profile);
            profile.ClickDetail += delegate (object sender, ClickItemEventArgs e)
            {
                // 资料卡的进入企业应用（NETCALL）：主窗体在“取消置顶”一支进入企业（放进常用列表并打开它的应用）
                e.Type = ClickType.取消置顶;
                this.Close();
                if (ClickDetail != null)
                {
                    ClickDetail(sender, e);
                }
            };
        }
    }
}
