using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using _ChatPanel.ChatSet;
using _ChatPanel.TrayControl;
using _CustomChatPanel;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using solnotra;
using solnotra.RightPanel;
using solnotra.Tool;
using Xunit;
using static SOLNOTRA.Tests.StandInLayoutTests;
using ChatListItem11 = _ChatPanel.Chatpanel11.ChatListItem11;

namespace SOLNOTRA.Tests
{
    // Chat extras through MainForm on a fresh user folder with the socket server of ChatPanelsTests
    // (requests kept, replies set by tag or method): the chat's "查看更多消息" row, the group card's rename and
    // my-nickname rows, the tray message window's per-conversation ignore, remote-desktop presence, and an office
    // approval notice opened from the company robot chat. Each click goes through the control's own mouse events.
    public class ChatExtrasTests : IDisposable
    {
        private readonly ChatPanelsTests panels = new ChatPanelsTests();

        public void Dispose()
        {
            panels.Dispose();
        }

        private static MouseEventArgs LeftAt(int x, int y)
        {
            return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
        }

        private static T Field<T>(object o, string name)
        {
            return (T)ChatPanelsTests.Field(o, name);
        }

        // How far a chat panel is scrolled down.
        private static int Scrolled(_ChatPanel11 list)
        {
            object scroll = ChatPanelsTests.Field(list, "chatVScroll");
            return (int)scroll.GetType().GetProperty("Value").GetValue(scroll);
        }

        // The "查看更多消息" row above a chat's first page asks the server for the page before the first
        // shown message, and that page is added.
        [Fact]
        public void MoreMessagesRowAsksForThePageBeforeTheFirstShownMessage()
        {
            panels.replies["MessageApp.getHistory"] = "{\"state\":\"0\",\"info\":\"\",\"params\":{\"list\":[" +
                string.Join(",", Enumerable.Range(0, 21).Select(i => ChatPanelsTests.Message("2026-12-13 10:00:" + i.ToString("00") + ".000", "100020", "100001", "第" + i + "条"))) + "],\"total\":30}}";
            panels.OpenMainForm();
            FriendChat chat = panels.OpenChat("100020", "李四", false);
            _ChatPanel11 list = Field<_ChatPanel11>(chat, "_ChatPanel1");
            ChatPanelsTests.WaitFor(() => list.Items.Count >= 21 && list.Items.Cast<ChatListItem11>().Any(i => i.MessageContent == "查看更多消息" && i.Bounds.Height > 0));
            int shown = list.Items.Count;
            lock (panels.requests)
            {
                panels.replies["MessageApp.getHistory"] = "{\"state\":\"0\",\"info\":\"\",\"params\":{\"list\":[" +
                    string.Join(",", Enumerable.Range(55, 5).Select(i => ChatPanelsTests.Message("2026-12-13 09:59:" + i + ".000", "100001", "100020", "早" + i))) + "," +
                    ChatPanelsTests.Message("2026-12-13 10:00:00.000", "100020", "100001", "第0条") + "],\"total\":6}}";
            }

            ChatListItem11 more = list.Items.Cast<ChatListItem11>().First(i => i.MessageContent == "查看更多消息");
            Raise(list, "OnMouseClick", LeftAt(10, more.Bounds.Y + 2 - Scrolled(list)));

            JObject body = ChatPanelsTests.Body(panels.Sent("MessageApp.getHistory", 2));
            Assert.Equal((long)(new DateTime(2026, 12, 13, 10, 0, 0) - new DateTime(1970, 1, 1, 8, 0, 0)).TotalMilliseconds + 1, (long)body["lastMsgId"]);
            ChatPanelsTests.WaitFor(() => list.Items.Count >= shown + 5);
            Assert.Contains(list.Items.Cast<ChatListItem11>(), i => i.MessageContent == "早55");
        }

        // The edit icons of the group card's name row and my-nickname row open their boxes; their confirm
        // buttons send the new group name (GroupApp.groupSetting) and my nickname in it (FriendsEditApp.editNoteName).
        [Fact]
        public void GroupCardNameAndNicknameRowsSendTheNewValues()
        {
            panels.OpenMainForm(panels.ServeHttp());
            GroupDetailRight card = panels.OpenGroupCard(panels.OpenChat("300001", "示例群", true));
            GroupDeatail list = Field<GroupDeatail>(card, "groupDeatail1");
            Func<GroupDeatail.GroupDetailItemState, GroupDetailItem> row = state => list.Items.Cast<GroupDetailItem>().First(i => i.ItemState == state);
            ChatPanelsTests.WaitFor(() => row(GroupDeatail.GroupDetailItemState.MyNickName).ImageClickRect.Width > 0);

            foreach (GroupDeatail.GroupDetailItemState state in new[] { GroupDeatail.GroupDetailItemState.QunTitle, GroupDeatail.GroupDetailItemState.MyNickName })
            {
                // the middle of the row's 15x14 edit icon
                GroupDetailItem item = row(state);
                Raise(list, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, item.ImageClickRect.X + 7, item.Bounds.Y + item.Bounds.Height / 2, 0));
                Raise(list, "OnClick", EventArgs.Empty);
            }
            Assert.True(Field<Control>(card, "panelxiugaiqun").Visible);
            Assert.True(Field<Control>(card, "panelxiugainickname").Visible);

            Field<TextBox>(card, "textBoxxiugaiqun").Text = "新群名";
            Raise(Field<Control>(card, "pictureBoxxiugaiqun"), "OnMouseUp", LeftAt(1, 1));
            JObject body = ChatPanelsTests.Body(panels.Sent("GroupApp.groupSetting"));
            Assert.Equal("300001", (string)body["groupId"]);
            Assert.Equal("新群名", (string)body["value"]);

            Field<TextBox>(card, "textBoxxiugainickname").Text = "老王";
            Raise(Field<Control>(card, "pictureBoxxiunickname"), "OnMouseUp", LeftAt(1, 1));
            body = ChatPanelsTests.Body(panels.Sent("FriendsEditApp.editNoteName"));
            Assert.Equal("300001", (string)body["groupId"]);
            Assert.Equal("老王", (string)body["name"]);
        }

        // A row's "忽略" in the tray message window clears that conversation's unread count only.
        [Fact]
        public void TrayWindowIgnoreOnARowClearsOnlyThatConversation()
        {
            MainForm form = panels.OpenMainForm();
            Dictionary<string, int> unread = Field<Dictionary<string, int>>(form, "FriendWeiDuList");
            panels.Push("100020", "你好");
            panels.Push("100030", "在吗");
            ChatPanelsTests.WaitFor(() => unread.Count == 2);
            TrayIconForm tray = Field<TrayIconForm>(form, "form");
            tray.UpdateItemView();
            tray.Show();
            try
            {
                TrayControl rows = Field<TrayControl>(tray, "trayItems");
                List<TrayItem> items = Field<List<TrayItem>>(rows, "items");
                ChatPanelsTests.WaitFor(() => items.Count == 2 && items.All(i => i.RectIngore.Width > 0));
                RectangleF ignore = items.First(i => i.Memid == "100020").RectIngore;

                Raise(rows, "OnMouseClick", LeftAt((int)ignore.X + 2, (int)ignore.Y + 2));

                Assert.False(unread.ContainsKey("100020") && unread["100020"] > 0);
                Assert.True(unread["100030"] > 0);
                Assert.Equal(new[] { "100030" }, items.Select(i => i.Memid));
            }
            finally
            {
                tray.Hide();
            }
        }

        // Asking for the friend's desktop asks the remote-desktop server (the configured one) whether the
        // friend has a live client; only then does the request go to the friend.
        [Fact]
        public void RemoteDesktopRequestGoesOutOnlyWhenTheServerHasTheFriendOnline()
        {
            panels.OpenMainForm();
            FriendChat chat = panels.OpenChat("100020", "李四", false);
            Func.RemoteServerIP = "127.0.0.1";
            Func.RemoteServerPort = ((IPEndPoint)panels.listener.LocalEndpoint).Port;
            ToolStripItem ask = Field<ContextMenuStrip>(Field<Control>(chat, "pictureBoxyuancheng"), "menu").Items[0];
            try
            {
                panels.replies["OMCS.IsUserOnline"] = "{\"state\":\"0\",\"info\":\"成功\",\"params\":{\"online\":\"0\"}}";
                ask.PerformClick();
                Assert.Equal("100020", (string)ChatPanelsTests.Body(panels.Sent("OMCS.IsUserOnline"))["userID"]);
                ChatPanelsTests.WaitFor(() => false, 1);
                lock (panels.requests) Assert.DoesNotContain(panels.requests, r => (string)r["method"] == "MessageApp.ChatSendMsg");

                panels.replies["OMCS.IsUserOnline"] = "{\"state\":\"0\",\"info\":\"成功\",\"params\":{\"online\":\"1\"}}";
                ask.PerformClick();
                JObject body = ChatPanelsTests.Body(panels.Sent("MessageApp.ChatSendMsg"));
                Assert.Equal("100020", (string)body["recver"]);
                Assert.Equal("0", (string)JObject.Parse(((string)body["content"]).Substring("remote=".Length))["type"]);
            }
            finally
            {
                Func.RemoteID = "";
            }
        }

        // A friend's remote-desktop message ("remote={memid,type}") as the server pushes it.
        private void PushRemote(string type)
        {
            panels.Push("100020", "remote={\\\"memid\\\":\\\"100020\\\",\\\"type\\\":\\\"" + type + "\\\"}");
        }

        private string RemoteSent(int count)
        {
            return (string)JObject.Parse(((string)ChatPanelsTests.Body(panels.Sent("MessageApp.ChatSendMsg", count))["content"]).Substring("remote=".Length))["type"];
        }

        // The friend's request to be controlled ("1") shows 接受/拒绝 in his chat; 接受 opens the remote-desktop
        // window on this, the controlling, side and answers "3".
        [Fact]
        public void FriendsRemoteRequestShowsAcceptAndAcceptOpensTheRemoteDesk()
        {
            panels.OpenMainForm();
            FriendChat chat = panels.OpenChat("100020", "李四", false);
            try
            {
                PushRemote("1");
                ChatPanelsTests.WaitFor(() => Field<Control>(chat, "panelaccept").Visible);
                Assert.Equal("请求您远程控制他的电脑", Field<Label>(chat, "label2").Text);

                Raise(Field<Control>(chat, "labelaccept"), "OnMouseUp", LeftAt(1, 1));

                Assert.True(Func.remoteform != null && Func.remoteform.Visible && Func.remoteform.FriendId == "100020");
                Assert.Equal("3", RemoteSent(1));
            }
            finally
            {
                if (Func.remoteform != null) Func.remoteform.Dispose();
                Func.RemoteID = "";
            }
        }

        // The friend's answer to our request: a refusal ("4") ends it, so we can ask again; an acceptance ("3")
        // opens the remote-desktop window, and the chat opened again shows the session with 断开.
        [Fact]
        public void FriendsAnswerEndsOrStartsOurRemoteRequest()
        {
            panels.OpenMainForm();
            FriendChat chat = panels.OpenChat("100020", "李四", false);
            Func.RemoteServerIP = "127.0.0.1";
            Func.RemoteServerPort = ((IPEndPoint)panels.listener.LocalEndpoint).Port;
            panels.replies["OMCS.IsUserOnline"] = "{\"state\":\"0\",\"info\":\"成功\",\"params\":{\"online\":\"1\"}}";
            ToolStripItem ask = Field<ContextMenuStrip>(Field<Control>(chat, "pictureBoxyuancheng"), "menu").Items[0];
            try
            {
                ask.PerformClick();
                Assert.Equal("0", RemoteSent(1));
                PushRemote("4");
                ChatPanelsTests.WaitFor(() => !Field<Control>(chat, "panelremote").Visible);

                ask.PerformClick();
                Assert.Equal("0", RemoteSent(2));
                PushRemote("3");
                ChatPanelsTests.WaitFor(() => Func.remoteform != null && Func.remoteform.Visible);
                panels.OpenChat("100030", "王五", false);
                chat = panels.OpenChat("100020", "李四", false);
                Assert.Equal("您正在控制", Field<Label>(chat, "label1").Text);
                Assert.True(Field<Control>(chat, "paneldisconnect").Visible);
            }
            finally
            {
                if (Func.remoteform != null) Func.remoteform.Dispose();
                Func.RemoteID = "";
            }
        }

        // An approval notice pushed by the office web app shows in the company robot chat as an approval card;
        // a click marks it read ("[审批3") and opens its details in the browser with the auth code.
        [Fact]
        public void ApprovalNoticeOpensItsDetailsAndIsMarkedRead()
        {
            const string VcKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{approval-test}";
            panels.httpReplies["/webPP/api/getAuthCode"] = "{\"state\":\"0\",\"info\":\"\",\"params\":{\"authCode\":\"ac1\"}}";
            MainForm form = panels.OpenMainForm(panels.ServeHttp());
            Field<List<Func.MyConcerdEnterPriseInfo>>(form, "MyConcerd").Add(new Func.MyConcerdEnterPriseInfo { pubActId = "200001", pubActName = "渝智科技", ModuleStatus = 2 });
            // the company's smart robot chat, as a click on its row of the 业务圈 list opens it
            ChatPanelsTests.Call(form, "ConstructCommanyRobotChat", "200001", "0");
            RobotChat robot = (RobotChat)MainForm.RightPanelForm[MainForm.PanelName.RobotChat];
            ChatPanelsTests.Call(form, "UpdateRightPanel", false, robot);
            _ChatPanel11 list = Field<_ChatPanel11>(robot, "_ChatPanel1");
            // the notice is pushed to the chat as a user has it open: its history loaded and shown under the "查看更多消息" row
            ChatPanelsTests.WaitFor(() => list.Items.Cast<ChatListItem11>().Any(i => i.MessageContent == "查看更多消息"));
            string standby = "{\"ppId\":\"200001\",\"ppName\":\"渝智科技\",\"mId\":\"0\",\"mName\":\"云办公\",\"type\":\"10\",\"flowApplicationFormCreateId\":\"100002\","
                + "\"flowApplicationFormCreateName\":\"李娜\",\"flowApplicationFormId\":\"77\",\"flowApplicationFormName\":\"请假\",\"flowApplicationFormStatus\":\"1\"}";
            JObject message = new JObject { ["id"] = 1, ["msgId"] = "2026-12-13 10:00:00.000", ["msgType"] = 2, ["sender"] = "200001", ["recver"] = "100001", ["groupId"] = "200001",
                ["content"] = "云办公通知", ["standby1"] = standby, ["standby1Type"] = "10" };
            form.UpdateNewMessage("NewMessage", string.Join(",", Encoding.UTF8.GetBytes(new JObject { ["state"] = "0", ["params"] = new JObject { ["msgs"] = message } }.ToString())));
            Func<ChatListItem11> card = () => list.Items.Cast<ChatListItem11>().FirstOrDefault(i => i.OfficetTitle != null && i.OfficetTitle.StartsWith("[审批"));
            ChatPanelsTests.WaitFor(() => card() != null && card().TextRect.Width > 0);
            Assert.StartsWith("[审批0;李娜;", card().OfficetTitle);
            try
            {
                Registry.LocalMachine.CreateSubKey(VcKey).Dispose();
                Func.VCRestributeVersion["approval"] = "{approval-test}";
                Func.ChromeExePath = ChatSendTests.Recorder(Path.Combine(Func.SOLNOTRAExePath, "CustomChrome", "CustomChrome.exe"));
                Rectangle bubble = card().TextRect;

                Raise(list, "OnMouseClick", LeftAt(bubble.X + bubble.Width / 2, bubble.Y + bubble.Height / 2 - Scrolled(list)));

                Assert.StartsWith("[审批3;李娜;", XmlHelper4.GetRobotRecord(Func.robottabelname, "200001", "0", Func.database, "2099-01-01", 10, true).Single().chatrecord);
                ChatPanelsTests.WaitFor(() => File.Exists(Func.ChromeExePath + ".args") && new FileInfo(Func.ChromeExePath + ".args").Length > 0, 5);
                Assert.Contains("approvalDetail?id=77&flowApplicationFormStatus=1&authcode=ac1", File.ReadAllText(Func.ChromeExePath + ".args"));
            }
            finally
            {
                Func.VCRestributeVersion.Remove("approval");
                Registry.LocalMachine.DeleteSubKey(VcKey, false);
            }
        }

        // In the screenshot window a double-click inside the dragged selection finishes with it: the
        // selection's picture goes out as JieTuFinish.
        [Fact]
        public void DoubleClickInsideTheSelectionFinishesTheScreenshot()
        {
            using (solnotra.ScreenCapture.FrmCapture capture = new solnotra.ScreenCapture.FrmCapture())
            {
                var raised = new List<About.ClickMoreItemEventArgs>();
                capture.ClickSend += (sender, e) => raised.Add(e);
                Raise(capture, "OnMouseDown", LeftAt(10, 10));
                Raise(capture, "OnMouseMove", LeftAt(60, 40));
                Raise(capture, "OnMouseUp", LeftAt(60, 40));

                // a double-click as the window gets it: press, release, the second press (two clicks), release
                Raise(capture, "OnMouseDown", LeftAt(30, 20));
                Raise(capture, "OnMouseUp", LeftAt(30, 20));
                Raise(capture, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 2, 30, 20, 0));
                Raise(capture, "OnDoubleClick", EventArgs.Empty);
                Raise(capture, "OnMouseUp", LeftAt(30, 20));

                Assert.Equal(About.ClickMoreType.JieTuFinish, raised.Single().ClickType);
                Assert.Equal(new Size(50, 30), raised.Single().img.Size);
            }
        }
    }
}
