// Stand-in for the DotNetBar TextBoxX members that 002 mibeDex (SolnotraTextBox) sets: the border
// style, the two custom buttons' tooltips, the disabled back colour and the Enter-beep switch.
// They are kept as plain settings on the WinForms TextBox.
using System.Drawing;

namespace DevComponents.DotNetBar
{
    public enum eCornerType
    {
        Square,
        Rounded
    }

    public class ElementStyle
    {
        public Color BorderColor { get; set; }
        public string Class { get; set; } = "";
        public eCornerType CornerType { get; set; }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    public class InputButtonSettings
    {
        public string Tooltip { get; set; } = "";
    }

    public partial class TextBoxX
    {
        public DevComponents.DotNetBar.ElementStyle Border { get; } = new DevComponents.DotNetBar.ElementStyle();
        public InputButtonSettings ButtonCustom { get; } = new InputButtonSettings();
        public InputButtonSettings ButtonCustom2 { get; } = new InputButtonSettings();
        public Color DisabledBackColor { get; set; }
        public bool PreventEnterBeep { get; set; }
    }
}
