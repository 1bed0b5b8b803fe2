/*
 * Keeps one card row's sub-items in insertion order; adding an item links it to that row and
 * repaints the row's card control, if there is one.
 */
using System.Collections;
using System.Collections.Generic;

namespace _ChatPanel.PersonCard
{
    /// <summary>
    /// 名片一行（PersonCardItem）里的子项集合；加入的子项记下所属行，改变后让名片控件重绘。
    /// </summary>
    public class PersonCardSubItemCollection : IEnumerable
    {
        private List<PersonCardSubItem> list = new List<PersonCardSubItem>();
        private PersonCardItem owner;

        public PersonCardSubItemCollection(PersonCardItem owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return list.Count; }
        }

        public PersonCardSubItem this[int index]
        {
            get { return list[index]; }
            set { list[index] = value; }
        }

        public void Add(PersonCardSubItem item)
        {
            // The item is linked to this row before it joins the list.
            item.OwnerListItem = owner;
            list.Add(item);
            Refresh();
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }

        private void Refresh()
        {
            // A row that is not yet on a card has no control to repaint, so the repaint is
            // skipped.
            if (owner.OwnerPersonCard != null)
            {
                owner.OwnerPersonCard.Invalidate();
            }
        }
    }
}
