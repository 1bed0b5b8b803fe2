/*
 * Defines the sub-rows shown under an expanded item and their collection. Each added sub-item is
 * stamped with its parent item. After each add, remove or clear, the collection calls the parent's
 * Redraw, which repaints only when the parent already belongs to a list. This collection takes no
 * lock and enumerates the live list, so changing it during a foreach makes the enumerator throw.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace _CUSTOM_CONTROLS._ChatListBox
{
    /// <summary>
    /// 项展开后显示的子项（如企业下的机器人）。
    /// </summary>
    public class ChatListSubItem
    {
        public string Text = "";
        public Image HeadImage;
        public string ID = "";
        public bool HaveRead = true;
        /// <summary>
        /// 所属项的 id。
        /// </summary>
        public string ParentId = "";
        public int WeiDu = 0;

        public ChatListSubItem(string text, Image img, string id, bool haveRead, string parentId)
        {
            this.Text = text;
            this.HeadImage = img;
            this.ID = id;
            this.HaveRead = haveRead;
            this.ParentId = parentId;
        }

        /// <summary>
        /// Set by the collection on Add. ParentId is a separate string from the caller and is not
        /// checked against it.
        /// </summary>
        [Browsable(false)]
        public ChatListItem OwnerListItem { get; internal set; }

        /// <summary>
        /// Can be set only from inside the assembly.
        /// </summary>
        [Browsable(false)]
        public Rectangle Bounds { get; internal set; }
    }

    /// <summary>
    /// 一项的子项集合，改变后重绘列表。
    /// </summary>
    public class ChatListSubItemCollection : IEnumerable
    {
        private List<ChatListSubItem> list = new List<ChatListSubItem>();
        private ChatListItem owner;

        public ChatListSubItemCollection(ChatListItem owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return list.Count; }
        }

        public ChatListSubItem this[int index]
        {
            get { return list[index]; }
        }

        public void Add(ChatListSubItem item)
        {
            // Duplicates are not checked, so adding the same sub-item twice lists it twice.
            item.OwnerListItem = owner;
            list.Add(item);
            owner.Redraw();
        }

        public void Remove(ChatListSubItem item)
        {
            list.Remove(item);
            owner.Redraw();
        }

        public void Clear()
        {
            list.Clear();
            owner.Redraw();
        }

        public IEnumerator GetEnumerator()
        {
            // Returns the live list's enumerator, not a copy.
            return list.GetEnumerator();
        }
    }
}
