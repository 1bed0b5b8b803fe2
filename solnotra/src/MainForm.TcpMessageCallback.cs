/*
 * Handles the replies to asynchronous TCP queries: it updates friend names and avatars in the chat
 * UI and caches avatar images on disk. CallBackTcpMessageUpdateUI is the completion callback for a
 * QueryTcpMessageHandler delegate. The QueryTcpPara passed as async state picks the branch through
 * SearchType11 and names the contact in sender. Branches share CommonlyFriend, NewFriendInfo,
 * imageList1 (guarded by LockImageList), imageList2 and leftnotice. Downloaded avatars and module
 * images are saved to Func.imagetemppath as "<id>.jpg", overwriting earlier copies.
 */
using AForge.Controls;
using CCWin;
using CL.IO;
using solnotra.DataType;
using static solnotra.Func;
using solnotra.Tool;
using mibeDex;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;
using ThoughtWorks.QRCode.Codec;
using static solnotra.XmlHelper;

namespace solnotra
{
    public partial class MainForm : CCWin.SkinMain
    {
        
        /// <summary>
        /// For each module with a non-empty image string, converts it with Func.UriConverToImage
        /// and stores the result on Headimage, even when that result is null. A non-null result is
        /// also written to disk. Entries are changed in place, and a null or empty list does
        /// nothing. An exception outside the per-file save stops the remaining entries and is
        /// logged only when Func.LogErrorWrite is set.
        /// </summary>
        private void UpdateModulePic(ref System.Collections.Generic.List<Func.ModuleResult> item)
        {
            try
            {
                if (item != null&&item.Count>0)
                {
                    for (int i = 0; i < item.Count; i++)
                    {
                        if (!string.IsNullOrEmpty(item[i].image))
                        {
                            // The file is keyed by module id, so id "42" gives
                            // imagetemppath\42.jpg, and a later download for the same module
                            // replaces it.
                            string filename = item[i].id + ".jpg";
                            string filelocalpath = System.IO.Path.Combine(Func.imagetemppath, filename);
                            if (!string.IsNullOrEmpty(item[i].image))
                            {
                                
                                Image image = Func.UriConverToImage(item[i].image);
                                item[i].Headimage = image;
                                    if (image != null)
                                    {
                                        try
                                        {
                                            // The old file is deleted before saving. Delete and
                                            // save errors are swallowed here, so one failing file
                                            // does not end the loop over the other modules.
                                            if (System.IO.File.Exists(filelocalpath))
                                            {
                                                System.IO.File.Delete(filelocalpath);
                                            }
                                            image.Save(filelocalpath);
                                        }
                                        catch
                                        {
                                        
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
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateModulePic:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// EndInvoke returns the reply string and rethrows any exception the query raised.
        /// AsyncState carries the QueryTcpPara supplied when the call was begun. Any exception in
        /// this method, including those from EndInvoke or JSON parsing, ends it silently through
        /// the outer catch.
        /// </summary>
        private void CallBackTcpMessageUpdateUI(System.IAsyncResult result)
        {
            try
            {
                string strTcpMessage = ((QueryTcpMessageHandler)((AsyncResult)result).AsyncDelegate).EndInvoke(result);
                QueryTcpPara tempQueryTcpPara= (QueryTcpPara)result.AsyncState;

                // GetAuthCode: the reply's "params" member is itself JSON and is parsed again to
                // read "authCode". The code is appended as "&authcode=", so fileurl "…?f=1" with
                // code "x" becomes "…?f=1&authcode=x". Process.Start then runs the program named
                // by sender with that URL as its argument string.
                if (tempQueryTcpPara.SearchType11 == QueryTcpParaType.GetAuthCode)
                {
                    if (!string.IsNullOrEmpty(strTcpMessage))
                    {
                        // The substring test only filters replies. If "params" or "authCode" is
                        // absent, the indexer yields null, the ToString call throws, and nothing
                        // is launched.
                        if (strTcpMessage.Contains("authCode"))
                        {
                            strTcpMessage = JObject.Parse(strTcpMessage)["params"].ToString();
                            string tempauthCode = JObject.Parse(strTcpMessage)["authCode"].ToString();

                            string tempfilecenterurl = tempQueryTcpPara.fileurl + "&authcode=" + tempauthCode;
                             System.Diagnostics.Process.Start(tempQueryTcpPara.sender, tempfilecenterurl);                            
                        }
                    }
                }
                else if (tempQueryTcpPara.SearchType11 == QueryTcpParaType.QueryPersonInfo)
                {
                    if (!string.IsNullOrEmpty(strTcpMessage))
                    {
                        // A reply containing the ErrorInfo text returns the user to the login form
                        // instead of being parsed.
                        if (strTcpMessage.Contains(ErrorInfo))
                        {
                            FormBackToLogin();
                        }
                        else
                        {
                            // The note for memId is written to the GroupAndPersonInfoTabelName
                            // table before any avatar handling, so it is stored even when no
                            // avatar is available.
                            MemberInfo temp = new DataType.MemberInfo(strTcpMessage);
                            Image tempimage = solnotra.Properties.Resources.yong_hu_tou_xiang_xiao;
                            solnotra.Tool.XmlHelper4.UpdateNoteName(Func.GroupAndPersonInfoTabelName, Func.database, temp.memId, temp.note);
                            // All later work runs only when an avatar URI is present and converts
                            // to a non-null image. That work covers the disk copy, the
                            // CommonlyFriend and NewFriendInfo names, the image list and the UI
                            // refresh. Otherwise only the note is stored.
                            if (!string.IsNullOrEmpty(temp.avatar))
                            {
                                tempimage = Func.UriConverToImage(temp.avatar);
                                if (tempimage == null)
                                {
                                    tempimage = solnotra.Properties.Resources.yong_hu_tou_xiang_xiao;
                                }
                                else
                                {
                                    try
                                    {
                                        // The image is saved as "<memId>.jpg" in imagetemppath,
                                        // replacing any earlier copy. Save errors are ignored.
                                        string filename = temp.memId + ".jpg";
                                        string filelocalpath = System.IO.Path.Combine(Func.imagetemppath, filename);

                                        try
                                        {
                                            if (System.IO.File.Exists(filelocalpath))
                                            {
                                                System.IO.File.Delete(filelocalpath);
                                            }
                                            tempimage.Save(filelocalpath);
                                        }
                                        catch
                                        {

                                        }
                                    }
                                    catch
                                    {

                                    }
                                    
                                    // The entry is found by the request's sender, not by the
                                    // parsed memId. Its display name becomes the note when one
                                    // exists and the name otherwise: name "A1" with note "N1"
                                    // gives "N1", and an empty note gives "A1".
                                    CommonlyFriend namefinddesti = CommonlyFriend.Where(item => item.id == tempQueryTcpPara.sender).FirstOrDefault();
                                    if (namefinddesti != null)
                                    {
                                        int temppos = CommonlyFriend.IndexOf(namefinddesti);
                                        CommonlyFriend[temppos].name= temp.name;
                                        if (string.IsNullOrEmpty(temp.note))
                                        {
                                            CommonlyFriend[temppos].name = temp.name;
                                        }
                                        else
                                        {
                                            CommonlyFriend[temppos].name = temp.note;
                                        }
                                    }
                                    // New-friend entries always get the raw name, never the note.
                                    Func.NewFriendInfo namefindnewfriend = NewFriendInfo.Where(item => item.memid == tempQueryTcpPara.sender).FirstOrDefault();
                                    if (namefindnewfriend != null)
                                    {
                                        int temppos = NewFriendInfo.IndexOf(namefindnewfriend);                                       
                                        NewFriendInfo[temppos].Name = temp.name;
                                    }
                                    
                                    
                                    // Uses the same note-over-name rule as above for the text
                                    // passed to the UI.
                                    string tempuername = temp.name;
                                    if (!string.IsNullOrEmpty(temp.note))
                                    {
                                        tempuername = temp.note;
                                    }

                                    bool isnew = false;
                                    // GetUserImage returns the yong_hu_tou_xiang_xiao resource
                                    // when it has no image for sender. The imageList1 entry is
                                    // replaced only when it sets isnew. The image is then read
                                    // back from the list, so the UI receives the list's version,
                                    // sized to its ImageSize.
                                    Image image = Func.GetUserImage(tempQueryTcpPara.sender, solnotra.Properties.Resources.yong_hu_tou_xiang_xiao, ref isnew);
                                    if (isnew)
                                    {
                                        // The existing key is removed before adding so the list
                                        // keeps a single entry per sender. LockImageList
                                        // serializes this with the other branches that change
                                        // imageList1.
                                        lock (LockImageList)
                                        {
                                            if (imageList1.Images.ContainsKey(tempQueryTcpPara.sender))
                                            {
                                                imageList1.Images.RemoveByKey(tempQueryTcpPara.sender);
                                            }
                                            imageList1.Images.Add(tempQueryTcpPara.sender, image);
                                            image=imageList1.Images[tempQueryTcpPara.sender];
                                        }
                                    }
                                    
                                    // The final argument is true here, while the image-update
                                    // branch passes false.
                                    UpdateUIAccordingPersonInfo(temp.memId, image, tempuername,true);
                                }
                            }
                        }

                    }
                }
                else if (tempQueryTcpPara.SearchType11 == QueryTcpParaType.QueryGroupInfo)
                {
                        // QueryGroupInfo: the reply content is not parsed; it only has to be
                        // non-empty. The head image is refreshed only when sender is in
                        // CommonlyFriend and SelectedIndex equals the position of pictureBoxxiaoxi
                        // in panelleft.Controls.
                        if (!string.IsNullOrEmpty(strTcpMessage))
                        {
                        bool isnew = false;
                        Image image= Func.GetUserImage(tempQueryTcpPara.sender, solnotra.Properties.Resources.yong_hu_tou_xiang_xiao, ref isnew);
                        CommonlyFriend cf = CommonlyFriend.Where(item => item.id == tempQueryTcpPara.sender).FirstOrDefault();
                        if (cf != null&& SelectedIndex==panelleft.Controls.IndexOf(pictureBoxxiaoxi))
                            {
                                    Dictionary<string, Image> tempdic = new Dictionary<string, Image>();
                                    lock (LockImageList)
                                    {
                                        // Every image in imageList1 is cleared, not just this
                                        // sender's, before the one image is added. The
                                        // single-entry dictionary then goes to
                                        // chatListBox1.UpdateHeadImage.
                                        imageList1.Images.Clear();
                                        imageList1.Images.Add(tempQueryTcpPara.sender, image);
                                        Image imagebak = imageList1.Images[tempQueryTcpPara.sender];
                                        tempdic.Add(tempQueryTcpPara.sender, imagebak);
                                    }
                                   
                                chatListBox1.UpdateHeadImage(tempdic);
                            }
                        }
                    

                }
                
                else if (tempQueryTcpPara.SearchType11 == QueryTcpParaType.UpdateFriendImage
                    ||tempQueryTcpPara.SearchType11==QueryTcpParaType.UpdateGroupImageToken
                    ||tempQueryTcpPara.SearchType11==QueryTcpParaType.UpdateFriendImageToken)
                {
                    // Three image-update types share this branch. A reply containing ErrorInfo
                    // triggers FormBackToLogin, and an empty reply ends the callback.
                    if (strTcpMessage.Contains(ErrorInfo))
                    {
                        FormBackToLogin();
                    }
                    else if (string.IsNullOrEmpty(strTcpMessage))
                    {
                        return;
                    }

                    System.Drawing.Image bitmap = null;
                    bool isnew = false;
                    // Group-token updates fall back to the qun_mo_ren_38X38 resource, and both
                    // friend types fall back to yong_hu_tou_xiang_xiao.
                    if (tempQueryTcpPara.SearchType11==QueryTcpParaType.UpdateFriendImage)
                    {
                        bitmap= Func.GetUserImage(tempQueryTcpPara.sender, solnotra.Properties.Resources.yong_hu_tou_xiang_xiao, ref isnew);
                    }else if (tempQueryTcpPara.SearchType11 == QueryTcpParaType.UpdateGroupImageToken)
                    {
                        bitmap = Func.GetUserImage(tempQueryTcpPara.sender, solnotra.Properties.Resources.qun_mo_ren_38X38, ref isnew);
                    }else if (tempQueryTcpPara.SearchType11 == QueryTcpParaType.UpdateFriendImageToken)
                    {
                        bitmap = Func.GetUserImage(tempQueryTcpPara.sender, solnotra.Properties.Resources.yong_hu_tou_xiang_xiao, ref isnew);
                        // Only UpdateFriendImageToken parses the reply. Its display name, the note
                        // if set and the name otherwise, is written into finanlsendername on the
                        // shared QueryTcpPara and into the matching CommonlyFriend entry. The
                        // other types use finanlsendername as the caller set it.
                        MemberInfo tempmemberinfo = new DataType.MemberInfo(strTcpMessage);
                        tempQueryTcpPara.finanlsendername = tempmemberinfo.name;
                        if (!string.IsNullOrEmpty(tempmemberinfo.note))
                        {
                            tempQueryTcpPara.finanlsendername = tempmemberinfo.note;
                        }
                        CommonlyFriend namefinddesti = CommonlyFriend.Where(item => item.id == tempQueryTcpPara.sender).FirstOrDefault();
                        if (namefinddesti != null)
                        {
                            int temppos = CommonlyFriend.IndexOf(namefinddesti);
                            if (temppos != -1)
                            {
                                CommonlyFriend[temppos].name = tempQueryTcpPara.finanlsendername;
                            }
                        }
                    }
                    // The sender's imageList1 entry is replaced, using the same remove-then-add
                    // step, and the UI is refreshed with the list's copy and finanlsendername.
                    if (bitmap != null)
                    {
                        lock (LockImageList)
                        {
                            if (imageList1.Images.ContainsKey(tempQueryTcpPara.sender))
                            {
                                imageList1.Images.RemoveByKey(tempQueryTcpPara.sender);
                            }
                            imageList1.Images.Add(tempQueryTcpPara.sender, bitmap);
                        }
                        Image tempbitmap = imageList1.Images[tempQueryTcpPara.sender];
                        UpdateUIAccordingPersonInfo(tempQueryTcpPara.sender, tempbitmap, tempQueryTcpPara.finanlsendername, false);
                        // This runs only when the request came from a new message with a msgId and
                        // the left notice window still exists. The same bitmap is placed in
                        // imageList2 with the remove-then-add step, and the notice item for that
                        // msgId gets imageList2's copy.
                        if (tempQueryTcpPara.SendNewMessageInfo != null && !string.IsNullOrEmpty(tempQueryTcpPara.SendNewMessageInfo.msgId)
                        && leftnotice != null && !leftnotice.IsDisposed)
                        {
                            if (imageList2.Images.ContainsKey(tempQueryTcpPara.sender))
                            {
                                imageList2.Images.RemoveByKey(tempQueryTcpPara.sender);
                            }
                            imageList2.Images.Add(tempQueryTcpPara.sender, bitmap);
                            Image noticebitmap = imageList2.Images[tempQueryTcpPara.sender];
                            leftnotice.UpdateContentImage(tempQueryTcpPara.SendNewMessageInfo.msgId, noticebitmap);
                        }
                    }
                    
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
