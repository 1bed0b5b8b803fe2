/*
 * A clickable area-code picker made of a single label that fills the control, starts at "+86" and
 * has a small down arrow painted at its right. A mouse-up opens a new PhonePanel just below the
 * control and raises ClickDropUp with true. Picking an entry writes its AreaCode into the label,
 * closes the panel and raises ClickDropUp with false. The panel also closes when it loses
 * activation. The field ss tracks the one open panel, so at most one panel exists at a time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using _ChatPanel.PhoneCombox;

namespace solnotra.CustomControl
{
    /// <summary>
    /// 手机号前的国家/地区区号下拉框：显示当前区号（默认 +86），点击弹出 PhonePanel 列表，
    /// 选中后显示所选区号并发出 ClickDropUp。GetContent 返回当前区号。
    /// </summary>
    public class CountryCombox : UserControl
    {
        public delegate void ClickEventHandler(object sender, bool DropDown);
        public event ClickEventHandler ClickDropUp;

        private Label labelAreaCode = new Label();
        private PhonePanel ss;

        public CountryCombox()
        {
            labelAreaCode.Text = "+86";
            labelAreaCode.TextAlign = ContentAlignment.MiddleLeft;
            labelAreaCode.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)(134));
            labelAreaCode.ForeColor = Color.FromArgb(0x55, 0x55, 0x55);
            labelAreaCode.Dock = DockStyle.Fill;
            labelAreaCode.Cursor = Cursors.Hand;
            labelAreaCode.MouseUp += labelAreaCode_MouseUp;
            labelAreaCode.Paint += labelAreaCode_Paint;
            Controls.Add(labelAreaCode);
        }

        /// <summary>
        /// 当前区号，如 "+86"。
        /// </summary>
        public string GetContent()
        {
            return labelAreaCode.Text;
        }

        private void labelAreaCode_Paint(object sender, PaintEventArgs e)
        {
            // The arrow is a triangle 8 px wide and 5 px tall whose left corner sits 14 px from
            // the right edge. For a label 30 px tall it spans y 13 to 18.
            int x = labelAreaCode.Width - 14, y = labelAreaCode.Height / 2 - 2;
            using (SolidBrush sb = new SolidBrush(labelAreaCode.ForeColor))
            {
                e.Graphics.FillPolygon(sb, new Point[] { new Point(x, y), new Point(x + 8, y), new Point(x + 4, y + 5) });
            }
        }

        /// <summary>
        /// 弹出区号列表（先关掉已开的），放在本控件下方。
        /// </summary>
        private void labelAreaCode_MouseUp(object sender, MouseEventArgs e)
        {
            // Any panel still open is closed first, so repeated clicks never stack popups.
            if (ss != null)
            {
                ss.Close();
                ss = null;
            }
            ss = new PhonePanel();
            ss.ShowInTaskbar = false;
            ss.StartPosition = FormStartPosition.Manual;
            ss.SelectItem += new PhonePanel.ClickEventHandler(ClickItem);
            // The popup is at least 240 px wide even when this control is narrower. For example, a
            // 90 px control gets a 240 px list.
            ss.Size = new Size(Math.Max(Width, 240), 300);
            // The panel is a top-level form, so the point 5 px below this control's bottom edge is
            // converted to screen coordinates.
            ss.Location = PointToScreen(new Point(0, Height + 5));
            ss.TopMost = true;
            ss.Show();
            // Once hooked, clicking anywhere outside the panel closes it through HideForm and
            // clears ss.
            ss.Deactivate += new EventHandler(HideForm);
            if (ClickDropUp != null)
            {
                ClickDropUp(this, true);
            }
        }

        private void ClickItem(object sender, PhoneCombox.SelectItemEventArgs e)
        {
            // Other click types from the panel are ignored, leaving the label and the open popup
            // unchanged.
            if (e.ClickType != PhoneCombox.ClickType.Select && e.ClickType != PhoneCombox.ClickType.SelectFirstTishi)
            {
                return;
            }
            labelAreaCode.Text = e.AreaCode;
            // The label is updated before the popup closes, so GetContent already returns the new
            // code when listeners run.
            HideForm(sender, EventArgs.Empty);
            if (ClickDropUp != null)
            {
                // This event passes the panel as sender, while the opening event passes this
                // control.
                ClickDropUp(sender, false);
            }
        }

        public void HideForm(object sender, EventArgs e)
        {
            if (ss != null)
            {
                ss.Close();
                ss = null;
            }
        }
    }
}
