// Plain stand-in for AForge.NET's video player control (a camera view; AForge is not served): a
// WinForms control that starts and stops its video source and shows no frame, as the source
// stand-in in DirectShow.cs delivers none.
using System.Drawing;
using System.Windows.Forms;
using AForge.Video;

namespace AForge.Controls
{
    public class VideoSourcePlayer : Control
    {
        public IVideoSource VideoSource { get; set; }

        public Color BorderColor { get; set; }

        public bool IsMirrored { get; set; }

        public bool IsRunning
        {
            get { return VideoSource != null && VideoSource.IsRunning; }
        }

        public void Start()
        {
            if (VideoSource != null)
            {
                VideoSource.Start();
            }
        }

        public void SignalToStop()
        {
            if (VideoSource != null)
            {
                VideoSource.SignalToStop();
            }
        }

        public void WaitForStop()
        {
            if (VideoSource != null)
            {
                VideoSource.WaitForStop();
            }
        }

        public Bitmap GetCurrentVideoFrame()
        {
            return null;
        }
    }
}
