using System.Windows.Forms;

namespace _CustomChatPanel
{
    /// <summary>
    /// 托盘消息列表控件，TrayItem 的所属列表（TrayItem.OwnerChatListBox）。
    /// 名字与命名空间 _ChatPanel.TrayControl 相同，TrayItem.cs 用别名指向本类。
    /// </summary>
    public class TrayControl : Control
    {
    }
}
