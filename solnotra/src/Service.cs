/*
 * Keeps one TCP connection at a time in static fields, and uses sendLock for both connecting and
 * writing. Startup connects with a 5-second timeout, then starts a thread that reads
 * newline-terminated JSON frames and dispatches each by its "kind" to the four delegates it was
 * given. Request writes one frame per line. OnConnected, OnAuthed, OnMessage and OnAck have
 * signatures that match those delegates, and each forwards to the callback registered under a tag.
 * UpdateOnAckMessage is such a tag callback for sent chat messages: it marks the message as sent
 * in the local table and raises MessageBack.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using solnotra.Tool;

namespace solnotra
{
    /// <summary>
    /// 长连接服务:与服务器(端口1976)的TCP请求/应答通道。
    /// 每一帧是一行UTF-8 JSON(格式见README的"Socket wire format")。
    /// 服务器的应答和推送按tag交给RegisterAckCallBackFun登记的回调。
    /// </summary>
    public static class Service
    {
        public delegate void OnConnectedCallback();
        public delegate void OnAuthedCallback();
        public delegate void OnMessageCallback(string tag, byte[] body);
        public delegate void OnAckCallback(string tag, byte[] body);
        /// <summary>按tag登记的回调:tag与服务器返回的内容</summary>
        public delegate void CenterCallbackHandle(string tag, string message);
        /// <summary>发送消息成功返回:"sendMsg;类型;接收者;本地消息id[;旧消息id];服务器消息id"</summary>
        public delegate void SendMessageBack(object sender, string back);

        /// <summary>
        /// Raised with a null sender and the ack tag followed by ";" and the server message id.
        /// </summary>
        public static event SendMessageBack MessageBack;

        /// <summary>
        /// One callback per tag. It is locked on itself because the receive thread reads it while
        /// UI code registers and cancels entries.
        /// </summary>
        private static Dictionary<string, CenterCallbackHandle> callbacks = new Dictionary<string, CenterCallbackHandle>();
        /// <summary>
        /// Serializes Startup and Request, so a frame is never written while another write or a
        /// reconnect is in progress.
        /// </summary>
        private static readonly object sendLock = new object();
        private static TcpClient client;
        private static NetworkStream stream;

        /// <summary>
        /// 连接服务器并开始接收。再次调用时先断开旧连接。
        /// </summary>
        /// <param name="background">接收线程是否为后台线程</param>
        /// <returns>连接成功返回true</returns>
        public static bool Startup(OnConnectedCallback connected, OnAuthedCallback authed, OnMessageCallback message, OnAckCallback ack, bool background, string host, int port)
        {
            // Holding the lock while connecting makes concurrent Request calls wait, for up to the
            // 5-second timeout.
            lock (sendLock)
            {
                if (client != null)
                {
                    // Closing the old client makes the old receive thread's blocking read fail, so
                    // that thread ends.
                    client.Close();
                    client = null;
                    stream = null;
                }
                TcpClient tcp = new TcpClient();
                try
                {
                    IAsyncResult ar = tcp.BeginConnect(host, port, null, null);
                    // The wait also completes when the attempt fails, so Connected is checked as
                    // well as the timeout.
                    if (!ar.AsyncWaitHandle.WaitOne(5000) || !tcp.Connected)
                    {
                        tcp.Close();
                        return false;
                    }
                    // Throws if the connect failed after all; the catch below closes the socket
                    // and returns false.
                    tcp.EndConnect(ar);
                }
                catch (Exception ex)
                {
                    tcp.Close();
                    if (Func.LogErrorWrite)
                    {
                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   Service.Startup:" + ex.Message);
                    }
                    return false;
                }
                client = tcp;
                stream = tcp.GetStream();
                // The thread keeps its own tcp reference, so after a reconnect an old thread can
                // only read the old socket.
                Thread thread = new Thread(() => Receive(tcp, connected, authed, message, ack));
                // A foreground receive thread keeps the process alive for as long as the
                // connection stays open.
                thread.IsBackground = background;
                thread.Start();
                return true;
            }
        }

        /// <summary>
        /// 发送一个请求
        /// </summary>
        /// <param name="actId">动作号</param>
        /// <param name="method">"App.method"</param>
        /// <param name="tag">应答返回时所带的tag(UTF-8)</param>
        /// <param name="uuid">uuid或token</param>
        /// <param name="body">请求内容,UTF-8 JSON</param>
        /// <returns>已发出返回true</returns>
        public static bool Request(int actId, string method, byte[] tag, string uuid, byte[] body)
        {
            JObject frame = new JObject();
            frame["act"] = actId;
            frame["method"] = method;
            // A null tag is sent as an empty string; otherwise the bytes are decoded as UTF-8
            // text.
            frame["tag"] = tag == null ? "" : Encoding.UTF8.GetString(tag);
            frame["uuid"] = uuid;
            // The body goes out as a JSON string value, not as a nested object, so the server must
            // parse it a second time.
            frame["body"] = body == null ? "" : Encoding.UTF8.GetString(body);
            // Formatting.None keeps the frame on one line, and JSON escapes any newlines inside
            // strings, so the trailing "\n" is the only line break the reader splits on.
            byte[] data = Encoding.UTF8.GetBytes(frame.ToString(Formatting.None) + "\n");
            lock (sendLock)
            {
                // Null before the first successful Startup, and also after a failed one, because
                // Startup clears it before connecting.
                if (stream == null)
                {
                    return false;
                }
                try
                {
                    stream.Write(data, 0, data.Length);
                    return true;
                }
                catch (Exception ex)
                {
                    if (Func.LogErrorWrite)
                    {
                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   Service.Request:" + ex.Message);
                    }
                    return false;
                }
            }
        }

        public static void RegisterAckCallBackFun(string tag, CenterCallbackHandle callback)
        {
            lock (callbacks)
            {
                // Registering again under the same tag replaces the earlier callback.
                callbacks[tag] = callback;
            }
        }

        public static void CancelAckCallBackFun(string tag)
        {
            lock (callbacks)
            {
                callbacks.Remove(tag);
            }
        }

        private static void CallBack(string tag, string content)
        {
            // The delegate is taken out under the lock and invoked outside it, so a callback can
            // register or cancel tags without deadlocking. Frames whose tag has no callback are
            // dropped.
            CenterCallbackHandle callback = null;
            lock (callbacks)
            {
                callbacks.TryGetValue(tag, out callback);
            }
            if (callback != null)
            {
                callback(tag, content);
            }
        }

        public static void OnConnected()
        {
            // Connection events reach whatever is registered under the fixed tags "OnConnected"
            // and "OnAuthed".
            CallBack("OnConnected", "");
        }

        public static void OnAuthed()
        {
            CallBack("OnAuthed", "");
        }

        /// <summary>
        /// 推送消息:内容以逗号分隔的UTF-8字节值交给回调(如"72,105")
        /// </summary>
        public static void OnMessage(string tag, byte[] body)
        {
            // An empty body gives an empty string; the receiver has to split the text and parse
            // each number to get the bytes back.
            CallBack(tag, string.Join(",", body));
        }

        /// <summary>
        /// 请求的应答:内容以文本交给回调
        /// </summary>
        public static void OnAck(string tag, byte[] body)
        {
            CallBack(tag, Encoding.UTF8.GetString(body));
        }

        /// <summary>
        /// 发送聊天消息(MessageApp.ChatSendMsg)的应答,tag为"sendMsg;类型;接收者;本地消息id[;旧消息id]"
        /// </summary>
        public static void UpdateOnAckMessage(string tag, string message)
        {
            // Any parse or storage error is logged and swallowed, so a bad ack never reaches the
            // receive loop.
            try
            {
                JObject json = JObject.Parse(message);
                // Only state "0" counts as success; for any other state the callback and the
                // pending entry are kept.
                if (json["state"] == null || json["state"].ToString() != "0")
                {
                    return;
                }
                // The server id is empty when params or msgId is missing, and it is still passed
                // on that way.
                string msgid = json["params"] != null && json["params"]["msgId"] != null ? json["params"]["msgId"].ToString() : "";
                // Each send tag is used for one acknowledgement, so its callback is removed once
                // the send succeeds.
                CancelAckCallBackFun(tag);
                lock (Func.Locksendinfo)
                {
                    Func.SendMessageInfo.Remove(tag);
                }
                // 类型0、3存单聊表,1存群聊表;重发时本地消息id在第5段
                string[] list = tag.Split(';');
                // For "sendMsg;1;g42;m7", type "1" means the group table, the receiver is g42 and
                // the local id is m7. For "sendMsg;0;u5;m8;m3", the single-chat table is used and
                // the id taken is m3. Other types, such as 2, skip the table update but still
                // raise MessageBack.
                if (list.Length > 3 && (list[1] == "0" || list[1] == "1" || list[1] == "3"))
                {
                    bool isgroup = list[1] == "1";
                    string oldmsgid = list.Length > 4 ? list[4] : list[3];
                    XmlHelper4.UpdateSendMessageSuccess(isgroup ? Func.grouptabelname : Func.persontabelname, isgroup, list[2], msgid, oldmsgid, Func.database);
                }
                if (MessageBack != null)
                {
                    // For example, the tag "sendMsg;0;u5;m8" with server id S1 is passed on as
                    // "sendMsg;0;u5;m8;S1".
                    MessageBack(null, tag + ";" + msgid);
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateOnAckMessage:" + ex.Message);
                }
            }
        }

        private static void Receive(TcpClient tcp, OnConnectedCallback connected, OnAuthedCallback authed, OnMessageCallback message, OnAckCallback ack)
        {
            try
            {
                // ReadLine returns null when the server closes the connection, which ends the loop
                // and the thread.
                StreamReader reader = new StreamReader(tcp.GetStream(), new UTF8Encoding(false));
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Blank lines are skipped rather than treated as errors.
                    if (line.Trim() == "")
                    {
                        continue;
                    }
                    // Each frame has its own try, so one malformed frame is logged and the next
                    // line is still read.
                    try
                    {
                        JObject frame = JObject.Parse(line);
                        string kind = (string)frame["kind"];
                        string tag = (string)frame["tag"] ?? "";
                        // The body string is re-encoded to UTF-8 bytes; a missing body becomes an
                        // empty array.
                        byte[] body = Encoding.UTF8.GetBytes((string)frame["body"] ?? "");
                        // Frames with an unknown kind, or whose delegate is null, are ignored.
                        if (kind == "connected" && connected != null)
                        {
                            connected();
                        }
                        else if (kind == "authed" && authed != null)
                        {
                            authed();
                        }
                        else if (kind == "ack" && ack != null)
                        {
                            ack(tag, body);
                        }
                        else if (kind == "message" && message != null)
                        {
                            message(tag, body);
                        }
                    }
                    catch (Exception ex)
                    {
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   Service.Receive:" + ex.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A stream error ends the receive thread; connecting again is left to a later
                // Startup call.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   Service.Receive:" + ex.Message);
                }
            }
        }
    }
}
