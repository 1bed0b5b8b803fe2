/*
 * Runs the client's update checks and update forms against a local server process that
 * StandInServer starts once per test class through xUnit's class fixture. Each LoginTests instance
 * points the static Func download addresses at that server, saves the other Func settings first,
 * and restores them in Dispose, so later tests see the values they had. Tests write the version
 * file the server serves, then either call StartCheck directly or drive forms through RunUntil,
 * which polls a condition inside the form's message loop. Private handlers are reached by
 * reflection to simulate clicks. The Forms collection keeps these tests from running in parallel
 * with other tests in that collection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using solnotra;
using Xunit;

namespace SOLNOTRA.Tests
{
    /// <summary>
    /// The server stand-in (stubs/SolnotraServer) on free ports of 127.0.0.1, serving the downloads of a folder of
    /// its own, so each test writes the version file it needs; Url() is where the client finds a download.
    /// </summary>
    public class StandInServer : IDisposable
    {
        /// <summary>
        /// Temporary folder whose name carries a GUID, so each fixture gets its own; the server
        /// serves its downloads from here.
        /// </summary>
        public readonly string Downloads;
        public readonly int RpcPort;
        private readonly int httpPort;
        private readonly Process server;

        public StandInServer()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test output folder to the folder that holds the solution file, so
            // the server's paths resolve from any build folder.
            while (!File.Exists(Path.Combine(root, "SOLNOTRA.sln")))
            {
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            }
            Downloads = Path.Combine(Path.GetTempPath(), "solnotra-downloads-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Downloads, "updatefile"));
            File.Copy(Path.Combine(root, "stubs/SolnotraServer/downloads/updatefile/NewSOLNOTRAVersion.xml"), Path.Combine(Downloads, "updatefile", "NewSOLNOTRAVersion.xml"));
            WriteVersion("3.3.6.0");
            // Four ports from RemoteControlTests.FreePorts, used in order for HTTP, RPC, robot and
            // omcs.
            int[] ports = RemoteControlTests.FreePorts(4);
            httpPort = ports[0];
            RpcPort = ports[1];
            string args = " --downloads " + Downloads + " --http-port " + httpPort + " --robot-port " + ports[2] + " --rpc-port " + RpcPort + " --omcs-port " + ports[3];
            // Output is redirected so the constructor can wait for the server's ready line, and
            // input is redirected as well.
            server = Process.Start(new ProcessStartInfo("mono", Path.Combine(root, "stubs/SolnotraServer/bin/Debug/SolnotraServer.exe") + args)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            });
            string line;
            // Blocks until the server reports it is listening on the chosen HTTP port; a null line
            // means output ended first, and the assertion below then fails the fixture.
            while ((line = server.StandardOutput.ReadLine()) != null && !line.StartsWith("HTTP and websocket on 127.0.0.1:" + httpPort))
            {
            }
            Assert.NotNull(line);
            // Drains the rest of the output on a background thread, so a full pipe cannot stall
            // the server and the thread cannot keep the test run alive.
            new Thread(() => server.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
        }

        public string Url(string file)
        {
            return "http://127.0.0.1:" + httpPort + "/download/" + file;
        }

        /// <summary>
        /// Overwrites the version XML in the download root; its two update items are joined by a
        /// semicolon, and the tests expect CheckIfUpdate to return them as two entries.
        /// </summary>
        public void WriteVersion(string version)
        {
            File.WriteAllText(Path.Combine(Downloads, "NewSOLNOTRAVersion.xml"),
                "<Application><Node Version=\"" + version + "\" UpdateItem=\"1.新功能;2.修复\" StartUp=\"SOLNOTRA.exe\" /></Application>");
        }

        /// <summary>
        /// Waits for the killed server to exit, so its ports are free again before another fixture
        /// starts.
        /// </summary>
        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
        }
    }

    [Collection("Forms")]
    public class LoginTests : IClassFixture<StandInServer>, IDisposable
    {
        private readonly StandInServer server;

        // What the start check sets for the whole program, put back after each test.
        private readonly object[] saved = { Func.DowloadVersion, Func.DowindUrl, Func.SOLNOTRAExePath, Func.VersionPath, Func.SetUppath, Func.AutoLoginPara1, Func.databasecfg };

        /// <summary>
        /// Casts each saved value back in the order of the saved array; a new field must take the
        /// same index in both places.
        /// </summary>
        public void Dispose()
        {
            Func.DowloadVersion = (string)saved[0];
            Func.DowindUrl = (string)saved[1];
            Func.SOLNOTRAExePath = (string)saved[2];
            Func.VersionPath = (string)saved[3];
            Func.SetUppath = (string)saved[4];
            Func.AutoLoginPara1 = (XmlHelper.AutoLoginPara)saved[5];
            Func.databasecfg = (solnotra.Tool.databasetool)saved[6];
        }

        /// <summary>
        /// xUnit makes a new instance for every test, so the download addresses are reset to the
        /// shared server before each one.
        /// </summary>
        public LoginTests(StandInServer server)
        {
            this.server = server;
            Func.DowloadVersion = server.Url("NewSOLNOTRAVersion.xml");
            Func.DowindUrl = server.Url("win7updatefile.zip");
        }

        private static string RunningVersion()
        {
            // The client assembly's version, which the server must offer for no update to be due.
            return typeof(StartCheck).Assembly.GetName().Version.ToString();
        }

        // Runs the form's message loop until done() holds (or 20 s pass), then closes it (by close(), if given).
        private static void RunUntil(Form form, Func<bool> done, Action close = null)
        {
            // A WinForms timer ticks on the UI thread, so done() and close() run inside the
            // dialog's loop and may touch forms.
            var poll = new System.Windows.Forms.Timer { Interval = 100 };
            DateTime end = DateTime.Now.AddSeconds(20);
            poll.Tick += (s, e) =>
            {
                // On timeout the form is closed just the same, and the caller's assertions report
                // the failure.
                if (done() || DateTime.Now > end)
                {
                    poll.Stop();
                    (close ?? form.Close)();
                }
            };
            // Polling starts only when the form is shown; ShowDialog blocks until a tick closes
            // the form, and only then is the timer disposed.
            form.Shown += (s, e) => poll.Start();
            form.ShowDialog();
            poll.Dispose();
        }

        [Fact]
        public void StartCheckOffersTheServersNewerVersion()
        {
            server.WriteVersion("3.3.6.0");
            string version = "";
            string[] items = null;
            Assert.True(StartCheck.CheckIfUpdate(ref version, ref items, ""));
            Assert.Equal("3.3.6.0", version);
            Assert.Equal(new[] { "1.新功能", "2.修复" }, items);
        }

        [Fact]
        public void StartCheckOffersNothingWhenTheServerHasTheRunningVersion()
        {
            // The server offers exactly the running version, so no update is due, yet the version
            // that was read is still returned.
            server.WriteVersion(RunningVersion());
            string version = "";
            string[] items = null;
            Assert.False(StartCheck.CheckIfUpdate(ref version, ref items, ""));
            Assert.Equal(RunningVersion(), version);
        }

        [Fact]
        public void AboutsUpdateCheckOffersTheNewerVersionInUpdateMore()
        {
            server.WriteVersion("3.3.6.0");
            string version = "";
            string[] items = null;
            StartCheck.CheckIfUpdate(ref version, ref items, "");
            // The version file is at hand from a check already made (About then compares it without downloading).
            Func.AutoLoginPara1.GetVersion = true;
            using (var host = new Form { Size = new System.Drawing.Size(600, 420) })
            {
                var panel = new Panel { Dock = DockStyle.Fill };
                var about = new About();
                // As in More, which hands the page's clicks on.
                about.ClickMore += (s, e) => { };
                panel.Controls.Add(about);
                host.Controls.Add(panel);
                // Once the host is shown, calls the private mouse-up handler with the version
                // label as sender, the way a left click on that label reaches it.
                host.Shown += (s, e) =>
                {
                    Control labelversion = about.Controls.Find("labelversion", true).Single();
                    typeof(About).GetMethod("labelcleardevice_MouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(about, new object[] { labelversion, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                };
                UpdateMore offer = null;
                // Done when an UpdateMore form is among the open forms; offer keeps it for the
                // assertions that follow the loop.
                RunUntil(host, () => (offer = Application.OpenForms.OfType<UpdateMore>().FirstOrDefault()) != null);
                Assert.NotNull(offer);
                // The expected title is a fixed prefix followed by the offered version.
                Assert.Equal("电子人3.3.6.0", offer.Controls.Find("labeltitle", true).Single().Text);
                offer.Close();
            }
        }

        [Fact]
        public void UpdateNowAtStartWithNoPackageOnTheServerShowsTheOfferAgainAndSaysTheDownloadFailed()
        {
            // Local package path in the output folder, and a download the server does not have, so
            // the download fails.
            Func.SetUppath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "win7updatefile.zip");
            Func.DowindUrl = server.Url("nosuchpackage.zip");
            Exception thrown = null;
            bool clicked = false;
            using (var offer = new UpdateSetup("3.3.6.0", new[] { "1.新功能" }))
            {
                offer.Shown += (s, e) =>
                {
                    // The offer is expected to show again after the failure, and that second Shown
                    // must not click again.
                    if (clicked)
                    {
                        return;
                    }
                    clicked = true;
                    Control updatenow = offer.Controls.Find("label7", true).Single();
                    try
                    {
                        // Control.OnMouseUp runs the label's MouseUp handlers as a real click
                        // would; an exception inside them arrives wrapped in
                        // TargetInvocationException and is kept for the assertion.
                        typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(updatenow, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                    }
                    catch (TargetInvocationException ex)
                    {
                        thrown = ex.InnerException;
                    }
                };
                // True once a TiShikuag tip with the expected failure title is open.
                Func<bool> told = () => Application.OpenForms.OfType<TiShikuag>().Any(t => t.Controls.Find("labeltitle", true).Single().Text == "下载更新包失败 请重新下载更新");
                bool shownAgain = false;
                // Ends on an exception from the click, or once the offer is visible again while
                // the failure tip is open; shownAgain records the latter.
                RunUntil(offer, () => thrown != null || (shownAgain = offer.Visible && told()));
                // The tips are separate open forms, so they are closed here and not left to later
                // tests.
                foreach (Form tip in Application.OpenForms.OfType<TiShikuag>().ToList())
                {
                    tip.Close();
                }
                Assert.Null(thrown);
                Assert.True(shownAgain);
            }
        }

        [Fact]
        public void UpdateNowDownloadsAndUnpacksThePackageThenHandsOnUpdateFile()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            Func.SOLNOTRAExePath = folder;
            Func.SetUppath = Path.Combine(folder, "win7updatefile.zip");
            // Removes an unpacked folder from an earlier run, so the file checks at the end prove
            // that this run unpacked it.
            if (Directory.Exists(Path.Combine(folder, "win7updatefile")))
            {
                Directory.Delete(Path.Combine(folder, "win7updatefile"), true);
            }
            // A single file to fetch from the package address set in the constructor.
            var list = new List<DownloadProgress2.DownloadFileInfo> { new DownloadProgress2.DownloadFileInfo(Func.DowindUrl, "win7updatefile.zip", 0) };
            About.ClickMoreItemEventArgs finished = null;
            using (var progress = new DownloadProgress2(list))
            {
                // Only the DownFinished event is kept; its submitcontent is expected to carry the
                // path of UpdateFile.exe.
                progress.ClickSend += (s, e) => { if (e.ClickType == About.ClickMoreType.DownFinished) finished = e; };
                // Ends as the form's own Exit does once the update is done (no "cancel the update?" prompt).
                RunUntil(progress, () => finished != null, () => typeof(DownloadProgress2).GetMethod("Exit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(progress, new object[] { true }));
            }
            Assert.NotNull(finished);
            Assert.Equal(Path.Combine(folder, "UpdateFile.exe"), finished.submitcontent);
            // The package is expected to unpack UpdateFile.exe and a win7updatefile folder holding
            // the version XML next to the client.
            Assert.True(File.Exists(Path.Combine(folder, "UpdateFile.exe")));
            Assert.True(File.Exists(Path.Combine(folder, "win7updatefile", "NewSOLNOTRAVersion.xml")));
        }

        // The download server cannot be reached: the form reports the failed download instead of waiting on.
        [Fact]
        public void UpdateNowReportsADownloadServerThatCannotBeReached()
        {
            Func.SOLNOTRAExePath = AppDomain.CurrentDomain.BaseDirectory;
            var list = new List<DownloadProgress2.DownloadFileInfo> { new DownloadProgress2.DownloadFileInfo("http://127.0.0.1:1/download/nosuchupdate.zip", "nosuchupdate.zip", 0) };
            About.ClickMoreItemEventArgs failed = null;
            using (var progress = new DownloadProgress2(list))
            {
                // The failure is expected through ClickSend as AbortDownload, and that event ends
                // the wait.
                progress.ClickSend += (s, e) => { if (e.ClickType == About.ClickMoreType.AbortDownload) failed = e; };
                RunUntil(progress, () => failed != null, () => typeof(DownloadProgress2).GetMethod("Exit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(progress, new object[] { true }));
            }
            // Null here means the 20-second limit ran out before the failure was reported.
            Assert.NotNull(failed);
        }
    }
}
