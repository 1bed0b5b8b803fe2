/*
 * Draws a chat message bubble made of an avatar, a rounded outline with a pointer toward the
 * avatar, a fill colour and word-wrapped text. The bubble sits on the left for received messages
 * and on the right for sent ones. GetSubString measures the content with TextRenderer and splits
 * it into lines, writing width, row count, total height and line height into fields through ref
 * parameters. OnPaint reruns that layout on every paint, resizes the control to it, then draws
 * image, fill, outline and text in that order. DrawBackGroundLine sets TextStartPos and TextWidth,
 * which DrawMessageContent reads afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace solnotra
{
    /// <summary>
    /// 仿微信聊天气泡控件
    /// </summary>
    public class WxChartBox1 : Control
    {
        #region 成员变量

        /// <summary>
        /// 本控件允许的最大宽度
        /// </summary>
        private int _maxcontrolwidth = 300;
        /// <summary>
        /// 图片宽度属性字段。
        /// </summary>
        private int _imagewidth = 30;
        /// <summary>
        /// 用户图片属性字段。
        /// </summary>
        private Image _img = null;
        /// <summary>
        /// 用户名属性字段。
        /// </summary>
        private string _username = "用户名";
        /// <summary>
        /// 当前消息发送时间属性字段。
        /// </summary>
        private DateTime _messagetime = DateTime.Now;
        /// <summary>
        /// 显示消息内容属性字段。
        /// </summary>
        private string _messagecontent = "消息内容";
        /// <summary>
        /// 圆弧高度属性字段。
        /// </summary>
        private int _iheight = 8;
        /// <summary>
        /// 圆弧宽度属性字段。
        /// </summary>
        private int _iwidth = 8;
        /// <summary>
        /// 图片、消息区域起点x坐标属性字段。
        /// </summary>
        private int startpos = 35;
        /// <summary>
        /// 消息类型属性字段。
        /// </summary>
        private MessageType _messagetype = MessageType.Receive;
        /// <summary>
        /// 存储实际要绘制的每行字符串数组。
        /// </summary>
        private string[] substring = null;
        /// <summary>
        /// 当前消息需要的宽度。
        /// </summary>
        private int Actualwidth = 200;
        /// <summary>
        /// 实际消息有几行属性字段。
        /// </summary>
        private int TotalRows = 1;
        /// <summary>
        /// 消息需要的总高度，由消息换行来计算。
        /// </summary>
        private int TotalHeight = 200;
        /// <summary>
        /// 存储每行的高度，由消息文本高度计算得来。
        /// </summary>
        private int PerLineHeight = 30;
        /// <summary>
        /// 消息文本开始y轴方向
        /// </summary>
        private int topstartmargin = 5;
        /// <summary>
        /// 消息背景颜色
        /// </summary>
        private Color _messageBoxcol = Color.GreenYellow;
        /// <summary>
        /// 消息文本区域宽度
        /// </summary>
        private int TextWidth = 200;
        /// <summary>
        /// 消息文本区域起始x坐标
        /// </summary>
        private int TextStartPos = 0;
        /// <summary>
        /// 组件容器
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion
        /// <summary>
        /// 枚举：消息类型。
        /// </summary>
        public enum MessageType
        {
            /// <summary>
            /// 表示发送消息。
            /// </summary>
            Send,
            /// <summary>
            /// 表示接收消息。
            /// </summary>
            Receive
        };
        /// <summary>
        /// 默认构造函数。
        /// </summary>
        public WxChartBox1()
            : base()
        {
            // With the default 30 px image, startpos is 35: the x where the receive-side bubble
            // begins, leaving a 5 px gap after the avatar.
            startpos = _imagewidth + 5;
            // Double buffering, with all painting in WM_PAINT and user paint, avoids flicker while
            // OnPaint redraws the whole bubble each time.
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // The control is not selectable, so the bubble never takes keyboard focus.
            this.SetStyle(ControlStyles.Selectable, false);
            // This starting size is temporary, because the first paint resizes the control to the
            // measured message.
            Size = new Size(_maxcontrolwidth, 60);
            this.Font = new System.Drawing.Font("微软雅黑", 10);
        }
        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="messagecontent">消息内容</param>
        /// <param name="img">用户图像</param>
        /// <param name="maxwidth">消息区域宽度</param>
        public WxChartBox1(string messagecontent, Image img, int maxwidth)
            : base()
        {
            startpos = _imagewidth + 5;
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.Selectable, false);
            // The size here still uses the 300 px default, because maxwidth is stored only
            // afterwards. It takes effect when the content is laid out.
            Size = new Size(_maxcontrolwidth, 60);
            this.Font = new System.Drawing.Font("微软雅黑", 10);
            // Goes through the Img property, which also invalidates the control.
            Img = img;
            _messagecontent = messagecontent;
            _maxcontrolwidth = maxwidth;
        }

        #region 公有成员
        /// <summary>
        /// 获取或设置控件最大宽度。
        /// </summary>
        [Description("获取或设置控件最大宽度。")]
        public int MaxControlWidth
        {
            get
            {
                return _maxcontrolwidth;
            }
            set
            {
                _maxcontrolwidth = value;
                // The maximum width matters only when the text needs more than one line;
                // single-line messages shrink to their measured width.
                this.Invalidate(false);
            }
        }
        /// <summary>
        /// 获取或设置图片宽度。
        /// </summary>
        public int ImageWidth
        {
            get
            {
                return _imagewidth;
            }
            set
            {
                _imagewidth = value;
                // Keeps startpos in step with the image width. No repaint is requested, so the
                // change shows at the next paint.
                startpos = _imagewidth + 5;
            }
        }
        /// <summary>
        /// 获取或设置图片。
        /// </summary>
        public Image Img
        {
            get
            {
                return _img;
            }
            set
            {
                _img = value;
                this.Invalidate(false);
            }
        }
        /// <summary>
        /// 获取或设置用户名。
        /// </summary>
        [Description("获取或设置用户名。")]
        public string UserName
        {
            get
            {
                return _username;
            }
            set
            {
                _username = value;
                this.Invalidate(false);
            }
        }
        /// <summary>
        /// 获取或设置消息发送时间。
        /// </summary>
        [Description("获取或设置用户名。")]
        public DateTime MessageTime
        {
            get
            {
                return _messagetime;
            }
            set
            {
                _messagetime = value;
                this.Invalidate(false);
            }
        }
        /// <summary>
        /// 获取或设置消息内容。
        /// </summary>
        [Description("获取或设置消息内容。")]
        public string MessageContent
        {
            get
            {
                return _messagecontent;
            }
            set
            {
                _messagecontent = value;
                // Lays the text out at once, so the control's Height and Width reflect the new
                // text before any paint happens.
                substring = GetSubString(_messagecontent, ref Actualwidth, ref TotalRows, ref TotalHeight, ref PerLineHeight);
                this.Height = TotalHeight;
                this.Width = Actualwidth;
                this.Invalidate(false);
            }
        }
        /// <summary>
        /// 获取或设置消息的类型。
        /// </summary>
        [Description("获取或设置消息的类型。")]
        public MessageType MType
        {
            set
            {
                _messagetype = value;
                this.Invalidate(false);
            }
            get
            {
                return _messagetype;
            }
        }
        /// <summary>
        /// 获取或设置消息背景颜色
        /// </summary>
        public Color MessageBoxcol
        {
            get
            {
                return _messageBoxcol;
            }
            set
            {
                // Unlike the other setters, this one does not call Invalidate, so the new colour
                // appears at the next repaint.
                _messageBoxcol = value;
            }
        }
        #endregion

        #region 绘制函数
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
            // Layout is redone on every paint, because the available width depends on the current
            // Width and Font.
            substring = GetSubString(_messagecontent, ref Actualwidth, ref TotalRows, ref TotalHeight, ref PerLineHeight);//待绘制页面宽度、高度不确定	
            // Resizing to the measured size means any Width set from outside is replaced at each
            // paint.
            Size = new Size(Actualwidth, TotalHeight);
            // Order matters here. The fill goes under the outline, and DrawBackGroundLine sets
            // TextStartPos and TextWidth before DrawMessageContent uses them.
            DrawImage(g);
            DrawBackColor(g);
            DrawBackGroundLine(g);
            DrawMessageContent(g);
        }
        /// <summary>
        /// 绘制对话框中的图片
        /// </summary>
        /// <param name="g"></param>
        private void DrawImage(Graphics g)
        {
            // A received message puts the avatar at the top-left corner; a sent one puts it at the
            // top-right, at Width minus the image width.
            if (_messagetype == MessageType.Receive)
            {
                Rectangle imagepos = new Rectangle(0, 0, _imagewidth, _imagewidth);
                // With no image set, the resource image is stored into _img but not drawn in this
                // pass, so it appears from the next paint on.
                if (_img == null)
                {
                    _img = solnotra.Properties.Resources.img1;
                }
                else
                {
                    g.DrawImage(_img, imagepos);
                }
            }
            else
            {
                Rectangle imagepos = new Rectangle(Width - _imagewidth, 0, _imagewidth, _imagewidth);
                if (_img == null)
                {
                    _img = solnotra.Properties.Resources.img1;
                }
                else
                {
                    g.DrawImage(_img, imagepos);
                }
            }
        }
        /// <summary>
        /// 分隔消息内容
        /// </summary>
        /// <param name="MessageContent">消息内容</param>
        /// <param name="controlwidth">消息占宽度</param>
        /// <param name="rows">控件的行数</param>
        /// <param name="controlHeight">控件实际高度</param>
        /// <returns>实际返回的消息数组</returns>
        public string[] GetSubString(string MessageContent, ref int controlwidth, ref int rows, ref int controlHeight, ref int OneLineHeight)
        {
            string[] MyInfo = null;
            // The whole text is measured once, and its height serves as the line height for both
            // layouts.
            Size f = TextRenderer.MeasureText(MessageContent, this.Font);
            OneLineHeight = f.Height;
            // This is the single-line case. With defaults Width 300, startpos 35 and _iwidth 8,
            // text narrower than 257 px fits on one line. The threshold uses the current Width,
            // which OnPaint set from the previous layout.
            if (f.Width < (Width - startpos - _iwidth))
            {
                controlHeight = f.Height + topstartmargin * 2;
                // For text 100 px wide, this gives a control 100 + 35 + 8 + 10 = 153 px wide and a
                // TextWidth of 153 - 35 - 16 = 102.
                controlwidth = f.Width + startpos + _iwidth + 10;
                rows = 1;
                MyInfo = new string[1];
                MyInfo[0] = MessageContent;
                TextWidth = controlwidth - startpos - _iwidth * 2;
            }
            else
            {
                // This is the multi-line case. The bubble takes the full maximum width, and the
                // text is wrapped by measured pixel width.
                controlwidth = _maxcontrolwidth;
                f = TextRenderer.MeasureText("我", this.Font);
                TextWidth = controlwidth - startpos - _iwidth * 2;
                // Makes a starting guess of characters per line from one wide glyph. If that glyph
                // measures 14 px at a 300 px maximum width, 300 / 14 = 21 by integer division,
                // minus 1 gives 20.
                int InitTextWidth = System.Convert.ToInt32(_maxcontrolwidth / f.Width) - 1;
                //控件最多有几行
                int totalrows = MessageContent.Length;
                // The content length serves as the bound on the row count; after the loop, the
                // array is trimmed to the rows actually filled.
                MyInfo = new string[totalrows];
                string tInfo = string.Empty;
                rows = 0;
                string tempMessageContent = MessageContent;
                while (tempMessageContent.Length > 0)
                {
                    // Each row starts from the guessed length, or from what remains if that is
                    // shorter, and the inner loop then adjusts it.
                    int totalSubLength = tempMessageContent.Length > InitTextWidth ? InitTextWidth : tempMessageContent.Length;
                    while (true)
                    {
                        tInfo = tempMessageContent.Substring(0, totalSubLength);
                        f = TextRenderer.MeasureText(tInfo, this.Font);
                        // The rest of the text fits in the text area, so it becomes the last row
                        // and the outer loop ends.
                        if (totalSubLength == tempMessageContent.Length && f.Width <= TextWidth)
                        {
                            MyInfo[rows] = tInfo;
                            rows++;
                            tempMessageContent = tempMessageContent.Remove(0, totalSubLength);
                            break;
                        }
                        if (f.Width < TextWidth)
                        {
                            // The piece is still narrower than the text area, so the loop tries
                            // one more character.
                            totalSubLength++;
                        }
                        else if (f.Width == TextWidth)
                        {
                            MyInfo[rows] = tInfo;
                            rows++;
                            tempMessageContent = tempMessageContent.Remove(0, totalSubLength);
                            break;
                        }
                        else
                        {
                            // The piece has one character too many. The row keeps all but the last
                            // character, which stays in the remaining text for the next row.
                            tempMessageContent = tempMessageContent.Remove(0, totalSubLength - 1);
                            MyInfo[rows] = tInfo.Substring(0, totalSubLength - 1);
                            rows++;
                            break;
                        }
                    }
                }
                // Trims the unused slots so the array length equals rows.
                Array.Resize(ref MyInfo, rows);
                // Height is the last measured substring's height times the row count, plus the 5
                // px margin above and below.
                controlHeight = f.Height * rows + topstartmargin * 2;
            }

            return MyInfo;
        }

        /// <summary>
        /// 绘制消息显示背景
        /// </summary>
        /// <param name="g"></param>
        private void DrawBackGroundLine(Graphics g)
        {
            // The outline is built from separate lines and quarter arcs; _iwidth and _iheight set
            // the corner size.
            Pen pen = new Pen(Color.Black);
            pen.Width = 1.0f;
            // imagelength equals startpos: the offset past the avatar plus a 5 px gap.
            int imagelength = _imagewidth + 5;
            //绘制框
            if (MType == MessageType.Receive)
            {
                // With defaults imagelength 35 and _iwidth 8, the top-left arc sits at x 43 and
                // the top edge runs from 47 to Width - 12.
                g.DrawArc(pen, _iwidth + imagelength, 0, _iwidth, _iheight, 180f, 90f);
                g.DrawLine(pen, (int)(_iwidth * 1.5) + imagelength, 0, Width - (int)(_iwidth * 1.5), 0);//上边线
                g.DrawArc(pen, Width - _iwidth * 2, 0, _iwidth, _iheight, 270f, 90f);
                g.DrawLine(pen, Width - _iwidth, (int)(_iheight * 0.5), Width - _iwidth, Height - (int)(_iheight * 0.5));//右边线
                g.DrawArc(pen, Width - _iwidth * 2, Height - _iheight, _iwidth, _iheight, 0, 90f);
                g.DrawLine(pen, (int)(_iwidth * 1.5) + imagelength, Height, Width - (int)(_iwidth * 1.5), Height);//下边线
                // TextWidth is recomputed from the actual Width and read by DrawMessageContent;
                // for received messages, text starts at 12 + 35 = 47 px.
                TextWidth = Width - _iwidth * 2 - imagelength;
                TextStartPos = (int)(_iwidth * 1.5) + imagelength;
                //绘制尖形箭头
                g.DrawLine(pen, _iwidth + imagelength, (int)(_iheight * 0.5), _iwidth + imagelength, (int)(_iheight * 1.5));
                g.DrawLine(pen, imagelength, _iheight * 2, _iwidth + imagelength, (int)(_iheight * 1.5));
                g.DrawLine(pen, imagelength, _iheight * 2, _iwidth + imagelength, (int)(_iheight * 2.5));
                g.DrawLine(pen, _iwidth + imagelength, (int)(_iheight * 2.5), _iwidth + imagelength, Height - (int)(_iheight * 0.5));
                g.DrawArc(pen, _iwidth + imagelength, Height - _iheight, _iwidth + imagelength, _iheight, 90f, 90f);
            }
            else
            {
                // Sent messages mirror the receive shape. The bubble starts at x = _iwidth on the
                // left, its right edge is pulled in by imagelength, and the pointer tip reaches
                // Width - imagelength at y 16.
                g.DrawArc(pen, _iwidth, 0, _iwidth, _iheight, 180f, 90f);
                g.DrawLine(pen, (int)(_iwidth * 1.5), 0, Width - (int)(_iwidth * 1.5) - imagelength, 0);
                g.DrawArc(pen, Width - _iwidth * 2 - imagelength, 0, _iwidth, _iheight, 270f, 90f);
                g.DrawLine(pen, Width - _iwidth - imagelength, (int)(_iheight * 0.5), Width - _iwidth - imagelength, (int)(_iheight * 1.5));
                g.DrawLine(pen, Width - _iwidth - imagelength, (int)(_iheight * 1.5), Width - imagelength, _iheight * 2);
                g.DrawLine(pen, Width - _iwidth - imagelength, (int)(_iheight * 2.5), Width - imagelength, _iheight * 2);
                g.DrawLine(pen, Width - _iwidth - imagelength, (int)(_iheight * 2.5), Width - _iwidth - imagelength, Height - (int)(_iheight * 0.5));
                g.DrawArc(pen, Width - _iwidth * 2 - imagelength, Height - _iheight, _iwidth, _iheight, 0, 90f);
                g.DrawLine(pen, (int)(_iwidth * 1.5), Height, Width - (int)(_iwidth * 1.5) - imagelength, Height);//下边线
                TextWidth = Width - _iwidth * 2 - imagelength;
                // With defaults, sent text starts 12 px from the left edge.
                TextStartPos = (int)(_iwidth * 1.5);
                g.DrawArc(pen, _iwidth, Height - _iheight, _iwidth, _iheight, 90f, 90f);
                g.DrawLine(pen, _iwidth, (int)(_iheight * 0.5), _iwidth, Height - (int)(_iheight * 0.5));//左边线
            }
        }
        /// <summary>
        /// 用于绘制对话框的填充色
        /// </summary>
        /// <param name="g"></param>
        private void DrawBackColor(Graphics g)
        {

            // The fill matches the outline: a triangle for the pointer plus ellipses and
            // rectangles for the rounded body.
            SolidBrush backColor = new SolidBrush(_messageBoxcol);
            Point[] point = new Point[3];
            if (MType == MessageType.Receive)
            {
                // With defaults, the receive triangle's tip (startpos, 16) and its base (startpos
                // + 8, from y 12 to 20) match the outline's pointer.
                point[0] = new Point(startpos, _iheight * 2);
                point[1] = new Point(_iwidth + startpos, (int)(_iheight * 1.5));
                point[2] = new Point(_iwidth + startpos, (int)(_iheight * 2.5));
            }
            else
            {
                point[0] = new Point(Width - _iwidth - startpos, (int)(_iheight * 1.5));
                point[1] = new Point(Width - _iwidth - startpos, (int)(_iheight * 2.5));
                point[2] = new Point(Width - startpos, _iheight * 2);
            }
            //绘制填充
            if (MType == MessageType.Receive)
            {
                // Four corner ellipses, a tall middle rectangle inset by half a corner height, and
                // thin strips along top and bottom together cover a rounded rectangle.
                g.FillEllipse(backColor, _iwidth + startpos, 0, _iwidth, _iheight);
                g.FillEllipse(backColor, Width - _iwidth * 2, 0, _iwidth, _iheight);
                g.FillEllipse(backColor, Width - _iwidth * 2, Height - _iheight, _iwidth, _iheight);
                g.FillEllipse(backColor, _iwidth + startpos, Height - _iheight, _iwidth, _iheight);
                g.FillRectangle(backColor, _iwidth + startpos, (int)(_iheight * 0.5), Width - _iwidth * 2 - startpos, Height - _iheight);
                g.FillRectangle(backColor, (int)(_iwidth * 1.5) + startpos, 0, Width - _iwidth * 3 - startpos, (int)(_iheight * 0.5));
                g.FillRectangle(backColor, (int)(_iwidth * 1.5) + startpos, Height - (int)(_iheight * 0.5), Width - _iwidth * 3 - startpos, (int)(_iheight * 0.5));
                g.FillPolygon(backColor, point);
            }
            else
            {
                // The sent bubble's fill spans from x = _iwidth to Width - _iwidth - startpos,
                // leaving the right side for the pointer and avatar.
                g.FillEllipse(backColor, _iwidth, 0, _iwidth, _iheight);
                g.FillEllipse(backColor, Width - _iwidth * 2 - startpos, 0, _iwidth, _iheight);
                g.FillEllipse(backColor, Width - _iwidth * 2 - startpos, Height - _iheight, _iwidth, _iheight);
                g.FillEllipse(backColor, _iwidth, Height - _iheight, _iwidth, _iheight);
                g.FillRectangle(backColor, _iwidth, (int)(_iheight * 0.5), Width - _iwidth * 2 - startpos, Height - _iheight);
                g.FillRectangle(backColor, (int)(_iwidth * 1.5), 0, Width - _iwidth * 3 - startpos, (int)(_iheight * 0.5));
                g.FillRectangle(backColor, (int)(_iwidth * 1.5), Height - (int)(_iheight * 0.5), Width - _iwidth * 3 - startpos, (int)(_iheight * 0.5));
                g.FillPolygon(backColor, point);
            }
        }

        /// <summary>
        /// 绘制消息内容
        /// </summary>
        /// <param name="g"></param>
        private void DrawMessageContent(Graphics g)
        {
            // Uses TotalRows and substring as left by the last GetSubString call, so layout must
            // have run before drawing.
            int rows = TotalRows;
            if (MType == MessageType.Send)
            {
                for (int i = 0; i < rows; i++)
                {
                    // Line i is drawn at y = 5 + i × PerLineHeight, so with a 19 px line height
                    // the third line (i = 2) sits at y 43.
                    g.DrawString(substring[i], this.Font, new SolidBrush(this.ForeColor),
                        TextStartPos, topstartmargin + i * PerLineHeight);
                }
            }
            else
            {
                // Received text uses the same placement; only TextStartPos, set by
                // DrawBackGroundLine, differs between the two message types.
                for (int i = 0; i < rows; i++)
                {
                    g.DrawString(substring[i], this.Font, new SolidBrush(this.ForeColor),
                        TextStartPos, topstartmargin + i * PerLineHeight);
                }
            }
        }
        #endregion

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

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
