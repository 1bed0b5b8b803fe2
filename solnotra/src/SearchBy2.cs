/*
 * Shows a paged list of search results under two linked filter drop-downs, a first-level box and a
 * second-level box, and loads both the drop-down items and the results over HTTP on a background
 * worker thread. The constructor, Init, HanleSelectItem and ClickVScroll make no HTTP calls; they
 * add TaskData items to TaskQueue under the static lock obj. UpdateChatList runs on the "searchby"
 * thread: it collapses the queue with TaskQueueUpdate, runs the task at the head, and then removes
 * it only if it is still the head. Searchtype (1 to 4) picks the endpoints and query strings built
 * by GetFirstList, GetSecondryList and GetPara, and TaskCout numbers each search so that only the
 * newest reply is displayed. One of Loading, pic or chatListBox fills the area below the 36-pixel
 * header, and the worker swaps them through Invoke.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _CUSTOM_CONTROLS;
using System.Threading;
using System.Net;
using System.IO;
using solnotra.CustomControl;
using _ChatListBox = _CUSTOM_CONTROLS._ChatListBox;

namespace solnotra
{
    public partial class SearchBy2 : UserControl
    {
        /// <summary>
        /// The signature matches the list's click arguments; ClickConcerd uses it to pass a row
        /// button click to the host, rebuilt with the row's full SearchResult data.
        /// </summary>
        public delegate void ClickEventHandler(object sender, _CUSTOM_CONTROLS._ChatListBox.ClickItemEventArgs e);

        /// <summary>
        /// Raised with TokenInvalid and the point (0, 0) whenever a reply contains ErrorInfo, so
        /// the host can show its prompt.
        /// </summary>
        public delegate void ShowTiShiEventHandler(ConstructPara.TishiKuangShowType ShowType1, Point ss);

        /// <summary>
        /// The kinds of work the worker thread handles. GetFirstList and GetSecondryList fill the
        /// drop-downs. FirstLoad, NewSearch and FlipSearch all go through GetPara and the results
        /// request; they differ in the query GetPara builds and in how an empty page is handled.
        /// </summary>
        public enum TaskType
        {
            /// <summary>
            /// Fills searchComBox2 through GetSecondryList, using selectfirstname at the time the
            /// task runs.
            /// </summary>
            GetSecondryList,
            GetFirstList,
            NewSearch,
            /// <summary>
            /// The next page of the current search, queued by ClickVScroll. An empty reply sets
            /// LastFlag instead of showing the no-result picture.
            /// </summary>
            FlipSearch,
            /// <summary>
            /// The unfiltered first page queued by the constructor and by Init. GetPara always asks
            /// for page=1 for it, whatever currentpage holds.
            /// </summary>
            FirstLoad
        }

        /// <summary>
        /// One queued unit of work. UpdateChatList compares TaskID with TaskCout for result
        /// searches only, so list fetches may carry 0 or the current count without effect.
        /// </summary>
        public class TaskData
        {
            public int TaskID = 0;

            public TaskType TaskName = TaskType.GetFirstList;

            /// <summary>
            /// Passed to GetFirstList and GetSecondryList as their reconnect argument; every task
            /// created in this class sets it to true.
            /// </summary>
            public bool FirstLoad = false;

            public TaskData(int TaskID1, TaskType TaskName1, bool FirstLoad1)
            {
                TaskID = TaskID1;
                TaskName = TaskName1;
                FirstLoad = FirstLoad1;
            }
        }

        /// <summary>
        /// Static, so every SearchBy2 instance shares this one lock. It guards TaskQueue between
        /// the UI thread, which enqueues, and the worker, which collapses and dequeues.
        /// </summary>
        private readonly static object obj = new object();

        /// <summary>
        /// First-level entries from the last GetFirstList reply. GetPara and GetSecondryList turn
        /// selectfirstname into its code by an exact name match against this list.
        /// </summary>
        private List<SearchData.FirstAreaOrIndustry> Firstitem = new List<SearchData.FirstAreaOrIndustry>();

        /// <summary>
        /// Second-level entries for the current first-level choice, replaced by each
        /// GetSecondryList. GetPara looks up selectsecondname here.
        /// </summary>
        private List<SearchData.SecondAreaOrIndustry> SecondItem = new List<SearchData.SecondAreaOrIndustry>();

        /// <summary>
        /// Pending tasks. The worker runs only the head task and leaves it in the queue while it
        /// runs, so ClickVScroll's Count == 0 test also means that nothing is in flight.
        /// </summary>
        private Queue<SearchBy2.TaskData> TaskQueue = null;

        /// <summary>
        /// A reply containing this substring is treated as a login rejection: it raises the
        /// TokenInvalid prompt and is not parsed.
        /// </summary>
        private string ErrorInfo = "需要登录";

        /// <summary>
        /// Parser that turns reply strings into first-level, second-level and result lists.
        /// </summary>
        private SearchData Ssearch = new SearchData();

        /// <summary>
        /// Results page number, starting at 1. It is reset to 1 by the constructor, by Init and by
        /// any combo box event. ClickVScroll increments it after queuing a FlipSearch, and GetPara
        /// reads it when the worker runs the task.
        /// </summary>
        private int currentpage = 1;

        /// <summary>
        /// Side in pixels of the small spinner shown under the list while another page loads;
        /// SearchByArea_Paint and ClickVScroll reserve this many pixels at the bottom.
        /// </summary>
        private int LoadingSize = 25;

        /// <summary>
        /// Spinner shown either centred (full-area loading) or below the list (page loading),
        /// depending on whether chatListBox is also attached.
        /// </summary>
        private LoadingCircle Loading = null;

        /// <summary>
        /// The status picture (load failure, no result or network error) shown in the list area;
        /// each Show* method removes the previous one before adding its own.
        /// </summary>
        private PictureBox pic = null;

        /// <summary>
        /// Result rows. It is detached from Controls while rows are added and reattached by
        /// UpDateQueryResult.
        /// </summary>
        private ChatListBox chatListBox = null;

        /// <summary>
        /// Current first-level choice. GetPara treats any value containing "全部" as having no
        /// first-level filter.
        /// </summary>
        private string selectfirstname = "全部";

        /// <summary>
        /// Current second-level choice. While it still contains "二级", GetPara leaves out the
        /// second-level filter for Searchtype 1, 2 and 4; Searchtype 3 tests for "全部" instead.
        /// </summary>
        private string selectsecondname = "二级";

        /// <summary>
        /// The second-level title given to the constructor or Init. It is copied back into
        /// selectsecondname when a new first-level item is picked, which drops the second-level
        /// filter.
        /// </summary>
        private string InitSecondname = "二级";

        /// <summary>
        /// Set when a FlipSearch comes back empty; while it is true, ClickVScroll queues no more
        /// pages.
        /// </summary>
        private bool LastFlag = false;

        /// <summary>
        /// The thread running UpdateChatList. It is started once, in the constructor, and Init
        /// reuses it.
        /// </summary>
        private Thread newThread = null;

        /// <summary>
        /// Selects endpoints and queries: 1 uses the area lists, 2 the industry lists, 4 the
        /// product lists (FindProdType), and 3 uses industry for the first box and area for the
        /// second.
        /// </summary>
        private int Searchtype = 1;

        /// <summary>
        /// Loop condition for UpdateChatList; only ResourceDispose clears it.
        /// </summary>
        private bool ThreadEnabled = true;

        private DateTime LastShowLoadingTime = DateTime.Now;

        /// <summary>
        /// Every SearchResult added since the last Init, across pages and selections; ClickItem
        /// looks rows up here by pubActId.
        /// </summary>
        private List<SearchData.SearchResult> ListItem = new List<SearchData.SearchResult>();

        private bool test = true;

        /// <summary>
        /// The most recent HttpWebRequest. Each fetch overwrites it, so Init and ResourceDispose
        /// can abort whichever request is current.
        /// </summary>
        private HttpWebRequest request = null;

        private int testcout = 0;

        private bool Exit = false;

        /// <summary>
        /// Number of the latest search. The constructor, Init, an item choice and a page flip each
        /// increment it, and UpdateChatList drops a results reply whose TaskID no longer matches.
        /// Example: the user picks item A (count 3), then item B (count 4) before A's reply
        /// arrives; A's task has TaskID 3, not 4, so its rows are discarded.
        /// </summary>
        private int TaskCout = 0;

        /// <summary>
        /// Raised from ClickItem for funzhu and GetConcern clicks, but only when a handler is
        /// attached.
        /// </summary>
        public event SearchBy2.ClickEventHandler ClickConcerd;

        public event SearchBy2.ShowTiShiEventHandler ShowTiShiKuang;

        private bool HaveGetSecondryList = false;

        /// <summary>
        /// Sets up the result list, the spinner and both combo boxes, and seeds the queue with
        /// FirstLoad (unfiltered page 1) followed by GetFirstList (first drop-down items). Results
        /// and categories therefore load without any user action.
        /// </summary>
        public SearchBy2(string MainName, string SubName, string AddNanme11, string AddName22, int searchtype1)
        {
            this.InitializeComponent();
            Searchtype = searchtype1;
            chatListBox = new ChatListBox();
            chatListBox.BackColor = Color.White;
            // Each colour is built from two-digit hex channel strings; for example "f1", "fb",
            // "fd" on the next line give RGB (241, 251, 253).
            chatListBox.ItemColor = Color.FromArgb(Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16));
            chatListBox.ItemMouseOnColor = Color.FromArgb(Convert.ToInt32("f1", 16), Convert.ToInt32("fb", 16), Convert.ToInt32("fd", 16));
            chatListBox.ItemSelectColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f9", 16));
            chatListBox.ItemMouseDownColor = Color.FromArgb(Convert.ToInt32("d6", 16), Convert.ToInt32("e0", 16), Convert.ToInt32("e1", 16));
            chatListBox.ScrollSliderDefaultColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            chatListBox.ScrollSliderInColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16));
            chatListBox.ScrollSliderDownColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
            // Images the list draws for its per-row button states.
            chatListBox.HaveConcerd = Properties.Resources.guan_zhu_4;
            chatListBox.Guanzhu1 = Properties.Resources.guan_zhu_1;
            chatListBox.GuanZhu2 = Properties.Resources.guan_zhu_2;
            chatListBox.GuanZhu3 = Properties.Resources.guan_zhu_3;
            // ClickImage sends row button clicks to ClickItem, and ClickVScroll is the paging
            // trigger that queues the next page.
            chatListBox.ClickImage += new ChatListBox.ClickEventHandler(this.ClickItem);
            chatListBox.ClickVScroll += new ChatListBox.ClickVScrollHandler(this.ClickVScroll);
            Loading = new LoadingCircle();
            // The spinner starts at LoadingSize (25 px). ShaowLoading later enlarges it to 96 px
            // for the centred full-area state.
            Loading.Size = new Size(LoadingSize, LoadingSize);
            Loading.StylePreset = LoadingCircle.StylePresets.IE7;
            Loading.OuterCircleRadius = 10;
            Loading.NumberSpoke = 10;
            Loading.InnerCircleRadius = 8;
            // The queue has to exist before the thread starts, because UpdateChatList reads it
            // straight away.
            TaskQueue = new Queue<SearchBy2.TaskData>();
            Loading.Active = true;
            this.Controls.Add(Loading);
            LastShowLoadingTime = DateTime.Now;
            ThreadEnabled = true;
            // TaskCout becomes 1 for the first load. The GetFirstList task gets ID 0, since list
            // fetches are never compared with TaskCout.
            TaskCout++;
            SearchBy2.TaskData t1 = new SearchBy2.TaskData(TaskCout, TaskType.FirstLoad, true);
            TaskQueue.Enqueue(t1);
            t1 = new SearchBy2.TaskData(0, TaskType.GetFirstList, true);
            TaskQueue.Enqueue(t1);
            // A foreground thread by default, so it keeps running until ResourceDispose clears
            // ThreadEnabled or aborts it.
            newThread = new Thread(new ThreadStart(this.UpdateChatList));
            newThread.Name = "searchby";
            newThread.Start();
            // searchComBox1 shows its loading state until GetFirstList reports AddItem or
            // AddFailureGet.
            searchComBox1.ShowStatus1 = SearchPanel.ShowStatus.AddLoading;
            // Both boxes report to the same handler; HanleSelectItem tells them apart by
            // e.panelname.
            searchComBox1.SelectItem += new SearchComBox.ClickEventHandler(this.HanleSelectItem);
            searchComBox2.SelectItem += new SearchComBox.ClickEventHandler(this.HanleSelectItem);
            searchComBox1.MainTitle = MainName;
            searchComBox2.MainTitle = SubName;
            // The titles double as the initial selections, and GetPara tests them for "全部" and
            // "二级".
            selectfirstname = MainName;
            selectsecondname = SubName;
            InitSecondname = SubName;
            searchComBox1.IsSecondMenu = false;
            searchComBox2.IsSecondMenu = true;
            searchComBox2.FirstSelectItem = "全部";
            LastFlag = false;
            currentpage = 1;
        }

        /// <summary>
        /// Resets the control for a new search mode while keeping the same worker thread. It clears
        /// the cached lists, rows and paging state, aborts the current request, puts the spinner
        /// back in the centre, and replaces the queue with the same FirstLoad plus GetFirstList
        /// seed the constructor uses.
        /// </summary>
        public void Init(string MainName, string SubName, string AddNanme11, string AddName22, int searchtype1)
        {
            testcout = 0;
            LastFlag = false;
            currentpage = 1;
            Searchtype = searchtype1;
            Firstitem.Clear();
            SecondItem.Clear();
            ListItem.Clear();
            // Clears both combo boxes so the coming GetFirstList fills searchComBox1 from empty.
            searchComBox1.Init();
            searchComBox2.Init();
            searchComBox1.MainTitle = MainName;
            searchComBox2.MainTitle = SubName;
            selectfirstname = MainName;
            selectsecondname = SubName;
            InitSecondname = SubName;
            chatListBox.Items.Clear();
            chatListBox.Init();
            searchComBox1.IsSecondMenu = false;
            searchComBox2.IsSecondMenu = true;
            searchComBox2.FirstSelectItem = "全部";
            // request is null until the first fetch. Any exception from Abort, including a
            // NullReferenceException in that case, is only logged.
            try
            {
                request.Abort();

            }
            catch (Exception esl)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SearchBy2Init:" + esl.Message);
                }
            }
            // Remove detaches the list without disposing it, so its handlers stay wired for reuse.
            if (this.Controls.Contains(chatListBox))
            {
                this.Controls.Remove(chatListBox);
                chatListBox.Items.Clear();
            }
            if (this.Controls.Contains(pic))
            {
                this.Controls.Remove(pic);
            }
            if (!this.Controls.Contains(this.Loading))
            {
                this.Controls.Remove(this.Loading);
            }
            this.Controls.Add(Loading);
            LastShowLoadingTime = DateTime.Now;
            // Centres the spinner, subtracting 37 for the 36-pixel combo row and the 1-pixel line.
            // Example: a 600x542 control with a 25-pixel spinner gives ((600-25)/2, (542-25-37)/2)
            // = (287, 240).
            Loading.Location = new Point((this.Width - Loading.Width) / 2, (this.Height - Loading.Height-37) / 2);
            Loading.Active = true;
            // The clear and the re-seeding are separate locked steps. The worker may still be
            // running a task it peeked before the clear; its closing "dequeue only if still head"
            // check keeps it from removing the new FirstLoad, and the TaskCout increment below
            // makes its reply stale.
            lock (obj) TaskQueue.Clear();
            // While Enabled is false the worker clears the queue rather than running tasks, so the
            // control has to be enabled before re-seeding.
            this.Enabled = true;
            TaskCout++;
            SearchBy2.TaskData t1 = new SearchBy2.TaskData(TaskCout, TaskType.FirstLoad, true);
            lock (obj) TaskQueue.Enqueue(t1);
            t1 = new SearchBy2.TaskData(0, TaskType.GetFirstList, true);
            lock (obj) TaskQueue.Enqueue(t1);
            searchComBox1.IsSecondMenu = false;
            searchComBox2.IsSecondMenu = true;
        }

        /// <summary>
        /// Turns combo box events into queued work. Mouse queues a fetch of that box's items;
        /// ItemClick stores the choice, starts a new numbered search and shows the centred spinner;
        /// reloadloading retries the item fetch. Only ItemClick increments TaskCout, so an item
        /// fetch never makes a pending search stale.
        /// </summary>
        public void HanleSelectItem(object sender, _ChatPanel.PhoneCombox.PhoneCombox.SelectItemEventArgs e)
        {
            // Every event from either box restarts paging at page 1, including a plain item fetch.
            currentpage = 1;
            if (e.panelname == searchComBox1.Name)
            {
                if (e.ClickType == _ChatPanel.PhoneCombox.PhoneCombox.ClickType.Mouse)
                {

                    // TaskQueueUpdate keeps only the newest waiting GetFirstList, so repeated
                    // clicks while one waits still cause a single fetch.
                    SearchBy2.TaskData t = new SearchBy2.TaskData(TaskCout, TaskType.GetFirstList, true);
                    lock (obj) TaskQueue.Enqueue(t);

                }
                if (e.ClickType == _ChatPanel.PhoneCombox.PhoneCombox.ClickType.ItemClick)
                {
                    // Resets the second box for the new first-level item; GetSecondryList later
                    // uses selectfirstname, which is set on the following lines.
                    searchComBox2.Init();
                    searchComBox2.FirstSelectItem = e.CountryName;
                    selectfirstname = e.CountryName;
                    // A new filter can have more pages again, so the end-of-results flag is
                    // cleared.
                    LastFlag = false;
                    TaskCout++;
                    SearchBy2.TaskData t1 = new SearchBy2.TaskData(TaskCout, TaskType.NewSearch, true);
                    lock (obj) TaskQueue.Enqueue(t1);
                    // Runs on the UI thread here, so ShaowLoading takes its direct branch.
                    ShaowLoading();
                    chatListBox.Items.Clear();
                    // Restores the initial second-level title, so GetPara's second-level test
                    // matches its "no second filter" case for this search.
                    selectsecondname = InitSecondname;
                }
                if(e.ClickType==_ChatPanel.PhoneCombox.PhoneCombox.ClickType.reloadloading)
                {
                    searchComBox1.ReloadLoading();
                    SearchBy2.TaskData t = new SearchBy2.TaskData(TaskCout, TaskType.GetFirstList, true);
                    lock (obj) TaskQueue.Enqueue(t);
                }
            }
            // Events from searchComBox2 mirror those of searchComBox1, but the item fetch goes
            // through GetSecondryList.
            if (e.panelname == searchComBox2.Name)
            {
                if (e.ClickType == _ChatPanel.PhoneCombox.PhoneCombox.ClickType.Mouse)
                {
                    SearchBy2.TaskData t = new SearchBy2.TaskData(TaskCout, TaskType.GetSecondryList, true);
                    lock (obj) TaskQueue.Enqueue(t);

                }
                // Only the second-level choice changes; selectfirstname is kept, so GetPara
                // combines both codes.
                if (e.ClickType == _ChatPanel.PhoneCombox.PhoneCombox.ClickType.ItemClick)
                {
                    selectsecondname = e.CountryName;
                    LastFlag = false;
                    TaskCout++;
                    SearchBy2.TaskData t1 = new SearchBy2.TaskData(TaskCout, TaskType.NewSearch, true);
                    lock (obj) TaskQueue.Enqueue(t1);
                    ShaowLoading();
                    chatListBox.Items.Clear();

                }
                // searchComBox2 reported ClickError, so a small tip form is shown near this
                // control's lower-left corner. Parent, Parent.Parent and Parent.Parent.Parent must
                // all be non-null.
                if (e.ClickType == _ChatPanel.PhoneCombox.PhoneCombox.ClickType.ClickError)
                {
                    Point t23 = new Point(30, this.Height-60);
                    TiShikuag t = new TiShikuag();
                    t.StartPosition = FormStartPosition.Manual;
                    t.Size = new Size(186,34);
                    t.SetTitle("请先选择一级分类");
                    string name1 = this.Parent.Parent.Name;
                    string name2 = this.Parent.Parent.Parent.Name;
                    // Screen X is the outer ancestor's Left, plus the grandparent's X, plus the
                    // parent's X, plus 31; Y is the ancestor's Top, plus the grandparent's Y, plus
                    // this Height, minus 60. Example: ancestor at (100, 50), grandparent at (10,
                    // 20), parent at (5, 0), Height 542 gives (146, 552).
                    t.Location = new Point(this.Parent.Parent.Parent.Left + this.Parent.Parent.Location.X+this.Parent.Location.X+1+30, this.Parent.Parent.Parent.Top+this.Parent.Parent.Location.Y+this.Height-60);
                    t.Show();
                }
                if(e.ClickType==_ChatPanel.PhoneCombox.PhoneCombox.ClickType.reloadloading)
                {
                    // Puts the box back into its loading state and queues the fetch again, with
                    // the same TaskCout, so no pending search is made stale.
                    searchComBox2.ReloadLoading();
                    SearchBy2.TaskData t = new SearchBy2.TaskData(TaskCout, TaskType.GetSecondryList, true);
                    lock (obj) TaskQueue.Enqueue(t);
                }

            }
        }

        /// <summary>
        /// Collapses the queue; the worker calls it under obj. GetFirstList and GetSecondryList
        /// each keep only their latest task, and every other kind shares one slot where the latest
        /// wins. Example: [FirstLoad#1, GetFirstList#0, NewSearch#2] becomes NewSearch#2 and
        /// GetFirstList#0, and FirstLoad#1 is dropped.
        /// </summary>
        private void TaskQueueUpdate()
        {
            try
            {
                SearchBy2.TaskData tt = null;
                Dictionary<SearchBy2.TaskType, SearchBy2.TaskData> QueueUpdate1 = new Dictionary<SearchBy2.TaskType, SearchBy2.TaskData>();
                // Drains TaskQueue completely; whatever survives is put back by the loop at the
                // end.
                while (TaskQueue.Count > 0)
                {
                    tt = TaskQueue.Dequeue();
                    if (tt.TaskName == SearchBy2.TaskType.GetFirstList)
                    {
                        if (QueueUpdate1.ContainsKey(SearchBy2.TaskType.GetFirstList))
                        {
                            QueueUpdate1[SearchBy2.TaskType.GetFirstList] = tt;
                        }
                        else
                        {
                            QueueUpdate1.Add(SearchBy2.TaskType.GetFirstList, tt);
                        }
                        continue;
                    }
                    if (tt.TaskName == SearchBy2.TaskType.GetSecondryList)
                    {
                        if (QueueUpdate1.ContainsKey(SearchBy2.TaskType.GetSecondryList))
                        {
                            QueueUpdate1[SearchBy2.TaskType.GetSecondryList] = tt;
                        }
                        else
                        {
                            QueueUpdate1.Add(SearchBy2.TaskType.GetSecondryList, tt);
                        }
                        continue;
                    }
                    // Only the NewSearch key is ever added for these kinds, so the test reduces to
                    // whether that key already exists: overwrite if it does, add if not. The task
                    // keeps its own TaskName, so a FlipSearch stored under this key still runs as
                    // a page flip.
                    if (!(!QueueUpdate1.ContainsKey(SearchBy2.TaskType.NewSearch) && !QueueUpdate1.ContainsKey(SearchBy2.TaskType.FirstLoad)) || QueueUpdate1.ContainsKey(SearchBy2.TaskType.FlipSearch))
                    {
                        QueueUpdate1[SearchBy2.TaskType.NewSearch] = tt;
                    }
                    else
                    {
                        QueueUpdate1.Add(SearchBy2.TaskType.NewSearch, tt);
                    }
                    continue;
                }
                // Survivors go back in the dictionary's enumeration order, at most three tasks:
                // one first-list fetch, one second-list fetch and one search.
                foreach (TaskType TT in QueueUpdate1.Keys)
                {
                    TaskQueue.Enqueue(QueueUpdate1[TT]);
                }
            }
            catch (Exception eerr)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   TaskQueueUpdate:" + eerr.Message);
                }
            }
        }

        /// <summary>
        /// Body of the worker thread. When idle it polls every 500 ms; otherwise it collapses the
        /// queue, peeks the head and runs it, then removes it only if it is still the head. List
        /// tasks call GetFirstList or GetSecondryList. Search tasks build a query with GetPara,
        /// fetch, and, if the task is still the newest search, add the rows to ListItem and
        /// chatListBox. Exceptions are logged and the loop carries on.
        /// </summary>
        private void UpdateChatList()
        {
            while (ThreadEnabled)
            {
                try
                {
                    if (TaskQueue.Count == 0)
                    {

                        // A task enqueued while this thread sleeps is picked up at most 500 ms
                        // later.
                        Thread.Sleep(500);
                        continue;
                    }
                    // The lock stops UI enqueues from landing between the drain and the refill.
                    lock (obj) this.TaskQueueUpdate();
                    if (TaskQueue.Count > 0)
                    {

                        int countx = TaskQueue.Count;
                        SearchBy2.TaskData t = null;
                        try
                        {
                            // Peek leaves the task in the queue while it runs; ClickVScroll relies
                            // on this to see that work is in flight.
                            t = TaskQueue.Peek();
                        }
                        catch
                        {
                            continue;
                        }
                        if (t.TaskName == SearchBy2.TaskType.GetFirstList)
                        {
                            // A disabled control drops all pending work; Init sets Enabled back to
                            // true before re-seeding.
                            if (!this.Enabled)
                            {
                                Exit = true;
                                if (TaskQueue.Count > 0)
                                {
                                    TaskQueue.Clear();
                                }
                                continue;
                            }
                            // Runs synchronously on this thread; the task stays at the head until
                            // it returns.
                            GetFirstList(t.FirstLoad);
                            // Compared by reference. If Init cleared and re-seeded the queue
                            // during the fetch, the head is now a new task and stays queued.
                            lock (obj) if (TaskQueue.Count > 0 && TaskQueue.Peek() == t)
                            {
                                TaskQueue.Dequeue();
                            }
                            continue;
                        }
                        if (t.TaskName == SearchBy2.TaskType.GetSecondryList)
                        {
                            if (!this.Enabled)
                            {
                                Exit = true;
                                if (TaskQueue.Count > 0)
                                {
                                    TaskQueue.Clear();
                                }
                                continue;
                            }
                            GetSecondryList(t.FirstLoad);
                            lock (obj) if (TaskQueue.Count > 0 && TaskQueue.Peek() == t)
                            {
                                TaskQueue.Dequeue();
                            }
                            continue;
                        }
                        else
                        {
                            // FirstLoad, NewSearch and FlipSearch all reach this branch.
                            string Maingetstr = "";
                            string Subgetstr = "";
                            // Subgetstr comes back null when none of GetPara's cases matched the
                            // current Searchtype and selections, or when a lookup there threw.
                            GetPara(ref Maingetstr,ref Subgetstr, t);
                            // With no query, the failure picture is shown and the task is dropped
                            // rather than retried.
                            if (string.IsNullOrEmpty(Subgetstr))
                            {
                                ShowGetListFaile();
                                if (Func.LogErrorWrite)
                                {
                                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateChatList:构造查询语句为空");
                                }
                                lock (obj) if (TaskQueue.Count > 0 && TaskQueue.Peek() == t)
                                {
                                    TaskQueue.Dequeue();
                                }
                                continue;
                            }
                            if (!this.Enabled)
                            {
                                Exit = true;
                                if (TaskQueue.Count > 0)
                                {
                                    TaskQueue.Clear();
                                }
                                continue;
                            }
                            // The query is appended after "?" unless it is empty. The request is
                            // kept in the field so Init and ResourceDispose can abort it.
                            request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(Maingetstr + (Subgetstr == "" ? "" : "?") + Subgetstr);

                            string strRet = http.HttpGet(Maingetstr, Subgetstr, request);
                            // A null or empty reply counts as a failed fetch: the failure picture
                            // is shown and the task is dropped.
                            if (string.IsNullOrEmpty(strRet))
                            {
                                ShowGetListFaile();
                                lock (obj) if (TaskQueue.Count > 0 && TaskQueue.Peek() == t)
                                {
                                    TaskQueue.Dequeue();
                                }
                                continue;
                            }
                            // Login rejection: the failure picture is shown, the host is told
                            // through ShowTiShiKuang, and the reply is not parsed.
                            if (strRet.Contains(ErrorInfo))
                            {
                                ShowGetListFaile();
                                if (ShowTiShiKuang != null)
                                {
                                    ShowTiShiKuang(ConstructPara.TishiKuangShowType.TokenInvalid, new Point(0, 0));
                                }
                                lock (obj) if (TaskQueue.Count > 0 && TaskQueue.Peek() == t)
                                {
                                    TaskQueue.Dequeue();
                                }
                            }
                            else
                            {
                                // Only the newest search's reply is shown; a stale one falls
                                // through to the dequeue below without touching the UI.
                                if (t.TaskID == this.TaskCout)
                                {
                                    List<SearchData.SearchResult> List1 = new List<SearchData.SearchResult>();
                                    List1 = new List<SearchData.SearchResult>();
                                    // InitSearchResult parses the reply and replaces the earlier
                                    // List1 allocations.
                                    List1 = Ssearch.InitSearchResult(strRet);
                                    if (List1.Count > 0)
                                    {
                                        // Adds the page to ListItem so ClickItem can find these
                                        // rows later.
                                        PictureResolution(List1);
                                        // Disabling the control during the fetch cancels display
                                        // as well; the rows are already in ListItem but never
                                        // reach chatListBox.
                                        if (!this.Enabled)
                                        {

                                            Exit = true;

                                            if (TaskQueue.Count > 0)
                                            {
                                                TaskQueue.Clear();

                                            }
                                            continue;
                                        }
                                        // The list is detached while rows are added, then
                                        // UpDateQueryResult reattaches and sizes it.
                                        if (this.InvokeRequired)
                                        {
                                            this.Invoke(new EventHandler(delegate
                                            {
                                                if (this.Controls.Contains(chatListBox))
                                                {
                                                    this.Controls.Remove(chatListBox);
                                                }
                                            }));
                                        }
                                        else
                                        {
                                            if (this.Controls.Contains(chatListBox))
                                            {
                                                this.Controls.Remove(chatListBox);
                                            }
                                        }
                                        for (int i = 0; i < List1.Count; i++)
                                        {
                                            // isAttent equal to "1" switches the row to guan_zhu_4
                                            // with vis false; any other value keeps guan_zhu_1
                                            // with vis true.
                                            Image ima = Properties.Resources.guan_zhu_1;
                                            bool vis = true;
                                            if (List1[i].isAttent == "1")
                                            {
                                                ima = Properties.Resources.guan_zhu_4;
                                                vis = false;
                                            }
                                            // pubActId is the key ClickItem uses to find this
                                            // row's full data in ListItem.
                                            _CUSTOM_CONTROLS._ChatListBox.ChatListItem ms = new _ChatListBox.ChatListItem(List1[i].pubActName, List1[i].pubActId, List1[i].img, ima, vis, _ChatListBox.ListItemState.Common, "", List1[i].pubActId);
                                            chatListBox.Items.Add(ms);

                                        }
                                        bool focus = false;
                                        if (t.TaskName == SearchBy2.TaskType.FlipSearch)
                                        {
                                            focus = true;
                                        }
                                        UpDateQueryResult(focus);
                                    }
                                    else
                                    {
                                        // An empty first page of a search swaps the list for the
                                        // no-result picture.
                                        if (!(t.TaskName == SearchBy2.TaskType.FlipSearch))
                                        {
                                            ShowNoResult();
                                        }
                                        else
                                        {
                                            // An empty page only ends paging. LastFlag stops
                                            // ClickVScroll from asking for more, and the rows
                                            // already shown stay. LastFlag is cleared in the
                                            // constructor, in Init and on a new choice.
                                            LastFlag = true;
                                        }
                                    }

                                }
                            }
                        }
                        // Final removal for every path that falls through, matched by reference as
                        // above.
                        lock (obj)
                        {
                            if (TaskQueue.Count > 0 && TaskQueue.Peek() == t)
                            {
                                TaskQueue.Dequeue();
                            }
                        }
                    }
                    // Checked after every pass, so disabling the control between tasks also
                    // empties the queue.
                    if (!this.Enabled)
                    {
                        TaskQueue.Clear();
                        Exit = true;
                    }
                }
                catch (Exception aq)
                {
                    if (Func.LogErrorWrite)
                    {
                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateChatList:" + aq.Message);
                    }
                }
            }
            // Reached only after ThreadEnabled has been cleared.
            Exit = true;
            TaskQueue.Clear();
        }

        /// <summary>
        /// Turns row button clicks into ClickConcerd events; only funzhu and GetConcern are
        /// handled. Both find the full SearchResult in ListItem by pubActId and repack it. funzhu
        /// always sends "1" in the isAttent position, while GetConcern sends the stored value.
        /// Other click types are ignored.
        /// </summary>
        private void ClickItem(object sender, _ChatListBox.ClickItemEventArgs e)
        {
            {
                switch (e.Type)
                {
                    case _ChatListBox.ClickType.Click:
                        break;
                    case _ChatListBox.ClickType.DoubleClick:
                        break;
                    case _ChatListBox.ClickType.funzhu:
                        {
                            if (ClickConcerd != null)
                            {
                                // The row must be present in ListItem; FirstOrDefault returns null
                                // otherwise, and reading t.img on the next line would throw.
                                SearchData.SearchResult t = ListItem.Where(item => item.pubActId == e.EnterInfo.pubActId).FirstOrDefault();
                                _ChatListBox.ClickItemEventArgs e1 = new _ChatListBox.ClickItemEventArgs(t.img, t.detailedAddr, t.intro, "1", t.pubActId, t.pubActName, t.telephone, t.verified, _ChatListBox.ClickType.funzhu, t.addr, _ChatListBox.ListItemState.click,t.url);
                                ClickConcerd(sender, e1);
                            }
                        }
                        break;
                    case _ChatListBox.ClickType.MouseDown:
                        break;
                    case _ChatListBox.ClickType.RightBottonClick:
                        break;
                    case _ChatListBox.ClickType.CencleOrAccess:
                        break;
                    case _ChatListBox.ClickType.GetConcern:
                        {
                            if (ClickConcerd != null)
                            {
                                SearchData.SearchResult t = ListItem.Where(item => item.pubActId == e.EnterInfo.pubActId).FirstOrDefault();
                                _ChatListBox.ClickItemEventArgs e1 = new _ChatListBox.ClickItemEventArgs(t.img, t.detailedAddr, t.intro, t.isAttent,t.pubActId, t.pubActName, t.telephone,t.verified, _ChatListBox.ClickType.GetConcern, t.addr, _ChatListBox.ListItemState.click,t.url);
                                ClickConcerd(sender, e1);
                            }

                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Fetches the first-level items for Searchtype and fills searchComBox1. Types 1, 2 and 3
        /// call FindAllCityIndustry with pCode area (1) or industry (2 and 3); type 4 calls
        /// FindProdType with only the token. An empty reply marks the box AddFailureGet, and a
        /// login rejection raises ShowTiShiKuang but leaves the box state unchanged.
        /// </summary>
        private void GetFirstList(bool reconnect)
        {
            string getstr = null;
            string url = "";
            if (Searchtype == 1)
            {
                test = false;
                if (test)
                {
                    getstr = "token=" + "1" + Func.PersonInfo.token + "&pCode=area";
                    test = false;
                }
                else
                {
                    getstr = "token=" + Func.PersonInfo.token + "&pCode=area";
                }
                // Func.Search is the base address shared by every endpoint in this class.
                url = Func.Search + "/api/cloud/pubAct/FindAllCityIndustry";
            }
            if (Searchtype == 2)
            {
                getstr = "token=" + Func.PersonInfo.token + "&pCode=industry";
                url = Func.Search + "/api/cloud/pubAct/FindAllCityIndustry";
            }
            if(Searchtype==4)
            {
                url = Func.Search + "/api/cloud/pubAct/FindProdType";
                getstr = "token=" + Func.PersonInfo.token;
            }
            if (Searchtype == 3)
            {

                getstr = "token=" + Func.PersonInfo.token + "&pCode=industry";
                url = Func.Search + "/api/cloud/pubAct/FindAllCityIndustry";
            }
            // The same request pattern as UpdateChatList; the request is stored so it can be
            // aborted.
            request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url + (getstr == "" ? "" : "?") + getstr);

            string strRet = http.HttpGet(url,getstr, request);
            if (string.IsNullOrEmpty(strRet))
            {
                searchComBox1.UpdateSearchResult(SearchPanel.ShowStatus.AddFailureGet);
            }
            else
            {
                if (strRet.Contains(ErrorInfo))
                {
                    if (ShowTiShiKuang != null)
                    {
                        ShowTiShiKuang(ConstructPara.TishiKuangShowType.TokenInvalid, new Point(0, 0));
                    }
                }
                else
                {
                    if (!strRet.Contains(ErrorInfo))
                    {
                        Firstitem.Clear();
                        // Type 4 replies are parsed as products and all others as area or industry
                        // entries; Firstitem is replaced in both cases.
                        if (!(Searchtype == 4))
                        {
                            Firstitem = Ssearch.InitFirstAreaOrIndustry(strRet);
                        }
                        else
                        {
                            Firstitem = Ssearch.InitProduct(strRet);
                        }
                        // Names are appended to the box in reply order.
                        for (int i = 0; i < Firstitem.Count; i++)
                        {
                            searchComBox1.Item.Add(Firstitem[i].name);
                        }
                    }
                    // Reported as AddItem even when the parsed list is empty.
                    searchComBox1.UpdateSearchResult(SearchPanel.ShowStatus.AddItem);
                }
            }
        }

        /// <summary>
        /// Fetches the second-level items for the current first-level choice. For types 1 and 2, a
        /// choice containing "全部" means there is nothing to fetch, and the method returns true at
        /// once. Types 1, 2 and 4 send the chosen item's code as pCode; type 3 ignores the first
        /// choice and asks for the area list. Returns false on an empty reply or a login rejection,
        /// and true after filling searchComBox2 or showing AddNoResult.
        /// </summary>
        private bool GetSecondryList(bool reconnect)
        {
            if (SecondItem != null)
            {
                SecondItem.Clear(); 
            }
            // Reads the choice once, so a later change during the fetch does not affect this
            // request.
            string first = selectfirstname;
            if (Searchtype == 1 || Searchtype == 2)
            {
                if (first.Contains("全部"))
                {
                    return true;
                }
                
            }
            string getstr = null;
            string url1 = null;
            if (Searchtype == 1 || Searchtype == 2 || Searchtype == 4)
            {
                // Exact name match. If selectfirstname is missing from Firstitem, FirstOrDefault
                // yields null and .code throws; UpdateChatList catches and logs it.
                string Firstcode = Firstitem.Where(item => item.name == first).FirstOrDefault().code;
                if (Searchtype == 1)
                {
                    getstr = "token=" + Func.PersonInfo.token + "&pCode=" + Firstcode;
                    url1 = Func.Search + "/api/cloud/pubAct/FindSecondCity";
                }
                if (Searchtype == 2)
                {
                    getstr = "token=" + Func.PersonInfo.token + "&pCode=" + Firstcode;
                    url1 = Func.Search + "/api/cloud/pubAct/FindSecondLevelIndustry";
                }
                if (Searchtype == 4)
                {
                    getstr = "token=" + Func.PersonInfo.token + "&pCode=" + Firstcode;
                    url1 = Func.Search + "/api/cloud/pubAct/FindProdType";
                }
            }
            // Type 3 uses the area list as its second level, independent of the first box.
            if (Searchtype == 3)
            {

                getstr = "token=" + Func.PersonInfo.token + "&pCode=area";
                url1 = Func.Search + "/api/cloud/pubAct/FindAllCityIndustry";
            }
           
            request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url1 + (getstr == "" ? "" : "?") + getstr);

            string strRet = http.HttpGet(url1, getstr, request);
            // An empty reply marks the box as failed so it can offer reloadloading.
            if (string.IsNullOrEmpty(strRet))
            {
                searchComBox2.UpdateSearchResult(SearchPanel.ShowStatus.AddFailureGet);
                return false;
            }
            else
            {
                if (strRet.Contains(ErrorInfo))
                {
                    if (ShowTiShiKuang != null)
                    {
                        ShowTiShiKuang(ConstructPara.TishiKuangShowType.TokenInvalid, new Point(0, 0));
                    }
                    return false;
                }
                else
                {
                    SecondItem.Clear();
                    if (!(Searchtype == 4))
                    {
                        SecondItem = Ssearch.InitSecondAreaOrIndustry(strRet);
                    }
                    else
                    {
                        SecondItem = Ssearch.InitSecondProduct(strRet);
                    }
                    // An empty parse shows AddNoResult in the second box rather than a failure.
                    if (SecondItem.Count == 0)
                    {
                        searchComBox2.UpdateSearchResult(SearchPanel.ShowStatus.AddNoResult);
                    }
                    else
                    {
                        for (int i = 0; i < SecondItem.Count; i++)
                        {
                            searchComBox2.Item.Add(SecondItem[i].name);
                        }
                        searchComBox2.UpdateSearchResult(SearchPanel.ShowStatus.AddItem);
                    }
                    return true;
                }
            }

        }

        /// <summary>
        /// Replaces whatever fills the list area with the 98x110 failure picture, reusing pic if it
        /// exists. From the worker it runs through Invoke, and on the UI thread it runs directly;
        /// both branches do the same work.
        /// </summary>
        private void ShowGetListFaile()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    if (this.Controls.Contains(chatListBox))
                    {
                        this.Controls.Remove(chatListBox);
                    }
                    if (this.Controls.Contains(Loading))
                    {
                        Controls.Remove(Loading);
                    }
                    if (this.Controls.Contains(pic))
                    {
                        this.Controls.Remove(pic);
                    }
                    if (pic == null)
                    {
                        pic = new PictureBox();
                    }
                    pic.Size = new System.Drawing.Size(98, 110);
                    pic.SizeMode =PictureBoxSizeMode.CenterImage;
                    pic.Margin = new System.Windows.Forms.Padding(0);
                    pic.Padding = new System.Windows.Forms.Padding(0);
                    pic.Image = Properties.Resources.huo_qu_lie_biao_shi_bai;
                    this.Controls.Add(pic);
                // Example: a 600x542 control gives ((600-98)/2, (542-110-37)/2) = (251, 197).
                pic.Location = new Point((this.Width-pic.Width)/2,(this.Height-110-37)/2);
                }));
            }
            else
            {
                if (this.Controls.Contains(chatListBox))
                {
                    this.Controls.Remove(chatListBox);
                }
                if (this.Controls.Contains(Loading))
                {
                    Controls.Remove(Loading);
                }
                if (this.Controls.Contains(pic))
                {
                    this.Controls.Remove(pic);
                }
                if (pic == null)
                {
                    pic = new PictureBox();
                }
                pic.Size = new System.Drawing.Size(98, 110);
                pic.SizeMode =PictureBoxSizeMode.CenterImage;
                pic.Margin = new System.Windows.Forms.Padding(0);
                pic.Padding = new System.Windows.Forms.Padding(0);
                pic.Image = Properties.Resources.huo_qu_lie_biao_shi_bai;
                this.Controls.Add(pic);
                pic.Location = new Point((this.Width-pic.Width)/2,(this.Height-110-37)/2);
            }
        }

        /// <summary>
        /// Shows the 88x110 no-result picture. It always goes through Invoke, which runs the
        /// delegate directly when the caller is already on the UI thread.
        /// </summary>
        private void ShowNoResult()
        {
            this.Invoke(new EventHandler(delegate
            {
                if (this.Controls.Contains(chatListBox))
                {
                    this.Controls.Remove(chatListBox);
                }
                if (this.Controls.Contains(Loading))
                {
                    Controls.Remove(Loading);
                }
                if (this.Controls.Contains(pic))
                {
                    this.Controls.Remove(pic);
                }
                // A new PictureBox is created each time rather than reusing pic.
                pic = null;
                pic = new PictureBox();
                pic.Image = Properties.Resources.zan_wu_jie_guo;
                if (!this.Controls.Contains(pic))
                {
                    this.Controls.Add(pic);
                }
                pic.Size = new System.Drawing.Size(88, 110);
                pic.SizeMode =PictureBoxSizeMode.CenterImage;
                // Centred by the same rule as the other pictures, using its width of 88.
                pic.Location = new Point((this.Width - 88) / 2, (this.Height - 110-37) / 2);
            }));
        }

        /// <summary>
        /// Shows the 120x110 network-error picture in the list area, on a new PictureBox each time,
        /// with the same Invoke split as ShowGetListFaile.
        /// </summary>
        private void ShowNetWorkAnomaly()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    if (this.Controls.Contains(chatListBox))
                    {
                        this.Controls.Remove(chatListBox);
                    }
                    if (this.Controls.Contains(Loading))
                    {
                        Controls.Remove(Loading);
                    }
                    if (this.Controls.Contains(pic))
                    {
                        this.Controls.Remove(pic);
                    }
                    int coutn = this.Controls.Count;
                    pic = new PictureBox();
                    pic.Size = new System.Drawing.Size(120, 110);
                    pic.SizeMode =PictureBoxSizeMode.CenterImage;
                    pic.Margin = new System.Windows.Forms.Padding(0);
                    pic.Padding = new System.Windows.Forms.Padding(0);
                    pic.Image = Properties.Resources.wang_luo_yi_chang3;
                    this.Controls.Add(pic);
                pic.Location = new Point((this.Width-pic.Width)/2,(this.Height-110-37)/2);
                }));
            }
            else
            {
                if (this.Controls.Contains(chatListBox))
                {
                    this.Controls.Remove(chatListBox);
                }
                if (this.Controls.Contains(Loading))
                {
                    Controls.Remove(Loading);
                }
                if (pic != null)
                {
                    if (this.Controls.Contains(pic))
                    {
                        this.Controls.Remove(pic);
                    }
                }
                int coutn = this.Controls.Count;
                pic = new PictureBox();
                pic.Size = new System.Drawing.Size(120, 110);

                if (pic == null)
                {
                    pic = new PictureBox();
                }
                this.Controls.Add(pic);
                pic.SizeMode =PictureBoxSizeMode.CenterImage;
                pic.Margin = new System.Windows.Forms.Padding(0);
                pic.Padding = new System.Windows.Forms.Padding(0);
                pic.Image = Properties.Resources.wang_luo_yi_chang3;
                pic.Location = new Point((this.Width - pic.Width) / 2, (this.Height - 110-37) / 2);
            }
        }

        /// <summary>
        /// Puts the list back below the header: removes the status picture and spinner, stops the
        /// spinner, attaches chatListBox and sizes it to the full width and the height minus 36.
        /// Any exception, including one from Invoke, is logged. The focus argument is set to true
        /// only for page flips.
        /// </summary>
        private void UpDateQueryResult(bool focus)
        {
            try
            {

                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        if (this.Controls.Contains(pic))
                        {
                            this.Controls.Remove(pic);
                        }

                        if (this.Controls.Contains(Loading))
                        {
                            this.Controls.Remove(Loading);
                            // The spinner's animation stops only if it was showing.
                            Loading.Active = false;
                        }
                        if (!this.Controls.Contains(chatListBox))
                        {
                            this.Controls.Add(chatListBox);
                        }
                        // Example: a 600x542 control gives a 600x506 list at (0, 36).
                        chatListBox.Size = new System.Drawing.Size(this.Width,this.Height-36);
                        chatListBox.Location = new System.Drawing.Point(0, 36);
                    }));
                }
                else
                {
                    if (this.Controls.Contains(pic))
                    {
                        this.Controls.Remove(pic);
                    }
                    if (this.Controls.Contains(Loading))
                    {
                        this.Controls.Remove(Loading);
                        Loading.Active = false;
                    }
                    if (!this.Controls.Contains(chatListBox))
                    {
                        this.Controls.Add(chatListBox);
                    }
                    chatListBox.Size = new System.Drawing.Size(this.Width, this.Height-36);
                    chatListBox.Location = new System.Drawing.Point(0, 36);
                }
            }
            catch (Exception eds)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpDateQueryResult:" + eds.Message);
                }
            }
        }

        /// <summary>
        /// Full-area loading state for a new selection: hides the list and status picture and shows
        /// a centred 96x96 spinner. SearchByArea_Paint sets it back to LoadingSize on the next
        /// paint while the list is absent.
        /// </summary>
        private void ShaowLoading()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    if (this.Controls.Contains(chatListBox))
                    {
                        this.Controls.Remove(chatListBox);
                    }
                    if (this.Controls.Contains(pic))
                    {
                        this.Controls.Remove(pic);
                    }
                    if (!this.Controls.Contains(Loading))
                    {

                        this.Controls.Add(Loading);
                        // The time is recorded only when the spinner is newly added.
                        LastShowLoadingTime = DateTime.Now;
                    }
                    Loading.Size = new System.Drawing.Size(96, 96);
                    Loading.Location = new Point((this.Width - Loading.Width) / 2, (this.Height - Loading.Height-37) / 2);
                    Loading.Active = true;
                }));
            }
            else
            {
                if (this.Controls.Contains(chatListBox))
                {
                    this.Controls.Remove(chatListBox);
                }
                if (this.Controls.Contains(pic))
                {
                    this.Controls.Remove(pic);
                }
                if (!this.Controls.Contains(Loading))
                {
                    this.Controls.Add(Loading);
                    LastShowLoadingTime = DateTime.Now;
                }
                Loading.Size = new System.Drawing.Size(96, 96);
                Loading.Location = new Point((this.Width -Loading.Width) / 2, (this.Height - Loading.Height-37) / 2);
                Loading.Active = true;
            }
        }

        /// <summary>
        /// Builds the FindPubact query for a search task into para, with strURL2 fixed. FirstLoad
        /// ignores the selections and asks for page 1 of the unfiltered list for Searchtype. Other
        /// tasks use currentpage and pick a case by whether the first choice contains "全部" and
        /// whether the second still holds its initial title; the codes come from Firstitem and
        /// SecondItem by name. Every case uses 20 rows per page. An exception is logged and leaves
        /// para null.
        /// </summary>
        private void GetPara(ref string strURL2, ref string para, SearchBy2.TaskData task)
        {
            try
            {
                strURL2 = Func.Search + "/api/cloud/pubAct/FindPubact";
                // para starts as null, so a Searchtype or selection that matches no case returns
                // no query and UpdateChatList shows the failure picture.
                para = null;
                if (task.TaskName == SearchBy2.TaskType.FirstLoad)
                {
                    if (Searchtype == 1)
                    {
                        para = "page=1&memId=" + Func.PersonInfo.memId + "&type=area&token=" + Func.PersonInfo.token + "&pageSize=20";

                    }
                    if (Searchtype == 2)
                    {
                        para = "page=1&memId=" + Func.PersonInfo.memId + "&type=industry&token=" + Func.PersonInfo.token + "&pageSize=20";
                    }
                    if (Searchtype == 3)
                    {
                        para = "page=1&memId=" + Func.PersonInfo.memId + "&type=hightSearch&token=" + Func.PersonInfo.token + "&pageSize=20";
                    }
                    if (Searchtype == 4)
                    {
                        para = "page=1&memId=" + Func.PersonInfo.memId + "&type=product&token=" + Func.PersonInfo.token + "&pageSize=20";
                    }
                }
                else
                {
                    string Main = selectfirstname;
                    string Sub = selectsecondname;
                    string first = selectfirstname;
                    // Type 1 with a first choice only: for an item with code 11 and flag 0 on page
                    // 1, the query is
                    // pageSize=20&memId=…&Province=11&flag=0&type=area&page=1&token=….
                    if (Searchtype == 1)
                    {
                        if (Main.Contains("全部"))
                        {
                            para = "page=" + currentpage + "&memId=" + Func.PersonInfo.memId + "&type=area&token=" + Func.PersonInfo.token + "&pageSize=20";
                        }
                        if (!Main.Contains("全部") && Sub.Contains("二级"))
                        {
                            if (Firstitem == null)
                            {
                                para = null;
                            }
                            string Firstcode = Firstitem.Where(item => item.name == first).FirstOrDefault().code;
                            string Flag = Firstitem.Where(item => item.name == first).FirstOrDefault().flag;
                            para = "pageSize=20" + "&memId=" + Func.PersonInfo.memId + "&Province=" + Firstcode + "&flag=" + Flag + "&type=area&page=" + currentpage + "&token=" + Func.PersonInfo.token;
                        }
                        // This test does not look at Main, so once a second item is chosen it
                        // overrides the two cases above and sends both codes with flag=0.
                        if (!Sub.Contains("二级"))
                        {
                            if (Firstitem == null || SecondItem == null)
                            {
                                para = null;
                            }
                            string second = selectsecondname;
                            string Firstcode = Firstitem.Where(item => item.name == first).FirstOrDefault().code;
                            string Secondcode = SecondItem.Where(item => item.name == second).FirstOrDefault().code;
                            para = "pageSize=20" + "&pCode=" + Secondcode + "&memId=" + Func.PersonInfo.memId + "&Province=" + Firstcode + "&flag=0&type=area&token=" + Func.PersonInfo.token + "&page=" + currentpage;
                        }
                    }
                    // Type 2 sends the first code as Industry1, and the second code as both pCode
                    // and Industry2.
                    if (Searchtype == 2)
                    {

                        if (Main.Contains("全部"))
                        {
                            para = "page=" + currentpage + "&memId=" + Func.PersonInfo.memId + "&type=industry&token=" + Func.PersonInfo.token + "&pageSize=20";
                        }
                        if (!Main.Contains("全部") && Sub.Contains("二级"))
                        {
                            if (Firstitem == null)
                            {
                                para = null;
                            }
                            string Firstcode1 = Firstitem.Where(item => item.name == first).FirstOrDefault().code;
                            para = "page=" + currentpage + "&Industry1=" + Firstcode1 + "&memId=" + Func.PersonInfo.memId + "&type=industry&token=" + Func.PersonInfo.token + "&pageSize=20";
                        }
                        if (!Main.Contains("全部") && !Sub.Contains("二级"))
                        {
                            if (Firstitem == null || SecondItem == null)
                            {
                                para = null;
                            }
                            string second = selectsecondname;
                            string Firstcode1 = Firstitem.Where(item => item.name == first).FirstOrDefault().code;
                            string Secondcode1 = SecondItem.Where(item => item.name == second).FirstOrDefault().code;
                            para = "pageSize=20" + "&pCode=" + Secondcode1 + "&Industry1=" + Firstcode1 + "&memId=" + Func.PersonInfo.memId + "&type=industry&page=" + currentpage + "&token=" + Func.PersonInfo.token + "&Industry2=" + Secondcode1;
                        }
                    }
                    // Type 4 with only a first choice puts the first code into flag, prodType1 and
                    // type alike; with both choices it sends prodType1 and prodType2.
                    if (Searchtype == 4)
                    {
                        if (Main.Contains("全部"))
                        {
                            para = "page=" + currentpage + "&memId=" + Func.PersonInfo.memId + "&type=product&token=" + Func.PersonInfo.token + "&pageSize=20";
                        }
                        if (!Main.Contains("全部") && Sub.Contains("二级"))
                        {
                            if (Firstitem == null)
                            {
                                para = null;
                            }
                            string Firstcode1 = Firstitem.Where(item => item.name == first).FirstOrDefault().code;
                            para = "pageSize=20" + "&memId=" + Func.PersonInfo.memId + "&flag=" + Firstcode1 + "&prodType1=" + Firstcode1 + "&type=" + Firstcode1 + "&page=" + currentpage + "&token=" + Func.PersonInfo.token;
                        }
                        if (!Main.Contains("全部") && !Sub.Contains("二级"))
                        {
                            if (Firstitem == null || SecondItem == null)
                            {
                                para = null;
                            }
                            string second = selectsecondname;
                            string Secondcode1 = SecondItem.Where(item => item.name == second).FirstOrDefault().code;
                            string Firstcode1 = Firstitem.Where(item => item.name == first).FirstOrDefault().code;
                            para = "page=" + currentpage + "&prodType1=" + Firstcode1 + "&memId=" + Func.PersonInfo.memId + "&prodType2=" + Secondcode1 + "&token=" + Func.PersonInfo.token + "&pageSize=20 ";
                        }
                    }
                    // Type 3 treats the first box as industry (Industry1) and the second as area
                    // (Province with flag=1). Its second-level test looks for "全部", and exactly
                    // one of the four cases matches every combination.
                    if (Searchtype == 3)
                    {
                        if (!Main.Contains("全部") && Sub.Contains("全部"))
                        {
                            if (Firstitem == null)
                            {
                                para = null;
                            }
                            string Firstcode1 = Firstitem.Where(item => item.name == first).FirstOrDefault().code;
                            para = "page=" + currentpage + "&Industry1=" + Firstcode1 + "&memId=" + Func.PersonInfo.memId + "&type=industry&token=" + Func.PersonInfo.token + "&pageSize=20";
                        }
                        else if (Main.Contains("全部") && !Sub.Contains("全部"))
                        {
                            string second = selectsecondname;
                            if (SecondItem == null)
                            {
                                para = null;
                            }
                            string Secondcode1 = SecondItem.Where(item => item.name == second).FirstOrDefault().code;
                            para = "pageSize=20" + "&memId=" + Func.PersonInfo.memId + "&Province=" + Secondcode1 + "&flag=1&type=area&page=" + currentpage + "&token=" + Func.PersonInfo.token;
                        }
                        else if (!Main.Contains("全部") && !Sub.Contains("全部"))
                        {
                            if (Firstitem == null || SecondItem == null)
                            {
                                para = null;
                            }
                            string Firstcode1 = Firstitem.Where(item => item.name == first).FirstOrDefault().code;
                            string Secondcode1 = SecondItem.Where(item => item.name == Sub).FirstOrDefault().code;
                            para = "pageSize=20" + "&Industry1=" + Firstcode1 + "&memId=" + Func.PersonInfo.memId + "&Province=" + Secondcode1 + "&flag=1" + "&token=" + Func.PersonInfo.token + "&page=" + currentpage;
                        }
                        else if (Main.Contains("全部") && Sub.Contains("全部"))
                        {
                            para = "page=" + currentpage + "&memId=" + Func.PersonInfo.memId + "&type=hightSearch&token=" + Func.PersonInfo.token + "&pageSize=20";
                        }
                    }
                }
            }
            catch (Exception ea)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetPara:" + ea.Message + ea.StackTrace);
                }

            }
        }

        /// <summary>
        /// Stops the control's background work: clears the queue, aborts any request in flight,
        /// clears ThreadEnabled and aborts the worker thread. Exceptions are logged.
        /// </summary>
        public void ResourceDispose()
        {
            try
            {
                try
                {
                    TaskQueue.Clear();
                    if (request != null)
                    {
                      
                        request.Abort();
                    }
                }
                catch (Exception srd)
                {
                    // This inner catch logs whether or not Func.LogErrorWrite is set.
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SearchByResourceDispose:" + srd.Message);
                }
                // Cleared before the abort, so the loop would also end after its current pass.
                ThreadEnabled = false;
                if (newThread != null)
                {
                    newThread.Abort();
                    newThread = null;
                }
            }
            catch (Exception sf)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ResourceDispose:" + sf.Message);
                }
            }
        }

        /// <summary>
        /// Appends every parsed result to ListItem, the table ClickItem searches; no images are
        /// loaded here.
        /// </summary>
        private void PictureResolution(List<SearchData.SearchResult> List1)
        {
            try
            {
                if (List1.Count > 0)
                {
                    for (int i = 0; i < List1.Count; i++)
                    {
                        ListItem.Add(List1[i]);
                    }
                }
            }
            catch (Exception era)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   PictureResolution:" + era.Message);
                }
            }
        }
        /// <summary>
        /// For each result, starts from the qi_ye_icon bitmap. When avatar is set, it uses the
        /// cached file Func.imgpath/&lt;memId&gt;.jpg if present, or otherwise downloads the image
        /// through Func.UriConverToImage and saves it there. The chosen bitmap goes into img, and
        /// the result is appended to ListItem.
        /// </summary>
        private void PictureResolution1(List<SearchData.SearchResult> List1)
        {
            try
            {
                if (List1.Count > 0)
                {
                    for (int i = 0; i < List1.Count; i++)
                    {
                        Image pimg = Properties.Resources.qi_ye_icon;
                        Bitmap dbtyp = new Bitmap(pimg);
                        if (!string.IsNullOrEmpty(List1[i].avatar))
                        {
                            string xx1 = Path.Combine(Func.imgpath, List1[i].memId + ".jpg");
                            if (File.Exists(xx1))
                            {
                                if (!this.Enabled)
                                {
                                    TaskQueue.Clear();
                                    return;
                                }
                                if (File.Exists(xx1))
                                {
                                    pimg = Image.FromFile(xx1);
                                    if (pimg != null)
                                    {
                                        dbtyp.Dispose();
                                        // Copying into a new Bitmap lets the file-backed image be
                                        // disposed, which releases the file that Image.FromFile
                                        // keeps open.
                                        dbtyp = new Bitmap(pimg);
                                        pimg.Dispose();
                                    }
                                }

                            }
                            else
                            {
                                try
                                {
                                    if (!this.Enabled)
                                    {
                                        TaskQueue.Clear();
                                        return;
                                    }
                                    pimg = Func.UriConverToImage(List1[i].avatar);
                                    if (pimg != null)
                                    {
                                        dbtyp = new Bitmap(pimg);
                                        // Saves the download under the memId-based path, so the
                                        // next call finds it in the cache.
                                        pimg.Save(xx1);
                                        pimg.Dispose();
                                    }

                                }
                                catch (Exception e)
                                {
                                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   PictureResolution:" + e.Message);
                                }
                            }

                        }
                        System.GC.Collect();
                        List1[i].img = dbtyp;
                        ListItem.Add(List1[i]);
                    }
                }
            }
            catch (Exception era)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   PictureResolution:" + era.Message);
                }
            }
        }

        /// <summary>
        /// Enables scrolling while the pointer is over the list, and takes focus only when neither
        /// combo box has its drop-down shown.
        /// </summary>
        private void ChatListBox_MouseEnter(object sender, EventArgs e)
        {
            chatListBox.VScrollEnabled = true;
            if (!chatListBox.Focused)
            {
                if (!searchComBox1.Show && !searchComBox2.Show)
                {
                    chatListBox.Focus();
                }
            }
        }

        private void ChatListBox_MouseLeave(object sender, EventArgs e)
        {
            // Scrolling is turned off again as soon as the pointer leaves the list.
            chatListBox.VScrollEnabled = false;
        }

        /// <summary>
        /// Lays the control out again on every paint, so width changes are picked up. The two combo
        /// boxes share the width around a 1-pixel divider, the horizontal line sits at y = 36, and
        /// the list, spinner and picture are placed according to which of them are attached.
        /// </summary>
        private void SearchByArea_Paint(object sender, PaintEventArgs e)
        {
            // Example: for width 600, panelwidth is 299, so searchComBox1 is 600-299-1 = 300 wide,
            // the divider is at x = 300 and searchComBox2 starts at x = 301.
            int panelwidth = (this.Width - 1) / 2;
            searchComBox2.Size = new Size(panelwidth, 36);
            searchComBox1.Size = new Size(this.Width - searchComBox2.Width - 1, 36);
            searchComBox1.Location = new Point(0, 0);
            pictureBoxsplitheng.Size = new Size(this.Width, 1);
            pictureBoxsplitheng.Location = new Point(0, 36);
            pictureBoxsplitheng.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBoxsplit.Size = new Size(1, 22);
            pictureBoxsplit.Location = new Point(searchComBox1.Width, 7);
            searchComBox2.Location = new Point(searchComBox1.Width + 1, 0);
          
            // Centres a status picture without the 37-pixel offset the Show* methods use, and
            // forces the size to 88x110 whichever picture it is.
            if (this.Controls.Contains(pic))
            {
                pic.Size = new Size(88, 110);
                pic.Location = new Point((this.Width - 88) / 2, (this.Height - 110) / 2);
            }
            if (this.Controls.Contains(Loading))
            {
                
                // Spinner and list attached together means a page is loading: the list shrinks by
                // LoadingSize, and the small spinner sits at the bottom edge. Example: at height
                // 542 the list is 542-36-25 = 481 high and the spinner is at y = 517.
                if (this.Controls.Contains(chatListBox))
                {
                    chatListBox.Size = new Size(this.Width, this.Height - 36-LoadingSize);
                    chatListBox.Location = new Point(0,36);
                    Loading.Size = new System.Drawing.Size(LoadingSize, LoadingSize);
                    Loading.Location = new Point((this.Width - Loading.Width) / 2, this.Height -LoadingSize);
                }
                else
                {
                    // Spinner alone: centred by the same rule as Init, and reset to LoadingSize
                    // even after ShaowLoading has set it to 96.
                    Loading.Size = new System.Drawing.Size(LoadingSize, LoadingSize);
                    Loading.Location = new Point((this.Width - Loading.Width) / 2, (this.Height-Loading.Height-37)/2);
                }
            }
            else
            {
                if (this.Controls.Contains(chatListBox))
                {
                    chatListBox.Location = new System.Drawing.Point(0, 36);
                    chatListBox.Size = new Size(this.Width, this.Height - 36);
                }
            }
        }

        /// <summary>
        /// Applies the same header layout as SearchByArea_Paint once, when the control loads.
        /// </summary>
        private void SearchByArea_Load(object sender, EventArgs e)
        {
            int panelwidth = (this.Width - 1) / 2;
            searchComBox2.Size = new Size(panelwidth, 36);
            searchComBox1.Size = new Size(this.Width - searchComBox2.Width - 1, 36);
            searchComBox1.Location = new Point(0, 0);
            searchComBox2.Location = new Point(searchComBox1.Width + 1, 0);
            pictureBoxsplitheng.Size = new Size(this.Width, 1);
            pictureBoxsplitheng.Location = new Point(0, 36);
            pictureBoxsplitheng.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBoxsplit.Size = new Size(1, 22);
            pictureBoxsplit.Location = new Point(searchComBox1.Width, 7);
        }

        /// <summary>
        /// Requests the next page when the list signals it. It does nothing when
        /// Func.CurrentNetworkStatus is false, while any task is queued or running, or once
        /// LastFlag is set. Otherwise it queues a FlipSearch under a new TaskCout, advances
        /// currentpage and, if the list is visible, shrinks it to make room for the small spinner.
        /// </summary>
        public void ClickVScroll(object sender, _CUSTOM_CONTROLS._ChatListBox.ClickItemEventArgs e)
        {
            if (!Func.CurrentNetworkStatus)
            {
                return;
            }
            // A running task still counts here (see TaskQueue), so only one page is requested at a
            // time.
            if (TaskQueue.Count == 0 && !LastFlag)
            {
                TaskCout++;
                TaskData t = new TaskData(TaskCout, TaskType.FlipSearch, true);
                lock (obj) TaskQueue.Enqueue(t);
                // Example: after the first page (currentpage 1) this sets it to 2, which GetPara
                // puts into page= when the worker runs the FlipSearch.
                currentpage++;
                if (this.Controls.Contains(chatListBox))
                {
                    chatListBox.Size = new System.Drawing.Size(this.Width, this.Height - 36 - LoadingSize);
                    chatListBox.Location = new Point(0,36);
                    if (!this.Controls.Contains(Loading))
                    {
                        this.Controls.Add(Loading);
                        // The small spinner is placed at the bottom edge; UpDateQueryResult
                        // removes it when the rows arrive.
                        Loading.Location = new Point((this.Width- LoadingSize) / 2, this.Height - LoadingSize);
                    }
                }
            }
        }

        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {

        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {

        }
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {

        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {

        }

        private void pictureBox2_MouseEnter(object sender, EventArgs e)
        {

        }

        private void pictureBox2_MouseLeave(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Hooked to MouseClick by InitializeComponent; clicks on the control's background have no
        /// effect.
        /// </summary>
        private void SearchBy_MouseClick(object sender, MouseEventArgs e)
        {

        }
    }
}
