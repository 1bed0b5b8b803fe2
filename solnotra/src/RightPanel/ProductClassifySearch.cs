/*
 * Shows a category browser and the provider list for a chosen category, with paging and a local
 * text filter over the loaded rows. Construction or Init either requests the top-level menu (type
 * "-1") or goes straight to one group's provider list, running Query.QueryResult on a thread-pool
 * thread through QueryHandler.BeginInvoke. CallBackUpdateUI reads the reply on that worker thread,
 * fills companyCloudSearch1 or chatListBox1, and selects a view through ShowUI, which marshals to
 * the UI thread. Category clicks, breadcrumb clicks and list scrolling all start new tasks through
 * the same query/callback pair. The page number, group id and in-flight flag are static, so every
 * instance shares them, and Resize and Paint re-place every child from Width, Height and
 * PathControlHeight.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using _ChatPanel.PathExpand;
using _CustomChatPanel;
using _CUSTOM_CONTROLS;
using _CUSTOM_CONTROLS._ChatListBox;
using ClickItemEventArgs = _CUSTOM_CONTROLS._ChatListBox.ClickItemEventArgs;
using ClickType = _CUSTOM_CONTROLS._ChatListBox.ClickType;
using solnotra.CustomControl;
using solnotra.Properties;


namespace solnotra.RightPanel
{
    public partial class ProductClassifySearch : UserControl
    {
        /// <summary>
        /// Builds only the designer controls. No query is started and the list colours, icons and
        /// breadcrumb stay at their designer defaults until Init is called.
        /// </summary>
        public ProductClassifySearch()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Side length in pixels of the spinner. While a further page loads, the list is shortened
        /// by this amount so the spinner fits under it at the bottom edge.
        /// </summary>
        private const int LoadingSize = 25;
        /// <summary>
        /// "-1" selects the top-level menu request. Any other non-empty value makes the code
        /// request the provider list of currentgroupid directly.
        /// </summary>
        private string type = "0";
        /// <summary>
        /// Root breadcrumb label. CliakClassifyItem re-adds it as the first crumb each time a
        /// category is opened.
        /// </summary>
        private string Title = "";
        /// <summary>
        /// Height of the breadcrumb row. Every other child is placed below it. It stays 0 until
        /// Load, ClickPathExpandHandler or the ShowResult view measures it.
        /// </summary>
        private int PathControlHeight = 0;
        /// <summary>
        /// Set when a page comes back empty. It stops ClickVScroll from asking for more pages until
        /// Init or a category click clears it again.
        /// </summary>
        private bool LastFlag = false;
        /// <summary>
        /// Placeholder shown in the search box: "搜索" followed by the current category name. The
        /// box's text is compared against it to tell the placeholder apart from typed input.
        /// </summary>
        private string SearchText = "";
        /// <summary>
        /// Static, so one value is shared by all instances. It is the group id sent in menu and
        /// provider-list requests, and an empty value blocks paging.
        /// </summary>
        private static string currentgroupid = "";
        /// <summary>
        /// Next page number to request, shared by all instances. Query increments it after a
        /// non-empty reply without the login marker, and Init and category clicks reset it to 1.
        /// </summary>
        private static int CurrentPage = 1;
        /// <summary>
        /// Shared flag that is true while a provider-list request is in flight. ClickVScroll
        /// refuses to start another page while it is set.
        /// </summary>
        private static bool Querying = false;
        /// <summary>
        /// Name of the category whose rows are wanted now. A reply whose task.queryname differs is
        /// discarded, so a late answer for a category the user has already left adds no rows.
        /// </summary>
        private string lastname = "";
        /// <summary>
        /// Clear button inside the search panel. It is created on the first TextChanged that passes
        /// the placeholder checks, and it is removed and set back to null when clicked.
        /// </summary>
        private PictureBox qingchu;
        /// <summary>
        /// Every provider row loaded so far for the current category, across all pages. The filter,
        /// the clear button and BackToRaw rebuild the visible list from it.
        /// </summary>
        private List<SearchData.SearchResult> ListItem = new List<SearchData.SearchResult>();
        private SearchData Ssearch = new SearchData();
        /// <summary>
        /// Maps provider id to remote avatar address for providers with no saved picture. Nothing
        /// in this class removes entries, so each later page's download pass covers all ids queued
        /// so far.
        /// </summary>
        private Dictionary<string, string> Headavatr = new Dictionary<string, string>();

        /// <summary>
        /// Raised with TokenInvalid when a reply contains the login marker. It is raised on the
        /// callback's worker thread, so the handler sees a non-UI thread.
        /// </summary>
        public event ProductClassifySearch.ShowTiShiEventHandler ShowTiShiKuang;

        /// <summary>
        /// Stores the size, sets the shared group id and type, styles the list and spinner, adds
        /// the root crumb, and starts the first query. If type1 is null or empty, nothing is
        /// requested and no view is chosen.
        /// </summary>
        public ProductClassifySearch(string title, string id1, string type1, Size tt1)
        {
            this.InitializeComponent();
            // Kept separately because this constructor does not set this.Size, and
            // ProductClassifySearch_Load sizes companyCloudSearch1 from this value.
            this.size = tt1;
            // Writing the static field here also changes the group that any other instance's next
            // query uses.
            currentgroupid = id1;
            this.type = type1;

            ///控件属性赋值
            this.chatListBox1.BackColor = Color.White;
            this.chatListBox1.EnterFocus = true;
            this.chatListBox1.EnablePressDown = true;
            // Each Convert.ToInt32(x, 16) parses a two-digit hex byte, so "ff" gives 255 and rows
            // are white. Hover below is (241,251,253), selected is (221,247,249) and pressed is
            // (214,224,225).
            this.chatListBox1.ItemColor = Color.FromArgb(Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16));
            this.chatListBox1.ItemMouseOnColor = Color.FromArgb(Convert.ToInt32("f1", 16), Convert.ToInt32("fb", 16), Convert.ToInt32("fd", 16));
            this.chatListBox1.ItemSelectColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f9", 16));
            this.chatListBox1.ItemMouseDownColor = Color.FromArgb(Convert.ToInt32("d6", 16), Convert.ToInt32("e0", 16), Convert.ToInt32("e1", 16));
            // Scrollbar slider greys for idle, hover and pressed: 238, 221 and 204 on every
            // channel. The same three values are applied to companyCloudSearch1 further down.
            this.chatListBox1.ScrollSliderDefaultColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            this.chatListBox1.ScrollSliderInColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16));
            this.chatListBox1.ScrollSliderDownColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));

            // Follow-state icons for the list box. CallBackUpdateUI, BackToRaw and the filter also
            // pass guan_zhu_1 or guan_zhu_4 per row, depending on isAttent.
            this.chatListBox1.HaveConcerd = solnotra.Properties.Resources.guan_zhu_4;
            this.chatListBox1.Guanzhu1 = solnotra.Properties.Resources.guan_zhu_1;
            this.chatListBox1.GuanZhu2 = solnotra.Properties.Resources.guan_zhu_2;
            this.chatListBox1.GuanZhu3 = solnotra.Properties.Resources.guan_zhu_3;
            // ClickImage sends follow and unfollow clicks to ClickItem. ClickVScroll sends the
            // list box's scroll signal to the paging handler of the same name.
            this.chatListBox1.ClickImage += new ChatListBox.ClickEventHandler(this.ClickItem);
            this.chatListBox1.ClickVScroll += new ChatListBox.ClickVScrollHandler(this.ClickVScroll);

            ///title部分添加一个主菜单目录
            _ChatPanel.PathExpand.PathExpandItem path = new _ChatPanel.PathExpand.PathExpandItem("0", title, "-1");
            // lastname has to match the name queued into the first task, otherwise
            // CallBackUpdateUI would discard that task's reply.
            lastname = title;
            this.pathExpandControl1.Items.Add(path);
            // Leaves room for the 209-pixel search panel and a 13-pixel right margin. Here Width
            // is still the designer's 600, so the breadcrumb gets 600 - 13 - 209 = 378 pixels.
            this.pathExpandControl1.Width = this.Width - 13 - 209;
            this.pathExpandControl1.Location = new Point(0, 0);
            this.pathExpandControl1.ImageNext = solnotra.Properties.Resources.lu_jing_jian_tou;
            this.pathExpandControl1.ListHeight = 20;
            this.pathExpandControl1.TopMargin = 14;
            // One handler serves both kinds of signal from the breadcrumb: a null argument
            // triggers a re-layout, and a click on a crumb whose DepartmentId is "-1" goes back to
            // the category tiles.
            this.pathExpandControl1.ClickVScroll += new PathExpandControl.ClickVScrollHandler(this.ClickPathExpandHandler);

            ///中部选择类别区域
            this.companyCloudSearch1.ClickVScroll += new CompanyCloudSearch.ClickVScrollHandler(this.CliakClassifyItem);
            this.companyCloudSearch1.ScrollSliderDefaultColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            this.companyCloudSearch1.ScrollSliderInColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16));
            this.companyCloudSearch1.ScrollSliderDownColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));

            //构造搜索目录
            this.Title = title;
            //构造大picture
            this.pictureBoxsplit.Size = new Size(this.Width, 1);
            this.pictureBoxsplit.SizeMode = PictureBoxSizeMode.StretchImage;

            // The spinner is forced to 25x25 and gets the IE7 preset. The radius and spoke
            // settings that follow are assigned after the preset.
            this.Loading.Size = new Size(ProductClassifySearch.LoadingSize, ProductClassifySearch.LoadingSize);
            this.Loading.StylePreset = LoadingCircle.StylePresets.IE7;
            this.Loading.OuterCircleRadius = 10;
            this.Loading.NumberSpoke = 10;
            this.Loading.InnerCircleRadius = 8;
            this.Loading.Active = false;

            ///第一层展示
            if (!string.IsNullOrEmpty(type1))
            {
                if (this.type == "-1")
                {
                    // The menu task carries an empty group id, because QueryResult builds the menu
                    // request from the static currentgroupid and ignores task.groupid.
                    ProductClassifySearch.TaskData task = new ProductClassifySearch.TaskData(ProductClassifySearch.TaskType.GetFirstMenu, true, "", "");
                    // BeginInvoke runs QueryResult on a thread-pool thread, and CallBackUpdateUI
                    // runs afterwards on that same thread. The task is also passed as async state
                    // so the callback can read its type and name back.
                    new ProductClassifySearch.QueryHandler(ProductClassifySearch.Query.QueryResult).BeginInvoke(task, new AsyncCallback(this.CallBackUpdateUI), task);
                }
                else
                {
                    // queryname is set to lastname so the reply can be matched against the
                    // category that is current when it arrives.
                    ProductClassifySearch.TaskData task = new ProductClassifySearch.TaskData(ProductClassifySearch.TaskType.GetDetailInMenu, true, "", lastname);
                    // The constructor argument was "", so the real group id is filled in
                    // afterwards. Provider requests read task.groupid.
                    task.groupid = currentgroupid;
                    new ProductClassifySearch.QueryHandler(ProductClassifySearch.Query.QueryResult).BeginInvoke(task, new AsyncCallback(this.CallBackUpdateUI), task);
                }
                // Hides the tiles, list and search panel and centres the spinner under the
                // breadcrumb until the reply picks a view.
                this.ShowUI(ProductClassifySearch.ShowUIState.ShowLoading);
            }

        }

        /// <summary>
        /// 再后续打开搜索界面后SIZE会ChangeMark
        /// </summary>
        private Size size = new Size(0, 0);
        /// <summary>
        /// Re-initialises an existing instance for a new title and group. It resets the breadcrumb,
        /// loaded rows, page, group, type, list and LastFlag, then starts the same request as the
        /// constructor. Unlike the constructor, it starts a request even when type1 is empty,
        /// because only "-1" is tested here.
        /// </summary>
        public void Init(string title, string id1, string type1, Size tt1)
        {
            try
            {
                this.size = tt1;
                // Assigning Size raises Resize when the size differs, which re-places every child
                // for the new bounds.
                this.Size = tt1;
                // Emptying SearchText leaves whatever text is in the box. The box is reset only
                // when the ShowResult view calls InitPanelSearch with a new placeholder.
                this.SearchText = "";
                this.pathExpandControl1.Items.Clear();


                //重置搜索部分

                //初始化cone部分
                this.ListItem.Clear();
                _ChatPanel.PathExpand.PathExpandItem path = new _ChatPanel.PathExpand.PathExpandItem("0", title, "-1");
                this.lastname = title;
                this.pathExpandControl1.Items.Add(path);

                this.pathExpandControl1.Width = this.Width - 13 - 209;
                this.pathExpandControl1.Location = new Point(0, 0);
                this.Title = title;

                // Reset before the query starts, because QueryResult reads CurrentPage when it
                // builds the request body.
                ProductClassifySearch.CurrentPage = 1;
                ProductClassifySearch.currentgroupid = id1;
                this.type = type1;//是否是第一层
                this.chatListBox1.Items.Clear();
                this.chatListBox1.Init();
                // Paging is re-enabled for the new group. Headavatr and Querying are not reset
                // here.
                this.LastFlag = false;
                if (this.type == "-1")
                {
                    ProductClassifySearch.TaskData task = new ProductClassifySearch.TaskData(ProductClassifySearch.TaskType.GetFirstMenu, true, "", "");
                    new ProductClassifySearch.QueryHandler(ProductClassifySearch.Query.QueryResult).BeginInvoke(task, new AsyncCallback(this.CallBackUpdateUI), task);
                }
                else
                {
                    ProductClassifySearch.TaskData task = new ProductClassifySearch.TaskData(ProductClassifySearch.TaskType.GetDetailInMenu, true, "", lastname);
                    task.groupid = currentgroupid;
                    new ProductClassifySearch.QueryHandler(ProductClassifySearch.Query.QueryResult).BeginInvoke(task, new AsyncCallback(this.CallBackUpdateUI), task);
                }
                this.ShowUI(ProductClassifySearch.ShowUIState.ShowLoading);
            }
            catch (Exception ex)
            {
                // Exceptions are written to the log only when Func.LogErrorWrite is on, with an
                // HH:mm:ss prefix, and are otherwise dropped. Every handler in this class follows
                // the same pattern.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ProductClassifySearchInit:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Requests the next page of providers when chatListBox1 raises ClickVScroll. The request
        /// goes out only when the network is up, the end of the data has not been reached, no
        /// request is in flight, and a group id is set.
        /// </summary>
        public void ClickVScroll(object sender, ClickItemEventArgs e)
        {
            try
            {
                // When offline, the request is skipped silently: no spinner and no message.
                if (!Func.CurrentNetworkStatus)
                {
                    return;
                }
                if (!this.LastFlag && !ProductClassifySearch.Querying && !string.IsNullOrEmpty(ProductClassifySearch.currentgroupid))
                {

                    // The bottom spinner appears only while the list is visible. For 600x542 with
                    // a 40-pixel breadcrumb, the list becomes 600x477 at y 40 and the spinner sits
                    // at (287, 517).
                    if (this.chatListBox1.Visible)
                    {
                        int pathHeight = this.pathExpandControl1.GetHeight();
                        this.chatListBox1.Size = new Size(this.Width, this.Height - pathHeight - ProductClassifySearch.LoadingSize);
                        this.chatListBox1.Location = new Point(0, pathHeight);
                        //xianshi加载
                        this.Loading.Visible = true;
                        this.Loading.Size = new Size(ProductClassifySearch.LoadingSize, ProductClassifySearch.LoadingSize);
                        this.Loading.Location = new Point((this.Width - ProductClassifySearch.LoadingSize) / 2, this.Height - ProductClassifySearch.LoadingSize);
                        this.Loading.Active = true;
                    }

                    // FlipSearch makes QueryResult skip the operator request and post only the
                    // provider-list request for the current CurrentPage. The reply still has to
                    // match lastname to be kept.
                    ProductClassifySearch.TaskData task = new ProductClassifySearch.TaskData(ProductClassifySearch.TaskType.FlipSearch, false, ProductClassifySearch.currentgroupid, lastname);
                    task.groupid = ProductClassifySearch.currentgroupid;
                    new ProductClassifySearch.QueryHandler(ProductClassifySearch.Query.QueryResult).BeginInvoke(task, new AsyncCallback(this.CallBackUpdateUI), task);
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "  ProductClassifyClickVScroll:" + ex.Message);
                }
            }
        }
        /// <summary>
        /// Turns a menu reply into SearchMenu entries. It needs "state" equal to "0", then
        /// re-parses "params" and takes "resultList" as an array mapped by field names id, image
        /// and name. Any other state gives an empty list. A parse or cast error is logged and
        /// returns the entries added before the error.
        /// </summary>
        public static List<ProductClassifySearch.SearchMenu> InitMenu(string content)
        {
            List<ProductClassifySearch.SearchMenu> list = new List<ProductClassifySearch.SearchMenu>();
            try
            {
                JObject jobject = JObject.Parse(content);
                if (jobject["state"].ToString() == "0")
                {
                    // Both "params" and "resultList" go through ToString and are parsed again, so
                    // each can arrive either as nested JSON or as JSON text inside a string.
                    jobject = JObject.Parse(jobject["params"].ToString());
                    JArray jarray = (JArray)JsonConvert.DeserializeObject(jobject["resultList"].ToString());
                    for (int i = 0; i < jarray.Count; i++)
                    {
                        ProductClassifySearch.SearchMenu item = JsonConvert.DeserializeObject<ProductClassifySearch.SearchMenu>(jarray[i].ToString());
                        list.Add(item);
                    }
                }
                return list;
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   InitMenu:" + ex.Message);
                }
                return list;
            }
        }
        /// <summary>
        /// Completion handler for every task, running on the worker thread. It ends the delegate
        /// call, handles an empty reply or the login marker first, then either builds the category
        /// tiles (menu task) or appends a page of providers, shows them and downloads missing
        /// avatars.
        /// </summary>
        private void CallBackUpdateUI(IAsyncResult result)
        {
            try
            {
                // EndInvoke returns QueryResult's string. QueryResult catches its own exceptions
                // and returns "" instead, so a failed request arrives here as an empty reply.
                string reply = ((ProductClassifySearch.QueryHandler)((AsyncResult)result).AsyncDelegate).EndInvoke(result);
                ProductClassifySearch.TaskData task = (ProductClassifySearch.TaskData)result.AsyncState;
                // The menu task never sets Querying, so only provider-list tasks clear it here.
                if (task.TaskName != ProductClassifySearch.TaskType.GetFirstMenu)
                {
                    ProductClassifySearch.Querying = false;
                }
                // For a menu or first-detail task, an empty reply shows the failure picture. For
                // paging it only removes the bottom spinner. CurrentPage was not advanced and
                // LastFlag is unchanged, so the next scroll asks for the same page again.
                if (string.IsNullOrEmpty(reply))
                {
                    if (task.TaskName == ProductClassifySearch.TaskType.GetFirstMenu)
                    {
                        this.ShowUI(ProductClassifySearch.ShowUIState.ShowGetFailed);
                    }
                    else if (task.TaskName != ProductClassifySearch.TaskType.FlipSearch)
                    {
                        this.ShowUI(ProductClassifySearch.ShowUIState.ShowGetFailed);
                    }
                    else
                    {
                        this.HideLoadingInFlipSearch();
                    }
                }
                else if (reply.Contains("需要登录"))
                {
                    if (this.ShowTiShiKuang != null)
                    {
                        this.ShowTiShiKuang(ConstructPara.TishiKuangShowType.TokenInvalid, new Point(0, 0));
                    }
                }
                else if (task.TaskName == ProductClassifySearch.TaskType.GetFirstMenu)
                {
                    // Each tile's icon is loaded from a cached file or downloaded one at a time on
                    // this worker thread, before any tile is shown.
                    List<ProductClassifySearch.SearchMenu> list = ProductClassifySearch.InitMenu(reply);
                    for (int i = 0; i < list.Count; i++)
                    {
                        System.Drawing.Image defaultimg = solnotra.Properties.Resources.yun_qi_ye_ku_jia_zai_icon;
                        list[i].img = this.GetImage(defaultimg, list[i].id, list[i].avatr);
                    }

                    // The tile set is replaced as a whole, so tiles from an earlier menu reply
                    // never remain.
                    this.companyCloudSearch1.Items.Clear();
                    for (int j = 0; j < list.Count; j++)
                    {
                        _ChatPanel.CompanyCloudSearch.CloudSearchItem item = new _ChatPanel.CompanyCloudSearch.CloudSearchItem(list[j].id, list[j].name, list[j].img);
                        this.companyCloudSearch1.Items.Add(item);
                    }
                    this.pathExpandControl1.FirstFlag = false;
                    // An empty or unparsable menu reply shows the no-result picture instead of
                    // tiles.
                    if (list.Count == 0)
                    {
                        this.ShowUI(ProductClassifySearch.ShowUIState.ShowNoResult);
                    }
                    else
                    {
                        this.ShowUI(ProductClassifySearch.ShowUIState.ShowFirst);
                    }
                }
                else
                {
                    ProductClassifySearch.Querying = false;
                    // For example, if the user opens category A and then B before A's reply comes
                    // back, A's queryname "A" differs from lastname "B" and A's rows are dropped
                    // here.
                    if (task.queryname != lastname)
                    {
                        return;
                    }
                    List<SearchData.SearchResult> list = new List<SearchData.SearchResult>();
                    list = new List<SearchData.SearchResult>();
                    // An empty parsed list is treated as the end of the data for this group.
                    list = Ssearch.InitSearchResult(reply);
                    if (list.Count > 0)
                    {
                        for (int j = 0; j < list.Count; j++)
                        {
                            // Rows are stored in ListItem before the breadcrumb check below. If
                            // the last crumb no longer names this category, the rows are kept for
                            // filtering but not displayed now.
                            ListItem.Add(list[j]);
                        }
                        if (this.pathExpandControl1.Items != null)
                        {
                            int count = this.pathExpandControl1.Items.Count;   //获取最后一个Item的名字

                            // Rows are displayed only while the breadcrumb still ends at the
                            // category this reply belongs to.
                            if (count > 0 && this.pathExpandControl1.Items[count - 1].DepartmentName == lastname)
                            {
                                // imageList1 is cleared for each page. It only holds per-row image
                                // copies while rows are built.
                                imageList1.Images.Clear();
                                //搜索数量不等于0
                                for (int j = 0; j < list.Count; j++)
                                {
                                    // guan_zhu_1 with notFollowed true is the default for each
                                    // row.
                                    System.Drawing.Image followIcon = solnotra.Properties.Resources.guan_zhu_1;
                                    bool notFollowed = true;
                                    // isAttent "1" means already followed: that row gets the
                                    // guan_zhu_4 icon and notFollowed false; every other value shows the
                                    // follow icon.
                                    if (list[j].isAttent == "1")
                                    {
                                        followIcon = solnotra.Properties.Resources.guan_zhu_4;
                                        notFollowed = false;
                                    }
                                    bool imageFound = false;
                                    System.Drawing.Image userImage = Func.GetUserImage(list[j].pubActId1, Resources.qi_ye_icon, ref imageFound);
                                    // When a saved picture is found, it is re-added to
                                    // imageList1 under the provider id and the row takes the copy
                                    // from imageList1; the key is removed first because ImageList
                                    // keys must not repeat.
                                    if (imageFound)
                                    {
                                        if (imageList1.Images.ContainsKey(list[j].pubActId1))
                                        {
                                            imageList1.Images.RemoveByKey(list[j].pubActId1);
                                        }
                                        imageList1.Images.Add(list[j].pubActId1, userImage);
                                        userImage = imageList1.Images[list[j].pubActId1];
                                    }
                                    else
                                    {
                                        // Providers without a saved picture but with a remote
                                        // avatar address are queued in Headavatr, once per id, so
                                        // it can be downloaded after the rows are shown.
                                        if (!string.IsNullOrEmpty(list[j].avatar))
                                        {
                                            if (!Headavatr.ContainsKey(list[j].pubActId1))
                                            {
                                                Headavatr.Add(list[j].pubActId1, list[j].avatar);
                                            }
                                        }
                                    }
                                    // pubActId1 is passed both as the second and the last
                                    // argument. UpdateHeadImage is later called with the same id
                                    // as its key.
                                    ChatListItem item = new ChatListItem(list[j].pubActName, list[j].pubActId1, userImage, followIcon, notFollowed, ListItemState.BUsinessCanAddCommunity, "", list[j].pubActId1);
                                    this.chatListBox1.Items.Add(item);
                                }
                                // Switching to ShowResult re-runs InitPanelSearch, which puts the
                                // placeholder back in the search box. If the box held other text,
                                // the resulting TextChanged rebuilds the whole list from ListItem
                                // through BackToRaw.
                                this.ShowUI(ShowUIState.ShowResult);
                                // Download pass: for each queued id, the avatar is fetched
                                // synchronously on this worker thread, saved as id + ".jpg" under
                                // Func.imagetemppath (any older file is replaced), and handed to
                                // the matching row on the UI thread.
                                if (Headavatr.Count > 0)
                                {
                                    Dictionary<string, Image> ImgDic = new Dictionary<string, Image>();
                                    foreach (var key in Headavatr.Keys)
                                    {
                                        Image im = Func.UriConverToImage(Headavatr[key]);
                                        // A failed download is skipped, and the id stays queued
                                        // for the next page's pass.
                                        if (im != null)
                                        {
                                            string filename = key + ".jpg";
                                            filename = System.IO.Path.Combine(Func.imagetemppath, filename);
                                            // A file that cannot be deleted or written is ignored.
                                            // The row is still updated with the downloaded image
                                            // below.
                                            try
                                            {
                                                if (File.Exists(filename))
                                                {
                                                    File.Delete(filename);
                                                }
                                                im.Save(filename);
                                                ImgDic.Add(key, im);
                                            }
                                            catch
                                            {
                                            }

                                            // Reading the image back through imageList1 returns it
                                            // scaled to the list's 38x38 ImageSize at 32-bit
                                            // depth, so a 100x100 avatar reaches the row as 38x38.
                                            this.imageList1.Images.Clear();
                                            this.imageList1.Images.Add(key, im);
                                            im = imageList1.Images[key];

                                            // This code runs on the worker thread, so
                                            // InvokeRequired is normally true. Invoke blocks until
                                            // the UI thread has updated the row.
                                            if (this.InvokeRequired)
                                            {
                                                this.Invoke(new EventHandler((a, c) => { this.chatListBox1.UpdateHeadImage(key, im); }));
                                            }
                                            else
                                            {
                                                this.chatListBox1.UpdateHeadImage(key, im);
                                            }
                                        }

                                    }

                                }
                            }
                        }
                    }
                    else
                    {
                        // An empty page means no more data, so ClickVScroll stops requesting
                        // pages.
                        this.LastFlag = true;
                        // The count is taken from the rows now in chatListBox1, not from ListItem,
                        // so it depends on what the current filter leaves showing.
                        if (this.chatListBox1.Items.Count < 1)
                        {
                            if (this.pathExpandControl1.Items != null)
                            {
                                int count = this.pathExpandControl1.Items.Count;   //获取最后一个Item的名字

                                if (count > 0 && this.pathExpandControl1.Items[count - 1].DepartmentName == lastname)
                                {
                                    this.ShowUI(ShowUIState.ShowNoResult);
                                }
                            }
                        }
                        else
                        {
                            // Rows are already shown, so only the bottom spinner is removed and
                            // the list gets its full height back.
                            this.HideLoadingInFlipSearch();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   CallBackUpdateUIProductClassifySearch:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Raised from ClickItem with the full provider details when a follow or unfollow icon is
        /// clicked.
        /// </summary>
        public event ProductClassifySearch.ClickEventHandler ClickConcerd;

        /// <summary>
        /// Turns a row's icon click into ClickItemEventArgs built from the matching SearchResult in
        /// ListItem. HaveConcerd always sends "1" as the follow state, and NoConcered sends the
        /// row's own isAttent. Every other click type is ignored.
        /// </summary>
        private void ClickItem(object sender, ClickItemEventArgs e)
        {
            try
            {
                switch (e.Type)
                {
                    case ClickType.HaveConcerd:
                        if (this.ClickConcerd != null)
                        {
                            // Rows are matched by pubActId1, so if the same id was loaded on two
                            // pages, the first loaded row's details are sent.
                            SearchData.SearchResult searchResult1 = this.ListItem.Where(item => item.pubActId1 == e.EnterInfo.pubActId).FirstOrDefault<SearchData.SearchResult>();
                            ClickItemEventArgs e2 = new ClickItemEventArgs(null, searchResult1.intro, "1", searchResult1.pubActId1, searchResult1.pubActName, searchResult1.telephone, searchResult1.verified, ClickType.HaveConcerd, searchResult1.addr, ListItemState.PublicAccount, "");
                            this.ClickConcerd(sender, e2);
                        }
                        break;
                    case ClickType.NoConcered:
                        if (this.ClickConcerd != null)
                        {
                            SearchData.SearchResult searchResult2 = this.ListItem.Where(item => item.pubActId1 == e.EnterInfo.pubActId).FirstOrDefault<SearchData.SearchResult>();
                            ClickItemEventArgs e3 = new ClickItemEventArgs(null, searchResult2.intro, searchResult2.isAttent, searchResult2.pubActId1, searchResult2.pubActName, searchResult2.telephone, searchResult2.verified, ClickType.NoConcered, searchResult2.addr, ListItemState.PublicAccount, "");
                            this.ClickConcerd(sender, e3);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ClickItem:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Returns a menu icon. It looks for "menu" + id + ".jpg" in Func.imagetemppath, then in
        /// Func.imgpath, and loads the first file found. Otherwise it downloads from url and saves
        /// the result to the temp path. For id "12" the file is menu12.jpg. Any exception returns
        /// Defaultimg.
        /// </summary>
        private System.Drawing.Image GetImage(System.Drawing.Image Defaultimg, string id, string url)
        {
            try
            {
                System.Drawing.Image image = Defaultimg;
                string fileName = "menu" + id + ".jpg";
                string path1 = System.IO.Path.Combine(Func.imagetemppath, fileName);
                string path2 = System.IO.Path.Combine(Func.imgpath, fileName);
                string imagePath = "";
                if (File.Exists(path1))
                {
                    imagePath = path1;
                }
                else if (File.Exists(path2))
                {
                    imagePath = path2;
                }

                if (!string.IsNullOrEmpty(imagePath))
                {
                    // A cached file that exists but cannot be opened or decoded falls back to
                    // Defaultimg.
                    try
                    {
                        FileStream fileStream = File.Open(imagePath, FileMode.Open);
                        image = System.Drawing.Image.FromStream(fileStream);
                        fileStream.Close();
                    }
                    catch
                    {
                        image = Defaultimg;
                    }
                }
                else if (!string.IsNullOrEmpty(url))
                {
                    try
                    {
                        image = Func.UriConverToImage(url);
                        if (image != null)
                        {
                            // path1 was already found missing above. Deleting it first only guards
                            // against a file created meanwhile, since Save needs a fresh target.
                            if (File.Exists(path1))
                            {
                                File.Delete(path1);
                            }
                            image.Save(path1);
                        }
                    }
                    catch
                    {
                        image = Defaultimg;
                    }
                }
                return image;
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetImage:" + ex.Message);
                }
                return Defaultimg;
            }
        }
        /// <summary>
        /// Undoes the bottom-spinner layout from ClickVScroll, marshalling to the UI thread when
        /// called from the callback. With Height 542 and PathControlHeight 40, the list gets back
        /// its full 502-pixel height at y 40.
        /// </summary>
        private void HideLoadingInFlipSearch()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler((a, c) =>
                {
                    this.Loading.Visible = false;
                    this.Loading.Active = false;
                    this.chatListBox1.Size = new Size(this.Width, this.Height - this.PathControlHeight);
                    this.chatListBox1.Location = new Point(0, this.PathControlHeight);
                }));
                return;
            }
            this.Loading.Visible = false;
            this.Loading.Active = false;
            this.chatListBox1.Size = new Size(this.Width, this.Height - this.PathControlHeight);
            this.chatListBox1.Location = new Point(0, this.PathControlHeight);
        }

        /// <summary>
        /// The last view passed to ShowUI. It is written before the Invoke, so code on any thread
        /// sees the new view at once. The filter, the clear button and BackToRaw rebuild rows only
        /// in ShowResult.
        /// </summary>
        private ProductClassifySearch.ShowUIState CurrentState = ShowUIState.ShowLoading;
        /// <summary>
        /// Switches among five views by setting the visibility and position of every child. The
        /// same branches appear twice, once marshalled through Invoke for worker-thread callers and
        /// once run directly, so any change must be made in both copies.
        /// </summary>
        private void ShowUI(ProductClassifySearch.ShowUIState showste)
        {
            try
            {
                this.CurrentState = showste;
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler((a, c) =>
                    {
                        // Loading: only the breadcrumb, split line and spinner stay visible. The
                        // search panel is hidden, but the rows in chatListBox1 are left untouched.
                        if (showste == ShowUIState.ShowLoading)
                        {
                            Loading.Active = true;
                            this.pathExpandControl1.Visible = true;
                            Loading.Visible = true;
                            this.pictureBoxsplit.Visible = true;
                            this.chatListBox1.Visible = false;
                            this.panelsearchsub.Visible = false;
                            this.pictureBoxnoresult.Visible = false;
                            this.pictureBoxfailed.Visible = false;
                            this.companyCloudSearch1.Visible = false;
                            this.pathExpandControl1.Width = this.Width - 13 - 209;
                            this.pathExpandControl1.Location = new Point(0, 0);
                            this.pictureBoxsplit.Size = new Size(this.Width, 1);
                            this.pictureBoxsplit.Location = new Point(0, this.PathControlHeight - 1);
                            // Centres the spinner below the breadcrumb. For 600x542, a 40-pixel
                            // breadcrumb and a 25-pixel spinner: x = (600-25)/2 = 287 and y =
                            // (542-40-25)/2 + 40 = 278.
                            this.Loading.Location = new Point((this.Width - this.Loading.Width) / 2, (this.Height - this.PathControlHeight - this.Loading.Height) / 2 + this.PathControlHeight);
                        }
                        if (showste == ShowUIState.ShowGetFailed)
                        {
                            Loading.Active = false;
                            this.pathExpandControl1.Visible = true;
                            this.pictureBoxsplit.Visible = true;
                            this.pictureBoxfailed.Visible = true;
                            this.companyCloudSearch1.Visible = false;
                            Loading.Visible = false;
                            this.chatListBox1.Visible = false;
                            this.panelsearchsub.Visible = false;
                            this.pictureBoxnoresult.Visible = false;
                            this.pathExpandControl1.Width = this.Width - 13 - 209;
                            this.pathExpandControl1.Location = new Point(0, 0);
                            this.pictureBoxfailed.Size = new Size(98, 110);
                            // Centres the 98x110 failure picture the same way. For 600x542 with a
                            // 40-pixel breadcrumb, it sits at (251, 236).
                            this.pictureBoxfailed.Location = new Point((this.Width - this.pictureBoxfailed.Width) / 2, (this.Height - this.PathControlHeight - this.pictureBoxfailed.Height) / 2 + this.PathControlHeight);
                        }
                        if (showste == ShowUIState.ShowNoResult)
                        {
                            Loading.Active = false;
                            this.pathExpandControl1.Visible = true;
                            this.pictureBoxsplit.Visible = true;
                            this.companyCloudSearch1.Visible = false;
                            this.pictureBoxfailed.Visible = false;
                            Loading.Visible = false;
                            this.chatListBox1.Visible = false;
                            this.panelsearchsub.Visible = false;
                            this.pictureBoxnoresult.Visible = true;
                            this.pathExpandControl1.Width = this.Width - 13 - 209;
                            this.pathExpandControl1.Location = new Point(0, 0);
                            this.pictureBoxnoresult.Size = new Size(88, 110);
                            // Centres the 88x110 no-result picture, which lands at (256, 236) for
                            // the same sizes.
                            this.pictureBoxnoresult.Location = new Point((this.Width - this.pictureBoxnoresult.Width) / 2, (this.Height - this.PathControlHeight - this.pictureBoxnoresult.Height) / 2 + this.PathControlHeight);
                        }
                        // Tiles view: category tiles under the breadcrumb, with no search panel or
                        // list.
                        if (showste == ShowUIState.ShowFirst)
                        {
                            this.Loading.Active = false;
                            this.pathExpandControl1.Visible = true;
                            this.companyCloudSearch1.Visible = true;
                            this.pictureBoxsplit.Visible = true;
                            this.chatListBox1.Visible = false;
                            this.pictureBoxfailed.Visible = false;
                            this.pictureBoxnoresult.Visible = false;
                            this.Loading.Visible = false;
                            this.panelsearchsub.Visible = false;

                            this.pictureBoxsplit.Size = new Size(this.Width, 1);
                            this.pictureBoxsplit.Location = new Point(0, this.PathControlHeight - 1);

                            this.pathExpandControl1.Width = this.Width - 13 - 209;
                            this.pathExpandControl1.Location = new Point(0, 0);
                            this.pictureBoxsplit.Size = new Size(this.Width, 1);
                            this.pictureBoxsplit.Location = new Point(0, this.PathControlHeight - 1);
                            // The tiles are given only the breadcrumb's height here. Resize, Paint
                            // and ClickPathExpandHandler later set them to Height -
                            // PathControlHeight.
                            this.companyCloudSearch1.Size = new Size(this.Width, this.PathControlHeight);
                            this.companyCloudSearch1.Location = new Point(0, this.PathControlHeight);
                        }
                        // Result view: list plus search panel. The breadcrumb is re-measured
                        // first, because its height may have changed with the crumbs, and the list
                        // and search panel are placed from that height.
                        if (showste == ShowUIState.ShowResult)
                        {
                            this.Loading.Active = false;
                            this.pathExpandControl1.Visible = true;
                            this.chatListBox1.Visible = true;
                            this.pictureBoxsplit.Visible = true;
                            this.panelsearchsub.Visible = true;
                            this.pictureBoxfailed.Visible = false;
                            this.pictureBoxnoresult.Visible = false;
                            this.Loading.Visible = false;
                            this.companyCloudSearch1.Visible = false;
                            this.pathExpandControl1.Width = this.Width - 13 - 209;
                            this.pathExpandControl1.Location = new Point(0, 0);

                            // The placeholder is rebuilt from the current category name. Code
                            // elsewhere compares the box's text with SearchText to decide whether
                            // the user has typed something.
                            this.SearchText = "搜索" + this.lastname;
                            this.PathControlHeight = this.pathExpandControl1.GetHeight();
                            this.pictureBoxsplit.Size = new Size(this.Width, 1);
                            this.pictureBoxsplit.Location = new Point(0, this.PathControlHeight - 1);
                            // InitPanelSearch sets the box's text, which may raise TextChanged
                            // synchronously inside this call.
                            this.InitPanelSearch(this.SearchText, this.PathControlHeight);
                            imageList1.Images.Clear();
                            this.chatListBox1.Size = new Size(this.Width, this.Height - PathControlHeight);
                            this.chatListBox1.Location = new Point(0, this.PathControlHeight);
                            imageList1.Images.Clear();
                        }
                    }));
                }
                else
                {
                    // Direct copy for UI-thread callers. Its branches match the Invoke copy above
                    // step for step.
                    if (showste == ShowUIState.ShowLoading)
                    {
                        this.pathExpandControl1.Visible = true;
                        Loading.Visible = true;
                        this.pictureBoxsplit.Visible = true;
                        this.chatListBox1.Visible = false;
                        this.panelsearchsub.Visible = false;
                        this.pictureBoxnoresult.Visible = false;
                        this.pictureBoxfailed.Visible = false;
                        this.companyCloudSearch1.Visible = false;
                        this.pathExpandControl1.Width = this.Width - 13 - 209;
                        this.pathExpandControl1.Location = new Point(0, 0);
                        this.pictureBoxsplit.Size = new Size(this.Width, 1);
                        this.pictureBoxsplit.Location = new Point(0, this.PathControlHeight - 1);
                        Loading.Active = true;
                        this.Loading.Location = new Point((this.Width - this.Loading.Width) / 2, (this.Height - this.PathControlHeight - this.Loading.Height) / 2 + this.PathControlHeight);
                    }
                    if (showste == ShowUIState.ShowGetFailed)
                    {
                        Loading.Active = false;
                        this.pathExpandControl1.Visible = true;
                        this.pictureBoxsplit.Visible = true;
                        this.pictureBoxfailed.Visible = true;
                        this.companyCloudSearch1.Visible = false;
                        Loading.Visible = false;
                        this.chatListBox1.Visible = false;
                        this.panelsearchsub.Visible = false;
                        this.pictureBoxnoresult.Visible = false;
                        this.pathExpandControl1.Width = this.Width - 13 - 209;
                        this.pathExpandControl1.Location = new Point(0, 0);
                        this.pictureBoxfailed.Size = new Size(98, 110);
                        this.pictureBoxfailed.Location = new Point((this.Width - this.pictureBoxfailed.Width) / 2, (this.Height - this.PathControlHeight - this.pictureBoxfailed.Height) / 2 + this.PathControlHeight);
                    }
                    if (showste == ShowUIState.ShowNoResult)
                    {
                        Loading.Active = false;
                        this.pathExpandControl1.Visible = true;
                        this.pictureBoxsplit.Visible = true;
                        this.companyCloudSearch1.Visible = false;
                        this.pictureBoxfailed.Visible = false;
                        Loading.Visible = false;
                        this.chatListBox1.Visible = false;
                        this.panelsearchsub.Visible = false;
                        this.pictureBoxnoresult.Visible = true;
                        this.pathExpandControl1.Width = this.Width - 13 - 209;
                        this.pathExpandControl1.Location = new Point(0, 0);
                        this.pictureBoxnoresult.Size = new Size(88, 110);
                        this.pictureBoxnoresult.Location = new Point((this.Width - this.pictureBoxnoresult.Width) / 2, (this.Height - this.PathControlHeight - this.pictureBoxnoresult.Height) / 2 + this.PathControlHeight);
                    }
                    if (showste == ShowUIState.ShowFirst)
                    {
                        this.Loading.Active = false;
                        this.pathExpandControl1.Visible = true;
                        this.companyCloudSearch1.Visible = true;
                        this.pictureBoxsplit.Visible = true;
                        this.chatListBox1.Visible = false;
                        this.pictureBoxfailed.Visible = false;
                        this.pictureBoxnoresult.Visible = false;
                        this.Loading.Visible = false;
                        this.panelsearchsub.Visible = false;

                        this.pictureBoxsplit.Size = new Size(this.Width, 1);
                        this.pictureBoxsplit.Location = new Point(0, this.PathControlHeight - 1);
                        this.pathExpandControl1.Width = this.Width - 13 - 209;
                        this.pathExpandControl1.Location = new Point(0, 0);
                        this.pictureBoxsplit.Size = new Size(this.Width, 1);
                        this.pictureBoxsplit.Location = new Point(0, this.PathControlHeight - 1);
                        this.companyCloudSearch1.Size = new Size(this.Width, this.PathControlHeight);
                        this.companyCloudSearch1.Location = new Point(0, this.PathControlHeight);
                    }
                    if (showste == ShowUIState.ShowResult)
                    {
                        this.Loading.Active = false;
                        this.pathExpandControl1.Visible = true;
                        this.chatListBox1.Visible = true;
                        this.pictureBoxsplit.Visible = true;
                        this.panelsearchsub.Visible = true;
                        this.pictureBoxfailed.Visible = false;
                        this.pictureBoxnoresult.Visible = false;
                        this.Loading.Visible = false;
                        this.companyCloudSearch1.Visible = false;
                        this.pathExpandControl1.Width = this.Width - 13 - 209;
                        this.pathExpandControl1.Location = new Point(0, 0);

                        this.SearchText = "搜索" + this.lastname;
                        this.PathControlHeight = this.pathExpandControl1.GetHeight();
                        this.pictureBoxsplit.Size = new Size(this.Width, 1);
                        this.pictureBoxsplit.Location = new Point(0, this.PathControlHeight - 1);
                        imageList1.Images.Clear();
                        this.InitPanelSearch(this.SearchText, this.PathControlHeight);
                        this.chatListBox1.Size = new Size(this.Width, this.Height - PathControlHeight);
                        this.chatListBox1.Location = new Point(0, this.PathControlHeight);
                        imageList1.Images.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ShowUI:" + ex.Message);
                }
            }
        }
        /// <summary>
        /// Opens a category tile. It rebuilds the breadcrumb as root plus category, makes the
        /// category current (lastname and the shared group id), resets paging, rows and LastFlag,
        /// shows the spinner, prepares the placeholder, and starts a GetDetailInMenu task.
        /// </summary>
        private void CliakClassifyItem(object sender, CompanyCloudSearch.CloudSearchClickArgs e)
        {
            try
            {
                // Measured before the crumbs change, so InitPanelSearch below centres the panel on
                // the breadcrumb height from before the click.
                this.PathControlHeight = this.pathExpandControl1.GetHeight();
                //添加cloudserach部分
                if (this.pathExpandControl1.Items.Count > 0)
                {
                    this.pathExpandControl1.Items.Clear();
                    _ChatPanel.PathExpand.PathExpandItem path = new _ChatPanel.PathExpand.PathExpandItem("-1", this.Title, "-1");
                    this.pathExpandControl1.Items.Add(path);
                    // The category's id is passed as both the first and the third argument of the
                    // crumb.
                    path = new _ChatPanel.PathExpand.PathExpandItem(e.id, e.name, e.id);
                    this.pathExpandControl1.Items.Add(path);
                    this.lastname = e.name;
                    ProductClassifySearch.currentgroupid = e.id;
                }
                if (!this.Controls.Contains(this.panelsearchsub))
                {
                    this.Controls.Add(this.panelsearchsub);
                }
                // The provider list starts again from page 1 for the new group.
                ProductClassifySearch.CurrentPage = 1;
                this.ListItem.Clear();
                this.LastFlag = false;

                this.chatListBox1.Items.Clear();
                // ShowLoading hides the search panel. InitPanelSearch below fills in its text and
                // position while it is hidden, so it is ready when ShowResult shows it.
                ShowUI(ProductClassifySearch.ShowUIState.ShowLoading);
                this.SearchText = "搜索" + e.name;
                // Subtracts both the panel's current width and 209. With Width 600 and a 209-pixel
                // panel, the breadcrumb gets 182 pixels.
                this.pathExpandControl1.Width = this.Width - this.panelsearchsub.Width - 209;
                this.pathExpandControl1.Location = new Point(0, 0);
                this.InitPanelSearch(this.SearchText, PathControlHeight);
                // GetDetailInMenu makes QueryResult post the operator request before the
                // provider-list request.
                ProductClassifySearch.TaskData task = new ProductClassifySearch.TaskData(ProductClassifySearch.TaskType.GetDetailInMenu, false, ProductClassifySearch.currentgroupid, lastname);
                new ProductClassifySearch.QueryHandler(ProductClassifySearch.Query.QueryResult).BeginInvoke(task, new AsyncCallback(this.CallBackUpdateUI), task);

            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   CliakClassifyItem:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Handles signals from the breadcrumb. A null argument re-lays out the tiles under the
        /// breadcrumb's new height. A crumb whose DepartmentId is "-1" brings back the tiles view.
        /// Any other crumb only updates lastname.
        /// </summary>
        private void ClickPathExpandHandler(object sender, PathExpandControl.PathExpandClickEventArgs e)
        {
            try
            {
                if (pathExpandControl1.Items != null && pathExpandControl1.Items.Count > 0)
                {
                    // lastname follows the last crumb before anything else, so replies that arrive
                    // later are compared against the crumb now shown.
                    lastname = pathExpandControl1.Items[pathExpandControl1.Items.Count - 1].DepartmentName;
                }
                if (e == null)
                {
                    // The extra pixel makes room for the split line. For a breadcrumb 40 pixels
                    // high, PathControlHeight becomes 41, the line sits at y 40 and the tiles
                    // start at y 41.
                    this.PathControlHeight = this.pathExpandControl1.GetHeight() + 1;
                    if (this.Controls.Contains(this.companyCloudSearch1))
                    {
                        this.pictureBoxsplit.Size = new Size(this.Width, 1);
                        this.pictureBoxsplit.Location = new Point(0, this.PathControlHeight - 1);
                        this.companyCloudSearch1.Size = new Size(this.Width, this.Height - this.PathControlHeight);
                        this.companyCloudSearch1.Location = new Point(0, this.PathControlHeight);
                        this.Invalidate();
                    }
                }
                else
                {
                    if (e.DepartmentId == "-1")
                    {
                        // The tiles already in companyCloudSearch1 are shown again. No new menu
                        // request is made.
                        this.ShowUI(ProductClassifySearch.ShowUIState.ShowFirst);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ClickPathExpandHandler:" + ex.Message);
                }
            }
        }
        /// <summary>
        /// Resets the search box to its placeholder look. The panel becomes 209x24, 13 pixels from
        /// the right edge and centred on height: for Width 600 and height 40, it sits at (378, 8).
        /// Grey (170,170,170) text on (238,238,238), with the text box starting at x 31, after the
        /// magnifier icon at x 13.
        /// </summary>
        private void InitPanelSearch(string text, int height)
        {
            this.panelsearchsub.BackColor = Color.White;
            this.panelsearchsub.Size = new Size(209, 24);
            this.panelsearchsub.Location = new Point(this.Width - this.panelsearchsub.Width - 13, (height - this.panelsearchsub.Height) / 2);
            this.panelsearchsub.BackColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            this.textBoxsearch.BackColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            // If this text differs from the current one, TextChanged fires before the caret and
            // size changes below are applied.
            this.textBoxsearch.Text = text;
            this.textBoxsearch.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16));
            // Puts the caret at the start without selecting anything, so the placeholder is not
            // highlighted.
            this.textBoxsearch.Select(0, 0);


            this.textBoxsearch.Size = new Size(this.panelsearchsub.Width - 31, 18);
            this.textBoxsearch.Location = new Point(31, 3);
            this.pictureBoxsearch.Visible = true;
            this.pictureBoxsearch.Size = new Size(13, 14);
            this.pictureBoxsearch.Location = new Point(13, 5);


        }

        /// <summary>
        /// Set by the click that clears the placeholder, so the TextChanged caused by that clearing
        /// does not rebuild the list. The next TextChanged resets it.
        /// </summary>
        private bool Click1 = false;
        /// <summary>
        /// Clicking while the placeholder is shown empties the box, hides the magnifier, and widens
        /// the box to start at x 13: 209 - 13 = 196 pixels for the standard panel.
        /// </summary>
        private void textBoxsearch_MouseClick(object sender, MouseEventArgs e)
        {
            if ((this.textBoxsearch.Text == this.SearchText))
            {
                this.pictureBoxsearch.Visible = false;
                Click1 = true;
                this.textBoxsearch.Text = "";
                this.textBoxsearch.Size = new Size(this.panelsearchsub.Width - 13, 18);
                this.textBoxsearch.Location = new Point(13, 3);
            }

        }

        /// <summary>
        /// The designer also wires the panel's enter and leave events to this handler and the next,
        /// so the whole panel switches the cursor and the clear button's image.
        /// </summary>
        private void textBoxsearch_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.IBeam;
            if (this.qingchu != null)
            {
                this.qingchu.Image = solnotra.Properties.Resources.qing_chu_2;
            }

        }

        private void textBoxsearch_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (this.qingchu != null)
            {
                this.qingchu.Image = solnotra.Properties.Resources.qing_chu_1;
            }
        }
        /// <summary>
        /// The hand cursor on the clear button marks it as clickable. Leaving the button sets the
        /// arrow back.
        /// </summary>
        private void qingchu_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void qingchu_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }
        /// <summary>
        /// Clear-button click: puts the placeholder back, detaches and removes the button, then
        /// shows every loaded row again. Setting qingchu to null makes the next typed text create a
        /// fresh button.
        /// </summary>
        private void PictureBoxqingchu_MouseClick(object sender, MouseEventArgs e)
        {
            this.InitPanelSearch(this.SearchText, this.PathControlHeight);
            // Handlers are removed before the button leaves the panel, so the dropped PictureBox
            // keeps no references to this control.
            if (this.qingchu != null && this.panelsearchsub.Controls.IndexOf(this.qingchu) != -1)
            {
                this.qingchu.MouseClick -= new MouseEventHandler(this.PictureBoxqingchu_MouseClick);
                this.qingchu.MouseEnter -= new EventHandler(this.qingchu_MouseEnter);
                this.qingchu.MouseLeave -= new EventHandler(this.qingchu_MouseLeave);
                this.panelsearchsub.Controls.Remove(this.qingchu);
                this.qingchu = null;
            }
            // The list is cleared before the rows are appended, since the TextChanged raised by
            // InitPanelSearch has normally already rebuilt the full list through BackToRaw.
            if (CurrentState == ShowUIState.ShowResult)
            {
                this.chatListBox1.Items.Clear();
                this.chatListBox1.Init();
                for (int j = 0; j < ListItem.Count; j++)
                {
                    System.Drawing.Image followIcon = solnotra.Properties.Resources.guan_zhu_1;
                    bool notFollowed = true;
                    if (ListItem[j].isAttent == "1")
                    {
                        followIcon = solnotra.Properties.Resources.guan_zhu_4;
                        notFollowed = false;
                    }
                    bool imageFound = false;
                    System.Drawing.Image userImage = Func.GetUserImage(ListItem[j].pubActId1, Resources.qi_ye_icon, ref imageFound);

                    if (imageFound)
                    {
                        if (imageList1.Images.ContainsKey(ListItem[j].pubActId1))
                        {
                            imageList1.Images.RemoveByKey(ListItem[j].pubActId1);
                        }
                        imageList1.Images.Add(ListItem[j].pubActId1, userImage);
                        userImage = imageList1.Images[ListItem[j].pubActId1];
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(ListItem[j].avatar))
                        {
                            if (!Headavatr.ContainsKey(ListItem[j].pubActId1))
                            {
                                Headavatr.Add(ListItem[j].pubActId1, ListItem[j].avatar);
                            }
                        }
                    }

                    ChatListItem item = new ChatListItem(ListItem[j].pubActName, ListItem[j].pubActId1, userImage, followIcon, notFollowed, ListItemState.BUsinessCanAddCommunity, "", ListItem[j].pubActId1);
                    this.chatListBox1.Items.Add(item);
                }
            }

        }
        /// <summary>
        /// Shows every loaded row again, only in the result view, with the same per-row icon and
        /// image logic as CallBackUpdateUI. Avatars queued here are not downloaded until the next
        /// page's download pass in CallBackUpdateUI.
        /// </summary>
        private void BackToRaw()
        {
            if (CurrentState == ShowUIState.ShowResult)
            {
                this.chatListBox1.Items.Clear();
                this.chatListBox1.Init();
                for (int j = 0; j < ListItem.Count; j++)
                {
                    System.Drawing.Image followIcon = solnotra.Properties.Resources.guan_zhu_1;
                    bool notFollowed = true;
                    if (ListItem[j].isAttent == "1")
                    {
                        followIcon = solnotra.Properties.Resources.guan_zhu_4;
                        notFollowed = false;
                    }
                    bool imageFound = false;
                    System.Drawing.Image userImage = Func.GetUserImage(ListItem[j].pubActId1, Resources.qi_ye_icon, ref imageFound);
                    if (imageFound)
                    {
                        if (imageList1.Images.ContainsKey(ListItem[j].pubActId1))
                        {
                            imageList1.Images.RemoveByKey(ListItem[j].pubActId1);
                        }
                        imageList1.Images.Add(ListItem[j].pubActId1, userImage);
                        userImage = imageList1.Images[ListItem[j].pubActId1];
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(ListItem[j].avatar))
                        {
                            if (!Headavatr.ContainsKey(ListItem[j].pubActId1))
                            {
                                Headavatr.Add(ListItem[j].pubActId1, ListItem[j].avatar);
                            }
                        }
                    }
                    ChatListItem item = new ChatListItem(ListItem[j].pubActName, ListItem[j].pubActId1, userImage, followIcon, notFollowed, ListItemState.BUsinessCanAddCommunity, "", ListItem[j].pubActId1);
                    this.chatListBox1.Items.Add(item);
                }

            }
        }
        /// <summary>
        /// Reacts to every text change in the box. It restores the full list for an empty box or
        /// the placeholder, shows or re-places the clear button, strips the placeholder if it ends
        /// up behind typed text, and filters the loaded rows by name.
        /// </summary>
        private void textBoxsearch_TextChanged(object sender, EventArgs e)
        {
            // After textBoxsearch_MouseClick empties the box, Text is "" and Click1 is true, so
            // this block is skipped: Click1 is reset and the clear button is created even though
            // the box is empty.
            if (string.IsNullOrEmpty(this.textBoxsearch.Text) || this.textBoxsearch.Text == this.SearchText)
            {
                if (!this.Click1)
                {
                    this.BackToRaw();
                    this.Click1 = false;
                    return;
                }
            }
            this.Click1 = false;
            // First time through, the clear button is created 16x16 at x = 209 - 29 = 180, y 4,
            // and the box shrinks to 209 - 55 = 154 pixels starting at x 13.
            if (this.qingchu == null)
            {
                this.textBoxsearch.ForeColor = Color.Black;
                this.qingchu = new PictureBox();
                this.qingchu.Size = new Size(16, 16);
                this.qingchu.Image = solnotra.Properties.Resources.qing_chu_1;
                this.qingchu.Margin = new Padding(0, 0, 0, 0);
                this.panelsearchsub.Controls.Add(this.qingchu);
                this.qingchu.Location = new Point(this.panelsearchsub.Width - 29, 4);
                this.qingchu.Visible = true;
                this.qingchu.MouseClick += new MouseEventHandler(this.PictureBoxqingchu_MouseClick);
                this.qingchu.MouseEnter += new EventHandler(this.qingchu_MouseEnter);
                this.qingchu.MouseLeave += new EventHandler(this.qingchu_MouseLeave);
                this.textBoxsearch.Size = new Size(this.panelsearchsub.Width - 55, 18);
                this.textBoxsearch.Location = new Point(13, 3);
            }
            else if (!this.textBoxsearch.Text.Contains(this.SearchText) && !string.IsNullOrEmpty(this.textBoxsearch.Text))
            {
                this.textBoxsearch.ForeColor = Color.Black;
                if (this.panelsearchsub.Controls.IndexOf(this.qingchu) == -1)
                {
                    this.panelsearchsub.Controls.Add(this.qingchu);
                }
                this.qingchu.Location = new Point(this.panelsearchsub.Width - 29, 4);
                this.qingchu.Visible = true;
                this.textBoxsearch.Size = new Size(this.panelsearchsub.Width - 55, 18);
                this.textBoxsearch.Location = new Point(13, 3);
            }
            // If the placeholder ends up after typed text, the text before it is kept. For "ab"
            // followed by SearchText, the index is 2 and Text becomes "ab". The return is needed
            // because that assignment raises TextChanged again, and that second call does the
            // filtering.
            if (this.textBoxsearch.Text.Contains(this.SearchText))
            {
                int placeholderIndex = this.textBoxsearch.Text.IndexOf(this.SearchText);
                if (placeholderIndex != 0)
                {
                    this.textBoxsearch.Text = this.textBoxsearch.Text.Substring(0, placeholderIndex);
                    // The caret moves to the end of the trimmed text so typing continues where it
                    // left off.
                    this.textBoxsearch.Select(this.textBoxsearch.TextLength, 0);
                    this.textBoxsearch.ScrollToCaret();
                    return;
                }
            }
            string keyword = this.textBoxsearch.Text;
            // Filters against ListItem by substring of pubActName. Contains is ordinal and
            // case-sensitive, so "Pump" matches "Pump Co" but not "pump co". Only the box's text
            // is upper-cased before the placeholder check.
            if (!this.textBoxsearch.Text.ToUpper().Contains(SearchText) && !string.IsNullOrEmpty(this.textBoxsearch.Text) && CurrentState == ShowUIState.ShowResult)
            {
                this.chatListBox1.Items.Clear();
                this.chatListBox1.Init();
                for (int i = 0; i < this.ListItem.Count; i++)
                {
                    if (ListItem[i].pubActName.Contains(keyword))
                    {
                        System.Drawing.Image followIcon = solnotra.Properties.Resources.guan_zhu_1;
                        bool notFollowed = true;
                        if (ListItem[i].isAttent == "1")
                        {
                            followIcon = solnotra.Properties.Resources.guan_zhu_4;
                            notFollowed = false;
                        }
                        bool imageFound = false;
                        System.Drawing.Image userImage = Func.GetUserImage(ListItem[i].pubActId1, Resources.qi_ye_icon, ref imageFound);
                        if (imageFound)
                        {
                            if (imageList1.Images.ContainsKey(ListItem[i].pubActId1))
                            {
                                imageList1.Images.RemoveByKey(ListItem[i].pubActId1);
                            }
                            imageList1.Images.Add(ListItem[i].pubActId1, userImage);
                            userImage = imageList1.Images[ListItem[i].pubActId1];
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(ListItem[i].avatar))
                            {
                                if (!Headavatr.ContainsKey(ListItem[i].pubActId1))
                                {
                                    Headavatr.Add(ListItem[i].pubActId1, ListItem[i].avatar);
                                }
                            }
                        }
                        ChatListItem item = new ChatListItem(ListItem[i].pubActName, ListItem[i].pubActId1, userImage, followIcon, notFollowed, ListItemState.BUsinessCanAddCommunity, "", ListItem[i].pubActId1);
                        this.chatListBox1.Items.Add(item);
                    }
                }
            }
        }
        /// <summary>
        /// Keeps the clear button 29 pixels from the panel's right edge whenever the panel is
        /// resized.
        /// </summary>
        private void panelsearch_Resize(object sender, EventArgs e)
        {
            if (this.qingchu != null)
            {
                this.qingchu.Location = new Point(this.panelsearchsub.Width - 29, 4);
            }
        }
        /// <summary>
        /// Measures the breadcrumb plus one pixel for the split line, then fills the area below it
        /// with the tiles, using the size given to the constructor or to Init.
        /// </summary>
        private void ProductClassifySearch_Load(object sender, EventArgs e)
        {
            this.PathControlHeight = this.pathExpandControl1.GetHeight() + 1;
            this.companyCloudSearch1.Size = new Size(this.size.Width, this.size.Height - this.PathControlHeight);
            this.companyCloudSearch1.Location = new Point(0, this.PathControlHeight);
        }
        private void Construct(ref System.Drawing.Image[] img, ref string[] name)
        {
            img = new System.Drawing.Image[12];
            name = new string[12];

            img[0] = Resources.qi_ti_ya_suo__1X;
            name[0] = "气体压缩";
            img[1] = Resources.qi_ti_fen_li__1X;
            name[1] = "气体分离";
            img[2] = Resources.ye_duan_ya_ji__1X;
            name[2] = "液锻压机";
            img[3] = Resources.gong_ye_guo_lu__1X;
            name[3] = "工业锅炉";

            img[4] = Resources.shu_song_jie_xie__1X;
            name[4] = "输送机械";
            img[5] = Resources.gong_ye_beng_lei__1X;
            name[5] = "工业泵类";
            img[6] = Resources.shi_you_zhuan_cai__1X;
            name[6] = "石油钻采";
            img[7] = Resources.kuang_shan_ji_xie__1X;
            name[7] = "矿石机械";

            img[8] = Resources.feng_li_ji_xie__1X;
            name[8] = "风力机械";
            img[9] = Resources.qi_zhong_ji__1X;
            name[9] = "起重机";
            img[10] = Resources.xiang_su_ji_xie__1X;
            name[10] = "橡塑机械";
            img[11] = Resources.shui_li_ji_xie__1X;
            name[11] = "水利机械";
        }
        /// <summary>
        /// Re-places every child from Width, Height and PathControlHeight. Paint runs the same
        /// steps, so any change here must be repeated there.
        /// </summary>
        private void ProductClassifySearch_Resize(object sender, EventArgs e)
        {
            // Leaves room for the search panel and 209 more pixels, the same formula
            // CliakClassifyItem uses.
            this.pathExpandControl1.Width = this.Width - panelsearchsub.Width - 209;
            this.pathExpandControl1.Location = new Point(0, 0);
            if (this.Controls.Contains(this.companyCloudSearch1))
            {
                this.companyCloudSearch1.Size = new Size(this.Width, this.Height - PathControlHeight);
                this.companyCloudSearch1.Location = new Point(0, this.PathControlHeight);
            }
            if (this.Controls.Contains(this.panelsearchsub))
            {
                // While the placeholder is shown, the whole look is re-applied. Typed text is
                // kept, and the panel is only moved to stay right-aligned and centred on the
                // breadcrumb.
                if (this.textBoxsearch.Text == this.SearchText)
                {
                    this.InitPanelSearch(this.SearchText, this.PathControlHeight);
                }
                else
                {
                    this.panelsearchsub.Location = new Point(this.Width - this.panelsearchsub.Width - 13, (this.PathControlHeight - this.panelsearchsub.Height) / 2);
                }
            }
            // A visible spinner with a visible list means a page is loading, so the spinner stays
            // at the bottom under the shortened list. Without the list, it is centred as in the
            // loading view.
            if (this.Loading.Visible)
            {
                if (this.chatListBox1.Visible)
                {
                    this.chatListBox1.Size = new Size(this.Width, this.Height - this.PathControlHeight - LoadingSize);
                    this.chatListBox1.Location = new Point(0, this.PathControlHeight);
                    this.Loading.Location = new Point((this.Width - this.Loading.Width) / 2, this.Height - LoadingSize);
                }
                else
                {
                    this.Loading.Location = new Point((this.Width - this.Loading.Width) / 2, (this.Height - this.PathControlHeight - this.Loading.Height) / 2 + this.PathControlHeight);
                }
            }
            else
            {
                // With no spinner, the list fills the whole area below the breadcrumb.
                this.chatListBox1.Size = new Size(this.Width, this.Height - PathControlHeight);
                this.chatListBox1.Location = new Point(0, this.PathControlHeight);
            }
            if (this.Controls.Contains(this.pictureBoxfailed))
            {
                this.pictureBoxfailed.Location = new Point((this.Width - this.pictureBoxfailed.Width) / 2, (this.Height - this.PathControlHeight - this.pictureBoxfailed.Height) / 2 + this.PathControlHeight);
            }
            if (this.Controls.Contains(this.pictureBoxnoresult))
            {
                this.pictureBoxnoresult.Location = new Point((this.Width - this.pictureBoxnoresult.Width) / 2, (this.Height - this.PathControlHeight - this.pictureBoxnoresult.Height) / 2 + this.PathControlHeight);
            }
            if (this.Controls.Contains(this.pictureBoxsplit))
            {
                this.pictureBoxsplit.Size = new Size(this.Width, 1);
                this.pictureBoxsplit.Location = new Point(0, this.PathControlHeight - 1);
            }
        }

        /// <summary>
        /// Repeats the Resize layout on each paint. While the placeholder is shown, this re-runs
        /// InitPanelSearch on every repaint.
        /// </summary>
        private void ProductClassifySearch_Paint(object sender, PaintEventArgs e)
        {
            this.pathExpandControl1.Width = this.Width - panelsearchsub.Width - 209;
            this.pathExpandControl1.Location = new Point(0, 0);
            if (this.Controls.Contains(this.companyCloudSearch1))
            {
                this.companyCloudSearch1.Size = new Size(this.Width, this.Height - PathControlHeight);
                this.companyCloudSearch1.Location = new Point(0, this.PathControlHeight);
            }
            if (this.Controls.Contains(this.panelsearchsub))
            {
                if (this.textBoxsearch.Text == this.SearchText)
                {
                    this.InitPanelSearch(this.SearchText, this.PathControlHeight);
                }
                else
                {
                    this.panelsearchsub.Location = new Point(this.Width - this.panelsearchsub.Width - 13, (this.PathControlHeight - this.panelsearchsub.Height) / 2);
                }
            }
            if (this.Loading.Visible)
            {
                if (this.chatListBox1.Visible)
                {
                    this.chatListBox1.Size = new Size(this.Width, this.Height - this.PathControlHeight - LoadingSize);
                    this.chatListBox1.Location = new Point(0, this.PathControlHeight);
                    this.Loading.Location = new Point((this.Width - this.Loading.Width) / 2, this.Height - LoadingSize);
                }
                else
                {
                    this.Loading.Location = new Point((this.Width - this.Loading.Width) / 2, (this.Height - this.PathControlHeight - this.Loading.Height) / 2 + this.PathControlHeight);
                }
            }
            else
            {
                this.chatListBox1.Size = new Size(this.Width, this.Height - PathControlHeight);
                this.chatListBox1.Location = new Point(0, this.PathControlHeight);
            }
            if (this.Controls.Contains(this.pictureBoxfailed))
            {
                this.pictureBoxfailed.Location = new Point((this.Width - this.pictureBoxfailed.Width) / 2, (this.Height - this.PathControlHeight - this.pictureBoxfailed.Height) / 2 + this.PathControlHeight);
            }
            if (this.Controls.Contains(this.pictureBoxnoresult))
            {
                this.pictureBoxnoresult.Location = new Point((this.Width - this.pictureBoxnoresult.Width) / 2, (this.Height - this.PathControlHeight - this.pictureBoxnoresult.Height) / 2 + this.PathControlHeight);
            }
            if (this.Controls.Contains(this.pictureBoxsplit))
            {
                this.pictureBoxsplit.Size = new Size(this.Width, 1);
                this.pictureBoxsplit.Location = new Point(0, this.PathControlHeight - 1);
            }
        }

        /// <summary>
        /// Clears the list box's pressed-row state once the mouse leaves it.
        /// </summary>
        private void chatListBox1_MouseLeave(object sender, System.EventArgs e)
        {
            this.chatListBox1.ClearPressDown();
        }

        #region
        /// <summary>
        /// GetFirstMenu posts one menu request. GetDetailInMenu posts the operator request and then
        /// the first provider-list request. FlipSearch posts only the provider-list request for the
        /// next page.
        /// </summary>
        public enum TaskType
        {
            GetFirstMenu,
            GetDetailInMenu,
            FlipSearch
        }
        /// <summary>
        /// Carried as the async state of each query. TaskName selects the request and the callback
        /// branch, groupid goes into provider requests, and queryname is compared with lastname
        /// when the reply arrives.
        /// </summary>
        public class TaskData
        {
            public ProductClassifySearch.TaskType TaskName;
            public bool FirstLoad;
            public string groupid = "0";
            public string queryname = "";
            public TaskData(ProductClassifySearch.TaskType TaskName1, bool FirstLoad1, string groupid1, string queryname1)
            {
                this.TaskName = TaskName1;
                this.FirstLoad = FirstLoad1;
                this.groupid = groupid1;
                this.queryname = queryname1;
            }
        }
        /// <summary>
        /// Target of JSON deserialisation for menu entries. avatr returns the image field, and img
        /// is filled by CallBackUpdateUI after parsing.
        /// </summary>
        public class SearchMenu
        {
            public string id;
            public string image;
            public string name;
            public Image img;
            public string avatr
            {
                get
                {
                    return image;
                }
            }
        }
        /// <summary>
        /// Builds and posts the JSON requests on the worker thread. Each body carries memId as an
        /// integer, ppId 0 and the session token. The replies go back to CallBackUpdateUI as raw
        /// strings.
        /// </summary>
        private class Query
        {
            public static string QueryResult(ProductClassifySearch.TaskData task)
            {
                string reply;
                try
                {
                    if (task.TaskName == ProductClassifySearch.TaskType.GetFirstMenu)
                    {
                        //第一层默认修改为菜单
                        string url = Func.Search + "/webPP/api/cloud/provider/QueryChildTypeInterface";
                        // memId goes through Convert.ToInt32. A non-numeric value throws, the
                        // catch below turns it into "", and the callback shows the failure
                        // picture.
                        string postdata = JsonConvert.SerializeObject(new Dictionary<object, object> { { "memId", Convert.ToInt32(Func.PersonInfo.memId) }, { "ppId", 0 }, { "token", Func.PersonInfo.token }, { "id", currentgroupid } });

                        reply = http.HttpPost(url, postdata);
                    }
                    else
                    {
                        // Querying is set here on the worker thread and cleared in
                        // CallBackUpdateUI when the reply arrives, so while a page request is in
                        // flight ClickVScroll will not start another; a response that returns the
                        // login prompt from the first request skips CurrentPage++ and also clears
                        // the flag.
                        ProductClassifySearch.Querying = true;
                        // Only GetDetailInMenu sends the operator request. Paging goes straight to
                        // the provider list.
                        if (task.TaskName != ProductClassifySearch.TaskType.FlipSearch)
                        {

                            string url = Func.Search + "/webPP/api/cloud/provider/OperatorDataInterface";

                            string postdata = JsonConvert.SerializeObject(new Dictionary<object, object> { { "memId", Convert.ToInt32(Func.PersonInfo.memId) }, { "ppId", 0 }, { "token", Func.PersonInfo.token }, { "type", 1 }, { "group_id", task.groupid }, { "mem_id", Func.PersonInfo.token } });
                            string operatorReply = http.HttpPost(url, postdata);
                            // The operator reply is otherwise ignored. Only the login marker ends
                            // the task early, before any page is requested.
                            if (operatorReply.Contains("需要登录"))
                            {
                                return operatorReply;
                            }
                        }
                        string providerListUrl = Func.Search + "/webPP/api/cloud/provider/QueryProviderPerTypeInterface";

                        // Asks for 20 rows per page, using whatever value the shared CurrentPage
                        // holds at send time.
                        string providerListPostdata = JsonConvert.SerializeObject(new Dictionary<object, object> { { "memId", Convert.ToInt32(Func.PersonInfo.memId) }, { "ppId", 0 }, { "token", Func.PersonInfo.token }, { "type", 1 }, { "group_id", task.groupid }, { "page", ProductClassifySearch.CurrentPage }, { "pageSize", 20 } });

                        string providerListReply = http.HttpPost(providerListUrl, providerListPostdata);
                        if (!string.IsNullOrEmpty(providerListReply) && !providerListReply.Contains("需要登录"))
                        {
                            // For example, a successful page-1 reply moves CurrentPage to 2, so
                            // the next ClickVScroll asks for page 2.
                            ProductClassifySearch.CurrentPage++;
                        }
                        reply = providerListReply;
                    }
                }
                catch
                {
                    // Any exception becomes an empty reply, which the callback handles as a failed
                    // request.
                    reply = "";
                }
                return reply;
            }
        }
        /// <summary>
        /// Signature of ClickConcerd. It receives the ClickItemEventArgs that ClickItem builds from
        /// the stored SearchResult.
        /// </summary>
        public delegate void ClickEventHandler(object sender, ClickItemEventArgs e);
        /// <summary>
        /// Signature of ShowTiShiKuang. The callback passes TokenInvalid and Point(0, 0).
        /// </summary>
        public delegate void ShowTiShiEventHandler(ConstructPara.TishiKuangShowType ShowType1, Point ss);
        #endregion
        /// <summary>
        /// Views that ShowUI switches among. CurrentState keeps the last one requested.
        /// </summary>
        private enum ShowUIState
        {
            ShowNoResult,
            ShowLoading,
            ShowGetFailed,
            ShowResult,
            ShowFirst
        }
        /// <summary>
        /// Its BeginInvoke and EndInvoke run QueryResult asynchronously. CallBackUpdateUI gets the
        /// delegate back through AsyncResult.AsyncDelegate.
        /// </summary>
        private delegate string QueryHandler(ProductClassifySearch.TaskData task);
    }
}
