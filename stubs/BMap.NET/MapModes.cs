// Stand-in for BMap.NET's map mode settings (the BMap.NET map renderer is not served).
namespace BMap.NET
{
    /// <summary>How the map control loads its tiles.</summary>
    public enum LoadMapMode
    {
        ZreoDraw
    }

    /// <summary>Which map the control shows.</summary>
    public enum MapMode
    {
        BdMap
    }
}
