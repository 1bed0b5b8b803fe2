/*
 * A WinForms dialog, built on the CCWin SkinMain base, that offers a new version with three
 * choices. The constructor stores the version and change lines. Load and Paint then lay the
 * controls out at runtime, and each Paint recentres the change lines. Each button is a panel with
 * a docked label, and both share one set of handlers that swap between three background images (_1
 * normal, _2 hover, _3 pressed). Ignore and later each store a flag and close the form. Update-now
 * prepares the setup path, hides the form and raises ClickMore.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CCWin;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace solnotra
{
    public partial class UpdateMore : SkinMain
    {
        /// <summary>
        /// Change lines shown under the title. Update_Paint shows at most the first four, and null
        /// or empty hides all four labels.
        /// </summary>
        string[] updateitem;
        /// <summary>
        /// Signature of ClickMore. It reuses the event args type declared in About.
        /// </summary>
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);
        /// <summary>
        /// With this constructor updateitem stays null, so Update_Paint hides every change-line
        /// label.
        /// </summary>
        public UpdateMore()
        {
            InitializeComponent();
            SetUIFont();
           
        }

        /// <summary>
        /// The version is appended directly after the product name, matching the designer text in
        /// the 电子人1.0.0 form.
        /// </summary>
        public UpdateMore(string version,string[] updateitem1)
        {
          
            InitializeComponent();
            SetUIFont();
            // SetUIFont runs before this line, so the 14 px font is already in place when Paint
            // measures labeltitle's AutoSize width.
            labeltitle.Text = "电子人"+version;
            updateitem = updateitem1;
        }
        /// <summary>
        /// Must run after InitializeComponent, because the labels only exist from then on.
        /// </summary>
        private void SetUIFont()
        {
            // Turning autoscaling off stops the designer's font-based scaling from moving the
            // positions that Load and Paint set in pixels.
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            // GraphicsUnit.Pixel makes 14 mean 14 pixels, so the text keeps one size whatever the
            // system DPI.
            labeltitle.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            label1.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            label2.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            label3.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            label4.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            label5.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            label6.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            label7.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, 134);
        }

        /// <summary>
        /// Designer positions are overridden here. The logo and title are centred on the current
        /// form width, and the buttons are placed left to right as update-now, later, ignore. Each
        /// step is 162 px, which is the 118 px panel width plus a 44 px gap.
        /// </summary>
        private void Update_Load(object sender, EventArgs e)
        {
           
            // Centring example: if Width were 630, (630 - 90) / 2 puts the logo at x = 270.
            pictureBoxlogo.Location = new Point((this.Width - pictureBoxlogo.Width) / 2, 63);
            labeltitle.Location = new Point((this.Width - labeltitle.Width) / 2,156);
            panelupdatenow.Location = new Point(95, 337);
            panelnexttime.Location = new Point(257, 337);
            panelingore.Location = new Point(419, 337);
          
            // Hex 77 is 119, so the change lines are drawn in gray RGB(119,119,119).
            label1.ForeColor = Color.FromArgb(Convert.ToInt32("77", 16), Convert.ToInt32("77", 16), Convert.ToInt32("77", 16));
            label2.ForeColor = Color.FromArgb(Convert.ToInt32("77", 16), Convert.ToInt32("77", 16), Convert.ToInt32("77", 16));
            label3.ForeColor = Color.FromArgb(Convert.ToInt32("77", 16), Convert.ToInt32("77", 16), Convert.ToInt32("77", 16));
            label4.ForeColor = Color.FromArgb(Convert.ToInt32("77", 16), Convert.ToInt32("77", 16), Convert.ToInt32("77", 16));
            // Hex 1e, c9, d5 are 30, 201, 213, the teal used as the normal text colour of the two
            // outlined buttons.
            label5.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            label6.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            label7.ForeColor = Color.White;
        }
        //忽略此版本

        private void label5_MouseEnter(object sender, EventArgs e)
        {
            // Hover state: hand cursor and the _2 background image.
            Cursor = Cursors.Hand;
            label5.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            panelingore.BackgroundImage = global::solnotra.Properties.Resources.tong_yong_xian_xing_an_niu_2;
        }

        private void label5_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Arrow;
            label5.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            panelingore.BackgroundImage = global::solnotra.Properties.Resources.tong_yong_xian_xing_an_niu_1;
        }

        private void label5_MouseDown(object sender, MouseEventArgs e)
        {
            
            // Pressed state: a lighter teal, RGB(160,227,233), and the _3 image.
            label5.ForeColor = Color.FromArgb(Convert.ToInt32("a0", 16), Convert.ToInt32("e3", 16), Convert.ToInt32("e9", 16));
            panelingore.BackgroundImage = global::solnotra.Properties.Resources.tong_yong_xian_xing_an_niu_3;
        }

        private void label5_MouseUp(object sender, MouseEventArgs e)
        {
            label5.ForeColor = (Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16)));
            panelingore.BackgroundImage = global::solnotra.Properties.Resources.tong_yong_xian_xing_an_niu_1;
            // The ignore choice passes "0" for the latest version, while the later choice passes
            // "1". Both use the settings table and config path from Func.
            XmlHelper.SetUpdateFlag(Func.SettingTablename, Func.databasecfg, Func.AutoLoginPara1.latestversion, "0");
            // MouseUp goes to the control that took the press, so releasing the button anywhere
            // after pressing it still stores the flag and closes the form.
            this.Close();
        }
        /// <summary>
        /// Raised only by the update-now button. With no subscriber the form is still hidden and
        /// nothing further happens.
        /// </summary>
        public event ClickEventHandler ClickMore;
        //下次再说
        private void label6_MouseDown(object sender, MouseEventArgs e)
        {
            label6.ForeColor = Color.FromArgb(Convert.ToInt32("a0", 16), Convert.ToInt32("e3", 16), Convert.ToInt32("e9", 16));
            panelnexttime.BackgroundImage = global::solnotra.Properties.Resources.tong_yong_xian_xing_an_niu_3;
        }

        private void label6_MouseEnter(object sender, EventArgs e)
        {
            Cursor = Cursors.Hand;
            label6.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            panelnexttime.BackgroundImage = global::solnotra.Properties.Resources.tong_yong_xian_xing_an_niu_2;
        }

        private void label6_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Arrow;
            label6.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            panelnexttime.BackgroundImage = global::solnotra.Properties.Resources.tong_yong_xian_xing_an_niu_1;
        }

        private void label6_MouseUp(object sender, MouseEventArgs e)
        {
            label6.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            panelnexttime.BackgroundImage = global::solnotra.Properties.Resources.tong_yong_xian_xing_an_niu_1;
           
            // Same call as the ignore button, but with flag "1".
            XmlHelper.SetUpdateFlag(Func.SettingTablename, Func.databasecfg, Func.AutoLoginPara1.latestversion, "1");
            this.Close();
        }

      
        /// <summary>
        /// Update-now has no text colour change; only its _1/_2/_3 images are swapped.
        /// </summary>
        private void label7_MouseDown(object sender, MouseEventArgs e)
        {
            
            panelupdatenow.BackgroundImage = global::solnotra.Properties.Resources.qi_ye_jian_jie_an_niu_3;
        }

        private void label7_MouseLeave(object sender, EventArgs e)
        {
            Cursor = Cursors.Arrow;
            panelupdatenow.BackgroundImage = global::solnotra.Properties.Resources.qi_ye_jian_jie_an_niu_1;
        }

        private void label7_MouseEnter(object sender, EventArgs e)
        {
            Cursor = Cursors.Hand;
            panelupdatenow.BackgroundImage = global::solnotra.Properties.Resources.qi_ye_jian_jie_an_niu_2;
        }
        /// <summary>
        /// Reads the folder's full ACL and adds an allow FullControl rule for the current Windows
        /// account. Container and object inheritance make the rule apply to subfolders and files as
        /// well. Any failure, such as a missing folder or no right to change the ACL, is silently
        /// ignored.
        /// </summary>
        private static void AddSecurityControll2Folder(string dirPath)
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(dirPath);
                DirectorySecurity security = dir.GetAccessControl(AccessControlSections.All);
                InheritanceFlags flag = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;

                FileSystemAccessRule everyone = new FileSystemAccessRule(WindowsIdentity.GetCurrent().Name, FileSystemRights.FullControl, flag, PropagationFlags.None, AccessControlType.Allow);
                FileSystemAccessRule system = new FileSystemAccessRule(WindowsIdentity.GetCurrent().Name, FileSystemRights.FullControl, flag, PropagationFlags.None, AccessControlType.Allow);
                bool isModified = false;
                // Both rules name the same account and rights. Adding with
                // AccessControlModification.Add merges them into the existing ACL.
                security.ModifyAccessRule(AccessControlModification.Add, everyone, out isModified);
                security.ModifyAccessRule(AccessControlModification.Add, system, out isModified);
                // Nothing changes on disk until the modified security object is written back here.
                dir.SetAccessControl(security);
            }
            catch
            {
            }
        }


        /// <summary>
        /// The steps run in order: open up the setup folder's permissions, reset the button image,
        /// hide the dialog, and delete any old setup file and its .tmp sibling. Only then is
        /// ClickMore raised, so its handler starts with neither file present.
        /// </summary>
        private void label7_MouseUp(object sender, MouseEventArgs e)
        {

            AddSecurityControll2Folder(Path.GetDirectoryName(Func.SetUppath));
            panelupdatenow.BackgroundImage = global::solnotra.Properties.Resources.qi_ye_jian_jie_an_niu_1;
           
            this.Hide();

            // Assigned but not read afterwards in this method.
            string localfilename = Path.GetFileName(Func.SetUppath);
            
            //准备下载最新文件
            if (File.Exists(Func.SetUppath))
            {
                // Delete failures, such as a locked file, are swallowed, so an old file can
                // survive into the ClickMore handler.
                try
                {
                    File.Delete(Func.SetUppath);

                }
                catch
                {

                }
            }
            // The temporary file is the setup path with ".tmp" appended, for example setup.exe
            // becomes setup.exe.tmp.
            string localfiletemp = Func.SetUppath+".tmp";
            if (File.Exists(localfiletemp))
            {
                try
                {
                    File.Delete(localfiletemp);

                }
                catch
                {

                }
            }
              
            if (ClickMore != null)
            {
                ClickMore(sender, new About.ClickMoreItemEventArgs(About.ClickMoreType.update));
            }
    
        }

        /// <summary>
        /// Runs on every repaint. It recentres the logo and title, then sizes and positions the
        /// change lines by how many there are.
        /// </summary>
        private void Update_Paint(object sender, PaintEventArgs e)
        {
            pictureBoxlogo.Location = new Point((this.Width - pictureBoxlogo.Width) / 2, 63);
            labeltitle.Location = new Point((this.Width - labeltitle.Width) / 2, 156);
            float width = 0;
            if (updateitem != null && updateitem.Length != 0)
            {
                // The widest line decides a shared label width, measured with label1's font, which
                // SetUIFont made the same for all four labels.
                width = e.Graphics.MeasureString(updateitem[0], label1.Font).Width;
                for (int i = 1; i < updateitem.Length; i++)
                {
                    float aa = e.Graphics.MeasureString(updateitem[i], label1.Font).Width;
                    if (aa > width)
                    {
                        width = aa;
                    }
                }
            }
            // 10 px of padding is added. For example, if the widest line measures 137.6 and Width
            // were 630, the labels become 147 px wide at x = (630 - 147) / 2 = 241.
            int labelwidth = (int)width + 10;
            int labelLocationX = (this.Width - labelwidth) / 2;
            // Only true when some line was measured. With no items, width stays 0 and the labels
            // keep their designer width of 118.
            if(width-0.1>0){
                label1.Width = labelwidth;
                label2.Width = labelwidth;
                label3.Width = labelwidth;
                label4.Width = labelwidth;
            }
            if (updateitem == null || updateitem.Length == 0)
            {
                label1.Visible = false;
                label2.Visible = false;
                label3.Visible = false;
                label4.Visible = false;
                return;
            }
            // The more lines there are, the closer together they sit. One line goes at y 216, and
            // two lines are 39 px apart. Three lines are 26 px apart and four are 20 px apart.
            if (updateitem.Length == 1)
            {
                label1.Location = new Point(labelLocationX, 216);
                label1.Text = updateitem[0];
                label2.Visible = false;
                label3.Visible = false;
                label4.Visible = false;
            }
            if (updateitem.Length == 2)
            {
                label1.Location = new Point(labelLocationX, 214);
                label2.Location = new Point(labelLocationX, 253);
                label1.Text = updateitem[0];
                label2.Text = updateitem[1];
                label3.Visible = false;
                label4.Visible = false;
            }
            if (updateitem.Length == 3)
            {
                label1.Location = new Point(labelLocationX, 214);
                label2.Location = new Point(labelLocationX, 240);
                label3.Location = new Point(labelLocationX, 266);
                label1.Text = updateitem[0];
                label2.Text = updateitem[1];
                label3.Text = updateitem[2];
                label4.Visible = false;
            }
            // Items past the fourth are never shown.
            if (updateitem.Length >= 4)
            {
                label1.Location = new Point(labelLocationX, 214);
                label2.Location = new Point(labelLocationX, 234);
                label3.Location = new Point(labelLocationX, 254);
                label4.Location = new Point(labelLocationX, 274);
                label1.Text = updateitem[0];
                label2.Text = updateitem[1];
                label3.Text = updateitem[2];
                label4.Text = updateitem[3];
            }
        }

        
    }
    
    
}
