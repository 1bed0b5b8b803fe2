/*
 * Captures the whole virtual desktop into a bitmap and shows it full-screen, with a dark shade
 * over everything outside the current selection. A left-drag that starts outside the selection
 * makes a new rectangle, rebuilt on each mouse move from the start point; releasing the button
 * only stops it growing. Double-click or Enter crops the selection, hides the form and raises
 * ClickSend with JieTuFinish and the image. Esc or right-click hides the form and raises
 * ExitScreenCapture. The form is hidden, not closed, so calling Init again re-captures the screen
 * and clears the old selection for reuse.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace solnotra.ScreenCapture
{
    /// <summary>
    /// 截图窗口：铺满屏幕显示当前屏幕画面，按住左键拖出要截取的区域，双击或回车完成，Esc 或右键退出。
    /// 完成时以 JieTuFinish 把截到的图片交给 ClickSend 的接收者（由它弹出 SendPicture）。
    /// </summary>
    public class FrmCapture : Form
    {
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);
        public event ClickEventHandler ClickSend;

        /// <summary>
        /// 截图时是否把鼠标指针也画进画面
        /// </summary>
        public bool IsCaptureCursor;

        /// <summary>
        /// Owned by the form: replaced in Init and disposed in Dispose.
        /// </summary>
        private Bitmap screenImage;
        private Point startPoint;
        /// <summary>
        /// Empty means nothing is selected; OnPaint then shades the whole screen and draws no
        /// border.
        /// </summary>
        private Rectangle selectRect = Rectangle.Empty;
        private bool selecting;

        public FrmCapture()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            // Manual placement keeps the Bounds that Init sets instead of letting Windows position
            // the form.
            this.StartPosition = FormStartPosition.Manual;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            // Lets OnKeyDown see Esc and Enter no matter which control has focus.
            this.KeyPreview = true;
            this.Cursor = Cursors.Cross;
            // Avoids flicker from the Invalidate calls made on every mouse move while dragging.
            this.DoubleBuffered = true;
            // Runs before any caller can set IsCaptureCursor, so the first capture never includes
            // the pointer; the flag only affects later Init calls.
            Init();
        }

        /// <summary>
        /// 重新截取整个屏幕，清空上一次的选区
        /// </summary>
        public void Init()
        {
            // The virtual screen spans all monitors and its origin can be negative, for example
            // when a monitor sits left of the primary one, so everything below is offset by
            // bounds.X and bounds.Y.
            Rectangle bounds = SystemInformation.VirtualScreen;
            this.Bounds = bounds;
            if (screenImage != null)
            {
                // Frees the previous capture before it is replaced on reuse.
                screenImage.Dispose();
            }
            screenImage = new Bitmap(bounds.Width, bounds.Height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(screenImage))
            {
                // Bitmap pixel (0,0) is the top-left of the virtual screen, which matches client
                // (0,0) because the form's Bounds were set to the same rectangle.
                g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
                if (IsCaptureCursor && Cursor.Current != null)
                {
                    // Cursor.Position is in screen coordinates, so the bounds origin is subtracted
                    // to place the pointer in bitmap coordinates.
                    Cursor.Current.Draw(g, new Rectangle(Cursor.Position.X - bounds.X, Cursor.Position.Y - bounds.Y, Cursor.Current.Size.Width, Cursor.Current.Size.Height));
                }
            }
            selectRect = Rectangle.Empty;
            selecting = false;
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (screenImage == null)
            {
                return;
            }
            e.Graphics.DrawImage(screenImage, 0, 0);
            using (Brush shade = new SolidBrush(Color.FromArgb(100, 0, 0, 0)))
            using (Region outside = new Region(this.ClientRectangle))
            {
                // Excluding an empty rectangle excludes nothing, so before the first drag the
                // whole screen is dimmed.
                outside.Exclude(selectRect);
                e.Graphics.FillRegion(shade, outside);
            }
            if (selectRect.Width > 0 && selectRect.Height > 0)
            {
                using (Pen pen = new Pen(Color.FromArgb(0x1e, 0xc9, 0xd5), 2))
                {
                    e.Graphics.DrawRectangle(pen, selectRect);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // A left press inside the existing selection keeps it, so the first click of a
            // double-click inside the selection does not reset it before OnDoubleClick finishes
            // the capture.
            if (e.Button == MouseButtons.Left && !selectRect.Contains(e.Location))
            {
                selecting = true;
                startPoint = e.Location;
                // Starts at zero size, so a click without a drag leaves nothing to capture.
                selectRect = new Rectangle(e.Location, Size.Empty);
                this.Invalidate();
            }
            else if (e.Button == MouseButtons.Right)
            {
                ExitCapture();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (selecting)
            {
                // Min and max make dragging up or left still give a positive size: start (300,200)
                // and mouse (100,50) give X=100, Y=50, W=200, H=150.
                selectRect = Rectangle.FromLTRB(Math.Min(startPoint.X, e.X), Math.Min(startPoint.Y, e.Y), Math.Max(startPoint.X, e.X), Math.Max(startPoint.Y, e.Y));
                this.Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Only stops the rectangle from growing; the selection stays until the next press
            // outside it or the next Init.
            selecting = false;
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            FinishCapture();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Escape)
            {
                ExitCapture();
            }
            else if (e.KeyCode == Keys.Enter)
            {
                FinishCapture();
            }
        }

        /// <summary>
        /// 选区内的画面
        /// </summary>
        public Image GetSelectImage()
        {
            // Returning null makes FinishCapture ignore Enter or double-click when there is no
            // selection.
            if (screenImage == null || selectRect.Width <= 0 || selectRect.Height <= 0)
            {
                return null;
            }
            // Intersecting with the bitmap's own rectangle keeps Clone within range when the
            // pointer was dragged past an edge of the form. The result is a new bitmap owned by
            // the caller.
            return screenImage.Clone(Rectangle.Intersect(selectRect, new Rectangle(Point.Empty, screenImage.Size)), screenImage.PixelFormat);
        }

        private void FinishCapture()
        {
            Image img = GetSelectImage();
            if (img == null)
            {
                return;
            }
            // Hidden rather than closed, so the same instance can be shown again after Init.
            this.Hide();
            if (ClickSend != null)
            {
                ClickSend(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.JieTuFinish, "", img));
            }
        }

        private void ExitCapture()
        {
            // Hides even when no handler is attached.
            this.Hide();
            if (ClickSend != null)
            {
                ClickSend(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.ExitScreenCapture, ""));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && screenImage != null)
            {
                screenImage.Dispose();
                screenImage = null;
            }
            base.Dispose(disposing);
        }
    }
}
