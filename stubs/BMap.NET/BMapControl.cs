// Stand-in for BMap.NET's map control (the BMap.NET map renderer is not served, and no map tiles
// can be had here): a plain control that draws a grid as the map ground, a marker in the middle
// for the point it is given, and the point's name and coordinates beside the marker.
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace BMap.NET.WindowsForm
{
    public class BMapControl : Control
    {
        private LatLngPoint center = new LatLngPoint(0.0, 0.0);
        private string pointName = "";

        public BMapControl()
        {
            DoubleBuffered = true;
            BackColor = Color.FromArgb(242, 239, 233);
        }

        public LoadMapMode LoadMode { get; set; }

        public MapMode Mode { get; set; }

        public int Zoom { get; set; }

        /// <summary>Centres the map on point and marks it with name.</summary>
        public void Set(LatLngPoint point, string name)
        {
            center = point;
            pointName = name ?? "";
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            using (Pen grid = new Pen(Color.FromArgb(220, 215, 205)))
            {
                for (int x = 0; x < Width; x += 64)
                    g.DrawLine(grid, x, 0, x, Height);
                for (int y = 0; y < Height; y += 64)
                    g.DrawLine(grid, 0, y, Width, y);
            }
            int cx = Width / 2;
            int cy = Height / 2;
            using (Brush marker = new SolidBrush(Color.FromArgb(230, 60, 50)))
            {
                g.FillEllipse(marker, cx - 8, cy - 24, 16, 16);
                g.FillPolygon(marker, new[] { new Point(cx - 6, cy - 12), new Point(cx + 6, cy - 12), new Point(cx, cy) });
            }
            string coords = center.Lat.ToString("0.######", CultureInfo.InvariantCulture) + ", "
                + center.Lng.ToString("0.######", CultureInfo.InvariantCulture) + "  (zoom " + Zoom + ")";
            g.DrawString(pointName, Font, Brushes.Black, cx + 12, cy - 30);
            g.DrawString(coords, Font, Brushes.DimGray, cx + 12, cy - 12);
        }
    }
}
