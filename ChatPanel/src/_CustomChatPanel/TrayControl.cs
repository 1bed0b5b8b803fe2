/*
 * Lists tray items one per fixed-height row: each row shows a title with its unread count and an
 * ignore label on the right, and clicks are reported through ClickItem. SetItems replaces the list
 * and points each item's owner at this control. OnPaint computes each item's Bounds and RectIngore
 * while drawing, and OnMouseClick hit-tests against those stored rectangles, so a click resolves
 * against the layout of the most recent paint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using _ChatPanel.TrayControl;

namespace _CustomChatPanel
{
    /// <summary>
    /// 托盘消息列表控件，TrayItem 的所属列表（TrayItem.OwnerChatListBox）。
    /// 名字与命名空间 _ChatPanel.TrayControl 相同，TrayItem.cs 用别名指向本类。
    /// 每行一个有未读消息的会话：名字和未读数，右边的“忽略”（RectIngore）只忽略这一个会话。
    /// </summary>
    public class TrayControl : Control
    {
        public class TrayClickEventArgs : EventArgs
        {
            /// <summary>
            /// The row that was clicked.
            /// </summary>
            public TrayItem Item;
            /// <summary>
            /// 点在该行的“忽略”上
            /// </summary>
            public bool Ingore;
        }

        public delegate void ClickEventHandler(object sender, TrayClickEventArgs e);
        public event ClickEventHandler ClickItem;

        /// <summary>
        /// Row height in pixels; row n starts at y = 36 × n, with no scroll offset.
        /// </summary>
        private const int ItemHeight = 36;
        private readonly List<TrayItem> items = new List<TrayItem>();

        public TrayControl()
        {
            this.DoubleBuffered = true;
            this.BackColor = Color.White;
        }

        public void SetItems(IEnumerable<TrayItem> list)
        {
            // Replaces the whole list rather than appending to it.
            items.Clear();
            foreach (TrayItem item in list)
            {
                item.OwnerChatListBox = this;
                items.Add(item);
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            int y = 0;
            // The ignore label is measured once per paint and gets the same size on every row.
            SizeF size = g.MeasureString("忽略", Font);
            foreach (TrayItem item in items)
            {
                item.Bounds = new Rectangle(0, y, Width, ItemHeight);
                // Right-aligned with an 8-pixel margin from the edge and centred vertically in the
                // row.
                item.RectIngore = new RectangleF(Width - size.Width - 8, y + (ItemHeight - size.Height) / 2, size.Width, size.Height);
                g.DrawString("忽略", Font, Brushes.DarkCyan, item.RectIngore.Location);
                // Robot messages show the company name and robot name joined by a dash; all other
                // items show Name.
                string title = item.MessageType == TrayItem.MessageTye.Robot ? item.CompanyName + " - " + item.RobotName : item.Name;
                g.DrawString(title + "  (" + item.WeiDuCount + ")", Font, Brushes.Black, 8, y + (ItemHeight - Font.Height) / 2);
                y += ItemHeight;
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            foreach (TrayItem item in items)
            {
                if (item.Bounds.Contains(e.Location))
                {
                    if (ClickItem != null)
                    {
                        // Ingore is true only when the point also lies inside the ignore label.
                        // The first row containing the point wins, and the loop stops there.
                        ClickItem(this, new TrayClickEventArgs { Item = item, Ingore = item.RectIngore.Contains(e.Location) });
                    }
                    return;
                }
            }
        }
    }
}
