using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ChatListItem11 = _ChatPanel.Chatpanel11.ChatListItem11;
using _ChatPanel11 = _CustomChatPanel._ChatPanel11;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using solnotra;
using solnotra.RightPanel;
using solnotra.Tool;
using Xunit;
using static SOLNOTRA.Tests.ChatBubbleClickTests;
using static SOLNOTRA.Tests.StartScreensTests;

namespace SOLNOTRA.Tests
{
    /// <summary>
    /// 张伟's main window (ChatSendTests' window on the server stand-in) chatting with 李娜, whose client is a second
    /// connection to the same server: what she sends reaches him as the server pushes it.
    /// </summary>
    public class TwoClientChatTests : IClassFixture<ChatSendTests.Server>
    {
        private readonly ChatSendTests chats;
        private readonly ChatSendTests.Server server;

        public TwoClientChatTests(ChatSendTests.Server server)
        {
            this.server = server;
            chats = new ChatSendTests(server);
        }

        private object Run(string method, params object[] args)
        {
            return typeof(ChatSendTests).GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic).Invoke(chats, args);
        }

        /// <summary>Raises a control's own On... method, or the handler it has wired to that event (sender null).</summary>
        private static void Raise(object control, string method, EventArgs e)
        {
            MethodInfo m = control.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic).Single(x => x.Name == method);
            m.Invoke(control, m.GetParameters().Length == 1 ? new object[] { e } : new object[] { null, e });
        }

        /// <summary>李娜 (13800000002) logs in on a connection of her own and sends 张伟 (100001) this content.</summary>
        private void FromLiNa(string content)
        {
            int port = ((IPEndPoint)((TcpListener)Field(server, "relay")).LocalEndpoint).Port;
            using (TcpClient client = new TcpClient("127.0.0.1", port))
            {
                StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
                Func<string, JObject, string, JObject> request = (method, body, token) =>
                {
                    JObject frame = new JObject { ["act"] = 4, ["method"] = method, ["tag"] = method, ["uuid"] = token, ["body"] = body.ToString() };
                    byte[] line = Encoding.UTF8.GetBytes(frame.ToString(Newtonsoft.Json.Formatting.None) + "\n");
                    client.GetStream().Write(line, 0, line.Length);
                    JObject reply;
                    while ((string)(reply = JObject.Parse(reader.ReadLine()))["tag"] != method)
                    {
                    }
                    return JObject.Parse((string)reply["body"]);
                };
                string lina = (string)request("LoginApp.memberLoginByPhone", new JObject { ["phone"] = "+8613800000002", ["pwd"] = "abc123", ["type"] = Func.LoginType }, "")["params"]["token"];
                request("MessageApp.ChatSendMsg", new JObject { ["device"] = Func.LoginType, ["type"] = "0", ["recver"] = "100001", ["content"] = content, ["token"] = lina }, lina);
            }
        }

        /// <summary>
        /// 张伟 opens his chat with this friend, as ChatSendTests does, and waits until it shows its first history page:
        /// the server's records rebuild the chat then, and a message that came before shows from its record (a location
        /// without its map picture as a picture), not as it came in.
        /// </summary>
        private FriendChat OpenChat(MainForm form, string id, string name)
        {
            FriendChat chat = (FriendChat)Run("OpenChat", form, id, name);
            _ChatPanel11 panel = (_ChatPanel11)Field(chat, "_ChatPanel1");
            WaitFor(() => panel.ShowLoadingOrMore != _ChatPanel11.ShowLoadingOrMoreType.LoadFailToNoRecord && panel.ShowLoadingOrMore != _ChatPanel11.ShowLoadingOrMoreType.LodingFail);
            return chat;
        }

        /// <summary>A left click on the chat panel at this point of its content, as drawn.</summary>
        private static void ClickAt(FriendChat chat, PointF at)
        {
            _ChatPanel11 panel = (_ChatPanel11)Field(chat, "_ChatPanel1");
            panel.Refresh();
            object bar = Field(panel, "chatVScroll");
            int scroll = (int)bar.GetType().GetProperty("Value").GetValue(bar);
            Raise(panel, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, (int)at.X, (int)at.Y - scroll, 0));
        }

        private static PointF Middle(RectangleF r)
        {
            return new PointF(r.X + r.Width / 2, r.Y + r.Height / 2);
        }

        // A chat opened on a fresh user folder shows the server's history (but its oldest message, the page's
        // boundary): 李娜's messages on her side (the received kind), her file as a file.
        [Fact]
        public void HistoryFromTheServerKeepsTheSenderAndShowsAFileAsAFile()
        {
            FromLiNa("你好");
            FromLiNa("早上好");
            FromLiNa("File=合同.txt,NFile=k29.txt,Size=12.00B,Type=File,Image=");
            MainForm form = (MainForm)Run("OpenMainForm");
            try
            {
                FriendChat chat = OpenChat(form, "100002", "李娜");

                Assert.Equal(ChatListItem11.MessageType.Other, Bubble(chat, b => b.MessageContent == "早上好").messageType);
                ChatListItem11 file = Bubble(chat, b => b.Filename == "合同.txt");
                Assert.Equal(ChatListItem11.MessageType.Other, file.messageType);
            }
            finally
            {
                Run("Close", form);
            }
        }

        // A picture 李娜 sends to the open chat shows as a picture bubble, which gets the picture once it is
        // downloaded from the OSS stand-in.
        [Fact]
        public void ReceivedPictureShowsAndGetsItsDownloadedImage()
        {
            MainForm form = (MainForm)Run("OpenMainForm");
            try
            {
                FriendChat chat = OpenChat(form, "100002", "李娜");
                string oss = Path.Combine(Environment.GetEnvironmentVariable("SOLNOTRA_OSS_FOLDER"), Func.OssClientPara.bucketName, "k29.png");
                Directory.CreateDirectory(Path.GetDirectoryName(oss));
                new Bitmap(40, 30).Save(oss, ImageFormat.Png);
                FromLiNa("img=k29.png,k29.png,40,30");

                ChatListItem11 picture = Bubble(chat, b => b.ContentType == ChatListItem11.SendOrReceiveContentType.PictureContent && b.ContentImage != null && b.ContentImage.Width == 40);
                Assert.Equal(ChatListItem11.MessageType.Receive, picture.messageType);
            }
            finally
            {
                Run("Close", form);
            }
        }

        // A click on the first emoji of the emoji panel puts its code in the input; Enter sends it, and the
        // sent bubble holds the emoji in place of the code.
        [Fact]
        public void PickedEmojiGoesInAsItsCodeAndIsSentAndShown()
        {
            MainForm form = (MainForm)Run("OpenMainForm");
            try
            {
                FriendChat chat = OpenChat(form, "100002", "李娜");
                Raise(chat, "pictureBoxbiaoqing_MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                Control emoji = (Control)Field(Field(chat, "expressionform"), "expressionPackage1");
                emoji.Refresh();
                object first = ((System.Collections.IEnumerable)emoji.GetType().GetProperty("Items").GetValue(emoji)).Cast<object>().First();
                Point at = Point.Round(Middle((Rectangle)first.GetType().GetProperty("Bounds").GetValue(first)));
                Raise(emoji, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, at.X, at.Y, 0));
                Raise(emoji, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0));
                Raise(emoji, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0));

                Assert.Equal("[Emoji__1.gif]", ((Control)Field(chat, "chatBox1")).Text);
                Raise(chat, "richTextBox1_KeyDown", new KeyEventArgs(Keys.Return));
                JObject body = server.Body("MessageApp.ChatSendMsg", b => (string)b["recver"] == "100002" && ((string)b["content"]).Contains("Emoji"));
                Assert.Equal("[Emoji__1.gif]", (string)body["content"]);
            }
            finally
            {
                Run("Close", form);
            }
            // The chat shows a text's emoji codes as the placeholders [表情符号N] with the images in ListEmoji (read
            // from the entry assembly's resources, so not in the test runner): the panel draws the image in its place.
            using (_ChatPanel11 panel = new _ChatPanel11 { Width = 600, Height = 400 })
            using (Bitmap red = new Bitmap(16, 16))
            using (Bitmap drawn = new Bitmap(600, 400))
            {
                Graphics.FromImage(red).Clear(Color.Red);
                ChatListItem11 text = new ChatListItem11(ChatListItem11.MessageType.Other, "好[表情符号0]", null, "100002", "", "1");
                text.ListEmoji = new System.Collections.Generic.List<Image> { red };
                panel.Items.Add(text);
                panel.DrawToBitmap(drawn, new Rectangle(0, 0, 600, 400));
                Assert.Contains(Enumerable.Range(text.TextRect.Left, text.TextRect.Width), x => drawn.GetPixel(x, text.TextRect.Top + text.TextRect.Height / 2).ToArgb() == Color.Red.ToArgb());
            }
        }

        // A location 李娜 sends ([地理定位image:lng:lat:name]) is a location bubble; a click on it starts
        // BMap\OpenMap.exe on "lat,lng,name" (the point in the map's coordinates).
        [Fact]
        public void ClickedLocationOpensTheMapOnItsPointAndName()
        {
            MainForm form = (MainForm)Run("OpenMainForm");
            try
            {
                bool deletecfg = false;
                XmlHelper.OperationTotalXml1(Func.SOLNOTRAExePath, ref deletecfg, "v.xml", "u.zip");
                string map = (string)Run("Recorder", Path.Combine(Func.SOLNOTRAExePath, "BMap", "OpenMap.exe"));
                FriendChat chat = OpenChat(form, "100002", "李娜");
                FromLiNa("[地理定位:106.58:29.56:解放碑]");

                ClickAt(chat, Middle(Bubble(chat, b => b.ContentType == ChatListItem11.SendOrReceiveContentType.PictureMap).TextRect));
                string[] args = ((string[])Run("StartedWith", map)).Single().Split(',');
                Assert.Equal("解放碑", args[2]);
                Assert.InRange(double.Parse(args[0]), 29.56, 29.58);
                Assert.InRange(double.Parse(args[1]), 106.58, 106.60);
            }
            finally
            {
                Run("Close", form);
            }
        }

        // A click on the link inside 李娜's text opens the browser on that link; a click on the text beside it
        // opens nothing. On a machine without the VC runtime the link first asks to install it; 确定
        // starts the installer beside the client (the build's vcredist_x86.exe), and once it has run the link opens.
        [Fact]
        public void ClickedLinkInATextOpensTheBrowserOnIt()
        {
            MainForm form = (MainForm)Run("OpenMainForm");
            Dictionary<string, string> known = Func.VCRestributeVersion;
            // the runtime versions the client knows, as its start reads them
            XmlHelper.OperationTotalXml2(Func.SOLNOTRAExePath, Path.Combine(Func.SOLNOTRAExePath, "docs"), false);
            XmlHelper.GetVCRestributeVersion(Func.VCRestribute, Func.databasecfg, "", ref Func.VCRestributeVersion);
            Action uninstall = () => Func.VCRestributeVersion.Values.ToList().ForEach(code => Registry.LocalMachine.DeleteSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + code, false));
            uninstall();
            try
            {
                File.Copy("vcredist_x86.exe", Path.Combine(Func.SOLNOTRAExePath, "vcredist_x86.exe"));
                Func.ChromeExePath = (string)Run("Recorder", Path.Combine(Func.SOLNOTRAExePath, "CustomChrome", "CustomChrome.exe"));
                FriendChat chat = OpenChat(form, "100002", "李娜");
                FromLiNa("报告在 http://127.0.0.1/report?q=1 请看");

                ChatListItem11 text = Bubble(chat, b => b.MessageContent.StartsWith("报告在"));
                ClickAt(chat, new PointF(text.TextRect.X + 10, text.TextRect.Y + text.TextRect.Height / 2));
                bool asked = false;
                Timer confirm = new Timer { Interval = 200 };
                confirm.Tick += delegate
                {
                    CommonTiShiKuang ask = Application.OpenForms.OfType<CommonTiShiKuang>().FirstOrDefault();
                    if (ask != null) { confirm.Stop(); asked = true; Raise(Field(ask, "labelok"), "OnMouseUp", Left()); }
                };
                confirm.Start();
                ClickAt(chat, Middle(text.ReleatedRectUrl[0][0]));
                Assert.True(asked);
                WaitFor(Func.InstallVCRunTime);
                Assert.False(File.Exists(Func.ChromeExePath + ".args"));
                ClickAt(chat, Middle(text.ReleatedRectUrl[0][0]));
                Assert.Equal(new[] { "http://127.0.0.1/report?q=1" }, (string[])Run("StartedWith", Func.ChromeExePath));
            }
            finally
            {
                uninstall();
                Func.VCRestributeVersion = known;
                Run("Close", form);
            }
        }

        // The 消息 list's line under 李娜 gives what the first commit gives as the summary of what she sends: "[表情]" for a
        // text with an emoji code (FriendChat's summary of a sent emoji), RemoteDeskAnalyze's "[远程控制协助memid:type:text]"
        // for a remote-desktop request.
        [Fact]
        public void ChatListLineSummarizesAnEmojiTextAndARemoteDesktopRequest()
        {
            MainForm form = (MainForm)Run("OpenMainForm");
            try
            {
                _CUSTOM_CONTROLS.ChatListBox list = (_CUSTOM_CONTROLS.ChatListBox)Field(form, "chatListBox1");
                Func<string> line = () => list.Items.Cast<_CUSTOM_CONTROLS._ChatListBox.ChatListItem>().Where(i => i.ID == "100002").Select(i => i.SubText).FirstOrDefault();
                FromLiNa("好[Emoji__1.gif]");
                WaitFor(() => line() == "[表情]");
                Assert.Equal("[表情]", line());
                FromLiNa("remote={\"memid\":\"100002\",\"type\":\"0\"}");
                WaitFor(() => line() != "[表情]");
                Assert.Equal("[远程控制协助100002:0:]", line());
            }
            finally
            {
                Run("Close", form);
            }
        }

        // The cards 李娜's client sends (card={…}, a company's with "iscloud":"1") show in the open chat as
        // cards, a company's as one, and again when the chat is reopened from its records; a click on the person's card
        // opens his card.
        [Fact]
        public void ReceivedCardsShowAsCardsAndOpenThePersonsCard()
        {
            MainForm form = (MainForm)Run("OpenMainForm");
            try
            {
                FriendChat chat = OpenChat(form, "100002", "李娜");
                FromLiNa("card={\"id\":\"100003\",\"name\":\"王强\",\"avatar\":\"\"}");
                FromLiNa("card={\"id\":\"200001\",\"iscloud\":\"1\",\"name\":\"渝智科技有限公司\",\"avatar\":\"\"}");
                Assert.True(Bubble(chat, b => b.CardName == "渝智科技有限公司").CardIsCloud);
                ChatListItem11 card = Bubble(chat, b => b.CardName == "王强");
                Assert.Equal(ChatListItem11.SendOrReceiveContentType.Card, card.ContentType);
                Assert.False(card.CardIsCloud);

                ClickAt(chat, Middle(card.TextRect));
                Form shown = null;
                WaitFor(() => (shown = Application.OpenForms.OfType<FriendPersonCard>().FirstOrDefault()) != null);
                Assert.NotNull(shown);
                shown.Dispose();

                OpenChat(form, "100003", "王强");
                chat = OpenChat(form, "100002", "李娜");
                Assert.Equal("100003", Bubble(chat, b => b.CardName == "王强").CardMemid);
            }
            finally
            {
                Run("Close", form);
            }
        }

        // 查看更多消息 with nothing older left than the history the chat opened with keeps what the chat shows,
        // 李娜's message that came while the chat was open among it.
        [Fact]
        public void MoreMessagesWithNothingOlderKeepsTheChat()
        {
            FromLiNa("早");
            FromLiNa("早上好呀");
            MainForm form = (MainForm)Run("OpenMainForm");
            try
            {
                FriendChat chat = OpenChat(form, "100002", "李娜");
                FromLiNa("还在吗");
                Bubble(chat, b => b.MessageContent == "还在吗");
                _ChatPanel11 panel = (_ChatPanel11)Field(chat, "_ChatPanel1");
                panel.Refresh();
                ClickAt(chat, Middle(panel.Items.Cast<ChatListItem11>().Single(b => b.MessageContent == "查看更多消息").Bounds));
                WaitFor(() => false, 1);
                Assert.Contains(panel.Items.Cast<ChatListItem11>(), b => b.MessageContent == "还在吗");
            }
            finally
            {
                Run("Close", form);
            }
        }
    }
}
