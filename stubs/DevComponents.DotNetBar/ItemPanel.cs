// Stand-in for DevComponents DotNetBar's ItemPanel: a WinForms FlowLayoutPanel that shows its
// items' controls in a row, aligned as HorizontalItemAlignment says.
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class ItemPanel : FlowLayoutPanel
    {
        private eHorizontalItemsAlignment alignment = eHorizontalItemsAlignment.Left;

        public ItemPanel()
        {
            Items = new SubItemsCollection(this);
            WrapContents = false;
        }

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public bool ContainerControlProcessDialogKey { get; set; }
        public bool DragDropSupport { get; set; }
        public bool ResizeItemsToFit { get; set; } = true;
        public eDotNetBarStyle Style { get; set; }
        public SubItemsCollection Items { get; }

        public eHorizontalItemsAlignment HorizontalItemAlignment
        {
            get { return alignment; }
            set
            {
                alignment = value;
                FlowDirection = value == eHorizontalItemsAlignment.Right ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
            }
        }

        internal void ShowItem(BaseItem item)
        {
            Controls.Add(item.View);
        }
    }

    public class SubItemsCollection : List<BaseItem>
    {
        private readonly ItemPanel owner;

        internal SubItemsCollection(ItemPanel owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Only Add and AddRange put an item's View on the panel; Insert, Remove or Clear change
        /// the list alone, whereas DotNetBar's panel follows any change to Items.
        /// </summary>
        public new void Add(BaseItem item)
        {
            base.Add(item);
            owner.ShowItem(item);
        }

        public new void AddRange(IEnumerable<BaseItem> items)
        {
            foreach (BaseItem item in items)
                Add(item);
        }
    }
}
