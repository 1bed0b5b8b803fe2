// Plain stand-in for AForge.NET's DirectShow camera access (a device; AForge is not served). There
// is no DirectShow here, so the list of video input devices is empty and a capture device opened
// by moniker never runs or delivers a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using AForge.Video;

namespace AForge.Video.DirectShow
{
    public static class FilterCategory
    {
        public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11D0-BD3B-00A0C911CE86");
    }

    public class FilterInfo
    {
        public FilterInfo(string name, string monikerString)
        {
            Name = name;
            MonikerString = monikerString;
        }

        public string Name { get; private set; }

        public string MonikerString { get; private set; }
    }

    public class FilterInfoCollection : IEnumerable
    {
        private readonly List<FilterInfo> filters = new List<FilterInfo>();

        public FilterInfoCollection(Guid category)
        {
        }

        public int Count
        {
            get { return filters.Count; }
        }

        public FilterInfo this[int index]
        {
            get { return filters[index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return filters.GetEnumerator();
        }
    }

    public class VideoCaptureDevice : IVideoSource
    {
        public VideoCaptureDevice(string deviceMoniker)
        {
        }

        public bool IsRunning
        {
            get { return false; }
        }

        public void Start()
        {
        }

        public void SignalToStop()
        {
        }

        public void WaitForStop()
        {
        }
    }
}
