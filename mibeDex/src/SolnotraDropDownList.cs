/*
 * Shows a borderless, topmost pop-up form that lists items as stacked labels inside a scrolling
 * panel and reports a clicked item through SelectClick. Set Width and ItemHeight before adding
 * items, because each label copies them when it is created. Then set ItemCout so the form height
 * fits at most ItemMaxShowCount rows; beyond that the panel scrolls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace mibeDex
{
    /// <summary>
    /// 下拉列表层：SolnotraComboBox 弹出的无边框窗体，每项一个 Label
    /// </summary>
    public class SolnotraDropDownList : Form
    {
        public delegate void ClickSelect(object sender, SolnotraComboBoxItem item);

        // 选中下拉列表项
        public event ClickSelect SelectClick;

        Panel panelList;
        /// <summary>
        /// Running top offset for the next label. Nothing here resets it, so items are appended in
        /// call order.
        /// </summary>
        int currentHeight = 0;
        int itemMaxShowCount = 10;
        int itemCout = 0;
        Color colorItemOn = Color.Gainsboro;

        public SolnotraDropDownList()
        {
            panelList = new Panel();
            panelList.AutoScroll = true;
            panelList.BackColor = Color.White;
            panelList.Dock = DockStyle.Fill;
            panelList.Margin = new Padding(0);
            this.Controls.Add(panelList);
            this.FormBorderStyle = FormBorderStyle.None;
            this.BackColor = Color.White;
            this.ShowInTaskbar = false;
            this.TopMost = true;
        }

        // 下拉列表项的高度
        public int ItemHeight { get; set; } = 36;

        // 最大显示项数量
        public int ItemMaxShowCount
        {
            get { return itemMaxShowCount; }
            // Reassigning ItemCout to itself recomputes the height with the new limit.
            set { itemMaxShowCount = value; ItemCout = itemCout; }
        }

        // 列表项数量：列表高度取项数与最大显示项数中的小者
        public int ItemCout
        {
            get { return itemCout; }
            set
            {
                itemCout = value;
                // Example: 14 items, a limit of 10 and ItemHeight 36 give 360 pixels, and the
                // other four rows are reached by scrolling. Zero items request a height of 0.
                this.Height = Math.Min(itemCout, itemMaxShowCount) * ItemHeight;
            }
        }

        // 为一项数据建立一个可单击的 Label
        public void CreateItemBox(SolnotraComboBoxItem item)
        {
            Label labelItem = new Label();
            labelItem.AutoSize = false;
            labelItem.Font = new Font("微软雅黑", 10F);
            labelItem.Text = item.Text;
            labelItem.Tag = item;
            labelItem.Location = new Point(0, currentHeight);
            labelItem.Size = new Size(this.Width, ItemHeight);
            labelItem.Padding = new Padding(12, 0, 0, 0);
            labelItem.Margin = new Padding(0);
            labelItem.TextAlign = ContentAlignment.MiddleLeft;
            labelItem.MouseEnter += (s, e) => { ((Label)s).BackColor = colorItemOn; };
            labelItem.MouseLeave += (s, e) => { ((Label)s).BackColor = Color.White; };
            labelItem.MouseClick += LabelItem_MouseClick;
            panelList.Controls.Add(labelItem);
            currentHeight += ItemHeight;
        }

        void LabelItem_MouseClick(object sender, MouseEventArgs e)
        {
            if (SelectClick != null)
            {
                // The item travels in the label's Tag, so subscribers receive the same object that
                // was passed to CreateItemBox.
                SelectClick(this, (SolnotraComboBoxItem)((Label)sender).Tag);
            }
        }
    }
}
