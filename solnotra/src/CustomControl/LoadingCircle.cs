/*
 * A busy indicator that draws NumberSpoke rounded lines between two radii around the control's
 * centre. A WinForms timer runs only while Active is true; each tick advances progress by one and
 * repaints. OnPaint rotates the pattern by that step and fades the spokes, so one end of the ring
 * is bright and the other faint. Shape properties repaint at once, and StylePreset sets all four
 * shape values together through SetShape. Nothing is drawn while the control is inactive.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace solnotra.CustomControl
{
    /// <summary>
    /// 加载中的转圈控件：NumberSpoke 根辐条围成一圈，Active 为 true 时每 RotationSpeed 毫秒
    /// 亮色前进一格，其余辐条渐淡。
    /// </summary>
    public class LoadingCircle : Control
    {
        public enum StylePresets
        {
            MacOSX,
            IE7,
            Custom
        }

        private Timer timer;
        private bool active = false;
        private int progress = 0;
        private int numberSpoke = 12;
        private int spokeThickness = 2;
        private int innerCircleRadius = 5;
        private int outerCircleRadius = 11;
        private Color color = Color.DarkGray;
        private StylePresets stylePreset = StylePresets.Custom;

        public LoadingCircle()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            timer = new Timer();
            // This 80 ms default is the RotationSpeed until it is changed.
            timer.Interval = 80;
            timer.Tick += delegate
            {
                // Progress wraps to 0 at numberSpoke, so with 12 spokes it cycles 0 to 11.
                // Math.Max keeps the modulus at 1 or more.
                progress = (progress + 1) % Math.Max(numberSpoke, 1);
                Invalidate();
            };
        }

        [DefaultValue(false)]
        public bool Active
        {
            get { return active; }
            set
            {
                active = value;
                // Starting and stopping the timer follows Active directly. Inactive controls
                // therefore use no ticks.
                timer.Enabled = value;
                Invalidate();
            }
        }

        public Color Color
        {
            get { return color; }
            set { color = value; Invalidate(); }
        }

        public int NumberSpoke
        {
            get { return numberSpoke; }
            // At least one spoke is kept, which keeps the divisions in OnPaint away from zero.
            set { numberSpoke = Math.Max(value, 1); Invalidate(); }
        }

        public int SpokeThickness
        {
            get { return spokeThickness; }
            set { spokeThickness = Math.Max(value, 1); Invalidate(); }
        }

        public int InnerCircleRadius
        {
            get { return innerCircleRadius; }
            // The radii are not clamped. An inner radius larger than the outer one just draws the
            // spokes from the outside in.
            set { innerCircleRadius = value; Invalidate(); }
        }

        public int OuterCircleRadius
        {
            get { return outerCircleRadius; }
            set { outerCircleRadius = value; Invalidate(); }
        }

        /// <summary>
        /// 每前进一格的毫秒数。
        /// </summary>
        public int RotationSpeed
        {
            get { return timer.Interval; }
            // Timer intervals must be positive, so values below 1 become 1.
            set { timer.Interval = Math.Max(value, 1); }
        }

        /// <summary>
        /// 预设样式：一次设定辐条数、粗细和内外半径。
        /// </summary>
        public StylePresets StylePreset
        {
            get { return stylePreset; }
            set
            {
                stylePreset = value;
                // Custom stores the enum value only and keeps whatever shape is current.
                switch (value)
                {
                    case StylePresets.MacOSX:
                        SetShape(12, 2, 5, 11);
                        break;
                    case StylePresets.IE7:
                        SetShape(24, 4, 7, 9);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the fields directly, without the clamps the public setters apply.
        /// </summary>
        private void SetShape(int spokes, int thickness, int inner, int outer)
        {
            numberSpoke = spokes;
            spokeThickness = thickness;
            innerCircleRadius = inner;
            outerCircleRadius = outer;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The background is still painted by the base class, so an inactive control shows up
            // blank.
            if (!active)
            {
                return;
            }
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            PointF center = new PointF(Width / 2f, Height / 2f);
            for (int i = 0; i < numberSpoke; i++)
            {
                // Spoke i goes to slot (progress + i) mod n, so the whole pattern shifts one slot
                // per tick, which is 30 degrees with 12 spokes. Angle 0 points right, and because
                // screen y grows downward, increasing angles run clockwise.
                double angle = 2 * Math.PI * ((progress + i) % numberSpoke) / numberSpoke;
                // Alpha rises from 40 for i = 0 to 255 for the last spoke, using integer division.
                // With 12 spokes, i = 6 gives 40 + 1290 / 11 = 157. A single spoke gets 40.
                int alpha = 40 + 215 * i / Math.Max(numberSpoke - 1, 1);
                using (Pen pen = new Pen(Color.FromArgb(alpha, color), spokeThickness))
                {
                    pen.StartCap = LineCap.Round;
                    pen.EndCap = LineCap.Round;
                    g.DrawLine(pen,
                        center.X + (float)(innerCircleRadius * Math.Cos(angle)), center.Y + (float)(innerCircleRadius * Math.Sin(angle)),
                        center.X + (float)(outerCircleRadius * Math.Cos(angle)), center.Y + (float)(outerCircleRadius * Math.Sin(angle)));
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer belongs to this control and is released together with it.
                timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
