/*
 * Builds a borderless white side panel of chat settings for one friend: a title, a close mark and
 * four check boxes whose starting state comes from a SingleChatSet whose fields use "1" for on.
 * Every user action goes through Send, which packs the action type, the friend id given to the
 * constructor and a value into a ClickMoreItemEventArgs and raises ClickSend. The form stores no
 * setting and applies none, so whoever listens to ClickSend must act on and keep the change. The
 * close mark only raises CloseChatSetRightSlide with an empty value and does not hide the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace solnotra
{
    /// <summary>
    /// 单聊设置（右侧滑动窗口）：消息免打扰、聊天置顶、向对方显示手机号和企业号
    /// </summary>
    public class ChatSetForm : CCWin.SkinMain
    {
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);
        public event ClickEventHandler ClickSend;
        /// <summary>
        /// Starts as HaveClosed, and nothing in this class updates it.
        /// </summary>
        public MainForm.ShowUI ShowState = MainForm.ShowUI.HaveClosed;

        private string friendid = "";

        public ChatSetForm(Func.SingleChatSet chatset, string friendid1)
        {
            friendid = friendid1;
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.BackColor = Color.White;
            // The size is set before any control is created because the close mark's x position
            // and the switch width are both worked out from Width: 358 - 30 = 328 for the close
            // mark, and 358 - 40 = 318 for each box.
            this.Size = new Size(358, 500);

            Label labeltitle = new Label();
            labeltitle.Text = "聊天设置";
            labeltitle.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16));
            labeltitle.Location = new Point(20, 10);
            labeltitle.AutoSize = true;
            Controls.Add(labeltitle);

            Label labelclose = new Label();
            labelclose.Text = "×";
            // The position is computed once, so a later resize does not move the close mark.
            labelclose.Location = new Point(this.Width - 30, 6);
            labelclose.AutoSize = true;
            labelclose.Cursor = Cursors.Hand;
            labelclose.MouseClick += new MouseEventHandler(delegate { Send(About.ClickMoreType.CloseChatSetRightSlide, ""); });
            Controls.Add(labelclose);

            AddSwitch("消息免打扰", chatset.notdisturb, About.ClickMoreType.ChatNotDisturb, 50);
            AddSwitch("聊天置顶", chatset.top, About.ClickMoreType.ChatChatTopper, 90);
            AddSwitch("向对方显示手机号", chatset.showphone, About.ClickMoreType.ChatShowPhone, 130);
            AddSwitch("向对方显示企业号", chatset.showppid, About.ClickMoreType.ChatSHowPPid, 170);
        }

        // Each switch sends the friend id in submitcontent and the new value "1" or "0" in companyid.
        private void AddSwitch(string text, string value, About.ClickMoreType type, int y)
        {
            CheckBox box = new CheckBox();
            box.Text = text;
            // Any value other than exactly "1", including an empty string, shows the box
            // unchecked.
            box.Checked = value == "1";
            box.Location = new Point(20, y);
            box.Size = new Size(this.Width - 40, 24);
            // The handler is attached after Checked has been given its starting value, so building
            // the form raises no event. Only later toggles reach Send.
            box.CheckedChanged += new EventHandler(delegate { Send(type, box.Checked ? "1" : "0"); });
            Controls.Add(box);
        }

        private void Send(About.ClickMoreType type, string value)
        {
            // With no subscriber, the click is dropped without any effect.
            if (ClickSend != null)
            {
                About.ClickMoreItemEventArgs args = new About.ClickMoreItemEventArgs(type);
                args.submitcontent = friendid;
                args.companyid = value;
                ClickSend(this, args);
            }
        }
    }
}
