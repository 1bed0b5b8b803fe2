/*
 * Shows a camera capture dialog: on load it lists DirectShow video input devices, streams the
 * first one into a VideoSourcePlayer, and lets the user grab a frame, save it to disk, preview it,
 * and then retake it or send it. The private show method is the one layout switch, and the
 * handlers move between its live (0), preview (1), no-camera (-1) and reconnecting (-2) modes by
 * calling it. A 500 ms timer, started on load or reconnect, waits for the first frame and falls
 * back to the no-camera mode after a timeout. Sending stops the video, raises ClickSend with the
 * saved file's name and path, and closes the form.
 */
namespace solnotra
{
    using AForge.Controls;
    using AForge.Video;
    using AForge.Video.DirectShow;
    using CCWin;
    using solnotra.CustomControl;
    using solnotra.Properties;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using System.Windows.Interop;
    using System.Windows.Media.Imaging;

    public class PaiShe : SkinMain
    {
        /// <summary>
        /// Device list from the last enumeration, set on load or reconnect and set to null when an
        /// ApplicationException is caught there; CameraConn reads only its first entry.
        /// </summary>
        private AForge.Video.DirectShow.FilterInfoCollection videoDevices;
        /// <summary>
        /// One PictureBox shared by two modes: it holds the captured frame in preview mode and the
        /// camera icon resource in the no-camera modes, and it is added to or removed from the
        /// form's Controls in place of videoSourcePlayer.
        /// </summary>
        private PictureBox pic;
        /// <summary>
        /// File name and full path of the last saved capture, both empty until a capture runs;
        /// buttonsend_MouseUp passes them to ClickSend subscribers.
        /// </summary>
        private string imagename = "";
        private string imgpath = "";
        /// <summary>
        /// Chooses the folder a capture is saved to: the robot image path when true, the person
        /// image path otherwise.
        /// </summary>
        private bool IsRobot;
        /// <summary>
        /// Start time for the timer's timeouts; load and reconnect reset it right after enabling
        /// the timer.
        /// </summary>
        private DateTime LastOpen = DateTime.Now;
        private System.Drawing.Image img;
        private IContainer components;
        private ButtonEx buttonsend;
        private Panel panelchongpai;
        private Label labelchongpai;
        private Label labelclose;
        private ButtonEx buttonpaishe;
        private VideoSourcePlayer videoSourcePlayer;
        private Label labeltitle;
        private Label label2;
        private Label label3;
        private Label label4;
        private PictureBox pictureBoxchonglian;
        private Label label1;
        /// <summary>
        /// Names of the devices found by the last enumeration; its Count is the form's test for
        /// whether a camera exists, gating hover colours, stopping the video, capturing and the
        /// timer's timeout length.
        /// </summary>
        private System.Collections.Generic.List<string> AllCampera = new System.Collections.Generic.List<string>();
        private Timer timer1;
        private solnotra.CustomControl.LoadingCircle loadingCircle1;

        /// <summary>
        /// Raised once, from buttonsend_MouseUp, just before the form closes; it carries the
        /// PaiSheFaSong type plus imagename and imgpath, which are still empty strings if no
        /// capture was saved.
        /// </summary>
        public event ClickEventHandler ClickSend;

        public PaiShe(bool IsRobot1)
        {
            // InitializeComponent must run first because it creates every control that the lines
            // below restyle.
            this.InitializeComponent();
            // Designer fonts are replaced here, after InitializeComponent, so these pixel-sized
            // fonts are the ones that stay.
            this.SetUIFont();
            // These hex pairs are parsed at run time into RGB components; the same triple is the
            // idle accent colour used again by the leave and mouse-up handlers.
            this.labelclose.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 0x10), Convert.ToInt32("c9", 0x10), Convert.ToInt32("d5", 0x10));
            this.buttonsend.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 0x10), Convert.ToInt32("c9", 0x10), Convert.ToInt32("d5", 0x10));
            this.labelchongpai.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 0x10), Convert.ToInt32("c9", 0x10), Convert.ToInt32("d5", 0x10));
            this.buttonpaishe.BaseColor = Color.FromArgb(Convert.ToInt32("dd", 0x10), Convert.ToInt32("dd", 0x10), Convert.ToInt32("dd", 0x10));
            this.label1.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 0x10), Convert.ToInt32("c9", 0x10), Convert.ToInt32("d5", 0x10));
            // Created here but not added to the form; show adds it only when preview or a
            // no-camera mode needs it.
            this.pic = new PictureBox();
            // Overrides the spinner settings from InitializeComponent, so the size, style and
            // colour set here are the ones in effect. It starts hidden and inactive until show(-2)
            // turns it on.
            this.loadingCircle1.Size = new System.Drawing.Size(30, 30);
            this.loadingCircle1.StylePreset = solnotra.CustomControl.LoadingCircle.StylePresets.IE7;
            this.loadingCircle1.OuterCircleRadius = 10;
            this.loadingCircle1.NumberSpoke = 10;
            this.loadingCircle1.InnerCircleRadius = 8;
            this.loadingCircle1.Visible = false;
            this.loadingCircle1.Active = false;
            this.loadingCircle1.Color = Color.FromArgb(Convert.ToInt32("55", 0x10), Convert.ToInt32("55", 0x10), Convert.ToInt32("55", 0x10));
            base.ShowInTaskbar = false;
            this.IsRobot = IsRobot1;
        }
        /// <summary>
        /// Sets a 14-pixel font on each label and button. GraphicsUnit.Pixel keeps the glyph height
        /// in pixels, and turning AutoScaleMode off stops the form from rescaling the hand-placed
        /// layout when the font changes.
        /// </summary>
        private void SetUIFont()
        {
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
            this.label2.Font = new System.Drawing.Font("微软雅黑", 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
            this.label3.Font = new System.Drawing.Font("微软雅黑", 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
            this.label4.Font = new System.Drawing.Font("微软雅黑", 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
            this.labelchongpai.Font = new System.Drawing.Font("微软雅黑", 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
            this.labelclose.Font = new System.Drawing.Font("微软雅黑", 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
            this.labeltitle.Font = new System.Drawing.Font("微软雅黑", 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
            this.buttonpaishe.Font = new System.Drawing.Font("微软雅黑", 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
            this.buttonsend.Font = new System.Drawing.Font("微软雅黑", 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
        }

        /// <summary>
        /// Needs videoDevices to be non-null with at least one entry, and both callers check Count
        /// first. Only device 0 is opened, so with several cameras the rest are listed in
        /// AllCampera but never shown.
        /// </summary>
        private void CameraConn()
        {
            VideoCaptureDevice source = new VideoCaptureDevice(this.videoDevices[0].MonikerString);
            this.videoSourcePlayer.VideoSource = source;
            this.videoSourcePlayer.Start();
        }

        /// <summary>
        /// Lays out the form for one mode: 0 shows live video, 1 shows the captured image with send
        /// and retake, -1 shows the no-camera help text, and -2 shows the same text with a spinning
        /// loader. Any other value changes nothing.
        /// </summary>
        private void show(int type, System.Drawing.Image img)
        {
            if (type == 0)
            {
                this.panelchongpai.Visible = false;
                this.buttonsend.Visible = false;
                this.buttonpaishe.Visible = true;
                this.labeltitle.Visible = false;
                this.label2.Visible = false;
                this.label3.Visible = false;
                this.label4.Visible = false;
                this.pictureBoxchonglian.Visible = false;
                this.label1.Visible = false;
                this.loadingCircle1.Active = false;
                this.loadingCircle1.Visible = false;
                // Centres the capture button horizontally at y 493 (0x1ed). For example, a form
                // 600 wide and a button 118 wide (0x76) give x = (600 - 118) / 2 = 241.
                this.buttonpaishe.Location = new Point((base.Width - this.buttonpaishe.Width) / 2, 0x1ed);
                // The player is put back only if it is missing, so calling show(0) twice never
                // adds it twice. The video source keeps running while the player is off the form,
                // so returning here needs no restart.
                if (!base.Controls.Contains(this.videoSourcePlayer))
                {
                    base.Controls.Add(this.videoSourcePlayer);
                }
                // Removing pic leaves its Image set; it is reassigned or overwritten by the next
                // preview or no-camera layout.
                if (base.Controls.Contains(this.pic))
                {
                    base.Controls.Remove(this.pic);
                }
                this.videoSourcePlayer.Location = new Point(0, 0);
            }
            else if (type == 1)
            {
                this.panelchongpai.Visible = true;
                this.buttonsend.Visible = true;
                // Send sits at x 160 and retake at x 324 (0x144), both on the same y 493 row that
                // the capture button uses in the other modes.
                this.buttonsend.Location = new Point(160, 0x1ed);
                this.panelchongpai.Location = new Point(0x144, 0x1ed);
                this.buttonpaishe.Visible = false;
                this.labeltitle.Visible = false;
                this.label2.Visible = false;
                this.label3.Visible = false;
                this.label4.Visible = false;
                this.pictureBoxchonglian.Visible = false;
                this.label1.Visible = false;
                this.loadingCircle1.Active = false;
                this.loadingCircle1.Visible = false;
                // pic is only created in the constructor and never cleared in this class, so this
                // branch just protects against a null field.
                if (this.pic == null)
                {
                    this.pic = new PictureBox();
                }
                // Makes the preview the same size as the video player, 600 by 479 (0x1df), so the
                // still covers the area where the live view was.
                this.pic.Size = new System.Drawing.Size(600, 0x1df);
                if (base.Controls.Contains(this.videoSourcePlayer))
                {
                    base.Controls.Remove(this.videoSourcePlayer);
                }
                if (!base.Controls.Contains(this.pic))
                {
                    base.Controls.Add(this.pic);
                }
                this.pic.Location = new Point(0, 0);
                this.pic.SizeMode = PictureBoxSizeMode.StretchImage;
                // With a null img the box keeps whatever Image it last had.
                if (img != null)
                {
                    this.pic.Image = img;
                }
            }
            else
            {
                // Builds the no-camera screen from top to bottom: camera icon, title, three hint
                // lines, then the reconnect icon with its label beside it.
                if (type == -1)
                {
                    this.panelchongpai.Visible = false;
                    this.buttonsend.Visible = false;
                    this.buttonpaishe.Visible = true;
                    this.labeltitle.Visible = true;
                    this.label2.Visible = true;
                    this.label3.Visible = true;
                    this.label4.Visible = true;
                    this.pictureBoxchonglian.Visible = true;
                    this.label1.Visible = true;
                    this.labeltitle.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 0x10), Convert.ToInt32("aa", 0x10), Convert.ToInt32("aa", 0x10));
                    this.label2.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 0x10), Convert.ToInt32("aa", 0x10), Convert.ToInt32("aa", 0x10));
                    this.label3.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 0x10), Convert.ToInt32("aa", 0x10), Convert.ToInt32("aa", 0x10));
                    this.label4.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 0x10), Convert.ToInt32("aa", 0x10), Convert.ToInt32("aa", 0x10));
                    this.buttonpaishe.Location = new Point((base.Width - this.buttonpaishe.Width) / 2, 0x1ed);
                    // Resets the capture button to the inactive grey base, since the timer may
                    // already have switched it to the accent colour.
                    this.buttonpaishe.BaseColor = Color.FromArgb(Convert.ToInt32("dd", 0x10), Convert.ToInt32("dd", 0x10), Convert.ToInt32("dd", 0x10));
                    this.loadingCircle1.Active = false;
                    this.loadingCircle1.Visible = false;
                    if (base.Controls.Contains(this.videoSourcePlayer))
                    {
                        base.Controls.Remove(this.videoSourcePlayer);
                    }
                    if (this.pic == null)
                    {
                        this.pic = new PictureBox();
                    }
                    // Shrinks the shared box to 61 by 44 (0x3d by 0x2c) to hold the camera icon
                    // instead of a full frame.
                    this.pic.Size = new System.Drawing.Size(0x3d, 0x2c);
                    if (!base.Controls.Contains(this.pic))
                    {
                        base.Controls.Add(this.pic);
                    }
                    this.pic.Image = Resources.she_xiang_tou;
                    this.pic.SizeMode = PictureBoxSizeMode.StretchImage;
                    this.pic.Location = new Point((base.Width - this.pic.Width) / 2, 170);
                    // Title at y 224 (0xe0). The three hint lines below it are aligned with
                    // label3's width rather than their own, so they share one left edge; each sits
                    // 6 px under the one before, starting 40 px under the title.
                    this.labeltitle.Location = new Point(((base.Width - this.labeltitle.Width) / 2) + 1, 0xe0);
                    this.label2.Location = new Point(((base.Width - this.label3.Width) / 2) + 6, (this.labeltitle.Location.Y + this.labeltitle.Height) + 40);
                    this.label3.Location = new Point(((base.Width - this.label3.Width) / 2) + 6, this.label2.Location.Y + this.label2.Height + 6);
                    this.label4.Location = new Point(((base.Width - this.label3.Width) / 2) + 6, this.label3.Location.Y + this.label3.Height + 6);
                    // The reconnect icon is placed 31 (0x1f) px below the last hint line, centred
                    // as if 70 px wide and shifted 2 px left; label1 follows at its right edge, 1
                    // px higher, so the icon and text read as one control.
                    this.pictureBoxchonglian.Location = new Point((base.Width - 70) / 2 - 2, (this.label4.Location.Y + this.label4.Height) + 0x1f);
                    Point point = new Point(this.pictureBoxchonglian.Location.X + this.pictureBoxchonglian.Width, this.pictureBoxchonglian.Location.Y - 1);
                    this.label1.Location = new Point(point.X, point.Y);
                }
                else if (type == -2)
                {
                    this.panelchongpai.Visible = false;
                    this.buttonsend.Visible = false;
                    this.buttonpaishe.Visible = true;
                    this.labeltitle.Visible = true;
                    this.label2.Visible = true;
                    this.label3.Visible = true;
                    this.label4.Visible = true;
                    this.pictureBoxchonglian.Visible = true;
                    this.label1.Visible = true;
                    this.labeltitle.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 0x10), Convert.ToInt32("aa", 0x10), Convert.ToInt32("aa", 0x10));
                    this.label2.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 0x10), Convert.ToInt32("aa", 0x10), Convert.ToInt32("aa", 0x10));
                    this.label3.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 0x10), Convert.ToInt32("aa", 0x10), Convert.ToInt32("aa", 0x10));
                    this.label4.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 0x10), Convert.ToInt32("aa", 0x10), Convert.ToInt32("aa", 0x10));
                    this.buttonpaishe.Location = new Point((base.Width - this.buttonpaishe.Width) / 2, 0x1ed);
                    this.buttonpaishe.BaseColor = Color.FromArgb(Convert.ToInt32("dd", 0x10), Convert.ToInt32("dd", 0x10), Convert.ToInt32("dd", 0x10));
                    this.loadingCircle1.Active = false;
                    this.loadingCircle1.Visible = false;
                    if (base.Controls.Contains(this.videoSourcePlayer))
                    {
                        base.Controls.Remove(this.videoSourcePlayer);
                    }
                    if (this.pic == null)
                    {
                        this.pic = new PictureBox();
                    }
                    this.pic.Size = new System.Drawing.Size(0x3d, 0x2c);
                    if (!base.Controls.Contains(this.pic))
                    {
                        base.Controls.Add(this.pic);
                    }
                    this.pic.Image = Resources.she_xiang_tou;
                    this.pic.SizeMode = PictureBoxSizeMode.StretchImage;
                    this.pic.Location = new Point((base.Width - this.pic.Width) / 2, 170);
                    this.labeltitle.Location = new Point(((base.Width - this.labeltitle.Width) / 2) + 1, 0xe0);
                    this.label2.Location = new Point(((base.Width - this.label3.Width) / 2) + 6, (this.labeltitle.Location.Y + this.labeltitle.Height) + 40);
                    this.label3.Location = new Point(((base.Width - this.label3.Width) / 2) + 6, this.label2.Location.Y + this.label2.Height + 6);
                    this.label4.Location = new Point(((base.Width - this.label3.Width) / 2) + 6, this.label3.Location.Y + this.label3.Height + 6);
                    this.pictureBoxchonglian.Location = new Point((base.Width - 70) / 2 - 2, (this.label4.Location.Y + this.label4.Height) + 0x1f);
                    Point besideReconnect = new Point(this.pictureBoxchonglian.Location.X + this.pictureBoxchonglian.Width, this.pictureBoxchonglian.Location.Y - 1);
                    this.label1.Location = new Point(besideReconnect.X, besideReconnect.Y);
                    this.loadingCircle1.Visible = true;
                    this.loadingCircle1.Active = true;
                    // The spinner is centred 26 (0x1a) px below the reconnect row. It stays
                    // visible until the timer's 4 second fallback calls show(-1), which hides it.
                    this.loadingCircle1.Location = new Point((base.Width - this.loadingCircle1.Width) / 2, besideReconnect.Y + 0x1a);
                }
            }
        }

        /// <summary>
        /// Shared by buttonsend and buttonpaishe through InitializeComponent, so sender decides
        /// which button is recoloured. With no camera the colour is left alone and the hand cursor
        /// still appears.
        /// </summary>
        private void buttonsend_MouseEnter(object sender, EventArgs e)
        {
            if (this.AllCampera.Count > 0)
            {
                ((ButtonEx)sender).BaseColor = Color.FromArgb(Convert.ToInt32("22", 0x10), Convert.ToInt32("dc", 0x10), Convert.ToInt32("e6", 0x10));
            }
            this.Cursor = Cursors.Hand;
        }

        private void buttonsend_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (this.AllCampera.Count > 0)
            {
                ((ButtonEx)sender).BaseColor = Color.FromArgb(Convert.ToInt32("1e", 0x10), Convert.ToInt32("c9", 0x10), Convert.ToInt32("d5", 0x10));
            }
        }

        /// <summary>
        /// Stops the video before raising ClickSend so the capture device is released before the
        /// form closes. Any exception from stopping is ignored, so the send and close still happen.
        /// </summary>
        private void buttonsend_MouseUp(object sender, MouseEventArgs e)
        {
            ((ButtonEx)sender).BaseColor = Color.FromArgb(Convert.ToInt32("1e", 0x10), Convert.ToInt32("c9", 0x10), Convert.ToInt32("d5", 0x10));
            try
            {
                if (this.AllCampera.Count > 0)
                {
                    // SignalToStop only asks the source to stop; WaitForStop blocks the UI thread
                    // until it has, so the order of these two calls matters.
                    this.videoSourcePlayer.SignalToStop();
                    this.videoSourcePlayer.WaitForStop();
                }
            }
            catch
            {
            }
            if (this.ClickSend != null)
            {
                About.ClickMoreItemEventArgs e2 = new About.ClickMoreItemEventArgs(About.ClickMoreType.PaiSheFaSong, this.imagename, this.imgpath);
                this.ClickSend(this, e2);
            }
            base.Close();
        }

        /// <summary>
        /// Also handles buttonpaishe's MouseDown, giving both buttons the same pressed colour when
        /// a camera exists.
        /// </summary>
        private void buttonsend_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.AllCampera.Count > 0)
            {
                ((ButtonEx)sender).BaseColor = Color.FromArgb(Convert.ToInt32("1a", 0x10), Convert.ToInt32("b4", 0x10), Convert.ToInt32("ce", 0x10));
            }
        }

        /// <summary>
        /// The retake control is a label docked to fill panelchongpai, and both raise these same
        /// handlers, so the hover, press and release images switch on the panel background wherever
        /// the mouse is.
        /// </summary>
        private void labelchongpai_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            this.labelchongpai.ForeColor = Color.FromArgb(Convert.ToInt32("4b", 0x10), Convert.ToInt32("d3", 0x10), Convert.ToInt32("dd", 0x10));
            this.panelchongpai.BackgroundImage = Resources.tong_yong_xian_xing_an_niu_2;
        }

        private void labelchongpai_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            this.labelchongpai.ForeColor = Color.FromArgb(Convert.ToInt32("4b", 0x10), Convert.ToInt32("d3", 0x10), Convert.ToInt32("dd", 0x10));
            this.panelchongpai.BackgroundImage = Resources.tong_yong_xian_xing_an_niu_1;
        }

        private void labelchongpai_MouseDown(object sender, MouseEventArgs e)
        {
            this.labelchongpai.ForeColor = Color.FromArgb(Convert.ToInt32("1a", 0x10), Convert.ToInt32("b4", 0x10), Convert.ToInt32("c1", 0x10));
            this.panelchongpai.BackgroundImage = Resources.tong_yong_xian_xing_an_niu_3;
        }

        /// <summary>
        /// Going back to mode 0 re-adds the still-running player; the saved file and imagename stay
        /// until the next capture overwrites them.
        /// </summary>
        private void labelchongpai_MouseUp(object sender, MouseEventArgs e)
        {
            this.labelchongpai.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 0x10), Convert.ToInt32("c9", 0x10), Convert.ToInt32("d5", 0x10));
            this.panelchongpai.BackgroundImage = Resources.tong_yong_xian_xing_an_niu_1;
            this.show(0, null);
        }

        private void labelclose_MouseEnter(object sender, EventArgs e)
        {
            this.labelclose.ForeColor = Color.FromArgb(Convert.ToInt32("4b", 0x10), Convert.ToInt32("d3", 0x10), Convert.ToInt32("dd", 0x10));
            this.Cursor = Cursors.Hand;
        }

        private void labelclose_MouseLeave(object sender, EventArgs e)
        {
            this.labelclose.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 0x10), Convert.ToInt32("c9", 0x10), Convert.ToInt32("d5", 0x10));
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Closes without raising ClickSend. The video is stopped first when a camera was found,
        /// and a failure while stopping does not prevent the close.
        /// </summary>
        private void labelclose_MouseUp(object sender, MouseEventArgs e)
        {
            this.labelclose.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 0x10), Convert.ToInt32("c9", 0x10), Convert.ToInt32("d5", 0x10));
            try
            {
                if (this.AllCampera.Count > 0)
                {
                    this.videoSourcePlayer.SignalToStop();
                    this.videoSourcePlayer.WaitForStop();
                }
            }
            catch
            {
            }
            base.Close();
        }

        private void labelclose_MouseDown(object sender, MouseEventArgs e)
        {
            this.labelclose.ForeColor = Color.FromArgb(Convert.ToInt32("1a", 0x10), Convert.ToInt32("b4", 0x10), Convert.ToInt32("c1", 0x10));
        }

        /// <summary>
        /// Runs every 500 ms after load or reconnect. With a camera it ends once a frame arrives,
        /// turning the capture button to its active colour, or after 20 seconds it gives up and
        /// shows the no-camera screen. With no camera it falls back to show(-1) after 4 seconds,
        /// which ends reconnect mode's spinner.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (this.AllCampera.Count > 0)
            {
                if (this.videoSourcePlayer.IsRunning && (this.videoSourcePlayer.GetCurrentVideoFrame() != null))
                {
                    this.buttonpaishe.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 0x10), Convert.ToInt32("c9", 0x10), Convert.ToInt32("d5", 0x10));
                    this.timer1.Enabled = false;
                }
                // This check runs even on a tick that just found a frame, so a frame first seen
                // after 20 seconds still ends on the no-camera screen.
                if ((DateTime.Now - this.LastOpen).TotalSeconds > 20.0)
                {
                    this.show(-1, null);
                    this.timer1.Enabled = false;
                }
            }
            else if ((DateTime.Now - this.LastOpen).TotalSeconds > 4.0)
            {
                this.show(-1, null);
                this.timer1.Enabled = false;
            }
        }

        /// <summary>
        /// Takes the current frame only when a camera exists and the player is running; every
        /// exception is swallowed, leaving the form in live mode.
        /// </summary>
        private void buttonpaishe_MouseUp(object sender, MouseEventArgs e)
        {
            bool isRunning = this.videoSourcePlayer.IsRunning;
            bool isAccessible = this.videoSourcePlayer.IsAccessible;
            bool isMirrored = this.videoSourcePlayer.IsMirrored;
            if (this.AllCampera.Count > 0)
            {
                ((ButtonEx)sender).BaseColor = Color.FromArgb(Convert.ToInt32("1e", 0x10), Convert.ToInt32("c9", 0x10), Convert.ToInt32("d5", 0x10));
                try
                {
                    if (this.videoSourcePlayer.IsRunning)
                    {
                        // Moves the frame through a GDI HBITMAP into a WPF BitmapSource so the WPF
                        // PngBitmapEncoder can write it.
                        BitmapSource source = Imaging.CreateBitmapSourceFromHBitmap(this.videoSourcePlayer.GetCurrentVideoFrame().GetHbitmap(), IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                        PngBitmapEncoder encoder = new PngBitmapEncoder();
                        encoder.Frames.Add(BitmapFrame.Create(source));
                        // imagename and imgpath are assigned before the file is written, so they
                        // hold the new values even if saving then throws.
                        this.imagename = Func.newGUID() + ".jpg";
                        string path = Path.Combine(Func.ChatRobotImagePath, this.imagename);
                        if (!this.IsRobot)
                        {
                            path = Path.Combine(Func.ChatPersonImagePath, this.imagename);
                        }
                        this.imgpath = path;
                        using (System.IO.FileStream stream = File.Create(path))
                        {
                            encoder.Save(stream);
                        }
                        try
                        {
                            if (File.Exists(path))
                            {
                                // Reads the just-written file back into a System.Drawing.Image for
                                // the preview; preview mode is entered only if this succeeds.
                                System.IO.FileStream stream2 = File.Open(path, FileMode.Open);
                                this.img = System.Drawing.Image.FromStream(stream2);
                                stream2.Close();
                                this.show(1, this.img);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Runs once when the form loads. With no devices it shows the no-camera screen without
        /// starting the timer; otherwise it records every device name, connects to the first, shows
        /// live mode and starts the timer.
        /// </summary>
        private void PaiShe1_Load(object sender, EventArgs e)
        {
            try
            {
                this.AllCampera.Clear();
                this.videoDevices = new AForge.Video.DirectShow.FilterInfoCollection(AForge.Video.DirectShow.FilterCategory.VideoInputDevice);
                if (this.videoDevices.Count == 0)
                {
                    this.show(-1, null);
                }
                else
                {
                    foreach (AForge.Video.DirectShow.FilterInfo info in this.videoDevices)
                    {
                        this.AllCampera.Add(info.Name);
                    }
                    this.CameraConn();
                    this.show(0, null);
                    this.timer1.Enabled = true;
                    // LastOpen is reset after the timer is enabled, but the first tick comes only
                    // after 500 ms, so it never sees the old time.
                    this.LastOpen = DateTime.Now;
                }
            }
            catch (ApplicationException)
            {
                // An ApplicationException leaves the current layout as it was; AllCampera keeps
                // any names added before the failure.
                this.videoDevices = null;
            }
        }

        /// <summary>
        /// label1 and pictureBoxchonglian share these four handlers, so the icon image and the
        /// label colour change together wherever the pointer is.
        /// </summary>
        private void label1_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBoxchonglian.Image = Resources.shua_xin_2;
            this.label1.ForeColor = Color.FromArgb(Convert.ToInt32("4b", 0x10), Convert.ToInt32("d3", 0x10), Convert.ToInt32("dd", 0x10));
            this.Cursor = Cursors.Hand;
        }

        private void label1_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBoxchonglian.Image = Resources.shua_xin_1;
            this.label1.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 0x10), Convert.ToInt32("c9", 0x10), Convert.ToInt32("d5", 0x10));
            this.Cursor = Cursors.Arrow;
        }

        private void label1_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBoxchonglian.Image = Resources.shua_xin_3;
            this.label1.ForeColor = Color.FromArgb(Convert.ToInt32("1a", 0x10), Convert.ToInt32("b4", 0x10), Convert.ToInt32("c1", 0x10));
        }

        /// <summary>
        /// Retries device detection from the no-camera screen. With none found it shows the spinner
        /// layout and starts the timer, whose 4 second branch returns to show(-1). With devices it
        /// follows the same steps as PaiShe1_Load.
        /// </summary>
        private void label1_MouseUp(object sender, MouseEventArgs e)
        {
            this.pictureBoxchonglian.Image = Resources.shua_xin_1;
            this.label1.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 0x10), Convert.ToInt32("c9", 0x10), Convert.ToInt32("d5", 0x10));
            this.AllCampera.Clear();
            try
            {
                // Clearing again inside the try ensures no stale names remain in AllCampera if
                // enumeration throws.
                this.AllCampera.Clear();
                this.videoDevices = new AForge.Video.DirectShow.FilterInfoCollection(AForge.Video.DirectShow.FilterCategory.VideoInputDevice);
                if (this.videoDevices.Count == 0)
                {
                    this.show(-2, null);
                    this.timer1.Enabled = true;
                    this.LastOpen = DateTime.Now;
                }
                else
                {
                    foreach (AForge.Video.DirectShow.FilterInfo info in this.videoDevices)
                    {
                        this.AllCampera.Add(info.Name);
                    }
                    this.CameraConn();
                    this.show(0, null);
                    this.timer1.Enabled = true;
                    this.LastOpen = DateTime.Now;
                }
            }
            catch (ApplicationException)
            {
                this.videoDevices = null;
            }
        }

        /// <summary>
        /// Disposes the container-owned components, which include timer1, before the base form
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places every control and wires their handlers: buttonpaishe reuses
        /// buttonsend's enter, leave and down handlers with its own MouseUp; the retake panel and
        /// its label share handlers, as do the reconnect icon and label1. It also sets the 500 ms
        /// timer interval and hooks Load to PaiShe1_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.videoSourcePlayer = new VideoSourcePlayer();
            this.labelclose = new Label();
            this.labeltitle = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.buttonpaishe = new ButtonEx();
            this.buttonsend = new ButtonEx();
            this.panelchongpai = new Panel();
            this.labelchongpai = new Label();
            this.pictureBoxchonglian = new PictureBox();
            this.label1 = new Label();
            this.timer1 = new Timer(this.components);
            this.loadingCircle1 = new solnotra.CustomControl.LoadingCircle();
            this.panelchongpai.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxchonglian)).BeginInit();
            base.SuspendLayout();
            this.videoSourcePlayer.BorderColor = Color.White;
            this.videoSourcePlayer.Location = new Point(8, 0);
            this.videoSourcePlayer.Margin = new Padding(0);
            this.videoSourcePlayer.Name = "videoSourcePlayer";
            this.videoSourcePlayer.Size = new System.Drawing.Size(600, 0x1df);
            this.videoSourcePlayer.TabIndex = 11;
            this.videoSourcePlayer.Text = "videoSourcePlayer";
            this.videoSourcePlayer.VideoSource = null;
            this.labelclose.AutoSize = true;
            this.labelclose.Font = new System.Drawing.Font("微软雅黑", 9f);
            this.labelclose.Location = new Point(0x222, 500);
            this.labelclose.Margin = new Padding(0);
            this.labelclose.Name = "labelclose";
            this.labelclose.Size = new System.Drawing.Size(0x20, 0x11);
            this.labelclose.TabIndex = 5;
            this.labelclose.Text = "关闭";
            this.labelclose.MouseDown += new MouseEventHandler(this.labelclose_MouseDown);
            this.labelclose.MouseEnter += new EventHandler(this.labelclose_MouseEnter);
            this.labelclose.MouseLeave += new EventHandler(this.labelclose_MouseLeave);
            this.labelclose.MouseUp += new MouseEventHandler(this.labelclose_MouseUp);
            this.labeltitle.AutoSize = true;
            this.labeltitle.Font = new System.Drawing.Font("微软雅黑", 9f);
            this.labeltitle.Location = new Point(12, 0x206);
            this.labeltitle.Name = "labeltitle";
            this.labeltitle.Size = new System.Drawing.Size(0x5c, 0x11);
            this.labeltitle.TabIndex = 12;
            this.labeltitle.Text = "未检测到摄像头";
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("微软雅黑", 9f);
            this.label2.Location = new Point(0x13a, 0x209);
            this.label2.Margin = new Padding(0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0x8a, 0x11);
            this.label2.TabIndex = 12;
            this.label2.Text = "1.请检查摄像头是否接入";
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("微软雅黑", 9f);
            this.label3.Location = new Point(110, 0x209);
            this.label3.Margin = new Padding(0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0xc6, 0x11);
            this.label3.TabIndex = 12;
            this.label3.Text = "2.请确认摄像头是否被其它程序占用";
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("微软雅黑", 9f);
            this.label4.Location = new Point(0x1b7, 0x209);
            this.label4.Margin = new Padding(0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(0xba, 0x11);
            this.label4.TabIndex = 12;
            this.label4.Text = "3.请检查驱动程序是否为最新版本";
            this.buttonpaishe.BaseColor = Color.Red;
            this.buttonpaishe.Content = "拍    摄";
            this.buttonpaishe.Font = new System.Drawing.Font("微软雅黑", 10f);
            this.buttonpaishe.ForeColor = Color.White;
            this.buttonpaishe.Location = new Point(0xda, 0x1e0);
            this.buttonpaishe.Margin = new Padding(0);
            this.buttonpaishe.Name = "buttonpaishe";
            this.buttonpaishe.Size = new System.Drawing.Size(0x76, 30);
            this.buttonpaishe.TabIndex = 0;
            this.buttonpaishe.Text = "buttonEx1";
            this.buttonpaishe.MouseDown += new MouseEventHandler(this.buttonsend_MouseDown);
            this.buttonpaishe.MouseEnter += new EventHandler(this.buttonsend_MouseEnter);
            this.buttonpaishe.MouseLeave += new EventHandler(this.buttonsend_MouseLeave);
            this.buttonpaishe.MouseUp += new MouseEventHandler(this.buttonpaishe_MouseUp);
            this.buttonsend.BaseColor = Color.Red;
            this.buttonsend.Content = "发    送";
            this.buttonsend.Font = new System.Drawing.Font("微软雅黑", 10f);
            this.buttonsend.ForeColor = Color.White;
            this.buttonsend.Location = new Point(0x4e, 0x1e0);
            this.buttonsend.Margin = new Padding(0);
            this.buttonsend.Name = "buttonsend";
            this.buttonsend.Size = new System.Drawing.Size(0x76, 30);
            this.buttonsend.TabIndex = 0;
            this.buttonsend.Text = "buttonEx1";
            this.buttonsend.MouseDown += new MouseEventHandler(this.buttonsend_MouseDown);
            this.buttonsend.MouseEnter += new EventHandler(this.buttonsend_MouseEnter);
            this.buttonsend.MouseLeave += new EventHandler(this.buttonsend_MouseLeave);
            this.buttonsend.MouseUp += new MouseEventHandler(this.buttonsend_MouseUp);
            this.panelchongpai.BackColor = Color.Transparent;
            this.panelchongpai.BackgroundImage = Resources.tong_yong_xian_xing_an_niu_1;
            this.panelchongpai.Controls.Add(this.labelchongpai);
            this.panelchongpai.Location = new Point(0x17a, 0x1e0);
            this.panelchongpai.Margin = new Padding(0);
            this.panelchongpai.Name = "panelchongpai";
            this.panelchongpai.Size = new System.Drawing.Size(0x76, 30);
            this.panelchongpai.TabIndex = 4;
            this.panelchongpai.MouseDown += new MouseEventHandler(this.labelchongpai_MouseDown);
            this.panelchongpai.MouseEnter += new EventHandler(this.labelchongpai_MouseEnter);
            this.panelchongpai.MouseLeave += new EventHandler(this.labelchongpai_MouseLeave);
            this.panelchongpai.MouseUp += new MouseEventHandler(this.labelchongpai_MouseUp);
            this.labelchongpai.Dock = DockStyle.Fill;
            this.labelchongpai.Font = new System.Drawing.Font("微软雅黑", 10f);
            this.labelchongpai.Location = new Point(0, 0);
            this.labelchongpai.Margin = new Padding(0);
            this.labelchongpai.Name = "labelchongpai";
            this.labelchongpai.Size = new System.Drawing.Size(0x76, 30);
            this.labelchongpai.TabIndex = 0;
            this.labelchongpai.Text = "重新拍摄";
            this.labelchongpai.TextAlign = ContentAlignment.MiddleCenter;
            this.labelchongpai.MouseDown += new MouseEventHandler(this.labelchongpai_MouseDown);
            this.labelchongpai.MouseEnter += new EventHandler(this.labelchongpai_MouseEnter);
            this.labelchongpai.MouseLeave += new EventHandler(this.labelchongpai_MouseLeave);
            this.labelchongpai.MouseUp += new MouseEventHandler(this.labelchongpai_MouseUp);
            this.pictureBoxchonglian.Image = Resources.shua_xin_1;
            this.pictureBoxchonglian.Location = new Point(-1, 0x1f5);
            this.pictureBoxchonglian.Margin = new Padding(0);
            this.pictureBoxchonglian.Name = "pictureBoxchonglian";
            this.pictureBoxchonglian.Size = new System.Drawing.Size(14, 14);
            this.pictureBoxchonglian.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxchonglian.TabIndex = 13;
            this.pictureBoxchonglian.TabStop = false;
            this.pictureBoxchonglian.MouseDown += new MouseEventHandler(this.label1_MouseDown);
            this.pictureBoxchonglian.MouseEnter += new EventHandler(this.label1_MouseEnter);
            this.pictureBoxchonglian.MouseLeave += new EventHandler(this.label1_MouseLeave);
            this.pictureBoxchonglian.MouseUp += new MouseEventHandler(this.label1_MouseUp);
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 9f);
            this.label1.Location = new Point(0x11, 0x1f3);
            this.label1.Margin = new Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0x38, 0x11);
            this.label1.TabIndex = 14;
            this.label1.Text = "重新连接";
            this.label1.MouseDown += new MouseEventHandler(this.label1_MouseDown);
            this.label1.MouseEnter += new EventHandler(this.label1_MouseEnter);
            this.label1.MouseLeave += new EventHandler(this.label1_MouseLeave);
            this.label1.MouseUp += new MouseEventHandler(this.label1_MouseUp);
            this.timer1.Interval = 500;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            this.loadingCircle1.Active = false;
            this.loadingCircle1.Color = Color.DarkGray;
            this.loadingCircle1.InnerCircleRadius = 8;
            this.loadingCircle1.Location = new Point(350, 0x1f3);
            this.loadingCircle1.Name = "loadingCircle1";
            this.loadingCircle1.NumberSpoke = 10;
            this.loadingCircle1.OuterCircleRadius = 10;
            this.loadingCircle1.RotationSpeed = 100;
            this.loadingCircle1.Size = new System.Drawing.Size(0x19, 0x17);
            this.loadingCircle1.SpokeThickness = 4;
            this.loadingCircle1.StylePreset = solnotra.CustomControl.LoadingCircle.StylePresets.MacOSX;
            this.loadingCircle1.TabIndex = 15;
            this.loadingCircle1.Text = "loadingCircle1";
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            base.ClientSize = new System.Drawing.Size(600, 0x21e);
            base.Controls.Add(this.loadingCircle1);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.pictureBoxchonglian);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.labeltitle);
            base.Controls.Add(this.videoSourcePlayer);
            base.Controls.Add(this.labelclose);
            base.Controls.Add(this.panelchongpai);
            base.Controls.Add(this.buttonpaishe);
            base.Controls.Add(this.buttonsend);
            base.Name = "PaiShe1";
            this.Text = "PaiShe1";
            base.Load += new EventHandler(this.PaiShe1_Load);
            this.panelchongpai.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxchonglian)).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Signature of the ClickSend event, carrying the click type plus the saved image name and
        /// path.
        /// </summary>
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);
    }
}
