/*
 * Checks the updater: UpgradeProgress2 takes one comma-separated string, copies the unpacked
 * update from the install folder's SOLNOTRA subfolder over that folder, and hands the version,
 * update items and start path back through its ref parameters. GetUpdatePara reads those three
 * values from a version.xml. StartForm then shows them. Each test builds its own temp folder with
 * NewFolder and WriteVersionXml.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using UpdateFile;
using Xunit;

namespace SOLNOTRA.Tests
{
    /// <summary>
    /// Shares the Forms collection, so xUnit does not run these tests in parallel with the other
    /// form tests.
    /// </summary>
    [Collection("Forms")]
    public class UpdateFileTests
    {
        static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "updatefile-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        static string WriteVersionXml(string dir, string updateItem)
        {
            string path = Path.Combine(dir, "version.xml");
            // UpdateItem goes into the attribute unescaped, so test values must not contain
            // quotes, ampersands or angle brackets.
            File.WriteAllText(path, "<Application><Node Version=\"2.1.0\" UpdateItem=\"" + updateItem + "\" StartUp=\"SOLNOTRA.exe\" /></Application>");
            return path;
        }

        [Fact]
        public void CopiesTheUnpackedUpdateOverTheInstallFolderThenShowsStartForm()
        {
            string install = NewFolder();
            WriteVersionXml(install, "1.修复;2.优化");
            string unpacked = Path.Combine(install, "SOLNOTRA");
            Directory.CreateDirectory(Path.Combine(unpacked, "sub"));
            // Seed 7 gives the same 5000 bytes on every run. The nested small.txt checks that
            // subfolders are copied too.
            byte[] big = new byte[5000];
            new Random(7).NextBytes(big);
            File.WriteAllBytes(Path.Combine(unpacked, "big.bin"), big);
            File.WriteAllText(Path.Combine(unpacked, "sub", "small.txt"), "new");

            string version = "";
            string[] subitem = null;
            string startUp = "";
            using (var form = new UpgradeProgress2("version.xml,SOLNOTRA.exe,SOLNOTRA.zip," + install + "/", ref subitem, ref version, ref startUp))
            {
                // Closes the dialog after 20 seconds so a stuck copy fails the assert below
                // instead of blocking the run.
                var guard = new Timer { Interval = 20000 };
                guard.Tick += (s, e) => { guard.Stop(); form.Close(); };
                guard.Start();
                Assert.Equal(DialogResult.OK, form.ShowDialog());
                guard.Dispose();
            }

            Assert.Equal(big, File.ReadAllBytes(Path.Combine(install, "big.bin")));
            Assert.Equal("new", File.ReadAllText(Path.Combine(install, "sub", "small.txt")));
            // The start path comes back as the install folder joined with the StartUp attribute.
            Assert.Equal(Path.Combine(install, "SOLNOTRA.exe"), startUp);
            using (var start = new StartForm(version, subitem, startUp))
            {
                // Only direct child controls are searched for the version and item labels.
                var texts = start.Controls.Cast<Control>().Select(c => c.Text).ToList();
                Assert.Contains("版本 2.1.0", texts);
                Assert.Contains("1.修复", texts);
                Assert.Contains("2.优化", texts);
            }
            Directory.Delete(install, true);
        }

        [Fact]
        public void FewerThanFourValuesLeaveTheUpdateUnread()
        {
            string version = "";
            string[] subitem = null;
            string startUp = "";
            // With only three values nothing is read, so all three outputs keep their starting
            // values.
            using (new UpgradeProgress2("version.xml,SOLNOTRA.exe,SOLNOTRA.zip", ref subitem, ref version, ref startUp))
            {
            }
            Assert.Equal("", version);
            Assert.Null(subitem);
            Assert.Equal("", startUp);
        }

        [Fact]
        public void VersionXmlGivesVersionItemsAndStartUp()
        {
            string dir = NewFolder();
            string path = WriteVersionXml(dir, "a;b;c");
            string version = "", startUp = "";
            string[] subitem = null;
            // The empty argument makes the constructor read nothing, so GetUpdatePara is called on
            // its own.
            using (var form = new UpgradeProgress2("", ref subitem, ref version, ref startUp))
            {
                form.GetUpdatePara(path, ref subitem, ref version, ref startUp);
            }
            Assert.Equal("2.1.0", version);
            // The items are the UpdateItem text split on ';'.
            Assert.Equal(new[] { "a", "b", "c" }, subitem);
            Assert.Equal("SOLNOTRA.exe", startUp);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void EmptyUpdateItemKeepsTheGivenItems()
        {
            string dir = NewFolder();
            string path = WriteVersionXml(dir, "");
            string version = "", startUp = "";
            string[] subitem = { "kept" };
            using (var form = new UpgradeProgress2("", ref subitem, ref version, ref startUp))
            {
                form.GetUpdatePara(path, ref subitem, ref version, ref startUp);
            }
            // An empty UpdateItem leaves the given array as it was instead of replacing it.
            Assert.Equal(new[] { "kept" }, subitem);
            Directory.Delete(dir, true);
        }
    }
}
