// Stands in for the SOLNOTRA server's socket RPC (TCP 1976, the frames of README.md, "Socket wire format"): one JSON object per
// line; "connected" and "authed" on connect, an "ack" under the request's tag for each request, and
// "message" frames for pushes (tag "NewMessage"). The uuid of a request is the caller's token once logged in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SolnotraServer
{
    public class RpcConnection
    {
        public TcpClient Client;
        public StreamWriter Writer;
        public string MemId = "";

        public void Send(JObject frame)
        {
            lock (this)
            {
                Writer.Write(frame.ToString(Formatting.None) + "\n");
                Writer.Flush();
            }
        }
    }

    public static class RpcServer
    {
        static readonly List<RpcConnection> connections = new List<RpcConnection>();
        // member ids in a list: the client joins them with '|'
        static readonly char[] MemberIdSeparators = { ',', ';', '|' };

        public static void Start(IPAddress address, int port)
        {
            var listener = new TcpListener(address, port);
            listener.Start();
            Console.WriteLine("socket RPC on {0}:{1}", address, port);
            new Thread(() =>
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        static void Serve(TcpClient client)
        {
            var conn = new RpcConnection { Client = client, Writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) };
            lock (connections) connections.Add(conn);
            try
            {
                conn.Send(new JObject { ["kind"] = "connected" });
                conn.Send(new JObject { ["kind"] = "authed" });
                var reader = new StreamReader(client.GetStream(), new UTF8Encoding(false));
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim().Length == 0) continue;
                    JObject frame = JObject.Parse(line);
                    string method = (string)frame["method"] ?? "";
                    string tag = (string)frame["tag"] ?? "";
                    string uuid = (string)frame["uuid"] ?? "";
                    string bodyText = (string)frame["body"];
                    JObject body = string.IsNullOrEmpty(bodyText) ? new JObject() : JObject.Parse(bodyText);
                    JObject reply;
                    lock (Store.Lock)
                    {
                        // The caller is the member of the token it sends, else the member logged in on this connection.
                        JObject me = Store.MemberByToken(uuid) ?? Store.MemberByToken((string)body["token"]);
                        if (me != null) conn.MemId = Store.S(me, "memId");
                        else if (conn.MemId != "") me = Store.Member(conn.MemId);
                        Console.WriteLine("[rpc] {0} '{1}' tag={2} member={3}", frame["act"], method, tag, conn.MemId);
                        reply = Handle(conn, method, me, body);
                    }
                    if (reply != null)
                    {
                        conn.Send(new JObject { ["kind"] = "ack", ["tag"] = tag, ["body"] = reply.ToString(Formatting.None) });
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("[rpc] connection closed: " + ex.Message);
            }
            finally
            {
                lock (connections) connections.Remove(conn);
                client.Close();
            }
        }

        // Sends a push frame to every live connection of the member; false when none is live.
        public static bool Push(string memId, string tag, string body)
        {
            List<RpcConnection> targets;
            lock (connections) targets = connections.Where(c => c.MemId == memId).ToList();
            bool sent = false;
            foreach (var c in targets)
            {
                try
                {
                    c.Send(new JObject { ["kind"] = "message", ["tag"] = tag, ["body"] = body });
                    sent = true;
                }
                catch { }
            }
            return sent;
        }

        static string S(JToken t, string key) { return Store.S(t, key); }

        static JObject Handle(RpcConnection conn, string method, JObject me, JObject body)
        {
            switch (method)
            {
                case "LoginApp.memberLoginByPhone": return Login(conn, Store.Member(S(body, "phone")), body);
                case "LoginApp.memberLogin": return Login(conn, Store.Member(S(body, "memId")), body);
                case "LoginApp.MemberQRCodeProduceUUID":
                    {
                        string uuid = Guid.NewGuid().ToString("N").Substring(0, 16);
                        Store.QrScans[uuid] = "";
                        Console.WriteLine("[qr] code {0} shown; type 'scan <memId or phone>' to scan it", uuid);
                        return Store.Ok(new JObject { ["uuid"] = uuid });
                    }
                case "LoginApp.MemberQRCodePollingByUUID":
                    {
                        string memId;
                        if (!Store.QrScans.TryGetValue(S(body, "uuid"), out memId)) return Store.Reply("1", "二维码已失效", null);
                        if (memId == "") return Store.Reply("2", "等待扫码", null);
                        Store.QrScans.Remove(S(body, "uuid"));
                        JObject m = Store.Member(memId);
                        string token = Store.IssueToken(memId);
                        conn.MemId = memId;
                        return Store.Ok(Store.Person(m, token));
                    }
                case "RegisterApp.sendPhoneValidNum":
                    {
                        string phone = S(body, "phone");
                        if (phone.Length < 6) return Store.Reply("1", "未找到该手机号", null);
                        string code = new Random().Next(100000, 999999).ToString();
                        Store.ValidCodes[phone] = code;
                        Console.WriteLine("[register] code for {0}: {1}", phone, code);
                        return Store.Ok(null);
                    }
                case "OMCS.IsUserOnline":
                    {
                        // The remote-desktop stand-in (stubs/OMCS) asks, on the OMCS port, whether a member has a live client.
                        bool online;
                        lock (connections) online = connections.Any(c => c.MemId == S(body, "userID"));
                        return Store.Ok(new JObject { ["online"] = online ? "1" : "0" });
                    }
                case "RegisterApp.phoneNumValidSetPwd":
                    {
                        // The client sends the memId it holds (not the phone): the member's phone, else the phone the code was issued to.
                        JObject byId = Store.Member(S(body, "memId"));
                        string phone = byId != null ? S(byId, "phone") : Store.ValidCodes.FirstOrDefault(c => c.Value == S(body, "validNum")).Key ?? "";
                        string code;
                        if (!Store.ValidCodes.TryGetValue(phone, out code) || code != S(body, "validNum")) return Store.Reply("1", "验证码错误", null);
                        Store.ValidCodes.Remove(phone);
                        JObject m = Store.Member(phone);
                        if (m == null)
                        {
                            m = new JObject { ["memId"] = Store.NewId("members", "memId"), ["phone"] = phone, ["name"] = phone, ["avatar"] = "", ["sex"] = "", ["email"] = "", ["addr"] = "", ["ppId"] = "0" };
                            Store.Arr("members").Add(m);
                        }
                        m["password"] = S(body, "pwd");
                        return Store.Ok(Store.Person(m, Store.IssueToken(S(m, "memId"))));
                    }
            }
            if (me == null) return Store.Reply("1", "需要登录", null);
            string myId = S(me, "memId");
            switch (method)
            {
                case "RegisterApp.keepOnline":
                    return Store.Ok(new JObject { ["memId"] = myId });
                case "MessageApp.ChatSendMsg":
                    {
                        int type = Convert.ToInt32(S(body, "type") == "" ? "0" : S(body, "type"));
                        string recver = S(body, "recver");
                        if (type == 1)
                        {
                            JObject g = Store.Group(recver);
                            if (g == null || Store.GroupMember(g, myId) == null) return Store.Reply("1", "不是群成员", null);
                            JObject msg = Store.NewMessage(1, myId, recver, recver, S(body, "content"), S(body, "at"), S(body, "standby1"), "");
                            // a group notice goes out as the group message "notice=<text>"; getGroupNotice lists it
                            if (S(body, "content").StartsWith("notice=")) ((JArray)g["notices"]).Add(new JObject { ["notice"] = S(body, "content").Substring(7), ["notice_sname"] = S(me, "name"), ["notice_time"] = S(msg, "msgId").Substring(0, 19) });
                            foreach (var gm in ((JArray)g["members"]).Select(x => S(x, "memId")).Where(x => x != myId).ToList()) Store.Deliver(gm, msg);
                            return Store.Ok(msg);
                        }
                        if (Store.Member(recver) == null) return Store.Reply("1", "接收者不存在", null);
                        if (Store.Friendship(recver, myId) == null) return Store.Reply("1", "对方不是您的好友", null);
                        JObject m = Store.NewMessage(0, myId, recver, "", S(body, "content"), S(body, "at"), S(body, "standby1"), "");
                        Store.Deliver(recver, m);
                        return Store.Ok(m);
                    }
                case "MessageApp.getHistory":
                    return History(myId, body);
                case "MessageApp.getUnreadMsgs":
                    {
                        List<JObject> list;
                        if (!Store.Unread.TryGetValue(myId, out list)) list = new List<JObject>();
                        Store.Unread.Remove(myId);
                        return Store.Ok(new JObject { ["list"] = new JArray(list), ["total"] = list.Count });
                    }
                case "MessageApp.notifyReceived":
                    {
                        List<JObject> list;
                        if (Store.Unread.TryGetValue(myId, out list))
                        {
                            string from = S(body, "id");
                            string upto = S(body, "lasttime");
                            list.RemoveAll(x => (S(x, "sender") == from || S(x, "groupId") == from) && string.CompareOrdinal(S(x, "msgId"), upto) <= 0);
                        }
                        return Store.Ok(null);
                    }
                case " MessageApp.recverMsgResp2":
                    {
                        List<JObject> list;
                        if (Store.Unread.TryGetValue(myId, out list)) list.RemoveAll(x => S(x, "msgId") == S(body, "msgId"));
                        return Store.Ok(null);
                    }
                case "MessageApp.notifyComMsg":
                    return RobotMessage(myId, body);
                case "FriendsEditApp.editNoteName":
                case " FriendsEditApp.editNoteName":
                    {
                        if (S(body, "type") == "1")
                        {
                            JObject g = Store.Group(S(body, "groupId"));
                            JObject gm = g == null ? null : Store.GroupMember(g, myId);
                            if (gm == null) return Store.Reply("1", "不是群成员", null);
                            gm["gnote"] = S(body, "name");
                            return Store.Ok(new JObject { ["id"] = S(g, "id"), ["name"] = S(body, "name") });
                        }
                        JObject f = Store.Friendship(myId, S(body, "friId"));
                        if (f == null) return Store.Reply("1", "对方不是您的好友", null);
                        f["note"] = S(body, "name");
                        return Store.Ok(new JObject { ["friId"] = S(body, "friId"), ["note"] = S(body, "name") });
                    }
                case "FriendsEditApp.friendSet":
                    {
                        JObject f = Store.Friendship(myId, S(body, "friId"));
                        if (f == null) return Store.Reply("1", "对方不是您的好友", null);
                        foreach (var key in new[] { "notDisturb", "showPhone", "ppId", "top" })
                        {
                            if (body[key] != null) f[key == "ppId" ? "showPpId" : key] = S(body, key);
                        }
                        return Store.Ok(f);
                    }
                case "FriendsEditApp.specialAttent":
                case "FriendsEditApp.specialUnAttent":
                    {
                        JObject f = Store.Friendship(myId, S(body, "friId"));
                        if (f == null) return Store.Reply("1", "对方不是您的好友", null);
                        f["special"] = method.EndsWith("UnAttent") ? "0" : "1";
                        return Store.Ok(f);
                    }
                case "FriendsEditApp.DeleteFriend":
                    {
                        string friId = S(body, "friId");
                        if (Store.Friendship(myId, friId) == null) return Store.Reply("1", "对方不是您的好友", null);
                        foreach (var f in Store.Arr("friendships").Cast<JObject>().Where(x => (S(x, "memId") == myId && S(x, "friId") == friId) || (S(x, "memId") == friId && S(x, "friId") == myId)).ToList()) f.Remove();
                        JObject msg = Store.NewMessage(0, myId, friId, "", "对方已将您删除", "", "", "friDel", false);
                        return Store.Ok(Model(msg, new JObject { ["sender"] = myId, ["recver"] = friId, ["name"] = S(Store.Member(friId), "name"), ["note"] = "" }));
                    }
                case "AddFriendsApp.applyToFri":
                    {
                        string friId = S(body, "friId");
                        if (Store.Member(friId) == null) return Store.Reply("1", "该用户不存在", null);
                        if (friId == myId) return Store.Reply("1", "不能添加自己为好友", null);
                        if (Store.Friendship(myId, friId) != null) return Store.Reply("1", "对方已经是您的好友", null);
                        var standby = new JObject { ["type"] = "21", ["ppId"] = S(body, "ppId"), ["ppName"] = S(body, "ppName"), ["showPhone"] = S(body, "showPhone") };
                        JObject msg = Store.NewMessage(0, myId, friId, "", S(body, "applyMsg"), "", standby.ToString(Formatting.None), "21");
                        Store.Deliver(friId, msg);
                        return Store.Reply("0", "好友申请已发送", msg);
                    }
                case "AddFriendsApp.addfri":
                    {
                        string friId = S(body, "friId");
                        JObject apply = Store.Messages.FirstOrDefault(x => S(x, "msgId") == S(body, "msgId") && S(x, "standby1Type") == "21" && S(x, "sender") == friId && S(x, "recver") == myId);
                        if (apply == null) return Store.Reply("1", "好友申请不存在", null);
                        if (Store.Friendship(myId, friId) != null) return Store.Reply("9", "对方已经是您的好友", null);
                        Store.MakeFriends(myId, friId);
                        JObject other = Store.Member(friId);
                        var standby = new JObject { ["name"] = S(me, "name"), ["avatar"] = S(me, "avatar") };
                        JObject msg = Store.NewMessage(0, myId, friId, "", "我通过了你的好友验证请求，现在我们可以开始聊天了", "", standby.ToString(Formatting.None), "22");
                        Store.Deliver(friId, msg);
                        return Store.Ok(Model(msg, new JObject { ["sender"] = friId, ["recver"] = myId, ["name"] = S(other, "name"), ["note"] = S(Store.Friendship(myId, friId), "note") }));
                    }
                case "GroupApp.addGroupMember":
                    {
                        var ids = S(body, "friIds").Split(MemberIdSeparators, StringSplitOptions.RemoveEmptyEntries).Where(x => Store.Member(x) != null).ToList();
                        if (ids.Count == 0) return Store.Reply("1", "请选择群成员", null);
                        var g = new JObject { ["id"] = Store.NewId("groups", "id"), ["type"] = "0", ["avatar"] = "", ["ownerId"] = myId, ["admins"] = new JArray(myId), ["members"] = new JArray(), ["notices"] = new JArray(), ["settings"] = new JObject { ["verify"] = "0", ["onlyadmin"] = "0", ["history"] = "1" } };
                        ids.Insert(0, myId);
                        foreach (var id in ids.Distinct()) ((JArray)g["members"]).Add(new JObject { ["memId"] = id, ["gnote"] = "", ["notDisturb"] = "0", ["top"] = "0" });
                        g["name"] = string.Join("、", ids.Distinct().Take(3).Select(x => S(Store.Member(x), "name")));
                        Store.Arr("groups").Add(g);
                        return Store.Ok(GroupReply(g));
                    }
                case "GroupApp.groupSetting":
                    {
                        JObject g = Store.Group(S(body, "groupId"));
                        if (g == null || Store.GroupMember(g, myId) == null) return Store.Reply("1", "不是群成员", null);
                        string key = S(body, "key");
                        if (key == "name" || key == "avatar") g[key] = S(body, "value");
                        else g["settings"][key] = S(body, "value");
                        return Store.Ok(GroupReply(g));
                    }
                case "GroupApp.groupMemberEdit":
                    {
                        JObject g = Store.Group(S(body, "groupId"));
                        if (g == null) return Store.Reply("1", "群不存在", null);
                        var members = (JArray)g["members"];
                        var del = S(body, "delMemIds").Split(MemberIdSeparators, StringSplitOptions.RemoveEmptyEntries);
                        if (del.Length > 0 && S(g, "ownerId") != myId) return Store.Reply("1", "只有群主可以移除成员", null);
                        foreach (var id in S(body, "addMemIds").Split(MemberIdSeparators, StringSplitOptions.RemoveEmptyEntries))
                        {
                            if (Store.Member(id) != null && Store.GroupMember(g, id) == null) members.Add(new JObject { ["memId"] = id, ["gnote"] = "", ["notDisturb"] = "0", ["top"] = "0" });
                        }
                        foreach (var id in del) Store.GroupMember(g, id)?.Remove();
                        return Store.Ok(GroupReply(g));
                    }
                case "GroupApp.existGroup2":
                    {
                        JObject g = Store.Group(S(body, "groupId"));
                        if (g == null || Store.GroupMember(g, myId) == null) return Store.Reply("1", "不是群成员", null);
                        if (S(g, "ownerId") == myId) g.Remove();
                        else Store.GroupMember(g, myId).Remove();
                        return Store.Ok(GroupReply(g));
                    }
                case "GroupApp.assignAdmin":
                    {
                        JObject g = Store.Group(S(body, "groupId"));
                        if (g == null || S(g, "ownerId") != myId) return Store.Reply("1", "只有群主可以转让", null);
                        if (Store.GroupMember(g, S(body, "memId")) == null) return Store.Reply("1", "对方不是群成员", null);
                        g["ownerId"] = S(body, "memId");
                        return Store.Ok(GroupReply(g));
                    }
                case "GroupApp.normalGroupSet":
                    {
                        JObject g = Store.Group(S(body, "groupId"));
                        JObject gm = g == null ? null : Store.GroupMember(g, myId);
                        if (gm == null) return Store.Reply("1", "不是群成员", null);
                        foreach (var key in new[] { "notDisturb", "top" })
                        {
                            if (body[key] != null) gm[key] = S(body, key);
                        }
                        return Store.Ok(GroupReply(g));
                    }
                case "cloud.query.QueryConfigUpdate":
                    {
                        long min = (long?)body["minTimestamp"] ?? 0, max = (long?)body["maxTimestamp"] ?? long.MaxValue;
                        int versions = (int?)body["maxVersions"] ?? 10;
                        var map = new JObject();
                        foreach (var r in Store.GatewayResults.Where(x => S(x, "domain") == S(body, "domain") && (long)x["timestamp"] >= min && (long)x["timestamp"] <= max).Reverse().Take(versions))
                        {
                            map[r["timestamp"].ToString()] = new JObject { ["property"] = new JObject { ["params"] = r["params"] } }.ToString(Formatting.None);
                        }
                        return Store.Ok(new JObject { ["map"] = map });
                    }
            }
            Console.WriteLine("[rpc] unknown method '{0}'", method);
            return Store.Reply("1", "未知方法" + method, null);
        }

        static JObject Login(RpcConnection conn, JObject m, JObject body)
        {
            if (m == null) return Store.Reply("1", "账号不存在", null);
            if (S(m, "password") != S(body, "pwd")) return Store.Reply("1", "密码错误", null);
            conn.MemId = S(m, "memId");
            string token = Store.IssueToken(conn.MemId);
            Console.WriteLine("[login] {0} ({1}) token {2}", S(m, "name"), conn.MemId, token);
            return Store.Ok(Store.Person(m, token));
        }

        // params.model and its field2Value are JSON text, as the client parses them twice.
        static JObject Model(JObject msg, JObject field2Value)
        {
            var model = new JObject(msg) { ["field2Value"] = field2Value.ToString(Formatting.None) };
            return new JObject { ["model"] = model.ToString(Formatting.None) };
        }

        static JObject GroupReply(JObject g)
        {
            return new JObject
            {
                ["id"] = S(g, "id"), ["name"] = S(g, "name"), ["avatar"] = S(g, "avatar"), ["ownerId"] = S(g, "ownerId"),
                ["members"] = new JArray(((JArray)g["members"]).Select(x => S(x, "memId")))
            };
        }

        static JObject History(string myId, JObject body)
        {
            string id2 = S(body, "id2"), id3 = S(body, "id3");
            long lastMsgId = (long?)body["lastMsgId"] ?? 0;
            int pageSize = (int?)body["pageSize"] ?? 20;
            IEnumerable<JObject> q;
            if (!string.IsNullOrEmpty(id3))
            {
                q = Store.Messages.Where(x => (int)x["msgType"] == 2 && S(x, "groupId") == id2 && S(x, "robotId") == id3 && (S(x, "sender") == myId || S(x, "recver") == myId));
            }
            else if (Store.Group(id2) != null)
            {
                q = Store.Messages.Where(x => (int)x["msgType"] == 1 && S(x, "groupId") == id2);
            }
            else
            {
                q = Store.Messages.Where(x => (int)x["msgType"] == 0 && ((S(x, "sender") == myId && S(x, "recver") == id2) || (S(x, "sender") == id2 && S(x, "recver") == myId)));
            }
            // lastMsgId is the time of the client's first shown message in ms from 1970-01-01 08:00, plus 1: the page
            // holds the newest messages before it, oldest first (the last being that shown message itself)
            var list = q.Where(x => lastMsgId == 0 || (DateTime.Parse(S(x, "msgId")) - new DateTime(1970, 1, 1, 8, 0, 0)).TotalMilliseconds < lastMsgId).OrderByDescending(x => (long)x["id"]).ToList();
            return Store.Ok(new JObject { ["list"] = new JArray(list.Take(pageSize).Reverse()), ["total"] = list.Count, ["hasMore"] = list.Count > pageSize });
        }

        // A question put to a company robot: kept for the history, and answered from the company's robot questions.
        // An answer the client reports (isAsk 0) is kept as the robot's (sender mId) to the member.
        static JObject RobotMessage(string myId, JObject body)
        {
            string ppId = S(body, "ppId");
            JObject c = Store.Company(ppId);
            if (c == null || c["robot"] == null) return Store.Reply("1", "企业不存在", null);
            bool isAsk = S(body, "isAsk") == "1";
            var ask = Store.NewMessage(2, isAsk ? myId : S(body, "mId"), isAsk ? S(body, "mId") : myId, ppId, S(body, "content"), "", "", isAsk ? "ask" : "answer");
            ask["robotId"] = S(body, "mId");
            if (!isAsk) return Store.Ok(ask);
            JObject best = Robot.Match(c, S(body, "content"));
            if (best == null) return Store.Ok(new JObject { ["answer"] = "", ["question"] = S(body, "content") });
            return Store.Ok(new JObject { ["answer"] = S(best, "answer"), ["question"] = S(best, "question"), ["outUrl"] = S(best, "outUrl"), ["id"] = S(best, "id") });
        }
    }
}
