/*
 * Gives the chat panel's labels and text box fixed pixel-sized fonts, and resets the chat list to
 * its starting items: a time row, a view-history row, an ad row and a welcome message from the
 * robot.
 */
#region

using System;
using System.Windows.Forms;
using System.Drawing;
using _ChatPanel.Chatpanel11;
using _CustomChatPanel;

#endregion

namespace solnotra.RightPanel
{
    public partial class RobotChat : UserControl
    {
        #region 设置界面字体
        /// <summary>
        /// 设置界面字体为微软雅黑
        /// </summary>
        private void SetUIFont()
        {
            // Turning off auto-scaling keeps the pixel font sizes below from being rescaled with
            // the form.
            this.AutoScaleMode = AutoScaleMode.None;
            // Character set 134 is the GDI set for simplified Chinese.
            labeltitle.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            richTextBox1.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            labelnomenu.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            labelshuoming.Font = new Font("微软雅黑", 12, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            // Each hex "99" is 153, so the hint text is gray RGB(153,153,153).
            labelshuoming.ForeColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("99", 16), System.Convert.ToInt32("99", 16), System.Convert.ToInt32("99", 16));
        }
        #endregion

        void ConstructNewConcerd()
        {
            // Clearing first leaves only the four starting items after the rebuild.
            _ChatPanel1.Items.Clear();

            ChatListItem11 TimeItem = new ChatListItem11(ChatListItem11.MessageType.Time, "", null, "", "", "", 1);
            _ChatPanel1.Items.Add(TimeItem);

            ChatListItem11 TitleItem = new ChatListItem11(ChatListItem11.MessageType.ViewHistory, "查看更多消息", Properties.Resources.cha_kan_geng_duo_xiao_xi, "", "", "", 1);
            _ChatPanel1.Items.Add(TitleItem);

            // The ad row and the welcome message share this one timestamp, so both show the same
            // time.
            string showTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            ChatListItem11 TextItem = new ChatListItem11(ChatListItem11.MessageType.ShowAd, showTime, null, "", "", "", 1);
            _ChatPanel1.Items.Add(TextItem);

            string text = "欢迎关注" + companyname;
            ChatListItem11 ImageItem = new ChatListItem11(ChatListItem11.MessageType.TextFrom, text, robotimage, robotid, robotname, showTime, 1);
            _ChatPanel1.Items.Add(ImageItem);

           // Once the list is filled, no loading or more indicator is shown.
           _ChatPanel1.ShowLoadingOrMore = _ChatPanel11.ShowLoadingOrMoreType.Nothing;
        }
    }
}
