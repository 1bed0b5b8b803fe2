/*
 * Imitates a combo box with a label that shows the chosen text and a picture-box drop button.
 * Clicking the button opens a separate SolnotraDropDownList window placed below the control and
 * filled from ItemList. Picking an entry writes its text into the label, closes and disposes the
 * popup, then raises OnSelect. ComboxPanelList holds the one open popup, and every close path
 * clears that field before calling Close. Hover and press events recolour the control, label and
 * button together through the BackColorCur setter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace mibeDex
{
    public partial class SolnotraComboBox : UserControl
    {
        public SolnotraComboBox()
        {
            InitializeComponent();
            // The three state colors only store values; BackColorCur is assigned through its
            // setter so the initial gray is also pushed to the label and button.
            BackColorNormal = System.Drawing.Color.FromArgb(238, 238, 238);     // 一般状态
            BackColorEnter = System.Drawing.Color.FromArgb(247, 247, 247);      // 鼠标悬停状态
            BackColorCur = System.Drawing.Color.FromArgb(238, 238, 238);
            BackColorEdit = System.Drawing.Color.FromArgb(227, 227, 227);       // 编辑状态下
        }

        // 获取或设置 颜色值  Press状态
        public System.Drawing.Color BackColorEdit
        {
            get { return backColorEdit; }
            set { backColorEdit = value; }
        }

        // 获取或设置 颜色值  Enter状态
        public System.Drawing.Color BackColorEnter
        {
            get { return backColorEnter; }
            set { backColorEnter = value; }
        }

        // 获取或设置 颜色值  Normal状态
        public System.Drawing.Color BackColorNormal
        {
            get { return backColorNormal; }
            set { backColorNormal = value; }
        }

        // 获取或设置当前 颜色值状态
        public System.Drawing.Color BackColorCur
        {
            get { return backColorCur; }
            set
            {
                backColorCur = value;

                // Suspending layout batches the three BackColor changes so they are applied as one
                // update.
                SuspendLayout();
                // 统一背景色
                this.BackColor = backColorCur;
                lbInputBox.BackColor = backColorCur;
                pbDropButton.BackColor = backColorCur;
                ResumeLayout();
            }
        }

        // 重写文本属性
        public override string Text
        {
            // Text lives in the label only; setting it does not select or add a list item.
            get { return lbInputBox.Text; }
            set { lbInputBox.Text = value; }
        }


        #region 下拉列表----------------------
        // 下拉列表项
        System.Collections.Generic.List<SolnotraComboBoxItem> itemList = new List<SolnotraComboBoxItem>();

        // 获取下拉列表项目
        public List<SolnotraComboBoxItem> ItemList
        {
            // Returns the live list; adding to it directly skips the ParentComboBox assignment
            // that AddItem performs.
            get { return itemList; }
        }

        /// <summary>
        /// 下拉列表项的高度
        /// </summary>
        private int dropListItemHeight = 36;
        /// <summary>
        /// 获取或设置下拉列表项的高度
        /// </summary>
        public int DropListItemHeight
        {
            get { return dropListItemHeight; }
            // Copied into the popup only when it is built, so a change takes effect on the next
            // opening; the same holds for the other drop-list settings below.
            set { dropListItemHeight = value; }
        }

        /// <summary>
        /// 下拉列表最大显示项数量
        /// </summary>
        private int dropListMaxItemCount = 10;
        /// <summary>
        /// 获取或设置下拉列表项的最大显示项数量
        /// </summary>
        public int DropListMaxItemCount
        {
            get { return dropListMaxItemCount; }
            set { dropListMaxItemCount = value; }
        }

        /// <summary>
        /// 下拉列表的宽度
        /// </summary>
        private int dropListWidth = 300;
        /// <summary>
        /// 获取或设置下拉列表的宽度
        /// </summary>
        public int DropListWidth
        {
            get { return dropListWidth; }
            // Also moves the popup horizontally: its right edge is aligned to the drop button's
            // right edge, so a wider list extends further to the left.
            set { dropListWidth = value; }
        }

        /// <summary>
        /// 下拉列表X位置的调整偏移值
        /// </summary>
        private int dropListOffsetX = 0;
        /// <summary>
        /// 获取或设置下拉列表X位置的调整偏移值
        /// </summary>
        public int DropListOffsetX
        {
            get { return dropListOffsetX; }
            set { dropListOffsetX = value; }
        }

        /// <summary>
        /// 下拉列表Y位置的调整偏移值
        /// </summary>
        private int dropListOffsetY = 10;
        /// <summary>
        /// 下拉列表Y位置的调整偏移值
        /// </summary>
        public int DropListOffsetY
        {
            get { return dropListOffsetY; }
            // With defaults, the popup top is label Y 0 plus label height 40 plus 10, i.e. 50,
            // leaving a 10 pixel gap below the 40 pixel control.
            set { dropListOffsetY = value; }
        }

        // 输入框
        public System.Windows.Forms.Label InputBox
        {
            get { return lbInputBox; }
        }

        // 下拉按钮
        public System.Windows.Forms.PictureBox DropButton
        {
            get { return pbDropButton; }
        }

        /// <summary>
        /// Empty colors until the constructor assigns the grays.
        /// </summary>
        System.Drawing.Color backColorNormal = new System.Drawing.Color();
        System.Drawing.Color backColorEnter = new System.Drawing.Color();
        System.Drawing.Color backColorEdit = new System.Drawing.Color();
        System.Drawing.Color backColorCur = new System.Drawing.Color();

        // 定义下拉按钮 Image
        Image imageDropButtonNormal = mibeDex.Properties.Resources.deng_lu_xia_la_1;
        /// <summary>
        /// Drop-button images are loaded from resources when the control is created, and can be
        /// replaced through the properties below.
        /// </summary>
        Image imageDropButtonHot = mibeDex.Properties.Resources.deng_lu_xia_la_2;
        Image imageDropButtonPress = mibeDex.Properties.Resources.deng_lu_xia_la_3;

        // 下拉列表层
        SolnotraDropDownList ComboxPanelList = null;

        // Normal 状态图片
        public System.Drawing.Image ImageDropButtonNormal
        {
            get { return imageDropButtonNormal; }
            set { imageDropButtonNormal = value; }
        }

        // Hot 状态图片
        public System.Drawing.Image ImageDropButtonHot
        {
            get { return imageDropButtonHot; }
            set { imageDropButtonHot = value; }
        }

        // Press 状态图片
        public System.Drawing.Image ImageDropButtonPress
        {
            get { return imageDropButtonPress; }
            set { imageDropButtonPress = value; }
        }
        #endregion

        #region 鼠标事件
        private void pbDropButton_MouseEnter(object sender, EventArgs e)
        {
            pbDropButton.Image = imageDropButtonHot;
            this.BackColorCur = BackColorEnter;
        }

        private void pbDropButton_MouseLeave(object sender, EventArgs e)
        {
            pbDropButton.Image = imageDropButtonNormal;
            this.BackColorCur = BackColorNormal;
        }

        private void pbDropButton_MouseDown(object sender, MouseEventArgs e)
        {
            pbDropButton.Image = imageDropButtonPress;
            this.BackColorCur = BackColorEdit;
        }

        private void pbDropButton_MouseUp(object sender, MouseEventArgs e)
        {
            // Release goes back to the normal image and color even while the pointer is still over
            // the button; Click runs after this.
            pbDropButton.Image = imageDropButtonNormal;
            this.BackColorCur = BackColorNormal;
        }
        #endregion


        /// <summary>
        /// Opens a new popup on every click: either Deactivate has already closed the old one or
        /// the block below does, so a second click reopens rather than toggles.
        /// </summary>
        private void pbDropButton_Click(object sender, EventArgs e)
        {
            // 主动获取一次焦点到当前控件
            this.Focus();

            // 关闭已存在的下拉列表
            if (this.ComboxPanelList != null)
            {
                this.ComboxPanelList.Close();
                this.ComboxPanelList.Dispose();
                this.ComboxPanelList = null;
            }

            // 判断，仅当有数据的时候弹出列表
            if (!(itemList.Count > 0))
            {
                // An empty ItemList opens nothing, but any previous popup has still been closed.
                return;
            }

            // 创建下拉列表层
            this.ComboxPanelList = new SolnotraDropDownList();
            // Must run before the position is computed, because it sets the popup Width used
            // there; e.g. button X 178 plus width 38 minus width 300 gives X = -84, i.e. 84 pixels
            // left of the control.
            InitComboxPanelList(ComboxPanelList);
            // 计算下拉列表层 的相对显示位置
            Point switchButtonPoint = new Point(
                pbDropButton.Location.X + pbDropButton.Width - ComboxPanelList.Width + DropListOffsetX,
                lbInputBox.Location.Y + lbInputBox.Height + DropListOffsetY);
            // 将相对位置转换为绝对位置赋给下拉列表层  startPoint
            ComboxPanelList.Location = this.PointToScreen(switchButtonPoint);
            // 非模式显示下拉列表层
            ComboxPanelList.Show();

            // 添加事件
            this.ComboxPanelList.Deactivate += PanelList_Deactivate;
        }


        // onSelect 事件
        public event OnSelectHandle OnSelect = null;
        /// <summary>
        /// The selected text is passed separately even though it equals item.Text.
        /// </summary>
        public delegate void OnSelectHandle(object sender, string text, SolnotraComboBoxItem item);

        /// <summary>
        /// 下拉列表 失去焦点时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void PanelList_Deactivate(object sender, EventArgs e)
        {
            //接收 Deactivate 事件会被触发两次
            //第一次在主动调用dropDownList的Close()方法时触发
            //为避免第二次进入此方法，使用临时变量dropDownList
            if (this.ComboxPanelList != null)
            {
                // UpdataAreaCode uses the same null-first order, so whichever path closes the
                // popup first leaves nothing for the other.
                SolnotraDropDownList dropDownList = this.ComboxPanelList;
                this.ComboxPanelList = null;
                dropDownList.Close();
                dropDownList.Dispose();
            }
        }


        /// <summary>
        /// 初始化 ComboxPanelList
        /// </summary>
        /// <param name="dropDownList"></param>
        void InitComboxPanelList(SolnotraDropDownList dropDownList)
        {
            // 初始化下拉列表的显示
            dropDownList.ItemHeight = this.DropListItemHeight;
            // Manual start position makes the popup honour the screen Location set by the click
            // handler instead of placing itself.
            dropDownList.StartPosition = FormStartPosition.Manual;

            // 绑定下拉列表项的选择事件
            dropDownList.SelectClick += new SolnotraDropDownList.ClickSelect(UpdataAreaCode);

            // 设置下拉列表的宽度
            dropDownList.Width = DropListWidth;

            // 初始化下拉列内容 SolnotraComboBoxItem 里面加入数据
            foreach (var item in itemList)
            {
                // The field and the parameter refer to the same popup here, because the click
                // handler assigns the field before calling.
                ComboxPanelList.CreateItemBox(item);
            }

            // 列表菜单数 && 当前选中项
            ComboxPanelList.ItemMaxShowCount = DropListMaxItemCount;
            // The popup receives the full item count alongside the display cap, e.g. 25 items with
            // a cap of 10.
            ComboxPanelList.ItemCout = itemList.Count;
        }

        public void AddItem(string str)
        {
            // Duplicates are allowed; an item added while a popup is open appears only on the next
            // opening.
            SolnotraComboBoxItem item = new SolnotraComboBoxItem(str);
            item.ParentComboBox = this;

            itemList.Add(item);
        }

        public void AddItem(SolnotraComboBoxItem item)
        {
            // Overwrites any previous ParentComboBox, so an item added to two combo boxes points
            // at the last one.
            item.ParentComboBox = this;

            itemList.Add(item);
        }

        public void ClearItems()
        {
            // Leaves the label text and any open popup unchanged; the next click then opens
            // nothing.
            itemList.Clear();
        }

        // 下拉列表项 选中之后的处理
        private void UpdataAreaCode(object sender, SolnotraComboBoxItem item)
        {
            // 将被单击项的值填到 ComboxPanel 里
            lbInputBox.Text = item.Text;

            // 关闭并销毁下拉列表
            if (ComboxPanelList != null)
            {
                // Close raises Deactivate, which finds ComboxPanelList already null and returns
                // without closing again.
                SolnotraDropDownList dropDownList = ComboxPanelList;
                ComboxPanelList = null;
                dropDownList.Close();
                dropDownList.Dispose();
            }

            // 调用用户自定义的 onSelect 事件
            if (this.OnSelect != null)
            {
                // Raised after the label is updated and the popup disposed, so handlers see the
                // new text and no open list.
                OnSelect(this, item.Text, item);
            }
        }

        private void SolnotraComboBox_MouseEnter(object sender, EventArgs e)
        {
            this.BackColorCur = BackColorEnter;
        }

        private void SolnotraComboBox_MouseLeave(object sender, EventArgs e)
        {
            this.BackColorCur = BackColorNormal;
        }

        private void SolnotraComboBox_MouseDown(object sender, MouseEventArgs e)
        {
            this.BackColorCur = BackColorEdit;
        }

        private void SolnotraComboBox_MouseUp(object sender, MouseEventArgs e)
        {
            // Unlike the drop button's MouseUp, release here returns to the hover color, not the
            // normal one.
            this.BackColorCur = BackColorEnter;
        }

    }
}
