/*
 * A drop-down for one level of a category search whose list is supplied from outside. The box
 * keeps the list in item and its state in showStatus. The popup SearchPanel is created anew on
 * each opening and only shows what Fill derives from that state, so updates that arrive while the
 * popup is closed take effect the next time it opens. Opening, picking and refreshing are all
 * reported through SelectItem. The owner answers with ReloadLoading, by filling Item, and with
 * UpdateSearchResult. At most one popup exists, and it closes when it loses activation or after a
 * pick.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using _ChatPanel.PhoneCombox;

namespace solnotra.CustomControl
{
    /// <summary>
    /// 分类搜索的下拉框（一级、二级分类）：显示当前选择，点击弹出 SearchPanel。弹出时按列表状态
    /// 发出 SelectItem：还没有列表时 ExpetedItem（窗体去取），已有时 ExpetedMenu；选中一项时 Item
    /// （CountryName 为所选），点刷新时 Init；二级分类在一级未选时只发 ItemTiShi，不弹出。
    /// 窗体取到列表后填 Item 并调 UpdateSearchResult。
    /// </summary>
    public class SearchComBox : UserControl
    {
        public delegate void ClickEventHandler(object sender, PhoneCombox.SelectItemEventArgs e);
        public event ClickEventHandler SelectItem;

        private Label labelTitle = new Label();
        private SearchPanel ss;
        /// <summary>
        /// The owner fills this list in place through Item, and Init empties it.
        /// </summary>
        private List<string> item = new List<string>();
        private string mainTitle = "";
        /// <summary>
        /// NoInit means no list has been requested yet. Opening the popup in this state starts a
        /// request.
        /// </summary>
        private SearchPanel.ShowStatus showStatus = SearchPanel.ShowStatus.NoInit;

        /// <summary>
        /// 是否二级分类（要先选一级分类）。
        /// </summary>
        public bool IsSecondMenu = false;
        /// <summary>
        /// 二级分类所属的一级分类的选择。
        /// </summary>
        public string FirstSelectItem = "";

        public SearchComBox()
        {
            labelTitle.TextAlign = ContentAlignment.MiddleLeft;
            labelTitle.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)(134));
            labelTitle.ForeColor = Color.FromArgb(0x55, 0x55, 0x55);
            labelTitle.Padding = new Padding(13, 0, 0, 0);
            labelTitle.Dock = DockStyle.Fill;
            labelTitle.Cursor = Cursors.Hand;
            labelTitle.MouseUp += labelTitle_MouseUp;
            labelTitle.Paint += delegate (object sender, PaintEventArgs e)
            {
                int x = labelTitle.Width - 18, y = labelTitle.Height / 2 - 2;
                using (SolidBrush sb = new SolidBrush(labelTitle.ForeColor))
                {
                    e.Graphics.FillPolygon(sb, new Point[] { new Point(x, y), new Point(x + 8, y), new Point(x + 4, y + 5) });
                }
            };
            Controls.Add(labelTitle);
        }

        /// <summary>
        /// 没有选择时显示的标题。
        /// </summary>
        public string MainTitle
        {
            get { return mainTitle; }
            set { mainTitle = value; labelTitle.Text = value; }
        }

        /// <summary>
        /// 下拉列表的内容。
        /// </summary>
        public List<string> Item
        {
            get { return item; }
        }

        public SearchPanel.ShowStatus ShowStatus1
        {
            get { return showStatus; }
            set { showStatus = value; }
        }

        /// <summary>
        /// 下拉列表是否正显示着。
        /// </summary>
        public new bool Show
        {
            get { return ss != null && ss.Visible; }
        }

        public bool Show1
        {
            get { return Show; }
        }

        /// <summary>
        /// 回到未选、没有列表的状态。
        /// </summary>
        public void Init()
        {
            // Clears the list and state and puts the title back. An open popup is reset through
            // its own Init as well.
            item.Clear();
            showStatus = SearchPanel.ShowStatus.NoInit;
            labelTitle.Text = mainTitle;
            if (ss != null)
            {
                ss.Init();
            }
        }

        /// <summary>
        /// 重新取列表：显示加载中。
        /// </summary>
        public void ReloadLoading()
        {
            showStatus = SearchPanel.ShowStatus.AddLoading;
            if (ss != null)
            {
                ss.AddLoading();
            }
        }

        /// <summary>
        /// 列表取完：按状态显示内容、无结果或失败。
        /// </summary>
        public void UpdateSearchResult(SearchPanel.ShowStatus status)
        {
            // The status is stored even while the popup is closed, and Fill applies it at the next
            // opening.
            showStatus = status;
            if (ss != null)
            {
                Fill();
            }
        }

        private void Fill()
        {
            switch (showStatus)
            {
                case SearchPanel.ShowStatus.AddItem:
                    // The panel receives the same list instance, not a copy made here.
                    ss.SearchResult = item;
                    ss.AddItems();
                    break;
                case SearchPanel.ShowStatus.AddNoResult:
                    ss.AddNoResult();
                    break;
                case SearchPanel.ShowStatus.AddFailureGet:
                    ss.AddFailureGet();
                    break;
                // NoInit and AddLoading both show the loading view.
                default:
                    ss.AddLoading();
                    break;
            }
        }

        private void Raise(PhoneCombox.ClickType type, string name)
        {
            if (SelectItem != null)
            {
                SelectItem(this, new PhoneCombox.SelectItemEventArgs(name, "", type, this.Name));
            }
        }

        private void labelTitle_MouseUp(object sender, MouseEventArgs e)
        {
            // A second-level box whose first level has nothing chosen only raises ItemTiShi and
            // opens no popup.
            if (IsSecondMenu && string.IsNullOrEmpty(FirstSelectItem))
            {
                Raise(PhoneCombox.ClickType.ItemTiShi, "");
                return;
            }
            // Closes any previous popup so that only one exists.
            HideForm(null, EventArgs.Empty);
            ss = new SearchPanel();
            ss.Name = this.Name;
            ss.MainTitle = mainTitle;
            ss.StartPosition = FormStartPosition.Manual;
            ss.Size = new Size(Width, 300);
            // Placed right under the control at the same width, converted to screen coordinates
            // because the panel is a top-level form.
            ss.Location = PointToScreen(new Point(0, Height));
            ss.SelectItem += new SearchPanel.ClickEventHandler(ClickItem);
            ss.TopMost = true;
            ss.Show();
            ss.Deactivate += new EventHandler(HideForm);
            // The first opening switches NoInit to AddLoading before Fill, so the panel shows
            // loading and the owner is asked for the list with ExpetedItem. Later openings show
            // the stored state and raise ExpetedMenu.
            bool need = showStatus == SearchPanel.ShowStatus.NoInit;
            if (need)
            {
                showStatus = SearchPanel.ShowStatus.AddLoading;
            }
            Fill();
            Raise(need ? PhoneCombox.ClickType.ExpetedItem : PhoneCombox.ClickType.ExpetedMenu, "");
        }

        private void ClickItem(object sender, PhoneCombox.SelectItemEventArgs e)
        {
            // Refresh leaves the title and popup as they are, switches to loading and asks the
            // owner to start over with Init.
            if (e.ClickType == PhoneCombox.ClickType.Refresh)
            {
                ReloadLoading();
                Raise(PhoneCombox.ClickType.Init, "");
                return;
            }
            // The title shows the pick until Init restores MainTitle. The popup is closed before
            // listeners hear of the pick.
            labelTitle.Text = e.CountryName;
            HideForm(null, EventArgs.Empty);
            Raise(PhoneCombox.ClickType.Item, e.CountryName);
        }

        public void HideForm(object sender, EventArgs e)
        {
            if (ss != null)
            {
                ss.Close();
                ss = null;
            }
        }
    }
}
