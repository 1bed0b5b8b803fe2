/*
 * Lays out a chat history as stacked labels in a white panel, below a title and a close icon.
 * AddDateTime and AddRecord create their labels at the running vertical offset CurrentHeight and
 * then advance it, so entries appear top to bottom in the order they are called. AddRecord sets
 * the message label's height from the number of wrapped rows that GetRowNum counts at that label's
 * width. On resize, the panel is cleared and rebuilt from the '/'-separated strings in the content
 * list after CurrentHeight is reset to the title height. Releasing the mouse on the close icon
 * raises ClickClose.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

// 消息记录显示
namespace solnotra.CustomControl
{
    public partial class HistoryInfo : UserControl
    {
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);
        /// <summary>
        /// Raised from the close icon's MouseUp with a Close click type; the sender passed on is
        /// the PictureBox, not this control.
        /// </summary>
        public event ClickEventHandler ClickClose;        
        /// <summary>
        /// Y coordinate where the next label is placed. AddDateTime and AddRecord move it down, and
        /// the constructor and Resize reset it to the title label's height.
        /// </summary>
        private int CurrentHeight;//当前高度
        private int PanelRightrightmaggin = 11;//当前距离右边边距     
        private System.Drawing.Color MyColor = System.Drawing.Color.Red; //自己的消息颜色
        private System.Drawing.Color YourColor = System.Drawing.Color.Green; //对方的消息颜色      
        private System.Drawing.Font ContentFont = new System.Drawing.Font("微软雅黑", 9);//消息字体
        private int leftmargin = 13;//左边边距
        private System.Drawing.Color ColorDateTime = System.Drawing.Color.Red; //时间颜色
        private System.Drawing.Color ContentColor = System.Drawing.Color.Black; //消息内容颜色
        /// <summary>
        /// Vertical gap added after every row of labels.
        /// </summary>
        private int topmargin = 6;//上边边距
        /// <summary>
        /// Each entry is either a single date string or "name/time/content/flag";
        /// HistoryInfo_Resize parses this list to rebuild the panel.
        /// </summary>
        private List<string> content = new List<string>(); // 历史记录内容
        private List<string> Record;


        public HistoryInfo()
        {
            InitializeComponent();         
            // Starts the layout below the title so records do not overlap it.
            this.CurrentHeight = this.labeltitle.Height;            
            // The colour channels are parsed from two-digit hex strings with Convert.ToInt32(...,
            // 16), so each one lies in 0–255.
            this.MyColor = System.Drawing.Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            this.YourColor = System.Drawing.Color.FromArgb(Convert.ToInt32("ff", 16), Convert.ToInt32("98", 16), Convert.ToInt32("33", 16));
            this.ColorDateTime = System.Drawing.Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
            this.ContentColor = System.Drawing.Color.Black;
            this.ContentFont = new System.Drawing.Font("微软雅黑",9);
            Record = new List<string>();
            this.labeltitle.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
        }
        /// <summary>
        /// Splits MessageContent into rows no wider than width pixels and returns the row count
        /// through rows, which is reset to 0 first. Empty text skips the loop and gives 0 rows;
        /// null text throws on Length.
        /// </summary>
        public string[] GetRowNum(string MessageContent, ref int rows,int width)
        {
            string[] temp = null;
            //要获取每个字需要叠行的rows个数
            System.Drawing.Size size = System.Windows.Forms.TextRenderer.MeasureText(MessageContent, this.ContentFont);
            size = System.Windows.Forms.TextRenderer.MeasureText("我", this.ContentFont);//测量下每个字的宽度
            // Characters per row are estimated from the width of one CJK glyph, less one. For
            // example, width 199 and a glyph 12 wide give 199/12 - 1 = 15. If width is narrower
            // than two glyphs the estimate is raised to one character per row.
            int countwidth = Math.Max(Convert.ToInt32(width/ size.Width)-1, 1);
            // The array gets one slot per estimated row plus one spare.
            temp = new string[Convert.ToInt32(MessageContent.Length / countwidth) + 1];//多显示一行
            int count = 0;
            string contente = string.Empty;
            rows = 0;//叠行个数
            string SpareString = MessageContent;
            // Each pass takes a prefix starting at countwidth characters and grows it one
            // character at a time until the measured width reaches width or the prefix covers the
            // rest of the string.
            while(SpareString.Length>0)
            {
                int length =SpareString.Length > countwidth ? countwidth : SpareString.Length;//截取子串的长度
                bool lastRow = false;
                while (true)
                {
                    contente = SpareString.Substring(0, length);
                    size = System.Windows.Forms.TextRenderer.MeasureText(contente, this.ContentFont);
                    // When the prefix reaches the end of the remaining text, it becomes the final
                    // row whatever its width, and the outer loop ends because SpareString is now
                    // empty.
                    if(length==SpareString.Length)//前面截取过后剩余字符串要末尾
                    {
                        temp[rows] = contente;
                        rows++;
                        SpareString = SpareString.Remove(0, length);
                        lastRow = true;
                        break;
                    }
                    if (size.Width >= width)
                        break;
                    length++;                  
                }
                if (lastRow)
                    continue;
                // With a width of exactly width, the whole prefix fits and is removed.
                if (size.Width == width)//如果这次正好相等，则保存下来，然后截取后面的
                {
                    temp[rows] = contente;
                    rows++;
                    SpareString = SpareString.Remove(0, length);
                }
                else
                {                   
                    // When length is 1 and a single character is already wider than width, that
                    // character is removed and kept as a row of its own.
                    SpareString = SpareString.Remove(0, Math.Max(length-1, 1));//多减一个成为下一次拦截的首字符
                    // Otherwise the last character pushed the prefix past width, so only length-1
                    // characters are removed and that character starts the next row.
                    temp[rows] = contente;
                    rows++;
                    count += length-1;
                }                
            }
            return temp;
        }
       /// <summary>
       /// 控制标签类型
       /// </summary>
        private enum LabelType
        {
            DateTime,//DateTime标签
            PersonName,//发言人标签
            Time,//时间标签
            Content,//消息内容标签
        }
        /// <summary>
        /// 添加一条记录
        /// </summary>
        /// <param name="name">发言人</param>
        /// <param name="time">发言时间</param>
        /// <param name="IsMy">是否是自己发布的消息</param>
        /// <param name="content">消息内容</param>
        public void AddRecord(string name,string time,bool IsMy,string content)
        {
            System.Drawing.Size TimeSize = TextRenderer.MeasureText(time, this.ContentFont);
            int timewidth = TimeSize.Width;//时间标签宽度
            // The height of one line of text, used for the name and time labels and as the height
            // per wrapped row of the message.
            int labelheight = System.Windows.Forms.TextRenderer.MeasureText(name, this.ContentFont).Height;

            #region 先添加发言人标签
            string labeltype = LabelType.PersonName.ToString();
            System.Drawing.Color tempcolor = this.MyColor;//自己的消息颜色
            if (!IsMy)
            {
                tempcolor = this.YourColor;//对方的消息颜色
            }
            Label NameLabel = new Label();
            this.panel1.Controls.Add(NameLabel);
            NameLabel.Name = labeltype;
            NameLabel.Text = name;
            NameLabel.AutoSize = false;
            #region 添加发言人名字标签           
            // The name takes the width left after both margins and the time label. At width 223
            // with a 40-pixel time, that is 223-13-11-40 = 159.
            NameLabel.Size = new System.Drawing.Size(this.Width - this.leftmargin - this.PanelRightrightmaggin - timewidth, labelheight);
            NameLabel.Font = this.ContentFont;
            NameLabel.ForeColor = tempcolor;
            NameLabel.BackColor = System.Drawing.Color.Transparent;
            NameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            NameLabel.Location = new System.Drawing.Point(this.leftmargin, this.CurrentHeight);
            #endregion

            #region 添加发言人时间标签。
            System.Windows.Forms.Label FronLastLabel = new System.Windows.Forms.Label();
            FronLastLabel.Name = LabelType.Time.ToString();
            this.panel1.Controls.Add(FronLastLabel);
            FronLastLabel.Text = time;
            FronLastLabel.AutoSize = false;
            FronLastLabel.Size = new System.Drawing.Size(timewidth, labelheight);
            FronLastLabel.Font = this.ContentFont;
            FronLastLabel.ForeColor = tempcolor;
            FronLastLabel.BackColor = System.Drawing.Color.Transparent;
            FronLastLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // The time label is right-aligned so that it ends 11 pixels from the right edge, on
            // the same row as the name.
            FronLastLabel.Location = new System.Drawing.Point(this.Width - this.PanelRightrightmaggin - timewidth, this.CurrentHeight);
            #endregion

            #endregion
            // With a line height of 17 and topmargin 6, the header row moves CurrentHeight down by
            // 23.
            this.CurrentHeight +=  labelheight + this.topmargin;


            #region 消息内容标签
            System.Windows.Forms.Label Contentlabel = new System.Windows.Forms.Label();
            this.panel1.Controls.Add(Contentlabel);
            Contentlabel.Name = LabelType.Content.ToString();
            Contentlabel.AutoSize = false;
            // At width 223 the message label is 223-13-11 = 199 pixels wide, the same width
            // GetRowNum wraps against.
            Contentlabel.Size = new System.Drawing.Size(this.Width - this.leftmargin - this.PanelRightrightmaggin, labelheight);
            Contentlabel.Font = this.ContentFont;
            Contentlabel.ForeColor = this.ContentColor;
            Contentlabel.BackColor = System.Drawing.Color.Transparent;
            Contentlabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            Contentlabel.Location = new System.Drawing.Point(this.leftmargin, this.CurrentHeight);
            //测量一下要叠行几次            
            int rows = 0;
            GetRowNum(content, ref rows,Contentlabel.Width);
            // Height is rows times line height; for example 3 rows × 17 = 51. Empty content gives
            // 0 rows and a zero-height label.
            Contentlabel.Height = Convert.ToInt32(rows* labelheight);
            Contentlabel.Text = content;
            #endregion
            this.CurrentHeight += Contentlabel.Height + this.topmargin;
        }

        /// <summary>
        /// 添加一个日期标签
        /// </summary>
        public void AddDateTime(string DateTime)
        {
            System.Drawing.Size DataTimeSize = TextRenderer.MeasureText(DateTime, this.ContentFont);
            System.Windows.Forms.Label DateTimelabel = new System.Windows.Forms.Label();
            this.panel1.Controls.Add(DateTimelabel);
            int DateWidth= this.Width;

            DateTimelabel.Name = "DateTime";
            // Spans the panel between the margins, with the date text centred.
            DateTimelabel.Size = new System.Drawing.Size(this.panel1.Width - this.PanelRightrightmaggin - this.leftmargin, DataTimeSize.Height);
            DateTimelabel.Font = this.ContentFont;
            DateTimelabel.AutoSize = false;
            DateTimelabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            DateTimelabel.Location = new System.Drawing.Point(this.leftmargin, this.CurrentHeight);
            DateTimelabel.ForeColor = this.ColorDateTime;
            DateTimelabel.Text = DateTime;
            // Advances CurrentHeight by the measured text height plus topmargin, so the next entry
            // starts below the date.
            this.CurrentHeight += DataTimeSize.Height + this.topmargin;
        }

       

        private void HistoryInfo_Load(object sender, EventArgs e)
        {
            // Leaves room for the side margins and two icon widths. At width 223 this is
            // 223-13-11-32 = 167, and the label starts at x = 29.
            this.labeltitle.Size = new System.Drawing.Size(this.Width-13- 11-this.pictureBoxclose.Width*2, 36);
            this.labeltitle.Location = new System.Drawing.Point(13+this.pictureBoxclose.Width, 0);
        }

        private void pictureBoxclose_MouseDown(object sender, MouseEventArgs e)
        {
            // MouseDown, MouseEnter, MouseUp and MouseLeave swap among three images for the
            // pressed, hover and normal states.
            this.pictureBoxclose.Image = global::solnotra.Properties.Resources.qing_chu_3;
        }

        private void pictureBoxclose_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxclose.Image = global::solnotra.Properties.Resources.qing_chu_2;
        }

        private void pictureBoxclose_MouseUp(object sender, MouseEventArgs e)
        {
            this.pictureBoxclose.Image = global::solnotra.Properties.Resources.qing_chu_1;

            // The event fires on any mouse-up that follows a press on the icon, even if the
            // pointer has moved off it.
            if (this.ClickClose != null)
            {
                this.ClickClose(sender, new About.ClickMoreItemEventArgs(About.ClickMoreType.Close));
            }
        }

        private void pictureBoxclose_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBoxclose.Image = global::solnotra.Properties.Resources.qing_chu_1;
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
        }

        private void HistoryInfo_Resize(object sender, EventArgs e)
        {
            //标题居中
            int TitlelocationX = Convert.ToInt32((this.Width - this.labeltitle.Width) / 2);
            this.labeltitle.Location = new System.Drawing.Point(TitlelocationX, 10);
            this.pictureBoxclose.Size = new System.Drawing.Size(16, 16);
            // The close icon is placed at a fixed x of 185, whatever the control's width.
            this.pictureBoxclose.Location = new System.Drawing.Point(185, 10);
            int paddingtop = labeltitle.Height / 2;

            this.CurrentHeight = this.labeltitle.Height;
            // Clearing the panel removes every label made by AddRecord and AddDateTime; the title
            // and icon are added back, and the whole history is laid out again from the top.
            this.panel1.Controls.Clear();
            this.panel1.Controls.Add(this.labeltitle);
            this.panel1.Controls.Add(this.pictureBoxclose);
            // Entries are '/'-separated. One field is a date line; otherwise the fields are name,
            // time, content and a number that is greater than 0 when the user wrote it. The flag
            // is the last field, so a '/' inside the text stays part of the content.
            for (int i = 0; i < this.content.Count; i++)
            {
                string[] temp = this.content[i].Split('/');
                if (temp.Length == 1)
                {
                    this.AddDateTime(temp[0]);
                }
                else
                {
                    string name = temp[0];
                    string time = temp[1];
                    // Joins the fields between time and flag. For "A/10:02/x/y/1" this gives
                    // content "x/y", and IsMy is true because the flag is 1. With exactly two
                    // fields the count is -1, which string.Join rejects with an exception.
                    string sontent = string.Join("/", temp, 2, temp.Length - 3);
                    bool IsMy = false;//是否是自己发布的消息
                    // A non-numeric last field makes Convert.ToInt32 throw a FormatException; zero
                    // or a negative value marks the message as the other party's.
                    if (Convert.ToInt32(temp[temp.Length - 1]) > 0)
                    {
                        IsMy = true;
                    }
                    this.AddRecord(name, time, IsMy, sontent);
                }
            }
        }

        private void labeltitle_Paint(object sender, PaintEventArgs e)
        {
            
        }
    }
}
