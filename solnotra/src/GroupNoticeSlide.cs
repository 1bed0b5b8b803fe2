/*
 * Shows a group's notice in a side panel, lets an admin replace it, and reports each user action
 * to a listener through ClickSend. The five-argument constructor chooses between the admin layout
 * (with a 52-pixel button strip at the bottom) and the viewer layout, and between the notice view
 * and a "no notice" placeholder. Load then recomputes those positions from the form's final size.
 * Edit swaps the view for a text box with send and cancel buttons, and cancel swaps it back. Send
 * checks that the text is not empty, shows the new notice locally, sets ShowNotice, and raises
 * SendGroupNotice with the text and the group id.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using Newtonsoft.Json.Linq;
using _ChatPanel;
using System.Security.Cryptography;
using solnotra.CustomControl;

namespace solnotra
{
    public partial class GroupNoticeSlide : CCWin.SkinMainSingle
    {
        /// <summary>
        /// Used as the prefix of the notice title after a publish; it stays empty unless the
        /// five-argument constructor sets it.
        /// </summary>
        private string guanliyuanname = "";
        /// <summary>
        /// Copied into companyid on the events that sendnewnotice raises.
        /// </summary>
        public string Groupid = "";
        /// <summary>
        /// Picks the layout in the constructor and in Load: true reserves the bottom 52-pixel strip
        /// and shows the edit button.
        /// </summary>
        private bool IsGuanLiYuan;
        public MainForm.ShowUI ShowState = MainForm.ShowUI.HaveClosed;//是否显示滑动画面
        /// <summary>
        /// True when a non-empty title was passed in, and set to true after a publish so Cancel
        /// shows the published notice.
        /// </summary>
        private bool ShowNotice;

        /// <summary>
        /// Sets fonts and paint styles only, so IsGuanLiYuan and ShowNotice stay false and Load
        /// lays the form out as a viewer with no notice.
        /// </summary>
        public GroupNoticeSlide()
        {
            InitializeComponent();

            // Must follow InitializeComponent, because it replaces the designer's fonts and turns
            // off the Font autoscaling the designer set.
            SetUIFont();

            // Double-buffered user painting, redrawn on every resize, to cut flicker.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // Each channel is parsed from a hex string, and equal channels give a gray.
            labeltitle.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16));
            
            labelcancel.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            labeledit.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            labelnoresult.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
            this.ShowInTaskbar = false;
        }

        /// <summary>
        /// Parameters are the admin flag, the current notice title and text, the group id and the
        /// admin name; a null or empty title means "no notice" whatever noticetext holds.
        /// </summary>
        public GroupNoticeSlide(bool IsGuanLiYuan1, string noticetitle, string noticetext, string groupid1, string guanliyuanname1)
        {
            InitializeComponent();
            SetUIFont();
            // Three slider shades, lightest for the default state and darkest for the pressed
            // state.
            this.groupNotice1.ScrollSliderDefaultColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            this.groupNotice1.ScrollSliderInColor= Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16));
            this.groupNotice1.ScrollSliderDownColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));

            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            labeltitle.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16));
            labeltitle.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16));
            labelcancel.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            labeledit.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            labelnoresult.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));

            this.IsGuanLiYuan = IsGuanLiYuan1;
            this.Groupid = groupid1;
            guanliyuanname = guanliyuanname1;
            //管理员
            if (IsGuanLiYuan == true)
            {
                paneledit.Visible = true;
                // Uses the form size at construction time, and Load repeats this with the final
                // size; the notice fills from y=30 down to 52 pixels above the bottom, which
                // leaves room for the edit button.
                groupNotice1.Size = new Size(this.Width, this.Height - 30 - 52);
                groupNotice1.Location = new Point(0, 30);
            }
            else
            {
                groupNotice1.Size = new Size(this.Width, this.Height - 30);
                groupNotice1.Location = new Point(0, 30);
                paneledit.Visible = false;
            }
            panelcancel.Visible = false;
            panelsend.Visible = false;
            if (string.IsNullOrEmpty(noticetitle) == true)
            {
                ShowNotice = false;
            }
            else
            {
                ShowNotice = true;
            }

            // The form's flag and the control's own ShowNotice are kept in step on both branches.
            if (ShowNotice == false)
            {
                pictureBoxnoresult.Visible = true;
                labelnoresult.Visible = true;
                groupNotice1.Visible = false;
                this.groupNotice1.ShowNotice = false;
            }
            else
            {
                pictureBoxnoresult.Visible = false;
                labelnoresult.Visible = false;
                groupNotice1.Visible = true;
                this.groupNotice1.Title = noticetitle;
                this.groupNotice1.NoticeText = noticetext;
                this.groupNotice1.ShowNotice = true;
            }


            // Hidden until edit mode, and given the same area as the admin notice view.
            this.textBox1.Visible = false;
            this.textBox1.Size = new Size(this.Width, this.Height - 30 - 52);
            this.textBox1.Location = new Point(0, 30);
            this.ShowInTaskbar = false;
        }

        /// <summary>
        /// Receives close, empty-content and publish events; every raise checks for null, so
        /// without a subscriber these actions only change the local UI.
        /// </summary>
        public event ClickEventHandler ClickSend;

        /// <summary>
        /// Fonts are 14 pixels in GraphicsUnit.Pixel, which fits AutoScaleMode.None, since neither
        /// scales with DPI.
        /// </summary>
        private void SetUIFont()
        {
            this.AutoScaleMode = AutoScaleMode.None;
            this.labelcancel.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            this.labeledit.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            this.labelnoresult.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            this.labeltitle.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            this.labelsend.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
        }

        /// <summary>
        /// Lays the form out again once it has its shown size; the branches match the constructor's
        /// choices of admin or viewer and notice or placeholder.
        /// </summary>
        private void Form18_Load(object sender, EventArgs e)
        {
            labeltitle.Size = new Size(150, 30);
            labeltitle.Location = new Point(0, 0);
            pictureBox1.Size = new Size(30, 30);
            pictureBox1.Location = new Point(this.Width - pictureBox1.Width - 6, 0);
            if (IsGuanLiYuan == true)
            {
                // Centered horizontally, and vertically within the bottom 52-pixel strip: with a
                // height of 564 and a 30-pixel panel, y = 564 - 52 + 11 = 523.
                paneledit.Location = new Point((this.Width - paneledit.Width) / 2, this.Height - 52 + (52 - paneledit.Height) / 2);
                if (ShowNotice == false)
                {
                    // Centers the 116-pixel block (88 image, 8 gap, 20 label) between the title
                    // strip and the button strip: with a height of 564 the area is 482, so y = 30
                    // + (482 - 116) / 2 = 213, and the label sits at 213 + 88 + 8 = 309.
                    pictureBoxnoresult.Location = new Point((this.Width - pictureBoxnoresult.Width) / 2, 30 + ((this.Height - 52 - 30) - (88 + 20 + 8)) / 2);
                    labelnoresult.Location = new Point((this.Width - labelnoresult.Width) / 2, pictureBoxnoresult.Location.Y + pictureBoxnoresult.Height + 8);
                }
                else
                {
                    groupNotice1.Size = new Size(this.Width, this.Height - 30 - 52);
                    groupNotice1.Location = new Point(0, 30);
                }
            }
            else
            {
                if (ShowNotice == false)
                {
                    // Same as the admin case but with no button strip: with a height of 564 the
                    // area is 534, so y = 30 + (534 - 116) / 2 = 239.
                    pictureBoxnoresult.Location = new Point((this.Width - pictureBoxnoresult.Width) / 2, 30 + ((this.Height - 30) - (88 + 20 + 8)) / 2);
                    labelnoresult.Location = new Point((this.Width - labelnoresult.Width) / 2, pictureBoxnoresult.Location.Y + pictureBoxnoresult.Height + 8);
                }
                else
                {
                    groupNotice1.Size = new Size(this.Width, this.Height - 30);
                    groupNotice1.Location = new Point(0, 30);
                }
            }
        }

        /// <summary>
        /// Only the title and the close button are re-placed on resize; the rest keeps the
        /// positions that Load, edit or cancel last set.
        /// </summary>
        private void GroupDetailRight_Resize(object sender, EventArgs e)
        {
            labeltitle.Size = new Size(150, 30);
            labeltitle.Location = new Point(0, 0);
            pictureBox1.Size = new Size(30, 30);
            // Right-aligned with a 6-pixel margin: a width of 360 gives x = 324.
            pictureBox1.Location = new Point(this.Width - pictureBox1.Width - 6, 0);



        }

        #region 关闭按钮

        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            pictureBox1.Image = solnotra.Properties.Resources.guan_bi_5;
            Cursor = Cursors.Hand;
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Arrow;
            pictureBox1.Image = solnotra.Properties.Resources.guan_bi_4;
        }

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBox1.Image = solnotra.Properties.Resources.guan_bi_6;
        }

        /// <summary>
        /// Restores the normal image and raises CloseRightGroupNotice; the form does not hide or
        /// close itself, which is left to the listener.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBox1.Image = solnotra.Properties.Resources.guan_bi_4;
            if (ClickSend != null)
            {
                About.ClickMoreItemEventArgs e1 = new About.ClickMoreItemEventArgs(About.ClickMoreType.CloseRightGroupNotice, false);
                ClickSend(this, e1);
            }
        }
        #endregion

        /// <summary>
        /// Every button here uses image 1 for normal, 2 for hover and 3 for pressed.
        /// </summary>
        private void labelsend_MouseEnter(object sender, EventArgs e)
        {
            Cursor = Cursors.Hand;
            panelsend.BackgroundImage = solnotra.Properties.Resources.fa_song_ti_jiao_2;
        }

        private void labelsend_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Arrow;
            panelsend.BackgroundImage = solnotra.Properties.Resources.fa_song_ti_jiao_1;
        }

        private void labelsend_MouseDown(object sender, MouseEventArgs e)
        {
            panelsend.BackgroundImage = solnotra.Properties.Resources.fa_song_ti_jiao_3;
        }

        /// <summary>
        /// Publishes on any mouse-up over the label, and leaves the pressed image in place if
        /// validation fails.
        /// </summary>
        private void labelsend_MouseUp(object sender, MouseEventArgs e)
        {
            sendnewnotice();
        }

        /// <summary>
        /// 编辑公告
        /// </summary>
        private void labeledit_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            paneledit.BackgroundImage = solnotra.Properties.Resources.tong_yong_xian_xing_an_niu_2;
        }

        private void labeledit_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            paneledit.BackgroundImage = solnotra.Properties.Resources.tong_yong_xian_xing_an_niu_1;
        }

        private void labeledit_MouseDown(object sender, MouseEventArgs e)
        {
            paneledit.BackgroundImage = solnotra.Properties.Resources.tong_yong_xian_xing_an_niu_3;
        }

        /// <summary>
        /// Enters edit mode with an empty text box, because cancel and publish both clear it, so
        /// the current notice is not prefilled.
        /// </summary>
        private void labeledit_MouseUp(object sender, MouseEventArgs e)
        {
            paneledit.BackgroundImage = solnotra.Properties.Resources.tong_yong_xian_xing_an_niu_1;
            groupNotice1.Visible = false;
            paneledit.Visible = false;
            pictureBoxnoresult.Visible = false;
            labelnoresult.Visible = false;
            textBox1.Visible = true;
            textBox1.Focus();
            panelsend.Visible = true;
            panelcancel.Visible = true;
            textBox1.Size = new Size(this.Width, this.Height - 30 - 52);
            textBox1.Location = new Point(0, 30);
            panelsend.Size = new Size(94, 30);
            panelcancel.Size = new Size(94, 30);
            // Centers two 94-pixel buttons 26 pixels apart: a width of 360 gives send x = (360 -
            // 188 - 26) / 2 = 73 and cancel x = 73 + 94 + 26 = 193.
            panelsend.Location = new Point((this.Width - panelsend.Width * 2 - 26) / 2, this.Height - 52 + (52 - panelsend.Height) / 2);
            panelcancel.Location = new Point(panelsend.Location.X + panelsend.Width + 26, panelsend.Location.Y);
        }


        /// <summary>
        /// 取消编辑
        /// </summary>
        private void labelcancel_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            panelcancel.BackgroundImage = solnotra.Properties.Resources.qu_xiao_2;
        }

        private void labelcancel_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            panelcancel.BackgroundImage = solnotra.Properties.Resources.qu_xiao_1;
        }

        private void labelcancel_MouseDown(object sender, MouseEventArgs e)
        {
            panelcancel.BackgroundImage = solnotra.Properties.Resources.qu_xiao_3;
        }

        /// <summary>
        /// Drops the typed text and returns to view mode, showing the notice or the placeholder
        /// according to ShowNotice.
        /// </summary>
        private void labelcancel_MouseUp(object sender, MouseEventArgs e)
        {
            panelcancel.BackgroundImage = solnotra.Properties.Resources.qu_xiao_1;
            panelsend.Visible = false;
            panelcancel.Visible = false;
            textBox1.Visible = false;
            paneledit.Visible = true;
            paneledit.Location = new Point((this.Width - paneledit.Width) / 2, this.Height - 52 + (52 - paneledit.Height) / 2);
            this.textBox1.Text = "";
            if (ShowNotice == true)
            {
                groupNotice1.Visible = true;
            }
            else
            {
                pictureBoxnoresult.Visible = true;
                labelnoresult.Visible = true;
            }
        }

        /// <summary>
        /// Signature for ClickSend; the argument type and its action kinds come from About.
        /// </summary>
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);


        /// <summary>
        /// Only null or empty text is rejected, so text made of whitespace alone is published.
        /// </summary>
        private void sendnewnotice()
        {

            string noticetext = this.textBox1.Text;
            if (string.IsNullOrEmpty(noticetext) == true)
            {

                // Raises ShowTiShiContent with the message and the group id, then returns and
                // keeps edit mode open so the text can be corrected.
                About.ClickMoreItemEventArgs args2 = new About.ClickMoreItemEventArgs(About.ClickMoreType.ShowTiShiContent, "群公告内容不能为空");
                args2.submitcontent = "群公告内容不能为空";
                args2.companyid = this.Groupid;
                if (ClickSend != null)
                {
                    ClickSend(this, args2);
                }
                return;
            }
            panelsend.BackgroundImage = solnotra.Properties.Resources.fa_song_ti_jiao_1;
            panelcancel.Visible = false;
            panelsend.Visible = false;
            textBox1.Visible = false;
            paneledit.Visible = true;
            // Safe to clear here because the text was already read into noticetext.
            this.textBox1.Text = "";
            paneledit.Location = new Point((this.Width - paneledit.Width) / 2, this.Height - 52 + (52 - paneledit.Height) / 2);
            //显示
            string timeString2 = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // The title is built locally from the admin name and the local time in yyyy-MM-dd
            // HH:mm:ss format.
            this.groupNotice1.Title = (guanliyuanname + "更新于" + timeString2);
            this.groupNotice1.NoticeText = noticetext;
            this.groupNotice1.ShowNotice = true;
            this.groupNotice1.Visible = true;
            // Makes a later cancel show this notice instead of the placeholder.
            ShowNotice = true;
            // Raised after the local display has already changed, so the view does not depend on
            // what the listener does.
            if (ClickSend != null)
            {
                About.ClickMoreItemEventArgs e1 = new About.ClickMoreItemEventArgs(About.ClickMoreType.SendGroupNotice, noticetext);
                e1.companyid = this.Groupid;
                ClickSend(this, e1);
            }
        }
    }
}
