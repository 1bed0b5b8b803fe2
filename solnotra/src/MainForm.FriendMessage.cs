/*
 * Handles incoming one-to-one messages (msgType 0) by branching on Standby1Type. The branches
 * cover an incoming friend request, the acceptance of a request, a friend being removed, a
 * deletion keyed by the receiver, a friend-add confirmation carrying JSON, a read receipt, and
 * ordinary messages. Each branch updates the shared in-memory lists MyFriend, NewFriendInfo,
 * CommonlyFriend and NewFriendWeiDu, writes matching changes through XmlHelper4, and redraws only
 * the parts of the UI for the left tab currently selected (messages or contacts). Some branches
 * also queue an avatar download on TcpTask. The "21" and "22" branches can set isflash, which
 * makes the tail of the method flash the window. Any exception is swallowed and logged when
 * logging is enabled.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Concurrent;
using System.Linq;
using System;
using System.Resources;
using System.Runtime.Serialization.Formatters.Binary;
using solnotra.RightPanel;
using solnotra.Tool;
using Newtonsoft.Json.Linq;

namespace solnotra
{
    public partial class MainForm : CCWin.SkinMain
    {
        #region HandleFriendMessage
        /// <summary>处理好友消息类型</summary>
        private void HandleFriendMessage(Func.SendNewMessage message)
        {
            // stime is msgId read as a date and reformatted. Convert.ToDateTime throws on an
            // unparseable msgId, which jumps to the catch, so such a message is dropped before any
            // list or table is touched.
            string stime;
            try
            {
                // The guard runs before any parsing, so non-personal messages leave no trace, not
                // even a log entry.
                if (message.msgType != 0)
                {
                    //只处理个人消息
                    return;
                }
                DateTime Dtime = Convert.ToDateTime(message.msgId);
                // The fixed-width "yyyy-MM-dd HH:mm:ss" text makes string ordering match time
                // ordering. The addtime sorts further down depend on this.
                stime = Dtime.ToString("yyyy-MM-dd HH:mm:ss");
                // Only the "21" and "22" branches set isflash. The "22" branch returns early on
                // the contacts tab, so no flash happens in that case.
                bool isflash = false;
                if (message.Standby1Type == "21")
                {
                    isflash = true;
                    // commonlyid is set to the sender before the message object goes to
                    // HandleMessageLeftNoticeUI and the later calls, so they see the sender as the
                    // conversation id.
                    message.commonlyid = message.sender;
                    //添加好友验证消息
                    #region 添加好友验证消息
                    string content = message.content;
                    string name = message.name;
                    bool showleftnotice = false;
                    // GetUserImage reports through showleftnotice whether a user image was found.
                    // Only then is the image cached in imageList2 under the sender id; otherwise
                    // the default avatar is used unchanged.
                    Image image = Func.GetUserImage(message.sender, solnotra.Properties.Resources.tou_xiang, ref showleftnotice);
                    if (showleftnotice)
                    {
                        // Removing the old key first keeps one image per sender key when a new
                        // request arrives from someone already cached.
                        if (imageList2.Images.ContainsKey(message.sender))
                        {
                            imageList2.Images.RemoveByKey(message.sender);
                        }
                        imageList2.Images.Add(message.sender, image);
                        // The image is read back from the list, so the corner rounding below works
                        // on the list's stored copy.
                        image = imageList2.Images[message.sender];
                        Color c = Color.White;
                        // Each corner is rounded in turn, and each call takes the previous result
                        // as input. Radius 1 and white are used for all four corners. The "22"
                        // branch caches its image without this rounding.
                        image = _CUSTOM_CONTROLS.ImageOperation1.CreateRoundedCorner(image, _CUSTOM_CONTROLS.ImageOperation1.RoundRectanglePosition.TopLeft, 1, c);
                        image = _CUSTOM_CONTROLS.ImageOperation1.CreateRoundedCorner(image, _CUSTOM_CONTROLS.ImageOperation1.RoundRectanglePosition.TopRight, 1, c);
                        image = _CUSTOM_CONTROLS.ImageOperation1.CreateRoundedCorner(image, _CUSTOM_CONTROLS.ImageOperation1.RoundRectanglePosition.BottomLeft, 1, c);
                        image = _CUSTOM_CONTROLS.ImageOperation1.CreateRoundedCorner(image, _CUSTOM_CONTROLS.ImageOperation1.RoundRectanglePosition.BottomRight, 1, c);
                    }
                    // The notice is raised before any list changes, with empty strings for the
                    // last two arguments.
                    HandleMessageLeftNoticeUI(message, image, "", "");

                    // The loop removes every MyFriend entry with this memId, not only the first,
                    // so duplicates are cleared too. The lock is taken per removal, and the
                    // re-query runs inside it; the first query runs outside the lock.
                    Func.MyFriendInfo d = (from a in MyFriend where a.memId == message.sender select a).FirstOrDefault();
                    while (d != null)
                    {
                        lock (LockMyFriend)
                        {
                            MyFriend.Remove(d);
                            d = (from a in MyFriend where a.memId == message.sender select a).FirstOrDefault();
                        }
                    }
                    // The friend row is deleted before the request is stored, so a new request
                    // replaces any existing friendship record for the same id.
                    XmlHelper4.DeleteMyFriend(Func.GroupAndPersonInfoTabelName, Func.database, message.sender);//删除该好友
                    XmlHelper4.ReceiveAddFriendRequest(Func.GroupAndPersonInfoTabelName, Func.database, message.sender, content, message.msgId, name);//收到好友添加验证请求
                    // isselect is true only when the messages tab is active and this sender's
                    // conversation is the selected chat item. It is passed on to the unread-list
                    // and conversation-list updates.
                    bool isselect = false;
                    if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi) && chatListBox1.GetSelectedItem() == message.sender)
                    {
                        isselect = true;
                    }
                    UpdateWeiDuFriendList(message.sender, isselect);//更新好友未读列表
                    UpdateLeftButton(SelectedIndex);
                    // istemp is read from the existing CommonlyFriend entry before that entry is
                    // updated. It defaults to false when the sender has no entry yet.
                    XmlHelper.CommonlyFriend cf = (from a in CommonlyFriend where a.id == message.sender select a).FirstOrDefault();
                    bool istemp = false;
                    if (cf != null)
                    {
                        istemp = cf.istemp;
                    }
                    // The messages tab uses UpDateCommonlyFrinend2, and every other tab uses
                    // UpDateCommonlyFrinend3. The two take their boolean arguments in different
                    // orders.
                    if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi))
                    {
                        UpDateCommonlyFrinend2(name, message.sender, content, message.msgId, false, true, istemp, message.ndisturb, isselect);
                    }
                    else
                    {
                        UpDateCommonlyFrinend3(name, message.sender, content, true, message.msgId, false, istemp, message.ndisturb, false);
                    }
                    // The entry is looked up again after the update, because the update may have
                    // created it. If it is still absent, addfriendmsgid and name are not stamped.
                    XmlHelper.CommonlyFriend cf2 = (from a in CommonlyFriend where a.id == message.sender select a).FirstOrDefault();
                    if (cf2 != null)
                    {
                        int index = CommonlyFriend.IndexOf(cf2);
                        CommonlyFriend[index].addfriendmsgid = message.msgId;
                        CommonlyFriend[index].name = name;
                    }
                    // All pending NewFriendInfo entries for this sender are removed before exactly
                    // one UnApproved entry is added. This path therefore leaves a single entry per
                    // friend id, dated with stime.
                    Func.NewFriendInfo info = (from a in NewFriendInfo where a.friendid == message.sender select a).FirstOrDefault();
                    while (info != null)
                    {
                        NewFriendInfo.Remove(info);
                        info = (from a in NewFriendInfo where a.friendid == message.sender select a).FirstOrDefault();
                    }
                    Func.NewFriendInfo newFriend = new Func.NewFriendInfo(_CUSTOM_CONTROLS._ChatListBox.ChatListItem.NewFriendStatus.UnApproved, name, message.sender, content, message.msgId, stime);
                    NewFriendInfo.Add(newFriend);
                    if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxtongxunlu))
                    {
                        string selectedIndex = chatListBox1.GetSelectedItem();
                        // On the contacts tab, the item keyed "3" shows the NewFriend panel. The
                        // list is re-sorted newest first by the addtime string, the panel is
                        // redrawn, and the unread set is cleared because the page is already on
                        // screen.
                        if (!string.IsNullOrEmpty(selectedIndex) && selectedIndex == "3")
                        {
                            //显示联系列表中的新朋友页面
                            NewFriendInfo = (from a in NewFriendInfo orderby a.addtime descending select a).ToList();
                            UpdateUIRightTongXunLu(PanelName.NewFriend);
                            NewFriendWeiDu.Clear();
                        }
                        else
                        {
                            // For any other contacts-tab selection, the badge image is swapped
                            // through Invoke when called off the UI thread. The sender is added to
                            // NewFriendWeiDu once, and the list is rebuilt keeping the current
                            // selection.
                            if (InvokeRequired)
                            {
                                Invoke(new EventHandler(delegate
                                {
                                    pictureBoxtongxunlu.Image = solnotra.Properties.Resources.tong_xun_lu_wei_du_3;
                                }));
                            }
                            else
                            {
                                pictureBoxtongxunlu.Image = solnotra.Properties.Resources.tong_xun_lu_wei_du_3;
                            }
                            if (!NewFriendWeiDu.Contains(message.sender))
                            {
                                NewFriendWeiDu.Add(message.sender);
                            }
                            InitTongXunLu(selectedIndex);
                        }
                    }
                    else if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi))
                    {
                        // On the messages tab, the FriendChat panel only shows the request when
                        // this sender's chat is the open one. The RightPanelForm entry is cast to
                        // FriendChat.
                        string name2 = chatListBox1.GetSelectedItem();
                        if (name2 == message.sender)
                        {
                            ((FriendChat)RightPanelForm[PanelName.FriendChat]).AddFriendRequest(message.sender, message.msgId);
                        }
                    }
                    else
                    {
                        // On any other tab the sender is marked unread and the _1 badge variant is
                        // shown; the contacts tab uses the _3 variant instead.
                        if (!NewFriendWeiDu.Contains(message.sender))
                        {
                            NewFriendWeiDu.Add(message.sender);
                        }
                        if (InvokeRequired)
                        {
                            Invoke(new EventHandler(delegate
                            {
                                pictureBoxtongxunlu.Image = solnotra.Properties.Resources.tong_xun_lu_wei_du_1;
                            }));
                        }
                        else
                        {
                            pictureBoxtongxunlu.Image = solnotra.Properties.Resources.tong_xun_lu_wei_du_1;
                        }
                    }
                    // An avatar update is queued only when TcpTask exists and the message carries
                    // an avatar. The attached SendNewMessage carries only msgId.
                    if (TcpTask != null && !string.IsNullOrEmpty(message.avatar))
                    {
                        QueryTcpPara item = new QueryTcpPara(message.sender, message.avatar, name, QueryTcpParaType.UpdateFriendImage);
                        item.finanlsendername = message.commonlyname;//发送方备注
                        item.SendNewMessageInfo = new Func.SendNewMessage();
                        item.SendNewMessageInfo.msgId = message.msgId;
                        TcpTask.Enqueue(item);
                    }
                    #endregion
                }
                else if (message.Standby1Type == "22")
                {
                    // This branch handles the other side accepting a friend request from the
                    // sender.
                    bool showleftnotice = false;
                    //通过好友验证的消息
                    isflash = true;
                    // A different default avatar is used here, and a found image is cached in
                    // imageList2 without rounding.
                    Image image = Func.GetUserImage(message.sender, solnotra.Properties.Resources.yong_hu_tou_xiang_xiao, ref showleftnotice);
                    if (showleftnotice)
                    {
                        if (imageList2.Images.ContainsKey(message.sender))
                        {
                            imageList2.Images.RemoveByKey(message.sender);
                        }
                        imageList2.Images.Add(message.sender, image);
                        image = imageList2.Images[message.sender];
                    }
                    HandleMessageLeftNoticeUI(message, image, "", "");
                    // When a pending request exists, its chatrecord and addtime are kept, so the
                    // Approved entry shows the original request text and time. Without one,
                    // chatrecord falls back to the sender id and addtime to the raw msgId.
                    Func.NewFriendInfo info = (from a in NewFriendInfo where a.friendid == message.sender select a).FirstOrDefault();
                    string chatrecord = message.sender;
                    string addtime = message.msgId;
                    if (info != null)
                    {
                        chatrecord = info.chatrecord;
                        addtime = info.addtime;
                    }
                    while (info != null)
                    {
                        NewFriendInfo.Remove(info);
                        info = (from a in NewFriendInfo where a.friendid == message.sender select a).FirstOrDefault();
                    }
                    // The friend is added to MyFriend before the old NewFriendInfo entries are
                    // replaced by a single Approved entry.
                    AddFriendToMyFriend(message.name, message.sender);
                    Func.NewFriendInfo newFriend = new Func.NewFriendInfo(_CUSTOM_CONTROLS._ChatListBox.ChatListItem.NewFriendStatus.Approved, message.name, message.sender, chatrecord, message.msgId, addtime);
                    NewFriendInfo.Add(newFriend);//把该条数据加入联系人列表的新的朋友列表中
                    XmlHelper4.AgreeAddFriend(Func.GroupAndPersonInfoTabelName, Func.database, message.sender, message.name, message.msgId, message.content);//更新表中该好友的状态为已添加
                    //插入聊天记录信息
                    XmlHelper4.PersonChatRecord pc = new XmlHelper4.PersonChatRecord(message.sender, message.content, message.msgId, -2, "1");
                    XmlHelper4.AddNewRecordToPerson(Func.persontabelname, Func.database, pc);
                    // The contacts-tab path ends with a return. It skips both the avatar queueing
                    // at the end of this branch and the flash at the end of the method, and does
                    // its own avatar check instead.
                    if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxtongxunlu))
                    {
                        string leftname = chatListBox1.GetSelectedItem();
                        UpdateWeiDuFriendList(message.sender, false);//更新好友未读列表
                        UpDateCommonlyFrinend3(message.name, message.sender, message.content, false, message.msgId, false, false, message.ndisturb, false);
                        if (!string.IsNullOrEmpty(leftname) && leftname == "3")
                        {
                            //显示联系列表中的新朋友页面
                            NewFriendInfo = (from a in NewFriendInfo orderby a.addtime descending select a).ToList();
                            UpdateUIRightTongXunLu(PanelName.NewFriend);
                            NewFriendWeiDu.Clear();
                        }
                        else
                        {
                            if (!NewFriendWeiDu.Contains(message.sender))
                            {
                                NewFriendWeiDu.Add(message.sender);
                            }
                            InitTongXunLu(leftname);
                        }
                        // This check is separate from the "3" check above. A selection of "0"
                        // redraws the MyFriend panel so the new friend appears.
                        if (!string.IsNullOrEmpty(leftname) && leftname == "0")
                        {
                            UpdateUIRightTongXunLu(PanelName.MyFriend);
                        }
                        if (Task != null)
                        {
                            // This second GetUserImage call is only used for its hasimage flag.
                            // The avatar is requested only when no local image exists and the
                            // message carries an avatar URL, which is also copied to fileurl.
                            bool hasimage = false;
                            Func.GetUserImage(message.sender, solnotra.Properties.Resources.yong_hu_tou_xiang_xiao, ref hasimage);
                            if (!hasimage && !string.IsNullOrEmpty(message.avatar))
                            {
                                QueryTcpPara item = new QueryTcpPara(message.sender, message.avatar, message.name, QueryTcpParaType.UpdateFriendImage);
                                item.fileurl = message.avatar;
                                item.finanlsendername = message.name;
                                TcpTask.Enqueue(item);
                            }
                        }
                        UpdateLeftButton(SelectedIndex);
                        return;
                    }

                    else if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi))
                    {
                        // On the messages tab a notice line is added to the chat only when the
                        // sender's chat is open. The sender is still marked unread for the
                        // contacts badge.
                        string name = chatListBox1.GetSelectedItem();
                        if (name == message.sender)
                        {
                            ((FriendChat)RightPanelForm[PanelName.FriendChat]).AddNewMessage(message.sender, FriendChat.NewMessageType.AddNoticeInfo, message.content, "", 0, null, message.msgId, false, "", 1);
                        }
                        pictureBoxtongxunlu.Image = solnotra.Properties.Resources.tong_xun_lu_wei_du_1;
                        if (!NewFriendWeiDu.Contains(message.sender))
                        {
                            NewFriendWeiDu.Add(message.sender);
                        }
                        UpdateWeiDuFriendList(message.sender, false);
                        UpdateLeftButton(SelectedIndex);
                        UpDateCommonlyFrinend2(message.name, message.sender, message.content, message.msgId, false, false, false, message.ndisturb, false, false);
                    }
                    else
                    {
                        pictureBoxtongxunlu.Image = solnotra.Properties.Resources.tong_xun_lu_wei_du_1;
                        if (!NewFriendWeiDu.Contains(message.sender))
                        {
                            NewFriendWeiDu.Add(message.sender);
                        }
                        UpdateWeiDuFriendList(message.sender, false);
                        UpdateLeftButton(SelectedIndex);
                        UpDateCommonlyFrinend3(message.name, message.sender, message.content, false, message.msgId, false, false, message.ndisturb, false);
                    }
                    // This request is reached from the messages tab and other tabs only, never
                    // from the contacts tab, which returned earlier.
                    if (Task != null && !string.IsNullOrEmpty(message.avatar))
                    {
                        QueryTcpPara item = new QueryTcpPara(message.sender, message.avatar, message.name, QueryTcpParaType.UpdateFriendImage);
                        TcpTask.Enqueue(item);
                    }
                } 
                else if (message.Standby1Type == "23")
                {
                    // This branch removes the sender from MyFriend, the friend table, stored chat
                    // records, NewFriendInfo and CommonlyFriend. MyFriend and NewFriendInfo are
                    // cleared of all matches, while CommonlyFriend loses only its first match.
                    HandleMessageLeftNoticeUI(message, null, "", "");
                    Func.MyFriendInfo d = (from a in MyFriend where a.memId == message.sender select a).FirstOrDefault();
                    while (d != null)
                    {
                        lock (LockMyFriend)
                        {
                            MyFriend.Remove(d);
                            d = (from a in MyFriend where a.memId == message.sender select a).FirstOrDefault();
                        }
                    }
                    XmlHelper4.DeleteMyFriend(Func.GroupAndPersonInfoTabelName, Func.database, message.sender);//删除该好友
                    XmlHelper4.DeleteRecordToPerson(Func.persontabelname, message.sender, Func.database);
                    Func.NewFriendInfo info = (from a in NewFriendInfo where a.friendid == message.sender select a).FirstOrDefault();
                    while (info != null)
                    {
                        NewFriendInfo.Remove(info);
                        info = (from a in NewFriendInfo where a.friendid == message.sender select a).FirstOrDefault();
                    }
                    XmlHelper.CommonlyFriend cf = (from a in CommonlyFriend where a.id == message.sender select a).FirstOrDefault();
                    if (cf != null)
                    {
                        CommonlyFriend.Remove(cf);
                    }
                    // UpdateWeiDuFriendList is called with true here, unlike the false passed by
                    // the request-received and request-accepted branches.
                    UpdateWeiDuFriendList(message.sender, true);//更新好友未读列表
                    // On the messages tab the conversation list is rebuilt from the trimmed
                    // CommonlyFriend, the NewFriend panel is refreshed, and the sender is dropped
                    // from the unread set.
                    if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi))
                    {
                        InitCommonlyFriend(CommonlyFriend);
                        UpdateUIRightTongXunLu(PanelName.NewFriend);
                        if (NewFriendWeiDu.Contains(message.sender))
                        {
                            NewFriendWeiDu.Remove(message.sender);
                        }
                    }
                    if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxtongxunlu))
                    {
                        string leftname = chatListBox1.GetSelectedItem();
                        if (!string.IsNullOrEmpty(leftname) && leftname == "3")
                        {
                            //显示联系列表中的新朋友页面
                            if (NewFriendInfo != null && NewFriendInfo.Count > 0)
                            {
                                NewFriendInfo = (from a in NewFriendInfo orderby a.addtime descending select a).ToList();
                            }
                            UpdateUIRightTongXunLu(PanelName.NewFriend);
                            NewFriendWeiDu.Clear();
                        }
                        if (!string.IsNullOrEmpty(leftname) && leftname == "0")
                        {
                            UpdateUIRightTongXunLu(PanelName.MyFriend);
                            // The image goes back to the plain contacts icon only when this
                            // removal empties the unread set. If the sender was not in the set,
                            // the icon is left unchanged.
                            if (NewFriendWeiDu.Contains(message.sender))
                            {
                                NewFriendWeiDu.Remove(message.sender);
                                if (NewFriendWeiDu.Count == 0)
                                {
                                    InitTongXunLu(leftname);
                                    if (InvokeRequired)
                                    {
                                        Invoke(new EventHandler(delegate
                                        {
                                            pictureBoxtongxunlu.Image = solnotra.Properties.Resources.tong_xun_lu_3;
                                        }));
                                    }
                                    else
                                    {
                                        pictureBoxtongxunlu.Image = solnotra.Properties.Resources.tong_xun_lu_3;
                                    }
                                }
                            }
                        }
                    }
                    UpdateLeftButton(SelectedIndex);
                }
                else if (message.Standby1Type == "friDel")
                {
                    // This branch repeats the removal steps of "23" but is keyed by recver. It
                    // also removes the item from the notice window when that window is still open.
                    HandleMessageLeftNoticeUI(message, null, "", "");
                    if (leftnotice != null && !leftnotice.IsDisposed)
                    {
                        leftnotice.DeleteFriendItem(message.recver);
                    }
                    XmlHelper4.DeleteMyFriend(Func.GroupAndPersonInfoTabelName, Func.database, message.recver);//删除该好友
                    XmlHelper4.DeleteRecordToPerson(Func.persontabelname, message.recver, Func.database);
                    Func.MyFriendInfo d = (from a in MyFriend where a.memId == message.recver select a).FirstOrDefault();
                    while (d != null)
                    {
                        lock (LockMyFriend)
                        {
                            MyFriend.Remove(d);
                            d = (from a in MyFriend where a.memId == message.recver select a).FirstOrDefault();
                        }
                    }
                    Func.NewFriendInfo info = (from a in NewFriendInfo where a.friendid == message.recver select a).FirstOrDefault();
                    while (info != null)
                    {
                        NewFriendInfo.Remove(info);
                        info = (from a in NewFriendInfo where a.friendid == message.recver select a).FirstOrDefault();
                    }
                    XmlHelper.CommonlyFriend cf = (from a in CommonlyFriend where a.id == message.recver select a).FirstOrDefault();
                    if (cf != null)
                    {
                        CommonlyFriend.Remove(cf);
                    }
                    UpdateWeiDuFriendList(message.recver, true);//更新好友未读列表
                    // Here UpdateLeftButton runs before the tab-specific refresh, whereas "23"
                    // calls it last.
                    UpdateLeftButton(SelectedIndex);
                    if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi))
                    {
                        // On the messages tab the right panel is replaced by the CompanyLogo
                        // control rather than the NewFriend panel, so the deleted friend's chat no
                        // longer stays open.
                        InitCommonlyFriend(CommonlyFriend);
                        Control logo = RightPanelForm[PanelName.CompanyLogo];
                        UpdateRightPanel(false, logo);
                        if (NewFriendWeiDu != null && NewFriendWeiDu.Contains(message.recver))
                        {
                            NewFriendWeiDu.Remove(message.recver);
                        }
                    }
                    if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxtongxunlu))
                    {
                        string leftname = chatListBox1.GetSelectedItem();
                        if (!string.IsNullOrEmpty(leftname) && leftname == "3")
                        {
                            //显示联系列表中的新朋友页面
                            if (NewFriendInfo != null && NewFriendInfo.Count > 0)
                            {
                                NewFriendInfo = (from a in NewFriendInfo orderby a.addtime descending select a).ToList();
                            }
                            UpdateUIRightTongXunLu(PanelName.NewFriend);
                            NewFriendWeiDu.Clear();
                        }
                        if (!string.IsNullOrEmpty(leftname) && leftname == "0")
                        {
                            UpdateUIRightTongXunLu(PanelName.MyFriend);
                            if (NewFriendWeiDu.Contains(message.recver))
                            {
                                NewFriendWeiDu.Remove(message.recver);
                                if (NewFriendWeiDu.Count == 0)
                                {
                                    InitTongXunLu(leftname);
                                    // Unlike the "23" branch, this image assignment does not go
                                    // through Invoke.
                                    pictureBoxtongxunlu.Image = solnotra.Properties.Resources.tong_xun_lu_3;
                                }
                            }
                        }
                    }
                }
                else if (message.Standby1Type == "friAdd")
                {
                    // This branch expects standby1 to be JSON with "name" and "avatar" and returns
                    // when it is empty. Invalid JSON or a missing key throws, and the catch drops
                    // the message.
                    if (string.IsNullOrEmpty(message.standby1))
                    {
                        return;
                    }
                    JObject json = JObject.Parse(message.standby1);
                    string friendname = json["name"].ToString();
                    string avatar = json["avatar"].ToString();
                    Func.NewFriendInfo info = (from a in NewFriendInfo where a.friendid == message.recver select a).FirstOrDefault();
                    // addtime defaults to stime and chatrecord to empty. An existing pending
                    // request for recver supplies both instead.
                    string addtime = stime;
                    string chatrecord = "";
                    if (info != null)
                    {
                        addtime = info.addtime;
                        chatrecord = info.chatrecord;
                    }
                    while (info != null)
                    {
                        NewFriendInfo.Remove(info);
                        info = (from a in NewFriendInfo where a.friendid == message.recver select a).FirstOrDefault();
                    }
                    AddFriendToMyFriend(friendname, message.recver);
                    Func.NewFriendInfo newFriend = new Func.NewFriendInfo(_CUSTOM_CONTROLS._ChatListBox.ChatListItem.NewFriendStatus.Approved, friendname, message.recver, chatrecord, message.msgId, addtime);
                    NewFriendInfo.Add(newFriend);//把该条数据加入联系人列表的新的朋友列表中
                    // The stored friend row gets chatrecord, while the chat record below stores
                    // message.content dated with stime, not with msgId.
                    XmlHelper4.AgreeAddFriend(Func.GroupAndPersonInfoTabelName, Func.database, message.recver, friendname, message.msgId, chatrecord);//更新表中该好友的状态为已添加
                    //插入聊天记录信息
                    XmlHelper4.PersonChatRecord pc = new XmlHelper4.PersonChatRecord(message.recver, message.content, stime, -2, "1");
                    XmlHelper4.AddNewRecordToPerson(Func.persontabelname, Func.database, pc);
                    // The contacts-tab path returns early. It skips the avatar queueing and the
                    // notice-window state update further down.
                    if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxtongxunlu))
                    {
                        string leftname = chatListBox1.GetSelectedItem();
                        UpdateWeiDuFriendList(message.recver, false);//更新好友未读列表
                        UpDateCommonlyFrinend3(friendname, message.recver, message.content, false, message.msgId, false, false, message.ndisturb, false);
                        if (!string.IsNullOrEmpty(leftname) && leftname == "3")
                        {
                            //显示联系列表中的新朋友页面
                            NewFriendInfo = (from a in NewFriendInfo orderby a.addtime descending select a).ToList();
                            UpdateUIRightTongXunLu(PanelName.NewFriend);
                            NewFriendWeiDu.Clear();
                            UpdateLeftButton(SelectedIndex);
                        }
                        else
                        {
                            if (!NewFriendWeiDu.Contains(message.recver))
                            {
                                NewFriendWeiDu.Add(message.recver);
                            }
                            UpdateLeftButton(SelectedIndex);
                            InitTongXunLu(leftname);
                        }
                        if (!string.IsNullOrEmpty(leftname) && leftname == "0")
                        {
                            UpdateUIRightTongXunLu(PanelName.MyFriend);
                        }
                        return;
                    }
                    // On the messages tab, when recver's chat is selected the unread list is
                    // updated with true. Otherwise recver is marked unread, and the badge image
                    // changes only the first time recver enters the set.
                    if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi))
                    {
                        string selected = chatListBox1.GetSelectedItem();
                        if (!string.IsNullOrEmpty(selected) && selected == message.recver)
                        {
                            UpdateWeiDuFriendList(message.recver, true);
                        }
                        else
                        {
                            UpdateWeiDuFriendList(message.recver, false);
                            if (!NewFriendWeiDu.Contains(message.recver))
                            {
                                NewFriendWeiDu.Add(message.recver);
                                if (InvokeRequired)
                                {
                                    Invoke(new EventHandler(delegate
                                    {
                                        pictureBoxtongxunlu.Image = solnotra.Properties.Resources.tong_xun_lu_wei_du_1;
                                    }));
                                }
                                else
                                {
                                    pictureBoxtongxunlu.Image = solnotra.Properties.Resources.tong_xun_lu_wei_du_1;
                                }
                            }
                        }
                        // The FriendChat panel receives the notice and the success call whether or
                        // not recver's chat is the one selected.
                        UpDateCommonlyFrinend2(friendname, message.recver, message.content, message.msgId, false, false, false, message.ndisturb, true, false);
                        ((FriendChat)RightPanelForm[PanelName.FriendChat]).AddNewMessage(message.recver, FriendChat.NewMessageType.AddNoticeInfo, message.content, "", 0, null, message.msgId, true, "", 1);
                        ((FriendChat)RightPanelForm[PanelName.FriendChat]).AddFriendSuccess(message.recver);
                    }
                    else
                    {
                        UpdateWeiDuFriendList(message.recver, false);
                        if (!NewFriendWeiDu.Contains(message.recver))
                        {
                            NewFriendWeiDu.Add(message.recver);
                        }
                        UpDateCommonlyFrinend3(friendname, message.recver, message.content, false, message.msgId, false, false, message.ndisturb, false);
                    }
                    UpdateLeftButton(SelectedIndex);
                    // recver is passed as both of the first two arguments, and the avatar URL goes
                    // in through fileurl.
                    if (Task != null && !string.IsNullOrEmpty(avatar))
                    {
                        QueryTcpPara item = new QueryTcpPara(message.recver, message.recver, friendname, QueryTcpParaType.UpdateFriendImage);
                        item.fileurl = avatar;
                        item.finanlsendername = friendname;
                        TcpTask.Enqueue(item);
                    }
                    if (leftnotice != null && !leftnotice.IsDisposed)
                    {
                        // The notice window, if it is still alive, marks recver's add request with
                        // the accepted state text.
                        leftnotice.UpdateAddFriendState(message.recver, "", "已同意");
                    }
                }
                else if (message.Standby1Type == "rcved")
                {
                    // This read receipt carries the conversation id as "id" in standby1 JSON. An
                    // empty payload returns, and a malformed one is caught and dropped.
                    if (string.IsNullOrEmpty(message.standby1))
                    {
                        return;
                    }
                    string id = JObject.Parse(message.standby1)["id"].ToString();
                    // The chat list's unread display is touched only for ids already in
                    // FriendWeiDuList. UpdateWeiDuFriendList and UpdateLeftButton run for every
                    // id.
                    if (FriendWeiDuList.ContainsKey(id))
                    {
                        chatListBox1.UpdateFriendWeiDuInfo(id);
                    }
                    UpdateWeiDuFriendList(id, true);
                    UpdateLeftButton(SelectedIndex);
                    // When the window is minimized or hidden, a true result from
                    // form.UpdateItemView stops the flashing.
                    if (WindowState == System.Windows.Forms.FormWindowState.Minimized || !Visible)
                    {
                        if (form.UpdateItemView(id, ""))
                        {
                            StopFlash();
                        }
                    }
                }
                else if (message.Standby1Type == "inst")
                {
                    // "inst" and an empty subtype are handled the same way: msgId is reformatted
                    // just like stime and passed to HandelPersonMessageType. Any other subtype
                    // falls through with no effect.
                    DateTime Dtime2 = Convert.ToDateTime(message.msgId);
                    string time2 = Dtime2.ToString("yyyy-MM-dd HH:mm:ss");
                    HandelPersonMessageType(message, time2);
                }
                else if (string.IsNullOrEmpty(message.Standby1Type))
                {
                    DateTime Dtime2 = Convert.ToDateTime(message.msgId);
                    string time2 = Dtime2.ToString("yyyy-MM-dd HH:mm:ss");
                    HandelPersonMessageType(message, time2);
                }
                if (isflash)
                {
                    // The icon timer is started only when the window is minimized or hidden and
                    // the timer is not already running. FlashWin runs in either case.
                    if (WindowState == System.Windows.Forms.FormWindowState.Minimized || !Visible)
                    {
                        if (!icontimer.Enabled)
                        {
                            if (InvokeRequired)
                            {
                                Invoke(new EventHandler(delegate
                                {
                                    icontimer.Enabled = true;
                                }));
                            }
                            else
                            {
                                icontimer.Enabled = true;
                            }
                        }
                    }
                    FlashWin();
                }
            }
            catch (Exception e)
            {
                // Every exception ends processing of this message silently. Only the time of day
                // and the exception message are logged, and only when Func.LogErrorWrite is set.
                if (Func.LogErrorWrite)
                {
                    DateTime Dtime2 = DateTime.Now;
                    Log.ErrorWrite(Dtime2.ToString("HH:mm:ss") + "   HandleFriendMessage:" + e.Message);
                }
            }
        }
        #endregion
    }
}
