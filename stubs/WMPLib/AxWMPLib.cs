// Plain stand-in for the Windows Media Player ActiveX control (AxWMPLib, a media player; not
// served): a hidden-able WinForms control holding the URL, volume and play state.
using System.ComponentModel;
using System.Windows.Forms;
using WMPLib;

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : Control, ISupportInitialize
    {
        public AxWindowsMediaPlayer()
        {
            Ctlcontrols = new WMPControls(this);
            settings = new WMPSettings { volume = 50 };
        }

        public string URL { get; set; }

        public WMPControls Ctlcontrols { get; private set; }

        public WMPSettings settings { get; private set; }

        public WMPPlayState playState { get; internal set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
