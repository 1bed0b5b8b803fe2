using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using OMCS.Passive;
using DevComponents.DotNetBar;
using CCWin;
using CCWin.SkinControl;
using System.Security.Cryptography.X509Certificates;
using System.Net.NetworkInformation;
using System.Media;
using System.Data;
using AxWMPLib;
using Newtonsoft.Json;
using Aliyun.OSS;
using _CUSTOM_CONTROLS._ChatListBox;

namespace solnotra
{
    public partial class MainForm : CCWin.SkinMain
    {
        /// <summary>
        /// 初始化常用企业
        /// </summary>
        void InitCommonly(List<XmlHelper.CommonlyCompany> Commonly1)
        {
            try
            {

                imageList1.Images.Clear();
                if (InvokeRequired)
                {
                    try
                    {

                        this.Invoke(new EventHandler(delegate
                        {
                            string acstritemid = "";
                            string acstrsubid = "";
                            chatListBox1.GetSelectedItem(ref acstritemid, ref acstrsubid);

                            chatListBox1.Items.Clear();
                            for (int i = 0; i < Commonly1.Count; i++)
                            {
                                string msgid = Commonly1[i].Msgid;
                                if (!string.IsNullOrEmpty(msgid))
                                {
                                    DateTime msgTime = Convert.ToDateTime(msgid);
                                    DateTime now = DateTime.Now;
                                    if ((DateTime.Now.Subtract(Convert.ToDateTime(msgid)).Days) < 1 && now.Day == Convert.ToDateTime(msgid).Day)
                                    {
                                        msgid = msgTime.ToString("HH:mm");
                                    }
                                    else
                                    {
                                        msgid = msgTime.ToString("yy/M/d");
                                    }

                                }

                                string cid = Commonly1[i].pubActId;

                                Func.MyConcerdEnterPriseInfo mcepi = MyConcerd.Where(item1 => item1.pubActId == cid).FirstOrDefault();

                                bool bHaveRead1 = true;
                                if (YeWuQuanWeiDuList.ContainsKey(Commonly1[i].pubActId))
                                {

                                    bHaveRead1 = false;

                                }

                                if (!string.IsNullOrEmpty(Commonly1[i].chatcontent))
                                {
                                    Commonly1[i].chatcontent = Commonly1[i].chatcontent.Replace("\n", "");
                                }
                                bool bIsDownLoadCompleted = false;
                                Image imAvatar1 = Func.GetUserImage(Commonly1[i].pubActId, Properties.Resources.qi_ye_icon, ref bIsDownLoadCompleted);
                                if (bIsDownLoadCompleted)
                                {
                                    if (imageList1.Images.ContainsKey(Commonly1[i].pubActId))
                                    {

                                        imageList1.Images.RemoveByKey(Commonly1[i].pubActId);
                                    }
                                    imageList1.Images.Add(Commonly1[i].pubActId, imAvatar1);
                                    imAvatar1 = imageList1.Images[Commonly1[i].pubActId];
                                }

                                ChatListItem companyItem = new ChatListItem(Commonly1[i].pubActName, Commonly1[i].chatcontent, msgid, imAvatar1, ListItemState.Company, Commonly1[i].pubActId, bHaveRead1, bIsDownLoadCompleted);

                                if (OpenCommpany.Contains(Commonly1[i].pubActId))
                                {
                                    companyItem.IsOpen = true;
                                }
                                else
                                {
                                    companyItem.IsOpen = false;
                                }
                                Image imHead = null;
                                if (mcepi != null)
                                {
                                    if (mcepi.ModuleStatus == -1)
                                    {
                                        imHead = Properties.Resources.zheng_zai_huo_qu_ji_qi_ren_lie_biao;
                                        ChatListSubItem subitem = new ChatListSubItem("正在获取机器人列表...", imHead, "-1", true, Commonly1[i].pubActId);
                                        companyItem.SubItems.Add(subitem);
                                        chatListBox1.Items.Add(companyItem);
                                    }
                                    if (mcepi.ModuleStatus == 0 || mcepi.ModuleStatus == 2)
                                    {
                                        imHead = Properties.Resources.qi_ye_zhi_neng_ji_qi_ren;
                                        bHaveRead1 = true;
                                        if (YeWuQuanWeiDuList.ContainsKey(Commonly1[i].pubActId) && YeWuQuanWeiDuList[Commonly1[i].pubActId].ContainsKey("0"))
                                        {
                                            bHaveRead1 = false;
                                        }
                                        ChatListSubItem subitem = new ChatListSubItem("企业智能机器人", imHead, "0", bHaveRead1, Commonly1[i].pubActId);
                                        companyItem.SubItems.Add(subitem);
                                        if (mcepi.Module != null)
                                        {
                                            for (int j = 0; j < mcepi.Module.Count; j++)
                                            {
                                                string moduleid = mcepi.Module[j].id;

                                                string moduleText = mcepi.Module[j].text;
                                                if (moduleid == "0")
                                                {
                                                    imHead = Properties.Resources.qi_ye_zhi_neng_ji_qi_ren;
                                                }
                                                else if (moduleid != "-1")
                                                {
                                                    imHead = Properties.Resources.xiao_ji_qi_ren;
                                                }
                                                else
                                                {
                                                    imHead = Properties.Resources.zheng_zai_huo_qu_ji_qi_ren_lie_biao;
                                                }
                                                bHaveRead1 = true;
                                                if (YeWuQuanWeiDuList.ContainsKey(Commonly1[i].pubActId) && YeWuQuanWeiDuList[Commonly1[i].pubActId].ContainsKey(moduleid))
                                                {
                                                    bHaveRead1 = false;
                                                }
                                                subitem = new ChatListSubItem(moduleText, imHead, moduleid, bHaveRead1, Commonly1[i].pubActId);

                                                companyItem.SubItems.Add(subitem);
                                            }
                                        }
                                        chatListBox1.Items.Add(companyItem);
                                    }

                                }
                                else
                                {
                                    imHead = Properties.Resources.qi_ye_zhi_neng_ji_qi_ren;
                                    ChatListSubItem subitem = new ChatListSubItem("企业智能机器人", imHead, "0", true, Commonly1[i].pubActId);
                                    companyItem.SubItems.Add(subitem);
                                    chatListBox1.Items.Add(companyItem);
                                }


                            }
                            chatListBox1.SetChatVScrollValueToValue(acstritemid, acstrsubid);
                        }));
                        imageList1.Images.Clear();
                    }
                    catch (Exception error) { }
                }
                else
                {

                    string acstritemid = "";
                    string acstrsubid = "";

                    chatListBox1.GetSelectedItem(ref acstritemid, ref acstrsubid);


                    chatListBox1.Items.Clear();
                    for (int i = 0; i < Commonly1.Count; i++)
                    {

                        string msgid = Commonly1[i].Msgid;
                        if (!string.IsNullOrEmpty(msgid))
                        {
                            DateTime msgTime = Convert.ToDateTime(msgid);
                            DateTime now = DateTime.Now;
                            if ((DateTime.Now.Subtract(Convert.ToDateTime(msgid)).Days) < 1 && now.Day == Convert.ToDateTime(msgid).Day)
                            {
                                msgid = msgTime.ToString("HH:mm");
                            }
                            else
                            {
                                msgid = msgTime.ToString("yy/M/d");
                            }
                        }

                        string cid = Commonly1[i].pubActId;

                        Func.MyConcerdEnterPriseInfo mcepi = MyConcerd.Where(item1 => item1.pubActId == cid).FirstOrDefault();

                        bool bHaveRead1 = true;
                        if (YeWuQuanWeiDuList.ContainsKey(Commonly1[i].pubActId))
                        {

                            bHaveRead1 = false;

                        }

                        if (!string.IsNullOrEmpty(Commonly1[i].chatcontent))
                        {
                            Commonly1[i].chatcontent = Commonly1[i].chatcontent.Replace("\n", "");
                        }
                        bool bIsDownLoadCompleted = false;
                        Image imAvatar1 = Func.GetUserImage(Commonly1[i].pubActId, Properties.Resources.qi_ye_icon, ref bIsDownLoadCompleted);
                        if (bIsDownLoadCompleted)
                        {
                            if (imageList1.Images.ContainsKey(Commonly1[i].pubActId))
                            {

                                imageList1.Images.RemoveByKey(Commonly1[i].pubActId);
                            }
                            imageList1.Images.Add(Commonly1[i].pubActId, imAvatar1);
                            imAvatar1 = imageList1.Images[Commonly1[i].pubActId];
                        }
                        ChatListItem companyItem = new ChatListItem(Commonly1[i].pubActName, Commonly1[i].chatcontent, msgid, imAvatar1, ListItemState.Company, Commonly1[i].pubActId, bHaveRead1, bIsDownLoadCompleted);
                        if (OpenCommpany.Contains(Commonly1[i].pubActId))
                        {
                            companyItem.IsOpen = true;
                        }
                        else
                        {
                            companyItem.IsOpen = false;
                        }
                        Image imHead = null;
                        if (mcepi != null)
                        {
                            if (mcepi.ModuleStatus == -1)
                            {
                                imHead = Properties.Resources.zheng_zai_huo_qu_ji_qi_ren_lie_biao;
                                ChatListSubItem subitem = new ChatListSubItem("正在获取机器人列表...", imHead, "-1", true, cid);
                                companyItem.SubItems.Add(subitem);
                                chatListBox1.Items.Add(companyItem);
                            }
                            if (mcepi.ModuleStatus == 0 || mcepi.ModuleStatus == 2)
                            {
                                imHead = Properties.Resources.qi_ye_zhi_neng_ji_qi_ren;
                                bHaveRead1 = true;
                                if (YeWuQuanWeiDuList.ContainsKey(Commonly1[i].pubActId) && YeWuQuanWeiDuList[Commonly1[i].pubActId].ContainsKey("0"))
                                {
                                    bHaveRead1 = false;
                                }
                                ChatListSubItem subitem = new ChatListSubItem("企业智能机器人", imHead, "0", bHaveRead1, cid);
                                companyItem.SubItems.Add(subitem);
                                if (mcepi.Module != null)
                                {
                                    for (int j = 0; j < mcepi.Module.Count; j++)
                                    {
                                        string moduleid = mcepi.Module[j].id;
                                        string moduleText = mcepi.Module[j].text;
                                        if (moduleid == "0")
                                        {
                                            imHead = Properties.Resources.qi_ye_zhi_neng_ji_qi_ren;
                                        }
                                        else if (moduleid != "-1")
                                        {
                                            imHead = Properties.Resources.xiao_ji_qi_ren;
                                        }
                                        else
                                        {
                                            imHead = Properties.Resources.zheng_zai_huo_qu_ji_qi_ren_lie_biao;
                                        }
                                        bHaveRead1 = true;
                                        if (YeWuQuanWeiDuList.ContainsKey(Commonly1[i].pubActId) && YeWuQuanWeiDuList[Commonly1[i].pubActId].ContainsKey(moduleid))
                                        {
                                            bHaveRead1 = false;
                                        }
                                        subitem = new ChatListSubItem(moduleText, imHead, moduleid, bHaveRead1, cid);

                                        companyItem.SubItems.Add(subitem);
                                    }
                                }
                                chatListBox1.Items.Add(companyItem);
                            }
                        }
                        else
                        {
                            imHead = Properties.Resources.qi_ye_zhi_neng_ji_qi_ren;
                            ChatListSubItem subitem = new ChatListSubItem("企业智能机器人", imHead, "0", true, cid);
                            companyItem.SubItems.Add(subitem);
                            chatListBox1.Items.Add(companyItem);
                        }

                    }
                    chatListBox1.SetChatVScrollValueToValue(acstritemid, acstrsubid);
                }
                imageList1.Images.Clear();
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   InitCommonly:" + ex.Message);
            }
        }
        /// <summary>
        /// 初始化常用联系人
        /// </summary>
        void InitCommonlyFriend(List<XmlHelper.CommonlyFriend> CommonlyFriend2)
        {
            if (CommonlyFriend2 == null)
            {
                return;
            }
            try
            {

                List<XmlHelper.CommonlyFriend> CommonlyFriend1list = new List<XmlHelper.CommonlyFriend>();
                List<XmlHelper.CommonlyFriend> CommonlyFriendlist_Sort2 = new List<XmlHelper.CommonlyFriend>();//置顶列表
                imageList1.Images.Clear();
                //排序 按照msgid 时间进行排序       
                for (int i = 0; i < CommonlyFriend2.Count; i++)
                {
                    XmlHelper.CommonlyFriend temp = new XmlHelper.CommonlyFriend(CommonlyFriend2[i]);// just for safety
                    if (ListTop.ContainsKey(CommonlyFriend2[i].id))//先检测 置顶
                    {
                        CommonlyFriendlist_Sort2.Add(temp);
                    }
                    else
                    {
                        CommonlyFriend1list.Add(temp);
                    }
                }
                CommonlyFriendlist_Sort2 = CommonlyFriendlist_Sort2.OrderByDescending(item => item.ChatTopTime).ToList();
                CommonlyFriend1list = CommonlyFriend1list.OrderByDescending(item => item.Msgid).ToList();
                List<XmlHelper.CommonlyFriend> CommonlyFriend1 = new List<XmlHelper.CommonlyFriend>();
                for (int i = 0; i < CommonlyFriendlist_Sort2.Count; i++)
                {
                    XmlHelper.CommonlyFriend temp = new XmlHelper.CommonlyFriend(CommonlyFriendlist_Sort2[i]);
                    CommonlyFriend1.Add(temp);
                }
                for (int i = 0; i < CommonlyFriend1list.Count; i++)
                {
                    XmlHelper.CommonlyFriend temp = new XmlHelper.CommonlyFriend(CommonlyFriend1list[i]);
                    CommonlyFriend1.Add(temp);
                }

                if (InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {

                        chatListBox1.ImageNotDisturb = Properties.Resources.xiao_xi_mian_da_rao_biao_zu;//消息免打扰标志
                        chatListBox1.ImageSpecial = Properties.Resources.te_bie_guan_zhu_biao_zu;//特别关注标志
                        chatListBox1.ImageDepartment = Properties.Resources.bu_men_biao_zu;//部门标志
                        chatListBox1.Items.Clear();
                        for (int i = 0; i < CommonlyFriend1.Count; i++)
                        {

                            string msgid = CommonlyFriend1[i].Msgid;
                            if (string.IsNullOrEmpty(msgid))
                            {
                                msgid = "";
                            }
                            else
                            {
                                DateTime msgTime = Convert.ToDateTime(msgid);
                                DateTime now = DateTime.Now;
                                if ((DateTime.Now.Subtract(Convert.ToDateTime(msgid)).Days) < 1 && now.Day == Convert.ToDateTime(msgid).Day)
                                {
                                    msgid = msgTime.ToString("HH:mm");
                                }
                                else
                                {
                                    msgid = msgTime.ToString("yy/M/d");
                                }

                            }

                            bool bHaveRead1 = true;

                            string itemid1 = CommonlyFriend1[i].id;

                            if (FriendWeiDuList.ContainsKey(itemid1))
                            {

                                bHaveRead1 = false;


                            }

                            if (!string.IsNullOrEmpty(CommonlyFriend1[i].chatcontent))
                            {
                                CommonlyFriend1[i].chatcontent = CommonlyFriend1[i].chatcontent.Replace("\n", "");//去掉换行
                            }
                            bool bIsDownLoadCompleted = false;
                            Image imAvatar = Properties.Resources.yong_hu_tou_xiang_xiao;
                            if (CommonlyFriend1[i].IsQun)
                            {
                                imAvatar = Properties.Resources.qun_mo_ren_38X38;
                            }
                            Image imAvatar1 = Func.GetUserImage(CommonlyFriend1[i].id, imAvatar, ref bIsDownLoadCompleted);
                            if (bIsDownLoadCompleted)
                            {
                                if (imageList1.Images.ContainsKey(CommonlyFriend1[i].id))
                                {

                                    imageList1.Images.RemoveByKey(CommonlyFriend1[i].id);
                                }
                                imageList1.Images.Add(CommonlyFriend1[i].id, imAvatar1);
                                imAvatar1 = imageList1.Images[CommonlyFriend1[i].id];
                            }
                            ChatListItem friendItem = new ChatListItem(CommonlyFriend1[i].name, CommonlyFriend1[i].chatcontent, msgid, imAvatar1, (ListItemState)HTRIGHT, CommonlyFriend1[i].id, bHaveRead1, CommonlyFriend1[i].IsSpecial, CommonlyFriend1[i].NotDisturb, CommonlyFriend1[i].IsDepartment, bIsDownLoadCompleted);

                            friendItem.ChatTopTime = CommonlyFriend1[i].ChatTopTime;
                            if (!string.IsNullOrEmpty(CommonlyFriend1[i].AtItem))
                            {
                                friendItem.IsAtItem = true;
                            }
                            chatListBox1.Items.Add(friendItem);

                        }
                        chatListBox1.SetChatVScrollValueToValue("", "");

                    }));
                }
                else
                {

                    chatListBox1.Items.Clear();
                    chatListBox1.ImageNotDisturb = Properties.Resources.xiao_xi_mian_da_rao_biao_zu;//消息免打扰标志
                    chatListBox1.ImageSpecial = Properties.Resources.te_bie_guan_zhu_biao_zu;//特别关注标志
                    chatListBox1.ImageDepartment = Properties.Resources.bu_men_biao_zu;//部门标志
                    for (int i = 0; i < CommonlyFriend1.Count; i++)
                    {

                        string msgid = CommonlyFriend1[i].Msgid;
                        if (string.IsNullOrEmpty(msgid))
                        {
                            msgid = "";
                        }
                        else
                        {
                            DateTime msgTime = Convert.ToDateTime(msgid);
                            DateTime now = DateTime.Now;
                            if ((DateTime.Now.Subtract(Convert.ToDateTime(msgid)).Days) < 1 && now.Day == Convert.ToDateTime(msgid).Day)
                            {
                                msgid = msgTime.ToString("HH:mm");
                            }
                            else
                            {
                                msgid = msgTime.ToString("yy/M/d");
                            }

                        }

                        bool bHaveRead1 = true;
                        string itemid1 = CommonlyFriend1[i].id;

                        if (FriendWeiDuList.ContainsKey(itemid1))
                        {

                            bHaveRead1 = false;

                        }
                        if (!string.IsNullOrEmpty(CommonlyFriend1[i].chatcontent))
                        {
                            CommonlyFriend1[i].chatcontent = CommonlyFriend1[i].chatcontent.Replace("\n", "");//去掉换行
                        }
                        Image imAvatar = Properties.Resources.yong_hu_tou_xiang_xiao;
                        if (CommonlyFriend1[i].IsQun)
                        {
                            imAvatar = Properties.Resources.qun_mo_ren_38X38;
                        }
                        bool bIsDownLoadCompleted = false;
                        Image imAvatar1 = Func.GetUserImage(CommonlyFriend1[i].id, imAvatar, ref bIsDownLoadCompleted);
                        if (bIsDownLoadCompleted)
                        {
                            if (imageList1.Images.ContainsKey(CommonlyFriend1[i].id))
                            {

                                imageList1.Images.RemoveByKey(CommonlyFriend1[i].id);
                            }
                            imageList1.Images.Add(CommonlyFriend1[i].id, imAvatar1);
                            imAvatar1 = imageList1.Images[CommonlyFriend1[i].id];
                        }
                        ChatListItem friendItem = new ChatListItem(CommonlyFriend1[i].name, CommonlyFriend1[i].chatcontent, msgid, imAvatar1, (ListItemState)HTRIGHT, CommonlyFriend1[i].id, bHaveRead1, CommonlyFriend1[i].IsSpecial, CommonlyFriend1[i].NotDisturb, CommonlyFriend1[i].IsDepartment, bIsDownLoadCompleted);

                        friendItem.ChatTopTime = CommonlyFriend1[i].ChatTopTime;
                        if (!string.IsNullOrEmpty(CommonlyFriend1[i].AtItem))
                        {
                            friendItem.IsAtItem = true;
                        }
                        chatListBox1.Items.Add(friendItem);
                    }
                    chatListBox1.SetChatVScrollValueToValue("", "");
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   InitCommonlyFriend:" + ex.Message);
            }

        }
        /// <summary>
        /// 云端搜索初始化界面
        /// </summary>
        void InitCloudSearch()
        {

            string acstrItemid = chatListBox1.GetSelectedItem();


            chatListBox1.Items.Clear();
            chatListBox1.Init();


            ChatListItem listItem = new ChatListItem("常用服务", ListItemState.Title);//标题
            chatListBox1.Items.Add(listItem);

            string[] serviceNames = { "猜你喜欢", "附近云企业" };
            for (int i = 0; i < 2; i++)
            {

                Image icon = null;
                switch (i)
                {
                    case 0:
                        icon = Properties.Resources.cai_ni_xi_huan;
                        break;
                    case 1:
                        icon = Properties.Resources.fu_jin_yun_qi_ye;
                        break;
                }

                listItem = new ChatListItem(serviceNames[i], "", icon, ListItemState.ChatList, i.ToString(), false);

                listItem.ParentID = "0";
                chatListBox1.Items.Add(listItem);
            }
            if (CommonMenuMenu != null && CommonMenuMenu.Count != 0)
            {
                for (int i = 0; i < CommonMenuMenu.Count; i++)
                {

                    bool bIsDownLoadCompleted = false;
                    Image imAvatar = Func.GetUserImage(CommonMenuMenu[i].id, Properties.Resources.yun_qi_ye_ku_jia_zai_icon_hui_di_ban, ref bIsDownLoadCompleted);
                    if (bIsDownLoadCompleted)
                    {
                        lock(LockImageList)
                        {
                            if (imageList1.Images.ContainsKey(CommonMenuMenu[i].id))
                            {

                                imageList1.Images.RemoveByKey(CommonMenuMenu[i].id);
                            }
                            imageList1.Images.Add(CommonMenuMenu[i].id, imAvatar);
                            imAvatar = imageList1.Images[CommonMenuMenu[i].id];
                        }

                    }
                    listItem = new ChatListItem(CommonMenuMenu[i].name, "", imAvatar, ListItemState.ChatList, CommonMenuMenu[i].id, bIsDownLoadCompleted);

                    listItem.ParentID = "0";
                    chatListBox1.Items.Add(listItem);

                }
            }
            listItem = new ChatListItem("为您推荐", ListItemState.Title);//标题
            chatListBox1.Items.Add(listItem);

            lock(LockImageList)
            {
                imageList1.Images.Clear();
            }
            
         

            for (int i = 0; i < FirstMenuInCloud.Count; i++)
            {

                bool bIsDownLoadCompleted = false;
                Image imAvatar = Func.GetUserImage(FirstMenuInCloud[i].id, Properties.Resources.yun_qi_ye_ku_jia_zai_icon_hui_di_ban, ref bIsDownLoadCompleted);
                if (bIsDownLoadCompleted)
                {
                    lock(LockImageList)
                    {
                        if (imageList1.Images.ContainsKey(FirstMenuInCloud[i].id))
                        {

                            imageList1.Images.RemoveByKey(FirstMenuInCloud[i].id);
                        }
                        imageList1.Images.Add(FirstMenuInCloud[i].id, imAvatar);
                        imAvatar = imageList1.Images[FirstMenuInCloud[i].id];

                    }
                    
                }
                listItem = new ChatListItem(FirstMenuInCloud[i].name, "", imAvatar, ListItemState.ChatList, FirstMenuInCloud[i].id, bIsDownLoadCompleted);

                listItem.ParentID = "1";
                chatListBox1.Items.Add(listItem);

            }

            lock(LockImageList)
            {
                imageList1.Images.Clear();
            }


            listItem = new ChatListItem("综合搜索", ListItemState.Title);//标题
            chatListBox1.Items.Add(listItem);

            string[] searchNames = { "按产品", "按行业", "按地区", "高级搜索" };
            for (int i = 0; i < 4; i++)
            {

                Image icon = null;
                switch (i)
                {
                    case 0:
                        icon = Properties.Resources.an_chan_ping_sou_suo;
                        break;
                    case 1:
                        icon = Properties.Resources.an_hang_ye_sou_suo;
                        break;
                    case 2:
                        icon = Properties.Resources.an_di_qu_sou_suo;
                        break;
                    case 3:
                        icon = Properties.Resources.gao_ji_sou_suo;
                        break;
                }

                listItem = new ChatListItem(searchNames[i], "", icon, ListItemState.ChatList, i.ToString(), false);

                listItem.ParentID = "2";
                chatListBox1.Items.Add(listItem);
            }
            if (!string.IsNullOrEmpty(acstrItemid))
            {
                chatListBox1.SetSelectedItem(acstrItemid);//初始化完毕后，resume此时选择
            }

        }
        /// <summary>
        /// 重新显示通讯录
        /// </summary>
        /// <param name="selectedid"></param>
        void InitTongXunLu(string selectedid)
        {
            if (InvokeRequired)
            {

                this.Invoke(new EventHandler(delegate
                {
                    chatListBox1.Items.Clear();
                    ChatListItem listItem = new ChatListItem(Func.Mylistitem.pubActName, Properties.Resources.qi_ye_tong_xun_lu, (ListItemState)HTTOP, Func.Mylistitem.pubActId, "", false);//客户端
                    chatListBox1.Items.Add(listItem);
                    Image icon = Properties.Resources.dian_zi_ren_hao_you;//电子人ICON
                    listItem = new ChatListItem("电子人好友", icon, (ListItemState)HTTOP, "0", "", false);
                    chatListBox1.Items.Add(listItem);
                    icon = Properties.Resources.qun_liao;
                    listItem = new ChatListItem("群聊", icon, (ListItemState)HTTOP, "1", "", false);
                    chatListBox1.Items.Add(listItem);
                    icon = Properties.Resources.te_bie_guan_zhu;
                    listItem = new ChatListItem("特别关注", icon, (ListItemState)HTTOP, "2", "", false);
                    chatListBox1.Items.Add(listItem);
                    icon = Properties.Resources.xin_de_hao_you;

                    listItem = new ChatListItem("新的好友", icon, (ListItemState)HTTOP, "3", "", false);//状态
                    bool bHaveRead1 = true;
                    if (NewFriendWeiDu != null && NewFriendWeiDu.Count > 0)//状态
                    {
                        bHaveRead1 = false;//状态
                    }
                    listItem.HaveRead = bHaveRead1;//状态
                    chatListBox1.Items.Add(listItem);

                    if (!string.IsNullOrEmpty(selectedid))
                    {
                        chatListBox1.SetFriendSelected(selectedid);//初始化完毕后，resume此时选择
                    }

                }));
            }
            else
            {
                chatListBox1.Items.Clear();
                ChatListItem listItem = new ChatListItem(Func.Mylistitem.pubActName, Properties.Resources.qi_ye_tong_xun_lu, (ListItemState)HTTOP, Func.Mylistitem.pubActId, "", false);//客户端
                chatListBox1.Items.Add(listItem);
                Image icon = Properties.Resources.dian_zi_ren_hao_you;//电子人ICON
                listItem = new ChatListItem("电子人好友", icon, (ListItemState)HTTOP, "0", "", false);
                chatListBox1.Items.Add(listItem);
                icon = Properties.Resources.qun_liao;
                listItem = new ChatListItem("群聊", icon, (ListItemState)HTTOP, "1", "", false);
                chatListBox1.Items.Add(listItem);
                icon = Properties.Resources.te_bie_guan_zhu;
                listItem = new ChatListItem("特别关注", icon, (ListItemState)HTTOP, "2", "", false);
                chatListBox1.Items.Add(listItem);

                icon = Properties.Resources.xin_de_hao_you;
                listItem = new ChatListItem("新的好友", icon, (ListItemState)HTTOP, "3", "", false);//状态
                bool bHaveRead1 = true;
                if (NewFriendWeiDu != null && NewFriendWeiDu.Count > 0)//状态
                {
                    bHaveRead1 = false;//状态
                }
                listItem.HaveRead = bHaveRead1;//状态
                chatListBox1.Items.Add(listItem);

                if (!string.IsNullOrEmpty(selectedid))
                {
                    chatListBox1.SetFriendSelected(selectedid);//初始化完毕后，resume此时选择
                }

            }
        }
    }
}
