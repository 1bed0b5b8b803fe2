/*
 * Runs a phone login end to end against a real server process and reads the reply back with
 * PersonInfo, the same way the client does. The constructor starts the server executable under
 * mono on four free loopback ports and waits until it reports its socket RPC listener, and Dispose
 * kills that process after each test. Login registers ack callbacks, starts Service on the RPC
 * port and waits for authentication. It then sends the login request under the tag "Login" and
 * waits for the reply routed to that tag. The single test logs in once with the right password and
 * once with a wrong one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using solnotra;
using Xunit;

namespace SOLNOTRA.Tests
{
    /// <summary>
    /// A phone login as SolnotraLogin sends it (method, tag "Login", body), through Service, against the server
    /// stand-in (stubs/SolnotraServer) started here on free ports, read back with the client's PersonInfo.
    /// </summary>
    public class ServerLoginTests : IDisposable
    {
        private readonly Process server;
        private readonly int rpcPort;

        public ServerLoginTests()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Climbs parent directories from the test output folder until it reaches the one
            // holding SOLNOTRA.sln, so the server executable can be located relative to the
            // solution root.
            while (!File.Exists(Path.Combine(root, "SOLNOTRA.sln")))
            {
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            }
            // Only the first port is used by the client, as the RPC port; the other three just
            // have to be free so the server can bind its remaining listeners.
            int[] ports = RemoteControlTests.FreePorts(4);
            rpcPort = ports[0];
            string args = Path.Combine(root, "stubs/SolnotraServer/bin/Debug/SolnotraServer.exe") + " --bind 127.0.0.1 --http-port " + ports[1] + " --robot-port " + ports[2] + " --rpc-port " + rpcPort + " --omcs-port " + ports[3];
            server = Process.Start(new ProcessStartInfo("mono", args) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            string line;
            // Skips server output until the line announcing the socket RPC listener; a null line
            // means the process ended first, which the assertion below reports.
            while ((line = server.StandardOutput.ReadLine()) != null && !line.StartsWith("socket RPC on"))
            {
            }
            Assert.NotNull(line);
            // Keeps draining standard output in the background so the server cannot block on a
            // full pipe once startup is done.
            new Thread(() => server.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
        }

        private solnotra.DataType.PersonInfo Login(string phone, string pwd)
        {
            ManualResetEvent authed = new ManualResetEvent(false);
            ManualResetEvent replied = new ManualResetEvent(false);
            string reply = null;
            // Both callbacks are registered before Startup, so neither the authed notice nor the
            // reply can arrive before anyone is listening for it.
            Service.RegisterAckCallBackFun("OnAuthed", (t, m) => authed.Set());
            Service.RegisterAckCallBackFun("Login", (t, m) => { reply = m; replied.Set(); });
            Assert.True(Service.Startup(Service.OnConnected, Service.OnAuthed, Service.OnMessage, Service.OnAck, true, "127.0.0.1", rpcPort));
            Assert.True(authed.WaitOne(5000));
            Dictionary<Object, Object> pattern = new Dictionary<Object, Object>();
            pattern.Add("phone", phone);
            pattern.Add("pwd", pwd);
            pattern.Add("deviceToken", Func.deviceToken);
            pattern.Add("type", Func.LoginType);
            // The tag bytes "Login" are what route the ack to the callback above; the uuid is left
            // empty and the body is the JSON of the four login fields.
            Assert.True(Service.Request(4, "LoginApp.memberLoginByPhone", Encoding.UTF8.GetBytes("Login"), "", Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(pattern))));
            Assert.True(replied.WaitOne(5000));
            // Cancelling both callbacks lets the second Login call in the same test register fresh
            // ones that capture its own events and reply variable.
            Service.CancelAckCallBackFun("Login");
            Service.CancelAckCallBackFun("OnAuthed");
            return new solnotra.DataType.PersonInfo(reply);
        }

        [Fact]
        public void PhoneLoginOfAMemberIsAcceptedAndAWrongPasswordRefusedWithTheServersInfo()
        {
            solnotra.DataType.PersonInfo ok = Login("+8613800000001", "abc123");
            Assert.Equal("0", ok.state);
            Assert.Equal("100001", ok.memId);
            Assert.Equal("张伟", ok.name);
            Assert.Equal("200001", ok.ppId);
            Assert.False(string.IsNullOrEmpty(ok.token));

            solnotra.DataType.PersonInfo refused = Login("+8613800000001", "wrong");
            // A refused login must carry a non-"0" state and the server's own message text, and it
            // must leave the token empty rather than null.
            Assert.NotEqual("0", refused.state);
            Assert.Equal("密码错误", refused.info);
            Assert.Equal("", refused.token);
        }
    }
}
