namespace solnotra
{
    /// <summary>Kind of message the N2N edge reports (N2NConnectMessageHandle).</summary>
    public enum N2NMessageType
    {
        Info,
        Connected,
        Disconnected
    }

    /// <summary>
    /// Stand-in for the N2N VPN edge (the edge program in ExeFilePath, with its TAP adapter): a
    /// device that can't be had here. It keeps the parameters it was opened with and its open
    /// state, and reports both through MessageHandle; no tunnel is made.
    /// </summary>
    public class N2NEdge
    {
        private static N2NEdge singleInstance = null;
        private bool isOpen = false;

        public static N2NEdge GetInstance()
        {
            if (singleInstance == null)
            {
                singleInstance = new N2NEdge();
            }
            return singleInstance;
        }

        public string ExeFilePath { get; set; } = "";
        public string Server { get; private set; } = "";
        public string Group { get; private set; } = "";
        public string Key { get; private set; } = "";
        public string EdgeIP { get; private set; } = "";
        public N2NConnectMessageHandle MessageHandle;

        /// <summary>Joins the VPN group on the server ("ip:port") with the edge address EdgeIP.</summary>
        public bool Open(string server, string group, string key, string edgeIP)
        {
            Server = server;
            Group = group;
            Key = key;
            EdgeIP = edgeIP;
            isOpen = true;
            MessageHandle?.Invoke(N2NMessageType.Connected, "edge " + edgeIP + " -> " + server + " (" + group + ")");
            return true;
        }

        public bool IsOpen()
        {
            return isOpen;
        }

        public void Close()
        {
            if (isOpen)
            {
                isOpen = false;
                MessageHandle?.Invoke(N2NMessageType.Disconnected, "edge " + EdgeIP + " closed");
            }
        }
    }
}
