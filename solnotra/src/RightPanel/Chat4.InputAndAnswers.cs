/*
 * Handles what the user sends from the chat panel and reads the server's replies. It sends typed
 * text, sends a picked picture, starts a screen capture through the ClickSend event, and reacts to
 * clicks on the category menu. The text, picture and second-level menu paths work the same way.
 * Each adds a time row to _ChatPanel1 once 60 seconds have passed since LatestRecord, then adds a
 * Send item and stores the message through XmlHelper and XmlHelper2. Each then raises ClickSend
 * with sendchat and may put a Task on the Question queue for background work. The parsing helpers
 * turn JSON replies into an answer, related questions, common questions or a question/answer pair.
 * JudgeUrl cuts URLs out of text so a message can mark them, and UrlJudge works out the address a
 * menu entry opens.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using CL.IO.Zip;
using solnotra.Tool;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using _CustomChatPanel;

namespace solnotra.RightPanel
{
    public partial class Chat4 : UserControl
    {
        #region 电动资源里面的

        #region 图片识别

        //读取图片文件，并转化为Bitmap对象
        public Bitmap ReadImageFile(string path)
        {
            // Copies the decoded image into a new Bitmap before closing the stream. GDI+ needs the
            // source stream to stay open for as long as an Image made by FromStream is used, so
            // the copy is what lets the file be closed and released right away.
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);//将图片以文件流的形式进行保存
            Image image = Image.FromStream(fs);
            Bitmap outerBmp = new Bitmap(image);
            fs.Close();
            fs.Dispose();
            image.Dispose();
            GC.Collect();
            return outerBmp;
        }

        /// <summary>
        /// 点击图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBoxzhaopian_MouseUp(object sender, MouseEventArgs e)
        {
            // Resets the button icon and takes any open category menu off the control before the
            // file dialog opens, so the menu does not stay over the chat list.
            pictureBoxzhaopian.Image = solnotra.Properties.Resources.zhao_pian_1;
            if (this.MenuClassify1 != null && this.Controls.Contains(MenuClassify1))
            {
                this.Controls.Remove(this.MenuClassify1);
            }
            //面板类别打开
            if (ClickSend != null)
            {
                ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.MouseClick));
            }

            // Only bmp, jpg, jpeg and png files can be picked. Cancelling the dialog does nothing,
            // and the chat list and records stay unchanged.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = "D:\\";//注意这里写路径时要用c:\\而不是c:\
            openFileDialog.Filter = "图片文件|*.bmp;*.jpg;*.jpeg;*.png";
            openFileDialog.RestoreDirectory = true;
            openFileDialog.FilterIndex = 1;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The chosen path is kept in the fName field, not in a local, so other members of
                // the class can read it.
                fName = openFileDialog.FileName;//获取文件名 
                try
                {
                    string time1 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    // Adds a time row only when at least 60 seconds have passed since the last
                    // one. For example, with LatestRecord at 10:00:00, a send at 10:00:59 gives 59
                    // and adds no row, while a send at 10:01:00 gives 60, adds the row and moves
                    // LatestRecord forward.
                    double ddd1 = DateTime.Now.Subtract(LatestRecord).TotalSeconds;
                    if (ddd1 >= 60)
                    {
                        solnotra.RightPanel._ChatPanel.Chatpanel11.ChatListItem11 item1 = new _ChatPanel.Chatpanel11.ChatListItem11(solnotra.RightPanel._ChatPanel.Chatpanel11.ChatListItem11.MessageType.LatestRecode, time1);
                        _ChatPanel1.Items.Add(item1);
                        LatestRecord = DateTime.Now;
                    }
                    string name = Path.GetFileName(fName);
                    // The load-failure picture is the default, so the chat item always has an
                    // image to show even when the file can't be read.
                    var image = Properties.Resources.jia_zai_shi_bai;
                    string newContent2 = "";
                    var img = new Bitmap(image);
                    try
                    {
                        // The picture is loaded, then saved under a fresh GUID name with a .jpg
                        // ending in the robot image folder. That name goes into the chat record,
                        // so the record can point at the saved copy.
                        image = ReadImageFile(fName);
                        img = new Bitmap(image);
                        string newContent1 = Func.newGUID();
                        newContent2 = newContent1 + ".jpg";

                        string path = Path.Combine(Func.ChatRobotImagePath, newContent2);
                        image.Save(path);
                    }
                    catch
                    {
                        // If reading or saving fails, the failure picture is shown instead and
                        // newContent2 stays empty.
                        image = Properties.Resources.jia_zai_shi_bai;
                        img = new Bitmap(image);

                    }
                    solnotra.RightPanel._ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType type1 = solnotra.RightPanel._ChatPanel.Chatpanel11.ChatListItem11.SendOrReceiveContentType.Photo;
                    // The sender avatar is looked up in imageList1 by the member id, and the item
                    // is marked as a photo sent by the current user.
                    var item = new solnotra.RightPanel._ChatPanel.Chatpanel11.ChatListItem11(solnotra.RightPanel._ChatPanel.Chatpanel11.ChatListItem11.MessageType.Send
                        , imageList1.Images[Func.PersonInfo.memId]
                        , img, Func.PersonInfo.memId, type1, Func.PersonInfo.name);
                    _ChatPanel1.Items.Add(item);
                    // Scrolls to the bottom so the new picture can be seen.
                    _ChatPanel1.RealVScrollPos = _CustomChatPanel._ChatPanel11.VScrollPos.bottom;

                    // The common-contacts list stores only the "[图片]" tag. The robot chat record
                    // stores "[图片" plus the saved file name plus "]", which becomes plain "[图片]"
                    // when saving failed.
                    XmlHelper.UpdateNewCommlyNode(Func.xmlpath, companyid, "[图片]", time1, companyname);
                    solnotra.Tool.XmlHelper2.AddNewRecordToRobot(Func.Chatpath, companyid, robotid, time1, "[图片" + newContent2 + "]", "1", "");

                    if (ClickSend != null)
                    {
                        ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.sendchat, "[图片]", companyid, time1, companyname, robotid, robotname));
                    }

                    // The enqueue is done under obj. The GetAnswer task carries an empty string
                    // because a picture has no text question.
                    lock (obj)
                    {
                        string ss = "";
                        Task t1 = new Task(TaskType.GetAnswer, ss);
                        Question.Enqueue(t1);
                    }

                }
                catch
                {
                }
            }

        }
        #endregion

        #region   截图处理  初始化截图
        /// <summary>
        /// The hover icons change only when the control is not already in screenshot mode, so that
        /// mode's icon is not overwritten.
        /// </summary>
        private void pictureBoxjietu_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            if (this.ShowType1 != ShowType.ShowJieTu)
            {
                pictureBoxjietu.Image = solnotra.Properties.Resources.jie_tu_2;
            }
        }

        private void pictureBoxjietu_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (this.ShowType1 != ShowType.ShowJieTu)
            {
                pictureBoxjietu.Image = solnotra.Properties.Resources.jie_tu_1;
            }
        }

        /// <summary>
        /// Shows the pressed icon. MouseUp puts back the normal one.
        /// </summary>
        private void pictureBoxjietu_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxjietu.Image = solnotra.Properties.Resources.jie_tu_3;
        }
        /// <summary>
        /// Reuses the capture form while it is alive and only resets it with Init. A new form is
        /// made, and its ClickSend wired to HandelClickMore, only when there is none or the old one
        /// was disposed.
        /// </summary>
        private void StartCapture(bool show)
        {
            if (m_frmCapture == null || m_frmCapture.IsDisposed)
            {
                m_frmCapture = new ScreenCapture.FrmCapture();
                m_frmCapture.IsCaptureCursor = false;
                m_frmCapture.ClickSend += HandelClickMore;
                
            }
            else m_frmCapture.Init();

            // The form is always shown first. When show is false it is hidden again at once, so it
            // has been set up but stays out of sight.
            m_frmCapture.Show();
            if (!show)
            {
                m_frmCapture.Hide();
            }
        }
        private void pictureBoxjietu_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBoxjietu.Image = solnotra.Properties.Resources.jie_tu_1;
            bool real = false;
            // real is true only when Shift alone is held. Shift with Ctrl or Alt makes
            // ModifierKeys differ from Keys.Shift, so real stays false.
            if (Control.ModifierKeys == Keys.Shift)
            {
                real = true;
            }
            else
            {
                real = false;
            }

            if (ClickSend != null)
            {
                // Passes this control as the sender together with the Shift flag, so the receiver
                // decides how to run the capture.
                ClickSend(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.StartScreenCapture, real));
            }
        }
        #endregion

        private void pictureBoxsend_MouseUp(object sender, MouseEventArgs e)
        {
            // Any exception while sending is caught and only written to the log when
            // Func.LogErrorWrite is set. An exception before the last step leaves the text box as
            // it was.
            try
            {
                pictureBoxsend.Image = solnotra.Properties.Resources.fa_song_1;


                #region   分类变更为关键字查询参数调整为空，然后直接发送
                // An empty text box sends nothing.
                string s1 = richTextBox1.Text;
                if (!string.IsNullOrEmpty(s1))
                {
                    string time1 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    // Uses the same 60-second time-row rule as the picture send.
                    double ddd1 = DateTime.Now.Subtract(LatestRecord).TotalSeconds;
                    if (ddd1 >= 60)
                    {
                        var item1 = new solnotra.RightPanel._ChatPanel.Chatpanel11.ChatListItem11(solnotra.RightPanel._ChatPanel.Chatpanel11.ChatListItem11.MessageType.LatestRecode, time1);
                        _ChatPanel1.Items.Add(item1);
                        LatestRecord = DateTime.Now;
                    }

                    string str = richTextBox1.Text;
                    string str1 = str;
                    //首先将无效字段过滤为空
                    if (!string.IsNullOrEmpty(str))
                    {
                        // Only "\n" is removed, so "a\nb" is sent as "ab". Any "\r" characters
                        // stay in the text.
                        str1 = str.Replace("\n", "");
                    }

                    var item = new solnotra.RightPanel._ChatPanel.Chatpanel11.ChatListItem11(solnotra.RightPanel._ChatPanel.Chatpanel11.ChatListItem11.MessageType.Send, str1, imageList1.Images[Func.PersonInfo.memId], Func.PersonInfo.memId, Func.PersonInfo.name);
                    List<string> url = new List<string>();
                    // JudgeUrl removes each URL from its own working copy as it finds it. The
                    // positions are therefore looked up again below in the full str1 text.
                    JudgeUrl(str1, ref url);
                    if (url.Count > 0)
                    {
                        if (url != null && url.Count > 0)
                        {
                            // kk maps each URL's start index in str1 to its last index, inclusive.
                            Dictionary<int, int> kk = new Dictionary<int, int>();
                            for (int j = 0; j < url.Count; j++)
                            {
                                // IndexOf finds the first place the URL occurs. A URL that appears
                                // twice gets the same start both times, and ContainsKey keeps only
                                // one entry.
                                int ll = str1.IndexOf(url[j]);
                                int mm = url[j].Length;
                                if (!kk.ContainsKey(ll))
                                {
                                    kk.Add(ll, mm + ll - 1);
                                }
                            }
                            // Sorting by start index puts the URLs in the order they appear in the
                            // text, whatever order JudgeUrl found them in.
                            Dictionary<int, int> PatientID_Key_Saled_Value = kk.OrderBy(o => o.Key).ToDictionary(p => p.Key, p => p.Value);
                            //新添加一个位置信息的 属性，里面保存位置和长度信息
                            item.ReleatedUrlLocationIndex = PatientID_Key_Saled_Value;
                            // The URL list is rebuilt from the sorted positions. For the entry 4 →
                            // 11 this is Substring(4, 11 - 4 + 1), which takes 8 characters, so
                            // ReleatedUrl and ReleatedUrlLocationIndex line up one to one.
                            url.Clear();
                            foreach (int i in PatientID_Key_Saled_Value.Keys)
                            {
                                string str22 = str1.Substring(i, PatientID_Key_Saled_Value[i] - i + 1);
                                url.Add(str22);
                            }
                        }

                        item.ReleatedUrl = url;
                    }

                    // Refresh redraws the list at once, so the message shows before the records
                    // are written.
                    _ChatPanel1.Items.Add(item);
                    _ChatPanel1.RealVScrollPos = _CustomChatPanel._ChatPanel11.VScrollPos.bottom;
                    _ChatPanel1.Refresh();
                    XmlHelper.UpdateNewCommlyNode(Func.xmlpath, companyid, str1, time1, companyname);
                    // The common-contacts list and the robot chat record both get the text after
                    // newline removal, with "1" passed the same way as in the picture send.
                    solnotra.Tool.XmlHelper2.AddNewRecordToRobot(Func.Chatpath, companyid, robotid, time1, str1, "1", "");

                    if (ClickSend != null)
                    {
                        ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.sendchat, str1, companyid, time1, companyname, robotid, robotname));
                    }


                    lock (obj)
                    {
                        // Puts the text on the Question queue as a GetAnswer task, under obj as in
                        // the picture send.
                        Task t1 = new Task(TaskType.GetAnswer, str1);
                        Question.Enqueue(t1);

                    }
                    // The box is cleared only after everything before it has worked.
                    richTextBox1.Text = "";
                }
                #endregion
            }
            catch (Exception ex)
            {
                //这个ex错误太多，根本不用保存，都在做缓存处理
                if (Func.LogErrorWrite)
                {
                    // The log label is the same fixed text used in HandleClickMenu, whichever
                    // handler failed.
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   " + "pictureBoxguanzhu_MouseClick:" + ex.Message);
                }
            }
        }

        #region 回答问题接受
        public string InitAnswer(string content, ref List<string> Releatedquestion, ref string outUrl)
        {
            // Returns the text of the first entry in "answers" and adds the questions of the other
            // entries to Releatedquestion. outUrl is set from the first entry's "outUrl". It
            // returns null for empty content or an empty answer, and for any parse failure that
            // reaches the outer catch.
            try
            {
                string answer1 = null;
                if (!string.IsNullOrEmpty(content))
                {
                    JObject jo1 = JObject.Parse(content);
                    string answer = jo1["answers"].ToString();
                    // An "answers" value shorter than 3 characters, such as "[]" with its 2, is
                    // treated as having no answer. In that case no related questions are read
                    // either.
                    if (answer.Length < 3)
                    {
                        answer1 = null;
                    }
                    else
                    {
                        // The answers value is turned back into a string and parsed again as an
                        // array. Its element 0 holds the answer.
                        JArray jva = (JArray)JsonConvert.DeserializeObject(answer);
                        JObject joOne1 = JObject.Parse(jva[0].ToString());

                        #region 得到答案
                        //答案的内容   内容中会含有图片参数，需解析图片参数并正确处理
                        //由分类是1的问法来查讯  10 会只返回一个接收口
                        try
                        {
                            // A failure anywhere in this block is swallowed by the inner catch.
                            // answer1 keeps whatever it had, and the related questions below are
                            // still collected.
                            string questionReply1 = joOne1["answer"].ToString();//得到答案所属内容
                            // outUrl is written before the answer is checked, so the caller gets
                            // it even when the answer text is empty.
                            outUrl = joOne1["outUrl"].ToString();
                            if (string.IsNullOrEmpty(questionReply1))
                            {
                                answer1 = null;
                            }
                            else
                            {
                                // The first bracketed part is cut out of the answer. For example,
                                // "see [img1] here" has left 4 and right 9, so Remove(4, 6) gives
                                // "see  here". Only that first pair is removed.
                                int left = questionReply1.IndexOf('[');
                                int right = questionReply1.IndexOf(']');
                                if (left == -1 || right - left + 1 < 0)
                                {
                                    answer1 = null;
                                }

                                answer1 = questionReply1.Remove(left, right - left + 1);

                            }

                        }
                        catch
                        {

                        }
                        #endregion


                        #region  得到推荐问题
                        // Related questions start at index 1, because element 0 is the answer. A
                        // one-element array adds nothing, and items are appended to whatever the
                        // caller's list already holds.
                        for (int i = 1; i < jva.Count; i++)
                        {
                            joOne1 = JObject.Parse(jva[i].ToString());
                            string questionReply1 = joOne1["question"].ToString();//得到答案所属内容
                            Releatedquestion.Add(questionReply1);
                        }
                        #endregion
                    }
                }


                return answer1;
            }
            catch
            {
                // A parse error in the outer part returns null, and Releatedquestion may then hold
                // only part of the list.
                return null;
            }
        }
        #endregion


        #region 默认常用问题
        /// <summary>
        /// 常用问题接口
        /// {
        /*"status":"1",
          "param":"[
                      {
                        \"answer\":\"199999\",\"question\":\"你好\"
                      },
                      { \"answer\":\"2220\",
                        \"question\":\"搜索[童鞋]\"
                       }
                   ]"
        }
        */
        /// </summary>
        /// <param name="result1"></param>
        /// <returns></returns>
        public List<string> InitCommonlyQuestion(string result1)
        {
            // Returns the "question" of each element of "param" when "status" is "1". For the
            // sample above that is the two questions "你好" and "搜索[童鞋]". Any other status gives an
            // empty list.
            List<string> result = new List<string>();

            try
            {
                JObject jo = JObject.Parse(result1);
                string satus = jo["status"].ToString();

                if (satus == "1")
                {
                    string param = jo["param"].ToString();
                    // "param" is a JSON array stored as a string inside the outer object, so it is
                    // parsed a second time.
                    JArray ja = (JArray)JsonConvert.DeserializeObject(param);

                    for (int i = 0; i < ja.Count; i++)
                    {
                        JObject joOne = JObject.Parse(ja[i].ToString());

                        string question = joOne["question"].ToString();
                        result.Add(question);

                    }
                }
                return result;
            }
            catch
            {
                // On a parse error the questions read so far are returned, not an exception, so
                // the caller always gets a list.
                return result;
            }
        }
        #endregion


        #region 网址判断
        public bool JudgeUrl(string content)
        {
            #region 网址等判断规则，回答中所有的网址通过正规匹配
            bool podIsurl = false;
            if (content.Contains("http") || content.Contains("https") || content.Contains("www"))
            {
            }

            #endregion

            return podIsurl;
        }

        private bool IsValidChar(Char s)
        {
            // A character counts as part of a URL if it is an ASCII letter or digit, or one of the
            // punctuation marks listed here. A space, a hyphen or any non-ASCII character ends the
            // URL.
            char[] mm = { '!', '*', '\'', '(', ')', ';', ':', '@', '&', '=', '+', '$', ',', '#', '[', ']', '.', '_', '/', '?', '%' };
            string strRegex = @"^[A-Za-z0-9]+$";
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(strRegex);
            bool result = re.IsMatch(s.ToString());

            if (result)
            {
                return true;
            }
            else
            {
                if (mm.Contains(s))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }



        }
        private void JudgeUrl(string content, ref List<string> Url)
        {
            try
            {
                #region 网址等判断规则，回答中所有的网址通过正规匹配

                // A null list is replaced with a new one and an existing list is emptied, so the
                // result holds only this call's matches.
                if (Url == null)
                {
                    Url = new List<string>();
                }
                else
                {
                    Url.Clear();
                }

                string content1 = content;
                int length = "http://".Length;
                // length is reset inside each branch to the length of the prefix being handled.
                bool result = content1.Contains("http://") || content1.Contains("https://") || content1.Contains("www.");
                int index = -1;

                while (result)
                {
                    bool OverEnd = false;
                    string item = "";

                    index = content1.IndexOf("http://");
                    if (index != -1)
                    {
                        int i = 0;
                        length = "http://".Length;
                        // Reads the character right after the prefix. If nothing follows the
                        // prefix, Substring throws, the catch ends the scan, and Url keeps the
                        // matches found so far.
                        char[] ss = content1.Substring(length + i + index, 1).ToCharArray();
                        bool s = IsValidChar(ss[0]);
                        OverEnd = false;


                        //这一块  会遇到超长的情况，异常  已解决
                        while (s)
                        {
                            if (length + i + index <= content1.Length - 1)
                            {
                                ss = content1.Substring(length + i + index, 1).ToCharArray();
                                s = IsValidChar(ss[0]);
                                i++;
                            }
                            else
                            {
                                OverEnd = true;
                                break;
                            }
                        }

                        if (OverEnd)
                        {
                            item = content1.Substring(index, length + i);
                        }
                        else
                        {
                            item = content1.Substring(index, length + i - 1);
                        }

                        Url.Add(item);
                        // Removes the URL and the character that ended it, so the next IndexOf
                        // can't find the same URL again.
                        content1 = content1.Remove(index, length + i);
                        result = content1.Contains("http://") || content1.Contains("https://") || content1.Contains("www.");
                        continue;
                    }


                    index = content1.IndexOf("https://");
                    if (index != -1)
                    {
                        int i = 0;
                        length = "https://".Length;
                        char[] ss = content1.Substring(length + i + index, 1).ToCharArray();
                        bool s = IsValidChar(ss[0]);
                        OverEnd = false;
                        while (s)
                        {
                            if (length + i + index <= content1.Length - 1)
                            {
                                ss = content1.Substring(length + i + index, 1).ToCharArray();
                                s = IsValidChar(ss[0]);
                                i++;

                            }
                            else
                            {
                                OverEnd = true;
                                break;
                            }
                        }
                        if (OverEnd)
                        {
                            item = content1.Substring(index, length + i);
                        }
                        else
                        {
                            item = content1.Substring(index, length + i - 1);
                        }

                        Url.Add(item);
                        content1 = content1.Remove(index, length + i);
                        result = content1.Contains("http://") || content1.Contains("https://") || content1.Contains("www.");
                        continue;
                    }

                    index = content1.IndexOf("www.");
                    if (index != -1)
                    {

                        int i = 0;
                        length = "www.".Length;
                        char[] ss = content1.Substring(length + i + index, 1).ToCharArray();
                        bool s = IsValidChar(ss[0]);
                        OverEnd = false;
                        while (s)
                        {
                            if (length + i + index <= content1.Length - 1)
                            {
                                ss = content1.Substring(length + i + index, 1).ToCharArray();
                                s = IsValidChar(ss[0]);
                                i++;

                            }
                            else
                            {
                                OverEnd = true;
                                break;
                            }
                        }
                        if (OverEnd)
                        {
                            item = content1.Substring(index, length + i);
                        }
                        else
                        {
                            item = content1.Substring(index, length + i - 1);
                        }

                        Url.Add(item);
                        content1 = content1.Remove(index, length + i);
                        result = content1.Contains("http://") || content1.Contains("https://") || content1.Contains("www.");
                        continue;
                    }

                }
                #endregion
            }
            catch
            {

            }
        }


        #endregion


        #region 获取问题和对应的答案
        /// <summary>
        /// 得到问题和答案
        /// </summary>
        /// <param name="content"></param>
        /// <param name="question"></param>
        /// <param name="answer"></param>
        public void InitQuestionAndAnswer(string content, ref string question, ref string answer)
        {
            // Reads the question and answer of the first element of "param" when "status" is "1".
            // If the status differs or the array is empty, both ref values stay as the caller set
            // them. There is no catch here, so bad JSON throws to the caller.
            JObject jo = JObject.Parse(content);
            string satus = jo["status"].ToString();
            if (satus == "1")
            {
                string param = jo["param"].ToString();
                JArray ja = (JArray)JsonConvert.DeserializeObject(param);
                if (ja.Count > 0)
                {
                    JObject joOne = JObject.Parse(ja[0].ToString());
                    question = joOne["question"].ToString();
                    answer = joOne["answer"].ToString();
                }

            }
        }
        #endregion


        #region 两个类别 // 1有数据 没数据状态做判断


        #region
        private void pictureBoxfenlei_MouseClick(object sender, MouseEventArgs e)
        {
            // The current selection is saved before ShowType and SelectedIndex change, so the
            // earlier tab can be restored.
            SetLastSelected(SelectedIndex);
            this.ShowType1 = ShowType.ShowFenlei;

            //进行相关的判断
            if (FirstMenuStatus == MenuStatus.GetFailed)
            {
                //需要移除
                if (this.Controls.Contains(panelinput))
                {
                    // When the first-level menu could not be loaded, the input box, send button
                    // and record control are removed, and a no-menu notice takes their place.
                    this.Controls.Remove(panelinput);
                }
                if (this.Controls.Contains(pictureBoxsend))
                {
                    this.Controls.Remove(pictureBoxsend);
                }
                if (record != null && this.Controls.Contains(record))
                {
                    this.Controls.Remove(record);
                }
                //添加提醒信息
                if (MenuClassify1 != null && this.Controls.Contains(MenuClassify1))
                {
                    this.Controls.Remove(MenuClassify1);
                }

                // The notice is shown while both menu levels are set back to Init and the
                // first-level menu is requested again.
                panelNoMenu.Visible = true;

                //菜单初始化模式
                ShowMenuStatus(MenuStatus.Init, MenuStatus.Init);



                //然后发送任务
                Task t = new Task(TaskType.GetMenuFirst, "");
                // The GetMenuFirst task is put on the queue so the menu is fetched again in the
                // background.
                Question.Enqueue(t);
            }
            else
            {
                // When the menu state is anything other than failed, the panel is shown directly.
                ShowPanel();

            }
            pictureBoxfenlei.Image = solnotra.Properties.Resources.fen_lei_3;
            // SelectedIndex is the category button's position among panelhistory's controls.
            SelectedIndex = panelhistory.Controls.IndexOf(pictureBoxfenlei);

            //面板类别打开
            if (ClickSend != null)
            {
                ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.MouseClick));
            }
        }

        /// <summary>
        /// 点击菜单的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="Args"></param>
        public void HandleClickMenu(object sender, MenuClassify.MenuClickArgs Args)
        {
            // A menu name missing from MenuReleatedQuestion or MenuRelation makes the indexer
            // throw. The catch at the end logs this and the click does nothing more.
            try
            {
                if (Args.type == MenuClassify.MenuType.FirstMenu)
                {
                    // A first-level name with no SecondMenuStatus entry is ignored.
                    if (SecondMenuStatus.ContainsKey(Args.FirstMenuName))
                    {
                        //分三种情况  有二级者，没有二级且没有答案的情况和没有二级菜单但有答案的情况
                        if (SecondMenuStatus[Args.FirstMenuName] == MenuStatus.Normal)
                        {
                            // With a loaded second level the menu is 108 pixels tall, and with no
                            // second level it is 40. In both cases it sits at the bottom: with a
                            // control height of 500 and a menu of 108, y is 392.
                            this.MenuClassify1.Size = new Size(_ChatPanel1.Width, 108);
                            this.MenuClassify1.Location = new Point(0, this.Height - this.MenuClassify1.Height);
                            panelNoMenu.Visible = false;
                            #region 发送答案和推荐问题
                            // Each first-level branch also asks for the related questions stored
                            // for that menu name, when that text is not empty.
                            string SecondCommon1 = this.MenuReleatedQuestion[Args.FirstMenuName];
                            if (!string.IsNullOrEmpty(SecondCommon1))
                            {
                                Task t2 = new Task(TaskType.GetReleatedQuestion, SecondCommon1);
                                Question.Enqueue(t2);
                            }
                            #endregion
                        }
                        else if (SecondMenuStatus[Args.FirstMenuName] == MenuStatus.NoResult)
                        {
                            // No second-level entries: the status row shows NoResult for the
                            // second level and the first-level state is kept.
                            this.MenuClassify1.Size = new Size(_ChatPanel1.Width, 40);
                            this.MenuClassify1.Location = new Point(0, this.Height - this.MenuClassify1.Height);
                            ShowMenuStatus(this.FirstMenuStatus, MenuStatus.NoResult);

                            #region 发送答案和推荐问题
                            string SecondCommon1 = this.MenuReleatedQuestion[Args.FirstMenuName];
                            if (!string.IsNullOrEmpty(SecondCommon1))
                            {
                                Task t2 = new Task(TaskType.GetReleatedQuestion, SecondCommon1);
                                Question.Enqueue(t2);
                            }
                            #endregion
                        }
                        else if (SecondMenuStatus[Args.FirstMenuName] == MenuStatus.Init || SecondMenuStatus[Args.FirstMenuName] == MenuStatus.GetFailed)
                        {
                            // Second level not loaded yet, or failed before: it is marked Init and
                            // a GetMenuSecond task is queued with the menu name and the
                            // first-level id from MenuRelation.
                            this.MenuClassify1.Size = new Size(_ChatPanel1.Width, 40);
                            this.MenuClassify1.Location = new Point(0, this.Height - this.MenuClassify1.Height);
                            string firstid = this.MenuRelation[Args.FirstMenuName];
                            ShowMenuStatus(this.FirstMenuStatus, MenuStatus.Init);
                            //发送任务 目前可以直接显示 获取二级菜单
                            Task t = new Task(TaskType.GetMenuSecond, Args.FirstMenuName, firstid);
                            Question.Enqueue(t);
                            #region 发送答案和推荐问题
                            string SecondCommon1 = this.MenuReleatedQuestion[Args.FirstMenuName];
                            if (!string.IsNullOrEmpty(SecondCommon1))
                            {
                                Task t2 = new Task(TaskType.GetReleatedQuestion, SecondCommon1);
                                Question.Enqueue(t2);
                            }
                            #endregion

                            // The cached second-level list is emptied, or the name is registered,
                            // so stale entries don't show while the new request runs.
                            if (this.Menu.ContainsKey(Args.FirstMenuName) && this.Menu[Args.FirstMenuName] != null)
                            {
                                this.Menu[Args.FirstMenuName].Clear();
                            }
                            else
                            {
                                this.Menu.Add(Args.FirstMenuName, null);
                            }

                        }
                    }
                }
                else if (Args.type == MenuClassify.MenuType.SecondMenu)
                {
                    // For a second-level click, the cached list for the first-level name is
                    // searched for the clicked entry. A GetQuestionID task is queued with the
                    // entry's first question id and question text.
                    string firstn = Args.FirstMenuName;
                    string secondn = Args.SecondMenuName;
                    string question1 = "";
                    if (!string.IsNullOrEmpty(firstn))
                    {
                        List<MenuQuestion> res = (from item1 in Menu
                                                  where item1.Key == firstn

                                                  select item1.Value).FirstOrDefault();
                        // Only the first entry's QuestionID list is checked before indexing
                        // QuestionID[0] on the matching entry.
                        if (res != null && res.Count > 0 && res[0].QuestionID.Count > 0)
                        {

                            for (int s = 0; s < res.Count; s++)
                            {
                                if (res[s].menuname == secondn)
                                {
                                    question1 = res[s].questionname;

                                    // question1 is set even when the id is empty, so the question
                                    // is still shown as sent but no task is queued. The loop then
                                    // goes on to later entries with the same name.
                                    if (!string.IsNullOrEmpty(res[s].QuestionID[0]))
                                    {
                                        Task u = new Task(TaskType.GetQuestionID, res[s].QuestionID[0], res[s].questionname);
                                        Question.Enqueue(u);
                                        break;
                                    }

                                }
                            }
                        }



                    }
                    #region 二级菜单问题的解决


                    // If no entry matched, or the list was empty, nothing is shown.
                    if (!string.IsNullOrEmpty(question1))
                    {
                        string time1 = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        double ddd1 = DateTime.Now.Subtract(LatestRecord).TotalSeconds;
                        if (ddd1 >= 60)
                        {
                            var item1 = new solnotra.RightPanel._ChatPanel.Chatpanel11.ChatListItem11(solnotra.RightPanel._ChatPanel.Chatpanel11.ChatListItem11.MessageType.LatestRecode, time1);
                            _ChatPanel1.Items.Add(item1);
                            LatestRecord = DateTime.Now;
                        }

                        var item = new solnotra.RightPanel._ChatPanel.Chatpanel11.ChatListItem11(solnotra.RightPanel._ChatPanel.Chatpanel11.ChatListItem11.MessageType.Send, question1, imageList1.Images[Func.PersonInfo.memId], Func.PersonInfo.memId, Func.PersonInfo.name);
                        List<string> lst = new List<string>();
                        _ChatPanel1.Items.Add(item);
                        _ChatPanel1.RealVScrollPos = _CustomChatPanel._ChatPanel11.VScrollPos.bottom;
                        // Newlines are removed only for the common-contacts list. The robot record
                        // below keeps the question text unchanged.
                        string question2 = question1;
                        if (!string.IsNullOrEmpty(question1))
                        {
                            question2 = question1.Replace("\n", "");
                        }
                        XmlHelper.UpdateNewCommlyNode(Func.xmlpath, companyid, question2, time1, companyname);
                        XmlHelper2.AddNewRecordToRobot(Func.Chatpath, companyid, robotid, time1, question1, "1", "");

                        if (ClickSend != null)
                        {
                            ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.sendchat, question1, companyid, time1, companyname, robotid, robotname));
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   " + "pictureBoxguanzhu_MouseClick:" + ex.Message);
                }
            }
        }

        private void InitPanelNoMenu()
        {
            // Centres the 24-pixel icon and the label inside the 36-pixel panel: (36 - 24) / 2
            // places the icon at y 6.
            panelNoMenu.Size = new Size(132, 36);
            pictureBoxnomenu.Size = new Size(24, 24);
            pictureBoxnomenu.Location = new Point(0, (panelNoMenu.Height - pictureBoxnomenu.Height) / 2);
            labelnomenu.Location = new Point(30, (panelNoMenu.Height - labelnomenu.Height) / 2);
        }
        #endregion

        #region   是否安装过VC组件
        private bool InstallVCRunTime()
        {
            try
            {
                // Checks three product codes in turn and returns true as soon as one of them gives
                // 2 or 5. If none does, or the call throws, it returns false.
                int i = MsiQueryProductState("{13A4EE12-23EA-3371-91EE-EFB36DDFFF3E}");
                if (i == 2 || i == 5)
                {
                    return true;
                }

                i = MsiQueryProductState("{1F2DC3EA-9682-3AAA-BB63-D9BC1AC17960}");//检测vc10(X86)
                if (i == 2 || i == 5)
                {
                    return true;
                }

                i = MsiQueryProductState("{7DAD0258-515C-3DD4-8964-BD714199E0F7}");//检测VC10(A-X64)
                if (i == 2 || i == 5)
                {

                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        #endregion
        #endregion



        #region 处理网址转换的问题
        public string UrlJudge(string url, string ppId, string mid, string mokuaiid, ref string AutoFill, string type, string ismenu)
        {
            // Returns the address a menu entry opens and sets AutoFill to "1" or "0". An empty url
            // returns the setup page with mokuaiid. A url containing "generaeteAuthCode" goes
            // through an auth request, and one containing "generaeteCommon" gets query parameters
            // added. Any other url is returned as is if it contains "http", else it is appended to
            // Func.AddUrl. Any exception returns null.
            try
            {
                AutoFill = "0";
                // AutoFill starts at "0" and stays there only on the generaeteCommon path, when it
                // is not a web menu.
                if (string.IsNullOrEmpty(url))
                {
                    AutoFill = "1";
                    //直接弹框输入
                    string url1 = "http://ec.vendor.example/lg/menu_setup/webMenu_index?mid=" + mokuaiid;
                    return url1;
                }
                else
                {
                    if (!string.IsNullOrEmpty(url))
                    {
                        #region generaeteAuthCode
                        if (url.Contains("generaeteAuthCode"))//就是每次刷新加载的时候需要做的动作吧
                        {
                            #region 点击菜单时，如果菜单是web应用，代表打开的url地址是一个web网页，直接弹框输入
                            // A type "3" entry with ismenu "1" is opened through the web-menu page
                            // with the raw url and mokuaiid. The same check runs in all three
                            // branches.
                            if (type == "3" && ismenu == "1")
                            {
                                string url1 = Func.AddUrl + "lg/menu_setup/webMenu_index?url=" + url + "&mid=" + mokuaiid;
                                AutoFill = "1";
                                return url1;
                            }
                            #endregion
                            AutoFill = "1";
                            //先消除was,然后访问得到AuthCode
                            string[] urlArr = url.Split('?');
                            // For a url of the form A?name=B, url1_A is A and str_WAS is B. A url
                            // without "?" or "=" throws, and the catch returns null.
                            string[] sonArr = urlArr[1].Split('=');
                            string url1_A = urlArr[0];

                            string str_WAS = sonArr[1];

                            //Get提交数据转为字符串类型
                            string str1 = "scope=snsapi_base&ppId=" + ppId + "&userId=" + Func.PersonInfo.memId;

                            // The auth request is a GET to A with scope, ppId and the current
                            // member id.
                            HttpWebRequest request1 = (HttpWebRequest)WebRequest.Create(url1_A + (str1 == "" ? "" : "?") + str1);
                            string result11 = http.HttpGet(url1_A, str1, request1);
                            // An empty reply, or one containing the login-required text, returns
                            // null before any JSON parsing.
                            if (string.IsNullOrEmpty(result11))
                            {
                                return null;
                            }
                            else
                            {
                                //分两种情况一种置为null 一种不为null  还有一种需要登录
                                if (result11.Contains("需要登录"))
                                {
                                    return null;
                                }

                                JObject jo = JObject.Parse(result11);//字符串转json格式

                                string code = jo["code"].ToString();
                                // The "&" before mid is written as %26, so mid stays inside the
                                // service parameter instead of becoming a separate parameter of
                                // the login address.
                                string AuthCode = "authCode=" + code + "%26mid=" + mokuaiid;
                                string url111 = str_WAS + (AuthCode == "" ? "" : "?") + AuthCode;
                                url111 = "http://cas.vendor.example/cas/login?service=" + url111;
                                return url111;
                            }
                        }
                        #endregion

                        #region generaeteCommon
                        else if (url.Contains("generaeteCommon"))
                        {




                            #region 点击菜单时，如果菜单是web应用，代表打开的url地址是一个web网页，直接弹框输入
                            if (type == "3" && ismenu == "1")
                            {
                                string url1 = Func.AddUrl + "lg/menu_setup/webMenu_index?url=" + url + "&mid=" + mokuaiid;
                                AutoFill = "1";
                                return url1;
                            }
                            #endregion

                            //拼接地址后面的参数
                            string canshu = "scope=snsapi_base&ppId=" + ppId + "&mid=" + mid;

                            //后面的参数大括号{userId}可能没有
                            string comon = url + (canshu == "" ? "" : "?") + canshu;

                            // Unlike the other branches, AutoFill is left at "0" here.
                            return comon;
                        }
                        #endregion


                        #region  http:///www.cc 方式
                        else
                        {
                            #region 由于后台返回的地址自带http,直接使用
                            #region 点击菜单时，如果菜单是web应用，代表打开的url地址是一个web网页，直接弹框输入
                            if (type == "3" && ismenu == "1")
                            {
                                string url1 = Func.AddUrl + "lg/menu_setup/webMenu_index?url=" + url + "&mid=" + mokuaiid;
                                AutoFill = "1";
                                return url1;
                            }
                            #endregion
                            AutoFill = "1";
                            // Any url containing "http" is returned unchanged with AutoFill "1".
                            if (url.Contains("http") || url.Contains("https"))
                            {
                                return url;
                            }
                            #endregion

                            //这里是附加访问地址的二级菜单访问地址   直接使用
                            string comon1 = Func.AddUrl + url;
                            // The exact relative path "lg/member/loginindex" returns
                            // Func.QiYeLoginUrl, so the AddUrl prefix built just above is not used
                            // for it.
                            if (url == "lg/member/loginindex")
                            {
                                return Func.QiYeLoginUrl;
                            }
                            //拼接地址后面的参数
                            string canshu1 = "scope=snsapi_base&ppId=" + ppId + "&mid=" + mid;

                            //后面的参数大括号{userId}可能没有
                            string comon = comon1 + (canshu1 == "" ? "" : "?") + canshu1;

                            // Any other relative path becomes AddUrl + url +
                            // "?scope=snsapi_base&ppId=…&mid=…". This uses mid, while the setup
                            // and auth paths use mokuaiid.
                            return comon;
                        }
                        #endregion
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch
            {
                // Returns null whenever any step throws, such as a failed request or a reply
                // without "code".
                return null;

            }
        }
        #endregion

        #endregion
    }
}
