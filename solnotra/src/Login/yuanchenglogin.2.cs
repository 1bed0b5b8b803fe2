/*
 * Implements the remote-debugging login panel: a user control with account and password boxes that
 * show prompt text, a login button and a close icon. Construction fetches the RemoteManager
 * instance and applies the ColourStatus palette, and OnLoad fills the boxes from the manager's
 * stored company ID and password. Mouse handlers recolour the input panels, the button and the
 * close icon for hover, press and release. Button release checks both boxes, stores the
 * credentials on the manager, checks membership with CheckEmploy, then calls Login, and reports
 * each problem in a TiShikuag tip window. The ClickClose event reports a close-icon click with
 * true and a successful login with false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using solnotra.Model;
using static solnotra.SearchCompany;

namespace solnotra.Login
{
    public partial class yuanchenglogin : UserControl
    {
        /// <summary>
        /// Fetched in the constructor before InitializeComponent; OnLoad reads its stored values
        /// and button release writes the typed credentials back to it.
        /// </summary>
        public RemoteManager remoteManager;

        /// <summary>
        /// Palette for the input panels as used below: status 1 is the resting colour, 2 the hover
        /// colour and 3 the colour after clicking into a box that still shows its prompt.
        /// </summary>
        private ColourStatus Colorstatus = null;

        public yuanchenglogin()
        {
            remoteManager = RemoteManager.GetInstance();

            InitializeComponent();

            Colorstatus = new ColourStatus();

            // InitStyle must run after both InitializeComponent and the creation of Colorstatus,
            // since it reads the controls and the palette.
            InitStyle();

            // Each two-digit hex string is parsed to one RGB channel; this same triple is restored
            // on MouseLeave and MouseUp, while hover and press use their own triples.
            buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
        }

        private void InitStyle()
        {
            panelaccout.BackColor = Colorstatus.ColorPanelStatus1;
            panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;

            textaccountinput.BackColor = Colorstatus.ColorPanelStatus1;
            textpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;

            textaccountinput.ForeColor = Colorstatus.ColorFontStatus1;
            textpasswordinput.ForeColor = Colorstatus.ColorFontStatus1;
        }

        protected override void OnLoad(EventArgs e)
        {
            if (remoteManager != null)
            {
                // Replaces the designer's prompt text with the manager's stored values, before
                // base.OnLoad raises the Load event.
                textaccountinput.Text = remoteManager.CompanyID;
                textpasswordinput.Text = remoteManager.CompanyPsw;
            }
            base.OnLoad(e);
        }

        private void textaccountinput_MouseEnter(object sender, EventArgs e)
        {
            textaccountinput.BackColor = Colorstatus.ColorPanelStatus2;
            panelaccout.BackColor = Colorstatus.ColorPanelStatus2;
        }

        private void textaccountinput_MouseLeave(object sender, EventArgs e)
        {
            textaccountinput.BackColor = Colorstatus.ColorPanelStatus1;
            panelaccout.BackColor = Colorstatus.ColorPanelStatus1;
        }

        private void textpasswordinput_MouseEnter(object sender, EventArgs e)
        {
            textpasswordinput.BackColor = Colorstatus.ColorPanelStatus2;
            panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus2;
        }

        private void textpasswordinput_MouseLeave(object sender, EventArgs e)
        {
            // Restores the resting colour only while the box still holds a prompt (any text
            // containing 请); once real text is present the hover colour stays after the pointer
            // leaves, unlike the account box.
            if (textpasswordinput.Text.Contains("请"))
            {
                textpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
                panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus1;
            }
        }
        /// <summary>
        /// Strips the prompt once the user types into it. A click on a prompt puts the caret at
        /// position 0, so typing "a" gives "a请输入云企业账号", which splits into "a" and "云企业账号"; the
        /// first part is kept, the text turns black and the caret moves to the end. Setting Text
        /// re-enters this handler, but the new text no longer contains the prompt, so it stops
        /// there.
        /// </summary>
        private void textaccountinput_TextChanged(object sender, EventArgs e)
        {
            if (textaccountinput.Text.Contains("请输入"))
            {
                var realname = textaccountinput.Text.Split(new string[] { "请输入" }, StringSplitOptions.None);
                if (realname != null)
                {
                    textaccountinput.Text = realname[0];
                    textaccountinput.ForeColor = Color.Black;
                    textaccountinput.Select(textaccountinput.TextLength, 0);
                    textaccountinput.ScrollToCaret();
                }
            }
        }
        /// <summary>
        /// Clicking a box that still shows its prompt marks it with colour 3 and puts the caret at
        /// the start, so typed characters land before the prompt, where TextChanged can split them
        /// off.
        /// </summary>
        private void textaccountinput_MouseClick(object sender, MouseEventArgs e)
        {
            if (textaccountinput.Text.Contains("请输入"))
            {
                textaccountinput.BackColor = Colorstatus.ColorPanelStatus3;
                panelaccout.BackColor = Colorstatus.ColorPanelStatus3;

                textaccountinput.Select(0, 0);
                textaccountinput.ScrollToCaret();
            }
        }

        /// <summary>
        /// Same prompt stripping as the account box, applied to the password box.
        /// </summary>
        private void textpasswordinput_TextChanged(object sender, EventArgs e)
        {
            if (textpasswordinput.Text.Contains("请输入"))
            {
                var realname = textpasswordinput.Text.Split(new string[] { "请输入" }, StringSplitOptions.None);
                if (realname != null)
                {
                    textpasswordinput.Text = realname[0];
                    textpasswordinput.ForeColor = Color.Black;
                    textpasswordinput.Select(textpasswordinput.TextLength, 0);
                    textpasswordinput.ScrollToCaret();
                }
            }
        }
        /// <summary>
        /// Same as the account click handler, for the password box.
        /// </summary>
        private void textpasswordinput_MouseClick(object sender, MouseEventArgs e)
        {
            if (textpasswordinput.Text.Contains("请输入"))
            {
                textpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;
                panelpasswordinput.BackColor = Colorstatus.ColorPanelStatus3;

                textpasswordinput.Select(0, 0);
                textpasswordinput.ScrollToCaret();
            }
        }

        /// <summary>
        /// Hover, leave and press each set their own RGB triple on the custom button; MouseUp
        /// restores the resting one.
        /// </summary>
        private void buttonlogin_MouseEnter(object sender, EventArgs e)
        {
            buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("22", 16), Convert.ToInt32("dc", 16), Convert.ToInt32("e6", 16)); ;
        }

        private void buttonlogin_MouseLeave(object sender, EventArgs e)
        {
            buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16)); ;
        }

        private void buttonlogin_MouseDown(object sender, MouseEventArgs e)
        {
            buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1a", 16), Convert.ToInt32("b4", 16), Convert.ToInt32("ce", 16)); ;
        }
        /// <summary>
        /// Only one tip window is kept; each button release closes the previous one and makes a new
        /// one.
        /// </summary>
        TiShikuag FormTiShi = new TiShikuag();
        private void buttonlogin_MouseUp(object sender, MouseEventArgs e)
        {
            buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));

            if (FormTiShi != null)
            {
                FormTiShi.Close();
                FormTiShi = null;
            }
            FormTiShi = new TiShikuag();
            FormTiShi.SetTitle("请输入云企业账号");

            FormTiShi.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            // Centres the tip horizontally over this control at y 133 in control coordinates,
            // converted to screen coordinates because the tip uses a manual start position.
            FormTiShi.Location = this.PointToScreen(new Point((this.Width - FormTiShi.Width) / 2, 133));
            FormTiShi.Size = new Size(186, 34);

            // Checks run in order and stop at the first failure: account empty or still a prompt,
            // then the password the same way, then membership, then the login call itself.
            if (textaccountinput.Text.Contains("请输入") || textaccountinput.TextLength == 0)
            {
                FormTiShi.SetTitle("请输入云企业账号");
                FormTiShi.Show();
            }
            else if (textpasswordinput.Text.Contains("请输入") || textpasswordinput.TextLength == 0)
            {
                FormTiShi.SetTitle("请输入云企业密码");
                FormTiShi.Show();
            }
            else
            {
                // Credentials are stored on the manager before any server check, so they are kept
                // even if the checks below fail.
                remoteManager.CompanyID = textaccountinput.Text;
                remoteManager.CompanyPsw = textpasswordinput.Text;

                // 0 means not an employee of the company and -1 a network failure; any other value
                // goes on to Login.
                int employStatus = remoteManager.CheckEmploy(textaccountinput.Text, Func.PersonInfo.memId, Func.PersonInfo.token);
                if (employStatus == 0)
                {
                    FormTiShi.SetTitle("您不是该企业员工,无法登录!");
                    FormTiShi.Show();
                }
                else if (employStatus == -1)
                {
                    FormTiShi.SetTitle("网络异常,请检查网络!");
                    FormTiShi.Show();
                }
                else
                {
                    if (remoteManager.Login(textaccountinput.Text, textpasswordinput.Text))
                    {
                        FormTiShi.Close();
                        FormTiShi = null;
                        // On success the tip is closed and ClickClose is raised with close false,
                        // telling the subscriber the login went through rather than being
                        // cancelled.
                        if (ClickClose != null)
                        {
                            ClickClose(sender, false);
                        }
                    }
                    else
                    {
                        FormTiShi.SetTitle("账号或密码错误");
                        FormTiShi.Show();
                    }
                }
            }
        }

        /// <summary>
        /// close is true when the close icon was released and false after a successful login.
        /// </summary>
        public delegate void ClickEventHandler(object sender, bool close);

        public event ClickEventHandler ClickClose;



        /// <summary>
        /// Lays out the controls with fixed sizes, centring them for the current width. At the
        /// default width 280 the input panels and button go to x (280 - 254) / 2 = 13, the header
        /// icon to (280 - 17 - 70) / 2 = 96 with the label right after it at 113, and the close
        /// icon to 280 - 6 - 30 = 244, six pixels from the right edge.
        /// </summary>
        private void yuanchenglogin_Load(object sender, EventArgs e)
        {
            int width = this.Width;
            int height = this.Height;


            panelaccout.Size = new Size(254, 40);
            textaccountinput.Size = new Size(230, 18);

            textpasswordinput.Size = new Size(230, 18);
            panelpasswordinput.Size = new Size(254, 40);

            panelyuancheng.Size = new Size(Width, 36);
            labelyuancheng.Size = new Size(70, 36);
            pictureBoxclose.Size = new Size(30, 30);

            buttonlogin.Size = new Size(254, 38);


            panelaccout.Location = new Point((this.Width - panelaccout.Width) / 2, 36);
            textaccountinput.Location = new Point(12, 11);

            panelpasswordinput.Location = new Point((this.Width - panelpasswordinput.Width) / 2, 81);
            textpasswordinput.Location = new Point(12, 11);

            panelyuancheng.Location = new Point(0, 0);

            pictureBoxyuancheng.Location = new Point((this.Width - pictureBoxyuancheng.Width - labelyuancheng.Width) / 2, 12);

            labelyuancheng.Location = new Point(pictureBoxyuancheng.Location.X + pictureBoxyuancheng.Width, 0);

            pictureBoxclose.Location = new Point(panelyuancheng.Width - 6 - pictureBoxclose.Width, 3);

            buttonlogin.Location = new Point((this.Width - buttonlogin.Width) / 2, 147);
        }

        /// <summary>
        /// Repeats the Load layout so the controls stay centred and the header panel stretches to
        /// the new width.
        /// </summary>
        private void yuanchenglogin_Resize(object sender, EventArgs e)
        {
            int width = this.Width;
            int height = this.Height;


            panelaccout.Size = new Size(254, 40);
            textaccountinput.Size = new Size(230, 18);

            textpasswordinput.Size = new Size(230, 18);
            panelpasswordinput.Size = new Size(254, 40);

            panelyuancheng.Size = new Size(Width, 36);
            labelyuancheng.Size = new Size(70, 36);
            pictureBoxclose.Size = new Size(30, 30);

            buttonlogin.Size = new Size(254, 38);


            panelaccout.Location = new Point((this.Width - panelaccout.Width) / 2, 36);
            textaccountinput.Location = new Point(12, 11);

            panelpasswordinput.Location = new Point((this.Width - panelpasswordinput.Width) / 2, 81);
            textpasswordinput.Location = new Point(12, 11);

            panelyuancheng.Location = new Point(0, 0);

            pictureBoxyuancheng.Location = new Point((this.Width - pictureBoxyuancheng.Width - labelyuancheng.Width) / 2, 12);

            labelyuancheng.Location = new Point(pictureBoxyuancheng.Location.X + pictureBoxyuancheng.Width, 0);

            pictureBoxclose.Location = new Point(panelyuancheng.Width - 6 - pictureBoxclose.Width, 3);

            buttonlogin.Location = new Point((this.Width - buttonlogin.Width) / 2, 147);
        }

        /// <summary>
        /// Same layout code as the Load and Resize handlers.
        /// </summary>
        private void yuanchenglogin_Paint(object sender, PaintEventArgs e)
        {
            int width = this.Width;
            int height = this.Height;


            panelaccout.Size = new Size(254, 40);
            textaccountinput.Size = new Size(230, 18);

            textpasswordinput.Size = new Size(230, 18);
            panelpasswordinput.Size = new Size(254, 40);

            panelyuancheng.Size = new Size(Width, 36);
            labelyuancheng.Size = new Size(70, 36);
            pictureBoxclose.Size = new Size(30, 30);

            buttonlogin.Size = new Size(254, 38);


            panelaccout.Location = new Point((this.Width - panelaccout.Width) / 2, 36);
            textaccountinput.Location = new Point(12, 11);

            panelpasswordinput.Location = new Point((this.Width - panelpasswordinput.Width) / 2, 81);
            textpasswordinput.Location = new Point(12, 11);

            panelyuancheng.Location = new Point(0, 0);

            pictureBoxyuancheng.Location = new Point((this.Width - pictureBoxyuancheng.Width - labelyuancheng.Width) / 2, 12);

            labelyuancheng.Location = new Point(pictureBoxyuancheng.Location.X + pictureBoxyuancheng.Width, 0);

            pictureBoxclose.Location = new Point(panelyuancheng.Width - 6 - pictureBoxclose.Width, 3);

            buttonlogin.Location = new Point((this.Width - buttonlogin.Width) / 2, 147);
        }

        /// <summary>
        /// The close icon swaps between three images for hover, press and rest.
        /// </summary>
        private void pictureBoxclose_MouseEnter(object sender, EventArgs e)
        {
            pictureBoxclose.Image = Properties.Resources.guan_bi_5;
        }

        private void pictureBoxclose_MouseLeave(object sender, EventArgs e)
        {
            pictureBoxclose.Image = Properties.Resources.guan_bi_4;
        }

        private void pictureBoxclose_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxclose.Image = Properties.Resources.guan_bi_6;
        }

        /// <summary>
        /// Releasing the icon restores the resting image and raises ClickClose with close true.
        /// </summary>
        private void pictureBoxclose_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBoxclose.Image = Properties.Resources.guan_bi_4;
            if (ClickClose != null)
            {
                ClickClose(sender, true);
            }
        }
    }
}
