// Stand-in for DevComponents DotNetBar's StyleManager (application-wide colour theme): keeps the
// style set on it; the stand-in controls draw in plain WinForms colours.
using System.ComponentModel;
using System.Drawing;
using DevComponents.DotNetBar.Metro.ColorTables;

namespace DevComponents.DotNetBar
{
    public class StyleManager : Component
    {
        public StyleManager(IContainer container)
        {
            container.Add(this);
        }

        public Color ManagerColorTint { get; set; }
        public eStyle ManagerStyle { get; set; }
        public MetroColorGeneratorParameters MetroColorParameters { get; set; }
    }
}
