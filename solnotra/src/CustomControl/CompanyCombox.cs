/*
 * Works as a combo-box look-alike: a label showing the current text sits beside a drop-down arrow
 * picture box, and both share the same mouse handlers, so either one acts as the button. Pressing
 * applies the pressed style. Releasing opens a CompanyPanel popup under (or above) the control,
 * filled from Items. The popup's SelectItem writes the chosen name into the label and then
 * ClickDropUp is raised. The field ss holds the open popup: each path that opens one first closes
 * the old one, and each path that closes it sets ss to null.
 */
using _ChatPanel.PhoneCombox;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace solnotra.CustomControl
{
    public partial class CompanyCombox : UserControl
    {
        public CompanyCombox()
        {
            InitializeComponent();
            // The designer sets a 10-point font; this replaces it with a 14-pixel one, and because
            // the unit is GraphicsUnit.Pixel the size is given in pixels rather than points.
            this.labelAreaCode.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)(134));
        }
        /// <summary>
        /// Backing list for Items; it stays null until Items is read or assigned.
        /// </summary>
        private List<string> m_ListInfo;

        /// <summary>
        /// The popup currently shown, or null when none is open; the hover handlers skip restyling
        /// while it is non-null.
        /// </summary>
        private CompanyPanel ss;

        /// <summary>
        /// 下拉列表 数据源
        /// </summary>
        public List<string> Items
        {
            // Creates an empty list on first read, so Items never returns null and m_ListInfo is
            // non-null afterwards; after assigning null, the next read replaces it with a new
            // empty list.
            get
            {
                if (m_ListInfo == null)
                {
                    m_ListInfo = new List<string>();
                }
                return m_ListInfo;
            }
            set
            {
                m_ListInfo = value;
            }
        }

        /// <summary>
        /// Arrow image for the normal state, used by Load, MouseLeave, ClickItem and HideForm.
        /// </summary>
        private Image m_ImageDropDown1 = solnotra.Properties.Resources.gai_deng_lu_xia_la_1;
        public Image ImageDropDown1
        {
            get
            {
                return m_ImageDropDown1;
            }
            // Null assignments are ignored, so the handlers always have an image to show; the same
            // holds for the hover and pressed images.
            set
            {
                if (value != null)
                {
                    m_ImageDropDown1 = value;
                }
            }
        }

        /// <summary>
        /// Arrow image for the hover state, shown by MouseEnter when no popup is open.
        /// </summary>
        private Image m_ImageDropDown2 = solnotra.Properties.Resources.gai_deng_lu_xia_la_2;
        public Image ImageDropDown2
        {
            get
            {
                return m_ImageDropDown2;
            }
            set
            {
                if (value != null)
                {
                    m_ImageDropDown2 = value;
                }
            }
        }

        /// <summary>
        /// Arrow image for the pressed state, shown by MouseDown.
        /// </summary>
        private Image m_ImageDropDown3 = solnotra.Properties.Resources.gai_deng_lu_xia_la_3;
        public Image ImageDropDown3
        {
            get
            {
                return m_ImageDropDown3;
            }
            set
            {
                if (value != null)
                {
                    m_ImageDropDown3 = value;
                }
            }
        }

        /// <summary>
        /// Arrow box size; Load, Paint and the SizeDropDown setter use it to place the arrow at the
        /// right edge, vertically centred.
        /// </summary>
        private Size m_SizeDropDown = new Size(38, 38);
        public Size SizeDropDown
        {
            get
            {
                return m_SizeDropDown;
            }
            // Moves the arrow at once instead of waiting for the next paint. Example: a 250x40
            // control with value 38x38 puts the arrow at (250 - 38, (40 - 38) / 2) = (212, 1).
            set
            {
                this.pictureBoxDropDowm.Size = value;
                this.pictureBoxDropDowm.Location = new Point((this.Width - value.Width), ((this.Height - value.Height) / 2));
                this.m_SizeDropDown = value;
            }
        }

        /// <summary>
        /// Background shades for the normal (Status1), hover (Status2) and pressed (Status3)
        /// states; each hex pair is parsed in base 16, so ee gives 238, f7 gives 247 and e3 gives
        /// 227 for red, green and blue alike.
        /// </summary>
        public System.Drawing.Color Status1 = System.Drawing.Color.FromArgb(System.Convert.ToInt32("ee", 16), System.Convert.ToInt32("ee", 16), System.Convert.ToInt32("ee", 16));
        public System.Drawing.Color Status2 = System.Drawing.Color.FromArgb(System.Convert.ToInt32("f7", 16), System.Convert.ToInt32("f7", 16), System.Convert.ToInt32("f7", 16));
        public System.Drawing.Color Status3 = System.Drawing.Color.FromArgb(System.Convert.ToInt32("e3", 16), System.Convert.ToInt32("e3", 16), System.Convert.ToInt32("e3", 16));

        /// <summary>
        /// Text colours for the same three states; all three parse "88" to 136 per channel, so the
        /// text colour is the same in every state.
        /// </summary>
        public System.Drawing.Color FontColor1 = System.Drawing.Color.FromArgb(System.Convert.ToInt32("88", 16), System.Convert.ToInt32("88", 16), System.Convert.ToInt32("88", 16));
        public System.Drawing.Color FontColor2 = System.Drawing.Color.FromArgb(System.Convert.ToInt32("88", 16), System.Convert.ToInt32("88", 16), System.Convert.ToInt32("88", 16));
        public System.Drawing.Color FontColor3 = System.Drawing.Color.FromArgb(System.Convert.ToInt32("88", 16), System.Convert.ToInt32("88", 16), System.Convert.ToInt32("88", 16));
        /// <summary>
        /// Reads and writes the label text directly; ClickItem also writes it with the chosen
        /// item's name.
        /// </summary>
        public String Content
        {
            get
            {
                return this.labelAreaCode.Text;
            }
            set
            {
                this.labelAreaCode.Text = value;
            }
        }

        /// <summary>
        /// Applies the hover style only when no popup is open; the hand cursor is set either way.
        /// </summary>
        private void labelAreaCode_MouseEnter(object sender, EventArgs e)
        {
            if (ss == null)
            {
                this.pictureBoxDropDowm.Image = m_ImageDropDown2;   //箭头鼠标滑过时的图标

                this.labelAreaCode.BackColor = Status2;
                this.pictureBoxDropDowm.BackColor = Status2;
                this.labelAreaCode.ForeColor = FontColor2;
            }
            this.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Restores the normal style unless a popup is open, in which case HideForm or ClickItem
        /// restores it when the popup goes away.
        /// </summary>
        private void labelAreaCode_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (ss == null)
            {
                this.pictureBoxDropDowm.Image = m_ImageDropDown1;   //箭头正常的图标
                this.labelAreaCode.BackColor = Status1;
                this.labelAreaCode.ForeColor = FontColor1;
                this.pictureBoxDropDowm.BackColor = Status1;
            }
        }

        /// <summary>
        /// ClickItem is the only place in this class that raises ClickDropUp, and it always passes
        /// true for the bool.
        /// </summary>
        public delegate void ClickEventHandler(object sender, bool DropDown);

        public event CompanyCombox.ClickEventHandler ClickDropUp;


        /// <summary>
        /// Pixel offsets added to the popup position: X shifts it sideways, Y is the gap between
        /// control and popup (5 pixels below, or 5 above when flipped).
        /// </summary>
        int dropListOffsetX = 0;
        private int dropListOffsetY = 5;

        /// <summary>
        /// Opens a new popup on each mouse release over the label or arrow. At most 10 rows are
        /// used for the height: with 15 items and a row height of 30, h becomes 10 and the popup is
        /// 300 high. Height counts Items, not the placeholder row CompanyPanel adds for an empty
        /// list, so an empty list gives height 0, which the panel's 20x20 minimum size raises to
        /// 20.
        /// </summary>
        private void labelAreaCode_MouseUp(object sender, MouseEventArgs e)
        {
            if (ss != null)
            {
                ss.Close();
                ss = null;
            }

            ss = new CompanyPanel(Items);
            ss.ShowInTaskbar = false;
            // m_ListInfo is non-null here because the Items call above created it if it was null.
            int h = m_ListInfo.Count;
            int height = 0;
            if (m_ListInfo.Count > 10)
            {
                h = 10;
            }
            height = ss.GetListHeight() * h;
            ss.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            ss.SelectItem += new CompanyPanel.ClickEventHandler(ClickItem);
            ss.Size = new Size(this.Width, height);
            // Lines the popup's right edge up with the arrow's right edge. Example: arrow at X 212
            // and 38 wide, popup 250 wide gives 212 + 38 - 250 + 0 = 0, and Y = 0 + 40 + 5 = 45,
            // both in control coordinates before PointToScreen.
            Point P1 = new Point(pictureBoxDropDowm.Location.X + pictureBoxDropDowm.Width - ss.Width + dropListOffsetX, labelAreaCode.Location.Y + labelAreaCode.Height + dropListOffsetY);
            var maxHeight = Screen.PrimaryScreen.Bounds.Height;
            ss.Location = this.PointToScreen(P1);
            // If the popup would run past the bottom of the primary screen, it is placed above the
            // control instead: with height 300 its Y becomes 0 - 5 - 300 = -305 relative to the
            // control. Only the primary screen's height is checked.
            if (ss.Location.Y + ss.Height > maxHeight)
            {
                P1 = new Point(pictureBoxDropDowm.Location.X + pictureBoxDropDowm.Width - ss.Width + dropListOffsetX, labelAreaCode.Location.Y - dropListOffsetY - ss.Height);
                ss.Location = this.PointToScreen(P1);
            }
            // Deactivate is subscribed after Show; when the popup later loses activation, HideForm
            // closes it and restores the normal style.
            ss.TopMost = true;
            ss.Show();
            ss.Deactivate += new EventHandler(HideForm);
        }

        /// <summary>
        /// Handles the popup's SelectItem. It writes the chosen name and restores the normal style,
        /// which hover handling left untouched while the popup was open. It then closes the popup
        /// and raises ClickDropUp with the sender it received.
        /// </summary>
        private void ClickItem(object sender, PhoneCombox.SelectItemEventArgs e)
        {
            this.labelAreaCode.Text = e.CountryName;
            //重置panel边框样式,没有选中过时,可能会出现拖动滚动条后会出现部分样式出现问题
            this.labelAreaCode.ForeColor = FontColor1;
            this.labelAreaCode.BackColor = Status1;
            this.pictureBoxDropDowm.BackColor = Status1;
            this.pictureBoxDropDowm.Image = m_ImageDropDown1;   //箭头正常的图标
            if (ss != null)
            {
                ss.Close();
                ss = null;
            }
            if (ClickDropUp != null)
            {
                ClickDropUp(sender, true);
            }
        }

        /// <summary>
        /// Closes and forgets the popup if one is open, then restores the normal style in every
        /// case.
        /// </summary>
        public void HideForm(object sender, EventArgs e)
        {
            if (ss != null)
            {
                ss.Close();
                ss = null;
            }
            this.labelAreaCode.ForeColor = FontColor1;
            this.labelAreaCode.BackColor = Status1;
            this.pictureBoxDropDowm.BackColor = Status1;
            this.pictureBoxDropDowm.Image = m_ImageDropDown1;   //箭头正常的图标
        }

        /// <summary>
        /// 当外部主动选择当前控件的时候
        /// 需要出发自己的点击事件
        /// </summary>
        public void SetClick()
        {
            // When called off the UI thread, Invoke runs the same open sequence on the control's
            // thread, and the method returns afterwards.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler((x, y) =>
                {
                    if (this.ss != null)
                    {
                        this.ss.Close();
                        this.ss = null;
                    }
                    ss = new CompanyPanel(Items);
                    // Unlike the mouse-up path, this sizes the popup for every item with no 10-row
                    // cap and never moves it above the control.
                    var height = this.ss.GetListHeight() * m_ListInfo.Count;
                    this.ss.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                    this.ss.SelectItem += new CompanyPanel.ClickEventHandler(ClickItem);
                    this.ss.Size = new Size(this.Width, height);
                    Point P1 = new Point(pictureBoxDropDowm.Location.X + pictureBoxDropDowm.Width - ss.Width + dropListOffsetX, labelAreaCode.Location.Y + labelAreaCode.Height + dropListOffsetY);
                    ss.Location = this.PointToScreen(P1);
                    ss.TopMost = true;
                    ss.Show();
                    ss.Deactivate += new EventHandler(HideForm);


                }));
                return;
            }
            if (ss != null)
            {
                ss.Close();
                ss = null;
            }
            ss = new CompanyPanel(Items);
            // Same sizing as the invoked branch: one row height per item, no cap and no flip above
            // the control.
            var listHeight = ss.GetListHeight() * m_ListInfo.Count;
            ss.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            ss.SelectItem += new CompanyPanel.ClickEventHandler(ClickItem);
            ss.Size = new Size(this.Width, listHeight);
            Point P = new Point(pictureBoxDropDowm.Location.X + pictureBoxDropDowm.Width - ss.Width + dropListOffsetX, labelAreaCode.Location.Y + labelAreaCode.Height + dropListOffsetY);
            ss.Location = this.PointToScreen(P);
            ss.Show();
            ss.TopMost = true;
            ss.Deactivate += new EventHandler(HideForm);
        }

        /// <summary>
        /// Applies the pressed style; it fires before MouseUp opens the popup, and once ss is set
        /// the hover handlers leave this style in place.
        /// </summary>
        private void labelAreaCode_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBoxDropDowm.Image = m_ImageDropDown3;   //箭头点击时的图标
            this.labelAreaCode.BackColor = Status3;
            this.pictureBoxDropDowm.BackColor = Status3;
            this.labelAreaCode.ForeColor = FontColor3;
        }

        #region 绘制元素大小

        /// <summary>
        /// 绘制绘制元素大小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CountryCombox_Paint(object sender, PaintEventArgs e)
        {
            // Runs on every paint and lays the children out again: the label takes Width minus
            // arrow width minus RightMargin (250 - 38 - 0 = 212 by default), and the arrow sits at
            // the right edge, vertically centred.
            this.pictureBoxDropDowm.Size = new Size(m_SizeDropDown.Width, m_SizeDropDown.Height);
            this.labelAreaCode.Size = new Size(Width - m_SizeDropDown.Width - rightmargin, Height);
            this.labelAreaCode.Location = new Point(0, 0);
            this.pictureBoxDropDowm.Location = new Point(Width - m_SizeDropDown.Width, (Height - m_SizeDropDown.Height) / 2);
        }
        /// <summary>
        /// Space subtracted from the label's width in Load and Paint.
        /// </summary>
        private int rightmargin = 0;
        public int RightMargin
        {
            get
            {
                return rightmargin;
            }
            set
            {
                rightmargin = value;
            }
        }
        /// <summary>
        /// Left padding of the label text, applied only in the Load handler; the default of 10
        /// matches the designer's padding.
        /// </summary>
        int leftMargin = 10;
        public int LeftMargin
        {
            get
            {
                return leftMargin;
            }
            set
            {
                leftMargin = value;
            }
        }

        #endregion

        /// <summary>
        /// Sets the first layout and the normal style when the control loads; Paint lays the
        /// children out again afterwards.
        /// </summary>
        private void CompanyCombox_Load(object sender, EventArgs e)
        {
            this.pictureBoxDropDowm.Size = new Size(m_SizeDropDown.Width, m_SizeDropDown.Width);
            this.pictureBoxDropDowm.Image = m_ImageDropDown1;   //箭头正常的图标
            this.labelAreaCode.Size = new Size(Width - m_SizeDropDown.Width - rightmargin, Height);
            this.labelAreaCode.Location = new Point(0, 0);
            this.pictureBoxDropDowm.Location = new Point(Width - m_SizeDropDown.Width - rightmargin, (Height - m_SizeDropDown.Height) / 2);
            this.labelAreaCode.ForeColor = FontColor1;
            this.labelAreaCode.Padding = new Padding(leftMargin, 0, 0, 0);
            this.labelAreaCode.BackColor = Status1;
            this.pictureBoxDropDowm.BackColor = Status1;
        }
    }
}
