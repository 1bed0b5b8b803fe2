/*
 * Holds one entry of the selected-items strip: an id, a display name, a flag, a copied list of
 * member ids, and layout state that SelectedListBox fills in while painting. GetSubString measures
 * the name with the item's font and decides whether the entry fits in the space left on the
 * current row. It then sets ControlWidth and ShowContent. The owner places the item, draws
 * ShowContent, and records Bounds and ImageClickRect for hit testing. Setting Name asks the owning
 * control to repaint the area the item last occupied.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;

namespace _ChatPanel.HaveSelectedItem
{
    public class SelectedItem
    {
        #region Fields
        /// <summary>
        /// Member ids held by this item; the constructor copies the caller's entries into a fresh
        /// list, while the MmemberList setter stores the given list object itself.
        /// </summary>
        List<string> m_MmemberList;
        /// <summary>
        /// Square of the clear image in scrolled content coordinates, recomputed by
        /// SelectedListBox.DrawListItem on every paint.
        /// </summary>
        Rectangle imageClickRect;
        Image imageClick;
        bool m_IsQun;
        bool m_IsCombination;
        /// <summary>
        /// Area the item covered at the last paint, in content coordinates, before the scroll
        /// offset is subtracted.
        /// </summary>
        Rectangle bounds;
        /// <summary>
        /// Width the owner gives this item's rectangle; written by GetSubString and 0 until a
        /// non-empty name has been measured.
        /// </summary>
        int m_ControlWidth;
        SelectedListBox ownerChatListBox;
        /// <summary>
        /// Built with the same arguments as SelectedListBox.FontContent, so widths measured here
        /// match the text the control draws.
        /// </summary>
        Font FontContent = new Font("微软雅黑", 12, FontStyle.Regular, GraphicsUnit.Pixel, 134);
        #endregion
        #region Constructors
        /// <summary>
        /// 实例化item对象
        /// </summary>
        /// <param name="name1">文本</param>
        public SelectedItem(string memeid1, string name1, bool IsCombination1,List<string> MmemberList1)
        {
            m_memid = memeid1;
            _name = name1;
            m_IsCombination = IsCombination1;
            // A null or empty argument leaves an empty list, so MmemberList is non-null after
            // construction.
            m_MmemberList = new List<string>();
            if(MmemberList1!=null&&MmemberList1.Count>0)
            {
                for (int i = 0; i < MmemberList1.Count;i++ )
                {
                    m_MmemberList.Add(MmemberList1[i]);
                }
            }
           
        }
        #endregion
        #region Properties

        public string Memid
        {
            get { return m_memid; }
            set
            {
                m_memid = value;
            }
        }
        public List<string> MmemberList
        {
            get { return m_MmemberList; }
            set
            {
                m_MmemberList = value;
            }
        }
        [Browsable(false)]
        public Rectangle ImageClickRect
        {
            set { imageClickRect = value; }
            get { return imageClickRect; }
        }
        public Image ImageClick
        {
            set { imageClick = value; }
            get { return imageClick; }
        }
        public bool IsQunItem
        {
            set { m_IsQun = value; }
            get { return m_IsQun; }
        }

        /// <summary>
        /// 文本显示的字符串
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                // An item not yet added to a SelectedListBox has no owner, so only the stored name
                // changes.
                if (ownerChatListBox != null)
                {
                    ownerChatListBox.Invalidate(bounds);
                }
            }
        }
        public bool IsCombination
        {
            set { m_IsCombination = value; }
            get { return m_IsCombination; }
        }

        [Browsable(false)]
        public Rectangle Bounds
        {
            get { return bounds; }
            internal set { bounds = value; }
        }
        public int ControlWidth
        {
            get { return m_ControlWidth; }
            set { m_ControlWidth = value; }
        }
        [Browsable(false)]
        public SelectedListBox OwnerChatListBox
        {
            get { return ownerChatListBox; }
            internal set { ownerChatListBox = value; }
        }
        string _name = "Item";
        string m_memid = "";
        public string ShowContent
        {
            get { return m_showContent; }
        }
        string m_showContent = "";
        #endregion
        /// <summary>
        /// Fits the name into the layout, where the needed width is LeftMargin + measured name +
        /// qingchuwidth. If that fits in restwidth, the item stays on the current row. If not,
        /// huanhang is set and the item starts a new row; its width is capped at _maxcontrolwidth
        /// with an ellipsis only when even a full row is too narrow. Example with LeftMargin 9,
        /// qingchuwidth 24, name width 60.4 and restwidth 172: 93.4 fits, so ControlWidth =
        /// ceil(93.4) - 3 = 91 and the whole name is shown.
        /// </summary>
        public void GetSubString(Graphics g, int _maxcontrolwidth, int LeftMargin, int restwidth,int qingchuwidth, ref bool huanhang)
        {
            huanhang = false;
            // A null or empty name leaves ControlWidth and ShowContent at their previous values
            // and huanhang false.
            if (!string.IsNullOrEmpty(_name))
            {
                float strWidth = g.MeasureString(_name, FontContent).Width;
                if (LeftMargin + strWidth + qingchuwidth > restwidth)
                {
                    huanhang = true;
                    if(LeftMargin+strWidth+qingchuwidth>_maxcontrolwidth)
                    {
                        #region test
                        string ed = "...";
                        int _restlenth1 = 0;
                        // Room left for text once the left margin and the clear-image square are
                        // taken out of the full row width.
                        _restlenth1 = _maxcontrolwidth - LeftMargin - qingchuwidth;
                        int tgn = _name.Length;
                        // Builds the shown text from a growing prefix of the name with the
                        // ellipsis appended, measuring each candidate in the same font.
                        for (int i = 1; i <= tgn; i++)
                        {
                            string istr = _name.Substring(0, i) + ed;
                            strWidth = g.MeasureString(istr, FontContent).Width;
                            if (strWidth > _restlenth1)
                            {
                                m_showContent = istr;
                                break;
                            }
                        }
                        #endregion
                        // The width is capped at the full row width.
                        this.ControlWidth = _maxcontrolwidth;
                        return;
                    }
                    else
                    {
                        // Wraps to a new row that can hold the whole name, so the width follows
                        // the measured text.
                        ControlWidth = Convert.ToInt32(Math.Floor((LeftMargin + strWidth + qingchuwidth)));
                        ControlWidth = ControlWidth - 3;
                        m_showContent = _name;
                        return;
                    }
                }
                    // Fits in the space left on the current row; huanhang stays false, so the
                    // owner places the item beside the previous one.
                    ControlWidth = Convert.ToInt32(Math.Ceiling(LeftMargin + strWidth + qingchuwidth));
                    ControlWidth = ControlWidth-3;
                    m_showContent = _name;
                
            }
        }

        
    }
}
