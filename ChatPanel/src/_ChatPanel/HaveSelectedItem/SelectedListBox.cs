/*
 * Custom-painted WinForms control that lays out SelectedItem entries left to right as wrapping
 * chips, each showing its text and a clear image at its right end, with a ChatListVScroll
 * scrollbar. OnPaint asks each item's GetSubString for its width and wrap decision, then places
 * and draws it, recording Bounds and ImageClickRect in scrolled content coordinates. The mouse
 * handlers add chatVScroll.Value to the pointer to hit-test those rectangles and subtract it again
 * when invalidating. Hovering a clear image shows the second image and pressing shows the third;
 * releasing over it removes the item and raises ClickImage.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using _CustomChatPanel;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace _ChatPanel.HaveSelectedItem
{
    public class SelectedListBox : Control
    {
        #region Fields
        /// <summary>
        /// Scrollbar state shared by painting and every mouse handler; its Value is the vertical
        /// offset applied to all drawing, in pixels.
        /// </summary>
        ChatListVScroll chatVScroll;
        public delegate void ClickEventHandler(object sender, ClickItemEventArgs e);
        SelectedListBox.SelectItemCollection items;
        /// <summary>
        /// Height of every item row; rows are stacked ItemHeight + topmargin apart.
        /// </summary>
        int ItemHeight = 28;
        /// <summary>
        /// Text indent inside an item; GetSubString counts it in the item's width.
        /// </summary>
        int LeftMargin = 9;
        /// <summary>
        /// Horizontal gap before the first item of each row and between neighbouring items on a
        /// row.
        /// </summary>
        int MiddleMargin = 6;
        /// <summary>
        /// Vertical gap between rows, added when an item wraps.
        /// </summary>
        int topmargin = 6;
        Font FontContent = new Font("微软雅黑", 12, FontStyle.Regular, GraphicsUnit.Pixel, 134);
        int TitleLeftMargin = 13;
        /// <summary>
        /// Side of the square clear image at each item's right end; GetSubString also reserves this
        /// width for it.
        /// </summary>
        int qingchuwidth = 24;
        /// <summary>
        /// Clear image in its normal state; this image and the next two are drawn without a null
        /// check, so all three must be assigned before any item is painted.
        /// </summary>
        Image m_QingchuStatus1;
        /// <summary>
        /// Clear image shown while the pointer is over it.
        /// </summary>
        Image m_QingchuStatus2;
        /// <summary>
        /// Clear image shown after it has been pressed.
        /// </summary>
        Image m_QingchuStatus3;
        #endregion
        #region Constructors

        /// <summary>
        /// 实例化ChatList对象
        /// </summary>
        public SelectedListBox()
        {
            InitializeComponent();
            this.BackColor = Color.FromArgb(Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16));//背景颜色
            chatVScroll = new ChatListVScroll(this);
            // UserPaint with optimized double buffering means OnPaint draws the whole control off
            // screen, and ResizeRedraw repaints on every resize so rows re-wrap to the new width.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            items = new SelectedListBox.SelectItemCollection(this);

        }
        #endregion
        #region 滚动条
        [DefaultValue(typeof(Color), "LightYellow"), Category("ControlColor"), Description("滚动条的背景颜色")]
        public Color ScrollChannelColor
        {
            // Scrollbar colours live on chatVScroll itself; these properties only forward to it.
            set { this.chatVScroll.ChannelColor = value; }
            get { return this.chatVScroll.ChannelColor; }
        }
        [DefaultValue(typeof(Color), "LightYellow"), Category("ControlColor"), Description("滚动条的背景颜色")]
        public Color ScrollBackColor
        {
            set { this.chatVScroll.BackColor = value; }
            get { return this.chatVScroll.BackColor; }
        }

        [DefaultValue(typeof(Color), "Gray"), Category("ControlColor"), Description("滚动条滑块默认情况下的颜色")]
        public Color ScrollSliderDefaultColor
        {
            set { this.chatVScroll.SliderDefaultColor = value; }
            get { return this.chatVScroll.SliderDefaultColor; }
        }

        [DefaultValue(typeof(Color), "DarkGray"), Category("ControlColor"), Description("滚动条滑块被时候的颜色")]
        public Color ScrollSliderDownColor
        {
            set { this.chatVScroll.SliderDownColor = value; }
            get { return this.chatVScroll.SliderDownColor; }
        }

        [DefaultValue(typeof(Color), "DarkGray"), Category("ControlColor"), Description("滚动条滑块进入时候的颜色")]
        public Color ScrollSliderInColor
        {
            set { this.chatVScroll.SlideInColor = value; }
            get { return this.chatVScroll.SlideInColor; }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Content serialization lets the designer persist the items themselves rather than the
        /// collection reference.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SelectedListBox.SelectItemCollection Items
        {
            get
            {
                // Created on demand if the field is null; the constructor normally has already
                // made it.
                if (this.items == null)
                {
                    this.items = new SelectedListBox.SelectItemCollection(this);
                }
                return this.items;
            }
        }
        public Image QingchuStatus1
        {
            get { return m_QingchuStatus1; }
            set
            {
                m_QingchuStatus1 = value;
            }
        }
        public Image QingchuStatus2
        {
            get { return m_QingchuStatus2; }
            set
            {
                m_QingchuStatus2 = value;
            }
        }
        public Image QingchuStatus3
        {
            get { return m_QingchuStatus3; }
            set
            {
                m_QingchuStatus3 = value;
            }
        }
        /// <summary>
        /// Item whose clear image is under the pointer; drawn with QingchuStatus2 until the pointer
        /// leaves it.
        /// </summary>
        SelectedItem m_mouseOnItem;
        /// <summary>
        /// Item whose clear image was pressed; drawn with QingchuStatus3 until the pointer moves
        /// off every clear image.
        /// </summary>
        SelectedItem m_selectItem;
        /// <summary>
        /// Draws one item in content coordinates. OnPaint always passes istitle false, so the path
        /// it uses fills the rectangle white, outlines it, draws ShowContent vertically centred in
        /// ItemHeight, and places the clear-image square at the right edge. Hover is checked before
        /// pressed, so an item that is both shows QingchuStatus2.
        /// </summary>
        protected virtual void DrawListItem(Graphics g, SelectedItem item, Rectangle rectItem, SolidBrush sb,bool istitle)
        {
            if (istitle)
            {
                SizeF tsz = g.MeasureString(item.Name, this.FontContent);
                float titleHeight = tsz.Height;
              
                
                SolidBrush titlebr = new SolidBrush(Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16)));
                // Title text is drawn without a background, shifted right by TitleLeftMargin and
                // centred in ItemHeight.
                PointF pt1 = new PointF(rectItem.Location.X + this.TitleLeftMargin, rectItem.Location.Y + (ItemHeight - titleHeight) / 2);
                g.DrawString(item.Name, this.FontContent, titlebr, pt1);
            }
            else
            {
                sb.Color = Color.White;
                g.FillRectangle(sb, rectItem);
                Pen pr = new Pen(Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16)), 1);
                g.DrawRectangle(pr, rectItem);
                // The height comes from the full Name while the drawn text is ShowContent, so a
                // shortened name is centred the same way.
                SizeF sz = g.MeasureString(item.Name, FontContent);
                float memberlinksize = sz.Height;
                SolidBrush Mbr = new SolidBrush(Color.Black);
                PointF MemberPT = new PointF(rectItem.Location.X + LeftMargin, rectItem.Location.Y + (ItemHeight - memberlinksize) / 2);
                g.DrawString(item.ShowContent, FontContent, Mbr, MemberPT);
                // Example: a rectangle at X 6 with width 91 puts the 24-pixel square at X 73, two
                // pixels below the top since (28 - 24) / 2 = 2; the mouse handlers hit-test
                // against this rectangle.
                item.ImageClickRect = new Rectangle(rectItem.X + rectItem.Width - qingchuwidth, rectItem.Location.Y + (ItemHeight - qingchuwidth) / 2, qingchuwidth, qingchuwidth);
                if (item.Equals(m_mouseOnItem))
                {
                    g.DrawImage(m_QingchuStatus2, item.ImageClickRect);
                }
                else if (item.Equals(m_selectItem))
                {
                    g.DrawImage(m_QingchuStatus3, item.ImageClickRect);
                }
                else
                {

                    g.DrawImage(m_QingchuStatus1, item.ImageClickRect);
                    sb.Color = Color.Red;
                }
                // Recorded here and again by OnPaint; both values are content coordinates.
                item.Bounds = new Rectangle(rectItem.Location, rectItem.Size);
            }
        }
        /// <summary>
        /// Raised from OnMouseUp after the clicked item has already been removed, with Type set to
        /// ClickType.QingChu.
        /// </summary>
        public event ClickEventHandler ClickImage;
        /// <summary>
        /// Removes only the first item whose Memid matches; the collection's RemoveAt repaints the
        /// control.
        /// </summary>
        public void RemoveItem(string memid)
        {
            if (items != null && items.Count > 0)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].Memid == memid)
                    {
                        items.RemoveAt(i);
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// For the first item with the given Memid, removes each listed id once from its member
        /// list, since List.Remove drops only the first occurrence. listdelete must be non-null
        /// when a match exists.
        /// </summary>
        public void DeleteMember(string memid, List<string> listdelete)
        {
            if (items != null && items.Count > 0)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].Memid == memid)
                    {
                        for (int j = 0; j < listdelete.Count; j++)
                        {
                            if (items[i].MmemberList.Contains(listdelete[j]))
                            {
                                items[i].MmemberList.Remove(listdelete[j]);
                            }
                        }
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Removes every item whose member ids all appear in id. The inner loop stops at the first
        /// member not in id and removes the item only when its last member is reached, so an item
        /// with an empty member list is kept.
        /// </summary>
        public void RemoveItem(List<string> id)
        {
            if (items != null && items.Count > 0)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    for (int j = 0; j < items[i].MmemberList.Count; j++)
                    {
                        if (id.Contains(items[i].MmemberList[j]))
                        {
                            if (j == items[i].MmemberList.Count - 1)
                            {
                                items.RemoveAt(i);
                                // RemoveAt shifted the next item into index i, so stepping back
                                // makes the outer loop examine it.
                                i--;
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// For each key, removes the first item whose Memid equals it; the dictionary values are
        /// ignored, and a null dictionary removes nothing.
        /// </summary>
        public void RemoveItem(Dictionary<string, bool> listitem)
        {
            int _iflush = 0;
            if (listitem != null)
            {

                foreach (string kvp in listitem.Keys)
                {

                    if (items != null && items.Count > 0)
                    {
                        for (int i = 0; i < items.Count; i++)
                        {
                            if (items[i].Memid == kvp)
                            {
                                items.Remove(items[i]);
                                i--;
                                _iflush++;
                                break;
                            }
                        }
                    }
                }
            }
            //刷新
            if (_iflush > 0)
            {
                Invalidate();
            }
        }
        /// <summary>
        /// Replaces the caller's list with a new one holding each item's Memid in display order.
        /// </summary>
        public void GetAllItem(ref List<string> Combination)
        {
            Combination = new List<string>();
            if (items != null && items.Count > 0)
            {
                for (int i = 0; i < items.Count; i++)
                {

                    Combination.Add(items[i].Memid);
                }
            }
        }
        /// <summary>
        /// Always hands back a fresh list; it stays empty when no item has Memid rightid.
        /// </summary>
        public void GetSelectedItem(string rightid, ref List<string> select)
        {
            select = new List<string>();
            if (items != null && items.Count > 0)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].Memid == rightid)
                    {
                        if (items[i].MmemberList != null)
                        {
                            for (int j = 0; j < items[i].MmemberList.Count; j++)
                            {
                                select.Add(items[i].MmemberList[j]);
                            }
                        }
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Unlike GetSelectedItem, this appends to the caller's list instead of replacing it, so
        /// memberlist must be non-null when a match exists; find reports whether any item matched.
        /// </summary>
        public void GetCurrentSelect(string id, ref List<string> memberlist, ref bool find)
        {
            find = false;
            if (items != null && items.Count > 0)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].Memid == id)
                    {
                        for (int j = 0; j < items[i].MmemberList.Count; j++)
                        {
                            memberlist.Add(items[i].MmemberList[j]);
                        }
                        find = true;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Adds each id not already present to the first matching item's members; an unknown id
        /// changes nothing, and nothing is repainted since member lists are not drawn.
        /// </summary>
        public void AddNewMemberToCurrentSelect(string id, List<string> memberlist)
        {
            if (items != null && items.Count > 0)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].Memid == id)
                    {
                        for (int j = 0; j < memberlist.Count; j++)
                        {
                            if (!items[i].MmemberList.Contains(memberlist[j]))
                            {
                                items[i].MmemberList.Add(memberlist[j]);
                            }
                        }
                        return;
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Lays out and draws all items in one pass. The transform shifts drawing up by the scroll
        /// value, so rectangles are computed in content coordinates. Each item after the first is
        /// measured against the space left on the current row. Example with Width 300:
        /// maxControlWidth = 300 - 10 - 6 = 284. An item at X 6 and width 91 leaves 284 - 6 - 91 -
        /// 6 = 181. The next item then goes at X 6 + 91 + 6 = 103 if it fits, otherwise back at X 6
        /// and 28 + 6 = 34 pixels lower.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.TranslateTransform(0, -chatVScroll.Value);
            if (items != null && items.Count > 0)
            {
                Rectangle tsrc = new Rectangle(0, 0, this.Width, ItemHeight);
                SolidBrush sb = new SolidBrush(Color.Black);
                int maxControlWidth = this.Width - 10 - MiddleMargin;
                int restwidth = maxControlWidth;
                bool huanhang = false;
                try
                {
                    if (items.Count > 0)
                    {
                        // The first item is measured against the whole row and always starts at
                        // the top left, so its wrap flag is not used.
                        items[0].GetSubString(g, maxControlWidth, LeftMargin, restwidth, qingchuwidth, ref huanhang);
                        tsrc = new Rectangle(MiddleMargin, 0, items[0].ControlWidth, ItemHeight);
                    }
                    for (int i = 0, j = this.items.Count; i < j; i++)
                    {
                        DrawListItem(g, items[i], tsrc, sb, false);
                        items[i].Bounds = new Rectangle(tsrc.Location, tsrc.Size);
                        tsrc.Height = ItemHeight;
                        // Space left on the current row after this item and the gap that would
                        // follow it.
                        restwidth = maxControlWidth - tsrc.Location.X - tsrc.Width - MiddleMargin;
                        if (i + 1 < items.Count)
                        {
                            items[i + 1].GetSubString(g, maxControlWidth, LeftMargin, restwidth, qingchuwidth, ref huanhang);
                            if (huanhang)
                            {
                                // New row: back to MiddleMargin, one row height plus topmargin
                                // lower.
                                tsrc.Location = new Point(MiddleMargin, tsrc.Location.Y + ItemHeight + topmargin);
                            }
                            else
                            {
                                tsrc.Location = new Point(tsrc.Location.X + tsrc.Width + MiddleMargin, tsrc.Location.Y);
                            }
                            tsrc.Width = items[i + 1].ControlWidth;
                            tsrc.Height = ItemHeight;
                        }
                    }
                    // The transform is reset before the scrollbar is drawn, so the scrollbar stays
                    // fixed while the content scrolls.
                    g.ResetTransform();
                    if (items != null && items.Count > 0)
                    {
                        // The bottom of the last item's rectangle is the content height the
                        // scrollbar scrolls over.
                        chatVScroll.VirtualHeight = tsrc.Bottom;
                    }
                    if (chatVScroll.ShouldBeDraw)
                        chatVScroll.ReDrawScroll(g);
                }
                catch
                {
                }
                finally
                {
                    sb.Dispose();
                }
            }
            base.OnPaint(e);
        }
        /// <summary>
        /// Repaints only the clear-image strip at the item's right edge, converting from content to
        /// control coordinates by subtracting the scroll value.
        /// </summary>
        private void ClearItemMouseOn()
        {
            if (m_mouseOnItem != null)
            {
                Invalidate(new Rectangle(m_mouseOnItem.Bounds.X + m_mouseOnItem.Bounds.Width - qingchuwidth, m_mouseOnItem.Bounds.Y - chatVScroll.Value, qingchuwidth, m_mouseOnItem.Bounds.Height));
                m_mouseOnItem = null;
            }
        }
        private void ClearItemSelected()
        {
            if (m_selectItem != null)
            {
                Invalidate(new Rectangle(m_selectItem.Bounds.X + m_selectItem.Bounds.Width - qingchuwidth, m_selectItem.Bounds.Y - chatVScroll.Value, qingchuwidth, m_selectItem.Bounds.Height));
                m_selectItem = null;
            }
        }
        #region Mouse操作
        /// <summary>
        /// A left press on the slider starts a drag that OnMouseMove follows. Item hit-testing uses
        /// m_ptMousePos, the position OnMouseMove last stored in content coordinates, rather than
        /// e.Location. A press on an item's clear image marks it pressed and returns early, so the
        /// base MouseDown event is not raised for it.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.Focus();
            if (e.Button == MouseButtons.Left)
            {
                if (chatVScroll.SliderBounds.Contains(e.Location))
                {
                    chatVScroll.IsMouseDown = true;
                    chatVScroll.MouseDownY = e.Y;
                    this.Invalidate();
                }
            }
            if (e.Button == MouseButtons.Left)
            {
                for (int i = 0, j = items.Count; i < j; i++)
                {
                    if (items[i].Bounds.Contains(m_ptMousePos))
                    {
                        if (items[i].ImageClickRect.Contains(m_ptMousePos))
                        {
                            m_mouseOnItem = null;
                            m_selectItem = items[i];
                            Invalidate(new Rectangle(m_selectItem.Bounds.X + m_selectItem.Bounds.Width - qingchuwidth, m_selectItem.Bounds.Y - chatVScroll.Value, qingchuwidth, m_selectItem.Bounds.Height));
                            return;
                        }
                    }
                }

            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Any left release ends a slider drag. The release point is moved into content
        /// coordinates. If it falls on an item's clear image, the event data is built from the item
        /// before the item is removed, and then ClickImage is raised.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            bool _changed = false;
            if (e.Button == MouseButtons.Left)
            {
                chatVScroll.IsMouseDown = false;
                Point pt = new Point(e.X, e.Y + chatVScroll.Value);
                for (int i = 0, j = items.Count; i < j; i++)
                {
                    if (items[i].Bounds.Contains(pt))
                    {
                        if (items[i].ImageClickRect.Contains(pt))
                        {
                            // The list passed on is the removed item's own member list object.
                            List<string> tempm = items[i].MmemberList;
                            bool tempb = false;
                            if (items[i].IsCombination)
                            {
                                tempb = true;
                            }
                            ClickItemEventArgs _rightclick = new ClickItemEventArgs(items[i].Name,items[i].Memid, tempm, tempb);
                            // Removing repaints the owner and shifts later items left, so the loop
                            // breaks straight after.
                            items.RemoveAt(i);
                            if (ClickImage != null)
                            {
                                _rightclick.Type = ClickType.QingChu;
                                ClickImage(this, _rightclick);
                            }
                            _changed = true;
                            break;
                        }
                    }
                }

            }
            if (_changed)
            {
                Invalidate();
            }
            base.OnMouseUp(e);
        }
        /// <summary>
        /// Last pointer position. After OnMouseMove it is in content coordinates, except over the
        /// scrollbar, where it stays in control coordinates for the scrollbar test in OnClick.
        /// </summary>
        Point m_ptMousePos;
        /// <summary>
        /// While dragging, only the slider moves. Over a visible scrollbar, item hover is cleared
        /// and the slider hover flag is set. Otherwise the pointer is hit-tested against clear
        /// images: staying on the hovered one changes nothing, reaching a new one moves the hover
        /// and repaints its strip, and being on none restores the arrow cursor and clears both
        /// hover and pressed state before the base handler runs.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            m_ptMousePos = e.Location;
            if (this.chatVScroll.IsMouseDown)
            {
                this.chatVScroll.MoveSliderFromLocation(e.Y);
                return;
            }
            if (this.chatVScroll.ShouldBeDraw)
            {
                if (this.chatVScroll.Bounds.Contains(m_ptMousePos))
                {
                    this.ClearItemMouseOn();

                    if (this.chatVScroll.SliderBounds.Contains(m_ptMousePos))
                    {
                        this.chatVScroll.IsMouseOnSlider = true;
                    }

                    return;
                }
                else
                {
                    this.chatVScroll.ClearAllMouseOn();
                }

            }


            // Converts to content coordinates so it can be compared with Bounds and
            // ImageClickRect.
            m_ptMousePos.Offset(0, chatVScroll.Value);
            for (int i = 0, j = items.Count; i < j; i++)
            {
                if (items[i].Bounds.Contains(m_ptMousePos))
                {
                    if (items[i].ImageClickRect.Contains(m_ptMousePos))
                    {
                        // Staying on the already hovered image only keeps the hand cursor, with no
                        // repaint.
                        if (items[i].Equals(m_mouseOnItem))
                        {
                            this.Cursor = Cursors.Hand;
                            return;
                        }
                        ClearItemMouseOn();
                        this.Cursor = Cursors.Hand;
                        m_mouseOnItem = items[i];
                        Invalidate(new Rectangle(m_mouseOnItem.Bounds.X + m_mouseOnItem.Bounds.Width - qingchuwidth, m_mouseOnItem.Bounds.Y - chatVScroll.Value, qingchuwidth, m_mouseOnItem.Bounds.Height));
                        return;
                    }
                }
            }
            this.Cursor = Cursors.Arrow;
            ClearItemMouseOn();
            this.ClearItemSelected();
            base.OnMouseMove(e);
        }

        /// <summary>
        /// A click on the scrollbar outside a drag jumps the slider to the pointer's Y and skips
        /// the base Click event.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (this.chatVScroll.IsMouseDown)
            {
                return;
            }
            if (this.chatVScroll.ShouldBeDraw)
            {
                if (this.chatVScroll.Bounds.Contains(m_ptMousePos))
                {
                    this.chatVScroll.MoveSliderToLocation(m_ptMousePos.Y);
                    return;
                }
            }
            base.OnClick(e);
        }

        /// <summary>
        /// Each wheel event moves by one eighth of the content height in the direction of Delta's
        /// sign, whatever its size; for example, a VirtualHeight of 400 gives 50 pixels.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            try
            {
                int _scrollstep = Convert.ToInt32(this.chatVScroll.VirtualHeight / 8);
                if (e.Delta > 0)
                {
                    chatVScroll.Value = chatVScroll.Value - _scrollstep;
                }
                if (e.Delta < 0)
                {
                    chatVScroll.Value = chatVScroll.Value + _scrollstep;
                }
                this.Invalidate();
            }
            catch
            {
            }
            base.OnMouseWheel(e);
        }
        #endregion
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components;

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        #region SelectItemCollection类
        /// <summary>
        /// 封装ChatListBox的子项列表
        /// </summary>
        public class SelectItemCollection : IList
        {
            #region Fields

            /// <summary>
            /// Number of live items; slots from count upward are unused or null.
            /// </summary>
            private int count;
            /// <summary>
            /// Backing array, null until the first Add or AddRange and again after Clear; its
            /// length is the capacity, not the item count.
            /// </summary>
            private SelectedItem[] m_arrItem;
            private SelectedListBox owner;

            #endregion

            #region Properties



            public int Count
            {
                get
                {
                    return count;
                }
            }
            #endregion
            /// <summary>
            /// 初始化ListItemCollection类的实例
            /// </summary>
            /// <param name="owner"></param>
            public SelectItemCollection(SelectedListBox owner)
            {
                this.owner = owner;

            }
            /// <summary>
            /// 扩展件子对象数组空间不够时自动扩展
            /// </summary>
            /// <param name="elements"></param>
            private void EnsureSpace(int elements)
            {
                if (m_arrItem == null)
                {
                    m_arrItem = new SelectedItem[System.Math.Max(elements, 4)];
                }
                else if (count + elements > m_arrItem.Length)
                {

                    SelectedItem[] newItem = new SelectedItem[System.Math.Max(count + elements, m_arrItem.Length * 2)];
                    m_arrItem.CopyTo(newItem, 0);
                    m_arrItem = newItem;
                }
            }

            /// <summary>
            /// Searches the whole backing array by reference, as SelectedItem does not override
            /// Equals.
            /// </summary>
            public int IndexOf(SelectedItem item)
            {
                return Array.IndexOf(m_arrItem, item);
            }


            /// <summary>
            /// Adding an item already in the list is ignored; a new one is given this owner and
            /// triggers a repaint.
            /// </summary>
            public void Add(SelectedItem item)
            {
                if (item == null)
                {
                    throw new ArgumentNullException("Item cannot be null");
                }
                EnsureSpace(1);
                if (-1 == IndexOf(item))
                {
                    item.OwnerChatListBox = owner;
                    m_arrItem[count++] = item;
                    owner.Invalidate();
                }
            }
            /// <summary>
            /// Space for the whole array is reserved up front. A null element throws after the
            /// earlier elements were added, and the finally block still repaints. A duplicate, even
            /// one repeated within the array, is skipped.
            /// </summary>
            public void AddRange(SelectedItem[] items)
            {
                if (items == null)
                {
                    throw new ArgumentNullException("Items cannot be null");
                }
                EnsureSpace(items.Length);
                try
                {
                    foreach (SelectedItem item in items)
                    {
                        if (item == null)
                        {
                            throw new ArgumentNullException("Item cannot be null");
                        }
                        if (-1 == IndexOf(item))
                        {
                            item.OwnerChatListBox = owner;
                            m_arrItem[count++] = item;
                        }
                    }
                }
                finally
                {
                    owner.Invalidate();
                }
            }


            public void Remove(SelectedItem item)
            {
                int index = IndexOf(item);
                if (-1 != index)
                {
                    RemoveAt(index);
                }
            }
            /// <summary>
            /// 删除制定索引位置的子项
            /// </summary>
            /// <param name="index"></param>
            public void RemoveAt(int index)
            {
                if (index < 0 || index >= count)
                {
                    throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                }
                count--;
                int j = count;
                for (int i = index; i < j; i++)
                {
                    m_arrItem[i] = m_arrItem[i + 1];
                }
                m_arrItem[count] = null;
                owner.Invalidate();
            }


            /// <summary>
            /// Drops the backing array, so the next Add starts again at four slots.
            /// </summary>
            public void Clear()
            {
                count = 0;
                m_arrItem = null;
                owner.Invalidate();
            }


            /// <summary>
            /// The index must address an existing item, so an item cannot be inserted at the end
            /// (Add does that); unlike Add, there is no duplicate check.
            /// </summary>
            public void Insert(int index, SelectedItem item)
            {
                if (index < 0 || index >= count)
                {
                    throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                }
                if (item == null)
                {
                    throw new ArgumentNullException("Item cannot be null");
                }
                EnsureSpace(1);
                for (int i = count; i > index; i--)
                {
                    m_arrItem[i] = m_arrItem[i - 1];
                }
                item.OwnerChatListBox = owner;
                m_arrItem[index] = item;
                count++;
                owner.Invalidate();
            }


            public bool Contains(SelectedItem item)
            {
                return !(this.IndexOf(item) == -1);
            }


            public void CopyTo(Array array, int index)
            {
                if (array == null)
                {
                    throw new ArgumentNullException("array cannot be null");
                }
                if (m_arrItem != null) Array.Copy(m_arrItem, 0, array, index, count);
            }


            public SelectedItem this[int index]
            {
                get
                {
                    if (index < 0 || index >= count)
                    {
                        throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                    }
                    return m_arrItem[index];
                }
                // Setting replaces the slot directly, without assigning the owner or repainting.
                set
                {
                    if (index < 0 || index >= count)
                    {
                        throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                    }
                    m_arrItem[index] = value;
                }
            }
            #region IList成员
            /// <summary>
            /// Returns the item's index, which for a duplicate is the position of the existing
            /// entry.
            /// </summary>
            int IList.Add(object value)
            {
                if (!(value is SelectedItem))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                Add((SelectedItem)value);
                return this.IndexOf((SelectedItem)value);
            }


            void IList.Clear()
            {
                Clear();
            }


            bool IList.Contains(object value)
            {
                if (!(value is SelectedItem))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                return Contains((SelectedItem)value);
            }


            int IList.IndexOf(object value)
            {
                if (!(value is SelectedItem))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                return IndexOf((SelectedItem)value);
            }


            void IList.Insert(int index, object value)
            {
                if (!(value is SelectedItem))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                Insert(index, (SelectedItem)value);
            }


            bool IList.IsFixedSize
            {
                get
                {
                    return false;
                }
            }


            bool IList.IsReadOnly
            {
                get
                {
                    return false;
                }
            }


            void IList.Remove(object value)
            {
                if (!(value is SelectedItem))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                Remove((SelectedItem)value);
            }


            void IList.RemoveAt(int index)
            {
                RemoveAt(index);
            }


            object IList.this[int index]
            {
                get
                {
                    return this[index];
                }
                set
                {
                    if (!(value is SelectedItem))
                    {
                        throw new ArgumentException("Value cannot convert to ListItem");
                    }
                    this[index] = (SelectedItem)value;
                }
            }
            #endregion
            #region ICollection成员
            void ICollection.CopyTo(Array array, int index)
            {
                CopyTo(array, index);
            }


            int ICollection.Count
            {
                get
                {
                    return count;
                }
            }


            bool ICollection.IsSynchronized
            {
                get
                {
                    return true;
                }
            }


            object ICollection.SyncRoot
            {
                get
                {
                    return this;
                }
            }
            #endregion
            #region IEnumerable成员

            /// <summary>
            /// Yields only the first count slots, so unused capacity is never enumerated.
            /// </summary>
            IEnumerator IEnumerable.GetEnumerator()
            {
                for (int i = 0; i < count; i++)
                {
                    yield return m_arrItem[i];
                }
            }

            #endregion
        } 
        #endregion
    }
}
