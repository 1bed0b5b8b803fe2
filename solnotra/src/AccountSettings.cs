/*
 * Extends the password-change page with an exit-login button added in code. Clicking it raises
 * ClickMore with ClickMoreType.ExitLogin and leaves the exit itself to whoever subscribes; the
 * page does not log out on its own.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace solnotra
{
    /// <summary>
    /// 账号设置：修改密码页，加上“退出登录”（告诉 More 退出登录）
    /// </summary>
    public class AccountSettings : ModifyPassword
    {
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);
        public event ClickEventHandler ClickMore;

        public AccountSettings()
        {
            Button buttonExitLogin = new Button();
            buttonExitLogin.Font = new Font("微软雅黑", 10F);
            buttonExitLogin.Location = new Point(100, 300);
            buttonExitLogin.Name = "buttonExitLogin";
            buttonExitLogin.Size = new Size(90, 27);
            buttonExitLogin.Text = "退出登录";
            buttonExitLogin.UseVisualStyleBackColor = true;
            buttonExitLogin.Click += new EventHandler(buttonExitLogin_Click);
            Controls.Add(buttonExitLogin);
        }

        private void buttonExitLogin_Click(object sender, EventArgs e)
        {
            // With no subscriber the click does nothing.
            if (ClickMore != null)
            {
                ClickMore(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.ExitLogin));
            }
        }
    }
}
