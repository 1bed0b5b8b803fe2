/*
 * Handles the completion of each asynchronous query RobotChat starts through a QueryHandler
 * delegate: it ends the call to get the raw string result, reads the Task passed as async state
 * and branches on its task type. Upload branches notify the message service and echo the default
 * robot answer. Auth branches open a browser on a signed-in URL. Menu branches rebuild the shared
 * menu dictionaries, and a first-level reply starts a second-level query that re-enters this
 * callback. Answer branches add chat items, store records and fill the question lists, touching
 * controls through Invoke when off the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading;
using _CUSTOM_CONTROLS;
using solnotra.Tool;

namespace solnotra.RightPanel
{
    public partial class RobotChat : UserControl
    {
        /// <summary>
        /// Runs as the AsyncCallback given to QueryHandler.BeginInvoke, so for a delegate
        /// BeginInvoke it executes on a thread-pool thread after Query.QueryResult returns. The
        /// Task passed as AsyncState must be the same object the query received, because both the
        /// branch taken and all of its data come from it.
        /// </summary>
        private void CallBackUpdateUI(IAsyncResult result)
        {
            try
            {
                // The IAsyncResult of a delegate BeginInvoke is a remoting AsyncResult whose
                // AsyncDelegate is the QueryHandler instance. EndInvoke must be called on that
                // same instance to get the returned string, and it rethrows any exception the
                // query raised, which then lands in the catch at the bottom.
                QueryHandler query = (QueryHandler)((System.Runtime.Remoting.Messaging.AsyncResult)result).AsyncDelegate;
                string qresult = query.EndInvoke(result);
                // AsyncState holds the Task given as the last BeginInvoke argument. Its mTaskType
                // picks at most one of the branches below, because every if tests that same single
                // value.
                Task task = (Task)result.AsyncState;

                // Image upload completion. The reply string is only checked for emptiness here and
                // is not parsed.
                if (task.mTaskType == TaskType.UpLoadImage)
                {
                    // Only an empty result goes on. Any non-empty result ends the image branch
                    // with nothing sent or shown.
                    if (string.IsNullOrEmpty(qresult))
                    {
                        // The file name appears twice, followed by the size. For example, a.png at
                        // 200 by 100 gives img=a.png,a.png,200,100.
                        string senddata = "img=" + task.filename + "," + task.filename + "," + task.width + "," + task.height;
                        // Timestamps are the milliseconds from this fixed base DateTime to
                        // DateTime.Now, both local times. The value is recomputed before the
                        // second send, so that message carries an equal or later stamp.
                        DateTime dt = new DateTime(1970, 1, 1, 8, 0, 0);
                        long times = Convert.ToInt64((DateTime.Now - dt).TotalMilliseconds);

                        // The image reference is wrapped in a RobotMessageSend with company,
                        // robot, token and module name and then serialized to JSON. companyid must
                        // parse as an Int32, or Convert throws and the rest of the callback is
                        // skipped for the catch.
                        string sendreceiveinfo = JsonConvert.SerializeObject(new RobotMessageSend(senddata, Convert.ToInt32(companyid), robotid, times, 1, companyname, Func.PersonInfo.token, MooduleName));
                        byte[] senddata1 = System.Text.Encoding.UTF8.GetBytes(sendreceiveinfo);
                        byte[] intent = System.Text.Encoding.UTF8.GetBytes("sendRobotMsg");
                        // The JSON and the intent name go as UTF-8 byte arrays to the
                        // MessageApp.notifyComMsg request. The call is made on this callback
                        // thread, not through Invoke.
                        Service.Request(11, "MessageApp.notifyComMsg", intent, Func.PersonInfo.token, senddata1);


                        // The display time is formatted to the second. The stored record in the
                        // answer branches uses milliseconds instead.
                        DateTime datenow = DateTime.Now;
                        string datetime = datenow.ToString("yyyy-MM-dd HH:mm:ss");

                        // After the upload notice, the robot's DefaultAnswer is shown as a
                        // left-side item with the robot image, the module name and the current
                        // time.
                        var Defaultansweritem11 = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.left, DefaultAnswer, robotimage, robotid, MooduleName, datetime, 1);
                        Defaultansweritem11.Nickname = robotname;
                        // Chat panel items may only be changed on the thread that owns the
                        // control. Off that thread, the add is marshalled with Invoke, which
                        // blocks this callback until the UI thread has run it.
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new EventHandler(delegate
                            { _ChatPanel1.RealVScrollPos = "1"; _ChatPanel1.Items.Add(Defaultansweritem11); }));
                        }
                        else
                        {
                            _ChatPanel1.RealVScrollPos = "1"; _ChatPanel1.Items.Add(Defaultansweritem11);
                        }

                        // The same DefaultAnswer then goes out as a second notifyComMsg message,
                        // stamped after the UI add. Its payload differs from the first in the text
                        // and in the fifth constructor argument.
                        times = Convert.ToInt64((DateTime.Now - dt).TotalMilliseconds);
                        // 发送机器人文本
                        sendreceiveinfo = JsonConvert.SerializeObject(new RobotMessageSend(DefaultAnswer, Convert.ToInt32(companyid), robotid, times, 0, companyname, Func.PersonInfo.token, MooduleName));
                        senddata1 = System.Text.Encoding.UTF8.GetBytes(sendreceiveinfo);
                        intent = System.Text.Encoding.UTF8.GetBytes("sendRobotMsg");
                        Service.Request(11, "MessageApp.notifyComMsg", intent, Func.PersonInfo.token, senddata1);
                    }
                }
                else if (task.mTaskType == TaskType.UpLoadVoice)
                {
                    if (string.IsNullOrEmpty(qresult))
                    {
                        // The voice message is reported under its .amr name, so rec01.wav becomes
                        // rec01.amr. Replace changes every .wav in the name, not just the ending.
                        string ordering = task.filename.Replace(".wav", ".amr");
                        string filepath = System.IO.Path.Combine(Func.VoicePath, ordering);
                        // Any local file with the .amr name under Func.VoicePath is deleted before
                        // notifying. A failed delete, such as one on a locked file, is swallowed
                        // so the notification still goes out.
                        try
                        {
                            if (System.IO.File.Exists(filepath))
                            {
                                System.IO.File.Delete(filepath);
                            }
                        }
                        catch { }

                        // The reported text is the name plus YuYinTime, so rec01.amr with
                        // YuYinTime 5 gives recordFile=rec01.amr,5.
                        string senddata = "recordFile=" + ordering + "," + task.YuYinTime;
                        DateTime dt = new DateTime(1970, 1, 1, 8, 0, 0);
                        long times = Convert.ToInt64((DateTime.Now - dt).TotalMilliseconds);

                        string sendreceiveinfo = JsonConvert.SerializeObject(new RobotMessageSend(senddata, Convert.ToInt32(companyid), robotid, times, 1, companyname, Func.PersonInfo.token, MooduleName));
                        byte[] senddata1 = System.Text.Encoding.UTF8.GetBytes(sendreceiveinfo);
                        byte[] intent = System.Text.Encoding.UTF8.GetBytes("sendRobotMsg");
                        Service.Request(11, "MessageApp.notifyComMsg", intent, Func.PersonInfo.token, senddata1);

                        DateTime datenow = DateTime.Now;
                        string datetime = datenow.ToString("yyyy-MM-dd HH:mm:ss");

                        // From here the voice branch repeats the image branch: it shows
                        // DefaultAnswer, then sends it as a second message with a fresh timestamp.
                        var Defaultansweritem11 = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.left, DefaultAnswer, robotimage, robotid, MooduleName, datetime, 1);
                        Defaultansweritem11.Nickname = robotname;
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new EventHandler(delegate
                            { _ChatPanel1.RealVScrollPos = "1"; _ChatPanel1.Items.Add(Defaultansweritem11); }));
                        }
                        else
                        {
                            _ChatPanel1.RealVScrollPos = "1"; _ChatPanel1.Items.Add(Defaultansweritem11);
                        }

                        times = Convert.ToInt64((DateTime.Now - dt).TotalMilliseconds);
                        // 发送机器人文本
                        sendreceiveinfo = JsonConvert.SerializeObject(new RobotMessageSend(DefaultAnswer, Convert.ToInt32(companyid), robotid, times, 0, companyname, Func.PersonInfo.token, MooduleName));
                        senddata1 = System.Text.Encoding.UTF8.GetBytes(sendreceiveinfo);
                        intent = System.Text.Encoding.UTF8.GetBytes("sendRobotMsg");
                        Service.Request(11, "MessageApp.notifyComMsg", intent, Func.PersonInfo.token, senddata1);
                    }
                }
                // History paging. This starts a new if chain, but the chains cannot both match,
                // since the task has one type.
                if (task.mTaskType == TaskType.UpdateHistoryChat)
                {
                    // The 100 ms pause blocks the callback thread before the next page is
                    // requested.
                    Thread.Sleep(100);
                    // A further page is requested only while CurrentShowPage is below maxshowpage
                    // and a ClickSend handler is attached. Otherwise nothing happens.
                    if (CurrentShowPage < maxshowpage)
                    {
                        if (ClickSend != null)
                        {
                            About.ClickMoreItemEventArgs earg = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryChatHistory, "");
                            // QueryFinish is cleared before the event is raised, and QueryDateTime
                            // and timer2 are set, so code that watches them sees a query in
                            // progress.
                            this.QueryFinish = false;
                            earg.IsQun = false;
                            earg.companyid = companyid;
                            earg.robotid = robotid;
                            DateTime dt = new DateTime(1970, 1, 1, 8, 0, 0);
                            // The paging key is CurrentShowMsgid read as a date and converted to
                            // milliseconds from the same base as the send timestamps. A value
                            // Convert.ToDateTime cannot parse throws and is only logged.
                            long times = Convert.ToInt64((Convert.ToDateTime(CurrentShowMsgid) - dt).TotalMilliseconds);
                            earg.submitcontent = Convert.ToString(times);
                            QueryDateTime = DateTime.Now;
                            timer2.Start();
                            // ClickSend is raised on this callback thread, not through Invoke,
                            // with IsQun false and the current company and robot ids.
                            ClickSend(this, earg);
                        }
                    }
                }
                else if (task.mTaskType == TaskType.OpenExamApproveDetail)
                {
                    // A result containing the login-required text 需要登录 raises an InvalidToken
                    // event for the host instead of opening anything.
                    if (qresult.Contains("需要登录"))
                    {
                        if (ClickSend != null)
                        {
                            About.ClickMoreItemEventArgs earg = new About.ClickMoreItemEventArgs(About.ClickMoreType.InvalidToken, false);
                            ClickSend(this, earg);
                        }
                    }
                    else if (!string.IsNullOrEmpty(qresult) && qresult.Contains("authCode"))
                    {
                        string authurl = "";
                        // The authCode sits one level down. params is turned into text and parsed
                        // again, which works whether params holds a JSON object or a string
                        // containing JSON.
                        JObject robot = JObject.Parse(qresult);
                        qresult = robot["params"].ToString();
                        robot = JObject.Parse(qresult);
                        string authcode = robot["authCode"].ToString();

                        // The code is appended after &, so rawurl must already carry a query
                        // string. For example, rawurl P?id=7 and code abc give
                        // P?id=7&authcode=abc.
                        authurl = task.rawurl + "&authcode=" + authcode;

                        // The browser at task.chromepath is started with the URL as one quoted
                        // argument. Each double quote inside the URL becomes %22, so it cannot end
                        // that argument early.
                        Process.Start(task.chromepath, "\"" + authurl.Replace("\"", "%22") + "\"");
                    }
                }
                else if (task.mTaskType == TaskType.GetModule)
                {
                    if (qresult.Contains("需要登录"))
                    {
                        if (ClickSend != null)
                        {
                            About.ClickMoreItemEventArgs earg = new About.ClickMoreItemEventArgs(About.ClickMoreType.InvalidToken, false);
                            ClickSend(this, earg);
                        }
                    }
                    else if (!string.IsNullOrEmpty(qresult) && qresult.Contains("authCode"))//存在免登模块
                    {
                        string authurl = "";
                        JObject robot = JObject.Parse(qresult);
                        qresult = robot["params"].ToString();
                        robot = JObject.Parse(qresult);
                        string authcode = robot["authCode"].ToString();
                        // Two URL shapes are built. If moduleurl contains http, the code becomes
                        // the first parameter of rawurl, so P gives P?authcode=abc. Otherwise
                        // Func.OpenUrl is joined directly with authcode=, so it must end where a
                        // parameter can follow, and rawurl is passed as redirecturl.
                        if (task.moduleurl.Contains("http"))
                        {
                            authurl = task.rawurl + "?authcode=" + authcode;
                        }
                        else
                        {
                            authurl = Func.OpenUrl + "authcode=" + authcode + "&redirecturl=" + task.rawurl;
                        }

                        Process.Start(task.chromepath, "\"" + authurl.Replace("\"", "%22") + "\"");
                    }
                }
                if (task.mTaskType == TaskType.GetMenuFirst)
                {
                    // All four menu dictionaries are emptied before the reply is checked. A failed
                    // or login-required reply therefore leaves no previous menu data behind.
                    Menu.Clear();
                    SecondMenuStatus.Clear();
                    MenuRelation.Clear();
                    MenuReleatedQuestion.Clear();

                    if (string.IsNullOrEmpty(qresult))
                    {
                        // FirstMenuStatus records the first-level outcome for ShowMenuStatus:
                        // GetFailed on an empty reply, Normal with items, NoResult on an empty
                        // list. The login-required path leaves it unchanged.
                        FirstMenuStatus = MenuStatus.GetFailed;
                    }
                    else if (qresult.Contains("需要登录"))
                    {
                        if (ClickSend != null)
                        {
                            About.ClickMoreItemEventArgs earg = new About.ClickMoreItemEventArgs(About.ClickMoreType.InvalidToken, false);
                            ClickSend(this, earg);
                        }
                    }
                    else
                    {
                        List<Func.MenuInfo> minfo = new List<Func.MenuInfo>();
                        // Func.InitMenu turns the reply into MenuInfo entries, and its return
                        // value replaces the empty list created just above.
                        minfo = Func.InitMenu(qresult);
                        List<string> FirstMenuName = new List<string>();
                        // Every first-level name is registered with its id, its question and an
                        // Init second-level status. The three dictionaries are filled together
                        // under one ContainsKey check on MenuRelation, so a repeated name keeps
                        // its first entry.
                        for (int i = 0; i < minfo.Count; i++)
                        {
                            if (!MenuRelation.ContainsKey(minfo[i].name))
                            {
                                MenuRelation.Add(minfo[i].name, minfo[i].id);
                                MenuReleatedQuestion.Add(minfo[i].name, minfo[i].question);
                                SecondMenuStatus.Add(minfo[i].name, MenuStatus.Init);
                            }
                        }
                        // Only the first menu gets a Menu slot, holding null until its
                        // second-level reply arrives. Only that menu is added to MenuClassify1 and
                        // queried further.
                        if (minfo.Count > 0)
                        {
                            FirstMenuStatus = MenuStatus.Normal;

                            // Menu was cleared at the start of this branch, so this lookup finds
                            // no key, and the Add that follows gets a fresh key.
                            if (Menu.ContainsKey(minfo[0].name))
                            {
                                if (Menu[minfo[0].name] != null)
                                {
                                    Menu[minfo[0].name].Clear();
                                }
                            }
                            Menu.Add(minfo[0].name, null);
                            FirstMenuName.Add(minfo[0].name);
                            if (MenuClassify1 != null && ShowType1 == ShowType.ShowFenlei)
                            {
                                MenuClassify1.AddFirstItem(FirstMenuName);
                            }
                            // The second-level request is started the same way as the original
                            // query and returns to this method as a GetMenuSecond task carrying
                            // the first menu's name and id. Reassigning query affects only this
                            // local.
                            Task t = new Task(TaskType.GetMenuSecond, minfo[0].name, minfo[0].id);

                            query = new QueryHandler(Query.QueryResult);
                            query.BeginInvoke(t, new AsyncCallback(CallBackUpdateUI), t);
                        }
                        else
                        {
                            FirstMenuStatus = MenuStatus.NoResult;
                        }
                    }
                    // ShowPanel runs for every outcome of this branch while the category view is
                    // active, including failure and login-required.
                    if (ShowType1 == ShowType.ShowFenlei)
                    { ShowPanel(); }
                }

                if (task.mTaskType == TaskType.GetMenuSecond)
                {
                    // rmstatus starts as GetFailed, so an empty or login-required reply counts as
                    // a failure in the status check below.
                    MenuStatus rmstatus = MenuStatus.GetFailed;
                    // The first-level key is made present before parsing. An existing list is
                    // emptied, and a missing key gets a null placeholder that the success path
                    // replaces with a new list.
                    if (Menu.ContainsKey(task.MenuFirstName))
                    {
                        if (Menu[task.MenuFirstName] != null)
                        {
                            Menu[task.MenuFirstName].Clear();
                        }
                    }
                    else
                    {
                        Menu.Add(task.MenuFirstName, null);
                    }
                    if (string.IsNullOrEmpty(qresult))
                    {
                        rmstatus = MenuStatus.GetFailed;
                    }
                    else if (qresult.Contains("需要登录"))
                    {
                        if (ClickSend != null)
                        {
                            About.ClickMoreItemEventArgs earg = new About.ClickMoreItemEventArgs(About.ClickMoreType.InvalidToken, false);
                            ClickSend(this, earg);
                        }
                    }
                    else
                    {
                        List<Func.MenuInfo> minfo = new List<Func.MenuInfo>();

                        minfo = Func.InitMenu(qresult);

                        // A null placeholder from GetMenuFirst or from the step above is replaced
                        // with an empty list before entries are added.
                        if (Menu[task.MenuFirstName] == null)
                        {
                            Menu[task.MenuFirstName] = new List<MenuQuestion>();
                        }
                        List<string> Menusecondname = new List<string>();
                        if (minfo.Count > 0)
                        {
                            rmstatus = MenuStatus.Normal;

                            for (int i = 0; i < minfo.Count; i++)
                            {
                                // Each second-level entry keeps its name, question and questions
                                // collection in a MenuQuestion under the first-level name. The
                                // names are also gathered for the menu control.
                                var onemenuquestion = new MenuQuestion(minfo[i].name, minfo[i].question, minfo[i].questions);
                                if (Menu.ContainsKey(task.MenuFirstName))
                                {
                                    Menu[task.MenuFirstName].Add(onemenuquestion);
                                }
                                Menusecondname.Add(minfo[i].name);
                            }
                            // SecondMenuStatus is set through the indexer, which adds the key if
                            // GetMenuFirst did not register it.
                            SecondMenuStatus[task.MenuFirstName] = MenuStatus.Normal;
                            if (MenuClassify1 != null && ShowType1 == ShowType.ShowFenlei)
                            {
                                if (ShowType1 == ShowType.ShowFenlei)
                                {
                                    if (this.InvokeRequired)
                                    {
                                        this.Invoke(new EventHandler(delegate
                                        {
                                            // On the UI thread, the category menu is given height
                                            // 108 and placed so its bottom meets the bottom of
                                            // this control. The no-menu panel is then hidden and
                                            // the second-level names are added under the
                                            // first-level one.
                                            this.MenuClassify1.Height = 108;
                                            this.MenuClassify1.Location = new Point(0, (this.Height - 108));
                                            this.panelNoMenu.Visible = false;
                                            MenuClassify1.AddSubitem(task.MenuFirstName, Menusecondname);
                                        }));
                                    }
                                }
                            }
                        }
                        else
                        {
                            // An empty list is recorded as NoResult both locally and in
                            // SecondMenuStatus, so it is reported differently from a failed
                            // request.
                            rmstatus = MenuStatus.NoResult;
                            SecondMenuStatus[task.MenuFirstName] = MenuStatus.NoResult;
                        }
                    }
                    // Failure is shown only when the category view is active and the menu's
                    // current first-level name matches this reply. A late reply for another menu
                    // therefore does not overwrite the status panel.
                    if (MenuClassify1 != null && ShowType1 == ShowType.ShowFenlei)
                    {
                        if (MenuClassify1.GetMenuFirstName() == task.MenuFirstName)
                        {
                            // Only a non-Normal outcome reaches here. panelNoMenu is shown, and
                            // ShowMenuStatus gets the statuses of both levels.
                            if (rmstatus != MenuStatus.Normal && this.InvokeRequired)
                            {
                                this.Invoke(new EventHandler(delegate
                                {
                                    this.panelNoMenu.Visible = true;
                                    ShowMenuStatus(FirstMenuStatus, rmstatus);
                                }));
                            }
                        }
                    }
                }
                // Answers fetched by question id are handled only for a non-empty result.
                if (task.mTaskType == TaskType.GetQuestionID && !string.IsNullOrEmpty(qresult))
                {
                    if (qresult.Contains("需要登录"))
                    {
                        if (ClickSend != null)
                        {
                            About.ClickMoreItemEventArgs earg = new About.ClickMoreItemEventArgs(About.ClickMoreType.InvalidToken, false);
                            ClickSend(this, earg);
                        }
                    }
                    else
                    {
                        string outUrl = "";

                        string FinalAnswer = "";
                        // InitQuestionAndAnswer parses the reply into the answer text and a link
                        // through ref arguments. An empty answer falls back to DefaultAnswer.
                        InitQuestionAndAnswer(qresult, ref outUrl, ref FinalAnswer);
                        string finalanswer = FinalAnswer;
                        if (string.IsNullOrEmpty(finalanswer))
                        {
                            finalanswer = DefaultAnswer;
                        }
                        DateTime datenow = DateTime.Now;
                        string datetime = datenow.ToString("yyyy-MM-dd HH:mm:ss");
                        var finalitem = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.left, finalanswer, robotimage, robotid, robotname, datetime, 1);
                        List<string> urls = new List<string>();
                        // htmlanswer is the answer with newline characters removed. The URL
                        // positions index into it, and it is stored as the company's latest
                        // message.
                        string htmlanswer = finalanswer;
                        if (!string.IsNullOrEmpty(finalanswer))
                        {
                            htmlanswer = finalanswer.Replace("\n", "");
                        }
                        // JudgeUrl collects the URLs it finds in the answer into urls. Their
                        // positions are then located in the newline-free htmlanswer.
                        JudgeUrl(finalanswer, ref urls);

                        if (urls.Count > 0)
                        {
                            if (urls != null && urls.Count > 0)
                            {
                                Dictionary<int, int> da = new Dictionary<int, int>();

                                for (int i = 0; i < urls.Count; i++)
                                {
                                    int index = htmlanswer.IndexOf(urls[i]);
                                    while (index >= 0 && da.ContainsKey(index))
                                    {
                                        index = htmlanswer.IndexOf(urls[i], index + 1);
                                    }
                                    int length = urls[i].Length;
                                    da.Add(index, index + length - 1);
                                }

                                // The ranges are sorted by start and urls is rebuilt from them, so
                                // the item gets one URL string per range, in text order, matching
                                // ReleatedUrlLocationIndex.
                                Dictionary<int, int> daRaise = da.OrderBy(o => o.Key).ToDictionary(o => o.Key, p => p.Value);
                                finalitem.ReleatedUrlLocationIndex = daRaise;
                                urls.Clear();
                                foreach (int index in daRaise.Keys)
                                {
                                    // The length is end minus start plus one because the stored
                                    // end is inclusive, so 2→9 yields eight characters.
                                    string url = htmlanswer.Substring(index, daRaise[index] - index + 1);
                                    urls.Add(url);
                                }
                            }
                            finalitem.ReleatedUrl = urls;
                        }
                        // The nickname is set after construction, and the item is then added to
                        // the chat panel through Invoke when needed.
                        finalitem.Nickname = robotname;
                        // The chat list is changed through Invoke when called off the UI thread.
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new EventHandler(delegate
                            { this._ChatPanel1.RealVScrollPos = "1"; this._ChatPanel1.Items.Add(finalitem); }));
                        }
                        else
                        {
                            this._ChatPanel1.RealVScrollPos = "1";
                            this._ChatPanel1.Items.Add(finalitem);
                        }
                        // The exchange is then persisted. The company node gets title:answer as
                        // its latest text with a seconds timestamp, and a robot chat record with a
                        // millisecond timestamp is appended to the robot table.
                        XmlHelper4.UpdateCommlyCompanyNode(Func.database, Func.MyConcerdCompanyTabelName, companyid, labeltitle.Text + ":" + htmlanswer, datetime);
                        string datetime3 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        XmlHelper4.RobotChatRecord rec3 = new XmlHelper4.RobotChatRecord(companyid, robotid, finalanswer, datetime3, 0, "", "");
                        XmlHelper4.AddNewRecordToRobot(Func.robottabelname, rec3, Func.database);
                        if (ClickSend != null)
                        {
                            // The host learns of the new message through a sendchat event whose
                            // sender is null and whose text starts with the title label.
                            this.ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.sendchat, labeltitle.Text + ":" + finalanswer, companyid, datetime, companyname, robotid, robotname));
                        }
                    }
                }

                if (task.mTaskType == TaskType.GetReleatedQuestion)
                {
                    // The robot id is captured before parsing. If robotid changes while InitAnswer
                    // runs, the reply belongs to a robot no longer shown and is dropped.
                    string currentrobotid = robotid;

                    if (!string.IsNullOrEmpty(qresult))
                    {
                        if (qresult.Contains("需要登录"))
                        {
                            if (ClickSend != null)
                            {
                                About.ClickMoreItemEventArgs earg = new About.ClickMoreItemEventArgs(About.ClickMoreType.InvalidToken, false);
                                ClickSend(this, earg);
                            }
                        }
                        else
                        {
                            // This branch fills the shared Releatedquestion field after clearing
                            // it, while GetAnswer fills a local list of the same name.
                            this.Releatedquestion.Clear();
                            string outUrl = "";
                            qresult = InitAnswer(qresult, ref this.Releatedquestion, ref outUrl);

                            // Returning here inside the try skips the list update for the replaced
                            // robot.
                            if (robotid != currentrobotid) { return; }
                            if (this.InvokeRequired)
                            {
                                this.Invoke(new EventHandler(delegate
                                {
                                    this.relatedIssues2.Items.Clear();
                                    var releateitem = new _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem("相关问题");
                                    this.relatedIssues2.Items.Add(releateitem);
                                    // The list shows a header item and then at most five
                                    // questions: 3 parsed questions give 3 rows, 8 give the first
                                    // 5. No rows are added when InitAnswer returned an empty
                                    // string.
                                    int count = 5;
                                    if (!string.IsNullOrEmpty(qresult))
                                    {
                                        if (Releatedquestion.Count <= 5)
                                        {
                                            count = Releatedquestion.Count;
                                        }
                                        for (int i = 0; i < count; i++)
                                        {
                                            var releateitem2 = new _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem(this.Releatedquestion[i]);
                                            this.relatedIssues2.Items.Add(releateitem2);
                                        }
                                    }
                                }));
                            }
                            else
                            {
                                this.relatedIssues2.Items.Clear();
                                var releateitem = new _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem("相关问题");
                                this.relatedIssues2.Items.Add(releateitem);
                                if (!string.IsNullOrEmpty(qresult))
                                {
                                    int count = 5;
                                    if (Releatedquestion.Count <= 5)
                                    {
                                        count = Releatedquestion.Count;
                                    }
                                    for (int i = 0; i < count; i++)
                                    {
                                        var releateitem2 = new _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem(this.Releatedquestion[i]);
                                        this.relatedIssues2.Items.Add(releateitem2);
                                    }
                                }
                            }
                        }
                    }
                }

                if (task.mTaskType == TaskType.GetCommonlyQuestion)
                {
                    List<string> CommonlyQuestion = new List<string>();
                    // An empty reply returns early and leaves the common-questions list as it was.
                    if (string.IsNullOrEmpty(qresult))
                    {
                        return;
                    }
                    // A login-required reply raises no InvalidToken here. It leaves
                    // CommonlyQuestion empty, so the list is reset to just its header.
                    if (!qresult.Contains("需要登录"))
                    {
                        CommonlyQuestion = InitCommonlyQuestion(qresult);
                    }
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new EventHandler(delegate
                        {
                            this.relatedIssues1.Items.Clear();
                            var releateitem = new _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem("常用问题");
                            this.relatedIssues1.Items.Add(releateitem);
                            // The count is capped at five as in the related list: fewer questions
                            // show all of them, more show the first five.
                            int count = 5;
                            if (CommonlyQuestion.Count < count)
                            {
                                count = CommonlyQuestion.Count;
                            }
                            for (int i = 0; i < count; i++)
                            {
                                var releateitem2 = new _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem(CommonlyQuestion[i]);
                                this.relatedIssues1.Items.Add(releateitem2);
                            }
                        }));
                    }
                    else
                    {
                        this.relatedIssues1.Items.Clear();
                        var releateitem = new _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem("常用问题");
                        this.relatedIssues1.Items.Add(releateitem);
                        int count = 5;
                        if (CommonlyQuestion.Count < count)
                        {
                            count = CommonlyQuestion.Count;
                        }
                        for (int i = 0; i < count; i++)
                        {
                            var releateitem2 = new _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem(CommonlyQuestion[i]);
                            this.relatedIssues1.Items.Add(releateitem2);
                        }
                    }
                }


                // Main answer path. finalanswer starts as DefaultAnswer and is replaced only when
                // InitAnswer returns text that is neither empty nor the literal string null.
                if (task.mTaskType == TaskType.GetAnswer)
                {
                    string currentrobotid = robotid;
                    List<string> Releatedquestion = new List<string>();
                    string outUrl = "";
                    string finalanswer = DefaultAnswer;
                    DateTime datenow = DateTime.Now;
                    string datetime = datenow.ToString("yyyy-MM-dd HH:mm:ss");

                    // A login-required reply raises InvalidToken, and nothing is shown, sent or
                    // stored.
                    if (qresult.Contains("需要登录"))
                    {
                        if (ClickSend != null)
                        {
                            About.ClickMoreItemEventArgs earg = new About.ClickMoreItemEventArgs(About.ClickMoreType.InvalidToken, false);
                            ClickSend(this, earg);
                        }
                    }
                    else
                    {
                        Releatedquestion.Clear();
                        // InitAnswer returns the answer text and fills the local Releatedquestion
                        // list and outUrl through ref arguments.
                        qresult = InitAnswer(qresult, ref Releatedquestion, ref outUrl);

                        if (robotid != currentrobotid) { return; }

                        if (!string.IsNullOrEmpty(qresult) && qresult != "null")
                        {
                            finalanswer = qresult;
                        }

                        // Off the UI thread, all remaining work runs inside one Invoke: display,
                        // notify, persist and the related list. That blocks this callback until
                        // the UI thread finishes. The else branch performs the same steps
                        // directly.
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new EventHandler(delegate
                            {
                                var finalansieritem = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.left, finalanswer, robotimage, robotid, MooduleName, datetime, 1);
                                finalansieritem.Nickname = robotname;
                                this._ChatPanel1.RealVScrollPos = "1";
                                this._ChatPanel1.Items.Add(finalansieritem);
                                // Spaces are removed from outUrl before it becomes the item's
                                // LinkUrl and is sent or stored.
                                outUrl = outUrl.Replace(" ", "");
                                if (!string.IsNullOrEmpty(outUrl))
                                {
                                    finalansieritem.LinkUrl = outUrl;
                                }
                                List<string> urls = new List<string>();
                                // URL positions are computed as in the question-by-id branch, over
                                // the answer with its newlines removed.
                                JudgeUrl(finalanswer, ref urls);
                                if (urls.Count > 0)
                                {
                                    if (urls != null && urls.Count > 0)
                                    {
                                        Dictionary<int, int> da = new Dictionary<int, int>();
                                        string hans = finalanswer;
                                        if (!string.IsNullOrEmpty(finalanswer))
                                        {
                                            hans = finalanswer.Replace("\n", "");
                                        }
                                        for (int i = 0; i < urls.Count; i++)
                                        {
                                            int index = hans.IndexOf(urls[i]);
                                            while (index >= 0 && da.ContainsKey(index))
                                            {
                                                index = hans.IndexOf(urls[i], index + 1);
                                            }
                                            int length = urls[i].Length;
                                            da.Add(index, index + length - 1);
                                        }
                                        Dictionary<int, int> daRaise = da.OrderBy(o => o.Key).ToDictionary(o => o.Key, p => p.Value);
                                        finalansieritem.ReleatedUrlLocationIndex = daRaise;
                                        urls.Clear();
                                        foreach (int index in daRaise.Keys)
                                        {
                                            string url = hans.Substring(index, daRaise[index] - index + 1);
                                            urls.Add(url);
                                        }
                                    }
                                    finalansieritem.ReleatedUrl = urls;
                                }
                                DateTime dt = new DateTime(1970, 1, 1, 8, 0, 0);
                                long times = Convert.ToInt64((DateTime.Now - dt).TotalMilliseconds);
                                // With a link, the sent text is answer#$#link#$#, so Hi with link
                                // L gives Hi#$#L#$#. Without a link it is the answer alone. The
                                // stored record keeps the answer and outUrl separately.
                                string finaStr = finalanswer;
                                if (!string.IsNullOrEmpty(outUrl))
                                {
                                    finaStr = finalanswer + "#$#" + outUrl + "#$#";
                                }
                                string sendreceiveinfo = JsonConvert.SerializeObject(new RobotMessageSend(finaStr, Convert.ToInt32(companyid), robotid, times, 0, companyname, Func.PersonInfo.token, MooduleName));
                                byte[] senddata1 = System.Text.Encoding.UTF8.GetBytes(sendreceiveinfo);
                                byte[] intent = System.Text.Encoding.UTF8.GetBytes("sendRobotMsg");
                                Service.Request(11, "MessageApp.notifyComMsg", intent, Func.PersonInfo.token, senddata1);

                                // Newlines are removed for the company's latest-message text and
                                // the sendchat event. The record and the chat item keep the raw
                                // answer.
                                string html = finalanswer.Replace("\n", "");
                                XmlHelper4.UpdateCommlyCompanyNode(Func.database, Func.MyConcerdCompanyTabelName, companyid, labeltitle.Text + ":" + html, datetime);
                                string datetime2 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                                XmlHelper4.RobotChatRecord rec3 = new XmlHelper4.RobotChatRecord(companyid, robotid, finalanswer, datetime2, 0, outUrl, "");
                                XmlHelper4.AddNewRecordToRobot(Func.robottabelname, rec3, Func.database);
                                if (ClickSend != null)
                                {
                                    this.ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.sendchat, labeltitle.Text + ":" + html, companyid, datetime, companyname, robotid, robotname));
                                }
                                // The related list is rebuilt from this answer's questions, with a
                                // header and at most five rows.
                                this.relatedIssues2.Items.Clear();
                                var releateitem = new _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem("相关问题");
                                this.relatedIssues2.Items.Add(releateitem);
                                int count = 5;
                                if (!string.IsNullOrEmpty(qresult))
                                {
                                    if (Releatedquestion.Count <= 5)
                                    {
                                        count = Releatedquestion.Count;
                                    }
                                    for (int i = 0; i < count; i++)
                                    {
                                        var releateitem2 = new _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem(Releatedquestion[i]);
                                        this.relatedIssues2.Items.Add(releateitem2);
                                    }
                                }
                            }));
                        }
                        else
                        {
                            // The same steps as the Invoke branch, run directly when already on
                            // the UI thread. Here the item's fifth argument is robotname rather
                            // than MooduleName.
                            var finalansieritem = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.left, finalanswer, robotimage, robotid, robotname, datetime, 1);
                            finalansieritem.Nickname = robotname;
                            this._ChatPanel1.RealVScrollPos = "1";
                            this._ChatPanel1.Items.Add(finalansieritem);
                            outUrl = outUrl.Replace(" ", "");
                            if (!string.IsNullOrEmpty(outUrl))
                            {
                                finalansieritem.LinkUrl = outUrl;
                            }
                            List<string> urls = new List<string>();
                            JudgeUrl(finalanswer, ref urls);
                            if (urls.Count > 0)
                            {
                                if (urls != null && urls.Count > 0)
                                {
                                    Dictionary<int, int> da = new Dictionary<int, int>();
                                    string hans = finalanswer;
                                    if (!string.IsNullOrEmpty(finalanswer))
                                    {
                                        hans = finalanswer.Replace("\n", "");
                                    }
                                    for (int i = 0; i < urls.Count; i++)
                                    {
                                        int index = hans.IndexOf(urls[i]);
                                        while (index >= 0 && da.ContainsKey(index))
                                        {
                                            index = hans.IndexOf(urls[i], index + 1);
                                        }
                                        int length = urls[i].Length;
                                        da.Add(index, index + length - 1);
                                    }
                                    Dictionary<int, int> daRaise = da.OrderBy(o => o.Key).ToDictionary(o => o.Key, p => p.Value);
                                    finalansieritem.ReleatedUrlLocationIndex = daRaise;
                                    urls.Clear();
                                    foreach (int index in daRaise.Keys)
                                    {
                                        string url = hans.Substring(index, daRaise[index] - index + 1);
                                        urls.Add(url);
                                    }
                                }
                                finalansieritem.ReleatedUrl = urls;
                            }
                            DateTime dt = new DateTime(1970, 1, 1, 8, 0, 0);
                            long times = Convert.ToInt64((DateTime.Now - dt).TotalMilliseconds);
                            string finaStr = finalanswer;
                            if (!string.IsNullOrEmpty(outUrl))
                            {
                                finaStr = finalanswer + "#$#" + outUrl + "#$#";
                            }
                            string sendreceiveinfo = JsonConvert.SerializeObject(new RobotMessageSend(finaStr, Convert.ToInt32(companyid), robotid, times, 0, companyname, Func.PersonInfo.token, MooduleName));
                            byte[] senddata1 = System.Text.Encoding.UTF8.GetBytes(sendreceiveinfo);
                            byte[] intent = System.Text.Encoding.UTF8.GetBytes("sendRobotMsg");
                            // Notification, persistence and the sendchat event follow the same
                            // order as in the Invoke branch.
                            Service.Request(11, "MessageApp.notifyComMsg", intent, Func.PersonInfo.token, senddata1);

                            string html = finalanswer.Replace("\n", "");
                            XmlHelper4.UpdateCommlyCompanyNode(Func.database, Func.MyConcerdCompanyTabelName, companyid, labeltitle.Text + ":" + html, datetime);
                            string datetime2 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                            XmlHelper4.RobotChatRecord rec3 = new XmlHelper4.RobotChatRecord(companyid, robotid, finalanswer, datetime2, 0, outUrl, "");
                            XmlHelper4.AddNewRecordToRobot(Func.robottabelname, rec3, Func.database);
                            if (ClickSend != null)
                            {
                                this.ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.sendchat, labeltitle.Text + ":" + html, companyid, datetime, companyname, robotid, robotname));
                            }
                            this.relatedIssues2.Items.Clear();
                            var releateitem = new _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem("相关问题");
                            this.relatedIssues2.Items.Add(releateitem);
                            int count = 5;
                            if (!string.IsNullOrEmpty(qresult))
                            {
                                if (Releatedquestion.Count <= 5)
                                {
                                    count = Releatedquestion.Count;
                                }
                                for (int i = 0; i < count; i++)
                                {
                                    var releateitem2 = new _ChatPanel.RelatedIssues.ChatListReleatedIssuesItem(Releatedquestion[i]);
                                    this.relatedIssues2.Items.Add(releateitem2);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception in the branches ends here, including parse errors, failed
                // conversions and exceptions rethrown by EndInvoke. It is logged with only the
                // time of day and message when Func.LogErrorWrite is set and is otherwise
                // discarded. Updates already applied before the throw stay as they are.
                if (Func.LogErrorWrite)
                {
                    DateTime datenow1 = DateTime.Now;
                    string datetime = datenow1.ToString("HH:mm:ss");
                    Log.ErrorWrite(datetime + "   Chat4CallBackUpdateUI:" + ex.Message);
                }
            }
        }
    }
}
