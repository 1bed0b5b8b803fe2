/*
 * Handles the mouse events of the chat toolbar's picture-box buttons: on leave and mouse-up most
 * of them show their _1 image, on enter the _2 image and on mouse-down the _3 image, and enter and
 * leave also switch the whole control's cursor between hand and arrow. The clicks raise ClickSend
 * with an About.ClickMoreItemEventArgs whose type tells the owner what to do, and most pass memid
 * along. ShowType1 records which input panel is active and decides whether the emoticon button's
 * hover image may change. While ControlAgreeOrIngore is visible, the multi-person chat and
 * settings buttons neither change image nor raise events. The remote-control button lays out the
 * whole control for a request, and QunGonGaoWeiDu picks which image set the group-notice button
 * uses.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using JustLib.Controls;
using OMCS;
using OMCS.Passive;
using solnotra.CustomControl;
using static solnotra.Func;
using _CustomChatPanel;
using _ChatPanel;
using Aliyun.OSS;
using ThoughtWorks.QRCode.Codec;
using DevComponents.DotNetBar;
using System.Media;
using solnotra.Properties;

namespace solnotra.RightPanel
{
    public partial class FriendChat : UserControl
    {
        private void pictureBoxzhaopian_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            pictureBoxzhaopian.Image = Properties.Resources.zhao_pian_2;
        }

        private void pictureBoxzhaopian_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            pictureBoxzhaopian.Image = Properties.Resources.zhao_pian_1;
        }

        private void pictureBoxpaishe_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxpaishe.Image = Properties.Resources.pai_she_3;
        }

        /// <summary>
        /// Raises ClickSend twice, checking for null each time. The first call is a MouseClick
        /// notice with a null sender. The second passes a new PaiShe form as the sender with type
        /// OpenPaiShe. The form's own ClickSend is wired to HandelClickMore, so its choices come
        /// back to this control. This method sets a manual start position but neither places nor
        /// shows the form.
        /// </summary>
        private void pictureBoxpaishe_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBoxpaishe.Image = Properties.Resources.pai_she_1;
            if (ClickSend != null)
            {
                ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.MouseClick));
            }
            if (ClickSend != null)
            {
                PaiShe paishe = new PaiShe(false);
                paishe.StartPosition = FormStartPosition.Manual;
                paishe.ClickSend += new PaiShe.ClickEventHandler(HandelClickMore);
                ClickSend(paishe, new About.ClickMoreItemEventArgs(About.ClickMoreType.OpenPaiShe));
            }
        }

        private void pictureBoxmingpian_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            pictureBoxmingpian.Image = Properties.Resources.ge_ren_ming_pian_2;
        }

        private void pictureBoxmingpian_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            pictureBoxmingpian.Image = Properties.Resources.ge_ren_ming_pian_1;
        }

        private void pictureBoxmingpian_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxmingpian.Image = Properties.Resources.ge_ren_ming_pian_3;
        }

        /// <summary>
        /// The id goes into the event args twice, once through the constructor and once through the
        /// memid field.
        /// </summary>
        private void pictureBoxmingpian_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBoxmingpian.Image = Properties.Resources.ge_ren_ming_pian_1;
            string id = memid;
            if (ClickSend != null)
            {
                About.ClickMoreItemEventArgs As = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryPersonInfoAndShowCard, id);
                As.memid = id;
                ClickSend(this, As);
            }
        }

        /// <summary>
        /// SetLastSelected receives the previous SelectedIndex before the new panel is shown.
        /// SelectedIndex then becomes the button's position in panelhistory.Controls; IndexOf gives
        /// -1 if the button is not in that collection.
        /// </summary>
        private void pictureBoxyuyin_MouseClick(object sender, MouseEventArgs e)
        {
            SetLastSelected(SelectedIndex);
            ShowType1 = ShowType.ShowYuYin;
            ShowPanel();
            pictureBoxyuyin.Image = Properties.Resources.yu_yin_3;
            SelectedIndex = panelhistory.Controls.IndexOf(pictureBoxyuyin);
            if (ClickSend != null)
            {
                ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.MouseClick));
            }
        }

        /// <summary>
        /// While the emoticon panel is the active show type, hovering leaves the image alone, so
        /// the selected image stays on the button.
        /// </summary>
        private void pictureBoxbiaoqing_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            if (ShowType1 != ShowType.ShowBiaoQing)
            {
                pictureBoxbiaoqing.Image = Properties.Resources.biao_qing_2;
            }
        }

        private void pictureBoxbiaoqing_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (ShowType1 != ShowType.ShowBiaoQing)
            {
                pictureBoxbiaoqing.Image = Properties.Resources.biao_qing_1;
            }
        }

        /// <summary>
        /// The picker form is created on the first click and reused afterwards, because a selection
        /// only hides it. Its Owner is the third ancestor of this control, and the cast throws
        /// unless that ancestor is a Form.
        /// </summary>
        private void pictureBoxbiaoqing_MouseClick(object sender, MouseEventArgs e)
        {
            ShowType1 = ShowType.ShowBiaoQing;
            ShowPanel();
            if (expressionform == null)
            {
                expressionform = new ExpressionPackageForm();
                expressionform.ClickSend += new ExpressionPackageForm.ClickEventHandler(HandleSelectExpressionClickEvent);
                expressionform.StartPosition = FormStartPosition.Manual;
                expressionform.Owner = (Form)(this.Parent.Parent.Parent);
            }
            _ChatPanel1.m_EnterFocus = false;
            // Places the picker 50 px left of the button and 5 px above it. For example, a button
            // at screen point (400, 600) and a picker 300 px high give the location (350, 295).
            Point p = pictureBoxbiaoqing.PointToScreen(new Point(0, 0));
            expressionform.Location = new Point(p.X - 50, p.Y - expressionform.Height - 5);
            expressionform.Show();
            if (ClickSend != null)
            {
                ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.MouseClick));
            }
        }

        /// <summary>
        /// Favourites insert a copy of the stored image, with the id used as both names. Built-in
        /// emoticons are looked up by id in the Emoji resources and inserted as their code. An id
        /// with no matching image inserts nothing.
        /// </summary>
        private void HandleSelectExpressionClickEvent(Object sender, ClickItemEventArgs e)
        {
            String ID = e.RobotID;
            if (e.IsFavourite)
            {
                if (e.HeadImg != null)
                {
                    Bitmap bmp = new Bitmap(e.HeadImg);
                    chatBox1.InsertImage(bmp, ID, ID, false);
                }
            }
            else
            {
                Image img = Properties.Emoji.ResourceManager.GetObject(ID) as Image;
                if (img != null)
                {
                    // Built-in emoticons are inserted as the code "[Emoji_" + id + ".gif]" in the
                    // text, which the chat shows as the emoticon of that id.
                    String ImageName = ID + ".gif";
                    chatBox1.SelectedText = "[Emoji_" + ImageName + "]";
                }
            }

            // The picker is hidden after every selection, including one that inserted nothing, and
            // it is kept for the next click.
            if (expressionform != null && !expressionform.IsDisposed) expressionform.Hide();
        }

        /// <summary>
        /// Enabled is checked first, so once the else branch below has disabled the button, later
        /// mouse-ups do nothing until something sets Enabled again.
        /// </summary>
        private void pictureBoxyuancheng_MouseUp(object sender, MouseEventArgs e)
        {
            if (!pictureBoxyuancheng.Enabled)
            {
                return;
            }
            CurrentReleatedIssueWidth = 0;
            // The remote layout is applied only when the agree/ignore control is absent or
            // hidden. Otherwise the button is disabled, so a request cannot be laid out over a
            // pending prompt.
            if (ControlAgreeOrIngore == null || !ControlAgreeOrIngore.Visible)
            {
                ShowYuanCheng = true;
                panelremote.Visible = true;
                pictureBoxshu.Visible = true;

                // A 1 px vertical divider sits at the chat panel's right edge, running from y = 51
                // to the bottom.
                pictureBoxshu.Size = new Size(1, this.Height - 51);
                pictureBoxshu.Location = new Point(_ChatPanel1.Width, 51);
                pictureBoxshu.SizeMode = PictureBoxSizeMode.StretchImage;

                // The chat panel's height is Height − 194, which leaves room for the 50 px header
                // plus the toolbar, input and send rows (36 + 72 + 36). With Width 800 and Height
                // 600, the chat panel is 574 × 406, the divider is at x = 574, and the 225 px
                // remote panel starts at x = 575.
                int hhh = this.Height - 36 - 72 - 36 - 50;
                _ChatPanel1.Size = new Size(this.Width - 225 - 1, hhh);
                _ChatPanel1.Location = new Point(0, 50);

                pictureBoxhengshang.Size = new Size(this.Width, 1);
                pictureBoxhengshang.Location = new Point(0, 50);

                panelremote.Size = new Size(225, this.Height - 51);
                panelremote.Location = new Point(this.Width - 225, 51);

                panellabel.Size = new Size(panelremote.Width, 57);
                // The label block ends 148 px above the bottom of the remote panel. With Height
                // 600, the remote panel is 549 high, so the labels sit at y = 549 − 148 − 57 =
                // 344.
                panellabel.Location = new Point(0, panelremote.Height - 148 - panellabel.Height);
                if (ControlAgreeOrIngore != null)
                {
                    ControlAgreeOrIngore.Visible = false;
                }

                panelhistory.Size = new Size(this.Width - 226, 36);
                int iii = 72;
                // The 36 px toolbar starts at Height − 144, directly below the chat panel: with
                // Height 600 that is y = 456, which equals 50 + 406.
                panelhistory.Location = new Point(0, this.Height - iii - 36 - panelhistory.Height);

                label1.Text = "您正在请求";
                label2.Text = TitleName;
                label3.Text = "控制您的电脑";
                label1.Visible = true;
                label2.Visible = true;
                label3.Visible = true;
                // MaxLabelLength is the width of the widest of the three labels. The labels below
                // share one left edge, which centres the widest line in panellabel.
                MaxLabelLength = label1.Width;
                if (label2.Width > MaxLabelLength)
                {
                    MaxLabelLength = label2.Width;
                }
                if (label3.Width > MaxLabelLength)
                {
                    MaxLabelLength = label3.Width;
                }
                // The recorder is resized only while it is a child of this control.
                if (ShowType1 == ShowType.ShowYuYin)
                {
                    if (this.Controls.Contains(record))
                    {
                        record.Size = new Size(_ChatPanel1.Width, 108);
                        record.Location = new Point(0, this.Height - record.Height);
                        record.Refresh();
                    }
                }
                if (ShowType1 == ShowType.ShowShuru)
                {
                    // In text-input mode the 72 px input panel sits at Height − 108, above the
                    // send row, and the chat box fills it with an 8 px margin on every side.
                    panelinput.Size = new Size(this.Width - 226, 72);
                    panelinput.Location = new Point(0, this.Height - 36 - panelinput.Height);

                    chatBox1.Size = new Size(panelinput.Width - 16, panelinput.Height - 16);
                    chatBox1.Location = new Point(8, 8);
                    chatBox1.Margin = new Padding(0);
                }
                pictureBoxsend.Size = new Size(94, 30);
                // The send button sits 6 px left of the divider and 33 px from the bottom.
                // labelshuoming ends at the button's left edge and is centred on it vertically.
                pictureBoxsend.Location = new Point(this.Width - 226 - pictureBoxsend.Width - 6, this.Height - 33);
                labelshuoming.Location = new Point(pictureBoxsend.Location.X - labelshuoming.Width, pictureBoxsend.Location.Y + (pictureBoxsend.Height - labelshuoming.Height) / 2);

                label1.Location = new Point((panellabel.Width - MaxLabelLength) / 2, 0);
                label2.Location = new Point((panellabel.Width - MaxLabelLength) / 2, 20);
                label3.Location = new Point((panellabel.Width - MaxLabelLength) / 2, 40);

                // While the request is pending, cancel is the only one of the four action panels
                // that is shown.
                panelaccept.Visible = false;
                paneldeny.Visible = false;
                panelcancel.Visible = true;
                paneldisconnect.Visible = false;

                panelcancel.Size = new Size(94, 30);
                panelcancel.Location = new Point((panelremote.Width - panelcancel.Width) / 2, panelremote.Height - 82 - panelcancel.Height);

                // The toolbar icons are 26 px squares at y = 4, spaced 36 to 38 px apart from x =
                // 12 to x = 271.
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

                // 
                // pictureBoxHistorylInfor
                // 
                pictureBoxHistorylInfor.Size = new System.Drawing.Size(24, 24);
                // The history icon is right-aligned in the toolbar with a 13 px margin.
                pictureBoxHistorylInfor.Location = new Point(this.panelhistory.Width - 13 - this.pictureBoxHistorylInfor.Width, 5);
            }
            else
            {
                // When the agree/ignore prompt is visible, the button is disabled instead, and the
                // guard at the top of this method then blocks further clicks.
                pictureBoxyuancheng.Enabled = false;
            }
        }

        /// <summary>
        /// The multi-person chat button changes image only when the agree/ignore control is absent
        /// or hidden, the same condition its mouse-up needs before raising an event.
        /// </summary>
        private void pictureBoxduoren_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            if ((ControlAgreeOrIngore == null) || (!ControlAgreeOrIngore.Visible))
            {
                pictureBoxduoren.Image = Properties.Resources.duo_ren_liao_tian_2;
            }
        }

        private void pictureBoxduoren_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if ((ControlAgreeOrIngore == null) || (!ControlAgreeOrIngore.Visible))
            {
                pictureBoxduoren.Image = Properties.Resources.duo_ren_liao_tian_1;
            }
        }

        private void pictureBoxduoren_MouseDown(object sender, MouseEventArgs e)
        {
            if ((ControlAgreeOrIngore == null) || (!ControlAgreeOrIngore.Visible))
            {
                pictureBoxduoren.Image = Properties.Resources.duo_ren_liao_tian_3;
            }
        }

        private void pictureBoxduoren_MouseUp(object sender, MouseEventArgs e)
        {
            if ((ControlAgreeOrIngore == null) || (!ControlAgreeOrIngore.Visible))
            {
                pictureBoxduoren.Image = Properties.Resources.duo_ren_liao_tian_1;
                if (ClickSend != null)
                {
                    // The members are joined with a comma, the current user's memId first and then
                    // this chat's memid.
                    string memids = Func.PersonInfo.memId + "," + memid;
                    About.ClickMoreItemEventArgs I = new About.ClickMoreItemEventArgs(About.ClickMoreType.CreatMorePeopleChat, memids);
                    ClickSend(this, I);
                }
            }
        }

        private void pictureBoxshezhi_MouseDown(object sender, MouseEventArgs e)
        {
            if ((ControlAgreeOrIngore == null) || (!ControlAgreeOrIngore.Visible))
            {
                pictureBoxshezhi.Image = Properties.Resources.liao_tian_she_zhi_3;
            }
        }

        private void pictureBoxshezhi_MouseLeave(object sender, EventArgs e)
        {
            if ((ControlAgreeOrIngore == null) || (!ControlAgreeOrIngore.Visible))
            {
                pictureBoxshezhi.Image = Properties.Resources.liao_tian_she_zhi_1;
            }
        }

        private void pictureBoxshezhi_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            if ((ControlAgreeOrIngore == null) || (!ControlAgreeOrIngore.Visible))
            {
                pictureBoxshezhi.Image = Properties.Resources.liao_tian_she_zhi_2;
            }
        }

        /// <summary>
        /// On release this button shows its pressed _3 image, which stays until the pointer leaves.
        /// The event args carry an empty string to the constructor, and the chat's memid is set on
        /// the memid field.
        /// </summary>
        private void pictureBoxshezhi_MouseUp(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if ((ControlAgreeOrIngore == null) || (!ControlAgreeOrIngore.Visible))
            {
                pictureBoxshezhi.Image = Properties.Resources.liao_tian_she_zhi_3;
                if (ClickSend != null)
                {
                    About.ClickMoreItemEventArgs I = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryChatSet, "");
                    I.memid = memid;
                    ClickSend(this, I);
                }
            }
        }

        private void pictureBoxqunxiangqing_MouseEnter(object sender, EventArgs e)
        {
            pictureBoxqunxiangqing.Image = Properties.Resources.qun_xiang_qing_2;
            this.Cursor = Cursors.Hand;

        }

        private void pictureBoxqunxiangqing_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            pictureBoxqunxiangqing.Image = Properties.Resources.qun_xiang_qing_1;
        }

        private void pictureBoxqunxiangqing_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxqunxiangqing.Image = Properties.Resources.qun_xiang_qing_3;
        }

        private void pictureBoxqunxiangqing_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBoxqunxiangqing.Image = Properties.Resources.qun_xiang_qing_1;
            if (ClickSend != null)
            {
                // The group name travels in the companyname field and the group's id in memid.
                About.ClickMoreItemEventArgs As = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryGroupInfoAndShowCard);
                As.companyname = m_GroupName;
                As.memid = memid;
                ClickSend(this, As);
            }
        }

        /// <summary>
        /// QunGonGaoWeiDu chooses between the wei_du image set and the plain set in all four
        /// group-notice handlers. The early return keeps the plain image from overwriting the
        /// wei_du one.
        /// </summary>
        private void pictureBoxqungonggao_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            if (QunGonGaoWeiDu)
            {
                pictureBoxqungonggao.Image = Properties.Resources.qun_gong_gao_wei_du_2;
                return;
            }
            pictureBoxqungonggao.Image = Properties.Resources.qun_gong_gao_2;
        }

        private void pictureBoxqungonggao_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (QunGonGaoWeiDu)
            {
                pictureBoxqungonggao.Image = Properties.Resources.qun_gong_gao_wei_du_1;
                return;
            }
            pictureBoxqungonggao.Image = Properties.Resources.qun_gong_gao_1;
        }

        private void pictureBoxqungonggao_MouseDown(object sender, MouseEventArgs e)
        {
            if (QunGonGaoWeiDu)
            {
                pictureBoxqungonggao.Image = Properties.Resources.qun_gong_gao_wei_du_3;
                return;
            }
            pictureBoxqungonggao.Image = Properties.Resources.qun_gong_gao_3;
        }

        /// <summary>
        /// QueryGroupNotice is raised whatever the flag's value, and this handler does not clear
        /// the flag, so the button keeps the same image set afterwards.
        /// </summary>
        private void pictureBoxqungonggao_MouseUp(object sender, MouseEventArgs e)
        {
            if (QunGonGaoWeiDu)
            {
                pictureBoxqungonggao.Image = Properties.Resources.qun_gong_gao_wei_du_1;
            }
            else
            {
                pictureBoxqungonggao.Image = Properties.Resources.qun_gong_gao_1;
            }
            if (ClickSend != null)
            {
                About.ClickMoreItemEventArgs As = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryGroupNotice);
                As.memid = memid;
                ClickSend(this, As);
            }
        }
    }
}
