/*
 * Drives real WinForms windows under Mono to check layout and clicks. The login window's
 * bottom-row controls must be visible, lie inside the client area and draw their text. Its switch
 * label must bring up the member-number panel. The device-mapping form is filled with two devices
 * from RemoteControlTests.Serve. Its operation buttons must fit the operate cell, the details
 * dialog must open large enough with all its controls inside, and connecting without VPN settings
 * must only report the missing settings. Private fields are read and protected On methods invoked
 * by reflection, so events fire without a real mouse. The Forms collection keeps these tests from
 * running in parallel with others in it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar.SuperGrid;
using solnotra;
using solnotra.RemoteControl;
using Xunit;

namespace SOLNOTRA.Tests
{
    /// <summary>
    /// The skin and grid stand-ins' layout under Mono: the login window's bottom row, the
    /// device grid's operation buttons at the device-mapping form's own width, and a device's connect and details.
    /// </summary>
    [Collection("Forms")]
    public class StandInLayoutTests
    {
        /// <summary>
        /// Looks up a non-public instance method by name, such as OnMouseClick, and calls it with
        /// the event args, as the control itself would on user input.
        /// </summary>
        internal static void Raise(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        // True when the control, drawn by its own paint, shows anything in its fore colour.
        static bool ShowsText(Control control)
        {
            // Renders the control to a bitmap and scans every pixel; a single pixel exactly equal
            // to ForeColor counts as shown text.
            using (var bmp = new Bitmap(control.Width, control.Height))
            {
                control.DrawToBitmap(bmp, new Rectangle(Point.Empty, control.Size));
                for (int x = 0; x < bmp.Width; x++)
                    for (int y = 0; y < bmp.Height; y++)
                        if (bmp.GetPixel(x, y).ToArgb() == control.ForeColor.ToArgb()) return true;
            }
            return false;
        }

        [Fact]
        public void LoginWindowShowsItsBottomRowAndItsSwitchOpensTheMemberNumberLogin()
        {
            using (var login = new SolnotraLogin())
            {
                login.Show();
                // A condition that never holds makes WaitFor simply let time pass, so the shown
                // form can finish its layout before bounds are read.
                RemoteDebuggingTests.WaitFor(() => false, 1);
                foreach (string name in new[] { "labelauto", "labelswitchlogin", "labelregister", "pictureBoxauto" })
                {
                    var control = (Control)RemoteDebuggingTests.Field(login, name);
                    Assert.True(control.Visible, name);
                    Assert.True(login.ClientRectangle.Contains(control.Bounds), name + " " + control.Bounds + " in " + login.ClientRectangle);
                    // A PictureBox draws no text, so the pixel check applies only to the labels.
                    Assert.True(control is PictureBox || ShowsText(control), name);
                }

                var switcher = (Label)RemoteDebuggingTests.Field(login, "labelswitchlogin");
                // A left click at (10, 9), inside the label.
                Raise(switcher, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 10, 9, 0));
                Assert.True(((Panel)RemoteDebuggingTests.Field(login, "panelMemberLogin")).Visible);
                Assert.False(((Panel)RemoteDebuggingTests.Field(login, "panelPhoneLogin")).Visible);
                // After switching, the label offers the way back, so its text becomes the
                // phone-login caption.
                Assert.Equal("手机号登录", switcher.Text);
            }
        }

        // The operation buttons of row 0, laid out in the operate cell as the grid shows it; each must lie inside the cell.
        static Control[] Operations(FormDeviceMapping form, out Rectangle cell)
        {
            var grid = (SuperGridControl)form.Controls.Find("sgDevice", true)[0];
            // Column 6, row 0 is the operate cell, measured as the grid displays it.
            cell = grid.GetCellDisplayRectangle(6, 0, false);
            var editor = (GridItemDeviceOperation)RemoteControlTests.Grid(form).Columns["gclOperate"].EditControl;
            // The editor gets the grid's font, the cell's size and row 0's cell before layout, so
            // its buttons are arranged as they would be drawn in that cell.
            editor.Font = grid.DefaultCellStyle.Font;
            editor.Size = cell.Size;
            editor.EditorCell = RemoteControlTests.Grid(form).Rows[0].Cells[6];
            editor.PerformLayout();
            return editor.Controls.Cast<Control>().ToArray();
        }

        // A click on the operation button named text of row 0, through the grid's own cell click.
        static void ClickOperation(FormDeviceMapping form, string text)
        {
            Rectangle cell;
            Control button = Operations(form, out cell).Single(b => b.Text == text);
            // The button's centre in cell coordinates goes into the cell event args, while the
            // mouse args get the same point offset by the cell's origin in the grid.
            Point at = new Point(button.Left + button.Width / 2, button.Top + button.Height / 2);
            Raise((Control)form.Controls.Find("sgDevice", true)[0], "OnCellMouseClick",
                new DataGridViewCellMouseEventArgs(6, 0, at.X, at.Y, new MouseEventArgs(MouseButtons.Left, 1, cell.X + at.X, cell.Y + at.Y, 0)));
        }

        // The device-mapping form at its own width with the two devices, no VPN settings and the VPN page never opened.
        static FormDeviceMapping OpenDevices()
        {
            // Closes any edge left open by an earlier test, so the IsOpen check starts from a
            // closed state.
            N2NEdge.GetInstance().Close();
            FormDeviceMapping form = RemoteControlTests.OpenDeviceMapping();
            // Clears the VPN server, group name and local VPN IP, then lets the VPN form reload,
            // so no VPN settings exist.
            form.remoteManager.VpnServerIP = form.remoteManager.VpnGroupName = form.remoteManager.LocalVpnIP = "";
            form.VpnForm.InitConfig();
            form.RefreshDeviceInfo();
            // Waits until both served devices are in the grid, then lets layout settle.
            RemoteDebuggingTests.WaitFor(() => RemoteControlTests.Grid(form).Rows.Count == 2);
            RemoteDebuggingTests.WaitFor(() => false, 1);
            return form;
        }

        [Fact]
        public void DeviceGridShowsItsThreeOperationsAtTheFormsWidthAndDetailsOpenReadable()
        {
            using (RemoteControlTests.Serve(RemoteControlTests.Devices))
            using (FormDeviceMapping form = OpenDevices())
            {
                Assert.Equal(604, form.Width);
                Rectangle cell;
                Control[] buttons = Operations(form, out cell);
                Assert.Equal(new[] { "详情", "设置", "连接" }, buttons.Select(b => b.Text));
                Assert.All(buttons, b => Assert.True(b.Visible && new Rectangle(Point.Empty, cell.Size).Contains(b.Bounds), b.Text + " " + b.Bounds + " in " + cell.Size));

                Size shown = Size.Empty;
                bool whole = false;
                // The handler is registered before the click because the dialog opens during
                // ClickOperation; it records the client size, checks the controls, and closes the
                // dialog.
                RemoteDebuggingTests.WhenShown<FormDeviceInfo>(info =>
                {
                    shown = info.ClientSize;
                    whole = info.Controls.Cast<Control>().All(c => info.ClientRectangle.Contains(c.Bounds));
                    info.Close();
                });
                ClickOperation(form, "详情");
                Assert.True(shown.Width > 300 && shown.Height > 200, shown.ToString());
                Assert.True(whole);
            }
        }

        [Fact]
        public void ConnectingANetworkDeviceBeforeTheVpnPageWasOpenedAsksForTheVpnSettings()
        {
            using (RemoteControlTests.Serve(RemoteControlTests.Devices))
            using (FormDeviceMapping form = OpenDevices())
            {
                // No handle means the VPN page was never opened.
                Assert.False(form.VpnForm.IsHandleCreated);
                string told = null;
                RemoteDebuggingTests.WhenShown<FormProgress>(progress =>
                {
                    told = ((Label)RemoteDebuggingTests.Field(progress, "lbInfo")).Text;
                    progress.Close();
                });
                ClickOperation(form, "连接");
                Assert.Equal("请先在VPN配置中设置VPN服务器、组名和本机VPN IP", told);
                // The refused connect must start no tunnel and leave the button offering connect
                // again.
                Assert.False(N2NEdge.GetInstance().IsOpen());
                Assert.Equal("连接", ((DeviceOperItem)RemoteControlTests.Grid(form).Rows[0].Cells[6].Value).ControlButtonText);
            }
        }
    }
}
