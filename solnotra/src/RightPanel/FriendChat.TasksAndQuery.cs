/*
 * Defines the background jobs a chat control queues and the one routine that runs them. Each Task
 * carries a TaskType, and Query.QueryResult branches on it. The branches fetch and cache a
 * member's avatar, zip a folder with progress reports, convert video or audio, or upload a file,
 * picture or voice clip to S3 and then send the chat message that points to it. A send records a
 * "sendMsg;..." identifier in the shared Func.SendMessageInfo list under Func.Locksendinfo,
 * registers Service.UpdateOnAckMessage for that identifier, and only then issues the request. The
 * enums, the JSON message model and the delegate types used by these steps sit alongside.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace solnotra.RightPanel
{
    public partial class FriendChat : UserControl
    {
        #region 回调处理
        /// <summary>
        /// Handler shape for click events that carry About.ClickMoreItemEventArgs.
        /// </summary>
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);
        /// <summary>
        /// oss任务
        /// </summary>
        private class Task
        {
            /// <summary>
            /// Both constructors overwrite this default.
            /// </summary>
            public TaskType mTaskType = TaskType.UpdateHeadImage;
            /// <summary>
            /// Fields are reused with different meanings per task type. For UpdateHeadImage, sender
            /// is the lookup key. For CompressedFile, url is the source folder and voicetime is the
            /// second argument to AddDirectory. For ConvertVideo and UploadVideoImage, recever is
            /// the thumbnail file name and OldMsgId is a path whose existence is checked.
            /// </summary>
            public string url = "";
            public string sender = "";
            public string imagename = "";
            public string voicetime = "";
            public string recever = "";
            public string datetime = "";
            /// <summary>
            /// SendAgain, OldMsgId, IsQun, width and height are set by neither constructor, so
            /// callers assign them after construction; when SendAgain is true, OldMsgId is appended
            /// to the message identifier.
            /// </summary>
            public bool SendAgain = false;
            public string OldMsgId = "";
            public bool IsQun = false;
            /// <summary>
            /// Picture size written into the img= content; stays 0 unless assigned.
            /// </summary>
            public int width = 0;
            public int height = 0;
            public string FileSize = "";

            /// <summary>
            ///  任务
            /// </summary>
            /// <param name="mTaskType1"></param>
            /// <param name="url1"></param>
            /// <param name="sender1"></param>
            /// <param name="imagename1"></param>
            /// <param name="datetime1"></param>
            public Task(TaskType mTaskType1, string url1, string sender1, string imagename1, string datetime1, string FileSize1)
            {
                // Leaves voicetime and recever empty, yet the upload and compress branches read
                // recever, so it must be assigned before the task runs.
                this.mTaskType = mTaskType1;
                this.url = url1;
                this.sender = sender1;
                this.imagename = imagename1;
                this.datetime = datetime1;
                FileSize = FileSize1;

            }

            /// <summary>
            /// Set after construction; compared against _ChatPanel.ResourceTool.FileType.video and "Folder" to decide
            /// the thumbnail upload and the message Type field.
            /// </summary>
            public string FileType = "";
            /// <summary>
            /// oss任务
            /// </summary>
            /// <param name="mTaskType1"></param>
            /// <param name="url1"></param>
            /// <param name="sender1"></param>
            /// <param name="imagename1"></param>
            /// <param name="voicetime1"></param>
            /// <param name="recever1"></param>
            /// <param name="datetime1"></param>
            public Task(TaskType mTaskType1, string url1, string sender1, string imagename1, string voicetime1, string recever1, string datetime1)
            {
                // Sets the receiver and duration up front; FileSize stays empty.
                mTaskType = mTaskType1;
                url = url1;
                sender = sender1;
                imagename = imagename1;
                voicetime = voicetime1;
                recever = recever1;
                datetime = datetime1;

            }
        }

        #endregion

        #region 任务类型
        private enum ShowType
        {
            ShowShuru = 0,
            ShowPaiZhao = 1,
            ShowYuYin = 2,
            ShowBiaoQing = 3
        }

        /// <summary>
        /// Selects the branch taken in Query.QueryResult; every value here has its own branch
        /// there.
        /// </summary>
        private enum TaskType
        {
            UpLoadImage = 0,
            UpLoadVoice = 1,
            UpLoadFile = 2,
            UpdateHeadImage = 3,
            CompressedFile = 4,
            ConvertVideo = 5,
            UploadVideoImage = 6
        }
        #endregion

        #region 数据模型
        /// <summary>
        /// Parallel arrays: ids[i] pairs with nms[i].
        /// </summary>
        public class Standby1
        {
            public string[] ids;
            public string[] nms;

            public string type = "";
            public Standby1(string type1, List<string> id, List<string> name)
            {
                // Copies only when both lists have the same length; otherwise ids and nms stay
                // null, and a null list throws on Count.
                if (id.Count == name.Count)
                {
                    ids = new string[id.Count];
                    nms = new string[name.Count];
                    for (int i = 0; i < id.Count; i++)
                    {
                        ids[i] = id[i];
                        nms[i] = name[i];
                    }
                }

            }
        }
        #endregion

        #region 消息ID
        /// <summary>
        /// QueryResult writes "0" and "1", matching the first two members, as the message type; no
        /// member has the value 7.
        /// </summary>
        public enum MessageTye
        {
            ChatMessageTypePrivite = 0,//私聊消息
            ChatMessageTypeGroup = 1,//群聊消息
            ChatMessageTypeDevice = 2,//设备消息
            ChatMessageTypeDeviceAlarm = 3,//	3   设备提醒
            ChatMessageTypeDeviceSOSCall = 4,//	4   设备SOS呼叫
            ChatMessageTypeCancleDeviceSOSCall = 5,//5   取消设备SOS呼叫
            ChatMessageTypeSystem = 6,//	6   系统消息
            ChatMessageTypePublicService = 8,//	8   公众服务
            ChatMessageTypeDeviceCommand = 9,//	9   设备指令
            ChatMessageTypePublicServiceCommand = 10,//	10  公众服务指令
            ChatMessageTypeAddFriendRequest = 11,//  11  加好友请求
            ChatMessageTypeAddFriendSuccess = 12,//  12  加好友成功
            ChatMessageTypeTalkToRobot = 13,//	13  小宝请求
            ChatMessageTypeCarMessage = 14,//	14  汽车消息
        }
        #endregion

        #region 创建消息类型
        public enum NewMessageType
        {
            AddImage = 0,
            AddText = 1,
            AddVoice = 2,
            AddLocation = 3,
            AddNoticeInfo = 4,        //增加系统消息
            AddBussinessCard = 5,       //增加名片
            AddFile = 6,
            AddVideo = 7
        }
        #endregion

        #region 消息模型
        /// <summary>
        /// Serialized by JsonConvert as the body of MessageApp.ChatSendMsg, with each public field
        /// becoming a JSON property of the same name.
        /// </summary>
        public class SendMessagePara
        {
            /// <summary>
            /// Read from Func.LoginType whenever an instance is created.
            /// </summary>
            public string device = Func.LoginType;//终端类型
            /// <summary>
            /// Enum ToString yields the member name, not its number; the constructor always
            /// overwrites it, and QueryResult passes "0" or "1".
            /// </summary>
            public string type = MessageTye.ChatMessageTypePrivite.ToString();//消息类型
            public string recver = "108774";//接收者
            public string content = "你好";//内容
            public string at = "";//@人
            public string standby1 = "";
            public string token = "";

            /// <summary>
            /// Sets every field except device and at, which keep their initializers; standby1 is
            /// reset to empty.
            /// </summary>
            public SendMessagePara(string type1, string recver1, string content1, string token1)
            {
                type = type1;
                recver = recver1;
                token = token1;
                content = content1;
                standby1 = "";

            }

        }
        #endregion

        #region 查询数据
        /// <summary>
        /// Executes queued tasks; it holds no state of its own and works through the shared Func
        /// and Service members.
        /// </summary>
        private class Query
        {
            /// <summary>
            /// Runs one queued task of any type and reports whether it completed; every exception
            /// is caught and yields false.
            /// </summary>
            public static bool QueryResult(solnotra.RightPanel.FriendChat.Task task)
            {
                // Exceptions from any branch, such as HTTP, S3, conversion or a non-numeric memId
                // in Convert.ToInt32, land in the catch below and yield false.
                try
                {
                    if (task.mTaskType == TaskType.UpdateHeadImage)
                    {
                        string url = Func.Search + "/memberProxy/zb/api/friend/getMemberByKey";

                        // JSON body: memId as an integer, the session token, and the task's sender
                        // as the search key.
                        string para = JsonConvert.SerializeObject(new Dictionary<object, object>() { { "memId", Convert.ToInt32(Func.PersonInfo.memId) }, { "token", Func.PersonInfo.token }, { "key", task.sender } });
                        string data = http.HttpPost(url, para);
                        // A response containing the fixed marker text, or an empty one, leaves
                        // this branch empty, so control reaches the final return true.
                        if (data.Contains("需要登录") || string.IsNullOrEmpty(data))
                        {

                        }
                        else
                        {
                            // Only a non-empty avatar URL is downloaded.
                            DataType.MemberInfo m = new DataType.MemberInfo(data);
                            Image temp = null;
                            if (m != null)
                            {
                                if (!string.IsNullOrEmpty(m.avatar))
                                {
                                    temp = Func.UriConverToImage(m.avatar);
                                }
                            }

                            if (temp != null)
                            {
                                try
                                {
                                    // The avatar is cached as sender plus .jpg in
                                    // Func.imagetemppath, so sender 1001 gives 1001.jpg; an older
                                    // copy is deleted first so Save writes a fresh file.
                                    string filename = task.sender + ".jpg";
                                    filename = System.IO.Path.Combine(Func.imagetemppath, filename);
                                    try
                                    {
                                        if (System.IO.File.Exists(filename))
                                        {
                                            System.IO.File.Delete(filename);
                                        }
                                        temp.Save(filename);
                                    }
                                    catch
                                    {
                                    }
                                }
                                catch
                                {
                                }
                                // Delete and save errors are swallowed, so true is returned
                                // whenever an image was downloaded, even if it was never written.
                                return true;

                            }

                            // Reached when there is no avatar URL or the download produced no
                            // image.
                            return false;
                        }
                    }
                    else if (task.mTaskType == TaskType.CompressedFile)
                    {
                        // AddDirectory gets the source folder from url, voicetime as its second
                        // argument and the folder's own name as the third.
                        CL.IO.Zip.ZipHandler zip = new CL.IO.Zip.ZipHandler() { IsKeepPath = true, };

                        zip.AddDirectory(task.url, task.voicetime, Path.GetFileName(task.url),
                          new CL.IO.Zip.ZipHandler.ProcessChange((num) =>
                          {
                              // Each progress number is forwarded with the file name, receiver,
                              // group flag, timestamp and sender, so the caller can update the
                              // matching message.
                              PackProcessChange(num, task.imagename, task.recever, task.IsQun, task.datetime, task.sender);
                          }));


                    }
                    else if (task.mTaskType == TaskType.UpLoadFile)//文件
                    {
                        // Starts as OK, so non-video files skip the thumbnail step and go straight
                        // to the main upload.
                        string Result = "OK";
                        if (task.FileType == _ChatPanel.ResourceTool.FileType.video.ToString())
                        {
                            // A video's thumbnail is expected in Func.ChatPersonImagePath under
                            // the stored name with a .jpg extension, so clip.mp4 gives clip.jpg;
                            // it is uploaded only if present, and a missing thumbnail does not
                            // block the send.
                            string imgpath = System.IO.Path.Combine(Func.ChatPersonImagePath, System.IO.Path.GetFileNameWithoutExtension(task.imagename) + ".jpg");
                            if (File.Exists(imgpath))
                            {
                                string ns = Path.GetFileName(imgpath);
                                Result = Func.UploadToS3(imgpath, ns);

                            }
                        }

                        // When the thumbnail upload fails, this block is skipped: nothing is
                        // recorded or sent, and control reaches the final return true.
                        if (Result == "OK")
                        {
                            string gg = Path.GetExtension(task.url).TrimStart('.');
                            // The file is stored under task.imagename rather than its local name;
                            // NFile carries that stored name.
                            string ggg = Func.UploadToS3(task.url, task.imagename);
                            string type = "0";

                            // Type 0 addresses a private chat and 1 a group, matching the first
                            // two MessageTye values.
                            if (task.IsQun)
                            {
                                type = "1";
                            }
                            // If the upload of the file itself fails, no message is sent and
                            // false is returned. As for a picture, the identifier is still
                            // recorded, so the message is marked as failed and can be resent.
                            if (ggg != "OK")
                            {
                                lock (Func.Locksendinfo)
                                {
                                    Func.SendMessageInfo.Add("sendMsg;" + type + ";" + task.recever + ";" + task.datetime);
                                }
                                return false;
                            }
                            // Folder only when FileType is exactly "Folder"; every other kind,
                            // video included, is sent as File.
                            string filetype = "File";
                            if (task.FileType == "Folder")
                            {
                                filetype = "Folder";

                            }
                            string image = "";
                            if (task.FileType == _ChatPanel.ResourceTool.FileType.video.ToString())
                            {
                                image = task.imagename;
                            }

                            // Local report.pdf stored as x.pdf with size 12KB gives
                            // File=report.pdf,NFile=x.pdf,Size=12KB,Type=File,Image=. Image holds
                            // the stored name only for videos.
                            string ss = "File=" + Path.GetFileName(task.url) + ",NFile=" + task.imagename + ",Size=" + task.FileSize + ",Type=" + filetype + ",Image=" + image;
                            string submitcontents = JsonConvert.SerializeObject(new SendMessagePara(type, task.recever, ss, Func.PersonInfo.token));

                            byte[] mBuf2 = Encoding.UTF8.GetBytes(submitcontents);
                            // The identifier ties the acknowledgment to this pending message, for
                            // example sendMsg;1;g42;t1; a resend appends the old message id as a
                            // fifth field.
                            string msgIndentify = "sendMsg;" + type + ";" + task.recever + ";" + task.datetime;
                            if (task.SendAgain)
                            {
                                msgIndentify = "sendMsg;" + type + ";" + task.recever + ";" + task.datetime + ";" + task.OldMsgId;
                            }
                            // The identifier is recorded in the shared list and the ack handler is
                            // registered before the request goes out.
                            lock (Func.Locksendinfo)
                            {
                                Func.SendMessageInfo.Add(msgIndentify);
                            }
                            Service.RegisterAckCallBackFun(msgIndentify, Service.UpdateOnAckMessage);
                            byte[] data = Encoding.UTF8.GetBytes(msgIndentify);
                            // The identifier bytes and the JSON body travel as separate arguments
                            // of the same request.
                            Service.Request(11, "MessageApp.ChatSendMsg", data, Func.PersonInfo.token, mBuf2);
                            return true;
                        }
                    }
                    else if (task.mTaskType == TaskType.UpLoadImage)//图片
                    {
                        string type = "0";

                        if (task.IsQun)
                        {
                            type = "1";
                        }
                        string filename = Path.GetFileName(task.url);
                        // The picture is uploaded under its local file name.
                        if (Func.UploadToS3(task.url, filename) == "OK")
                        {
                            // Carries task.imagename twice plus the stored size, for example
                            // img=p.jpg,p.jpg,640,480.
                            string message = "img=" + task.imagename + "," + task.imagename + "," + task.width + "," + task.height;
                            string submitcontents = JsonConvert.SerializeObject(new SendMessagePara(type, task.recever, message, Func.PersonInfo.token));

                            byte[] mBuf2 = Encoding.UTF8.GetBytes(submitcontents);
                            // Same identifier, bookkeeping and request order as the file branch.
                            string msgIndentify = "sendMsg;" + type + ";" + task.recever + ";" + task.datetime;
                            if (task.SendAgain)
                            {
                                msgIndentify = "sendMsg;" + type + ";" + task.recever + ";" + task.datetime + ";" + task.OldMsgId;
                            }
                            lock (Func.Locksendinfo)
                            {
                                Func.SendMessageInfo.Add(msgIndentify);
                            }
                            Service.RegisterAckCallBackFun(msgIndentify, Service.UpdateOnAckMessage);
                            byte[] data = Encoding.UTF8.GetBytes(msgIndentify);
                            Service.Request(11, "MessageApp.ChatSendMsg", data, Func.PersonInfo.token, mBuf2);
                            return true;
                        }
                        else
                        {
                            // On failure the identifier is recorded without the old message id,
                            // even for a resend, and no ack handler or request follows.
                            string msgIndentify = "sendMsg;" + type + ";" + task.recever + ";" + task.datetime;
                            lock (Func.Locksendinfo)
                            {
                                Func.SendMessageInfo.Add(msgIndentify);
                            }
                            return false;
                        }
                    }
                    else if (task.mTaskType == TaskType.ConvertVideo)
                    {
                        // recever holds the thumbnail's file name here; it is joined to
                        // Func.ChatPersonImagePath and uploaded under that same name.
                        string imgvideopath = Path.Combine(Func.ChatPersonImagePath, task.recever);
                        // An empty return means the converter reported no error; OldMsgId is also
                        // used below as a file path.
                        string vMsg = FriendChat.ConvertVideoFormat(task.imagename, task.OldMsgId);//转码
                        if (string.IsNullOrEmpty(vMsg))//没有错误信息
                        {
                            bool mmm = false;
                            // The thumbnail may appear shortly after conversion, so the check is
                            // retried once after 500 ms before the upload is skipped.
                            if (File.Exists(imgvideopath))
                            {
                                mmm = true;
                            }
                            else
                            {
                                Thread.Sleep(500);
                                if (File.Exists(imgvideopath))
                                {
                                    mmm = true;
                                }
                            }

                            if (mmm)
                            {
                                // The upload result is ignored; the branch ends at the final
                                // return true.
                                Func.UploadToS3(imgvideopath, task.recever);
                            }

                            // If the file at OldMsgId is not there yet, one more 500 ms pause is
                            // taken, and nothing is checked after it.
                            if (!File.Exists(task.OldMsgId))
                            {
                                Thread.Sleep(500);
                            }
                        }
                    }
                    else if (task.mTaskType == TaskType.UploadVideoImage)
                    {
                        bool mmm = false;
                        // Same thumbnail wait as ConvertVideo, but with a single 1000 ms retry; a
                        // missing file is skipped without failing.
                        string imgvideopath = Path.Combine(Func.ChatPersonImagePath, task.recever);
                        if (File.Exists(imgvideopath))
                        {
                            mmm = true;
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(1000);
                            if (File.Exists(imgvideopath))
                            {
                                mmm = true;
                            }
                        }
                        if (mmm)
                        {
                            Func.UploadToS3(imgvideopath, task.recever);
                        }
                    }
                    else if (task.mTaskType == TaskType.UpLoadVoice)
                    {//语音

                        string mp3Path = task.url;
                        // Every ".wav" in the name becomes ".amr", so r.wav becomes r.amr; a name
                        // without it is used unchanged as the output name in Func.VoicePath.
                        string fileName = task.imagename.Replace(".wav", ".amr");
                        string aacName = Path.Combine(Func.VoicePath, fileName);
                        FriendChat.AudioFormatToAmr(mp3Path, aacName);
                        // Conversion success is judged only by the output file existing; if it is
                        // missing, the branch returns false without recording an identifier.
                        if (File.Exists(aacName))
                        {
                            string filename = Path.GetFileName(aacName);
                            string re = Func.UploadToS3(aacName, filename);
                            string type = "0";
                            if (task.IsQun)
                            {
                                type = "1";
                            }
                            // A fixed three-second pause follows the upload, whatever its result.
                            System.Threading.Thread.Sleep(3000);

                            if (re == "OK")
                            {
                                try
                                {
                                    // After a successful upload the local AMR is deleted; a failed
                                    // delete does not stop the send.
                                    if (File.Exists(aacName))
                                    {
                                        File.Delete(aacName);
                                    }
                                }
                                catch
                                {
                                }
                                // Names the uploaded AMR and the duration from voicetime, for
                                // example recordFile=r.amr,5.
                                string ss = "recordFile=" + fileName + "," + task.voicetime;
                                string submitcontent = JsonConvert.SerializeObject(new SendMessagePara(type, task.recever, ss, Func.PersonInfo.token));

                                byte[] mBuf2 = Encoding.UTF8.GetBytes(submitcontent);
                                string msgIndentify = "sendMsg;" + type + ";" + task.recever + ";" + task.datetime;
                                if (task.SendAgain)
                                {
                                    msgIndentify = "sendMsg;" + type + ";" + task.recever + ";" + task.datetime + ";" + task.OldMsgId;
                                }

                                lock (Func.Locksendinfo)
                                {
                                    Func.SendMessageInfo.Add(msgIndentify);
                                }
                                Service.RegisterAckCallBackFun(msgIndentify, Service.UpdateOnAckMessage);
                                byte[] data = Encoding.UTF8.GetBytes(msgIndentify);
                                Service.Request(11, "MessageApp.ChatSendMsg", data, Func.PersonInfo.token, mBuf2);
                                return true;

                            }
                            else
                            {
                                // As in the picture branch, a failed upload records the identifier
                                // without the old id and sends nothing.
                                string msgIndentify = "sendMsg;" + type + ";" + task.recever + ";" + task.datetime;
                                lock (Func.Locksendinfo)
                                {
                                    Func.SendMessageInfo.Add(msgIndentify);
                                }
                                return false;
                            }
                        }
                        return false;
                    }

                }
                catch (System.Exception Err)
                {
                    // The exception is discarded; callers only see false.
                    return false;
                }


                // Reached by branches that do not return, such as compression, conversion and
                // thumbnail upload, so true here does not mean the work succeeded.
                return true;

            }
        }
        #endregion
        #region 消息通知显示

        #region 进度处理

        /// <summary>
        /// Signature for progress updates: totals, the member, file, message and group flag they
        /// belong to, and the save and source paths.
        /// </summary>
        private delegate void ShowProgressDelegate(int totalStep, float currentStep, bool isfile, string memid, string filename, string msgid, bool IsQun, string savepath, bool directoryexit, string Sourcedirectory);
        /// <summary>
        /// Matches Query.QueryResult, so that method can be invoked through this delegate.
        /// </summary>
        private delegate bool QueryHandler(solnotra.RightPanel.FriendChat.Task task);

        #endregion

        #region 定义控件更新事件
        /// <summary>
        /// Signature for control updates carrying a numeric value, the submitted content, member,
        /// group flag, message id and message type.
        /// </summary>
        public delegate void UpdateControlEventHandler(double numt, string submitcontent, string memid1, bool isqun1, string msgid1, string messagetype1);
        #endregion

        #endregion
    }

}
