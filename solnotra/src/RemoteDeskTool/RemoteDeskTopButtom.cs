/*
 * Semi-transparent black borderless form that owns a RemoteDeskToolTop and keeps it at the same
 * position and size, re-raising that form's ClickSend events as its own. Its two picture boxes sit
 * exactly where the top form's full-screen and quality buttons are laid out, and their mouse
 * events are forwarded to the top form's SetBox… methods. This keeps the top form's images and
 * toggle state in step even when the events land on this form. HideTool and ShowTool marshal onto
 * the UI thread when called from another thread.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace solnotra.RemoteDeskTool
{
    public partial class RemoteDeskTopButtom : Form
    {
        /// <summary>
        /// Created in the constructor; making this form its Owner keeps it in front of this form
        /// and minimizes and closes it with this form.
        /// </summary>
        private RemoteDeskToolTop form1;
        /// <summary>
        /// 提示框
        /// </summary>
        public RemoteDeskTopButtom()
        {
            InitializeComponent();
            ShowInTaskbar = false;

            this.BackColor = Color.Black;
            // Overrides the 0.5 opacity set by the designer.
            this.Opacity = 0.8;
            form1 = new RemoteDeskToolTop();
            form1.ClickSend += new RemoteDeskToolTop.ClickEventHandler(HandleRemoteTopClick);
            form1.Owner = this;
        }

        /// <summary>
        /// Clips the form to its bottom strip of the given height; at a height of 44, height 10
        /// keeps only rows 34 to 43.
        /// </summary>
        public void SetRegion(int height)
        {
            Rectangle re1 = new Rectangle(0, this.Height - height, this.Width, height);
            this.Region = new Region(re1);
        }
        /// <summary>
        /// When called off the UI thread, Invoke runs the same hide on the thread that owns the
        /// handle and waits for it to finish.
        /// </summary>
        public void HideTool()
        {
            if (InvokeRequired)
            {
                EventHandler d = delegate
                {
                    this.form1.Hide();
                };
                this.Invoke(d);
                return;
            }
            this.form1.Hide();
        }
        /// <summary>
        /// Size and location are synced before the form is made visible, so it appears directly
        /// over this form.
        /// </summary>
        public void ShowTool()
        {
            if (InvokeRequired)
            {
                EventHandler d = delegate
                {
                    this.form1.Size = this.Size;
                    this.form1.Location = this.Location;
                    this.form1.Visible = true;
                };
                this.Invoke(d);
                return;
            }
            this.form1.Size = this.Size;
            this.form1.Location = this.Location;
            this.form1.Visible = true;
        }
        public delegate void ClickEventHandler(Object sender, RemoteDeskToolTop.ClickEventArgs e);
        public event ClickEventHandler ClickSend;

        /// <summary>
        /// Passes the top form's arguments on unchanged, with this form as the sender.
        /// </summary>
        private void HandleRemoteTopClick(object sender, RemoteDeskToolTop.ClickEventArgs e1)
        {
            if (ClickSend != null)
            {
                ClickSend(this, e1);
            }
        }

        /// <summary>
        /// The first show of the top form happens here, after it has been sized and placed over
        /// this form.
        /// </summary>
        private void RemoteDeskTopButtom_Load(object sender, EventArgs e)
        {
            form1.Size = this.Size;
            form1.Location = this.Location;
            form1.Show();
        }

        private void RemoteDeskTopButtom_LocationChanged(object sender, EventArgs e)
        {
            form1.Size = this.Size;
            form1.Location = this.Location;
        }

        /// <summary>
        /// Setting Location also fires LocationChanged, which performs the same sync.
        /// </summary>
        public void SetLocation(Point pos1)
        {
            this.Location = pos1;
            form1.Size = this.Size;
            form1.Location = pos1;
        }

        /// <summary>
        /// Uses the same right-anchored arithmetic as the top form, with its two 53-pixel buttons
        /// as constants. At width 260 this puts the quality box at x 66 and the full-screen box at
        /// x 22, matching the top form's buttons.
        /// </summary>
        private void RemoteDeskTopButtom_Resize(object sender, EventArgs e)
        {
            form1.Size = this.Size;
            form1.Location = this.Location;
            pictureBoxquality.Size = new Size(22, 22);
            pictureBoxquality.Location = new Point(this.Width - 66 - 53 - 53 - pictureBoxquality.Width, 11);

            pictureBoxfullscreen.Size = new Size(22, 22);
            pictureBoxfullscreen.Location = new Point(this.Width - 88 - 53 - 53 - pictureBoxquality.Width - pictureBoxfullscreen.Width, 11);
        }
        /// <summary>
        /// Last pointer position in this form's client coordinates, updated only by MouseMove on
        /// the form surface itself.
        /// </summary>
        Point MousePos = new Point(0, 0);
        private void RemoteDeskTopButtom_MouseMove(object sender, MouseEventArgs e)
        {
            MousePos = e.Location;
        }
        private void pictureBoxfullscreen_MouseEnter(object sender, EventArgs e)
        {
            form1.SetBoxfullscreenMouseEnter();
        }

        private void pictureBoxfullscreen_MouseDown(object sender, MouseEventArgs e)
        {
            form1.SetBoxfullscreenDown();
        }
        private void pictureBoxfullscreen_MouseUp(object sender, MouseEventArgs e)
        {
            form1.SetBoxfullscreenUp();
        }
        private void pictureBoxfullscreen_MouseLeave(object sender, EventArgs e)
        {
           
            // Compares that last form-level position with the box bounds, both in this form's
            // client coordinates, and resets the image only when the pointer was last seen outside
            // the box.
            if (!pictureBoxfullscreen.Bounds.Contains(MousePos))
            {
                form1.SetBoxfullscreenLeave();
            }

        }

        private void pictureBoxquality_MouseEnter(object sender, EventArgs e)
        {
            form1.SetBoxqualityEnter();
        }

        private void pictureBoxquality_MouseLeave(object sender, EventArgs e)
        {
            form1.SetBoxqualityLeave();
        }

        private void pictureBoxquality_MouseDown(object sender, MouseEventArgs e)
        {
            form1.SetBoxqualityDown();
        }
        private void pictureBoxquality_MouseUp(object sender, MouseEventArgs e)
        {
            form1.SetBoxqualityUp();
        }
    }
}
