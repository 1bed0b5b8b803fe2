/*
 * Keeps the main window's left chat list and right-side panels in step with cached data. BackToRaw
 * rebuilds the left pane for the page chosen by SelectedIndex and NavigationIndex, using
 * ConstructYun, ConstructMyConcerd or InitCommonlyFriend. The Update methods prune and rename
 * Commonly, CommonlyFriend, NewFriendInfo and MyFriend against freshly loaded follow, friend,
 * group and special-follow lists, and refresh chatListBox1 when its page is showing. One
 * chatListBox1 serves every view, and imageList1 caches real icons by id. InitRightPanelForm
 * builds RightPanelForm and loads UpdateDataFlag, which ConstructYun reads later;
 * RemoteDeskAnalyze turns remote-assistance messages into short status text.
 */
using System;
using System.Linq;
using solnotra.Properties;
using Newtonsoft.Json;
using AxWMPLib;
using CCWin;
using CCWin.SkinControl;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Collections.Concurrent;
using solnotra.RightPanel;
using ESBasic;
using System.Drawing.Drawing2D;
using System.Data;
using Newtonsoft.Json.Linq;
using solnotra.Tool;
using System.Reflection;
using Aliyun.OSS;
using Aliyun.OSS.Common;
using System.Net.Sockets;
using System.Xml.Serialization;
using System.Linq.Expressions;
using ThoughtWorks.QRCode.Codec;
using System.Management;
using System.Resources;
using DevComponents.DotNetBar;
using CCWin.SkinClass;
using AForge.Video.DirectShow;
using mibeDex;

namespace solnotra
{
    public partial class MainForm : CCWin.SkinMain
    {
        #region 搜索时更新界面

        /*  开始搜索，模拟界面 */
        private void BackToRaw()
        {
            // Everything in the left pane is removed first, so each call rebuilds it from scratch:
            // the search panel, then the navigation bar and list for the current page.
            splitContainer1.Panel1.Controls.Clear();

            splitContainer1.Panel1.Controls.Add(this.panelsearch);
            textBoxsearch.Focus();
            // SelectedIndex and NavigationIndex are compared with control positions inside
            // panelleft and panelnavigation, so reordering those containers' Controls changes
            // which branch runs.
            if (SelectedIndex == panelleft.Controls.IndexOf(this.pictureBoxchangyong))
            {
                // The navigation bar spans the pane's full width at a fixed height of 36 pixels
                // along the top edge.
                panelnavigation.Size = new System.Drawing.Size(splitContainer1.Panel1.Width, 36);
                panelnavigation.Location = new System.Drawing.Point(0, 0);
                splitContainer1.Panel1.Controls.Add(panelnavigation);
                if (NavigationIndex == panelnavigation.Controls.IndexOf(labelcommonly))
                {
                    // The list is cleared and Init is called before the common entries are added;
                    // the cloud and followed branches below call Init after their builders have
                    // filled the list.
                    chatListBox1.Items.Clear();
                    chatListBox1.Init();
                    for (int i = 0; i < Commonly.Count; i++)
                    {
                        // Msgid is parsed as a date-time, so a value Convert.ToDateTime cannot
                        // read throws, and nothing in this method catches it.
                        string time = Commonly[i].Msgid;
                        DateTime cmp = Convert.ToDateTime(time);
                        // TimeSpan.Days truncates to whole days, so anything under 24 hours old
                        // shows as HH:mm and older shows as yy/M/d: 23 hours ago prints the time
                        // of day, 30 hours ago prints the date. A Msgid in the future gives
                        // negative days and also shows as a time.
                        if ((DateTime.Now.Subtract(Convert.ToDateTime(time))).Days < 1)
                            time = cmp.ToString("HH:mm");
                        else
                            time = cmp.ToString("yy/M/d");
                        string id = Commonly[i].pubActId;
                        // An enterprise counts as read unless YeWuQuanWeiDuList holds an entry for
                        // its id.
                        bool isread = true;//需要判断是否为新消息
                        // itemfind supplies the module list for the sub-items; when no followed
                        // enterprise matches, the item gets no sub-items.
                        Func.MyConcerdEnterPriseInfo itemfind = MyConcerd.Where(concerd => concerd.pubActId == id).FirstOrDefault();
                        if (YeWuQuanWeiDuList.ContainsKey(Commonly[i].pubActId))
                        {
                            isread = false;
                        }
                        bool IsRealIcon = false;
                        #region 添加图片
                        // GetUserImage falls back to the default enterprise icon and sets
                        // IsRealIcon only when it found a real one.
                        Image UserImg = Func.GetUserImage(Commonly[i].pubActId, Resources.qi_ye_icon, ref IsRealIcon);
                        if (IsRealIcon)
                        {
                            // The old image under this id is removed before the new one is added,
                            // keeping one image per key so the lookup by key returns the image
                            // just added.
                            if (imageList1.Images.ContainsKey(Commonly[i].pubActId))
                            {
                                imageList1.Images.RemoveByKey(Commonly[i].pubActId);
                            }
                            imageList1.Images.Add(Commonly[i].pubActId, UserImg);
                            UserImg = imageList1.Images[Commonly[i].pubActId];
                        }
                        #endregion
                        // The last two arguments pass the read state and whether the icon is real
                        // or the default.
                        _CUSTOM_CONTROLS._ChatListBox.ChatListItem item = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(Commonly[i].pubActName, Commonly[i].chatcontent, time, UserImg, _CUSTOM_CONTROLS._ChatListBox.ListItemState.ChangYongItem, Commonly[i].pubActId, isread, IsRealIcon);
                        if (itemfind != null && itemfind.Module != null)
                        {
                            for (int index = 0; index < itemfind.Module.Count; index++)
                            {
                                Image roboticon = Resources.qi_ye_zhi_neng_ji_qi_ren;
                                string text = itemfind.Module[index].text;
                                string moduleId = itemfind.Module[index].id;
                                // Module id "-1" gets a different icon from every other module id.
                                if (moduleId == "-1")
                                {
                                    roboticon = Resources.zheng_zai_huo_qu_ji_qi_ren_lie_biao;
                                }
                                else
                                {
                                    roboticon = Resources.xiao_ji_qi_ren;
                                }
                                // isread is reused for each sub-item; the parent item already
                                // received its own value in the constructor above, so resetting it
                                // here does not change the parent.
                                isread = true;
                                // YeWuQuanWeiDuList maps an enterprise id to a keyed collection of
                                // module ids, so a sub-item is unread only when its own module id
                                // is listed under its enterprise.
                                if (YeWuQuanWeiDuList.ContainsKey(Commonly[i].pubActId) && YeWuQuanWeiDuList[Commonly[i].pubActId].ContainsKey(moduleId))
                                {
                                    isread = false;
                                }
                                _CUSTOM_CONTROLS._ChatListBox.ChatListSubItem subitem = new _CUSTOM_CONTROLS._ChatListBox.ChatListSubItem(text, roboticon, moduleId, isread, Commonly[i].pubActId);
                                item.SubItems.Add(subitem);
                            }
                        }
                        chatListBox1.Items.Add(item);
                    }
                    splitContainer1.Panel1.Controls.Add(this.chatListBox1);
                }
                if (NavigationIndex == panelnavigation.Controls.IndexOf(labelcloud))
                {
                    // ConstructYun and ConstructMyConcerd clear and refill chatListBox1
                    // themselves; Init runs after they have filled it.
                    ConstructYun();
                    chatListBox1.Init();
                    splitContainer1.Panel1.Controls.Add(this.chatListBox1);
                }
                if (NavigationIndex == panelnavigation.Controls.IndexOf(labelconcerd))
                {
                    ConstructMyConcerd();
                    chatListBox1.Init();
                    splitContainer1.Panel1.Controls.Add(this.chatListBox1);
                }
            }
            if (SelectedIndex == panelleft.Controls.IndexOf(this.pictureBoxxiaoxi))
            {
                // The message page shows only the list, without the navigation bar, filled by
                // InitCommonlyFriend from CommonlyFriend.
                chatListBox1.Init();
                InitCommonlyFriend(CommonlyFriend);
                splitContainer1.Panel1.Controls.Add(this.chatListBox1);
            }
        }
        /// <summary>
        /// Recognises a remote-assistance message, decides through add whether it should be shown,
        /// and writes a bracketed summary into newcontent. add is set to true on entry, and
        /// newcontent is left untouched when the content lacks the remote marker or the word type.
        /// </summary>
        private void RemoteDeskAnalyze(Func.SendNewMessage newMseeage, ref bool add, ref string newcontent, bool realadd)
        {
            string text = "";
            add = true;
            if (newMseeage.content.Contains("remote={") && newMseeage.content.Contains("type"))
            {
                // "remote={".Length - 1 is 7, the offset of the brace when the content begins with
                // "remote=", so the JSON is read from the brace onward after escaped quotes are
                // unescaped. A parse error or a missing memid or type key throws out of this
                // method, which has no try/catch.
                JObject content = JObject.Parse(newMseeage.content.Substring("remote={".Length - 1).Replace("\\\"", "\""));
                string memberid = content["memid"].ToString();
                string type = content["type"].ToString();
                // Types 0 and 1 leave the text empty and show the message only when realadd is
                // true; 2 means cancelled, 3 agreed, 4 refused, 5 and 6 disconnected, and 2 and 6
                // force add to true. Any other type keeps add true with an empty text.
                if (type == "0" || type == "1")
                {
                    add = realadd;
                }
                else if (type == "2")
                {
                    add = true;
                    text = "已取消";
                }
                else if (type == "3")
                {
                    text = "已同意";
                }
                else if (type == "4")
                {
                    text = "已拒绝";
                }
                else if (type == "5")
                {
                    text = "已断开";
                }
                else if (type == "6")
                {
                    add = true;
                    text = "已断开";
                }
                // For memid m1 and type 3 the result is [远程控制协助m1:3:已同意].
                newcontent = "[远程控制协助" + memberid + ":" + type + ":" + text + "]";
            }
        }
        #endregion

        #region 资料更新
        /// <summary>
        /// Removes common entries whose enterprise is no longer followed, renames the remaining
        /// ones from MyConcerd, and refreshes the visible list only when something was removed.
        /// </summary>
        private void UpdateCommonlyAccordingMyConcerd()
        {
            try
            {
                // Temp holds every followed id for the Contains checks below.
                List<string> Temp = new List<string>();
                for (int i = 0; i < MyConcerd.Count; i++)
                {
                    Temp.Add(MyConcerd[i].pubActId);
                }
                // Update stays true while nothing has been removed; false means the list shrank
                // and the view needs a refresh. A rename alone leaves it true.
                bool Update = true;
                for (int j = 0; j < Commonly.Count; j++)
                {
                    if (!Temp.Contains(Commonly[j].pubActId))
                    {
                        // After RemoveAt the next entry shifts into slot j, so j is stepped back
                        // to examine that slot again.
                        Commonly.RemoveAt(j);
                        Update = false;
                        j--;
                    }
                    else
                    {
                        Func.MyConcerdEnterPriseInfo itemMy = MyConcerd.Where(item => item.pubActId == Commonly[j].pubActId).FirstOrDefault();
                        if (itemMy != null)
                        {
                            Commonly[j].pubActName = itemMy.pubActName;
                        }
                    }

                }
                Temp.Clear();
                // DicID maps each remaining id to its name; when an id appears twice, the first
                // name wins.
                Dictionary<string, string> DicID = new Dictionary<string, string>();
                for (int s = 0; s < Commonly.Count; s++)
                {
                    if (!DicID.ContainsKey(Commonly[s].pubActId))
                    {
                        DicID.Add(Commonly[s].pubActId, Commonly[s].pubActName);
                    }
                }
                // The refresh happens only on the common tab of the common page, with
                // Func.YuanChengInIndex at -1, and only after an entry was removed.
                if ((SelectedIndex == (panelleft.Controls.IndexOf(this.pictureBoxchangyong)))
                    && NavigationIndex == panelnavigation.Controls.IndexOf(labelcommonly) && Update == false
                    && Func.YuanChengInIndex == -1)//只有停留在常用界面时界面时
                {
                    string target = "";//存储当前的,不要让其出错
                    string flag = "";
                    // The selection is captured before RefreshNewItem and restored afterwards, so
                    // a surviving selected entry stays selected through the rebuild.
                    chatListBox1.GetSelectedItem(ref target, ref flag);//获取选择的项
                    chatListBox1.RefreshNewItem(DicID);//刷新新数据
                    chatListBox1.SetSelectedItem(target, flag);//重新赋予原来的选中项
                    // If the selected enterprise was among those removed, the right side falls
                    // back to the CompanyLogo panel.
                    if (!DicID.ContainsKey(target))
                    {
                        System.Windows.Forms.Control control = RightPanelForm[PanelName.CompanyLogo];
                        //如果当前选择的项被删除了，则将右侧改为企业
                        UpdateRightPanel(false, control);
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions are swallowed and written with a timestamp to the error log only when
                // Func.LogErrorWrite is on.
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateCommonlyAccordingMyConcerd:" + ex.Message);
            }
        }
        /// <summary>
        /// Aligns new-friend requests with the friend list: requests from current friends become
        /// Accepted, and Accepted requests from people who are no longer friends are dropped.
        /// Requests in any other state from non-friends stay as they are.
        /// </summary>
        private void UpdateNewFriendInfoAccordingMyFriend()
        {
            try
            {
                List<string> Temp = new List<string>();
                for (int i = 0; i < MyFriend.Count; i++)
                {
                    Temp.Add(MyFriend[i].memId);
                }
                for (int j = 0; j < NewFriendInfo.Count; j++)
                {
                    // FirstOrDefault yields null when memid is not among the friend ids, and
                    // IsNullOrEmpty treats that as not a friend.
                    if (String.IsNullOrEmpty(Temp.Where(item => item == NewFriendInfo[j].memid).FirstOrDefault()))
                    {
                        if (NewFriendInfo[j].state == _CUSTOM_CONTROLS._ChatListBox.ChatListItem.NewFriendStatus.Accepted)//已经通过，同时变更记录
                        {
                            // The request is removed and j is stepped back so the entry that
                            // shifts into its slot is checked too.
                            NewFriendInfo.RemoveAt(j);
                            j--;
                        }
                    }
                    else
                    {
                        NewFriendInfo[j].state = _CUSTOM_CONTROLS._ChatListBox.ChatListItem.NewFriendStatus.Accepted;
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateCommonlyFriendAccordingMyFriend:" + ex.Message);
            }
        }
        /// <summary>
        /// Drops group entries from the recent-contact list when their group is missing from
        /// groupitemlist and renames the others to the current group name; person entries are not
        /// touched.
        /// </summary>
        private void UpdateCommonlyFriendAccordingMyGroup(List<Func.GroupInfo> groupitemlist)
        {
            try
            {
                bool Update = true;
                // A null group list or a null CommonlyFriend ends the call without any change.
                if (groupitemlist == null || CommonlyFriend == null)
                {
                    return;
                }
                for (int j = 0; j < CommonlyFriend.Count; j++)
                {
                    if (CommonlyFriend[j].IsQun)
                    {
                        Func.GroupInfo itemMy = groupitemlist.Where(item => item.groupId == CommonlyFriend[j].id).FirstOrDefault();
                        if (itemMy == null)
                        {
                            CommonlyFriend.RemoveAt(j);
                            Update = false;
                            j--;
                        }
                        else
                        {
                            CommonlyFriend[j].name = itemMy.groupName;
                        }
                    }
                }
                Dictionary<string, string> DicID = new Dictionary<string, string>();
                for (int s = 0; s < CommonlyFriend.Count; s++)
                {
                    // Entries with a null or empty id are skipped, since a Dictionary rejects a
                    // null key.
                    if (!String.IsNullOrEmpty(CommonlyFriend[s].id))
                    {
                        if (!DicID.ContainsKey(CommonlyFriend[s].id))
                        {
                            DicID.Add(CommonlyFriend[s].id, CommonlyFriend[s].name);
                        }
                    }
                }
                if ((SelectedIndex == (panelleft.Controls.IndexOf(this.pictureBoxxiaoxi)))//常用按钮
                   && Update == false)//只有停留在消息界面时界面时
                {
                    // This is the same save, refresh and restore sequence as on the common tab,
                    // using the single-value GetSelectedItem overload; the refresh runs only on
                    // the message page after a group entry was removed.
                    string target = chatListBox1.GetSelectedItem();
                    chatListBox1.RefreshNewItem(DicID);
                    chatListBox1.SetSelectedItem(target);
                    if (!DicID.ContainsKey(target))
                    {
                        System.Windows.Forms.Control control = RightPanelForm[PanelName.CompanyLogo];
                        UpdateRightPanel(false, control);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateCommonlyFriendAccordingMyGroup:" + ex.Message);
            }
        }
        /// <summary>
        /// Runs the new-friend reconciliation, then reconciles person entries in CommonlyFriend
        /// with MyFriend in two passes before refreshing the list on the message page.
        /// </summary>
        private void UpdateCommonlyFriendAndNewFriendAccordingMyFriend()
        {
            try
            {
                List<string> Temp = new List<string>();
                for (int i = 0; i < MyFriend.Count; i++)
                {
                    Temp.Add(MyFriend[i].memId);
                }
                for (int i = 0; i < NewFriendInfo.Count; i++)
                {
                    if (!Temp.Contains(NewFriendInfo[i].memid))
                    {
                        if (NewFriendInfo[i].state == _CUSTOM_CONTROLS._ChatListBox.ChatListItem.NewFriendStatus.Accepted)//已经通过，同时变更记录
                        {
                            NewFriendInfo.RemoveAt(i);
                            i--;
                        }
                    }
                    else
                    {
                        NewFriendInfo[i].state = _CUSTOM_CONTROLS._ChatListBox.ChatListItem.NewFriendStatus.Accepted;
                    }
                }

                // First pass: any person entry whose id is now a friend loses its temporary mark,
                // so the second pass treats it as a normal friend entry.
                for (int j = 0; j < CommonlyFriend.Count; j++)
                {
                    String memid = CommonlyFriend[j].id;
                    if (!CommonlyFriend[j].IsQun && Temp.Contains(memid))
                    {
                        CommonlyFriend[j].istemp = false;//不为临时好友了
                    }
                }
                // Second pass: non-temporary person entries are removed when no longer friends and
                // otherwise renamed to the friend's note, or to NickName when the note is empty.
                // Temporary and group entries are kept as they are.
                for (int j = 0; j < CommonlyFriend.Count; j++)
                {
                    if (!CommonlyFriend[j].IsQun && !CommonlyFriend[j].istemp)
                    {
                        String memid = CommonlyFriend[j].id;
                        if (!Temp.Contains(memid))
                        {
                            CommonlyFriend.RemoveAt(j);
                            j--;
                        }
                        else
                        {
                            Func.MyFriendInfo itemMy = MyFriend.Where(item => item.memId == CommonlyFriend[j].id).FirstOrDefault();
                            if (itemMy != null)
                            {
                                CommonlyFriend[j].istemp = false;
                                if (!String.IsNullOrEmpty(itemMy.note))
                                {
                                    CommonlyFriend[j].name = itemMy.note;
                                }
                                else
                                {
                                    CommonlyFriend[j].name = itemMy.NickName;
                                }
                                // The continue moves on to the next entry, so later entries are
                                // also renamed or checked for removal on this call.
                                continue;
                            }
                        }
                    }
                }
                // DicID holds every remaining entry's id and current name, with the first name
                // winning for duplicate ids.
                Dictionary<string, string> DicID = new Dictionary<string, string>();
                for (int s = 0; s < CommonlyFriend.Count; s++)
                {
                    if (!DicID.ContainsKey(CommonlyFriend[s].id))
                    {
                        DicID.Add(CommonlyFriend[s].id, CommonlyFriend[s].name);
                    }
                }
                // The list is refreshed whenever the message page is showing, even when nothing
                // changed, and the selection is not saved and restored around it.
                if ((SelectedIndex == (panelleft.Controls.IndexOf(this.pictureBoxxiaoxi))))//常用按钮
                {
                    chatListBox1.RefreshNewItem(DicID);
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateCommonlyFriendAccordingMyGroup:" + ex.Message);
            }
        }
        /// <summary>
        /// Syncs the special-follow flag on CommonlyFriend and MyFriend with listconcerd, pushes
        /// each changed flag to the visible list, then re-initialises the MyFriend panel. There is
        /// no try/catch, so a null listconcerd throws to the caller once either list has an entry.
        /// </summary>
        private void UpdateCommonlyFriendAccordingSpecialConcerd(List<Func.SpecialConcerd> listconcerd)
        {
            bool IsUpdate = false;
            bool isspecial = false;
            for (int j = 0; j < CommonlyFriend.Count; j++)
            {
                // IsUpdate is reset for each entry so every flag that changed is pushed to the
                // list on its own; isspecial carries that entry's new value.
                IsUpdate = false;
                if (listconcerd.Where(item => item.memId == CommonlyFriend[j].id).FirstOrDefault() != null)
                {
                    if (CommonlyFriend[j].IsSpecial == false)
                    {
                        IsUpdate = true;
                        isspecial = true;
                        CommonlyFriend[j].IsSpecial = true;
                    }
                }
                else
                {
                    if (CommonlyFriend[j].IsSpecial == true)
                    {
                        IsUpdate = true;
                        CommonlyFriend[j].IsSpecial = false;
                        isspecial = false;
                    }

                }
                // Invoke moves the update onto the UI thread when the call comes from another
                // thread. Invoke waits for the delegate to finish, so the captured j still points
                // at this entry when it runs.
                if ((SelectedIndex == (panelleft.Controls.IndexOf(this.pictureBoxxiaoxi))) & IsUpdate)//当当前在消息界面
                {
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new EventHandler(delegate
                        {
                            chatListBox1.SetSpecialConcerd(CommonlyFriend[j].id, isspecial);
                        }));
                    }
                    else
                    {
                        chatListBox1.SetSpecialConcerd(CommonlyFriend[j].id, isspecial);
                    }
                }
            }
            IsUpdate = false;
            // MyFriend Special flags are set to match listconcerd the same way, one entry at a
            // time.
            for (int j = 0; j < MyFriend.Count; j++)
            {
                if (listconcerd.Where(item => item.memId == MyFriend[j].memId).FirstOrDefault() != null)
                {
                    if (MyFriend[j].Special == false)
                    {
                        IsUpdate = true;
                        MyFriend[j].Special = true;
                    }
                }
                else
                {
                    if (MyFriend[j].Special == true)
                    {
                        IsUpdate = true;
                        MyFriend[j].Special = false;
                    }
                }
            }
            {
                // This block runs on every call, whether or not a flag changed, and rebuilds the
                // MyFriend panel from MyFriend on the UI thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {

                        (RightPanelForm[MainForm.PanelName.MyFriend] as RightPanel.MyFriend).Init(MyFriend, 1);
                    }));
                }
                else
                {
                    (RightPanelForm[MainForm.PanelName.MyFriend] as RightPanel.MyFriend).Init(MyFriend, 1);
                }
            }
        }
        #endregion
        #region 右侧面板的初始化
        /// <summary>
        /// Builds every right-side panel and registers it in a fresh RightPanelForm map; the
        /// UpdateDataFlag loaded here also steers ConstructYun later.
        /// </summary>
        private void InitRightPanelForm()
        {
            // The flags are read into UpdateDataFlag, and a separate object built from it is
            // passed to UpdateGetDataFlag; the checks further down read UpdateDataFlag.
            UpdateDataFlag = new XmlHelper4.DataFlag();
            XmlHelper4.GetDataFlag(Func.UpdatedDataTabel, Func.database, ref UpdateDataFlag);
            XmlHelper4.DataFlag newupdateflag = new XmlHelper4.DataFlag(UpdateDataFlag);
            XmlHelper4.UpdateGetDataFlag(Func.UpdatedDataTabel, Func.database, newupdateflag);
            // Assigning a new dictionary drops any panels registered by an earlier call.
            RightPanelForm = new Dictionary<PanelName, Control>();
            XmlHelper.MyCommpany commpany = null;
            //1 快速入口,需要先获取当前快速入口的信息
            commpany = new XmlHelper.MyCommpany(Func.Mylistitem.pubActId, Func.Mylistitem.pubActName, Func.Mylistitem.Module, true, Func.Mylistitem.EnableYuanChengTioshi, Func.Mylistitem.FirstShortCode);
            // State -2 marks a quick entry whose data is not FullAmount; module status 0 or 2
            // builds the module list, -1 sets state -1, and any other status keeps the state set
            // by the constructor.
            if (!Func.Mylistitem.FullAmount)
            {
                commpany.state = -2;
            }
            else
            {
                if (Func.Mylistitem.ModuleStatus == 0)
                {
                    this.ConstructModule(ref commpany);
                }
                else if (Func.Mylistitem.ModuleStatus == 2)
                {
                    this.ConstructModule(ref commpany);
                }
                else if (Func.Mylistitem.ModuleStatus == -1)
                {
                    commpany.state = -1;
                }
            }
            this.ConstructRightPanelControl(PanelName.QuickEntry, commpany);
            //提示界面
            this.ConstructRightPanelControl(PanelName.CompanyLogo, null);
            //企业介绍
            this.ConstructRightPanelControl(PanelName.CompanyStructure, null);
            string presearchplacename = String.Empty;
            string secondsearchplacename = String.Empty;
            // Each search panel receives its two top-level labels twice plus an area code:
            // industry 3, area 1, industry 2, product 4 and advanced 3.
            int iarea = 3;
            PanelName searchpanelname;
            presearchplacename = "全部行业";
            secondsearchplacename = "二级行业";
            iarea = 3;
            searchpanelname = PanelName.SearchByIndustry;
            ConstructPara.SearchPara SearchPara = new ConstructPara.SearchPara(presearchplacename, secondsearchplacename, presearchplacename, secondsearchplacename, iarea);
            this.ConstructRightPanelControl(searchpanelname, SearchPara);

            presearchplacename = "全部地区";
            secondsearchplacename = "二级地区";
            iarea = 1;
            searchpanelname = PanelName.SearchByArea;
            SearchPara = new ConstructPara.SearchPara(presearchplacename, secondsearchplacename, presearchplacename, secondsearchplacename, iarea);
            this.ConstructRightPanelControl(searchpanelname, SearchPara);

            presearchplacename = "全部行业";
            secondsearchplacename = "二级行业";
            iarea = 2;
            searchpanelname = PanelName.SearchByIndustry;
            SearchPara = new ConstructPara.SearchPara(presearchplacename, secondsearchplacename, presearchplacename, secondsearchplacename, iarea);
            this.ConstructRightPanelControl(searchpanelname, SearchPara);

            presearchplacename = "全部产品";
            secondsearchplacename = "二级产品";
            iarea = 4;
            searchpanelname = PanelName.SearchByProduct;
            SearchPara = new ConstructPara.SearchPara(presearchplacename, secondsearchplacename, presearchplacename, secondsearchplacename, iarea);
            this.ConstructRightPanelControl(searchpanelname, SearchPara);

            presearchplacename = "全部行业";
            secondsearchplacename = "全部地区";
            iarea = 3;
            searchpanelname = PanelName.SearchByAdvance;
            SearchPara = new ConstructPara.SearchPara(presearchplacename, secondsearchplacename, presearchplacename, secondsearchplacename, iarea);
            this.ConstructRightPanelControl(searchpanelname, SearchPara);

            Image RobotPicture = Resources.qi_ye_zhi_neng_ji_qi_ren;
            ConstructPara.ChatInitPara chatpara = new ConstructPara.ChatInitPara(RobotPicture, "", "", false, "", "", null, true, "", "", false, "", 1);
            this.ConstructRightPanelControl(PanelName.RobotChat, chatpara);

            // initflag is 1 unless the stored flag is neither "1" nor "2" and the local list is
            // null or empty, which gives -1. For example, GetMyConcerdCompanyFlag "0" with no
            // followed enterprises gives -1, while flag "2" gives 1 even with an empty list.
            int initflag = 1;
            if (UpdateDataFlag.GetMyConcerdCompanyFlag != "1" && UpdateDataFlag.GetMyConcerdCompanyFlag != "2")
            {
                if (MyConcerd == null || MyConcerd.Count == 0)
                {
                    initflag = -1;
                }
            }
            this.ConstructRightPanelControl(PanelName.SwitchMyCompany, initflag);
            // The same EnterpriseCard with state 0 is passed to both EnterpriseProfile and
            // FriendChat.
            Func.EnterpriseCard Para = new Func.EnterpriseCard();//快速入口初始化
            Para.state = 0;
            this.ConstructRightPanelControl(PanelName.EnterpriseProfile, Para);

            this.ConstructRightPanelControl(PanelName.FriendChat, Para);

            initflag = 1;
            if (UpdateDataFlag.GetMyFriendFlag != "1" && UpdateDataFlag.GetMyFriendFlag != "2")
            {
                if (MyFriend == null || MyFriend.Count == 0)
                {
                    initflag = -1;
                }
            }
            this.ConstructRightPanelControl(PanelName.MyFriend, initflag);


            initflag = 1;
            if (UpdateDataFlag.GetMyGroupFlag != "1" && UpdateDataFlag.GetMyGroupFlag != "2")
            {
                if (MyGroupInfo == null || MyGroupInfo.Count == 0)
                {
                    initflag = -1;
                }
            }
            this.ConstructRightPanelControl(PanelName.MyGroup, initflag);

            initflag = 1;
            if (UpdateDataFlag.GetSpecialConcerdFlag != "1" && UpdateDataFlag.GetSpecialConcerdFlag != "2")
            {
                if (ListConcerd == null || ListConcerd.Count == 0)
                {
                    initflag = -1;
                }
            }
            this.ConstructRightPanelControl(PanelName.SpecialConcerd, initflag);

            // NewFriend always starts with 1 and ProductClassifySearch with -1, without any flag
            // check.
            this.ConstructRightPanelControl(PanelName.NewFriend, 1);

            this.ConstructRightPanelControl(PanelName.ProductClassifySearch, -1);
            this.ConstructRightPanelControl(PanelName.NearBy, "");
            this.ConstructRightPanelControl(PanelName.Interest, "");

        }
        /// <summary>
        /// Prepares a company's module list for the quick entry and sets its state: 2 when there is
        /// at least one module entry afterwards, 1 when there is none.
        /// </summary>
        private void ConstructModule(ref XmlHelper.MyCommpany myitem)
        {
            if (myitem.Module == null)
            {
                myitem.Module = new List<Func.ModuleResult>();
            }
            // The ModuleResult(0) entry goes first only when real modules exist: three modules
            // with remote enabled become five entries, while no modules with remote enabled become
            // just one entry.
            if (myitem.Module.Count > 0)//有功能
            {
                Func.ModuleResult moduleresult = new Func.ModuleResult(0);//定义为更多
                myitem.Module.Insert(0, moduleresult);
            }
            // With EnableYuanCheng set, a ModuleResult(1) entry is appended after all other
            // modules.
            if (myitem.EnableYuanCheng)//1.使用远程
            {
                Func.ModuleResult moduleresult = new Func.ModuleResult(1);
                myitem.Module.Add(moduleresult);
            }
            if (myitem.Module.Count > 0)
            {
                myitem.state = 2;
            }
            else
            {
                myitem.state = 1;//没有模块
            }
        }
        #endregion



        #region 云企业的常用服务
        /// <summary>
        /// Fills chatListBox1 with the cloud page: three headed sections of fixed and downloaded
        /// entries, then requests the first-level menu unless it is already marked as loaded.
        /// </summary>
        private void ConstructYun()
        {
            // The selection is read before Clear so it can be restored at the end.
            string NowSelected = chatListBox1.GetSelectedItem();
            chatListBox1.Items.Clear();
            _CUSTOM_CONTROLS._ChatListBox.ChatListItem CommonMenu = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem("常用服务", _CUSTOM_CONTROLS._ChatListBox.ListItemState.CommonService);
            chatListBox1.Items.Add(CommonMenu);
            string[] names = { "猜你喜欢", "附近云企业" };
            // The fixed entries get ids "0" and "1" under ParentID "0"; the search entries below
            // reuse ids "0" to "3" under ParentID "2", so ParentID tells them apart.
            for (int i = 0; i < 2; i++)
            {
                Image image = null;
                switch (i)
                {
                    case 0:
                        image = Resources.cai_ni_xi_huan;
                        break;
                    case 1:
                        image = Resources.fu_jin_yun_qi_ye;
                        break;
                }
                CommonMenu = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(names[i], "", image, _CUSTOM_CONTROLS._ChatListBox.ListItemState.Normal, i.ToString(), false);
                CommonMenu.ParentID = "0";
                chatListBox1.Items.Add(CommonMenu);
            }
            // CommonMenuMenu entries join the first section under ParentID "0" and use the same
            // icon caching as the enterprise list.
            if (CommonMenuMenu != null && CommonMenuMenu.Count != 0)
            {
                for (int i = 0; i < CommonMenuMenu.Count; i++)
                {
                    bool IsRealIcon = false;
                    Image IconImg = Func.GetUserImage(CommonMenuMenu[i].id, Resources.yun_qi_ye_ku_jia_zai_icon_hui_di_ban, ref IsRealIcon);
                    if (IsRealIcon)
                    {
                        // The same remove-then-add step as in BackToRaw keeps one cached image per
                        // id.
                        if (imageList1.Images.ContainsKey(CommonMenuMenu[i].id))
                        {
                            imageList1.Images.RemoveByKey(CommonMenuMenu[i].id);
                        }
                        imageList1.Images.Add(CommonMenuMenu[i].id, IconImg);
                        IconImg = imageList1.Images[CommonMenuMenu[i].id];
                    }
                    CommonMenu = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(CommonMenuMenu[i].name, "", IconImg, _CUSTOM_CONTROLS._ChatListBox.ListItemState.Normal, CommonMenuMenu[i].id, IsRealIcon);
                    CommonMenu.ParentID = "0";
                    chatListBox1.Items.Add(CommonMenu);
                }
            }
            CommonMenu = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem("为您推荐", _CUSTOM_CONTROLS._ChatListBox.ListItemState.CommonService);
            chatListBox1.Items.Add(CommonMenu);
            // FirstMenuInCloud entries form the recommended section under ParentID "1"; its header
            // is added even when the list is null or empty.
            if (FirstMenuInCloud != null && FirstMenuInCloud.Count != 0)
            {
                for (int i = 0; i < FirstMenuInCloud.Count; i++)
                {
                    bool IsRealIcon = false;
                    Image IconImg = Func.GetUserImage(FirstMenuInCloud[i].id, Resources.yun_qi_ye_ku_jia_zai_icon_hui_di_ban, ref IsRealIcon);
                    if (IsRealIcon)
                    {
                        // The same remove-then-add step keeps one cached image per id.
                        if (imageList1.Images.ContainsKey(FirstMenuInCloud[i].id))
                        {
                            imageList1.Images.RemoveByKey(FirstMenuInCloud[i].id);
                        }
                        imageList1.Images.Add(FirstMenuInCloud[i].id, IconImg);
                        IconImg = imageList1.Images[FirstMenuInCloud[i].id];
                    }
                    CommonMenu = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(FirstMenuInCloud[i].name, "", IconImg, _CUSTOM_CONTROLS._ChatListBox.ListItemState.Normal, FirstMenuInCloud[i].id, IsRealIcon);
                    CommonMenu.ParentID = "1";
                    chatListBox1.Items.Add(CommonMenu);
                }
            }
            CommonMenu = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem("综合搜索", _CUSTOM_CONTROLS._ChatListBox.ListItemState.CommonService);
            chatListBox1.Items.Add(CommonMenu);
            string[] searchNames = { "按产品", "按行业", "按地区", "高级搜索" };
            for (int i = 0; i < 4; i++)
            {
                Image image = null;
                switch (i)
                {
                    case 0:
                        image = Resources.an_chan_ping_sou_suo;
                        break;
                    case 1:
                        image = Resources.an_hang_ye_sou_suo;
                        break;
                    case 2:
                        image = Resources.an_di_qu_sou_suo;
                        break;
                    case 3:
                        image = Resources.gao_ji_sou_suo;
                        break;
                }
                CommonMenu = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(searchNames[i], "", image, _CUSTOM_CONTROLS._ChatListBox.ListItemState.Normal, i.ToString(), false);
                CommonMenu.ParentID = "2";
                chatListBox1.Items.Add(CommonMenu);
            }
            // Unless GetFirstMenuFlag is "2", a GetFirstMenuInCloud query is queued; Task here is
            // a member with an Enqueue method, not System.Threading.Tasks.Task.
            if (UpdateDataFlag.GetFirstMenuFlag != "2")
            {
                QueryPara queryPara = new QueryPara("", 1, "", "", SearchQueryType.GetFirstMenuInCloud);
                Task.Enqueue(queryPara);
            }
            if (!string.IsNullOrEmpty(NowSelected))
            {
                chatListBox1.SetSelectedItem(NowSelected);
            }
        }
        #endregion

        #region 我关注的
        /// <summary>
        /// Rebuilds chatListBox1 from the followed enterprises grouped by ConstructDicMyConcerd,
        /// with a header before each non-empty group and then its enterprises. An exception is
        /// logged when Func.LogErrorWrite is on and leaves the list as far as it got.
        /// </summary>
        private void ConstructMyConcerd()
        {
            try
            {
                chatListBox1.Items.Clear();
                Dictionary<string, List<Func.MyConcerdEnterPriseInfo>> dicMyConcerd = new Dictionary<string, List<Func.MyConcerdEnterPriseInfo>>();
                ConstructDicMyConcerd(ref dicMyConcerd);
                foreach (string LineString in dicMyConcerd.Keys)
                {
                    // An empty group gets no header and, having no entries, adds nothing.
                    if (dicMyConcerd[LineString].Count > 0)
                    {
                        _CUSTOM_CONTROLS._ChatListBox.ChatListItem Item = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(LineString, _CUSTOM_CONTROLS._ChatListBox.ListItemState.CommonService);
                        chatListBox1.Items.Add(Item);
                    }
                    for (int j = 0; j < dicMyConcerd[LineString].Count; j++)
                    {
                        string text = dicMyConcerd[LineString][j].pubActName;
                        string id = dicMyConcerd[LineString][j].pubActId;
                        bool IsRealIcon = false;
                        #region 添加图片
                        Image UserImg = Func.GetUserImage(dicMyConcerd[LineString][j].pubActId, Resources.qi_ye_icon, ref IsRealIcon);
                        if (IsRealIcon)
                        {
                            // The same remove-then-add step keeps one cached image per enterprise
                            // id.
                            if (imageList1.Images.ContainsKey(dicMyConcerd[LineString][j].pubActId))
                            {
                                imageList1.Images.RemoveByKey(dicMyConcerd[LineString][j].pubActId);
                            }
                            imageList1.Images.Add(dicMyConcerd[LineString][j].pubActId, UserImg);
                            UserImg = imageList1.Images[dicMyConcerd[LineString][j].pubActId];
                        }
                        #endregion
                        // The enterprise id is passed both as the item's second text and as its
                        // key.
                        _CUSTOM_CONTROLS._ChatListBox.ChatListItem Item = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(text, id, UserImg, _CUSTOM_CONTROLS._ChatListBox.ListItemState.GuanZhuDetailItem, dicMyConcerd[LineString][j].pubActId, IsRealIcon);
                        chatListBox1.Items.Add(Item);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ConstructMyConcerd:" + ex.Message);
            }
        }
        #endregion
    }
}
