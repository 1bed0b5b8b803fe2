// Stand-in for DevComponents DotNetBar's TextBoxX (the library is not served): a plain TextBox.
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    public partial class TextBoxX : TextBox
    {
    }
}
