/*
 * Shows a paged list of cloud enterprises, either nearby ones or a fixed provider category chosen
 * by whether the label text contains 附近, and loads more as the list is scrolled to its end. The
 * constructor and Init place a loading spinner and start Query.QueryResult on a pool thread
 * through a delegate's BeginInvoke; CallBackUpdateUI then turns the JSON reply into list items,
 * swaps the spinner for the list, and downloads any missing avatars. Paging state lives in static
 * fields that every instance shares: Labelname, currentpage and Querying. QueryResult advances
 * currentpage only on a usable reply. LastFlag stops further paging once a page comes back empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _CUSTOM_CONTROLS;
using _ChatListBox = _CUSTOM_CONTROLS._ChatListBox;
using System.Collections.Concurrent;
using solnotra.CustomControl;
using System.IO;
using Newtonsoft.Json;

namespace solnotra
{
    public partial class NearCloudOrGuessInterset : UserControl
    {
        /// <summary>
        /// Signature of ClickConcerd. Handlers receive event args rebuilt from the cached server
        /// record rather than the ones the list box raised.
        /// </summary>
        public delegate void ClickEventHandler(object sender, _ChatListBox.ClickItemEventArgs e);//定义委托  


        /// <summary>
        /// Raised by ClickItem for the list box's Concerd and Remove clicks. It fires only when a
        /// handler is attached.
        /// </summary>
        public event ClickEventHandler ClickConcerd;//定义事件 

        /// <summary>
        /// Signature of ShowTiShiKuang. The bool is always passed as false in this class.
        /// </summary>
        public delegate void ShowTiShiEventHandler(ConstructPara.TishiKuangShowType e, bool ss);//定义委托  


        /// <summary>
        /// Raised with TokenInvalid when a server reply contains 需要登录. The current page is then
        /// left unchanged.
        /// </summary>
        public event ShowTiShiEventHandler ShowTiShiKuang;//定义事件 
        /// <summary>
        /// Lets Query.QueryResult run on a pool thread through BeginInvoke. CallBackUpdateUI casts
        /// the finished call back to this type so it can call EndInvoke and read the reply string.
        /// </summary>
        private delegate string QueryHandler(TaskData task);
        /// <summary>
        /// Set when a reply parses to zero items. ClickVScroll then stops asking for pages until
        /// Init clears the flag.
        /// </summary>
        Boolean LastFlag = false; //当为true的时候，表明只请求了个位数的信息
        /// <summary>
        /// One spinner serves two layouts: large and centred while the list is hidden, or
        /// LoadingSize pixels at the bottom while a further page loads. Whether it is in Controls
        /// is also used as a busy test by ClickVScroll and the Paint handler.
        /// </summary>
        LoadingCircle Loading;
        /// <summary>
        /// Edge length of the paging spinner. The list is shortened by the same amount so the
        /// spinner has a strip below it.
        /// </summary>
        private int LoadingSize = 25;
        private DateTime LastLoginTime = DateTime.Now;
        /// <summary>
        /// Shared status picture: "no result", "network failure" or "list failed". ShowNoResult
        /// replaces it with a new PictureBox, while the other two reuse it.
        /// </summary>
        private PictureBox pic = new PictureBox();
        /// <summary>
        /// Every parsed record, looked up by pubActId in ClickItem. Init empties it and the
        /// callback appends to it.
        /// </summary>
        private List<Func.NearByCloudSearch> CloudResult = new List<Func.NearByCloudSearch>();
        public NearCloudOrGuessInterset(string labelname)
        {
            // InitializeComponent must run first, because every later line configures controls it
            // creates.
            InitializeComponent();
            // Runs after InitializeComponent so the label font set here replaces the designer's.
            SetUIFont();
            // currentpage is static, so a new panel restarts paging for every instance at page 1.
            currentpage = 1;
            label1.Text = labelname;
            Labelname = labelname;
            chatListBox1.EnablePressDown = true;
            chatListBox1.HaveConcerd = Properties.Resources.guan_zhu_4;
            chatListBox1.ClickImage += new ChatListBox.ClickEventHandler(ClickItem);
            chatListBox1.BackColor = Color.White;
            // Each channel is parsed as base 16, e.g. "ff" becomes 255 and "f1" becomes 241. These
            // colours replace the designer's values.
            chatListBox1.ItemColor = Color.FromArgb(Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16), Convert.ToInt32("ff", 16));
            chatListBox1.ItemMouseOnColor = Color.FromArgb(Convert.ToInt32("f1", 16), Convert.ToInt32("fb", 16), Convert.ToInt32("fd", 16));
            chatListBox1.ItemSelectColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f9", 16));
            chatListBox1.ScrollSliderDefaultColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            chatListBox1.ScrollSliderInColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16));
            chatListBox1.ScrollSliderDownColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
            chatListBox1.ItemMouseDownColor = System.Drawing.Color.FromArgb(Convert.ToInt32("d6", 16), Convert.ToInt32("e0", 16), Convert.ToInt32("e1", 16));
            chatListBox1.Guanzhu1 = Properties.Resources.guan_zhu_1;
            chatListBox1.GuanZhu2 = Properties.Resources.guan_zhu_2;
            chatListBox1.GuanZhu3 = Properties.Resources.guan_zhu_3;
            chatListBox1.EnterFocus = true;
            // The search term depends on the label text, checked after label1.Text was set from
            // labelname.
            if (label1.Text.Contains("喜欢"))
            {
                searchname = "物联网";
            }
            else
            {
                searchname = Func.AutoLoginPara1.Area;
            }
            // Width here is the designer size of 600, so the title spans the panel at 36 px high.
            // The Paint handler repeats this on later resizes.
            label1.Size = new System.Drawing.Size(Width, 36);
            label1.Location = new System.Drawing.Point(0, 0);
            Loading = new LoadingCircle();
            Loading.Size = new System.Drawing.Size(LoadingSize, LoadingSize);
            Loading.StylePreset = LoadingCircle.StylePresets.IE7;
            Loading.OuterCircleRadius = 10;
            Loading.NumberSpoke = 10;
            Loading.InnerCircleRadius = 8;
            // During the first load the list is taken off the panel so only the title and spinner
            // show. UpdateUI puts it back when a reply arrives.
            if (Controls.Contains(chatListBox1))
            {
                Controls.Remove(chatListBox1);
            }
            if (!Controls.Contains(Loading))
            {
                Controls.Add(Loading);
            }
            // The earlier 25-px size is replaced by 96 for the first load. With the 600×542
            // designer size it lands at ((600−96)/2, (542−96−36)/2) = (252, 205).
            Loading.Size = new System.Drawing.Size(96, 96);
            Loading.Location = new System.Drawing.Point((this.Width - Loading.Width) / 2, ((this.Height - Loading.Height - 36) / 2));
            Loading.Active = true;

            // Scrolling to the bottom of the list is what drives paging, through ClickVScroll.
            chatListBox1.ClickVScroll += new ChatListBox.ClickVScrollHandler(ClickVScroll);//绑定滚动条事件

            // FirstLoad tells the callback to show a failure or empty picture rather than just
            // hiding the spinner when nothing comes back.
            TaskData F1 = new TaskData(TaskType.FirstLoad, true);
            // With an empty label no request starts here; Init has to be called to load anything.
            if (!string.IsNullOrEmpty(labelname))
            {
                // The reply's callback runs on a pool thread and hands its control changes to the UI thread only when
                // InvokeRequired, which stays false until the panel has a handle (it is built unshown at start-up): the
                // handle is made here on the UI thread, so no control is made on the pool thread.
                CreateHandle();
                // BeginInvoke runs QueryResult on a pool thread. CallBackUpdateUI runs when it
                // ends, and F1 comes back as the call's AsyncState.
                QueryHandler task = Query.QueryResult;
                // The request is already started before the network check below. An offline panel
                // can therefore still receive the callback later.
                task.BeginInvoke(F1, CallBackUpdateUI, F1);
            }


            //检测网络状态
            if (!Func.CurrentNetworkStatus)
            {
                // Shows the failure picture straight away. Returning skips the list sizing below.
                ShowGetListFaile();
             
                return;
            }
            // Replaces the field's list, so any records from earlier construction work are
            // dropped.
            CloudResult = new List<Func.NearByCloudSearch>();
            // Sizes the detached list to fill the panel below the 36-px title, ready for UpdateUI
            // to attach it.
            chatListBox1.Size = new Size(Width, Height - 36);
            chatListBox1.Location = new System.Drawing.Point(0, 36);
        }
        /// <summary>
        /// Resets the panel for a new label and starts a fresh first-page request. It may be called
        /// from any thread, because each control change goes through Invoke when needed.
        /// </summary>
        public void Init(string labelname)
        {
            // Labelname is static and read by Query.QueryResult on the pool thread, so it must be
            // set before the request starts.
            Labelname = labelname;
            LastFlag = false;
            // Clearing the cache here means ClickItem only finds records from the new search.
            CloudResult.Clear();
            // The list box's own state is reset on the UI thread before its items are cleared
            // below.
            if (InvokeRequired) { this.Invoke((EventHandler)delegate { chatListBox1.Init(); }); } else { chatListBox1.Init(); }
            // Paging restarts at page 1; QueryResult advances it after each usable reply.
            currentpage = 1;
            if (InvokeRequired)
            {
                this.Invoke((EventHandler)delegate
                {
                    if (Controls.Contains(chatListBox1))
                    {
                        Controls.Remove(chatListBox1);
                        chatListBox1.Items.Clear();
                    }
                    if (Controls.Contains(pic))
                    {
                        Controls.Remove(pic);
                    }
                    if (!Controls.Contains(Loading))
                    {
                        Controls.Remove(Loading);
                    }
                    // The spinner keeps whatever size it last had. Its position uses the panel's
                    // current size with 37 px reserved at the top.
                    Controls.Add(Loading);
                    Loading.Location = new System.Drawing.Point((this.Width - Loading.Width) / 2, ((this.Height - Loading.Height - 37) / 2));
                    Loading.Active = true;
                    label1.Text = labelname;
                    if (label1.Text.Contains("喜欢"))
                    {
                        searchname = "物联网";
                    }
                    else
                    {
                        // Unlike the constructor, which uses the login area, this branch always
                        // sets a fixed term.
                        searchname = "重庆";
                    }
                });


            }
            else
            {
                if (Controls.Contains(chatListBox1))
                {
                    Controls.Remove(chatListBox1);
                    chatListBox1.Items.Clear();
                }
                if (Controls.Contains(pic))
                {
                    Controls.Remove(pic);
                }
                if (!Controls.Contains(Loading))
                {
                    Controls.Remove(Loading);
                }
                Controls.Add(Loading);
                Loading.Location = new System.Drawing.Point((this.Width - Loading.Width) / 2, ((this.Height - Loading.Height - 37) / 2));
                Loading.Active = true;
                label1.Text = labelname;
                if (label1.Text.Contains("喜欢"))
                {
                    searchname = "物联网";
                }
                else
                {
                    searchname = "重庆";
                }
            }
            // Re-enables the panel before the new request starts.
            if (InvokeRequired) { this.Invoke((EventHandler)delegate { Enabled = true; }); } else { Enabled = true; }
            // A FirstLoad task, so an empty or failed reply shows a picture rather than only
            // hiding a spinner.
            TaskData F1 = new TaskData(TaskType.FirstLoad, true);
            QueryHandler task = Query.QueryResult;
            task.BeginInvoke(F1, CallBackUpdateUI, F1);
        }

        /// <summary>
        /// 滚动条滑到最下面会做的动作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ClickVScroll(object sender, _ChatListBox.ClickItemEventArgs e)
        {
            // Any exception here is swallowed, so a failed paging attempt leaves the panel as it
            // was.
            try
            {
                // Three guards prevent overlapping requests: no page has come back empty, no query
                // is running, and no spinner is showing. The spinner check covers the gap before
                // the pool thread sets Querying.
                if (!LastFlag && !Querying && !Controls.Contains(Loading))
                {
                    if (Controls.Contains(chatListBox1))
                    {
                        // Leaves a LoadingSize strip under the list. With a 542-px panel the list
                        // becomes 542−36−25 = 481 px high.
                        chatListBox1.Size = new Size(Width, this.Height - 36 - LoadingSize);
                        chatListBox1.Location = new System.Drawing.Point(0, 36);
                    }
                    if (!Controls.Contains(Loading))
                    {
                        Controls.Add(Loading);
                    }
                    Loading.Size = new System.Drawing.Size(LoadingSize, LoadingSize);
                    // Horizontally centred on the bottom edge, e.g. ((600−25)/2, 542−25) = (287,
                    // 517).
                    Loading.Location = new System.Drawing.Point((this.Width - Loading.Width) / 2, (this.Height - Loading.Height));
                    Loading.Active = true;
                    // FlipSearch makes the callback only hide the spinner when the reply is empty
                    // or fails.
                    TaskData F1 = new TaskData(TaskType.FlipSearch, true);
                    QueryHandler task = Query.QueryResult;
                    task.BeginInvoke(F1, CallBackUpdateUI, F1);
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// 用来设置这个界面里控件字体的大小的
        /// </summary>
        private void SetUIFont()
        {
            // Turning off auto-scaling keeps the pixel font below from being rescaled with the
            // system font.
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            // The size is given in pixels, so the title text stays the same height regardless of
            // screen DPI.
            this.label1.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
        }
        /// <summary>
        /// 把从服务器拿到的结果加入结果集合
        /// </summary>
        /// <returns></returns>
        private void PictureResolution(List<Func.NearByCloudSearch> List1)
        {
            // A null list throws here and is only logged, so nothing is added in that case.
            try
            {
                if (List1.Count > 0)
                {
                    // Appends items in reply order to the cache used by ClickItem.
                    for (int i = 0; i < List1.Count; i++)
                    {
                        CloudResult.Add(List1[i]);
                    }
                }
            }
            catch (Exception e)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   PictureResolution:" + e.Message);
                }
            }
        }
        /// <summary>
        /// Moves the panel from the loading or status state to the list state. It removes the
        /// status picture and spinner, attaches the list, and sizes it to the area below the title.
        /// </summary>
        private void UpdateUI()
        {
            try
            {
                // The callback calls this from a pool thread, so the control changes are
                // marshalled to the UI thread.
                if (this.InvokeRequired)
                {
                    this.Invoke((EventHandler)delegate
                    {
                        if (Controls.Contains(pic))
                        {
                            Controls.Remove(pic);
                        }
                        if (Controls.Contains(Loading))
                        {
                            Controls.Remove(Loading);
                            // Stopping the spinner after removal prevents it from animating while
                            // it is hidden.
                            Loading.Active = false;
                        }
                        if (!Controls.Contains(chatListBox1))
                        {
                            Controls.Add(chatListBox1);
                        }
                        // Full height below the title, as the paging strip is no longer needed.
                        chatListBox1.Size = new Size(Width, Height - 36);
                        chatListBox1.Location = new System.Drawing.Point(0, 36);
                    });

                }
                else
                {
                    if (Controls.Contains(pic))
                    {
                        Controls.Remove(pic);
                    }
                    if (Controls.Contains(Loading))
                    {
                        Controls.Remove(Loading);
                        Loading.Active = false;
                    }
                    if (!Controls.Contains(chatListBox1))
                    {
                        Controls.Add(chatListBox1);
                    }
                    chatListBox1.Size = new Size(Width, Height - 36);
                    chatListBox1.Location = new System.Drawing.Point(0, 36);
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   UpdateUI:" + ex.Message);
                }
            }
        }
        /// <summary>
        /// Used when a paging request brings nothing. Unlike UpdateUI it keeps the current items
        /// and only removes the bottom spinner, giving its strip back to the list.
        /// </summary>
        private void HideLoadingInFlipSearch()
        {
            if (this.InvokeRequired)
            {
                this.Invoke((EventHandler)delegate
                {
                    if (Controls.Contains(Loading))
                    {
                        Controls.Remove(Loading);
                    }
                    // Stopped even if the spinner was already removed, so it never keeps animating
                    // off-panel.
                    Loading.Active = false;
                    chatListBox1.Size = new Size(Width, Height - 36);
                    chatListBox1.Location = new System.Drawing.Point(0, 36);
                });


            }
            else
            {
                if (Controls.Contains(Loading))
                {
                    Controls.Remove(Loading);
                }
                Loading.Active = false;
                chatListBox1.Size = new Size(Width, Height - 36);
                chatListBox1.Location = new System.Drawing.Point(0, 36);
            }
        }

        /// <summary>
        /// Tells the callback which kind of request finished, which decides how an empty or failed
        /// reply is displayed.
        /// </summary>
        public enum TaskType
        {
            FlipSearch = 0,
            FirstLoad = 1,

        }
        /// <summary>
        /// State passed through BeginInvoke and read back from AsyncState in CallBackUpdateUI.
        /// </summary>
        public class TaskData
        {
            /// <summary>
            /// The field defaults to FirstLoad, but the constructor always overwrites it.
            /// </summary>
            public TaskType TaskName = TaskType.FirstLoad;
            public Boolean FirstLoad = false;
            public Dictionary<string, string> dic;
            public TaskData(TaskType TaskName1, Boolean FirstLoad1)
            {
                TaskName = TaskName1;
                FirstLoad = FirstLoad1;
            }
        }
        /// <summary>
        /// Runs on the pool thread when QueryResult ends. It branches on the reply: empty,
        /// login-required, items or zero items. Querying is reset on every path that returns.
        /// </summary>
        private void CallBackUpdateUI(IAsyncResult result)
        {
            try
            {
                string PictureResult;
                // EndInvoke yields QueryResult's string. Any exception thrown by QueryResult
                // surfaces here and is logged by the catch below.
                PictureResult = ((QueryHandler)(((System.Runtime.Remoting.Messaging.AsyncResult)result).AsyncDelegate)).EndInvoke(result);
                TaskData T1 = (TaskData)result.AsyncState;
                // An empty reply covers an HTTP failure and the case where no location could be
                // found for a nearby search.
                if (string.IsNullOrEmpty(PictureResult))
                {
                    // A failed paging request keeps the items already shown; a failed first load
                    // replaces the panel with the failure picture.
                    if (T1.TaskName == TaskType.FlipSearch)
                    {
                        HideLoadingInFlipSearch();
                    }
                    else
                    {
                        ShowGetListFaile();
                    }
                }
                else
                {
                    // QueryResult leaves currentpage unchanged for this reply, so the same page
                    // can be requested again after signing in.
                    if (PictureResult.Contains("需要登录"))
                    {
                        if (ShowTiShiKuang != null)
                        {
                            ShowTiShiKuang(ConstructPara.TishiKuangShowType.TokenInvalid, false);
                        }
                        // Reset before the early return, because the reset at the end of the
                        // method is skipped.
                        Querying = false;
                        return;
                    }
                    //清除图片集合中的内容
                    imageList1.Images.Clear();

                    List<Func.NearByCloudSearch> nearbyResults = null;
                    // Both branches parse the reply with the same function.
                    if (Labelname.Contains("附近"))
                    {

                        nearbyResults = Func.InitNearByCloudSearch(PictureResult);
                    }
                    else
                    {
                        nearbyResults = Func.InitNearByCloudSearch(PictureResult);
                    }
                    // Zero items is the end-of-data signal handled in the else branch below.
                    if (nearbyResults.Count > 0)
                    {
                        PictureResolution(nearbyResults);
                        Dictionary<string, string> headpath = new Dictionary<string, string>();
                        for (int i = 0; i < nearbyResults.Count; i++)
                        {
                            CloudResult.Add(nearbyResults[i]);

                            Image ConcernImage = Properties.Resources.guan_zhu_1;
                            Boolean Show = true;
                            // "1" marks a followed item. It gets the guan_zhu_4 image, and the
                            // last argument of ChatListItem is passed as false instead of true.
                            if (nearbyResults[i].isAttent == "1")
                            {
                                ConcernImage = Properties.Resources.guan_zhu_4;
                                Show = false;
                            }
                            Boolean Exit = false;
                            // Exit comes back true when a stored avatar exists. Otherwise the
                            // qi_ye_icon default is shown until a download replaces it.
                            Image ImageItem = Func.GetUserImage(nearbyResults[i].pubActId, Properties.Resources.qi_ye_icon, ref Exit);
                            if (Exit)
                            {
                                // Caching by pubActId avoids adding the same key twice. Reading it
                                // back gives the ImageList's 38×38 copy.
                                if (imageList1.Images.Keys.Contains(nearbyResults[i].pubActId) == false)
                                {
                                    imageList1.Images.Add(nearbyResults[i].pubActId, ImageItem);
                                }
                                ImageItem = imageList1.Images[nearbyResults[i].pubActId];
                            }
                            else
                            {
                                // Items with no avatar URL keep the default icon; each id is
                                // queued for download only once.
                                if (!string.IsNullOrEmpty(nearbyResults[i].avatar))
                                {
                                    if (headpath.ContainsKey(nearbyResults[i].pubActId) == false)
                                    {
                                        headpath.Add(nearbyResults[i].pubActId, nearbyResults[i].avatar);
                                    }
                                }
                            }
                            // pubActId is passed twice, as the second and last arguments.
                            // UpdateHeadImage later finds the item by that key.
                            _ChatListBox.ChatListItem chatitem = new _ChatListBox.ChatListItem(nearbyResults[i].pubActName, nearbyResults[i].pubActId, ImageItem, ConcernImage, Show, _ChatListBox.ListItemState.Concerd, "", nearbyResults[i].pubActId);
                            // Items are appended, so paging grows the list rather than replacing
                            // it.
                            chatListBox1.Items.Add(chatitem);
                        }
                        //刷新界面
                        UpdateUI();
                        if (headpath.Count > 0 && headpath.Count > 0)
                        {
                            foreach (string Key in headpath.Keys)
                            {
                                // A null download is skipped and the item keeps its default icon.
                                Image downloadedImage = Func.UriConverToImage(headpath[Key]);
                                if (downloadedImage != null)
                                {
                                    // Saved as <pubActId>.jpg in the temp image folder after
                                    // deleting any old file. File errors are ignored so the
                                    // on-screen update still happens.
                                    string imagePath = Key + ".jpg";
                                    imagePath = Path.Combine(Func.imagetemppath, imagePath);
                                    try
                                    {
                                        if (File.Exists(imagePath))
                                        {
                                            File.Delete(imagePath);
                                        }
                                        downloadedImage.Save(imagePath);
                                    }
                                    catch { }
                                    //添加进入以头像UUID作为key 的image 列表
                                    imageList1.Images.Clear();
                                    imageList1.Images.Add(Key, downloadedImage);
                                    //获取头像
                                    downloadedImage = imageList1.Images[Key];
                                    if (this.InvokeRequired)
                                    {
                                        // UpdateHeadImage touches the list box, so it runs on the
                                        // UI thread.
                                        this.Invoke((EventHandler)delegate
                                        {
                                            //更新头像
                                            chatListBox1.UpdateHeadImage(Key, downloadedImage);

                                        });
                                    }
                                    else
                                    {
                                        chatListBox1.UpdateHeadImage(Key, downloadedImage);
                                    }
                                }

                            }
                        }
                    }
                    else
                    {
                        // Blocks ClickVScroll from asking for more pages until Init resets the
                        // flag.
                        LastFlag = true;
                        // An empty later page only hides the paging spinner; an empty first page
                        // shows the "no result" picture.
                        if (T1.TaskName == TaskType.FlipSearch)
                        {
                            HideLoadingInFlipSearch();
                        }
                        else
                        {
                            ShowNoResult();
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                if (Func.LogErrorWrite)
                {
                    // Exceptions from parsing, drawing or the query itself end here. Querying is
                    // still reset on the next line.
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   NearCloudOrGuessIntersetCallBackUpdateUI:" + ex.Message);
                }
            }
            // Clearing this lets ClickVScroll start the next page request.
            Querying = false;
        }
        /// <summary>
        /// 点击聊天面板中的按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClickItem(object sender, _ChatListBox.ClickItemEventArgs e)
        {
            try
            {
                if (e.Type == _ChatListBox.ClickType.Concerd)
                {
                    if (ClickConcerd != null)
                    {
                        // Finds the cached server record for the clicked item by pubActId; if none
                        // is found, nothing is raised.
                        Func.NearByCloudSearch cn = CloudResult.Where(item => item.pubActId == e.EnterInfo.pubActId).FirstOrDefault();
                        if (cn != null)
                        {
                            // Rebuilds the event args from the cached record, passing the literal
                            // "1" where the Remove branch passes the record's isAttent value.
                            _ChatListBox.ClickItemEventArgs E1 = new _ChatListBox.ClickItemEventArgs(null, cn.intro, "1", cn.pubActId, cn.pubActName, cn.telephone, cn.verified, _ChatListBox.ClickType.Concerd, cn.addr, _ChatListBox.ListItemState.Added, "");
                            ClickConcerd(sender, E1);
                        }
                    }
                }
                else if (e.Type == _ChatListBox.ClickType.Remove)
                {
                    if (ClickConcerd != null)
                    {
                        // Looks up the same cached record by pubActId; any exception on this path
                        // is only logged by the catch.
                        Func.NearByCloudSearch cn = CloudResult.Where(item => item.pubActId == e.EnterInfo.pubActId).FirstOrDefault();
                        _ChatListBox.ClickItemEventArgs E1 = new _ChatListBox.ClickItemEventArgs(null, cn.intro, cn.isAttent, cn.pubActId, cn.pubActName, cn.telephone, cn.verified, _ChatListBox.ClickType.Remove, cn.addr, _ChatListBox.ListItemState.Added, "");
                        ClickConcerd(sender, E1);
                    }
                }

            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   NreadCloudClickItem:" + ex.Message);
                }
            }

        }
        /// <summary>
        /// Clears the list, spinner and old picture, then centres a new 88×110 "no result" picture.
        /// On a 600×542 panel it sits at ((600−88)/2, (542−110−37)/2) = (256, 197).
        /// </summary>
        private void ShowNoResult()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke((EventHandler)delegate
                    {
                        if (Controls.Contains(chatListBox1))
                        {
                            Controls.Remove(chatListBox1);
                        }
                        if (Controls.Contains(Loading))
                        {
                            Controls.Remove(Loading);
                        }
                        if (Controls.Contains(pic))
                        {
                            Controls.Remove(pic);
                        }
                        // A fresh PictureBox is made each time; the earlier one is only removed
                        // from Controls.
                        pic = null;
                        pic = new PictureBox();
                        pic.Image = Properties.Resources.zan_wu_jie_guo;
                        if (!Controls.Contains(pic))
                        {
                            Controls.Add(pic);
                        }
                        pic.Size = new Size(88, 110);
                        pic.Location = new Point((Width - 88) / 2, (Height - 110 - 37) / 2);
                    });


                }
                else
                {
                    if (Controls.Contains(chatListBox1))
                    {
                        Controls.Remove(chatListBox1);
                    }
                    if (Controls.Contains(Loading))
                    {
                        Controls.Remove(Loading);
                    }
                    if (Controls.Contains(pic))
                    {
                        Controls.Remove(pic);
                    }
                    pic = null;
                    pic = new PictureBox();
                    pic.Image = Properties.Resources.zan_wu_jie_guo;
                    if (!Controls.Contains(pic))
                    {
                        Controls.Add(pic);
                    }
                    pic.Size = new Size(88, 110);
                    pic.Location = new Point((Width - 88) / 2, (Height - 110 - 37) / 2);
                }
            }
            catch (Exception ex)
            {

                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   NearCloudShowNoResult:" + ex.Message);
                }
            }
        }
        /// <summary>
        /// Shows the "cannot connect" image in the shared picture, creating it only if the field is
        /// null. The image is stretched to 98×110.
        /// </summary>
        private void ShowNetWorkAnomaly()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke((EventHandler)delegate
                    {
                        if (Controls.Contains(chatListBox1))
                        {
                            Controls.Remove(chatListBox1);
                        }
                        if (Controls.Contains(Loading))
                        {
                            Controls.Remove(Loading);
                        }
                        if (Controls.Contains(pic))
                        {
                            Controls.Remove(pic);
                        }
                        if (pic == null)
                        {
                            pic = new PictureBox();
                        }
                        pic.Image = Properties.Resources.wu_fa_lian_jie_fu_wu_qi;
                        Controls.Add(pic);
                        pic.Size = new Size(98, 110);
                        pic.SizeMode = PictureBoxSizeMode.StretchImage;
                        pic.Location = new Point((Width - 98) / 2, (Height - 110 - 37) / 2);
                    });


                }
                else
                {
                    if (Controls.Contains(chatListBox1))
                    {
                        Controls.Remove(chatListBox1);
                    }
                    if (Controls.Contains(Loading))
                    {
                        Controls.Remove(Loading);
                    }
                    if (Controls.Contains(pic))
                    {
                        Controls.Remove(pic);
                    }
                    if (pic == null)
                    {
                        pic = new PictureBox();
                    }
                    pic.Image = Properties.Resources.wu_fa_lian_jie_fu_wu_qi;
                    Controls.Add(pic);
                    pic.Size = new Size(98, 110);
                    pic.SizeMode = PictureBoxSizeMode.StretchImage;
                    pic.Location = new Point((Width - 98) / 2, (Height - 110 - 37) / 2);
                }
            }
            catch (Exception ex)
            {

                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(System.DateTime.Now.ToString("HH:mm:ss") + "   NearCloudShowNetWorkAnomaly:" + ex.Message);
                }
            }

        }
        /// <summary>
        /// Shows the "list failed" picture centred below the title. Unlike ShowNoResult it reuses
        /// the existing PictureBox and centres the image inside it.
        /// </summary>
        private void ShowGetListFaile()
        {
            // The constructor calls this on the UI thread and the callback from a pool thread, so
            // both paths are needed.
            if (this.InvokeRequired)
            {
                this.Invoke((EventHandler)delegate
                {
                    if (Controls.Contains(chatListBox1))
                    {
                        Controls.Remove(chatListBox1);
                    }
                    if (Controls.Contains(Loading))
                    {
                        Controls.Remove(Loading);
                    }
                    if (Controls.Contains(pic))
                    {
                        Controls.Remove(pic);
                    }
                    if (pic == null)
                    {
                        pic = new PictureBox();
                    }
                    pic.Size = new Size(98, 110);
                    pic.SizeMode = PictureBoxSizeMode.CenterImage;
                    pic.Margin = new Padding(0);
                    pic.Padding = new Padding(0);
                    pic.Image = Properties.Resources.huo_qu_lie_biao_shi_bai;
                    Controls.Add(pic);
                    // Centred using pic.Width, which was set to 98 just above.
                    pic.Location = new Point((Width - pic.Width) / 2, (Height - 110 - 37) / 2);
                });

            }
            else
            {
                if (Controls.Contains(chatListBox1))
                {
                    Controls.Remove(chatListBox1);
                }
                if (Controls.Contains(Loading))
                {
                    Controls.Remove(Loading);
                }
                if (Controls.Contains(pic))
                {
                    Controls.Remove(pic);
                }
                if (pic == null)
                {
                    pic = new PictureBox();
                }
                pic.Size = new Size(98, 110);
                pic.SizeMode = PictureBoxSizeMode.CenterImage;
                pic.Margin = new Padding(0);
                pic.Padding = new Padding(0);
                pic.Image = Properties.Resources.huo_qu_lie_biao_shi_bai;
                Controls.Add(pic);
                pic.Location = new Point((Width - pic.Width) / 2, (Height - 110 - 37) / 2);
            }
        }

        /// <summary>
        /// Re-lays out the title, list and spinner on every paint so they follow resizes.
        /// </summary>
        private void SearchByArea_Paint(object sender, PaintEventArgs e)
        {
            label1.Size = new System.Drawing.Size(Width, 36);
            label1.Location = new System.Drawing.Point(0, 0);
            // Spinner and list together mean a page is loading, so the spinner goes in a bottom
            // strip. A spinner alone means a first load, so it is centred below the title.
            if (Controls.Contains(Loading))
            {
                if (Controls.Contains(chatListBox1))
                {
                    chatListBox1.Size = new Size(Width, this.Height - 36 - LoadingSize);
                    chatListBox1.Location = new System.Drawing.Point(0, 36);
                    Loading.Size = new System.Drawing.Size(LoadingSize, LoadingSize);
                    Loading.Location = new System.Drawing.Point((this.Width - Loading.Width) / 2, (this.Height - Loading.Height));
                }
                else
                {
                    // This resizes the first-load spinner to LoadingSize.
                    Loading.Size = new System.Drawing.Size(LoadingSize, LoadingSize);
                    Loading.Location = new System.Drawing.Point((this.Width - Loading.Width) / 2, ((this.Height - Loading.Height - 36) / 2));
                }
            }
            else
            {
                if (Controls.Contains(chatListBox1))
                {
                    chatListBox1.Size = new Size(Width, Height - 36);
                    chatListBox1.Location = new System.Drawing.Point(0, 36);
                }
            }
        }
        /// <summary>
        /// Nested and static, so it works only from the shared static fields (Labelname,
        /// currentpage, pageSize, Querying), which is why those fields are static.
        /// </summary>
        private class Query
        {
            /// <summary>
            /// Runs on a pool thread. It builds the request from the label and paging state, posts
            /// it, and returns the raw reply, or "" when no location could be found.
            /// </summary>
            public static string QueryResult(TaskData task)
            {
                // Set at the start and cleared by CallBackUpdateUI, so ClickVScroll cannot start a
                // second request while this one runs.
                Querying = true;
                string Para = "";
                string url = Func.Search + "/webPP/api/pubAct/getNearbyPubAct";
                // The same label test decides both which endpoint is used and how the callback
                // handles the result.
                if (Labelname.Contains("附近"))
                {
                    // A negative coordinate is treated as "no location yet"; an IP-based lookup is
                    // tried before the first nearby request.
                    if (Func.AutoLoginPara1.Lat < 0 || Func.AutoLoginPara1.Lng < 0)
                    {
                        double Lng = -1;
                        double Lat = -1;
                        IPAdressHelper.GetMyLocation(ref Lng, ref Lat);
                        // A longitude that is not positive counts as a failed lookup. The empty
                        // return makes the callback show its failure state.
                        if (Lng > 0)
                        {
                            XmlHelper.UpdateIpPara(Func.SettingTablename, Func.databasecfg, Lng.ToString(), Lat.ToString());
                            Func.AutoLoginPara1.Lat = Lng;
                            Func.AutoLoginPara1.Lng = Lat;
                        }
                        else
                        {
                            return "";
                        }
                    }
                    // memId is converted to int here; a non-numeric value throws, and the callback
                    // logs the exception.
                    Para = JsonConvert.SerializeObject(new Dictionary<object, object>
                    {
                        {"memId",Convert.ToInt32(Func.PersonInfo.memId)},
                        {"ppId",0},
                       {"token",Func.PersonInfo.token },
                       {"name","" },
                       {"lat",Func.AutoLoginPara1.Lat },
                       {"lng",Func.AutoLoginPara1.Lng },
                 {"page",currentpage },
               {"pageSize",pageSize }
                    });

                }
                else
                {
                    // The non-nearby branch queries a fixed provider type and group instead of
                    // coordinates.
                    url = Func.Search + "/webPP/api/cloud/provider/QueryProviderByTypeNameInterface";
                    Para = JsonConvert.SerializeObject(new Dictionary<object, object>
                    {
                        {"memId",Convert.ToInt32(Func.PersonInfo.memId)},
                        {"ppId",0},
                       {"token",Func.PersonInfo.token },
                       {"type","1" },
                       {"group_id","6" },
                     {"page",currentpage },
                    {"pageSize",pageSize }
                    });

                }

                // Both endpoints are posted the same way; the returned string is passed to the
                // callback unparsed.
                string pictureResult = http.HttpPost(url, Para);
                if (string.IsNullOrEmpty(pictureResult))
                {
                    return pictureResult;
                }
                else
                {
                    if (pictureResult.Contains("需要登录"))
                    {
                        return pictureResult;
                    }
                    else
                    {
                        // The page only advances on a usable reply. For example page 1 succeeds,
                        // currentpage becomes 2, and the next scroll asks for page 2; empty or
                        // login-required replies leave it at 1.
                        currentpage++;
                    }
                    return pictureResult;
                }
            }
        }

        /// <summary>
        /// Clears the list box's pressed-down highlight when the pointer leaves it, so no item
        /// stays shown as pressed.
        /// </summary>
        private void chatListBox1_MouseLeave(object sender, EventArgs e)
        {
            chatListBox1.ClearPressDown();
        }
    }
}
