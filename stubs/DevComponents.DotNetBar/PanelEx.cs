// Stand-in for DevComponents DotNetBar's PanelEx: a WinForms Panel that paints its Style (back
// colour, single-line border on the chosen sides) and its Text, as the designer sets them.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class PanelEx : Panel
    {
        public PanelEx()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public Color CanvasColor { get; set; }
        public Color DisabledBackColor { get; set; }
        public ItemStyle Style { get; } = new ItemStyle();

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle r = ClientRectangle;
            // Only BackColor1's own Color is painted, flat; GradientAngle and ColorSchemePart are
            // ignored here, whereas DotNetBar's PanelEx draws gradients and takes colours from
            // scheme parts.
            if (!Style.BackColor1.Color.IsEmpty)
            {
                using (Brush b = new SolidBrush(Style.BackColor1.Color))
                    e.Graphics.FillRectangle(b, r);
            }
            // Any border type but SingleLine draws nothing in this stub; DotNetBar's PanelEx draws
            // its other border types too.
            if (Style.Border == eBorderType.SingleLine)
            {
                Color c = Style.BorderColor.Color.IsEmpty ? SystemColors.ControlDark : Style.BorderColor.Color;
                using (Pen p = new Pen(c))
                {
                    if ((Style.BorderSide & eBorderSide.Top) != 0) e.Graphics.DrawLine(p, r.Left, r.Top, r.Right - 1, r.Top);
                    if ((Style.BorderSide & eBorderSide.Bottom) != 0) e.Graphics.DrawLine(p, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
                    if ((Style.BorderSide & eBorderSide.Left) != 0) e.Graphics.DrawLine(p, r.Left, r.Top, r.Left, r.Bottom - 1);
                    if ((Style.BorderSide & eBorderSide.Right) != 0) e.Graphics.DrawLine(p, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
                }
            }
            if (!string.IsNullOrEmpty(Text))
            {
                Color fc = Style.ForeColor.Color.IsEmpty ? ForeColor : Style.ForeColor.Color;
                using (StringFormat sf = new StringFormat { Alignment = Style.Alignment, LineAlignment = StringAlignment.Center })
                using (Brush b = new SolidBrush(fc))
                    e.Graphics.DrawString(Text, Font, b, r, sf);
            }
        }
    }

    /// <summary>PanelEx's Style: keeps what the designer sets.</summary>
    public class ItemStyle
    {
        public StringAlignment Alignment { get; set; } = StringAlignment.Near;
        public ColorEx BackColor1 { get; } = new ColorEx();
        public ColorEx BorderColor { get; } = new ColorEx();
        public ColorEx ForeColor { get; } = new ColorEx();
        public eBorderType Border { get; set; }
        public eBorderSide BorderSide { get; set; } = eBorderSide.All;
        public int GradientAngle { get; set; }
    }

    /// <summary>A colour given directly or by a colour-scheme part.</summary>
    public class ColorEx
    {
        public Color Color { get; set; }
        public eColorSchemePart ColorSchemePart { get; set; }
    }
}
