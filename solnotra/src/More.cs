/*
 * Hosts a settings window whose side labels swap the user control shown in panel1 and move a
 * highlight between them. It opens on an account settings control. Clicking a label highlights it,
 * greys the previously selected label, changes the image in pictureBox2 and replaces panel1's
 * contents with a new general, account or about control. Each hosted control's ClickMore event
 * goes to HandelClickMore, which closes the window, deletes the stored login, or forwards the
 * request to ClickFormMore subscribers. LastSelectedIndex, an index into this form's Controls, is
 * the state shared by the hover and click handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace solnotra
{
    public partial class More : CCWin.SkinMain
    {
        /// <summary>
        /// Index in this.Controls of the highlighted label, counted among all the form's controls
        /// and not only the labels. It is set in More_Load and updated on each click, and the hover
        /// handlers compare against it so the selected label keeps its highlight colour.
        /// </summary>
        private int LastSelectedIndex;
        /// <summary>
        /// Holds only the control created in the constructor; controls added to panel1 by later
        /// clicks are not stored here.
        /// </summary>
        UserControl control;
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);
        /// <summary>
        /// Carries a hosted control's request on to the owner for the actions this window does not
        /// handle itself. It may have no subscribers, so each raise checks for null first.
        /// </summary>
        public event ClickEventHandler ClickFormMore;

        public More()
        {
            InitializeComponent();
            
            // Fonts are replaced after InitializeComponent so that they override the fonts set by
            // the designer.
            SetUIFont();
            labelmore.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16));
            // The hex pairs give RGB (30, 201, 213), the colour of the selected label; account
            // settings starts selected. Grey (153, 153, 153) marks unselected labels.
            labelAccountSettings.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            labelGeneralSettings.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
            labelmore.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
            labelAbout.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));


            // Account settings is shown first, matching the initial highlight and the index
            // recorded in More_Load.
            control = new AccountSettings();
            ((AccountSettings)control).ClickMore += new AccountSettings.ClickEventHandler(HandelClickMore);
            panel1.Controls.Add(control);
            control.Dock = DockStyle.Fill;
            ShowInTaskbar = false;
        }

        ///<summary>
        /// 设置界面的字体
        /// </summary>
        private void SetUIFont()
        {
            // With auto scaling off, the pixel-sized fonts below are not rescaled along with the
            // form.
            this.AutoScaleMode = AutoScaleMode.None;
            // Size 14 with GraphicsUnit.Pixel sets the text height in pixels rather than points.
            labelmore.Font = new System.Drawing.Font("微软雅黑", 14, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            labelAbout.Font = new System.Drawing.Font("微软雅黑", 14, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            labelAccountSettings.Font = new System.Drawing.Font("微软雅黑", 14, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            labelGeneralSettings.Font = new System.Drawing.Font("微软雅黑", 14, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
        }
        /// <summary>
        /// 获取初始化
        /// </summary>
        private void More_Load(object sender, EventArgs e)
        {
            // The designer adds controls in the order panel1, pictureBox2, labelAbout,
            // labelGeneralSettings, labelAccountSettings, so this lookup returns 4. IndexOf finds
            // the label even if that order changes.
            this.LastSelectedIndex = this.Controls.IndexOf(this.labelAccountSettings);
        }

        private void labelAccountSettings_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            // Hovering darkens only unselected labels, to (85, 85, 85); the selected label keeps
            // its highlight.
            if (this.Controls.IndexOf((Control)sender) != this.LastSelectedIndex)
            {
                ((Label)sender).ForeColor = Color.FromArgb(Convert.ToInt32("55", 16), Convert.ToInt32("55", 16), Convert.ToInt32("55", 16));
            }
        }

        private void labelAccountSettings_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            // Leaving restores grey (153, 153, 153), again skipping the selected label.
            if (this.Controls.IndexOf((Control)sender) != this.LastSelectedIndex)
            {
                ((Label)sender).ForeColor = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
            }
        }

        private void labelAccountSettings_MouseClick(object sender, MouseEventArgs e)
        {
            // The new index is read first and stored only after the label at the old
            // LastSelectedIndex has been greyed. Example: after load, clicking general settings
            // (index 3) highlights it, greys index 4 and sets LastSelectedIndex to 3.
            int tmp = this.Controls.IndexOf((Control)sender);
            ((Label)sender).ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            this.Controls[LastSelectedIndex].ForeColor = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
            this.LastSelectedIndex = tmp;

            // The branch is chosen by a substring of the label's Text, not by which control raised
            // the event, so editing a label's text can leave no branch matching.
            string funcName = ((System.Windows.Forms.Label)sender).Text;
            if (funcName.Contains("通用"))
            {
                this.pictureBox2.Image = solnotra.Properties.Resources.geng_duo_qie_huan_2;
                GeneralSettings generalSetting = new GeneralSettings();
                // Clearing first keeps a single settings control in panel1. Each click builds a
                // new instance, so whatever was entered in the previous control is not carried
                // over.
                panel1.Controls.Clear();
                generalSetting.Size = new Size(panel1.Width, panel1.Height);
                generalSetting.Location = new Point(0, 0);
                panel1.Controls.Add(generalSetting);
                generalSetting.Dock = DockStyle.Fill;
                // The new control's requests are wired to the same handler as the initial control.
                generalSetting.ClickMore += new GeneralSettings.ClickEventHandler(HandelClickMore);
            }
            if (funcName.Contains("账号"))
            {
                this.pictureBox2.Image = solnotra.Properties.Resources.geng_duo_qie_huan_1;
                AccountSettings accountSettings = new AccountSettings();
                panel1.Controls.Clear();
                accountSettings.Size = new Size(panel1.Width, panel1.Height);
                accountSettings.Location = new Point(0, 0);
                panel1.Controls.Add(accountSettings);
                accountSettings.ClickMore += new AccountSettings.ClickEventHandler(HandelClickMore);
            }
            if (funcName.Contains("关于"))
            {
                this.pictureBox2.Image = solnotra.Properties.Resources.geng_duo_qie_huan_3;
                About aboutSetting = new About();
                panel1.Controls.Clear();
                aboutSetting.Size = new Size(panel1.Width, panel1.Height);
                aboutSetting.Location = new Point(0, 0);
                panel1.Controls.Add(aboutSetting);
                aboutSetting.ClickMore += new About.ClickEventHandler(HandelClickMore);
            }
        }
        private void HandelClickMore(object sender, About.ClickMoreItemEventArgs e)
        {
            switch (e.ClickType)
            {
                case About.ClickMoreType.Close:
                    this.Close();
                    break;
                case About.ClickMoreType.ExitLogin:
                    // Deletes the saved login for the current member id and phone, using Func's
                    // setting table name and database config, then closes the window and passes
                    // the event on so the owner can react to the logout.
                    XmlHelper.DeleteLogin(Func.SettingTablename, Func.databasecfg, Func.PersonInfo.memId, Func.PersonInfo.phone);
                    this.Close();
                    if (ClickFormMore != null)
                    {
                        ClickFormMore(sender, e);
                    }
                    break;
                // Nothing is done here for these requests. They are only forwarded to
                // ClickFormMore, and are dropped if it has no subscribers.
                case About.ClickMoreType.OpenPhoneDownload:
                    if (ClickFormMore != null)
                    {
                        ClickFormMore(sender, e);
                    }
                    break;
                case About.ClickMoreType.ClearRobotCache:
                    if (ClickFormMore != null)
                    {
                        ClickFormMore(sender, e);
                    }
                    break;
                case About.ClickMoreType.ClearPersonCache:
                    if (ClickFormMore != null)
                    {
                        ClickFormMore(sender, e);
                    }
                    break;
                case About.ClickMoreType.update:
                    if (ClickFormMore != null)
                    {
                        ClickFormMore(sender, e);
                    }
                    break;
                case About.ClickMoreType.openurl:
                    if (ClickFormMore != null)
                    {
                        ClickFormMore(sender, e);
                    }
                    break;
                case About.ClickMoreType.submit:
                    if (ClickFormMore != null)
                    {
                        ClickFormMore(sender, e);
                    }
                    break;
                case About.ClickMoreType.opensubmitopinion:
                    if (ClickFormMore != null)
                    {
                        ClickFormMore(sender, e);
                    }
                    break;
                // The remaining types are ignored by this window and are not forwarded.
                case About.ClickMoreType.ExitScreenCapture:
                    break;
                case About.ClickMoreType.sendchat:
                    break;
                case About.ClickMoreType.selectontent:
                    break;
                case About.ClickMoreType.OpenYuanChengLogin:
                    break;
                case About.ClickMoreType.OpenRightSlide:
                    break;
                case About.ClickMoreType.CloseRightSlide:
                    break;
                case About.ClickMoreType.MouseClick:
                    break;
            }
        }
    }
}
