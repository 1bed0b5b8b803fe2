/*
 * Lays out the chat control's child controls from its current Width and Height. The left column
 * holds a 50-pixel title strip, the message area, an icon row, the input area and the send button.
 * The right column, ReleatedIssueWidth wide, holds two stacked related-issue panels. Chat_Paint
 * and Chat_Resize run the same placement arithmetic, so either event re-applies the layout;
 * Chat_Resize swallows exceptions, and only Chat_Paint places screenShotControl2. Which bottom
 * area is laid out depends on ShowType1 and, for the category view, on FirstMenuStatus and whether
 * panelNoMenu is visible.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Newtonsoft.Json;
using System.Media;
namespace solnotra.RightPanel
{
    /// <summary>
    /// 聊天面板
    /// </summary>
    public partial class Chat41 : UserControl
    {
        /// <summary>
        /// Recomputes every child's size and position on each paint. Below the 50-pixel title the
        /// left column stacks the message area, a 36-pixel icon row, the 72-pixel input panel and a
        /// 36-pixel send strip.
        /// </summary>
        private void Chat_Paint(object sender, PaintEventArgs e)
        {

            //title的宽度=自己宽度-（群体聊天：0    单聊：488+1）    高度=自己高度-其他两个控件的高度
            this.labeltitle.Size = new Size(this.Width - ReleatedIssueWidth, 50);
            this.labeltitle.TextAlign = ContentAlignment.MiddleLeft;
            this.labeltitle.Location = new Point(0, 0);

            //横线宽度=标题宽度  高度=1     位置=群体聊天：和labeltitle（1,195）  又聊：（1+488，0）
            this.pictureBoxhengshang.Size = new Size(this.Width, 1);
            // The rule sits at y=50, directly under the 50-high title, and spans the full width
            // including the right column.
            this.pictureBoxhengshang.Location = new Point(0, 50);

            //聊天面版width=1-7-488    height=y  
            int historyYY = 36;
            int lyHeight = 36;
            int inputHeight = 72;
            // Subtracts the title, icon row, input panel and send strip (50 + 36 + 72 + 36 = 194).
            // With Height 600 the message area gets 406 pixels and ends at y=456. Heights under
            // 194 make this value negative.
            int paneliheight = this.Height - historyYY - inputHeight - lyHeight - 50;
            // The left column is one pixel narrower than Width minus ReleatedIssueWidth, which
            // leaves room for the vertical divider.
            this._ChatPanel1.Size = new Size(this.Width - ReleatedIssueWidth - 1, paneliheight);
            this._ChatPanel1.Location = new Point(0, 50);

            //竖线 width=1  height=y
            this.pictureBoxshu.Size = new Size(1, this.Height - 50);
            // The divider's x equals the message area's width, so it fills the one-pixel gap
            // between the two columns.
            this.pictureBoxshu.Location = new Point(this._ChatPanel1.Width, 50);
            this.pictureBoxshu.SizeMode = PictureBoxSizeMode.StretchImage;

            //图表 重新装载  设置大小位置
            this.pictureBoxmodule.Size = new Size(30, 30);
            this.pictureBoxmodule.SizeMode = PictureBoxSizeMode.StretchImage;
            // The 30-pixel icon is 40 pixels from the right edge and 10 from the top, which
            // centres it vertically in the 50-pixel title (10 + 30 + 10).
            this.pictureBoxmodule.Location = new Point(this.Width - 40, 10);

            //历史面板位置  宽度等于输入框宽度 高度=36
            this.panelhistory.Size = new Size(this.Width - ReleatedIssueWidth - 1, 36);
            int mainTextTwoHeight = 72; //历史记录（12），分类(49),照片(86),拍摄(123),录音(160),表情(197),聊天发送(197)
            // Y is Height - 72 - 36 - 36 = Height - 144. With Height 600 that is 456, exactly
            // where the message area ends.
            this.panelhistory.Location = new System.Drawing.Point(0, this.Height - mainTextTwoHeight - 36 - this.panelhistory.Height);
            //历史记录画面定位
            this.pictureBoxHistorylInfor.Size = new System.Drawing.Size(24, 24);
            // Right-aligns the 24-pixel history icon with a 13-pixel margin inside the history
            // panel and centres it roughly in the 36-pixel row.
            this.pictureBoxHistorylInfor.Location = new System.Drawing.Point(this.panelhistory.Width - 13 - this.pictureBoxHistorylInfor.Width, 5);
            this.pictureBoxHistorylInfor.SizeMode = PictureBoxSizeMode.StretchImage;
            //添加聊天分类菜单位置校正
            this.pictureBoxshuru.Location = new System.Drawing.Point(12, 4);
            // The icons step 37 pixels apart from x=12 (12, 49, 86, 123, 160, 197). The x of 234
            // for screenShotControl2 continues the same sequence.
            this.pictureBoxfenlei.Location = new System.Drawing.Point(49, 4);
            this.pictureBoxzhaopian.Size = new System.Drawing.Size(26, 26);
            this.pictureBoxzhaopian.Location = new System.Drawing.Point(86, 4);
            this.pictureBoxpaishe.Size = new System.Drawing.Size(26, 26);
            this.pictureBoxpaishe.Location = new System.Drawing.Point(123, 4);
            this.pictureBoxyuyin.Location = new System.Drawing.Point(160, 4);
            this.pictureBoxbiaoqing.Location = new System.Drawing.Point(197, 4);
            // Chat_Resize has no matching line, so this control is only repositioned on paint.
            this.screenShotControl2.Location = new Point(234, 4);
            //开始两个横线的参数设置
            this.pictureBoxheng.Size = new Size(this.panelhistory.Width, 1);
            this.pictureBoxheng.Location = new Point(0, 0);
            this.pictureBoxheng.SizeMode = PictureBoxSizeMode.StretchImage;
            //一级相关事件控件属性
            int releatedIssueHeight = (this.Height - 50 - 2) / 2;
            this.relatedIssues1.Size = new Size(ReleatedIssueWidth, releatedIssueHeight);
            // Starts at y=51, one pixel below the top rule, and sits flush against the right edge.
            this.relatedIssues1.Location = new Point(this.Width - this.relatedIssues1.Width, 51);
            //一二级中间横线控件属性
            this.pictureBoxhengyou.Size = new Size(ReleatedIssueWidth, 1);
            // The middle rule goes right under relatedIssues1: 51 + 274 = 325 for Height 600.
            this.pictureBoxhengyou.Location = new Point(this.Width - this.relatedIssues1.Width, this.relatedIssues1.Height + this.relatedIssues1.Location.Y);
            //二级相关事件控件属性
            this.relatedIssues2.Size = new Size(225, this.Height - 1 - 50 - this.relatedIssues1.Height);
            this.relatedIssues2.Location = new Point(this.Width - this.relatedIssues2.Width, this.pictureBoxhengyou.Location.Y + this.pictureBoxhengyou.Height);


            // The recording panel is sized only when it is already among the child controls.
            if (this.ShowType1 == ShowType.ShowYuYin && this.Controls.Contains(this.record))
            {
                // The 108-pixel height equals the input panel plus the send strip (72 + 36), so it
                // covers the whole area below the history row.
                this.record.Size = new Size(this._ChatPanel1.Width, 108);
                this.record.Location = new Point(0, this.Height - this.record.Height);
                // Refresh forces an immediate repaint after the move rather than waiting for the
                // next paint.
                this.record.Refresh();
            }
            if (this.ShowType1 == ShowType.ShowShuru)
            {
                //对输入框的属性设置
                this.panelinput.Size = new Size(this.Width - ReleatedIssueWidth - 1, inputHeight);
                // Y is Height - 36 - 72. That places the input panel right below the history row
                // and leaves the bottom 36 pixels for the send strip.
                this.panelinput.Location = new System.Drawing.Point(0, this.Height - historyYY - this.panelinput.Height);
                //发送按钮
                this.pictureBoxsend.Size = new Size(94, 30);
                // Right-aligns the send button 6 pixels inside the left column and 3 pixels above
                // the bottom. With Height 600 its top is 600 - 30 - 3 = 567.
                this.pictureBoxsend.Location = new System.Drawing.Point(this.Width - ReleatedIssueWidth - 1 - this.pictureBoxsend.Width - 6, this.Height - this.pictureBoxsend.Height - 3);
                // The hint label's right edge touches the send button's left edge. It is centred
                // vertically on the button by half the height difference, rounded down.
                this.labelshuoming.Location = new System.Drawing.Point(this.pictureBoxsend.Location.X - this.labelshuoming.Width, this.pictureBoxsend.Location.Y + (this.pictureBoxsend.Height - this.labelshuoming.Height) / 2);
                //聊天输入框
                this.richTextBox1.Size = new Size(this.panelinput.Width - 16, this.panelinput.Height - 16);
                this.richTextBox1.Location = new Point(8, 8);
                this.richTextBox1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            }
            switch (this.ShowType1)
            {
                // The category view shares the 108 pixels below the history row between the menu
                // and the no-menu notice.
                case ShowType.ShowFenlei:
                    if (this.FirstMenuStatus == MenuStatus.Normal)
                    {
                        if (this.panelNoMenu.Visible)
                        {
                            this.panelNoMenu.Size = new Size(160, 36);
                            // The space below the history row is always 108 pixels here. With the
                            // 36-pixel notice and a 40-pixel menu band removed, (108 - 36 - 40) /
                            // 2 = 16, so the notice sits 16 pixels below the history row.
                            int noMenuTop = (this.Height - this.panelhistory.Location.Y - this.panelhistory.Height - this.panelNoMenu.Height - 40) / 2;
                            this.panelNoMenu.Location = new Point((this._ChatPanel1.Width - this.panelNoMenu.Width) / 2, this.panelhistory.Location.Y + this.panelhistory.Height + noMenuTop);
                            // With the notice shown, the menu keeps a 40-pixel band; without it,
                            // the menu gets the full 108 pixels.
                            this.MenuClassify1.Size = new Size(this._ChatPanel1.Width, 40);
                        }
                        else
                        {
                            this.MenuClassify1.Size = new Size(this._ChatPanel1.Width, 108);
                        }
                    }
                    else if (this.panelNoMenu.Visible)
                    {
                        this.panelNoMenu.Size = new Size(160, 36);
                        // With no menu band to reserve, the notice is centred in the full 108
                        // pixels: (108 - 36) / 2 = 36.
                        int noMenuTop = (this.Height - this.panelhistory.Location.Y - this.panelhistory.Height - this.panelNoMenu.Height) / 2;
                        this.panelNoMenu.Location = new Point((this._ChatPanel1.Width - this.panelNoMenu.Width) / 2, this.panelhistory.Location.Y + this.panelhistory.Height + noMenuTop);
                    }
                    break;
                default:
                    break;
            }
            
        }

        /// <summary>
        /// Runs the same layout as Chat_Paint, except that screenShotControl2 is not moved. The
        /// empty catch discards any exception, and every step after the line that threw is skipped
        /// for that resize.
        /// </summary>
        private void Chat_Resize(object sender, EventArgs e)
        {
            //重新设置大小
            try
            {
                //title的宽度=自己宽度-（群体聊天：0    单聊：488+1）    高度=自己高度-其他两个控件的高度
                this.labeltitle.Size = new Size(this.Width - ReleatedIssueWidth, 50);
                this.labeltitle.TextAlign = ContentAlignment.MiddleLeft;
                this.labeltitle.Location = new Point(0, 0);

                //横线宽度=标题宽度  高度=1     位置=群体聊天：和labeltitle（1,195）  又聊：（1+488，0）
                this.pictureBoxhengshang.Size = new Size(this.Width, 1);
                this.pictureBoxhengshang.Location = new Point(0, 50);

                //聊天面版width=1-7-488    height=y  
                int historyYY = 36;
                int lyHeight = 36;
                int inputHeight = 72;
                int paneliheight = this.Height - historyYY - inputHeight - lyHeight - 50;
                this._ChatPanel1.Size = new Size(this.Width - ReleatedIssueWidth - 1, paneliheight);
                this._ChatPanel1.Location = new Point(0, 50);

                //竖线 width=1  height=y
                this.pictureBoxshu.Size = new Size(1, this.Height - 50);
                this.pictureBoxshu.Location = new Point(this._ChatPanel1.Width, 50);
                this.pictureBoxshu.SizeMode = PictureBoxSizeMode.StretchImage;

                //图表 重新装载  设置大小位置
                this.pictureBoxmodule.Size = new Size(30, 30);
                this.pictureBoxmodule.SizeMode = PictureBoxSizeMode.StretchImage;
                this.pictureBoxmodule.Location = new Point(this.Width - 40, 10);

                //历史面板位置  宽度等于输入框宽度 高度=36
                this.panelhistory.Size = new Size(this.Width - ReleatedIssueWidth - 1, 36);
                int mainTextTwoHeight = 72; //历史记录（12），分类(49),照片(86),拍摄(123),录音(160),表情(197),聊天发送(197)
                this.panelhistory.Location = new System.Drawing.Point(0, this.Height - mainTextTwoHeight - 36 - this.panelhistory.Height);
                //历史记录画面定位
                this.pictureBoxHistorylInfor.Size = new System.Drawing.Size(24, 24);
                this.pictureBoxHistorylInfor.Location = new System.Drawing.Point(this.panelhistory.Width - 13 - this.pictureBoxHistorylInfor.Width, 5);
                this.pictureBoxHistorylInfor.SizeMode = PictureBoxSizeMode.StretchImage;
                //添加聊天分类菜单位置校正
                this.pictureBoxshuru.Location = new System.Drawing.Point(12, 4);
                this.pictureBoxfenlei.Location = new System.Drawing.Point(49, 4);
                this.pictureBoxzhaopian.Size = new System.Drawing.Size(26, 26);
                this.pictureBoxzhaopian.Location = new System.Drawing.Point(86, 4);
                this.pictureBoxpaishe.Size = new System.Drawing.Size(26, 26);
                this.pictureBoxpaishe.Location = new System.Drawing.Point(123, 4);
                this.pictureBoxyuyin.Location = new System.Drawing.Point(160, 4);
                this.pictureBoxbiaoqing.Location = new System.Drawing.Point(197, 4);
                //开始两个横线的参数设置
                this.pictureBoxheng.Size = new Size(this.panelhistory.Width, 1);
                this.pictureBoxheng.Location = new Point(0, 0);
                this.pictureBoxheng.SizeMode = PictureBoxSizeMode.StretchImage;
                //一级相关事件控件属性
                int releatedIssueHeight = (this.Height - 50 - 2) / 2;
                this.relatedIssues1.Size = new Size(ReleatedIssueWidth, releatedIssueHeight);
                this.relatedIssues1.Location = new Point(this.Width - this.relatedIssues1.Width, 51);
                //一二级中间横线控件属性
                this.pictureBoxhengyou.Size = new Size(ReleatedIssueWidth, 1);
                this.pictureBoxhengyou.Location = new Point(this.Width - this.relatedIssues1.Width, this.relatedIssues1.Height + this.relatedIssues1.Location.Y);
                //二级相关事件控件属性
                this.relatedIssues2.Size = new Size(225, this.Height - 1 - 50 - this.relatedIssues1.Height);
                this.relatedIssues2.Location = new Point(this.Width - this.relatedIssues2.Width, this.pictureBoxhengyou.Location.Y + this.pictureBoxhengyou.Height);


                if (this.ShowType1 == ShowType.ShowYuYin && this.Controls.Contains(this.record))
                {
                    this.record.Size = new Size(this._ChatPanel1.Width, 108);
                    this.record.Location = new Point(0, this.Height - this.record.Height);
                    this.record.Refresh();
                }
                if (this.ShowType1 == ShowType.ShowShuru)
                {
                    //对输入框的属性设置
                    this.panelinput.Size = new Size(this.Width - ReleatedIssueWidth - 1, inputHeight);
                    this.panelinput.Location = new System.Drawing.Point(0, this.Height - historyYY - this.panelinput.Height);
                    //发送按钮
                    this.pictureBoxsend.Size = new Size(94, 30);
                    this.pictureBoxsend.Location = new System.Drawing.Point(this.Width - ReleatedIssueWidth - 1 - this.pictureBoxsend.Width - 6, this.Height - this.pictureBoxsend.Height - 3);
                    this.labelshuoming.Location = new System.Drawing.Point(this.pictureBoxsend.Location.X - this.labelshuoming.Width, this.pictureBoxsend.Location.Y + (this.pictureBoxsend.Height - this.labelshuoming.Height) / 2);
                    //聊天输入框
                    this.richTextBox1.Size = new Size(this.panelinput.Width - 16, this.panelinput.Height - 16);
                    this.richTextBox1.Location = new Point(8, 8);
                    this.richTextBox1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
                }
                switch (this.ShowType1)
                {
                    case ShowType.ShowFenlei:
                        if (this.FirstMenuStatus == MenuStatus.Normal)
                        {
                            if (this.panelNoMenu.Visible)
                            {
                                this.panelNoMenu.Size = new Size(160, 36);
                                int noMenuTop = (this.Height - this.panelhistory.Location.Y - this.panelhistory.Height - this.panelNoMenu.Height - 40) / 2;
                                this.panelNoMenu.Location = new Point((this._ChatPanel1.Width - this.panelNoMenu.Width) / 2, this.panelhistory.Location.Y + this.panelhistory.Height + noMenuTop);
                                this.MenuClassify1.Size = new Size(this._ChatPanel1.Width, 40);
                            }
                            else
                            {
                                this.MenuClassify1.Size = new Size(this._ChatPanel1.Width, 108);
                            }
                        }
                        else if (this.panelNoMenu.Visible)
                        {
                            this.panelNoMenu.Size = new Size(160, 36);
                            int noMenuTop = (this.Height - this.panelhistory.Location.Y - this.panelhistory.Height - this.panelNoMenu.Height) / 2;
                            this.panelNoMenu.Location = new Point((this._ChatPanel1.Width - this.panelNoMenu.Width) / 2, this.panelhistory.Location.Y + this.panelhistory.Height + noMenuTop);
                        }
                        break;
                    default:
                        break;
                }
            }
            catch { }
            
        }

        /// <summary>
        /// 获得窗口焦点并将光标指向输入消息控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void richTextBox1_MouseEnter(object sender, EventArgs e)
        {
            // Moves keyboard focus to the input box only when the chat panel's EnterFocus flag is
            // set. Otherwise hovering leaves focus where it is.
            if (this._ChatPanel1.EnterFocus)
            {
                this.richTextBox1.Focus();
            }
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Disposes the designer component container only on an explicit dispose when it exists.
        /// base.Dispose then runs in every case so the control's own handle and children are
        /// released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
