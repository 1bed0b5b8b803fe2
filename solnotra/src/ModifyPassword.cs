/*
 * Shows the phone, verification-code and new-password fields laid out in the partial class, and on
 * Load paints every input's text gray.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace solnotra
{
    public partial class ModifyPassword : UserControl
    {
        public ModifyPassword()
        {
            InitializeComponent();
        }

        private void ModifyPassword_Load(object sender, EventArgs e)
        {
            // ARGB 255,169,169,169 is the same value as Color.DarkGray.
            Color NowColor = Color.FromArgb(255, 169, 169, 169);          
            comboBox1.ForeColor = NowColor;
            TextVerificationCode.ForeColor = NowColor;
            textBoxPhoneNum.ForeColor = NowColor;
            TextPassword.ForeColor = NowColor;
            TextPasswordAgain.ForeColor = NowColor;
        }
    }
}
