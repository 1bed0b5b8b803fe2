// Stands in for CustomChrome.exe, the built-in browser the client starts for company modules and links
// (Process.Start(Func.ChromeExePath, "\"<url>\"")): it shows the address it was given; it renders no page.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomChrome
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string address = string.Join(" ", args).Trim('"');
            Console.WriteLine("CustomChrome stand-in: " + address);
            Application.EnableVisualStyles();
            var form = new Form { Text = "CustomChrome - " + address, Size = new Size(800, 200) };
            var box = new TextBox { Text = address, ReadOnly = true, Multiline = true, Dock = DockStyle.Fill };
            form.Controls.Add(box);
            form.Controls.Add(new Label { Text = "Stand-in browser: the address it was started with", Dock = DockStyle.Top });
            Application.Run(form);
        }
    }
}
