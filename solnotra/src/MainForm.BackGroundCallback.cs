/*
 * Handles each finished background query and drives a chain of them. Each branch reads the query
 * type from the async state. It applies the returned string to the form's cached lists, local
 * database flags and right-hand panels, and often starts the next query with this same method as
 * callback. A start-up run goes login → IP analysis → concerned companies → head images → own info
 * → friends → groups → per-company modules, one company per round trip, → special follows, where
 * the chain ends. Callbacks arrive on a thread-pool thread, so panel updates are marshalled with
 * Invoke and shared lists are guarded by the form's lock objects.
 */
using Aliyun.OSS;
using Aliyun.OSS.Common;
using AxWMPLib;
using CCWin;
using solnotra.Tool;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using _CUSTOM_CONTROLS;

namespace solnotra
{
    public partial class MainForm : CCWin.SkinMain
    {
        #region 后台任务备份
        /// <summary>
        /// 
        /// 后台任务
        /// </summary>
        /// <param name="result"></param>
        private void CallBackGroundUpdateUI(IAsyncResult result)
        {
            // The whole method sits in one try, so a failure in any branch is logged instead of
            // escaping onto the thread-pool thread that runs this callback; an exception that
            // reaches the catch also means the next query of the chain is never started.
            try
            {
                // EndInvoke on the delegate that started the query returns its string result; the
                // cast through AsyncResult is how the callback gets that delegate back, since only
                // the IAsyncResult is passed in. r may be null or empty, and several branches
                // treat that as keeping the cached data.
                string r = ((QueryBackGroundHandler)((System.Runtime.Remoting.Messaging.AsyncResult)result).AsyncDelegate).EndInvoke(result);
                // The same QueryPara is passed both as the query argument and as the async state,
                // so task tells which branch to run and carries FirsLoad and the company id and
                // name.
                QueryPara task = (QueryPara)result.AsyncState;
                // Each branch starts at most one new query with this method as callback, so only
                // one query of the chain is in flight at a time.
                if (task.SearchType11 == SearchQueryType.LoginRemotedesktopServer)
                {
                    // The login result is not read; its completion only triggers IP analysis.
                    QueryPara par = new QueryPara(null, 1, null, null, SearchQueryType.IPAnalyze);
                    new QueryBackGroundHandler(BackGroundQuery.QueryResult).BeginInvoke(par, new AsyncCallback(CallBackGroundUpdateUI), par);

                }
                else if (task.SearchType11 == SearchQueryType.IPAnalyze)
                {
                    // FirsLoad marks the start-up chain, so the concerned-company branch goes on
                    // to the head-image query afterwards.
                    QueryPara par = new QueryPara(null, 1, null, null, SearchQueryType.GetMyConcerd);
                    par.FirsLoad = true;
                    new QueryBackGroundHandler(BackGroundQuery.QueryResult).BeginInvoke(par, new AsyncCallback(CallBackGroundUpdateUI), par);
                }
                else if (task.SearchType11 == SearchQueryType.GetMyConcerd)
                {
                    // ts is filled by Func.MyConcerd through ref; a positive value decides below
                    // whether the left list keeps its selection and whether head images are
                    // downloaded.
                    int ts = 0;
                    // The selection is read before the lists are rebuilt, so it can be restored
                    // and matched against the new MyConcerd afterwards.
                    string select = chatListBox1.GetSelectedItem();
                    if (string.IsNullOrEmpty(r))
                    {
                        // With no data, the left list is redrawn only when the common tab with the
                        // concerned-companies label is active and chatListBox1 is not already
                        // placed in Panel1.
                        if (SelectedIndex == panelleft.Controls.IndexOf(this.pictureBoxchangyong) && NavigationIndex == this.panelnavigation.Controls.IndexOf(this.labelconcerd) && !splitContainer1.Panel1.Controls.Contains(chatListBox1))
                        {
                            UpdateUILeftMyConcerd(-1, select);
                        }
                        // The switch panel is reset to its empty state, mode 0, only when nothing
                        // is cached; an earlier cached list stays on screen.
                        if (MyConcerd == null || MyConcerd.Count == 0)
                        {
                            if (this.InvokeRequired)
                            {
                                this.Invoke(new EventHandler(delegate (object objj, EventArgs ee)
                                {
                                    (RightPanelForm[PanelName.SwitchMyCompany] as RightPanel.SwitchMyCompany).Init(null, 0);
                                }));
                            }
                            else
                            {
                                (RightPanelForm[PanelName.SwitchMyCompany] as RightPanel.SwitchMyCompany).Init(null, 0);
                            }
                        }
                    }
                    else if (r.Contains(ErrorInfo))
                    {
                        // After the return to login, FirsLoad below is still checked, so the
                        // start-up chain can still go on.
                        FormBackToLogin();
                    }
                    else
                    {
                        // The get-data flag is written to the local database first, then the
                        // parsed list is saved and copied into MyConcerd, the field the UI code
                        // below reads.
                        XmlHelper4.UpdateGetDataFlag(Func.UpdatedDataTabel, Func.database, "GetMyConcerdCompanyFlag");
                        List<Func.MyConcerdEnterPriseInfo> businessInfoList = new List<Func.MyConcerdEnterPriseInfo>();
                        businessInfoList = Func.MyConcerd(r, ref ts);
                        SavaMyConcerd(businessInfoList);
                        CopyMyConcerd(businessInfoList, out MyConcerd);
                        bool updateright = false;
                        // The current view is identified by comparing the stored indexes with the
                        // control indexes of the left picture box and navigation labels.
                        if (SelectedIndex == panelleft.Controls.IndexOf(this.pictureBoxchangyong))
                        {
                            if (NavigationIndex == this.panelnavigation.Controls.IndexOf(this.labelcommonly))
                            {
                                bool change = false;
                                // change reports whether the common panel's content changed; when
                                // it did not, the right panel is switched to the company logo.
                                UpdateLeftCommonPanel("", out change);
                                if (!change)
                                {
                                    Control logo = RightPanelForm[PanelName.CompanyLogo];
                                    UpdateRightPanel(false, logo);
                                }
                            }
                            if (NavigationIndex == this.panelnavigation.Controls.IndexOf(this.labelconcerd))
                            {
                                // A positive ts redraws the list in mode 1, keeping the previous
                                // selection; otherwise mode 0 is used with no selection.
                                if (ts > 0)
                                {
                                    UpdateUILeftMyConcerd(1, select);
                                }
                                else
                                {
                                    UpdateUILeftMyConcerd(0, "");
                                }
                            }

                            if (NavigationIndex == this.panelnavigation.Controls.IndexOf(this.labelcommonly) || NavigationIndex == this.panelnavigation.Controls.IndexOf(this.labelconcerd))
                            {
                                // If the previously selected company is gone from the new list,
                                // updateright makes the right panel fall back to the logo below;
                                // if it is still there, its profile card is rebuilt.
                                if (!string.IsNullOrEmpty(select))
                                {
                                    Func.MyConcerdEnterPriseInfo cmp = MyConcerd.Where(item => item.pubActId == select).FirstOrDefault();
                                    if (cmp == null)
                                    {
                                        updateright = true;
                                    }
                                    else
                                    {
                                        Func.EnterpriseCard enterpriseCard = new Func.EnterpriseCard(cmp);
                                        // imageList2 is used only as scratch space here and is
                                        // cleared before and after, so it holds no image between
                                        // calls.
                                        imageList2.Images.Clear();
                                        Image tempimg = Properties.Resources.qi_ye_icon_big;
                                        bool down = false;
                                        // GetUserImage returns the default big company icon unless
                                        // down comes back true, in which case the returned image
                                        // is the company's own picture and gets styled.
                                        Image imgexist = Func.GetUserImage(enterpriseCard.pubActId, tempimg, ref down);
                                        Image targetimg11 = imgexist;
                                        if (down)
                                        {
                                            imageList2.Images.Add(enterpriseCard.pubActId, imgexist);
                                            // The clone gives the corner rounding and the card
                                            // their own copy, separate from the entry in
                                            // imageList2, which is cleared again before the card
                                            // is shown.
                                            targetimg11 = (Image)imageList2.Images[enterpriseCard.pubActId].Clone();
                                            Color shadowColor = Color.White;
                                            // The four calls round each corner in turn with
                                            // argument 1 and white as the colour, each taking the
                                            // previous call's output.
                                            targetimg11 = ImageOperation1.CreateRoundedCorner(
                                                targetimg11, ImageOperation1.RoundRectanglePosition.TopLeft, 1, shadowColor);
                                            targetimg11 = ImageOperation1.CreateRoundedCorner(
                                                targetimg11, ImageOperation1.RoundRectanglePosition.TopRight, 1, shadowColor);
                                            targetimg11 = ImageOperation1.CreateRoundedCorner(
                                                targetimg11, ImageOperation1.RoundRectanglePosition.BottomLeft, 1, shadowColor);
                                            targetimg11 = ImageOperation1.CreateRoundedCorner(
                                                targetimg11, ImageOperation1.RoundRectanglePosition.BottomRight, 1, shadowColor);
                                        }
                                        enterpriseCard.img = targetimg11;
                                        enterpriseCard.state = 1;
                                        imageList2.Images.Clear();
                                        // Invoke runs Init on the UI thread when this callback is
                                        // on a worker thread; otherwise the call is made directly.
                                        // The same pattern is used for the panel Init calls
                                        // throughout this method.
                                        if (this.InvokeRequired)
                                        {
                                            this.Invoke(new EventHandler(delegate (object objj, EventArgs ee)
                                            {
                                                (RightPanelForm[PanelName.EnterpriseProfile] as EnterpriseProfile).Init(enterpriseCard);
                                            }));
                                        }
                                        else
                                        {
                                            (RightPanelForm[PanelName.EnterpriseProfile] as EnterpriseProfile).Init(enterpriseCard);
                                        }
                                    }
                                }
                            }
                        }
                        // After a successful result, the switch panel gets the refreshed list in
                        // mode 1, and the logo replaces Panel2's contents only when the selected
                        // company vanished.
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new EventHandler(delegate (object objj, EventArgs ee)
                            {
                                (RightPanelForm[PanelName.SwitchMyCompany] as RightPanel.SwitchMyCompany).Init(MyConcerd, 1);
                                if (updateright)
                                {
                                    splitContainer1.Panel2.Controls.Clear();
                                    Control logo = RightPanelForm[PanelName.CompanyLogo];
                                    splitContainer1.Panel2.Controls.Add(logo);
                                }
                            }));
                        }
                        else
                        {
                            (RightPanelForm[PanelName.SwitchMyCompany] as RightPanel.SwitchMyCompany).Init(MyConcerd, 1);
                            if (updateright)
                            {
                                splitContainer1.Panel2.Controls.Clear();
                                Control logo = RightPanelForm[PanelName.CompanyLogo];
                                splitContainer1.Panel2.Controls.Add(logo);
                            }
                        }
                        // Head images are downloaded only when ts is positive and the flag is not
                        // yet "2". This branch sets the flag to "2" at its end, so a later
                        // successful result here skips the download unless the flag is reset
                        // elsewhere.
                        if (ts > 0 && UpdateDataFlag.GetMyConcerdCompanyFlag != "2")
                        {
                            Dictionary<string, Image> listpic = new Dictionary<string, Image>();
                            // listpic is filled by DownloadPicture and applied to the chat list,
                            // but only in the concerned-company view, and always to the switch
                            // panel.
                            DownloadPicture(PanelName.SwitchMyCompany, out listpic);
                            if (SelectedIndex == panelleft.Controls.IndexOf(this.pictureBoxchangyong) && NavigationIndex == this.panelnavigation.Controls.IndexOf(this.labelconcerd))
                            {
                                UpdateUIChatListHeadImage(listpic);
                            }
                            (RightPanelForm[PanelName.SwitchMyCompany] as RightPanel.SwitchMyCompany).CompanyUpdateHeadImage(listpic);
                        }
                        // Commonly entries are reconciled against the new MyConcerd before the
                        // flag is set.
                        UpdateCommonlyAccordingMyConcerd();
                        UpdateDataFlag.GetMyConcerdCompanyFlag = "2";
                    }
                    // Only the start-up chain continues from here; a query without FirsLoad stops
                    // after this branch.
                    if (task.FirsLoad)
                    {
                        // The head-image step uses nothing from its own result except to start
                        // GetMyInfo, so it runs between these two queries.
                        QueryPara headImageQuery = new QueryPara(null, 1, null, null, SearchQueryType.UpdateMyConcerdHeadImage);
                        headImageQuery.FirsLoad = true;
                        new QueryBackGroundHandler(BackGroundQuery.QueryResult).BeginInvoke(headImageQuery, new AsyncCallback(CallBackGroundUpdateUI), headImageQuery);
                    }
                }
                else if (task.SearchType11 == SearchQueryType.GetMyInfo)
                {
                    // picturename stays empty when r is empty, which skips the avatar work but
                    // still lets the chain go on to friends.
                    string picturename = "";
                    if (!string.IsNullOrEmpty(r))
                    {
                        DataType.MemberInfo member = new DataType.MemberInfo(r);
                        picturename = member.avatar;
                        Func.UpdateMyInfo(member);
                    }
                    if (!string.IsNullOrEmpty(picturename))
                    {
                        // A null image from UriConverToImage skips saving and the profile picture
                        // update.
                        Image bitmapimage = Func.UriConverToImage(picturename);
                        if (bitmapimage != null)
                        {
                            // Delete or save failures are swallowed here, so a bad avatar file
                            // does not stop the chain from reaching the friend query.
                            try
                            {
                                // The avatar is stored under memId plus ".jpg" in the temp image
                                // folder; any existing file is deleted first, then the new image
                                // is saved.
                                string computerpicturepath = Func.PersonInfo.memId + ".jpg";
                                computerpicturepath = System.IO.Path.Combine(Func.imagetemppath, computerpicturepath);
                                if (System.IO.File.Exists(computerpicturepath))
                                {
                                    System.IO.File.Delete(computerpicturepath);
                                }
                                bitmapimage.Save(computerpicturepath);
                                UpdateMyPicture(bitmapimage);
                            }
                            catch
                            {
                            }
                        }
                    }
                    // GetMyFriend is started with FirsLoad true whatever task.FirsLoad was, so any
                    // GetMyInfo completion leads on through friends, groups, modules and special
                    // follows.
                    QueryPara para = new QueryPara(null, 1, null, null, SearchQueryType.GetMyFriend);
                    para.FirsLoad = true;
                    new QueryBackGroundHandler(BackGroundQuery.QueryResult).BeginInvoke(para, new AsyncCallback(CallBackGroundUpdateUI), para);
                }
                else if (task.SearchType11 == SearchQueryType.GetMyFriend)
                {
                    // Once the friend flag is "2", results are not applied again; only the
                    // FirsLoad continuation below runs.
                    if (UpdateDataFlag.GetMyFriendFlag != "2")
                    {
                        // An empty result shows the cached MyFriend in mode 0 without changing it.
                        if (string.IsNullOrEmpty(r))
                        {
                            if (this.InvokeRequired)
                            {
                                this.Invoke(new EventHandler(delegate (object objj, EventArgs ee)
                                {
                                    (RightPanelForm[PanelName.MyFriend] as RightPanel.MyFriend).Init(MyFriend, 0);
                                }));
                            }
                            else
                            {
                                (RightPanelForm[PanelName.MyFriend] as RightPanel.MyFriend).Init(MyFriend, 0);
                            }
                        }
                        else if (r.Contains(ErrorInfo))
                        {
                            FormBackToLogin();
                        }
                        else
                        {
                            // Setting the flag here makes this the only friend result applied
                            // while the flag stays "2"; it is persisted before MyFriend is
                            // replaced and saved locally.
                            UpdateDataFlag.GetMyFriendFlag = "2";
                            XmlHelper4.UpdateGetDataFlag(Func.UpdatedDataTabel, Func.database, "GetMyFriendFlag");
                            MyFriend = Func.MyFriend(r);
                            SaveMyFriend(MyFriend);
                            if (this.InvokeRequired)
                            {
                                this.Invoke(new EventHandler(delegate (object objj, EventArgs ee)
                                {
                                    (RightPanelForm[PanelName.MyFriend] as RightPanel.MyFriend).Init(MyFriend, 1);
                                }));
                            }
                            else
                            {
                                (RightPanelForm[PanelName.MyFriend] as RightPanel.MyFriend).Init(MyFriend, 1);
                            }
                            Dictionary<string, Image> listpic = new Dictionary<string, Image>();
                            Dictionary<string, string> listname = new Dictionary<string, string>();
                            DownloadPicture(PanelName.MyFriend, out listpic);
                            // listname is filled by UpadteCacheCommonlyFriendName from MyFriend
                            // and passed to chatListBox1.UpdateNickName below.
                            UpadteCacheCommonlyFriendName(MyFriend, out listname);
                            if (SelectedIndex == panelleft.Controls.IndexOf(this.pictureBoxtongxunlu))
                            {
                                if (listpic != null && listpic.Count > 0)
                                {
                                    string index = chatListBox1.GetSelectedItem();
                                    if (!string.IsNullOrEmpty(index))
                                    {
                                        // The friend panel's images are updated in place only when
                                        // item "0" is selected and Panel2's first control carries
                                        // that fixed name.
                                        if (index == "0" && splitContainer1.Panel2.Controls.Count > 0 && splitContainer1.Panel2.Controls[0].Name == "电子人好友")
                                        {
                                            (splitContainer1.Panel2.Controls[0] as RightPanel.MyFriend).UpdateMyFriendImage(listpic);
                                        }
                                    }
                                }
                            }
                            if (SelectedIndex == panelleft.Controls.IndexOf(this.pictureBoxxiaoxi))
                            {
                                // Chat list head images and nicknames are changed under
                                // chatlistboxobject, the same lock taken at the group and
                                // special-follow steps.
                                lock (chatlistboxobject)
                                {
                                    UpdateUIChatListHeadImage(listpic);
                                    chatListBox1.UpdateNickName(listname);
                                }
                            }
                            // Commonly friends and new friends are reconciled against the new list
                            // last, after the panels have the data.
                            UpdateCommonlyFriendAndNewFriendAccordingMyFriend();
                        }
                    }
                    if (task.FirsLoad)
                    {
                        // The group query carries FirsLoad on, so its branch continues to the
                        // module chain.
                        QueryPara groupQuery = new QueryPara(null, 1, null, null, SearchQueryType.GetGroup);
                        groupQuery.FirsLoad = true;
                        new QueryBackGroundHandler(BackGroundQuery.QueryResult).BeginInvoke(groupQuery, new AsyncCallback(CallBackGroundUpdateUI), groupQuery);
                    }
                }
                else if (task.SearchType11 == SearchQueryType.GetGroup)
                {
                    // Same guard as friends: a group result is applied only while GetMyGroupFlag
                    // is not "2".
                    if (UpdateDataFlag.GetMyGroupFlag != "2")
                    {
                        if (string.IsNullOrEmpty(r))
                        {
                            if (MyGroupInfo == null || MyGroupInfo.Count == 0)
                            {
                                if (this.InvokeRequired)
                                {
                                    this.Invoke(new EventHandler(delegate (object objj, EventArgs ee)
                                    {
                                        (RightPanelForm[PanelName.MyGroup] as RightPanel.MyGroup).Init(null, 0);
                                    }));
                                }
                                else
                                {
                                    (RightPanelForm[PanelName.MyGroup] as RightPanel.MyGroup).Init(null, 0);
                                }
                            }
                        }
                        else if (r.Contains(ErrorInfo))
                        {
                            FormBackToLogin();
                        }
                        else
                        {
                            UpdateDataFlag.GetMyGroupFlag = "2";
                            XmlHelper4.UpdateGetDataFlag(Func.UpdatedDataTabel, Func.database, "GetMyGroupFlag");
                            // Groups are parsed, written to the local table and their ids saved as
                            // commonly chats, with true as the first argument, before the panel is
                            // initialised.
                            MyGroupInfo = Func.InitGroupResult(r);
                            XmlHelper4.UpdateMyGroup(Func.GroupAndPersonInfoTabelName, Func.database, MyGroupInfo);
                            SaveCommonlyChats(true, MyGroupInfo.Select(g => g.groupId));
                            if (this.InvokeRequired)
                            {
                                this.Invoke(new EventHandler(delegate (object objj, EventArgs ee)
                                {
                                    (RightPanelForm[PanelName.MyGroup] as RightPanel.MyGroup).Init(MyGroupInfo, 1);
                                }));
                            }
                            else
                            {
                                (RightPanelForm[PanelName.MyGroup] as RightPanel.MyGroup).Init(MyGroupInfo, 1);
                            }
                            Dictionary<string, Image> listpic = new Dictionary<string, Image>();
                            DownloadPicture(PanelName.MyGroup, out listpic);
                            (RightPanelForm[PanelName.MyGroup] as RightPanel.MyGroup).UpdateMyGroupImage(listpic);
                            if (SelectedIndex == panelleft.Controls.IndexOf(this.pictureBoxxiaoxi))
                            {
                                lock (chatlistboxobject)
                                {
                                    UpdateUIChatListHeadImage(listpic);
                                }
                            }
                            // LockCommonlyFriend guards the commonly-friend data while it is
                            // reconciled against the groups.
                            lock (LockCommonlyFriend)
                            {
                                UpdateCommonlyFriendAccordingMyGroup(MyGroupInfo);
                            }
                        }
                    }
                    if (task.FirsLoad)
                    {
                        // The module chain starts with Func.Mylistitem's id and name;
                        // task.pubActId carries them back so the result can be matched against
                        // Commonly.
                        QueryPara moduleQuery = new QueryPara(null, 1, Func.Mylistitem.pubActId, Func.Mylistitem.pubActName, SearchQueryType.GetCommonlyModule);
                        new QueryBackGroundHandler(BackGroundQuery.QueryResult).BeginInvoke(moduleQuery, new AsyncCallback(CallBackGroundUpdateUI), moduleQuery);
                    }
                }
                else if (task.SearchType11 == SearchQueryType.GetCommonlyModule)
                {
                    // r is one JSON object read for isUse, Module and YuanCheng. A null r or a
                    // missing key throws here, the outer catch logs it, and no further module or
                    // special-follow query is started.
                    JObject jo = JObject.Parse(r);
                    string isuse = jo["isUse"].ToString();
                    string module = jo["Module"].ToString();
                    string RemoteInfo = jo["YuanCheng"].ToString();
                    // ErrorInfo in any of the three parts returns to login and exits, so the chain
                    // of company queries stops.
                    if (isuse.Contains(ErrorInfo) || module.Contains(ErrorInfo) || RemoteInfo.Contains(ErrorInfo))
                    {
                        FormBackToLogin();
                        return;
                    }
                    // The company is marked finished before anything else uses the result, so the
                    // next-company search at the end does not pick it again, even when isuse is
                    // empty.
                    var one = Commonly.Where(item11 => item11.pubActId == task.pubActId).FirstOrDefault();
                    if (one != null)
                    {
                        lock (LockCommonly)
                        {
                            int t = Commonly.IndexOf(one);
                            Commonly[t].RefreshFinished = true;
                        }
                    }
                    if (!string.IsNullOrEmpty(isuse))
                    {
                        bool limit = false;
                        // isuse "1" sets limit, which becomes FullAmount on Mylistitem and on the
                        // matching Commonly entry. Any other non-empty value gives false, and if
                        // the company is in YeWuQuanWeiDuList its map is replaced with an empty
                        // one and the left button is refreshed.
                        if (isuse == "1")
                        {
                            limit = true;
                        }
                        else
                        {
                            if (YeWuQuanWeiDuList.ContainsKey(task.pubActId))
                            {
                                UpdateQiYeWeiDuList(task.pubActId, new Dictionary<string, int>());
                                UpdateLeftButton(SelectedIndex);
                            }
                        }
                        if (!string.IsNullOrEmpty(isuse))
                        {
                            if (Func.Mylistitem.pubActId == task.pubActId)
                            {
                                Func.Mylistitem.FullAmount = limit;
                            }
                            if (one != null)
                            {
                                lock (LockCommonly)
                                {
                                    int t = Commonly.IndexOf(one);
                                    Commonly[t].FullAmount = limit;
                                }
                            }
                        }
                        // The raw isuse value is persisted for the company whenever it is
                        // non-empty.
                        XmlHelper4.UpdateCompanyAmount(Func.MyConcerdCompanyTabelName, Func.database, task.pubActId, isuse);
                        // Modules are processed only when isuse is "1" and the Module JSON has
                        // state "0"; otherwise this step leaves the company's modules unchanged.
                        if (isuse == "1")
                        {
                            List<Func.ModuleResult> listmodul = null;
                            bool exist = false;
                            string shortcode = "";
                            string tempstr = module;
                            if (!string.IsNullOrEmpty(tempstr) && JObject.Parse(tempstr)["state"].ToString() == "0")
                            {
                                listmodul = Func.InitModuleResult(tempstr);
                                if (listmodul != null && listmodul.Count > 0)
                                {
                                    // Modules are sorted by order_id ascending before being stored
                                    // or shown.
                                    listmodul = listmodul.OrderBy(item1 => item1.order_id).ToList();
                                }
                                tempstr = RemoteInfo;
                                if (!string.IsNullOrEmpty(tempstr))
                                {
                                    // exist becomes true and shortcode takes the first list
                                    // entry's shortCode only when params, pageInfo and a non-empty
                                    // list are all present.
                                    Model.DeviceResponseInfo pp = JsonConvert.DeserializeObject<Model.DeviceResponseInfo>(tempstr);
                                    if (pp != null && pp.@params != null && pp.@params.pageInfo != null && pp.@params.pageInfo.list != null && pp.@params.pageInfo.list.Length > 0)
                                    {
                                        exist = true;
                                        shortcode = pp.@params.pageInfo.list[0].shortCode;
                                    }
                                    // The concerned-company and database updates run only when
                                    // YuanCheng is non-empty, while RefreshCommonly runs either
                                    // way. Example: isuse "1", Module state "0" and YuanCheng ""
                                    // give sorted modules, exist false and shortcode "", and only
                                    // RefreshCommonly is called.
                                    UpdateMyConcerAndMydModule(task.pubActId, "", listmodul, exist, false, shortcode);
                                    XmlHelper4.UpdateModule(Func.MyConcerdCompanyTabelName, Func.database, task.pubActId, listmodul, exist, isuse, shortcode);
                                }
                                RefreshCommonly(listmodul, task.pubActId, task.pubActName, exist, false, limit, shortcode);
                            }
                        }
                    }
                    // Picks the next company still not refreshed; the chain goes on one company at
                    // a time until none is left, then moves to special follows.
                    var nextCompany = Commonly.Where(item11 => item11.RefreshFinished == false).FirstOrDefault();
                    QueryPara nextQuery = null;
                    QueryBackGroundHandler queryHandler = new QueryBackGroundHandler(BackGroundQuery.QueryResult);
                    // With no unfinished company left, the next query is GetSpecialConcerd with
                    // empty strings where the other queries pass nulls; either way exactly one
                    // query is started.
                    if (nextCompany != null)
                    {
                        nextQuery = new QueryPara(null, 1, nextCompany.pubActId, nextCompany.pubActName, SearchQueryType.GetCommonlyModule);
                    }
                    else
                    {
                        nextQuery = new QueryPara("", 1, "", "", SearchQueryType.GetSpecialConcerd);
                    }
                    queryHandler.BeginInvoke(nextQuery, new AsyncCallback(CallBackGroundUpdateUI), nextQuery);
                }
                else if (task.SearchType11 == SearchQueryType.GetSpecialConcerd)
                {
                    // An empty result keeps ListConcerd and shows the empty state only when
                    // nothing is cached. Unlike friends and groups, this branch has no flag guard,
                    // so every non-error result is applied.
                    if (string.IsNullOrEmpty(r))
                    {
                        if (ListConcerd == null || ListConcerd.Count == 0)
                        {
                            if (this.InvokeRequired)
                            {
                                this.Invoke(new EventHandler(delegate (object objj, EventArgs ee)
                                {
                                    (RightPanelForm[PanelName.SpecialConcerd] as RightPanel.MySpecialConcerd).Init(ListConcerd, 0);
                                }));
                            }
                            else
                            {
                                (RightPanelForm[PanelName.SpecialConcerd] as RightPanel.MySpecialConcerd).Init(ListConcerd, 0);
                            }
                        }
                    }
                    else if (r.Contains(ErrorInfo))
                    {
                        FormBackToLogin();
                    }
                    else
                    {
                        // The flag is persisted, the list is parsed and saved, and commonly
                        // friends are reconciled, all before the panel is initialised. This branch
                        // starts no further query, so it ends the chain.
                        UpdateDataFlag.GetSpecialConcerdFlag = "2";
                        XmlHelper4.UpdateGetDataFlag(Func.UpdatedDataTabel, Func.database, "GetSpecialConcerdFlag");
                        ListConcerd = Func.InitSpecialConcerdResult(r);
                        XmlHelper4.UpdateSpecialConcerd(Func.GroupAndPersonInfoTabelName, Func.database, ListConcerd);
                        UpdateCommonlyFriendAccordingSpecialConcerd(ListConcerd);
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new EventHandler(delegate (object objj, EventArgs ee)
                            {
                                (RightPanelForm[PanelName.SpecialConcerd] as RightPanel.MySpecialConcerd).Init(ListConcerd, 1);
                            }));
                        }
                        else
                        {
                            (RightPanelForm[PanelName.SpecialConcerd] as RightPanel.MySpecialConcerd).Init(ListConcerd, 1);
                        }
                        Dictionary<string, Image> listpic = new Dictionary<string, Image>();
                        DownloadPicture(PanelName.SpecialConcerd, out listpic);
                        if (SelectedIndex == panelleft.Controls.IndexOf(this.pictureBoxxiaoxi))
                        {
                            lock (chatlistboxobject)
                            {
                                UpdateUIChatListHeadImage(listpic);
                            }
                        }
                    }
                }
                else if (task.SearchType11 == SearchQueryType.UpdateMyConcerdHeadImage)
                {
                    // Completion of the head-image query starts GetMyInfo with FirsLoad, which
                    // carries the start-up chain on.
                    QueryPara par = new QueryPara(null, 1, null, null, SearchQueryType.GetMyInfo);
                    par.FirsLoad = true;
                    new QueryBackGroundHandler(BackGroundQuery.QueryResult).BeginInvoke(par, new AsyncCallback(CallBackGroundUpdateUI), par);
                }
            }
            catch (Exception error)
            {
                // The error is written only when Func.LogErrorWrite is on, prefixed with the time
                // of day and the method name; nothing else is done, so the chain does not continue
                // past the failing step.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   MainFormCallBackGroundUpdateUI:" + error.Message);
                }
            }
        }
        #endregion 后台任务备份
    }
}
