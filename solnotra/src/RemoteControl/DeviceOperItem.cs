namespace solnotra.RemoteControl
{
    /// <summary>
    /// Value of a device row's operation cell: Name is the gateway's oidCode; the texts and flags
    /// say how GridItemDeviceOperation shows the settings and connect/disconnect buttons.
    /// </summary>
    public class DeviceOperItem
    {
        public DeviceOperItem(string name, string controlButtonText, bool setButtonEnable, bool controlButtonEnable)
        {
            Name = name;
            ControlButtonText = controlButtonText;
            SetButtonEnable = setButtonEnable;
            ControlButtonEnable = controlButtonEnable;
        }

        public string Name { get; set; }
        public string ControlButtonText { get; set; }
        public bool SetButtonEnable { get; set; }
        public bool ControlButtonEnable { get; set; }
    }
}
