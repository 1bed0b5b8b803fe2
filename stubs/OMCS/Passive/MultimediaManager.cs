// Plain stand-in for OMCS's multimedia manager, the client of the remote-desktop service (OMCS and
// its server are not served). Initialize connects to the remote-desktop server at the address it is
// given (the client gives the configured server, Func.RemoteServerIP/RemoteServerPort); the server
// stand-in answers there with the socket RPC's frames (README), and IsUserOnline asks it whether the
// user has a live client. No desktop is shared, so the connection events are never raised.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using ESBasic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace OMCS.Passive
{
    public class MultimediaManager : IDisposable
    {
        private TcpClient client;
        private StreamReader reader;
        private StreamWriter writer;

        public event CbGeneric<IPEndPoint> ConnectionInterrupted;

        public event CbGeneric<IPEndPoint> ConnectionRebuildSucceed;

        public void Initialize(string userID, string password, string serverIP, int serverPort)
        {
            client = new TcpClient(serverIP, serverPort);
            reader = new StreamReader(client.GetStream(), new UTF8Encoding(false));
            writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true };
        }

        public bool IsUserOnline(string userID)
        {
            lock (this)
            {
                JObject request = new JObject { ["act"] = 4, ["method"] = "OMCS.IsUserOnline", ["tag"] = "IsUserOnline", ["uuid"] = "", ["body"] = new JObject { ["userID"] = userID }.ToString(Formatting.None) };
                writer.WriteLine(request.ToString(Formatting.None));
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    JObject frame = JObject.Parse(line);
                    if ((string)frame["kind"] == "ack" && (string)frame["tag"] == "IsUserOnline")
                    {
                        return (string)JObject.Parse((string)frame["body"])["params"]["online"] == "1";
                    }
                }
                return false;
            }
        }

        public void Dispose()
        {
            if (client != null)
            {
                client.Close();
                client = null;
            }
        }
    }
}
