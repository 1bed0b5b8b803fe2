/*
 * Loads a gateway's device communication settings into combo boxes, lets the user switch between
 * serial and network mode, and writes the choices back on save. The caller must assign gateway
 * before the form loads. Load fills each list, selects the stored values, then calls the mode
 * handler once so the visible fields match the stored mode. Save writes into that same device
 * object and sets DialogResult to OK, while cancel and close set Cancel without touching it.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;
using solnotra.Model;
using System.Net;

namespace solnotra.RemoteControl
{
    public partial class FormDeviceSet : CCWin.SkinMain
    {
        /// <summary>
        /// If left null, Load leaves every list empty and Save returns without writing anything.
        /// </summary>
        public Gateway gateway;    // 当前要配置的网关

        public FormDeviceSet()
        {
            InitializeComponent();
            this.ShowInTaskbar = false;
        }

        private void FormDeviceSet_Load(object sender, EventArgs e)
        {
            // Load reads gateway only here, so assigning it after the form is shown has no effect
            // on the displayed values.
            if (gateway == null) { return; }
            cbCommType.AddItem("串口");
            cbCommType.AddItem("网口");
            // Only the texts "串口" and "网口" match the mode handler's branches; any other stored
            // value leaves the fields as the designer laid them out.
            this.cbCommType.Text = gateway.device.CommType;
            this.tbIP.Text = gateway.device.IP;

            // Ports COM1 through COM20 are offered, but a stored port outside that range is still
            // turned into text, e.g. 25 gives "COM25" with no matching list item.
            for (int i = 1; i <= 20; i++)
            {
                cbSeriPort.AddItem("COM" + i.ToString());
                cbVirtualPort.AddItem("COM" + i.ToString());
            }
            this.cbSeriPort.Text = "COM" + gateway.device.SerialPort.ToString();
            this.cbVirtualPort.Text = "COM" + gateway.device.VirtualSerialPort.ToString();
            cbSeriBaud.AddItem("2400");
            cbSeriBaud.AddItem("4800");
            cbSeriBaud.AddItem("9600");
            cbSeriBaud.AddItem("19200");
            cbSeriBaud.AddItem("38400");
            cbSeriBaud.AddItem("57600");
            cbSeriBaud.AddItem("115200");
            this.cbSeriBaud.Text = gateway.device.BaudRate.ToString();

            cbDataBit.AddItem("7");
            cbDataBit.AddItem("8");
            cbDataBit.AddItem("9");
            this.cbDataBit.Text = gateway.device.DataBit.ToString();

            cbStopBit.AddItem("0");
            cbStopBit.AddItem("1");
            cbStopBit.AddItem("2");
            this.cbStopBit.Text = gateway.device.StopBit.ToString();

            cbParity.AddItem("无");
            cbParity.AddItem("奇");
            cbParity.AddItem("偶");
            this.cbParity.Text = gateway.device.GetParityString();
            // Calls the handler directly with the loaded text so the visible fields match the
            // stored mode before the user picks anything.
            cbCommType_OnSelect(null, this.cbCommType.Text, null);
        }



        private void cbCommType_OnSelect(object sender, string text, mibeDex.SolnotraComboBoxItem item)
        {
            // In network mode the port label stays visible and is retitled, because the IP box
            // sits at the same spot as the serial port combo.
            if (text == "串口")
            {
                this.tbIP.Visible = false;
                lbSeriPort.Text = "串口号";
                cbSeriPort.Visible = true;
                cbVirtualPort.Visible = true;
                cbSeriBaud.Visible = true;
                cbDataBit.Visible = true;
                cbStopBit.Visible = true;
                cbParity.Visible = true;
                lbSeriPort.Visible = true;
                lbVirtualPort.Visible = true;
                lbSeriBaud.Visible = true;
                lbDataBit.Visible = true;
                lbStop.Visible = true;
                lbParity.Visible = true;
            }
            else if (text == "网口")
            {
                cbSeriPort.Visible = false;
                cbVirtualPort.Visible = false;
                cbSeriBaud.Visible = false;
                cbDataBit.Visible = false;
                cbStopBit.Visible = false;
                cbParity.Visible = false;
                lbSeriBaud.Visible = false;
                lbVirtualPort.Visible = false;
                lbDataBit.Visible = false;
                lbStop.Visible = false;
                lbParity.Visible = false;
                lbSeriPort.Text = "IP地址";
                this.tbIP.Visible = true;
            }
        }

        /// <summary>
        /// Validates the IP before writing any serial field, so a bad address leaves the gateway's
        /// serial settings untouched; CommType, however, is already written at that point. The IP
        /// is checked only when the network port is selected; in serial mode it is stored as
        /// entered.
        /// </summary>
        private void btOK_Click(object sender, EventArgs e)
        {
            if (gateway == null) { return; }

            gateway.device.CommType = this.cbCommType.Text;

            string ip = this.tbIP.Text;
            bool serialMode = this.cbCommType.Text == "串口";
            try
            {
                // IPAddress.Parse throws on text it cannot read; the catch turns that into the
                // message and returns.
                if (!serialMode) IPAddress.Parse(this.tbIP.Text);
            }
            catch
            {
                MessageBox.Show("请输入合法的IP地址"); return;
            }

            if (!serialMode && ip.Split('.').Length != 4)
            { MessageBox.Show("请输入合法的IP地址"); return; }

            gateway.device.IP = this.tbIP.Text;

            // Remove(0, 3) strips the "COM" prefix, so "COM12" gives 12. This runs in both modes,
            // using whatever the hidden combos hold.
            string serial = this.cbSeriPort.Text.Remove(0, 3);
            gateway.device.SerialPort = int.Parse(serial);

            string virtualSerial = this.cbVirtualPort.Text.Remove(0, 3);
            gateway.device.VirtualSerialPort = int.Parse(virtualSerial);

            gateway.device.BaudRate = int.Parse(this.cbSeriBaud.Text);
            gateway.device.DataBit = int.Parse(this.cbDataBit.Text);
            gateway.device.StopBit = int.Parse(this.cbStopBit.Text);
            // Parity goes back through the device's own conversion, the counterpart of
            // GetParityString used on load.
            gateway.device.SetParityString(this.cbParity.Text);

            // Reached only after every parse above succeeded, so a failed parse leaves the dialog
            // open.
            this.DialogResult = DialogResult.OK;
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            // Leaves gateway.device exactly as it was, apart from anything already written by an
            // earlier save.
            this.DialogResult = DialogResult.Cancel;
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
