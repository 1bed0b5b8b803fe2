// Stands in for the SOLNOTRA server's websocket (Func.WebsocketUrl, /ws?user=<company>_<shortCode>&token=):
// answers the gateway methods of Model/Gateway.cs for the devices in the data file. The VPN and the serial
// bridge are devices: nothing is done on the network, the outcome is recorded for cloud.query.QueryConfigUpdate.
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace SolnotraServer
{
    public class GatewaySocket : WebSocketBehavior
    {
        string user = "";

        protected override void OnOpen()
        {
            user = Context.QueryString["user"] ?? "";
            bool known;
            lock (Store.Lock) known = Store.MemberByToken(Context.QueryString["token"]) != null;
            Console.WriteLine("[ws] open user={0} token {1}", user, known ? "ok" : "unknown");
            if (!known)
            {
                Send(Store.Reply("-1", "需要登录", null).ToString(Formatting.None));
                Sessions.CloseSession(ID);
                return;
            }
            Send(Store.Reply("0", "连接成功", new JObject { ["user"] = user }).ToString(Formatting.None));
        }

        protected override void OnMessage(MessageEventArgs e)
        {
            JObject req = JObject.Parse(e.Data);
            string method = Store.S(req, "method");
            string info;
            var result = new JObject { ["method"] = method, ["tag"] = Store.S(req, "tag"), ["shortCode"] = Store.S(req, "shortCode"), ["ppId"] = Store.S(req, "ppId") };
            lock (Store.Lock)
            {
                JObject device = Store.Arr("devices").Cast<JObject>().FirstOrDefault(d => Store.S(d, "shortCode") == Store.S(req, "shortCode") && Store.S(d, "ppId") == Store.S(req, "ppId"));
                bool vpn = method == "StartGwVpn" || method == "StopGwVpn";
                bool serial = method == "StartGwSerialBridge" || method == "StopGwSerialBridge";
                if (!vpn && !serial) info = "未知方法";
                else if (device == null || Store.S(device, "isOnline") != "1") info = "设备离线";
                else if (serial && Store.S(device, "commType") != "串口") info = "设备不支持";
                else
                {
                    info = "OK";
                    device["connected"] = method.StartsWith("Start") ? "1" : "0";
                    result["params"] = req["params"];
                    Store.GatewayResults.Add(new JObject { ["domain"] = Store.S(device, "oidCode"), ["timestamp"] = DateTimeOffset.Now.ToUnixTimeMilliseconds(), ["params"] = result.DeepClone() });
                }
            }
            result["result"] = info;
            Console.WriteLine("[ws] {0} {1} -> {2}", method, Store.S(req, "shortCode"), info);
            Send(new JObject { ["state"] = 13, ["info"] = info, ["params"] = result }.ToString(Formatting.None));
        }
    }
}
