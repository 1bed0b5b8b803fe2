/*
 * Handles what the user does in the robot chat control and what comes back from the server. Clicks
 * on chat items, menu picks and typed questions arrive here, along with the JSON answers to parse.
 * A sent question takes one path: a bubble is added to _ChatPanel1, a record is stored through
 * XmlHelper4, the change is announced through ClickSend, the message goes out through
 * Service.Request, and follow-up work is queued on Question as Task items. These methods share
 * LatestRecord, which limits date separators to one per 60 seconds, the menu caches
 * SecondMenuStatus and Menu, and the reusable capture form m_frmCapture. Smaller helpers parse
 * answer JSON, round image corners, change brightness and move text to and from the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Net.Security;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Data.SqlTypes;
using Newtonsoft.Json;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Data.SQLite;
using System.Runtime.Remoting;
using System.Media;
using solnotra.Tool;
using _CUSTOM_CONTROLS;

namespace solnotra.RightPanel
{
    public partial class Chat41 : UserControl
    {
        #region 截屏处理
        /// <summary>
        /// Select raises StartScreenCapture carrying the current ShootHide flag. ChangeItem stores
        /// the flag the control reports and saves it to the settings table, so the next capture
        /// starts with the same choice.
        /// </summary>
        private void OpenScreenShot(object sender, solnotra.CustomControl.ScreenShotControl.ClickScreentArgs e1)
        {
            switch(e1.clicktype)
            {
                case solnotra.CustomControl.ScreenShotControl.ScreenType.Select:
                    if(ClickSend!=null)
                    {
                        ClickSend(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.StartScreenCapture,Func.AutoLoginPara1.ShootHide));
                    }
                    break;
                case solnotra.CustomControl.ScreenShotControl.ScreenType.ChangeItem:
                    // The in-memory flag is set before it is saved, so later Select clicks in this
                    // session use the new value even if saving does nothing.
                    Func.AutoLoginPara1.ShootHide = e1.control;
                    XmlHelper.SetShowShootHideCurrent(Func.SettingTablename, Func.databasecfg, Func.AutoLoginPara1.ShootHide);
                    break;
            }
        }
        #endregion

        #region 从聊天区域点击弹出立即发送的消息
        /// <summary>
        /// Each click type from the chat panel gets one branch. Most branches either queue a Task
        /// on Question or raise ClickSend so the parent can act. The rest act locally: they start
        /// the browser, play a voice file, mark a record or copy text.
        /// </summary>
        private void ClickVScroll11( object sender, _CustomChatPanel._ChatPanel11.ChatPanelClickEventArgs e )
        {
            if ( e.clicktype == _CustomChatPanel._ChatPanel11.ChatPanelClickType.UpdateChat )
            {
                // The history reload is queued rather than run here, so this click handler returns
                // at once.
                Task task = new Task( TaskType.UpdateHistoryChat, null );
                Question.Enqueue( task );
            }
            else if ( e.clicktype == _CustomChatPanel._ChatPanel11.ChatPanelClickType.ChangeName )
            {
            }
            else if(e.clicktype==_CustomChatPanel._ChatPanel11.ChatPanelClickType.HeadImage)
            {
                string memid = e.memid;
                // A click on the user's own avatar asks for the personal card. Any other avatar in
                // this chat belongs to the robot, so its card is shown instead.
                if(memid== Func.PersonInfo.memId)
                {
                    if(ClickSend!=null)
                    {
                        About.ClickMoreItemEventArgs pa = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryPersonInfoAndShowCard,Func.PersonInfo.memId);
                        pa.memid = memid;
                        pa.companyname = memid;
                        ClickSend(this, pa);
                    }
                }
                else
                {
                    if (ClickSend != null)
                    {
                        About.ClickMoreItemEventArgs pa = new About.ClickMoreItemEventArgs(About.ClickMoreType.ShowRobotCard,false);
                        pa.robotid = this.robotid;
                        string rename = "";
                        // The card title is the robot name followed by e.Args. The prefix is a
                        // fixed literal when robotid is "0", and MooduleName for any other robot.
                        if(robotid=="0")
                        {
                            rename = "企业智能"+e.Args;
                        }
                        else
                        {
                            rename = MooduleName+ e.Args;
                        }
                        pa.robotname = rename; 
                        ClickSend(this, pa);
                    }
                }
               
            }
            else if(e.clicktype==_CustomChatPanel._ChatPanel11.ChatPanelClickType.ClickApproval)
            {
                string chromepath = "";
                // JudgeInstalledBrowerRequired fills chromepath. When it comes back empty, the
                // approval click does nothing at all, and not even the read mark is written.
                JudgeInstalledBrowerRequired(ref chromepath);
                if(!string.IsNullOrEmpty(chromepath))
                {
                    if (!string.IsNullOrEmpty(e.Args))
                    {
                        //更新本地是已读状态
                        string[] s1 = e.Args.Split(';');
                        // e.Args is a ';'-separated list whose first field is a bracketed state
                        // tag. The tag in s2 marks the record as read, and it replaces the first
                        // field when the record is written back.
                        string s2 = "[审批3";
                        // The record is rewritten only when it carries the unread tag and not
                        // already the read one. This keeps a record that is already marked from
                        // being written twice.
                        if (!e.Args.Contains(s2)&&e.Args.Contains("[审批0"))
                        {
                            string[] s3 = e.Args.Split(';');
                            // The seventh field (index 6) must equal "1". For example,
                            // "[审批0;a;b;c;d;e;1" is rewritten as "[审批3;a;b;c;d;e;1" and stored for
                            // this msgid.
                            if (s3.Length > 6 && s3[6] == "1")
                            {
                                for (int i = 1; i < s1.Length; i++)
                                {
                                    s2 += ";" + s1[i];
                                }
                                // Only the local record is updated here; the server is not told
                                // about the read state.
                                solnotra.Tool.XmlHelper4.UpdateRobotOfficeRead(Func.robottabelname, this.companyid, this.robotid, e.msgid, Func.database, s2);
                            }
                        }
                    }
                    // Args must be longer than three characters. After the first field is dropped,
                    // more than five fields must remain, so at least seven fields in total, before
                    // the module page is requested.
                    if(e.Args.Length>3)
                    {
                        string[] s1 = e.Args.Split(';');
                        string[] param = null;
                        if (s1.Length > 1)
                        {
                            param = new string[s1.Length-1];
                            for (int i = 1; i < s1.Length; i++)
                            {
                                param[i - 1] = s1[i];
                            }
                            if (param.Length > 5)
                            {
                                // The task parameter is one comma-joined string of module URL,
                                // company id, member id and robot id, in that order. Whoever reads
                                // the task must split it in the same order.
                                string para1 = this.m_ModuleUrl + ',' + this.companyid + ',' + Func.PersonInfo.memId + "," + this.robotid;
                                Task task = new Task(TaskType.GetModule, para1);
                                string url1 = "http://192.168.1.253/dzrweb/index.html";
                                task.rawurl = url1;
                                task.chromepath = chromepath;
                                Question.Enqueue(task);
                            }
                        }
                    }
                }
            }
            else if (e.clicktype == _CustomChatPanel._ChatPanel11.ChatPanelClickType.Url)
            {
                //处理超链接
                string chromepath = "";
                JudgeInstalledBrowerRequired(ref chromepath);
                // Links open only when a browser path was found; otherwise the click is ignored
                // without a message.
                if (!string.IsNullOrEmpty(chromepath))
                {
                    //e.Args是需要跳转的链接,只作为一个带引号的参数传给浏览器
                    string link = (e.Args ?? "").Replace("\"", "%22");
                    // Double quotes are replaced with %22, so the link stays inside the one quoted
                    // argument. A link that starts with '-' is skipped, so the browser never reads
                    // it as a command-line switch.
                    if (!link.TrimStart().StartsWith("-"))
                    {
                        System.Diagnostics.Process.Start(chromepath, "\"" + link + "\"");
                    }
                }
            }
            else if(e.clicktype== _CustomChatPanel._ChatPanel11.ChatPanelClickType.DianZan)
            {
                //本地化数据库记录,做个标记
                string msgid = e.msgid;
                string memid = e.memid;
                string cardname = e.cardname;
                string cardphone = e.cardphone;
                // The like is marked in the local table first, and then reported to the server.
                // The local mark does not depend on the upload's result.
                XmlHelper4.ModifRobotDianZan(Func.robottabelname,this.companyid, this.robotid, e.msgid,Func.database, cardname, cardphone);
                //上传服务器
                string URL = Func.Search + "/robot/general/tAiQuestion/windows/addLikeNum";
                Dictionary<object, object> dic = new Dictionary<object, object>();
                // memId and ppId go into the body as integers, so both ids must be numeric
                // strings. Convert.ToInt32 throws on anything else. pid carries the same company
                // id again as a string.
                dic.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));  //我的memId
                dic.Add("ppId", Convert.ToInt32(this.companyid));   //公司Id
                dic.Add("token", Func.PersonInfo.token);
                dic.Add("pid", this.companyid);
                dic.Add("id",msgid);
                string data = JsonConvert.SerializeObject(dic);
                // The result of the post is not checked.
                http.HttpPost(URL, data);
            }
            else if (e.clicktype == _CustomChatPanel._ChatPanel11.ChatPanelClickType.Voice)
            {
                //把语音文件通过播放器播放出来
                if(System.IO.File.Exists(e.Args))
                {
                    // Playback errors fall into the catch and are reported to the parent as a tip.
                    // A file that is missing never reaches the player.
                    try
                    {
                        axWindowsMediaPlayer1.URL = e.Args;//语音文件的处理办法
                        axWindowsMediaPlayer1.settings.volume = 100;
                        axWindowsMediaPlayer1.Ctlcontrols.play();
                    }
                    catch
                    {
                        if (ClickSend != null)
                        {
                            About.ClickMoreItemEventArgs pa = new About.ClickMoreItemEventArgs(About.ClickMoreType.ShowTiShiContent,"");
                            pa.submitcontent = "暂不支持语音文件播放";
                            ClickSend(this, pa);
                        }
                    }
                }
                else
                {
                    this._ChatPanel1.EnterFocus = false;
                    // A missing file gets a small popup instead of going to the parent. EnterFocus
                    // is cleared first, so the chat panel does not take focus back from the popup.
                    TiShikuag fakuangtishi = new TiShikuag();
                    fakuangtishi.StartPosition = FormStartPosition.Manual;
                    fakuangtishi.Size = new Size(186 , 34);
                    fakuangtishi.SetTitle( "该语音文件已经失效");
                    // The popup is placed in screen terms by adding the offsets of three levels of
                    // Parent. So this control must sit at least three containers deep when a voice
                    // item is clicked.
                    fakuangtishi.Location = new Point(this.Parent.Parent.Parent.Left + this.Parent.Parent.Location.X + this.Parent.Location.X + 1 + 30, this.Parent.Parent.Parent.Top + this.Parent.Parent.Location.Y + this.Height - 60); ;
                    fakuangtishi.Show();
                }
                // A voice message from someone else is marked as read even when the file was
                // missing or failed to play.
                if(!e.IsMyself)
                {
                    //本地化已读数据库
                    solnotra.Tool.XmlHelper4.ModifRobotVoiceRead(Func.robottabelname, this.companyid, this.robotid, e.msgid,Func.database);
                }
            }
            else if (e.clicktype == _CustomChatPanel._ChatPanel11.ChatPanelClickType.Image)
            {
                //获取到聊天区内的图片位置
                List<string> ImagePath = new List<string>();
                // Every image in the panel is gathered, along with its path, so the viewer can
                // page through them all. The clicked item's index and its own path and image are
                // passed too.
                List<Image> Images = this._ChatPanel1.GetAllImage(ref ImagePath);
                About.ClickMoreItemEventArgs pa = new About.ClickMoreItemEventArgs(About.ClickMoreType.RawImageShow,Images,ImagePath,e.ImageIndex,e.ImgPath,e.img);
                ClickSend(this, pa);  //发送消息,提示上层应该显示图片了
            }
            else if(e.clicktype== _CustomChatPanel._ChatPanel11.ChatPanelClickType.ClickMap)
            {
                About.ClickMoreItemEventArgs pa = new About.ClickMoreItemEventArgs(About.ClickMoreType.ViewMap,e.Args);
                // The map event carries e.memid in the notename field.
                pa.notename = e.memid;
                ClickSend(this, pa);
            }
            else if (e.clicktype == _CustomChatPanel._ChatPanel11.ChatPanelClickType.CopyString)
            {
                // Copy is sent on to the context-menu handler with null sender and arguments, so
                // both routes share one copy step.
                复制ToolStripMenuItem_Click(null,null);
            }
        }
        #endregion

        #region 处理富文本的内容对应的URL提取,并将文本切割开来

        //处理富文本的URL添加 
        private void GetUrlForFuHao(string content,ref Dictionary<int, int> LocationIndex,ref List<string> Url)
        {
            // Both output collections are replaced, so values the caller passes in are discarded.
            // The text is first split into segments: each bracketed symbol becomes a single
            // "表情@@##$$" entry, and the plain text between symbols stays as it is.
            LocationIndex = new Dictionary<int, int>();
            Url = new List<string>();
            List<string> Realcontent = new List<string>();
            string realcontent = content;
            // For example, with "ab[表情符号12]cd", the marker is found at 2 and the ']' at 9. The
            // segments become "ab", the symbol entry for "12", and "cd".
            int selectindex = realcontent.IndexOf("[表情符号");
            while (selectindex != -1)
            {
                int endindex = realcontent.IndexOf("]", selectindex);
                selectindex = realcontent.IndexOf("[表情符号");
                if (selectindex == 0)
                {
                    // The marker literal is five characters long, so Substring(5) keeps only the
                    // text between the marker and ']'. In the example, "[表情符号12" becomes "12".
                    string fuhao = realcontent.Substring(selectindex, endindex - selectindex);
                    fuhao = fuhao.Substring(5, fuhao.Length - 5);
                    Realcontent.Add("表情@@##$$" + fuhao);
                }
                else
                {
                    string notfuhao = realcontent.Substring(0, selectindex);
                    Realcontent.Add(notfuhao);
                    string fuhao = realcontent.Substring(selectindex, endindex - selectindex);
                    fuhao = fuhao.Substring(5, fuhao.Length - 5);
                    Realcontent.Add("表情@@##$$" + fuhao);
                }
                // The scan goes on after the ']'. A marker with no closing ']' gives an endindex
                // of -1, and these Substring calls then throw.
                realcontent = realcontent.Substring(endindex + 1, realcontent.Length - endindex - 1);
                selectindex = realcontent.IndexOf("[表情符号");
            }
            // Plain text left after the last symbol becomes the final segment. Text that is empty
            // there adds nothing.
            if (!string.IsNullOrEmpty(realcontent))
            {
                Realcontent.Add(realcontent);
            }
            // Only plain segments are searched for links; symbol entries are never looked at.
            // JudgeUrl fills tempstr, and the links are appended in the order they were found.
            for (int i = 0; i < Realcontent.Count; i++)
            {
                if (!Realcontent[i].Contains("表情@@##$$"))
                {
                    List<string> tempstr = new List<string>();
                    JudgeUrl(Realcontent[i], ref tempstr);//判断是否存在链接,存在则处理成Url对应的列表
                    if (tempstr.Count > 0)
                    {
                        for (int t = 0; t < tempstr.Count; t++)
                        {
                            Url.Add(tempstr[t]);
                        }
                    }
                }
            }
            //获取到Url所在的位置就行了
            if (Url.Count > 0)
            {
                if (Url != null)
                {
                    if (Url.Count > 0)
                    {
                        for (int k = 0; k < Url.Count; k++)
                        {
                            for (int t = 0; t < Realcontent.Count; t++)
                            {
                                if (Realcontent[t].Contains(Url[k]))
                                {
                                    int index = Realcontent[t].IndexOf(Url[k]);
                                    int index2 = 0;
                                    // A link's position is counted on a scale where every earlier
                                    // symbol takes up one character and every earlier plain
                                    // segment counts its full length. In the example, "cd" starts
                                    // at offset 2 + 1 = 3.
                                    for (int n = 0; n < t; n++)
                                    {
                                        if (Realcontent[n].Contains("表情@@##$$"))
                                        {
                                            index2 += 1;
                                        }
                                        else
                                        {
                                            index2 += Realcontent[n].Length;
                                        }
                                    }
                                    // The recorded end is inclusive: a link of length 5 at offset
                                    // 3 is stored as 3 → 7.
                                    int stlen = Url[k].Length;
                                    // Maps start to inclusive end. A URL listed twice takes the
                                    // first place not yet recorded, so each entry of Url keeps
                                    // its own place, in the same order.
                                    while (index != -1 && LocationIndex.ContainsKey(index + index2))
                                    {
                                        index = Realcontent[t].IndexOf(Url[k], index + 1);
                                    }
                                    if (index != -1)
                                    {
                                        LocationIndex.Add(index + index2, stlen + index + index2 - 1);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region 处理菜单点击

        /// <summary>
        /// A first-level click resizes the menu strip according to the cached state of that menu,
        /// and fetches the second level again when the state is Init or GetFailed. A second-level
        /// click sends the chosen question as if the user had typed it. Every exception, including
        /// a missing key in the menu dictionaries, is caught and written to the log.
        /// </summary>
        private void HandleClickMenu( object sender, _CustomChatPanel.MenuClassify.MenuClickArgs Args )
        {
            try
            {
                if ( Args.type == _CustomChatPanel.MenuClassify.MenuType.First )
                {
                    //找寻一级菜单内容
                    if ( SecondMenuStatus.ContainsKey( Args.FirstMenuName ) )
                    {
                        // Normal means the second-level items are loaded. The strip grows to 108
                        // pixels and the no-menu panel is hidden.
                        if ( SecondMenuStatus[ Args.FirstMenuName ] == MenuStatus.Normal )
                        {
                            this.MenuClassify1.Size = new System.Drawing.Size( this._ChatPanel1.Width , 108 );
                            this.MenuClassify1.Location = new Point( 0 , this.Height - this.MenuClassify1.Height );
                            this.panelNoMenu.Visible = false;
                            string Releatedmenuname = this.MenuReleatedQuestion[ Args.FirstMenuName ];
                        }
                        else if ( SecondMenuStatus[ Args.FirstMenuName ] == MenuStatus.NoResult )
                        {
                            // NoResult keeps a 40-pixel strip and shows the no-result state.
                            this.MenuClassify1.Size = new System.Drawing.Size( this._ChatPanel1.Width , 40 );
                            this.MenuClassify1.Location = new Point( 0 , this.Height - this.MenuClassify1.Height );
                            this.ShowMenuStatus( this.FirstMenuStatus , MenuStatus.NoResult );
                            string Releatedmenuname = this.MenuReleatedQuestion[ Args.FirstMenuName ];
                        }
                        else if ( SecondMenuStatus[ Args.FirstMenuName ] == MenuStatus.Init || SecondMenuStatus[ Args.FirstMenuName ] == MenuStatus.GetFailed )
                        {
                            //重新发送请求去获取二级问题项目并加载
                            this.MenuClassify1.Size = new System.Drawing.Size( this._ChatPanel1.Width , 40 );
                            // The strip is pinned to the bottom of the control: its top is the
                            // control's height minus the strip's height.
                            this.MenuClassify1.Location = new Point( 0 , this.Height - this.MenuClassify1.Height );
                            // MenuRelation maps the first-level name to the id that the server
                            // request needs. A name missing from it throws, and the outer catch
                            // logs it.
                            string tmenuid = this.MenuRelation[ Args.FirstMenuName ];
                            this.ShowMenuStatus( this.FirstMenuStatus , MenuStatus.Init );
                            // The fetch is queued, and the status shows Init until the result
                            // arrives.
                            Task task = new Task( TaskType.GetMenuSecond,Args.FirstMenuName, tmenuid );
                            this.Question.Enqueue( task );
                            string Releatedmenuname = this.MenuReleatedQuestion[ Args.FirstMenuName ];

                            //清空历史菜单
                            if(this.Menu.ContainsKey(Args.FirstMenuName)&&this.Menu[Args.FirstMenuName]!=null)
                            {
                                // Old second-level items are cleared, or a null entry is added, so
                                // Menu always holds a key for this menu once a fetch has been
                                // queued.
                                this.Menu[Args.FirstMenuName].Clear();
                            }
                            else
                            {
                                this.Menu.Add(Args.FirstMenuName, null);
                            }
                        }
                    }
                }
                else if ( Args.type == _CustomChatPanel.MenuClassify.MenuType.Second )
                {
                    string firstname = Args.FirstMenuName;
                    string secondname = Args.SecondMenuName;
                    string question=  "";
                    string quetionid = "";
                    if (!string.IsNullOrEmpty(firstname))
                    {
                        // FirstOrDefault on a missing key gives a default pair whose Value is
                        // null. A menu that was never loaded therefore leaves tempmenuques null,
                        // and no question is found.
                        List<MenuQuestion> tempmenuques = Menu.Where(item1 => item1.Key == firstname).FirstOrDefault().Value;
                        if (tempmenuques != null && tempmenuques.Count>0)
                        {
                            // The ID check is made on the first item only. The matching item's
                            // QuestionID[0] is then read without its own count check.
                            if (tempmenuques[0].QuestionID.Count > 0)
                            {
                                for (int i = 0; i < tempmenuques.Count; i++)
                                {
                                    // Items are matched by their second-level name. A match with
                                    // an id that is not blank queues GetQuestionID and stops the
                                    // search. A match with a blank id clears quetionid and the
                                    // search goes on, so a later item with the same name can still
                                    // supply an id.
                                    if (tempmenuques[i].menuname == secondname)
                                    {
                                        question = tempmenuques[i].questionname;
                                        quetionid = tempmenuques[i].QuestionID[0];
                                        if (!string.IsNullOrEmpty(tempmenuques[i].QuestionID[0]) && !string.IsNullOrEmpty(tempmenuques[i].QuestionID[0].Trim()))
                                        {
                                            Task task = new Task(TaskType.GetQuestionID, tempmenuques[i].QuestionID[0],tempmenuques[i].questionname);
                                            Question.Enqueue(task);
                                            break;
                                        }
                                        else
                                        {
                                            quetionid = "";
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // A question that is empty or only whitespace is not sent. The user gets a tip
                    // instead.
                    if (!string.IsNullOrEmpty(question)&&!string.IsNullOrEmpty(question.Trim()))
                    {
                        string time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        // A date separator is added only when at least 60 seconds have passed
                        // since the last one. LatestRecord is then reset, so a burst of messages
                        // shares one separator.
                        if(DateTime.Now.Subtract(this.LatestRecord).TotalSeconds>=60)
                        {
                            //添加到列表末尾
                            _ChatPanel.Chatpanel11.ChatListItem11 chatlistitem2 = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.Date,time);
                            this._ChatPanel1.Items.Add(chatlistitem2);
                            LatestRecord = DateTime.Now;
                        }
                        _ChatPanel.Chatpanel11.ChatListItem11 chatlistitem1 = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.Rightcontent,question,this.personimage, Func.PersonInfo.memId,this.robotname,time,1);
                        chatlistitem1.Nickname = "";
                        this._ChatPanel1.RealVScrollPos = "1";
                        this._ChatPanel1.Items.Add(chatlistitem1);
                        string effectcontent = question;
                        if (!string.IsNullOrEmpty(question))
                        {
                            effectcontent = question.Replace("\n", "");
                        }
                        // Newlines are removed only from the preview text stored for the company
                        // list. The chat bubble and the stored record keep the question as it is.
                        solnotra.Tool.XmlHelper4.UpdateCommlyCompanyNode(Func.database,Func.MyConcerdCompanyTabelName,this.companyid,this.labeltitle.Text+":"+effectcontent,time);
                        // The stored record uses a timestamp with milliseconds, while the bubble
                        // and the preview use whole seconds.
                        string time2 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                        //关键读本地化
                        solnotra.Tool.XmlHelper4.RobotChatRecord robotchatrecord = new XmlHelper4.RobotChatRecord(this.companyid, this.robotid, question, time2, 1, "", "");
                        solnotra.Tool.XmlHelper4.AddNewRecordToRobot(Func.robottabelname, robotchatrecord, Func.database);
                        if (!string.IsNullOrEmpty(companyid))
                        {
                            // createtime counts the milliseconds since the Unix epoch moved eight
                            // hours later, by local clock. On a machine whose zone is UTC+8 it
                            // matches Unix milliseconds.
                            System.DateTime startTime = new System.DateTime(1970, 1, 1, 8, 0, 0);
                            System.TimeSpan ts = DateTime.Now.Subtract(startTime);
                            // In RobotMessageSend and RobotChatRecord, the type argument 1 marks
                            // the user's question and 0 marks the robot's answer. The message is
                            // sent only when companyid is set, and Convert.ToInt32 needs it to be
                            // numeric.
                            long createtime = Convert.ToInt64(ts.TotalMilliseconds);
                            string result = JsonConvert.SerializeObject(new RobotMessageSend(question, Convert.ToInt32(this.companyid), this.robotid, createtime,1,this.companyname,Func.PersonInfo.token,MooduleName));
                            byte[] bar1 = Encoding.UTF8.GetBytes(result);
                            byte[] bar2 = Encoding.UTF8.GetBytes("sendRobotMsg");
                            Service.Request( 11 , "MessageApp.notifyComMsg" , bar2 , Func.PersonInfo.token , bar1 );
                        }
                        // sendchat is raised with a null sender, and its text is the title plus
                        // the question, the same string that was stored for the company preview.
                        if (ClickSend != null)
                        {
                            ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.sendchat, labeltitle.Text + ":" + question,this.companyid,time,this.companyname,this.robotid,this.robotname));
                        }
                        //没有可用的问题编号时,直接回复默认答案
                        if (string.IsNullOrEmpty(quetionid))
                        {
                            // When no usable question id was found, no answer is fetched. The
                            // default answer is shown, stored, announced and sent at once, in the
                            // same order of steps as the question.
                            time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            _ChatPanel.Chatpanel11.ChatListItem11 answeritem = new _ChatPanel.Chatpanel11.ChatListItem11(_ChatPanel.Chatpanel11.ChatListItem11.MessageType.Leftcontent, this.DefaultAnswer, this.robotimage, this.robotid, this.robotname, time, 1);
                            answeritem.Nickname = this.robotname;
                            this._ChatPanel1.RealVScrollPos = "1";
                            this._ChatPanel1.Items.Add(answeritem);
                            solnotra.Tool.XmlHelper4.UpdateCommlyCompanyNode(Func.database, Func.MyConcerdCompanyTabelName, this.companyid, this.labeltitle.Text + ":" + this.DefaultAnswer, time);
                            // The answer's stored time is at least 2 ms later than the question's
                            // time2, so it keeps its place after the question.
                            string answertime = DateTime.Now.AddMilliseconds(2).ToString("yyyy-MM-dd HH:mm:ss.fff");
                            solnotra.Tool.XmlHelper4.RobotChatRecord answerrecord = new XmlHelper4.RobotChatRecord(this.companyid, this.robotid, this.DefaultAnswer, answertime, 0, "", "");
                            solnotra.Tool.XmlHelper4.AddNewRecordToRobot(Func.robottabelname, answerrecord, Func.database);
                            if (ClickSend != null)
                            {
                                ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.sendchat, labeltitle.Text + ":" + this.DefaultAnswer, this.companyid, time, this.companyname, this.robotid, this.robotname));
                            }
                            // The answer is sent only when both the company id and the robot id
                            // are set, a stricter check than the one the question passed.
                            if (!string.IsNullOrEmpty(companyid) && !string.IsNullOrEmpty(robotid))
                            {
                                System.DateTime answerstart = new System.DateTime(1970, 1, 1, 8, 0, 0);
                                long answercreatetime = Convert.ToInt64(DateTime.Now.Subtract(answerstart).TotalMilliseconds);
                                string answerresult = JsonConvert.SerializeObject(new RobotMessageSend(this.DefaultAnswer, Convert.ToInt32(this.companyid), this.robotid, answercreatetime, 0, this.companyname, Func.PersonInfo.token, MooduleName));
                                byte[] answerbar1 = Encoding.UTF8.GetBytes(answerresult);
                                byte[] answerbar2 = Encoding.UTF8.GetBytes("sendRobotMsg");
                                Service.Request(11, "MessageApp.notifyComMsg", answerbar2, Func.PersonInfo.token, answerbar1);
                            }
                        }
                    }
                    else
                    {
                        if(ClickSend!=null)
                        {
                            About.ClickMoreItemEventArgs pa = new About.ClickMoreItemEventArgs(About.ClickMoreType.ShowTiShiContent,false);
                            pa.submitcontent = "管理员尚未设置问答";
                            ClickSend(this, pa);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // The log line names another handler; the time and the message text are the only
                // details written.
                if (Func.LogErrorWrite)
                {
                    DateTime time = DateTime.Now;
                            Log.ErrorWrite(time.ToString("HH:mm:ss") + "   pictureBoxguanzhu_MouseClick:" + ex.Message);
                }
            }
        }
        #endregion

        #region 读取本地图片文件

        //读取本地的图片文件
        private Image ReadImageFile( string path , Image defaulteimg )
        {
            // Gives back defaulteimg when the file is missing or cannot be decoded. The image is
            // decoded from a copy of the file in memory, so it does not hold the file open.
            return Func.ReadImageFile( path ) ?? defaulteimg;
        }
        #endregion

        #region 启动截图
        //启动截图
        private void StartCapture( bool show)
        {
            // The capture form is created again only after it has been disposed or was never made.
            // Otherwise it is reset with Init.
            if ( m_frmCapture == null || m_frmCapture.IsDisposed )
            {
                m_frmCapture = new ScreenCapture.FrmCapture();
                m_frmCapture.IsCaptureCursor = false;
                // The handler is attached only when the form is created, so reusing the form never
                // adds HandelClickMore a second time.
                m_frmCapture.ClickSend += new ScreenCapture.FrmCapture.ClickEventHandler(HandelClickMore);
            }
            else
                m_frmCapture.Init();

            // The form is always shown first; when show is false it is hidden again right away.
            m_frmCapture.Show();
            if(!show)
            {
                m_frmCapture.Hide();
            }
        }
        #endregion

        #region 分析问题
        //分析问题
        private string QuestionAnalyze( string content , ref string state )
        {
            try
            {
                // Expected shape: {state, params:{page:{content:[{taContent}]}}}. The first element
                // of the content array is read as an object.
                JObject jo = JObject.Parse( content );
                string bodycontent = jo[ "params" ].ToString();
                // state is set before the nested objects are read. If a deeper step fails, state
                // may already hold the value while the method returns null.
                state = jo[ "state" ].ToString();
                JObject jo1 = JObject.Parse( bodycontent );
                jo1 = JObject.Parse( jo1[ "page" ].ToString() );
                JToken contenttoken = jo1[ "content" ];
                // The content entry may be a JSON array, whose first element is taken, or an
                // object serialized as text. An empty array throws, and the catch turns that into
                // null.
                jo1 = contenttoken is JArray ? (JObject)contenttoken[ 0 ] : JObject.Parse( contenttoken.ToString() );
                return jo1[ "taContent" ].ToString();
            }
            catch(Exception ex1)
            {
                if (Func.LogErrorWrite)
                {
                    DateTime time = DateTime.Now;
                    Log.ErrorWrite(time.ToString("HH:mm:ss") + "   Chat44UpdateChatList:" + ex1.Message);
                }
                // null is returned for any parse error or missing key, and the error is logged
                // when logging is on.
                return null;
            }
        }
        #endregion

        #region 处理图片
        //根据图片状态来处理图片
        private Image HandleImage( Image img1 , Color col11 )
        {
            // The four corners are rounded one after another on a clone of img1, each with radius
            // 1 and the given colour. A null image gives null.
            if ( img1 != null )
            {
                return ImageOperation1.CreateRoundedCorner(
                    ImageOperation1.CreateRoundedCorner(
                        ImageOperation1.CreateRoundedCorner(
                            ImageOperation1.CreateRoundedCorner( (Image)img1.Clone() ,  ImageOperation1.RoundRectanglePosition.坐上角 , 1 , col11 ) ,  ImageOperation1.RoundRectanglePosition.右上角 , 1 , col11 ) ,  ImageOperation1.RoundRectanglePosition.右下角 , 1 , col11 ) ,  ImageOperation1.RoundRectanglePosition.左下角 , 1 , col11 );
            }
            return null;
        }

        //图片调整亮度
        private void BrightnessP( System.Drawing.Bitmap bitmap , int valBrightness )
        {
            // 遍历图片
            for ( int i = 0 ; i < bitmap.Height ; i++ )
            {
                // Each pixel's channels are moved by valBrightness and clamped to 0–255, and alpha
                // is left alone. For example, R = 250 with +10 gives 255, and G = 20 with −30
                // gives 0. The bitmap is changed in place, one pixel at a time.
                for ( int j = 0 ; j < bitmap.Width ; j++ )
                {
                    // 获取图片的颜色数值
                    Color color = bitmap.GetPixel( j , i );
                    //更改颜色的数值
                    int r = ( ( ( color.R + valBrightness > 255 ) ? 255 : color.R + valBrightness ) < 0 ) ? 0 : ( ( color.R + valBrightness > 255 ) ? 255 : color.R + valBrightness );
                    int b = ( ( ( color.B + valBrightness > 255 ) ? 255 : color.B + valBrightness ) < 0 ) ? 0 : ( ( color.B + valBrightness > 255 ) ? 255 : color.B + valBrightness );
                    int g = ( ( ( color.G + valBrightness > 255 ) ? 255 : color.G + valBrightness ) < 0 ) ? 0 : ( ( color.G + valBrightness > 255 ) ? 255 : color.G + valBrightness );
                    // FromArgb takes its values in the order A, R, G, B, even though B was worked
                    // out before G above.
                    Color color1 = Color.FromArgb( color.A , r , g , b );
                    //设置图片新颜色数值
                    bitmap.SetPixel( j , i , color1 );
                }
            }
        }


        #endregion

        #region 复制粘贴

        //使用线程来实现复制粘贴功能
        private void CopyAndPaste( object obj )
        {
            // The argument is "text,op". The op follows the last comma, so the text may contain
            // commas. A string with no comma gives an empty array and nothing is done.
            string arg = (string)obj;
            int comma = arg.LastIndexOf( ',' );
            // For example, "a,b,copy" splits into the text "a,b" and the op "copy".
            string[] task = comma < 0 ? new string[ 0 ] : new string[] { arg.Substring( 0 , comma ) , arg.Substring( comma + 1 ) };
            if ( task.Length == 0 )
                return;
            // Only "copy" writes to the clipboard. Any other op reads from it.
            if ( task[ 1 ] == "copy" )
            {
                Clipboard.SetDataObject( task[ 0 ] );
            }
            else
            {
                // When the clipboard holds no text, the input box is set to an empty string.
                IDataObject iData2 = Clipboard.GetDataObject();
                string xx2 = "";
                if ( iData2.GetDataPresent( DataFormats.Text ) )
                {
                    xx2 = (string)iData2.GetData( DataFormats.Text );
                }
                // The box is written through Invoke, so the update runs on the thread that owns
                // the control, whichever thread called this method.
                this.Invoke( new EventHandler( delegate
                {
                    this.richTextBox1.Text = xx2;
                    this.richTextBox1.Select( this.richTextBox1.TextLength , 0 );
                    this.richTextBox1.ScrollToCaret();
                } ) );
            }
        }
        #endregion

        #region 发送按键相关处理

        /// <summary>
        /// e is the question text. The send button image is reset before anything else, even when e
        /// is empty and the method returns. The text then follows the same path as a menu question:
        /// bubble, record, sendchat event and message. Last, an answer request is queued.
        /// </summary>
        private void HandelSlectQuestion( object sender , string e )
        {
            try
            {
                this.pictureBoxsend.Image = global::solnotra.Properties.Resources.fa_song_1;
                if ( string.IsNullOrEmpty( e ) )
                    return;
                string time = DateTime.Now.ToString( "yyyy-MM-dd HH:mm:ss" );
                // The same 60-second rule for date separators applies here as in menu questions.
                if ( DateTime.Now.Subtract( this.LatestRecord ).TotalSeconds >= 60 )
                {
                    //添加到列表末尾
                    _ChatPanel.Chatpanel11.ChatListItem11 chatlistitem2 = new _ChatPanel.Chatpanel11.ChatListItem11( _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Date , time );
                    this._ChatPanel1.Items.Add(chatlistitem2);
                    LatestRecord = DateTime.Now;
                }
                //替换原来的字符
                string effectcontent = e;
                string effectcontent2 = effectcontent;
                // Newlines are removed from everything here, including the bubble, the stored
                // record and the text sent to the server. This differs from menu questions.
                if ( !string.IsNullOrEmpty( effectcontent ) )
                {
                    effectcontent2 = effectcontent.Replace( "\n" , "" );
                }
                //添加到列表末尾
                _ChatPanel.Chatpanel11.ChatListItem11 chatlistitem = new _ChatPanel.Chatpanel11.ChatListItem11( _ChatPanel.Chatpanel11.ChatListItem11.MessageType.Rightcontent , effectcontent2 , this.personimage, Func.PersonInfo.memId,this.robotname , time , 1 );
                chatlistitem.Nickname = "";
                this._ChatPanel1.RealVScrollPos = "1";
                this._ChatPanel1.Items.Add(chatlistitem);
                // Refresh redraws the panel right after the bubble is added, before the slower
                // storage and sending steps.
                this._ChatPanel1.Refresh();
                solnotra.Tool.XmlHelper4.UpdateCommlyCompanyNode(Func.database,Func.MyConcerdCompanyTabelName, this.companyid, this.labeltitle.Text+":"+effectcontent2, time);
                string time2 = DateTime.Now.ToString( "yyyy-MM-dd HH:mm:ss.fff" );
                XmlHelper4.RobotChatRecord robotchatrecord = new XmlHelper4.RobotChatRecord( this.companyid , this.robotid , effectcontent2 , time2 , 1, "", "" );
                //本地化记录
                solnotra.Tool.XmlHelper4.AddNewRecordToRobot( Func.robottabelname , robotchatrecord, Func.database);
                //发送消息
                if ( ClickSend != null )
                {
                    ClickSend( null , new About.ClickMoreItemEventArgs( About.ClickMoreType.sendchat , labeltitle.Text + ":" + effectcontent2 , this.companyid , time,this.companyname,this.robotid,this.robotname) );
                }
                System.DateTime startTime = new System.DateTime( 1970 , 1 , 1 , 8 , 0 , 0 );
                System.TimeSpan ts = DateTime.Now.Subtract( startTime );
                long createtime = Convert.ToInt64( ts.TotalMilliseconds );
                string result = JsonConvert.SerializeObject( new Chat41.RobotMessageSend( effectcontent2 , Convert.ToInt32( this.companyid ) , this.robotid , createtime , 1, companyname, Func.PersonInfo.token, MooduleName) );
                byte[] bar1 = Encoding.UTF8.GetBytes( result );
                byte[] bar2 = Encoding.UTF8.GetBytes( "sendRobotMsg" );
                Service.Request( 11 , "MessageApp.notifyComMsg" , bar2 , Func.PersonInfo.token , bar1 );
                // The GetAnswer task carries the text without newlines, and it is enqueued while
                // holding obj.
                lock ( obj )
                {
                    Task task3 = new Task( TaskType.GetAnswer , effectcontent2 );
                    this.Question.Enqueue( task3 );
                }
                // The input box is cleared only after every step has succeeded. If anything throws
                // earlier, the typed text stays in the box and the error is logged.
                this.richTextBox1.Text = "";
            }
            catch(Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    DateTime time = DateTime.Now;
                        Log.ErrorWrite(time.ToString("HH:mm:ss") + "   pictureBoxguanzhu_MouseClick:" + ex.Message);
                }
            }
        }
        #endregion

        #region 问题回应处理
        //初始化获取到的答案,返回的是正常的文本结果
        private string InitAnswer( string content , ref List<string> Releatedquestion , ref string outUrl)
        {
            // Returns the first answer's text with its first bracketed section removed. outUrl is
            // set when that answer has one. The questions of every later entry are appended to
            // Releatedquestion, which must not be null. null means there was no answer or a parse
            // error.
            try
            {
                string result = null;
                if (!string.IsNullOrEmpty(content))
                {
                    // This is a plain text search, so "answers" anywhere in the content is enough
                    // to try parsing it.
                    if (content.Contains("answers"))
                    {
                        string resout = (JObject.Parse(content)["answers"]).ToString();
                        // A serialized array shorter than three characters, such as "[]", counts
                        // as no answer.
                        if (resout.Length < 3)
                        {
                            result = null;
                        }
                        else
                        {
                            JArray array2 = (JArray)JsonConvert.DeserializeObject(resout);
                            // The first entry holds the answer itself; any later entries are only
                            // related questions.
                            JObject jo2 = JObject.Parse(array2[0].ToString());
                            // Errors in the first entry are swallowed here, so related questions
                            // are still read. result stays null in that case.
                            try
                            {
                                string jo3 = jo2["answer"].ToString();
                                // outUrl is read only when the serialized entry contains the text
                                // "outUrl"; otherwise the caller's value is left as it is.
                                if (array2[0].ToString().Contains("outUrl"))
                                {
                                    outUrl = jo2["outUrl"].ToString();
                                }
                                if (string.IsNullOrEmpty(jo3))
                                    result = null;
                                else
                                {
                                    //处理掉回答内容中的[]选项
                                    int ileft = jo3.IndexOf('[');
                                    // For example, "see [A] now" has '[' at 4 and ']' at 6, so
                                    // three characters are removed, giving "see  now". When ']' is
                                    // missing or comes before '[', the length is zero or less and
                                    // the text is kept.
                                    int iright = jo3.IndexOf(']');
                                    // With no usable bracket pair the answer text is kept as it is.
                                    if ((ileft == -1) || ((iright - ileft + 1) < 0))
                                        result = jo3;
                                    else
                                        result = jo3.Remove(ileft, iright - ileft + 1);
                                }
                            }
                            catch
                            {
                            }
                            // Every entry after the first must have a "question" key. A missing
                            // key throws to the outer catch, which returns null even though some
                            // questions may already be in the list.
                            for (int i = 1; i < array2.Count; i++)
                            {
                                jo2 = JObject.Parse(array2[i].ToString());
                                string question = jo2["question"].ToString();
                                Releatedquestion.Add(question);
                            }
                        }
                    }
                }

                return result;
            }
            catch
            {
                // Any failure outside the inner try comes back as null, and outUrl and
                // Releatedquestion keep whatever was already written.
                return null;
            }
        }
        //常问问题的初始化
        private List<string> InitCommonlyQuestion( string result1 )
        {
            // The list is created before parsing, so both exits return a list and never null. On a
            // parse error it holds the questions read up to that point.
            List<string> list1 = new List<string>();
            try
            {
                JObject jo = JObject.Parse( result1 );
                // Questions are read only when state is "0"; any other state gives an empty list.
                if ( jo[ "state" ].ToString() == "0" )
                {
                    JArray array2 = (JArray)JsonConvert.DeserializeObject( jo[ "records" ].ToString() );
                    for ( int i = 0 ; i < array2.Count ; i++ )
                    {
                        JObject jo2 = JObject.Parse( array2[ i ].ToString() );
                        string question = jo2[ "question" ].ToString();
                        list1.Add( question );
                    }
                }
                return list1;
            }
            catch
            {
                return list1;
            }
        }
        #endregion

        #region 各种判断专区
        //判断是否是URL
        private bool JudgeUrl(string content)
        {
            bool result = false;
            if (content.Contains("http") || content.Contains("https") || content.Contains("www"))
            {
            }
            return result;
        }
        //判断是否是普通的URL
        private bool IsValidChar( char s )
        {
            // A character is valid when it is an ASCII letter or digit, or one of these
            // punctuation marks. Anything else, such as a space or a non-ASCII letter, returns
            // false.
            string maybestring = "!*'();:@&=+$,#[]._-/?%";
            Regex regex = new Regex( "^[A-Za-z0-9]+$" );
            // The regex is built again on every call and tests a single-character string.
            if ( regex.IsMatch( s.ToString() ) )
            {
                return true;
            }
            if ( maybestring.Contains( s ) )
            {
                return true;
            }
            return false;
        }      
        #endregion
    }
}
