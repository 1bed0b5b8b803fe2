// Plain stand-in for Windows Media Player's object model (WMPLib, a media player; not served):
// the play state, the play/stop controls and the volume setting of the player in AxWMPLib.cs.
namespace WMPLib
{
    public enum WMPPlayState
    {
        wmppsUndefined = 0,
        wmppsStopped = 1,
        wmppsPlaying = 3,
        wmppsMediaEnded = 8,
        wmppsReady = 10
    }

    public class WMPSettings
    {
        public int volume { get; set; }
    }

    public class WMPControls
    {
        private readonly AxWMPLib.AxWindowsMediaPlayer player;

        internal WMPControls(AxWMPLib.AxWindowsMediaPlayer player)
        {
            this.player = player;
        }

        /// <summary>
        /// There is no media output here: playing the URL ends at once.
        /// </summary>
        public void play()
        {
            player.playState = string.IsNullOrEmpty(player.URL) ? WMPPlayState.wmppsReady : WMPPlayState.wmppsMediaEnded;
        }

        public void stop()
        {
            player.playState = WMPPlayState.wmppsStopped;
        }
    }
}
