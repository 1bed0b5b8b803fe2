using System.Drawing;
using ChatListItem11 = _ChatPanel.Chatpanel11.ChatListItem11;
using _ChatPanel11 = _CustomChatPanel._ChatPanel11;
using Xunit;

namespace SOLNOTRA.Tests
{
    /// <summary>
    /// The chat panel lays out each item kind the chat window adds: one's own (a just-sent item, a reloaded System)
    /// on the right, the other side's (Other) on the left, the End row empty and the "查看更多消息" Tip as a line.
    /// </summary>
    public class ChatPanelDrawTests
    {
        [Fact]
        public void OwnKindsSitRightOthersLeftTipAndEndAreRows()
        {
            using (_ChatPanel11 panel = new _ChatPanel11 { Width = 600, Height = 400 })
            using (Bitmap bmp = new Bitmap(600, 400))
            {
                ChatListItem11 end = new ChatListItem11(ChatListItem11.MessageType.End, "", null, "", "", "", 1);
                ChatListItem11 tip = new ChatListItem11(ChatListItem11.MessageType.Tip, "查看更多消息", null, "", "", "", 1);
                ChatListItem11 sent = new ChatListItem11(ChatListItem11.MessageType.item, "下午开会", null, "100001", "张伟", "2026-12-13 10:00:00");
                ChatListItem11 mine = new ChatListItem11(ChatListItem11.MessageType.System, "带上报告", null, "100001", "张伟", "2026-12-13 10:00:01");
                ChatListItem11 other = new ChatListItem11(ChatListItem11.MessageType.Other, "收到", null, "100002", "李娜", "2026-12-13 10:00:02");
                foreach (ChatListItem11 i in new[] { end, tip, sent, mine, other })
                {
                    panel.Items.Add(i);
                }
                panel.DrawToBitmap(bmp, new Rectangle(0, 0, 600, 400));

                Assert.Equal(0, end.Bounds.Height);
                Assert.True(tip.Bounds.Height > 0 && tip.TextRect.IsEmpty);
                Assert.True(sent.TextRect.Left > 300 && mine.TextRect.Left > 300);
                Assert.True(other.TextRect.Right < 300 && other.TextRect.Width > 0);
            }
        }
    }
}
