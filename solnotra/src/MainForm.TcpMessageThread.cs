using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Media;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using solnotra.Tool;

namespace solnotra
{
    public partial class MainForm : CCWin.SkinMain
    {
        /// <summary>
        /// 异步获取信息线程
        /// </summary>
        private void ThreadTcpMessage()
        {
            while (true)
            {
                try
                {
                    if (TcpTask == null || TcpTask.Count == 0)
                    {
                        System.Threading.Thread.Sleep(500);
                        continue;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(100);
                        string postData;
                        string res;
                        var task = TcpTask.Dequeue();
                        if (task.SearchType11 == QueryTcpParaType.GetAuthCode)
                        {

                            var webUrl = Func.Search + "/webPP/api/getAuthCode";
                            var json = new Dictionary<object, object>()
                                        {
                                            {"memId",Convert.ToInt32(Func.PersonInfo.memId)},
                                            {"ppId",task.finanlsendername},
                                            {"token",Func.PersonInfo.token}
                                        };
                            postData = JsonConvert.SerializeObject(json);
                            res = http.HttpPost(webUrl, postData);
                            if (!string.IsNullOrEmpty(res) && res.Contains("authCode"))
                            {
                                res = JObject.Parse(res)["params"].ToString();
                                string authCode = JObject.Parse(res)["authCode"].ToString();
                                string url = task.fileurl + "&authcode=" + authCode;
                                System.Diagnostics.Process.Start(task.sender,url);
                            }
                        }
                        else if (task.SearchType11 == QueryTcpParaType.QueryPersonInfo)
                        {
                            var webUrl = Func.Search + "/memberProxy/zb/api/friend/getMemberByKey";
                            var json = new Dictionary<object, object>()
                                        {
                                            {"memId",Convert.ToInt32(Func.PersonInfo.memId)},
                                            {"key",task.sender},
                                            {"token",Func.PersonInfo.token}
                                        };
                            postData = JsonConvert.SerializeObject(json);
                            res = http.HttpPost(webUrl, postData);
                            if (!string.IsNullOrEmpty(res))
                            {
                                if (res.Contains(ErrorInfo))
                                {
                                    FormBackToLogin();
                                }
                                else
                                {
                                    var meminfo = new DataType.MemberInfo(res);
                                    Image img = Properties.Resources.yong_hu_tou_xiang_xiao;

                                    //更新数据
                                    XmlHelper4.UpdateNoteName(Func.GroupAndPersonInfoTabelName, Func.database, meminfo.memId, meminfo.note);
                                    if (!string.IsNullOrEmpty(meminfo.avatar))
                                    {
                                        img = Func.UriConverToImage(meminfo.avatar);
                                        if (img == null)
                                        {
                                            img = Properties.Resources.yong_hu_tou_xiang_xiao;
                                        }
                                        else
                                        {
                                            try
                                            {
                                                string filename = meminfo.memId + ".jpg";
                                                var fullpath = System.IO.Path.Combine(Func.imagetemppath, filename);
                                                try
                                                {
                                                    if (File.Exists(fullpath))
                                                        File.Delete(fullpath);
                                                    img.Save(fullpath);
                                                }
                                                catch
                                                {

                                                }

                                            }
                                            catch
                                            {

                                            }
                                        }
                                    }
                                            XmlHelper.CommonlyFriend commonlyfriend = null;
                                            commonlyfriend = CommonlyFriend.Where(item => item.id == task.sender).FirstOrDefault();
                                            if (commonlyfriend != null)
                                            {
                                                int index = CommonlyFriend.IndexOf(commonlyfriend);
                                                CommonlyFriend[index].name = meminfo.name;
                                                if(string.IsNullOrEmpty(meminfo.note))
                                                {
                                                    CommonlyFriend[index].name = meminfo.name;
                                                }
                                                else
                                                {
                                                    CommonlyFriend[index].name = meminfo.note;
                                                }
                                            }

                                            Func.NewFriendInfo newfriendinfo = null;
                                            newfriendinfo = NewFriendInfo.Where(item => item.memid == task.sender).FirstOrDefault();
                                            if (newfriendinfo != null)
                                            {
                                                int index = NewFriendInfo.IndexOf(newfriendinfo);
                                                NewFriendInfo[index].Name = meminfo.name;
                                            }
                                            var finalsendername = meminfo.name;
                                            if(!string.IsNullOrEmpty(meminfo.note))
                                            {
                                                finalsendername = meminfo.note;
                                            }
                                            bool wudi = false;
                                            var head_img = Func.GetUserImage(task.sender, Properties.Resources.yong_hu_tou_xiang_xiao, ref wudi);
                                            if (wudi)
                                            {
                                                lock (LockImageList)
                                                {
                                                    if (imageList1.Images.ContainsKey(task.sender))
                                                    {
                                                        imageList1.Images.RemoveByKey(task.sender);
                                                    }
                                                    imageList1.Images.Add(task.sender, head_img);
                                                    head_img = imageList1.Images[task.sender];
                                                }
                                            }
                                            UpdateUIAccordingPersonInfo(meminfo.memId, head_img, finalsendername, true);
                                }
                            }
                        }
                        else if (task.SearchType11 == QueryTcpParaType.QueryGroupInfo)
                        {
                            var webUrl = Func.Search + "/memberProxy/zb/api/img/GetImg";
                            var json = new Dictionary<object, object>()
                                {
                                    {"groupId",task.sender},
                                    {"token",Func.PersonInfo.token}
                                };
                            postData = JsonConvert.SerializeObject(json);
                            var img = Func.UriConverToImage(webUrl, postData);
                            if (img != null)
                            {
                                string filename = task.sender + ".jpg";
                                var fullpath = System.IO.Path.Combine(Func.imagetemppath, filename);
                                try
                                {
                                    if (File.Exists(fullpath))
                                        File.Delete(fullpath);
                                    img.Save(fullpath);
                                }
                                catch
                                {

                                }
                                XmlHelper.CommonlyFriend commonlyfriend = null;
                                commonlyfriend = CommonlyFriend.Where(item => item.id == task.sender).FirstOrDefault();
                                if (commonlyfriend != null)
                                {
                                    Dictionary<string, Image> dic = new Dictionary<string, Image>();


                                    if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxxiaoxi))
                                    {

                                        lock (LockImageList)
                                        {
                                            imageList1.Images.Clear();
                                            imageList1.Images.Add(task.sender, img);
                                            var temp = imageList1.Images[task.sender];
                                            dic.Add(task.sender, temp);
                                        }

                                        chatListBox1.UpdateHeadImage(dic);
                                    }
                                }
                            }
                        }
                        else if (task.SearchType11 == QueryTcpParaType.UpdateFriendImage || task.SearchType11 == QueryTcpParaType.UpdateGroupImageToken || task.SearchType11 == QueryTcpParaType.UpdateFriendImageToken)
                        {
                            Image img = null;
                            if (task.SearchType11 == QueryTcpParaType.UpdateFriendImage)
                            {
                                img = Func.UriConverToImage(task.fileurl);
                            }
                            else if (task.SearchType11 == QueryTcpParaType.UpdateGroupImageToken)
                            {
                                var webUrl = Func.Search + "/memberProxy/zb/api/img/GetImg";
                                var json = new Dictionary<object, object>()
                                    {
                                        {"memId",Convert.ToInt32(Func.PersonInfo.memId)},
                                        {"groupId",task.sender},
                                        {"token",Func.PersonInfo.token}
                                    };
                                postData = JsonConvert.SerializeObject(json);
                                img = Func.UriConverToImage(webUrl, postData);
                            }
                            else if (task.SearchType11 == QueryTcpParaType.UpdateFriendImageToken)
                            {
                                var webUrl = Func.Search + "/memberProxy/zb/api/friend/getMemberByKey";
                                var json = new Dictionary<object, object>()
                                    {
                                        {"memId",Convert.ToInt32(Func.PersonInfo.memId)},
                                        {"token",Func.PersonInfo.token},
                                        {"key",task.sender}
                                    };
                                postData = JsonConvert.SerializeObject(json);
                                res = http.HttpPost(webUrl, postData);
                                if (res.Contains(ErrorInfo))
                                {
                                    TcpTask.Clear();
                                    FormBackToLogin();
                                }
                                else if (!string.IsNullOrEmpty(res))
                                {
                                    var meminfo = new DataType.MemberInfo(res);
                                    task.finanlsendername = meminfo.name;
                                    if (!string.IsNullOrEmpty(meminfo.note))
                                    {
                                        task.finanlsendername = meminfo.note;
                                    }
                                    if (!string.IsNullOrEmpty(meminfo.avatar))
                                    {
                                        img = Func.UriConverToImage(meminfo.avatar);
                                    }

                                    XmlHelper.CommonlyFriend commonlyfriend = null;
                                    commonlyfriend = CommonlyFriend.Where(item => item.id == task.sender).FirstOrDefault();
                                    if (commonlyfriend != null)
                                    {
                                        int index = CommonlyFriend.IndexOf(commonlyfriend);
                                        if (index != -1)
                                        {
                                            CommonlyFriend[index].name = task.finanlsendername;
                                        }
                                    }
                                }

                            }

                            if (img != null)
                            {
                                try
                                {
                                    string filename = task.sender + ".jpg";
                                    filename = System.IO.Path.Combine(Func.imagetemppath, filename);
                                    if (File.Exists(filename))
                                        File.Delete(filename);
                                    img.Save(filename);
                                }
                                catch
                                {

                                }
                                lock (LockImageList)
                                {
                                    if (imageList1.Images.ContainsKey(task.sender))
                                    {
                                        imageList1.Images.RemoveByKey(task.sender);
                                    }
                                    imageList1.Images.Add(task.sender, img);
                                }
                                var image = imageList1.Images[task.sender];
                                UpdateUIAccordingPersonInfo(task.sender, image, task.finanlsendername, false);


                                if (task.SendNewMessageInfo != null && !string.IsNullOrEmpty(task.SendNewMessageInfo.msgId))
                                {
                                    if (leftnotice != null && !leftnotice.IsDisposed)
                                    {

                                        if (imageList2.Images.ContainsKey(task.sender))
                                        {
                                            imageList2.Images.RemoveByKey(task.sender);
                                        }
                                        imageList2.Images.Add(task.sender, img);
                                        var leftimage = imageList2.Images[task.sender];
                                        leftnotice.UpdateContentImage(task.SendNewMessageInfo.msgId, leftimage);
                                    }
                                }
                            }
                        }
                        else if (task.SearchType11 == QueryTcpParaType.SendMessage)
                        {
                            string contentfullpath = "";
                            if (task.SendNewMessageInfo.msgType == (int)Func.MessageType.机器人)
                            {
                                contentfullpath = System.IO.Path.Combine(Func.ChatRobotImagePath, task.contentfilename);
                            }
                            else
                            {
                                contentfullpath = System.IO.Path.Combine(Func.ChatPersonImagePath, task.contentfilename);
                            }
                            string ret = Func.DownALiYunImage(contentfullpath);
                            Image img = Properties.Resources.tu_pian_yi_shi_xiao;
                            if (ret == "OK")
                            {
                                try
                                {
                                    FileStream fs = new FileStream(contentfullpath, FileMode.Open, FileAccess.Read);
                                    int filelen = (int)fs.Length;
                                    byte[] buffer = new byte[filelen];
                                    fs.Read(buffer, 0, filelen);
                                    fs.Close();
                                    img = Image.FromStream(new MemoryStream(buffer));
                                }
                                catch
                                {
                                    img = Properties.Resources.tu_pian_yi_shi_xiao;
                                }
                            }

                            if (task.SendNewMessageInfo.msgType == (int)Func.MessageType.机器人)
                            {
                                UpdateRobotConetntImageOrVoice(task.addtype, task.SendNewMessageInfo.commonlyid, task.SendNewMessageInfo.msgId, img, 0);
                            }
                            else if (task.SendNewMessageInfo.msgType == (int)Func.MessageType.个人 || task.SendNewMessageInfo.msgType == (int)Func.MessageType.群组)
                            {
                                UpdateFriendChatConetntImageOrVoice(task.addtype, task.SendNewMessageInfo.commonlyid, task.SendNewMessageInfo.msgId, img, 0,contentfullpath);
                            }
                        }
                        else if (task.SearchType11 == QueryTcpParaType.DownVideoCover)
                        {
                            string fullpath = System.IO.Path.Combine(Func.ChatPersonImagePath, task.fileurl);
                            string ret = Func.DownALiYunImage(fullpath);
                            if (ret == "OK")
                            {
                                Image img = Func.ReadImageFile(fullpath);
                                UpdateFriendChatConetntImageOrVoice(task.addtype, task.SendNewMessageInfo.commonlyid, task.SendNewMessageInfo.msgId, img, 0, fullpath);
                            }
                        }
                        else if (task.SearchType11 == QueryTcpParaType.DownLocation)
                        {
                            string contentfullpath = "";
                            if (task.SendNewMessageInfo.msgType == (int)Func.MessageType.机器人)
                            {
                                contentfullpath = System.IO.Path.Combine(Func.ChatRobotImagePath, task.contentfilename);
                            }
                            else
                            {
                                contentfullpath = System.IO.Path.Combine(Func.ChatPersonImagePath, task.contentfilename);
                            }
                            string ret = Func.DownALiYunImage(contentfullpath);
                            Image img = Properties.Resources.tu_pian_yi_shi_xiao;
                            if (ret == "OK")
                            {
                                try
                                {
                                    FileStream fs = new FileStream(contentfullpath, FileMode.Open, FileAccess.Read);
                                    int filelen = (int)fs.Length;
                                    byte[] buffer = new byte[filelen];
                                    fs.Read(buffer, 0, filelen);
                                    fs.Close();
                                    img = Image.FromStream(new MemoryStream(buffer));
                                }
                                catch
                                {
                                    img = Properties.Resources.tu_pian_yi_shi_xiao;
                                }
                            }
                            if (task.SendNewMessageInfo.msgType == (int)Func.MessageType.机器人)
                            {
                                UpdateRobotConetntImageOrVoice(task.addtype, task.SendNewMessageInfo.commonlyid, task.SendNewMessageInfo.msgId, img, 0);
                            }
                            else if (task.SendNewMessageInfo.msgType == (int)Func.MessageType.个人 || task.SendNewMessageInfo.msgType == (int)Func.MessageType.群组)
                            {
                                UpdateFriendChatConetntImageOrVoice(task.addtype, task.SendNewMessageInfo.commonlyid, task.SendNewMessageInfo.msgId, img, 0,contentfullpath);
                            }
                        }
                        else if (task.SearchType11 == QueryTcpParaType.DownCardImage)
                        {
                            bool bsuccess = false;
                            Image img = Func.UriConverToImage(task.fileurl);
                            if (img == null)
                            {
                                img = Func.UriConverToImage(task.fileurl);
                                if (img != null)
                                {
                                    bsuccess = true;
                                }
                            }
                            else
                            {
                                bsuccess = true;
                            }
                            if (bsuccess)
                            {
                                string filename = System.IO.Path.Combine(Func.imagetemppath, task.contentfilename);
                                try
                                {
                                    if (File.Exists(filename))
                                        File.Delete(filename);
                                    img.Save(filename);
                                }
                                catch
                                {
                                    bsuccess = false;
                                }
                            }

                            if (bsuccess)
                            {
                                string name = System.IO.Path.GetFileNameWithoutExtension(task.contentfilename);
                                if (!string.IsNullOrEmpty(name))
                                {
                                    if (imageList2.Images.ContainsKey(name))
                                    {
                                        imageList2.Images.RemoveByKey(name);
                                    }
                                    imageList2.Images.Add(name, img);
                                    img = imageList2.Images[name];


                                    if (task.QueryType == (int)Func.QueryContentType.SendMessage || task.QueryType == (int)Func.QueryContentType.SendRobotMessage)
                                    {


                                    }
                                    else if (task.QueryType == (int)Func.QueryContentType.ReceiveMessage)
                                    {
                                        if (task.SendNewMessageInfo != null && (task.SendNewMessageInfo.msgType == (int)Func.MessageType.个人 || task.SendNewMessageInfo.msgType == (int)Func.MessageType.群组))
                                        {
                                            UpdateCardImage(task.SendNewMessageInfo.msgId, img, task.SendNewMessageInfo.commonlyid);
                                            if (leftnotice != null && !leftnotice.IsDisposed)
                                            {
                                                leftnotice.UpdateContentImage(task.SendNewMessageInfo.msgId, img);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (task.SearchType11 == QueryTcpParaType.DownVoiceFile)
                        {
                            string fullpath = System.IO.Path.Combine(Func.VoicePath, task.contentfilename);
                            string newfilename = task.contentfilename.Replace(".amr", ".wav");
                            string newfullpath = System.IO.Path.Combine(Func.VoicePath, newfilename);
                            if (task.QueryType == ((int)Func.QueryContentType.SendMessage))
                            {
                                fullpath = System.IO.Path.Combine(Func.VoicePath, task.contentfilename);
                                newfullpath = System.IO.Path.Combine(Func.VoicePath, newfilename);
                            }
                            else if (task.QueryType == (int)Func.QueryContentType.SendRobotMessage)
                            { }
                            else if (task.QueryType == (int)Func.QueryContentType.ReceiveMessage)
                            {
                                if (task.SendNewMessageInfo != null && task.SendNewMessageInfo.msgType == (int)Func.MessageType.机器人)
                                {
                                    fullpath = System.IO.Path.Combine(Func.VoicePath, task.contentfilename);
                                    newfullpath = System.IO.Path.Combine(Func.VoicePath, newfilename);
                                }
                            }
                            task.contentfilename = newfilename;

                            string ret = Func.DownALiYunImage(fullpath);
                            if (ret != "OK")
                            {
                                ret = Func.DownALiYunImage(fullpath);
                            }
                            if (ret != "OK")
                                continue;
                            ConvertAudioFormat(fullpath, newfullpath);
                            try
                            {
                                File.Delete(fullpath);
                            }
                            catch
                            {
                            }


                            if (task.QueryType == (int)Func.QueryContentType.SendMessage)
                            {

                            }
                            else if (task.QueryType == (int)Func.QueryContentType.SendRobotMessage)
                            {

                            }
                            else if (task.QueryType == (int)Func.QueryContentType.ReceiveMessage)
                            {
                                if (task.SendNewMessageInfo != null && task.SendNewMessageInfo.msgType != (int)Func.MessageType.机器人 && (task.SendNewMessageInfo.msgType == (int)Func.MessageType.个人 || task.SendNewMessageInfo.msgType == (int)Func.MessageType.群组))
                                {
                                    UpdateFriendChatConetntImageOrVoice(task.addtype, task.SendNewMessageInfo.commonlyid, task.SendNewMessageInfo.msgId, null, 0, newfullpath);
                                }
                            }
                        }
                        else if (task.SearchType11 == QueryTcpParaType.DownShareImage)
                        {
                            bool bsuccess = false;

                            Image img = Func.UriConverToImage(task.fileurl);
                            if (img == null)
                            {
                                img = Func.UriConverToImage(task.fileurl);
                                if (img != null)
                                {
                                    bsuccess = true;
                                }
                            }
                            else
                            {
                                bsuccess = true;
                            }
                            if (bsuccess)
                            {
                                string filename = System.IO.Path.Combine(Func.ChatPersonImagePath, task.contentfilename);
                                try
                                {
                                    if (File.Exists(filename))
                                        File.Delete(filename);
                                    img.Save(filename);
                                }
                                catch
                                {
                                    bsuccess = false;
                                }
                            }

                            if (bsuccess)
                            {
                                if (task.QueryType == (int)Func.QueryContentType.SendMessage)
                                {

                                }
                                else if (task.QueryType == (int)Func.QueryContentType.SendRobotMessage)
                                {

                                }
                                else if (task.QueryType == (int)Func.QueryContentType.ReceiveMessage)
                                {
                                    if (task.SendNewMessageInfo != null)
                                    {
                                        if (task.SendNewMessageInfo.msgType == (int)Func.MessageType.个人 || task.SendNewMessageInfo.msgType == (int)Func.MessageType.群组)
                                        {
                                            UpdateContentShareImage(task.SendNewMessageInfo.msgId, img, task.SendNewMessageInfo.commonlyid);
                                        }
                                        if (leftnotice != null && !leftnotice.IsDisposed)
                                        {
                                            leftnotice.UpdateContentImage(task.SendNewMessageInfo.msgId, img);
                                        }
                                    }
                                }
                            }


                        }
                        if (task.SearchType11 == QueryTcpParaType.DownRobotShareImage)
                        {
                            bool bsuccess = false;

                            Image img = Func.UriConverToImage(task.fileurl);
                            if (img == null)
                            {
                                img = Func.UriConverToImage(task.fileurl);
                                if (img != null)
                                {
                                    bsuccess = true;
                                }
                            }
                            else
                            {
                                bsuccess = true;
                            }
                            if (bsuccess)
                            {
                                string filename = System.IO.Path.Combine(Func.ChatRobotImagePath, task.contentfilename);
                                try
                                {
                                    if (File.Exists(filename))
                                        File.Delete(filename);
                                    img.Save(filename);
                                }
                                catch
                                {
                                    bsuccess = false;
                                }
                            }

                            if (task.QueryType == (int)Func.QueryContentType.SendMessage)
                            {

                            }
                            else if (task.QueryType == (int)Func.QueryContentType.SendRobotMessage)
                            {

                            }
                            else if (task.QueryType == (int)Func.QueryContentType.ReceiveMessage)
                            {
                                if (task.SendNewMessageInfo != null)
                                {
                                    if (task.SendNewMessageInfo.msgType == (int)Func.MessageType.机器人)
                                    {
                                        UpdateRobotContentShareImage(task.SendNewMessageInfo.commonlyid, task.SendNewMessageInfo.mokuaiid, task.SendNewMessageInfo.msgId, img);

                                        imageList2.Images.Clear();
                                        imageList2.Images.Add("0", img);
                                        img = imageList2.Images["0"];


                                        if (leftnotice != null && !leftnotice.IsDisposed)
                                        {
                                            leftnotice.UpdateContentImage(task.SendNewMessageInfo.msgId, img);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (Func.LogErrorWrite)
                    {
                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ThreadTcpMessage:" + ex.Message);
                    }
                }
            }
        }
    }
}
