/*
 * Records a voice clip of up to one minute and hands the saved file to whoever subscribes to
 * ClickSend. A three-value state field drives the control. Releasing the start label opens a
 * recording device and switches to Recording. A one-second timer then counts down, and the send
 * button, the cancel label or the timer running out stops the device and returns to the start
 * state. showUI, Record_Paint and Record_Resize each lay out the child controls again from the
 * current state. The device created by the start handler is the one the cancel, send and tick
 * handlers stop.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace solnotra.CustomControl
{
    public class Record : UserControl
    {
     
        /// <summary>
        /// RecordStart shows only the start button and a zero time, Recording shows send, cancel
        /// and the countdown, and NoDevice shows only an icon and an error message.
        /// </summary>
        private enum RecordState
        {
            RecordStart=0,
            Recording,
            NoDevice
        }

        private RecordState m_RecordState = RecordState.RecordStart;
        /// <summary>
        /// Seconds elapsed since recording began, one per timer tick; it is also passed to
        /// ClickSend subscribers as the clip length.
        /// </summary>
        private int timercout = 0;//计时器计数 1秒记1
        /// <summary>
        /// When timercout reaches this value the tick handler stops recording and sends
        /// automatically.
        /// </summary>
        private int totalsecond = 60;//总共60秒
        /// <summary>
        /// Pixel gap between the volume icon and the time label; it is part of the width used to
        /// centre the pair.
        /// </summary>
        private int margin = 6;
        /// <summary>
        /// File name only; savename below holds the full path to the same file.
        /// </summary>
        private string voicename = "";
        /// <summary>
        /// Cleared after ClickSend is raised, so the next start does not delete a file already
        /// handed to a subscriber. After a cancel it keeps its value, so that leftover file is
        /// deleted on the next start.
        /// </summary>
        private string savename = "";
        /// <summary>
        /// Set from the constructor argument and read only in the start handler.
        /// </summary>
        private bool IsRobot;
        /// <summary>
        /// A new instance is created on every start.
        /// </summary>
        private ClsRecDevices device;

        private IContainer components;
        private Panel panelluyinstart;
        private Label labelluyinstart;
        private PictureBox pictureBox1;
        private Label labeltime;
        private Panel panelcancel;
        private Label labelcancel;
        private ButtonEx buttonsend;
        private Timer timer1;

        /// <summary>
        /// Colours are built by parsing two-digit hex strings. The timer stays off until a
        /// recording actually starts.
        /// </summary>
        public Record(bool isrobot)
        {
            InitializeComponent();
            // Convert.ToInt32 with base 16 turns each two-character string into one 0–255 channel;
            // for example, "1e" gives 30.
            buttonsend.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            labelluyinstart.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            labelcancel.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            labeltime.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
            timer1.Enabled = false;
            IsRobot = isrobot;
        }

        /// <summary>
        /// Puts the control back into the start state with the same layout as showUI's RecordStart
        /// branch, so a host can reuse the control for another recording.
        /// </summary>
        public void Init()
        {
            //录音初始化状态
            m_RecordState = RecordState.RecordStart;
            buttonsend.Visible = false;
            panelcancel.Visible = false;
            panelluyinstart.Visible = true;
            pictureBox1.Image = Properties.Resources.yin_liang_icon;
            pictureBox1.Size = new Size(17, 17);
            //时间控件
            string textvalue = "";
            // An input of 0 yields "00:00".
            TimerConvert(0, ref textvalue);
            labeltime.Text = textvalue;
            //location计算
            panelluyinstart.Location = new Point((this.Width - panelluyinstart.Width) / 2, 53);
            // Centres icon, gap and label as one group. With width 421, icon 17, label 44 and
            // margin 6, the icon goes to (421 − 17 − 44 − 6) / 2 = 177 and the label to 177 + 17 +
            // 6 = 200.
            pictureBox1.Location = new Point((this.Width - pictureBox1.Width - labeltime.Width - margin) / 2, 20);
            labeltime.Location = new Point(pictureBox1.Location.X + pictureBox1.Width + margin, pictureBox1.Location.Y);
            labeltime.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
        }
        /// <summary>
        /// Applies visibility, images, text, colours and positions for whichever state
        /// m_RecordState holds. Callers set the state first and then call this.
        /// </summary>
        private void showUI()
        {
            if (m_RecordState==RecordState.RecordStart)
            {
                buttonsend.Visible = false;
                panelcancel.Visible = false;
                panelluyinstart.Visible = true;
                pictureBox1.Image = Properties.Resources.yin_liang_icon;
                pictureBox1.Size = new Size(17, 17);
                //时间控件
                string textvalue = "";
                TimerConvert(0, ref textvalue);
                labeltime.Text = textvalue;
                //location计算
                panelluyinstart.Location = new Point((this.Width - panelluyinstart.Width) / 2, 53);
                pictureBox1.Location = new Point((this.Width - pictureBox1.Width-labeltime.Width - margin) / 2, 20);
                labeltime.Location = new Point(pictureBox1.Location.X + pictureBox1.Width+margin, pictureBox1.Location.Y);
                labeltime.ForeColor=Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
            }
            if (m_RecordState==RecordState.Recording)
            {
                pictureBox1.Image = Properties.Resources.yin_liang_dong_hua;
                //时间控件
                string textvalue = "";
                // The countdown starts by showing the full limit, so 60 appears as "01:00".
                TimerConvert(totalsecond, ref textvalue);
                labeltime.Text = textvalue;
                buttonsend.Visible = true;
                panelcancel.Visible = true;
                panelluyinstart.Visible = false;
                pictureBox1.Location = new Point((this.Width - pictureBox1.Width - labeltime.Width - margin) / 2, 20);
                labeltime.Location = new Point(pictureBox1.Location.X + pictureBox1.Width+margin, pictureBox1.Location.Y);
                //location计算
                buttonsend.Location = new Point((this.Width - buttonsend.Width * 2 - 18) / 2, 53);
                panelcancel.Location = new Point(buttonsend.Location.X + buttonsend.Width + 18, 53);
                labeltime.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            }
            if (m_RecordState==RecordState.NoDevice)
            {
                // The error state uses a larger icon. The message is centred on its own row below
                // the icon because it is much wider than a time value.
                pictureBox1.Size = new Size(24, 24);
                pictureBox1.Image = Properties.Resources.wu_fa_huo_qu_lie_biao_qi_ye;
                labeltime.Text = "未发现录音设备或驱动程序未安装";
                pictureBox1.Location = new Point((this.Width - pictureBox1.Width) / 2, 23);
                labeltime.Location = new Point((this.Width - labeltime.Width) / 2, 56);

                buttonsend.Visible = false;
                panelcancel.Visible = false;
                panelluyinstart.Visible = false;
            }
        }

        /// <summary>
        /// Formats seconds as zero-padded mm:ss. For example, 75 gives minute 1 and second 15,
        /// producing "01:15". Minutes are not wrapped at 60, so 3600 gives "60:00".
        /// </summary>
        private void TimerConvert(int timercout, ref string text)
        {
            text = "";
            int minute = timercout / 60;
            int second = timercout % 60;
            if (minute < 10)
            {
                text = "0" + minute.ToString();
            }
            else
            {
                text = minute.ToString();
            }
            if (second < 10)
            {
                text = text + ":0" + second.ToString();
            }
            else
            {
                text = text + ":" + second.ToString();
            }
        }


        /// <summary>
        /// The hover and press handlers only swap the label colour and the panel background image;
        /// they do not touch the recording state.
        /// </summary>
        private void labelluyin_MouseEnter(object sender, EventArgs e)
        {
            labelluyinstart.ForeColor = Color.FromArgb(Convert.ToInt32("4b", 16), Convert.ToInt32("d3", 16), Convert.ToInt32("dd", 16));
            panelluyinstart.BackgroundImage = Properties.Resources.tong_yong_xian_xing_an_niu_2;
        }

        private void labelluyin_MouseLeave(object sender, EventArgs e)
        {
            labelluyinstart.ForeColor = Color.FromArgb(Convert.ToInt32("4b", 16), Convert.ToInt32("d3", 16), Convert.ToInt32("dd", 16));
            panelluyinstart.BackgroundImage = Properties.Resources.tong_yong_xian_xing_an_niu_1;
        }

        private void labelluyin_MouseDown(object sender, MouseEventArgs e)
        {
            labelluyinstart.ForeColor = Color.FromArgb(Convert.ToInt32("1a", 16), Convert.ToInt32("b4", 16), Convert.ToInt32("c1", 16));
            panelluyinstart.BackgroundImage = Properties.Resources.tong_yong_xian_xing_an_niu_3;
        }

        /// <summary>
        /// Recording starts on mouse release over the start label. Any exception in the sequence,
        /// including from device creation, ends in the NoDevice screen.
        /// </summary>
        private void labelluyin_MouseUp(object sender, MouseEventArgs e)
        {
            labelluyinstart.ForeColor = Color.FromArgb(Convert.ToInt32("4b", 16), Convert.ToInt32("d3", 16), Convert.ToInt32("dd", 16));
            panelluyinstart.BackgroundImage = Properties.Resources.tong_yong_xian_xing_an_niu_1;
            try
            {
                // Removes the file left by an earlier recording that was cancelled rather than
                // sent; a failed delete is ignored.
                if (!String.IsNullOrEmpty(savename) && System.IO.File.Exists(savename))
                {
                    try
                    {
                        System.IO.File.Delete(savename);
                    }
                    catch { }
                }

                // A GUID-based string with dashes removed gives each recording its own .wav name
                // under Func.VoicePath.
                string name = Func.GuidTo32String();
                name = name.Replace("-", "");
                voicename = name + ".wav";
                savename = Func.VoicePath + "\\" + voicename;
                if (!IsRobot)
                {
                     savename = Func.VoicePath + "\\" + voicename;
                }
                device = new ClsRecDevices();
                // A device list with no entries means recording is impossible, so the error screen
                // is shown and the timer is not started.
                if (device.Count == 0)
                {
                    m_RecordState = RecordState.NoDevice;
                    showUI();
                    return;
                }
                // Both a failed device initialisation and a failed start of recording lead to the
                // same error screen.
                if (device.InitalDevice())
                {
                    if (!device.BeginRecord())
                    {
                        m_RecordState = RecordState.NoDevice;
                        showUI();
                        return;
                    }
                }
                else
                {
                    m_RecordState = RecordState.NoDevice;
                    showUI();
                    return;
                }
                // The state changes before the timer starts, so the first tick sees the Recording
                // layout. timercout is reset, so the countdown starts again from 60.
                m_RecordState = RecordState.Recording;
                showUI();
                timer1.Enabled = true;
                timercout = 0;
            }
            catch
            {
                // Any unexpected failure while starting is shown to the user as a missing device.
                m_RecordState = RecordState.NoDevice;
                showUI();
            }
        }

        private void labelcancel_MouseEnter(object sender, EventArgs e)
        {
            labelcancel.ForeColor = Color.FromArgb(Convert.ToInt32("4b", 16), Convert.ToInt32("d3", 16), Convert.ToInt32("dd", 16));
            panelcancel.BackgroundImage = Properties.Resources.tong_yong_xian_xing_an_niu_2;
        }

        private void labelcancel_MouseLeave(object sender, EventArgs e)
        {
            labelcancel.ForeColor = Color.FromArgb(Convert.ToInt32("4b", 16), Convert.ToInt32("d3", 16), Convert.ToInt32("dd", 16));
            panelcancel.BackgroundImage = Properties.Resources.tong_yong_xian_xing_an_niu_1;
        }

        private void labelcancel_MouseDown(object sender, MouseEventArgs e)
        {
            labelcancel.ForeColor = Color.FromArgb(Convert.ToInt32("1a", 16), Convert.ToInt32("b4", 16), Convert.ToInt32("c1", 16));
            panelcancel.BackgroundImage = Properties.Resources.tong_yong_xian_xing_an_niu_3;
        }

        /// <summary>
        /// Cancel stops the timer first so no tick can auto-send during the stop. It then resets
        /// the UI and stops the device without saving. savename is kept, so the next start deletes
        /// that file if it exists.
        /// </summary>
        private void labelcancel_MouseUp(object sender, MouseEventArgs e)
        {
            labelcancel.ForeColor = Color.FromArgb(Convert.ToInt32("4b", 16), Convert.ToInt32("d3", 16), Convert.ToInt32("dd", 16));
            panelcancel.BackgroundImage = Properties.Resources.tong_yong_xian_xing_an_niu_1;
            timer1.Enabled = false;//停止计时器
            m_RecordState = RecordState.RecordStart;
            showUI();
            try
            {
                // The wait cursor covers the stop call; the reset after the catch runs even when
                // stopping throws, because the exception is logged and not rethrown.
                Cursor = Cursors.WaitCursor;
                device.StopRecord();
            }
            catch (Exception ex)
            {
                // Failures are written to the log only when Func.LogErrorWrite is set; otherwise
                // they are silently dropped.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   Recordlabelcancel_MouseUp:" + ex.Message);
                }
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// The control shows the start layout as soon as it is loaded.
        /// </summary>
        private void Record_Load(object sender, EventArgs e)
        {
            m_RecordState = RecordState.RecordStart;
            showUI();
        }

        /// <summary>
        /// The send button's hover, press and release handlers only change its BaseColor.
        /// </summary>
        private void buttonsend_MouseEnter(object sender, EventArgs e)
        {
            (sender as ButtonEx).BaseColor = Color.FromArgb(Convert.ToInt32("22", 16), Convert.ToInt32("dc", 16), Convert.ToInt32("e6", 16));
        }

        private void buttonsend_MouseLeave(object sender, EventArgs e)
        {
            (sender as ButtonEx).BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
        }

        private void buttonsend_MouseDown(object sender, MouseEventArgs e)
        {
            (sender as ButtonEx).BaseColor = Color.FromArgb(Convert.ToInt32("1a", 16), Convert.ToInt32("b4", 16), Convert.ToInt32("ce", 16));
        }
        /// <summary>
        /// The event arguments carry the kind of action, the full file path, the elapsed seconds
        /// and the bare file name.
        /// </summary>
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);
        public event ClickEventHandler ClickSend;

        /// <summary>
        /// Send stops the timer, resets the UI, then stops and saves to savename. ClickSend is
        /// raised even if stopping or saving threw, because that exception is caught before the
        /// event.
        /// </summary>
        private void buttonsend_MouseUp(object sender, MouseEventArgs e)
        {
            (sender as ButtonEx).BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            timer1.Enabled = false;//停止计时器
            m_RecordState = RecordState.RecordStart;
            showUI();
            try
            {
                Cursor = Cursors.WaitCursor;
                device.StopRecord();
                device.SaveMusic(savename);
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   Recordbuttonsend_MouseUp:" + ex.Message);
                }
            }
            Cursor = Cursors.Default;

            // savename is cleared only when a subscriber exists; with no subscriber the path stays
            // set and the next start deletes the file.
            if (ClickSend != null)
            {
                // timercout here is the elapsed time; sending after 12 ticks reports 12.
                About.ClickMoreItemEventArgs click = new About.ClickMoreItemEventArgs(About.ClickMoreType.YuYinFaSong, savename, this.timercout, voicename);
                ClickSend(this, click);
                savename = "";
            }
        }

        /// <summary>
        /// Runs every 1000 ms while recording. Below the limit it shows the remaining time: on tick
        /// 15, 60 − 15 = 45 is shown as "00:45". On tick 60 it stops, saves, raises ClickSend with
        /// 60 and returns to the start state.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                timercout++;
                if (timercout < totalsecond)//进行时间显示
                {
                    int sec = totalsecond - timercout;
                    string textvalue = "";
                    TimerConvert(sec, ref textvalue);
                    labeltime.Text = textvalue;
                }
                else//时间到 自动发送
                {
                    try
                    {
                        Cursor = Cursors.WaitCursor;
                        device.StopRecord();
                        device.SaveMusic(savename);
                        if (ClickSend != null)
                        {
                            About.ClickMoreItemEventArgs click = new About.ClickMoreItemEventArgs(About.ClickMoreType.YuYinFaSong, savename, this.timercout, voicename);
                            ClickSend(this, click);
                            savename = "";
                        }
                    }
                    catch (Exception ex)
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   Recordtimer1_Tick:" + ex.Message);
                        }
                    }
                    //停止计时器
                    timer1.Enabled = false;
                    // The state resets after the timer is disabled, even if saving or the event
                    // handler threw.
                    m_RecordState = RecordState.RecordStart;
                    showUI();
                }
                // The cursor is reset on every tick, not only after the auto-send. Exceptions
                // anywhere in the tick are swallowed by the outer catch.
                Cursor = Cursors.Default;
            }
            catch { }
        }

        /// <summary>
        /// Sizes and positions are reapplied for the current state on every repaint. This keeps the
        /// layout centred when the control width or the time label's auto-sized width changes.
        /// </summary>
        private void Record_Paint(object sender, PaintEventArgs e)
        {
            if (m_RecordState==RecordState.RecordStart)
            {
                pictureBox1.Size = new Size(17, 17);
                panelluyinstart.Size = new Size(118, 30);
                panelluyinstart.Location = new Point((this.Width - panelluyinstart.Width) / 2, 53);
                pictureBox1.Location = new Point((this.Width - pictureBox1.Width - labeltime.Width - margin) / 2, 20);
                labeltime.Location = new Point(pictureBox1.Location.X + pictureBox1.Width + margin, pictureBox1.Location.Y);
            }
            if (m_RecordState==RecordState.Recording)
            {
                pictureBox1.Location = new Point((this.Width - pictureBox1.Width - labeltime.Width - margin) / 2, 20);
                // In the Recording state the time label colour is also set on each repaint.
                labeltime.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                labeltime.Location = new Point(pictureBox1.Location.X + pictureBox1.Width + margin, pictureBox1.Location.Y);
                //location计算
                buttonsend.Size = new Size(118, 30);
                buttonsend.Location = new Point((this.Width - buttonsend.Width*2-18) / 2, 53);
                panelcancel.Size = new Size(118, 30);
                panelcancel.Location = new Point(buttonsend.Location.X + buttonsend.Width + 18, 53);
            }
            if (m_RecordState==RecordState.NoDevice)
            {
                pictureBox1.Size = new Size(24, 24);
                pictureBox1.Location = new Point((this.Width - pictureBox1.Width) / 2, 23);
                labeltime.Location = new Point((this.Width - labeltime.Width) / 2, 56);
            }
        }

        /// <summary>
        /// Repeats the Paint layout so the controls are re-centred as soon as the control's size
        /// changes.
        /// </summary>
        private void Record_Resize(object sender, EventArgs e)
        {
            if (m_RecordState == RecordState.RecordStart)
            {
                pictureBox1.Size = new Size(17, 17);
                panelluyinstart.Size = new Size(118, 30);
                panelluyinstart.Location = new Point((this.Width - panelluyinstart.Width) / 2, 53);
                pictureBox1.Location = new Point((this.Width - pictureBox1.Width - labeltime.Width - margin) / 2, 20);
                labeltime.Location = new Point(pictureBox1.Location.X + pictureBox1.Width + margin, pictureBox1.Location.Y);
            }
            if (m_RecordState == RecordState.Recording)
            {
                pictureBox1.Location = new Point((this.Width - pictureBox1.Width - labeltime.Width - margin) / 2, 20);
                labeltime.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                labeltime.Location = new Point(pictureBox1.Location.X + pictureBox1.Width + margin, pictureBox1.Location.Y);
                //location计算
                buttonsend.Size = new Size(118, 30);
                buttonsend.Location = new Point((this.Width - buttonsend.Width * 2 - 18) / 2, 53);
                panelcancel.Size = new Size(118, 30);
                panelcancel.Location = new Point(buttonsend.Location.X + buttonsend.Width + 18, 53);
            }
            if (m_RecordState == RecordState.NoDevice)
            {
                pictureBox1.Size = new Size(24, 24);
                pictureBox1.Location = new Point((this.Width - pictureBox1.Width) / 2, 23);
                labeltime.Location = new Point((this.Width - labeltime.Width) / 2, 56);
            }
        }

        /// <summary>
        /// Disposing components also disposes timer1, because the timer was created with that
        /// container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child controls and sets their fonts, sizes and starting positions. It wires
        /// the mouse handlers for the start label, cancel label and send button, gives the timer a
        /// 1000 ms interval, and hooks Load, Paint and Resize. The control's own layout is
        /// suspended while the children are added.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.labeltime = new Label();
            this.pictureBox1 = new PictureBox();
            this.panelluyinstart = new Panel();
            this.labelluyinstart = new Label();
            this.panelcancel = new Panel();
            this.labelcancel = new Label();
            this.timer1 = new Timer(this.components);
            this.buttonsend = new ButtonEx();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelluyinstart.SuspendLayout();
            this.panelcancel.SuspendLayout();
            this.SuspendLayout();
            // 
            // labeltime
            // 
            this.labeltime.AutoSize = true;
            this.labeltime.Font = new Font("微软雅黑", 10F);
            this.labeltime.Location = new Point(207, 18);
            this.labeltime.Margin = new Padding(0);
            this.labeltime.Name = "labeltime";
            this.labeltime.Size = new Size(44, 20);
            this.labeltime.TabIndex = 15;
            this.labeltime.Text = "01:00";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Properties.Resources.yin_liang_icon;
            this.pictureBox1.Location = new Point(190, 20);
            this.pictureBox1.Margin = new Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(17, 17);
            this.pictureBox1.TabIndex = 14;
            this.pictureBox1.TabStop = false;
            // 
            // panelluyinstart
            // 
            this.panelluyinstart.BackColor = Color.Transparent;
            this.panelluyinstart.BackgroundImage = Properties.Resources.tong_yong_xian_xing_an_niu_1;
            this.panelluyinstart.Controls.Add(this.labelluyinstart);
            this.panelluyinstart.Location = new Point(141, 52);
            this.panelluyinstart.Margin = new Padding(0);
            this.panelluyinstart.Name = "panelluyinstart";
            this.panelluyinstart.Size = new Size(118, 30);
            this.panelluyinstart.TabIndex = 13;
            // 
            // labelluyinstart
            // 
            this.labelluyinstart.Dock = DockStyle.Fill;
            this.labelluyinstart.Font = new Font("微软雅黑", 10F);
            this.labelluyinstart.Location = new Point(0, 0);
            this.labelluyinstart.Margin = new Padding(0);
            this.labelluyinstart.Name = "labelluyinstart";
            this.labelluyinstart.Size = new Size(118, 30);
            this.labelluyinstart.TabIndex = 0;
            this.labelluyinstart.Text = "开始录音";
            this.labelluyinstart.TextAlign = ContentAlignment.MiddleCenter;
            this.labelluyinstart.MouseDown += new MouseEventHandler(this.labelluyin_MouseDown);
            this.labelluyinstart.MouseEnter += new EventHandler(this.labelluyin_MouseEnter);
            this.labelluyinstart.MouseLeave += new EventHandler(this.labelluyin_MouseLeave);
            this.labelluyinstart.MouseUp += new MouseEventHandler(this.labelluyin_MouseUp);
            // 
            // panelcancel
            // 
            this.panelcancel.BackColor = Color.Transparent;
            this.panelcancel.BackgroundImage = Properties.Resources.tong_yong_xian_xing_an_niu_1;
            this.panelcancel.Controls.Add(this.labelcancel);
            this.panelcancel.Location = new Point(286, 52);
            this.panelcancel.Margin = new Padding(0);
            this.panelcancel.Name = "panelcancel";
            this.panelcancel.Size = new Size(118, 30);
            this.panelcancel.TabIndex = 13;
            // 
            // labelcancel
            // 
            this.labelcancel.Dock = DockStyle.Fill;
            this.labelcancel.Font = new Font("微软雅黑", 10F);
            this.labelcancel.Location = new Point(0, 0);
            this.labelcancel.Margin = new Padding(0);
            this.labelcancel.Name = "labelcancel";
            this.labelcancel.Size = new Size(118, 30);
            this.labelcancel.TabIndex = 0;
            this.labelcancel.Text = "取    消";
            this.labelcancel.TextAlign = ContentAlignment.MiddleCenter;
            this.labelcancel.MouseDown += new MouseEventHandler(this.labelcancel_MouseDown);
            this.labelcancel.MouseEnter += new EventHandler(this.labelcancel_MouseEnter);
            this.labelcancel.MouseLeave += new EventHandler(this.labelcancel_MouseLeave);
            this.labelcancel.MouseUp += new MouseEventHandler(this.labelcancel_MouseUp);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // buttonsend
            // 
            this.buttonsend.BaseColor = Color.Red;
            this.buttonsend.Content = "发    送";
            this.buttonsend.Font = new Font("微软雅黑", 10F);
            this.buttonsend.ForeColor = Color.White;
            this.buttonsend.Location = new Point(10, 52);
            this.buttonsend.Margin = new Padding(0);
            this.buttonsend.Name = "buttonsend";
            this.buttonsend.Size = new Size(118, 30);
            this.buttonsend.TabIndex = 16;
            this.buttonsend.Text = "buttonEx1";
            this.buttonsend.MouseDown += new MouseEventHandler(this.buttonsend_MouseDown);
            this.buttonsend.MouseEnter += new EventHandler(this.buttonsend_MouseEnter);
            this.buttonsend.MouseLeave += new EventHandler(this.buttonsend_MouseLeave);
            this.buttonsend.MouseUp += new MouseEventHandler(this.buttonsend_MouseUp);
            // 
            // Record
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.buttonsend);
            this.Controls.Add(this.labeltime);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panelcancel);
            this.Controls.Add(this.panelluyinstart);
            this.Margin = new Padding(0);
            this.Name = "Record";
            this.Size = new Size(421, 108);
            this.Load += new EventHandler(this.Record_Load);
            this.Paint += new PaintEventHandler(this.Record_Paint);
            this.Resize += new EventHandler(this.Record_Resize);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelluyinstart.ResumeLayout(false);
            this.panelcancel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
