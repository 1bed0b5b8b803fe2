/*
 * Draws a row of department items joined by an arrow image, wrapping long names onto extra rows,
 * and sets its own height to fit what it drew. OnPaint lays the items out in order and stores each
 * item's hit area on the item: Rect for a name that fits on one row, StartPos and EndPos for a
 * name split across rows. OnMouseMove and OnClick only read those stored areas, so hit-testing
 * follows the most recent paint. A click on an item removes every item after it and raises
 * ClickVScroll with that item's data; the first paint also raises ClickVScroll, with null event
 * args. The nested collection keeps the items in a growable array and invalidates the control
 * after most changes.
 */
namespace _ChatPanel.PathExpand
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Drawing.Imaging;
    using System.Windows.Forms;
    using System.Collections.Generic;

    public class PathExpandControl : System.Windows.Forms.Control
    {
        /// <summary>
        /// Backs FirstFlag. The first OnPaint sets it to true after raising ClickVScroll once;
        /// setting it back to false makes the next paint raise the event again.
        /// </summary>
        bool firstflag = false;
        /// <summary>
        /// 是否进入第一次Onpaint,为了能让后面滚动
        /// </summary>
        public bool FirstFlag
        {
            get { return firstflag; }
            set { firstflag = value; }
        }
        public PathExpandControl()
        {
            InitializeComponent();

            // The Items getter also creates the collection lazily, so items is normally never null
            // once the control is built.
            items = new PathExpandItemCollection(this);
        }

        /// <summary>
        /// Drawn between every pair of adjacent items by OnPaint, so it is expected to be set
        /// before the collection holds two or more items.
        /// </summary>
        private Image m_Next;

        /// <summary>
        /// 换行拼接的图片信息
        /// </summary>
        public Image ImageNext
        {
            get { return m_Next; }
            set { m_Next = value; }
        }
        private PathExpandItemCollection items;

        /// <summary>
        /// Content serialization makes the designer write out the collection's items, because the
        /// property has no setter to replace the collection.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PathExpandItemCollection Items
        {
            get
            {
                if (items == null)
                    items = new PathExpandItemCollection(this);
                return items;
            }
        }

        /// <summary>
        /// OnPaint moves down by this amount for each new row, and every hit area built in
        /// OnMouseMove and OnClick uses it as its height.
        /// </summary>
        int m_ListHeight = 22;//每一行的高度

        Font FontContent = new System.Drawing.Font("微软雅黑", 12, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));

        /// <summary>
        /// Text color for every item except the last one.
        /// </summary>
        Color ColorDefault = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));

        /// <summary>
        /// Text color used only for the last item, which OnPaint draws in its own branch.
        /// </summary>
        Color ColorLast = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));

        /// <summary>
        /// 设置左侧边距
        /// </summary>
        int LeftMargin = 11;

        /// <summary>
        /// 设置右侧边距
        /// </summary>
        int RightMargin = 13;
        /// <summary>
        /// 设置中部宽度
        /// </summary>
        int MiddleWidth = 4;
        /// <summary>
        /// 设置箭头图片的大小
        /// </summary>
        Size ImageSize = new Size(6, 8);

        /// <summary>
        /// 获取最低端的高度
        /// </summary>
        public int GetHeight()
        {
            // Invalidate only queues a repaint, so the returned Height is the one set by the last
            // completed OnPaint, not a height computed from the current items.
            Invalidate();
            return this.Height;
        }
        /// <summary>
        /// 获取最后一个部门的信息
        /// </summary>
        public string GetLastDepartment(ref string name, ref string parentid, ref string Companyid)
        {
            // With an empty collection the indexer throws on index -1, the catch returns "", and
            // the ref arguments keep the values the caller passed in.
            try
            {
                string _result = items[items.Count - 1].DepartmentID;
                name = items[items.Count - 1].DepartmentName;
                parentid = items[items.Count - 1].ParentID;
                Companyid = this.Companyid;
                return _result;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// 获取所有部门集合 并展开所有父类
        /// </summary>
        public List<string> GetAllLastDepartment()
        {
            // Builds one "Companyid|DepartmentID" entry per item, in item order, with duplicates
            // dropped. An item whose ParentID equals its own ID, or is "-2", maps to
            // "Companyid|-1" instead. Example: with Companyid "c1" and items (id 5, parent 5) and
            // (id 7, parent 5), the result is ["c1|-1", "c1|7"].
            List<string> _result = new List<string>();
            try
            {
                Companyid = Companyid;
                for (int i = 0; i < items.Count; i++)
                {
                    string _id = items[i].DepartmentID;
                    string _pid = items[i].ParentID;
                    string message = Companyid + "|" + _id;
                    if (_pid == _id)
                    {
                        message = Companyid + "|-1";
                    }
                    else if (_pid == "-2")
                    {
                        message = Companyid + "|-1";
                    }
                    // List.Contains is a linear check, so the first occurrence of each entry keeps
                    // its position.
                    if (!_result.Contains(message))
                    {
                        _result.Add(message);
                    }
                }
            }
            catch { }
            return _result;
        }
        /// <summary>
        /// 获取部门信息
        /// </summary>
        public string GetLastDepartment(ref string name, ref string parentid)
        {
            // Same lookup as the overload above, without the company id; on an empty collection it
            // returns "" and leaves the ref arguments unchanged.
            try
            {
                string _result = items[items.Count - 1].DepartmentID;
                parentid = items[items.Count - 1].ParentID;
                name = items[items.Count - 1].DepartmentName;
                return _result;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// When true, OnPaint draws a one-pixel line under the last row and adds topmargin + 1 to
        /// the computed height.
        /// </summary>
        bool m_DrawSplitLine = true;
        /// <summary>
        /// 获取设置是否要添加分割线
        /// </summary>
        public bool DrawSplitLine
        {
            get { return m_DrawSplitLine; }
            set { m_DrawSplitLine = value; }
        }

        private string m_Companyid = "";

        public string Companyid
        {
            get { return m_Companyid; }
            set { m_Companyid = value; }
        }

        /// <summary>
        /// Y position of the first row; when the split line is drawn, it is also added again below
        /// the last row.
        /// </summary>
        int topmargin = 13;
        /// <summary>
        /// 上边距
        /// </summary>
        public int TopMargin
        {
            get { return topmargin; }
            set { topmargin = value; }
        }
        /// <summary>
        /// 每一行的高度
        /// </summary>
        public int ListHeight
        {
            get { return m_ListHeight; }
            set { m_ListHeight = value; }
        }
        /// <summary>
        /// 设置包含的部门列表  同时展示当前状态的高度 用于滚动到最下端
        /// </summary>
        int ControlHeight;
        /// <summary>
        /// Lays the items out left to right. _currentlay is the rectangle where the current item's
        /// text starts, and its width is that text's measured width. For each item except the last,
        /// the pass draws the text (on one row or on several rows), places the arrow, and then
        /// decides where the next item starts and whether its name must be split. The next item's
        /// m_SubContent is therefore set during the previous item's turn. The last item is drawn in
        /// ColorLast, and the control's height is set from its final row.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Usable width of a full row. Example: with Width 200, it is 200 - 11 - 13 = 176.
            int _maxcontrolwidth = Width - LeftMargin - RightMargin;
            if (items != null && items.Count > 0)
            {
                // The starting rectangle takes the first name's measured width at the top-left
                // margin corner.
                SizeF _lastsize = g.MeasureString(items[0].DepartmentName, FontContent);
                RectangleF _currentlay = new RectangleF(LeftMargin, topmargin, _lastsize.Width, m_ListHeight);
                bool IsLast = false;
                for (int i = 0; i < items.Count; i++)
                {
                    if (i == 0)
                    {
                        // The first item starts at LeftMargin, so it is split against the full
                        // usable width for both its first row and its later rows. Every later item
                        // is split by the previous iteration.
                        items[0].SplitStringSize(g, _maxcontrolwidth, _maxcontrolwidth, FontContent);
                    }
                    if (i == items.Count - 1)
                    {
                        IsLast = true;
                    }
                    // Vertical offset that centers the text in the row. Example: a row height of
                    // 22 and a text height of 16 give an offset of 3.
                    float _ystartpoint = (_currentlay.Height - _lastsize.Height) / 2;
                    SolidBrush _brush = new SolidBrush(ColorDefault);

                    if (IsLast != true)
                    {
                        // A one-element m_SubContent means the name fits on one row. Rect is
                        // stored from the undrawn layout rectangle so hit-testing covers the whole
                        // row height.
                        if (items[i].m_SubContent.Length == 1)
                        {
                            g.DrawString(items[i].DepartmentName, FontContent, _brush, new RectangleF(_currentlay.Location.X, _currentlay.Location.Y + _ystartpoint, _currentlay.Width, m_ListHeight));
                            items[i].Rect = new RectangleF(_currentlay.Location.X, _currentlay.Location.Y, _currentlay.Width, _currentlay.Height);

                        }
                        else
                        {
                            // StartPos records where the first fragment starts. Each later
                            // fragment restarts at LeftMargin one row lower, so after the loop
                            // _currentlay sits on the row of the last fragment.
                            items[i].StartPos = new PointF(_currentlay.Location.X, _currentlay.Location.Y);
                            for (int j = 0; j < items[i].m_SubContent.Length; j++)
                            {
                                _lastsize = g.MeasureString(items[i].m_SubContent[j], FontContent);
                                _ystartpoint = (_currentlay.Height - _lastsize.Height) / 2;
                                RectangleF _currentlay1 = new RectangleF(_currentlay.Location.X, _currentlay.Location.Y + _ystartpoint, _currentlay.Width, m_ListHeight);
                                g.DrawString(items[i].m_SubContent[j], FontContent, _brush, _currentlay1);

                                if (j < items[i].m_SubContent.Length - 1)
                                {
                                    _lastsize = g.MeasureString(items[i].m_SubContent[j + 1], FontContent);
                                    _currentlay = new RectangleF(LeftMargin, _currentlay.Location.Y + m_ListHeight, _lastsize.Width, m_ListHeight);
                                }
                            }
                            _lastsize = g.MeasureString(items[i].m_SubContent[items[i].m_SubContent.Length - 1], FontContent);
                            // EndPos is the right edge and the row Y of the last fragment; the
                            // mouse code uses it to bound that row's hit area.
                            items[i].EndPos = new PointF(_currentlay.Location.X + _lastsize.Width, _currentlay.Location.Y);
                        }

                        RectangleF _imagerect = new RectangleF(0,0,0,0);
                        //图片所在的X轴位置，根据宽度来计算
                        float Y = 0;
                        // The arrow stays on the same row if text end + gap + arrow width is at
                        // most Width. Example: text ending at 150 gives 150 + 4 + 6 = 160 ≤ 200,
                        // so the arrow goes at X 154, centered with (22 - 8) / 2 = 7.
                        if (_currentlay.Location.X + _currentlay.Width + MiddleWidth + ImageSize.Width <= this.Width)
                        {
                            _imagerect = new RectangleF(_currentlay.Location.X + _currentlay.Width + MiddleWidth, _currentlay.Location.Y + (m_ListHeight - ImageSize.Height) / 2, ImageSize.Width, ImageSize.Height);
                            Y = _currentlay.Location.Y;
                        }
                        else//否则需要拼接下一排
                        {
                            // Y tracks the row where the next item will start. Here the arrow
                            // moves to LeftMargin on the following row.
                            Y = m_ListHeight + _currentlay.Location.Y;

                            _imagerect = new RectangleF(LeftMargin, (m_ListHeight - ImageSize.Height) / 2 + m_ListHeight + _currentlay.Location.Y, ImageSize.Width, ImageSize.Height);
                        }
                        g.DrawImage(ImageNext, _imagerect);

                        // items[i + 1] exists because this branch runs only for items that are not
                        // last.
                        _lastsize = g.MeasureString(items[i + 1].DepartmentName, FontContent);
                        // The next name fits after the arrow if arrow right edge + gap + name
                        // width + RightMargin is below Width; in that case it is laid out as a
                        // single row.
                        if (_imagerect.Width + _imagerect.Location.X + _lastsize.Width + RightMargin + MiddleWidth < this.Width)
                        {
                            _currentlay = new RectangleF(_imagerect.Width + _imagerect.Location.X + MiddleWidth, Y, _lastsize.Width, m_ListHeight);
                            // A fresh one-element array is enough here, because drawing and
                            // hit-testing check only Length == 1 and then use DepartmentName.
                            items[i + 1].m_SubContent = new string[1];
                        }
                        else//需要拆分数据
                        {
                            // Space left on this row after the arrow. Example: with the arrow's
                            // right edge at 160 and Width 200, it is 200 - (160 + 13 + 4) = 23.
                            float _size = this.Width - (_imagerect.Width + _imagerect.Location.X + RightMargin + MiddleWidth);
                            items[i + 1].SplitStringSize(g, _maxcontrolwidth, _size, FontContent);
                            _lastsize = g.MeasureString(items[i + 1].m_SubContent[0], FontContent);
                            // If the first fragment fits the space left, the name starts beside
                            // the arrow. Otherwise it starts on a new row at LeftMargin with full
                            // width. That happens when not even one character fits, because
                            // SplitStringSize then leaves out the leading fragment and its first
                            // element is a full-row chunk.
                            if (_size >= _lastsize.Width)
                            {
                                _currentlay = new RectangleF(_imagerect.Width + _imagerect.Location.X + MiddleWidth, Y, _size, m_ListHeight);

                            }
                            else
                            {
                                Y += m_ListHeight;
                                _currentlay = new RectangleF(LeftMargin, Y, _maxcontrolwidth, m_ListHeight);
                            }
                        }
                    }
                    else//最后一行
                    {
                        // The last item uses the same one-row and multi-row drawing as the other
                        // items, but in ColorLast and with no arrow after it.
                        _brush.Color = this.ColorLast;
                        if (items[i].m_SubContent.Length == 1)
                        {
                            g.DrawString(items[i].DepartmentName, FontContent, _brush, new RectangleF(_currentlay.Location.X, _currentlay.Location.Y + _ystartpoint, _currentlay.Width, m_ListHeight));
                            items[i].Rect = new RectangleF(_currentlay.Location.X, _currentlay.Location.Y, _currentlay.Width, _currentlay.Height);

                        }
                        else
                        {
                            items[i].StartPos = new PointF(_currentlay.Location.X, _currentlay.Location.Y);
                            for (int j = 0; j < items[i].m_SubContent.Length; j++)
                            {
                                _lastsize = g.MeasureString(items[i].m_SubContent[j], FontContent);
                                _ystartpoint = (_currentlay.Height - _lastsize.Height) / 2;
                                RectangleF _currentlay1 = new RectangleF(_currentlay.Location.X, _currentlay.Location.Y + _ystartpoint, _currentlay.Width, m_ListHeight);
                                g.DrawString(items[i].m_SubContent[j], FontContent, _brush, _currentlay1);

                                if (j < items[i].m_SubContent.Length - 1)
                                {
                                    _lastsize = g.MeasureString(items[i].m_SubContent[j + 1], FontContent);
                                    _currentlay = new RectangleF(LeftMargin, _currentlay.Location.Y + m_ListHeight, _lastsize.Width, m_ListHeight);
                                }
                            }
                            _lastsize = g.MeasureString(items[i].m_SubContent[items[i].m_SubContent.Length - 1], FontContent);
                            // For the last item, EndPos.Y includes the centering offset of the
                            // last fragment.
                            items[i].EndPos = new PointF(_currentlay.Location.X + _lastsize.Width, _currentlay.Location.Y + _ystartpoint);
                        }
                        //添加最后一个分割线  
                        if (m_DrawSplitLine)
                        {
                            // Example: a last row at Y 35 with row height 22 and topmargin 13
                            // gives 35 + 22 + 13 + 1 = 71, and the line is drawn on y = 70, the
                            // bottom pixel row.
                            ControlHeight = (int)_currentlay.Location.Y + m_ListHeight + topmargin + 1;
                            _brush.Color = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16)); 
                            
                            Pen _pen = new Pen(_brush);
                            _pen.Width = 1;
                            g.DrawLine(_pen, new Point(0, ControlHeight - 1), new Point(this.Width, ControlHeight - 1));
                        }
                        else
                        {
                            ControlHeight = (int)_currentlay.Location.Y + m_ListHeight;
                        }
                        // The height follows the laid-out content, and GetHeight reports it.
                        this.Height = ControlHeight;
                    }

                }
            }
            
            //滚动到最下端
            if (!firstflag)
            {
                // On the first paint handlers receive a null e, which is how they can tell it
                // apart from an item click.
                firstflag = true;
                if (ClickVScroll != null)
                {
                    ClickVScroll(this, null);
                }
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// Last mouse position, which OnClick relies on because the Click event args carry no
        /// coordinates.
        /// </summary>
        Point m_ptMousePos = new Point(0, 0);
        /// <summary>
        /// Shows a hand cursor over any item's hit area. When an item is hit, the method returns
        /// early, so base.OnMouseMove runs only when the pointer is not over an item.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            m_ptMousePos = e.Location;
            foreach (PathExpandItem mi in items)
            {
                if (mi.m_SubContent.Length == 1)
                {
                    if (mi.Rect.Contains(m_ptMousePos))
                    {
                        this.Cursor = Cursors.Hand;
                        return;
                    }
                }
                else
                {
                    for (int i = 0; i < mi.m_SubContent.Length; i++)
                    {
                        if (i == 0)
                        {
                            // The first fragment's area runs from StartPos to the right edge of
                            // the usable width.
                            RectangleF _currentlay = new RectangleF(mi.StartPos, new SizeF(this.Width - RightMargin - mi.StartPos.X, m_ListHeight));
                            if (_currentlay.Contains(m_ptMousePos))
                            {
                                this.Cursor = Cursors.Hand;
                                return;
                            }
                        }
                        else if (i == mi.m_SubContent.Length - 1)
                        {
                            // The last fragment's area runs from LeftMargin to EndPos.X on the
                            // EndPos row.
                            RectangleF _currentlay = new RectangleF(LeftMargin, mi.EndPos.Y, mi.EndPos.X - LeftMargin, m_ListHeight);
                            if (_currentlay.Contains(m_ptMousePos))
                            {
                                this.Cursor = Cursors.Hand;
                                return;
                            }
                        }
                        else
                        {
                            // A middle fragment row i sits at StartPos.Y + i * row height.
                            // Example: with StartPos.Y 13, i = 1 and a row height of 22, it sits
                            // at 35, spanning the full usable width.
                            RectangleF _currentlay = new RectangleF(LeftMargin, mi.StartPos.Y + i * m_ListHeight, this.Width - RightMargin - LeftMargin, m_ListHeight);
                            if (_currentlay.Contains(m_ptMousePos))
                            {
                                this.Cursor = Cursors.Hand;
                                return;
                            }
                        }

                    }
                }
            }
            this.Cursor = Cursors.Arrow;
            base.OnMouseMove(e);
        }

        /// <summary>
        /// The same event serves both the first-paint notification (null args) and item clicks.
        /// </summary>
        public delegate void ClickVScrollHandler(object sender, PathExpandClickEventArgs e);
        public event ClickVScrollHandler ClickVScroll;

        /// <summary>
        /// Carries the clicked item's id, name and parent id together with the control's Companyid
        /// at the time of the click.
        /// </summary>
        public class PathExpandClickEventArgs : EventArgs
        {
            public string DepartmentId = "";
            public string DepartmentName = "";
            public string ParentId = "";
            public string companyid = "";
            public PathExpandClickEventArgs(string DepartmentId1, string DepartmentName1, string ParentId1, string companyid1)
            {
                DepartmentId = DepartmentId1;
                DepartmentName = DepartmentName1;
                ParentId = ParentId1;
                companyid = companyid1;
            }
        }

        /// <summary>
        /// Uses the same hit areas as OnMouseMove at the last recorded mouse position. The scan
        /// does not stop at a one-row match, so if areas overlap the last matching item wins.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            int fSelectedIndex = -1;
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].m_SubContent.Length == 1)
                {
                    if (items[i].Rect.Contains(m_ptMousePos))
                    {
                        fSelectedIndex = i;
                    }
                }
                else
                {
                    for (int j = 0; j < items[i].m_SubContent.Length; j++)
                    {
                        if (j == 0)
                        {
                            RectangleF _currentlay = new RectangleF(items[i].StartPos, new SizeF(this.Width - RightMargin - items[i].StartPos.X, m_ListHeight));
                            if (_currentlay.Contains(m_ptMousePos))
                            {
                                fSelectedIndex = i;
                                break;
                            }
                        }
                        else if (j == items[i].m_SubContent.Length - 1)
                        {
                            RectangleF _currentlay = new RectangleF(LeftMargin, items[i].EndPos.Y, items[i].EndPos.X - LeftMargin, m_ListHeight);
                            if (_currentlay.Contains(m_ptMousePos))
                            {
                                fSelectedIndex = i;
                                break;
                            }
                        }
                        else
                        {
                            RectangleF _currentlay = new RectangleF(LeftMargin, items[i].StartPos.Y + j * m_ListHeight, this.Width - RightMargin - LeftMargin, m_ListHeight);
                            if (_currentlay.Contains(m_ptMousePos))
                            {
                                fSelectedIndex = i;
                                break;
                            }
                        }

                    }
                }
            }

            if (fSelectedIndex >= 0)
            {
                //将点击的目录之后的所有内容清除 防止多次点击
                for (int j = fSelectedIndex + 1; j < items.Count; j++)
                {
                    // Removing at j while decrementing j keeps removing the element that slides
                    // into index fSelectedIndex + 1, until Count equals fSelectedIndex + 1.
                    // Example: with 5 items and a click on index 1, three items are removed and 2
                    // remain.
                    items.RemoveAt(j);
                    j--;
                }

                // The event is raised after trimming; the clicked item is still at fSelectedIndex
                // because only the items after it were removed.
                if (ClickVScroll != null)
                {
                    PathExpandClickEventArgs a = new PathExpandClickEventArgs(items[fSelectedIndex].DepartmentID, items[fSelectedIndex].DepartmentName, items[fSelectedIndex].ParentID, Companyid);
                    ClickVScroll(this, a);
                }
            }
        }

        /// <summary>
        /// Disposes the designer components container, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// count is the number of live items; m_arrItem can be longer than that, and slots past
        /// count are not part of the collection.
        /// </summary>
        public class PathExpandItemCollection : IList
        {
            private int count = 0;
            private PathExpandItem[] m_arrItem = null;
            private PathExpandControl owner = null;
            public int Count
            {
                get { return count; }
            }
            public PathExpandItemCollection(PathExpandControl owner)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The first allocation holds at least 4 slots. After that, the array grows to the
            /// larger of the needed size and double its length. Example: with length 4 and count 4,
            /// adding 1 grows it to 8.
            /// </summary>
            private void EnsureSpace(int elements)
            {
                if (m_arrItem == null)
                {
                    m_arrItem = new PathExpandItem[System.Math.Max(elements, 4)];
                }
                else if ((this.count + elements) > this.m_arrItem.Length)
                {
                    PathExpandItem[] objArray = new PathExpandItem[System.Math.Max((this.count + elements), (this.m_arrItem.Length * 2))];
                    this.m_arrItem.CopyTo(objArray, 0);
                    m_arrItem = objArray;
                }
            }

            public int IndexOf(PathExpandItem item)
            {
                // This searches only the first count slots. Slots past count can still hold
                // removed items, because RemoveAt does not clear the freed slot.
                if (m_arrItem == null)
                {
                    return -1;
                }
                return Array.IndexOf(m_arrItem, item, 0, count);
            }

            /// <summary>
            /// An item already present, per Array.IndexOf, is silently ignored and causes no
            /// repaint. A new item has its owner set before it is stored.
            /// </summary>
            public void Add(PathExpandItem item)
            {
                if (item == null)
                {
                    throw new ArgumentNullException("Item cannot be null");
                }
                this.EnsureSpace(1);
                if (-1 == IndexOf(item))
                {
                    item.OwnerChatListBox = owner;
                    m_arrItem[count++] = item;
                    owner.Invalidate();
                }
            }

            /// <summary>
            /// Space for the whole array is reserved up front. A null element throws partway
            /// through, leaving the earlier elements added; the finally block still invalidates the
            /// owner.
            /// </summary>
            public void AddRange(PathExpandItem[] items)
            {
                if (items == null)
                {
                    throw new ArgumentNullException("Items cannot be null");
                }
                this.EnsureSpace(items.Length);
                try
                {
                    foreach (PathExpandItem item in items)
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

            public void Remove(PathExpandItem item)
            {
                int index = IndexOf(item);
                if (-1 != index)
                {
                    RemoveAt(index);
                }
            }

            /// <summary>
            /// Shifts later items left by one. Example: removing index 1 from [a, b, c] gives [a,
            /// c] with count 2.
            /// </summary>
            public void RemoveAt(int index)
            {
                if (index < 0 || index >= count)
                {
                    throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                }
                count--;
                for (int i = index, c = count; i < c; i++)
                {
                    m_arrItem[i] = m_arrItem[i + 1];
                }
                owner.Invalidate();
            }

            /// <summary>
            /// Dropping the array makes the next Add allocate a fresh one.
            /// </summary>
            public void Clear()
            {
                count = 0;
                m_arrItem = null;
                owner.Invalidate();
            }

            /// <summary>
            /// index must be below count, so this cannot append or insert into an empty collection;
            /// use Add for that. Unlike Add, it does not check for duplicates.
            /// </summary>
            public void Insert(int index, PathExpandItem item)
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

            public bool Contains(PathExpandItem item)
            {
                return !(IndexOf(item) == -1);
            }

            public void CopyTo(Array array, int index)
            {
                if (array == null)
                {
                    throw new ArgumentNullException("array cannot be null");
                }
                if (m_arrItem != null) Array.Copy(m_arrItem, 0, array, index, count);
            }

            /// <summary>
            /// The setter replaces the slot directly, without setting the item's owner and without
            /// invalidating the control.
            /// </summary>
            public PathExpandItem this[int index]
            {
                get
                {
                    if (index < 0 || index >= count)
                    {
                        throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                    }
                    return m_arrItem[index];
                }
                set
                {
                    if (index < 0 || index >= count)
                    {
                        throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                    }
                    m_arrItem[index] = value;
                }
            }

            #region IList Impl

            /// <summary>
            /// After Add, IndexOf returns the new position, or the existing position if the item
            /// was already present.
            /// </summary>
            int IList.Add(object value)
            {
                if (!(value is PathExpandItem))
                    throw new System.ArgumentException("Value cannot convert to ListItem");
                Add((PathExpandItem)value);
                return IndexOf((PathExpandItem)value);
            }

            void IList.Clear()
            {
                Clear();
            }

            bool IList.Contains(object value)
            {
                if (!(value is PathExpandItem))
                    throw new System.ArgumentException("Value cannot convert to ListItem");
                return Contains((PathExpandItem)value);
            }

            int IList.IndexOf(object value)
            {
                if (!(value is PathExpandItem))
                    throw new System.ArgumentException("Value cannot convert to ListItem");
                return IndexOf((PathExpandItem)value);
            }

            void IList.Insert(int index, object value)
            {
                if (!(value is PathExpandItem))
                    throw new System.ArgumentException("Value cannot convert to ListItem");
                Insert(index, (PathExpandItem)value);
            }

            bool IList.IsFixedSize
            {
                get { return false; }
            }

            bool IList.IsReadOnly
            {
                get { return false; }
            }

            void IList.Remove(object value)
            {
                if (!(value is PathExpandItem))
                    throw new System.ArgumentException("Value cannot convert to ListItem");
                Remove((PathExpandItem)value);
            }

            void IList.RemoveAt(int index)
            {
                RemoveAt(index);
            }

            object IList.this[int index]
            {
                get { return this[index]; }
                set
                {
                    if (!(value is PathExpandItem))
                        throw new System.ArgumentException("Value cannot convert to ListItem");
                    this[index] = (PathExpandItem)value;
                }
            }

            #endregion IList Impl

            #region ICollection Impl

            void ICollection.CopyTo(Array array, int index)
            {
                CopyTo(array, index);
            }

            int ICollection.Count
            {
                get { return count; }
            }

            bool ICollection.IsSynchronized
            {
                get { return true; }
            }

            object ICollection.SyncRoot
            {
                get { return this; }
            }

            #endregion ICollection Impl

            #region IEnumerable Impl

            /// <summary>
            /// Yields only the first count slots of the live array.
            /// </summary>
            IEnumerator IEnumerable.GetEnumerator()
            {
                for (int i = 0; i < count; i++)
                    yield return this.m_arrItem[i];
            }

            #endregion IEnumerable Impl

        }
    }
}
