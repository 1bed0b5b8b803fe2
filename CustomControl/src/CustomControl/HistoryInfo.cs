/*
 * Shows a chat history as labels stacked down inside panel1. Each day gets a centred date line,
 * and each message gets a name and a right-aligned time on one row, with the wrapped text below
 * it. AddDateTime and AddRecord share the running y position CurrentHeight: each call places its
 * labels there and then moves it down, so rows appear in call order. AddRecord asks GetRowNum how
 * many lines the text needs and sizes the text label to fit them. On resize all rows are discarded
 * and rebuilt from the string entries kept in content, and releasing the mouse on the close icon
 * raises ClickClose.
 */
using CustomControl;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using solnotra;

namespace CustomControl
{
    public partial class HistoryInfo : UserControl
    {
        /// <summary>
        /// Right margin in pixels kept free beside every row; together with leftmargin it sets the
        /// usable row width.
        /// </summary>
        private int PanelRightrightmaggin = 11;
        private int TimeRightMargin = 0;
        private Color MyColor = Color.Red;
        private Color YourColor = Color.Green;
        private Font ContentFont = new Font("微软雅黑", (float)9);///微软雅黑
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);

        /// <summary>
        /// Backing delegate for ClickClose; the public event only forwards add and remove to it,
        /// and the close icon's MouseUp handler raises it.
        /// </summary>
        private event ClickEventHandler c;
        public event ClickEventHandler ClickClose
        {
            add { c += value; }
            remove { c -= value; }
        }
        int leftmargin = 13;
        /// <summary>
        /// Y position for the next row; it starts below the title label, and each AddDateTime or
        /// AddRecord call moves it down.
        /// </summary>
        int CurrentHeight = 0;
        Color ColorDateTime = Color.Red;
        Color ContentColor = Color.Black;

        public HistoryInfo()
        {
            InitializeComponent();
            CurrentHeight = this.labeltitle.Height;
            // Each colour component is parsed from a two-digit hexadecimal string into a 0 to 255
            // value, replacing the colours set by the field initialisers.
            MyColor = Color.FromArgb(int.Parse("1e", System.Globalization.NumberStyles.HexNumber), int.Parse("c9", System.Globalization.NumberStyles.HexNumber), int.Parse("d5", System.Globalization.NumberStyles.HexNumber));
            YourColor = Color.FromArgb(int.Parse("ff", System.Globalization.NumberStyles.HexNumber), int.Parse("98", System.Globalization.NumberStyles.HexNumber), int.Parse("33", System.Globalization.NumberStyles.HexNumber));
            ColorDateTime = Color.FromArgb(int.Parse("bb", System.Globalization.NumberStyles.HexNumber), int.Parse("bb", System.Globalization.NumberStyles.HexNumber), int.Parse("bb", System.Globalization.NumberStyles.HexNumber));
            ContentColor = Color.Black;
            ContentFont = new Font("微软雅黑", (float)9);
            Record = new List<string>();
        }
        /// <summary>
        /// 计算
        /// </summary>
        public string[] GetRowNum(string MessageContent, ref int rows, int width)
        {
            // Splits MessageContent into lines that fit width pixels in ContentFont, returns the
            // pieces and sets rows to the number filled; AddRecord uses only that row count.
            string[] CutStr = null;
            Size size = TextRenderer.MeasureText(MessageContent, ContentFont);

            // The width of one wide glyph is the unit for the first guess of characters per line.
            size = TextRenderer.MeasureText(@"我", ContentFont);
            // Starting guess for the characters per line: the panel width divided by the width of
            // one wide glyph, minus one. For example, a width of 200 and a glyph width of 12 give
            // 200 / 12 - 1 = 15. The guess is never less than one character.
            int everyrowNum = Math.Max(1, Convert.ToInt32(width / size.Width) - 1);
            int maxrow = Convert.ToInt32(MessageContent.Length / everyrowNum) + 1;//最多有多少行
            CutStr = new string[maxrow];
            int TopLen = 0;

            string val = string.Empty;
            rows = 0;
            String msg = MessageContent;
            // Each pass of the outer loop cuts one line off the front of msg until nothing is
            // left.
            while (msg.Length > 0)
            {
                // A line starts at the guessed character count, or at the whole remainder if it is
                // shorter.
                int count = msg.Length > everyrowNum ? everyrowNum : msg.Length;
                while (true)
                {
                    val = msg.Substring(0, count);
                    size = TextRenderer.MeasureText(val, ContentFont);
                    // Once count reaches the remaining length, the rest becomes the last line
                    // without its width being checked.
                    if (count == msg.Length)
                    {
                        CutStr[rows] = val;
                        rows++;
                        msg = msg.Remove(0, count);
                        break;
                    }
                    else
                    {
                        // Still narrower than the limit, so take one more character and measure
                        // again.
                        if (size.Width < width)
                        {

                            count++;
                        }
                        else if (size.Width == width)
                        {

                            // An exact fit ends the line with all count characters.
                            CutStr[rows] = val;
                            rows++;
                            msg = msg.Remove(0, count);
                            break;
                        }
                        else
                        {
                            // Past the width: only count - 1 characters (at least one) are taken
                            // off, so the character that overflowed starts the next line.
                            msg = msg.Remove(0, Math.Max(1, count - 1));
                            CutStr[rows] = val;
                            rows++;
                            TopLen += count - 1;
                            break;
                        }
                    }
                }


            }
            return CutStr;
        }
        /// <summary>
        /// Adds one message. Example: with the control 223 wide and a time 60 pixels wide, the name
        /// label gets 223 - 13 - 11 - 60 = 139 pixels and the time label starts at x = 223 - 11 -
        /// 60 = 152.
        /// </summary>
        public void AddRecord(string name, string time, bool IsMy, string content)
        {

            Size size = TextRenderer.MeasureText(time, ContentFont);
            int datetimewidth = size.Width;
            int height = TextRenderer.MeasureText(name, ContentFont).Height;
            string NameType = LabelType.PersonName.ToString();
            // Own messages (IsMy true) colour the name and time with MyColor, all others with
            // YourColor.
            Color color = MyColor;
            if (!IsMy) color = YourColor;
            Label lbname = new Label();
            this.panel1.Controls.Add(lbname);
            lbname.Name = NameType;
            lbname.Text = name;
            lbname.AutoSize = false;
            lbname.Size = new Size(this.Width - this.leftmargin - this.PanelRightrightmaggin - size.Width, height);
            lbname.Font = this.ContentFont;
            lbname.ForeColor = color;
            lbname.BackColor = Color.Transparent;
            lbname.TextAlign = ContentAlignment.MiddleLeft;
            lbname.Location = new Point(this.leftmargin, this.CurrentHeight);
            Label lbtime = new Label();
            lbtime.Name = LabelType.Time.ToString();
            this.panel1.Controls.Add(lbtime);
            lbtime.Text = time;
            lbtime.AutoSize = false;
            lbtime.Size = new Size(size.Width, height);
            lbtime.Font = this.ContentFont;
            lbtime.ForeColor = color;
            lbtime.BackColor = Color.Transparent;
            lbtime.TextAlign = ContentAlignment.MiddleRight;
            lbtime.Location = new Point(this.Width - this.PanelRightrightmaggin - size.Width, this.CurrentHeight);




            // Move below the name row plus the gap before placing the message text.
            CurrentHeight = CurrentHeight + height + topmargin;
            Label lbcontent = new Label();
            this.panel1.Controls.Add(lbcontent);
            lbcontent.Name = LabelType.Content.ToString();
            lbcontent.AutoSize = false;
            lbcontent.Size = new Size(this.Width - this.leftmargin - this.PanelRightrightmaggin, height);
            lbcontent.Font = this.ContentFont;
            lbcontent.ForeColor = this.ContentColor;
            lbcontent.BackColor = Color.Transparent;
            lbcontent.TextAlign = ContentAlignment.MiddleLeft;
            lbcontent.Location = new Point(this.leftmargin, this.CurrentHeight);

            int rowsnum = 0;

            // Wrapping is computed at the content label's width, which spans both margins but not
            // the time column.
            GetRowNum(content, ref rowsnum, lbcontent.Width);

            // Example: three wrapped lines at a line height of 17 give a label 51 pixels tall.
            lbcontent.Height = Convert.ToInt32(rowsnum * height);
            lbcontent.Text = content;

            // The next date line or message starts below this text plus the gap.
            CurrentHeight = CurrentHeight + lbcontent.Height + topmargin;
        }
        /// <summary>
        /// Vertical gap in pixels added after every date line, name row and message text.
        /// </summary>
        int topmargin = 6;//每条聊天记录之间的高度
        /// <summary>
        /// Their ToString names are given to the created labels as Name.
        /// </summary>
        private enum LabelType
        {
            DateTime, PersonName, Time, Content
        }


        private void HistoryInfo_Load(object sender, EventArgs e)
        {
            // The title spans the row less two icon widths and starts one icon width in: with
            // width 223 and a 16-pixel icon it is 223 - 13 - 11 - 32 = 167 wide at x = 29.
            labeltitle.Size = new Size(this.Width - this.leftmargin - this.PanelRightrightmaggin - this.pictureBoxclose.Width * 2, 36);
            labeltitle.Location = new System.Drawing.Point(leftmargin + this.pictureBoxclose.Width, 0);
            // Draws sample entries directly, then stores the same entries in content so that a
            // later resize can redraw them.
            this.AddDateTime("2017-02-13");
            String content1 = "不好意思，我暂时不知道怎么回答您，不过随着您的使用，我会越来越聪明的哦";
            this.AddRecord("企业智能机器人", "19:23:25", false, content1);
            this.AddDateTime("2017-03-01");
            this.AddRecord("Nora", "09:11:11", true, "阀门价格");
            this.AddRecord("企业智能机器人", "10:23:25", false, "16元");
            // An entry with one field is a date line; otherwise it is name/time/text/flag
            // separated by slashes, where a flag above zero marks an own message.
            content.Add("2017-02-13");
            content.Add("企业智能机器人/19:23:25/不好意思，我暂时不知道怎么回答您，不过随着您的使用，我会越来越聪明的哦/" + 0.ToString());
            content.Add("2017-03-01");
            content.Add("Nora/09:11:11/阀门价格/" + 1.ToString());
            content.Add("企业智能机器人/10:23:25/16元/" + 0.ToString());
        }
        /// <summary>
        /// Places a centred date line at CurrentHeight and advances it by the text height plus
        /// topmargin; with a height of 17 after the 36-pixel title, the next row starts at 59.
        /// </summary>
        public void AddDateTime(string DateTime)
        {
            Size size = TextRenderer.MeasureText(DateTime, ContentFont);
            Label lbdate = new Label();
            this.panel1.Controls.Add(lbdate);

            int width = this.Width;
            lbdate.Name = "DateTime";
            lbdate.Size = new Size(this.panel1.Width - PanelRightrightmaggin - leftmargin, size.Height);
            lbdate.Font = ContentFont;
            lbdate.AutoSize = false;
            lbdate.TextAlign = ContentAlignment.MiddleCenter;
            lbdate.Location = new Point(leftmargin, CurrentHeight);
            lbdate.ForeColor = ColorDateTime;
            lbdate.Text = DateTime;
            CurrentHeight = CurrentHeight + size.Height + topmargin;
        }

        List<string> Record = null;

        /// <summary>
        /// The close icon shows one of three resource images: pressed on MouseDown, hover on
        /// MouseEnter, and normal again on MouseUp and MouseLeave.
        /// </summary>
        private void pictureBoxclose_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxclose.Image = global::CustomControl.Properties.Resources.qing_chu_3;
        }

        private void pictureBoxclose_MouseEnter(object sender, EventArgs e)
        {
            Cursor = Cursors.Hand;
            pictureBoxclose.Image = global::CustomControl.Properties.Resources.qing_chu_2;
        }

        private void pictureBoxclose_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBoxclose.Image = global::CustomControl.Properties.Resources.qing_chu_1;
            // Raises ClickClose with a Close argument only when a handler is subscribed.
            if (c != null)
            {
                c(sender, new About.ClickMoreItemEventArgs(About.ClickMoreType.Close));
            }
        }

        private void pictureBoxclose_MouseLeave(object sender, EventArgs e)
        {
            pictureBoxclose.Image = global::CustomControl.Properties.Resources.qing_chu_1;
            Cursor = Cursors.Arrow;
        }

        List<string> content = new List<string>();
        /// <summary>
        /// Title and close icon go back to fixed positions, CurrentHeight resets to the title
        /// height, and each content entry is laid out again at the current width.
        /// </summary>
        private void HistoryInfo_Resize(object sender, EventArgs e)
        {
            labeltitle.Size = new Size(92, 36);
            labeltitle.Location = new System.Drawing.Point(60, 0);

            this.pictureBoxclose.Size = new Size(16, 16);
            this.pictureBoxclose.Location = new Point(185, 10);
            int topmargin = this.labeltitle.Height;
            this.CurrentHeight = this.labeltitle.Height;
            // Iterate backwards because disposing a control removes it from the collection, which
            // would shift the later indexes of a forward loop.
            for (int j = this.panel1.Controls.Count - 1; j >= 0; j--)
            {
                Control old = this.panel1.Controls[j];
                if (old != labeltitle && old != pictureBoxclose) old.Dispose();
            }
            // Clear also drops the title and icon from the panel, so they are added back before
            // the rows are rebuilt.
            this.panel1.Controls.Clear();
            this.panel1.Controls.Add(labeltitle);
            this.panel1.Controls.Add(pictureBoxclose);

            for (int i = 0; i < content.Count; i++)
            {
                string[] s1 = content[i].Split('/');
                if (s1.Length == 1)
                {
                    this.AddDateTime(s1[0]);
                }
                else
                {
                    string name = s1[0];
                    string time = s1[1];
                    string val = s1[2];
                    bool ISMy = false;
                    // Convert.ToInt32 throws on a non-numeric flag; a value above zero means an
                    // own message.
                    if (Convert.ToInt32(s1[3]) > 0)
                    {
                        ISMy = true;
                    }
                    AddRecord(name, time, ISMy, val);
                }
            }

        }
    }
}
