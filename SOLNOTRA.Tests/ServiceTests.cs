using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using solnotra;
using Xunit;

namespace SOLNOTRA.Tests
{
    public class ServiceTests
    {
        // A one-connection server speaking the wire format of README.md: it greets, then answers
        // the first request with an ack carrying the request's tag and method, and hangs up.
        private static TcpListener StartServer(JObject[] received)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            new Thread(() =>
            {
                using (TcpClient c = listener.AcceptTcpClient())
                {
                    NetworkStream s = c.GetStream();
                    StreamWriter w = new StreamWriter(s, new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true };
                    StreamReader r = new StreamReader(s, Encoding.UTF8);
                    w.WriteLine("{\"kind\":\"connected\"}");
                    w.WriteLine("{\"kind\":\"authed\"}");
                    JObject req = JObject.Parse(r.ReadLine());
                    received[0] = req;
                    JObject ack = new JObject { ["kind"] = "ack", ["tag"] = req["tag"], ["body"] = "{\"state\":\"0\",\"info\":\"" + req["method"] + "\"}" };
                    w.WriteLine(ack.ToString(Newtonsoft.Json.Formatting.None));
                }
                listener.Stop();
            }) { IsBackground = true }.Start();
            return listener;
        }

        [Fact]
        public void RequestReplyReachesCallbackOfItsTag()
        {
            JObject[] received = new JObject[1];
            TcpListener listener = StartServer(received);
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            ManualResetEvent authed = new ManualResetEvent(false);
            ManualResetEvent replied = new ManualResetEvent(false);
            string gotTag = null, gotReply = null;
            Service.RegisterAckCallBackFun("OnAuthed", (t, m) => authed.Set());
            Service.RegisterAckCallBackFun("Other", (t, m) => gotTag = "wrong callback");
            Service.RegisterAckCallBackFun("Login", (t, m) => { gotTag = t; gotReply = m; replied.Set(); });

            Assert.True(Service.Startup(Service.OnConnected, Service.OnAuthed, Service.OnMessage, Service.OnAck, true, "127.0.0.1", port));
            Assert.True(authed.WaitOne(5000));
            Assert.True(Service.Request(4, "LoginApp.memberLoginByPhone", Encoding.UTF8.GetBytes("Login"), "uuid1", Encoding.UTF8.GetBytes("{\"phone\":\"+861\"}")));
            Assert.True(replied.WaitOne(5000));

            Assert.Equal("Login", gotTag);
            Assert.Equal("{\"state\":\"0\",\"info\":\"LoginApp.memberLoginByPhone\"}", gotReply);
            Assert.Equal(4, (int)received[0]["act"]);
            Assert.Equal("uuid1", (string)received[0]["uuid"]);
            Assert.Equal("{\"phone\":\"+861\"}", (string)received[0]["body"]);
            Service.CancelAckCallBackFun("Login");
            Service.CancelAckCallBackFun("Other");
            Service.CancelAckCallBackFun("OnAuthed");
        }
    }
}
