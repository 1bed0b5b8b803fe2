/*
 * Implements a custom-drawn horizontal slider. A round thumb moves along a thin track that is red
 * left of the thumb and gray to its right. Creating or resizing the control recomputes the thumb's
 * pixel range. The TrackValue setter turns a value into a thumb position, and the mouse handlers
 * turn a thumb position back into a value. Mouse down on the thumb starts a drag and mouse move
 * updates the position and value; on mouse up, a press that barely moved makes the thumb jump to
 * the click point. Painting uses a path helper for rounded track ends and a disposable helper that
 * briefly changes the smoothing mode.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace LorneRex
    {
    /// <summary>
    /// Builds GraphicsPath shapes for rounded strips and the thumb. Each call returns a new path
    /// that the caller owns and must dispose.
    /// </summary>
    public static class GraphicsPathHelper
        {
        /// <summary>
        /// rectangle with rounded corners.
        /// </summary>
        /// <param name="rect">rectangle</param>
        /// <param name="radius">rounded corner radius</param>
        public static System.Drawing.Drawing2D.GraphicsPath CreatePath(Rectangle rect, int radius, RoundStyle style, bool correction)
            {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

            // With correction on, right and bottom coordinates become Right-1 and Bottom-1, the
            // last pixel inside rect, because Right and Bottom lie one pixel past it.
            int offset = correction ? 1 : 0;

            switch (style)
                {
                case RoundStyle.None:
                    path.AddRectangle(rect);
                    break;

                case RoundStyle.All:
                    // Each arc's bounding box is radius by radius, so the corner curve spans
                    // radius pixels. Arcs run clockwise from the top-left, and CloseFigure joins
                    // the last point back to the first.
                    path.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
                    path.AddArc(rect.Right - radius - offset, rect.Y, radius, radius, 270, 90);
                    path.AddArc(rect.Right - radius - offset, rect.Bottom - radius - offset, radius, radius, 0, 90);
                    path.AddArc(rect.X, rect.Bottom - radius - offset, radius, radius, 90, 90);
                    break;

                // One-sided styles mix arcs and lines. The path joins consecutive segments by
                // itself, so only the edges those joins leave out need an AddLine.
                case RoundStyle.Left:
                    path.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
                    path.AddLine(rect.Right - offset, rect.Y, rect.Right - offset, rect.Bottom - offset);
                    path.AddArc(rect.X, rect.Bottom - radius - offset, radius, radius, 90, 90);
                    break;

                case RoundStyle.Right:
                    path.AddArc(rect.Right - radius - offset, rect.Y, radius, radius, 270, 90);
                    path.AddArc(rect.Right - radius - offset, rect.Bottom - radius - offset, radius, radius, 0, 90);
                    path.AddLine(rect.X, rect.Bottom - offset, rect.X, rect.Y);
                    break;

                case RoundStyle.Top:
                    path.AddArc(rect.X, rect.Y, radius, radius, 180, 90);
                    path.AddArc(rect.Right - radius - offset, rect.Y, radius, radius, 270, 90);
                    path.AddLine(rect.Right - offset, rect.Bottom - offset, rect.X, rect.Bottom - offset);
                    break;

                case RoundStyle.Bottom:
                    path.AddArc(rect.Right - radius - offset, rect.Bottom - radius - offset, radius, radius, 0, 90);
                    path.AddArc(rect.X, rect.Bottom - radius - offset, radius, radius, 90, 90);
                    path.AddLine(rect.X, rect.Y, rect.Right - offset, rect.Y);
                    break;

                case RoundStyle.BottomLeft:
                    path.AddArc(rect.X, rect.Bottom - radius - offset, radius, radius, 90, 90);
                    path.AddLine(rect.X, rect.Y, rect.Right - offset, rect.Y);
                    path.AddLine(rect.Right - offset, rect.Y, rect.Right - offset, rect.Bottom - offset);
                    break;

                case RoundStyle.BottomRight:
                    path.AddArc(rect.Right - radius - offset, rect.Bottom - radius - offset, radius, radius, 0, 90);
                    path.AddLine(rect.X, rect.Bottom - offset, rect.X, rect.Y);
                    path.AddLine(rect.X, rect.Y, rect.Right - offset, rect.Y);
                    break;
                }

            path.CloseFigure();
            return path;
            }

        public static System.Drawing.Drawing2D.GraphicsPath CreateTrackBarThumbPath1(Rectangle rect)
            {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            PointF ptCenter = new PointF(rect.X + rect.Width / 2.0f, rect.Y + rect.Height / 2.0f);
            path.AddRectangle(rect);
            path.CloseFigure();
            return path;
            }

        public static System.Drawing.Drawing2D.GraphicsPath CreateTrackBarThumbPath(Rectangle rect)
            {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            // The circle's diameter is rect.Width, centred vertically in rect and raised 2 px. For
            // example, a 10×20 rect at Y=0 gives a circle at Y = 0 - 2 + 5 = 3.
            path.AddEllipse(rect.X, rect.Y - 2 + (rect.Height - rect.Width) / 2, rect.Width, rect.Width);
            return path;
            }
        }
    public class NORVOZOTrackBarE : Control
        {
        #region Field
        /// <summary>
        /// Subscribers get the control and a ValueStatus. The control raises this event only with
        /// ValueStatus.None, on left-button release.
        /// </summary>
        public delegate void ValueChange(NORVOZOTrackBarE NORVOZOTrack, ValueStatus AddorSub);

        public event ValueChange TrackValueChange;

        /// <summary>
        /// Values set by the mouse are MinValue plus a whole number of steps; TrackValue accepts
        /// any value in range.
        /// </summary>
        private int maxValue = 3600;
        private int minValue = 0;
        private int step = 1;
        private int trackValue;

        /// <summary>
        /// Thumb bounds in client coordinates. After InitialConrol places it, only its X changes.
        /// </summary>
        private Rectangle btnMoveBlock;
        private Size btnMoveBlockSize;

        private int blockLeftBorder; //移动块的移动范围，左边界值
        private int blockRightBorder; //移动块的移动范围，右边界值
        private int trackLineWidth; //滑竿线的长度

        /// <summary>
        /// isBlockDown marks an active drag. PosDown is the press point, used to tell a click from
        /// a drag. xx is the press X minus the thumb's left edge, so a drag keeps the pointer on
        /// the same spot of the thumb.
        /// </summary>
        private bool isBlockDown = false;
        private Point PosDown = new Point(0, 0);

        private int xx = 0;

        #endregion

        #region Properties

        /// <summary>
        /// MaxValue and MinValue are stored as given, with no order check, no re-clamp and no thumb
        /// move until the next resize or TrackValue set.
        /// </summary>
        public int MaxValue
            {
            get
                {
                return maxValue;
                }
            set
                {
                maxValue = value;
                }
            }

        public int MinValue
            {
            get
                {
                return minValue;
                }
            set
                {
                minValue = value;
                }
            }

        public int Step
            {
            get
                {
                return step;
                }
            set
                {
                step = value;
                }
            }

        public int TrackValue
            {
            get
                {
                return trackValue;
                }
            set
                {
                // Out-of-range values are clamped; for example, 5000 with MaxValue 3600 stores
                // 3600. The thumb is then moved, and no TrackValueChange is raised.
                if (value > maxValue)
                    {
                    trackValue = maxValue;
                    }
                else if (value < minValue)
                    {
                    trackValue = minValue;
                    }
                else
                    {
                    trackValue = value;
                    }

                TrackValueMove();
                }
            }

        /// <summary>
        /// OnPaint reads this size directly for the ellipse. The thumb rectangle, borders and line
        /// length pick it up only in InitialConrol.
        /// </summary>
        public Size MoveBlockSize
            {
            get
                {
                return btnMoveBlockSize;
                }
            set
                {
                btnMoveBlockSize = value;
                }
            }

        #endregion

        #region Method

        public NORVOZOTrackBarE()
            {
            // All painting in WM_PAINT plus double buffering and UserPaint keeps the owner-drawn
            // track from flickering. ResizeRedraw repaints the whole control on every resize.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.UserPaint, true);

            btnMoveBlockSize = new Size(8, 8);
            }

        protected override void OnMouseUp(MouseEventArgs e)
            {
            base.OnMouseUp(e);

            if (e.Button == MouseButtons.Left)
                {
                isBlockDown = false;
                // A release within 2 px horizontally of the press counts as a click: the thumb
                // jumps to the clamped click X and the value is recomputed. Otherwise the value
                // set while dragging stays. PosDown changes only on presses inside the thumb's hit
                // area.
                if (Math.Abs(e.X - PosDown.X) < 2)
                    {
                    int x = e.X;
                    if (x < blockLeftBorder)
                        {
                        x = blockLeftBorder;
                        }
                    if (x > blockRightBorder)
                        {
                        x = blockRightBorder;
                        }
                    btnMoveBlock.Location = new Point(x, btnMoveBlock.Location.Y);
                    // Uses the same pixel-to-value mapping as dragging. For example, range 0–100,
                    // step 7, a 140 px line and x=70 give 100/7 = 14 steps, 70*14/140 = 7, so the
                    // value is 49.
                    trackValue = minValue + (int)((x - blockLeftBorder) * ((maxValue - minValue) / step) / (double)trackLineWidth) * step;
                    Invalidate();
                    }
                // Fires on every left-button release, whether or not the press hit the thumb or
                // the value changed.
                if (TrackValueChange != null)
                    {
                    TrackValueChange(this, ValueStatus.None);
                    }
                }
            }

        protected override void OnMouseMove(MouseEventArgs e)
            {
            base.OnMouseMove(e);

            // The hit area spans x in (0, blockRightBorder], and y from half a thumb height above
            // the thumb's top down to its bottom.
            if (e.X > 0 && e.X <= blockRightBorder && (e.Y >= btnMoveBlock.Y - btnMoveBlock.Height / 2 && e.Y <= btnMoveBlock.Y + btnMoveBlock.Height))
                {
                Cursor = Cursors.Hand;
                }

            if (isBlockDown)
                {
                // Subtracting the grab offset stops the thumb from jumping under the pointer; the
                // result is then clamped to the track range.
                int x = e.X - xx;
                if (x < blockLeftBorder)
                    {
                    x = blockLeftBorder;
                    }
                if (x > blockRightBorder)
                    {
                    x = blockRightBorder;
                    }
                btnMoveBlock.Location = new Point(x, btnMoveBlock.Location.Y);
                // Converts the thumb's pixel offset back to a step count, truncated toward zero,
                // and then to a value counted from MinValue.
                // Example: x = 100 on a 200 px line over 3600 steps gives 1800. This writes the field
                // directly, so the TrackValue clamp is not applied.
                trackValue = minValue + (int)((x - blockLeftBorder) * ((maxValue - minValue) / step) / (double)trackLineWidth) * step;
                Invalidate();
                }
            }

        protected override void OnMouseDown(MouseEventArgs e)
            {
            base.OnMouseDown(e);

            if ((e.Button == MouseButtons.Left) && (e.X > 0 && e.X <= blockRightBorder && (e.Y >= btnMoveBlock.Y - btnMoveBlock.Height / 2 && e.Y <= btnMoveBlock.Y + btnMoveBlock.Height)))
                {
                PosDown = new Point(e.X, e.Y);
                xx = e.X - btnMoveBlock.X;
                isBlockDown = true;
                }
            }

        /// <summary>
        /// 设置按钮位置
        /// </summary>
        public void TrackValueMove()
            {
            // Multiplies the steps above MinValue by the pixels per step, and the cast truncates.
            // For example, value 900, range 0–3600, step 1 and a 200 px line give 900 * 200/3600 =
            // 50, so x = 50.
            double offsetPX = (trackValue - minValue) / (double)step * GetPointToStep(step);
            int x = (int)(blockLeftBorder + offsetPX);
            btnMoveBlock.Location = new Point(x, btnMoveBlock.Location.Y);
            Invalidate();
            }

        /// <summary>
        /// 每一个步长之间的像素值
        /// </summary>
        public double GetPointToStep(int stepNum)
            {
            // Line length divided by the whole steps in the range, where the step count uses
            // integer division (range 100, step 7 gives 14). A step of 0 throws
            // DivideByZeroException, and a step larger than the range makes the divisor 0.0, so
            // the result is infinity.
            return trackLineWidth / (((maxValue - minValue) / stepNum) * 1.0);
            }

        /// <summary>
        /// Borders and line length are computed only here, from the current size, at creation and
        /// on resize. MoveBlockSize must therefore be set before the control is created. This also
        /// clamps trackValue to [MinValue, MaxValue] and repositions the thumb.
        /// </summary>
        private void InitialConrol()
            {
            blockLeftBorder = 0;
            // The thumb starts at the left border, centred vertically; for example, Height 20 and
            // thumb height 8 give Y = 6.
            btnMoveBlock = new Rectangle(new Point(blockLeftBorder, (Height - btnMoveBlockSize.Height) / 2), btnMoveBlockSize);
            // Both the right border and the line length subtract the thumb width rounded down to
            // even. For example, Width 208 with an 8 px thumb gives 200, and a 9 px thumb also
            // subtracts 8.
            blockRightBorder = Width - (btnMoveBlock.Width / 2) * 2;
            trackLineWidth = Width - (btnMoveBlockSize.Width / 2) * 2;

            trackValue = Math.Max(minValue, Math.Min(maxValue, trackValue));
            TrackValueMove();
            }

        protected override void OnCreateControl()
            {
            base.OnCreateControl();

            InitialConrol();
            }

        protected override void OnSizeChanged(EventArgs e)
            {
            base.OnSizeChanged(e);

            // Before creation, OnCreateControl does the layout, so resizes during setup are
            // skipped here.
            if (Created)
                {
                InitialConrol();
                }
            }

        /// <summary>
        /// 绘制滑竿线
        /// </summary>
        /// <param name="e"></param>
        /// <param name="col"></param>
        protected virtual void OnRenderTrack(PaintEventArgs e, Color col)
            {
            Graphics g = e.Graphics;
            // The clip rectangle from OnPaint is the 1-px-high strip to draw. Inflating it by one
            // row each way makes it 3 px tall.
            Rectangle rect = e.ClipRectangle;
            float angle = 0.0f;

            //上下增加一个像素
            rect.Inflate(0, 1);

            // Turns on anti-aliasing until smg.Dispose restores the caller's mode.
            SmoothingModeGraphics smg = new SmoothingModeGraphics(g);
            // The left part is filled and outlined in col with a rounded left end. The gradient
            // has col at both ends, so the fill is uniform.
            using (System.Drawing.Drawing2D.GraphicsPath pathLeft = GraphicsPathHelper.CreatePath(rect, 4, RoundStyle.Left, true))
            using (System.Drawing.Drawing2D.LinearGradientBrush br = new LinearGradientBrush(rect, col, col, angle))
                {
                //path左边区域需要用笔刷进行填充(也就是上下有一个像素)              
                g.FillPath(br, pathLeft);

                //Draw border
                using (Pen borderPen = new Pen(col))
                    {
                    g.DrawPath(borderPen, pathLeft);
                    }
                }

            // The right part, the strip shrunk by 1 px on every side, gets only a rounded-right
            // outline.
            rect.Inflate(-1, -1);
            using (GraphicsPath pathRight = GraphicsPathHelper.CreatePath(rect, 4, RoundStyle.Right, true))
            using (Pen borderPen = new Pen(col))
                {
                //path右边区域仅需要绘制线条
                g.DrawPath(borderPen, pathRight);
                }

            smg.Dispose();
            }

        protected override void OnPaint(PaintEventArgs e)
            {
            base.OnPaint(e);

            // Height/2 is integer division, and the Rectangle casts truncate the 0.5 again. For
            // example, Height 21 puts the track on row 10.
            PointF pLF = new PointF(1, Height / 2 + 0.5f);
            PointF pRF = new PointF(Width - 1, Height / 2 + 0.5f);
            // The red part runs from x=1 to 2 px short of the thumb's right edge, so its end lies
            // under the thumb, which is drawn afterwards. It is skipped when the width is not
            // positive.
            Rectangle rc = new Rectangle((int)pLF.X, (int)pLF.Y, (int)(btnMoveBlock.X - pLF.X + btnMoveBlock.Width - 2f), 1);
            if (rc.Width > 0)
                {
                using (PaintEventArgs p = new PaintEventArgs(e.Graphics, rc))
                    {
                    OnRenderTrack(p, Color.Red);
                    }
                }

            //绘制移动块右边区域的线段
            rc = new Rectangle(btnMoveBlock.X + btnMoveBlock.Width - 2, (int)pLF.Y, (int)pRF.X - btnMoveBlock.X - 2, 1);
            // The gray part starts 2 px inside the thumb's right edge, so the seam is also hidden
            // under the thumb.
            if (rc.Width > 0)
                {
                using (PaintEventArgs p = new PaintEventArgs(e.Graphics, rc))
                    {
                    OnRenderTrack(p, Color.Gray);
                    }
                }

            //绘制移动块
            SolidBrush sb = new SolidBrush(Color.Red);
            // The thumb is drawn last so it covers both track ends. The anti-aliasing set here
            // stays on the Graphics after OnPaint.
            rc = new Rectangle(btnMoveBlock.X, btnMoveBlock.Y, btnMoveBlockSize.Width, btnMoveBlockSize.Height);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.FillEllipse(sb, rc);
            }
        #endregion 
        }
    public enum ValueStatus
        {
        Add = 0,
        Sub = 1,
        None = 2,
        }
    /// <summary>
    /// Changes a Graphics object's smoothing mode for a scope. The constructor saves the current
    /// mode and applies the new one, anti-aliasing by default, and Dispose restores it. Without
    /// Dispose the new mode stays for later drawing.
    /// </summary>
    public class SmoothingModeGraphics :
        IDisposable
        {
        private SmoothingMode _oldMode;
        private Graphics _graphics;
        public SmoothingModeGraphics(Graphics graphics)
            : this(graphics, SmoothingMode.AntiAlias)
            {

            }
        public SmoothingModeGraphics(Graphics graphics, SmoothingMode newMode)
            {
            _graphics = graphics;
            _oldMode = graphics.SmoothingMode;
            graphics.SmoothingMode = newMode;
            }
        public void Dispose()
            {
            _graphics.SmoothingMode = _oldMode;
            }
        }
    }
