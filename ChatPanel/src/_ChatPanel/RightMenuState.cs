/*
 * Enumerates right-click menu states and requests: init, open, close, show, hide, mouse-down,
 * vertical scroll bar changes, enable, disable, and cancelling or setting the menu.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Resources;
using System.Media;
namespace _ChatPanel
{
    public enum RightMenuState
    {
        Init,
        Open,
        Close,
        False,
        Hide,
        MouseDown,
        Show,
        Undefined,
        VScrollBarDisAppear,
        VScrollBarOccured,
        disable,
        enable,
        取消右键菜单,
        取消菜单,
        设置右键菜单
    }
}
