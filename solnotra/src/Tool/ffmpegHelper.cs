/*
 * Runs an external program without a window and blocks until it exits, passing each line it writes
 * to standard output or standard error to one caller-supplied handler.
 */
using System.Diagnostics;
using System.Windows.Forms;
namespace solnotra.Tool
{
    public class ffmpegHelper
    {
        public static bool ExcuteProcess(string exe, string arg, DataReceivedEventHandler output)
        {
            try
            {
                using (Process pro = new Process())
                {
                    pro.StartInfo.FileName = exe;
                    pro.StartInfo.Arguments = arg;
                    pro.StartInfo.UseShellExecute = false;
                    pro.StartInfo.CreateNoWindow = true;
                    pro.StartInfo.RedirectStandardError = true;
                    pro.StartInfo.RedirectStandardOutput = true;
                    pro.OutputDataReceived += new DataReceivedEventHandler(output);
                    pro.ErrorDataReceived += new DataReceivedEventHandler(output);
                    pro.Start();
                    pro.BeginOutputReadLine();
                    pro.BeginErrorReadLine();
                    pro.WaitForExit();
                }
                // true only means the process started and exited, with its exit code unchecked;
                // false means an exception, such as an executable that could not be started.
                return true;
            }
            catch {

                return false;
            }
        }
    }
}
