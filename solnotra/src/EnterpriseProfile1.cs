/*
 * Shows one enterprise's profile card as a fixed-width user control: a logo, a name and an id,
 * then rows for verification, description, address, phone, landline and website, each under a
 * one-pixel splitter, with an enter button at the bottom. One constructor reads the data from a
 * list click's EnterInfo and the other from a Func.EnterpriseCard; each fills the controls, picks
 * a verification icon and decides whether the description fits on one line. The Paint handler then
 * recomputes every control's position from the current width and from DetailHeight, which the
 * constructors must set first. The button's mouse handlers change its colour and, on release,
 * raise ClickDetail with the enterprise id and name.
 */
using System;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using _CUSTOM_CONTROLS._ChatListBox;
using _ChatPanel.RichTextBoxEX;
using mibeDex;

namespace solnotra
{
    public partial class EnterpriseProfile1 : UserControl
    {
        /// <summary>
        /// Pixel height that Paint reserves for the description row; it stays 0 until a constructor
        /// sets it.
        /// </summary>
        private int DetailHeight = 0;
        public delegate void ClickEventHandler(object sender, _CUSTOM_CONTROLS._ChatListBox.ClickItemEventArgs e);
        public event ClickEventHandler ClickDetail;
        /// <summary>
        /// Set only by the EnterpriseCard constructor; while it is null, MouseUp takes the id and
        /// name from the displayed label and text box instead.
        /// </summary>
        private Func.EnterpriseCard Args = null;
        private Func.EnterpriseCard ClickItemEventArgse = null;
        public EnterpriseProfile1(_CUSTOM_CONTROLS._ChatListBox.ClickItemEventArgs e1)
        {
            // SetUIFont must run after InitializeComponent so its pixel fonts replace the ones the
            // designer assigned.
            InitializeComponent();
            SetUIFont();
            // ResizeRedraw makes every resize repaint, and each repaint runs the layout in
            // EnterpriseProfile1_Paint again.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            #region
            pictureBox1.Image = e1.EnterInfo.img;
            textBox1.Text = e1.EnterInfo.pubActName;
            labelid.Text = e1.EnterInfo.pubActId;
            // Each two-digit string is parsed as base 16, so "aa" gives 170 for all three
            // channels, a grey used for the id.
            labelid.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16));
            // This constructor matches the status against Chinese text; any other value, null
            // included, falls through to the not-verified icon.
            if (e1.EnterInfo.verified == "已认证")
            {
                pictureBoxrenzheng.Image = solnotra.Properties.Resources.yi_reng_zheng_icon;
            }
            else if (e1.EnterInfo.verified == "认证中")
            {
                pictureBoxrenzheng.Image = solnotra.Properties.Resources.reng_zheng_zhong_icon;
            }
            else
            {
                pictureBoxrenzheng.Image = solnotra.Properties.Resources.wei_reng_zheng_icon;
            }
            // Stays empty when there is no intro, and the check further down relies on that to
            // choose the placeholder branch.
            string tempstr = "";
            if (string.IsNullOrEmpty(e1.EnterInfo.intro))
            {
                this.richRextBox1.MessageContent = "空";
                labeldetail.Text = "空";
            }
            else
            {
                // Newlines are dropped so the whole intro is measured and shown as a single
                // paragraph.
                tempstr = e1.EnterInfo.intro.Replace("\n", "");
                this.richRextBox1.MessageContent = tempstr;
            }
            // The address falls back from detailedAddr to addr and ends at the "空" placeholder
            // when both are null or empty.
            labeladdress.Text = "空";
            if (!string.IsNullOrEmpty(e1.EnterInfo.detailedAddr))
            {
                labeladdress.Text = e1.EnterInfo.detailedAddr;
            }
            else
            {
                if (!string.IsNullOrEmpty(e1.EnterInfo.addr))
                {
                    labeladdress.Text = e1.EnterInfo.addr;
                }
            }
            if (string.IsNullOrEmpty(e1.EnterInfo.telephone))
            {
                labelphone.Text = "空";
            }
            else
            {
                labelphone.Text = e1.EnterInfo.telephone;
            }
            labelzuoji.Text = "空";
            buttonenterapply.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));

            textBox1.Text = e1.EnterInfo.pubActName;
            // Puts the caret at the start with nothing selected, so the read-only name is not
            // drawn highlighted.
            textBox1.Select(0, 0);
            richRextBox1.ScrollSliderDefaultColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            richRextBox1.ScrollSliderInColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16));
            richRextBox1.ScrollSliderDownColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
            // The width is set before measuring, and it matches the 326 pixels Paint gives the
            // box.
            richRextBox1.Width = 326;
            int line = 0;
            if (!string.IsNullOrEmpty(tempstr))
            {
                // The return value becomes the row height and the ref argument is read as a line
                // count; one line is shown in the plain label and more in the scrolling rich box.
                DetailHeight = richRextBox1.GetActureHeight(ref line);
                if (line == 1)
                {
                    labeldetail.Visible = true;
                    labeldetail.Text = tempstr;
                    richRextBox1.Visible = false;
                }
                else
                {
                    labeldetail.Visible = false;
                    richRextBox1.Visible = true;
                }
            }
            else
            {
                labeldetail.Visible = true;
                this.richRextBox1.MessageContent = "空";
                labeldetail.Text = "空";
                richRextBox1.Visible = false;
                // 22 equals the height of the detail label, so Paint keeps one label row for the
                // placeholder.
                DetailHeight = 22;
            }
            #endregion
        }
        public EnterpriseProfile1(Func.EnterpriseCard e1)
        {
            InitializeComponent();
            SetUIFont();
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            #region
            // With no image the designer's default enterprise icon stays in place.
            if (e1.img == null)
            {
                this.pictureBox1.Image = solnotra.Properties.Resources.qi_ye_icon_big;
            }
            else
            {
                this.pictureBox1.Image = e1.img;
            }
            textBox1.Text = e1.pubActName;
            labelid.Text = e1.pubActId;
            labelid.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16));
            Args = e1;
            // Here the status is a code: "2" gives the verified icon, "1" the in-progress icon,
            // and anything else the not-verified icon.
            if (e1.verified == "2")
            {
                pictureBoxrenzheng.Image = solnotra.Properties.Resources.yi_reng_zheng_icon;
            }
            else if (e1.verified == "1")
            {
                pictureBoxrenzheng.Image = solnotra.Properties.Resources.reng_zheng_zhong_icon;
            }
            else
            {
                pictureBoxrenzheng.Image = solnotra.Properties.Resources.wei_reng_zheng_icon;
            }
            if (string.IsNullOrEmpty(e1.intro))
            {
                this.richRextBox1.MessageContent = "空";
                labeldetail.Visible = true;
                labeldetail.Text = "空";
                richRextBox1.Visible = false;
            }
            else
            {
                var tempstr1 = e1.intro.Replace("\n", "");
                this.richRextBox1.MessageContent = tempstr1;
                int line = 0;
                // Only the line count is used here; the height is measured again after all fields
                // are set.
                richRextBox1.GetActureHeight(ref line);
                if (line == 1)
                {
                    labeldetail.Visible = true;
                    labeldetail.Text = tempstr1;
                    richRextBox1.Visible = false;
                }
                else
                {
                    labeldetail.Visible = false;
                    richRextBox1.Visible = true;
                }
            }
            labeladdress.Text = "空";
            if (!string.IsNullOrEmpty(e1.detailedAddr))
            {
                labeladdress.Text = e1.detailedAddr;
            }
            else
            {
                if (!string.IsNullOrEmpty(e1.addr))
                {
                    labeladdress.Text = e1.addr;
                }
            }
            if (string.IsNullOrEmpty(e1.c_tel))
            {
                labelphone.Text = "空";
            }
            else
            {
                labelphone.Text = e1.telephone;
            }
            if (string.IsNullOrEmpty(e1.tel))
            {
                labelzuoji.Text = "空";
            }
            else
            {
                labelzuoji.Text = e1.tel;
            }
            if (string.IsNullOrEmpty(e1.web))
            {
                labelurl.Text = "空";
            }
            else
            {
                labelurl.Text = e1.web;
            }
            buttonenterapply.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            ClickItemEventArgse = e1;

            textBox1.Text = e1.pubActName;
            textBox1.Select(0, 0);
            richRextBox1.ScrollSliderDefaultColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            richRextBox1.ScrollSliderInColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16));
            richRextBox1.ScrollSliderDownColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
            int aline = 0;
            // Runs even when the intro was empty, in which case the measured content is the "空"
            // placeholder.
            DetailHeight = richRextBox1.GetActureHeight(ref aline);
            #endregion
        }
        #region
        private void SetUIFont()
        {
            // With AutoScaleMode None, the pixel-sized fonts below are not scaled again by the
            // form's font or DPI.
            this.AutoScaleMode = AutoScaleMode.None;
            pictureBox1.Size = new Size(52, 52);
            textBox1.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labelid.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labelphone.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labelphone1.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labelzuoji.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labelzuoji1.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labeldetail.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labeldetail1.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labelrenzheng.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            buttonenterapply.Font = labelrenzheng.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labeladdress.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labeladdress1.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            buttonenterapply.Size = new Size(118, 30);
            pictureBoxrenzheng.Size = new Size(71, 22);
        }
        #endregion
        /// <summary>
        /// Lays out every child on each paint instead of keeping the designer positions, so the
        /// card stays centred at any width. Example with Width 600: left = (600 - 450) / 2 = 75,
        /// the splitters are 600 - 150 = 450 wide, and top starts at 36 + 52 + 14 + 64 = 166.
        /// </summary>
        private void EnterpriseProfile1_Paint(object sender, PaintEventArgs e)
        {
            this.pictureBox1.Size = new Size(52, 52);
            // The logo sits 36 pixels from the top; the name goes 14 below its 52-pixel height at
            // y = 102, and the id goes at 102 + 18 + 4 = 124.
            this.pictureBox1.Location = new Point((this.Width - this.pictureBox1.Width) / 2, 36);
            this.textBox1.Location = new Point((this.Width - this.textBox1.Width) / 2, 36 + 52 + 14);
            this.labelid.Size = new System.Drawing.Size(308, 18);
            this.labelid.Location = new Point((this.Width - this.labelid.Width) / 2, 36 + 52 + 14 + 18 + 4);
            int left = (this.Width - 450) / 2;
            int top = 36 + 52 + 14 + 64;
            int interval = 8;

            // Each row follows the same steps: a splitter at top, then top grows by 1 + 8, then
            // the caption goes at left and the value is right-aligned, then top grows by the row
            // height + 8. With Width 600 the verification row sits at y 175 and the next splitter
            // at 175 + 22 + 8 = 205.
            this.pictureBoxsplitrenzheng.Size = new Size(this.Width - left * 2, 1);
            this.pictureBoxsplitrenzheng.Location = new Point(left, top);
            top += (1 + interval);
            this.labelrenzheng.Size = new Size(80, 22);
            this.labelrenzheng.Location = new Point(left, top);
            this.pictureBoxrenzheng.Size = new Size(71, 22);
            // The 2-pixel gap keeps the icon slightly inside the right edge; with Width 600, x =
            // 600 - 75 - 71 - 2 = 452.
            this.pictureBoxrenzheng.Location = new Point(this.Width - left - this.pictureBoxrenzheng.Width - 2, top);
            top += (interval + this.labelrenzheng.Height);

            #region
            this.pictureBoxsplitdetail.Size = new Size(this.Width - left * 2, 1);
            this.pictureBoxsplitdetail.Location = new Point(left, top);
            top += (1 + interval);
            this.labeldetail1.Size = new Size(80, 22);
            // Visible here is whatever the constructor chose after measuring, so only one of the
            // rich box and the label is positioned.
            if (this.richRextBox1.Visible)
            {
                // The + 16 lets the box reach 16 pixels past the right margin that the other
                // values use.
                this.richRextBox1.Location = new Point(this.Width - left - this.richRextBox1.Width + 16, top);
                this.richRextBox1.Size = new Size(326, DetailHeight);
                // The caption is centred vertically against the box; with DetailHeight 60 it sits
                // (60 - 22) / 2 = 19 pixels below top.
                this.labeldetail1.Location = new Point(left, top + (this.DetailHeight - this.labeldetail1.Height) / 2);
            }
            else
            {
                this.labeldetail1.Location = new Point(left, top);
                labeldetail.Size = new Size(326, 22);
                this.labeldetail.Location = new Point(this.Width - left - labeldetail.Width, top);
            }
            // Every row below moves down by the measured description height, so a longer intro
            // pushes the address, phone, landline and website rows lower.
            top += (interval + this.DetailHeight);

            this.pictureBoxsplitaddress.Size = new Size(this.Width - 2 * left, 1);
            this.pictureBoxsplitaddress.Location = new Point(left, top);
            top += (1 + interval);
            this.labeladdress1.Size = new Size(80, 22);
            this.labeladdress1.Location = new Point(left, top);
            this.labeladdress.Size = new Size(326, 22);
            this.labeladdress.Location = new Point(this.Width - left - labeladdress.Width, top);
            top += (interval + this.labeladdress.Height);

            this.pictureBoxsplitphone.Size = new Size(this.Width - 2 * left, 1);
            this.pictureBoxsplitphone.Location = new Point(left, top);
            top += (1 + interval);
            this.labelphone1.Size = new Size(80, 22);
            this.labelphone1.Location = new Point(left, top);
            this.labelphone.Size = new Size(326, 22);
            this.labelphone.Location = new Point(this.Width - left - labelphone.Width, top);
            top += (labelphone1.Height + interval);

            this.pictureBoxsplitzuoji.Size = new Size(this.Width - 2 * left, 1);
            this.pictureBoxsplitzuoji.Location = new Point(left, top);
            top += (1 + interval);
            this.labelzuoji1.Size = new Size(80, 22);
            this.labelzuoji1.Location = new Point(left, top);
            this.labelzuoji.Size = new Size(326, 22);
            this.labelzuoji.Location = new Point(this.Width - left - labelzuoji.Width, top);
            top += (labelzuoji1.Height + interval);

            this.pictureBoxspliturl.Size = new Size(this.Width - 2 * left, 1);
            this.pictureBoxspliturl.Location = new Point(left, top);
            top += (1 + interval);
            this.labelurl1.Location = new Point(left, top);
            this.labelurl.Location = new Point(this.Width - left - labelurl.Width, top);
            // The website row is advanced by the landline caption's height, and that is also 22.
            top += (labelzuoji1.Height + interval);

            this.pictureBox2.Size = new Size(this.Width - 2 * left, 1);
            this.pictureBox2.Location = new Point(left, top);
            this.buttonenterapply.Size = new Size(118, 30);
            // The button is centred horizontally, 36 pixels below the last splitter.
            this.buttonenterapply.Location = new Point((this.Width - this.buttonenterapply.Width) / 2, top + 36);
            #endregion
        }

        /// <summary>
        /// The four mouse handlers swap BaseColor between the resting, hover and pressed colours;
        /// entering also shows the hand cursor.
        /// </summary>
        private void buttonenterapply_MouseEnter(object sender, EventArgs e)
        {
            buttonenterapply.BaseColor = Color.FromArgb(Convert.ToInt32("22", 16), Convert.ToInt32("dc", 16), Convert.ToInt32("e6", 16));
            this.Cursor = Cursors.Hand;
        }

        private void buttonenterapply_MouseLeave(object sender, EventArgs e)
        {
            // Restores the resting colour that the constructors assign, together with the arrow
            // cursor.
            buttonenterapply.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Release, not click, raises the event, and nothing is built or sent when ClickDetail has
        /// no subscribers.
        /// </summary>
        private void buttonenterapply_MouseUp(object sender, MouseEventArgs e)
        {
            buttonenterapply.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            if (ClickDetail != null)
            {
                ClickItemEventArgs cie = new ClickItemEventArgs();
                cie.EnterInfo = new EnterpriseInfo();
                // Whichever constructor ran, the handler receives the same id and name that the
                // card displays.
                cie.EnterInfo.pubActId = Args != null ? Args.pubActId : labelid.Text;
                cie.EnterInfo.pubActName = Args != null ? Args.pubActName : textBox1.Text;
                // Only the id, the name and the NETCALL type are filled; every other EnterInfo
                // field keeps its default.
                cie.Type = ClickType.NETCALL;
                ClickDetail(sender, cie);
            }
        }

        private void buttonenterapply_MouseDown(object sender, MouseEventArgs e)
        {
            // The pressed colour lasts until MouseUp or MouseLeave resets it.
            buttonenterapply.BaseColor = Color.FromArgb(Convert.ToInt32("1a", 16), Convert.ToInt32("b4", 16), Convert.ToInt32("ce", 16));
        }
    }
}
