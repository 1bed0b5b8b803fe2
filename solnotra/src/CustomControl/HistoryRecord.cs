/*
 * Shows one contact's chat history a page at a time, inside a side panel. The two-argument-set
 * constructor and the paging handlers fetch one page of records through
 * XmlHelper2.GetHistoryRecord, and ConstructRecord turns it into date-separator and message items
 * in histortMessage1. currentpage and totalpage decide which of the four paging buttons show their
 * normal, hover, pressed or locked images. The close button raises ClickSend with CloseRightSlide.
 * Load, Paint and the panel's Resize handler all size the control to ControlSize and redo the same
 * layout.
 */
using static solnotra.About;
using solnotra.Tool;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using _ChatPanel;
using HistoryMessage = _ChatPanel.HistoryMessage;


namespace solnotra.CustomControl
{
    public partial class HistoryRecord : UserControl
    {
        /// <summary>
        /// 关闭 按钮
        /// </summary>
        public event ClickEventHandler ClickSend;
        /// <summary>
        /// Signature of ClickSend; the close handler passes a null sender, so subscribers should
        /// read only the event args.
        /// </summary>
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);

        /// <summary>
        /// The Load, Paint and Resize handlers all force the control to this size. If it is left at
        /// 0×0 when the control loads, the control collapses, so callers must set it first.
        /// </summary>
        public Size ControlSize = new System.Drawing.Size(0, 0);
        /// <summary>
        /// Plain holder for one chat line (text, time string, and whether the line is the user's
        /// own). Myselsef defaults to true.
        /// </summary>
        public class ChatMessage
        {
            public string content = "";
            public string chattime = "";
            public bool Myselsef = true;

            public ChatMessage()
            {

            }
        }
        /// <summary>
        /// Both counters are 1-based once the full constructor has run. The parameterless
        /// constructor leaves currentpage at 0 and loads nothing.
        /// </summary>
        private int totalpage = 0;
        private int currentpage = 0;


        /// <summary>
        /// Page size: the number of records requested per GetHistoryRecord call. It is also the
        /// divisor when totalpage is derived.
        /// </summary>
        private int OnceLoadNum = 5;

        public string logpath = "";
        public string companyname = "";

        public string robotname = "";

        private int TotalNum = 0;

        /// <summary>
        /// Time of the last date separator added. ConstructRecord compares each record against it
        /// to decide whether a new day has begun.
        /// </summary>
        private DateTime LastAddTime = DateTime.Now;//上一条日期记录的时间

        private string robotid = "";

        /// <summary>
        /// Designer-only path: builds the controls and tints the title, but sets no log source and
        /// shows no records.
        /// </summary>
        public HistoryRecord()
        {
            InitializeComponent();
            // Each hex "aa" parses to 170, so the title text is the mid grey RGB(170,170,170).
            this.labeltitle.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16));
        }


        #region //构造方法
        /// <summary>
        /// Stores the log location, company, robot name and id, and page size. It then loads page 1
        /// immediately, so the control shows records as soon as it is created.
        /// </summary>
        public HistoryRecord(string logpath1, string companyname1, string robotname1, int OnceLoadNum1, string myname, string robotid1)
        {
            InitializeComponent();
            currentpage = 1;
            this.logpath = logpath1;
            this.companyname = companyname1;
            this.robotname = robotname1;
            // OnceLoadNum1 must be non-zero, because it is divided into TotalNum below and integer
            // division by zero throws.
            this.OnceLoadNum = OnceLoadNum1;
            this.robotid = robotid1;
            this.histortMessage1.Myname = myname;
            this.histortMessage1.YourName = robotname1;
            this.labeltitle.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16));
            // TotalNum is passed by ref, and the page count below is derived from the value it
            // holds after this call.
            List<XmlHelper2.ChatRecord> s = XmlHelper2.GetHistoryRecord(logpath, companyname, robotid, ref TotalNum, currentpage, OnceLoadNum);
            // Ceiling division. For example, 12 records at 5 per page give 12/5 = 2, and the
            // remainder 2 adds one more, so there are 3 pages. With 0 records totalpage stays 0.
            totalpage = TotalNum / OnceLoadNum;
            if (TotalNum % OnceLoadNum != 0)
            {
                totalpage = totalpage + 1;
            }
            // With exactly one page all four buttons start locked. With more pages the designer's
            // normal images stay as they are, even though page 1 is showing.
            if (totalpage == 1)
            {
                this.pictureBoxfirst.Image = solnotra.Properties.Resources.liao_tian_ji_lu_shou_ye_suo_ding;
                this.pictureBoxprevious.Image = solnotra.Properties.Resources.liao_tian_ji_lu_shang_fan_ye_suo_ding;
                this.pictureBoxnext.Image = solnotra.Properties.Resources.liao_tian_ji_lu_xia_fan_ye_suo_ding;
                this.pictureBoxlast.Image = solnotra.Properties.Resources.liao_tian_ji_lu_mo_ye_suo_ding;
            }
            ConstructRecord(s);
        }
        #endregion

        #region
        /// <summary>
        /// Rebuilds histortMessage1 from one page of records, in list order. A null or empty list
        /// just leaves the view empty. A date item is inserted before the first record and before
        /// any record whose day differs from the last separator.
        /// </summary>
        private void ConstructRecord(List<XmlHelper2.ChatRecord> ss)
        {
            // Clearing first means each call replaces the shown page instead of appending to it.
            this.histortMessage1.Items.Clear();
            string recordcontent = "";
            if (ss != null && ss.Count > 0)
            {
                for (int y = 0; y < ss.Count; y++)
                {
                    // chattime must be parseable by Convert.ToDateTime, or a FormatException ends
                    // the rebuild partway through.
                    DateTime currentdata = Convert.ToDateTime(ss[y].chattime);
                    string currentdata1 = currentdata.ToString("yyyy-MM-dd");
                    string currentdata2 = currentdata.ToString("HH:mm:ss");
                    HistoryMessage.ChatHistoryMessageItem.HistoryMessageType Ts = HistoryMessage.ChatHistoryMessageItem.HistoryMessageType.time;
                    HistoryMessage.ChatHistoryMessageItem h = null;
                    recordcontent = ss[y].chatrecord;
                    // The first record of every page always gets a date header. This also resets
                    // LastAddTime, so separators never depend on the previously shown page.
                    if (y == 0)
                    {
                        //添加时间记录
                        h = new HistoryMessage.ChatHistoryMessageItem(currentdata1, HistoryMessage.ChatHistoryMessageItem.HistoryMessageType.time, currentdata1);
                        this.histortMessage1.Items.Add(h);
                        LastAddTime = currentdata;
                    }
                    else
                    {

                        // A new separator is added when more than a day has passed, or when under
                        // a day has passed but the day of month changed. For example, a record at
                        // 23:50 followed by one at 00:10 the next day is 20 minutes apart, but the
                        // days differ, so a header is added.
                        if ((currentdata - LastAddTime).TotalDays > 1 || ((currentdata - LastAddTime).TotalDays < 1 && currentdata.Day != LastAddTime.Day))
                        {
                            //添加时间记录
                            h = new HistoryMessage.ChatHistoryMessageItem(currentdata1, Ts, currentdata1);
                            this.histortMessage1.Items.Add(h);
                            LastAddTime = currentdata;
                        }
                    }
                    // RecordType1 of 0 marks the other party's message. Any other value is shown
                    // as the user's own.
                    Ts = HistoryMessage.ChatHistoryMessageItem.HistoryMessageType.MyRecord;
                    //添加对话记录
                    if (ss[y].RecordType1 == 0)
                    {
                        Ts = HistoryMessage.ChatHistoryMessageItem.HistoryMessageType.YouRecord;
                    }
                    // Message items carry only the time of day; the date comes from the separator
                    // above them.
                    h = new HistoryMessage.ChatHistoryMessageItem(recordcontent, Ts, currentdata2);
                    this.histortMessage1.Items.Add(h);


                }
            }
        }
        #endregion

        #region
        /// <summary>
        /// Jumps to page 1. It locks First and Previous and reloads. Next and Last are unlocked
        /// only when more than one page exists.
        /// </summary>
        private void pictureBoxfirst_MouseUp(object sender, MouseEventArgs e)
        {
            //点击第一页按钮时  
            if (currentpage != 1)
            {
                this.pictureBoxfirst.Image = solnotra.Properties.Resources.liao_tian_ji_lu_shou_ye_suo_ding;
                currentpage = 1;
                this.pictureBoxprevious.Image = solnotra.Properties.Resources.liao_tian_ji_lu_shang_fan_ye_suo_ding;

                // The page is refetched rather than cached, so each navigation reads the log
                // source again.
                List<XmlHelper2.ChatRecord> s = XmlHelper2.GetHistoryRecord(logpath, companyname, robotid, ref TotalNum, currentpage, OnceLoadNum);
                ConstructRecord(s);
                if (totalpage != 1)//大于1页
                {
                    this.pictureBoxlast.Image = solnotra.Properties.Resources.liao_tian_ji_lu_mo_ye_1;
                    this.pictureBoxnext.Image = solnotra.Properties.Resources.liao_tian_ji_lu_xia_fan_ye_1;
                }
            }
        }

        /// <summary>
        /// Steps back one page and then sets all four button images to match the new position
        /// before reloading.
        /// </summary>
        private void pictureBoxprevious_MouseUp(object sender, MouseEventArgs e)
        {
            //点击上一页按钮时  
            if (currentpage != 1)
            {
                currentpage--;

                // Arriving at page 1 locks First and Previous, the same as pressing First would.
                if (currentpage == 1)//当前是第一页
                {
                    this.pictureBoxfirst.Image = solnotra.Properties.Resources.liao_tian_ji_lu_shou_ye_suo_ding;
                    this.pictureBoxprevious.Image = solnotra.Properties.Resources.liao_tian_ji_lu_shang_fan_ye_suo_ding;
                    if (totalpage != 1)//大于1页
                    {
                        this.pictureBoxlast.Image = solnotra.Properties.Resources.liao_tian_ji_lu_mo_ye_1;
                        this.pictureBoxnext.Image = solnotra.Properties.Resources.liao_tian_ji_lu_xia_fan_ye_1;
                    }
                }
                else//当前是非第一页
                {
                    this.pictureBoxprevious.Image = solnotra.Properties.Resources.liao_tian_ji_lu_shang_fan_ye_1;
                    this.pictureBoxfirst.Image = solnotra.Properties.Resources.liao_tian_ji_lu_shou_ye_1;
                    // Any middle page unlocks all four buttons. When currentpage equals totalpage,
                    // Next and Last keep their existing images.
                    if (currentpage != totalpage)//下一页与最后一页恢复显示
                    {
                        this.pictureBoxlast.Image = solnotra.Properties.Resources.liao_tian_ji_lu_mo_ye_1;
                        this.pictureBoxnext.Image = solnotra.Properties.Resources.liao_tian_ji_lu_xia_fan_ye_1;
                    }
                }
                List<XmlHelper2.ChatRecord> s = XmlHelper2.GetHistoryRecord(logpath, companyname, robotid, ref TotalNum, currentpage, OnceLoadNum);
                ConstructRecord(s);
            }
        }

        /// <summary>
        /// Steps forward one page. Previous and First always unlock, because the new page is at
        /// least page 2.
        /// </summary>
        private void pictureBoxnext_MouseUp(object sender, MouseEventArgs e)
        {
            //点击下一页按钮时  
            if (currentpage != totalpage)
            {
                currentpage++;

                this.pictureBoxprevious.Image = solnotra.Properties.Resources.liao_tian_ji_lu_shang_fan_ye_1;
                this.pictureBoxfirst.Image = solnotra.Properties.Resources.liao_tian_ji_lu_shou_ye_1;
                // For example, with 3 pages, moving from 2 to 3 locks Next and Last, while moving
                // from 1 to 2 leaves them unlocked.
                if (currentpage == totalpage)//说明当前是最后一页
                {
                    this.pictureBoxlast.Image = solnotra.Properties.Resources.liao_tian_ji_lu_mo_ye_suo_ding;
                    this.pictureBoxnext.Image = solnotra.Properties.Resources.liao_tian_ji_lu_xia_fan_ye_suo_ding;
                }
                else//说明当前不是最后一页，需要恢复到非锁定状态
                {
                    this.pictureBoxlast.Image = solnotra.Properties.Resources.liao_tian_ji_lu_mo_ye_1;
                    this.pictureBoxnext.Image = solnotra.Properties.Resources.liao_tian_ji_lu_xia_fan_ye_1;
                }
                List<XmlHelper2.ChatRecord> s = XmlHelper2.GetHistoryRecord(logpath, companyname, robotid, ref TotalNum, currentpage, OnceLoadNum);
                ConstructRecord(s);
            }
        }

        /// <summary>
        /// Jumps to totalpage. It locks Last and Next before the reload, and unlocks First and
        /// Previous only when there is more than one page.
        /// </summary>
        private void pictureBoxlast_MouseUp(object sender, MouseEventArgs e)
        {
            //点击最后一页按钮时  
            if (currentpage != totalpage)//不是最后一页
            {
                this.pictureBoxlast.Image = solnotra.Properties.Resources.liao_tian_ji_lu_mo_ye_suo_ding;//锁定最后一页按钮
                currentpage = totalpage;
                this.pictureBoxnext.Image = solnotra.Properties.Resources.liao_tian_ji_lu_xia_fan_ye_suo_ding;
                List<XmlHelper2.ChatRecord> s = XmlHelper2.GetHistoryRecord(logpath, companyname, robotid, ref TotalNum, currentpage, OnceLoadNum);
                ConstructRecord(s);

                if (totalpage != 1)//大于1页
                {
                    this.pictureBoxprevious.Image = solnotra.Properties.Resources.liao_tian_ji_lu_shang_fan_ye_1;
                    this.pictureBoxfirst.Image = solnotra.Properties.Resources.liao_tian_ji_lu_shou_ye_1;
                }
            }
        }

        /// <summary>
        /// The hover, leave and press handlers for each paging button swap between images _2, _1
        /// and _3. Each checks the same page condition, so a locked button keeps its locked image
        /// under the mouse.
        /// </summary>
        private void pictureBoxfirst_MouseEnter(object sender, EventArgs e)
        {
            if (currentpage != 1)
            {
                this.pictureBoxfirst.Image = solnotra.Properties.Resources.liao_tian_ji_lu_shou_ye_2;
            }
        }

        private void pictureBoxfirst_MouseLeave(object sender, EventArgs e)
        {
            if (currentpage != 1)
            {
                this.pictureBoxfirst.Image = solnotra.Properties.Resources.liao_tian_ji_lu_shou_ye_1;
            }
        }

        /// <summary>
        /// The pressed image is shown until the matching MouseUp handler replaces it with a locked
        /// or normal image.
        /// </summary>
        private void pictureBoxfirst_MouseDown(object sender, MouseEventArgs e)
        {
            if (currentpage != 1)
            {

                this.pictureBoxfirst.Image = solnotra.Properties.Resources.liao_tian_ji_lu_shou_ye_3;
            }
        }

        private void pictureBoxprevious_MouseEnter(object sender, EventArgs e)
        {
            if (currentpage != 1)
            {
                this.pictureBoxprevious.Image = solnotra.Properties.Resources.liao_tian_ji_lu_shang_fan_ye_2;
            }
        }

        private void pictureBoxprevious_MouseLeave(object sender, EventArgs e)
        {
            if (currentpage != 1)
            {

                this.pictureBoxprevious.Image = solnotra.Properties.Resources.liao_tian_ji_lu_shang_fan_ye_1;
            }
        }

        private void pictureBoxprevious_MouseDown(object sender, MouseEventArgs e)
        {
            if (currentpage != 1)
            {

                this.pictureBoxprevious.Image = solnotra.Properties.Resources.liao_tian_ji_lu_shang_fan_ye_3;
            }
        }

        /// <summary>
        /// Next and Last are guarded by currentpage != totalpage, the mirror of the page-1 guard on
        /// First and Previous.
        /// </summary>
        private void pictureBoxnext_MouseEnter(object sender, EventArgs e)
        {
            if (currentpage != totalpage)
            {
                this.pictureBoxnext.Image = solnotra.Properties.Resources.liao_tian_ji_lu_xia_fan_ye_2;
            }
        }

        private void pictureBoxnext_MouseLeave(object sender, EventArgs e)
        {
            if (currentpage != totalpage)
            {

                this.pictureBoxnext.Image = solnotra.Properties.Resources.liao_tian_ji_lu_xia_fan_ye_1;
            }
        }

        private void pictureBoxnext_MouseDown(object sender, MouseEventArgs e)
        {
            if (currentpage != totalpage)
            {

                this.pictureBoxnext.Image = solnotra.Properties.Resources.liao_tian_ji_lu_xia_fan_ye_3;
            }
        }

        private void pictureBoxlast_MouseEnter(object sender, EventArgs e)
        {
            if (currentpage != totalpage)
            {
                this.pictureBoxlast.Image = solnotra.Properties.Resources.liao_tian_ji_lu_mo_ye_2;
            }
        }

        private void pictureBoxlast_MouseLeave(object sender, EventArgs e)
        {
            if (currentpage != totalpage)
            {
                this.pictureBoxlast.Image = solnotra.Properties.Resources.liao_tian_ji_lu_mo_ye_1;
            }
        }

        private void pictureBoxlast_MouseDown(object sender, MouseEventArgs e)
        {
            if (currentpage != totalpage)
            {

                this.pictureBoxlast.Image = solnotra.Properties.Resources.liao_tian_ji_lu_mo_ye_3;
            }
        }

        #endregion

        /// <summary>
        /// The close button restores its idle image and notifies the owner. Hiding or removing this
        /// control is left to whoever handles ClickSend.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            this.pictureBoxclose.Image = solnotra.Properties.Resources.guan_bi_4;
            if (ClickSend != null)
            {
                // ClickSend is checked for subscribers first, because raising an event with none
                // attached would throw a NullReferenceException.
                ClickSend(null, new ClickMoreItemEventArgs(ClickMoreType.CloseRightSlide));
            }

        }

        /// <summary>
        /// The close button's hover, press and leave images follow the same _5/_6/_4 pattern, with
        /// no state guard.
        /// </summary>
        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBoxclose.Image = solnotra.Properties.Resources.guan_bi_5;
        }

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBoxclose.Image = solnotra.Properties.Resources.guan_bi_6;
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBoxclose.Image = solnotra.Properties.Resources.guan_bi_4;
        }

        /// <summary>
        /// Applies ControlSize and lays out the children in pixels. A 9-pixel strip on the left is
        /// left uncovered by panelright and drawn with the background image.
        /// </summary>
        private void HistoryRecord_Load(object sender, EventArgs e)
        {
            this.Size = new Size(ControlSize.Width, ControlSize.Height);
            // Drawing through CreateGraphics is not retained. The Paint handler redraws the same
            // strip each time the control repaints.
            Graphics hc = this.CreateGraphics();
            Image g = Properties.Resources.main_light_bkg_top123;
            // The whole source image is squeezed into a 9-pixel-wide column as tall as the
            // control.
            hc.DrawImage(Properties.Resources.main_light_bkg_top123, new Rectangle(0, 0, 9, this.Height), new Rectangle(0, 0, g.Width, g.Height), GraphicsUnit.Pixel);
            // For example, with ControlSize 367×542, panelright becomes 358×542 at x=9.
            panelright.Size = new Size(this.Width - 9, this.Height);
            panelright.Location = new System.Drawing.Point(9, 0);
            labeltitle.Size = new Size(150, 30);
            labeltitle.Location = new System.Drawing.Point(0, 0);
            pictureBoxclose.Size = new Size(30, 30);
            // Right-aligned with a 6-pixel gap: 358 − 30 − 6 places the close button at x=322.
            pictureBoxclose.Location = new System.Drawing.Point(panelright.Width - pictureBoxclose.Width - 6, 0);
            panel1.Size = new Size(panelright.Width, 36);
            panel1.Location = new System.Drawing.Point(0, this.Height - panel1.Height);
            // The message list fills the space between the 30-pixel header and the 36-pixel
            // footer. At 542 high that gives 542 − 30 − 36 = 476.
            histortMessage1.Size = new Size(panelright.Width, this.Height - pictureBoxclose.Height - panel1.Height);
            histortMessage1.Location = new System.Drawing.Point(0, this.labeltitle.Height);
            // The buttons are placed left to right from fixed offsets using their 18-pixel width.
            // That puts them at x = 112, 144, 196 and 228, with a wider 34-pixel gap between
            // Previous and Next.
            pictureBoxfirst.Location = new System.Drawing.Point(112, 9);
            pictureBoxprevious.Location = new System.Drawing.Point(pictureBoxfirst.Location.X + pictureBoxfirst.Width + 14, 9);
            pictureBoxnext.Location = new System.Drawing.Point(pictureBoxprevious.Location.X + pictureBoxprevious.Width + 34, 9);
            pictureBoxlast.Location = new System.Drawing.Point(pictureBoxnext.Location.X + pictureBoxnext.Width + 14, 9);
        }


        private void HistoryRecord_LocationChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Repeats the Load layout on every repaint, drawing the left strip with the paint Graphics
        /// so it survives invalidation. Size and position changes made here can themselves trigger
        /// further layout and painting.
        /// </summary>
        private void HistoryRecord_Paint(object sender, PaintEventArgs e)
        {
            this.Size = new Size(ControlSize.Width, ControlSize.Height);
            Image g = Properties.Resources.main_light_bkg_top123;
            e.Graphics.DrawImage(Properties.Resources.main_light_bkg_top123, new Rectangle(0, 0, 9, this.Height), new Rectangle(0, 0, g.Width, g.Height), GraphicsUnit.Pixel);
            panelright.Size = new Size(this.Width - 9, this.Height);
            panelright.Location = new System.Drawing.Point(9, 0);
            labeltitle.Size = new Size(150, 30);
            labeltitle.Location = new System.Drawing.Point(0, 0);
            pictureBoxclose.Size = new Size(30, 30);
            pictureBoxclose.Location = new System.Drawing.Point(panelright.Width - pictureBoxclose.Width - 6, 0);
            panel1.Size = new Size(panelright.Width, 36);
            panel1.Location = new System.Drawing.Point(0, this.Height - panel1.Height);
            histortMessage1.Size = new Size(panelright.Width, this.Height - pictureBoxclose.Height - panel1.Height);
            histortMessage1.Location = new System.Drawing.Point(0, this.labeltitle.Height);
            pictureBoxfirst.Location = new System.Drawing.Point(112, 9);
            pictureBoxprevious.Location = new System.Drawing.Point(pictureBoxfirst.Location.X + pictureBoxfirst.Width + 14, 9);
            pictureBoxnext.Location = new System.Drawing.Point(pictureBoxprevious.Location.X + pictureBoxprevious.Width + 34, 9);
            pictureBoxlast.Location = new System.Drawing.Point(pictureBoxnext.Location.X + pictureBoxnext.Width + 14, 9);
        }

        /// <summary>
        /// Runs the same layout when panelright changes size. Because it resets panelright to
        /// this.Width − 9 by this.Height, the panel is held at the size derived from ControlSize.
        /// </summary>
        private void panelright_Resize(object sender, EventArgs e)
        {
            this.Size = new Size(ControlSize.Width, ControlSize.Height);
            Graphics hc = this.CreateGraphics();
            Image g = Properties.Resources.main_light_bkg_top123;
            hc.DrawImage(Properties.Resources.main_light_bkg_top123, new Rectangle(0, 0, 9, this.Height), new Rectangle(0, 0, g.Width, g.Height), GraphicsUnit.Pixel);
            panelright.Size = new Size(this.Width - 9, this.Height);
            panelright.Location = new System.Drawing.Point(9, 0);
            labeltitle.Size = new Size(150, 30);
            labeltitle.Location = new System.Drawing.Point(0, 0);
            pictureBoxclose.Size = new Size(30, 30);
            pictureBoxclose.Location = new System.Drawing.Point(panelright.Width - pictureBoxclose.Width - 6, 0);
            panel1.Size = new Size(panelright.Width, 36);
            panel1.Location = new System.Drawing.Point(0, this.Height - panel1.Height);
            histortMessage1.Size = new Size(panelright.Width, this.Height - pictureBoxclose.Height - panel1.Height);
            histortMessage1.Location = new System.Drawing.Point(0, this.labeltitle.Height);
            pictureBoxfirst.Location = new System.Drawing.Point(112, 9);
            pictureBoxprevious.Location = new System.Drawing.Point(pictureBoxfirst.Location.X + pictureBoxfirst.Width + 14, 9);
            pictureBoxnext.Location = new System.Drawing.Point(pictureBoxprevious.Location.X + pictureBoxprevious.Width + 34, 9);
            pictureBoxlast.Location = new System.Drawing.Point(pictureBoxnext.Location.X + pictureBoxnext.Width + 14, 9);
        }
    }
}
