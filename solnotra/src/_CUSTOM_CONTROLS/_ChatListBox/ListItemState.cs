/*
 * Members without an explicit value count up from None = 20, so Normal is 21, Label is 22, and so
 * on through PublicAccount at 62. Inserting or reordering a member shifts the value of every
 * member after it. Company and ChangYongItem share the value 1.
 */
namespace _CUSTOM_CONTROLS._ChatListBox
{
    /// <summary>
    /// 列表项的种类或状态，由建项的窗体给出；ChatListBox 按构造时给的内容绘制，
    /// 这里的值只随项保存，供窗体在点击时分辨。有的窗体用数值建项（0、1、11、12、14），
    /// 对应的成员取这些值；后三个成员可以按位组合。
    /// </summary>
    public enum ListItemState
    {
        EnterPrice = 0,
        Company = 1,
        ChangYongItem = 1,
        SelectCheckBoxState = 14,
        /// <summary>
        /// Starting at 20 keeps the automatic values clear of the explicit ones 0, 1 and 14.
        /// </summary>
        None = 20,
        Normal,
        Label,
        Title,
        Button,
        CommonService,
        ChatList,
        Common,
        Concerd,
        ContactsChat,
        ContactsDetail,
        GuanZhuDetailItem,
        Guess,
        JoinGroup,
        MyConcerdChat,
        ListChatFriendInfoType,
        ListChatPromptType,
        ListChatSpadInfoType,
        LetterNormal,
        LetterSerach,
        Search,
        State5,
        State7,
        Enter,
        EnterState1,
        EnterState2,
        custom,
        NewFriend,
        BUsinessCanAddCommunity,
        CanChange,
        CheckBox,
        Check,
        Selected,
        Normal_Selected,
        MouseDown,
        Origin,
        Added,
        click,
        Online,
        Editing,
        Big,
        Visible,
        PublicAccount,
        /// <summary>
        /// 1024, 2048 and 4096 are single bits above every sequential value, so they can be
        /// combined with OR. For example, 支持双击 | 已选中 is 5120.
        /// </summary>
        支持双击 = 1 << 10,
        本组成员 = 1 << 11,
        已选中 = 1 << 12
    }
}
