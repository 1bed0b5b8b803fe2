// Plain stand-in for AForge.NET's video source (a camera; AForge is not served).
namespace AForge.Video
{
    public interface IVideoSource
    {
        bool IsRunning { get; }

        void Start();

        void SignalToStop();

        void WaitForStop();
    }
}
