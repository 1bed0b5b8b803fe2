// Plain stand-in for an Internet Explorer window driven through SHDocVw (a browser; not served).
// No page is loaded here: Navigate only records the address, the window is at once complete, and
// its document holds no elements. ShellWindows lists the windows made in this process until they quit.
using System.Collections;
using System.Collections.Generic;
using mshtml;

namespace SHDocVw
{
    public enum tagREADYSTATE
    {
        READYSTATE_UNINITIALIZED = 0,
        READYSTATE_COMPLETE = 4
    }

    public class InternetExplorer
    {
        internal static readonly List<InternetExplorer> Windows = new List<InternetExplorer>();

        public InternetExplorer()
        {
            LocationURL = "";
            FullName = "iexplore.exe";
            lock (Windows)
            {
                Windows.Add(this);
            }
        }

        public bool Visible { get; set; }

        public string LocationURL { get; private set; }

        public string FullName { get; private set; }

        public tagREADYSTATE ReadyState { get; private set; }

        public object Document { get; private set; }

        public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
        {
            LocationURL = URL;
            Document = new HTMLDocument();
            ReadyState = tagREADYSTATE.READYSTATE_COMPLETE;
        }

        public void Quit()
        {
            lock (Windows)
            {
                Windows.Remove(this);
            }
        }
    }

    public class ShellWindows : IEnumerable
    {
        public IEnumerator GetEnumerator()
        {
            lock (InternetExplorer.Windows)
            {
                return InternetExplorer.Windows.ToArray().GetEnumerator();
            }
        }
    }
}
