/*
 * Borderless toolbar form with four picture-box buttons: hide, end, a full-screen toggle and a
 * quality toggle. Each button swaps between three images (the _1, _2 and _3 resources) on leave,
 * enter and press, and on release it raises ClickSend with a ClickType. The two toggles keep their
 * state in fullstate and Quality, where any value below 4 is one state and 4 is the other. The
 * public SetBox… methods repeat the same image and state logic, so RemoteDeskTopButtom can forward
 * mouse events from its own overlapping boxes to this form.
 */
using CoolImageDlg;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace solnotra.RemoteDeskTool
{
    public partial class RemoteDeskToolTop : ImageDlgBase
    {
        public string FriendName = "Robin";
        /// <summary>
        /// When the value is below 4, release sets it to 4 and raises ShowFullScreen; when it is 4,
        /// release sets it to 1 and raises ShowNormalScreen. Every test uses &lt; 4, so any value
        /// below 4 is treated like 1.
        /// </summary>
        private int fullstate = 1;
        /// <summary>
        /// When the value is below 4, release sets it to 4 and raises ShowNormalQuality; when it is
        /// 4, release sets it to 1 and raises ShowHighQuality.
        /// </summary>
        private int Quality = 1;
        public RemoteDeskToolTop()
        {
            DlgBgImg = solnotra.Properties.Resources.yuan_cheng_cai_dan_di_kuang;
            InitializeComponent();
            ShowInTaskbar = false;
            // Matches the 44-pixel strip height that RemoteDeskTopButtom also uses.
            Size = new Size(260, 44);
        }

        /// <summary>
        /// Lays the buttons out from the right edge, leaving a 22-pixel gap before each one. At
        /// width 260 this puts end at x 185, hide at 110, quality at 66 and full screen at 22. The
        /// small buttons sit at y 11, one pixel lower than the 24-pixel-high ones at y 10.
        /// </summary>
        private void RemoteDeskToolTop_Resize(object sender, EventArgs e)
        {
            pictureBoxend.Size = new Size(53, 24);
            pictureBoxend.Location = new Point(this.Width - 22 - pictureBoxend.Width, 10);

            pictureBoxhide.Size = new Size(53, 24);
            pictureBoxhide.Location = new Point(this.Width - 44 - pictureBoxhide.Width - pictureBoxend.Width, 10);

            pictureBoxquality.Size = new Size(22, 22);
            pictureBoxquality.Location = new Point(this.Width - 66 - pictureBoxhide.Width - pictureBoxend.Width - pictureBoxquality.Width, 11);

            pictureBoxfullscreen.Size = new Size(22, 22);
            pictureBoxfullscreen.Location = new Point(this.Width - 88 - pictureBoxhide.Width - pictureBoxend.Width - pictureBoxquality.Width - pictureBoxfullscreen.Width, 11);
        }
        /// <summary>
        /// ClickSend is the form's only outward notification; every raise checks for subscribers
        /// first, so nothing happens when none are attached.
        /// </summary>
        public delegate void ClickEventHandler(Object sender, ClickEventArgs e);
        public event ClickEventHandler ClickSend;

        public enum ClickType
        {
            ShowFullScreen,
            ShowNormalScreen,
            ShowHighQuality,
            ShowNormalQuality,
            FormHide,
            EndRemoteDesk
        }
        /// <summary>
        /// Carries the ClickType to ClickSend subscribers.
        /// </summary>
        public class ClickEventArgs : EventArgs
        {
            public ClickType type;
            public ClickEventArgs(ClickType type1)
            {
                this.type = type1;
            }
        }
        /// <summary>
        /// Carries an integer code; the two _ClickSend methods below compare it with 4 to pick a
        /// ClickType.
        /// </summary>
        public class ClickEventArgs1 : EventArgs
        {
            public int type;
            public ClickEventArgs1(int type1)
            {
                this.type = type1;
            }
        }
        /// <summary>
        /// A code below 4 becomes ShowNormalScreen and any other value becomes ShowFullScreen, and
        /// the result is raised through ClickSend.
        /// </summary>
        private void pictureBoxfullscreen_ClickSend(object sender, RemoteDeskToolTop.ClickEventArgs1 e)
        {
            ClickEventArgs e1 = null;
            if (e.type < 4)
            {
                e1 = new ClickEventArgs(ClickType.ShowNormalScreen);
            }
            else
            {
                e1 = new ClickEventArgs(ClickType.ShowFullScreen);
            }
            if (ClickSend != null)
            {
                ClickSend(this, e1);
            }
        }
        /// <summary>
        /// A code below 4 becomes ShowHighQuality and any other value becomes ShowNormalQuality.
        /// </summary>
        private void pictureBoxquality_ClickSend(object sender, RemoteDeskToolTop.ClickEventArgs1 e)
        {
            ClickEventArgs e1 = null;
            if (e.type < 4)
            {
                e1 = new ClickEventArgs(ClickType.ShowHighQuality);
            }
            else
            {
                e1 = new ClickEventArgs(ClickType.ShowNormalQuality);
            }
            if (ClickSend != null)
            {
                ClickSend(this, e1);
            }
        }

        public void pictureBoxhide_MouseEnter(object sender, EventArgs e)
        {
            pictureBoxhide.Image = solnotra.Properties.Resources.yuan_bian_lan_2;
        }
        public void pictureBoxhide_MouseLeave(object sender, EventArgs e)
        {
            pictureBoxhide.Image = solnotra.Properties.Resources.yuan_bian_lan_1;
        }
        public void pictureBoxhide_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxhide.Image = solnotra.Properties.Resources.yuan_bian_lan_3;
        }
        /// <summary>
        /// Restores the idle image first, then raises FormHide on every mouse-up delivered to this
        /// box, whichever mouse button was used.
        /// </summary>
        public void pictureBoxhide_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBoxhide.Image = solnotra.Properties.Resources.yuan_bian_lan_1;
            if (ClickSend != null)
            {
                ClickSend(this, new ClickEventArgs(ClickType.FormHide));
            }
        }
        public void pictureBoxend_MouseEnter(object sender, EventArgs e)
        {
            pictureBoxend.Image = solnotra.Properties.Resources.yuan_bian_hong_2;
        }
        public void pictureBoxend_MouseLeave(object sender, EventArgs e)
        {
            pictureBoxend.Image = solnotra.Properties.Resources.yuan_bian_hong_1;
        }
        public void pictureBoxend_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxend.Image = solnotra.Properties.Resources.yuan_bian_hong_3;
        }
        /// <summary>
        /// Same pattern as the hide button, but it raises EndRemoteDesk.
        /// </summary>
        public void pictureBoxend_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBoxend.Image = solnotra.Properties.Resources.yuan_bian_hong_1;
            if (ClickSend != null)
            {
                ClickSend(this, new ClickEventArgs(ClickType.EndRemoteDesk));
            }
        }
        /// <summary>
        /// The hover image depends on the current toggle state, so the button shows the image set
        /// matching fullstate.
        /// </summary>
        public void pictureBoxfullscreen_MouseEnter(object sender, EventArgs e)
        {
            if (fullstate < 4)
            {
                pictureBoxfullscreen.Image = solnotra.Properties.Resources.quan_ping_2;
            }
            else
            {
                pictureBoxfullscreen.Image = solnotra.Properties.Resources.xiao_ping_2;
            }
        }
        /// <summary>
        /// Same as the MouseEnter handler, exposed so RemoteDeskTopButtom can drive the hover image
        /// from its own box.
        /// </summary>
        public void SetBoxfullscreenMouseEnter()
        {
            if (fullstate < 4)
            {
                pictureBoxfullscreen.Image = solnotra.Properties.Resources.quan_ping_2;
            }
            else
            {
                pictureBoxfullscreen.Image = solnotra.Properties.Resources.xiao_ping_2;
            }
        }
        public void SetBoxfullscreenLeave()
        {
            if (fullstate < 4)
            {
                pictureBoxfullscreen.Image = solnotra.Properties.Resources.quan_ping_1;
            }
            else
            {
                pictureBoxfullscreen.Image = solnotra.Properties.Resources.xiao_ping_1;
            }
        }
        public void SetBoxfullscreenDown()
        {
            if (fullstate < 4)
            {
                pictureBoxfullscreen.Image = solnotra.Properties.Resources.quan_ping_3;
            }
            else
            {
                pictureBoxfullscreen.Image = solnotra.Properties.Resources.xiao_ping_3;
            }
        }
        /// <summary>
        /// Toggles the state and shows the hover image of the new state, because the pointer is
        /// still over the button. For example, fullstate 1 becomes 4, the image switches to the
        /// xiao_ping set and ShowFullScreen is raised.
        /// </summary>
        public void SetBoxfullscreenUp()
        {
            if (fullstate < 4)
            {
                pictureBoxfullscreen.Image = solnotra.Properties.Resources.xiao_ping_2;
                this.fullstate = 4;
                if (ClickSend != null)
                {
                    ClickSend(this, new ClickEventArgs(ClickType.ShowFullScreen));
                }
            }
            else
            {
                pictureBoxfullscreen.Image = solnotra.Properties.Resources.quan_ping_2;
                this.fullstate = 1;
                if (ClickSend != null)
                {
                    ClickSend(this, new ClickEventArgs(ClickType.ShowNormalScreen));
                }
            }
        }
        /// <summary>
        /// Converts the real cursor position into client coordinates and restores the idle image
        /// only if the cursor is outside the button's bounds; if a leave arrives while the cursor
        /// is still inside, the current image stays.
        /// </summary>
        public void pictureBoxfullscreen_MouseLeave(object sender, EventArgs e)
        {
            Point p = this.PointToClient(Control.MousePosition);

            if (!pictureBoxfullscreen.Bounds.Contains(p))
            {
                if (fullstate < 4)
                {
                    pictureBoxfullscreen.Image = solnotra.Properties.Resources.quan_ping_1;
                }
                else
                {
                    pictureBoxfullscreen.Image = solnotra.Properties.Resources.xiao_ping_1;
                }
            }
        }
        public void pictureBoxfullscreen_MouseDown(object sender, MouseEventArgs e)
        {
            if (fullstate < 4)
            {
                pictureBoxfullscreen.Image = solnotra.Properties.Resources.quan_ping_3;
            }
            else
            {
                pictureBoxfullscreen.Image = solnotra.Properties.Resources.xiao_ping_3;
            }
        }
        /// <summary>
        /// Same toggle as SetBoxfullscreenUp: the state changes and the new state's hover image is
        /// shown before ClickSend is raised.
        /// </summary>
        private void pictureBoxfullscreen_MouseUp(object sender, MouseEventArgs e)
        {
            if (fullstate < 4)
            {
                pictureBoxfullscreen.Image = solnotra.Properties.Resources.xiao_ping_2;
                this.fullstate = 4;
                if (ClickSend != null)
                {
                    ClickSend(this, new ClickEventArgs(ClickType.ShowFullScreen));
                }
            }
            else
            {
                pictureBoxfullscreen.Image = solnotra.Properties.Resources.quan_ping_2;
                this.fullstate = 1;
                if (ClickSend != null)
                {
                    ClickSend(this, new ClickEventArgs(ClickType.ShowNormalScreen));
                }
            }
        }
        /// <summary>
        /// Quality counterparts of the full-screen Set methods, called by RemoteDeskTopButtom;
        /// below 4 uses the pu_qing images and 4 uses the gao_qing images.
        /// </summary>
        public void SetBoxqualityEnter()
        {
            if (Quality < 4)
            {
                pictureBoxquality.Image = solnotra.Properties.Resources.pu_qing_2;
            }
            else
            {
                pictureBoxquality.Image = solnotra.Properties.Resources.gao_qing_2;
            }
        }
        public void SetBoxqualityLeave()
        {
            if (Quality < 4)
            {
                pictureBoxquality.Image = solnotra.Properties.Resources.pu_qing_1;
            }
            else
            {
                pictureBoxquality.Image = solnotra.Properties.Resources.gao_qing_1;
            }
        }
        public void SetBoxqualityDown()
        {
            if (Quality < 4)
            {
                pictureBoxquality.Image = solnotra.Properties.Resources.pu_qing_3;
            }
            else
            {
                pictureBoxquality.Image = solnotra.Properties.Resources.gao_qing_3;
            }
        }
        /// <summary>
        /// For example, Quality 1 becomes 4, the gao_qing hover image is shown and
        /// ShowNormalQuality is raised; from 4 it returns to 1 and raises ShowHighQuality.
        /// </summary>
        public void SetBoxqualityUp()
        {
            if (Quality < 4)
            {
                pictureBoxquality.Image = solnotra.Properties.Resources.gao_qing_2;
                this.Quality = 4;
                if (ClickSend != null)
                {
                    ClickSend(this, new ClickEventArgs(ClickType.ShowNormalQuality));
                }
            }
            else
            {
                pictureBoxquality.Image = solnotra.Properties.Resources.pu_qing_2;
                this.Quality = 1;
                if (ClickSend != null)
                {
                    ClickSend(this, new ClickEventArgs(ClickType.ShowHighQuality));
                }
            }
        }
        private void pictureBoxquality_MouseEnter(object sender, EventArgs e)
        {
            if (Quality < 4)
            {
                pictureBoxquality.Image = solnotra.Properties.Resources.pu_qing_2;
            }
            else
            {
                pictureBoxquality.Image = solnotra.Properties.Resources.gao_qing_2;
            }
        }

        private void pictureBoxquality_MouseLeave(object sender, EventArgs e)
        {
            if (Quality < 4)
            {
                pictureBoxquality.Image = solnotra.Properties.Resources.pu_qing_1;
            }
            else
            {
                pictureBoxquality.Image = solnotra.Properties.Resources.gao_qing_1;
            }
        }

        private void pictureBoxquality_MouseDown(object sender, MouseEventArgs e)
        {
            if (Quality < 4)
            {
                pictureBoxquality.Image = solnotra.Properties.Resources.pu_qing_3;
            }
            else
            {
                pictureBoxquality.Image = solnotra.Properties.Resources.gao_qing_3;
            }
        }
        /// <summary>
        /// Same toggle and events as SetBoxqualityUp, for releases that land on this form's own
        /// box.
        /// </summary>
        private void pictureBoxquality_MouseUp(object sender, MouseEventArgs e)
        {
            if (Quality < 4)
            {
                pictureBoxquality.Image = solnotra.Properties.Resources.gao_qing_2;
                this.Quality = 4;
                if (ClickSend != null)
                {
                    ClickSend(this, new ClickEventArgs(ClickType.ShowNormalQuality));
                }
            }
            else
            {
                pictureBoxquality.Image = solnotra.Properties.Resources.pu_qing_2;
                this.Quality = 1;
                if (ClickSend != null)
                {
                    ClickSend(this, new ClickEventArgs(ClickType.ShowHighQuality));
                }
            }
        }
    }
}
