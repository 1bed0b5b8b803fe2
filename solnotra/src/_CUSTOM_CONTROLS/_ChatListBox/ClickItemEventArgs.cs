/*
 * Carries the details of a click on a chat list item, filled in one of two ways: from the clicked
 * item and its optional subitem, or from separate enterprise fields that a form passes in. Both
 * ways write into the EnterpriseInfo record that each instance creates for itself. The
 * constructors without a detailed address pass an empty one on to the full constructor.
 */
using System.Drawing;

namespace _CUSTOM_CONTROLS._ChatListBox
{
    /// <summary>
    /// 被点击项的企业（或好友）信息。
    /// </summary>
    public class EnterpriseInfo
    {
        public Image img;
        public string detailedAddr = "";
        public string intro = "";
        public bool isAttent;
        public string pubActId = "";
        public string pubActName = "";
        public string telephone = "";
        public string verified = "";
        public string addr = "";
        public string RobotID = "";
        public string url = "";
    }

    /// <summary>
    /// ChatListBox.ClickImage 的参数：点击种类、被点击的项（EnterInfo 为项的 id 与名称，
    /// RobotID/RobotName 为子项的 id 与名称），以及窗体自己建参数时填的企业资料。
    /// </summary>
    public class ClickItemEventArgs
    {
        public ClickType Type = ClickType.Click;
        public ListItemState State = ListItemState.Normal;
        /// <summary>
        /// Each instance gets its own record, so the constructors can write into EnterInfo without
        /// checking it for null.
        /// </summary>
        public EnterpriseInfo EnterInfo = new EnterpriseInfo();
        public string RobotID = "";
        public string RobotName = "";
        public string avatr = "";
        public string parentid = "";
        /// <summary>
        /// The enterprise-field constructors never set Item or SubItem, so both stay null there;
        /// RobotID, RobotName, avatr and parentid stay empty.
        /// </summary>
        public ChatListItem Item;
        public ChatListSubItem SubItem;

        public ClickItemEventArgs()
        {
        }

        /// <summary>
        /// ChatListBox 点击项（或子项）时用：EnterInfo 取项的 ID 与名称。
        /// </summary>
        public ClickItemEventArgs(ClickType type, ChatListItem item, ChatListSubItem subItem)
        {
            this.Type = type;
            this.Item = item;
            this.SubItem = subItem;
            // item is read here and below without a null check, so a null item throws
            // NullReferenceException.
            this.State = item.ItemState;
            this.EnterInfo.pubActId = item.ID;
            this.EnterInfo.pubActName = item.Text;
            this.EnterInfo.img = item.HeadImage;
            this.parentid = item.ParentID;
            this.avatr = item.Name;
            // The robot fields start as the item's own id and name, and a subitem replaces them.
            // For example, item "A" with subitem "A1" gives RobotID "A1", while EnterInfo.pubActId
            // stays "A".
            this.RobotID = item.ID;
            this.RobotName = item.Text;
            this.EnterInfo.RobotID = item.ID;
            if (subItem != null)
            {
                this.RobotID = subItem.ID;
                this.RobotName = subItem.Text;
                this.EnterInfo.RobotID = subItem.ID;
            }
        }

        /// <summary>
        /// This overload and the next differ only in argument order; both pass "" as detailedAddr.
        /// </summary>
        public ClickItemEventArgs(Image img1, string intro1, string isAttent1, string pubActId1, string pubActName1, string telephone1, string verified1, ClickType type, string addr1, ListItemState state, string url1)
            : this(img1, "", intro1, isAttent1, pubActId1, pubActName1, telephone1, verified1, type, addr1, state, url1)
        {
        }

        public ClickItemEventArgs(string intro1, string isAttent1, string pubActId1, string pubActName1, string telephone1, string verified1, ClickType type, string addr1, ListItemState state, Image img1, string url1)
            : this(img1, "", intro1, isAttent1, pubActId1, pubActName1, telephone1, verified1, type, addr1, state, url1)
        {
        }

        /// <summary>
        /// 企业资料。isAttent 只有 "1" 算已关注。
        /// </summary>
        public ClickItemEventArgs(Image img1, string detailedAddr1, string intro1, string isAttent1, string pubActId1, string pubActName1, string telephone1, string verified1, ClickType type, string addr1, ListItemState state, string url1)
        {
            this.Type = type;
            this.State = state;
            this.EnterInfo.img = img1;
            this.EnterInfo.detailedAddr = detailedAddr1;
            this.EnterInfo.intro = intro1;
            // Only the exact string "1" counts as followed; "0", "true", "" and null all give
            // false.
            this.EnterInfo.isAttent = isAttent1 == "1";
            this.EnterInfo.pubActId = pubActId1;
            this.EnterInfo.pubActName = pubActName1;
            this.EnterInfo.telephone = telephone1;
            this.EnterInfo.verified = verified1;
            this.EnterInfo.addr = addr1;
            this.EnterInfo.url = url1;
        }
    }
}
