/*
 * Toolbar icon buttons that can carry a drop-up menu. The base class draws everything itself: a
 * light grey fill while the pointer is over it, then either the Image or, when there is none, a
 * centred glyph from IconText, then a small triangle at the bottom right when Showfuhao is on and
 * the menu has items. A left mouse-up in the lower-right corner opens the menu below the button,
 * and any other left mouse-up calls OnIconClick. Each subclass fills the protected menu in its
 * constructor, overrides IconText and OnIconClick, and raises its own ClickDropUp event with its
 * own argument type.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace solnotra.CustomControl
{
    /// <summary>
    /// 聊天工具栏上带小三角的图标按钮（截图、发送文件、远程协助共用）：点图标执行默认动作，
    /// Showfuhao 为 true 时右下角画小三角，点三角弹出选项菜单。
    /// </summary>
    public class DropUpButton : Control
    {
        /// <summary>
        /// Shared with the subclasses. While it is empty, no triangle is drawn and every click goes
        /// to OnIconClick.
        /// </summary>
        protected ContextMenuStrip menu = new ContextMenuStrip();
        private bool mouseOn = false;
        private bool showfuhao = true;

        public DropUpButton()
        {
            // These styles make OnPaint draw the whole surface through a double buffer.
            // ResizeRedraw repaints fully on resize because every shape depends on Width and
            // Height.
            SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
            Cursor = Cursors.Hand;
        }

        /// <summary>
        /// 是否显示右下角的小三角（选项菜单）。
        /// </summary>
        public bool Showfuhao
        {
            get { return showfuhao; }
            set { showfuhao = value; Invalidate(); }
        }

        /// <summary>
        /// 图标；没有时画 IconText。
        /// </summary>
        public Image Image { get; set; }

        protected virtual string IconText
        {
            get { return ""; }
        }

        /// <summary>
        /// An 8 by 6 box inset 1 px from the right and bottom edges. On a 24 by 24 button it spans
        /// x 15 to 23 and y 17 to 23.
        /// </summary>
        private Rectangle ArrowRect
        {
            get { return new Rectangle(Width - 9, Height - 7, 8, 6); }
        }

        protected virtual void OnIconClick()
        {
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            mouseOn = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            mouseOn = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Right clicks, and any click while the button is disabled, stop here after the base
            // handling.
            if (e.Button != MouseButtons.Left || !Enabled)
            {
                return;
            }
            // The hit zone is larger than the drawn triangle: it is the right 12 px of the lower
            // half. On a 24 by 24 button that is x 12 to 24 and y 12 to 24. The menu opens at the
            // button's bottom-left corner.
            if (showfuhao && menu.Items.Count > 0 && new Rectangle(Width - 12, Height / 2, 12, Height / 2).Contains(e.Location))
            {
                menu.Show(this, new Point(0, Height));
            }
            else
            {
                OnIconClick();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            if (mouseOn)
            {
                using (SolidBrush sb = new SolidBrush(Color.FromArgb(0xee, 0xee, 0xee)))
                {
                    g.FillRectangle(sb, ClientRectangle);
                }
            }
            // One colour serves both the glyph and the triangle, and it turns light grey when the
            // button is disabled.
            Color fore = Enabled ? Color.FromArgb(0x55, 0x55, 0x55) : Color.LightGray;
            if (Image != null)
            {
                // The image is inset 2 px at the top-left and drawn 6 px smaller, which leaves 4
                // px free on the right and bottom. On a 24 px button it covers 2 to 20.
                g.DrawImage(Image, new Rectangle(2, 2, Width - 6, Height - 6));
            }
            else
            {
                using (SolidBrush sb = new SolidBrush(fore))
                using (Font f = new Font("微软雅黑", Math.Max(6f, Height / 2.6f), GraphicsUnit.Pixel))
                {
                    SizeF s = g.MeasureString(IconText, f);
                    // The measured text size centres the glyph both ways.
                    g.DrawString(IconText, f, sb, (Width - s.Width) / 2, (Height - s.Height) / 2);
                }
            }
            if (showfuhao && menu.Items.Count > 0)
            {
                Rectangle r = ArrowRect;
                using (SolidBrush sb = new SolidBrush(fore))
                {
                    g.FillPolygon(sb, new Point[] { new Point(r.Left, r.Top), new Point(r.Right, r.Top), new Point(r.Left + r.Width / 2, r.Bottom) });
                }
            }
        }
    }

    /// <summary>
    /// 截图按钮：点图标开始截图（带上“截图时隐藏当前窗口”的选择），菜单里改这个选择。
    /// </summary>
    public class ScreenShotControl : DropUpButton
    {
        public enum ScreenType
        {
            Select,
            ChangeItem
        }

        /// <summary>
        /// Carries which action happened plus the current hide-window choice.
        /// </summary>
        public class ClickScreentArgs : EventArgs
        {
            public ScreenType clicktype;
            /// <summary>
            /// 截图时是否隐藏当前窗口。
            /// </summary>
            public bool control;

            public ClickScreentArgs(ScreenType type, bool hide)
            {
                this.clicktype = type;
                this.control = hide;
            }
        }

        public delegate void ClickEventHandler(object sender, ClickScreentArgs e);
        public event ClickEventHandler ClickDropUp;

        private ToolStripMenuItem hideItem = new ToolStripMenuItem("截图时隐藏当前窗口");

        public ScreenShotControl()
        {
            // The item flips its own check mark in this handler and reports the new state as
            // ChangeItem.
            hideItem.Click += delegate
            {
                hideItem.Checked = !hideItem.Checked;
                if (ClickDropUp != null)
                {
                    ClickDropUp(this, new ClickScreentArgs(ScreenType.ChangeItem, hideItem.Checked));
                }
            };
            menu.Items.Add(hideItem);
        }

        /// <summary>
        /// 截图时是否隐藏当前窗口（菜单里的勾选）。
        /// </summary>
        public bool HideWindow
        {
            get { return hideItem.Checked; }
            // Setting this from code changes only the check mark and raises no event.
            set { hideItem.Checked = value; }
        }

        protected override string IconText
        {
            get { return "✂"; }
        }

        /// <summary>
        /// A plain icon click starts a capture as Select and passes the current hide choice.
        /// </summary>
        protected override void OnIconClick()
        {
            if (ClickDropUp != null)
            {
                ClickDropUp(this, new ClickScreentArgs(ScreenType.Select, hideItem.Checked));
            }
        }
    }

    /// <summary>
    /// 发送文件按钮：点图标发送文件，菜单里可选发送文件或文件夹。
    /// </summary>
    public class SendFileControl : DropUpButton
    {
        public class ClickSendFileArgs : EventArgs
        {
            /// <summary>
            /// true 发送文件，false 发送文件夹。
            /// </summary>
            public bool isFile;

            public ClickSendFileArgs(bool isFile1)
            {
                this.isFile = isFile1;
            }
        }

        public delegate void ClickEventHandler(object sender, ClickSendFileArgs e);
        public event ClickEventHandler ClickDropUp;

        public SendFileControl()
        {
            menu.Items.Add("发送文件", null, delegate { Raise(true); });
            menu.Items.Add("发送文件夹", null, delegate { Raise(false); });
        }

        protected override string IconText
        {
            get { return "📁"; }
        }

        private void Raise(bool isFile)
        {
            if (ClickDropUp != null)
            {
                ClickDropUp(this, new ClickSendFileArgs(isFile));
            }
        }

        /// <summary>
        /// An icon click behaves like the first menu item and sends a file (isFile true).
        /// </summary>
        protected override void OnIconClick()
        {
            Raise(true);
        }
    }

    /// <summary>
    /// 远程协助按钮：点图标请求控制对方电脑（true），菜单里也可邀请对方控制自己（false）。
    /// </summary>
    public class RemoteDeskControl : DropUpButton
    {
        public delegate void ClickEventHandler(object sender, bool control);
        public event ClickEventHandler ClickDropUp;

        public RemoteDeskControl()
        {
            menu.Items.Add("请求控制对方电脑", null, delegate { Raise(true); });
            menu.Items.Add("邀请对方控制我的电脑", null, delegate { Raise(false); });
        }

        protected override string IconText
        {
            get { return "🖥"; }
        }

        private void Raise(bool control)
        {
            if (ClickDropUp != null)
            {
                ClickDropUp(this, control);
            }
        }

        /// <summary>
        /// An icon click behaves like the first menu item: a request to control the other computer.
        /// </summary>
        protected override void OnIconClick()
        {
            Raise(true);
        }
    }
}
