/*
 * Shows the companies the user follows as a scrollable list, with a search bar above it. Companies
 * are grouped under header items keyed by the first-letter key that XmlHelper4.GetFirstPinYin
 * returns. The constructor and Init take a company list and a status code, rebuild the MyConcerd11
 * dictionary through ConstructDicMyConcerd, set UIState and Rawstate, and let ShowUI show the
 * spinner, the failure picture, the empty-state labels or the list. Typing in the search box
 * rebuilds the list in textBoxsearch_TextChanged as a search item followed by matching companies.
 * Emptying the box or pressing the clear button runs BackToRaw, which restores the view for
 * Rawstate. List clicks become ClickSwitch or ClickSend events, CompanyUpdateHeadImage passes
 * finished head images to the list, and the Paint and Resize handlers redo the layout for the
 * current UIState.
 */
using Aliyun.OSS;
using static solnotra.Func;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace solnotra.RightPanel
{
    /// <summary>
    /// Side-panel list of followed companies grouped under initial-letter headers, with a search
    /// box. The shown state (UIState) can differ from the loaded state (Rawstate) while a search is
    /// active; clearing the search returns to Rawstate.
    /// </summary>
    public class SwitchMyCompany : UserControl
    {
        #region 需要参数
        //显示罗盘大小
        private int LoadingSize = 25;
        //我的公司字典
        private Dictionary<string, List<MyConcerdEnterPriseInfo>> MyConcerd11 = null;
        //标识状态
        enum ShowState { NoResult = 0, Loading = 1, Normal = 2,GetFailed = 3 };
        #endregion
        //加载罗盘
        private CustomControl.LoadingCircle Loading;
        //搜索框的清除键
        private PictureBox qingchu;

        /// <summary>
        /// Designer container. imageList1 is the only component created with it, and Dispose
        /// disposes it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelsearch;
        private System.Windows.Forms.Panel panelsearchsub;
        private System.Windows.Forms.TextBox textBoxsearch;
        private System.Windows.Forms.PictureBox pictureBoxsearch;
        /// <summary>
        /// Holds both header items and company items. ShowUI, BackToRaw and
        /// textBoxsearch_TextChanged each refill it from MyConcerd11, and its ClickImage event is
        /// routed to ClickItem.
        /// </summary>
        private _CUSTOM_CONTROLS.ChatListBox chatListBox1;
        /// <summary>
        /// Serves as a short-lived store for head images. Each fill adds images under the company
        /// id, reads them back into the items and then empties the whole list again.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.PictureBox pictureBoxnoresult;
        private System.Windows.Forms.Label labelcloud;
        private System.Windows.Forms.Label labeltishi;
        private System.Windows.Forms.Label labelnoresult;
        private System.Windows.Forms.PictureBox pictureBoxfailed;

        //切换公司按钮
        public delegate void ClickEventHandler(object sender, _CUSTOM_CONTROLS._ChatListBox.ClickItemEventArgs e);
        /// <summary>
        /// Raised from ClickItem for head-image, chat and detail clicks. The arguments are rebuilt
        /// from the stored company whose pubActId matches the clicked item.
        /// </summary>
        public event ClickEventHandler ClickSwitch;

        public delegate void ClickEventHandler1(object sender, About.ClickMoreItemEventArgs e);
        /// <summary>
        /// Raised with QueryCompany when the search item is clicked, and with CompanyCloudClick
        /// when labelcloud is clicked.
        /// </summary>
        public event ClickEventHandler1 ClickSend;

        /// <summary>
        /// UIState drives ShowUI, Paint, Resize and GetQuerying. Rawstate is the state to go back
        /// to when a search is cleared, and BackToRaw copies it into UIState.
        /// </summary>
        private ShowState UIState = ShowState.Normal;
        private ShowState Rawstate = ShowState.Normal;
        /// <summary>
        /// type follows the code GetQuerying returns: below 0 means still loading, 0 means the load
        /// failed, above 0 means loaded. The list may be null, which gives an empty dictionary.
        /// </summary>
        public SwitchMyCompany(List<MyConcerdEnterPriseInfo> MyConcerd11info11, int type)
        {
            // InitializeComponent must run first, because every later statement uses
            // designer-created controls such as chatListBox1 and the labels.
            InitializeComponent();

            #region 界面主题

            // Fonts are set before the state is chosen so the first ShowUI lays out labels at
            // their final sizes.
            SetUIFont();

            chatListBox1.BackColor = Color.White;
            // "ff" in hex is 255, so items are plain white. The colours below follow the same
            // pattern: for example "f1", "fb", "fd" give 241, 251, 253 for the hover colour.
            chatListBox1.ItemColor = Color.FromArgb(Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16));
            chatListBox1.ItemMouseOnColor = Color.FromArgb(Convert.ToInt32("f1", 16), Convert.ToInt32("fb", 16), Convert.ToInt32("fd", 16));
            chatListBox1.ItemSelectColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f9", 16));
            chatListBox1.ColorLineetter = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            chatListBox1.ColorLetterFore = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
            // Item clicks come back through ClickItem, which turns them into this control's own
            // ClickSwitch and ClickSend events.
            chatListBox1.ClickImage += new _CUSTOM_CONTROLS.ChatListBox.ClickEventHandler(ClickItem);
            chatListBox1.ItemMouseDownColor = Color.FromArgb(Convert.ToInt32("d6", 16), Convert.ToInt32("e0", 16), Convert.ToInt32("e1", 16));
            // EnterFocus is switched off by ClickItem when the search item is clicked. Init, the
            // clear button and an emptied search box switch it back on.
            chatListBox1.EnterFocus = true;
            // Double buffering and AllPaintingInWmPaint reduce flicker, because the Paint and
            // Resize handlers move child controls on every redraw.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            #endregion
            // The dictionary must exist before ShowUI, which enumerates MyConcerd11 in the Normal
            // state without a null check.
            ConstructDicMyConcerd(MyConcerd11info11);
            // Any negative type counts as loading here, but Init only treats exactly -1 as
            // loading.
            if (type < 0)
            {
                UIState = ShowState.Loading;
                Rawstate = ShowState.Loading;
                // The spinner is created only when the control starts out loading. ShowUI creates
                // it later if needed, so every other use checks Loading for null.
                Loading = new CustomControl.LoadingCircle();
                // The fixed 25 here matches the LoadingSize value ShowUI uses when it builds the
                // spinner itself.
                Loading.Size = new Size(25, 25);
                Loading.StylePreset = CustomControl.LoadingCircle.StylePresets.IE7;
                Loading.OuterCircleRadius = 10;
                Loading.NumberSpoke = 10;
                Loading.InnerCircleRadius = 8;
                Loading.Active = true;
                // Adding the spinner to Controls is what lets ShowUI and the layout handlers place
                // it inside this control.
                Controls.Add(Loading);
            }
            else if (type == 0)
            {
                UIState = ShowState.GetFailed;
                Rawstate = ShowState.GetFailed;
            }
            else
            {
                UIState = ShowState.Normal;
                Rawstate = ShowState.Normal;
            }
            ConstructDicMyConcerd(MyConcerd11info11);
            // An empty search text makes ShowUI draw the full grouped list when the state is
            // Normal. In the other states it only picks which pictures and labels are visible.
            ShowUI("");
        }

        /// <summary>
        /// Reloads the data and keeps any search the user has typed. A non-empty search always
        /// shows the Normal list, even after a failed load, so the typed filter stays on screen.
        /// Rawstate still records the real outcome for when the search is cleared.
        /// </summary>
        public void Init(List<MyConcerdEnterPriseInfo> MyConcerd11info11, int type)
        {
            // The dictionary is replaced before any state is chosen, so the Rawstate check below
            // and ShowUI both see the new data.
            ConstructDicMyConcerd(MyConcerd11info11);
            // Images left over from earlier fills are dropped before the new list is built.
            imageList1.Images.Clear();
            chatListBox1.EnterFocus = true;
            // temptext stays empty when the box holds only its placeholder. Any text containing
            // "搜索" is taken as the placeholder.
            string temptext = "";
            // Only -1 is the loading code here. Other negative values fall through to the loaded
            // branch.
            if (type == -1)
            {
                // While loading, the typed search text is not read. ShowUI gets an empty text and
                // hides the search bar anyway.
                UIState = ShowState.Loading;
                Rawstate = ShowState.Loading;
            }
            else if (type == 0)
            {
                // Rawstate is set apart from UIState so clearing the search can show the failure
                // again.
                Rawstate = ShowState.GetFailed;
                if (!string.IsNullOrEmpty(textBoxsearch.Text)&&!textBoxsearch.Text.Contains("搜索"))
                {
                    temptext = textBoxsearch.Text;
                }
                if (string.IsNullOrEmpty(temptext))
                {
                    UIState = ShowState.GetFailed;
                }
                else 
                {
                    // With type 0 the search list may hold only the search item, because matches
                    // come from whatever list was passed in, and that list can be null or empty.
                    UIState = ShowState.Normal;
                }
            }
            else
            {
                // Rawstate is based on groups after bucketing, while UIState below checks the raw
                // list. Both are empty only when no companies came in.
                if (MyConcerd11 == null || MyConcerd11.Count == 0)
                {
                    Rawstate = ShowState.NoResult;
                }
                else
                {
                    Rawstate = ShowState.Normal;
                }
                if (!string.IsNullOrEmpty(textBoxsearch.Text) && !textBoxsearch.Text.Contains("搜索"))
                {
                    temptext = textBoxsearch.Text;
                }
                if (string.IsNullOrEmpty(temptext))
                {
                    if (MyConcerd11info11 == null || MyConcerd11info11.Count == 0)
                    {
                        UIState = ShowState.NoResult;
                    }
                    else
                    {
                        UIState = ShowState.Normal;
                    }
                }
                else
                {
                    // A kept search shows the Normal list even when no companies came in, so the
                    // search item stays on screen.
                    UIState = ShowState.Normal;
                }
            }
            // ShowUI reads MyConcerd11 and the two states set above. It is the only redraw this
            // overload does.
            ShowUI(temptext);
            // ShowUI empties imageList1 only in its Normal branch. This clear also covers the
            // other states.
            imageList1.Images.Clear();
        }

        /// <summary>
        /// The overload without arguments only resets the search box to its placeholder layout.
        /// </summary>
        public void Init()
        {
            // Only the search bar is laid out again. UIState, Rawstate and the list items stay as
            // they are.
            InitPanelSearch();
        }

        /// <summary>
        /// Returns the same codes the constructor and Init accept, so a caller can pass the result
        /// back unchanged.
        /// </summary>
        public int GetQuerying()
        {
            // The result follows UIState, not Rawstate. After Init with type 0 and a typed search,
            // UIState is Normal, so this returns 1 rather than 0.
            if (UIState == ShowState.Loading)
            {
                return -1;
            }
            else if (UIState == ShowState.GetFailed)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }

        #region 界面
        /// <summary>
        /// Rebuilds all visible parts for UIState. searchtext is empty for the full grouped list;
        /// otherwise the list starts with a search item, followed by the companies whose names
        /// contain it.
        /// </summary>
        private void ShowUI(string searchtext)
        {
            if (UIState==ShowState.Loading)//正在加载
            {
                if (Loading == null)
                {
                    // A spinner built here uses LoadingSize, 25, which is the same size the
                    // constructor uses.
                    Loading = new CustomControl.LoadingCircle();
                    Loading.Size = new Size(LoadingSize, LoadingSize);
                    Loading.StylePreset = CustomControl.LoadingCircle.StylePresets.IE7;
                    Loading.OuterCircleRadius = 10;
                    Loading.NumberSpoke = 10;
                    Loading.InnerCircleRadius = 8;
                    Controls.Add(Loading);
                }
                Loading.Active = true;
                Loading.Visible = true;
                // Centres the spinner in the area below the search bar. With the designer size
                // 600x542, bar height 36 at y 0: x = (600-25)/2 = 287, y = (542-36-25)/2 + 36 + 0
                // = 240 + 36 = 276.
                Loading.Location = new Point((Width - Loading.Width) / 2, (Height - panelsearch.Height - Loading.Height) / 2 + panelsearch.Height + panelsearch.Location.Y);
                // Every other part is hidden, so only the spinner shows while loading.
                chatListBox1.Visible = false;
                // The search bar is hidden while loading, so the user cannot filter data that has
                // not arrived yet.
                panelsearch.Visible = false;
                pictureBoxfailed.Visible = false;
                pictureBoxnoresult.Visible = false;
                labelcloud.Visible = false;
                labeltishi.Visible = false;
                labelnoresult.Visible = false;
            }
            else if(UIState==ShowState.GetFailed)//加载失败
            {
                if (Loading != null)
                {
                    Loading.Active = false;
                    Loading.Visible = false;
                }
                pictureBoxnoresult.Visible = false;
                labelcloud.Visible = false;
                labeltishi.Visible = false;
                labelnoresult.Visible = false;
                chatListBox1.Visible = false;
                pictureBoxfailed.Visible = true;
                // The search bar stays visible on failure so the user can still type a search,
                // which then shows the Normal list.
                panelsearch.Visible = true;
                // Centres the failure picture below the bar, using the same formula as the
                // spinner. With its 98x110 size at 600x542: x = (600-98)/2 = 251, y =
                // (542-36-110)/2 + 36 + 0 = 198 + 36 = 234.
                pictureBoxfailed.Location = new Point((Width - pictureBoxfailed.Width) / 2, (Height - panelsearch.Height - pictureBoxfailed.Height) / 2 + panelsearch.Height + panelsearch.Location.Y);
            }
            else if(UIState == ShowState.NoResult)//空空如也
            {
                if (Loading != null)
                {
                    Loading.Active = false;
                    Loading.Visible = false;
                }
                chatListBox1.Visible = false;
                // No search bar when nothing is followed. The labels point to the cloud library
                // instead, and labelcloud raises CompanyCloudClick.
                panelsearch.Visible = false;
                labeltishi.Visible = true;
                labelcloud.Visible = true;
                pictureBoxnoresult.Visible = true;
                labelnoresult.Visible = true;
                // No positions are set here. The empty-state picture and labels are placed by the
                // Paint and Resize handlers.
                pictureBoxfailed.Visible = false;
            }
            else if(UIState == ShowState.Normal)//显示列表或搜索结果
            {
                // The list is emptied before refilling because ShowUI runs again on every Init.
                chatListBox1.Init();
                chatListBox1.Items.Clear();
                imageList1.Images.Clear();
                pictureBoxnoresult.Visible = false;
                labelcloud.Visible = false;
                labeltishi.Visible = false;
                labelnoresult.Visible = false;
                panelsearch.Visible = true;
                chatListBox1.Visible = true;
                pictureBoxfailed.Visible = false;
                // An empty searchtext gives the grouped list with letter headers. Any other text
                // gives a flat list of matches with no headers.
                if (string.IsNullOrEmpty(searchtext))
                {
                    string tempFirstLetter = "";
                    // Keys are read in the order ConstructDicMyConcerd built them: sorted letters,
                    // then "#" last.
                    foreach (string word in MyConcerd11.Keys)
                    {
                        // A header is added only for groups that have companies.
                        if (MyConcerd11[word].Count > 0)
                        {
                            _CUSTOM_CONTROLS._ChatListBox.ChatListItem tempItem = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(word, _CUSTOM_CONTROLS._ChatListBox.ListItemState.MyConcerdChat);
                            chatListBox1.Items.Add(tempItem);
                            // FirstLetter takes the first non-empty group key and then keeps it
                            // for the rest of the loop.
                            if (string.IsNullOrEmpty(tempFirstLetter))
                                tempFirstLetter = word;
                        }
                        // FirstLetter is assigned on every pass, even for an empty group, but its
                        // value stops changing once the first non-empty key is found. It stays
                        // empty only if every group is empty.
                        chatListBox1.FirstLetter = tempFirstLetter;
                        for (int i = 0; i < MyConcerd11[word].Count; i++)
                        {
                            // The name becomes the item text and the id is used both as the item
                            // id and as the imageList1 key.
                            string enterprisename = MyConcerd11[word][i].pubActName;
                            string enterpriseid = MyConcerd11[word][i].pubActId;
                            bool querying = false;
                            // GetUserImage falls back to the default company icon. When querying
                            // comes back true, the item is marked so a later
                            // CompanyUpdateHeadImage can swap the picture in.
                            Image userimage = Func.GetUserImage(enterpriseid, solnotra.Properties.Resources.qi_ye_icon, ref querying);
                            if (querying)
                            {
                                // Any entry with the same key is removed first, so the image that
                                // is read back is the one from this call.
                                if (imageList1.Images.ContainsKey(enterpriseid))
                                {
                                    imageList1.Images.RemoveByKey(enterpriseid);
                                }
                                imageList1.Images.Add(enterpriseid, userimage);
                                // Reading the image back gives the copy held by imageList1, at its
                                // 38x38 ImageSize and 32-bit colour depth.
                                userimage = imageList1.Images[enterpriseid];
                            }
                            // The company id is passed twice, once as the item id and once as the
                            // value matched against pubActId in ClickItem.
                            _CUSTOM_CONTROLS._ChatListBox.ChatListItem tempItem2 = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(enterprisename, enterpriseid, userimage, _CUSTOM_CONTROLS._ChatListBox.ListItemState.ContactsChat, MyConcerd11[word][i].pubActId, querying);
                            chatListBox1.Items.Add(tempItem2);
                        }
                    }
                }
                else
                {
                    // The search item goes first so it stays at the top whatever matches follow.
                    // Clicking it comes back through ClickItem as MoreAdd.
                    _CUSTOM_CONTROLS._ChatListBox.ChatListItem tempItem3 = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(searchtext, solnotra.Properties.Resources.search, _CUSTOM_CONTROLS._ChatListBox.ListItemState.JoinGroup, searchtext);
                    chatListBox1.Items.Add(tempItem3);
                    // Groups are walked in key order, so matches appear in the same letter order
                    // as the full list, with "#" names last.
                    foreach (string word in MyConcerd11.Keys)
                    {
                        if (MyConcerd11[word].Count > 0)
                        {
                            for (int i = 0; i < MyConcerd11[word].Count; i++)
                            {
                                // This match is case-sensitive, while the filter in
                                // textBoxsearch_TextChanged compares upper-cased text.
                                if (MyConcerd11[word][i].pubActName.Contains(searchtext))
                                {
                                    string enterprisename = MyConcerd11[word][i].pubActName;
                                    string enterpriseid = MyConcerd11[word][i].pubActId;
                                    bool querying = false;
                                    Image userimage = Func.GetUserImage(enterpriseid, solnotra.Properties.Resources.qi_ye_icon, ref querying);
                                    if (querying)
                                    {
                                        if (imageList1.Images.ContainsKey(enterpriseid))
                                        {
                                            imageList1.Images.RemoveByKey(enterpriseid);
                                        }
                                        imageList1.Images.Add(enterpriseid, userimage);
                                        userimage = imageList1.Images[enterpriseid];
                                    }
                                    _CUSTOM_CONTROLS._ChatListBox.ChatListItem tempItem2 = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(enterprisename, enterpriseid, userimage, _CUSTOM_CONTROLS._ChatListBox.ListItemState.ContactsChat, MyConcerd11[word][i].pubActId, querying);
                                    chatListBox1.Items.Add(tempItem2);
                                }
                            }
                        }
                    }
                }
                // imageList1 is emptied once all items are built, so it holds nothing between
                // fills.
                imageList1.Images.Clear();
                // The list fills the area under the 36-pixel search bar. At 600x542 that is
                // 600x506 at y 36.
                chatListBox1.Size = new Size(this.Width, this.Height - panelsearch.Height);
                chatListBox1.Location = new Point(0, panelsearch.Height);
            }
        }
        #endregion

        #region 界面主题
        //设置字体
        private void SetUIFont()
        {
            // AutoScaleMode is None so the pixel-sized fonts below are not rescaled by the
            // designer's font-based scaling. Charset 134 is the GB2312 character set.
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            // GraphicsUnit.Pixel fixes the size at 14 pixels whatever the screen DPI, unlike the
            // 10-point designer fonts it replaces.
            labelcloud.Font = new System.Drawing.Font("微软雅黑", 14, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            // "1e", "c9", "d5" give 30, 201, 213, a colour that sets labelcloud apart from the
            // grey "bb" (187) used for the other two labels.
            labelcloud.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            labeltishi.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
            labelnoresult.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
            labeltishi.Font = new System.Drawing.Font("微软雅黑", 14,  System.Drawing.FontStyle.Regular,  System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            // The search box uses 12 pixels, smaller than the 14-pixel labels.
            textBoxsearch.Font = new System.Drawing.Font("微软雅黑", 12,  System.Drawing.FontStyle.Regular,  System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
        }

        //存储我的公司字典
        private void ConstructDicMyConcerd(List<MyConcerdEnterPriseInfo> MyConcerd11info11)
        {
            // A new dictionary is built on every call, so earlier groups never carry over between
            // loads.
            MyConcerd11 = new Dictionary<string,List<MyConcerdEnterPriseInfo>>();
            // Names whose key is "#" are collected here, apart from the others, so they can be
            // added after sorting.
            List<MyConcerdEnterPriseInfo> MyConcerd11Left = new List<MyConcerdEnterPriseInfo>();
            if (MyConcerd11info11 != null)
            {
                string tempstr = "";
                for (int i = 0; i < MyConcerd11info11.Count; i++)
                {
                    // tempstr is passed by ref and overwritten for each name; its old value is not
                    // used.
                    solnotra.Tool.XmlHelper4.GetFirstPinYin(MyConcerd11info11[i].pubActName, ref tempstr);
                    // For example, names keyed "B", "#", "A" end up as groups A, then B, then #
                    // once the sort and the append below have run.
                    if (tempstr != "#")
                    {
                        if (!MyConcerd11.ContainsKey(tempstr))
                        {
                            MyConcerd11.Add(tempstr, new List<MyConcerdEnterPriseInfo>());
                        }
                        // Each stored entry is a new instance built from the caller's item, not
                        // the item itself.
                        MyConcerdEnterPriseInfo item = new MyConcerdEnterPriseInfo(MyConcerd11info11[i]);
                        MyConcerd11[tempstr].Add(item);
                    }
                    else
                    {
                        MyConcerdEnterPriseInfo item = new MyConcerdEnterPriseInfo(MyConcerd11info11[i]);
                        MyConcerd11Left.Add(item);
                    }
                }
                // Sorting happens before "#" is added, so the ordinal-looking "#" key cannot be
                // sorted ahead of the letters.
                MyConcerd11 = MyConcerd11.OrderBy(item => item.Key).ToDictionary(item => item.Key, item => item.Value);
                tempstr = "#";
                // The "#" group is created only when at least one name fell under it, so no empty
                // "#" header is shown.
                if (MyConcerd11Left != null && MyConcerd11Left.Count > 0)
                {
                    if (!MyConcerd11.ContainsKey(tempstr))
                    {
                        MyConcerd11.Add(tempstr, new List<MyConcerdEnterPriseInfo>());
                    }
                    for (int i = 0; i < MyConcerd11Left.Count; i++)
                    {
                        MyConcerd11[tempstr].Add(MyConcerd11Left[i]);
                    }
                }
            }
        }
        #endregion

        #region 聊天列表的鼠标焦点及点击菜单项事件
        /// <summary>
        /// Scrolling is enabled and focus taken on hover so the mouse wheel scrolls this list
        /// without a click first. MouseLeave turns scrolling off again.
        /// </summary>
        private void ChatListBox_MouseEnter(object sender, EventArgs e)
        {
            chatListBox1.VScrollEnabled = true;
            if (!chatListBox1.Focused)
                chatListBox1.Focus();
        }

        private void ChatListBox_MouseLeave(object sender, EventArgs e)
        {
            chatListBox1.VScrollEnabled = false;
        }

        /// <summary>
        /// Moving inside the list turns scrolling on again and takes focus back, in case focus left
        /// while the pointer stayed over the list.
        /// </summary>
        private void ChatListBox_MouseMove(object sender, MouseEventArgs e)
        {
            chatListBox1.VScrollEnabled = true;
            if (!chatListBox1.Focused)
            {
                chatListBox1.Focus();
            }
        }

        //聊天列表的菜单项事件
        private void ClickItem(object sender, _CUSTOM_CONTROLS._ChatListBox.ClickItemEventArgs e)
        {
            // HeadImage, Chat and Deatil clicks all end the same way. ClickSwitch receives a
            // CompanyCheck event built from the stored company that has the clicked pubActId.
            if (e.Type == _CUSTOM_CONTROLS._ChatListBox.ClickType.HeadImage)
            {
                //点击切换结果
                if (ClickSwitch != null)
                {
                    //查找切换结果所属的用户对象
                    _CUSTOM_CONTROLS._ChatListBox.ClickItemEventArgs temp111 = null;
                    // Every group is searched. If the same pubActId is in more than one group, the
                    // last match wins. If none matches, ClickSwitch receives null.
                    foreach (string word in MyConcerd11.Keys)
                    {
                        // Where(...).FirstOrDefault() gives the first company with that id in this
                        // group, or null if there is none.
                        MyConcerdEnterPriseInfo findptr = MyConcerd11[word].Where(item => item.pubActId == e.EnterInfo.pubActId).FirstOrDefault();
                        if (findptr != null)
                        {
                            // The fixed "1" and the null argument are passed as-is for every
                            // company.
                            temp111 = new _CUSTOM_CONTROLS._ChatListBox.ClickItemEventArgs(findptr.intro, "1", findptr.pubActId,
                                findptr.pubActName, findptr.telephone, findptr.verified, _CUSTOM_CONTROLS._ChatListBox.ClickType.CompanyCheck, findptr.addr, _CUSTOM_CONTROLS._ChatListBox.ListItemState.ContactsDetail, null, findptr.website);

                        }
                    }
                    ClickSwitch(sender, temp111);
                }
            }
            else if(e.Type == _CUSTOM_CONTROLS._ChatListBox.ClickType.Chat)//聊天
            {
                //点击切换结果
                if (ClickSwitch != null)
                {
                    //查找切换结果所属的用户对象
                    _CUSTOM_CONTROLS._ChatListBox.ClickItemEventArgs temp111 = null;
                    foreach (string word in MyConcerd11.Keys)
                    {
                        MyConcerdEnterPriseInfo findptr = MyConcerd11[word].Where(item => item.pubActId == e.EnterInfo.pubActId).FirstOrDefault();
                        if (findptr != null)
                        {
                            temp111 = new _CUSTOM_CONTROLS._ChatListBox.ClickItemEventArgs(findptr.intro, "1", findptr.pubActId,
                                findptr.pubActName, findptr.telephone, findptr.verified, _CUSTOM_CONTROLS._ChatListBox.ClickType.CompanyCheck, findptr.addr, _CUSTOM_CONTROLS._ChatListBox.ListItemState.ContactsDetail, null, findptr.website);

                        }
                    }
                    ClickSwitch(sender, temp111);
                }
            }
            else if (e.Type == _CUSTOM_CONTROLS._ChatListBox.ClickType.Deatil)
            {
                // The detail click uses the same lookup and the same event arguments as the two
                // branches above.
                if (ClickSwitch != null)
                {
                    _CUSTOM_CONTROLS._ChatListBox.ClickItemEventArgs temp111 = null;
                    foreach (string word in MyConcerd11.Keys)
                    {
                        MyConcerdEnterPriseInfo findptr = MyConcerd11[word].Where(item => item.pubActId == e.EnterInfo.pubActId).FirstOrDefault();
                        if (findptr != null)
                        {
                            temp111 = new _CUSTOM_CONTROLS._ChatListBox.ClickItemEventArgs(findptr.intro, "1", findptr.pubActId,
                                findptr.pubActName, findptr.telephone, findptr.verified, _CUSTOM_CONTROLS._ChatListBox.ClickType.CompanyCheck, findptr.addr, _CUSTOM_CONTROLS._ChatListBox.ListItemState.ContactsDetail, null, findptr.website);

                        }
                    }
                    ClickSwitch(sender, temp111);
                }
            }
            else if (e.Type == _CUSTOM_CONTROLS._ChatListBox.ClickType.MoreAdd)
            {
                // Focus-on-enter is turned off while the query request is handled. Clearing the
                // search turns it back on.
                chatListBox1.EnterFocus = false;
                if (ClickSend!=null)
                {
                    // For the search item, pubActId carries the typed search text, so the same
                    // text goes into the constructor and into submitcontent.
                    About.ClickMoreItemEventArgs arg=new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryCompany,e.EnterInfo.pubActId);
                    arg.submitcontent = e.EnterInfo.pubActId;
                    // The sender here is this control, whereas the ClickSwitch calls pass on the
                    // sender that came from the list.
                    ClickSend(this,arg);
                }
            }
        }
        #endregion

        #region 搜索框
        //切换公司界面的搜索框
        private void InitPanelSearch()
        {
            // The bar is moved to the top at y 0, replacing the designer's y 36, and stretched to
            // the control width.
            panelsearch.Size = new System.Drawing.Size(this.Width, 36);
            panelsearch.Location = new System.Drawing.Point(0, 0);
            panelsearch.BackColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            panelsearchsub.BackColor = Color.White;
            // The inner box keeps 13 pixels free on each side: at width 600 it is 600 - 26 = 574
            // wide at x 13.
            panelsearchsub.Size = new System.Drawing.Size(this.Width - 26, 24);
            panelsearchsub.Location = new System.Drawing.Point(13, 6);

            textBoxsearch.BackColor = Color.FromArgb(Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16));
            // Assigning the placeholder fires TextChanged. That handler treats text containing
            // "搜索企业" as the placeholder and does not filter on it.
            textBoxsearch.Text = "搜索企业";
            // Grey "bb" (187) marks the placeholder. TextChanged turns the text black once real
            // input arrives.
            textBoxsearch.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
            // Select(0, 0) puts the caret before the placeholder, so typing lands in front of it
            // and TextChanged can cut the placeholder off.
            textBoxsearch.Select(0, 0);
            // The text box starts at x 31 to leave room for the search icon at x 13: at width 600
            // it is 574 - 31 = 543 wide.
            textBoxsearch.Size = new System.Drawing.Size(panelsearchsub.Width - 31, 18);
            textBoxsearch.Location = new System.Drawing.Point(31, 3);

            this.pictureBoxsearch.Visible = true;

            pictureBoxsearch.Location = new System.Drawing.Point(13, 5);
        }

        //搜索框的各种鼠标事件
        private void textBoxsearch_MouseClick(object sender, MouseEventArgs e)
        {
            // A click on a box holding real text leaves it alone. A click on the placeholder or on
            // an empty box hides the icon and clears the text.
            if (!string.IsNullOrEmpty(textBoxsearch.Text) && !textBoxsearch.Text.Contains("搜索企业"))
                return;
            this.pictureBoxsearch.Visible = false;
            // Without the icon the box moves left to x 13 and grows by 18: 574 - 13 = 561 wide at
            // width 600.
            textBoxsearch.Size = new System.Drawing.Size(panelsearchsub.Width - 13, 18);
            textBoxsearch.Location = new System.Drawing.Point(13, 3);
            // Setting Text to empty fires TextChanged, which then runs BackToRaw.
            textBoxsearch.Text = "";
        }

        private void textBoxsearch_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.IBeam;
            if (qingchu != null)
            {
                // The clear button switches between its two images as the pointer enters and
                // leaves the text box.
                qingchu.Image = solnotra.Properties.Resources.qing_chu_2;
            }
        }
        
        private void textBoxsearch_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (qingchu != null)
            {
                qingchu.Image = solnotra.Properties.Resources.qing_chu_1;
            }
        }

        private void qingchu_MouseEnter(object sender, EventArgs e)
        {
            // The hand cursor shows only while the pointer is over the clear button. Leaving it
            // sets the arrow again.
            this.Cursor = Cursors.Hand;
        }
        
        //搜索框的清除键
        private void qingchu_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        //搜索框的清除键事件
        private void PictureBoxqingchu_MouseClick(object sender, MouseEventArgs e)
        {
            // InitPanelSearch writes the placeholder back, which fires TextChanged with that text
            // at position 0. The handler then only keeps the existing clear button, so BackToRaw
            // below does the restore.
            InitPanelSearch();
            if (qingchu != null && panelsearchsub.Controls.IndexOf(qingchu) != -1)
            {
                // The handlers are detached, and the button is removed and set to null, so the
                // next non-empty text builds a new button in TextChanged.
                qingchu.MouseClick -= new MouseEventHandler(PictureBoxqingchu_MouseClick);
                qingchu.MouseEnter -= new System.EventHandler(qingchu_MouseEnter);
                qingchu.MouseLeave -= new System.EventHandler(qingchu_MouseLeave);
                panelsearchsub.Controls.Remove(qingchu);
                qingchu = null;
            }
            BackToRaw();
            // EnterFocus comes back on here, undoing the change made when the search item was
            // clicked.
            chatListBox1.EnterFocus = true;
        }

        //回到原始状态
        private void BackToRaw()
        {
            // This restore handles NoResult, GetFailed and Normal. With Rawstate Loading none of
            // the branches below runs, so only the spinner is hidden.
            imageList1.Images.Clear();
            if (Loading != null)
            {
                Loading.Visible = false;
                Loading.Active = false;
            }
            // Same visibility as ShowUI's NoResult branch, with the search bar hidden.
            if (Rawstate == ShowState.NoResult)
            {
                chatListBox1.Visible = false;
                panelsearch.Visible = false;
                labeltishi.Visible = true;
                labelcloud.Visible = true;
                pictureBoxnoresult.Visible = true;
                labelnoresult.Visible = true;
                pictureBoxfailed.Visible = false;
                UIState = ShowState.NoResult;
            }
            else if (Rawstate == ShowState.GetFailed)
            {
                // Same visibility and centring as ShowUI's failure branch.
                UIState = ShowState.GetFailed;
                pictureBoxnoresult.Visible = false;
                labelcloud.Visible = false;
                labeltishi.Visible = false;
                labelnoresult.Visible = false;
                chatListBox1.Visible = false;
                panelsearch.Visible = true;
                pictureBoxfailed.Visible = true;
                pictureBoxfailed.Location = new Point((Width - pictureBoxfailed.Width) / 2, (Height - panelsearch.Height - pictureBoxfailed.Height) / 2 + panelsearch.Height + panelsearch.Location.Y);
            }
            else if (Rawstate == ShowState.Normal)
            {
                UIState = ShowState.Normal;
                // The list is taken out of Controls while it is refilled and added back
                // afterwards.
                if (this.Controls.Contains(chatListBox1))
                {
                    this.Controls.Remove(chatListBox1);
                }
                // The list is refilled the way ShowUI's unfiltered path does it, but FirstLetter
                // is not set and the list is not resized here.
                chatListBox1.Items.Clear();
                chatListBox1.Init();
                // When the dictionary is empty the list stays without items but is still added back.
                if (MyConcerd11.Keys.Count > 0)
                {
                    foreach (string word in MyConcerd11.Keys)
                    {
                        // Headers are added only for non-empty groups, as in ShowUI.
                        if (MyConcerd11[word].Count > 0)
                        {
                            _CUSTOM_CONTROLS._ChatListBox.ChatListItem tempItem = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(word, _CUSTOM_CONTROLS._ChatListBox.ListItemState.MyConcerdChat);
                            chatListBox1.Items.Add(tempItem);
                        }
                        for (int i = 0; i < MyConcerd11[word].Count; i++)
                        {
                            string enterprisename = MyConcerd11[word][i].pubActName;
                            string enterpriseid = MyConcerd11[word][i].pubActId;
                            bool querying = false;
                            Image userimage = Func.GetUserImage(enterpriseid, solnotra.Properties.Resources.qi_ye_icon, ref querying);
                            if (querying)
                            {
                                if (imageList1.Images.ContainsKey(enterpriseid))
                                {
                                    imageList1.Images.RemoveByKey(enterpriseid);
                                }
                                imageList1.Images.Add(enterpriseid, userimage);
                                userimage = imageList1.Images[enterpriseid];
                            }
                            _CUSTOM_CONTROLS._ChatListBox.ChatListItem tempItem2 = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(enterprisename, enterpriseid, userimage, _CUSTOM_CONTROLS._ChatListBox.ListItemState.ContactsChat, MyConcerd11[word][i].pubActId, querying);
                            chatListBox1.Items.Add(tempItem2);
                        }
                    }
                    if (!this.Controls.Contains(chatListBox1))
                    {
                        this.Controls.Add(chatListBox1);
                    }
                    imageList1.Images.Clear();
                }
                if (!this.Controls.Contains(chatListBox1))
                {
                    this.Controls.Add(chatListBox1);
                }
            }
        }

        //搜索框的文本改变事件
        private void textBoxsearch_TextChanged(object sender, EventArgs e)
        {
            // Any exception in the handler is caught, and written to the log when
            // Func.LogErrorWrite is on. A failed filter leaves the list as far as it got.
            try
            {
                // An empty box means the search was cleared, so the loaded state is shown again.
                if (string.IsNullOrEmpty(textBoxsearch.Text))
                {
                    chatListBox1.EnterFocus = true;
                    BackToRaw();
                }
                else
                {
                    // The first non-empty text creates the clear button 16 pixels wide, 13 from
                    // the right edge. At width 574: x = 574 - 16 - 13 = 545, and the text box
                    // shrinks to 574 - 13 - 13 - 29 = 519.
                    if (qingchu == null)
                    {
                        // Black text marks real input. InitPanelSearch sets the grey placeholder
                        // colour back.
                        textBoxsearch.ForeColor = Color.Black;
                        qingchu = new PictureBox();
                        qingchu.Size = new System.Drawing.Size(16, 16);
                        qingchu.Image = solnotra.Properties.Resources.qing_chu_1;
                        qingchu.Margin = new Padding(0, 0, 0, 0);
                        panelsearchsub.Controls.Add(qingchu);
                        qingchu.Location = new System.Drawing.Point(panelsearchsub.Width - 16 - 13, 4);
                        qingchu.Visible = true;
                        // These are the same three handlers PictureBoxqingchu_MouseClick detaches.
                        qingchu.MouseClick += new MouseEventHandler(PictureBoxqingchu_MouseClick);
                        qingchu.MouseEnter += new System.EventHandler(qingchu_MouseEnter);
                        qingchu.MouseLeave += new System.EventHandler(qingchu_MouseLeave);
                        textBoxsearch.Size = new System.Drawing.Size(panelsearchsub.Width - 13 - 13 - 29, 18);
                        textBoxsearch.Location = new System.Drawing.Point(13, 3);
                    }
                    else if (!textBoxsearch.Text.Contains("搜索企业") && !string.IsNullOrEmpty(textBoxsearch.Text))
                    {
                        textBoxsearch.ForeColor = Color.Black;
                        if (panelsearchsub.Controls.IndexOf(qingchu) == -1)
                        {
                            panelsearchsub.Controls.Add(qingchu);
                        }
                        qingchu.Location = new System.Drawing.Point(panelsearchsub.Width - 16 - 13, 4);
                        qingchu.Visible = true;
                        textBoxsearch.Size = new System.Drawing.Size(panelsearchsub.Width - 13 - 13 - 29, 18);
                        textBoxsearch.Location = new System.Drawing.Point(13, 3);
                    }

                    // When typing starts in front of the placeholder, for example "ab搜索企业", the
                    // text is cut to "ab" and the caret moved to the end. If the placeholder is at
                    // position 0 the text is left as it is.
                    if (textBoxsearch.Text.Contains("搜索企业"))
                    {
                        int start = textBoxsearch.Text.IndexOf("搜索企业");
                        if (start != 0)
                        {
                            // Setting Text here fires TextChanged again with the cut text, and
                            // that second call runs the filter branch below.
                            textBoxsearch.Text = textBoxsearch.Text.Substring(0, start);
                            textBoxsearch.Select(textBoxsearch.TextLength, 0);
                            textBoxsearch.ScrollToCaret();
                        }
                    }
                    else if (!textBoxsearch.Text.Contains("搜索企业") && !string.IsNullOrEmpty(textBoxsearch.Text))
                    {
                        // Typed text goes straight into a filtered list. UIState is forced to
                        // Normal whatever Rawstate is, and Rawstate is kept for BackToRaw.
                        chatListBox1.Items.Clear();
                        chatListBox1.Init();
                        pictureBoxnoresult.Visible = false;
                        labelcloud.Visible = false;
                        labeltishi.Visible = false;
                        labelnoresult.Visible = false;
                        panelsearch.Visible = true;
                        chatListBox1.Visible = true;
                        pictureBoxfailed.Visible = false;
                        UIState = ShowState.Normal;
                        // The list is taken out of Controls while it is refilled, the same way
                        // BackToRaw does it.
                        if (this.Controls.Contains(chatListBox1))
                        {
                            this.Controls.Remove(chatListBox1);
                        }
                        string findtext = textBoxsearch.Text;
                        // The search item carries the text both as its label and as its value, so
                        // ClickItem can send it on as the query.
                        _CUSTOM_CONTROLS._ChatListBox.ChatListItem tempItem = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(findtext, solnotra.Properties.Resources.search, _CUSTOM_CONTROLS._ChatListBox.ListItemState.JoinGroup, findtext);
                        chatListBox1.Items.Add(tempItem);
                        foreach (string word in MyConcerd11.Keys)
                        {
                            if (MyConcerd11[word].Count > 0)
                            {
                                for (int i = 0; i < MyConcerd11[word].Count; i++)
                                {
                                    // Both sides are upper-cased, so Latin letters match
                                    // regardless of case.
                                    if (MyConcerd11[word][i].pubActName.ToUpper().Contains(textBoxsearch.Text.ToUpper()))
                                    {
                                        string enterprisename = MyConcerd11[word][i].pubActName;
                                        string enterpriseid = MyConcerd11[word][i].pubActId;
                                        bool querying = false;
                                        Image userimage = Func.GetUserImage(enterpriseid, solnotra.Properties.Resources.qi_ye_icon, ref querying);
                                        if (querying)
                                        {
                                            if (imageList1.Images.ContainsKey(enterpriseid))
                                            {
                                                imageList1.Images.RemoveByKey(enterpriseid);
                                            }
                                            imageList1.Images.Add(enterpriseid, userimage);
                                            userimage = imageList1.Images[enterpriseid];
                                        }
                                        _CUSTOM_CONTROLS._ChatListBox.ChatListItem tempItem2 = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(enterprisename, enterpriseid, userimage, _CUSTOM_CONTROLS._ChatListBox.ListItemState.ContactsChat, MyConcerd11[word][i].pubActId, querying);
                                        chatListBox1.Items.Add(tempItem2);
                                    }
                                }
                            }
                        }
                        if (!this.Controls.Contains(chatListBox1))
                        {
                            this.Controls.Add(chatListBox1);
                        }
                        // Unlike ShowUI, this path does not clear imageList1 afterwards, so head
                        // images added here stay until the next clear.
                        chatListBox1.Size = new Size(this.Width, this.Height - panelsearch.Height);
                        chatListBox1.Location = new Point(0, panelsearch.Height);
                    }
                }
                
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    // Only the time of day and the message go into the log line, after the control
                    // name.
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SwitchMyCompany:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Keeps the clear button 29 pixels from the right edge when the bar is resized.
        /// </summary>
        private void panelsearch_Resize(object sender, EventArgs e)
        {
            if (qingchu != null)
            {
                qingchu.Location = new System.Drawing.Point(panelsearchsub.Width - 16 - 13, 4);
            }
        }
        #endregion

        #region 界面重绘
        private void SwitchMyCompany_Load(object sender, EventArgs e)
        {
            // On Load the search bar is placed at the top with its placeholder and grey text.
            InitPanelSearch();
        }

        private void labelconcerd_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void labelconcerd_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void labelcloud_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void labelcloud_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void labelcloud_MouseClick(object sender, MouseEventArgs e)
        {
            if (ClickSend != null)
            {
                // The empty second argument means no query text goes with the cloud click.
                About.ClickMoreItemEventArgs arg = new About.ClickMoreItemEventArgs(About.ClickMoreType.CompanyCloudClick, "");
                ClickSend(this, arg);
            }
        }

        /// <summary>
        /// Receives finished head images keyed by company id and passes them to the list. It can be
        /// called from another thread, so the list update is marshalled through Invoke. An id
        /// already in imageList1 keeps its existing image.
        /// </summary>
        public void CompanyUpdateHeadImage(Dictionary<string, Image> List1)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler((a, c) =>
                {
                    CompanyUpdateHeadImage(List1);
                }));
                return;
            }
            Dictionary<string, Image> PictureList = new Dictionary<string, Image>();
            foreach (string word in List1.Keys)
            {
                string id = word;
                // An id already in imageList1 is not replaced, so the lookup below returns the
                // image stored earlier.
                if (!imageList1.Images.ContainsKey(id))
                {
                    imageList1.Images.Add(id, List1[word]);
                }
                Image temppic = imageList1.Images[id];
                if (!PictureList.ContainsKey(id))
                {
                    PictureList.Add(id, temppic);
                }
            }
            // imageList1 is emptied before the update runs. The images passed on are the ones
            // already collected in PictureList.
            imageList1.Images.Clear();
            // Reaching this point means InvokeRequired was false at the top, so the direct call
            // below is the one that runs.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler((a, c) =>
                {
                    chatListBox1.UpdateHeadImage(PictureList);
                }));
            }
            else
            {
                chatListBox1.UpdateHeadImage(PictureList);
            }
        }
        #endregion

        #region 界面大小改变重绘
        /// <summary>
        /// Repeats the Resize layout on every paint. The spinner is accessed without a null check
        /// here.
        /// </summary>
        private void SwitchMyCompany_Paint(object sender, PaintEventArgs e)
        {
            // The bar layout repeats InitPanelSearch. When the clear button exists, the text box
            // is narrowed to make room for it.
            if (panelsearch.Visible)
            {
                if (qingchu != null)
                {
                    // Same sizes as the clear-button layout in TextChanged, redone on each paint
                    // so a width change keeps them in step.
                    panelsearch.Size = new System.Drawing.Size(this.Width, 36);
                    panelsearch.Location = new System.Drawing.Point(0, 0);

                    panelsearchsub.Size = new System.Drawing.Size(this.Width - 26, 24);
                    panelsearchsub.Location = new System.Drawing.Point(13, 6);

                    qingchu.Size = new System.Drawing.Size(16, 16);
                    qingchu.Margin = new Padding(0, 0, 0, 0);
                    qingchu.Location = new System.Drawing.Point(panelsearchsub.Width - 16 - 13, 4);
                    textBoxsearch.Size = new System.Drawing.Size(panelsearchsub.Width - 13 - 13 - 29, 18);
                    textBoxsearch.Location = new System.Drawing.Point(13, 3);
                }
                else
                {
                    panelsearch.Size = new System.Drawing.Size(this.Width, 36);
                    panelsearch.Location = new System.Drawing.Point(0, 0);

                    panelsearchsub.Size = new System.Drawing.Size(this.Width - 26, 24);
                    panelsearchsub.Location = new System.Drawing.Point(13, 6);

                    textBoxsearch.Size = new System.Drawing.Size(panelsearchsub.Width - 31, 18);
                    textBoxsearch.Location = new System.Drawing.Point(31, 3);
                    pictureBoxsearch.Location = new System.Drawing.Point(13, 5);
                }
            }
            if (UIState == ShowState.Loading)
            {
                Loading.Size = new Size(25, 25);
                // Unlike ShowUI, this spinner formula does not add panelsearch.Location.Y. The two
                // agree while the bar sits at y 0.
                Loading.Location = new Point((Width - Loading.Width) / 2, (Height - panelsearch.Height - Loading.Height) / 2 + panelsearch.Height);
            }
            else if (UIState == ShowState.GetFailed)
            {
                // The failure picture gets its designer size back on each paint and is then
                // centred below the bar.
                pictureBoxfailed.Size = new System.Drawing.Size(98, 110);
                pictureBoxfailed.Location = new Point((Width - pictureBoxfailed.Width) / 2, (Height - panelsearch.Height - pictureBoxfailed.Height) / 2 + panelsearch.Height);
            }
            else if (UIState == ShowState.NoResult)
            {
                pictureBoxnoresult.Size = new System.Drawing.Size(88, 88);
                // Centres the empty-state picture and two text rows below the search bar. Then
                // labelnoresult sits 4 pixels under the picture, and labelcloud and labeltishi sit
                // side by side 8 pixels under it, centred together.
                pictureBoxnoresult.Location = new System.Drawing.Point(((this.Width - pictureBoxnoresult.Width) / 2), (this.Height - pictureBoxnoresult.Height - 8 - labelcloud.Height - labeltishi.Height - panelsearch.Height) / 2 + panelsearch.Height + panelsearch.Location.Y);
                // At width 600 the 107-pixel labelnoresult starts at x (600-107)/2 = 246, and at y
                // 221 + 88 + 4 = 313 in the example above.
                labelnoresult.Location = new Point((Width - labelnoresult.Width) / 2, pictureBoxnoresult.Location.Y + pictureBoxnoresult.Height + 4);
                // Example with the designer label widths 65 and 177 at width 600: labelleft = (600
                // - 65 - 177) / 2 = 179, so labeltishi starts at 244.
                int labelleft = (this.Width - labelcloud.Width - labeltishi.Width) / 2;
                // In the same example labelcloud sits at y 221 + 88 + 20 + 4 + 4 = 337.
                labelcloud.Location = new System.Drawing.Point(labelleft, pictureBoxnoresult.Location.Y + pictureBoxnoresult.Height + labelnoresult.Height + 4 + 4);
                labeltishi.Location = new System.Drawing.Point(labelleft + labelcloud.Width, pictureBoxnoresult.Location.Y + pictureBoxnoresult.Height + 4 + 4 + labelnoresult.Height);
            }
            else if (UIState == ShowState.Normal)
            {
                // The list fills the space under the bar, as in ShowUI.
                chatListBox1.Size = new Size(this.Width, this.Height - panelsearch.Height);
                chatListBox1.Location = new Point(0, panelsearch.Height);
            }
        }

        /// <summary>
        /// Same layout as the Paint handler, but it checks Loading for null.
        /// </summary>
        private void SwitchMyCompany_Resize(object sender, EventArgs e)
        {
            if (panelsearch.Visible)
            {
                if (qingchu != null)
                {
                    panelsearch.Size = new System.Drawing.Size(this.Width, 36);
                    panelsearch.Location = new System.Drawing.Point(0, 0);

                    panelsearchsub.Size = new System.Drawing.Size(this.Width - 26, 24);
                    panelsearchsub.Location = new System.Drawing.Point(13, 6);

                    qingchu.Size = new System.Drawing.Size(16, 16);
                    qingchu.Margin = new Padding(0, 0, 0, 0);
                    qingchu.Location = new System.Drawing.Point(panelsearchsub.Width - 16 - 13, 4);
                    textBoxsearch.Size = new System.Drawing.Size(panelsearchsub.Width - 13 - 13 - 29, 18);
                    textBoxsearch.Location = new System.Drawing.Point(13, 3);
                }
                else
                {
                    panelsearch.Size = new System.Drawing.Size(this.Width, 36);
                    panelsearch.Location = new System.Drawing.Point(0, 0);

                    panelsearchsub.Size = new System.Drawing.Size(this.Width - 26, 24);
                    panelsearchsub.Location = new System.Drawing.Point(13, 6);

                    textBoxsearch.Size = new System.Drawing.Size(panelsearchsub.Width - 31, 18);
                    textBoxsearch.Location = new System.Drawing.Point(31, 3);
                    pictureBoxsearch.Location = new System.Drawing.Point(13, 5);
                }
            }
            // The null check lets a resize during loading pass before any spinner exists.
            if (UIState == ShowState.Loading && Loading != null)
            {
                Loading.Size = new Size(25, 25);
                Loading.Location = new Point((Width - Loading.Width) / 2, (Height - panelsearch.Height - Loading.Height) / 2 + panelsearch.Height);
            }
            else if (UIState == ShowState.GetFailed)
            {
                pictureBoxfailed.Size = new System.Drawing.Size(98, 110);
                pictureBoxfailed.Location = new Point((Width - pictureBoxfailed.Width) / 2, (Height - panelsearch.Height - pictureBoxfailed.Height) / 2 + panelsearch.Height);
            }
            else if (UIState == ShowState.NoResult)
            {
                pictureBoxnoresult.Size = new System.Drawing.Size(88, 88);
                pictureBoxnoresult.Location = new System.Drawing.Point(((this.Width - pictureBoxnoresult.Width) / 2), (this.Height - pictureBoxnoresult.Height - 8 - labelcloud.Height - labeltishi.Height - panelsearch.Height) / 2 + panelsearch.Height + panelsearch.Location.Y);
                labelnoresult.Location = new Point((Width - labelnoresult.Width) / 2, pictureBoxnoresult.Location.Y + pictureBoxnoresult.Height + 4);
                int labelleft = (this.Width - labelcloud.Width - labeltishi.Width) / 2;
                labelcloud.Location = new System.Drawing.Point(labelleft, pictureBoxnoresult.Location.Y + pictureBoxnoresult.Height + labelnoresult.Height + 4 + 4);
                labeltishi.Location = new System.Drawing.Point(labelleft + labelcloud.Width, pictureBoxnoresult.Location.Y + pictureBoxnoresult.Height + 4 + 4 + labelnoresult.Height);
            }
            else if (UIState == ShowState.Normal)
            {
                chatListBox1.Size = new Size(this.Width, this.Height - panelsearch.Height);
                chatListBox1.Location = new Point(0, panelsearch.Height);
            }
        }
        #endregion

        /// <summary>
        /// Clears the pressed look when the mouse leaves during a press.
        /// </summary>
        private void chatListBox1_MouseLeave(object sender, EventArgs e)
        {
	       chatListBox1.ClearPressDown();
        }

        #region 组件设计器生成的代码
        /// <summary>
        /// Disposing components also disposes imageList1. Child controls, including the spinner and
        /// any clear button, are disposed by base.Dispose through their Controls collections.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout at 600x542 with panelsearch at y 36 and the list at y 66.
        /// InitPanelSearch, ShowUI and the layout handlers replace these positions at run time, and
        /// SetUIFont overrides the Font AutoScaleMode set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SwitchMyCompany));
            this.panelsearch = new System.Windows.Forms.Panel();
            this.panelsearchsub = new System.Windows.Forms.Panel();
            this.textBoxsearch = new System.Windows.Forms.TextBox();
            this.pictureBoxsearch = new System.Windows.Forms.PictureBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pictureBoxnoresult = new System.Windows.Forms.PictureBox();
            this.labelcloud = new System.Windows.Forms.Label();
            this.labeltishi = new System.Windows.Forms.Label();
            this.labelnoresult = new System.Windows.Forms.Label();
            this.pictureBoxfailed = new System.Windows.Forms.PictureBox();
            this.chatListBox1 = new _CUSTOM_CONTROLS.ChatListBox();
            this.panelsearch.SuspendLayout();
            this.panelsearchsub.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxnoresult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxfailed)).BeginInit();
            this.SuspendLayout();
            // 
            // panelsearch
            // 
            this.panelsearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelsearch.Controls.Add(this.panelsearchsub);
            this.panelsearch.Location = new System.Drawing.Point(0, 36);
            this.panelsearch.Margin = new System.Windows.Forms.Padding(0);
            this.panelsearch.Name = "panelsearch";
            this.panelsearch.Size = new System.Drawing.Size(600, 36);
            this.panelsearch.TabIndex = 3;
            this.panelsearch.Resize += new System.EventHandler(this.panelsearch_Resize);
            // 
            // panelsearchsub
            // 
            this.panelsearchsub.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelsearchsub.BackColor = System.Drawing.Color.White;
            this.panelsearchsub.Controls.Add(this.textBoxsearch);
            this.panelsearchsub.Controls.Add(this.pictureBoxsearch);
            this.panelsearchsub.Location = new System.Drawing.Point(13, 6);
            this.panelsearchsub.Margin = new System.Windows.Forms.Padding(0);
            this.panelsearchsub.Name = "panelsearchsub";
            this.panelsearchsub.Size = new System.Drawing.Size(574, 24);
            this.panelsearchsub.TabIndex = 0;
            this.panelsearchsub.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxsearch_MouseClick);
            // 
            // textBoxsearch
            // 
            this.textBoxsearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxsearch.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxsearch.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.textBoxsearch.Location = new System.Drawing.Point(31, 2);
            this.textBoxsearch.Margin = new System.Windows.Forms.Padding(0);
            this.textBoxsearch.Name = "textBoxsearch";
            this.textBoxsearch.Size = new System.Drawing.Size(543, 18);
            this.textBoxsearch.TabIndex = 2;
            this.textBoxsearch.Text = "搜索企业";
            this.textBoxsearch.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxsearch_MouseClick);
            this.textBoxsearch.TextChanged += new System.EventHandler(this.textBoxsearch_TextChanged);
            this.textBoxsearch.MouseEnter += new System.EventHandler(this.textBoxsearch_MouseEnter);
            this.textBoxsearch.MouseLeave += new System.EventHandler(this.textBoxsearch_MouseLeave);
            // 
            // pictureBoxsearch
            // 
            this.pictureBoxsearch.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxsearch.Image")));
            this.pictureBoxsearch.Location = new System.Drawing.Point(13, 5);
            this.pictureBoxsearch.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxsearch.Name = "pictureBoxsearch";
            this.pictureBoxsearch.Size = new System.Drawing.Size(13, 14);
            this.pictureBoxsearch.TabIndex = 1;
            this.pictureBoxsearch.TabStop = false;
            this.pictureBoxsearch.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxsearch_MouseClick);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(38, 38);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // pictureBoxnoresult
            // 
            this.pictureBoxnoresult.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxnoresult.Image = solnotra.Properties.Resources.zan_wu_guan_zhu_qi_ye;
            this.pictureBoxnoresult.Location = new System.Drawing.Point(272, 120);
            this.pictureBoxnoresult.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxnoresult.Name = "pictureBoxnoresult";
            this.pictureBoxnoresult.Size = new System.Drawing.Size(88, 88);
            this.pictureBoxnoresult.TabIndex = 5;
            this.pictureBoxnoresult.TabStop = false;
            // 
            // labelcloud
            // 
            this.labelcloud.AutoSize = true;
            this.labelcloud.BackColor = System.Drawing.Color.White;
            this.labelcloud.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelcloud.Location = new System.Drawing.Point(205, 228);
            this.labelcloud.Name = "labelcloud";
            this.labelcloud.Size = new System.Drawing.Size(65, 20);
            this.labelcloud.TabIndex = 6;
            this.labelcloud.Text = "云企业库";
            this.labelcloud.MouseClick += new System.Windows.Forms.MouseEventHandler(this.labelcloud_MouseClick);
            this.labelcloud.MouseEnter += new System.EventHandler(this.labelcloud_MouseEnter);
            this.labelcloud.MouseLeave += new System.EventHandler(this.labelcloud_MouseLeave);
            // 
            // labeltishi
            // 
            this.labeltishi.AutoSize = true;
            this.labeltishi.BackColor = System.Drawing.Color.White;
            this.labeltishi.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeltishi.Location = new System.Drawing.Point(302, 228);
            this.labeltishi.Margin = new System.Windows.Forms.Padding(0);
            this.labeltishi.Name = "labeltishi";
            this.labeltishi.Size = new System.Drawing.Size(177, 20);
            this.labeltishi.TabIndex = 6;
            this.labeltishi.Text = "里也许有您感兴趣的企业哦";
            // 
            // labelnoresult
            // 
            this.labelnoresult.AutoSize = true;
            this.labelnoresult.BackColor = System.Drawing.Color.White;
            this.labelnoresult.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelnoresult.Location = new System.Drawing.Point(268, 208);
            this.labelnoresult.Name = "labelnoresult";
            this.labelnoresult.Size = new System.Drawing.Size(107, 20);
            this.labelnoresult.TabIndex = 6;
            this.labelnoresult.Text = "暂无关注云企业";
            this.labelnoresult.MouseEnter += new System.EventHandler(this.labelcloud_MouseEnter);
            this.labelnoresult.MouseLeave += new System.EventHandler(this.labelcloud_MouseLeave);
            // 
            // pictureBoxfailed
            // 
            this.pictureBoxfailed.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxfailed.Image = solnotra.Properties.Resources.huo_qu_lie_biao_shi_bai;
            this.pictureBoxfailed.Location = new System.Drawing.Point(115, 120);
            this.pictureBoxfailed.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxfailed.Name = "pictureBoxfailed";
            this.pictureBoxfailed.Size = new System.Drawing.Size(98, 110);
            this.pictureBoxfailed.TabIndex = 5;
            this.pictureBoxfailed.TabStop = false;
            // 
            // chatListBox1
            // 
            this.chatListBox1.Add1 = null;
            this.chatListBox1.Add2 = null;
            this.chatListBox1.Add3 = null;
            this.chatListBox1.Agree1 = null;
            this.chatListBox1.Agree2 = null;
            this.chatListBox1.Agree3 = null;
            this.chatListBox1.BackColor = System.Drawing.Color.White;
            this.chatListBox1.ColorLetterFore = System.Drawing.Color.Gainsboro;
            this.chatListBox1.ColorLineetter = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.chatListBox1.DoNotConcerd = null;
            this.chatListBox1.EnablePressDown = true;
            this.chatListBox1.ForeColor = System.Drawing.Color.DarkOrange;
            this.chatListBox1.Guanzhu1 = null;
            this.chatListBox1.GuanZhu2 = null;
            this.chatListBox1.GuanZhu3 = null;
            this.chatListBox1.HaveAdded = null;
            this.chatListBox1.HaveConcerd = null;
            this.chatListBox1.HaveSended = null;
            this.chatListBox1.ImageChatTop = null;
            this.chatListBox1.ImageDepartment = null;
            this.chatListBox1.ImageNotDisturb = null;
            this.chatListBox1.ImageSpecial = null;
            this.chatListBox1.ItemColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.chatListBox1.ItemMouseDownColor = System.Drawing.Color.Empty;
            this.chatListBox1.ItemMouseOnColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(243)))), ((int)(((byte)(246)))));
            this.chatListBox1.ItemSelectColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(233)))), ((int)(((byte)(238)))));
            this.chatListBox1.LeaveEnabled = true;
            this.chatListBox1.Location = new System.Drawing.Point(0, 66);
            this.chatListBox1.Margin = new System.Windows.Forms.Padding(0);
            this.chatListBox1.Name = "chatListBox1";
            this.chatListBox1.ScrollBackColor = System.Drawing.Color.Empty;
            this.chatListBox1.ScrollChannelColor = System.Drawing.Color.White;
            this.chatListBox1.ScrollSliderDefaultColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            this.chatListBox1.ScrollSliderDownColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.chatListBox1.ScrollSliderInColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.chatListBox1.Size = new System.Drawing.Size(600, 470);
            this.chatListBox1.SlectedStatus1 = null;
            this.chatListBox1.SlectedStatus2 = null;
            this.chatListBox1.SlectedStatus3 = null;
            this.chatListBox1.SlectedStatus4 = null;
            this.chatListBox1.SlectedStatus5 = null;
            this.chatListBox1.SlectedStatus6 = null;
            this.chatListBox1.TabIndex = 4;
            this.chatListBox1.Text = "chatListBox1";
            this.chatListBox1.MouseLeave += new System.EventHandler(this.chatListBox1_MouseLeave);
            // 
            // SwitchMyCompany
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labeltishi);
            this.Controls.Add(this.labelnoresult);
            this.Controls.Add(this.labelcloud);
            this.Controls.Add(this.pictureBoxfailed);
            this.Controls.Add(this.pictureBoxnoresult);
            this.Controls.Add(this.chatListBox1);
            this.Controls.Add(this.panelsearch);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SwitchMyCompany";
            this.Size = new System.Drawing.Size(600, 542);
            this.Load += new System.EventHandler(this.SwitchMyCompany_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SwitchMyCompany_Paint);
            this.Resize += new System.EventHandler(this.SwitchMyCompany_Resize);
            this.panelsearch.ResumeLayout(false);
            this.panelsearchsub.ResumeLayout(false);
            this.panelsearchsub.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxnoresult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxfailed)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
