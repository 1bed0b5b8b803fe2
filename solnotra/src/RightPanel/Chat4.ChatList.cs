/*
 * Runs the panel's background worker loop, which drains the shared Question queue one task at a
 * time and acts on each task's mTaskType. The task types cover paging back through stored chat
 * history, launching an external module process, fetching first- and second-level menus, fetching
 * an answer, related questions or common questions from the server, and showing the results. The
 * loop runs on a worker thread, so every control change is sent to the UI thread with Invoke,
 * which blocks the worker until the UI thread has run the delegate. Handling one task can queue
 * another: a first-level menu fetch enqueues the second-level fetch for its first item.
 * ResourceDispose stops the loop, and QuestionAnalyze unwraps a nested JSON reply down to its
 * taContent value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using solnotra.Tool;
using System.Threading.Tasks;


namespace solnotra.RightPanel
{
    /// <summary>
    /// 大众版聊天面板
    /// </summary>
    public partial class Chat4 : UserControl
    {
        /// <summary>
        /// 不停的读队列，进行UI更新
        /// </summary>
        private void UpdateChatList()
        {
            // Each pass handles at most one task. ThreadEnabled is checked only here, so clearing
            // it stops the loop after the current task finishes. Every `continue` inside the try
            // jumps straight back to this check, so those passes never reach the ClearResource
            // call at the bottom.
            while (ThreadEnabled)
            {
                try
                {
                    // An empty queue is polled every 500 ms instead of waited on, so a newly
                    // queued task can sit for up to half a second before it is handled.
                    if (Question.Count == 0)
                    {
                        // This sleep is the only thing that paces the loop when it is idle.
                        Thread.Sleep(500);
                        continue;
                    }
                    if (Question.Count > 0)
                    {
                        Task task = null;
                        // The read and the removal happen together inside lock obj, so code that
                        // enqueues while holding the same lock cannot interleave between Peek and
                        // Dequeue.
                        lock (obj)
                        {
                            task = Question.Peek();
                            Question.Dequeue();
                        }
                        // The task types are tested by separate if statements rather than else-if.
                        // Since a task has one mTaskType, only one block runs for it.
                        if (task.mTaskType==TaskType.UpdateHistoryChat)
                        {
                                // The history request pauses 500 ms before loading the page.
                                Thread.Sleep(500);
                                 // Paging only moves backwards, and only from a page in the range
                                 // (1, TotalPage]. For example, with CurrentPage 3 and TotalPage
                                 // 5, CurrentPage becomes 2, and page 2 is loaded if it does not
                                 // exceed maxshowpage. Page 1 is never decremented, so a request
                                 // made while on page 1 does nothing.
                                 if (CurrentPage <= TotalPage && CurrentPage > 1) 
                                 {
                                     CurrentPage--;
                                    if (CurrentPage <= TotalPage && CurrentPage <= maxshowpage)
                                    {
                                        // CurrentIndex is passed by ref, so the helper can move
                                        // the read position forward for the next page request.
                                        List<XmlHelper2.ChatRecord> Record = XmlHelper2.GetRobotHistoryRecord1(Func.Chatpath, companyid, robotid, CurrentPage, OnceNum, TotalPage, ref CurrentIndex);
                                        // The loaded page of records is handed to Contrust for
                                        // display.
                                        Contrust(Record);
                                    }
                                } 
                           
                        }
                       //获取可执行文件的路径打开
                        if (task.mTaskType == TaskType.GetModule)
                        {
                            // The VC runtime check is skipped when the download URL contains "XP",
                            // compared case-insensitively through ToUpper.
                            if (!Func.DowindUrl.ToUpper().Contains("XP"))
                            {
                                // If InstallVCRunTime reports false, the user is offered the
                                // bundled installer before the module is launched.
                                bool IsInstallVC = InstallVCRunTime();
                                if (!IsInstallVC)
                                {
                                    // Both answers end the task with `continue`. Accepting starts
                                    // vcredist_x86.exe from the settings file's folder, declining
                                    // does nothing more, and in neither case is the module
                                    // launched. The user has to trigger the module again
                                    // afterwards.
                                    if (MessageBox.Show("检测到您的系统未安装VC2013运行库,是否需要安装？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                                    {
                                        // The installer is expected to sit next to the settings
                                        // XML; only the directory part of Func.Settingxmlpath is
                                        // used.
                                        string settingfilepath = System.IO.Path.GetDirectoryName(Func.Settingxmlpath);
                                        settingfilepath = System.IO.Path.Combine(settingfilepath, "vcredist_x86.exe");
                                        System.Diagnostics.Process.Start(settingfilepath);
                                        continue;
                                    }
                                    else
                                    continue;
                                }
                            }
                            // result starts as "0" and stays "0" unless UrlJudge overwrites it
                            // through the ref parameter. The value is passed to the launched
                            // process as its last argument.
                            string result="0";
                            string PersonInfo = task.question;
                            // task.question is a comma-separated record. Fewer than four fields
                            // leaves answer empty, so nothing is launched, although the process
                            // cleanup below still runs.
                            string[] parr = PersonInfo.Split(',');
                            string answer ="";
                            if (parr.Length > 3)
                            {
                                // Only the first four fields are used. ModuleType1 and IsMenu are
                                // also passed to UrlJudge, which decides the module answer.
                                answer = UrlJudge(parr[0], parr[1], parr[2], parr[3],ref result,ModuleType1,IsMenu);
                            }
                            // One process snapshot is taken and used for both passes. Processes
                            // with a CEFSHARP.BROWSERSUBPROCESS-style name and any process named
                            // exactly CUSTOMCHROME are killed before the new launch, so the
                            // launched instance starts without leftovers from an earlier one.
                            Process[] ps = Process.GetProcesses();
                            foreach (Process p in ps)
                            {
                                if (p.ProcessName.ToUpper().Contains("CEFSHARP.BROWSERSUBPROCESS"))
                                {
                                    p.Kill();
                                }
                            }
                            foreach (Process p in ps)
                            {
                                if (p.ProcessName.ToUpper() == "CUSTOMCHROME")
                                {
                                    p.Kill();
                                }
                            }
                            // The module is launched only when UrlJudge returned a non-empty
                            // answer.
                            if (!string.IsNullOrEmpty(answer))
                            {
                                // The arguments form one comma-joined string in a fixed order:
                                // memId, password, companyid, answer, result. The receiving
                                // program depends on this order.
                                string paraminfo = Func.PersonInfo.memId+","+Func.PersonInfo.password+","+companyid+","+answer+","+result;
                                System.Diagnostics.Process.Start(Func.ChromeExePath,paraminfo); 
                            }
                        }
                        //获得一级菜单
                        if (task.mTaskType == TaskType.GetMenuFirst)
                        {
                            //获得一级菜单
                            string url = Func.Chat +"/Robot/robot/listRobotMenuByModel";
                            // pid=0 and num=0 request the top level of the robot's menu tree for
                            // this robot and company.
                            string param = "pid=0&modelId=" + robotid + "&ppId=" + companyid +"&num=0";
                            string menuresult = http.HttpGet1(url, param);
                            // All four menu collections are emptied before the reply is checked,
                            // so a failed or expired request leaves no entries from an earlier
                            // robot or an earlier load.
                            Menu.Clear();
                            SecondMenuStatus.Clear();
                            MenuRelation.Clear();
                            MenuReleatedQuestion.Clear();
                            // An empty reply marks the first level as GetFailed. ShowMenuStatus
                            // later displays this through the second-level branch.
                            if (string.IsNullOrEmpty(menuresult))
                            {
                                FirstMenuStatus = MenuStatus.GetFailed;
                            }
                            else
                            {
                                // A reply containing the login-required text raises ClickSend with
                                // InvalidToken. FirstMenuStatus is not changed in this case.
                                if (menuresult.Contains("需要登录"))
                                {
                                    // A null check is needed because ClickSend may have no
                                    // subscribers.
                                    if (ClickSend != null)
                                    {
                                        ClickSend(this, new solnotra.About.ClickMoreItemEventArgs(solnotra.About.ClickMoreType.InvalidToken, false));
                                    }
                                }
                                else
                                {
                                    // Func.InitMenu parses the reply; the empty list created on
                                    // the line above is replaced straight away.
                                    List<Func.MenuInfo> First = new List<Func.MenuInfo>();
                                    First = Func.InitMenu(menuresult);
                                    List<string> MenuFirstName = new List<string>();
                                    // Every first-level item gets entries mapping its name to its
                                    // id, to its question, and to an Init status. Dictionary.Add
                                    // throws on a repeated name, which sends the whole task to the
                                    // outer catch.
                                    for (int s = 0; s < First.Count; s++)
                                    {
                                        MenuRelation.Add(First[s].name, First[s].id);
                                        MenuReleatedQuestion.Add(First[s].name, First[s].question);
                                        SecondMenuStatus.Add(First[s].name, MenuStatus.Init);
                                    }
                                    // Only the first item is added to Menu and to the menu
                                    // control, and only its second level is fetched here. The
                                    // other first-level items are recorded only in the three
                                    // name-keyed dictionaries above.
                                    if (First.Count > 0)
                                    {
                                        FirstMenuStatus = MenuStatus.Normal;
                                        if (Menu.ContainsKey(First[0].name) && Menu[First[0].name] != null)
                                        {
                                            Menu[First[0].name].Clear();
                                        }
                                        // A null value is a placeholder: the second-level handler
                                        // either clears an existing list or creates the list
                                        // itself.
                                        Menu.Add(First[0].name, null);
                                        MenuFirstName.Add(First[0].name);
                                        // The menu control is filled only when the panel shows the
                                        // classified (ShowFenlei) view.
                                        if (MenuClassify1 != null && ShowType1 == ShowType.ShowFenlei)
                                        {
                                            MenuClassify1.AddFirstItem(MenuFirstName);
                                        }
                                        // The follow-up task carries the first item's name and id,
                                        // which the second-level handler reads back as
                                        // MenuFirstName and Menuid.
                                        Task task1 = new Task(TaskType.GetMenuSecond, First[0].name, First[0].id);
                                        // This enqueue lets the loop fetch the second level on a
                                        // later pass, not inside this one.
                                        Question.Enqueue(task1);
                                    }
                                    else
                                    {
                                        FirstMenuStatus = MenuStatus.NoResult;
                                    }
                                }

                            }
                            // In the classified view, ShowPanel is run on the UI thread whatever
                            // the fetch result was. It runs only when InvokeRequired is true,
                            // which is the case on this worker thread.
                            if (ShowType1 == ShowType.ShowFenlei)
                            {
                                if (this.InvokeRequired)
                                {
                                    this.Invoke(new EventHandler(delegate
                                    {
                                        // Invoke blocks the worker until the UI thread has
                                        // finished ShowPanel.
                                        ShowPanel();
                                    }));
                                }
                                
                            }


                        }

                        //获得二级菜单
                        if (task.mTaskType == TaskType.GetMenuSecond)
                        {
                            //获得二级菜单
                            string url = Func.Chat + "/Robot/robot/listRobotMenuByModel";
                            // num=1 together with the parent's id as pid requests the children of
                            // one first-level menu.
                            string param = "pid=" + task.Menuid + "&modelId=" + robotid + "&ppId=" + companyid + "&num=1";
                            string menuresult = http.HttpGet1(url, param);
                            // The status stays GetFailed unless items are actually parsed, so an
                            // empty reply and a login-required reply both count as failures when
                            // the status is shown.
                            MenuStatus status = MenuStatus.GetFailed;
                            // A Menu entry always exists from here on. An existing list is
                            // emptied, so fetching again replaces the second-level items instead
                            // of adding to them.
                            if (Menu.ContainsKey(task.MenuFirstName))
                            {
                                if (Menu[task.MenuFirstName] != null)
                                {
                                    Menu[task.MenuFirstName].Clear();
                                }
                            }
                            else
                            {
                                // A missing first-level name is added with a null placeholder that
                                // is filled once a reply is parsed.
                                Menu.Add(task.MenuFirstName, null);
                            }
                            if (string.IsNullOrEmpty(menuresult))
                            {
                                // The status is set again only to make the empty-reply case
                                // explicit.
                                status = MenuStatus.GetFailed;
                            }
                            else
                            {
                                // As in the first-level branch, an expired login raises
                                // InvalidToken and leaves the menu empty.
                                if (menuresult.Contains("需要登录"))
                                {
                                    if (ClickSend != null)
                                    {
                                        ClickSend(this, new solnotra.About.ClickMoreItemEventArgs(solnotra.About.ClickMoreType.InvalidToken, false));
                                    }
                                }
                                else
                                {
                                    List<Func.MenuInfo> Second = new List<Func.MenuInfo>();
                                    // Func.InitMenu is also used for second-level replies, so both
                                    // levels share one reply format.
                                    Second = Func.InitMenu(menuresult);
                                    //将问题添加到菜单里面
                                    if (Menu[task.MenuFirstName] == null)
                                    {
                                        // The list is created lazily, so a first-level name whose
                                        // fetch failed keeps a null value in Menu.
                                        Menu[task.MenuFirstName] = new List<MenuQuestion>();
                                    }

                                    List<string> Menusecondname = new List<string>();

                                    // Each child becomes a MenuQuestion built from its name,
                                    // question and questions, and its name is also collected for
                                    // the menu control.
                                    if (Second.Count > 0)
                                    {
                                        status = MenuStatus.Normal;
                                        for (int j = 0; j < Second.Count; j++)
                                        {
                                            MenuQuestion quest = new MenuQuestion(Second[j].name, Second[j].question, Second[j].questions);
                                            Menu[task.MenuFirstName].Add(quest);
                                            Menusecondname.Add(Second[j].name);
                                        }
                                        // The indexer adds the key if it is missing. This covers a
                                        // first-level name that was never registered by the
                                        // first-level fetch.
                                        SecondMenuStatus[task.MenuFirstName] = MenuStatus.Normal;
                                        // UI changes are made only in the classified view and only
                                        // when the menu control exists.
                                        if (MenuClassify1 != null && ShowType1 == ShowType.ShowFenlei)
                                        {
                                            //添加菜单
                                            if (ShowType1 == ShowType.ShowFenlei)
                                            {
                                                if (this.InvokeRequired)
                                                {
                                                    this.Invoke(new EventHandler(delegate
                                                     {
                                                         // A fixed 108-pixel height is used, and the control
                                                         // is placed flush with the bottom edge of this
                                                         // panel.
                                                         MenuClassify1.Height = 108;//根据页面大小计算得到的高度
                                                         MenuClassify1.Location = new Point(0, this.Height - 108);
                                                         // The no-menu placeholder is hidden before the
                                                         // sub-items are shown, so the two do not overlap.
                                                         panelNoMenu.Visible = false;
                                                         //显示菜单
                                                         MenuClassify1.AddSubitem(task.MenuFirstName, Menusecondname);
                                                     }));
                                                }
                                                
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A reply with no children is recorded as NoResult, both
                                        // for display and in SecondMenuStatus.
                                        status = MenuStatus.NoResult;
                                        SecondMenuStatus[task.MenuFirstName] = MenuStatus.NoResult;
                                    }
                                }

                            }
                            // The failure placeholder is shown only if the menu control is
                            // currently on this task's first-level name. A late reply for a menu
                            // the user has already left does not cover the current view.
                            if (MenuClassify1 != null && ShowType1 == ShowType.ShowFenlei)
                            {
                                if (MenuClassify1.GetMenuFirstName() == task.MenuFirstName)
                                {
                                    if (status != MenuStatus.Normal)
                                    {
                                        if (this.InvokeRequired)
                                        {
                                            this.Invoke(new EventHandler(delegate
                                            {
                                                panelNoMenu.Visible = true;
                                                // Both statuses are passed to ShowMenuStatus, so it
                                                // can report a first-level failure even when the
                                                // second-level call is the one that runs.
                                                ShowMenuStatus(FirstMenuStatus, status);
                                            }));
                                        }
                                    }
                                }
                            }
                            
                        }

                        if (task.mTaskType == TaskType.GetQuestionID)
                        {
                            // Any failure in this branch is swallowed without logging, and the
                            // task is dropped without a message.
                            try
                            {

                                // For this task type, MenuFirstName holds the questions query
                                // value, not a menu name.
                                string q = task.MenuFirstName;
                                string url = Func.Chat + "/Robot/question/listQuestionByMenuIds";
                                string param = "questions=" + q;
                                string result = http.HttpGet1(url, param);
                                if (!string.IsNullOrEmpty(result))
                                {
                                    // A login-required reply raises InvalidToken and adds no chat
                                    // message.
                                    if (result.Contains("需要登录"))
                                    {
                                        if (ClickSend != null)
                                        {
                                            ClickSend(this, new solnotra.About.ClickMoreItemEventArgs(solnotra.About.ClickMoreType.InvalidToken, false));
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            string outUrl1 = "";
                                            string finalanswer1 = "";
                                            // InitQuestionAndAnswer fills finalanswer1 through
                                            // ref, and that text becomes the robot's reply.
                                            InitQuestionAndAnswer(result, ref outUrl1, ref finalanswer1);
                                            string finalanswer = finalanswer1;
                                            // The reply bubble uses image "0" from imageList1 and
                                            // the current robot's id and name.
                                            ChatListItem11 chatlist1 = new ChatListItem11(ChatListItem11.MessageType.Text, finalanswer, imageList1.Images["0"], robotid, robotname);
                                            List<string> ReleatedUrl = new List<string>();
                                            // The newlines are removed because the link positions
                                            // are measured against this newline-free text, which
                                            // is the same text stored as the common-node entry.
                                            string answerfilter = finalanswer;
                                            if (!string.IsNullOrEmpty(finalanswer))
                                            {
                                                answerfilter = finalanswer.Replace("\n", "");
                                            }
                                            // JudgeUrl collects the links found in the answer into
                                            // ReleatedUrl.
                                            JudgeUrl(finalanswer, ref ReleatedUrl);
                                            if (ReleatedUrl.Count > 0)
                                            {
                                                if (ReleatedUrl!=null&&ReleatedUrl.Count>0)
                                                {
                                                    Dictionary<int, int> url1 = new Dictionary<int, int>();
                                                    for (int j = 0; j < ReleatedUrl.Count; j++)
                                                    {
                                                        int index = answerfilter.IndexOf(ReleatedUrl[j]);
                                                        int len = ReleatedUrl[j].Length;
                                                        url1[index] = len + index - 1;
                                                    }
                                                    // The entries are rebuilt in order of start index,
                                                    // so the locations follow the reading order of the
                                                    // answer.
                                                    Dictionary<int, int> dic = url1.OrderBy(o => o.Key).ToDictionary(o => o.Key, p => p.Value);
                                                    chatlist1.ReleatedUrlLocationIndex = dic;
                                                    ReleatedUrl.Clear();
                                                    foreach (int start in dic.Keys)
                                                    {
                                                        string str2 = answerfilter.Substring(start, dic[start] - start + 1);
                                                        ReleatedUrl.Add(str2);
                                                    }
                                                }

                                                chatlist1.ReleatedUrl = ReleatedUrl;
                                            }
                                            //添加机器人消息
                                            _ChatPanel1.Items.Add(chatlist1);
                                            // Setting the scroll position to Bottom keeps the new
                                            // message in view.
                                            _ChatPanel1.RealVScrollPos = _CustomChatPanel._ChatPanel11.VScrollPos.Bottom;
                                            // One timestamp is used for the common-node update,
                                            // the history record and the sendchat event, so all
                                            // three agree.
                                            string date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                            XmlHelper.UpdateNewCommlyNode(Func.xmlpath, companyid, answerfilter, date, companyname);
                                            // The history record is written with "0" and an empty
                                            // link value.
                                            XmlHelper2.AddNewRecordToRobot(Func.Chatpath, companyid, robotid, date, finalanswer, "0","");
                                            if (ClickSend != null)
                                            {
                                                // The sendchat event carries the full answer with
                                                // its newlines, unlike the GetAnswer path, which
                                                // sends the newline-free text.
                                                ClickSend(null, new solnotra.About.ClickMoreItemEventArgs(solnotra.About.ClickMoreType.sendchat, finalanswer, companyid, date, companyname, robotid, robotname));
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

                        if (task.mTaskType == TaskType.GetReleatedQuestion)
                        {
                            // The related-questions request uses the same service and parameters
                            // as GetAnswer; only the related-question list is used from the reply.
                            string urlParam = Func.Chat +"/Robot/robot/listQuestionByBrainModel";
                            // The robot id is saved before the request, so a robot switch that
                            // happens while waiting for the reply can be detected afterwards.
                            string a = robotid;
                            string questionParam = "userId=" + companyid + "&modelId=" + robotid + "&text=" + task.question + "&token="+Func.PersonInfo.token;
                            // request1 is created here with the full query string and handed to
                            // HttpGet.
                            request1 = (HttpWebRequest)HttpWebRequest.Create(urlParam + (questionParam == "" ? "" : "?") + questionParam);
                            string result1 = http.HttpGet(urlParam, questionParam, request1);
                            if (!string.IsNullOrEmpty(result1))
                            {
                                if (result1.Contains("需要登录"))
                                {
                                    if (ClickSend != null)
                                    {
                                        ClickSend(this, new solnotra.About.ClickMoreItemEventArgs(solnotra.About.ClickMoreType.InvalidToken, false));
                                    }
                                }
                                else
                                {
                                    // Releatedquestion is emptied first and then refilled by
                                    // InitAnswer through ref. The string InitAnswer returns
                                    // replaces result1.
                                    Releatedquestion.Clear();
                                    string outUrl1 = "";
                                    result1 = InitAnswer(result1, ref Releatedquestion, ref outUrl1);
                                    // If another robot was selected during the request, the result
                                    // is dropped so it is not shown on the new robot's panel.
                                    if (robotid != a)
                                        continue;
                                    // Both branches build the same list: a "相关问题" header followed
                                    // by the related questions. The first runs on the UI thread
                                    // through Invoke, the second directly when already on it.
                                    if (this.InvokeRequired)
                                    {
                                        this.Invoke(new EventHandler(delegate
                                        {
                                            relatedIssues2.Items.Clear();

                                            ChatListReleatedIssuesItem item = new ChatListReleatedIssuesItem("相关问题");

                                            relatedIssues2.Items.Add(item);

                                            // At most five questions are shown. With 8 returned, n
                                            // is 5; with 3 returned, n is 3. An empty answer
                                            // string leaves only the header.
                                            int n = 5;
                                            if (!string.IsNullOrEmpty(result1))
                                            {


                                                if (Releatedquestion.Count > 5)
                                                    n = 5;
                                                else
                                                    n = Releatedquestion.Count;

                                                for (int i = 0; i < n; i++)
                                                {
                                                    ChatListReleatedIssuesItem item1 = new ChatListReleatedIssuesItem(Releatedquestion[i]);

                                                    relatedIssues2.Items.Add(item1);
                                                }
                                            }
                                        }));
                                    }
                                    else
                                    {
                                        // This path repeats the Invoke path for callers already on
                                        // the UI thread.
                                        relatedIssues2.Items.Clear();

                                        ChatListReleatedIssuesItem item = new ChatListReleatedIssuesItem("相关问题");

                                        relatedIssues2.Items.Add(item);
                                        if (!string.IsNullOrEmpty(result1))
                                        {
                                            int n = 5;
                                            if (Releatedquestion.Count > 5)
                                                n = 5;
                                            else
                                                n = Releatedquestion.Count;

                                            for (int i = 0; i < n; i++)
                                            {
                                                ChatListReleatedIssuesItem item1 = new ChatListReleatedIssuesItem(Releatedquestion[i]);

                                                relatedIssues2.Items.Add(item1);
                                            }
                                        }
                                    }
                                }
                            }
                           
                        }

                        if (task.mTaskType == TaskType.GetCommonlyQuestion)
                        {
                            string urlParam = Func.Chat +"/Robot/question/listQuestionByTopModel";
                            string questionParam = "";
                            // Ten common questions are requested for this company and robot, but
                            // at most five are shown.
                            questionParam = "num=10" + "&userId=" + companyid + "&mId=" + robotid;
                            request1 = (HttpWebRequest)HttpWebRequest.Create(urlParam + (questionParam == "" ? "" : "?") + questionParam);
                            string result2 = http.HttpGet(urlParam, questionParam, request1);
                            List<string> CommonlyQuestion = new List<string>();
                            // An empty reply drops the task after a 500 ms pause. It is not queued
                            // again, so the list keeps its previous contents.
                            if (string.IsNullOrEmpty(result2))
                            {
                                Thread.Sleep(500);
                                
                                continue;
                            }
                            // InitCommonlyQuestion turns the reply into a list of question
                            // strings.
                            CommonlyQuestion = InitCommonlyQuestion(result2);

                            // The list is rebuilt as a "常用问题" header followed by up to five
                            // questions, on the UI thread when called from the worker.
                            if (this.InvokeRequired)
                            {
                                this.Invoke(new EventHandler(delegate
                                {
                                    relatedIssues1.Items.Clear();

                                    ChatListReleatedIssuesItem item1 = new ChatListReleatedIssuesItem("常用问题");

                                    relatedIssues1.Items.Add(item1);

                                    // n1 is the smaller of 5 and the number of questions returned.
                                    // For example, 2 questions give n1 = 2.
                                    int n1 = 5;
                                    if (CommonlyQuestion.Count < 5)
                                        n1 = CommonlyQuestion.Count;
                                    for (int j = 0; j < n1; j++)
                                    {
                                        ChatListReleatedIssuesItem item2 = new ChatListReleatedIssuesItem(CommonlyQuestion[j]);

                                        relatedIssues1.Items.Add(item2);
                                    }
                                }));
                            }
                            else
                            {
                                // This path repeats the Invoke path for callers already on the UI
                                // thread.
                                relatedIssues1.Items.Clear();

                                ChatListReleatedIssuesItem item1 = new ChatListReleatedIssuesItem("常用问题");

                                relatedIssues1.Items.Add(item1);

                                int n1 = 5;
                                if (CommonlyQuestion.Count < 5)
                                    n1 = CommonlyQuestion.Count;
                                for (int j = 0; j < n1; j++)
                                {
                                    ChatListReleatedIssuesItem item2 = new ChatListReleatedIssuesItem(CommonlyQuestion[j]);

                                    relatedIssues1.Items.Add(item2);
                                }
                            }
                        }
                        if (task.mTaskType == TaskType.GetAnswer)
                        {
                            // The answer request sends the user's question text and the login
                            // token as query parameters.
                            string urlParam = Func.Chat +"/Robot/robot/listQuestionByBrainModel";
                            // The robot id is saved so a robot switch during the request can be
                            // detected.
                            string a = robotid;
                            string questionParam = "userId=" + companyid + "&modelId=" + robotid + "&text=" + task.question + "&token="+Func.PersonInfo.token;
                            request1 = (HttpWebRequest)HttpWebRequest.Create(urlParam + (questionParam == "" ? "" : "?") + questionParam);
                            string result1 = http.HttpGet(urlParam, questionParam, request1);
                            // finalanswer starts as DefaultAnswer. If the reply is empty, the
                            // block below is skipped and no message is added at all.
                            string finalanswer = DefaultAnswer;
                            if (!string.IsNullOrEmpty(result1))
                            {
                                // An expired login raises InvalidToken instead of showing an
                                // answer.
                                if (result1.Contains("需要登录"))
                                {
                                    if (ClickSend != null)
                                    {
                                        ClickSend(this, new solnotra.About.ClickMoreItemEventArgs(solnotra.About.ClickMoreType.InvalidToken, false));
                                    }
                                }
                                else
                                {
                                    Releatedquestion.Clear();
                                    string outUrl = "";
                                    finalanswer = DefaultAnswer;
                                    // InitAnswer returns the answer text, fills Releatedquestion
                                    // and sets outUrl through ref. All three come from the one
                                    // reply.
                                    result1 = InitAnswer(result1, ref Releatedquestion, ref outUrl);
                                    // A reply that arrives after a robot switch is dropped before
                                    // anything is shown or stored.
                                    if (robotid != a)
                                        continue;
                                    // An empty answer or the literal text "null" falls back to
                                    // DefaultAnswer.
                                    if (!string.IsNullOrEmpty(result1) && result1 != "null")
                                    {
                                        finalanswer = result1;
                                    }
                                    // On the worker thread, the message, history record, event and
                                    // related list are all built on the UI thread in one Invoke
                                    // call.
                                    if (this.InvokeRequired)
                                    {
                                        this.Invoke(new EventHandler(delegate
                                        {
                                            // This bubble uses robotimage and the fixed label
                                            // "智能机器人".
                                            ChatListItem11 chatlist = new ChatListItem11(ChatListItem11.MessageType.Text, finalanswer, robotimage, robotid, "智能机器人");
                                            // Spaces are removed from the link, and it is attached
                                            // only if something is left.
                                            outUrl = outUrl.Replace(" ", "");
                                            if (!string.IsNullOrEmpty(outUrl))
                                            {
                                                chatlist.LinkUrl = outUrl;
                                            }
                                            List<string> ReleatedUrl = new List<string>();
                                            JudgeUrl(finalanswer, ref ReleatedUrl);
                                            if (ReleatedUrl.Count > 0)
                                            {
                                                if (ReleatedUrl!=null&&ReleatedUrl.Count>0)
                                                {
                                                    Dictionary<int, int> url1 = new Dictionary<int, int>();
                                                    string answerfilter = finalanswer;
                                                    if (!string.IsNullOrEmpty(finalanswer))
                                                    {
                                                        answerfilter = finalanswer.Replace("\n", "");
                                                    }
                                                    // Link positions are found the same way as in
                                                    // GetQuestionID: start index to inclusive end index
                                                    // in the newline-free answer.
                                                    for (int j = 0; j < ReleatedUrl.Count; j++)
                                                    {
                                                        int index = answerfilter.IndexOf(ReleatedUrl[j]);
                                                        int len = ReleatedUrl[j].Length;
                                                        url1[index] = len + index - 1;
                                                    }
                                                    // Sorting by start keeps the rebuilt ReleatedUrl in
                                                    // the order the links appear in the text.
                                                    Dictionary<int, int> dic = url1.OrderBy(o => o.Key).ToDictionary(o => o.Key, p => p.Value);
                                                    chatlist.ReleatedUrlLocationIndex = dic;
                                                   
                                                    ReleatedUrl.Clear();
                                                    foreach (int start in dic.Keys)
                                                    {
                                                        string str2 = answerfilter.Substring(start, dic[start] - start + 1);
                                                        ReleatedUrl.Add(str2);
                                                    }
                                                }

                                                chatlist.ReleatedUrl = ReleatedUrl;
                                            }
                                            _ChatPanel1.Items.Add(chatlist);
                                            _ChatPanel1.RealVScrollPos = _CustomChatPanel._ChatPanel11.VScrollPos.Bottom;
                                            string date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                            // The newline-free answer goes to the common-node
                                            // update and the sendchat event, while the history
                                            // record keeps the original text and the link.
                                            string answerfilter1 = finalanswer.Replace("\n","");
                                            XmlHelper.UpdateNewCommlyNode(Func.xmlpath, companyid, answerfilter1, date, companyname);
                                            XmlHelper2.AddNewRecordToRobot(Func.Chatpath, companyid, robotid, date, finalanswer, "0", outUrl);
                                            if (ClickSend != null)
                                            {
                                                ClickSend(null, new solnotra.About.ClickMoreItemEventArgs(solnotra.About.ClickMoreType.sendchat, answerfilter1, companyid, date, companyname, robotid, robotname));
                                            }
                                            // The related-question list is refreshed from the same
                                            // reply as the answer, with a header and at most five
                                            // items.
                                            relatedIssues2.Items.Clear();
                                            ChatListReleatedIssuesItem item = new ChatListReleatedIssuesItem("相关问题");
                                            relatedIssues2.Items.Add(item);
                                            int n = 5;
                                            if (!string.IsNullOrEmpty(result1))
                                            {
                                                if (Releatedquestion.Count > 5)
                                                    n = 5;
                                                else
                                                    n = Releatedquestion.Count;

                                                for (int i = 0; i < n; i++)
                                                {
                                                    ChatListReleatedIssuesItem item1 = new ChatListReleatedIssuesItem(Releatedquestion[i]);
                                                    relatedIssues2.Items.Add(item1);
                                                }
                                            }
                                        }));
                                    }
                                    else
                                    {
                                        // This path covers calls already on the UI thread. It uses
                                        // the imageList1 image, adds no link handling, writes no
                                        // robot history record, and sends the answer with its
                                        // newlines.
                                        ChatListItem11 chatlist = new ChatListItem11(ChatListItem11.MessageType.Text, finalanswer, imageList1.Images["0"], robotid, "智能机器人");
                                        _ChatPanel1.Items.Add(chatlist);
                                        _ChatPanel1.RealVScrollPos = _CustomChatPanel._ChatPanel11.VScrollPos.Bottom;
                                        string date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                        XmlHelper.UpdateNewCommlyNode(Func.xmlpath, companyid, finalanswer, date, companyname);
                                        if (ClickSend != null)
                                        {
                                            ClickSend(null, new solnotra.About.ClickMoreItemEventArgs(solnotra.About.ClickMoreType.sendchat, finalanswer, companyid, date, companyname, robotid, robotname));
                                        }
                                        // As on the Invoke path, the related list is rebuilt with
                                        // a header and up to five questions.
                                        relatedIssues2.Items.Clear();
                                        ChatListReleatedIssuesItem item = new ChatListReleatedIssuesItem("相关问题");
                                        relatedIssues2.Items.Add(item);
                                        if (!string.IsNullOrEmpty(result1))
                                        {
                                            int n = 5;
                                            if (Releatedquestion.Count > 5)
                                            {
                                                n = 5;
                                            }
                                            else
                                            {
                                                n = Releatedquestion.Count;
                                            }

                                            for (int i = 0; i < n; i++)
                                            {
                                                ChatListReleatedIssuesItem item1 = new ChatListReleatedIssuesItem(Releatedquestion[i]);

                                                relatedIssues2.Items.Add(item1);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception in a task is logged with a time prefix when logging is
                    // enabled. The task is then lost and the loop goes on with the next one.
                    if (Func.LogErrorWrite)
                    {
                        Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   Chat44UpdateChatList:" + e.Message);
                    }
                }
                // ClearResource is raised after every pass that reaches this point, including
                // passes that failed.
                if (ClearResource != null)
                {
                    ClearResource(this);
                }
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void ResourceDispose()
        {
            try
            {
                // The flag is cleared before the abort, so the loop still ends at its next check
                // if the abort throws.
                ThreadEnabled = false;
                if (newThread != null)
                {
                    // Abort interrupts the worker wherever it is, and the reference is cleared so
                    // a second call does nothing.
                    newThread.Abort();
                    newThread = null;
                }
               
            }
            catch (Exception e)
            {
                // Errors while stopping are only logged, and only when error logging is on.
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   Chat2ResourceDispose:" + e.Message);
                }

            }
        }

        /// <summary>
        /// 清除资源的事件
        /// </summary>
        public event ClearResourceEventHandler ClearResource;





        /// <summary>
        /// 处理返回的信息
        /// </summary>
        /// <param name="content"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        private string QuestionAnalyze(string content, ref string state)
        {
            // Any parse failure or missing key is logged and turns into a null return. state may
            // already be set by then if the failure happens after the "state" read.
            try
            {
                // The reply is read as nested JSON: params, then page, then content, each step
                // parsing the string form of the previous value.
                Newtonsoft.Json.Linq.JObject jo = Newtonsoft.Json.Linq.JObject.Parse(content);
                string jonstr = jo["params"].ToString();
                //返回结果状态
                state = jo["state"].ToString();

                jo = Newtonsoft.Json.Linq.JObject.Parse(jonstr);
                jonstr = jo["page"].ToString();

                jo = Newtonsoft.Json.Linq.JObject.Parse(jonstr);
                jonstr = jo["content"].ToString();
                // Removing the brackets turns a one-element content array into a single object.
                // The method therefore expects content to hold exactly one entry.
                jonstr = jonstr.Replace("[", "");
                jonstr = jonstr.Replace("]", "");
                jo = Newtonsoft.Json.Linq.JObject.Parse(jonstr);
                // Only the taContent value of that entry is returned.
                string qes = jo["taContent"].ToString();
                return qes;
            }
            catch (Exception e)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   Chat44UpdateChatList:" + e.Message);
                }
                return null;
            }
        }
    }
}
