/*
 * Keeps the rows of a ChatListBox in a list. Add and Insert stamp each item with the owning list,
 * and every change invalidates the owner so it repaints. Count and the indexer read the list
 * without taking the lock.
 */
using System.Collections;
using System.Collections.Generic;

namespace _CUSTOM_CONTROLS._ChatListBox
{
    /// <summary>
    /// ChatListBox 的项集合。加入的项记下所属列表，增删后列表重绘。窗体也在后台线程增删项
    /// （菜单、会话），所以增删加锁，枚举的是当时的副本，绘制时不会遇到集合已改动。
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
            lock (list) list.Add(item);
            // Invalidate only marks the control for repainting; the painting happens later on the
            // UI thread.
            owner.Invalidate();
        }

        /// <summary>
        /// The cast throws InvalidCastException for anything that is not a ChatListItem, before the
        /// list changes.
        /// </summary>
        public void Add(object item)
        {
            Add((ChatListItem)item);
        }

        public void Insert(int index, ChatListItem item)
        {
            item.OwnerChatListBox = owner;
            lock (list) list.Insert(index, item);
            owner.Invalidate();
        }

        public void Remove(ChatListItem item)
        {
            // Removing an item that is not in the list changes nothing, but the owner is still
            // invalidated.
            lock (list) list.Remove(item);
            owner.Invalidate();
        }

        public void RemoveAt(int index)
        {
            lock (list) list.RemoveAt(index);
            owner.Invalidate();
        }

        public void Clear()
        {
            lock (list) list.Clear();
            owner.Invalidate();
        }

        public IEnumerator GetEnumerator()
        {
            // ToArray under the lock gives a snapshot, so items added or removed afterwards are
            // not seen by this enumerator.
            lock (list) return list.ToArray().GetEnumerator();
        }
    }
}
