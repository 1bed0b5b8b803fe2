/*
 * Turns incoming group and personal messages into UI updates and stored records for the main form.
 * Group messages enter through HandelGroupNotice or HandelGroupMessageType. These copy the group
 * id and name into the message, refresh the group chat view, write contact and group-chat rows
 * through XmlHelper4, and queue avatar or file requests on TcpTask. HandleMessageLeftNoticeUI,
 * called from HandelGroupMessageType, builds a MessageNoticeItem and an optional latest-record row
 * for the left notice list; it picks fields by msgType and Standby1Type and swaps emoji tokens for
 * numbered placeholders. UpdateGroupNoticeUI and UpdateSendMessageBack update the open chat panel,
 * the friend list and the recent-contacts list, depending on which left tab is selected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CCWin;
using CCWin.SkinControl;
using System.Net.Sockets;
using System.IO;
using System.Diagnostics;
using solnotra.Tool;
using System.Management;
using CCWin.SkinClass;
using static solnotra.Func;
using DevComponents.DotNetBar;
using System.Resources;
using System.Reflection;
using _ChatPanel;
using Newtonsoft.Json;
using System.Linq;
using solnotra.RightPanel;
using _CUSTOM_CONTROLS;
using System.Security.Cryptography;
using System.Data.SQLite;
using System.Collections.Concurrent;
using System.Media;
using System.Security.Policy;
using AxWMPLib;
using _ChatPanel.NewMessageNotice;

namespace solnotra
{
    public partial class MainForm : CCWin.SkinMain
    {
        //群动态更新ui
        private void UpdateGroupNoticeUI(FriendChat.NewMessageType type, string Groupid, string GroupName, string content, string datetime, string msgid, string ndisturb)
        {
            // Set only when the open chat panel shows this group and the message is new. It
            // decides between appending to the panel and refreshing the friend list entry instead.
            bool sendmessagetoSelPanel = false;
            bool alreadyadd = false;
            // The message goes into the open chat only when all of these hold: the right pane's
            // first control is the friend chat window, that window's MemID equals this group id,
            // and msgid differs from its LastMsgID. LastMsgID is updated before AddNewMessage, so
            // a second delivery of the same id fails this check and is not appended twice.
            if (splitContainer1.Panel2.Controls.Count > 0 && splitContainer1.Panel2.Controls[0].Name == "好友聊天窗口" && ((FriendChat)RightPanelForm[PanelName.FriendChat]).MemID == Groupid && ((FriendChat)RightPanelForm[PanelName.FriendChat]).LastMsgID != msgid)
            {
                //消息处理
                ((FriendChat)RightPanelForm[PanelName.FriendChat]).LastMsgID = msgid;
                sendmessagetoSelPanel = true;
                ((FriendChat)RightPanelForm[PanelName.FriendChat]).AddNewMessage(Groupid, type, content, "", 0, null, datetime, alreadyadd, "", 1);
                ((FriendChat)RightPanelForm[PanelName.FriendChat]).UpadteGroupName(Groupid, GroupName);
            }

            // sendapp ends up equal to sendmessagetoSelPanel: true when the message was shown in
            // the open chat, false otherwise. It is passed on to UpDateCommonlyFrinend2.
            bool sendapp = false;
            if (sendmessagetoSelPanel == true)
            {

                sendapp = true;
            }

            if (!sendmessagetoSelPanel)
            {
                // Runs only when the message was not added to the open chat, so the friend list
                // entry is refreshed for a group the user is not viewing.
                UpdateWeiDuFriendList(Groupid, false);

                sendapp = false;
            }

            // The left button bar is refreshed for the current SelectedIndex on every call,
            // whichever branch ran above.
            UpdateLeftButton(SelectedIndex);


            // SelectedIndex is compared with the position of pictureBoxxiaoxi inside panelleft.
            // When that tab is selected, the recent list is updated through
            // UpDateCommonlyFrinend2, which also gets sendapp; otherwise it goes through
            // UpDateCommonlyFrinend3.
            if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi))
            {
                UpDateCommonlyFrinend2(GroupName, Groupid, content, msgid, true, false, false,ndisturb, sendapp, false,"","","");
            }
            else
            {
                UpDateCommonlyFrinend3(GroupName, Groupid, content, false,msgid, true, false, ndisturb,false,"","","");
            }
        }

        //发布消息成功返回
        private void UpdateSendMessageBack(object sender, string back)
        {
            // Any parse or UI error is caught and, when Func.LogErrorWrite is on, logged with the
            // time and method name; the send status then stays as it was.
            try
            {
                // The acknowledgement is applied only while the message tab is selected; otherwise
                // it is dropped without effect.
                if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi))
                {
                    // back is a semicolon-separated list in which index 2 is the chat type, index
                    // 3 the content or image path and the last field the msgid. With six or more
                    // fields the path comes from index 4 instead. Example: "a;b;t;p;m" gives type
                    // t, path p and id m, while "a;b;t;p;q;m" gives path q.
                    string[] list = back.Split(';');
                    // Replies with fewer than four fields are ignored.
                    if (list.Length > 3)
                    {
                        String personMes = "", chattype = "", contentimgpath = "", msgid = "";
                        personMes = list[1];
                        chattype = list[2];
                        contentimgpath = list[3];

                        msgid = list[list.Length - 1];
                        if (list.Length > 5)
                        {
                            contentimgpath = list[4];
                        }

                        ((FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateSendMessageStatue(chattype, 1, contentimgpath, msgid);
                        // Status 1 is pushed to the FriendChat panel and, when a history window
                        // exists, to it as well, so both views show the same state for this msgid.
                        if (history != null)
                        {
                            history.UpdateSendMessageStatue(1, contentimgpath, msgid);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateSendMessageBack:" + ex.Message);
                }
            }
        }


        /// <summary>
        /// 消息预览
        /// </summary>
        /// <param name="newMseeage">消息</param>
        /// <param name="img">发送的图片</param>
        /// <param name="imgpath">图片绝对路径</param>
        /// <param name="sendcontent">发送的文本内容</param>
        private void HandleMessageLeftNoticeUI(SendNewMessage newMseeage, Image img, String imgpath, String sendcontent, bool add = false,bool control=false)
        {
            //最近通知记录数据库实体
            XmlHelper4.LatestRecord lf = null;
            //消息实体
            MessageNoticeItem n = null;
            // fid is filled only for Standby1Type "16". It is used at the end when the cloud
            // office status is updated in place of adding a new item.
            String fid = "";
            // Each branch may leave n or lf null. A null n means nothing is shown. lf can be null
            // even when n is set, as for "23", "friDel" and remote-desk messages.
            if (newMseeage.msgType == 2)
            {
                string moduleName = "";
                // The module name is chosen in order: a fixed name when mokuaiid is "0", then the
                // mokuainame sent with the message, then a lookup by module id in the followed
                // account whose pubActId equals commonlyid. It stays empty when that account is
                // missing, its ModuleStatus is -1, or no module matches.
                if (newMseeage.mokuaiid == "0")
                {
                    moduleName = "企业智能机器人";
                }
                else
                {
                    if (!String.IsNullOrEmpty(newMseeage.mokuainame))
                    {
                        moduleName = newMseeage.mokuainame;
                    }
                    else
                    {
                        MyConcerdEnterPriseInfo mc = MyConcerd.Where(item => item.pubActId == newMseeage.commonlyid).FirstOrDefault();
                        if (mc != null && mc.ModuleStatus != -1)
                        {
                            ModuleResult mr = mc.Module.Where(item1 => item1.id == newMseeage.mokuaiid).FirstOrDefault();
                            if (mr != null)
                            {
                                moduleName = mr.text;
                            }
                        }
                    }
                }

                // For these types contmsg is rewritten: the first three characters are dropped,
                // the rest is split on ';', and fields 1 to 6 are rejoined. Example:
                // "XYZa;b;c;d;e;f;g" becomes "b;c;d;e;f;g", and for "16" fid becomes "f". With six
                // or fewer fields contmsg is kept unchanged.
                if (newMseeage.Standby1Type == "10" || newMseeage.Standby1Type == "11" || newMseeage.Standby1Type == "12" || newMseeage.Standby1Type == "16")
                {
                    String[] stt = (newMseeage.contmsg.Substring(3, newMseeage.contmsg.Length - 3)).Split(';');
                    if (stt.Length > 6)
                    {
                        String content = stt[1] + ";" + stt[2] + ";" + stt[3] + ";" + stt[4] + ";" + stt[5] + ";" + stt[6];
                        newMseeage.contmsg = content;
                        if (newMseeage.Standby1Type == "16")
                        {
                            fid = stt[5];
                        }
                    }
                }

                // These types show no image and use sendcontent, not contmsg, both as OficeTitle
                // and as the stored record text.
                if (newMseeage.Standby1Type == "8" || newMseeage.Standby1Type == "30" || newMseeage.Standby1Type == "10" || newMseeage.Standby1Type == "11" || newMseeage.Standby1Type == "12" || newMseeage.Standby1Type == "16")
                {
                    n = new MessageNoticeItem(newMseeage.mokuaiid, moduleName, newMseeage.commonlyid, newMseeage.commonlyname, newMseeage.msgId, newMseeage.msgType, newMseeage.Standby1Type, newMseeage.contmsg, null, imgpath, newMseeage.robotname, false);
                    n.OficeTitle = sendcontent;
                    lf = new XmlHelper4.LatestRecord(newMseeage.msgType.ToString(), newMseeage.commonlyid, newMseeage.commonlyname, newMseeage.mokuaiid, moduleName, sendcontent, newMseeage.Standby1Type, "", newMseeage.msgId);
                }
                else if (newMseeage.Standby1Type == "13")
                {
                    // Type "13" is the only module type here that carries img into the item; its
                    // record keeps contmsg as the text.
                    n = new MessageNoticeItem(newMseeage.mokuaiid, moduleName, newMseeage.commonlyid, newMseeage.commonlyname, newMseeage.msgId, newMseeage.msgType, newMseeage.Standby1Type, newMseeage.contmsg, img, imgpath, newMseeage.robotname, false);
                    lf = new XmlHelper4.LatestRecord(newMseeage.msgType.ToString(), newMseeage.commonlyid, newMseeage.commonlyname, newMseeage.mokuaiid, moduleName, newMseeage.contmsg, newMseeage.Standby1Type, "", newMseeage.msgId);
                }
                else if (newMseeage.Standby1Type == "15")
                {
                    // Type "15" is skipped when the current user sent it, leaving both n and lf
                    // null.
                    if (newMseeage.sender != PersonInfo.memId)
                    {
                        n = new MessageNoticeItem(newMseeage.mokuaiid, moduleName, newMseeage.commonlyid, newMseeage.commonlyname, newMseeage.msgId, newMseeage.msgType, newMseeage.Standby1Type, newMseeage.contmsg, null, imgpath, newMseeage.robotname, false);
                        lf = new XmlHelper4.LatestRecord(newMseeage.msgType.ToString(), newMseeage.commonlyid, newMseeage.commonlyname, newMseeage.mokuaiid, moduleName, newMseeage.contmsg, newMseeage.Standby1Type, "", newMseeage.msgId);
                    }
                }

            }
            else if (newMseeage.msgType == 0)//好友
            {
                if (newMseeage.Standby1Type == "21")//好友聊天
                {
                    // If GetUserImage returns the default picture, that picture is stored in
                    // imageList1 under the contact id, replacing any earlier entry while holding
                    // LockImageList. pic is then read back from the list.
                    bool isdefault = false;
                    Image pic = Func.GetUserImage(newMseeage.commonlyid, solnotra.Properties.Resources.yong_hu_tou_xiang_xiao, ref isdefault);
                    if (isdefault)
                    {
                        lock (LockImageList)
                        {
                            //处理更新、、比如图片服务器已经更新了、、
                            if (imageList1.Images.ContainsKey(newMseeage.commonlyid))
                            {
                                imageList1.Images.RemoveByKey(newMseeage.commonlyid);
                            }
                            //这里是解决ImageList.Images.Add重复问题
                            imageList1.Images.Add(newMseeage.commonlyid, pic);
                        }
                        pic = imageList1.Images[newMseeage.commonlyid];
                    }
                    // A contact note, when present, replaces the sender name as the title. The
                    // same rule is used for types "22" and "23" and for remote-desk messages.
                    String title = newMseeage.name;
                    if (!String.IsNullOrEmpty(newMseeage.note))
                    {
                        title = newMseeage.note;
                    }
                    lf = new XmlHelper4.LatestRecord(newMseeage.msgType.ToString(), "", "", newMseeage.sender, title, newMseeage.content, newMseeage.Standby1Type, "", newMseeage.msgId);
                    n = new MessageNoticeItem(newMseeage.sender, title, "", "", newMseeage.msgId, newMseeage.msgType, newMseeage.Standby1Type, newMseeage.content, pic, imgpath, newMseeage.robotname, false);
                    // Stored latest-news rows of this msgType for this sender are deleted, so
                    // earlier rows for the contact are cleared before the new lf is handed to
                    // leftnotice at the end.
                    XmlHelper4.DeleteOneTypeRecord(Func.LatestNews, Func.database, Convert.ToString(newMseeage.msgType), newMseeage.sender);
                }
                else if (newMseeage.Standby1Type == "22")//好友文件传输
                {
                    String title = newMseeage.name;
                    if (!String.IsNullOrEmpty(newMseeage.note))
                    {
                        title = newMseeage.note;
                    }
                    lf = new XmlHelper4.LatestRecord(newMseeage.msgType.ToString(), "", "", newMseeage.sender, title, newMseeage.content, newMseeage.Standby1Type, "", newMseeage.msgId);
                    n = new MessageNoticeItem(newMseeage.sender, title, "", "", newMseeage.msgId, newMseeage.msgType, newMseeage.Standby1Type, newMseeage.content, null, imgpath, newMseeage.robotname, false);
                    XmlHelper4.DeleteOneTypeRecord(Func.LatestNews, Func.database, Convert.ToString(newMseeage.msgType), newMseeage.sender);
                }
                else if (newMseeage.Standby1Type == "23")//BMS
                {
                    String title = newMseeage.name;
                    if (!String.IsNullOrEmpty(newMseeage.note))
                    {
                        title = newMseeage.note;
                    }
                    // Type "23" builds an item carrying img but no lf record.
                    n = new MessageNoticeItem(newMseeage.sender, title, "", "", newMseeage.msgId, newMseeage.msgType, newMseeage.Standby1Type, newMseeage.content, img, imgpath, newMseeage.robotname, false);
                    XmlHelper4.DeleteOneTypeRecord(Func.LatestNews, Func.database, Convert.ToString(newMseeage.msgType), newMseeage.sender);
                }
                else if (newMseeage.Standby1Type == "friDel")
                {
                    // Friend deletion is keyed by recver rather than sender, both for the item and
                    // for the stored rows removed.
                    n = new MessageNoticeItem(newMseeage.recver, "", "", "", newMseeage.msgId, newMseeage.msgType, newMseeage.Standby1Type, newMseeage.content, img, imgpath, newMseeage.robotname, false);
                    XmlHelper4.DeleteOneTypeRecord(Func.LatestNews, Func.database, Convert.ToString(newMseeage.msgType), newMseeage.recver);
                }
                else if (newMseeage.Standby1Type == "friAdd")
                {
                    // A friend add only clears stored rows for commonlyid; n stays null, so
                    // nothing is shown.
                    XmlHelper4.DeleteOneTypeRecord(Func.LatestNews, Func.database, Convert.ToString(newMseeage.msgType), newMseeage.commonlyid);
                }
                else if (newMseeage.Standby1Type == "rcved")
                {
                    //好友已经被邀请加入群中
                }
                else if (newMseeage.Standby1Type == "inst")//应用服务通知
                {
                    // Service notices use commonlyid and commonlyname as sender and title, with
                    // contmsg as the text.
                    n = new MessageNoticeItem(newMseeage.commonlyid, newMseeage.commonlyname, "", "", newMseeage.msgId, newMseeage.msgType, newMseeage.Standby1Type, newMseeage.contmsg, img, imgpath, newMseeage.robotname, false);
                    lf = new XmlHelper4.LatestRecord(newMseeage.msgType.ToString(), "", "", newMseeage.commonlyid, newMseeage.commonlyname, newMseeage.contmsg, newMseeage.Standby1Type, "", newMseeage.msgId);
                }
                else if (string.IsNullOrEmpty(newMseeage.Standby1Type))
                {
                    // Content holding both "remote={" and "type" is handled as a remote desktop
                    // message. RemoteDeskAnalyze receives the add flag, sets reachType to say
                    // whether to show it, and supplies the display text in messageBack. No lf
                    // record is made for it.
                    if (newMseeage.content.Contains("remote={") && newMseeage.content.Contains("type"))
                    {
                        string messageBack = "";
                        bool reachType = false;
                        RemoteDeskAnalyze(newMseeage, ref reachType, ref messageBack, add);
                        if (reachType)
                        {
                            String title = newMseeage.name;
                            if (!String.IsNullOrEmpty(newMseeage.note))
                            {
                                title = newMseeage.note;
                            }

                            newMseeage.contmsg = messageBack;
                            // control reaches the item only here; every other branch passes false.
                            n = new MessageNoticeItem(newMseeage.sender, title, newMseeage.groupId, newMseeage.groupName, newMseeage.msgId, newMseeage.msgType, newMseeage.Standby1Type, newMseeage.contmsg, img, imgpath, newMseeage.robotname,control);
                        }
                    }
                    else
                    {
                        // Any other untyped personal message uses commonlyid and commonlyname with
                        // contmsg, both for the record and for the item.
                        lf = new XmlHelper4.LatestRecord(newMseeage.msgType.ToString(), "", "", newMseeage.commonlyid, newMseeage.commonlyname, newMseeage.contmsg, newMseeage.Standby1Type, "", newMseeage.msgId);
                        n = new MessageNoticeItem(newMseeage.commonlyid, newMseeage.commonlyname, "", "", newMseeage.msgId, newMseeage.msgType, newMseeage.Standby1Type, newMseeage.contmsg, img, imgpath, newMseeage.robotname, false);
                    }
                }
            }

            else if (newMseeage.msgType == 1)//群聊
            {
                // For others' messages the title prefers the contact note, then the group nickname
                // gnote, then name. The user's own messages keep name.
                String title = newMseeage.name;
                //优先考虑备注，没有则考虑群内昵称
                if (newMseeage.sender != PersonInfo.memId)
                {
                    if (!String.IsNullOrEmpty(newMseeage.note))
                    {
                        title = newMseeage.note;
                    }
                    else if (!String.IsNullOrEmpty(newMseeage.gnote)) //没有备注,但有群内昵称
                    {
                        title = newMseeage.gnote;
                    }
                }
                // Quitting, dismissal and group deletion only clear stored rows for the group id;
                // no item is shown.
                if (newMseeage.Standby1Type == "quit")
                {
                    XmlHelper4.DeleteOneTypeRecord(Func.LatestNews, Func.database, Convert.ToString(newMseeage.msgType), newMseeage.commonlyid);
                }
                else if (newMseeage.Standby1Type == "dismiss" || newMseeage.Standby1Type == "groupDelete")
                {
                    XmlHelper4.DeleteOneTypeRecord(Func.LatestNews, Func.database, Convert.ToString(newMseeage.msgType), newMseeage.commonlyid);
                }
                else if (newMseeage.Standby1Type == "notify")
                {
                    //左侧菜单通知公告
                    lf = new XmlHelper4.LatestRecord(newMseeage.msgType.ToString(), newMseeage.groupId, newMseeage.groupName, newMseeage.sender, title, newMseeage.contmsg, newMseeage.Standby1Type, "", newMseeage.msgId);
                    n = new MessageNoticeItem(newMseeage.sender, title, newMseeage.groupId, newMseeage.groupName, newMseeage.msgId, newMseeage.msgType, newMseeage.Standby1Type, newMseeage.contmsg, null, imgpath, newMseeage.robotname,false);
                }
                else if (newMseeage.Standby1Type == "admin")
                {
                    // For "admin" the raw content is copied into contmsg before both the record
                    // and the item use it.
                    newMseeage.contmsg = newMseeage.content;
                    //左侧菜单通知公告
                    lf = new XmlHelper4.LatestRecord(newMseeage.msgType.ToString(), newMseeage.groupId, newMseeage.groupName, newMseeage.sender, title, newMseeage.contmsg, newMseeage.Standby1Type, "", newMseeage.msgId);
                    n = new MessageNoticeItem(newMseeage.sender, title, newMseeage.groupId, newMseeage.groupName, newMseeage.msgId, newMseeage.msgType, newMseeage.Standby1Type, newMseeage.contmsg, null, imgpath, newMseeage.robotname, false);
                }
                else if (newMseeage.Standby1Type == "rcved")
                {
                    //好友已经被邀请加入群中
                }
                else if (string.IsNullOrEmpty(newMseeage.Standby1Type) || newMseeage.Standby1Type == "101")//文本消息
                {
                    // Text sent by the current user produces neither an item nor a record.
                    if (newMseeage.sender != PersonInfo.memId)
                    {
                        String showText = newMseeage.contmsg;
                        List<Image> emotionImg = new List<Image>();
                        // lf stores showText before announcement emoji are replaced, so the record
                        // keeps the original tokens.
                        lf = new XmlHelper4.LatestRecord(newMseeage.msgType.ToString(), newMseeage.groupId, newMseeage.groupName, newMseeage.sender, title, showText, newMseeage.Standby1Type, "", newMseeage.msgId);
                        // Announcement text with Emoji tokens has each token swapped for a
                        // numbered placeholder, and the matching images are collected in
                        // emotionImg. The token format is the same as in the block at the end of
                        // the method.
                        if (showText.Contains("公告") && showText.Contains("Emoji"))
                        {
                            // Strips the first three characters and the last one, so "[公告hi]"
                            // gives "hi". The result is wrapped in "[公告...]" again below. The text must be at
                            // least four characters long, or this throws.
                            String newstr = showText.Substring(3, showText.Length - 4);
                            if (newstr.Contains("Emoji"))
                            {
                                Assembly asmb = Assembly.GetEntryAssembly();

                                ResourceManager rscmgr = new ResourceManager("solnotra.Properties.Emoji", asmb);

                                int char_i = 0;
                                while (newstr.Contains("[Emoji"))
                                {
                                    int emojistart = newstr.IndexOf("[Emoji");
                                    int emojiend = newstr.IndexOf("]", emojistart);
                                    // A token without a closing bracket stops the loop and stays
                                    // in the text as it is.
                                    if (emojiend != -1 && emojiend > emojistart)
                                    {
                                        string emojistr = newstr.Substring(emojistart, emojiend - emojistart + 1);

                                        // "[Emoji" is six characters, so starting at index 7 skips
                                        // one more character, and the rest up to the bracket is
                                        // the file name. Example: "[Emoji_smile.png]" has length
                                        // 17, so Substring(7, 9) gives "smile.png" and the
                                        // resource key "smile".
                                        string fn = emojistr.Substring(7, emojistr.Length - 1 - 7);
                                        fn = Path.GetFileNameWithoutExtension(fn);

                                        // A missing resource falls back to bells_01_01, so every
                                        // placeholder has an image.
                                        Image emoji = (Image)rscmgr.GetObject(fn);
                                        if (emoji == null)
                                        {
                                            emoji = Properties.Emoji.bells_01_01;
                                        }
                                        emotionImg.Add(emoji);
                                        // Replace swaps every copy of this token at once, so a
                                        // repeated emoji gets one placeholder and one image. The
                                        // loop ends because the placeholder no longer contains
                                        // "[Emoji".
                                        newstr = newstr.Replace(emojistr, "[表情符号" + char_i + "]");
                                        char_i += 1;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }

                            showText = "[公告" + newstr + "]";
                        }
                        n = new MessageNoticeItem(newMseeage.sender, title, newMseeage.groupId, newMseeage.groupName, newMseeage.msgId, newMseeage.msgType, newMseeage.Standby1Type, showText, img, imgpath, newMseeage.robotname, false);
                        // The item is marked as expression content with the collected images only
                        // when showText names an announcement and the original contmsg had Emoji.
                        if (showText.Contains("公告") && newMseeage.contmsg.Contains("Emoji"))
                        {
                            n.ContentType = MessageNoticeItem.SendOrReceiveContentType.expression;
                            n.ListEmoji = emotionImg;
                        }

                        // For "101" messages, standby1 holds JSON with parallel arrays ids and
                        // nms. Each name becomes an "@name" entry, and the name at the current
                        // user's position in ids becomes atmyself. A failure is caught silently,
                        // keeping whatever had been collected before it.
                        if (newMseeage.Standby1Type == "101")
                        {
                            String atmyself = "";
                            List<String> atitem = new List<String>();
                            ConstructPara.Standby1 jsonST = null;
                            try
                            {
                                jsonST = JsonConvert.DeserializeObject<ConstructPara.Standby1>(newMseeage.standby1);
                                for (int i = 0; i < jsonST.nms.Length; i++)
                                {
                                    atitem.Add("@" + jsonST.nms[i]);
                                }

                                if (jsonST.ids.Contains(PersonInfo.memId))
                                {
                                    int index = jsonST.ids.ToList().IndexOf(PersonInfo.memId);
                                    if (index != -1 && index < jsonST.nms.Length)
                                    {
                                        atmyself = "@" + jsonST.nms[index];
                                    }
                                }
                            }
                            catch
                            {

                            }
                            n.AtMySelf = atmyself;
                            n.AtItem = atitem;

                            // Additional is serialized as
                            // {"Type":1,"AtMySelf":...,"AtItem":[...]}, so the stored record keeps
                            // the mention data.
                            Dictionary<object, object> dic = new Dictionary<object, object>();
                            dic.Add("Type", 1);
                            dic.Add("AtMySelf", atmyself);
                            dic.Add("AtItem", atitem);
                            // lf is always set at the top of the text-message branch, so Additional can be
                            // written without a null check.
                            lf.Additional = JsonConvert.SerializeObject(dic);
                        }
                    }
                }
            }

            // Token handling and display happen only when an item exists and comes from someone
            // else. Own messages, and branches that left n null, stop here.
            if (n != null && newMseeage.sender != PersonInfo.memId)
            {
                List<Image> emotionImg = new List<Image>();
                int char_i = 0;
                string mc = n.MessageContent;
                // Emoji tokens are read from the Emoji resources and Expression tokens from
                // IosExpression. Both share the char_i counter, so Emoji placeholders come first
                // and Expression ones continue the same numbering; placeholder N refers to
                // emotionImg[N].
                if (mc.Contains("[Emoji") || mc.Contains("[Expression"))
                {
                    Assembly asmb = Assembly.GetEntryAssembly();
                    ResourceManager rscmgr = new ResourceManager("solnotra.Properties.Emoji", asmb);
                    while (mc.Contains("[Emoji"))
                    {
                        int emojistart = mc.IndexOf("[Emoji");
                        // The closing bracket is searched from the token start, so a "]" earlier
                        // in the text is not matched.
                        int emojiend = mc.IndexOf("]", emojistart);
                        if (emojiend != -1 && emojiend > emojistart)
                        {
                            string emojistr = mc.Substring(emojistart, emojiend - emojistart + 1);

                            string fn = emojistr.Substring(7, emojistr.Length - 1 - 7);
                            fn = Path.GetFileNameWithoutExtension(fn);

                            Image emoji = (Image)rscmgr.GetObject(fn);
                            if (emoji == null)
                            {
                                emoji = Properties.Emoji.bells_01_01;
                            }
                            emotionImg.Add(emoji);
                            mc = mc.Replace(emojistr, "[表情符号" + char_i + "]");
                            char_i += 1;
                        }
                        else
                        {
                            break;
                        }
                    }


                    rscmgr = new ResourceManager("solnotra.Properties.IosExpression", asmb);
                    while (mc.Contains("[Expression"))
                    {
                        int emojistart = mc.IndexOf("[Expression");
                        int emojiend = mc.IndexOf("]", emojistart);
                        if (emojiend != -1 && emojiend > emojistart)
                        {
                            string emojistr = mc.Substring(emojistart, emojiend - emojistart + 1);

                            // "[Expression" is eleven characters, so the name starts right after
                            // it with no extra character skipped, unlike the Emoji case. Example:
                            // "[Expressionsmile]" gives the key "smile".
                            string fn = emojistr.Substring(11, emojistr.Length - 1 - 11);
                            fn = Path.GetFileNameWithoutExtension(fn);

                            img = (Image)rscmgr.GetObject(fn);
                            if (img == null)
                            {
                                img = Properties.Emoji.bells_01_01;
                            }
                            emotionImg.Add(img);
                            mc = mc.Replace(emojistr, "[表情符号" + char_i + "]");
                            char_i += 1;
                        }
                        else
                        {
                            break;
                        }
                    }

                    // Both the item's message contmsg and its MessageContent get the placeholder
                    // text, so the item's text and ListEmoji agree.
                    n.ListEmoji = emotionImg;
                    n.Mseeage.contmsg = mc;
                    n.MessageContent = mc;
                    GC.Collect();
                }

                // For type "16", UpdateCloudOfficeStatus is tried first with commonlyid, the
                // module id, fid and the text. A new item is added only when that call returns
                // false.
                if (newMseeage.Standby1Type != "16")
                {
                    leftnotice.UpdateItems(n, lf);
                }
                else
                {
                    //如果政务办件状态更新成功的话、不显示左侧新消息
                    if (!leftnotice.UpdateCloudOfficeStatus(newMseeage.commonlyid,newMseeage.mokuaiid,fid, n.MessageContent))
                    {
                        leftnotice.UpdateItems(n, lf);
                    }
                }
            }
        }

        //处理修改了群名称提示和群动态提示
        private void HandelGroupNotice(SendNewMessage message, string chattoptime)
        {
            // msgId is parsed with Convert.ToDateTime. A value that is not a date throws there,
            // and the catch logs it before the UI or database is touched.
            try
            {
                message.commonlyname = message.groupName;
                String dis = message.name;
                String dt = Convert.ToDateTime(message.msgId).ToString("yyyy-MM-dd HH:mm:ss");
                //更新界面

                UpdateGroupNewMessageNoticeUI(message);

                // The group row in the contact table gets the notice content and msgId, and the
                // notice is also stored as a group chat record whose sender is "-1".
                XmlHelper4.UpdateCommonyFriend(Func.GroupAndPersonInfoTabelName, Func.database, message.commonlyid, message.groupName, "", message.content, message.msgId, message.ndisturb);
                XmlHelper4.GroupChatRecord gcr = new XmlHelper4.GroupChatRecord(message.commonlyid, "-1", dis, message.content, message.msgId, "1", "","","");
                XmlHelper4.AddNewRecrdToGroup(Func.grouptabelname, Func.database, gcr);

                //群头像有用户更新，则要更新群头像啦
                if (message.content.Contains("删除") || message.content.Contains("邀请"))
                {
                    // When the notice mentions deletion or invitation (删除 or 邀请) and a group
                    // avatar is supplied, an UpdateFriendImage request for the group id is queued
                    // on TcpTask.
                    if (!string.IsNullOrEmpty(message.groupAvatar))
                    {
                        QueryTcpPara qt = new QueryTcpPara(message.commonlyid, message.groupAvatar, "", QueryTcpParaType.UpdateFriendImage);
                        TcpTask.Enqueue(qt);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   HandelGroupNotice:" + ex.Message);
                }
            }
        }

        //处理类型消息
        private void HandelGroupMessageType(SendNewMessage message, string chattoptime)
        {
            try
            {
                // commonlyid and commonlyname are set to the group id and name before anything
                // below reads them, so group messages go through the same fields as friend
                // messages.
                message.commonlyid = message.groupId;
                message.commonlyname = message.groupName;
                QueryTcpParaType gettype = QueryTcpParaType.None;
                String showcontent = "";
                String filename = "";
                String filemd5 = "";
                int soundtime = 0;
                bool systemremind = false;
                Image image = null;
                FriendChat.NewMessageType addtype = FriendChat.NewMessageType.AddText;

                // MessagePersonConvertSub parses the raw content, fills commonlycontent and
                // contmsg, and returns the add type together with the out values used below. A
                // gettype of None means no TcpTask request is queued for the content.
                addtype = MessagePersonConvertSub(message.content, out message.commonlycontent, out message.contmsg, out gettype, out showcontent, out filename, out filemd5, out soundtime,message.msgId,out systemremind, out image);

                // The queued request carries the message, showcontent, filemd5, the voice time and
                // the add type.
                if (gettype != QueryTcpParaType.None)
                {
                    QueryTcpPara qt = new QueryTcpPara(gettype, message, showcontent, filemd5);
                    qt.voicetime = soundtime;
                    qt.addtype = addtype;
                    this.TcpTask.Enqueue(qt);
                }

                bool isdefault = false;
                String dis = message.name;
                // As in HandelGroupNotice, msgId must parse as a date, or the catch skips every
                // later step, including the UI update.
                String dt = Convert.ToDateTime(message.msgId).ToString("yyyy-MM-dd HH:mm:ss");
                // The display name is the user's own name for their own messages; for others it is
                // the note, then the group nickname, then the sender name.
                if (message.sender == PersonInfo.memId)
                {
                    dis = PersonInfo.name;//名称
                }
                else
                {
                    dis = message.name;

                    if (!String.IsNullOrEmpty(message.note))
                    {
                        dis = message.note;//备注
                    }
                    else if (!String.IsNullOrEmpty(message.gnote))//没有备注,但有群内昵称
                    {
                        dis = message.gnote;//群内昵称
                    }
                }

                // The list preview is prefixed with the display name, e.g. "Ann:hello".
                message.commonlycontent = dis + ":" + message.commonlycontent;
                //原始头像
                Image pic = Func.GetUserImage(message.sender, solnotra.Properties.Resources.tou_xiang, ref isdefault);
                // When GetUserImage finds a non-default picture for the sender, an
                // UpdateFriendImage request with the message's avatar is queued.
                if (!isdefault)
                {
                    String picname = message.sender + ".jpg";
                    QueryTcpPara avatarQuery = new QueryTcpPara(message.sender, message.avatar, "", QueryTcpParaType.UpdateFriendImage);
                    avatarQuery.finanlsendername = "";
                    this.TcpTask.Enqueue(avatarQuery);
                }
                //界面更新部分
                QueryTcpPara qpara = new QueryTcpPara();
                qpara.Contentimg = image;
                qpara.contentfilename = filename;
                // Voice files are shown under the same base name with a .wav extension, e.g.
                // "v1.dat" becomes "v1.wav".
                if (gettype == QueryTcpParaType.DownVoiceFile)
                {
                    qpara.contentfilename = Path.GetFileNameWithoutExtension(filename) + ".wav";
                }
                UpdateGroupNewMessageUI(addtype, message, qpara);

                // The left notice gets a clone of image, so it holds a separate Image object from
                // the one placed in qpara.
                Image tempimg = null;
                if (image != null)
                {
                    tempimg = (Image)image.Clone();
                }
                // The path passed on is ChatPersonImagePath joined with the display file name, and
                // sendcontent is empty.
                HandleMessageLeftNoticeUI(message, tempimg, Path.Combine(Func.ChatPersonImagePath, qpara.contentfilename), "");

                // The group row in the contact table gets the name-prefixed preview and the msgId.
                XmlHelper4.UpdateCommonyFriend(Func.GroupAndPersonInfoTabelName, Func.database, message.commonlyid, message.groupName, "", message.commonlycontent, message.msgId, message.ndisturb);

                String atitem = "";
                List<String> realat = new List<String>();
                String atmyself = "", atitemid = "";
                // Mentions are collected from standby1 without duplicate ids. Example: ids
                // [u1,u2,u1] with nms [A,B,A] give atitem "{#@A{#@B" and atitemid "{#@u1{#@u2",
                // and atmyself "@B" when the user is u2. Errors are caught and keep what was built
                // so far.
                if (message.Standby1Type == "101")
                {
                    try
                    {
                        ConstructPara.Standby1 jsonST = JsonConvert.DeserializeObject<ConstructPara.Standby1>(message.standby1);
                        for (int i = 0; i < jsonST.nms.Length; i++)
                        {
                            if (!realat.Contains(jsonST.ids[i]))
                            {
                                realat.Add(jsonST.ids[i]);
                                atitem += "{#@" + jsonST.nms[i];
                                atitemid += "{#@" + jsonST.ids[i];
                                if (jsonST.ids[i] == PersonInfo.memId)
                                {
                                    atmyself = "@" + jsonST.nms[i];
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                }

                //数据更新部分
                XmlHelper4.GroupChatRecord gcr = new XmlHelper4.GroupChatRecord(message.commonlyid, message.sender, dis, message.contmsg, message.msgId, "1",atitem,atitemid,atmyself);
                // The record is appended to the group chat table, then that table's nickname for
                // the sender in this group is set to dis.
                XmlHelper4.AddNewRecrdToGroup(Func.grouptabelname, Func.database, gcr);
                XmlHelper4.UpdateGroupSenderNickName(Func.grouptabelname, Func.database, message.sender, message.commonlyid, dis);
            }
            catch (Exception ex)
            {
                // This handler logs the stack trace, while the others log the exception message.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   HandelGroupMessageType:" + ex.StackTrace);
                }
            }
        }
    }
}
