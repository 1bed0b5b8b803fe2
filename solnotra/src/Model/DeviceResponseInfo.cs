namespace solnotra.Model
{
    /// <summary>
    /// Reply of /mtc/tMtcMaterial/getPage2 (and getListByParam2): params.pageInfo holds the total
    /// count and one page of the member's devices.
    /// </summary>
    public class DeviceResponseInfo
    {
        public string state { get; set; }
        public string info { get; set; }
        public DeviceResponseParams @params { get; set; }
    }

    public class DeviceResponseParams
    {
        public DevicePageInfo pageInfo { get; set; }
    }

    public class DevicePageInfo
    {
        public int total { get; set; }
        public DeviceInfo[] list { get; set; }
    }

    /// <summary>
    /// One device of the list. isOnline and control are "1" or "0"; oidCode identifies the
    /// gateway, shortCode is its short code.
    /// </summary>
    public class DeviceInfo
    {
        public string oidCode { get; set; }
        public string shortCode { get; set; }
        public string deviceCode { get; set; }
        public string appScene { get; set; }
        public string model { get; set; }
        public string isOnline { get; set; }
        public string control { get; set; }
    }
}
