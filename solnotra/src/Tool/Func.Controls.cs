/*
 * Adds to Func a holder for one friend request: its ChatListItem status plus the name, member id,
 * message text, message id and time.
 */
using _CUSTOM_CONTROLS._ChatListBox;

namespace solnotra
{
    public static partial class Func
    {
        /// <summary>
        /// 新的朋友：好友申请及其状态
        /// </summary>
        public class NewFriendInfo
        {
            public ChatListItem.NewFriendStatus state;
            public string Name = "";
            public string memid = "";
            public string friendid = "";
            public string chatrecord = "";
            public string msgid = "";
            public string addtime = "";

            public NewFriendInfo(ChatListItem.NewFriendStatus state1, string name1, string memid1, string chatrecord1, string msgid1, string addtime1)
            {
                state = state1;
                Name = name1;
                memid = memid1;
                // No separate friend id is passed in, so friendid always starts equal to memid.
                friendid = memid1;
                chatrecord = chatrecord1;
                msgid = msgid1;
                addtime = addtime1;
            }
        }
    }
}
