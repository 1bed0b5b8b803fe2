/*
 * Shows a searchable list of specially followed contacts, grouped by initial letter, with separate
 * views for loading, load failure and an empty list. The constructor or Init takes the contacts
 * and a state code, ConstructPara groups them into listconcerd11, and ShowUI renders the view
 * chosen by UIState. Rawstate records the view that fits the data alone, so BackToRaw can return
 * to it when a search is cleared. Typing rebuilds the list from listconcerd11 with only the
 * matching entries. Head pictures pass through imageList1, clicks leave through ClickSend, and the
 * Paint handler recomputes the layout on every repaint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using _ChatPanel;
using static solnotra.About;
using solnotra;
using solnotra.CustomControl;
using solnotra.Properties;
using static solnotra.Func;
using Image = System.Drawing.Image;


namespace solnotra.RightPanel
{
    public partial class MySpecialConcerd : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Spinner for the Loading state. ShowUI creates it the first time that state is shown and
        /// reuses it afterwards, so it is null until then.
        /// </summary>
        private LoadingCircle Loading;
        /// <summary>
        /// Width and height of the spinner in pixels. ShowUI and the Paint handler both centre it
        /// with this value; in a 600×542 control it lands at ((600-25)/2, (542-25)/2) = (287, 258).
        /// </summary>
        private int LoadingSize = 25;
        /// <summary>
        /// Contacts keyed by the initial of their note or name, in ascending key order, with "#"
        /// for entries that get no initial. ConstructPara rebuilds it, and every list-building path
        /// reads it.
        /// </summary>
        private System.Collections.Generic.Dictionary<string/*letter*/, System.Collections.Generic.List<SpecialConcerd>> listconcerd11;
        /// <summary>
        /// Clear button in the search bar. The text-changed handler creates it, and its click
        /// handler removes it and sets the field back to null, so every use checks for null first.
        /// </summary>
        private System.Windows.Forms.PictureBox qingchu;
        /// <summary>
        /// Set just before the click handler empties the placeholder. Emptying the text raises
        /// TextChanged, and this flag stops that handler from treating it as the user clearing the
        /// box and calling BackToRaw. The handler resets the flag on its next run.
        /// </summary>
        private bool Click1 = false;//解决搜索人员默认选中参数
        /// <summary>
        /// View now on screen. It can differ from Rawstate while a search is shown, for example
        /// Normal while the loaded data failed.
        /// </summary>
        private ShowState UIState = ShowState.Normal;
        /// <summary>
        /// View that matches the loaded data alone, ignoring any search. BackToRaw switches back to
        /// it.
        /// </summary>
        private ShowState Rawstate = ShowState.Normal;
        public delegate void ClickEventHandler(object sender, ClickMoreItemEventArgs e);
        /// <summary>
        /// Raised for portrait clicks and for the search-by-number row, always as a
        /// QueryPersonInfoAndShowCard request. Nothing is raised when no handler is attached.
        /// </summary>
        public event ClickEventHandler ClickSend;

        /// <summary>
        /// The four views the control can show. ShowUI and the Paint handler switch on it;
        /// GetQuerying maps it to the external state code and does not use these numeric values.
        /// </summary>
        private enum ShowState : int
        {
            GetFailed = 0,
            NoResult,
            Normal,
            Loading,
        }

        /// <summary>
        /// Negative state means still loading, zero means fetching failed, and positive means
        /// loaded, in which case a null or empty list gives the no-result view. UIState and
        /// Rawstate start out equal because no search exists yet. ShowUI is then called with an
        /// empty search, so the full grouped list is built.
        /// </summary>
        public MySpecialConcerd(List<SpecialConcerd> listconcerd1, int state)
        {
            InitializeComponent();
            //设置字体
            SetUIFont();

            chatListBox1.BackColor = Color.White;
            // Each hex pair becomes one colour channel, so "ff" gives 255 and the item background
            // is white. The hover colour on the next line, "f1","fb","fd", gives 241, 251, 253.
            chatListBox1.ItemColor = Color.FromArgb(Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16));
            chatListBox1.ItemMouseOnColor = Color.FromArgb(Convert.ToInt32("f1", 16), Convert.ToInt32("fb", 16), Convert.ToInt32("fd", 16));
            chatListBox1.ItemSelectColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f9", 16));
            chatListBox1.ColorLineetter = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            chatListBox1.ColorLetterFore = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
            // Portrait clicks and search-row clicks from the list go to ClickItem, which turns
            // them into ClickSend events.
            chatListBox1.ClickImage += this.ClickItem;
            chatListBox1.ItemMouseDownColor = Color.FromArgb(Convert.ToInt32("d6", 16), Convert.ToInt32("e0", 16), Convert.ToInt32("e1", 16));
            chatListBox1.EnterFocus = true;

            //消除由于刷新导致撕裂。
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            // With ResizeRedraw set above, every resize repaints the control and so reruns
            // MySpecialConcerd_Paint, where the sizes and positions of the bar and the centred
            // pictures are recalculated.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            labelnoresult.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));

            // The branches mirror the state code that GetQuerying returns: below zero is Loading,
            // zero is GetFailed, and above zero depends on whether the list has entries.
            if (state < 0)
            {
                UIState = ShowState.Loading;
                Rawstate = ShowState.Loading;
            }
            else
            {
                if (state == 0)
                {
                    UIState = ShowState.GetFailed;
                    Rawstate = ShowState.GetFailed;
                }
                else
                {
                    if (listconcerd1 != null && listconcerd1.Count > 0)
                    {
                        UIState = ShowState.Normal;
                        Rawstate = ShowState.Normal;
                    }
                    else
                    {
                        UIState = ShowState.NoResult;
                        Rawstate = ShowState.NoResult;
                    }
                }
            }

            // Grouping must come before ShowUI, because the Normal view is built from
            // listconcerd11.
            this.ConstructPara(listconcerd1);

            ShowUI("");
        }


        /// <summary>
        /// Reloads the control with new data and keeps any search the user has typed. The state
        /// code means the same as in the constructor. Rawstate always follows the data, but UIState
        /// becomes Normal whenever real search text is present, so the search-by-number row and
        /// matches stay on screen even after a failed load or with an empty list. Clearing the
        /// search later falls back to the failed or empty view recorded in Rawstate.
        /// </summary>
        public void Init(List<SpecialConcerd> listconcerd1, int state)
        {
            // Drops cached head images, so GetUserImage reads the files again for the new list.
            imageList1.Images.Clear();
            chatListBox1.EnterFocus = true;
            this.ConstructPara(listconcerd1);
            string searchtext = "";
            if (state < 0)
            {
                UIState = ShowState.Loading;
                Rawstate = ShowState.Loading;
            }
            else
            {
                if (state == 0)
                {
                    Rawstate = ShowState.GetFailed;
                    // Any text containing "搜索" counts as the placeholder, so such a query is
                    // ignored here and treated as no search.
                    if (!string.IsNullOrEmpty(textBoxsearch.Text) && !textBoxsearch.Text.Contains("搜索"))
                    {
                        searchtext = textBoxsearch.Text;
                    }
                    // With no search the failed picture is shown. With a search the Normal view
                    // still offers the search-by-number row, even though the data failed.
                    if (string.IsNullOrEmpty(searchtext))
                    {
                        UIState = ShowState.GetFailed;
                    }
                    else
                    {
                        UIState = ShowState.Normal;
                    }


                }
                else
                {
                    if (listconcerd1 != null && listconcerd1.Count > 0)
                    {
                        UIState = ShowState.Normal;
                        Rawstate = ShowState.Normal;
                    }
                    else
                    {
                        UIState = ShowState.NoResult;
                        Rawstate = ShowState.NoResult;
                    }
                    if (!string.IsNullOrEmpty(textBoxsearch.Text) && !textBoxsearch.Text.Contains("搜索"))
                    {
                        searchtext = textBoxsearch.Text;
                    }
                    // With no search, UIState repeats the data-based choice made above. With a
                    // search it is forced to Normal, so an empty list still shows the
                    // search-by-number row.
                    if (string.IsNullOrEmpty(searchtext))
                    {
                        if (listconcerd1 != null && listconcerd1.Count > 0)
                        {
                            UIState = ShowState.Normal;
                        }
                        else
                        {
                            UIState = ShowState.NoResult;
                        }
                    }
                    else
                    {
                        UIState = ShowState.Normal;
                    }

                }
            }

            ShowUI(searchtext);
            // Runs after ShowUI has handed the images to the list items, so the next rebuild
            // reloads them from disk.
            imageList1.Images.Clear();
        }

        /// <summary>
        /// Only resets the search bar to its placeholder layout. The data, the list and the views
        /// are not touched.
        /// </summary>
        public void Init()
        {
            InitPanelSearch();
        }

        /// <summary>
        /// Translates UIState into the constructor's code: Loading gives -1, GetFailed gives 0, and
        /// Normal or NoResult give 1. Because UIState is read rather than Rawstate, a failed load
        /// with an active search reports 1.
        /// </summary>
        public int GetQuerying()
        {
            if (UIState == ShowState.Loading)
            {
                return -1;
            }
            else
            {
                if (UIState == ShowState.GetFailed)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
        }

        /// <summary>
        /// Refreshes list pictures from a map of memId to image. Each image is added to imageList1
        /// and read back, which yields the list's own copy at its designer setting of 38×38 and
        /// 32-bit colour. The copies are then handed to chatListBox1.UpdateHeadImage. If any step
        /// throws, the catch below swallows it and the update is abandoned.
        /// </summary>
        public void UpdateMySpcialConceredImage(Dictionary<string, Image> listimg)
        {
            try
            {
                Dictionary<string, Image> picturedict2 = new Dictionary<string, Image>();
                // Creates the image list if it is missing; otherwise empties it, so only this
                // call's images are present.
                if (imageList1 == null)
                {
                    imageList1 = new ImageList();
                }
                else
                {
                    imageList1.Images.Clear();
                }
                if (listimg.Keys != null)
                {
                    foreach (var key in listimg.Keys)
                    {
                        // The list was just emptied, so this check only skips keys already added
                        // in this loop.
                        if (!imageList1.Images.ContainsKey(key))
                        {
                            imageList1.Images.Add(key, listimg[key]);
                            Image image = imageList1.Images[key];
                            picturedict2.Add(key, image);
                        }
                    }
                }
                chatListBox1.UpdateHeadImage(picturedict2);
                // Empties the image list once the copies are handed over, so it holds nothing
                // between calls.
                imageList1.Images.Clear();
            }
            catch
            { }
        }

        /// <summary>
        /// Applies UIState to the child controls. GetFailed and NoResult only toggle visibility.
        /// Loading also creates and centres the spinner. Normal rebuilds chatListBox1 from
        /// listconcerd11: with an empty searchtext it lists every contact under letter headers;
        /// otherwise it shows a search-by-number row followed by matching contacts, without
        /// headers.
        /// </summary>
        private void ShowUI(string searchtext)
        {
            switch (UIState)
            {
                case ShowState.GetFailed:
                    if (Loading != null)
                    {
                        Loading.Active = false;
                        Loading.Visible = false;
                    }
                    UIState = ShowState.GetFailed;
                    panelsearch.Visible = true;
                    chatListBox1.Visible = false;
                    pictureBoxnoresult.Visible = false;
                    labelnoresult.Visible = false;
                    pictureBoxfailed.Visible = true;
                    // The failed picture gets a fixed size here, and the Paint handler centres it
                    // using that same size.
                    pictureBoxfailed.Size = new System.Drawing.Size(98, 110);
                    break;
                case ShowState.NoResult:
                    if (Loading != null)
                    {
                        Loading.Active = false;
                        Loading.Visible = false;
                    }
                    panelsearch.Visible = true;
                    pictureBoxnoresult.Visible = true;
                    labelnoresult.Visible = true;
                    chatListBox1.Visible = false;
                    pictureBoxfailed.Visible = false;
                    break;
                case ShowState.Normal:
                    {
                        // Every branch of this case stops the spinner first, so a reload that
                        // arrives during Loading hides it.
                        if (Loading != null)
                        {
                            Loading.Active = false;
                            Loading.Visible = false;
                        }
                        pictureBoxfailed.Visible = false;
                        pictureBoxnoresult.Visible = false;
                        labelnoresult.Visible = false;
                        chatListBox1.Visible = true;

                        // Old rows are cleared first, so repeated calls do not duplicate entries.
                        chatListBox1.Items.Clear();
                        panelsearch.Visible = true;
                        if (!string.IsNullOrEmpty(searchtext))
                        {
                            chatListBox1.Visible = true;
                            // The first row always offers a lookup of the typed text as a member
                            // number or phone number. Its last argument is the raw search text.
                            _CUSTOM_CONTROLS._ChatListBox.ChatListItem chatlistitems2 = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(
                                "搜索电子人号/手机号：" + searchtext, solnotra.Properties.Resources.search, _CUSTOM_CONTROLS._ChatListBox.ListItemState.ListChatSpadInfoType, searchtext);
                            chatListBox1.Items.Add(chatlistitems2);

                            if (listconcerd11 != null)
                            {
                                foreach (var key in listconcerd11.Keys)
                                {
                                    if (listconcerd11[key].Count > 0)
                                    {
                                        for (int i = 0; i < listconcerd11[key].Count; i++)
                                        {
                                            //搜索电子人号/手机号：
                                            bool isshow = false;
                                            // Member numbers must start with the query: memId
                                            // "13800" matches "138" but not "800", and the "-1"
                                            // entry never matches this way. This test reads
                                            // textBoxsearch.Text rather than the searchtext
                                            // parameter.
                                            if (listconcerd11[key][i].memId.Contains(textBoxsearch.Text) && (listconcerd11[key][i].memId != "-1") && (listconcerd11[key][i].memId.IndexOf(textBoxsearch.Text) == 0))
                                            {
                                                isshow = true;
                                            }
                                            // The "-1" entry is matched on its name only. Other
                                            // entries are matched on their note when one is set,
                                            // and on their name otherwise. Contains is
                                            // case-sensitive here, while the text-changed filter
                                            // upper-cases both sides.
                                            if (listconcerd11[key][i].memId == "-1")
                                            {
                                                if (listconcerd11[key][i].name.Contains(textBoxsearch.Text))
                                                {
                                                    isshow = true;
                                                }
                                            }
                                            else
                                            {
                                                if (string.IsNullOrEmpty(listconcerd11[key][i].note))
                                                {
                                                    if (listconcerd11[key][i].name.Contains(textBoxsearch.Text))
                                                    {
                                                        isshow = true;
                                                    }
                                                }
                                                else if (listconcerd11[key][i].note.Contains(textBoxsearch.Text))
                                                {
                                                    isshow = true;
                                                }
                                            }
                                            if (isshow)
                                            {
                                                string name = "";
                                                string showname = "";
                                                // For an ordinary contact with note "Boss" and name
                                                // "Li", name becomes "Boss(Li)" and showname "Boss".
                                                // For the "-1" entry the note goes in brackets after
                                                // the name, and in search results showname takes
                                                // that whole combined text.
                                                if (listconcerd11[key][i].memId == "-1")
                                                {
                                                    //热线电话机器人显示
                                                    if (!string.IsNullOrEmpty(listconcerd11[key][i].note))
                                                    {
                                                        name = listconcerd11[key][i].name + "(" + listconcerd11[key][i].note + ")";
                                                        showname = name;//热线电话机器人显示
                                                    }
                                                    else
                                                    {
                                                        name = listconcerd11[key][i].name;
                                                        showname = listconcerd11[key][i].name;
                                                    }
                                                }
                                                else
                                                {
                                                    if (!string.IsNullOrEmpty(listconcerd11[key][i].note))
                                                    {
                                                        name = listconcerd11[key][i].note + "(" + listconcerd11[key][i].name + ")";//搜索显示
                                                        showname = listconcerd11[key][i].note;
                                                    }
                                                    else
                                                    {
                                                        name = listconcerd11[key][i].name;
                                                        showname = listconcerd11[key][i].name;
                                                    }
                                                }
                                                bool newimage = false;
                                                // Falls back to the stock small avatar resource when
                                                // no head file exists or loading fails; in that case
                                                // newimage comes back false.
                                                Image image = GetUserImage(listconcerd11[key][i].memId, solnotra.Properties.Resources.yong_hu_tou_xiang_xiao, out newimage);
                                                // A picture loaded from a file already sits in
                                                // imageList1 under memId. It is removed, added again
                                                // and read back, so the item receives the list's own
                                                // sized copy.
                                                if (newimage)
                                                {
                                                    if (imageList1.Images.ContainsKey(listconcerd11[key][i].memId))
                                                    {
                                                        imageList1.Images.RemoveByKey(listconcerd11[key][i].memId);
                                                    }
                                                    imageList1.Images.Add(listconcerd11[key][i].memId, image);
                                                    image = imageList1.Images[listconcerd11[key][i].memId];
                                                }
                                               
                                                // Each row carries the display text, picture, memId,
                                                // short name and whether the picture came from a
                                                // file. The contact's phone number is stored in
                                                // LastChatTime.
                                                _CUSTOM_CONTROLS._ChatListBox.ChatListItem chatlistitemtemp2 = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(name, image,
                                                    _CUSTOM_CONTROLS._ChatListBox.ListItemState.ListChatFriendInfoType, listconcerd11[key][i].memId, showname, newimage);
                                                chatlistitemtemp2.LastChatTime = listconcerd11[key][i].phone;
                                                chatListBox1.Items.Add(chatlistitemtemp2);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Full-list path: one header row for each letter group that has
                            // entries, followed by that group's contacts in stored order.
                            if (listconcerd11 != null)
                            {
                                foreach (var key in listconcerd11.Keys)
                                {
                                    if (listconcerd11[key].Count > 0)
                                    {
                                        _CUSTOM_CONTROLS._ChatListBox.ChatListItem chatlistitems = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(
                            key, _CUSTOM_CONTROLS._ChatListBox.ListItemState.ListChatPromptType);
                                        chatListBox1.Items.Add(chatlistitems);
                                    }
                                    for (int i = 0; i < listconcerd11[key].Count; i++)
                                    {
                                        string name = "";
                                        string showname = "";
                                        // Unlike the search path, the "-1" entry's showname here
                                        // is just its name; the note appears only in the bracketed
                                        // display text.
                                        if (listconcerd11[key][i].memId == "-1")
                                        { 
                                            showname = listconcerd11[key][i].name;//热线电话机器人显示
                                            if (!string.IsNullOrEmpty(listconcerd11[key][i].note))
                                            {
                                                name = listconcerd11[key][i].name + "(" + listconcerd11[key][i].note + ")";
                                            }
                                            else
                                            {
                                                name = listconcerd11[key][i].name;
                                            }
                                        }
                                        else
                                        {
                                            if (!string.IsNullOrEmpty(listconcerd11[key][i].note))
                                            {
                                                name = listconcerd11[key][i].note + "(" + listconcerd11[key][i].name + ")";
                                                showname = listconcerd11[key][i].note;
                                            }
                                            else
                                            {
                                                name = listconcerd11[key][i].name;
                                                showname = listconcerd11[key][i].name;
                                            }
                                        }
                                        bool newimage = false;
                                        Image image = GetUserImage(listconcerd11[key][i].memId, solnotra.Properties.Resources.yong_hu_tou_xiang_xiao, out newimage);
                                        if (newimage)
                                        {
                                            if (imageList1.Images.ContainsKey(listconcerd11[key][i].memId))
                                            {
                                                imageList1.Images.RemoveByKey(listconcerd11[key][i].memId);
                                            }
                                            imageList1.Images.Add(listconcerd11[key][i].memId, image);
                                            image = imageList1.Images[listconcerd11[key][i].memId];
                                        }
                                        _CUSTOM_CONTROLS._ChatListBox.ChatListItem chatlistitemtemp = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(name, image,
                                            _CUSTOM_CONTROLS._ChatListBox.ListItemState.ListChatFriendInfoType, listconcerd11[key][i].memId, showname, newimage);
                                        chatlistitemtemp.LastChatTime = listconcerd11[key][i].phone;
                                        chatListBox1.Items.Add(chatlistitemtemp);
                                    }
                                }
                            }

                            // BackToRaw and the text-changed handler can remove the list from
                            // Controls, so it is added back when missing.
                            chatListBox1.Visible = true;
                            if (!this.Controls.Contains(chatListBox1))
                                this.Controls.Add(this.chatListBox1);
                        }
                    }
                    break;
                case ShowState.Loading:
                    pictureBoxfailed.Visible = false;
                    pictureBoxnoresult.Visible = false;
                    chatListBox1.Visible = false;
                    panelsearch.Visible = false;
                    labelnoresult.Visible = false;
                    // Built once with a fixed style, 10 spokes and radii of 10 and 8, then added
                    // to Controls. Later Loading views only reactivate it and centre it again.
                    if (Loading == null)
                    {
                        Loading = new LoadingCircle();
                        Loading.Size = new System.Drawing.Size(LoadingSize, LoadingSize);
                        Loading.StylePreset = solnotra.CustomControl.LoadingCircle.StylePresets.IE7;
                        Loading.OuterCircleRadius = 10;
                        Loading.NumberSpoke = 10;
                        Loading.InnerCircleRadius = 8;
                        this.Controls.Add(Loading);
                    }
                    Loading.Active = true;
                    Loading.Visible = true;
                    // Centred in the whole control, because the search bar is hidden in this
                    // state.
                    Loading.Location = new System.Drawing.Point((this.Width - Loading.Width) / 2, (this.Height - Loading.Height) / 2);
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Rebuilds listconcerd11 from the raw list; a null or empty input leaves it empty. The key
        /// comes from the note when set, otherwise the name. A leading Latin letter is upper-cased
        /// and used directly. Otherwise the first character of PinYin.MkPinyinString is used, and
        /// an empty result sends the contact to "#". Examples: name "li" with no note gives "L";
        /// note "boss" gives "B". Each entry is stored as a new SpecialConcerd built from the
        /// original.
        /// </summary>
        private void ConstructPara(System.Collections.Generic.List<SpecialConcerd> listconcerd1)
        {
            // A fresh dictionary on each call, so groups from an earlier load never carry into a
            // reload.
            listconcerd11 = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<SpecialConcerd>>();
            //按字母排序
            PinYin pinYin = new PinYin();

            System.Collections.Generic.List<SpecialConcerd> listconcerd2 = new System.Collections.Generic.List<SpecialConcerd>();

            if (listconcerd1 != null && listconcerd1.Count > 0)
            {
                for (int i = 0; i < listconcerd1.Count; i++)
                {

                    string fristPinYing = null;
                    string contactName = listconcerd1[i].name;
                    if (!string.IsNullOrEmpty(listconcerd1[i].note))
                    {
                        contactName = listconcerd1[i].note;
                    }

                    string tempText = pinYin.MkPinyinString(contactName);

                    // Only the first character is tested against [a-zA-Z]. Any other character
                    // falls through to the pinyin conversion.
                    if (System.Text.RegularExpressions.Regex.Matches(contactName.Substring(0, 1), @"[a-zA-Z]").Count > 0)
                    {
                        fristPinYing = Convert.ToString(contactName.ToUpper().ToCharArray()[0]);
                    }
                    else if (!string.IsNullOrEmpty(tempText))
                    {
                        // Takes the first character of the pinyin string as the key; this code
                        // does not upper-case it.
                        fristPinYing = tempText.Substring(0, 1);
                    }
                    else
                    {
                        fristPinYing = "#";
                    }
                    // Entries keyed "#" are held back in listconcerd2 so they can be appended
                    // after the sort and end up last.
                    if (fristPinYing != "#")
                    {
                        if (!listconcerd11.ContainsKey(fristPinYing))
                        {
                            listconcerd11.Add(fristPinYing, new System.Collections.Generic.List<SpecialConcerd>());
                        }
                        var para = new SpecialConcerd(listconcerd1[i]);
                        listconcerd11[fristPinYing].Add(para);
                    }
                    else
                    {

                        var para = new SpecialConcerd(listconcerd1[i]);
                        listconcerd2.Add(para);
                    }
                }
                //升序
                listconcerd11 = listconcerd11.OrderBy(item => item.Key).ToDictionary(item => item.Key, item => item.Value);

                // The dictionary has just been rebuilt from the key-sorted sequence (default
                // string comparison), so loops over Keys meet the letter groups in ascending
                // order. "#" is added after that to come last.
                string value = "#";

                if (listconcerd2 != null && listconcerd2.Count > 0)
                {
                    if (!listconcerd11.ContainsKey(value))
                    {
                        listconcerd11.Add(value, new System.Collections.Generic.List<SpecialConcerd>());
                    }
                    for (int i = 0; i < listconcerd2.Count; i++)
                    {
                        listconcerd11[value].Add(listconcerd2[i]);
                    }
                }
            }
        }
        
        /// <summary>
        /// Loads a contact's head picture from memId + ".jpg", trying Func.imgpath first and
        /// Func.imagetemppath second. The file is read into imageList1 under memId, and later calls
        /// reuse that entry while it is still in the list. The out flag is true only when the
        /// picture came from a file. If reading fails, defaultiamge is returned with the flag
        /// false.
        /// </summary>
        private Image GetUserImage(string memid, Image defaultiamge, out bool exit)
        {
            exit = false;
            Image head = null;
            string imgname = memid + ".jpg";
            bool hashead = false;
            string headpath = System.IO.Path.Combine(Func.imgpath, imgname);
            string defaultpath = System.IO.Path.Combine(Func.imagetemppath, imgname);
            string finalpath = "";
            if (File.Exists(headpath))
            {
                hashead = true;
                finalpath = headpath;
            }
            else if (System.IO.File.Exists(defaultpath))
            {
                hashead = true;
                finalpath = defaultpath;
            }
            if (hashead)
            {
                try
                {
                    // Because of this cache check, a file is read again only after imageList1 has
                    // been cleared, which Init, BackToRaw and UpdateMySpcialConceredImage each do.
                    if (!imageList1.Images.Keys.Contains(memid))
                    {
                        FileStream fs = File.Open(finalpath, FileMode.Open);
                        Image image = Image.FromStream(fs);
                        fs.Close();
                        imageList1.Images.Add(memid, image);
                    }
                    head = imageList1.Images[memid];
                    exit = true;
                }
                catch
                {
                    head = defaultiamge;
                }
            }
            else
            {
                head = defaultiamge;
            }
            return head;
        }

        /// <summary>
        /// AutoScaleMode None switches off the font-based scaling set by the designer, so these
        /// pixel-unit fonts keep their fixed 12- and 14-pixel sizes.
        /// </summary>
        private void SetUIFont()
        {
            this.AutoScaleMode = AutoScaleMode.None;
            textBoxsearch.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labelnoresult.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
        }


        #region 选择记录
        /// <summary>
        /// Turns list clicks into ClickSend events. Both kinds become a QueryPersonInfoAndShowCard
        /// request carrying the clicked item's pubActId; other click types are ignored.
        /// </summary>
        private void ClickItem(object sender, _CUSTOM_CONTROLS._ChatListBox.ClickItemEventArgs e)
        {
            switch (e.Type)
            {
                case _CUSTOM_CONTROLS._ChatListBox.ClickType.onClickPortrait:
                    {

                        if (this.ClickSend != null)
                        {
                            // memid "-1" alone does not identify the entry, so the click also
                            // carries RobotID in submitcontent and RobotName in companyname.
                            if (e.EnterInfo.pubActId == "-1")
                            {//热线号码机器人
                                About.ClickMoreItemEventArgs click = new ClickMoreItemEventArgs(ClickMoreType.QueryPersonInfoAndShowCard, e.EnterInfo.pubActId);

                                click.memid = "-1";
                                click.submitcontent = e.RobotID;
                                click.companyname = e.RobotName;
                                this.ClickSend(sender, click);
                            }
                            else
                            {
                                About.ClickMoreItemEventArgs click = new ClickMoreItemEventArgs(ClickMoreType.QueryPersonInfoAndShowCard, e.EnterInfo.pubActId);

                                click.memid = e.EnterInfo.pubActId;
                               
                                this.ClickSend(sender, click);
                            }
                        }
                    }
                    break;
                case _CUSTOM_CONTROLS._ChatListBox.ClickType.onSpadInfoItem:
                    {
                        if (this.ClickSend != null)
                        {
                            // EnterFocus is turned off before the event for the search-by-number
                            // row is raised. Init, clearing the search and the clear button turn
                            // it back on.
                            chatListBox1.EnterFocus = false;
                            About.ClickMoreItemEventArgs click = new ClickMoreItemEventArgs(ClickMoreType.QueryPersonInfoAndShowCard, e.EnterInfo.pubActId);

                            click.memid = e.EnterInfo.pubActId;
                            
                            this.ClickSend(sender, click);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region 搜索
        /// <summary>
        /// Resets the search bar to its idle layout: grey placeholder text, the magnifier icon at x
        /// 13, and the text box starting at x 31. In a 600-pixel control the inner panel is 600-26
        /// = 574 wide and the text box 574-31 = 543.
        /// </summary>
        private void InitPanelSearch()
        {
            panelsearch.Size = new System.Drawing.Size(this.Width, 36);
            panelsearch.Location = new System.Drawing.Point(0, 0);
            panelsearch.BackColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));

            panelsearchsub.BackColor = Color.White;
            panelsearchsub.Size = new System.Drawing.Size(this.Width - 26, 24);
            panelsearchsub.Location = new System.Drawing.Point(13, 6);

            textBoxsearch.BackColor = Color.FromArgb(Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16));
            // If this assignment raises TextChanged, the handler does no filtering, because the
            // text contains the placeholder.
            textBoxsearch.Text = "搜索人员";
            textBoxsearch.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
            textBoxsearch.Select(0, 0);
            textBoxsearch.Size = new System.Drawing.Size(panelsearchsub.Width - 31, 18);
            textBoxsearch.Location = new System.Drawing.Point(31, 3);
            pictureBoxsearch.Visible = true;
            pictureBoxsearch.Location = new System.Drawing.Point(13, 5);
        }

        /// <summary>
        /// The inner panel and the magnifier share this handler, so a click anywhere on the bar
        /// removes the placeholder. The icon is hidden and the box widens to 574-13 = 561 from x
        /// 13. Click1 is set before the text is emptied, because emptying it raises TextChanged.
        /// </summary>
        private void textBoxsearch_MouseClick(object sender, MouseEventArgs e)
        {
            if (textBoxsearch.Text == "搜索人员")
            {
                pictureBoxsearch.Visible = false;
                Click1 = true;
                textBoxsearch.Text = "";
                textBoxsearch.Size = new System.Drawing.Size(panelsearchsub.Width - 13, 18);
                textBoxsearch.Location = new System.Drawing.Point(13, 3);
            }
        }

        /// <summary>
        /// Hovering over the text also switches the clear button to its hover picture; leaving
        /// switches it back.
        /// </summary>
        private void textBoxsearch_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.IBeam;
            if (qingchu != null)
            {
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
            this.Cursor = Cursors.Hand;
        }

        private void qingchu_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Returns to the view stored in Rawstate once a search ends, dropping the search results.
        /// The list is detached and emptied first. Only the Normal case rebuilds all letter groups
        /// and attaches the list again; NoResult and GetFailed leave it detached and hidden. A
        /// Rawstate of Loading only empties the list and leaves visibility as it was. Any exception
        /// is swallowed.
        /// </summary>
        private void BackToRaw()
        {
            try
            {
                if (this.Controls.Contains(chatListBox1))
                    this.Controls.Remove(this.chatListBox1);
                chatListBox1.Items.Clear();
                chatListBox1.Init();
                imageList1.Images.Clear();
                switch (Rawstate)
                {
                    case ShowState.NoResult:
                        {
                            UIState = ShowState.NoResult;
                            chatListBox1.Visible = false;
                            pictureBoxfailed.Visible = false;
                            labelnoresult.Visible = true;
                            pictureBoxnoresult.Visible = true;
                        }
                        break;
                    case ShowState.GetFailed:
                        {
                            UIState = ShowState.GetFailed;
                            chatListBox1.Visible = false;
                            labelnoresult.Visible = false;
                            pictureBoxnoresult.Visible = false;
                            pictureBoxfailed.Visible = true;
                        }
                        break;
                    case ShowState.Normal:
                        {
                           
                            UIState = ShowState.Normal;
                            #region
                            //根据listconcerd11 字母库还原

                            foreach (var key in listconcerd11.Keys)
                            {
                                // Builds the rows the same way as the no-search path of ShowUI,
                                // including header rows and the naming rule for the "-1" entry.
                                if (listconcerd11[key].Count > 0)
                                {
                                    _CUSTOM_CONTROLS._ChatListBox.ChatListItem chatlistitems = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(
                        key, _CUSTOM_CONTROLS._ChatListBox.ListItemState.ListChatPromptType);
                                    chatListBox1.Items.Add(chatlistitems);
                                }
                                for (int i = 0; i < listconcerd11[key].Count; i++)
                                {
                                    string name = "";
                                    string showname = "";
                                    if (listconcerd11[key][i].memId == "-1")
                                    {
                                        showname = listconcerd11[key][i].name;//热线电话机器人显示
                                        if (!string.IsNullOrEmpty(listconcerd11[key][i].note))
                                        {
                                            name = listconcerd11[key][i].name + "(" + listconcerd11[key][i].note + ")";
                                        }
                                        else
                                        {
                                            name = listconcerd11[key][i].name;
                                        }
                                    }
                                    else
                                    {

                                        if (!string.IsNullOrEmpty(listconcerd11[key][i].note))
                                        {
                                            name = listconcerd11[key][i].note + "(" + listconcerd11[key][i].name + ")";
                                            showname = listconcerd11[key][i].note;
                                        }
                                        else
                                        {
                                            name = listconcerd11[key][i].name;
                                            showname = listconcerd11[key][i].name;
                                        }
                                    }
                                    bool newimage = false;
                                    Image image = GetUserImage(listconcerd11[key][i].memId, solnotra.Properties.Resources.yong_hu_tou_xiang_xiao, out newimage);
                                    if (newimage)
                                    {
                                        if (imageList1.Images.ContainsKey(listconcerd11[key][i].memId))
                                        {
                                            imageList1.Images.RemoveByKey(listconcerd11[key][i].memId);
                                        }
                                        imageList1.Images.Add(listconcerd11[key][i].memId, image);
                                        image = imageList1.Images[listconcerd11[key][i].memId];
                                    }
                                    _CUSTOM_CONTROLS._ChatListBox.ChatListItem chatlistitemtemp = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(name, image,
                                    _CUSTOM_CONTROLS._ChatListBox.ListItemState.ListChatFriendInfoType, listconcerd11[key][i].memId, showname, newimage);
                                    chatlistitemtemp.LastChatTime = listconcerd11[key][i].phone;
                                    chatListBox1.Items.Add(chatlistitemtemp);
                                }
                            }

                            chatListBox1.Visible = true;
                            if (!this.Controls.Contains(chatListBox1))
                                this.Controls.Add(this.chatListBox1);
                            #endregion
                        }
                        break;
                    default:
                        break;
                }
                // Releases cached head images, so the next rebuild reads the files again.
                imageList1.Images.Clear();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The placeholder layout is restored first. The button is then detached from its three
        /// handlers and from the bar, and its reference dropped, so the next real input creates a
        /// fresh button. BackToRaw then shows the view stored in Rawstate.
        /// </summary>
        private void PictureBoxqingchu_MouseClick(object sender, MouseEventArgs e)
        {
           
            this.InitPanelSearch();
            if (qingchu != null && this.panelsearchsub.Controls.IndexOf(qingchu) != -1)
            {
                qingchu.MouseClick -= new System.Windows.Forms.MouseEventHandler(this.PictureBoxqingchu_MouseClick);
                qingchu.MouseEnter -= new System.EventHandler(this.qingchu_MouseEnter);
                qingchu.MouseLeave -= new System.EventHandler(this.qingchu_MouseLeave);
                panelsearchsub.Controls.Remove(qingchu);
                qingchu = null;
            }
            BackToRaw();
            chatListBox1.EnterFocus = true;
        }

        /// <summary>
        /// Drives the search. Empty text that does not come from the placeholder click counts as
        /// the user clearing the box and restores the Rawstate view. Otherwise the clear button is
        /// created or shown again, a placeholder that ended up behind typed characters is trimmed,
        /// and a real query rebuilds the list with the search-by-number row plus contacts matched
        /// without regard to case.
        /// </summary>
        private void textBoxsearch_TextChanged(object sender, EventArgs e)
        {
            // Click1 true here means the empty text came from textBoxsearch_MouseClick, so the
            // handler carries on and only resets the flag.
            if (string.IsNullOrEmpty(textBoxsearch.Text) && Click1 == false)
            {
                Click1 = false;
                BackToRaw();
                chatListBox1.EnterFocus = true;
                return;
            }
            else
            {
                Click1 = false;
            }
            // With no button yet, one is created at x 574-29 = 545 on a 574-wide bar, and the text
            // box narrows to 574-55 = 519 from x 13, leaving room for the 16-pixel button. This
            // branch also runs for the empty box that follows the placeholder click.
            if (qingchu == null)
            {
                textBoxsearch.ForeColor = Color.Black;
                qingchu = new PictureBox();
                qingchu.Size = new System.Drawing.Size(16, 16);
                qingchu.Image = solnotra.Properties.Resources.qing_chu_1;
                qingchu.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
                panelsearchsub.Controls.Add(qingchu);
                qingchu.Location = new System.Drawing.Point(panelsearchsub.Width - 29, 4);
                qingchu.Visible = true;
                qingchu.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PictureBoxqingchu_MouseClick);
                qingchu.MouseEnter += new System.EventHandler(this.qingchu_MouseEnter);
                qingchu.MouseLeave += new System.EventHandler(this.qingchu_MouseLeave);
                textBoxsearch.Size = new System.Drawing.Size(panelsearchsub.Width - 55, 18);
                textBoxsearch.Location = new System.Drawing.Point(13, 3);
            }
            else if (!textBoxsearch.Text.Contains("搜索人员") && !string.IsNullOrEmpty(textBoxsearch.Text))
            {
                // Reuses the existing button and adds it back to the bar if it is no longer there.
                textBoxsearch.ForeColor = Color.Black;
                if (panelsearchsub.Controls.IndexOf(qingchu) == -1)
                {
                    panelsearchsub.Controls.Add(qingchu);
                }
                qingchu.Location = new System.Drawing.Point(panelsearchsub.Width - 29, 4);
                qingchu.Visible = true;
                textBoxsearch.Size = new System.Drawing.Size(panelsearchsub.Width - 55, 18);
                textBoxsearch.Location = new System.Drawing.Point(13, 3);
            }
            // When typed characters sit before the placeholder, for example "ab搜索人员", the text is
            // cut to "ab" and the caret moves to the end. That assignment raises TextChanged
            // again, and that run does the filtering, so this run returns. A placeholder at index
            // 0 is left alone, and filtering is skipped.
            if (textBoxsearch.Text.Contains("搜索人员"))
            {
                int i = textBoxsearch.Text.IndexOf("搜索人员");
                if (i != 0)
                {
                    textBoxsearch.Text = textBoxsearch.Text.Substring(0, i);
                    textBoxsearch.Select(textBoxsearch.TextLength, 0);
                    textBoxsearch.ScrollToCaret();
                    return;
                }
            }
            //显示  过滤字母
            if (!textBoxsearch.Text.Contains("搜索人员") && !string.IsNullOrEmpty(textBoxsearch.Text))
            {
                {
                    pictureBoxfailed.Visible = false;
                    pictureBoxnoresult.Visible = false;
                    labelnoresult.Visible = false;
                    // Shows the list even when the data failed or was empty, so the
                    // search-by-number row is always reachable while a query is typed.
                    chatListBox1.Visible = true;

                    // Old results are cleared and the list is detached from Controls while rows
                    // are added; it is attached again at the end of this block.
                    chatListBox1.Items.Clear();
                    chatListBox1.Init();
                    this.Controls.Remove(chatListBox1);
                    if (!string.IsNullOrEmpty(textBoxsearch.Text))
                    {
                        chatListBox1.Visible = true;
                        string searchtext = textBoxsearch.Text;
                        _CUSTOM_CONTROLS._ChatListBox.ChatListItem chatlistitems2 = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(
                            "搜索电子人号/手机号：" + searchtext, solnotra.Properties.Resources.search, _CUSTOM_CONTROLS._ChatListBox.ListItemState.ListChatSpadInfoType, searchtext);
                        chatListBox1.Items.Add(chatlistitems2);

                        if (listconcerd11 != null)
                        {
                            foreach (var key in listconcerd11.Keys)
                            {
                                if (listconcerd11[key].Count > 0)
                                {
                                    for (int i = 0; i < listconcerd11[key].Count; i++)
                                    {
                                        //搜索电子人号/手机号：
                                        bool isshow = false;
                                        if (listconcerd11[key][i].memId.Contains(textBoxsearch.Text) && (listconcerd11[key][i].memId != "-1") && (listconcerd11[key][i].memId.IndexOf(textBoxsearch.Text) == 0))
                                        {
                                            isshow = true;
                                        }
                                        if (listconcerd11[key][i].memId == "-1")
                                        {
                                            // Name and note matches upper-case both sides, so "li"
                                            // finds "Li". The member-number test above stays a
                                            // case-sensitive prefix match.
                                            if (listconcerd11[key][i].name.ToUpper().Contains(textBoxsearch.Text.ToUpper()))
                                            {
                                                isshow = true;
                                            }
                                        }
                                        else
                                        {
                                            if (string.IsNullOrEmpty(listconcerd11[key][i].note))
                                            {
                                                if (listconcerd11[key][i].name.ToUpper().Contains(textBoxsearch.Text.ToUpper()))
                                                {
                                                    isshow = true;
                                                }
                                            }
                                            else if (listconcerd11[key][i].note.ToUpper().Contains(textBoxsearch.Text.ToUpper()))
                                            {
                                                isshow = true;
                                            }
                                        }
                                        if (isshow)
                                        {
                                            string name = "";
                                            string showname = "";
                                            if (listconcerd11[key][i].memId == "-1")
                                            {
                                                //热线电话机器人显示
                                                if (!string.IsNullOrEmpty(listconcerd11[key][i].note))
                                                {
                                                    name = listconcerd11[key][i].name + "(" + listconcerd11[key][i].note + ")";
                                                    showname = name;//热线电话机器人显示
                                                }
                                                else
                                                {
                                                    name = listconcerd11[key][i].name;
                                                    showname = listconcerd11[key][i].name;
                                                }
                                            }
                                            else
                                            {
                                                if (!string.IsNullOrEmpty(listconcerd11[key][i].note))
                                                {
                                                    name = listconcerd11[key][i].note + "(" + listconcerd11[key][i].name + ")";//搜索显示
                                                    showname = listconcerd11[key][i].note;
                                                }
                                                else
                                                {
                                                    name = listconcerd11[key][i].name;
                                                    showname = listconcerd11[key][i].name;
                                                }
                                            }
                                            bool newimage = false;
                                            Image image = GetUserImage(listconcerd11[key][i].memId, solnotra.Properties.Resources.yong_hu_tou_xiang_xiao, out newimage);
                                            if (newimage)
                                            {
                                                if (imageList1.Images.ContainsKey(listconcerd11[key][i].memId))
                                                {
                                                    imageList1.Images.RemoveByKey(listconcerd11[key][i].memId);
                                                }
                                                imageList1.Images.Add(listconcerd11[key][i].memId, image);
                                                image = imageList1.Images[listconcerd11[key][i].memId];
                                            }
                                            _CUSTOM_CONTROLS._ChatListBox.ChatListItem chatlistitemtemp2 = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(name, image,
                                                _CUSTOM_CONTROLS._ChatListBox.ListItemState.ListChatFriendInfoType, listconcerd11[key][i].memId, showname, newimage);
                                            chatlistitemtemp2.LastChatTime = listconcerd11[key][i].phone;
                                            chatListBox1.Items.Add(chatlistitemtemp2);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    chatListBox1.Visible = true;
                    // Added back unconditionally, because it was removed above.
                    this.Controls.Add(this.chatListBox1);
                }
            }
        }
        #endregion

        private void panelsearch_Resize(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// On load the search bar takes its idle layout, sized to the control's actual width.
        /// </summary>
        private void SwitchMyCompany_Load(object sender, EventArgs e)
        {
            InitPanelSearch();
        }
        /// <summary>
        /// Lays out the control on every paint. The bar spans the full width, and the inner panel
        /// is inset 13 pixels on each side. The failed picture and the spinner are centred in the
        /// whole control; the no-result block is centred in the space below the bar. The list fills
        /// the rest in the Normal view.
        /// </summary>
        private void MySpecialConcerd_Paint(object sender, PaintEventArgs e)
        {
            panelsearch.Size = new System.Drawing.Size(this.Width, 36);
            panelsearch.Location = new System.Drawing.Point(0, 0);
            panelsearchsub.Size = new System.Drawing.Size(this.Width - 26, 24);
            panelsearchsub.Location = new System.Drawing.Point(13, 6);
            // The text box layout depends on the clear button: 519 wide from x 13 when the button
            // exists, or 543 wide from x 31 beside the magnifier otherwise.
            if (panelsearch.Visible)
            {
                if (qingchu != null)
                {
                    qingchu.Size = new System.Drawing.Size(16, 16);
                    qingchu.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
                    qingchu.Location = new System.Drawing.Point(panelsearchsub.Width - 29, 4);
                    textBoxsearch.Size = new System.Drawing.Size(panelsearchsub.Width - 55, 18);
                    textBoxsearch.Location = new System.Drawing.Point(13, 3);
                }
                else
                {
                    textBoxsearch.Size = new System.Drawing.Size(panelsearchsub.Width - 31, 18);
                    textBoxsearch.Location = new System.Drawing.Point(31, 3);
                    pictureBoxsearch.Location = new System.Drawing.Point(13, 5);
                }
            }
            switch (UIState)
            {
                case ShowState.GetFailed:
                    pictureBoxfailed.Size = new System.Drawing.Size(98, 110);
                    // For 600×542 the failed picture lands at ((600-98)/2, (542-110)/2) = (251,
                    // 216).
                    pictureBoxfailed.Location = new System.Drawing.Point((this.Width - pictureBoxfailed.Width) / 2, (this.Height - pictureBoxfailed.Height) / 2);
                    break;
                case ShowState.NoResult:
                    pictureBoxnoresult.Size = new System.Drawing.Size(88, 88);
                    // The picture, a 6-pixel gap and the label are centred as one block below the
                    // 36-pixel bar. With a 20-pixel label the block is 88+6+20 = 114 high, so for
                    // 600×542 the picture sits at ((600-88)/2, (542-36-114)/2+36) = (256, 232) and
                    // the label at y 232+88+6 = 326.
                    int noresultheight = pictureBoxnoresult.Height + 6 + labelnoresult.Height;
                    pictureBoxnoresult.Location = new System.Drawing.Point((this.Width - pictureBoxnoresult.Width) / 2, (this.Height - panelsearch.Height - noresultheight) / 2 + panelsearch.Height);
                    labelnoresult.Location = new System.Drawing.Point((this.Width - labelnoresult.Width) / 2, pictureBoxnoresult.Location.Y + pictureBoxnoresult.Height + 6);
                    break;
                case ShowState.Loading:
                    // Relies on ShowUI having created the spinner when it entered the Loading
                    // state.
                    Loading.Size = new System.Drawing.Size(LoadingSize, LoadingSize);
                    Loading.Location = new System.Drawing.Point((this.Width - Loading.Width) / 2, (this.Height - Loading.Height) / 2);
                    break;
                // Normal falls into this default branch: the list fills the area below the
                // 36-pixel bar, for example 600×506 at y 36.
                default:
                    chatListBox1.Size = new System.Drawing.Size(this.Width, this.Height - panelsearch.Height);
                    chatListBox1.Location = new System.Drawing.Point(0, 36);
                    break;
            }
        }

        private void chatListBox1_MouseLeave(object sender, EventArgs e)
        {
            chatListBox1.ClearPressDown();
        }
    }
}
