/*
 * Paints one chat message as a WinForms control: a square avatar at one side, a rounded coloured
 * bubble beside it, and the message text split into rows. GetSubString measures the text and
 * breaks it into rows. It returns the rows and writes the control width, row count, height and
 * line height into the fields passed by ref. The constructors and the MessageContent and
 * ActualSize setters store those results. OnPaint then draws the image, the bubble and the rows in
 * that order. The shared field startpos, the image width plus BorderMargin, reserves the avatar
 * strip both when measuring and when painting. MType decides whether the avatar sits on the left
 * (Receive) or on the right (Send).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
namespace solnotra.CustomControl
{
    /// <summary>
    /// 仿微信聊天界面的对话框。
    /// </summary>
    public class WxChartBox : Control
    {
        #region "变量"
        
        /// <summary>
        /// 控件最大宽度
        /// </summary>
        private int _maxcontrolwidth = 300;

        /// <summary>
        /// 气泡宽度
        /// </summary>
        int _iwidth = 6;

        /// <summary>
        /// 气泡高度
        /// </summary>
        int _iheight = 6;

        /// <summary>
        /// 文本宽度
        /// </summary>
        int TextWidth = 200;

        /// <summary>
        /// 图片宽度
        /// </summary>
        private int _imagewidth = 38;

        /// <summary>
        /// Avatar image. DrawImage replaces null with a resource image while painting.
        /// </summary>
        private Image _img = null;

        /// <summary>
        /// 边离图片的距离（控件布局信息）
        /// </summary>
        int BorderMargin = 13;

        /// <summary>
        /// 文本离背景边界的距离
        /// </summary>
        int ContentMargin = 12;

        /// <summary>
        /// 文本每行间距
        /// </summary>
        int PerLineHeight = 22;

        /// <summary>
        /// 文本顶部开始位置
        /// </summary>
        int topstartmargin = 8;
        /// <summary>
        /// Rows produced by GetSubString. Only the first TotalRows entries are drawn, and null or
        /// empty entries are skipped.
        /// </summary>
        private string[] substring = null;
        /// <summary>
        /// Left x of every text row, set by DrawBackColor on each paint: startpos + ContentMargin
        /// for received messages and ContentMargin for sent ones.
        /// </summary>
        private int TextStartPos;

        #endregion "变量"

        #region "属性"
        // 属性
        private string _username = "用户名";
        private DateTime _messagetime = DateTime.Now;
        private string _messagecontent = "消息内容";
        private MessageType _messagetype = MessageType.Receive;
        /// <summary>
        /// TotalHeight, Actualwidth and TotalRows are filled through the ref parameters of
        /// GetSubString, then used as the control size and as the number of rows to draw.
        /// </summary>
        private int TotalHeight = 200;
        private int Actualwidth = 200;
        private int TotalRows = 1;

        /// <summary>
        /// 内容开始位置
        /// </summary>
        private int startpos = 51;
        #endregion "属性"

        #region "颜色属性"

        /// <summary>
        /// Bubble colours for sent and received messages, built from hexadecimal RGB components.
        /// DrawBackColor picks one by message type.
        /// </summary>
        private Color _sendmessageBoxcol = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
        private Color _receivedmessageBoxcol = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
        /// <summary>
        /// Font used to draw the rows. GetSubString measures with its own font of the same family
        /// and size, so measured and drawn widths match.
        /// </summary>
        private Font ContentFont = new Font("微软雅黑", 10f);
        private Color ContentFoColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
        private Color ColorReceiveContent = Color.White;
        private Color ColorSendContent = Color.White;

        #endregion "颜色属性"

        #region - 构造 -

        public WxChartBox()
        {
            // startpos must be set before GetSubString runs, because measuring subtracts it from
            // the width limit and adds it to the control width. With the defaults it is 38 + 13 =
            // 51.
            this.startpos = this._imagewidth + this.BorderMargin;
            base.SetStyle(ControlStyles.DoubleBuffer, true);
            base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            base.SetStyle(ControlStyles.UserPaint, true);
            base.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            base.SetStyle(ControlStyles.Selectable, false);

            Graphics g = this.CreateGraphics();
            // The measured rows decide the initial size for the default text.
            this.substring = this.GetSubString(g, this._messagecontent, ref Actualwidth, ref TotalRows, ref TotalHeight, ref this.PerLineHeight);
            this.Size = new Size(Actualwidth, TotalHeight);
        }

        public WxChartBox(string messagecontent, Image img, int maxwidth, MessageType messagetype1)
        {
            this.startpos = this._imagewidth + this.BorderMargin;
            base.SetStyle(ControlStyles.DoubleBuffer, true);
            base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            base.SetStyle(ControlStyles.UserPaint, true);
            base.SetStyle(ControlStyles.SupportsTransparentBackColor, true); 
            base.SetStyle(ControlStyles.Selectable, false);
            // Temporary size, replaced below once the text has been measured.
            this.Size = new Size(this._maxcontrolwidth, 60);

            Graphics g = this.CreateGraphics();

            // Must be assigned before GetSubString, which reads _maxcontrolwidth to choose between
            // a single-row and a wrapped layout.
            this.MaxControlWidth = maxwidth;

            this.Img = img;

            this._messagecontent = messagecontent;
            
            this.MType = messagetype1;
            
            this.substring = this.GetSubString(g, this._messagecontent, ref this.Actualwidth, ref this.TotalRows, ref this.TotalHeight, ref this.PerLineHeight);
            
            this.Size = new Size(this.Actualwidth, this.TotalHeight);

        }
        #endregion - 构造 -

        #region - 属性 -

        /// <summary>
        /// 获取或设置控件最大宽度。
        /// </summary>
        [Description("获取或设置控件最大宽度。")]
        public int MaxControlWidth
        {
            get { return _maxcontrolwidth; }
            // Only repaints. The new limit changes the layout after the next measurement, through
            // MessageContent or ActualSize.
            set { this._maxcontrolwidth = value; this.Invalidate(); }
        }

        public int ImageWidth
        {
            get { return this._imagewidth; }
            // Moves startpos but does not re-measure, so size and rows keep the old layout until
            // MessageContent or ActualSize is set again.
            set { this._imagewidth = value; this.startpos = this._imagewidth + this.BorderMargin; }
        }
    
        public Image Img
        {
            get { return this._img; }
            set { this._img = value; this.Invalidate(false); }
        }

        /// <summary>
        /// 获取或设置用户名。
        /// </summary>
        [Description("获取或设置用户名。")]
        public string UserName
        {
            get { return _username; }
            set {
                _username = value;
                this.Invalidate(false);
            }
        }

        /// <summary>
        /// 获取或设置消息时间。
        /// </summary>
        [Description("获取或设置用户名。")]
        public DateTime MessageTime
        {
            get { return _messagetime; }
            set
            {
                _messagetime = value;
                this.Invalidate(false);
            }
        }

        /// <summary>
        /// Painting reads TotalRows entries from this array, so an assigned array needs at least
        /// that many elements.
        /// </summary>
        public string[] SubString
        {
            get { return this.substring; }
            set { this.substring = value; }
        }

        /// <summary>
        /// 获取或设置消息内容。
        /// </summary>
        [Description("获取或设置消息内容。")]
        public string MessageContent
        {
            get { return _messagecontent; }
            // Measures the new text again, resizes the control and repaints.
            set
            {
                _messagecontent = value;
                using (Graphics g = this.CreateGraphics())
                {
                    this.substring = this.GetSubString(g, this._messagecontent, ref this.Actualwidth, ref this.TotalRows, ref this.TotalHeight, ref this.PerLineHeight);
                }
                this.Size = new Size(this.Actualwidth, this.TotalHeight);
                this.Invalidate();
            }
        }

        /// <summary>
        /// 获取或设置消息的类型。
        /// </summary>
        [Description("获取或设置消息的类型。")]
        public MessageType MType
        {
            get { return _messagetype; }
            // Only repaints. The measured width does not depend on the type, only the side on
            // which the avatar and bubble are drawn.
            set { this._messagetype = value; this.Invalidate(false); }
        }

        /// <summary>
        /// Send puts the avatar on the right with the bubble to its left; Receive mirrors that.
        /// </summary>
        public enum MessageType
        {
            Send=0,
            Receive=1
        }

        #endregion - 属性 -


        #region "颜色属性号"

        public Color SendMessageBoxcol
        {
            get { return this._sendmessageBoxcol; }
            set { this._sendmessageBoxcol = value; this.Invalidate(); }
        }

        public Color ReceiveMessageBoxcol
        {
            get { return this._receivedmessageBoxcol; }
            set { this._receivedmessageBoxcol = value; this.Invalidate(); }
        }

        #endregion "颜色属性号"

        private void DrawBackColor1(Graphics g)
        {
            SolidBrush sb = new SolidBrush(_receivedmessageBoxcol);
            Point[] pts = new Point[3];

            if (this.MType == WxChartBox.MessageType.Receive)
            {
                pts[0] = new Point(this.startpos, _iheight * 2);
                pts[1] = new Point(_iwidth + this.startpos, (int)(_iheight * 1.5));
                pts[2] = new Point(_iwidth + this.startpos, (int)(_iheight * 2.5));
            }
            else
            {
                pts[0] = new Point(Width - _iwidth - this.startpos, (int)(_iheight * 1.5));
                pts[1] = new Point(Width - _iwidth - this.startpos, (int)(_iheight * 2.5));
                pts[2] = new Point(Width - this.startpos, _iheight * 2);
            }

            if (this.MType == WxChartBox.MessageType.Receive)
            {
                g.FillEllipse(sb, _iwidth + this.startpos, 0, _iwidth, _iheight);
                g.FillEllipse(sb, Width - _iwidth*2, 0, _iwidth, _iheight);
                g.FillEllipse(sb, Width - _iwidth*2, Height - _iheight, _iwidth, _iheight);
                g.FillEllipse(sb, _iwidth + this.startpos, Height - _iheight, _iwidth, _iheight);

                this.TextWidth = Width - _iwidth * 3 - this.startpos;
                this.TextStartPos = (int)(_iwidth * 1.5) + this.startpos + ContentMargin;
            }
            else
            {
                g.FillEllipse(sb, _iwidth, 0, _iwidth, _iheight);
                g.FillEllipse(sb, Width - _iwidth * 2 - this.startpos, 0, _iwidth, _iheight);
                g.FillEllipse(sb, Width - _iwidth * 2 - this.startpos, Height - _iheight, _iwidth, _iheight);
                g.FillEllipse(sb, _iwidth, Height - _iheight, _iwidth, _iheight);

                g.FillRectangle(sb, _iwidth, (int)(_iheight * 0.5), Width - _iwidth*2 - this.startpos, Height - _iheight);
                g.FillRectangle(sb, (int)(_iwidth * 1.5) , 0, Width - _iwidth * 3 - this.startpos, (int)(_iheight * 0.5));
                g.FillRectangle(sb, (int)(_iwidth * 1.5) , Height - (int)(_iheight * 0.5), Width - _iwidth * 3 - this.startpos, (int)(_iheight * 0.5));

                this.TextWidth = Width - _iwidth * 3 - this.startpos;
                this.TextStartPos = (int)(_iwidth * 1.5) + ContentMargin;
            }

        }

        /// <summary>
        /// 绘制背景
        /// </summary>
        private void DrawBackColor(Graphics g)
        {
            // The bubble colour follows the message type. The bubble leaves a startpos-wide strip
            // for the avatar, on the left for Receive and on the right for Send.
            Color drawcolor = this._receivedmessageBoxcol;

            if (this._messagetype == WxChartBox.MessageType.Send)
                drawcolor = this.SendMessageBoxcol;

            SolidBrush sb = new SolidBrush(drawcolor);

            Rectangle m_Bounds = new Rectangle(startpos, 0, Width - startpos, Height);
            // Example: Width 200 and startpos 51 give TextWidth 200 - 51 - 24 = 125. TextStartPos
            // then becomes 63 for Receive and 12 for Send.
            this.TextWidth = Width - startpos - 2 * ContentMargin;

            if (this.MType == MessageType.Receive)
            {
                this.TextStartPos = startpos + ContentMargin;
                m_Bounds = new Rectangle(startpos, 0, Width - startpos, Height);

            }
            else
            {
                this.TextStartPos = ContentMargin;
                m_Bounds = new Rectangle(0, 0, Width - startpos, Height);
            }

            // cornerRadius is 6, so each corner arc fits a 12 by 12 box.
            WxChartBox.FillRoundRectangle(g, sb, m_Bounds, cornerRadius);
        }

        private Size actualsize = new Size(0, 0);

        public Size ActualSize
        {
            get { return actualsize; }
            // Size comes straight from the value. Re-measuring refreshes the rows, cached width,
            // height and line height, but does not apply them to Size here.
            set { actualsize = value; this.Size = new Size(value.Width, value.Height); 

             Graphics g = this.CreateGraphics();
             this.substring = this.GetSubString(g, this._messagecontent, ref this.Actualwidth, ref this.TotalRows, ref this.TotalHeight, ref this.PerLineHeight);
             this.Invalidate();
            }
        }

        /// <summary>
        /// 气泡圆角度
        /// </summary>
        private int cornerRadius = 6; 

        /// <summary>
        /// The path is disposed right after filling. The caller keeps ownership of the brush.
        /// </summary>
        public static void FillRoundRectangle(Graphics g, Brush brush, Rectangle rect, int cornerRadius)
        {
            using (GraphicsPath path = CreateRoundedRectanglePath(rect, cornerRadius))
            {
                g.FillPath(brush, path);
            }
        }

        /// <summary>
        /// Builds the outline clockwise from the top-left corner: four 90-degree arcs of diameter 2
        /// × cornerRadius, joined by straight edges. GraphicsPath links each new segment to the end
        /// of the previous one, and CloseFigure joins the last edge back to the first arc.
        /// </summary>
        internal static GraphicsPath CreateRoundedRectanglePath(Rectangle rect, int cornerRadius)
        {
            GraphicsPath roundedRect = new GraphicsPath();
            roundedRect.AddArc(rect.X, rect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90);
            roundedRect.AddLine(rect.X + cornerRadius, rect.Y,
                                rect.Right - cornerRadius * 2, rect.Y);
            roundedRect.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y,
                               cornerRadius * 2, cornerRadius * 2, 270, 90);
            roundedRect.AddLine(rect.Right, rect.Y + cornerRadius * 2, rect.Right,
                                rect.Y + rect.Height - cornerRadius * 2);
            roundedRect.AddArc(rect.X + rect.Width - cornerRadius * 2,
                               rect.Y + rect.Height - cornerRadius * 2,
                               cornerRadius * 2, cornerRadius * 2, 0, 90);
            roundedRect.AddLine(rect.Right - cornerRadius * 2, rect.Bottom,
                                rect.X + cornerRadius * 2, rect.Bottom);
            roundedRect.AddArc(rect.X, rect.Bottom - cornerRadius * 2,
                               cornerRadius * 2, cornerRadius * 2, 90, 90);
            roundedRect.AddLine(rect.X, rect.Bottom - cornerRadius * 2,
                                rect.X, rect.Y + cornerRadius * 2);
            roundedRect.CloseFigure();
            return roundedRect;
        }

        /// <summary>
        /// The order matters. DrawBackColor sets the TextStartPos and TextWidth that
        /// DrawMessageContent uses, and the bubble must be filled before the text so the rows stay
        /// on top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;

            g.SmoothingMode = SmoothingMode.HighQuality;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;

            this.DrawImage(g);
            this.DrawBackColor(g);
            this.DrawMessageContent(g);
        }

        private void DrawBackGroundLine(Graphics g)
        {
            Pen pen = new Pen(Color.Black);
            pen.Width = 1;
            int startposition = this._imagewidth + 5;

            if (this.MType == MessageType.Receive)
            {
                this.TextWidth = Width - _iwidth * 3 -   startposition;
                this.TextStartPos = (int)(_iwidth * 1.5) + startposition;
            }
            else
            {
                this.TextWidth = Width - _iwidth * 3 - startposition;
                this.TextStartPos = (int)(_iwidth * 1.5);
            }
        }

        /// <summary>
        /// Draws the avatar as a square of side _imagewidth at the top-left corner for Receive and
        /// the top-right corner for Send. When no image is set, the resource image is only stored
        /// in _img during that pass, so it appears from the next paint on.
        /// </summary>
        private void DrawImage(Graphics g)
        {
            if (this._messagetype == MessageType.Receive)
            {
                Rectangle destRect = new Rectangle(0, 0, this._imagewidth, this._imagewidth);

                if (this._img == null)
                {
                    this._img = solnotra.Properties.Resources.img1;
                }
                else
                {
                    g.DrawImage(this._img, destRect);
                }
            }
            else
            {
                Rectangle destRect = new Rectangle(Width - this._imagewidth, 0, this._imagewidth, this._imagewidth);

                if (this._img == null)
                {
                    this._img = solnotra.Properties.Resources.img1;
                }
                else
                {
                    g.DrawImage(this._img, destRect);
                }
            }
        }

        /// <summary>
        /// Returns the rows that fit the bubble. It writes the control width, row count, control
        /// height and line height into the ref arguments, and also updates TextWidth, which the
        /// wrapping loop compares against. Every measurement uses a new 10-point 微软雅黑 font.
        /// </summary>
        public string[] GetSubString(Graphics g, string MessageContent, ref int controlwidth, ref int rows, ref int controlHeight, ref int OneLineHeight)
        {
            string[] substring = null;

            SizeF sf1 = g.MeasureString(MessageContent, new Font("微软雅黑", 10));

            // OneLineHeight is taken from this first measurement. For an empty string it stays 0,
            // even though the fallback below re-measures one character for the height used
            // afterwards.
            OneLineHeight = Convert.ToInt32(sf1.Height);

            if (sf1.Height == 0)
            {
                sf1 = g.MeasureString("我", new Font("微软雅黑", 10));
            }

            // Example with defaults (max width 300, startpos 51, margins 12): a text 100 wide and
            // 21 high fits because 100 < 225. The height becomes max(21 + 16, 38) = 38 and the
            // width 100 + 51 + 24 = 175.
            if (sf1.Width < (this._maxcontrolwidth - startpos - 2 * ContentMargin))
            {
                int added = Convert.ToInt32(sf1.Height + 2 * topstartmargin);
                if (added < this._imagewidth)
                {
                    controlHeight = this._imagewidth ;
                }
                else
                {
                    controlHeight = added;
                }

                controlwidth = Convert.ToInt32(sf1.Width + startpos + 2 * ContentMargin);
                rows = 1;
                substring = new string[1];
                substring[0] = MessageContent;

                this.TextWidth = controlwidth - startpos - 2 * ContentMargin;

            }
            else
            {
                controlwidth = _maxcontrolwidth;

                sf1 = g.MeasureString("好", new Font("微软雅黑", 10));
                this.TextWidth = controlwidth - startpos - 2 * ContentMargin;

                // Starting row length in characters, derived from the width of one wide character.
                // Example: a character width of 16 with max width 300 gives Convert.ToInt32(18.75)
                // - 10 = 19 - 10 = 9. Zero is raised to 1 so the loop always advances.
                int MaxCountPerRow = Convert.ToInt32(this._maxcontrolwidth / sf1.Width) - 10;//每行的字符数前面减10是为了留点余量
                if (MaxCountPerRow == 0)
                {
                    MaxCountPerRow = 1;
                }
                // Room for the expected rows plus two: with 9 per row, 40 characters give 40 / 9 +
                // 2 = 6 slots. The checks below return early when rows would run past the array,
                // and controlHeight then keeps the value passed in.
                substring = new string[Convert.ToInt32(MessageContent.Length / MaxCountPerRow) + 2];
                int count = 0;
                string NewLine = string.Empty;
                rows = 0;

                string temp = MessageContent;

                while (temp.Length > 0)
                {
                    // Each row starts at MaxCountPerRow characters, or at the rest of the text,
                    // and grows by one character while its measured width stays below TextWidth.
                    int CurrLen = temp.Length > MaxCountPerRow ? MaxCountPerRow : temp.Length;

                    while (true)
                    {
                        NewLine = temp.Substring(0, CurrLen);
                        sf1 = g.MeasureString(NewLine, new Font("微软雅黑", 10));
                        // The rest of the text is reached, so it becomes the last row. Any
                        // exception while storing it is ignored, and the inner loop still ends.
                        if (CurrLen == temp.Length)
                        {
                            try
                            {
                                if (rows >= substring.Length)
                                    return substring;
                                substring[rows] = NewLine;
                                rows++;
                                temp = temp.Remove(0, CurrLen);
                            }
                            catch { }
                            break;
                        }
                        else if (sf1.Width < this.TextWidth)
                        {
                            CurrLen++;
                        }
                        else
                        {
                            break;
                        }
                    }

                    if (temp.Length == 0)
                    {
                        break;
                    }

                    // On overflow the last added character is dropped, unless the width equals
                    // TextWidth exactly. Example: TextWidth 225 and characters measuring 16 each:
                    // 14 characters give 224 and grow to 15 at 240, so the row keeps 14.
                    if (sf1.Width == this.TextWidth)
                    {// 刚好一行
                        substring[rows] = NewLine;
                        rows++;
                        temp = temp.Remove(0, CurrLen);
                    }
                    else
                    {
                        // If the starting length is already too wide, the row is still only one
                        // character shorter than that start.
                        temp = temp.Remove(0, CurrLen - 1);
                        if (rows >= substring.Length)
                            return substring;
                        substring[rows] = NewLine.Substring(0, CurrLen - 1);
                        rows++;
                        count += (CurrLen - 1);
                    }
                }
                // Uses the height of the last measured row times the row count, plus 8 at top and
                // 8 at bottom.
                controlHeight = Convert.ToInt32(sf1.Height * rows + topstartmargin * 2);
            }
            return substring;
        }

        /// <summary>
        /// 绘制内容
        /// </summary>
        private void DrawMessageContent(Graphics g)
        {
            // Rows are drawn at x TextStartPos, PerLineHeight apart, starting at y topstartmargin.
            // Sent text uses ColorSendContent and received text uses the control's ForeColor.
            int i = this.TotalRows;

            Color contColor = this.ColorReceiveContent;

            if (this._messagetype == MessageType.Send)
                contColor = this.ColorSendContent;

            if (this.MType == MessageType.Send)
            {
                for (int j = 0; j < i; j++)
                {
                    if (!string.IsNullOrEmpty(substring[j]))
                    {
                        g.DrawString(substring[j], this.ContentFont, new SolidBrush(contColor), TextStartPos, topstartmargin + j * PerLineHeight);
                    }
                 }
            }
            else
            {
                for (int j = 0; j < i; j++)
                {
                    if (!string.IsNullOrEmpty(substring[j]))
                    {
                        g.DrawString(substring[j], this.ContentFont,new SolidBrush(this.ForeColor), TextStartPos, topstartmargin + j * PerLineHeight);
                    }
                }
            }
        }

        #region "重载函数"

        #region "释放控件"

        protected override void Dispose(bool disposing)
        {
            // components is created only by InitializeComponent. When it is null, only the base
            // control is disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion "释放控件"
        #endregion "重载函数"

        #region " 组件设计器生成的代码 "

        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion " 组件设计器生成的代码 "

        private System.ComponentModel.IContainer components;
    }




}
