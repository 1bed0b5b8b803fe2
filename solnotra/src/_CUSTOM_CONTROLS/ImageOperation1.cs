/*
 * Rounds the corners of an image by drawing it onto a new bitmap of the same size. For each
 * requested corner it then paints, in a fixed color, the part of an r-by-r square that lies
 * outside a quarter circle. CreateRoundedCorner handles one corner and returns a fresh image.
 * CreateRoundedCorners chains it over all four corners and disposes every image it is given,
 * including the caller's own, so only the returned image stays usable.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace _CUSTOM_CONTROLS
{
    /// <summary>
    /// 图片圆角：把一个角上圆弧以外的部分涂成底色。ChatPanel 的 ImageOperation 与 ChatPanelImageOperation1
    /// 都以别名指向本类。
    /// </summary>
    public class ImageOperation1
    {
        public enum RoundRectanglePosition
        {
            TopLeft,
            TopRight,
            BottomLeft,
            BottomRight,
            /// <summary>
            /// BootomRight has the same value as BottomRight, so either name ends up in the default
            /// branch of the switch below.
            /// </summary>
            BootomRight = BottomRight
        }

        /// <summary>
        /// 返回新图：image 的 position 角按半径 radius 变圆，圆弧外涂 color；image 为空时返回 null。
        /// </summary>
        public static Image CreateRoundedCorner(Image image, RoundRectanglePosition position, int radius, Color color)
        {
            if (image == null)
            {
                return null;
            }
            // A radius of zero or less is raised to 1, so the corner box below is never empty.
            int r = System.Math.Max(radius, 1);
            Bitmap bmp = new Bitmap(image.Width, image.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.DrawImage(image, 0, 0, image.Width, image.Height);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                Rectangle corner;
                float start;
                // corner is the 2r-by-2r box of the full circle that touches the chosen corner,
                // and start is where its 90 degree arc begins, in degrees clockwise from the x
                // axis. For example, TopLeft with r = 10 gives the box (0,0,20,20) and an arc from
                // 180 to 270.
                switch (position)
                {
                    case RoundRectanglePosition.TopLeft:
                        corner = new Rectangle(0, 0, 2 * r, 2 * r);
                        start = 180;
                        break;
                    case RoundRectanglePosition.TopRight:
                        corner = new Rectangle(image.Width - 2 * r, 0, 2 * r, 2 * r);
                        start = 270;
                        break;
                    case RoundRectanglePosition.BottomLeft:
                        corner = new Rectangle(0, image.Height - 2 * r, 2 * r, 2 * r);
                        start = 90;
                        break;
                    // BottomRight and its alias land here, and so does any value that is not one
                    // of the named corners.
                    default:
                        corner = new Rectangle(image.Width - 2 * r, image.Height - 2 * r, 2 * r, 2 * r);
                        start = 0;
                        break;
                }
                // square is the r-by-r quarter of the corner box at the image corner. The left
                // corners (start 180 or 90) keep corner.X and the right ones move right by r; the
                // top corners (180 or 270) keep corner.Y and the bottom ones move down by r. For
                // example, TopRight on a 100-wide image with r = 10 gives corner (80,0,20,20) and
                // square (90,0,10,10).
                Rectangle square = new Rectangle(
                    start == 180 || start == 90 ? corner.X : corner.X + r,
                    start == 180 || start == 270 ? corner.Y : corner.Y + r, r, r);
                using (GraphicsPath path = new GraphicsPath())
                using (SolidBrush sb = new SolidBrush(color))
                {
                    path.AddRectangle(square);
                    using (GraphicsPath pie = new GraphicsPath())
                    {
                        pie.AddPie(corner, start, 90);
                        // The square minus the pie leaves only the small piece outside the arc,
                        // and filling it with color covers that piece. Pixels inside the arc keep
                        // the image.
                        Region region = new Region(path);
                        region.Exclude(pie);
                        g.FillRegion(sb, region);
                        region.Dispose();
                    }
                }
            }
            return bmp;
        }

        /// <summary>
        /// 返回新图：四个角依次（左上、右上、左下、右下）按 CreateRoundedCorner 变圆。每一步的输入图用后即释放，
        /// 故 image 须是调用方自有的图（如一份 Clone）；image 为空时返回 null。
        /// </summary>
        public static Image CreateRoundedCorners(Image image, int radius, Color color)
        {
            // Each pass takes the result of the previous one, so the four corners are applied one
            // after another on successive copies.
            foreach (RoundRectanglePosition position in new[] { RoundRectanglePosition.TopLeft, RoundRectanglePosition.TopRight, RoundRectanglePosition.BottomLeft, RoundRectanglePosition.BottomRight })
            {
                Image rounded = CreateRoundedCorner(image, position, radius, color);
                // Disposes the input of this pass, which on the first pass is the caller's image,
                // once its rounded copy exists. A null image stays null through every pass, so the
                // method returns null.
                image?.Dispose();
                image = rounded;
            }
            return image;
        }
    }
}
