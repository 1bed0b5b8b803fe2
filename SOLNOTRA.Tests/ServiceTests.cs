/*
 * Checks Service's request and ack routing, and the chat-record storage in XmlHelper4. The first
 * test runs Service against a one-shot TCP server on a loopback port. It checks that the reply
 * reaches only the callback of the request's tag, and that act, uuid and body arrive unchanged.
 * The other tests use a new database file with the person and delete tables. There they add, read
 * back and delete chat records, and they feed OnAck a sent-message ack directly to see the server
 * id stored and reported through MessageBack.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using solnotra;
using solnotra.Tool;
using Xunit;

namespace SOLNOTRA.Tests
{
    public class ServiceTests
    {
        // A one-connection server speaking the wire format of README.md: it greets, then answers
        // the first request with an ack carrying the request's tag and method, and hangs up.
        private static TcpListener StartServer(JObject[] received)
        {
            // Port 0 lets the system pick a free port; the test reads the chosen one back from
            // LocalEndpoint.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            new Thread(() =>
            {
                using (TcpClient c = listener.AcceptTcpClient())
                {
                    NetworkStream s = c.GetStream();
                    // UTF-8 without a byte-order mark and a bare "\n" line end keep every message
                    // one clean JSON line; AutoFlush sends each line at once.
                    StreamWriter w = new StreamWriter(s, new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true };
                    StreamReader r = new StreamReader(s, Encoding.UTF8);
                    // Both greetings go out before the request is read, because the client waits
                    // for the authed notice before it sends anything.
                    w.WriteLine("{\"kind\":\"connected\"}");
                    w.WriteLine("{\"kind\":\"authed\"}");
                    JObject req = JObject.Parse(r.ReadLine());
                    received[0] = req;
                    // The ack body echoes the request's method in info and copies the tag
                    // unchanged, so the test can tell the reply was built from this very request.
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
            // A decoy under another tag: if an ack were dispatched to it, gotTag would read "wrong
            // callback" and the equality check below would fail.
            Service.RegisterAckCallBackFun("Other", (t, m) => gotTag = "wrong callback");
            Service.RegisterAckCallBackFun("Login", (t, m) => { gotTag = t; gotReply = m; replied.Set(); });

            Assert.True(Service.Startup(Service.OnConnected, Service.OnAuthed, Service.OnMessage, Service.OnAck, true, "127.0.0.1", port));
            Assert.True(authed.WaitOne(5000));
            Assert.True(Service.Request(4, "LoginApp.memberLoginByPhone", Encoding.UTF8.GetBytes("Login"), "uuid1", Encoding.UTF8.GetBytes("{\"phone\":\"+861\"}")));
            Assert.True(replied.WaitOne(5000));

            Assert.Equal("Login", gotTag);
            Assert.Equal("{\"state\":\"0\",\"info\":\"LoginApp.memberLoginByPhone\"}", gotReply);
            // The server saw the act number, uuid and body exactly as passed to Request.
            Assert.Equal(4, (int)received[0]["act"]);
            Assert.Equal("uuid1", (string)received[0]["uuid"]);
            Assert.Equal("{\"phone\":\"+861\"}", (string)received[0]["body"]);
            Service.CancelAckCallBackFun("Login");
            Service.CancelAckCallBackFun("Other");
            Service.CancelAckCallBackFun("OnAuthed");
        }
            /// <summary>
            /// Each call makes a uniquely named database in the temp folder, so tests never share
            /// rows.
            /// </summary>
            private static databasetool NewUserDatabase()
        {
            string path = Path.Combine(Path.GetTempPath(), "svc_" + Guid.NewGuid().ToString("N") + ".db");
            databasetool db = new databasetool(path);
            Dictionary<string, string> tables = new Dictionary<string, string> { { "1", Func.persontabelname }, { "14", Func.DeleteOneRecord } };
            Assert.True(XmlHelper4.CreatTabel(tables, db, path));
            return db;
        }

        [Fact]
        public void ChatRecordIsReadBackAndGoneAfterDelete()
        {
            databasetool db = NewUserDatabase();
            // Two records for different peers show that reading back and deleting touch only peer
            // 100020.
            XmlHelper4.AddNewRecordToPerson(Func.persontabelname, db, new XmlHelper4.PersonChatRecord("100020", "你好", "2026-12-13 10:00:00.000", 0, "1"));
            XmlHelper4.AddNewRecordToPerson(Func.persontabelname, db, new XmlHelper4.PersonChatRecord("100030", "other", "2026-12-13 10:00:01.000", 0, "1"));

            List<XmlHelper4.ChatRecord> back = XmlHelper4.GetPersonRecord(Func.persontabelname, "100020", db, "2026-12-14", 10, true);
            Assert.Single(back);
            Assert.Equal("你好", back[0].chatrecord);

            // Records a deletion entry for the peer and send time; GetDeleteAllRecord over the day
            // range must then return exactly that send time.
            XmlHelper4.AddNewRecordToDelete(Func.DeleteOneRecord, db, "0", "", "100020", "2026-12-13 10:00:00.000");
            Assert.Equal(new List<string> { "2026-12-13 10:00:00.000" }, XmlHelper4.GetDeleteAllRecord(Func.DeleteOneRecord, db, "0", "", "100020", "2026-12-13", "2026-12-14"));
            // Removes every row of peer 100020, while the record of 100030 stays, as the last
            // check shows.
            XmlHelper4.DeleteRecordToPerson(Func.persontabelname, "100020", db);
            Assert.Empty(XmlHelper4.GetPersonRecord(Func.persontabelname, "100020", db, "2026-12-14", 10, true));
            Assert.Single(XmlHelper4.GetPersonRecord(Func.persontabelname, "100030", db, "2026-12-14", 10, true));
        }

        [Fact]
        public void AckOfSentMessageStoresServerIdAndReportsIt()
        {
            // Func.database is static state that Service reads, so the test swaps in its own
            // database and puts the original back at the end.
            databasetool saved = Func.database;
            Func.database = NewUserDatabase();
            XmlHelper4.AddNewRecordToPerson(Func.persontabelname, Func.database, new XmlHelper4.PersonChatRecord("100020", "hi", "2026-12-13 10:00:00.000", 1, "0"));
            // The tag joins "sendMsg", a flag, the peer id and the local send time with
            // semicolons; peer and time match the record added above.
            string tag = "sendMsg;0;100020;2026-12-13 10:00:00.000";
            // SendMessageInfo is accessed under Locksendinfo; the ack handling is expected to
            // remove the tag, as asserted below.
            lock (Func.Locksendinfo)
            {
                Func.SendMessageInfo.Add(tag);
            }
            string back = null;
            Service.SendMessageBack handler = (s, b) => back = b;
            Service.MessageBack += handler;
            Service.RegisterAckCallBackFun(tag, Service.UpdateOnAckMessage);

            // OnAck is called directly, with no socket; UpdateOnAckMessage is dispatched by the
            // tag and reads params.msgId as the server's message id.
            Service.OnAck(tag, Encoding.UTF8.GetBytes("{\"state\":\"0\",\"info\":\"成功\",\"params\":{\"msgId\":\"2026-12-13 10:00:00.123\"}}"));
            Service.MessageBack -= handler;

            // The report is the tag, a ";" and the msgId; the stored record gets that id as
            // NewMsgId and success set to 1.
            Assert.Equal(tag + ";2026-12-13 10:00:00.123", back);
            Assert.DoesNotContain(tag, Func.SendMessageInfo);
            XmlHelper4.ChatRecord stored = XmlHelper4.GetPersonRecord(Func.persontabelname, "100020", Func.database, "2026-12-14", 10, true)[0];
            Assert.Equal("2026-12-13 10:00:00.123", stored.NewMsgId);
            Assert.Equal(1, stored.success);
            Func.database = saved;
        }
    }
}
