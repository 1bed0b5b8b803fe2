namespace solnotra
{
    /// <summary>
    /// Stands for the IP location lookup (the outside service that turns this machine's address
    /// into coordinates). No such service can be reached here, so the coordinates stay as given
    /// (-1 when unknown) and the nearby search reports that it could not load.
    /// </summary>
    public static class IPAdressHelper
    {
        public static void GetMyLocation(ref double Lng, ref double Lat)
        {
        }
    }
}
