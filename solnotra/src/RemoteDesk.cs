using System;
using System.Drawing;
using System.Windows.Forms;

namespace solnotra
{
    /// <summary>
    /// Stand-in for the OMCS remote-desktop window (the remote-desktop service can't be had here):
    /// a plain window that says whose desktop the session is with and ends it. Ending it, by the
    /// button, the close box or OwnerTeminateHelp, raises ClickSend once with an empty submitcontent,
    /// so the chat sends the friend the end request ("5").
    /// </summary>
    public class RemoteDesk : Form
    {
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);
        public event ClickEventHandler ClickSend;

        public string FriendId = "";
        public string FriendName = "";
        private bool ended;
        private Label labeltitle;
        private Button buttonend;

        public RemoteDesk(string friendid, string friendname)
        {
            FriendId = friendid;
            FriendName = friendname;
            this.Text = "远程桌面 - " + friendname;
            this.Size = new Size(640, 420);
            this.BackColor = Color.Black;
            labeltitle = new Label();
            labeltitle.AutoSize = false;
            labeltitle.Dock = DockStyle.Fill;
            labeltitle.TextAlign = ContentAlignment.MiddleCenter;
            labeltitle.ForeColor = Color.White;
            labeltitle.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labeltitle.Text = "正在远程协助 " + friendname + "(" + friendid + ")";
            buttonend = new Button();
            buttonend.Text = "结束远程";
            buttonend.Dock = DockStyle.Bottom;
            buttonend.Height = 36;
            buttonend.BackColor = Color.FromArgb(0x1e, 0xc9, 0xd5);
            buttonend.ForeColor = Color.White;
            buttonend.Click += (s, e) => this.Close();
            this.Controls.Add(labeltitle);
            this.Controls.Add(buttonend);
        }

        /// <summary>
        /// 程序退出时结束本次远程协助
        /// </summary>
        public void OwnerTeminateHelp()
        {
            this.Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (!ended)
            {
                ended = true;
                if (ClickSend != null)
                {
                    ClickSend(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.CloseRemoteDesk, ""));
                }
            }
        }
    }
}
