/*
 * Keeps the main form's cached lists and visible panels in step when something changes: a friend's
 * avatar, a group's name, the user's own avatar, a friend's note, or an enterprise's module list.
 * It also opens the right-hand chat panel when a new-message notice is clicked, and dismisses
 * notices. The methods share imageList1 and imageList2, the CommonlyFriend, Commonly, MyFriend and
 * MyConcerd lists, Mylistitem, and the cached right-hand panels in RightPanelForm. Which views are
 * refreshed depends on SelectedIndex compared with a picture box's index in panelleft.Controls.
 * Control updates are marshalled to the UI thread with InvokeRequired/Invoke, and most exceptions
 * are caught and logged only when LogErrorWrite is set.
 */
using CL.IO.Zip;
using ESBasic;
using static solnotra.Func;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OMCS.Passive;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows.Forms;


namespace solnotra
{
    public partial class MainForm : CCWin.SkinMain
    {
        /// <summary>
        /// 修改人员头像
        /// </summary>
        /// <param name="memid"></param>
        private void UpdateFriendImg(string memid)
        {
            // Any exception in the lookups, image work or panel updates is caught below and only
            // logged, so a failed update leaves the earlier avatar in place.
            try
            {
                // GetUserImage sets HaveImage through the ref argument; when it stays false, img
                // is whatever GetUserImage returned and imageList1 is not touched.
                bool HaveImage = false;
                Image img = GetUserImage(memid, Properties.Resources.yong_hu_tou_xiang_xiao, ref HaveImage);
                if (HaveImage)
                {
                    // Removing the old key first keeps a single entry per member, so a later
                    // lookup by memid returns the new picture.
                    if (imageList1.Images.ContainsKey(memid))
                    {
                        imageList1.Images.RemoveByKey(memid);
                    }
                    imageList1.Images.Add(memid, img);
                    // Reading the image back from the ImageList gives a copy scaled to the list's
                    // ImageSize, and that scaled copy is what the later steps use.
                    img = imageList1.Images[memid];
                }
                //更新用户头像
                if (memid == Func.PersonInfo.memId)
                {
                    // As with imageList1, the old entry is removed before adding, so the key holds
                    // only the newest picture.
                    if (imageList2.Images.ContainsKey(memid))
                    {
                        imageList2.Images.RemoveByKey(memid);
                    }
                    imageList2.Images.Add(memid, img);
                    Color clr = Color.White;
                    var image = imageList2.Images[memid];
                    // Each call rounds one corner, with radius argument 1 and a white fill, and
                    // the next call takes the previous result. All four must run to round the
                    // whole avatar.
                    image = _CUSTOM_CONTROLS.ImageOperation1.CreateRoundedCorner(image, _CUSTOM_CONTROLS.ImageOperation1.RoundRectanglePosition.TopLeft, 1, clr);
                    image = _CUSTOM_CONTROLS.ImageOperation1.CreateRoundedCorner(image, _CUSTOM_CONTROLS.ImageOperation1.RoundRectanglePosition.TopRight, 1, clr);
                    image = _CUSTOM_CONTROLS.ImageOperation1.CreateRoundedCorner(image, _CUSTOM_CONTROLS.ImageOperation1.RoundRectanglePosition.BottomLeft, 1, clr);
                    image = _CUSTOM_CONTROLS.ImageOperation1.CreateRoundedCorner(image, _CUSTOM_CONTROLS.ImageOperation1.RoundRectanglePosition.BootomRight, 1, clr);
                    // PictureBox.Image must be set on the thread that owns the form, so calls from
                    // other threads go through Invoke.
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new EventHandler(delegate
                        {
                            // A null result from the rounding falls back to the bundled tou_xiang
                            // resource, so the box never shows an empty image.
                            if (image != null)
                            {
                                this.LeftpictureBoxtouxiang.Image = image;
                            }
                            else
                            {
                                this.LeftpictureBoxtouxiang.Image = Properties.Resources.tou_xiang;
                            }
                        }));
                    }
                    else
                    {
                        if (image != null)
                        {
                            this.LeftpictureBoxtouxiang.Image = image;
                        }
                        else
                        {
                            this.LeftpictureBoxtouxiang.Image = Properties.Resources.tou_xiang;
                        }
                    }
                }
                #region 更新聊天对象聊天界面上,对方的头像
                // The chat list and the friend-chat panel are only updated while the message tab
                // (pictureBoxxiaoxi) is the selected left button.
                int chatindex = panelleft.Controls.IndexOf(pictureBoxxiaoxi);
                if (SelectedIndex == chatindex)
                {
                    Dictionary<string, Image> head = new Dictionary<string, Image>();
                    // imageList1 is emptied and refilled with only this member. tmpImage is
                    // therefore the list-sized copy that goes to both the chat list and the open
                    // FriendChat panel.
                    imageList1.Images.Clear();
                    imageList1.Images.Add(memid, img);
                    var tmpImage = imageList1.Images[memid];
                    head.Add(memid, tmpImage);
                    chatListBox1.UpdateHeadImage(head);
                    ((RightPanel.FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateSenderHeadImage(memid, tmpImage);
                }
                #endregion
                #region 更新电子人好友头像,及特别关注好友头像
                // The contacts tab (pictureBoxtongxunlu) shows one of two right panels, and only
                // the one currently in Panel2 is refreshed.
                int myfriendindex = panelleft.Controls.IndexOf(pictureBoxtongxunlu);
                if (SelectedIndex == myfriendindex)
                {
                    Dictionary<string, Image> head = new Dictionary<string, Image>();
                    head.Add(memid, img);
                    // Panel2 may be empty. The Name of its first control decides which panel type
                    // it is cast to, and any other name is left alone.
                    if (splitContainer1.Panel2.Controls.Count > 0)
                    {
                        if (splitContainer1.Panel2.Controls[0].Name == "电子人好友")
                        {
                            ((RightPanel.MyFriend)splitContainer1.Panel2.Controls[0]).UpdateMyFriendImage(head);
                        }
                        if (splitContainer1.Panel2.Controls[0].Name == "特别关注")
                        {
                            ((RightPanel.MySpecialConcerd)splitContainer1.Panel2.Controls[0]).UpdateMySpcialConceredImage(head);
                        }
                    }
                }
                #endregion
            }
            catch (Exception Exp)
            {
                // Only the time of day and the message are logged, with a method tag so the entry
                // can be traced.
                if (LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateFriendImg:" + Exp.Message);
                }
            }
        }

        /// <summary>
        /// 修改群名称
        /// </summary>
        /// <param name="memid"></param>
        /// <param name="img"></param>
        /// <param name="nickname"></param>
        private void UpdateSetGroupName(string memid, Image img, string nickname, bool updatenickname)
        {
            // Nothing is done unless the message tab is selected, so a group renamed while another
            // tab is open is not shown until the list is rebuilt.
            int chatindex = panelleft.Controls.IndexOf(pictureBoxxiaoxi);
            if (SelectedIndex == chatindex)
            {
                // The chat list update runs on the UI thread. The FriendChat rename after it is
                // called directly on the current thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        chatListBox1.UpdateHeadImage(memid, img, nickname, updatenickname);
                    }));
                }
                else
                {
                    // updatenickname is passed through unchanged; chatListBox1 decides from it
                    // whether the nickname text is replaced along with the image.
                    chatListBox1.UpdateHeadImage(memid, img, nickname, updatenickname);
                }
                ((RightPanel.FriendChat)RightPanelForm[PanelName.FriendChat]).UpadteGroupName(memid, nickname);
            }
        }

        /// <summary>
        /// 更新用户自己的头像
        /// </summary>
        /// <param name="img"></param>
        private void UpdateMyPicture(Image img)
        {
            // Failures are logged under the UpdateMyCompany tag, not this method's name, so search
            // the log for that tag.
            try
            {
                // imageList2 is cleared first, so afterwards it holds only the user's own avatar
                // under PersonInfo.memId.
                imageList2.Images.Clear();
                imageList2.Images.Add(PersonInfo.memId, img);

                // Reading back from the ImageList gives the picture scaled to the list's ImageSize
                // before its corners are rounded.
                var image = imageList2.Images[PersonInfo.memId];

                Color clr = Color.White;
                // The four calls round the top-left, top-right, bottom-left and bottom-right
                // corners in turn, each working on the previous result.
                image = _CUSTOM_CONTROLS.ImageOperation1.CreateRoundedCorner(image, _CUSTOM_CONTROLS.ImageOperation1.RoundRectanglePosition.TopLeft, 1, clr);
                image = _CUSTOM_CONTROLS.ImageOperation1.CreateRoundedCorner(image, _CUSTOM_CONTROLS.ImageOperation1.RoundRectanglePosition.TopRight, 1, clr);
                image = _CUSTOM_CONTROLS.ImageOperation1.CreateRoundedCorner(image, _CUSTOM_CONTROLS.ImageOperation1.RoundRectanglePosition.BottomLeft, 1, clr);
                image = _CUSTOM_CONTROLS.ImageOperation1.CreateRoundedCorner(image, _CUSTOM_CONTROLS.ImageOperation1.RoundRectanglePosition.BootomRight, 1, clr);

                // The avatar box belongs to the UI thread, so background callers marshal through
                // Invoke. A null image falls back to tou_xiang.
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        if (image != null)
                        {
                            this.LeftpictureBoxtouxiang.Image = image;
                        }
                        else
                        {
                            this.LeftpictureBoxtouxiang.Image = Properties.Resources.tou_xiang;
                        }
                    }));
                }
                else
                {
                    if (image != null)
                    {
                        this.LeftpictureBoxtouxiang.Image = image;
                    }
                    else
                    {
                        this.LeftpictureBoxtouxiang.Image = Properties.Resources.tou_xiang;
                    }

                }
                // A full garbage collection is requested after the avatar is replaced, which frees
                // the intermediate images from the rounding steps.
                GC.Collect();
            }
            catch (Exception e)
            {
                if (LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateMyCompany:" + e.Message);
                }
            }
        }

        /// <summary>
        /// 修改好友备注
        /// </summary>
        /// <param name="memid"></param>
        /// <param name="note"></param>
        private void ModifyFriendNote(string memid, string note)
        {
            // The note is applied to three places: the CommonlyFriend entry, the MyFriend entry
            // and the database through XmlHelper4. The open views are refreshed after that.
            try
            {
                //修改常用里面的好友
                String oldname = note;

                // The lookup runs outside the lock. Inside the lock IndexOf is read again, and a
                // result of -1 skips the write.
                var commonlyfriend = (from item in CommonlyFriend
                                      where item.id == memid
                                      select item).FirstOrDefault();
                if (commonlyfriend != null)
                {
                    lock (LockCommonlyFriend)
                    {
                        int index = CommonlyFriend.IndexOf(commonlyfriend);
                        if (index >= 0)
                        {
                            // A non-empty note becomes the displayed name. An empty note leaves
                            // the name unchanged, because CommonlyFriend[index] is the same object
                            // found above.
                            if (!String.IsNullOrEmpty(note))
                            {
                                CommonlyFriend[index].name = note;
                            }
                            else
                            {
                                CommonlyFriend[index].name = commonlyfriend.name;
                            }
                        }
                    }
                }
                //修改好友里面的好友
                MyFriendInfo myfriend = null;
                // friendDesplay stays empty when memid is not in MyFriend, and the friend panel
                // then receives an empty display string.
                String friendDesplay = "";
                myfriend = (from item in MyFriend
                            where item.memId == memid
                            select item).FirstOrDefault();

                string chattitile = note;
                if (myfriend != null)
                {
                    int index = MyFriend.IndexOf(myfriend);
                    if (index >= 0)
                    {
                        // MyFriend[index] and myfriend refer to the same object, so both
                        // assignments store the same note.
                        MyFriend[index].note = note;
                    }
                    myfriend.note = note;
                    // The note is shown with the nickname in brackets. For example, note "Team
                    // lead" and NickName "tl01" give "Team lead(tl01)"; an empty note shows just
                    // "tl01".
                    if (!String.IsNullOrEmpty(note))
                    {
                        friendDesplay = note + "(" + myfriend.NickName + ")";
                    }
                    else
                    {
                        friendDesplay = myfriend.NickName;
                    }
                }

                //更新数据库
                Tool.XmlHelper4.UpdateNoteName(GroupAndPersonInfoTabelName, database, memid, note);

                //如果在聊天界面,那么更新
                int chatindex = panelleft.Controls.IndexOf(pictureBoxxiaoxi);
                // oldname and chattitile both hold the new note, so the chat list item and the
                // FriendChat title receive the same text.
                if (SelectedIndex == chatindex)
                {
                    chatListBox1.UpdateNickName(memid, oldname, chattitile);
                    ((RightPanel.FriendChat)RightPanelForm[PanelName.FriendChat]).UpadteGroupName(memid, oldname);
                }
                //更新好友界面
                ((RightPanel.MyFriend)RightPanelForm[PanelName.MyFriend]).UpdateNickName(memid, friendDesplay, chattitile);
            }
            catch (Exception e)
            {
                // Any failure, including the database update, is only logged. The in-memory lists
                // may already hold the new note at that point.
                if (LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ModifyFriendNote:" + e.Message);
                }
            }
        }

        /// <summary>
        /// 修改最近联系人,及在线消息,我的应用
        /// </summary>
        /// <param name="pubActId"></param>
        /// <param name="pubActName"></param>
        /// <param name="moduleitem"></param>
        /// <param name="EnableYuanCheng"></param>
        /// <param name="xiaoxituisong"></param>
        private void UpdateMyConcerAndMydModule(string pubActId, string pubActName, List<ModuleResult> moduleitem, bool EnableYuanCheng, bool xiaoxituisong, string FirstShortCode)
        {
            // Mylistitem is refreshed when it is the same enterprise. The MyConcerd list is
            // handled below as well, so one call can update both.
            if (pubActId == Mylistitem.pubActId)
            {
                Mylistitem.EnableYuanChengTioshi = EnableYuanCheng;
                Mylistitem.FirstShortCode = FirstShortCode;
                if (moduleitem == null)
                {
                    // ModuleStatus encodes the module result: -1 for a null list (modules
                    // unknown), 2 for at least one module, 0 for an empty list.
                    Mylistitem.ModuleStatus = -1;
                }
                else
                {
                    if (moduleitem.Count > 0)
                    {
                        Mylistitem.ModuleStatus = 2;
                        // A fresh list is built, and each entry is a new ModuleResult made from
                        // the incoming one, so Mylistitem does not hold the caller's ModuleResult
                        // objects.
                        Mylistitem.Module = new List<ModuleResult>();
                        for (int j = 0; j < moduleitem.Count; j++)
                        {
                            ModuleResult modulefuzhiitem = new ModuleResult(moduleitem[j]);
                            Mylistitem.Module.Add(modulefuzhiitem);
                        }
                    }
                    else
                    {
                        Mylistitem.ModuleStatus = 0;
                        Mylistitem.Module = new List<ModuleResult>();
                    }
                }
            }
            // At most one MyConcerd entry is expected per pubActId; FirstOrDefault takes the first
            // match.
            var pubactivity = (from item in MyConcerd
                               where item.pubActId == pubActId
                               select item).FirstOrDefault();
            //如果企业已经存在,那么更新
            if (pubactivity != null)
            {
                int index = MyConcerd.IndexOf(pubactivity);
                // If IndexOf reports -1, the method returns before any field is written.
                if (index == -1)
                {
                    return;
                }
                MyConcerd[index].EnableYuanCheng = EnableYuanCheng;
                MyConcerd[index].FirstShortCode = FirstShortCode;
                // A null module list sets status -1 and returns at once, leaving the entry's
                // previous Module list as it was.
                if (moduleitem == null)
                {
                    MyConcerd[index].ModuleStatus = -1;
                    return;
                }
                if (moduleitem.Count > 0)
                {
                    MyConcerd[index].ModuleStatus = 2;
                    // The existing list is reused and cleared when present, so other holders of
                    // that list see the new contents.
                    if (MyConcerd[index].Module == null)
                    {
                        MyConcerd[index].Module = new List<ModuleResult>();
                    }
                    else
                    {
                        MyConcerd[index].Module.Clear();
                    }

                    for (int i = 0; i < moduleitem.Count; i++)
                    {
                        ModuleResult modulefuzhiitem = new ModuleResult(moduleitem[i]);
                        MyConcerd[index].Module.Add(modulefuzhiitem);
                    }

                }
                else
                {
                    // An empty result keeps status 0 and leaves an empty, non-null Module list.
                    MyConcerd[index].ModuleStatus = 0;
                    if (MyConcerd[index].Module == null)
                    {
                        MyConcerd[index].Module = new List<ModuleResult>();
                    }
                    else
                    {
                        MyConcerd[index].Module.Clear();
                    }
                }
            }
            else
            {
                // An enterprise not yet in MyConcerd is only added when xiaoxituisong is true.
                // Otherwise the data is dropped here, though Mylistitem may already have been
                // updated above.
                if (xiaoxituisong)
                {
                    MyConcerdEnterPriseInfo friend = new MyConcerdEnterPriseInfo();
                    friend.pubActId = pubActId;
                    friend.pubActName = pubActName;

                    // EnableYuanCheng is first set to false and then to the passed value below, so
                    // the stored value is always the argument.
                    friend.EnableYuanCheng = false;
                    // A new entry gets status 2 for any non-null list, even an empty one, unlike
                    // the existing-entry path above, which uses 0 for an empty list.
                    friend.ModuleStatus = moduleitem == null ? -1 : 2;
                    friend.Module = new List<ModuleResult>();
                    friend.EnableYuanCheng = EnableYuanCheng;
                    // The null check inside the loop condition makes a null moduleitem add
                    // nothing, leaving Module as an empty list.
                    for (int j = 0; moduleitem != null && j < moduleitem.Count; j++)
                    {
                        friend.Module.Add(new ModuleResult(moduleitem[j]));
                    }

                    //将之前存在的删除
                    var tmpconcernd = (from item in MyConcerd
                                       where item.pubActId == pubActId
                                       select item).FirstOrDefault();
                    if (tmpconcernd != null)
                    {
                        MyConcerd.Remove(tmpconcernd);
                    }
                    MyConcerd.Add(friend);
                }
            }
        }
        /// <summary>
        /// 主线程 
        /// 消息提示
        /// </summary>
        /// <param name="e"></param>
        private void RobotMessageReply(_ChatPanel.NewMessageNotice.NewMessageNotice.MessageNoticeClickEventArgs e)
        {
            try
            {
                // Chat header defaults: the robot picture and a default module icon. They are used
                // unless a matching module supplies its own.
                Image img = Properties.Resources.qi_ye_zhi_neng_ji_qi_ren;
                Image moduleimage = Properties.Resources.mo_reng_mo_kuai_1_icon;
                bool isdefaultimage = false;
                string moduleurl = "";
                bool moduleExit = false;
                string modulename = "";

                // For robot notices, secondtitleid carries the enterprise id and firstsenderid the
                // module id.
                string pubActId = e.secondtitleid;
                string mokuaidi = e.firstsenderid; //模块ID
                int classfiy = 1;

                // listweidu copies this enterprise's per-module counts from YeWuQuanWeiDuList,
                // leaving out the clicked module. It is later passed to UpdateQiYeWeiDuList.
                Dictionary<string, int> listweidu = new Dictionary<string, int>();
                if (YeWuQuanWeiDuList.ContainsKey(pubActId))
                {
                    foreach (string itemid in YeWuQuanWeiDuList[pubActId].Keys)
                    {
                        if (itemid != mokuaidi)
                        {
                            listweidu.Add(itemid, YeWuQuanWeiDuList[pubActId][itemid]);
                        }
                    }
                }
                // YuanChengInIndex is reset to -1 when it equals the changyong tab's index.
                if (YuanChengInIndex == panelleft.Controls.IndexOf(pictureBoxchangyong))
                {
                    YuanChengInIndex = -1;
                }
                //如果最近联系人存在,那么更新
                var concer = (from item in Commonly
                              where item.pubActId == pubActId
                              select item).FirstOrDefault();

                // A known enterprise only gets a new Msgid timestamp; an unknown one is added to
                // Commonly with the current time.
                if (concer != null)
                {
                    lock (LockCommonly)
                    {
                        int index = Commonly.IndexOf(concer);
                        Commonly[index].Msgid = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                    }
                }
                else
                {
                    XmlHelper.CommonlyCompany company = new XmlHelper.CommonlyCompany(e.secondtitleid, e.secondname, "", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), "1");
                    Commonly.Add(company);
                }
                // Msgid uses a fixed-width, zero-padded format, so sorting the strings in
                // descending order puts the most recent contact first. The sorted result replaces
                // the Commonly list.
                Commonly = Commonly.OrderByDescending((XmlHelper.CommonlyCompany item) => item.Msgid).ToList();
                var concerdEnterprise = (from item in MyConcerd
                                         where item.pubActId == pubActId
                                         select item).FirstOrDefault();
                string chattext = "";
                // If the enterprise is not in MyConcerd, or its modules are still unknown (status
                // -1), a module query is queued and the method returns without opening any panel.
                if (concerdEnterprise == null || concerdEnterprise.ModuleStatus == -1)
                {
                    SendNewMessage obj = new SendNewMessage();

                    obj.commonlyid = pubActId;
                    obj.commonlyname = e.secondname;
                    obj.content = "123";
                    obj.contmsg = "123";

                    obj.mokuaiid = e.firstsenderid;
                    obj.mokuainame = e.firstname;

                    // The request carries the enterprise id, the notice's module id and name, and
                    // the OnLineMessage push type.
                    QueryPara Qp = new QueryPara(pubActId, obj, RobotPushType.OnLineMessage, SearchQueryType.QueryCommonlyMuduleByRobot);
                    Task.Enqueue(Qp);
                    return;
                }
                else
                {
                    ModuleResult MyConcerdEnterModul = null;

                    // Module id "0" selects the all-apps entry. It gets the all-apps icon, and it
                    // gets a login URL and the name 全部应用 only when the enterprise has at least one
                    // module.
                    if (mokuaidi == "0")
                    {
                        moduleimage = Properties.Resources.quan_bu_ying_yong;
                        if (concerdEnterprise.Module != null && concerdEnterprise.Module.Count > 0)
                        {
                            isdefaultimage = false;
                            moduleurl = "lg/member/loginindex";
                            classfiy = 1;
                            moduleExit = true;
                            modulename = "全部应用";
                        }
                        else
                        {
                            moduleurl = "";
                            classfiy = 1;
                            moduleExit = false;
                            modulename = "";
                        }
                    }

                    // A module whose id equals the notice's module id overrides the values set
                    // above. For id "0" with no such module, the all-apps values stay.
                    if (concerdEnterprise.Module != null)
                    {
                        MyConcerdEnterModul = (from item111 in concerdEnterprise.Module
                                               where item111.id == mokuaidi
                                               select item111).FirstOrDefault();
                    }
                    if (MyConcerdEnterModul != null)
                    {
                        // A null image uses the default icon; otherwise Headimage is shown.
                        // isdefaultimage is set for both null and empty image values.
                        if (MyConcerdEnterModul.image == null)
                        {
                            moduleimage = Properties.Resources.mo_reng_mo_kuai_1_icon;
                        }
                        else
                        {
                            moduleimage = MyConcerdEnterModul.Headimage;
                        }
                        moduleurl = MyConcerdEnterModul.url;
                        classfiy = MyConcerdEnterModul.classfiy;
                        moduleExit = true;
                        modulename = MyConcerdEnterModul.text;
                        if (String.IsNullOrEmpty(MyConcerdEnterModul.image))
                        {
                            isdefaultimage = true;
                        }
                    }

                    // The panel switch touches controls, so it runs on the UI thread. The branch
                    // after the else repeats the same steps and must be kept in step with this
                    // one.
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new EventHandler(delegate
                        {
                            LeftLoading.Active = false;
                            UpdateQiYeWeiDuList(pubActId, listweidu);
                            // The left button and top bar are switched to the changyong tab, the
                            // list is rebuilt from the sorted Commonly, and the clicked enterprise
                            // and module are expanded and selected.
                            int indexceneyong = panelleft.Controls.IndexOf(pictureBoxchangyong);
                            int indexnavigation = panelnavigation.Controls.IndexOf(labelcommonly);
                            UpdateLeftButton(indexceneyong);
                            UpdateUITopNavigationBar(indexceneyong, indexnavigation);
                            InitCommonly(Commonly);
                            chatListBox1.SetItemExpand(pubActId);
                            chatListBox1.SetSelectedItem(pubActId, mokuaidi);

                            // chattext restores any cached unsent text for this module. It comes
                            // from the Commonly entry when the changyong tab is selected, or from
                            // Mylistitem when the wode tab is.
                            if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxchangyong))
                            {
                                XmlHelper.CommonlyCompany tmpconcer = (from item in Commonly
                                                                       where item.pubActId == pubActId
                                                                       select item).FirstOrDefault();
                                if (tmpconcer != null && tmpconcer.ChatCache != null)
                                {
                                    if (tmpconcer.ChatCache.ContainsKey(mokuaidi))
                                    {
                                        chattext = tmpconcer.ChatCache[mokuaidi];
                                    }
                                }
                            }
                            else if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxwode))
                            {
                                if (Mylistitem.ChatCache != null)
                                {
                                    if (Mylistitem.ChatCache.ContainsKey(mokuaidi))
                                    {
                                        chattext = Mylistitem.ChatCache[mokuaidi];
                                    }
                                }
                            }
                            ((RightPanel.RobotChat)RightPanelForm[PanelName.RobotChat]).Init(img, e.secondname, pubActId, mokuaidi, false, e.firstname, moduleimage, isdefaultimage, moduleurl, modulename, moduleExit, chattext, classfiy);
                            // Panel2 is cleared before the cached RobotChat control is added, so
                            // it holds only that control.
                            splitContainer1.Panel2.Controls.Clear();
                            Control contain = RightPanelForm[PanelName.RobotChat];
                            splitContainer1.Panel2.Controls.Add(contain);
                        }));
                    }
                    else
                    {
                        // Same sequence as in the Invoke branch, run directly because the caller
                        // is already on the UI thread.
                        LeftLoading.Active = false;
                        UpdateQiYeWeiDuList(pubActId, listweidu);
                        int indexceneyong = panelleft.Controls.IndexOf(pictureBoxchangyong);
                        int indexnavigation = panelnavigation.Controls.IndexOf(labelcommonly);
                        UpdateLeftButton(indexceneyong);
                        UpdateUITopNavigationBar(indexceneyong, indexnavigation);
                        InitCommonly(Commonly);
                        chatListBox1.SetItemExpand(pubActId);
                        chatListBox1.SetSelectedItem(pubActId, mokuaidi);

                        if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxchangyong))
                        {
                            XmlHelper.CommonlyCompany tmpconcer = (from item in Commonly
                                                                   where item.pubActId == pubActId
                                                                   select item).FirstOrDefault();
                            if (tmpconcer != null && tmpconcer.ChatCache != null)
                            {
                                if (tmpconcer.ChatCache.ContainsKey(mokuaidi))
                                {
                                    chattext = tmpconcer.ChatCache[mokuaidi];
                                }
                            }
                        }
                        else if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxwode))
                        {
                            if (Mylistitem.ChatCache != null)
                            {
                                if (Mylistitem.ChatCache.ContainsKey(mokuaidi))
                                {
                                    chattext = Mylistitem.ChatCache[mokuaidi];
                                }
                            }
                        }
                        ((RightPanel.RobotChat)RightPanelForm[PanelName.RobotChat]).Init(img, e.secondname, pubActId, mokuaidi, false, e.firstname, moduleimage, isdefaultimage, moduleurl, modulename, moduleExit, chattext, classfiy);
                        splitContainer1.Panel2.Controls.Clear();

                        Control contain = RightPanelForm[PanelName.RobotChat];
                        splitContainer1.Panel2.Controls.Add(contain);
                    }
                }
            }
            catch (Exception Exp)
            {
                if (LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   RobotMessageReply:" + Exp.Message);
                }
            }
        }

        /// <summary>
        ///  消息推送(普通消息,重发消息)
        ///  
        /// </summary>
        /// <param name="e"></param>
        private void PersonOrGroupMessageReply(_ChatPanel.NewMessageNotice.NewMessageNotice.MessageNoticeClickEventArgs e)
        {
            try
            {
                // Message type 1 marks a group message. The group id from secondtitleid becomes
                // the key, and the group name becomes the chat title.
                int messageType = e.messagetype;
                string memid = e.firstsenderid;
                string firstname = e.firstname;
                string groupname = e.secondname;
                bool isqun = false;
                if (messageType == 1)
                {
                    memid = e.secondtitleid;
                    isqun = true;
                    firstname = groupname;
                }
                string AtMsgid = "";
                string AtSenderName = "";
                string AtChatContent = "";
                string atsender1 = "";
                //如果列表里面存,那么更新列表顺序
                var friend = (from item in CommonlyFriend
                              where item.id == memid
                              select item).FirstOrDefault();
                // If the entry has a pending @-mention (AtItem not empty), its id, sender and
                // content are copied out and passed to the chat panel.
                if (friend != null)
                {
                    if (!String.IsNullOrEmpty(friend.AtItem))
                    {
                        AtMsgid = friend.AtItem;
                        AtSenderName = friend.atsendername;
                        AtChatContent = friend.chatcontent;
                        atsender1 = friend.atsender;
                    }
                    // Only the Msgid timestamp changes here, under LockCommonlyFriend; IndexOf is
                    // not checked for -1.
                    lock (LockCommonlyFriend)
                    {
                        int index = CommonlyFriend.IndexOf(friend);
                        CommonlyFriend[index].Msgid = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                    }
                }
                else
                {
                    // A new group entry passes true as the eighth constructor argument and a
                    // person entry passes false; other fields start empty.
                    if (messageType == 1)
                    {
                        friend = new XmlHelper.CommonlyFriend(e.secondtitleid, e.secondname, "", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), false, false, false, true, "", "", "");
                    }
                    else
                    {
                        friend = new XmlHelper.CommonlyFriend(e.firstsenderid, e.firstname, "", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), false, false, false, false, "", "", "");
                        // For a friend request notice, the request message id is kept on the new
                        // entry.
                        if (e.addfriendrequest)
                        {
                            friend.addfriendmsgid = e.addfriendmsgid;
                        }
                    }
                    CommonlyFriend.Add(friend);
                    InitCommonlyFriend(CommonlyFriend);
                }
                // The list and panel updates touch controls, so they run on the UI thread. The
                // else branch repeats the same work.
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        UpdateWeiDuFriendList(memid, true);
                        // On the message tab only the selection and count display are refreshed.
                        // From any other tab, the left button and top bar are switched to the
                        // message tab and the list is rebuilt first.
                        if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi))
                        {
                            UpdateLeftButton(SelectedIndex);
                            chatListBox1.SetSelectedItem(memid);
                            chatListBox1.UpdateFriendWeiDuInfo(memid);
                        }
                        else
                        {
                            int indexchat = panelleft.Controls.IndexOf(pictureBoxxiaoxi);
                            UpdateLeftButton(indexchat);
                            UpdateUITopNavigationBar(indexchat, -1);
                            InitCommonlyFriend(CommonlyFriend);
                            chatListBox1.SetSelectedItem(memid);
                        }
                        // msgid1 is filled only for friend request notices; normal messages open
                        // the chat with an empty id.
                        string msgid1 = "";
                        if (e.addfriendrequest)
                        {
                            msgid1 = e.msgid;
                        }
                        // Panel2 is cleared, the cached FriendChat is initialised with the target,
                        // group flag and @-mention data, and then it is added back.
                        splitContainer1.Panel2.Controls.Clear();
                        ((RightPanel.FriendChat)RightPanelForm[PanelName.FriendChat]).Init(memid, firstname, msgid1, isqun, groupname, false, "", null, AtMsgid, atsender1, AtSenderName, AtChatContent);
                        splitContainer1.Panel2.Controls.Add(RightPanelForm[PanelName.FriendChat]);
                    }));

                }
                else
                {
                    // Same steps as the Invoke branch. Here UpdateWeiDuFriendList is called inside
                    // each sub-branch instead of once before them.
                    if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi))
                    {
                        UpdateWeiDuFriendList(memid, true);
                        UpdateLeftButton(SelectedIndex);
                        chatListBox1.SetSelectedItem(memid);
                        chatListBox1.UpdateFriendWeiDuInfo(memid);
                    }
                    else
                    {
                        int indexchat = panelleft.Controls.IndexOf(pictureBoxxiaoxi);
                        UpdateWeiDuFriendList(memid, true);
                        UpdateLeftButton(indexchat);
                        UpdateUITopNavigationBar(indexchat, -1);
                        InitCommonlyFriend(CommonlyFriend);
                        chatListBox1.SetSelectedItem(memid);
                    }

                    string msgid1 = "";
                    if (e.addfriendrequest)
                    {
                        msgid1 = e.msgid;
                    }
                    // Clearing Panel2 before adding keeps only the FriendChat control in the right
                    // pane.
                    splitContainer1.Panel2.Controls.Clear();
                    ((RightPanel.FriendChat)RightPanelForm[PanelName.FriendChat]).Init(memid, firstname, msgid1, isqun, groupname, false, "", null, AtMsgid, atsender1, AtSenderName, AtChatContent);
                    splitContainer1.Panel2.Controls.Add(RightPanelForm[PanelName.FriendChat]);
                }
            }
            catch (Exception Exp)
            {
                if (LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   PersonOrGroupMessageReply:" + Exp.Message);
                }
            }
        }


        /// <summary>
        /// 停止闪烁
        /// 忽略消息
        /// </summary>
        private void IngoreAllTalk()
        {
            // Exceptions from any of the four calls are caught and logged; the calls after the
            // failing one are skipped.
            try
            {
                // Flashing stops first, then the enterprise, friend and new-friend notices are
                // dismissed in that order, all on the UI thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        StopFlash();
                        IngoreCompanyTalk();
                        IngorFriend();
                        IngoreNewFriend();
                    }));
                }
                else
                {
                    StopFlash();
                    IngoreCompanyTalk();
                    IngorFriend();
                    IngoreNewFriend();
                }
            }
            catch (Exception Exp)
            {
                if (LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   IngoreAllTalk:" + Exp.Message);
                }
            }
        }

        /// <summary>
        /// 停止闪烁
        /// 忽略单个消息
        /// </summary>
        /// <param name="stop"></param>
        private void IngoreSingleTalk(string companyid, string memid, bool stop)
        {
            // This method has no try/catch, so an exception from IngorSingle or StopFlash reaches
            // the caller; through Invoke it is rethrown on the calling thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    // The single notice is always dismissed; flashing stops only when stop is
                    // true, so other pending notices can keep it running.
                    IngorSingle(companyid, memid);
                    if (stop)
                    {
                        StopFlash();
                    }
                }));
            }
            else
            {
                IngorSingle(companyid, memid);
                if (stop)
                {
                    StopFlash();
                }
            }
        }
    }
}
