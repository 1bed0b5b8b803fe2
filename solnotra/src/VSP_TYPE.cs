namespace solnotra
{
    /// <summary>Kind of connection sec_CreateConnection makes (passed to sec.dll as an int).</summary>
    public enum VSP_TYPE
    {
        CONNECTION_TYPE_SERVER = 0
    }
}
