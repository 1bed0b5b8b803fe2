/*
 * Lets an owner animate a multi-frame image through the System.Drawing ImageAnimator. The
 * constructor counts frames along the time dimension. Play registers FrameChanged with
 * ImageAnimator, and each callback advances the frame under a lock on the image and then raises
 * OnFrameChanged so the owner can repaint. Stop unregisters the callback. The playing flag keeps
 * Play and Stop from registering or unregistering twice, and Reset stops and rewinds to frame 0
 * under the same lock.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace _ChatPanel
{
    /// <summary>
    /// 动画图片（GIF）：Play 后每到一帧触发 OnFrameChanged，持有者在事件里重绘 Image。
    /// 只有一帧的图片 FrameCount 为 1，Play 不做事。
    /// </summary>
    public class AnimateImage
    {
        private Image image;
        /// <summary>
        /// Stays 1 for a null image or one with no time dimension, which makes Play a no-op.
        /// </summary>
        private int frameCount = 1;
        private bool playing = false;

        public event EventHandler<EventArgs> OnFrameChanged;

        public AnimateImage(Image img)
        {
            this.image = img;
            this.SizeImg = img == null ? Size.Empty : img.Size;
            if (img != null)
            {
                foreach (Guid g in img.FrameDimensionsList)
                {
                    if (g == FrameDimension.Time.Guid)
                    {
                        frameCount = img.GetFrameCount(FrameDimension.Time);
                    }
                }
            }
        }

        public Image Image
        {
            get { return image; }
        }

        public int FrameCount
        {
            get { return frameCount; }
        }

        public bool Playing
        {
            get { return playing; }
        }

        /// <summary>
        /// 绘制尺寸，初始为图片尺寸，持有者可改小。
        /// </summary>
        public Size SizeImg;

        public void Play()
        {
            if (playing || frameCount <= 1)
            {
                return;
            }
            playing = true;
            ImageAnimator.Animate(image, FrameChanged);
        }

        public void Stop()
        {
            if (!playing)
            {
                return;
            }
            playing = false;
            ImageAnimator.StopAnimate(image, FrameChanged);
        }

        /// <summary>
        /// 停止并回到第一帧。
        /// </summary>
        public void Reset()
        {
            Stop();
            if (frameCount > 1)
            {
                // The lock serializes the rewind with FrameChanged, which ImageAnimator calls on
                // its own thread.
                lock (image)
                {
                    image.SelectActiveFrame(FrameDimension.Time, 0);
                }
            }
        }

        private void FrameChanged(object sender, EventArgs e)
        {
            lock (image)
            {
                ImageAnimator.UpdateFrames(image);
            }
            if (OnFrameChanged != null)
            {
                OnFrameChanged(this, e);
            }
        }
    }
}
