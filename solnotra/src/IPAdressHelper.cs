using Newtonsoft.Json.Linq;

namespace solnotra
{
    /// <summary>
    /// Stands for the IP location lookup (the outside service that turns this machine's address
    /// into coordinates): it asks the configured server for the location of the client's address
    /// (GET Func.Search + "/location/ip", answered by the server stand-in from its data). The first
    /// coordinate is the latitude and the second the longitude, as NearCloudOrGuessInterset saves
    /// them; both stay as given (-1 when unknown) when no location comes back.
    /// </summary>
    public static class IPAdressHelper
    {
        public static void GetMyLocation(ref double Lat, ref double Lng)
        {
            string reply = http.HttpGet1(Func.Search + "/location/ip", "");
            JObject location = reply.StartsWith("{") ? JObject.Parse(reply)["params"] as JObject : null;
            if (location != null && location["lat"] != null && location["lng"] != null)
            {
                Lat = (double)location["lat"];
                Lng = (double)location["lng"];
            }
        }
    }
}
