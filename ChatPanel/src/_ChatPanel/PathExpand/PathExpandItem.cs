/*
 * Holds a department's id, name and parent id, together with layout results that
 * PathExpandControl.OnPaint writes into it: Rect for a name on one row, and StartPos, EndPos and
 * m_SubContent for a name split across rows. SplitStringSize divides the name into an optional
 * first fragment that fits the space left on the current row, followed by fragments that each fit
 * a full row, measuring each with Graphics.MeasureString.
 */
namespace _ChatPanel.PathExpand
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;

    public class PathExpandItem
    {
        private String m_id;

        private String m_DepartmentName;

        private System.Drawing.RectangleF rect = new System.Drawing.RectangleF(0, 0, 0, 0);
        private PointF m_StartPos = new Point(0, 0);
        private PointF m_EndPos = new Point(0, 0);

        private String parentid;

        /// <summary>
        /// Set by the collection when the item is added or inserted.
        /// </summary>
        private PathExpandControl ownerChatListBox;

        [Browsable(false)]
        public PathExpandControl OwnerChatListBox
        {
            get { return ownerChatListBox; }
            internal set { ownerChatListBox = value; }
        }


        /// <summary>
        /// 目录的区域
        /// </summary>
        public RectangleF Rect
        {
            get { return rect; }
            set { rect = value; }
        }

        /// <summary>
        /// 部门名称
        /// </summary>
        public String DepartmentName
        {
            get { return m_DepartmentName; }
            set { m_DepartmentName = value; }
        }
        /// <summary>
        /// 部门ID
        /// </summary>
        public String DepartmentID
        {
            get { return m_id; }
            set { m_id = value; }
        }
        /// <summary>
        /// 父类的ID
        /// </summary>
        public String ParentID
        {
            get { return parentid; }
            set { parentid = value; }
        }



        /// <summary>
        /// 当有一列放不下的时候，拆分到下一列的内容信息
        /// </summary>
        public string[] m_SubContent = new string[1];

        public PathExpandItem(String id1, String text1, String parentid1)
        {
            m_id = id1;
            m_DepartmentName = text1;
            parentid = parentid1;
        }


        public PointF StartPos
        {
            get { return m_StartPos; }
            set { m_StartPos = value; }
        }

        public PointF EndPos
        {
            get { return m_EndPos; }
            set { m_EndPos = value; }
        }

        /// <summary>
        /// If the whole name fits in leftsize, the result is a single element. Otherwise the first
        /// fragment is grown one character at a time until it is wider than leftsize, and the
        /// prefix just before that is kept. That prefix is empty, and therefore skipped, when even
        /// the first character does not fit.
        /// </summary>
        public void SplitStringSize(Graphics g, int _maxcontrolwidth, float leftsize, Font font)
        {
            SizeF _lastsize;
            _lastsize = g.MeasureString(m_DepartmentName, font);

            List<string> result = new List<string>();
            if (_lastsize.Width <= leftsize)
            {
                m_SubContent = new string[1];
                m_SubContent[0] = m_DepartmentName;
            }
            else if (_lastsize.Width > leftsize)
            {
                //计算前一排能放几个文字
                string temp = "";
                int index = 0;
                for (int i = 1; i <= m_DepartmentName.Length; i++)
                {
                    temp = m_DepartmentName.Substring(0, i);
                    _lastsize = g.MeasureString(temp, font);
                    if (_lastsize.Width > leftsize)
                    {
                        temp = m_DepartmentName.Substring(0, i - 1);
                        index = i - 1;
                        break;
                    }
                    else if (_lastsize.Width == leftsize)
                    {
                        temp = m_DepartmentName.Substring(0, i);
                        index = i;
                        break;
                    }

                }
                if (!string.IsNullOrEmpty(temp))
                {
                    result.Add(temp);
                }
                string _last = m_DepartmentName.Substring(index);
                //开始计算每一排可以放几个文字。
                _lastsize = g.MeasureString("好", new Font("微软雅黑", 10));
                int _length = Convert.ToInt32(_maxcontrolwidth / _lastsize.Width) - 10;
                if (_length <= 0)
                {
                    _length = 1;
                }
                string _dis = "";
                while (_last.Length > 0)
                {
                    int j = _last.Length > _length ? _length : _last.Length;
                    bool _done = false;
                    // Extends j one character at a time until the chunk reaches the full row width
                    // or consumes the whole remainder.
                    do
                    {
                        _dis = _last.Substring(0, j);
                        _lastsize = g.MeasureString(_dis, font);
                        // A remainder that fits on one row is taken whole, leaving _last empty so
                        // the outer loop ends.
                        if (j >= _last.Length && _lastsize.Width <= _maxcontrolwidth)
                        {
                            try
                            {
                                result.Add(_dis);
                                _last = _last.Remove(0, j);
                            }
                            catch
                            { }
                            _done = true;
                            break;
                        }
                        if (_lastsize.Width >= _maxcontrolwidth)
                        {
                            break;
                        }
                        j++;
                    }
                    while (_lastsize.Width < _maxcontrolwidth);
                    if (_done)
                    {
                        continue;
                    }
                    // On an exact fit, the chunk is kept as is. A single character wider than a
                    // row is also kept, so each pass consumes at least one character. Otherwise
                    // the last character, which caused the overflow, is dropped. Example: if 12
                    // characters overflow the row, 11 are taken.
                    if (_lastsize.Width == _maxcontrolwidth || j == 1)
                    {
                        result.Add(_dis);
                        _last = _last.Remove(0, j);
                    }
                    else
                    {
                        _last = _last.Remove(0, j - 1);
                        result.Add(_dis.Substring(0, _dis.Length - 1));
                    }
                }
                // If no fragment was produced, m_SubContent keeps its previous value.
                if (result.Count > 0)
                {
                    m_SubContent = result.ToArray();
                }

            }
        }
    }
}
