/*
 * Lays out the chat view's child controls by hand, draws its title text, and watches a
 * remote-desktop session. The paint handler and the resize handler both compute sizes and
 * positions from the control's current Width and Height. They use one of two layouts: one with the
 * 225-pixel remote panel docked on the right when ShowYuanCheng is set, and one at full width
 * without it. The resize handler measures the three status labels into MaxLabelLength, which the
 * paint handler reads but does not set, so labels are centred by the widths found at the last
 * resize. A timer tick ends a remote session when the peer goes offline, and a static helper
 * starts ffmpeg to save one frame of a video.
 */
using solnotra.CustomControl;
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace solnotra.RightPanel
{
    public partial class FriendChat : UserControl
    {
        /// <summary>
        /// Paint handler that draws the title text and also repositions child controls. The
        /// vertical bands, top to bottom, are a 50-pixel title bar with a 1-pixel rule at y 50, the
        /// chat panel, a 36-pixel toolbar row, a 72-pixel input panel, and a 36-pixel row holding
        /// the send button. Example with Height 600: input_y = 600-36-72-36-50 = 406, so the chat
        /// panel spans y 50 to 456, the toolbar 456 to 492, the input 492 to 564, and the send
        /// button sits at y 567.
        /// </summary>
        private void FriendChat2_Paint(object sender, PaintEventArgs e)
        {
            // The title font is sized in GraphicsUnit.Pixel, so measured widths are in the same
            // pixels as the layout; the last argument is the GDI character-set byte.
            var font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            var brush = new SolidBrush(Color.Black);
            // Header buttons are 30 by 30 at y 10, packed leftward from the right edge with a
            // 13-pixel margin and 10-pixel gaps; a group chat gets two of them.
            if (IsQun)
            {
                pictureBoxqunxiangqing.Size = new Size(30, 30);
                pictureBoxqunxiangqing.Location = new Point(this.Width - pictureBoxqunxiangqing.Width - 13, 10);

                pictureBoxqungonggao.Size = new Size(30, 30);
                pictureBoxqungonggao.Location = new Point(this.Width - pictureBoxqunxiangqing.Width - 13 - 10 - pictureBoxqungonggao.Width, 10);
            }
            else
            {
                // When memid equals the signed-in user's id, only the card button is placed here;
                // the resize handler also hides the settings and remote buttons in this case and
                // moves the multi-user button.
                if (this.memid == Func.PersonInfo.memId)
                {
                    pictureBoxmingpian.Size = new Size(30, 30);
                    pictureBoxmingpian.Location = new Point(this.Width - pictureBoxmingpian.Width - 13, 10);
                }
                else
                {
                    pictureBoxmingpian.Size = new Size(30, 30);
                    pictureBoxmingpian.Location = new Point(this.Width - pictureBoxmingpian.Width - 13, 10);

                    pictureBoxyuancheng.Size = new Size(30, 30);
                    // Each further button moves one 30-pixel width plus one 10-pixel gap to the
                    // left. With Width 800, the card button is at x 757, remote at 717, multi-user
                    // at 677 and settings at 637.
                    pictureBoxyuancheng.Location = new Point(this.Width - pictureBoxmingpian.Width * 2 - 13 - 10, 10);

                    pictureBoxduoren.Size = new Size(30, 30);
                    pictureBoxduoren.Location = new Point(this.Width - pictureBoxmingpian.Width * 3 - 13 - 20, 10);

                    pictureBoxshezhi.Size = new Size(30, 30);
                    pictureBoxshezhi.Location = new Point(this.Width - pictureBoxmingpian.Width * 4 - 13 - 30, 10);
                }
            }
            // Remote-desktop layout: the chat column gives up 226 pixels on the right, 225 for the
            // remote panel and 1 for the vertical divider.
            if (ShowYuanCheng)
            {
                if (!string.IsNullOrEmpty(TitleName))
                {
                    // A shortened title must end 10 pixels before the settings button, the
                    // leftmost header button in this layout.
                    int titleWidth = pictureBoxshezhi.Location.X - 10;
                    var size = e.Graphics.MeasureString(TitleName, font);
                    // Centres the text vertically inside the 50-pixel title bar.
                    var point = new PointF(0, (50 - size.Height) / 2);
                    // The whole title is drawn when it is narrower than the chat column; otherwise
                    // the loop below shortens it.
                    if (size.Width < this.Width - 225)
                    {
                        e.Graphics.DrawString(TitleName, font, brush, point);
                    }
                    else
                    {
                        var chuochuo = "...";
                        // Grows the prefix one character at a time until prefix plus "..." is
                        // wider than titleWidth, then draws the prefix one character shorter.
                        // Example: if 5 characters plus the dots are too wide, 4 characters plus
                        // the dots are drawn.
                        for (int i = 1; i < TitleName.Length; i++)
                        {
                            var paintString = TitleName.Substring(0, i) + chuochuo;
                            var litte_size = e.Graphics.MeasureString(paintString, font);
                            if (litte_size.Width > titleWidth)
                            {
                                paintString = TitleName.Substring(0, i - 1) + chuochuo;
                                e.Graphics.DrawString(paintString, font, brush, point);
                                break;
                            }
                        }
                    }
                }
                //绘制横线
                pictureBoxhengshang.Size = new Size(this.Width, 1);
                pictureBoxhengshang.Location = new Point(0, 50);
                // Height left for the chat panel after taking off the title bar (50), toolbar row
                // (36), input panel (72) and send row (36).
                var input_y = this.Height - 36 - 72 - 36 - 50;

                // When the font settings bar is open, the chat panel gives up 30 pixels and the
                // bar sits directly under it, so the rows below keep their positions.
                if (fontset != null && !fontset.IsDisposed && fontset.Visible)
                {
                    _ChatPanel1.Size = new Size(this.Width - 225 - 1, input_y - 30);
                    _ChatPanel1.Location = new Point(0, 50);

                    fontset.Size = new Size(this.Width - 225 - 1, 30);
                    fontset.Location = new Point(0, _ChatPanel1.Location.Y + _ChatPanel1.Height);
                }
                else
                {
                    _ChatPanel1.Size = new Size(this.Width - 225 - 1, input_y);
                    _ChatPanel1.Location = new Point(0, 50);
                }
                // The remote panel starts at y 51, just under the 1-pixel rule, and fills the rest
                // of the height; with Width 800 it covers x 575 to 800.
                panelremote.Size = new Size(225, this.Height - 51);
                panelremote.Location = new Point(this.Width - 225, 51);
                pictureBoxzhuomian.Size = new Size(178, 94);
                // The preview image is centred horizontally: (225-178)/2 = 23.
                pictureBoxzhuomian.Location = new Point((panelremote.Width - pictureBoxzhuomian.Width) / 2, 52);
                panellabel.Size = new Size(panelremote.Width, 57);
                // The status labels and buttons are measured from the panel's bottom edge, so they
                // move as the height changes while the preview stays at the top.
                panellabel.Location = new Point(0, panelremote.Height - 148 - panellabel.Height);
                // All three labels are centred by the widest one, so their left edges line up.
                label1.Location = new Point((panellabel.Width - MaxLabelLength) / 2, 0);
                label2.Location = new Point((panellabel.Width - MaxLabelLength) / 2, 20);
                label3.Location = new Point((panellabel.Width - MaxLabelLength) / 2, 40);
                // Only one button set is laid out: cancel when it is visible, else accept and deny
                // when accept is visible, else disconnect. Each button is 94 wide and centred at x
                // (225-94)/2 = 65; deny's bottom edge is 42 pixels below accept's.
                if (panelcancel.Visible)
                {
                    panelcancel.Size = new Size(94, 30);
                    panelcancel.Location = new Point((panelremote.Width - panelcancel.Width) / 2, panelremote.Height - 82 - panelcancel.Height);
                }
                else if (panelaccept.Visible)
                {
                    panelaccept.Size = new Size(94, 30);
                    panelaccept.Location = new Point((panelremote.Width - panelaccept.Width) / 2, panelremote.Height - 82 - panelaccept.Height);


                    paneldeny.Size = new Size(94, 30);
                    paneldeny.Location = new Point((panelremote.Width - panelaccept.Width) / 2, panelremote.Height - 40 - paneldeny.Height);
                }
                else
                {
                    paneldisconnect.Size = new Size(94, 30);
                    paneldisconnect.Location = new Point((panelremote.Width - paneldisconnect.Width) / 2, panelremote.Height - 82 - paneldisconnect.Height);
                }

                pictureBoxshu.Size = new Size(1, this.Height - 51);
                // The divider sits at x equal to the chat panel width, the one pixel between the
                // chat column and the remote panel.
                pictureBoxshu.Location = new Point(_ChatPanel1.Width, 51);
                pictureBoxshu.SizeMode = PictureBoxSizeMode.StretchImage;
                // While the agree-or-ignore control is a child, it covers the bottom 144 pixels,
                // exactly the toolbar, input and send rows (36+72+36). The method then returns, so
                // none of those rows is repositioned on this paint.
                if (Controls.Contains(this.ControlAgreeOrIngore))
                {
                    ControlAgreeOrIngore.Size = new Size(this.Width, 144);
                    ControlAgreeOrIngore.Location = new Point(0, this.Height - ControlAgreeOrIngore.Height);
                    ControlAgreeOrIngore.BringToFront();
                    ControlAgreeOrIngore.Visible = true;
                    return;
                }

                // The toolbar row sits directly above the input panel and send row. At Height 600
                // its top is 600-72-36-36 = 456, which is where the chat panel ends when the font
                // bar is closed.
                var panelhistory_height = 36;
                panelhistory.Size = new Size(this.Width - 225 - 1, panelhistory_height);
                panelhistory.Location = new Point(0, this.Height - 72 - 36 - panelhistory.Height);
                pictureBoxHistorylInfor.Size = new Size(24, 24);
                pictureBoxHistorylInfor.Location = new Point(panelhistory.Width - 13 - pictureBoxHistorylInfor.Width, 5);
                // Toolbar icons are 26 pixels square at y 4, spaced about 37 pixels apart starting
                // from x 12.
                pictureBoxshuru.Size = new Size(26, 26);
                pictureBoxshuru.Location = new Point(12, 4);
                pictureBoxzhaopian.Size = new Size(26, 26);
                pictureBoxzhaopian.Location = new Point(50, 4);
                pictureBoxpaishe.Size = new Size(26, 26);
                pictureBoxpaishe.Location = new Point(86, 4);
                pictureBoxyuyin.Size = new Size(26, 26);
                pictureBoxyuyin.Location = new Point(123, 4);

                pictureBoxbiaoqing.Size = new Size(26, 26);
                pictureBoxbiaoqing.Location = new Point(160, 4);

                screenShotControl1.Size = new Size(26, 26);
                screenShotControl1.Location = new Point(197, 4);

                sendFile1.Size = new Size(26, 26);
                sendFile1.Location = new Point(234, 4);

                pictureBoxfontset.Size = new Size(26, 26);
                pictureBoxfontset.Location = new Point(271, 4);

                pictureBoxsend.Size = new Size(94, 30);
                // The send button is right-aligned in the chat column, leaving 226 for the remote
                // panel and divider plus a 6-pixel margin, and 3 pixels above the bottom. The hint
                // label is placed just left of it and centred vertically on it.
                pictureBoxsend.Location = new Point(this.Width - 226 - pictureBoxsend.Width - 6, this.Height - 33);

                labelshuoming.Location = new Point(pictureBoxsend.Location.X - labelshuoming.Width, pictureBoxsend.Location.Y + (pictureBoxsend.Height - labelshuoming.Height) / 2);

                #region 如果是显示语音的话
                // Voice mode: the recorder control, if added, takes the bottom 108 pixels of the
                // chat column, the height of the input panel plus the send row.
                if (ShowType1 == ShowType.ShowYuYin)
                {
                    if (Controls.Contains(this.record))
                    {
                        record.Size = new Size(this.Width - 225 - 1, 108);
                        record.Location = new Point(0, this.Height - record.Height);
                    }
                }
                #endregion

                #region 如果显示键盘
                // Keyboard mode: the 72-pixel input panel sits above the send row, and the chat
                // box is inset 8 pixels on each side, so 16 is taken from each dimension.
                if (ShowType1 == ShowType.ShowShuru)
                {
                    panelinput.Size = new Size(this.Width - 226, 72);
                    panelinput.Location = new Point(0, this.Height - 36 - panelinput.Height);
                    chatBox1.Size = new Size(panelinput.Width - 16, panelinput.Height - 16);
                    chatBox1.Location = new Point(8, 8);
                    chatBox1.Margin = new Padding(0);
                }
                #endregion

                #region 画横线
                // The 1-pixel rule is a child of the toolbar row, drawn along its top edge at the
                // row's width.
                pictureBoxheng.Size = new Size(panelhistory.Width, 1);
                pictureBoxheng.Location = new Point(0, 0);
                pictureBoxheng.SizeMode = PictureBoxSizeMode.StretchImage;
                #endregion
            }
            else
            {
                // Without a remote session, the remote panel and vertical divider are hidden, and
                // the chat panel, toolbar and input span the full width.
                panelremote.Visible = false;
                pictureBoxshu.Visible = false;
                #region 绘制当前标题
                if (!string.IsNullOrEmpty(TitleName))
                {
                    // The truncation limit depends on which header buttons are showing: for a
                    // group the notice button is leftmost, otherwise the settings button.
                    int titleWidth = 0;
                    if (IsQun)
                    {
                        titleWidth = pictureBoxqungonggao.Location.X - 10;
                    }
                    else
                    {
                        titleWidth = pictureBoxshezhi.Location.X - 10;
                    }
                    var size = e.Graphics.MeasureString(TitleName, font);
                    var point = new PointF(0, (50 - size.Height) / 2);
                    // The whole title is drawn when it is narrower than the control; otherwise it
                    // is cut down by the same prefix loop as in the remote layout.
                    if (size.Width < this.Width)
                    {
                        e.Graphics.DrawString(TitleName, font, brush, point);
                    }
                    else
                    {
                        var chuochuo = "...";
                        for (int i = 1; i < TitleName.Length; i++)
                        {
                            var paintString = TitleName.Substring(0, i) + chuochuo;
                            var litte_size = e.Graphics.MeasureString(paintString, font);
                            if (litte_size.Width > titleWidth)
                            {
                                paintString = TitleName.Substring(0, i - 1) + chuochuo;
                                e.Graphics.DrawString(paintString, font, brush, point);
                                break;
                            }
                        }
                    }
                }
                #endregion

                #region 绘制横线
                pictureBoxhengshang.Size = new Size(this.Width, 1);
                pictureBoxhengshang.Location = new Point(0, 50);
                var input_y = this.Height - 36 - 72 - 36 - 50;
                #endregion

                #region 绘制大小
                // Same font-bar rule as the remote layout, at full width.
                if (fontset != null && !fontset.IsDisposed && fontset.Visible)
                {
                    _ChatPanel1.Size = new Size(this.Width, input_y - 30);
                    _ChatPanel1.Location = new Point(0, 50);

                    fontset.Size = new Size(this.Width, 30);
                    fontset.Location = new Point(0, _ChatPanel1.Location.Y + _ChatPanel1.Height);
                }
                else
                {
                    _ChatPanel1.Size = new Size(this.Width, input_y);
                    _ChatPanel1.Location = new Point(0, 50);
                }
                #endregion

                #region 如果在添加界面上的话
                // Same overlay rule as the remote layout: the bottom 144 pixels are covered, and
                // the method returns before the rows below are laid out.
                if (Controls.Contains(this.ControlAgreeOrIngore))
                {
                    ControlAgreeOrIngore.Size = new Size(this.Width, 144);
                    ControlAgreeOrIngore.Location = new Point(0, this.Height - ControlAgreeOrIngore.Height);
                    ControlAgreeOrIngore.BringToFront();
                    ControlAgreeOrIngore.Visible = true;
                    return;
                }
                #endregion

                var panelhistory_height = 36;
                panelhistory.Size = new Size(this.Width, panelhistory_height);
                panelhistory.Location = new Point(0, this.Height - 72 - 36 - panelhistory.Height);
                pictureBoxHistorylInfor.Size = new Size(24, 24);
                pictureBoxHistorylInfor.Location = new Point(panelhistory.Width - 13 - pictureBoxHistorylInfor.Width, 5);
                pictureBoxshuru.Size = new Size(26, 26);
                pictureBoxshuru.Location = new Point(12, 4);
                pictureBoxzhaopian.Size = new Size(26, 26);
                pictureBoxzhaopian.Location = new Point(49, 4);
                pictureBoxpaishe.Size = new Size(26, 26);
                pictureBoxpaishe.Location = new Point(86, 4);
                pictureBoxyuyin.Size = new Size(26, 26);
                pictureBoxyuyin.Location = new Point(123, 4);

                pictureBoxbiaoqing.Size = new Size(26, 26);
                pictureBoxbiaoqing.Location = new Point(160, 4);

                screenShotControl1.Size = new Size(26, 26);
                screenShotControl1.Location = new Point(197, 4);

                sendFile1.Size = new Size(26, 26);
                sendFile1.Location = new Point(234, 4);

                pictureBoxfontset.Size = new Size(26, 26);
                pictureBoxfontset.Location = new Point(271, 4);

                #region 画横线
                pictureBoxheng.Size = new Size(panelhistory.Width, 1);
                pictureBoxheng.Location = new Point(0, 0);
                pictureBoxheng.SizeMode = PictureBoxSizeMode.StretchImage;
                #endregion

                #region 如果是显示语音的话
                // The recorder matches the chat panel width, which in this layout is the full
                // control width.
                if (ShowType1 == ShowType.ShowYuYin)
                {
                    if (Controls.Contains(this.record))
                    {
                        record.Size = new Size(_ChatPanel1.Width, 108);
                        record.Location = new Point(0, this.Height - record.Height);
                    }
                }
                #endregion
                #region 如果显示键盘
                if (ShowType1 == ShowType.ShowShuru)
                {
                    pictureBoxsend.Size = new Size(94, 30);
                    // The send button's right offset here is CurrentReleatedIssueWidth instead of
                    // the fixed 226 used in the remote layout, and it is only placed in keyboard
                    // mode.
                    pictureBoxsend.Location = new Point(this.Width - CurrentReleatedIssueWidth - pictureBoxsend.Width - 6, this.Height - 33);
                    labelshuoming.Location = new Point(pictureBoxsend.Location.X - labelshuoming.Width, pictureBoxsend.Location.Y + (pictureBoxsend.Height - labelshuoming.Height) / 2);
                    panelinput.Size = new Size(this.Width, 72);
                    panelinput.Location = new Point(0, this.Height - 36 - panelinput.Height);
                    chatBox1.Size = new Size(panelinput.Width - 16, panelinput.Height - 16);
                    chatBox1.Location = new Point(8, 8);
                    chatBox1.Margin = new Padding(0);
                }
                #endregion

                // If the AtForm is open, it is laid over the top-left of the chat panel at the
                // panel's width and keeps its own height.
                if (AtForm != null && !AtForm.IsDisposed)
                {
                    AtForm.Size = new Size(_ChatPanel1.Width, AtForm.Height);
                    AtForm.Location = new Point(_ChatPanel1.Location.X, _ChatPanel1.Location.Y);
                }
            }
        }

        /// <summary>
        /// Resize handler that repeats the paint layout without drawing text. It does not adjust
        /// for the font settings bar. It hides the settings and remote buttons in a self chat,
        /// recomputes MaxLabelLength, does not return early when the agree-or-ignore control is
        /// present, and repositions the AtForm after either layout.
        /// </summary>
        private void FriendChat_Resize(object sender, EventArgs e)
        {
            if (IsQun)
            {
                pictureBoxqunxiangqing.Size = new Size(30, 30);
                pictureBoxqunxiangqing.Location = new Point(this.Width - pictureBoxqunxiangqing.Width - 13, 10);

                pictureBoxqungonggao.Size = new Size(30, 30);
                pictureBoxqungonggao.Location = new Point(this.Width - pictureBoxqunxiangqing.Width - 13 - 10 - pictureBoxqungonggao.Width, 10);
            }
            else
            {
                // In a chat with oneself, the settings and remote buttons are hidden, and the
                // multi-user button takes the second slot at x Width-73.
                if (this.memid == Func.PersonInfo.memId)
                {
                    pictureBoxshezhi.Visible = false;
                    pictureBoxyuancheng.Visible = false;

                    pictureBoxmingpian.Size = new Size(30, 30);
                    pictureBoxmingpian.Location = new Point(this.Width - pictureBoxmingpian.Width - 13, 10);

                    pictureBoxduoren.Size = new Size(30, 30);
                    pictureBoxduoren.Location = new Point(this.Width - pictureBoxmingpian.Width * 2 - 13 - 10, 10);
                }
                else
                {
                    pictureBoxmingpian.Size = new Size(30, 30);
                    pictureBoxmingpian.Location = new Point(this.Width - pictureBoxmingpian.Width - 13, 10);

                    pictureBoxyuancheng.Size = new Size(30, 30);
                    pictureBoxyuancheng.Location = new Point(this.Width - pictureBoxmingpian.Width * 2 - 13 - 10, 10);

                    pictureBoxduoren.Size = new Size(30, 30);
                    pictureBoxduoren.Location = new Point(this.Width - pictureBoxmingpian.Width * 3 - 13 - 20, 10);

                    pictureBoxshezhi.Size = new Size(30, 30);
                    pictureBoxshezhi.Location = new Point(this.Width - pictureBoxmingpian.Width * 4 - 13 - 30, 10);
                }
            }
            if (ShowYuanCheng)
            {
                //绘制横线
                pictureBoxhengshang.Size = new Size(this.Width, 1);
                pictureBoxhengshang.Location = new Point(0, 50);
                var input_y = this.Height - 36 - 72 - 36 - 50;

                // The chat panel gets the full input_y here; the paint handler takes 30 off it
                // when the font settings bar is visible.
                _ChatPanel1.Size = new Size(this.Width - 225 - 1, input_y);
                _ChatPanel1.Location = new Point(0, 50);


                panelremote.Size = new Size(225, this.Height - 51);
                panelremote.Location = new Point(this.Width - 225, 51);
                pictureBoxzhuomian.Size = new Size(178, 94);
                pictureBoxzhuomian.Location = new Point((panelremote.Width - pictureBoxzhuomian.Width) / 2, 52);
                panellabel.Size = new Size(panelremote.Width, 57);
                panellabel.Location = new Point(0, panelremote.Height - 148 - panellabel.Height);
                // Stores the widest of the three labels for both handlers to centre by. Example:
                // widths 120, 150 and 90 give 150, so every label's left edge is (225-150)/2 = 37.
                MaxLabelLength = label1.Width;
                if (label2.Width > MaxLabelLength)
                {
                    MaxLabelLength = label2.Width;
                }
                if (label3.Width > MaxLabelLength)
                {
                    MaxLabelLength = label3.Width;
                }
                label1.Location = new Point((panellabel.Width - MaxLabelLength) / 2, 0);
                label2.Location = new Point((panellabel.Width - MaxLabelLength) / 2, 20);
                label3.Location = new Point((panellabel.Width - MaxLabelLength) / 2, 40);
                if (panelcancel.Visible)
                {
                    panelcancel.Size = new Size(94, 30);
                    panelcancel.Location = new Point((panelremote.Width - panelcancel.Width) / 2, panelremote.Height - 82 - panelcancel.Height);
                }
                else if (panelaccept.Visible)
                {
                    panelaccept.Size = new Size(94, 30);
                    panelaccept.Location = new Point((panelremote.Width - panelaccept.Width) / 2, panelremote.Height - 82 - panelaccept.Height);


                    paneldeny.Size = new Size(94, 30);
                    paneldeny.Location = new Point((panelremote.Width - panelaccept.Width) / 2, panelremote.Height - 40 - paneldeny.Height);
                }
                else
                {
                    paneldisconnect.Size = new Size(94, 30);
                    paneldisconnect.Location = new Point((panelremote.Width - paneldisconnect.Width) / 2, panelremote.Height - 82 - paneldisconnect.Height);
                }

                pictureBoxshu.Size = new Size(1, this.Height - 51);
                pictureBoxshu.Location = new Point(_ChatPanel1.Width, 51);
                pictureBoxshu.SizeMode = PictureBoxSizeMode.StretchImage;

                #region 同意与拒绝页面
                // This branch does not return, so the rows below are still laid out beneath the
                // overlay; when the control exists but is not a child, it is hidden.
                if (Controls.Contains(this.ControlAgreeOrIngore))
                {
                    ControlAgreeOrIngore.Size = new Size(this.Width, 144);
                    ControlAgreeOrIngore.Location = new Point(0, this.Height - ControlAgreeOrIngore.Height);
                    ControlAgreeOrIngore.BringToFront();
                    ControlAgreeOrIngore.Visible = true;
                }
                else if (ControlAgreeOrIngore != null)
                {
                    ControlAgreeOrIngore.Visible = false;
                }
                #endregion

                var panelhistory_height = 36;

                panelhistory.Size = new Size(this.Width - 225 - 1, panelhistory_height);
                panelhistory.Location = new Point(0, this.Height - 72 - 36 - panelhistory.Height);
                pictureBoxHistorylInfor.Size = new Size(24, 24);
                pictureBoxHistorylInfor.Location = new Point(panelhistory.Width - 13 - pictureBoxHistorylInfor.Width, 5);
                pictureBoxshuru.Size = new Size(26, 26);
                pictureBoxshuru.Location = new Point(12, 4);
                pictureBoxzhaopian.Size = new Size(26, 26);
                pictureBoxzhaopian.Location = new Point(50, 4);
                pictureBoxpaishe.Size = new Size(26, 26);
                pictureBoxpaishe.Location = new Point(86, 4);
                pictureBoxyuyin.Size = new Size(26, 26);
                pictureBoxyuyin.Location = new Point(123, 4);

                pictureBoxbiaoqing.Size = new Size(26, 26);
                pictureBoxbiaoqing.Location = new Point(160, 4);

                screenShotControl1.Size = new Size(26, 26);
                screenShotControl1.Location = new Point(197, 4);

                sendFile1.Size = new Size(26, 26);
                sendFile1.Location = new Point(234, 4);

                pictureBoxfontset.Size = new Size(26, 26);
                pictureBoxfontset.Location = new Point(271, 4);

                #region 画横线
                pictureBoxheng.Size = new Size(panelhistory.Width, 1);
                pictureBoxheng.Location = new Point(0, 0);
                pictureBoxheng.SizeMode = PictureBoxSizeMode.StretchImage;
                #endregion

                pictureBoxsend.Size = new Size(94, 30);
                // Same send button and hint label placement as the paint handler's remote layout,
                // but here it is done regardless of the display mode.
                pictureBoxsend.Location = new Point(this.Width - 226 - pictureBoxsend.Width - 6, this.Height - 33);
                labelshuoming.Location = new Point(pictureBoxsend.Location.X - labelshuoming.Width, pictureBoxsend.Location.Y + (pictureBoxsend.Height - labelshuoming.Height) / 2);

                #region 如果是显示语音的话
                if (ShowType1 == ShowType.ShowYuYin)
                {
                    if (Controls.Contains(this.record))
                    {
                        record.Size = new Size(this.Width - 225 - 1, 108);
                        record.Location = new Point(0, this.Height - record.Height);
                    }
                }
                #endregion

                #region 如果显示键盘
                if (ShowType1 == ShowType.ShowShuru)
                {
                    panelinput.Size = new Size(this.Width - 226, 72);
                    panelinput.Location = new Point(0, this.Height - 36 - panelinput.Height);
                    chatBox1.Size = new Size(panelinput.Width - 16, panelinput.Height - 16);
                    chatBox1.Location = new Point(8, 8);
                    chatBox1.Margin = new Padding(0);
                }
                #endregion
            }
            else
            {
                // Hides the remote panel and divider, as the paint handler does, so both paths
                // agree on visibility.
                panelremote.Visible = false;
                pictureBoxshu.Visible = false;
                //绘制横线
                pictureBoxhengshang.Size = new Size(this.Width, 1);
                pictureBoxhengshang.Location = new Point(0, 50);
                var input_y = this.Height - 36 - 72 - 36 - 50;

                _ChatPanel1.Size = new Size(this.Width, input_y);
                _ChatPanel1.Location = new Point(0, 50);

                #region 如果在添加界面上的话
                // The overlay is shown and brought to the front when it is a child; this branch
                // has no hide case.
                if (Controls.Contains(this.ControlAgreeOrIngore))
                {
                    ControlAgreeOrIngore.Size = new Size(this.Width, 144);
                    ControlAgreeOrIngore.Location = new Point(0, this.Height - ControlAgreeOrIngore.Height);
                    ControlAgreeOrIngore.BringToFront();
                    ControlAgreeOrIngore.Visible = true;
                }
                #endregion

                var panelhistory_height = 36;
                panelhistory.Size = new Size(this.Width, panelhistory_height);
                panelhistory.Location = new Point(0, this.Height - 72 - 36 - panelhistory.Height);
                pictureBoxHistorylInfor.Size = new Size(24, 24);
                pictureBoxHistorylInfor.Location = new Point(panelhistory.Width - 13 - pictureBoxHistorylInfor.Width, 5);
                pictureBoxshuru.Size = new Size(26, 26);
                pictureBoxshuru.Location = new Point(12, 4);
                pictureBoxzhaopian.Size = new Size(26, 26);
                pictureBoxzhaopian.Location = new Point(49, 4);
                pictureBoxpaishe.Size = new Size(26, 26);
                pictureBoxpaishe.Location = new Point(86, 4);
                pictureBoxyuyin.Size = new Size(26, 26);
                pictureBoxyuyin.Location = new Point(123, 4);

                pictureBoxbiaoqing.Size = new Size(26, 26);
                pictureBoxbiaoqing.Location = new Point(160, 4);

                screenShotControl1.Size = new Size(26, 26);
                screenShotControl1.Location = new Point(197, 4);

                pictureBoxfontset.Size = new Size(26, 26);
                pictureBoxfontset.Location = new Point(271, 4);

                #region 画横线
                pictureBoxheng.Size = new Size(panelhistory.Width, 1);
                pictureBoxheng.Location = new Point(0, 0);
                pictureBoxheng.SizeMode = PictureBoxSizeMode.StretchImage;
                #endregion

                if (ShowType1 == ShowType.ShowYuYin)
                {
                    if (Controls.Contains(this.record))
                    {
                        record.Size = new Size(_ChatPanel1.Width, 108);
                        record.Location = new Point(0, this.Height - record.Height);
                    }
                }
                // In the full-width layout the send button uses CurrentReleatedIssueWidth, and it
                // is only placed in keyboard mode.
                if (ShowType1 == ShowType.ShowShuru)
                {
                    pictureBoxsend.Size = new Size(94, 30);
                    pictureBoxsend.Location = new Point(this.Width - CurrentReleatedIssueWidth - pictureBoxsend.Width - 6, this.Height - 33);
                    labelshuoming.Location = new Point(pictureBoxsend.Location.X - labelshuoming.Width, pictureBoxsend.Location.Y + (pictureBoxsend.Height - labelshuoming.Height) / 2);
                    panelinput.Size = new Size(this.Width, 72);
                    panelinput.Location = new Point(0, this.Height - 36 - panelinput.Height);
                    chatBox1.Size = new Size(panelinput.Width - 16, panelinput.Height - 16);
                    chatBox1.Location = new Point(8, 8);
                    chatBox1.Margin = new Padding(0);
                }
            }
            // Runs after either layout, once the chat panel has its final size and position.
            if (AtForm != null && !AtForm.IsDisposed)
            {
                AtForm.Size = new Size(_ChatPanel1.Width, AtForm.Height);
                AtForm.Location = new Point(_ChatPanel1.Location.X, _ChatPanel1.Location.Y);
            }
        }

        /// <summary>
        /// 定时检查远程桌面的对方是否仍然在线
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Any exception is swallowed, so the tick handler does not throw; the timer stays
            // enabled and checks again on the next tick.
            try
            {
                // Acts only when the multimedia manager exists, a remote server connection is
                // flagged, and this chat's memid is the current remote peer. The IsNullOrEmpty
                // test keeps an empty memid from matching an empty RemoteID.
                if (Func.multimediaManager != null && Func.ConnectRemoteServer && Func.RemoteID == this.memid && !string.IsNullOrEmpty(Func.RemoteID))
                {
                    // When the peer is offline, the user is told, the remote view is closed, the
                    // shared remote id and control flag are cleared, and the timer is stopped so
                    // the notice appears once.
                    if (!Func.multimediaManager.IsUserOnline(this.memid))
                    {
                        this.ShowCommonTiShi("远程桌面已经断开");
                        CloseRemoteDesk();
                        Func.RemoteID = "";
                        Func.Control = false;
                        this.timer1.Enabled = false;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Starts ffmpeg from Func.VoicePath to write one frame of videoName as an image named
        /// newfilename under Func.ChatPersonImagePath. Returns that path, or an empty string if the
        /// process cannot be started.
        /// </summary>
        public static string GetPicFromVideo(string videoName, string widthAndHeight, string cutTimeFrame, string newfilename)
        {

            var exepath = System.IO.Path.Combine(Func.VoicePath, "ffmpeg.exe");
            var imagepath = System.IO.Path.Combine(Func.ChatPersonImagePath, newfilename);

            System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(exepath);
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            // ffmpeg arguments: -i input file, -y overwrite an existing output, -f image2 image
            // output, -ss seek to cutTimeFrame, -t 0.001 keep only a sliver so one frame is
            // written, and -s scale to widthAndHeight such as 320x240. Every value passes through
            // QuoteProcessArgument.
            psi.Arguments = " -i " + QuoteProcessArgument(videoName) + " -y -f image2 -ss " + QuoteProcessArgument(cutTimeFrame) + " -t 0.001 -s " + QuoteProcessArgument(widthAndHeight) + " " + QuoteProcessArgument(imagepath);
            try
            {
                // Start does not wait for ffmpeg to exit, so the image may not exist yet when the
                // path is returned.
                System.Diagnostics.Process.Start(psi);
                return imagepath;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Wraps a value in double quotes after removing any double quotes inside it, so a value
        /// with spaces stays one argument and cannot end the quoting early; null becomes an empty
        /// quoted pair. Example: my "clip".mp4 becomes "my clip.mp4".
        /// </summary>
        private static string QuoteProcessArgument(string value)
        {
            return "\"" + (value ?? "").Replace("\"", "") + "\"";
        }
    }
}
