using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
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

        // The kinds the chats give as their callers mean them: a received message's time line (LatestRecord)
        // and the robot chat's (system) are centred lines, my just-sent screenshot (Left) is my picture on the right, and a
        // received generic file (Track) is a file bubble with its name whose click asks for the download.
        [Fact]
        public void TimeLinesAreCentredTheScreenshotIsMineAndTrackIsAFile()
        {
            using (_ChatPanel11 panel = new _ChatPanel11 { Width = 600, Height = 400 })
            using (Bitmap bmp = new Bitmap(600, 400))
            {
                ChatListItem11 time = new ChatListItem11(ChatListItem11.MessageType.LatestRecord, "2026-12-13 10:00:00");
                ChatListItem11 robotTime = new ChatListItem11(ChatListItem11.MessageType.system, "2026-12-13 10:01:00");
                ChatListItem11 shot = new ChatListItem11(ChatListItem11.MessageType.Left, null, new Bitmap(40, 30), "a.png", "100001",
                    ChatListItem11.SendOrReceiveContentType.SentPictureContent, "张伟", "2026-12-13 10:02:00", -1);
                ChatListItem11 file = new ChatListItem11(ChatListItem11.MessageType.Receive, "2026-12-13 10:03:00", ChatListItem11.SendOrReceiveContentType.Track,
                    "合同.txt", "", null, "k20.txt", null, "12.00B", "", "0");
                foreach (ChatListItem11 i in new[] { time, robotTime, shot, file })
                {
                    panel.Items.Add(i);
                }
                panel.DrawToBitmap(bmp, new Rectangle(0, 0, 600, 400));
                _ChatPanel11.ChatPanelClickEventArgs clicked = null;
                panel.ClickVScroll += (o, e) => clicked = e;
                Rectangle r = file.TextRect;
                typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel,
                    new object[] { new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0) });

                Assert.True(time.TextRect.IsEmpty && time.Bounds.Height > 0 && robotTime.TextRect.IsEmpty && robotTime.Bounds.Height > 0);
                Assert.True(shot.TextRect.Left > 300 && shot.TextRect.Width > 40);
                Assert.True(file.TextRect.Right < 300 && file.TextRect.Width > 40);
                Assert.Equal(_ChatPanel11.ChatPanelClickType.DownloadDirectory, clicked.clicktype);
                Assert.Equal("合同.txt", clicked.Args);
            }
        }

        // A video (its cover) and a location (its map) are drawn as pictures, at the picture's size.
        [Fact]
        public void VideoCoverAndLocationMapAreDrawnAsPictures()
        {
            using (_ChatPanel11 panel = new _ChatPanel11 { Width = 600, Height = 400 })
            using (Bitmap bmp = new Bitmap(600, 400))
            {
                ChatListItem11 video = new ChatListItem11(ChatListItem11.MessageType.Receive, "2026-12-13 10:00:00", ChatListItem11.SendOrReceiveContentType.Video,
                    "会议.mp4", "", new Bitmap(120, 90), "k21.mp4", null, "1.00MB", "", "0");
                ChatListItem11 map = new ChatListItem11(ChatListItem11.MessageType.Other, null, new Bitmap(160, 120), "100002",
                    ChatListItem11.SendOrReceiveContentType.LocationMessage, new PointF(29.57f, 106.19f), "渝智科技", "", "2026-12-13 10:01:00");
                panel.Items.Add(video);
                panel.Items.Add(map);
                panel.DrawToBitmap(bmp, new Rectangle(0, 0, 600, 400));

                Assert.Equal(new Size(120 + 16, 90 + 16), video.TextRect.Size);
                Assert.Equal(new Size(map.ContentImage.Width + 16, map.ContentImage.Height + 16), map.TextRect.Size);
            }
        }
    }
}
