/*
 * Shows a borderless progress dialog that fades in, reports a message and a progress value from
 * any thread, and fades out before closing with a preset DialogResult. gradientTimer changes
 * Opacity by 0.1 every 38 ms, upward after Load and downward once BeginClose sets beginClose. The
 * fade-out ends by assigning autoCloseResult to DialogResult. The other timer calls BeginClose
 * after AutoCloseTime ms from Load, or after DelayCloseTime ms once progress reaches the bar's
 * Maximum. System.Timers.Timer callbacks run off the UI thread, so the methods they reach
 * re-invoke themselves through Invoke.
 */
using System;
using System.Windows.Forms;
using System.Timers;
using System.Drawing.Imaging;

namespace solnotra.RemoteControl
{
    public partial class FormProgress : Form
    {
        private delegate void SetProgressInfoInvok(string str, int progress);
        private delegate void VoidMethodInvok();

        /// <summary>
        /// Milliseconds; read only in the Load handler, so it must be set before the form is shown,
        /// and zero or less means no auto-close.
        /// </summary>
        private int autoCloseTime = 0;
        /// <summary>
        /// Milliseconds to wait after progress reaches Maximum before fading out; zero or less
        /// leaves the dialog open until Cancel is clicked.
        /// </summary>
        private int delayCloseTime = 0;

        /// <summary>
        /// This one timer serves both auto-close and delay-close, and it is disposed after its
        /// first elapse.
        /// </summary>
        private System.Timers.Timer timer = new System.Timers.Timer();
        /// <summary>
        /// Stays Cancel unless SetAutoCloseResult changes it; it is the result every close path
        /// assigns.
        /// </summary>
        private DialogResult autoCloseResult = DialogResult.Cancel;
        private System.Timers.Timer gradientTimer = new System.Timers.Timer();
        private bool beginClose = false;
        /// <summary>
        /// Tracked apart from Opacity because the fade-in stops with curOpacity near 1.0 while
        /// Opacity is held at 0.95.
        /// </summary>
        private double curOpacity = 0;
   
        public FormProgress()
        {
            InitializeComponent();
            this.ShowInTaskbar = false;
        }

        private string Info
        {
            get
            {
                return this.lbInfo.Text;
            }
            set
            {
                this.lbInfo.Text = value;
            }
        }


        public int DelayCloseTime
        {
            get { return delayCloseTime; }
            set { delayCloseTime = value; }
        }


        public int AutoCloseTime
        {
            get { return autoCloseTime; }
            set { autoCloseTime = value; }
        }

        /// <summary>
        /// Does the same work as SetProgressInfo: it sets the label text and the bar value on the
        /// UI thread.
        /// </summary>
        public void InitProgressInfo(string str, int progress)
        { 
            if (this.InvokeRequired)
            {
                Invoke(new SetProgressInfoInvok(this.InitProgressInfo), new object[] { str, progress});
            }
            else
            {
                this.Info = str;
                this.Progress = progress;
            }
        }
        public void SetProgressInfo(string str, int progress)
        {
            if (this.InvokeRequired)
            {
                Invoke(new SetProgressInfoInvok(this.SetProgressInfo), new object[] { str, progress });
            }
            else
            {
                this.Info = str;
                this.Progress = progress;
            }
        }

        public void SetAutoCloseResult(DialogResult result)
        {
            this.autoCloseResult = result;
        }

        private int Progress
        {
            get
            {
                return this.progressBar.Value;
            }
            set
            {
                // ProgressBar throws if the value lies outside its Minimum to Maximum range, so
                // callers must stay within it.
                this.progressBar.Value = value;
  
                if (this.progressBar.Value <= 0)
                {
                    this.progressBar.Visible = false;
                }
                else if (!this.progressBar.Visible)
                {
                    this.progressBar.Visible = true;
                }

                if (this.progressBar.Value >= this.progressBar.Maximum)
                {
                    this.btCancel.Text = "完    成";

                    // The timer.Enabled check keeps a running auto-close countdown from being
                    // replaced, and beginClose prevents a second fade-out.
                    if (this.delayCloseTime > 0 && !this.beginClose && !this.timer.Enabled)
                    {
                        this.timer.Interval = this.delayCloseTime;
                        this.timer.Enabled = true;
                    }
                }
            }
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            // Stops any pending countdown so the timer cannot call BeginClose again after the user
            // closes.
            this.timer.Enabled = false;
            BeginClose();
        }

        private void FormProgress_Load(object sender, EventArgs e)
        {
            this.Opacity = 0;
            this.timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
            this.gradientTimer.Elapsed += new ElapsedEventHandler(gradientTimer_Elapsed);
            this.gradientTimer.Interval = 38;
            this.gradientTimer.Enabled = true;

            if (this.AutoCloseTime > 0)
            {
                this.timer.Interval = this.AutoCloseTime;
                this.timer.Enabled = true;
            }
        }

        private void FormProgress_Shown(object sender, EventArgs e)
        {
             // Shown fires after Load, so a completion label set before the form appears is reset
             // to the cancel text here.
             this.btCancel.Text = "取    消";
        }

        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Disabled before the work so the elapse fires once; the timer is then disposed, so it
            // cannot be restarted.
            this.timer.Enabled = false;
            this.BeginClose();
            this.timer.Dispose();
        }

        private void gradientTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (beginClose)
            {
                this.SubOpacity();
            }
            else
            {
                this.AddOpacity();
            }

        }

        public void BeginClose()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(BeginClose));
            }
            else
            {
                // The gradient timer may already have stopped at full opacity, so it is re-enabled
                // to run the fade-out.
                this.beginClose = true;

                this.gradientTimer.Interval = 38;
                this.gradientTimer.Enabled = true;
            }

        }
        private void CloseByTimer()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new VoidMethodInvok(CloseByTimer));
                return;
            }

            this.DialogResult = this.autoCloseResult;
        }

        private void AddOpacity()
        {

            if (this.InvokeRequired)
            {
                this.Invoke(new VoidMethodInvok(AddOpacity));
            }
            else
            {

                // From 0, ten steps of 0.1 pass 0.95 at roughly 1.0; the window is then capped at
                // 0.95 and the timer stops, about 380 ms after Load.
                curOpacity += 0.1;

                if (curOpacity < 0.95)
                {
                    this.Opacity = curOpacity;
                }
                else
                {
                    this.Opacity = 0.95;
                    this.gradientTimer.Enabled = false;
                }

            }
        }

        private void SubOpacity()
        {

            if (this.InvokeRequired)
            {
                this.Invoke(new VoidMethodInvok(SubOpacity));
            }
            else
            {

                // After a full fade-in the first step goes from about 1.0 to 0.9, so the first
                // visible change is from 0.95 to 0.9.
                curOpacity -= 0.1;

                if (curOpacity > 0)
                {
                    this.Opacity = curOpacity;
                }
                else
                {
                    this.gradientTimer.Enabled = false;
                    // Assigning DialogResult closes a form shown with ShowDialog, so this is where
                    // the dialog ends.
                    this.DialogResult = this.autoCloseResult;
                }

            }
        }
       
    }
}
