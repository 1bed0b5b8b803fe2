/*
 * Builds a throwaway user folder holding the chat database and sets the logged-in member on Func's
 * static fields. It then opens the real MainForm, feeds it one server push and pumps the message
 * loop until the chat list shows the sender. NewUserFolder must run before the MainForm
 * constructor, because the form reads that shared state. Since the state is process-wide, each
 * call overwrites whatever an earlier test left. WaitFor runs queued UI work on the test thread by
 * calling Application.DoEvents between short sleeps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using _CUSTOM_CONTROLS;
using _CUSTOM_CONTROLS._ChatListBox;
using solnotra;
using solnotra.Tool;
using Xunit;

namespace SOLNOTRA.Tests
{
    // The main window's background jobs, run through MainForm's own handlers on a fresh user folder.
    public class MainFormTests
    {
        /// <summary>A fresh user folder with the chat database, the logged-in member 100001 and the client pointed at url.</summary>
        internal static string NewUserFolder(string prefix, string url)
        {
            // The GUID suffix gives each call its own folder, so repeated runs never share a
            // database.
            string folder = Path.Combine(Path.GetTempPath(), prefix + "_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The folder also serves as Func.SOLNOTRAExePath, so ffmpeg.exe is copied into it from
            // the runner's working directory; File.Copy throws if the file is missing there.
            File.Copy("ffmpeg.exe", Path.Combine(folder, "ffmpeg.exe"));
            // These are static fields, so the member 100001 and the token "tok" stay in force for
            // every later test until another call replaces them.
            Func.PersonInfo.memId = "100001";
            Func.PersonInfo.name = "我";
            Func.PersonInfo.token = "tok";
            Func.SOLNOTRAExePath = folder;
            // Cleared so that CreatChatFile, which takes the field by ref, fills it with a
            // database for this folder.
            Func.database = null;
            Func.Mylistitem = new Func.CloudSearch();
            Func.Search = Func.Chat = Func.AddUrl = url;
            // Keys "0" to "14" pair an ordinal with each table name that CreatChatFile is given.
            var tables = new Dictionary<string, string>
            {
                { "0", Func.robottabelname }, { "1", Func.persontabelname }, { "2", Func.grouptabelname }, { "3", Func.Deletetabelname },
                { "4", Func.Emojiabelname }, { "5", Func.MyConcerdCompanyTabelName }, { "6", Func.PersonCompanyInfoTabelName },
                { "7", Func.GroupAndPersonInfoTabelName }, { "8", Func.GroupAndCompanyMemberInfo }, { "9", Func.CompanyAddressMemberInfoTabelName },
                { "10", Func.UpdatedDataTabel }, { "11", Func.LoginTableName }, { "12", Func.FavoriteExpression }, { "13", Func.LatestNews }, { "14", Func.DeleteOneRecord },
            };
            XmlHelper4.CreatChatFile(folder, folder, ref Func.database, tables, "1.0.0.0");
            return folder;
        }

        private static MainForm OpenMainForm()
        {
            string folder = NewUserFolder("main", "http://127.0.0.1:1");
            MainForm form = new MainForm();
            form.Show();
            // The condition is never true, so this only pumps messages for one second while the
            // form's load-time work runs.
            WaitFor(() => false, 1);
            return form;
        }

        private static object Field(object o, string name)
        {
            // GetField returns null for a wrong name, and GetValue then throws, so a renamed
            // designer field fails the test at once.
            return typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        private static void WaitFor(Func<bool> done, int seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            // On timeout it returns without error, so callers must assert afterwards.
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void PushedFriendMessageReachesTheChatListWithItsBadge()
        {
            MainForm form = OpenMainForm();
            try
            {
                string push = "{\"state\":\"0\",\"info\":\"\",\"params\":{\"msgs\":{\"msgId\":\"2026-12-13 10:00:00.000\",\"msgType\":\"0\",\"sender\":\"100020\",\"recver\":\"100001\",\"name\":\"李四\",\"content\":\"你好\",\"ndisturb\":\"0\"}}}";
                // The JSON goes in as comma-joined decimal UTF-8 bytes; for example "{" becomes
                // "123".
                form.UpdateNewMessage("NewMessage", string.Join(",", Encoding.UTF8.GetBytes(push)));
                ChatListBox list = (ChatListBox)Field(form, "chatListBox1");
                ChatListItem item = null;
                // The assignment inside the lambda keeps the found row for the asserts below.
                WaitFor(() => (item = list.Items.Cast<ChatListItem>().FirstOrDefault(i => i.ID == "100020")) != null);
                Assert.NotNull(item);
                // HaveRead false is the unread badge the test looks for.
                Assert.False(item.HaveRead);
            }
            finally
            {
                form.Dispose();
            }
        }
    }
}
