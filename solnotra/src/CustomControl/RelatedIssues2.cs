/*
 * Shows a list of related questions: a title label on top, then for each question a small bullet
 * picture and a word-wrapped colored label stacked downward in panel1. AddIssue lays out each
 * item, measuring wrapping through GetRowNum and advancing CurrentHeight. Load seeds five fixed
 * questions into allquestion. Resize and Paint both discard every item and rebuild them from
 * allquestion at the current width. Hovering, pressing or releasing on a bullet or label swaps the
 * bullet image, and release raises ClickItem with the label's text.
 */
using DevComponents.DotNetBar.Controls;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace solnotra.CustomControl
{
    public partial class RelatedIssues2 : UserControl
    {
        //定义ShowScrollBar
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int ShowScrollBar(IntPtr hWnd, int bar, int show);



        /// <summary>
        /// This font is used both by the question labels and by every measurement in GetRowNum and
        /// AddIssue, so the computed row counts match what the labels draw.
        /// </summary>
        Font ContentFont = new Font("微软雅黑", 10f);
        Color ContentColor = Color.Black;
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);
        /// <summary>
        /// Raised from Item_MouseUp with the clicked question's text; nothing is raised when there
        /// are no subscribers.
        /// </summary>
        public event ClickEventHandler ClickItem;//定义事件通知请求方

        /// <summary>
        /// topmargin is the vertical gap added below each item; leftmargin and rightmargin are
        /// removed from the control width when sizing each label.
        /// </summary>
        int topmargin = 20;
        int leftmargin = 13;
        int rightmargin = 30;
        /// <summary>
        /// Y position for the next item. It starts at the title's height, grows as AddIssue stacks
        /// items, and is reset before every rebuild.
        /// </summary>
        int CurrentHeight;
        /// <summary>
        /// Questions kept for rebuilding. It stays null until Load runs, so a rebuild before then
        /// shows only the title.
        /// </summary>
        string[] allquestion;
        public RelatedIssues2()
        {
            InitializeComponent();
            // Both colors are built from hex component strings parsed in base 16.
            labeltitle.ForeColor = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
            ContentColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            CurrentHeight = labeltitle.Height;
            panel1.AutoScroll = false;

            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }


        /// <summary>
        /// Splits MessageContent into lines that fit within width pixels when drawn in ContentFont.
        /// It returns the lines and also reports their count through rows, which AddIssue uses to
        /// size the label's height.
        /// </summary>
        public string[] GetRowNum(string MessageContent, ref int rows, int width)
        {
            string[] array = null;
            Size size = System.Windows.Forms.TextRenderer.MeasureText(MessageContent, ContentFont);
            size = System.Windows.Forms.TextRenderer.MeasureText("我", ContentFont);
            // The starting guess for characters per line comes from one sample character's width,
            // minus one. Worked example: width 168 with a 14-pixel sample gives 168 / 14 - 1 = 11,
            // and a 30-character message gets 30 / 11 + 1 = 3 slots.
            int eachCount = Convert.ToInt32(width / size.Width) - 1;
            array = new string[Convert.ToInt32(MessageContent.Length / eachCount) + 1];
            int startPos = 0;
            string lastLine = string.Empty;
            rows = 0;
            string s = MessageContent;
            while (s.Length > 0)
            {
                int _len = s.Length > eachCount ? eachCount : s.Length;
                // The candidate line grows one character at a time until either the whole
                // remainder fits or the measured width reaches width.
                while (true)
                {
                    lastLine = s.Substring(0, _len);
                    size = System.Windows.Forms.TextRenderer.MeasureText(lastLine, ContentFont);
                    if (_len == s.Length)
                    {
                        array[rows++] = lastLine;
                        s = s.Remove(0, _len);
                        break;
                    }
                    else if (size.Width >= width)
                    {
                        break;
                    }
                    else
                    {
                        ++_len;
                    }
                }
                if (s.Length == 0)
                {
                    break;
                }
                // An exact fit keeps every character. An overshoot drops the last character, so
                // the emitted line stays narrower than width and that character starts the next
                // line.
                if (size.Width == width)
                {
                    array[rows++] = lastLine;
                    s = s.Remove(0, _len);
                }
                else
                {
                    s = s.Remove(0, _len - 1);
                    array[rows++] = lastLine.Substring(0, _len - 1);
                    startPos += _len - 1;

                }

            }
            // Unused trailing slots stay null. When the last one is empty, only the filled prefix
            // is copied out, so the caller gets exactly rows lines.
            if (string.IsNullOrEmpty(array[array.Length - 1]) == false)
            {
                return array;
            }
            else
            {
                int row = array.Length;
                while (string.IsNullOrEmpty(array[row - 1]))
                {
                    row--;
                }
                string[] grr = new string[row];
                for (int i = 0; i < row; i++)
                {
                    grr[i] = array[i];
                }
                return grr;
            }
        }

        /// <summary>
        /// Appends one question below the current items: a 6×6 bullet at x = leftmargin + 3, then a
        /// fixed-width label whose height fits the wrapped text.
        /// </summary>
        public void AddIssue(string question)
        {
            PictureBox pic = new PictureBox();
            pic.Size = new Size(6, 6);
            pic.Image = Properties.Resources.yuan_dian_1;
            Size size = System.Windows.Forms.TextRenderer.MeasureText("我", ContentFont);
            // The bullet is added before its label, so every label sits directly after its bullet
            // in panel1.Controls; the mouse handlers depend on this order.
            panel1.Controls.Add(pic);
            // Offsetting by (line height - 6) / 2 centers the bullet on the first text line of the
            // item.
            pic.Location = new Point(3 + leftmargin, (size.Height - pic.Height) / 2 + CurrentHeight);
            pic.MouseEnter += new EventHandler(Item_MouseEnter);
            pic.MouseLeave += new EventHandler(Item_MouseLeave);
            pic.MouseDown += new MouseEventHandler(Item_MouseDown);
            pic.MouseUp += new MouseEventHandler(Item_MouseUp);

            Label l1 = new Label();
            l1.AutoSize = false;
            // Worked example: a control Width of 223 gives 223 - 13 - 6 - 30 - 6 = 168 pixels, and
            // the label is placed at x = 13 + 6 + 6 = 25.
            l1.Width = this.Width - leftmargin - pic.Width - rightmargin - 6;
            l1.BackColor = Color.Transparent;
            l1.ForeColor = ContentColor;
            int rows = 0;
            string[] lent = GetRowNum(question, ref rows, l1.Width);
            // Height is rows times one line height, so three wrapped rows take three lines of
            // space.
            l1.Height = Convert.ToInt32(rows * size.Height);
            l1.Text = question;
            l1.TextAlign = ContentAlignment.TopLeft;
            l1.Font = ContentFont;
            panel1.Controls.Add(l1);
            l1.Location = new Point(leftmargin + pic.Width + 6, CurrentHeight);
            CurrentHeight += l1.Height + topmargin;

            l1.MouseEnter += new EventHandler(Item_MouseEnter);
            l1.MouseLeave += new EventHandler(Item_MouseLeave);
            l1.MouseDown += new MouseEventHandler(Item_MouseDown);
            l1.MouseUp += new MouseEventHandler(Item_MouseUp);
        }

        /// <summary>
        /// Sizes the title to the panel width, then adds five fixed questions, copying each into
        /// allquestion so later rebuilds can recreate them.
        /// </summary>
        private void RelatedIssues_Load(object sender, EventArgs e)
        {
            labeltitle.Size = new Size(panel1.Width, 36);
            labeltitle.Location = new Point(0, 0);

            string[] questionContent = new string[] { "阀门价格", "阀门质量", "阀门里面的材质需要用什么来合成", "阀门是什么", "阀门是什么?阀门里面的材质需要用什么来合成?" };
            allquestion = new string[5];
            for (int i = 0; i < questionContent.Length; i++)
            {
                AddIssue(questionContent[i]);
                allquestion[i] = questionContent[i];
            }
        }

        /// <summary>
        /// Shows the Hand cursor and the hover bullet image. For a label, its bullet is at index -
        /// 1; for a bullet, the sender itself is updated. The title is also re-sized to the panel
        /// width.
        /// </summary>
        private void Item_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Hand;
                Type type = ((Control)sender).GetType();
                int index = panel1.Controls.IndexOf(((Control)sender));
                if (type.Name.Contains("Label"))
                {
                    ((PictureBox)panel1.Controls[index - 1]).Image = Properties.Resources.yuan_dian_2;
                }
                else
                {
                    ((PictureBox)panel1.Controls[index]).Image = Properties.Resources.yuan_dian_2;
                }

                labeltitle.Size = new Size(panel1.Width, 36);
                labeltitle.Location = new Point(0, 0);
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   Item_MouseEnter:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Restores the normal bullet image. The cursor is set to Hand here as well.
        /// </summary>
        private void Item_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Hand;
                Type type = ((Control)sender).GetType();
                int index = panel1.Controls.IndexOf(((Control)sender));
                if (type.Name.Contains("Label"))
                {
                    ((PictureBox)panel1.Controls[index - 1]).Image = Properties.Resources.yuan_dian_1;
                }
                else
                {
                    ((PictureBox)panel1.Controls[index]).Image = Properties.Resources.yuan_dian_1;
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   Item_MouseLeave:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Shows the pressed bullet image while the mouse button is down.
        /// </summary>
        private void Item_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                Type type = ((Control)sender).GetType();
                int index = panel1.Controls.IndexOf(((Control)sender));
                if (type.Name.Contains("Label"))
                {
                    ((PictureBox)panel1.Controls[index - 1]).Image = Properties.Resources.yuan_dian_3;
                }
                else
                {
                    ((PictureBox)panel1.Controls[index]).Image = Properties.Resources.yuan_dian_3;
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   Item_MouseDown:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Restores the normal bullet image and reads the question text, from the sender itself for
        /// a label or from index + 1 for a bullet. It then raises ClickItem with whichever control
        /// was clicked as the sender.
        /// </summary>
        private void Item_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                Type type = ((Control)sender).GetType();
                int index = panel1.Controls.IndexOf(((Control)sender));
                String selectvalue = "";
                if (type.Name.Contains("Label"))
                {
                    ((PictureBox)panel1.Controls[index - 1]).Image = Properties.Resources.yuan_dian_1;
                    selectvalue = ((Label)panel1.Controls[index]).Text;
                }
                else
                {
                    ((PictureBox)panel1.Controls[index]).Image = Properties.Resources.yuan_dian_1;
                    selectvalue = ((Label)panel1.Controls[index + 1]).Text;
                }
                if (ClickItem != null)
                {
                    ClickItem(sender, new About.ClickMoreItemEventArgs(About.ClickMoreType.selectontent, selectvalue));
                }

            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   Item_MouseUp:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Rebuilds all items at the new width so the label widths and wrapping follow the
        /// control's size. The title is re-added first so it stays at index 0 and each bullet still
        /// precedes its label.
        /// </summary>
        private void RelatedIssues_Resize(object sender, EventArgs e)
        {
            try
            {
                int width = this.Width;
                int height = this.Height;
                DisposeItems();
                panel1.Controls.Clear();
                panel1.Controls.Add(labeltitle);
                labeltitle.Size = new Size(panel1.Width, 36);
                labeltitle.Location = new Point(0, 0);
                CurrentHeight = labeltitle.Height;
                if (allquestion != null)
                {
                    for (int i = 0; i < allquestion.Length; i++)
                    {
                        AddIssue(allquestion[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   RelatedIssues_Resize:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Disposes every item except the title, along with each bullet's image. It walks backward
        /// so the indices still to be visited stay valid if entries drop out of the collection.
        /// </summary>
        private void DisposeItems()
        {
            for (int i = panel1.Controls.Count - 1; i >= 0; i--)
            {
                Control c = panel1.Controls[i];
                if (c == labeltitle)
                {
                    continue;
                }
                PictureBox p = c as PictureBox;
                if (p != null && p.Image != null)
                {
                    Image img = p.Image;
                    p.Image = null;
                    img.Dispose();
                }
                c.Dispose();
            }
        }

        /// <summary>
        /// Does the same rebuild as Resize, so every Paint event discards and recreates all item
        /// controls from allquestion.
        /// </summary>
        private void RelatedIssues_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                int width = this.Width;
                DisposeItems();
                panel1.Controls.Clear();
                panel1.Controls.Add(labeltitle);
                labeltitle.Size = new Size(panel1.Width, 36);
                labeltitle.Location = new Point(0, 0);
                CurrentHeight = labeltitle.Height;
                if (allquestion != null)
                {
                    for (int i = 0; i < allquestion.Length; i++)
                    {
                        AddIssue(allquestion[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   Item_MouseLeave:" + ex.Message);
                }
            }
        }
    }
}
