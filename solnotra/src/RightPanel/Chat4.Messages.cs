/*
 * Builds and updates a chat panel for a conversation with a robot contact. Contrust turns stored
 * records into panel items, inserting time separators, placing the new records ahead of the items
 * already shown, and turning image, voice and link markers into rich items. The send paths
 * (HandelSlectQuestion, JieTuSend) add the user's message to the panel, save it through XmlHelper
 * and Tool.XmlHelper2, raise ClickSend and queue a GetAnswer task on Question under lock obj.
 * Clicks on the panel are routed through ClickVScroll11, and UrlJudge0 builds the web address for
 * a module. Several methods share the fields Chatitem, LastChatTime, LatestRecord, CurrentPage and
 * TotalPage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using System.Windows.Forms;
 
using System.Linq;
using _CustomChatPanel;
using _ChatPanel;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Concurrent;
using System.IO;
using System.Data;
using System.Diagnostics;
using System.Text;

namespace solnotra.RightPanel
{
    public partial class Chat4 : UserControl
    {
        /// <summary>
        /// 构造聊天记录
        /// </summary>
        /// <param name="ss"></param>
        private void Contrust(List<Tool.XmlHelper2.ChatRecord> ss)
        {
            // type and item are reused as scratch variables for every separator and placeholder
            // item built in this method.
            Chatpanel11.ChatListItem11.MessageType type = Chatpanel11.ChatListItem11.MessageType.Blank;
            Chatpanel11.ChatListItem11 item = new Chatpanel11.ChatListItem11(type, "");
            // The items shown before this call are kept so they can be added again after the new
            // batch, which puts the records in ss ahead of them.
            Chatpanel11.ChatListItem11[] orgchatitem = Chatitem.ToArray();//上次显示的聊天记录
            Chatitem = new List<Chatpanel11.ChatListItem11>();
            // localTime ends up holding the time of the last separator added from ss, and step two
            // compares it with the old list's first item.
            DateTime localTime = DateTime.Now;
            panelNoMenu.Visible = false;//设置菜单不可见
            // x counts every item added from ss, separators and messages alike, and feeds
            // TenthIndex below.
            int x = 0;
            for (int i = 0; i < ss.Count; i++)
            {
                // A RecordType1 of 0 makes a Msg item with robotimage. Any other value makes an
                // OtherMsg item with the user's head image from Func.PersonInfo.
                type = Chatpanel11.ChatListItem11.MessageType.OtherMsg;
                Image headImage = Func.PersonInfo.img;//获取聊天头像
                if (ss[i].RecordType1 == 0)
                {
                    type = Chatpanel11.ChatListItem11.MessageType.Msg;
                    headImage = robotimage;
                }
                string chattime = ss[i].chattime;//聊天时间字符串
                // If chattime cannot be parsed, Convert.ToDateTime throws and the exception leaves
                // this method, because nothing here catches it.
                DateTime dateTime = Convert.ToDateTime(chattime);//聊天时间
                DateTime currentTime = DateTime.Now;
                //第一步：如果文字聊天记录为空则直接添加
                if (Chatitem.Count == 0)
                {
                    string s1 = chattime;

                    type = Chatpanel11.ChatListItem11.MessageType.Time;
                    item = new Chatpanel11.ChatListItem11(type, s1);
                    localTime = dateTime;
                    Chatitem.Add(item);
                    x++;
                }
                else
                {
                    if (i == 0)
                    {
                        string s1 = chattime;
                        type = Chatpanel11.ChatListItem11.MessageType.Time;
                        item = new Chatpanel11.ChatListItem11(type, s1);
                        Chatitem.Add(item);
                        LastChatTime = dateTime;
                        localTime = dateTime;
                        x++;
                    }
                    else
                    {
                        string s1 = chattime;
                        // This is the gap to the previous record, because LastChatTime is updated
                        // at the end of each pass. For example, 10:00:00 followed by 10:01:30
                        // gives 90 and adds a separator, while 10:00:45 gives 45 and adds none.
                        // The test is strictly greater than 60, while the send paths use 60 or
                        // more.
                        double s2 = dateTime.Subtract(LastChatTime).TotalSeconds;
                        if ((s2) > 60)
                        {
                            type = Chatpanel11.ChatListItem11.MessageType.Time;
                            item = new Chatpanel11.ChatListItem11(type, s1);
                            Chatitem.Add(item);
                            localTime = dateTime;
                            x++;
                        }
                    }
                }
                Chatpanel11.ChatListItem11.MessageType type1 = Chatpanel11.ChatListItem11.MessageType.OtherMsg;
                string Memid = Func.PersonInfo.memId;
                if (ss[i].RecordType1 == 0)
                {
                    type1 = Chatpanel11.ChatListItem11.MessageType.Msg;
                    Memid = robotid;
                }
                // Both sides are built with the same nickname string, and the record text goes in
                // as plain text first. The direct UI branch below turns it into an image, voice or
                // link item.
                Chatpanel11.ChatListItem11 item2 = new Chatpanel11.ChatListItem11(type1, ss[i].chatrecord, headImage, Memid, "智能机器人");
                // OutUrl travels on the item as LinkUrl and is carried over again at the text
                // branch below.
                item2.LinkUrl = ss[i].OutUrl;
                Chatitem.Add(item2);
                x++;
                LastChatTime = dateTime;
            }
            //第二步：校正时间
            int j = 0;
            // Step two removes a repeated separator where the two lists meet. If the old list's
            // first item parses as a date less than 60 seconds after localTime, j becomes 1 and
            // that item is skipped. For example, localTime 10:00:00 and an old header of 10:00:40
            // give 40, so it is dropped. Negative differences also pass the test. Text that does
            // not parse throws, the catch swallows it, and j stays 0.
            if (orgchatitem.Length != 0)
            {
                try
                {
                    DateTime temptime = Convert.ToDateTime(orgchatitem[0].MessageContent);
                    if ((temptime - localTime).TotalSeconds < 60)
                    {
                        j = 1;
                    }
                }
                catch
                {
                }
            }
            for (int k = j; k < orgchatitem.Length; k++)
            {
                Chatitem.Add(orgchatitem[k]);
            }
            // On a first load there is no old list, so the view scrolls to the bottom. Otherwise
            // it scrolls to the top, where the newly added older records sit.
            if (orgchatitem.Length == 0)
            {
                _ChatPanel1.RealVScrollPos = _CustomChatPanel._ChatPanel11.VScrollPos.BOTTOM;
            }
            else
            {
                _ChatPanel1.RealVScrollPos = _CustomChatPanel._ChatPanel11.VScrollPos.TOP;
            }

            // The 2 counts the Blank and LoadingMore items placed above the records. In the direct
            // branch most page cases overwrite this value with Chatitem.Count.
            _ChatPanel1.TenthIndex = x + 2;
            // The cross-thread branch adds the items from Chatitem as they are, without the image,
            // voice and link conversion, and it uses its own page rules.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    // Both branches open the panel with a Blank item followed by the LoadingMore
                    // item, so record items start at panel index 2.
                    _ChatPanel1.Items.Clear();
                    type = Chatpanel11.ChatListItem11.MessageType.Blank;
                    item = new Chatpanel11.ChatListItem11(type, "");
                    _ChatPanel1.Items.Add(item);
                    type = Chatpanel11.ChatListItem11.MessageType.LoadingMore;
                    item = new Chatpanel11.ChatListItem11(type, "查看更多消息", solnotra.Properties.Resources.cha_kan_geng_duo_xiao_xi);
                    _ChatPanel1.Items.Add(item);
                    for (int i = 0; i < Chatitem.Count; i++)
                    {
                        _ChatPanel1.Items.Add(Chatitem[i]);
                    }
                    // A TotalPage of 0 hides paging. Up to maxshowpage pages, "load more" stays
                    // visible while CurrentPage is below TotalPage; once CurrentPage reaches
                    // TotalPage it is hidden and CurrentPage is clamped. For example, with
                    // maxshowpage 5 and TotalPage 3, CurrentPage 2 shows it and CurrentPage 3
                    // hides it. Above maxshowpage, the max-count message appears when CurrentPage
                    // equals maxshowpage, and a larger CurrentPage is clamped to maxshowpage.
                    if (TotalPage == 0)
                    {
                        _ChatPanel1.ShowLoadingOrMore = _ChatPanel11.ShowLoadingOrMoreType.HiddenLoadingAndMore;
                    }
                    else
                    {
                        if (TotalPage <= maxshowpage)
                        {
                            if (CurrentPage < TotalPage)
                            {
                                _ChatPanel1.ShowLoadingOrMore = _ChatPanel11.ShowLoadingOrMoreType.ShowLoadingMore;
                            }
                            if (CurrentPage >= TotalPage)
                            {
                                _ChatPanel1.ShowLoadingOrMore = _ChatPanel11.ShowLoadingOrMoreType.HiddenLoadingAndMore;
                                CurrentPage = TotalPage;
                            }
                        }
                        if (TotalPage > maxshowpage)
                        {
                            if (CurrentPage < maxshowpage)
                            {
                                _ChatPanel1.ShowLoadingOrMore = _ChatPanel11.ShowLoadingOrMoreType.ShowLoadingMore;
                            }
                            else if (CurrentPage == maxshowpage)
                            {
                                _ChatPanel1.ShowLoadingOrMore = _ChatPanel11.ShowLoadingOrMoreType.ShowMaxCountMsg;
                            }
                            else
                            {
                                CurrentPage = maxshowpage;
                                _ChatPanel1.ShowLoadingOrMore = _ChatPanel11.ShowLoadingOrMoreType.HiddenLoadingAndMore;
                            }
                        }
                    }
                }));
            }
            else
            {
                _ChatPanel1.Items.Clear();
                type = Chatpanel11.ChatListItem11.MessageType.Blank;
                item = new Chatpanel11.ChatListItem11(type, "");
                _ChatPanel1.Items.Add(item);
                type = Chatpanel11.ChatListItem11.MessageType.LoadingMore;
                item = new Chatpanel11.ChatListItem11(type, "查看更多消息", solnotra.Properties.Resources.cha_kan_geng_duo_xiao_xi);
                _ChatPanel1.Items.Add(item);
                for (int i = 0; i < Chatitem.Count; i++)
                {
                    // Only Msg and OtherMsg items are converted. Separators and other items go in
                    // unchanged at the else branch.
                    if (Chatitem[i].messageType == Chatpanel11.ChatListItem11.MessageType.Msg || Chatitem[i].messageType == Chatpanel11.ChatListItem11.MessageType.OtherMsg)
                    {
                        Chatpanel11.ChatListItem11 item1 = Chatitem[i];
                        string message = Chatitem[i].MessageContent;//消息文本
                        // The file name is read from index 3 up to the first ']', which requires
                        // the marker to start the message. For example, "[图片a.png]" gives "a.png",
                        // the format JieTuSend saves. The file is looked up in
                        // Func.ChatRobotImagePath.
                        if (message.Contains("[图片"))//如果消息包含图片消息，则处理文本消息
                        {
                            string imagename = message.Substring(3, message.IndexOf("]") - 3);//获取图片文件名
                            string imagepath = Path.Combine(Func.ChatRobotImagePath, imagename);//组合路径
                            // The item shows a placeholder resource by default. A readable file
                            // replaces it, and an exception while loading switches it to the
                            // load-failure resource.
                            System.Drawing.Image image3 = solnotra.Properties.Resources.tu_pian_yi_shi_xiao;//查看聊天文件夹中是否存在图片，如果存在则显示
                            Bitmap timage = new Bitmap(image3);
                            if (File.Exists(imagepath))
                            {
                                try
                                {
                                    image3 = ReadImageFile(imagepath);
                                    if (image3 != null)
                                    {
                                        // The loaded image is copied into a new Bitmap so the
                                        // source returned by ReadImageFile can be disposed at
                                        // once. GC.Collect then forces a collection.
                                        timage.Dispose();
                                        timage = new Bitmap(image3);
                                        image3.Dispose();
                                        GC.Collect();
                                    }
                                }
                                catch (Exception)
                                {
                                    image3 = solnotra.Properties.Resources.jia_zai_shi_bai;
                                    timage = new Bitmap(image3);
                                }
                            }
                            else
                            {
                                image3 = solnotra.Properties.Resources.tu_pian_yi_shi_xiao;
                                timage = new Bitmap(image3);
                            }
                            Chatpanel11.ChatListItem11.SendOrReceiveContentType contentType = Chatpanel11.ChatListItem11.SendOrReceiveContentType.Image;
                            // A new image item replaces the text item and keeps the original's
                            // type, head image, Memid and nickname.
                            item1 = new Chatpanel11.ChatListItem11(Chatitem[i].messageType, Chatitem[i].HeadImage, timage, Chatitem[i].Memid, contentType, Chatitem[i].Nickname);
                            _ChatPanel1.Items.Add(item1);
                        }
                        else if (message.Contains("[语音消息"))
                        {
                            // The expected form is "[语音消息name;flag;seconds]". For example,
                            // "[语音消息v1.amr;0;12]" gives the name "v1.amr", flag "0" and 12
                            // seconds. A message of 5 characters or fewer adds nothing to the
                            // panel, so the item is dropped.
                            if (message.Length > 5)
                            {
                                string voiname = message.Substring(5, message.IndexOf("]") - 5);
                                string vname = voiname.Substring(0, voiname.IndexOf(";"));
                                int firstIndex = voiname.IndexOf(";");
                                int lastIndex = voiname.LastIndexOf(";");
                                string readtype = voiname.Substring(firstIndex + 1, 1);
                                string secondstr = voiname.Substring(lastIndex + 1, voiname.Length - lastIndex - 1);

                                int second = 0;
                                bool isUnReading = true;
                                // Only a flag of exactly "0" marks the voice as read. Any other
                                // character leaves it unread.
                                if (readtype == "0")
                                {
                                    isUnReading = false;
                                }
                                try
                                {
                                    // If the seconds text is not numeric, the error is swallowed
                                    // and the duration stays 0.
                                    second = Convert.ToInt32(secondstr);
                                }
                                catch
                                {
                                }
                                // The user's own voice items always pass true and
                                // Func.PersonInfo.memId. Msg items pass the parsed flag and
                                // robotid, and each side uses its own bubble resource.
                                if (Chatitem[i].messageType == Chatpanel11.ChatListItem11.MessageType.OtherMsg)
                                {
                                    item1 = new Chatpanel11.ChatListItem11(Chatitem[i].messageType, Chatitem[i].HeadImage, solnotra.Properties.Resources.wo_fang_yu_yin_3, second, solnotra.Properties.Resources.wei_du_yu_yin, true, vname, Func.PersonInfo.memId, Chatitem[i].Nickname);
                                }
                                else
                                {
                                    item1 = new Chatpanel11.ChatListItem11(Chatitem[i].messageType, Chatitem[i].HeadImage, solnotra.Properties.Resources.dui_fang_yu_yin_3, second, solnotra.Properties.Resources.wei_du_yu_yin, isUnReading, vname, robotid, Chatitem[i].Nickname);
                                }
                                _ChatPanel1.Items.Add(item1);
                            }
                        }
                        else
                        {
                            // JudgeUrl receives tempurl by ref to collect the link strings found
                            // in the message text.
                            List<string> tempurl = new List<string>();
                            JudgeUrl(message, ref tempurl);
                            if (tempurl.Count > 0)
                            {
                                if (tempurl != null && tempurl.Count > 0)
                                {
                                    Dictionary<int, int> UrlLocation = new Dictionary<int, int>();
                                    string msgtemplate = message;
                                    if (!string.IsNullOrEmpty(message))
                                    {
                                        msgtemplate = message.Replace("\n", "");
                                    }
                                    for (int n = 0; n < tempurl.Count; n++)
                                    {
                                        int aa = msgtemplate.IndexOf(tempurl[n]);
                                        while (aa >= 0 && UrlLocation.ContainsKey(aa))
                                        {
                                            aa = msgtemplate.IndexOf(tempurl[n], aa + 1);
                                        }
                                        int bb = tempurl[n].Length;
                                        // Dictionary.Add throws if two links produce the same
                                        // start index. A link that appears twice is searched again
                                        // past its earlier match, so each copy gets its own index.
                                        UrlLocation.Add(aa, bb + aa - 1);
                                    }
                                    // Sorting by start index puts ReleatedUrlLocationIndex in
                                    // message order. tempurl is then rebuilt from those positions,
                                    // so ReleatedUrl lines up with it entry by entry.
                                    Dictionary<int, int> UrlLocation1 = UrlLocation.OrderBy(o => o.Key).ToDictionary(o => o.Key, p => p.Value);
                                    item1.ReleatedUrlLocationIndex = UrlLocation1;
                                    tempurl.Clear();
                                    foreach (int i2 in UrlLocation1.Keys)
                                    {
                                        string conten = msgtemplate.Substring(i2, UrlLocation1[i2] - i2 + 1);
                                        tempurl.Add(conten);
                                    }
                                }
                                item1.ReleatedUrl = tempurl;
                            }
                            // In this branch item1 is the same object as Chatitem[i], so the link
                            // data is attached to the stored item itself.
                            item1.LinkUrl = Chatitem[i].LinkUrl;
                            _ChatPanel1.Items.Add(item1);
                        }
                    }
                    else
                    {
                        _ChatPanel1.Items.Add(Chatitem[i]);
                    }
                }
                // The direct branch uses different page rules that depend on whether CurrentPage
                // is above, at or below 1. With TotalPage up to maxshowpage, CurrentPage 1 hides
                // paging and jumps CurrentPage to TotalPage; for example, TotalPage 3 sets it to
                // 3. Above maxshowpage, CurrentPage 1 shows the max-count message, and a value
                // below 1 is clamped to maxshowpage and hides paging.
                if (TotalPage == 0)
                {
                    _ChatPanel1.ShowLoadingOrMore = _ChatPanel11.ShowLoadingOrMoreType.HiddenLoadingAndMore;
                    _ChatPanel1.TenthIndex = Chatitem.Count;
                }
                else
                {
                    if (TotalPage <= maxshowpage)
                    {
                        if (CurrentPage > 1)
                        {
                            _ChatPanel1.ShowLoadingOrMore = _ChatPanel11.ShowLoadingOrMoreType.ShowLoadingMore;
                            _ChatPanel1.TenthIndex = Chatitem.Count;
                        }
                        if (CurrentPage == 1)
                        {
                            _ChatPanel1.ShowLoadingOrMore = _ChatPanel11.ShowLoadingOrMoreType.HiddenLoadingAndMore;
                            _ChatPanel1.TenthIndex = Chatitem.Count;
                            CurrentPage = TotalPage;
                        }
                    }
                    if (TotalPage > maxshowpage)
                    {
                        if (CurrentPage > 1)
                        {
                            _ChatPanel1.ShowLoadingOrMore = _ChatPanel11.ShowLoadingOrMoreType.ShowLoadingMore;
                            _ChatPanel1.TenthIndex = Chatitem.Count;
                        }
                        else if (CurrentPage == 1)
                        {
                            _ChatPanel1.ShowLoadingOrMore = _ChatPanel11.ShowLoadingOrMoreType.ShowMaxCountMsg;
                            _ChatPanel1.TenthIndex = Chatitem.Count;
                        }
                        else
                        {
                            CurrentPage = maxshowpage;
                            _ChatPanel1.ShowLoadingOrMore = _ChatPanel11.ShowLoadingOrMoreType.HiddenLoadingAndMore;
                            _ChatPanel1.TenthIndex = Chatitem.Count;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 构造特殊的chatpanel，默认的机器人消息
        /// </summary>
        private void ConstructNewConcerd()
        {
            // This method touches the panel directly with no Invoke check, so it must run on the
            // UI thread. It builds the same Blank and LoadingMore header as Contrust, then one
            // separator with the current time and a welcome message naming companyname. Nothing is
            // saved.
            _ChatPanel1.Items.Clear();
            Chatpanel11.ChatListItem11.MessageType type = Chatpanel11.ChatListItem11.MessageType.Blank;
            Chatpanel11.ChatListItem11 item = new Chatpanel11.ChatListItem11(type, "");
            _ChatPanel1.Items.Add(item);
            type = Chatpanel11.ChatListItem11.MessageType.LoadingMore;
            item = new Chatpanel11.ChatListItem11(type, "查看更多消息", solnotra.Properties.Resources.cha_kan_geng_duo_xiao_xi);
            _ChatPanel1.Items.Add(item);
            string time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            item = new Chatpanel11.ChatListItem11(Chatpanel11.ChatListItem11.MessageType.Time, time);
            _ChatPanel1.Items.Add(item);
            string msg3 = "欢迎关注" + companyname;
            item = new Chatpanel11.ChatListItem11(Chatpanel11.ChatListItem11.MessageType.Msg, msg3, robotimage, robotid, "智能机器人");
            _ChatPanel1.Items.Add(item);
            _ChatPanel1.ShowLoadingOrMore = _ChatPanel11.ShowLoadingOrMoreType.HiddenLoadingAndMore;//默认机器人消息，则选择不显示
        }

        /// <summary>
        /// 点击聊天记录面板时发生的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ClickVScroll11(object sender, _ChatPanel11.ChatPanelClickEventArgs e)
        {
            // The "more results" click only queues an UpdateHistoryChat task on Question. The
            // rebuild itself happens wherever that queue is consumed.
            if (e.clicktype == _ChatPanel11.ChatPanelClickType.ClickMoreReusltMsg)
            {
                //搞一个新线程来更新内容，这个线程删除以前的列表，重新填写
                Task task = new Task(TaskType.UpdateHistoryChat, null);
                Question.Enqueue(task);
            }
            else if (e.clicktype == _ChatPanel11.ChatPanelClickType.ClickMaxCountMsg)
            {
                // A click on the max-count message is ignored.
                return;
            }
            else if (e.clicktype == _ChatPanel11.ChatPanelClickType.LinkHasRelatedHttp)
            {
                //企业公众号的超连接，模拟新的
                Process[] myProcesses = Process.GetProcesses();
                // Both loops walk one process snapshot. The first kills every process whose
                // upper-cased name contains CEFSHARP.BROWSERSUBPROCESS, and the second kills any
                // process named exactly CUSTOMCHROME, before Func.ChromeExePath is started again.
                foreach (Process myProcess in myProcesses)
                {
                    if (myProcess.ProcessName.ToUpper().Contains("CEFSHARP.BROWSERSUBPROCESS"))//CEFSHARP.BrowserSubprocess.exe
                    {
                        myProcess.Kill();
                    }
                }
                foreach (Process myProcess in myProcesses)
                {
                    if (myProcess.ProcessName.ToUpper() == "CUSTOMCHROME")
                    {
                        {
                            myProcess.Kill();
                        }
                    }
                }
                // memId, password, companyid, e.Args and a final 0 are joined with commas and
                // passed as one quoted argument. A comma inside any field would shift the
                // positions that follow it.
                string parato = Func.PersonInfo.memId + "," + Func.PersonInfo.password + "," + companyid + "," + e.Args + "," + 0;
                Process.Start(Func.ChromeExePath, QuoteProcessArgument(parato));
            }
            else if (e.clicktype == _ChatPanel11.ChatPanelClickType.VoicePlay)
            {
                // Voice files are looked up in the same folder as chat images, and they are played
                // only if the file exists.
                string voicepath = Path.Combine(Func.ChatRobotImagePath, e.Args);
                if (File.Exists(voicepath))
                {
                    PlaySound(voicepath, 0, 1);
                }
                // A voice that is not the user's own is marked as read in storage even when its
                // file is missing.
                if (!e.IsMyself)
                {
                    Tool.XmlHelper2.ModifRobotVoiceRead(Func.Chatpath, companyid, robotid, e.Args);
                }
            }
            else if (e.clicktype == _ChatPanel11.ChatPanelClickType.ImageShow)
            {
                // The viewer receives every image in the panel plus the clicked index, so it can
                // page through all of them.
                List<System.Drawing.Image> imagelist = _ChatPanel1.GetAllImage();//获取所有的图片
                About.ClickMoreItemEventArgs click = new About.ClickMoreItemEventArgs(About.ClickMoreType.RawImageShow, imagelist, e.ImageIndex, e.Args, e.img);
                ClickSend(this, click);
            }
            else if (e.clicktype == _ChatPanel11.ChatPanelClickType.LocationView)
            {
                // The location text goes through as Args, and the clicked item's memid is passed
                // as notename.
                About.ClickMoreItemEventArgs click = new About.ClickMoreItemEventArgs(About.ClickMoreType.ViewMap, e.Args);
                click.notename = e.memid;
                ClickSend(this, click);
            }
        }
        /// <summary>
        /// 将字符串作为单个命令行参数引用
        /// </summary>
        private static string QuoteProcessArgument(string arg)
        {
            // This follows the Windows command-line quoting rules. A run of backslashes is
            // doubled, plus one more, only when a quote follows it. Otherwise the backslashes are
            // copied as they are. For example, a\"b becomes "a\\\"b" and C:\dir\ becomes
            // "C:\dir\\".
            StringBuilder sb = new StringBuilder("\"");
            int backslashes = 0;
            // A null argument is treated as empty, which produces just the two surrounding quotes.
            foreach (char c in arg ?? "")
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (c == '"')
                {
                    sb.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    sb.Append('\\', backslashes);
                }
                sb.Append(c);
                backslashes = 0;
            }
            // Trailing backslashes are doubled so they cannot escape the closing quote.
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }
        /// <summary>
        /// 添加机器人消息
        /// </summary>
        /// <param name="content"></param>
        public void AddNewMessage(string content)
        {
            // Unlike the send paths, a separator is added on every call here, whatever time has
            // passed. The message uses imageList1 entry "0" and robotid, and nothing is saved.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    string time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    Chatpanel11.ChatListItem11 item = new Chatpanel11.ChatListItem11(Chatpanel11.ChatListItem11.MessageType.Time, time);
                    _ChatPanel1.Items.Add(item);
                    item = new Chatpanel11.ChatListItem11(Chatpanel11.ChatListItem11.MessageType.Msg, content, imageList1.Images["0"], robotid);
                    _ChatPanel1.Items.Add(item);
                    _ChatPanel1.RealVScrollPos = _CustomChatPanel._ChatPanel11.VScrollPos.BOTTOM;
                }));
            }
            else
            {
                string time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                Chatpanel11.ChatListItem11 item = new Chatpanel11.ChatListItem11(Chatpanel11.ChatListItem11.MessageType.Time, time);
                _ChatPanel1.Items.Add(item);
                item = new Chatpanel11.ChatListItem11(Chatpanel11.ChatListItem11.MessageType.Msg, content, imageList1.Images["0"], robotid);
                _ChatPanel1.Items.Add(item);
                _ChatPanel1.RealVScrollPos = _CustomChatPanel._ChatPanel11.VScrollPos.BOTTOM;
            }
        }
        /// <summary>
        /// 发送剪贴板里图片到聊天面板中
        /// </summary>
        /// <param name="img"></param>
        public void JieTuSend(Image img, string Imagename)
        {
            try
            {
                // The screenshot button goes back to its first image before anything else runs.
                pictureBoxjietu.Image = solnotra.Properties.Resources.jie_tu_1;
                string time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                double afterInterval = DateTime.Now.Subtract(LatestRecord).TotalSeconds;
                // A separator is added only after 60 seconds or more. LatestRecord moves only when
                // one is added, so it marks the last separator rather than the last message. For
                // example, after a separator at 10:00:00, sends at 10:00:30 and 10:00:50 add none,
                // and one at 10:01:00 adds a new one.
                if (afterInterval >= 60)
                {
                    Chatpanel11.ChatListItem11 item = new Chatpanel11.ChatListItem11(Chatpanel11.ChatListItem11.MessageType.Time, time);
                    _ChatPanel1.Items.Add(item);
                    LatestRecord = DateTime.Now;
                }
                // The image is copied into a new Bitmap, so the panel item does not hold the
                // caller's img.
                Bitmap image = new Bitmap(img);
                Chatpanel11.ChatListItem11.SendOrReceiveContentType contentType = Chatpanel11.ChatListItem11.SendOrReceiveContentType.Image;
                Chatpanel11.ChatListItem11 item1 = new Chatpanel11.ChatListItem11(Chatpanel11.ChatListItem11.MessageType.OtherMsg, imageList1.Images[Func.PersonInfo.memId], image, Func.PersonInfo.memId, contentType, Func.PersonInfo.name);
                _ChatPanel1.Items.Add(item1);
                _ChatPanel1.RealVScrollPos = _CustomChatPanel._ChatPanel11.VScrollPos.BOTTOM;
                // The summary list stores "[图片]", while the chat record stores "[图片name]", the
                // form Contrust parses back by reading from index 3.
                XmlHelper.UpdateNewCommlyNode(Func.xmlpath, companyid, "[图片]", time, companyname);
                Tool.XmlHelper2.AddNewRecordToRobot(Func.Chatpath, companyid, robotid, time, "[图片" + Imagename + "]", "1");
                if (ClickSend != null)
                {
                    ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.sendchat, "[图片]", companyid, time, companyname, robotid, robotname));
                }
                // The GetAnswer task is queued with an empty string under lock obj, the same lock
                // HandelSlectQuestion uses.
                lock (obj)
                {
                    string imagename = "";
                    Task task1 = new Task(TaskType.GetAnswer, imagename);
                    Question.Enqueue(task1);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 这个机器人是否为企业买单的机器人，如果是则显示菜单
        /// 前提是买单企业的消息
        /// </summary>
        /// <param name="pubid">企业公众id</param>
        public void SetModuleVisible(string pubid)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    // The module button is shown only when companyid equals pubid and robotid is
                    // "0". This method never hides it.
                    if (companyid == pubid && robotid == "0")
                    {
                        pictureBoxmodule.Visible = true;
                    }
                }));
            }
            else
            {
                if (companyid == pubid && robotid == "0")
                {
                    pictureBoxmodule.Visible = true;
                }
            }
            // ModuleUrl is set whatever the check decides. UrlJudge0 maps this exact value to
            // Func.QiYeLoginUrl.
            ModuleUrl = "lg/member/loginindex";
        }
        private void _ChatPanel1_MouseLeave(object sender, EventArgs e)
        {
        }

        private void _ChatPanel1_MouseEnter(object sender, EventArgs e)
        {
        }
        public Chat4()
        {
            InitializeComponent();
            // These styles make the control paint itself, double-buffered, and redraw fully on
            // resize.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
        /// <summary>
        /// 当前页面人物的头像
        /// </summary>
        public Image PersonImage
        {
            get
            {
                // A null head image falls back to a resource on first read, so setting null
                // restores the default.
                if (personimage == null)
                {
                    personimage = solnotra.Properties.Resources.yong_hu_tou_xiang_xiao1;
                }
                return personimage;
            }
            set { personimage = value; }
        }
        /// <summary>
        /// 机器人的头像
        /// </summary>
        public Image RobotImage
        {
            get
            {
                // As with PersonImage, a null robot image falls back to a built-in resource when
                // read.
                if (robotimage == null)
                {
                    robotimage = solnotra.Properties.Resources.xiao_ji_qi_ren;
                }
                return robotimage;
            }
            set { robotimage = value; }
        }
        /// <summary>
        /// ClickSend carries the send, history, image and map requests to the host. Some of the
        /// calls in this file check it for null first.
        /// </summary>
        public event ClickEventHandler ClickSend;
        private void pictureBoxHistorylInfor_MouseEnter(object sender, EventArgs e)
        {
            // The history button swaps among three images for hover, press and rest.
            pictureBoxHistorylInfor.Image = solnotra.Properties.Resources.li_shi_ji_lu_2;
            this.Cursor = Cursors.Hand;
        }

        private void pictureBoxHistorylInfor_MouseLeave(object sender, EventArgs e)
        {
            pictureBoxHistorylInfor.Image = solnotra.Properties.Resources.li_shi_ji_lu_1;
            this.Cursor = Cursors.Arrow;
        }

        private void pictureBoxHistorylInfor_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxHistorylInfor.Image = solnotra.Properties.Resources.li_shi_ji_lu_3;
        }

        private void pictureBoxHistorylInfor_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBoxHistorylInfor.Image = solnotra.Properties.Resources.li_shi_ji_lu_1;

            // On release, the host is asked to open the side window with this company and robot.
            if (ClickSend != null)//打开下一个侧边窗口
            {
                About.ClickMoreItemEventArgs click = new About.ClickMoreItemEventArgs(About.ClickMoreType.OpenRightSlide, "", companyid, "", companyname, robotid, "企业智能机器人");
                ClickSend(null, click);
            }
        }

        private void HandelSlectQuestion(object sender, string e)
        {
            try
            {
                pictureBoxsend.Image = solnotra.Properties.Resources.fa_song_1;
                // The send button image is reset even when e is empty and nothing is sent.
                if (string.IsNullOrEmpty(e))
                {
                    return;
                }
                string time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                double afterInterval = DateTime.Now.Subtract(LatestRecord).TotalSeconds;
                // This uses the same 60-second LatestRecord rule as JieTuSend.
                if (afterInterval >= 60)
                {
                    Chatpanel11.ChatListItem11 item = new Chatpanel11.ChatListItem11(Chatpanel11.ChatListItem11.MessageType.Time, time);
                    _ChatPanel1.Items.Add(item);
                    LatestRecord = DateTime.Now;
                }
                string msgcontent = e;//消息内容
                string msgcontent1 = msgcontent;
                if (!string.IsNullOrEmpty(msgcontent))
                {
                    // Newlines are removed, so the text that is shown, saved, sent and queued is
                    // all one line.
                    msgcontent1 = msgcontent.Replace("\n", "");//因为这种方式把换行后的字符传入，所以，换行消息不做考虑
                }
                Chatpanel11.ChatListItem11 item1 = new Chatpanel11.ChatListItem11(Chatpanel11.ChatListItem11.MessageType.OtherMsg, msgcontent1, imageList1.Images[Func.PersonInfo.memId], Func.PersonInfo.memId, robotname);
                List<string> tempurl = new List<string>();
                _ChatPanel1.Items.Add(item1);
                _ChatPanel1.RealVScrollPos = _CustomChatPanel._ChatPanel11.VScrollPos.BOTTOM;
                // Refresh repaints the panel at once, before the saving and queueing work runs.
                _ChatPanel1.Refresh();
                XmlHelper.UpdateNewCommlyNode(Func.xmlpath, companyid, msgcontent1, time, companyname);
                Tool.XmlHelper2.AddNewRecordToRobot(Func.Chatpath, companyid, robotid, time, msgcontent1, "1");
                if (ClickSend != null)
                {
                    ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.sendchat, msgcontent1, companyid, time, companyname, robotid, robotname));
                }
                lock (obj)
                {
                    Task task1 = new Task(TaskType.GetAnswer, msgcontent1);
                    Question.Enqueue(task1);
                }
                // The input box is cleared last, so any earlier exception leaves the typed text in
                // place. The exception is logged only when Func.LogErrorWrite is set.
                richTextBox1.Text = "";
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   pictureBoxguanzhu_MouseClick:" + ex.Message);
                }
            }
        }
        private void pictureBoxsend_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            pictureBoxsend.Image = solnotra.Properties.Resources.fa_song_2;
        }

        private void pictureBoxsend_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            pictureBoxsend.Image = solnotra.Properties.Resources.fa_song_1;
        }

        private void pictureBoxsend_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxsend.Image = solnotra.Properties.Resources.fa_song_3;
        }
        public string UrlJudge0(string url, string ppId, string mid, string mokuaiid, ref string AutoFill, string type, string ismenu)
        {
            try
            {
                // AutoFill starts at "0". The two paths that append parameters for
                // generaeteAuthCode and generaeteCommon return with it still "0"; every other
                // non-null path sets it to "1".
                AutoFill = "0";
                if (!string.IsNullOrEmpty(url))
                {
                    if (url.Contains("generaeteAuthCode"))//url里需要加密，需要特殊处理
                    {
                        // A type of "3" with ismenu "1" wraps the raw url into the webMenu_index
                        // page with mid taken from mokuaiid. Each branch checks this first.
                        if (type == "3" && ismenu == "1")
                        {
                            string url1 = Func.AddUrl + "lg/menu_setup/webMenu_index?url=" + url + "&mid=" + mokuaiid;
                            AutoFill = "1";
                            return url1;
                        }
                        else
                        {
                            string[] jms = url.Split('?');
                            string[] jmsurl = jms[1].Split('='); ;
                            string quetopath = jms[0];
                            string jmstr = jmsurl[1];
                            string para = "scope=snsapi_base&ppId=" + ppId + "&userId=" + Func.PersonInfo.memId;
                            HttpWebRequest hr = (HttpWebRequest)WebRequest.Create(quetopath + (para == "" || para == null ? "" : "?") + para);
                            string res = http.HttpGet(quetopath, para, hr);
                            // An empty response, or one containing "需要登录", returns null. A url
                            // with no '?' or a response without "code" throws, and the catch also
                            // returns null.
                            if (string.IsNullOrEmpty(res))
                            {
                                return null;
                            }
                            if (res.Contains("需要登录"))
                            {
                                return null;
                            }
                            JObject jo = JObject.Parse(res);
                            string code = jo["code"].ToString();
                            string param = "authCode=" + code + "&mid=" + mokuaiid;
                            string urls = jmstr + (param == "" || param == null ? "" : "?") + param;
                            return urls;
                        }
                    }
                    if (url.Contains("generaeteCommon"))//url比较简单，拼接一部分url
                    {
                        if (type == "3" && ismenu == "1")
                        {
                            string url1 = Func.AddUrl + "lg/menu_setup/webMenu_index?url=" + url + "&mid=" + mokuaiid;
                            AutoFill = "1";
                            return url1;
                        }
                        else
                        {
                            // The common path only appends scope, ppId and mid to the url as it
                            // stands, without any network call.
                            string para = "scope=snsapi_base&ppId=" + ppId + "&mid=" + mid;
                            string urls = url + (para == "" || para == null ? "" : "?") + para;
                            return urls;
                        }
                    }
                    if (type == "3" && ismenu == "1")
                    {
                        string url1 = Func.AddUrl + "lg/menu_setup/webMenu_index?url=" + url + "&mid=" + mokuaiid;
                        AutoFill = "1";
                        return url1;
                    }
                    AutoFill = "1";
                    // A url containing "http" is returned as it is, and that includes https
                    // addresses.
                    if (url.Contains("http"))
                    {
                        return url;
                    }
                    else if (url.Contains("https"))
                    {
                        return url;
                    }
                    // A relative url is resolved against Func.AddUrl. The login path set by
                    // SetModuleVisible is the one exception and maps to Func.QiYeLoginUrl.
                    string quetopath1 = Func.AddUrl + url;
                    if (url == "lg/member/loginindex")
                    {
                        return Func.QiYeLoginUrl;
                    }
                    string para1 = "scope=snsapi_base&ppId=" + ppId + "&mid=" + mid;
                    string urls1 = quetopath1 + (para1 == "" || para1 == null ? "" : "?") + para1;
                    return urls1;
                }
                // A null or empty url returns null, with AutoFill left at "0".
                return null;
            }
            catch
            {
                return null;
            }
        }
    }
}
