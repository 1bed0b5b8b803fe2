/*
 * Declares the nested types that the Chat41 control uses internally. Three enums name the input
 * panel to show, the state of menu loading and the kind of background work to run. MenuQuestion
 * holds one menu row and splits its comma-separated question IDs into a list, while Task and
 * QueryPara carry parameters for that work. RobotMessageSend is the public shape of a message sent
 * to the robot, and it stamps the device type when each message is created.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using solnotra.Properties;
using DevComponents.DotNetBar;

namespace solnotra.RightPanel
{
    public partial class Chat41 : UserControl
    {
        /// <summary>
        /// Members take the values 0 to 4 in declaration order, so any code that stores or casts
        /// these as integers depends on that order.
        /// </summary>
        private enum ShowType
        {
            ShowFenlei,
            ShowShuru,
            ShowPaiZhao,
            ShowYuYin,
            ShowBiaoQing,
        }
        /// <summary>
        /// Init is 0, which makes it the value of any MenuStatus field that has not been assigned
        /// yet.
        /// </summary>
        private enum MenuStatus
        {
            Init,
            /// <summary>
            /// 无数据
            /// </summary>
            NoResult,
            Normal,
            /// <summary>
            /// 获取失败
            /// </summary>
            GetFailed
        }

        /// <summary>
        /// 任务类型
        /// </summary>
        private enum TaskType
        {
            /// <summary>
            /// Task.mTaskType stores one of these values; inserting a member mid-list shifts the
            /// integer value of every member after it.
            /// </summary>
            GetAnswer,    //用来获取最终的答案
            UpdateHistoryChat, //用来更新聊天记录
            GetCommonlyQuestion, //用来获取常用问题
            GetModule, //用来获取模块协同数据
            GetMenuFirst, //用来获取一级菜单数据
            GetMenuSecond, //用来获取二级菜单数据
            GetQuestionID, //通过第一个问题ID获取相关问题ID集合
            GetReleatedQuestion, //按ID集合获取关联问题名称
            UpLoadImage, //上传图片
            UpLoadVoice, //上传语音
        }

        #region 事件

        /// <summary>
        /// Handlers receive an About.ClickMoreItemEventArgs, so the About namespace must stay
        /// reachable from this file.
        /// </summary>
        public delegate void ClickEventHandler(object sender,About.ClickMoreItemEventArgs e);

        #endregion

        #region 机器人菜单内部数据结构
        /// <summary>
        /// Holds one row of menu data: the menu name, a question name and the question IDs parsed
        /// from the constructor's third argument.
        /// </summary>
        private class MenuQuestion
        {
            public string menuname = "";
            public string questionname = "";
            public List<string> QuestionID;
            public List<string> QuestionName;

            /// <summary>
            /// 根据一行菜单信息初始化数据
            /// </summary>
            /// <param name="menuname1"></param>
            /// <param name="questionname1"></param>
            /// <param name="Question1"></param>
            public MenuQuestion(string menuname1, string questionname1, string Question1)
            {
                menuname = menuname1;
                questionname = questionname1;
                QuestionID = new List<string>();
                // A null, empty or literal "null" argument leaves QuestionID as an empty list
                // rather than null.
                if (!string.IsNullOrEmpty(Question1) && Question1 != "null")
                {
                    // Split keeps empty entries and does not trim, so "12,34" gives ["12","34"],
                    // while ",5" gives ["","5"] and "1, 2" keeps " 2" with its space.
                    string[] temp = Question1.Split(',');
                    if (temp != null && temp.Length > 0)
                    {
                        for (int i = 0; i < temp.Length; i++)
                        {
                            QuestionID.Add(temp[i]);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Each constructor fills only the fields for one kind of work, and mTaskType decides which
        /// fields matter.
        /// </summary>
        private class Task
        {
            /// <summary>
            /// 任务类型
            /// </summary>
            public TaskType mTaskType;
            /// <summary>
            /// This field has no initializer, unlike the string fields below, so it stays null when
            /// the menu or upload constructor is used.
            /// </summary>
            public string question;
            /// <summary>
            /// width and height are never set by any constructor, so they stay 0 until assigned
            /// directly.
            /// </summary>
            public int width;
            public int height;
            public string MenuFirstName="";
            public string Menuid="";
            public string url="";
            public string filename="";
            public string datetime="";
            public string YuYinTime = "";
            public string rawurl="";
            public string urltemp="";
            public string chromepath="";
            /// <summary>
            /// Sets only the task type and question text; the menu and upload fields keep their ""
            /// defaults.
            /// </summary>
            public Task(TaskType mTaskType1, string question1)
            {
                mTaskType = mTaskType1;
                question = question1;
            }
            /// <summary>
            /// Sets the task type, menu name and menu id; question stays null.
            /// </summary>
            public Task(TaskType mTaskType1, string MenuFirstName1, string Menuid1)
            {
                mTaskType = mTaskType1;
                MenuFirstName = MenuFirstName1;
                Menuid = Menuid1;
            }
            /// <summary>
            /// Sets the upload fields url, filename, datetime and YuYinTime; rawurl, urltemp and
            /// chromepath stay "".
            /// </summary>
            public Task(TaskType mTaskType1, string url1, string filename1,string datetime1,string YuYinTime1)
            {
                mTaskType = mTaskType1;
                url = url1;
                filename = filename1;
                datetime = datetime1;
                YuYinTime = YuYinTime1;
            }
        }
        private class QueryPara
        {
            public string url="";
            public string para="";
            public string pubActId="";
            public string name="";
            /// <summary>
            /// TaskID and SearchResult are ints and start at 0; SearchResult is not set by either
            /// constructor.
            /// </summary>
            public int TaskID;
            public string fianlanswer="";
            public int SearchResult;
            public QueryPara(string url1, string para1, string pubActId1, string name1,int taskid1)
            {
                url = url1;
                para = para1;
                pubActId = pubActId1;
                name = name1;
                TaskID = taskid1;
            }
            /// <summary>
            /// Leaves every string as "" and both ints at 0, so callers fill fields one by one.
            /// </summary>
            public QueryPara()
            {
                
            }
        }
        #endregion

        #region 机器人协议格式

        public class RobotMessageSend
        {
            /// <summary>
            /// 消息内容，不允许为空
            /// </summary>
            public string content;
            /// <summary>
            /// 公众号ID，不允许为空
            /// </summary>
            public int ppId;
            /// <summary>
            /// 消息类型，参见消息类型定义，不允许为空
            /// </summary>
            public string mId;
            /// <summary>
            /// 问题的ID，如果soureId不存在，则方法中自动计算，若可以计算出soureId，则填入此值,不存在默认0
            /// </summary>
            public long msgId;
            /// <summary>
            /// 是否为来自用户的提问，不允许为空，为0 则是机器人主动回复给用户的消息；为1 则是从用户发到服务器的消息，
            /// </summary>
            public int isAsk;
            /// <summary>
            /// 公众号名称
            /// </summary>
            public string ppName;
            /// <summary>
            /// 用户token，不允许为空，一次会话从设置token开始，到关闭token为止
            /// </summary>
            public string token;

            /// <summary>
            /// 消息类型名称
            /// </summary>
            public string mName;

            /// <summary>
            /// 设备类型
            /// </summary>
            public string device = Func.LoginType;
            
            /// <summary>
            /// 构造函数
            /// </summary>
            /// <param name="content1"></param>
            /// <param name="ppId1"></param>
            /// <param name="mId1"></param>
            /// <param name="msgId1"></param>
            /// <param name="isAsk1"></param>
            /// <param name="ppName1"></param>
            /// <param name="token1"></param>
            /// <param name="mName1"></param>
            public RobotMessageSend(string content1, int ppId1, string mId1, long msgId1, int isAsk1, string ppName1, string token1,string mName1)
            {
                // Arguments are stored as given with no null checks, so the "不允许为空" rules above
                // rely on the caller.
                content = content1;
                ppId = ppId1;
                mId = mId1;
                msgId = msgId1;
                isAsk = isAsk1;
                ppName = ppName1;
                token = token1;
                mName = mName1;
            }
        }
        #endregion
    }
}
