/*
 * Edits the VPN settings held by remoteManager and starts or stops the shared N2N edge with them.
 * The page is built in code. InitConfig copies remoteManager onto the page, and InitVpnList
 * refills the server list from Func.ListVPNServer. Start copies the page back into remoteManager,
 * writes Remote.cfg, then opens the edge, in that order because TryStartVpn reads only
 * remoteManager. Any edge message is forwarded to LogForm.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using solnotra.Model;

namespace solnotra.RemoteControl.DeviceManage
{
    /// <summary>
    /// "VPN配置" page of remote debugging: the VPN server (from Func.ListVPNServer), group name and
    /// key, and this console's VPN address; starts and stops the N2N edge with them.
    /// </summary>
    public class FormVPN : Form
    {
        /// <summary>
        /// Must be set before InitConfig, UpdatePara, TryStartVpn or a button click, as none of
        /// them checks it for null.
        /// </summary>
        public RemoteManager remoteManager;
        /// <summary>
        /// Optional; while null, edge messages are dropped.
        /// </summary>
        public FormLogInfo LogForm;
        /// <summary>True once this session has started the edge (TryStartVpn), until TryStopVpn.</summary>
        public bool StartVPNFlag = false;

        private DevComponents.DotNetBar.PanelEx panelEx1 = new DevComponents.DotNetBar.PanelEx();
        private ComboBox cbServer = new ComboBox();
        private TextBox tbGroup = new TextBox();
        private TextBox tbKey = new TextBox();
        private TextBox tbLocalIP = new TextBox();
        private Button btStart = new Button();
        private Button btStop = new Button();

        public FormVPN()
        {
            BackColor = Color.White;
            Font = new Font("微软雅黑", 10.5F);
            FormBorderStyle = FormBorderStyle.None;
            ClientSize = new Size(604, 398);
            panelEx1.Dock = DockStyle.Top;
            panelEx1.Size = new Size(604, 36);
            panelEx1.Text = "VPN配置";
            panelEx1.Style.Alignment = StringAlignment.Center;
            panelEx1.Style.BackColor1.Color = Color.White;
            panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            panelEx1.Style.BorderColor.Color = Color.Gainsboro;
            panelEx1.Style.ForeColor.Color = Color.DimGray;
            Controls.Add(panelEx1);
            // Rows sit 45 pixels apart below the 36-pixel header.
            AddRow("VPN服务器", cbServer, 60);
            AddRow("VPN组名", tbGroup, 105);
            AddRow("VPN密钥", tbKey, 150);
            AddRow("本机VPN IP", tbLocalIP, 195);
            tbKey.PasswordChar = '*';
            btStart.Text = "启动";
            btStart.SetBounds(170, 250, 100, 32);
            btStart.Click += btStart_Click;
            btStop.Text = "停止";
            btStop.SetBounds(290, 250, 100, 32);
            btStop.Click += btStop_Click;
            Controls.Add(btStart);
            Controls.Add(btStop);
            // N2NEdge is a single shared instance, so the FormVPN constructed last receives all
            // edge messages.
            N2NEdge.GetInstance().MessageHandle = OnEdgeMessage;
        }

        private void AddRow(string caption, Control input, int y)
        {
            Label label = new Label();
            label.Text = caption;
            label.ForeColor = Color.DimGray;
            // The label starts 3 pixels lower than its input so the caption lines up with the
            // input's text.
            label.SetBounds(40, y + 3, 120, 30);
            input.SetBounds(170, y, 300, 30);
            Controls.Add(label);
            Controls.Add(input);
        }

        private void OnEdgeMessage(N2NMessageType msgType, string msgContent)
        {
            // Every message is logged as Success whatever its msgType.
            if (LogForm != null)
            {
                LogForm.AddLog("VPN:" + msgContent, RemoteLogType.Success);
            }
        }

        /// <summary>Fills the page from remoteManager (as loaded from Remote.cfg).</summary>
        public void InitConfig()
        {
            UpdatePara(false);
        }

        /// <summary>
        /// save = true copies the page into remoteManager; false shows remoteManager on the page.
        /// </summary>
        public void UpdatePara(bool save)
        {
            // Calls from other threads are run on the UI thread, and Invoke waits for them.
            if (InvokeRequired)
            {
                Invoke(new Action<bool>(UpdatePara), save);
                return;
            }
            if (save)
            {
                string server = cbServer.Text.Trim();
                int colon = server.LastIndexOf(':');
                remoteManager.VpnServerIP = colon < 0 ? server : server.Substring(0, colon);
                if (colon >= 0)
                {
                    remoteManager.VpnServerPort = server.Substring(colon + 1);
                }
                remoteManager.VpnGroupName = tbGroup.Text.Trim();
                // The key is not trimmed, so spaces count as part of it.
                remoteManager.VpnGroupKey = tbKey.Text;
                remoteManager.LocalVpnIP = tbLocalIP.Text.Trim();
            }
            else
            {
                // Writes "ip:port", the same form the save branch splits, so showing and then
                // saving keeps both values.
                cbServer.Text = string.IsNullOrEmpty(remoteManager.VpnServerIP) ? "" : remoteManager.VpnServerIP + ":" + remoteManager.VpnServerPort;
                tbGroup.Text = remoteManager.VpnGroupName;
                tbKey.Text = remoteManager.VpnGroupKey;
                tbLocalIP.Text = remoteManager.LocalVpnIP;
            }
        }

        /// <summary>Lists the VPN servers of Func.ListVPNServer; called from the query thread.</summary>
        public void InitVpnList()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(InitVpnList));
                return;
            }
            // The typed or selected server is restored after the list is rebuilt, even if it is
            // not in the new list.
            string current = cbServer.Text;
            cbServer.Items.Clear();
            if (Func.ListVPNServer != null)
            {
                foreach (var server in Func.ListVPNServer)
                {
                    // Entries use the same "ip:port" form that UpdatePara splits on save.
                    cbServer.Items.Add(server["serverIp"] + ":" + server["serverPort"]);
                }
            }
            cbServer.Text = current;
        }

        /// <summary>
        /// Starts the N2N edge with remoteManager's VPN settings unless it is open. Missing settings
        /// are shown in a FormProgress at pos and give false. May run on any thread.
        /// </summary>
        public bool TryStartVpn(Point pos)
        {
            N2NEdge edge = N2NEdge.GetInstance();
            // An already open edge counts as success; settings are not checked and StartVPNFlag is
            // not changed.
            if (edge.IsOpen())
            {
                return true;
            }
            // Only the server IP, group name and local IP are required; an empty key or port is
            // passed on as is.
            if (string.IsNullOrEmpty(remoteManager.VpnServerIP) || string.IsNullOrEmpty(remoteManager.VpnGroupName) || string.IsNullOrEmpty(remoteManager.LocalVpnIP))
            {
                MethodInvoker show = delegate
                {
                    FormProgress progress = new FormProgress();
                    progress.StartPosition = FormStartPosition.Manual;
                    progress.Location = pos;
                    progress.SetProgressInfo("请先在VPN配置中设置VPN服务器、组名和本机VPN IP", 0);
                    progress.ShowDialog();
                };
                // The dialog is shown on the UI thread, and Invoke blocks the caller until the
                // user closes it, so false comes back only after that.
                if (InvokeRequired) Invoke(show); else show();
                return false;
            }
            // The flag takes Open's result, so a failed open leaves it false.
            StartVPNFlag = edge.Open(remoteManager.VpnServerIP + ":" + remoteManager.VpnServerPort, remoteManager.VpnGroupName, remoteManager.VpnGroupKey, remoteManager.LocalVpnIP);
            return StartVPNFlag;
        }

        public void TryStopVpn()
        {
            // Closes the shared edge even if this session did not open it.
            N2NEdge.GetInstance().Close();
            StartVPNFlag = false;
        }

        private void btStart_Click(object sender, EventArgs e)
        {
            UpdatePara(true);
            remoteManager.StoreConfig("Remote.cfg");
            // Centers a 484×161 box on this form: 604×398 gives client point (60, 118), which is
            // then converted to screen coordinates.
            TryStartVpn(PointToScreen(new Point((Width - 484) / 2, (Height - 161) / 2)));
        }

        private void btStop_Click(object sender, EventArgs e)
        {
            TryStopVpn();
        }
    }
}
