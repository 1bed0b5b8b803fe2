// Stand-in for BMap.NET's geographic point (the BMap.NET map renderer is not served).
namespace BMap.NET.WindowsForm
{
    public class LatLngPoint
    {
        public double Lat;
        public double Lng;

        /// <summary>Longitude first, then latitude.</summary>
        public LatLngPoint(double lng, double lat)
        {
            Lng = lng;
            Lat = lat;
        }
    }
}
