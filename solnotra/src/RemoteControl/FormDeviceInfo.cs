/*
 * Shows device details as rows in a modal dialog. Callers add rows with AddDeviceInfo before
 * showing it. The close button, or Enter, ends the dialog with OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace solnotra.RemoteControl
{
    /// <summary>Read-only dialog listing a device's details, one "name: value" line each.</summary>
    public class FormDeviceInfo : Form
    {
        /// <summary>
        /// With two columns, each AddDeviceInfo call fills one row, name then value. AutoSize lets
        /// the table grow with its rows.
        /// </summary>
        private TableLayoutPanel table = new TableLayoutPanel();
        private Button btClose = new Button();

        public FormDeviceInfo()
        {
            Text = "设备信息";
            Font = new Font("微软雅黑", 10.5F);
            BackColor = Color.White;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 360);
            Padding = new Padding(20);
            table.ColumnCount = 2;
            table.AutoSize = true;
            table.Dock = DockStyle.Top;
            btClose.Text = "关闭";
            // Setting DialogResult closes the dialog when it is shown modally; AcceptButton also
            // maps Enter to this button.
            btClose.DialogResult = DialogResult.OK;
            btClose.Dock = DockStyle.Bottom;
            btClose.Height = 32;
            Controls.Add(table);
            Controls.Add(btClose);
            AcceptButton = btClose;
        }

        public void AddDeviceInfo(string name, string value)
        {
            // Rows appear in the order of the calls, and repeated names are not merged.
            table.Controls.Add(new Label { Text = name, AutoSize = true, ForeColor = Color.Gray });
            table.Controls.Add(new Label { Text = value, AutoSize = true });
        }
    }
}
