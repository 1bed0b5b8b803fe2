/*
 * Keeps the scroll offset and content height for a self-drawn control, clamps the offset, and
 * derives the track and slider rectangles from both. The owning control sets VirtualHeight after
 * each layout, which re-clamps Value. Its mouse handlers set IsMouseDown and MouseDownY, then call
 * MoveSliderFromLocation on every move; that call turns slider movement into content pixels and
 * invalidates the owner. Every rectangle is in control coordinates, so ReDrawScroll has to run
 * after the owner has removed its scroll translation.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace _CustomChatPanel
{
    /// <summary>
    /// 自绘列表控件的竖直滚动条：控件把内容按 -Value 平移绘制，记下内容总高度 VirtualHeight，
    /// 重置平移后调用 ReDrawScroll 画出滑道与滑块。
    /// </summary>
    public class ChatListVScroll
    {
        /// <summary>
        /// Every clamp and rectangle reads this control's current Width and Height, so a resize
        /// changes the results at the next call.
        /// </summary>
        private Control ctrl;
        private int m_nValue;
        private int virtualHeight;
        /// <summary>
        /// Width in pixels of the track strip along the right edge of the owner.
        /// </summary>
        private int scrollWidth = 8;

        /// <summary>
        /// Set by the owner when a press lands inside the slider and cleared on release; while set,
        /// the slider is painted in SliderDownColor.
        /// </summary>
        public bool IsMouseDown;
        public bool IsMouseOnSlider;
        public bool MouseEnter;
        /// <summary>
        /// Y of the last drag position. MoveSliderFromLocation moves by the distance from it and
        /// then overwrites it, so it must be set on mouse down before the first move.
        /// </summary>
        public int MouseDownY;

        public Color BackColor = Color.White;
        public Color ChannelColor = Color.Transparent;
        public Color SliderDefaultColor = Color.Gray;
        public Color SliderDownColor = Color.DarkGray;
        public Color SlideInColor = Color.DarkGray;

        public ChatListVScroll(Control c)
        {
            this.ctrl = c;
        }

        public Control Ctrl
        {
            get { return ctrl; }
        }

        /// <summary>
        /// 内容的总高度（未滚动时的坐标），改变后 Value 重新限制在范围内。
        /// </summary>
        public int VirtualHeight
        {
            get { return virtualHeight; }
            set
            {
                virtualHeight = value;
                // Writing the stored offset back through Value clamps it against the new height.
                // With a 400-high control, shrinking the content from 1000 to 500 pulls Value from
                // 600 down to 100.
                Value = m_nValue;
            }
        }

        /// <summary>
        /// 滚动的像素数，限制在 0 到 VirtualHeight - 控件高度 之间。
        /// </summary>
        public int Value
        {
            get { return m_nValue; }
            set
            {
                // When the content is shorter than the control, max is negative, so both checks
                // fire and the second one wins, leaving 0. With virtualHeight 1000 and Height 400,
                // max is 600: 750 becomes 600 and -5 becomes 0.
                int max = virtualHeight - ctrl.Height;
                if (value > max) value = max;
                if (value < 0) value = 0;
                m_nValue = value;
            }
        }

        /// <summary>
        /// 内容高于控件时才需要滚动条。
        /// </summary>
        public bool ShouldBeDraw
        {
            // Equal heights count as not scrollable, which also keeps range above zero in
            // SliderBounds.
            get { return virtualHeight > ctrl.Height; }
        }

        /// <summary>
        /// 滑道：控件右侧 scrollWidth 宽的一条。
        /// </summary>
        public Rectangle Bounds
        {
            get { return new Rectangle(ctrl.Width - scrollWidth, 0, scrollWidth, ctrl.Height); }
        }

        /// <summary>
        /// 滑块：高度按可见比例，位置按 Value 比例；最矮 10 像素。
        /// </summary>
        public Rectangle SliderBounds
        {
            get
            {
                if (!ShouldBeDraw)
                {
                    // Without scrolling, the slider fills the whole track.
                    return new Rectangle(ctrl.Width - scrollWidth, 0, scrollWidth, ctrl.Height);
                }
                // The slider height is Height squared over the content height, computed in long so
                // the product cannot overflow. Height 400 and content 1000 give 160; any result
                // below 10 is raised to 10.
                int h = Math.Max(10, (int)((long)ctrl.Height * ctrl.Height / virtualHeight));
                int range = virtualHeight - ctrl.Height;
                // The offset maps linearly onto the free part of the track. With h 160, that part
                // is 240 pixels, so Value 300 out of a range of 600 puts the slider top at y 120.
                int y = (int)((long)(ctrl.Height - h) * m_nValue / range);
                return new Rectangle(ctrl.Width - scrollWidth, y, scrollWidth, h);
            }
        }

        /// <summary>
        /// 拖动滑块：按上次记下的 MouseDownY 到 y 的位移移动，再记下 y。
        /// </summary>
        public void MoveSliderFromLocation(int y)
        {
            if (!ShouldBeDraw)
            {
                return;
            }
            Rectangle slider = SliderBounds;
            int track = ctrl.Height - slider.Height;
            if (track > 0)
            {
                // Scales the drag distance from track pixels to content pixels. Moving 24 pixels
                // on a 240-pixel track with a 600 range adds 60 to Value, and the setter then
                // clamps the result.
                Value = m_nValue + (int)((long)(y - MouseDownY) * (virtualHeight - ctrl.Height) / track);
            }
            // Recorded even when the track has no free space, so the next move measures from this
            // point.
            MouseDownY = y;
            ctrl.Invalidate();
        }

        /// <summary>
        /// 点在滑道上：让滑块中心移到 y。
        /// </summary>
        public void MoveSliderToLocation(int y)
        {
            if (!ShouldBeDraw)
            {
                return;
            }
            Rectangle slider = SliderBounds;
            int track = ctrl.Height - slider.Height;
            if (track > 0)
            {
                // Puts the slider centre at y. With y 200 and a slider 160 high, the slider top is
                // 120, which on a 240 track with a 600 range gives Value 300.
                Value = (int)((long)(y - slider.Height / 2) * (virtualHeight - ctrl.Height) / track);
            }
            ctrl.Invalidate();
        }

        /// <summary>
        /// 鼠标离开滑块：恢复默认颜色。
        /// </summary>
        public void ClearAllMouseOn()
        {
            if (IsMouseOnSlider)
            {
                IsMouseOnSlider = false;
                // Only the track strip is repainted, and only when the hover state actually
                // changes.
                ctrl.Invalidate(Bounds);
            }
        }

        /// <summary>
        /// 在控件坐标下画滑道和滑块；按下用 SliderDownColor，鼠标在上用 SlideInColor。
        /// </summary>
        public void ReDrawScroll(Graphics g)
        {
            if (!ShouldBeDraw)
            {
                return;
            }
            Rectangle bounds = Bounds;
            // A transparent channel colour skips the fill, so whatever the owner drew underneath
            // stays visible.
            if (ChannelColor != Color.Transparent)
            {
                using (SolidBrush sb = new SolidBrush(ChannelColor))
                {
                    g.FillRectangle(sb, bounds);
                }
            }
            Color c = SliderDefaultColor;
            if (IsMouseDown)
            {
                c = SliderDownColor;
            }
            else if (IsMouseOnSlider)
            {
                c = SlideInColor;
            }
            Rectangle slider = SliderBounds;
            // Narrows the slider by one pixel on each side, leaving a thin gap inside the track.
            slider.Inflate(-1, 0);
            // The caller's smoothing mode is saved and restored, so later drawing on the same
            // Graphics is not affected.
            SmoothingMode old = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (SolidBrush sb = new SolidBrush(c))
            {
                g.FillRectangle(sb, slider);
            }
            g.SmoothingMode = old;
        }
    }
}
