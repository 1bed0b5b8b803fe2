// Stand-in for DevComponents DotNetBar's Metro colour parameters: the two colours a Metro theme is
// made from.
using System.Drawing;

namespace DevComponents.DotNetBar.Metro.ColorTables
{
    public struct MetroColorGeneratorParameters
    {
        public MetroColorGeneratorParameters(Color canvasColor, Color baseColor)
        {
            CanvasColor = canvasColor;
            BaseColor = baseColor;
        }

        public Color CanvasColor;
        public Color BaseColor;
    }
}
