/*
 * Draws a horizontal progress bar from two stretched images: a background box and a fill box on
 * top of it. The fill box's width is set as a fraction of the background's width. Load shrinks the
 * control to the background's size and puts both boxes at the origin. SetProgressValue can be
 * called from any thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UpdateFile
{
    public partial class CustomProgressBar : UserControl
    {
        public CustomProgressBar()
        {
            InitializeComponent();

            // Keeps the fill image above the background once both sit at the same origin.
            pictureBoxactual.BringToFront();
        }

        private void UserControl2_Load(object sender, EventArgs e)
        {
            Size = new Size(this.pictureBoxtotal.Width, this.pictureBoxtotal.Height);
            pictureBoxtotal.Location = new Point(0, 0);
            pictureBoxtotal.SizeMode = PictureBoxSizeMode.StretchImage;

            pictureBoxactual.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBoxactual.Location = new Point(0, 0);
            pictureBoxactual.Size = new Size(0, 4);
        }

        public void SetProgressValue(double value)
        {
            // Example: 0.5 with a 250-pixel background gives a 125-pixel fill, and 1 fills it
            // completely.
            int width = (int)(value * this.pictureBoxtotal.Width);

            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler((e, l) =>
                {
                    this.pictureBoxactual.Size = new Size(width, pictureBoxtotal.Height);
                    this.pictureBoxactual.Invalidate();
                }));
            }
            else
            {
                this.pictureBoxactual.Size = new Size(width, pictureBoxtotal.Height);
                this.pictureBoxactual.Invalidate();
            }
        }
    }
}
