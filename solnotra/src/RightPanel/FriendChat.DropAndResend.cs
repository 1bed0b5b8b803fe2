/*
 * Sends files and folders dropped onto the chat box and manages the @-mention notice strip laid
 * over the chat panel. It also rebuilds failed messages for resending and checks whether a browser
 * or VC runtime is present. Drops go through HandleFileOrFolderDragDrop to SendFolder or SendFile.
 * Requests the control can't serve itself, such as showing an image, clearing an @ marker,
 * uploading a file or downloading Chrome, are raised to the owner through ClickSend with a
 * ClickMoreType. The notice strip lives in the shared AtForm field, which UpdateAtForm and
 * ClickAtForm both remove and recreate. The recursive folder copy and delete helpers at the end
 * report failure through a string or not at all.
 */
using static solnotra.ConstructPara;
using DevComponents.DotNetBar.SuperGrid;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace solnotra.RightPanel
{
    public partial class FriendChat : UserControl
    {
        /// <summary>
        /// 处理拖拽进来的文件或文件夹，逐个发送
        /// </summary>
        /// <param name="filename"></param>
        private void HandleFileOrFolderDragDrop(string[] filename)
        {

            // A null or empty drop is ignored. Paths are handled one at a time in drop order, and
            // a path that is neither an existing directory nor an existing file is skipped without
            // notice.
            if (filename != null && filename.Length > 0)
            {
                for (int i = 0; i < filename.Length; i++)
                {
                    if (Directory.Exists(filename[i]))
                    {
                        // Folders go through SendFolder and plain files through SendFile, both
                        // with false as the first argument.
                        SendFolder(false, filename[i]);
                    }
                    else if (File.Exists(filename[i]))
                    {
                        var filetype = Func.JudgeFileType(filename[i]);
                        SendFile(false, filename[i]);
                        _ChatPanel1.Focus();
                    }
                }
            }
        }
        /// <summary>
        /// Files are sent only when they are dropped, not when the drag enters.
        /// </summary>
        private void chatBox1_DragEnter(object sender, DragEventArgs e)
        {
            // Windows Forms raises DragDrop only if DragEnter leaves Effect other than None, so
            // without this line chatBox1_DropFiles would never run.
            e.Effect = DragDropEffects.Copy;
        }

        private void chatBox1_DropFiles(object sender, DragEventArgs e)
        {
            // GetData gives null when no data of that type is present; the cast keeps null, and
            // HandleFileOrFolderDragDrop then does nothing.
            string[] filename = (string[])e.Data.GetData(typeof(string[]));//路径
            HandleFileOrFolderDragDrop(filename);
        }

        /// <summary>
        /// Wraps the single image and its path into one-element lists with index 0 and raises
        /// RawImageShow for the listener to display. Nothing happens if ClickSend has no
        /// subscriber.
        /// </summary>
        void ImageView(object sender, Image img, string imgpath)
        {

            if (ClickSend != null)
            {
                List<Image> timglist = new List<Image>();
                timglist.Add(img);
                List<string> imgpathlist = new List<string>();
                imgpathlist.Add(imgpath);
                About.ClickMoreItemEventArgs e = new About.ClickMoreItemEventArgs(About.ClickMoreType.RawImageShow, timglist, imgpathlist, 0, "", img);
                ClickSend(this, e);

            }

        }
        #region 处理或@的人的消息:消息提示条

        /// <summary>
        /// Removes any existing notice and, when show is true, builds a new AtTiShiForm from the
        /// AtSender, AtSenderName and AtChatContent fields. The two branches are identical: Invoke
        /// only moves the work onto the UI thread when the call comes from another thread.
        /// Exceptions are caught and are written to the log only when Func.LogErrorWrite is set.
        /// </summary>
        private void UpdateAtForm(bool show)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        // Removing the old strip before creating a new one keeps at most one
                        // notice in Controls. Clearing AtForm to null afterwards lets later calls
                        // see that nothing is shown.
                        if (this.Controls.Contains(AtForm))//已经存在时，清除。
                        {
                            this.Controls.Remove(AtForm);
                            AtForm.Close();
                            AtForm = null;
                        }
                        if (show)
                        {
                            bool isset = false;
                            // The resource image is passed as the default avatar; the isset value
                            // set by reference is not read afterwards.
                            Image img = Func.GetUserImage(AtSender, (Image)Properties.Resources.tou_xiang_te_xiao, ref isset);
                            AtForm = new AtTiShiForm(img, AtSenderName, AtChatContent, (Image)Properties.Resources.guan_bi_4, (Image)Properties.Resources.guan_bi_5);
                            AtForm.Size = new Size(_ChatPanel1.Width, 27);
                            // A Form can only be added to another control's Controls when TopLevel
                            // is false; otherwise Controls.Add throws ArgumentException.
                            AtForm.TopLevel = false;
                            AtForm.ClickSend += new AtTiShiForm.ClickEventHandler(ClickAtForm);
                            this.Controls.Add(AtForm);
                            // The strip sits at the chat panel's top-left corner, as wide as the
                            // panel and 27 pixels high. BringToFront keeps it above the panel it
                            // covers.
                            AtForm.Location = new Point(_ChatPanel1.Location.X, _ChatPanel1.Location.Y);
                            AtForm.BringToFront();
                            AtForm.Show();
                        }
                    }));
                }
                else
                {
                    if (this.Controls.Contains(AtForm))//已经存在时，清除。
                    {
                        this.Controls.Remove(AtForm);
                        AtForm.Close();
                        AtForm = null;
                    }
                    if (show)
                    {
                        bool isset = false;
                        Image img = Func.GetUserImage(AtSender, (Image)Properties.Resources.tou_xiang_te_xiao, ref isset);
                        AtForm = new AtTiShiForm(img, AtSenderName, AtChatContent, (Image)Properties.Resources.guan_bi_4, (Image)Properties.Resources.guan_bi_5);
                        AtForm.Size = new Size(_ChatPanel1.Width, 27);
                        AtForm.TopLevel = false;
                        AtForm.ClickSend += new AtTiShiForm.ClickEventHandler(ClickAtForm);
                        this.Controls.Add(AtForm);
                        AtForm.Location = new Point(_ChatPanel1.Location.X, _ChatPanel1.Location.Y);
                        AtForm.BringToFront();
                        AtForm.Show();
                    }
                }

            }
            catch (Exception ex)
            {
                if(Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateAtForm:" + ex.Message);
                }
            }
            
        }
        /// <summary>
        /// Closes the notice whichever button was clicked. Close and Detail then both raise
        /// ModifyViewAtItem with false and memid in submitcontent, so the listener clears the @
        /// marker for this conversation. Detail also scrolls the history first if needed.
        /// </summary>
        private void ClickAtForm(object sender, AtTiShiForm.ClickAtTishiType e)
        {
            //先关闭。
            if (this.Controls.Contains(AtForm))//已经存在时，清除。
            {
                this.Controls.Remove(AtForm);
                AtForm.Close();
                AtForm = null;
            }
            if (e == AtTiShiForm.ClickAtTishiType.Close)//表示取消@显示
            {
                if (ClickSend != null)
                {
                    About.ClickMoreItemEventArgs tmparg = new About.ClickMoreItemEventArgs(About.ClickMoreType.ModifyViewAtItem, false);
                    tmparg.submitcontent = memid;
                    ClickSend(this, tmparg);

                }
            }
            else if (e == AtTiShiForm.ClickAtTishiType.Detail)
            {
                //先判断@消息是否在显示区域，如果不在，则从该消息开始重新加载记录
                if (!_ChatPanel1.GetIsInShowRegion(AtMsgid))
                {
                    // Resets paging so the history reload is anchored on the @ message: page 0,
                    // with both the first and last shown msgid set to AtMsgid, then
                    // UpdateFriendHistoryRecord is called with an empty list.
                    CurrentShowPage = 0;
                    CurrentFirstShowMsgid = AtMsgid;
                    CurrentLastShowMsgid = AtMsgid;
                    List<solnotra.Tool.XmlHelper4.ChatRecord> ret = new List<solnotra.Tool.XmlHelper4.ChatRecord>();
                    UpdateFriendHistoryRecord(memid, ret, "1");
                    // Turns drop-down loading back on after the reload.
                    _ChatPanel1.EnableDropDown = true;
                }

                if (ClickSend != null)
                {
                    About.ClickMoreItemEventArgs tmparg = new About.ClickMoreItemEventArgs(About.ClickMoreType.ModifyViewAtItem, false);
                    tmparg.submitcontent = memid;
                    ClickSend(this, tmparg);

                }


            }
        }
        #endregion
        /// <summary>
        /// Chooses what to resend from the marker in content. Task is cleared first, so it stays
        /// null unless an image or voice upload is built. The text to send goes out through
        /// sendcontent, where an empty string means wait. File records are read back from the
        /// failed-record table by msgid, not from content. Any exception is logged, and the outputs
        /// keep whatever had been set before it.
        /// </summary>
        private void FailedSendAgain(string content, ref Task task, ref string sendcontent, bool uploadsuccess, string msgid)
        {
            try
            {
                task = null;
                if (content.Contains("[文件"))
                {
                    // Failed file records are kept in the group table for group chats and in the
                    // personal table otherwise.
                    string tablename = Func.persontabelname;
                    if (IsQun)
                    {
                        tablename = Func.grouptabelname;
                    }
                    string xmltext = solnotra.Tool.XmlHelper4.GetFailedRecord(tablename, Func.database, msgid);
                    // Drops the three leading characters and the final one. For example,
                    // "[文件{"a":1}]" has length 11, and Substring(3, 7) gives {"a":1}.
                    string tmpcontent = xmltext.Substring(3, xmltext.Length - 4);//去除[文件与]
                    //让Newtonsoft.Json引用解析器发挥魔法。
                    JObject jo = JObject.Parse(tmpcontent);
                    _ChatPanel.ResourceTool.RecordFileInfo record = JsonConvert.DeserializeObject<_ChatPanel.ResourceTool.RecordFileInfo>(tmpcontent);

                    // Points Operationfilepath back at the local SavePath before the record is
                    // sent or re-serialized.
                    record.Operationfilepath = record.SavePath;//重新赋值
                    // With the upload already done, only the message text is built, such as
                    // File=a.txt,NFile=<server path>,Size=...,Type=File,Image=... . The Type
                    // becomes Folder when the FileType is wjj.
                    if (uploadsuccess)//上传文件或文件夹(压缩文件)成功
                    {
                        string fileformart = "File";
                        if (record.FileType == _ChatPanel.ResourceTool.FileType.wjj.ToString())
                        {
                            fileformart = "Folder";
                        }
                        sendcontent = "File=" + record.FileName + ",NFile=" + record.FilePath + ",Size=" + record.FileSize + ",Type=" + fileformart + ",Image=" + record.ImageName;


                    }
                    else
                    {
                        // The flag is 0 for personal, 1 for group and 3 for temporary chats. IsQun
                        // is tested first, so a group chat gets 1 even if IsTemp is also set.
                        string tmpsendfileflag = "0";//个人文件
                        if (IsQun)
                        {
                            tmpsendfileflag = "1";
                        }
                        else if (IsTemp)
                        {
                            tmpsendfileflag = "3";
                        }

                        if (ClickSend != null)
                        {
                            About.ClickMoreItemEventArgs e = new About.ClickMoreItemEventArgs(About.ClickMoreType.UploadFile, false);
                            e.submitcontent = JsonConvert.SerializeObject(record);
                            if (IsQun)
                            {
                                // A group chat sends "groupid,ownid" and a personal chat sends
                                // ",friendid" with a leading comma.
                                e.memid = memid + "," + Func.PersonInfo.memId;
                            }
                            else
                            {
                                e.memid = "," + memid;
                            }

                            e.IsQun = IsQun;
                            // The time field carries the original failed msgid, and companyname
                            // carries the chat-kind flag.
                            e.time = msgid;
                            e.companyname = tmpsendfileflag;
                            ClickSend(this, e);
                        }
                        sendcontent = "";//等图片上传成功后，再更改图片地址。
                    }

                }
                else if (content.Contains("[图片"))
                {
                    // Takes the file name between the three-character image marker and the first
                    // "]". For example, "[图片abc.png]" has "]" at 10, and Substring(3, 7) gives
                    // abc.png.
                    string tmpimagename = content.Substring(3, content.IndexOf("]") - 3);
                    string imagepath = Path.Combine(Func.ChatPersonImagePath, tmpimagename);
                    imagepath = Path.Combine(Func.ChatPersonImagePath, tmpimagename);
                    // The placeholder resource is passed as the fallback image. The width and
                    // height below are read from whichever image comes back.
                    Image img = ReadImageFile(imagepath, (Image)Properties.Resources.tu_pian_yi_shi_xiao);
                    Bitmap timg = new Bitmap(img);

                    string filepath = Path.Combine(Func.ChatPersonImagePath, tmpimagename);
                    // The new message id is the current local time as year-month-day
                    // hours:minutes:seconds.milliseconds.
                    string newmsgid = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");

                    // This Task is built with a TaskType, so it is the application's upload task
                    // rather than System.Threading.Tasks.Task. SendAgain marks it as a resend.
                    task = new Task(TaskType.UpLoadImage, filepath, "", tmpimagename, newmsgid, "");
                    task.width = img.Width;
                    task.height = img.Height;
                    task.SendAgain = true;
                }
                else if (content.Contains("[地理定位") && content.Contains("]"))
                {
                    // The location marker is five characters long, and the text up to "]" is split
                    // on ':', where the first part names an image under ChatPersonImagePath.
                    string tmplocation = content.Substring(5, content.IndexOf("]") - 5);

                    string[] place = tmplocation.Split(':');

                    string imagepath = Path.Combine(Func.ChatPersonImagePath, place[0]);
                }
                else if (content.Contains("[公告") && content.Contains("]"))
                {
                    // Strips the three-character marker and the closing bracket. For example,
                    // "[公告hello]" has length 9, Substring(3, 5) gives hello, and the result is
                    // notice=hello.
                    string tmpnotice = content.Substring(3, content.Length - 4);
                    string sendcontent2 = "notice=" + tmpnotice;

                    sendcontent = sendcontent2;
                }
                else if (content.Contains("[名片") && content.Contains(","))
                {
                    // Fields are read only when there are more than three comma parts, so shorter
                    // cards send empty id, name and avatar. For example, "[名片,42,Tom,7,pic]" gives
                    // id 42, name Tom and avatar pic. With "-1" as the second part, the id comes
                    // from the fourth part instead.
                    string[] citem = content.Split(',');
                    string autoImgPath = "";
                    string bgImgPath = "";
                    string itemtwo = "";
                    if (citem.Length > 3)
                    {
                        autoImgPath = citem[1];
                        if (citem[1] == "-1")
                        {
                            autoImgPath = citem[3];
                        }
                        itemtwo = citem[2];
                        if (citem.Length > 4)
                        {
                            bgImgPath = citem[4];//公司号
                        }
                    }
                    string sendcontent2 = "card={\"id\":\"" + autoImgPath + "\",\"name\":\"" + itemtwo + "\",\"avatar\":\"" + bgImgPath + "\"}";

                    sendcontent = sendcontent2;
                }
                else if (content.Contains("[语音消息"))//发出的语音消息
                {
                    // The text after the five-character voice marker and up to "]" is split on
                    // ';'. For example, "[语音消息a.amr;1;x;b.amr]" gives the file a.amr under
                    // VoicePath, islook "1" from the character after the first ';', and the new
                    // name b.amr after the last ';'.
                    if (content.Length > 5)
                    {
                        string tmpvoice = content.Substring(5, content.IndexOf("]") - 5);
                        string timage = tmpvoice.Substring(0, tmpvoice.IndexOf(";"));
                        string timage2 = timage;//语音文件名

                        timage = Path.Combine(Func.VoicePath, timage);


                        int firefg = tmpvoice.IndexOf(";");
                        int lastfg = tmpvoice.LastIndexOf(";");
                        string islook = tmpvoice.Substring(firefg + 1, 1);
                        string newfilename = tmpvoice.Substring(lastfg + 1, tmpvoice.Length - lastfg - 1);
                        string filepath = timage;//语音地址

                        string newmsgid = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");

                        task = new Task(TaskType.UpLoadVoice, filepath, "", timage2, newfilename, "", newmsgid);

                        task.SendAgain = true;
                    }
                }
                else if (content.Contains("link={") && content.Contains("title"))
                {
                    content = content.Substring("link={".Length - 1);
                    // Escaped quotes are turned back into plain quotes so the JSON can be
                    // deserialized into ContentShare.
                    content = content.Replace("\\\"", "\"");
                    ContentShare record = JsonConvert.DeserializeObject<ContentShare>(content);
                    string title = record.title;
                    string subject = record.content;
                    string image = record.imageUrl;
                    string url = record.url;

                    Image shareimage = (Image)Properties.Resources.fen_xiang_lian_jie_tu_pian;

                    if (!string.IsNullOrEmpty(image))
                    {
                        string imagepath = Path.Combine(Func.ChatPersonImagePath, image);
                    }


                }
                else
                {
                    // Any other content is resent unchanged as text.
                    sendcontent = content;
                }

            }
            catch (Exception ex)
            {
                if(Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   FailedSendAgain:" + ex.Message);
                }
            }
        }

        #region
        /// <summary>
        /// Always resets chrompath to "" first, so an empty result means nothing usable was found.
        /// Off XP, a missing VC runtime leads to a prompt to run vcredist_x86.exe from the program
        /// folder, and chrompath stays empty. Otherwise the configured Chrome path is returned. On
        /// XP, chrome is looked up and then TSBrowser, and if neither file exists the user is asked
        /// whether to raise DownGooleChrome.
        /// </summary>
        private void JudgeInstalledBrowerRequired(ref string chrompath)
        {
            chrompath = "";

            if (!Func.IsXp)
            {
                if (!Func.InstallVCRunTime())
                {
                    // ShowDialog has to run on the UI thread, so calls from other threads are
                    // marshalled with Invoke. The two branches are otherwise the same.
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new EventHandler(delegate
                       {
                           CommonTiShiKuang frm2 = new CommonTiShiKuang("检测到您的系统未安装VC2015及以上运行库,是否需要安装？", 6, "", "");
                           frm2.StartPosition = FormStartPosition.Manual;
                           // Centers the dialog over the window three parents up. The control must
                           // sit exactly three levels below a MainForm, or the cast to MainForm on
                           // the next line throws.
                           frm2.Location = new Point(this.Parent.Parent.Parent.Left + (this.Parent.Parent.Parent.Width - frm2.Width) / 2, this.Parent.Parent.Parent.Top + (this.Parent.Parent.Parent.Height - frm2.Height) / 2);
                           frm2.Owner = (MainForm)this.Parent.Parent.Parent;
                           if (frm2.ShowDialog() == DialogResult.OK)
                           {
                               Process.Start(Path.Combine(Func.SOLNOTRAExePath, "vcredist_x86.exe"));
                           }
                       }));
                    }
                    else
                    {
                        CommonTiShiKuang frm2 = new CommonTiShiKuang("检测到您的系统未安装VC2015及以上运行库,是否需要安装？", 6, "", "");
                        frm2.StartPosition = FormStartPosition.Manual;
                        frm2.Location = new Point(this.Parent.Parent.Parent.Left + (this.Parent.Parent.Parent.Width - frm2.Width) / 2, this.Parent.Parent.Parent.Top + (this.Parent.Parent.Parent.Height - frm2.Height) / 2);
                        frm2.Owner = (MainForm)this.Parent.Parent.Parent;
                        if (frm2.ShowDialog() == DialogResult.OK)
                        {
                            Process.Start(Path.Combine(Func.SOLNOTRAExePath, "vcredist_x86.exe"));
                        }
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

                        #region
                        chrompath = "";
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new EventHandler(delegate
                            {
                                CommonTiShiKuang frm2 = new CommonTiShiKuang("检测到您的系统未安装Google Chrome浏览器,是否需要安装？", 6, "", "");
                                frm2.StartPosition = FormStartPosition.Manual;
                                frm2.Location = new Point(this.Parent.Parent.Parent.Left + (this.Parent.Parent.Parent.Width - frm2.Width) / 2, this.Parent.Parent.Parent.Top + (this.Parent.Parent.Parent.Height - frm2.Height) / 2);
                                frm2.Owner = (MainForm)this.Parent.Parent.Parent;
                                if (frm2.ShowDialog() == DialogResult.OK)
                                {
                                    if (ClickSend != null)
                                    {
                                        ClickSend(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.DownGooleChrome, false));
                                    }

                                }
                            }));
                        }
                        else
                        {
                            CommonTiShiKuang frm2 = new CommonTiShiKuang("检测到您的系统未安装Google Chrome浏览器,是否需要安装？", 6, "", "");
                            frm2.StartPosition = FormStartPosition.Manual;
                            frm2.Location = new Point(this.Parent.Parent.Parent.Left + (this.Parent.Parent.Parent.Width - frm2.Width) / 2, this.Parent.Parent.Parent.Top + (this.Parent.Parent.Parent.Height - frm2.Height) / 2);
                            frm2.Owner = (MainForm)this.Parent.Parent.Parent;
                            if (frm2.ShowDialog() == DialogResult.OK)
                            {
                                if (ClickSend != null)
                                {
                                    ClickSend(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.DownGooleChrome, false));
                                }

                            }
                        }



                        #endregion
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Copies a folder tree recursively. The third argument is the root prefix cut from each
        /// file path, and it is passed unchanged down the recursion so nested files keep their
        /// subfolders. For example, root C:\a, file C:\a\b\c.txt and destination D:\x give
        /// D:\x\b\c.txt. Returns "" when every entry at this level succeeds and "failed" otherwise;
        /// the recursive call's own result is not read.
        /// </summary>
        private string CopDirectionary(string sourcedirectory, string destiondirectory, string Sourcedirectory)
        {
            string errorMsg = "";
            try
            {
                DirectoryInfo fileInfo = new DirectoryInfo(sourcedirectory);
                fileInfo.Attributes = FileAttributes.Normal & FileAttributes.Directory;
                File.SetAttributes(sourcedirectory, FileAttributes.Normal);
                if (Directory.Exists(sourcedirectory))
                {
                    foreach (string fl in Directory.GetFileSystemEntries(sourcedirectory))
                    {
                        try
                        {
                            if (File.Exists(fl))
                            {
                                try
                                {
                                    string name = fl.Substring(Sourcedirectory.Length);//获取file在文件夹中的相对路径

                                    // Plain string concatenation, so the separator comes from the
                                    // relative part when the root prefix has no trailing
                                    // separator.
                                    string destPath = destiondirectory + name;

                                    string dir = Path.GetDirectoryName(destPath);
                                    if (!Directory.Exists(dir))
                                    {
                                        Directory.CreateDirectory(dir);
                                    }
                                    // File.Copy without the overwrite flag throws if the target
                                    // exists, so an existing file is deleted first.
                                    if (File.Exists(destPath))
                                    {
                                        File.Delete(destPath);
                                    }

                                    File.Copy(fl, destPath);
                                }
                                catch
                                {
                                    errorMsg = "failed";
                                }

                            }
                            else
                            {

                                CopDirectionary(fl, destiondirectory, Sourcedirectory);
                            }
                        }
                        catch
                        {
                            errorMsg = "failed";
                        }

                    }
                }
            }
            catch
            {
                errorMsg = "failed";
            }
            return errorMsg;
        }

        /// <summary>
        /// Deletes files and recurses into subfolders with the same flag. When the flag is true,
        /// each folder emptied this way is removed too; when it is false, files are removed but the
        /// folder tree is kept. Errors on a single entry are swallowed so the remaining entries are
        /// still tried.
        /// </summary>
        private void DeleteFolder(string file, bool flag)
        {
            try
            {
                //去除文件夹和子文件的只读属性
                //去除文件夹的只读属性
                DirectoryInfo fileInfo = new DirectoryInfo(file);
                fileInfo.Attributes = FileAttributes.Normal & FileAttributes.Directory;
                //去除文件的只读属性
                System.IO.File.SetAttributes(file, System.IO.FileAttributes.Normal);

                //判断文件夹是否还存在
                if (Directory.Exists(file))
                {
                    foreach (string fl in Directory.GetFileSystemEntries(file))
                    {
                        try
                        {
                            if (File.Exists(fl))
                            {
                                //直接删除文件 
                                File.Delete(fl);
                            }
                            else
                            {
                                //递归删除子文件夹
                                DeleteFolder(fl, flag);
                            }
                        }
                        catch
                        {

                        }


                    }
                    // Directory.Delete without recursion throws if anything is left inside; that
                    // exception ends up in the outer catch.
                    if (flag)
                    {
                        //删除已空文件夹
                        Directory.Delete(file);
                    }
                }
            }
            catch
            {
                if (Func.LogErrorWrite)
                {

                }
            }
        }
    }
}
