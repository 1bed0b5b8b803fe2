/*
 * Loads a group's member list and chat settings from the server, saves the members locally,
 * refreshes the group avatar and opens the group detail side panel. It also pushes a newly
 * available image or voice clip into every open view of a chat message. QueryGroupInfo makes two
 * POST calls in order, each sending memId and token. It returns 0 on an empty reply and -1 when
 * the reply contains ErrorInfo. It returns 1 only after the second reply is parsed and the panel
 * is opened.
 */
using _ChatPanel;
using AForge.Controls;
using Aliyun.OSS;
using solnotra.RightPanel;
using solnotra.Tool;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Newtonsoft.Json;
using OMCS.Passive;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using static solnotra.Func;
using Encoder = System.Drawing.Imaging.Encoder;
using File = System.IO.File;
using JsonConvert = Newtonsoft.Json.JsonConvert;
using JsonSerializer = Newtonsoft.Json.JsonSerializer;
using System.Media;

namespace solnotra
{
    public partial class MainForm : CCWin.SkinMain
    {
        #region   网络功能

        //加载群成员信息
        private int QueryGroupInfo(string groupid, string m_GroupName)
        {
            string url;
            Dictionary<object, object> action;
            string strPostData;
            string strHtml;
            List<Func.MemberList> MemberDataList;
            Func.MemberList FirstCreateMember;		//群主

            // The group id and the current member id go into the URL path, and the same member id
            // and token also go in the JSON body.
            url = Func.Search + "/memberProxy/zb/api/friend/myGroupFriends";
            url = url + "/" + groupid + "/" + Func.PersonInfo.memId;
            action = new Dictionary<object, object>();
            action.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
            action.Add("token", Func.PersonInfo.token);
            strPostData = JsonConvert.SerializeObject(action);
            strHtml = http.HttpPost(url, strPostData);

            // An empty reply stops here with 0, before anything is saved or changed on screen.
            if (string.IsNullOrEmpty(strHtml))
            {
                return 0;
            }

            if (strHtml.Contains(ErrorInfo))
            {
                return -1;
            }

            MemberDataList = Func.InitGroupMember(strHtml);
            // The owner is the first member whose isCreateMem is "1". Their shown name is note if
            // set, else gnote, else name: name "A", note "", gnote "B" gives "B".
            FirstCreateMember = MemberDataList.FirstOrDefault(item => item.isCreateMem == "1");

            string createMemId = "";
            string createName = "";
            if (FirstCreateMember != null)
            {
                createMemId = FirstCreateMember.memId;
                createName = FirstCreateMember.name;
                if (!string.IsNullOrEmpty(FirstCreateMember.note))
                {
                    createName = FirstCreateMember.note;
                }
                else if (!string.IsNullOrEmpty(FirstCreateMember.gnote))
                {
                    createName = FirstCreateMember.gnote;
                }
            }

            string me_gnote = "";			//当前用户在本群昵称
            // Only the current user's group card (gnote) is kept; it is empty if the user is not
            // in the list.
            Func.MemberList my = MemberDataList.FirstOrDefault(item => item.memId == Func.PersonInfo.memId);
            if (my != null)
            {
                me_gnote = my.gnote;
            }

            string memberid = "";		//群成员ID，逗号分隔
            string membername = "";		//群成员名称（好友显示的仅仅是好友名称）
            string membernote = "";		//群成员备注
            string membergnote = "";	//群成员群名片
            // Builds four comma-joined strings in the same member order, so segment k of each
            // belongs to the same member. For ids 11 and 12 the id string is "11,12".
            for (int i = 0; i < MemberDataList.Count; i++)
            {
                if (i == 0)
                {
                    memberid = MemberDataList[i].memId;
                    membername = MemberDataList[i].name;
                    membernote = MemberDataList[i].note;
                    membergnote = MemberDataList[i].gnote;
                }
                else
                {
                    memberid = memberid + "," + MemberDataList[i].memId;
                    membername = membername + "," + MemberDataList[i].name;
                    membernote = membernote + "," + MemberDataList[i].note;
                    membergnote = membergnote + "," + MemberDataList[i].gnote;
                }
            }
            //保存群的群成员
            XmlHelper4.UpdateGroupDeatilInfo(Func.GroupAndCompanyMemberInfo, Func.database, groupid, memberid, membername, membernote, membergnote);

            bool IsNetuser = false;
            Image groupImage = null;
            // GetUserImage sets IsNetuser through ref. Only then is the cached entry keyed by
            // groupid replaced: the old key is removed first so the list keeps one image per
            // group. groupImage is then reread from the list.
            groupImage = Func.GetUserImage(groupid, Properties.Resources.qun_mo_ren_38X38, ref IsNetuser);
            if (IsNetuser)
            {
                if (imageList1.Images.ContainsKey(groupid))
                {
                    imageList1.Images.RemoveByKey(groupid);
                }
                imageList1.Images.Add(groupid, groupImage);
                //保存新的头像
                groupImage = imageList1.Images[groupid];
            }

            //查询是否保存会话
            url = Func.Search + "/memberProxy/zb/api/friend/getGroupConfig";
            // This second request asks for the group's settings. It runs only after the member
            // data above has been saved.
            action = new Dictionary<object, object>();
            action.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
            action.Add("token", Func.PersonInfo.token);
            action.Add("groupId", groupid);
            strPostData = JsonConvert.SerializeObject(action);
            strHtml = http.HttpPost(url, strPostData);

            // Returning here leaves the member XML already updated and the avatar cache already
            // replaced.
            if (string.IsNullOrEmpty(strHtml))
            {
                return 0;
            }

            if (strHtml.Contains(ErrorInfo))
            {
                return -1;
            }

            List<Func.GroupChatSet> GroupChatSetData = Func.InitGroupChatSet(strHtml);

            Func.GroupCardInfo mGroupCardInfo = new Func.GroupCardInfo(groupid, createMemId, createName, memberid,
                membername, m_GroupName, me_gnote, false, false, groupImage, membernote, membergnote);

            About.ClickMoreItemEventArgs e = new About.ClickMoreItemEventArgs(About.ClickMoreType.OpenGroupInfoCard, mGroupCardInfo);
          
            // Only the first settings entry is used. An empty list falls back to a default
            // GroupChatSet so that gname can still be read below.
            if (GroupChatSetData.Count > 0)
            {
                e.GroupChatSetPara = GroupChatSetData[0];
            }
            else
            {
                e.GroupChatSetPara = new Func.GroupChatSet();
            }
            

          
            string groupGname = e.GroupChatSetPara.gname;

            // If the group is in the recent contacts and its stored name differs from the server's
            // gname, the entry is renamed in place. The rename is done while holding
            // LockCommonlyFriend.
            XmlHelper.CommonlyFriend commonlyItem = CommonlyFriend.Where(item1 => item1.id == groupid).FirstOrDefault();
            lock (LockCommonlyFriend)
            {
                if (commonlyItem != null && commonlyItem.name != groupGname)
                {
                    int i = CommonlyFriend.IndexOf(commonlyItem);
                    CommonlyFriend[i].name = groupGname;
                }
            }

            // The panel receives the GroupCardInfo built above (via e.GroupInfo) and the chosen
            // settings.
            OpenRightSlide("GroupDetailRight", e.GroupInfo, "", "", "", e.GroupChatSetPara);

            return 1;
        }

        #endregion

        #region   图片语音更新操作
        //更新聊天面板、消息提示框和聊天记录窗口中对应消息的图片或语音
        private void UpdateFriendChatConetntImageOrVoice(RightPanel.FriendChat.NewMessageType type, string memid, string msgid,
Image img, int voicetime, string fullfilepath)
        {
            // The chat panel gets the original image. The notice box and the history window each
            // get their own clone, so each view holds a separate Image object. Any exception is
            // swallowed; it is logged with the time only when LogErrorWrite is on.
            try
            {
                ((RightPanel.FriendChat)RightPanelForm[PanelName.FriendChat]).UpdateConetntImageOrVoice(type, memid, msgid, img, voicetime, fullfilepath);//按msgid在聊天记录中查找并替换更新

                if (leftnotice != null)
                {
                    Image image = null;
                    if (img != null)
                        image = (Image)img.Clone();

                    leftnotice.UpdateConetntImageOrVoice(type, msgid, image, voicetime, fullfilepath);
                }

                if (this.history != null)
                {
                    Image image = null;
                    if (img != null)
                        image = (Image)img.Clone();

                    history.UpdateConetntImageOrVoice(type, msgid, image, voicetime, fullfilepath);
                }


            }
            catch (Exception e)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateFriendChatConetntImageOrVoice:"
                        + e.Message);
                }
            }
        }
        #endregion
    }
}
