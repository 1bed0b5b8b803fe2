/*
 * Runs the Chat41 control's background work: a worker loop takes Task objects from the shared
 * Question queue and switches on mTaskType. The tasks cover uploading an image or voice clip,
 * paging chat history, opening a module page, loading first- and second-level knowledge menus, and
 * fetching answers, related questions and common questions. Requests go out through http.HttpPost
 * or HttpGet1. Outgoing chat messages are serialized RobotMessageSend JSON passed to
 * Service.Request. Results are written into the control's shared state (Menu, MenuRelation,
 * SecondMenuStatus, Releatedquestion, FirstMenuStatus) and into its list controls, with UI changes
 * marshalled through Invoke. Answers are also saved through XmlHelper4 and reported to the host
 * through the ClickSend event, and a first-level menu load can queue a second-level fetch for a
 * later pass.
 */
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.SuperGrid;
using DevComponents.DotNetBar.SuperGrid.Style;
using solnotra.Tool;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OMCS.Passive;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace solnotra.RightPanel
{
    public partial class Chat41 : UserControl
    {
        /// <summary>
        /// Worker loop that drains the Question queue one task at a time until ThreadEnabled turns
        /// false. It runs off the UI thread, so every control change goes through Invoke when
        /// InvokeRequired is true. Any exception from a task is logged by the outer catch, and the
        /// loop then moves on to the next task.
        /// </summary>
        private void UpdateChatList()
        {
            // ThreadEnabled is checked only between tasks. A task that is already running,
            // including its network calls, finishes before the loop can exit, while an idle loop
            // notices the change within one 500 ms sleep.
            while (ThreadEnabled)
            {
                try
                {
                    // Count is read here without taking obj. Only the dequeue below is guarded, so
                    // this test and the next one are only a quick look at the queue.
                    if (Question.Count == 0)
                    {
                        // The poll interval is half a second, so a task put onto an empty queue
                        // can wait up to about 500 ms before it starts.
                        Thread.Sleep(500);
                        continue;
                    }
                    if (Question.Count > 0)
                    {
                        // task is assigned only inside the lock. Every branch below reads it, so
                        // it must hold the dequeued element before any mTaskType test runs.
                        Task task = null;
                        // The dequeue happens under obj so a producer enqueuing at the same moment
                        // cannot interleave with it. The earlier Count checks are only a hint, and
                        // Peek plus Dequeue inside the lock is what actually claims the task.
                        lock (obj)
                        {
                            task = Question.Peek();
                            Question.Dequeue();
                        }
                        //上传图片
                        if (task.mTaskType == TaskType.UpLoadImage)
                        {
                            // The upload key is the bare file name of the local path in task.url.
                            // Two images with the same file name from different folders are
                            // therefore uploaded under the same name.
                            string png = Path.GetFileName(task.url);

                            // Any return value other than the exact string "OK" is treated as a
                            // failure. In that case nothing is sent, nothing is shown and the task
                            // simply ends.
                            if (Func.UploadToS3(task.url, png) == "OK")
                            {
                                // The body repeats task.filename twice rather than using the
                                // uploaded key png, so the two match only when filename equals the
                                // file name of url. For example, filename a.png with width 100 and
                                // height 50 gives img=a.png,a.png,100,50.
                                string bus = "img=" + task.filename + "," + task.filename + "," + task.width + "," + task.height;
                                // This epoch is 1970-01-01 08:00 and is subtracted from local
                                // time. The result equals Unix milliseconds only when the machine
                                // clock is UTC+8. For example, local 1970-01-01 08:00:01 gives
                                // 1000.
                                DateTime dt = new DateTime(1970, 1, 1, 8, 0, 0);
                                TimeSpan ts = DateTime.Now - dt;
                                // Convert.ToInt64 on a double rounds to the nearest whole
                                // millisecond instead of cutting off the fraction, so 1000.6 ms
                                // becomes 1001.
                                long stamptime = Convert.ToInt64(ts.TotalMilliseconds);
                                // An image goes out as "img=name,name,width,height" with type
                                // msgLX.img. It is sent only after the S3 upload reports "OK", so
                                // the receiver never gets a name it cannot fetch.
                                string searchterm = JsonConvert.SerializeObject(new RobotMessageSend(bus, Convert.ToInt32(companyid), robotid, stamptime, (int)msgLX.img, companyname, Func.PersonInfo.token, MooduleName));
                                // The JSON is sent as UTF-8 bytes. The separate vbuffer holds the
                                // fixed command text "sendRobotMsg", and the image message and the
                                // follow-up text message both use it.
                                byte[] bc = Encoding.UTF8.GetBytes(searchterm);
                                byte[] vbuffer = Encoding.UTF8.GetBytes("sendRobotMsg");
                                // The command code, the "MessageApp.notifyComMsg" target, the
                                // command bytes, the user token and the payload all go into one
                                // Service.Request call. Nothing in this method reads a reply from
                                // it.
                                Service.Request(ServiceCMDCode.solnotra_Robot_MessageComMsg, "MessageApp.notifyComMsg", vbuffer, Func.PersonInfo.token, bc);
                                // The displayed time has second precision and is local wall-clock
                                // time. It is separate from the millisecond stamp placed in the
                                // outgoing message.
                                string datetime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                // After the image is sent, the robot's DefaultAnswer is shown
                                // locally, and then the same text is sent to the other side with a
                                // fresh timestamp.
                                _ChatPanel.Chatpanel11.ChatListItem11 ChatListItem41 = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.RightPictureText, DefaultAnswer, robotimage, robotid, MooduleName, datetime, 1);
                                // Nickname is set before the item is handed to the UI thread, so
                                // the bubble already carries the robot name when it first appears.
                                ChatListItem41.Nickname = robotname;
                                // On the worker thread InvokeRequired is true. The else branch
                                // covers the case where this code runs on the thread that owns the
                                // control.
                                if (InvokeRequired)
                                {
                                    // Control.Invoke waits until the UI thread has run the
                                    // delegate. The worker therefore does not build or send the
                                    // follow-up text message until the bubble is in the list.
                                    this.Invoke(new EventHandler(delegate
                                    {
                                        // RealVScrollPos "1" is set before Add in every branch
                                        // that appends a chat item. Keep this order so the list
                                        // scrolls to the newly added item.
                                        _ChatPanel1.RealVScrollPos = "1";
                                        _ChatPanel1.Items.Add(ChatListItem41);

                                    }));
                                }
                                else
                                {
                                    _ChatPanel1.RealVScrollPos = "1";
                                    _ChatPanel1.Items.Add(ChatListItem41);
                                }
                                //发送消息给对方
                                ts = DateTime.Now - dt;
                                // The stamp is measured again rather than reused, so the text
                                // message's stamp is at least as late as the image message's stamp
                                // and never earlier.
                                stamptime = Convert.ToInt64(ts.TotalMilliseconds);

                                // The follow-up carries only DefaultAnswer and uses type
                                // msgLX.txt, so the other side receives the image and then the
                                // robot's default text as two separate messages.
                                searchterm = JsonConvert.SerializeObject(new RobotMessageSend(DefaultAnswer, Convert.ToInt32(companyid), robotid, stamptime, (int)msgLX.txt, companyname, Func.PersonInfo.token, MooduleName));
                                bc = Encoding.UTF8.GetBytes(searchterm);
                                vbuffer = Encoding.UTF8.GetBytes("sendRobotMsg");
                                Service.Request(ServiceCMDCode.solnotra_Robot_MessageComMsg, "MessageApp.notifyComMsg", vbuffer, Func.PersonInfo.token, bc);
                            }
                        }
                        // Each branch tests mTaskType on its own. A task whose type matches none
                        // of these tests passes through without effect and the loop moves on.
                        if (task.mTaskType == TaskType.UpLoadVoice)
                        {
                            // task.url is the path of the source .wav recording. The converted
                            // file goes to a different place, built from task.filename.
                            string Filename = task.url;
                            // The .wav clip is converted to .amr, and only the converted file is
                            // uploaded. If the conversion produces no file, the task ends silently
                            // and nothing is sent.
                            string newfilename = task.filename.Replace(".wav", ".amr");
                            // The replace is case-sensitive and affects every ".wav" in the name.
                            // For example, "a.wav" becomes "a.amr", while "a.WAV" stays unchanged.
                            // The target always sits in Func.VoicePath, whatever folder the source
                            // came from.
                            string filepathnew = Path.Combine(Func.VoicePath, newfilename);
                            // No return value is checked here. Whether the conversion worked is
                            // judged only by whether the target file exists afterwards.
                            AudioFormatToAmr(Filename, filepathnew);
                            if (File.Exists(filepathnew))
                            {

                                // The upload key is the bare name of the .amr file, which is the
                                // same as newfilename when task.filename has no folder part.
                                string amr = Path.GetFileName(filepathnew);

                                // Only the converted .amr is uploaded and deleted. The original
                                // .wav at task.url is left where it is by this method.
                                if (Func.UploadToS3(filepathnew, amr) == "OK")
                                {
                                    // The local .amr copy is removed once S3 has it. A failed
                                    // delete is ignored so that the message is still sent.
                                    try
                                    {
                                        if (File.Exists(filepathnew))
                                        {
                                            File.Delete(filepathnew);
                                        }
                                    }
                                    catch
                                    {

                                    }
                                    // Voice messages use the form "recordFile=name.amr,duration",
                                    // built from the task's YuYinTime. They are sent with the
                                    // msgLX.img type code, as the image branch does.
                                    string bu = "recordFile=" + newfilename + "," + task.YuYinTime;
                                    DateTime dt = new DateTime(1970, 1, 1, 8, 0, 0);
                                    TimeSpan ts = DateTime.Now - dt;
                                    long stamptime = Convert.ToInt64(ts.TotalMilliseconds);
                                    // For example, newfilename a.amr with YuYinTime 5 gives the
                                    // body recordFile=a.amr,5. The stamp is computed from the same
                                    // UTC+8-based epoch as in the image branch.
                                    string searchterm = JsonConvert.SerializeObject(new RobotMessageSend(bu, Convert.ToInt32(companyid), robotid, stamptime, (int)msgLX.img, companyname, Func.PersonInfo.token, MooduleName));
                                    byte[] bc = Encoding.UTF8.GetBytes(searchterm);
                                    byte[] vbuffer = Encoding.UTF8.GetBytes("sendRobotMsg");
                                    Service.Request(ServiceCMDCode.solnotra_Robot_MessageComMsg, "MessageApp.notifyComMsg", vbuffer, Func.PersonInfo.token, bc);
                                    string datetime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                    // The only bubble added here is the robot's DefaultAnswer.
                                    // This method adds no list item for the voice clip itself.
                                    _ChatPanel.Chatpanel11.ChatListItem11 ChatListItem41 = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.RightPictureText, DefaultAnswer, robotimage, robotid, MooduleName, datetime, 1);
                                    ChatListItem41.Nickname = robotname;
                                    if (InvokeRequired)
                                    {
                                        this.Invoke(new EventHandler(delegate
                                        {
                                            // The scroll marker is set before Add, as in the image
                                            // branch, so the new answer is scrolled into view.
                                            _ChatPanel1.RealVScrollPos = "1";
                                            _ChatPanel1.Items.Add(ChatListItem41);
                                        }));
                                    }
                                    else
                                    {
                                        _ChatPanel1.RealVScrollPos = "1";
                                        _ChatPanel1.Items.Add(ChatListItem41);
                                    }

                                    ts = DateTime.Now - dt;
                                    // The stamp is taken again so the default-text message is
                                    // stamped after the voice message.
                                    stamptime = Convert.ToInt64(ts.TotalMilliseconds);

                                    // As with images, the voice message is followed by the robot's
                                    // DefaultAnswer sent as msgLX.txt to the same company and
                                    // robot.
                                    searchterm = JsonConvert.SerializeObject(new RobotMessageSend(DefaultAnswer, Convert.ToInt32(companyid), robotid, stamptime, (int)msgLX.txt, companyname, Func.PersonInfo.token, MooduleName));
                                    bc = Encoding.UTF8.GetBytes(searchterm);
                                    vbuffer = Encoding.UTF8.GetBytes("sendRobotMsg");
                                    Service.Request(ServiceCMDCode.solnotra_Robot_MessageComMsg, "MessageApp.notifyComMsg", vbuffer, Func.PersonInfo.token, bc);
                                }
                            }

                        }

                        //更新历史消息
                        if (task.mTaskType == TaskType.UpdateHistoryChat)
                        {
                            // The short pause before paging spaces out repeated history requests.
                            Thread.Sleep(100);
                            // Another page is requested only while CurrentShowPage is below
                            // maxshowpage. Beyond that limit the task does nothing.
                            if (CurrentShowPage < maxshowpage)
                            {
                                //显示更多聊天记录
                                if (ClickSend != null)
                                {
                                    // The history request starts with empty content. The paging
                                    // cursor is filled into submitcontent further down, once
                                    // CurrentShowMsgid has been converted.
                                    About.ClickMoreItemEventArgs CMitem = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryChatHistory, "");
                                    // QueryFinish is set false and QueryDateTime is stamped before
                                    // timer2 starts, so the timer can see how long the query has
                                    // been outstanding.
                                    QueryFinish = false;
                                    // The query is addressed by companyid and robotid, with IsQun
                                    // set to false.
                                    CMitem.IsQun = false;
                                    CMitem.companyid = companyid;
                                    CMitem.robotid = robotid;
                                    DateTime dt = new DateTime(1970, 1, 1, 8, 0, 0);
                                    // CurrentShowMsgid must be parseable as a date. It is turned
                                    // into the same UTC+8-based millisecond stamp that is used as
                                    // the paging cursor. If it cannot be parsed, Convert throws
                                    // and the outer catch logs the error.
                                    TimeSpan ts = Convert.ToDateTime(CurrentShowMsgid) - dt;
                                    long stamptime = Convert.ToInt64(ts.TotalMilliseconds);
                                    // For example, CurrentShowMsgid "1970-01-01 08:00:05" gives a
                                    // 5000 ms difference, so submitcontent becomes "5000".
                                    CMitem.submitcontent = Convert.ToString(stamptime);
                                    QueryDateTime = DateTime.Now;
                                    timer2.Start();
                                    // ClickSend is raised on the worker thread, so its handlers
                                    // also run there and must marshal any UI work themselves.
                                    ClickSend.Invoke(this, CMitem);
                                }
                            }
                        }
                        if (task.mTaskType == TaskType.GetModule)
                        {
                            // result1 stays empty unless an authCode is found, and it is used only
                            // as the browser argument.
                            string result1 = "";

                            // Fetches a one-time authCode for this ppId, then opens OpenUrl in the
                            // browser at task.chromepath, carrying the code and the task's
                            // redirect URL.
                            string surl = Func.Search + "/webPP/api/getAuthCode";
                            // memId goes through Convert.ToInt32, and a non-numeric value throws
                            // into the outer catch. ppId is sent as companyid unconverted, whereas
                            // the menu requests convert it, so its JSON type follows companyid's
                            // own type.
                            string jsonstr = JsonConvert.SerializeObject(new Dictionary<object, object>
                                {
                                    { "memId", Convert.ToInt32(Func.PersonInfo.memId) },
                                    { "ppId", companyid},
                                    { "token",  Func.PersonInfo.token },
                                });
                            string result = http.HttpPost(surl, jsonstr);
                            // The check is a plain substring test on the raw text. If the parsed
                            // JSON then lacks "params" or "authCode", the indexer yields null,
                            // ToString throws, and the outer catch logs the error.
                            if (!string.IsNullOrEmpty(result) && result.Contains("authCode"))
                            {
                                // The response nests the code as params.authCode, which is why the
                                // JSON is parsed twice.
                                result = JObject.Parse(result)["params"].ToString();
                                result = JObject.Parse(result)["authCode"].ToString();
                                // For authCode abc and rawurl r, the argument is Func.OpenUrl
                                // followed by authcode=abc&redirecturl=r. The code value is
                                // inserted exactly as returned.
                                result1 = Func.OpenUrl + "authcode=" + result + "&redirecturl=" + task.rawurl;
                                // task.chromepath is started as the program and result1 is passed
                                // as its command-line argument. The process is not awaited.
                                Process.Start(task.chromepath, result1);
                            }
                            else
                            {
                                // When there is no authCode, nothing is opened and the loop moves
                                // on to the next task.
                                continue;
                            }
                        }
                        //获取知识库一级目录
                        if (task.mTaskType == TaskType.GetMenuFirst)
                        {
                            // pid "0" with num 1 asks for the top-level menu of this robot module.
                            string rtQuestionUrl = Func.Search + "/robot/general/tAiRobotMenu/windows/queryRobotMenuListThroughModuleIdBySql";
                            // moduleId is robotid converted to int. pid "0" and num 1 select the
                            // top level, and the second-level branch reuses the same endpoint with
                            // other values.
                            string jsonstr = JsonConvert.SerializeObject(new Dictionary<object, object>
                            {
                                { "memId", Convert.ToInt32(Func.PersonInfo.memId) },
                                { "ppId", Convert.ToInt32(companyid)},
                                { "token",  Func.PersonInfo.token },
                                { "moduleId", Convert.ToInt32(robotid) },
                                { "pid", "0"},
                                { "num", 1},
                            });
                            // An empty or null reply is treated as a fetch failure. A reply
                            // containing the "需要登录" marker is treated as an invalid token, and
                            // anything else is parsed as a menu list.
                            string result = http.HttpPost(rtQuestionUrl, jsonstr);
                            // All menu caches are cleared before the result is checked. A failed
                            // or logged-out fetch therefore leaves the menus empty rather than
                            // stale.
                            Menu.Clear();
                            SecondMenuStatus.Clear();
                            MenuRelation.Clear();
                            MenuReleatedQuestion.Clear();
                            if (string.IsNullOrEmpty(result))
                            {
                                // FirstMenuStatus is set to GetFailed only for an empty reply. The
                                // marker case below leaves FirstMenuStatus unchanged and raises an
                                // InvalidToken event instead.
                                this.FirstMenuStatus = MenuStatus.GetFailed;
                            }
                            else if (result.Contains("需要登录"))
                            {
                                // With no ClickSend subscribers, an invalid token has no visible
                                // effect here apart from the emptied menu caches.
                                if (ClickSend != null)
                                {
                                    // The InvalidToken event is raised with this control as its
                                    // sender and false as its extra argument, the same in every
                                    // branch that checks the marker.
                                    About.ClickMoreItemEventArgs item = new About.ClickMoreItemEventArgs(About.ClickMoreType.InvalidToken, false);
                                    ClickSend.Invoke(this, item);
                                }
                            }
                            else
                            {
                                List<Func.MenuInfo> _Menu = new List<Func.MenuInfo>();
                                // The empty list created just above is replaced at once by the
                                // list that Func.InitMenu parses from the reply.
                                _Menu = Func.InitMenu(result);
                                List<string> MenuFirstName = new List<string>();
                                for (int i = 0; i < _Menu.Count; i++)
                                {
                                    // Duplicate names keep only their first id and question,
                                    // because these dictionaries are keyed by name.
                                    if (!MenuRelation.ContainsKey(_Menu[i].name))
                                    {
                                        MenuRelation.Add(_Menu[i].name, _Menu[i].id);
                                        MenuReleatedQuestion.Add(_Menu[i].name, _Menu[i].question);
                                        // Every newly seen first-level name starts in
                                        // SecondMenuStatus as Init, until its own second-level
                                        // fetch reports Normal or NoResult.
                                        SecondMenuStatus.Add(_Menu[i].name, MenuStatus.Init);
                                    }
                                }
                                if (_Menu.Count > 0)
                                {
                                    // FirstMenuStatus becomes Normal as soon as at least one entry
                                    // came back, even though only the first entry is loaded
                                    // further.
                                    this.FirstMenuStatus = MenuStatus.Normal;
                                    if (Menu.ContainsKey(_Menu[0].name) && Menu[_Menu[0].name] != null)
                                    {
                                        Menu[_Menu[0].name].Clear();
                                    }
                                    // Only the first top-level entry is put into Menu and shown,
                                    // and only its second level is queued. The other entries are
                                    // recorded only in MenuRelation, MenuReleatedQuestion and
                                    // SecondMenuStatus. Because Menu was cleared above, this Add
                                    // does not collide.
                                    Menu.Add(_Menu[0].name, null);
                                    MenuFirstName.Add(_Menu[0].name);
                                    // The first-level item is added only for the Type1 layout and
                                    // only when MenuClassify1 exists. The call is made directly
                                    // from this thread.
                                    if (MenuClassify1 != null && ShowType1 == ChatType.Type1)
                                    {
                                        MenuClassify1.AddFirstItem(MenuFirstName);
                                    }
                                    // The follow-up task carries the first entry's name and id for
                                    // the GetMenuSecond branch, which uses them as its Menu key
                                    // and as the pid it requests.
                                    Task mTask = new Task(TaskType.GetMenuSecond, _Menu[0].name, _Menu[0].id);
                                    // Enqueuing from the worker itself means the second-level
                                    // fetch runs on a later pass of this same loop. It is enqueued
                                    // without taking obj.
                                    Question.Enqueue(mTask);
                                }
                                else
                                {
                                    // NoResult is kept apart from GetFailed, so the status shows
                                    // that the server answered with an empty menu rather than not
                                    // answering.
                                    FirstMenuStatus = MenuStatus.NoResult;
                                }
                            }
                            // The panel is refreshed in every outcome (failure, no result, login
                            // required or success), but only for the Type1 layout.
                            if (this.ShowType1 == ChatType.Type1)
                            {
                                // ShowPanel runs after the status has been set, so whatever it
                                // shows reflects the outcome of this fetch.
                                ShowPanel();
                            }
                        }
                        //获取知识库二级目录
                        if (task.mTaskType == TaskType.GetMenuSecond)
                        {
                            // pid set to the first-level id with num 2 asks for the children of
                            // that menu entry.
                            string rtQuestionUrl = Func.Search + "/robot/general/tAiRobotMenu/windows/queryRobotMenuListThroughModuleIdBySql";
                            string jsonstr = JsonConvert.SerializeObject(new Dictionary<object, object>
                            {
                                { "memId", Convert.ToInt32(Func.PersonInfo.memId) },
                                { "ppId",Convert.ToInt32(companyid)},
                                { "token",  Func.PersonInfo.token },
                                { "moduleId", Convert.ToInt32(robotid) },
                                { "pid",task.Menuid},
                                { "num", 2},
                            });
                            string result = http.HttpPost(rtQuestionUrl, jsonstr);
                            // status begins as GetFailed and stays there for an empty reply and
                            // for the login-marker case. Only a parsed reply changes it.
                            MenuStatus status = MenuStatus.GetFailed;
                            // Menu always gets an entry for this first-level name before the
                            // response is checked. The entry is either emptied or added as null,
                            // so later lookups by name do not throw.
                            if (Menu.ContainsKey(task.MenuFirstName))
                            {
                                if (Menu[task.MenuFirstName] != null)
                                {
                                    Menu[task.MenuFirstName].Clear();
                                }
                            }
                            else
                            {
                                // After this block the name is certainly a key in Menu, either
                                // emptied or null, so the indexing below does not throw
                                // KeyNotFoundException.
                                Menu.Add(task.MenuFirstName, null);
                            }
                            // An empty response leaves status at GetFailed and does not touch
                            // SecondMenuStatus, so that entry keeps its previous state.
                            if (string.IsNullOrEmpty(result))
                            {
                                status = MenuStatus.GetFailed;
                            }
                            else if (result.Contains("需要登录"))
                            {
                                // In the marker case status remains GetFailed, so the no-menu
                                // panel below can still be shown for the current entry.
                                if (ClickSend != null)
                                {
                                    About.ClickMoreItemEventArgs item = new About.ClickMoreItemEventArgs(About.ClickMoreType.InvalidToken, false);
                                    ClickSend.Invoke(this, item);
                                }
                            }
                            else
                            {
                                List<Func.MenuInfo> _Menu = new List<Func.MenuInfo>();
                                _Menu = Func.InitMenu(result);
                                // A null placeholder is replaced by a real list before any
                                // children are added.
                                if (Menu[task.MenuFirstName] == null)
                                {
                                    Menu[task.MenuFirstName] = new List<MenuQuestion>();
                                }
                                List<string> Menusecondname = new List<string>();
                                if (_Menu.Count > 0)
                                {
                                    status = MenuStatus.Normal;
                                    for (int i = 0; i < _Menu.Count; i++)
                                    {
                                        // Each child keeps its own name, question and questions
                                        // list, which MenuQuestion groups under the first-level
                                        // key.
                                        MenuQuestion mMenu = new MenuQuestion(_Menu[i].name, _Menu[i].question, _Menu[i].questions);
                                        if (Menu.ContainsKey(task.MenuFirstName))
                                        {
                                            Menu[task.MenuFirstName].Add(mMenu);
                                        }
                                        // Menusecondname collects only the child names, in the
                                        // order the server returned them, for display in the menu
                                        // strip.
                                        Menusecondname.Add(_Menu[i].name);
                                    }
                                    // The SecondMenuStatus indexer adds the key if it is missing
                                    // or overwrites it, so this assignment works even when the
                                    // first-level entry was never registered.
                                    SecondMenuStatus[task.MenuFirstName] = MenuStatus.Normal;
                                    if (MenuClassify1 != null && ShowType1 == ChatType.Type1)
                                    {
                                        // The sub-item update happens only through Invoke, that
                                        // is, only when this code runs off the UI thread.
                                        if (ShowType1 == ChatType.Type1 && InvokeRequired)
                                        {
                                            this.Invoke(new EventHandler(delegate
                                            {
                                                // The menu strip is fixed at 108 pixels and anchored
                                                // to the bottom of the control. panelNoMenu is
                                                // hidden because there are now entries to show.
                                                MenuClassify1.Height = 108;
                                                // For example, a control 600 pixels tall places the
                                                // strip's top edge at y = 492.
                                                MenuClassify1.Location = new Point(0, this.Height - 108);
                                                panelNoMenu.Visible = false;
                                                // AddSubitem receives the first-level name and its
                                                // child names, so the strip can attach the children
                                                // to the right parent entry.
                                                MenuClassify1.AddSubitem(task.MenuFirstName, Menusecondname);
                                            }));

                                        }
                                    }
                                }
                                else
                                {
                                    status = MenuStatus.NoResult;
                                    // An empty child list records NoResult both in the local
                                    // status and in SecondMenuStatus for this name.
                                    SecondMenuStatus[task.MenuFirstName] = MenuStatus.NoResult;
                                }
                            }
                            // The "no menu" panel is shown only if the user is still looking at
                            // this same first-level entry. A late reply for another entry must not
                            // overwrite the current view.
                            if (MenuClassify1 != null && ShowType1 == ChatType.Type1)
                            {
                                // GetMenuFirstName gives the entry the strip currently has
                                // selected. It is compared by string equality with the task's
                                // first-level name.
                                if (MenuClassify1.GetMenuFirstName() == task.MenuFirstName)
                                {
                                    // Both GetFailed and NoResult count as not Normal, so either
                                    // one brings up the no-menu panel for the current entry.
                                    if (status != MenuStatus.Normal)
                                    {
                                        if (InvokeRequired)
                                        {
                                            this.Invoke(new EventHandler(delegate
                                            {
                                                panelNoMenu.Visible = true;
                                                // ShowMenuStatus receives both the first-level
                                                // status and this second-level status, so the panel
                                                // can reflect either failure.
                                                ShowMenuStatus(FirstMenuStatus, status);
                                            }));
                                        }
                                    }
                                }
                            }
                        }
                        //获取知识库答案
                        if (task.mTaskType == TaskType.GetQuestionID)
                        {
                            // This inner try swallows every error without logging, unlike the
                            // outer catch, so a failure while fetching an answer leaves no trace
                            // in the log.
                            try
                            {
                                // In this task MenuFirstName carries the question text sent as the
                                // questions parameter, not a menu name.
                                string question = task.MenuFirstName;
                                // This request goes to the Func.Chat host using GET, while the
                                // menu and question requests go to Func.Search using POST.
                                string vUrl = Func.Chat + "/Robot/question/listQuestionByMenuIds";
                                // For example, question "abc" gives the query string
                                // "questions=abc". The text is appended as it is, without
                                // encoding.
                                string params1 = "questions=" + question;
                                string result = http.HttpGet1(vUrl, params1);
                                if (!string.IsNullOrEmpty(result))
                                {
                                    // The marker check runs only on a non-empty reply. An empty
                                    // reply ends the task with no bubble and no record.
                                    if (result.Contains("需要登录"))
                                    {
                                        if (ClickSend != null)
                                        {
                                            About.ClickMoreItemEventArgs item = new About.ClickMoreItemEventArgs(About.ClickMoreType.InvalidToken, false);
                                            ClickSend.Invoke(this, item);
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            string RurelUrl = "";
                                            string finaResult = "";
                                            // InitQuestionAndAnswer fills the answer text. An
                                            // empty answer falls back to DefaultAnswer, so a reply
                                            // bubble is always shown.
                                            InitQuestionAndAnswer(result,ref RurelUrl, ref finaResult);
                                            // The answer with its newlines kept is what the bubble
                                            // shows, what the record stores and what the sendchat
                                            // event carries.
                                            string finaanswer = finaResult;
                                            if (string.IsNullOrEmpty(finaanswer))
                                            {
                                                finaanswer = DefaultAnswer;
                                            }
                                            string datetime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                            // This bubble receives robotname in the constructor
                                            // slot where the image and voice branches pass
                                            // MooduleName.
                                            _ChatPanel.Chatpanel11.ChatListItem11 ChatListItem41 = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.RightPictureText, finaanswer, robotimage, robotid, robotname, datetime, 1);
                                            List<string> releatedurl = new List<string>();
                                            //判断是否含有url
                                            string newAnswer = finaanswer;
                                            if (!string.IsNullOrEmpty(finaanswer))
                                            {
                                                // newAnswer drops newlines. It is used both to
                                                // locate URLs and as the text saved in the company
                                                // summary node.
                                                newAnswer = finaanswer.Replace("\n", "");
                                            }
                                            // JudgeUrl scans finaanswer with its newlines kept, so
                                            // the positions found below refer to the same text the
                                            // bubble shows.
                                            JudgeUrl(finaanswer,ref releatedurl);
                                            if (releatedurl.Count > 0)
                                            {
                                                if (releatedurl != null && releatedurl.Count > 0)
                                                {
                                                    // Each found URL is mapped as start index to
                                                    // inclusive end index. For example, a 20-character
                                                    // URL at index 10 maps 10 to 29, and Substring(10,
                                                    // 29 - 10 + 1) takes it back out. A URL found twice
                                                    // takes its next place. IndexOf gives -1
                                                    // when a URL is not found in the text.
                                                    Dictionary<int, int> LocationIndex = new Dictionary<int, int>();
                                                    for (int i = 0; i < releatedurl.Count; i++)
                                                    {
                                                        // IndexOf finds the first occurrence. When that
                                                        // start is already taken, the while loop searches
                                                        // again from one position later, so a URL listed
                                                        // twice gets two different starts.
                                                        int index = finaanswer.IndexOf(releatedurl[i]);
                                                        while (LocationIndex.ContainsKey(index))
                                                        {
                                                            index = finaanswer.IndexOf(releatedurl[i], index + 1);
                                                        }
                                                        int releatedurllength = releatedurl[i].Length;
                                                        // The value is the inclusive end index. For example,
                                                        // a 5-character URL starting at 3 is stored as 3
                                                        // mapped to 7.
                                                        LocationIndex.Add(index, releatedurllength + index - 1);
                                                    }
                                                    // The map is sorted by start index so that the
                                                    // rebuilt ReleatedUrl list and
                                                    // ReleatedUrlLocationIndex follow the order of the
                                                    // text.
                                                    Dictionary<int, int> _LocationIndex = LocationIndex.OrderBy(o => o.Key).ToDictionary(o => o.Key, p => p.Value);
                                                    // The bubble receives the sorted start-to-end map,
                                                    // which pairs with the ReleatedUrl list rebuilt just
                                                    // below.
                                                    ChatListItem41.ReleatedUrlLocationIndex = _LocationIndex;
                                                    releatedurl.Clear();
                                                    foreach (int he in _LocationIndex.Keys)
                                                    {
                                                        // The URLs are read back out of the text itself, so
                                                        // the rebuilt list follows the order of the text,
                                                        // with one entry per stored position.
                                                        string Url1 = finaanswer.Substring(he, _LocationIndex[he] - he + 1);
                                                        releatedurl.Add(Url1);
                                                    }
                                                }
                                                ChatListItem41.ReleatedUrl = releatedurl;
                                            }
                                            ChatListItem41.Nickname = robotname;
                                            // As in the other branches, the item is added through
                                            // Invoke when this runs on the worker, and the title is
                                            // read there too.
                                            string title = "";
                                            if (InvokeRequired)
                                            {
                                                this.Invoke(new EventHandler(delegate
                                                {
                                                    _ChatPanel1.RealVScrollPos = "1";
                                                    _ChatPanel1.Items.Add(ChatListItem41);
                                                    title = labeltitle.Text;
                                                }));
                                            }
                                            else
                                            {
                                                _ChatPanel1.RealVScrollPos = "1";
                                                _ChatPanel1.Items.Add(ChatListItem41);
                                                title = labeltitle.Text;
                                            }
                                            // Three records are written for each answer: the
                                            // company list summary line, "title:answer", with
                                            // newlines removed; the full robot chat record, with
                                            // millisecond time; and the sendchat event to the
                                            // host.
                                            XmlHelper4.UpdateCommlyCompanyNode(Func.database, Func.MyConcerdCompanyTabelName, companyid, title + ":" + newAnswer, datetime);
                                            // The chat record uses a time with milliseconds, while
                                            // the summary node and the event use the
                                            // second-precision datetime.
                                            string time1 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");

                                            // The record stores the full answer with no link,
                                            // since the two trailing string arguments are empty
                                            // here.
                                            XmlHelper4.RobotChatRecord mContent = new XmlHelper4.RobotChatRecord(companyid, robotid, finaanswer, time1, 0, "", "");
                                            XmlHelper4.AddNewRecordToRobot(Func.robottabelname, mContent, Func.database);
                                            if (ClickSend != null)
                                            {
                                                // The event is raised with a null sender. Its text
                                                // keeps the newlines of finaanswer, whereas the
                                                // ManualQuestion branch sends text with the newlines
                                                // removed.
                                                ClickSend.Invoke(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.sendchat, title + ":" + finaanswer, companyid, datetime, companyname, robotid, robotname));
                                            }
                                        }
                                        catch
                                        {

                                        }
                                    }
                                }
                            }
                            catch
                            {

                            }
                        }
                        //获取相关问题
                        if (task.mTaskType == TaskType.GetReleatedQuestion)
                        {
                            // robotid is captured before the request. If the user switches robot
                            // while it is in flight, the comparison after parsing drops the stale
                            // result.
                            string reid = robotid;
                            // Related questions use the same endpoint and body as ManualQuestion.
                            // The two differ in what they do with the reply.
                            string Url = Func.Search + "/robot/general/tAiRobot/queryQuestionByBrain";
                            string jsonstr = JsonConvert.SerializeObject(new Dictionary<object, object>{
                            { "memId", Convert.ToInt32(Func.PersonInfo.memId) },
                            { "ppId", Convert.ToInt32(companyid)},
                            { "token",  Func.PersonInfo.token },
                            { "moduleId", Convert.ToInt32(robotid) },
                            { "text", task.question},
                            });
                            string result1 = http.HttpPost(Url, jsonstr);
                            string FinalAnswer = DefaultAnswer;
                            if (!string.IsNullOrEmpty(result1))
                            {
                                if (result1.Contains("需要登录"))
                                {
                                    if (ClickSend != null)
                                    {
                                        About.ClickMoreItemEventArgs item = new About.ClickMoreItemEventArgs(About.ClickMoreType.InvalidToken, false);
                                        ClickSend.Invoke(this, item);
                                    }
                                }
                                else
                                {
                                    // Releatedquestion is the control's shared list. It is cleared
                                    // and refilled here before the robot check, and it is read
                                    // later inside the Invoke delegate.
                                    this.Releatedquestion.Clear();
                                    string outUrl1 = "";
                                    // InitAnswer fills the shared list by ref and returns the
                                    // parsed answer, which replaces the raw reply in result1. The
                                    // empty-or-not test below is then applied to this parsed text.
                                    result1 = InitAnswer(result1, ref this.Releatedquestion, ref outUrl1);
                                    if (robotid != reid)
                                    {
                                        // Dropping a stale result here skips the UI update, but
                                        // the shared list has already been refilled by InitAnswer.
                                        continue;
                                    }
                                    if (InvokeRequired)
                                    {
                                        this.Invoke(new EventHandler(delegate
                                        {
                                            // The list is cleared first, so each reply replaces
                                            // the earlier set of related questions instead of
                                            // being appended to it.
                                            relatedIssues2.Items.Clear();
                                            _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem RelatedIssuesItem1 = new _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem("相关问题");
                                            relatedIssues2.Items.Add(RelatedIssuesItem1);
                                            // At most five related questions are shown under the
                                            // "相关问题" header. Fewer are shown when fewer came back,
                                            // and only the header when the parsed answer is empty.
                                            int count1 = 5;
                                            if (!string.IsNullOrEmpty(result1))
                                            {
                                                // For example, 3 questions shows 3 and 8 questions
                                                // shows 5. Using <= rather than < makes no
                                                // difference when the count is exactly 5.
                                                if (this.Releatedquestion.Count <= 5)
                                                {
                                                    count1 = this.Releatedquestion.Count;
                                                }
                                                for (int i = 0; i < count1; i++)
                                                {
                                                    _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem RelatedIssuesItem = new _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem(this.Releatedquestion[i]);
                                                    relatedIssues2.Items.Add(RelatedIssuesItem);
                                                }
                                            }
                                        }));
                                    }
                                    else
                                    {
                                        // This branch runs on the UI thread and fills
                                        // relatedIssues2 the same way, with at most five questions
                                        // under the header.
                                        relatedIssues2.Items.Clear();
                                        _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem RelatedIssuesItem1 = new _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem("相关问题");
                                        relatedIssues2.Items.Add(RelatedIssuesItem1);
                                        if (!string.IsNullOrEmpty(result1))
                                        {
                                            int count1 = 5;
                                            if (this.Releatedquestion.Count <= 5)
                                            {
                                                count1 = this.Releatedquestion.Count;
                                            }
                                            for (int i = 0; i < count1; i++)
                                            {
                                                _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem RelatedIssuesItem = new _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem(this.Releatedquestion[i]);
                                                relatedIssues2.Items.Add(RelatedIssuesItem);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        //获取常用问题
                        if (task.mTaskType == TaskType.GetCommonlyQuestion)
                        {
                            // Asks for the top 10 common questions, of which at most five are
                            // shown under "常用问题".
                            string CommonlyUrl = Func.Search + "/robot/general/tAiQuestion/windows/queryQuestionByTopListBySql";
                            // The variable Commonresult holds the request body here, not the
                            // reply. num 10 asks the server for the top ten questions.
                            string Commonresult = JsonConvert.SerializeObject(new Dictionary<object, object>
                            {
                                { "memId", Convert.ToInt32(Func.PersonInfo.memId) },
                                { "ppId",Convert.ToInt32(companyid)},
                                { "token",  Func.PersonInfo.token },
                                { "moduleId", Convert.ToInt32(robotid) },
                                { "num", 10},
                            });
                            // The reply is parsed by InitCommonlyQuestion into plain question
                            // strings.
                            string result1 = http.HttpPost(CommonlyUrl, Commonresult);
                            List<string> CommonlyQuestion = new List<string>();
                            // When the response is empty, the loop waits half a second and skips
                            // the task, so the list keeps its previous contents and the task is
                            // not retried.
                            if (string.IsNullOrEmpty(result1))
                            {
                                Thread.Sleep(500);
                                continue;
                            }
                            // The empty list created above is replaced by the parsed result, which
                            // can still hold no entries.
                            CommonlyQuestion = InitCommonlyQuestion(result1);
                            if (InvokeRequired)
                            {
                                this.Invoke(new EventHandler(delegate
                                {
                                    // Common questions go into relatedIssues1, while related
                                    // questions go into relatedIssues2, so the two lists are kept
                                    // apart.
                                    relatedIssues1.Items.Clear();
                                    _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem RelatedIssuesItem1 = new _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem("常用问题");
                                    relatedIssues1.Items.Add(RelatedIssuesItem1);
                                    int count1 = 5;
                                    // For example, 8 parsed questions show 5, 3 show 3 and 0 show
                                    // only the header.
                                    if (CommonlyQuestion.Count < count1)
                                    {
                                        count1 = CommonlyQuestion.Count;
                                    }
                                    for (int i = 0; i < count1; i++)
                                    {
                                        _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem RelatedIssuesItem = new _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem(CommonlyQuestion[i]);
                                        relatedIssues1.Items.Add(RelatedIssuesItem);
                                    }
                                }));
                            }
                            else
                            {
                                relatedIssues1.Items.Clear();
                                _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem RelatedIssuesItem1 = new _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem("常用问题");
                                relatedIssues1.Items.Add(RelatedIssuesItem1);
                                int count1 = 5;
                                if (CommonlyQuestion.Count < count1)
                                {
                                    count1 = CommonlyQuestion.Count;
                                }
                                for (int i = 0; i < count1; i++)
                                {
                                    _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem RelatedIssuesItem = new _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem(CommonlyQuestion[i]);
                                    relatedIssues1.Items.Add(RelatedIssuesItem);
                                }
                            }
                        }
                        if (task.mTaskType == TaskType.ManualQuestion)
                        {
                            // Same capture-and-compare as for related questions: the reply is
                            // discarded if robotid changed while the request was running.
                            string reid = robotid;
                            string Url = Func.Search + "/robot/general/tAiRobot/queryQuestionByBrain";
                            string jsonstr = JsonConvert.SerializeObject(new Dictionary<object, object>{
                                { "memId", Convert.ToInt32(Func.PersonInfo.memId) },
                                { "ppId", Convert.ToInt32(companyid)},
                                { "token",  Func.PersonInfo.token },
                                { "moduleId", Convert.ToInt32(robotid) },
                                { "text", task.question},
                                });
                            // Unlike GetReleatedQuestion, this branch does not test the reply for
                            // emptiness before checking it for the login marker.
                            string result1 = http.HttpPost(Url, jsonstr);
                            // This local list shadows the field of the same name. Manual questions
                            // never touch the shared Releatedquestion.
                            List<string> Releatedquestion = new List<string>();
                            string FinalAnswer = DefaultAnswer;
                            // datetime is taken after the reply arrives and is used for the
                            // bubble, the summary node and the sendchat event.
                            string datetime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            // When the login marker is present, no bubble is added, nothing is
                            // sent and nothing is recorded for this question.
                            if (result1.Contains("需要登录"))
                            {
                                if (ClickSend != null)
                                {
                                    About.ClickMoreItemEventArgs item = new About.ClickMoreItemEventArgs(About.ClickMoreType.InvalidToken, false);
                                    ClickSend.Invoke(this, item);
                                }
                            }
                            else
                            {
                                Releatedquestion.Clear();
                                string outUrl = "";
                                FinalAnswer = DefaultAnswer;
                                // InitAnswer returns the parsed answer and fills the local related
                                // list and outUrl, which are all used below.
                                result1 = InitAnswer(result1, ref Releatedquestion, ref outUrl);
                                if (robotid != reid)
                                {
                                    continue;
                                }
                                // A literal "null" string, as well as an empty answer, leaves
                                // FinalAnswer at DefaultAnswer.
                                if (!string.IsNullOrEmpty(result1) && result1 != "null")
                                {
                                    FinalAnswer = result1;
                                }
                                // In both branches the same steps follow: show the bubble, mark
                                // URLs, send the answer, save records, raise sendchat, then
                                // refresh related questions.
                                if (InvokeRequired)
                                {
                                    this.Invoke(new EventHandler(delegate
                                    {
                                        // The bubble is built inside the delegate, so it is
                                        // created on the UI thread that owns the list.
                                        _ChatPanel.Chatpanel11.ChatListItem11 ChatListItem41 = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.RightPictureText, FinalAnswer, robotimage, robotid, MooduleName, datetime, 1);
                                        ChatListItem41.Nickname = robotname;
                                        _ChatPanel1.RealVScrollPos = "1";
                                        _ChatPanel1.Items.Add(ChatListItem41);
                                        // Spaces are stripped from the link before it is used. An
                                        // empty link means no LinkUrl and no suffix on the sent
                                        // message.
                                        outUrl = outUrl.Replace(" ", "");
                                        if (!string.IsNullOrEmpty(outUrl))
                                        {
                                            ChatListItem41.LinkUrl = outUrl;
                                        }
                                        List<string> releatedurl = new List<string>();
                                        //判断是否含有url
                                        JudgeUrl(FinalAnswer,ref releatedurl);
                                        if (releatedurl.Count > 0)
                                        {
                                            if (releatedurl != null && releatedurl.Count > 0)
                                            {
                                                Dictionary<int, int> LocationIndex = new Dictionary<int, int>();
                                                string newAnswer = FinalAnswer;
                                                if (!string.IsNullOrEmpty(FinalAnswer))
                                                {
                                                    newAnswer = FinalAnswer.Replace("\n", "");
                                                }
                                                for (int i = 0; i < releatedurl.Count; i++)
                                                {
                                                    // The same start search as in the answer branch: a
                                                    // repeated URL moves on to its next occurrence in
                                                    // FinalAnswer.
                                                    int index = FinalAnswer.IndexOf(releatedurl[i]);
                                                    while (LocationIndex.ContainsKey(index))
                                                    {
                                                        index = FinalAnswer.IndexOf(releatedurl[i], index + 1);
                                                    }
                                                    int releatedurllength = releatedurl[i].Length;
                                                    LocationIndex.Add(index, releatedurllength + index - 1);
                                                }
                                                // Sorting by start index keeps the stored positions
                                                // and the rebuilt URL list in the order of the text.
                                                Dictionary<int, int> _LocationIndex = LocationIndex.OrderBy(o => o.Key).ToDictionary(o => o.Key, p => p.Value);
                                                ChatListItem41.ReleatedUrlLocationIndex = _LocationIndex;
                                                releatedurl.Clear();
                                                foreach (int he in _LocationIndex.Keys)
                                                {
                                                    string Url1 = FinalAnswer.Substring(he, _LocationIndex[he] - he + 1);
                                                    releatedurl.Add(Url1);
                                                }
                                            }
                                            ChatListItem41.ReleatedUrl = releatedurl;
                                        }
                                        DateTime dt = new DateTime(1970, 1, 1, 8, 0, 0);
                                        TimeSpan ts = DateTime.Now - dt;
                                        // A fresh stamp is taken for the outgoing answer, from the
                                        // same UTC+8-based epoch as the other messages.
                                        long stamptime = Convert.ToInt64(ts.TotalMilliseconds);
                                        string finala = FinalAnswer;
                                        if (!string.IsNullOrEmpty(outUrl))
                                        {
                                            // When a link exists, it travels inside the sent text
                                            // wrapped as "#$#link#$#". For example, "Hi" with link
                                            // "a/b" becomes "Hi#$#a/b#$#". The locally shown item
                                            // keeps the plain answer and carries the link
                                            // separately in LinkUrl.
                                            finala = FinalAnswer + "#$#" + outUrl + "#$#";
                                        }
                                        // Only the sent copy contains the #$# link wrapper. The
                                        // bubble, the summary node and the stored record use
                                        // FinalAnswer without it.
                                        string searchterm = JsonConvert.SerializeObject(new RobotMessageSend(finala, Convert.ToInt32(companyid), robotid, stamptime, (int)msgLX.txt, companyname, Func.PersonInfo.token, MooduleName));
                                        byte[] bc = Encoding.UTF8.GetBytes(searchterm);
                                        byte[] vbuffer = Encoding.UTF8.GetBytes("sendRobotMsg");
                                        // Unlike GetQuestionID, which only saves the answer and
                                        // raises sendchat, this branch also sends the answer to
                                        // the other side through Service.Request.
                                        Service.Request(ServiceCMDCode.solnotra_Robot_MessageComMsg, "MessageApp.notifyComMsg", vbuffer, Func.PersonInfo.token, bc);
                                        string newAnswer1 = FinalAnswer.Replace("\n", "");
                                        // labeltitle.Text is read inside the delegate on the UI
                                        // thread. For example, title "Help" with answer "a\nb"
                                        // saves "Help:ab".
                                        XmlHelper4.UpdateCommlyCompanyNode(Func.database, Func.MyConcerdCompanyTabelName, companyid, labeltitle.Text + ":" + newAnswer1, datetime);
                                        string time1 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");

                                        // The stored record keeps the raw answer with its
                                        // newlines, plus outUrl, while the summary node and the
                                        // sendchat event get the newline-free text.
                                        XmlHelper4.RobotChatRecord mContent = new XmlHelper4.RobotChatRecord(companyid, robotid, FinalAnswer, time1, 0, outUrl, "");
                                        XmlHelper4.AddNewRecordToRobot(Func.robottabelname, mContent, Func.database);
                                        if (ClickSend != null)
                                        {
                                            // The sendchat text uses the answer with its newlines
                                            // removed, and the event is raised with a null sender,
                                            // as in the answer branch.
                                            ClickSend.Invoke(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.sendchat, labeltitle.Text + ":" + newAnswer1, companyid, datetime, companyname, robotid, robotname));
                                        }
                                        relatedIssues2.Items.Clear();
                                        _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem RelatedIssuesItem1 = new _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem("相关问题");
                                        relatedIssues2.Items.Add(RelatedIssuesItem1);
                                        // count1 starts at five and is lowered only when fewer
                                        // related questions came back.
                                        int count1 = 5;
                                        // Related questions are listed only when the parsed answer
                                        // was non-empty. Otherwise only the header is left.
                                        if (!string.IsNullOrEmpty(result1))
                                        {
                                            if (Releatedquestion.Count <= 5)
                                            {
                                                // For example, 2 related questions shows 2, and 7
                                                // shows the first 5 in the order InitAnswer returned
                                                // them.
                                                count1 = Releatedquestion.Count;
                                            }
                                            for (int i = 0; i < count1; i++)
                                            {
                                                _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem RelatedIssuesItem = new _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem(Releatedquestion[i]);
                                                relatedIssues2.Items.Add(RelatedIssuesItem);
                                            }
                                        }
                                    }));
                                }
                                else
                                {
                                    // Unlike the Invoke branch, this item is given robotname
                                    // rather than MooduleName in the same constructor position.
                                    _ChatPanel.Chatpanel11.ChatListItem11 ChatListItem41 = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.RightPictureText, FinalAnswer, robotimage, robotid, robotname, datetime, 1);
                                    ChatListItem41.Nickname = robotname;
                                    _ChatPanel1.RealVScrollPos = "1";
                                    _ChatPanel1.Items.Add(ChatListItem41);
                                    // The link's spaces are removed before it is shown, sent and
                                    // saved, so all three use the same cleaned value.
                                    outUrl = outUrl.Replace(" ", "");
                                    if (!string.IsNullOrEmpty(outUrl))
                                    {
                                        ChatListItem41.LinkUrl = outUrl;
                                    }
                                    List<string> releatedurl = new List<string>();
                                    //判断是否含有url
                                    JudgeUrl(FinalAnswer,ref releatedurl);
                                    if (releatedurl.Count > 0)
                                    {
                                        if (releatedurl != null && releatedurl.Count > 0)
                                        {
                                            Dictionary<int, int> LocationIndex = new Dictionary<int, int>();
                                            string newAnswer = FinalAnswer;
                                            if (!string.IsNullOrEmpty(FinalAnswer))
                                            {
                                                newAnswer = FinalAnswer.Replace("\n", "");
                                            }
                                            for (int i = 0; i < releatedurl.Count; i++)
                                            {
                                                // The same URL mapping as in the Invoke branch is
                                                // used, applied to FinalAnswer.
                                                int index = FinalAnswer.IndexOf(releatedurl[i]);
                                                while (LocationIndex.ContainsKey(index))
                                                {
                                                    index = FinalAnswer.IndexOf(releatedurl[i], index + 1);
                                                }
                                                int releatedurllength = releatedurl[i].Length;
                                                LocationIndex.Add(index, releatedurllength + index - 1);
                                            }
                                            Dictionary<int, int> _LocationIndex = LocationIndex.OrderBy(o => o.Key).ToDictionary(o => o.Key, p => p.Value);
                                            ChatListItem41.ReleatedUrlLocationIndex = _LocationIndex;
                                            releatedurl.Clear();
                                            foreach (int he in _LocationIndex.Keys)
                                            {
                                                string Url1 = FinalAnswer.Substring(he, _LocationIndex[he] - he + 1);
                                                releatedurl.Add(Url1);
                                            }
                                        }
                                        ChatListItem41.ReleatedUrl = releatedurl;
                                    }
                                    DateTime dt = new DateTime(1970, 1, 1, 8, 0, 0);
                                    TimeSpan ts = DateTime.Now - dt;
                                    // The stamp is computed just before sending, so it is later
                                    // than the displayed second-precision datetime.
                                    long stamptime = Convert.ToInt64(ts.TotalMilliseconds);
                                    string finala = FinalAnswer;
                                    if (!string.IsNullOrEmpty(outUrl))
                                    {
                                        finala = FinalAnswer + "#$#" + outUrl + "#$#";
                                    }
                                    // The sent text is FinalAnswer with the wrapped link appended
                                    // when outUrl is not empty.
                                    string searchterm = JsonConvert.SerializeObject(new RobotMessageSend(finala, Convert.ToInt32(companyid), robotid, stamptime, (int)msgLX.txt, companyname, Func.PersonInfo.token, MooduleName));
                                    byte[] bc = Encoding.UTF8.GetBytes(searchterm);
                                    byte[] vbuffer = Encoding.UTF8.GetBytes("sendRobotMsg");
                                    Service.Request(ServiceCMDCode.solnotra_Robot_MessageComMsg, "MessageApp.notifyComMsg", vbuffer, Func.PersonInfo.token, bc);
                                    string newAnswer1 = FinalAnswer.Replace("\n", "");
                                    // In this branch labeltitle.Text is read directly, because the
                                    // code is already running on the UI thread.
                                    XmlHelper4.UpdateCommlyCompanyNode(Func.database, Func.MyConcerdCompanyTabelName, companyid, labeltitle.Text + ":" + newAnswer1, datetime);
                                    string time1 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");

                                    // The record keeps the cleaned outUrl, so a reloaded answer
                                    // can get its link back.
                                    XmlHelper4.RobotChatRecord mContent = new XmlHelper4.RobotChatRecord(companyid, robotid, FinalAnswer, time1, 0, outUrl, "");
                                    XmlHelper4.AddNewRecordToRobot(Func.robottabelname, mContent, Func.database);

                                    if (ClickSend != null)
                                    {
                                        ClickSend.Invoke(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.sendchat, labeltitle.Text + ":" + newAnswer1, companyid, datetime, companyname, robotid, robotname));
                                    }
                                    // Related questions are rebuilt from the local list returned
                                    // by InitAnswer. The shared Releatedquestion field is left
                                    // unchanged.
                                    relatedIssues2.Items.Clear();
                                    _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem RelatedIssuesItem1 = new _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem("相关问题");
                                    relatedIssues2.Items.Add(RelatedIssuesItem1);
                                    int count1 = 5;
                                    if (!string.IsNullOrEmpty(result1))
                                    {
                                        // The same cap of five applies here. An empty parsed
                                        // answer leaves only the "相关问题" header.
                                        if (Releatedquestion.Count <= 5)
                                        {
                                            count1 = Releatedquestion.Count;
                                        }
                                        for (int i = 0; i < count1; i++)
                                        {
                                            _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem RelatedIssuesItem = new _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem(Releatedquestion[i]);
                                            relatedIssues2.Items.Add(RelatedIssuesItem);
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Errors are logged only when LogErrorWrite is on. The log tag names Chat44
                    // even though this control is Chat41.
                    if (Func.LogErrorWrite)
                    {
                        DateTime dt = DateTime.Now;
                        // Each log line is the time followed by the tag and the exception message,
                        // for example "14:05:09   Chat44UpdateChatList:" plus the message. The
                        // loop then continues with the next task.
                        Log.ErrorWrite(dt.ToString("HH:mm:ss") + "   Chat44UpdateChatList:" + ex.Message);
                    }
                }
            }

        }
    }
}
