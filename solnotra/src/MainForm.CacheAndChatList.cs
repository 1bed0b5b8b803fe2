using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using solnotra.Properties;
using solnotra.RightPanel;
using solnotra.Tool;

namespace solnotra
{
    // MainForm's lists held in memory (friends, companies, unread counts) and the list updates
    // that follow a message, a chat or a reload.
    public partial class MainForm : CCWin.SkinMain
    {
        /// <summary>
        /// 企业模块状态
        /// </summary>
        public static class ComEnum
        {
            public enum EnumReturnStatus
            {
                noPower = 0,
                success = 2
            }
        }

        #region 本地缓存
        /// <summary>
        /// 上次登录保存的列表，先显示，后台再从服务器更新
        /// </summary>
        private void LoadLocalData()
        {
            MyConcerd = XmlHelper4.GetMyConcerdCompany(Func.MyConcerdCompanyTabelName, Func.database);
            Commonly = XmlHelper4.GetCommonly(Func.MyConcerdCompanyTabelName, Func.imagetemppath, Func.database);
            CommonlyFriend = XmlHelper4.GetFriendCommonly(Func.GroupAndPersonInfoTabelName, Func.database);
            MyGroupInfo = XmlHelper4.GetMyGroup(Func.GroupAndPersonInfoTabelName, Func.database);
            MyFriend = XmlHelper4.GetMyFriend(Func.GroupAndPersonInfoTabelName, Func.database).Select(f => new Func.MyFriendInfo("", "", f.MemId, f.NickName, "", "", true, false, false, "", f.NoteName, f.special)).ToList();
            ListConcerd = XmlHelper4.GetSpecialConcerd(Func.GroupAndPersonInfoTabelName, Func.database);
            NewFriendInfo = XmlHelper4.GetNewFriendHistory(Func.GroupAndPersonInfoTabelName, Func.database);
            ListTop = XmlHelper4.GetChatTop(Func.GroupAndPersonInfoTabelName, Func.database);
            AllMyCompany = XmlHelper4.GetAllMyCompanyList(Func.PersonCompanyInfoTabelName, Func.database, ref FirstMenuInCloud, ref CommonMenuMenu);
        }

        private List<Func.MyFriendInfo> CopyMyFriend()
        {
            lock (LockMyFriend)
            {
                return new List<Func.MyFriendInfo>(MyFriend);
            }
        }

        private void SaveMyFriend(List<Func.MyFriendInfo> friends)
        {
            List<XmlHelper.MyFriend> list = new List<XmlHelper.MyFriend>();
            foreach (Func.MyFriendInfo item in friends)
            {
                list.Add(new XmlHelper.MyFriend(item.memId, item.NickName, item.note, item.Special));
            }
            XmlHelper4.UpdateMyFriend(Func.GroupAndPersonInfoTabelName, Func.database, list);
            SaveCommonlyChats(false, friends.Select(f => f.memId));
        }

        /// <summary>
        /// A friend's or group's chat that came before the friend or group rows were written (the unread
        /// messages of a first login) has no row to keep it: it goes into its row now.
        /// </summary>
        private void SaveCommonlyChats(bool isqun, IEnumerable<string> ids)
        {
            lock (LockCommonlyFriend)
            {
                foreach (XmlHelper.CommonlyFriend chat in CommonlyFriend.Where(c => c.IsQun == isqun && !string.IsNullOrEmpty(c.Msgid) && ids.Contains(c.id)))
                {
                    XmlHelper4.UpdateCommonyFriend(Func.GroupAndPersonInfoTabelName, Func.database, chat.id, chat.chatcontent, chat.Msgid);
                }
            }
        }

        private void SavaMyConcerd(List<Func.MyConcerdEnterPriseInfo> list)
        {
            Dictionary<string, string> itemlist = new Dictionary<string, string>();
            foreach (Func.MyConcerdEnterPriseInfo item in list)
            {
                if (!itemlist.ContainsKey(item.pubActId))
                {
                    itemlist.Add(item.pubActId, item.pubActName);
                }
            }
            // On a first login no company is current yet: the member's company of the login reply becomes it.
            if (string.IsNullOrEmpty(Func.Mylistitem.pubActId) && itemlist.ContainsKey(Func.PersonInfo.ppId))
            {
                Func.Mylistitem.pubActId = Func.PersonInfo.ppId;
                Func.Mylistitem.pubActName = itemlist[Func.PersonInfo.ppId];
            }
            XmlHelper4.UpdateMyConcerdCompany(Func.database, itemlist, Func.MyConcerdCompanyTabelName, Func.Mylistitem.pubActId);
        }

        /// <summary>
        /// 新的关注列表；已经取到的模块保留
        /// </summary>
        private void CopyMyConcerd(List<Func.MyConcerdEnterPriseInfo> list, out List<Func.MyConcerdEnterPriseInfo> copy)
        {
            copy = new List<Func.MyConcerdEnterPriseInfo>();
            foreach (Func.MyConcerdEnterPriseInfo item in list)
            {
                Func.MyConcerdEnterPriseInfo old = MyConcerd == null ? null : MyConcerd.Where(concerd => concerd.pubActId == item.pubActId).FirstOrDefault();
                if (old != null && (item.Module == null || item.Module.Count == 0))
                {
                    item.Module = old.Module;
                    item.ModuleStatus = old.ModuleStatus;
                }
                copy.Add(item);
            }
        }

        /// <summary>
        /// 会话列表中好友的名称改为备注或昵称
        /// </summary>
        private void UpadteCacheCommonlyFriendName(List<Func.MyFriendInfo> friends, out Dictionary<string, string> listname)
        {
            listname = new Dictionary<string, string>();
            lock (LockCommonlyFriend)
            {
                foreach (XmlHelper.CommonlyFriend item in CommonlyFriend)
                {
                    Func.MyFriendInfo friend = friends.Where(f => f.memId == item.id).FirstOrDefault();
                    if (friend != null)
                    {
                        item.name = string.IsNullOrEmpty(friend.note) ? friend.NickName : friend.note;
                        listname[item.id] = item.name;
                    }
                }
            }
        }

        /// <summary>
        /// 下载列表中的头像，返回已取到的头像
        /// </summary>
        private void DownloadPicture(PanelName name, out Dictionary<string, Image> listpic)
        {
            listpic = new Dictionary<string, Image>();
            List<string> ids = new List<string>();
            switch (name)
            {
                case PanelName.SwitchMyCompany:
                    ids = MyConcerd.Select(item => item.pubActId).ToList();
                    break;
                case PanelName.MyFriend:
                    foreach (Func.MyFriendInfo friend in CopyMyFriend())
                    {
                        if (!string.IsNullOrEmpty(friend.avatar))
                        {
                            Func.GetUserImage(friend.memId, friend.avatar, false);
                        }
                        ids.Add(friend.memId);
                    }
                    break;
                case PanelName.MyGroup:
                    foreach (Func.GroupInfo group in MyGroupInfo)
                    {
                        string args = JsonConvert.SerializeObject(new Dictionary<object, object> { { "memId", Convert.ToInt32(Func.PersonInfo.memId) }, { "groupId", group.groupId }, { "token", Func.PersonInfo.token } });
                        Image head = Func.UriConverToImage(Func.Search + "/memberProxy/zb/api/img/GetImg", args);
                        if (head != null)
                        {
                            try
                            {
                                head.Save(Path.Combine(Func.imagetemppath, group.groupId + ".jpg"));
                            }
                            catch
                            {
                            }
                        }
                        ids.Add(group.groupId);
                    }
                    break;
                case PanelName.SpecialConcerd:
                    ids = ListConcerd.Select(item => item.memId).ToList();
                    break;
            }
            foreach (string id in ids)
            {
                bool real = false;
                Image img = Func.GetUserImage(id, Resources.yong_hu_tou_xiang_xiao, ref real);
                if (real && !listpic.ContainsKey(id))
                {
                    listpic.Add(id, img);
                }
            }
        }

        private void UpdateUIChatListHeadImage(Dictionary<string, Image> listpic)
        {
            if (listpic == null)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                // The callers hold chatlistboxobject, which the UI thread may be waiting for, so
                // the update is posted and takes the lock itself on the UI thread.
                this.BeginInvoke(new EventHandler(delegate { lock (chatlistboxobject) { UpdateUIChatListHeadImage(listpic); } }));
                return;
            }
            foreach (string id in listpic.Keys)
            {
                chatListBox1.UpdateHeadImage(id, listpic[id], "", false);
            }
        }

        private void AddFriendToMyFriend(string name, string memid)
        {
            lock (LockMyFriend)
            {
                if (MyFriend.Where(item => item.memId == memid).FirstOrDefault() == null)
                {
                    Func.MyFriendInfo friend = new Func.MyFriendInfo();
                    friend.memId = memid;
                    friend.NickName = name;
                    MyFriend.Add(friend);
                }
            }
            XmlHelper4.UpdateMyFriend(Func.GroupAndPersonInfoTabelName, Func.database, new List<XmlHelper.MyFriend> { new XmlHelper.MyFriend(memid, name, "", false) });
        }

        /// <summary>
        /// 删除本地的文件夹（发送文件夹时的临时压缩目录）
        /// </summary>
        private void DeleteFolder(string path)
        {
            try
            {
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
                else if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   DeleteFolder:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 打开网页用的浏览器路径：系统自带的CustomChrome需要VC运行库，XP下用本机安装的Chrome或TSBrowser；
        /// 都没有时为空，并询问是否安装
        /// </summary>
        private void JudgeInstalledBrowerRequired(ref string chrompath)
        {
            chrompath = "";
            if (!Func.IsXp)
            {
                if (!Func.InstallVCRunTime())
                {
                    if (AskInstall("检测到您的系统未安装VC2015及以上运行库,是否需要安装？"))
                    {
                        Process.Start(Path.Combine(Func.SOLNOTRAExePath, "vcredist_x86.exe"));
                    }
                }
                else
                {
                    chrompath = Func.ChromeExePath;
                }
            }
            else
            {
                chrompath = Func.CheckChrome("chrome");
                if (string.IsNullOrEmpty(chrompath) || !File.Exists(chrompath))
                {
                    chrompath = Func.CheckChrome("TSBrowser");
                    if (string.IsNullOrEmpty(chrompath) || !File.Exists(chrompath))
                    {
                        chrompath = "";
                        if (AskInstall("检测到您的系统未安装Google Chrome浏览器,是否需要安装？"))
                        {
                            HandelClickMore(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.DownGooleChrome, false));
                        }
                    }
                }
            }
        }

        private bool AskInstall(string text)
        {
            if (this.InvokeRequired)
            {
                return (bool)this.Invoke(new System.Func<bool>(delegate { return AskInstall(text); }));
            }
            CommonTiShiKuang dialog = new CommonTiShiKuang(text, 6, "", "");
            dialog.StartPosition = FormStartPosition.Manual;
            dialog.Location = new Point(this.Left + (this.Width - dialog.Width) / 2, this.Top + (this.Height - dialog.Height) / 2);
            dialog.Owner = this;
            return dialog.ShowDialog() == DialogResult.OK;
        }

        /// <summary>
        /// amr语音转为wav
        /// </summary>
        private void ConvertAudioFormat(string amrpath, string wavpath)
        {
            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo(Path.Combine(Func.VoicePath, "ffmpeg.exe"));
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                startInfo.UseShellExecute = false;
                startInfo.CreateNoWindow = true;
                startInfo.Arguments = "-y -i \"" + amrpath + "\" \"" + wavpath + "\"";
                Process p = Process.Start(startInfo);
                p.WaitForExit(10000);
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ConvertAudioFormat:" + ex.Message);
                }
            }
        }

        private void Print2(string text)
        {
            Debug.WriteLine(text);
        }
        #endregion

        #region 未读
        /// <summary>
        /// 好友或群的未读：已选中（正在看）时清零，否则加一
        /// </summary>
        private void UpdateWeiDuFriendList(string id, bool isread)
        {
            lock (FriendWeiDuList)
            {
                if (isread)
                {
                    FriendWeiDuList.Remove(id);
                }
                else if (FriendWeiDuList.ContainsKey(id))
                {
                    FriendWeiDuList[id]++;
                }
                else
                {
                    FriendWeiDuList.Add(id, 1);
                }
            }
            form.UpdateItemView();
        }

        private void UpdateWeiDuFriendList(Dictionary<string, int> updatelist)
        {
            lock (FriendWeiDuList)
            {
                FriendWeiDuList.Clear();
                foreach (string id in updatelist.Keys)
                {
                    FriendWeiDuList.Add(id, updatelist[id]);
                }
            }
            form.UpdateItemView();
            UpdateLeftButton(SelectedIndex);
        }

        /// <summary>
        /// 新的好友已查看
        /// </summary>
        private void UpdateWeiDuFriendListViewNewFriend()
        {
            foreach (string id in NewFriendWeiDu)
            {
                UpdateWeiDuFriendList(id, true);
            }
            NewFriendWeiDu.Clear();
            UpdateLeftButton(SelectedIndex);
        }

        /// <summary>
        /// 企业各模块的未读
        /// </summary>
        private void UpdateQiYeWeiDuList(string pubActId, Dictionary<string, int> listweidu)
        {
            lock (YeWuQuanWeiDuList)
            {
                if (listweidu == null || listweidu.Count == 0)
                {
                    YeWuQuanWeiDuList.Remove(pubActId);
                }
                else
                {
                    YeWuQuanWeiDuList[pubActId] = new Dictionary<string, int>(listweidu);
                }
            }
            form.UpdateItemView();
        }

        private void DeleteQiYeWeiDuList(string pubActId, string robotid)
        {
            lock (YeWuQuanWeiDuList)
            {
                if (YeWuQuanWeiDuList.ContainsKey(pubActId))
                {
                    YeWuQuanWeiDuList[pubActId].Remove(robotid);
                    if (YeWuQuanWeiDuList[pubActId].Count == 0)
                    {
                        YeWuQuanWeiDuList.Remove(pubActId);
                    }
                }
            }
            form.UpdateItemView();
        }

        private void IngoreCompanyTalk()
        {
            lock (YeWuQuanWeiDuList)
            {
                YeWuQuanWeiDuList.Clear();
            }
            form.UpdateItemView();
            if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxchangyong))
            {
                InitCommonly(Commonly);
            }
        }

        private void IngorFriend()
        {
            lock (FriendWeiDuList)
            {
                FriendWeiDuList.Clear();
            }
            form.UpdateItemView();
            UpdateLeftButton(SelectedIndex);
            if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi))
            {
                InitCommonlyFriend(CommonlyFriend);
            }
        }

        private void IngoreNewFriend()
        {
            NewFriendWeiDu.Clear();
            UpdateLeftButton(SelectedIndex);
        }

        /// <summary>
        /// 忽略一个会话：companyid为空时是好友或群
        /// </summary>
        private void IngorSingle(string companyid, string memid)
        {
            if (string.IsNullOrEmpty(companyid))
            {
                UpdateWeiDuFriendList(memid, true);
                chatListBox1.UpdateFriendWeiDuInfo(memid);
            }
            else
            {
                DeleteQiYeWeiDuList(companyid, memid);
                Dictionary<string, int> left = YeWuQuanWeiDuList.ContainsKey(companyid) ? YeWuQuanWeiDuList[companyid] : new Dictionary<string, int>();
                chatListBox1.UpdateWeiDuInfo(companyid, left);
            }
            UpdateLeftButton(SelectedIndex);
        }
        #endregion

        #region 会话列表
        /// <summary>
        /// 会话列表中好友或群的最新内容；notdisturb、special为"1"或"0"
        /// </summary>
        private XmlHelper.CommonlyFriend SetCommonlyFriend(string name, string id, string content, string msgid, bool isqun, bool istemp, string notdisturb)
        {
            lock (LockCommonlyFriend)
            {
                XmlHelper.CommonlyFriend friend = CommonlyFriend.Where(item => item.id == id).FirstOrDefault();
                if (friend == null)
                {
                    friend = new XmlHelper.CommonlyFriend(id, name, content, msgid, false, notdisturb == "1", false, isqun, "", msgid, "");
                    CommonlyFriend.Add(friend);
                }
                if (!string.IsNullOrEmpty(name))
                {
                    friend.name = name;
                }
                friend.chatcontent = content;
                friend.Msgid = msgid;
                friend.IsQun = isqun;
                friend.istemp = istemp;
                if (notdisturb == "1" || notdisturb == "0")
                {
                    friend.NotDisturb = notdisturb == "1";
                }
                return friend;
            }
        }

        private void ShowCommonlyFriend(string select)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate { ShowCommonlyFriend(select); }));
                return;
            }
            if (SelectedIndex != panelleft.Controls.IndexOf(pictureBoxxiaoxi))
            {
                return;
            }
            string selected = string.IsNullOrEmpty(select) ? chatListBox1.GetSelectedItem() : select;
            lock (chatlistboxobject)
            {
                InitCommonlyFriend(CommonlyFriend);
            }
            if (!string.IsNullOrEmpty(selected))
            {
                chatListBox1.SetSelectedItem(selected);
            }
        }

        private void UpDateCommonlyFrinend(string name, string id, string content, bool isaddfriend, string msgid, bool isqun, bool istemp, string notdisturb, string special)
        {
            XmlHelper.CommonlyFriend friend = SetCommonlyFriend(name, id, content, msgid, isqun, istemp, notdisturb);
            friend.IsSpecial = special == "1";
            ShowCommonlyFriend("");
        }

        /// <summary>
        /// 消息页正在显示时：更新会话并刷新列表，isselect时选中该会话
        /// </summary>
        private void UpDateCommonlyFrinend2(string name, string id, string content, string msgid, bool isqun, bool isaddfriend, bool istemp, string notdisturb, bool isselect, bool isat = false, string atmsgid = "", string atsendername = "", string atchatcontent = "")
        {
            UpDateCommonlyFrinend3(name, id, content, isaddfriend, msgid, isqun, istemp, notdisturb, isat, atmsgid, atsendername, atchatcontent);
            ShowCommonlyFriend(isselect ? id : "");
        }

        /// <summary>
        /// 消息页没有显示时：只更新会话
        /// </summary>
        private void UpDateCommonlyFrinend3(string name, string id, string content, bool isaddfriend, string msgid, bool isqun, bool istemp, string notdisturb, bool isat = false, string atmsgid = "", string atsendername = "", string atchatcontent = "")
        {
            XmlHelper.CommonlyFriend friend = SetCommonlyFriend(name, id, content, msgid, isqun, istemp, notdisturb);
            if (isaddfriend)
            {
                friend.addfriendmsgid = msgid;
            }
            if (isat)
            {
                friend.AtItem = atmsgid;
                friend.atsendername = atsendername;
                friend.atchatcontent = atchatcontent;
            }
        }

        /// <summary>
        /// 业务圈常用列表中企业的最新内容
        /// </summary>
        private void UpDateCacheCommonly(string name, string id, string time, string content, string chattype)
        {
            lock (LockCommonly)
            {
                XmlHelper.CommonlyCompany company = Commonly.Where(item => item.pubActId == id).FirstOrDefault();
                if (company == null)
                {
                    company = new XmlHelper.CommonlyCompany(id, name, content, time, "1");
                    Commonly.Add(company);
                }
                if (!string.IsNullOrEmpty(name))
                {
                    company.pubActName = name;
                }
                company.chatcontent = content;
                company.Msgid = time;
            }
        }

        private void UpDateCommonlyFromChat(string name, string id, string time, string content, string chattype)
        {
            UpDateCacheCommonly(name, id, time, content, chattype);
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate { ShowCommonly(id, ""); }));
            }
            else
            {
                ShowCommonly(id, "");
            }
        }

        private void ShowCommonly(string companyid, string robotid)
        {
            if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxchangyong) && NavigationIndex == panelnavigation.Controls.IndexOf(labelcommonly))
            {
                lock (chatlistboxobject)
                {
                    InitCommonly(Commonly);
                }
                if (!string.IsNullOrEmpty(robotid))
                {
                    chatListBox1.SetSelectedItem(companyid, robotid);
                }
                else if (!string.IsNullOrEmpty(companyid))
                {
                    chatListBox1.SetSelectedItem(companyid);
                }
            }
        }

        /// <summary>
        /// 关注企业后进入业务圈：企业放进常用列表并打开机器人
        /// </summary>
        private void UpDateUIEnterCommonlyCompany(string name, string id, string content, string time, string pubActId, string robotid, string chattype)
        {
            UpDateCacheCommonly(name, id, time, content, chattype);
            LastChoice.SelectCommonlyCompanyID = pubActId;
            LastChoice.SelectCommonlyRobotID = robotid;
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    UpdateUITopNavigationBar(panelleft.Controls.IndexOf(pictureBoxchangyong), panelnavigation.Controls.IndexOf(labelcommonly));
                    ShowCommonly(pubActId, robotid);
                }));
            }
            else
            {
                UpdateUITopNavigationBar(panelleft.Controls.IndexOf(pictureBoxchangyong), panelnavigation.Controls.IndexOf(labelcommonly));
                ShowCommonly(pubActId, robotid);
            }
        }

        /// <summary>
        /// 企业模块更新后刷新常用列表
        /// </summary>
        private void RefreshCommonly(List<Func.ModuleResult> module, string pubActId, string pubActName, bool enableyuancheng, bool error, bool fullamount, string shortcode)
        {
            lock (LockCommonly)
            {
                XmlHelper.CommonlyCompany company = Commonly.Where(item => item.pubActId == pubActId).FirstOrDefault();
                if (company != null)
                {
                    company.FullAmount = fullamount;
                    company.RefreshFinished = true;
                }
            }
            // 模块面板正显示这个企业（切换企业、刷新时为“正在加载”）：按取到的模块重新显示
            XmlHelper.MyCommpany quickpara = new XmlHelper.MyCommpany(pubActId, pubActName, module, true, enableyuancheng, shortcode);
            if (error)
            {
                quickpara.state = 0;
            }
            else if (!fullamount)
            {
                quickpara.state = -2;
            }
            else
            {
                ConstructModule(ref quickpara);
            }
            QuickEntry quick = (QuickEntry)RightPanelForm[PanelName.QuickEntry];
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    ShowCommonly(chatListBox1.GetSelectedItem(), chatListBox1.GetSelectedSubItem());
                    if (quick.GetCompanyID() == pubActId) quick.Init(quickpara);
                }));
            }
            else
            {
                ShowCommonly(chatListBox1.GetSelectedItem(), chatListBox1.GetSelectedSubItem());
                if (quick.GetCompanyID() == pubActId) quick.Init(quickpara);
            }
        }

        /// <summary>
        /// 重建业务圈常用列表；change表示原来选中的企业还在
        /// </summary>
        private void UpdateLeftCommonPanel(string select, out bool change)
        {
            string selected = string.IsNullOrEmpty(select) ? chatListBox1.GetSelectedItem() : select;
            change = !string.IsNullOrEmpty(selected) && Commonly.Where(item => item.pubActId == selected).FirstOrDefault() != null;
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate { ShowCommonly(selected, ""); }));
            }
            else
            {
                ShowCommonly(selected, "");
            }
        }

        /// <summary>
        /// 我的企业页：当前企业一行
        /// </summary>
        private void InitMyCompany(string select)
        {
            chatListBox1.Items.Clear();
            chatListBox1.Init();
            bool ishead = false;
            Image itemimage = Func.GetUserImage(Func.Mylistitem.pubActId, Resources.qi_ye_icon, ref ishead);
            var itemshow = new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(Func.Mylistitem.pubActName, itemimage, Resources.qie_huan_qi_ye_1, _CUSTOM_CONTROLS._ChatListBox.ListItemState.EnterPrice, Func.Mylistitem.pubActId, ishead);
            chatListBox1.Items.Add(itemshow);
            if (!splitContainer1.Panel1.Controls.Contains(chatListBox1))
            {
                splitContainer1.Panel1.Controls.Add(chatListBox1);
            }
            chatListBox1.Location = new Point(0, panelsearch.Height);
            chatListBox1.Size = new Size(splitContainer1.Panel1.Width, splitContainer1.Panel1.Height - panelsearch.Height);
            if (!string.IsNullOrEmpty(select))
            {
                chatListBox1.SetSelectedItem(select);
            }
        }

        /// <summary>
        /// 业务圈“我的关注”：-1获取失败，0没有关注，1显示列表
        /// </summary>
        private void UpdateUILeftMyConcerd(int state, string select)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate { UpdateUILeftMyConcerd(state, select); }));
                return;
            }
            LeftLoading.Active = false;
            splitContainer1.Panel1.Controls.Remove(LeftLoading);
            if (state == 1)
            {
                splitContainer1.Panel1.Controls.Remove(LeftPic);
                splitContainer1.Panel1.Controls.Remove(LeftFirstRow);
                splitContainer1.Panel1.Controls.Remove(LeftSecondRow1);
                splitContainer1.Panel1.Controls.Remove(LeftSecondRow2);
                lock (chatlistboxobject)
                {
                    ConstructMyConcerd();
                    chatListBox1.Init();
                    if (!splitContainer1.Panel1.Controls.Contains(chatListBox1))
                    {
                        splitContainer1.Panel1.Controls.Add(chatListBox1);
                    }
                }
                if (!string.IsNullOrEmpty(select))
                {
                    chatListBox1.SetSelectedItem(select);
                }
            }
            else
            {
                splitContainer1.Panel1.Controls.Remove(chatListBox1);
                LeftFirstRow.Text = state == -1 ? "获取列表失败" : "您还没有关注的企业";
                splitContainer1.Panel1.Controls.Add(LeftPic);
                splitContainer1.Panel1.Controls.Add(LeftFirstRow);
                if (state == 0)
                {
                    splitContainer1.Panel1.Controls.Add(LeftSecondRow1);
                    splitContainer1.Panel1.Controls.Add(LeftSecondRow2);
                }
            }
            splitContainer1_Panel1_Resize(splitContainer1.Panel1, EventArgs.Empty);
        }

        /// <summary>
        /// 云企业库的查询失败
        /// </summary>
        private void UpdateUILeftQueryFailed()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate { UpdateUILeftQueryFailed(); }));
                return;
            }
            LeftLoading.Active = false;
            splitContainer1.Panel1.Controls.Remove(LeftLoading);
            splitContainer1.Panel1.Controls.Remove(chatListBox1);
            LeftFirstRow.Text = "获取列表失败";
            splitContainer1.Panel1.Controls.Add(LeftPic);
            splitContainer1.Panel1.Controls.Add(LeftFirstRow);
            splitContainer1_Panel1_Resize(splitContainer1.Panel1, EventArgs.Empty);
        }

        /// <summary>
        /// 企业付费状态查询失败
        /// </summary>
        private void UpdateUIQueryCompanyAmountFailed(string pubActId, string pubActName)
        {
            HideLoadingForm();
            ShowTiShiContent("获取" + pubActName + "信息失败", true);
        }

        /// <summary>
        /// 云企业库搜索结果：首次搜索重建列表，翻页时追加
        /// </summary>
        private void UpdateUILeftCloudSearch(SearchQueryType type, string name, List<Func.MyConcerdEnterPriseInfo> result)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate { UpdateUILeftCloudSearch(type, name, result); }));
                return;
            }
            if (SelectedIndex != panelleft.Controls.IndexOf(pictureBoxchangyong) || NavigationIndex != panelnavigation.Controls.IndexOf(labelcloud))
            {
                return;
            }
            LastFlag = result == null || result.Count < 20;
            lock (chatlistboxobject)
            {
                if (type != SearchQueryType.AddSearch)
                {
                    chatListBox1.Items.Clear();
                    chatListBox1.Init();
                }
                if (result != null)
                {
                    foreach (Func.MyConcerdEnterPriseInfo company in result)
                    {
                        bool ishead = false;
                        Image img = Func.GetUserImage(company.pubActId, Resources.qi_ye_icon, ref ishead);
                        chatListBox1.Items.Add(new _CUSTOM_CONTROLS._ChatListBox.ChatListItem(company.pubActName, "", img, _CUSTOM_CONTROLS._ChatListBox.ListItemState.Guess, company.pubActId, ishead));
                    }
                }
                if (!splitContainer1.Panel1.Controls.Contains(chatListBox1))
                {
                    splitContainer1.Panel1.Controls.Add(chatListBox1);
                }
            }
        }

        /// <summary>
        /// 通讯录页右侧的好友、群、特别关注、新的好友
        /// </summary>
        private void UpdateUIRightTongXunLu(PanelName name)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate { UpdateUIRightTongXunLu(name); }));
                return;
            }
            switch (name)
            {
                case PanelName.MyFriend:
                    ((RightPanel.MyFriend)RightPanelForm[name]).Init(MyFriend, 1);
                    break;
                case PanelName.MyGroup:
                    ((MyGroup)RightPanelForm[name]).Init(MyGroupInfo, 1);
                    break;
                case PanelName.SpecialConcerd:
                    ((MySpecialConcerd)RightPanelForm[name]).Init(ListConcerd, 1);
                    break;
                case PanelName.NewFriend:
                    ((NewFriend2)RightPanelForm[name]).Init(NewFriendInfo);
                    break;
            }
            if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxtongxunlu))
            {
                UpdateRightPanel(false, RightPanelForm[name]);
            }
        }

        /// <summary>
        /// 右侧显示panel；refresh时即使已在显示也重新放入
        /// </summary>
        private void UpdateRightPanel(bool refresh, Control panel)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate { UpdateRightPanel(refresh, panel); }));
                return;
            }
            if (!refresh && splitContainer1.Panel2.Controls.Contains(panel))
            {
                return;
            }
            splitContainer1.Panel2.Controls.Clear();
            splitContainer1.Panel2.Controls.Add(panel);
        }

        /// <summary>
        /// 从托盘进入好友或群的会话
        /// </summary>
        private void EnterCommonlyFrinend(string memid, Dictionary<string, int> friendweidu, Dictionary<string, Dictionary<string, int>> yewuweidu)
        {
            this.Show();
            this.WindowState = FormWindowState.Normal;
            if (LeftNoticeFormVisible)
            {
                leftnotice.Show();
            }
            LastChoice.SelectedMemid = memid;
            UpdateWeiDuFriendList(memid, true);
            int index = panelleft.Controls.IndexOf(pictureBoxxiaoxi);
            if (SelectedIndex != index)
            {
                pictureBoxxiaoxi_MouseClick(pictureBoxxiaoxi, null);
            }
            else
            {
                ShowCommonlyFriend(memid);
            }
            chatListBox1.UpdateFriendWeiDuInfo(memid);
            XmlHelper.CommonlyFriend friend = CommonlyFriend.Where(item => item.id == memid).FirstOrDefault();
            if (friend != null)
            {
                ((FriendChat)RightPanelForm[PanelName.FriendChat]).Init(memid, friend.name, friend.Msgid, friend.IsQun, friend.name, friend.istemp, "", friend.ListAtItemCache, friend.AtItem, friend.atsender, friend.atsendername, friend.atchatcontent);
                UpdateRightPanel(false, RightPanelForm[PanelName.FriendChat]);
            }
            UpdateLeftButton(SelectedIndex);
            this.TopMost = true;
            this.TopMost = false;
        }

        /// <summary>
        /// 从托盘进入企业机器人的会话
        /// </summary>
        private void EnterCommonlyCompany(string companyid, string companyname, string robotid, string robotname, Dictionary<string, int> friendweidu, Dictionary<string, Dictionary<string, int>> yewuweidu)
        {
            this.Show();
            this.WindowState = FormWindowState.Normal;
            if (LeftNoticeFormVisible)
            {
                leftnotice.Show();
            }
            DeleteQiYeWeiDuList(companyid, robotid);
            LastChoice.SelectCommonlyCompanyID = companyid;
            LastChoice.SelectCommonlyRobotID = robotid;
            int index = panelleft.Controls.IndexOf(pictureBoxchangyong);
            if (SelectedIndex != index)
            {
                pictureBoxchangyong_MouseClick(pictureBoxchangyong, null);
            }
            else
            {
                ShowCommonly(companyid, robotid);
            }
            ConstructCommanyRobotChat(companyid, robotid);
            LastChoice.RobotChatID = companyid + "|" + robotid;
            UpdateRightPanel(false, RightPanelForm[PanelName.RobotChat]);
            UpdateLeftButton(SelectedIndex);
            this.TopMost = true;
            this.TopMost = false;
        }
        #endregion

        #region 后台任务队列
        /// <summary>
        /// 队列中重复的查询只保留最后一个
        /// </summary>
        private void TaskQueueUpdate()
        {
            lock (Task)
            {
                List<QueryPara> list = Task.ToList();
                List<QueryPara> keep = new List<QueryPara>();
                for (int i = 0; i < list.Count; i++)
                {
                    QueryPara later = list.Skip(i + 1).Where(item => item.SearchType11 == list[i].SearchType11 && item.pubActId == list[i].pubActId && item.url == list[i].url && item.currentpage == list[i].currentpage && item.newmessage == null && list[i].newmessage == null).FirstOrDefault();
                    if (later == null)
                    {
                        keep.Add(list[i]);
                    }
                }
                if (keep.Count != list.Count)
                {
                    Task.Clear();
                    foreach (QueryPara item in keep)
                    {
                        Task.Enqueue(item);
                    }
                }
            }
        }
        #endregion
    }
}
