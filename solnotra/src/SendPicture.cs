/*
 * Previews an image and, on send, writes it under a fresh base name into one of two folders,
 * raises ClickSend with a path and the shown image, then closes. The three-argument constructor
 * works out a display size from the longer side in steps of 50 up to 200, keeps the aspect ratio,
 * and stores it in picsize. Load then applies picsize and centres the preview. Which folder is
 * used depends on isrobot, and whether the file is copied or saved again depends on whether
 * extenname names an existing file.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CCWin;
using System.IO;

namespace solnotra
{
    public partial class SendPicture : SkinMain
    {
        /// <summary>
        /// Stays 0 by 0 with the parameterless constructor, and Load applies it unchanged, so the
        /// preview box is sized to nothing.
        /// </summary>
        private Size picsize = new Size(0, 0);
        /// <summary>
        /// A clone, used only to save a new file when there is no source file to copy; pictureBox2
        /// shows the caller's image instead.
        /// </summary>
        private Image img;
        private bool isrobot;
        /// <summary>
        /// When the clone is saved, this is replaced with the saved file's path, which is what the
        /// event then receives.
        /// </summary>
        private string extenname = "";//带后缀的文件名字
        public SendPicture()
        {
            InitializeComponent();
            SetUIFont();
            label1.ForeColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("aa", 16), System.Convert.ToInt32("aa", 16), System.Convert.ToInt32("aa", 16));
            labelchongpai.ForeColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("1e", 16), System.Convert.ToInt32("c9", 16), System.Convert.ToInt32("d5", 16));

            pictureBox2.SizeMode = PictureBoxSizeMode.StretchImage;
            this.ShowInTaskbar = false;
        }
        /// <summary>
        /// Turns autoscaling off and gives both labels a 14-pixel font; both constructors call it
        /// right after InitializeComponent.
        /// </summary>
        private void SetUIFont()
        {
            this.AutoScaleMode = AutoScaleMode.None;
            this.label1.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            this.labelchongpai.Font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
        }

        /// <summary>
        /// img1 must not be null, since it is cloned and measured. imagename may be empty or name a
        /// missing file, in which case sending saves the clone as a .jpg.
        /// </summary>
        public SendPicture(Image img1, bool isrobot1, string imagename)
        {
            InitializeComponent();
            SetUIFont();
            extenname = imagename;
            img = (Image)img1.Clone();
            pictureBox2.Image = img1;
            this.label1.ForeColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("aa", 16), System.Convert.ToInt32("aa", 16), System.Convert.ToInt32("aa", 16));
            this.labelchongpai.ForeColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("1e", 16), System.Convert.ToInt32("c9", 16), System.Convert.ToInt32("d5", 16));
            this.pictureBox2.SizeMode = PictureBoxSizeMode.StretchImage;
            this.ShowInTaskbar = false;
            // With Manual, the form opens at whatever Location the caller sets.
            this.StartPosition = FormStartPosition.Manual;
            isrobot = isrobot1;
            int width = img1.Width;
            int height = img1.Height;

            // maxbol is 1 only when height exceeds width; square images take the width branch.
            int maxlenght = width;
            int maxbol = 0;
            if (height > width)
            {
                maxlenght = height;
                maxbol = 1;
            }
            //最小size50,最大200
            int showcontrollenght = 50;
            // Moves the longer side up to the next step, capped at 200: 30 gives 50, 50 gives 100,
            // 120 gives 150, 180 and 800 give 200.
            if (maxlenght < 50)
            {
                showcontrollenght = 50;
            }
            if (maxlenght >= 50 && maxlenght < 100)
            {
                showcontrollenght = 100;
            }
            if (maxlenght >= 100 && maxlenght < 150)
            {
                showcontrollenght = 150;
            }
            if (maxlenght >= 150 && maxlenght < 200)
            {
                showcontrollenght = 200;
            }
            if (maxlenght >= 200)
            {
                showcontrollenght = 200;
            }
            // Scales the shorter side by the same factor. For example, 300 by 120 has a longer
            // side of 300, which maps to 200, and the height becomes 120 × 200 / 300 = 80, giving
            // 200 by 80.
            if (maxbol == 0)
            {
                pictureBox2.Size = new Size(showcontrollenght, Convert.ToInt32(height * showcontrollenght * 1.0 / width));
                picsize = new Size(showcontrollenght, Convert.ToInt32(height * showcontrollenght * 1.0 / width));
            }
            else
            {
                pictureBox2.Size = new Size(Convert.ToInt32(width * showcontrollenght * 1.0 / height), showcontrollenght);
                picsize = new Size(Convert.ToInt32(width * showcontrollenght * 1.0 / height), showcontrollenght);
            }
            return;
        }

        private void SendPicture_Load(object sender, EventArgs e)
        {
            label1.Location = new Point(13, 6);
            pictureBoxclose.Location = new Point(this.Width - 6 - 30, 0);
            // Applies the size from the constructor before centring, because centring uses the new
            // width: on a form 290 wide, a 200-wide preview goes to x = 45.
            pictureBox2.Size = this.picsize;
            pictureBox2.Location = new Point((this.Width - pictureBox2.Width) / 2, 60);

            panelchongpai.Location = new Point((this.Width - panelchongpai.Width) / 2, 300);
        }

        private void pictureBoxclose_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            pictureBoxclose.Image = global::solnotra.Properties.Resources.guan_bi_5;
        }

        private void pictureBoxclose_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            pictureBoxclose.Image = global::solnotra.Properties.Resources.guan_bi_4;
        }

        private void pictureBoxclose_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxclose.Image = global::solnotra.Properties.Resources.guan_bi_6;
        }

        private void pictureBoxclose_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBoxclose.Image = global::solnotra.Properties.Resources.guan_bi_4;
            this.Close();
        }
        /// <summary>
        /// Raised only from the send label's MouseUp, and only when there is at least one
        /// subscriber.
        /// </summary>
        public event ClickEventHandler ClickSend;
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);


        private void labelsend_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            panelchongpai.BackgroundImage = global::solnotra.Properties.Resources.xian_kuang_an_niu_2;
            labelchongpai.ForeColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("1e", 16), System.Convert.ToInt32("c9", 16), System.Convert.ToInt32("d5", 16));
        }

        private void labelsend_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            panelchongpai.BackgroundImage = global::solnotra.Properties.Resources.xian_kuang_an_niu_1;
            labelchongpai.ForeColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("1e", 16), System.Convert.ToInt32("c9", 16), System.Convert.ToInt32("d5", 16));

        }

        private void labelsend_MouseDown(object sender, MouseEventArgs e)
        {
            panelchongpai.BackgroundImage = global::solnotra.Properties.Resources.xian_kuang_an_niu_3;
            labelchongpai.ForeColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("a0", 16), System.Convert.ToInt32("e3", 16), System.Convert.ToInt32("e9", 16));

        }

        private void labelsend_MouseUp(object sender, MouseEventArgs e)
        {
            panelchongpai.BackgroundImage = global::solnotra.Properties.Resources.xian_kuang_an_niu_1;
            labelchongpai.ForeColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("1e", 16), System.Convert.ToInt32("c9", 16), System.Convert.ToInt32("d5", 16));

            // The value from Func.newGUID becomes the base name of the file that is written.
            string baseflag = Func.newGUID();
            string extendsurl = "";
            if (this.ClickSend != null)
            {
                // An existing source file is copied, keeping its own extension. extenname still
                // holds the source path, so the event receives the original path rather than the
                // copy's.
                if (!string.IsNullOrEmpty(extenname) && File.Exists(extenname))
                {
                    extendsurl = baseflag + Path.GetExtension(extenname);
                    string filepath = Path.Combine(Func.ChatRobotImagePath, extendsurl);
                    if (!isrobot)
                    {
                        filepath = Path.Combine(Func.ChatPersonImagePath, extendsurl);
                    }
                    File.Copy(extenname, filepath);
                }
                else
                {
                    // Any existing file with the new name is deleted before saving. Every
                    // exception is swallowed, leaving extenname as it was, possibly empty.
                    try
                    {
                        extendsurl = baseflag + ".jpg";
                        string filepath = Path.Combine(Func.ChatRobotImagePath, extendsurl);
                        if (!isrobot)
                        {
                            filepath = Path.Combine(Func.ChatPersonImagePath, extendsurl);
                        }
                        if (File.Exists(filepath))
                        {
                            File.Delete(filepath);
                        }
                        img.Save(filepath);
                        extenname = filepath;
                    }
                    catch
                    {}
                }
                // The event carries the JieTuSend type, the path in extenname and the image shown
                // in pictureBox2, not the clone.
                About.ClickMoreItemEventArgs e1 = new About.ClickMoreItemEventArgs(About.ClickMoreType.JieTuSend, extenname,pictureBox2.Image);
                this.ClickSend(this, e1);
            }
            // The form closes whether or not anything handled the event.
            this.Close();
        }
    }
}
