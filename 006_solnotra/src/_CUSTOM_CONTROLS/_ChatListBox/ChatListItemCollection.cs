using System.Collections;
using System.Collections.Generic;

namespace _CUSTOM_CONTROLS._ChatListBox
{
    /// <summary>
    /// ChatListBox 的项集合。加入的项记下所属列表，增删后列表重绘。
    /// </summary>
    public class ChatListItemCollection : IEnumerable
    {
        private List<ChatListItem> list = new List<ChatListItem>();
        private ChatListBox owner;

        public ChatListItemCollection(ChatListBox owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return list.Count; }
        }

        public ChatListItem this[int index]
        {
            get { return list[index]; }
        }

        public void Add(ChatListItem item)
        {
            item.OwnerChatListBox = owner;
            list.Add(item);
            owner.Invalidate();
        }

        public void Add(object item)
        {
            Add((ChatListItem)item);
        }

        public void Insert(int index, ChatListItem item)
        {
            item.OwnerChatListBox = owner;
            list.Insert(index, item);
            owner.Invalidate();
        }

        public void Remove(ChatListItem item)
        {
            list.Remove(item);
            owner.Invalidate();
        }

        public void RemoveAt(int index)
        {
            list.RemoveAt(index);
            owner.Invalidate();
        }

        public void Clear()
        {
            list.Clear();
            owner.Invalidate();
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }
}
