using System.Drawing;
using System.Windows.Forms;
using _CustomChatPanel;
using solnotra.Properties;

namespace solnotra.RightPanel
{
	public partial class RobotChat : UserControl
	{
		private void ShowMenuStatus(MenuStatus FirstMenuStatus1, MenuStatus CurrentSecondMenuStatus1)
		{
			panelNoMenu.Visible = true;
			if (FirstMenuStatus1 == MenuStatus.Normal)
			{
				labelnomenu.Visible = false;
				pictureBoxnomenu.Size = new Size(45, 12);
				pictureBoxnomenu.Image = Resources.san_ge_dian;
				pictureBoxnomenu.SizeMode = PictureBoxSizeMode.StretchImage;
				panelNoMenu.Size = new Size(160, 36);
				pictureBoxnomenu.Location = new Point((panelNoMenu.Width - pictureBoxnomenu.Width) / 2, (panelNoMenu.Height - pictureBoxnomenu.Height) / 2);
				int top = (Height - panelhistory.Location.Y - panelhistory.Height - panelNoMenu.Height) / 2;
				panelNoMenu.Location = new Point((_ChatPanel1.Width - panelNoMenu.Width) / 2, panelhistory.Location.Y + panelhistory.Height + top);
			}
			if (FirstMenuStatus1 == MenuStatus.NoResult)
			{
				labelnomenu.Text = "暂无一级菜单信息";
				panelNoMenu.Size = new Size(160, 36);
				labelnomenu.Size = new Size(125, 20);
				pictureBoxnomenu.Size = new Size(24, 24);
				int top2 = (Height - panelhistory.Location.Y - panelhistory.Height - panelNoMenu.Height) / 2;
				panelNoMenu.Location = new Point((_ChatPanel1.Width - panelNoMenu.Width) / 2, panelhistory.Location.Y + panelhistory.Height + top2);
				pictureBoxnomenu.Image = Resources.wu_fa_huo_qu_lie_biao_qi_ye;
				pictureBoxnomenu.Location = new Point(0, (panelNoMenu.Height - pictureBoxnomenu.Height) / 2);
				labelnomenu.Location = new Point(30, (panelNoMenu.Height - labelnomenu.Height) / 2);
				pictureBoxnomenu.Visible = true;
				labelnomenu.Visible = true;
			}
			if (FirstMenuStatus1 == MenuStatus.GetFailed)
			{
				labelnomenu.Text = "获取一级菜单失败";
				panelNoMenu.Size = new Size(160, 36);
				labelnomenu.Size = new Size(125, 20);
				pictureBoxnomenu.Size = new Size(24, 24);
				int top3 = (Height - panelhistory.Location.Y - panelhistory.Height - panelNoMenu.Height) / 2;
				panelNoMenu.Location = new Point((_ChatPanel1.Width - panelNoMenu.Width) / 2, panelhistory.Location.Y + panelhistory.Height + top3);
				pictureBoxnomenu.Image = Resources.wu_fa_huo_qu_lie_biao_qi_ye;
				pictureBoxnomenu.Location = new Point(0, (panelNoMenu.Height - pictureBoxnomenu.Height) / 2);
				labelnomenu.Location = new Point(30, (panelNoMenu.Height - labelnomenu.Height) / 2);
				pictureBoxnomenu.Visible = true;
				labelnomenu.Visible = true;
				panelNoMenu.Visible = true;
			}
			if (FirstMenuStatus1 == MenuStatus.Normal)
			{
				if (CurrentSecondMenuStatus1 == MenuStatus.Normal)
				{
					panelNoMenu.Visible = true;
					labelnomenu.Visible = false;
					pictureBoxnomenu.Size = new Size(45, 12);
					pictureBoxnomenu.SizeMode = PictureBoxSizeMode.StretchImage;
					pictureBoxnomenu.Image = Resources.san_ge_dian;
					panelNoMenu.Size = new Size(160, 36);
					pictureBoxnomenu.Location = new Point((panelNoMenu.Width - pictureBoxnomenu.Width) / 2, (panelNoMenu.Height - pictureBoxnomenu.Height) / 2);
					int top4 = (Height - panelhistory.Location.Y - panelhistory.Height - panelNoMenu.Height - 40) / 2;
					panelNoMenu.Location = new Point((_ChatPanel1.Width - panelNoMenu.Width) / 2, panelhistory.Location.Y + panelhistory.Height + top4);
					MenuClassify1.Size = new Size(_ChatPanel1.Width, 40);
				}
				if (CurrentSecondMenuStatus1 == MenuStatus.NoResult)
				{
					labelnomenu.Text = "暂无二级菜单信息";
					panelNoMenu.Size = new Size(160, 36);
					labelnomenu.Size = new Size(125, 20);
					pictureBoxnomenu.Size = new Size(24, 24);
					int top5 = (Height - panelhistory.Location.Y - panelhistory.Height - panelNoMenu.Height - 40) / 2;
					panelNoMenu.Location = new Point((_ChatPanel1.Width - panelNoMenu.Width) / 2, panelhistory.Location.Y + panelhistory.Height + top5);
					pictureBoxnomenu.Image = Resources.wu_fa_huo_qu_lie_biao_qi_ye;
					pictureBoxnomenu.Location = new Point(0, (panelNoMenu.Height - pictureBoxnomenu.Height) / 2);
					labelnomenu.Location = new Point(30, (panelNoMenu.Height - labelnomenu.Height) / 2);
					pictureBoxnomenu.Visible = true;
					labelnomenu.Visible = true;
					panelNoMenu.Visible = true;
				}
				if (CurrentSecondMenuStatus1 == MenuStatus.GetFailed)
				{
					labelnomenu.Text = "获取二级菜单失败";
					panelNoMenu.Size = new Size(160, 36);
					labelnomenu.Size = new Size(125, 20);
					pictureBoxnomenu.Size = new Size(24, 24);
					int top6 = (Height - panelhistory.Location.Y - panelhistory.Height - panelNoMenu.Height - 40) / 2;
					panelNoMenu.Location = new Point((_ChatPanel1.Width - panelNoMenu.Width) / 2, panelhistory.Location.Y + panelhistory.Height + top6);
					pictureBoxnomenu.Image = Resources.wu_fa_huo_qu_lie_biao_qi_ye;
					pictureBoxnomenu.Location = new Point(0, (panelNoMenu.Height - pictureBoxnomenu.Height) / 2);
					labelnomenu.Location = new Point(30, (panelNoMenu.Height - labelnomenu.Height) / 2);
					pictureBoxnomenu.Visible = true;
					labelnomenu.Visible = true;
					panelNoMenu.Visible = true;
				}
			}
		}
	}
}
