/*
 * Turns a small form into a scrolling drop-down list: each AddItem call stacks absolutely
 * positioned labels down panel1, advances CurrentHeight by one row and records the entry in
 * Selectitem. The two-argument AddItem builds each row from a left country label and a right
 * area-code label. The one-argument AddItem builds full-width single labels, and on its first call
 * it puts a title row chosen from ComTyp and a one-pixel divider in front of them. Whichever
 * overload ran last sets Type1, which decides whether hover colours one label or its whole row,
 * and clicking any label raises SelectClick with an area code. Widths, ItemCout and ComTyp are
 * read when labels are created, so set them before adding items.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;

namespace solnotra
{
    #region 下拉Panel

    /// <summary>
    /// 下拉Panel
    /// </summary>
    public partial class ComboxPanel : Form
    {

        #region 封装Item类
        /// <summary>
        /// 内部item类
        /// </summary>
        public class Item
        {
            /// <summary>
            /// Top-left of the entry's row inside panel1's content, taken from CurrentHeight when
            /// the entry is added; the constructor replaces these field defaults.
            /// </summary>
            public Point location = new Point(0, 0);
            public string CountryName = "中国";
            public string AreaCode = "+86";
            public Item(string CountryName1, string AreaCode1, Point location1)
            {
                this.CountryName = CountryName1;
                this.AreaCode = AreaCode1;
                this.location = location1;
            }

        }
        #endregion


        /*项目开始高度（内部调节）*/
        int ItemHeight = 36;
        /// <summary>
        /// One entry per added row, in the order added; in single-column mode the first entry is
        /// the title, and its empty AreaCode makes Label_Click skip the country-to-code lookup.
        /// </summary>
        List<Item> Selectitem = null;//选择列表
        /// <summary>
        /// Y position for the next row, growing by _ItemHeight per row and by 1 for the divider;
        /// nothing resets it, so rows only accumulate.
        /// </summary>
        int CurrentHeight = 0;
        public ComboxType _ComType = ComboxType.wholeArea;
        /// <summary>
        /// Width of the country label and x position of the area-code label in two-column rows.
        /// </summary>
        int _LableCountryWidth = 100;
        int _LabelAreaCodeWith = 50;
        /*向右偏移距离*/
        int RightMargin = 10;
        /// <summary>
        /// Left text padding for country and single-column labels, while RightMargin is the right
        /// padding of area-code labels.
        /// </summary>
        int LeftMargin = 12;
        int _ItemCout = 10;
        int _PanelWidth = 200;
        int _PanelHeight = 200;
        /// <summary>
        /// Row height used for layout; the constructors give it and ItemHeight the same value, and
        /// ItemCout compares against ItemHeight.
        /// </summary>
        int _ItemHeight = 36;

        /// <summary>
        /// Layout mode of the most recently called AddItem overload, read by the hover handlers.
        /// </summary>
        PanelType Type1 = PanelType.TwoRows;
        Color coloritemon = System.Drawing.Color.Gainsboro;
        /*是否添加标题*/
        bool AddTitle = false;


        #region 滚动条2005版本实现
        /// <summary>
        /// Win32 call; in panel1_Paint, bar 0 selects the horizontal scroll bar and show 0 hides
        /// it.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int ShowScrollBar(IntPtr hWnd, int bar, int show);
        /// <summary>
        /// Hides panel1's horizontal scroll bar again on every repaint, so only vertical scrolling
        /// stays visible.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            Control c = (Control)sender;
            ShowScrollBar(c.Handle, 0, 0);
        }
        #endregion

        #region 枚举区域
        /// <summary>
        /// panel类型区分
        /// </summary>
        private enum PanelType
        {
            OneRow,
            TwoRows
        }


        /// <summary>
        /// 区分下拉含有国家地区还是全部地区全部行业
        /// </summary>
        public enum ComboxType
        {
            /// <summary>
            /// 全部地区
            /// </summary>
            wholeArea,
            /// <summary>
            /// 二级地区
            /// </summary>
            secondary,
            /// <summary>
            /// 全部行业
            /// </summary>
            wholeIndustry,
            /// <summary>
            /// 二级行业
            /// </summary>
            secondaryIndustry
        }

        #endregion


        #region Get区域


        #region 属性区域

        /// <summary>
        /// 下拉panel种类
        /// </summary>
        public ComboxType ComTyp
        {
            set { _ComType = value; }
            get { return _ComType; }
        }

        /// <summary>
        /// 左边国名偏移量作为控件宽使用（基础设置）
        /// </summary>
        public int LableCountryWidth
        {
            set { _LableCountryWidth = value; }
            get { return _LableCountryWidth; }
        }
        /// <summary>
        /// 右边区号偏移量设置控件宽（基础设置）
        /// </summary>
        public int LabelAreaCodeWith
        {
            set { _LabelAreaCodeWith = value; }
            get { return _LabelAreaCodeWith; }
        }
        /// <summary>
        /// 展示条目数量（以ItemHeight高度为基准）
        /// </summary>
        public int ItemCout
        {
            set
            {
                _ItemCout = value;
                // Area-code labels get wider right padding when more items are requested than fit
                // in panel1. Example: a height of 220 with ItemHeight 36 fits about 6.1 rows, so
                // ItemCout 10 gives RightMargin 30 and ItemCout 5 gives 10. Only labels created
                // after this change pick it up.
                if (panel1.Height * 1.0 / ItemHeight < _ItemCout)
                {
                    RightMargin = 30;
                }
                else
                {
                    RightMargin = 10;
                }
            }
            get
            {
                return _ItemCout;
            }
        }
        /// <summary>
        /// 下拉展示panel宽度
        /// </summary>
        public int PanelWidth
        {
            // Resizes the form itself; existing labels keep their widths, because AddItem sizes
            // them from this.Width at the moment they are created.
            set { this.Width = value; _PanelWidth = value; }
            get { return _PanelWidth; }
        }
        /// <summary>
        /// 下拉展示panel高度
        /// </summary>
        public int PanelHeight
        {
            set { this.Height = value; _PanelHeight = value; }
            get { return _PanelHeight; }
        }

        /// <summary>
        /// 悬浮颜色
        /// </summary>
        public Color ColorItemOn
        {
            set { coloritemon = value; }
            get { return coloritemon; }
        }



        #endregion




        #endregion






        #region  构造函数
        /// <summary>
        /// 默认大小panel方式构造函数
        /// </summary>
        public ComboxPanel(int ItemHeight)
        {
            InitializeComponent();
            // Both row-height fields take the same value, and nothing later changes either.
            this.ItemHeight = _ItemHeight = ItemHeight;
            Selectitem = new List<Item>();
            this.ShowInTaskbar = false;
        }
        /// <summary>
        /// 指定大小panel方式构造函数
        /// </summary>
        public ComboxPanel(int ItemHeight, int width, int height)
        {
            InitializeComponent();
            this.ItemHeight = _ItemHeight = ItemHeight;
            // Width and height go straight to the form, so _PanelWidth and _PanelHeight keep their
            // default of 200 until PanelWidth or PanelHeight is assigned.
            this.Width = width;
            this.Height = height;
            Selectitem = new List<Item>();
            this.ShowInTaskbar = false;
        }
        #endregion

        #region 公开方法


        /// <summary>
        /// 添加下拉子项(添加地区到panel控件的items函数)
        /// </summary>
        /// <param name="CountryName">国家名</param>
        /// <param name="AreaCode">区号名</param>
        public void AddItem(string CountryName, string AreaCode)
        {
            // Two-column mode makes the hover handlers pair controls by index, which relies on
            // panel1 holding only country/code label pairs added in order.
            Type1 = PanelType.TwoRows;
            // Scrolling back to the top first makes a new control's Location equal its position in
            // the content, so CurrentHeight can serve as an absolute y.
            panel1.AutoScrollPosition = new Point(0, 0);
            // Pass 0 adds the country label and pass 1 the area-code label, so each country label
            // lands at an even index of panel1.Controls and its code label at the next odd index.
            for (int i = 0; i < 2; i++)
            {
                Label LabelArea = new Label();
                /*margin设置为0:用于解决Dock填充时产生的周围空隙*/
                LabelArea.Margin = new Padding(0, 0, 0, 0);
                LabelArea.Font = new System.Drawing.Font("微软雅黑", 10F);
                LabelArea.AutoSize = false;
                //Label重绘
                LabelArea.MouseEnter += Label_MouseEnter;
                LabelArea.MouseLeave += Label_MouseLeava;
                if (i == 0)
                {
                    LabelArea.Text = CountryName;
                    LabelArea.Location = new System.Drawing.Point(0, CurrentHeight);
                    LabelArea.Size = new System.Drawing.Size(_LableCountryWidth, _ItemHeight);
                    LabelArea.Padding = new Padding(LeftMargin, 0, 0, 0);
                    LabelArea.TextAlign = ContentAlignment.MiddleLeft;
                }
                else
                {
                    LabelArea.Text = AreaCode;
                    LabelArea.Location = new System.Drawing.Point(_LableCountryWidth, CurrentHeight);
                    // The code label fills the rest of the form's current width: with a form 180
                    // wide and a country width of 100 it is 80 wide, its text right-aligned inside
                    // RightMargin.
                    LabelArea.Size = new System.Drawing.Size(this.Width - _LableCountryWidth, _ItemHeight);
                    LabelArea.Padding = new Padding(0, 0, RightMargin, 0);
                    LabelArea.TextAlign = ContentAlignment.MiddleRight;

                }
                LabelArea.MouseClick += new MouseEventHandler(Label_Click);
                panel1.Controls.Add(LabelArea);
            }


            // The entry stores the row's top before CurrentHeight advances; with rows 36 high, the
            // third pair is recorded at y 72.
            Item item = new Item(CountryName, AreaCode, new Point(0, CurrentHeight));
            CurrentHeight += _ItemHeight;
            Selectitem.Add(item);
        }



        /// <summary>
        /// 添加地区到panel控件的items函数
        /// </summary>
        public void AddItem(string Area)
        {
            // Single-column mode makes hover colour only the label under the mouse.
            Type1 = PanelType.OneRow;
            panel1.AutoScrollPosition = new Point(0, 0);
            /*添加标题(前置)*/
            if (!AddTitle)
            {
                // Runs only on the first single-column call and adds a clickable title row and a
                // divider ahead of the first area.
                Label LabelArea = new Label();
                LabelArea.AutoSize = false;
                //Label重绘
                LabelArea.MouseEnter += Label_MouseEnter;
                LabelArea.MouseLeave += Label_MouseLeava;

                LabelArea.Location = new System.Drawing.Point(0, CurrentHeight);
                LabelArea.Size = new System.Drawing.Size(this.Width, _ItemHeight);
                LabelArea.Padding = new Padding(LeftMargin, 0, 0, 0);
                LabelArea.TextAlign = ContentAlignment.MiddleCenter;
                LabelArea.Margin = new Padding(0, 0, 0, 0);
                LabelArea.MouseClick += new MouseEventHandler(Label_Click);
                LabelArea.Font = new System.Drawing.Font("微软雅黑", 10F);

                // The title text and its Selectitem entry follow ComTyp, one per ComboxType value,
                // each with an empty AreaCode.
                if (this._ComType == ComboxType.wholeArea)
                {
                    LabelArea.Text = "全部地区";
                    /*添加全部地区*/
                    Item item = new Item("全部地区", "", new Point(0, CurrentHeight));
                    Selectitem.Add(item);
                }
                if (this._ComType == ComboxType.secondary)
                {
                    LabelArea.Text = "二级地区";
                    Item item = new Item("二级地区", "", new Point(0, CurrentHeight));
                    Selectitem.Add(item);
                }
                //全部行业||二级行业
                if (this._ComType == ComboxType.wholeIndustry)
                {
                    LabelArea.Text = "全部行业";
                    Item item = new Item("全部行业", "", new Point(0, CurrentHeight));
                    Selectitem.Add(item);
                }

                if (this._ComType == ComboxType.secondaryIndustry)
                {
                    LabelArea.Text = "二级行业";
                    Item item = new Item("二级行业", "", new Point(0, CurrentHeight));
                    Selectitem.Add(item);

                }
         

                CurrentHeight += _ItemHeight;
                this.panel1.Controls.Add(LabelArea);


                /*添加分割线*/
                PictureBox pic = new PictureBox();
                pic.Image = global::CustomControl.Properties.Resources.fen_ge_xian_3;
                pic.Size = new Size(this.Width, 1);
                pic.Margin = new Padding(0, 0, 0, 0);
                pic.Padding = new Padding(0, 0, 0, 0);
                // The divider's y is the title's height, which matches the title's bottom when the
                // title is the first row; CurrentHeight then moves one pixel, so with 36-high rows
                // the divider is at 36 and the first area at 37.
                pic.Location = new System.Drawing.Point(0, LabelArea.Height);
                pic.SizeMode = PictureBoxSizeMode.StretchImage;
                this.panel1.Controls.Add(pic);
                CurrentHeight += 1;
                /*添加标题完成*/
                AddTitle = true;

            }

            /*具体地区添加*/
            Label Area1 = new Label();
            Area1.AutoSize = false;
            //Label重绘
            Area1.MouseEnter += Label_MouseEnter;
            Area1.MouseLeave += Label_MouseLeava;
            Area1.Font = new System.Drawing.Font("微软雅黑", 10F);
            Area1.Text = Area;
            Area1.Location = new System.Drawing.Point(0, CurrentHeight);
            Area1.Size = new System.Drawing.Size(this.Width, _ItemHeight);
            Area1.Padding = new Padding(LeftMargin, 0, 0, 0);
            Area1.TextAlign = ContentAlignment.MiddleLeft;
            Area1.Margin = new Padding(0, 0, 0, 0);
            Area1.MouseClick += new MouseEventHandler(Label_Click);
            this.panel1.Controls.Add(Area1);


            // Area entries carry an empty AreaCode, so clicks in this mode send the label text
            // itself as the code.
            Item item1 = new Item(Area, "", new Point(0, CurrentHeight));
            CurrentHeight += _ItemHeight;
            Selectitem.Add(item1);

        }


        #endregion
        public delegate void ClickSelect(object sender, ClickSelectEventArgs e);

        #region  成员对象
        /// <summary>
        /// 点击事件参数：传递区号及panel名称
        /// </summary>
        public class ClickSelectEventArgs
        {
            /// <summary>
            /// Holds either the clicked text or the area code looked up for a clicked country name;
            /// PanelName is the form's Name.
            /// </summary>
            public string AreaCode = "+86";
            public string PanelName = "";
            /*事件构造*/
            public ClickSelectEventArgs(string AreaCode1, string PanelName1)
            {
                this.AreaCode = AreaCode1;
                this.PanelName = PanelName1;
            }
        }

      
        #endregion

        #region  点击事件
        public event ClickSelect SelectClick;
        /// <summary>
        /// Does nothing unless a handler is attached. The label's text is sent as the code unless
        /// it has no '+' and the first entry's AreaCode is non-empty; then the code is looked up by
        /// country name. Example: in two-column mode clicking "中国" sends its stored code, and
        /// clicking "+86" sends it as it is.
        /// </summary>
        void Label_Click(object sender, MouseEventArgs e)
        {
            if (SelectClick != null)
            {
                string clickedText = ((Label)sender).Text;
                ClickSelectEventArgs ex = new ClickSelectEventArgs(clickedText, this.Name);
                /*添加AreaCode*/

                if (!clickedText.Contains("+"))
                {
                    if (!String.IsNullOrEmpty(Selectitem[0].AreaCode))
                    {
                        // The first entry whose CountryName equals the clicked text supplies the
                        // code, so the earliest entry wins when names repeat.
                        ex.AreaCode = Selectitem.Where(item => item.CountryName == clickedText).FirstOrDefault().AreaCode;
                    }
                }
                // The sender passed on is the clicked label, not the form.
                SelectClick(sender, ex);
            }
        }
        #endregion

        #region  悬浮事件
        private void Label_MouseEnter(object sender, EventArgs e)
        {
            if (this.Type1 == PanelType.TwoRows)
            {
                // An even index is a country label whose code label follows, and an odd index is a
                // code label whose country label comes before it, so both halves of the row change
                // colour.
                int index = panel1.Controls.IndexOf((Control)sender);
                if (index % 2 == 0)
                {
                    panel1.Controls[index].BackColor = coloritemon;
                    panel1.Controls[index + 1].BackColor = coloritemon;
                }
                else
                {
                    panel1.Controls[index].BackColor = coloritemon;
                    panel1.Controls[index - 1].BackColor = coloritemon;
                }
            }
            else
            {
                // In single-column mode each row is one label, the title included.
                Label labelarea = (Label)sender;
                labelarea.BackColor = coloritemon;
            }

        }
        #endregion

        #region  悬浮离开事件
        private void Label_MouseLeava(object sender, EventArgs e)
        {
            if (this.Type1 == PanelType.TwoRows)
            {
                // Same pairing as Label_MouseEnter, but it sets a fixed white background instead
                // of restoring any earlier colour.
                int index = panel1.Controls.IndexOf((Control)sender);
                if (index % 2 == 0)
                {
                    panel1.Controls[index].BackColor = Color.White;
                    panel1.Controls[index + 1].BackColor = Color.White;
                }
                else
                {
                    panel1.Controls[index].BackColor = Color.White;
                    panel1.Controls[index - 1].BackColor = Color.White;
                }
            }
            else
            {
                Label labelarea = (Label)sender;
                labelarea.BackColor = Color.White;


            }
        }
        #endregion

  
    }

    #endregion

   
}
