// Stands in for VLCMediaPlayer.exe, the player the client starts for voice and video messages
// (Process.Start(Func.VLCMediaPlayerPath, path)): it shows the file it was given and its size; it plays nothing.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace VLCMediaPlayer
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string path = string.Join(" ", args).Trim('"');
            string info = File.Exists(path) ? new FileInfo(path).Length + " bytes" : "file not found";
            Console.WriteLine("VLCMediaPlayer stand-in: " + path + " (" + info + ")");
            Application.EnableVisualStyles();
            var form = new Form { Text = "VLCMediaPlayer - " + Path.GetFileName(path), Size = new Size(600, 160) };
            form.Controls.Add(new TextBox { Text = path + Environment.NewLine + info, ReadOnly = true, Multiline = true, Dock = DockStyle.Fill });
            form.Controls.Add(new Label { Text = "Stand-in player: the file it was started with", Dock = DockStyle.Top });
            Application.Run(form);
        }
    }
}
