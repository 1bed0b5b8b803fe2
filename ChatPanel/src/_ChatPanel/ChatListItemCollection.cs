/*
 * Keeps QuickEntryItem objects in insertion order for one QuickEntryControl and invalidates that
 * control after every Add or Clear so the change is repainted. Indexing and enumeration read the
 * inner list directly, so an out-of-range index throws.
 */
using System.Collections;
using System.Collections.Generic;

namespace _ChatPanel
{
    /// <summary>
    /// QuickEntryControl 的模块项集合；增删后让控件重绘。
    /// </summary>
    public class ChatListItemCollection : IEnumerable
    {
        private List<QuickEntryItem> list = new List<QuickEntryItem>();
        private QuickEntryControl owner;

        public ChatListItemCollection(QuickEntryControl owner)
        {
            // owner must be non-null, since Add and Clear call Invalidate on it.
            this.owner = owner;
        }

        public int Count
        {
            get { return list.Count; }
        }

        public QuickEntryItem this[int index]
        {
            get { return list[index]; }
        }

        public void Add(QuickEntryItem item)
        {
            list.Add(item);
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
