/*
 * Collects the phone number for registration. The number's prefix comes from the country combo box
 * and the rest from the text box. Clicking next stores both in Func.PersonInfo.phone and opens
 * Register4 modally at this form's position. This form stays hidden until Register4 closes, then
 * closes itself. The close icon reopens the login form at this form's position instead.
 */
using CCWin;
using solnotra.Tool;
using System.Drawing;
using System.Windows.Forms;

namespace solnotra
{
    /// <summary>
    /// 注册的第一步：手机号（区号选择同登录窗口），下一步在原处打开 Register4 发送验证码、设置密码
    /// </summary>
    public partial class Register3 : SkinMain
    {
        SolnotraLogin phoneLogin;

        /// <summary>
        /// showpos places the form because StartPosition is Manual; phoneLogin is kept so the close
        /// icon can bring it back.
        /// </summary>
        public Register3(SolnotraLogin phoneLogin1, Point showpos)
        {
            InitializeComponent();
            this.ShowInTaskbar = true;
            this.phoneLogin = phoneLogin1;
            this.StartPosition = FormStartPosition.Manual;
            this.Location = showpos;
        }

        private void textphoneaccountinput_MouseClick(object sender, MouseEventArgs e)
        {
            // Clears the designer's prompt text on the first click only, because afterwards the
            // text no longer contains 请输入.
            if (textphoneaccountinput.Text.Contains("请输入"))
            {
                textphoneaccountinput.Text = "";
                textphoneaccountinput.ForeColor = Color.Black;
            }
        }

        private void buttonnext_MouseUp(object sender, MouseEventArgs e)
        {
            // The prompt or a blank entry does nothing, so Register4 never opens without a number.
            if (textphoneaccountinput.Text.Contains("请输入") || textphoneaccountinput.Text.Trim().Length == 0)
            {
                return;
            }
            // The country combo's content and the trimmed number are joined with no separator.
            Func.PersonInfo.phone = countryCombox1.GetContent() + textphoneaccountinput.Text.Trim();
            Register4 FormRegister = new Register4(phoneLogin, new Point(this.Left, this.Top));
            this.Hide();
            // ShowDialog blocks until Register4 closes, and only then is this hidden form closed.
            FormRegister.ShowDialog();
            this.Close();
        }

        private void pictureBoxClose_MouseClick(object sender, MouseEventArgs e)
        {
            this.Close();
            // Left and Top are read after Close so the login form reappears exactly where this
            // form was.
            this.phoneLogin.Location = new Point(this.Left, this.Top);
            this.phoneLogin.Show();
        }
    }
}
