/*
 * Provides a borderless, half-transparent black backdrop window that is sized from an image and
 * creates and owns a RawImageShow2 window that shows the image. The two windows stay linked
 * through a delegate: the viewer calls this form's changeLocation, which copies the viewer's size
 * and position onto the backdrop, or closes the backdrop and raises ClickSend. The viewer is
 * created in the constructor, and its SetShow is called later from the Load handler.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Drawing2D;


namespace solnotra
{
    public partial class FormLucency : Form
    {
        private Image img;
        private Size FormSize = new Size(0, 0);
        private RawImageShow2 form2;
        public FormLucency(Image img1, string imagename, List<Image> image, List<string> ListImageName, int index,Rectangle tt)
        {
            this.InitializeComponent();

            this.ShowInTaskbar = false;
            this.img = img1;

            // Each side is at least 600 by 400, and a larger side is clamped to tt. For example, a
            // 1000x300 image with a tt of 800x600 gives 800x400, and a 500x900 image gives
            // 600x600.
            Size imageSize = new Size(img.Width, img.Height);
            if (imageSize.Height < 400)
            {
                if (imageSize.Width < 600)
                {
                    FormSize = new Size(600, 400);
                }
                else
                {
                    int width;
                    if (img.Width < tt.Width)
                        width = img.Width;
                    else
                        width = tt.Width;
                    FormSize = new Size(width, 400);
                }
            }
            else
            {
                int height;
                if (img.Height < tt.Height)
                    height = img.Height;
                else
                    height = tt.Height;

                if (imageSize.Width < 600)
                {
                    FormSize = new Size(600, height);
                }
                else
                {
                    int width;
                    if (img.Width < tt.Width)
                        width = img.Width;
                    else
                        width = tt.Width;
                    FormSize = new Size(width, height);
                }
            }

            this.Size = FormSize;
            this.StartPosition = FormStartPosition.CenterScreen;

            // The viewer receives the computed size so that both windows start with the same
            // dimensions.
            form2 = new RawImageShow2(img, imagename, FormSize, image, ListImageName, index);

            // An owned form is displayed above its owner, which keeps the viewer in front of the
            // backdrop.
            form2.Owner = this;
            form2.Show();

            this.BackColor = System.Drawing.Color.Black;
            // The black background at half opacity dims whatever lies behind the viewer.
            Opacity = 0.5;

            form2.changeLocation = new RawImageShow2.mydelegate(changeLocation);

        }

        public event ClickEventHandler ClickSend;
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);

        #region 窗体

        public FormLucency()
        {
            this.InitializeComponent();

            Rectangle rect = SystemInformation.WorkingArea; // 取得桌面工作区大小
            this.StartPosition = FormStartPosition.CenterScreen; // 设置窗口显示位置
            this.ShowInTaskbar = false; // 在任务栏不显示本窗口
        }
        #endregion

        #region 公共

        /// <summary>
        /// Any other state is ignored.
        /// </summary>
        private void changeLocation(object sender, RawImageShow.RawImageShowArgs e)
        {
            if(e.state == RawImageShow.ClickState.SizeOrLocationChanged)
            {
                this.Size = e.size;
                this.Location = new Point(e.pos.X,e.pos.Y);
            }
            else if(e.state == RawImageShow.ClickState.Close)
            {
                // The backdrop closes before ClickSend is raised, and subscribers receive
                // CloseRawImageView with false.
                this.Close();
                if (ClickSend != null)
                {
                    About.ClickMoreItemEventArgs args2 = new About.ClickMoreItemEventArgs(About.ClickMoreType.CloseRawImageView, false);
                    ClickSend(this, args2);
                }
            }

        }
        #endregion

        /// <summary>
        /// Runs when the backdrop first loads, after form2 has been created and shown in the
        /// constructor.
        /// </summary>
        private void RawImageShow3_Load(object sender, EventArgs e)
        {
            form2.SetShow();
        }
    }
}
