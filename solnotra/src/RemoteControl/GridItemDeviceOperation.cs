/*
 * Shows a grid cell's DeviceOperItem as three buttons. Setting EditorCell makes the cell's value
 * the current item and sets the buttons' visibility, enabled state and caption from it. Each click
 * calls the matching public handler with this panel and the current item. A handler left null is
 * skipped.
 */
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.SuperGrid;

namespace solnotra.RemoteControl
{
    /// <summary>
    /// The item passed is whatever the current cell holds when the click happens.
    /// </summary>
    public delegate void DeviceOperItemClickHandler(GridItemDeviceOperation itemPanel, DeviceOperItem item);

    /// <summary>
    /// Cell editor of the device grid's operation column: the buttons 详情, 设置 and 连接/断开 of the
    /// row's DeviceOperItem. A click calls InfoItemClick, SetItemClick or ControlItemClick.
    /// </summary>
    public class GridItemDeviceOperation : ItemPanel, IGridCellEditControl
    {
        private ButtonItem btInfo = new ButtonItem();
        private ButtonItem btSet = new ButtonItem();
        private ButtonItem btControl = new ButtonItem();
        private GridCell cell;

        public DeviceOperItemClickHandler InfoItemClick;
        public DeviceOperItemClickHandler SetItemClick;
        public DeviceOperItemClickHandler ControlItemClick;

        public GridItemDeviceOperation()
        {
            btInfo.Text = "详情";
            btSet.Text = "设置";
            btControl.Text = "连接";
            btInfo.ForeColor = btSet.ForeColor = btControl.ForeColor = System.Drawing.Color.FromArgb(30, 200, 220);
            Items.AddRange(new BaseItem[] { btInfo, btSet, btControl });
            // Item is read at click time, so an editor reused for another cell reports that cell's
            // item.
            btInfo.Click += (s, e) => InfoItemClick?.Invoke(this, Item);
            btSet.Click += (s, e) => SetItemClick?.Invoke(this, Item);
            btControl.Click += (s, e) => ControlItemClick?.Invoke(this, Item);
        }

        private DeviceOperItem Item
        {
            // Null when there is no cell or the cell's value is not a DeviceOperItem.
            get { return cell == null ? null : cell.Value as DeviceOperItem; }
        }

        public GridCell EditorCell
        {
            get { return cell; }
            set
            {
                cell = value;
                DeviceOperItem item = Item;
                // With no item all three buttons are hidden, so a handler is never called with a
                // null item.
                btInfo.Visible = btSet.Visible = btControl.Visible = item != null;
                if (item != null)
                {
                    // Only 设置 and the connect button follow the item's flags; 详情 keeps its enabled
                    // state.
                    btSet.Enabled = item.SetButtonEnable;
                    btControl.Enabled = item.ControlButtonEnable;
                    // The caption comes from the item, so 连接 appears only until a cell with an
                    // item is set.
                    btControl.Text = item.ControlButtonText;
                }
            }
        }

        public GridCell GetCell()
        {
            return cell;
        }
    }
}
