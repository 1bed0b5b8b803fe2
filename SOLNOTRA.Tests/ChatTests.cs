/*
 * Drives three chat-side windows by calling their private mouse handlers through reflection and
 * checking what each one produces. The screenshot sender and the group-owner transfer picker are
 * checked through the ClickMoreItemEventArgs captured from their ClickSend event. The group member
 * list is checked through the count its RefreshItem returns.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using solnotra;
using Xunit;

namespace SOLNOTRA.Tests
{
    public class ChatTests
    {
        /// <summary>
        /// Finds a non-public instance method by name alone, so the handler must not be overloaded;
        /// every call here passes a null sender and a left-button MouseEventArgs.
        /// </summary>
        private static void Call(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        [Fact]
        public void ScreenshotSendSavesThePictureAndHandsOnItsPath()
        {
            // A random subfolder of the temp directory keeps each run's saved picture apart.
            // Func.ChatPersonImagePath points there before the form is built, so the save lands
            // inside it.
            string folder = Path.Combine(Path.GetTempPath(), "chat" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            Func.ChatPersonImagePath = folder;
            SendPicture form = new SendPicture(new Bitmap(40, 30), false, "");
            About.ClickMoreItemEventArgs got = null;
            form.ClickSend += (s, e) => got = e;

            Call(form, "labelsend_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));

            Assert.Equal(About.ClickMoreType.JieTuSend, got.ClickType);
            Assert.Equal(folder, Path.GetDirectoryName(got.Imagename));
            Assert.Equal(new Size(40, 30), Image.FromFile(got.Imagename).Size);
        }

        [Fact]
        public void TransferOwnerAsksForTheChosenMemberOfThatGroup()
        {
            TransferManager form = new TransferManager(new List<Func.MyFriendInfo>(), "m2", "g7");
            About.ClickMoreItemEventArgs got = null;
            form.ClickSend += (s, e) => got = e;

            Call(form, "panelsend_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));

            Assert.Equal(About.ClickMoreType.ZhuanRangQunZhuRequest, got.ClickType);
            Assert.Equal("m2", got.submitcontent);
            Assert.Equal("g7", got.companyid);
        }

        [Fact]
        public void GroupMemberListKeepsTheMembersWhoseNameHoldsTheTypedText()
        {
            List<Func.MemberList> members = new List<Func.MemberList>();
            foreach (string[] m in new[] { new[] { "x1", "张三" }, new[] { "x2", "李四" }, new[] { "x3", "张小五" } })
            {
                members.Add(new Func.MemberList { memId = m[0], name = m[1] });
            }
            ListGroupMember list = new ListGroupMember(false, members);
            bool relocation = false;

            // Two of the three names contain the first typed character and one contains the
            // second, so the counts 2 and 1 show that RefreshItem filters by substring.
            Assert.Equal(2, list.RefreshItem("张", ref relocation));
            Assert.Equal(1, list.RefreshItem("李", ref relocation));
        }
    }
}
