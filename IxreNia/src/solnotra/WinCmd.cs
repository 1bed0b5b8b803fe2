using System.Diagnostics;

namespace solnotra
{
    /// <summary>
    /// Runs a program or a command line and returns what it printed. Built into IxreNia and,
    /// through a link in SOLNOTRA.csproj, into the main client.
    /// </summary>
    public class WinCmd
    {
        /// <summary>
        /// Runs file with args, waits for it to end and returns its standard output followed by
        /// its standard error.
        /// </summary>
        public static string RunExe(string file, string args, bool showWindow)
        {
            Process p = new Process();
            p.StartInfo.FileName = file;
            p.StartInfo.Arguments = args;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = !showWindow;
            p.Start();
            // stderr is read on its own task so a full stderr pipe cannot block the tool.
            var error = p.StandardError.ReadToEndAsync();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            output += error.Result;
            p.Close();
            return output;
        }

        /// <summary>
        /// Runs cmd (e.g. "route print") through the Windows command interpreter and returns its
        /// output.
        /// </summary>
        public static string RunCmd(string cmd)
        {
            return RunExe("cmd.exe", "/c " + cmd, false);
        }
    }
}
