using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using LorneRex;
using mibeDex;

namespace ControlsExample
{
    /// <summary>
    /// Shows the controls of mibeDex (SolnotraButton, SolnotraCloseButton, SolnotraComboBox with
    /// items, SolnotraTextBox) and LorneRex (NORVOZOTrackBarE) on one form. Picking a combo item,
    /// pressing the button or moving the track bar is echoed in the status line.
    /// "--drop" opens the combo box's list once the form is shown, as a click on its arrow does.
    /// </summary>
    public class ExampleForm : Form
    {
        private Label status = new Label();
        private SolnotraComboBox combo = new SolnotraComboBox();

        public ExampleForm()
        {
            Text = "mibeDex / LorneRex";
            ClientSize = new Size(460, 330);
            BackColor = Color.White;
            StartPosition = FormStartPosition.CenterScreen;

            SolnotraButton button = new SolnotraButton();
            button.ButtonText = "确定";
            button.Location = new Point(20, 20);
            button.Button.Click += delegate { status.Text = "按钮：确定"; };

            SolnotraCloseButton close = new SolnotraCloseButton();
            close.Location = new Point(ClientSize.Width - close.Width - 10, 10);
            close.Click += delegate { Close(); };

            combo.Location = new Point(20, 80);
            foreach (string s in new string[] { "北京", "上海", "广州", "深圳" })
            {
                combo.AddItem(s);
            }
            combo.OnSelect += delegate (object sender, string text, SolnotraComboBoxItem item) { status.Text = "选择：" + text; };

            SolnotraTextBox textBox = new SolnotraTextBox();
            textBox.Location = new Point(20, 140);
            textBox.Text = "SolnotraTextBox";

            NORVOZOTrackBarE track = new NORVOZOTrackBarE();
            track.Location = new Point(20, 200);
            track.Size = new Size(300, 30);
            track.MinValue = 0;
            track.MaxValue = 100;
            track.TrackValue = 30;
            track.TrackValueChange += delegate (NORVOZOTrackBarE t, ValueStatus v) { status.Text = "滑块：" + t.TrackValue; };

            status.Location = new Point(20, 260);
            status.AutoSize = true;
            status.Text = "";

            Controls.AddRange(new Control[] { button, close, combo, textBox, track, status });
        }

        /// <summary>
        /// Clicks the combo box's drop button, which opens the list of its items.
        /// </summary>
        public void DropDown()
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(combo.DropButton, new object[] { EventArgs.Empty });
        }
    }

    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            ExampleForm form = new ExampleForm();
            if (Array.IndexOf(args, "--drop") >= 0)
            {
                // Shown comes before the dialog's loop disables the other windows (the list among them): open it from the loop.
                form.Shown += delegate { form.BeginInvoke(new MethodInvoker(form.DropDown)); };
            }
            form.ShowDialog();
        }
    }
}
