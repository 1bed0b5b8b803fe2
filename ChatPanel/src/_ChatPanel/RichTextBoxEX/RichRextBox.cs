/*
 * A custom-drawn Control that wraps MessageContent into rows and paints them at a fixed row pitch,
 * with its own vertical scroll bar: a ChatListVScroll built over this control. Each OnPaint shifts
 * the Graphics up by the scroll value, rewraps the text through GetSubString into m_SubContent and
 * draws the rows. It then resets the transform and hands the total row height to the scroll bar as
 * its virtual height before the bar draws itself. The mouse handlers keep the bar's drag and hover
 * state and repaint. GetActureHeight runs the same wrap to size the control to at most three rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using _CustomChatPanel;


namespace _ChatPanel.RichTextBoxEX
{
    public  class RichRextBox : Control
    {
        private int leftMargin = 0;
        private string m_MessageContent = "";
        private int Rows = 1;
        private int OneLineHeight;
        /// <summary>
        /// Replaced in the constructor by a 14-pixel font of the same face; GetSubString and
        /// OnPaint both measure and draw with this field.
        /// </summary>
        private Font MessageFont = new Font("微软雅黑", 10);
        #region MyRegion

        Color FontColor = Color.Black;
        /// <summary>
        /// Event data with a country name, area code, click kind and panel name; the constructor
        /// copies its four arguments into the public fields.
        /// </summary>
        public class SelectItemEventArgs
        {
            public string CountryName = "";
            public string AreaCode = "";
            public ClickType ClickType = ClickType.Select;
            public string panelname = "";

            public SelectItemEventArgs(string CountryName1, string AreaCode1, ClickType ClickType1,string name1)
            {
                this.CountryName = CountryName1;
                this.AreaCode = AreaCode1;
                this.ClickType = ClickType1;
                this.panelname = name1;
            }
        }
       
        public delegate void ClickEventHandler(object sender, SelectItemEventArgs e);

        string[] m_SubContent;
        /// <summary>
        /// Fixed row pitch in pixels, used both for painting and by GetActureHeight, whatever the
        /// measured font height.
        /// </summary>
        int ItemHeight = 22;
        Font ContentFont = new Font("微软雅黑", 10);
        Color ContentColor = Color.Black;
        Point m_ptMousePos;
        int LeftMargin = 13;
        int RightMargin;
        Color itemColor = System.Drawing.Color.White;
        /// <summary>
        /// Each two-digit hex string is parsed as a base-16 byte for the red, green and blue
        /// channels.
        /// </summary>
        Color itemMouseOnColor = Color.FromArgb(Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16));
        Color itemSelectColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
        Color FenGeXian = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
        string name = "";

        #endregion

        #region 初始化滚动条
        _CustomChatPanel.ChatListVScroll chatVScroll;
        public RichRextBox()
        {
            InitializeComponent();
            // The scroll bar is created before any style or color is set, and every mouse and
            // paint handler below dereferences chatVScroll.
            this.chatVScroll = new _CustomChatPanel.ChatListVScroll(this);
            BackColor = System.Drawing.Color.White;

            ForeColor = System.Drawing.Color.DarkOrange;

            // ResizeRedraw repaints, and so rewraps, on every resize; double buffering with all
            // painting in WM_PAINT and user paint lets OnPaint draw the whole surface itself.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.chatVScroll.SliderDefaultColor = Color.FromArgb(Convert.ToInt32("e5", 16), Convert.ToInt32("e5", 16), Convert.ToInt32("e5", 16));
            this.chatVScroll.SlideInColor = Color.FromArgb(Convert.ToInt32("eb", 16), Convert.ToInt32("eb", 16), Convert.ToInt32("eb", 16));
            this.chatVScroll.SliderDownColor = Color.FromArgb(Convert.ToInt32("db", 16), Convert.ToInt32("db", 16), Convert.ToInt32("db", 16));

            MessageFont = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, 134);
        }
        #endregion

        #region 滚动条设置的属性
        [Category("ControlColor"),
            Description("滚动条的背景颜色"),
DefaultValue(typeof(Color), "LightYellow")]
        public Color ScrollBackColor
        {
            get { return chatVScroll.BackColor; }
            set { chatVScroll.BackColor = value; }
        }

        [Category("ControlColor"),
Description("滚动条滑块默认情况下的颜色"),
DefaultValue(typeof(Color), "Gray")]
        public Color ScrollSliderDefaultColor
        {
            get { return chatVScroll.SliderDefaultColor; }
            set { chatVScroll.SliderDefaultColor = value; }
        }

        [Category("ControlColor"),
Description("滚动条滑块被时候的颜色"),
DefaultValue(typeof(Color), "DarkGray")]
        public Color ScrollSliderDownColor
        {
            get { return chatVScroll.SliderDownColor; }
            set { chatVScroll.SliderDownColor = value; }
        }

        [Category("ControlColor"),
Description("滚动条滑块进入时候的颜色"),
 DefaultValue(typeof(Color), "DarkGray")]
        public Color ScrollSliderInColor
        {
            get { return chatVScroll.SlideInColor; }
            set { chatVScroll.SlideInColor = value; }
        }
        #endregion

        #region 鼠标滚动处理
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Moves a fixed 50 pixels per wheel event whatever the size of Delta; a Delta of 0
            // changes nothing but still repaints.
            if (e.Delta > 0)
            {
                chatVScroll.Value -= 50;
            }
            if (e.Delta < 0)
            {
                chatVScroll.Value += 50;
            }
            this.Invalidate();
            base.OnMouseWheel(e);
        }
        #endregion

        #region 鼠标按下事件
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Only a press on the slider starts a drag; MouseDownY records the starting point
                // for MoveSliderFromLocation in OnMouseMove.
                if (chatVScroll.SliderBounds.Contains(e.Location))
                {
                    chatVScroll.IsMouseDown = true;
                    chatVScroll.MouseDownY = e.Y;
                    this.Invalidate();
                }
            }
            // Taking focus lets this control receive the mouse wheel events handled above.
            this.Focus();
            base.OnMouseDown(e);
        }
        #endregion

        #region 鼠标抬起事件
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Any left-button release ends a drag, wherever the pointer is.
                chatVScroll.IsMouseDown = false;
            }
            base.OnMouseUp(e);
        }
        #endregion

        #region 根据文字控件宽度获取子字符串
        /// <summary>
        /// Wraps MessageContent to the given width and stores the non-empty rows in m_SubContent,
        /// with Rows counting the rows written. Unlike the list item's wrap, the starting guess is
        /// only two characters under the estimate, and a row that overshoots by less than 6 pixels
        /// keeps its last character.
        /// </summary>
        public void GetSubString(Graphics g, int _maxcontrolwidth)
        {
            string[] _substring = null;
            try
            {
                //验证图片和文字加起来的宽度与控件的宽度，如果大于控件的宽度则进行截图
                SizeF textsize = g.MeasureString(MessageContent, this.MessageFont);
                // Taken from the first measurement, before the zero-height fallback replaces the
                // size.
                OneLineHeight = Convert.ToInt32(textsize.Height);
                if (textsize.Height == 0)
                {
                    textsize = g.MeasureString("我", this.MessageFont);
                }
                //不用切割直接显示
                if (textsize.Width < _maxcontrolwidth)
                {
                    // Text that fits is one row. Empty text lands here too, because the fallback
                    // measures one character; the filter at the end then drops the empty row,
                    // leaving m_SubContent with no entries.
                    Rows = 1;
                    _substring = new string[1];
                    _substring[0] = MessageContent;
                }
                else
                {
                    //每行以最小单位/字符进行截取(这样计算的行数可能与文字控件的行数有子差异)
                    //为了让行数统一，需要重新计算文字
                    textsize = g.MeasureString("好", MessageFont);
                    // Example: width 290 with a 14-pixel character gives Convert.ToInt32(20.7) =
                    // 21, minus 2 = 19 characters as the first candidate.
                    int maxWordnum = Convert.ToInt32(_maxcontrolwidth / textsize.Width) - 2;
                    if (maxWordnum == 0) maxWordnum = 1;
                    // Slots are sized as length + 2, since each row holds at least one character.
                    _substring = new string[MessageContent.Length + 2];
                    //加载列表子字符串,并计算真实高度
                    int pos = 0;
                    string substr = string.Empty;
                    Rows = 0;
                    string lefttext = MessageContent;
                    while (lefttext.Length > 0)
                    {
                        int subnum = lefttext.Length > maxWordnum ? maxWordnum : lefttext.Length;
                        int needWidth = _maxcontrolwidth;
                        do
                        {
                            substr = lefttext.Substring(0, subnum);
                            textsize = g.MeasureString(substr, MessageFont);
                            // Reaching the end of the text makes the remainder the final row and
                            // empties lefttext, which ends the outer loop.
                            if (subnum == lefttext.Length)
                            {
                                try
                                {
                                    if (Rows >= _substring.Length)
                                    {
                                        m_SubContent = _substring;
                                    }
                                    _substring[Rows] = substr;
                                    Rows++;
                                    lefttext = lefttext.Remove(0, subnum);
                                }
                                catch
                                {
                                }
                                break;
                            }
                            else
                            {
                                //遍历，
                                if (textsize.Width < needWidth)
                                {
                                    // Narrower than the limit, so one more character is tried; the
                                    // loop stops at the first prefix that reaches or passes the
                                    // width.
                                    subnum++;
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        } while (true);
                        // After the tail row lefttext is empty, so this continue leaves the while
                        // loop.
                        if (subnum == lefttext.Length || lefttext.Length == 0)
                        {
                            //不用切割了
                            continue;
                        }

                        // An exact fit keeps the whole prefix on the row.
                        if (textsize.Width == needWidth)
                        {
                            _substring[Rows] = substr;
                            Rows++;
                            lefttext = lefttext.Remove(0, subnum);
                        }
                        else
                        {
                            if (Rows >= _substring.Length) continue;

                            //既然划分成最小的部分，那么文字将不会计算错误,每个最小部分不会大于控件的width
                            if (textsize.Width - needWidth < 6)
                            {
                                // An overshoot under 6 pixels keeps every character on the row.
                                // Example: with a limit of 290, a prefix measuring 294 is kept
                                // whole, while one measuring 300 goes to the branch below.
                                lefttext = lefttext.Remove(0, subnum);
                                _substring[Rows] = substr.Substring(0, substr.Length);
                                Rows++;
                                pos += subnum;
                            }
                            else
                            {
                                // A larger overshoot pushes the last character back so it starts
                                // the next row.
                                lefttext = lefttext.Remove(0, subnum - 1);
                                _substring[Rows] = substr.Substring(0, substr.Length - 1);
                                Rows++;
                                pos = pos + subnum - 1;
                            }

                        }
                    }

                }
            }
            catch { }
            //去掉空的，以防画内容为空的时候也画入
            List<string> list = _substring.ToList();
            // The working array has Length + 2 slots, most still null after wrapping, so blanks
            // are removed; decrementing k rechecks the index the removal shifted into.
            for (int k = 0; k < list.Count; k++)
            {
                if (string.IsNullOrEmpty(list[k]))
                {
                    list.RemoveAt(k);
                    k--;
                }
            }
            this.m_SubContent = list.ToArray();
        }


        /// <summary>
        /// Rewraps with a Graphics from CreateGraphics at the same width as OnPaint, then sets
        /// Height to ItemHeight per row, capped at three rows. Example: 5 rows give 22 * 3 = 66 and
        /// leave rows unchanged; 2 rows give 44 and set rows to 2.
        /// </summary>
        public int GetActureHeight(ref int rows)
        {
            Graphics g = this.CreateGraphics();
            // Same 10-pixel allowance as OnPaint, so both produce the same rows.
            int m_maxcontrolwidth = Width - 10;
            GetSubString(g, m_maxcontrolwidth);
            if (m_SubContent.Length > 3)
            {
                Height = ItemHeight * 3;
                return ItemHeight * 3;
            }
            else
            {
                Height = ItemHeight * m_SubContent.Length;
                rows = m_SubContent.Length;
                return ItemHeight * m_SubContent.Length;
            }
        }
        /// <summary>
        /// The getter removes every newline and stores the stripped text back, so wrapping never
        /// sees a line break.
        /// </summary>
        public string MessageContent
        {
            get
            {
                m_MessageContent = m_MessageContent.Replace("\n", "");
                return m_MessageContent;
            }
            set
            {
                m_MessageContent = value;
            }
        }
        #endregion

        #region 鼠标移动事件
        protected override void OnMouseMove(MouseEventArgs e)
        {
            m_ptMousePos = e.Location;
            // While dragging, the slider follows the pointer and the event is not passed on to the
            // base class.
            if (chatVScroll.IsMouseDown)
            {
                chatVScroll.MoveSliderFromLocation(e.Y);
                this.Invalidate();
                return;
            }
            // Over the visible bar, only the slider hover flag is updated and the event stops
            // here; moving off the bar clears the hover state.
            if (chatVScroll.ShouldBeDraw)
            {
                if (chatVScroll.Bounds.Contains(m_ptMousePos))
                {
                    if (chatVScroll.SliderBounds.Contains(m_ptMousePos))
                    {
                        chatVScroll.IsMouseOnSlider = true;

                    }
                    else
                    {
                        chatVScroll.IsMouseOnSlider = false;
                    }
                    this.Invalidate();
                    return;
                }
                else
                {
                    chatVScroll.ClearAllMouseOn();
                }
            }
            // Converted to content coordinates by adding the scroll offset. Pointer positions over
            // the bar return earlier, so the point stays in client coordinates there.
            m_ptMousePos.Y += chatVScroll.Value;
            base.OnMouseMove(e);
        }
        #endregion

        #region 属性等
        public string PanelName
        {
            get { return name; }
            set { name= value; }
        }
        #endregion
        #region 点击事件
        protected override void OnClick(EventArgs e)
        {
            // A click that ends a drag is swallowed; a click on the bar jumps the slider to the
            // last recorded Y and is not raised as Click.
            if (chatVScroll.IsMouseDown)
            {
                return;
            }
            if (chatVScroll.ShouldBeDraw)
            {
                if (chatVScroll.Bounds.Contains(m_ptMousePos))
                {
                    chatVScroll.MoveSliderToLocation(m_ptMousePos.Y);
                    return;
                }
            }
            base.OnClick(e);
        }
        #endregion

        #region 进入与离开事件
        protected override void OnMouseEnter(EventArgs e)
        {
            // Focus on enter lets wheel scrolling work without a prior click.
            chatVScroll.MouseEnter = true;
            this.Invalidate();
            this.Focus();
            base.OnMouseEnter(e);
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            chatVScroll.MouseEnter = true;
            chatVScroll.ClearAllMouseOn();
            this.Invalidate();
            base.OnMouseLeave(e);
        }
        #endregion

        #region 绘图

        protected override void OnPaint(PaintEventArgs e)
        {
            // Any exception while painting is ignored, and base painting still runs afterwards.
            try
            {
                Graphics g = e.Graphics;

                // Rows are drawn shifted up by the scroll value; ResetTransform below puts the bar
                // back in fixed client coordinates.
                g.TranslateTransform(0, -chatVScroll.Value);
                int m_maxcontrolwidth = Width - 10;

                // Rewrapping on every paint makes changes to MessageContent or Width show on the
                // next repaint.
                GetSubString(g, m_maxcontrolwidth);

                SolidBrush brush = new SolidBrush(FontColor);

                //画内容
                if (m_SubContent != null && m_SubContent.Length > 0)
                {
                    Point pos = new Point(leftMargin, 0);
                    int actureheight = 0;
                    for (int i = 0, k = m_SubContent.Length; i < k; i++)
                    {
                        if (m_SubContent[i].Contains("\n"))
                        {
                            m_SubContent[i] = m_SubContent[i].Replace("\n", "");
                        }
                        g.DrawString(m_SubContent[i], MessageFont, brush, pos);
                        // Rows advance by ItemHeight, not by the measured text height.
                        pos.Y += ItemHeight;
                        actureheight += ItemHeight;
                    }

                    g.ResetTransform();
                    // Virtual height is rows times ItemHeight; for example, 4 rows give 88 pixels.
                    if (m_SubContent != null && m_SubContent.Length > 0)
                        chatVScroll.VirtualHeight = actureheight;

                    // The bar draws itself only when it reports that it is needed.
                    if (chatVScroll.ShouldBeDraw)
                    {
                        chatVScroll.ReDrawScroll(g);
                    }
                }
            }
            catch (Exception)
            {

            }
            base.OnPaint(e);
        }
        /// <summary>
        /// Shortens content to the rect width less both margins and 10 pixels, ending it with "..."
        /// when cut; text that already fits is returned unchanged. It starts from an estimate of
        /// how many full-width characters fit beside the ellipsis and adds one character at a time.
        /// Example: a limit of 200, an ellipsis of 12 and a 14-pixel character give a start of
        /// floor(188 / 14) = 13.
        /// </summary>
        private string InterceptString(string content, Font font, Rectangle rect)
        {
            string intercept = "";
            Size strSize = TextRenderer.MeasureText(content, font);

            int intLimit = rect.Width - LeftMargin - RightMargin - 10;//限定区域的最大宽度

            if (strSize.Width < intLimit)
            {
                return content;
            }
            Size cutSize = TextRenderer.MeasureText("好", font);

            int cutWidth = TextRenderer.MeasureText("...", font).Width;

            intLimit -= cutWidth;
            int i = Convert.ToInt32(Math.Floor(intLimit * 1.0 / cutSize.Width));
            int intCount = 0;
            for (; i <= content.Length; i++)
            {
                string strIntercept = content.Substring(0, i);
                intCount = TextRenderer.MeasureText(strIntercept, font).Width;
                // An exact match keeps i characters; the first overshoot keeps i - 1.
                if (intCount == intLimit)
                {
                    intercept = strIntercept + "...";
                    return intercept;
                }
                else if (intCount > intLimit)
                {
                    strIntercept = content.Substring(0, i - 1);
                    intercept = strIntercept + "...";
                    return intercept;
                }
            }

            return intercept;
        }
        #endregion

        #region 画每一项

        /// <summary>
        /// Fills the row background, then draws according to the item's ComType: a truncated name,
        /// a name with a right-aligned area code, a horizontally centered title, or a separator
        /// line.
        /// </summary>
        protected virtual void DrawListItem(Graphics g, ChatListPhoneItem item, Rectangle rectItem)
        {
            SolidBrush sb = new SolidBrush(this.itemColor);
            g.FillRectangle(sb, rectItem);
            if (item.ComType == ChatListPhoneItem.ComboxType.One)
            {
                int strHeight = Convert.ToInt32(g.MeasureString(item.CountryName, this.ContentFont).Height);
                // Vertical centering. Example: a 22-pixel row at Y 44 with 17-pixel text draws at
                // 44 + 5 / 2 = 46 in integer arithmetic.
                int posy = rectItem.Y + (rectItem.Height - strHeight) / 2;
                string strOn = this.InterceptString(item.CountryName, this.ContentFont, rectItem);
                g.DrawString(strOn, this.ContentFont, new SolidBrush(this.ContentColor), new Point(this.LeftMargin, posy));
                return;
            }
            if (item.ComType == ChatListPhoneItem.ComboxType.Two)
            {

                int strHeight = Convert.ToInt32(g.MeasureString(item.CountryName, this.ContentFont).Height);
                int posy = rectItem.Y + (rectItem.Height - strHeight) / 2;
                g.DrawString(item.CountryName, this.ContentFont, new SolidBrush(this.ContentColor), new Point(this.LeftMargin, posy));

                int strAreaWidth = Convert.ToInt32(g.MeasureString(item.AreaCode, this.ContentFont).Width) + 1;
                // Right-aligns the area code: its measured width plus 1 is subtracted from the row
                // width less 10 and the right margin.
                strAreaWidth = rectItem.Width - 10 - this.RightMargin - strAreaWidth;
                g.DrawString(item.AreaCode, this.ContentFont, new SolidBrush(this.ContentColor), new Point(strAreaWidth, posy));
                return;
            }
            if (item.ComType == ChatListPhoneItem.ComboxType.MainTitle)
            {
                int strHeight = Convert.ToInt32(g.MeasureString(item.CountryName, this.ContentFont).Height);
                strHeight = rectItem.Y + (rectItem.Height - strHeight) / 2;
                int posX = Convert.ToInt32(g.MeasureString(item.CountryName, this.ContentFont).Width);
                // Centers the title horizontally, measured from X 0 rather than from rectItem.X.
                int strArwidth = Convert.ToInt32((rectItem.Width - posX) / 2);
                g.DrawString(item.CountryName, this.ContentFont, new SolidBrush(this.ContentColor), new Point(strArwidth, strHeight));
                return;
            }
            if (item.ComType == ChatListPhoneItem.ComboxType.FenGexian)
            {
                Pen p = new Pen(new SolidBrush(this.FenGeXian), 1);
                // A 1-pixel line along the row's top edge, from X 13 to the row width less 13.
                g.DrawLine(p, new Point(13, rectItem.Y), new Point(rectItem.Width - 10 - 3, rectItem.Y));
            }
        }
        #endregion
        #region 组件生成的代码
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        #region 消息的构成要素
        /// <summary>
        /// Click kinds carried by SelectItemEventArgs, whose field starts as Select.
        /// </summary>
        public enum ClickType
        {
            Refresh,
            Select,
            FirstUp,
        }
        #endregion


    }
}
