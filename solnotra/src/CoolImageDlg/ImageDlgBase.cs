/*
 * A borderless form whose whole background is one image stretched to the window size. Assigning
 * DlgBgImg stores the image, makes it the background and repaints.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CoolImageDlg
{
    /// <summary>
    /// 以图片为外观的无边框窗口：DlgBgImg 拉伸铺满窗口作为背景，控件画在它上面。
    /// </summary>
    public class ImageDlgBase : Form
    {
        private Image dlgBgImg;

        public ImageDlgBase()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.BackgroundImageLayout = ImageLayout.Stretch;
        }

        /// <summary>
        /// 窗口的背景图片
        /// </summary>
        public Image DlgBgImg
        {
            get { return dlgBgImg; }
            set
            {
                dlgBgImg = value;
                this.BackgroundImage = value;
                // Invalidate makes the new image appear at once instead of waiting for some other
                // repaint.
                this.Invalidate();
            }
        }
    }
}
