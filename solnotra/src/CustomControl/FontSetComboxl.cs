/*
 * Draws a one-line picker made of a stretched background image, the current text cut short with an
 * ellipsis so it fits, and an arrow image at the right edge. A click builds a CompanyPanel popup
 * from a copy of DownItem and shows it below the control. Picking an entry closes the popup,
 * stores the entry as the current text, repaints and raises ClickDropUp. Losing focus closes the
 * popup with no change. The field ss holds the open popup, and whichever handler closes it first
 * sets it to null.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using _ChatPanel.PhoneCombox;
using System.ComponentModel;

namespace solnotra.CustomControl
{
    /// <summary>
    /// 字体宽长
    /// </summary>
    public class FontSetComboxl : Control
    {
        private Image m_ImgBaclk = null;
        private Size m_SizeBack = new Size(10, 10);
        private string m_CurrentConetnt = "微软雅黑";
        /// <summary>
        /// Gap in pixels left of the text and right of the arrow; it is counted three times when
        /// working out the room left for text.
        /// </summary>
        private int leftmargin = 3;
        private Image m_ImgXiaLa = null;
        private Size SizeXiaLa = new Size(10, 10);
        private Font font = new Font("微软雅黑", 12, FontStyle.Regular, GraphicsUnit.Pixel, 134);
        /// <summary>
        /// All three parts parse to 0, so the text brush is black.
        /// </summary>
        private Color col = System.Drawing.Color.FromArgb(System.Convert.ToInt32("00", 16), System.Convert.ToInt32("00", 16), System.Convert.ToInt32("00", 16));
        private IContainer components;
        List<string> m_DownItem;
        /// <summary>
        /// ClickDropUp is raised after a popup entry is picked, with the popup as sender and the
        /// new text.
        /// </summary>
        public delegate void ClickEventHandler(object sender, string selectcontent);
        //点击下拉项目后出现委托
        public event ClickEventHandler ClickDropUp;
        CompanyPanel ss;
        public FontSetComboxl()
        {
            this.InitializeComponent();
        }
        public Image ImgBaclk
        {
            get { return m_ImgBaclk; }
            set { m_ImgBaclk = value; }
        }
        public Size SizeBack
        {
            get { return m_SizeBack; }
            set { m_SizeBack = value; }
        }
        public Image ImgXiaLa
        {
            get { return m_ImgXiaLa; }
            set { m_ImgXiaLa = value; }
        }
        public List<string> DownItem
        {
            get
            {
                // Created on first read so callers can Add to DownItem without assigning a list
                // first.
                if (m_DownItem == null)
                {
                    m_DownItem = new List<string>();
                }
                return m_DownItem;
            }
            set { m_DownItem = value; }
        }
        public String CurrentConetnt
        {
            get { return m_CurrentConetnt; }
            set { m_CurrentConetnt = value; }
        }
        #region 得到当前显示文字
        private string GetShowContent(Graphics g)
        {
            string s = m_CurrentConetnt;
            // Room for text: a control 100 pixels wide gives 100 - 3*3 - 10 = 81 pixels.
            int width = this.Width - leftmargin * 3 - SizeXiaLa.Width;
            if (g.MeasureString(m_CurrentConetnt, font).Width > width)
            {
                // Grows the prefix one character at a time and backs off by one at the first
                // prefix plus "..." that overflows, so if even one character overflows the result
                // is just "...". If no shorter prefix overflows, the full text is kept.
                for (int i = 1; i < m_CurrentConetnt.Length; i++)
                {
                    string sub = m_CurrentConetnt.Substring(0, i) + "...";
                    if (g.MeasureString(sub, font).Width > width)
                    {
                        s = m_CurrentConetnt.Substring(0, i - 1) + "...";
                        break;
                    }
                }
            }
            return s;
        }
        #endregion
        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics g = pe.Graphics;
            if (m_ImgBaclk != null)
            {
                g.DrawImage(m_ImgBaclk, new System.Drawing.Rectangle(0, 0, this.Width, this.Height));
            }
            string showContent = GetShowContent(g);
            SizeF sizeString = g.MeasureString(showContent, font);
            SolidBrush sb = new SolidBrush(col);
            // The text starts leftmargin pixels from the left and is centred vertically by its
            // measured height.
            PointF p = new PointF(leftmargin, (this.Height - sizeString.Height) / 2);
            g.DrawString(showContent, font, sb, p);
            if (m_ImgXiaLa != null)
            {
                // The arrow sits leftmargin pixels from the right edge and is centred vertically;
                // on a 100x24 control it spans x 87-97 and y 7-17.
                Rectangle re = new Rectangle(this.Width - leftmargin - SizeXiaLa.Width, (this.Height - SizeXiaLa.Height) / 2, SizeXiaLa.Width, SizeXiaLa.Height);
                g.DrawImage(m_ImgXiaLa, re);
            }
            base.OnPaint(pe);
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            // The popup gets a new list, not m_DownItem itself; a null field gives an empty list.
            List<string> ls = new List<string>();
            if (m_DownItem != null)
            {
                for (int i = 0; i < m_DownItem.Count; i++)
                {
                    ls.Add(m_DownItem[i]);
                }
            }
            ss = new CompanyPanel(ls , false,null, null);
            ss.ShowInTaskbar = false;
            int Lvcount = ls.Count;
            int frm_Height = 0;
            // The popup height covers at most 10 rows: 15 items give GetListHeight() * 10, and no
            // items give a height of 0.
            if (ls.Count > 10)
            {
                Lvcount = 10;
            }
            ss.SetListItemHeight(20);
            ss.SetLeftMargin(4, font);
            frm_Height = ss.GetListHeight() * Lvcount;
            ss.SelectItem += new CompanyPanel.ClickEventHandler(ClickItem);
            ss.Size = new Size(this.Width + 2, frm_Height);
            // The popup is 2 pixels wider than the control, so x = Width - ss.Width is -2 and the
            // right edges line up, 5 pixels below the control's bottom; PointToScreen turns this
            // client point into screen coordinates.
            Point p = new Point(this.Width - ss.Width, this.Height + 5);  //直接new一个控制呈现的位置。 
            ss.StartPosition = FormStartPosition.Manual;
            ss.Location = this.PointToScreen(p);   //从父窗体转换坐标到当前客户端坐标上。  
            ss.TopMost = true;
            ss.Show();            //show出来Form。  
            ss.Deactivate += new EventHandler(HideForm);
            base.OnMouseClick(e);
        }
        private void ClickItem(object sender, _ChatPanel.PhoneCombox.PhoneCombox.SelectItemEventArgs e)
        {
            if (ss != null)
            {
                // The popup is closed before the text changes and the event fires, and ss is set
                // to null so HideForm skips it.
                ss.Close();
                ss = null;
            }
            m_CurrentConetnt = e.CountryName;
            // Invalidate queues OnPaint, which measures and shortens the new text again.
            Invalidate();
            if (ClickDropUp != null)
            {
                ClickDropUp(sender, m_CurrentConetnt);
            }
        }

        public void HideForm(object sender, System.EventArgs e)
        {
            if (ss != null)
            {
                ss.Close();
                ss = null;
            }
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
       }

        #endregion
    }
}
