/*
 * Draws a two-level category menu and turns mouse input into menu selections. First-level items
 * sit in one row of fixed-width columns, and the sub-items of the selected first-level item are
 * laid out in a four-column grid starting at the top edge. OnPaint records each item's Bounds as
 * it draws. OnMouseMove stores the pointer position, and the hover, click, press and release
 * handlers hit-test that stored position against those Bounds, so hit testing always reflects the
 * most recent paint. Selections are reported through the ClickMenu event, and items live in
 * MenuItemCollection, which repaints the owning control whenever it changes.
 */
namespace _CustomChatPanel
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
	using System.Collections.Generic;
	using _ChatPanel.MenuClassify;

    /// <summary>
    /// 二级分类菜单控件
    /// </summary>
    public class MenuClassify : Control
    {
        /// <summary>
        /// 菜单项集合
        /// </summary>
        private MenuItemCollection items = null;
        /// <summary>
        /// 当前选中的项
        /// </summary>
        private MenuItem11 selectItem = null;
        /// <summary>
        /// 当前选中的子项
        /// </summary>
        private MenuSubItem11 selectSubItem = null;
		/// <summary>
		/// Identifies which level a ClickMenu report comes from. ClickFirst and ClickSecond share
		/// the underlying values of First and Second, so a comparison gives the same result with
		/// either name.
		/// </summary>
		public enum MenuType
		{
			First,				//一级
			Second,				//二级
			ClickFirst = First,
			ClickSecond = Second
		}

		/// <summary>
		/// 鼠标指向的项
		/// </summary>
		private MenuItem11 m_mouseOnItem = null;
        /// <summary>
        /// 鼠标指向的子项
        /// </summary>
        private MenuSubItem11 m_mouseOnSubItem = null;


		private List<string> MenuFirstName = new List<string>();
		private Dictionary<string, List<string>> MenuRelation = new Dictionary<string, List<string>>();

		/// <summary>
		/// 组件容器
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Left indent in pixels for sub-item text in DrawSubItem. The same amount is also
		/// subtracted from the cell width when a long title is shortened.
		/// </summary>
		private int leftmargin = 25;
		/// <summary>
		/// The constructor body runs after the field initializers, so these assignments replace the
		/// teal sub-item font colours with gray shades: 0x77 (119) for idle, 0x00 (black) for hover
		/// and 0xBB (187) for selected.
		/// </summary>
		public MenuClassify()
		{
            InitializeComponent();
			this.BackColor = Color.White;
			this.MenuSecondFontColor1 = Color.FromArgb(Convert.ToInt32("77", 16), Convert.ToInt32("77", 16), Convert.ToInt32("77", 16));
			this.MenuSecondFontColor2 = Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));
			this.MenuSecondFontColor3 = Color.FromArgb(Convert.ToInt32("BB", 16), Convert.ToInt32("BB", 16), Convert.ToInt32("BB", 16));
			MenuFirstName.Clear();
			MenuRelation.Clear();
		}
		/// <summary>
		/// Builds one first-level item for each key of Menufirst1; the dictionary values are not
		/// read. Only the first key the dictionary enumerates gets the Secondmenuname entries as
		/// sub-items. For example, keys A and B with the list [x, y] give A with sub-items x and y,
		/// and B with none. A null Menufirst1 throws when Keys is read, while a null or empty
		/// Secondmenuname just leaves every item without sub-items.
		/// </summary>
		public MenuClassify(Dictionary<string, string> Menufirst1, List<string> Secondmenuname)
		{
			InitializeComponent();
			this.BackColor = Color.White;
			this.MenuSecondFontColor1 = Color.FromArgb(Convert.ToInt32("77", 16), Convert.ToInt32("77", 16), Convert.ToInt32("77", 16));
			this.MenuSecondFontColor2 = Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));
			this.MenuSecondFontColor3 = Color.FromArgb(Convert.ToInt32("BB", 16), Convert.ToInt32("BB", 16), Convert.ToInt32("BB", 16));
			MenuFirstName.Clear();
			MenuRelation.Clear();
			this.MenuSecondFontColor1 = Color.FromArgb(Convert.ToInt32("77", 16), Convert.ToInt32("77", 16), Convert.ToInt32("77", 16));
			this.MenuSecondFontColor2 = Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));
			this.MenuSecondFontColor3 = Color.FromArgb(Convert.ToInt32("BB", 16), Convert.ToInt32("BB", 16), Convert.ToInt32("BB", 16));
			// Reading Items here creates the collection on demand. Clear then drops its array and
			// requests a repaint.
			this.Items.Clear();
			int i = 0;
			foreach (string MenuTitle in Menufirst1.Keys)
			{
				MenuItem11 item = new MenuItem11(MenuTitle);
				if (i == 0)
				{
					if (Secondmenuname != null && Secondmenuname.Count > 0)
					{
						for (int j = 0; j < Secondmenuname.Count; j++)
						{
							MenuSubItem11 subItem = new MenuSubItem11(Secondmenuname[j]);
							item.SubItems.Add(subItem);
						}
					}
				}
				i++;
				this.Items.Add(item);
			}
		}

		/// <summary>
		/// Fills the menu with five fixed sample first-level items that have 8, 4, 4, 5 and 5
		/// sub-items. The argument is not read. Five items fill the five Width/5 columns that
		/// OnPaint lays out.
		/// </summary>
		public MenuClassify(int xx)
		{
			InitializeComponent();
			this.BackColor = Color.White;
			this.MenuSecondFontColor1 = Color.FromArgb(Convert.ToInt32("77", 16), Convert.ToInt32("77", 16), Convert.ToInt32("77", 16));
			this.MenuSecondFontColor2 = Color.FromArgb(Convert.ToInt32("00", 16), Convert.ToInt32("00", 16), Convert.ToInt32("00", 16));
			this.MenuSecondFontColor3 = Color.FromArgb(Convert.ToInt32("BB", 16), Convert.ToInt32("BB", 16), Convert.ToInt32("BB", 16));
			
			//ListItem1
			MenuItem11 listItem1 = new MenuItem11("一级分类");
			MenuSubItem11 subItem11 = new MenuSubItem11("公司信息");
			listItem1.SubItems.Add(subItem11);
			subItem11 = new MenuSubItem11("二级分类");
			listItem1.SubItems.Add(subItem11);
			subItem11 = new MenuSubItem11("二级分类");
			listItem1.SubItems.Add(subItem11);
			subItem11 = new MenuSubItem11("二级分类");
			listItem1.SubItems.Add(subItem11);
			subItem11 = new MenuSubItem11("二级分类");
			listItem1.SubItems.Add(subItem11);
			subItem11 = new MenuSubItem11("二级分类");
			listItem1.SubItems.Add(subItem11);
			subItem11 = new MenuSubItem11("二级分类");
			listItem1.SubItems.Add(subItem11);
			subItem11 = new MenuSubItem11("二级分类");
			listItem1.SubItems.Add(subItem11);
			this.Items.Add(listItem1);
			//ListItem2
			MenuItem11 listItem2 = new MenuItem11("二级分类22");
			subItem11 = new MenuSubItem11("公司信息");
			listItem2.SubItems.Add(subItem11);
			subItem11 = new MenuSubItem11("二级分类22");
			listItem2.SubItems.Add(subItem11);
			subItem11 = new MenuSubItem11("二级分类23");
			listItem2.SubItems.Add(subItem11);
			subItem11 = new MenuSubItem11("二级分类24");
			listItem2.SubItems.Add(subItem11);
			this.Items.Add(listItem2);
			//ListItem3
			MenuItem11 listItem3 = new MenuItem11("一级分类31");
			subItem11 = new MenuSubItem11("公司信息");
			listItem3.SubItems.Add(subItem11);
			subItem11 = new MenuSubItem11("二级32");
			listItem3.SubItems.Add(subItem11);
			subItem11 = new MenuSubItem11("二级33");
			listItem3.SubItems.Add(subItem11);
			subItem11 = new MenuSubItem11("二级34");
			listItem3.SubItems.Add(subItem11);
			this.Items.Add(listItem3);
			//ListItem4

			MenuItem11 listItem4 = new MenuItem11("一级分类41");
			subItem11 = new MenuSubItem11("公司信息");
			listItem4.SubItems.Add(subItem11);
			subItem11 = new MenuSubItem11("二级42");
			listItem4.SubItems.Add(subItem11);
			subItem11 = new MenuSubItem11("类43");
			listItem4.SubItems.Add(subItem11);
			subItem11 = new MenuSubItem11("类44");
			listItem4.SubItems.Add(subItem11);
			subItem11 = new MenuSubItem11("类45");
			listItem4.SubItems.Add(subItem11);
			this.Items.Add(listItem4);
			MenuItem11 listItem5 = new MenuItem11("一级分类51");
			subItem11 = new MenuSubItem11("公司信息");
			listItem5.SubItems.Add(subItem11);
			subItem11 = new MenuSubItem11("二级52");
			listItem5.SubItems.Add(subItem11);
			subItem11 = new MenuSubItem11("类53");
			listItem5.SubItems.Add(subItem11);
			subItem11 = new MenuSubItem11("二级分类54");
			listItem5.SubItems.Add(subItem11);
			subItem11 = new MenuSubItem11("二级分类55");
			listItem5.SubItems.Add(subItem11);
			this.Items.Add(listItem5);
}


        #region Public Prop

        /// <summary>
        /// 菜单项集合
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MenuItemCollection Items
        {
            // Creates the collection on first access and binds it to this control as owner, so
            // every later change repaints the control. OnPaint reads the backing field directly,
            // which means nothing is drawn until something has accessed Items.
            get
            {
                if (items == null)
                {
                    items = new MenuItemCollection(this);
                }
                return items;
            }
        }
		#endregion
		/// <summary>
		/// Appends one first-level item, with no sub-items, for each string. Each Add already
		/// requests a repaint. Add skips a title whose MenuItem11 equals one already stored, and a
		/// null list throws.
		/// </summary>
		public void AddFirstItem(List<string> MenuSecondName)
		{
			for (int i = 0; i < MenuSecondName.Count; i++)
			{
				//第一层的菜单
				MenuItem11 menuItem = new MenuItem11(MenuSecondName[i]);
				this.Items.Add(menuItem);
			}
			this.Invalidate();
		}
		/// <summary>
		/// Replaces the sub-items of the first item whose MenuTitle matches menufirstname exactly.
		/// A null or empty list leaves that item's existing sub-items untouched, and a name that
		/// matches nothing changes nothing.
		/// </summary>
		public void AddSubitem(string menufirstname, List<string> MenuSecondName)
		{
			for (int i = 0; i < Items.Count; i++)
			{
				MenuItem11 menuitem = items[i];
				if (menuitem.MenuTitle == menufirstname)
				{
					if (MenuSecondName != null && MenuSecondName.Count > 0)
					{
						menuitem.SubItems.Clear();
						for (int j = 0; j < MenuSecondName.Count; j++)
						{
							MenuSubItem11 subItem = new MenuSubItem11(MenuSecondName[j]);
							menuitem.SubItems.Add(subItem);
						}
					}
					break;
				}
			}
			// Only the selected item's sub-items are drawn, so a repaint is needed only when the
			// changed item is the one on screen.
			if (selectItem != null && selectItem.MenuTitle == menufirstname)
			{
				this.Invalidate();
			}
		}
		/// <summary>
		/// Returns null when nothing is selected. OnPaint selects the first item when the selection
		/// is null, so after a paint with at least one item this returns a title.
		/// </summary>
		public string GetMenuFirstName()
		{
			if (selectItem != null)
			{
				return selectItem.MenuTitle;
			}
			return null;
		}
		/// <summary>
		/// 鼠标位置
		/// </summary>
		private Point m_ptMousePos = new Point(0, 0);
		/// <summary>
		/// 菜单背景颜色
		/// </summary>
		private Color MenuFirstBackColor1 = Color.FromArgb(Convert.ToInt32("F7", 16), Convert.ToInt32("F7", 16), Convert.ToInt32("F7", 16));
		/// <summary>
		/// DrawListItem uses the first-level background colours as follows: 1 for idle items and
		/// the background strip, 2 for the hovered item and 3 for the selected item.
		/// </summary>
		private Color MenuFirstBackColor2 = Color.FromArgb(  Convert.ToInt32("EE", 16),    Convert.ToInt32("EE", 16),    Convert.ToInt32("EE", 16));
		private Color MenuFirstBackColor3 = Color.FromArgb(  Convert.ToInt32("1E", 16),   Convert.ToInt32("C9", 16),   Convert.ToInt32("D5", 16));

		/// <summary>
		/// First-level text colours follow the same numbering: 1 for idle, 2 for hover and 3 for
		/// selected. DrawListItem pairs each one with the matching background colour.
		/// </summary>
		private Color MenuFirstFontColor1 = Color.FromArgb(Convert.ToInt32("77", 16), Convert.ToInt32("77", 16), Convert.ToInt32("77", 16));
		private Color MenuFirstFontColor2 = Color.FromArgb(Convert.ToInt32("77", 16), Convert.ToInt32("77", 16), Convert.ToInt32("77", 16));
		private Color MenuFirstFontColor3 = Color.FromArgb(Convert.ToInt32("FF", 16), Convert.ToInt32("FF", 16), Convert.ToInt32("FF", 16));

		/// <summary>
		/// Sub-item text colours for idle (1), hover (2) and selected (3). Every constructor
		/// overwrites these initial values with grays.
		/// </summary>
		private Color MenuSecondFontColor1 = Color.FromArgb(Convert.ToInt32("1E", 16), Convert.ToInt32("C9", 16), Convert.ToInt32("D5", 16));
		private Color MenuSecondFontColor2 = Color.FromArgb(Convert.ToInt32("4B", 16), Convert.ToInt32("D3", 16), Convert.ToInt32("DD", 16));
		private Color MenuSecondFontColor3 = Color.FromArgb(Convert.ToInt32("1A", 16), Convert.ToInt32("B4", 16), Convert.ToInt32("C1", 16));

		/// <summary>
		/// FirstMenuHeight is the height of the first-level row. SecondMenuHeight is the height of
		/// each row of the sub-item grid.
		/// </summary>
		private int FirstMenuHeight = 40;
        private int SecondMenuHeight = 34;
		private Font FontFirstMenu = new Font("微软雅黑", 9F);
		private Font FontSecondMenu = new Font("微软雅黑", 10F);

        /// <summary>
        /// 自定义绘制
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            //如果没项目 不绘制
            if (items == null || items.Count == 0)
            {
                base.OnPaint(e);
                return;
            }

            // First-level columns are a fifth of the width and sub-item columns a quarter. For
            // example, a width of 500 gives columns of 100 and 125 pixels.
            int width = this.Width / 5;
            int twidth = this.Width / 4;
            // In a control at least 108 pixels tall, the first-level row starts at Y = 68 and the
            // sub-item grid starts at Y = 0, so the sub-items sit above the row.
            Rectangle rectItem = new Rectangle(0, 68, width, FirstMenuHeight);
            Rectangle rectSubItem = new Rectangle(0, 0, twidth, SecondMenuHeight);

            // 108 is 68 + 40, the bottom of the row at its normal position. A shorter control puts
            // the row at the top and starts the sub-item rectangle empty.
            if (this.Height < 108)
            {
                rectItem = new Rectangle(0, 0, width, 40);
                rectSubItem = new Rectangle(0, 0, 0, 0);
            }

			// A single brush serves every fill in this paint. DrawListItem changes its Color for
			// each item, and the finally block disposes it.
			SolidBrush sb = new SolidBrush(MenuFirstBackColor1);
			//如果当前选中没有项目 则默认选择第一项
			if (selectItem == null)
            {
                // Selecting the first item during paint is what makes the first item the default.
                // Until a paint has run, GetMenuFirstName still returns null.
                selectItem = items[0];
            }
			
			try
			{
		
				//绘制背景
				if (this.Height < 108)
				{
					// Fills the strip behind the first-level row across the full width, so columns
					// past the last item still show the idle colour.
					g.FillRectangle(sb, new Rectangle(0, 0, Width, 40));
				}
				else
				{
					g.FillRectangle(sb, new Rectangle(0, 68, Width, 40));
				}
				//循环项目 一次绘制菜单
				for (int i = 0, iCount = items.Count; i < iCount; i++)
				{
					//绘制当前所有项
					DrawListItem(g, items[i], rectItem, sb);

					//绘制当前选中项下面的子项目
					if (items[i].Equals(selectItem))
					{
						// The grid is reset to the top for the selected item. After drawing cell
						// j, the rectangle moves as follows. When j % 4 is 2, the next cell is the
						// last column and its width is Width - 3 * twidth, so it absorbs the
						// rounding. When j % 4 is 3, the grid wraps to X = 0 one row lower. For
						// example, a width of 502 gives twidth 125 and cells at X = 0, 125, 250
						// and 375, the last 127 wide; the fifth cell is then at X = 0, Y = 34.
						rectSubItem.Y = 0;
						for (int j = 0, jCount = items[i].SubItems.Count; j < jCount; j++)
						{
							rectSubItem.Height = SecondMenuHeight;
							DrawSubItem(g, items[i].SubItems[j], rectSubItem, sb);

							if ((j % 4) == 2)
							{
								rectSubItem.Width = Width - 3 * twidth;
								rectSubItem.X = rectSubItem.X + twidth;
							}
							else if ((j % 4) == 3)
							{
								if (j > 0)
								{
									rectSubItem.Y = rectSubItem.Bottom;
									rectSubItem.X = 0;
									rectSubItem.Width = twidth;
								}
								else
								{
									rectSubItem.X = rectSubItem.X + twidth;
									rectSubItem.Width = twidth;
								}
							}
							else
							{
								rectSubItem.X = rectSubItem.X + twidth;
								rectSubItem.Width = twidth;
							}
						}
					}

					// Records the bounds that OnMouseMove, OnClick, OnMouseDown and OnMouseUp
					// hit-test against.
					items[i].Bounds = new Rectangle(rectItem.Location, rectItem.Size);
					// Each step resets the width to one column and moves right by one column.
					// After the fifth item (i == 4), the next rectangle starts at X = 5 * width
					// with width Width - 4 * width. For example, a width of 502 places it at X =
					// 500 with a width of 102.
					rectItem.Width = width;
					rectItem.X = rectItem.X + width;
					if (i == 4)
					{
						rectItem.Width = Width - 4 * width;
					}
				}
			}
				catch
				{
			}
			finally
			{
				sb.Dispose();
			}
            base.OnPaint(e);
        }

        /// <summary>
        /// 鼠标移动事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // The pointer position is kept because OnClick, OnMouseDown and OnMouseUp hit-test
            // this stored point, not their own event arguments.
            m_ptMousePos = e.Location;
            if (items != null)
            {
                // The first-level row is checked before the sub-items, and only the selected
                // item's sub-items are tested. Each hit returns early, so base.OnMouseMove, and
                // with it the MouseMove event, runs only when the pointer is over no item.
                for (int i = 0, count = items.Count; i < count; i++)
                {
                    //指向的项目如果是当前正在指向的项目 直接退出 没必要进行下面的操作
                    if (items[i].Bounds.Contains(m_ptMousePos))
                    {
                        // Entering a first-level item clears any sub-item hover. This keeps at
                        // most one hover highlight at a time.
                        ClearSubItemMouseOn();
						if (items[i].Equals(m_mouseOnItem))
						{
                            this.Cursor = Cursors.Hand;
                            return;
                        }
                        else
                        {
                            // The old hover area is invalidated before the new item is stored, so
                            // both cells repaint with their new colours.
                            ClearItemMouseOn();
                            m_mouseOnItem = items[i];
                            this.Cursor = Cursors.Hand;
                            Invalidate(new Rectangle(m_mouseOnItem.Bounds.X, m_mouseOnItem.Bounds.Y, m_mouseOnItem.Bounds.Width, m_mouseOnItem.Bounds.Height));
                            return;
                        }
                    }
                    else
                    {
                        if (items[i].Equals(selectItem))
                        {
                            for (int j = 0, j_count = items[i].SubItems.Count; j < j_count; j++)
                            {
                                //指向的项目如果是当前正在指向的项目 直接退出 没必要进行下面的操作
                                if (items[i].SubItems[j].Bounds.Contains(m_ptMousePos))
                                {
                                    // Moving onto a sub-item drops the first-level hover in the
                                    // same way.
                                    ClearItemMouseOn();
                                    if (items[i].SubItems[j].Equals(m_mouseOnSubItem))
                                    {
                                        this.Cursor = Cursors.Hand;
                                        return;
                                    }
                                    else
                                    {
                                        ClearSubItemMouseOn();
                                        m_mouseOnSubItem = items[i].SubItems[j];
                                        this.Cursor = Cursors.Hand;
                                        Invalidate(new Rectangle(m_mouseOnSubItem.Bounds.X, m_mouseOnSubItem.Bounds.Y, m_mouseOnSubItem.Bounds.Width, m_mouseOnSubItem.Bounds.Height));
                                        return;
                                    }
                                }
                            }
                        }
                    }

                }
            }

            //鼠标移出 这两个循环抽到下面处理 避免循环报错
            this.Cursor = Cursors.Arrow;
            ClearItemMouseOn();
            ClearSubItemMouseOn();

            base.OnMouseMove(e);
        }

        /// <summary>
        /// 鼠标单击
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            // Clicking a first-level item selects it, repaints the whole control to show its
            // sub-items, and raises ClickMenu with MenuType.First and an empty second name.
            // Clicking the item that is already selected raises ClickMenu again but returns before
            // base.OnClick, so the Click event is not raised in that case.
            foreach (MenuItem11 item in Items)
            {
                if (item.Bounds.Contains(m_ptMousePos))
                {
					if (item.Equals(selectItem))
					{
						if (ClickMenu != null)
						{
							ClickMenu(this, new MenuClickArgs(MenuType.First, item.MenuTitle, ""));
						}
						return;
					}
					else
                    {
						selectItem = item;
						if (ClickMenu != null)
						{
							ClickMenu(this, new MenuClickArgs(MenuType.First, item.MenuTitle, ""));
						}
						Invalidate();
						break;
					}
                }
            }
            base.OnClick(e);
        }
        /// <summary>
        /// 鼠标移除
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
        {
            ClearItemMouseOn();
            ClearSubItemMouseOn();
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Pressing on a sub-item of the selected item makes it the selected sub-item and repaints
        /// only its cell. Pressing on a first-level item returns at once, without calling
        /// base.OnMouseDown.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            foreach (MenuItem11 item in Items)
            {
                if (item.Bounds.Contains(m_ptMousePos))
                {
                    //鼠标点击的位置如果是菜单就无视
                    return;
                }
                if (item.Equals(selectItem))
                {
                    // The check on this item's own Bounds runs first in each iteration, but
                    // sub-items and the first-level row occupy separate rectangles, so the two
                    // tests do not compete.
                    for (int i = 0, j_count = item.SubItems.Count; i < j_count; i++)
                    {
                        if (item.SubItems[i].Bounds.Contains(m_ptMousePos))
                        {
                            ClearSubItemMouseOn();
                            if (!item.SubItems[i].Equals(selectSubItem))
                            {
                                ClearSubItemSelected();
                                selectSubItem = item.SubItems[i];
                                Invalidate(new Rectangle(selectSubItem.Bounds.X, selectSubItem.Bounds.Y, selectSubItem.Bounds.Width, selectSubItem.Bounds.Height));
                            }
                        }
                    }
                }
            }


            base.OnMouseDown(e);
        }

        /// <summary>
        /// Releasing over any sub-item of the selected item reports selectSubItem, which
        /// OnMouseDown set. For example, pressing on x and releasing on y reports x. That selection
        /// stays highlighted until a release lands away from both the row and the sub-items, which
        /// clears it.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {

            foreach (MenuItem11 item in Items)
            {
                if (item.Bounds.Contains(m_ptMousePos))
                {
                    //鼠标点击的位置如果是菜单就无视
                    return;
                }
                if (item.Equals(selectItem))
                {
                    for (int i = 0, j_count = item.SubItems.Count; i < j_count; i++)
                    {
                        if (item.SubItems[i].Bounds.Contains(m_ptMousePos))
                        {
                            // No report is made when the press did not land on a sub-item, because
                            // selectSubItem is then null.
                            if (ClickMenu != null && selectSubItem != null)
                            {
                                ClickMenu(this, new MenuClickArgs(MenuType.Second, selectItem.MenuTitle, selectSubItem.SubItemTitle));
                            }
                            return;
                        }
                    }
                }
            }
            ClearSubItemSelected();
            base.OnMouseUp(e);
        }

		/// <summary>
		/// Payload of ClickMenu. SecondMenuName is an empty string for first-level clicks and the
		/// sub-item title for second-level clicks.
		/// </summary>
		public class MenuClickArgs
		{
			public MenuType type;
			public string FirstMenuName = "";
			public string SecondMenuName = "";
			public MenuClickArgs(MenuType type1, string FirstMenuName11, string SecondMenuName1)
			{
				this.type = type1;
				this.FirstMenuName = FirstMenuName11;
				this.SecondMenuName = SecondMenuName1;
			}
		}
		/// <summary>
		/// 自定义鼠标事件
		/// </summary>
		public event ClickEmptytHandler ClickMenu;
		//鼠标点击事件
		public delegate void ClickEmptytHandler(object sender, MenuClassify.MenuClickArgs args);
        #region Private Method

        /// <summary>
        /// 绘制每个项目背景
        /// </summary>
        /// <param name="g"></param>
        /// <param name="item"></param>
        /// <param name="rectItem"></param>
        /// <param name="sb"></param>
        private void DrawListItem(Graphics g, MenuItem11 item, Rectangle rectItem, SolidBrush sb)
        {
			// Selected takes precedence over hovered. An item that is both selected and hovered
			// shows the selected colours.
			sb.Color = MenuFirstBackColor1;
			Color fontcolor = MenuFirstFontColor1;
			if (item.Equals(selectItem))
			{
				sb.Color = MenuFirstBackColor3;
				fontcolor = MenuFirstFontColor3;
			}
			else if (item.Equals(m_mouseOnItem))
			{
				sb.Color = MenuFirstBackColor2;
				fontcolor = MenuFirstFontColor2;
			}
			//计算字符的高度 和宽度 ，为了保证居中使用 
			SizeF itemSize = g.MeasureString(item.MenuTitle, FontFirstMenu);
			// The cast applies to the difference before the integer division. For example, a 100 x
			// 40 cell with text measuring 48 x 17 gives horizontal 26 and vertical 23 / 2 = 11.
			// Text wider than the cell gives a negative offset and starts left of the cell.
			int vertical = (int)(rectItem.Height - itemSize.Height) / 2;
			int horizontal = (int)(rectItem.Width - itemSize.Width) / 2;

			Point ptString = new Point(rectItem.X + horizontal, rectItem.Y + vertical);
			g.FillRectangle(sb, rectItem);
			g.DrawString(item.MenuTitle, FontFirstMenu, new SolidBrush(fontcolor), ptString);

			//记录绘制的矩形
			item.Bounds = new Rectangle(rectItem.Location, rectItem.Size);
        }

        /// <summary>
        /// 绘制二级菜单
        /// </summary>
        /// <param name="g"></param>
        /// <param name="subItem"></param>
        /// <param name="rectSubItem"></param>
        /// <param name="sb"></param>
        protected virtual void DrawSubItem(Graphics g, MenuSubItem11 subItem, Rectangle rectSubItem, SolidBrush sb)
        {
			// Overrides must still assign subItem.Bounds, because the mouse handlers find
			// sub-items only through those bounds. As in DrawListItem, the selected colour takes
			// precedence over the hover colour.
			Color fontcolor = MenuSecondFontColor1;
			if (subItem.Equals(selectSubItem))
			{
				fontcolor =MenuSecondFontColor3;
			}
			else if (subItem.Equals(m_mouseOnSubItem))
			{
				fontcolor = MenuSecondFontColor2;
			}

			//计算字符的高度 ，为了保证垂直居中使用 
			float hh = g.MeasureString(subItem.SubItemTitle, FontSecondMenu).Height;
			SizeF sizeTemp = g.MeasureString(subItem.SubItemTitle, FontSecondMenu);
			int vertical = (int)(rectSubItem.Height - hh) / 2;
			// Text starts leftmargin pixels inside the cell and is vertically centred by the same
			// integer arithmetic as DrawListItem. No background is filled, so the cell shows
			// whatever the control already drew there.
			Point ptString = new Point(rectSubItem.X + this.leftmargin, rectSubItem.Y + vertical);
			//超出宽度 显示省略号

			string strTemp = subItem.SubItemTitle;
			// Shortening starts only when the full title is wider than the whole cell. The prefix
			// search then limits itself to the cell width minus leftmargin. Prefixes of 1, 2 and
			// more characters are each measured with "..." appended. When prefix i first
			// overflows, i - 1 characters are kept; for example, if "ab..." overflows, "a..." is
			// drawn. If even one character overflows, only "..." remains, and if no prefix
			// overflows, the full title is drawn.
			if (sizeTemp.Width > rectSubItem.Width)
			{
				string strJ = "";
				for (int i = 1; i < subItem.SubItemTitle.Length; i++)
				{
					strJ = subItem.SubItemTitle.Substring(0, i) + "...";
					sizeTemp = g.MeasureString(strJ, FontSecondMenu);
					if (sizeTemp.Width > rectSubItem.Width-this.leftmargin)
					{
						strTemp = subItem.SubItemTitle.Substring(0, i-1) + "...";
						break;
					}
				}
			}

			g.DrawString(strTemp, FontSecondMenu, new SolidBrush(fontcolor), ptString);
			//记录绘制的矩形
			subItem.Bounds = new Rectangle(rectSubItem.Location, rectSubItem.Size);
		}

        /// <summary>
        /// 清除鼠标指向的元素
        /// </summary>
        private void ClearItemMouseOn()
        {
            // The old hover cell is invalidated before the reference is dropped, so it repaints in
            // its idle colours.
            if (m_mouseOnItem != null)
            {
                Invalidate(new Rectangle(m_mouseOnItem.Bounds.X, m_mouseOnItem.Bounds.Y, m_mouseOnItem.Bounds.Width, m_mouseOnItem.Bounds.Height));
                m_mouseOnItem = null;
            }
        }

        ///<summary>
        ///清除鼠标指向的子元素
        ///</summary>
        private void ClearSubItemMouseOn()
        {
            if (m_mouseOnSubItem != null)
            {
                Invalidate(new Rectangle(m_mouseOnSubItem.Bounds.X, m_mouseOnSubItem.Bounds.Y, m_mouseOnSubItem.Bounds.Width, m_mouseOnSubItem.Bounds.Height));
                m_mouseOnSubItem = null;
            }
        }

        /// <summary>
        /// 清除选中的元素
        /// </summary>
        private void ClearItemSelected()
        {
            // Clears the first-level selection. The next paint then selects the first item again.
            if (selectItem != null)
            {
                Invalidate(new Rectangle(selectItem.Bounds.X, selectItem.Bounds.Y, selectItem.Bounds.Width, selectItem.Bounds.Height));
                selectItem = null;
            }
        }
        /// <summary>
        /// 清除选中的子元素
        /// </summary>
        private void ClearSubItemSelected()
        {
            // Invalidates the old sub-item cell so its highlight disappears on the next paint.
            if (selectSubItem != null)
            {
                Invalidate(new Rectangle(selectSubItem.Bounds.X, selectSubItem.Bounds.Y, selectSubItem.Bounds.Width, selectSubItem.Bounds.Height));
                selectSubItem = null;
            }
        }

        #endregion
        #region Component Designer generated code
        /// <summary>
        /// Dispose( bool disposing )  用来清理所有正在使用的资源.
        /// </summary>
        /// <param name="disposing">如果是 managed ， 为 true ； 否则为 unmanaged 。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes only the component container; the base class then releases the window.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #region 自定义代码中的退回
        /// <summary>
        /// Growable array of first-level items. Slots from 0 to count - 1 are live. Every mutating
        /// method except the indexer setter repaints the owner, and the adding methods set each
        /// item's OwnerChatListBox.
        /// </summary>
        public class MenuItemCollection : IList
        {
            private int count = 0;
            public int Count
            {
                get { return count; }
            }

            private MenuItem11[] m_arrItem;
            private MenuClassify owner;

            public MenuItemCollection(MenuClassify owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The first allocation takes max(elements, 4) slots. Later growth takes max(count +
            /// elements, twice the current length). For example, a full array of 4 receiving one
            /// more item grows to 8, while adding 10 at count 4 grows straight to 14.
            /// </summary>
            private void EnsureSpace(int elements)
            {
                if (m_arrItem == null)
                {
                    m_arrItem = new MenuItem11[System.Math.Max(elements, 4)];
                }
                else
                {
                    if ((this.count + elements) > m_arrItem.Length)
                    {
                        MenuItem11[] sTemp = new MenuItem11[System.Math.Max(this.count + elements, m_arrItem.Length * 2)];
                        this.m_arrItem.CopyTo(sTemp, 0);
                        this.m_arrItem = sTemp;
                    }
                }
            }

            public int IndexOf(MenuItem11 item)
            {
                // The search covers only the slots below count. Matching
                // follows MenuItem11.Equals.
                if (m_arrItem == null)
                {
                    return -1;
                }
                return System.Array.IndexOf(m_arrItem, item, 0, count);
            }

            /// <summary>
            /// A null item throws ArgumentNullException. An item equal to a stored one, as judged
            /// by IndexOf, is silently skipped.
            /// </summary>
            public void Add(MenuItem11 item)
            {
                if (item == null)
                {
                    throw new System.ArgumentNullException("Item cannot be null");
                }

                this.EnsureSpace(1);

                if (-1 == this.IndexOf(item))
                {
                    item.OwnerChatListBox = owner;
                    this.m_arrItem[this.count++] = item;
                    owner.Invalidate();
                }
            }

            /// <summary>
            /// Space for the whole array is reserved first. A null element throws partway through,
            /// leaving the earlier elements added. The finally block still repaints the owner.
            /// Duplicates within the argument are skipped too, because IndexOf already sees the
            /// earlier copies.
            /// </summary>
            public void AddRange(MenuItem11[] items)
            {
                if (items == null)
                {
                    throw new System.ArgumentNullException("Items cannot be null");
                }

                this.EnsureSpace(items.Length);

                try
                {
                    foreach (MenuItem11 item in items)
                    {
                        if (item == null)
                        {
                            throw new System.ArgumentNullException("Item cannot be null");
                        }

                        if (-1 == this.IndexOf(item))
                        {
                            item.OwnerChatListBox = owner;
                            this.m_arrItem[this.count++] = item;
                        }
                    }
                }
                finally
                {
                    owner.Invalidate();
                }
            }

            /// <summary>
            /// Removes only the first match. An item that is not present is ignored.
            /// </summary>
            public void Remove(MenuItem11 item)
            {
                int j = IndexOf(item);

                if (-1 != j)
                {
                    RemoveAt(j);
                }
            }

            /// <summary>
            /// Shifts the later slots left by one. For example, removing index 0 from [a, b, c]
            /// leaves [b, c] with count 2.
            /// </summary>
            public void RemoveAt(int index)
            {
                if (index < 0 || index >= count)
                {
                    throw new System.IndexOutOfRangeException("Index was outside the bounds of the array");
                }

                count--;
                for (int i = index, iCount = count; i < iCount; i++)
                {
                    this.m_arrItem[i] = this.m_arrItem[i + 1];
                }

                owner.Invalidate();
            }

            /// <summary>
            /// The array itself is dropped, so the next Add allocates a fresh one with 4 slots.
            /// </summary>
            public void Clear()
            {
                this.count = 0;
                this.m_arrItem = null;

                owner.Invalidate();
            }

            /// <summary>
            /// The index must already be occupied, so an empty collection or index == count throws
            /// instead of appending; use Add for those cases. Unlike Add, Insert stores an item
            /// even when an equal one is already present. Slots from index onward shift right by
            /// one.
            /// </summary>
            public void Insert(int index, MenuItem11 item)
            {
                if (index < 0 || index >= count)
                {
                    throw new System.IndexOutOfRangeException("Index was outside the bounds of the array");
                }

                if (item == null)
                {
                    throw new System.ArgumentNullException("Item cannot be null");
                }

                this.EnsureSpace(1);

                for (int i = this.count; i > index; i--)
                {
                    this.m_arrItem[i] = this.m_arrItem[i - 1];
                }

                item.OwnerChatListBox = owner;
                this.m_arrItem[index] = item;
                this.count++;

                owner.Invalidate();
            }

            public bool Contains(MenuItem11 item)
            {
                return -1 == this.IndexOf(item) ? false : true;
            }

            public void CopyTo(System.Array array, int index)
            {
                if (array == null)
                {
                    throw new System.ArgumentNullException("array cannot be null");
                }

                // Only the live slots are copied; an empty collection copies nothing.
                if (this.m_arrItem != null) Array.Copy(this.m_arrItem, 0, array, index, this.count);
            }

            /// <summary>
            /// Both accessors reject indexes outside 0 to count - 1. The setter stores the value as
            /// given, without setting its owner or repainting.
            /// </summary>
            public MenuItem11 this[int index]
            {
                get
                {
                    if (index < 0 || index >= this.count)
                    {
                        throw new System.IndexOutOfRangeException("Index was outside the bounds of the array");
                    }
                    return this.m_arrItem[index];
                }
                set
                {
                    if (index < 0 || index >= count)
                    {
                        throw new System.IndexOutOfRangeException("Index was outside the bounds of the array");
                    }
                    this.m_arrItem[index] = value;
                }
            }

            #region IList 成员

            /// <summary>
            /// Any value that is not a MenuItem11, including null, throws ArgumentException.
            /// Because Add skips duplicates, the returned index can belong to an equal item that
            /// was already stored.
            /// </summary>
            int System.Collections.IList.Add(object value)
            {
                if (!(value is MenuItem11))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                this.Add((MenuItem11)value);
                return this.IndexOf((MenuItem11)value);
            }

            void System.Collections.IList.Clear()
            {
                this.Clear();
            }

            bool System.Collections.IList.Contains(object value)
            {
                if (!(value is MenuItem11))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                return this.Contains((MenuItem11)value);
            }

            int System.Collections.IList.IndexOf(object value)
            {
                if (!(value is MenuItem11))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                return this.IndexOf((MenuItem11)value);
            }

            void System.Collections.IList.Insert(int index, object value)
            {
                if (!(value is MenuItem11))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                this.Insert(index, (MenuItem11)value);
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
                if (!(value is MenuItem11))
                {
                    throw new ArgumentException("Value cannot convert to ListItem");
                }
                this.Remove((MenuItem11)value);
            }

            void System.Collections.IList.RemoveAt(int index)
            {
                this.RemoveAt(index);
            }

            object System.Collections.IList.this[int index]
            {
                get
                {
                    return this[index];
                }
                set
                {
                    if (!(value is MenuItem11))
                    {
                        throw new ArgumentException("Value cannot convert to ListItem");
                    }
                    this[index] = (MenuItem11)value;
                }
            }

            #endregion

            #region ICollection 成员

            void System.Collections.ICollection.CopyTo(Array array, int index)
            {
                this.CopyTo(array, index);
            }

            int System.Collections.ICollection.Count
            {
                get { return this.count; }
            }

            bool System.Collections.ICollection.IsSynchronized
            {
                get { return true; }
            }

            object System.Collections.ICollection.SyncRoot
            {
                get { return this; }
            }

            #endregion

            #region IEnumerable 成员

            /// <summary>
            /// Yields the live slots in order. The loop re-reads count on every step and does not
            /// detect changes made to the collection during enumeration.
            /// </summary>
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                for (int i = 0; i < this.count; i++)
                {
                    yield return m_arrItem[i];
                }
            }
            #endregion
        }

		#endregion
		#endregion
	}
}
