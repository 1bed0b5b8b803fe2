/*
 * Shows a titled, vertically stacked list of question entries, each made of a small bullet image
 * followed by a wrapped text label inside a panel. AddIssue lays one entry out at the running
 * CurrentHeight, using GetRowNum to find how many text rows the label needs, then moves
 * CurrentHeight down. The four mouse handlers rely on the panel keeping the title at index 0 and
 * then bullet-label pairs in order, so each handler can find the partner control by index. A
 * resize throws all entries away and rebuilds them from allquestion at the new width, and a
 * mouse-up raises ClickItem with the entry's text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace solnotra.CustomControl {
    public partial class RelatedIssues : UserControl {

        /// <summary>
        /// Win32 ShowScrollBar, which shows or hides a scroll bar of the given window and returns
        /// nonzero on success.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int ShowScrollBar(IntPtr hWnd, int bar, int show);

        /// <summary>
        /// The same font is used for measuring in GetRowNum and for drawing the labels, so the
        /// computed row count matches the rendered text.
        /// </summary>
        Font ContentFont = new Font("微软雅黑",10);
        Color ContentColor = Color.Black;

        /// <summary>
        /// 行与行间距20像素
        /// </summary>
        int topmargin = 20;
        /// <summary>
        /// 左边距
        /// </summary>
        int leftmargin = 13;
        /// <summary>
        /// 右边距
        /// </summary>
        int rightmargin = 30;
        


        /// <summary>
        /// Subscribers receive the text of the clicked entry through ClickMoreItemEventArgs.
        /// </summary>
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);
        public event ClickEventHandler ClickItem;

        /// <summary>
        /// Starts just below the title and grows by each label's height plus topmargin;
        /// RelatedIssues_Resize resets it before rebuilding.
        /// </summary>
        int CurrentHeight;//下一个元素放置时Y的位置

        public RelatedIssues() {
            InitializeComponent();
            // Each channel is parsed from a two-digit hex string, so the title becomes a mid grey
            // with all three channels at 0x99.
            this.labeltitle.ForeColor = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
            this.ContentColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            // The first entry is placed right under the title label, 36 px down with the designer
            // size.
            CurrentHeight = this.labeltitle.Height;
            // Turns off the scrolling that the designer enabled, so entries past the bottom are
            // clipped.
            panel1.AutoScroll = false;
            
            //修改任意控件界面的双缓冲
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
        /// <summary>
        /// 计算行数返回每行的字符串集合
        /// </summary>
        /// <param name="MessageContent"></param>
        /// <param name="rows">行数</param>
        /// <param name="width">宽度</param>
        public string[] GetRowNum(string MessageContent, ref int rows, int width) {
            // The returned array is unused by AddIssue, which only reads the row count through the
            // ref parameter.
            string[] r = null;
            Size cs = TextRenderer.MeasureText(MessageContent, ContentFont);
            cs = TextRenderer.MeasureText("我", ContentFont);
            // First guess of characters per row, from the width of one wide character minus one.
            // For example, if that glyph is 13 px wide and width is 150, 150 / 13 = 11, so the
            // guess is 10.
            int textFliterWidth = Convert.ToInt32(width / cs.Width) - 1;
            // Sized from the first guess, so with 10 characters per row a 25-character text gets
            // 25 / 10 + 1 = 3 slots.
            r = new string[Convert.ToInt32(MessageContent.Length / textFliterWidth) + 1];
            int recordCount = 0;//已处理数量
            string temp = string.Empty;
            rows = 0;
            string str = MessageContent;
            while (str.Length > 0) {
                // The guess is capped at the remaining text, so the last row can be shorter.
                int faleLength = str.Length > textFliterWidth ? textFliterWidth : str.Length;

                // Widens the candidate row one character at a time while its measured width stays
                // below width. It stops when the candidate covers all remaining text or reaches
                // the width.
                while (true) {
                    temp = str.Substring(0, faleLength);
                    cs = TextRenderer.MeasureText(temp, ContentFont);
                    // The remaining text fits on this row, so it is stored whole and the outer
                    // loop ends once str is empty.
                    if (faleLength == str.Length) {
                        r[rows] = temp;
                        rows++;
                        str = str.Remove(0, faleLength);
                        break;
                    }
                    else {
                        if (cs.Width < width)
                            faleLength++;
                        else
                            break;
                    }
                }
                // Skips the row handling below when the inner loop already stored the final row.
                if (faleLength == temp.Length && str.Length == 0) {
                    continue;
                }
                // An exact fit consumes the whole candidate. Otherwise only faleLength - 1
                // characters are removed, leaving the character that overflowed for the next row.
                if (cs.Width == width) {
                    r[rows] = temp;
                    rows++;
                    str = str.Remove(0, faleLength);
                } else {
                    str = str.Remove(0, faleLength - 1);
                    r[rows] = temp;
                    rows++;
                    recordCount += faleLength - 1;
                }
            }
            // Slots past the last filled row stay null, so the array is cut down to the filled
            // prefix before it is returned.
            if (!string.IsNullOrEmpty(r[r.Length - 1])) {
                return r;
            } else {
                int Number = r.Length;
                while (string.IsNullOrEmpty(r[Number - 1])) {
                    Number--;
                }
                string[] r1 = new string[Number];
                for (int i = 0; i < Number; i++) {
                    r1[i] = r[i];
                }
                return r1;
            }

        }


        /// <summary>
        ///  添加新的热点问题
        /// </summary>
        public void AddIssue(string question) {
            // The bullet is added to the panel before its label, which keeps the bullet-label
            // pairs the mouse handlers depend on.
            PictureBox pbimage = new PictureBox();
            pbimage.Size = new Size(6, 6);
            pbimage.Image = solnotra.Properties.Resources.yuan_dian_1;
            int heightrow = TextRenderer.MeasureText("我", ContentFont).Height;
            panel1.Controls.Add(pbimage);
            // The 6 px bullet sits 3 px inside the left margin and is centred vertically within
            // the first text row.
            pbimage.Location = new Point(3 + leftmargin, (heightrow - pbimage.Height) / 2 + CurrentHeight);

            pbimage.MouseEnter += new EventHandler(this.Item_MouseEnter);
            pbimage.MouseLeave += new EventHandler(this.Item_MouseLeave);
            pbimage.MouseDown += new MouseEventHandler(this.Item_MouseDown);
            pbimage.MouseUp += new MouseEventHandler(this.Item_MouseUp);

            Label issue = new Label();
            issue.AutoSize = false;
            // The label width leaves room for the margins, the bullet and a 6 px gap. At the
            // default width of 223 it is 223 - 13 - 6 - 30 - 6 = 168.
            issue.Width = this.Width - leftmargin - pbimage.Width - rightmargin - 6;
            issue.BackColor = Color.Transparent;
            issue.ForeColor = ContentColor;
            int RowNumber = 0;
            GetRowNum(question, ref RowNumber, issue.Width);
            // The height is exactly as many text rows as GetRowNum counted at this width, so no
            // extra space is left under the text.
            issue.Height = Convert.ToInt32(RowNumber * heightrow);
            issue.Text = question;
            issue.TextAlign = ContentAlignment.TopLeft;
            issue.Font = ContentFont;
            panel1.Controls.Add(issue);
            issue.Location = new Point(leftmargin + pbimage.Width + 6, CurrentHeight);
            // Moves the insertion point past this entry plus the 20 px row gap.
            CurrentHeight += issue.Height + topmargin;

            issue.MouseEnter += new EventHandler(this.Item_MouseEnter);
            issue.MouseLeave += new EventHandler(this.Item_MouseLeave);
            issue.MouseDown += new MouseEventHandler(this.Item_MouseDown);
            issue.MouseUp += new MouseEventHandler(this.Item_MouseUp);
        }

        /// <summary>
        /// Keeps the question texts so RelatedIssues_Resize can recreate every entry at the new
        /// width.
        /// </summary>
        string[] allquestion;

        private void RelatedIssues_Load(object sender, EventArgs e) {
            //添加count条热点问题
            this.labeltitle.Size = new Size(panel1.Width, 36);
            this.labeltitle.Location = new Point(0, 0);
            // The questions shown are fixed in code.
            string[] Issue = new string[5] { "阀门价格", "阀门质量", "阀门里面的材质需要用什么来合成", "阀门是什么", "阀门是什么?阀门里面的材质需要用什么来合成?" };
            allquestion = new string[Issue.Length];
            for (int i = 0; i < Issue.Length; i++) {
                AddIssue(Issue[i]);
                allquestion[i] = Issue[i];
            }
        }

        /// <summary>
        /// Highlights the bullet of the hovered entry and shows a hand cursor. A label's bullet is
        /// the control just before it; a hovered bullet is itself at index.
        /// </summary>
        private void Item_MouseEnter(object sender, EventArgs e) {
            try {
                this.Cursor = Cursors.Hand;
                Type type = ((Control)sender).GetType();
                int index = this.panel1.Controls.IndexOf((Control)sender);
                if (type.Name.Contains("Label")) {
                    ((PictureBox)this.panel1.Controls[index - 1]).Image = solnotra.Properties.Resources.yuan_dian_2;
                } else {
                    ((PictureBox)this.panel1.Controls[index]).Image = solnotra.Properties.Resources.yuan_dian_2;
                }
                // Stretches the title across the panel's current width again on each hover.
                this.labeltitle.Size = new Size(panel1.Width, 36);
                this.labeltitle.Location = new Point(0, 0);
            } catch (Exception ex) {
                // Errors are only logged, with a time-of-day prefix, when logging is turned on.
                if (Func.LogErrorWrite) {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   Item_MouseEnter:" + ex.Message);
                }
            }
        }
        /// <summary>
        /// Puts the hovered bullet back to its normal image.
        /// </summary>
        private void Item_MouseLeave(object sender, EventArgs e) {
            try {
                // The cursor is left as a hand when the pointer leaves.
                this.Cursor = Cursors.Hand;
                Type type = ((Control)sender).GetType();
                int index = this.panel1.Controls.IndexOf((Control)sender);
                if (type.Name.Contains("Label")) {
                    ((PictureBox)this.panel1.Controls[index - 1]).Image = solnotra.Properties.Resources.yuan_dian_1;
                } else {
                    ((PictureBox)this.panel1.Controls[index]).Image = solnotra.Properties.Resources.yuan_dian_1;
                }
            } catch (Exception ex) {
                if (Func.LogErrorWrite) {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   Item_MouseLeave:" + ex.Message);
                }
            }
        }
        /// <summary>
        /// Shows the pressed image on the entry's bullet while the button is held down.
        /// </summary>
        private void Item_MouseDown(object sender, MouseEventArgs e) {
            try {
                Type type = ((Control)sender).GetType();
                int index = this.panel1.Controls.IndexOf((Control)sender);
                if (type.Name.Contains("Label")) {
                    ((PictureBox)this.panel1.Controls[index - 1]).Image = solnotra.Properties.Resources.yuan_dian_3;
                } else {
                    ((PictureBox)this.panel1.Controls[index]).Image = solnotra.Properties.Resources.yuan_dian_3;
                }
            } catch (Exception ex) {
                if (Func.LogErrorWrite) {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   Item_MouseDown:" + ex.Message);
                }
            }
        }
        /// <summary>
        /// Restores the bullet and raises ClickItem with the entry's text. The label is at index
        /// when the label was clicked, or at index + 1 when the bullet was clicked.
        /// </summary>
        private void Item_MouseUp(object sender, MouseEventArgs e) {
            try {
                Type type = ((Control)sender).GetType();
                int index = this.panel1.Controls.IndexOf((Control)sender);
                string content = "";
                if (type.Name.Contains("Label")) {
                    ((PictureBox)this.panel1.Controls[index - 1]).Image = solnotra.Properties.Resources.yuan_dian_1;
                    content = ((Label)this.panel1.Controls[index]).Text;
                } else {
                    ((PictureBox)this.panel1.Controls[index]).Image = solnotra.Properties.Resources.yuan_dian_1;
                    content = ((Label)this.panel1.Controls[index + 1]).Text;
                }
                if (ClickItem != null) {
                    // The sender passed on is the clicked bullet or label, not this control.
                    ClickItem(sender, new About.ClickMoreItemEventArgs(About.ClickMoreType.selectontent, content));
                }
            } catch (Exception ex) {
                if (Func.LogErrorWrite) {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   Item_MouseUp:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Rebuilds every entry, because label widths and row counts depend on the control's width.
        /// </summary>
        private void RelatedIssues_Resize(object sender, EventArgs e) {
            try {
                // Copies the controls first, because clearing the panel while looping over its
                // live collection would change the loop.
                Control[] oldItems = new Control[this.panel1.Controls.Count];
                this.panel1.Controls.CopyTo(oldItems, 0);
                this.panel1.Controls.Clear();
                // The title is added back first so it stays at index 0 for the index arithmetic in
                // the mouse handlers.
                this.panel1.Controls.Add(this.labeltitle);
                foreach (Control old in oldItems) {
                    if (old == this.labeltitle) continue;
                    PictureBox oldpb = old as PictureBox;
                    // Each bullet's image is detached and disposed before the bullet itself.
                    if (oldpb != null && oldpb.Image != null) {
                        Image oldImage = oldpb.Image;
                        oldpb.Image = null;
                        oldImage.Dispose();
                    }
                    old.Dispose();
                }

                this.labeltitle.Size = new Size(panel1.Width, 36);
                this.labeltitle.Location = new Point(0, 0);
                // Layout starts again just below the title.
                this.CurrentHeight = this.labeltitle.Height;
                //添加count条热点问题
                if (allquestion != null) {
                    for (int i = 0; i < allquestion.Length; i++) {
                        AddIssue(allquestion[i]);
                    }
                }
            } catch (Exception ex) {
                if (Func.LogErrorWrite) {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   RelatedIssues_Resize:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Wired up by the designer, but draws nothing; everything visible comes from the child
        /// controls.
        /// </summary>
        private void RelatedIssues_Paint(object sender, PaintEventArgs e) {
        }
    }
}
