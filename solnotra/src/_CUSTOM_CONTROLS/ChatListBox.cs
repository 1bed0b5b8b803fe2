using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using _CUSTOM_CONTROLS._ChatListBox;
using ChatListVScroll = _CustomChatPanel.ChatListVScroll;

namespace _CUSTOM_CONTROLS
{
    /// <summary>
    /// 自绘列表：标题行、普通行（头像+文字+副文字）、选择行（右侧勾选图）、会话行（最后一条
    /// 消息、时间、未读）；项可带子项，展开后画在项下面。点击项或子项时发出 ClickImage，
    /// 滚动到底时发出 ClickVScroll，每次点击还发出 ClickChatListbox。
    /// 项与参数类型在命名空间 _CUSTOM_CONTROLS._ChatListBox 中。
    /// </summary>
    public class ChatListBox : Control
    {
        public delegate void ClickEventHandler(object sender, ClickItemEventArgs e);
        public delegate void ClickVScrollHandler(object sender, ClickItemEventArgs e);
        public delegate void ClickEmptytHandler(object sender, solnotra.About.ClickMoreItemEventArgs e);

        /// <summary>
        /// 点击项或子项。
        /// </summary>
        public event ClickEventHandler ClickImage;
        /// <summary>
        /// 滚动到底（可加载更多）。
        /// </summary>
        public event ClickVScrollHandler ClickVScroll;
        /// <summary>
        /// 列表上的每次点击（ClickMoreType.MouseClick），窗体借此收起滑出的面板。
        /// </summary>
        public event ClickEmptytHandler ClickChatListbox;

        private ChatListItemCollection items;
        private ChatListVScroll chatVScroll;
        private ChatListItem m_mouseOnItem;
        private ChatListSubItem m_mouseOnSubItem;
        private ChatListItem m_selectItem;
        private ChatListSubItem m_selectSubItem;
        private ChatListItem m_pressItem;
        private ChatListItem m_iconHoverItem;
        private bool vScrollEnabled = true;

        private int labelHeight = 28;
        private int itemHeight = 54;
        private int subItemHeight = 40;
        private int headSize = 38;
        private int margin = 10;

        public Color ItemColor = Color.White;
        public Color ItemMouseOnColor = Color.FromArgb(0xf0, 0xf0, 0xf0);
        public Color ItemSelectColor = Color.FromArgb(0xe2, 0xe2, 0xe2);
        public Color ItemMouseDownColor = Color.FromArgb(0xd8, 0xd8, 0xd8);
        public Color ColorLineetter = Color.FromArgb(140, 140, 140);
        public Color ColorLetterFore = Color.FromArgb(140, 140, 140);
        public Color ColorSubText = Color.Gray;

        /// <summary>
        /// 鼠标进入时是否取得焦点（以便滚轮滚动）。
        /// </summary>
        public bool EnterFocus = false;
        /// <summary>
        /// 鼠标离开时是否清除悬停效果。
        /// </summary>
        public bool LeaveEnabled = true;
        /// <summary>
        /// 按下时是否画按下颜色。
        /// </summary>
        public bool EnablePressDown = false;

        public Image ImageSpecial { get; set; }
        public Image ImageDepartment { get; set; }
        public Image ImageNotDisturb { get; set; }
        public Image ImageChatTop { get; set; }
        public Image HaveConcerd { get; set; }
        public Image DoNotConcerd { get; set; }
        public Image HaveSended { get; set; }
        public Image HaveAdded { get; set; }
        public Image Guanzhu1 { get; set; }
        public Image GuanZhu2 { get; set; }
        public Image GuanZhu3 { get; set; }
        public Image Agree1 { get; set; }
        public Image Agree2 { get; set; }
        public Image Agree3 { get; set; }
        public Image SlectedStatus1 { get; set; }
        public Image SlectedStatus2 { get; set; }
        public Image SlectedStatus3 { get; set; }
        public Image SlectedStatus4 { get; set; }
        public Image SlectedStatus5 { get; set; }
        public Image SlectedStatus6 { get; set; }
        public Image Add1 { get; set; }
        public Image Add2 { get; set; }
        public Image Add3 { get; set; }
        /// <summary>
        /// 第一个字母分组的字母。
        /// </summary>
        public string FirstLetter = "";

        public ChatListBox()
        {
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.BackColor = Color.White;
            this.Font = new Font("微软雅黑", 10.5F, GraphicsUnit.Point);
            items = new ChatListItemCollection(this);
            chatVScroll = new ChatListVScroll(this);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ChatListItemCollection Items
        {
            get { return items; }
        }

        public bool VScrollEnabled
        {
            get { return vScrollEnabled; }
            set { vScrollEnabled = value; Invalidate(); }
        }

        public Color ScrollBackColor
        {
            get { return chatVScroll.BackColor; }
            set { chatVScroll.BackColor = value; }
        }

        public Color ScrollChannelColor
        {
            get { return chatVScroll.ChannelColor; }
            set { chatVScroll.ChannelColor = value; }
        }

        public Color ScrollSliderDefaultColor
        {
            get { return chatVScroll.SliderDefaultColor; }
            set { chatVScroll.SliderDefaultColor = value; }
        }

        public Color ScrollSliderDownColor
        {
            get { return chatVScroll.SliderDownColor; }
            set { chatVScroll.SliderDownColor = value; }
        }

        public Color ScrollSliderInColor
        {
            get { return chatVScroll.SlideInColor; }
            set { chatVScroll.SlideInColor = value; }
        }

        #region 公共方法

        /// <summary>
        /// 清空选择和滚动位置（行由调用处清空：MainForm 先建好行再调 Init）。
        /// </summary>
        public void Init()
        {
            m_mouseOnItem = null;
            m_mouseOnSubItem = null;
            m_selectItem = null;
            m_selectSubItem = null;
            m_pressItem = null;
            chatVScroll.Value = 0;
            Invalidate();
        }

        public ChatListItem FindItem(string id)
        {
            foreach (ChatListItem item in items)
            {
                if (item.ID == id)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// id 那一项勾选（状态 4）时改回未选（勾选状态 1，勾选图 SlectedStatus1）；这一行留在列表里。
        /// </summary>
        public void RemoveItem(string id)
        {
            ChatListItem item = FindItem(id);
            if (item != null && item.Selectedstate == 4)
            {
                Untick(item);
                Invalidate();
            }
        }

        /// <summary>
        /// 选中项的 id；没有选中时为 ""。
        /// </summary>
        public string GetSelectedItem()
        {
            return m_selectItem == null ? "" : m_selectItem.ID;
        }

        /// <summary>
        /// 选中项的 id 和选中子项的 id。
        /// </summary>
        public void GetSelectedItem(ref string itemId, ref string subItemId)
        {
            itemId = m_selectItem == null ? "" : m_selectItem.ID;
            subItemId = m_selectSubItem == null ? "" : m_selectSubItem.ID;
        }

        public string GetSelectedSubItem()
        {
            return m_selectSubItem == null ? "" : m_selectSubItem.ID;
        }

        public void SetSelectedItem(string id)
        {
            SetSelectedItem(id, "");
        }

        /// <summary>
        /// 按 id 选中项（和它的子项），找不到时取消选择。
        /// </summary>
        public void SetSelectedItem(string id, string subId)
        {
            m_selectItem = FindItem(id);
            m_selectSubItem = null;
            if (m_selectItem != null && !string.IsNullOrEmpty(subId))
            {
                foreach (ChatListSubItem sub in m_selectItem.SubItems)
                {
                    if (sub.ID == subId)
                    {
                        m_selectSubItem = sub;
                    }
                }
            }
            Invalidate();
        }

        public void SetFriendSelected(string id)
        {
            SetSelectedItem(id);
        }

        public void ClearPressDown()
        {
            m_pressItem = null;
            Invalidate();
        }

        /// <summary>
        /// 展开（或收起）该项的子项。
        /// </summary>
        public void SetItemExpand(string id)
        {
            ChatListItem item = FindItem(id);
            if (item != null)
            {
                item.IsOpen = !item.IsOpen;
                Invalidate();
            }
        }

        /// <summary>
        /// 只展开该项，其余收起。
        /// </summary>
        public void SetCompanyExpand(string id)
        {
            foreach (ChatListItem item in items)
            {
                item.IsOpen = item.ID == id;
            }
            Invalidate();
        }

        public void ClearSubItems(string id)
        {
            ChatListItem item = FindItem(id);
            if (item != null)
            {
                item.SubItems.Clear();
            }
        }

        /// <summary>
        /// 清空该项的子项，放一个“加载中”子项。
        /// </summary>
        public void ReLoad(string id, string text, Image img, string subId)
        {
            ChatListItem item = FindItem(id);
            if (item != null)
            {
                item.SubItems.Clear();
                item.SubItems.Add(new ChatListSubItem(text, img, subId, true, id));
                item.IsOpen = true;
            }
        }

        /// <summary>
        /// 滚动到使该项（子项）可见的位置；id 为空时回到顶部。
        /// </summary>
        public void SetChatVScrollValueToValue(string id, string subId)
        {
            ChatListItem item = FindItem(id);
            chatVScroll.Value = item == null ? 0 : item.Bounds.Y;
            Invalidate();
        }

        public void UpdateHeadImage(string id, Image img)
        {
            ChatListItem item = FindItem(id);
            if (item != null)
            {
                item.HeadImage = img;
                item.HeadImageExit = true;
                Invalidate();
            }
        }

        /// <summary>
        /// 按 id 批量换头像。
        /// </summary>
        public void UpdateHeadImage(Dictionary<string, Image> images)
        {
            foreach (ChatListItem item in items)
            {
                if (images.ContainsKey(item.ID))
                {
                    item.HeadImage = images[item.ID];
                    item.HeadImageExit = true;
                }
                foreach (ChatListSubItem sub in item.SubItems)
                {
                    if (images.ContainsKey(sub.ID))
                    {
                        sub.HeadImage = images[sub.ID];
                    }
                }
            }
            Invalidate();
        }

        /// <summary>
        /// 换头像；updateNickName 为 true 时也换显示的名字。
        /// </summary>
        public void UpdateHeadImage(string id, Image img, string nickname, bool updateNickName)
        {
            ChatListItem item = FindItem(id);
            if (item != null)
            {
                if (img != null)
                {
                    item.HeadImage = img;
                    item.HeadImageExit = true;
                }
                if (updateNickName && !string.IsNullOrEmpty(nickname))
                {
                    item.Text = nickname;
                }
                Invalidate();
            }
        }

        public void UpdateNickName(Dictionary<string, string> names)
        {
            foreach (ChatListItem item in items)
            {
                if (names.ContainsKey(item.ID))
                {
                    item.Text = names[item.ID];
                }
            }
            Invalidate();
        }

        public void UpdateNickName(string id, string name, string title)
        {
            ChatListItem item = FindItem(id);
            if (item != null)
            {
                item.Text = string.IsNullOrEmpty(title) ? name : title;
                Invalidate();
            }
        }

        /// <summary>
        /// 该会话已读：清除未读。
        /// </summary>
        public void UpdateFriendWeiDuInfo(string id)
        {
            ChatListItem item = FindItem(id);
            if (item != null)
            {
                item.HaveRead = true;
                item.WeiDu = 0;
                item.IsAtItem = false;
                Invalidate();
            }
        }

        /// <summary>
        /// 子项已读（未读数清零）；allRead 为真时该项已无未读子项，项也算已读。
        /// </summary>
        public void UpdateWeiDuInfo(string id, string subId, bool allRead)
        {
            ChatListItem item = FindItem(id);
            if (item == null)
            {
                return;
            }
            foreach (ChatListSubItem sub in item.SubItems)
            {
                if (sub.ID == subId)
                {
                    sub.WeiDu = 0;
                    sub.HaveRead = true;
                }
            }
            item.HaveRead = allRead;
            Invalidate();
        }

        public void ClearChatContent(string id)
        {
            ChatListItem item = FindItem(id);
            if (item != null)
            {
                item.SubText = "";
                item.Time = "";
                Invalidate();
            }
        }

        public void UpdateIsAtItem(string id)
        {
            ChatListItem item = FindItem(id);
            if (item != null)
            {
                item.IsAtItem = true;
                Invalidate();
            }
        }

        public void SetSpecialConcerd(string id, bool special)
        {
            ChatListItem item = FindItem(id);
            if (item != null)
            {
                item.IsSpecial = special;
                Invalidate();
            }
        }

        public void SetNotDisturb(string id, string notDisturb)
        {
            ChatListItem item = FindItem(id);
            if (item != null)
            {
                item.NotDisturb = notDisturb == "1";
                Invalidate();
            }
        }

        /// <summary>
        /// 置顶（或取消置顶）该会话：置顶的项移到最前。
        /// </summary>
        public void SetChatTop(string id, string top, string time)
        {
            ChatListItem item = FindItem(id);
            if (item == null)
            {
                return;
            }
            item.ChatTopTime = top == "1" || top == "true" ? time : "";
            if (item.ChatTop)
            {
                items.Remove(item);
                items.Insert(0, item);
            }
            Invalidate();
        }

        /// <summary>
        /// 鼠标所在的项（或子项）的 id；isrobot 表示在子项上，parentId 为子项所属项的 id；
        /// chatTop 置顶时为 "1" 否则为 ""，special 与 notDisturb 为 "1" 或 "0"。
        /// </summary>
        public string GeMouseOn(ref bool isrobot, ref string parentId, ref string chatTop, ref string special, ref string notDisturb)
        {
            if (m_mouseOnItem == null)
            {
                return "";
            }
            isrobot = m_mouseOnSubItem != null;
            parentId = isrobot ? m_mouseOnItem.ID : "";
            chatTop = m_mouseOnItem.ChatTop ? "1" : "";
            special = m_mouseOnItem.IsSpecial ? "1" : "0";
            notDisturb = m_mouseOnItem.NotDisturb ? "1" : "0";
            return isrobot ? m_mouseOnSubItem.ID : m_mouseOnItem.ID;
        }

        /// <summary>
        /// 把鼠标所在项设回 id 那一项（isrobot 时为 parentId 项下的子项 id）。
        /// </summary>
        public void SetMouseOnItem(string parentId, string id, bool isrobot)
        {
            m_mouseOnSubItem = null;
            m_mouseOnItem = FindItem(isrobot ? parentId : id);
            if (isrobot && m_mouseOnItem != null)
            {
                foreach (ChatListSubItem sub in m_mouseOnItem.SubItems)
                {
                    if (sub.ID == id)
                    {
                        m_mouseOnSubItem = sub;
                    }
                }
            }
            Invalidate();
        }

        /// <summary>
        /// 这一项改回未选（勾选状态 1，勾选图 SlectedStatus1，已设时）。
        /// </summary>
        private void Untick(ChatListItem item)
        {
            item.Selectedstate = 1;
            if (SlectedStatus1 != null)
            {
                item.ImageClick = SlectedStatus1;
            }
        }

        /// <summary>
        /// 这一项勾选（状态 4，勾选图 SlectedStatus4，已设时）。
        /// </summary>
        private void Tick(ChatListItem item)
        {
            item.Selectedstate = 4;
            if (SlectedStatus4 != null)
            {
                item.ImageClick = SlectedStatus4;
            }
        }

        /// <summary>
        /// 勾选（状态 4）的项中 id 不在 ids 里的改回未选（勾选状态 1，勾选图 SlectedStatus1）。
        /// </summary>
        public void CancelSelectAll(List<string> ids)
        {
            foreach (ChatListItem item in items)
            {
                if (item.Selectedstate == 4 && !ids.Contains(item.ID))
                {
                    Untick(item);
                }
            }
            Invalidate();
        }

        /// <summary>
        /// 单选：id 那一项成为唯一选中（勾选状态 4），其余勾选的改回未选（状态 1）；
        /// 勾选图换成 SlectedStatus4 / SlectedStatus1（已设时）。
        /// </summary>
        public void ClearSelectSingle(string id)
        {
            foreach (ChatListItem item in items)
            {
                if (item.ID == id)
                {
                    m_selectItem = item;
                    Tick(item);
                }
                else if (item.Selectedstate == 4)
                {
                    Untick(item);
                }
            }
            Invalidate();
        }

        /// <summary>
        /// 按最新的 id 与名称表更新：名称换新，表里没有的项（标题行除外）去掉。
        /// </summary>
        public void RefreshNewItem(Dictionary<string, string> names)
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                ChatListItem item = items[i];
                if (item.IsLabel)
                {
                    continue;
                }
                if (names.ContainsKey(item.ID))
                {
                    item.Text = names[item.ID];
                }
                else
                {
                    items.RemoveAt(i);
                }
            }
            Invalidate();
        }

        /// <summary>
        /// 会话的最后一条消息与时间；haveRead 为 false 时显示未读。
        /// </summary>
        public void UpdateChatRecord(string id, string content, string time, bool haveRead, string sender, string atContent, bool isAt)
        {
            ChatListItem item = FindItem(id);
            if (item != null)
            {
                item.SubText = content;
                item.Time = time;
                item.HaveRead = haveRead;
                item.IsAtItem = isAt;
                if (haveRead)
                {
                    item.WeiDu = 0;
                }
                Invalidate();
            }
        }

        public void UpdateWeiDu(string id, bool haveRead)
        {
            ChatListItem item = FindItem(id);
            if (item != null)
            {
                item.HaveRead = haveRead;
                if (haveRead)
                {
                    item.WeiDu = 0;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// 企业下各子项（机器人）的未读数；没有列出的子项算已读。
        /// </summary>
        public void UpdateWeiDuInfo(string id, Dictionary<string, int> weidu)
        {
            ChatListItem item = FindItem(id);
            if (item == null)
            {
                return;
            }
            bool allRead = true;
            foreach (ChatListSubItem sub in item.SubItems)
            {
                sub.WeiDu = weidu.ContainsKey(sub.ID) ? weidu[sub.ID] : 0;
                sub.HaveRead = sub.WeiDu <= 0;
                allRead &= sub.HaveRead;
            }
            item.HaveRead = allRead;
            Invalidate();
        }

        /// <summary>
        /// 第 parentId 个标题行（"0" 为第一个）下的菜单项换成给出的项（所属 ParentID 为 parentId）；
        /// 名为 title1、title2 的固定项（猜你喜欢、附近云企业）留在前面。
        /// </summary>
        public void UpdateMenu(string parentId, string[] ids, string[] names, Image[] images, string title1, string title2, bool[] realIcon)
        {
            int index;
            if (!int.TryParse(parentId, out index))
            {
                return;
            }
            int at = -1, label = -1;
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].IsLabel && ++label == index)
                {
                    at = i + 1;
                    break;
                }
            }
            if (at < 0)
            {
                return;
            }
            while (at < items.Count && !items[at].IsLabel)
            {
                if (items[at].Text == title1 || items[at].Text == title2)
                {
                    at++;
                    continue;
                }
                items.RemoveAt(at);
            }
            for (int i = 0; i < names.Length; i++)
            {
                items.Insert(at + i, new ChatListItem(names[i], "", images[i], ListItemState.Button, ids[i], realIcon[i]) { ParentID = parentId });
            }
            Invalidate();
        }

        /// <summary>
        /// 第 parentId 个标题行下只放一个提示项（“正在获取…”或“获取失败”）。
        /// </summary>
        public void UpdateMenu(string parentId, string text, Image img, string title1, string title2, bool realIcon, bool other)
        {
            UpdateMenu(parentId, new string[] { "-1" }, new string[] { text }, new Image[] { img }, title1, title2, new bool[] { realIcon });
        }

        #endregion

        #region 绘制

        private int HeightOf(ChatListItem item)
        {
            return item.IsLabel ? labelHeight : itemHeight;
        }

        /// <summary>
        /// 按顺序排出项（和展开的子项）的区域，记下内容总高度。
        /// </summary>
        private void LayoutItems()
        {
            int y = 0;
            foreach (ChatListItem item in items)
            {
                y += HeightOf(item) + (item.IsOpen ? item.SubItems.Count * subItemHeight : 0);
            }
            chatVScroll.VirtualHeight = y;
            y = 0;
            int width = Width - (chatVScroll.ShouldBeDraw && vScrollEnabled ? chatVScroll.Bounds.Width : 0);
            foreach (ChatListItem item in items)
            {
                item.Bounds = new Rectangle(0, y, width, HeightOf(item));
                y = item.Bounds.Bottom;
                if (item.IsOpen)
                {
                    foreach (ChatListSubItem sub in item.SubItems)
                    {
                        sub.Bounds = new Rectangle(0, y, width, subItemHeight);
                        y = sub.Bounds.Bottom;
                    }
                }
            }
            chatVScroll.VirtualHeight = y;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            LayoutItems();
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TranslateTransform(0, -chatVScroll.Value);
            foreach (ChatListItem item in items)
            {
                DrawItem(g, item, item.Bounds);
                if (item.IsOpen)
                {
                    foreach (ChatListSubItem sub in item.SubItems)
                    {
                        DrawSubItem(g, sub, sub.Bounds);
                    }
                }
            }
            g.ResetTransform();
            if (vScrollEnabled && chatVScroll.ShouldBeDraw)
            {
                chatVScroll.ReDrawScroll(g);
            }
            base.OnPaint(e);
        }

        private Color BackOf(object item)
        {
            if (EnablePressDown && item != null && item == (object)m_pressItem)
            {
                return ItemMouseDownColor;
            }
            if (item != null && (item == (object)m_selectItem || item == (object)m_selectSubItem))
            {
                return ItemSelectColor;
            }
            if (item != null && (item == (object)m_mouseOnItem || item == (object)m_mouseOnSubItem))
            {
                return ItemMouseOnColor;
            }
            return ItemColor;
        }

        private void DrawItem(Graphics g, ChatListItem item, Rectangle rect)
        {
            if (item.IsLabel)
            {
                using (SolidBrush sb = new SolidBrush(ColorLetterFore))
                using (Font f = new Font(Font.FontFamily, Font.Size - 1.5F))
                {
                    g.DrawString(item.Text, f, sb, rect.X + margin, rect.Y + (rect.Height - f.Height) / 2);
                }
                using (Pen p = new Pen(ColorLineetter))
                {
                    g.DrawLine(p, rect.X, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
                }
                Rectangle labelIcon = IconRect(item);
                if (!labelIcon.IsEmpty)
                {
                    g.DrawImage(item.ImageClick, labelIcon);
                }
                return;
            }
            using (SolidBrush sb = new SolidBrush(BackOf(item)))
            {
                g.FillRectangle(sb, rect);
            }
            int x = rect.X + margin;
            if (item.HeadImage != null)
            {
                Rectangle head = new Rectangle(x, rect.Y + (rect.Height - headSize) / 2, headSize, headSize);
                g.DrawImage(item.HeadImage, head);
                if (!item.HaveRead)
                {
                    g.FillEllipse(Brushes.Red, head.Right - 8, head.Y - 2, 10, 10);
                }
                x = head.Right + margin;
            }
            int right = rect.Right - margin;
            Rectangle icon = IconRect(item);
            if (!icon.IsEmpty)
            {
                g.DrawImage(item.ImageClick, icon);
                right = icon.X - margin;
            }
            foreach (Image mark in new Image[] { item.ChatTop ? ImageChatTop : null, item.NotDisturb ? ImageNotDisturb : null, item.IsSpecial || item.SpecialFriend || item.BiaoZhuState % 2 == 1 ? ImageSpecial : null, item.IsDepartment ? ImageDepartment : null })
            {
                if (mark != null)
                {
                    g.DrawImage(mark, new Rectangle(right - 14, rect.Y + 6, 14, 14));
                    right -= 16;
                }
            }
            bool twoLines = !string.IsNullOrEmpty(item.SubText) || !string.IsNullOrEmpty(item.Time);
            StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
            sf.Trimming = StringTrimming.EllipsisCharacter;
            using (SolidBrush fore = new SolidBrush(ForeColor))
            using (SolidBrush sub = new SolidBrush(ColorSubText))
            using (Font small = new Font(Font.FontFamily, Font.Size - 1.5F))
            {
                int timeWidth = 0;
                if (!string.IsNullOrEmpty(item.Time))
                {
                    timeWidth = (int)g.MeasureString(item.Time, small).Width + 2;
                    g.DrawString(item.Time, small, sub, right - timeWidth, rect.Y + 8);
                }
                if (twoLines)
                {
                    g.DrawString(item.Text, Font, fore, new RectangleF(x, rect.Y + 7, Math.Max(1, right - timeWidth - x), Font.Height), sf);
                    string content = item.IsAtItem ? "[有人@我]" + item.SubText : item.SubText;
                    g.DrawString(content, small, sub, new RectangleF(x, rect.Y + rect.Height / 2 + 3, Math.Max(1, right - x), small.Height), sf);
                }
                else
                {
                    g.DrawString(item.Text, Font, fore, new RectangleF(x, rect.Y + (rect.Height - Font.Height) / 2, Math.Max(1, right - x), Font.Height), sf);
                }
            }
        }

        private void DrawSubItem(Graphics g, ChatListSubItem sub, Rectangle rect)
        {
            using (SolidBrush sb = new SolidBrush(BackOf(sub)))
            {
                g.FillRectangle(sb, rect);
            }
            int x = rect.X + margin * 3;
            if (sub.HeadImage != null)
            {
                int h = rect.Height - 12;
                g.DrawImage(sub.HeadImage, new Rectangle(x, rect.Y + 6, h, h));
                x += h + margin;
            }
            using (SolidBrush fore = new SolidBrush(ForeColor))
            {
                g.DrawString(sub.Text, Font, fore, x, rect.Y + (rect.Height - Font.Height) / 2);
            }
            if (!sub.HaveRead)
            {
                g.FillEllipse(Brushes.Red, rect.Right - margin - 10, rect.Y + (rect.Height - 10) / 2, 10, 10);
            }
        }

        #endregion

        /// <summary>
        /// 行右侧按钮图（ImageClick）的区域；没有时为空。标题行的按钮图（我的群组“普通群”的新建图）单击发 OpenNewGroup。
        /// </summary>
        private Rectangle IconRect(ChatListItem item)
        {
            if (item.ImageClick == null || !item.ShowIcon)
            {
                return Rectangle.Empty;
            }
            Rectangle rect = item.Bounds;
            Size s = item.ImageClick.Size;
            if (s.Height > rect.Height - 4)
            {
                s = new Size(s.Width * (rect.Height - 4) / s.Height, rect.Height - 4);
            }
            return new Rectangle(rect.Right - margin - s.Width, rect.Y + (rect.Height - s.Height) / 2, s.Width, s.Height);
        }

        /// <summary>
        /// 按钮图当前是哪一张，就发哪种点击（Add1..3、Agree1..3、SlectedStatus1..6 与同名的图对应），
        /// 别的图发 ClickImage。
        /// </summary>
        private ClickType IconClickType(Image img)
        {
            Image[] images = { Add1, Add2, Add3, Agree1, Agree2, Agree3, SlectedStatus1, SlectedStatus2, SlectedStatus3, SlectedStatus4, SlectedStatus5, SlectedStatus6, HaveConcerd, DoNotConcerd };
            ClickType[] types = { ClickType.Add1, ClickType.Add2, ClickType.Add3, ClickType.Agree1, ClickType.Agree2, ClickType.Agree3,
                ClickType.SlectedStatus1, ClickType.SlectedStatus2, ClickType.SlectedStatus3, ClickType.SlectedStatus4, ClickType.SlectedStatus5, ClickType.SlectedStatus6,
                ClickType.HaveConcerd, ClickType.NoConcered };
            for (int i = 0; i < images.Length; i++)
            {
                if (images[i] != null && images[i] == img)
                {
                    return types[i];
                }
            }
            return ClickType.ClickImage;
        }

        /// <summary>
        /// 主窗体左侧列表的行由它以数值建（好友会话行 11、通讯录分组行 12），见 MainForm 的 HTRIGHT、HTTOP。
        /// </summary>
        private const ListItemState FriendChatRow = (ListItemState)11;
        private const ListItemState ContactsHeaderRow = (ListItemState)12;

        /// <summary>
        /// 远程调试列表的行（VPN配置、设备映射、日志），见 MainForm.LoadRemoteControlForm；单击同企业会话行，由 ClickItem 按名称打开。
        /// </summary>
        private const ListItemState RemoteToolRow = ListItemState.Big | ListItemState.Editing | ListItemState.Online;

        /// <summary>
        /// 行的单击按建行的面板的处理函数读的种类发出，onHead、onIcon 表示点在头像或右侧按钮图上：
        /// 主窗体左侧列表的企业会话行“我的企业表头”、其下的机器人“常用服务内容表头”、好友会话行“我的好友”、
        /// 通讯录分组行“我的关注表头”、我的企业行“点击切换企业”（切换图标“常用服务表头”）、
        /// 云企业库菜单行“产品或地区或行业选择表头”（id 为 -1 的提示行重新获取菜单：“云企业表头_搜索目录表头”）、
        /// 我的关注的企业行“企业员工”；
        /// 好友行 Claim（头像 ClickImage）、群行 BTN_OPEN_MESSAGE（头像 BTN_IMAGE）、切换企业行 Chat、
        /// 特别关注行 onClickPortrait；新的好友行的按钮按好友状态（可添加 Add2、可同意 Agree2，别的 Nothing）；各搜索行（新的好友 Add2、好友 Mouseon、特别关注 onSpadInfoItem、
        /// 切换企业 MoreAdd、组织架构 AddNew）；云企业行的关注图发关注、别处发查看（猜你喜欢与附近
        /// Concerd/Remove，搜索 AddVip/ClickHead，产品分类 HaveConcerd/NoConcered）。
        /// 别的行：按钮图见 IconClickType，头像 HeadImage，其余 Click。
        /// </summary>
        private ClickType RowClickType(ChatListItem item, ChatListSubItem sub, bool onHead, bool onIcon)
        {
            if (sub != null)
            {
                return item.ItemState == ListItemState.Company ? ClickType.常用服务内容表头 : ClickType.Click;
            }
            switch (item.ItemState)
            {
                case ListItemState.Company:
                case RemoteToolRow:
                    return ClickType.我的企业表头;
                case FriendChatRow:
                    return ClickType.我的好友;
                case ContactsHeaderRow:
                    return ClickType.我的关注表头;
                case ListItemState.EnterPrice:
                    return onIcon ? ClickType.常用服务表头 : ClickType.点击切换企业;
                case ListItemState.ChatList:
                case ListItemState.Button:
                    return item.ID == "-1" ? ClickType.云企业表头_搜索目录表头 : ClickType.产品或地区或行业选择表头;
                case ListItemState.Guess:
                    return ClickType.产品或地区或行业选择表头;
                case ListItemState.GuanZhuDetailItem:
                    return ClickType.企业员工;
                case ListItemState.custom:
                    return onHead ? ClickType.ClickImage : ClickType.Claim;
                case ListItemState.Enter:
                    return onHead ? ClickType.BTN_IMAGE : ClickType.BTN_OPEN_MESSAGE;
                case ListItemState.ContactsChat:
                    return onHead ? ClickType.HeadImage : ClickType.Chat;
                case ListItemState.NewFriend:
                    return !onIcon ? (onHead ? ClickType.HeadImage : ClickType.Click)
                        : item.FriendStatus == ChatListItem.NewFriendStatus.canadd ? ClickType.Add2
                        : item.FriendStatus == ChatListItem.NewFriendStatus.canagree ? ClickType.Agree2 : ClickType.Nothing;
                case ListItemState.ListChatFriendInfoType:
                    return ClickType.onClickPortrait;
                case ListItemState.Search:
                    return ClickType.Add2;
                case ListItemState.LetterSerach:
                    return ClickType.Mouseon;
                case ListItemState.ListChatSpadInfoType:
                    return ClickType.onSpadInfoItem;
                case ListItemState.JoinGroup:
                    return ClickType.MoreAdd;
                case ListItemState.State7:
                    return ClickType.AddNew;
                case ListItemState.Concerd:
                    return onIcon ? ClickType.Concerd : ClickType.Remove;
                case ListItemState.None:
                    return onIcon ? ClickType.AddVip : ClickType.ClickHead;
                case ListItemState.BUsinessCanAddCommunity:
                    return onIcon ? ClickType.HaveConcerd : ClickType.NoConcered;
                default:
                    return onIcon ? IconClickType(item.ImageClick) : onHead ? ClickType.HeadImage : ClickType.Click;
            }
        }

        /// <summary>
        /// 选择行（勾选状态大于 0）的点击：“全选”行（id 为空）发 FullCheck 或 CancelFullCheck，
        /// 其余行发 UserItem 或 CancelCheck；已勾选是状态 4。点在部门行的勾选框以外时是进入部门
        /// （EnterItem），由调用处判断。调用处随之把这一行勾选或改回未选（状态 7 的行不变）。
        /// </summary>
        private static ClickType CheckClickType(ChatListItem item)
        {
            bool check = item.Selectedstate == 4;
            if (string.IsNullOrEmpty(item.ID))
            {
                return check ? ClickType.CancelFullCheck : ClickType.FullCheck;
            }
            return check ? ClickType.CancelCheck : ClickType.UserItem;
        }

        /// <summary>
        /// 鼠标移到按钮上时换成它的“鼠标在上”图（Add1→Add2，Agree1→Agree2），移开时换回。
        /// </summary>
        private void SetIconHover(ChatListItem item)
        {
            if (m_iconHoverItem == item)
            {
                return;
            }
            if (m_iconHoverItem != null)
            {
                if (m_iconHoverItem.ImageClick == Add2 && Add1 != null) m_iconHoverItem.ImageClick = Add1;
                else if (m_iconHoverItem.ImageClick == Agree2 && Agree1 != null) m_iconHoverItem.ImageClick = Agree1;
            }
            m_iconHoverItem = item;
            if (item != null)
            {
                if (item.ImageClick == Add1 && Add2 != null) item.ImageClick = Add2;
                else if (item.ImageClick == Agree1 && Agree2 != null) item.ImageClick = Agree2;
            }
            Invalidate();
        }

        #region 鼠标

        /// <summary>
        /// 内容坐标 pt 处的项与子项。
        /// </summary>
        private ChatListItem HitTest(Point pt, out ChatListSubItem subItem)
        {
            LayoutItems();
            subItem = null;
            foreach (ChatListItem item in items)
            {
                if (item.Bounds.Contains(pt))
                {
                    return item;
                }
                if (item.IsOpen)
                {
                    foreach (ChatListSubItem sub in item.SubItems)
                    {
                        if (sub.Bounds.Contains(pt))
                        {
                            subItem = sub;
                            return item;
                        }
                    }
                }
            }
            return null;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            chatVScroll.MouseEnter = true;
            if (EnterFocus)
            {
                this.Focus();
            }
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            chatVScroll.MouseEnter = false;
            chatVScroll.ClearAllMouseOn();
            SetIconHover(null);
            if (LeaveEnabled)
            {
                m_mouseOnItem = null;
                m_mouseOnSubItem = null;
                Invalidate();
            }
            base.OnMouseLeave(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (vScrollEnabled && chatVScroll.ShouldBeDraw)
            {
                int step = Math.Max(itemHeight, chatVScroll.VirtualHeight / 8);
                chatVScroll.Value += e.Delta > 0 ? -step : step;
                Invalidate();
                CheckBottom();
            }
            base.OnMouseWheel(e);
        }

        private void CheckBottom()
        {
            if (chatVScroll.ShouldBeDraw && chatVScroll.Value >= chatVScroll.VirtualHeight - Height && ClickVScroll != null)
            {
                ClickVScroll(this, new ClickItemEventArgs());
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (chatVScroll.IsMouseDown)
            {
                chatVScroll.MoveSliderFromLocation(e.Y);
                CheckBottom();
                base.OnMouseMove(e);
                return;
            }
            if (chatVScroll.ShouldBeDraw && chatVScroll.Bounds.Contains(e.Location))
            {
                chatVScroll.IsMouseOnSlider = chatVScroll.SliderBounds.Contains(e.Location);
                Invalidate(chatVScroll.Bounds);
            }
            else
            {
                chatVScroll.ClearAllMouseOn();
            }
            ChatListSubItem sub;
            ChatListItem item = HitTest(new Point(e.X, e.Y + chatVScroll.Value), out sub);
            if (item != null && item.IsLabel)
            {
                item = null;
            }
            SetIconHover(item != null && sub == null && IconRect(item).Contains(new Point(e.X, e.Y + chatVScroll.Value)) ? item : null);
            if (item != m_mouseOnItem || sub != m_mouseOnSubItem)
            {
                m_mouseOnItem = item;
                m_mouseOnSubItem = sub;
                Invalidate();
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (EnterFocus)
            {
                this.Focus();
            }
            if (e.Button == MouseButtons.Left && chatVScroll.ShouldBeDraw && chatVScroll.SliderBounds.Contains(e.Location))
            {
                chatVScroll.IsMouseDown = true;
                chatVScroll.MouseDownY = e.Y;
                base.OnMouseDown(e);
                return;
            }
            if (e.Button == MouseButtons.Left && chatVScroll.ShouldBeDraw && chatVScroll.Bounds.Contains(e.Location))
            {
                chatVScroll.MoveSliderToLocation(e.Y);
                CheckBottom();
                base.OnMouseDown(e);
                return;
            }
            ChatListSubItem sub;
            m_pressItem = HitTest(new Point(e.X, e.Y + chatVScroll.Value), out sub);
            if (EnablePressDown)
            {
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            bool dragged = chatVScroll.IsMouseDown;
            chatVScroll.IsMouseDown = false;
            base.OnMouseUp(e);
            if (dragged)
            {
                return;
            }
            ChatListSubItem sub;
            Point pt = new Point(e.X, e.Y + chatVScroll.Value);
            ChatListItem item = HitTest(pt, out sub);
            m_pressItem = null;
            if (ClickChatListbox != null)
            {
                ClickChatListbox(this, new solnotra.About.ClickMoreItemEventArgs(solnotra.About.ClickMoreType.MouseClick));
            }
            if (item == null)
            {
                Invalidate();
                return;
            }
            ClickType type = ClickType.Click;
            if (e.Button == MouseButtons.Right)
            {
                type = ClickType.RightBottonClick;
            }
            else if (sub == null && item.ItemState == ListItemState.Origin)
            {
                type = ClickType.ItemClick;
            }
            else if (sub == null && item.Selectedstate > 0 && (IconRect(item).Contains(pt) || !item.IsDepartment))
            {
                type = CheckClickType(item);
                if (item.Selectedstate == 4)
                {
                    Untick(item);
                }
                else if (item.Selectedstate == 1 && !string.IsNullOrEmpty(item.ID))
                {
                    Tick(item);
                }
                else if (item.Selectedstate == 1)
                {
                    // “全选”行勾选时，未选（状态 1）的行一并勾选
                    foreach (ChatListItem row in items)
                    {
                        if (row.Selectedstate == 1)
                        {
                            Tick(row);
                        }
                    }
                }
            }
            else if (sub == null && item.Selectedstate > 0)
            {
                type = ClickType.EnterItem;
            }
            else if (sub == null && item.IsLabel && IconRect(item).Contains(pt))
            {
                type = ClickType.OpenNewGroup;
            }
            else if (!item.IsLabel)
            {
                bool onIcon = sub == null && IconRect(item).Contains(pt);
                type = RowClickType(item, sub, !onIcon && sub == null && item.HeadImage != null
                    && new Rectangle(margin, item.Bounds.Y + (item.Bounds.Height - headSize) / 2, headSize, headSize).Contains(pt), onIcon);
            }
            if (!item.IsLabel)
            {
                if (sub == null && e.Button == MouseButtons.Left && item.SubItems.Count > 0)
                {
                    item.IsOpen = !item.IsOpen;
                }
                m_selectItem = item;
                m_selectSubItem = sub;
            }
            Invalidate();
            if (ClickImage != null)
            {
                ClickImage(this, new ClickItemEventArgs(type, item, sub));
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            ChatListSubItem sub;
            ChatListItem item = HitTest(new Point(e.X, e.Y + chatVScroll.Value), out sub);
            if (item != null && !item.IsLabel && ClickImage != null)
            {
                ClickImage(this, new ClickItemEventArgs(ClickType.DoubleClick, item, sub));
            }
        }

        #endregion
    }
}
