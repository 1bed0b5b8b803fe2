/*
 * Holds the data of one ChatListBox row as public fields. Each constructor fills the subset of
 * fields that belongs to one kind of row and leaves the rest at their defaults. When the item is
 * added to a ChatListItemCollection, the item is given its owning list. Redraw and the lazily
 * created sub-item collection use that link to repaint the list. Bounds can be set only from
 * inside the assembly.
 */
using System.ComponentModel;
using System.Drawing;

namespace _CUSTOM_CONTROLS._ChatListBox
{
    /// <summary>
    /// ChatListBox 的一项。窗体按用途用不同的构造函数建项：标题行（只有文字）、搜索行、
    /// 部门行、带头像的普通行、带勾选图的选择行、带最后一条消息和时间的会话行等；
    /// ChatListBox 按项里有的内容绘制。
    /// </summary>
    public class ChatListItem
    {
        /// <summary>
        /// 新朋友一项的状态。同义的名字取同一个值。
        /// </summary>
        public enum NewFriendStatus
        {
            /// <summary>
            /// The synonyms carry the same numbers as the four base members, so comparing
            /// FriendStatus against any of them gives the same result. Enum.ToString on such a
            /// value may return any of its names.
            /// </summary>
            canadd = 0,
            canagree = 1,
            haveAdded = 2,
            havesend = 3,
            UnApproved = canagree,
            Received = canagree,
            Approved = haveAdded,
            Accepted = haveAdded,
            Added = haveAdded,
            Sent = havesend,
            WaitingAccept = havesend,
            已添加 = haveAdded
        }

        /// <summary>
        /// Created on the first read of SubItems, so rows without sub-items allocate no collection.
        /// </summary>
        private ChatListSubItemCollection subItems;

        /// <summary>
        /// The string fields start as "", so a constructor that does not set one leaves it empty
        /// rather than null.
        /// </summary>
        public string Text = "";
        public string SubText = "";
        public string Time = "";
        public string ID = "";
        public string Name = "";
        /// <summary>
        /// 所属的上级（部门行为上级部门，菜单项为所属分组）。
        /// </summary>
        public string ParentID = "";
        /// <summary>
        /// 列表里显示名的首字（或备注名），好友列表按它分组。
        /// </summary>
        public string FirstName = "";
        /// <summary>
        /// A non-empty ChatTopTime is what makes ChatTop true.
        /// </summary>
        public string ChatTopTime = "";
        public string LastChatTime = "";
        public bool SpecialFriend = false;
        /// <summary>
        /// 成员行的标注：0 普通，1 特别关注，2 负责人，3 特别关注的负责人。
        /// </summary>
        public int BiaoZhuState = 0;
        public string MemberCount = "";
        /// <summary>
        /// HeadImage and ImageClick keep references to the images the caller passes; the item
        /// neither copies nor disposes them.
        /// </summary>
        public Image HeadImage;
        /// <summary>
        /// 行右侧的图（勾选框、关注/添加按钮等）。
        /// </summary>
        public Image ImageClick;
        public ListItemState ItemState = ListItemState.Normal;
        public NewFriendStatus FriendStatus = NewFriendStatus.canadd;
        /// <summary>
        /// 勾选状态，窗体给的数值（1 未选，其余按窗体约定）。
        /// </summary>
        public int Selectedstate = 0;
        /// <summary>
        /// IsLabel is set only by the title-row constructor.
        /// </summary>
        public bool IsLabel = false;
        public bool HaveRead = true;
        /// <summary>
        /// HeadImageExit stores the downloaded flag that several constructors receive.
        /// </summary>
        public bool HeadImageExit = false;
        public bool IsSpecial = false;
        public bool NotDisturb = false;
        public bool IsDepartment = false;
        /// <summary>
        /// ShowIcon starts true; only the enterprise-row constructor can turn it off.
        /// </summary>
        public bool ShowIcon = true;
        public bool IsOpen = false;
        public bool IsAtItem = false;
        /// <summary>
        /// Computed on every read: true exactly when ChatTopTime is neither null nor "".
        /// </summary>
        public bool ChatTop { get { return !string.IsNullOrEmpty(ChatTopTime); } }
        /// <summary>
        /// 未读消息数。
        /// </summary>
        public int WeiDu = 0;

        /// <summary>
        /// 标题行：只有文字。
        /// </summary>
        public ChatListItem(string text, ListItemState state)
        {
            // Only Text, ItemState and IsLabel are set; every other field keeps its initial value.
            this.Text = text;
            this.ItemState = state;
            this.IsLabel = true;
        }

        /// <summary>
        /// 搜索行：图标加文字，id 为要搜的内容。
        /// </summary>
        public ChatListItem(string text, Image img, ListItemState state, string id)
        {
            // Here ID holds the text to search for, not an item id.
            this.Text = text;
            this.HeadImage = img;
            this.ItemState = state;
            this.ID = id;
        }

        /// <summary>
        /// 部门行：部门名、人数、上级部门。
        /// </summary>
        public ChatListItem(string id, string deptName, string memberCount, string parentId)
        {
            // The member count goes into both MemberCount and SubText, so it appears as the row's
            // secondary text.
            this.ID = id;
            this.Text = deptName;
            this.MemberCount = memberCount;
            this.ParentID = parentId;
            this.IsDepartment = true;
            this.SubText = memberCount;
        }

        /// <summary>
        /// 普通行：文字、副文字、头像；downloaded 表示头像是真实头像。
        /// </summary>
        public ChatListItem(string text, string subText, Image img, ListItemState state, string id, bool downloaded)
        {
            this.Text = text;
            this.SubText = subText;
            this.HeadImage = img;
            this.ItemState = state;
            this.ID = id;
            this.HeadImageExit = downloaded;
        }

        /// <summary>
        /// 成员行：显示文字、头像，name 为成员名。
        /// </summary>
        public ChatListItem(string text, Image img, ListItemState state, string id, string name, bool downloaded)
        {
            this.Text = text;
            this.HeadImage = img;
            this.ItemState = state;
            this.ID = id;
            this.Name = name;
            this.HeadImageExit = downloaded;
        }

        /// <summary>
        /// 带右侧图标的行（切换企业等）。
        /// </summary>
        public ChatListItem(string text, Image img, Image icon, ListItemState state, string id, bool downloaded)
        {
            this.Text = text;
            this.HeadImage = img;
            this.ImageClick = icon;
            this.ItemState = state;
            this.ID = id;
            this.HeadImageExit = downloaded;
        }

        /// <summary>
        /// 选择行：头像、勾选图、勾选状态；isDepartment 表示部门（可展开）。
        /// </summary>
        public ChatListItem(string text, Image img, Image checkImage, ListItemState state, string id, int checkState, bool isDepartment = false)
        {
            this.Text = text;
            this.HeadImage = img;
            // The check image uses ImageClick, the same field other rows use for their right-side
            // icon.
            this.ImageClick = checkImage;
            this.ItemState = state;
            this.ID = id;
            this.Selectedstate = checkState;
            this.IsDepartment = isDepartment;
        }

        /// <summary>
        /// 会话行：名称、最后一条消息、时间、头像；haveRead 为 false 时显示未读标记。
        /// </summary>
        public ChatListItem(string text, string content, string time, Image img, ListItemState state, string id, bool haveRead, bool downloaded)
        {
            this.Text = text;
            this.SubText = content;
            this.Time = time;
            this.HeadImage = img;
            this.ItemState = state;
            this.ID = id;
            this.HaveRead = haveRead;
            this.HeadImageExit = downloaded;
        }

        /// <summary>
        /// 好友会话行：另有特别关注、免打扰、是否部门群。
        /// </summary>
        public ChatListItem(string text, string content, string time, Image img, ListItemState state, string id, bool haveRead, bool isSpecial, bool notDisturb, bool isDepartment, bool downloaded)
            : this(text, content, time, img, state, id, haveRead, downloaded)
        {
            // Runs after the chained session-row constructor, so all of its fields are already set
            // before these three are added.
            this.IsSpecial = isSpecial;
            this.NotDisturb = notDisturb;
            this.IsDepartment = isDepartment;
        }

        /// <summary>
        /// 企业行：名称、头像、右侧关注图（show 为 false 时不画）。
        /// </summary>
        public ChatListItem(string text, string subText, Image img, Image icon, bool show, ListItemState state, string name, string id)
        {
            this.Text = text;
            this.SubText = subText;
            this.HeadImage = img;
            this.ImageClick = icon;
            // With show false the icon is still stored; only ShowIcon is cleared.
            this.ShowIcon = show;
            this.ItemState = state;
            this.Name = name;
            this.ID = id;
        }

        /// <summary>
        /// 新朋友行：名称、验证消息、头像、状态按钮图。
        /// </summary>
        public ChatListItem(string text, string record, Image img, Image icon, ListItemState state, string id, NewFriendStatus status, bool downloaded)
        {
            this.Text = text;
            this.SubText = record;
            this.HeadImage = img;
            this.ImageClick = icon;
            this.ItemState = state;
            this.ID = id;
            this.FriendStatus = status;
            this.HeadImageExit = downloaded;
        }

        /// <summary>
        /// Browsable(false) hides these from the designer's property grid. OwnerChatListBox is set
        /// when the collection adds or inserts the item, and removing the item does not reset it.
        /// </summary>
        [Browsable(false)]
        public ChatListBox OwnerChatListBox { get; internal set; }

        /// <summary>
        /// 项在内容坐标（未滚动）中的区域，不含展开的子项。
        /// </summary>
        [Browsable(false)]
        public Rectangle Bounds { get; internal set; }

        /// <summary>
        /// The new collection gets this item as its owner, so its changes call Redraw.
        /// </summary>
        public ChatListSubItemCollection SubItems
        {
            get
            {
                if (subItems == null)
                {
                    subItems = new ChatListSubItemCollection(this);
                }
                return subItems;
            }
        }

        /// <summary>
        /// Invalidates the whole list, not just this row, and does nothing while the item has no
        /// owner.
        /// </summary>
        internal void Redraw()
        {
            if (OwnerChatListBox != null)
            {
                OwnerChatListBox.Invalidate();
            }
        }
    }
}
