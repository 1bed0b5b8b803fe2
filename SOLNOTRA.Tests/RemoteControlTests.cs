using System;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar.SuperGrid;
using Newtonsoft.Json.Linq;
using solnotra;
using solnotra.Model;
using solnotra.RemoteControl;
using WebSocketSharp.Server;
using Xunit;

namespace SOLNOTRA.Tests
{
    /// <summary>Remote debugging (jobs 63, 66-69) through the forms' own code.</summary>
    public class RemoteControlTests
    {
        [Fact]
        public void DeviceSettingsAreSavedToTheGateway()
        {
            var gateway = new solnotra.Model.Gateway();
            var form = new FormDeviceSet();
            form.gateway = gateway;
            form.Show();
            Control Find(string name) => form.Controls.Find(name, true)[0];
            Find("cbCommType").Text = "串口";
            Find("cbVirtualPort").Text = "COM7";
            Find("tbIP").Text = "192.0.2.10";
            typeof(FormDeviceSet).GetMethod("btOK_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal("串口", gateway.device.CommType);
            Assert.Equal(7, gateway.device.VirtualSerialPort);
            form.Close();
        }
    }
}
