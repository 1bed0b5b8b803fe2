/*
 * Draws a scrollable card of items, each with rows of sub-items, tracks hover and press on those
 * rows, and reports clicks through the ClickItem event. Items live in the nested
 * PersonCardListItemCollection, which invalidates the control when items are added, inserted,
 * removed or cleared. OnPaint lays the items out from top to bottom and writes back each Bounds
 * and ClickRect, and sets the scroll bar's VirtualHeight. The mouse handlers hit-test those
 * written rectangles in content coordinates, which are the client Y plus the scroll Value, so
 * hit-testing reflects the most recent paint. SetCurrentShowState picks which item kinds are
 * visible, and the note and instruction edit flags change what the paint draws.
 */
using System;
using System.Collections;

using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace _ChatPanel.PersonCard
{
    /// <summary>
    /// Derives directly from Control with user painting, so everything visible comes from OnPaint.
    /// The edit modes only switch which text and images are drawn. Any actual editing is left to
    /// whoever handles ClickItem.
    /// </summary>
    public class PersonCard : System.Windows.Forms.Control
    {

        /// <summary>
        /// Of these three, only m_BackColorRenZhengZhong is drawn by this control, as the badge
        /// behind the RenZheng text in the Normal item. It is dereferenced during paint, so it must
        /// be set before the first paint.
        /// </summary>
        private Image m_BackColorYiRenZheng, m_BackColorWeiRenZheng, m_BackColorRenZhengZhong;
        /// <summary>
        /// m_ImageXiuGai is the note button shown while no note edit is open, and its size sets the
        /// button's ClickRect. m_ImageSplitLine is stretched to the row width and drawn 1 pixel
        /// tall.
        /// </summary>
        private Image m_ImageXiuGai, m_ImageSplitLine;
        /// <summary>
        /// Drop-down arrow for CompanyNameInstruction rows: 1 is normal, 2 is hover
        /// (m_mouseOnSubItem) and 3 is pressed (m_mouseDowmSubItem). Pressed wins when both apply.
        /// </summary>
        private Image m_ImageDropDown1, m_ImageDropDown2, m_ImageDropDown3;
        /// <summary>
        /// Note button while a note edit is open, with the same normal, hover and pressed order as
        /// the drop-down images.
        /// </summary>
        private Image m_ImageFinish1, m_ImageFinish2, m_ImageFinish3;
        /// <summary>
        /// m_iRenZheng is drawn centred on the badge image. m_Concerd is compared with a fixed
        /// literal in DrawListItem and OnMouseUp to choose its colour and whether it can be
        /// clicked.
        /// </summary>
        private string m_iRenZheng, m_Concerd = "";
        /// <summary>
        /// Each Convert.ToInt32(text, 16) parses a two-digit hex component into 0–255, so "bb"
        /// becomes 187. The same pattern builds every colour in this class.
        /// </summary>
        private Color NotConcerdForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
        private Color HaveConcerdForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));

        /// <summary>
        /// 底板展开状态
        /// </summary>
        private ShowState m_CurrentShowState;
        /// <summary>
        /// 用户设置的状态
        /// </summary>
        private ShowState m_OwnerState;

        /// <summary>
        /// Designer container, created in InitializeComponent and disposed in Dispose(bool).
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region IList Implementation
        /// <summary>
        /// Backing list for Items. Both constructors create it with this control as owner, so
        /// collection changes can invalidate the card.
        /// </summary>
        private PersonCardListItemCollection items;

        /// <summary>
        /// Content visibility makes the designer serialize the items inside the collection rather
        /// than the property reference. The property has no setter, so the collection instance
        /// itself never changes.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PersonCardListItemCollection Items
        {
            get
            {
                if (items == null)
                    items = new PersonCardListItemCollection(this);
                return items;
            }
        }
        #endregion
        /// <summary>
        /// Shared 14-pixel font for titles, labels and values. GraphicsUnit.Pixel keeps the size in
        /// device pixels rather than points.
        /// </summary>
        private Font ContentFont = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
        /// <summary>
        /// Grey used for item titles, for Title and ShowCompanyName text, and for the follow text
        /// once it no longer matches the literal.
        /// </summary>
        private Color ColorTitle = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
        private Color ColorNormal = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));

        /// <summary>
        /// Owns the scroll offset Value. Content rectangles are stored unscrolled, so each
        /// Invalidate in this class subtracts Value to get client coordinates.
        /// </summary>
        private _CustomChatPanel.ChatListVScroll chatVScroll;
        bool IsRenZhen = false;
        /// <summary>
        /// When false, the value text of the BeiZhu row is hidden. OnMouseUp clears it when a note
        /// edit starts. The finish click, a scroll, and SetCurrentShowState set it back to true.
        /// </summary>
        bool ShowNote = true;
        public Color Status1 = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
        public Color Status2 = Color.FromArgb(Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16));
        public Color Status3 = Color.FromArgb(Convert.ToInt32("e3", 16), Convert.ToInt32("e3", 16), Convert.ToInt32("e3", 16));
        public PersonCard()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Double buffering, AllPaintingInWmPaint and UserPaint send all drawing through
            // OnPaint on a back buffer. ResizeRedraw matters because row widths, truncation and
            // the robot text width all derive from Width.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // Created with this control as owner so that collection changes call Invalidate on it.
            items = new PersonCardListItemCollection(this);
            // The scroll bar keeps a reference to this control. Its Value, VirtualHeight and
            // bounds drive layout and hit-testing here.
            chatVScroll = new _CustomChatPanel.ChatListVScroll(this);
            this.BackColor = Color.White;
            this.ForeColor = Color.DarkOrange;
        }

        /// <summary>
        /// Both points are stored in content coordinates, because the event Y has the scroll Value
        /// added. OnMouseUp compares the last move position with the press position to confirm a
        /// click.
        /// </summary>
        System.Drawing.Point m_ptMousePos = new System.Drawing.Point(0, 0), m_ptMouseDownPos = new System.Drawing.Point(0, 0);
        /// <summary>
        /// Hover and press targets, compared by Equals in DrawSubItem to pick highlight colours and
        /// images. They are cleared through ClearSubItemMouseOn and ClearSubItemMouseDown, which
        /// also repaint the old row.
        /// </summary>
        PersonCardSubItem m_mouseOnSubItem = null, m_mouseDowmSubItem = null;
        #region 修改备注
        /// <summary>
        /// Toggled by clicks on the BeiZhu button. While true, DrawSubItem draws a finish image
        /// instead of ImageXiuGai, and hover over the button is tracked.
        /// </summary>
        bool ModifyingNote = false;
        #endregion
        #region 发朋友圈
        /// <summary>
        /// Set when a FriendInstruction row is clicked. While true that row's box and text are not
        /// drawn at all. Only a slider drag or a wheel scroll sets it back to false.
        /// </summary>
        bool ModifyingAddFriendInstruction = false;
        #endregion
        /// <summary>
        /// Same setup as the parameterless constructor, plus storing IsRenZhen1.
        /// </summary>
        public PersonCard(bool IsConcerd1, bool IsRenZhen1)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            this.IsRenZhen = IsRenZhen1;
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            items = new PersonCardListItemCollection(this);
            chatVScroll = new _CustomChatPanel.ChatListVScroll(this);
            this.BackColor = Color.White;
            this.ForeColor = Color.DarkOrange;
        }

        /// <summary>
        /// DefaultValue only guides the designer's reset and serialization. The actual starting
        /// colour is whatever chatVScroll holds, and all four scroll properties pass straight
        /// through to it.
        /// </summary>
        [DefaultValue(typeof(Color), "LightYellow"), Category("ControlColor"), Description("滚动条的背景颜色")]
        public Color ScrollBackColor
        {
            set
            {
                chatVScroll.BackColor = value;
            }
            get
            {
                return chatVScroll.BackColor;
            }
        }
        [DefaultValue(typeof(Color), "Gray"), Category("ControlColor"), Description("滚动条滑块默认情况下的颜色")]
        public Color ScrollSliderDefaultColor
        {
            set
            {
                chatVScroll.SliderDefaultColor = value;
            }
            get
            {
                return chatVScroll.SliderDefaultColor;
            }
        }
        [DefaultValue(typeof(Color), "DarkGray"), Category("ControlColor"), Description("滚动条滑块被时候的颜色")]
        public Color ScrollSliderDownColor
        {
            set
            {
                chatVScroll.SliderDownColor = value;
            }
            get
            {
                return chatVScroll.SliderDownColor;
            }
        }
        [DefaultValue(typeof(Color), "DarkGray"), Category("ControlColor"), Description("滚动条滑块进入时候的颜色")]
        public Color ScrollSliderInColor
        {
            set
            {
                chatVScroll.SlideInColor = value;
            }
            get
            {
                return chatVScroll.SlideInColor;
            }
        }






        /// <summary>
        /// The image and text properties below only store values and do not invalidate, so a change
        /// shows on the next paint.
        /// </summary>
        public System.Drawing.Image BackColorYiRenZheng
        {
            get
            {
                return m_BackColorYiRenZheng;
            }
            set
            {
                m_BackColorYiRenZheng = value;
            }
        }

        public System.Drawing.Image BackColorWeiRenZheng
        {
            get
            {
                return m_BackColorWeiRenZheng;
            }
            set
            {
                m_BackColorWeiRenZheng = value;
            }
        }

        public System.Drawing.Image BackColorRenZhengZhong
        {
            get
            {
                return m_BackColorRenZhengZhong;
            }
            set
            {
                m_BackColorRenZhengZhong = value;
            }
        }
        public System.Drawing.Image ImageXiuGai
        {
            get
            {
                return m_ImageXiuGai;
            }
            set
            {
                m_ImageXiuGai = value;
            }
        }

        public System.Drawing.Image ImageSplitLine
        {
            get
            {
                return m_ImageSplitLine;
            }
            set
            {
                m_ImageSplitLine = value;
            }
        }

        public System.Drawing.Image ImageDropDown1
        {
            get
            {
                return m_ImageDropDown1;
            }
            set
            {
                m_ImageDropDown1 = value;
            }
        }

        public System.Drawing.Image ImageDropDown2
        {
            get
            {
                return m_ImageDropDown2;
            }
            set
            {
                m_ImageDropDown2 = value;
            }
        }

        public System.Drawing.Image ImageDropDown3
        {
            get
            {
                return m_ImageDropDown3;
            }
            set
            {
                m_ImageDropDown3 = value;
            }
        }

        public System.Drawing.Image ImageFinish1
        {
            get
            {
                return m_ImageFinish1;
            }
            set
            {
                m_ImageFinish1 = value;
            }
        }

        public System.Drawing.Image ImageFinish2
        {
            get
            {
                return m_ImageFinish2;
            }
            set
            {
                m_ImageFinish2 = value;
            }
        }

        public System.Drawing.Image ImageFinish3
        {
            get
            {
                return m_ImageFinish3;
            }
            set
            {
                m_ImageFinish3 = value;
            }
        }

        /// <summary>
        /// Text drawn on the badge image of the Normal item.
        /// </summary>
        public string RenZheng
        {
            get
            {
                return m_iRenZheng;
            }
            set
            {
                m_iRenZheng = value;
            }
        }

        /// <summary>
        /// Text drawn right-aligned in the Normal item. Clicking it while it equals the literal
        /// checked in DrawListItem replaces it in OnMouseUp.
        /// </summary>
        public string Concerd
        {
            get
            {
                return m_Concerd;
            }
            set
            {
                m_Concerd = value;
            }
        }

        /// <summary>
        /// Read-only; only SetCurrentShowState changes it, and the paint and the visibility rules
        /// read it.
        /// </summary>
        public ShowState CurrentShowState
        {
            get
            {
                return m_CurrentShowState;
            }
        }

        /// <summary>
        /// Stored and returned as given. Layout and paint use CurrentShowState instead.
        /// </summary>
        public ShowState OwnerState
        {
            get
            {
                return m_OwnerState;
            }
            set
            {
                m_OwnerState = value;
            }
        }
        /// <summary>
        /// Raised from OnMouseUp for clicks, and from OnMouseMove and OnMouseWheel with VSCrollMove
        /// when an edit is open during scrolling. Each raise checks for null first.
        /// </summary>
        public event ClickEventHandler ClickItem;
        //===============================
        public void SetCurrentShowState(bool refresh, ShowState state,string note)
        {
            // Any open note edit is ended without raising ModifyFinsh, and the note value is shown
            // again. ModifyingAddFriendInstruction is left as it is.
            m_CurrentShowState = state;
            ModifyingNote = false;
            ShowNote = true;
            // With an empty collection nothing changes beyond the flags above, and no repaint
            // happens even when refresh is true.
            if (items != null && items.Count > 0)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    // Normal items are always visible.
                    if (items[i].ItemType == PersonCardItem.FriendCardItemType.Normal)
                    {
                        items[i].ShouldDraw = true;
                    }
                    else if (items[i].ItemType == PersonCardItem.FriendCardItemType.PersonInfo)
                    {
                        items[i].ShouldDraw = true;
                        // In ShowCompanyAddFriend the PersonInfo item is hidden and its Bounds
                        // zeroed. OnPaint writes Bounds only for visible items that have
                        // sub-items, so without this the mouse handlers would hit-test a rectangle
                        // from an earlier layout.
                        if (state == ShowState.ShowCompanyAddFriend)
                        {
                            items[i].ShouldDraw = false;
                            items[i].Bounds=new Rectangle(0,0,0,0);
                        }
                        // The note argument is applied only when refresh is true. With refresh
                        // false it is ignored and only the visibility changes.
                        if (refresh)
                        {
                            for (int j = 0; j < items[i].SubItems.Count; j++)
                            {
                                // Unlike SetNote, every BeiZhu row is updated and a null or empty
                                // note is written as is.
                                if (items[i].SubItems[j].SubItemType == PersonCardSubItem.SubItemContentType.BeiZhu)
                                {
                                    items[i].SubItems[j].TitleValue = note;
                                }
                            }
                        }
                    }
                    else if (items[i].ItemType == PersonCardItem.FriendCardItemType.AddFriendInfo || items[i].ItemType == PersonCardItem.FriendCardItemType.ShowCompanyName)
                    {
                        // AddFriendInfo and ShowCompanyName items are visible only in the two
                        // add-friend states. Otherwise they are hidden and their Bounds are zeroed
                        // for the same hit-testing reason as above.
                        items[i].ShouldDraw = false;
                        if (state == ShowState.ShowCompanyAddFriend || state == ShowState.ShowPersonAddFirend)
                        {
                            items[i].ShouldDraw = true;
                        }
                        else
                        {
                            items[i].Bounds = new Rectangle(0, 0, 0, 0);
                        }
                    }
                }
                // With refresh false the new visibility waits for the next invalidation from
                // elsewhere.
                if (refresh)
                {
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 设置备注
        /// </summary>
        /// <param name="note"></param>
        public void SetNote(string note, bool finish)
        {
            // With finish false an open edit stays open and only the text changes.
            if (finish)
            {
                ModifyingNote = false;
            }
            // Only the first BeiZhu row of each PersonInfo item is touched, because of the break.
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].ItemType == PersonCardItem.FriendCardItemType.PersonInfo)
                {
                    for (int j = 0; j < items[i].SubItems.Count; j++)
                    {
                        if (items[i].SubItems[j].SubItemType == PersonCardSubItem.SubItemContentType.BeiZhu)
                        {
                            // A null or empty note keeps the old text but the row is still
                            // repainted. For example, SetNote("", true) just closes the edit and
                            // refreshes the row.
                            if (!string.IsNullOrEmpty(note))
                            {
                                items[i].SubItems[j].TitleValue = note;
                            }
                            // Bounds are in content coordinates, so subtracting the scroll Value
                            // gives the client rectangle that Invalidate expects.
                            Invalidate(new Rectangle(items[i].SubItems[j].Bounds.X, items[i].SubItems[j].Bounds.Y - chatVScroll.Value, items[i].SubItems[j].Bounds.Width, items[i].SubItems[j].Bounds.Height));
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 刷新朋友圈应用语言
        /// </summary>
        /// <param name="instruction"></param>
        public void UpdateFriendInstruction(string instruction)
        {
            // Updates the label of the first FriendInstruction row in each AddFriendInfo item.
            // ModifyingAddFriendInstruction is not cleared, so if it is set the row stays hidden
            // despite the new text.
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].ItemType == PersonCardItem.FriendCardItemType.AddFriendInfo)
                {
                    for (int j = 0; j < items[i].SubItems.Count; j++)
                    {
                        if (items[i].SubItems[j].SubItemType == PersonCardSubItem.SubItemContentType.FriendInstruction)
                        {
                            // Null or empty leaves the previous text in place but still repaints
                            // the row.
                            if (!string.IsNullOrEmpty(instruction))
                            {
                                items[i].SubItems[j].LeftTitle = instruction;
                            }
                            Invalidate(new Rectangle(items[i].SubItems[j].Bounds.X, items[i].SubItems[j].Bounds.Y - chatVScroll.Value, items[i].SubItems[j].Bounds.Width, items[i].SubItems[j].Bounds.Height));
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same search as UpdateFriendInstruction, but targets the CompanyNameInstruction row and
        /// assigns the name even when it is null or empty.
        /// </summary>
        public void SetCompanyName(string name)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].ItemType == PersonCardItem.FriendCardItemType.AddFriendInfo)
                {
                    for (int j = 0; j < items[i].SubItems.Count; j++)
                    {
                        if (items[i].SubItems[j].SubItemType == PersonCardSubItem.SubItemContentType.CompanyNameInstruction)
                        {
                            items[i].SubItems[j].LeftTitle = name;
                            Invalidate(new Rectangle(items[i].SubItems[j].Bounds.X, items[i].SubItems[j].Bounds.Y - chatVScroll.Value, items[i].SubItems[j].Bounds.Width, items[i].SubItems[j].Bounds.Height));
                            break;
                        }
                    }
                }
            }
        }

        //清除Mouseon
        private void ClearSubItemMouseOn()
        {
            // The old row is invalidated before the reference is dropped, so the next paint draws
            // it without its hover colour.
            if (m_mouseOnSubItem != null)
            {
                Invalidate(new Rectangle(m_mouseOnSubItem.Bounds.X, m_mouseOnSubItem.Bounds.Y - chatVScroll.Value, m_mouseOnSubItem.Bounds.Width, m_mouseOnSubItem.Bounds.Height));
                m_mouseOnSubItem = null;
            }
        }
        //清除MouseDowm
        private void ClearSubItemMouseDown()
        {
            // Same as ClearSubItemMouseOn, for the pressed row.
            if (m_mouseDowmSubItem != null)
            {
                Invalidate(new Rectangle(m_mouseDowmSubItem.Bounds.X, m_mouseDowmSubItem.Bounds.Y - chatVScroll.Value, m_mouseDowmSubItem.Bounds.Width, m_mouseDowmSubItem.Bounds.Height));
                m_mouseDowmSubItem = null;
            }
        }
        //绘制标题项
        private void DrawListItem(Graphics g, PersonCardItem item, Rectangle rectItem)
        {
            // Normal item: a title truncated to 168 px at X 82, then the badge, then the follow
            // text right-aligned 82 px from the edge.
            if (item.ItemType == PersonCardItem.FriendCardItemType.Normal)
            {
                String textline = item.LeftTitle;
                SizeF sizeText = g.MeasureString(textline, ContentFont);
                // Finds the first prefix that no longer fits once "..." is appended and keeps one
                // character fewer. If "ABCDEFG..." is the first to exceed 168 px, "ABCDEF..." is
                // shown. If j = 1 already exceeds, only "..." remains. If every shorter prefix
                // fits, the loop ends and the full text is drawn.
                if (sizeText.Width > 168)
                {
                    for (int j = 1; j < textline.Length; j++)
                    {
                        string teststr = textline.Substring(0, j) + "...";
                        if (g.MeasureString(teststr, ContentFont).Width > 168)
                        {
                            textline = textline.Substring(0, j - 1) + "...";
                            break;
                        }
                    }
                }
                SolidBrush brush = new SolidBrush(ColorTitle);
                // Vertical centring uses the height of the untruncated text, which has the same
                // font and so the same line height.
                g.DrawString(textline, ContentFont, brush, rectItem.Location.X+82, rectItem.Location.Y + (item.ListItemHight - sizeText.Height) / 2);
                // The badge sits 6 px right of the 168-pixel title column, at the image's natural
                // size, centred vertically in the item.
                Rectangle dropRect = new Rectangle(rectItem.Location.X + 82 + 168 + 6, rectItem.Location.Y + (item.ListItemHight - m_BackColorRenZhengZhong.Height) / 2, m_BackColorRenZhengZhong.Width, m_BackColorRenZhengZhong.Height);
                g.DrawImage(m_BackColorRenZhengZhong, dropRect);
                Font badgeFont = new Font("微软雅黑", 10, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
                // The badge text uses a smaller 10-pixel font and is centred inside the badge
                // rectangle.
                sizeText = g.MeasureString(m_iRenZheng, badgeFont);
                PointF pt = new PointF(dropRect.Location.X + (dropRect.Width - sizeText.Width) / 2, dropRect.Location.Y + (dropRect.Height - sizeText.Height) / 2);
                brush.Color = Color.White;
                g.DrawString(m_iRenZheng, badgeFont, brush, pt);

                Color followColor = ColorTitle;
                // Only when Concerd equals this literal is it drawn in the accent colour and given
                // a live ClickRect. Any other value is drawn grey with an empty ClickRect, so it
                // gets neither the hand cursor nor a click.
                if (Concerd == "关注")
                {
                    followColor = NotConcerdForeColor;
                }
                sizeText = g.MeasureString(Concerd, ContentFont);
                brush.Color = followColor;
                // Right-aligned so the text ends 82 px before the item's right edge.
                pt = new PointF(rectItem.Location.X + rectItem.Width - sizeText.Width - 82, rectItem.Location.Y + (item.ListItemHight - sizeText.Height) / 2);
                g.DrawString(Concerd, ContentFont, brush, pt);
                item.ShouldDraw = true;
                if (Concerd == "关注")
                {
                    // The Graphics is translated by the scroll Value, so this rectangle is in
                    // content coordinates, matching m_ptMousePos in the mouse handlers.
                    item.ClickRect = new Rectangle((int)pt.X, (int)pt.Y, (int)sizeText.Width, (int)sizeText.Height);
                }
                else
                {
                    item.ClickRect = new Rectangle(0, 0, 0, 0);
                }
            }
            else if (item.ItemType == PersonCardItem.FriendCardItemType.PersonInfo)
            {
                // The PersonInfo title is drawn without truncation and only while the item is
                // visible.
                if (item.ShouldDraw)
                {
                    string BeiZhu = item.LeftTitle;
                    SizeF sizeText = g.MeasureString(BeiZhu, ContentFont);
                    SolidBrush brush = new SolidBrush(ColorTitle);
                    g.DrawString(BeiZhu, ContentFont, brush, rectItem.Location.X+82, rectItem.Location.Y + (item.ListItemHight - sizeText.Height) / 2);
                }
            }
            else if (item.ItemType == PersonCardItem.FriendCardItemType.ShowCompanyName)
            {
                // Drawn only in the two add-friend states, with a 12-pixel font indented 40 px.
                // Other states leave the row blank.
                if (m_CurrentShowState == ShowState.ShowCompanyAddFriend || m_CurrentShowState == ShowState.ShowPersonAddFirend)
                {
                    string text = item.LeftTitle;
                    Font companyFont = new Font("微软雅黑", 12, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
                    SolidBrush brush = new SolidBrush(ColorTitle);
                   
                    SizeF sizeTitle = g.MeasureString(text, companyFont);
                    PointF ptTitle = new PointF(rectItem.Location.X + 40,
                        rectItem.Location.Y + (item.ListItemHight - sizeTitle.Height) / 2);
                    g.DrawString(text, companyFont, brush, ptTitle);
                }
            }
            else if (item.ItemType == PersonCardItem.FriendCardItemType.RobotInfo)
            {
                // RobotInfo titles start at X 87 (7 + 80) and are never truncated.
                string title = item.LeftTitle;
                Font font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
                SolidBrush brush = new SolidBrush(ColorTitle);
                SizeF sizeTitle = g.MeasureString(title, font);
                PointF ptTitle = new PointF(rectItem.Location.X + 7 + 80, rectItem.Location.Y + (item.ListItemHight - sizeTitle.Height) / 2);
                g.DrawString(title, font, brush, ptTitle);
            }
        }
        //绘制子项
        private void DrawSubItem(System.Drawing.Graphics g, PersonCardSubItem subitem, ref System.Drawing.Rectangle rectItem)
        {
            // These three types share a label at X 82 and a right-aligned value truncated to 220
            // px. rectItem is passed by ref but only read; OnPaint moves it to the next row.
            if (subitem.SubItemType == PersonCardSubItem.SubItemContentType.Normal ||
                subitem.SubItemType == PersonCardSubItem.SubItemContentType.WebSite ||
                subitem.SubItemType == PersonCardSubItem.SubItemContentType.BeiZhu)
            {
                SolidBrush brush = new SolidBrush(Color.Black);
                SizeF sizeTitle = g.MeasureString(subitem.LeftTitle, ContentFont);
                g.DrawString(subitem.LeftTitle, ContentFont, brush,
                    rectItem.Location.X+82, rectItem.Location.Y +
                    (subitem.ListHeight - sizeTitle.Height) / 2);

                sizeTitle = g.MeasureString(subitem.TitleValue, ContentFont);
                string valueText = subitem.TitleValue;

                // Same truncation as the Normal title, with a 220-pixel limit. The string is cut
                // but TitleValue keeps the full text, which OpenUrl later sends.
                if (sizeTitle.Width > 220)
                {
                    for (int j = 1; j < subitem.TitleValue.Length; j++)
                    {
                        string teststr = subitem.TitleValue.Substring(0, j) + "...";
                        sizeTitle = g.MeasureString(teststr, ContentFont);
                        if (sizeTitle.Width > 220)
                        {
                            valueText = subitem.TitleValue.Substring(0, j - 1) + "...";
                            break;
                        }
                    }
                }
                // Re-measured so right alignment uses the width of the text actually drawn.
                sizeTitle = g.MeasureString(valueText, ContentFont);

                // WebSite values get the accent colour and a ClickRect that is as wide as the
                // drawn text and as tall as the row. It starts at the text's vertical offset.
                if (subitem.SubItemType == PersonCardSubItem.SubItemContentType.WebSite)
                {
                    brush.Color = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                    subitem.ClickRect = new Rectangle((int)(rectItem.Location.X + rectItem.Width - sizeTitle.Width - 82),
                        (int)(rectItem.Location.Y + (subitem.ListHeight - sizeTitle.Height) / 2), (int)sizeTitle.Width, subitem.ListHeight);
                }
                else
                {
                    brush.Color = Color.Black;
                }
                // While a note edit is open the BeiZhu value is not drawn; the label and the
                // button still are.
                if (subitem.SubItemType != PersonCardSubItem.SubItemContentType.BeiZhu || ShowNote)
                {
                    g.DrawString(valueText, ContentFont, brush,
                        rectItem.X + rectItem.Width - sizeTitle.Width - 82, rectItem.Location.Y + (subitem.ListHeight - sizeTitle.Height) / 2);
                }
                
                // The note button sits 6 px right of where values end (Width − 82), so it lies in
                // the right margin. Its ClickRect is the image rectangle, so the image must be
                // set.
                if (subitem.SubItemType == PersonCardSubItem.SubItemContentType.BeiZhu)
                {
                    if (!ModifyingNote)
                    {
                        subitem.ClickRect = new Rectangle(rectItem.Location.X + rectItem.Width - 82 + 6,
                            rectItem.Location.Y + (subitem.ListHeight - m_ImageXiuGai.Height) / 2, m_ImageXiuGai.Width, m_ImageXiuGai.Height);
                        g.DrawImage(m_ImageXiuGai,subitem.ClickRect);
                    }
                    else
                    {
                        // Pressed takes precedence over hover, then the normal finish image.
                        Image finish = m_ImageFinish1;
                        if (subitem.Equals(m_mouseDowmSubItem))
                        {
                            finish = m_ImageFinish3;
                        }
                        else if (subitem.Equals(m_mouseOnSubItem))
                        {
                            finish = m_ImageFinish2;
                        }
                        subitem.ClickRect = new Rectangle(rectItem.Location.X + rectItem.Width - 82 + 6,
                            rectItem.Location.Y + (subitem.ListHeight - finish.Height) / 2, finish.Width, finish.Height);
                        g.DrawImage(finish, subitem.ClickRect);
                    }
                }
            }
            else if (subitem.SubItemType == PersonCardSubItem.SubItemContentType.FriendInstruction)
            {
                // While the instruction edit is open nothing is drawn and ClickRect keeps its last
                // value. Bounds is still refreshed at the end of the method.
                if (!ModifyingAddFriendInstruction)
                {
                    // The box is inset 40 px on each side, so with Width 400 it spans X 40 to 360.
                    Rectangle rectfriend = new Rectangle(rectItem.Location.X + 40, rectItem.Location.Y, rectItem.Width - 80, subitem.ListHeight);
                    Color bkcolor = Color.FromArgb((Convert.ToInt32("ee", 16)), (Convert.ToInt32("ee", 16)), (Convert.ToInt32("ee", 16)));
                    // The background shade follows the press state first, then the hover state.
                    if (subitem.Equals(m_mouseDowmSubItem))
                    {
                        bkcolor = Color.FromArgb((Convert.ToInt32("e3", 16)), (Convert.ToInt32("e3", 16)), (Convert.ToInt32("e3", 16)));
                    }
                    else if (subitem.Equals(m_mouseOnSubItem))
                    {
                        bkcolor = Color.FromArgb((Convert.ToInt32("f7", 16)), (Convert.ToInt32("f7", 16)), (Convert.ToInt32("f7", 16)));
                    }

                    SolidBrush brush = new SolidBrush(bkcolor);
                    g.FillRectangle(brush, rectfriend);

                    // The whole box is the click target for this row.
                    subitem.ClickRect = rectfriend;


                    string showtext = subitem.LeftTitle;
                    SizeF sizeText = g.MeasureString(subitem.LeftTitle, ContentFont);
                    PointF ptText = new PointF(rectfriend.X + 13, rectfriend.Location.Y + (rectfriend.Height - sizeText.Height) / 2);
                    // 13 px of padding on each side leaves Width − 80 − 26 for text. Truncation
                    // uses the same prefix-plus-"..." search as the other rows.
                    if (sizeText.Width > rectfriend.Width - 26)
                    {
                        for (int j = 1; j < subitem.LeftTitle.Length; j++)
                        {
                            string teststr = subitem.LeftTitle.Substring(0, j) + "...";
                            sizeText = g.MeasureString(teststr, ContentFont);
                            if (sizeText.Width > rectfriend.Width - 26)
                            {
                                showtext = subitem.LeftTitle.Substring(0, j - 1) + "...";
                                ptText = new PointF(rectfriend.X + 13, rectfriend.Location.Y + (rectfriend.Height - sizeText.Height) / 2);
                                break;
                            }
                        }
                    }
                    brush.Color = Color.FromArgb((Convert.ToInt32("88", 16)), (Convert.ToInt32("88", 16)), (Convert.ToInt32("88", 16)));
                    g.DrawString(showtext, ContentFont, brush, ptText);
                }
            }
            else if (subitem.SubItemType == PersonCardSubItem.SubItemContentType.CompanyNameInstruction)
            {
                // The company box is always drawn when laid out. Its text budget reserves 13 px of
                // left padding and 40 px for the drop-down image, so with Width 400 the box is 320
                // wide and the text may use 267 px.
                Rectangle rectfriend = new Rectangle(rectItem.Location.X + 40, rectItem.Location.Y, rectItem.Width - 80, subitem.ListHeight);
                Color bkcolor = Color.FromArgb((Convert.ToInt32("ee", 16)), (Convert.ToInt32("ee", 16)), (Convert.ToInt32("ee", 16)));
                // Drop-down image and shade follow the same pressed, then hover, precedence.
                Image img = m_ImageDropDown1;
                if (subitem.Equals(m_mouseDowmSubItem))
                {
                    bkcolor = Color.FromArgb((Convert.ToInt32("e3", 16)), (Convert.ToInt32("e3", 16)), (Convert.ToInt32("e3", 16)));
                    img = m_ImageDropDown3;
                }
                else if (subitem.Equals(m_mouseOnSubItem))
                {
                    bkcolor = Color.FromArgb((Convert.ToInt32("f7", 16)), (Convert.ToInt32("f7", 16)), (Convert.ToInt32("f7", 16)));
                    img = m_ImageDropDown2;
                }

                SolidBrush brush = new SolidBrush(bkcolor);
                g.FillRectangle(brush, rectfriend);

                
                string showtext = subitem.LeftTitle;
                SizeF sizeText = g.MeasureString(subitem.LeftTitle, ContentFont);
                PointF ptText = new PointF(rectfriend.X + 13, rectfriend.Location.Y + (rectfriend.Height - sizeText.Height) / 2);
                if (sizeText.Width > rectfriend.Width - 13-40)
                {
                    for (int j = 1; j < subitem.LeftTitle.Length; j++)
                    {
                        string teststr = subitem.LeftTitle.Substring(0, j) + "...";
                        sizeText = g.MeasureString(teststr, ContentFont);
                        if (sizeText.Width > rectfriend.Width - 13-40)
                        {
                            showtext = subitem.LeftTitle.Substring(0, j - 1) + "...";
                            ptText = new PointF(rectfriend.X + 13, rectfriend.Location.Y + (rectfriend.Height - sizeText.Height) / 2);
                            break;
                        }
                    }
                }
                brush.Color = Color.FromArgb((Convert.ToInt32("88", 16)), (Convert.ToInt32("88", 16)), (Convert.ToInt32("88", 16)));
                g.DrawString(showtext, ContentFont, brush, ptText);


                // The arrow image is placed flush with the box's right edge, top-aligned, at its
                // natural size.
                rectfriend = new Rectangle(rectfriend.Location.X + rectfriend.Width - img.Width,
                    rectfriend.Location.Y, img.Width, img.Height);
                g.DrawImage(img, rectfriend);
            }
            else if (subitem.SubItemType == PersonCardSubItem.SubItemContentType.SplitLine)
            {
                // The separator is stretched to the full row width and squeezed to 1 pixel
                // whatever the image's own height.
                Rectangle rect = new Rectangle(rectItem.Location.X, rectItem.Location.Y, rectItem.Width, 1);
                Image img = m_ImageSplitLine;
                g.DrawImage(img, rect);
            }
            else if (subitem.SubItemType == PersonCardSubItem.SubItemContentType.Title)
            {
                // Section titles use a 12-pixel font indented 40 px, centred in the row height.
                Font font = new Font("微软雅黑", 12, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
                SolidBrush brush = new SolidBrush(ColorTitle);

                SizeF sizeTitle = g.MeasureString(subitem.LeftTitle, font);
                PointF ptTitle = new PointF(rectItem.Location.X + 40,
                    rectItem.Location.Y + (subitem.ListHeight - sizeTitle.Height) / 2);
                g.DrawString(subitem.LeftTitle, font, brush, ptTitle);
            }else if (subitem.SubItemType == PersonCardSubItem.SubItemContentType.RobotIntroduce)
            {
                // Empty intros draw nothing, but Bounds is still written below.
                if (!string.IsNullOrEmpty(subitem.LeftTitle))
                {
                    // The line width budget is Width − 174, so 226 px at Width 400. The lines
                    // drawn come from SubContent after GetSubString is called with that budget and
                    // font.
                    int maxItemWidth = Width - 174;
                    Font font = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
                    subitem.GetSubString(g, maxItemWidth, font);
                    SolidBrush brush = new SolidBrush(Color.Black);
                    Point pt = new Point(87, 0);
                    for (int i = 0; i < subitem.SubContent.Length; i++)
                    {
                        pt = new Point(7 + 80, 22 + i * 22);
                        if (!string.IsNullOrEmpty(subitem.SubContent[i]))
                        {
                            g.DrawString(subitem.SubContent[i], font, brush, pt);
                        }
                    }
                }
            }
            // Bounds is written for every type after drawing, in content coordinates. A row that
            // OnPaint skips keeps whatever Bounds it had before.
            subitem.Bounds = new Rectangle(rectItem.Location, rectItem.Size);
        }
        /// <summary>
        /// 绘制底板
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // Any exception, for example from an image that was never set, ends this paint
            // silently. base.OnPaint still runs afterwards.
            try
            {
                Graphics g = e.Graphics;
                // Shifting by −Value lets every layout rectangle stay in content coordinates while
                // the view scrolls.
                g.TranslateTransform(0, -chatVScroll.Value );
                if (items != null && items.Count > 0)
                {
                    // rectItem tracks the current item, starting at the first item's topmargin
                    // with a fixed 22-pixel height. rectTem tracks the current sub-item row.
                    Rectangle rectItem = new Rectangle(0, items[0].topmargin,
                        Width, 22);

                    Rectangle rectTem = new Rectangle(0, items[0].topmargin,
                        Width,22);

                    for (int i = 0; i < items.Count; i++)
                    {
                        // Called for every item, hidden ones included. The hidden kinds check
                        // ShouldDraw or the show state themselves and draw nothing.
                        DrawListItem(g, items[i], rectItem);
                       
                        // Sub-item rows are laid out only for visible items that have sub-items.
                        // The first row starts below the item's title row plus its own Topmargin.
                        if (items[i].ShouldDraw && items[i].SubItems.Count > 0)
                        {
                            rectTem.Y = rectItem.Bottom + items[i].SubItems[0].Topmargin;
                            rectTem.Height = items[i].SubItems[0].ListHeight;
                            for (int j = 0; j < items[i].SubItems.Count; j++)
                            {
                                bool NeedDraw = true;
                                // In the add-friend states only sub-items 0–3 of PersonInfo and
                                // Normal items are drawn. Later rows do not advance the layout and
                                // keep their old Bounds.
                                if (items[i].ItemType == PersonCardItem.FriendCardItemType.PersonInfo || items[i].ItemType == PersonCardItem.FriendCardItemType.Normal)
                                {
                                    if (CurrentShowState == ShowState.ShowCompanyAddFriend || CurrentShowState == ShowState.ShowPersonAddFirend)
                                    {
                                        if (j >= 4)
                                        {
                                            NeedDraw = false;
                                        }
                                    }
                                }
                                if (NeedDraw)
                                {
                                    DrawSubItem(g, items[i].SubItems[j], ref rectTem);
                                    // The next row starts at this row's bottom plus the next
                                    // sub-item's Topmargin, and takes the next sub-item's height.
                                    rectTem.Y = rectTem.Bottom;
                                    if (j + 1 < items[i].SubItems.Count)
                                    {
                                        rectTem.Y += items[i].SubItems[j + 1].Topmargin;
                                        rectTem.Height = items[i].SubItems[j + 1].ListHeight;
                                    }
                                }
                            }
                            // This equals rectTem.Top − rectItem.Top. Example: item top 10, title
                            // 22, two rows with Topmargin 5 and height 30. Rows sit at 37–67 and
                            // 72–102, rectTem ends at Y 102 with height 30, so the height is 132 −
                            // 10 − 30 = 92 and Bounds spans 10–102.
                            rectItem.Height = rectTem.Bottom - rectItem.Top - rectTem.Height;
                            // Bounds covers the title and its drawn rows and is what the mouse
                            // handlers test first.
                            items[i].Bounds = new Rectangle(rectItem.Location, rectItem.Size);
                        }
                        // Runs once. It finds the next item with ShouldDraw set and places
                        // rectItem there. If none is left, rectItem stays on the current item so
                        // its bottom can become VirtualHeight.
                        while (true)
                        {
                            int j = i + 1;
                            if (j < items.Count)
                            {
                                for (; j < items.Count && items[j].ShouldDraw == false; j++)
                                {
                                }
                                if (j >= items.Count)
                                {
                                    break;
                                }
                                // The next item is placed from rectTem, the last sub-item row laid
                                // out so far, plus its own topmargin, and takes its ListItemHight.
                                rectItem.Y = rectTem.Top + items[j].topmargin;
                                rectItem.Height = items[j].ListItemHight;
                                break;
                            }
                            break;
                        }
                    }


                    // The scroll bar is drawn in client coordinates, so the translation is removed
                    // first.
                    g.ResetTransform();
                    if (items != null && items.Count > 0)
                    {
                        // The total content height is the bottom of the last rectangle laid out,
                        // which sets the scroll range.
                        chatVScroll.VirtualHeight = rectItem.Bottom ;
                    }
                    // The scroll bar is redrawn only when it reports ShouldBeDraw. With an empty
                    // collection neither it nor VirtualHeight is touched.
                    if (chatVScroll.ShouldBeDraw)
                    {
                        chatVScroll.ReDrawScroll(g);
                    }
                }
            }
            catch
            { }
            base.OnPaint(e);
        }
        //===============================鼠标经过
        protected override void OnMouseMove(MouseEventArgs e)
        {
            try
            {
                // Stored in content coordinates. OnMouseUp hit-tests with this last move position
                // rather than the release point.
                m_ptMousePos = e.Location;
                m_ptMousePos.Y += chatVScroll.Value;
                // During a slider drag an open edit is reported once per move as VSCrollMove. Only
                // ModifyingAddFriendInstruction is cleared, so with a note edit open the event
                // repeats on every move.
                if (chatVScroll.IsMouseDown) //如果鼠标按下状态为真，代滚动条鼠标按下不为空
                {
                    if (ModifyingAddFriendInstruction || ModifyingNote)
                    {
                        ModifyingAddFriendInstruction = false;
                        ShowNote = true;
                        if (ClickItem != null)
                        {
                            ClickItem(this, new PersonCardClickArgs(PersonCardClickType.VSCrollMove, new PointF(0, 0)));
                        }
                    }
                    // The slider follows the client Y, not the content Y.
                    chatVScroll.MoveSliderFromLocation(e.Y);//获取鼠标滚动当前坐标Y轴
                    return;
                }
                else //如果鼠标没有按下且绘制滚动条不为空
                {
                    if (chatVScroll.ShouldBeDraw)
                    {
                        // Over the scroll bar, sub-item hover is dropped and only the slider hover
                        // flag may be set.
                        if (chatVScroll.Bounds.Contains(m_ptMousePos))//如果鼠标在滚动条范围
                        {
                            ClearSubItemMouseOn();//清除MouseOn
                            if (chatVScroll.SliderBounds.Contains(m_ptMousePos))//如果鼠标在滚动条滑块范围内
                            {
                                chatVScroll.IsMouseOnSlider = true;
                            }
                            return;
                        }
                        else//如果鼠标不在滚动条范围
                        {
                            chatVScroll.ClearAllMouseOn();//鼠标是否有绘制，是否进去，是否按下设置为false
                        }
                    }
                    // Items are tested top to bottom. Only the one containing the pointer can set
                    // hover or the cursor.
                    for (int i = 0; i < items.Count; i++)
                    {
                        if (items[i].Bounds.Contains(m_ptMousePos))
                        {
                            // Hand cursor over the follow text, whose ClickRect is empty once it
                            // no longer matches the literal.
                            if (items[i].ItemType == PersonCardItem.FriendCardItemType.Normal)
                            {
                                if (items[i].ClickRect.Contains(m_ptMousePos))
                                {
                                    this.Cursor = Cursors.Hand;
                                    return;
                                }
                            }
                            

                            for (int j = 0; j < items[i].SubItems.Count; j++)
                            {
                                if (items[i].SubItems[j].Bounds.Contains(m_ptMousePos))
                                {
                                    // Box rows get a hover highlight. Moving onto a row other than
                                    // the pressed one also clears the press.
                                    if (items[i].SubItems[j].SubItemType == PersonCardSubItem.SubItemContentType.CompanyNameInstruction
                                        || items[i].SubItems[j].SubItemType == PersonCardSubItem.SubItemContentType.FriendInstruction)
                                    {
                                        ClearSubItemMouseOn();
                                        if (!items[i].SubItems[j].Equals(m_mouseDowmSubItem))
                                        {
                                            ClearSubItemMouseDown();
                                        }
                                        m_mouseOnSubItem = items[i].SubItems[j];
                                        Invalidate(new Rectangle(m_mouseOnSubItem.Bounds.X, m_mouseOnSubItem.Bounds.Y - chatVScroll.Value, m_mouseOnSubItem.Bounds.Width, m_mouseOnSubItem.Bounds.Height));
                                        return;
                                    }
                                    else if (items[i].SubItems[j].SubItemType == PersonCardSubItem.SubItemContentType.BeiZhu)
                                    {
                                       // For the note row, only the button reacts. Hover is
                                       // tracked only while editing, because the hover image
                                       // exists only for the finish button.
                                       if (items[i].SubItems[j].ClickRect.Contains(m_ptMousePos))
                                        {
                                           

                                            if (ModifyingNote)
                                            {
                                                if (!items[i].SubItems[j].Equals(m_mouseDowmSubItem))
                                                {
                                                    ClearSubItemMouseDown();
                                                }
                                                m_mouseOnSubItem = items[i].SubItems[j];
                                                Invalidate(new Rectangle(m_mouseOnSubItem.Bounds.X, m_mouseOnSubItem.Bounds.Y - chatVScroll.Value, m_mouseOnSubItem.Bounds.Width, m_mouseOnSubItem.Bounds.Height));
                                            }
                                            this.Cursor = Cursors.Hand;
                                            return;
                                           
                                        }
                                    }
                                    else if (items[i].SubItems[j].SubItemType == PersonCardSubItem.SubItemContentType.WebSite)
                                    {
                                        if (items[i].SubItems[j].ClickRect.Contains(m_ptMousePos))
                                        {
                                            this.Cursor = Cursors.Hand;
                                            return;
                                        }
                                    }

                                }
                            }
                            // Inside an item but over nothing interactive, so hover and press are
                            // cleared.
                            ClearSubItemMouseOn();
                            ClearSubItemMouseDown();
                        }
                    }

                    // Reached whenever no interactive part was found. The arrow cursor undoes any
                    // earlier hand cursor.
                    ClearSubItemMouseOn();
                    ClearSubItemMouseDown();
                    this.Cursor = Cursors.Arrow;
                }
            }
            catch
            { }
            // The early returns above skip this call, so MouseMove subscribers only see moves that
            // fall through.
            base.OnMouseMove(e);
        }


        //===============================鼠标按下
        protected override void OnMouseDown(MouseEventArgs e)
        {
            try
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    // Kept in content coordinates. OnMouseUp requires the press and the last move
                    // to fall in the same sub-item.
                    m_ptMouseDownPos = e.Location;
                    m_ptMouseDownPos.Y += chatVScroll.Value;

                    // Focus is taken so that wheel events reach this control.
                    this.Focus();
                    Rectangle rectSlider = chatVScroll.SliderBounds;
                    // The slider test uses the client position, since slider bounds are not
                    // scrolled.
                    if (rectSlider.Contains(e.Location))//如果矩形滑块包含鼠标坐标
                    {
                        chatVScroll.IsMouseDown = true;//允许滑块移动（左键滑动）
                        chatVScroll.MouseDownY = e.Y;//记录鼠标坐标Y值
                        chatVScroll.IsMouseOnSlider = true;//鼠标在滑块上
                        this.Invalidate();//调用绘制
                        return;
                    }
                    else
                    {
                        //清除MouseDowm
                        ClearSubItemMouseDown();
                        // The first sub-item whose bounds contain the press point becomes pressed.
                        // Only box rows repaint immediately to show their pressed shade.
                        foreach (PersonCardItem iitem in items)
                        {
                            Rectangle rectitem = iitem.Bounds;
                            if (rectitem.Contains(m_ptMouseDownPos))
                            {
                                foreach (PersonCardSubItem sub in iitem.SubItems)
                                {
                                    rectitem = sub.Bounds;
                                    if (rectitem.Contains(m_ptMouseDownPos))
                                    {
                                        m_mouseDowmSubItem = sub;
                                        if (sub.SubItemType == PersonCardSubItem.SubItemContentType.CompanyNameInstruction ||
                                            sub.SubItemType == PersonCardSubItem.SubItemContentType.FriendInstruction)
                                        {
                                            this.Invalidate(new Rectangle(m_mouseDowmSubItem.Bounds.X,
                                                                          m_mouseDowmSubItem.Bounds.Y - chatVScroll.Value,
                                                                          m_mouseDowmSubItem.Bounds.Width,
                                                                          m_mouseDowmSubItem.Bounds.Height));
                                        }
                                        return;
                                    }
                                }
                            }

                        }
                    }
                }
                // Reached for non-left buttons or a left press that hit no sub-item.
                this.Focus();
            }
            catch
            { }
            base.OnMouseDown(e);
        }
        //===============================鼠标弹起
        protected override void OnMouseUp(MouseEventArgs e)
        {
            try
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    // Any left release ends a slider drag, wherever it happens.
                    chatVScroll.IsMouseDown = false;//不允许滑块移动（左键滑动）
                }
                Rectangle rectcontrol = chatVScroll.SliderBounds;//获取滚动条滑块矩形
                // A release over the slider does nothing more, and base.OnMouseUp is skipped.
                if (rectcontrol.Contains(e.Location))//如果滑块矩形包含鼠标弹起坐标
                {
                    return;//返回  
                }
                //清除MouseDowm
                ClearSubItemMouseDown();
                for (int i = 0; i < items.Count; i++)//列表栏项目
                {
                    // Hit-testing uses the last move position m_ptMousePos. Only the first item
                    // containing it is handled, because of the break at the end.
                    if (items[i].Bounds.Contains(m_ptMousePos))//如果项目区矩坐落在鼠标移动坐标范围内
                    {
                        PersonCardClickArgs arg = null;
                        if (items[i].ItemType == PersonCardItem.FriendCardItemType.Normal)//关注或者已关注
                        {
                            // Clicking the follow text replaces Concerd with a different literal.
                            // The next paint then greys it and empties ClickRect, so it reacts to
                            // one click only. The 50-pixel margin around the old rectangle covers
                            // the text's change of width.
                            if (items[i].ClickRect.Contains(m_ptMousePos))//如果点击矩形向量包含鼠标移动坐标
                            {
                                this.Concerd = "已关注";
                                Invalidate(new Rectangle(items[i].ClickRect.X - 50, items[i].ClickRect.Y - chatVScroll.Value - 50,
                                                                items[i].ClickRect.Width + 100, items[i].ClickRect.Height + 100));
                                arg = new PersonCardClickArgs(PersonCardClickType.ClickConcerd,
                                                                new PointF(0, 0));
                                if (ClickItem != null)
                                {
                                    ClickItem(this, arg);
                                    // Without a ClickItem subscriber the text still changes, and
                                    // handling falls through to the sub-item checks.
                                    return;
                                }
                            }
                        }


                        for (int j = 0; j < items[i].SubItems.Count; j++)
                        {
                            if (items[i].SubItems[j].Bounds.Contains(m_ptMousePos))
                            {
                                // A click counts only when the press and the last move both lie in
                                // the same sub-item.
                                if (items[i].SubItems[j].Bounds.Contains(m_ptMouseDownPos))
                                {
                                    // ShowPos is the row's top-left in client coordinates, so the
                                    // receiver gets where the row currently appears on screen.
                                    PointF ShowPos = new PointF(items[i].SubItems[j].Bounds.X, items[i].SubItems[j].Bounds.Y - chatVScroll.Value);
                                    switch (items[i].SubItems[j].SubItemType)
                                    {
                                        case PersonCardSubItem.SubItemContentType.Normal:
                                            break;
                                        case PersonCardSubItem.SubItemContentType.SplitLine:
                                            break;
                                        case PersonCardSubItem.SubItemContentType.BeiZhu:
                                            if (items[i].SubItems[j].ClickRect.Contains(m_ptMousePos))
                                            {
                                               

                                                // Each click on the note button toggles the edit.
                                                // The first sends ModifyNote and hides the value;
                                                // the second sends ModifyFinsh and shows it again.
                                                // The toggle happens even with no ClickItem
                                                // subscriber.
                                                bool PreStatus = ModifyingNote;

                                                ModifyingNote = !ModifyingNote;
                                                PersonCardClickType type=PersonCardClickType.ModifyNote;

                                                if (PreStatus)
                                                {
                                                    type = PersonCardClickType.ModifyFinsh;
                                                    ShowNote = true;
                                                }
                                                else
                                                {
                                                    ShowNote = false;
                                                }
                                                Invalidate(new Rectangle(items[i].SubItems[j].Bounds.X, items[i].SubItems[j].Bounds.Y - chatVScroll.Value, items[i].SubItems[j].Bounds.Width, items[i].SubItems[j].Bounds.Height));

                                                arg = new PersonCardClickArgs(type,
                                                                                ShowPos);
                                            }
                                            break;
                                        case PersonCardSubItem.SubItemContentType.WebSite:
                                            // OpenUrl carries the full TitleValue, not the
                                            // truncated text that was drawn.
                                            if (items[i].SubItems[j].ClickRect.Contains(m_ptMousePos))
                                            {
                                                arg = new PersonCardClickArgs(PersonCardClickType.OpenUrl,
                                                                                ShowPos);
                                                arg.url = items[i].SubItems[j].TitleValue;
                                            }
                                            break;
                                        // Anywhere in the company row counts; there is no separate
                                        // ClickRect test.
                                        case PersonCardSubItem.SubItemContentType.CompanyNameInstruction:
                                            {
                                                arg = new PersonCardClickArgs(PersonCardClickType.SelectCompany,
                                                                                ShowPos);
                                                break;
                                            }
                                        // Hides the instruction box until a scroll clears the
                                        // flag, and repaints the row so it disappears now.
                                        case PersonCardSubItem.SubItemContentType.FriendInstruction:
                                            {
                                                arg = new PersonCardClickArgs(PersonCardClickType.AddFriendInstruction,
                                                                                ShowPos);
                                                ModifyingAddFriendInstruction = true;
                                                Invalidate(new Rectangle(items[i].SubItems[j].Bounds.X, items[i].SubItems[j].Bounds.Y - chatVScroll.Value, items[i].SubItems[j].Bounds.Width, items[i].SubItems[j].Bounds.Height));
                                                break;
                                            }
                                        case PersonCardSubItem.SubItemContentType.Title:
                                            break;
                                    }
                                    // Rows that built no argument, such as Normal, SplitLine and
                                    // Title, raise nothing. Nor does a click outside a row's
                                    // ClickRect.
                                    if (arg != null && ClickItem != null)
                                    {
                                        ClickItem(this, arg);
                                        return;
                                    }
                                }
                            }
                        }
                        break;
                    }
                }
            }
            catch
            { }
            base.OnMouseUp(e);
        }
        //===============================鼠标离开
        protected override void OnMouseLeave(EventArgs e)
        {
            // Leaving the control drops every hover and press state, on the rows and on the scroll
            // bar, then repaints the whole control.
            chatVScroll.MouseEnter = false;
            ClearSubItemMouseOn();
            ClearSubItemMouseDown();
            chatVScroll.ClearAllMouseOn();
            Invalidate();
            base.OnMouseLeave(e);
        }

        //===============================鼠标滚动
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            ClearSubItemMouseDown();
            ClearSubItemMouseOn();
            int step = Convert.ToInt32(chatVScroll.VirtualHeight / 8);//计算ListBox控件虚拟高度除以8后的值
            // The scroll step scales with the control's height: a Delta of 120 on a 300-pixel
            // control gives |120 × 300 / 360| = 100 px. The sign of Delta then chooses the
            // direction.
            step = Math.Abs((int)(e.Delta * 1.0 * Height / 360));
            if (e.Delta > 0) //滚动上翻
            {
                chatVScroll.Value -= step;
            }
            if (e.Delta < 0) //滚动下翻
            {
                chatVScroll.Value += step;
            }
            // As with a slider drag, an open edit is reported as VSCrollMove and only the
            // instruction edit flag is cleared.
            if (ModifyingNote || ModifyingAddFriendInstruction)
            {
                ModifyingAddFriendInstruction = false;
                ShowNote = true;
                if (ClickItem != null)
                {
                    ClickItem(this, new PersonCardClickArgs(PersonCardClickType.VSCrollMove, new PointF(0, 0)));
                }
            }
            Invalidate();
            base.OnMouseWheel(e);
        }
        //===============================鼠标进入
        protected override void OnMouseEnter(EventArgs e)
        {
            // The scroll bar is told the pointer is inside, and the control is repainted so it can
            // show that.
            chatVScroll.MouseEnter = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        /// <summary>
        /// Disposes the designer container, then lets Control release its handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only creates the designer container; all other setup is in the constructors.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        
        #region override
        /// <summary>
        /// Payload of ClickItem. url is set only for OpenUrl and stays empty otherwise. ShowPos is
        /// (0, 0) for ClickConcerd and VSCrollMove.
        /// </summary>
        public class PersonCardClickArgs : EventArgs
        {
            public PointF ShowPos;
            public PersonCardClickType clicktype;
            public string url="";
            public PersonCardClickArgs(PersonCardClickType clicktype1, PointF ShowPos1)
            {
                clicktype = clicktype1;
                ShowPos = ShowPos1;
            }
        }
        //===============================点击控件类型
        public enum PersonCardClickType
        {
            ClickConcerd,ModifyNote,OpenUrl,AddFriendInstruction,SelectCompany,None,ModifyFinsh,VSCrollMove
        }
        //===============================显示类型
        public enum ShowState
        {
            /// <summary>
            /// The two AddFriend states make AddFriendInfo and ShowCompanyName items visible and
            /// limit PersonInfo and Normal items to four sub-items. ShowCompanyAddFriend also hides
            /// PersonInfo.
            /// </summary>
            ShowCompanyAndPerson, ShowCompanyAddFriend,
            ShowPersonInfo, ShowPersonAddFirend
        }
        //===============================点击委托
        public delegate void ClickEventHandler(object sender, PersonCardClickArgs e);

        /// <summary>
        /// Array-backed list that skips duplicates on Add and AddRange. Add, AddRange and Insert
        /// set each item's OwnerPersonCard; those and Remove, RemoveAt and Clear invalidate the
        /// owning card.
        /// </summary>
        public class PersonCardListItemCollection : IList
        {
            /// <summary>
            /// Number of live entries. Slots from count up to the array length are never read.
            /// </summary>
            private int count;
            private PersonCardItem[] m_arrItem;
            private PersonCard owner;
            #region Ilist member
            public int Count
            {
                get
                {
                    return count;
                }
            }
            public PersonCardListItemCollection(PersonCard owner)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The first allocation holds max(n, 4). Later growth takes max(count + n, twice the
            /// length). With length 4 and count 4, Add grows to 8, while AddRange of 10 grows to
            /// 14.
            /// </summary>
            private void EnsureSpace(int elements)
            {
                if (m_arrItem == null)
                {
                    m_arrItem = new PersonCardItem[System.Math.Max(elements, 4)];
                }
                else if (count + elements > m_arrItem.Length)
                {
                    PersonCardItem[] newList = new PersonCardItem[System.Math.Max(count + elements, m_arrItem.Length * 2)];
                    m_arrItem.CopyTo(newList, 0);
                    m_arrItem = newList;
                }
            }
            /// <summary>
            /// Searches only the live slots, using each element's Equals. Returns −1 before
            /// anything has been added.
            /// </summary>
            public int IndexOf(PersonCardItem item)
            {
                if (m_arrItem == null) { return -1; }
                return System.Array.IndexOf(m_arrItem, item, 0, count);
            }
            /// <summary>
            /// A duplicate is ignored without error, though space may still have been reserved for
            /// it.
            /// </summary>
            public void Add(PersonCardItem item)
            {
                if (item == null) { throw new ArgumentNullException("Item cannot be null"); }
                EnsureSpace(1);
                if (-1 == IndexOf(item))
                {
                    item.OwnerPersonCard = owner; m_arrItem[count++] = item; owner.Invalidate();
                }
            }
            /// <summary>
            /// Space for the whole array is reserved up front. A null element throws after the
            /// earlier ones were added, and the finally block still repaints. Repeats within the
            /// array are skipped, because IndexOf sees items added earlier in the loop.
            /// </summary>
            public void AddRange(PersonCardItem[] items)
            {
                if (items == null) { throw new ArgumentNullException("Items cannot be null"); }
                EnsureSpace(items.Length);
                try
                {
                    foreach (PersonCardItem item in items)
                    {
                        if (item == null) { throw new ArgumentNullException("Item cannot be null"); }
                        if (-1 == IndexOf(item)) { item.OwnerPersonCard = owner; m_arrItem[count++] = item; }
                    }
                }
                finally
                {
                    owner.Invalidate();
                }
            }
            /// <summary>
            /// Removing an item that is not present does nothing.
            /// </summary>
            public void Remove(PersonCardItem item)
            {
                int index = IndexOf(item);
                if (-1 != index) RemoveAt(index);
            }
            /// <summary>
            /// count is lowered first, so the loop shifts entries index+1 … count left by one. The
            /// old last slot is left as is, beyond count.
            /// </summary>
            public void RemoveAt(int index)
            {
                if (index < 0 || index >= count) { throw new IndexOutOfRangeException("Index was outside the bounds of the array"); }
                count--;
                for (int i = index, c = count; i < c; i++)
                    m_arrItem[i] = m_arrItem[i + 1];
                owner.Invalidate();
            }
            /// <summary>
            /// Drops the array entirely, so the next add allocates a fresh one of at least 4 slots.
            /// </summary>
            public void Clear()
            {
                count = 0; m_arrItem = null; owner.Invalidate();
            }
            /// <summary>
            /// The index must name an existing entry, so Insert throws on an empty collection and
            /// cannot append; Add covers those cases. Unlike Add, it does not check for duplicates.
            /// </summary>
            public void Insert(int index, PersonCardItem item)
            {
                if (index < 0 || index >= count) { throw new IndexOutOfRangeException("Index was outside the bounds of the array"); }
                if (item == null) { throw new ArgumentNullException("Item cannot be null"); }
                EnsureSpace(1);
                // Entries from index to the end move right by one, starting from the end so
                // nothing is overwritten.
                for (int i = count; i > index; i--)
                    m_arrItem[i] = m_arrItem[i - 1];
                item.OwnerPersonCard = owner;
                m_arrItem[index] = item;
                count++;
                owner.Invalidate();
            }
            public bool Contains(PersonCardItem item)
            {
                return (IndexOf(item) == -1) ? false : true;
            }
            public void CopyTo(System.Array array, int index)
            {
                if (array == null) { throw new ArgumentNullException("array cannot be null"); }
                if (m_arrItem != null) Array.Copy(m_arrItem, 0, array, index, count);
            }
            /// <summary>
            /// The setter only replaces the slot. It does not check for duplicates, set
            /// OwnerPersonCard or repaint.
            /// </summary>
            public PersonCardItem this[int index]
            {
                get
                {
                    if (index < 0 || index >= count) { throw new IndexOutOfRangeException("Index was outside the bounds of the array"); }
                    return m_arrItem[index];
                }
                set
                {
                    if (index < 0 || index >= count) { throw new IndexOutOfRangeException("Index was outside the bounds of the array"); }
                    m_arrItem[index] = value;
                }
            }
            #endregion
            #region IList Explicit
            /// <summary>
            /// Returns the item's position, which is the existing position when the item was
            /// already present and so not added again.
            /// </summary>
            int System.Collections.IList.Add(object value)
            {
                if (!(value is PersonCardItem)) { throw new ArgumentException("Value cannot convert to ListItem"); }
                Add((PersonCardItem)value);
                return IndexOf((PersonCardItem)value);
            }
            void System.Collections.IList.Clear()
            {
                Clear();
            }
            bool System.Collections.IList.Contains(object value)
            {
                if (!(value is PersonCardItem)) { throw new ArgumentException("Value cannot convert to ListItem"); }
                return Contains((PersonCardItem)value);
            }
            int System.Collections.IList.IndexOf(object value)
            {
                if (!(value is PersonCardItem)) { throw new ArgumentException("Value cannot convert to ListItem"); }
                return IndexOf((PersonCardItem)value);
            }
            void System.Collections.IList.Insert(int index, object value)
            {
                if (!(value is PersonCardItem)) { throw new ArgumentException("Value cannot convert to ListItem"); }
                Insert(index, (PersonCardItem)value);
            }
            bool System.Collections.IList.IsFixedSize
            {
                get { return false; }
            }
            bool System.Collections.IList.IsReadOnly
            {
                get { return false; }
            }
            void System.Collections.IList.Remove(object value)
            {
                if (!(value is PersonCardItem)) { throw new ArgumentException("Value cannot convert to ListItem"); }
                Remove((PersonCardItem)value);
            }
            void System.Collections.IList.RemoveAt(int index)
            {
                RemoveAt(index);
            }
            object System.Collections.IList.this[int index]
            {
                get { return this[index]; }
                set
                {
                    if (!(value is PersonCardItem)) { throw new ArgumentException("Value cannot convert to ListItem"); }
                    this[index] = (PersonCardItem)value;
                }
            }
            void System.Collections.ICollection.CopyTo(System.Array array, int index)
            {
                CopyTo(array, index);
            }
            int System.Collections.ICollection.Count
            {
                get { return count; }
            }
            bool System.Collections.ICollection.IsSynchronized
            {
                get { return true; }
            }
            object System.Collections.ICollection.SyncRoot
            {
                get { return this; }
            }
            /// <summary>
            /// Yields the live array slot by slot. Changes made during enumeration are not
            /// detected.
            /// </summary>
            IEnumerator System.Collections.IEnumerable.GetEnumerator()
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
