/*
 * Draws a group notice as a gray title followed by black body text, each wrapped to the control
 * width and laid out in fixed 24-pixel rows, with a custom vertical scrollbar. Painting happens
 * only while ShowNotice is true. OnPaint calls GetSubString once for the title and once for the
 * body, and each call leaves its wrapped lines in SubstringTitle or SubstringContent for the
 * drawing loop that follows it. The total row count becomes the scrollbar's virtual height, and
 * the mouse handlers change the scrollbar's Value, which OnPaint uses to shift the text upward.
 * Setting NoticeText repaints at once; setting Title does not.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _CustomChatPanel;

namespace _ChatPanel.ChatSet
{
    public class GroupNotice : Control
    {
        /// <summary>
        /// 聊天框右边滚动条
        /// </summary>
        private ChatListVScroll chatVScroll;
        /// <summary>
        /// 捕捉鼠标在本控件上的位置
        /// </summary>
        private Point m_ptMousePos;

        /// <summary>
        /// While false, OnPaint draws none of its own text and leaves the scrollbar's virtual
        /// height unchanged. Changing it does not invalidate, so the caller must request a repaint.
        /// </summary>
        public bool ShowNotice = false;
        //系统标题
        private string[] SubstringTitle;
        //显示的文本
        private string[] SubstringContent;
        /// <summary>
        /// Mouse-down point converted to content coordinates by adding the current scroll offset.
        /// </summary>
        private Point m_ptMouseDown;

        private IContainer components;

        public GroupNotice()
        {
            InitializeComponent();
            chatVScroll = new ChatListVScroll(this);
        }

        //滚动条的背景色
        [
            DefaultValue(typeof(Color), "LightYellow"),
            Category("ControlColor"),
            Description("滚动条的背景颜色")
        ]
        public Color ScrollBackColor
        {
            get { return chatVScroll.BackColor; }
            set { chatVScroll.BackColor = value; }
        }


        //滚动条的滑块
        [
            DefaultValue(typeof(Color), "Gray"),
            Category("ControlColor"),
            Description("滚动条滑块默认情况下的颜色")
        ]
        public Color ScrollSliderDefaultColor
        {
            get { return chatVScroll.SliderDefaultColor; }
            set { chatVScroll.SliderDefaultColor = value; }
        }

        //滚动条滑块被时候的颜色
        [
            DefaultValue(typeof(Color), "DarkGray"),
            Category("ControlColor"),
            Description("滚动条滑块被时候的颜色")
        ]
        public Color ScrollSliderDownColor
        {
            get { return chatVScroll.SliderDownColor; }
            set { chatVScroll.SliderDownColor = value; }
        }

        //滚动条滑块进入时候的颜色
        [
            DefaultValue(typeof(Color), "DarkGray"),
            Category("ControlColor"),
            Description("滚动条滑块进入时候的颜色")
        ]
        public Color ScrollSliderInColor
        {
            get { return chatVScroll.SlideInColor; }
            set { chatVScroll.SlideInColor = value; }
        }
        

        //标题
        private string m_Title = "";
        //文本的高度
        private int ListHeight = 24;

        public string Title
        {
            get
            {
                return this.m_Title;
            }
            set
            {
                this.m_Title = value;
            }
        }

        //字体
        private Font FontTitle = new Font("微软雅黑", 9f);
        private Font FontContent = new Font("微软雅黑", 10f);
        /// <summary>
        /// Mid-gray built from the hex byte 99 in each channel; the body colour below is black,
        /// built from 00.
        /// </summary>
        private Color ColorTitle =Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
        private Color ColorContent = Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));
        /// <summary>
        /// Left indent of every line; it is also subtracted, along with 10 more pixels, from the
        /// control width to get the wrap width.
        /// </summary>
        private int LeftMargin = 13;
        
        private string m_NoticeText = "";
        public string NoticeText
        {
            get 
            { 
                return m_NoticeText; 
            }
            set
            {
                m_NoticeText = value;
                Invalidate();
            }
        }
        /// <summary>
        /// 把指定的字符串按宽度自动分割，并复制到数组中
        /// </summary>
        /// <param name="g"></param>
        /// <param name="_maxcontrolwidth">控件允许的最大宽度</param>
        /// <param name="content">截取的文本</param>
        /// <param name="font">字体</param>
        /// <param name="istitle">是否是标题</param>
        public int GetSubString(Graphics g, int _maxcontrolwidth, string content, Font font,bool istitle)
        {
            // Splits content on '\n', keeps each piece that measures narrower than the width, and
            // breaks wider pieces into chunks that fit. The lines go to SubstringTitle or
            // SubstringContent and their count is returned. content must not be null, since Split
            // would throw; during painting that exception is absorbed by OnPaint's empty catch.
            int iSubCount = 0;//自动分割后的行数
            //根据换行符把字符串拆分成字符数组
            string[] srcArr = content.Split('\n');
            //单项内容
            string SimpleContent = "";
            //动态数组，用于存放分割后的字符数组
            List<string> destArr = new List<string>();
            //用于保存文本最长的长度
            int temptextwidth = 0;
            if (srcArr == null)
            {
                return 0;
            }
            //遍历每个字符串
            for (int i = 0; i < srcArr.Length; i++)
            {
                SimpleContent = srcArr[i];
                SizeF TextSize = new SizeF(0, 0);
                // An empty piece, from an empty string or consecutive or trailing newlines, still
                // yields one blank line, so an empty title takes one row.
                if (String.IsNullOrEmpty(SimpleContent))
                {
                    destArr.Add("");
                    continue;
                }
                TextSize = g.MeasureString(SimpleContent, font);
                // The comparison is strict, so a piece exactly as wide as the limit goes through
                // the splitting branch.
                if (TextSize.Width < _maxcontrolwidth)//这个判断是如果大于行宽度，就用来截取换行
                {
                    int TextWidth = Convert.ToInt32(TextSize.Width);
                    if (TextWidth > temptextwidth)
                    {
                        temptextwidth = TextWidth;
                    }
                    destArr.Add(SimpleContent);
                }
                else
                {
                    //平均分割每个字符
                    TextSize = g.MeasureString("好", font);
                    // Starting chunk length: how many full-width glyphs fit, minus 10, so the
                    // growth loop begins short of the limit. Example: a wrap width of 277 and a
                    // 14-pixel glyph give Convert.ToInt32(19.79) = 20, minus 10 = 10 characters.
                    int perCount = Convert.ToInt32(_maxcontrolwidth / TextSize.Width) - 10;
                    // A narrow control can make the estimate zero or negative; clamping to 1 keeps
                    // Substring valid.
                    if (perCount <= 0)
                    {
                        perCount = 1;
                    }
                    // Sized from the whole content length plus 2 spare slots, not from this piece;
                    // slots left null are dropped when copying below.
                    string[] tempArr = new string[Convert.ToInt32(content.Length / perCount) + 2];
                    int count = 0;
                    string tempStr = string.Empty;
                    string totalstr = string.Empty;
                    iSubCount = 0;
                    while (SimpleContent.Length > 0)
                    {
                        // Start from the estimate, or from the whole remainder when that is
                        // shorter.
                        int tempcount = SimpleContent.Length > perCount ? perCount : SimpleContent.Length;
                        //以每个字符的count累加，分割成恰好小于行宽度的字符串。
                        while (true)
                        {

                            tempStr = SimpleContent.Substring(0, tempcount);
                            TextSize = g.MeasureString(tempStr, font);
                            //解决最后文本不够一行的情况
                            if (tempcount == SimpleContent.Length)
                            {
                                tempArr[iSubCount] = tempStr;
                                iSubCount++;
                                SimpleContent = SimpleContent.Remove(0, tempcount);
                                break;
                            }
                            // Still narrow: grow by one character and measure again until the
                            // width is met or exceeded.
                            if (TextSize.Width < _maxcontrolwidth)
                            {
                                tempcount = tempcount + 1;
                                continue;
                            }
                            else if (TextSize.Width == _maxcontrolwidth)
                            {
                                tempArr[iSubCount] = tempStr;
                                iSubCount++;
                                count = count + tempcount;
                                SimpleContent = SimpleContent.Remove(0, tempcount);
                                break;
                            }
                            else
                            {
                                //减少一个个数截取
                                SimpleContent = SimpleContent.Remove(0, (tempcount - 1));
                                tempArr[iSubCount] = tempStr.Substring(0, tempStr.Length - 1);
                                iSubCount++;
                                count = count + tempcount - 1;
                                break;
                            }
                        }
                    }
                    // Copy only non-empty chunks, skipping unused slots.
                    for (int k = 0; k < tempArr.Length; k++)
                    {
                        if (!String.IsNullOrEmpty(tempArr[k]))
                        {
                            destArr.Add(tempArr[k]);
                        }
                    }
                }
            }
            // The returned count covers every piece of content, not just the last one that was
            // split.
            iSubCount = destArr.Count;
            string[] SubstringArr = destArr.ToArray();
            if (istitle)
            {    
                SubstringTitle = new string[iSubCount];
                Array.Copy(SubstringArr, 0, SubstringTitle, 0, iSubCount);
            }
            else
            {
                SubstringContent = new string[iSubCount];
                Array.Copy(SubstringArr, 0, SubstringContent, 0, iSubCount);
            }         
            return iSubCount;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                if (ShowNotice)
                {
                    Graphics g = e.Graphics;

                    //平移
                    g.TranslateTransform(0, -chatVScroll.Value);
                    SolidBrush bgBrush = new SolidBrush(ColorTitle);
                    // Wrap width, for example 300 - 10 - 13 = 277 for a 300-pixel control.
                    int Width = this.Width - 10 - LeftMargin;
                    //把系统标题截成多行
                    int iSubCount = GetSubString(g, Width, m_Title, FontTitle,true);
                    PointF PS = new PointF(0, 0);
                    PointF PSdraw = new PointF(0, 0);
                    if (iSubCount > 0)
                    {
                        //绘制文本
                        for (int i = 0; i < SubstringTitle.Length; i++)
                        {
                            SizeF strSize = g.MeasureString(SubstringTitle[i], FontTitle);
                            //绘制每个控件的文本                    
                            PSdraw = new PointF(LeftMargin, PS.Y + i * ListHeight + (ListHeight - strSize.Height) / 2);
                            g.DrawString(SubstringTitle[i], FontTitle, bgBrush, PSdraw);
                        }
                    }
                    // The body begins one row below the drawn top of the last title line.
                    // Continuing the example, that is 27.5 + 24 = 51.5, so the centring offset is
                    // carried into the body rows.
                    PS.Y = PSdraw.Y + ListHeight;       //画完标题预留一行的间际   
                    //内容
                    int iSubCount2 = GetSubString(g, Width, m_NoticeText, FontContent,false);
                    if (iSubCount2 > 0)
                    {
                        // Reuses the title brush, recoloured for the body.
                        bgBrush.Color = ColorContent;
                        //绘制文本
                        for (int i = 0; i < SubstringContent.Length; i++)
                        {
                            SizeF strSize = g.MeasureString(SubstringContent[i], FontContent);
                            //绘制每个控件的文本                    
                            PSdraw = new PointF(LeftMargin, PS.Y  +  i * ListHeight + (ListHeight - strSize.Height) / 2);
                            g.DrawString(SubstringContent[i], FontContent, bgBrush, PSdraw);
                        }
                    }
                    g.ResetTransform();
                    // Set after the transform is reset. Example: 2 title rows and 5 body rows give
                    // 7 * 24 = 168.
                    chatVScroll.VirtualHeight = (iSubCount + iSubCount2) * ListHeight;
                    if (chatVScroll.ShouldBeDraw)
                    {
                        chatVScroll.ReDrawScroll(g);
                    }
                }
                
            }
            catch
            {
            }
            base.OnPaint(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Each wheel event scrolls by an eighth of the virtual height, for example 60 for 480.
            // A positive delta scrolls toward the top.
            int offset = Convert.ToInt32(chatVScroll.VirtualHeight /8);
            if (e.Delta > 0)
            {
                chatVScroll.Value -= offset;
                
            }
            if (e.Delta < 0)
            {
                chatVScroll.Value += offset;               
            }
            Invalidate();
            base.OnMouseWheel(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            m_ptMouseDown = e.Location;            
            m_ptMouseDown.Y += chatVScroll.Value;//换算成虚拟坐标          
            if (e.Button == MouseButtons.Left)
            {
                // A drag starts only when the left button goes down on the slider. The hit test
                // uses raw client coordinates because the scrollbar is not translated.
                if (chatVScroll.SliderBounds.Contains(e.Location))
                {
                    chatVScroll.IsMouseDown = true;
                    chatVScroll.MouseDownY = e.Y;
                    Invalidate();
                    return;
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Ends any slider drag started in OnMouseDown.
                chatVScroll.IsMouseDown = false;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            m_ptMousePos = e.Location;  /// 捕捉鼠标·内部空间位置
            // While dragging, the slider follows the pointer's Y position.
            if (chatVScroll.IsMouseDown)
            {
                //根据鼠标移动来滚动滚动条
                chatVScroll.MoveSliderFromLocation(e.Y);
            }
            //如果有必要绘制滚动条，判断鼠标是否在（落在）滚动条上,如果不必绘制就顾虑掉移动事件的响应          
            if (chatVScroll.ShouldBeDraw)
            {
                // The hover flag is set only over the slider, and moving off the scrollbar clears
                // all hover state. No repaint is requested here.
                if (chatVScroll.Bounds.Contains(m_ptMousePos))//鼠标落在滚动条上
                {
                    //判读鼠标是否在滑块上
                    if (chatVScroll.SliderBounds.Contains(m_ptMousePos))
                    {
                        chatVScroll.IsMouseOnSlider = true;
                    }
                }
                else
                {
                    chatVScroll.ClearAllMouseOn();
                }
            }
            
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Leaving the control clears both the enter flag and any hover state, then repaints so
            // the scrollbar reflects it.
            chatVScroll.MouseEnter = false;
            chatVScroll.ClearAllMouseOn();
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            chatVScroll.MouseEnter = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent, so it is disposed here only on
            // explicit disposal.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
