using System;
using System.Drawing;
using System.Windows.Forms;

namespace solnotra
{
    /// <summary>
    /// 企业名片窗口：显示EnterpriseProfile1，它的点击交给打开者后关闭窗口
    /// </summary>
    public class DetailInformation : CCWin.SkinMain
    {
        public delegate void ClickEventHandler(object sender, _CUSTOM_CONTROLS._ChatListBox.ClickItemEventArgs e);
        public event ClickEventHandler ClickDetail;

        public DetailInformation(Func.EnterpriseCard card)
        {
            Construct(new EnterpriseProfile1(card));
        }

        public DetailInformation(_CUSTOM_CONTROLS._ChatListBox.ClickItemEventArgs args)
        {
            Construct(new EnterpriseProfile1(args));
        }

        private void Construct(EnterpriseProfile1 profile)
        {
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.ClientSize = profile.Size;
            profile.Dock = DockStyle.Fill;
            profile.ClickDetail += new EnterpriseProfile1.ClickEventHandler(delegate (object sender, _CUSTOM_CONTROLS._ChatListBox.ClickItemEventArgs e)
            {
                this.Close();
                if (ClickDetail != null)
                {
                    ClickDetail(sender, e);
                }
            });
            this.Controls.Add(profile);
        }
    }
}
