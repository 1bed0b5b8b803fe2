// Stand-in for DevComponents DotNetBar's TextBoxX (the library is not served): a plain TextBox.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    public partial class TextBoxX : TextBox
    {
        /// <summary>The border style; the text box draws no border of its own.</summary>
        public ElementStyle Border { get; } = new ElementStyle();
        public InputButtonSettings ButtonCustom { get; } = new InputButtonSettings();
        public InputButtonSettings ButtonCustom2 { get; } = new InputButtonSettings();
        public Color DisabledBackColor { get; set; }
        public bool PreventEnterBeep { get; set; }
    }

    /// <summary>Settings of an (unshown) button inside the text box.</summary>
    public class InputButtonSettings
    {
        public string Tooltip { get; set; } = "";
    }
}
