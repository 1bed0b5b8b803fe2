/*
 * Models a two-level menu for MenuClassify. Each MenuItem11 has a title, a drawing rectangle and a
 * lazily created collection of MenuSubItem11 entries. Adding a sub-item points its OwnerListItem
 * back at the parent. Add and Clear invalidate the parent's OwnerChatListBox when one is set, so
 * the menu repaints. Bounds on both item types are plain settable rectangles with no logic of
 * their own.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using _CustomChatPanel;

namespace _ChatPanel.MenuClassify
{
    /// <summary>
    /// MenuClassify 的一级菜单项：标题和它的二级菜单项。
    /// </summary>
    public class MenuItem11
    {
        private string m_MenuTitle;
        private MenuSubItem11Collection subItems;

        public MenuItem11(string menuTitle)
        {
            this.m_MenuTitle = menuTitle;
        }

        public string MenuTitle
        {
            get { return m_MenuTitle; }
            set { m_MenuTitle = value; }
        }

        public Rectangle Bounds { get; set; }

        public _CustomChatPanel.MenuClassify OwnerChatListBox { get; set; }

        public MenuSubItem11Collection SubItems
        {
            get
            {
                // Created on first read, so SubItems never returns null and items without children
                // allocate nothing.
                if (subItems == null)
                {
                    subItems = new MenuSubItem11Collection(this);
                }
                return subItems;
            }
        }
    }

    /// <summary>
    /// MenuClassify 的二级菜单项。
    /// </summary>
    public class MenuSubItem11
    {
        private string m_SubItemTitle;

        public MenuSubItem11(string subItemTitle)
        {
            this.m_SubItemTitle = subItemTitle;
        }

        public string SubItemTitle
        {
            get { return m_SubItemTitle; }
            set { m_SubItemTitle = value; }
        }

        public Rectangle Bounds { get; set; }

        public MenuItem11 OwnerListItem { get; set; }
    }

    /// <summary>
    /// 一级菜单项下的二级菜单项集合；改变后让所属菜单控件重绘。
    /// </summary>
    public class MenuSubItem11Collection : IEnumerable
    {
        private List<MenuSubItem11> list = new List<MenuSubItem11>();
        private MenuItem11 owner;

        public MenuSubItem11Collection(MenuItem11 owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return list.Count; }
        }

        public MenuSubItem11 this[int index]
        {
            get { return list[index]; }
        }

        public void Add(MenuSubItem11 item)
        {
            // The back-reference is set before the item joins the list, so every stored sub-item
            // points at its parent.
            item.OwnerListItem = owner;
            list.Add(item);
            // With no owning control yet, the item is only stored and nothing is invalidated.
            if (owner.OwnerChatListBox != null)
            {
                owner.OwnerChatListBox.Invalidate();
            }
        }

        public void Clear()
        {
            // Removed sub-items keep their OwnerListItem reference.
            list.Clear();
            if (owner.OwnerChatListBox != null)
            {
                owner.OwnerChatListBox.Invalidate();
            }
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }
}
