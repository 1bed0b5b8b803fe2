/*
 * Draws a button-like control entirely in OnPaint: a rounded rectangle filled with BaseColor, then
 * the Content text roughly centered on it in ForeColor. Setting BaseColor or Content invalidates
 * the control, so the next paint uses the new value. Two path builders produce the rounded shapes.
 * CreateRoundedRectanglePath serves the fill through FillRoundRectangle. GetRoundedRectPath is
 * used only by SetWindowRegion, which callers must invoke themselves to clip the control's window
 * to rounded corners.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace solnotra.CustomControl
{
    public partial class ButtonEx : Control
    {
        /// <summary>
        /// Corner radius in pixels for the painted fill; each corner arc sits in a square twice
        /// this size.
        /// </summary>
        private int cornerRadius = 4;

        private System.Drawing.Color basecolor = System.Drawing.Color.Red;

        private string content = "确定";

        /// <summary>
        /// DoubleBuffer with AllPaintingInWmPaint and UserPaint makes the control draw itself only
        /// through OnPaint, off screen, without a separate background erase. Turning Selectable off
        /// keeps it from taking focus when clicked.
        /// </summary>
        public ButtonEx()
        {
            this.InitializeComponent();
            this.SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.Selectable, false);
        }
        /// <summary>
        /// Clips the control to a rounded outline, so pixels outside the corners are neither drawn
        /// nor hit-tested. The region is built from the current Width and Height, so it has to be
        /// called again after a resize to keep matching.
        /// </summary>
        public void SetWindowRegion()
        {
            System.Drawing.Drawing2D.GraphicsPath FormPath;
            System.Drawing.Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
            FormPath = GetRoundedRectPath(rect, 10);
            this.Region = new System.Drawing.Region(FormPath);
        }
        private System.Drawing.Drawing2D.GraphicsPath GetRoundedRectPath(System.Drawing.Rectangle rect, int radius)
        {
            // The radius argument is used directly as the arc's bounding-box size, so the 10
            // passed by SetWindowRegion gives corner arcs whose box is 10 pixels across.
            int diameter = radius;
            System.Drawing.Rectangle arcRect = new System.Drawing.Rectangle(rect.Location, new System.Drawing.Size(diameter, diameter));
            // One arc box is moved to each corner in turn, clockwise from the top-left, and each
            // 90-degree arc continues from where the previous one ended. Consecutive arcs in one
            // figure are joined by straight edges.
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            // 左上角              
            path.AddArc(arcRect, 180, 90);
            // 右上角              
            arcRect.X = rect.Right - diameter;
            path.AddArc(arcRect, 270, 90);
            // 右下角              
            arcRect.Y = rect.Bottom - diameter;
            path.AddArc(arcRect, 0, 90);
            // 左下角              
            arcRect.X = rect.Left;
            path.AddArc(arcRect, 90, 90);

            // Closing the figure adds the left edge from the end of the bottom-left arc back to
            // the start of the first arc.
            path.CloseFigure();
            return path;
        }

        private void DrawBackColor(System.Drawing.Graphics g)
        {
            System.Drawing.SolidBrush sb = new System.Drawing.SolidBrush(basecolor);
            Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
            // Fills the whole client rectangle using cornerRadius, not the radius used by
            // SetWindowRegion.
            FillRoundRectangle(g, sb, rect, cornerRadius);
        }

        public Color BaseColor
        {
            get
            {
                return this.basecolor;
            }
            set
            {
                this.basecolor = value;
                // Invalidate schedules a repaint so the new fill color appears without any further
                // call.
                this.Invalidate();
            }
        }
        public string Content
        {
            get
            {
                return this.content;
            }
            set
            {
                this.content = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// The background is painted first so the text lands on top. The text's X and Y offsets are
        /// then computed from the measured string size.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            this.DrawBackColor(g);
            // Worked example: a Width of 100 and a text width of 60 give (100 - 60) / 2 + 2 = 22,
            // so the text starts 22 pixels in; the +2 shifts it slightly right of true center.
            int linewidth = (int)((this.Width - g.MeasureString(content, this.Font).Width) / 2) + 2;
            float zigfu = g.MeasureString(content, this.Font).Width;
            // If the text is wider than the control, the control is widened to the text width plus
            // one pixel and the text is drawn from the left edge.
            if (linewidth < 0)
            {
                this.Width = (int)g.MeasureString(content, this.Font).Width + 1; linewidth = 0;
            }
            // Vertical centering uses the same rule without the +2. A control shorter than the
            // text grows to the text height plus one pixel, and the text is drawn from the top.
            int lineheight = (int)((this.Height - g.MeasureString(content, this.Font).Height) / 2);
            if (lineheight < 0)
            {
                this.Height = (int)g.MeasureString(content, this.Font).Height + 1; lineheight = 0;
            }
            g.DrawString(content, this.Font, new System.Drawing.SolidBrush(this.ForeColor), linewidth, lineheight);//写字符串
        }

        /// <summary>
        /// The path exists only for this fill and is disposed by the using block as soon as
        /// FillPath returns.
        /// </summary>
        public static void FillRoundRectangle(System.Drawing.Graphics g, System.Drawing.Brush brush, System.Drawing.Rectangle rect, int cornerRadius)
        {
            using (System.Drawing.Drawing2D.GraphicsPath path = CreateRoundedRectanglePath(rect, cornerRadius))
            {
                g.FillPath(brush, path);
            }

        }
        /// <summary>
        /// Each corner arc uses a 2 × cornerRadius square. Worked example: for an 80×30 rect at
        /// (0,0) with radius 4, the arc boxes sit at (0,0), (72,0), (72,22) and (0,22), each 8×8.
        /// Straight lines connect the arcs along the four sides.
        /// </summary>
        internal static System.Drawing.Drawing2D.GraphicsPath CreateRoundedRectanglePath(System.Drawing.Rectangle rect, int cornerRadius)
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            // 左上角              
            path.AddArc(rect.X, rect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90);
            // 右上角              
            path.AddLine(rect.X + cornerRadius, rect.Y, rect.Right - cornerRadius * 2, rect.Y);
            path.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y, cornerRadius * 2, cornerRadius * 2, 270, 90);
            // 右下角             
            path.AddLine(rect.Right, rect.Y + cornerRadius * 2, rect.Right, rect.Y + rect.Height - cornerRadius * 2);
            path.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y + rect.Height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 0, 90);
            // 左下角              
            path.AddLine(rect.Right - cornerRadius * 2, rect.Bottom, rect.X + cornerRadius * 2, rect.Bottom);
            path.AddArc(rect.X, rect.Bottom - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 90, 90);
            path.AddLine(rect.X, rect.Bottom - cornerRadius * 2, rect.X, rect.Y + cornerRadius * 2);
            path.CloseFigure();
            return path;
        }
    }
}
