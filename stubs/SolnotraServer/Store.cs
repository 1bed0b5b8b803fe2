// Stands in for the SOLNOTRA server: its data (members, friends, groups, companies, devices) read from
// data/solnotra-data.json, and everything the client changes while the stand-in runs (tokens, messages,
// friendships, groups, codes), kept in memory only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SolnotraServer
{
    public static class Store
    {
        public static readonly object Lock = new object();
        public static JObject Data;
        public static readonly Dictionary<string, string> Tokens = new Dictionary<string, string>();       // token -> memId
        public static readonly List<JObject> Messages = new List<JObject>();                               // every message stored
        public static readonly Dictionary<string, List<JObject>> Unread = new Dictionary<string, List<JObject>>(); // memId -> not yet delivered
        public static readonly Dictionary<string, string> ValidCodes = new Dictionary<string, string>();   // phone -> code issued
        public static readonly Dictionary<string, string> QrScans = new Dictionary<string, string>();      // uuid -> memId ("" while waiting)
        public static readonly HashSet<string> PaidCompanies = new HashSet<string>();                      // set only by the test-only path
        public static readonly List<JObject> GatewayResults = new List<JObject>();                         // websocket operations done
        static long nextId = 1;
        static DateTime lastMsgTime = DateTime.MinValue;

        public static void Load(string path)
        {
            Data = JObject.Parse(File.ReadAllText(path));
        }

        public static JArray Arr(string name) { return (JArray)Data[name]; }

        public static string S(JToken t, string key) { return t?[key]?.ToString() ?? ""; }

        public static JObject Member(string memIdOrPhone)
        {
            if (string.IsNullOrEmpty(memIdOrPhone)) return null;
            return Arr("members").Cast<JObject>().FirstOrDefault(m => S(m, "memId") == memIdOrPhone || S(m, "phone") == memIdOrPhone || S(m, "phone") == "+86" + memIdOrPhone);
        }

        public static JObject MemberByToken(string token)
        {
            string memId;
            if (token != null && Tokens.TryGetValue(token, out memId)) return Member(memId);
            return null;
        }

        public static string IssueToken(string memId)
        {
            string token = Guid.NewGuid().ToString("N");
            Tokens[token] = memId;
            return token;
        }

        // The person fields a login reply carries (in params).
        public static JObject Person(JObject m, string token)
        {
            return new JObject
            {
                ["memId"] = S(m, "memId"), ["token"] = token, ["phone"] = S(m, "phone"), ["name"] = S(m, "name"),
                ["img"] = S(m, "avatar"), ["avatar"] = S(m, "avatar"), ["ppId"] = S(m, "ppId"), ["password"] = S(m, "password"),
                ["sex"] = S(m, "sex"), ["email"] = S(m, "email"), ["addr"] = S(m, "addr")
            };
        }

        public static JObject Friendship(string memId, string friId)
        {
            return Arr("friendships").Cast<JObject>().FirstOrDefault(f => S(f, "memId") == memId && S(f, "friId") == friId);
        }

        public static void MakeFriends(string a, string b)
        {
            foreach (var pair in new[] { new[] { a, b }, new[] { b, a } })
            {
                if (Friendship(pair[0], pair[1]) == null)
                {
                    Arr("friendships").Add(new JObject { ["memId"] = pair[0], ["friId"] = pair[1], ["note"] = "", ["special"] = "0", ["notDisturb"] = "0", ["top"] = "0", ["showPhone"] = "1", ["showPpId"] = "1" });
                }
            }
        }

        public static JObject Group(string id)
        {
            return Arr("groups").Cast<JObject>().FirstOrDefault(g => S(g, "id") == id);
        }

        public static JObject GroupMember(JObject g, string memId)
        {
            return ((JArray)g["members"]).Cast<JObject>().FirstOrDefault(x => S(x, "memId") == memId);
        }

        public static JObject Company(string ppId)
        {
            return Arr("companies").Cast<JObject>().FirstOrDefault(c => S(c, "ppId") == ppId);
        }

        // The next free number after the highest id in a list of the data (members, groups).
        public static string NewId(string list, string key)
        {
            return (Arr(list).Select(x => { long n; return long.TryParse(S(x, key), out n) ? n : 0; }).DefaultIfEmpty(0).Max() + 1).ToString();
        }

        // A message as stored and pushed: msgId is its time (the client parses it as a date),
        // id a number that getHistory pages by.
        public static JObject NewMessage(int msgType, string sender, string recver, string groupId, string content, string at, string standby1, string standby1Type, bool keep = true)
        {
            DateTime now = DateTime.Now;
            if (now <= lastMsgTime) now = lastMsgTime.AddMilliseconds(1);
            lastMsgTime = now;
            JObject s = Member(sender);
            JObject g = string.IsNullOrEmpty(groupId) ? null : Group(groupId);
            var msg = new JObject
            {
                ["id"] = nextId++, ["msgId"] = now.ToString("yyyy-MM-dd HH:mm:ss.fff"), ["msgType"] = msgType,
                ["sender"] = sender, ["recver"] = recver, ["groupId"] = groupId ?? "", ["groupName"] = S(g, "name"),
                ["name"] = S(s, "name"), ["avatar"] = S(s, "avatar"), ["content"] = content ?? "", ["at"] = at ?? "",
                ["standby1"] = standby1 ?? "", ["standby1Type"] = standby1Type ?? ""
            };
            if (keep) Messages.Add(msg);
            return msg;
        }

        // Hands a message to the receiver's live connection, or keeps it unread for getUnreadMsgs.
        public static void Deliver(string memId, JObject msg)
        {
            if (RpcServer.Push(memId, "NewMessage", new JObject { ["state"] = "0", ["info"] = "", ["params"] = new JObject { ["msgs"] = msg } }.ToString(Formatting.None))) return;
            if (!Unread.ContainsKey(memId)) Unread[memId] = new List<JObject>();
            Unread[memId].Add(msg);
            Console.WriteLine("[msg] {0} offline: message {1} kept unread", memId, msg["msgId"]);
        }

        public static JObject Reply(string state, string info, JToken @params)
        {
            return new JObject { ["state"] = state, ["info"] = info, ["params"] = @params ?? new JObject() };
        }

        public static JObject Ok(JToken @params) { return Reply("0", "成功", @params); }
    }
}
