/*
 * Event data pairing a ButtonStatus with an X/Y coordinate pair; the values are set once in the
 * constructor and only readable afterwards, so handlers cannot alter them.
 */
using System;
using System.Windows.Forms;

namespace solnotra.ScreenCapture
{
    public class MHookEventArgs:EventArgs
    {
        private ButtonStatus mButton;
        private int x;
        private int y;

        public ButtonStatus MButton
        {
            get
            {
                return mButton;
            }
        }
        public int X
        {
            get
            {
                return x;
            }
        }
        public int Y
        {
            get
            {
                return y;
            }
        }
        /// <summary>
        /// Arguments are stored without checks, so any int, negatives included, passes through as
        /// given.
        /// </summary>
        public MHookEventArgs(ButtonStatus btn, int cx, int cy)
        {
            this.mButton = btn;
            this.x = cx;
            this.y = cy;
        }
    }
}
