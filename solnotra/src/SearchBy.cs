/*
 * Provides a two-level filtered result list. Two SearchComBox drop-downs across the top choose a
 * first-level and a second-level category, and a ChatListBox below shows result pages fetched over
 * HTTP. The selections, page counter, busy flag, search type and both category lists are static
 * fields, so every instance shares them, and Query reads them from a worker thread. Each request
 * is a TaskData snapshot of the selection; it runs through the QueryHandler delegate with
 * BeginInvoke and finishes in CallBackUpdateUI, which fills the combo boxes or the list and drops
 * replies whose snapshot no longer matches the selection. Init must run to start loading, and
 * scrolling calls ClickVScroll for further pages until an empty page sets LastFlag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;
using solnotra.CustomControl;
using solnotra.Properties;
using Newtonsoft.Json.Linq;
using System.Linq;
using _ChatPanel.PhoneCombox;
using _CUSTOM_CONTROLS;
using _CUSTOM_CONTROLS._ChatListBox;

namespace solnotra
{
    /// <summary>
    /// Searchtype picks the category family, going by the request bodies: 1 sends type area, 2
    /// sends industry, 3 sends hightSearch and 4 sends product. For type 3 the first box lists
    /// industries and the second box lists areas, so the second list does not depend on the first
    /// choice. For the other types the second list is fetched with the chosen first-level code.
    /// </summary>
    public class SearchBy : UserControl
    {
        private bool LastFlag;
        /// <summary>
        /// Designer container; it owns imageList1 and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private PictureBox pictureBoxsplit;
        private PictureBox pictureBoxsplitheng;
        private SearchComBox searchComBox1;
        private SearchComBox searchComBox2;
        private ImageList imageList1;
        /// <summary>
        /// Title the second box falls back to. HanleSelectItem copies it back into selectsecondname
        /// whenever a new first choice resets the second box. Query treats any name containing "二级"
        /// as no second choice, so this default has to contain it for types 1, 2 and 4.
        /// </summary>
        private string InitSecondname = "二级";
        /// <summary>
        /// Side of the spinner in pixels. It is also the strip reserved under the list while a
        /// further page loads: at height 542 the list becomes 542 - 36 - 25 = 481 pixels high.
        /// </summary>
        private int LoadingSize = 25;
        /// <summary>
        /// Parser for the JSON replies; the callback uses it to turn reply text into first-level
        /// entries, second-level entries and result rows.
        /// </summary>
        private SearchData Ssearch = new SearchData();
        /// <summary>
        /// Set each time the spinner is put back into Controls.
        /// </summary>
        private DateTime LastShowLoadingTime = DateTime.Now;
        /// <summary>
        /// Spinner that is either centred while a fresh search runs or sits in the bottom strip
        /// while a page loads. It is added to and removed from Controls instead of being hidden.
        /// </summary>
        private LoadingCircle Loading;
        /// <summary>
        /// Every result received since the last Init, across all pages and selections. ClickItem
        /// looks rows up here by pubActId1 to build its event data. Only Init clears it, so a new
        /// selection appends to the old entries.
        /// </summary>
        private List<SearchData.SearchResult> ListItem = new List<SearchData.SearchResult>();
        /// <summary>
        /// Placeholder picture for the failure, no-result and network states. It stays null until
        /// one of those states is first shown.
        /// </summary>
        private PictureBox pic;
        /// <summary>
        /// Created in code, not by the designer. It is only put into Controls by UpDateQueryResult
        /// once rows arrive.
        /// </summary>
        private ChatListBox chatListBox;
        /// <summary>
        /// Because this flag is static, a page request started by one SearchBy instance also holds
        /// off paging in any other instance.
        /// </summary>
        private static bool Querying = false;
        /// <summary>
        /// Page number the next search request sends, starting at 1. Query adds one after each
        /// accepted reply, so a new search asks for page 1 and the first scroll then asks for page
        /// 2.
        /// </summary>
        private static int currentpage = 1;
        /// <summary>
        /// Current first-level choice, held as its display name. Query matches it against Firstitem
        /// names to find the code it sends.
        /// </summary>
        private static string selectfirstname = "全部";
        /// <summary>
        /// Current second-level choice as a display name, matched against SecondItem names in the
        /// same way.
        /// </summary>
        private static string selectsecondname = "二级";
        /// <summary>
        /// Category family for all instances. The constructor and Init overwrite it, so the most
        /// recent caller's type applies everywhere.
        /// </summary>
        private static int Searchtype = 1;
        /// <summary>
        /// First-level entries parsed from the last GetFirstList reply. The names fill the first
        /// box, and the code and flag of the matching entry go into search requests.
        /// </summary>
        private static List<SearchData.FirstAreaOrIndustry> Firstitem = new List<SearchData.FirstAreaOrIndustry>();
        /// <summary>
        /// Second-level entries from the last GetSecondryList reply. A GetSecondryList query
        /// empties it before sending, and the callback replaces it with the parsed reply.
        /// </summary>
        private static List<SearchData.SecondAreaOrIndustry> SecondItem = new List<SearchData.SecondAreaOrIndustry>();

        /// <summary>
        /// Raised by ClickItem with the stored result's details when the follow button or the head
        /// image of a row is clicked.
        /// </summary>
        public event SearchBy.ClickEventHandler ClickConcerd;

        /// <summary>
        /// Raised with ChatListEnableFocus after every combo box event, and with TokenInvalid when
        /// a reply contains the login-required text.
        /// </summary>
        public event SearchBy.ShowTiShiEventHandler ShowTiShiKuang;

        /// <summary>
        /// Builds the list and the spinner and sets the box titles, but sends no request; Init
        /// starts the loading. The two name arguments become both the box titles and the starting
        /// selection.
        /// </summary>
        public SearchBy(
          string MainName,
          string SubName,
          string AddNanme11,
          string AddName22,
          int searchtype1)
        {
            // InitializeComponent has to run first because the combo boxes configured below are
            // created there.
            InitializeComponent();
            // Writing the static field changes the search type for every existing instance as
            // well.
            Searchtype = searchtype1;
            chatListBox = new ChatListBox();
            chatListBox.MouseLeave += chatListBox1_MouseLeave;
            chatListBox.EnablePressDown = true;
            chatListBox.BackColor = Color.White;
            // Each colour component is a two-digit hex string parsed with base 16, so "ff" gives
            // 255 and the item colour is plain white; the mouse-on colour "f1", "fb", "fd" gives
            // 241, 251, 253.
            chatListBox.ItemColor =Color.FromArgb(Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16));
            chatListBox.ItemMouseOnColor = Color.FromArgb(Convert.ToInt32("f1", 16), Convert.ToInt32("fb", 16), Convert.ToInt32("fd", 16));
            chatListBox.ItemSelectColor =Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f9", 16));
            chatListBox.ItemMouseDownColor =Color.FromArgb(Convert.ToInt32("d6", 16), Convert.ToInt32("e0", 16), Convert.ToInt32("e1", 16));
            chatListBox.ScrollSliderDefaultColor =Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            chatListBox.ScrollSliderInColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16));
            chatListBox.ScrollSliderDownColor =Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
            // Follow-state icons for the rows. The callback chooses guan_zhu_4 for followed
            // results and guan_zhu_1 for the rest.
            chatListBox.HaveConcerd = Resources.guan_zhu_4;
            chatListBox.Guanzhu1 = Resources.guan_zhu_1;
            chatListBox.GuanZhu2 = Resources.guan_zhu_2;
            chatListBox.GuanZhu3 = Resources.guan_zhu_3;
            chatListBox.EnterFocus = true;
            // ClickImage feeds ClickItem, and ClickVScroll asks this control for the next page.
            chatListBox.ClickImage += ClickItem;
            chatListBox.ClickVScroll += ClickVScroll;

            // The spinner is added now but left inactive; Init moves it into place and starts it.
            Loading = new LoadingCircle();
            Loading.Size = new Size(LoadingSize, LoadingSize);
            Loading.StylePreset = LoadingCircle.StylePresets.IE7;
            Loading.OuterCircleRadius = 10;
            Loading.NumberSpoke = 10;
            Loading.InnerCircleRadius = 8;
            Loading.Active = false;
            this.Controls.Add(Loading);
            this.LastShowLoadingTime = DateTime.Now;
            SearchBy.selectfirstname = MainName;
            SearchBy.selectsecondname = SubName;
            // The first box starts in AddLoading status and switches once the GetFirstList reply
            // arrives.
            this.searchComBox1.ShowStatus1 = SearchPanel.ShowStatus.AddLoading;
            this.searchComBox1.SelectItem += HanleSelectItem;
            this.searchComBox2.SelectItem += HanleSelectItem;
            this.searchComBox1.MainTitle = MainName;
            this.searchComBox2.MainTitle = SubName;
            this.InitSecondname = SubName;
            this.searchComBox1.IsSecondMenu = false;
            // For type 3 the second box is not treated as a sub-menu, because its area list is
            // fetched without a first-level code.
            if (Searchtype != 3)
            {
                this.searchComBox2.IsSecondMenu = true;
            }
            else
            {
                this.searchComBox2.IsSecondMenu = false;
            }
            this.searchComBox2.FirstSelectItem = "全部";
            this.LastFlag = false;
            SearchBy.currentpage = 1;
        }

        /// <summary>
        /// Resets all shared and per-instance state to a fresh selection, shows the centred spinner
        /// and starts two requests at once: FirstLoad for page one of the unfiltered results and
        /// GetFirstList for the first box. Both callbacks run on worker threads and may arrive in
        /// either order. FirstLoad is handled like any search reply, so it is dropped if the
        /// selection changes before it arrives.
        /// </summary>
        public void Init(string MainName, string SubName, string AddNanme11, string AddName22, int searchtype1)
        {
            this.LastFlag = false;
            SearchBy.currentpage = 1;
            SearchBy.Querying = false;
            SearchBy.Searchtype = searchtype1;
            // Both category lists are emptied so that no codes from an earlier load are left to be
            // matched against the new titles.
            SearchBy.Firstitem.Clear();
            SearchBy.SecondItem.Clear();
            this.ListItem.Clear();
            this.searchComBox1.Init();
            this.searchComBox2.Init();
            chatListBox.EnterFocus = true;
            this.searchComBox1.MainTitle = MainName;
            this.searchComBox2.MainTitle = SubName;
            SearchBy.selectfirstname = MainName;
            SearchBy.selectsecondname = SubName;
            this.InitSecondname = SubName;
            // The rows are emptied and the list is detached below, so the spinner alone shows
            // until results arrive.
            chatListBox.Items.Clear();
            chatListBox.Init();
            chatListBox.Init();
            this.searchComBox1.IsSecondMenu = false;
            if (Searchtype != 3)
            {
                this.searchComBox2.IsSecondMenu = true;
            }
            else
            {
                this.searchComBox2.IsSecondMenu = false;
            }
            this.searchComBox2.FirstSelectItem = "全部";
            if (this.Controls.Contains(this.chatListBox))
            {
                this.Controls.Remove(this.chatListBox);
                this.chatListBox.Items.Clear();
            }
            if (this.Controls.Contains(this.pic))
            {
                this.Controls.Remove(this.pic);
            }
            if (!this.Controls.Contains(this.Loading))
            {
                this.Controls.Remove(this.Loading);
            }
            // This line puts the spinner into Controls whatever the check above found.
            this.Controls.Add(this.Loading);
            this.LastShowLoadingTime = DateTime.Now;
            // Centred under the 37-pixel header band. For a 600 x 542 control the spinner sits at
            // ((600 - 25) / 2, (542 - 25 - 37) / 2 + 37) = (287, 277).
            this.Loading.Location = new Point((Width - this.Loading.Width) / 2, (Height - this.Loading.Height - 37) / 2 + 37);
            this.Loading.Active = true;
            SearchBy.TaskData firstLoadTask = new SearchBy.TaskData(SearchBy.selectfirstname, SearchBy.selectsecondname, SearchBy.TaskType.FirstLoad, true);
            SearchBy.QueryHandler firstLoadHandler = new SearchBy.QueryHandler(solnotra.SearchBy.Query.QueryResult);
            AsyncCallback firstLoadCallback = new AsyncCallback(CallBackUpdateUI);
            // BeginInvoke runs Query.QueryResult on a thread-pool thread and calls
            // CallBackUpdateUI on that thread when it ends. The task is also passed as the async
            // state, so the callback can read back which request finished.
            firstLoadHandler.BeginInvoke(firstLoadTask, firstLoadCallback, firstLoadTask);
            SearchBy.TaskData task = new SearchBy.TaskData(SearchBy.selectfirstname, SearchBy.selectsecondname, SearchBy.TaskType.GetFirstList, true);
            SearchBy.QueryHandler queryHandler = new SearchBy.QueryHandler(solnotra.SearchBy.Query.QueryResult);
            AsyncCallback callback = new AsyncCallback(CallBackUpdateUI);
            queryHandler.BeginInvoke(task, callback, task);
        }

        /// <summary>
        /// Handles events from both combo boxes, which are told apart by panel name. Expanding a
        /// box fetches its list again, picking an item resets paging and starts a NewSearch, an
        /// ItemTiShi event shows a prompt, and an Init event reloads a list. After any event the
        /// list's EnterFocus value is reported through ShowTiShiKuang.
        /// </summary>
        private void HanleSelectItem(object sender, PhoneCombox.SelectItemEventArgs e)
        {
            // The page resets to 1 for every event from either box, before the click type is
            // checked.
            SearchBy.currentpage = 1;
        if (e.panelname == this.searchComBox1.Name)
        {
            // ExpetedItem fetches the first-level list again. The list gives up EnterFocus while
            // the menu is open.
            if (e.ClickType == PhoneCombox.ClickType.ExpetedItem)
            {
                SearchBy.TaskData task = new SearchBy.TaskData(SearchBy.selectfirstname, SearchBy.selectsecondname, SearchBy.TaskType.GetFirstList, true);
                SearchBy.QueryHandler queryHandler = new SearchBy.QueryHandler(solnotra.SearchBy.Query.QueryResult);
                AsyncCallback callback = new AsyncCallback(CallBackUpdateUI);
                queryHandler.BeginInvoke(task, callback, task);
                chatListBox.EnterFocus = false;
            }
            else if (e.ClickType == PhoneCombox.ClickType.ExpetedMenu)
            {
                chatListBox.EnterFocus = false;
            }
            else if (e.ClickType == PhoneCombox.ClickType.Item)
            {
                // For type 3, a second box that already holds its area list keeps its choice,
                // since that list does not depend on the first choice. Otherwise the second box is
                // reset and the second name goes back to InitSecondname, so the search filters by
                // the first level alone.
                if (SearchBy.Searchtype != 3 || this.searchComBox2.ShowStatus1 !=  SearchPanel.ShowStatus.AddItem)
                {
                    this.searchComBox2.Init();
                    SearchBy.selectsecondname = this.InitSecondname;
                }
                // The second box is told the new first choice before the search starts.
                this.searchComBox2.FirstSelectItem = e.CountryName;
                SearchBy.selectfirstname = e.CountryName;
                this.LastFlag = false;
                // The spinner is shown and the old rows are dropped before the request, so earlier
                // rows are not left under the new choice.
                this.ShaowLoading();
                chatListBox.Items.Clear();
                // The TaskData snapshots the new names, so the callback can drop this reply if
                // another item is chosen before it arrives.
                SearchBy.TaskData task = new SearchBy.TaskData(SearchBy.selectfirstname, SearchBy.selectsecondname, SearchBy.TaskType.NewSearch, true);
                SearchBy.QueryHandler queryHandler = new SearchBy.QueryHandler(solnotra.SearchBy.Query.QueryResult);
                AsyncCallback callback = new AsyncCallback(CallBackUpdateUI);
                queryHandler.BeginInvoke(task, callback, task);
                chatListBox.EnterFocus = true;
            }
            else if (e.ClickType == PhoneCombox.ClickType.Init)
            {
                // An Init event from the first box puts it back into its loading display and
                // requests the first list again.
                this.searchComBox1.ReloadLoading();
                SearchBy.TaskData task = new SearchBy.TaskData(SearchBy.selectfirstname, SearchBy.selectsecondname, SearchBy.TaskType.GetFirstList, true);
                SearchBy.QueryHandler queryHandler = new SearchBy.QueryHandler(solnotra.SearchBy.Query.QueryResult);
                AsyncCallback callback = new AsyncCallback(CallBackUpdateUI);
                queryHandler.BeginInvoke(task, callback, task);
                chatListBox.EnterFocus = true;
            }
        }
        if (e.panelname == this.searchComBox2.Name)
        {
            // Expanding the second box fetches the second list. Query reads selectfirstname when
            // it runs to find the first-level code.
            if (e.ClickType == PhoneCombox.ClickType.ExpetedItem)
            {
                SearchBy.TaskData task = new SearchBy.TaskData(SearchBy.selectfirstname, SearchBy.selectsecondname, SearchBy.TaskType.GetSecondryList, true);
                SearchBy.QueryHandler queryHandler = new SearchBy.QueryHandler(solnotra.SearchBy.Query.QueryResult);
                AsyncCallback callback = new AsyncCallback(CallBackUpdateUI);
                queryHandler.BeginInvoke(task, callback, task);
                chatListBox.EnterFocus = false;
            }
            else if (e.ClickType == PhoneCombox.ClickType.ExpetedMenu)
            {
                chatListBox.EnterFocus = false;
            }
            else if (e.ClickType == PhoneCombox.ClickType.Item)
            {
                // Picking a second item keeps the first choice and starts a NewSearch on the pair.
                SearchBy.selectsecondname = e.CountryName;
                this.LastFlag = false;
                SearchBy.TaskData task = new SearchBy.TaskData(SearchBy.selectfirstname, SearchBy.selectsecondname, SearchBy.TaskType.NewSearch, true);
                SearchBy.QueryHandler queryHandler = new SearchBy.QueryHandler(solnotra.SearchBy.Query.QueryResult);
                AsyncCallback callback = new AsyncCallback(CallBackUpdateUI);
                queryHandler.BeginInvoke(task, callback, task);
                this.ShaowLoading();
                chatListBox.EnterFocus = true;
                chatListBox.Items.Clear();
            }
            else if (e.ClickType == PhoneCombox.ClickType.ItemTiShi)
            {
                // ItemTiShi opens a small prompt window asking for a first-level category to be
                // chosen first.
                TiShikuag TiShikuag1 = new TiShikuag()
                {
                    StartPosition = FormStartPosition.Manual,
                    Size = new Size(186, 34)
                };
                TiShikuag1.SetTitle("请先选择一级分类");
                // The screen position adds the offsets of three parent levels to the top-level
                // left and top, plus 31 pixels to the right, so this control has to sit three
                // parent levels deep.
                TiShikuag1.Location = new Point(this.Parent.Parent.Parent.Left + this.Parent.Parent.Location.X + this.Parent.Location.X + 1 + 30, this.Parent.Parent.Parent.Top + this.Parent.Parent.Location.Y + this.Height - 60);
                TiShikuag1.Show();
                chatListBox.EnterFocus = false;
            }
            else if (e.ClickType == PhoneCombox.ClickType.Init)
            {
                this.searchComBox2.ReloadLoading();
                SearchBy.TaskData task = new SearchBy.TaskData(SearchBy.selectfirstname, SearchBy.selectsecondname, SearchBy.TaskType.GetSecondryList, true);
                SearchBy.QueryHandler queryHandler = new SearchBy.QueryHandler(solnotra.SearchBy.Query.QueryResult);
                AsyncCallback callback = new AsyncCallback(CallBackUpdateUI);
                queryHandler.BeginInvoke(task, callback, task);
                chatListBox.EnterFocus = true;
            }
        }
        // Whichever branch ran last set EnterFocus, and that value is what goes out with
        // ChatListEnableFocus.
        bool EnableFocus1 = chatListBox.EnterFocus;
        if (this.ShowTiShiKuang != null)
            ShowTiShiKuang(ConstructPara.TishiKuangShowType.ChatListEnableFocus,EnableFocus1 );
        }

        /// <summary>
        /// Completes an async query on the worker thread that ran it. EndInvoke yields the reply
        /// text, and the TaskData from AsyncState says which kind of request it was. An empty reply
        /// is a failure for that kind, a reply containing "需要登录" raises TokenInvalid, list replies
        /// fill the combo boxes, and any other reply becomes rows.
        /// </summary>
        private void CallBackUpdateUI(IAsyncResult result)
        {
            try
            {
                // The AsyncResult cast recovers the delegate, so EndInvoke is called on the same
                // instance that began the call.
                string reply = ((SearchBy.QueryHandler)((AsyncResult)result).AsyncDelegate).EndInvoke(result);
                SearchBy.TaskData asyncState = (SearchBy.TaskData)result.AsyncState;
                // Query returns "" on any exception, on a missing request body and on a non-JSON
                // reply, so an empty string means failure here.
                if (string.IsNullOrEmpty(reply))
                {
                    if (asyncState.TaskName == SearchBy.TaskType.GetFirstList)
                    {
                        this.searchComBox1.UpdateSearchResult(SearchPanel.ShowStatus.AddFailureGet);
                    }
                    else if (asyncState.TaskName == SearchBy.TaskType.GetSecondryList)
                    {
                        this.searchComBox2.UpdateSearchResult(SearchPanel.ShowStatus.AddFailureGet);
                    }
                    else if (asyncState.TaskName != SearchBy.TaskType.FlipSearch)
                    {
                        SearchBy.Querying = false;
                        this.ShowGetListFaile();
                    }
                    else
                    {
                        SearchBy.Querying = false;
                        this.HideLoadingQuerying();
                    }
                }
                else if (reply.Contains("需要登录"))
                {
                    // List requests do not set Querying, so only search tasks need it cleared
                    // here.
                    if (asyncState.TaskName != SearchBy.TaskType.GetFirstList && asyncState.TaskName != SearchBy.TaskType.GetSecondryList)
                        SearchBy.Querying = false;
                    if (this.ShowTiShiKuang != null)
                        ShowTiShiKuang(ConstructPara.TishiKuangShowType.TokenInvalid,false);
                }
                else if (asyncState.TaskName == SearchBy.TaskType.GetFirstList)
                {
                    SearchBy.Firstitem.Clear();
                    // For type 4 the reply is parsed as product categories; for the other types it
                    // is parsed as area or industry entries.
                    if (Searchtype != 4)
                    {
                        SearchBy.Firstitem = this.Ssearch.InitFirstAreaOrIndustry(reply);
                    }
                    else
                    {
                        SearchBy.Firstitem = this.Ssearch.InitProduct(reply);
                    }
                    // Names are appended to the box in reply order, and the box then switches to
                    // AddItem to show them.
                    for (int index = 0; index < SearchBy.Firstitem.Count; ++index)
                        this.searchComBox1.Item.Add(SearchBy.Firstitem[index].name);
                    this.searchComBox1.UpdateSearchResult(SearchPanel.ShowStatus.AddItem);
                }
                else if (asyncState.TaskName == SearchBy.TaskType.GetSecondryList)
                {
                    SearchBy.SecondItem.Clear();
                    if (Searchtype != 4)
                    {
                        SearchBy.SecondItem = this.Ssearch.InitSecondAreaOrIndustry(reply);
                    }
                    else
                    {
                        SearchBy.SecondItem = this.Ssearch.InitSecondProduct(reply);
                    }
                    // If the first choice changed while the request ran, the second box is left
                    // untouched.
                    if (!(asyncState.queryfirstname == SearchBy.selectfirstname))
                        return;
                    // An empty second list shows AddNoResult instead of an empty menu.
                    if (SearchBy.SecondItem.Count == 0)
                    {
                        this.searchComBox2.UpdateSearchResult(SearchPanel.ShowStatus.AddNoResult);
                    }
                    else
                    {
                        for (int index = 0; index < SearchBy.SecondItem.Count; ++index)
                            this.searchComBox2.Item.Add(SearchBy.SecondItem[index].name);
                        this.searchComBox2.UpdateSearchResult(SearchPanel.ShowStatus.AddItem);
                    }
                }
                else
                {
                    // A search reply is dropped unless both names still match the current
                    // selection, so a reply for an earlier choice adds no rows.
                    if (!(asyncState.queryfirstname == SearchBy.selectfirstname) || !(asyncState.querysecondname == SearchBy.selectsecondname))
                        return;
                 
                    
                    // Results go into ListItem before they become rows, so ClickItem can find them
                    // even before their images are ready.
                    List<SearchData.SearchResult> searchResults = this.Ssearch.InitSearchResult(reply);
                    Dictionary<string, string> UrlDIc = new Dictionary<string, string>();
                    for (int index = 0; index < searchResults.Count; ++index)
                        this.ListItem.Add(searchResults[index]);
                    if (searchResults.Count > 0)
                    {
                        // imageList1 is only scratch space here. Each head image passes through it
                        // to take on the 38 x 38 ImageSize, and it is cleared before and after the
                        // loop.
                        this.imageList1.Images.Clear();
                        for (int index = 0; index < searchResults.Count; ++index)
                        {
                            Image followIcon = Resources.guan_zhu_1;
                            bool notFollowed = true;
                            // isAttent "1" marks a followed account: it gets the guan_zhu_4 icon
                            // and notFollowed is false.
                            if (searchResults[index].isAttent == "1")
                            {
                                followIcon = Resources.guan_zhu_4;
                                notFollowed = false;
                            }
                            bool isSucces = false;
                            // Func.GetUserImage is given qi_ye_icon as the default image, and
                            // isSucces reports whether it found the account's own image.
                            Image UserImage = Func.GetUserImage(searchResults[index].pubActId1, Resources.qi_ye_icon, ref isSucces);
                            if (isSucces)
                            {
                                // Any earlier entry under the same key is removed first, so the
                                // lookup by key below returns this image and not an older one.
                                if (this.imageList1.Images.ContainsKey(searchResults[index].pubActId1))
                                {
                                    this.imageList1.Images.RemoveByKey(searchResults[index].pubActId1);
                                }
                                this.imageList1.Images.Add(searchResults[index].pubActId1, UserImage);
                                UserImage = this.imageList1.Images[searchResults[index].pubActId1];
                            }
                            else if (!String.IsNullOrEmpty(searchResults[index].avatar)&& !UrlDIc.ContainsKey(searchResults[index].pubActId1))
                            {
                                UrlDIc.Add(searchResults[index].pubActId1, searchResults[index].avatar);
                            }
                            // The id goes into both the second and the last argument, and the text
                            // and icons come from this result.
                            ChatListItem chatlistitem = new ChatListItem(searchResults[index].pubActName, searchResults[index].pubActId1, UserImage, followIcon, notFollowed, ListItemState.None, "", searchResults[index].pubActId1);
                            this.chatListBox.Items.Add((Object)chatlistitem);
                        }
                        this.imageList1.Images.Clear();
                        // The list is shown and Querying is cleared before any avatar is
                        // downloaded, so paging can go on while the images load.
                        this.UpDateQueryResult(false);
                        SearchBy.Querying = false;
                        if (UrlDIc.Count>0)
                        {
                            foreach (string name in UrlDIc.Keys)
                            {
                                // Downloads run one after another in this loop, still on the
                                // worker thread.
                                Image downloadedImage = Func.UriConverToImage(UrlDIc[name]);
                                if (downloadedImage != null)
                                {
                                    // Each image is saved as <id>.jpg in Func.imagetemppath and
                                    // replaces any older file. Save errors are ignored and the
                                    // image is still put on the row.
                                    string imagePath = name+ ".jpg";
                                    imagePath = Path.Combine(Func.imagetemppath, imagePath);
                                    try
                                    {
                                        if (File.Exists(imagePath))
                                        {
                                            File.Delete(imagePath);
                                        }
                                        downloadedImage.Save(imagePath);
                                    }
                                    catch
                                    { }
                              
                                    // The scratch list is cleared so it holds only this image,
                                    // which is then read back at 38 x 38 before it goes to the
                                    // row.
                                    this.imageList1.Images.Clear();
                                    this.imageList1.Images.Add(name, downloadedImage);
                                    downloadedImage = this.imageList1.Images[name];
                                    // UpdateHeadImage has to run on the UI thread, so a call from
                                    // a worker thread goes through Invoke.
                                    if (this.InvokeRequired)
                                    {
                                        this.Invoke(new EventHandler((a, c) =>
                                        {
                                            this.chatListBox.UpdateHeadImage(name, downloadedImage);
                                        }));
                                    }
                                    else
                                    {
                                        this.chatListBox.UpdateHeadImage(name, downloadedImage);
                                    }
                                }
                            }
                        }
                    }
                    else if (asyncState.TaskName != SearchBy.TaskType.FlipSearch)
                    {
                        SearchBy.Querying = false;
                        this.ShowNoResult();
                    }
                    else
                    {
                        SearchBy.Querying = false;
                        this.HideLoadingQuerying();
                        // An empty page while scrolling marks the end of the list. ClickVScroll
                        // then stops paging until a new choice, Init or the constructor resets
                        // LastFlag.
                        this.LastFlag = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any error in the callback is written to the log with a time stamp when
                // Func.LogErrorWrite is on, and otherwise dropped. The view stays in whatever
                // state it reached.
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   SearchByCallBackUpdateUI:" + ex.Message);
            }
        }

        /// <summary>
        /// Turns a row click into a ClickConcerd event that carries the full stored result. The
        /// row's pubActId is matched against ListItem; if there is no match, FirstOrDefault gives
        /// null and the field reads throw. AddVip always reports isAttent "1", while ClickHead
        /// passes the stored value through.
        /// </summary>
        private void ClickItem(object sender, ClickItemEventArgs e)
        {
            switch (e.Type)
            {
                case ClickType.AddVip:
                    if (this.ClickConcerd != null)
                    {
                        SearchData.SearchResult searchResult = ((IEnumerable<SearchData.SearchResult>)this.ListItem).Where<SearchData.SearchResult>((item => item.pubActId1 == e.EnterInfo.pubActId)).FirstOrDefault();
                        this.ClickConcerd(sender, new ClickItemEventArgs((Image)null, searchResult.intro, "1", searchResult.pubActId1, searchResult.pubActName, searchResult.telephone, searchResult.verified, ClickType.AddVip, searchResult.addr, ListItemState.Normal, ""));
                        break;
                    }
                    break;
                case ClickType.ClickHead:
                    if (this.ClickConcerd != null)
                    {
                        SearchData.SearchResult searchResult = ((IEnumerable<SearchData.SearchResult>)this.ListItem).Where<SearchData.SearchResult>((item => item.pubActId1 == e.EnterInfo.pubActId)).FirstOrDefault();
                        this.ClickConcerd(sender, new ClickItemEventArgs((Image)null, searchResult.intro, searchResult.isAttent, searchResult.pubActId1, searchResult.pubActName, searchResult.telephone, searchResult.verified, ClickType.ClickHead, searchResult.addr, ListItemState.Normal, ""));
                        break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Replaces the list and the spinner with the list-failure picture, going through Invoke
        /// when called from a worker thread. The 98 x 110 picture is centred above the 37-pixel
        /// offset: at 600 x 542 it lands at ((600 - 98) / 2, (542 - 110 - 37) / 2) = (251, 197).
        /// </summary>
        private void ShowGetListFaile()
        {
            if (this.InvokeRequired)
            {
                this.Invoke((EventHandler)((a, c) => 
                {
                    if (this.Controls.Contains(this.chatListBox))
                        this.Controls.Remove(this.chatListBox);
                    if (this.Controls.Contains(this.Loading))
                        this.Controls.Remove(this.Loading);
                    if (this.Controls.Contains(this.pic))
                        this.Controls.Remove(this.pic);
                    // pic is reused when it already exists and is only created the first time.
                    if (this.pic == null)
                        this.pic = new PictureBox();
                    this.pic.Size = new Size(98, 110);
                    this.pic.SizeMode = PictureBoxSizeMode.CenterImage;
                    this.pic.Margin = new Padding(0);
                    this.pic.Padding = new Padding(0);
                    this.pic.Image = Resources.huo_qu_lie_biao_shi_bai;
                    this.Controls.Add(this.pic);
                    this.pic.Location = new Point((this.Width - this.pic.Width) / 2, (this.Height - 110 - 37) / 2);
                }));
            }
            else
            {
                if (this.Controls.Contains(this.chatListBox))
                    this.Controls.Remove(this.chatListBox);
                if (this.Controls.Contains(this.Loading))
                    this.Controls.Remove(this.Loading);
                if (this.Controls.Contains(this.pic))
                    this.Controls.Remove(this.pic);
                if (this.pic == null)
                    this.pic = new PictureBox();
                this.pic.Size = new Size(98, 110);
                this.pic.SizeMode = PictureBoxSizeMode.CenterImage;
                this.pic.Margin = new Padding(0);
                this.pic.Padding = new Padding(0);
                this.pic.Image = Resources.huo_qu_lie_biao_shi_bai;
                this.Controls.Add(this.pic);
                this.pic.Location = new Point((this.Width - this.pic.Width) / 2, (this.Height - 110 - 37) / 2);
            }
        }

        /// <summary>
        /// Shows the no-result picture. It always calls Invoke, which runs the lambda on the UI
        /// thread and runs it directly when already there. Unlike the failure view, it builds a new
        /// 88 x 110 PictureBox every time.
        /// </summary>
        private void ShowNoResult()
        {
            this.Invoke((EventHandler)((a, c) =>
            
            {
                if (this.Controls.Contains(this.chatListBox))
                    this.Controls.Remove(this.chatListBox);
                if (this.Controls.Contains(this.Loading))
                    this.Controls.Remove(this.Loading);
                if (this.Controls.Contains(this.pic))
                    this.Controls.Remove(this.pic);
                this.pic = (PictureBox)null;
                this.pic = new PictureBox();
                this.pic.Image = Resources.zan_wu_jie_guo;
                if (!this.Controls.Contains(this.pic))
                    this.Controls.Add(this.pic);
                this.pic.Size = new Size(88, 110);
                this.pic.SizeMode = PictureBoxSizeMode.CenterImage;
                this.pic.Location = new Point((this.Width - 88) / 2, (this.Height - 110 - 37) / 2);
            }));
        }

        /// <summary>
        /// Shows the 120 x 110 network-error picture in the same centred position. The
        /// worker-thread branch reuses an existing pic, while the UI-thread branch always makes a
        /// new one.
        /// </summary>
        private void ShowNetWorkAnomaly()
        {
            if (this.InvokeRequired)
            {
                this.Invoke((EventHandler)((a, c) =>
                
                {
                    if (this.Controls.Contains(this.chatListBox))
                        this.Controls.Remove(this.chatListBox);
                    if (this.Controls.Contains(this.Loading))
                        this.Controls.Remove(this.Loading);
                    if (this.Controls.Contains(this.pic))
                        this.Controls.Remove(this.pic);
                    if (this.pic == null)
                        this.pic = new PictureBox();
                    this.pic.Size = new Size(120, 110);
                    this.pic.SizeMode = PictureBoxSizeMode.CenterImage;
                    this.pic.Margin = new Padding(0);
                    this.pic.Padding = new Padding(0);
                    this.pic.Image = Resources.wang_luo_yi_chang3;
                    this.Controls.Add(this.pic);
                    this.pic.Location = new Point((this.Width - this.pic.Width) / 2, (this.Height - 110 - 37) / 2);
                }));
            }
            else
            {
                if (this.Controls.Contains(this.chatListBox))
                    this.Controls.Remove(this.chatListBox);
                if (this.Controls.Contains(this.Loading))
                    this.Controls.Remove(this.Loading);
                if (this.pic != null && this.Controls.Contains(this.pic))
                    this.Controls.Remove(this.pic);
                this.pic = new PictureBox();
                this.pic.Size = new Size(120, 110);
                this.Controls.Add(this.pic);
                this.pic.SizeMode = PictureBoxSizeMode.CenterImage;
                this.pic.Margin = new Padding(0);
                this.pic.Padding = new Padding(0);
                this.pic.Image = Resources.wang_luo_yi_chang3;
                this.pic.Location = new Point((this.Width - this.pic.Width) / 2, (this.Height - 110 - 37) / 2);
            }
        }

        /// <summary>
        /// Puts the result list on screen. It removes the placeholder picture, stops and removes
        /// the spinner, adds the list if it is missing and sizes it to fill everything below the
        /// 36-pixel header. With focus set to true it also focuses the list; the callback passes
        /// false.
        /// </summary>
        private void UpDateQueryResult(bool focus)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke((EventHandler)((a, c) => 
                    {
                        if (this.Controls.Contains(this.pic))
                            this.Controls.Remove(this.pic);
                        if (this.Controls.Contains(this.Loading))
                        {
                            this.Controls.Remove(this.Loading);
                            this.Loading.Active = false;
                        }
                        if (!this.Controls.Contains(this.chatListBox))
                            this.Controls.Add(this.chatListBox);
                        // At 600 x 542 the list becomes 600 x 506 at (0, 36).
                        this.chatListBox.Size = new Size(this.Width, this.Height - 36);
                        this.chatListBox.Location = new Point(0, 36);
                        if (!focus)
                            return;
                        this.chatListBox.Focus();
                    }));
                }
                else
                {
                    if (this.Controls.Contains(this.pic))
                        this.Controls.Remove(this.pic);
                    if (this.Controls.Contains(this.Loading))
                    {
                        this.Controls.Remove(this.Loading);
                        this.Loading.Active = false;
                    }
                    if (!this.Controls.Contains(this.chatListBox))
                        this.Controls.Add(this.chatListBox);
                    this.chatListBox.Size = new Size(this.Width, this.Height - 36);
                    this.chatListBox.Location = new Point(0, 36);
                    if (!focus)
                        return;
                    this.chatListBox.Focus();
                }
            }
            catch (Exception ex)
            {
                if (!Func.LogErrorWrite)
                    return;
                Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   UpDateQueryResult:" + ex.Message);
            }
        }

        /// <summary>
        /// Shows the centred spinner in place of the list and the picture for a new search. Unlike
        /// Init and Resize there is no +37 term, so at 600 x 542 the spinner sits at (287, 240).
        /// </summary>
        private void ShaowLoading()
        {
            if (this.InvokeRequired)
            {
                this.Invoke((EventHandler)((a, c) => 
                {
                    if (this.Controls.Contains(this.chatListBox))
                        this.Controls.Remove(this.chatListBox);
                    if (this.Controls.Contains(this.pic))
                        this.Controls.Remove(this.pic);
                    if (!this.Controls.Contains(this.Loading))
                    {
                        this.Controls.Add(this.Loading);
                        this.LastShowLoadingTime = DateTime.Now;
                    }
                    this.Loading.Size = new Size(25, 25);
                    this.Loading.Location = new Point((this.Width - this.Loading.Width) / 2, (this.Height - this.Loading.Height - 37) / 2);
                    this.Loading.Active = true;
                }));
            }
            else
            {
                if (this.Controls.Contains(this.chatListBox))
                    this.Controls.Remove(this.chatListBox);
                if (this.Controls.Contains(this.pic))
                    this.Controls.Remove(this.pic);
                if (!this.Controls.Contains(this.Loading))
                {
                    this.Controls.Add(this.Loading);
                    this.LastShowLoadingTime = DateTime.Now;
                }
                this.Loading.Size = new Size(25, 25);
                this.Loading.Location = new Point((this.Width - this.Loading.Width) / 2, (this.Height - this.Loading.Height - 37) / 2);
                this.Loading.Active = true;
            }
        }

        /// <summary>
        /// Runs after a page fetch returns nothing or fails. It removes the bottom spinner and
        /// gives back the strip the list had reserved, so the list is Height - 36 high again.
        /// </summary>
        private void HideLoadingQuerying()
        {
            if (this.InvokeRequired)
            {
                this.Invoke((EventHandler)((a, c) => 
                {
                    if (this.Controls.Contains(this.Loading))
                        this.Controls.Remove(this.Loading);
                    this.Loading.Active = false;
                    this.chatListBox.Size = new Size(this.Width, this.Height - 36);
                    this.chatListBox.Location = new Point(0, 36);
                }));
            }
            else
            {
                if (this.Controls.Contains(this.Loading))
                    this.Controls.Remove(this.Loading);
                this.Loading.Active = false;
                this.chatListBox.Size = new Size(this.Width, this.Height - 36);
                this.chatListBox.Location = new Point(0, 36);
            }
        }

        /// <summary>
        /// Builds the FindPubact address and a form-style query string for a task, following the
        /// same branches Query uses for its JSON body, and returns both through the ref parameters.
        /// para stays null when no branch matches. Exceptions are logged together with the stack
        /// trace instead of being thrown.
        /// </summary>
        private void GetPara(ref string strURL2, ref string para, SearchBy.TaskData task)
        {
            try
            {
                strURL2 = Func.Search + "/api/cloud/pubAct/FindPubact";
                para = null;
                if (task.TaskName == SearchBy.TaskType.FirstLoad)
                {
                    if (SearchBy.Searchtype == 1)
                        para = "page=1&memId=" + Func.PersonInfo.memId + "&type=area&token=" + Func.PersonInfo.token + "&pageSize=20";
                    if (SearchBy.Searchtype == 2)
                        para = "page=1&memId=" + Func.PersonInfo.memId + "&type=industry&token=" + Func.PersonInfo.token + "&pageSize=20";
                    if (SearchBy.Searchtype == 3)
                        para = "page=1&memId=" + Func.PersonInfo.memId + "&type=hightSearch&token=" + Func.PersonInfo.token + "&pageSize=20";
                    if (SearchBy.Searchtype == 4)
                        para = "page=1&memId=" + Func.PersonInfo.memId + "&type=product&token=" + Func.PersonInfo.token + "&pageSize=20";
                }
                else
                {
                    string first = SearchBy.selectfirstname;
                    string second = SearchBy.selectsecondname;
                    string page = SearchBy.currentpage.ToString();
                    if (SearchBy.Searchtype == 1)
                    {
                        // Names are tested with Contains. Any title holding "全部" counts as no
                        // first choice, and any title holding "二级", such as the designer title
                        // "二级地区", counts as no second choice.
                        if (first.Contains("全部"))
                        {
                            para = "page=" + page + "&memId=" + Func.PersonInfo.memId + "&type=area&token=" + Func.PersonInfo.token + "&pageSize=20";
                        }
                        if (!first.Contains("全部") && second.Contains("二级"))
                        {
                            if (SearchBy.Firstitem == null)
                                para = null;
                            // The province code and the flag come from the Firstitem entry whose
                            // name equals the chosen first name.
                            SearchData.FirstAreaOrIndustry firstItem = SearchBy.Firstitem.Where<SearchData.FirstAreaOrIndustry>((SearchData.FirstAreaOrIndustry item) => item.name == first).FirstOrDefault();
                            para = "pageSize=20&memId=" + Func.PersonInfo.memId + "&Province=" + firstItem.code + "&flag=" + firstItem.flag + "&type=area&page=" + page + "&token=" + Func.PersonInfo.token;
                        }
                        // A chosen second level adds its code as pCode and sends flag=0 together
                        // with the province code.
                        if (!second.Contains("二级"))
                        {
                            if (SearchBy.Firstitem == null || SearchBy.SecondItem == null)
                                para = null;
                            string firstCode = SearchBy.Firstitem.Where<SearchData.FirstAreaOrIndustry>((SearchData.FirstAreaOrIndustry item) => item.name == first).FirstOrDefault().code;
                            string secondCode = SearchBy.SecondItem.Where<SearchData.SecondAreaOrIndustry>((SearchData.SecondAreaOrIndustry item) => item.name == second).FirstOrDefault().code;
                            para = "pageSize=20&pCode=" + secondCode + "&memId=" + Func.PersonInfo.memId + "&Province=" + firstCode + "&flag=0&type=area&token=" + Func.PersonInfo.token + "&page=" + page;
                        }
                    }
                    if (SearchBy.Searchtype == 2)
                    {
                        if (first.Contains("全部"))
                        {
                            para = "page=" + page + "&memId=" + Func.PersonInfo.memId + "&type=industry&token=" + Func.PersonInfo.token + "&pageSize=20";
                        }
                        // For industries, the first-level code goes in as Industry1, and a second
                        // choice adds Industry2 and pCode.
                        if (!first.Contains("全部") && second.Contains("二级"))
                        {
                            if (SearchBy.Firstitem == null)
                                para = null;
                            string firstCode = SearchBy.Firstitem.Where<SearchData.FirstAreaOrIndustry>((SearchData.FirstAreaOrIndustry item) => item.name == first).FirstOrDefault().code;
                            para = "page=" + page + "&Industry1=" + firstCode + "&memId=" + Func.PersonInfo.memId + "&type=industry&token=" + Func.PersonInfo.token + "&pageSize=20";
                        }
                        if (!first.Contains("全部") && !second.Contains("二级"))
                        {
                            if (SearchBy.Firstitem == null || SearchBy.SecondItem == null)
                                para = null;
                            string secondCode = SearchBy.SecondItem.Where<SearchData.SecondAreaOrIndustry>((SearchData.SecondAreaOrIndustry item) => item.name == second).FirstOrDefault().code;
                            string firstCode = SearchBy.Firstitem.Where<SearchData.FirstAreaOrIndustry>((SearchData.FirstAreaOrIndustry item) => item.name == first).FirstOrDefault().code;
                            para = "pageSize=20&pCode=" + secondCode + "&Industry1=" + firstCode + "&memId=" + Func.PersonInfo.memId + "&type=industry&page=" + page + "&token=" + Func.PersonInfo.token + "&Industry2=" + secondCode;
                        }
                    }
                    if (SearchBy.Searchtype == 4)
                    {
                        if (first.Contains("全部"))
                        {
                            para = "page=" + page + "&memId=" + Func.PersonInfo.memId + "&type=industry&token=" + Func.PersonInfo.token + "&pageSize=20";
                        }
                        if (!first.Contains("全部") && second.Contains("二级"))
                        {
                            if (SearchBy.Firstitem == null)
                                para = null;
                            string firstCode = SearchBy.Firstitem.Where<SearchData.FirstAreaOrIndustry>((SearchData.FirstAreaOrIndustry item) => item.name == first).FirstOrDefault().code;
                            para = "pageSize=20&memId=" + Func.PersonInfo.memId + "&flag=" + firstCode + "&prodType1=" + firstCode + "&type=" + firstCode + "&page=1&token=" + Func.PersonInfo.token;
                        }
                        if (!first.Contains("全部") && !second.Contains("二级"))
                        {
                            if (SearchBy.Firstitem == null || SearchBy.SecondItem == null)
                                para = null;
                            string secondCode = SearchBy.SecondItem.Where<SearchData.SecondAreaOrIndustry>((SearchData.SecondAreaOrIndustry item) => item.name == second).FirstOrDefault().code;
                            string firstCode = SearchBy.Firstitem.Where<SearchData.FirstAreaOrIndustry>((SearchData.FirstAreaOrIndustry item) => item.name == first).FirstOrDefault().code;
                            para = "page=" + page + "&prodType1=" + firstCode + "&memId=" + Func.PersonInfo.memId + "&prodType2=" + secondCode + "&token=" + Func.PersonInfo.token + "&pageSize=20 ";
                        }
                    }
                    // For type 3 the "no choice" marker for both boxes is "全部". The second box
                    // supplies an area code that is sent as Province with flag=1.
                    if (SearchBy.Searchtype == 3)
                    {
                        if (!first.Contains("全部") && second.Contains("全部"))
                        {
                            if (SearchBy.Firstitem == null)
                                para = null;
                            string firstCode = SearchBy.Firstitem.Where<SearchData.FirstAreaOrIndustry>((SearchData.FirstAreaOrIndustry item) => item.name == first).FirstOrDefault().code;
                            para = "page=" + page + "&Industry1=" + firstCode + "&memId=" + Func.PersonInfo.memId + "&type=industry&token=" + Func.PersonInfo.token + "&pageSize=20";
                        }
                        if (first.Contains("全部") && !second.Contains("全部"))
                        {
                            if (SearchBy.SecondItem == null)
                                para = null;
                            string secondCode = SearchBy.SecondItem.Where<SearchData.SecondAreaOrIndustry>((SearchData.SecondAreaOrIndustry item) => item.name == second).FirstOrDefault().code;
                            para = "pageSize=20&memId=" + Func.PersonInfo.memId + "&Province=" + secondCode + "&flag=1&type=area&page=" + page + "&token=" + Func.PersonInfo.token;
                        }
                        else if (!first.Contains("全部") && !second.Contains("全部"))
                        {
                            if (SearchBy.Firstitem == null || SearchBy.SecondItem == null)
                                para = null;
                            string firstCode = SearchBy.Firstitem.Where<SearchData.FirstAreaOrIndustry>((SearchData.FirstAreaOrIndustry item) => item.name == first).FirstOrDefault().code;
                            string secondCode = SearchBy.SecondItem.Where<SearchData.SecondAreaOrIndustry>((SearchData.SecondAreaOrIndustry item) => item.name == second).FirstOrDefault().code;
                            para = "pageSize=20&Industry1=" + firstCode + "&memId=" + Func.PersonInfo.memId + "&Province=" + secondCode + "&flag=1&token=" + Func.PersonInfo.token + "&page=" + page;
                        }
                        else if (first.Contains("全部") && second.Contains("全部"))
                        {
                            para = "page=" + page + "&memId=" + Func.PersonInfo.memId + "&type=hightSearch&token=" + Func.PersonInfo.token + "&pageSize=20";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (!Func.LogErrorWrite)
                    return;
                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetPara:" + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Snapshot of one request: the selection names at the moment it was queued, and its kind.
        /// The callback compares these names with the live selection to drop replies for an earlier
        /// choice. Every construction in this class passes true for FirstLoad.
        /// </summary>
        public class TaskData
        {
            public bool FirstLoad;
            public SearchBy.TaskType TaskName = SearchBy.TaskType.GetFirstList;
            public string queryfirstname = "";
            public string querysecondname = "";

            public TaskData(
              string firstname,
              string secondname,
              SearchBy.TaskType TaskName1,
              bool FirstLoad1)
            {
                this.queryfirstname = firstname;
                this.querysecondname = secondname;
                this.TaskName = TaskName1;
                this.FirstLoad = FirstLoad1;
            }
        }

        /// <summary>
        /// Holds the code that runs on the worker thread. It reads the static selection and
        /// category lists directly, so a request depends on their values when it runs, not when its
        /// task was made.
        /// </summary>
        private class Query
        {
            /// <summary>
            /// Sends one POST with a JSON body built from the task kind, Searchtype and the shared
            /// selection, and returns the reply text. List tasks return the raw reply. Search tasks
            /// set Querying, check that the reply parses as JSON and advance currentpage. Any
            /// exception, including a chosen name that is not in Firstitem or SecondItem, yields
            /// "", which the callback treats as failure.
            /// </summary>
            public static string QueryResult(SearchBy.TaskData task)
            {
                try
                {
                    if (task.TaskName == SearchBy.TaskType.GetFirstList)
                    {
                        string listUrl = "";
                        Dictionary<object, object> listArgs = new Dictionary<object, object>();
                        // memId is converted to int, so a non-numeric id throws and the task
                        // returns "".
                        listArgs.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                        listArgs.Add("ppId", 0);
                        listArgs.Add("token", Func.PersonInfo.token);
                        if (SearchBy.Searchtype == 1)
                        {
                            listArgs.Add("pCode", "area");
                            listUrl = Func.Search + "/webPP/api/cloud/pubAct/FindAllCityIndustry";
                        }

                        if (SearchBy.Searchtype == 2)
                        {
                            listArgs.Add("pCode", "industry");
                            listUrl = Func.Search + "/webPP/api/cloud/pubAct/FindAllCityIndustry";
                        }

                        // Product categories use FindProdType and send no pCode at the first
                        // level.
                        if (SearchBy.Searchtype == 4)
                        {
                            listUrl = Func.Search + "/webPP/api/cloud/pubAct/FindProdType";
                        }

                        if (SearchBy.Searchtype == 3)
                        {
                            listArgs.Add("pCode", "industry");
                            listUrl = Func.Search + "/webPP/api/cloud/pubAct/FindAllCityIndustry";
                        }

                        string requestJson = Newtonsoft.Json.JsonConvert.SerializeObject(listArgs);
                        return http.HttpPost(listUrl, requestJson);

                    }
                    if (task.TaskName == SearchBy.TaskType.GetSecondryList)
                    {
                        Dictionary<object, object> listArgs = new Dictionary<object, object>();
                        listArgs.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                        listArgs.Add("ppId", 0);
                        listArgs.Add("token", Func.PersonInfo.token);
                        // The old second list is emptied before the request, so a search started
                        // while this runs cannot resolve a second-level name.
                        if (SearchBy.SecondItem != null)
                            SearchBy.SecondItem.Clear();
                        string first = SearchBy.selectfirstname;
                        // For types 1 and 2, an unchosen first level needs no second list, so a
                        // fixed non-empty reply is returned without any request.
                        if (solnotra.SearchBy.Searchtype == 1 || solnotra.SearchBy.Searchtype == 2)
                        {
                            if (first.Contains("全部"))
                                return "123";
                        }
                        string listUrl = null;
                        if (solnotra.SearchBy.Searchtype == 1 || solnotra.SearchBy.Searchtype == 2 || solnotra.SearchBy.Searchtype == 4)
                        {
                            // The code of the current first-level name becomes the pCode of the
                            // second-list request.
                            string firstCode = SearchBy.Firstitem.Where<SearchData.FirstAreaOrIndustry>((SearchData.FirstAreaOrIndustry item) => item.name == first).FirstOrDefault().code;
                            if (solnotra.SearchBy.Searchtype == 1)
                            {
                                listArgs.Add("pCode", firstCode);
                                listUrl = Func.Search + "/webPP/api/cloud/pubAct/FindSecondCity";
                            }
                            if (solnotra.SearchBy.Searchtype == 2)
                            {
                                listArgs.Add("pCode", firstCode);
                                listUrl = Func.Search + "/webPP/api/cloud/pubAct/FindSecondLevelIndustry";
                            }
                            if (solnotra.SearchBy.Searchtype == 4)
                            {
                                listArgs.Add("pCode", firstCode);
                                listUrl = Func.Search + "/webPP/api/cloud/pubAct/FindProdType";
                            }
                        }
                        // Type 3 always asks for the area list, whatever the first choice is.
                        if (solnotra.SearchBy.Searchtype == 3)
                        {
                            listArgs.Add("pCode", "area");
                            listUrl = Func.Search + "/webPP/api/cloud/pubAct/FindAllCityIndustry";
                        }
                        string requestJson = Newtonsoft.Json.JsonConvert.SerializeObject(listArgs);
                        return http.HttpPost(listUrl, requestJson);

                    }
                    string url = "";
                    // This is set on the worker thread before the request. ClickVScroll refuses to
                    // start another page while it is true. In the shown callback it is cleared
                    // once a reply for the current selection has been handled.
                    SearchBy.Querying = true;
                    url = Func.Search + "/webPP/api/cloud/pubAct/FindPubact";
                    Dictionary<object, object> Dic = new Dictionary<object, object>();
                    Dic.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                    Dic.Add("ppId", 0);
                    Dic.Add("token", Func.PersonInfo.token);
                    // FirstLoad always asks for page 1 of the unfiltered list for the search type,
                    // 20 rows per page.
                    if (task.TaskName == SearchBy.TaskType.FirstLoad)
                    {
                        if (solnotra.SearchBy.Searchtype == 1)
                        {
                            Dic.Add("page", 1);
                            Dic.Add("type", "area");
                            Dic.Add("pageSize", 20);
                        }
                        if (solnotra.SearchBy.Searchtype == 2)
                        {
                            Dic.Add("page", 1);
                            Dic.Add("type", "industry");
                            Dic.Add("pageSize", 20);
                        }
                        if (SearchBy.Searchtype == 3)
                        {
                            Dic.Add("page", 1);
                            Dic.Add("type", "hightSearch");
                            Dic.Add("pageSize", 20);
                        }
                        if (SearchBy.Searchtype == 4)
                        {
                            Dic.Add("page", 1);
                            Dic.Add("type", "product");
                            Dic.Add("pageSize", 20);
                        }
                    }
                    else
                    {
                        string first = SearchBy.selectfirstname;
                        string second = SearchBy.selectsecondname;
                        // fristname holds the same value as first, and the lookup lambdas below
                        // use it.
                        string fristname = SearchBy.selectfirstname;
                        if (solnotra.SearchBy.Searchtype == 1)
                        {
                            if (first.Contains("全部"))
                            {
                                Dic.Add("page", SearchBy.currentpage);
                                Dic.Add("type", "area");
                                Dic.Add("pageSize", 20);
                            }
                            // A chosen first level without a second one filters by province code
                            // and the entry's flag.
                            if (!first.Contains("全部") && second.Contains("二级"))
                            {
                                if (SearchBy.Firstitem == null)
                                    Dic = null;
                                string firstCode = SearchBy.Firstitem.Where<SearchData.FirstAreaOrIndustry>((SearchData.FirstAreaOrIndustry item) => item.name == fristname).FirstOrDefault().code;
                                string firstFlag = SearchBy.Firstitem.Where<SearchData.FirstAreaOrIndustry>((SearchData.FirstAreaOrIndustry item) => item.name == fristname).FirstOrDefault().flag;
                                Dic.Add("page", SearchBy.currentpage);
                                Dic.Add("province", firstCode);
                                Dic.Add("flag", firstFlag.ToString());
                                Dic.Add("type", "area");
                                Dic.Add("pageSize", 20);
                            }
                            // A chosen second level adds its code as pCode and sends flag "1".
                            if (!second.Contains("二级"))
                            {
                                if (SearchBy.Firstitem == null || SearchBy.SecondItem == null)
                                    Dic = null;
                                string city = SearchBy.selectsecondname;
                                string firstCode = SearchBy.Firstitem.Where<SearchData.FirstAreaOrIndustry>((SearchData.FirstAreaOrIndustry item) => item.name == fristname).FirstOrDefault().code;
                                string secondCode = SearchBy.SecondItem.Where<SearchData.SecondAreaOrIndustry>((SearchData.SecondAreaOrIndustry item) => item.name == city).FirstOrDefault().code;
                                Dic.Add("page", SearchBy.currentpage);
                                Dic.Add("pCode", secondCode);
                                Dic.Add("province", firstCode);
                                Dic.Add("flag", "1");
                                Dic.Add("type", "area");
                                Dic.Add("pageSize", 20);
                            }
                        }
                        if (solnotra.SearchBy.Searchtype == 2)
                        {
                            if (first.Contains("全部"))
                            {
                                Dic.Add("page", SearchBy.currentpage);
                                Dic.Add("type", "industry");
                                Dic.Add("pageSize", 20);
                            }
                            // For industries, a chosen first level sends its code as industry1,
                            // and a second choice adds industry2 and pCode.
                            if (!first.Contains("全部") && second.Contains("二级"))
                            {
                                if (SearchBy.Firstitem == null)
                                    Dic = null;
                                string firstCode = SearchBy.Firstitem.Where<SearchData.FirstAreaOrIndustry>((SearchData.FirstAreaOrIndustry item) => item.name == fristname).FirstOrDefault().code;
                                Dic.Add("page", SearchBy.currentpage);
                                Dic.Add("industry1", firstCode);
                                Dic.Add("type", "industry");
                                Dic.Add("pageSize", 20);
                            }
                            if (!first.Contains("全部") && !second.Contains("二级"))
                            {
                                if (SearchBy.Firstitem == null || SearchBy.SecondItem == null)
                                    Dic = null;
                                string city = SearchBy.selectsecondname;
                                string secondCode = SearchBy.SecondItem.Where<SearchData.SecondAreaOrIndustry>((SearchData.SecondAreaOrIndustry item) => item.name == city).FirstOrDefault().code;
                                string firstCode = SearchBy.Firstitem.Where<SearchData.FirstAreaOrIndustry>((SearchData.FirstAreaOrIndustry item) => item.name == fristname).FirstOrDefault().code;
                                Dic.Add("page", SearchBy.currentpage);
                                Dic.Add("pCode", secondCode);
                                Dic.Add("industry1", firstCode);
                                Dic.Add("type", "industry");
                                Dic.Add("industry2", secondCode);
                                Dic.Add("pageSize", 20);
                            }
                        }
                        if (solnotra.SearchBy.Searchtype == 4)
                        {

                            if (first.Contains("全部"))
                            {
                                Dic.Add("page", SearchBy.currentpage);
                                Dic.Add("type", "product");
                                Dic.Add("pageSize", 20);
                            }
                            if (!first.Contains("全部") && second.Contains("二级"))
                            {
                                if (SearchBy.Firstitem == null)
                                    Dic = null;
                                string firstCode = SearchBy.Firstitem.Where<SearchData.FirstAreaOrIndustry>((SearchData.FirstAreaOrIndustry item) => item.name == fristname).FirstOrDefault().code;
                                // The product search by first level asks for the page that
                                // currentpage holds.
                                Dic.Add("page", SearchBy.currentpage);
                                Dic.Add("flag", firstCode.ToString());
                                Dic.Add("prod_type1", firstCode);
                                Dic.Add("type",firstCode.ToString() );
                                Dic.Add("pageSize", 20);
                            }
                            // Product search with both levels chosen sends prod_type1 and
                            // prod_type2 and no type field.
                            if (!first.Contains("全部") && !second.Contains("二级"))
                            {
                                if (SearchBy.Firstitem == null || SearchBy.SecondItem == null)
                                    Dic = null;
                                string city = SearchBy.selectsecondname;
                                string secondCode = SearchBy.SecondItem.Where<SearchData.SecondAreaOrIndustry>((SearchData.SecondAreaOrIndustry item) => item.name == city).FirstOrDefault().code;
                                string firstCode = SearchBy.Firstitem.Where<SearchData.FirstAreaOrIndustry>((SearchData.FirstAreaOrIndustry item) => item.name == fristname).FirstOrDefault().code;
                                Dic.Add("page", SearchBy.currentpage);
                                Dic.Add("prod_type1", firstCode);
                                Dic.Add("prod_type2", secondCode);
                                Dic.Add("pageSize", 20);
                            }
                        }
                        if (solnotra.SearchBy.Searchtype == 3)
                        {
                            // Type 3 branches: an industry alone is sent as industry1, an area
                            // alone as province with flag "1", both together, or neither for the
                            // hightSearch list.
                            if (!first.Contains("全部") && second.Contains("全部"))
                            {
                                if (SearchBy.Firstitem == null)
                                    Dic = null;
                                string firstCode = SearchBy.Firstitem.Where<SearchData.FirstAreaOrIndustry>((SearchData.FirstAreaOrIndustry item) => item.name == fristname).FirstOrDefault().code;
                                Dic.Add("page", SearchBy.currentpage);
                                Dic.Add("industry1", firstCode);
                                Dic.Add("type", "industry");
                                Dic.Add("pageSize", 20);
                            }
                            if (first.Contains("全部") && !second.Contains("全部"))
                            {
                                string city = SearchBy.selectsecondname;
                                if (SearchBy.SecondItem == null)
                                    Dic = null;
                                string secondCode = SearchBy.SecondItem.Where<SearchData.SecondAreaOrIndustry>((SearchData.SecondAreaOrIndustry item) => item.name == city).FirstOrDefault().code;
                                Dic.Add("page", SearchBy.currentpage);
                                Dic.Add("province", secondCode);
                                Dic.Add("flag", "1");
                                Dic.Add("type", "area");
                                Dic.Add("pageSize", 20);
                            }
                            else if (!first.Contains("全部") && !second.Contains("全部"))
                            {
                                if (SearchBy.Firstitem == null || SearchBy.SecondItem == null)
                                    Dic = null;
                                string firstCode = SearchBy.Firstitem.Where<SearchData.FirstAreaOrIndustry>((SearchData.FirstAreaOrIndustry item) => item.name == fristname).FirstOrDefault().code;
                                string secondCode = SearchBy.SecondItem.Where<SearchData.SecondAreaOrIndustry>((SearchData.SecondAreaOrIndustry item) => item.name == second).FirstOrDefault().code;
                                Dic.Add("page", SearchBy.currentpage);
                                Dic.Add("industry1", firstCode);
                                Dic.Add("province", secondCode);
                                Dic.Add("flag", "1");
                                Dic.Add("pageSize", 20);
                            }
                            else if (first.Contains("全部") && second.Contains("全部"))
                            {
                                Dic.Add("page", SearchBy.currentpage);
                                Dic.Add("type", "hightSearch");
                                Dic.Add("pageSize", 20);
                            }
                        }
                    }
                    if (Dic != null)
                    {
                        string requestJson = Newtonsoft.Json.JsonConvert.SerializeObject(Dic);
                        string reply = http.HttpPost(url, requestJson);
                        try
                        {
                            // JObject.Parse throws on anything that is not a JSON object,
                            // including a null reply, and that case ends in the "" below.
                            JObject.Parse(reply);
                            // The page only advances when the reply is usable and the selection
                            // has not changed. For example, page 1 arrives, currentpage becomes 2
                            // and the next scroll asks for page 2. A reply for an older selection
                            // leaves the count for the new one alone.
                            if (!string.IsNullOrEmpty(reply) && !reply.Contains("需要登录") && task.queryfirstname == SearchBy.selectfirstname && task.querysecondname == SearchBy.selectsecondname)
                                ++SearchBy.currentpage;
                            return reply;
                        }
                        catch
                        {
                            return "";
                        }
                    }
                    else
                        return "";
                }
                catch
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Signature of ClickConcerd. The arguments carry the stored result's intro, follow state,
        /// id, name, telephone, verified flag and address.
        /// </summary>
        public delegate void ClickEventHandler(object sender, ClickItemEventArgs e);

        /// <summary>
        /// Signature of ShowTiShiKuang: which prompt to show, plus a flag that holds EnterFocus for
        /// ChatListEnableFocus and false for TokenInvalid.
        /// </summary>
        public delegate void ShowTiShiEventHandler(ConstructPara.TishiKuangShowType ShowType1, bool enable);

        /// <summary>
        /// Kinds of request. GetFirstList and GetSecondryList fetch menu entries. FirstLoad,
        /// NewSearch and FlipSearch fetch result pages; only FlipSearch keeps the existing rows
        /// when its reply is empty or has failed.
        /// </summary>
        public enum TaskType
        {
            GetSecondryList,
            GetFirstList,
            NewSearch,
            FlipSearch,
            FirstLoad,
        }

        /// <summary>
        /// Delegate type that lets QueryResult run through BeginInvoke and EndInvoke.
        /// </summary>
        private delegate string QueryHandler(SearchBy.TaskData task);

        /// <summary>
        /// Appends the given results to ListItem when there are any. Errors are logged when
        /// Func.LogErrorWrite is on.
        /// </summary>
        private void PictureResolution(List<SearchData.SearchResult> searchResults)
        {
            try
            {
                if (searchResults.Count <= 0)
                    return;
                for (int index = 0; index < searchResults.Count; ++index)
                    this.ListItem.Add(searchResults[index]);
            }
            catch (Exception ex)
            {
                if (!Func.LogErrorWrite)
                    return;
                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   PictureResolution:" + ex.Message);
            }
        }

        /// <summary>
        /// Enables list scrolling while the pointer is over the list and gives it focus, unless it
        /// already has focus or either combo box reports Show1.
        /// </summary>
        private void ChatListBox_MouseEnter(object sender, EventArgs e)
        {
            this.chatListBox.VScrollEnabled = true;
            if (this.chatListBox.Focused || this.searchComBox1.Show1 || this.searchComBox2.Show1)
                return;
            this.chatListBox.Focus();
        }

        /// <summary>
        /// Scrolling is turned off again once the pointer leaves.
        /// </summary>
        private void ChatListBox_MouseLeave(object sender, EventArgs e)
        {
            this.chatListBox.VScrollEnabled = false;
        }

        /// <summary>
        /// Repeats the header layout on every paint and fits the list, spinner and picture to the
        /// current size. Width 600 gives a right box of (600 - 1) / 2 = 299, a left box of 600 -
        /// 299 - 1 = 300, the divider at x 300 and the right box at x 301.
        /// </summary>
        private void SearchByArea_Paint(object sender, PaintEventArgs e)
        {
            int width = (this.Width - 1) / 2;
            this.searchComBox2.Size = new Size(width, 36);
            this.searchComBox1.Size = new Size(this.Width - this.searchComBox2.Width - 1, 36);
            this.searchComBox1.Location = new Point(0, 0);
            this.pictureBoxsplitheng.Size = new Size(this.Width, 1);
            this.pictureBoxsplitheng.Location = new Point(0, 36);
            this.pictureBoxsplitheng.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxsplit.Size = new Size(1, 22);
            this.pictureBoxsplit.Location = new Point(this.searchComBox1.Width, 7);
            this.searchComBox2.Location = new Point(this.searchComBox1.Width + 1, 0);
            if (this.Controls.Contains(this.pic))
            {
                this.pic.Size = new Size(88, 110);
                // Here the picture is centred in the full height, without the 37-pixel offset the
                // Show methods use.
                this.pic.Location = new Point((this.Width - 88) / 2, (this.Height - 110) / 2);
            }
            // When the spinner and the list are both present, a page is loading: the list leaves a
            // 25-pixel strip and the spinner sits in it at y Height - 25.
            if (this.Controls.Contains(this.Loading))
            {
                if (this.Controls.Contains(this.chatListBox))
                {
                    this.chatListBox.Size = new Size(this.Width, this.Height - 36 - LoadingSize);
                    chatListBox.Location = new Point(0, 36);
                    this.Loading.Size = new Size(LoadingSize, LoadingSize);
                    this.Loading.Location = new Point((this.Width - this.Loading.Width) / 2, this.Height - LoadingSize);
                }
                else
                {
                    this.Loading.Size = new Size(LoadingSize, LoadingSize);
                    this.Loading.Location = new Point((this.Width - this.Loading.Width) / 2, (this.Height - this.Loading.Height - 37) / 2);
                }
            }
            else
            {
                if (!this.Controls.Contains(this.chatListBox))
                    return;
                this.chatListBox.Location = new Point(0, 36);
                this.chatListBox.Size = new Size(this.Width, this.Height - 36);
            }
        }

        /// <summary>
        /// Lays out the two boxes and the dividers once the control loads, with the same arithmetic
        /// as Paint and Resize.
        /// </summary>
        private void SearchByArea_Load(object sender, EventArgs e)
        {
            int width = (this.Width - 1) / 2;
            this.searchComBox2.Size = new Size(width, 36);
            this.searchComBox1.Size = new Size(this.Width - this.searchComBox2.Width - 1, 36);
            this.searchComBox1.Location = new Point(0, 0);
            this.searchComBox2.Location = new Point(this.searchComBox1.Width + 1, 0);
            this.pictureBoxsplitheng.Size = new Size(this.Width, 1);
            this.pictureBoxsplitheng.Location = new Point(0, 36);
            this.pictureBoxsplitheng.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxsplit.Size = new Size(1, 22);
            this.pictureBoxsplit.Location = new Point(this.searchComBox1.Width, 7);
        }

        /// <summary>
        /// Called by the list when it needs more rows, and starts a FlipSearch for the next page.
        /// Nothing happens while Func.CurrentNetworkStatus is false.
        /// </summary>
        public void ClickVScroll(object sender, ClickItemEventArgs e)
        {
            try
            {
                if (!Func.CurrentNetworkStatus)
                    return;
                // Paging stops once LastFlag is set, and it waits while a page request is
                // still running.
                if (!this.LastFlag)
                {
                    if (SearchBy.Querying)
                        return;
                    // The list shrinks by LoadingSize so the spinner fits under it: at 600 x 542
                    // the list is 600 x 481 and the spinner sits at (287, 517).
                    this.chatListBox.Size = new Size(this.Width, this.Height - 36 - LoadingSize);
                    this.chatListBox.Location = new Point(0, 36);
                    if (!this.Controls.Contains(this.Loading))
                        this.Controls.Add(this.Loading);
                    this.Loading.Location = new Point((this.Width - LoadingSize) / 2, this.Height - LoadingSize);
                    this.Loading.Active = true;
                    SearchBy.TaskData task = new SearchBy.TaskData(SearchBy.selectfirstname, SearchBy.selectsecondname, SearchBy.TaskType.FlipSearch, true);
                    SearchBy.QueryHandler queryHandler = new SearchBy.QueryHandler(solnotra.SearchBy.Query.QueryResult);
                    AsyncCallback callback = new AsyncCallback(CallBackUpdateUI);
                    queryHandler.BeginInvoke(task, callback, task);
                }
            }
            catch (Exception ex)
            {
                if (!Func.LogErrorWrite)
                    return;
                Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SearchBy2ClickVScroll:" + ex.Message);
            }
        }

        /// <summary>
        /// Same layout as Paint, except that the centred spinner adds 37 to its top, as Init does.
        /// </summary>
        private void SearchBy2_Resize(object sender, EventArgs e)
        {
            int width = (this.Width - 1) / 2;
            this.searchComBox2.Size = new Size(width, 36);
            this.searchComBox1.Size = new Size(this.Width - this.searchComBox2.Width - 1, 36);
            this.searchComBox1.Location = new Point(0, 0);
            this.pictureBoxsplitheng.Size = new Size(this.Width, 1);
            this.pictureBoxsplitheng.Location = new Point(0, 36);
            this.pictureBoxsplitheng.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxsplit.Size = new Size(1, 22);
            this.pictureBoxsplit.Location = new Point(this.searchComBox1.Width, 7);
            this.searchComBox2.Location = new Point(this.searchComBox1.Width + 1, 0);
            if (this.Controls.Contains(this.pic))
            {
                this.pic.Size = new Size(88, 110);
                this.pic.Location = new Point((this.Width - 88) / 2, (this.Height - 110) / 2);
            }
            if (this.Controls.Contains(this.Loading))
            {
                if (this.Controls.Contains(this.chatListBox))
                {
                    this.chatListBox.Size = new Size(this.Width, this.Height - 36 - this.LoadingSize);
                    this.chatListBox.Location = new Point(0, 36);
                    this.Loading.Size = new Size(this.LoadingSize, this.LoadingSize);
                    this.Loading.Location = new Point((this.Width - this.Loading.Width) / 2, this.Height - this.LoadingSize);
                }
                else
                {
                    this.Loading.Size = new Size(this.LoadingSize, this.LoadingSize);
                    this.Loading.Location = new Point((this.Width - this.Loading.Width) / 2, (this.Height - this.Loading.Height - 37) / 2 + 37);
                }
            }
            else
            {
                if (!this.Controls.Contains(this.chatListBox))
                    return;
                this.chatListBox.Size = new Size(this.Width, this.Height - 36);
                this.chatListBox.Location = new Point(0, 36);
            }
        }

        /// <summary>
        /// Clears the list's pressed-down state when the pointer leaves it.
        /// </summary>
        private void chatListBox1_MouseLeave(object sender, EventArgs e)
        {
            this.chatListBox.ClearPressDown();
        }

        /// <summary>
        /// Disposes the designer container, which owns imageList1, and then the base control
        /// together with its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup. It creates the two 299 x 36 combo boxes with their starting titles, the
        /// one-pixel dividers and the 38 x 38 image list, sizes the control to 600 x 542 and wires
        /// Load, Paint and Resize. The layout methods later recompute these positions from the
        /// actual width.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pictureBoxsplitheng = new System.Windows.Forms.PictureBox();
            this.pictureBoxsplit = new System.Windows.Forms.PictureBox();
            this.searchComBox2 = new solnotra.CustomControl.SearchComBox();
            this.searchComBox1 = new solnotra.CustomControl.SearchComBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplitheng)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplit)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxsplitheng
            // 
            this.pictureBoxsplitheng.Image = global::solnotra.Properties.Resources.fen_ge_xian_2;
            this.pictureBoxsplitheng.Location = new System.Drawing.Point(0, 36);
            this.pictureBoxsplitheng.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxsplitheng.Name = "pictureBoxsplitheng";
            this.pictureBoxsplitheng.Size = new System.Drawing.Size(600, 1);
            this.pictureBoxsplitheng.TabIndex = 2;
            this.pictureBoxsplitheng.TabStop = false;
            // 
            // pictureBoxsplit
            // 
            this.pictureBoxsplit.Image = global::solnotra.Properties.Resources.fen_ge_xian_1;
            this.pictureBoxsplit.Location = new System.Drawing.Point(301, 7);
            this.pictureBoxsplit.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxsplit.Name = "pictureBoxsplit";
            this.pictureBoxsplit.Size = new System.Drawing.Size(1, 22);
            this.pictureBoxsplit.TabIndex = 1;
            this.pictureBoxsplit.TabStop = false;
            // 
            // searchComBox2
            // 
            this.searchComBox2.BackColor = System.Drawing.Color.White;
            this.searchComBox2.Location = new System.Drawing.Point(304, 0);
            this.searchComBox2.MainTitle = "二级地区";
            this.searchComBox2.Margin = new System.Windows.Forms.Padding(0);
            this.searchComBox2.Name = "searchComBox2";
            this.searchComBox2.Size = new System.Drawing.Size(299, 36);
            this.searchComBox2.TabIndex = 3;
            // 
            // searchComBox1
            // 
            this.searchComBox1.BackColor = System.Drawing.Color.White;
            this.searchComBox1.Location = new System.Drawing.Point(0, 0);
            this.searchComBox1.MainTitle = "全部地区";
            this.searchComBox1.Margin = new System.Windows.Forms.Padding(0);
            this.searchComBox1.Name = "searchComBox1";
            this.searchComBox1.Size = new System.Drawing.Size(299, 36);
            this.searchComBox1.TabIndex = 3;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(38, 38);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // SearchBy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.searchComBox2);
            this.Controls.Add(this.searchComBox1);
            this.Controls.Add(this.pictureBoxsplitheng);
            this.Controls.Add(this.pictureBoxsplit);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SearchBy2";
            this.Size = new System.Drawing.Size(600, 542);
            this.Load += new System.EventHandler(this.SearchByArea_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SearchByArea_Paint);
            this.Resize += new System.EventHandler(this.SearchBy2_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplitheng)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplit)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
