/*
 * Tests for the custom WinForms controls and the ControlsExample form. With no real mouse input,
 * each test either calls a control's protected On* handlers through reflection (the local MouseUp
 * helper or AccountJobsTests.Raise) or renders it with DrawToBitmap so layout and painting run. It
 * then checks raised events, item state, working-set growth or painted pixels. The last test runs
 * the example's Main and relies on a WinForms Timer firing inside that dialog's message loop.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _CUSTOM_CONTROLS;
using _CUSTOM_CONTROLS._ChatListBox;
using _ChatPanel.NewMessageNotice;
using Xunit;

namespace SOLNOTRA.Tests
{
    public class ControlsTests
    {
        /// <summary>
        /// Invokes Control's protected OnMouseUp with a single left click at (x, y) in the
        /// control's own coordinates, which is as far as these tests go in simulating a click.
        /// </summary>
        private static void MouseUp(Control c, int x, int y)
        {
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        [Fact]
        public void ChatListBoxClickOnItemRaisesClickItemWithThatItem()
        {
            ChatListBox box = new ChatListBox();
            // A nonzero size gives the rows room, so a point in the client area can hit one.
            box.Size = new Size(240, 400);
            ChatListItem label = new ChatListItem("常用服务", ListItemState.Label);
            ChatListItem first = new ChatListItem("企业一", "", null, ListItemState.Normal, "c1", false);
            ChatListItem second = new ChatListItem("企业二", "", null, ListItemState.Normal, "c2", false);
            box.Items.Add(label);
            box.Items.Add(first);
            box.Items.Add(second);
            ClickItemEventArgs got = null;
            // The test listens on ClickImage and keeps the last args it raises; got stays null if
            // the mouse-up reaches no item.
            box.ClickImage += delegate (object sender, ClickItemEventArgs e) { got = e; };

            // y = 28 + 54 + 10 = 92: with a 28 px label row and a 54 px row for the first company,
            // this lands 10 px into the second company's row.
            MouseUp(box, 20, 28 + 54 + 10);

            Assert.Equal(3, box.Items.Count);
            Assert.NotNull(got);
            Assert.Same(second, got.Item);
            Assert.Equal("c2", got.EnterInfo.pubActId);
            Assert.Equal("企业二", got.EnterInfo.pubActName);
            // The same mouse-up also makes the clicked item the selection, reported by its id.
            Assert.Equal("c2", box.GetSelectedItem());
        }

        [Fact]
        public void NewMessageNoticeIgnoresAnItemAddedTwice()
        {
            NewMessageNotice notice = new NewMessageNotice();
            MessageNoticeItem item = new MessageNoticeItem("u1", "张三", "", "", "20240101120000", 0, "", "你好", null, "", "", false);

            notice.Items.Add(item);
            // Adding the very same instance a second time must not add a second row.
            notice.Items.Add(item);

            Assert.Equal(1, notice.Items.Count);
        }

        // The @ list's slider dragged up and released over the rows, then a click there without a move: the
        // member picked is the one under the mouse in the scrolled list (rows 30 high, scrolled by 52 px).
        [Fact]
        public void AtListClickAfterASliderDragPicksTheRowUnderTheMouse()
        {
            _ChatPanel.CustomAtControl.CustomAtControl at = new _ChatPanel.CustomAtControl.CustomAtControl { Size = new Size(166, 150) };
            for (int i = 0; i < 20; i++)
            {
                at.Items.Add(new _ChatPanel.CustomAtControl.ChatListAtItem("成员" + i, null, "m" + i, "", ""));
            }
            // Starts the list with nothing selected before it is painted.
            at.InitSelected("");
            // Painting once lays out the rows and the slider, so the mouse handlers below have
            // positions to hit-test against.
            at.DrawToBitmap(new Bitmap(166, 150), new Rectangle(0, 0, 166, 150));
            string got = null;
            at.ClickItem += (o, e) => got = e.memid;
            Point slider = new Point(162, 130), row = new Point(50, 30);
            // Press on the slider, drag it up to the row and release there, then press, click and
            // release at the same point with no move between. Only that last click should pick a
            // member.
            foreach (var step in new[] { ("OnMouseDown", slider), ("OnMouseMove", row), ("OnClick", row), ("OnMouseUp", row), ("OnMouseDown", row), ("OnClick", row), ("OnMouseUp", row) })
            {
                AccountJobsTests.Raise(at, step.Item1, new MouseEventArgs(MouseButtons.Left, 1, step.Item2.X, step.Item2.Y, 0));
            }

            // With the list scrolled by 52 px, mouse y 30 sits at list y 82, and 82 / 30 = 2.7
            // gives row index 2, the member "m2".
            Assert.Equal("m2", got);
        }

        // A message with an emoji and a blank line, in a notice that holds no selection: the row after the blank
        // line is drawn below it, so the blank row stays empty.
        [Fact]
        public void NewMessageNoticeLeavesTheBlankLineOfAnEmojiMessageEmpty()
        {
            // Each of the notice's images is set to a small bitmap before it is painted.
            NewMessageNotice notice = new NewMessageNotice { Width = 300, Height = 400, ImageSplit = new Bitmap(4, 1), ImageQingChu = new Bitmap(8, 8), ImageReply = new Bitmap(8, 8) };
            MessageNoticeItem item = new MessageNoticeItem("u1", "张三", "", "", "2026-12-13 12:00:00.000", 0, "", "[表情符号0]好\n\n好的", null, "", "", false);
            // Supplies the single emoji image the message text refers to.
            item.ListEmoji = new System.Collections.Generic.List<Image> { new Bitmap(22, 22) };
            notice.Items.Add(item);
            Bitmap bmp = new Bitmap(300, 400);
            notice.DrawToBitmap(bmp, new Rectangle(0, 0, 300, 400));

            // True when any pixel whose brightness is below 0.3 lies in the content rectangle's
            // columns between top (inclusive) and bottom (exclusive).
            Func<int, int, bool> inked = (top, bottom) => Enumerable.Range(top, bottom - top).Any(y => Enumerable.Range(item.ContentRect.Left, item.ContentRect.Width).Any(x => bmp.GetPixel(x, y).GetBrightness() < 0.3f));
            // The first row is as tall as the 22 px emoji, so the next 20 px are the blank line
            // and must stay unpainted.
            Assert.False(inked(item.ContentRect.Y + 22, item.ContentRect.Y + 42));
            // The third line's text must be drawn in the 20 px band that follows.
            Assert.True(inked(item.ContentRect.Y + 42, item.ContentRect.Y + 62));
        }

        // A friend request whose avatar is 800x800, painted 30 times: the copies rounded for each paint are
        // released, so the process does not grow by them (five 2.5 MB bitmaps a paint).
        [Fact]
        public void NewMessageNoticeRepaintsAnAvatarWithoutKeepingItsRoundedCopies()
        {
            Bitmap small = new Bitmap(8, 8);
            // One 8x8 bitmap serves every button image; only the avatar is large.
            NewMessageNotice notice = new NewMessageNotice { Width = 400, Height = 300, ImageSplit = new Bitmap(4, 1), ImageQingChu = small, ImageReply = small, ImageAgree1 = small, ImageAgree2 = small, ImageDeny1 = small, ImageDeny2 = small };
            MessageNoticeItem item = new MessageNoticeItem("u1", "张三", "", "", "2026-12-13 12:00:00.000", 0, "21", "张三", new Bitmap(800, 800), "", "", false);
            notice.Items.Add(item);
            Bitmap bmp = new Bitmap(400, 300);
            // A first paint before the baseline keeps one-time allocations out of the measured
            // growth.
            notice.DrawToBitmap(bmp, new Rectangle(0, 0, 400, 300));
            GC.Collect();
            // Collecting and finalizing first keeps earlier garbage from inflating the baseline.
            GC.WaitForPendingFinalizers();
            long before = System.Diagnostics.Process.GetCurrentProcess().WorkingSet64;
            for (int i = 0; i < 30; i++)
            {
                notice.DrawToBitmap(bmp, new Rectangle(0, 0, 400, 300));
            }

            // The limit is 100 MiB (100 << 20 bytes). One 800x800 bitmap at 4 bytes a pixel is
            // about 2.5 MB, so keeping five a paint over 30 paints would add about 375 MB.
            Assert.True(System.Diagnostics.Process.GetCurrentProcess().WorkingSet64 - before < 100L << 20);
        }

        // A related-questions panel narrower than one character wraps a question one character a row.
        [Fact]
        public void RelatedIssuesNarrowerThanACharacterWrapsAQuestionOneCharacterARow()
        {
            _ChatPanel.RelatedIssues.RelatedIssues panel = new _ChatPanel.RelatedIssues.RelatedIssues { Width = 50, Height = 200 };
            _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem question = new _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem("年假");
            // A heading item goes first, so the question is the second row.
            panel.Items.Add(new _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem("相关问题"));
            panel.Items.Add(question);
            // Painting is what splits each question into its wrapped rows, stored in Substring.
            panel.DrawToBitmap(new Bitmap(50, 200), new Rectangle(0, 0, 50, 200));

            Assert.Equal(new[] { "年", "假" }, question.Substring);
        }

        // ControlsExample's track bar (0..100) dragged to its right end shows 100 in the status line.
        [Fact]
        public void ExampleTrackBarDraggedToItsEndShowsTheMaxValue()
        {
            using (ControlsExample.ExampleForm form = new ControlsExample.ExampleForm())
            {
                // Showing the form creates its handles and lays out the track bar before the mouse
                // events are raised.
                form.Show();
                Control track = form.Controls.Cast<Control>().Single(c => c is LorneRex.NORVOZOTrackBarE);
                foreach (string step in new[] { "OnMouseDown", "OnMouseMove", "OnMouseUp" })
                {
                    typeof(Control).GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(track, new object[] { new MouseEventArgs(MouseButtons.Left, 1, step == "OnMouseDown" ? 100 : 400, 15, 0) });
                }

                // The form's only Label shows the value after a fixed prefix.
                Assert.Equal("滑块：100", form.Controls.OfType<Label>().Single().Text);
            }
        }

        // ControlsExample's close button, whose picture takes the click and sets the form's DialogResult,
        // closes the example's form (its Main shows it as a dialog).
        [Fact]
        public void ExampleFormClosesOnItsCloseButton()
        {
            bool byButton = true;
            int ticks = 0;
            // The Timer ticks on the UI thread, so it fires inside the message loop of the dialog
            // that Main shows.
            Timer timer = new Timer { Interval = 300 };
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.OfType<ControlsExample.ExampleForm>().FirstOrDefault();
                if (form == null) return;
                // The first tick clicks the close button. If the form is still open on a later
                // tick, it is closed directly and byButton is cleared, so the test fails instead
                // of hanging.
                if (ticks++ == 0)
                {
                    Control close = form.Controls.Cast<Control>().Single(c => c.GetType().Name == "SolnotraCloseButton");
                    // The click goes to the button's private picture box, pbClose, which handles
                    // the click.
                    AccountJobsTests.Raise((Control)close.GetType().GetField("pbClose", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(close), "OnClick", EventArgs.Empty);
                }
                else
                {
                    byButton = false;
                    form.Close();
                }
            };
            timer.Start();

            // Main is non-public and static and gets an empty argument array. The call returns
            // only once the dialog has closed.
            typeof(ControlsExample.ExampleForm).Assembly.GetType("ControlsExample.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new string[0] });
            timer.Dispose();

            Assert.True(byButton);
        }
    }
}
